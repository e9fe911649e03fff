/*
 * Rewrites pipe-separated input as newline-separated compound data before the base text layout
 * runs. At least two parts are required. Example: "A|B|C" becomes a fixed header, A, 2, a second
 * fixed string, B and C, each on its own line.
 */
using System;
using System.Text;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class CompositeBarcode : TextBarcodeBase
{
    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        char fieldSep = '\n';

        string[] Separators = GetBarcodeData().Split(new char[] { '|' });

        if (Separators.Length < 2)
        {
            throw new BarcodeException(11000);
        }

        StringBuilder compoundData = new StringBuilder(ResourceStrings2.GetString(1460779089));
        compoundData.Append(fieldSep);
        compoundData.Append(Separators[0]);
        compoundData.Append(fieldSep);
        compoundData.Append('2');
        compoundData.Append(fieldSep);
        compoundData.Append(ResourceStrings2.GetString(1460779047));

        for (int i = 1; i < Separators.Length; i++)
        {
            compoundData.Append(fieldSep);
            compoundData.Append(Separators[i]);
        }

        // Overwrites the stored data, so a later call works on this rebuilt string rather than the
        // original input.
        base.SetBarcodeData(compoundData.ToString()); //prepare for composite symbology

        base.InitializeLayout();
    }
}
