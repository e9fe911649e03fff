using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text;

/// <summary>
/// PDF417 symbol (Options' Pdf417, CompactPdf417 and MacroPdf417 cases) and the base of the
/// MicroPDF417 and composite components. Ported from part 007's Pdf417Barcode under the names the
/// callers here use: TryBuildCodewords turns the data into codewords (text, numeric or byte
/// compaction, the length descriptor, padding, the macro block and the error correction over
/// GF(929)); RenderRows draws them row by row with the row indicators.
/// </summary>
internal class Pdf417Barcode : BarcodeBase
{
    /// <summary>
    /// Bar/space width patterns of the codewords 0..928 in the clusters 0, 3 and 6.
    /// </summary>
    internal static int[][] ClusterTables = Pdf417SymbolTable.Create();

    /// <summary>
    /// Error correction coefficients for the levels 0..8 (2, 4, ..., 512 codewords): the
    /// coefficients a0..a(k-1) of the product of (x - 3^i), i = 1..k, modulo 929.
    /// </summary>
    internal static readonly int[][] CoefficientTable;

    protected List<int> Codewords;
    protected int Columns;
    protected int Rows;
    protected double RowOffset;

    private Pdf417CompactionType compaction = Pdf417CompactionType.Auto;
    private Pdf417ErrorCorrection errorCorrection = Pdf417ErrorCorrection.Level2;
    private int minRows;
    private bool compactMode;
    private int segmentIndex;
    private int segmentCount;
    private string macroFileId = string.Empty;
    private double ratio = 0.5;

    static Pdf417Barcode()
    {
        CoefficientTable = new int[9][];
        for (int level = 0; level < 9; level++)
        {
            CoefficientTable[level] = GetGeneratorCoefficients(2 << level);
        }
    }

    internal static int[] GetGeneratorCoefficients(int count)
    {
        // Coefficients are kept lowest degree first; the leading x^count term is implied.
        int[] poly = new int[count + 1];
        poly[0] = 1;
        int root = 1;
        for (int i = 1; i <= count; i++)
        {
            root = root * 3 % 929;
            for (int j = i; j >= 0; j--)
            {
                int shifted = j > 0 ? poly[j - 1] : 0;
                poly[j] = (shifted + (929 - root) * poly[j]) % 929;
            }
        }
        int[] result = new int[count];
        Array.Copy(poly, result, count);
        return result;
    }

    public Pdf417CompactionType GetCompaction() { return this.compaction; }
    public void SetCompaction(Pdf417CompactionType value) { this.compaction = value; }
    public void SetErrorLevel(Pdf417ErrorCorrection value) { this.errorCorrection = value; }
    public void SetColumns(int value) { this.Columns = value; }
    public void SetRows(int value) { this.minRows = value; }
    public void SetTruncated(bool value) { this.compactMode = value; }
    public int GetSegmentIndex() { return this.segmentIndex; }
    public void SetSegmentIndex(int value) { this.segmentIndex = value; }
    public int GetSegmentCount() { return this.segmentCount; }
    public void SetSegmentCount(int value) { this.segmentCount = value; }
    public string GetFileId() { return this.macroFileId; }
    public void SetFileId(string value) { this.macroFileId = value ?? string.Empty; }
    public void SetRowHeight(double value) { this.ratio = value; }

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        base.BuildBarcode();
        RenderRows();
    }

    /// <summary>
    /// Draws start, left indicator, data, right indicator and stop for each row (a compact
    /// symbol drops the right indicator and shortens the stop).
    /// </summary>
    protected virtual void RenderRows()
    {
        this.RowOffset = 0;
        BarHeight(ModuleWidth() * WideRatio());
        if (!TryBuildCodewords())
        {
            throw new Exception(StringTable.abv(1554886000));
        }
        int index = 0;
        int level = (int)this.errorCorrection;
        for (int row = 0; row < this.Rows; row++)
        {
            int cluster = row % 3;
            int rowBase = 30 * (row / 3);
            int[] indicators = {
                rowBase + (this.Rows - 1) / 3,
                rowBase + level * 3 + (this.Rows - 1) % 3,
                rowBase + this.Columns - 1
            };
            CurrentX(0.0);
            AddPattern("81111113", "bsbsbsbs", BarHeight(), this.RowOffset);
            AddPattern(GetClusterPattern(cluster, indicators[cluster]), "bsbsbsbs", BarHeight(), this.RowOffset);
            for (int column = 0; column < this.Columns; column++)
            {
                AddPattern(GetClusterPattern(cluster, this.Codewords[index++]), "bsbsbsbs", BarHeight(), this.RowOffset);
            }
            if (this.compactMode)
            {
                AddPattern("1", "b", BarHeight(), this.RowOffset);
            }
            else
            {
                AddPattern(GetClusterPattern(cluster, indicators[(cluster + 2) % 3]), "bsbsbsbs", BarHeight(), this.RowOffset);
                AddPattern("711311121", "bsbsbsbsb", BarHeight(), this.RowOffset);
            }
            this.RowOffset += BarHeight();
        }
    }

    internal static string GetClusterPattern(int cluster, int codeword)
    {
        return ClusterTables[cluster][codeword].ToString();
    }

    /// <summary>
    /// Fills Codewords, Columns and Rows. Returns false when there is no data.
    /// </summary>
    protected virtual bool TryBuildCodewords()
    {
        string data = Code();
        if (data == null || data.Length == 0)
        {
            return false;
        }
        this.Codewords = new List<int>();
        this.Codewords.AddRange(CompactData(data, this.compaction));
        if (this.Codewords.Count > 925)
        {
            throw new Exception(StringTable.abv(1554886000));
        }
        List<int> macro = new List<int>();
        if (this.segmentCount > 0)
        {
            // Macro block: 928, the five-digit segment index, the file id digits (both without
            // the numeric latch 902), and 922 on the last segment.
            macro.Add(928);
            macro.AddRange(EncodeNumeric(this.segmentIndex.ToString("00000")).GetRange(1, 2));
            if (this.macroFileId.Length > 0)
            {
                macro.AddRange(EncodeNumeric(this.macroFileId).GetRange(1, EncodeNumeric(this.macroFileId).Count - 1));
            }
            if (this.segmentIndex + 1 == this.segmentCount)
            {
                macro.Add(922);
            }
        }
        int eccCount = 2 << (int)this.errorCorrection;
        int total = 1 + this.Codewords.Count + macro.Count + eccCount;
        int columns = this.Columns;
        if (columns < 1 || columns > 30)
        {
            // About ratio rows per column of 17 modules, e.g. 100 codewords at 0.5 give 7 columns.
            columns = (int)Math.Round(Math.Sqrt(total / (3.0 * (this.ratio <= 0 ? 0.5 : this.ratio))));
            columns = Math.Max(1, Math.Min(30, columns));
        }
        int rows = Math.Max(Math.Max(3, this.minRows), (total + columns - 1) / columns);
        while (rows > 90 && columns < 30)
        {
            columns++;
            rows = Math.Max(Math.Max(3, this.minRows), (total + columns - 1) / columns);
        }
        if (rows > 90 || rows * columns > 928)
        {
            throw new Exception(StringTable.abv(1554886000));
        }
        this.Columns = columns;
        this.Rows = rows;

        // The length descriptor counts itself, data, padding and macro block.
        int dataLength = rows * columns - eccCount;
        this.Codewords.Insert(0, dataLength);
        while (this.Codewords.Count + macro.Count < dataLength)
        {
            this.Codewords.Add(900);
        }
        this.Codewords.AddRange(macro);
        int[] all = this.Codewords.ToArray();
        this.Codewords.AddRange(ComputeErrorCorrection(all, CoefficientTable, eccCount, (int)this.errorCorrection));
        return true;
    }

    /// <summary>
    /// Text compaction when every character has a text value, numeric compaction for 13 or more
    /// digits, else byte compaction (ISO-8859-1).
    /// </summary>
    internal List<int> CompactData(string data, Pdf417CompactionType mode)
    {
        bool digits = true, text = true;
        foreach (char c in data)
        {
            digits &= c >= '0' && c <= '9';
            text &= c < 128 && (GetTextValue(0, c) >= 0 || GetTextValue(1, c) >= 0 || GetTextValue(2, c) >= 0 || GetTextValue(3, c) >= 0);
        }
        if (mode == Pdf417CompactionType.Numeric || (mode == Pdf417CompactionType.Auto && digits && data.Length >= 13))
        {
            if (!digits) throw new ArgumentException(StringTable.abv(1554886000));
            return EncodeNumeric(data);
        }
        if (mode == Pdf417CompactionType.Text || (mode == Pdf417CompactionType.Auto && text))
        {
            if (!text) throw new ArgumentException(StringTable.abv(1554886000));
            return EncodeText(data);
        }
        return EncodeBytes(Encoding.GetEncoding(28591).GetBytes(data));
    }

    // Sub-modes: 0 alpha, 1 lower, 2 mixed, 3 punctuation.
    private static readonly string[] TextTables = {
        "ABCDEFGHIJKLMNOPQRSTUVWXYZ ",
        "abcdefghijklmnopqrstuvwxyz ",
        "0123456789&\r\t,:#-.$/+%*=^\u0001 ",
        ";<>@[\\]_`~!\r\t,:\n-.$/\"|*()?{}'"
    };

    private static int GetTextValue(int subMode, char c)
    {
        int value = TextTables[subMode].IndexOf(c);
        // Position 25 of the mixed table is the punctuation latch, not a character.
        return subMode == 2 && value == 25 ? -1 : value;
    }

    /// <summary>
    /// Text compaction (the default mode, so no latch codeword): values are paired as 30*h + l,
    /// with latches between the sub-modes and a final 29 when the count is odd.
    /// </summary>
    internal List<int> EncodeText(string data)
    {
        List<int> values = new List<int>();
        int mode = 0;
        foreach (char c in data)
        {
            if (GetTextValue(mode, c) < 0)
            {
                int target = GetTextValue(0, c) >= 0 ? 0 : GetTextValue(1, c) >= 0 ? 1 : GetTextValue(2, c) >= 0 ? 2 : 3;
                switch (mode * 4 + target)
                {
                    case 0 * 4 + 1: values.Add(27); break;
                    case 0 * 4 + 2: values.Add(28); break;
                    case 0 * 4 + 3: values.Add(28); values.Add(25); break;
                    case 1 * 4 + 0: values.Add(28); values.Add(28); break;
                    case 1 * 4 + 2: values.Add(28); break;
                    case 1 * 4 + 3: values.Add(28); values.Add(25); break;
                    case 2 * 4 + 0: values.Add(28); break;
                    case 2 * 4 + 1: values.Add(27); break;
                    case 2 * 4 + 3: values.Add(25); break;
                    case 3 * 4 + 0: values.Add(29); break;
                    case 3 * 4 + 1: values.Add(29); values.Add(27); break;
                    case 3 * 4 + 2: values.Add(29); values.Add(28); break;
                }
                mode = target;
            }
            values.Add(GetTextValue(mode, c));
        }
        if (values.Count % 2 != 0)
        {
            values.Add(29);
        }
        List<int> codewords = new List<int>();
        for (int i = 0; i < values.Count; i += 2)
        {
            codewords.Add(values[i] * 30 + values[i + 1]);
        }
        return codewords;
    }

    /// <summary>
    /// Numeric compaction: latch 902, then each group of up to 44 digits, prefixed with 1, in
    /// base 900.
    /// </summary>
    internal List<int> EncodeNumeric(string data)
    {
        List<int> codewords = new List<int>();
        codewords.Add(902);
        for (int i = 0; i < data.Length; i += 44)
        {
            BigInteger value = BigInteger.Parse("1" + data.Substring(i, Math.Min(44, data.Length - i)));
            List<int> group = new List<int>();
            while (value > 0)
            {
                group.Insert(0, (int)(value % 900));
                value /= 900;
            }
            codewords.AddRange(group);
        }
        return codewords;
    }

    /// <summary>
    /// Byte compaction: latch 924 when the length is a multiple of 6, else 901; each six bytes
    /// become five base-900 codewords and the remaining bytes are one codeword each.
    /// </summary>
    internal List<int> EncodeBytes(byte[] data)
    {
        List<int> codewords = new List<int>();
        codewords.Add(data.Length % 6 == 0 ? 924 : 901);
        int i = 0;
        for (; i + 6 <= data.Length; i += 6)
        {
            long value = 0;
            for (int j = 0; j < 6; j++)
            {
                value = value * 256 + data[i + j];
            }
            int[] group = new int[5];
            for (int j = 4; j >= 0; j--)
            {
                group[j] = (int)(value % 900);
                value /= 900;
            }
            codewords.AddRange(group);
        }
        for (; i < data.Length; i++)
        {
            codewords.Add(data[i]);
        }
        return codewords;
    }

    /// <summary>
    /// Returns eccCount error correction codewords for data, using coefficients[level] (a0..ak-1)
    /// when it has eccCount entries, else the computed generator.
    /// </summary>
    public int[] ComputeErrorCorrection(int[] data, int[][] coefficients, int eccCount, int level)
    {
        int[] factors = coefficients != null && level >= 0 && level < coefficients.Length && coefficients[level].Length == eccCount
            ? coefficients[level]
            : GetGeneratorCoefficients(eccCount);
        int[] ecc = new int[eccCount];
        foreach (int d in data)
        {
            int t = (d + ecc[eccCount - 1]) % 929;
            for (int j = eccCount - 1; j > 0; j--)
            {
                ecc[j] = (ecc[j - 1] + 929 - t * factors[j] % 929) % 929;
            }
            ecc[0] = (929 - t * factors[0] % 929) % 929;
        }
        int[] result = new int[eccCount];
        for (int j = 0; j < eccCount; j++)
        {
            // The register holds the highest degree last; the symbol takes the complements.
            result[j] = ecc[eccCount - 1 - j] == 0 ? 0 : 929 - ecc[eccCount - 1 - j];
        }
        return result;
    }
}
