/*
 * Gives managed code a typed object for a COM control that keeps domain list entries and sends and
 * collects WHOIS queries. Every member is extern and has no managed body, so the runtime forwards
 * each property access, method call and event subscription to the control by its DispId. Settings
 * sit in the opt properties and entries go through the DomainList methods. A query goes out
 * through WhoIsSendRequest, and its results are read by WhoIsGetReply or raised through the two
 * events.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelriVan
{
	/// <summary>
	/// With ComImport and this Guid, new DormeZaClass() creates the registered COM class, so
	/// construction fails where the control is not registered; ComSourceInterfaces names
	/// _DDormeZaEvents as the interface the control raises its events on.
	/// </summary>
	[Guid("D915C2E9-820F-11D5-B7BA-00C0F02DFC67")]
	[ComSourceInterfaces("WelriVan._DDormeZaEvents\0\0")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType((short)38)]
	[ComImport]
	public class DormeZaClass : _DDormeZa, DormeZa, _DDormeZaEvents_Event
	{
		/// <summary>
		/// No value is cached in this class, so every get and every set is a separate call to the
		/// control under DispId 1.
		/// </summary>
		[DispId(1)]
		public virtual extern string optDefWhoIsIpAddressServer
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(2)]
		public virtual extern string optDefWhoIsServer
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// As a short this holds -32768 to 32767, so a value such as 43 fits but 50000 cannot be
		/// passed as a positive number.
		/// </summary>
		[DispId(3)]
		public virtual extern short optPortNumber
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(4)]
		public virtual extern int optTimeout
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(5)]
		public virtual extern short optUseDefWhoIsServerForGenTLD
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Adding or removing a handler is done by the runtime, not by managed code in this class,
		/// and the handler signature matches _DDormeZaEvents.WhoIsCompleted.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern event _DDormeZaEvents_WhoIsCompletedEventHandler WhoIsCompleted;

		[method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern event _DDormeZaEvents_WhoIsQueryCompletedEventHandler WhoIsQueryCompleted;

		/// <summary>
		/// Each DispId must equal the one in _DDormeZa and in the control, since calls are routed
		/// by this number, not by name or order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(6)]
		public virtual extern int DomainListAddDomain([MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] string bstrDomain, [MarshalAs(UnmanagedType.BStr)] string bstrDomainDescription, [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServer);

		/// <summary>
		/// The int result comes back from the control unchanged, and nothing here gives its values
		/// a meaning.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(7)]
		public virtual extern int DomainListDeleteDomain([MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] string bstrDomain);

		/// <summary>
		/// The three ref strings travel as BSTRs both ways, so the control's values overwrite the
		/// caller's variables; DispId 14 takes the same inputs but returns these values as objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(8)]
		public virtual extern int DomainListGetDomainInfo(short nPrevSiblingIndex, [MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] ref string pbstrDomain, [MarshalAs(UnmanagedType.BStr)] ref string pbstrDomainDescription, [MarshalAs(UnmanagedType.BStr)] ref string pbstrWhoIsServer);

		/// <summary>
		/// bstrOldDomainName and bstrNewDomainName are both plain strings, so swapping them still
		/// compiles but sends them to the control the other way round.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(9)]
		public virtual extern int DomainListModifyDomainInfo([MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.BStr)] string bstrOldDomainName, [MarshalAs(UnmanagedType.BStr)] string bstrNewDomainName, [MarshalAs(UnmanagedType.BStr)] string bstrDomainDescription, [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServer);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(10)]
		public virtual extern void ResetWhoIsSettings();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(11)]
		public virtual extern void WhoIsReset();

		/// <summary>
		/// No reply text comes back from this call; WhoIsGetReply and the WhoIsQueryCompleted event
		/// are the members that carry a reply message, and both take the server name and query
		/// again.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(12)]
		public virtual extern int WhoIsSendRequest([MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServerName, [MarshalAs(UnmanagedType.BStr)] string bstrWhoIsQuery);

		/// <summary>
		/// Each ref object is a VARIANT in and out, so the caller must check the runtime type of
		/// each returned value before casting it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(13)]
		public virtual extern int WhoIsGetReply([MarshalAs(UnmanagedType.BStr)] string bstrWhoIsServerName, [MarshalAs(UnmanagedType.BStr)] string bstrOriginalWhoIsQuery, [MarshalAs(UnmanagedType.Struct)] ref object pvarActualWhoIsServer, [MarshalAs(UnmanagedType.Struct)] ref object pvarActualWhoIsQuery, [MarshalAs(UnmanagedType.Struct)] ref object pvarStatus, [MarshalAs(UnmanagedType.Struct)] ref object pvarReplyMessage);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(14)]
		public virtual extern int DomainListGetDomainInfo2(short nPrevSiblingIndex, [MarshalAs(UnmanagedType.BStr)] string bstrParentLeafInfo, [MarshalAs(UnmanagedType.Struct)] ref object pvarDomain, [MarshalAs(UnmanagedType.Struct)] ref object pvarDomainDescription, [MarshalAs(UnmanagedType.Struct)] ref object pvarWhoIsServer);

		/// <summary>
		/// This DispId lies outside the 1 to 14 run used above, but it must still equal the
		/// control's own value, or the call reaches the wrong member or none.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(-552)]
		[PreserveSig]
		public virtual extern void AboutBox();
	}
}
