/*
 * Turns the barcode text into MicroPDF417 codewords and draws them as rows of patterns.
 * EncodeCodewords compacts the text, picks the smallest version that holds it, pads with 900 and
 * appends any macro control block and the error correction codewords. It also stores the version's
 * column and row counts. RenderRows calls it, then walks Codewords row by row. The static tables
 * are shared by all instances and indexed by version number minus one, so the order of
 * MicroPdf417Version values must match the order of their rows.
 */
using System;
using System.Collections;

// MicroPDF417 (ported from part 020's MicroPdf417Encoder2, under the names this part's callers and
// subclasses use): codewords, version choice and row drawing; the subclasses MicroPdf417Barcode,
// MicroPdf417Encoder (composite CC-A/CC-B) and Pdf417Encoder2 replace the codeword step. The
// version, error correction, row pattern and row address tables are declared, as in part 020, and
// filled in no part.
internal class MicroPdf417Barcode2 : Pdf417Encoder
{
    /// <summary>
    /// Passed whole to ComputeErrorCorrection together with the chosen version's error correction
    /// codeword count.
    /// </summary>
    internal static int[][] errorCorrectionTable;
    /// <summary>
    /// One row per version: column 0 gives Columns, 1 gives Rows, 3 the error correction codeword
    /// count, 4 the data capacity the version is chosen by, and 5 is passed on to
    /// ComputeErrorCorrection.
    /// </summary>
    internal static int[][] versionTable;
    internal static int[] rowStartPatterns;
    internal static int[] rowStopPatterns;
    /// <summary>
    /// Three rows (left, center and right row address), each with one starting value per version;
    /// RenderRows picks them by version index.
    /// </summary>
    private static int[][] rowAddressTable;

    /// <summary>
    /// Stays Auto until EncodeCodewords replaces it with the smallest fitting version; a version
    /// set through SetVersion is kept and only checked against that size.
    /// </summary>
    protected MicroPdf417Version currentVersion = MicroPdf417Version.Auto;

    public MicroPdf417Version GetVersion()
    {
        return this.currentVersion;
    }

    public void SetVersion(MicroPdf417Version value)
    {
        this.currentVersion = value;
    }

    /// <summary>
    /// Scans the 34 version rows in order and returns the first whose capacity (column 4) is at
    /// least the requested size, as version i + 1; for example, if rows 0 and 1 hold 10 and 20
    /// codewords, a size of 15 yields version 2. Auto means no row is large enough, which
    /// EncodeCodewords treats as too much data.
    /// </summary>
    protected MicroPdf417Version SelectVersion(int capacity)
    {
        for (int i = 0; i < 34; i++)
        {
            if (versionTable[i][4] >= capacity)
                return (MicroPdf417Version)(i + 1);
        }

        return MicroPdf417Version.Auto;
    }

    /// <summary>
    /// Returns false without touching Codewords when the text is null or empty; otherwise it
    /// rebuilds Codewords from scratch and either returns true or throws BarcodeException.
    /// </summary>
    protected override bool EncodeCodewords()
    {
        if (GetText() != null && GetText().Length > 0)
        {
            Codewords = new ArrayList();

            switch (CompactionMode)
            {
                case Pdf417CompactionType.Text:
                    Codewords.Add(900); // Text Latch
                    Codewords.AddRange(EncodeText(GetText(), 1));
                    break;
                case Pdf417CompactionType.Numeric:
                    Codewords.Add(902); // Numeric Latch
                    Codewords.AddRange(EncodeNumeric(GetText(), false));
                    break;
                case Pdf417CompactionType.Binary:
                    Codewords.AddRange(EncodeBinary(GetText()));
                    break;
                default: // Compaction.AUTO
                    // Auto mode starts from the segmented encoding as the candidate to beat, with
                    // tmpMode still Auto.
                    Codewords.AddRange(EncodeSegments(GetText(), 2));

                    ArrayList tempMin = new ArrayList();
                    Pdf417CompactionType tmpMode = Pdf417CompactionType.Auto;
                    Pdf417CompactionType currentMode = Pdf417CompactionType.Auto;

                    tempMin.AddRange(Codewords);

                    // Each fixed mode is tried on the whole text: Text and Numeric only when the
                    // text matches their pattern, Binary always. Auto is skipped, since continue
                    // here leaves the switch and moves on to the next enum value.
                    foreach (Pdf417CompactionType ecmode in Enum.GetValues(typeof(Pdf417CompactionType)))
                    {
                        Codewords.Clear();
                        switch (ecmode)
                        {
                            case Pdf417CompactionType.Text:
                                if (System.Text.RegularExpressions.Regex.IsMatch(GetText(), Pdf417Encoder.TextPattern))
                                {
                                    Codewords.Add(900); // Text Latch
                                    Codewords.AddRange(EncodeText(GetText(), 1));
                                }
                                else
                                {
                                    continue;
                                }

                                break;
                            case Pdf417CompactionType.Numeric:
                                if (System.Text.RegularExpressions.Regex.IsMatch(GetText(), Pdf417Encoder.NumericPattern))
                                {
                                    Codewords.Add(902); // Numeric Latch
                                    Codewords.AddRange(EncodeNumeric(GetText(), false));
                                }
                                else
                                {
                                    continue;
                                }

                                break;
                            case Pdf417CompactionType.Binary:
                                Codewords.AddRange(EncodeBinary(GetText()));
                                break;
                            case Pdf417CompactionType.Auto:
                                continue;
                        }
                        currentMode = ecmode;

                        // Only a strictly shorter result replaces the candidate, so on a tie the
                        // earlier one stays; if nothing beats the segmented encoding,
                        // CompactionMode is set back to Auto.
                        if (Codewords.Count < tempMin.Count)
                        {
                            tempMin.Clear();
                            tempMin.AddRange(Codewords);
                            tmpMode = currentMode;
                        }
                    }
                    Codewords.Clear();
                    Codewords.AddRange(tempMin);
                    // The winning mode is written back to CompactionMode, so later calls see the
                    // chosen mode instead of Auto.
                    CompactionMode = tmpMode;
                    break;
            }

            if (Codewords.Count > 126)
                throw new BarcodeException(15000);

            //let's get the right version of MicroPDF417
            int size = Codewords.Count;
            if (SegmentCount > 0)
            {
                //marker + segment index + file identifier codewords
                int s = 0;

                // Macro overhead is the marker, the segment index codewords and one codeword per
                // three file id characters (integer division), plus one for the terminator on the
                // last segment; with a six-character file id s is 3 + 2 = 5, and 6 when
                // SegmentIndex equals SegmentCount - 1.
                s = 3 + FileId.Length / 3;
                if (SegmentCount == SegmentIndex + 1)
                    ++s;

                // size grows by the macro overhead before the version is chosen from it.
                size += s;
            }

            MicroPdf417Version v = SelectVersion(size);

            //verify that given size (Codeword) doesn't exceed Version
            if (v == MicroPdf417Version.Auto)
                throw new BarcodeException(15000);

            // A version chosen by the caller must not be smaller than the detected one; a larger
            // one is accepted and simply gets more padding.
            if (currentVersion == MicroPdf417Version.Auto)
                currentVersion = v; //let's use the detected by us
            else
                if (currentVersion < v)
                    throw new BarcodeException(15000);

            GetProperties().Add(StringTable.GetCachedString(-809502698), currentVersion);

            int i = (int)currentVersion - 1;

            Columns = versionTable[i][0];
            Rows = versionTable[i][1];

            GetProperties().Add(StringTable.GetCachedString(-809524670), Columns);
            GetProperties().Add(StringTable.GetCachedString(-809524650), Rows);


            // Padding fills the gap between capacity and counted size, for example 3 codewords of
            // 900 when capacity is 20 and size is 17; the macro codewords already counted in size
            // are appended after the padding, so they end the data.
            var remainSize = versionTable[i][4] - size;

            //fill-up rest with "TextCompaction" Codeword
            if (remainSize > 0)
            {
                for (int j = 0; j < remainSize; j++)
                {
                    Codewords.Add(900);
                }
            }

            if (SegmentCount > 0)
            {
                //add the macro control block now
                Codewords.Add(928);
                Codewords.AddRange(GetSegmentIndexCodewords());
                Codewords.AddRange(GetOptionalFieldCodewords());

                if (SegmentCount == SegmentIndex + 1)
                    Codewords.Add(922);
            }

            // Error correction is computed over the data, padding and macro codewords as they
            // stand at this point and is appended after them.
            int errorcorrectioncodewords = versionTable[i][3];

            int[] codewords = (int[])Codewords.ToArray(typeof(int));

            Codewords.AddRange(ComputeErrorCorrection(codewords, errorCorrectionTable, errorcorrectioncodewords,
                versionTable[i][5]));

            return true;
        }

        return false;
    }

    /// <summary>
    /// Draws each row as the left row address pattern, the data codewords (with a center row
    /// address pattern for 3 or 4 columns), the right row address pattern and one closing pattern,
    /// stacking rows downward from offset 0.
    /// </summary>
    protected override void RenderRows()
    {
        VerticalOffset = 0d;

        // The row height is module width times wide ratio and is also the row height step below.
        SetBarHeight(GetModuleWidth() * GetWideRatio());

        // Encoding runs on every render, so Rows, Columns and Codewords always come from the
        // current text.
        if (!EncodeCodewords())
            throw new BarcodeException(16000);

        // The row address tables are indexed by version, so currentVersion must be set by
        // EncodeCodewords first.
        int rowparitycwindex = (int)currentVersion - 1;

        int leftRap = rowAddressTable[0][rowparitycwindex];
        int centerRap = rowAddressTable[1][rowparitycwindex];
        int rightRap = rowAddressTable[2][rowparitycwindex];
        // The starting codeword cluster follows from the left row address as (rap - 1) % 3; it
        // then cycles 0, 1, 2 from row to row.
        int cluster = this.getSTripIndex(leftRap);

        // Runs across all rows, so the rows consume Codewords in order, Columns codewords per row.
        int ii = 0;
        int currentcodeword = 0;

        for (int R = 1; R <= Rows; R++)
        {
            SetXPosition(0d);

            currentcodeword = rowStartPatterns[leftRap];
            AddPattern(currentcodeword.ToString(), StringTable.GetCachedString(-809524699), GetBarHeight(), VerticalOffset);

            for (int C = 0; C < Columns; C++)
            {
                AddPattern(Pdf417Encoder.CodewordTables[cluster][(int)Codewords[ii]].ToString(),
                    StringTable.GetCachedString(-809524688), GetBarHeight(), VerticalOffset);
                ii++;

                // Evaluates as (3 columns and column 0) or (4 columns and column 1), so the center
                // pattern follows the first column in 3-column symbols and the second in 4-column
                // ones; other widths get none.
                if (Columns == 3 && C == 0 || (Columns == 4 && C == 1))
                    AddPattern(rowStopPatterns[centerRap].ToString(), StringTable.GetCachedString(-809524699), GetBarHeight(), VerticalOffset);
            }

            currentcodeword = rowStartPatterns[rightRap];
            AddPattern(currentcodeword.ToString(), StringTable.GetCachedString(-809524699), GetBarHeight(), VerticalOffset);
            AddPattern(StringTable.GetCachedString(-809524735), StringTable.GetCachedString(-809524727), GetBarHeight(), VerticalOffset);

            VerticalOffset += GetBarHeight();

            leftRap++;
            centerRap++;
            rightRap++;
            cluster++;

            // Row addresses run from 1 to 52 and wrap from 52 back to 1; a left address of 52
            // gives 1 on the next row.
            if (leftRap == 53)
                leftRap = 1;
            if (centerRap == 53)
                centerRap = 1;
            if (rightRap == 53)
                rightRap = 1;
            if (cluster == 3)
                cluster = 0;
        }
    }

    /// <summary>
    /// Maps a row address to its cluster: 1 gives 0, 2 gives 1, 3 gives 2, and 4 gives 0 again.
    /// </summary>
    private int getSTripIndex(int currentStripindex)
    {
        int _rowparitydataindex = currentStripindex;

        return (_rowparitydataindex - 1) % 3;
    }
}//end of class
