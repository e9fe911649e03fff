/*
 * Lays out bars from the inherited pattern table. It emits a start pattern and separator, then
 * each data character followed by the same separator. A check character is added only when the
 * label is shown, and the end pattern is identical to the start. The caption is set only when
 * checksums are used, and it appends the Tag check character under the same condition.
 */
using System;
using System.Globalization;
using System.Text;
using Neodynamic.SDK.Printing;
using SkiaSharp;

internal sealed class Code39CheckBarcode : EncodedBarcodeBase
{
    protected override void BuildBars()
    {
        AddPattern(ResourceStrings2.GetString(1460764794), ResourceStrings2.GetString(1460764866)); //start character

        AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));

        for (int i = 0; i < GetBarcodeData().Length; i++)
        {
            AddPattern((string)patternTable[GetBarcodeData()[i]], ResourceStrings2.GetString(1460764866));
            AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
        }

        if (GetShowLabel())
        {
            try
            {
                // The text of ComputeCheckDigit must be exactly one character for char.Parse; any
                // exception is rethrown unchanged.
                char checksum = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                AddPattern((string)patternTable[checksum], ResourceStrings2.GetString(1460764866));
                AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
                SetTag(checksum);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // The end uses the same pattern and mask strings as the start.
        AddPattern(ResourceStrings2.GetString(1460764794), ResourceStrings2.GetString(1460764866)); //end char

        if (GetUseChecksum())
        {
            if (GetShowLabel() && GetEnabled())
                SetCaption(GetBarcodeData() + GetTag().ToString());
            else
                SetCaption(GetBarcodeData());
        }
    }
}
