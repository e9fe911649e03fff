/*
 * Turns the content into a MicroPDF417 symbol in two stages. BuildCodewords compacts the text and
 * picks the smallest version whose capacity holds it, then pads with 900 and appends macro and
 * error-correction codewords. It also records the version, Columns and Rows. LayoutRows calls it
 * first and then draws the symbol row by row from that shared state. A version set beforehand is
 * kept if it is large enough; otherwise the build throws DATA_OVERFLOW. The static tables supply
 * capacities, row-address indices and the patterns drawn at row edges and centers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal class MicroPdf417Symbol : Pdf417Encoder2
{

    /// <summary>
    /// Passed whole to ComputeErrorCorrection together with a level and the column 5 value from
    /// VersionCapacities; this code does not index it directly.
    /// </summary>
    protected static int[][] RowPatterns = {
    new int[]{0,96,160,208,224,240,274,284,324,330,360,418,440,480,488,534,548,582,594,612,630,660,676,708,718,738,744,768,784,808,816,836,850,878,890,912,926,944,952,970,982,1000,1016,1032,1046,1072,1082,1100,1114,1132,1140,1154,1164,1172,1186,1196,1212,1228,1242,1256,1292,1304,1310,1326,1340,1352,1370,1390,1404,1410,899999},
    new int[]{0,790,888,982,1038,1096,1180,1208,1290,1320,1476,1724,1816,1962,2010,2292,2370,2588,2628,2756,2846,3012,3116,3300,3354,3464,3498,3654,3722,3872,3920,4028,4138,4276,4328,4452,4528,4708,4768,4858,4958,5074,5146,5276,5372,5514,5566,5668,5740,5824,5896,5998,6064,6172,6214,6322,6384,6500,6618,6722,6816,7006,7092,7134,7240,7320,7394,7500,7640,7724,7768,899999},
    new int[]{0,266,314,378,450,512,598,636,678,706,928,1160,1284,1532,1580,1710,1770,1832,1892,2010,2068,2200,2312,2474,2522,2598,2628,2728,2820,2916,2954,3026,3118,3216,3254,3360,3442,3562,3610,3710,3818,3928,3970,4084,4154,4254,4292,4364,4450,4548,4620,4720,4778,4876,4906,5028,5144,5236,5324,5370,5450,5532,5630,5694,5794,921716}
};

    /// <summary>
    /// Holds one row per version, with version n at index n - 1. BuildCodewords reads column 0 as
    /// Columns and column 1 as Rows. Column 3 is the correction level, column 4 the data-codeword
    /// capacity, and column 5 the last argument to ComputeErrorCorrection.
    /// </summary>
    protected static int[][] VersionCapacities = {
    new int[]{1,1,1,2,6,2,5,4,4,307},//Size 1
    new int[]{1,1,2,3,8,2,5,6,7,502},
    new int[]{1,1,3,4,10,2,5,8,10,697},
    new int[]{1,2,3,6,16,3,8,6,6,692},
    new int[]{1,2,4,8,22,3,8,8,8,745},
    new int[]{1,3,5,10,28,3,8,10,9,791},
    new int[]{2,2,4,8,22,4,11,8,8,741},
    new int[]{2,2,5,10,28,4,11,10,9,787},
    new int[]{2,3,6,12,34,4,11,12,11,837},
    new int[]{2,4,7,14,40,4,11,14,14,879},
    new int[]{2,4,8,16,46,4,11,16,16,930},
    new int[]{3,3,6,12,34,5,14,12,11,834},
    new int[]{3,4,7,14,40,5,14,14,14,876},
    new int[]{3,5,8,16,46,5,14,16,16,933},
    new int[]{3,5,9,18,52,5,14,18,18,981},
    new int[]{3,6,9,20,58,5,14,20,20,1017},//Size 16
    new int[]{4,5,8,16,46,6,17,16,16,920},
    new int[]{4,5,9,18,52,6,17,18,18,972},
    new int[]{4,6,10,20,58,6,17,20,20,1035},
    new int[]{4,7,10,22,64,6,17,22,23,1060},
    new int[]{4,8,11,24,70,6,17,24,25,1125},
    new int[]{5,5,9,18,52,7,20,18,18,963},
    new int[]{5,6,10,20,58,7,20,20,20,1007},
    new int[]{5,7,11,22,64,7,20,22,23,1068},
    new int[]{6,6,10,20,58,8,23,20,20,1010},
    new int[]{6,7,11,22,64,8,23,22,23,1071},
    new int[]{6,7,12,24,70,8,23,24,25,1132},
    new int[]{6,8,12,26,76,8,23,26,27,1164},
    new int[]{6,8,13,28,82,8,23,28,30,1204},
    new int[]{7,8,13,28,82,9,26,28,30,1210},//Size 30
    new int[]{7,9,14,30,88,9,26,30,32,1247},
    new int[]{8,10,15,32,94,10,29,32,35,1331},
    new int[]{8,11,16,34,100,10,29,34,37,1365},
    new int[]{8,12,17,36,106,10,29,36,39,1424}
                            };

    /// <summary>
    /// Indexed by the start and end indices that LayoutRows takes from RowAddresses and advances on
    /// each row; the entry is drawn as a pattern string.
    /// </summary>
    protected static int[] RowIndicators = { 0, 72, 128, 216, 288, 336, 360, 408, 432, 468, 504, 528, 552, 600, 624, 672, 696, 720, 744, 792, 816, 840, 864, 912, 936, 960, 984, 1008 };

    /// <summary>
    /// Indexed by the center index from RowAddresses; the entry is drawn between codeword columns
    /// in 3-column and 4-column versions.
    /// </summary>
    protected static int[] CenterValues =
    {0,30,60,902164184,902164200,902164201,902164216,902164217,786456,
     0,35,701,902166808,902166824,902166825,902166840,902166841,786457,
     0,61,901988112,902196952,902196968,902196969,902196984,902196985,786458,
     0,72,802132144,902197048,902197064,902197065,902197080,902197081,786459,
     0,83,901798064,902164280,902164296,902164297,902164312,902164313,786460
    };

    /// <summary>
    /// Three arrays indexed by version - 1, read by LayoutRows. They give the first row's start
    /// index [0], center index [1] and end index [2].
    /// </summary>
    private static int[][] RowAddresses;

    //Micro PDF Version
    protected Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version SelectedVersion;
    public Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version GetSelectedVersion()
    {
        return SelectedVersion;
    }

    public void SetSelectedVersion(Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version value)
    {
        this.SelectedVersion = value;
    }

    /// <summary>
    /// This method chooses the version to be used based
    /// on the given capacity. It just takes the first
    /// version that gives us enough capacity.
    /// </summary>
    /// <param name="dataSize"></param>
    /// <returns></returns>
    protected Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version SelectVersion(int dataSize)
    {
        // Scans the 34 rows in order and returns the first whose column 4 capacity holds dataSize,
        // as version i + 1. For example, 7 codewords skip capacity 6 and take 8, giving version 2.
        // Auto is returned when even the last capacity is too small.
        int i;

        // try each size to see if capacity fits
        for (i = 0; i < 34; i++)
        {
            if (VersionCapacities[i][4] >= dataSize)
            {
                return (Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version)(i + 1);
            }
        }

        return Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version.Auto;

    }

    /// <summary>
    /// This method is used to encode data into codewords
    /// </summary>
    /// <returns></returns>
    protected override bool BuildCodewords()
    {
        // Null or empty content returns false, which LayoutRows reports as CODE_GEN_FAILED.
        if (this.GetContent() != null && GetContent().Length > 0)
        {

            this.Codewords = new ArrayList();
            // Text and numeric compaction start with latch codewords 900 and 902; binary adds none
            // here.
            switch (this.Compaction)
            {
                case Pdf417CompactionType.Text:
                    Codewords.Add(900);
                    Codewords.AddRange(EncodeText(GetContent(), 1));
                    break;
                case Pdf417CompactionType.Numeric:
                    Codewords.Add(902);
                    Codewords.AddRange(EncodeNumeric(GetContent(), false));
                    break;
                case Pdf417CompactionType.Binary:
                    Codewords.AddRange(EncodeBinary(GetContent()));
                    break;
                default:
                    // For Auto, the mixed encoding is the baseline. Binary is then always tried,
                    // text and numeric only when their pattern matches, and the shortest list is
                    // kept. The comparison is strict, so a tie keeps the earlier candidate, with
                    // mixed first. Compaction is then overwritten with the winner, so later builds
                    // on this instance use that mode instead of searching again.
                    Codewords.AddRange(EncodeMixed(GetContent(), 2));

                    ArrayList lasts = new ArrayList();
                    Pdf417CompactionType mode = Pdf417CompactionType.Auto;
                    lasts.AddRange(this.Codewords);
                    foreach (Pdf417CompactionType compaction in Enum.GetValues(typeof(Pdf417CompactionType)))
                    {
                        Codewords.Clear();
                        switch (compaction)
                        {
                            case Pdf417CompactionType.Text:
                                if(Regex.IsMatch(GetContent(), TextCompactionPattern))
                                {
                                    Codewords.Add(900);
                                    Codewords.AddRange(EncodeText(GetContent(), 1));
                                }
                                else
                                {
                                    continue;
                                }
                                break;
                            case Pdf417CompactionType.Numeric:
                                if (Regex.IsMatch(GetContent(), NumericCompactionPattern))
                                {
                                    Codewords.Add(902);
                                    Codewords.AddRange(EncodeNumeric(GetContent(), false));
                                }
                                else
                                {
                                    continue;
                                }
                                break;
                            case Pdf417CompactionType.Binary:
                                Codewords.AddRange(EncodeBinary(GetContent()));
                                break;
                            case Pdf417CompactionType.Auto:
                                continue;
                        }
                        if (Codewords.Count < lasts.Count)
                        {
                            lasts.Clear();
                            lasts.AddRange(this.Codewords);
                            mode = compaction;
                        }
                    }
                    Codewords.Clear();
                    Codewords.AddRange(lasts);
                    Compaction = mode;
                    break;
            }

            // The 126 limit applies to the compacted data alone, before padding, macro and
            // error-correction codewords are added.
            if (this.Codewords.Count > 126)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            int cwn = Codewords.Count;
            // With macro data, cwn also counts the macro codewords that are added after padding.
            // That is 3, plus MacroOptionalData.Length / 3, plus 1 for the last segment (index + 1
            // == count). For example, a length of 6 on the last segment gives 3 + 2 + 1 = 6.
            if (this.MacroSegmentCount > 0)
            {
                int macroCount = 0;

                // Fieldstart, Fieldlength
                macroCount = 3;
                //Field count
                macroCount += MacroOptionalData.Length / 3;

                //sender or receiver
                if (this.MacroSegmentCount == (this.MacroSegmentIndex + 1))
                {
                    macroCount++;
                }

                // adjust number of data codewords by adding additional codewords
                cwn += macroCount;
            }

            Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version requiredVersion = this.SelectVersion(cwn);

            if (requiredVersion == 0)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            // A version of 0 means none was chosen, so the required one is used. A preset smaller
            // version throws DATA_OVERFLOW, and a larger one is kept and padded up to its own
            // capacity.
            if (SelectedVersion == 0)
            {
                SelectedVersion = requiredVersion;
            }
            else if ((SelectedVersion < requiredVersion))
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            GetProperties().Add(ResourceStrings.GetString(-1988583322), SelectedVersion);

            int v = (int)SelectedVersion - 1;
            Columns = VersionCapacities[v][0];
            Rows = VersionCapacities[v][1];

            GetProperties().Add(ResourceStrings.GetString(-1988564061), Columns);
            GetProperties().Add(ResourceStrings.GetString(-1988564041), Rows);

            // Padding is computed from cwn, so the macro codewords counted there are left out of
            // it and fit after the 900s. For example, 20 data codewords without macro select
            // version 5 with capacity 22, giving 2 padding codewords.
            int padding = VersionCapacities[v][4] - cwn;

            if (padding > 0)
            {
                for (int i = 0; i < padding; i++)
                {
                    Codewords.Add(900);
                }
            }

            if (this.MacroSegmentCount > 0)
            {
                //start macro info
                Codewords.Add(928);
                Codewords.AddRange(GetMacroSegmentCodewords());
                Codewords.AddRange(GetMacroOptionalCodewords());

                //optional receiver (last block)
                if ((this.MacroSegmentCount) == (this.MacroSegmentIndex + 1))
                {
                    Codewords.Add(922);//macro terminator
                }
            }

            // Error correction is computed over everything added so far, data, padding and macro,
            // and appended after it. For version 5 the level is 8 and the column 5 value is 3.
            int ecLevel = VersionCapacities[v][3];
            int[] plaintext = (int[])Codewords.ToArray(typeof(int));
            Codewords.AddRange(ComputeErrorCorrection(plaintext, RowPatterns, ecLevel, VersionCapacities[v][5]));

            return true;
        }

        return false;
    }

    protected override void LayoutRows()
    {
        //reset current Y position
        this.RowOffset = 0;
        // Each row is module width × wide ratio tall, and RowOffset moves down by that height
        // after every row.
        SetBarHeight(this.GetModuleWidth() * this.GetWideRatio());//Bar Height

        if (!BuildCodewords())//DataEncoding
        {
            throw new BarcodeException(BarcodeException.CODE_GEN_FAILED);
        }

        // Version 1 sits at index 0 in RowAddresses and VersionCapacities.
        int versionIndex = (int)SelectedVersion - 1;

        //define start cluster
        int start, center, end;

        start = RowAddresses[0][versionIndex];
        center = RowAddresses[1][versionIndex];
        end = RowAddresses[2][versionIndex];

        // The first row's cluster follows from its start index. For example, start 5 gives (5 - 1)
        // % 3 = 1, after which the cluster cycles 0, 1, 2 with the rows.
        int cluster = GetRowCluster(start);

        // n walks the Codewords list across all rows in row order, Columns codewords per row.
        int n = 0;

        int pattern = 0, row = 0, column = 0;
        for (row = 1; row <= Rows; row++)//Rows
        {

            this.SetCursorX(0);//clear current position for each row

            //start pattern
            pattern = RowIndicators[start];
            AddPattern(pattern.ToString(), ResourceStrings.GetString(-1988564156), this.GetBarHeight(), this.RowOffset);

            for (column = 0; column < Columns; column++)
            {
                //codeword value
                AddPattern(ClusterTables[(cluster)][(int)Codewords[n]].ToString(), ResourceStrings.GetString(-1988564143), this.GetBarHeight(), this.RowOffset);
                n++;

                // A center pattern goes after the first column in 3-column versions and after the
                // second column in 4-column versions; other widths have none.
                if ((Columns == 3 && column == 0) || (Columns == 4 && column == 1))
                {
                    //extra pattern
                    AddPattern(CenterValues[center].ToString(), ResourceStrings.GetString(-1988564156), this.GetBarHeight(), this.RowOffset);
                }
            }

            //stop pattern
            pattern = RowIndicators[end];
            AddPattern(pattern.ToString(), ResourceStrings.GetString(-1988564156), this.GetBarHeight(), this.RowOffset);

            // A further fixed pattern from ResourceStrings closes every row after the stop
            // indicator.
            AddPattern(ResourceStrings.GetString(-1988564128), ResourceStrings.GetString(-1988564120), this.GetBarHeight(), this.RowOffset);

            this.RowOffset = this.RowOffset + this.GetBarHeight();
            // The start, center and end indices advance by one per row and wrap from 53 back to 1,
            // not 0. The cluster wraps from 3 to 0.
            start++;
            center++;
            end++;
            cluster++;

            if (start == 53)
            {
                start = 1;
            }
            if (center == 53)
            {
                center = 1;
            }
            if (end == 53)
            {
                end = 1;
            }
            if (cluster == 3)
            {
                cluster = 0;
            }
        }

    }

    /// <summary>
    /// This method is used to calculate rowcluster for given size  
    /// </summary>
    /// <param name="size"></param>
    /// <returns></returns>
    private int GetRowCluster(int size)
    {
        // For example, size 1 gives 0, 2 gives 1, 3 gives 2 and 4 gives 0 again.
        return ((size - 1) % 3);
    }
}
