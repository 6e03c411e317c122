/*
 * Builds _DDormeZaEvents_EventProvider straight on a DormeZaControl and checks that a handler gets
 * events until it is removed, while another handler keeps getting them. The assembly attribute
 * runs all tests one at a time, since several test classes bind the same loopback ports.
 */
using System.Collections.Generic;
using System.Threading;
using Stubs;
using WelriVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InteropTests
{
	[Fact]
	public void EventProviderForwardsTheControlsEventUntilItsHandlerIsRemoved()
	{
		DormeZaControl control = new DormeZaControl();
		_DDormeZaEvents_Event provider = new _DDormeZaEvents_EventProvider(control);
		List<string> removed = new List<string>(), kept = new List<string>();
		AutoResetEvent completed = new AutoResetEvent(false);
		_DDormeZaEvents_WhoIsQueryCompletedEventHandler removedHandler = (server, query, actualQuery, status, reply) => removed.Add(server);
		provider.WhoIsQueryCompleted += removedHandler;
		provider.WhoIsQueryCompleted += (server, query, actualQuery, status, reply) => { kept.Add(server + " " + status); completed.Set(); };

		// An empty query completes at once with 10022, through the events.
		control.WhoIsSendRequest("first", "");
		Assert.True(completed.WaitOne(5000));
		// Removed after the first completion, so only "first" reaches it.
		provider.WhoIsQueryCompleted -= removedHandler;
		control.WhoIsSendRequest("second", "");
		Assert.True(completed.WaitOne(5000));

		Assert.Equal(new[] { "first" }, removed);
		Assert.Equal(new[] { "first 10022", "second 10022" }, kept);
	}
}
