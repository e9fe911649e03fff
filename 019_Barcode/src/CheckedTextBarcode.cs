/*
 * Checks text against a character set, then encodes it with a fixed leading character and a
 * checksum while keeping the caller's text as the visible data.
 */
using Neodynamic.Web.MVC.Barcode;

internal sealed class CheckedTextBarcode : Gs1CompositeBarcode
{
    string rawData = string.Empty;

    internal static string validChars = EmbeddedResourceStrings.GetString(821081990);

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        if (!BarcodeBase.MatchesPattern(value, validChars))
        {
            throw new BarcodeException(11000);
        }

        rawData = value;
        base.SetData(value);
    }

    protected override void EncodeBars()
    {
        SetIncludeChecksum(true);

        char B = 'Ó';

        // The prefix goes in through base.SetData, which skips the check above. The unprefixed
        // text is put back right after encoding, so GetData never shows the prefix.
        base.SetData(B + rawData);
        base.EncodeBars();
        base.SetData(rawData);

        if (GetIsValidated())
        {
            SetEncodedText(rawData);
        }
    }
}
