/*
 * Encodes a string of digits as a bar pattern. ResetBarCollection checks the value text against
 * ValidPattern, lets the base class reset, and then calls EncodeDigits. EncodeDigits appends the
 * start pattern, then each digit's pattern from charPatterns, then an optional check digit, then
 * the stop pattern. The check digit comes from ComputeCheckDigit and is kept with SetTag so the
 * shown text can include it. Subclasses can override InitPatterns and EncodeDigits to change the
 * tables and the layout.
 */
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Industrial 2 of 5, and the base of the other 2 of 5 symbologies: digit patterns, the
/// modulo-10 check digit and the start/digits/check/stop layout.
/// </summary>
internal class BarcodeWriterBase : BarcodeSymbology
{
    public BarcodeWriterBase()
    {
        // The digit table is built here, once per instance, before any encoding reads it; an
        // override of InitPatterns runs in its place.
        InitPatterns();
    }

    /// <summary>
    /// Maps each digit character to its element string; each character of that string is passed to
    /// AddPattern in turn.
    /// </summary>
    protected Hashtable charPatterns;
    public static String ValidPattern = ResourceStrings.GetString(-809532967);

    internal override void ResetBarCollection()
    {
        // A null or empty value fails with code 10000 before the pattern test, and a value not
        // matching ValidPattern fails with 11000; neither value reaches the encoder.
        if (string.ReferenceEquals(GetValueText(), null) || GetValueText().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!BarcodeSymbology.IsMatchPattern(GetValueText(), ValidPattern))
        {
            throw new BarcodeException(11000);
        }
        // The base reset runs before EncodeDigits, so the digits are appended to the state it
        // leaves.
        base.ResetBarCollection();
        EncodeDigits();
    }

    public int ComputeCheckDigit()
    {
        // Digits are weighted from the right: the rightmost digit, and every second one from it,
        // goes into evenSum with weight 1, the others into oddSum with weight 3. For "12", '2'
        // goes to evenSum and '1' to oddSum, 3 + 2 = 5, so the check is 10 - 5 = 5.
        int evenSum = 0;
        int oddSum = 0;
        bool isOdd = false;
        try
        {
            if (GetValueText() != null && GetValueText().Length > 0)
            {
                for (int index = GetValueText().Length - 1; index >= 0; index--)
                {
                    if (isOdd)
                    {
                        oddSum += int.Parse(GetValueText()[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        evenSum += int.Parse(GetValueText()[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                    isOdd = !isOdd;
                }
                // A sum that is already a multiple of 10 gives 0 rather than 10, so the result
                // stays in 0 to 9; "123" gives 2·3 + 4 = 10 and check 0.
                int check = (oddSum * 3 + evenSum) % 10;
                if (check != 0)
                {
                    check = 10 - check;
                }
                return check;
            }
            else
            {
                throw new BarcodeException(13000);
            }
        }
        catch
        {
            // Any failure inside the try, including int.Parse on a non-digit character and the
            // empty-value throw above, surfaces as BarcodeException 13000.
            throw new BarcodeException(13000);
        }
    }

    protected virtual void EncodeDigits()
    {
        AddPattern(ResourceStrings.GetString(-809505800), ResourceStrings.GetString(-809524699));
        int position, element, index;
        String pattern;
        for (position = 0; position < GetValueText().Length; position++)
        {
            pattern = (string)charPatterns[GetValueText()[position]];
            for (element = 0; element < pattern.Length; element++)
            {
                // Each element character is followed by a second AddPattern call with fixed
                // strings, so every element of a digit adds two calls.
                AddPattern(pattern[element].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-809524727));
                AddPattern(ResourceStrings.GetString(-809524530), ResourceStrings.GetString(-809530012));
            }
        }
        // The check digit is encoded only when GetIsDrawn is true, and it sits between the data
        // digits and the stop pattern.
        if (GetIsDrawn())
        {
            try
            {
                // The check is a single digit from 0 to 9, so its decimal string parses to one
                // char (5 becomes '5'), the same kind of key charPatterns uses.
                char checkChar = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                String checkPattern = (string)charPatterns[checkChar];
                for (index = 0; index < checkPattern.Length; index++)
                {
                    AddPattern(checkPattern[index].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-809524727));
                    AddPattern(ResourceStrings.GetString(-809524530), ResourceStrings.GetString(-809530012));
                }
                // The tag keeps the check character for the shown text built below.
                SetTag(checkChar);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        AddPattern(ResourceStrings.GetString(-809518151), ResourceStrings.GetString(-809518175));
        // With ShowChecksum set, the shown text includes the check character only when it was also
        // drawn and AutoSize is on; otherwise it is the value text alone.
        if (GetShowChecksum())
        {
            if (GetIsDrawn() && GetAutoSize())
            {
                SetCustomText(GetValueText() + GetTag().ToString());
            }
            else
            {
                SetCustomText(GetValueText());
            }
        }
    }
    protected virtual void InitPatterns()
    {
        charPatterns = new Hashtable();
        charPatterns.Add('0', ResourceStrings.GetString(-809518123));
        charPatterns.Add('1', ResourceStrings.GetString(-809518151));
        charPatterns.Add('2', ResourceStrings.GetString(-809518203));
        charPatterns.Add('3', ResourceStrings.GetString(-809518191));
        charPatterns.Add('4', ResourceStrings.GetString(-809518179));
        charPatterns.Add('5', ResourceStrings.GetString(-809518487));
        charPatterns.Add('6', ResourceStrings.GetString(-809518475));
        charPatterns.Add('7', ResourceStrings.GetString(-809518527));
        charPatterns.Add('8', ResourceStrings.GetString(-809518515));
        charPatterns.Add('9', ResourceStrings.GetString(-809505845));
    }
}
