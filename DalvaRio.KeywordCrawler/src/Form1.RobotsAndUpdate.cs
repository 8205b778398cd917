/*
 * Handles the events raised while robots.txt is read, and checks for a newer release when the
 * update button is clicked. Each handler starts with English text and switches to French when
 * LocalizationManager.Lng is "FR". The progress handler only updates the status label. The found
 * and not-found handlers also append a line to the rtb log, force a repaint and then block the
 * calling thread for 500 ms. The update check turns the WebUpdateManager result code into a
 * message and icon, then shows them in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvaRio.Core;
using DalvaRio.Net;
using System.Threading;
using DalvaRio;

namespace DalvaRio.KeywordCrawler
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private delegate void OperationThreadFinished();

		private void ot_VisitingRobots(object sender, DalvaRio.Core.MsgEventArgs e)
		{
			string tmpMsg="Reading robots.txt file...";
			if(LocalizationManager.Lng=="FR")
			{
				tmpMsg="Lecture du fichier robots.txt...";
			}
			lblState.Text=tmpMsg;
		}

		private void ot_VisitedRobotsError(object sender, System.EventArgs e)
		{
			string tmpMsg="robots.txt file not found";
			if(LocalizationManager.Lng=="FR")
			{
				tmpMsg="Le fichier robots.txt n'a pas été trouvé";
			}

			// The selection font and color set before AppendText apply to the text that is
			// appended, so each log entry is written in regular navy.
			rtb.SelectionFont =new Font(this.rtb.Font, FontStyle.Regular);
			rtb.SelectionColor=Color.Navy;
			rtb.AppendText(tmpMsg+"\n\n");
			rtb.Refresh();

			lblState.Text=tmpMsg;
			// Repainting here makes the label and log show the new text before Thread.Sleep holds
			// this thread for half a second.
			this.Refresh();
			Thread.Sleep(500);
		}

		private void ot_VisitedRobotsSuccess(object sender, System.EventArgs e)
		{
			string tmpMsg="robots.txt file found";
			if(LocalizationManager.Lng=="FR")
			{
				tmpMsg="Le fichier robots.txt a été trouvé";
			}
			rtb.SelectionFont =new Font(this.rtb.Font, FontStyle.Regular);
			rtb.SelectionColor=Color.Navy;
			rtb.AppendText(tmpMsg+"\n\n");
			rtb.Refresh();

			lblState.Text=tmpMsg;
			this.Refresh();
			Thread.Sleep(500);
		}

		private void bCheckUpdate_Click(object sender, System.EventArgs e)
		{
			WebUpdateManager wum=new WebUpdateManager(WUM_KEY, WUM_VER);
			string msg="";
			MessageBoxIcon mbi=MessageBoxIcon.Error;
			// The messages below show the meaning of each code: -1 and -2 mean the site could not
			// be reached, 0 means no newer version, and 1 means a newer version is available.
			switch(wum.check())
			{
				case -1:
				case -2:
					if(LocalizationManager.Lng=="FR")
					{
						msg="Impossible de contacter le site de DalvaRio!";
					}
					else
					{
						msg="Unable to contact DalvaRio's website!";
					}
					mbi=MessageBoxIcon.Error;
					break;
				case 0:
					if(LocalizationManager.Lng=="FR")
					{
						msg="Aucune mise à jour n'est disponible!";
					}
					else
					{
						msg="You are running the last version of Keyword Crawler!";
					}
					mbi=MessageBoxIcon.Information;
					break;
				case 1:
					if(LocalizationManager.Lng=="FR")
					{
						msg="La version "+wum.lv+" est maintenant disponible sur le site www.crawler-vendor.example!";
					}
					else
					{
						msg="Keyword Crawler "+wum.lv+" is now available at www.crawler-vendor.example!";
					}
					mbi=MessageBoxIcon.Information;
					break;
			}
			MessageBox.Show(this, msg, "Keyword Crawler Webupdate", MessageBoxButtons.OK, mbi);
		}
		delegate void delAddNode(TreeNode tn);
	}
}
