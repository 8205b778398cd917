/*
 * Parses the HTML of one form into an attribute table plus child input, select and textarea
 * elements, and resolves the form's target address against the page it came from. Children are
 * gathered in three separate passes over the text, so SubItems holds all inputs first, then
 * selects, then textareas, not their document order.
 */
using System;
using System.Collections;
using DalvaRio.Core;

namespace DalvaRio.Net
{
	/// <summary>
	/// Summary description for FormElement.
	/// </summary>
	public class WebFormElement : FormElementBase, IFormElement
	{
		public ArrayList SubItems;
		public UriEx Action;
		public UriEx Origin;
		public WebFormElement(string HTMLContent,UriEx origin)
		{
			SubItems=new ArrayList();
			ae=new Hashtable();
			FillAttributes(HTMLContent);
			int _inputStart=0;
			// Each call writes the next search position into _inputStart; the loop stops once it
			// goes negative, and empty results add nothing.
			while(_inputStart>-1){
				string inp=StringUtil.GetBetween(HTMLContent,_inputStart,"<input",">","","",out _inputStart);
				if(inp!="")SubItems.Add(new InputElement(inp));
			} 
			_inputStart=0;
			while(_inputStart>-1){
				string inp=StringUtil.GetBetween(HTMLContent,_inputStart,"<select","/select>","","",out _inputStart);
				if(inp!="")SubItems.Add(new SelectElement(inp));
			}  
			_inputStart=0;
			while(_inputStart>-1){
				string inp=StringUtil.GetBetween(HTMLContent,_inputStart,"<textarea","/textarea>","","",out _inputStart);
				if(inp!="")SubItems.Add(new TextAreaElement(inp));
			}
			if(!ae.ContainsKey("action"))ae.Add("action","");
			Action=ae["action"].ToString()==""?origin:new UriEx(origin,ae["action"].ToString());
			// A missing or empty method attribute defaults to "get".
			if(!ae.ContainsKey("method"))ae.Add("method","get");
			if(ae["method"].ToString()=="")ae["method"]="get";
			Origin=origin;
		}

		public override string ToString()
		{
			string buf="WebFormElement {";
			foreach(string i in ae.Keys){
				buf+=i+"="+ae[i].ToString()+"; ";
			}
			buf=buf.TrimEnd(';',' ')+"}\n" ;
			foreach(IFormElement j in SubItems){
				buf+="\t"+j.ToString()+"\n";
			}
			return buf.TrimEnd('\n');
		}

		#region public properties impelmentations
		/// <summary>Form attributes <see cref="System.Collections.Hashtable"/></summary>
		public Hashtable Attributes{
			get{return ae;}
		}

		/// <summary>Element type <see cref="FormElementType"/></summary>
		public FormElementType Type{
			get{return FormElementType.Form;}
		}

		/// <summary> Form's sub items <see cref="IFormElement"/> </summary>
		public IFormElement[] SubElements{
			// Builds a new array on each call, so changing the returned array leaves SubItems
			// untouched.
			get{
				IFormElement[] Res=new IFormElement[SubItems.Count];
				for(int i=0;i<SubItems.Count;i++){Res[i]=(IFormElement)SubItems[i];}
				return Res;
			}
		}

		/// <summary><b>value</b> attribute for &lt;option&gt; tag  in select element</summary>
		public string DefaultValue{
			get{return string.Empty;}
		}

		/// <summary>Is form valid or not? </summary>
		public bool Valid{
			get{return true;}
		}
		/// <summary> For Form element it's always <b>false</b></summary>
		public bool Selected 
		{
			get{return false;}
		}

		#endregion
	}
}
