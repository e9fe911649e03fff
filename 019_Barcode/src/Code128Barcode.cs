/*
 * Restricts the data to a fixed pattern, completes 19-character input with an EAN-style check
 * digit, and shows the text in groups of four. The base symbol does the encoding, set here to code
 * set C with the checksum on.
 */
using Neodynamic.Web.MVC.Barcode;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class Code128Barcode : Code128Symbol
{
    private string fullData = string.Empty;

    public Code128Barcode()
    {
        base.SetIncludeChecksum(true);
        base.CodeSet(Code128.C);
    }

    [SpecialName]
    public override string GetData()
    {
        return base.GetData();
    }

    [SpecialName]
    public override void SetData(string value)
    {
        if (!BarcodeBase.MatchesPattern(value, EmbeddedResourceStrings.GetString(821082032)))
        {
            throw new BarcodeException(0x2af8);
        }
        // A 19-character value becomes 20 characters with the computed check digit appended; other
        // lengths pass through unchanged.
        if (value.Length == 0x13)
        {
            this.fullData = value + BarcodeBase.CalculateEanCheckDigit(value);
        }
        else
        {
            this.fullData = value;
        }
        base.SetData(this.fullData);
    }

    protected override void BuildSymbols()
    {
        base.BuildSymbols();
        if (base.GetIsValidated())
        {
            // Joins four 4-character groups with a separator string, then adds everything from
            // index 16 on. For example, 20 characters give groups 0-3, 4-7, 8-11 and 12-15 plus a
            // final four. Data shorter than 16 characters makes Substring throw
            // ArgumentOutOfRangeException.
            base.SetEncodedText(this.fullData.Substring(0, 4) + EmbeddedResourceStrings.GetString(821040655) + this.fullData.Substring(4, 4) + EmbeddedResourceStrings.GetString(821040655) + this.fullData.Substring(8, 4) + EmbeddedResourceStrings.GetString(821040655) + this.fullData.Substring(12, 4) + EmbeddedResourceStrings.GetString(821040655) + this.fullData.Substring(0x10));
        }
    }
}
