/*
 * Checks USPS PIC input against a table regex, then rewrites the value before Code128Encoder
 * builds it. Recognised prefixes of certain lengths get a GTIN-style check digit, and some also
 * get a table separator inserted after character 8 or 12. After the base build, when a caption is
 * shown, the encoded value is split into fixed-width groups for the human-readable text. The
 * longPrefix flag carries the 12-character split from the encoding step to the caption step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;



// USPS PIC (GS1-128 with the USPS application identifiers). Ported from part 007.
internal sealed class UspsPicUccSymbol : Code128Encoder
{
    /// <summary>
    /// Read from the string table once, when the type is first used.
    /// </summary>
    private static string validPattern = ResourceStrings2.GetString(1460743281);
    #region Symbology class implementation

    //Override the method to check the source string
    public override bool TryProcessSegment(string valStr_smpar)
    {
        // IsMatch succeeds on a match anywhere in the string unless the pattern itself anchors it.
        return Regex.IsMatch(valStr_smpar, validPattern);
    }

    protected override void BuildBarcode()
    {
        string s;

        int encodableCharsCount = GetCode().Length;
        // Set only in the 33-character branch that splits after 12 characters. The caption step
        // then strips 12 characters instead of 8.
        bool longPrefix = false;

        // One of five prefixes with 21 or 25 characters gets a check digit computed over the whole
        // code. For example, 21 characters become 22, which the caption step's length-22 test then
        // matches.
        if ((GetCode().StartsWith(ResourceStrings2.GetString(1460743115)) ||
            GetCode().StartsWith(ResourceStrings2.GetString(1460743120)) ||
            GetCode().StartsWith(ResourceStrings2.GetString(1460743129)) ||
            GetCode().StartsWith(ResourceStrings2.GetString(1460743086)) ||
            GetCode().StartsWith(ResourceStrings2.GetString(1460743095)))
            && (encodableCharsCount == 21 || encodableCharsCount == 25))
        {
            string data = GetCode();
            int checkDigit = BarcodeBase3.CalculateGtinCheckDigit(GetCode());
            base.SetValue(data + checkDigit.ToString());
        }
        else if (GetCode().StartsWith(ResourceStrings2.GetString(1460746731)))
        {
            // With 29 characters, the separator goes after character 8. The check digit is
            // computed over the 21 characters from index 8.
            if (encodableCharsCount == 29)
            {
                string nve1 = GetCode().Substring(0, 8);
                string nveFnc = ResourceStrings2.GetString(1460743100);
                string nve2 = GetCode().Substring(8);

                int checkDigit = BarcodeBase3.CalculateGtinCheckDigit(GetCode().Substring(8));
                base.SetValue(nve1 + nveFnc + nve2 + checkDigit.ToString());
            }
            else if (encodableCharsCount == 33)
            {
                // The two-character pairs at indexes 8 and 12 decide whether the split comes after
                // character 12 or after character 8.
                string firstPair = GetCode().Substring(8, 2);
                string secondPair = GetCode().Substring(12, 2);

                // The split is after 12 when the first pair is neither of two table values, or
                // when the second pair equals any of four.
                if ((firstPair != ResourceStrings2.GetString(1460743120) && firstPair != ResourceStrings2.GetString(1460743129))
                    || secondPair == ResourceStrings2.GetString(1460743120)
                    || secondPair == ResourceStrings2.GetString(1460743129)
                    || secondPair == ResourceStrings2.GetString(1460743086)
                    || secondPair == ResourceStrings2.GetString(1460743095))
                {
                    string nve1 = GetCode().Substring(0, 12);
                    string nveFnc = ResourceStrings2.GetString(1460743100);
                    string nve2 = GetCode().Substring(12);

                    int checkDigit = BarcodeBase3.CalculateGtinCheckDigit(GetCode().Substring(12));
                    base.SetValue(nve1 + nveFnc + nve2 + checkDigit.ToString());
                    longPrefix = true;
                }
                else
                {
                    string nve1 = GetCode().Substring(0, 8);
                    string nveFnc = ResourceStrings2.GetString(1460743100);
                    string nve2 = GetCode().Substring(8);

                    int checkDigit = BarcodeBase3.CalculateGtinCheckDigit(GetCode().Substring(8));
                    base.SetValue(nve1 + nveFnc + nve2 + checkDigit.ToString());
                }
            }
            else
            {
                //add FNC1 character
                base.SetValue(GetCode().Substring(0, 8) + ResourceStrings2.GetString(1460743100) + GetCode().Substring(8));
            }
        }
        else
        {
            // Without a recognised prefix the input is encoded unchanged.
            base.SetValue(GetCode());
        }

        base.BuildBarcode();

        if (GetShowCaption())
        {
            // Every character with code 200 is removed before the length tests below.
            s = base.GetCode().Replace(((char)200).ToString(), string.Empty);

            if (s.StartsWith(ResourceStrings2.GetString(1460743115)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743120)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743129)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743086)) ||
                s.StartsWith(ResourceStrings2.GetString(1460743095)))
            {
                // 22 characters give six groups (five of 4, then the last 2). Otherwise seven
                // groups are made, which needs at least 24 characters.
                if (s.Length == 22)
                    displayText = string.Format(ResourceStrings2.GetString(1460743044), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20));
                else
                    displayText = string.Format(ResourceStrings2.GetString(1460743014), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20, 4), s.Substring(24));
            }
            else if (s.Length == 30)
            {
                // With 30 characters and the first prefix at index 8, eight groups of widths 3, 5,
                // 4, 4, 4, 4, 4 and the remainder are shown.
                if (s.Substring(8, 2) == ResourceStrings2.GetString(1460743115))
                {
                    displayText = string.Format(ResourceStrings2.GetString(1460742980), s.Substring(0, 3), s.Substring(3, 5), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20, 4), s.Substring(24, 4), s.Substring(28));
                }
                else
                {
                    // The first 8 characters are dropped. At least 20 must remain, or Substring
                    // throws.
                    s = s.Substring(8);
                    displayText = string.Format(ResourceStrings2.GetString(1460743044), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20));
                }
            }
            else
            {
                // The prefix stripped here matches the split used when encoding. For shorter
                // values, Substring throws ArgumentOutOfRangeException.
                if (longPrefix)
                    s = s.Substring(12);
                else
                    s = s.Substring(8);

                if (s.Length == 22)
                    displayText = string.Format(ResourceStrings2.GetString(1460743044), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20));
                else
                    displayText = string.Format(ResourceStrings2.GetString(1460743014), s.Substring(0, 4), s.Substring(4, 4), s.Substring(8, 4), s.Substring(12, 4), s.Substring(16, 4), s.Substring(20, 4), s.Substring(24));
            }

            SetHumanReadableText(displayText);
        }

    }
    #endregion
}
