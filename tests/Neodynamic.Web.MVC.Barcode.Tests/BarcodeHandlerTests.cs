using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Neodynamic.Web.MVC.Barcode.Tests
{
	public class BarcodeHandlerTests
	{
		/// <summary>
		/// As a web app runs it: examples/WebHost serves sites/019 on 127.0.0.1 and
		/// Barcode.ashx hands the query to BarcodeProfessional. Here the library stops in its own
		/// constructor, whose default settings come from the hidden string table (README.md), so
		/// the answer is the NotSupportedException naming that table; any other answer means the
		/// handler, the site's bin or the library no longer join up.
		/// </summary>
		[Fact]
		public void HandlerReachesTheLibraryWhichStopsAtItsHiddenStringTable()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "All.sln"))) dir = Path.GetDirectoryName(dir);
			string site = Path.Combine(dir, "examples", "WebHost", "sites", "019");
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost.exe");
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			bool mono = Type.GetType("Mono.Runtime") != null;
			var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + site + "\" " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (Process host = Process.Start(psi))
			{
				host.OutputDataReceived += delegate { };
				host.ErrorDataReceived += delegate { };
				host.BeginOutputReadLine();
				host.BeginErrorReadLine();
				try
				{
					string url = "http://127.0.0.1:" + port + "/Barcode.ashx?code=ABC123&symbology=Code128";
					for (int i = 0; ; i++)
					{
						try
						{
							using (var wc = new WebClient()) wc.DownloadData(url);
							Assert.True(false, "the handler answered with an image");
						}
						catch (WebException e) when (e.Response != null)
						{
							var response = (HttpWebResponse)e.Response;
							string body = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
							Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
							Assert.Contains("NotSupportedException", body);
							Assert.Contains("Hidden string table &#39;EmbeddedResourceStrings&#39; (part 019)", body);
							Assert.Contains("BarcodeOptions..ctor", body);
							return;
						}
						catch (WebException) when (i < 240 && !host.HasExited) { Thread.Sleep(500); }
					}
				}
				finally
				{
					if (!host.HasExited) host.Kill();
				}
			}
		}
	}
}
