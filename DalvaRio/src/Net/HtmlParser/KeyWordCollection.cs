/*
 * Typed list of KeyWord objects over CollectionBase, used for counting words. Contains(string)
 * returns the matching entry, or adds a new one and returns null. A caller therefore increments
 * only on a non-null result, and a word's first sighting counts once through KeyWord's starting
 * Count of 1. Sort rebuilds the list in the order given by KeyWord.CompareTo or by a supplied
 * comparer.
 */
using System ; 
using System.Collections ; 

namespace DalvaRio.Net.HtmlParser {
	/// <summary>
	/// Descrizione di riepilogo per KeyWordCollection.
	/// </summary>
	public class KeyWordCollection : System.Collections.CollectionBase { 
		/// <summary>
		/// Costruttore di defalult
		/// </summary>
		public KeyWordCollection(){
		}
		public void Add(KeyWord item){
			this.InnerList.Add(item);
		}		
		public KeyWord this[int index]{
			get{
				if(index > this.InnerList.Count - 1){
					throw new IndexOutOfRangeException("There is no item at this index") ; 
				} 
				if(index < 0) {
					throw new IndexOutOfRangeException("Index must be positive") ; 
				} 
				return (KeyWord)this.InnerList[index] ; 
			} 
			set{
				if(index > this.InnerList.Count - 1) {
					throw new IndexOutOfRangeException("There is no criterion at this index") ; 
				} 
				if(index < 0) { 
					throw new IndexOutOfRangeException("Index must be positive") ; 
				} 
				this.InnerList[index] = value ; 
			} 
		} 
		public int IndexOf(KeyWord value){
			return List.IndexOf(value) ; 
		} 
		public void Insert(System.Int32 index, KeyWord value) {
			List.Insert(index, value) ;
		} 
		public void Remove(KeyWord value) {
			List.Remove(value);
		} 
		public bool Contains(KeyWord value) {
			return List.Contains(value) ; 
		} 
		/// <summary>
		/// Matching goes through KeyWord.Equals, which is an exact, case-sensitive comparison of
		/// the text.
		/// </summary>
		public KeyWord Contains(string value){
			int index = this.List.IndexOf(new KeyWord(value)) ; 
			if(index > -1){
				return (KeyWord)List[index] ; 
			} 
			this.Add(new KeyWord(value)) ; 
			return null ; 
		} 

		public void AddRange(KeyWord[] items){
			foreach(KeyWord kw in items){
				this.Add(kw) ; 
			} 
		} 

		/// <summary>
		/// Sorts a copy, then clears and re-adds the same objects in the new order. With no
		/// comparer, the order is by first letter, then higher count, then text descending.
		/// </summary>
		public void Sort(){
			ArrayList list = new ArrayList(this.List) ; 
			list.Sort() ; 
			this.Clear() ; 
			foreach(KeyWord kw in list){
				this.Add(kw) ; 
			} 
		} 
		public void Sort(System.Collections.IComparer comp){
			ArrayList list = new ArrayList(this.List) ; 
			list.Sort(comp) ; 
			this.Clear() ; 
			foreach(KeyWord kw in list){
				this.Add(kw) ; 
			} 
		} 
	} 
} 
