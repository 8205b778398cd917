/*
 * Holds the result of parsing one page: title, meta list and content text, plus robot index and
 * follow flags that default to true.
 */
using System.Collections ; 

namespace DalvaRio.Net.HtmlParser {
	public class HtmlParserResult{
		public string Title ; 
		public ArrayList Metas ; 
		public string ParsedContent ; 
		public bool RobotIndex = true ; 
		public bool RobotFollow = true ; 

		public HtmlParserResult(string Title , ArrayList Metas ,string ParsedContent){
			this.Title = Title ; 
			this.Metas = Metas ; 
			this.ParsedContent = ParsedContent ; 
		} 
	} 
} 
