/*
 * Draws each content digit as a run of elements looked up in digitPatterns, between start and stop
 * patterns, and can append a check character. Each character of a digit's pattern string is
 * appended as one element followed by a fixed spacer pattern. When Inverted is set, the character
 * taken from Caption() is drawn the same way and kept in Tag so that the human-readable text can
 * include it.
 */
using Neodynamic.WinRT;
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class PatternBarcode : DigitBarcodeBase
{
    public PatternBarcode()
    {
    }

    protected override void EncodeDigitPairs()
    {
        this.AppendPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));
        int i;
        int j;
        int k;
        string data;
        // Every content character must be a key of digitPatterns ('0' to '9'); any other character throws
        // KeyNotFoundException.
        for (i = 0; i <= Content().Length - 1; i++)
        {
            data = digitPatterns[Content()[i]];
            for (j = 0; j <= data.Length - 1; j++)
            {
                // The pattern character itself is passed as the first AppendPattern argument, and
                // the spacer follows every element, including the last one of each digit.
                this.AppendPattern(data[j].ToString(), ResourceStrings.GetString(1721519637));
                this.AppendPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
            }
        }
        char CD;
        string fromCd;
        // adding self check digit if needed...
        if (Inverted())
        {
            try
            {
                // Only the first character of Caption()'s string is used, and it must also be a
                // key of digitPatterns.
                CD = this.Caption().ToString()[0];
                fromCd = digitPatterns[CD];
                for (k = 0; k <= fromCd.Length - 1; k++)
                {
                    this.AppendPattern(fromCd[k].ToString(), ResourceStrings.GetString(1721519637));
                    this.AppendPattern(ResourceStrings.GetString(1721519660), ResourceStrings.GetString(1721526631));
                }
                this.Tag(CD);
            }
            catch (Exception)
            {
                throw;
            }
        }

        this.AppendPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

        if (ShowGuard())
        {
            // Tag holds the drawn check character, so the text shows it only when it was drawn and
            // ShowDigits is set.
            if (Inverted() && ShowDigits())
                this.Caption(Content() + Tag().ToString());
            else
                this.Caption(Content());
        }

    }

    protected override void LoadDigitMap()
    {
        digitPatterns = new Dictionary<char, string>();
        digitPatterns.Add('0', ResourceStrings.GetString(1721519297));
        digitPatterns.Add('1', ResourceStrings.GetString(1721519337));
        digitPatterns.Add('2', ResourceStrings.GetString(1721519333));
        digitPatterns.Add('3', ResourceStrings.GetString(1721519249));
        digitPatterns.Add('4', ResourceStrings.GetString(1721519245));
        digitPatterns.Add('5', ResourceStrings.GetString(1721519289));
        digitPatterns.Add('6', ResourceStrings.GetString(1721519285));
        digitPatterns.Add('7', ResourceStrings.GetString(1721519265));
        digitPatterns.Add('8', ResourceStrings.GetString(1721516893));
        digitPatterns.Add('9', ResourceStrings.GetString(1721531253));
    }
}
