/*
 * Receives event calls from the control and forwards each one to a managed delegate stored in a
 * public field, skipping the call when no delegate is set. The two handler fields and m_dwCookie
 * are filled in from outside; the constructor only clears them.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelriVan
{
	/// <summary>
	/// Handed to the control as its event sink; with no class interface, the control reaches it
	/// only through _DDormeZaEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _DDormeZaEvents_SinkHelper: _DDormeZaEvents
	{
		public _DDormeZaEvents_WhoIsCompletedEventHandler m_WhoIsCompletedDelegate;
		public _DDormeZaEvents_WhoIsQueryCompletedEventHandler m_WhoIsQueryCompletedDelegate;

		/// <summary>
		/// Stays 0 unless code outside this class sets it, and the class itself never reads it.
		/// </summary>
		public int m_dwCookie;

		public void WhoIsCompleted()
		{
			
			if (m_WhoIsCompletedDelegate != null)
				m_WhoIsCompletedDelegate();
		}

		public void WhoIsQueryCompleted(string bstrWhoIsServerName, string bstrOriginalWhoIsQuery, string bstrActualWhoIsQuery, int lStatus, string bstrReplyMessage)
		{
			
			if (m_WhoIsQueryCompletedDelegate != null)
				m_WhoIsQueryCompletedDelegate(bstrWhoIsServerName, bstrOriginalWhoIsQuery, bstrActualWhoIsQuery, lStatus, bstrReplyMessage);
		}

		internal _DDormeZaEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_WhoIsCompletedDelegate = null;
			m_WhoIsQueryCompletedDelegate = null;
		}
	}
}
