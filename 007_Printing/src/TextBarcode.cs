using System.Text;

using Neodynamic.SDK.Printing;


internal sealed class TextBarcode : BarcodeBase
{
    #region Symbology class implementation
    private bool showValue = true;
    private string cleanData = string.Empty;

    public bool GetShowValue()
    {
        return showValue;
    }

    public void SetShowValue(bool showValue)
    {
        this.showValue = showValue;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string valueToEncode)
    {
        // The check character is inserted before validation, so the four patterns must accept the
        // data with it in place. If none matches, error 11000 is thrown.
        cleanData = Code39Utilities.InsertCheckChar(valueToEncode, ResourceStrings2.GetString(1460785981));
        if (BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785922)) ||
           BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785850)) ||
           BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785745)) ||
           BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785653)))
        {
            base.SetText(cleanData);
            return;
        }
        throw new BarcodeException(11000);
    }

    protected override void Encode()
    {
        this.SetShowLabel(true);

        // The prefix, the cleaned data and a freshly computed check character form the encoded
        // text.
        StringBuilder sbe = new StringBuilder(ResourceStrings2.GetString(1460785981));
        sbe.Append(cleanData); //append Data
        sbe.Append(Code39Utilities.ComputeCheckChar(sbe.ToString()));

        base.SetText(sbe.ToString());
        // Encoding happens before the delimiters are added at 469, so the delimiters only affect
        // the text and caption.
        base.Encode();

        if (GetUseChecksum())
        {
            base.SetText(ResourceStrings2.GetString(1460777883) + base.GetText() + ResourceStrings2.GetString(1460777883));
            if (showValue)
            {
                SetCaption(Code39Utilities.ToDisplayText(base.GetText()));
            }
            else
            {
                SetCaption(base.GetText());
            }
        }

    }
    #endregion

}
