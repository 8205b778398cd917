using System;
using System.Collections;

namespace DalvaRio.Net
{
	/// <summary>
	/// Implement FormElementType
	/// </summary>
	public enum FormElementType{
		///<summary>&lt;input&gt; element</summary>
		Input,
		///<summary>&lt;select&gt; element</summary>
		Select,
		///<summary>&lt;textarea&gt; element</summary>
		TextArea,
		///<summary>&lt;option&gt; element</summary>
		Option,
		///<summary>&lt;form&gt; element</summary>
		Form,
		///<summary>&lt;meta&gt; element</summary>
		Meta
	}
	/// <summary>
	/// Generic class for HTML &lt;&gt; tag
	/// </summary>
	public interface IFormElement
	{
		/// <summary>Form attributes <see cref="System.Collections.Hashtable"/></summary>
		Hashtable Attributes{get;}
		/// <summary>Element type <see cref="FormElementType"/></summary>
		FormElementType Type{get;}
		/// <summary> Form's sub items <see cref="IFormElement"/> </summary>
		IFormElement[] SubElements{get;}
		/// <summary><b>value</b> attribute for &lt;option&gt; tag in select element</summary>
		string DefaultValue{get;}
		/// <summary>Is form valid or not? </summary>
		bool Valid{get;}
		/// <summary>selected attribute true or false </summary>
		bool Selected{get;}
	}
}
