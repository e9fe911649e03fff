/// <summary>
/// Encodes a validated digit string as a '*' pattern, a '-' pattern, each digit and a computed
/// check digit, each followed by a one-module space, and then a closing '*'. Patterns come from a
/// per-instance table filled by the constructor and share one static mask string. The check digit
/// is kept in the tag and can appear in the display text.
/// </summary>
internal sealed class PznBarcode : BarcodeSymbology {
    private System.Collections.Hashtable patterns;
    public PznBarcode() {
        InitializePatterns();
    }
    private static string patternMask = ResourceStrings.GetString(2108211528);
    private static string digitsPattern = ResourceStrings.GetString(2108200117);
    internal override void ResetBarCollection() {
        // Null or empty value text fails with code 10000 and text not matching the digit pattern
        // with 11000, both before any bars are reset.
        if (GetValueText() == null || GetValueText().Length == 0) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
        }
        if (!BarcodeSymbology.IsMatchPattern(GetValueText(), digitsPattern)) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
        base.ResetBarCollection();
        WriteBars();
    }
    /// <summary>
    /// Weighted sum mod 11: digit i is weighted i + 2 for six-digit input and i + 1 otherwise.
    /// Example: "123456" gives 2+6+12+20+30+42 = 112 and 112 % 11 = 2, so '2'. A remainder of 10
    /// has no digit and throws.
    /// </summary>
    public char ComputeCheckDigit(string data) {
        if (data != null && data.Length > 0) {
            int sum = 0;
            int weightOffset = data.Length == 6 ? 2 : 1;
            int checkDigit;
            for (int index = 0; index < data.Length; index++) {
                sum = sum + int.Parse(data[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * (index + weightOffset);
            }
            checkDigit = sum % 11;
            if (checkDigit == 10) {
                throw new System.Exception();
            }
            return checkDigit.ToString()[0];
        }
        else {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
        }
    }
    protected void WriteBars() {
        AddCharacter('*');
        AddCharacter('-');
        for (int index = 0; index < GetValueText().Length; index++) {
            AddCharacter(GetValueText()[index]);
        }
        // Any failure while computing the check digit, including remainder 10 or a non-digit
        // character, surfaces as BarcodeException 13000.
        try {
            char checkDigit = ComputeCheckDigit(GetValueText());
            AddCharacter(checkDigit);
            SetTag(checkDigit);
        }
        catch {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(13000);
        }
        // The closing '*' is added directly, without the trailing space that AddCharacter appends.
        AddPattern((string)patterns['*'], patternMask);
        if (GetShowChecksum()) {
            // With AutoSize on, the shown text also includes the check digit kept in the tag.
            if (GetAutoSize()) {
                SetCustomText(ResourceStrings.GetString(2108200075) + GetValueText() + GetTag().ToString());
            }
            else {
                SetCustomText(ResourceStrings.GetString(2108200075) + GetValueText());
            }
        }
    }
    private void AddCharacter(char character) {
        AddPattern((string)patterns[character], patternMask);
        AddBar(false, GetModuleWidth());
    }
    private void InitializePatterns() {
        patterns = new System.Collections.Hashtable();
        patterns.Add('0', ResourceStrings.GetString(2108211709));
        patterns.Add('1', ResourceStrings.GetString(2108211661));
        patterns.Add('2', ResourceStrings.GetString(2108211677));
        patterns.Add('3', ResourceStrings.GetString(2108211245));
        patterns.Add('4', ResourceStrings.GetString(2108211261));
        patterns.Add('5', ResourceStrings.GetString(2108211213));
        patterns.Add('6', ResourceStrings.GetString(2108211229));
        patterns.Add('7', ResourceStrings.GetString(2108211309));
        patterns.Add('8', ResourceStrings.GetString(2108211325));
        patterns.Add('9', ResourceStrings.GetString(2108211277));
        patterns.Add('-', ResourceStrings.GetString(2108218941));
        patterns.Add('*', ResourceStrings.GetString(2108219053));
    }
}
