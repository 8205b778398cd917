using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalvaRio.KeywordCrawler;
using Xunit;

namespace DalvaRio.Tests
{
	/// <summary>
	/// Drives Form1 as Startup creates it, against a site served inside the test.
	/// </summary>
	public class CrawlerTests
	{
		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public static void Call(object o, string name, params object[] args)
		{
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Pumps the form's messages until done holds or the time runs out.</summary>
		public static bool Pump(Func<bool> done, int seconds = 30)
		{
			var end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		public static TestSite GardenSite()
		{
			return new TestSite()
				.Add("/robots.txt", "User-agent: *\nDisallow: /private/\n", "text/plain")
				.Add("/", "<html><head><title>Garden</title></head><body>tomatoes carrots tomatoes basil <a href=\"tomatoes.html\">t</a> <a href=\"carrots.gz.html\">c</a> <a href=\"missing.html\">m</a> <a href=\"private/p.html\">p</a></body></html>")
				.Add("/tomatoes.html", "<title>Tomatoes</title>tomatoes need sun <a href=\"/\">home</a> <a href=\"carrots.gz.html\">c</a>")
				.Add("/carrots.gz.html", "<title>Carrots</title>carrots like water <a href=\"/\">home</a>")
				.Add("/private/p.html", "<title>Private</title>secret");
		}

		/// <summary>Creates Form1, sets its options, clicks Explore and waits for the crawl's end.</summary>
		public static Form1 Crawl(string url, Action<Form1> setup = null)
		{
			var form = new Form1();
			form.Show();
			Field<NumericUpDown>(form, "udDelay").Value = 0;
			Field<NumericUpDown>(form, "udMinChar").Value = 4;
			Field<NumericUpDown>(form, "udMinIt").Value = 1;
			Field<CheckBox>(form, "chkPageRank").Checked = false;
			Field<CheckBox>(form, "chkOnlyOne").Checked = false;
			Field<CheckBox>(form, "chkProxy").Checked = false;
			setup?.Invoke(form);
			Field<TextBox>(form, "tbUrl").Text = url;
			Field<Button>(form, "bExplore").PerformClick();
			Pump(() => (bool)Field<Button>(form, "bExplore").Tag && Field<Label>(form, "lblState").Text != "Ready");
			return form;
		}

		[Fact]
		public void CrawlShowsPagesKeywordsBacklinksAndBrokenLinks()
		{
			using (var site = GardenSite())
			{
				var form = Crawl(site.Root);
				var rtb = Field<RichTextBox>(form, "rtb").Text;
				Assert.Contains("4 visited pages", rtb);
				Assert.Contains("<META NAME=\"Keywords\" Content=\"tomatoes, carrots", rtb);

				var pages = Field<ListView>(form, "lvPages").Items.Cast<ListViewItem>().ToDictionary(i => i.Text);
				Assert.Equal(new[] { "/", "/carrots.gz.html", "/tomatoes.html" }, pages.Keys.OrderBy(k => k).ToArray());
				Assert.Equal("2", pages["/carrots.gz.html"].SubItems[1].Text);
				Assert.Equal("text/html", pages["/"].SubItems[3].Text);

				// One node per first letter, the last letter ("w" of water) included.
				var letters = Field<TreeView>(form, "tv").Nodes.Cast<TreeNode>().ToArray();
				Assert.Equal("w", letters.Last().Text);
				Assert.Equal("tomatoes - 3", letters.Single(n => n.Text == "t").Nodes[0].Text);

				var broken = Field<TreeView>(form, "tvBroken").Nodes[0];
				Assert.Equal("/", broken.Text);
				Assert.Equal("/missing.html", broken.Nodes[0].Text);
				Assert.Equal(3, Field<TreeView>(form, "tvBacklink").Nodes.Count);
				Assert.DoesNotContain(site.Requests, r => r.StartsWith("/private"));
				form.Close();
			}
		}
	}
}
