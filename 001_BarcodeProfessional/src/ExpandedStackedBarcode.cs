using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// GS1 DataBar Expanded symbol (created by BarcodeSettings) and the state its stacked form
/// (DataBarExpandedStackedBarcode) shares; ported from the printing library's twin. The AI data is encoded in
/// the general-purpose field (numeric, alphanumeric and ISO 646 modes), cut into 12-bit symbol
/// characters, and laid out as pairs of characters around finder patterns after a check
/// character. EncodeSymbols gives the element widths, EncodeDigits the modules.
/// </summary>
internal class ExpandedStackedBarcode : BarcodeBase
{
    protected internal short encoderKind;
    protected internal bool isExtended;
    protected string inputData = string.Empty;
    protected string supplementData = string.Empty;
    protected int rowModulus;
    /// <summary>Finder pattern of each pair: 1..12 for A1, A2, B1, B2 ... F2.</summary>
    protected int[] rowSides = new int[0];

    // Groups of the 12-bit character values: first value, even combinations, odd and even
    // module counts and the widest odd and even element.
    private static readonly int[] GroupStart = { 0, 348, 1388, 2948, 3988 };
    private static readonly int[] EvenCombinations = { 4, 20, 52, 104, 204 };
    private static readonly int[] OddModules = { 12, 10, 8, 6, 4 };
    private static readonly int[] EvenModules = { 5, 7, 9, 11, 13 };
    private static readonly int[] WidestOdd = { 7, 5, 4, 3, 1 };
    private static readonly int[] WidestEven = { 2, 4, 5, 6, 8 };

    // Finder patterns A1, A2, B1, B2 ... F2; the second of each letter is the mirror image.
    private static readonly int[][] FinderPatterns = {
        new[] { 1, 8, 4, 1, 1 }, new[] { 1, 1, 4, 8, 1 }, new[] { 3, 6, 4, 1, 1 }, new[] { 1, 1, 4, 6, 3 },
        new[] { 3, 4, 6, 1, 1 }, new[] { 1, 1, 6, 4, 3 }, new[] { 3, 2, 8, 1, 1 }, new[] { 1, 1, 8, 2, 3 },
        new[] { 2, 6, 5, 1, 1 }, new[] { 1, 1, 5, 6, 2 }, new[] { 2, 2, 9, 1, 1 }, new[] { 1, 1, 9, 2, 2 }
    };

    // Finder sequences by number of pairs, from 2 to 11.
    private static readonly int[][] FinderSequences = {
        new[] { 1, 2 }, new[] { 1, 4, 3 }, new[] { 1, 6, 3, 8 }, new[] { 1, 10, 3, 8, 5 },
        new[] { 1, 10, 3, 8, 7, 12 }, new[] { 1, 10, 3, 8, 9, 12, 11 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8 },
        new[] { 1, 2, 3, 4, 5, 6, 7, 10, 9 }, new[] { 1, 2, 3, 4, 5, 6, 7, 10, 11, 12 },
        new[] { 1, 2, 3, 4, 5, 8, 7, 10, 9, 12, 11 }
    };

    public void SetFlag(bool value)
    {
        this.isExtended = value;
    }

    /// <summary>
    /// Columns of the composite component: 4 for an expanded symbol of more than two columns, else
    /// the stacked column count capped to 2..4.
    /// </summary>
    protected short GetFormatVariant()
    {
        int columns = this.rowModulus == 0 ? 4 : this.rowModulus;
        return (short)Math.Max(2, Math.Min(4, columns));
    }

    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        // Data after the first '|' is the composite part.
        string[] parts = GetContent().Split('|');
        base.SetContent(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (this.supplementData.Length == 0)
        {
            this.encoderKind = 0;
        }
        base.ResetShapes();
        EncodeBars();
    }

    /// <summary>
    /// Draws the single-row symbol: guards, check character, pairs and finders.
    /// </summary>
    protected virtual void EncodeBars()
    {
        this.inputData = Gs1128Barcode.ExpandAiString(GetContent());
        this.rowModulus = 0;
        string widths = EncodeSymbols();
        for (int i = 0; i < widths.Length; i++)
        {
            AddBar(i % 2 == 1, GetModuleWidth() * (widths[i] - '0'));
        }
        SetLabel(Gs1128Barcode.ToParenthesizedAi(GetContent()));
    }

    /// <summary>
    /// Returns the element widths (one digit each, starting with the light module of the left
    /// guard) and fills rowSides.
    /// </summary>
    protected string EncodeSymbols()
    {
        return EncodeElements(this.inputData, this.isExtended || this.encoderKind > 0);
    }

    internal string EncodeElements(string data, bool linkage)
    {
        string bits = EncodeBits(data, linkage);
        int dataCount = bits.Length / 12;
        int[][] characters = new int[dataCount][];
        for (int i = 0; i < dataCount; i++)
        {
            characters[i] = GetCharacterWidths(Convert.ToInt32(bits.Substring(i * 12, 12), 2));
        }
        int pairs = (dataCount + 2) / 2;
        this.rowSides = FinderSequences[pairs - 2];

        // Check character: weights 3^n mod 211, eight per character, in the row of the finder the
        // character stands beside (right of finder k: row 2k, left of it: row 2k - 1).
        int checksum = 0;
        for (int i = 0; i < dataCount; i++)
        {
            int finder = this.rowSides[(i + 1) / 2] - 1;
            int row = i % 2 == 0 ? 2 * finder : 2 * finder - 1;
            for (int j = 0; j < 8; j++)
            {
                checksum += characters[i][j] * Weight(row * 8 + j);
            }
        }
        int[] check = GetCharacterWidths(211 * (dataCount + 1 - 4) + checksum % 211);

        StringBuilder elements = new StringBuilder("11");
        Append(elements, check, false);
        for (int pair = 0; pair < this.rowSides.Length; pair++)
        {
            if (pair > 0)
            {
                Append(elements, characters[2 * pair - 1], false);
            }
            Append(elements, FinderPatterns[this.rowSides[pair] - 1], false);
            if (2 * pair < dataCount)
            {
                Append(elements, characters[2 * pair], true);
            }
        }
        elements.Append("11");
        return elements.ToString();
    }

    private static void Append(StringBuilder elements, int[] widths, bool reversed)
    {
        for (int j = 0; j < widths.Length; j++)
        {
            elements.Append((char)('0' + widths[reversed ? widths.Length - 1 - j : j]));
        }
    }

    private static int Weight(int n)
    {
        int weight = 1;
        for (int i = 0; i < n; i++)
        {
            weight = weight * 3 % 211;
        }
        return weight;
    }

    /// <summary>
    /// Module string of the element widths, starting light: "11" + ... gives "01...".
    /// </summary>
    protected string EncodeDigits(string encoded, bool reversed)
    {
        StringBuilder modules = new StringBuilder();
        for (int i = 0; i < encoded.Length; i++)
        {
            modules.Append(i % 2 == 1 ? '1' : '0', encoded[i] - '0');
        }
        return reversed ? FourStateBarcodeBase.Reverse(modules.ToString()) : modules.ToString();
    }

    /// <summary>
    /// Widths of one symbol character: odd elements from value / combinations, even elements
    /// from the remainder, interleaved odd, even, odd, even.
    /// </summary>
    private static int[] GetCharacterWidths(int value)
    {
        int group = 0;
        while (group < 4 && value >= GroupStart[group + 1])
        {
            group++;
        }
        int offset = value - GroupStart[group];
        int[] odd = GetWidths(offset / EvenCombinations[group], OddModules[group], 4, WidestOdd[group], false);
        int[] even = GetWidths(offset % EvenCombinations[group], EvenModules[group], 4, WidestEven[group], true);
        return new[] { odd[0], even[0], odd[1], even[1], odd[2], even[2], odd[3], even[3] };
    }

    // C(n, r), dividing as it goes; like the width tables it is taken as 1 when n < r.
    private static int Combinations(int n, int r)
    {
        int minDenominator = n - r > r ? r : n - r;
        int maxDenominator = n - r > r ? n - r : r;
        int result = 1;
        int divisor = 1;
        for (int i = n; i > maxDenominator; i--)
        {
            result *= i;
            if (divisor <= minDenominator)
            {
                result /= divisor;
                divisor++;
            }
        }
        for (; divisor <= minDenominator; divisor++)
        {
            result /= divisor;
        }
        return result;
    }

    /// <summary>
    /// The value-th set of count widths adding up to modules, none wider than widest; without
    /// noNarrow, sets that have no single-module element are skipped.
    /// </summary>
    private static int[] GetWidths(int value, int modules, int count, int widest, bool noNarrow)
    {
        int[] widths = new int[count];
        bool anyNarrow = false;
        int element;
        for (element = 0; element < count - 1; element++)
        {
            int width = 1;
            int subValue;
            while (true)
            {
                subValue = Combinations(modules - width - 1, count - element - 2);
                if (!noNarrow && !anyNarrow && width > 1 && modules - width - (count - element - 1) >= count - element - 1)
                {
                    subValue -= Combinations(modules - width - (count - element), count - element - 2);
                }
                if (count - element - 1 > 1)
                {
                    int less = 0;
                    for (int max = modules - width - (count - element - 2); max > widest; max--)
                    {
                        less += Combinations(modules - width - max - 1, count - element - 3);
                    }
                    subValue -= less * (count - 1 - element);
                }
                else if (modules - width > widest)
                {
                    subValue--;
                }
                value -= subValue;
                if (value < 0)
                {
                    break;
                }
                width++;
            }
            value += subValue;
            modules -= width;
            widths[element] = width;
            anyNarrow |= width == 1;
        }
        widths[element] = modules;
        return widths;
    }

    /// <summary>
    /// Linkage flag, method "00", the two variable-length bits and the general-purpose field,
    /// padded to whole 12-bit characters (at least three).
    /// </summary>
    private static string EncodeBits(string data, bool linkage)
    {
        StringBuilder bits = new StringBuilder(linkage ? "1" : "0");
        bits.Append("0000");
        // Modes: 0 numeric, 1 alphanumeric, 2 ISO 646.
        int mode = 0;
        int i = 0;
        while (i < data.Length)
        {
            char c = data[i];
            bool fnc1 = c == (char)200;
            if (mode == 0)
            {
                if (IsDigitOrFnc1(c) && (i + 1 == data.Length || IsDigitOrFnc1(data[i + 1])) && !(fnc1 && (i + 1 == data.Length || data[i + 1] == (char)200)))
                {
                    int first = fnc1 ? 10 : c - '0';
                    int second = i + 1 < data.Length ? (data[i + 1] == (char)200 ? 10 : data[i + 1] - '0') : 10;
                    AppendBits(bits, 11 * first + second + 8, 7);
                    i += 2;
                    continue;
                }
                bits.Append("0000");
                mode = 1;
            }
            if (fnc1)
            {
                bits.Append("01111");
                i++;
                continue;
            }
            if (CountDigits(data, i) >= 6)
            {
                bits.Append("000");
                mode = 0;
                continue;
            }
            int alpha = GetAlphanumericValue(c);
            if (mode == 1 && alpha < 0)
            {
                bits.Append("00100");
                mode = 2;
            }
            else if (mode == 2 && alpha >= 0 && CountAlphanumeric(data, i) >= 10)
            {
                bits.Append("00100");
                mode = 1;
            }
            if (mode == 1)
            {
                AppendBits(bits, alpha, c >= '0' && c <= '9' ? 5 : 6);
            }
            else
            {
                int iso = GetIsoValue(c);
                if (iso < 0)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                AppendBits(bits, iso, c >= '0' && c <= '9' ? 5 : iso < 128 ? 7 : 8);
            }
            i++;
        }

        int length = Math.Max(36, (bits.Length + 11) / 12 * 12);
        if (length > 252)
        {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }
        // Padding: a latch out of numeric mode, then repeated "00100".
        string padding = (mode == 0 ? "0000" : string.Empty) + "0010000100001000010000100001000010000100";
        bits.Append(padding, 0, length - bits.Length);
        // Variable-length bits: odd number of symbol characters (data plus check), and more than
        // 14 of them.
        int characters = bits.Length / 12 + 1;
        bits[3] = characters % 2 == 1 ? '1' : '0';
        bits[4] = characters > 14 ? '1' : '0';
        return bits.ToString();
    }

    private static bool IsDigitOrFnc1(char c)
    {
        return (c >= '0' && c <= '9') || c == (char)200;
    }

    private static int CountDigits(string data, int i)
    {
        int count = 0;
        while (i + count < data.Length && data[i + count] >= '0' && data[i + count] <= '9')
        {
            count++;
        }
        return count;
    }

    private static int CountAlphanumeric(string data, int i)
    {
        int count = 0;
        while (i + count < data.Length && GetAlphanumericValue(data[i + count]) >= 0)
        {
            count++;
        }
        return count;
    }

    // Alphanumeric mode: digits 5..14 (5 bits), A-Z 32..57 and * , - . / 58..62 (6 bits).
    private static int GetAlphanumericValue(char c)
    {
        if (c >= '0' && c <= '9') return c - 43;
        if (c >= 'A' && c <= 'Z') return c - 33;
        int index = "*,-./".IndexOf(c);
        return index < 0 ? -1 : 58 + index;
    }

    // ISO 646 mode: digits 5 bits, A-Z 64..89 and a-z 90..115 (7 bits), punctuation 232..252 (8 bits).
    private static int GetIsoValue(char c)
    {
        if (c >= '0' && c <= '9') return c - 43;
        if (c >= 'A' && c <= 'Z') return c - 1;
        if (c >= 'a' && c <= 'z') return c - 7;
        int index = "!\"%&'()*+,-./:;<=>?_ ".IndexOf(c);
        return index < 0 ? -1 : 232 + index;
    }

    private static void AppendBits(StringBuilder bits, int value, int count)
    {
        for (int i = count - 1; i >= 0; i--)
        {
            bits.Append(((value >> i) & 1) == 1 ? '1' : '0');
        }
    }
}
