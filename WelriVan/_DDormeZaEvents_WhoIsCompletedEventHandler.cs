/*
 * Signature for WhoIsCompleted handlers, which take and return nothing.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelriVan
{
	[ComVisible(false)]
	public delegate void _DDormeZaEvents_WhoIsCompletedEventHandler();
}
