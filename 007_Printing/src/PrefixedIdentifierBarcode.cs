/*
 * Validates data against a resource expression. Before the base builds the symbol, the data is
 * rewritten from its prefix and length. Five prefixes with 21 or 25 characters get a GTIN check
 * digit. Another prefix gets a resource string inserted after 8 or 12 characters, plus a check
 * digit over the rest when the length is 29 or 33. When checksums are used, the caption is the
 * built data without (char)200, formatted into groups.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;


using Neodynamic.SDK.Printing;


internal sealed class PrefixedIdentifierBarcode : AddOnCodeHelper
{
    private static string validPattern = ResourceStrings2.GetString(1460743281);
    #region Symbology class implementation

    //Override the method to check the source string
    public override bool Validate(string valStr_smpar)
    {
        return Regex.IsMatch(valStr_smpar, validPattern);
    }

    protected override void CreateBarcode()
    {
        string s;

        // This is the length of the raw data, measured before any rewriting.
        int encodableCharsCount = GetBarcodeData().Length;
        bool longPrefix = false;

        // The check digit is computed over the whole value, so 21 or 25 characters become 22 or
        // 26. The caption branch below relies on those lengths.
        if ((GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460743115)) ||
            GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460743120)) ||
            GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460743129)) ||
            GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460743086)) ||
            GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460743095)))
            && (encodableCharsCount == 21 || encodableCharsCount == 25))
        {
            string data = GetBarcodeData();
            int checkDigit = BarcodeSymbology2.CalculateGtinCheckDigit(GetBarcodeData());
            base.SetBarcodeData(data + checkDigit.ToString());
        }
        else if (GetBarcodeData().StartsWith(ResourceStrings2.GetString(1460746731)))
        {
            // For 29 characters, the split is after character 8, and the check digit covers only
            // the 21 characters from index 8.
            if (encodableCharsCount == 29)
            {
                string nve1 = GetBarcodeData().Substring(0, 8);
                string nveFnc = ResourceStrings2.GetString(1460743100);
                string nve2 = GetBarcodeData().Substring(8);

                int checkDigit = BarcodeSymbology2.CalculateGtinCheckDigit(GetBarcodeData().Substring(8));
                base.SetBarcodeData(nve1 + nveFnc + nve2 + checkDigit.ToString());
            }
            else if (encodableCharsCount == 33)
            {
                string firstPair = GetBarcodeData().Substring(8, 2);
                string secondPair = GetBarcodeData().Substring(12, 2);

                // For 33 characters, the pairs at 8 and 12 decide the split. It falls after 12,
                // setting longPrefix, when the first pair is neither of two prefixes or the second
                // pair is any of four; otherwise it falls after 8, as in the 29 case.
                if ((firstPair != ResourceStrings2.GetString(1460743120) && firstPair != ResourceStrings2.GetString(1460743129))
                    || secondPair == ResourceStrings2.GetString(1460743120)
                    || secondPair == ResourceStrings2.GetString(1460743129)
                    || secondPair == ResourceStrings2.GetString(1460743086)
                    || secondPair == ResourceStrings2.GetString(1460743095))
                {
                    string nve1 = GetBarcodeData().Substring(0, 12);
                    string nveFnc = ResourceStrings2.GetString(1460743100);
                    string nve2 = GetBarcodeData().Substring(12);

                    int checkDigit = BarcodeSymbology2.CalculateGtinCheckDigit(GetBarcodeData().Substring(12));
                    base.SetBarcodeData(nve1 + nveFnc + nve2 + checkDigit.ToString());
                    longPrefix = true;
                }
                else
                {
                    string nve1 = GetBarcodeData().Substring(0, 8);
                    string nveFnc = ResourceStrings2.GetString(1460743100);
                    string nve2 = GetBarcodeData().Substring(8);

                    int checkDigit = BarcodeSymbology2.CalculateGtinCheckDigit(GetBarcodeData().Substring(8));
                    base.SetBarcodeData(nve1 + nveFnc + nve2 + checkDigit.ToString());
                }
            }
            else
            {
                //add FNC1 character
                base.SetBarcodeData(GetBarcodeData().Substring(0, 8) + ResourceStrings2.GetString(1460743100) + GetBarcodeData().Substring(8));
            }
        }
        else
        {
            base.SetBarcodeData(GetBarcodeData());
        }

        base.CreateBarcode();

        if (GetUseChecksum())
        {
            // Every (char)200 is removed before the length decides the caption format.
            s = base.GetBarcodeData().Replace(((char)200).ToString(), string.Empty);

            if (s.StartsWith(ResourceStrings2.GetString(1460743115)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743120)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743129)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743086)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743095)))
            {
                // A 22-character value gives six groups (five of 4, then 2). Any other length
                // gives seven groups and needs at least 24 characters.
                if (s.Length == 22)
                    EncodedText = string.Format(ResourceStrings2.GetString(1460743044), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20));
                else
                    EncodedText = string.Format(ResourceStrings2.GetString(1460743014), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20, 4), s.Substring(24));
            }
            else if (s.Length == 30)
            {
                // For 30 characters, if the pair at 8 is the first prefix, eight groups of 3, 5,
                // 4, 4, 4, 4, 4 and the rest are used. Otherwise the first 8 characters are
                // dropped and the six-group format is used.
                if (s.Substring(8, 2) == ResourceStrings2.GetString(1460743115))
                {
                    EncodedText = string.Format(ResourceStrings2.GetString(1460742980), s.Substring(0, 3), s.Substring(3, 5), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20, 4), s.Substring(24, 4), s.Substring(28));
                }
                else
                {
                    s = s.Substring(8);
                    EncodedText = string.Format(ResourceStrings2.GetString(1460743044), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20));
                }
            }
            else
            {
                // longPrefix is set only in the 33-character branch. It decides whether 12 or 8
                // leading characters are dropped before grouping.
                if (longPrefix)
                    s = s.Substring(12);
                else
                    s = s.Substring(8);

                if (s.Length == 22)
                    EncodedText = string.Format(ResourceStrings2.GetString(1460743044), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20));
                else
                    EncodedText = string.Format(ResourceStrings2.GetString(1460743014), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20, 4), s.Substring(24));
            }

            SetCaption(EncodedText);
        }

    }
    #endregion
}
