/*
 * Declares the dispatch interface through which managed calls reach the control. It lists the same
 * five properties and ten methods as DormeZaClass, under the same DispIds. Because it is an
 * IDispatch interface, each call goes by DispId through IDispatch::Invoke rather than through a
 * vtable slot. The order of members here therefore does not matter, but each DispId and parameter
 * list must match the control. It is marked hidden in the type library, so browsers and designers
 * normally do not list it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelriVan
{
	/// <summary>
	/// Casting the COM object to this interface asks the object for this Guid, so it must equal the
	/// interface identifier in the control's type library and differ from the class and event
	/// Guids.
	/// </summary>
	[ComImport]
	[Guid("D915C2E7-820F-11D5-B7BA-00C0F02DFC67")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface _DDormeZa
	{
		[DispId(1)]
		string optDefWhoIsIpAddressServer
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(2)]
		string optDefWhoIsServer
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		short optPortNumber { get; set; }

		[DispId(4)]
		int optTimeout { get; set; }

		[DispId(5)]
		short optUseDefWhoIsServerForGenTLD { get; set; }

		/// <summary>
		/// As with every int-returning member here, the result is handed back as the control gives
		/// it, and no managed meaning is attached.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(6)]
		[PreserveSig]
		int DomainListAddDomain([MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] string bstrDomain, [MarshalAs(UnmanagedType.BStr)] string bstrDomainDescription, [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServer);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(7)]
		[PreserveSig]
		int DomainListDeleteDomain([MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] string bstrDomain);

		/// <summary>
		/// Each ref string is sent in as a BSTR, and the control can replace it on return, so the
		/// caller's three variables may hold new values afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(8)]
		[PreserveSig]
		int DomainListGetDomainInfo(short nPrevSiblingIndex, [MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] ref string pbstrDomain, [MarshalAs(UnmanagedType.BStr)] ref string pbstrDomainDescription, [MarshalAs(UnmanagedType.BStr)] ref string pbstrWhoIsServer);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(9)]
		[PreserveSig]
		int DomainListModifyDomainInfo([MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] string bstrOldDomainName, [MarshalAs(UnmanagedType.BStr)] string bstrNewDomainName, [MarshalAs(UnmanagedType.BStr)] string bstrDomainDescription, [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServer);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(10)]
		[PreserveSig]
		void ResetWhoIsSettings();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(11)]
		[PreserveSig]
		void WhoIsReset();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(12)]
		[PreserveSig]
		int WhoIsSendRequest([MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServerName, [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsQuery);

		/// <summary>
		/// The four ref objects carry VARIANTs both ways; this interface fixes only their count and
		/// order, not what types they hold.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(13)]
		[PreserveSig]
		int WhoIsGetReply([MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServerName, [MarshalAs(UnmanagedType.BStr)] string bstrOriginalWhoIsQuery, [MarshalAs(UnmanagedType.Struct)] ref object pvarActualWhoIsServer, [MarshalAs(UnmanagedType.Struct)] ref object pvarActualWhoIsQuery, [MarshalAs(UnmanagedType.Struct)] ref object pvarStatus, [MarshalAs(UnmanagedType.Struct)] ref object pvarReplyMessage);

		/// <summary>
		/// Differs from DomainListGetDomainInfo only in its outputs, which are VARIANTs instead of
		/// BSTRs; both take nPrevSiblingIndex as a short.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(14)]
		[PreserveSig]
		int DomainListGetDomainInfo2(short nPrevSiblingIndex, [MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.Struct)] ref object pvarDomain, [MarshalAs(UnmanagedType.Struct)] ref object pvarDomainDescription, [MarshalAs(UnmanagedType.Struct)] ref object pvarWhoIsServer);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(-552)]
		[PreserveSig]
		void AboutBox();
	}
}
