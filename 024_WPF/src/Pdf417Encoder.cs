/*
 * Turns a text value into a PDF417 barcode. The text is converted to bytes with a configurable
 * encoding and compacted into codewords using text, numeric or byte compaction, or a mix picked
 * automatically. Those codewords are then fitted into a grid of rows and columns and extended with
 * a length descriptor, padding, an optional macro segment block and Reed-Solomon error correction.
 * ResetElements drives the work: it validates the text, and RenderRows then calls EncodeCodewords,
 * which fills the shared Codewords list and fixes Rows and Columns before any row pattern is
 * emitted. Layout settings must be set before ResetElements, because EncodeCodewords reads them
 * and may overwrite them.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

internal class Pdf417Encoder : BarcodeSymbology
{
    /// <summary>
    /// Text compaction sub-mode identifiers. EncodeSegments also reuses TC_ALPHA to mean that text
    /// compaction is active and other values to mean it is not, so a text segment that follows a
    /// numeric or byte segment gets a 900 latch.
    /// </summary>
    private const int TC_ALPHA = 1;
    private const int TC_LOWER = 2;
    private const int TC_MIXED = 3;
    private const int TC_PUNCTUATION = 4;
    /// <summary>
    /// A space is accepted by the upper, lower and mixed sub-modes, so a space never forces a
    /// sub-mode change by itself.
    /// </summary>
    private const byte TC_SPACE_ASCII = 32;

    /// <summary>
    /// EccCoefficients is indexed by the error correction level's integer value and then by
    /// coefficient position. CodewordTables is indexed by cluster 0 to 2, chosen by row, and then
    /// by codeword value, giving the pattern value that RenderRows draws.
    /// </summary>
    protected static int[][] EccCoefficients;
    protected static int[][] CodewordTables;

    /// <summary>
    /// Zero means "compute automatically". EncodeCodewords resets values outside 1..30 columns and
    /// 3..90 rows to zero and then overwrites both fields with the layout it chooses.
    /// </summary>
    protected int Rows;
    protected int Columns;
    protected Pdf417CompactionType CompactionMode;
    private Pdf417ErrorCorrection errorCorrection;
    protected double VerticalOffset;
    private bool truncate;
    /// <summary>
    /// Holds the symbol length descriptor: rows times columns minus the error correction count. It
    /// is inserted as the first codeword.
    /// </summary>
    private int numErrCodewords;
    /// <summary>
    /// Filled by EncodeCodewords and read in order by RenderRows. After encoding it holds one entry
    /// per grid cell, Rows times Columns.
    /// </summary>
    protected ArrayList Codewords;

    protected static string TextPattern;
    protected static string NumericPattern;
    internal static string AllowedCharsPattern = StringTable.GetCachedString(-809521134);

    /// <summary>
    /// A SegmentCount above zero turns on the macro block. SegmentIndex is zero-based, and the last
    /// symbol of a set is the one where SegmentCount equals SegmentIndex plus one.
    /// </summary>
    protected int SegmentIndex;
    protected int SegmentCount;

    protected Encoding TextEncoding;
    
    protected string FileId = string.Empty;

    /// <summary>
    /// Target ratio for the automatic column count. EncodeCodewords replaces zero with 0.5, but an
    /// original zero also lets it widen the symbol when rows would exceed 90.
    /// </summary>
    private double widthHeightRatio = 0.5;

    protected string EncodingName = StringTable.GetCachedString(-809521293);

    /// <summary>
    /// Sub-mode left active by the last EncodeText call, so the next text segment in EncodeSegments
    /// can continue without latching again.
    /// </summary>
    private int lastAssignedSubMode = TC_ALPHA;

    /// <summary>
    /// Defaults are automatic compaction, Level2 correction, no truncation, and zero rows and
    /// columns so that both are computed during encoding.
    /// </summary>
    public Pdf417Encoder()
    {
        this.TextEncoding = Encoding.GetEncoding(StringTable.GetCachedString(-809521293));
        this.VerticalOffset = 0;
        this.Rows = 0; this.Columns = 0;
        this.CompactionMode = Pdf417CompactionType.Auto;
        this.errorCorrection = Pdf417ErrorCorrection.Level2;
        this.truncate = false;
    }

    public string GetEncodingName()
    {
        return EncodingName;
    }

    /// <summary>
    /// Tries the value first as an encoding name, then as a numeric code page, and finally falls
    /// back to the default encoding. EncodingName keeps the value exactly as given even when the
    /// fallback is used, so GetEncodingName can report a name that TextEncoding does not use.
    /// </summary>
    public void SetEncodingName(string value)
    {
        EncodingName = value;
        try
        {
            Encoding en = System.Text.Encoding.GetEncoding(value);
            this.TextEncoding = en;
        }
        catch
        {
            try
            {
                Encoding en = System.Text.Encoding.GetEncoding(Int32.Parse(value));
                this.TextEncoding = en;
            }
            catch
            {
                this.TextEncoding = System.Text.Encoding.GetEncoding(StringTable.GetCachedString(-809521293));
            }
        }
    }

    public int GetRows()
    {
        return Rows;
    }

    public void SetRows(int value)
    {
        Rows = value;
    }

    public int GetColumns()
    {
        return Columns;
    }

    public void SetColumns(int value)
    {
        Columns = value;
    }

    public Pdf417ErrorCorrection GetErrorLevel()
    {
        return errorCorrection;
    }

    public void SetErrorLevel(Pdf417ErrorCorrection value)
    {
        errorCorrection = value;
    }

    public Pdf417CompactionType GetCompactionMode()
    {
        return CompactionMode;
    }

    public void SetCompactionMode(Pdf417CompactionType value)
    {
        CompactionMode = value;
    }

    public bool GetTruncated()
    {
        return truncate;
    }

    public void SetTruncated(bool value)
    {
        truncate = value;
    }

    public int GetRowCount()
    {
        return Rows;
    }

    public double GetAspectRatio()
    {
        return widthHeightRatio;
    }

    public void SetAspectRatio(double value)
    {
        widthHeightRatio = value;
    }

    public int GetSegmentIndex()
    {
        return (SegmentIndex);
    }

    public void SetSegmentIndex(int value)
    {
        // Indexes outside 0..99998 are stored as 0 instead of raising an error.
        if (value < 0 || value > 99998)
        {
            this.SegmentIndex = 0;
        }
        else
        {
            this.SegmentIndex = value;
        }
    }

    public int GetSegmentCount()
    {
        return (SegmentCount);
    }

    public void SetSegmentCount(int value)
    {
        // Counts above 99999 become 0, which disables the macro block. Negative counts also leave
        // it off, because only a positive count enables it.
        if (value > 99999)
        {
            this.SegmentCount = 0;
        }
        else
        {
            this.SegmentCount = value;
        }
    }

    public string GetFileId()
    {
        return (FileId);
    }

    public void SetFileId(string value)
    {
        // A value that fails AllowedCharsPattern is replaced by a fixed fallback rather than
        // rejected. GetOptionalFieldCodewords later parses FileId in three-character slices.
        if (Regex.IsMatch(value, AllowedCharsPattern))
            FileId = value;
        else
            FileId = StringTable.GetCachedString(-809522299);
    }

    internal override void ResetElements()
    {
        // Validation comes first, so empty or incompatible text raises BarcodeException before
        // base.ResetElements and RenderRows run.
        if (this.GetText() == null || this.GetText().Length == 0)
            throw new Neodynamic.WPF.BarcodeException(10000); //Data to encode is required!

        //check if the data is valid with current compaction
        if (!this.CanEncode(this.GetText()))
            throw new Neodynamic.WPF.BarcodeException(11000); //Data to Encode is incompatible with current barcode compaction!
        
        base.ResetElements();
        RenderRows();
    }

    public bool CanEncode(string inputData)
    {
        // Auto and Binary accept any text because byte compaction can hold any byte. Text and
        // Numeric must match their patterns.
        if (this.CompactionMode == Pdf417CompactionType.Auto || this.CompactionMode == Pdf417CompactionType.Binary)
            return true;

        string reg = string.Empty;
        switch (this.CompactionMode)
        {
            case Pdf417CompactionType.Text: reg = TextPattern; break;
            case Pdf417CompactionType.Numeric: reg = NumericPattern; break;
        }

        return Regex.IsMatch(inputData, reg);
    }

    protected virtual void RenderRows()
    {
        // Each render starts at the top. Every row is one module width times the wide ratio tall,
        // and that height is also the module height that AutoCalculateSymbolColumns uses.
        this.VerticalOffset = 0;
        this.SetBarHeight(this.GetModuleWidth() * this.GetWideRatio());

        // Codewords, Rows and Columns are only valid after this call, so it has to run before the
        // loop below.
        if (!EncodeCodewords())
            throw new Neodynamic.WPF.BarcodeException(16000); // Error building the barcode!
      
        // The counter runs across all rows, so row r reads entries (r-1)*Columns through
        // r*Columns-1. The loop needs Codewords to hold exactly Rows times Columns entries.
        int codewordCounter = 0;
        for (int row = 1; row <= Rows; row++)
        {
            // Every row restarts at the left edge and is drawn as start pattern, left row
            // indicator, data codewords, then either right indicator and stop pattern, or a single
            // closing pattern when truncated.
            this.SetXPosition(0d);                
            this.AddPattern(StringTable.GetCachedString(-809501679), StringTable.GetCachedString(-809524688), this.GetBarHeight(), this.VerticalOffset);                
            this.AddPattern(this.GetClusterCodeword(row, GetRowLeftClusterNumber(row)), StringTable.GetCachedString(-809524688), this.GetBarHeight(), this.VerticalOffset);
            for (int i = 0; i < Columns; i++)
            {
                this.AddPattern(GetClusterCodeword(row, (int)Codewords[codewordCounter]), StringTable.GetCachedString(-809524688), this.GetBarHeight(), this.VerticalOffset);
                codewordCounter++;                    
            }
            // Truncated symbols drop the right row indicator and close with a different pattern,
            // which makes each row narrower.
            if (!this.GetTruncated())
            {
                this.AddPattern(this.GetClusterCodeword(row, GetRowRightClusterNumber(row)), StringTable.GetCachedString(-809524688), this.GetBarHeight(), this.VerticalOffset);
                this.AddPattern(StringTable.GetCachedString(-809501470), StringTable.GetCachedString(-809518940), this.GetBarHeight(), this.VerticalOffset);
            }
            else//discard right cluster number and add stop codeword
            {
                this.AddPattern(StringTable.GetCachedString(-809533308), StringTable.GetCachedString(-809500810), this.GetBarHeight(), this.VerticalOffset);
            }

            // Rows are stacked downward by exactly one bar height.
            this.VerticalOffset += this.GetBarHeight();                
        }            
    }

    /// <summary>
    /// Builds the complete codeword list in four steps: compaction, sizing the grid, adding the
    /// length descriptor, padding and macro block, and finally appending error correction. It
    /// returns false only when there is no text.
    /// </summary>
    protected virtual bool EncodeCodewords()
    {
        if (this.GetText() != null && this.GetText().Length > 0)
        {
            Codewords = new ArrayList();
            switch (CompactionMode)
            {
                case Pdf417CompactionType.Text:
                    // Text compaction starts in the alpha sub-mode with no latch codeword, since
                    // text is the mode in effect at symbol start.
                    Codewords.AddRange(EncodeText(GetText(), TC_ALPHA));
                    break;
                case Pdf417CompactionType.Numeric:
                    // Numeric compaction is not the starting mode, so it needs the explicit 902
                    // latch before the base-900 groups.
                    Codewords.Add(902); //numeric latch
                    Codewords.AddRange(EncodeNumeric(GetText(), false));
                    break;
                case Pdf417CompactionType.Binary:
                    Codewords.AddRange(EncodeBinary(GetText()));
                    break;
                default:
                    // In Auto mode the mixed segmentation is the baseline. Each single compaction
                    // whose pattern matches is then tried, and only a strictly shorter result
                    // replaces the current best, so ties keep the mixed result. Binary is always
                    // tried because it accepts any data.
                    Codewords.AddRange(EncodeSegments(GetText(), TC_ALPHA));

                    //keep the compaction that takes the fewest codewords
                    ArrayList bestCodewords = new ArrayList();
                    bestCodewords.AddRange(Codewords);
                    foreach (Pdf417CompactionType compaction in Enum.GetValues(typeof(Pdf417CompactionType)))
                    {
                        Codewords.Clear();
                        switch (compaction)
                        {
                            case Pdf417CompactionType.Text:
                                if (!Regex.IsMatch(GetText(), TextPattern))
                                    continue;
                                Codewords.AddRange(EncodeText(GetText(), TC_ALPHA));
                                break;
                            case Pdf417CompactionType.Numeric:
                                if (!Regex.IsMatch(GetText(), NumericPattern))
                                    continue;
                                Codewords.Add(902); //numeric latch
                                Codewords.AddRange(EncodeNumeric(GetText(), false));
                                break;
                            case Pdf417CompactionType.Binary:
                                Codewords.AddRange(EncodeBinary(GetText()));
                                break;
                            case Pdf417CompactionType.Auto:
                                continue;
                        }

                        if (Codewords.Count < bestCodewords.Count)
                        {
                            bestCodewords.Clear();
                            bestCodewords.AddRange(Codewords);
                        }
                    }
                    Codewords.Clear();
                    Codewords.AddRange(bestCodewords);
                    // The winner applies to this render only; the setting stays Auto.
                    break;
            }

            // 925 is the cap on compacted data codewords, counted before the length descriptor,
            // macro block and error correction are added.
            if (Codewords.Count > 925)
                throw new Neodynamic.WPF.BarcodeException(15000); //Barcode data is too big for Pdf417 symbology
            
            int dataCodewordsCount = Codewords.Count;
            int errCorrCodewordsCount = GetErrCorrCodewordsNumber(errorCorrection);

            int macroExtCodewords = 0;
            if (SegmentCount > 0) //it's a mult-symbol data
            {
                // Macro size example: a 6-character FileId on the last segment gives 1 + 2 + 2 + 1
                // = 6 codewords. The 2 matches the two codewords that GetSegmentIndexCodewords
                // produces for the five-digit index.
                macroExtCodewords = 1 //macro control codeword
                                        + 2 + FileId.Length / 3 //segment index and file id
                                        + ((SegmentCount == (SegmentIndex + 1)) ? 1 : 0) //1 if it's the last symbol in the data
                                        ;

                dataCodewordsCount += macroExtCodewords;
            }
            
            // Captured before the default below replaces zero, so the overflow branch still knows
            // the caller left the ratio at zero.
            bool widthHeightRatioIsZero = (this.widthHeightRatio == 0d);

            // Out-of-range values fall back to zero, which selects automatic sizing for that
            // dimension.
            Columns = (Columns < 1 || Columns > 30) ? 0 : Columns;
            Rows = (Rows < 3 || Rows > 90) ? 0 : Rows;

            if (Columns == 0 && Rows == 0)
            {
                if (Columns < 1 || Columns > 30)
                {
                    //assign default widthHeightRatio if zero
                    if (this.widthHeightRatio == 0d)
                        this.widthHeightRatio = 0.5;
                    
                    Columns = AutoCalculateSymbolColumns(dataCodewordsCount, errCorrCodewordsCount, (double)this.GetModuleWidth(), (double)this.GetBarHeight());
                }
                    
                // The +1 is the length descriptor. Example: 20 data and 8 error codewords give 29;
                // with 4 columns, 29/4 is 7 with remainder 1, so 8 rows.
                int tmpData = (dataCodewordsCount + errCorrCodewordsCount + 1);
                int tmpr = tmpData / Columns;

                if ((tmpData % Columns) != 0)
                    tmpr++;

                if (tmpr < 3)
                    tmpr = 3;

                // More than 90 rows cannot fit. With an original zero ratio, the column count is
                // raised one step at a time until the rows drop to 90 or below, and reaching 30
                // columns without fitting throws. Any other ratio throws at once.
                if (tmpr > 90)
                {
                    if (widthHeightRatioIsZero)
                    {
                        for (int i = Columns + 1; i <= 30; i++)
                        {
                            tmpr = tmpData / i;
                            if ((tmpData % i) != 0)
                                tmpr++;

                            if (tmpr <= 90)
                            {
                                Columns = i;
                                break;
                            }
                            else if(i == 30)
                                throw new Neodynamic.WPF.BarcodeException(15000); //Barcode data is too big for Pdf417 symbology
                        }
                    }
                    else
                        throw new Neodynamic.WPF.BarcodeException(15000, StringTable.GetCachedString(-809501454)); //Barcode data is too big for current WidthHeightRatio
                }

                // Rows is zero on this path, so this always takes the computed row count.
                if (tmpr > Rows)
                    Rows = tmpr;
            }
            else if (Columns != 0 && Rows == 0)
            {
                // Fixed columns: rows are the ceiling of the total over columns, for example 29
                // over 4 gives 8, with a minimum of 3.
                Rows = (int)Math.Ceiling((double)(dataCodewordsCount + errCorrCodewordsCount + 1) / (double)Columns);
                if (Rows < 3)
                    Rows = 3;
                if (Rows > 90)
                    throw new Neodynamic.WPF.BarcodeException(15000); //Barcode data is too big for Pdf417 symbology
            }
            else if (Columns == 0 && Rows != 0)
            {
                // Fixed rows: columns are the ceiling of the total over rows, so they are at least
                // 1 for any non-empty total.
                Columns = (int)Math.Ceiling((double)(dataCodewordsCount + errCorrCodewordsCount + 1) / (double)Rows);
                if (Columns > 30)
                    throw new Neodynamic.WPF.BarcodeException(15000); //Barcode data is too big for Pdf417 symbology
            }
            else //both rows and columns were given
            {
                // When both are given they are only checked, never changed. The row count must
                // cover the ceiling of the total over columns.
                if ((int)Math.Ceiling((double)(dataCodewordsCount + errCorrCodewordsCount + 1) / (double)Columns) > Rows)
                    throw new Neodynamic.WPF.BarcodeException(15000, StringTable.GetCachedString(-809501557)); //Rows and columns will not provide enough space to store the barcode data
            }
            
            // A symbol holds at most 928 codewords in total.
            if ((Rows * Columns) > 928)
                throw new Neodynamic.WPF.BarcodeException(15000); //Barcode data is too big for Pdf417 symbology
            
            // Publishes the chosen layout and ratio through the properties collection after sizing
            // is final.
            this.GetProperties().Add(StringTable.GetCachedString(-809524670), Columns);
            this.GetProperties().Add(StringTable.GetCachedString(-809524650), Rows);
            this.GetProperties().Add(StringTable.GetCachedString(-809503931), widthHeightRatio);

            // Example: an 8 by 4 grid with 8 error codewords gives 32 - 8 = 24, which counts the
            // descriptor, data, padding and macro block.
            numErrCodewords = (Rows * Columns) - errCorrCodewordsCount;
            Codewords.Insert(0, numErrCodewords);
            
            // dataCodewordsCount already includes the macro codewords, so pads of 900 go between
            // the data and the macro block. Example: 24 - 20 - 1 = 3 pads.
            int paddingNumber = numErrCodewords - dataCodewordsCount - 1;
            if (paddingNumber > 0)
                for (int i = 0; i < paddingNumber; i++)
                    Codewords.Add(900); //pad codeword

            //add macro segment data if the data spans more than one symbol
            if (SegmentCount > 0)
            {
                // The macro block is 928, then the segment index codewords, then the FileId
                // codewords, then 922 on the last symbol only.
                Codewords.Add(928);
                Codewords.AddRange(GetSegmentIndexCodewords());
                Codewords.AddRange(GetOptionalFieldCodewords());
                if (SegmentCount == (SegmentIndex + 1)) //ok it's last segment, append terminator
                {
                    Codewords.Add(922);
                }
            }
            
            // Error correction covers everything added so far, including descriptor, padding and
            // macro block. Appending it fills the last slots of the grid.
            int[] codewords_Array = (int[])Codewords.ToArray(typeof(int));
            int[] ecc = ComputeErrorCorrection(codewords_Array, EccCoefficients, GetErrCorrCodewordsNumber(errorCorrection), (int)errorCorrection);
            Codewords.AddRange(ecc);

            return true;
        }
        return false;
    }
   
    private int AutoCalculateSymbolColumns(int codewordsCount, int codewordErrCorrCount, double moduleWidth, double moduleHeight)
    {            
        // Solves 17y·c² + (73y−4)·c − N·h/w = 0 for the column count c, where N counts data,
        // descriptor and error codewords, then rounds. Example: y = 0.5, N = 100 and h/w = 3 give
        // (−32.5 + √11256.25)/17 ≈ 4.33, so 4 columns. Any result up to 0.5 becomes 1.
        double y;
        y = widthHeightRatio;
        double tmpx1 = (-(73 * y - 4) + Math.Pow((Math.Pow((73 * y - 4), 2)  + (68 * y) * (double)((codewordsCount + 1 + codewordErrCorrCount) * moduleHeight / moduleWidth)), 0.5)) / (34 * y);
        if (tmpx1 <= 0.5)
            return 1;

        return (int)Math.Round(tmpx1, 0);
    }

    protected string GetClusterCodeword(int row, int letterIndex)
    {
        // The row picks one of three clusters, and the table value for that cluster is returned as
        // a decimal string for AddPattern.
        int nextLetter = CodewordTables[GetClusterRef(row)][letterIndex];
        return nextLetter.ToString();
    }

    private int GetClusterRef(int row)
    {
        // Rows 1, 2, 3, 4 map to clusters 0, 1, 2, 0.
        int mod = row;
        int mod3 = ((mod - 1) % 3);
        return (mod3);
    }

    private int GetRowLeftClusterNumber(int row)
    {
        // Left indicator: 30 times the row's group of three, plus a value that depends on the
        // cluster. Cluster 0 adds (Rows-1)/3, cluster 1 adds level*3 + (Rows-1)%3, and cluster 2
        // adds Columns-1. Example with 8 rows: row 1 gives 0 + 7/3 = 2, and row 4 gives 30 + 2 =
        // 32.
        int clusterRef = GetClusterRef(row);
        if (clusterRef == 0)//it's cluster 0
            return (30 * ((row - 1) / 3) + ((Rows - 1) / 3));
        else if (clusterRef == 1)//it's cluster 3
            return (30 * ((row - 1) / 3) + (int)errorCorrection * 3 + (Rows - 1) % 3);
        else if (clusterRef == 2)//it's cluster 6
            return (30 * ((row - 1) / 3) + (Columns - 1));

        return (0);
    }

    private int GetRowRightClusterNumber(int row)
    {
        // The right indicator rotates the same three values one cluster along. Example with 4
        // columns: row 1 gives 0 + 3 = 3.
        int clusterRef = GetClusterRef(row);
        if (clusterRef == 0)//it's cluster 0
            return (30 * ((row - 1) / 3) + (Columns - 1));
        else if (clusterRef == 1)//it's cluster 3
            return (30 * ((row - 1) / 3) + ((Rows - 1) / 3));
        else if (clusterRef == 2)//it's cluster 6
            return (30 * ((row - 1) / 3) + (int)errorCorrection * 3 + (Rows - 1) % 3);

        return (0);
    }

    private int GetErrCorrCodewordsNumber(Pdf417ErrorCorrection errorCorrection)
    {
        // Error codeword count is 2 raised to the level value plus one. A level value of 2 gives
        // 8, and a level value of 0 gives 2.
        double b = 2;
        return ((int)Math.Pow(b, (double)((Int32)(errorCorrection) + 1)));
    }

    private bool IsTextSubmodeChar(byte charCode)
    {
        // Accepts printable ASCII from 32 to 126 plus tab, line feed and carriage return.
        return (charCode >= '\u0020' && charCode <= '\u007E') || charCode == '\t' || charCode == '\n' || charCode == '\r';
    }

    private bool IsDigit(byte charCode)
    {
        return charCode >= '0' && charCode <= '9';
    }

    //Combine sub-mode value and codeword letter.
    private int Submode2CWLetterValue(int mode, int codeword)
    {
        // Packs two sub-mode values into one codeword as first*30+second. For example, 27 and 1
        // give 811.
        return ((mode * 30) + codeword);
    }

    /// <summary>
    /// Encodes a text string in Text Compaction mode
    /// </summary>
    /// <param name="textToConvert"></param>
    /// <param name="subMode"></param>
    /// <returns></returns>
    protected int[] EncodeText(string textToConvert, int subMode)
    {
        // Goes through TextEncoding so text sees the same bytes as the other compactions.
        return EncodeText(PreProcessDataToEncode(textToConvert), subMode);
    }

    /// <summary>
    /// Encodes bytes in Text Compaction mode
    /// </summary>
    /// <param name="data"></param>
    /// <param name="subMode"></param>
    /// <returns></returns>
    protected int[] EncodeText(byte[] data, int subMode)
    {
        // Builds a flat list of sub-mode values from 0 to 29, inserting latch and shift values
        // where needed, then packs the values in pairs. A byte that belongs to no sub-mode adds
        // nothing to the output.
        ArrayList codewordTemp = new ArrayList();            
        int currentMode = -1;
        // Holds the sub-mode that is active after each step. Shifts leave it unchanged and latches
        // replace it.
        int nextSubMode = subMode;
        
        for (int i = 0; i < data.Length; i++)
        {                
            byte currChar = data[i];
            //determine codeword value for current sub mode 
            int codeword = SubMode2CW(currChar, nextSubMode);

            //if codeword is positive then char is already in nextSubMode
            if (codeword >= 0)
            {
                // A byte that fits the active sub-mode costs exactly one value.
                codewordTemp.Add(codeword);
            }
            else //char is not in nextSubMode
            {
                //determine what is the current mode
                currentMode = Char2SubMode(currChar);

                //a mixed char that is also punctuation is shifted when the next char stays in the current sub-mode
                if (currentMode == TC_MIXED && IsPunctuation(currChar) && (i + 1) < data.Length)
                {
                    // For a byte in both the mixed and punctuation sets, when the next byte is
                    // upper case in alpha or lower case in lower, a one-byte punctuation shift is
                    // used. Latching to mixed would need another latch to get back.
                    switch (nextSubMode)
                    {
                        case TC_ALPHA:
                            if (IsUpperAlphaChar(data[i + 1]))
                                currentMode = TC_PUNCTUATION;
                            break;
                        case TC_LOWER:
                            if (IsLowerAlphaChar(data[i + 1]))
                                currentMode = TC_PUNCTUATION;
                            break;
                    }
                }

                //if it's -1 then char is not a valid one
                if (currentMode != -1)
                {
                    // Value 27 from lower to alpha and value 29 to punctuation are shifts that
                    // apply to this byte only. Every other switch here is a latch and updates
                    // nextSubMode.
                    codeword = SubMode2CW(currChar, currentMode);
                    switch (nextSubMode)
                    {
                        case TC_ALPHA:
                            switch (currentMode)
                            {
                                case TC_LOWER:
                                    codewordTemp.Add(27); //lower latch
                                    nextSubMode = TC_LOWER;
                                    break;
                                case TC_MIXED:
                                    codewordTemp.Add(28); //mixed latch
                                    nextSubMode = TC_MIXED;
                                    break;
                                case TC_PUNCTUATION:
                                    codewordTemp.Add(29); //punctuation shift
                                    break;
                            }
                            break;
                        case TC_LOWER:
                            switch (currentMode)
                            {
                                case TC_ALPHA:
                                    codewordTemp.Add(27); //alpha shift
                                    break;
                                case TC_MIXED:
                                    codewordTemp.Add(28); //mixed latch
                                    nextSubMode = TC_MIXED;
                                    break;
                                case TC_PUNCTUATION:
                                    codewordTemp.Add(29); //punctuation shift
                                    break;
                            }
                            break;
                        case TC_MIXED:
                            switch (currentMode)
                            {
                                case TC_ALPHA:
                                    codewordTemp.Add(28); //alpha latch
                                    nextSubMode = TC_ALPHA;
                                    break;
                                case TC_LOWER:
                                    codewordTemp.Add(27); //lower latch
                                    nextSubMode = TC_LOWER;
                                    break;
                                case TC_PUNCTUATION:
                                    {
                                        //latch to punctuation if the next char is punctuation too, else shift
                                        int punctuationCodeword = 29;
                                        // From mixed, 25 latches to punctuation when the following
                                        // byte also needs punctuation. Otherwise 29 shifts for
                                        // this byte only.
                                        if ((i + 1) < data.Length && Char2SubMode(data[i + 1]) == TC_PUNCTUATION)
                                        {
                                            punctuationCodeword = 25;
                                            nextSubMode = TC_PUNCTUATION;
                                        }
                                        codewordTemp.Add(punctuationCodeword);
                                    }
                                    break;
                            }
                            break;
                        // Punctuation is left only through 29, which returns to alpha, so lower or
                        // mixed need a second latch after it.
                        case TC_PUNCTUATION:
                            switch (currentMode)
                            {
                                case TC_ALPHA:
                                    codewordTemp.Add(29); //alpha latch
                                    nextSubMode = TC_ALPHA;
                                    break;
                                case TC_LOWER:
                                    codewordTemp.Add(29); //alpha latch
                                    codewordTemp.Add(27); //lower latch
                                    nextSubMode = TC_LOWER;
                                    break;
                                case TC_MIXED:
                                    codewordTemp.Add(29); //alpha latch
                                    codewordTemp.Add(28); //mixed latch
                                    nextSubMode = TC_MIXED;
                                    break;
                            }

                            break;
                    }
                    // The byte's own value always follows whatever latch or shift was emitted.
                    codewordTemp.Add(codeword);
                }
            }
        }

        // Pairs need an even count, so 29 pads the end. Example: "Ab" gives 0, 27, 1, then pad 29,
        // packing to 27 and 59.
        if ((codewordTemp.Count % 2) != 0)
        {
            codewordTemp.Add(29);
        }

        int[] codewordArray = new int[codewordTemp.Count / 2];
        int codeArrayCounter = 0;

        for (int i = 0; i < codewordTemp.Count; i += 2)
        {
            codewordArray[codeArrayCounter] = Submode2CWLetterValue((int)codewordTemp[i], (int)codewordTemp[i + 1]);
            codeArrayCounter++;
        }
        // Lets EncodeSegments resume the next text segment in this sub-mode.
        lastAssignedSubMode = nextSubMode;

        return codewordArray;
    }

    private byte[] PreProcessDataToEncode(string textToConvert)
    {
        return (this.TextEncoding.GetBytes(textToConvert));
    }

    #region helper methods for Text Compaction Mode

    private byte[] RemoveNonDigitsBytes(byte[] data)
    {
        // Keeps only the bytes '0' to '9', in order.
        ArrayList dataTemp = new ArrayList();
        //remove any non-digit byte in data
        byte currChar = 0;
        for (int i = 0; i < data.Length; i++)
        {
            currChar = data[i];

            if (currChar >= '\u0030' && currChar <= '\u0039')
                dataTemp.Add(currChar);
        }

        return ((byte[])dataTemp.ToArray(typeof(byte)));
    }

    //Convert a character into sub-mode codeword letter.
    //Value -1 indicates that character is not supported into submode.
    private int SubMode2CW(byte charCode, int subMode)
    {
        // Returns -1 when the byte is not in the given sub-mode, which EncodeText treats as a cue
        // to switch.
        int CW_val = -1;

        switch (subMode)
        {
            case TC_ALPHA:
                if (IsUpperAlphaChar(charCode)) { CW_val = TextAlphaPriority(charCode); }
                break;
            case TC_LOWER:
                if (IsLowerAlphaChar(charCode)) { CW_val = TextLowerPriority(charCode); }
                break;
            case TC_MIXED:
                if (IsMixedChar(charCode)) { CW_val = TextMixedPriority(charCode); }
                break;
            case TC_PUNCTUATION:
                if (IsPunctuation(charCode)) { CW_val = TextPunctPriority(charCode); }
                break;
        }

        return CW_val;
    }

    //Convert a character into corresponding sub-mode.
    //Value -1 indicates that character is not supported into any submode.
    private int Char2SubMode(byte charCode)
    {
        // Checked in priority order, so a space maps to alpha, and a byte in both mixed and
        // punctuation maps to mixed.
        if (IsUpperAlphaChar(charCode))
            return TC_ALPHA;
        if (IsLowerAlphaChar(charCode))
            return TC_LOWER;
        if (IsMixedChar(charCode))
            return TC_MIXED;
        if (IsPunctuation(charCode))
            return TC_PUNCTUATION;

        return -1;
    }

    private bool IsUpperAlphaChar(byte charCode)
    {
        // Space is accepted here, and TextAlphaPriority maps it to 26.
        return (charCode >= '\u0041' && charCode <= '\u005A') || (charCode == TC_SPACE_ASCII);
    }

    private bool IsLowerAlphaChar(byte charCode)
    {
        // Space is accepted here too, and TextLowerPriority maps it to 26.
        return (charCode >= '\u0061' && charCode <= '\u007A' || (charCode == TC_SPACE_ASCII));
    }

    private bool IsMixedChar(byte charCode)
    {
        char tch = (char)charCode;
        // Membership comes from a table string plus space. TextMixedPriority maps any member not
        // listed there to 26.
        return (StringTable.GetCachedString(-809503907).IndexOf(tch) > -1 || (charCode == TC_SPACE_ASCII));
    }

    private bool IsPunctuation(byte charCode)
    {
        char tch = (char)charCode;
        // Membership comes from a table string. TextPunctPriority maps any member not listed there
        // to 28.
        return (StringTable.GetCachedString(-809503939).IndexOf(tch) > -1);
    }

    private int TextAlphaPriority(byte curChar)
    {
        // Maps A through Z to 0 through 25. Anything else, which in practice is space, maps to 26.
        if (curChar >= '\u0041' && curChar <= '\u005A')
            return (curChar - '\u0041');
        else
            return (26);
    }

    private int TextLowerPriority(byte curChar)
    {
        // Maps a through z to 0 through 25. Anything else maps to 26.
        if (curChar >= '\u0061' && curChar <= '\u007A')
            return (curChar - '\u0061');
        else
            return (26);
    }

    private int TextMixedPriority(byte curChar)
    {
        // Digits map to 0 through 9 and the listed symbols to 10 through 24. Everything else falls
        // through to 26.
        if (curChar >= '\u0030' && curChar <= '\u0039')
            return (curChar - '\u0030');
        else if (curChar == '&')
            return (10);
        else if (curChar == '\r')
            return (11);
        else if (curChar == '\t')
            return (12);
        else if (curChar == ',')
            return (13);
        else if (curChar == ':')
            return (14);
        else if (curChar == '#')
            return (15);
        else if (curChar == '-')
            return (16);
        else if (curChar == '.')
            return (17);
        else if (curChar == '$')
            return (18);
        else if (curChar == '/')
            return (19);
        else if (curChar == '+')
            return (20);
        else if (curChar == '%')
            return (21);
        else if (curChar == '*')
            return (22);
        else if (curChar == '=')
            return (23);
        else if (curChar == '^')
            return (24);//caret
        else //space
            return (26);
    }

    private int TextPunctPriority(byte curChar)
    {

        // Each listed symbol has a fixed value from 0 to 27. Any other byte falls through to 28.
        if (curChar == ';')
            return (0);
        else if (curChar == '<')
            return (1);
        else if (curChar == '>')
            return (2);
        else if (curChar == '@')
            return (3);
        else if (curChar == '[')
            return (4);
        else if (curChar == '\\')
            return (5);
        else if (curChar == ']')
            return (6);
        else if (curChar == '_')
            return (7);
        else if (curChar == '`')
            return (8);
        else if (curChar == '~')
            return (9);
        else if (curChar == '!')
            return (10);
        else if (curChar == '\r')
            return (11);
        else if (curChar == '\t')
            return (12);
        else if (curChar == ',')
            return (13);
        else if (curChar == ':')
            return (14);
        else if (curChar == '\n')
            return (15);
        else if (curChar == '-')
            return (16);
        else if (curChar == '.')
            return (17);
        else if (curChar == '$')
            return (18);
        else if (curChar == '/')
            return (19);
        else if (curChar == '"')
            return (20); //double quotes
        else if (curChar == '|')
            return (21);
        else if (curChar == '*')
            return (22);
        else if (curChar == '(')
            return (23); //parenthesis
        else if (curChar == ')')
            return (24); //parenthesis
        else if (curChar == '?')
            return (25);
        else if (curChar == '{')
            return (26); //curly brackets
        else if (curChar == '}')
            return (27); //curly brackets
        else
            return (28);
    }
    #endregion

    //convert base 900 encoding
    private int[] Base900(byte[] values)
    {
        // Reads the first six bytes as one big-endian number, which is below 2^48 ≈ 2.8e14 and
        // therefore below 900^5 ≈ 5.9e14, so five base-900 digits always hold it. The value also
        // stays under 2^53, so the double arithmetic is exact. Example: bytes 0,0,0,0,0,1 give
        // 0,0,0,0,1.
        int[] result = new int[5];
        long t = (long)(values[0] *
            Math.Pow(256, 5) +
            values[1] * Math.Pow(256, 4) +
            values[2] * Math.Pow(256, 3) +
            values[3] * Math.Pow(256, 2) +
            (values[4] * 256) +
            values[5]);

        //convert the 6 bytes to 5 base 900 digits
        for (int i = 0; i < 5; i++)
        {
            // Digits come out least significant first, and the reverse puts them most significant
            // first.
            result[i] = (int)(t % 900L);
            t /= 900;
        }
        Array.Reverse(result);
        return (result);
    }

    #region Byte Compaction
    protected int[] EncodeBinary(string data)
    {
        return EncodeBinary(PreProcessDataToEncode(data));
    }

    protected int[] EncodeBinary(byte[] data)
    {
        ArrayList codewordTemp = new ArrayList();
        // 924 announces a length that is a multiple of 6, and 901 announces any other length.
        if (data.Length % 6 == 0)
            codewordTemp.Add(924);//byte latch for a length that is a multiple of 6
        else
            codewordTemp.Add(901);//byte latch for any other length

        //each group of 6 bytes is encoded as 5 codewords
        int dataLength = data.Length;
        int consumed = 0;
        // Example: 8 bytes give the 901 latch, 5 codewords for the first six bytes, and 2 raw byte
        // codewords.
        if (dataLength >= 6)
        {
            ArrayList arrBytesOf6 = new ArrayList();
            for (int i = 0; i < dataLength; i++)
            {
                arrBytesOf6.Add(data[i]);                    
                if ((i + 1) % 6 == 0)
                {//put them in groups of 6 and convert them into 5
                    codewordTemp.AddRange(Base900((byte[])arrBytesOf6.ToArray(typeof(byte))));
                    arrBytesOf6.Clear();
                    consumed += 6;
                }
            }
        }
        //the bytes left over are added one codeword each
        int leftOverBytes = dataLength - consumed;
        // Bytes after the last full group of six are emitted as one codeword each, holding the
        // byte value.
        if (leftOverBytes > 0)
            for (int i = consumed; i < dataLength; i++)
                codewordTemp.Add((int)data[i]);

        return ((int[])codewordTemp.ToArray(typeof(int)));
    }
    #endregion

    #region Numeric Compaction

    protected int[] EncodeNumeric(string data, bool removeNonDigits)
    {
        return EncodeNumeric(PreProcessDataToEncode(data), removeNonDigits);
    }

    protected int[] EncodeNumeric(byte[] data, bool removeNonDigits)
    {
        // Digits are split into groups of 44 that are encoded one after another. For example, 50
        // digits become a group of 44 and a group of 6. No digits returns null.
        byte[] digits;
        if (removeNonDigits)
            digits = RemoveNonDigitsBytes(data);
        else
            digits = data;

        if (digits.Length == 0)
            return null;

        ArrayList codewordTemp = new ArrayList();
        int length = digits.Length;
        int groupLength = 0;
        //digits are encoded in groups of up to 44
        for (int i = 0; i < length; i += 44)
        {
            groupLength = (length - i < 44) ? length - i : 44;
            byte[] group = new byte[groupLength];
            Array.Copy(digits, i, group, 0, groupLength);
            codewordTemp.AddRange(EncodeNumericGroup(group, false));
        }

        return ((int[])codewordTemp.ToArray(typeof(int)));
    }

    //Converts a group of digits, prefixed by a leading 1, to base 900
    private int[] EncodeNumericGroup(byte[] data, bool removeNonDigits)
    {
        byte[] digits;
        if (removeNonDigits)
            digits = RemoveNonDigitsBytes(data);
        else
            digits = data;

        if (digits.Length == 0)
            return null;

        // The result array is big-endian base 900. The leading 1 stored in the lowest slot makes
        // leading zeros count. For example, "1234" is read as 11234, which gives 12 and 434. A
        // full group of 44 digits is below 2e44, under 900^15, so it fits in the 15 slots.
        int[] result = new int[(int)Math.Floor(digits.Length / 3d) + 1];
        int last = digits.Length / 3;
        result[last] = 1;
        for (int i = 0; i < digits.Length; i++)
        {
            for (int j = last; j >= 0; j--)
                result[j] *= 10;

            // The digit is added after every slot has been multiplied by 10, so the running value
            // becomes value*10 + digit.
            result[last] += digits[i] - '0';

            // Carries move from the least significant slot toward slot 0, which keeps every slot
            // below 900.
            for (int j = last; j > 0; j--)
            {
                result[j - 1] += result[j] / 900;
                result[j] %= 900;
            }
        }

        return result;
    }

    //Returns the number of consecutive digits starting at startIndex position.
    private int GetDigitSequence(ref byte[] data, int startIndex)
    {
        // Counts consecutive '0' to '9' bytes from startIndex. The count is zero when the first
        // byte is not a digit.
        int length = data.Length;
        int counter = 0;
        for (int i = startIndex; i < length; i++)
        {
            if (IsDigit(data[i]))
            {
                counter++;
            }
            else
            {
                break;
            }
        }
        return counter;
    }
    #endregion

    #region Mixed Compaction

    protected int[] EncodeSegments(string data, int initialMode)
    {
        // Goes through TextEncoding, like the other compactions.
        return EncodeSegments(PreProcessDataToEncode(data), initialMode);
    }

    //Splits the data in numeric, text and byte segments and encodes each one with its compaction
    protected int[] EncodeSegments(byte[] data, int initialMode)
    {
        // Segments greedily. A run of 13 or more digits goes to numeric, 5 or more text bytes go
        // to text, and anything else goes to bytes. Starting in TC_ALPHA means no 900 latch is
        // emitted for a leading text segment.
        ArrayList codewordTemp = new ArrayList();
        int mode = initialMode;
        lastAssignedSubMode = TC_ALPHA;
        int length = data.Length;
        byte[] segment = null;
        int digitCount = 0;
        int textCount = 0;
        int binaryCount = 0;
        int i = 0;
        while (i < length)
        {
            digitCount = GetDigitSequence(ref data, i);
            if (digitCount >= 13)
            {
                // mode becomes TC_MIXED only to mark that text compaction is no longer active, so
                // the next text segment emits 900.
                codewordTemp.Add(902); //numeric latch
                mode = TC_MIXED;
                lastAssignedSubMode = TC_ALPHA;
                segment = new byte[digitCount];
                Array.Copy(data, i, segment, 0, digitCount);
                codewordTemp.AddRange(EncodeNumeric(segment, false));
                i += digitCount;
            }
            else
            {
                textCount = GetTextSequence(ref data, i);
                if (textCount >= 5)
                {
                    // The 900 latch is emitted only when leaving numeric or byte compaction.
                    if (mode != TC_ALPHA)
                    {
                        codewordTemp.Add(900); //text latch
                        mode = TC_ALPHA;
                        lastAssignedSubMode = TC_ALPHA;
                    }
                    segment = new byte[textCount];
                    Array.Copy(data, i, segment, 0, textCount);
                    // Continues in the sub-mode the previous text segment ended in.
                    codewordTemp.AddRange(EncodeText(segment, lastAssignedSubMode));
                    i += textCount;
                }
                else
                {
                    binaryCount = GetBinarySequence(ref data, i);
                    // A single byte while text is active uses the 913 shift, which keeps text
                    // compaction active and avoids a later 900 latch.
                    if (binaryCount == 1 && mode == TC_ALPHA)
                    {
                        codewordTemp.Add(913); //byte shift
                        codewordTemp.Add((int)data[i]);
                    }
                    else
                    {
                        // Byte compaction relies on EncodeBinary's own 901 or 924 latch. mode
                        // becomes TC_LOWER only to mark that text is no longer active.
                        mode = TC_LOWER;
                        lastAssignedSubMode = TC_ALPHA;
                        segment = new byte[binaryCount];
                        Array.Copy(data, i, segment, 0, binaryCount);
                        codewordTemp.AddRange(EncodeBinary(segment));
                    }
                    i += binaryCount;
                }
            }
        }

        return ((int[])codewordTemp.ToArray(typeof(int)));
    }

    //Returns the number of text chars starting at startIndex position, stopping before 13 consecutive digits.
    private int GetTextSequence(ref byte[] data, int startIndex)
    {
        // Stops at the first non-text byte, or backs out the last 13 bytes once 13 digits have run
        // in a row so that numeric compaction can take them. Example: "AB" followed by 13 digits
        // gives 15 - 13 = 2.
        int length = data.Length;
        int counter = 0;
        int digitCounter = 0;
        for (int i = startIndex; i < length; i++)
        {
            if (!IsTextSubmodeChar(data[i]))
                break;

            if (IsDigit(data[i]))
                digitCounter++;
            else
                digitCounter = 0;

            counter++;
            if (digitCounter == 13)
            {
                counter -= 13;
                break;
            }
        }
        return counter;
    }

    //Returns the number of bytes starting at startIndex position that are better encoded in byte mode.
    private int GetBinarySequence(ref byte[] data, int startIndex)
    {
        // Counts forward until a run of at least 5 text bytes ending in a non-digit, or a run of
        // 13 digits, appears, then backs that run out so text or numeric compaction can take it.
        // Example: byte 200 followed by "ABCDE" gives 6 - 5 = 1.
        int length = data.Length;
        int counter = 0;
        int textCounter = 0;
        int digitCounter = 0;
        for (int i = startIndex; i < length; i++)
        {
            counter++;
            if (IsTextSubmodeChar(data[i]))
            {
                textCounter++;
                if (IsDigit(data[i]))
                    digitCounter++;
                else
                    digitCounter = 0;
            }
            else
            {
                textCounter = 0;
                digitCounter = 0;
            }

            if (textCounter >= 5 && digitCounter == 0)
            {
                counter -= textCounter;
                break;
            }
            if (digitCounter == 13)
            {
                counter -= 13;
                break;
            }
        }
        return counter;
    }
    #endregion
    
    #region ECC Calculation Methods
    /// <summary>
    /// Calculates the array containing the Error-Correction Codeword
    ///  values to be appended to the data value and then encoded as part
    ///  of the codeword string. 
    /// Uses Reed-Solomon technique to produce ECC.
    /// </summary>
    /// <param name="data">The array of integer to encode.</param>
    /// <param name="lt">The lookup table of coefficients supplied by the standard</param>
    /// <param name="dc_count">The number of Error Correction Codewords</param>
    /// <param name="ecc_level">The error correction level to be applied as an integer from 0 to 8</param>
    /// <returns>An array of integers containing the error values to be concatenated to 
    ///  the data values.
    /// </returns>
    public int[] ComputeErrorCorrection(int[] data, int[][] lt, int dc_count, int ecc_level)
    {
        // Divides the data by the generator polynomial for the level using a shift register, with
        // all arithmetic modulo 929. dc_count must equal the number of coefficients stored for
        // ecc_level in lt.
        int[] error_values;
        int t, i, j, k, length = data.Length, t3, ss;

        int correction_level = ecc_level;
        int correction_length = dc_count;
        error_values = new int[correction_length];

        int error_pos = correction_length - 1;
        int error_pos1 = correction_length;

        //Reed Solomon Calculation
        for (i = 0; i < length; i++)
        {
            // The feedback term is the incoming codeword plus the top register value, modulo 929.
            t = ((data[i] + error_values[error_pos])) % 929;

            // Start calculating error values
            for (j = error_pos; j >= 0; j--)
            {
                t3 = ((t * lt[correction_level][j]) % 929);
                ss = (929 - t3);
                if (j == 0)
                {
                    error_values[j] = ss % 929;
                }
                else
                {
                    error_values[j] = ((error_values[j - 1]) + ss) % 929;
                }
            }
        }

        // Map to correct range
        for (k = 0; k < error_pos1; k++)
        {
            // Registers hold negated remainders, so nonzero values are mapped to 929 minus the
            // value. The reversal below puts them in output order.
            if (error_values[k] != 0)
            {
                error_values[k] = 929 - error_values[k];
            }
        }

        //Reverse array
        Array.Reverse(error_values);
        return error_values;
    }
    #endregion

    protected int[] GetOptionalFieldCodewords()
    {
        // Each three-character slice of FileId is parsed as one integer codeword, giving
        // FileId.Length/3 codewords as EncodeCodewords counted. An empty FileId gives no
        // codewords.
        if (FileId != null && FileId.Length > 0)
        {
            int[] ret = new int[FileId.Length / 3];
            int ixRet = 0;

            for (int ix = 0; ix < FileId.Length; ix += 3)
            {
                ret[ixRet] = Int32.Parse(FileId.Substring(ix, 3));
                ixRet++;
            }

            return (ret);
        }

        return (new int[0]);
    }
    
    protected int[] GetSegmentIndexCodewords()
    {
        // Padding to five digits always yields two numeric codewords. For example, index 3 becomes
        // "00003", read with the leading 1 as 100003 = 111*900 + 103, so the codewords are 111 and
        // 103.
        string segmentIndex = SegmentIndex.ToString().PadLeft(5, '0');
        return (EncodeNumeric(segmentIndex, false));
    }

    public override bool IsExtended()
    {
        return true;
    }
}
