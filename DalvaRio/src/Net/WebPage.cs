using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using DalvaRio.Net.HtmlParser;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using DalvaRio.Core;

namespace DalvaRio.Net
{
	/// <summary>
	/// Web page &amp; website in one =)
	/// </summary>
	public class WebPage : IComparable
	{
		/// <summary>Web proxy to use </summary>
		public static string Proxy="";

		/// <summary>Enable proxy usage </summary>
		public static bool UseProxy=false;

		/// <summary>User-Agent to use</summary>
		public string UserAgent;

		/// <summary>
		/// When true, GetDomain cuts at the last '/', so only links in the same directory count as
		/// the same site.
		/// </summary>
		private bool StayInSameDir=false;

		/// <summary> Robot index or not? </summary>
		public bool RobotIndex=true;

		/// <summary> Robot follow or not? </summary>
		public bool RobotFollow=true;

		/// <summary>Response content type </summary>
		public string ContentType="";
		/// <summary>HTML &lt;meta&gt; tags of the page</summary>
		internal System.Collections.ArrayList metas;

		private System.Collections.ArrayList linkedBy;

		private System.Collections.ArrayList links;
		/// <summary>
		/// Returns no proxy unless UseProxy is set and Proxy is neither empty nor a bare ":".
		/// </summary>
		public static IWebProxy GetWebProxy()
		{
			if(Proxy!="" && Proxy!=":" && UseProxy){
				return new System.Net.WebProxy(Proxy);
			}else
				return System.Net.GlobalProxySelection.GetEmptyWebProxy();
		}

		#region public Properties
		/// <summary>WebPage HTML &lt;meta&gt; tags</summary>
		public ArrayList Metas{get{return metas;}set{metas=value;}}

		/// <summary> Returns web pages list that links to this page </summary>
		public ArrayList LinkedBy{get{return linkedBy;}}

		/// <summary> Returns web pages list that links to this page (as property for databinging)</summary>
		public string[] LinkedByStr{get{
			string[] res=new string[linkedBy.Count];
			for(int i=0;i<linkedBy.Count;i++)res[i]=((Uri)linkedBy[i]).AbsolutePath;
			return res;
		}}

		/// <summary>Web page address</summary>
		public UriEx Url{get{return _url;}}
		
		private UriEx _url = null;
		private UriEx _furl=null;
		/// <summary>Web page address after redirects</summary>
		public UriEx FinalUrl{get{return _furl;}}

		/// <summary>Web page outgoing links</summary>
		public ArrayList Links{get{return links;}}	

		private float density=0; 
		/// <summary>How much content remains after removing HTML tags </summary>
		public float Density{get{return density;}}

		private string parsedContent="";
		/// <summary>Content after HTML tags removing </summary>
		public string ParsedContent{get{return parsedContent;}
			set{
				parsedContent=value;
				// Density is plain-text length over raw content length. For example, 300 chars of
				// text out of 1200 gives 0.25. Content must be non-empty.
				density=((float)parsedContent.Length)/((float)this.Content.Length);
			}
		} 
	
		internal bool error=false;
		/// <summary>Validation error during web request </summary>
		public bool Error{get{return error;}}

		private string content="";
		/// <summary>Web page content</summary>
		public string Content{get{return content;}}

		internal bool visited=false;
		/// <summary>has this page been visited or not </summary>
		public bool Visited{get{return visited;}}

		internal string title="";
		/// <summary>HTML &lt;title&gt; element</summary>
		public string Title{get{return title;}set{title=value;}}

		private string[] headers=null;
		/// <summary> Http response headers </summary>
		public string[] Headers{get{return headers;}}

		internal int pageRank=-1;
		/// <summary>WebPage PageRank</summary>
		public int PageRank{get{return pageRank;}}
		#endregion

		public WebPage(UriEx url,bool stayInSameDir,string userAgent)
		{
			this.StayInSameDir=stayInSameDir;
			_url=url;
			linkedBy=new ArrayList();
			metas=new ArrayList();
			headers=new string[]{};
			this.UserAgent=userAgent;
		}
		/// <summary>
		/// Throws WebPageException for content types not listed. The cookies reference is replaced
		/// by a new container that holds only this response's cookies.
		/// </summary>
		public void Visit(string referer,ref CookieContainer cookies)
		{
			links=new ArrayList();
			HttpWebRequest request=GetWebRequest(this.Url,referer,UserAgent);
			request.CookieContainer=cookies;
			// Timeout of 3000 ms.
			request.Timeout=3*1000;
			HttpWebResponse response;
            response = (HttpWebResponse)request.GetResponse();
            headers = new string[response.Headers.Count];
            for(int i=0;i<headers.Length;i++){
				headers[i]=response.Headers.Keys[i]+"="+response.Headers[response.Headers.Keys[i]];
				if(response.Headers.Keys[i]=="Content-Type"){
					this.ContentType=(response.Headers[response.Headers.Keys[i]]);
				}
			}   
			// Drops parameters such as "; charset=utf-8", so only the media type is compared.
			string[] ct=this.ContentType.Split(';');
			this.ContentType=ct[0];
			switch(this.ContentType.ToLower()){
				case "text/html":
				case "text/plain":
				case "application/pdf":
				case "application/x-pdf":
				case "application/msword":
				case "application/postscript":
				case "application/rtf":
				case "text/enriched":
				case "text/richtext":
				case "application/mspowerpoint":
				case "application/vnd.ms-powerpoint":
				case "application/ms-powerpoint":
				case "application/vnd.ms-excel":
				case "application/x-msexcel":
				case "application/ms-excel":
				// Do nothing 
				break;	
				default:
					response.Close();
					throw new WebPageException();
			}
			// Gzip and deflate are unpacked here. Text is decoded with the system default encoding,
			// not the declared charset.
			if(response.ContentEncoding.ToLower().IndexOf("gzip")!=-1){
				StreamReader sr=new StreamReader(new GZipInputStream(response.GetResponseStream()),System.Text.Encoding.Default);
				content=sr.ReadToEnd();
				sr.Close();
			}else if(response.ContentEncoding.ToLower().IndexOf("deflate")!=-1){
				StreamReader sr=new StreamReader(new InflaterInputStream(response.GetResponseStream()),System.Text.Encoding.Default);
				content=sr.ReadToEnd();
				sr.Close();
			}else{
				StreamReader sr=new StreamReader(response.GetResponseStream(),System.Text.Encoding.Default);
				content=sr.ReadToEnd();
				sr.Close();
			}
			_furl=new UriEx(response.ResponseUri);
            cookies = new CookieContainer();
			cookies.Add(response.Cookies);
            
			response.Close();
			// Only HTML is parsed. Plain text keeps its content, and the other accepted document
			// types keep an empty string.
			if(this.ContentType.ToLower()=="text/html"){
				HtmlParserResult hpr=HtmlParser.HtmlParser.Parse(content);
				parsedContent=hpr.ParsedContent;
				metas=hpr.Metas;
				title=hpr.Title; 
				RobotFollow=hpr.RobotFollow;
				RobotIndex=hpr.RobotIndex;
                density = ((float)parsedContent.Length) / ((float)content.Length);
                // Links are gathered only when the page's robot rules allow following.
                if(hpr.RobotFollow){
					links=GetDomainLinks(request,response);
				}
			}else if(this.ContentType.ToLower()=="text/plain"){
				//Nothing to do here
			}else{
				content="";
			}	
		}

		/// <summary>Get host://domain style string  </summary>
		public static string GetDomain(UriEx r, bool StayInSameDirectory)
		{
			string s=r.AbsoluteUri.Replace(r.Scheme+"://","");
			int pos=(StayInSameDirectory)?s.LastIndexOf("/"):s.IndexOf("/");
			s=s.Substring(0,pos);
			return s;
		}

		/// <summary>Return web page extension for filte calculation </summary>
		public static string GetExt(string url)
		{
			// The query is dropped first. A path ending in '/' or a last segment without '.' gives
			// "", and "/x/Doc.PDF?q" gives ".pdf".
			if(url.IndexOf("?")!=-1)url=url.Substring(0,url.IndexOf("?"));
			if(url.LastIndexOf("/")==url.Length-1)return "";
			int slash=url.LastIndexOf("/")==-1?0:url.LastIndexOf("/");
			string s=url.Substring(slash+1);
			if(s.LastIndexOf(".")==-1){
				return "";
			}
			return s.Substring(s.LastIndexOf(".")).ToLower();
		}

		private ArrayList GetDomainLinks(HttpWebRequest req,HttpWebResponse res)
		{
			string dmn=GetDomain(_url,StayInSameDir);
			string hrf_t="href\\s*=\\s*[\"'](.*?)[\"']";
            Regex rx=new Regex(hrf_t,RegexOptions.Singleline|RegexOptions.IgnoreCase);
			ArrayList links=new ArrayList();

			foreach(Match m in rx.Matches(this.Content)){
				try{
				// The regex group holds the address between the quotes. Fragments are removed before
				// resolving against the final response URI, kept in _furl as the response is closed.
				string s0=m.Groups[1].Value;
				if(s0.IndexOf("#")>-1)s0=s0.Substring(0,s0.IndexOf("#"));
				UriEx crl=CorrectUrl(new UriEx(_furl,s0,true));
				if(!ValidateUrl(ref crl))continue;
				// A link is kept only if it is on the same site or directory as this page and not
				// already listed. Any URL that fails to parse is skipped by the catch.
				if(GetDomain(crl,StayInSameDir)==dmn && !links.Contains(crl))links.Add(crl);
				}catch(Exception){
				
				}
			}
			return links;
		}

		private bool ValidateUrl(ref UriEx url)
		{
			// Only http URLs pass, and anything containing '@', "mailto:" or "javascript:" is
			// refused.
			if(url.Scheme!="http")return false;
			if(url.AbsoluteUri.IndexOf("@")!=-1 || url.AbsoluteUri.IndexOf("mailto:")!=-1 || url.AbsoluteUri.IndexOf("javascript:")!=-1)return false;
			return true;
		}
		public static HttpWebRequest GetWebRequest(UriEx url,string referer,string userAgent)
		{
			return WebUtil.GetWebRequest(url,referer,userAgent,null,false,"gzip, deflate");
		}

		public override bool Equals(object obj)
		{
			if(!(obj is WebPage))return false;
			// Pages are compared by reference to the same Url object, not by address.
			return object.ReferenceEquals(((WebPage)obj).Url,this.Url);
		}

		public static UriEx CorrectUrl(UriEx url)
		{
			return url;
		}
		public static string GetPageFromUrl(UriEx url)
		{
			int i=url.AbsolutePath.LastIndexOf("/");
			return url.AbsolutePath.Substring(i+1);
		}
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}
		public override string ToString()
		{
			return Url.AbsoluteUri;
		}
		public  int CompareTo(object obj)
		{
			// Ordering uses the absolute URI strings.
			return this.ToString().CompareTo(obj.ToString());
		}
	}
	public class WebPageException : System.Exception
	{
		public WebPageException():base(){}
	}
}
