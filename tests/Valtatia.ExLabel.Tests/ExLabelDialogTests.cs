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
