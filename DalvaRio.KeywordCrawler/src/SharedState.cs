using System.Collections;

namespace DalvaRio.KeywordCrawler
{
	/// <summary>
	/// State shared across the program's windows.
	/// </summary>
	public class SharedState
	{
		/// <summary>Content type to colour group, filled once when the first crawl finishes.</summary>
		public static Hashtable Entries = null;
	}
}
