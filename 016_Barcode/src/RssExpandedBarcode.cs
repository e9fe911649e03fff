// GS1 DataBar Expanded and Expanded Stacked: part 001's ExpandedStackedBarcode and
// MicroPdf417Barcode2 (the classes its engine builds for these symbologies), ported onto this
// part's BarcodeBase under the names RenderOptions.Build calls them by.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// GS1 DataBar Expanded symbol (created by BarcodeSettings) and the state its stacked form
/// (RssExpandedStackedBarcode) shares; ported from the printing library's twin. The AI data is encoded in
/// the general-purpose field (numeric, alphanumeric and ISO 646 modes), cut into 12-bit symbol
/// characters, and laid out as pairs of characters around finder patterns after a check
/// character. EncodeSymbols gives the element widths, EncodeDigits the modules.
/// </summary>
internal class RssExpandedBarcode : BarcodeBase
{
    /// <summary>
    /// Selects the composite part drawn by the stacked EncodeBars: 0 none, 1 tries
    /// CompositeEncoderA and falls back to 2 if that throws, 2 MicroPdf417Barcode. Any value above
    /// 0 also sets the linkage flag bit in EncodeSymbols.
    /// </summary>
    protected internal short LinkageType;
    /// <summary>
    /// Set through SetLinkEnabled; forces the linkage flag bit even without composite data, and in
    /// the stacked form raises a column count of 2 to 4.
    /// </summary>
    protected internal bool isExtended;
    /// <summary>
    /// AI text after AddOnValidator.ExpandAiString; EncodeSymbols reads it, so each EncodeBars must
    /// set it before calling EncodeSymbols.
    /// </summary>
    protected string inputData = string.Empty;
    /// <summary>
    /// Text after the first '|' of the input, filled by Validate and handed to the composite
    /// encoder.
    /// </summary>
    protected string supplementData = string.Empty;
    /// <summary>
    /// 0 for the single-row symbol, the stacked column count otherwise; GetFormatVariant derives
    /// the composite width from it.
    /// </summary>
    protected int rowModulus;
    /// <summary>Finder pattern of each pair: 1..12 for A1, A2, B1, B2 ... F2.</summary>
    protected int[] rowSides = new int[0];

    // Groups of the 12-bit character values: first value, even combinations, odd and even
    // module counts and the widest odd and even element.
    private static readonly int[] GroupStart = { 0, 348, 1388, 2948, 3988 };
    /// <summary>
    /// One entry per group, indexed in parallel with GroupStart; a value's offset in its group
    /// splits into offset / EvenCombinations (odd widths) and offset % EvenCombinations (even
    /// widths).
    /// </summary>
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

    public void SetLinkEnabled(bool value)
    {
        this.isExtended = value;
    }

    /// <summary>
    /// Columns of the composite component: 4 for an expanded symbol of more than two columns, else
    /// the stacked column count capped to 2..4.
    /// </summary>
    protected short GetFormatVariant()
    {
        // Example: rowModulus 0 gives 4, a stacked count of 6 is capped to 4, and a count of 2
        // stays 2.
        int columns = this.rowModulus == 0 ? 4 : this.rowModulus;
        return (short)Math.Max(2, Math.Min(4, columns));
    }

    internal override void Validate()
    {
        // Empty or null text is rejected before the split, so parts[0] below always exists.
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        // Data after the first '|' is the composite part.
        string[] parts = GetText().Split('|');
        // Only parts[0] and parts[1] are used: "a|b|c" encodes "a" with composite data "b". The
        // primary text is stored before base.Validate so validation sees it without the composite
        // part.
        base.SetText(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (this.supplementData.Length == 0)
        {
            // Without composite data the linkage type is cleared; with data it keeps whatever
            // value was set beforehand.
            this.LinkageType = 0;
        }
        base.Validate();
        // Encoding runs as the last step of validation, so every successful Validate rebuilds the
        // bars.
        EncodeBars();
    }

    /// <summary>
    /// Draws the single-row symbol: guards, check character, pairs and finders.
    /// </summary>
    protected virtual void EncodeBars()
    {
        this.inputData = AddOnValidator.ExpandAiString(GetText());
        // Zero marks the single-row form, which makes GetFormatVariant return 4 columns.
        this.rowModulus = 0;
        string widths = EncodeSymbols();
        for (int i = 0; i < widths.Length; i++)
        {
            // Element 0 is the light module of the left guard, so even indices are spaces and odd
            // indices bars; each digit times the bar width gives the element's width.
            AddBar(i % 2 == 1, GetBarWidth() * (widths[i] - '0'));
        }
        SetResult(AddOnValidator.ToParenthesizedAi(GetText()));
    }

    /// <summary>
    /// Returns the element widths (one digit each, starting with the light module of the left
    /// guard) and fills rowSides.
    /// </summary>
    protected string EncodeSymbols()
    {
        // The linkage bit is set when either the link flag or a composite linkage type is on.
        return EncodeElements(this.inputData, this.isExtended || this.LinkageType > 0);
    }

    internal string EncodeElements(string data, bool linkage)
    {
        // EncodeBits always returns a multiple of 12 bits, at least 36 and at most 252, so
        // dataCount runs from 3 to 21.
        string bits = EncodeBits(data, linkage);
        int dataCount = bits.Length / 12;
        int[][] characters = new int[dataCount][];
        for (int i = 0; i < dataCount; i++)
        {
            characters[i] = GetCharacterWidths(Convert.ToInt32(bits.Substring(i * 12, 12), 2));
        }
        // Data characters plus the check character, two per pair. Example: 3 data characters give
        // (3 + 2) / 2 = 2 pairs and sequence {1, 2}; 21 give 11 pairs, the last entry.
        int pairs = (dataCount + 2) / 2;
        this.rowSides = FinderSequences[pairs - 2];

        // Check character: weights 3^n mod 211, eight per character, in the row of the finder the
        // character stands beside (right of finder k: row 2k, left of it: row 2k - 1).
        int checksum = 0;
        for (int i = 0; i < dataCount; i++)
        {
            // Character i stands beside the finder of pair (i + 1) / 2: character 0 right of
            // finder 0, 1 left of finder 1, 2 right of finder 1, 3 left of finder 2.
            int finder = this.rowSides[(i + 1) / 2] - 1;
            // finder is the zero-based pattern number here, so character 0 beside pattern 1 uses
            // row 0 and weights 3^0 to 3^7.
            int row = i % 2 == 0 ? 2 * finder : 2 * finder - 1;
            for (int j = 0; j < 8; j++)
            {
                checksum += characters[i][j] * Weight(row * 8 + j);
            }
        }
        // The check value carries the total character count: with 3 data characters it is 211 * 0
        // + checksum % 211, with 5 it is 211 * 2 + checksum % 211.
        int[] check = GetCharacterWidths(211 * (dataCount + 1 - 4) + checksum % 211);

        // Left guard: one light and one dark module, so the check character starts with a light
        // element.
        StringBuilder elements = new StringBuilder("11");
        Append(elements, check, false);
        for (int pair = 0; pair < this.rowSides.Length; pair++)
        {
            if (pair > 0)
            {
                // Each pair after the first starts with the odd-numbered character on the left of
                // its finder, in normal order.
                Append(elements, characters[2 * pair - 1], false);
            }
            Append(elements, FinderPatterns[this.rowSides[pair] - 1], false);
            // With an even number of data characters the last pair has no right character.
            // Example: 4 data characters make 3 pairs, and pair 2 holds only character 3 and its
            // finder.
            if (2 * pair < dataCount)
            {
                // Characters to the right of a finder are written mirrored.
                Append(elements, characters[2 * pair], true);
            }
        }
        elements.Append("11");
        return elements.ToString();
    }

    /// <summary>
    /// Writes each width as one digit, so every width must be 0..9; reversed reads the array from
    /// its end.
    /// </summary>
    private static void Append(StringBuilder elements, int[] widths, bool reversed)
    {
        for (int j = 0; j < widths.Length; j++)
        {
            elements.Append((char)('0' + widths[reversed ? widths.Length - 1 - j : j]));
        }
    }

    /// <summary>
    /// Computes 3^n mod 211 by n multiplications; the running value stays below 211, so weight * 3
    /// cannot overflow.
    /// </summary>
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
            // Even-indexed digits become that many '0' modules, odd-indexed ones that many '1'
            // modules. Example: "1131" gives "01" + "000" + "1" = "010001".
            modules.Append(i % 2 == 1 ? '1' : '0', encoded[i] - '0');
        }
        return reversed ? Rss14Barcode.Reverse(modules.ToString()) : modules.ToString();
    }

    /// <summary>
    /// Widths of one symbol character: odd elements from value / combinations, even elements
    /// from the remainder, interleaved odd, even, odd, even.
    /// </summary>
    private static int[] GetCharacterWidths(int value)
    {
        // Finds the group whose range holds value. Example: 400 lies in group 1 (348..1387),
        // offset 52, odd set 52 / 20 = 2, even set 52 % 20 = 12.
        int group = 0;
        // The group < 4 bound keeps GroupStart[group + 1] inside its five entries; values from
        // 3988 up fall in group 4.
        while (group < 4 && value >= GroupStart[group + 1])
        {
            group++;
        }
        int offset = value - GroupStart[group];
        int[] odd = GetWidths(offset / EvenCombinations[group], OddModules[group], 4, WidestOdd[group], false);
        int[] even = GetWidths(offset % EvenCombinations[group], EvenModules[group], 4, WidestEven[group], true);
        // Odd widths take even positions and even widths odd positions, giving the eight elements
        // of one character.
        return new[] { odd[0], even[0], odd[1], even[1], odd[2], even[2], odd[3], even[3] };
    }

    // C(n, r), dividing as it goes; like the width tables it is taken as 1 when n < r.
    private static int Combinations(int n, int r)
    {
        // Multiplies n down to max(r, n - r) + 1 and divides by 1, 2, ... along the way; a product
        // of k consecutive integers is divisible by k!, so each division is exact. Example C(5,
        // 2): 5 / 1 = 5, 5 * 4 / 2 = 10. When n < r the smaller bound is negative, neither loop
        // runs and the result is 1.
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
        // Chooses widths left to right: for each element it counts the sets that remain with width
        // 1, 2, ... and subtracts them from value until value goes negative, which fixes that
        // width.
        int[] widths = new int[count];
        bool anyNarrow = false;
        int element;
        for (element = 0; element < count - 1; element++)
        {
            int width = 1;
            int subValue;
            while (true)
            {
                // Number of ways to spread the modules left after this width over the remaining
                // elements, each at least one module wide.
                subValue = Combinations(modules - width - 1, count - element - 2);
                // For odd elements, while no narrow element has been chosen yet, the sets whose
                // remaining elements are all wider than one module are not allowed and are
                // subtracted.
                if (!noNarrow && !anyNarrow && width > 1 && modules - width - (count - element - 1) >= count - element - 1)
                {
                    subValue -= Combinations(modules - width - (count - element), count - element - 2);
                }
                // With two or more elements still to place, sets where one of them exceeds widest
                // are removed; with one left, the single set is removed when that element would
                // exceed widest.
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
            // The last subtraction went past the chosen width, so it is undone before moving to
            // the next element.
            value += subValue;
            modules -= width;
            widths[element] = width;
            anyNarrow |= width == 1;
        }
        // The last element takes whatever modules remain, so the widths always add up to the
        // requested module count.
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
            // (char)200 marks FNC1 in the expanded AI text; numeric mode gives it value 10.
            bool fnc1 = c == (char)200;
            if (mode == 0)
            {
                // Takes two characters when both are digits or FNC1, or when a single digit or
                // FNC1 is last, but never FNC1 alone at the end or two FNC1 in a row.
                if (IsDigitOrFnc1(c) && (i + 1 == data.Length || IsDigitOrFnc1(data[i + 1])) && !(fnc1 && (i + 1 == data.Length || data[i + 1] == (char)200)))
                {
                    int first = fnc1 ? 10 : c - '0';
                    int second = i + 1 < data.Length ? (data[i + 1] == (char)200 ? 10 : data[i + 1] - '0') : 10;
                    // A pair is 11 * first + second + 8 in 7 bits. Example: "12" gives 21 =
                    // 0010101; a trailing "7" is paired with 10 and gives 95.
                    AppendBits(bits, 11 * first + second + 8, 7);
                    i += 2;
                    continue;
                }
                // Latch to alphanumeric; the current character is then encoded by the code below
                // in the same pass.
                bits.Append("0000");
                mode = 1;
            }
            if (fnc1)
            {
                // Outside numeric mode FNC1 is a fixed 5-bit code and leaves the mode unchanged.
                bits.Append("01111");
                i++;
                continue;
            }
            // Six or more digits ahead switch back to numeric; i is not advanced, so the next pass
            // encodes them as pairs.
            if (CountDigits(data, i) >= 6)
            {
                bits.Append("000");
                mode = 0;
                continue;
            }
            int alpha = GetAlphanumericValue(c);
            // A character with no alphanumeric value moves to ISO 646; ISO 646 returns to
            // alphanumeric only when at least ten alphanumeric characters follow, to avoid
            // latching back and forth.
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
                // Example: '0' gives value 5 as 00101 and 'A' gives 32 as 100000.
                AppendBits(bits, alpha, c >= '0' && c <= '9' ? 5 : 6);
            }
            else
            {
                int iso = GetIsoValue(c);
                if (iso < 0)
                {
                    // Characters outside the ISO 646 set end encoding with error 11000.
                    throw new BarcodeException(11000);
                }
                AppendBits(bits, iso, c >= '0' && c <= '9' ? 5 : iso < 128 ? 7 : 8);
            }
            i++;
        }

        // Rounds up to whole 12-bit characters, with at least three. Example: 40 bits become 48,
        // 14 bits become 36.
        int length = Math.Max(36, (bits.Length + 11) / 12 * 12);
        if (length > 252)
        {
            // 252 bits are 21 data characters; longer data ends with error 15000.
            throw new BarcodeException(15000);
        }
        // Padding: a latch out of numeric mode, then repeated "00100".
        string padding = (mode == 0 ? "0000" : string.Empty) + "0010000100001000010000100001000010000100";
        // Only length - bits.Length padding bits are taken, so the padding is cut off at the
        // character boundary.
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
        // '0' (48) - 43 gives 5 and 'A' (65) - 33 gives 32; -1 marks a character the mode cannot
        // hold.
        if (c >= '0' && c <= '9') return c - 43;
        if (c >= 'A' && c <= 'Z') return c - 33;
        int index = "*,-./".IndexOf(c);
        return index < 0 ? -1 : 58 + index;
    }

    // ISO 646 mode: digits 5 bits, A-Z 64..89 and a-z 90..115 (7 bits), punctuation 232..252 (8 bits).
    private static int GetIsoValue(char c)
    {
        // 'A' - 1 gives 64, 'a' - 7 gives 90, and listed punctuation starts at 232, which needs 8
        // bits.
        if (c >= '0' && c <= '9') return c - 43;
        if (c >= 'A' && c <= 'Z') return c - 1;
        if (c >= 'a' && c <= 'z') return c - 7;
        int index = "!\"%&'()*+,-./:;<=>?_ ".IndexOf(c);
        return index < 0 ? -1 : 232 + index;
    }

    private static void AppendBits(StringBuilder bits, int value, int count)
    {
        // Most significant bit first; only the low count bits of value are written.
        for (int i = count - 1; i >= 0; i--)
        {
            bits.Append(((value >> i) & 1) == 1 ? '1' : '0');
        }
    }
}

/// <summary>
/// Splits the expanded symbol into rows of columnCount / 2 pairs each, adds separator lines between
/// rows, and can put a composite symbol on top with its own separator row.
/// </summary>
internal sealed class RssExpandedStackedBarcode: RssExpandedBarcode {
    /// <summary>
    /// Marks rows whose modules were reversed for drawing; BuildSeparator reads it to work in the
    /// pairs' natural order.
    /// </summary>
    private bool[] reversedRows;
    /// <summary>
    /// Characters per row; columnCount / 2 is the number of pairs (finder plus two characters) per
    /// row.
    /// </summary>
    private int columnCount = 4;

    public RssExpandedStackedBarcode() {}
    public int GetSegmentsPerRow() {
        return columnCount;
    }

    public void SetSegmentsPerRow(int value) {
        // Only even counts from 2 to 22 are accepted, so every row holds whole pairs.
        if (value >= 2 && value <= 22 && value % 2 == 0) {
            this.columnCount = value;
        }
        else {
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988567242), ResourceStrings.GetString(-1988567349));
        }
    }
    protected override void EncodeBars () {
        inputData = AddOnValidator.ExpandAiString(GetText());
        // Set before EncodeSymbols so GetFormatVariant later sees the stacked column count.
        rowModulus = columnCount;
        string symbols = EncodeSymbols();
        string bits = EncodeDigits(symbols, false);
        // Drops the two modules at each end that the guard elements of EncodeElements produced,
        // leaving the pairs themselves.
        bits = bits.Substring(2, bits.Length - 4);
        if (isExtended) {
            // Runs after EncodeSymbols, so it changes only the row layout of this call and all
            // later ones, not rowModulus.
            if (columnCount == 2) {
                columnCount = 4;
            }
        }
        int segmentsPerRow = columnCount / 2;
        // Rounds the row count up. Example: 5 pairs with columnCount 4 (2 pairs per row) give 3
        // rows.
        int rowCount = rowSides.Length / segmentsPerRow;
        if (rowSides.Length % segmentsPerRow > 0) {
            rowCount++;
        }
        GetRenderInfo().Add(ResourceStrings.GetString(-1988567424), rowCount);
        reversedRows = new bool[rowCount];
        string[] rows = new string[rowCount];
        bool shiftedLastRow = false;
        int segmentCount = rowSides.Length;
        // Each pair takes 15 finder modules plus two 17-module characters, 49 in all; 2 pairs per
        // row give 98 modules.
        int rowWidth = (segmentsPerRow * 15) + ((segmentsPerRow * 2) * 0x11);
        int row = 0;
        while (row < rowCount) {
            string rowBits;
            bool isLast;
            // A row that reaches or passes the end of the modules is the last and takes all that
            // remain.
            if (((row * rowWidth) + rowWidth) < bits.Length) {
                rowBits = bits.Substring(row * rowWidth, rowWidth);
                isLast = false;
            }
            else {
                rowBits = bits.Substring(row * rowWidth);
                isLast = true;
            }
            // With an even number of pairs per row, every second row is reversed, except a final
            // row holding an odd number of pairs, which is shifted instead.
            if ((segmentsPerRow % 2) == 0) {
                if ((row + 1) % 2 == 0) {
                    if (row == (rowCount - 1)) {
                        if (isLast && (((segmentCount - (row * segmentsPerRow)) % 2) != 0)) {
                            shiftedLastRow = true;
                        }
                        else {
                            rowBits = BarcodeUtils2.ReverseString(rowBits);
                            reversedRows[row] = true;
                        }
                    }
                    else {
                        rowBits = BarcodeUtils2.ReverseString(rowBits);
                        reversedRows[row] = true;
                    }
                }
            }
            // The prefix depends on whether this is an even-numbered row that is not shifted, and
            // the suffix on how the row ends.
            if (((row + 1) % 2 == 0) && !shiftedLastRow) {
                rowBits = ResourceStrings.GetString(-1988561325) + rowBits;
            }
            else {
                rowBits = ResourceStrings.GetString(-1988567399) + rowBits;
            }
            if (rowBits.EndsWith(ResourceStrings.GetString(-1988559624)) != false) {
                rowBits = rowBits + ResourceStrings.GetString(-1988561325);
            }
            else {
                rowBits = rowBits + ResourceStrings.GetString(-1988567399);
            }
            // A shifted row gets an extra leading piece; BuildSeparator moves its finder positions
            // by one module for such a row.
            if (shiftedLastRow) {
                rowBits = ResourceStrings.GetString(-1988559624) + rowBits;
            }
            rows[row] = rowBits;
            row++;
        }
        double top = 0.0;
        double separatorHeight = GetBarWidth();
        // When non-zero, drawn rectangles are widened by this amount so neighbouring modules
        // overlap.
        double quietZone = GetExtraSpacing();
        row = 0;
        while (row < rowCount) {
            int rowLength = rows[row].Length;
            // Dark runs become counts and each light module a '0', so one step of the loop below
            // handles one run or one space.
            string runs = ToRunLengths(rows[row]);
            SetCursorX(-GetBarWidth());
            int i = 0;
            while (i < runs.Length) {
                if (runs[i] > '0') {
                    // The rectangle is widened by quietZone, but the cursor advances only by the
                    // run itself.
                    GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top, GetBarWidth() * (((byte)runs[i]) - 0x30) + quietZone, GetBarHeight()));
                    SetCursorX(GetCursorX() + (GetBarWidth() * (((byte)runs[i]) - 0x30)));
                }
                else {
                    SetCursorX(GetCursorX() + GetBarWidth());
                }
                i++;
            }
            top += GetBarHeight();
            if (row < (rowCount - 1)) {
                // Between two rows three one-module lines are drawn: the separator under this row,
                // an alternating middle line, and the separator over the next row.
                string separator = BuildSeparator(true, rows[row], row, false);
                SetCursorX(-GetBarWidth());
                i = 0;
                while (i < rowLength) {
                    if (quietZone == 0.0) {
                        AddBar(separator[i] == '1', GetBarWidth(), separatorHeight, top);
                    }
                    else {
                        if (separator[i] == '1') {
                            // A dark module followed by another dark one is not widened, since its
                            // neighbour already covers the gap.
                            if ((i < (rowLength - 1)) && (separator[i + 1] == '1')) {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top - GetExtraSpacing(), GetBarWidth(), GetBarWidth() + quietZone));
                            }
                            else {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top - GetExtraSpacing(), GetBarWidth() + quietZone, GetBarWidth() + quietZone));
                            }
                        }
                        SetCursorX(GetCursorX() + GetBarWidth());
                    }
                    i++;
                }
                top += separatorHeight;
                // The middle line covers modules 4 to rowLength - 5 and starts light, because dark
                // flips after each module.
                SetCursorX((GetBarWidth() * 4.0) - GetBarWidth());
                bool dark = false;
                StringBuilder middle = new StringBuilder(ResourceStrings.GetString(-1988564092));
                i = 4;
                while (i < (rowLength - 4)) {
                    if (quietZone == 0.0) {
                        AddBar(dark, GetBarWidth(), separatorHeight, top);
                    }
                    else {
                        if (dark) {
                            if (separator[i] == '1') {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top, GetBarWidth() + quietZone, GetBarWidth()));
                            }
                            else {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top - quietZone, GetBarWidth() + quietZone, GetBarWidth() + quietZone));
                            }
                        }
                        SetCursorX(GetCursorX() + GetBarWidth());
                    }
                    dark = !dark;
                    // Records the middle line module by module so the next-row separator can test
                    // middle[i] to see which neighbours are dark.
                    middle.Append(dark ? ResourceStrings.GetString(-1988564128) : ResourceStrings.GetString(-1988559624));
                    i++;
                }
                middle.Append(ResourceStrings.GetString(-1988573271));
                top += separatorHeight;
                // Only the separator above the last row uses the shifted offset, and only if that
                // row was shifted.
                string nextSeparator = BuildSeparator(false, rows[row + 1], row + 1, (row + 1) == (rowCount - 1)
                && shiftedLastRow);
                SetCursorX(-GetBarWidth());
                i = 0;
                while (i < nextSeparator.Length) {
                    if (quietZone == 0.0) {
                        AddBar(nextSeparator[i] == '1', GetBarWidth(), separatorHeight, top);
                    }
                    else {
                        if (nextSeparator[i] == '1') {
                            // Widens a dark module to the right or upward only where no dark
                            // neighbour to its right or dark middle-line module already meets it.
                            if ((middle[i] == '1') && ((i < (nextSeparator.Length - 1)) && (nextSeparator[i + 1] == '1'))) {
                                if (middle[i + 1] == '1') {
                                    GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top, GetBarWidth(), GetBarWidth()));
                                }
                                else {
                                    GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top, GetBarWidth() + quietZone, GetBarWidth()));
                                    GetRenderState().GetBars().Add(new BarRect(GetCursorX() + GetBarWidth()
                                        + quietZone, top - quietZone, Math.Abs(quietZone), GetBarWidth() + quietZone));
                                }
                            }
                            else if (middle[i] == '1') {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top, GetBarWidth() + quietZone, GetBarWidth()));
                            }
                            else if ((i < (nextSeparator.Length - 1))
                                && (nextSeparator[i + 1] == '1')) {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top - quietZone, GetBarWidth(), GetBarWidth() + quietZone));
                            }
                            else {
                                GetRenderState().GetBars().Add(new BarRect(GetCursorX(), top - quietZone, GetBarWidth() + quietZone, GetBarWidth() + quietZone));
                            }
                        }
                        SetCursorX(GetCursorX() + GetBarWidth());
                    }
                    i++;
                }
                top += separatorHeight;
            }
            row++;
        }
        if (GetDisplayCode()) {
            // Text matching the pattern is shown in FNC1 form with the (char)200 marks removed;
            // other text in parenthesized AI form.
            if (Regex.IsMatch(GetText(), ResourceStrings.GetString(-1988575121))) {
                SetResult(AddOnValidator.ToFnc1Format(GetText().Replace('È'.ToString(), string.Empty)));
            }
            else {
                SetResult(AddOnValidator.ToParenthesizedAi(GetText()));
            }
        }
        if (LinkageType > 0) {
            BarcodeBase composite = null;
            if (LinkageType == 1) {
                try {
                    composite = new CompositeEncoderA();
                    ((CompositeEncoderA)composite).Mode = GetFormatVariant();
                    composite.SetText(supplementData);
                    composite.SetBarWidth(GetBarWidth());
                    composite.SetBarRatio(GetBarRatio());
                    composite.Validate();
                    if (composite.GetRenderInfo().Count > 0) {
                        foreach (object key in composite.GetRenderInfo().Keys) {
                            GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
                        }
                    }
                }
                catch {
                    // Any exception from the first composite encoder falls back to MicroPdf417;
                    // LinkageType stays 2 afterwards.
                    LinkageType = 2;
                }
            }
            if (LinkageType == 2) {
                composite = new MicroPdf417Barcode();
                ((MicroPdf417Barcode)composite).Columns = GetFormatVariant();
                composite.SetText(supplementData);
                composite.SetBarWidth(GetBarWidth());
                composite.SetBarRatio(GetBarRatio());
                composite.Validate();
                if (composite.GetRenderInfo().Count > 0) {
                    foreach (object key in composite.GetRenderInfo().Keys) {
                        GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
                    }
                }
            }
            // Nothing is moved when the composite drew no bars.
            if (composite.GetRenderState().GetBars().Count > 0) {
                string firstRow = rows[0];
                bool inSpace = false;
                BarCollection linear = new BarCollection();
                linear.GetBars().AddRange(GetRenderState().GetBars());
                GetRenderState().GetBars().Clear();
                SymbolSize bounds = composite.GetRenderState().GetSize();
                linear.GetSize();
                double offsetX = GetBarWidth();
                double compositeHeight = bounds.GetY();
                int index = 0;
                while (index < composite.GetRenderState().GetBars().Count) {
                    BarRect bar = composite.GetRenderState().GetBars()[index];
                    // The composite moves one bar width right and the linear rows move below it by
                    // its height plus one module, so the separator fits between them.
                    bar.SetX(bar.GetX() + offsetX);
                    composite.GetRenderState().GetBars()[index] = bar;
                    index++;
                }
                GetRenderState().GetBars().AddRange(composite.GetRenderState().GetBars());
                index = 0;
                while (index < linear.GetBars().Count) {
                    BarRect bar = linear.GetBars()[index];
                    bar.SetY(bar.GetY() + (compositeHeight + GetBarWidth()));
                    linear.GetBars()[index] = bar;
                    index++;
                }
                GetRenderState().GetBars().AddRange(linear.GetBars());
                double x = 3.0 * GetBarWidth();
                int segmentStart = -1;
                index = 4;
                while (index < (firstRow.Length - 4)) {
                    // Finder regions start at module 19 and repeat every 49 modules, matching the
                    // pair layout.
                    if (((index - 0x13) % 0x31) == 0) {
                        segmentStart = index;
                    }
                    // Inside a finder region, light modules are marked alternately, restarting
                    // after each dark module; outside it, every light module of the first row is
                    // marked.
                    if (index > 0x12 && (index - segmentStart) <= 15) {
                        if (firstRow[index] == '0' && firstRow[index - 1] == '1') {
                            inSpace = true;
                        }
                        if (firstRow[index] == '0' && inSpace) {
                            GetRenderState().GetBars().Add(new BarRect(x, compositeHeight, GetBarWidth(), GetBarWidth(), true));
                        }
                        if (firstRow[index] == '0') {
                            inSpace = !inSpace;
                        }
                    }
                    else if (firstRow[index] == '0') {
                        GetRenderState().GetBars().Add(new BarRect(x, compositeHeight, GetBarWidth(), GetBarWidth(), true));
                    }
                    x += GetBarWidth();
                    index++;
                }
            }
        }
    }
    private string BuildSeparator (bool isTop, string rowBits, int row, bool shifted) {
        int i;
        int k;
        int segment;
        StringBuilder builder = new StringBuilder();
        int segmentsPerRow = columnCount / 2;
        // Index of this row's first pair in rowSides.
        segment = row * segmentsPerRow;
        bool reversed = reversedRows[row];
        // Reversed rows are read back in natural order so finder positions line up; the result is
        // reversed again at the end.
        string bits = !reversed ? rowBits : BarcodeUtils2.ReverseString(rowBits);
        bool toggle = true;
        // The first finder starts at module 19 when the row's first finder is pattern 1, else at
        // 21, one later for a shifted row; each finder spans 13 modules.
        int finderStart = ((rowSides[segment] == 1) ? 19 : 0x15) + (shifted ? 1 : 0);
        int finderEnd = finderStart + 12;
        int length = bits.Length;
        i = 0;
        while (i < length) {
            if ((i < finderStart) || (i > finderEnd)) {
                // Outside finders the separator is the row's modules inverted.
                builder.Append((bits[i] == '1') ? '0' : '1');
                if (i > finderEnd) {
                    // Once past a finder the next one starts 49 modules later; after the last pair
                    // finderEnd is left as it is, so the rest is inverted.
                    finderStart += 0x31;
                    segment++;
                    if (segment < rowSides.Length) {
                        finderEnd = finderStart + 12;
                    }
                }
            }
            else if (bits[i] == '1') {
                builder.Append('0');
                toggle = true;
            }
            else {
                // Light finder modules alternate dark and light, starting dark again after each
                // dark finder module.
                builder.Append(toggle ? '1' : '0');
                toggle = !toggle;
            }
            i++;
        }
        for (k = 0; k < 4; k++) {
            // The first and last four modules are always light.
            builder[k] = '0';
            builder[(length - (k + 1))] = '0';
        }
        if (reversed) {
            return BarcodeUtils2.ReverseString(builder.ToString());
        }
        return builder.ToString();
    }

    private string ToRunLengths (string str) {
        StringBuilder builder = new StringBuilder();
        int run = 0;
        for (int i = 0; i < str.Length; i++) {
            // Example: "0110100" gives "0", "2", "0", "1", "0", "0" = "020100".
            if (str[i] == '0') {
                if (run > 0) {
                    builder.Append(run.ToString());
                    run = 0;
                }
                builder.Append('0');
            }
            else {
                run++;
            }
        }
        if (run > 0) {
            builder.Append(run.ToString());
        }
        return builder.ToString();
    }
}
