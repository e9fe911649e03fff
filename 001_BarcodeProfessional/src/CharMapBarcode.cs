/*
 * Draws a barcode from the content. It emits a fixed opening pattern pair, then a pattern from
 * CharPatterns plus a fixed separator pair for each content character, then an optional check
 * digit when GetInverted() is set, then a closing pattern. The label is set only when guards are
 * shown.
 */
using System;
using System.Text;

internal sealed class CharMapBarcode : LuhnChecksumEncoder
{
    protected override void DrawBars()
    {
        AddPattern(ResourceStrings.GetString(-1988566088), ResourceStrings.GetString(-1988566080));
        AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));

        // CharPatterns is indexed by the char itself, so every content character must be a key in
        // it.
        for (int idx = 0; idx < GetContent().Length; idx++)
        {
            AddPattern((string)CharPatterns[GetContent()[idx]], ResourceStrings.GetString(-1988566080));
            AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));

        }

        if (GetInverted())
        {
            try
            {
                // Char.Parse needs a one-character string, so ComputeCheckDigit must give a single
                // digit 0–9. That char is then looked up in CharPatterns like a content character
                // and kept as the tag.
                char checkDigit = Char.Parse(ComputeCheckDigit().ToString(System.Globalization.CultureInfo.InvariantCulture));

                AddPattern((string)CharPatterns[checkDigit], ResourceStrings.GetString(-1988566080));
                AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
                SetTag(checkDigit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        AddPattern(ResourceStrings.GetString(-1988566088), ResourceStrings.GetString(-1988566080));
        if (GetShowGuards())
        {
            if (GetInverted() && GetShowChecksum())
                SetLabel(GetContent() + GetTag().ToString());
            else
                SetLabel(base.GetContent());
        }
    }
}
