/*
 * Turns the text from GetText into a Micro QR symbol and then into rectangles for drawing.
 * ResetElements calls AddModuleRects, which first runs InitFunctionalModules. That method splits
 * the parsed characters into mode segments held as parallel lists of bit widths and values, then
 * picks the smallest fitting version M1 to M4 and its level or checks the requested one. It packs
 * the bits into padded codewords, adds Reed-Solomon codewords into BlockSizes, and has
 * GetMicroQRCode build the module matrix, stored in ErrorCodewordCounts. AddModuleRects then walks
 * that matrix and adds one or two rectangles per module that IsSupportedMode accepts, resized by
 * the bar gap where neighbours are rejected. The steps share inherited state such as ParsedCodes,
 * EmbeddedIndex, ExtendedCodes, BlockSizes, Version and SymbolSize, so they must run in this
 * order.
 */
using System;

using Neodynamic.WPF;

/// <summary>
/// Generates Micro QR Code symbol
/// </summary>
internal sealed class MicroQrMatrixEncoder : BarcodeDataParser
{
    #region Class Fields
    /// <summary>
    /// One table per version, read by GetMicroQRCode. A position in the table is the index of a
    /// module in the flat matrix, and a positive entry is the index of the bit in the codeword
    /// string that goes there. Entries of zero or less leave the module untouched.
    /// </summary>
    int[] formatInfoCoordinatesM1;
    int[] formatInfoCoordinatesM2;
    int[] formatInfoCoordinatesM3;
    int[] formatInfoCoordinatesM4;
    /// <summary>
    /// Indexed by the five-bit number formed from a three-bit symbol number and a two-bit mask
    /// index, so it needs 32 entries to cover every index. The entry is turned into a 15-bit string
    /// and written by SetVersionPattern.
    /// </summary>
    int[] MaskCodingForMQRCode;

    //[block count, data codewords, error correction codewords] by version and error correction level
    private static readonly int[][] blockOrientsTable;

    /// <summary>
    /// Version requested through SetVersion. With Auto, InitFunctionalModules keeps the smallest
    /// version that fits; with M1 to M4 that version must hold the data or encoding throws
    /// BarcodeException 15000. Its integer cast is also passed to PendingIndex before parsing.
    /// </summary>
    private MicroQRCodeVersion _paramVersion;

    /// <summary>
    /// Running vertical offset: AddModuleRects zeroes it and adds Ratio once per row, so after a
    /// pass it equals SymbolSize times Ratio, e.g. 11 rows at Ratio 2 give 22.
    /// </summary>
    private double yBarcodeVectorAcc;
    #endregion

    #region Public Methods
    public MicroQRCodeVersion GetVersion()
    {
        return _paramVersion;
    }

    /// <summary>
    /// The value is used at the next ResetElements; a version too small for the text makes that
    /// call throw.
    /// </summary>
    public void SetVersion(MicroQRCodeVersion value)
    {
        _paramVersion = value;
    }
    #endregion

    #region overriden methods
    /// <summary>
    /// Rebuilds the drawing. Null or empty text throws BarcodeException 10000 before
    /// base.ResetElements runs; otherwise the base reset runs first and AddModuleRects then encodes
    /// the text and appends the module rectangles.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        base.ResetElements();

        AddModuleRects();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Encodes the text, then turns every accepted module of the resulting matrix into rectangles
    /// at Ratio units per module, row r and column c mapping to x = c * Ratio and y = r * Ratio.
    /// With a bar gap of zero each module is a plain Ratio square; otherwise its shape depends on
    /// whether its north, east and northeast neighbours are accepted.
    /// </summary>
    protected void AddModuleRects()
    {
        //initialize function modules
        InitFunctionalModules();

        // Zeroed before startY is computed, so startY is 0 and the symbol begins at the top edge.
        yBarcodeVectorAcc = 0;

        double startX = 0;
        double startY = 0 + yBarcodeVectorAcc;

        int moduleBit = 0;

        if (GetBarGap() == 0)
        {
            //left to right
            for (int r = 0; r < SymbolSize; r++)
            {
                // Version holds the side length here because GetMicroQRCode sets Version and
                // SymbolSize to the same value, so r * Version + c walks the row-major matrix;
                // e.g. side 13, row 2, column 5 is index 31.
                for (int c = 0; c < Version; c++)
                {
                    moduleBit = ErrorCodewordCounts[r * Version + c];
                    // Only modules that IsSupportedMode accepts get a rectangle; the others are
                    // left as background.
                    if (IsSupportedMode(moduleBit))
                    {
                        AddRect(startX + Ratio * c, startY + Ratio * r, Ratio);
                    }
                }

                yBarcodeVectorAcc += Ratio;
            }

        }
        else
        {
            // Every rectangle below starts from startY shifted by the gap, and the cases that
            // reach above their row subtract the gap again, which cancels the shift on that edge.
            // E.g. gap 1, Ratio 2, row 3: the first case gives y = 1 + 6 - 1 = 6.
            startY += GetBarGap();

            // Neighbour values default to zero and are set to zero again whenever the neighbour
            // lies outside the top row or the right edge, the value the existing comments treat as
            // not dark.
            int northModule = 0;
            int eastModule = 0;
            int northeastModule = 0;

            for (int r = 0; r < SymbolSize; r++)
            {
                for (int c = 0; c < Version; c++)
                {
                    moduleBit = ErrorCodewordCounts[r * Version + c];
                    if (IsSupportedMode(moduleBit))
                    {
                        //get the north module of the current module
                        if (r > 0)
                        {
                            northModule = ErrorCodewordCounts[(r - 1) * Version + c];
                        }
                        else
                        {
                            //module of north is way outside barcode edge,
                            //so make it not dark
                            northModule = 0;
                        }
                        //get the east module of the current module
                        if (c < Version - 1)
                        {
                            eastModule = ErrorCodewordCounts[r * Version + c + 1];
                        }
                        else
                        {
                            //module is way outside barcode edge,
                            //so make it not dark
                            eastModule = 0;
                        }
                        //get the northeast module of the current module
                        if (r > 0 && c < Version - 1)
                        {
                            northeastModule = ErrorCodewordCounts[(r - 1) * Version + c + 1];
                        }
                        else
                        {
                            //module is way outside barcode edge,
                            //so make it not dark
                            northeastModule = 0;
                        }

                        // Neither north nor east accepted: the rectangle starts one gap above its
                        // row and is Ratio + gap wide and tall. E.g. Ratio 2, gap 1, row 3, column
                        // 0 gives x 0, y 6, width 3, height 3.
                        if (!IsSupportedMode(northModule) && !IsSupportedMode(eastModule))
                        {
                            elements.GetItems().Add(
                                new Rect2(startX + Ratio * c,
                                    startY + Ratio * r - GetBarGap(),
                                    Ratio + GetBarGap(), Ratio + GetBarGap()
                                )
                            );
                        }
                        else if (!IsSupportedMode(northModule) && IsSupportedMode(eastModule))
                        {
                            // North rejected, east accepted: only the height grows, the rectangle
                            // starting one gap above its row and keeping width Ratio so it does
                            // not reach into the east neighbour's square.
                            elements.GetItems().Add(
                                new Rect2(startX + Ratio * c,
                                    startY + Ratio * r - GetBarGap(),
                                    Ratio, Ratio + GetBarGap()
                                )
                            );
                        }
                        else if (IsSupportedMode(northModule) && !IsSupportedMode(eastModule))
                        {
                            // North accepted, east rejected: the rectangle keeps the shifted row
                            // position and height Ratio but is Ratio + gap wide.
                            elements.GetItems().Add(
                                new Rect2(startX + Ratio * c,
                                    startY + Ratio * r,
                                    Ratio + GetBarGap(), Ratio
                                )
                            );
                        }
                        else if (!IsSupportedMode(northeastModule))
                        {
                            // North and east accepted, northeast rejected: the widened rectangle
                            // is added, plus a strip |gap| wide starting at x + Ratio + gap, one
                            // gap above the row and Ratio + gap tall. E.g. Ratio 2, gap 1, row 3,
                            // column 0 gives (0, 7, 3, 2) and the strip (3, 6, 1, 3).
                            elements.GetItems().Add(
                                new Rect2(startX + Ratio * c,
                                    startY + Ratio * r,
                                    Ratio + GetBarGap(), Ratio
                                )
                            );

                            elements.GetItems().Add(
                                new Rect2(startX + Ratio * c + Ratio + GetBarGap(),
                                    startY + Ratio * r - GetBarGap(),
                                    Math.Abs(GetBarGap()), Ratio + GetBarGap()
                                )
                            );
                        }
                        else
                        {
                            // All three neighbours accepted: a plain Ratio square at the shifted
                            // row position.
                            elements.GetItems().Add(
                                new Rect2(startX + Ratio * c,
                                    startY + Ratio * r,
                                    Ratio, Ratio
                                )
                            );
                        }
                    }

                }

                yBarcodeVectorAcc += Ratio;

            }

        }

    }

    /// <summary>
    /// Initializes all functional modules of the QR Code symbol
    /// </summary>
    private void InitFunctionalModules()
    {
        // Encodes GetText into ErrorCodewordCounts in four stages: segmenting the parsed
        // characters into mode runs, choosing or checking version and level, packing the bits into
        // padded codewords plus Reed-Solomon codewords in BlockSizes, and building the matrix
        // through GetMicroQRCode. Level H is refused with ArgumentOutOfRangeException before any
        // parsing.
        if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H)
        {
            throw new ArgumentOutOfRangeException("ErrorCorrectionLevel", StringTable.GetCachedString(-809502516));
        }

        MicroMode = true;

        PendingIndex = (int)_paramVersion;

        ParseData(GetText());
        
        // A null ParsedCodes after parsing aborts with BarcodeException 16000 before any
        // segmenting.
        if (ParsedCodes == null) throw new BarcodeException(16000);

        #region encoding with optimizations: basic data compression

        // Parallel lists with one entry per bit field. tlvEncodedMode holds the field width in
        // bits, or a negative marker still to be resolved, and tlvEncodedValue the number to
        // write. A marker of -10 times the mode stands for a mode indicator and -mode for a
        // character count, where mode is 1 alphanumeric, 2 numeric, 3 byte and 4 kanji as mapped
        // below.
        System.Collections.Generic.List<int> tlvEncodedMode = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> tlvEncodedValue = new System.Collections.Generic.List<int>();

        int charsEncoded = MaskPattern;

        int beginClusterIdx;

        // Per-segment character counters: each is zeroed when its segment closes and written into
        // that segment's count field.
        int alpha_count = 0;
        int numeric_count = 0;
        int byte_count = 0;
        int kanji_count = 0;

        // Totals per mode over all segments, used by the per-version character limits further
        // down.
        int numeric_length = 0;
        int alpha_length = 0;
        int byte_length = 0;
        int kanji_length = 0;

        int curKanji = 0;
        int curKanji_lsb = 0;
        int curKanji_msb = 0;

        int dataCharsLength = ParsedCodes.Length;

        // With Auto the first mode comes from GetMinimumModeToRepresentChar. A fixed EncodingMode
        // is kept only if the first character to encode fits it; otherwise the best mode for that
        // character is chosen and EncodingMode is rewritten to match, which also changes how the
        // loop below treats later characters.
        if (EncodingMode == QRCodeEncoding.Auto)
            EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
        else
        {
            //check if the value of current char coincide with
            //the current encoding 'EncodingMode'
            bool mustChangeEncoding = false;

            if (EncodingMode == QRCodeEncoding.Numeric)
            {
                if (!IsDecimalDigit(ParsedCodes[charsEncoded])) mustChangeEncoding = true;
            }
            else if (EncodingMode == QRCodeEncoding.AlphaNumeric)
            {
                if (!IsCode39Char(ParsedCodes[charsEncoded])) mustChangeEncoding = true;
            }
            else if (EncodingMode == QRCodeEncoding.Byte)
            {
                if (IsShiftJisChar(ParsedCodes[charsEncoded])) mustChangeEncoding = true;
            }
            else if (EncodingMode == QRCodeEncoding.Kanji)
            {
                if (!IsShiftJisChar(ParsedCodes[charsEncoded])) mustChangeEncoding = true;
            }

            if (mustChangeEncoding)
            {
                EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                if (EmbeddedIndex == 1) EncodingMode = QRCodeEncoding.AlphaNumeric;
                else if (EmbeddedIndex == 3) EncodingMode = QRCodeEncoding.Byte;
                else if (EmbeddedIndex == 4) EncodingMode = QRCodeEncoding.Kanji;
                else if (EmbeddedIndex == 2) EncodingMode = QRCodeEncoding.Numeric;
            }

        }

        // Reconciles EmbeddedIndex with EncodingMode: a fixed mode wins, and under Auto, which
        // matches none of the four tests, the index computed above is kept.
        if (EncodingMode == QRCodeEncoding.AlphaNumeric || EmbeddedIndex == 1) EmbeddedIndex = 1;
        else if (EncodingMode == QRCodeEncoding.Byte || EmbeddedIndex == 3) EmbeddedIndex = 3;
        else if (EncodingMode == QRCodeEncoding.Kanji || EmbeddedIndex == 4) EmbeddedIndex = 4;
        else if (EncodingMode == QRCodeEncoding.Numeric || EmbeddedIndex == 2) EmbeddedIndex = 2;
        
        // Opens the first segment with a mode-indicator placeholder and a count placeholder;
        // beginClusterIdx remembers the count entry so its value can be filled once the segment
        // ends. E.g. a numeric start gives modes [-20, -2] and values [-1, -1].
        tlvEncodedMode.Add(-10 * EmbeddedIndex); 
        tlvEncodedValue.Add(-1);
        
        tlvEncodedMode.Add(-EmbeddedIndex);
        tlvEncodedValue.Add(-1);
        beginClusterIdx = tlvEncodedValue.Count - 1;

        // The four mode blocks are separate if statements, not an else chain, so when one block
        // closes its segment and switches EmbeddedIndex to a mode whose block comes later, that
        // block handles the same character in the same pass.
        while (charsEncoded < dataCharsLength)
        {
            #region Numeric
            if (EmbeddedIndex == 2)
            {
                // Digits are taken greedily in threes, then a pair or a single at the end of a
                // run, each digit being its code minus 48: three digits make a 10-bit value, two a
                // 7-bit value, one a 4-bit value. E.g. 12345 yields 123 in 10 bits and 45 in 7
                // bits.
                if (IsDecimalDigit(ParsedCodes[charsEncoded]))
                {
                    if (charsEncoded + 1 < dataCharsLength && IsDecimalDigit(ParsedCodes[charsEncoded + 1]))
                    {
                        if (charsEncoded + 2 < dataCharsLength && IsDecimalDigit(ParsedCodes[charsEncoded + 2]))
                        {
                            tlvEncodedMode.Add(10);

                            tlvEncodedValue.Add(((int)ParsedCodes[charsEncoded] - 48) * 100
                                + ((int)ParsedCodes[charsEncoded + 1] - 48) * 10
                                + ((int)ParsedCodes[charsEncoded + 2] - 48));

                            numeric_count += 3;

                            charsEncoded += 3;

                            numeric_length += 3;
                        }
                        else
                        {
                            tlvEncodedMode.Add(7);

                            tlvEncodedValue.Add(((int)ParsedCodes[charsEncoded] - 48) * 10
                                + ((int)ParsedCodes[charsEncoded + 1] - 48));
                            numeric_count += 2;

                            charsEncoded += 2;

                            numeric_length += 2;
                        }
                    }
                    else
                    {
                        tlvEncodedMode.Add(4);

                        tlvEncodedValue.Add((int)ParsedCodes[charsEncoded] - 48);

                        numeric_count += 1;

                        charsEncoded += 1;

                        numeric_length++;
                    }
                }
                else
                {
                    // A non-digit closes the numeric segment: its count entry gets the resolved
                    // marker and the number of digits, the counter is reset, and a new pair of
                    // placeholders is opened for the mode chosen for this character.
                    tlvEncodedMode[beginClusterIdx] = -2;
                    tlvEncodedValue[beginClusterIdx] = numeric_count;

                    numeric_count = 0;

                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    
                    tlvEncodedMode.Add(-10 * EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                    
                    tlvEncodedMode.Add(-EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                    beginClusterIdx = tlvEncodedValue.Count - 1;
                }
            }
            #endregion

            #region AlphaNumeric
            if (EmbeddedIndex == 1)
            {

                // With a fixed alphanumeric mode, only characters outside the IsCode39Char set
                // trigger a new choice; otherwise the mode is chosen again for every character,
                // which lets Auto leave alphanumeric mode for a digit run.
                if (EncodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsCode39Char(ParsedCodes[charsEncoded]))
                    {
                        EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    }
                }
                else
                {
                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                }
                
                if (EmbeddedIndex == 1)
                {
                    // Pairs are packed as first index times 45 plus second index in 11 bits, a
                    // lone character as its index in 6 bits; e.g. indices 10 and 1 give 10 * 45 +
                    // 1 = 451. Pairing depends only on the next character passing IsCode39Char,
                    // not on a fresh mode choice.
                    if (charsEncoded + 1 < dataCharsLength && IsCode39Char(ParsedCodes[charsEncoded + 1]))
                    {
                        tlvEncodedMode.Add(11);
                        tlvEncodedValue.Add(GetCode39Index(ParsedCodes[charsEncoded]) * 45
                            + GetCode39Index(ParsedCodes[charsEncoded + 1]));
                        
                        alpha_count += 2;

                        charsEncoded += 2;

                        alpha_length += 2;
                    }
                    else
                    {
                        tlvEncodedMode.Add(6);
                        tlvEncodedValue.Add(GetCode39Index(ParsedCodes[charsEncoded]));

                        alpha_count += 1;

                        charsEncoded += 1;
                        alpha_length++;
                    }
                }
                else
                {
                    // Closes the alphanumeric segment with its count and opens placeholders for
                    // the next mode, as in the numeric block.
                    tlvEncodedMode[beginClusterIdx] = -1;
                    tlvEncodedValue[beginClusterIdx] = alpha_count;

                    alpha_count = 0;

                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    
                    tlvEncodedMode.Add(-10 * EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                   
                    tlvEncodedMode.Add(-EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                    beginClusterIdx = tlvEncodedValue.Count - 1;
                }
            }
            #endregion

            #region Byte
            if (EmbeddedIndex == 3)
            {

                // A fixed byte mode is left only for characters IsShiftJisChar accepts; in any
                // other mode setting the choice is made again per character.
                if (EncodingMode == QRCodeEncoding.Byte)
                {
                    if (IsShiftJisChar(ParsedCodes[charsEncoded]))
                    {
                        EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    }
                }
                else
                {
                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                }
                
                if (EmbeddedIndex == 3)
                {
                    // Each byte-mode character becomes one 8-bit field holding its parsed code,
                    // after the -1001 substitution.
                    tlvEncodedMode.Add(8);
                    tlvEncodedValue.Add(ParsedCodes[charsEncoded] == -1001 ? 29 : ParsedCodes[charsEncoded]); //code special for FNC1 in Byte Mode

                    byte_count++;

                    charsEncoded += 1;

                    byte_length++;
                }
                else
                {
                    tlvEncodedMode[beginClusterIdx] = -3;
                    tlvEncodedValue[beginClusterIdx] = byte_count;

                    byte_count = 0;

                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    
                    tlvEncodedMode.Add(-10 * EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                    
                    tlvEncodedMode.Add(-EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                    beginClusterIdx = tlvEncodedValue.Count - 1;
                }

            }
            #endregion

            #region Kanji
            if (EmbeddedIndex == 4)
            {
                if (EncodingMode == QRCodeEncoding.Kanji)
                {
                    if (!IsShiftJisChar(ParsedCodes[charsEncoded]))
                    {
                        EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    }
                }
                else
                {
                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                }
                if (EmbeddedIndex == 4)
                {
                    // Kanji codes are compressed into 13 bits: subtract 0x8140 for codes from
                    // 0x8140 to 0x9FFC and 0xC140 otherwise, then multiply the high byte by 0xC0
                    // and add the low byte. E.g. 0x935F minus 0x8140 is 0x121F, giving 0x12 * 0xC0
                    // + 0x1F = 3456 + 31 = 3487.
                    curKanji = ParsedCodes[charsEncoded];
                    if (curKanji >= 0x8140 && curKanji <= 0x9FFC)
                    {
                        curKanji = curKanji - 0x8140;
                    }
                    else
                    {
                        curKanji = curKanji - 0xC140;
                    }
                    curKanji_lsb = curKanji & 0x00FF;
                    curKanji_msb = curKanji >> 8;

                    tlvEncodedMode.Add(13);
                    tlvEncodedValue.Add(curKanji_msb * 0xC0 + curKanji_lsb);
                   
                    kanji_count++;

                    charsEncoded += 1;
                    kanji_length++;
                }
                else
                {
                    tlvEncodedMode[beginClusterIdx] = -4;
                    tlvEncodedValue[beginClusterIdx] = kanji_count;

                    kanji_count = 0;
                    
                    EmbeddedIndex = GetMinimumModeToRepresentChar(charsEncoded);
                    
                    tlvEncodedMode.Add(-10 * EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                   
                    tlvEncodedMode.Add(-EmbeddedIndex);
                    tlvEncodedValue.Add(-1);
                    beginClusterIdx = tlvEncodedValue.Count - 1;
                }
            }
            #endregion
        } //while(charsEncoded < numChars)

        // Fills the open segment's count placeholder. Each counter is zeroed when its segment
        // closes, so the sum equals the open segment's counter; the marker keeps the -mode value
        // set when the segment was opened.
        tlvEncodedValue[beginClusterIdx] = numeric_count + alpha_count + byte_count + kanji_count;
        #endregion

        #region reduce mode value to the corresponding value in Micro
        // Version search: minQRVersion stays Auto until a version fits. _minErrorCorrLevel starts
        // at H, which no branch below assigns, so it changes only where a version accepts the
        // requested level, and for M1 it keeps H.
        MicroQRCodeVersion minQRVersion = MicroQRCodeVersion.Auto;
        QRCodeErrorCorrectionLevel _minErrorCorrLevel = QRCodeErrorCorrectionLevel.H;

        System.Collections.Generic.List<int>  tlvEncodedMode_NoUnionNoSep = new System.Collections.Generic.List<int>();
        int totalDataClusterModule0 = 0;

        // Positive entries are data-field widths summed into totalDataClusterModule0; negative
        // entries are the indicator and count placeholders, whose widths differ by version and are
        // priced separately below.
        for (int i = 0; i < tlvEncodedMode.Count; i++)
        {
            if (tlvEncodedMode[i] > 0)
            {
                totalDataClusterModule0 += tlvEncodedMode[i];
            }
            else
            {
                tlvEncodedMode_NoUnionNoSep.Add(tlvEncodedMode[i]);
            }
        }

        // M1 is chosen from the digit count alone, at most five digits and nothing else; the level
        // is not consulted.
        if (numeric_length <= 5 && alpha_length == 0 && byte_length == 0 && kanji_length == 0)
        {
            minQRVersion = MicroQRCodeVersion.M1;
        }

        if (minQRVersion == MicroQRCodeVersion.Auto 
            && numeric_length <= 10 && alpha_length <= 6 && byte_length == 0 && kanji_length == 0)
        {
            // M2 allows at most 10 digits and 6 alphanumeric characters, no byte or kanji. Header
            // cost c2 is 4 bits per numeric count, 3 per alphanumeric count and 1 per mode
            // indicator. Up to 32 bits fit at L or M, up to 40 at L only; otherwise minQRVersion
            // returns to Auto so M3 is tried. E.g. one numeric segment 12345678: 10 + 10 + 7 = 27
            // data bits plus 1 + 4 gives 32.
            minQRVersion = MicroQRCodeVersion.M2;
            int c2 = 0;
            for (int i = 0; i < tlvEncodedMode_NoUnionNoSep.Count; i++)
            {
                if (tlvEncodedMode_NoUnionNoSep[i] == -2)
                    c2 += 4;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -1)
                    c2 += 3;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -20)
                    c2 += 1;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -10)
                    c2 += 1;
            }

            if (totalDataClusterModule0 + c2 <= 32)
            {
                if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                else
                {
                    // A requested Q falls through to the next version here instead of failing.
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
                    
            }
            else
                if (totalDataClusterModule0 + c2 <= 40) //add one bit
                {
                    if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                    else
                    {
                        minQRVersion = MicroQRCodeVersion.Auto;
                    }
                }
                else
                {
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
        }

        //M3
        if (minQRVersion == MicroQRCodeVersion.Auto
            && numeric_length <= 23 && alpha_length <= 14 && byte_length <= 9 && kanji_length <= 6)
        {
            // M3 header cost: count fields of 5, 4, 4 and 3 bits for numeric, alphanumeric, byte
            // and kanji, plus 2 bits per mode indicator. Totals up to 68 bits suit L or M, up to
            // 84 only L.
            minQRVersion = MicroQRCodeVersion.M3;
            int c3 = 0;
            for (int i = 0; i < tlvEncodedMode_NoUnionNoSep.Count; i++)
            {
                if (tlvEncodedMode_NoUnionNoSep[i] == -2)
                    c3 += 5;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -1)
                    c3 += 4;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -3)
                    c3 += 4;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -4)
                    c3 += 3;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -20)
                    c3 += 2;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -10)
                    c3 += 2;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -30)
                    c3 += 2;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -40)
                    c3 += 2;
            }

            if (totalDataClusterModule0 + c3 <= 68)
            {
                if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                else
                {
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if (totalDataClusterModule0 + c3 <= 84) //add one square
            {
                if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                else
                {
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                minQRVersion = MicroQRCodeVersion.Auto;
            }
        }

        //M4
        if (minQRVersion == MicroQRCodeVersion.Auto
            && numeric_length <= 35 && alpha_length <= 21 && byte_length <= 15 && kanji_length <= 9)
        {
            // M4 header cost: count fields of 6, 5, 5 and 4 bits and 3 bits per indicator. Limits
            // are 80 bits for L, M or Q, 112 for L or M and 128 for L alone; anything over leaves
            // minQRVersion at Auto.
            minQRVersion = MicroQRCodeVersion.M4;
            int c4 = 0;
            for (int i = 0; i < tlvEncodedMode_NoUnionNoSep.Count; i++)
            {
                if (tlvEncodedMode_NoUnionNoSep[i] == -2)
                    c4 += 6;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -1)
                    c4 += 5;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -3)
                    c4 += 5;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -4)
                    c4 += 4;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -20)
                    c4 += 3;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -10)
                    c4 += 3;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -30)
                    c4 += 3;
                else if (tlvEncodedMode_NoUnionNoSep[i] == -40)
                    c4 += 3;
            }

            if (totalDataClusterModule0 + c4 <= 80)
            {
                if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.Q;
                else
                {
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if (totalDataClusterModule0 + c4 <= 112) //add one square
            {
                if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                else
                {
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if (totalDataClusterModule0 + c4 <= 128) //add one square
            {
                if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                else
                {
                    minQRVersion = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                minQRVersion = MicroQRCodeVersion.Auto;
            }
        }

        int modules_for_dataClusters = 0;

        // No version fits: BarcodeException 15000. This runs before a requested version is looked
        // at, so text too long for every version fails here even when a version was set.
        if (minQRVersion == MicroQRCodeVersion.Auto)
        {
            throw new BarcodeException(15000);
        }
        else
        {
            if (_paramVersion == MicroQRCodeVersion.Auto)
            {
                // minQRVersion already holds the smallest fitting version.
            }
            else
            {
                // A requested version is checked with the same character limits and header costs,
                // but each miss throws instead of falling through, and the level is recomputed for
                // that version. A requested version larger than the smallest fitting one is
                // accepted.
                if (_paramVersion == MicroQRCodeVersion.M1)
                {
                    if (numeric_length > 5 || alpha_length != 0 || byte_length != 0 || kanji_length != 0)
                    {
                        throw new BarcodeException(15000);
                    }
                }
                else if (_paramVersion == MicroQRCodeVersion.M2)
                {
                    if (numeric_length <= 10 && alpha_length <= 6 && byte_length == 0 && kanji_length == 0)
                    {
                        int c2 = 0;
                        for (int i = 0; i < tlvEncodedMode_NoUnionNoSep.Count; i++)
                        {
                            if (tlvEncodedMode_NoUnionNoSep[i] == -2)
                                c2 += 4;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -1)
                                c2 += 3;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -20)
                                c2 += 1;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -10)
                                c2 += 1;
                        }

                        if (totalDataClusterModule0 + c2 <= 32)
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                            else
                                throw new BarcodeException(15000);
                        }
                        else if (totalDataClusterModule0 + c2 <= 40) //add one bit
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else
                                throw new BarcodeException(15000);
                        }
                        else
                        {
                            throw new BarcodeException(15000);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }
                else if (_paramVersion == MicroQRCodeVersion.M3)
                {
                    if (numeric_length <= 23 && alpha_length <= 14 && byte_length <= 9 && kanji_length <= 6)
                    {
                        int c3 = 0;
                        for (int i = 0; i < tlvEncodedMode_NoUnionNoSep.Count; i++)
                        {
                            if (tlvEncodedMode_NoUnionNoSep[i] == -2)
                                c3 += 5;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -1)
                                c3 += 4;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -3)
                                c3 += 4;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -4)
                                c3 += 3;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -20)
                                c3 += 2;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -10)
                                c3 += 2;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -30)
                                c3 += 2;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -40)
                                c3 += 2;
                        }

                        if (totalDataClusterModule0 + c3 <= 68)
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                            else
                                throw new BarcodeException(15000);
                        }
                        else if (totalDataClusterModule0 + c3 <= 84) //add one square
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else
                                throw new ArgumentOutOfRangeException();
                        }
                        else
                        {
                            throw new BarcodeException(15000);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }
                else if (_paramVersion == MicroQRCodeVersion.M4)
                {
                    if (numeric_length <= 35 && alpha_length <= 21 && byte_length <= 15 && kanji_length <= 9)
                    {
                        int c4 = 0;
                        for (int i = 0; i < tlvEncodedMode_NoUnionNoSep.Count; i++)
                        {
                            if (tlvEncodedMode_NoUnionNoSep[i] == -2)
                                c4 += 6;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -1)
                                c4 += 5;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -3)
                                c4 += 5;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -4)
                                c4 += 4;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -20)
                                c4 += 3;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -10)
                                c4 += 3;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -30)
                                c4 += 3;
                            else if (tlvEncodedMode_NoUnionNoSep[i] == -40)
                                c4 += 3;
                        }

                        if (totalDataClusterModule0 + c4 <= 80)
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                            else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.Q;
                            else
                                throw new BarcodeException(15000);
                        }
                        else if (totalDataClusterModule0 + c4 <= 112) //add one square
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.M;
                            else
                                throw new BarcodeException(15000);
                        }
                        else if (totalDataClusterModule0 + c4 <= 128) //add two squares
                        {
                            if (ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                                _minErrorCorrLevel = QRCodeErrorCorrectionLevel.L;
                            else
                                throw new BarcodeException(15000);
                        }
                        else
                        {
                            throw new BarcodeException(15000);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }

                // From here on the requested version replaces the automatic one, together with the
                // level its checks set.
                minQRVersion = _paramVersion;
            }
        }

        // Bit capacity of the data area, the same thresholds as the search: 20 for M1 whatever the
        // level, e.g. 84 for M3 at L and 68 at M.
        if (minQRVersion == MicroQRCodeVersion.M1)
        {
            modules_for_dataClusters = 20;
        }
        else if (minQRVersion == MicroQRCodeVersion.M2)
        {
            modules_for_dataClusters = _minErrorCorrLevel == QRCodeErrorCorrectionLevel.L ? 40 : 32;
        }
        else if (minQRVersion == MicroQRCodeVersion.M3)
        {
            modules_for_dataClusters = _minErrorCorrLevel == QRCodeErrorCorrectionLevel.L ? 84 : 68;
        }
        else if (minQRVersion == MicroQRCodeVersion.M4)
        {
            if (_minErrorCorrLevel == QRCodeErrorCorrectionLevel.L)
                modules_for_dataClusters = 128;
            else if (_minErrorCorrLevel == QRCodeErrorCorrectionLevel.M)
                modules_for_dataClusters = 112;
            else
                modules_for_dataClusters = 80;
        }


        // Resolves placeholders into real fields. For M1 the mode-indicator entry is removed and
        // the count field gets 3 bits, so [-20, -2, data] becomes [3-bit count, data].
        if (minQRVersion == MicroQRCodeVersion.M1)
        {
            tlvEncodedMode[1] = 3;
            tlvEncodedMode.RemoveAt(0);
            tlvEncodedValue.RemoveAt(0);
        }
        else if (minQRVersion == MicroQRCodeVersion.M2)
        {
            // M2: counts become 4 bits for numeric and 3 for alphanumeric, and each indicator
            // becomes a 1-bit field, 0 for numeric and 1 for alphanumeric.
            for (int i = 0; i < tlvEncodedMode.Count; i++)
            {
                if (tlvEncodedMode[i] < 0)
                {
                    if (tlvEncodedMode[i] == -2)
                        tlvEncodedMode[i] = 4;
                    else if (tlvEncodedMode[i] == -1)
                        tlvEncodedMode[i] = 3;

                    else if (tlvEncodedMode[i] == -20)
                    {
                        tlvEncodedMode[i] = 1;
                        tlvEncodedValue[i] = 0;
                    }
                    else if (tlvEncodedMode[i] == -10)
                    {
                        tlvEncodedMode[i] = 1;
                        tlvEncodedValue[i] = 1;
                    }
                }
            }
        }
        else if (minQRVersion == MicroQRCodeVersion.M3)
        {
            // M3: count widths as priced in the search, and indicators become 2-bit fields valued
            // 0 to 3 for numeric, alphanumeric, byte and kanji.
            for (int i = 0; i < tlvEncodedMode.Count; i++)
            {
                if (tlvEncodedMode[i] < 0)
                {
                    if (tlvEncodedMode[i] == -2)
                        tlvEncodedMode[i] = 5;
                    else if (tlvEncodedMode[i] == -1)
                        tlvEncodedMode[i] = 4;
                    else if (tlvEncodedMode[i] == -3)
                        tlvEncodedMode[i] = 4;
                    else if (tlvEncodedMode[i] == -4)
                        tlvEncodedMode[i] = 3;

                    else if (tlvEncodedMode[i] == -20)
                    {
                        tlvEncodedMode[i] = 2;
                        tlvEncodedValue[i] = 0;
                    }
                    else if (tlvEncodedMode[i] == -10)
                    {
                        tlvEncodedMode[i] = 2;
                        tlvEncodedValue[i] = 1;
                    }
                    else if (tlvEncodedMode[i] == -30)
                    {
                        tlvEncodedMode[i] = 2;
                        tlvEncodedValue[i] = 2;
                    }
                    else if (tlvEncodedMode[i] == -40)
                    {
                        tlvEncodedMode[i] = 2;
                        tlvEncodedValue[i] = 3;
                    }
                }
            }
        }
        else if (minQRVersion == MicroQRCodeVersion.M4)
        {
            // M4: the same indicator values as M3 in 3-bit fields, with the M4 count widths.
            for (int i = 0; i < tlvEncodedMode.Count; i++)
            {
                if (tlvEncodedMode[i] < 0)
                {
                    if (tlvEncodedMode[i] == -2)
                        tlvEncodedMode[i] = 6;
                    else if (tlvEncodedMode[i] == -1)
                        tlvEncodedMode[i] = 5;
                    else if (tlvEncodedMode[i] == -3)
                        tlvEncodedMode[i] = 5;
                    else if (tlvEncodedMode[i] == -4)
                        tlvEncodedMode[i] = 4;

                    else if (tlvEncodedMode[i] == -20)
                    {
                        tlvEncodedMode[i] = 3;
                        tlvEncodedValue[i] = 0;
                    }
                    else if (tlvEncodedMode[i] == -10)
                    {
                        tlvEncodedMode[i] = 3;
                        tlvEncodedValue[i] = 1;
                    }
                    else if (tlvEncodedMode[i] == -30)
                    {
                        tlvEncodedMode[i] = 3;
                        tlvEncodedValue[i] = 2;
                    }
                    else if (tlvEncodedMode[i] == -40)
                    {
                        tlvEncodedMode[i] = 3;
                        tlvEncodedValue[i] = 3;
                    }
                }
            }
        }

        // Recounts all widths after resolution, data plus header bits, and throws 15000 if the
        // total exceeds the capacity.
        int totalDataClusterModule = 0;

        for (int i = 0; i < tlvEncodedMode.Count; i++)
        {
            if (tlvEncodedMode[i] > 0)
            {
                totalDataClusterModule += tlvEncodedMode[i];
            }
        }

        if (totalDataClusterModule > modules_for_dataClusters)
        {
            throw new BarcodeException(15000);
        }

        // The branches below treat the cast values 1 to 4 as M1 to M4, e.g. for the terminator
        // length and the codeword counts.
        int qrVersionInMQR = (int)minQRVersion;

        // Records the chosen version and level in the properties collection; for M1 the recorded
        // level is the initial H.
        GetProperties().Add("MicroQRVersion", minQRVersion);
        GetProperties().Add("ErrorCorrectionLevel", _minErrorCorrLevel);

        // Concatenates each field's value in its width, in list order, giving the data bit stream;
        // e.g. width 10 and value 123 contribute ten bits.
        System.Text.StringBuilder sbBitstream = new System.Text.StringBuilder();
        for (int i = 0; i < tlvEncodedMode.Count; i++)
        {
            sbBitstream.Append(ToBinaryString(tlvEncodedValue[i], tlvEncodedMode[i]));
        }

        // Terminator: 2v + 1 zeros, i.e. 3, 5, 7 or 9 bits for v = 1 to 4, or only as many as
        // remain when the capacity is closer. A stream already at capacity gets none.
        if (modules_for_dataClusters > sbBitstream.Length)
        {
            if (modules_for_dataClusters - sbBitstream.Length >= 2 * qrVersionInMQR + 1)
            {
                sbBitstream.Append("0".PadLeft(2 * qrVersionInMQR + 1, '0'));
            }
            else if (modules_for_dataClusters - sbBitstream.Length < 2 * qrVersionInMQR + 1)
            {
                sbBitstream.Append("0".PadLeft(modules_for_dataClusters - sbBitstream.Length, '0'));
            }
        }


        // M1 and M3 capacities leave a 4-bit remainder: 20 = 2 * 8 + 4, 84 = 10 * 8 + 4, 68 = 8 *
        // 8 + 4. When the stream fills the capacity exactly, it is cut into bytes up to its last
        // four bits, which are kept in finalCarryOver and also added as a codeword padded on the
        // right; e.g. 20 bits give two bytes and one half codeword.
        int finalCarryOver = -1;
        if (qrVersionInMQR == 1 || qrVersionInMQR == 3)
        {
            if (modules_for_dataClusters == sbBitstream.Length)
            {
                string bitsStr = sbBitstream.ToString();
                for (int i = 0; i < bitsStr.Length - 4; i = i + 8)
                {
                    ExtendedCodes.Add(Convert.ToInt32(bitsStr.Substring(i, 8), 2));
                }
                finalCarryOver = Convert.ToInt32(bitsStr.Substring(bitsStr.Length - 4, 4), 2);
                ExtendedCodes.Add(Convert.ToInt32(bitsStr.Substring(bitsStr.Length - 4, 4).PadRight(8, '0'), 2));
            }
            else
            {
                // Otherwise the stream is padded with zeros to a whole number of bytes and split
                // into 8-bit codewords, read most significant bit first by Convert.ToInt32 with
                // base 2.
                int moudlesLeft = sbBitstream.Length % 8;
                if (moudlesLeft > 0)
                {
                    sbBitstream.Append("0".PadLeft(8 - moudlesLeft, '0'));
                }
                string bitsStr = sbBitstream.ToString();
                for (int i = 0; i < bitsStr.Length; i = i + 8)
                {
                    ExtendedCodes.Add(Convert.ToInt32(bitsStr.Substring(i, 8), 2));
                }
            }
        }
        else
        {
            int moudlesLeft = sbBitstream.Length % 8;
            if (moudlesLeft > 0)
            {
                sbBitstream.Append("0".PadLeft(8 - moudlesLeft, '0'));
            }
            string bitsStr = sbBitstream.ToString();
            for (int i = 0; i < bitsStr.Length; i = i + 8)
            {
                ExtendedCodes.Add(Convert.ToInt32(bitsStr.Substring(i, 8), 2));
            }
        }

        #endregion
        #region calculate error correction codewords

        // The number of codewords ExtendedCodes is filled up to: 3 for M1, 5 or 4 for M2, 11 or 9
        // for M3 and 16, 14 or 10 for M4, the first value for L, then M, then any other level.
        int totalCorrCodewords = 3;
        if (qrVersionInMQR == 2)
            totalCorrCodewords = _minErrorCorrLevel == QRCodeErrorCorrectionLevel.L ? 5 : 4;
        else if (qrVersionInMQR == 3)
            totalCorrCodewords = _minErrorCorrLevel == QRCodeErrorCorrectionLevel.L ? 11 : 9;
        else if (qrVersionInMQR == 4)
            totalCorrCodewords = _minErrorCorrLevel == QRCodeErrorCorrectionLevel.L ? 16 :
                (_minErrorCorrLevel == QRCodeErrorCorrectionLevel.M ? 14 : 10);

        
        // Missing codewords are filled with 236 and 17 alternately, starting with 236. For M1 and
        // M3 one pad is held back and 0 is appended last in the half-codeword slot; e.g. M1 with
        // one codeword gives 3 - 1 - 1 = 1 pad, so [c, 236, 0].
        if (ExtendedCodes.Count < totalCorrCodewords)
        {
            int padCount = totalCorrCodewords - ExtendedCodes.Count;
            if (qrVersionInMQR == 1 || qrVersionInMQR == 3)
                padCount--;

            byte paddingCodeword1 = 236; //11101100
            byte paddingCodeword2 = 17; //00010001
            bool pad1Turn = true;
            for (int i = 0; i < padCount; i++)
            {
                if (pad1Turn)
                    ExtendedCodes.Add(paddingCodeword1);
                else
                    ExtendedCodes.Add(paddingCodeword2);

                pad1Turn = !pad1Turn;
            }
            if (qrVersionInMQR == 1 || qrVersionInMQR == 3)
                ExtendedCodes.Add(0);
        }

        
        // Total codewords for the version, data plus error correction: 5, 10, 17 or 24, the length
        // of BlockSizes. The layout comes from blockOrientsTable at row (version - 1) * 4 plus the
        // level's integer value, read as block count, data codewords and error correction
        // codewords.
        int blocksCount = 5;
        if(qrVersionInMQR == 2)
            blocksCount = 10;
        else if (qrVersionInMQR == 3)
            blocksCount = 17;
        else if (qrVersionInMQR == 4)
            blocksCount = 24;

        //blocks matrix
        int[,] blocksMatrix;
        //error blocks matrix
        int[,] errorBlocksMatrix;

        //get reed&solomon block orientation
        int[] blockOrientation = blockOrientsTable[(qrVersionInMQR - 1) * 4 + (int)_minErrorCorrLevel];

        // Reed-Solomon encoder set up once with 285 as its table parameter; its generator is
        // rebuilt per block for that block's error codeword count.
        ReedSolomonEncoder reeds = new ReedSolomonEncoder();
        reeds.InitTables(285);

        // groupCount is fixed at 1, so blockSize is the layout's block count and only the first
        // three entries of the layout row are read.
        int groupCount = 1;
        int dCodewords = 0;
        int ecCodewords = 0;
        int[] wBlock = null;

        int blockIndex = 0;
        int blockIdx;

        int blockRowCount = 0;

        int[] dCodes = ExtendedCodes.ToArray();

        int wBlockIndex = 0;

        int blockSize = groupCount > 1 ? blockOrientation[0] + blockOrientation[3] : blockOrientation[0];
        blocksMatrix = new int[blockSize, groupCount > 1 ? blockOrientation[4] : blockOrientation[1]];
        errorBlocksMatrix = new int[blockSize, blockOrientation[2]];

        // Both matrices start at -1 so cells no block fills are skipped by the > -1 tests when
        // they are read back below.
        for (int r = 0; r < blockSize; r++)
        {
            for (int c = 0; c < blocksMatrix.GetLength(1); c++)
            {
                blocksMatrix[r, c] = -1;
            }

            for (int c = 0; c < errorBlocksMatrix.GetLength(1); c++)
            {
                errorBlocksMatrix[r, c] = -1;
            }
        }

        for (int tBlock = 0; tBlock < groupCount; tBlock++)
        {
            // Each block takes the next dCodewords codewords from dCodes, and Array.Copy throws if
            // fewer remain. After Encode, the ecCodewords entries that follow the data in wBlock
            // are copied to this block's row of the error matrix.
            blockRowCount = blockOrientation[tBlock * 3];
            for (int b = 0; b < blockRowCount; b++)
            {
                dCodewords = blockOrientation[tBlock + 1 + tBlock * 2];
                ecCodewords = blockOrientation[tBlock + 2 + tBlock * 2];
                wBlock = new int[dCodewords + ecCodewords];
                Array.Copy(dCodes, blockIndex, wBlock, 0, dCodewords);

                blockIndex += dCodewords;

                //get reed&solomon error correction codewords for data block [wBlock]
                reeds.BuildGenerator(ecCodewords, 0);
                reeds.Encode(ref wBlock, dCodewords);
                
                blockIdx = 0;
                for (; blockIdx < dCodewords; blockIdx++)
                {
                    blocksMatrix[wBlockIndex, blockIdx] = wBlock[blockIdx];
                }

                blockIdx = 0;
                for (; blockIdx < ecCodewords; blockIdx++)
                {
                    errorBlocksMatrix[wBlockIndex, blockIdx] = wBlock[dCodewords + blockIdx];
                }

                wBlockIndex++;
            }
        }

        // BlockSizes receives the final codeword sequence: data codewords column by column across
        // blocks, then error codewords the same way, which interleaves them when there is more
        // than one block. With one block this is simply the data then the error codewords in
        // order.
        BlockSizes = new int[blocksCount];
        int codewordIndex = 0;
        for (int bc = 0; bc < blocksMatrix.GetLength(1); bc++)
        {
            for (int br = 0; br < blockSize; br++)
            {
                if (blocksMatrix[br, bc] > -1)
                {
                    BlockSizes[codewordIndex] = blocksMatrix[br, bc];
                    codewordIndex++;
                }
            }
        }

        // In the exact-fill M1 or M3 case the last data slot is overwritten with the bare 4-bit
        // value instead of the right-padded byte; GetFormatInformationPattern writes one position
        // per such layout with 4 bits.
        if (finalCarryOver > -1)
        {
            BlockSizes[blocksMatrix.GetLength(1) - 1] = finalCarryOver;
        }
        

        //add information regarding the error blocks
        for (int bc = 0; bc < errorBlocksMatrix.GetLength(1); bc++) 
        {
            for (int br = 0; br < blockSize; br++)
            {
                if(errorBlocksMatrix[br, bc] > -1)
                {
                    BlockSizes[codewordIndex] = errorBlocksMatrix[br, bc];
                    codewordIndex++;
                }
                
            }

        }

        #endregion

        // The module matrix is stored in ErrorCodewordCounts, which AddModuleRects reads row by
        // row.
        ErrorCodewordCounts = GetMicroQRCode(minQRVersion, _minErrorCorrLevel);

    }

    /// <summary>
    /// Gets the mode that best represents the char at the given position
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private int GetMinimumModeToRepresentChar(int index)
    {
        // Chooses the mode for the character at index from the current EmbeddedIndex; tests run in
        // order and the first match wins. In byte mode a digit moves to numeric only when at least
        // three digits start there; in alphanumeric mode a character passing none of the earlier
        // tests needs a run of six; kanji mode keeps any IsShiftJisChar character. Numeric, -1 and
        // unlisted values use kanji, byte, alphanumeric, then numeric. Returns 1 alphanumeric, 2
        // numeric, 3 byte, 4 kanji.
        int charValue = ParsedCodes[index];

        if (EmbeddedIndex == -1)
        {
            if (IsShiftJisChar(charValue)) return 4;
            if (IsNonAlphanumericByte(charValue)) return 3;
            if (IsCode39Symbol(charValue)) return 1;
            return 2;
        }

        if (EmbeddedIndex == 3)
        {
            if (IsShiftJisChar(charValue)) return 4;
            if (IsDigitCode(charValue) && GetDigitRunLength(index) >= 3) return 2;
            return 3;
        }

        if (EmbeddedIndex == 1)
        {
            if (IsCode39Symbol(charValue)) return 1;
            if (IsShiftJisChar(charValue)) return 4;
            if (IsNonAlphanumericByte(charValue)) return 3;
            if (IsDigitCode(charValue) && GetDigitRunLength(index) >= 6) return 2;
            return 1;
        }

        if (EmbeddedIndex == 4)
        {
            if (IsShiftJisChar(charValue)) return 4;
            if (IsNonAlphanumericByte(charValue)) return 3;
            if (IsCode39Symbol(charValue)) return 1;
            if (IsDigitCode(charValue) && GetDigitRunLength(index) >= 3) return 2;
            return 3;
        }

        if (IsShiftJisChar(charValue)) return 4;
        if (IsNonAlphanumericByte(charValue)) return 3;
        if (IsCode39Symbol(charValue)) return 1;
        return 2;
    }

    /// <summary>
    /// Counts the consecutive digits starting at the given position
    /// </summary>
    /// <param name="startIndex"></param>
    /// <returns></returns>
    private int GetDigitRunLength(int startIndex)
    {
        // Counts digits from startIndex until the first non-digit or the end; zero if the first is
        // not a digit, e.g. 12A from index 0 gives 2.
        int digitCount = 0;
        int dataLength = ParsedCodes.Length;
        for (int i = startIndex; i < dataLength; i++)
        {
            if (!IsDecimalDigit(ParsedCodes[i]))
                break;

            digitCount++;
        }
        return digitCount;
    }

    /// <summary>
    /// Builds the bit string of the final codewords
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    private string GetFormatInformationPattern(int version)
    {
        // Concatenates every entry of BlockSizes as bits, 8 per codeword except one 4-bit slot:
        // index 2 for version 1, index 10 for version 3 at level L and index 8 at M. E.g. version
        // 1 with five entries gives 8 + 8 + 4 + 8 + 8 = 36 bits.
        System.Text.StringBuilder sbBits = new System.Text.StringBuilder();
        int codewordsCount = BlockSizes.Length;
        int bitsCount = 8;
        for (int i = 0; i < codewordsCount; i++)
        {
            if (version == 1 && i == 2)
                bitsCount = 4;
            else if (version == 3 && ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L && i == 10)
                bitsCount = 4;
            else if (version == 3 && ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M && i == 8)
                bitsCount = 4;
            else
                bitsCount = 8;

            sbBits.Append(ToBinaryString(BlockSizes[i], bitsCount));
        }
        return sbBits.ToString();
    }

    /// <summary>
    /// Populates the QR code symbol with data and error correction codewords
    /// </summary>
    /// <param name="version"></param>
    /// <param name="errorCorrLevel"></param>
    /// <returns></returns>
    private int[] GetMicroQRCode(MicroQRCodeVersion version, QRCodeErrorCorrectionLevel errorCorrLevel)
    {
        // Builds the symbol as a flat row-major array of module codes, index row * size + column.
        // GetLengthBitCount supplies the side length, which is also written to Version and
        // SymbolSize for AddModuleRects. It fills edge values, the corner pattern, separators,
        // reserved cells and codeword bits, then the mask choice and the 15-bit pattern.
        int ver = (int)version;

        int qrSize = GetLengthBitCount(ver);
        Version = SymbolSize = qrSize;


        int[] qrCode = new int[qrSize * qrSize];

        bool isColor;
        isColor = true;
        // Alternates 17 and 16 along row 0 and column 0, starting with 17 at the corner, so even
        // positions get 17; e.g. size 11 gives 17 at positions 0, 2, ..., 10.
        for (int r = 0; r < qrSize; r++)
        {
            qrCode[r] = isColor ? 17 : 16;
            qrCode[r * qrSize] = isColor ? 17 : 16;
            isColor = !isColor;
        }

        //populate finder patterns at (0,0)
        FillFinderPattern(ref qrCode, qrSize, 0, 0);


        //populate separators
        for (int r = 0; r < 7; r++)
        {
            // Row 7 and column 7 from 0 to 7 are coded 8, around the corner pattern.
            qrCode[7 * qrSize + r] = 8;
            qrCode[r * qrSize + 7] = 8;
        }
        qrCode[7 * qrSize + 7] = 8;
        //reserve format information area
        for (int r = 1; r < 8; r++)
        {
            // Row 8 and column 8 from 1 to 8 are reserved as 64; starting at 1 keeps the
            // alternating values in row 0 and column 0. These 15 cells are the ones
            // SetVersionPattern fills last.
            qrCode[8 * qrSize + r] = 64;
            qrCode[r * qrSize + 8] = 64;
        }
        qrCode[8 * qrSize + 8] = 64;

        string tmpformatPatt = GetFormatInformationPattern((int)version);

        int[] formatInfoCoords;
        // Picks the placement table; any version other than M1 to M3 uses the M4 table.
        if (version == MicroQRCodeVersion.M1)
        {
            formatInfoCoords = formatInfoCoordinatesM1;
        }
        else if (version == MicroQRCodeVersion.M2)
        {
            formatInfoCoords = formatInfoCoordinatesM2;
        }
        else if (version == MicroQRCodeVersion.M3)
        {
            formatInfoCoords = formatInfoCoordinatesM3;
        }
        else
            formatInfoCoords = formatInfoCoordinatesM4;
        
        // A positive entry cannot point at bit 0 of the string, so the loop stops one short of the
        // table's end and bit 0 is written separately to the module at the table's last position.
        for (int i = 0; i < formatInfoCoords.Length - 1; i++)
        {
            if (formatInfoCoords[i] > 0)
            {
                qrCode[i] = GetBitValue(tmpformatPatt[formatInfoCoords[i]]);
            }
        }
        qrCode[formatInfoCoords.Length - 1] = GetBitValue(tmpformatPatt[0]);


        // Chooses and applies one of four masks to the modules coded 0 or 1 and returns its index
        // 0 to 3, combined below with the symbol number.
        int realmask = ApplyBestRemaining(ref qrCode, qrSize);

        // Symbol number from version and level: M1 gives 0, M2 1 or 2, M3 3 or 4, M4 5 to 7 for L,
        // M, Q; a level not listed for the version leaves 0.
        int mask = 0;
        switch (version)
        {
            case MicroQRCodeVersion.M1:
                mask = 0;
                break;
            case MicroQRCodeVersion.M2:
                if (errorCorrLevel == QRCodeErrorCorrectionLevel.L)
                    mask = 1;
                else if (errorCorrLevel == QRCodeErrorCorrectionLevel.M)
                    mask = 2;
                break;
            case MicroQRCodeVersion.M3:
                if (errorCorrLevel == QRCodeErrorCorrectionLevel.L)
                    mask = 3;
                else if (errorCorrLevel == QRCodeErrorCorrectionLevel.M)
                    mask = 4;
                break;
            case MicroQRCodeVersion.M4:
                if (errorCorrLevel == QRCodeErrorCorrectionLevel.L)
                    mask = 5;
                else if (errorCorrLevel == QRCodeErrorCorrectionLevel.M)
                    mask = 6;
                else if (errorCorrLevel == QRCodeErrorCorrectionLevel.Q)
                    mask = 7;
                break;
        }
        // Three bits of symbol number and two of mask form a five-bit index into
        // MaskCodingForMQRCode, whose entry is written as 15 bits; e.g. symbol 2 with mask 1 gives
        // 01001, index 9.
        string tmpversionPatt = ToBinaryString(mask, 3) +
                ToBinaryString(realmask, 2);

        tmpversionPatt = ToBinaryString(MaskCodingForMQRCode[ParseBinaryInt(tmpversionPatt)], 15);
        SetVersionPattern(ref qrCode, qrSize, tmpversionPatt);

        return qrCode;
    }

    /// <summary>
    /// Calculates what is the best mask pattern for the QR symbol
    /// based on focus modules (Format information and version pattern not included)
    /// </summary>
    /// <param name="qrCode"> QR Code 2D array</param>
    /// <param name="qrSize">QR Symbol size (length)</param>
    /// <returns></returns>
    private int ApplyBestRemaining(ref int[] qrCode, int qrSize)
    {
        // Gives each data module, coded 0 or 1, a 4-bit set of the mask conditions that hold
        // there, scores each mask on the right column and bottom row after masking, keeps the best
        // score, and inverts the data modules that mask covers. Other cells keep an empty set and
        // are never changed.
        int cc, rc;
        int[] qrMask = new int[4];
        int[,] maskMat = new int[qrSize, qrSize];
        int[,] tmpmask = new int[qrSize, qrSize];
        bool isTopLeftBlack;

        for (cc = 0; cc < qrSize; cc++)
        {
            for (rc = 0; rc < qrSize; rc++)
            {
                if (qrCode[rc * qrSize + cc] <= 1)
                {
                    // Condition bits: 1 for an even row, 2 for (r / 2 + c / 3) even, 4 for (r * c
                    // mod 2 + r * c mod 3) even, 8 for ((r + c) mod 2 + r * c mod 3) even. E.g.
                    // (0, 0) gets 15 and (1, 1) gets 2 + 4 = 6.
                    if ((rc % 2) == 0)
                    {
                        maskMat[rc, cc]++;
                    }
                    if ((((rc / 2) + (cc / 3)) % 2) == 0)
                    {
                        maskMat[rc, cc] += 2;
                    }
                    if ((((rc * cc) % 2) + ((rc * cc) % 3)) % 2 == 0)
                    {
                        maskMat[rc, cc] += 4;
                    }
                    if ((((rc + cc) % 2) + ((rc * cc) % 3)) % 2 == 0)
                    {
                        maskMat[rc, cc] += 8;
                    }
                }

            }
        }

        int topLeftMod;
        int maskIdx;
        for (cc = 0; cc < qrSize; cc++)
        {
            for (rc = 0; rc < qrSize; rc++)
            {
                // XOR with 0xFF for a module of 1 makes bit k of tmpmask the module's value after
                // mask k: a 1 stays set where the condition fails, a 0 becomes set where it holds.
                // E.g. a 1 at (1, 1) gives 6 ^ 0xFF = 249, so masks 0 and 3 leave it set.
                if (qrCode[rc * qrSize + cc] == 1)
                {
                    topLeftMod = 0xFF;
                }
                else
                {
                    topLeftMod = 0x00;
                }
                tmpmask[rc, cc] = maskMat[rc, cc] ^ topLeftMod;
            }
        }

        // Scores are compared with a strict greater-than, so an equal score keeps the earlier mask
        // index.
        for (maskIdx = 0; maskIdx < 4; maskIdx++)
        {
            qrMask[maskIdx] = countMapPation(ref tmpmask, qrSize, maskIdx);
        }

        int m1;
        int qr;
        m1 = 0;
        qr = qrMask[0];
        for (maskIdx = 1; maskIdx < 4; maskIdx++)
        {
            if (qrMask[maskIdx] > qr)
            {
                m1 = maskIdx;
                qr = qrMask[maskIdx];
            }

        }
        // Applies the winner: each module still coded 0 or 1 whose condition bit for that mask is
        // set is inverted.
        for (rc = 0; rc < qrSize; rc++)
        {
            for (cc = 0; cc < qrSize; cc++)
            {
                isTopLeftBlack = false;
                switch (m1)
                {
                    case 0:
                        if ((maskMat[rc, cc] & (1 << 0)) != 0)
                        {
                            isTopLeftBlack = true;
                        }
                        break;
                    case 1:
                        if ((maskMat[rc, cc] & (1 << 1)) != 0)
                        {
                            isTopLeftBlack = true;
                        }
                        break;
                    case 2:
                        if ((maskMat[rc, cc] & (1 << 2)) != 0)
                        {
                            isTopLeftBlack = true;
                        }
                        break;
                    case 3:
                        if ((maskMat[rc, cc] & (1 << 3)) != 0)
                        {
                            isTopLeftBlack = true;
                        }
                        break;

                }
                if (isTopLeftBlack && qrCode[rc * qrSize + cc] <= 1)
                {
                    if (qrCode[rc * qrSize + cc] == 1)
                        qrCode[rc * qrSize + cc] = 0;
                    else
                        qrCode[rc * qrSize + cc] = 1;

                }

            }
        }

        return m1;
    }

    /// <summary>
    /// Scores a mask by the dark modules of the right column and the bottom row
    /// </summary>
    /// <param name="tmpmask"></param>
    /// <param name="qrSize"></param>
    /// <param name="maskIdx"></param>
    /// <returns></returns>
    private int countMapPation(ref int[,] tmpmask, int qrSize, int maskIdx)
    {
        // Scores mask maskIdx from tmpmask by counting set cells in the right column and in the
        // bottom row, then returns the smaller count times 16 plus the larger. E.g. 5 on the right
        // and 7 at the bottom give 5 * 16 + 7 = 87, so the weaker edge decides first and the
        // stronger breaks ties.
        int nrRightDark;
        int nrBottomDark;
        int rc, cc;
        byte[,] isMaskBlackMat = new byte[qrSize, qrSize];


        for (cc = 0; cc < qrSize; cc++)
        {
            for (rc = 0; rc < qrSize; rc++)
            {
                switch (maskIdx)
                {

                    case 0:
                        if ((tmpmask[rc, cc] & (1 << 0)) != 0)
                        {
                            isMaskBlackMat[rc, cc] = 1;
                        }
                        break;
                    case 1:
                        if ((tmpmask[rc, cc] & (1 << 1)) != 0)
                        {
                            isMaskBlackMat[rc, cc] = 1;
                        }
                        break;
                    case 2:
                        if ((tmpmask[rc, cc] & (1 << 2)) != 0)
                        {
                            isMaskBlackMat[rc, cc] = 1;
                        }
                        break;
                    case 3:
                        if ((tmpmask[rc, cc] & (1 << 3)) != 0)
                        {
                            isMaskBlackMat[rc, cc] = 1;
                        }
                        break;
                }
            }
        }
        nrRightDark = 0;
        nrBottomDark = 0;
        // Starting at 1 leaves out the top cell of the right column and the left cell of the
        // bottom row.
        for (cc = 1; cc < qrSize; cc++)
        {
            if (isMaskBlackMat[cc, qrSize - 1] > 0)
            {
                nrRightDark++;
            }
            if (isMaskBlackMat[qrSize - 1, cc] > 0)
            {
                nrBottomDark++;
            }
        }
        int s2;
        if (nrRightDark <= nrBottomDark)
        {
            s2 = ((nrRightDark << 4) + nrBottomDark);
        }
        else
        {
            s2 = ((nrBottomDark << 4) + nrRightDark);
        }

        return s2;
    }

    private void SetVersionPattern(ref int[] qrCode, int qrSize, string pattern)
    {
        // Writes the 15-character pattern last character first: i from 0 to 7 goes down column 8
        // from row 1 to row 8, i from 8 to 14 goes left along row 8 from column 7 to column 1. A
        // '1' becomes 65 and a '0' 64, the value the reserved cells already hold. E.g. pattern[14]
        // lands at (1, 8) and pattern[0] at (8, 1).
        for (int i = 0; i < 15; i++)
        {
            if (i <= 7)
                qrCode[qrSize * (i + 1) + 8] = pattern[14 - i] == '1' ? 65 : 64;
            else
                qrCode[qrSize * 8 + (7 - (i - 8))] = pattern[14 - i] == '1' ? 65 : 64;
        }
    }

    #endregion
}
