/*
 * Lays out bars from the inherited pattern table with no check character. It emits a start
 * pattern, each data character followed by a fixed separator pattern, and then an end pattern.
 * When checksums are used, the caption is the data itself.
 */
using System.Text;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class PlainCode39Barcode : EncodedBarcodeBase
{
    protected override void BuildBars()
    {
        AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));

        for (int i = 0; i < GetBarcodeData().Length; i++)
        {
            AddPattern((string)patternTable[GetBarcodeData()[i]], ResourceStrings2.GetString(1460764866));
            AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
        }

        AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));

        if (GetUseChecksum())
        {
            SetCaption(GetBarcodeData());
        }
    }
}
