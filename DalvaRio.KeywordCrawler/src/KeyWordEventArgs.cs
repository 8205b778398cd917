/*
 * Event data that wraps one TreeNode for keyword event handlers.
 */
using System;
using System.Windows.Forms;
namespace DalvaRio.KeywordCrawler
{
	public class KeyWordEventArgs : EventArgs
	{
		public TreeNode TN;
		
		public KeyWordEventArgs (TreeNode tn)
		{
			this.TN = tn;
		}
	}
}
