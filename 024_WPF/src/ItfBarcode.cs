/*
 * Builds an interleaved 2 of 5 barcode on top of EanUpcBarcodeBase. SetText accepts only text that
 * matches a regex. EncodeDigits appends the inherited check digit and draws the digits in pairs,
 * one digit as bars and the next as spaces, between start and stop patterns.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using Neodynamic.WPF;

internal sealed class ItfBarcode : EanUpcBarcodeBase
{
    private ItfHmark startHmark;
    private ItfHmark stopHmark;

    public override string GetText()
    {
        return base.GetText();
    }

    /// <summary>
    /// Text that fails the regex throws 11000 and leaves the stored text unchanged.
    /// </summary>
    public override void SetText(string value)
    {
        if (Regex.IsMatch(value, StringTable.GetCachedString(-809527318)))
        {
            base.SetText(value);
            return;
        }
        throw new BarcodeException(11000);
    }

    public ItfHmark StartHmark()
    {
        return startHmark;
    }

    public void StartHmark(ItfHmark value)
    {
        startHmark = value;
    }

    public ItfHmark StopHmark()
    {
        return stopHmark;
    }

    public void StopHmark(ItfHmark value)
    {
        stopHmark = value;
    }

    protected override void EncodeDigits()
    {
        string sValue;
        try
        {
            // char.Parse needs the check digit's string form to be exactly one character.
            char cd = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
            sValue = base.GetText() + cd;
        }
        catch (Exception ex)
        {
            throw ex;
        }


        AddPattern(StringTable.GetCachedString(-809529710), @"(\w{5})");
        //add chars bars
        for (int i = 0; i < sValue.Length; i += 2)
        {
            string lettersBars = (string)charPatterns[sValue[i]];
            string spacesBars = (string)charPatterns[sValue[i + 1]];
            //generate 5 bars
            for (int j = 0; j < 5; j++)
            {
                // The first digit's bar widths and the second digit's space widths are added
                // alternately, five of each, so the two digits are interleaved.
                char ch = lettersBars[j];
                AddPattern(ch.ToString(CultureInfo.InvariantCulture), @"(\w{1})");
                ch = spacesBars[j];
                AddPattern(ch.ToString(CultureInfo.InvariantCulture), @"(\w{1})");
            }
        }

        AddPattern(StringTable.GetCachedString(-809530004), @"(\w{5})");
        if (GetRightAligned()) {
            // The caption groups the digits as 1, 2, 5, 5 and the rest, which needs at least 13
            // characters; for example, "12345678901231" becomes "1 23 45678 90123 1".
            SetCaption(sValue.Substring(0, 1) + " " + sValue.Substring(1, 2) + " " + sValue.Substring(3, 5) + " " + sValue.Substring(8, 5) + " " + sValue.Substring(13));
        }
    }

}
