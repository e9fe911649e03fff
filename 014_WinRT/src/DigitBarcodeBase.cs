/*
 * Checks the content against a pattern and then draws a linear symbol. The symbol is a start
 * pattern, then each character's element string from digitPatterns, with a fixed separator after
 * every element, then an optional check digit and a stop pattern. Build runs the checks, then
 * base.Build, then EncodeDigitPairs. The constructor fills digitPatterns through LoadDigitMap,
 * which derived encoders can override, as they can EncodeDigitPairs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Industrial 2 of 5, and the base of the other 2 of 5 encoders: each digit is looked up in
/// digitPatterns and its five elements are drawn as bars, each followed by a space. Ported from
/// part 013's DigitPatternBarcode onto this part's BarcodeBase; its lookups read part 013's table.
/// </summary>
internal class DigitBarcodeBase : BarcodeBase
{
    /// <summary>
    /// Holds exactly the ten keys '0' to '9'. Each element character of a value is passed to
    /// AppendPattern as its own pattern.
    /// </summary>
    protected Dictionary<char, string> digitPatterns;

    public DigitBarcodeBase()
    {
        // Because LoadDigitMap is virtual and called here, an override runs before the body of any
        // derived constructor.
        LoadDigitMap();
    }

    internal override void Build()
    {
        if (Content() == null || Content().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        // EncodeDigitPairs indexes digitPatterns by every content character, and a character with
        // no entry would throw KeyNotFoundException, so both checks must come first.
        if (!BarcodeBase.IsMatch(Content(), StringTable.abv(1554886812)))
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }
        base.Build();
        EncodeDigitPairs();
    }

    /// <summary>
    /// Returns the mod-10 check digit: starting from the rightmost digit, positions alternate
    /// between weight 3 and weight 1. For "123": 3*(3+1)+2 = 14, and the check digit is 10-4 = 6.
    /// </summary>
    public new int Caption()
    {
        if (Content() != null && Content().Length > 0)
        {
            int position;
            int checkDigit;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = true;
            for (position = Content().Length - 1; position >= 0; position--)
            {
                if (odd)
                {
                    // int.Parse throws on any non-digit character, so this relies on content the
                    // caller has already validated.
                    oddSum += int.Parse(Content()[position].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(Content()[position].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            // For "55", the rightmost 5 weighs 3 and the other weighs 1, giving 15 + 5 = 20,
            // remainder 0, so the check digit stays 0.
            checkDigit = (oddSum * 3 + evenSum) % 10;
            // When the remainder is 0 the check digit is 0, not 10.
            if (checkDigit != 0)
            {
                checkDigit = 10 - checkDigit;
            }
            return checkDigit;
        }
        throw new Exception(StringTable.abv(1554885473));
    }

    protected virtual void EncodeDigitPairs()
    {
        this.AppendPattern(StringTable.abv(1554882206), StringTable.abv(1554885548));
        string pattern;
        for (int position = 0; position < Content().Length; position++)
        {
            pattern = digitPatterns[Content()[position]];
            for (int bit = 0; bit < pattern.Length; bit++)
            {
                this.AppendPattern(pattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554885576));
                this.AppendPattern(StringTable.abv(1554877604), StringTable.abv(1554877604));
            }
        }
        if (this.Inverted())
        {
            // Caption() here is the int overload and returns 0 to 9, so its text is a single
            // character that is also a digitPatterns key.
            char checkChar = Caption().ToString(CultureInfo.InvariantCulture)[0];
            string checkPattern = digitPatterns[checkChar];
            for (int bit = 0; bit < checkPattern.Length; bit++)
            {
                this.AppendPattern(checkPattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554885576));
                this.AppendPattern(StringTable.abv(1554877604), StringTable.abv(1554877604));
            }
            // Stores the check character so that the caption built below can append it.
            this.Tag(checkChar);
        }
        this.AppendPattern(StringTable.abv(1554882211), StringTable.abv(1554884872));
        if (this.ShowGuard())
        {
            // The caption gets the check digit only when it was encoded and digits are shown.
            // Otherwise the content alone is used.
            if (this.Inverted() && this.ShowDigits())
            {
                this.Caption(Content() + Tag().ToString());
            }
            else
            {
                this.Caption(Content());
            }
        }
    }

    /// <summary>
    /// Builds a fresh dictionary on every call, so an override can replace the whole table.
    /// </summary>
    protected virtual void LoadDigitMap()
    {
        digitPatterns = new Dictionary<char, string>();
        digitPatterns.Add('0', StringTable.abv(1554884892));
        digitPatterns.Add('1', StringTable.abv(1554884916));
        digitPatterns.Add('2', StringTable.abv(1554884920));
        digitPatterns.Add('3', StringTable.abv(1554884940));
        digitPatterns.Add('4', StringTable.abv(1554884944));
        digitPatterns.Add('5', StringTable.abv(1554884964));
        digitPatterns.Add('6', StringTable.abv(1554884968));
        digitPatterns.Add('7', StringTable.abv(1554884988));
        digitPatterns.Add('8', StringTable.abv(1554884224));
        digitPatterns.Add('9', StringTable.abv(1554882186));
    }
}
