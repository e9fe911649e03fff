/*
 * Starts the WebHost example as a separate process serving one sample site on a free loopback
 * port, and tests it over HTTP. The fixture finds the solution root, launches the host (through
 * mono under Mono) and polls until the home page answers. xUnit shares that one process across the
 * tests of WebHostTests and disposes it afterwards. The tests check the emitted script tags and
 * scripts, the handler's answers per session id, and the print job bytes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Neodynamic.SDK.Web.Tests
{
	/// <summary>Runs examples/WebHost on a free 127.0.0.1 port with the 011 site, as a process.</summary>
	public sealed class WebHostFixture : IDisposable
	{
		readonly Process host;
		public readonly string BaseUrl;

		public WebHostFixture()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "All.sln"))) dir = Path.GetDirectoryName(dir);
			string site = Path.Combine(dir, "examples", "WebHost", "sites", "011");
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost.exe");
			// Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
			// the host can take it.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			BaseUrl = "http://127.0.0.1:" + port;
			// Under Mono the exe path becomes mono's first argument, ahead of the site and port.
			bool mono = Type.GetType("Mono.Runtime") != null;
			var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + site + "\" " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			host = Process.Start(psi);
			// Redirected output is read asynchronously and discarded, so the host cannot block on
			// a full pipe.
			host.OutputDataReceived += delegate { };
			host.ErrorDataReceived += delegate { };
			host.BeginOutputReadLine();
			host.BeginErrorReadLine();
			// Retries every 500 ms while the host is alive, up to 240 times (about two minutes);
			// once the filter fails the WebException escapes and the fixture fails.
			for (int i = 0; ; i++)
			{
				try { Get("/Default.aspx"); return; }
				catch (WebException) when (i < 240 && !host.HasExited) { Thread.Sleep(500); }
			}
		}

		public byte[] Get(string pathAndQuery)
		{
			// WebClient throws WebException on an error status, which both the startup loop and
			// the bad-request check rely on.
			using (var wc = new WebClient()) return wc.DownloadData(BaseUrl + pathAndQuery);
		}

		public string GetText(string pathAndQuery) { return Encoding.UTF8.GetString(Get(pathAndQuery)); }

		public void Dispose() { if (!host.HasExited) host.Kill(); host.Dispose(); }
	}

	public class WebHostTests : IClassFixture<WebHostFixture>
	{
		readonly WebHostFixture web;
		public WebHostTests(WebHostFixture web) { this.web = web; }

		[Fact]
		public void PageEmbedsScriptTagsThatTheHandlerTurnsIntoScripts()
		{
			string page = web.GetText("/Default.aspx");
			string handler = web.BaseUrl + "/WebClientPrint.ashx";

			// The detection tag carries the session id in 'd'; the print tag must repeat it after
			// the version and a number, followed by the job URL in Base64.
			Match detect = Regex.Match(page, "<script src=\"" + Regex.Escape(handler) + "\\?d=(\\w+)\" type=\"text/javascript\"></script>");
			Assert.True(detect.Success, page);
			string sid = detect.Groups[1].Value;
			string jobUrl64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(web.BaseUrl + "/PrintJob.ashx"));
			Match print = Regex.Match(page, "<script src=\"(" + Regex.Escape(handler) + "\\?v4\\.0\\.0\\.0&\\d+&sid=" + sid + "&u=" + Regex.Escape(jobUrl64) + ")\" type=\"text/javascript\"></script>");
			Assert.True(print.Success, page);

			// The detection script must ping and poll the handler with that same session id.
			string detectJs = web.GetText("/WebClientPrint.ashx?d=" + sid);
			Assert.Contains("('" + handler + "?sid=" + sid + "&wcppping'", detectJs);
			Assert.Contains("$.get('" + handler + "?sid=" + sid + "',", detectJs);

			string printJs = web.GetText(print.Groups[1].Value.Substring(web.BaseUrl.Length));
			Assert.Contains("setA('" + web.BaseUrl + "/PrintJob.ashx?clientPrint'+", printJs);
			Assert.Contains("setA('-getPrinters:" + handler + "?sid='+'" + sid + "')", printJs);
			Assert.Contains("$.get('" + handler + "?getPrintersInfo&sid='+'" + sid + "'", printJs);
			Assert.Contains("$.get('" + handler + "?getWcppVersion&sid='+'" + sid + "'", printJs);
			Assert.DoesNotContain("URL_", printJs);
			Assert.DoesNotContain("<<<-NEO", printJs);
		}

		[Fact]
		public void ClientProgramRequestsAreRoutedAndAnswered()
		{
			// A fresh 32-digit id keeps this session apart on the shared host.
			string sid = Guid.NewGuid().ToString("N");
			string h = "/WebClientPrint.ashx?";

			// What the client program reports is handed back to the page's polling script.
			web.Get(h + "sid=" + sid + "&printers=" + Uri.EscapeDataString("Zebra GK420|Office"));
			web.Get(h + "sid=" + sid + "&printersInfo=" + Uri.EscapeDataString("{\"p\":1}"));
			web.Get(h + "sid=" + sid + "&wcppping");
			web.Get(h + "sid=" + sid + "&wcppVer=4.0.1");
			// The '_' parameter does not change the answer, and a bare query with only the session
			// id returns the reported version.
			Assert.Equal("Zebra GK420|Office", web.GetText(h + "getPrinters&sid=" + sid + "&_=1"));
			Assert.Equal("{\"p\":1}", web.GetText(h + "getPrintersInfo&sid=" + sid));
			Assert.Equal("4.0.1", web.GetText(h + "getWcppVersion&sid=" + sid));
			Assert.Equal("4.0.1", web.GetText(h + "sid=" + sid + "&_=2"));
			Assert.Equal("", web.GetText(h + "getPrinters&sid=other"));

			// The print job fetch: the job URL with "clientPrint" and the page's print() parameters.
			byte[] job = web.Get("/PrintJob.ashx?clientPrint&printer=Zebra%20GK420");
			Assert.Equal(new byte[] { 0x63, 0x70, 0x6A, 0x02 }, Sub(job, 0, 4));
			int len = BitConverter.ToInt32(job, 4), end = BitConverter.ToInt32(job, 8);
			Assert.Equal("^XA^FO50,50^ADN,36,20^FDHello^FS^XZ", Encoding.ASCII.GetString(job, 12, len));
			// The 'printer' query value comes back as the printer name in the job's printer data.
			Assert.Equal("\u0001Zebra GK420|0|def|def", Encoding.UTF8.GetString(job, 12 + len, end - len));

			byte[] group = web.Get("/PrintJob.ashx?clientPrint&group=1");
			Assert.Equal(new byte[] { 0x63, 0x70, 0x6A, 0x67, 0x02 }, Sub(group, 0, 5));
			Assert.Equal(2, BitConverter.ToInt32(group, 5));

			// A job request with no query is answered 400 Bad Request.
			var ex = Assert.Throws<WebException>(() => web.Get("/PrintJob.ashx"));
			Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)ex.Response).StatusCode);
		}

		internal static byte[] Sub(byte[] b, int start, int count)
		{
			byte[] r = new byte[count];
			Buffer.BlockCopy(b, start, r, 0, count);
			return r;
		}
	}
}
