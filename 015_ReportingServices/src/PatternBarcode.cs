/*
 * Draws a start pattern, then each character's five-element pattern from BarPatterns followed by a
 * narrow space. When the reversed flag is set it adds a check character, then draws the stop
 * pattern and sets the readable result.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;

internal sealed class PatternBarcode : PostnetEncoder
{
    protected override void RenderBars()
    {
        AddPattern("wnnnn", "bwbwb");
        AddPattern("n", "w");

        foreach (char ch in GetText())
        {
            AddPattern((string)BarPatterns[ch], "bwbwb");
            AddPattern("n", "w");
        }

        if (GetIsReversed())
        {
            try
            {
                // char.Parse needs a one-character string, so a check value that formats longer
                // throws FormatException.
                char checksum = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                AddPattern((string)BarPatterns[checksum], "bwbwb");
                AddPattern("n", "w");
                SetTag(checksum);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        AddPattern("wnnnn", "bwbwb");

        if (GetShowCheck())
        {
            if (GetIsReversed() && GetShowFull())
                SetResult(GetText() + GetTag().ToString());
            else
                SetResult(GetText());
        }
    }

}
