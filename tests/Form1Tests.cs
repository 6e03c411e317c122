/*
 * Drives the demo form through its buttons against a WhoisServer on the test port. PumpUntil runs
 * the message loop for up to ten seconds until a condition holds, so the control's completion
 * events can reach the form, and then asserts the condition.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AxWelriVan;
using Stubs;
using WhoIsDemo;
using Xunit;

public class Form1Tests
{
	static void PumpUntil(Func<bool> condition)
	{
		DateTime deadline = DateTime.Now.AddSeconds(10);
		while (!condition() && DateTime.Now < deadline)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		Assert.True(condition());
	}

	[Fact]
	public void StartShowsTheReplyAndStopCancelsAnUnansweredRequest()
	{
		TcpListener silent = new TcpListener(IPAddress.Loopback, AxDormeZaTests.SilentPort);
		using (new WhoisServer(AxDormeZaTests.Port))
		using (Form1 form = new Form1())
		{
			form.Show();
			AxDormeZa ax = (AxDormeZa)form.Controls["axDormeZa"];
			Button start = (Button)form.Controls["buttonStart"];
			Label retCode = (Label)form.Controls["RetCodeTxt"];
			ax.optPortNumber = AxDormeZaTests.Port;

			start.PerformClick();
			PumpUntil(() => start.Enabled);
			Assert.Equal("0 (Success)", retCode.Text);
			Assert.Equal("localhost", form.Controls["RepliedServerTxt"].Text);
			Assert.Contains("Domain Name: IBM.COM\r", ((ListBox)form.Controls["listResults"]).Items.Cast<string>());

			silent.Start();
			ax.optPortNumber = AxDormeZaTests.SilentPort;
			// The silent listener keeps this request open, so Start stays disabled until Stop
			// cancels it, which shows status 1223 and no replying server.
			start.PerformClick();
			Assert.False(start.Enabled);
			((Button)form.Controls["buttonStop"]).PerformClick();
			PumpUntil(() => start.Enabled);
			Assert.Equal("1223 (The operation was canceled by the user.)", retCode.Text);
			Assert.Equal("", form.Controls["RepliedServerTxt"].Text);
			silent.Stop();
		}
	}
}
