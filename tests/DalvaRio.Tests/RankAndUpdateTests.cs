using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DalvaRio.Net;
using Xunit;

namespace DalvaRio.Tests
{
	/// <summary>
	/// Page rank and update check through the program's proxy setting, with an HttpListener
	/// inside the test acting as the proxy.
	/// </summary>
	public sealed class RankAndUpdateTests : IDisposable
	{
		readonly HttpListener proxy = new HttpListener();
		readonly List<string> requests = new List<string>();
		Func<string, string> answer = url => null;

		public RankAndUpdateTests()
		{
			var tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
			tcp.Stop();
			proxy.Prefixes.Add("http://*:" + port + "/");
			proxy.Start();
			new Thread(() =>
			{
				while (proxy.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = proxy.GetContext(); } catch { return; }
					string url = ctx.Request.RawUrl;
					lock (requests) requests.Add(url);
					string body = answer(url);
					if (body == null) ctx.Response.StatusCode = 502;
					else { byte[] b = Encoding.ASCII.GetBytes(body); ctx.Response.OutputStream.Write(b, 0, b.Length); }
					ctx.Response.Close();
				}
			}) { IsBackground = true }.Start();
			WebPage.Proxy = "127.0.0.1:" + port;
			WebPage.UseProxy = true;
		}

		public void Dispose()
		{
			WebPage.UseProxy = false;
			proxy.Close();
		}

		[Fact]
		public void PageRanksAreFetchedOncePerPageNameAndParsed()
		{
			answer = url => url.Contains("/a.html") ? "Rank_1:0:6\n" : url.Contains("/b.html") ? "" : null;
			var grt = new GoogleRankerThread(new[] { new UriEx("http://site.example/a.html"), new UriEx("http://site.example/dir/a.html"), new UriEx("http://site.example/b.html?x=1"), new UriEx("http://site.example/c.html"), null });
			bool finished = false;
			grt.Finish += (s, e) => finished = true;
			grt.Start();
			for (int i = 0; i < 200 && !finished; i++) Thread.Sleep(50);

			Assert.True(finished);
			Assert.Equal(6, grt.PageResults["a.html"]);
			Assert.Equal(0, grt.PageResults["b.html?"]);
			Assert.Equal(-1, grt.PageResults["c.html"]);
			Assert.Equal(3, requests.Count);
			Assert.Contains(requests, r => r.StartsWith("http://www.google.com/search?") && r.Contains("features=Rank") && r.EndsWith("q=info:http://site.example/b.html?"));
		}

		[Fact]
		public void UpdateCheckReportsEachOutcome()
		{
			var wum = new DalvaRio.WebUpdateManager("kwc", 1.1f);
			answer = url => url == "http://www.crawler-vendor.example/webupdate.php?key=kwc" ? "1.2" : null;
			Assert.Equal(1, wum.check());
			Assert.Equal(1.2f, wum.lv);
			answer = url => "1.1";
			Assert.Equal(0, wum.check());
			answer = url => "soon";
			Assert.Equal(-2, wum.check());
			answer = url => null;
			Assert.Equal(-1, wum.check());
		}
	}
}
