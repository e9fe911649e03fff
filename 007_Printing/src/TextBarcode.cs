/*
 * Validates data by inserting a check character and matching the result against four resource
 * patterns. At build time it forces the label on, builds from a resource prefix, the data and a
 * computed check character, then wraps the built data in resource delimiters. The caption is
 * display text or the raw wrapped data, depending on showValue.
 */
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

    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string valueToEncode)
    {
        // cleanData is overwritten before validation, so a rejected value still replaces it.
        cleanData = Code39Utilities.InsertCheckChar(valueToEncode, ResourceStrings2.GetString(1460785981));
        if (BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785922)) ||
           BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785850)) ||
           BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785745)) ||
           BarcodeSymbology2.IsMatchPattern(cleanData, ResourceStrings2.GetString(1460785653)))
        {
            base.SetBarcodeData(cleanData);
            return;
        }
        throw new BarcodeException(11000);
    }

    protected override void BuildSymbol()
    {
        this.SetShowLabel(true);

        StringBuilder sbe = new StringBuilder(ResourceStrings2.GetString(1460785981));
        sbe.Append(cleanData); //append Data
        // The check character is computed over the prefix and the data together.
        sbe.Append(Code39Utilities.ComputeCheckChar(sbe.ToString()));

        base.SetBarcodeData(sbe.ToString());
        base.BuildSymbol();

        if (GetUseChecksum())
        {
            // This runs after base.BuildSymbol, so the wrapping changes only the data read
            // afterwards and the caption.
            base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + base.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
            if (showValue)
            {
                SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
            }
            else
            {
                SetCaption(base.GetBarcodeData());
            }
        }

    }
    #endregion

}
