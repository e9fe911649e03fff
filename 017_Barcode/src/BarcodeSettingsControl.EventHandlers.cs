/*
 * Event handlers that send most setting changes to RenderBarcode so the preview is redrawn. The
 * manual radio decides which panels can be edited and whether update and redraw events render.
 * Symbology changes and non-link button clicks go through ApplySymbologyDefaults, which adjusts
 * one control for two symbology codes and refreshes the group name.
 */
using System;
using System.Windows.Forms;
 
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;
 
internal sealed partial class BarcodeSettingsControl : UserControl
{
    private void OnRadioCheckedChanged(object sender, EventArgs e)
    {
        // Both panels are enabled only in manual mode, but the render runs whichever radio is now
        // checked.
        primarySettings.Enabled = secondarySettings.Enabled = manualRadio.Checked;
        RenderBarcode();
    }

    private void OnRadioCheckedUpdate(object sender, EventArgs e)
    {
        if (manualRadio.Checked)
        {
            RenderBarcode();
        }
    }
 
    private void OnRadioCheckedRedraw(object sender, EventArgs e)
    {
        if (manualRadio.Checked)
        {
            RenderBarcode();
        }
    }
 
    private void OnButtonClick(object sender, EventArgs e)
    {
        // The null check avoids calling ToString on an untagged button; a matching tag opens the
        // link instead of applying defaults.
        if ((linkButton.Tag != null) && (linkButton.Tag.ToString() == ResourceLookup.rq(1844424308)))
        {
            OpenSymbologyLink(null, null);
            return;
        }

        ApplySymbologyDefaults();
    }
 
    private void ApplySymbologyDefaults()
    {
        // Any other symbology keeps its current values and only gets its group name refreshed.
        if ((int) Barcode.Symbology == 175)
        {
            moduleSizeUpDown.Value = 8;
        }
        else if ((int) Barcode.Symbology == 173)
        {
            checkDigitCheckBox.Checked = true;
        }

        symbologyTextBox.Text = SymbologyItem.GetGroupName(Barcode.Symbology);
    }
 
    private void OnHeightCheckChanged(object sender, EventArgs e)
    {
        heightUpDown.Enabled = heightCheckBox.Checked;
        RenderBarcode();
    }
 
    private void OnValueChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }
 
    private void OnSymbologyChanged(object sender, EventArgs e)
    {
        ApplySymbologyDefaults();
    }
 
    protected override void Dispose(bool disposing)
    {
        // components stays null if no designer components were created.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
 
    }
}
