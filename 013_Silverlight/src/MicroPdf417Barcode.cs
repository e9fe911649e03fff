using System;
using System.Collections.Generic;

/// <summary>
/// MicroPDF417 (Options' MicroPdf417 case) and the base of the composite components
/// (MicroPdf417Encoder, Pdf417Barcode2). Ported from part 020's MicroPdf417Encoder2 under the
/// names the callers here use, with part 007's compaction and macro block: codewords, version
/// choice and row drawing. The version, error correction, row pattern and row address tables are
/// declared, as in part 020, and filled in no part; the element colours are part 020's hidden
/// strings.
/// </summary>
internal class MicroPdf417Barcode : Pdf417Barcode
{
    protected static int[][] CodewordClusters;
    protected static int[][] VersionCapacities;
    protected static int[] RowPatternsA;
    protected static int[] RowPatternsB;
    private static int[][] RowAddressStarts;

    protected MicroPdf417Version CurrentVersion = MicroPdf417Version.Auto;

    public void SetVersion(MicroPdf417Version value)
    {
        this.CurrentVersion = value;
    }

    /// <summary>
    /// Returns the first of the 34 versions whose column 4 capacity holds the count, as a 1-based
    /// enum value; Auto means nothing fits.
    /// </summary>
    protected MicroPdf417Version FindVersionFor(int capacity)
    {
        for (int i = 0; i < 34; i++)
        {
            if (VersionCapacities[i][4] >= capacity)
                return (MicroPdf417Version)(i + 1);
        }

        return MicroPdf417Version.Auto;
    }

    protected override bool TryBuildCodewords()
    {
        if (Code() != null && Code().Length > 0)
        {
            Codewords = new List<int>();
            Codewords.AddRange(CompactData(Code(), GetCompaction()));

            // Data beyond 126 codewords is rejected before any version lookup.
            if (Codewords.Count > 126)
                throw new Exception(StringTable.abv(1554886000));

            //let's get the right version of MicroPDF417
            int size = Codewords.Count;
            if (GetSegmentCount() > 0)
            {
                //marker + segment index + file identifier codewords
                int s = 0;

                // Macro overhead is three codewords, the identifier's numeric codewords without
                // the latch, and one on the last segment; e.g. a 6-digit identifier on the last
                // segment adds 3 + 3 + 1 = 7.
                s = 3 + (GetFileId().Length > 0 ? EncodeNumeric(GetFileId()).Count - 1 : 0);
                if (GetSegmentCount() == GetSegmentIndex() + 1)
                    ++s;

                // size grows by the macro overhead before the version is chosen from it.
                size += s;
            }

            MicroPdf417Version v = FindVersionFor(size);

            //verify that given size (Codeword) doesn't exceed Version
            if (v == MicroPdf417Version.Auto)
                throw new Exception(StringTable.abv(1554886000));

            // A requested version smaller than the detected one is rejected; a larger one is kept
            // and padded.
            if (CurrentVersion == MicroPdf417Version.Auto)
                CurrentVersion = v; //let's use the detected by us
            else
                if (CurrentVersion < v)
                    throw new Exception(StringTable.abv(1554886000));

            int i = (int)CurrentVersion - 1;

            Columns = VersionCapacities[i][0];
            Rows = VersionCapacities[i][1];


            // Padding fills the version's column 4 capacity less data and macro codewords; a zero
            // or negative remainder adds nothing.
            var remainSize = VersionCapacities[i][4] - size;

            //fill-up rest with "TextCompaction" Codeword
            if (remainSize > 0)
            {
                for (int j = 0; j < remainSize; j++)
                {
                    Codewords.Add(900);
                }
            }

            // The macro block goes after the padding, so it ends the data ahead of the error
            // correction.
            if (GetSegmentCount() > 0)
            {
                //add the macro control block now
                Codewords.Add(928);
                Codewords.AddRange(EncodeNumeric(GetSegmentIndex().ToString("00000")).GetRange(1, 2));
                if (GetFileId().Length > 0)
                    Codewords.AddRange(EncodeNumeric(GetFileId()).GetRange(1, EncodeNumeric(GetFileId()).Count - 1));

                if (GetSegmentCount() == GetSegmentIndex() + 1)
                    Codewords.Add(922);
            }

            int errorcorrectioncodewords = VersionCapacities[i][3];

            // Error correction covers data, padding and macro codewords, so it must run after all
            // of them are added.
            int[] codewords = Codewords.ToArray();

            Codewords.AddRange(ComputeErrorCorrection(codewords, CodewordClusters, errorcorrectioncodewords,
                VersionCapacities[i][5]));

            return true;
        }

        return false;
    }

    protected override void RenderRows()
    {
        RowOffset = 0d;

        // The narrow bar is module width times wide ratio and is also the row height step below.
        BarHeight(ModuleWidth() * WideRatio());

        if (!TryBuildCodewords())
            throw new Exception(StringTable.abv(1554886000));

        // The row address tables are indexed by version, so CurrentVersion must be set by
        // BuildCodewords first.
        int rowparitycwindex = (int)CurrentVersion - 1;

        int leftRap = RowAddressStarts[0][rowparitycwindex];
        int centerRap = RowAddressStarts[1][rowparitycwindex];
        int rightRap = RowAddressStarts[2][rowparitycwindex];
        // The starting cluster follows the left address: (address - 1) % 3, e.g. address 10 gives
        // cluster 0.
        int cluster = this.getSTripIndex(leftRap);

        int ii = 0;
        int currentcodeword = 0;

        for (int R = 1; R <= Rows; R++)
        {
            CurrentX(0d);

            currentcodeword = RowPatternsA[leftRap];
            AddPattern(currentcodeword.ToString(), ResourceStrings.GetString(2108214182), BarHeight(), RowOffset);

            for (int C = 0; C < Columns; C++)
            {
                // ii runs through Codewords row by row, so Rows times Columns must not exceed
                // their count.
                AddPattern(Pdf417Barcode.ClusterTables[cluster][Codewords[ii]].ToString(),
                    ResourceStrings.GetString(2108214195), BarHeight(), RowOffset);
                ii++;

                // The center address pattern is drawn only for 3-column symbols after column 0 and
                // 4-column symbols after column 1.
                if (Columns == 3 && C == 0 || (Columns == 4 && C == 1))
                    AddPattern(RowPatternsB[centerRap].ToString(), ResourceStrings.GetString(2108214182), BarHeight(), RowOffset);
            }

            currentcodeword = RowPatternsA[rightRap];
            AddPattern(currentcodeword.ToString(), ResourceStrings.GetString(2108214182), BarHeight(), RowOffset);
            AddPattern(ResourceStrings.GetString(2108214146), ResourceStrings.GetString(2108214154), BarHeight(), RowOffset);

            RowOffset += BarHeight();

            leftRap++;
            centerRap++;
            rightRap++;
            cluster++;

            // Row addresses cycle 1 to 52, wrapping from 53 back to 1, while the cluster cycles 0,
            // 1, 2.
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

    private int getSTripIndex(int currentStripindex)
    {
        int _rowparitydataindex = currentStripindex;

        return (_rowparitydataindex - 1) % 3;
    }
}
