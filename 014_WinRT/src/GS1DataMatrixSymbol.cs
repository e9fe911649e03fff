using System;

/// <summary>
/// GS1 DataMatrix: encodes the value as a DataMatrix with escapes turned on; "(AI)data" input is
/// flattened first and the 'È' separators are replaced by the FNC1 prefix value. Ported from part
/// 013's PrefixedValue onto this part's DataMatrixBarcode; its lookups read part 013's table.
/// </summary>
internal sealed class GS1DataMatrixSymbol : DataMatrixBarcode
{
    public GS1DataMatrixSymbol()
        : base()
    {
    }

    protected override void LayoutRectangles()
    {
        // The caption is taken from the unexpanded content, so it must be set before the content
        // is rewritten below.
        if (ShowGuard() && string.IsNullOrEmpty(((BarcodeBase)this).Caption()))
        {
            ((BarcodeBase)this).Caption(Code128Barcode.AppendDigits(Content()));
        }

        ShowText(true);
        string dataToEncode = Code128Barcode.Caption(Content());

        // Overwrites the content, so running this method a second time expands the already
        // rewritten value.
        Content(StringTable.Get(1554874959) + dataToEncode.Replace('È'.ToString(), StringTable.Get(1554874959)));

        base.LayoutRectangles();
    }
}
