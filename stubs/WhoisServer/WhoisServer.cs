// Stand-in for the WHOIS servers that the DormeZa control asks, which can't be reached here: a
// WHOIS server (RFC 3912) on 127.0.0.1 that answers each query with its record in records.txt
// beside the program, or a "No match" line, then closes the connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
	public class WhoisServer : IDisposable
	{
		readonly Dictionary<string, string> records = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly TcpListener listener;

		public WhoisServer(int port)
		{
			string query = null;
			foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "records.txt")))
			{
				if (line.StartsWith("["))
					records[query = line.Trim('[', ']')] = "";
				else if (query != null)
					records[query] += line + "\r\n";
			}
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		void Listen()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(delegate { Answer(client); });
				}
			}
			catch (SocketException)
			{
				// The listener was stopped.
			}
		}

		void Answer(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				string query = (new StreamReader(stream, Encoding.UTF8).ReadLine() ?? "").Trim();
				string record;
				if (!records.TryGetValue(query, out record))
					record = "No match for \"" + query + "\".\r\n";
				byte[] reply = Encoding.UTF8.GetBytes(record);
				stream.Write(reply, 0, reply.Length);
			}
		}

		public void Dispose()
		{
			listener.Stop();
		}

		static void Main(string[] args)
		{
			new WhoisServer(int.Parse(args[0]));
			Console.WriteLine("WHOIS stand-in on 127.0.0.1:" + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
