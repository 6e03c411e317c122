/*
 * Wraps a COM control in a Windows Forms AxHost so .NET code can set its options, edit a domain
 * list, and send queries and read their replies through typed members. Each public member forwards
 * to the ocx interface and throws InvalidActiveXStateException while ocx is null. ocx is set
 * either by AttachInterfaces, after the base class has created the native control, or by
 * CreateHandle, which creates a configured class when no ActiveX container exists. CreateSink then
 * connects an AxDormeZaEventMulticaster to the control's event interface, and the multicaster
 * turns each COM callback into a call on this control's Raise methods, which invoke the .NET
 * handlers.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
namespace AxWelriVan 
{
	/// <summary>
	/// The CLSID appears three times: in this attribute, in the base constructor and as the
	/// AppSettings key in CreateHandle. If one of them changes without the others, CreateHandle
	/// looks up a different key.
	/// </summary>
	[DefaultEvent("WhoIsCompleted")]
	[ClsidAttribute("{d915c2e9-820f-11d5-b7ba-00c0f02dfc67}")]
	[DesignTimeVisible(true)]
	public  class AxDormeZa: System.Windows.Forms.AxHost
	{
		/// <summary>
		/// Null until AttachInterfaces or CreateHandle sets it; until then every property, method
		/// and AboutBox throws an InvalidActiveXStateException naming itself and the kind of
		/// access.
		/// </summary>
		private WelriVan._DDormeZa ocx = null;

		#region Event Defintion
		
		
		/// <summary>
		/// A new one is built on each CreateSink call; it is the object COM calls back, and it
		/// keeps a reference to this control.
		/// </summary>
		private AxDormeZaEventMulticaster eventMulticaster = null;
		/// <summary>
		/// Set only on the container path of CreateSink; DetachSink disconnects through it.
		/// </summary>
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

		// Occurs when the WhoIsQuery is completed
		public event System.EventHandler WhoIsCompleted
		{
			// Synchronized locks the instance during add and remove, so concurrent subscribers
			// cannot lose each other's handlers from the delegate chain.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				onWhoIsCompleted += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				onWhoIsCompleted -= value;
			}
		}
		/// <summary>
		/// Null while nobody is subscribed; RaiseOnWhoIsCompleted tests this before invoking.
		/// </summary>
		private System.EventHandler onWhoIsCompleted;

		// Fires when the WhoIsQuery has returned a response
		public event _DDormeZaEvents_WhoIsQueryCompletedEventHandler WhoIsQueryCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				onWhoIsQueryCompleted += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				onWhoIsQueryCompleted -= value;
			}
		}
		private _DDormeZaEvents_WhoIsQueryCompletedEventHandler onWhoIsQueryCompleted;
		
		#endregion

		/// <summary>
		/// The base class receives the CLSID without braces. The About box delegate routes the base
		/// class's About command to AboutBox, which also needs ocx.
		/// </summary>
		public  AxDormeZa() : base("d915c2e9-820f-11d5-b7ba-00c0f02dfc67")
		{
			SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
		}

		/// <summary>
		/// The DispId values 1 to 5 match the dispatch IDs of the COM properties. Hidden keeps the
		/// designer from writing these values into generated code, so they have to be set at run
		/// time once ocx exists.
		/// </summary>
		[ DispId(1) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public virtual string optDefWhoIsIpAddressServer 
		{
			get 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optDefWhoIsIpAddressServer", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.optDefWhoIsIpAddressServer;
			}
			set 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optDefWhoIsIpAddressServer", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.optDefWhoIsIpAddressServer = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ DispId(2) ]
		public virtual string optDefWhoIsServer 
		{
			get 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optDefWhoIsServer", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.optDefWhoIsServer;
			}
			set 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optDefWhoIsServer", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.optDefWhoIsServer = value;
			}
		}

		/// <summary>
		/// A short, so the value ranges from -32768 to 32767 on the .NET side.
		/// </summary>
		[ DispId(3) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public virtual short optPortNumber 
		{
			get 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optPortNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.optPortNumber;
			}
			set 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optPortNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.optPortNumber = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ DispId(4) ]
		public virtual int optTimeout 
		{
			get 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optTimeout", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.optTimeout;
			}
			set 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optTimeout", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.optTimeout = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ DispId(5) ]
		public virtual short optUseDefWhoIsServerForGenTLD 
		{
			get 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optUseDefWhoIsServerForGenTLD", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.optUseDefWhoIsServerForGenTLD;
			}
			set 
			{
				if (ocx == null) 
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("optUseDefWhoIsServerForGenTLD", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.optUseDefWhoIsServerForGenTLD = value;
			}
		}

		/// <summary>
		/// The int returned by the control is passed back unchanged, and it is not checked here.
		/// </summary>
		public virtual int DomainListAddDomain(string bstrParentLeafInfo, string bstrDomain, string bstrDomainDescription, string bstrWhoIsServer) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DomainListAddDomain", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.DomainListAddDomain(bstrParentLeafInfo, bstrDomain, bstrDomainDescription, bstrWhoIsServer);
		}

		public virtual int DomainListDeleteDomain(string bstrParentLeafInfo, string bstrDomain) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DomainListDeleteDomain", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.DomainListDeleteDomain(bstrParentLeafInfo, bstrDomain);
		}

		/// <summary>
		/// The control writes its results into the three ref strings, so callers pass variables and
		/// read them after the call. DomainListGetDomainInfo2 is the same call with object refs.
		/// </summary>
		public virtual int DomainListGetDomainInfo(short nPrevSiblingIndex, string bstrParentLeafInfo, ref string pbstrDomain, ref string pbstrDomainDescription, ref string pbstrWhoIsServer) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DomainListGetDomainInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.DomainListGetDomainInfo(nPrevSiblingIndex, bstrParentLeafInfo, ref pbstrDomain, ref pbstrDomainDescription, ref pbstrWhoIsServer);
		}

		public virtual int DomainListModifyDomainInfo(string bstrParentLeafInfo, string bstrOldDomainName, string bstrNewDomainName, string bstrDomainDescription, string bstrWhoIsServer) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DomainListModifyDomainInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.DomainListModifyDomainInfo(bstrParentLeafInfo, bstrOldDomainName, bstrNewDomainName, bstrDomainDescription, bstrWhoIsServer);
		}

		public virtual void ResetWhoIsSettings() 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ResetWhoIsSettings", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ResetWhoIsSettings();
		}

		public virtual void WhoIsReset() 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WhoIsReset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.WhoIsReset();
		}

		public virtual int WhoIsSendRequest(string bstrWhoIsServerName, string bstrWhoIsQuery) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WhoIsSendRequest", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.WhoIsSendRequest(bstrWhoIsServerName, bstrWhoIsQuery);
		}

		/// <summary>
		/// Takes the same server name and query as WhoIsSendRequest. The four refs receive the
		/// actual server, the actual query, the status and the reply message, which match the
		/// fields of _DDormeZaEvents_WhoIsQueryCompletedEvent. Their run-time types are set by the
		/// control.
		/// </summary>
		public virtual int WhoIsGetReply(string bstrWhoIsServerName, string bstrOriginalWhoIsQuery, ref object pvarActualWhoIsServer, ref object pvarActualWhoIsQuery, ref object pvarStatus, ref object pvarReplyMessage) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WhoIsGetReply", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.WhoIsGetReply(bstrWhoIsServerName, bstrOriginalWhoIsQuery, ref pvarActualWhoIsServer, ref pvarActualWhoIsQuery, ref pvarStatus, ref pvarReplyMessage);
		}

		public virtual int DomainListGetDomainInfo2(short nPrevSiblingIndex, string bstrParentLeafInfo, ref object pvarDomain, ref object pvarDomainDescription, ref object pvarWhoIsServer) 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DomainListGetDomainInfo2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.DomainListGetDomainInfo2(nPrevSiblingIndex, bstrParentLeafInfo, ref pvarDomain, ref pvarDomainDescription, ref pvarWhoIsServer);
		}

		/// <summary>
		/// Also reached through the delegate registered in the constructor.
		/// </summary>
		public virtual void AboutBox() 
		{
			if (ocx == null) 
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.AboutBox();
		}

		protected override void CreateSink() 
		{
			// Create the event-multicaster for this object, which in 
			// turns raises events on the .NET object as appropriate.
			try 
			{
				// Each call replaces the previous multicaster. CreateHandle's fallback also calls
				// this method, right after it sets ocx.
				eventMulticaster = new AxDormeZaEventMulticaster(this);

				// Where AxHost has no ActiveX container (GetOcx is null), the multicaster is advised
				// through the control's own connection point: Mono's ConnectionPointCookie throws
				// NotImplementedException there, and so does its finalizer, which ends the program.
				if (GetOcx() == null) 
				{
					System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
					// The GUID of the event interface selects which connection point the control
					// returns.
					Guid eventsGuid = typeof(WelriVan._DDormeZaEvents).GUID;
					int sinkCookie;
					((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)ocx).FindConnectionPoint(ref eventsGuid, out connectionPoint);
					// The advise cookie stays in this local and the method returns, so the cookie
					// field is never set on this path.
					connectionPoint.Advise(eventMulticaster, out sinkCookie);
					return;
				}

				// Subscribes the multicaster to the control's _DDormeZaEvents connection point. If
				// this throws, cookie stays null and neither event is ever raised.
				cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(WelriVan._DDormeZaEvents));
			}
			catch (Exception ) 
			{
			}
		}

		/// <summary>
		/// When cookie was never set, Disconnect throws a NullReferenceException and the empty
		/// catch swallows it, so detaching does nothing.
		/// </summary>
		protected override void DetachSink() 
		{
			try 
			{
				cookie.Disconnect();
			}
			catch (Exception ) 
			{
			}
		}

		// Where AxHost has no ActiveX container, base.CreateHandle throws NotSupportedException:
		// the class that the application's config file registers for this CLSID is created as the
		// control instead, and no window is made. With nothing registered, ocx stays null.
		protected override void CreateHandle() 
		{
			try 
			{
				base.CreateHandle();
			}
			catch (NotSupportedException ) 
			{
				// The key is the CLSID without braces, and the value must be a type name that
				// Type.GetType can resolve.
				string typeName = System.Configuration.ConfigurationManager.AppSettings["d915c2e9-820f-11d5-b7ba-00c0f02dfc67"];
				// The ocx check keeps a repeated CreateHandle from replacing an existing instance.
				// With no setting, nothing happens and every member keeps throwing.
				if (ocx == null && typeName != null) 
				{
					// Only NotSupportedException is caught above, so a name that fails to resolve
					// (throwOnError is true) or a class that does not implement _DDormeZa throws
					// out of CreateHandle.
					ocx = (WelriVan._DDormeZa)Activator.CreateInstance(Type.GetType(typeName, true));
					// This must follow the assignment because CreateSink casts ocx to
					// IConnectionPointContainer. GetOcx is null here, so CreateSink takes its
					// container-less branch.
					CreateSink();
				}
			}
		}

		// Where AxHost has no ActiveX container, the base throws NotImplementedException for
		// every mnemonic that a form hands on to its children.
		protected override bool ProcessMnemonic(char charCode) 
		{
			try 
			{
				return base.ProcessMnemonic(charCode);
			}
			catch (NotImplementedException ) 
			{
				// False tells the form that the mnemonic was not handled, so it offers it to other
				// controls.
				return false;
			}
		}

		// Casts the native object to the control's interface type.
		protected override void AttachInterfaces() 
		{
			try 
			{
				// If the cast fails, the empty catch leaves ocx null.
				ocx = (WelriVan._DDormeZa)this.GetOcx();
			}
			catch (Exception ) 
			{
			}
		}

		/// <summary>
		/// Does nothing when no handler is attached; otherwise it calls the chain with the sender
		/// the multicaster supplies.
		/// </summary>
		internal void RaiseOnWhoIsCompleted(object sender, System.EventArgs e) 
		{
			if (onWhoIsCompleted != null) 
			{
				onWhoIsCompleted(sender, e);
			}
		}


		/// <summary>
		/// Called by the multicaster with this control as sender and a newly built argument object.
		/// </summary>
		internal void RaiseOnWhoIsQueryCompleted(object sender, _DDormeZaEvents_WhoIsQueryCompletedEvent e) 
		{
			if (onWhoIsQueryCompleted != null) 
			{
				onWhoIsQueryCompleted(sender, e);
			}
		}

	}

	/// <summary>
	/// Carries the five callback values as public, writable fields. It does not derive from
	/// EventArgs.
	/// </summary>
	public class _DDormeZaEvents_WhoIsQueryCompletedEvent 
	{
		public string bstrWhoIsServerName;
		public string bstrOriginalWhoIsQuery;
		public string bstrActualWhoIsQuery;
		public int lStatus;
		public string bstrReplyMessage;
		public _DDormeZaEvents_WhoIsQueryCompletedEvent(string bstrWhoIsServerName, string bstrOriginalWhoIsQuery, string bstrActualWhoIsQuery, int lStatus, string bstrReplyMessage) 
		{
			this.bstrWhoIsServerName = bstrWhoIsServerName;
			this.bstrOriginalWhoIsQuery = bstrOriginalWhoIsQuery;
			this.bstrActualWhoIsQuery = bstrActualWhoIsQuery;
			this.lStatus = lStatus;
			this.bstrReplyMessage = bstrReplyMessage;
		}
	}

	/// <summary>
	/// With no generated class interface, COM sees this object only through _DDormeZaEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)] 
	public class AxDormeZaEventMulticaster : WelriVan._DDormeZaEvents
	{
		/// <summary>
		/// Events are raised through this reference, so the multicaster keeps its control reachable
		/// for as long as COM holds the multicaster.
		/// </summary>
		private AxDormeZa parent;

		public AxDormeZaEventMulticaster(AxDormeZa parent)
		{
			this.parent = parent;
		}

		public virtual void WhoIsCompleted()
		{
			// The control itself is passed as sender, so handlers see the AxDormeZa rather than
			// the multicaster.
			parent.RaiseOnWhoIsCompleted(parent, new System.EventArgs());
		}

		/// <summary>
		/// Each callback copies its five parameters into a new argument object before raising the
		/// event.
		/// </summary>
		public virtual void WhoIsQueryCompleted(string bstrWhoIsServerName, string bstrOriginalWhoIsQuery, string bstrActualWhoIsQuery, int lStatus, string bstrReplyMessage)
		{
			parent.RaiseOnWhoIsQueryCompleted(parent, new _DDormeZaEvents_WhoIsQueryCompletedEvent(bstrWhoIsServerName, bstrOriginalWhoIsQuery, bstrActualWhoIsQuery, lStatus, bstrReplyMessage));
		}
	}

/// <summary>
/// Handler signature for WhoIsQueryCompleted; e holds the values of one completed query.
/// </summary>
public delegate void _DDormeZaEvents_WhoIsQueryCompletedEventHandler(object sender, _DDormeZaEvents_WhoIsQueryCompletedEvent e);
}
