/*
 * Accepts only values matching a resource expression. It strips one resource substring, appends a
 * weight-9 check digit when the label is shown, and encodes the digits in pairs. The five elements
 * of each pair's two digits are interleaved, each drawn with a different resource string. The
 * caption splits the digits into groups of 2, 3, 3 and 3 plus the rest, with two kinds of
 * separator.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Text;

using Neodynamic.SDK.Printing;

internal sealed class PostalCodeBarcode : Interleaved2Of5Barcode2
{
    #region Symbology class implementation

    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string valueToEncode)
    {
        // A null value makes Regex.IsMatch throw ArgumentNullException.
        if (Regex.IsMatch(valueToEncode, ResourceStrings2.GetString(1460786779)))
        {
            base.SetBarcodeData(valueToEncode);
            return;
        }
        throw new BarcodeException(11000); //Invalid Data (formatting error, invalid characters, etc).
    }

    protected override void BuildBars()
    {
        int cd = default(int);
        string s = GetBarcodeData().Replace(ResourceStrings2.GetString(1460767108), string.Empty);

        if (GetShowLabel())
        {
            try
            {
                int out_checkdigit = BarcodeSymbology2.CalculateWeight9CheckDigit(s);
                cd = out_checkdigit;
                s = s + cd.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        //start bar
        AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));

        // Digits are read two at a time, so s must have an even length after any check digit. Each
        // patternTable entry needs at least five characters.
        for (int i = 0; i < s.Length; i += 2)
        {
            string e1 = (string)patternTable[s[i]];
            string e2 = (string)patternTable[s[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                char c = e1[j];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
                c = e2[j];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
            }
        }

        //stop bar
        AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));

        if (GetUseChecksum())
        {
            // The caption needs at least 11 digits. The remaining characters from index 11 form
            // the last group.
            SetCaption(s.Substring(0, 2) + ResourceStrings2.GetString(1460767108) + s.Substring(2, 3) + ResourceStrings2.GetString(1460771115) + s.Substring(5, 3) + ResourceStrings2.GetString(1460767108) + s.Substring(8, 3) + ResourceStrings2.GetString(1460771115) + s.Substring(11));
        }
    }

    #endregion
}
