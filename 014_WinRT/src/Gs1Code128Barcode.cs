/*
 * Builds a GS1 form of a Code 128 barcode on TextBarcodeBase. The Content setter upper-cases and
 * validates the text and keeps the upper-cased copy in _content. EncodeBars later replaces the
 * base content with a string of control characters and fields split at fixed positions, encodes it
 * in Auto code set and sets the caption. ComputeCheckDigit works on its own and maps letters to
 * digits before the GS1 check digit is computed.
 */
using System;
using System.Text;
using Neodynamic.WinRT;

internal sealed class Gs1Code128Barcode : TextBarcodeBase
{
    private string _content = string.Empty;

    public Gs1Code128Barcode()
    {
    }

    internal static string ValidCharacters = ResourceStrings.GetString(1721519925);

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // _content gets the upper-cased text, but base.Content below receives the value as it was
        // passed, so the two can differ in letter case.
        this._content = value.ToUpperInvariant();

        if (!BarcodeBase.IsMatch(this._content, Gs1Code128Barcode.ValidCharacters))
        {
            throw new Exception(ResourceStrings.GetString(1721520064));
        }

        base.Content(value);
    }

    protected override void EncodeBars() {
        this.Inverted(true);

        // Hexadecimal 0xCB or 203 in decimal
        char fnc1 = '\u00CB';
        base.SetCodeSet(Code128.Auto);

        string codeData = fnc1 + _content.Substring(0, 8) +
                        '\u00C9' + _content.Substring(8, 3) +
                        fnc1 + _content.Substring(11);

        base.Content(codeData);

        base.EncodeBars();

        if (ShowGuard())
        {
            // This takes 16 characters from index 8, so content shorter than 24 characters throws
            // here.
            this.Caption(ResourceStrings.GetString(1721520020) + _content.Substring(8, 16));
        }
    }

    /// <summary>
    /// Uses the last 15 characters of a 23-character input, or all of a 15-character one. A-E
    /// become 5-9, F-O and P-Y become 0-9 and Z becomes 0, so "AF1" feeds "501" to Gs1CheckDigit.
    /// Any other length or character throws ArgumentOutOfRangeException.
    /// </summary>
    internal static int ComputeCheckDigit(string content)
    {
        string upcString;

        if (content.Length == 23)
        {
            upcString = content.Substring(8);
        }
        else if (content.Length == 15)
        {
            upcString = content;
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        System.Text.StringBuilder s = new System.Text.StringBuilder();

        for (int i = 0; i < upcString.Length; i++)
        {
            if (upcString[i] >= '0' && upcString[i] <= '9')
            {
                s.Append(upcString[i]);
            }
            else if (upcString[i] >= 'A' && upcString[i] <= 'E')
            {
                s.Append((byte)upcString[i] - 60);
            }
            else if (upcString[i] >= 'F' && upcString[i] <= 'O')
            {
                s.Append((byte)upcString[i] - 70);
            }
            else if (upcString[i] >= 'P' && upcString[i] <= 'Y')
            {
                s.Append((byte)upcString[i] - 80);
            }
            else if (upcString[i] == 'Z')
            {
                s.Append('0');
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        return BarcodeBase.Gs1CheckDigit(s.ToString());
    }
}
