/*
 * Checks content against a stored pattern, then encodes it as interleaved digit pairs. The
 * separator is stripped, and a weighted check digit is added when Inverted() is true. Between
 * start and end patterns, the five elements of each pair's two digit patterns are written
 * alternately under two different markers. With guard display on, the caption shows the digits in
 * groups of 2, 3, 3, 3 and the rest.
 */
using System;
using System.Text.RegularExpressions;

sealed class ProductKeyBuilder : PostalBarcode
{
    public ProductKeyBuilder()
    {
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        if (Regex.IsMatch(value, ResourceStrings.GetString(1721526948)))
        {
            base.Content(value);
        }
        else
        {
            throw new Exception(ResourceStrings.GetString(1721526613));
        }
    }

    protected override void EncodeDigitPairs()
    {
        string digits = Content().Replace(ResourceStrings.GetString(1721524092), string.Empty);
        int count;
        int h;
        string firstPattern, secondPattern;

        if (Inverted())
        {
            try
            {
                // The check digit is added before encoding, so it is both drawn and counted in the
                // caption.
                int check = BarcodeBase.WeightedCheckDigit(digits);
                digits += check.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //start symbol
        AppendPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));

        // The loop steps by two and reads count + 1, so the digit string, including any added
        // check digit, must have even length or the index goes out of range.
        for (count = 0; count < digits.Length; count += 2)
        {
            firstPattern = digitPatterns[digits[count]];
            secondPattern = digitPatterns[digits[count + 1]];
            for (h = 0; h < 5; h++)
            {
                AppendPattern(firstPattern[h].ToString(), ResourceStrings.GetString(1721519637));
                AppendPattern(secondPattern[h].ToString(), ResourceStrings.GetString(1721526631));
            }
        }

        AppendPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

        if (ShowGuard())
        {
            string[] Res = new string[9];
            // The last group starts at offset 11, so at least 11 digits are needed; with exactly
            // 11 the last group is empty.
            Res[0] = digits.Substring(0, 2);
            Res[1] = ResourceStrings.GetString(1721524092);
            Res[2] = digits.Substring(2, 3);
            Res[3] = ResourceStrings.GetString(1721519969);
            Res[4] = digits.Substring(5, 3);
            Res[5] = ResourceStrings.GetString(1721524092);
            Res[6] = digits.Substring(8, 3);
            Res[7] = ResourceStrings.GetString(1721519969);
            Res[8] = digits.Substring(11);
            Caption(string.Concat(Res));
        }
    }
}
