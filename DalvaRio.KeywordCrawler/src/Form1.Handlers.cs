/*
 * Handles the events of the keyword crawler form. The Explore button starts an OperationThread
 * with the form's settings, and that thread's events update the status label, the log box and the
 * keyword tree while it runs. When the crawl ends, ot_Finished runs on the form's thread, writes a
 * META keyword line, fills the page list, the backlink tree and the broken-link tree, and may
 * start a GoogleRankerThread whose results fill the page-rank column. bExplore.Tag holds the
 * running state these handlers share: true means idle, false means a crawl is in progress. The
 * site map tab builds XML from the listed pages and saves it as UTF-8.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DalvaRio.Core;
using DalvaRio.Net;
using System.Xml;
using DalvaRio.KeywordCrawler;
using System.IO;
using System.Text;
using HtmlParser = DalvaRio.Net.HtmlParser;


namespace DalvaRio.KeywordCrawler
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The button both starts and stops a crawl, depending on bExplore.Tag. Stopping disables
		/// the button and aborts ot, and only EnableUI sets Enabled back to true.
		/// </summary>
		private void bExplore_Click(object sender, System.EventArgs e) 
		{
			bool bstart = (bool)bExplore.Tag;
			if(bstart)
			{
				try
				{
					// A UriFormatException raised while the address is built lands in the first
					// catch below, which shows the invalid URL message.
					UriEx u = WebPage.CorrectUrl(new UriEx(tbUrl.Text));

					// tmp variable
					TopKeyWord = new ArrayList();

					// Clean the form
					ClearAll();

					// Any page-rank thread left from an earlier run is stopped first, because its
					// finish handler writes into lvPages and calls Abort on ot, which is about to
					// be replaced.
					if(grt != null)
					{
						grt.Stop();
					}

					// Lock Ui
					DisableUI();

					tabControl2.SelectedIndex = 0;

					// Write topic
					rtb.SelectionFont = new Font(rtb.Font,  FontStyle.Bold);
					rtb.SelectionColor = Color.Navy;
					rtb.AppendText("Keywords Crawler - " + tbUrl.Text + "\n\n");
					rtb.Refresh();


					// The up-down values are cast to int, and the delay is converted to a single.
					// The items of the two keyword and page lists are passed as collections.
					ot = new OperationThread(u,rtb.Font,(int)udMinChar.Value, (int)udMinIt.Value, (int)udDisplay.Value, uclbKeywords2.Items, uclbPages2.Items, chkOnlyOne.Checked, chkStay.Checked, Convert.ToSingle(udDelay.Value) );

					
					// The proxy is a static WebPage setting, so it is set before Start and applies
					// to every page fetched. For example, "proxy" and port "3128" become
					// "proxy:3128".
					if(chkProxy.Checked)
					{
						WebPage.Proxy = txtProxy.Text + ":" + txtProxyPort.Text;
						WebPage.UseProxy = true;
					}
					else
					{
						WebPage.UseProxy = false;
					}

					// Attach event
					ot.BeginTop += new OperationThread.MsgExEventHandler(ot_BeginTop);
					// All handlers are attached before ot.Start at the end of this block, so
					// events raised once the crawl runs have a listener.
					ot.CountingKeywords += new EventHandler(ot_CountingKeywords);
					ot.CrawlStep += new OperationThread.CrawlEventHandler(ot_CrawlStep);
					ot.KeywordCounted += new EventHandler(ot_KeywordCounted);
					ot.KeyWordTreeView += new OperationThread.MsgExEventHandler(ot_KeyWordTreeView);
					ot.PagesFound += new OperationThread.MsgExEventHandler(ot_PagesFound);
					ot.ParsingStep += new OperationThread.MsgExEventHandler(ot_ParsingStep);
					ot.TopStep += new OperationThread.MsgTopEventHandler(ot_TopStep);
					ot.Finish += new EventHandler(ot_Finish);
					ot.Aborted += new OperationThread.ThreadAbortEventHandler(ot_Aborted);
					ot.FatalError += new HtmlParser.FatalEventHandler(ot_FatalError);
					ot.VisitingRobots += new DalvaRio.Core.MsgEventHandler(ot_VisitingRobots);
					ot.VisitedRobotsError += new EventHandler(ot_VisitedRobotsError);
					ot.VisitedRobotsSuccess += new EventHandler(ot_VisitedRobotsSuccess);

					ot.Start();

				}
				catch(System.UriFormatException)
				{
					
					// Both catches set Tag back to the saved true value and relabel the button,
					// undoing DisableUI if it already ran, so the next click starts a crawl again.
					MessageBox.Show(this,"Invalid URL format.","Keyword Crawler - Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					
					// Restore Ui
					bExplore.Tag = bstart;
					bExplore.Text = "Explore";
					bExplore.Refresh();

				}
				catch(Exception ex)
				{
					MessageBox.Show(this,ex.Message,"Keyword Crawler - Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					
					// Restore Ui
					bExplore.Tag = bstart;
					bExplore.Text = "Explore";
					bExplore.Refresh();
				}
			}
			else
			{
				// While a crawl runs, Tag is false, so a click lands here and asks the running
				// thread to stop.
				bExplore.Enabled = false;
				ot.Abort();
			}
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void bClear_Click(object sender, System.EventArgs e)
		{
			ClearAll();
		}

		/// <summary>
		/// Empties every result view. bAdvanced is disabled because no page is left to select.
		/// </summary>
		private void ClearAll()
		{
			bAdvanced.Enabled = false;
			tv.Nodes.Clear();
			rtb.Clear();
			tvBacklink.Nodes.Clear();
			tvBroken.Nodes.Clear();
			lvPages.Items.Clear();
		}

		private void ot_BeginTop(object sender, MsgExEventArgs e)
		{
			lblState.Text = e.Msg;
		}

		private void ot_CountingKeywords(object sender, EventArgs e)
		{
			if(LocalizationManager.Lng == "EN")
			{
				lblState.Text = "Keyword exploration...";
			}
			else
			{
				lblState.Text = "Exploration des mots-clés...";
			}
		}

		private void ot_CrawlStep(object sender, CrawlEventArgs e)
		{
			// visitedPages only grows here; nothing in these handlers resets it between crawls.
			visitedPages++;
			lblState.Text = e.Uri;
		}

		private void ot_KeywordCounted(object sender, EventArgs e)
		{
			if(LocalizationManager.Lng == "EN")
			{
				lblState.Text = "Displaying keyword...";
			}
			else
			{
				lblState.Text = "Affichage des mots-clés...";
			}
		}

		private void ot_KeyWordTreeView(object sender, MsgExEventArgs e)
		{
			// Nodes whose text is blank after trimming are dropped. Adding a node is posted with
			// BeginInvoke so that the tree is changed on the thread that owns it.
			TreeNode tn = XmlToTN(e.Msg);
			if(tn.Text.Trim() != "")
				tv.BeginInvoke(dAddNode,new object[]{tn});
		}

		private void AddNode(TreeNode tn)
		{
			tv.Nodes.Add(tn);
		}
	
		private void ot_PagesFound(object sender, MsgExEventArgs e)
		{
			// The colour and font are set on the empty selection first, so the appended text takes
			// them.
			rtb.SelectionColor = e.Color;
			rtb.SelectionFont = e.Font;
			rtb.AppendText( e.Msg);
		}

		private void ot_ParsingStep(object sender, MsgExEventArgs e)
		{
			lblState.Text = e.Msg;
		}

		private void ot_TopStep(object sender, MsgTopEventArgs e)
		{
			// Posts the line onto the form's thread, as ot_Finish does: under Mono, scrolling the
			// log from the crawl's thread hangs. The lines are queued ahead of ot_Finished.
			this.BeginInvoke(new OperationThread.MsgTopEventHandler(this.ot_TopStepped), new object[]{sender, e});
		}

		/// <summary>
		/// The position is written in bold in the event's colour, then the page line in the normal
		/// font in black. The keyword is the text after the first tab: "12\tcrawler" stores
		/// "crawler". If there is no tab, IndexOf gives -1, the start becomes 0, and the whole
		/// string is stored.
		/// </summary>
		private void ot_TopStepped(object sender, MsgTopEventArgs e)
		{
			rtb.SelectionFont = new Font(rtb.Font, FontStyle.Bold);
			rtb.SelectionColor = e.topColor;
			rtb.AppendText(e.Position + "\t");
			rtb.SelectionFont = rtb.Font;
			rtb.SelectionColor = Color.Black;
			rtb.AppendText( e.Page + "\n");
			TopKeyWord.Add(e.Page.Substring(e.Page.IndexOf("\t")+1));
		}

		private void ot_Finish(object sender, EventArgs e)
		{
			this.BeginInvoke(new OperationThreadFinished(this.ot_Finished));
		}
		
		/// <summary>
		/// Runs on the form's thread after the crawl. It fills every result view from ot's page
		/// lists, then either starts page ranking or aborts ot to end the operation.
		/// </summary>
		private void ot_Finished()
		{

			// Initialize the content type table
			if(SharedState.Entries == null)
			{
				Hashtable hashtable = new Hashtable(30,0.5f);
		
				hashtable.Add("text/plain", 0);
				hashtable.Add("application/rtf", 1);
				hashtable.Add("text/enriched/html", 2);
				hashtable.Add("text/richtext", 3);
				hashtable.Add("application/pdf", 4);
				hashtable.Add("application/x-pdf", 5);
				hashtable.Add("application/msword", 6);
				hashtable.Add("application/postscript", 7);
				hashtable.Add("application/mspowerpoint", 8);
				hashtable.Add("application/vnd.ms-powerpoint", 9);
				hashtable.Add("application/ms-powerpoint", 10);
				hashtable.Add("application/vnd.ms-excel", 11);
				hashtable.Add("application/x-msexcel", 12);
				hashtable.Add("application/ms-excel", 13);

				SharedState.Entries = hashtable;
			}


			if(LocalizationManager.Lng == "EN")
			{
				lblState.Text = "Finish!";
			}
			else
			{
				lblState.Text = "Terminé!";
			}
			// The caret moves to the end with no selection, so the formatting set next applies to
			// the appended heading.
			rtb.SelectionLength = 0;
			rtb.SelectionStart = rtb.Text.Length;
			rtb.SelectionColor = Color.Black;
			rtb.SelectionFont = new Font(rtb.Font,FontStyle.Bold);
			rtb.AppendText("\nMETA Keyword:\n\n");
			rtb.SelectionFont = rtb.Font;

			string str = "";
			
			// The length is checked before each append, so the list can pass 200 characters by one
			// keyword and ", ". For example, "alpha" and "beta" give "alpha, beta, ", and the
			// trims below turn that into "alpha, beta".
			for(int i = 0; i < TopKeyWord.Count && str.Length < 200; i++)
			{
				str = str + (string)TopKeyWord[i] + ", ";
			}

				
			rtb.AppendText("<META NAME=\"Keywords\" Content=\"" + str.TrimEnd(' ').TrimEnd(',') + "\">\n\n");

			rtb.SelectionFont = rtb.Font;
			ArrayList al = ot.GetPages();
			ArrayList alError = ot.GetErrorPages();
		

			// Layout of the three views is suspended while they fill, and resumed together after
			// the broken-link pass.
			tvBacklink.SuspendLayout();
			lvPages.SuspendLayout();
			tvBroken.SuspendLayout();

			al.Sort();

			// For page rank
			int count =0;
			// The array has room for every page, but only pages without error that robots may
			// index fill it, in sorted order. count is the next free slot.
			UriEx[] uris = new UriEx[al.Count];

			foreach(WebPage wp in al)
			{
				if(!wp.Error && wp.RobotIndex)
				{
					// url from page
					uris[count++] = wp.Url;

					// writing
					string sDens, sBL, sUri, sTitle, sContentType, sMatch;
					// Density is shown only for text/plain and text/html, formatted as a
					// percentage; any other type shows "-".
					sDens = ((wp.ContentType.ToLower() == "text/plain") ||(wp.ContentType.ToLower() == "text/html") ) ? wp.Density.ToString("P") : "-";
					sBL = wp.LinkedBy.Count.ToString();
					sUri = wp.Url.AbsolutePath + wp.Url.Query;
					sTitle = wp.Title;
					sContentType = wp.ContentType ;
					sMatch = chkViewTitle.Checked ? sTitle : sUri;

					ListViewItem lvi = new ListViewItem(sMatch);
					lvi.Tag = wp;
					// The subitems are the backlink count, the density, the content type and an
					// empty fifth column. grt_Finish writes into the page-rank column.
					lvi.SubItems.AddRange(new ListViewItem.ListViewSubItem[]{new ListViewItem.ListViewSubItem(lvi,sBL),new ListViewItem.ListViewSubItem(lvi,sDens), new ListViewItem.ListViewSubItem(lvi,sContentType),new  ListViewItem.ListViewSubItem(lvi,"")});

					// Setting color
					Color c = Color.Black;
					// The lookup uses the lowercased type. A type missing from the table,
					// text/html among them, returns null and stays black.
					object type = SharedState.Entries[sContentType.ToLower()];
					if(type != null)
					{
						switch((int)type)
						{
							case 0:		// text/plain
							case 1:		// application/rtf
							case 2:		// text/enriched/html
							case 3:		// text/richtext
							c = Color.Navy;
								break;
							case 4:		// application/pdf
							case 5:		// application/x-pdf
								c = Color.Maroon;
								break;
							case 6:		// application/msword
								c = Color.Blue;
								break;
							case 7:		// application/postscript
								c = Color.Purple;
								break;
							case 8:		// application/mspowerpoint
							case 9:		// application/vnd.ms-powerpoint 
							case 10:	// application/ms-powerpoint 
								c = Color.Orange;
								break;
							case 11:	// application/vnd.ms-excel
							case 12:	// application/x-msexcel
							case 13:	// application/ms-excel
								c = Color.ForestGreen;
								break;
						}
					}
					lvi.ForeColor = c;
					lvPages.Items.Add(lvi);



					TreeNode tn = new TreeNode(sUri);

					foreach(UriEx u in wp.LinkedBy)
					{
						string sNewUri = u.AbsolutePath + u.Query;
						tn.Nodes.Add(sNewUri);
					}

					// A backlink node is added only when at least one page links to this one.
					if(wp.LinkedBy.Count > 0)
					{
						tvBacklink.Nodes.Add(tn);
					}
				}
			}

			// The broken-link results are grouped by the linking page, found through BrokenLink's
			// equality, with each missing target listed under it. For example, if /a links to
			// missing /x and /y and /b links to /x, you get /a with /x and /y, and /b with /x.
			if(alError.Count > 0)
			{
				ArrayList al2 = new ArrayList(alError.Count);

				int index;
				BrokenLink bl;
				foreach(WebPage wp in alError)
				{
					foreach(UriEx u in wp.LinkedBy)
					{
						index = al2.IndexOf(new BrokenLink(u));
						if(index > -1)
						{
							((BrokenLink)al2[index]).alFrom.Add(wp.Url.AbsolutePath + wp.Url.Query);
						}
						else
						{
							bl = new BrokenLink(u);
							bl.alFrom.Add(wp.Url.AbsolutePath + wp.Url.Query);
							al2.Add(bl);
						}
					}
				}

				// Sort
				al2.Sort();

				// Write in TreeView
				TreeNode tn2;
				foreach(BrokenLink bl2 in al2)
				{
					tn2 = new TreeNode(bl2.Url.AbsolutePath + bl2.Url.Query);
					foreach(string s in bl2.alFrom)
					{
						tn2.Nodes.Add(s);
					}
					tvBroken.Nodes.Add(tn2);
				}

				al2 = null;
			}

			alError = null;
			al = null;

			tvBacklink.ResumeLayout();
			lvPages.ResumeLayout();
			tvBroken.ResumeLayout();
		
			// The Explore button is re-enabled here even while page ranking goes on, so the form
			// can be closed then; Form1_Closing stops grt.
			EnableUI();


			// With page ranking on, ot is aborted later by grt_Finish or grt_Error. Without it, ot
			// is aborted now, which ends the operation.
			if(chkPageRank.Checked)
			{
				grt = new GoogleRankerThread(uris);
				grt.Finish += new EventHandler(grt_Finish);
				grt.Error += new EventHandler(grt_Error);
				grt.Step += new MsgEventHandler(grt_Step);
				grt.Start();

				if(LocalizationManager.Lng == "EN")
				{
					lblState.Text = "Getting page rank...";
				}
				else
				{
					lblState.Text = "Obtention du page rank...";
				}
			}
			else
			{
				ot.Abort();
			}
		}

		

		private void ot_Aborted(object sender, ThreadAbortEventArgs e)
		{
			// Only a user abort clears the views and writes the red message; in every case the
			// button returns to its idle state.
			if(e.OperationAborted)
			{
				ClearAll();
				rtb.SelectionColor = Color.Red;
				rtb.SelectionFont = new Font(rtb.Font,FontStyle.Bold);
				if(LocalizationManager.Lng == "EN")
				{
					rtb.SelectedText = "Operation aborted by user!";
				}
				else
				{
					rtb.SelectedText = "Opération annulée par l'utilisateur!";
				}

			}
			EnableUI();
		}
		
		/// <summary>
		/// A fatal parse error replaces all results with the message in red bold, followed by "!".
		/// </summary>
		private void ot_FatalError(object sender, HtmlParser.FatalEventArgs e)
		{
			ClearAll();
			rtb.SelectionColor = Color.Red;
			rtb.SelectionFont = new Font(rtb.Font,FontStyle.Bold);
			rtb.SelectedText = e.Msg + "!";
			EnableUI();

		}

		private void EnableUI()
		{
			// Tag true marks the form idle: Explore starts a crawl and closing is allowed.
			this.bExplore.Tag = true;
			this.bExplore.Enabled=true;
			if(LocalizationManager.Lng == "EN")
			{
				this.bExplore.Text="Explore";
			}
			else
			{
				this.bExplore.Text="Explorer";
			}
		}

		private void DisableUI()
		{
			// Tag false makes the next click stop the crawl and makes Form1_Closing refuse to
			// close. Refresh repaints at once because the click handler keeps running.
			this.bExplore.Tag = false;
			this.bExplore.Text="Stop";
			this.bExplore.Refresh();
			tabControl2.SelectedIndex = 0;
			rtb.Enabled = true;
			rtb.Refresh();
		}

		private TreeNode XmlToTN(string xmlstr)
		{
			XmlDocument xd = new XmlDocument();
			// With no resolver set, loading does not fetch any external resource that the XML
			// refers to.
			xd.XmlResolver = null;
			xd.LoadXml(xmlstr);

			// Expects an element "letter" with a "text" attribute, and a "text" attribute on each
			// child. Returns null when there is no such element.
			XmlNodeList nl = xd.GetElementsByTagName("letter","");

			if(nl.Count > 0)
			{
				// Only the first match is used. For example, <letter text="a"><w
				// text="apple"/></letter> gives node "a" with one child "apple". Every child node
				// must carry a text attribute.
				XmlElement xe = (XmlElement)nl[0];

				TreeNode tn = new TreeNode(xe.Attributes["text",""].Value);

				foreach(XmlNode node in xe.ChildNodes)
				{
					tn.Nodes.Add(node.Attributes["text",""].Value);
				}
			

				return tn;
			}
			else
			{
				return null;
			}
			
		}

		private void tabPage2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Each control is bound to a named stored value under REG_PATH, with a default where
			// one is given. Load then fills the controls, and Form1_Closing saves them.
			regMan.Clear();
			regMan.AddElement(tbUrl,REG_PATH,"last_url","http://");
			regMan.AddElement(udDisplay,REG_PATH,"display",50);
			regMan.AddElement(udMinChar,REG_PATH,"minchar",4);
			regMan.AddElement(udMinIt,REG_PATH,"minit",1);
			regMan.AddElement(chkOnlyOne,REG_PATH,"onepage");
			regMan.AddElement(chkStay,REG_PATH,"stay");
			regMan.AddElement(chkPageRank,REG_PATH,"pr");
			regMan.AddElement(chkProxy,REG_PATH,"pruse");
			regMan.AddElement(txtProxy,REG_PATH,"prx");
			regMan.AddElement(txtProxyPort,REG_PATH,"pport");
			regMan.AddElement(chkViewTitle,REG_PATH,"viewtitle");
			regMan.AddElement(cmbChange,REG_PATH,"change","weekly");
			regMan.AddElement(udPriority,REG_PATH,"prior",5);
			regMan.AddElement(chkUsePageRank, REG_PATH,"usepr");
			regMan.AddElement(udDelay,REG_PATH,"vdelay");
			regMan.Load();

		
			// Only the column headers are translated here, and only for "FR".
			if(LocalizationManager.Lng == "FR")
			{
				chBack.Text = "Lien internes";
				chDens.Text = "Densité";
				chPage.Text = "Page";
				chRank.Text = "Rank";
			}

			tabControl2.ImageList = imagesTab;
			
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The page-rank thread is stopped in every case. Settings are saved only when idle,
			// and closing is cancelled while a crawl runs.
			if(grt != null)
			{
				grt.Stop();
			}
			if((bool)bExplore.Tag)
			{
				regMan.Save();
			}
			else
			{
				e.Cancel=true;
			}
		}

		private void lvPages_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			lvPages.SuspendLayout();
			lvPages.CausesValidation = false;
			lock(lvPages)
			{
				// Column widths are captured before the sort order changes and put back
				// afterwards. The sorter is expected to be a ListViewItemComparer.
				int[] iColumnSize = new int[lvPages.Columns.Count];
				for(int i = 0; i < lvPages.Columns.Count; i++)
				{
					iColumnSize[i] = lvPages.Columns[i].Width;
				}
				((ListViewItemComparer)lvPages.ListViewItemSorter).Column = e.Column;

				// Each click flips the order, whichever column was clicked before.
				if(lvPages.Sorting == SortOrder.Ascending)
				{
					lvPages.Sorting = SortOrder.Descending;
				}
				else
				{
					lvPages.Sorting = SortOrder.Ascending;
				}

				for(int i = 0; i < iColumnSize.Length; i++)
				{
					lvPages.Columns[i].Width = iColumnSize[i];
				}
			}
			lvPages.CausesValidation = true;
			lvPages.ResumeLayout();

		}

		private void miSortAscBL_Click(object sender, System.EventArgs e)
		{
		}

		private void grt_Finish(object sender, EventArgs e)
		{
			this.lvPages.SuspendLayout();
			this.lvPages.Enabled = false;
			
			foreach(ListViewItem lvi in lvPages.Items)
			{
				// Each row's page is mapped through GetGooglePage to the key of its result in
				// PageResults, and that result becomes the page-rank text. Ot is aborted
				// afterwards to end the operation.
				string gp = grt.GetGooglePage(((WebPage)lvi.Tag).Url);

				lvi.SubItems[COL_PAGERANK].Text = grt.PageResults[gp].ToString();
			}
			lblState.Text = "Finish!";
			this.lvPages.Enabled = true;
			this.lvPages.ResumeLayout();
			ot.Abort();
		}

		private void grt_Error(object sender, EventArgs e)
		{
			lblState.Text = "Unknow error occured while getting page rank!";
			ot.Abort();
		}

		private void grt_Step(object sender, MsgEventArgs e)
		{
			lblState.Text = e.Msg;
		}

		private void txtProxyPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and control keys such as backspace reach the port box.
			if(!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled = true;

			}

		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("iexplore.exe",((LinkLabel)sender).Text);
		}

		private void ucWebPageDetail1_Load(object sender, System.EventArgs e)
		{
		
		}

		private void popupPages_Popup(object sender, System.EventArgs e)
		{
			
			Point p = lvPages.PointToClient(Control.MousePosition);
			ListViewItem lvi = lvPages.GetItemAt(p.X,p.Y);

			// The page under the mouse is kept in LastWP when the menu opens, because the mouse
			// may have moved by the time miViewDetail is clicked.
			miViewDetail.Enabled = (lvi != null);

			LastWP = (lvi != null) ? ((WebPage)lvi.Tag) : null;

		}

		private void miViewDetail_Click(object sender, System.EventArgs e)
		{
			frmViewDetail frmvd = new frmViewDetail();

			// The menu shows the page under the mouse when it opened; the Detail button, the
			// selected one.
			frmvd.AssignWebPage((sender == miViewDetail) ? LastWP : (WebPage)lvPages.SelectedItems[0].Tag);
			frmvd.ShowDialog();
		}

		private void rtb_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tabPage4_Click(object sender, System.EventArgs e)
		{
		
		}

		private void chkViewTitle_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switches the first column between the title and the path plus query, the same two
			// choices ot_Finished makes through sMatch.
			foreach(ListViewItem lvi in lvPages.Items)
			{
				if(chkViewTitle.Checked)
				{
					lvi.SubItems[0].Text = ((WebPage)lvi.Tag).Title;
				}
				else
				{
					lvi.SubItems[0].Text = ((WebPage)lvi.Tag).Url.AbsolutePath + ((WebPage)lvi.Tag).Url.Query;
				}
			
			}
		}

		private void tabExploration_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void bGenSiteMap_Click(object sender, System.EventArgs e)
		{
			// The site map is not built while page ranking runs, since the rank column may still
			// be empty or change.
			if(grt == null || !grt.Running)
			{
				string siteMap = "<?xml version=\"1.0\" encoding=\"";
				siteMap += "UTF-8";
				siteMap += "\"?>\r\n";
				siteMap += "<urlset xmlns=\"http://www.google.com/schemas/sitemap/0.84\">\r\n";
		
				// get maxpoint
				int iMaxPoint = 0;
				// The largest page rank among rows that have one; it scales the priorities below.
				foreach(ListViewItem lvi in lvPages.Items)
				{
					if(lvi.SubItems[COL_PAGERANK].Text != "")
					{
						iMaxPoint = Math.Max(iMaxPoint,Convert.ToInt32(lvi.SubItems[COL_PAGERANK].Text));
					}
				}

				WebPage wp;
				int page;
				float fManualPriority;
				foreach(ListViewItem lvi in lvPages.Items)
				{
					wp = (WebPage)lvi.Tag;

					siteMap += "\t<url>\r\n";
					// The ampersand is escaped first, so the entities added afterwards are not
					// escaped again.
					siteMap += "\t\t<loc>" + wp.Url.AbsoluteUri.Replace("&","&amp;").Replace("'","&apos;").Replace("\"","&quot;").Replace(">","&gt;").Replace("<","&lt;") + "</loc>\r\n";
					siteMap += "\t\t<changefreq>" + cmbChange.SelectedItem.ToString() + "</changefreq>\r\n";
					// The priority comes from the page rank only when that option is on, the row
					// has a rank and the largest rank is above zero; otherwise the manual value is
					// used.
					if(chkUsePageRank.Checked && lvi.SubItems[COL_PAGERANK].Text != "" && iMaxPoint > 0)
					{
						page = Convert.ToInt32(lvi.SubItems[COL_PAGERANK].Text);
						if(page == iMaxPoint)
						{
							siteMap += "\t\t<priority>1.0</priority>\r\n";
						}
						else
						{	
							if(page > 0)
							{
								// For example, with a largest rank of 9, rank 3 gives (3*9/9+1)/10
								// = 0.4.
								float fn = ((float)page*9/iMaxPoint + 1)/10;					
								siteMap += "\t\t<priority>" + fn.ToString("N1") + "</priority>\r\n";
							}
							else
							{
								siteMap += "\t\t<priority>0.1</priority>\r\n";
							}
						}
					}
					else
					{
						// The manual setting is divided by ten, so 5 becomes 0.5.
						fManualPriority = ((float)udPriority.Value)/10;
						siteMap += "\t\t<priority>" + fManualPriority.ToString("N1") + "</priority>\r\n";
					}

					siteMap += "\t</url>\r\n";
				
				}

				siteMap += "</urlset>\r\n";

				rtbSiteMap.Text = siteMap;
			}
			else
			{
				MessageBox.Show(this,"Could not generate site map while getting page rank.","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void bSaveSiteMap_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();

			sfd.Filter = "Site map files (*.xml)|*.xml";
			
			if(sfd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// An existing file is deleted first, because FileMode.CreateNew fails when the
					// file already exists.
					if(File.Exists(sfd.FileName))
					{
						File.Delete(sfd.FileName);
					}

					using(FileStream f = new FileStream(sfd.FileName,FileMode.CreateNew,FileAccess.Write,FileShare.None))
					{
						StreamWriter w = new StreamWriter(f,Encoding.UTF8);
						// Tabs are stripped, so the saved file has no indentation. Any failure
						// shows the same generic message.
						w.Write(this.rtbSiteMap.Text.Replace("\t",""));
						w.Flush();
						w.Close();
						f.Close();
					}

					MessageBox.Show(this,"Successfully saved " + sfd.FileName + ".","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				catch
				{
					MessageBox.Show(this,"An unexpected error occured while saving " + sfd.FileName + ".","File error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			string str = "";
			foreach(TabPage tp in this.tabControl2.TabPages)
			{
				// Shows the image index of each tab page and whether the tab control has an image
				// list.
				str += tp.ImageIndex + ";";
			}
			str += (tabControl2.ImageList == null) ? "NULL" : "NOT  NULL";
			MessageBox.Show(str);
		}

		private void lvPages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvPages.SelectedItems.Count > 0)
			{
				WebPage wp = (WebPage)lvPages.SelectedItems[0].Tag ;

				// bAdvanced is enabled only when the selected page may be indexed by robots and is
				// HTML or plain text.
				if(wp.RobotIndex && (wp.ContentType.ToLower() == "text/html" || wp.ContentType.ToLower() == "text/plain"))
				{
					bAdvanced.Enabled = true;
				}
				else
				{
					bAdvanced.Enabled = false;
				}
			}
			else
			{
				bAdvanced.Enabled = false;
			}
		}
	}
}
