using System;
using System.Collections.Generic;

/// <summary>
/// Code 11 with one check character, or two when the code is longer than ten characters. Ported
/// from the twin in part 014 (Code11CheckedBarcode).
/// </summary>
internal sealed class Code11Barcode : BarcodeBase
{
    private Dictionary<char, string> patterns;

    public Code11Barcode()
    {
        this.InitPatterns();
    }

    private readonly static string elementWidths = ResourceStrings.GetString(1721519729);
    private readonly static string validPattern = ResourceStrings.GetString(1721519167);

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        if (!BarcodeBase.IsMatch(Code(), validPattern))
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }
        base.BuildBarcode();
        EncodeBody();
    }

    public string ComputeCheckDigits()
    {
        if (Code() != null && Code().Length > 0)
        {
            int weight = 1;
            int sum = 0;
            // First check: weights run 1..10 from the rightmost character and then wrap back to 1,
            // with '-' counting as 10. For "12", the sum is 2·1 + 1·2 = 4, so the check is '4'.
            for (int i = Code().Length - 1; i >= 0; i--)
            {
                int digit = Code()[i] == '-' ? 10 : int.Parse(Code()[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                sum += digit * weight;
                if ((weight = weight + 1) == 11)
                {
                    weight = 1;
                }
            }
            int first = sum % 11;
            string firstDigit = first == 10 ? ResourceStrings.GetString(1721519150) : first.ToString();
            // A code of ten characters or fewer gets one check character; longer codes also get a
            // second check.
            if (Code().Length <= 10)
            {
                return firstDigit;
            }
            // The second check starts from the first check's value, with weights 2..9 that wrap
            // back to 1 after 9. The first check counts as the weight-1 term.
            sum = first;
            weight = 2;
            for (int i = Code().Length - 1; i >= 0; i--)
            {
                int digit = Code()[i] == '-' ? 10 : int.Parse(Code()[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                sum += digit * weight;
                if ((weight = weight + 1) == 10)
                {
                    weight = 1;
                }
            }
            int second = sum % 11;
            string secondDigit = second == 10 ? ResourceStrings.GetString(1721519150) : second.ToString();
            return firstDigit + secondDigit;
        }
        throw new Exception(StringTable.abv(1554885473));
    }

    protected void EncodeBody()
    {
        AddPattern(ResourceStrings.GetString(1721519142), elementWidths);
        for (int i = 0; i < Code().Length; i++)
        {
            string charPattern = patterns[Code()[i]] + ResourceStrings.GetString(1721519660);
            AddPattern(charPattern, elementWidths);
        }
        // Check characters are encoded only when AddChecksum() is on. They use a different width
        // string from the data characters and have no trailing element.
        if (AddChecksum())
        {
            string checkDigits = this.ComputeCheckDigits();
            for (int i = 0; i < checkDigits.Length; i++)
            {
                AddPattern(patterns[checkDigits[i]], ResourceStrings.GetString(1721519317));
            }
            SetChecksum(checkDigits);
        }
        AddPattern(ResourceStrings.GetString(1721519297), ResourceStrings.GetString(1721519317));
        if (DisplayCode())
        {
            if (AddChecksum() && DisplayChecksum())
            {
                SetDisplayText(Code() + GetChecksum().ToString());
                return;
            }
            SetDisplayText(Code());
        }
    }

    private void InitPatterns()
    {
        this.patterns = new Dictionary<char, string>();
        this.patterns.Add('0', ResourceStrings.GetString(1721519357));
        this.patterns.Add('1', ResourceStrings.GetString(1721519337));
        this.patterns.Add('2', ResourceStrings.GetString(1721519333));
        this.patterns.Add('3', ResourceStrings.GetString(1721519249));
        this.patterns.Add('4', ResourceStrings.GetString(1721519245));
        this.patterns.Add('5', ResourceStrings.GetString(1721519289));
        this.patterns.Add('6', ResourceStrings.GetString(1721519285));
        this.patterns.Add('7', ResourceStrings.GetString(1721519265));
        this.patterns.Add('8', ResourceStrings.GetString(1721516893));
        this.patterns.Add('9', ResourceStrings.GetString(1721516873));
        this.patterns.Add('-', ResourceStrings.GetString(1721516869));
    }
}
