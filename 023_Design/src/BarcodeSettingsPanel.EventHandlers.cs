using System;
using System.Drawing;
using System.Windows.Forms;

using Neodynamic.WinControls.BarcodeProfessional;

internal sealed partial class BarcodeSettingsPanel : UserControl
{
    /// <summary>
    /// Releases the designer component container only on an explicit Dispose, not from the
    /// finalizer, then lets the base UserControl release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets the current barcode unit text on every LabeledTextBox in optionsFlowPanel, in
    /// GroupBoxes placed directly in it, and in otherUnitsPanel, so the unit captions match
    /// barcode.BarcodeUnit.
    /// </summary>
    private void RefreshUnitControls()
    {
        foreach (Control c in optionsFlowPanel.Controls)
        {
            if (c is LabeledTextBox)
            {
                ((LabeledTextBox)c).SetUnit(this.GetUnitText(this.barcode.BarcodeUnit));
            }
            else if (c is GroupBox)
            {
                // Only controls placed directly in the GroupBox are visited; deeper nesting is not
                // searched.
                foreach (Control c2 in c.Controls)
                {
                    if (c2 is LabeledTextBox)
                    {
                        ((LabeledTextBox)c2).SetUnit(this.GetUnitText(this.barcode.BarcodeUnit));
                    }
                }
            }
        }
        foreach (Control c3 in otherUnitsPanel.Controls)
        {
            if (c3 is LabeledTextBox)
            {
                ((LabeledTextBox)c3).SetUnit(this.GetUnitText(this.barcode.BarcodeUnit));
            }
        }
    }


    /// <summary>
    /// Maps the unit to a resource string; any value other than Inch, Millimeter or Centimeter
    /// takes the last lookup.
    /// </summary>
    private string GetUnitText(BarcodeUnit un)
    {
        if (un == BarcodeUnit.Inch)
            return ResourceStrings.LookupString(-1963403355);
        else if (un == BarcodeUnit.Millimeter)
            return ResourceStrings.LookupString(-1963403348);
        else if (un == BarcodeUnit.Centimeter)
            return ResourceStrings.LookupString(-1963403373);
        else
            return ResourceStrings.LookupString(-1963403366);
    }

    
    /// <summary>
    /// Returns a Bitmap with the specified text message
    /// </summary>
    private Bitmap RenderTextImage(string text)
    {
        // Fixed 400x150 canvas; the caller receives the Bitmap and is responsible for disposing
        // it.
        Bitmap b = new Bitmap(400, 150);
        
        float l, t, w, h;

        // A 10-pixel margin on each side gives a text rectangle of 380x130 (400 - 2*10 by 150 -
        // 2*10).
        l = t = 10;
        w = b.Width - l*2;
        h = b.Height - t*2;

        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);

            // A new StringFormat is built from GenericTypographic, so setting the alignments does
            // not change the shared static instance.
            using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;

                g.DrawString(text, SystemFonts.MessageBoxFont, Brushes.Red, new RectangleF(l, t, w, h), sf);
            }
        }

        return b;
    }

    /// <summary>
    /// Like the other change handlers below, it ignores the sender and event data and simply calls
    /// ApplyInputsToBarcode.
    /// </summary>
    private void HandleOptionChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

  
    private void BrowseFileBox(object sender, EventArgs e)
    {
        string fileName = this.BrowseForFile();
        // A cancelled dialog yields an empty string, which leaves the current path untouched.
        if (!string.IsNullOrEmpty(fileName))
            this.fileNameBox.Text = fileName;
    }

    private void BrowseSecondFileBox(object sender, EventArgs e)
    {
        string fileName = this.BrowseForFile();
        // Same rule as for the first file box: an empty result keeps the existing text.
        if (!string.IsNullOrEmpty(fileName))
            this.secondFileNameBox.Text = fileName;

    }

    /// <summary>
    /// Shows a modal open-file dialog with a filter taken from the resources, and returns the
    /// chosen path on OK or string.Empty for any other result.
    /// </summary>
    private string BrowseForFile()
    {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Filter = ResourceStrings.LookupString(-1963403377);

        if (ofd.ShowDialog() == DialogResult.OK)
            return ofd.FileName;
        else
            return string.Empty;

    }

    private void HandleNumericChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    private void HandleCheckChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    private void HandleSymbologyChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    private void HandleTextChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    private void HandleValueChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    private void HandleSelectionChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    /// <summary>
    /// Both option controls are enabled only while the custom-unit radio is checked; the inputs are
    /// re-applied whether it was checked or unchecked.
    /// </summary>
    private void HandleCustomUnitToggled(object sender, EventArgs e)
    {
        this.optionsW.Enabled = this.optionsX.Enabled = this.customUnitRadio.Checked;
        this.ApplyInputsToBarcode();
    }

    /// <summary>
    /// Custom-unit edits are ignored unless the custom radio is selected, so they do not change the
    /// barcode while another unit choice is active.
    /// </summary>
    private void HandleCustomUnitChanged(object sender, EventArgs e)
    {
        if (this.customUnitRadio.Checked)
            this.ApplyInputsToBarcode();
    }

    private void HandleCustomUnitValueChanged(object sender, EventArgs e)
    {
        if (this.customUnitRadio.Checked)
            this.ApplyInputsToBarcode();
    }

    
    /// <summary>
    /// buttonC's Tag acts as a mode switch: a Tag matching the resource string opens the symbology
    /// link with null arguments, while a null or different Tag refreshes the symbology info
    /// instead.
    /// </summary>
    private void HandleHelpClick(object sender, EventArgs e)
    {
        if (buttonC.Tag != null && buttonC.Tag.ToString() == ResourceStrings.LookupString(-1963403663))
            OpenSymbologyLink(null, null);
        else
            RefreshSymbologyInfo();
    }

    /// <summary>
    /// Shared by the help button and HandleSymbologyRefresh; for other symbologies it only updates
    /// the displayed key.
    /// </summary>
    private void RefreshSymbologyInfo()
    {
        // For Channel Code and Swiss QR Code these assignments fire the controls' change handlers,
        // so the barcode is updated before the key is shown.
        if (this.barcode.Symbology == Symbology.ChannelCode)
        {
            this.channelCodeNumeric.Value = 8;
        }
        else if (this.barcode.Symbology == Symbology.SwissQRCode)
        {
            this.processTildeCheck.Checked = true;
        }

        symbologyNameBox.Text = BarcodeSymbologyInfo.GetSymbologyKey(this.barcode.Symbology);
    }

    /// <summary>
    /// The magnification factor can be edited only while its check box is ticked; toggling either
    /// way re-applies the inputs.
    /// </summary>
    private void HandleLimitToggled(object sender, EventArgs e)
    {
        this.eanUpcMagnificationFactorNumeric.Enabled = this.eanUpcMagnificationCheck.Checked;
        this.ApplyInputsToBarcode();
    }

    private void HandleLimitChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    private void HandleLimitValueChanged(object sender, EventArgs e)
    {
        this.ApplyInputsToBarcode();
    }

    /// <summary>
    /// Lets a control event refresh the symbology key without going through the help button's Tag
    /// check.
    /// </summary>
    private void HandleSymbologyRefresh(object sender, EventArgs e)
    {
        RefreshSymbologyInfo();
    }
    
}
