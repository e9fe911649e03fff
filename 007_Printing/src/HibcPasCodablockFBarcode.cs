/// <summary>
/// Wraps HIBC data for Code128Barcode3. SetBarcodeData inserts a check character, checks the result
/// against four resource patterns and stores it. calcWidths rebuilds the final string from hibcData
/// on every call, then computes widths and the caption.
/// </summary>
internal sealed class HibcPasCodablockFBarcode : Code128Barcode3
{
    private bool invertOutput = true;
    private string hibcData = string.Empty;

    public HibcPasCodablockFBarcode()
    {
    }

    public bool GetInvertOutput()
    {
        return invertOutput;
    }

    public void SetInvertOutput(bool value)
    {
        invertOutput = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetBarcodeData(string value)
    {
        // On a mismatch, BarcodeException 11000 is thrown and the base data stays unchanged,
        // though hibcData already holds the new value.
        hibcData = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460785981));
        if (BarcodeSymbology2.IsMatchPattern(hibcData, ResourceStrings2.GetString(1460785922)) || (BarcodeSymbology2.IsMatchPattern(hibcData, ResourceStrings2.GetString(1460785850)) || BarcodeSymbology2.IsMatchPattern(hibcData, ResourceStrings2.GetString(1460785745)) || BarcodeSymbology2.IsMatchPattern(hibcData, ResourceStrings2.GetString(1460785653))))
        {
            base.SetBarcodeData(hibcData);
            return;
        }

        throw new Neodynamic.SDK.Printing.BarcodeException(11000);
    }

    protected override void calcWidths()
    {
        // Starts from hibcData rather than the current base data, so repeated calls do not pile up
        // prefixes. The check character is computed over prefix plus data.
        System.Text.StringBuilder data = new System.Text.StringBuilder(ResourceStrings2.GetString(1460785981));
        data.Append(hibcData);
        data.Append(Code39Utilities.ComputeCheckChar(data.ToString()));
        base.SetBarcodeData(data.ToString());
        base.calcWidths();
        if (GetUseChecksum())
        {
            // When invertOutput is true (the default), the caption is the converted display text;
            // otherwise it is the raw encoded string.
            if (invertOutput)
            {
                SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
                return;
            }

            SetCaption(base.GetBarcodeData());
        }
    }
}
