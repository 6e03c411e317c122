using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelriVan
{
	/// <summary>
	/// Outgoing interface the control calls. _DDormeZaEvents_SinkHelper implements it, so
	/// signatures and DispIds here must match that class and the control.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("D915C2E8-820F-11D5-B7BA-00C0F02DFC67")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DDormeZaEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		[PreserveSig]
		void WhoIsCompleted();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		void WhoIsQueryCompleted([MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServerName, [MarshalAs(UnmanagedType.BStr)] string bstrOriginalWhoIsQuery, [MarshalAs(UnmanagedType.BStr)] string bstrActualWhoIsQuery, int lStatus, [MarshalAs(UnmanagedType.BStr)] string bstrReplyMessage);
	}
}
