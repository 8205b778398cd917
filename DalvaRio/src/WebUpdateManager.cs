using System;
using System.IO;
using System.Net;
using System.Globalization;
using DalvaRio.Net;

namespace DalvaRio
{
	/// <summary>
	/// Asks the vendor's site for the latest version of a product.
	/// </summary>
	public class WebUpdateManager
	{
		public const string URL = "http://www.crawler-vendor.example/webupdate.php?key=";
		private string key;
		private float version;
		/// <summary>Latest version, known after check.</summary>
		public float lv = 0;

		public WebUpdateManager(string key, float version)
		{
			this.key = key;
			this.version = version;
		}

		/// <summary>
		/// -1 when the site can't be reached, -2 when its reply is not a version, 0 when that
		/// version is not newer than ours, 1 when it is.
		/// </summary>
		public int check()
		{
			string reply;
			try
			{
				HttpWebRequest req = WebUtil.GetWebRequest(new UriEx(URL + key), "", "", null, false, "");
				// The program's proxy when set, else the process's default one.
				if(WebPage.UseProxy)req.Proxy = new WebProxy(WebPage.Proxy);
				HttpWebResponse res = (HttpWebResponse)req.GetResponse();
				StreamReader sr = new StreamReader(res.GetResponseStream());
				reply = sr.ReadToEnd().Trim();
				sr.Close();
				res.Close();
			}
			catch
			{
				return -1;
			}
			if(!float.TryParse(reply, NumberStyles.Float, CultureInfo.InvariantCulture, out lv))return -2;
			return (lv > version) ? 1 : 0;
		}
	}
}
