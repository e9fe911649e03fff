/*
 * Turns input text into PDF417 and MicroPDF417 codeword lists and, for MicroPDF417, into rows of
 * bar patterns. Each EncodeCodewords override builds a fresh Codewords list in three stages: data
 * codewords, then pad codewords up to the chosen symbol's capacity, then error correction computed
 * over everything before it. The two fixed-column classes take their data bits from BinaryEncoder
 * and pack them into bytes. MicroPdf417Base picks a compaction mode itself and may add a macro
 * control block. BuildLayout runs EncodeCodewords first, then reads the ColumnCount, RowCount and
 * Version it set and consumes Codewords row by row through shared static tables.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

#region PDF417 fixed-columns barcode

/// <summary>
/// PDF417 barcode type manager with a fixed number of columns
/// </summary>
internal sealed class Pdf417FixedBarcode : Pdf417Barcode
{
    /// <summary>
    /// Requested symbol width; EncodeCodewords turns it into a data column count and throws
    /// ArgumentException when that count is below one.
    /// </summary>
    internal int Columns;

    protected override bool EncodeCodewords()
    {
        int level;
        BinaryEncoder.CodewordResult result;
        int i;
        // Integer arithmetic: Columns 10 gives (110 + 16) / 17 = 7, minus 4 is 3 data columns;
        // Columns 5 gives 71 / 17 = 4, minus 4 is 0, which the next line rejects.
        int dataColumns = (Columns * 11 + 22 - 1 - 5) / 17 - 4;

        if (dataColumns < 1) throw new ArgumentException();

        // The encoder returns the row count and the number of error-correction codewords
        // (result.Ecc) for this data column count; both feed the capacity and the level below.
        result = BinaryEncoder.Encode(AddOnValidator.ExpandAiString(GetText()), 3, (short)dataColumns);

        int padIndex;
        // Data slots left after error correction takes its share. It is stored as the first
        // codeword and is the target that padding fills up to; for example 3 columns × 10 rows
        // with 16 error codewords gives 14.
        int capacity = dataColumns * result.Rows - result.Ecc;

        Codewords = new ArrayList();
        Codewords.Add(capacity);
        Codewords.Add(920);

        // The bit string is cut into 8-character groups and each is parsed as a base-2 byte;
        // trailing bits beyond a multiple of eight are dropped by the integer division.
        string bits = result.Bits;
        int byteCount = bits.Length / 8;
        byte[] bytes = new byte[byteCount];
        for (i = 0; i < byteCount; i++)
        {
            bytes[i] = (byte)Convert.ToInt32(bits.Substring(i * 8, 8), 2);
        }
        Codewords.AddRange(EncodeBinary(bytes));

        int errorCount, padding;
        // Counted before padding, so it includes the capacity codeword and the 920 codeword as
        // well as the binary data.
        int dataCount = Codewords.Count;
        errorCount = result.Ecc;

        // Finds the level whose 2^(level+1) equals result.Ecc, so 8 error codewords stop at level
        // 2; if no power of two from 2 to 512 matches, the loop ends with level 9.
        for (level = 0; level <= 8; level++)
        {
            if ((int)Math.Pow(2d, level + 1) == errorCount)
            {
                break;
            }
        }
        SetErrorCorrection((Pdf417ErrorCorrection)level);

        ColumnCount = dataColumns;
        RowCount = result.Rows;
        // Row and column counts are recorded before the size check, so they stay in the render
        // info even when the method returns false.
        GetRenderInfo().Add(ResourceStrings.bqj(-1709359855), ColumnCount);
        GetRenderInfo().Add(ResourceStrings.bqj(-1709359867), RowCount);

        // Grids larger than 928 codewords make the method return false instead of throwing.
        if (RowCount * ColumnCount > 928) return false;

        // When the data already fills or exceeds capacity, no pads are added and the list goes to
        // error correction as it is.
        padding = capacity - dataCount;
        if (padding > 0)
        {
            for (padIndex = 0; padIndex < padding; padIndex++)
            {
                Codewords.Add(900);
            }
        }

        // Error correction covers data plus pads and is appended after them, giving the order
        // data, pads, error codewords.
        int[] data = (int[])Codewords.ToArray(typeof(int));
        Codewords.AddRange(ComputeErrorCorrection(data, Pdf417Barcode.ErrorCorrectionCoefficients, errorCount, level));
        return true;
    }
}

#endregion

#region MicroPDF417 barcode

/// <summary>
/// MicroPDF417 barcode type manager with a fixed number of columns
/// </summary>
internal sealed class MicroPdf417Barcode : MicroPdf417Base
{
    /// <summary>
    /// Column count to match in VersionTable entry 0; only versions with exactly this count are
    /// considered.
    /// </summary>
    internal short Columns = 2;

    /// <summary>
    /// Constructor
    /// </summary>
    public MicroPdf417Barcode()
    {
    }

    protected override bool EncodeCodewords()
    {
        // Null or empty text returns false without building Codewords, which BuildLayout turns
        // into BarcodeException 16000.
        if (GetText() != null && GetText().Length > 0)
        {
            Codewords = new ArrayList();
            Codewords.Add(920);

            int versionIndex, i, byteIndex, padIndex;
            // Unlike the fixed-column PDF417 path, no capacity codeword leads the list: it starts
            // with 920 followed by the binary data.
            string bits = BinaryEncoder.Encode(AddOnValidator.ExpandAiString(GetText()), 2, Columns).Bits;
            int byteCount = bits.Length / 8;
            byte[] bytes = new byte[byteCount];
            for (byteIndex = 0; byteIndex < byteCount; byteIndex++)
            {
                bytes[byteIndex] = (byte)Convert.ToInt32(bits.Substring(byteIndex * 8, 8), 2);
            }
            Codewords.AddRange(EncodeBinary(bytes));

            int dataCount = Codewords.Count;

            // Scans the 34 VersionTable rows in table order and keeps the first one with this
            // column count whose capacity (entry 4) holds dataCount; the row index plus one
            // becomes the version, and no match throws a plain Exception.
            versionIndex = -1;
            for (i = 0; i < 34; i++)
            {
                if (MicroPdf417Base.VersionTable[i][0] == Columns && MicroPdf417Base.VersionTable[i][4] >= dataCount)
                {
                    versionIndex = i;
                    break;
                }
            }

            if (versionIndex == -1) throw new Exception();

            ColumnCount = MicroPdf417Base.VersionTable[versionIndex][0];
            RowCount = MicroPdf417Base.VersionTable[versionIndex][1];
            GetRenderInfo().Add(ResourceStrings.bqj(-1709359855), ColumnCount);
            GetRenderInfo().Add(ResourceStrings.bqj(-1709359867), RowCount);

            // Entry 4 is the data capacity, entry 3 the error codeword count and entry 5 the extra
            // argument to ComputeErrorCorrection.
            int padding = MicroPdf417Base.VersionTable[versionIndex][4] - dataCount;
            if (padding > 0)
            {
                for (padIndex = 0; padIndex < padding; padIndex++)
                {
                    Codewords.Add(900);
                }
            }

            int errorCount = MicroPdf417Base.VersionTable[versionIndex][3];
            int[] data = (int[])Codewords.ToArray(typeof(int));
            Codewords.AddRange(ComputeErrorCorrection(data, MicroPdf417Base.ClusterTables, errorCount, MicroPdf417Base.VersionTable[versionIndex][5]));

            SetVersion((MicroPdf417Version)(versionIndex + 1));
            return true;
        }
        return false;
    }
}

/// <summary>
/// MicroPDF417 barcode base type manager
/// </summary>
internal class MicroPdf417Base : Pdf417Barcode
{
    /// <summary>
    /// Shared by every instance. VersionTable rows are indexed by version number minus one, and
    /// rowAddressTable by side (0 left, 1 center, 2 right) and then by version index.
    /// </summary>
    protected static int[][] ClusterTables;
    protected static int[][] VersionTable;
    protected static int[] RowStartCodewords;
    protected static int[] RowIndicatorCodewords;
    private static int[][] rowAddressTable;

    /// <summary>
    /// Auto means no version chosen yet. EncodeCodewords replaces it with the smallest fitting
    /// version, so a later run keeps that version instead of selecting again.
    /// </summary>
    protected MicroPdf417Version Version;

    public MicroPdf417Version GetVersion()
    {
        return Version;
    }

    public void SetVersion(MicroPdf417Version value)
    {
        Version = value;
    }

    /// <summary>
    /// Smallest version that holds the given number of codewords.
    /// </summary>
    protected MicroPdf417Version SelectVersion(int codewordCount)
    {
        // Ignores the column count: it returns the first of the 34 rows in table order whose
        // capacity is at least codewordCount, or Auto when none is large enough.
        for (int i = 0; i < 34; i++)
        {
            if (VersionTable[i][4] >= codewordCount)
            {
                return (MicroPdf417Version)(i + 1);
            }
        }
        return MicroPdf417Version.Auto;
    }

    protected override bool EncodeCodewords()
    {
        if (GetText() != null && GetText().Length > 0)
        {
            Codewords = new ArrayList();

            // Text and numeric modes put a mode codeword (900 or 902) ahead of their encoded data;
            // binary data goes straight through EncodeBinary.
            switch (CompactionType)
            {
                case Pdf417CompactionType.Text:
                    Codewords.Add(900);
                    Codewords.AddRange(EncodeText(GetText(), 1));
                    break;

                case Pdf417CompactionType.Numeric:
                    Codewords.Add(902);
                    Codewords.AddRange(EncodeNumeric(GetText(), false));
                    break;

                case Pdf417CompactionType.Binary:
                    Codewords.AddRange(EncodeBinary(GetText()));
                    break;

                default:
                    // Starts from EncodeAuto's result, then tries each single mode whose regex
                    // accepts the whole text and keeps a result only if it is strictly shorter, so
                    // ties go to the auto result. The winning mode is written back to
                    // CompactionType, and later calls skip this search.
                    Codewords.AddRange(EncodeAuto(GetText(), 2));

                    ArrayList best = new ArrayList();
                    Pdf417CompactionType bestType = Pdf417CompactionType.Auto;
                    best.AddRange(Codewords);

                    foreach (Pdf417CompactionType type in Enum.GetValues(typeof(Pdf417CompactionType)))
                    {
                        Codewords.Clear();
                        switch (type)
                        {
                            case Pdf417CompactionType.Text:
                                if (!Regex.IsMatch(GetText(), Pdf417Barcode.TextModeRegex)) continue;
                                Codewords.Add(900);
                                Codewords.AddRange(EncodeText(GetText(), 1));
                                break;

                            case Pdf417CompactionType.Numeric:
                                if (!Regex.IsMatch(GetText(), Pdf417Barcode.NumericModeRegex)) continue;
                                Codewords.Add(902);
                                Codewords.AddRange(EncodeNumeric(GetText(), false));
                                break;

                            case Pdf417CompactionType.Binary:
                                Codewords.AddRange(EncodeBinary(GetText()));
                                break;

                            case Pdf417CompactionType.Auto:
                                continue;

                            default:
                                break;
                        }

                        if (Codewords.Count < best.Count)
                        {
                            best.Clear();
                            best.AddRange(Codewords);
                            bestType = type;
                        }
                    }

                    Codewords.Clear();
                    Codewords.AddRange(best);
                    CompactionType = bestType;
                    break;
            }

            // The 126 limit is checked before macro codewords are counted. Macro data can still
            // push the total past every capacity and then fail with the same exception at version
            // selection.
            if (Codewords.Count > 126) throw new BarcodeException(15000);

            int versionIndex, padIndex, padding;
            int dataCount = Codewords.Count;
            if (SegmentIndex > 0)
            {
                // Room reserved for the macro block: SegmentData of length 6 reserves 3 + 2 = 5
                // codewords, plus one more on the segment where SegmentIndex equals FileId + 1,
                // which later also gets the 922 codeword.
                int macroCount = 3 + SegmentData.Length / 3;
                if (SegmentIndex == FileId + 1)
                {
                    macroCount++;
                }
                dataCount += macroCount;
            }

            MicroPdf417Version minVersion = SelectVersion(dataCount);

            if (minVersion == MicroPdf417Version.Auto) throw new BarcodeException(15000);

            // An explicit version is kept when it is at least the minimum, and its extra room is
            // filled with pads; a smaller one is rejected.
            if (Version == MicroPdf417Version.Auto)
            {
                Version = minVersion;
            }
            else if (Version < minVersion)
            {
                throw new BarcodeException(15000);
            }
            GetRenderInfo().Add(ResourceStrings.bqj(-1709345083), Version);

            // Version n maps to VersionTable row n - 1, matching the 1-based numbering produced by
            // SelectVersion.
            versionIndex = (int)Version - 1;
            ColumnCount = VersionTable[versionIndex][0];
            RowCount = VersionTable[versionIndex][1];
            GetRenderInfo().Add(ResourceStrings.bqj(-1709359855), ColumnCount);
            GetRenderInfo().Add(ResourceStrings.bqj(-1709359867), RowCount);

            // dataCount already includes the reserved macro room, so the pads leave that space
            // free for the macro block appended after them.
            padding = VersionTable[versionIndex][4] - dataCount;
            if (padding > 0)
            {
                for (padIndex = 0; padIndex < padding; padIndex++)
                {
                    Codewords.Add(900);
                }
            }

            if (SegmentIndex > 0)
            {
                Codewords.Add(928);
                Codewords.AddRange(EncodeFileId());
                Codewords.AddRange(ParseSegmentData());
                if (SegmentIndex == FileId + 1)
                {
                    Codewords.Add(922);
                }
            }

            int errorCount = VersionTable[versionIndex][3];
            int[] data = (int[])Codewords.ToArray(typeof(int));
            Codewords.AddRange(ComputeErrorCorrection(data, ClusterTables, errorCount, VersionTable[versionIndex][5]));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bar height is set from bar width times ratio before encoding; a false result from
    /// EncodeCodewords becomes BarcodeException 16000.
    /// </summary>
    protected override void BuildLayout()
    {
        CurrentPosition = 0d;
        SetBarHeight(GetBarWidth() * GetBarRatio());

        if (!EncodeCodewords()) throw new BarcodeException(16000);

        int leftAddress, centerAddress, rightAddress, cluster, column;
        int versionIndex = (int)Version - 1;
        // Start row addresses for each side come from rowAddressTable for this version. The
        // codeword cluster is derived from the left address as (address - 1) % 3, so address 8
        // gives cluster 1.
        leftAddress = rowAddressTable[0][versionIndex];
        centerAddress = rowAddressTable[1][versionIndex];
        rightAddress = rowAddressTable[2][versionIndex];
        cluster = GetClusterIndex(leftAddress);

        int codewordIndex = 0;
        int row;
        int pattern = 0;
        for (row = 1; row <= RowCount; row++)
        {
            SetCursorX(0d);

            pattern = RowStartCodewords[leftAddress];
            AddPattern(pattern.ToString(), ResourceStrings.bqj(-1709359626), GetBarHeight(), CurrentPosition);

            // Codewords are read row by row across the whole loop, so the list must hold RowCount
            // × ColumnCount entries. A center row-address pattern follows column 0 in 3-column
            // symbols and column 1 in 4-column symbols.
            for (column = 0; column < ColumnCount; column++)
            {
                AddPattern(Pdf417Barcode.CodewordTable[cluster][(int)Codewords[codewordIndex]].ToString(), ResourceStrings.bqj(-1709359645), GetBarHeight(), CurrentPosition);
                codewordIndex++;

                if (ColumnCount == 3 && column == 0 || ColumnCount == 4 && column == 1)
                {
                    AddPattern(RowIndicatorCodewords[centerAddress].ToString(), ResourceStrings.bqj(-1709359626), GetBarHeight(), CurrentPosition);
                }
            }

            pattern = RowStartCodewords[rightAddress];
            AddPattern(pattern.ToString(), ResourceStrings.bqj(-1709359626), GetBarHeight(), CurrentPosition);
            AddPattern(ResourceStrings.bqj(-1709359662), ResourceStrings.bqj(-1709359654), GetBarHeight(), CurrentPosition);

            CurrentPosition += GetBarHeight();

            // Row addresses step by one and wrap from 52 back to 1, while the cluster cycles 0, 1,
            // 2 on its own, independent of that wrap.
            leftAddress++;
            centerAddress++;
            rightAddress++;
            cluster++;

            if (leftAddress == 53) leftAddress = 1;
            if (centerAddress == 53) centerAddress = 1;
            if (rightAddress == 53) rightAddress = 1;
            if (cluster == 3) cluster = 0;
        }
    }

    private int GetClusterIndex(int rowAddress)
    {
        return (rowAddress - 1) % 3;
    }
}

#endregion
