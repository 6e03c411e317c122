/*
 * Signature for WhoIsQueryCompleted handlers, which receive the same five values in the same order
 * as _DDormeZaEvents.WhoIsQueryCompleted.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelriVan
{
	[ComVisible(false)]
	public delegate void _DDormeZaEvents_WhoIsQueryCompletedEventHandler( [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServerName, [MarshalAs(UnmanagedType.BStr)] string bstrOriginalWhoIsQuery, [MarshalAs(UnmanagedType.BStr)] string bstrActualWhoIsQuery, int lStatus, [MarshalAs(UnmanagedType.BStr)] string bstrReplyMessage);
}
