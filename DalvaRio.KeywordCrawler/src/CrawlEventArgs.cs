/*
 * Carries the current-page message that OperationThread sends with each CrawlStep event.
 */
using System;
namespace DalvaRio.KeywordCrawler
{
	public class CrawlEventArgs : EventArgs
	{
		public string Uri;

		public CrawlEventArgs(string uri)
		{
			this.Uri = uri;
		}
	}
}
