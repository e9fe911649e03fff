/*
 * Validates data against a fixed character set, runs the base layout, then emits one pattern code
 * per character after upper-casing the data with the invariant culture.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;
using SkiaSharp;

internal sealed class UpperCaseBarcode : BarcodeSymbology2
{
    private static string validChars = ResourceStrings2.GetString(1460780300);

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validChars))
        {
            throw new BarcodeException(11000);
        }

        base.InitializeLayout();

        BuildBars();

    }

    protected void BuildBars()
    {
        // Upper-casing applies only to encoding; the caption below keeps the original casing.
        string IdentString = GetBarcodeData().ToUpperInvariant();

        for (int i = 0; i < IdentString.Length; i++)
        {
            this.AddPatternCode(IdentString[i]);
        }

        if (GetUseChecksum())
        {
            SetCaption(GetBarcodeData());
        }
    }
}
