/*
 * Turns the barcode text into a DataMatrix symbol and emits one box per dark module. Initialize
 * checks the text and calls RenderModules, which runs DataMatrixEncodeData first. That step parses
 * the text into byte values with tilde escapes and adds structured-append, macro and FNC1 header
 * codewords. DataMatrixCreateCodeWords then compacts the values through ASCII, C40, Text, X12,
 * EDIFACT and Base256 modes, a symbol size is picked from the symbols table, and the data is
 * padded and given interleaved Reed-Solomon check words. PlaceAlignmentPatterns and
 * MapCodewordBits lay the codeword bits into the placement grid, which is copied into modules
 * between finder and timing patterns. The encode steps share their working state through fields
 * (cwList, headerCount, codewordBits, symbolChoice, currentY), filled in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.ReportingServices;

/// <summary>
/// Barcodes class for DataMatrix barcode type.
/// </summary>
internal class DataMatrixBarcode : BarcodeEncoder
{
    #region Properties

    /// <summary>
    /// One row per symbol size. By its uses here, columns 0 and 1 are the module rows and columns,
    /// 2 and 3 the data rows and columns of one region, 4 the region count, 5 and 6 the mapping
    /// grid size, 7 the data codewords, 8 the error codewords, and 9 to 11 the per-block data size,
    /// per-block error size and block count. FindSymbolSizeIndex treats rows below 30 as the Auto
    /// range and rows from 30 on as the AutoDMRE range.
    /// </summary>
    private static readonly short[,] symbols;
    private DataMatrixEncoding _encoding;
    private bool _EnableExtendedEncoding;
    /// <summary>
    /// Final data codewords followed by check words, filled by DataMatrixEncodeData;
    /// MapCodewordBits reads it, so it must be built first.
    /// </summary>
    internal int[] Codewords;
    private int mappingCols;
    private int mappingRows;
    /// <summary>
    /// Full symbol size including finder and timing patterns, taken from symbols columns 0 and 1.
    /// </summary>
    protected int ModuleCols;
    protected int ModuleRows;
    /// <summary>
    /// Flattened mappingRows by mappingCols grid. 0 means unassigned, 1 a fixed dark cell, and any
    /// other value is codeword number times 10 plus bit number (bit 1 the most significant), so 23
    /// is bit 3 of codeword 2.
    /// </summary>
    private int[] placement;
    /// <summary>
    /// Final grid indexed [row, col]; 1 is dark and 0 is light.
    /// </summary>
    private int[,] modules;
    /// <summary>
    /// One int per input byte, plus 1001 for FNC1 and 1002 for a six-digit ECI; both lie above 255,
    /// so they cannot clash with byte values.
    /// </summary>
    private int[] inputData;
    /// <summary>
    /// Number of leading inputData entries already turned into header codewords (macro or reader
    /// programming, then a leading FNC1); DataMatrixCreateCodeWords starts reading after them.
    /// </summary>
    private int headerCount;
    /// <summary>
    /// Grows by moduleSize for each rendered row; lastX holds the left edge of the last dark module
    /// drawn.
    /// </summary>
    private double currentY;
    private double lastX;
    private double moduleSize;
    /// <summary>
    /// Initialize rejects any text that IsMatchPattern does not match against this pattern.
    /// </summary>
    private static string asciiPattern;
    public bool AllowRectangular;
    /// <summary>
    /// Current encodation while codewords are built: 1 ASCII, 2 C40, 3 Text, 4 Base256, 5 X12, 6
    /// EDIFACT. CalculateEncoding returns the same numbers.
    /// </summary>
    private int encMode = 1;
    /// <summary>
    /// Maps the inputData index of each 1002 entry to the six-digit ECI number read for it.
    /// </summary>
    private Dictionary<int, long> positionToCharCodeMap = new Dictionary<int, long>();
    /// <summary>
    /// -1 means Auto, -2 AutoDMRE, anything else a row of symbols; DataMatrixEncodeData overwrites
    /// it with the row actually used.
    /// </summary>
    private int symbolChoice = -1;
    /// <summary>
    /// Both default to -1; the structured-append header is written only when structuredCount is
    /// above 1.
    /// </summary>
    private int structuredIndex = -1;
    private int structuredCount = -1;
    /// <summary>
    /// Read as two 3-digit numbers, each of which must lie in 1..254.
    /// </summary>
    private string fileId = "001001";
    /// <summary>
    /// Data codewords in output order, from headers to padding; the Reed-Solomon blocks are read
    /// from it.
    /// </summary>
    private List<int> cwList = new List<int>();
    /// <summary>
    /// Filled by MapCodewordBits: the key is codeword number times 10 plus 1-based bit number, the
    /// value whether that bit is set; it uses the same numbering as placement.
    /// </summary>
    private Dictionary<int, bool> codewordBits = new Dictionary<int, bool>();
    /// <summary>
    /// Converts every character that is not an escape into bytes; _strEncoding keeps the name
    /// exactly as it was given.
    /// </summary>
    private Encoding _Encoding = Encoding.GetEncoding("ISO-8859-1");
    private string _strEncoding = "ISO-8859-1";

    public DataMatrixBarcode()
    {
        moduleSize = 0.020833333333333332;
        lastX = 0d;
    }

    /// <summary>
    /// Gets the size of one module
    /// </summary>
    public double ModuleSize()
    {
        return this.moduleSize;
    }

    /// <summary>
    /// Sets the size of one module
    /// </summary>
    public void SetModuleSize(double value)
    {
        this.moduleSize = value;
    }

    /// <summary>
    /// Gets DataMatrix format
    /// </summary>
    public DataMatrixFormat Format()
    {
        if (this.symbolChoice == -1)
            return DataMatrixFormat.Auto;

        if (this.symbolChoice == -2)
            return DataMatrixFormat.AutoDMRE;

        // Fixed formats map to symbols rows by subtracting 2 from the enum value, so row 3 reads
        // back as the format whose value is 5.
        return (DataMatrixFormat)(this.symbolChoice + 2);
    }

    /// <summary>
    /// Sets DataMatrix format
    /// </summary>
    public void SetFormat(DataMatrixFormat value)
    {
        if (value == DataMatrixFormat.Auto)
        {
            this.symbolChoice = -1;
            return;
        }

        if (value == DataMatrixFormat.AutoDMRE)
        {
            this.symbolChoice = -2;
            return;
        }

        // Inverse of Format: the enum value minus 2 becomes the symbols row, so a format with
        // value 5 selects row 3.
        this.symbolChoice = ((int)value) - 2;
    }

    /// <summary>
    /// Gets what DataMatrix encoding perform
    /// </summary>
    public DataMatrixEncoding EncodingMode()
    {
        return this._encoding;
    }

    /// <summary>
    /// Sets what DataMatrix encoding perform
    /// </summary>
    public void SetEncoding(DataMatrixEncoding value)
    {
        this._encoding = value;
    }

    /// <summary>
    /// Gets flag indicating whether "~" escape sequences are processed.
    /// </summary>
    public bool UseEscapeSequences()
    {
        return this._EnableExtendedEncoding;
    }

    /// <summary>
    /// Sets flag indicating whether "~" escape sequences are processed.
    /// </summary>
    public void SetProcessTilde(bool value)
    {
        this._EnableExtendedEncoding = value;
    }

    /// <summary>
    /// Gets the position of this symbol in a structured symbol series.
    /// </summary>
    public int StructuredIndex()
    {
        return this.structuredIndex;
    }

    /// <summary>
    /// Sets the position of this symbol in a structured symbol series.
    /// </summary>
    public void SetColumns(int value)
    {
        // Stores the value as structuredIndex, the 1-based series position written into the
        // structured-append header.
        this.structuredIndex = value;
    }

    /// <summary>
    /// Gets total number of structured symbols used to store this message.
    /// </summary>
    public int StructuredCount()
    {
        return this.structuredCount;
    }

    /// <summary>
    /// Sets total number of structured symbols used to store this message.
    /// </summary>
    public void SetRows(int value)
    {
        // Stores the value as structuredCount; values above 1 switch on the structured-append
        // header and make the ~3, ~5 and ~6 escapes throw.
        this.structuredCount = value;
    }

    /// <summary>
    /// Gets the file identification of a structured symbol series.
    /// </summary>
    public string FileId()
    {
        return this.fileId;
    }

    /// <summary>
    /// Sets the file identification of a structured symbol series.
    /// </summary>
    public void SetRegion(string value)
    {
        // Stores the value as fileId unchanged; DataMatrixEncodeData left-pads it to six digits
        // and checks its ranges.
        this.fileId = value;
    }

    /// <summary>
    /// Gets the name of the encoding used to convert the value to bytes.
    /// </summary>
    public string EncodingName()
    {
        return this._strEncoding;
    }

    /// <summary>
    /// Sets the name or code page of the encoding used to convert the value to bytes.
    /// </summary>
    public void SetMacroExtension(string value)
    {
        // The raw value is kept even when it resolves to no encoding, so EncodingName can differ
        // from the encoding actually used.
        this._strEncoding = value;

        // Lookup order is an encoding name first, then a numeric code page, and ISO-8859-1 if both
        // throw.
        try
        {
            this._Encoding = Encoding.GetEncoding(value);
        }
        catch
        {
            try
            {
                this._Encoding = Encoding.GetEncoding(int.Parse(value));
            }
            catch
            {
                this._Encoding = Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }

    #endregion

    /// <summary>
    /// Order matters: the text is checked, base.Initialize runs, and only then does RenderModules
    /// encode and draw.
    /// </summary>
    internal override void Initialize()
    {
        //check minimum requirements for drawing
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // Text that fails the pattern stops here, before any encoding state is touched.
        if (!IsMatchPattern(GetText(), asciiPattern))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.Initialize();

        RenderModules();
    }

    /// <summary>
    /// DataMatrix is drawn here
    /// </summary>
    protected virtual void RenderModules()
    {
        // Encoding fills modules, ModuleRows and ModuleCols, which both drawing loops below read.
        DataMatrixEncodeData();

        double x = 0d;
        double y = currentY;
        int row, col;

        // With no trailing gap, each dark module becomes one square of side moduleSize at its grid
        // position. For example, module (2, 3) with size 0.02 starts at x 0.06 and y currentY plus
        // 0.04.
        if (GetTrailingGap() == 0d)
        {
            //Go through the grid
            for (row = 0; row < ModuleRows; row++)
            {
                for (col = 0; col < ModuleCols; col++)
                {
                    if (modules[row, col] != 0)
                    {
                        AddBar(x + moduleSize * col, y + moduleSize * row, moduleSize);

                        lastX = x + moduleSize * col;
                    }
                }

                currentY += moduleSize;
            }
            return;
        }

        // With a gap, the symbol shifts by gap in y, and box edges facing a light neighbour above
        // or to the right are moved by gap while dark neighbours keep the boxes touching. With
        // moduleSize 0.02, gap -0.002 and currentY 0, an isolated dark module at (0, 0) gets y
        // -0.002 and top -0.002, giving a box at (0, 0) with side 0.018.
        double gap = GetTrailingGap();
        y += gap;

        int above = 0;
        int right = 0;
        int aboveRight = 0;

        for (row = 0; row < ModuleRows; row++)
        {
            for (col = 0; col < ModuleCols; col++)
            {
                if (modules[row, col] != 0)
                {
                    // Neighbours outside the grid count as light, so top-row and last-column
                    // modules take the light-neighbour cases.
                    above = row > 0 ? modules[row - 1, col] : 0;
                    right = col < ModuleCols - 1 ? modules[row, col + 1] : 0;
                    aboveRight = (row > 0 && col < ModuleCols - 1) ? modules[row - 1, col + 1] : 0;

                    double left = x + moduleSize * col;
                    double top = y + moduleSize * row;

                    // The four cases cover light above with light right, light above only, light
                    // right only, and both dark; each extends only the sides that face light.
                    if (above == 0 && right == 0)
                        bars.GetElements().Add(new BoundingBox(left, top - gap, moduleSize + gap, moduleSize + gap));
                    else if (above == 0 && right != 0)
                        bars.GetElements().Add(new BoundingBox(left, top - gap, moduleSize, moduleSize + gap));
                    else if (above != 0 && right == 0)
                        bars.GetElements().Add(new BoundingBox(left, top, moduleSize + gap, moduleSize));
                    else if (aboveRight == 0)
                    {
                        // When above and right are dark but above-right is light, a strip of width
                        // |gap| is added beside the box to fill the corner between the three
                        // modules.
                        bars.GetElements().Add(new BoundingBox(left, top, moduleSize + gap, moduleSize));
                        bars.GetElements().Add(new BoundingBox(left + moduleSize + gap, top - gap, Math.Abs(gap), moduleSize + gap));
                    }
                    else
                        bars.GetElements().Add(new BoundingBox(left, top, moduleSize, moduleSize));

                    lastX = left;
                }
            }

            currentY += moduleSize;
        }
    }

    /// <summary>
    /// Converts the text into inputData with one int per byte, expanding escapes only when
    /// _EnableExtendedEncoding is set. A '~' that is last, or not followed by a known code, is
    /// encoded as itself, and the next character is read normally.
    /// </summary>
    private void DataMatrixEncodeData(string strValue)
    {
        if (string.IsNullOrEmpty(strValue))
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        List<int> data = new List<int>();
        for (int i = 0, l = strValue.Length; i < l; i++)
        {
            if (this._EnableExtendedEncoding && strValue[i] == '~')
            {
                //process only if not last char
                if (i + 1 < l)
                {
                    // "~1" becomes 1001, which later stages read as FNC1.
                    if (strValue[i + 1] == '1')     //FNC1 char
                    {
                        data.Add(1001);
                        i++;
                        continue;
                    }

                    // Three decimal digits form one byte, so "~d065" adds 65. A value above 255
                    // makes byte.Parse throw, and that exception, like a missing digit, ends at
                    // exception 14002.
                    if (strValue[i + 1] == 'd')  //Decimal char
                    {
                        //check if not last and next 3 are numbers then add byte of them
                        if ((i + 4 < l) && (IsNumber(strValue[i + 2]) && IsNumber(strValue[i + 3]) && IsNumber(strValue[i + 4])))
                        {
                            try
                            {
                                data.Add(byte.Parse(strValue.Substring(i + 2, 3)));
                                i += 4;
                                continue;
                            }
                            catch { }
                        }

                        throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);

                    }

                    // Two hex digits form one byte, so "~h41" adds 65; invalid hex digits or too
                    // few characters end at exception 14003.
                    if (strValue[i + 1] == 'h')  //Hexa char
                    {
                        //check if not last and next 2 char are HEX then add byte of them
                        if (i + 3 < l)
                        {
                            try
                            {
                                int highByte = System.Convert.ToInt32(strValue.Substring(i + 2, 2), 16);

                                if (highByte > 255)
                                    throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);

                                data.Add(highByte);
                                i += 3;
                                continue;
                            }
                            catch { }
                        }

                        throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                    }

                    // The escape must be the first data value, and the symbol must not belong to a
                    // structured series (structuredCount at most 1, which includes the default
                    // -1).
                    if (strValue[i + 1] == '3')    //Reader programming
                    {
                        //check if this is the first char in data and not in a structured series
                        if (data.Count == 0 && this.structuredCount <= 1)
                        {
                            data.Add(234);
                            i++;
                            continue;
                        }
                        else throw new BarcodeException(14004, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14004]);
                    }

                    // ~5 gives 236 and ~6 gives 237, under the same first-value and no-series rule
                    // as ~3.
                    if (strValue[i + 1] == '5' || strValue[i + 1] == '6')    //Macro 05 or 06
                    {
                        //check if this is the first char in data and not in a structured series
                        if (data.Count == 0 && this.structuredCount <= 1)
                        {
                            data.Add(strValue[i + 1] == '5' ? 236 : 237);
                            i++;
                            continue;
                        }
                        else throw new BarcodeException(14005, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14005]);
                    }

                    // "~~" adds a single literal '~', value 126.
                    if (strValue[i + 1] == '~')         //~ char
                    {
                        data.Add((byte)strValue[i + 1]);
                        i++;
                        continue;
                    }

                    // Six digits after "~7" add 1002 and record the number in
                    // positionToCharCodeMap under its inputData index, so "~7000003" stores 3.
                    // DataMatrixCreateCodeWords expands it later; a short or non-digit sequence
                    // throws 14001.
                    if (strValue[i + 1] == '7')     //Encode six-digit ECI
                    {
                        //check if not last and next 6 chars are numbers then handle them
                        if ((i + 7 < l) && (IsNumber(strValue[i + 2]) && IsNumber(strValue[i + 3]) && IsNumber(strValue[i + 4]) && IsNumber(strValue[i + 5]) && IsNumber(strValue[i + 6]) && IsNumber(strValue[i + 7])))
                        {
                            try
                            {
                                long sixDigitEci = long.Parse(strValue.Substring(i + 2, 6));

                                data.Add(1002);

                                this.positionToCharCodeMap.Add(data.Count - 1, sixDigitEci);

                                i += 7;

                                continue;
                            }
                            catch { }
                        }

                        throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                    }

                }

            }
            //normal encoding...
            data.AddRange(UnitConversion.ToIntArray(this._Encoding.GetBytes(strValue.Substring(i, 1))));
        }

        // inputData is replaced on every call, so it always reflects the latest text.
        this.inputData = data.ToArray();
    }

    /// <summary>
    /// Encodes the value, adds error correction and builds the module grid
    /// </summary>
    private void DataMatrixEncodeData()
    {
        // AutoDMRE also allows rectangular sizes, so FindSymbolSizeIndex accepts them in that row
        // range.
        if (this.Format() == DataMatrixFormat.AutoDMRE)
            AllowRectangular = true;

        DataMatrixEncodeData(GetText());

        if (inputData == null)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        //structured append header
        if (structuredCount > 1)
        {
            // The structured-append header is 233, then one codeword with index minus 1 in the
            // high four bits and 17 minus count in the low four, then two file id codewords. Index
            // 2 of 3 gives "0001" + "1110" = 30. The 4-bit fields fit index 1..16 and count 2..16.
            cwList.Add(233);
            string indexBits = ConvertDecToBin(structuredIndex - 1, 4, true);
            string countBits = ConvertDecToBin(17 - structuredCount, 4, true);
            cwList.Add(System.Convert.ToInt32(indexBits + countBits, 2));

            // "5005" pads to "005005", giving 5 and 5; the default "001001" gives 1 and 1.
            string id = fileId.PadLeft(6, '0');
            int fileId1 = int.Parse(id.Substring(0, 3));
            int fileId2 = int.Parse(id.Substring(3, 3));

            if (fileId1 < 1 || fileId1 > 254 || fileId2 < 1 || fileId2 > 254)
                throw new BarcodeException(BarcodeException.DATAMATRIX_INVALID_FILE_ID);

            cwList.Add(fileId1);
            cwList.Add(fileId2);
        }

        string text = GetText();
        // A header codeword is written only when the first value came from the ~5, ~6 or ~3
        // escape; the StartsWith check keeps a literal leading byte 236, 237 or 234 from being
        // read as a header. headerCount++ makes the compaction skip that value.
        if ((inputData[0] == 236 && text.StartsWith("~5")) || (inputData[0] == 237 && text.StartsWith("~6")) || (inputData[0] == 234 && text.StartsWith("~3")))
        {
            if (inputData[0] == 236)
                cwList.Add(236);
            else if (inputData[0] == 237)
                cwList.Add(237);
            else
                cwList.Add(234);

            headerCount++;
        }

        //leading FNC1
        if (inputData.Length > headerCount && inputData[headerCount] == 1001)
        {
            // An FNC1 at the start, or right after a macro header, becomes 232 in the header and
            // is skipped by the compaction.
            cwList.Add(232);
            headerCount++;
        }

        DataMatrixCreateCodeWords();

        if (cwList.Count == 0)
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

        //Select symbol size
        if (this.symbolChoice == -1 || this.symbolChoice == -2)
            symbolChoice = FindSymbolSizeIndex(cwList.Count);
        else if (cwList.Count > symbols[this.symbolChoice, 7])
            symbolChoice = -1;

        // A fixed format that is too small was reset to -1 above, so both a full table and a
        // too-small fixed size end here with DATA_OVERFLOW.
        if (symbolChoice == -1)
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

        //Set the actual id used
        GetCache().Add("DataMatrixFormat", (DataMatrixFormat)(symbolChoice + 2));

        //handle padding
        int dataCW = symbols[symbolChoice, 7];
        // The first pad is 129; later pads are 129 randomized by their 1-based position. With 8
        // data codewords and 5 written, 129 goes at position 6, then Calculate253State(129, 7) =
        // 161 and Calculate253State(129, 8) = 56.
        if (dataCW > cwList.Count)
        {
            cwList.Add(129);

            if (dataCW > cwList.Count)
            {
                for (int i = cwList.Count + 1; i <= dataCW; i++)
                    cwList.Add(Calculate253State(129, i));
            }
        }

        //Error correction (Reed-Solomon)
        int errorCW = symbols[symbolChoice, 8];
        Codewords = new int[dataCW + errorCW];
        // Field polynomial handed to the encoder tables; the check words of every block are
        // computed over it.
        int primitivePolynomial = 301;

        if (errorCW > 0)
        {
            ReedSolomonEncoder encoder = new ReedSolomonEncoder();
            encoder.InitTables(primitivePolynomial);

            // Blocks are interleaved: block b takes codewords b, b + blockCount and so on
            // (cwPosition), and its check words go to error slots b, b + blockCount and so on.
            int blockCount = symbols[symbolChoice, 11];
            int blockDataSize = symbols[symbolChoice, 9];
            int blockErrorSize = symbols[symbolChoice, 10];
            int[] errorWords = new int[errorCW];

            for (int block = 0; block < blockCount; block++)
            {
                // In the 10-block size, blocks 8 and 9 use 155 data codewords instead of the table
                // size, and check-word slots rotate: blocks 0–7 start at slots 2–9, and blocks 8
                // and 9 at slots 0 and 1.
                if (blockCount == 10 && block >= 8)
                    blockDataSize = 155;

                // The buffer holds data followed by check words; ComputeCheckWords gets the data
                // length, and check words are read from index blockData.Length on.
                int[] buffer = new int[blockDataSize + blockErrorSize + 1];
                int[] blockData = cwPosition(block, blockCount);
                Array.Copy(blockData, buffer, blockDataSize);

                encoder.BuildGenerator(blockErrorSize, 1);
                encoder.ComputeCheckWords(ref buffer, blockDataSize);

                int position = blockData.Length;
                int target = block;
                if (blockCount == 10)
                {
                    if (block <= 7)
                        target = block + 2;
                    else
                        target = block - 8;
                }

                for (int k = target; k < errorCW; k += blockCount)
                {
                    errorWords[k] = buffer[position];
                    position++;
                }
            }

            // Final order is all data codewords, then the interleaved check words.
            Array.Copy(cwList.ToArray(), Codewords, cwList.Count);
            Array.Copy(errorWords, 0, Codewords, cwList.Count, errorWords.Length);
        }

        //codeword placement
        mappingRows = symbols[symbolChoice, 5];
        mappingCols = symbols[symbolChoice, 6];
        placement = new int[mappingRows * mappingCols];

        PlaceAlignmentPatterns();
        MapCodewordBits();

        //set the rows an columns
        ModuleRows = symbols[symbolChoice, 0];
        ModuleCols = symbols[symbolChoice, 1];
        modules = new int[ModuleRows, ModuleCols];

        // Region steps include the two pattern modules around each region, so 14-wide regions give
        // a step of 16.
        int regionRowStep = symbols[symbolChoice, 2] + 2;
        int regionColStep = symbols[symbolChoice, 3] + 2;
        int regionCount = symbols[symbolChoice, 4];

        //finder and timing patterns
        for (int row = 0; row < ModuleRows; row++)
        {
            for (int col = 0; col < ModuleCols; col++)
            {
                // Draws the solid left column and bottom row, alternating dark modules on even
                // columns of each region's top row, and right-edge dots on odd rows of the last
                // column.
                if ((col % 2 == 0 && row % regionRowStep == 0) || (col == ModuleCols - 1 && row % 2 != 0) || col == 0)
                    modules[row, col] = 1;

                // With several regions, columns at multiples of the step get solid lines, the row
                // above each inner region top is filled solid, and the column left of each inner
                // boundary gets dots on odd rows.
                if (regionCount > 1)
                {
                    if (col % 2 == 0 && col % regionColStep == 0)
                        modules[row, col] = 1;

                    if (row > 0 && row < ModuleRows - 2 && row % regionRowStep == 0)
                        modules[row - 1, col] = 1;

                    if (col > 0 && col % regionColStep == 0 && row % 2 != 0)
                        modules[row, col - 1] = 1;
                }

                if (row == ModuleRows - 1)
                    modules[row, col] = 1;
            }
        }

        // The steps now equal the data width and height of one region.
        regionRowStep -= 2;
        regionColStep -= 2;

        //data modules
        int moduleRow = 1;
        int moduleCol = 1;
        for (int mapRow = 0; mapRow < mappingRows; mapRow++)
        {
            for (int mapCol = 0; mapCol < mappingCols; mapCol++)
            {
                // Cells 0 and 1 copy straight across; any other cell looks up codewordBits and
                // stays light if its key is absent.
                int cell = placement[mapRow * mappingCols + mapCol];
                if (cell == 0)
                    modules[moduleRow, moduleCol] = 0;
                else if (cell == 1)
                    modules[moduleRow, moduleCol] = 1;
                else if (codewordBits.ContainsKey(cell))
                    modules[moduleRow, moduleCol] = codewordBits[cell] ? 1 : 0;

                if (mapCol > 0 && (mapCol + 1) % regionColStep == 0)
                    moduleCol += 3;
                else
                    moduleCol++;
            }

            moduleCol = 1;

            if (mapRow > 0 && (mapRow + 1) % regionRowStep == 0)
                moduleRow += 3;
            else
                moduleRow++;
        }
    }

    /// <summary>
    /// Returns the first row in the searched range whose data capacity (column 7) holds count and
    /// that is square unless AllowRectangular is set, or -1 if none fits. Auto searches rows 0–29,
    /// AutoDMRE rows 30 onward, and a fixed choice the whole table. For a count of 10 in Auto, that
    /// is the first square row with at least 10 data codewords.
    /// </summary>
    private int FindSymbolSizeIndex(int count)
    {
        int symbolNum = -1;
        int l = symbols.GetLength(0);
        int min = 0;

        if (symbolChoice == -1)
            l = 30;
        else if (symbolChoice == -2)
            min = 30;

        for (; min < l; min++)
        {
            if (symbols[min, 7] >= count && (this.AllowRectangular || (symbols[min, 0] == symbols[min, 1])))
            {
                symbolNum = min;
                break;
            }
        }

        return symbolNum;
    }

    #region DataMatrix Encodation Algorythm

    /// <summary>
    /// Walks inputData from headerCount and appends codewords to cwList in the current encMode.
    /// With Auto, CalculateEncoding picks the next mode at each boundary; a fixed mode latches once
    /// and never leaves. base256Flags runs parallel to cwList with one flag per codeword, starting
    /// with false for header codewords, so Base256 runs can get length fields and randomizing
    /// afterwards.
    /// </summary>
    private void DataMatrixCreateCodeWords()
    {
        int length = inputData.Length;
        // At most 2 values stay pending after a group and one character adds at most 4 (upper
        // shift), so 8 slots are enough.
        int[] c40Values = new int[8];
        int[] textValues = new int[8];
        int[] x12Values = new int[8];
        int[] edifactValues = new int[8];
        List<bool> base256Flags = new List<bool>(new bool[cwList.Count]);
        int i = headerCount;
        int c40Count = 0;
        int textCount = 0;
        int x12Count = 0;
        int edifactCount = 0;
        bool usesBase256 = false;
        int nextMode;

        //ECI requires ASCII encodation
        if (positionToCharCodeMap.Count > 0)
            _encoding = DataMatrixEncoding.Ascii;

        // The latch codewords are 230 for C40, 239 Text, 231 Base256, 238 X12 and 240 EDIFACT;
        // ASCII needs no latch.
        switch (this._encoding)
        {
            case DataMatrixEncoding.C40:
                encMode = 2;
                cwList.Add(230);
                base256Flags.Add(false);
                break;
            case DataMatrixEncoding.Text:
                encMode = 3;
                cwList.Add(239);
                base256Flags.Add(false);
                break;
            case DataMatrixEncoding.Base256:
                encMode = 4;
                cwList.Add(231);
                base256Flags.Add(false);
                break;
            case DataMatrixEncoding.AnsiX12:
                encMode = 5;
                cwList.Add(238);
                base256Flags.Add(false);
                break;
            case DataMatrixEncoding.EDIFACT:
                encMode = 6;
                cwList.Add(240);
                base256Flags.Add(false);
                break;
            default:
                encMode = 1;
                break;
        }

        // nextMode -1 means the mode never changes after the initial latch.
        if (_encoding == DataMatrixEncoding.Auto)
            nextMode = 1;
        else
            nextMode = -1;

        // The mode blocks are sequential ifs, so a latch in one block lets the new mode's block
        // consume input in the same pass. Unlatches consume nothing and send the next pass to
        // ASCII.
        while (i < length)
        {
            //ASCII
            if (encMode == 1)
            {
                // The ECI number expands through Get6DigitsEci, with one false flag for each
                // codeword added.
                if (inputData[i] == 1002)
                {
                    //six-digit ECI
                    int[] eciVal = Get6DigitsEci(positionToCharCodeMap[i]);
                    cwList.AddRange(eciVal);
                    i++;
                    for (int eciIdx = 0; eciIdx < eciVal.Length; eciIdx++)
                        base256Flags.Add(false);
                }
                else if (IsNumber((byte)inputData[i]) && i + 1 < length && IsNumber((byte)inputData[i + 1]))
                {
                    //pair of digits
                    cwList.Add(130 + (((inputData[i] - 48) * 10) + (inputData[i + 1] - 48)));
                    // The pair was packed as 130 plus its two-digit value, so "12" gives 142, and
                    // both digits are consumed.
                    i += 2;
                    base256Flags.Add(false);
                }
                else
                {
                    // The look-ahead runs only where no digit pair applies.
                    if (this._encoding == DataMatrixEncoding.Auto)
                        nextMode = CalculateEncoding(i);

                    if (nextMode > -1 && nextMode != 1)
                    {
                        switch (nextMode)
                        {
                            case 2:                     //C40 cw
                                cwList.Add(230);
                                base256Flags.Add(false);
                                break;
                            case 3:                     //Text cw
                                cwList.Add(239);
                                base256Flags.Add(false);
                                break;
                            case 4:                     //Base256 cw
                                cwList.Add(231);
                                base256Flags.Add(false);
                                break;
                            case 5:                     //X12
                                cwList.Add(238);
                                base256Flags.Add(false);
                                break;
                            case 6:                     //EDIFACT
                                cwList.Add(240);
                                base256Flags.Add(false);
                                break;
                        }

                        encMode = nextMode;
                    }
                    else
                    {
                        // FNC1 becomes 232. Bytes above 127 become upper shift 235 plus value
                        // minus 127, so 200 gives 235, 73. Other values become value plus 1, so
                        // 'A' (65) gives 66.
                        if (inputData[i] == 1001)
                        { //FNC1
                            cwList.Add(232);
                            base256Flags.Add(false);
                        }
                        else if (inputData[i] > 127)
                        { //Extended ASCII
                            cwList.Add(235);
                            cwList.Add(inputData[i] - 128 + 1);
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                        }
                        else
                        {
                            cwList.Add(inputData[i] + 1);
                            base256Flags.Add(false);
                        }

                        i++;
                    }
                }
            }

            //C40
            if (encMode == 2)
            {
                // The look-ahead runs only when no values are pending, so a mode switch happens
                // only on a triplet boundary.
                if (c40Count == 0 && this._encoding == DataMatrixEncoding.Auto)
                    nextMode = CalculateEncoding(i);

                if (nextMode > -1 && nextMode != 2)
                {
                    //unlatch
                    cwList.Add(254);
                    // After 254 the stream is back in ASCII; nothing is consumed, so the same
                    // character is encoded by the ASCII block on the next pass.
                    nextMode = 1;
                    encMode = nextMode;
                    base256Flags.Add(false);
                }
                else
                {
                    // PackC40Char returns null above 127, so shift 2 (value 1) and upper shift
                    // (30) are queued, followed by the value minus 128. For 200 that queues 1, 30
                    // and the C40 value of 72, which is 21.
                    int[] C40Results = PackC40Char(inputData[i]);
                    if (C40Results == null)
                    {
                        //upper shift
                        c40Values[c40Count++] = 1;
                        c40Values[c40Count++] = 30;
                        C40Results = PackC40Char(inputData[i] - 128);
                        c40Values[c40Count++] = C40Results[0];
                    }
                    else
                        c40Values[c40Count++] = C40Results[0];

                    if (C40Results.Length > 1)
                        c40Values[c40Count++] = C40Results[1];

                    // Each full triple becomes two codewords through AddTriplet, and leftovers
                    // move to the front.
                    while (c40Count >= 3)
                    {
                        AddTriplet(c40Values, base256Flags);
                        c40Count -= 3;
                    }

                    i++;
                }
            }

            //Text
            if (encMode == 3)
            {
                if (textCount == 0 && this._encoding == DataMatrixEncoding.Auto)
                    nextMode = CalculateEncoding(i);

                // An ECI value forces an unlatch so that the ASCII block can expand it.
                if (inputData[i] == 1002)
                    nextMode = 1;

                if (nextMode > -1 && nextMode != 3)
                {
                    //unlatch
                    cwList.Add(254);
                    nextMode = 1;
                    encMode = nextMode;
                    base256Flags.Add(false);
                }
                else
                {
                    // Text packs the same way as C40, with lowercase and uppercase letters swapped
                    // between the basic and shift sets.
                    int[] TextResults = PackTextChar(inputData[i]);
                    if (TextResults == null)
                    {
                        //upper shift
                        textValues[textCount++] = 1;
                        textValues[textCount++] = 30;
                        TextResults = PackTextChar(inputData[i] - 128);
                        textValues[textCount++] = TextResults[0];
                    }
                    else
                        textValues[textCount++] = TextResults[0];

                    if (TextResults.Length > 1)
                        textValues[textCount++] = TextResults[1];

                    while (textCount >= 3)
                    {
                        AddTriplet(textValues, base256Flags);
                        textCount -= 3;
                    }

                    i++;
                }
            }

            //X12
            if (encMode == 5)
            {
                // X12 values are CR 0, '*' 1, '>' 2, space 3, digits 4–13 and uppercase letters
                // 14–39.
                int x12Value = 0;

                if (x12Count == 0 && this._encoding == DataMatrixEncoding.Auto)
                    nextMode = CalculateEncoding(i);

                if (nextMode > -1 && nextMode != 5)
                {
                    //unlatch
                    cwList.Add(254);
                    nextMode = 1;
                    encMode = nextMode;
                    base256Flags.Add(false);
                }
                else
                {
                    int charVal = inputData[i];

                    if (charVal == 13)
                        x12Value = 0;
                    else if (charVal == 42)
                        x12Value = 1;
                    else if (charVal == 62)
                        x12Value = 2;
                    else if (charVal == 32)
                        x12Value = 3;
                    else if (charVal >= 48 && charVal <= 57)
                        x12Value = charVal - 48 + 4;
                    else if (charVal >= 65 && charVal <= 90)
                        x12Value = charVal - 65 + 14;

                    x12Values[x12Count++] = x12Value;

                    // Each character adds exactly one X12 value, so at most one triple is ready at
                    // a time.
                    if (x12Count >= 3)
                    {
                        AddTriplet(x12Values, base256Flags);
                        x12Count -= 3;
                    }

                    i++;
                }
            }

            //EDIFACT
            if (encMode == 6)
            {
                int edifactValue = 0;

                // The look-ahead runs only with three values pending, so the unlatch value 31
                // becomes the fourth of a group and is flushed at once.
                if (edifactCount == 3 && this._encoding == DataMatrixEncoding.Auto)
                    nextMode = CalculateEncoding(i);

                if (nextMode > -1 && nextMode != 6)
                {
                    //unlatch value
                    edifactValues[edifactCount++] = 31;
                    nextMode = 1;
                    encMode = nextMode;
                }
                else
                {
                    // Values 64–94 map to 0–30 and 32–63 keep their value, giving 6-bit values:
                    // 'A' (65) becomes 1 and '1' (49) stays 49.
                    if (inputData[i] >= 64 && inputData[i] <= 94)
                        edifactValue = inputData[i] - 64;
                    else if (inputData[i] >= 32 && inputData[i] <= 63)
                        edifactValue = inputData[i];

                    edifactValues[edifactCount++] = edifactValue;
                    i++;
                }

                if (edifactCount >= 4)
                {
                    AddQuadruplet(edifactValues, base256Flags);
                    edifactCount -= 4;
                }
            }

            //Base256
            if (encMode == 4)
            {
                // Auto stays in Base256 while the look-ahead returns 4, and a fixed Base256 never
                // leaves. Leaving writes no unlatch, because the run length inserted later marks
                // where the run ends.
                if (this._encoding == DataMatrixEncoding.Auto)
                    nextMode = CalculateEncoding(i);

                if ((nextMode > -1 && nextMode == 4) || this._encoding == DataMatrixEncoding.Base256)
                {
                    usesBase256 = true;
                    cwList.Add(inputData[i]);
                    i++;
                    base256Flags.Add(true);
                }
                else
                {
                    nextMode = 1;
                    encMode = nextMode;
                }
            }

            // Encoding stops with DATA_OVERFLOW as soon as more than 1558 codewords have been
            // produced.
            if (base256Flags.Count > 1558)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }

        // A run starts at a flagged codeword that is first or follows an unflagged one. A length
        // below 250 takes one codeword; longer runs take runLength / 250 + 249 and runLength %
        // 250, so 300 gives 250, 50. Inserted codewords are flagged true, so the loop never sees
        // them as a new start and they are randomized too.
        if (usesBase256)
        {
            //insert the length field of every Base256 run
            int total = base256Flags.Count;
            for (int count = 0; count < total; count++)
            {
                if (base256Flags[count] && (count == 0 || !base256Flags[count - 1]))
                {
                    int runLength = 0;
                    while (runLength + count < total && base256Flags[runLength + count])
                        runLength++;

                    if (runLength <= 249)
                    {
                        cwList.Insert(count, runLength);
                        base256Flags.Insert(count, true);
                        total++;
                    }
                    else
                    {
                        cwList.Insert(count, runLength / 250 + 249);
                        cwList.Insert(count + 1, runLength % 250);
                        base256Flags.Insert(count, true);
                        base256Flags.Insert(count + 1, true);
                        total += 2;
                    }
                }
            }

            //255-state randomizing
            for (int count = 0; count < total; count++)
            {
                // Each flagged codeword, length fields included, is randomized by its 1-based
                // position in cwList, counting the header and latch codewords before it.
                if (base256Flags[count])
                    cwList[count] = Calculate255State(cwList[count], count + 1);
            }
        }

        //finish pending values of the last mode
        int remaining = -1;
        // remaining is the number of values still pending in the final mode.
        if (encMode == 2)
            remaining = c40Count;
        else if (encMode == 3)
            remaining = textCount;
        else if (encMode == 5)
            remaining = x12Count;
        else if (encMode == 6)
            remaining = edifactCount;

        if (encMode == 2 || encMode == 3 || encMode == 5 || encMode == 6)
        {
            // Capacity comes from the fixed size if the data still fits; otherwise from the
            // smallest fitting size, rechecked with the pending values added.
            int sizeIndex = symbolChoice;
            if (sizeIndex == -1 || sizeIndex == -2 || cwList.Count > symbols[sizeIndex, 7])
            {
                sizeIndex = FindSymbolSizeIndex(cwList.Count);
                if (sizeIndex > -1 && remaining >= 1)
                    sizeIndex = FindSymbolSizeIndex(cwList.Count + remaining);
            }

            if (sizeIndex == -1)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

            int capacity = symbols[sizeIndex, 7];
            int free = capacity - cwList.Count;

            if (encMode == 2 || encMode == 3)
            {
                // An exactly full symbol with nothing pending needs no unlatch, so encoding ends
                // here.
                if (capacity - cwList.Count == 0 && remaining == 0)
                    return;

                // With two values pending, the third is padded with 0: packed = 1600·v0 + 40·v1 +
                // 1. For 'A', 'B' in C40 (14, 15) that is 23001, giving 89 and 217. An unlatch
                // follows only if room remains.
                if (capacity - cwList.Count >= 2 && remaining == 2)
                {
                    int packed = 1600 * c40Values[0] + 40 * c40Values[1] + 1;
                    if (encMode == 3)
                        packed = 1600 * textValues[0] + 40 * textValues[1] + 1;

                    cwList.Add(packed / 256);
                    cwList.Add(packed % 256);

                    if (capacity - cwList.Count > 0)
                        cwList.Add(254);
                }
                else if (capacity - cwList.Count >= 2 && remaining == 1)
                {
                    // With one value pending, the stream unlatches and writes the last input byte
                    // in ASCII (value plus 1); when exactly one codeword is free, the unlatch is
                    // left out.
                    cwList.Add(254);
                    cwList.Add(inputData[length - 1] + 1);
                }
                else if (capacity - cwList.Count == 1 && remaining == 1)
                {
                    cwList.Add(inputData[length - 1] + 1);
                }
                else
                {
                    // Every other case simply unlatches.
                    cwList.Add(254);
                }
            }
            else if (encMode == 5)
            {
                // Pending X12 values are written as ASCII codes of the last one or two input
                // bytes, with an unlatch only when there is more room than values.
                if (free == remaining)
                {
                    if (remaining == 1)
                        cwList.Add((byte)(inputData[length - 1] + 1));

                    if (remaining == 2)
                    {
                        cwList.Add((byte)(inputData[length - 2] + 1));
                        cwList.Add((byte)(inputData[length - 1] + 1));
                    }
                }

                if (free > remaining)
                {
                    cwList.Add(254);

                    if (remaining == 1)
                        cwList.Add((byte)(inputData[length - 1] + 1));

                    if (remaining == 2)
                    {
                        cwList.Add((byte)(inputData[length - 2] + 1));
                        cwList.Add((byte)(inputData[length - 1] + 1));
                    }
                }
            }
            else
            {
                // With two or fewer free codewords, pending values are written as ASCII bytes;
                // otherwise they are packed with unlatch 31. Nothing pending gives 124 (31 << 2),
                // three pending give the same codewords as AddQuadruplet with 31 as fourth value,
                // and two pending give v0, v1, then 7 and 192 holding 31's bits.
                if (free <= 2)
                {
                    if (remaining == 1)
                        cwList.Add((byte)(inputData[length - 1] + 1));

                    if (remaining == 2)
                    {
                        cwList.Add((byte)(inputData[length - 2] + 1));
                        cwList.Add((byte)(inputData[length - 1] + 1));
                    }
                }
                else
                {
                    if (remaining == 0)
                        cwList.Add(124);

                    if (remaining == 1)
                    {
                        cwList.Add((byte)((edifactValues[0] << 2) + 1));
                        cwList.Add(240);
                    }

                    if (remaining == 2)
                    {
                        cwList.Add((byte)((edifactValues[0] << 2) + ((edifactValues[1] & 48) >> 4)));
                        cwList.Add((byte)(((edifactValues[1] & 15) << 4) + 7));
                        cwList.Add(192);
                    }

                    if (remaining == 3)
                    {
                        cwList.Add((byte)((edifactValues[0] << 2) + ((edifactValues[1] & 48) >> 4)));
                        cwList.Add((byte)(((edifactValues[1] & 15) << 4) + ((edifactValues[2] & 60) >> 2)));
                        cwList.Add((byte)(((edifactValues[2] & 3) << 6) + 31));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Packs three C40/Text/X12 values into two codewords and shifts the pending values
    /// </summary>
    private void AddTriplet(int[] values, List<bool> base256Flags)
    {
        // Three values become one 16-bit number split into two codewords; 'A', 'B', 'C' in C40
        // (14, 15, 16) give 23017, which becomes 89 and 233.
        int packed = 1600 * values[0] + 40 * values[1] + values[2] + 1;
        cwList.Add(packed / 256);
        cwList.Add(packed % 256);
        base256Flags.Add(false);
        base256Flags.Add(false);
        ShiftValues(values, 3);
    }

    /// <summary>
    /// Packs four EDIFACT values into three codewords and shifts the pending values
    /// </summary>
    private void AddQuadruplet(int[] values, List<bool> base256Flags)
    {
        // Four 6-bit values become three bytes, most significant bits first, so values 1, 2, 3, 4
        // give 4, 32 and 196.
        cwList.Add((byte)((values[0] << 2) + ((values[1] & 48) >> 4)));
        cwList.Add((byte)(((values[1] & 15) << 4) + ((values[2] & 60) >> 2)));
        cwList.Add((byte)(((values[2] & 3) << 6) + values[3]));
        base256Flags.Add(false);
        base256Flags.Add(false);
        base256Flags.Add(false);
        ShiftValues(values, 4);
    }

    /// <summary>
    /// Moves the values after the consumed group to the front and zero-fills the tail; shifting by
    /// 3 turns [a, b, c, d, …] into [d, …, 0, 0, 0].
    /// </summary>
    private void ShiftValues(int[] values, int count)
    {
        for (int k = 0; k < values.Length; k++)
            values[k] = (k + count < values.Length) ? values[k + count] : 0;
    }

    #region Heler functions

    private int Calculate253State(int randCW, int cwPosition)
    {
        // Adds a position-based number and wraps above 254; value 129 at position 7 gets 32 added,
        // giving 161.
        int pseudorandomNumber = ((149 * cwPosition) % 253) + 1;
        int tempVar = randCW + pseudorandomNumber;
        return (tempVar <= 254) ? tempVar : (tempVar - 254);

    }

    private int Calculate255State(int randCW, int cwPosition)
    {
        // Same scheme with mod 255 and wrap above 255; value 200 at position 1 gets 150 added, and
        // 350 wraps to 94.
        int pseudorandomNumber = ((149 * cwPosition) % 255) + 1;
        int tempVar = randCW + pseudorandomNumber;

        return (tempVar <= 255) ? tempVar : (tempVar - 256);
    }

    private bool IsNumber(string val)
    {
        if (val == null || val.Length == 0)
            return false;

        return IsNumber(val[0]);
    }

    private bool IsNumber(char val)
    {
        return IsNumber((byte)val);
    }

    /// <summary>
    /// The byte cast keeps only the low 8 bits, so 1001 becomes 233 and 1002 becomes 234, and
    /// neither sentinel ever counts as a digit.
    /// </summary>
    private bool IsNumber(byte val)
    {
        return (val >= 48 && val <= 57);
    }

    /// <summary>
    /// The X12 set, also used as C40's cheap set in HasX12Terminator: CR, space, '*', '&gt;',
    /// digits and uppercase letters.
    /// </summary>
    private bool IsSpecialC40Char(int val)
    {
        return (val == 13 || val == 32 || val == 42 || val == 62 || (val >= 48 && val <= 57) || (val >= 65 && val <= 90));
    }

    /// <summary>
    /// (5, 4, true) gives "0101"; PadLeft never truncates, so values needing more bits return
    /// longer strings.
    /// </summary>
    private string ConvertDecToBin(int decVal, int fixedBits, bool pad)
    {
        if (!pad)
            return System.Convert.ToString(decVal, 2);

        return System.Convert.ToString(decVal, 2).PadLeft(fixedBits, '0');
    }

    /// <summary>
    /// ECI numbers 0–126 take one codeword (value plus 1), 127–16382 take two, and larger ones
    /// three, each after 241. Value 3 gives 241, 4, and value 1000 gives 241, 131, 112.
    /// </summary>
    private int[] Get6DigitsEci(long numSix)
    {

        if (numSix >= 0L && numSix <= 126L)
        {
            return new int[]{
                            241,
                            (int)numSix + 1
                        };

        }
        if (numSix >= 127L && numSix <= 16382L)
        {
            return new int[]{
                            241,
                            ((int)numSix - 127) / 254 + 128,
                            ((int)numSix - 127) % 254 + 1
                        };

        }

        return new int[]{
                        241,
                        ((int)numSix - 16383) / 64516 + 192,
                        ((int)numSix - 16383) / 254 % 254 + 1,
                        ((int)numSix - 16383) % 254 + 1
                    };

    }

    /// <summary>
    /// Coordinates that fall off the grid wrap around. A negative row moves to the bottom with the
    /// column shifted by 4 minus (rows + 4) mod 8, and a negative column moves to the right with
    /// the row shifted the same way by columns. With 10 mapping rows, row -1 becomes 9 and the
    /// column shifts by -2.
    /// </summary>
    private void PlaceUtahCharacter(int row, int col, int symNum, int mapModValue)
    {
        if (row < 0)
        {
            row += mappingRows;
            col += 4 - ((mappingRows + 4) % 8);
        }

        if (col < 0)
        {
            col += mappingCols;
            row += 4 - ((mappingCols + 4) % 8);
        }

        if (row >= mappingRows)
            row -= mappingRows;

        placement[row * mappingCols + col] = 10 * symNum + mapModValue;

    }

    /// <summary>
    /// Places the eight bits around (row, col): bits 1–2 two rows up, bits 3–5 one row up, and bits
    /// 6–8 on the row itself, so bit 8 lands at (row, col).
    /// </summary>
    private void PlaceUtah(int row, int col, int symNum)
    {
        PlaceUtahCharacter(row - 2, col - 2, symNum, 1);
        PlaceUtahCharacter(row - 2, col - 1, symNum, 2);
        PlaceUtahCharacter(row - 1, col - 2, symNum, 3);
        PlaceUtahCharacter(row - 1, col - 1, symNum, 4);
        PlaceUtahCharacter(row - 1, col, symNum, 5);
        PlaceUtahCharacter(row, col - 2, symNum, 6);
        PlaceUtahCharacter(row, col - 1, symNum, 7);
        PlaceUtahCharacter(row, col, symNum, 8);
    }

    /// <summary>
    /// The PlaceCor shapes put a codeword into corners where the normal shape would wrap badly;
    /// PlaceAlignmentPatterns chooses one of them from the mapping size.
    /// </summary>
    private void PlaceCor1(int symNum)
    {
        PlaceUtahCharacter(mappingRows - 1, 0, symNum, 1);
        PlaceUtahCharacter(mappingRows - 1, 1, symNum, 2);
        PlaceUtahCharacter(mappingRows - 1, 2, symNum, 3);
        PlaceUtahCharacter(0, mappingCols - 2, symNum, 4);
        PlaceUtahCharacter(0, mappingCols - 1, symNum, 5);
        PlaceUtahCharacter(1, mappingCols - 1, symNum, 6);
        PlaceUtahCharacter(2, mappingCols - 1, symNum, 7);
        PlaceUtahCharacter(3, mappingCols - 1, symNum, 8);
    }

    private void PlaceCor2(int symNum)
    {
        PlaceUtahCharacter(mappingRows - 3, 0, symNum, 1);
        PlaceUtahCharacter(mappingRows - 2, 0, symNum, 2);
        PlaceUtahCharacter(mappingRows - 1, 0, symNum, 3);
        PlaceUtahCharacter(0, mappingCols - 4, symNum, 4);
        PlaceUtahCharacter(0, mappingCols - 3, symNum, 5);
        PlaceUtahCharacter(0, mappingCols - 2, symNum, 6);
        PlaceUtahCharacter(0, mappingCols - 1, symNum, 7);
        PlaceUtahCharacter(1, mappingCols - 1, symNum, 8);
    }


    private void PlaceCor3(int symNum)
    {
        PlaceUtahCharacter(mappingRows - 3, 0, symNum, 1);
        PlaceUtahCharacter(mappingRows - 2, 0, symNum, 2);
        PlaceUtahCharacter(mappingRows - 1, 0, symNum, 3);
        PlaceUtahCharacter(0, mappingCols - 2, symNum, 4);
        PlaceUtahCharacter(0, mappingCols - 1, symNum, 5);
        PlaceUtahCharacter(1, mappingCols - 1, symNum, 6);
        PlaceUtahCharacter(2, mappingCols - 1, symNum, 7);
        PlaceUtahCharacter(3, mappingCols - 1, symNum, 8);
    }

    private void PlaceCor4(int symNum)
    {
        PlaceUtahCharacter(mappingRows - 1, 0, symNum, 1);
        PlaceUtahCharacter(mappingRows - 1, mappingCols - 1, symNum, 2);
        PlaceUtahCharacter(0, mappingCols - 3, symNum, 3);
        PlaceUtahCharacter(0, mappingCols - 2, symNum, 4);
        PlaceUtahCharacter(0, mappingCols - 1, symNum, 5);
        PlaceUtahCharacter(1, mappingCols - 3, symNum, 6);
        PlaceUtahCharacter(1, mappingCols - 2, symNum, 7);
        PlaceUtahCharacter(1, mappingCols - 1, symNum, 8);
    }

    /// <summary>
    /// Numbers codewords 1, 2 and so on as diagonal sweeps reach them. Starting at (4, 0), it
    /// alternates up-right and down-left, placing a shape at each in-range unassigned cell and a
    /// corner shape at fixed positions, until row and column are both past the grid. If the
    /// lower-right cell is still empty, it and the cell at (rows - 2, cols - 2) become fixed dark
    /// cells.
    /// </summary>
    private void PlaceAlignmentPatterns()
    {
        int row, col, symNum = 1;

        row = 4;
        col = 0;

        do
        {
            if (row == mappingRows && col == 0)
            {
                PlaceCor1(symNum++);
            }
            // Corner 2 and corner 3 never both fire, because a column count with mod 8 equal to 4
            // is divisible by 4.
            if (row == mappingRows - 2 && col == 0 && mappingCols % 4 != 0)
            {
                PlaceCor2(symNum++);
            }
            if (row == mappingRows - 2 && col == 0 && mappingCols % 8 == 4)
            {
                PlaceCor3(symNum++);
            }
            if (row == mappingRows + 4 && col == 2 && mappingCols % 8 == 0)
            {
                PlaceCor4(symNum++);
            }

            //sweep upward
            do
            {
                if (row < mappingRows && col >= 0 && placement[row * mappingCols + col] == 0)
                    PlaceUtah(row, col, symNum++);
                row -= 2;
                col += 2;
            } while (row >= 0 && col < mappingCols);

            // Steps from the end of an upward sweep to the start of the next downward one.
            row++;
            col += 3;

            //sweep downward
            do
            {
                if (row >= 0 && col < mappingCols && placement[row * mappingCols + col] == 0)
                    PlaceUtah(row, col, symNum++);
                row += 2;
                col -= 2;
            } while (row < mappingRows && col >= 0);

            // Steps from the end of a downward sweep to the start of the next upward one.
            row += 3;
            col++;

        } while (row < mappingRows || col < mappingCols);

        //fixed pattern in the lower right corner
        if (placement[mappingRows * mappingCols - 1] == 0)
            placement[mappingRows * mappingCols - 1] = placement[mappingRows * mappingCols - mappingCols - 2] = 1;

    }

    /// <summary>
    /// Stores every bit of every codeword keyed by (codeword number * 10 + bit number)
    /// </summary>
    private void MapCodewordBits()
    {
        // Codeword 1 with value 142 ("10001110") gives keys 11 to 18 as true, false, false, false,
        // true, true, true, false. Dictionary.Add throws on a repeated key, so every key added
        // must be new.
        int count = Codewords.Length;
        for (int i = 0; i < count; i++)
        {
            string bits = ConvertDecToBin(Codewords[i], 8, true);
            for (int bit = 0; bit < 8; bit++)
                codewordBits.Add((i + 1) * 10 + (bit + 1), bits[bit] == '1');
        }
    }

    #endregion

    #region ASCII Related methdos

    /// <summary>
    /// Collects every step-th codeword starting at cwNum; with 2 blocks, block 1 takes indexes 1,
    /// 3, 5 and so on.
    /// </summary>
    private int[] cwPosition(int cwNum, int distanceFromLastByte)
    {
        List<int> positions = new List<int>();
        for (int i = cwNum; i < cwList.Count; i += distanceFromLastByte)
            positions.Add(cwList[i]);

        return positions.ToArray();
    }

    #endregion

    #region C40 Related methdos

    /// <summary>
    /// Basic-set characters give one value; others give a shift (0, 1 or 2) followed by a value.
    /// 'A' gives [14], 'a' [2, 1], '!' [1, 0] and FNC1 [1, 27]; null above 127 tells the caller to
    /// use upper shift.
    /// </summary>
    private int[] PackC40Char(int charVal)
    {
        int[] C40results = new int[1];

        if (charVal == 1001)
        {
            C40results = new int[2];
            C40results[0] = 1;
            C40results[1] = 27;
        }
        else if (charVal >= 48 && charVal <= 57)
        {
            C40results[0] = 4 + (charVal - 48);
        }
        else if (charVal >= 0 && charVal <= 31)
        {
            C40results = new int[2];
            C40results[0] = 0;
            C40results[1] = charVal;
        }
        else if (charVal >= 33 && charVal <= 47)
        {
            C40results = new int[2];
            C40results[0] = 1;
            C40results[1] = charVal - 33;
        }
        else if (charVal >= 58 && charVal <= 64)
        {
            C40results = new int[2];
            C40results[0] = 1;
            C40results[1] = 15 + (charVal - 58);
        }
        else if (charVal >= 91 && charVal <= 95)
        {
            C40results = new int[2];
            C40results[0] = 1;
            C40results[1] = 22 + (charVal - 91);
        }
        else if (charVal == 96)
        {
            C40results = new int[2];
            C40results[0] = 2;
            C40results[1] = 0;
        }
        else if (charVal == 32)
        {
            C40results[0] = 3;
        }
        else if (charVal >= 65 && charVal <= 90)
        {
            C40results[0] = 14 + (charVal - 65);
        }
        else if (charVal >= 97 && charVal <= 122)
        {
            C40results = new int[2];
            C40results[0] = 2;
            C40results[1] = 1 + (charVal - 97);
        }
        else if (charVal >= 123 && charVal <= 127)
        {
            C40results = new int[2];
            C40results[0] = 2;
            C40results[1] = 27 + (charVal - 123);
        }
        else
        {
            C40results = null;
        }

        return C40results;
    }
    #endregion

    #region Text Related methdos
    /// <summary>
    /// Same mapping as PackC40Char except lowercase letters take the basic values 14–39 and
    /// uppercase the third shift, so 'a' gives [14] and 'A' gives [2, 1].
    /// </summary>
    private int[] PackTextChar(int charVal)
    {
        int[] textResults = new int[1];

        if (charVal == 1001)
        {
            textResults = new int[2];
            textResults[0] = 1;
            textResults[1] = 27;
        }
        else if (charVal >= 48 && charVal <= 57)
        {
            textResults[0] = 4 + (charVal - 48);
        }
        else if (charVal >= 0 && charVal <= 31)
        {
            textResults = new int[2];
            textResults[0] = 0;
            textResults[1] = charVal;
        }
        else if (charVal >= 33 && charVal <= 47)
        {
            textResults = new int[2];
            textResults[0] = 1;
            textResults[1] = charVal - 33;
        }
        else if (charVal >= 58 && charVal <= 64)
        {
            textResults = new int[2];
            textResults[0] = 1;
            textResults[1] = 15 + (charVal - 58);
        }
        else if (charVal >= 91 && charVal <= 95)
        {
            textResults = new int[2];
            textResults[0] = 1;
            textResults[1] = 22 + (charVal - 91);
        }
        else if (charVal == 96)
        {
            textResults = new int[2];
            textResults[0] = 2;
            textResults[1] = 0;
        }
        else if (charVal == 32)
        {
            textResults[0] = 3;
        }
        else if (charVal >= 97 && charVal <= 122)
        {
            textResults[0] = 14 + (charVal - 97);
        }
        else if (charVal >= 65 && charVal <= 90)
        {
            textResults = new int[2];
            textResults[0] = 2;
            textResults[1] = 1 + (charVal - 65);
        }
        else if (charVal >= 123 && charVal <= 127)
        {
            textResults = new int[2];
            textResults[0] = 2;
            textResults[1] = 27 + (charVal - 123);
        }
        else
        {
            textResults = null;
        }

        return textResults;
    }
    #endregion

    #region Switch between modes

    /// <summary>
    /// Look-ahead test that returns the encodation mode to use from the given position
    /// </summary>
    private int CalculateEncoding(int position)
    {
        // Float tolerance, so costs within thres of each other count as equal.
        float thres = 0.041666668f;
        int encResult = 0;

        float asciiSize, c40Size, textSize, x12Size, edifactSize, base256Size;

        // The current mode starts at 0. From ASCII the others start at 1 for the latch; from any
        // other mode ASCII starts at 1 and the rest at 2. Base256 always starts 0.25 higher.
        if (encMode == 1)
        {
            asciiSize = 0f;
            c40Size = 1f;
            textSize = 1f;
            x12Size = 1f;
            edifactSize = 1f;
            base256Size = 1.25f;
        }
        else
        {
            asciiSize = 1f;
            c40Size = 2f;
            textSize = 2f;
            x12Size = 2f;
            edifactSize = 2f;
            base256Size = 2.25f;
        }

        switch (encMode)
        {
            case 2:
                c40Size = 0f;
                break;
            case 3:
                textSize = 0f;
                break;
            case 5:
                x12Size = 0f;
                break;
            case 6:
                edifactSize = 0f;
                break;
            case 4:
                base256Size = 0f;
                break;
        }

        int i = position;
        int l = inputData.Length;

        do
        {
            // At the end of the data all costs are rounded up. The cheapest wins, tried in the
            // order C40, X12, Text, EDIFACT, Base256, each needing to be lower by more than thres,
            // and ASCII wins if within thres of that minimum. A lone 'A' from ASCII gives ASCII 1,
            // C40 2, Text 3, X12 2, EDIFACT 2 and Base256 3, so ASCII wins.
            if (i == l)
            {
                //end of the data
                asciiSize = (float)Math.Ceiling(asciiSize);
                base256Size = (float)Math.Ceiling(base256Size);
                edifactSize = (float)Math.Ceiling(edifactSize);
                textSize = (float)Math.Ceiling(textSize);
                x12Size = (float)Math.Ceiling(x12Size);
                c40Size = (float)Math.Ceiling(c40Size);

                float minValue = c40Size;
                encResult = 2;

                if (x12Size < minValue - thres)
                {
                    minValue = x12Size;
                    encResult = 5;
                }

                if (textSize < minValue - thres)
                {
                    minValue = textSize;
                    encResult = 3;
                }

                if (edifactSize < minValue - thres)
                {
                    minValue = edifactSize;
                    encResult = 6;
                }

                if (base256Size < minValue - thres)
                {
                    minValue = base256Size;
                    encResult = 4;
                }

                if (asciiSize <= minValue + thres)
                    encResult = 1;
            }
            else
            {
                // Per-character costs in codewords: ASCII adds 0.5 per digit, otherwise rounds up
                // and adds 1, or 2 above 127; each triplet mode adds two thirds for its cheap set,
                // and EDIFACT adds 0.75 for 32–94.
                int value = inputData[i];

                //update asciiSize
                if (IsNumber((byte)value))
                    asciiSize += 0.5f;
                else if (value > 127)
                    asciiSize = (float)Math.Ceiling(asciiSize) + 2f;
                else
                    asciiSize = (float)Math.Ceiling(asciiSize) + 1f;

                //update c40Size
                if (value == 32 || IsNumber((byte)value) || (value >= 65 && value <= 90))
                    c40Size += 0.6666667f;
                else if (value > 127)
                    c40Size += 2.6666667f;
                else
                    c40Size += 1.3333334f;

                //update textSize
                if (value == 32 || IsNumber((byte)value) || (value >= 97 && value <= 122))
                    textSize += 0.6666667f;
                else if (value > 127)
                    textSize += 2.6666667f;
                else
                    textSize += 1.3333334f;

                //update x12Size
                if (IsSpecialC40Char(value))
                    x12Size += 0.6666667f;
                else if (value > 127)
                    x12Size += 4.3333335f;
                else
                    x12Size += 3.3333333f;

                //update edifactSize
                if (value >= 32 && value <= 94)
                    edifactSize += 0.75f;
                else if (value > 127)
                    edifactSize += 17f;
                else
                    edifactSize += 13f;

                // FNC1 costs EDIFACT 17 plus 13, so 30 in total; FNC1 and ECI cost Base256 4.
                if (value == 1001)
                    edifactSize += 13f;

                //update base256Size
                if (value == 1001 || value == 1002)
                    base256Size += 4f;
                else
                    base256Size++;
            }

            // Decisions start once at least five characters are counted; later checks override
            // earlier ones, and ASCII is checked last. For "123456" from ASCII after five digits,
            // ASCII is 2.5, C40, Text and X12 4.33, EDIFACT 4.75 and Base256 6.25; ASCII plus 1 is
            // within every other cost, so ASCII is returned.
            if (i > position + 3)
            {
                if (c40Size + 1f < asciiSize - thres && c40Size + 1f < base256Size - thres && c40Size + 1f < edifactSize - thres && c40Size + 1f < textSize - thres)
                {
                    if (c40Size < x12Size - thres)
                        encResult = 2;

                    // When C40 and X12 cost the same, X12 wins only if a terminator comes before
                    // the first character outside the X12 set.
                    if (c40Size >= x12Size - thres && c40Size <= x12Size + thres)
                    {
                        if (HasX12Terminator(i))
                            encResult = 5;
                        else
                            encResult = 2;
                    }
                }

                if (x12Size + 1f < asciiSize - thres && x12Size + 1f < base256Size - thres && x12Size + 1f < edifactSize - thres && x12Size + 1f < textSize - thres && x12Size + 1f < c40Size - thres)
                    encResult = 5;

                if (textSize + 1f < asciiSize - thres && textSize + 1f < base256Size - thres && textSize + 1f < edifactSize - thres && textSize + 1f < x12Size - thres && textSize + 1f < c40Size - thres)
                    encResult = 3;

                if (edifactSize + 1f < asciiSize - thres && edifactSize + 1f < base256Size - thres && edifactSize + 1f < textSize - thres && edifactSize + 1f < x12Size - thres && edifactSize + 1f < c40Size - thres)
                    encResult = 6;

                if (base256Size + 1f <= asciiSize + thres || (base256Size + 1f < edifactSize - thres && base256Size + 1f < textSize - thres && base256Size + 1f < x12Size - thres && base256Size + 1f < c40Size - thres))
                    encResult = 4;

                if (asciiSize + 1f <= base256Size + thres && asciiSize + 1f <= edifactSize + thres && asciiSize + 1f <= textSize + thres && asciiSize + 1f <= x12Size + thres && asciiSize + 1f <= c40Size + thres)
                    encResult = 1;
            }

            i++;
        } while (encResult == 0);

        return encResult;
    }

    /// <summary>
    /// Checks whether an X12 terminator (CR, * or >) comes before the first non X12 char
    /// </summary>
    private bool HasX12Terminator(int position)
    {
        // Index 0 doubles as "not found". The result is true only when both are found and the
        // terminator comes first; scanning "AB*c" from 0 finds '*' at 2 and 'c' at 3, so it
        // returns true.
        int firstNonX12 = 0;
        int firstTerminator = 0;
        bool result = false;

        for (int i = position; i < inputData.Length; i++)
        {
            if (firstNonX12 == 0 && !IsSpecialC40Char(inputData[i]))
                firstNonX12 = i;

            if (firstTerminator == 0)
            {
                if (inputData[i] == 13 || inputData[i] == 42 || inputData[i] == 62)
                    firstTerminator = i;
            }
        }

        if (firstNonX12 != 0 && firstTerminator != 0 && firstTerminator < firstNonX12)
            result = true;

        return result;
    }
    #endregion

    #endregion

    /// <summary>
    /// Each of the first two 3-character groups must parse to 1..254, and any exception (null,
    /// fewer than six characters, non-digits) returns false. There is no padding here, so "005005"
    /// passes and "5005" fails.
    /// </summary>
    internal static bool IsValidFileId(string value)
    {
        try
        {
            int fileId1 = int.Parse(value.Substring(0, 3));
            int fileId2 = int.Parse(value.Substring(3, 3));

            return fileId1 >= 1 && fileId1 <= 254 && fileId2 >= 1 && fileId2 <= 254;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Input checks happen in Initialize and in encoding, which throw BarcodeException instead.
    /// </summary>
    public override bool HasValidInput()
    {
        return true;
    }
}
