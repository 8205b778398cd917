using System ; 
using System.Collections ; 

namespace DalvaRio.Net {
	/// <summary>
	/// Classe rappresentante l'elemento meta in una pagina html
	/// </summary>
	public class MetaElement : FormElementBase , IFormElement{
		private bool valid = true ; 
		/// <summary>
		/// Inizializza la classe
		/// </summary>
		/// <param name="HtmlStatement">String rapresentante l'elemento meta in una pagina html</param>
		public MetaElement(string HtmlStatement){
			this.ae = new Hashtable() ; 
			this.FillAttributes(HtmlStatement) ; 
			this.valid = (this.ae.Keys.Count>0) ; 
		} 

		#region IFormElement Members

		public Hashtable Attributes {
			get{
				return this.ae ; 
			}
		}
        
		public FormElementType Type {
			get {
				return FormElementType.Meta ; 
			}
		}
        
		public IFormElement[] SubElements {
			get {
				return null ; 
			}
		}

		public string DefaultValue {
			get{
				return string.Empty ; 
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
