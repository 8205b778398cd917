/*
 * Runs a whole keyword crawl on its own lowest-priority thread. It loads robots.txt, has a Visitor
 * crawl the site, joins the parsed text of pages that robots.txt allows to be indexed, counts
 * keywords, sends them as one XML letter group per first character, and then sends a top list.
 * Progress is reported only through events, which are raised on this worker thread. The shared
 * finished flag records that an end (Finish, FatalError or Aborted) has been reported, so a later
 * abort or catch does not report a second one. After Finish the thread sleeps forever until Abort
 * ends it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Xml;
using System.Windows.Forms;
using DalvaRio.Core;
using DalvaRio.Net;
using DalvaRio.Net.HtmlParser;

namespace DalvaRio.KeywordCrawler
{
	public class OperationThread
	{
		/// <summary>
		/// The full agent string goes to the Visitor for page requests, while the short name is
		/// what robots.txt rules are matched against.
		/// </summary>
		public const string USER_AGENT = "Keyword Crawler (1.1;http://www.crawler-maker.example/keyword_crawler.php)";
		public const string USER_AGENT_SHORT = "Keyword Crawler";
		/// <summary>
		/// Set before or right after a terminal event, so catch blocks that check it do not raise
		/// Aborted or FatalError again.
		/// </summary>
		private bool finished = false;
		private Thread t;
		private UriEx StartingUrl;
		private Font BaseFont;
		private int MinKWLength, MinKWCount, TopCount;
		private ArrayList PagesToExclude, KeyWordToExclude, ErrorPages;
		private bool VisitOnePage, StayInSameDirectory;
		private float Delay = 0.5f;
		private ArrayList alPages;

		public OperationThread(UriEx StartingUrl, Font baseFont, int MinKWLength, int MinKWCount, int TopCount, string[] keywordtoexclude,
			string[] pagestoexclude, bool visitOnePage, bool stayInSameDirectory, float delay)
		{
			// Delay never goes below 0.5: a request for 0.2 becomes 0.5, while 2 stays 2.
			Delay = Math.Max(Delay, delay);
			this.StayInSameDirectory = stayInSameDirectory;
			this.TopCount = TopCount;
			this.MinKWCount = MinKWCount;
			this.MinKWLength = MinKWLength;
			this.BaseFont = baseFont;
			this.StartingUrl = WebPage.CorrectUrl(StartingUrl);
			this.t = new Thread(new ThreadStart(this.Run));
       		this.t.Priority = ThreadPriority.Lowest;
			this.t.Name = "KWC_Operation_Thread";

			// Both exclusion arrays must be non-null because their Length is read; each is copied
			// into a fresh ArrayList.
			this.KeyWordToExclude = new ArrayList(keywordtoexclude.Length);
			foreach (string i in keywordtoexclude)
			{
				this.KeyWordToExclude.Add(i);
			}

			this.PagesToExclude = new ArrayList(pagestoexclude.Length);
			foreach (string i in pagestoexclude)
			{
				this.PagesToExclude.Add(i);
			}

			this.VisitOnePage = visitOnePage;
		}

		/// <summary>
		/// A Thread can be started only once, so each crawl needs a new OperationThread.
		/// </summary>
		public void Start()
		{
			t.Start();
		}

		/// <summary>
		/// Raises ThreadAbortException inside Run. This is also the only way the thread ends after
		/// Finish, because Run then sleeps in a loop.
		/// </summary>
		public void Abort()
		{
			t.Abort();
		}

		/// <summary>
		/// Null until the crawl in Run has returned.
		/// </summary>
		public ArrayList GetPages()
		{
			return alPages;
		}

		/// <summary>
		/// Builds a "letter" root whose text attribute is the node text, with one "keyword" element
		/// for each direct child; grandchildren are not written. For example, node "a" with child
		/// "apple - 3" gives a letter "a" holding one keyword "apple - 3". The declaration uses the
		/// system default encoding name.
		/// </summary>
		private string TNToXml(TreeNode tn)
		{
			XmlDocument doc = new XmlDocument();

			doc.AppendChild( doc.CreateXmlDeclaration("1.0", System.Text.Encoding.Default.WebName, ""));
			XmlElement root = doc.CreateElement("", "letter", "");
			XmlAttribute att = doc.CreateAttribute("", "text", "");
			att.Value = tn.Text;
			root.Attributes.Append(att);
			XmlElement node;
			// LEVEL 1
			foreach (TreeNode i in tn.Nodes)
			{
				node = doc.CreateElement("", "keyword", "");
				att = doc.CreateAttribute("", "text", "");
				att.Value = i.Text;
				node.Attributes.Append(att);
				root.AppendChild(node);
			}
			doc.AppendChild(root);

			return doc.OuterXml;
		}

		private void Run()
		{
			try
			{
				// ROBOTS LOADING
				string s = "";
				Robots r = new Robots(StartingUrl);
				OnVisitingRobots(new MsgEventArgs("robots.txt"));
				try
				{
					r.Load(USER_AGENT_SHORT);
					if (r.FileExists)
					{
						OnVisitedRobotsSuccess(EventArgs.Empty);
					}
					else
					{
						OnVisitedRobotsError(EventArgs.Empty);
					}
				}
				catch (ThreadAbortException)
				{
					// ROBOTS LOADING ABORT EVENT
					if (!finished && Aborted != null)
					{
						Aborted(this, new ThreadAbortEventArgs(!finished));
					}
					// The abort goes on to the outer catch, which must not raise Aborted again.
					finished = true;
				}
				catch (Exception)
				{
					OnVisitedRobotsSuccess(EventArgs.Empty);
					// ROBOTS LOADING ERROR EVENT
					string err = (LocalizationManager.Lng == "EN")?
						"Keyword Crawler is disalowed by robots.txt." : "Keyword Crawler est interdit d'utilisation sur ce site";
					// Raised directly rather than through OnFatalError, so this throws if no
					// handler is attached; either way the rethrow lands in the outer catch, which
					// returns without raising Finish, and, the error being reported, without
					// raising FatalError again.
					finished = true;
					FatalError(this, new FatalEventArgs(err));
					throw (new Exception(err));
				}
				// The robots object is passed on so the crawl can follow its rules; both handlers
				// are attached before Crawl so that no page or error is missed.
				Visitor v = new Visitor(StartingUrl, PagesToExclude, VisitOnePage, StayInSameDirectory, OperationThread.USER_AGENT, r, Delay);
				v.Visiting += new PageEventHandler(this.v_Visit);
				v.FatalError += new FatalEventHandler(v_FatalError);
				// Crawl runs synchronously on this thread and raises Visiting for each page; if
				// v_FatalError throws, the exception leaves here.
				alPages = v.Crawl();
				ErrorPages = v.GetErrorPages();

				// KEYWORDS FIND EVENT
				if (PagesFound != null)
				{
					// One page gives "1 visited page", while two give "2 visited pages".
					string pagesnb = (alPages.Count > 1) ? "s" : "";
					string msgen = " - " + alPages.Count + " visited page" + pagesnb + " - \n\n";
					string msgfr = " - " + alPages.Count + " page" + pagesnb + " visitée" + pagesnb + " - \n\n";
					if (LocalizationManager.Lng == "EN")
					{
						PagesFound(this, new MsgExEventArgs(msgen, new Font(BaseFont, FontStyle.Bold), Color.SteelBlue));
					}
					else
					{
						PagesFound(this, new MsgExEventArgs(msgfr, new Font(BaseFont, FontStyle.Bold), Color.SteelBlue));
					}
				}

				// DOM PARSING
				foreach (WebPage wp in alPages)
				{
					// Scan only if it's allowed by robots.txt
					if (wp.RobotIndex)
					{
						s += wp.ParsedContent;
					}
				}

				// KEYWORDS OCCURENCES NUMBER
				KeyWordCounter kwc = new KeyWordCounter(KeyWordToExclude);
				if (CountingKeywords != null)
				{
					CountingKeywords(this, new EventArgs());
				}
				// Words shorter than MinKWLength are left to the counter to discard.
				kwc.Parse(s, MinKWLength);
				if (KeywordCounted != null)
				{
					KeywordCounted(this, new EventArgs());
				}

				// KEYWORDS FILL TREEVIEW
				// BEGIN
				char test_lettre = ' ';
				TreeNode tn = new TreeNode();
				foreach(KeyWord k in kwc.KWS)
				{
					if (k.Count >= MinKWCount)
					{
						if (k.ToString()[0] != test_lettre)
						{
							if (KeyWordTreeView != null && test_lettre != ' ')
							{
								// Each change sends the finished letter's node; the last
								// letter's node is sent after the loop ends.
								KeyWordTreeView(this, new MsgExEventArgs(TNToXml(tn), null, Color.Black));
							}
							tn = new TreeNode(k.ToString()[0].ToString());
							test_lettre = k.ToString()[0];
						}

						// add k to treenode
						tn.Nodes.Add(k.ToString() + " - " + k.Count);
					}
				}
				// test_lettre still being a space means no keyword reached MinKWCount, so no tree
				// is sent.
				if (KeyWordTreeView != null && test_lettre != ' ')
				{
					KeyWordTreeView(this, new MsgExEventArgs(TNToXml(tn), null, Color.Black));
				}
				// END

				// TOP
				// BEGIN
				kwc.KWS.Sort(new KeyWordComparer());

				// The limit is the smaller of TopCount and the number of keywords, for example 5
				// when only 5 keywords exist and TopCount is 20.
				int limit = (kwc.KWS.Count >= TopCount) ? TopCount : kwc.KWS.Count;
				if (BeginTop != null)
				{
					string msgen = "Displaying top " + limit + " keywords...";
					string msgfr = "Affichage du top " + limit + " des mots-clés...";
					if (LocalizationManager.Lng == "EN")
					{
						BeginTop(this, new MsgExEventArgs(msgen, BaseFont, Color.Black));
					}
					else
					{
						BeginTop(this, new MsgExEventArgs(msgfr, BaseFont, Color.Black));
					}
				}
				for (int i=0;i<limit;i++)
				{
					int red, green;
					// Red stays 0 and green falls with rank: with limit 10, rank 1 gets 200 and
					// rank 10 gets 150/10*1+50 = 65.
					red = (int)(0f / limit * i);
					green = (int)(150f / limit * (limit - i)) + 50;
					if (TopStep != null)
					{
						// The text is "count<TAB>keyword" and the position is 1-based.
						TopStep(this, new MsgTopEventArgs(kwc.KWS[i].Count + "\t" + kwc.KWS[i].ToString(), i + 1, Color.FromArgb(red, green, 0)));
					}
				}
				// END
				finished = true;
				if (Finish != null)
				{
					Finish(this, new EventArgs());
				}
				// Keeps the thread alive until Abort is called.
				while (true)
				{
					Thread.Sleep(100);
				}
			}
			catch (ThreadAbortException)
			{
				// PARSING STEP ABORT EVENT
				if (!finished && Aborted != null)
				{
					Aborted(this, new ThreadAbortEventArgs(!finished));
				}
			}
			catch (Exception ex)
			{
				// An error not reported yet is reported here, so listeners are not left waiting
				// for an end.
				if (!finished)
				{
					OnFatalError(new FatalEventArgs(ex.Message));
				}
				// RETURN
				return;
			}
			if (!finished)
			{
				finished = true;
				if (Finish != null)
				{
					Finish(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Turns each page the Visitor reports into a localized CrawlStep message holding its
		/// absolute URL.
		/// </summary>
		private void v_Visit(object sender, PageEventArgs e)
		{
			if (CrawlStep != null)
			{
				if (LocalizationManager.Lng == "EN")
					CrawlStep(this, new CrawlEventArgs("Current page: " + e.Page.Url.AbsoluteUri));
				else
					CrawlStep(this, new CrawlEventArgs("Page en cours: " + e.Page.Url.AbsoluteUri));
			}
		}

		/// <summary>
		/// Throwing here lets the exception propagate out of the visitor's crawl to the outer catch
		/// in Run, ending the operation.
		/// </summary>
		private void v_FatalError(object sender, FatalEventArgs e)
		{
			string msg = "Server error";
			// Only "FR" selects French here; any other language value gets the English text.
			if (LocalizationManager.Lng == "FR")
				msg = "Erreur serveur";
			// OnFatalError sets finished first, so the outer catch in Run does not report this
			// error a second time.
			this.OnFatalError(new FatalEventArgs(msg));
			throw (new Exception(msg));
		}

		#region LISTENING

		//BEGIN ROBOTS LISTENING
		public event MsgEventHandler VisitingRobots;
		public event EventHandler VisitedRobotsSuccess;
		public event EventHandler VisitedRobotsError;
		/// <summary>
		/// Handlers of these events run on the crawl thread, so a Forms handler must marshal to the
		/// UI thread before it touches controls.
		/// </summary>
		public event FatalEventHandler FatalError;
		//END ROBOTS LISTENING

		//BEGIN PARSING STEP LISTENING
		public delegate void MsgExEventHandler(object sender, MsgExEventArgs e);
		public event MsgExEventHandler ParsingStep;
		public delegate void CrawlEventHandler(object sender, CrawlEventArgs e);
		public event CrawlEventHandler CrawlStep;
		//END PARSING STEP LISTENING

		//BEGIN KEYWORDS LISTENING

		public event EventHandler CountingKeywords;
		public event EventHandler KeywordCounted;
		public event MsgExEventHandler BeginTop;
		public delegate void MsgTopEventHandler(object sender, MsgTopEventArgs e);
		public event MsgTopEventHandler TopStep;
		public delegate void KeyWordEventHandler(object sender, KeyWordEventArgs e);
		public event MsgExEventHandler PagesFound;
		/// <summary>
		/// Msg holds the XML that TNToXml builds for one letter group; Font is null.
		/// </summary>
		public event MsgExEventHandler KeyWordTreeView;

		//END KEYWORDS LISTENING

		public event EventHandler Finish;
		public delegate void ThreadAbortEventHandler(object sender, ThreadAbortEventArgs e);
		/// <summary>
		/// Raised with OperationAborted true when Abort arrives before any end was reported.
		/// </summary>
		public event ThreadAbortEventHandler Aborted;
		#endregion
		/// <summary>
		/// Null until the crawl has returned.
		/// </summary>
		public ArrayList GetErrorPages()
		{
			return ErrorPages;
		}

		#region EVENTS CALLER
		// ROBOTS EVENTS
		protected void OnFatalError(FatalEventArgs e)
		{
			// finished is set before handlers run, so an abort or exception that comes during or
			// after them does not report again.
			finished = true;
			if (FatalError != null)
			{
				FatalError(this, e);
			}
		}
		protected void OnVisitingRobots(MsgEventArgs e)
		{
			if (VisitingRobots != null)
			{
				VisitingRobots(this, e);
			}
		}
		protected void OnVisitedRobotsSuccess(EventArgs e)
		{
			if (VisitedRobotsSuccess != null)
			{
				VisitedRobotsSuccess(this, e);
			}
		}
		protected void OnVisitedRobotsError(EventArgs e)
		{
			if (VisitedRobotsError != null)
			{
				VisitedRobotsError(this, e);
			}
		}
		#endregion
	}
}
