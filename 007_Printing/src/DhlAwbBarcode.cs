/*
 * Code 39 encoder variant that accepts only data matching a fixed regular expression and uses the
 * first character of the BarcodeSymbology2 modulo-7 check digit as its checksum.
 */
using System.Text;
using System.Text.RegularExpressions;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class DhlAwbBarcode : Code39Encoder
{
    public override bool IsValidInput(string data)
    {
        return Regex.IsMatch(data, ResourceStrings2.GetString(1460780263));
    }

    protected internal override char ComputeChecksum()
    {
        return BarcodeSymbology2.CalculateMod7CheckDigit(this.GetBarcodeData()).ToString()[0];
    }
}
