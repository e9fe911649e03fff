using System.Collections.Generic;
using System.Text;
using Neodynamic.SDK.Printing;

/// <summary>
/// Code 128 symbol. The data is encoded in code set A, B or C, or in Auto with the shortest
/// switches between them; the subclasses add their own data rules in SetBarcodeData and their
/// caption in BuildSymbol.
/// </summary>
internal class BarcodeBase : BarcodeSymbology2
{
    private const int CodeC = 99;
    private const int CodeB = 100;
    private const int CodeA = 101;
    private const int StartA = 103;
    private const int StartB = 104;
    private const int StartC = 105;
    private const int Stop = 106;

    private Code128 codeSet = Code128.Auto;

    public Code128 GetCode128Options()
    {
        return this.codeSet;
    }

    public void SetCode128Options(Code128 value)
    {
        this.codeSet = value;
    }

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!MatchesCodeSet(GetBarcodeData()))
        {
            throw new BarcodeException(11000);
        }
        base.InitializeLayout();
        BuildSymbol();
    }

    /// <summary>
    /// Set A takes ASCII 0..95, set B 32..127 and set C an even number of digits; Auto takes any
    /// ASCII character.
    /// </summary>
    public bool MatchesCodeSet(string data)
    {
        foreach (char c in data)
        {
            switch (this.codeSet)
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
                    if (c > 127) return false;
                    break;
            }
        }
        return this.codeSet != Code128.C || data.Length % 2 == 0;
    }

    /// <summary>
    /// Lays out start, data, check and stop symbols; the check symbol is the start value plus
    /// each value times its position, mod 103. The caption is the data itself.
    /// </summary>
    protected virtual void BuildSymbol()
    {
        List<int> values = GetSymbolValues(GetBarcodeData());
        int checksum = values[0];
        for (int i = 1; i < values.Count; i++)
        {
            checksum += values[i] * i;
        }
        values.Add(checksum % 103);
        values.Add(Stop);
        foreach (int value in values)
        {
            AddPattern(Code128Barcode3.barcodes[value], value == Stop ? "bsbsbsb" : "bsbsbs");
        }
        SetCaption(GetBarcodeData());
    }

    /// <summary>
    /// Returns the start value followed by the data values (switch codes included), without the
    /// check symbol.
    /// </summary>
    internal List<int> GetSymbolValues(string data)
    {
        List<int> values = new List<int>();
        if (this.codeSet == Code128.A || this.codeSet == Code128.B)
        {
            char set = this.codeSet == Code128.A ? 'A' : 'B';
            values.Add(set == 'A' ? StartA : StartB);
            foreach (char c in data)
            {
                values.Add(GetValue(set, c));
            }
            return values;
        }
        if (this.codeSet == Code128.C)
        {
            values.Add(StartC);
            for (int i = 0; i < data.Length; i += 2)
            {
                values.Add((data[i] - '0') * 10 + (data[i + 1] - '0'));
            }
            return values;
        }

        // Auto: set C for a leading run of four or more digits (or data of exactly two digits),
        // set A when a control character comes before any lower case letter, else set B.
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
            // A run of four or more digits (an even count of them) moves to set C; an odd run
            // leaves its first digit in the current set.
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

    private static int GetValue(char set, char c)
    {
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
