/*
 * Builds HTTP requests that accept any content type and carry the given referer, agent, keep-alive
 * and cookie container; Accept-Encoding is added unless acceptEncoding is the empty string.
 */
using System.Net;

namespace DalvaRio.Net
{
	/// <summary>
	/// Summary description for WebUtil.
	/// </summary>
	public class WebUtil
	{
		private WebUtil()
		{

		}
		public static HttpWebRequest GetWebRequest(UriEx url,string referer,string userAgent,CookieContainer cookies,bool keepAlive,string acceptEncoding)
		{
			HttpWebRequest req=(HttpWebRequest)WebRequest.Create(url);
			req.Accept="*/*";
			req.Referer=referer;
			req.UserAgent=userAgent;
			req.KeepAlive=keepAlive;
			if(acceptEncoding!=string.Empty)req.Headers.Add("Accept-Encoding",acceptEncoding);
			req.CookieContainer=cookies;
			return req;
		}
	}
}
