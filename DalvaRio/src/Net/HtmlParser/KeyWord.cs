using System ; 

namespace DalvaRio.Net.HtmlParser {
	/// <summary>
	/// Classe rappresentante una keyword con il numero di occorrenze
	/// </summary>
	public class KeyWord : IComparable{
		private string kw ; 
		public int Count = 1 ; 

		/// <summary>
		/// Inizializza la classe
		/// </summary>
		/// <param name="keyword">keyword</param>
		public KeyWord(string keyword){
			if(keyword.Length <= 0){
				throw new Exception("KeyWord could not be void") ; 
			} 
			else{
				kw = keyword ; 
			} 
		} 

		/// <summary>
		/// Incrementa il conteggio del numero di occorrenze
		/// </summary>
		public void Add(){
			Count++ ; 
		} 
        
		/// <summary>
		/// Restituisce la stringa associata all'oggetto
		/// </summary>
		/// <returns>la keyword</returns>
		public override string ToString(){
			return kw ; 
		} 
        
		/// <summary>
		/// Confronta due oggetti di tipo KeyWord
		/// </summary>
		/// <param name="obj">Oggetto da confrontare</param>
		/// <returns>true se sono uguali</returns>
		public override bool Equals(object obj){
			if(!(obj is KeyWord)){
				return false ; 
			} 
			return (((KeyWord)obj).ToString() == this.kw) ; 
		} 

		/// <summary>
		/// Ritorna l'hashcode del dato
		/// </summary>
		/// <returns>Ritorna l'hashcode del dato</returns>
		public override int GetHashCode(){
			return this.kw.GetHashCode() ; 
		} 


		/// <summary>
		/// Compara due oggetti di tipo KeyWord
		/// </summary>
		/// <param name="obj">Oggetto da comparare</param>
		/// <returns>
		///		0: se i due oggetti sono uguali
		///		1: this è piu grande di obj
		///		-1: this è piu piccolo di obj
		/// </returns>
		public int CompareTo(object obj){ 
			if(!(obj is KeyWord)){
				throw new Exception("Could not compare " + this.GetType().FullName + " with " + obj.GetType().FullName) ; 
			} 

			// Needs a non-empty text on both sides; the constructor guarantees this for KeyWord
			// instances.
			int tmp = kw.Substring(0,1).CompareTo(obj.ToString().Substring(0,1)) ; 
			if(tmp != 0){
				return tmp ; 
			} 

			// The operands are swapped here so that higher counts come first.
			tmp = ((KeyWord)obj).Count.CompareTo(this.Count) ; 
			if(tmp != 0){
				return tmp ; 
			} 
            
			// Also swapped, so ties on the first letter and count sort in reverse text order.
			return obj.ToString().CompareTo(this.kw) ; 
		} 
	} 
} 
