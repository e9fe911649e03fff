/*
 * Code 128 barcode that shows its label and uses option C. It accepts data only when the data
 * matches a resource pattern, and keeps a raw copy of it. When a checksum is used, it rebuilds the
 * caption as four groups cut from that raw copy.
 */
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class Code128Barcode2 : BarcodeBase
{
    private string rawData = string.Empty;

    public Code128Barcode2() : base()
    {
        SetShowLabel(true);
        SetCode128Options(Code128.C);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetBarcodeData(string value)
    {
        if (BarcodeSymbology2.IsMatchPattern(value, ResourceStrings2.GetString(1460789175)))
        {
            rawData = value;
            base.SetBarcodeData(value);
            return;
        }

        // Non-matching data leaves both the raw copy and the base data unchanged.
        throw new Neodynamic.SDK.Printing.BarcodeException(11000);
    }

    protected override void BuildSymbol()
    {
        base.BuildSymbol();
        if (GetUseChecksum())
        {
            // The raw data needs at least 10 characters; e.g. 12 characters split into groups of
            // 2, 2, 6 and 2, joined by one resource separator.
            SetCaption(rawData.Substring(0, 2) + ResourceStrings2.GetString(1460767108) + rawData.Substring(2, 2) + ResourceStrings2.GetString(1460767108) + rawData.Substring(4, 6) + ResourceStrings2.GetString(1460767108) + rawData.Substring(10));
        }
    }
}
