using System;
using System.Windows.Forms;
using Valtatia.ExLabel;
using Valtatia.ExLabel.SDK;
using Xunit;

// Dialogs of the label app, opened on the display that xvfb-run gives and driven through their
// own controls.
public class ExLabelDialogTests
{
    static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    // Print quantity options: taking the quantity from a database field stores the source and the
    // field chosen from the label's fields.
    [Fact]
    public void PrintQuantityFromDatabaseFieldIsStored()
    {
        var lc = new LabelContainer();
        lc.LabelDatabase.Fields.Add("Name");
        lc.LabelDatabase.Fields.Add("Qty");
        lc.PrintQuantityOptions.FieldName = "Qty";
        using (var form = new frmLabelPrintQtyOptions(lc))
        {
            form.Show();
            Assert.True(Find<RadioButton>(form, "rdbFromPrintDialog").Checked);
            Find<RadioButton>(form, "rdbFromDatabase").Checked = true;
            Assert.True(Find<ComboBox>(form, "cboFieldName").Enabled);
            Find<Button>(form, "btnOK").PerformClick();
        }
        Assert.Equal(PrintQuantitySource.Database, lc.PrintQuantityOptions.FromSource);
        Assert.Equal("Qty", lc.PrintQuantityOptions.FieldName);
    }

    // Label database set-up with a text file: OK reads the file and replaces the label's field
    // names with the file's header.
    [Fact]
    public void DatabaseSetupTakesFieldNamesFromTheTextFile()
    {
        string csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "exlabel-" + Guid.NewGuid().ToString("N") + ".csv");
        System.IO.File.WriteAllText(csv, "Sku,Description,Qty\r\nA1,Bolt,3\r\n");
        var lc = new LabelContainer();
        lc.LabelDatabase.ConnectionType = DatabaseConnectionType.TextFile;
        lc.LabelDatabase.TextFilePath = csv;
        lc.LabelDatabase.FirstRowIsHeader = true;
        lc.LabelDatabase.Fields.Add("Old");
        using (var form = new frmDatabaseSetup(lc))
        {
            form.Show();
            Find<Button>(form, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        Assert.Equal(new[] { "Sku", "Description", "Qty" }, lc.LabelDatabase.Fields);
    }

    // Database filter page: the box shows whether the stored filter is on, and a missing first
    // filter entry still leaves the operator list filled.
    [Fact]
    public void DatabaseFilterPageShowsTheStoredFilter()
    {
        var lc = new LabelContainer { DatabaseFilterEnable = true };
        lc.LabelDatabase.Fields.Add("Name");
        lc.DatabaseFilter[0] = null;
        using (var form = new frmDatabaseFilter(lc))
        {
            form.Show();
            var enable = Find<CheckBox>(form, "chkEnable");
            Assert.True(enable.Checked);
            Assert.True(enable.Enabled);
            Assert.NotEmpty(Find<ComboBox>(form, "cboOperator").Items);
        }
    }

    // The about box shows the licence state: with no licence the app runs in trial mode.
    [Fact]
    public void AboutBoxShowsTrialLicence()
    {
        var licensing = new Valtatia.Licensing.Licensing();
        licensing.Initialize("libSys.dat", Guid.NewGuid(), Environment.MachineName, "", "APPID", "");
        using (var form = new frmAbout(licensing))
        {
            form.Show();
            Assert.Equal("Trial Mode", Find<Label>(form, "lblLicenseStatus").Text);
        }
    }
}
