using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Neodynamic.SDK.Printing;
using Valtatia.ExLabel;
using Valtatia.ExLabel.SDK;
using Xunit;

// Jobs of the label app, run the way a user runs them: the program itself (under Mono, with the
// display that xvfb-run gives) or the class that its service start calls. The printer is a TCP
// listener on 127.0.0.1.
public class ExLabelJobsTests
{
    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "exlabel-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // A 4 x 1 inch label whose text item takes the "Name" field of each record, saved by the app.
    static string WriteLabel(string dir, string printer)
    {
        var tl = new ThermalLabel(UnitType.Inch, 4, 1);
        var text = new TextItem { X = 0.1, Y = 0.1, Width = 3.5, Height = 0.5, Name = "Product", Text = "Sample" };
        var lids = new LabelItemDataSource();
        lids.DataSources.Add(new DataSource { Type = DataSourceType.DatabaseField, DataValue = "Name", SampleValue = "Sample" });
        text.Tag = lids.ToXml();
        tl.Items.Add(text);
        var lc = new LabelContainer { ThermalLabel = tl };
        lc.PrinterSettings.PrinterName = printer;
        lc.PrinterSettings.ProgrammingLanguage = ProgrammingLanguage.ZPL;
        var xml = new XmlDocument();
        xml.LoadXml(tl.GetXmlTemplate());
        string path = Path.Combine(dir, "Product.etl");
        lc.SaveLabel(path, xml);
        return path;
    }

    static string WriteData(string dir, string name)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, "Name,Qty\r\nACME-WIDGET,1\r\n\"Bolt, M4\",2\r\n");
        return path;
    }

    // Collects what one printer connection sends.
    static Task<string> Printer(TcpListener listener)
    {
        return Task.Run(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (var ms = new MemoryStream())
            {
                client.GetStream().CopyTo(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        });
    }

    static Process StartApp(params string[] args)
    {
        var psi = new ProcessStartInfo("mono", "\"" + typeof(LabelContainer).Assembly.Location + "\" " + string.Join(" ", args))
        {
            UseShellExecute = false
        };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(psi);
    }

    // Windows on the test's display whose title is exactly the given text (xdotool).
    static bool WindowShown(string title, int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            var psi = new ProcessStartInfo("xdotool", "search --name \"^" + title + "$\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (output.Trim().Length > 0) return true;
            }
            System.Threading.Thread.Sleep(1000);
        }
        return false;
    }

    // Start in the tabbed window mode (the single-label window hosts the WPF editor, which Mono lacks).
    [Fact]
    public void StartOpensTheMainWindow()
    {
        string settingsFile = AppSetting.SettingsFile;
        string saved = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
        try
        {
            new AppSetting { MultiTabMode = true }.SaveSettings();
            using (Process app = StartApp("-nosplash"))
            {
                bool shown = WindowShown("ExLabel", 60);
                bool running = !app.HasExited;
                if (running) app.Kill();
                Assert.True(shown, "the main window did not open");
                Assert.True(running, "the program ended");
            }
        }
        finally
        {
            if (saved != null) File.WriteAllText(settingsFile, saved); else File.Delete(settingsFile);
        }
    }

    [Fact]
    public void HeadlessPrintSendsEveryRecordToTheNetworkPrinter()
    {
        string dir = NewFolder();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            string printer = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            string label = WriteLabel(dir, "");
            string data = WriteData(dir, "data.csv");
            Task<string> received = Printer(listener);
            using (Process app = StartApp("-p", "-f=" + label, "-d=" + data, "-prn=" + printer, "-c=1", "-noui"))
            {
                Assert.True(received.Wait(TimeSpan.FromSeconds(60)), "nothing was printed");
                Assert.True(app.WaitForExit(60000), "the program did not end after printing");
            }
            Assert.Contains("ACME-WIDGET", received.Result);
            Assert.Contains("Bolt, M4", received.Result);
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void HelpOptionShowsHelpInsteadOfPrinting()
    {
        string dir = NewFolder();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            string printer = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            string label = WriteLabel(dir, printer);
            using (Process app = StartApp("-?", "-p", "-f=" + label, "-noui"))
            {
                // The help box waits for the user, so the program is still running and has printed nothing.
                Assert.False(app.WaitForExit(8000), "the program ended without showing its help");
                Assert.False(listener.Pending(), "the program printed although help was asked for");
                app.Kill();
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    // The service's tick: each data file in the watch folder is printed with the default label and
    // moved to the processed folder.
    [Fact]
    public void PrintServicePrintsDroppedFileAndMovesIt()
    {
        string dir = NewFolder();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string settingsFile = AppSetting.SettingsFile;
        string saved = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
        try
        {
            string printer = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            var settings = new AppSetting
            {
                WatchFolder = Path.Combine(dir, "watch"),
                ProccessedFolder = Path.Combine(dir, "done"),
                FailedFolder = Path.Combine(dir, "failed"),
                LoggingFolder = Path.Combine(dir, "logs"),
                DataFileExtension = "csv",
                DefaultExLabelFilePath = WriteLabel(dir, printer)
            };
            settings.SaveSettings();
            Directory.CreateDirectory(settings.WatchFolder);
            string data = WriteData(settings.WatchFolder, "order.csv");
            File.SetLastWriteTime(data, DateTime.Now.AddSeconds(-5));

            Task<string> received = Printer(listener);
            var service = new PrintService();
            service.LoadConfigurations();
            service.ProceedSourceFolder();

            Assert.True(received.Wait(TimeSpan.FromSeconds(60)), "nothing was printed");
            Assert.Contains("ACME-WIDGET", received.Result);
            Assert.False(File.Exists(data));
            Assert.True(File.Exists(Path.Combine(settings.ProccessedFolder, "order.csv")));
        }
        finally
        {
            listener.Stop();
            if (saved != null) File.WriteAllText(settingsFile, saved); else File.Delete(settingsFile);
        }
    }

    // Label database set-up with a CSV/text file: the header names the fields, quoted commas stay in
    // one field, and each item bound to a field gets its own column of values.
    [Fact]
    public void TextFileDataSourceReadsHeaderAndBindsItems()
    {
        string dir = NewFolder();
        var db = new LabelDatabaseProperty { ConnectionType = DatabaseConnectionType.TextFile, TextFilePath = WriteData(dir, "data.txt"), FirstRowIsHeader = true };
        DataTable dt = LabelContainer.GetLabelDataSource(db);
        Assert.Equal(new[] { "Name", "Qty" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName });
        Assert.Equal(2, dt.Rows.Count);
        Assert.Equal("Bolt, M4", dt.Rows[1]["Name"]);

        LabelContainer lc = LabelContainer.LoadLabel(WriteLabel(dir, ""));
        bool pageNumber = false;
        lc.ProcessData(dt, ref pageNumber);
        Item item = null;
        foreach (Item i in lc.ThermalLabel.Items) item = i;
        Assert.False(string.IsNullOrEmpty(item.DataField));
        Assert.Equal("ACME-WIDGET", dt.Rows[0][item.DataField]);
    }
}
