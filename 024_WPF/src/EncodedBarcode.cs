/*
 * Checks text against a pattern before storing it. At encoding time it appends a mod-10 check
 * digit and builds the bar sequence: a start pattern, each pair of digits interleaved element by
 * element, a stop pattern and, when right-aligned, a caption split in two.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using Neodynamic.WPF;

internal sealed class EncodedBarcode : EanUpcBarcodeBase
{
    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (Regex.IsMatch(value, StringTable.GetCachedString(-809527527)))
            base.SetText(value);
        else
            throw new BarcodeException(BarcodeException.ExceptionType.InvalidData);
    }


    protected override void EncodeDigits()
    {
        string dataEval = GetText();

        try
        {
            int checksum = BarcodeSymbology.ComputeMod10SumChecksum(dataEval);
            dataEval = dataEval + checksum.ToString();
        }
        catch (Exception exc)
        {
            throw exc;
        }



        AddPattern(StringTable.GetCachedString(-809529710), StringTable.GetCachedString(-809529697));

        // Each step reads two characters, so the text plus check digit must have even length; an
        // odd length indexes past the end and throws.
        for (int i = 0; i < dataEval.Length; i += 2)
        {
            string s0, s1;
            s0 = (string)charPatterns[dataEval[i]];
            s1 = (string)charPatterns[dataEval[i + 1]];
            // Each string must be used to generate 5-digits cross elements
            for (int j = 0; j < 5; ++j)
            {
                char c = s0[j];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
                c = s1[j];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809530012));
            }
        }

        AddPattern(StringTable.GetCachedString(-809530004), StringTable.GetCachedString(-809529990));

        // The caption is the first eleven characters, a separator, then the rest, so the text
        // needs at least eleven characters or Substring throws.
        if (GetRightAligned())
            SetCaption(dataEval.Substring(0, 11) + StringTable.GetCachedString(-809518142) + dataEval.Substring(11));

    }

}
