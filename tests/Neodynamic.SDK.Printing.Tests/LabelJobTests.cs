/*
 * Builds labels in code and checks that XML templates, RFID converters and web print job strings
 * read back what they write. It sends raw commands and a two-way exchange to a TCP listener on the
 * loopback address that stands in for a network printer, and fakes lpstat with a shell script put
 * first on PATH. It also turns JSON, CSV and XML text into tables. Receive and NetworkPrinter work
 * as a pair for the printer tests, as ScriptDir and WithPath do for the lpstat test. BuildLabel
 * gives several tests the same eight-item label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Neodynamic.SDK.Printing;
using Xunit;

// One test per job of the label library that runs here, and the rules those jobs rest on.
// A printer is a TCP listener on 127.0.0.1; the CUPS commands are scripts on PATH.
public class LabelJobTests
{
    /// <summary>
    /// Adds one item of each of eight types, in the order the round trip test expects back. The
    /// text holds '&lt;', '&amp;' and double quotes, so the XML writer must escape them and the
    /// reader must restore them. The four border sides differ, so reading one side back shows the
    /// sides were not mixed up.
    /// </summary>
    private static ThermalLabel BuildLabel()
    {
        ThermalLabel label = new ThermalLabel(UnitType.Inch, 4, 3) { GapLength = 0.12, LabelsPerRow = 2 };
        label.Items.Add(new TextItem(0.2, 0.2, 3.6, 0.5, "Batch <7> & \"A\"") { Font = new Font("NativePrinterFont0", 24) { Bold = true }, TextAlignment = TextAlignment.Center, CounterStep = 1, DataField = "name" });
        label.Items.Add(new BarcodeItem(0.2, 0.8, 3.6, 1.2, BarcodeSymbology.QRCode, "ABC-12345") { BarHeight = 0.75, QRCodeErrorCorrectionLevel = QRCodeErrorCorrectionLevel.H, BorderThickness = new FrameThickness(0.01, 0.02, 0.03, 0.04) });
        label.Items.Add(new RectangleShapeItem(0.1, 0.1, 3.8, 2.8) { StrokeStyle = StrokeStyle.Dash, CornerRadius = new RectangleCornerRadius(0.1) });
        label.Items.Add(new LineShapeItem(0.2, 2.2, 3.6, 0.03) { Orientation = LineOrientation.Vertical });
        label.Items.Add(new EllipseShapeItem(3, 2.3, 0.5, 0.5));
        label.Items.Add(new ImageItem(0.2, 2.3) { SourceBase64 = "iVBORw0KGgo=", Width = 0.5, Height = 0.4, LockAspectRatio = LockAspectRatio.Fit });
        label.Items.Add(new TableShapeItem(1, 2.3, 1.5, 0.6) { RotationAngle = 90, RowsLineVisible = false });
        label.Items.Add(new RepeaterItem(0, 0, 2, 3) { Count = 2 });
        return label;
    }

    // Build a label in code, save it as an XML template and load it back.
    [Fact]
    public void XmlTemplateRoundTripKeepsItemsAndSettings()
    {
        ThermalLabel label = BuildLabel();
        // Comparing this XML with the reloaded label's XML catches any attribute that is written
        // but not read, since the second template would then lack it.
        string xml = label.GetXmlTemplate();
        ThermalLabel back = ThermalLabel.CreateFromXmlTemplate(xml);

        Assert.Equal(xml, back.GetXmlTemplate());
        Assert.Equal(new[] { "TextItem", "BarcodeItem", "RectangleShapeItem", "LineShapeItem", "EllipseShapeItem", "ImageItem", "TableShapeItem", "RepeaterItem" }, back.Items.Select(i => i.GetType().Name));
        Assert.Equal(2, back.LabelsPerRow);
        TextItem text = (TextItem)back.Items[0];
        Assert.Equal("Batch <7> & \"A\"", text.Text);
        Assert.True(text.Font.Bold);
        Assert.Equal(1, text.CounterStep);
        BarcodeItem barcode = (BarcodeItem)back.Items[1];
        Assert.Equal(BarcodeSymbology.QRCode, barcode.Symbology);
        Assert.Equal(QRCodeErrorCorrectionLevel.H, barcode.QRCodeErrorCorrectionLevel);
        Assert.Equal(0.75, barcode.BarHeight);
        Assert.Equal(0.04, barcode.BorderThickness.Bottom);
        Assert.Equal(StrokeStyle.Dash, ((RectangleShapeItem)back.Items[2]).StrokeStyle);
        Assert.Equal(LineOrientation.Vertical, ((LineShapeItem)back.Items[3]).Orientation);
        Assert.Equal(LockAspectRatio.Fit, ((ImageItem)back.Items[5]).LockAspectRatio);
        Assert.Equal(90, ((TableShapeItem)back.Items[6]).RotationAngle);
        Assert.False(((TableShapeItem)back.Items[6]).RowsLineVisible);
        Assert.Equal(1.5, ((TableShapeItem)back.Items[6]).Width);
        Assert.Equal(2, ((RepeaterItem)back.Items[7]).Count);
    }

    // The barcode item wrote its attributes under other names than it reads (camel case, "Qr" for
    // "QR", the padding/border/radius names): a non-default value was lost on reload. A decimal
    // is written invariantly, whatever the current culture, as it is read.
    [Fact]
    public void BarcodeItemReadsBackEveryAttributeItWrites()
    {
        // Each non-trivial attribute set here is checked after the reload.
        BarcodeItem item = new BarcodeItem { Symbology = BarcodeSymbology.Code128, Code = "X1", MsiChecksum = MsiChecksum.TwoMod10, QRCodeMask = QRCodeMask.Mask3, BarcodePadding = new FrameThickness(0.1), CornerRadius = new RectangleCornerRadius(0.2), GS1DataStrictValidation = true, DisplayCode = false, EanUpcMagnificationFactor = 1.5f };
        ThermalLabel label = new ThermalLabel(UnitType.Inch, 2, 1);
        label.Items.Add(item);
        System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE uses ',' as the decimal separator, so a culture-dependent writer would emit 1.5 as
        // "1,5". The finally block puts the thread's culture back even if writing throws.
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        string xml;
        try { xml = label.GetXmlTemplate(); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
        // Reading runs under the thread's own culture again, so only the writer saw de-DE.
        BarcodeItem back = (BarcodeItem)ThermalLabel.CreateFromXmlTemplate(xml).Items[0];

        Assert.Equal(MsiChecksum.TwoMod10, back.MsiChecksum);
        Assert.Equal(QRCodeMask.Mask3, back.QRCodeMask);
        Assert.Equal(0.1, back.BarcodePadding.Right);
        Assert.Equal(0.2, back.CornerRadius.BottomLeft);
        Assert.True(back.GS1DataStrictValidation);
        Assert.False(back.DisplayCode);
        Assert.Equal(1.5f, back.EanUpcMagnificationFactor);
    }

    // The RFID perma-lock section was written with ';' but read with ',', so it never read back.
    [Fact]
    public void RfidPermaLockSectionReadsBackItsOwnText()
    {
        var converter = new RFIDPermaLockMemorySectionConverter();
        var section = new RFIDPermaLockMemorySection { Apply = true, StartingSection = 2, NumberOfSections = 4 };
        // The round trip goes through the type converter alone, with no context and no culture.
        string text = (string)converter.ConvertTo(null, null, section, typeof(string));
        var back = (RFIDPermaLockMemorySection)converter.ConvertFrom(null, null, text);

        Assert.True(back.Apply);
        Assert.Equal(2, back.StartingSection);
        Assert.Equal(4, back.NumberOfSections);
    }

    // An image item's monochrome settings and an RFID tag's lock settings are get-only; the
    // template skipped them, and the memory bank lock was written with ';' but read with ','.
    [Fact]
    public void TemplateKeepsImageMonochromeAndRfidLockSettings()
    {
        ImageItem image = new ImageItem(0, 0);
        image.MonochromeSettings.Threshold = 70;
        image.MonochromeSettings.DitherMethod = DitherMethod.Threshold;
        RFIDTagItem tag = new RFIDTagItem();
        tag.LockMemoryBank.Apply = true;
        tag.LockMemoryBank.EPCMemoryBank = RFIDLockValue.Lock;
        tag.PermaLockMemorySection.Apply = true;
        tag.PermaLockMemorySection.NumberOfSections = 3;
        ThermalLabel label = new ThermalLabel(UnitType.Inch, 2, 1);
        label.Items.Add(image);
        label.Items.Add(tag);
        ThermalLabel back = ThermalLabel.CreateFromXmlTemplate(label.GetXmlTemplate());

        ImageItem backImage = (ImageItem)back.Items[0];
        Assert.Equal(70, backImage.MonochromeSettings.Threshold);
        Assert.Equal(DitherMethod.Threshold, backImage.MonochromeSettings.DitherMethod);
        RFIDTagItem backTag = (RFIDTagItem)back.Items[1];
        Assert.True(backTag.LockMemoryBank.Apply);
        Assert.Equal(RFIDLockValue.Lock, backTag.LockMemoryBank.EPCMemoryBank);
        // The section count is read from a clone of the reloaded tag, so both the template and
        // Clone must carry it.
        Assert.Equal(3, ((RFIDTagItem)backTag.Clone()).PermaLockMemorySection.NumberOfSections);
    }

    /// <summary>
    /// Accepts one client, which blocks until a connection arrives, then collects every byte until
    /// the client closes the stream (Read returns 0) or sends nothing for 2 seconds. The optional
    /// reply is written once, right after the first chunk arrives.
    /// </summary>
    private static byte[] Receive(TcpListener listener, byte[] reply = null)
    {
        using (TcpClient client = listener.AcceptTcpClient())
        using (NetworkStream s = client.GetStream())
        using (MemoryStream ms = new MemoryStream())
        {
            // When the timeout passes, Read throws IOException, and the empty catch ends the loop
            // with the data read so far.
            s.ReadTimeout = 2000;
            byte[] buffer = new byte[4096];
            try
            {
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, n);
                    // Clearing reply makes later chunks go unanswered.
                    if (reply != null) { s.Write(reply, 0, reply.Length); reply = null; }
                }
            }
            catch (IOException) { }
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Points a ZPL printer at the loopback address on the given port.
    /// </summary>
    private static PrinterSettings NetworkPrinter(int port)
    {
        PrinterSettings ps = new PrinterSettings { ProgrammingLanguage = ProgrammingLanguage.ZPL };
        ps.Communication.CommunicationType = CommunicationType.Network;
        ps.Communication.NetworkIPAddress = IPAddress.Loopback;
        ps.Communication.NetworkPort = port;
        return ps;
    }

    // Jobs 4 and 5: raw commands reach a network printer (a listener on 127.0.0.1).
    [Fact]
    public void ExecuteCommandSendsTheCommandToTheNetworkPrinter()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint once the
        // listener has started.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Receive runs on a worker task because AcceptTcpClient blocks. Since the listener has
            // already started, the connection from ExecuteCommand waits in the backlog even if
            // Accept has not yet been called.
            var received = System.Threading.Tasks.Task.Run(() => Receive(listener));
            PrintUtils.ExecuteCommand("^XA^FO20,20^A0N,30,30^FDHello^FS^XZ", NetworkPrinter(port));
            // The 10-second bound turns a hang into a failed assertion.
            Assert.True(received.Wait(10000));
            Assert.Equal("^XA^FO20,20^A0N,30,30^FDHello^FS^XZ", Encoding.UTF8.GetString(received.Result));
        }
        finally { listener.Stop(); }
    }

    // The two-way channel writes to the printer and raises DataRead with its reply.
    [Fact]
    public void BidiChannelWritesAndReadsThePrinterReply()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The listener answers the first data it receives with this status line.
            var received = System.Threading.Tasks.Task.Run(() => Receive(listener, Encoding.ASCII.GetBytes("030,0,0,1245,000,0,0,0,000,0,0,0")));
            string reply = null;
            var got = new ManualResetEventSlim();
            using (WindowsPrintJob job = new WindowsPrintJob(NetworkPrinter(port)))
            {
                // The handler is attached before the channel opens, so a reply that arrives early
                // is not missed. It runs on another thread, and got.Wait orders the write to reply
                // before the read in the last assertion.
                job.DataRead += (s, e) => { reply = e.Data; got.Set(); };
                job.OpenBidiComm();
                job.Write("~HS");
                Assert.True(got.Wait(10000));
                // Closing the channel ends the connection, which lets Receive return. Otherwise
                // its 2-second idle timeout ends it.
                job.CloseBidiComm();
            }
            Assert.True(received.Wait(10000));
            Assert.Equal("~HS", Encoding.ASCII.GetString(received.Result));
            Assert.Equal("030,0,0,1245,000,0,0,0,000,0,0,0", reply);
        }
        finally { listener.Stop(); }
    }

    /// <summary>
    /// Writes an executable sh script with the given name into a new directory under the temp
    /// folder, made unique by a GUID, and returns that directory. It needs chmod, so it runs only
    /// on a Unix system.
    /// </summary>
    private static string ScriptDir(string name, string body)
    {
        string dir = Path.Combine(Path.GetTempPath(), "cups-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, name);
        File.WriteAllText(file, "#!/bin/sh\n" + body + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + file).WaitForExit();
        return dir;
    }

    /// <summary>
    /// Puts dir first on the Unix PATH, using ':' as the separator, so a command with the script's
    /// name finds the script first. The old PATH comes back in finally, even if f throws.
    /// </summary>
    private static T WithPath<T>(string dir, Func<T> f)
    {
        string old = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", dir + ":" + old);
        try { return f(); }
        finally { Environment.SetEnvironmentVariable("PATH", old); }
    }

    // The installed printers are the CUPS queues lpstat lists.
    [Fact]
    public void InstalledPrintersAreTheQueuesLpstatLists()
    {
        // The fake lpstat prints two "device for NAME: URI" lines. The expected result is the two
        // names in the order printed.
        string dir = ScriptDir("lpstat", "printf 'device for Zebra_Queue: socket://127.0.0.1:9100\\ndevice for Office: ipp://host/printers/office\\n'");
        string[] printers = WithPath(dir, () => PrintUtils.GetInstalledPrinters());
        Assert.Equal(new[] { "Zebra_Queue", "Office" }, printers);
    }

    // A web print job (labels, data, printer settings, copies) survives ToString/CreateFromString.
    [Fact]
    public void WebPrintJobRoundTripsThroughItsString()
    {
        DataTable data = new DataTable("Rows");
        data.Columns.Add("name", typeof(string));
        data.Rows.Add("first");
        data.Rows.Add("second");
        ThermalLabel label = BuildLabel();
        label.DataSource = data;
        // Nothing listens on port 9101, because the job is only turned into a string, never sent.
        WebPrintJob job = new WebPrintJob { ThermalLabel = label, Copies = 3, PrintOrientation = PrintOrientation.Landscape90, PrinterSettings = NetworkPrinter(9101) };
        job.PrinterSettings.Dpi = 300;

        WebPrintJob back = new WebPrintJob();
        back.CreateFromString(job.ToString());

        // The template check covers every item, and the rows check shows the data source travels
        // with the label.
        Assert.Equal(label.GetXmlTemplate(), back.ThermalLabel.GetXmlTemplate());
        Assert.Equal(new[] { "first", "second" }, ((DataTable)back.ThermalLabel.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["name"]));
        Assert.Equal(3, back.Copies);
        Assert.Equal(PrintOrientation.Landscape90, back.PrintOrientation);
        Assert.Equal(9101, back.PrinterSettings.Communication.NetworkPort);
        Assert.Equal(IPAddress.Loopback, back.PrinterSettings.Communication.NetworkIPAddress);
        Assert.Equal(300, back.PrinterSettings.Dpi);
    }

    // For a group: the "group" marker was cut at the wrong length, so a group never read back.
    [Fact]
    public void WebPrintJobGroupReadsBackEveryLabel()
    {
        // The collection initializer adds both labels to the group. The millimetre unit and
        // BuildLabel's eight items let the two labels be told apart after the reload.
        WebPrintJob job = new WebPrintJob { ThermalLabelGroup = { new ThermalLabel(UnitType.Mm, 50, 30), BuildLabel() } };
        WebPrintJob back = new WebPrintJob();
        back.CreateFromString(job.ToString());

        Assert.Equal(2, back.ThermalLabelGroup.Count);
        Assert.Equal(UnitType.Mm, back.ThermalLabelGroup[0].UnitType);
        Assert.Equal(8, back.ThermalLabelGroup[1].Items.Count);
    }

    // Data-bound labels take their rows from text sources: JSON (through the framework's JSON
    // reader), CSV and XML, each marked by its data: prefix.
    [Fact]
    public void TextDataSourcesBecomeTables()
    {
        // Each source is its data: prefix followed directly by the content, with no separator. All
        // three describe the same two rows, so one set of assertions serves them all.
        foreach (string source in new[] { "data:text/json[{\"name\":\"a\",\"qty\":2},{\"name\":\"b\",\"qty\":3}]", "data:text/csvname,qty\na,2\nb,3", "data:text/xml<rows><row><name>a</name><qty>2</qty></row><row><name>b</name><qty>3</qty></row></rows>" })
        {
            DataTable table = DataTableConverter.ToDataTable(source, "");
            Assert.Equal(new[] { "name", "qty" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "a", "b" }, table.Rows.Cast<DataRow>().Select(r => r["name"].ToString()));
            // Comparing as strings lets the check hold whatever column type a source gives qty.
            Assert.Equal("3", table.Rows[1]["qty"].ToString());
        }
    }

    // Nested XML whose child rows hold two grandchild tables with a field of the same name
    // flattens to one row instead of failing on a duplicate column.
    [Fact]
    public void NestedXmlWithSharedGrandchildFieldNamesFlattens()
    {
        // One order with id 1 and one line, whose lot and serial children each hold a code field.
        // The assertions expect exactly the columns id and line_code_0, in that order, and a
        // single row.
        DataTable table = DataTableConverter.ToDataTable("data:text/xml<orders><order><id>1</id><line><sku>A</sku><lot><code>L1</code></lot><serial><code>S1</code></serial></line></order></orders>", "");
        Assert.Equal(new[] { "id", "line_code_0" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal("1", table.Rows.Cast<DataRow>().Single()["id"].ToString());
    }
}
