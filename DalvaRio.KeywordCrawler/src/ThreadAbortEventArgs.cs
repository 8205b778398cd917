/*
 * Tells handlers whether the crawl was still unfinished when its thread was aborted.
 */
using System;
namespace DalvaRio.KeywordCrawler
{
	public class ThreadAbortEventArgs : EventArgs
	{
		public bool OperationAborted;

		public ThreadAbortEventArgs(bool OperationAborted)
		{
			this.OperationAborted = OperationAborted;
		}
	}
}
