// Example web host for the web parts: serves one site folder on 127.0.0.1 through System.Web's
// own hosting API (it does the part of IIS/xsp and no more). Usage: mono WebHost.exe <siteDir> <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
	static class Program
	{
		/// <summary>
		/// Expects args[0] to be the site folder and args[1] the port, and throws before listening
		/// if either is missing or the port is not a number. Requests are served one at a time,
		/// each one finished before the next GetContext.
		/// </summary>
		static void Main(string[] args)
		{
			string site = Path.GetFullPath(args[0]);
			int port = int.Parse(args[1]);
			// CreateApplicationHost makes a new application domain rooted at the site folder under
			// virtual path "/". The AppHost it returns is a proxy, so each Process call and its
			// Reply cross domains; that is why AppHost derives from MarshalByRefObject and Reply
			// is serializable.
			var host = (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), "/", site);
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Serving " + site + " on http://127.0.0.1:" + port + "/");
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				try
				{
					var req = ctx.Request;
					var headers = new List<string[]>();
					// Each header becomes a {name, value} pair, the shape Worker later hands to
					// HttpRuntime as its unknown headers.
					foreach (string name in req.Headers) headers.Add(new[] { name, req.Headers[name] });
					byte[] body = new byte[0];
					if (req.HasEntityBody) using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
					// Url.Query keeps its leading "?", which the worker request takes without, so
					// "?a=1" becomes "a=1".
					string query = req.Url.Query.Length > 0 ? req.Url.Query.Substring(1) : "";
					// The path goes in without its leading slash, so "/Default.aspx" becomes the
					// page "Default.aspx".
					Reply reply = host.Process(port, req.HttpMethod, req.Url.AbsolutePath.TrimStart('/'), query, headers.ToArray(), body);
					ctx.Response.StatusCode = reply.Status;
					// HttpListener takes Content-Type through its own property and works out
					// length and chunking itself, so those two headers from the runtime are not
					// copied across.
					foreach (string[] h in reply.Headers)
						if (h[0] == "Content-Type") ctx.Response.ContentType = h[1];
						else if (h[0] != "Content-Length" && h[0] != "Transfer-Encoding") ctx.Response.Headers.Add(h[0], h[1]);
					ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
				}
				catch (Exception ex) { Console.Error.WriteLine(ex); ctx.Response.StatusCode = 500; }
				// Close sends the response on both the success and the failure path.
				ctx.Response.Close();
			}
		}
	}

	[Serializable]
	public class Reply
	{
		public int Status = 200;
		public List<string[]> Headers = new List<string[]>();
		public byte[] Body;
	}

	/// <summary>Lives in the site's application domain and runs each request through HttpRuntime.</summary>
	public class AppHost : MarshalByRefObject
	{
		/// <summary>
		/// A null lifetime service gives the remoting object an unlimited lease, so the proxy held
		/// by Main stays usable however long the host waits between requests.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }

		public Reply Process(int port, string verb, string page, string query, string[][] headers, byte[] body)
		{
			var wr = new Worker(port, verb, page, query, headers, body);
			HttpRuntime.ProcessRequest(wr);
			// ProcessRequest may finish the request on another thread. Waiting for EndOfRequest
			// makes sure all the output is in Output before its bytes are copied.
			wr.Done.WaitOne();
			wr.Reply.Body = wr.Output.ToArray();
			return wr.Reply;
		}
	}

	/// <summary>A SimpleWorkerRequest that takes the request's verb, headers and body and keeps the response as bytes.</summary>
	class Worker : SimpleWorkerRequest
	{
		readonly int port;
		readonly string verb;
		readonly string[][] headers;
		readonly byte[] body;
		internal readonly Reply Reply = new Reply();
		internal readonly MemoryStream Output = new MemoryStream();
		internal readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

		public Worker(int port, string verb, string page, string query, string[][] headers, byte[] body) : base(page, query, TextWriter.Null)
		{
			this.port = port; this.verb = verb; this.headers = headers; this.body = body;
		}

		public override string GetHttpVerbName() { return verb; }
		public override string GetLocalAddress() { return "127.0.0.1"; }
		public override string GetServerName() { return "127.0.0.1"; }
		public override int GetLocalPort() { return port; }
		public override string GetRemoteAddress() { return "127.0.0.1"; }
		/// <summary>
		/// Known headers are looked up by their standard name among the same pairs, so a header is
		/// found whichever way the runtime asks for it.
		/// </summary>
		public override string GetKnownRequestHeader(int index) { return GetUnknownRequestHeader(GetKnownRequestHeaderName(index)); }
		public override string GetUnknownRequestHeader(string name)
		{
			// Names are compared without regard to case, the first match wins, and a missing
			// header gives null.
			foreach (string[] h in headers) if (string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)) return h[1];
			return null;
		}
		public override string[][] GetUnknownRequestHeaders() { return headers; }
		public override byte[] GetPreloadedEntityBody() { return body; }
		/// <summary>
		/// Main has already read the whole body, so the runtime never asks to read more from the
		/// client.
		/// </summary>
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		/// <summary>
		/// Only the status code is kept; the description is dropped.
		/// </summary>
		public override void SendStatus(int statusCode, string statusDescription) { Reply.Status = statusCode; }
		public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
		public override void SendUnknownResponseHeader(string name, string value) { Reply.Headers.Add(new[] { name, value }); }
		public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (var f = File.OpenRead(filename))
			{
				f.Seek(offset, SeekOrigin.Begin);
				// A negative length means the rest of the file after offset. For example, a
				// 1000-byte file sent from offset 200 with length -1 gives an 800-byte buffer.
				byte[] buf = new byte[length < 0 ? f.Length - offset : length];
				// One Read is made, and only the n bytes it returned are written.
				int n = f.Read(buf, 0, buf.Length);
				Output.Write(buf, 0, n);
			}
		}
		/// <summary>
		/// Setting the event releases the wait in AppHost.Process.
		/// </summary>
		public override void EndOfRequest() { Done.Set(); }
	}
}
