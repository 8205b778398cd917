/*
 * Tests that the page-rank thread and the update check send their requests through WebPage's
 * static proxy setting, with a TestSite whose Answer callback sets each proxied reply. The
 * constructor turns the proxy on for each test and Dispose turns it off.
 */
using System;
using System.Threading;
using DalvaRio.Net;
using Xunit;

namespace DalvaRio.Tests
{
	/// <summary>
	/// Page rank and update check through the program's proxy setting, with a TestSite's
	/// HttpListener acting as the proxy.
	/// </summary>
	public sealed class RankAndUpdateTests : IDisposable
	{
		readonly TestSite proxy = new TestSite(true) { Answer = url => null };

		public RankAndUpdateTests()
		{
			WebPage.Proxy = proxy.Root.Substring("http://".Length).TrimEnd('/');
			WebPage.UseProxy = true;
		}

		public void Dispose()
		{
			// UseProxy is static, so it is cleared before the listener closes.
			WebPage.UseProxy = false;
			proxy.Dispose();
		}

		[Fact]
		public void PageRanksAreFetchedOncePerPageNameAndParsed()
		{
			proxy.Answer = url => url.Contains("/a.html") ? "Rank_1:0:6\n" : url.Contains("/b.html") ? "" : null;
			// The two a.html pages share one name and the null entry adds no request, so three
			// requests are expected.
			var grt = new GoogleRankerThread(new[] { new UriEx("http://site.example/a.html"), new UriEx("http://site.example/dir/a.html"), new UriEx("http://site.example/b.html?x=1"), new UriEx("http://site.example/c.html"), null });
			bool finished = false;
			grt.Finish += (s, e) => finished = true;
			grt.Start();
			// Waits at most 200 × 50 ms, about ten seconds.
			for (int i = 0; i < 200 && !finished; i++) Thread.Sleep(50);

			Assert.True(finished);
			Assert.Equal(6, grt.PageResults["a.html"]);
			Assert.Equal(0, grt.PageResults["b.html?"]);
			// A null answer is recorded as -1.
			Assert.Equal(-1, grt.PageResults["c.html"]);
			Assert.Equal(3, proxy.Requests.Count);
			Assert.Contains(proxy.Requests, r => r.StartsWith("http://www.google.com/search?") && r.Contains("features=Rank") && r.EndsWith("q=info:http://site.example/b.html?"));
		}

		[Fact]
		public void UpdateCheckReportsEachOutcome()
		{
			var wum = new DalvaRio.WebUpdateManager("kwc", 1.1f);
			proxy.Answer = url => url == "http://www.crawler-vendor.example/webupdate.php?key=kwc" ? "1.2" : null;
			// A newer version gives 1, an equal one 0, unparsable text -2 and no answer -1.
			Assert.Equal(1, wum.check());
			Assert.Equal(1.2f, wum.lv);
			proxy.Answer = url => "1.1";
			Assert.Equal(0, wum.check());
			proxy.Answer = url => "soon";
			Assert.Equal(-2, wum.check());
			proxy.Answer = url => null;
			Assert.Equal(-1, wum.check());
		}
	}
}
