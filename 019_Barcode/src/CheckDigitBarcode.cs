/*
 * Checks the data against a shared pattern, then emits a sequence of pattern pairs. The sequence
 * is a start pair, pairs for each data character taken from a lookup table, an optional check
 * digit weighted alternately by 3 and 1, and a closing pair. BuildGeometry is the entry point: it
 * runs the checks, lets the base class build its geometry, then calls Encode. Encode needs
 * PatternTable to have been filled by InitializePatterns beforehand. When validation is on, the
 * display text is the data, with the check digit appended only if the checksum is both included
 * and required.
 */
using Neodynamic.Web.MVC.Barcode;
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

internal class CheckDigitBarcode : BarcodeBase
{
    /// <summary>
    /// Keys are boxed chars '0' to '9', so lookups must use a char, not a string or int.
    /// </summary>
    protected Hashtable PatternTable;
    /// <summary>
    /// Static and public, so it is set once when the type loads and any change applies to every
    /// instance.
    /// </summary>
    public static string ValidationKey = EmbeddedResourceStrings.GetString(821048158);

    internal override void BuildGeometry()
    {
        // Null and empty data are rejected before the pattern check runs.
        if ((this.GetData() == null) || (this.GetData().Length == 0))
        {
            throw new BarcodeException(0x2710);
        }
        if (!BarcodeBase.MatchesPattern(this.GetData(), ValidationKey))
        {
            throw new BarcodeException(0x2af8);
        }
        base.BuildGeometry();
        this.Encode();
    }

    public int CalculateCheckDigit()
    {
        try
        {
            if ((this.GetData() != null) && (this.GetData().Length > 0))
            {
                int otherSum = 0;
                int weightedSum = 0;
                bool weighted = true;
                // Walks from the rightmost digit leftward, so the rightmost digit always gets
                // weight 3 whatever the length.
                for (int i = this.GetData().Length - 1; i >= 0; i--)
                {
                    if (weighted)
                    {
                        weightedSum += int.Parse(this.GetData()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        otherSum += int.Parse(this.GetData()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                    weighted = !weighted;
                }
                // Example for "123": 3 and 1 get weight 3 (sum 4) and 2 does not (sum 2). Then
                // 4*3+2 = 14, 14 % 10 = 4, and the digit is 10-4 = 6. A remainder of 0 stays 0
                // rather than becoming 10, keeping the result within 0 to 9.
                int checkDigit = ((weightedSum * 3) + otherSum) % 10;
                if (checkDigit != 0)
                {
                    checkDigit = 10 - checkDigit;
                }
                return checkDigit;
            }
            throw new BarcodeException(0x32c8);
        }
        catch
        {
            // Any failure, such as int.Parse meeting a non-digit character, surfaces as the same
            // exception code as empty data.
            throw new BarcodeException(0x32c8);
        }
    }

    protected virtual void Encode()
    {
        base.AddPattern(EmbeddedResourceStrings.GetString(821055734), EmbeddedResourceStrings.GetString(821039360));
        for (int i = 0; i < this.GetData().Length; i++)
        {
            string pattern = (string)this.PatternTable[this.GetData()[i]];
            // Each character of the looked-up pattern becomes its own pair, followed by a fixed
            // separator pair.
            for (int j = 0; j < pattern.Length; j++)
            {
                base.AddPattern(pattern[j].ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
                base.AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
            }
        }
        if (base.GetIncludeChecksum())
        {
            try
            {
                // The check digit is always a single digit, so its string form parses to one char
                // that matches a PatternTable key.
                char checkChar = char.Parse(this.CalculateCheckDigit().ToString(CultureInfo.InvariantCulture));
                string checkPattern = (string)this.PatternTable[checkChar];
                for (int k = 0; k < checkPattern.Length; k++)
                {
                    base.AddPattern(checkPattern[k].ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
                    base.AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
                }
                // Stored as the tag value so the encoded text built below can append it.
                base.SetTagValue(checkChar);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        base.AddPattern(EmbeddedResourceStrings.GetString(821041564), EmbeddedResourceStrings.GetString(821041540));
        if (base.GetIsValidated())
        {
            if (base.GetIncludeChecksum() && base.GetIsChecksumRequired())
            {
                base.SetEncodedText(this.GetData() + base.GetTagValue().ToString());
            }
            else
            {
                base.SetEncodedText(this.GetData());
            }
        }
    }

    protected virtual void InitializePatterns()
    {
        this.PatternTable = new Hashtable();
        this.PatternTable.Add('0', EmbeddedResourceStrings.GetString(821042800));
        this.PatternTable.Add('1', EmbeddedResourceStrings.GetString(821041564));
        this.PatternTable.Add('2', EmbeddedResourceStrings.GetString(821041568));
        this.PatternTable.Add('3', EmbeddedResourceStrings.GetString(821041588));
        this.PatternTable.Add('4', EmbeddedResourceStrings.GetString(821041592));
        this.PatternTable.Add('5', EmbeddedResourceStrings.GetString(821041612));
        this.PatternTable.Add('6', EmbeddedResourceStrings.GetString(821041616));
        this.PatternTable.Add('7', EmbeddedResourceStrings.GetString(821041636));
        this.PatternTable.Add('8', EmbeddedResourceStrings.GetString(821041640));
        this.PatternTable.Add('9', EmbeddedResourceStrings.GetString(821055739));
    }
}
