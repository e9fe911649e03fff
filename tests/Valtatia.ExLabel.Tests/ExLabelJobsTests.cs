using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Neodynamic.SDK.Printing;
using Valtatia.ExLabel;
using Valtatia.ExLabel.SDK;
using Xunit;

// Jobs of the label app, run the way a user runs them: the program itself (under Mono, with the
// display that xvfb-run gives) or the class that its service start calls. Printing itself stops at
// the printing library's hidden strings here, so no test sends a label to a printer.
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

    static Process StartApp(params string[] args)
    {
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Valtatia.ExLabel.exe") + "\" " + string.Join(" ", args))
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

    // A headless print whose label file is missing ends with an error code, not as a success.
    [Fact]
    public void HeadlessPrintOfAMissingLabelEndsWithAnError()
    {
        string label = Path.Combine(NewFolder(), "Missing.etl");
        using (Process app = StartApp("-p", "-f=" + label, "-prn=127.0.0.1:9", "-noui"))
        {
            Assert.True(app.WaitForExit(60000), "the program did not end");
            Assert.NotEqual(0, app.ExitCode);
        }
    }

    // The service's tick: a data file in the watch folder that cannot be printed (here its label file
    // is missing) leaves the watch folder for the failed folder, and the failure is logged.
    [Fact]
    public void PrintServiceMovesAFileThatCannotBePrintedToTheFailedFolder()
    {
        string dir = NewFolder();
        string settingsFile = AppSetting.SettingsFile;
        string saved = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
        try
        {
            var settings = new AppSetting
            {
                WatchFolder = Path.Combine(dir, "watch"),
                ProccessedFolder = Path.Combine(dir, "done"),
                FailedFolder = Path.Combine(dir, "failed"),
                LoggingFolder = Path.Combine(dir, "logs"),
                DataFileExtension = "csv",
                DefaultExLabelFilePath = Path.Combine(dir, "missing.etl")
            };
            settings.SaveSettings();
            ExLabelFaultTests.UseSettings(settings);
            Directory.CreateDirectory(settings.WatchFolder);
            string data = WriteData(settings.WatchFolder, "order.csv");
            File.SetLastWriteTime(data, DateTime.Now.AddSeconds(-5));
            string other = WriteData(settings.WatchFolder, "order.txt");

            var service = new PrintService();
            service.LoadConfigurations();
            service.ProceedSourceFolder();

            Assert.False(File.Exists(data));
            Assert.True(File.Exists(Path.Combine(settings.FailedFolder, "order.csv")));
            Assert.False(File.Exists(Path.Combine(settings.ProccessedFolder, "order.csv")));
            Assert.True(File.Exists(other), "a file of another extension was taken");
        }
        finally
        {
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

public class ExLabelRulesTests
{
    // Custom functions of the expression editor: the GS1 price check digits (weights 2-, 2-, 3, 5-
    // and 5+, 2-, 5-, 5+, 2-), the 13-digit price-embedded code with its EAN-13 check digit, and
    // the logo step below a percentage.
    [Fact]
    public void CustomFunctionsFollowTheGs1PriceRules()
    {
        Assert.Equal("9", LabelCustomFunction.Evaluate("CF_GetPriceVerifier4Digit(\"2875\")", null));
        Assert.Equal("6", LabelCustomFunction.Evaluate("CF_GetPriceVerifier5Digit(\"14685\")", null));
        Assert.Equal("2224520026885", LabelCustomFunction.Evaluate("CF_GetRetail13DigitPriceEmbeddedBarcode(\"222452\",\"26.88\")", null));
        Assert.Equal(Path.Combine("/logos", "Cool_Logo_Ruler_60.png"), LabelCustomFunction.Evaluate("CF_GetCoOLLogoPath(\"67\", \"Cool_Logo_Ruler_\",\".png\",\"/logos\")", null));
        Assert.Throws<ArgumentException>(() => LabelCustomFunction.Evaluate("CF_GetPriceVerifier4Digit(\"287\")", null));
    }

    // An item's value is its data sources joined in order, each formatted (padding, truncation,
    // prefix) and field references taken from the record.
    [Fact]
    public void ItemValueJoinsFormattedSources()
    {
        var dt = new DataTable();
        dt.Columns.Add("Name");
        dt.Columns.Add("Qty");
        dt.Rows.Add("bolt m4", "7");
        var lids = new LabelItemDataSource();
        var name = new DataSource { Type = DataSourceType.CustomFunction, DataValue = "CF_CStrProperCase([DataFields!Name])" };
        name.DataSourceProperty.Truncate = DataSourceValueTruncate.Right;
        name.DataSourceProperty.TruncateMaximumLength = 4;
        lids.DataSources.Add(name);
        lids.DataSources.Add(new DataSource { Type = DataSourceType.EmbeddedData, DataValue = "/" });
        var qty = new DataSource { Type = DataSourceType.DatabaseField, DataValue = "Qty" };
        qty.DataSourceProperty.Padding = DataSourceValuePadding.Left;
        qty.DataSourceProperty.PaddingMinimumLength = 3;
        qty.DataSourceProperty.PaddingChar = "0";
        qty.DataSourceProperty.Prefix = "Q";
        lids.DataSources.Add(qty);
        Assert.Equal("Bolt/Q007", LabelContainer.GetItemValue(LabelItemDataSource.FromXml(lids.ToXml()), dt.Rows[0]));
    }

    // A custom function value that is no single CF_ call is an expression: the printing library's
    // engine evaluates it with the record's fields.
    [Fact]
    public void CustomFunctionExpressionTakesTheRecordsFields()
    {
        var dt = new DataTable();
        dt.Columns.Add("Name");
        dt.Rows.Add("bolt m4");
        var lids = new LabelItemDataSource();
        lids.DataSources.Add(new DataSource { Type = DataSourceType.CustomFunction, DataValue = "\"Lot \" + [DataFields!Name].ToUpper()" });
        Assert.Equal("Lot BOLT M4", LabelContainer.GetItemValue(lids, dt.Rows[0]));
    }
}
