using System.Numerics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// PDF417 symbol. BuildCodewords turns the data into codewords (text, numeric or byte
/// compaction, the length descriptor, padding, the macro block and the error correction over
/// GF(929)); LayoutRows draws them row by row with the row indicators.
/// </summary>
// PDF417 (also compact and macro PDF417), and the base of the MicroPDF417 and composite
// encoders. Ported from part 007.
internal class Pdf417Symbol : BarcodeBase3
{
    /// <summary>
    /// Bar/space width patterns of the codewords 0..928 in the clusters 0, 3 and 6. The table is
    /// filled nowhere in the sources, so drawing a row stops with NotSupportedException.
    /// </summary>
    internal static int[][] ClusterTables;

    /// <summary>
    /// Error correction coefficients for the levels 0..8 (2, 4, ..., 512 codewords): the
    /// coefficients a0..a(k-1) of the product of (x - 3^i), i = 1..k, modulo 929.
    /// </summary>
    internal static readonly int[][] ErrorCoefficients;

    protected ArrayList Codewords;
    protected int ColumnCount;
    protected int RowCount;
    protected double RowOffset;

    private OrientationMode compaction = OrientationMode.Deg0;
    private SecurityLevel errorCorrection = SecurityLevel.Level2;
    private int minRows;
    private bool compactMode;
    private int segmentIndex;
    private int segmentCount;
    private string macroFileId = string.Empty;
    private double ratio = 0.5;
    private string extraText = string.Empty;
    private bool logoEnabled;

    static Pdf417Symbol()
    {
        ErrorCoefficients = new int[9][];
        for (int level = 0; level < 9; level++)
        {
            ErrorCoefficients[level] = GetGeneratorCoefficients(2 << level);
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

    public OrientationMode GetOrientation() { return this.compaction; }
    public void SetOrientation(OrientationMode value) { this.compaction = value; }
    public SecurityLevel GetSecurityLevel() { return this.errorCorrection; }
    public void SetSecurityLevel(SecurityLevel value) { this.errorCorrection = value; }
    public int GetWidth() { return this.minRows; }
    public void SetWidth(int value) { this.minRows = value; }
    public int GetHeight() { return this.ColumnCount; }
    public void SetHeight(int value) { this.ColumnCount = value; }
    public int GetRowCount() { return this.RowCount; }
    public bool GetUseCompactMode() { return this.compactMode; }
    public void SetUseCompactMode(bool value) { this.compactMode = value; }
    public int GetMacroIndex() { return this.segmentIndex; }
    public void SetMacroIndex(int value) { this.segmentIndex = value; }
    public int GetLayerCount() { return this.segmentCount; }
    public void SetLayerCount(int value) { this.segmentCount = value; }
    public string GetMacroSegmentId() { return this.macroFileId; }
    public void SetMacroSegmentId(string value) { this.macroFileId = value ?? string.Empty; }
    public double GetSeparation() { return this.ratio; }
    public void SetSeparation(double value) { this.ratio = value; }
    public string GetPrefix() { return this.extraText; }
    public void SetPrefix(string value) { this.extraText = value ?? string.Empty; }
    public bool GetLogoEnabled() { return this.logoEnabled; }
    public void SetLogoEnabled(bool value) { this.logoEnabled = value; }

    internal override void Validate()
    {
        if (GetCode() == null || GetCode().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        base.Validate();
        LayoutRows();
    }

    /// <summary>
    /// Draws start, left indicator, data, right indicator and stop for each row (a compact
    /// symbol drops the right indicator and shortens the stop).
    /// </summary>
    protected virtual void LayoutRows()
    {
        this.RowOffset = 0;
        SetBarWidthRatio(GetModuleWidth() * GetMagnification());
        if (!BuildCodewords())
        {
            throw new BarcodeException(16000);
        }
        int index = 0;
        int level = (int)this.errorCorrection;
        for (int row = 0; row < this.RowCount; row++)
        {
            int cluster = row % 3;
            int rowBase = 30 * (row / 3);
            int[] indicators = {
                rowBase + (this.RowCount - 1) / 3,
                rowBase + level * 3 + (this.RowCount - 1) % 3,
                rowBase + this.ColumnCount - 1
            };
            SetX(0.0);
            AddPatternWithHeight("81111113", "bsbsbsbs", GetBarWidthRatio(), this.RowOffset);
            AddPatternWithHeight(GetClusterPattern(cluster, indicators[cluster]), "bsbsbsbs", GetBarWidthRatio(), this.RowOffset);
            for (int column = 0; column < this.ColumnCount; column++)
            {
                AddPatternWithHeight(GetClusterPattern(cluster, (int)this.Codewords[index++]), "bsbsbsbs", GetBarWidthRatio(), this.RowOffset);
            }
            if (this.compactMode)
            {
                AddPatternWithHeight("1", "b", GetBarWidthRatio(), this.RowOffset);
            }
            else
            {
                AddPatternWithHeight(GetClusterPattern(cluster, indicators[(cluster + 2) % 3]), "bsbsbsbs", GetBarWidthRatio(), this.RowOffset);
                AddPatternWithHeight("711311121", "bsbsbsbsb", GetBarWidthRatio(), this.RowOffset);
            }
            this.RowOffset += GetBarWidthRatio();
        }
    }

    internal static string GetClusterPattern(int cluster, int codeword)
    {
        if (ClusterTables == null)
        {
            throw new NotSupportedException("The PDF417 cluster table (Pdf417Symbol.ClusterTables) is not in the sources.");
        }
        return ClusterTables[cluster][codeword].ToString();
    }

    /// <summary>
    /// Fills Codewords, ColumnCount and RowCount. Returns false when there is no data.
    /// </summary>
    protected virtual bool BuildCodewords()
    {
        string data = GetCode();
        if (data == null || data.Length == 0)
        {
            return false;
        }
        this.Codewords = new ArrayList();
        this.Codewords.AddRange(CompactData(data, this.compaction));
        if (this.Codewords.Count > 925)
        {
            throw new BarcodeException(15000);
        }
        List<int> macro = new List<int>();
        if (this.segmentCount > 0)
        {
            // Macro block: 928, the five-digit segment index, the file id digits, and 922 on
            // the last segment.
            macro.Add(928);
            macro.AddRange(EncodeNumeric(this.segmentIndex.ToString("00000")));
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
        int columns = this.ColumnCount;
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
            throw new BarcodeException(15000);
        }
        this.ColumnCount = columns;
        this.RowCount = rows;

        // The length descriptor counts itself, data, padding and macro block.
        int dataLength = rows * columns - eccCount;
        this.Codewords.Insert(0, dataLength);
        while (this.Codewords.Count + macro.Count < dataLength)
        {
            this.Codewords.Add(900);
        }
        this.Codewords.AddRange(macro);
        int[] all = (int[])this.Codewords.ToArray(typeof(int));
        this.Codewords.AddRange(ComputeErrorCorrection(all, ErrorCoefficients, eccCount, (int)this.errorCorrection));
        return true;
    }

    /// <summary>
    /// Text compaction when every character has a text value, numeric compaction for 13 or more
    /// digits, else byte compaction (ISO-8859-1).
    /// </summary>
    internal List<int> CompactData(string data, OrientationMode mode)
    {
        bool digits = true, text = true;
        foreach (char c in data)
        {
            digits &= c >= '0' && c <= '9';
            text &= c < 128 && (GetTextValue(0, c) >= 0 || GetTextValue(1, c) >= 0 || GetTextValue(2, c) >= 0 || GetTextValue(3, c) >= 0);
        }
        if (mode == OrientationMode.Deg270 || (mode == OrientationMode.Deg0 && digits && data.Length >= 13))
        {
            if (!digits) throw new BarcodeException(11000);
            return EncodeNumeric(data);
        }
        if (mode == OrientationMode.Deg180 || (mode == OrientationMode.Deg0 && text))
        {
            if (!text) throw new BarcodeException(11000);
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
