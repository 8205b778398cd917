/*
 * Parses the attributes of one HTML tag string into the shared Hashtable ae, which subclasses fill
 * from their constructors and expose. FillAttributes moves from one '=' to the next. It reads each
 * key backwards from the '=' and each value forwards from it. It stops at the first '>' that comes
 * before the next '=', so only the opening tag is read.
 */
using System ; 
using System.Collections ; 

namespace DalvaRio.Net {
	/// <summary>
	/// Classe base per gli elementi presenti in un form
	/// </summary>
	public abstract class FormElementBase {
		/// <summary>
		/// Lista degli attributi
		/// </summary>
		protected Hashtable ae ; 

		/// <summary>
		/// Costruttore di Default
		/// </summary>
		public FormElementBase() {
			this.ae = new Hashtable() ; 
		} 

		/// <summary>
		/// Riempe la lista degli attributi
		/// </summary>
		/// <param name="HtmlStatement">String contenente l'elemento di un form html</param>
		protected void FillAttributes(string HtmlStatement){
			int pos = 0 ; 
			int fine = 0 , chFine = 0 , chToFind = 0 ; 
           
			while(true){
				chFine = HtmlStatement.IndexOf(">" , pos) ; 
				pos = HtmlStatement.IndexOf("=", pos) ; 
                
				// A '>' before the next '=' ends the tag, so text after it, such as later tags, is
				// not read.
				if(chFine != -1 && (chFine < pos)){
					break ; 
				} 
				if(pos < 0){
					return ; 
				} 
				fine = pos ; 
				// Spaces between the key and '=' are stepped over first.
				while(HtmlStatement[fine - 1] == ' '){
					fine-- ; 
				}
				// c starts as the '=' itself, so the loop always steps back at least once. It
				// stops on a space, '<' or line break or tab, leaving fine on that delimiter,
				// which Trim then drops. Example: in `<input name = "x">` pos is 12, fine ends on
				// the space at 6 and the key is "name".
				char c = HtmlStatement[pos] ; 
				while(c != ' ' && c != '<' && c != '\n' && c != '\t' && c != '\r'){ 
					fine-- ; 
					c = HtmlStatement[fine] ; 
				}
				string key = HtmlStatement.Substring(
					fine , 
					pos - fine
					).Trim() ; 
				fine = pos + 1 ; 

				c = HtmlStatement[fine] ; 
            
				while(c == ' '){
					fine++ ; 
					c = HtmlStatement[fine] ; 
				} 
              
				// A quoted value starts after its quote and ends at the matching quote. An
				// unquoted value ends at the first space or '>', whichever comes first.
				switch(HtmlStatement[fine]){
					case '\"':
						chToFind = (int)'\"' ; 
						fine++ ; 
						break; 
					case '\'':
						chToFind = (int)'\'' ; 
						fine++ ; 
						break; 
					default:
						chToFind = (int)' ' ; 
						break ; 
				}
				int end = -1 ; 
				switch(((char)chToFind).ToString()){
					case "\"":
					case "'":
						end = HtmlStatement.IndexOf(((char)chToFind).ToString() , fine) ; 
						break ; 
					default:
						end = HtmlStatement.IndexOf(" " ,  fine) ; 
						int chend = HtmlStatement.IndexOf(">" , fine) ; 
						if(end == -1){
							end = chend ; 
						} 
						else{
							end = Math.Min(end , chend) ; 
						} 
						break ; 
				} 
				if(end < 0){
					return ; 
				} 
				string val = HtmlStatement.Substring(
					fine , 
					end - fine
					).Trim() ; 

				// Empty keys are dropped, as are empty unquoted values, but a quoted empty value
				// such as value="" is kept. A repeated key overwrites the earlier value.
				if(key != ""){
					if(((char)chToFind) == '\"' || ((char)chToFind) == '\'' || val != ""){
						if(this.ae.ContainsKey(key)) {
							this.ae[key] = val ; 
						} 
						else {
							this.ae.Add(key , val) ; 
						}
					} 
				}
				// The next search starts at the closing quote or delimiter, so an '=' inside a
				// value already read is not taken as a new attribute.
				pos = end ; 
			}
		} 
	}
}
