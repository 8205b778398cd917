/*
 * Reads a site's robots.txt and checks crawl candidates against it. Load or LoadAppend fetch the
 * file for a user agent and fill the disallowed-path list dis. IsDisallowed then compares each URL
 * against that list. Before any load, dis is empty and nothing is disallowed. A Disallow of "/"
 * for the agent is raised as RobotException instead of being stored.
 */
using System ; 
using System.Collections ; 
using System.Net ; 
using System.IO ; 

namespace DalvaRio.Net.HtmlParser {
	/// <summary>
	/// robot.txt handler
	/// </summary>
	public class Robots {
		private UriEx Uri ; 
		private string[] dis ; 
		public bool FileExists = false ; 
     
		/// <summary>
		/// Always targets /robots.txt at the root of the page's scheme, host and port, whatever
		/// path the given uri has.
		/// </summary>
		public Robots(UriEx uri){
			Uri = new UriEx(uri.Scheme + @"://" + uri.Authority + @"/robots.txt"); 
			dis = new string[0] ; 
		} 

		/// <summary>
		/// Any other failure, such as a missing file, clears the list and sets FileExists false. A
		/// RobotException keeps FileExists true and passes on to the caller.
		/// </summary>
		public void Load(string userAgent) {
			try { 
				dis = GetForbiddenPages(userAgent) ; 
				FileExists = true ; 
			} 
			catch(RobotException rex){
				FileExists = true ; 
				throw rex ; 
			}
			catch {
				FileExists = false ; 
				dis = new string[0] ; 
			}
		} 
		/// <summary>
		/// Merges the rules for another agent into the current list without duplicates. On a
		/// non-robot failure, the existing list is left as it was.
		/// </summary>
		public void LoadAppend(string userAgent) {
			try { 
				ArrayList tmp = new ArrayList(dis) ; 
				foreach(string s in this.GetForbiddenPages(userAgent)){ 
					if(!tmp.Contains(s)){
						tmp.Add(s) ; 
					} 
				} 
				dis = new string[tmp.Count] ; 
				for(int i = 0 ; i < tmp.Count ; i++){
					dis[i] = tmp[i].ToString() ; 
				} 
				FileExists = true ; 
			} 
			catch(RobotException rex){
				FileExists = true ; 
				throw rex ; 
			}
            catch {
                FileExists = false ; 
            }
        } 
		private string[] GetForbiddenPages(string useragent){
			ArrayList lst = new ArrayList() ; 
			HttpWebRequest req = WebUtil.GetWebRequest(this.Uri , "" , useragent , null ,true , "") ;
			HttpWebResponse resp = (HttpWebResponse)req.GetResponse() ; 
			StreamReader sr = new StreamReader(resp.GetResponseStream()) ; 
			bool IsInOurSetting = false ; 
			while(sr.Peek() != -1){ 
				string s = sr.ReadLine() ; 
				// Field names are matched in lowercase, but the Disallow value is taken from the
				// original line so path case is kept. A line with no ':' is skipped.
				string ls = s.ToLower() ; 
				string[] parts = ls.Split(':') ; 
				if(parts.Length > 1){
					if(parts[0].Trim() == "user-agent"){
						// Matches "*", or either agent string containing the other.
						if(parts[1].Trim() == "*" || parts[1].Trim().IndexOf(useragent.ToLower()) > -1 || useragent.ToLower().IndexOf(parts[1].Trim()) > -1){
							// Each User-agent line switches the group, so only Disallow lines
							// after a matching agent, up to the next User-agent line, are
							// collected.
							IsInOurSetting = true ; 
						} 
						else{
							IsInOurSetting = false ; 
						} 
					} 
					else if(parts[0].Trim() == "disallow"){
						if(IsInOurSetting){
							string getdis = s.Substring(s.IndexOf(":")+1).Trim() ; 
							if(getdis == "/"){
								sr.Close() ; 
								resp.Close() ; 
								throw new RobotException("Keyword Crawler is disallowed by robots.txt for entire website.") ; 
							} 
							// Empty Disallow values are dropped rather than stored.
							if(getdis != ""){
								lst.Add(getdis) ; 
							} 
						} 
					} 
				} 
			} 
			string[] disallowed = new string[lst.Count] ; 
			for(int i = 0 ; i < disallowed.Length ; i++){
				disallowed[i] = lst[i].ToString() ; 
			} 
			sr.Close() ; 
			resp.Close() ; 
			return disallowed ; 
		} 

		public bool IsDisallowed(WebPage page){
			return this.IsDisallowed(page.Url) ; 
		} 
		public bool IsDisallowed(UriEx url){
			foreach(string s in this.dis){
				if(this.IsDisallowed(s , url)){
					return true ; 
				} 
			} 
			return false ; 
		} 
		/// <summary>
		/// The rule path is resolved against the robots.txt address. A folder rule matches any URL
		/// whose directory equals it or starts with it, so "/priv/" covers "/priv/x/a.html". A file
		/// rule matches only the same path, and never a folder URL. Resolution failures count as
		/// allowed.
		/// </summary>
		private bool IsDisallowed(string path , UriEx url){
			try{
				UriEx disUrl = new UriEx(this.Uri , path); 
				if(disUrl.IsFolder){
					string disUrlPath = this.GetPath(disUrl.AbsolutePath) ; 
					string urlPath = this.GetPath(url.AbsolutePath) ; 
					if(disUrlPath == urlPath){
						return true ; 
					} 
					else if(disUrlPath.Length < urlPath.Length){
						return (urlPath.IndexOf(disUrlPath) == 0) ; 
					} 
					else{
						return false ; 
					} 
				} 
				else{
					if(url.IsFolder){
						return false ;
					} 
					return (url.AbsolutePath == disUrl.AbsolutePath) ; 
				} 
			} 
			catch{
			} 
			return false ; 
		} 
		/// <summary>
		/// Returns the directory part with its trailing slash: "/a/b.html" gives "/a/", "/a/" stays
		/// as is, and a path with no '/' gives "".
		/// </summary>
		private string GetPath(string path){
			if(path.Length > 0){
				if(path[path.Length-1] == '/'){
					return path ; 
				} 
			}
			int i = path.LastIndexOf("/") ; 
			return path.Substring(0 , i+1) ; 
		} 
	} 

	/// <summary>
	/// Verificar robot exception
	/// </summary>
	public class RobotException : Exception{
		public RobotException(string msg) : base(msg){
		} 
	} 
} 
