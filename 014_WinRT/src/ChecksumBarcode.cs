/*
 * Encodes a string of decimal digits as a bar pattern. Build checks the content against a pattern
 * and lets the base class prepare. EncodeData then appends an edge pattern, one table pattern per
 * digit, an optional check digit and the same edge pattern again, and sets the caption. The
 * constructor fills the digit table through the virtual InitializeDigitPatterns, so a subclass's
 * table is used for every build.
 */
using System;
using System.Collections.Generic;

internal class ChecksumBarcode : BarcodeBase
{
    /// <summary>
    /// Keyed by digit character. EncodeData throws KeyNotFoundException for any content character
    /// that has no entry.
    /// </summary>
    internal Dictionary<char, string> DigitPatterns;
    public ChecksumBarcode()
    {
        InitializeDigitPatterns();
    }

    private static string contentPattern = ResourceStrings.GetString(1721521519);

    public override string Content()
    {
        // Validation, the check digit and the encoding all read the content through this method,
        // so they all see it with this fixed substring removed.
        return base.Content().Replace(ResourceStrings.GetString(1721519150), string.Empty);
    }

    public override void Content(string a)
    {
        base.Content(a);
    }

    internal override void Build()
    {
        if (Content() == null & Content().Length == 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(1721518272));
        }
        if (!BarcodeBase.IsMatch(Content(), contentPattern))
        {
            throw new ArgumentException(ResourceStrings.GetString(1721518253));
        }
        base.Build();
        EncodeData();
    }

    /// <summary>
    /// The check digit raises the digit sum to the next multiple of ten. For "123" the sum is 6, so
    /// the digit is 4; a sum of 20 gives 0. A non-digit character makes int.Parse throw, and null
    /// or empty content throws.
    /// </summary>
    public int Caption()
    {
        if (Content() != null && Content().Length > 0)
        {
            int ssize = 0;
            for (int i = 0; i < Content().Length; i++)
            {
                ssize = ssize + int.Parse(Content()[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            int evenDigit = ssize % 10;
            int checkDigit = 0;
            if (evenDigit != 0)
            {
                checkDigit = 10 - evenDigit;
            }
            return checkDigit;
        }
        throw new Exception(ResourceStrings.GetString(1721519804));
    }

    protected virtual void EncodeData()
    {
        AppendDigits(ResourceStrings.GetString(1721519645));
        for (int i = 0; i < Content().Length; i++)
        {
            string val = DigitPatterns[Content()[i]];
            AppendDigits(val);
        }
        // The check digit is encoded and stored with Tag only when Inverted() is set; the caption
        // step below reads it back from Tag.
        if (Inverted())
        {
            try
            {
                char chkd = Caption().ToString()[0];
                string val = DigitPatterns[chkd];
                AppendDigits(val);
                Tag(chkd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        AppendDigits(ResourceStrings.GetString(1721519645));
        // The caption includes the check digit only when Inverted and ShowDigits are both set.
        // Without ShowGuard no caption is set.
        if (ShowGuard())
        {
            if (Inverted() && ShowDigits())
            {
                Caption(Content() + Tag());
            }
            else
            {
                Caption(Content());
            }
        }
    }

    internal virtual void InitializeDigitPatterns()
    {
        DigitPatterns = new Dictionary<char, string>();
        DigitPatterns.Add('0', ResourceStrings.GetString(1721529976));
        DigitPatterns.Add('1', ResourceStrings.GetString(1721529972));
        DigitPatterns.Add('2', ResourceStrings.GetString(1721529952));
        DigitPatterns.Add('3', ResourceStrings.GetString(1721529884));
        DigitPatterns.Add('4', ResourceStrings.GetString(1721529864));
        DigitPatterns.Add('5', ResourceStrings.GetString(1721529860));
        DigitPatterns.Add('6', ResourceStrings.GetString(1721526381));
        DigitPatterns.Add('7', ResourceStrings.GetString(1721529904));
        DigitPatterns.Add('8', ResourceStrings.GetString(1721529900));
        DigitPatterns.Add('9', ResourceStrings.GetString(1721530072));
    }
}
