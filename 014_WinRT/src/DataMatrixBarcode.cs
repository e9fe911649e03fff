/*
 * Turns the inherited Content string into a Data Matrix symbol and lays it out as rectangles.
 * Build checks the text and calls LayoutRectangles, which first calls EncodeField.
 * AddtoDataMatrixStream turns characters and ~ escapes into an int array. EncodeField adds
 * structured-append and macro prefixes, variableCodewordEncodation turns the array into ASCII,
 * C40, Text or Base256 codewords, and EncodeField pads them and appends interleaved Reed-Solomon
 * check words. placeDataSquences and SetModuleValues then map codeword bits into dataWeave, which
 * is copied into _matrix between the finder and timing lines, and LayoutRectangles draws each dark
 * module. The steps pass results to each other through instance fields in that order, and
 * SymbolSize is overwritten with the size actually chosen.
 */
using System;
using System.Collections.Generic;
using Neodynamic.WinRT;

/// <summary>
/// Every setting below is only a field that Build reads when it runs, so settings have to be made
/// before Build is called.
/// </summary>
internal class DataMatrixBarcode : BarcodeBase
{
    /// <summary>
    /// Mode labels kept in currentCodeStatus and returned by optimisedASCII; they are internal
    /// numbers and are never written out as codewords.
    /// </summary>
    private const int ASCII_ENCODE = 1;
    private const int C40_ENCODE = 2;
    private const int TEXT_ENCODE = 3;
    private const int BASE256_ENCODE = 4;

    /// <summary>
    /// Sentinels placed in the int input array for FNC1 and for an ECI escape. Both are above 255,
    /// so they cannot collide with data bytes, and the encoder later replaces them with real
    /// codewords (232, or 241 followed by value bytes).
    /// </summary>
    private const int FNC1_CODE = 1001;
    private const int ECI_CODE = 1002;
    /// <summary>
    /// Codewords 234, 236 and 237 are copied into the stream unchanged when the content starts with
    /// ~3, ~5 or ~6.
    /// </summary>
    private const int READER_PROGRAMMING_CODE = 234;
    private const int MACRO05_CODE = 236;
    private const int MACRO06_CODE = 237;

    /// <summary>
    /// Mode the encoder is latched into at present; ASCII is the starting state and needs no latch
    /// codeword.
    /// </summary>
    int currentCodeStatus = ASCII_ENCODE;
    /// <summary>
    /// ECI numbers from ~7 escapes, keyed by the index in iDataDataMatrixStream that holds the
    /// matching ECI_CODE sentinel, so the encoder finds the six-digit value when it reaches that
    /// slot.
    /// </summary>
    Dictionary<int, long> _highASCIIExts = new Dictionary<int, long>();
    /// <summary>
    /// Row index into symbolAttributes, or -1 for automatic choice. EncodeField writes the row it
    /// actually uses back here, so GetFormat reports the chosen size after Build.
    /// </summary>
    int SymbolSize = -1;
    DataMatrixEncoding _dataEncodingType;
    bool _interpretEscapeSequences;
    /// <summary>
    /// A total of 1 or less means no structured-append header and allows the ~3/~5/~6 prefixes; the
    /// defaults of -1 select that case.
    /// </summary>
    int _structuredAppendSymbolPosVal = -1;
    int _structuredAppendTotalSymbols = -1;
    string _structuredAppendFileID = ResourceStrings.GetString(1721521774);

    /// <summary>
    /// Codewords in output order: structured-append header, macro marker, leading FNC1, encoded
    /// data, then padding. Check words stay separate until they are copied into finalCodewords.
    /// </summary>
    List<int> _datamatrixStream = new List<int>();

    /// <summary>
    /// Data codewords followed by the interleaved check words; SetModuleValues turns each entry
    /// into eight module keys.
    /// </summary>
    internal int[] finalCodewords;
    /// <summary>
    /// Maps a module key (10 × one-based codeword number + bit number, bit 1 being the most
    /// significant) to whether that module is dark.
    /// </summary>
    Dictionary<int, bool> _dataMatrixStreamModuleValues = new Dictionary<int, bool>();
    /// <summary>
    /// _nRows/_nColumns give the mapping area without finder or timing lines;
    /// _symbolRows/_symbolColumns give the full symbol.
    /// </summary>
    int _nColumns;
    int _nRows;
    int _symbolColumns;
    int _symbolRows;
    /// <summary>
    /// One cell per mapping-area module, row-major: 0 unassigned, 1 fixed dark corner fill,
    /// otherwise a module key as used in _dataMatrixStreamModuleValues.
    /// </summary>
    int[] dataWeave;
    /// <summary>
    /// Final symbol indexed [row, column], holding 1 for a dark module and 0 for a light one.
    /// </summary>
    int[,] _matrix;
    /// <summary>
    /// Input after escape handling: byte values 0–255 plus the FNC1 and ECI sentinels.
    /// </summary>
    int[] iDataDataMatrixStream;
    /// <summary>
    /// Count of leading input entries that EncodeField has already turned into codewords (macro or
    /// reader-programming marker, first FNC1); variableCodewordEncodation starts reading after
    /// them.
    /// </summary>
    int totalExtendedData;

    /// <summary>
    /// currentTop grows by one moduleSize per drawn row; lastLeft holds the x of the last dark
    /// module drawn.
    /// </summary>
    double currentTop;
    double lastLeft;
    double moduleSize;
    System.Text.Encoding textEncoding;

    public DataMatrixBarcode()
        : base()
    {
        // Each character of Content is converted to bytes with UTF-8, so a non-ASCII character
        // becomes several input values above 127.
        textEncoding = System.Text.Encoding.UTF8;
        // The default module edge is twice UnitConverter.InchesPerPixel().
        moduleSize = UnitConverter.InchesPerPixel() * 2D;
        lastLeft = 0D;
    }

    // rows, columns, region rows, region columns, regions, mapping rows, mapping columns,
    // data codewords, check codewords, block data codewords, block check codewords, blocks
    private static readonly short[,] symbolAttributes = new short[,] { { 10, 10, 8, 8, 1, 8, 8, 3, 5, 3, 5, 1 }, { 12, 12, 10, 10, 1, 10, 10, 5, 7, 5, 7, 1 }, { 14, 14, 12, 12, 1, 12, 12, 8, 10, 8, 10, 1 }, { 16, 16, 14, 14, 1, 14, 14, 12, 12, 12, 12, 1 }, { 18, 18, 16, 16, 1, 16, 16, 18, 14, 18, 14, 1 }, { 20, 20, 18, 18, 1, 18, 18, 22, 18, 22, 18, 1 }, { 22, 22, 20, 20, 1, 20, 20, 30, 20, 30, 20, 1 }, { 24, 24, 22, 22, 1, 22, 22, 36, 24, 36, 24, 1 }, { 26, 26, 24, 24, 1, 24, 24, 44, 28, 44, 28, 1 }, { 32, 32, 14, 14, 4, 28, 28, 62, 36, 62, 36, 1 }, { 36, 36, 16, 16, 4, 32, 32, 86, 42, 86, 42, 1 }, { 40, 40, 18, 18, 4, 36, 36, 114, 48, 114, 48, 1 }, { 44, 44, 20, 20, 4, 40, 40, 144, 56, 144, 56, 1 }, { 48, 48, 22, 22, 4, 44, 44, 174, 68, 174, 68, 1 }, { 52, 52, 24, 24, 4, 48, 48, 204, 84, 102, 42, 2 }, { 64, 64, 14, 14, 16, 56, 56, 280, 112, 140, 56, 2 }, { 72, 72, 16, 16, 16, 64, 64, 368, 144, 92, 36, 4 }, { 80, 80, 18, 18, 16, 72, 72, 456, 192, 114, 48, 4 }, { 88, 88, 20, 20, 16, 80, 80, 576, 224, 144, 56, 4 }, { 96, 96, 22, 22, 16, 88, 88, 696, 272, 174, 68, 4 }, { 104, 104, 24, 24, 16, 96, 96, 816, 336, 136, 56, 6 }, { 120, 120, 18, 18, 36, 108, 108, 1050, 408, 175, 68, 6 }, { 132, 132, 20, 20, 36, 120, 120, 1304, 496, 163, 62, 8 }, { 144, 144, 22, 22, 36, 132, 132, 1558, 620, 156, 62, 10 }, { 8, 18, 6, 16, 1, 6, 16, 5, 7, 5, 7, 1 }, { 8, 32, 6, 14, 2, 6, 28, 10, 11, 10, 11, 1 }, { 12, 26, 10, 24, 1, 10, 24, 16, 14, 16, 14, 1 }, { 12, 36, 10, 16, 2, 10, 32, 22, 18, 22, 18, 1 }, { 16, 36, 14, 16, 2, 14, 32, 32, 24, 32, 24, 1 }, { 16, 48, 14, 22, 2, 14, 44, 49, 28, 49, 28, 1 } };

    /// <summary>
    /// Pattern that Build matches Content against before any encoding starts.
    /// </summary>
    private static string ValidDataPattern = ResourceStrings.GetString(1721521693);

    /// <summary>
    /// Returns the edge length used for every module square.
    /// </summary>
    public double Caption()
    {
        return moduleSize;
    }

    /// <summary>
    /// Sets the module edge length; LayoutRectangles multiplies row and column indexes by this
    /// value.
    /// </summary>
    public void Height(double value)
    {
        moduleSize = value;
    }

    public DataMatrixFormat GetFormat()
    {
        // SymbolSize is a zero-based table row, so the enum value is one higher; -1 maps to Auto.
        if (SymbolSize == -1)
            return DataMatrixFormat.Auto;
        else
            return (DataMatrixFormat)(SymbolSize + 1);
    }

    public void SetFormat(DataMatrixFormat value)
    {
        // Reverse of GetFormat: Auto becomes -1 and any other value becomes its table row by
        // subtracting one.
        SymbolSize = value == DataMatrixFormat.Auto ? -1 : (int)value - 1;
    }

    public DataMatrixEncoding GetEncoding()
    {
        return _dataEncodingType;
    }

    public void SetEncoding(DataMatrixEncoding value)
    {
        _dataEncodingType = value;
    }

    public bool GetAllowEscapes()
    {
        return _interpretEscapeSequences;
    }

    /// <summary>
    /// Turns on the handling of ~ escapes in AddtoDataMatrixStream; when false, every ~ is encoded
    /// as a literal character.
    /// </summary>
    public void ShowText(bool value)
    {
        _interpretEscapeSequences = value;
    }

    public int GetStructuredIndex()
    {
        return _structuredAppendSymbolPosVal;
    }

    /// <summary>
    /// One-based position of this symbol in a structured-append series; EncodeField writes position
    /// - 1 into the high four bits of the header byte.
    /// </summary>
    public void SetStructuredIndex(int value)
    {
        _structuredAppendSymbolPosVal = value;
    }

    public int GetStructuredCount()
    {
        return _structuredAppendTotalSymbols;
    }

    /// <summary>
    /// Number of symbols in the series; a value above 1 makes EncodeField write the 233 header and
    /// makes ~3/~5/~6 escapes throw.
    /// </summary>
    public void SetStructuredCount(int value)
    {
        _structuredAppendTotalSymbols = value;
    }

    public string GetFileId()
    {
        return _structuredAppendFileID;
    }

    /// <summary>
    /// File identifier for the structured-append header. It is left-padded with zeros to six digits
    /// and split into two three-digit numbers, each of which must be 1–254 for encoding to go on.
    /// </summary>
    public void Caption(string value)
    {
        _structuredAppendFileID = value;
    }

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0)
            throw new ArgumentException(ResourceStrings.GetString(1721518272));
        // Content that does not match ValidDataPattern throws ArgumentException before any
        // encoding state changes.
        if (!BarcodeBase.IsMatch(Content(), ValidDataPattern))
            throw new ArgumentException(ResourceStrings.GetString(1721518253));

        base.Build();

        // All encoding happens inside LayoutRectangles, after base.Build has returned.
        LayoutRectangles();
    }

    /// <summary>
    /// Encodes the content, then adds one or more rectangles per dark module of _matrix, row by row
    /// from currentTop, advancing currentTop by one module height per row.
    /// </summary>
    protected virtual void LayoutRectangles()
    {
        // If EncodeField returns before building a matrix, _symbolRows keeps its earlier value,
        // which is 0 on a first Build, so no modules are drawn.
        EncodeField();

        double left = 0d;
        double top = currentTop;
        int row, col;

        // With no Margin, each dark module becomes one square and neighbouring squares just touch.
        if (Margin() == 0d)
        {
            for (row = 0; row < _symbolRows; row++)
            {
                for (col = 0; col < _symbolColumns; col++)
                {
                    if (_matrix[row, col] != 0)
                    {
                        AddRawBar(left + moduleSize * col, top + moduleSize * row, moduleSize);
                        lastLeft = left + moduleSize * col;
                    }
                }
                // currentTop advances even for rows with no dark module, so the symbol's full
                // height is counted.
                currentTop += moduleSize;
            }
            return;
        }

        // Every row moves by Margin. A side that faces a dark neighbour keeps the moved position
        // so the two rectangles still meet, while a side facing a light module is adjusted.
        // Example: moduleSize 2, Margin -0.5, a lone dark module at (0,0) with currentTop 0 gives
        // y = -0.5 and the element (0, 0, 1.5, 1.5): its top stays in place and its right and
        // bottom edges move in by 0.5.
        top += Margin();
        int above = 0;
        int right = 0;
        int aboveRight = 0;

        for (row = 0; row < _symbolRows; row++)
        {
            for (col = 0; col < _symbolColumns; col++)
            {
                if (_matrix[row, col] != 0)
                {
                    // Neighbours outside the matrix count as light, so edge modules are treated
                    // like modules next to light ones.
                    if (row > 0)
                        above = _matrix[row - 1, col];
                    else
                        above = 0;

                    if (col < _symbolColumns - 1)
                        right = _matrix[row, col + 1];
                    else
                        right = 0;

                    if (row > 0 && col < _symbolColumns - 1)
                        aboveRight = _matrix[row - 1, col + 1];
                    else
                        aboveRight = 0;

                    double x = left + moduleSize * col;
                    double y = top + moduleSize * row;

                    // Above and right both light: top pushed back by Margin and width changed by
                    // Margin.
                    if (above == 0 && right == 0)
                    {
                        bars.GetBars().Add(new ElementBounds(x, y - Margin(), moduleSize + Margin(), moduleSize + Margin()));
                    }
                    else if (above == 0 && right != 0)
                    {
                        // Right neighbour dark: full width so the rectangle meets it, while the
                        // top is still pushed back.
                        bars.GetBars().Add(new ElementBounds(x, y - Margin(), moduleSize, moduleSize + Margin()));
                    }
                    else if (above != 0 && right == 0)
                    {
                        // Module above dark: the moved top is kept so it meets that module, and
                        // only the width changes.
                        bars.GetBars().Add(new ElementBounds(x, y, moduleSize + Margin(), moduleSize));
                    }
                    else if (aboveRight == 0)
                    {
                        // Above and right dark but the diagonal module light: the widened
                        // rectangle plus a strip |Margin| wide against its right side, reaching up
                        // by Margin, which covers the gap between the two dark neighbours.
                        bars.GetBars().Add(new ElementBounds(x, y, moduleSize + Margin(), moduleSize));
                        bars.GetBars().Add(new ElementBounds(x + moduleSize + Margin(), y - Margin(), Math.Abs(Margin()), moduleSize + Margin()));
                    }
                    else
                    {
                        // Above, right and above-right all dark: the plain square, since every
                        // shared edge already meets a neighbour.
                        bars.GetBars().Add(new ElementBounds(x, y, moduleSize, moduleSize));
                    }

                    lastLeft = x;
                }
            }
            currentTop += moduleSize;
        }
    }

    /// <summary>
    /// Fills iDataDataMatrixStream from pstrData. Plain characters become their UTF-8 bytes, and
    /// with escapes enabled ~ sequences become sentinels, raw byte values or prefix codewords. A
    /// badly formed escape throws ArgumentException. Example: "A~d065~1" gives 65, 65, 1001. Empty
    /// input returns without touching the field.
    /// </summary>
    private void AddtoDataMatrixStream(string pstrData)
    {
        if (string.IsNullOrEmpty(pstrData))
            return;

        List<int> localarrData = new List<int>();
        int i;
        int len = pstrData.Length;

        for (i = 0; i < len; i++)
        {
            // A ~ is only special with escapes enabled and another character after it; a ~ at the
            // end of the text is encoded literally.
            if (_interpretEscapeSequences && pstrData[i] == '~')
            {
                if ((i + 1) < len)
                {
                    if (pstrData[i + 1] == '1')
                    {
                        localarrData.Add(FNC1_CODE);
                        i = i + 1;
                    }
                    else if (pstrData[i + 1] == 'd')
                    {
                        //decimal ascii sequence ~dnnn
                        if (((i + 4) < len) && IsDecimalCharacter(pstrData[i + 2]) && IsDecimalCharacter(pstrData[i + 3]) && IsDecimalCharacter(pstrData[i + 4]))
                        {
                            // Exactly three digits are read. byte.Parse rejects anything over 255,
                            // such as ~d300, and that is rethrown as ArgumentException. i advances
                            // by 4 so the loop's i++ lands past the last digit.
                            try
                            {
                                localarrData.Add((int)byte.Parse(pstrData.Substring(i + 2, 3)));
                                i = i + 4;
                            }
                            catch
                            {
                                throw new ArgumentException(ResourceStrings.GetString(1721520044));
                            }
                        }
                        else
                        {
                            throw new ArgumentException(ResourceStrings.GetString(1721520044));
                        }
                    }
                    else if (pstrData[i + 1] == 'h')
                    {
                        //hex ascii sequence ~hnn
                        if ((i + 3) < len)
                        {
                            try
                            {
                                // Two characters are read as hex, e.g. ~h4A gives 74. A non-hex
                                // character makes Convert throw, which is caught and rethrown as
                                // ArgumentException.
                                int val = Convert.ToInt32(pstrData.Substring(i + 2, 2), 16);
                                if (val > 0xFF)
                                    throw new ArgumentException(ResourceStrings.GetString(1721520044));

                                localarrData.Add(val);
                                i = i + 3;
                            }
                            catch
                            {
                                throw new ArgumentException(ResourceStrings.GetString(1721520044));
                            }
                        }
                        else
                        {
                            throw new ArgumentException(ResourceStrings.GetString(1721520044));
                        }
                    }
                    else if (pstrData[i + 1] == '3')
                    {
                        //reader programming, only as the first codeword
                        if (localarrData.Count == 0 && _structuredAppendTotalSymbols <= 1)
                        {
                            // Accepted only as the very first input entry and outside a
                            // multi-symbol series; EncodeField detects it again from the raw
                            // Content.
                            localarrData.Add(READER_PROGRAMMING_CODE);
                            i = i + 1;
                        }
                        else
                        {
                            throw new ArgumentException(ResourceStrings.GetString(1721521664));
                        }
                    }
                    else if (pstrData[i + 1] == '5' || pstrData[i + 1] == '6')
                    {
                        //macro 05 / macro 06, only as the first codeword
                        if (localarrData.Count == 0 && _structuredAppendTotalSymbols <= 1)
                        {
                            // Same rule as ~3: first entry only, and no multi-symbol structured
                            // append.
                            localarrData.Add(pstrData[i + 1] == '5' ? MACRO05_CODE : MACRO06_CODE);
                            i = i + 1;
                        }
                        else
                        {
                            throw new ArgumentException(ResourceStrings.GetString(1721521887));
                        }
                    }
                    else if (pstrData[i + 1] == '~')
                    {
                        // ~~ gives one literal tilde byte.
                        localarrData.Add((int)(byte)pstrData[i + 1]);
                        i = i + 1;
                    }
                    else if (pstrData[i + 1] == '7')
                    {
                        //extended channel sequence ~7nnnnnn
                        if (((i + 7) < len) && IsDecimalCharacter(pstrData[i + 2]) && IsDecimalCharacter(pstrData[i + 3]) && IsDecimalCharacter(pstrData[i + 4]) && IsDecimalCharacter(pstrData[i + 5]) && IsDecimalCharacter(pstrData[i + 6]) && IsDecimalCharacter(pstrData[i + 7]))
                        {
                            try
                            {
                                // The six digits after ~7 form the ECI number (0–999999). The
                                // sentinel goes into the array and the number goes into
                                // _highASCIIExts under the sentinel's index.
                                long highASCIIChar = long.Parse(pstrData.Substring(i + 2, 6));

                                localarrData.Add(ECI_CODE);
                                _highASCIIExts.Add((localarrData.Count - 1), highASCIIChar);

                                i = i + 7;
                            }
                            catch
                            {
                                throw new ArgumentException(ResourceStrings.GetString(1721520058));
                            }
                        }
                        else
                        {
                            throw new ArgumentException(ResourceStrings.GetString(1721520058));
                        }
                    }
                    else
                    {
                        // Any other character after ~ is not an escape: the ~ itself is encoded,
                        // and the following character is handled on the next pass.
                        localarrData.AddRange(UnitConverter.CopyToIntArray(textEncoding.GetBytes(pstrData.Substring(i, 1))));
                    }
                }
                else
                {
                    localarrData.AddRange(UnitConverter.CopyToIntArray(textEncoding.GetBytes(pstrData.Substring(i, 1))));
                }
            }
            else
            {
                // One character's UTF-8 bytes, e.g. 'é' gives 195, 169.
                localarrData.AddRange(UnitConverter.CopyToIntArray(textEncoding.GetBytes(pstrData.Substring(i, 1))));
            }
        }

        iDataDataMatrixStream = localarrData.ToArray();
    }

    /// <summary>
    /// Builds the codeword stream and module matrix. The order matters: prefixes before data,
    /// SymbolSize fixed before padding, padding before Reed-Solomon, codewords before module
    /// mapping, and mapping before _matrix. It returns without a matrix when Content produced
    /// nothing, when a file ID half is out of range, or when no symbol is large enough.
    /// </summary>
    private void EncodeField()
    {
        AddtoDataMatrixStream(Content());

        if (iDataDataMatrixStream == null)
            return;

        int row, col, block, dataRow, dataCol, pos;

        // Header is 233, then one byte holding position - 1 in the high nibble and 17 - total in
        // the low nibble. Example: position 2 of 3 gives "0001" + "1110" = 30.
        if (_structuredAppendTotalSymbols > 1)
        {
            _datamatrixStream.Add(233);
            string SymbolPositionCode = ToBinary(_structuredAppendSymbolPosVal - 1, 4, true);
            string TotalSymbolsCode = ToBinary(17 - _structuredAppendTotalSymbols, 4, true);

            _datamatrixStream.Add(Convert.ToInt32(SymbolPositionCode + TotalSymbolsCode, 2));

            // Example: ID "12345" pads to "012345" and splits into 12 and 345; 345 is out of
            // range, so encoding stops at the else below.
            string tmp = _structuredAppendFileID.PadLeft(6, '0');
            int tmp2 = int.Parse(tmp.Substring(0, 3));
            int tmp3 = int.Parse(tmp.Substring(3, 3));

            if ((1 <= tmp2 && tmp2 <= 254) && (1 <= tmp3 && tmp3 <= 254))
            {
                _datamatrixStream.Add(tmp2);
                _datamatrixStream.Add(tmp3);
            }
            else
            {
                // An ID half outside 1–254 ends encoding here, with no data codewords and no
                // matrix for this call.
                return;
            }
        }

        // The marker is detected again from the raw text, and whichever of 236, 237 or 234 the
        // escape produced goes after any structured-append header; totalExtendedData skips it in
        // the input.
        if (_interpretEscapeSequences && Content().Length > 1 && Content()[0] == '~' && (Content()[1] == '3' || Content()[1] == '5' || Content()[1] == '6'))
        {
            if (iDataDataMatrixStream[0] == MACRO05_CODE)
                _datamatrixStream.Add(MACRO05_CODE);
            else if (iDataDataMatrixStream[0] == MACRO06_CODE)
                _datamatrixStream.Add(MACRO06_CODE);
            else
                _datamatrixStream.Add(READER_PROGRAMMING_CODE);
            totalExtendedData++;
        }

        // FNC1 in the first position, or right after a macro or reader-programming marker, is
        // written as 232 before the data.
        if (totalExtendedData < iDataDataMatrixStream.Length && iDataDataMatrixStream[totalExtendedData] == FNC1_CODE)
        {
            _datamatrixStream.Add(232);
            totalExtendedData++;
        }

        // Appends the encoded data after the prefixes.
        variableCodewordEncodation();

        // Auto takes the smallest fitting row. A chosen size that is too small is replaced without
        // notice by the smallest one that fits. lookupDMFormat scans the square rows first, and
        // they cover every length up to 1558, so automatic choice only ever gives square symbols.
        if (SymbolSize == -1)
            SymbolSize = lookupDMFormat(_datamatrixStream.Count);
        else if (_datamatrixStream.Count > symbolAttributes[SymbolSize, 7])
            SymbolSize = lookupDMFormat(_datamatrixStream.Count);

        // -1 here means more than 1558 codewords; encoding stops without a matrix.
        if (SymbolSize == -1)
            return;

        //pad the data codewords up to the symbol capacity
        int dataCodewords = symbolAttributes[SymbolSize, 7];
        // The first pad is a plain 129; later pads are randomized by their one-based position.
        // Example: 3 codewords in a 12×12 symbol (5 data codewords) adds 129, then get254(129, 5)
        // = 129 + 240 - 254 = 115.
        if (dataCodewords > _datamatrixStream.Count)
        {
            _datamatrixStream.Add(129);
            if (dataCodewords > _datamatrixStream.Count)
            {
                int firstPad = _datamatrixStream.Count + 1;
                for (pos = firstPad; pos <= dataCodewords; pos++)
                {
                    _datamatrixStream.Add(get254(129, pos));
                }
            }
        }

        // Every table row has check words, so the Reed-Solomon branch always runs. 301 is
        // x^8+x^5+x^3+x^2+1, the field polynomial for GF(256).
        int checkCodewords = symbolAttributes[SymbolSize, 8];
        finalCodewords = new int[dataCodewords + checkCodewords];
        int primitivePolynomial = 301;

        if (checkCodewords > 0)
        {
            ReedSolomonEncoder encoder = new ReedSolomonEncoder();
            encoder.InitField(primitivePolynomial);

            int blocks = symbolAttributes[SymbolSize, 11];
            int blockDataLength = symbolAttributes[SymbolSize, 9];
            int blockCheckLength = symbolAttributes[SymbolSize, 10];
            int[] checkWords = new int[checkCodewords];

            // Data is interleaved: block b holds stream entries b, b+blocks, b+2·blocks and so on
            // (see GetBlockData), and each block gets its own check words.
            for (block = 0; block < blocks; block++)
            {
                // In the 144×144 symbol, the only row with 10 blocks, blocks 8 and 9 carry 155
                // data codewords instead of 156: 8×156 + 2×155 = 1558.
                if (blocks == 10 && block >= 8)
                    blockDataLength = 155;

                // Sized for the block data, its check words and one spare slot; only the data part
                // is filled before ComputeParity.
                int[] blockBuffer = new int[blockDataLength + blockCheckLength + 1];
                int[] blockData = GetBlockData(block, blocks);
                Array.Copy(blockData, blockBuffer, blockDataLength);

                encoder.BuildGeneratorPolynomial(blockCheckLength, 1);
                encoder.ComputeParity(ref blockBuffer, blockDataLength);

                // Check words are read from blockBuffer just past the data and spread with stride
                // blocks, so check word j of block b lands at index b + j·blocks. With 10 blocks
                // the start is rotated: blocks 0–7 use 2–9 and blocks 8–9 use 0–1.
                int source = blockData.Length;
                int target = block;
                if (blocks == 10)
                {
                    if (block <= 7)
                        target = block + 2;
                    else
                        target = block - 8;
                }

                int index = target;
                while (index < checkCodewords)
                {
                    checkWords[index] = blockBuffer[source];
                    source++;
                    index += blocks;
                }
            }

            // finalCodewords holds the padded data stream followed by the interleaved check words.
            Array.Copy(_datamatrixStream.ToArray(), finalCodewords, _datamatrixStream.Count);
            Array.Copy(checkWords, 0, finalCodewords, _datamatrixStream.Count, checkWords.Length);
        }

        // Mapping-area size, i.e. the symbol without its finder and timing lines.
        _nRows = symbolAttributes[SymbolSize, 5];
        _nColumns = symbolAttributes[SymbolSize, 6];
        dataWeave = new int[_nRows * _nColumns];

        // placeDataSquences gives each cell of dataWeave a module key, and SetModuleValues maps
        // those keys to bits of finalCodewords. Both count codewords from 1, so the keys match.
        placeDataSquences();
        SetModuleValues();

        _symbolRows = symbolAttributes[SymbolSize, 0];
        _symbolColumns = symbolAttributes[SymbolSize, 1];
        _matrix = new int[_symbolRows, _symbolColumns];

        // Region size plus its two border lines, used to find where the finder and timing lines
        // fall.
        int regionRows = symbolAttributes[SymbolSize, 2] + 2;
        int regionColumns = symbolAttributes[SymbolSize, 3] + 2;
        int _nDatabands = symbolAttributes[SymbolSize, 4];

        //finder and timing patterns
        for (row = 0; row < _symbolRows; row++)
        {
            for (col = 0; col < _symbolColumns; col++)
            {
                // Left column solid, right column dark on odd rows, and the top line of each
                // region dark on even columns; the bottom row is made solid below.
                if ((col % 2 == 0 && row % regionRows == 0) || (col == _symbolColumns - 1 && row % 2 != 0) || col == 0)
                    _matrix[row, col] = 1;

                // With several regions, each region's left edge (an even column divisible by
                // regionColumns) is solid, the row before each region top becomes the solid bottom
                // of the region above, and the column before each region's left edge alternates on
                // odd rows as the timing line of the region to its left.
                if (_nDatabands > 1)
                {
                    if (col % 2 == 0 && col % regionColumns == 0)
                        _matrix[row, col] = 1;

                    if (row > 0 && row < _symbolRows - 2 && row % regionRows == 0)
                        _matrix[row - 1, col] = 1;

                    if (col > 0 && col < _symbolRows - 2 && col % regionColumns == 0 && row % 2 != 0)
                        _matrix[row, col - 1] = 1;
                }

                if (row == _symbolRows - 1)
                    _matrix[row, col] = 1;
            }
        }

        // Back to the data-only region size for the mapping below.
        regionRows -= 2;
        regionColumns -= 2;

        //data modules
        row = 1;
        col = 1;
        int patValue;
        // Copies dataWeave into the regions, skipping the border lines between them. Example for
        // 32×32: 14×14 regions, so data columns 0–13 go to symbol columns 1–14, then col jumps by
        // 3 to 17, skipping the right timing line at 15 and the next left finder at 16. Rows skip
        // the same way.
        for (dataRow = 0; dataRow < _nRows; dataRow++)
        {
            for (dataCol = 0; dataCol < _nColumns; dataCol++)
            {
                patValue = dataWeave[dataRow * _nColumns + dataCol];
                if (patValue == 0)
                {
                    _matrix[row, col] = 0;
                }
                else if (patValue == 1)
                {
                    _matrix[row, col] = 1;
                }
                else if (_dataMatrixStreamModuleValues.ContainsKey(patValue))
                {
                    // Codeword modules take the bit stored for their key; cells whose key has no
                    // entry keep what the finder loop set.
                    if (_dataMatrixStreamModuleValues[patValue])
                        _matrix[row, col] = 1;
                    else
                        _matrix[row, col] = 0;
                }

                if (dataCol > 0 && (dataCol + 1) % regionColumns == 0)
                    col += 3;
                else
                    col++;
            }

            col = 1;
            if (dataRow > 0 && (dataRow + 1) % regionRows == 0)
                row += 3;
            else
                row++;
        }
    }

    /// <summary>
    /// Returns the first table row whose data capacity holds iDataLength, or -1 when none does.
    /// Example: 20 codewords passes capacities 3, 5, 8, 12 and 18 and returns row 5 (20×20, 22 data
    /// codewords).
    /// </summary>
    private int lookupDMFormat(int iDataLength)
    {
        int availableDataFormat = -1;
        for (int i = 0, loopTo = symbolAttributes.GetLength(0); i < loopTo; i++)
        {
            if (symbolAttributes[i, 7] >= iDataLength)
            {
                availableDataFormat = i;
                break;
            }
        }
        return availableDataFormat;
    }

    /// <summary>
    /// Encodes iDataDataMatrixStream from totalExtendedData onward into _datamatrixStream. In Auto,
    /// optimisedASCII chooses the mode at each decision point; fixed modes latch once. C40 and Text
    /// values are packed in threes, Base256 bytes are flagged in _extendedData and later get length
    /// fields and randomization, and an open C40/Text triple is completed at the end according to
    /// the room left in the chosen symbol size.
    /// </summary>
    private void variableCodewordEncodation()
    {
        int dataLength = iDataDataMatrixStream.Length;
        int[] processC40 = new int[8];
        int[] processOneC40 = new int[8];
        int patternMatchC40, c40CodeValues, c40CodeChar;
        int successorC40, successorOneC40, p;
        int[] newC40codes, newOneC40Codes;
        int[] eciCodes = null;
        bool newExtendedData = false;
        // One flag per stream entry, true only for Base256 bytes. It starts with one false per
        // prefix codeword already in the stream, and every branch below adds one flag per codeword
        // added, so indexes line up with _datamatrixStream.
        List<bool> _extendedData = new List<bool>(new bool[_datamatrixStream.Count]);
        p = totalExtendedData;
        successorC40 = 0;
        successorOneC40 = 0;

        // Any ~7 escape forces ASCII for the whole content, and the change stays in
        // _dataEncodingType.
        if (_highASCIIExts.Count > 0)
            _dataEncodingType = DataMatrixEncoding.Ascii;

        // A fixed non-ASCII mode is latched at the start: 230 for C40, 239 for Text, 231 for
        // Base256.
        if (_dataEncodingType == DataMatrixEncoding.C40)
        {
            currentCodeStatus = C40_ENCODE;
            _datamatrixStream.Add(230);
            _extendedData.Add(false);
        }
        else if (_dataEncodingType == DataMatrixEncoding.Text)
        {
            currentCodeStatus = TEXT_ENCODE;
            _datamatrixStream.Add(239);
            _extendedData.Add(false);
        }
        else if (_dataEncodingType == DataMatrixEncoding.Base256)
        {
            currentCodeStatus = BASE256_ENCODE;
            _datamatrixStream.Add(231);
            _extendedData.Add(false);
        }
        else
        {
            currentCodeStatus = ASCII_ENCODE;
        }

        // patternMatchC40 holds the mode to switch to. It stays -1 in a fixed mode so no switch
        // happens, and in Auto it is refreshed by optimisedASCII.
        if (_dataEncodingType == DataMatrixEncoding.Auto)
            patternMatchC40 = ASCII_ENCODE;
        else
            patternMatchC40 = -1;

        while (p < dataLength)
        {
            if (currentCodeStatus == ASCII_ENCODE)
            {
                // ECI: codeword 241 followed by one to three value bytes from
                // ConvertToASCII41ExtSeq.
                if (iDataDataMatrixStream[p] == ECI_CODE)
                {
                    eciCodes = ConvertToASCII41ExtSeq(_highASCIIExts[p]);
                    _datamatrixStream.AddRange(eciCodes);
                    p++;
                    for (int e = 0; e < eciCodes.Length; e++)
                    {
                        _extendedData.Add(false);
                    }
                }
                else if (IsDecimalCharacter((byte)iDataDataMatrixStream[p]) && p + 1 < dataLength && IsDecimalCharacter((byte)iDataDataMatrixStream[p + 1]))
                {
                    //digit pair
                    _datamatrixStream.Add(130 + ((iDataDataMatrixStream[p] - 48) * 10 + (iDataDataMatrixStream[p + 1] - 48)));
                    // Two digits share one codeword, 130 + their value, e.g. "12" gives 142. A
                    // digit without a digit after it goes through the single-character path.
                    p = p + 2;
                    _extendedData.Add(false);
                }
                else
                {
                    //switch encodation depending on the pattern match
                    if (_dataEncodingType == DataMatrixEncoding.Auto)
                        patternMatchC40 = optimisedASCII(p);

                    // When another mode is chosen, only its latch is written here. p is not
                    // advanced, so that mode's branch below encodes the same character in this
                    // same pass.
                    if (patternMatchC40 > -1 && patternMatchC40 != ASCII_ENCODE)
                    {
                        switch (patternMatchC40)
                        {
                            case C40_ENCODE:
                                _datamatrixStream.Add(230);
                                _extendedData.Add(false);
                                break;
                            case TEXT_ENCODE:
                                _datamatrixStream.Add(239);
                                _extendedData.Add(false);
                                break;
                            case BASE256_ENCODE:
                                _datamatrixStream.Add(231);
                                _extendedData.Add(false);
                                break;
                        }
                        currentCodeStatus = patternMatchC40;
                    }
                    else
                    {
                        // Bytes above 127 take upper shift 235 followed by value - 127, e.g. 200
                        // gives 235, 73.
                        if (iDataDataMatrixStream[p] > 127)
                        {
                            _datamatrixStream.Add(235);
                            _datamatrixStream.Add(iDataDataMatrixStream[p] - 128 + 1);
                            _extendedData.Add(false);
                            _extendedData.Add(false);
                        }
                        else
                        {
                            if (iDataDataMatrixStream[p] == FNC1_CODE)
                                _datamatrixStream.Add(232);
                            else
                                _datamatrixStream.Add(iDataDataMatrixStream[p] + 1);
                            _extendedData.Add(false);
                        }
                        p++;
                    }
                }
            }

            if (currentCodeStatus == C40_ENCODE)
            {
                // The choice is made again only on a triple boundary (nothing pending), so a
                // switch never splits a triple.
                if (successorC40 == 0 && _dataEncodingType == DataMatrixEncoding.Auto)
                    patternMatchC40 = optimisedASCII(p);

                if (patternMatchC40 > -1 && patternMatchC40 != C40_ENCODE)
                {
                    // 254 unlatches back to ASCII; the current character is then encoded by the
                    // ASCII branch on the next loop pass.
                    _datamatrixStream.Add(254);
                    patternMatchC40 = ASCII_ENCODE;
                    currentCodeStatus = patternMatchC40;
                    _extendedData.Add(false);
                }
                else
                {
                    //encode one C40 char
                    newC40codes = extendedCodeSet_C40(iDataDataMatrixStream[p]);

                    // A byte above 127 has no C40 value, so Shift 2 (1) and Upper Shift (30) come
                    // first, then the code for value - 128. Example: 200 gives 1, 30 and 'H' (72)
                    // → 21.
                    if (newC40codes == null)
                    {
                        processC40[successorC40] = 1;
                        successorC40 = successorC40 + 1;

                        processC40[successorC40] = 30;
                        successorC40 = successorC40 + 1;

                        newC40codes = extendedCodeSet_C40(iDataDataMatrixStream[p] - 128);

                        processC40[successorC40] = newC40codes[0];
                        successorC40 = successorC40 + 1;
                    }
                    else
                    {
                        processC40[successorC40] = newC40codes[0];
                        successorC40 = successorC40 + 1;
                    }
                    // Characters from a shift set add a second value after the shift.
                    if (newC40codes.Length > 1)
                    {
                        processC40[successorC40] = newC40codes[1];
                        successorC40 = successorC40 + 1;
                    }

                    //encode a triple of c40 values and take the remaining values into the next triple
                    while (successorC40 >= 3)
                    {
                        // Three values v1, v2, v3 pack into 1600·v1 + 40·v2 + v3 + 1, written as
                        // two bytes. Example: "ABC" = 14, 15, 16 → 23017 → 89, 233. Leftover
                        // values move to the front; at most six are ever pending, within the eight
                        // slots.
                        c40CodeValues = 1600 * processC40[0] + 40 * processC40[1] + processC40[2] + 1;
                        _datamatrixStream.Add((c40CodeValues / 256));
                        _datamatrixStream.Add((c40CodeValues % 256));
                        _extendedData.Add(false);
                        _extendedData.Add(false);

                        processC40[0] = processC40[3];
                        processC40[1] = processC40[4];
                        processC40[2] = processC40[5];
                        processC40[3] = processC40[6];
                        processC40[4] = processC40[7];
                        processC40[5] = 0;
                        processC40[6] = 0;
                        processC40[7] = 0;
                        successorC40 -= 3;
                    }

                    //encode the remaining triple on the last character
                    if (p + 1 == dataLength && successorC40 >= 3)
                    {
                        c40CodeChar = 1600 * processC40[0] + 40 * processC40[1] + processC40[2] + 1;
                        _datamatrixStream.Add(c40CodeChar / 256);
                        _datamatrixStream.Add(c40CodeChar % 256);
                        _extendedData.Add(false);
                        _extendedData.Add(false);

                        processC40[0] = processC40[3];
                        processC40[1] = processC40[4];
                        processC40[2] = processC40[5];
                        processC40[3] = processC40[6];
                        processC40[4] = processC40[7];
                        processC40[5] = 0;
                        processC40[6] = 0;
                        processC40[7] = 0;
                        successorC40 -= 3;
                    }

                    p++;
                }
            }

            if (currentCodeStatus == TEXT_ENCODE)
            {
                if (successorOneC40 == 0 && _dataEncodingType == DataMatrixEncoding.Auto)
                    patternMatchC40 = optimisedASCII(p);

                // An ECI sentinel forces an unlatch to ASCII, where the ECI can be encoded.
                if (iDataDataMatrixStream[p] == ECI_CODE)
                    patternMatchC40 = ASCII_ENCODE;

                if (patternMatchC40 > -1 && patternMatchC40 != TEXT_ENCODE)
                {
                    _datamatrixStream.Add(254);
                    patternMatchC40 = ASCII_ENCODE;
                    currentCodeStatus = patternMatchC40;
                    _extendedData.Add(false);
                }
                else
                {
                    //encode one Text char
                    newOneC40Codes = extendedCodeSet_Text(iDataDataMatrixStream[p]);

                    // Same upper-shift path as C40, using the Text value table.
                    if (newOneC40Codes == null)
                    {
                        processOneC40[successorOneC40] = 1;
                        successorOneC40 = successorOneC40 + 1;

                        processOneC40[successorOneC40] = 30;
                        successorOneC40 = successorOneC40 + 1;

                        newOneC40Codes = extendedCodeSet_Text(iDataDataMatrixStream[p] - 128);

                        processOneC40[successorOneC40] = newOneC40Codes[0];
                        successorOneC40 = successorOneC40 + 1;
                    }
                    else
                    {
                        processOneC40[successorOneC40] = newOneC40Codes[0];
                        successorOneC40 = successorOneC40 + 1;
                    }
                    if (newOneC40Codes.Length > 1)
                    {
                        processOneC40[successorOneC40] = newOneC40Codes[1];
                        successorOneC40 = successorOneC40 + 1;
                    }

                    //encode a triple of text values and take the remaining values into the next triple
                    while (successorOneC40 >= 3)
                    {
                        // Same packing as C40: 1600·v1 + 40·v2 + v3 + 1 split into two bytes.
                        c40CodeValues = 1600 * processOneC40[0] + 40 * processOneC40[1] + processOneC40[2] + 1;
                        _datamatrixStream.Add((c40CodeValues / 256));
                        _datamatrixStream.Add((c40CodeValues % 256));
                        _extendedData.Add(false);
                        _extendedData.Add(false);

                        processOneC40[0] = processOneC40[3];
                        processOneC40[1] = processOneC40[4];
                        processOneC40[2] = processOneC40[5];
                        processOneC40[3] = processOneC40[6];
                        processOneC40[4] = processOneC40[7];
                        processOneC40[5] = 0;
                        processOneC40[6] = 0;
                        processOneC40[7] = 0;
                        successorOneC40 -= 3;
                    }

                    //encode the remaining triple on the last character
                    if (p + 1 == dataLength && successorOneC40 >= 3)
                    {
                        c40CodeChar = 1600 * processOneC40[0] + 40 * processOneC40[1] + processOneC40[2] + 1;
                        _datamatrixStream.Add(c40CodeChar / 256);
                        _datamatrixStream.Add(c40CodeChar % 256);
                        _extendedData.Add(false);
                        _extendedData.Add(false);

                        processOneC40[0] = processOneC40[3];
                        processOneC40[1] = processOneC40[4];
                        processOneC40[2] = processOneC40[5];
                        processOneC40[3] = processOneC40[6];
                        processOneC40[4] = processOneC40[7];
                        processOneC40[5] = 0;
                        processOneC40[6] = 0;
                        processOneC40[7] = 0;
                        successorOneC40 -= 3;
                    }

                    p++;
                }
            }

            if (currentCodeStatus == BASE256_ENCODE)
            {
                if (_dataEncodingType == DataMatrixEncoding.Auto)
                    patternMatchC40 = optimisedASCII(p);

                // Bytes are copied as they are and flagged true; their length field and
                // randomization are added after the loop.
                if ((patternMatchC40 > -1 && patternMatchC40 == BASE256_ENCODE) || _dataEncodingType == DataMatrixEncoding.Base256)
                {
                    newExtendedData = true;
                    _datamatrixStream.Add(iDataDataMatrixStream[p]);
                    p++;
                    _extendedData.Add(true);
                }
                else
                {
                    // Base256 ends without a codeword; the ASCII branch picks up this character on
                    // the next pass.
                    patternMatchC40 = ASCII_ENCODE;
                    currentCodeStatus = patternMatchC40;
                }
            }

            // 1558 is the data capacity of the largest symbol.
            if (_extendedData.Count > 1558)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1721521919));
        }

        int _extendedDataCount;
        int j, k;
        if (newExtendedData)
        {
            //insert the length fields of the base 256 runs
            _extendedDataCount = _extendedData.Count;
            for (j = 0; j < _extendedDataCount; j++)
            {
                if (_extendedData[j])
                {
                    // Start of a Base256 run: k counts its consecutive flagged bytes.
                    if (j == 0 || (j != 0 && !_extendedData[j - 1]))
                    {
                        for (k = 0; (k + j) < _extendedDataCount && _extendedData[k + j]; k++)
                        {
                        }

                        // Example: k = 10 inserts 10; k = 300 inserts 250, 50, i.e. (300 / 250) +
                        // 249 and 300 % 250. The inserted entries are flagged true so they are
                        // randomized too, and the run's first byte now follows a true flag and is
                        // not taken as a new run.
                        if (k <= 249)
                        {
                            _datamatrixStream.Insert(j, k);
                            _extendedData.Insert(j, true);
                            _extendedDataCount++;
                        }
                        else
                        {
                            _datamatrixStream.Insert(j, (k / 250) + 249);
                            _datamatrixStream.Insert(j + 1, k % 250);
                            _extendedData.Insert(j, true);
                            _extendedData.Insert(j + 1, true);
                            _extendedDataCount = _extendedDataCount + 2;
                        }
                    }
                }
            }

            //randomize the base 256 codewords
            for (j = 0; j < _extendedDataCount; j++)
            {
                if (_extendedData[j])
                {
                    // Each flagged codeword is randomized by its one-based stream position.
                    _datamatrixStream[j] = get255state(_datamatrixStream[j], j + 1);
                }
            }
        }

        //finish an open C40 or Text triple
        if (currentCodeStatus == C40_ENCODE || currentCodeStatus == TEXT_ENCODE)
        {
            // Chooses the symbol size the stream will end in, so the last partial triple can be
            // finished to fit the space left.
            int iniFormat = SymbolSize;

            if (iniFormat == -1)
            {
                iniFormat = lookupDMFormat(_datamatrixStream.Count);
                // Pending values need more room, so the next larger row is assumed; beyond row 29
                // no size remains.
                if (successorC40 >= 1 || successorOneC40 >= 1)
                    iniFormat = iniFormat + 1;

                if (iniFormat > 29)
                    iniFormat = -1;
            }
            else if (_datamatrixStream.Count > symbolAttributes[iniFormat, 7])
            {
                iniFormat = lookupDMFormat(_datamatrixStream.Count);
                if (successorC40 >= 1 || successorOneC40 >= 1)
                    iniFormat = iniFormat + 1;

                if (iniFormat > 29)
                    iniFormat = -1;
            }

            if (iniFormat == -1)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1721521821));

            int symbolDataLength = symbolAttributes[iniFormat, 7];
            int successor = -1;

            if (currentCodeStatus == C40_ENCODE)
                successor = successorC40;
            else if (currentCodeStatus == TEXT_ENCODE)
                successor = successorOneC40;

            // Cases by space left and pending values: full with nothing pending needs nothing;
            // otherwise the triple is finished and/or an unlatch is written.
            if (symbolDataLength - _datamatrixStream.Count == 0 && successor == 0)
                return;
            else if (symbolDataLength - _datamatrixStream.Count >= 2 && successor == 2)
            {
                // Two pending values are packed with a third value of 0, then an unlatch follows
                // if space remains. Example: pending 14, 15 → 1600·14 + 40·15 + 1 = 23001 → 89,
                // 217.
                int tmpC40CodeChar =
                    1600 * processC40[0] + 40 * processC40[1] + 1;

                if (currentCodeStatus == TEXT_ENCODE)
                {
                    tmpC40CodeChar =
                        1600 * processOneC40[0] + 40 * processOneC40[1] + 1;
                }

                _datamatrixStream.Add(tmpC40CodeChar / 256);
                _datamatrixStream.Add(tmpC40CodeChar % 256);

                if (symbolDataLength - _datamatrixStream.Count > 0)
                    _datamatrixStream.Add(254);
            }
            else if (symbolDataLength - _datamatrixStream.Count >= 2 && successor == 1)
            {
                // One pending value with room for two: unlatch, then the last input byte as an
                // ASCII codeword (byte + 1).
                _datamatrixStream.Add(254);
                _datamatrixStream.Add(iDataDataMatrixStream[dataLength - 1] + 1);
            }
            else if (symbolDataLength - _datamatrixStream.Count == 1 && successor == 1)
            {
                // Exactly one codeword left: the last byte is written in ASCII without an unlatch,
                // which fills the symbol.
                _datamatrixStream.Add(iDataDataMatrixStream[dataLength - 1] + 1);
            }
            else
            {
                // In every other case only an unlatch is written; EncodeField pads the rest.
                _datamatrixStream.Add(254);
            }
        }
    }

    /// <summary>
    /// Randomizes a pad codeword by its one-based position: value + ((149·spos) mod 253) + 1, less
    /// 254 if over 254. Example: 129 at position 4 gives 129 + 91 = 220.
    /// </summary>
    private int get254(int _inputSrc1, int spos)
    {
        int _tmpVal = ((149 * spos) % 253) + 1;
        int _val = _inputSrc1 + _tmpVal;

        if (_val <= 254)
            return _val;
        else
            return _val - 254;
    }

    /// <summary>
    /// Randomizes a Base256 codeword by its one-based position: value + ((149·spos) mod 255) + 1,
    /// less 256 if over 255. Example: 5 at position 3 gives 5 + 193 = 198.
    /// </summary>
    private int get255state(int _inputSrc1, int spos)
    {
        int _tmpVal = ((149 * spos) % 255) + 1;
        int _val = _inputSrc1 + _tmpVal;

        if (_val <= 255)
            return _val;
        else
            return _val - 256;
    }

    /// <summary>
    /// True only when value is non-empty and its first character is a digit.
    /// </summary>
    private bool CheckDataMatrixData(string value)
    {
        if (value == null || value.Length == 0)
            return false;
        else
            return IsDecimalCharacter(value[0]);
    }

    private bool IsDecimalCharacter(char chr)
    {
        return IsDecimalCharacter((byte)chr);
    }

    /// <summary>
    /// Sentinels cast to byte become 233 and 234, which are not digits.
    /// </summary>
    private bool IsDecimalCharacter(byte bVal)
    {
        return bVal >= (byte)'0' && bVal <= (byte)'9';
    }

    /// <summary>
    /// PadLeft only widens, so a value that needs more than len bits comes back longer. Example:
    /// (1, 4, true) gives "0001".
    /// </summary>
    private string ToBinary(int val, int len, bool fillToLen)
    {
        if (fillToLen)
            return Convert.ToString(val, 2).PadLeft(len, '0');
        else
            return Convert.ToString(val, 2);
    }

    /// <summary>
    /// Encodes an ECI number as 241 plus one, two or three bytes by range. Examples: 100 → 241,
    /// 101; 1000 → 241, 131, 112; 20000 → 241, 192, 15, 62.
    /// </summary>
    private int[] ConvertToASCII41ExtSeq(long value)
    {
        if (value >= 0 && value <= 126)
        {
            int[] encoded = new int[2];
            encoded[0] = 241;
            encoded[1] = (int)value + 1;
            return encoded;
        }
        else if (value >= 127 && value <= 16382)
        {
            int[] encoded = new int[3];
            encoded[0] = 241;
            encoded[1] = ((int)value - 127) / 254 + 128;
            encoded[2] = ((int)value - 127) % 254 + 1;
            return encoded;
        }
        else
        {
            int[] encoded = new int[4];
            encoded[0] = 241;
            encoded[1] = ((int)value - 16383) / 64516 + 192;
            encoded[2] = ((int)value - 16383) / 254 % 254 + 1;
            encoded[3] = ((int)value - 16383) % 254 + 1;
            return encoded;
        }
    }

    /// <summary>
    /// Writes one module key into dataWeave. Positions off the top or left wrap to the opposite
    /// edge with a column or row shift of 4 - (size + 4) mod 8, e.g. 0 for 8 rows and -2 for 10.
    /// </summary>
    private void placeModule(int row, int col, int chr, int bit)
    {
        if (row < 0)
        {
            row += _nRows;
            col += 4 - (_nRows + 4) % 8;
        }
        if (col < 0)
        {
            col += _nColumns;
            row += 4 - (_nColumns + 4) % 8;
        }
        // Key = 10·chr + bit. chr starts at 1, so every key is at least 11 and never collides with
        // the 0/1 markers.
        dataWeave[row * _nColumns + col] = 10 * chr + bit;
    }

    /// <summary>
    /// Places one codeword in an L shape of eight modules, with bit 8 (least significant) at (row,
    /// col) and bit 1 two rows up and two columns left.
    /// </summary>
    private void placeUtah(int row, int col, int chr)
    {
        placeModule(row - 2, col - 2, chr, 1);
        placeModule(row - 2, col - 1, chr, 2);
        placeModule(row - 1, col - 2, chr, 3);
        placeModule(row - 1, col - 1, chr, 4);
        placeModule(row - 1, col, chr, 5);
        placeModule(row, col - 2, chr, 6);
        placeModule(row, col - 1, chr, 7);
        placeModule(row, col, chr, 8);
    }

    /// <summary>
    /// Corner pattern used when the sweep reaches row _nRows at column 0; bits 1–3 go along the
    /// bottom-left and 4–8 along the top-right.
    /// </summary>
    private void placeCorner1(int chr)
    {
        placeModule(_nRows - 1, 0, chr, 1);
        placeModule(_nRows - 1, 1, chr, 2);
        placeModule(_nRows - 1, 2, chr, 3);
        placeModule(0, _nColumns - 2, chr, 4);
        placeModule(0, _nColumns - 1, chr, 5);
        placeModule(1, _nColumns - 1, chr, 6);
        placeModule(2, _nColumns - 1, chr, 7);
        placeModule(3, _nColumns - 1, chr, 8);
    }

    /// <summary>
    /// Corner pattern for row _nRows - 2, column 0 when the column count is not a multiple of 4.
    /// </summary>
    private void placeCorner2(int chr)
    {
        placeModule(_nRows - 3, 0, chr, 1);
        placeModule(_nRows - 2, 0, chr, 2);
        placeModule(_nRows - 1, 0, chr, 3);
        placeModule(0, _nColumns - 4, chr, 4);
        placeModule(0, _nColumns - 3, chr, 5);
        placeModule(0, _nColumns - 2, chr, 6);
        placeModule(0, _nColumns - 1, chr, 7);
        placeModule(1, _nColumns - 1, chr, 8);
    }

    /// <summary>
    /// Corner pattern for row _nRows - 2, column 0 when the column count is 4 mod 8.
    /// </summary>
    private void placeCorner3(int chr)
    {
        placeModule(_nRows - 3, 0, chr, 1);
        placeModule(_nRows - 2, 0, chr, 2);
        placeModule(_nRows - 1, 0, chr, 3);
        placeModule(0, _nColumns - 2, chr, 4);
        placeModule(0, _nColumns - 1, chr, 5);
        placeModule(1, _nColumns - 1, chr, 6);
        placeModule(2, _nColumns - 1, chr, 7);
        placeModule(3, _nColumns - 1, chr, 8);
    }

    /// <summary>
    /// Corner pattern for row _nRows + 4, column 2 when the column count is a multiple of 8.
    /// </summary>
    private void placeCorner4(int chr)
    {
        placeModule(_nRows - 1, 0, chr, 1);
        placeModule(_nRows - 1, _nColumns - 1, chr, 2);
        placeModule(0, _nColumns - 3, chr, 3);
        placeModule(0, _nColumns - 2, chr, 4);
        placeModule(0, _nColumns - 1, chr, 5);
        placeModule(1, _nColumns - 3, chr, 6);
        placeModule(1, _nColumns - 2, chr, 7);
        placeModule(1, _nColumns - 1, chr, 8);
    }

    /// <summary>
    /// Fills dataWeave with codeword numbers starting at 1, beginning at row 4, column 0, and
    /// sweeping alternately up-right and down-left along diagonals two modules apart, with corner
    /// patterns at the fixed trigger points. It stops once both row and column are past the area.
    /// </summary>
    private void placeDataSquences()
    {
        int row, col;
        int chr = 1;
        row = 4;
        col = 0;

        do
        {
            if (row == _nRows && col == 0)
                placeCorner1(chr++);
            if (row == _nRows - 2 && col == 0 && _nColumns % 4 != 0)
                placeCorner2(chr++);
            if (row == _nRows - 2 && col == 0 && _nColumns % 8 == 4)
                placeCorner3(chr++);
            if (row == _nRows + 4 && col == 2 && _nColumns % 8 == 0)
                placeCorner4(chr++);

            //sweep upward diagonally
            do
            {
                // Only unassigned cells start a codeword, so cells already taken by a corner
                // pattern are skipped.
                if (row < _nRows && col >= 0 && dataWeave[row * _nColumns + col] == 0)
                    placeUtah(row, col, chr++);
                row -= 2;
                col += 2;
            } while (row >= 0 && col < _nColumns);
            // Step to the start of the next diagonal, which runs the other way.
            row++;
            col += 3;

            //sweep downward diagonally
            do
            {
                if (row >= 0 && col < _nColumns && dataWeave[row * _nColumns + col] == 0)
                    placeUtah(row, col, chr++);
                row += 2;
                col -= 2;
            } while (row < _nRows && col >= 0);
            row += 3;
            col++;
        } while (row < _nRows || col < _nColumns);

        //fill the unused corner
        if (dataWeave[_nRows * _nColumns - 1] == 0)
            dataWeave[_nRows * _nColumns - 1] = dataWeave[_nRows * _nColumns - _nColumns - 2] = 1;
    }

    /// <summary>
    /// Expands every final codeword into eight module keys. Example: codeword 1 = 142 = 10001110
    /// gives keys 11 true, 12–14 false, 15–17 true, 18 false.
    /// </summary>
    private void SetModuleValues()
    {
        int i, bit;
        int count = finalCodewords.Length;
        for (i = 0; i < count; i++)
        {
            int key;
            string bits = ToBinary(finalCodewords[i], 8, true);
            for (bit = 0; bit < 8; bit++)
            {
                key = (i + 1) * 10 + (bit + 1);
                _dataMatrixStreamModuleValues.Add(key, bits[bit] == '1');
            }
        }
    }

    /// <summary>
    /// Returns every blocks-th stream entry starting at block. Example: 2 blocks and 204 codewords
    /// give block 0 the even indexes and block 1 the odd ones, 102 each.
    /// </summary>
    private int[] GetBlockData(int block, int blocks)
    {
        List<int> blockData = new List<int>();
        for (int i = block; i < _datamatrixStream.Count; i += blocks)
        {
            blockData.Add(_datamatrixStream[i]);
        }
        return blockData.ToArray();
    }

    /// <summary>
    /// Returns the C40 value(s) for one input value: a single value for space (3), digits (4–13)
    /// and capitals (14–39), a shift (0, 1 or 2) plus a value for other ASCII, 1 and 27 for FNC1,
    /// and null for bytes above 127. Example: 'a' gives 2, 1.
    /// </summary>
    private int[] extendedCodeSet_C40(int value)
    {
        int[] codes = new int[1];
        if (value == FNC1_CODE)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = 27;
        }
        else if (value >= 48 && value <= 57)
        {
            codes[0] = 4 + (value - 48);
        }
        else if (value >= 0 && value <= 31)
        {
            codes = new int[2];
            codes[0] = 0;
            codes[1] = value;
        }
        else if (value >= 33 && value <= 47)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = value - 33;
        }
        else if (value >= 58 && value <= 64)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = 15 + (value - 58);
        }
        else if (value >= 91 && value <= 95)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = 22 + (value - 91);
        }
        else if (value == 96)
        {
            codes = new int[2];
            codes[0] = 2;
            codes[1] = 0;
        }
        else if (value == 32)
        {
            codes[0] = 3;
        }
        else if (value >= 65 && value <= 90)
        {
            codes[0] = 14 + (value - 65);
        }
        else if (value >= 97 && value <= 122)
        {
            codes = new int[2];
            codes[0] = 2;
            codes[1] = 1 + (value - 97);
        }
        else if (value >= 123 && value <= 127)
        {
            codes = new int[2];
            codes[0] = 2;
            codes[1] = 27 + (value - 123);
        }
        else
        {
            codes = null;
        }
        return codes;
    }

    /// <summary>
    /// Same as the C40 table but with lower and upper case swapped: lower-case letters are single
    /// values 14–39 and capitals need Shift 3 (2).
    /// </summary>
    private int[] extendedCodeSet_Text(int value)
    {
        int[] codes = new int[1];
        if (value == FNC1_CODE)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = 27;
        }
        else if (value >= 48 && value <= 57)
        {
            codes[0] = 4 + (value - 48);
        }
        else if (value >= 0 && value <= 31)
        {
            codes = new int[2];
            codes[0] = 0;
            codes[1] = value;
        }
        else if (value >= 33 && value <= 47)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = value - 33;
        }
        else if (value >= 58 && value <= 64)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = 15 + (value - 58);
        }
        else if (value >= 91 && value <= 95)
        {
            codes = new int[2];
            codes[0] = 1;
            codes[1] = 22 + (value - 91);
        }
        else if (value == 96)
        {
            codes = new int[2];
            codes[0] = 2;
            codes[1] = 0;
        }
        else if (value == 32)
        {
            codes[0] = 3;
        }
        else if (value >= 97 && value <= 122)
        {
            codes[0] = 14 + (value - 97);
        }
        else if (value >= 65 && value <= 90)
        {
            codes = new int[2];
            codes[0] = 2;
            codes[1] = 1 + (value - 65);
        }
        else if (value >= 123 && value <= 127)
        {
            codes = new int[2];
            codes[0] = 2;
            codes[1] = 27 + (value - 123);
        }
        else
        {
            codes = null;
        }
        return codes;
    }

    /// <summary>
    /// Estimates the codeword cost of each mode over the input from position on and returns the
    /// cheapest. Each mode starts at its latch cost, with the current mode at 0. Every character
    /// adds to the ASCII and Base256 costs and scales the C40 and Text costs. From the fifth
    /// character on, a mode that wins by at least one codeword is returned early; otherwise the
    /// rounded totals decide, ASCII winning ties and C40 being the fallback.
    /// </summary>
    private int optimisedASCII(int position)
    {
        double asciiCount = 0d;
        double c40Count = 1d;
        double textCount = 1d;
        double base256Count = 1.25;

        if (currentCodeStatus != ASCII_ENCODE)
        {
            asciiCount++;
            c40Count++;
            textCount++;
            base256Count++;
        }

        if (currentCodeStatus == C40_ENCODE)
            c40Count = 0d;
        else if (currentCodeStatus == TEXT_ENCODE)
            textCount = 0d;
        else if (currentCodeStatus == BASE256_ENCODE)
            base256Count = 0d;

        int dataLength = iDataDataMatrixStream.Length;
        int value;
        for (int i = position; i < dataLength; i++)
        {
            value = iDataDataMatrixStream[i];

            // ASCII: a digit costs half a codeword (digits pair up), a byte above 127 costs two
            // (upper shift) and anything else costs one; the running half is rounded before whole
            // costs are added.
            if (IsDecimalCharacter((byte)value))
                asciiCount += 0.5;
            else if (value > 127)
                asciiCount = RoundHalfUp(asciiCount) + 2;
            else
                asciiCount = RoundHalfUp(asciiCount) + 1;

            // C40 estimate is scaled by 2/3 for digits and capitals, 8/3 for bytes above 127 and
            // 4/3 for other characters.
            if (IsDecimalCharacter((byte)value) || (value >= 65 && value <= 90))
                c40Count *= 2d / 3d;
            else if (value > 127)
                c40Count *= 8d / 3d;
            else
                c40Count *= 4d / 3d;

            // Text uses the same factors, with lower-case letters in place of capitals.
            if (IsDecimalCharacter((byte)value) || (value >= 97 && value <= 122))
                textCount *= 2d / 3d;
            else if (value > 127)
                textCount *= 8d / 3d;
            else
                textCount *= 4d / 3d;

            // Base256 costs one per byte and four for an FNC1 or ECI sentinel.
            if (value == ECI_CODE || value == FNC1_CODE)
                base256Count += 4d;
            else
                base256Count++;

            // Early decisions need at least five characters examined and a lead of one codeword.
            if (i - position >= 4)
            {
                if (asciiCount + 1d <= c40Count && asciiCount + 1d <= textCount && asciiCount + 1d <= base256Count)
                    return ASCII_ENCODE;
                if (base256Count + 1d <= asciiCount || (base256Count + 1d < textCount && base256Count + 1d < c40Count))
                    return BASE256_ENCODE;
                if (textCount + 1d < asciiCount && textCount + 1d < c40Count && textCount + 1d < base256Count)
                    return TEXT_ENCODE;
                if (c40Count + 1d < asciiCount && c40Count + 1d < textCount && c40Count + 1d < base256Count)
                    return C40_ENCODE;
            }
        }

        asciiCount = RoundHalfUp(asciiCount);
        c40Count = RoundHalfUp(c40Count);
        textCount = RoundHalfUp(textCount);
        base256Count = RoundHalfUp(base256Count);

        if (asciiCount <= c40Count && asciiCount <= textCount && asciiCount <= base256Count)
            return ASCII_ENCODE;
        if (base256Count < asciiCount && base256Count < textCount && base256Count < c40Count)
            return BASE256_ENCODE;
        if (textCount < asciiCount && textCount < c40Count && textCount < base256Count)
            return TEXT_ENCODE;
        return C40_ENCODE;
    }

    /// <summary>
    /// Truncates, then adds one when the fraction is at least 0.5: 2.5 → 3, 2.4 → 2.
    /// </summary>
    private int RoundHalfUp(double value)
    {
        int whole = (int)value;
        if (value - whole >= 0.5)
            return whole + 1;
        return whole;
    }

    /// <summary>
    /// True when the first six characters are two three-digit numbers each in 1–254, e.g. "001254".
    /// A short string, a null value or non-digits make Substring or int.Parse throw, which returns
    /// false.
    /// </summary>
    internal static bool IsStructuredAppendId(string value)
    {
        try
        {
            int first = int.Parse(value.Substring(0, 3));
            int second = int.Parse(value.Substring(3, 3));
            return first >= 1 && first <= 254 && second >= 1 && second <= 254;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// EncodeField always appends Reed-Solomon check words, since every table row has them.
    /// </summary>
    public override bool HasChecksum()
    {
        return true;
    }
}
