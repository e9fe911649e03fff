using System;
using System.Collections.Generic;
using Neodynamic.Silverlight.Barcode;

/// <summary>
/// Code 128 (Options' Code128 case) and the base of its variants. The data is encoded in subset
/// A, B or C, or in Auto with the shortest switches between them, followed by the mod-103 check
/// symbol and the stop pattern; the subclasses add their own data rules in Code(string) and their
/// text in Compose. The subset logic follows part 007's Code 128 symbol; the bar patterns are the
/// table of GS1128Barcode (GS1-128).
/// </summary>
internal class ChecksumBarcodeBase : BarcodeBase
{
    private const int CodeC = 99;
    private const int CodeB = 100;
    private const int CodeA = 101;
    private const int StartA = 103;
    private const int StartB = 104;
    private const int StartC = 105;

    private Code128 subset = Code128.Auto;

    public void SetSubset(Code128 value)
    {
        subset = value;
    }

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        if (!MatchesSubset(Code()))
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }
        base.BuildBarcode();
        Compose();
    }

    /// <summary>
    /// Subset A takes ASCII 0..95, B 32..127 and C an even number of digits; Auto takes any ASCII
    /// character.
    /// </summary>
    public bool MatchesSubset(string data)
    {
        foreach (char c in data)
        {
            switch (subset)
            {
                case Code128.A:
                    if (c > 95) return false;
                    break;
                case Code128.B:
                    if (c < 32 || c > 127) return false;
                    break;
                case Code128.C:
                    if (c < '0' || c > '9') return false;
                    break;
                default:
                    if (c > 127 && !IsFunctionChar(c)) return false;
                    break;
            }
        }
        return subset != Code128.C || data.Length % 2 == 0;
    }

    /// <summary>
    /// Lays out start, data, check and stop symbols; the check symbol is the start value plus each
    /// value times its position, mod 103. The text is the data itself.
    /// </summary>
    protected virtual void Compose()
    {
        List<int> values = GetSymbolValues(Code());
        int check = values[0];
        for (int i = 1; i < values.Count; i++)
        {
            check += values[i] * i;
        }
        values.Add(check % 103);
        foreach (int value in values)
        {
            AddPattern(GS1128Barcode.Code128Table[value], GS1128Barcode.PatternStyle);
        }
        AddPattern("2331112", StringTable.GetString(1554885625));
        if (DisplayCode())
        {
            SetDisplayText(Code());
        }
    }

    /// <summary>
    /// Returns the start value followed by the data values (switch codes included), without the
    /// check symbol.
    /// </summary>
    internal List<int> GetSymbolValues(string data)
    {
        List<int> values = new List<int>();
        if (subset == Code128.A || subset == Code128.B)
        {
            char set = subset == Code128.A ? 'A' : 'B';
            values.Add(set == 'A' ? StartA : StartB);
            foreach (char c in data)
            {
                values.Add(GetValue(set, c));
            }
            return values;
        }
        if (subset == Code128.C)
        {
            values.Add(StartC);
            for (int i = 0; i < data.Length; i += 2)
            {
                values.Add((data[i] - '0') * 10 + (data[i + 1] - '0'));
            }
            return values;
        }

        // Auto: subset C for a leading run of four or more digits (or data of exactly two
        // digits), A when a control character comes before any lower case letter, else B.
        char current;
        int digits = CountDigits(data, 0);
        if (digits >= 4 || (digits == 2 && data.Length == 2))
        {
            current = 'C';
            values.Add(StartC);
        }
        else if (NeedsSetA(data, 0))
        {
            current = 'A';
            values.Add(StartA);
        }
        else
        {
            current = 'B';
            values.Add(StartB);
        }
        int pos = 0;
        while (pos < data.Length)
        {
            digits = CountDigits(data, pos);
            if (current == 'C')
            {
                if (digits >= 2)
                {
                    values.Add((data[pos] - '0') * 10 + (data[pos + 1] - '0'));
                    pos += 2;
                    continue;
                }
                current = NeedsSetA(data, pos) ? 'A' : 'B';
                values.Add(current == 'A' ? CodeA : CodeB);
                continue;
            }
            // A run of four or more digits moves to subset C; an odd run leaves its first digit
            // in the current subset.
            if (digits >= 4)
            {
                if (digits % 2 != 0)
                {
                    values.Add(GetValue(current, data[pos]));
                    pos++;
                }
                current = 'C';
                values.Add(CodeC);
                continue;
            }
            char c = data[pos];
            if (current == 'A' && c >= 96)
            {
                current = 'B';
                values.Add(CodeB);
            }
            else if (current == 'B' && c < 32)
            {
                current = 'A';
                values.Add(CodeA);
            }
            values.Add(GetValue(current, c));
            pos++;
        }
        return values;
    }

    /// <summary>
    /// 0xC9..0xCB stand for FNC1 in GS1 data, as part 015's Code 128 allows them in Auto.
    /// </summary>
    private static bool IsFunctionChar(char c)
    {
        return c >= '\u00C9' && c <= '\u00CB';
    }

    private static int GetValue(char set, char c)
    {
        if (IsFunctionChar(c))
        {
            return 102;
        }
        if (set == 'A' && c < 32)
        {
            return c + 64;
        }
        return c - 32;
    }

    private static int CountDigits(string data, int pos)
    {
        int count = 0;
        while (pos + count < data.Length && data[pos + count] >= '0' && data[pos + count] <= '9')
        {
            count++;
        }
        return count;
    }

    private static bool NeedsSetA(string data, int pos)
    {
        for (int i = pos; i < data.Length; i++)
        {
            if (data[i] < 32) return true;
            if (data[i] >= 96) return false;
        }
        return false;
    }
}
