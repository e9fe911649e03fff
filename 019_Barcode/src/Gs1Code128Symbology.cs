/*
 * Applies a check digit to incoming data and accepts it only if it matches one of four
 * resource-held patterns. At build time the stored value is recomposed as a resource prefix, that
 * value and a Mod43CheckChar character. When the AI-prefix flag is set, this is framed by further
 * resource strings and escapes are enabled. The result then goes to the base encoder, and a
 * validated build also sets the encoded text.
 */
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Gs1Code128Symbology : QrCodeEncoder
{
    private bool encodedOutput = true;

    private bool hasAiPrefix;

    /// <summary>
    /// Holds the ApplyCheckDigit result from SetData; BuildOutput composes from this field rather
    /// than from base data, so SetData must have run first.
    /// </summary>
    private string data = string.Empty;

    public bool GetEncodedOutput()
    {
        return encodedOutput;
    }

    public void SetEncodedOutput(bool value)
    {
        encodedOutput = value;
    }

    public bool GetHasAiPrefix()
    {
        return hasAiPrefix;
    }

    public void SetHasAiPrefix(bool value)
    {
        hasAiPrefix = value;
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
        // On rejection nothing reaches base data, and the exception carries code 11000.
        throw new BarcodeException(11000);
    }

    protected override void BuildOutput()
    {
        StringBuilder builder = new StringBuilder(EmbeddedResourceStrings.GetString(821046971));
        builder.Append(data);
        builder.Append(Code39Helper.Mod43CheckChar(builder.ToString()));
        // Overwrites base data, so after a build GetData returns the composed text, not the value
        // given to SetData.
        base.SetData(builder.ToString());
        if (GetHasAiPrefix())
        {
            string delimiter = EmbeddedResourceStrings.GetString(821046912);
            string suffix = EmbeddedResourceStrings.GetString(821046936);
            base.SetData(EmbeddedResourceStrings.GetString(821046956) + delimiter + EmbeddedResourceStrings.GetString(821046962) + EmbeddedResourceStrings.GetString(821046932) + base.GetData() + delimiter + suffix);
            SetEnableEscapes(true);
        }
        base.BuildOutput();
        if (GetIsValidated())
        {
            base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
            if (encodedOutput)
            {
                SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
                return;
            }
            SetEncodedText(base.GetData());
        }
    }
};
