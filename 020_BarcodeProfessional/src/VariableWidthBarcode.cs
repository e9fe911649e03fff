/// <summary>
/// Builds one bar per character of the value text, taking each bar's width and the gap after it
/// from caller-supplied arrays. Setting the text uppercases it. ResetBarCollection rejects empty
/// text or text failing the resource-loaded pattern, then clears the base collection and calls
/// BuildBars. BuildBars stretches both arrays to the text length by repeating their last entry, and
/// substitutes defaults for zero entries. Checksum display is turned off at construction.
/// </summary>
internal sealed class VariableWidthBarcode : BarcodeSymbology {
    private double[] barWidths;
    private double[] spaceWidths;
    public VariableWidthBarcode() {
        SetShowChecksum(false);
    }
    internal static string ValidationPattern = ResourceStrings.GetString(2108202361);
    public double[] GetBarWidths() {
        return barWidths;
    }
    public void SetBarWidths(double[] value) {
        barWidths = value;
    }
    public double[] GetSpaceWidths() {
        return spaceWidths;
    }
    public void SetSpaceWidths(double[] value) {
        spaceWidths = value;
    }
    public override string GetValueText() {
        return base.GetValueText();
    }
    public override void SetValueText(string value) {
        // Uppercasing on set means the pattern check in ResetBarCollection only ever sees
        // uppercase text; null is stored as null.
        base.SetValueText(value == null ? null : value.ToUpper());
    }
    internal override void ResetBarCollection() {
        if (GetValueText() == null || GetValueText().Length == 0) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
        }
        if (!MatchesPattern(GetValueText())) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
        base.ResetBarCollection();
        BuildBars();
    }
    public bool MatchesPattern(string value) {
        return System.Text.RegularExpressions.Regex.IsMatch(value, ValidationPattern);
    }
    protected void BuildBars() {
        int length, i, j, k;
        double[] widths, spaces;
        int m, n;
        double x = 0d;
        double width = 0d;
        // The narrow bar setting becomes every bar's height; zero or negative falls back to the
        // fixed default.
        double height = GetNarrowBar() > 0d ? GetNarrowBar() : 0.11699999999999999;
        length = GetValueText().Length;
        widths = new double[length];
        // With no widths supplied the array stays all zero, so every bar gets the 0.091 default
        // below.
        if (barWidths != null && barWidths.Length != 0) {
            for (j = 0; j < barWidths.Length; j++) {
                if (j < length) {
                    widths[j] = barWidths[j];
                }
            }
            // Example: widths {0.1, 0.2} with five characters give {0.1, 0.2, 0.2, 0.2, 0.2};
            // entries beyond the text length are ignored.
            if (barWidths.Length < length) {
                for (m = barWidths.Length; m < length; m++) {
                    widths[m] = barWidths[barWidths.Length - 1];
                }
            }
        }
        spaces = new double[length];
        if (spaceWidths != null && spaceWidths.Length != 0) {
            for (k = 0; k < spaceWidths.Length; k++) {
                if (k < length) {
                    spaces[k] = spaceWidths[k];
                }
            }
            if (spaceWidths.Length < length) {
                for (n = spaceWidths.Length; n < length; n++) {
                    spaces[n] = spaceWidths[spaceWidths.Length - 1];
                }
            }
        }
        for (i = 0; i < length; i++) {
            width = widths[i] > 0d ? widths[i] : 0.091;
            GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, 0d, width, height));
            // x moves from each bar's left edge by the space value alone; only an exact zero
            // becomes 0.125, so negative values move x backward.
            x += spaces[i] != 0d ? spaces[i] : 0.125;
        }
    }
    /// <summary>
    /// Returns true without inspecting the text; the checks live in ResetBarCollection.
    /// </summary>
    public override bool IsValid() {
        return true;
    }
}
