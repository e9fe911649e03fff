/*
 * Builds a Code 39 symbol for an eight-digit numeric code. Content(string) stores the text and
 * extracts the eight digits. ComputeCheckDigit appends a Luhn-style digit, turns the nine-digit
 * number into six 5-bit groups, and draws one basic symbol per group between '*' delimiters.
 */
using System;
using System.Text;

internal sealed class LuhnBarcode : Code39Barcode
{
    private string routingCode = string.Empty;

    public LuhnBarcode()
    {
        this.Inverted(true);
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        base.Content(value);
        this.ParseRoutingCode(value);
    }

    private void ParseRoutingCode(string a)
    {
        int b = a.Length;
        // Accepts 8 to 10 characters: ten drops the first and last, nine drops the first only when
        // it is the resource prefix and otherwise drops the last, eight is kept whole.
        if (b > 10 || b < 8)
        {
            throw new ArgumentOutOfRangeException();
        }

        string c;
        if (b == 10)
        {
            c = a.Substring(1, 8);
        }
        else if (b == 9)
        {
            c = (a.StartsWith(ResourceStrings.GetString(1721517069)) ? a.Substring(1, 8) : a.Substring(0, 8));
        }
        else
        {
            c = a;
        }
        try
        {
            // Only checks that the eight characters parse as an int; the parsed value is
            // discarded.
            int.Parse(c);
        }
        catch
        {
            throw new ArgumentException();
        }

        this.routingCode = c.ToString();
    }

    /// <summary>
    /// Example "12345678": the doubled digits 4, 8, 12, 16 give digit sums 4+8+3+7 = 22, the
    /// undoubled digits give 1+3+5+7 = 16, and (22+16) % 10 = 8.
    /// </summary>
    private int ComputeLuhnDigit(string a)
    {
        int b = 2 * int.Parse(a[1].ToString());
        int c = 2 * int.Parse(a[3].ToString());
        int d = 2 * int.Parse(a[5].ToString());
        int e = 2 * int.Parse(a[7].ToString());

        int f = b % 10;
        int g = c % 10;
        int h = d % 10;
        int i = e % 10;

        int j = (b / 10 + c / 10 + d / 10 + e / 10 + f + g + h + i);

        int k = int.Parse(a[0].ToString()) + int.Parse(a[2].ToString()) + int.Parse(a[4].ToString()) + int.Parse(a[6].ToString());

        return (j + k) % 10;
    }

    /// <summary>
    /// Maps 0–31 onto 32 basic symbols: 0–9 become digits, 10–12 'B'–'D', 13–15 'F'–'H', 16–20
    /// 'J'–'N', 21–31 'P'–'Z', so 'A', 'E', 'I' and 'O' are never used.
    /// </summary>
    private char ToSymbolChar(string a)
    {
        int b = System.Convert.ToInt32(a, 2);

        if (b < 10)
        {
            return b.ToString()[0];
        }
        else if (b >= 10 && b <= 12)
        {
            return (char)(b + 56);
        }
        else if (b >= 13 && b <= 15)
        {
            return (char)(b + 57);
        }
        else if (b >= 16 && b <= 20)
        {
            return (char)(b + 58);
        }
        else
        {
            return (char)(b + 59);
        }
    }

    protected override void ComputeCheckDigit()
    {
        this.AppendPattern(base.CharacterEncodings['*'], Code39Barcode.InterCharacterGap);
        base.AppendBar(false, base.NarrowWidth());

        int i;
        string b;

        int a = 0;

        try
        {
            a = this.ComputeLuhnDigit(this.routingCode);
        }
        catch (Exception e)
        {
            throw e;
        }

        // The check digit is appended to a copy, so the routing code keeps its eight digits for
        // later builds.
        string withCheck = this.routingCode + a.ToString();
        int c = int.Parse(withCheck);
        // Nine digits are at most 999,999,999, which is below 2^30, so 30 bits always suffice and
        // split evenly into six groups.
        b = System.Convert.ToString(c, 2).PadLeft(30, '0');

        string d;
        for (i = 0; i < b.Length; i += 5)
        {
            d = b.Substring(i, 5);

            char e = this.ToSymbolChar(d);

            this.AppendPattern(base.CharacterEncodings[e], Code39Barcode.InterCharacterGap);
            this.AppendBar(false, base.NarrowWidth());
        }

        ((BarcodeBase)this).Caption(ResourceStrings.GetString(1721517069) + withCheck);

        this.AppendPattern(base.CharacterEncodings['*'], Code39Barcode.InterCharacterGap);
    }
}
