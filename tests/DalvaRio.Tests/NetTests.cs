/*
 * Unit tests for the crawler's non-UI parts: Visitor crawling a TestSite, Robots rules, keyword
 * counting, HTML and form parsing, GetBetween and the URL helpers. Each test builds its objects
 * directly, and site tests read TestSite.Requests to prove what was never fetched.
 */
using System.Collections;
using System.Linq;
using DalvaRio.Net;
using DalvaRio.Net.HtmlParser;
using Xunit;
using Parser = DalvaRio.Net.HtmlParser.HtmlParser;

namespace DalvaRio.Tests
{
	public class NetTests
	{
		/// <summary>
		/// robots.txt is loaded before the Visitor is built, so the Visitor starts with the site's
		/// rules. The remaining constructor arguments are fixed.
		/// </summary>
		static Visitor NewVisitor(TestSite site, ArrayList exclude, bool onePage = false)
		{
			var start = new UriEx(site.Root);
			var bot = new Robots(start);
			bot.Load("Keyword Crawler");
			return new Visitor(start, exclude, onePage, false, "test", bot, 0f);
		}

		[Fact]
		public void CrawlFollowsLinksOfTheSameSiteAndRecordsBacklinksAndErrors()
		{
			using (var site = new TestSite())
			{
				// Home links a same-site page, a page with a fragment, a missing page, a private
				// page, a stylesheet, an excluded page and another host.
				site.Add("/robots.txt", "User-agent: *\nDisallow: /private/\n", "text/plain")
					.Add("/", "<html><head><title>Home</title></head><body>apple <a href=\"a.html\">a</a> <a href='z.gz.html#top'>z</a> <a href=\"missing.html\">m</a> <a href=\"/private/p.html\">p</a> <a href=\"s.css\">s</a> <a href=\"skip.html\">k</a> <a href=\"http://other.example/x.html\">o</a></body></html>")
					.Add("/a.html", "<title>A</title><a href=\"/\">home</a> banana")
					.Add("/z.gz.html", "<title>Zipped</title>cherry <a href=\"a.html\">a</a>")
					.Add("/skip.html", "<title>Skip</title>")
					.Add("/private/p.html", "secret");
				var v = NewVisitor(site, new ArrayList { "/skip.html" });
				var pages = v.Crawl().Cast<WebPage>().ToDictionary(p => p.Url.AbsolutePath);

				// The missing page is listed as an error page. Private, stylesheet, excluded and
				// foreign links are not listed.
				Assert.Equal(new[] { "/", "/a.html", "/missing.html", "/z.gz.html" }, pages.Keys.OrderBy(k => k).ToArray());
				Assert.Equal("Zipped", pages["/z.gz.html"].Title);
				// The fragment is dropped when resolving the link, so the zipped page is fetched
				// and parsed once.
				Assert.Contains("cherry", pages["/z.gz.html"].ParsedContent);
				// a.html is linked from home and from the zipped page.
				Assert.Equal(2, pages["/a.html"].LinkedBy.Count);
				Assert.True(pages["/missing.html"].Error);
				Assert.Single(v.GetErrorPages());
				Assert.DoesNotContain(site.Requests, r => r.StartsWith("/private") || r == "/s.css" || r == "/skip.html");
			}
		}

		[Fact]
		public void OnePageCrawlAndNoFollowStopAtTheStartPage()
		{
			using (var site = new TestSite())
			{
				site.Add("/", "<a href=\"a.html\">a</a>").Add("/a.html", "a");
				// With the one-page flag, only the start page is returned.
				Assert.Single(NewVisitor(site, new ArrayList(), true).Crawl());
				// A noindex,nofollow meta keeps the page but marks it unindexed, and no links are
				// taken from it.
				site.Add("/", "<meta name=\"robots\" content=\"noindex,nofollow\"><a href=\"a.html\">a</a>");
				var page = (WebPage)NewVisitor(site, new ArrayList()).Crawl()[0];
				Assert.False(page.RobotIndex);
				Assert.Empty(page.Links);
			}
		}

		[Fact]
		public void UnreachableStartPageIsFatalAndUnlistedContentTypeIsDropped()
		{
			using (var site = new TestSite())
			{
				// i.png is not served, three links return a binary content type, and g.html is an
				// ordinary page.
				site.Add("/", "<a href=\"i.png\">i</a><a href=\"d.bin\">d</a><a href=\"e.bin\">e</a><a href=\"f.bin\">f</a><a href=\"g.html\">g</a>").Add("/g.html", "g");
				foreach (var bin in new[] { "/d.bin", "/e.bin", "/f.bin" }) site.Add(bin, "x", "application/octet-stream");
				var pages = NewVisitor(site, new ArrayList()).Crawl().Cast<WebPage>();
				// Dropped pages hold no connection, so the page after them still loads.
				Assert.Equal(new[] { "/", "/g.html" }, pages.Where(p => !p.Error).Select(p => p.Url.AbsolutePath).OrderBy(p => p));
			}
			// Port 1 refuses connections, so the start page fails and FatalError fires.
			var v = new Visitor(new UriEx("http://127.0.0.1:1/"), new ArrayList(), false, false, "t", new Robots(new UriEx("http://127.0.0.1:1/")), 0f);
			bool fatal = false;
			v.FatalError += (s, e) => fatal = true;
			v.Crawl();
			Assert.True(fatal);
		}

		[Fact]
		public void RobotsRules()
		{
			using (var site = new TestSite())
			{
				// With no robots.txt served, Load succeeds and FileExists is false, even when the
				// start URL is deep.
				var bot = new Robots(new UriEx(site.Root + "deep/page.html"));
				bot.Load("Keyword Crawler");
				Assert.False(bot.FileExists);

				// Only the group naming this agent applies, plus a group whose name is part of it.
				// Matching is case-sensitive and by path prefix, so /dir/ blocks dir/sub but not
				// directory.html. The empty Disallow adds no rule.
				site.Add("/robots.txt", "User-agent: other\nDisallow: /other/\n\nUser-agent: Keyword Crawler\nDisallow: /dir/\nDisallow: /File.html\nDisallow:\n\nUser-agent: Keyword\nDisallow: /kw/\n", "text/plain");
				bot.Load("Keyword Crawler");
				Assert.True(bot.FileExists);
				Assert.True(bot.IsDisallowed(new UriEx(site.Root + "dir/")));
				Assert.True(bot.IsDisallowed(new UriEx(site.Root + "dir/sub/x.html")));
				Assert.True(bot.IsDisallowed(new UriEx(site.Root + "File.html")));
				Assert.False(bot.IsDisallowed(new UriEx(site.Root + "file.html")));
				Assert.False(bot.IsDisallowed(new UriEx(site.Root + "other/x.html")));
				Assert.False(bot.IsDisallowed(new UriEx(site.Root + "directory.html")));
				// A group naming a part of the agent applies too.
				Assert.True(bot.IsDisallowed(new UriEx(site.Root + "kw/x.html")));

				site.Add("/robots.txt", "User-agent: *\nDisallow: /\n", "text/plain");
				// A rule forbidding everything makes Load throw.
				Assert.Throws<RobotException>(() => bot.Load("Keyword Crawler"));
			}
		}

		[Fact]
		public void KeywordCountingSplitsExcludesAndOrders()
		{
			// "the" is excluded, and words shorter than 2 characters are ignored.
			var kwc = new KeyWordCounter(new ArrayList { "the" });
			// Non-letters split words, so e-mail2go gives "e", "mail" and "go", and the one-letter
			// "e" is dropped.
			kwc.Parse("the apple, banana;apple e-mail2go the Apple avocado avocado apple", 2);
			var words = kwc.KWS.Cast<KeyWord>().Select(k => k.ToString() + k.Count).ToArray();
			// First letter (lower case first), then the higher count; case kept.
			Assert.Equal(new[] { "apple3", "avocado2", "Apple1", "banana1", "go1", "mail1" }, words);

			// KeyWordComparer puts higher counts first; the expected order pins how it breaks ties
			// between single occurrences.
			kwc.KWS.Sort(new KeyWordComparer());
			Assert.Equal(new[] { "apple", "avocado", "banana", "Apple", "mail", "go" }, kwc.KWS.Cast<KeyWord>().Select(k => k.ToString()).ToArray());
		}

		[Fact]
		public void HtmlParsingReadsTitleMetasRobotsAndText()
		{
			// The title is trimmed and &amp; decoded. Comments, script and style are skipped, and
			// runs of whitespace collapse to one space.
			var r = Parser.Parse("<html><head><TITLE> Fish &amp; Chips </TITLE><meta name=\"keywords\" content=\"a,b\"><META NAME='Robots' CONTENT='NOINDEX'></head>"
				+ "<body><!-- hidden --><script>var x=1;</script><style>p{}</style><p>Hello   <b>world</b></p></body></html>");
			Assert.Equal("Fish & Chips", r.Title);
			Assert.Equal(2, r.Metas.Count);
			Assert.Equal("a,b", ((MetaElement)r.Metas[0]).Attributes["content"]);
			Assert.False(r.RobotIndex);
			Assert.True(r.RobotFollow);
			// The parsed content also includes the title text, with a space at each end.
			Assert.Equal(" Fish & Chips Hello world ", r.ParsedContent);

			var plain = Parser.Parse("<p>text</p>");
			// A page with no title and no robots meta has an empty title and allows indexing and
			// following.
			Assert.Equal("", plain.Title);
			Assert.True(plain.RobotIndex && plain.RobotFollow);
		}

		[Fact]
		public void FormElementsAreParsed()
		{
			var origin = new UriEx("http://site.example/dir/form.html");
			// The relative action resolves against the form page's folder, and an empty method
			// becomes "get".
			var f = new WebFormElement("<form action=\"send.php\" method=\"\">"
				+ "<input name=\"q\" value=\"x\"><input type=\"submit\">"
				+ "<select name=\"s\"><option value=\"1\">One</option><option value=\"2\" selected>Two  \n words</option><option>None</option></select>"
				+ "<textarea name=\"t\" rows=\"3\">Hi there</textarea></form>", origin);
			Assert.Equal("http://site.example/dir/send.php", f.Action.AbsoluteUri);
			Assert.Equal("get", f.Attributes["method"]);
			var subs = f.SubElements;
			Assert.Equal(new[] { FormElementType.Input, FormElementType.Input, FormElementType.Select, FormElementType.TextArea }, subs.Select(s => s.Type).ToArray());
			Assert.True(subs[0].Valid);
			Assert.Equal("x", subs[0].DefaultValue);
			// The unnamed submit input is not valid; an input without a type gets "text".
			Assert.False(subs[1].Valid);
			Assert.Equal("text", subs[0].Attributes["type"]);

			var options = subs[2].SubElements.Cast<OptionElement>().ToArray();
			Assert.Equal(3, options.Length);
			Assert.True(options[1].Selected && !options[0].Selected);
			// Whitespace inside an option collapses, and an option without a value is not valid.
			Assert.Equal("Two words", options[1].InnerText);
			Assert.False(options[2].Valid);

			var text = subs[3];
			Assert.True(text.Valid);
			Assert.Equal("t", text.Attributes["name"]);
			// A textarea's content becomes its value attribute.
			Assert.Equal("Hi there", text.Attributes["value"]);

			// A form without an action posts back to the page it came from.
			Assert.Equal(new UriEx("http://site.example/"), new WebFormElement("<form>", new UriEx("http://site.example/")).Action);
		}

		[Fact]
		public void GetBetweenReturnsTheInclusiveSpanAndTheNextPosition()
		{
			int next;
			// The span includes both markers. next is the index just after the end: "a<b>x</b>" is
			// 9 characters. When no further match exists the result is "" and next is -1.
			Assert.Equal("<b>x</b>", DalvaRio.Core.StringUtil.GetBetween("a<b>x</b>c<b>y</b>", 0, "<b", "/b>", "", "", out next));
			Assert.Equal(9, next);
			Assert.Equal("<b>y</b>", DalvaRio.Core.StringUtil.GetBetween("a<b>x</b>c<b>y</b>", next, "<b", "/b>", "", "", out next));
			Assert.Equal("", DalvaRio.Core.StringUtil.GetBetween("a<b>x</b>c<b>y</b>", next, "<b", "/b>", "", "", out next));
			Assert.Equal(-1, next);
		}

		[Fact]
		public void UrlHelpers()
		{
			var u = new UriEx("http://site.example/dir/page.html?x=1");
			// With true, the domain also includes the page's folder.
			Assert.Equal("site.example", WebPage.GetDomain(u, false));
			Assert.Equal("site.example/dir", WebPage.GetDomain(u, true));
			// The extension is lower-cased and the query ignored; a dot in a folder name or a
			// missing extension gives "".
			Assert.Equal(".pdf", WebPage.GetExt("/x/Doc.PDF?q=a.b"));
			Assert.Equal("", WebPage.GetExt("/x.y/"));
			Assert.Equal("", WebPage.GetExt("/x/readme"));
			Assert.Equal("page.html", WebPage.GetPageFromUrl(u));
			// UriEx equality ignores the fragment but not the query.
			Assert.Equal(new UriEx("http://site.example/a.html#top"), new UriEx("http://site.example/a.html"));
			Assert.NotEqual(new UriEx("http://site.example/a.html?b"), new UriEx("http://site.example/a.html"));
			Assert.True(new UriEx("http://site.example/a/").IsFolder);
		}
	}
}
