/*
 * Turns the text from Code() into a Data Matrix module grid and adds one rectangle per dark module
 * to the layout. BuildBarcode checks the text, then RenderModules calls prepareData. In
 * prepareData, encode expands the text into byte values plus the markers 1001 (FNC1) and 1002
 * (ECI), and encodeDataCodewords packs them into _dataCodewords, letting lookAhead pick modes when
 * the encoding is Auto. prepareData then chooses a row of the versions table, pads the data, adds
 * Reed-Solomon codewords, and places every codeword bit into modules inside the finder pattern.
 * Fields such as encoded, dataPosition, decimalPoints, values and format are written by earlier
 * steps and read by later ones, so the steps must run in this order.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Text;
using Neodynamic.Silverlight;

/// <summary>
/// Extends BarcodeBase: BuildBarcode runs the base build, then draws through AddRectangle or
/// Layout().Bars(), and HasSupplement reports true.
/// </summary>
internal class DataMatrixSymbol : BarcodeBase
{
    //- best arrangement of Data Modules
    //symbolRows, symbolCols, regionRows, regionCols, NumRegions, MappingRows, MappingCols, NumDataWords, NumECWords, BlockDataWords, BlockECWords, NumBlocks
    readonly static short[,] versions = { 
{10, 10, 8, 8, 1, 8, 8, 3, 5, 3, 5, 1}, 
{12, 12, 10, 10, 1, 10, 10, 5, 7, 5, 7, 1}, 
{14, 14, 12, 12, 1, 12, 12, 8, 10, 8, 10, 1}, 
{16, 16, 14, 14, 1, 14, 14, 12, 12, 12, 12, 1}, 
{18, 18, 16, 16, 1, 16, 16, 18, 14, 18, 14, 1}, 
{20, 20, 18, 18, 1, 18, 18, 22, 18, 22, 18, 1}, 
{22, 22, 20, 20, 1, 20, 20, 30, 20, 30, 20, 1}, 
{24, 24, 22, 22, 1, 22, 22, 36, 24, 36, 24, 1}, 
{26, 26, 24, 24, 1, 24, 24, 44, 28, 44, 28, 1}, 
{32, 32, 14, 14, 4, 28, 28, 62, 36, 62, 36, 1}, 
{36, 36, 16, 16, 4, 32, 32, 86, 42, 86, 42, 1}, 
{40, 40, 18, 18, 4, 36, 36, 114, 48, 114, 48, 1}, 
{44, 44, 20, 20, 4, 40, 40, 144, 56, 144, 56, 1}, 
{48, 48, 22, 22, 4, 44, 44, 174, 68, 174, 68, 1}, 
{52, 52, 24, 24, 4, 48, 48, 204, 84, 102, 42, 2},                           
{64, 64, 14, 14, 16, 56, 56, 280, 112, 140, 56, 2},                        
{72, 72, 16, 16, 16, 64, 64, 368, 144, 92, 36, 4},                       
{80, 80, 18, 18, 16, 72, 72, 456, 192, 114, 48, 4}, 
{88, 88, 20, 20, 16, 80, 80, 576, 224, 144, 56, 4}, 
{96, 96, 22, 22, 16, 88, 88, 696, 272, 174, 68, 4},
{104, 104, 24, 24, 16, 96, 96, 816, 336, 136, 56, 6},
{120, 120, 18, 18, 36, 108, 108, 1050, 408, 175, 68, 6}, 
{132, 132, 20, 20, 36, 120, 120, 1304, 496, 163, 62, 8}, 
{144, 144, 22, 22, 36, 132, 132, 1558, 620, 156, 62, 10},
//-Rectangular
{8, 18, 6, 16, 1, 6, 16, 5, 7, 5, 7, 1}, 
{8, 32, 6, 14, 2, 6, 28, 10, 11, 10, 11, 1}, 
{12, 26, 10, 24, 1, 10, 24, 16, 14, 16, 14, 1}, 
{12, 36, 10, 16, 2, 10, 32, 22, 18, 22, 18, 1}, 
{16, 36, 14, 16, 2, 14, 32, 32, 24, 32, 24, 1}, 
{16, 48, 14, 22, 2, 14, 44, 49, 28, 49, 28, 1}, 
};

    /// <summary>
    /// Pattern that BuildBarcode passes to BarcodeBase.IsMatch together with the text.
    /// </summary>
    private static string VALID_CHARS = StringTable.abv(1554887616);

    /// <summary>
    /// Requested encodation. When it is Auto, prepareData overwrites it with the mode that gave the
    /// fewest codewords.
    /// </summary>
    private DataMatrixEncoding encoding;
    /// <summary>
    /// When true, encode treats '~' as the start of an escape sequence. When false, every '~' is
    /// encoded as a plain byte.
    /// </summary>
    private bool eciMode;
    /// <summary>
    /// Final codeword stream: padded data codewords followed by the interleaved error correction
    /// codewords. fillBits turns it into bits.
    /// </summary>
    internal int[] Codewords;
    /// <summary>
    /// Width and height of the mapping matrix (versions columns 6 and 5), which is the symbol
    /// without its finder and separator lines.
    /// </summary>
    private int regCols;
    private int regRows;
    private int modCountCol;
    private int modCountRow;
    /// <summary>
    /// Mapping matrix stored row by row. A cell is 0 while free, 1 for a fixed dark module, and
    /// otherwise 10 * codeword number + bit number.
    /// </summary>
    private int[] codedModules;
    /// <summary>
    /// Full symbol grid, indexed [row, column]. A nonzero cell is drawn as a dark module.
    /// </summary>
    private int[,] modules;
    /// <summary>
    /// Output of encode: byte values 0 to 255 plus the marker values 1001 and 1002.
    /// </summary>
    private int[] encoded;
    /// <summary>
    /// Index in encoded where encodeDataCodewords starts. prepareData moves it past a leading
    /// programming or macro value and a leading FNC1.
    /// </summary>
    private int dataPosition;
    /// <summary>
    /// Grows by one module height for every row that is drawn.
    /// </summary>
    private double offsetY;
    private double lastModuleDrawed;
    private double modPixelSize;
    /// <summary>
    /// Current encodation inside encodeDataCodewords: 1 ASCII, 2 C40, 3 Text, 4 Base 256. lookAhead
    /// reads it to cost a possible switch.
    /// </summary>
    private int encodingMode = 1;
    /// <summary>
    /// Maps the index of each 1002 marker in encoded to its six-digit ECI number.
    /// </summary>
    private Dictionary<int, long> decimalPoints = new Dictionary<int, long>();
    /// <summary>
    /// -1 means choose the smallest fitting size; any other value is a row index into versions.
    /// </summary>
    private int format = -1;
    /// <summary>
    /// Structured append position (1-based) and total symbol count. The header is written only when
    /// the count is above 1.
    /// </summary>
    private int structAppMyIndicator = -1;
    private int structAppCount = -1;
    private string structAppFileID = StringTable.abv(1554887603);
    private List<int> _dataCodewords = new List<int>();
    /// <summary>
    /// Bit values keyed 10 * codeword number + bit number, where bit 1 is the most significant bit.
    /// placeCodewords writes keys of the same form into codedModules.
    /// </summary>
    private Dictionary<int, bool> values = new Dictionary<int, bool>();
    private System.Text.Encoding textEncoding = System.Text.Encoding.UTF8;

    public DataMatrixSymbol()
    {
        // The default module side is twice the value of Utilities.InchesPerPixel().
        modPixelSize = Utilities.InchesPerPixel() * 2d;
        lastModuleDrawed = 0;
    }

    #region Device & Marks props

    public double GetModuleSize()
    {
        return modPixelSize;
    }

    public void SetModuleSize(double value)
    {
        modPixelSize = value;
    }

    public DataMatrixFormat GetFormat()
    {
        // The enum is offset by one from the row index. Example: a stored row index of 4 is
        // returned as enum value 5, and SetFormat maps it back to 4.
        if (format == -1)
            return DataMatrixFormat.Auto;
        else
            return (DataMatrixFormat)(format + 1);
    }

    public void SetFormat(DataMatrixFormat value)
    {
        format = value == DataMatrixFormat.Auto ? -1 : (int)value - 1;
    }

    public DataMatrixEncoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(DataMatrixEncoding value)
    {
        encoding = value;
    }

    public bool GetUseEscapes()
    {
        return eciMode;
    }

    public void SetUseEscapes(bool value)
    {
        eciMode = value;
    }

    public int GetSymbolIndex()
    {
        return structAppMyIndicator;
    }

    /// <summary>
    /// 1-based position of this symbol within a structured append set. prepareData subtracts one
    /// before packing it into four bits.
    /// </summary>
    public void SetSymbolIndex(int value)
    {
        structAppMyIndicator = value;
    }

    public int GetSymbolCount()
    {
        return structAppCount;
    }

    public void SetSymbolCount(int value)
    {
        structAppCount = value;
    }

    public string GetAppendId()
    {
        return structAppFileID;
    }

    /// <summary>
    /// prepareData left-pads the ID to six characters and reads it as two three-digit numbers, each
    /// of which must lie between 1 and 254.
    /// </summary>
    public void SetAppendId(string value)
    {
        structAppFileID = value;
    }

    #endregion

    /// <summary>
    /// Validates the text against VALID_CHARS, runs the base build, then creates and draws the
    /// modules.
    /// </summary>
    internal override void BuildBarcode()
    {
        if (this.Code() == null && this.Code().Length == 0)
            throw new ArgumentException(StringTable.abv(1554885917));

        if (!BarcodeBase.IsMatch(this.Code(), VALID_CHARS))
            throw new ArgumentException(StringTable.abv(1554886000));

        base.BuildBarcode();
        this.RenderModules();
    }

    /// <summary>
    /// Builds the module grid through prepareData, then adds one shape per dark module, row by row,
    /// starting at the current offsetY.
    /// </summary>
    protected virtual void RenderModules()
    {
        //- Prepare data to encode
        this.prepareData();

        double x = 0;
        double y = offsetY;

        // With no adjustment, each dark module becomes one square at (j * size, y + i * size).
        if (this.BarWidthAdjustment() == 0)
        {
            for (int i = 0; i < modCountRow; i++)
            {
                for (int j = 0; j < modCountCol; j++)
                {
                    if (modules[i, j] != 0)
                    {
                        this.AddRectangle(x + modPixelSize * j, y + modPixelSize * i, modPixelSize);
                        lastModuleDrawed = x + modPixelSize * j;
                    }
                }

                offsetY += modPixelSize;
            }

            return;
        }

        // With a nonzero BarWidthAdjustment(), each dark module grows or shrinks toward its right
        // and upper neighbours, so that touching modules merge into one shape with no seams.
        y += BarWidthAdjustment();
        // Hold the neighbours above, to the right and above-right of the current module. A
        // neighbour outside the grid counts as light.
        int imodulesI_1J = 0;
        int imodulesIJp1 = 0;
        int imodulesI_1Jp1 = 0;

        for (int i = 0; i < modCountRow; i++)
        {
            for (int j = 0; j < modCountCol; j++)
            {
                if (modules[i, j] == 0)
                    continue;

                if (i > 0)
                    imodulesI_1J = modules[i - 1, j];
                else
                    imodulesI_1J = 0;

                if (j < modCountCol - 1)
                    imodulesIJp1 = modules[i, j + 1];
                else
                    imodulesIJp1 = 0;

                if ((i > 0) && (j < modCountCol - 1))
                    imodulesI_1Jp1 = modules[i - 1, j + 1];
                else
                    imodulesI_1Jp1 = 0;

                // After the shift of y above, every rectangle's bottom edge lies one adjustment
                // below the module's lower edge. When the module above is dark, the top edge moves
                // down by the same amount and meets that module's extended bottom. Example: size
                // 10, adjustment 2, module (0, 0), offsetY 0 gives a rectangle at (0, 0) that is
                // 12 wide and 12 high.
                if ((imodulesI_1J == 0) && (imodulesIJp1 == 0))
                {
                    Layout().Bars().Add(new BoundingRect(x + modPixelSize * j, y + modPixelSize * i - BarWidthAdjustment(), modPixelSize + BarWidthAdjustment(), modPixelSize + BarWidthAdjustment()));
                }
                else if ((imodulesI_1J == 0) && (imodulesIJp1 != 0))
                {
                    // The right neighbour is dark, so the width stays at one module and the
                    // rectangle meets the neighbour's left edge.
                    Layout().Bars().Add(new BoundingRect(x + modPixelSize * j, y + modPixelSize * i - BarWidthAdjustment(), modPixelSize, modPixelSize + BarWidthAdjustment()));
                }
                else if ((imodulesI_1J != 0) && (imodulesIJp1 == 0))
                {
                    Layout().Bars().Add(new BoundingRect(x + modPixelSize * j, y + modPixelSize * i, modPixelSize + BarWidthAdjustment(), modPixelSize));
                }
                else if ((imodulesI_1Jp1 == 0))
                {
                    // Above and right are dark but above-right is light. This adds the widened
                    // rectangle plus a strip |adjustment| wide beside it, spanning the extended
                    // height.
                    Layout().Bars().Add(new BoundingRect(x + modPixelSize * j, y + modPixelSize * i, modPixelSize + BarWidthAdjustment(), modPixelSize));
                    Layout().Bars().Add(new BoundingRect(x + modPixelSize * j + modPixelSize + BarWidthAdjustment(), y + modPixelSize * i - BarWidthAdjustment(), System.Math.Abs(BarWidthAdjustment()), modPixelSize + BarWidthAdjustment()));
                }
                else
                {
                    Layout().Bars().Add(new BoundingRect(x + modPixelSize * j, y + modPixelSize * i, modPixelSize, modPixelSize));
                }

                lastModuleDrawed = x + modPixelSize * j;
            }

            offsetY += modPixelSize;
        }
    }

    /// <summary>
    /// Expands the text into encoded. Plain characters become their UTF-8 bytes, so 'é' gives 195
    /// and 169. Escapes give values: "~d065" and "~h41" both give 65, "~1" gives 1001, and
    /// "~7000123" gives 1002 with 123 recorded in decimalPoints. Empty or null input returns at
    /// once and leaves encoded unchanged.
    /// </summary>
    void encode(string toEncode)
    {
        if (string.IsNullOrEmpty(toEncode))
            return;

        List<int> result = new System.Collections.Generic.List<int>();

        for (int i = 0, lim = toEncode.Length; i < lim; i++)
        {
            if (eciMode && toEncode[i] == '~')
            {
                // A '~' at the very end of the text has no code after it and is encoded as its own
                // byte.
                if (i + 1 < lim)
                {
                    if (toEncode[i + 1] == '1')
                    {
                        //- Function 1
                        result.Add(1001);
                        i++;
                    }
                    else if (toEncode[i + 1] == 'd')
                    {
                        // Needs exactly three digits after "~d". Byte.Parse throws for values
                        // above 255 (for example "~d300"), and that exception is rethrown as
                        // ArgumentException.
                        if (i + 4 < lim && isDigit(toEncode[i + 2]) && isDigit(toEncode[i + 3]) && isDigit(toEncode[i + 4]))
                        {
                            //- value with range 000-255
                            try
                            {
                                result.Add(Byte.Parse(toEncode.Substring(i + 2, 3)));
                                i += 4;
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.abv(1554885233));
                            }
                        }
                        else
                        {
                            throw new ArgumentException(StringTable.abv(1554885233));
                        }
                    }
                    else if (toEncode[i + 1] == 'h')
                    {
                        // Takes the two characters after "~h" as hexadecimal. Convert.ToInt32
                        // throws on non-hex characters, which becomes an ArgumentException here.
                        if (i + 3 < lim)
                        {
                            //- value with range 00-FF
                            try
                            {
                                int valueHex = Convert.ToInt32(toEncode.Substring(i + 2, 2), 16);
                                if (valueHex > 255)
                                    throw new ArgumentException(StringTable.abv(1554885233));

                                result.Add(valueHex);
                                i += 3;
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.abv(1554885233));
                            }
                        }
                        else
                        {
                            throw new ArgumentException(StringTable.abv(1554885233));
                        }

                    }
                    else if (toEncode[i + 1] == '3')
                    {
                        //- reader programming
                        if (result.Count == 0 && structAppCount <= 1)
                        {
                            // Reader programming is accepted only as the first value and only
                            // outside a structured append set. prepareData later copies it from
                            // encoded[0].
                            result.Add(234);
                            i++;
                        }
                        else
                            throw new ArgumentException(StringTable.abv(1554887645));
                    }
                    else if (toEncode[i + 1] == '5' || toEncode[i + 1] == '6')
                    {
                        //- macro 05 (5) or macro 06 (6)
                        if (result.Count == 0 && structAppCount <= 1)
                        {
                            // Macro values follow the same rule as reader programming: first
                            // position only, and no structured append.
                            result.Add(toEncode[i + 1] == '5' ? 236 : 237);
                            i++;
                        }
                        else
                            throw new ArgumentException(StringTable.abv(1554887426));
                    }
                    else if (toEncode[i + 1] == '~')
                    {
                        //- ~
                        result.Add(toEncode[i + 1]);
                        i++;
                    }
                    else if (toEncode[i + 1] == '7')
                    {
                        //- ECI                        
                        if (i + 7 < lim && isDigit(toEncode[i + 2]) && isDigit(toEncode[i + 3]) && isDigit(toEncode[i + 4]) && isDigit(toEncode[i + 5]) && isDigit(toEncode[i + 6]) && isDigit(toEncode[i + 7]))
                        {
                            try
                            {
                                // "~7" must be followed by six digits, so ECI numbers range from 0
                                // to 999999.
                                long eciValue = Int64.Parse(toEncode.Substring(i + 2, 6));

                                result.Add(1002);
                                // The key is the marker's index in result, which equals its index
                                // in encoded. encodeDataCodewords looks the number up with its own
                                // position pos.
                                decimalPoints.Add(result.Count - 1, eciValue);
                                i += 7;
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.abv(1554885223));
                            }
                        }
                        else
                        {
                            throw new ArgumentException(StringTable.abv(1554885223));
                        }
                    }
                    else
                    {
                        // An unknown escape letter encodes only the '~'. The following character
                        // is handled on the next pass of the loop.
                        result.AddRange(Utilities.ToIntArray(textEncoding.GetBytes(toEncode.Substring(i, 1))));
                    }

                }
                else
                {
                    result.AddRange(Utilities.ToIntArray(textEncoding.GetBytes(toEncode.Substring(i, 1))));
                }
            }
            else
            {
                result.AddRange(Utilities.ToIntArray(textEncoding.GetBytes(toEncode.Substring(i, 1))));
            }
        }

        encoded = result.ToArray();
    }

    /// <summary>
    /// Builds Codewords and modules from Code(). It returns early, leaving the grid unbuilt, when
    /// encode produced nothing, when the append ID is out of range, or when no size fits.
    /// </summary>
    void prepareData()
    {
        encode(this.Code());

        // encode leaves encoded as it was on empty text, so if there was no earlier build it is
        // still null here.
        if (encoded == null)
            return;

        int codeTot, numEC;

        // The structured append header is 233, then one codeword with the position (1-based) in
        // the high nibble and 17 - count in the low nibble, followed by two file-id bytes between
        // 1 and 254. Example: symbol 2 of 3 gives 0001 1110, which is 30.
        if (structAppCount > 1)
        {
            _dataCodewords.Add(233);
            // Subtracting one maps positions 1 to 16 onto the four-bit range 0 to 15.
            string structAppIndicator = ToBinaryString(structAppMyIndicator - 1, 4, true);
            string structAppTotal = ToBinaryString(17 - structAppCount, 4, true);
            _dataCodewords.Add(Convert.ToInt32(structAppIndicator + structAppTotal, 2));
            // Example: "12" is padded to "000012", which gives p1 = 0. That is out of range, so
            // the method returns without building a grid.
            string fileId = structAppFileID.PadLeft(6, '0');
            int p1 = int.Parse(fileId.Substring(0, 3));
            int p2 = int.Parse(fileId.Substring(3, 3));
            if (p1 >= 1 && p1 <= 254 && p2 >= 1 && p2 <= 254)
            {
                _dataCodewords.Add(p1);
                _dataCodewords.Add(p2);
            }
            else
                return;
        }
        //- After create the control indicators then we create the data
        //- indicators according to the first words of read data.        

        string source = this.Code();

        // encode put the programming or macro value at encoded[0]. It is copied as the first data
        // codeword and skipped by moving dataPosition.
        if (eciMode && source.Length > 1 && source[0] == '~' && (source[1] == '3' || source[1] == '5' || source[1] == '6'))
        {
            if (encoded[0] == 236)
                _dataCodewords.Add(236);
            else if (encoded[0] == 237)
                _dataCodewords.Add(237);
            else
                _dataCodewords.Add(234);

            dataPosition++;
        }

        // An FNC1 at the start of the data becomes 232 here, before any mode codewords.
        if (dataPosition < encoded.Length && encoded[dataPosition] == 1001)
        {
            _dataCodewords.Add(232);
            dataPosition++;
        }

        //- Case Encoding Is AUTO we need to guess the best encoding.
        //- We check the encoding modes and select the one that result in 
        //- less codewords when encoding the data.
        if (encoding == DataMatrixEncoding.Auto)
        {
            // autoResult keeps the header codewords so that each trial starts from the same
            // prefix. The first trial runs in Auto mode (mixed, guided by lookAhead). ASCII, Text,
            // C40 and Base 256 follow, and a later trial replaces the best only when it is
            // strictly shorter, so ties keep the earlier mode.
            List<int> autoResult = new System.Collections.Generic.List<int>();
            autoResult.AddRange(this._dataCodewords);

            List<int> bestResult = new System.Collections.Generic.List<int>();
            DataMatrixEncoding bestMode = DataMatrixEncoding.Auto;
            encodeDataCodewords();
            bestResult.AddRange(this._dataCodewords);
            encoding = DataMatrixEncoding.Ascii;
            this._dataCodewords.Clear();
            this._dataCodewords.AddRange(autoResult);
            encodeDataCodewords();

            if (this._dataCodewords.Count < bestResult.Count)
            {
                bestResult.Clear();
                bestResult.AddRange(this._dataCodewords);
                bestMode = encoding;
            }

            encoding = DataMatrixEncoding.Text;
            this._dataCodewords.Clear();
            this._dataCodewords.AddRange(autoResult);
            encodeDataCodewords();

            if (this._dataCodewords.Count < bestResult.Count)
            {
                bestResult.Clear();
                bestResult.AddRange(this._dataCodewords);
                bestMode = encoding;
            }

            encoding = DataMatrixEncoding.C40;
            this._dataCodewords.Clear();
            this._dataCodewords.AddRange(autoResult);
            encodeDataCodewords();

            if (this._dataCodewords.Count < bestResult.Count)
            {
                bestResult.Clear();
                bestResult.AddRange(this._dataCodewords);
                bestMode = encoding;
            }

            encoding = DataMatrixEncoding.Base256;
            this._dataCodewords.Clear();
            this._dataCodewords.AddRange(autoResult);
            encodeDataCodewords();

            if (this._dataCodewords.Count < bestResult.Count)
            {
                bestResult.Clear();
                bestResult.AddRange(this._dataCodewords);
                bestMode = encoding;
            }

            this._dataCodewords.Clear();
            this._dataCodewords.AddRange(bestResult);
            // encoding keeps the winning mode after this method returns. It may still be Auto if
            // the mixed trial won.
            encoding = bestMode;
        }
        else
        {
            encodeDataCodewords();
        }

        // searchVersion scans the table in order and returns the first row that fits. Every
        // rectangular capacity (at most 49) is below that of a later square row, so Auto never
        // selects a rectangle. A fixed format that is too small is replaced in the same way.
        if (format == -1)
        {
            format = searchVersion(this._dataCodewords.Count);
        }
        else if ((this._dataCodewords.Count) > versions[format, 7])
        {
            format = searchVersion(this._dataCodewords.Count);
        }

        // No row holds this many data codewords, so no grid is built.
        if (format == -1)
            return;

        codeTot = versions[format, 7];

        //- We need to be sure to fit in size
        if (codeTot > this._dataCodewords.Count)
        {
            // Fills up to the capacity with 129 followed by pseudo-random pads, using 1-based
            // positions. Example: capacity 8 with 5 data codewords gives 129 at position 6, then
            // getPadByte(129, 7) = 161 and getPadByte(129, 8) = 56.
            this._dataCodewords.Add(129);

            if (codeTot > this._dataCodewords.Count)
            {
                int limit = this._dataCodewords.Count + 1;

                for (int i = limit; i <= codeTot; i++)
                {
                    //-put the pad codewords
                    this._dataCodewords.Add(getPadByte(129, i));
                }
            }
        }

        numEC = versions[format, 8];
        this.Codewords = new int[codeTot + numEC];
        int order = 301;

        //-generate the error correction
        if (numEC > 0)
        {
            //-instance of the Reed-Solomon class
            ReedSolomonEncoder rs = new ReedSolomonEncoder();
            rs.InitTables(order);

            int numBlocks, eBlock;
            int eBlockNum;
            int[] tempBlock;
            int[] encodedBlock;
            int[] aux = null;
            int numDataBlock;

            // Data codeword n belongs to block n mod numBlocks; getBlock collects every
            // numBlocks-th value. Error correction codeword j of block i is written to aux[i + j *
            // numBlocks], interleaving the blocks.
            numBlocks = versions[format, 11];
            eBlock = versions[format, 9];
            eBlockNum = versions[format, 10];
            aux = new int[numEC];

            for (int i = 0; i < numBlocks; i++)
            {
                // Only the 144 x 144 row has 10 blocks. Its last two blocks carry 155 data
                // codewords instead of 156, giving 8 * 156 + 2 * 155 = 1558.
                if (numBlocks == 10 && i >= 8)
                    eBlock = 155;

                tempBlock = new int[eBlock + eBlockNum + 1];
                encodedBlock = getBlock(i, numBlocks);
                System.Array.Copy(encodedBlock, tempBlock, eBlock);
                rs.BuildGenerator(eBlockNum, 1);
                rs.Encode(ref tempBlock, eBlock);
                numDataBlock = encodedBlock.Length;
                int u = i;

                // In the 10-block case, blocks 0 to 7 start their error correction at offsets 2 to
                // 9, and blocks 8 and 9 start at offsets 0 and 1.
                if (numBlocks == 10)
                {
                    if (i <= 7)
                        u = i + 2;
                    else
                        u = i - 8;
                }

                for (int j = u; j < numEC; j = j + numBlocks)
                {
                    // The error correction symbols are read from tempBlock starting right after
                    // the block's data codewords.
                    aux[j] = tempBlock[numDataBlock];
                    numDataBlock++;
                }
            }

            // Codewords ends up as the data codewords followed by the interleaved error correction
            // codewords.
            System.Array.Copy(this._dataCodewords.ToArray(), this.Codewords, this._dataCodewords.Count);
            System.Array.Copy(aux, 0, this.Codewords, this._dataCodewords.Count, aux.Length);
        }

        //-now the dimensions of the barcode are defined
        regRows = versions[format, 5];
        regCols = versions[format, 6];
        // A fresh zeroed matrix; placeCodewords treats 0 as a free cell.
        codedModules = new int[regRows * regCols];
        placeCodewords();
        fillBits();
        modCountRow = versions[format, 0];
        modCountCol = versions[format, 1];
        modules = new int[modCountRow, modCountCol];

        //-generate the architecture of arrangement
        int intRegRows = versions[format, 2] + 2;
        int intRegCols = versions[format, 3] + 2;
        int interRegs = versions[format, 4];

        for (int i = 0; i < modCountRow; i++)
        {
            for (int j = 0; j < modCountCol; j++)
            {
                // Column 0 and the last row (set below) are solid. Row 0 is dark on even columns,
                // and the last column is dark on odd rows.
                if ((((j % 2) == 0) && (i % (intRegCols) == 0)) || ((j == (modCountCol - 1)) && ((i % 2) != 0)) || (j == 0))
                    modules[i, j] = 1;

                // With several regions, extra edges are drawn. Example 32 x 32 with step 16:
                // column 15 alternates, column 16 is solid, row 15 is solid (set when i is 16) and
                // row 16 alternates.
                if (interRegs > 1)
                {
                    if ((j % 2) == 0 && (j % (intRegCols) == 0))
                        modules[i, j] = 1;

                    if (i > 0 && i < (modCountRow - 2) && i % (intRegRows) == 0)
                        modules[i - 1, j] = 1;

                    if ((j + 1) % intRegCols == 0 && (i % 2) != 0)
                        modules[i, j] = 1;
                }

                if (i == (modCountRow - 1))
                    modules[i, j] = 1;
            }
        }

        intRegRows = intRegRows - 2;
        intRegCols = intRegCols - 2;

        //-now start modules arragenment wit the codes
        int l = 1;
        int k = 1;

        for (int ir = 0; ir < regRows; ir++)
        {
            for (int i = 0; i < regCols; i++)
            {
                int data1 = this.codedModules[ir * regCols + i];

                // A value of 0 or 1 is a fixed module; any other value is a codeword bit that is
                // looked up in values. A key with no entry leaves the cell as it is.
                if (data1 == 0)
                    modules[l, k] = 0;
                else if (data1 == 1)
                    modules[l, k] = 1;
                else
                {
                    if (values.ContainsKey(data1))
                    {
                        if (values[data1])
                        {
                            modules[l, k] = 1;
                        }
                        else
                            modules[l, k] = 0;
                    }
                }

                // After the last column of a region, k skips the two edge columns. Example 32 x
                // 32: after mapping column 13, k jumps from 14 to 17.
                if ((i > 0) && ((i + 1) % intRegCols == 0))
                    k += 3;
                else
                    k++;
            }

            k = 1;

            if ((ir > 0) && ((ir + 1) % intRegRows == 0))
                l += 3;
            else
                l++;
        }

        return;
    }

    /// <summary>
    /// Returns the index of the first row whose data capacity is at least numCodewords, or -1 when
    /// the count is above 1558.
    /// </summary>
    private int searchVersion(int numCodewords)
    {
        int result = -1;

        for (int i = 0, lim = versions.GetLength(0); i < lim; i++)
        {
            if (versions[i, 7] >= numCodewords)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Packs three values a, b, c into 1600a + 40b + c + 1 and writes it as two bytes. Example 'A',
    /// 'B', 'C' in C40 (14, 15, 16) gives 23017, written as 89 and 233. The remaining values then
    /// shift left by three, and count drops by 3.
    /// </summary>
    private void addTriplet(int[] tripletValues, ref int count, List<bool> base256Flags)
    {
        int packed = 1600 * tripletValues[0] + 40 * tripletValues[1] + tripletValues[2] + 1;
        _dataCodewords.Add(packed / 256);
        _dataCodewords.Add(packed % 256);
        base256Flags.Add(false);
        base256Flags.Add(false);

        for (int i = 0; i < 5; i++)
            tripletValues[i] = tripletValues[i + 3];

        tripletValues[5] = 0;
        tripletValues[6] = 0;
        tripletValues[7] = 0;
        count -= 3;
    }

    /// <summary>
    /// Appends the data codewords for encoded[dataPosition..] to _dataCodewords. base256Flags runs
    /// in step with _dataCodewords and marks Base 256 bytes, which later receive length fields and
    /// randomizing. It throws when more than 1558 codewords are produced.
    /// </summary>
    private void encodeDataCodewords()
    {
        int length = encoded.Length;
        int[] c40Values = new int[8];
        int[] textValues = new int[8];
        int[] c40Chars, textChars;
        int[] eciCodewords = null;
        bool hasBase256 = false;
        // Pre-filled with false for the header codewords already present, so that the indexes
        // match _dataCodewords.
        List<bool> base256Flags = new List<bool>(new bool[_dataCodewords.Count]);
        int pos = dataPosition;
        int c40Count = 0;
        int textCount = 0;
        int nextMode;
        bool modeLatched;

        // Any ECI forces ASCII, and this changes the field itself, including during the Auto
        // trials.
        if (decimalPoints.Count > 0)
            encoding = DataMatrixEncoding.Ascii;

        //-latch to the selected encodation
        if (encoding == DataMatrixEncoding.C40)
        {
            encodingMode = 2;
            _dataCodewords.Add(230);
            base256Flags.Add(false);
        }
        else if (encoding == DataMatrixEncoding.Text)
        {
            encodingMode = 3;
            _dataCodewords.Add(239);
            base256Flags.Add(false);
        }
        else if (encoding == DataMatrixEncoding.Base256)
        {
            encodingMode = 4;
            _dataCodewords.Add(231);
            base256Flags.Add(false);
        }
        else
        {
            encodingMode = 1;
        }

        // -1 disables switching, so a fixed mode stays latched for the whole input. Auto starts
        // from ASCII.
        if (encoding == DataMatrixEncoding.Auto)
            nextMode = 1;
        else
            nextMode = -1;

        modeLatched = false;

        while (pos < length)
        {
            //-ASCII
            if (encodingMode == 1)
            {
                if (encoded[pos] == 1002)
                {
                    // An ECI is written as 241 followed by one to three bytes from encodeEci.
                    eciCodewords = encodeEci(decimalPoints[pos]);
                    _dataCodewords.AddRange(eciCodewords);
                    pos++;

                    for (int i = 0; i < eciCodewords.Length; i++)
                        base256Flags.Add(false);
                }
                else if (isDigit((byte)encoded[pos]) && pos + 1 < length && isDigit((byte)encoded[pos + 1]))
                {
                    //-digit pair
                    _dataCodewords.Add(130 + ((encoded[pos] - 48) * 10 + (encoded[pos + 1] - 48)));
                    pos += 2;
                    base256Flags.Add(false);
                }
                else
                {
                    if (encoding == DataMatrixEncoding.Auto)
                        nextMode = lookAhead(pos);

                    // A switch writes only the latch codeword and does not consume pos. The mode
                    // block below handles the same value in this same pass.
                    if (nextMode > -1 && nextMode != 1)
                    {
                        switch (nextMode)
                        {
                            case 2:
                                _dataCodewords.Add(230);
                                base256Flags.Add(false);
                                break;
                            case 3:
                                _dataCodewords.Add(239);
                                base256Flags.Add(false);
                                break;
                            case 4:
                                _dataCodewords.Add(231);
                                base256Flags.Add(false);
                                break;
                        }

                        encodingMode = nextMode;
                        modeLatched = true;
                    }
                    else
                    {
                        if (encoded[pos] == 1001)
                        {
                            _dataCodewords.Add(232);
                            base256Flags.Add(false);
                        }
                        else if (encoded[pos] > 127)
                        {
                            //-upper shift
                            _dataCodewords.Add(235);
                            _dataCodewords.Add(encoded[pos] - 128 + 1);
                            base256Flags.Add(false);
                            base256Flags.Add(false);
                        }
                        else
                        {
                            // ASCII stores value + 1, so 'A' (65) becomes 66.
                            _dataCodewords.Add(encoded[pos] + 1);
                            base256Flags.Add(false);
                        }

                        pos++;
                    }
                }
            }

            //-C40
            if (encodingMode == 2)
            {
                // In Auto, lookAhead is asked again only at a triplet boundary and not right after
                // latching.
                if (c40Count == 0 && encoding == DataMatrixEncoding.Auto && !modeLatched)
                    nextMode = lookAhead(pos);

                // Unlatching writes 254 and returns to ASCII without consuming pos.
                if (nextMode > -1 && nextMode != 2)
                {
                    //-unlatch
                    _dataCodewords.Add(254);
                    nextMode = 1;
                    encodingMode = nextMode;
                    base256Flags.Add(false);
                }
                else
                {
                    c40Chars = getC40Values(encoded[pos]);

                    // Values above 127 have no C40 entry. They become shift 2 (1), upper shift
                    // (30), then the value of byte - 128. Example: 193 gives 1, 30, 14.
                    if (c40Chars == null)
                    {
                        c40Values[c40Count] = 1;
                        c40Count++;
                        c40Values[c40Count] = 30;
                        c40Count++;
                        c40Chars = getC40Values(encoded[pos] - 128);
                        c40Values[c40Count] = c40Chars[0];
                        c40Count++;
                    }
                    else
                    {
                        c40Values[c40Count] = c40Chars[0];
                        c40Count++;
                    }

                    if (c40Chars.Length > 1)
                    {
                        c40Values[c40Count] = c40Chars[1];
                        c40Count++;
                    }

                    // Every complete group of three values is written at once as two codewords. Up
                    // to two values stay pending.
                    while (c40Count >= 3)
                    {
                        addTriplet(c40Values, ref c40Count, base256Flags);
                        modeLatched = false;
                    }

                    if (pos + 1 == length && c40Count >= 3)
                    {
                        addTriplet(c40Values, ref c40Count, base256Flags);
                        modeLatched = false;
                    }

                    pos++;
                }
            }

            //-Text
            if (encodingMode == 3)
            {
                if (textCount == 0 && encoding == DataMatrixEncoding.Auto && !modeLatched)
                    nextMode = lookAhead(pos);

                // An ECI marker forces a return to ASCII, where it is encoded.
                if (encoded[pos] == 1002)
                    nextMode = 1;

                if (nextMode > -1 && nextMode != 3)
                {
                    //-unlatch
                    _dataCodewords.Add(254);
                    nextMode = 1;
                    encodingMode = nextMode;
                    base256Flags.Add(false);
                }
                else
                {
                    textChars = getTextValues(encoded[pos]);

                    if (textChars == null)
                    {
                        textValues[textCount] = 1;
                        textCount++;
                        textValues[textCount] = 30;
                        textCount++;
                        textChars = getTextValues(encoded[pos] - 128);
                        textValues[textCount] = textChars[0];
                        textCount++;
                    }
                    else
                    {
                        textValues[textCount] = textChars[0];
                        textCount++;
                    }

                    if (textChars.Length > 1)
                    {
                        textValues[textCount] = textChars[1];
                        textCount++;
                    }

                    while (textCount >= 3)
                    {
                        addTriplet(textValues, ref textCount, base256Flags);
                        modeLatched = false;
                    }

                    if (pos + 1 == length && textCount >= 3)
                    {
                        addTriplet(textValues, ref textCount, base256Flags);
                        modeLatched = false;
                    }

                    pos++;
                }
            }

            //-Base 256
            if (encodingMode == 4)
            {
                if (encoding == DataMatrixEncoding.Auto && !modeLatched)
                    nextMode = lookAhead(pos);

                // Base 256 copies the raw byte and flags it. Leaving Base 256 writes no codeword,
                // because the run is closed by the length field added below.
                if ((nextMode > -1 && nextMode == 4) || encoding == DataMatrixEncoding.Base256)
                {
                    hasBase256 = true;
                    _dataCodewords.Add(encoded[pos]);
                    pos++;
                    base256Flags.Add(true);
                }
                else
                {
                    nextMode = 1;
                    encodingMode = nextMode;
                    modeLatched = false;
                }
            }

            // 1558 is the largest data capacity in versions.
            if (base256Flags.Count > 1558)
                throw new ArgumentOutOfRangeException(StringTable.abv(1554887458));
        }

        if (hasBase256)
        {
            //-insert the length of each Base 256 run
            int count = base256Flags.Count;

            for (int i = 0; i < count; i++)
            {
                // Inserts a length field before the first codeword of each Base 256 run. Example:
                // a run of 5 gets 5, and a run of 300 gets 250 and 50.
                if (base256Flags[i] && (i == 0 || !base256Flags[i - 1]))
                {
                    int runLength = 0;

                    while (runLength + i < count && base256Flags[runLength + i])
                        runLength++;

                    if (runLength <= 249)
                    {
                        _dataCodewords.Insert(i, runLength);
                        base256Flags.Insert(i, true);
                        count++;
                    }
                    else
                    {
                        _dataCodewords.Insert(i, runLength / 250 + 249);
                        _dataCodewords.Insert(i + 1, runLength % 250);
                        base256Flags.Insert(i, true);
                        base256Flags.Insert(i + 1, true);
                        count += 2;
                    }
                }
            }

            // Every flagged codeword, length fields included, is randomized with its 1-based
            // position in _dataCodewords.
            for (int i = 0; i < count; i++)
            {
                if (base256Flags[i])
                    _dataCodewords[i] = randomize255(_dataCodewords[i], i + 1);
            }
        }

        if (encodingMode == 2 || encodingMode == 3)
        {
            int capacity = 0;
            int version = format;

            // Estimates the final symbol to learn how much room is left for closing C40 or Text.
            // Pending values count as needing the next larger row.
            if (version == -1)
            {
                version = searchVersion(_dataCodewords.Count);

                if (c40Count >= 1 || textCount >= 1)
                    version++;

                if (version > 29)
                    version = -1;
            }
            else if (_dataCodewords.Count > versions[version, 7])
            {
                version = searchVersion(_dataCodewords.Count);

                if (c40Count >= 1 || textCount >= 1)
                    version++;

                if (version > 29)
                    version = -1;
            }

            if (version == -1)
                throw new ArgumentOutOfRangeException(StringTable.abv(1554887458));

            capacity = versions[version, 7];
            int remaining = -1;

            if (encodingMode == 2)
                remaining = c40Count;
            else if (encodingMode == 3)
                remaining = textCount;

            // When the symbol is exactly full and nothing is pending, no unlatch is needed.
            if (capacity - _dataCodewords.Count == 0 && remaining == 0)
                return;

            if (capacity - _dataCodewords.Count >= 2 && remaining == 2)
            {
                // Two pending values are packed with 0 as the third value. Example 'A', 'B' gives
                // 1600 * 14 + 40 * 15 + 1 = 23001, written as 89 and 217.
                int packed = 1600 * c40Values[0] + 40 * c40Values[1] + 1;

                if (encodingMode == 3)
                    packed = 1600 * textValues[0] + 40 * textValues[1] + 1;

                _dataCodewords.Add(packed / 256);
                _dataCodewords.Add(packed % 256);

                if (capacity - _dataCodewords.Count > 0)
                {
                    _dataCodewords.Add(254);
                    return;
                }
            }
            else
            {
                // A single pending value is written again in ASCII from the last input byte: after
                // an unlatch when two codewords are free, or without one when exactly one is free.
                if (capacity - _dataCodewords.Count >= 2 && remaining == 1)
                {
                    _dataCodewords.Add(254);
                    _dataCodewords.Add(encoded[length - 1] + 1);
                    return;
                }

                if (capacity - _dataCodewords.Count == 1 && remaining == 1)
                {
                    _dataCodewords.Add(encoded[length - 1] + 1);
                    return;
                }

                _dataCodewords.Add(254);
            }
        }
    }

    private int getPadByte(int padValue, int position)
    {
        // Adds a pseudo-random 1 to 253 derived from the position, then wraps results above 254.
        // Example: position 7 gives 32, so a pad of 129 becomes 161.
        int pseudoRandom = 149 * position % 253 + 1;
        int result = padValue + pseudoRandom;

        if (result <= 254)
            return result;

        return result - 254;
    }

    private int randomize255(int value, int position)
    {
        // Adds a pseudo-random 1 to 255 and wraps above 255. Example: value 5 at position 3 gives
        // 149 * 3 % 255 + 1 = 193, then 198. Value 100 at the same position gives 293 - 256 = 37.
        int pseudoRandom = 149 * position % 255 + 1;
        int result = value + pseudoRandom;

        if (result <= 255)
            return result;

        return result - 256;
    }

    private bool startsWithDigit(string text)
    {
        if (text == null || text.Length == 0)
            return false;

        return isDigit(text[0]);
    }

    private bool isDigit(char c)
    {
        return isDigit((byte)c);
    }

    private bool isDigit(byte b)
    {
        return b >= 48 && b <= 57;
    }

    private string ToBinaryString(int value, int width, bool pad)
    {
        // Pads on the left to the given width. A value needing more bits than the width comes back
        // longer.
        if (pad)
            return Convert.ToString(value, 2).PadLeft(width, '0');

        return Convert.ToString(value, 2);
    }

    private int[] encodeEci(long value)
    {
        // One, two or three bytes follow 241, depending on the range. Example: 3 gives 241, 4;
        // 1000 gives 241, 131, 112; 20000 gives 241, 192, 15, 62.
        if (value >= 0 && value <= 126)
            return new int[] { 241, (int)value + 1 };

        if (value >= 127 && value <= 16382)
            return new int[] { 241, ((int)value - 127) / 254 + 128, ((int)value - 127) % 254 + 1 };

        return new int[] { 241, ((int)value - 16383) / 64516 + 192, ((int)value - 16383) / 254 % 254 + 1, ((int)value - 16383) % 254 + 1 };
    }

    /// <summary>
    /// Wraps coordinates that fall off the top or left edge of the mapping matrix and shifts them
    /// to the opposite side. Example: with 10 rows, row -1 becomes row 9 and col shifts by 4 - 14 %
    /// 8 = -2. Stores 10 * chr + bit, so codeword 3, bit 5 is stored as 35.
    /// </summary>
    private void placeModule(int row, int col, int chr, int bit)
    {
        if (row < 0)
        {
            row += regRows;
            col += 4 - (regRows + 4) % 8;
        }

        if (col < 0)
        {
            col += regCols;
            row += 4 - (regCols + 4) % 8;
        }

        codedModules[row * regCols + col] = 10 * chr + bit;
    }

    /// <summary>
    /// Places the eight bits of codeword chr in a block two columns wide and three rows tall that
    /// ends at (row, col). Bit 8, the least significant, goes at (row, col).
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

    private void corner1(int chr)
    {
        placeModule(regRows - 1, 0, chr, 1);
        placeModule(regRows - 1, 1, chr, 2);
        placeModule(regRows - 1, 2, chr, 3);
        placeModule(0, regCols - 2, chr, 4);
        placeModule(0, regCols - 1, chr, 5);
        placeModule(1, regCols - 1, chr, 6);
        placeModule(2, regCols - 1, chr, 7);
        placeModule(3, regCols - 1, chr, 8);
    }

    private void corner2(int chr)
    {
        placeModule(regRows - 3, 0, chr, 1);
        placeModule(regRows - 2, 0, chr, 2);
        placeModule(regRows - 1, 0, chr, 3);
        placeModule(0, regCols - 4, chr, 4);
        placeModule(0, regCols - 3, chr, 5);
        placeModule(0, regCols - 2, chr, 6);
        placeModule(0, regCols - 1, chr, 7);
        placeModule(1, regCols - 1, chr, 8);
    }

    private void corner3(int chr)
    {
        placeModule(regRows - 3, 0, chr, 1);
        placeModule(regRows - 2, 0, chr, 2);
        placeModule(regRows - 1, 0, chr, 3);
        placeModule(0, regCols - 2, chr, 4);
        placeModule(0, regCols - 1, chr, 5);
        placeModule(1, regCols - 1, chr, 6);
        placeModule(2, regCols - 1, chr, 7);
        placeModule(3, regCols - 1, chr, 8);
    }

    private void corner4(int chr)
    {
        placeModule(regRows - 1, 0, chr, 1);
        placeModule(regRows - 1, regCols - 1, chr, 2);
        placeModule(0, regCols - 3, chr, 3);
        placeModule(0, regCols - 2, chr, 4);
        placeModule(0, regCols - 1, chr, 5);
        placeModule(1, regCols - 3, chr, 6);
        placeModule(1, regCols - 2, chr, 7);
        placeModule(1, regCols - 1, chr, 8);
    }

    /// <summary>
    /// Walks the mapping matrix in diagonal sweeps, starting at row 4, column 0, and numbers the
    /// codewords from 1 in the order they are placed. The corner shapes run only at the positions
    /// and matrix widths their conditions test, and a cell is used only while it is still 0.
    /// </summary>
    private void placeCodewords()
    {
        int row, col;
        int chr = 1;
        row = 4;
        col = 0;

        do
        {
            if (row == regRows && col == 0)
                corner1(chr++);

            if (row == regRows - 2 && col == 0 && regCols % 4 != 0)
                corner2(chr++);

            if (row == regRows - 2 && col == 0 && regCols % 8 == 4)
                corner3(chr++);

            if (row == regRows + 4 && col == 2 && regCols % 8 == 0)
                corner4(chr++);

            //-sweep upward diagonally
            do
            {
                if (row < regRows && col >= 0 && codedModules[row * regCols + col] == 0)
                    placeUtah(row, col, chr++);

                row -= 2;
                col += 2;
            } while (row >= 0 && col < regCols);

            row++;
            col += 3;

            //-sweep downward diagonally
            do
            {
                if (row >= 0 && col < regCols && codedModules[row * regCols + col] == 0)
                    placeUtah(row, col, chr++);

                row += 2;
                col -= 2;
            } while (row < regRows && col >= 0);

            row += 3;
            col++;
        } while (row < regRows || col < regCols);

        //-fill the unused lower right corner
        if (codedModules[regRows * regCols - 1] == 0)
            codedModules[regRows * regCols - 1] = codedModules[regRows * regCols - regCols - 2] = 1;
    }

    /// <summary>
    /// Splits each codeword into eight bits, most significant first. Example: the first codeword 66
    /// (01000010) sets keys 12 and 17 to true.
    /// </summary>
    private void fillBits()
    {
        int count = Codewords.Length;

        for (int i = 0; i < count; i++)
        {
            string bits = ToBinaryString(Codewords[i], 8, true);

            for (int j = 0; j < 8; j++)
                values.Add((i + 1) * 10 + (j + 1), bits[j] == '1');
        }
    }

    /// <summary>
    /// Collects every step-th data codeword beginning at start. With 2 blocks, block 1 gets indexes
    /// 1, 3, 5 and so on.
    /// </summary>
    private int[] getBlock(int start, int step)
    {
        List<int> block = new List<int>();

        for (int i = start; i < _dataCodewords.Count; i += step)
            block.Add(_dataCodewords[i]);

        return block.ToArray();
    }

    /// <summary>
    /// Maps one value to C40 values. The basic set is space 3, digits 4 to 13 and A to Z 14 to 39.
    /// Shift 1 (0) covers controls, shift 2 (1) covers punctuation and FNC1, and shift 3 (2) covers
    /// lowercase. Example: '!' gives {1, 0} and 'a' gives {2, 1}. Values above 127 return null.
    /// </summary>
    private int[] getC40Values(int value)
    {
        int[] result = new int[1];

        if (value == 1001)
            result = new int[] { 1, 27 };
        else if (value >= 48 && value <= 57)
            result[0] = 4 + (value - 48);
        else if (value >= 0 && value <= 31)
            result = new int[] { 0, value };
        else if (value >= 33 && value <= 47)
            result = new int[] { 1, value - 33 };
        else if (value >= 58 && value <= 64)
            result = new int[] { 1, 15 + (value - 58) };
        else if (value >= 91 && value <= 95)
            result = new int[] { 1, 22 + (value - 91) };
        else if (value == 96)
            result = new int[] { 2, 0 };
        else if (value == 32)
            result[0] = 3;
        else if (value >= 65 && value <= 90)
            result[0] = 14 + (value - 65);
        else if (value >= 97 && value <= 122)
            result = new int[] { 2, 1 + (value - 97) };
        else if (value >= 123 && value <= 127)
            result = new int[] { 2, 27 + (value - 123) };
        else
            result = null;

        return result;
    }

    /// <summary>
    /// Same as C40 except that lowercase is in the basic set and uppercase moves to shift 3.
    /// Example: 'a' gives {14} and 'A' gives {2, 1}.
    /// </summary>
    private int[] getTextValues(int value)
    {
        int[] result = new int[1];

        if (value == 1001)
            result = new int[] { 1, 27 };
        else if (value >= 48 && value <= 57)
            result[0] = 4 + (value - 48);
        else if (value >= 0 && value <= 31)
            result = new int[] { 0, value };
        else if (value >= 33 && value <= 47)
            result = new int[] { 1, value - 33 };
        else if (value >= 58 && value <= 64)
            result = new int[] { 1, 15 + (value - 58) };
        else if (value >= 91 && value <= 95)
            result = new int[] { 1, 22 + (value - 91) };
        else if (value == 96)
            result = new int[] { 2, 0 };
        else if (value == 32)
            result[0] = 3;
        else if (value >= 97 && value <= 122)
            result[0] = 14 + (value - 97);
        else if (value >= 65 && value <= 90)
            result = new int[] { 2, 1 + (value - 65) };
        else if (value >= 123 && value <= 127)
            result = new int[] { 2, 27 + (value - 123) };
        else
            result = null;

        return result;
    }

    /// <summary>
    /// Estimates the codewords each mode would need from start onward. The current mode starts at
    /// 0, and the others pay for a latch, plus an unlatch when not in ASCII. After four values, a
    /// mode that wins by a full codeword returns early; otherwise the rounded totals decide.
    /// Example: "ABCDEF" seen from ASCII costs ASCII 6 and C40 5, so the result is 2.
    /// </summary>
    private int lookAhead(int start)
    {
        double asciiCount = 0d;
        double c40Count = 1d;
        double textCount = 1d;
        double base256Count = 1.25;

        if (encodingMode != 1)
        {
            asciiCount++;
            c40Count++;
            textCount++;
            base256Count++;
        }

        if (encodingMode == 2)
            c40Count = 0d;
        else if (encodingMode == 3)
            textCount = 0d;
        else if (encodingMode == 4)
            base256Count = 0d;

        int length = encoded.Length;
        int value;
        int processed = 0;

        for (int i = start; i < length; i++)
        {
            value = encoded[i];
            processed++;

            // ASCII costs half a codeword per digit, two for a byte above 127, and one otherwise.
            // Rounding up first keeps a digit pair from being split.
            if (isDigit((byte)value))
                asciiCount += 0.5;
            else if (value > 127)
                asciiCount = ceiling(asciiCount) + 2;
            else
                asciiCount = ceiling(asciiCount) + 1;

            // C40 costs 2/3 for values in its basic set, 4/3 for shifted values and 8/3 for bytes
            // above 127.
            if (isDigit((byte)value) || (value >= 65 && value <= 90) || value == 32)
                c40Count += 2d / 3d;
            else if (value > 127)
                c40Count += 8d / 3d;
            else
                c40Count += 4d / 3d;

            if (isDigit((byte)value) || (value >= 97 && value <= 122) || value == 32)
                textCount += 2d / 3d;
            else if (value > 127)
                textCount += 8d / 3d;
            else
                textCount += 4d / 3d;

            if (value == 1002 || value == 1001)
                base256Count += 4d;
            else
                base256Count++;

            if (processed >= 4)
            {
                if (asciiCount + 1d <= Math.Min(Math.Min(base256Count, textCount), c40Count))
                    return 1;

                if (base256Count + 1d <= asciiCount || base256Count < Math.Min(textCount, c40Count))
                    return 4;

                if (textCount + 1d < Math.Min(Math.Min(base256Count, asciiCount), c40Count))
                    return 3;

                if (c40Count + 1d < Math.Min(Math.Min(base256Count, textCount), asciiCount))
                    return 2;
            }
        }

        int result = 1;
        asciiCount = ceiling(asciiCount);
        c40Count = ceiling(c40Count);
        textCount = ceiling(textCount);
        base256Count = ceiling(base256Count);

        if (asciiCount <= Math.Min(Math.Min(base256Count, textCount), c40Count))
            result = 1;
        else if (base256Count < Math.Min(Math.Min(textCount, c40Count), asciiCount))
            result = 4;
        else if (textCount < Math.Min(Math.Min(base256Count, asciiCount), c40Count))
            result = 3;
        else if (c40Count < Math.Min(Math.Min(base256Count, textCount), asciiCount))
            result = 2;

        return result;
    }

    private int ceiling(double value)
    {
        return (int)Math.Ceiling(value);
    }

    /// <summary>
    /// Accepts only text whose first six characters form two three-digit numbers from 1 to 254.
    /// Text shorter than six characters or with non-digits makes Substring or Parse throw, and that
    /// gives false.
    /// </summary>
    internal static bool IsValidAppendId(string appendId)
    {
        try
        {
            int p1 = int.Parse(appendId.Substring(0, 3));
            int p2 = int.Parse(appendId.Substring(3, 3));
            return p1 >= 1 && p1 <= 254 && p2 >= 1 && p2 <= 254;
        }
        catch
        {
            return false;
        }
    }

    public override bool HasSupplement()
    {
        return true;
    }
}
