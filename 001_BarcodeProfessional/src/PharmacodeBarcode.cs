/// <summary>
/// Renders a Pharmacode as a run of narrow and wide bars separated by spaces of one width.
/// ResetShapes checks that the content is an int from 3 to 131070 that is not one of the
/// EncodedPatterns entries, then clears shapes through the base class. RenderBars then calls
/// Encode, which turns the number into a string of '1', '2' and '0' chars held in encodedPattern,
/// and adds one bar or space per char, reading that string backwards. The three widths are plain
/// settable fields read at render time.
/// </summary>
internal sealed class PharmacodeBarcode : BarcodeBase {
    /// <summary>
    /// Width of each '1' bar; the wide width is used for '2' bars and the medium width for every
    /// gap.
    /// </summary>
    private double narrowBarWidth = 0.019999999552965164;
    private double wideBarWidth = 0.05999999865889549;
    private double mediumBarWidth = 0.03999999910593033;
    /// <summary>
    /// Written by Encode and read right after it by RenderBars; it stays empty until the first
    /// render.
    /// </summary>
    private string encodedPattern = string.Empty;
    public PharmacodeBarcode() {
    }
    /// <summary>
    /// Content equal to any of these strings is refused by IsValidNumber even when it is in range.
    /// </summary>
    internal static string[] EncodedPatterns = new string[]{ResourceStrings.GetString(-1988563901), ResourceStrings.GetString(-1988559720), ResourceStrings.GetString(-1988559712), ResourceStrings.GetString(-1988576385), ResourceStrings.GetString(-1988576508), ResourceStrings.GetString(-1988576499), ResourceStrings.GetString(-1988576486), ResourceStrings.GetString(-1988563795), ResourceStrings.GetString(-1988576477), ResourceStrings.GetString(-1988576472), ResourceStrings.GetString(-1988576458), ResourceStrings.GetString(-1988576452), ResourceStrings.GetString(-1988576566), ResourceStrings.GetString(-1988576560), ResourceStrings.GetString(-1988576546), ResourceStrings.GetString(-1988576540), ResourceStrings.GetString(-1988576525), ResourceStrings.GetString(-1988576514), ResourceStrings.GetString(-1988576635), ResourceStrings.GetString(-1988576624), ResourceStrings.GetString(-1988576609), ResourceStrings.GetString(-1988576598), ResourceStrings.GetString(-1988576591), ResourceStrings.GetString(-1988576580), ResourceStrings.GetString(-1988576696), ResourceStrings.GetString(-1988576684), ResourceStrings.GetString(-1988576672), ResourceStrings.GetString(-1988576660), ResourceStrings.GetString(-1988576648), ResourceStrings.GetString(-1988576764)};
    public double GetNarrowBarWidth() {
        return narrowBarWidth;
    }
    public void SetNarrowBarWidth(double value) {
        narrowBarWidth = value;
    }
    public double GetWideBarWidth() {
        return wideBarWidth;
    }
    public void SetWideBarWidth(double value) {
        wideBarWidth = value;
    }
    public double GetMediumBarWidth() {
        return mediumBarWidth;
    }
    public void SetMediumBarWidth(double value) {
        mediumBarWidth = value;
    }
    internal override void ResetShapes() {
        if (GetContent() == null || GetContent().Length == 0) {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!IsValidNumber(GetContent())) {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        RenderBars();
    }
    /// <summary>
    /// Returns false rather than throwing: text that is not numeric or overflows int makes
    /// int.Parse throw, and the catch turns that into false.
    /// </summary>
    public bool IsValidNumber(string value) {
        try {
            int number = int.Parse(value);
            // These are the same bounds Encode enforces, so content that passes here also passes
            // there.
            if (number < 3 || number > 131070) {
                return false;
            }
            if (BarcodeBase.IndexOf3(EncodedPatterns, value) > -1) {
                return false;
            }
            return true;
        } catch {
            return false;
        }
    }
    protected void RenderBars() {
        Encode(GetContent());
        {
            double width;
            char symbol;
            bool isBar;
            // Walks the string from its end, so bars are added in the reverse of the order Encode
            // appended them.
            int index = encodedPattern.Length - 1;
            for (; index >= 0; index--) {
                symbol = encodedPattern[index];
                if (symbol == '1') {
                    width = GetNarrowBarWidth();
                    isBar = true;
                } else if (symbol == '2') {
                    width = GetWideBarWidth();
                    isBar = true;
                } else {
                    width = GetMediumBarWidth();
                    isBar = false;
                }
                AddBar(isBar, width);
            }
        }
        if (GetShowGuards()) {
            SetLabel(GetContent());
        }
    }
    private void Encode(string value) {
        // Example: 5 is odd, so '1' is appended and number becomes (5 - 1) / 2 = 2, and a '0' gap
        // follows because 2 > 0. Then 2 is even, so '2' is appended and number becomes 0, with no
        // trailing gap. The result "102" is drawn reversed as wide bar, gap, narrow bar.
        int number = int.Parse(value);
        if (number < 3 || number > 131070) {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        int step = 0;
        // Each pass takes one bar: an even number takes a wide bar worth 2 and an odd one a narrow
        // bar worth 1, then the rest is halved. Gaps go only between bars.
        while (number > 0) {
            if (number % 2 == 0) {
                builder.Append('2');
                step = 2;
            } else {
                builder.Append('1');
                step = 1;
            }
            number = (number - step) / 2;
            if (number > 0) {
                builder.Append('0');
            }
        }
        encodedPattern = builder.ToString();
    }
}
