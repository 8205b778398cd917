using System;
using DalvaRio.Net;

namespace DalvaRio.Core
{
	/// <summary>
	/// Carries the web page being visited or just visited.
	/// </summary>
	public class PageEventArgs : EventArgs
	{
		public WebPage Page;

		public PageEventArgs(WebPage page)
		{
			this.Page = page;
		}
	}
}
