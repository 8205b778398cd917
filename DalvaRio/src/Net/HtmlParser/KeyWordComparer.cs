/*
 * Orders keywords by count, highest first, and on equal counts puts the longer word first. So
 * "house" (3) sorts before "car" (3), and both come after "web" (5).
 */
using System ; 
using System.Collections ; 

namespace DalvaRio.Net.HtmlParser {
	/// <summary>
	/// Descrizione di riepilogo per KeyWordComparer.
	/// </summary>
	public class KeyWordComparer : IComparer {
		public KeyWordComparer(){
		}

		public int Compare(object x, object y){
			KeyWord xx = (KeyWord)x ; 
			KeyWord yy = (KeyWord)y ; 

			int val = yy.Count.CompareTo(xx.Count) ; 
			if(val == 0){
				val = yy.ToString().Length.CompareTo(xx.ToString().Length) ; 
			} 
			return val ; 
		} 
	} 
} 
