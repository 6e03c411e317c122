// Stand-in for the DormeZa WHOIS ActiveX control (CLSID d915c2e9-820f-11d5-b7ba-00c0f02dfc67),
// which can't be had here: a managed class that does the control's work. Its options and domain
// list come from DormeZaControl.ini beside the program; it asks WHOIS servers over TCP (RFC 3912)
// and raises _DDormeZaEvents on every sink advised on its connection point.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WelriVan;

namespace Stubs
{
	public class DormeZaControl : _DDormeZa, IConnectionPointContainer, IConnectionPoint
	{
		// With optUseDefWhoIsServerForGenTLD on, optDefWhoIsServer answers for these top-level domains.
		static readonly string[] GenericDomains = { "com", "net", "org", "edu", "gov", "mil", "int", "info", "biz", "name", "pro", "aero", "coop", "museum" };

		// Win32 codes the methods return.
		const int NoMoreItems = 259, AlreadyExists = 183, NotFound = 1168, Pending = 997;

		class Domain
		{
			public string Parent, Name, Description, Server;
		}

		class Request
		{
			public string Server, Query, ActualServer, ActualQuery, Reply = "";
			public int Status = Pending;
			public TcpClient Client = new TcpClient();
		}

		readonly object sync = new object();
		readonly object completion = new object();
		readonly List<Domain> domains = new List<Domain>();
		readonly List<Request> pending = new List<Request>();
		readonly Dictionary<string, Request> replies = new Dictionary<string, Request>();
		readonly Dictionary<int, _DDormeZaEvents> sinks = new Dictionary<int, _DDormeZaEvents>();
		int lastCookie;

		public DormeZaControl()
		{
			ResetWhoIsSettings();
		}

		public string optDefWhoIsIpAddressServer { get; set; }

		public string optDefWhoIsServer { get; set; }

		public short optPortNumber { get; set; }

		// Milliseconds a request may take before it completes with 1460.
		public int optTimeout { get; set; }

		public short optUseDefWhoIsServerForGenTLD { get; set; }

		public void ResetWhoIsSettings()
		{
			lock (sync)
			{
				domains.Clear();
				foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DormeZaControl.ini")))
				{
					string[] pair = line.Split(new[] { '=' }, 2);
					switch (pair[0])
					{
						case "optDefWhoIsIpAddressServer": optDefWhoIsIpAddressServer = pair[1]; break;
						case "optDefWhoIsServer": optDefWhoIsServer = pair[1]; break;
						case "optPortNumber": optPortNumber = short.Parse(pair[1]); break;
						case "optTimeout": optTimeout = int.Parse(pair[1]); break;
						case "optUseDefWhoIsServerForGenTLD": optUseDefWhoIsServerForGenTLD = short.Parse(pair[1]); break;
						case "domain":
							string[] domain = pair[1].Split('|');
							DomainListAddDomain(domain[0], domain[1], domain[2], domain[3]);
							break;
					}
				}
			}
		}

		static bool IsNamed(string name, string other)
		{
			return string.Equals(name, other, StringComparison.OrdinalIgnoreCase);
		}

		Domain Find(string parent, string name)
		{
			return domains.Find(d => (parent == null || IsNamed(d.Parent, parent)) && IsNamed(d.Name, name));
		}

		// A domain's name, as the list returns it, is the parent leaf info of its children.
		public int DomainListAddDomain(string bstrParentLeafInfo, string bstrDomain, string bstrDomainDescription, string bstrWhoIsServer)
		{
			lock (sync)
			{
				if (bstrParentLeafInfo != "" && Find(null, bstrParentLeafInfo) == null)
					return NotFound;
				if (Find(null, bstrDomain) != null)
					return AlreadyExists;
				domains.Add(new Domain { Parent = bstrParentLeafInfo, Name = bstrDomain, Description = bstrDomainDescription, Server = bstrWhoIsServer });
				return 0;
			}
		}

		public int DomainListDeleteDomain(string bstrParentLeafInfo, string bstrDomain)
		{
			lock (sync)
			{
				Domain domain = Find(bstrParentLeafInfo, bstrDomain);
				if (domain == null)
					return NotFound;
				Delete(domain);
				return 0;
			}
		}

		void Delete(Domain domain)
		{
			domains.Remove(domain);
			foreach (Domain child in domains.FindAll(d => IsNamed(d.Parent, domain.Name)))
				Delete(child);
		}

		// Returns the sibling after nPrevSiblingIndex (-1 gives the first), or NoMoreItems past the last.
		public int DomainListGetDomainInfo(short nPrevSiblingIndex, string bstrParentLeafInfo, ref string pbstrDomain, ref string pbstrDomainDescription, ref string pbstrWhoIsServer)
		{
			lock (sync)
			{
				List<Domain> siblings = domains.FindAll(d => IsNamed(d.Parent, bstrParentLeafInfo));
				int index = nPrevSiblingIndex + 1;
				if (index < 0 || index >= siblings.Count)
					return NoMoreItems;
				pbstrDomain = siblings[index].Name;
				pbstrDomainDescription = siblings[index].Description;
				pbstrWhoIsServer = siblings[index].Server;
				return 0;
			}
		}

		public int DomainListGetDomainInfo2(short nPrevSiblingIndex, string bstrParentLeafInfo, ref object pvarDomain, ref object pvarDomainDescription, ref object pvarWhoIsServer)
		{
			string domain = null, description = null, server = null;
			int result = DomainListGetDomainInfo(nPrevSiblingIndex, bstrParentLeafInfo, ref domain, ref description, ref server);
			if (result == 0)
			{
				pvarDomain = domain;
				pvarDomainDescription = description;
				pvarWhoIsServer = server;
			}
			return result;
		}

		public int DomainListModifyDomainInfo(string bstrParentLeafInfo, string bstrOldDomainName, string bstrNewDomainName, string bstrDomainDescription, string bstrWhoIsServer)
		{
			lock (sync)
			{
				Domain domain = Find(bstrParentLeafInfo, bstrOldDomainName);
				if (domain == null)
					return NotFound;
				if (!IsNamed(bstrOldDomainName, bstrNewDomainName) && Find(null, bstrNewDomainName) != null)
					return AlreadyExists;
				foreach (Domain child in domains.FindAll(d => IsNamed(d.Parent, bstrOldDomainName)))
					child.Parent = bstrNewDomainName;
				domain.Name = bstrNewDomainName;
				domain.Description = bstrDomainDescription;
				domain.Server = bstrWhoIsServer;
				return 0;
			}
		}

		// Returns at once; the request completes through the events.
		public int WhoIsSendRequest(string bstrWhoIsServerName, string bstrWhoIsQuery)
		{
			Request request = new Request { Server = bstrWhoIsServerName, Query = bstrWhoIsQuery };
			lock (sync)
			{
				Choose(request);
				pending.Add(request);
				replies[bstrWhoIsServerName + "\n" + bstrWhoIsQuery] = request;
			}
			ThreadPool.QueueUserWorkItem(delegate { Run(request); });
			return 0;
		}

		// "<Auto>" or "" chooses the server; a host name under a listed domain is asked as its
		// registered domain (www.ibm.com as ibm.com).
		void Choose(Request request)
		{
			string query = request.Query, server = optDefWhoIsServer;
			Domain domain = null;
			IPAddress address;
			foreach (Domain listed in domains)
				if ((IsNamed(query, listed.Name) || query.EndsWith("." + listed.Name, StringComparison.OrdinalIgnoreCase)) && (domain == null || listed.Name.Length > domain.Name.Length))
					domain = listed;
			request.ActualQuery = query;
			if (IPAddress.TryParse(query, out address))
				server = optDefWhoIsIpAddressServer;
			else if (domain != null)
			{
				if (optUseDefWhoIsServerForGenTLD == 0 || Array.IndexOf(GenericDomains, domain.Name.ToLowerInvariant()) < 0)
					server = domain.Server;
				if (!IsNamed(query, domain.Name))
				{
					string host = query.Substring(0, query.Length - domain.Name.Length - 1);
					request.ActualQuery = host.Substring(host.LastIndexOf('.') + 1) + "." + domain.Name;
				}
			}
			request.ActualServer = request.Server == "" || request.Server == "<Auto>" ? server : request.Server;
		}

		void Run(Request request)
		{
			int status = 0;
			string reply = "";
			try
			{
				if (request.Query == "")
					status = 10022;
				else
					using (new System.Threading.Timer(delegate { End(request, 1460, ""); }, null, optTimeout, Timeout.Infinite))
					{
						request.Client.Connect(request.ActualServer, optPortNumber);
						NetworkStream stream = request.Client.GetStream();
						byte[] query = Encoding.UTF8.GetBytes(request.ActualQuery + "\r\n");
						stream.Write(query, 0, query.Length);
						reply = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
					}
			}
			catch (Exception e)
			{
				SocketException error = e as SocketException ?? e.InnerException as SocketException;
				status = error != null ? (int)error.SocketErrorCode : 10050;
			}
			End(request, status, reply);
			lock (completion)
			{
				bool last;
				List<_DDormeZaEvents> targets;
				lock (sync)
				{
					pending.Remove(request);
					last = pending.Count == 0;
					targets = new List<_DDormeZaEvents>(sinks.Values);
				}
				foreach (_DDormeZaEvents sink in targets)
					sink.WhoIsQueryCompleted(request.ActualServer, request.Query, request.ActualQuery, request.Status, request.Reply);
				if (last)
					foreach (_DDormeZaEvents sink in targets)
						sink.WhoIsCompleted();
			}
		}

		// The first outcome of a request stands: its reply, the timeout or WhoIsReset.
		void End(Request request, int status, string reply)
		{
			lock (sync)
			{
				if (request.Status != Pending)
					return;
				request.Status = status;
				request.Reply = reply;
			}
			request.Client.Close();
		}

		public int WhoIsGetReply(string bstrWhoIsServerName, string bstrOriginalWhoIsQuery, ref object pvarActualWhoIsServer, ref object pvarActualWhoIsQuery, ref object pvarStatus, ref object pvarReplyMessage)
		{
			Request request;
			lock (sync)
			{
				if (!replies.TryGetValue(bstrWhoIsServerName + "\n" + bstrOriginalWhoIsQuery, out request))
					return NotFound;
				if (request.Status == Pending)
					return Pending;
			}
			pvarActualWhoIsServer = request.ActualServer;
			pvarActualWhoIsQuery = request.ActualQuery;
			pvarStatus = request.Status;
			pvarReplyMessage = request.Reply;
			return 0;
		}

		public void WhoIsReset()
		{
			lock (sync)
			{
				foreach (Request request in pending)
					End(request, 1223, "");
				replies.Clear();
			}
		}

		public void AboutBox()
		{
			MessageBox.Show("DormeZa WHOIS control (managed stand-in, stubs/DormeZaControl)", "About DormeZa");
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(_DDormeZaEvents).GUID)
				throw new COMException("No connection point for this interface", unchecked((int)0x80040200));
			ppCP = this;
		}

		/// <summary>
		/// This stub casts the sink directly, so a sink that lacks _DDormeZaEvents throws
		/// InvalidCastException; a COM connection point answers such a sink with
		/// CONNECT_E_CANNOTCONNECT instead.
		/// </summary>
		public void Advise(object pUnkSink, out int pdwCookie)
		{
			lock (sync)
			{
				pdwCookie = ++lastCookie;
				sinks.Add(pdwCookie, (_DDormeZaEvents)pUnkSink);
			}
		}

		public void Unadvise(int dwCookie)
		{
			lock (sync)
				sinks.Remove(dwCookie);
		}

		/// <summary>
		/// This and the three methods below only throw NotImplementedException in this stub, while
		/// a COM connection point and its container return an enumerator, the interface ID or the
		/// container.
		/// </summary>
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			throw new NotImplementedException();
		}

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
		{
			throw new NotImplementedException();
		}

		public void EnumConnections(out IEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}
	}
}
