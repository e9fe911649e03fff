/*
 * Builds a digit symbol as a chain of bar patterns fetched from resources. LoadDigitMap fills the
 * shared digitPatterns table. EncodeDigitPairs reads that table to emit a fixed opening, one
 * pattern plus separator per content digit, an optional extra digit and a fixed closing, and then
 * may rewrite the caption. The table must be filled before encoding runs, or the lookups fail on a
 * null map.
 */
using System;
using System.Collections.Generic;

internal sealed class CheckDigitBarcode : DigitBarcodeBase
{
    public CheckDigitBarcode()
    {
    }


    #region "Overriden Methods"
    protected override void EncodeDigitPairs()
    {
        this.AppendPattern(ResourceStrings.GetString(1721516873), ResourceStrings.GetString(1721519317));
        this.AppendPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
        // Each content character must be a key from '0' to '9' in digitPatterns; any other
        // character throws KeyNotFoundException here.
        for (int xi = 0; xi < Content().Length; xi++)
        {
            this.AppendPattern(digitPatterns[Content()[xi]], ResourceStrings.GetString(1721519317));
            this.AppendPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
        }

        // In inverted mode, the first character of the current caption is encoded as an extra
        // digit and stored through Tag, so the caption step below can show it. An empty caption
        // throws here, and the exception reaches the caller.
        if (this.Inverted())
        {
            try
            {

                char ccd = this.Caption().ToString()[0];
                this.AppendPattern(digitPatterns[ccd], ResourceStrings.GetString(1721519317));
                this.AppendPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));

                this.Tag(ccd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        this.AppendPattern(ResourceStrings.GetString(1721516873), ResourceStrings.GetString(1721519317));

        // The caption is rewritten only when ShowGuard is on. The extra digit is appended only
        // when it was encoded and digits are shown; for example, content 12345 with tag 7 gives
        // 123457.
        if (ShowGuard())
        {
            if (this.Inverted() && ShowDigits())
            {
                this.Caption(Content() + Tag().ToString());
            }
            else
            {
                this.Caption(Content());
            }

        }
    }

    protected override void LoadDigitMap()
    {
        // Each call builds a new dictionary, so loading the map again never raises a duplicate-key
        // error.
        digitPatterns = new Dictionary<char, string>();
        digitPatterns.Add('0', ResourceStrings.GetString(1721519297));
        digitPatterns.Add('1', ResourceStrings.GetString(1721519337));
        digitPatterns.Add('2', ResourceStrings.GetString(1721519333));
        digitPatterns.Add('3', ResourceStrings.GetString(1721519249));
        digitPatterns.Add('4', ResourceStrings.GetString(1721519245));
        digitPatterns.Add('5', ResourceStrings.GetString(1721519289));
        digitPatterns.Add('6', ResourceStrings.GetString(1721519285));
        digitPatterns.Add('7', ResourceStrings.GetString(1721519265));
        digitPatterns.Add('8', ResourceStrings.GetString(1721516893));
        digitPatterns.Add('9', ResourceStrings.GetString(1721531253));
    }
    #endregion
}
