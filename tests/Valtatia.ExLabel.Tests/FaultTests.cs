using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Neodynamic.SDK.Printing;
using Valtatia.ExLabel;
using Valtatia.ExLabel.SDK;
using Xunit;

// The dialogs share one UI thread and the tests share the app's settings, so they run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Faults on the label app's job paths, each run through the app's own class or dialog.
public class CommandLineFaultTests
{
    [Fact]
    public void OptionValuesKeepEverythingAfterTheFirstEqualsSign()
    {
        var p = new CommandLineParams(new[] { "-p", "-f=Labels/Size=4x1.etl", "-d=Data/Week=12.csv", "-prn=Queue=A" });
        Assert.Equal("Labels/Size=4x1.etl", p.LabelFile);
        Assert.Equal("Data/Week=12.csv", p.DataSourceTextFile);
        Assert.Equal("Queue=A", p.PrinterName);
    }

    // Opening a label file from the desktop passes its path alone.
    [Fact]
    public void BareLabelFileKeepsTheCaseOfItsPath()
    {
        Assert.Equal("/home/Ann/Labels/Shipping.ETL", new CommandLineParams(new[] { "/home/Ann/Labels/Shipping.ETL" }).LabelFile);
    }
}

public class ExLabelFaultTests
{
    // Runs the action on this thread while a timer closes each message box that it opens, and
    // returns their texts.
    static List<string> WithMessageBoxesClosed(Action action)
    {
        var texts = new List<string>();
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(text == null ? f.Text : (string)text.GetValue(f));
                    f.Close();
                }
            };
            timer.Start();
            action();
        }
        return texts;
    }

    // The app reads its settings once, at the first use of MyAppSettingsModule.
    internal static AppSetting UseSettings(AppSetting settings)
    {
        FieldInfo field = typeof(AppSetting).Assembly.GetType("Valtatia.ExLabel.MyAppSettingsModule").GetField("g_AppSettings");
        var old = (AppSetting)field.GetValue(null);
        field.SetValue(null, settings);
        return old;
    }

    static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    // A label with no data source is printed from the print dialog. Printing stops here at the
    // printing library's hidden strings, so the attempt shows as the dialog's error box.
    [Fact]
    public void PrintDialogPrintsALabelWithoutDataSource()
    {
        var lc = new LabelContainer { ThermalLabel = new ThermalLabel(UnitType.Inch, 4, 1) };
        Assert.Equal(DatabaseConnectionType.None, lc.LabelDatabase.ConnectionType);
        List<string> errors = null;
        using (var form = new frmLabelPrintDialog(lc, true))
        {
            form.Show();
            var printers = Find<ComboBox>(form, "cboPrinter");
            printers.Items.Add(new PrinterObject { PrinterName = "127.0.0.1:9" });
            printers.SelectedIndex = printers.Items.Count - 1;
            errors = WithMessageBoxesClosed(() => Find<Button>(form, "btnPrint").PerformClick());
        }
        Assert.Equal("127.0.0.1:9", lc.PrinterSettings.PrinterName);
        Assert.Single(errors);
    }

    // A PO number print whose query fails (no server answers here) leaves the label's own query.
    [Fact]
    public void PrintDialogKeepsTheLabelsQueryWhenThePoQueryFails()
    {
        AppSetting saved = UseSettings(new AppSetting { CustomerName = "Velteria", CustomSQLQuery = "SELECT * FROM Orders WHERE PONumber = " });
        try
        {
            var lc = new LabelContainer { ThermalLabel = new ThermalLabel(UnitType.Inch, 4, 1) };
            lc.LabelDatabase.ConnectionType = DatabaseConnectionType.MsSqlServer;
            lc.LabelDatabase.SQLServer = "127.0.0.1,9";
            lc.LabelDatabase.SQLUseWindowAuth = false;
            lc.LabelDatabase.SQLStatement = "SELECT * FROM Labels";
            List<string> errors;
            using (var form = new frmLabelPrintDialog(lc, true))
            {
                form.Show();
                var printers = Find<ComboBox>(form, "cboPrinter");
                printers.Items.Add(new PrinterObject { PrinterName = "127.0.0.1:9" });
                printers.SelectedIndex = printers.Items.Count - 1;
                Find<TextBox>(form, "txtPONumber").Text = "4711";
                errors = WithMessageBoxesClosed(() => Find<Button>(form, "btnPrint").PerformClick());
            }
            Assert.Single(errors);
            Assert.Equal("SELECT * FROM Labels", lc.LabelDatabase.SQLStatement);
        }
        finally { UseSettings(saved); }
    }

    // The parameters grid takes the source's rows under a checkbox column and a value column.
    [Fact]
    public void AddParamsCopiesTheRowsUnderTheCheckboxColumn()
    {
        var source = new DataGridView();
        source.Columns.Add("Parameter Name", "Parameter Name");
        source.Rows.Add("PONumber");
        var target = new DataGridView();
        DataGridHelper.AddParams(ref source, ref target);
        Assert.IsType<DataGridViewCheckBoxColumn>(target.Columns[0]);
        Assert.Equal(new[] { "", "Parameter Name", "Parameter Value" }, target.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        Assert.Equal("PONumber", target.Rows[0].Cells["Parameter Name"].Value);
    }

    // Adding a data source to an item opens this dialog on a new DataSource; all its tabs load.
    [Fact]
    public void ItemDataSourceDialogLoadsANewDataSource()
    {
        var node = new UltraTreeNode("DataSource1") { Tag = new DataSource() };
        List<string> errors;
        using (var form = new frmLabelItemDataSource(node) { LabelContainer = new LabelContainer() })
        {
            errors = WithMessageBoxesClosed(() => form.Show());
            Assert.Equal(1, Find<NumericUpDown>(form, "numMaximumLength").Value);
        }
        Assert.Empty(errors);
    }

    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "exlabel-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // The service in label-detect mode, grouping the rows of data.csv by their Printer column.
    static PrintService RunService(string dir, string data)
    {
        string label = Path.Combine(dir, "Label.etl");
        var lc = new LabelContainer { ThermalLabel = new ThermalLabel(UnitType.Inch, 4, 1) };
        var xml = new System.Xml.XmlDocument();
        xml.LoadXml(lc.ThermalLabel.GetXmlTemplate());
        lc.SaveLabel(label, xml);
        var settings = new AppSetting
        {
            WatchFolder = Path.Combine(dir, "watch"),
            ProccessedFolder = Path.Combine(dir, "done"),
            FailedFolder = Path.Combine(dir, "failed"),
            LoggingFolder = Path.Combine(dir, "logs"),
            DataFileExtension = "csv",
            DefaultExLabelFilePath = label,
            EnableDetectExLabelTemplate = true,
            PrinterDatafield = "Printer"
        };
        UseSettings(settings);
        Directory.CreateDirectory(settings.WatchFolder);
        string file = Path.Combine(settings.WatchFolder, "data.csv");
        File.WriteAllText(file, data);
        File.SetLastWriteTime(file, DateTime.Now.AddSeconds(-5));
        var service = new PrintService();
        service.LoadConfigurations();
        service.ProceedSourceFolder();
        return service;
    }

    // A stopped service leaves new files in the watch folder; started again, it takes them.
    [Fact]
    public void PrintServiceWatchesOnlyWhileStarted()
    {
        string dir = NewFolder();
        AppSetting saved = UseSettings(new AppSetting
        {
            WatchFolder = Path.Combine(dir, "watch"),
            ProccessedFolder = Path.Combine(dir, "done"),
            FailedFolder = Path.Combine(dir, "failed"),
            LoggingFolder = Path.Combine(dir, "logs"),
            DataFileExtension = "csv",
            DefaultExLabelFilePath = Path.Combine(dir, "missing.etl"),
            ScheduleIntervalInSecond = 1
        });
        var service = new PrintService();
        MethodInfo start = typeof(PrintService).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
        MethodInfo stop = typeof(PrintService).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
        try
        {
            start.Invoke(service, new object[] { new string[0] });
            stop.Invoke(service, null);
            string file = Path.Combine(dir, "watch", "data.csv");
            File.WriteAllText(file, "Name\r\nA\r\n");
            File.SetLastWriteTime(file, DateTime.Now.AddSeconds(-5));
            System.Threading.Thread.Sleep(3000);
            Assert.True(File.Exists(file), "the stopped service took the file");
            start.Invoke(service, new object[] { new string[0] });
            for (int i = 0; i < 20 && File.Exists(file); i++) System.Threading.Thread.Sleep(500);
            Assert.True(File.Exists(Path.Combine(dir, "failed", "data.csv")), "the restarted service left the file");
        }
        finally
        {
            stop.Invoke(service, null);
            UseSettings(saved);
        }
    }

    // A group with no printer of its own does not take the printer of the group before it.
    [Fact]
    public void PrintServiceGroupWithoutPrinterDoesNotInheritThePreviousOne()
    {
        AppSetting saved = UseSettings(null);
        try
        {
            PrintService service = RunService(NewFolder(), "Name,Printer\r\nA,127.0.0.1:9\r\nB,\r\n");
            var printing = (ExLabelPrinting)typeof(PrintService).GetField("m_objExlabelPrinting", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
            Assert.Equal("", printing.PrinterName);
        }
        finally { UseSettings(saved); }
    }

    // A data file whose group failed to print goes to the failed folder, not the processed one.
    [Fact]
    public void PrintServiceMovesAFileWithAFailedGroupToTheFailedFolder()
    {
        AppSetting saved = UseSettings(null);
        try
        {
            string dir = NewFolder();
            RunService(dir, "Name,Printer\r\nA,127.0.0.1:9\r\n");
            Assert.True(File.Exists(Path.Combine(dir, "failed", "data.csv")));
            Assert.False(File.Exists(Path.Combine(dir, "done", "data.csv")));
        }
        finally { UseSettings(saved); }
    }

    // A file that failed to print stays in the watch folder when the failed folder cannot take it
    // (its earlier copy there is open in another program).
    [Fact]
    public void PrintServiceKeepsAFailedFileThatCannotBeCopiedToTheFailedFolder()
    {
        AppSetting saved = UseSettings(null);
        try
        {
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "failed"));
            using (new FileStream(Path.Combine(dir, "failed", "data.csv"), FileMode.Create, FileAccess.Write, FileShare.None))
                RunService(dir, "Name,Printer\r\nA,127.0.0.1:9\r\n");
            Assert.True(File.Exists(Path.Combine(dir, "watch", "data.csv")));
        }
        finally { UseSettings(saved); }
    }
}
