/*
 * Draws a guard pattern, then each digit of Code() followed by a separator pattern, an optional
 * check digit with its own separator, and a closing guard, all placed left to right through
 * AddPattern. Digit and guard patterns share one width string and the separators use another.
 * InitPatternTable fills barPatternByDigit, which WriteDigits reads for both the data digits and
 * the check digit, so the table must be filled before WriteDigits runs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Matrix 2 of 5: a guard pattern, then each digit followed by a separator, then an optional
/// check digit, then a closing guard. Ported from the twin in part 014 (CheckDigitBarcode).
/// </summary>
internal sealed class DigitPatternWriter : DigitPatternBarcode
{
    public DigitPatternWriter()
    {
    }

    protected override void WriteDigits()
    {
        this.AddPattern(ResourceStrings.GetString(1721516873), ResourceStrings.GetString(1721519317));
        this.AddPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
        // Each character of Code() is a key into barPatternByDigit, which holds only '0' to '9';
        // any other character throws KeyNotFoundException here.
        for (int xi = 0; xi < Code().Length; xi++)
        {
            this.AddPattern(barPatternByDigit[Code()[xi]], ResourceStrings.GetString(1721519317));
            this.AddPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
        }

        if (this.AddChecksum())
        {
            // Only the first character of the check digit's text is kept, so it can be used as a
            // table key like a data digit and stored with SetChecksum.
            char ccd = this.ComputeCheckDigit().ToString()[0];
            this.AddPattern(barPatternByDigit[ccd], ResourceStrings.GetString(1721519317));
            this.AddPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
            this.SetChecksum(ccd);
        }

        this.AddPattern(ResourceStrings.GetString(1721516873), ResourceStrings.GetString(1721519317));

        if (DisplayCode())
        {
            // The check digit joins the shown text only when it is both encoded and meant to be
            // displayed; otherwise the text is the data alone.
            if (this.AddChecksum() && DisplayChecksum())
            {
                this.SetDisplayText(Code() + GetChecksum().ToString());
            }
            else
            {
                this.SetDisplayText(Code());
            }
        }
    }

    protected override void InitPatternTable()
    {
        barPatternByDigit = new Dictionary<char, string>();
        barPatternByDigit.Add('0', ResourceStrings.GetString(1721519297));
        barPatternByDigit.Add('1', ResourceStrings.GetString(1721519337));
        barPatternByDigit.Add('2', ResourceStrings.GetString(1721519333));
        barPatternByDigit.Add('3', ResourceStrings.GetString(1721519249));
        barPatternByDigit.Add('4', ResourceStrings.GetString(1721519245));
        barPatternByDigit.Add('5', ResourceStrings.GetString(1721519289));
        barPatternByDigit.Add('6', ResourceStrings.GetString(1721519285));
        barPatternByDigit.Add('7', ResourceStrings.GetString(1721519265));
        barPatternByDigit.Add('8', ResourceStrings.GetString(1721516893));
        barPatternByDigit.Add('9', ResourceStrings.GetString(1721531253));
    }
}
