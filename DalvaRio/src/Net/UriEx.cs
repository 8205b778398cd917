/*
 * Wraps Uri so that printing gives the absolute address and equality ignores any fragment.
 */
using System;

namespace DalvaRio.Net
{
	/// <summary>
	/// Summary description for UriEx.
	/// </summary>
	public class UriEx : Uri
	{
		public UriEx(Uri url):base(url.AbsoluteUri){}
		public UriEx(string uriString):base(uriString){}
		public UriEx(string uriString, bool dontEscape):base(uriString,dontEscape){}
		public UriEx(Uri baseUri, string relativeUri):base(baseUri,relativeUri){}
		public UriEx(Uri baseUri, string relativeUri, bool dontEscape):base(baseUri,relativeUri,dontEscape){}
		public override string ToString(){return base.AbsoluteUri;}
		public override int GetHashCode(){return base.GetHashCode();}
		public bool IsFolder{get{return AbsolutePath[AbsolutePath.Length-1]=='/';}}
		public override bool Equals(object obj)
		{
			if(!(obj is Uri))return false;
			Uri cl=(Uri)obj;
			int pos=cl.AbsoluteUri.IndexOf("#");
			string s1=pos==-1?cl.AbsoluteUri:cl.AbsoluteUri.Substring(0,pos);
			pos=this.AbsoluteUri.IndexOf("#");
			return s1.Equals(pos==-1?this.AbsoluteUri:this.AbsoluteUri.Substring(0,pos));
		}
	}
}
