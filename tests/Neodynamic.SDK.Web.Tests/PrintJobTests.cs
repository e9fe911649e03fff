/*
 * Builds client print jobs and a job group, calls GetContent and checks the bytes by offset. A
 * single job is a fixed header, then two Int32 values (the job data length, then the printer data
 * end, both counted from byte 12), then the job data, the printer data and a licence trailer. The
 * printer data opens with one type character.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace Neodynamic.SDK.Web.Tests
{
	public class PrintJobTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test starts under the invariant
		/// culture.
		/// </summary>
		public PrintJobTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		static string Text(byte[] b, int start, int count) { return Encoding.UTF8.GetString(b, start, count); }

		/// <summary>
		/// The trailer is two groups of eight lowercase hex digits joined by '|', and the anchors
		/// make it run to the buffer's end.
		/// </summary>
		static void AssertTrialLicence(byte[] b, int start)
		{
			Assert.Matches("^[0-9a-f]{8}\\|[0-9a-f]{8}$", Text(b, start, b.Length - start));
		}

		[Fact]
		public void JobWithFileGroupIsZippedWithPrinterSettings()
		{
			var pdf = new PrintFilePDF(Encoding.ASCII.GetBytes("%PDF-1.4 x"), "doc.pdf", 2) { PrintAsGrayscale = true, PagesRange = "1-2", PrintRotation = PrintRotation.Rot90 };
			var txt = new PrintFileTXT(new byte[0], "notes.txt") { TextContent = "Hello", FontBold = true, TextAlignment = TextAlignment.Center };
			var raw = new PrintFile(Encoding.ASCII.GetBytes("^XA^XZ"), "label.zpl");
			var cpj = new ClientPrintJob { ClientPrinter = new SerialPortPrinter("COM2", 19200, SerialPortParity.Even, SerialPortStopBits.Two, 7, SerialPortHandshake.RequestToSend) };
			cpj.PrintFileGroup.Add(pdf);
			cpj.PrintFileGroup.Add(txt);
			cpj.PrintFileGroup.Add(raw);

			byte[] b = cpj.GetContent();

			Assert.Equal(new byte[] { 0x63, 0x70, 0x6A, 0x02 }, WebHostTests.Sub(b, 0, 4));
			int len = BitConverter.ToInt32(b, 4), end = BitConverter.ToInt32(b, 8);
			Assert.Equal("wcpPFG:", Text(b, 12, 7));
			Assert.Equal("\u0003COM2|19200|7|2|2|2", Text(b, 12 + len, end - len));
			AssertTrialLicence(b, 12 + end);

			// File group data is 'wcpPFG:' followed by a zip, so the archive starts at 12 + 7 = 19
			// and is len - 7 bytes long.
			using (var zip = new ZipArchive(new MemoryStream(b, 19, len - 7)))
			{
				Assert.Equal(3, zip.Entries.Count);
				// The copy count 2 is written into the name as 'PFC=2', PDF and text files gain a
				// 'w' extension, and a settings line and a newline come before the content.
				Assert.Equal("1|0|1-2|0|1\n%PDF-1.4 x", Entry(zip, "docPFC=2.wpdf"));
				Assert.Equal("0|1|Arial|10|1|0|0|0|#000000|0.5|0.5|0.5|0.5\nHello", Entry(zip, "notes.wtxt"));
				Assert.Equal("^XA^XZ", Entry(zip, "label.zpl"));
			}
		}

		static string Entry(ZipArchive zip, string name)
		{
			ZipArchiveEntry e = zip.GetEntry(name);
			Assert.NotNull(e);
			using (var r = new StreamReader(e.Open())) return r.ReadToEnd();
		}

		[Fact]
		public void JobGroupHoldsEachJobWithItsPrinter()
		{
			var commands = new ClientPrintJob { PrinterCommands = "^XA0x41^XZ", FormatHexValues = true, PrinterCommandsCopies = 3, ClientPrinter = new NetworkPrinter(IPAddress.Loopback, 9100) };
			var file = new ClientPrintJob { PrintFile = new PrintFile(Encoding.ASCII.GetBytes("^XA^XZ"), "label.zpl", 2), ClientPrinter = new DefaultPrinter() };
			var group = new ClientPrintJobGroup();
			group.Add(commands);
			group.Add(file);

			byte[] b = group.GetContent();

			Assert.Equal(new byte[] { 0x63, 0x70, 0x6A, 0x67, 0x02 }, WebHostTests.Sub(b, 0, 5));
			Assert.Equal(2, BitConverter.ToInt32(b, 5));
			// After the header and the job count come one end offset per job, counted from byte
			// 17; each job then starts with an Int32 job data length.
			int end1 = BitConverter.ToInt32(b, 9), end2 = BitConverter.ToInt32(b, 13), start = 17;

			int n1 = BitConverter.ToInt32(b, start);
			// Copies become a 'PCC=3|' prefix, and FormatHexValues writes '0x41' as 'A'.
			Assert.Equal("PCC=3|^XAA^XZ", Text(b, start + 4, n1));
			Assert.Equal("\u0004|127.0.0.1|9100", Text(b, start + 4 + n1, end1 - 4 - n1));

			int n2 = BitConverter.ToInt32(b, start + end1);
			Assert.Equal("wcpPF:labelPFC=2.zpl|^XA^XZ", Text(b, start + end1 + 4, n2));
			Assert.Equal(end2, end1 + 4 + n2 + 1);
			Assert.Equal(0, b[start + end2 - 1]);
			AssertTrialLicence(b, start + end2);
		}

		[Fact]
		public void TextFileSettingsKeepDotDecimalsUnderACommaCulture()
		{
			var cpj = new ClientPrintJob { PrintFile = new PrintFileTXT(new byte[0], "notes.txt") { TextContent = "Hello", FontSizeInPoints = 10.5 }, ClientPrinter = new DefaultPrinter() };
			// Under de-DE, 10.5 would format as '10,5'; the expected text keeps the dot.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			byte[] b = cpj.GetContent();
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			int len = BitConverter.ToInt32(b, 4);
			Assert.Equal("wcpPF:notes.wtxt|0|0|Arial|10.5|0|0|0|0|#000000|0.5|0.5|0.5|0.5\nHello", Text(b, 12, len));
		}

		[Fact]
		public void WindowsDriverPrinterIsSentAsInstalledPrinter()
		{
#pragma warning disable 618
			// WindowsDriverPrinter is obsolete (warning 618); its printer data has the same type
			// character 1 as the job fetched in WebHostTests.
			var cpj = new ClientPrintJob { PrinterCommands = "^XA^XZ", ClientPrinter = new WindowsDriverPrinter("Zebra") };
#pragma warning restore 618
			byte[] b = cpj.GetContent();
			int len = BitConverter.ToInt32(b, 4), end = BitConverter.ToInt32(b, 8);
			Assert.Equal("\u0001Zebra|0|def|def", Text(b, 12 + len, end - len));
		}
	}
}
