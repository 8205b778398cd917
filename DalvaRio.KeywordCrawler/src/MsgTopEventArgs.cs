/*
 * Event data for one entry of the keyword top list: its text, its 1-based rank and the colour
 * chosen for that rank.
 */
using System;
using System.Drawing;
namespace DalvaRio.KeywordCrawler
{
	public class MsgTopEventArgs : EventArgs
	{
		public string Page;
		public int Position;
		public Color topColor;
		public MsgTopEventArgs(string page, int pos, Color col)
		{
			this.Page = page;
			this.Position = pos;
			this.topColor = col;
		}
	}
}
