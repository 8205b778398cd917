using System;
using System.Collections;

namespace DalvaRio.Net
{
	/// <summary>
	/// Summary description for TextArea.
	/// </summary>
	public class TextAreaElement : FormElementBase, IFormElement
	{
		private Hashtable att;
		private string defVal="";
		private bool valid=true;
		private string text="";
		public TextAreaElement(string HtmlStatement)
		{
			// FillAttributes fills the base class's ae, so att is that same table.
			att=ae;
			FillAttributes(HtmlStatement);
			valid=att.ContainsKey("name") && att["name"].ToString()!="";
			// The default value is the raw text between the first '>' and the next '<', with no
			// trimming. If no '<' follows, end is -1 and Substring throws.
			int st = HtmlStatement.IndexOf(">")+1;
			int end= HtmlStatement.IndexOf("<",st);
			string st1=HtmlStatement.Substring(st,end-st);
			defVal=st1; 
			// Hashtable.Add throws if a "value" key is already in att.
			att.Add("value",st1); 
		}

		public override string ToString()
		{
			string buf="TextAreaElement {";
			foreach(string i in att.Keys){
				buf+=i+"="+att[i].ToString()+"; ";
			}
			buf=buf.TrimEnd(';',' ');
			buf+="}";
			return buf;
		}

		#region public properties impelmentations
		/// <summary>Form attributes <see cref="System.Collections.Hashtable"/></summary>
		public Hashtable Attributes{
			get{return att;}
		}

		/// <summary>Element type <see cref="FormElementType"/></summary>
		public FormElementType Type{
			get{return FormElementType.TextArea;}
		}

		/// <summary> Form's sub items (for textarea element, this member is always null) <see cref="IFormElement"/> </summary>
		public IFormElement[] SubElements{
			get{return null;}
		}

		/// <summary><b>value</b> attribute for &lt;option&gt; tag  in select element</summary>
		public string DefaultValue{
			get{return defVal;}
		}

		/// <summary>Is form valid or not? </summary>
		public bool Valid{
			get{return valid;}
		}
		/// <summary>For TextArea Element it's always <b>false</b></summary>
		public bool Selected 
		{
			get{return false;}
		}

		/// <summary>TextArea text</summary>
		public string Text
		{
			get{return text;}
		}

		#endregion
	}
}
