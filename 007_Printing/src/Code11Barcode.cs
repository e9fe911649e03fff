/*
 * Encodes data checked against a fixed character set as bar patterns with modulo-11 check
 * characters. InitializeLayout rejects empty or out-of-set data and runs the base layout before
 * BuildBars. BuildBars emits a start pattern, one pattern per character and an end pattern. When
 * the label is shown, one or two check characters are computed, kept in Tag and encoded after the
 * data, and the caption is built from the data plus that Tag.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class Code11Barcode : BarcodeSymbology2
{
    /// <summary>
    /// Maps each data character to its pattern string; filled once in the constructor.
    /// </summary>
    private Hashtable patterns;
    /// <summary>
    /// Forces the second check character even when the data is 10 characters or fewer.
    /// </summary>
    public bool useExtendedCheck;

    public Code11Barcode()
    {
        InitializePatterns();
    }

    private static string barMask = ResourceStrings2.GetString(1460770860);

    private static string validChars = ResourceStrings2.GetString(1460764956);

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validChars))
        {
            throw new BarcodeException(11000);
        }

        base.InitializeLayout();

        BuildBars();
    }

    /// <summary>
    /// Builds the check string: one checksum, or two with useExtendedCheck or data longer than 10
    /// characters.
    /// </summary>
    public string AppendCheckDigits()
    {
        // Stores the result in Tag and returns its text, so the caller sees the same value that
        // BuildBars and the caption read back from Tag.
        this.SetTag(ComputeCheckSum());
        return GetTag().ToString();
    }

    public string ComputeCheckSum()
    {
        int factor;
        // Null or empty data throws BarcodeException(13000) instead of producing a check
        // character.
        if (GetBarcodeData() != null && GetBarcodeData().Length > 0)
        {
            int sum = 0;
            factor = 1;
            // Weights run 1..10 from the rightmost character leftwards and wrap back to 1 after
            // 10, with '-' counting as 10. Example: "12" gives 2*1 + 1*2 = 4, so the first check
            // character is 4.
            for (int i = GetBarcodeData().Length - 1; i >= 0; i--)
            {
                var number = (GetBarcodeData()[i] == '-') ? "10" : GetBarcodeData()[i].ToString(CultureInfo.InvariantCulture);
                sum += int.Parse(number, CultureInfo.InvariantCulture) * factor;

                factor++;
                if (factor == 11)
                    factor = 1;
            }

            var checksum1 = sum % 11;
            // A remainder of 10 has no single-digit form, so a fixed resource string is used for
            // it.
            string checksum1Str = checksum1 == 10 ? ResourceStrings2.GetString(1460769947) : checksum1.ToString(CultureInfo.InvariantCulture);

            // Data of 10 characters or fewer gets a single check character, unless useExtendedCheck.
            if (GetBarcodeData().Length <= 10 && !useExtendedCheck)
                return checksum1Str;

            // The second sum starts from the first check value (an implicit weight of 1). It then
            // weights the data from the right starting at 2 and wraps back to 1 after 9. Example:
            // "12" with check 4 gives 4 + 2*2 + 1*3 = 11, remainder 0.
            sum = checksum1;
            factor = 2;

            for (int i = GetBarcodeData().Length - 1; i >= 0; i--)
            {
                var number = (GetBarcodeData()[i] == '-') ? "10" : GetBarcodeData()[i].ToString(CultureInfo.InvariantCulture);
                sum += int.Parse(number, CultureInfo.InvariantCulture) * factor;

                factor++;
                if (factor == 10)
                    factor = 1;
            }

            var checksum2 = sum % 11;
            string checksum2Str = checksum2 == 10 ? ResourceStrings2.GetString(1460769947) : checksum2.ToString(CultureInfo.InvariantCulture);
            return checksum1Str + checksum2Str;
        }
        else
        {
            throw new BarcodeException(13000);
        }
    }

    protected void BuildBars()
    {
        // The start pattern is always emitted before any data.
        AddPattern(ResourceStrings2.GetString(1460764909), barMask); //start char

        string data = GetBarcodeData();

        // Check characters are computed and appended only when the label is shown; otherwise only
        // the raw data is encoded.
        if (GetShowLabel())
        {
            //add Checksum
            try
            {
                SetTag(AppendCheckDigits());
                data += GetTag().ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        for (int i = 0; i < data.Length; i++)
        {
            // Each character's pattern is followed by the same fixed resource string before it is
            // masked.
            var toEmit = (string)patterns[data[i]] + ResourceStrings2.GetString(1460766705);

            AddPattern(toEmit, barMask);
        }

        // The end pattern uses a different mask from the data patterns.
        AddPattern(ResourceStrings2.GetString(1460764926), ResourceStrings2.GetString(1460764866)); //end char

        if (GetUseChecksum())
        {
            if (GetShowLabel() && GetEnabled())
                SetCaption(GetBarcodeData() + GetTag().ToString());
            else
                SetCaption(GetBarcodeData());
        }
    }

    private void InitializePatterns()
    {
        patterns = new Hashtable();
        patterns.Add('0', ResourceStrings2.GetString(1460764886));
        patterns.Add('1', ResourceStrings2.GetString(1460764890));
        patterns.Add('2', ResourceStrings2.GetString(1460764846));
        patterns.Add('3', ResourceStrings2.GetString(1460764850));
        patterns.Add('4', ResourceStrings2.GetString(1460764806));
        patterns.Add('5', ResourceStrings2.GetString(1460764810));
        patterns.Add('6', ResourceStrings2.GetString(1460764830));
        patterns.Add('7', ResourceStrings2.GetString(1460764770));
        patterns.Add('8', ResourceStrings2.GetString(1460764790));
        patterns.Add('9', ResourceStrings2.GetString(1460764794));
        patterns.Add('-', ResourceStrings2.GetString(1460764750));
    }
}
