/*
 * Tests the AxDormeZa wrapper against a WhoisServer on loopback port 14343, through its events,
 * WhoIsGetReply and its domain list methods. Each test gets its own instance. The constructor
 * creates the control, points it at Port and hooks handlers that queue each WhoIsQueryCompleted
 * event and signal on WhoIsCompleted. Lookup sends one request and Completion waits for both
 * events; Dispose frees the port for the next test.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AxWelriVan;
using Stubs;
using Xunit;

public class AxDormeZaTests : IDisposable
{
	// Ports below 32768, since optPortNumber is a short; nothing listens on ClosedPort.
	internal const short Port = 14343, ClosedPort = 14344, SilentPort = 14345;

	/// <summary>
	/// Binds Port as each instance is built, so tests must not run at once; InteropTests.cs turns
	/// parallelization off for the assembly.
	/// </summary>
	readonly WhoisServer whoisServer = new WhoisServer(Port);
	readonly AxDormeZa ax = new AxDormeZa();
	readonly BlockingCollection<_DDormeZaEvents_WhoIsQueryCompletedEvent> queries = new BlockingCollection<_DDormeZaEvents_WhoIsQueryCompletedEvent>();
	readonly AutoResetEvent completed = new AutoResetEvent(false);

	public AxDormeZaTests()
	{
		ax.CreateControl();
		// Replaces the port from the settings, 4343 as DomainListAndSettings shows, with the local
		// WhoisServer's.
		ax.optPortNumber = Port;
		ax.WhoIsQueryCompleted += (sender, e) => queries.Add(e);
		ax.WhoIsCompleted += (sender, e) => completed.Set();
	}

	public void Dispose()
	{
		whoisServer.Dispose();
	}

	_DDormeZaEvents_WhoIsQueryCompletedEvent Completion()
	{
		_DDormeZaEvents_WhoIsQueryCompletedEvent e;
		// Each wait gives up after five seconds, so a lost event fails the test instead of hanging
		// it.
		Assert.True(queries.TryTake(out e, 5000));
		Assert.True(completed.WaitOne(5000));
		return e;
	}

	_DDormeZaEvents_WhoIsQueryCompletedEvent Lookup(string server, string query)
	{
		Assert.Equal(0, ax.WhoIsSendRequest(server, query));
		return Completion();
	}

	[Fact]
	public void CallsBeforeTheControlExistsThrowInvalidActiveXState()
	{
		AxDormeZa uncreated = new AxDormeZa();
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => uncreated.optDefWhoIsServer);
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => uncreated.optPortNumber = 43);
		Assert.Throws<AxHost.InvalidActiveXStateException>(() => uncreated.WhoIsSendRequest("<Auto>", "ibm.com"));
	}

	[Fact]
	public void LookupReportsTheReplyThroughTheEventsAndWhoIsGetReply()
	{
		_DDormeZaEvents_WhoIsQueryCompletedEvent e = Lookup("<Auto>", "www.ibm.com");
		Assert.Equal("localhost", e.bstrWhoIsServerName);
		Assert.Equal("www.ibm.com", e.bstrOriginalWhoIsQuery);
		Assert.Equal("ibm.com", e.bstrActualWhoIsQuery);
		Assert.Equal(0, e.lStatus);
		Assert.StartsWith("Domain Name: IBM.COM\r\n", e.bstrReplyMessage);

		object server = null, query = null, status = null, reply = null;
		Assert.Equal(0, ax.WhoIsGetReply("<Auto>", "www.ibm.com", ref server, ref query, ref status, ref reply));
		Assert.Equal(new object[] { "localhost", "ibm.com", 0, e.bstrReplyMessage }, new[] { server, query, status, reply });
		// Replies are kept under the server and query as passed to WhoIsSendRequest, so ibm.com,
		// the query actually sent, finds nothing.
		Assert.NotEqual(0, ax.WhoIsGetReply("<Auto>", "ibm.com", ref server, ref query, ref status, ref reply));

		Assert.StartsWith("No match for \"nosuch.org\"", Lookup("localhost", "nosuch.org").bstrReplyMessage);
	}

	[Fact]
	public void AutoChoosesTheServerAndAsksForTheRegisteredDomain()
	{
		// Nothing listens on these loopback addresses: only the choice is looked at.
		ax.optDefWhoIsIpAddressServer = "127.0.0.2";
		ax.optDefWhoIsServer = "127.0.0.3";
		Assert.Equal("127.0.0.2", Lookup("<Auto>", "192.0.2.1").bstrWhoIsServerName);
		_DDormeZaEvents_WhoIsQueryCompletedEvent e = Lookup("", "news.bbc.co.uk");
		Assert.Equal("127.0.0.1", e.bstrWhoIsServerName);
		Assert.Equal("bbc.co.uk", e.bstrActualWhoIsQuery);
		Assert.Equal("localhost", Lookup("<Auto>", "www.ibm.com").bstrWhoIsServerName);
		// Now com, a generic top-level domain, goes to optDefWhoIsServer, as does ibm.example,
		// which falls under no listed domain.
		ax.optUseDefWhoIsServerForGenTLD = 1;
		Assert.Equal("127.0.0.3", Lookup("<Auto>", "www.ibm.com").bstrWhoIsServerName);
		Assert.Equal("127.0.0.1", Lookup("<Auto>", "bbc.co.uk").bstrWhoIsServerName);
		Assert.Equal("127.0.0.3", Lookup("<Auto>", "ibm.example").bstrWhoIsServerName);
	}

	[Fact]
	public void FailuresCompleteWithTheirStatus()
	{
		Assert.Equal(10022, Lookup("<Auto>", "").lStatus);
		ax.optPortNumber = ClosedPort;
		Assert.Equal(10061, Lookup("<Auto>", "www.ibm.com").lStatus);

		// Started but never accepting, so connections succeed yet no reply comes, and requests
		// stay open until a timeout or a reset.
		TcpListener silent = new TcpListener(IPAddress.Loopback, SilentPort);
		silent.Start();
		try
		{
			ax.optPortNumber = SilentPort;
			ax.optTimeout = 300;
			Assert.Equal(1460, Lookup("<Auto>", "www.ibm.com").lStatus);

			// A long timeout lets WhoIsReset, not the timer, end the next request, which
			// WhoIsGetReply still finds pending.
			ax.optTimeout = 60000;
			ax.WhoIsSendRequest("<Auto>", "example.com");
			object server = null, query = null, status = null, reply = null;
			Assert.NotEqual(0, ax.WhoIsGetReply("<Auto>", "example.com", ref server, ref query, ref status, ref reply));
			Thread.Sleep(200);
			ax.WhoIsReset();
			Assert.Equal(1223, Completion().lStatus);
			Assert.NotEqual(0, ax.WhoIsGetReply("<Auto>", "www.ibm.com", ref server, ref query, ref status, ref reply));
		}
		finally
		{
			silent.Stop();
		}
	}

	[Fact]
	public void DomainListAndSettings()
	{
		string domain = null, description = null, server = null;
		Assert.Equal(0, ax.DomainListAddDomain("uk", "org.uk", "UK organisation", "whois.org.test"));
		Assert.NotEqual(0, ax.DomainListAddDomain("uk", "org.uk", "again", "x"));
		Assert.NotEqual(0, ax.DomainListAddDomain("nosuch", "a.nosuch", "no parent", "x"));
		Assert.Equal(0, ax.DomainListAddDomain("org.uk", "gov.org.uk", "child", "x"));
		// Index 0 asks for the sibling after the first, so org.uk comes second under uk, after
		// co.uk from the settings.
		Assert.Equal(0, ax.DomainListGetDomainInfo(0, "uk", ref domain, ref description, ref server));
		Assert.Equal(new[] { "org.uk", "UK organisation", "whois.org.test" }, new[] { domain, description, server });
		Assert.NotEqual(0, ax.DomainListGetDomainInfo(1, "uk", ref domain, ref description, ref server));

		object domainObject = null, descriptionObject = null, serverObject = null;
		Assert.Equal(0, ax.DomainListGetDomainInfo2(-1, "org.uk", ref domainObject, ref descriptionObject, ref serverObject));
		Assert.Equal("gov.org.uk", domainObject);

		// Renaming org.uk moves its child gov.org.uk under ltd.uk; the old name then fails, and so
		// does co.uk, which already exists.
		Assert.Equal(0, ax.DomainListModifyDomainInfo("uk", "org.uk", "ltd.uk", "UK limited", "whois.ltd.test"));
		Assert.NotEqual(0, ax.DomainListModifyDomainInfo("uk", "org.uk", "plc.uk", "", ""));
		Assert.NotEqual(0, ax.DomainListModifyDomainInfo("uk", "ltd.uk", "co.uk", "", ""));
		Assert.Equal(0, ax.DomainListGetDomainInfo(-1, "ltd.uk", ref domain, ref description, ref server));
		Assert.Equal("gov.org.uk", domain);
		Assert.Equal(0, ax.DomainListGetDomainInfo(0, "uk", ref domain, ref description, ref server));
		Assert.Equal(new[] { "ltd.uk", "UK limited", "whois.ltd.test" }, new[] { domain, description, server });

		// Deleting ltd.uk takes gov.org.uk with it; co.uk sits under uk, so a "" parent doesn't
		// find it.
		Assert.Equal(0, ax.DomainListDeleteDomain("uk", "ltd.uk"));
		Assert.NotEqual(0, ax.DomainListDeleteDomain("uk", "ltd.uk"));
		Assert.NotEqual(0, ax.DomainListGetDomainInfo(-1, "ltd.uk", ref domain, ref description, ref server));
		Assert.NotEqual(0, ax.DomainListDeleteDomain("", "co.uk"));

		ax.optDefWhoIsServer = "elsewhere";
		Assert.Equal(0, ax.DomainListDeleteDomain("", "com"));
		// Reloads from the settings: the default server, port 4343 and com come back, and the
		// domains added above are gone.
		ax.ResetWhoIsSettings();
		Assert.Equal("localhost", ax.optDefWhoIsServer);
		Assert.Equal(4343, ax.optPortNumber);
		Assert.Equal(0, ax.DomainListGetDomainInfo(-1, "", ref domain, ref description, ref server));
		Assert.Equal("com", domain);
		Assert.Equal(0, ax.DomainListGetDomainInfo(-1, "uk", ref domain, ref description, ref server));
		Assert.Equal("co.uk", domain);
	}
}
