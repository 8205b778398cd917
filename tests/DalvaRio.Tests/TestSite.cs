using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DalvaRio.Tests
{
	/// <summary>
	/// A small web site served on 127.0.0.1 inside the test: path to content type and body;
	/// paths ending in ".gz.html" are sent gzip-encoded, unknown paths get 404. With Answer set
	/// it acts as a proxy for any host instead: Answer maps the requested address to the reply's
	/// text, or to null for a 502.
	/// </summary>
	public sealed class TestSite : IDisposable
	{
		public readonly Dictionary<string, string[]> Pages = new Dictionary<string, string[]>();
		public readonly List<string> Requests = new List<string>();
		public readonly string Root;
		public Func<string, string> Answer;
		private readonly HttpListener listener = new HttpListener();

		public TestSite(bool anyHost = false)
		{
			var tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
			tcp.Stop();
			Root = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(anyHost ? "http://*:" + port + "/" : Root);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public TestSite Add(string path, string body, string type = "text/html")
		{
			Pages[path] = new[] { type, body };
			return this;
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch { return; }
				lock (Requests) Requests.Add(ctx.Request.RawUrl);
				Respond(ctx);
			}
		}

		private void Respond(HttpListenerContext ctx)
		{
			if (Answer != null)
			{
				string text = Answer(ctx.Request.RawUrl);
				if (text == null) ctx.Response.StatusCode = 502;
				else { byte[] b = Encoding.ASCII.GetBytes(text); ctx.Response.OutputStream.Write(b, 0, b.Length); }
				ctx.Response.Close();
				return;
			}
			string[] page;
			if (!Pages.TryGetValue(ctx.Request.Url.AbsolutePath, out page))
			{
				ctx.Response.StatusCode = 404;
				ctx.Response.Close();
				return;
			}
			byte[] body = Encoding.Default.GetBytes(page[1]);
			if (ctx.Request.Url.AbsolutePath.EndsWith(".gz.html"))
			{
				var ms = new MemoryStream();
				using (var gz = new GZipStream(ms, CompressionMode.Compress, true)) gz.Write(body, 0, body.Length);
				body = ms.ToArray();
				ctx.Response.AddHeader("Content-Encoding", "gzip");
			}
			ctx.Response.ContentType = page[0];
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		public void Dispose()
		{
			try { listener.Stop(); listener.Close(); } catch { }
		}
	}
}
