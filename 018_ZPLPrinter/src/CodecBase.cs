using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// MicroPDF417 symbol: the PDF417 compaction with a version (columns x rows) chosen from
/// VersionTable and rows framed by row address patterns instead of start/stop patterns.
/// </summary>
// MicroPDF417, and the base of the composite (CC-A, CC-B) encoders. Ported from part 007.
internal class CodecBase : Pdf417Symbol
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

    protected ModuleShape Version = ModuleShape.Auto;

    public ModuleShape GetModuleShape() { return this.Version; }
    public void SetModuleShape(ModuleShape value) { this.Version = value; }

    protected static int[] SideRowAddresses
    {
        get { return RequireTable(sideRowAddresses, "CodecBase.SideRowAddresses"); }
    }

    protected static int[] CenterRowAddresses
    {
        get { return RequireTable(centerRowAddresses, "CodecBase.CenterRowAddresses"); }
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
    protected ModuleShape GetVersionForCodewordCount(int count)
    {
        int[][] versions = RequireTable(VersionTable, "CodecBase.VersionTable");
        int best = -1;
        for (int i = 0; i < versions.Length; i++)
        {
            if (versions[i][4] >= count && (best < 0 || versions[i][4] < versions[best][4]))
            {
                best = i;
            }
        }
        return (ModuleShape)(best + 1);
    }

    protected List<int> CompactData(string data, int mode)
    {
        return CompactData(data, GetOrientation());
    }

    /// <summary>
    /// Codewords for the chosen or smallest fitting version: data, 900 padding up to the capacity
    /// and the error correction of that version.
    /// </summary>
    protected override bool BuildCodewords()
    {
        string data = GetCode();
        if (data == null || data.Length == 0)
        {
            return false;
        }
        this.Codewords = new ArrayList(CompactData(data, GetOrientation()));
        // Text compaction carries no latch in PDF417; here it gets an explicit 900.
        if ((int)this.Codewords[0] < 900)
        {
            this.Codewords.Insert(0, 900);
        }
        ModuleShape required = GetVersionForCodewordCount(this.Codewords.Count);
        if (required == ModuleShape.Auto || (this.Version != ModuleShape.Auto && this.Version < required))
        {
            throw new BarcodeException(15000);
        }
        if (this.Version == ModuleShape.Auto)
        {
            this.Version = required;
        }
        int[] row = VersionTable[(int)this.Version - 1];
        this.ColumnCount = row[0];
        this.RowCount = row[1];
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
        SetBarWidthRatio(GetModuleWidth() * GetMagnification());
        if (!BuildCodewords())
        {
            throw new BarcodeException(16000);
        }
        int[][] starts = RequireTable(rowAddressStarts, "CodecBase.RowAddressStarts");
        int version = (int)this.Version - 1;
        int left = starts[0][version], center = starts[1][version], right = starts[2][version];
        int cluster = starts[3][version] / 3;
        int index = 0;
        for (int row = 0; row < this.RowCount; row++)
        {
            SetX(0.0);
            AddPatternWithHeight(SideRowAddresses[left].ToString(), "bsbsbs", GetBarWidthRatio(), this.RowOffset);
            for (int column = 0; column < this.ColumnCount; column++)
            {
                AddPatternWithHeight(GetClusterPattern(cluster, (int)this.Codewords[index++]), "bsbsbsbs", GetBarWidthRatio(), this.RowOffset);
                if ((this.ColumnCount == 3 && column == 0) || (this.ColumnCount == 4 && column == 1))
                {
                    AddPatternWithHeight(CenterRowAddresses[center].ToString(), "bsbsbs", GetBarWidthRatio(), this.RowOffset);
                }
            }
            AddPatternWithHeight(SideRowAddresses[right].ToString(), "bsbsbs", GetBarWidthRatio(), this.RowOffset);
            AddPatternWithHeight("1", "b", GetBarWidthRatio(), this.RowOffset);
            this.RowOffset += GetBarWidthRatio();
            left = left % 52 + 1;
            center = center % 52 + 1;
            right = right % 52 + 1;
            cluster = (cluster + 1) % 3;
        }
    }
}
