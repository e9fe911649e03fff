using System;

/// <summary>
/// Australia Post domestic eParcel: Code 128 in Auto with FNC1 before the 8-character prefix
/// field and after the 3-character field that follows it. Ported from the twin in part 014
/// (Gs1Code128Barcode).
/// </summary>
internal sealed class AustraliaPostDomesticEParcelBarcode2 : ChecksumBarcodeBase
{
    private string _content = string.Empty;

    public AustraliaPostDomesticEParcelBarcode2()
    {
    }

    internal static string ValidPattern = ResourceStrings.GetString(1721519925);

    public override string Code()
    {
        return base.Code();
    }

    public override void Code(string value)
    {
        this._content = value.ToUpperInvariant();

        if (!BarcodeBase.IsMatch(this._content, AustraliaPostDomesticEParcelBarcode2.ValidPattern))
        {
            throw new Exception(ResourceStrings.GetString(1721520064));
        }
        base.Code(this._content);
    }

    protected override void Compose()
    {
        this.AddChecksum(true);

        // Hexadecimal 0xCB or 203 in decimal
        char fnc1 = '\u00CB';
        base.SetSubset(Code128.Auto);

        string codeData = fnc1 + _content.Substring(0, 8) +
                        '\u00C9' + _content.Substring(8, 3) +
                        fnc1 + _content.Substring(11);

        base.Code(codeData);

        base.Compose();

        if (DisplayCode())
        {
            // Substring(8, 16) needs at least 24 characters, so a shorter value throws here when
            // the text is shown.
            this.SetDisplayText(ResourceStrings.GetString(1721520020) + _content.Substring(8, 16));
        }
    }
}
