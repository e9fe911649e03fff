using System;
using System.Collections;
using System.Collections.Generic;
using Neodynamic.SDK.Printing;

/// <summary>
/// MicroPDF417 symbol: the PDF417 compaction with a version (columns x rows) chosen from
/// VersionTable and rows framed by row address patterns instead of start/stop patterns.
/// </summary>
internal class BarcodeEncoderBase : Pdf417Barcode
{
    /// <summary>
    /// One row per version: columns, rows, total codewords, error correction codewords, data
    /// capacity and coefficient set. Like the row address tables below it is filled nowhere in
    /// the sources, so a MicroPDF417 symbol stops with NotSupportedException.
    /// </summary>
    internal static int[][] VersionTable;
    internal static int[][] ErrorCorrectionFactors;
    // Row address patterns 1..52 of the side and center columns, and per version the first
    // left, center and right address and the first cluster (times 3).
    private static int[] sideRowAddresses;
    private static int[] centerRowAddresses;
    private static int[][] rowAddressStarts;

    protected MicroPdf417Version Version = MicroPdf417Version.Auto;

    public MicroPdf417Version GetMicroVersion() { return this.Version; }
    public void SetMicroVersion(MicroPdf417Version value) { this.Version = value; }

    protected static int[] SideRowAddresses
    {
        get { return RequireTable(sideRowAddresses, "BarcodeEncoderBase.SideRowAddresses"); }
    }

    protected static int[] CenterRowAddresses
    {
        get { return RequireTable(centerRowAddresses, "BarcodeEncoderBase.CenterRowAddresses"); }
    }

    private static T RequireTable<T>(T table, string name) where T : class
    {
        if (table == null)
        {
            throw new NotSupportedException("The MicroPDF417 table " + name + " is not in the sources.");
        }
        return table;
    }

    /// <summary>
    /// Returns the smallest version whose data capacity holds count codewords, or Auto (0) when
    /// none does.
    /// </summary>
    protected MicroPdf417Version GetVersionForCodewordCount(int count)
    {
        int[][] versions = RequireTable(VersionTable, "BarcodeEncoderBase.VersionTable");
        int best = -1;
        for (int i = 0; i < versions.Length; i++)
        {
            if (versions[i][4] >= count && (best < 0 || versions[i][4] < versions[best][4]))
            {
                best = i;
            }
        }
        return (MicroPdf417Version)(best + 1);
    }

    protected List<int> CompactData(string data, int mode)
    {
        return CompactData(data, GetCompaction());
    }

    /// <summary>
    /// Codewords for the chosen or smallest fitting version: data, 900 padding up to the capacity
    /// and the error correction of that version.
    /// </summary>
    protected override bool BuildCodewords()
    {
        string data = GetBarcodeData();
        if (data == null || data.Length == 0)
        {
            return false;
        }
        this.Codewords = new ArrayList(CompactData(data, GetCompaction()));
        // Text compaction carries no latch in PDF417; here it gets an explicit 900.
        if ((int)this.Codewords[0] < 900)
        {
            this.Codewords.Insert(0, 900);
        }
        MicroPdf417Version required = GetVersionForCodewordCount(this.Codewords.Count);
        if (required == MicroPdf417Version.Auto || (this.Version != MicroPdf417Version.Auto && this.Version < required))
        {
            throw new BarcodeException(15000);
        }
        if (this.Version == MicroPdf417Version.Auto)
        {
            this.Version = required;
        }
        int[] row = VersionTable[(int)this.Version - 1];
        this.Columns = row[0];
        this.Rows = row[1];
        while (this.Codewords.Count < row[4])
        {
            this.Codewords.Add(900);
        }
        int[] all = (int[])this.Codewords.ToArray(typeof(int));
        this.Codewords.AddRange(ComputeErrorCorrection(all, ErrorCorrectionFactors, row[3], row[5]));
        return true;
    }

    /// <summary>
    /// Each row: left row address, data columns (a center row address after the first column of
    /// three-column symbols and after the second of four-column ones), right row address and the
    /// final bar. The addresses advance by one per row and wrap from 52 to 1; the cluster cycles
    /// 0, 1, 2.
    /// </summary>
    protected override void LayoutRows()
    {
        this.RowOffset = 0;
        SetBarHeight(GetModuleWidth() * GetWideRatio());
        if (!BuildCodewords())
        {
            throw new BarcodeException(16000);
        }
        int[][] starts = RequireTable(rowAddressStarts, "BarcodeEncoderBase.RowAddressStarts");
        int version = (int)this.Version - 1;
        int left = starts[0][version], center = starts[1][version], right = starts[2][version];
        int cluster = starts[3][version] / 3;
        int index = 0;
        for (int row = 0; row < this.Rows; row++)
        {
            SetXPosition(0.0);
            AddPatternWithHeight(SideRowAddresses[left].ToString(), "bsbsbs", GetBarHeight(), this.RowOffset);
            for (int column = 0; column < this.Columns; column++)
            {
                AddPatternWithHeight(GetClusterPattern(cluster, (int)this.Codewords[index++]), "bsbsbsbs", GetBarHeight(), this.RowOffset);
                if ((this.Columns == 3 && column == 0) || (this.Columns == 4 && column == 1))
                {
                    AddPatternWithHeight(CenterRowAddresses[center].ToString(), "bsbsbs", GetBarHeight(), this.RowOffset);
                }
            }
            AddPatternWithHeight(SideRowAddresses[right].ToString(), "bsbsbs", GetBarHeight(), this.RowOffset);
            AddPatternWithHeight("1", "b", GetBarHeight(), this.RowOffset);
            this.RowOffset += GetBarHeight();
            left = left % 52 + 1;
            center = center % 52 + 1;
            right = right % 52 + 1;
            cluster = (cluster + 1) % 3;
        }
    }
}
