/*
 * Event data for a styled message, meaning its text plus the font and colour used to show it; the
 * font may be null.
 */
using System;
using System.Drawing;
namespace DalvaRio.KeywordCrawler
{
	public class MsgExEventArgs : EventArgs
	{
		public string Msg;
		public Font Font;
		public Color Color;

		public MsgExEventArgs(string msg, Font font, Color col)
		{
			this.Msg = msg;
			this.Font = font;
			this.Color = col;
		}
	}
}
