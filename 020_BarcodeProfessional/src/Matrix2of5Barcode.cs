/*
 * Encodes each digit on its own rather than in pairs. The symbol is a start pattern, then each
 * digit's pattern followed by a fixed separating element, then an optional check digit, and the
 * start pattern again as the stop.
 */
using System;
using System.Text;

internal sealed class Matrix2of5Barcode : BarcodeWriterBase
{
    protected override void EncodeDigits()
    {
        AddPattern(ResourceStrings.GetString(-1988566088), ResourceStrings.GetString(-1988566080));
        AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));

        for (int idx = 0; idx < GetValueText().Length; idx++)
        {
            AddPattern((string)charPatterns[GetValueText()[idx]], ResourceStrings.GetString(-1988566080));
            AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));

        }

        // The check digit goes after the data and before the stop. SetTag keeps it so the label
        // can append it when GetAutoSize() is also true.
        if (GetIsDrawn())
        {
            try
            {
                // char.Parse throws unless the check digit is a single character, 0 to 9.
                char checkDigit = Char.Parse(ComputeCheckDigit().ToString(System.Globalization.CultureInfo.InvariantCulture));

                AddPattern((string)charPatterns[checkDigit], ResourceStrings.GetString(-1988566080));
                AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
                SetTag(checkDigit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        AddPattern(ResourceStrings.GetString(-1988566088), ResourceStrings.GetString(-1988566080));
        if (GetShowChecksum())
        {
            if (GetIsDrawn() && GetAutoSize())
                SetCustomText(GetValueText() + GetTag().ToString());
            else
                SetCustomText(base.GetValueText());
        }
    }
}
