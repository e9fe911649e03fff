/*
 * Accepts input only when it matches one resource-held regular expression, and uses the first
 * character of CalculateMod7CheckDigit over the data as checksum.
 */
using System.Text.RegularExpressions;

internal sealed class PatternCheckedSymbology : Code39Barcode
{
    public override bool IsValidInput(string value)
    {
        return Regex.IsMatch(value, EmbeddedResourceStrings.GetString(821037643));
    }

    protected internal override char ComputeChecksum()
    {
        return BarcodeBase.CalculateMod7CheckDigit(GetData()).ToString()[0];
    }
};
