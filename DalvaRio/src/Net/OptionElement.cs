using System;
using System.Collections;
using DalvaRio.Core;

namespace DalvaRio.Net
{
	/// <summary>
	/// Summary description for OptionElement.
	/// </summary>
	public class OptionElement : FormElementBase, IFormElement
	{
		private string defVal = "";
		private bool valid=true;
		private bool selected=false;
		private string innerText="";
		/// <summary>
		/// Takes the raw option markup, from "&lt;option" up to its closing tag. An option without
		/// a value attribute keeps an empty default value and is marked invalid.
		/// </summary>
		public OptionElement(string HtmlStatement){
			ae=new Hashtable();
			FillAttributes(HtmlStatement);
			if(ae.ContainsKey("value")){
				defVal=ae["value"].ToString();
			}
			else{
				valid=false; 
			}
			// "selected" counts only if it appears before the first '>', so the same word inside
			// the option text does not select it.
			int i=HtmlStatement.ToLower().IndexOf("selected");     
			int j=HtmlStatement.ToLower().IndexOf(">"); 
			if(i!=-1 && i<j){    
				selected=true;     
			}   
			int end;
			// The inner text is taken between the first '>' and the next '<'. Line breaks are
			// dropped, tabs become spaces, and repeated spaces are collapsed.
			string str=StringUtil.GetBetween(HtmlStatement,0,">","<","","",out end);
			innerText=StringUtil.ClearDuplicateSpaces(str.Trim('<','>').Replace("\n","").Replace("\r","").Replace("\t"," ")); 
		}

		public override string ToString()
		{
			string buf="OptionElement {";
			foreach(string i in ae.Keys){
				buf+=i+"="+ae[i].ToString()+"; ";
			}
			if(selected)
				buf+="selected; ";
			buf+="("+innerText+")";
			buf+="}";
			return buf;
		}

		#region public properties impelmentations
		/// <summary>Form attributes <see cref="System.Collections.Hashtable"/></summary>
		public Hashtable Attributes{
			get{return ae;}
		}

		/// <summary>Element type <see cref="FormElementType"/></summary>
		public FormElementType Type{
			get{return FormElementType.Option;}
		}

		/// <summary> Form's sub items <see cref="IFormElement"/> </summary>
		public IFormElement[] SubElements{
			get{return null;}
		}

		/// <summary><b>value</b> attribute for &lt;option&gt; tag </summary>
		public string DefaultValue{
			get{return defVal;}
		}
		/// <summary>Is form valid or not? </summary>
		public bool Valid{
			get{return valid;}
		}
		/// <summary>selected attribute </summary>
		public bool Selected 
		{
			get{return selected;}
		}
		/// <summary> Text between option's begin and end tags</summary>
		public string InnerText{
			get{return innerText;}
		}
		#endregion
	}
}
