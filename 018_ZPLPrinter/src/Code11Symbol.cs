/*
 * Builds a Code 11 bar sequence from the data. Validate checks that the data is non-empty and
 * matches the allowed-character pattern, runs the base checks, then calls BuildBars. BuildBars
 * emits a start pattern, one table pattern per character (plus the check characters when
 * GetShowBorder is set), then an end pattern. Each check character is a weighted sum mod 11 taken
 * from the rightmost character, with '-' weighing 10. The patterns table is filled in the
 * constructor, so it is ready before any BuildBars call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


// Code 11. Ported from part 007.
internal sealed class Code11Symbol : BarcodeBase3
{
    /// <summary>
    /// Keyed by char ('0'..'9' and '-') to that character's pattern string; BuildBars looks each
    /// data character up here.
    /// </summary>
    private Hashtable patterns;
    public bool ShowLabel;

    public Code11Symbol()
    {
        InitializePatterns();
    }

    private static string barMask = ResourceStrings2.GetString(1460770860);

    private static string validChars = ResourceStrings2.GetString(1460764956);

    internal override void Validate()
    {
        if (GetCode() == null || GetCode().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        // The empty check comes first, so an empty code fails with 10000 before the pattern test
        // runs.
        if (!BarcodeBase3.MatchesPattern(GetCode(), validChars))
        {
            throw new BarcodeException(11000);
        }

        base.Validate();

        // Bars are laid out only after every check has passed.
        BuildBars();
    }

    /// <summary>
    /// Builds the check string: with ShowLabel, the first checksum is appended to the data
    /// before a second one is computed, then the data is restored.
    /// </summary>
    public string AppendCheckDigits()
    {
        string original = this.GetCode();

        this.SetChecksum(string.Empty);
        if (ShowLabel)
        {
            // With ShowLabel, the first checksum is stored and the data is extended by it. The
            // next ComputeCheckSum call then works over data plus that checksum.
            this.SetChecksum(ComputeCheckSum());
            base.SetValue(base.GetCode() + ComputeCheckSum());
        }
        // Without ShowLabel the tag becomes just one checksum, because it was cleared
        // above.
        this.SetChecksum(GetChecksum() + ComputeCheckSum());
        // Restores the caller's data, so the check characters live only in the checksum value.
        base.SetValue(original);
        return GetChecksum().ToString();
    }

    public string ComputeCheckSum()
    {
        int factor;
        if (GetCode() != null && GetCode().Length > 0)
        {
            int sum = 0;
            factor = 1;
            for (int i = GetCode().Length - 1; i >= 0; i--)
            {
                // A digit weighs its own value and '-' weighs 10; any other character makes
                // int.Parse throw.
                var number = (GetCode()[i] == '-') ? "10" : GetCode()[i].ToString(CultureInfo.InvariantCulture);
                sum += int.Parse(number, CultureInfo.InvariantCulture) * factor;

                factor++;
                // Weights cycle 1..10 from the right. For "12": 2*1 + 1*2 = 4, so the checksum is
                // "4".
                if (factor == 11)
                    factor = 1;
            }

            var checksum1 = sum % 11;
            string checksum1Str = checksum1 == 10 ? ResourceStrings2.GetString(1460769947) : checksum1.ToString(CultureInfo.InvariantCulture);

            // Data of up to 10 characters gets one check character. Longer data gets a second one,
            // whose sum starts at the first checksum and whose weights start at 2.
            if (GetCode().Length <= 10)
                return checksum1Str;

            sum = checksum1;
            factor = 2;

            for (int i = GetCode().Length - 1; i >= 0; i--)
            {
                var number = (GetCode()[i] == '-') ? "10" : GetCode()[i].ToString(CultureInfo.InvariantCulture);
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
            // A null or empty code has no checksum.
            throw new BarcodeException(13000);
        }
    }

    protected void BuildBars()
    {
        AddPattern(ResourceStrings2.GetString(1460764909), barMask); //start char

        string data = GetCode();

        if (GetShowBorder())
        {
            //add Checksum
            try
            {
                // When GetShowBorder is set, the check characters are appended to the data that
                // gets encoded.
                SetChecksum(AppendCheckDigits());
                data += GetChecksum().ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        for (int i = 0; i < data.Length; i++)
        {
            // Each character's pattern is followed by the same separator pattern.
            var toEmit = (string)patterns[data[i]] + ResourceStrings2.GetString(1460766705);

            AddPattern(toEmit, barMask);
        }

        AddPattern(ResourceStrings2.GetString(1460764926), ResourceStrings2.GetString(1460764866)); //end char

        if (GetShowCaption())
        {
            // The caption includes the checksum only when both border and inverted are set.
            if (GetShowBorder() && GetInverted())
                SetHumanReadableText(GetCode() + GetChecksum().ToString());
            else
                SetHumanReadableText(GetCode());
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
