using System;
using System.Collections;
using System.Net;
using System.Text.RegularExpressions;
using DalvaRio.Core;

namespace DalvaRio.Net.HtmlParser {
	/// <summary>
	/// Reads the title, the meta tags, the robots rules and the plain text of an HTML page.
	/// </summary>
	public class HtmlParser {
		private HtmlParser(){}

		private const RegexOptions OPT = RegexOptions.IgnoreCase | RegexOptions.Singleline ; 

		public static HtmlParserResult Parse(string html){
			Match t = Regex.Match(html , "<title[^>]*>(.*?)</title>" , OPT) ; 
			string title = t.Success ? WebUtility.HtmlDecode(t.Groups[1].Value).Trim() : "" ; 

			ArrayList metas = new ArrayList() ; 
			bool index = true , follow = true ; 
			foreach(Match m in Regex.Matches(html , "<meta\\s[^>]*>" , OPT)){
				MetaElement me = new MetaElement(m.Value) ; 
				metas.Add(me) ; 
				// A robots meta such as content="noindex, nofollow" clears the matching flags.
				string name = "" , content = "" ; 
				foreach(DictionaryEntry a in me.Attributes){
					if(a.Key.ToString().ToLower() == "name")name = a.Value.ToString().ToLower() ; 
					if(a.Key.ToString().ToLower() == "content")content = a.Value.ToString().ToLower() ; 
				} 
				if(name == "robots"){
					if(content.IndexOf("noindex") != -1)index = false ; 
					if(content.IndexOf("nofollow") != -1)follow = false ; 
				} 
			} 

			// Comments, scripts and styles go whole, every other tag becomes a space. The text is
			// not trimmed, so the texts of pages joined one after another keep their words apart.
			string text = Regex.Replace(html , "<!--.*?-->|<script[^>]*>.*?</script>|<style[^>]*>.*?</style>" , " " , OPT) ; 
			text = Regex.Replace(text , "<[^>]*>" , " " , OPT) ; 
			text = WebUtility.HtmlDecode(text).Replace("\r" , " ").Replace("\n" , " ").Replace("\t" , " ") ; 
			HtmlParserResult res = new HtmlParserResult(title , metas , StringUtil.ClearDuplicateSpaces(text)) ; 
			res.RobotIndex = index ; 
			res.RobotFollow = follow ; 
			return res ; 
		} 
	} 
} 
