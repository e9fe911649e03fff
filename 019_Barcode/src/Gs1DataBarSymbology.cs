/*
 * Validates data the same way as Gs1Code128Symbology. On each encode it turns off the base
 * checksum and extended mode, and builds a resource prefix, the data and its own Mod43CheckChar
 * character. The base class then encodes that string, and a validated encode also sets the encoded
 * text.
 */
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Gs1DataBarSymbology : Code39Barcode
{
    private bool encodedOutput = true;

    private string data = string.Empty;

    public bool GetEncodedOutput()
    {
        return encodedOutput;
    }

    public void SetEncodedOutput(bool value)
    {
        encodedOutput = value;
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        data = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821046971));
        if (BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821046976)) || BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821046840)) || BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821045663)) || BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821045747)))
        {
            base.SetData(data);
            return;
        }
        throw new BarcodeException(11000);
    }

    protected override void Encode()
    {
        // Forced off on every encode, so values set earlier through these setters do not carry
        // into encoding.
        SetIncludeChecksum(false);
        SetExtendedMode(false);
        StringBuilder builder = new StringBuilder(EmbeddedResourceStrings.GetString(821046971));
        builder.Append(data);
        builder.Append(Code39Helper.Mod43CheckChar(builder.ToString()));
        base.SetData(builder.ToString());
        base.Encode();
        if (GetIsValidated())
        {
            if (encodedOutput)
            {
                SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
                return;
            }
            // Unlike Gs1Code128Symbology, base data is not wrapped with a resource string before
            // being published.
            SetEncodedText(base.GetData());
        }
    }
};
