using System;
using System.Collections;
using DalvaRio.Core;

namespace DalvaRio.Net
{
	/// <summary>
	/// Summary description for SelectElement.
	/// </summary>
	public class SelectElement :FormElementBase, IFormElement
	{
		private string defVal="";
		private bool valid=true;
		private ArrayList SubItems;
		/// <summary>
		/// The select is valid only with a non-empty name attribute. Each "&lt;option ...
		/// /option&gt;" span becomes one OptionElement, in document order.
		/// </summary>
		public SelectElement(string HtmlStatement){
			ae=new Hashtable();
			FillAttributes(HtmlStatement);
			SubItems=new ArrayList();
			valid=ae.ContainsKey("name") && ae["name"].ToString()!="";
			int end=0;
			// The loop ends when GetBetween sets end to -1; empty results are skipped, not added.
			while(end>-1){
				string ol=StringUtil.GetBetween(HtmlStatement,end,"<option","/option>","","",out end);
				if(ol!=""){
					SubItems.Add(new OptionElement(ol));
				}
			}
		}
		public override string ToString()
		{
			string buf="SelectElement {";
			foreach(string i in ae.Keys){
				buf+=i+"="+ae[i].ToString()+"; ";
			}
			buf=buf.TrimEnd(';',' ');
			buf+="}\n";
			foreach(IFormElement j in SubItems){
				buf+="\t"+j.ToString()+"\n";
			}
			return buf;
		}

		#region public properties impelmentations
		/// <summary>Form attributes <see cref="System.Collections.Hashtable"/></summary>
		public Hashtable Attributes{
			get{return ae;}
		}

		/// <summary>Element type <see cref="FormElementType"/></summary>
		public FormElementType Type{
			get{return FormElementType.Select;}
		}

		/// <summary> Form's sub items <see cref="IFormElement"/> </summary>
		public IFormElement[] SubElements{
			// Returns a new array each time, so callers cannot change SubItems through it.
			get{
				IFormElement[] Res=new IFormElement[SubItems.Count];
				for(int i=0;i<Res.Length;i++){Res[i]=(IFormElement)SubItems[i];}
				return Res;
			}
		}

		/// <summary><b>value</b> attribute for &lt;option&gt; tag  in select element</summary>
		public string DefaultValue{
			get{return defVal;}
		}

		/// <summary>Is form valid or not? </summary>
		public bool Valid{
			get{return valid;}
		}
		/// <summary>For Select elements it's always false </summary>
		public bool Selected 
		{
			get{return false;}
		}
		#endregion
	}
}
