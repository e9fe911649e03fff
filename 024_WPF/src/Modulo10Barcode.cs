/*
 * Validates numeric barcode text, computes a mod-10 check digit and renders each character as a
 * five-bar pattern of short and long bars. The constructor fills DigitPatterns through the
 * overridable InitializeDigitPatterns. ResetElements validates the text and then calls RenderBars.
 * RenderBars reads that table, can append the check digit, and sets the tag and caption.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Globalization;
using Neodynamic.WPF;

internal class Modulo10Barcode : BarcodeSymbology
{
    internal Hashtable DigitPatterns;

    /// <summary>
    /// ResetElements passes the text and this set to MatchesPattern and rejects text containing any
    /// other character.
    /// </summary>
    static string validChars = "0123456789-";

    public Modulo10Barcode()
    {
        // The digit patterns are loaded here, so a subclass's own table (Planet) replaces them.
        InitializeDigitPatterns();
    }

    public override string GetText()
    {
        return base.GetText().Replace(StringTable.GetCachedString(-809518142), string.Empty);
    }

    public override void SetText(string value)
    {
        base.SetText(value);
    }


    /// <summary>
    /// Validation runs before base.ResetElements, so text that is null, empty or has other
    /// characters throws before anything is reset or drawn.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.ExceptionType.DataNotValid);
        }

        if (!MatchesPattern(GetText(), validChars))
        {
            throw new BarcodeException(BarcodeException.ExceptionType.DataContainsInvalidChar);
        }

        base.ResetElements();
        RenderBars();
    }

    /// <summary>
    /// Adds the digit values of the text and returns the amount that brings the sum up to a
    /// multiple of ten. For example, "123" sums to 6 and returns 4, while "55" sums to 10 and
    /// returns 0.
    /// </summary>
    public int ComputeCheckDigit()
    {
        if (GetText() != null && GetText().Length > 0)
        {
            int sum = 0;
            char v = '0';

            for (int i = 0; i < GetText().Length; i++)
            {
                v = GetText()[i];
                sum += Int32.Parse(v.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            var mod = sum % 10;
            if (mod != 0)
                return (10 - mod);
            else
                return mod;
        }
        else
        {
            throw new BarcodeException(BarcodeException.ExceptionType.DataNotValid);
        }

    }

    protected virtual void RenderBars()
    {
        // The same "101" frame opens and closes the symbol around the data bars.
        AddShortLongPattern("101");

        for (int i = 0; i < GetText().Length; i++)
        {
            string pattern = (string)DigitPatterns[GetText()[i]];
            AddShortLongPattern(pattern);
        }

        if (GetInverted())
        {
            // Any failure while parsing or looking up the check digit becomes a BarcodeException.
            // The digit is stored with SetTag so the caption can append it.
            try
            {
                char cs = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                string pattern = (string)DigitPatterns[cs];
                AddShortLongPattern(pattern);
                SetTag(cs);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.ExceptionType.UPCAddOnCheckSumNotDetermine);
            }
        }

        AddShortLongPattern("101");

        // The caption is set only when right-aligned. It carries the check digit only when
        // inverted and guards are both on.
        if (GetRightAligned())
        {
            if (GetInverted() && GetShowGuards())
            {
                SetCaption(GetText() + GetTag().ToString());
            }
            else
            {
                SetCaption(GetText());
            }
        }
    }


    internal virtual void InitializeDigitPatterns()
    {
        // RenderBars looks up every data character here, so this must run before rendering. Each
        // digit is five bars, two of them tall (Postnet).
        DigitPatterns = new Hashtable();
        DigitPatterns.Add('0', "11000");
        DigitPatterns.Add('1', "00011");
        DigitPatterns.Add('2', "00101");
        DigitPatterns.Add('3', "00110");
        DigitPatterns.Add('4', "01001");
        DigitPatterns.Add('5', "01010");
        DigitPatterns.Add('6', "01100");
        DigitPatterns.Add('7', "10001");
        DigitPatterns.Add('8', "10010");
        DigitPatterns.Add('9', "10100");
    }
}
#pragma warning restore 1591
