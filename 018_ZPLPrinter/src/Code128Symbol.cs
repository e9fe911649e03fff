using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Code 128 symbol. The data is encoded in code set A, B or C, or in Auto with the shortest
/// switches between them; the subclasses add their own data rules in SetValue and their
/// caption in Commit.
/// </summary>
// Code 128 (set A, B, C or automatic). Ported from part 007.
internal class Code128Symbol : BarcodeBase3
{
    private const int CodeC = 99;
    private const int CodeB = 100;
    private const int CodeA = 101;
    private const int StartA = 103;
    private const int StartB = 104;
    private const int StartC = 105;
    private const int Stop = 106;

    // Bar and space widths of the 107 Code 128 symbol values (the last is the stop pattern).
    internal static readonly string[] Patterns = new string[]{
		"212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
		"221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
		"221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
		"212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
		"231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
		"231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
		"314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
		"112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
		"111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
		"214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
		"114131", "311141", "411131", "211412", "211214", "211232", "2331112"
	};

    private SymbolMetrics codeSet = SymbolMetrics.Auto;

    public SymbolMetrics GetSymbolOptions()
    {
        return this.codeSet;
    }

    public void SetSymbolOptions(SymbolMetrics value)
    {
        this.codeSet = value;
    }

    internal override void Validate()
    {
        if (GetCode() == null || GetCode().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!MatchesCodeSet(GetCode()))
        {
            throw new BarcodeException(11000);
        }
        base.Validate();
        Commit();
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
                case SymbolMetrics.A:
                    if (c > 95) return false;
                    break;
                case SymbolMetrics.B:
                    if (c < 32 || c > 127) return false;
                    break;
                case SymbolMetrics.C:
                    if (c < '0' || c > '9') return false;
                    break;
                default:
                    if (c > 127) return false;
                    break;
            }
        }
        return this.codeSet != SymbolMetrics.C || data.Length % 2 == 0;
    }

    /// <summary>
    /// Lays out start, data, check and stop symbols; the check symbol is the start value plus
    /// each value times its position, mod 103. The caption is the data itself.
    /// </summary>
    protected virtual void Commit()
    {
        List<int> values = GetSymbolValues(GetCode());
        int checksum = values[0];
        for (int i = 1; i < values.Count; i++)
        {
            checksum += values[i] * i;
        }
        values.Add(checksum % 103);
        values.Add(Stop);
        foreach (int value in values)
        {
            AddPattern(Code128Symbol.Patterns[value], value == Stop ? "bsbsbsb" : "bsbsbs");
        }
        SetHumanReadableText(GetCode());
    }

    /// <summary>
    /// Returns the start value followed by the data values (switch codes included), without the
    /// check symbol.
    /// </summary>
    internal List<int> GetSymbolValues(string data)
    {
        List<int> values = new List<int>();
        if (this.codeSet == SymbolMetrics.A || this.codeSet == SymbolMetrics.B)
        {
            char set = this.codeSet == SymbolMetrics.A ? 'A' : 'B';
            values.Add(set == 'A' ? StartA : StartB);
            foreach (char c in data)
            {
                values.Add(GetValue(set, c));
            }
            return values;
        }
        if (this.codeSet == SymbolMetrics.C)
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


// USPS PIC Code 128. Ported from part 007.
internal sealed class UspsPicCode128Symbol : Code128Symbol
{
	private string code = string.Empty;

	public UspsPicCode128Symbol()
	{
		SetShowBorder(true);
		SetSymbolOptions(SymbolMetrics.C);
	}

	public override string GetCode()
	{
			return base.GetCode();
	}

	public override void SetValue(string value)
	{
			// Input that fails the pattern throws BarcodeException 11000, and neither code nor the
			// base value changes.
			if (BarcodeBase3.MatchesPattern(value, ResourceStrings2.GetString(1460743321)))
			{
				// Only 19-digit input gets a computed check digit appended; any other length that
				// passes the pattern is kept exactly as given.
				if (value.Length == 19)
				{
					UspsPicCode128Symbol barcode = this;
					string data = value;
					int num = BarcodeBase3.CalculateGtinCheckDigit(value);
					string text = data + num;
					barcode.code = text;
				}
				else
				{
					code = value;
				}
				base.SetValue(code);
				return;
			}
			throw new BarcodeException(11000);
	}

	protected override void Commit()
	{
		base.Commit();
		if (GetShowCaption())
		{
			// Needs code to hold at least 16 characters, or Substring throws. A 19-digit value
			// plus its check digit gives 20 characters, shown as five groups of four.
			SetHumanReadableText(code.Substring(0, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(4, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(8, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(12, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(16));
		}
	}
}
