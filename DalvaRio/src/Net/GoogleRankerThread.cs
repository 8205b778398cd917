using System ; 
using System.Threading ; 
using System.Collections ; 
using DalvaRio.Core ; 

namespace DalvaRio.Net {
	/// <summary>
	/// Descrizione di riepilogo per GoogleRankerThread.
	/// </summary>
	public class GoogleRankerThread {
		public Hashtable Results ; 
		public Hashtable PageResults ; 

		public event EventHandler Finish ; 
		public event EventHandler Error ; 
		public event MsgEventHandler Step ; 
		private Thread t ; 
		private bool state = false ; 
		/// <summary>
		/// Lo stato del thread
		/// </summary>
		public bool Running{
			get{
				return this.state ; 
			} 
		} 

		/// <summary>
		/// Inizializza la classe
		/// </summary>
		/// <param name="pagesToVisit">Array di url delle pagine</param>
		public GoogleRankerThread(UriEx[] pagesToVisit) {
			this.Results = new Hashtable() ; 
			this.PageResults = new Hashtable() ; 

			foreach(UriEx url in pagesToVisit) {
				if(url != null){
					// Every URL starts at -1. Null entries are skipped, and duplicate URLs throw
					// from Hashtable.Add.
					this.Results.Add(url , -1) ; 
				}
			}
			this.t = new Thread(new ThreadStart(this.Run)) ; 
			this.t.Name = "GoogleRankerThread" ; 
			this.t.Priority = ThreadPriority.Lowest ; 
		} 

		/// <summary>
		/// Avvia il thread
		/// </summary>
		public void Start(){
			// Only the first Start launches the thread. A Thread cannot be restarted, so a new
			// instance is needed after it ends.
			if(!this.state){
				this.state = !this.state ; 
				this.t.Start() ; 
			}
		} 
		/// <summary>
		/// Ferma il thread se gia avviato
		/// </summary>
		public void Stop(){
			if(this.state){
				this.state = !this.state ; 
				this.t.Abort() ; 
			}
		} 

		/// <summary>
		/// Scatena l'evento Finish.
		/// </summary>
		/// <param name="e"></param>
		protected void OnFinish(EventArgs e) {
			if(this.Finish != null)
				this.Finish(this , e) ; 
		}

		/// <summary>
		/// Scatena l'evento OnError
		/// </summary>
		/// <param name="e"></param>
		protected void OnError(EventArgs e){
			if(this.Error != null){
				this.Error(this , e) ; 
			}
		} 

		/// <summary>
		/// Scatena l'evento OnStep
		/// </summary>
		/// <param name="e"></param>
		protected void OnStep(MsgEventArgs e){
			if(this.Step != null){
				this.Step(this , e) ; 
			}
		} 

		/// <summary>
		/// Ciclo principale
		/// </summary>
		private void Run() {
			try{

				GoogleRanker r ; 
				int c = 0 ; 
               
				// Copies the keys first so the loop does not enumerate Results directly.
				UriEx[] urls = new UriEx[this.Results.Keys.Count] ; 
				foreach(UriEx u in this.Results.Keys) {
					urls[c++] = u ; 
				} 

				for(int i = 0 ; i < urls.Length ; i++) {
					string key = this.GetGooglePage(urls[i]) ; 
					// Pages that share a name and query flag are ranked once. Later duplicates
					// only report progress.
					if(!this.PageResults.ContainsKey(key)){ 
						this.OnStep(
							new MsgEventArgs(
								string.Concat(
									"Getting page rank... (" , 
									i + 1 , 
									"/" , 
									urls.Length , 
									")"
								)
							)
						) ; 
						r = new GoogleRanker(urls[i]) ; 
						this.PageResults.Add(key , r.Rank) ; 
						// One-second pause after each real request to space out lookups.
						Thread.Sleep(1000) ; 
					} 
					else{ 
						this.OnStep(
							new MsgEventArgs(
								string.Concat(
									"Getting page rank... (" , 
									i + 1 , 
									"/" , 
									urls.Length , 
									")"
								)
							)
						) ; 
					} 
				}
			}
			catch(ThreadAbortException) {
			} 
			catch {
				// Any other exception stops the loop, raises Error and skips Finish.
				this.OnError(EventArgs.Empty) ; 
				this.state = false ; 
				return ; 
			} 
			this.state = false ; 
			this.OnFinish(EventArgs.Empty) ; 
		}

		/// <summary>
		/// Key for grouping ranks: the page name, plus "?" when any query is present.
		/// </summary>
		public string GetGooglePage(UriEx u){
			return WebPage.GetPageFromUrl(u) + (u.Query.Length > 0?"?":"") ; 
		} 
	}
}
