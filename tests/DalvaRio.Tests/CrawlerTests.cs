/*
 * End-to-end UI tests of the crawler's main form. Each test creates Form1, reaches its private
 * controls through Field and Call, clicks buttons, and runs a message loop with Pump until the
 * form shows the crawl has ended. A TestSite serves the pages and records each request path.
 * Answering closes modal windows on a timer so a test never blocks on a dialog. Start must run
 * before Pump: it sets neutral options, shows the right tab and then clicks Explore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DalvaRio.KeywordCrawler;
using Microsoft.Win32;
using Xunit;

namespace DalvaRio.Tests
{
	/// <summary>
	/// Drives Form1 as Startup creates it, against a site served inside the test. Each test starts
	/// and ends with no stored settings, since closing Form1 saves them.
	/// </summary>
	public class CrawlerTests : IDisposable
	{
		public CrawlerTests() { ForgetSettings(); }

		public void Dispose() { ForgetSettings(); }

		private static void ForgetSettings()
		{
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\DalvaRio\Keyword Crawler", false);
		}

		/// <summary>
		/// Reads a private instance field by name. A misspelt name makes GetField return null,
		/// which fails here with a NullReferenceException.
		/// </summary>
		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Invokes a private instance method; anything it throws arrives wrapped in a
		/// TargetInvocationException.
		/// </summary>
		public static void Call(object o, string name, params object[] args)
		{
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Runs the form's message loop, as Application.Run does in the program, until done holds or the time runs out.</summary>
		public static bool Pump(Func<bool> done, int seconds = 30)
		{
			var end = DateTime.Now.AddSeconds(seconds);
			// A fresh ApplicationContext per call means ExitThread ends only this loop.
			var loop = new ApplicationContext();
			using (var timer = new System.Windows.Forms.Timer { Interval = 20 })
			{
				// The check runs every 20 ms on the UI thread, so done can read controls safely.
				// The deadline stops a hung crawl from blocking the test run.
				timer.Tick += (s, e) => { if (done() || DateTime.Now >= end) loop.ExitThread(); };
				timer.Start();
				Application.Run(loop);
			}
			// Gives the final state, so a timeout shows up as false.
			return done();
		}

		/// <summary>
		/// Runs act while a timer answers the modal windows it opens: a file dialog gets file typed
		/// and Save, any other is closed. Returns the caption (and message box text) of each closed one.
		/// </summary>
		private static List<string> Answering(Action act, string file = null)
		{
			var seen = new List<string>();
			// A WinForms timer ticks only while a message loop runs; the modal window's own loop
			// keeps it ticking while act is blocked.
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				// Takes a snapshot with ToArray, because closing a form changes OpenForms during
				// the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					// The save dialog is recognised by its editable combo box, which is the file
					// name field.
					var name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
					if (name != null && file != null)
					{
						name.Text = file;
						// Single throws if the dialog has no Save button. The answered dialog is
						// not added to seen.
						f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
						continue;
					}
					// The msgbox_text field is read only when the form has one, so message boxes
					// report as "Caption: text" and other windows as just their caption.
					var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
					seen.Add(f.Text + (text == null ? "" : ": " + text));
					f.Close();
				}
			};
			timer.Start();
			// The timer is disposed even if act throws, so it cannot answer dialogs in later
			// tests.
			try { act(); }
			finally { timer.Dispose(); }
			return seen;
		}

		/// <summary>
		/// robots.txt forbids /private/. The home page links to two real pages, a missing page that
		/// returns an error, and a private page. "tomatoes" appears twice on the home page and once
		/// on its own page.
		/// </summary>
		public static TestSite GardenSite()
		{
			return new TestSite()
				.Add("/robots.txt", "User-agent: *\nDisallow: /private/\n", "text/plain")
				.Add("/", "<html><head><title>Garden</title></head><body>tomatoes carrots tomatoes basil <a href=\"tomatoes.html\">t</a> <a href=\"carrots.gz.html\">c</a> <a href=\"missing.html\">m</a> <a href=\"private/p.html\">p</a></body></html>")
				.Add("/tomatoes.html", "<title>Tomatoes</title>tomatoes need sun <a href=\"/\">home</a> <a href=\"carrots.gz.html\">c</a>")
				.Add("/carrots.gz.html", "<title>Carrots</title>carrots like water <a href=\"/\">home</a>")
				.Add("/private/p.html", "<title>Private</title>secret");
		}

		/// <summary>Creates Form1, sets its options and clicks Explore.</summary>
		public static Form1 Start(string url, Action<Form1> setup = null)
		{
			var form = new Form1();
			form.Show();
			// Zero delay, a minimum word length of 4 and a minimum count of 1 let short pages
			// produce keywords. Page rank, the one-page option and the proxy are off so results
			// depend only on the site.
			Field<NumericUpDown>(form, "udDelay").Value = 0;
			Field<NumericUpDown>(form, "udMinChar").Value = 4;
			Field<NumericUpDown>(form, "udMinIt").Value = 1;
			Field<CheckBox>(form, "chkPageRank").Checked = false;
			Field<CheckBox>(form, "chkOnlyOne").Checked = false;
			Field<CheckBox>(form, "chkProxy").Checked = false;
			// Runs after the defaults so it can override them, but before Explore reads them.
			setup?.Invoke(form);
			// PerformClick does nothing unless the button can be selected, so its tab must be in
			// front.
			ShowTab(form, "tabPage1");
			Field<TextBox>(form, "tbUrl").Text = url;
			Field<Button>(form, "bExplore").PerformClick();
			return form;
		}

		/// <summary>Starts a crawl and waits for its end.</summary>
		public static Form1 Crawl(string url, Action<Form1> setup = null)
		{
			var form = Start(url, setup);
			// The Tag is true only while the form is idle. Requiring the state label to have left
			// "Ready" keeps the wait from ending before the crawl starts.
			Pump(() => (bool)Field<Button>(form, "bExplore").Tag && Field<Label>(form, "lblState").Text != "Ready");
			return form;
		}

		/// <summary>Brings the named tab page, and the pages holding it, to the front.</summary>
		private static void ShowTab(Form1 form, string page)
		{
			// Walks up the parents so every enclosing tab page is selected, from the inside out.
			for (Control c = Field<TabPage>(form, page); c != null; c = c.Parent)
				if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
		}

		private static Dictionary<string, ListViewItem> Pages(Form1 form)
		{
			// Keys come from the WebPage in each item's Tag, because the item text can switch to
			// titles.
			return Field<ListView>(form, "lvPages").Items.Cast<ListViewItem>().ToDictionary(i => ((DalvaRio.Net.WebPage)i.Tag).Url.PathAndQuery);
		}

		[Fact]
		public void CrawlShowsPagesKeywordsBacklinksAndBrokenLinks()
		{
			using (var site = GardenSite())
			{
				var form = Crawl(site.Root);
				var rtb = Field<RichTextBox>(form, "rtb").Text;
				// Four visited pages: home, the two real pages and the missing one. The private
				// page is never fetched.
				Assert.Contains("4 visited pages", rtb);
				Assert.Contains("<META NAME=\"Keywords\" Content=\"tomatoes, carrots", rtb);

				var pages = Field<ListView>(form, "lvPages").Items.Cast<ListViewItem>().ToDictionary(i => i.Text);
				Assert.Equal(new[] { "/", "/carrots.gz.html", "/tomatoes.html" }, pages.Keys.OrderBy(k => k).ToArray());
				// The carrots page is linked from home and from the tomatoes page.
				Assert.Equal("2", pages["/carrots.gz.html"].SubItems[1].Text);
				Assert.Equal("text/html", pages["/"].SubItems[3].Text);

				// One node per first letter, the last letter ("w" of water) included.
				var letters = Field<TreeView>(form, "tv").Nodes.Cast<TreeNode>().ToArray();
				Assert.Equal("w", letters.Last().Text);
				// Three counts the two occurrences on home plus one on the tomatoes page.
				Assert.Equal("tomatoes - 3", letters.Single(n => n.Text == "t").Nodes[0].Text);

				var broken = Field<TreeView>(form, "tvBroken").Nodes[0];
				// Broken links are grouped under the page that links to them.
				Assert.Equal("/", broken.Text);
				Assert.Equal("/missing.html", broken.Nodes[0].Text);
				Assert.Equal(3, Field<TreeView>(form, "tvBacklink").Nodes.Count);
				// The robots.txt rule is obeyed: no request for the private path is ever made.
				Assert.DoesNotContain(site.Requests, r => r.StartsWith("/private"));
				form.Close();
			}
		}

		[Fact]
		public void TopListLongerThanTheLogEndsWithEveryLineAndThenTheMetaLine()
		{
			// 60 words, the n-th written n times, so the top list is "1\t60\t..." down to "60\t1\t...".
			var words = Enumerable.Range(1, 60).Select(n => "w" + (char)('a' + n / 26) + (char)('a' + n % 26) + "ord").ToArray();
			// Word i (counting from 0) is written i + 1 times, so the last word is the most
			// frequent.
			using (var site = new TestSite().Add("/", string.Join(" ", words.SelectMany((w, i) => Enumerable.Repeat(w, i + 1)))))
			{
				// Raises the number of displayed keywords to all 60.
				var form = Crawl(site.Root, f => Field<NumericUpDown>(f, "udDisplay").Value = 60);
				// Each line is rank, count and word, separated by tabs; rank 1 is the last word
				// with 60 occurrences.
				var top = string.Concat(Enumerable.Range(0, 60).Select(i => (i + 1) + "\t" + (60 - i) + "\t" + words[59 - i] + "\n"));
				// The list must be complete and followed by a blank line, the META header, and a
				// meta line starting with the top word.
				Assert.Contains(top + "\nMETA Keyword:\n\n<META NAME=\"Keywords\" Content=\"" + words.Last() + ", ", Field<RichTextBox>(form, "rtb").Text);
				Assert.Single(Field<ListView>(form, "lvPages").Items);
				form.Close();
			}
		}

		[Fact]
		public void SiteMapListsEachPageWithTheChosenOrRankedPriorityAndSaves()
		{
			// Home links a.html and itself with a query, so the sitemap holds three URLs.
			using (var site = new TestSite().Add("/", "<title>Home</title>home <a href=\"a.html\">a</a> <a href=\"/?x=1&y=2\">q</a>").Add("/a.html", "<title>A</title>page"))
			{
				var form = Crawl(site.Root);
				ShowTab(form, "tabSiteMap");
				Field<ComboBox>(form, "cmbChange").SelectedItem = "daily";
				// Priority 7 appears in the sitemap as 0.7.
				Field<NumericUpDown>(form, "udPriority").Value = 7;
				Func<Dictionary<string, string>> siteMap = () =>
				{
					Field<Button>(form, "bGenSiteMap").PerformClick();
					// Maps each loc value to its remaining children, written as "name=value"
					// pairs.
					return XDocument.Parse(Field<RichTextBox>(form, "rtbSiteMap").Text).Root.Elements().ToDictionary(
						u => u.Elements().First().Value, u => string.Join(" ", u.Elements().Skip(1).Select(x => x.Name.LocalName + "=" + x.Value)));
				};
				var urls = new[] { site.Root, site.Root + "?x=1&y=2", site.Root + "a.html" };
				Assert.Equal(urls.ToDictionary(u => u, u => "changefreq=daily priority=0.7"), siteMap());
				// The & in the query must be escaped as &amp; in the XML.
				Assert.Contains("<loc>" + site.Root + "?x=1&amp;y=2</loc>", Field<RichTextBox>(form, "rtbSiteMap").Text);

				// Ranks scale against the highest: 6 gives 1.0, 2 gives 0.4, 0 gives 0.1.
				var pages = Pages(form);
				// The generator reads ranks from the list's column 4, so editing that text sets
				// them.
				pages["/"].SubItems[4].Text = "6";
				pages["/a.html"].SubItems[4].Text = "2";
				pages["/?x=1&y=2"].SubItems[4].Text = "0";
				Field<CheckBox>(form, "chkUsePageRank").Checked = true;
				var ranked = siteMap();
				Assert.Equal(new[] { "1.0", "0.1", "0.4" }, urls.Select(u => ranked[u].Split('=').Last()).ToArray());

				// A fresh folder per run keeps the target file from already existing.
				var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
				var file = Path.Combine(dir, "sitemap.xml");
				var shown = Answering(() => Field<Button>(form, "bSaveSiteMap").PerformClick(), file);
				Assert.Equal(new[] { "Information: Successfully saved " + file + "." }, shown);
				// The saved file matches the shown text with its tabs removed.
				Assert.Equal(Field<RichTextBox>(form, "rtbSiteMap").Text.Replace("\t", ""), File.ReadAllText(file));
				Directory.Delete(dir, true);
				form.Close();
			}
		}

		[Fact]
		public void SettingsAreSavedOnCloseAndLoadedOnStart()
		{
			// Formatted with the invariant culture, so decimals print as 2.5 in any locale.
			Func<Form1, string> settings = f => FormattableString.Invariant($"{Field<TextBox>(f, "tbUrl").Text}|{Field<NumericUpDown>(f, "udMinChar").Value}|{Field<NumericUpDown>(f, "udDisplay").Value}|{Field<CheckBox>(f, "chkStay").Checked}|{Field<ComboBox>(f, "cmbChange").SelectedItem}|{Field<TextBox>(f, "txtProxy").Text}:{Field<TextBox>(f, "txtProxyPort").Text}|{Field<NumericUpDown>(f, "udDelay").Value}|{Field<NumericUpDown>(f, "udPriority").Value}");
			var form = new Form1();
			form.Show();
			// With no stored settings the form starts with its built-in defaults.
			Assert.Equal("http://|4|50|False|weekly|:|0.5|5", settings(form));

			Field<TextBox>(form, "tbUrl").Text = "http://example.test/";
			Field<NumericUpDown>(form, "udMinChar").Value = 6;
			Field<NumericUpDown>(form, "udDisplay").Value = 20;
			Field<CheckBox>(form, "chkStay").Checked = true;
			Field<ComboBox>(form, "cmbChange").SelectedItem = "monthly";
			Field<TextBox>(form, "txtProxy").Text = "127.0.0.1";
			Field<TextBox>(form, "txtProxyPort").Text = "3128";
			Field<NumericUpDown>(form, "udDelay").Value = 2.5m;
			Field<NumericUpDown>(form, "udPriority").Value = 3;
			// Closing saves the settings, and the next Form1 loads them on start.
			form.Close();

			form = new Form1();
			form.Show();
			Assert.Equal("http://example.test/|6|20|True|monthly|127.0.0.1:3128|2.5|3", settings(form));
			form.Close();
		}

		[Fact]
		public void ExcludedKeywordsAndPagesAreLeftOut()
		{
			using (var site = GardenSite())
			{
				var form = Crawl(site.Root, f =>
				{
					// Each entry is "list name:value", and each is added twice.
					foreach (var entry in new[] { "uclbKeywords2:tomatoes", "uclbPages2:/carrots.gz.html" })
					{
						var list = Field<ucListBoxEx>(f, entry.Split(':')[0]);
						// The list's tab page is brought to the front so its Add button accepts
						// clicks.
						ShowTab(f, list.Parent.Name);
						Field<TextBox>(list, "TextBox").Text = entry.Split(':')[1];
						Field<Button>(list, "bAdd").PerformClick();
						Field<Button>(list, "bAdd").PerformClick();
					}
				});
				// A second add of the same entry only beeps.
				Assert.Single(Field<ucListBoxEx>(form, "uclbKeywords2").Items);
				var rtb = Field<RichTextBox>(form, "rtb").Text;
				Assert.Contains("robots.txt file found", rtb);
				Assert.Contains("3 visited pages", rtb);
				// The excluded keyword appears in neither the report nor the tree. The excluded
				// page is never requested, so three pages are visited: home, tomatoes and the
				// missing page.
				Assert.DoesNotContain("tomatoes", rtb);
				Assert.DoesNotContain(Field<TreeView>(form, "tv").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()), n => n.Text.StartsWith("tomatoes"));
				Assert.DoesNotContain("/carrots.gz.html", site.Requests);
				Assert.Equal(new[] { "/", "/tomatoes.html" }, Pages(form).Keys.OrderBy(k => k));
				form.Close();
			}
		}

		[Fact]
		public void StopAbortsTheCrawlAndClosingWaitsForIt()
		{
			using (var site = new TestSite().Add("/", "<a href=\"a.html\">a</a>").Add("/a.html", "<a href=\"b.html\">b</a>").Add("/b.html", "b"))
			{
				// Stopped while the pages are fetched, one second apart.
				var form = Start(site.Root, f => Field<NumericUpDown>(f, "udDelay").Value = 1);
				var explore = Field<Button>(form, "bExplore");
				// Waits until the form reports that a page is being fetched.
				Assert.True(Pump(() => Field<Label>(form, "lblState").Text.StartsWith("Current page")));
				// Close is refused while the crawl runs, so the form stays shown and undisposed.
				form.Close();
				Assert.True(form.Visible && !form.IsDisposed);

				// The worker thread is taken before stopping so the test can wait for it to end.
				var worker = Field<Thread>(Field<OperationThread>(form, "ot"), "t");
				// During a crawl the Explore button acts as Stop.
				explore.PerformClick();
				Assert.True(Pump(() => !worker.IsAlive && explore.Text == "Explore" && explore.Enabled));
				Assert.Equal("Operation aborted by user!", Field<RichTextBox>(form, "rtb").Text);
				Assert.Empty(Field<ListView>(form, "lvPages").Items);
				// The stop takes effect before the one-second delay ends, so the third page is
				// never fetched.
				Assert.DoesNotContain("/b.html", site.Requests);
				form.Close();
				// Once the crawl has ended, Close goes through and disposes the form.
				Assert.True(form.IsDisposed);
			}
		}

		[Fact]
		public void MalformedUrlIsRefused()
		{
			var form = new Form1();
			form.Show();
			Field<TextBox>(form, "tbUrl").Text = "not a url";
			var explore = Field<Button>(form, "bExplore");
			// A malformed URL raises one error box and leaves the form idle, with the button back
			// to Explore.
			Assert.Equal(new[] { "Keyword Crawler - Error: Invalid URL format." }, Answering(() => explore.PerformClick()));
			Assert.Equal("Explore", explore.Text);
			Assert.True((bool)explore.Tag);
			form.Close();
		}

		[Fact]
		public void RobotsDisallowingEverythingStopsTheCrawl()
		{
			using (var site = new TestSite().Add("/robots.txt", "User-agent: *\nDisallow: /\n", "text/plain").Add("/", "<title>Home</title>home"))
			{
				var form = Crawl(site.Root);
				Assert.Contains("disalowed by robots.txt", Field<RichTextBox>(form, "rtb").Text);
				Assert.Empty(Field<ListView>(form, "lvPages").Items);
				// Once robots.txt forbids everything, nothing else is requested.
				Assert.Equal(new[] { "/robots.txt" }, site.Requests);
				Assert.Equal("Explore", Field<Button>(form, "bExplore").Text);
				form.Close();
			}
		}

		[Fact]
		public void UnreachableServerIsReported()
		{
			// Nothing listens on port 1, so the connection fails and the form reports a server
			// error.
			var form = Crawl("http://127.0.0.1:1/");
			Assert.Equal("Server error!", Field<RichTextBox>(form, "rtb").Text);
			Assert.Empty(Field<ListView>(form, "lvPages").Items);
			form.Close();
		}

		[Fact]
		public void UnexpectedErrorIsReportedAndTheFormIsFreed()
		{
			using (var site = new TestSite().Add("/", "<title>Home</title>home"))
			{
				var form = Start(site.Root);
				// A throwing BeginTop handler stands in for an unexpected error inside the crawl.
				// The form must show the message followed by "!" and come back to Explore.
				Field<OperationThread>(form, "ot").BeginTop += (s, e) => { throw new InvalidOperationException("Broken listener"); };
				Assert.True(Pump(() => Field<Button>(form, "bExplore").Text == "Explore"));
				Assert.Equal("Broken listener!", Field<RichTextBox>(form, "rtb").Text);
				form.Close();
			}
		}

		[Fact]
		public void PageListSortsShowsTitlesAndDetail()
		{
			using (var site = new TestSite()
				.Add("/", "<title>Home</title>home sweet home <a href=\"b.html\">b</a> <a href=\"doc.pdf\">d</a> <a href=\"notes.txt\">n</a>")
				.Add("/b.html", "<title>Bee</title>bees <a href=\"/\">h</a>")
				.Add("/doc.pdf", "%PDF", "application/pdf")
				.Add("/notes.txt", "plain notes", "text/plain"))
			{
				var form = Crawl(site.Root);
				// This site serves no robots.txt.
				Assert.Contains("robots.txt file not found", Field<RichTextBox>(form, "rtb").Text);
				ShowTab(form, "tabDetails");
				var lv = Field<ListView>(form, "lvPages");
				var pages = Pages(form);
				Func<string[]> order = () => lv.Items.Cast<ListViewItem>().Select(i => ((DalvaRio.Net.WebPage)i.Tag).Url.AbsolutePath).ToArray();
				// Calls the column-click handler directly, with the column index.
				Action<int> click = col => Call(form, "lvPages_ColumnClick", lv, new ColumnClickEventArgs(col));

				// Backlinks sort as numbers, a second click reverses.
				pages["/"].SubItems[1].Text = "10";
				pages["/b.html"].SubItems[1].Text = "2";
				pages["/doc.pdf"].SubItems[1].Text = "3";
				pages["/notes.txt"].SubItems[1].Text = "1";
				// Numeric order puts 10 last; text order would put it before 2.
				click(1);
				Assert.Equal(new[] { "/notes.txt", "/b.html", "/doc.pdf", "/" }, order());
				click(1);
				Assert.Equal(new[] { "/", "/doc.pdf", "/b.html", "/notes.txt" }, order());
				// A "-" density (not text) comes first either way; plain text has density 0.
				click(2);
				Assert.Equal(new[] { "/doc.pdf", "/notes.txt" }, order().Take(2));
				click(2);
				Assert.Equal(new[] { "/doc.pdf", "/notes.txt" }, new[] { order().First(), order().Last() });

				var titles = Field<CheckBox>(form, "chkViewTitle");
				// The checkbox switches item text between page titles and paths.
				titles.Checked = true;
				Assert.Equal(new[] { "Home", "Bee" }, new[] { pages["/"].Text, pages["/b.html"].Text });
				titles.Checked = false;
				Assert.Equal("/b.html", pages["/b.html"].Text);

				var detail = Field<Button>(form, "bAdvanced");
				// Selecting each page in turn: detail is off for the PDF and on for text pages.
				Assert.Equal(new[] { false, true, true }, new[] { "/doc.pdf", "/notes.txt", "/b.html" }.Select(p => { pages[p].Selected = true; return detail.Enabled; }));
				// Detail opens a modal window captioned with the page title.
				Assert.Equal(new[] { "Bee" }, Answering(() => detail.PerformClick()));
				form.Close();
			}
		}
	}
}
