/*
 * Crawls a site from a starting page. Crawl repeatedly takes a page not yet visited from Pages and
 * downloads it through WebPage.Visit with the shared cookie container. Each of its links that
 * passes the exclusion list, robots rules and extension filter is added as an entry, with the
 * linking page recorded. Failed pages go to ErrorPages, pages raising WebPageException are
 * dropped, and failing to fetch the only page raises FatalError. The constructor sets the
 * process-wide proxy; Crawl resets it at the end when WebPage.UseProxy is set, and OnFatalError
 * resets it every time.
 */
using System ; 
using System.Collections ; 
using System.Net ; 
using DalvaRio.Core ; 

namespace DalvaRio.Net.HtmlParser{
	/// <summary>
	/// Descrizione di riepilogo per Visitor.
	/// </summary>
	public class Visitor {
		public ArrayList ErrorPages ; 
		public Hashtable Pages ; 
		public CookieContainer Cookies ; 
		private ArrayList PagesToExclude ; 
		private bool VisitOnePage ; 
		private bool StayInSameDir ; 
		public string UserAgent ; 
		private Robots Bot ; 
		/// <summary>
		/// Seconds to wait after each download. Crawl turns it into milliseconds, so 0.5 becomes
		/// 500 ms.
		/// </summary>
		private float Delay = 0.5f ; 

		public Visitor(UriEx startingUrl , ArrayList pagesToExclude , bool visitOnePage , bool stayInSameDir , string userAgent, Robots bot , float delay){
			this.Bot = bot ; 
			this.UserAgent = userAgent ; 
			this.Delay = delay ; 
			this.StayInSameDir = stayInSameDir ; 
			this.VisitOnePage = visitOnePage ; 
			// Leading slashes and spaces are trimmed in the caller's own list, because the
			// ArrayList is stored, not copied.
			for(int i = 0 ; i < pagesToExclude.Count ; i++){
				pagesToExclude[i] = pagesToExclude[i].ToString().TrimStart('/' , ' ') ; 
			} 
			this.PagesToExclude = pagesToExclude ; 
			this.Pages = new Hashtable() ; 
			this.ErrorPages = new ArrayList() ; 
			// The start page is seeded as the only entry. Crawl treats a WebException while Pages
			// still holds one entry as a failure to start.
			this.Pages.Add(
				startingUrl , 
				new WebPage(startingUrl , StayInSameDir , UserAgent)
				) ; 
			this.Cookies = new CookieContainer() ; 
            GlobalProxySelection.Select = WebPage.GetWebProxy() ; 
		} 
		
		protected void OnVisiting(PageEventArgs e){
			if(this.Visiting != null) {
				this.Visiting(this , e) ; 
			} 
		} 
		protected void OnVisited(PageEventArgs e){
			if(this.Visited != null) {
				this.Visited(this , e) ; 
			} 
		} 

		protected void OnFatalError(FatalEventArgs e){
			if(this.FatalError != null) {
				this.FatalError(this , e) ; 
			} 
            GlobalProxySelection.Select = GlobalProxySelection.GetEmptyWebProxy() ; 
		} 

		public event PageEventHandler Visiting ;  
		public event PageEventHandler Visited ; 
		public event FatalEventHandler FatalError ; 


		public ArrayList Crawl() {
			WebPage page = this.GetWebPageToVisit() ; 
			string oldUrl = "" ; 
			while (page != null) {
				try {
					this.OnVisiting(new PageEventArgs(page)) ; 
					// oldUrl is the address of the previously visited page, empty for the first
					// page. Cookies is passed by ref so the visit can update the container the
					// crawl shares.
					page.Visit(oldUrl , ref this.Cookies) ; 

					System.Threading.Thread.Sleep((int)(this.Delay * 1000)) ; 

					oldUrl = page.Url.AbsoluteUri ; 
					if(!this.VisitOnePage){
						foreach(UriEx url in page.Links) {
							if(this.ValidatePage(url)) {
								// A URL seen again is not re-added, but each distinct page linking
								// to it is recorded once in its LinkedBy list.
								if(!this.Pages.ContainsKey(url)) {
									this.Pages.Add(url , new WebPage(url , this.StayInSameDir , this.UserAgent));
								} 
								if(!((WebPage)this.Pages[url]).LinkedBy.Contains(page.Url)) {
									((WebPage)this.Pages[url]).LinkedBy.Add(page.Url) ;
								} 
							}
                        }
                    }
					this.OnVisited(new PageEventArgs(page)) ; 
				} 
				catch(WebPageException) {
					// The page leaves the results, but it is still marked visited below.
					this.Pages.Remove(page.Url) ; 
				}
				catch(WebException) {
                    if(this.Pages.Count == 1) {
                        // Unable to start crawling
                        this.OnFatalError(FatalEventArgs.Empty) ; 
                    } 
                    else {
						page.error = true ; 
                        this.ErrorPages.Add(page) ; 
                    } 
                }
                catch(System.Threading.ThreadAbortException) {
                    // A stop ends the crawl; Mono would not raise it again after the catch-all.
                    throw ; 
                }
                catch {
                    page.error = true ; 
                    this.ErrorPages.Add(page) ; 
                }
				
				// Reached after every caught outcome except an abort, so failed pages are marked
				// the same way as good ones.
				page.visited = true ; 
				page = this.GetWebPageToVisit() ; 
			} 
            ArrayList ret = new ArrayList(this.Pages.Values) ; 
            if(WebPage.UseProxy) {
                GlobalProxySelection.Select = GlobalProxySelection.GetEmptyWebProxy() ; 
            } 
            return ret ; 
        }

		/// <summary>
		/// Restituisce le pagine in error
		/// </summary>
		/// <returns>ArrayList contentente oggetti di tipo WebPage</returns>
		public ArrayList GetErrorPages(){
			return this.ErrorPages ; 
		} 

		/// <summary>
		/// Restituisce la prossima pagine da scaricare
		/// </summary>
		/// <returns>Prossima pagina da scaricarte</returns>
		private WebPage GetWebPageToVisit() {
			// Returns the first unvisited page in Hashtable order, which is not insertion order,
			// so pages follow no fixed sequence. Null ends the crawl.
			foreach (UriEx url in this.Pages.Keys) {
				if (!((WebPage)this.Pages[url]).Visited)
					return (WebPage)this.Pages[url];
			}
			return null;
		}

		/// <summary>
		/// Verifica se una pagine è da scaricare o meno
		/// </summary>
		/// <param name="url">Url della pagina web</param>
		/// <returns>true se la pagina è scaricabile</returns>
		private bool ValidatePage(UriEx url) {
			bool ret = true ; 
			string ext = WebPage.GetExt(url.AbsolutePath).ToLower() ; 

			// A link is refused when its page name or absolute path is in the exclusion list, when
			// robots.txt disallows it, or when its extension is filtered out. The extension was
			// lowercased above, so ".JPG" is caught as well.
			if(this.PagesToExclude.Contains(WebPage.GetPageFromUrl(url)) || 
				this.PagesToExclude.Contains(url.AbsolutePath) || 
				this.Bot.IsDisallowed(url) || 
				!ValidateExt(ext)){
				ret = false ; 
			} 
			return ret ; 
		}

        /// <summary>
        /// Verifica avanzata delle estenzioni della pagina, è inutile scaricare un file .css se poi 
        /// questo non viene utilizzato
        /// </summary>
        /// <param name="ext">estensione del file</param>
        /// <returns>true se validata</returns>
        private bool ValidateExt(string ext){
            // Only the exact extensions listed are refused; anything else, including an empty
            // extension, is accepted.
            if(ext == ".css"){
                return false ; 
            } 
            if(ext == ".zip"){
                return false ; 
            } 
            if(ext == ".exe"){
                return false ; 
            } 
            if(ext == ".jpg"){
                return false ; 
            } 
            if(ext == ".gif"){
                return false ; 
            } 
            if(ext == ".png"){
                return false ; 
            } 
            if(ext == ".js"){
                return false ; 
            } 
            if(ext == ".jpeg"){
                return false ; 
            } 
            if(ext == ".bmp"){
                return false ; 
            } 
            return true ; 
        } 
	} 

	/// <summary>
	/// Argomenti dell'evento FatalError
	/// </summary>
	public class FatalEventArgs : System.EventArgs{
		public string Msg = "" ; 

		public FatalEventArgs(string msg){
			Msg = msg ; 
		} 

		/// <summary>
		/// Created on first read and then shared, so every FatalError raised with Empty passes the
		/// same object.
		/// </summary>
		public static FatalEventArgs Empty{
			get{
				if(fea == null) {
					fea = new FatalEventArgs("") ; 
				}
				return fea ; 
			} 
		}

		public static FatalEventArgs fea = null ; 
	}
} 
