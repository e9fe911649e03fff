using System.Text.RegularExpressions;

/// <summary>
/// DHL AWB: Code 39 whose input is checked by the DHL AWB pattern (the one BarcodeUtils checks
/// too) and whose check character is a mod 7 digit. Created by BarcodeSettings; ported from the
/// twins in the printing and MVC libraries.
/// </summary>
internal sealed class RegexValidatedEncoder : Code39Barcode
{
    public override bool IsValidInput(string value)
    {
        return Regex.IsMatch(value, ResourceStrings.GetString(-1988562929));
    }

    /// <summary>
    /// Uses a mod-7 check digit and takes the first character of its text.
    /// </summary>
    protected internal override char ComputeCheckCharacter()
    {
        return BarcodeBase.CalculateMod7Checksum(this.GetContent()).ToString()[0];
    }
}
