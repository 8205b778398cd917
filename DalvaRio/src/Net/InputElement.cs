using System ; 
using System.Collections ; 

namespace DalvaRio.Net {
	/// <summary>
	/// Rappresentazione dell'elemento input di un form
	/// </summary>
	public class InputElement : FormElementBase , IFormElement {
		private string defVal = ""; 
		private bool valid = true ; 
		/// <summary>
		/// Inizializza la classe
		/// </summary>
		/// <param name="HtmlStatement">String rapresentante l'elemento Input di un form html</param>
		public InputElement(string HtmlStatement) {
			this.ae = new Hashtable() ; 
			this.FillAttributes(HtmlStatement) ; 
			this.valid = (
				this.ae.ContainsKey("name") && 
				this.ae["name"].ToString() != ""
				) ; 
			if(!this.ae.ContainsKey("type")){
				this.ae.Add("type" , "text") ; 
			} 

			if(this.ae.ContainsKey("value")){
				this.defVal = this.ae["value"].ToString() ; 
			} 
		}

		/// <summary>
		/// restituisce la string rappresentante la classe
		/// </summary>
		/// <returns>String</returns>
		public override string ToString() {
			// Lists the attributes in Hashtable order, which is unspecified, trimming the trailing
			// separator.
			string str = "InputElement {" ; 
			foreach(string s in this.ae.Keys){
				str += s + "=" + this.ae[s].ToString() + "; " ; 
			} 
			return str.TrimEnd(';' , ' ') + "}" ; 
		}

		#region IFormElement Members

		public Hashtable Attributes {
			get{
				return this.ae ; 
			}
		}
        
		public FormElementType Type {
			get {
				return FormElementType.Input ; 
			}
		}
        
		public IFormElement[] SubElements {
			get {
				return null ; 
			}
		}

		public string DefaultValue {
			get{
				return this.defVal ; 
			} 
		} 

		public bool Valid {
			get{
				return this.valid ; 
			}
		}

		public bool Selected {
			get{
				return false ;
			}
        }

        #endregion
    }
}
