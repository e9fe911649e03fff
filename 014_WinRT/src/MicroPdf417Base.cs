/*
 * Turns Content() into MicroPDF417 codewords and draws them as rows of bar patterns.
 * EncodeCodewords builds the codeword list: it applies a compaction (in Auto, the shortest of
 * several candidates), reserves room for a macro block, picks the smallest VersionTable row that
 * fits, pads with 900, then appends the macro block and error correction. BuildLayout calls it
 * first and then walks the rows, placing row address patterns around each row's codewords. The
 * version and compaction chosen in Auto are written back to Version and CompactionType, so later
 * builds on the same object keep them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Neodynamic.WinRT;

/// <summary>
/// MicroPDF417, and the base of the CC-A and CC-B composite encoders. Ported from part 016's
/// MicroPdf417Base onto this part's FrameTables; its lookups read part 016's table, and its
/// tables, never filled in any part, stay empty.
/// </summary>
internal class MicroPdf417Base : FrameTables
{
    protected static int[][] ClusterTables;
    /// <summary>
    /// Row i describes version i+1. Column 0 is the column count, 1 the row count, 3 the number of
    /// error codewords, 4 the codeword capacity before error correction, and 5 is passed straight
    /// to ComputeErrorCorrection.
    /// </summary>
    protected static int[][] VersionTable;
    /// <summary>
    /// Indexed by a row address from 1 to 52. BuildLayout reads it for both the left and the right
    /// address pattern of each row.
    /// </summary>
    protected static int[] RowStartCodewords;
    /// <summary>
    /// Indexed by the center row address. It is used only in 3- and 4-column versions, where a
    /// middle indicator sits between data columns.
    /// </summary>
    protected static int[] RowIndicatorCodewords;
    /// <summary>
    /// Three rows (left, center, right), each indexed by version index, giving the row address that
    /// the first symbol row starts from on that side.
    /// </summary>
    private static int[][] rowAddressTable;

    /// <summary>
    /// Auto asks EncodeCodewords to choose the smallest version that fits. It then stores that
    /// choice here, so the next build is held to it.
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
        // Returns the first row whose capacity (column 4) reaches codewordCount, as the 1-based
        // version. For example, if rows 0 to 4 hold fewer than 20 codewords and row 5 holds 20 or
        // more, a count of 20 gives (MicroPdf417Version)6.
        for (int i = 0; i < 34; i++)
        {
            if (VersionTable[i][4] >= codewordCount)
            {
                return (MicroPdf417Version)(i + 1);
            }
        }
        // Auto here means none of the 34 rows is large enough. EncodeCodewords treats that as an
        // error.
        return MicroPdf417Version.Auto;
    }

    protected override bool EncodeCodewords()
    {
        if (Content() != null && Content().Length > 0)
        {
            Codewords = new List<int>();

            switch (CompactionType)
            {
                case Pdf417CompactionType.Text:
                    // Text and Numeric write their own latch codeword (900 or 902) ahead of the
                    // compacted data. Binary adds none here.
                    Codewords.Add(900);
                    Codewords.AddRange(EncodeText(Content(), 1));
                    break;

                case Pdf417CompactionType.Numeric:
                    Codewords.Add(902);
                    Codewords.AddRange(EncodeNumeric(Content(), false));
                    break;

                case Pdf417CompactionType.Binary:
                    Codewords.AddRange(EncodeBinary(Content()));
                    break;

                default:
                    // The EncodeAuto result is the baseline to beat. Each fixed compaction is then
                    // tried in enum order, and the shortest result wins.
                    Codewords.AddRange(EncodeAuto(Content(), 2));

                    List<int> best = new List<int>();
                    Pdf417CompactionType bestType = Pdf417CompactionType.Auto;
                    // Only a strictly shorter list replaces best, so ties keep the earlier
                    // candidate. If nothing beats the EncodeAuto list, bestType stays Auto.
                    best.AddRange(Codewords);

                    foreach (Pdf417CompactionType type in Enum.GetValues(typeof(Pdf417CompactionType)))
                    {
                        Codewords.Clear();
                        switch (type)
                        {
                            case Pdf417CompactionType.Text:
                                // Text and Numeric are tried only when the whole content matches
                                // their pattern. Otherwise continue skips the comparison for that
                                // type.
                                if (!Regex.IsMatch(Content(), FrameTables.TextModeRegex)) continue;
                                Codewords.Add(900);
                                Codewords.AddRange(EncodeText(Content(), 1));
                                break;

                            case Pdf417CompactionType.Numeric:
                                if (!Regex.IsMatch(Content(), FrameTables.NumericModeRegex)) continue;
                                Codewords.Add(902);
                                Codewords.AddRange(EncodeNumeric(Content(), false));
                                break;

                            case Pdf417CompactionType.Binary:
                                Codewords.AddRange(EncodeBinary(Content()));
                                break;

                            // Auto was already encoded as the baseline, so it is not compared
                            // against itself.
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
                    // The winning type replaces CompactionType, so a later call takes the
                    // fixed-type branch instead of searching again.
                    CompactionType = bestType;
                    break;
            }

            // The limit applies to data codewords only, checked before macro codewords and padding
            // are counted.
            if (Codewords.Count > 126) throw new ArgumentException();

            int versionIndex, padIndex, padding;
            int dataCount = Codewords.Count;
            if (SegmentIndex > 0)
            {
                // Macro codewords need room reserved before the version is chosen. That is 3 plus
                // one per three characters of SegmentData, plus one more for the final segment,
                // which gets a 922. For example, a 6-character SegmentData on the last segment
                // reserves 3 + 2 + 1 = 6.
                int macroCount = 3 + SegmentData.Length / 3;
                if (SegmentIndex == FileId + 1)
                {
                    macroCount++;
                }
                dataCount += macroCount;
            }

            MicroPdf417Version minVersion = SelectVersion(dataCount);

            if (minVersion == MicroPdf417Version.Auto) throw new ArgumentException();

            // A requested version below the minimum cannot hold the data and throws. A larger one
            // is kept, and the extra space becomes padding.
            if (Version == MicroPdf417Version.Auto)
            {
                Version = minVersion;
            }
            else if (Version < minVersion)
            {
                throw new ArgumentException();
            }

            versionIndex = (int)Version - 1;
            ColumnCount = VersionTable[versionIndex][0];
            RowCount = VersionTable[versionIndex][1];

            // The padding is based on dataCount, which already includes the reserved macro
            // codewords, so those are not padded twice. For example, capacity 20 with 14 data and
            // macro codewords adds six 900s.
            padding = VersionTable[versionIndex][4] - dataCount;
            if (padding > 0)
            {
                for (padIndex = 0; padIndex < padding; padIndex++)
                {
                    Codewords.Add(900);
                }
            }

            // The macro block comes after the padding, so the pad codewords sit between the data
            // and the 928 block.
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
            int[] data = Codewords.ToArray();
            // A snapshot of data plus padding plus macro is encoded, and the error codewords are
            // appended after it.
            Codewords.AddRange(ComputeErrorCorrection(data, ClusterTables, errorCount, VersionTable[versionIndex][5]));
            return true;
        }
        return false;
    }

    protected override void BuildLayout()
    {
        CurrentPosition = 0d;
        // Row height is the narrow width times the wide ratio. Every pattern in a row uses this
        // one height.
        Height(NarrowWidth() * WideRatio());

        // Encoding must run first: it sets Version, RowCount, ColumnCount and Codewords, which the
        // rest of this method reads.
        if (!EncodeCodewords()) throw new ArgumentException();

        int leftAddress, centerAddress, rightAddress, cluster, column;
        int versionIndex = (int)Version - 1;
        leftAddress = rowAddressTable[0][versionIndex];
        centerAddress = rowAddressTable[1][versionIndex];
        rightAddress = rowAddressTable[2][versionIndex];
        // The first row's cluster follows from its left address. After that, the cluster is
        // stepped on its own in the loop.
        cluster = GetClusterIndex(leftAddress);

        int codewordIndex = 0;
        int row;
        int pattern = 0;
        for (row = 1; row <= RowCount; row++)
        {
            // Each row starts again at x = 0. Vertical progress is kept separately in
            // CurrentPosition.
            Cursor(0d);

            pattern = RowStartCodewords[leftAddress];
            AppendPattern(pattern.ToString(), ResourceStrings.bqj(-1709359626), Height(), CurrentPosition);

            for (column = 0; column < ColumnCount; column++)
            {
                // Codewords are read in order across all rows, so the list must hold at least
                // RowCount × ColumnCount entries.
                AppendPattern(FrameTables.CodewordTable[cluster][Codewords[codewordIndex]].ToString(), ResourceStrings.bqj(-1709359645), Height(), CurrentPosition);
                codewordIndex++;

                // The center indicator goes after the first data column in 3-column versions and
                // after the second in 4-column versions. Other widths have none.
                if (ColumnCount == 3 && column == 0 || ColumnCount == 4 && column == 1)
                {
                    AppendPattern(RowIndicatorCodewords[centerAddress].ToString(), ResourceStrings.bqj(-1709359626), Height(), CurrentPosition);
                }
            }

            pattern = RowStartCodewords[rightAddress];
            AppendPattern(pattern.ToString(), ResourceStrings.bqj(-1709359626), Height(), CurrentPosition);
            AppendPattern(ResourceStrings.bqj(-1709359662), ResourceStrings.bqj(-1709359654), Height(), CurrentPosition);

            // Moves down one row height for the next row.
            CurrentPosition += Height();

            leftAddress++;
            centerAddress++;
            rightAddress++;
            cluster++;

            // Row addresses cycle through 1 to 52, so address 52 is followed by 1. The cluster
            // cycles through 0, 1 and 2.
            if (leftAddress == 53) leftAddress = 1;
            if (centerAddress == 53) centerAddress = 1;
            if (rightAddress == 53) rightAddress = 1;
            if (cluster == 3) cluster = 0;
        }
    }

    private int GetClusterIndex(int rowAddress)
    {
        // Maps a 1-based row address to one of three clusters. Address 1 gives 0, 2 gives 1, 3
        // gives 2, and 4 wraps back to 0.
        return (rowAddress - 1) % 3;
    }
}
