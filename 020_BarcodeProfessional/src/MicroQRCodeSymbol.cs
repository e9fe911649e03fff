/*
 * Builds a Micro QR Code symbol, sizes M1 to M4, from the value text and turns its cells into
 * rectangles. ResetBarCollection rejects empty text, resets the base collection and calls
 * BuildRectangles. BuildRectangles first runs BuildSymbol and then reads the grid BuildSymbol
 * leaves in blockLengths, which has ecBlockCount columns and dataBlockCount rows. BuildSymbol
 * splits inputCodes into mode segments, picks or checks the version and error level, packs the
 * bits into codewords, adds Reed–Solomon error correction, fills the grid, chooses a mask through
 * ApplyBestMask and CalcPenalty, and writes format information. During segmentation the inherited
 * field this.version holds the current mode, not a symbol size, and GetNextMode reads it to decide
 * switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

//:::: Micro QR code implementation :::::::::::::::::::::::::::::::::::::::::::::::    
internal sealed class MicroQRCodeSymbol : QrCodeBase
{
    private int[] m1ModuleOrder; //module placement map for Micro QR Code M1
    private int[] m2ModuleOrder; //module placement map for Micro QR Code M2
    private int[] m3ModuleOrder; //module placement map for Micro QR Code M3
    private int[] m4ModuleOrder; //module placement map for Micro QR Code M4
    /// <summary>
    /// The index is the 3-bit symbol number followed by the 2-bit mask, that is symbolNumber × 4 +
    /// mask; for example, M3 level M (symbol 4) with mask 2 reads entry 18.
    /// </summary>
    private int[] formatInfoTable; //15-bit format information by symbol number and mask
    /// <summary>
    /// Each row describes the error-correction blocks for one version and level and sits at
    /// (versionNumber − 1) × 4 + (int)errorLevel. BuildSymbol reads entry 0 as the block count,
    /// entry 1 as data codewords per block and entry 2 as ECC codewords per block.
    /// </summary>
    private static readonly int[][] BlockTable;

    /// <summary>
    /// BuildSymbol treats (int)microVersion as 1 for M1 through 4 for M4, for example in the
    /// terminator length 2 × n + 1 and in the BlockTable row.
    /// </summary>
    private MicroQRCodeVersion microVersion;
    /// <summary>
    /// Set to 0 at the start of BuildRectangles and advanced by one moduleSize per grid row, so
    /// afterwards it equals rows × moduleSize.
    /// </summary>
    private double rowOffset;

    public MicroQRCodeVersion GetVersion()
    {
        return microVersion;
    }

    /// <summary>
    /// Setting Auto again lets the next build pick the smallest size that fits. A fixed size makes
    /// BuildSymbol throw DATA_OVERFLOW when the data does not fit it.
    /// </summary>
    public void SetVersion(MicroQRCodeVersion value)
    {
        microVersion = value;
    }

    internal override void ResetBarCollection()
    {
        // Null or empty text is rejected before the base reset, so no symbol is built from it.
        if (GetValueText() == null || GetValueText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // The base reset runs before BuildRectangles adds any rectangles, so each rebuild starts
        // from the state the base reset leaves.
        base.ResetBarCollection();
        BuildRectangles();
    }


    /// <summary>
    /// This builds the symbol and adds one rectangle per drawn cell, with a different rectangle
    /// layout when GetBarSpacing() is nonzero.
    /// </summary>
    protected void BuildRectangles()
    {
        // BuildSymbol must run first, because it sets blockLengths, ecBlockCount and
        // dataBlockCount, and both drawing loops read them.
        BuildSymbol();
        rowOffset = 0;
        double x = 0;
        double y = rowOffset;
        int row, col;
        int module = 0; //QR code value on the current cell

        // Without bar spacing, each qualifying cell becomes one moduleSize square at (col ×
        // moduleSize, row × moduleSize); for example, with moduleSize 3 the cell in row 2, column
        // 4 is drawn at (12, 6).
        if (GetBarSpacing() == 0) //NO SHADOW
        {
            for (row = 0; row < dataBlockCount; row++)
            {
                for (col = 0; col < ecBlockCount; col++)
                {
                    // blockLengths is row-major: the cell at row r, column c is at r ×
                    // ecBlockCount + c.
                    module = blockLengths[row * ecBlockCount + col];
                    if (IsControlMode(module))
                    {
                        AddRectangle(x + (moduleSize * col), y + (moduleSize * row), moduleSize);
                    }
                }
                // rowOffset advances once per grid row, even when the row has no drawn cells.
                rowOffset += moduleSize;
            }
            return;
        }

        //SHADOW
        y += GetBarSpacing();
        // With spacing, each cell's shape depends on whether its upper, right and upper-right
        // neighbours pass IsControlMode, and neighbours outside the grid are taken as value 0. A
        // cell with no qualifying neighbour above keeps its top at row × moduleSize and grows down
        // by GetBarSpacing(); otherwise it starts GetBarSpacing() lower. Cells with no qualifying
        // right neighbour are widened by GetBarSpacing(), and so are cells whose top and right
        // neighbours qualify but whose upper-right one does not.
        int topModule = 0, rightModule = 0;
        int topRightModule = 0;

        for (row = 0; row < dataBlockCount; row++)
        {
            for (col = 0; col < ecBlockCount; col++)
            {
                module = blockLengths[row * ecBlockCount + col];
                if (IsControlMode(module))
                {

                    if (row > 0)
                        topModule = blockLengths[(row - 1) * ecBlockCount + col];
                    else
                        topModule = 0;

                    // Cells in the last column have no right neighbour and cells in row 0 have no
                    // upper one, so those reads fall back to 0.
                    if (col < ecBlockCount - 1)
                        rightModule = blockLengths[row * ecBlockCount + col + 1];
                    else
                        rightModule = 0;

                    if ((row > 0) && (col < ecBlockCount - 1))
                        topRightModule = blockLengths[(row - 1) * ecBlockCount + col + 1];
                    else
                        topRightModule = 0;


                    // For example, with moduleSize 4 and spacing 1, a cell in row 2, column 3 with
                    // no qualifying neighbour above or to the right becomes a 5 × 5 rectangle at
                    // (12, 8).
                    if (!IsControlMode(topModule) && !IsControlMode(rightModule))
                    {
                        // Because y was advanced by GetBarSpacing(), subtracting it puts the top of an
                        // extended cell in row 0 at 0.
                        barCollection.GetRectangles().Add(new ModuleRectangle(
                                        x + (moduleSize * col),
                                        y + (moduleSize * row) - GetBarSpacing(),
                                        moduleSize + GetBarSpacing(),
                                        moduleSize + GetBarSpacing()));
                    }
                    else if (!IsControlMode(topModule) && IsControlMode(rightModule))
                    {
                        barCollection.GetRectangles().Add(new ModuleRectangle(
                                        x + (moduleSize * col),
                                        y + (moduleSize * row) - GetBarSpacing(),
                                        moduleSize,
                                        moduleSize + GetBarSpacing()));

                    }
                    else if (IsControlMode(topModule) && !IsControlMode(rightModule))
                    {
                        barCollection.GetRectangles().Add(new ModuleRectangle(
                                        x + (moduleSize * col),
                                        y + (moduleSize * row),
                                        moduleSize + GetBarSpacing(),
                                        moduleSize));

                    }
                    else if (!IsControlMode(topRightModule))
                    {
                        // When the top and right neighbours qualify but the upper-right one does
                        // not, a second strip of width |GetBarSpacing()| is added at x +
                        // moduleSize + spacing. It runs from row × moduleSize down moduleSize +
                        // spacing, beside the widened cell.
                        barCollection.GetRectangles().Add(new ModuleRectangle(
                                        x + (moduleSize * col),
                                        y + (moduleSize * row),
                                        moduleSize + GetBarSpacing(),
                                        moduleSize));

                        barCollection.GetRectangles().Add(new ModuleRectangle(
                                        x + (moduleSize * col) + moduleSize + GetBarSpacing(),
                                        y + (moduleSize * row) - GetBarSpacing(),
                                        Math.Abs(GetBarSpacing()),
                                        moduleSize + GetBarSpacing()));

                    }
                    else
                    {
                        // When the top, right and upper-right neighbours all qualify, the cell is
                        // a plain square shifted down by GetBarSpacing().
                        barCollection.GetRectangles().Add(new ModuleRectangle(
                                        x + (moduleSize * col),
                                        y + (moduleSize * row),
                                        moduleSize,
                                        moduleSize));
                    }

                }
            }
            rowOffset += moduleSize;
        }

    }


    /// <summary>
    /// Throws ArgumentOutOfRangeException for level H, CODE_NOT_VALID when parsing yields no codes,
    /// and DATA_OVERFLOW when the data fits neither any size nor the fixed size. It also writes
    /// shared fields: encodingMode can be replaced, microVersion is set when it is Auto,
    /// codewordList is appended to, and ecBlockSizes, blockLengths, ecBlockCount and dataBlockCount
    /// are filled for the drawing step.
    /// </summary>
    private void BuildSymbol()
    {
        // Micro QR has no level H, so it is refused before any parsing; level Q can only be
        // reached through M4 further down.
        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.H)
        {
            throw new System.ArgumentOutOfRangeException(ResourceStrings.GetString(-1988583297), ResourceStrings.GetString(-1988583396));

        }

        stripEci = true;
        eccLevelIndex = (int)microVersion;


        // ParseEscapes turns the value text into inputCodes, the integer codes that the
        // segmentation below reads.
        ParseEscapes(GetValueText());

        // inputCodes being null after parsing means the text could not be represented, and
        // BuildSymbol stops here.
        if (inputCodes == null)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);


        // bitLengths and values are parallel lists: entry k of the final stream is values[k]
        // written in bitLengths[k] bits. A positive length is a data field. Negative lengths are
        // placeholders: −10 × mode for a mode indicator and −mode for a character count, so
        // numeric uses −20 and −2. Their real widths depend on the size and are filled in once the
        // size is known, which lets every size price the same segments.
        List<int> bitLengths = new List<int>();
        List<int> values = new List<int>();
        // Encoding starts at index maskPattern, not at 0.
        int index = maskPattern;
        // dataLength bounds every look-ahead in the loop: index + 1 and index + 2 are checked
        // against it before they are read.
        int dataLength = inputCodes.Length;
        int segmentCount = 0;
        int countIndex = 0;
        int numericCount = 0;
        int alphanumericCount = 0;
        int byteCount = 0;
        int kanjiCount = 0;
        int kanjiValue = 0;
        int kanjiLow = 0;
        int kanjiHigh = 0;
        int i;

        // The first mode comes from GetNextMode at the starting index. With a forced encodingMode,
        // GetNextMode is used only when that mode cannot take the first character.
        if (encodingMode == QRCodeEncoding.Auto)
        {
            this.version = GetNextMode(index);
        }
        else
        {
            bool modeChanged = false;
            if (encodingMode == QRCodeEncoding.Numeric)
            {
                if (!IsNumeric(inputCodes[index]))
                {
                    this.version = GetNextMode(index);
                    modeChanged = true;
                }
            }
            else if (encodingMode == QRCodeEncoding.AlphaNumeric)
            {
                if (!IsAlphanumeric(inputCodes[index]))
                {
                    this.version = GetNextMode(index);
                    modeChanged = true;
                }
            }
            else if (encodingMode == QRCodeEncoding.Byte)
            {
                // Byte mode is given up for the first character only when that character is Kanji.
                if (IsKanji(inputCodes[index]))
                {
                    this.version = GetNextMode(index);
                    modeChanged = true;
                }
            }
            else if (encodingMode == QRCodeEncoding.Kanji)
            {
                if (!IsKanji(inputCodes[index]))
                {
                    this.version = GetNextMode(index);
                    modeChanged = true;
                }
            }

            // A forced mode that cannot take the first character is replaced by the mode
            // GetNextMode picks, and encodingMode is updated to match. The per-character checks in
            // the main loop compare against this new mode.
            if (modeChanged)
            {
                if (this.version == 1)
                {
                    encodingMode = QRCodeEncoding.AlphaNumeric;
                }
                else if (this.version == 3)
                {
                    encodingMode = QRCodeEncoding.Byte;
                }
                else if (this.version == 4)
                {
                    encodingMode = QRCodeEncoding.Kanji;
                }
                else if (this.version == 2)
                {
                    encodingMode = QRCodeEncoding.Numeric;
                }
            }
        }

        // A forced encodingMode wins over the this.version found so far, and with Auto the mode
        // from GetNextMode is kept.
        if (encodingMode == QRCodeEncoding.AlphaNumeric || this.version == 1)
            this.version = 1;
        else if (encodingMode == QRCodeEncoding.Byte || this.version == 3)
            this.version = 3;
        else if (encodingMode == QRCodeEncoding.Kanji || this.version == 4)
            this.version = 4;
        else if (encodingMode == QRCodeEncoding.Numeric || this.version == 2)
            this.version = 2;

        //mode indicator and character count placeholders
        bitLengths.Add(-10 * this.version);
        values.Add(-1);
        bitLengths.Add(-this.version);
        values.Add(-1);

        // countIndex marks the open segment's count placeholder. When the segment closes, its
        // count is written there and the width entry becomes the −mode code.
        countIndex = values.Count - 1;


        // this.version holds the current mode here: 1 alphanumeric, 2 numeric, 3 byte, 4 Kanji. A
        // switch closes the open segment by writing its character count and appends fresh
        // placeholders. A switch to a mode whose block comes later is handled in the same pass,
        // while a switch to an earlier block waits for the next pass.
        while (index < dataLength)
        {
            if (this.version == 2)
            {
                if (IsNumeric(inputCodes[index]))
                {
                    // Digits are packed in threes, with 0x30 ('0') subtracted from each: three
                    // digits take 10 bits, a trailing pair 7 bits and a single digit 4 bits. For
                    // "12345" that is 123 in 10 bits, then 45 in 7 bits.
                    if ((index + 1 < dataLength) && IsNumeric(inputCodes[index + 1]))
                    {
                        if ((index + 2 < dataLength) && IsNumeric(inputCodes[index + 2]))
                        {
                            bitLengths.Add(10);
                            values.Add((inputCodes[index] - 0x30) * 100 + (inputCodes[index + 1] - 0x30) * 10 + (inputCodes[index + 2] - 0x30));

                            segmentCount += 3;
                            index += 3;
                            numericCount += 3;

                        }
                        else
                        {
                            bitLengths.Add(7);
                            values.Add((inputCodes[index] - 0x30) * 10 + (inputCodes[index + 1] - 0x30));
                            segmentCount += 2;
                            index += 2;
                            numericCount += 2;

                        }
                    }
                    else
                    {
                        bitLengths.Add(4);
                        values.Add(inputCodes[index] - 0x30);
                        segmentCount++;
                        index++;
                        numericCount++;
                    }
                }
                else
                {
                    // GetNextMode still sees mode 2 here, so its numeric rules decide which mode
                    // the new segment uses.
                    bitLengths[countIndex] = -2;
                    values[countIndex] = segmentCount;

                    segmentCount = 0;

                    this.version = GetNextMode(index);

                    bitLengths.Add(-10 * this.version);
                    values.Add(-1);
                    bitLengths.Add(-this.version);
                    values.Add(-1);
                    countIndex = values.Count - 1;
                }
            }


            // With a forced AlphaNumeric mode, GetNextMode is asked only when the character is not
            // alphanumeric. In every other case it is asked for each character, so its run-length
            // rules can switch to numeric partway through the text.
            if (this.version == 1)
            {
                if (encodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsAlphanumeric(inputCodes[index]))
                    {
                        this.version = GetNextMode(index);
                    }
                }
                else
                {
                    this.version = GetNextMode(index);
                }

                if (this.version == 1)
                {
                    if ((index + 1 < dataLength) && IsAlphanumeric(inputCodes[index + 1]))
                    {
                        // Pairs pack as 45 × first + second in 11 bits, and a lone last character
                        // takes 6 bits; values 10 and 12 give 462.
                        bitLengths.Add(11);
                        values.Add(GetAlphanumericValue(inputCodes[index]) * 0x2d + GetAlphanumericValue(inputCodes[index + 1]));

                        segmentCount += 2;
                        index += 2;
                        alphanumericCount += 2;
                    }
                    else
                    {
                        bitLengths.Add(6);
                        values.Add(GetAlphanumericValue(inputCodes[index]));

                        segmentCount++;
                        index++;
                        alphanumericCount++;
                    }
                }
                else
                {
                    bitLengths[countIndex] = -1;
                    values[countIndex] = segmentCount;

                    segmentCount = 0;

                    this.version = GetNextMode(index);

                    bitLengths.Add(-10 * this.version);
                    values.Add(-1);
                    bitLengths.Add(-this.version);
                    values.Add(-1);
                    countIndex = values.Count - 1;
                }
            }


            if (this.version == 3)
            {
                // The byte and Kanji blocks follow the alphanumeric pattern: a matching forced
                // mode asks GetNextMode only about a character it cannot take (Kanji for byte,
                // non-Kanji for Kanji), and any other mode asks for every character.
                if (encodingMode == QRCodeEncoding.Byte)
                {
                    if (IsKanji(inputCodes[index]))
                    {
                        this.version = GetNextMode(index);
                    }
                }
                else
                {
                    this.version = GetNextMode(index);
                }

                if (this.version == 3)
                {
                    bitLengths.Add(8);
                    values.Add((inputCodes[index] == -1001) ? 29 : inputCodes[index]);

                    segmentCount++;
                    index++;
                    byteCount++;
                }
                else
                {
                    bitLengths[countIndex] = -3;
                    values[countIndex] = segmentCount;

                    segmentCount = 0;

                    this.version = GetNextMode(index);

                    bitLengths.Add(-10 * this.version);
                    values.Add(-1);
                    bitLengths.Add(-this.version);
                    values.Add(-1);
                    countIndex = values.Count - 1;
                }
            }

            if (this.version == 4)
            {
                if (encodingMode == QRCodeEncoding.Kanji)
                {
                    if (!IsKanji(inputCodes[index]))
                    {
                        this.version = GetNextMode(index);
                    }
                }
                else
                {
                    this.version = GetNextMode(index);
                }

                if (this.version == 4)
                {
                    // Shift JIS codes 0x8140–0x9FFC have 0x8140 subtracted and all others 0xC140.
                    // The high byte times 0xC0 plus the low byte then goes out in 13 bits: 0x935F
                    // becomes 0x121F, then 0x12 × 0xC0 + 0x1F = 3487.
                    kanjiValue = inputCodes[index];

                    if (kanjiValue >= 0x8140 && kanjiValue <= 0x9ffc)
                    {
                        kanjiValue -= 0x8140;
                    }
                    else
                    {
                        kanjiValue -= 0xc140;
                    }

                    kanjiLow = kanjiValue & 0xff;
                    kanjiHigh = kanjiValue >> 8;

                    bitLengths.Add(0x0d);
                    values.Add(kanjiHigh * 0xc0 + kanjiLow);

                    segmentCount++;
                    index++;
                    kanjiCount++;
                }
                else
                {
                    bitLengths[countIndex] = -4;
                    values[countIndex] = segmentCount;

                    segmentCount = 0;

                    this.version = GetNextMode(index);

                    bitLengths.Add(-10 * this.version);
                    values.Add(-1);
                    bitLengths.Add(-this.version);
                    values.Add(-1);
                    countIndex = values.Count - 1;
                }
            }
        }

        // This closes the final segment: its count is stored, and its width entry keeps the −mode
        // code it got when it was opened.
        values[countIndex] = segmentCount;


        // version starts at Auto and errorLevel at H. Only the M1 path leaves errorLevel at H,
        // because it sets no level.
        MicroQRCodeVersion version = MicroQRCodeVersion.Auto;
        QRCodeErrorCorrectionLevel errorLevel = QRCodeErrorCorrectionLevel.H;

        List<int> headerMarkers = new List<int>();
        int dataBits = 0;

        // Positive lengths are data bits and are added to dataBits. The placeholders, kept in
        // order, go into headerMarkers so each size can price its header differently.
        for (i = 0; i < bitLengths.Count; i++)
        {
            if (bitLengths[i] > 0)
            {
                dataBits += bitLengths[i];
            }
            else
            {
                headerMarkers.Add(bitLengths[i]);
            }
        }

        // M1 takes only digits, at most five, and its bit limit is checked later against
        // capacityBits. "12345" needs 10 + 7 data bits plus a 3-bit count, exactly M1's 20.
        if ((numericCount <= 5) && (alphanumericCount == 0) && (byteCount == 0) && (kanjiCount == 0))
        { //try with M1
            version = MicroQRCodeVersion.M1;
        }

        // The M2 header has a 4-bit numeric count, a 3-bit alphanumeric count and a 1-bit mode
        // indicator per segment. Eight digits cost 10 + 10 + 7 + 4 + 1 = 32 bits, which fits level
        // M. Any case not accepted resets version to Auto so that M3 is tried.
        if ((version == MicroQRCodeVersion.Auto) && (numericCount <= 10) && (alphanumericCount <= 6) && (byteCount == 0) && (kanjiCount == 0))
        { //try with M2
            version = MicroQRCodeVersion.M2;

            int headerBits = 0;

            for (i = 0; i < headerMarkers.Count; i++)
            {
                if (headerMarkers[i] == -2)
                {//numeric count
                    headerBits += 4;
                }
                else if (headerMarkers[i] == -1)
                {//alphanumeric count
                    headerBits += 3;
                }
                else if (headerMarkers[i] == -20) //numeric mode
                {
                    headerBits++;
                }
                else if (headerMarkers[i] == -10)
                {//alphanumeric mode
                    headerBits++;
                }

            }

            if ((dataBits + headerBits) <= 32) // level M
            {
                // The requested level is kept when the data fits it; a request for L is accepted
                // even when the data would also fit M.
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.M;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }

            }
            else if ((dataBits + headerBits) <= (40)) // level L
            {
                // Between 33 and 40 bits only level L can hold the data, so M2 is kept only when L
                // was requested.
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                version = MicroQRCodeVersion.Auto;

            }
        }


        // The M3 header has counts of 5, 4, 4 and 3 bits for numeric, alphanumeric, byte and
        // Kanji, and 2-bit mode indicators. The limits 68 and 84 are 8.5 and 10.5 bytes, because
        // the last M3 data codeword holds only four bits.
        if ((version == MicroQRCodeVersion.Auto) && (numericCount <= 23) && (alphanumericCount <= 14) && (byteCount <= 9) && (kanjiCount <= 6))
        { //try with M3
            version = MicroQRCodeVersion.M3;

            int headerBits = 0;

            for (i = 0; i < headerMarkers.Count; i++)
            {
                if (headerMarkers[i] == -2)
                {//numeric count
                    headerBits += 5;
                }
                else if (headerMarkers[i] == -1)
                {//alphanumeric count
                    headerBits += 4;
                }
                else if (headerMarkers[i] == -3)
                {//byte count
                    headerBits += 4;
                }
                else if (headerMarkers[i] == -4)
                {//Kanji Shift JIS count
                    headerBits += 3;
                }
                else if (headerMarkers[i] == -20)
                {//numeric mode
                    headerBits += 2;
                }
                else if (headerMarkers[i] == -10)
                {//alphanumeric mode
                    headerBits += 2;
                }
                else if (headerMarkers[i] == -30)
                {//byte mode
                    headerBits += 2;
                }
                else if (headerMarkers[i] == -40)
                {//kanji mode
                    headerBits += 2;
                }

            }

            // For example, nine bytes in one segment cost 72 + 2 + 4 = 78 bits. That is too many
            // for level M (68), so it is accepted only if L was requested.
            if ((dataBits + headerBits) <= 68) //level M
            {
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.M;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }

            }
            else if ((dataBits + headerBits) <= 84) //level L
            {
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                version = MicroQRCodeVersion.Auto;
            }
        }


        // The M4 header has counts of 6, 5, 5 and 4 bits and 3-bit mode indicators. Up to 80 bits,
        // L, M or Q is kept; up to 112, L or M; up to 128, only L. Level Q is possible only here.
        if ((version == MicroQRCodeVersion.Auto) && (numericCount <= 35) && (alphanumericCount <= 21) && (byteCount <= 15) && (kanjiCount <= 9))
        { //try with M4
            version = MicroQRCodeVersion.M4;

            int headerBits = 0;

            for (i = 0; i < headerMarkers.Count; i++)
            {
                if (headerMarkers[i] == -2)
                {//numeric count
                    headerBits += 6;
                }
                else if (headerMarkers[i] == -1)
                {//alphanumeric count
                    headerBits += 5;
                }
                else if (headerMarkers[i] == -3)
                {//byte count
                    headerBits += 5;
                }
                else if (headerMarkers[i] == -4)
                {//Kanji Shift JIS count
                    headerBits += 4;
                }
                else if (headerMarkers[i] == -20)
                {//numeric mode
                    headerBits += 3;
                }
                else if (headerMarkers[i] == -10)
                {//alphanumeric mode
                    headerBits += 3;
                }
                else if (headerMarkers[i] == -30)
                {//byte mode
                    headerBits += 3;
                }
                else if (headerMarkers[i] == -40)
                {//kanji mode
                    headerBits += 3;
                }

            }

            // For example, 15 bytes cost 120 + 3 + 5 = 128 bits, exactly the M4 level L limit, so
            // a request for M or Q overflows.
            if ((dataBits + headerBits) <= 80) //level M
            {
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.M;
                }
                else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.Q;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }

            }
            else if ((dataBits + headerBits) <= 112) //level L
            {
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.M;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }
            }
            else if ((dataBits + headerBits) <= 128) //level Q
            {
                // Between 113 and 128 bits only L fits, and only M4 offers it.
                if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                {
                    errorLevel = QRCodeErrorCorrectionLevel.L;
                }
                else
                {
                    version = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                version = MicroQRCodeVersion.Auto;
            }

        }

        int capacityBits = 0;

        // No size accepted the data at the requested level; for example, 40 digits, or level Q
        // with more than 80 bits of data.
        if (version == MicroQRCodeVersion.Auto)
        {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }

        // When the version is Auto, BuildSymbol stores the version it picks. A later build then
        // checks new data against that fixed version and throws if it does not fit, unless
        // SetVersion resets it.
        if (microVersion == MicroQRCodeVersion.Auto)
        { //auto sized, set chosen size
            microVersion = version;
        }
        else //validate if chosen size has enough capacity to encode input data, otherwise throw exception
        {
            //using M1
            if (microVersion == MicroQRCodeVersion.M1)
            {
                //has enough capacity?
                if ((numericCount > 5) || (alphanumericCount != 0) || (byteCount != 0) || (kanjiCount != 0))
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }
            else if (microVersion == MicroQRCodeVersion.M2) // using M2
            {
                //has enough capacity?
                if ((numericCount <= 10) && (alphanumericCount <= 6) && (byteCount == 0) && (kanjiCount == 0))
                {
                    // These checks repeat the limits and header costs of the Auto search, but
                    // every miss throws DATA_OVERFLOW instead of moving on to a larger size.
                    int headerBits = 0;

                    for (i = 0; i < headerMarkers.Count; i++)
                    {
                        if (headerMarkers[i] == -2)
                        {//numeric count
                            headerBits += 4;
                        }
                        else if (headerMarkers[i] == -1)
                        {//alphanumeric count
                            headerBits += 3;
                        }
                        else if (headerMarkers[i] == -20) //numeric mode
                        {
                            headerBits++;
                        }
                        else if (headerMarkers[i] == -10)
                        {//alphanumeric mode
                            headerBits++;
                        }

                    }

                    if ((dataBits + headerBits) <= 32) //level M
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.M;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }

                    }
                    else if ((dataBits + headerBits) <= 40) //level L
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                    }

                }
                else
                {
                    // Counts above the M2 limits, or any byte or Kanji character, rule out M2 at
                    // once.
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }
            else if (microVersion == MicroQRCodeVersion.M3) //using M3
            {
                //has enough capacity?
                if ((numericCount <= 23) && (alphanumericCount <= 14) && (byteCount <= 9) && (kanjiCount <= 6))
                {
                    int headerBits = 0;

                    for (i = 0; i < headerMarkers.Count; i++)
                    {
                        if (headerMarkers[i] == -2)
                        {//numeric count
                            headerBits += 5;
                        }
                        else if (headerMarkers[i] == -1)
                        {//alphanumeric count
                            headerBits += 4;
                        }
                        else if (headerMarkers[i] == -3)
                        {//byte count
                            headerBits += 4;
                        }
                        else if (headerMarkers[i] == -4)
                        {//Kanji Shift JIS count
                            headerBits += 3;
                        }
                        else if (headerMarkers[i] == -20)
                        {//numeric mode
                            headerBits += 2;
                        }
                        else if (headerMarkers[i] == -10)
                        {//alphanumeric mode
                            headerBits += 2;
                        }
                        else if (headerMarkers[i] == -30)
                        {//byte mode
                            headerBits += 2;
                        }
                        else if (headerMarkers[i] == -40)
                        {//kanji mode
                            headerBits += 2;
                        }

                    }

                    if ((dataBits + headerBits) <= 68) //level M
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.M;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }

                    }
                    else if ((dataBits + headerBits) <= 84) //level L
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                    }

                }
                else
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }
            else if (microVersion == MicroQRCodeVersion.M4) //using M4
            {
                //has enough capacity?
                if ((numericCount <= 35) && (alphanumericCount <= 21) && (byteCount <= 15) && (kanjiCount <= 9))
                {
                    int headerBits = 0;

                    for (i = 0; i < headerMarkers.Count; i++)
                    {
                        if (headerMarkers[i] == -2)
                        {//numeric count
                            headerBits += 6;
                        }
                        else if (headerMarkers[i] == -1)
                        {//alphanumeric count
                            headerBits += 5;
                        }
                        else if (headerMarkers[i] == -3)
                        {//byte count
                            headerBits += 5;
                        }
                        else if (headerMarkers[i] == -4)
                        {//Kanji Shift JIS count
                            headerBits += 4;
                        }
                        else if (headerMarkers[i] == -20)
                        {//numeric mode
                            headerBits += 3;
                        }
                        else if (headerMarkers[i] == -10)
                        {//alphanumeric mode
                            headerBits += 3;
                        }
                        else if (headerMarkers[i] == -30)
                        {//byte mode
                            headerBits += 3;
                        }
                        else if (headerMarkers[i] == -40)
                        {//kanji mode
                            headerBits += 3;
                        }

                    }

                    if ((dataBits + headerBits) <= 80) //level M
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.M;
                        }
                        else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.Q;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }

                    }
                    else if ((dataBits + headerBits) <= 112) //level L
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.M;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }
                    }
                    else if ((dataBits + headerBits) <= 128) //level Q
                    {
                        if (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                        {
                            errorLevel = QRCodeErrorCorrectionLevel.L;
                        }
                        else
                        {
                            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                    }

                }
                else
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }

            // From here version follows the fixed size, even if the search above settled on a
            // smaller one; for example, "123" with SetVersion(M3) passes M3's checks and is built
            // as M3.
            version = microVersion;


        }

        // capacityBits is the data capacity of the final size and level: M1 20; M2 40 or 32; M3 84
        // or 68; M4 128, 112 or 80 for L, M and Q.
        if (microVersion == MicroQRCodeVersion.M1)
        {
            capacityBits = 20;
        }
        else if (microVersion == MicroQRCodeVersion.M2)
        {
            capacityBits = (errorLevel == QRCodeErrorCorrectionLevel.L ? 40 : 32);
        }
        else if (microVersion == MicroQRCodeVersion.M3)
        {
            capacityBits = (errorLevel == QRCodeErrorCorrectionLevel.L ? 84 : 68);
        }
        else if (microVersion == MicroQRCodeVersion.M4)
        {
            if (errorLevel == QRCodeErrorCorrectionLevel.L)
            {
                capacityBits = 128;
            }
            else if (errorLevel == QRCodeErrorCorrectionLevel.M)
            {
                capacityBits = 112;
            }
            else
            {
                capacityBits = 80;
            }
        }


        // The placeholders now get their real widths. M1 has a single numeric segment and no mode
        // indicator, so its count gets 3 bits and the −20 marker is removed from both lists.
        if (version == MicroQRCodeVersion.M1)
        {
            bitLengths[1] = 3; //numeric count
            bitLengths.RemoveAt(0);
            values.RemoveAt(0);
        }
        else if (version == MicroQRCodeVersion.M2)
        {
            // M2 writes numeric as mode 0 and alphanumeric as mode 1 in one bit. M3 and M4 use 0
            // to 3 for numeric, alphanumeric, byte and Kanji, in 2 and 3 bits.
            for (i = 0; i < bitLengths.Count; i++)
            {
                if (bitLengths[i] < 0)
                {
                    if (bitLengths[i] == -2)
                    {//numeric count
                        bitLengths[i] = 4;
                    }
                    else if (bitLengths[i] == -1)
                    {//alphanumeric count
                        bitLengths[i] = 3;
                    }
                    else if (bitLengths[i] == -20) //numeric mode
                    {
                        bitLengths[i] = 1;
                        values[i] = 0;
                    }
                    else if (bitLengths[i] == -10)
                    {//alphanumeric mode
                        bitLengths[i] = 1;
                        values[i] = 1;
                    }
                }
            }
        }
        else if (version == MicroQRCodeVersion.M3)
        {
            for (i = 0; i < bitLengths.Count; i++)
            {
                if (bitLengths[i] < 0)
                {
                    if (bitLengths[i] == -2)
                    {//numeric count
                        bitLengths[i] = 5;
                    }
                    else if (bitLengths[i] == -1)
                    {//alphanumeric count
                        bitLengths[i] = 4;
                    }
                    else if (bitLengths[i] == -3)
                    {//byte count
                        bitLengths[i] = 4;
                    }
                    else if (bitLengths[i] == -4)
                    {//Kanji Shift JIS count
                        bitLengths[i] = 3;
                    }
                    else if (bitLengths[i] == -20) //numeric mode
                    {
                        bitLengths[i] = 2;
                        values[i] = 0;
                    }
                    else if (bitLengths[i] == -10)
                    {//alphanumeric mode
                        bitLengths[i] = 2;
                        values[i] = 1;
                    }
                    else if (bitLengths[i] == -30)
                    {//byte mode
                        bitLengths[i] = 2;
                        values[i] = 2;
                    }
                    else if (bitLengths[i] == -40)
                    {//kanji mode
                        bitLengths[i] = 2;
                        values[i] = 3;
                    }
                }
            }


        }
        else if (version == MicroQRCodeVersion.M4)
        {
            for (i = 0; i < bitLengths.Count; i++)
            {
                if (bitLengths[i] < 0)
                {
                    if (bitLengths[i] == -2)
                    {//numeric count
                        bitLengths[i] = 6;
                    }
                    else if (bitLengths[i] == -1)
                    {//alphanumeric count
                        bitLengths[i] = 5;
                    }
                    else if (bitLengths[i] == -3)
                    {//byte count
                        bitLengths[i] = 5;
                    }
                    else if (bitLengths[i] == -4)
                    {//Kanji Shift JIS count
                        bitLengths[i] = 4;
                    }
                    else if (bitLengths[i] == -20) //numeric mode
                    {
                        bitLengths[i] = 3;
                        values[i] = 0;
                    }
                    else if (bitLengths[i] == -10)
                    {//alphanumeric mode
                        bitLengths[i] = 3;
                        values[i] = 1;
                    }
                    else if (bitLengths[i] == -30)
                    {//byte mode
                        bitLengths[i] = 3;
                        values[i] = 2;
                    }
                    else if (bitLengths[i] == -40)
                    {//kanji mode
                        bitLengths[i] = 3;
                        values[i] = 3;
                    }
                }
            }
        }


        // Only positive widths count, so once every placeholder has been replaced, this sum equals
        // the data bits plus the header bits, which is then checked against capacityBits.
        int totalBits = 0;

        for (i = 0; i < bitLengths.Count; i++)
        {
            if (bitLengths[i] > 0)
            {
                totalBits += bitLengths[i];
            }
        }


        if (totalBits > capacityBits)
        {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }


        int versionNumber = (int)microVersion;
        // The chosen size and level are recorded under two keys from the string table.
        GetProperties().Add(ResourceStrings.GetString(-1988575264), microVersion);

        GetProperties().Add(ResourceStrings.GetString(-1988583297), errorLevel);


        StringBuilder bitString = new StringBuilder();

        // ToBinary writes each value in its field width, concatenated in list order: for each
        // segment, the mode indicator (none in M1), the count, then the data fields.
        for (i = 0; i < bitLengths.Count; i++)
        {
            bitString.Append(ToBinary(values[i], bitLengths[i]));
        }

        //terminator
        if (capacityBits > bitString.Length)
        {
            // The terminator is sized 2 × versionNumber + 1 (3 for M1 up to 9 for M4) and
            // shortened to whatever room is left; for example, M2 level M with 30 bits used gets
            // 2. A stream that already fills capacity gets no terminator.
            if ((capacityBits - bitString.Length) >= (2 * versionNumber + 1))
            {
                bitString.Append(ResourceStrings.GetString(-1988559624).PadLeft(2 * versionNumber + 1, '0'));
            }
            else if ((capacityBits - bitString.Length) < (2 * versionNumber + 1))
            {
                bitString.Append(ResourceStrings.GetString(-1988559624).PadLeft(capacityBits - bitString.Length, '0'));
            }
        }

        int remainderBits = -1;
        bool codewordsAdded = false;

        //for M1 or M3 the last data codeword is only four bits long
        if ((versionNumber == 1) || (versionNumber == 3))
        {
            // When M1 or M3 is filled exactly, the stream is whole bytes plus a final four bits;
            // M1's 20 bits give two 8-bit codewords and a nibble. That nibble is kept in
            // remainderBits and is also added, shifted left four places, as a codeword for error
            // correction, so 1010 gives 10 and 160.
            if (capacityBits == bitString.Length)
            {
                string strBuff = bitString.ToString();

                // The loop stops four bits before the end, so it takes only whole bytes; for M3
                // level M at 68 bits that is eight codewords.
                for (i = 0; i < strBuff.Length - 4; i += 8)
                {
                    codewordList.Add(Convert.ToInt32(strBuff.Substring(i, 8), 2));
                }

                remainderBits = Convert.ToInt32(strBuff.Substring(strBuff.Length - 4, 4), 2);

                codewordList.Add(Convert.ToInt32(strBuff.Substring(strBuff.Length - 4, 4).PadRight(8, '0'), 2));
                codewordsAdded = true;
            }
        }

        if (!codewordsAdded)
        {
            // Otherwise the stream is padded to a byte boundary and cut into 8-bit codewords; for
            // example, 27 bits take 5 more and give four codewords.
            int partialBits = bitString.Length % 8;
            if (partialBits > 0)
            {
                bitString.Append(ResourceStrings.GetString(-1988559624).PadLeft(8 - partialBits, '0'));
            }

            string finalMsg = bitString.ToString();

            for (i = 0; i < finalMsg.Length; i += 8)
            {
                codewordList.Add(Convert.ToInt32(finalMsg.Substring(i, 8), 2));
            }
        }


        // dataCodewords is M1 3; M2 5 or 4; M3 11 or 9; M4 16, 14 or 10 for L, M and Q.
        int dataCodewords = 3; //data codewords for M1
        if (versionNumber == 2)  //M2
        {
            dataCodewords = (errorLevel == QRCodeErrorCorrectionLevel.L ? 5 : 4);
        }
        else if (versionNumber == 3) //M3
        {
            dataCodewords = (errorLevel == QRCodeErrorCorrectionLevel.L ? 11 : 9);
        }
        else if (versionNumber == 4) //M4
        {
            if (errorLevel == QRCodeErrorCorrectionLevel.L)
            {
                dataCodewords = 16;
            }
            else if (errorLevel == QRCodeErrorCorrectionLevel.M)
            {
                dataCodewords = 14;
            }
            else
            {
                dataCodewords = 10;
            }
        }


        //fill the data codewords with pad codewords
        if (codewordList.Count < dataCodewords)
        {
            // Pad codewords alternate 0xEC and 0x11, starting with 0xEC. For M1 and M3, one slot
            // is held back for the trailing 4-bit codeword, which is added as 0 after the pads;
            // for example, M3 level M with 5 codewords gets EC, 11, EC, then 0.
            int padCount = dataCodewords - codewordList.Count;

            if (versionNumber == 1 || versionNumber == 3)
            {
                padCount--; //exclude last 4 "0000" bits, we add them after the pad codewords
            }


            byte[] padBytes = new byte[] { 0xEC, 0x11 };
            bool firstPad = true;

            for (i = 0; i < padCount; i++)
            {
                if (firstPad)
                {
                    codewordList.Add(padBytes[0]);
                }
                else
                {
                    codewordList.Add(padBytes[1]);
                }
                firstPad = !firstPad;
            }

            if (versionNumber == 1 || versionNumber == 3)
            {
                codewordList.Add(0); //last 4 bits "0000"
            }
        }

        // totalCodewords counts data plus error-correction codewords: 5, 10, 17 and 24 for M1 to
        // M4. M2 level L therefore has 10 − 5 = 5 ECC codewords.
        int totalCodewords = 5; //total codewords for M1
        if (versionNumber == 2)  //M2
        {
            totalCodewords = 10;
        }
        else if (versionNumber == 3) //M3
        {
            totalCodewords = 17;
        }
        else if (versionNumber == 4) //M4
        {
            totalCodewords = 24;
        }

        // levelIndex is the enum value of the chosen level and picks the row within each version's
        // four BlockTable rows; for M1 it is the value of H.
        int levelIndex = (int)errorLevel;


        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        // 285 is 0x11D, x^8 + x^4 + x^3 + x^2 + 1, the field polynomial of QR Reed–Solomon codes.
        encoder.SetPrimitivePolynomial(285);

        int[] blockInfo = BlockTable[(versionNumber - 1) * 4 + levelIndex];
        // With blockGroups at 1, blockInfo[0] gives the number of blocks, blockInfo[1] their data
        // length and blockInfo[2] their ECC length.
        int blockGroups = 1;
        int blockDataLength = 0;
        int blockEccLength = 0;
        int[] block = null;
        int blocksInGroup = 0;
        index = 0;

        int[] codewords = codewordList.ToArray();

        int blockCount = (blockGroups > 1) ? blockInfo[0] + blockInfo[3] : blockInfo[0];

        // dataBlocks has one row per block and one column per data codeword; eccBlocks is laid out
        // the same way for the ECC codewords.
        int[,] dataBlocks = new int[blockCount, blockGroups > 1 ? blockInfo[4] : blockInfo[1]];
        int[,] eccBlocks = new int[blockCount, blockInfo[2]];
        int row, col;

        // Every slot starts at −1 so the interleaving loops below can skip positions that no block
        // filled.
        for (row = 0; row < blockCount; row++)
        {
            for (col = 0; col < dataBlocks.GetLength(1); col++)
            {
                dataBlocks[row, col] = -1;
            }

            for (col = 0; col < eccBlocks.GetLength(1); col++)
            {
                eccBlocks[row, col] = -1;
            }
        }


        int blockIndex = 0;
        int group, j;

        for (group = 0; group < blockGroups; group++) //individual blocks within group, if single group this is iterated once only
        {

            blocksInGroup = blockInfo[group * 3];

            for (i = 0; i < blocksInGroup; i++) //repeat for each same sized block on group
            {

                // For group 0 these indices are 1 and 2; group + 1 + group × 2 steps by three per
                // group.
                blockDataLength = blockInfo[group + 1 + group * 2];
                blockEccLength = blockInfo[group + 2 + group * 2];

                block = new int[blockDataLength + blockEccLength];

                //copy codewords to work array
                Array.Copy(codewords, index, block, 0, blockDataLength);

                index += blockDataLength;

                //Get ECC for every individual data array.
                encoder.BuildGenerator(blockEccLength, 0);

                // block holds the data followed by room for blockEccLength codewords, and the
                // codewords after the data are read back from block as ECC.
                encoder.Encode(ref block, blockDataLength);

                //interleave data
                for (j = 0; j < blockDataLength; j++)
                {
                    dataBlocks[blockIndex, j] = block[j];
                }

                //Append ECCs to the end of each group data array, measured in codewords, until all the code words are gathered.								
                for (j = 0; j < blockEccLength; j++)
                {
                    eccBlocks[blockIndex, j] = block[blockDataLength + j];
                }
                blockIndex++;
            }
        }


        //interleave data codewords
        ecBlockSizes = new int[totalCodewords];
        index = 0;

        // Interleaving reads column by column, taking codeword 0 of every block, then codeword 1,
        // and skipping −1 slots; with one block this is a straight copy into ecBlockSizes.
        for (col = 0; col < dataBlocks.GetLength(1); col++)
        {
            for (row = 0; row < blockCount; row++)
            {
                if (dataBlocks[row, col] > -1)
                {
                    ecBlockSizes[index] = dataBlocks[row, col];
                    index++;
                }
            }
        }

        //restore the last 4-bit data codeword (M1/M3)
        if (remainderBits > -1)
        {
            // Index dataBlocks.GetLength(1) − 1 is the last data codeword, which
            // GetCodewordBitString writes as four bits, so the unshifted nibble (10, not 160) must
            // be placed there.
            ecBlockSizes[dataBlocks.GetLength(1) - 1] = remainderBits;
        }


        // ECC codewords follow all data codewords and are interleaved the same way; M2 level L
        // then has five data codewords followed by five ECC codewords.
        for (col = 0; col < eccBlocks.GetLength(1); col++)
        {
            for (row = 0; row < blockCount; row++)
            {
                if (eccBlocks[row, col] > -1)
                {
                    ecBlockSizes[index] = eccBlocks[row, col];
                    index++;
                }
            }
        }


        // The returned value is used as the side length of the square grid. ecBlockCount and
        // dataBlockCount both take it, and BuildRectangles uses them as the column and row counts.
        int size = GetCharCountBits(versionNumber);
        ecBlockCount = dataBlockCount = size;
        // In this grid, 0 and 1 mark data cells. The timing, separator and format cells set below
        // get values above 1, which is what lets the masking step skip them.
        blockLengths = new int[size * size];



        //timing patterns
        bool dark = true;
        for (i = 0; i < size; i++)
        {

            // Row 0 and column 0 alternate 17 and 16, starting with 17 at index 0; the finder
            // pattern is placed over the corner next.
            blockLengths[i] = (dark ? 17 : 16);

            blockLengths[i * size] = (dark ? 17 : 16);

            dark = !dark;
        }



        AddFinderPattern(ref blockLengths, size, 0, 0);

        // The separator covers the first seven cells of row 7 and of column 7, plus the corner
        // cell (7, 7), all set to 8.
        for (i = 0; i < 7; i++)
        {
            blockLengths[7 * size + i] = 0x08;
            blockLengths[i * size + 7] = 0x08;
        }

        blockLengths[7 * size + 7] = 0x8; //separator corner 

        // Row 8 columns 1–7, column 8 rows 1–7 and cell (8, 8) are reserved with 0x40. That is
        // fifteen cells, one for each format bit written at the end.
        for (i = 1; i < 8; i++)
        {
            blockLengths[8 * size + i] = 0x40;
            blockLengths[i * size + 8] = 0x40;
        }

        blockLengths[8 * size + 8] = 0x40; //format information corner 


        // The bit stream is all data codewords followed by all ECC codewords, in the order of
        // ecBlockSizes.
        string bitStream = GetCodewordBitString(versionNumber); //stream with error correction bits

        int[] positions;

        if (versionNumber == 1)
        {
            positions = m1ModuleOrder;
        }
        else if (versionNumber == 2)
        {
            positions = m2ModuleOrder;
        }
        else if (versionNumber == 3)
        {
            positions = m3ModuleOrder;
        }
        else
        {
            positions = m4ModuleOrder;
        }



        // positions maps each grid cell index to a bit index in bitStream, and an entry of 0
        // leaves its cell as it is. Because 0 marks those cells, bit 0 of the stream has no entry
        // of its own and is written to the last cell separately. Cells reached here get their data
        // value from BinaryCharToBit.
        for (i = 0; i < positions.Length - 1; i++)
        {
            if (positions[i] > 0)
            {
                blockLengths[i] = BinaryCharToBit(bitStream[positions[i]]);
            }
        }

        //last bit
        blockLengths[positions.Length - 1] = BinaryCharToBit(bitStream[0]);

        //select and apply the mask
        int mask = ApplyBestMask(ref blockLengths, size);

        // symbolNumber is M1 0; M2 L/M 1/2; M3 L/M 3/4; M4 L/M/Q 5/6/7. Together with the mask, it
        // selects the formatInfoTable entry. errorLevel is only ever L or M for M2 and M3, and L,
        // M or Q for M4, so only M1 uses 0.
        int symbolNumber = 0;


        switch (versionNumber)
        {
            case 1: //M1
                symbolNumber = 0; // no error bits for M1
                break;

            case 2: //M2
                if (errorLevel == QRCodeErrorCorrectionLevel.L)
                {
                    symbolNumber = 1;
                }
                else if (errorLevel == QRCodeErrorCorrectionLevel.M)
                {
                    symbolNumber = 2;
                }
                break;

            case 3: //M3
                if (errorLevel == QRCodeErrorCorrectionLevel.L)
                {
                    symbolNumber = 3;
                }
                else if (errorLevel == QRCodeErrorCorrectionLevel.M)
                {
                    symbolNumber = 4;
                }

                break;


            case 4: //M4
                if (errorLevel == QRCodeErrorCorrectionLevel.L)
                {
                    symbolNumber = 5;
                }
                else if (errorLevel == QRCodeErrorCorrectionLevel.M)
                {
                    symbolNumber = 6;
                }
                else if (errorLevel == QRCodeErrorCorrectionLevel.Q)
                {
                    symbolNumber = 7;
                }

                break;
        }

        //format information bits
        string formatBits = ToBinary(formatInfoTable[ParseBinaryInt(string.Concat(ToBinary(symbolNumber, 3), ToBinary(mask, 2)))], 15);
        // The format bits go into the cells reserved with 0x40 earlier. This happens after
        // masking, so they are never masked.
        PlaceFormatInformation(ref blockLengths, size, formatBits);
    }


    /// <summary>
    /// This returns the mode for the character at index given the current this.version. Leaving
    /// byte or Kanji for numeric needs a run of at least 3 digits, and leaving alphanumeric needs
    /// at least 6. Shorter runs stay in the current mode.
    /// </summary>
    private int GetNextMode(int index)
    {
        int value = inputCodes[index];

        // From the starting state, Kanji is tested before byte and then alphanumeric symbols;
        // anything else starts numeric.
        if (this.version == -1)
        { //starts
            if (IsKanji(value))
            {
                return 4;
            }
            else if (IsBinaryOnly(value))
            {
                return 3;
            }
            else if (IsAlphanumericSymbol(value))
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        else if (this.version == 3)
        { //byte
            // From byte mode, two digits between other characters stay in byte mode, while three
            // or more switch to numeric.
            if (IsKanji(value))
            {
                return 4;
            }
            else if (IsDecimalDigit(value) && (CountDigits(index) >= 3))
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
        else if (this.version == 1)
        { //alphanum
            // The digit run test comes after the alphanumeric-symbol test, so it applies only to
            // digits that IsAlphanumericSymbol rejects; a run of five stays alphanumeric and a run
            // of six switches.
            if (IsAlphanumericSymbol(value))
            {
                return 1;
            }
            else if (IsKanji(value))
            {
                return 4;
            }
            else if (IsBinaryOnly(value))
            {
                return 3;
            }
            else if (IsDecimalDigit(value) && (CountDigits(index) >= 6))
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (this.version == 4)
        { //kanji
            // From Kanji, a digit run shorter than three goes to byte rather than alphanumeric
            // when the earlier tests do not match.
            if (IsKanji(value))
            {
                return 4;
            }
            else if (IsBinaryOnly(value))
            {
                return 3;
            }
            else if (IsAlphanumericSymbol(value))
            {
                return 1;
            }
            else if (IsDecimalDigit(value) && (CountDigits(index) >= 3))
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
        else
        { //numeric
            // Any other this.version, numeric (2) included, lands here, and characters that match
            // none of the three tests keep mode 2.
            if (IsKanji(value))
            {
                return 4;
            }
            else if (IsBinaryOnly(value))
            {
                return 3;
            }
            else if (IsAlphanumericSymbol(value))
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }



    /// <summary>
    /// This counts consecutive digit codes starting at i. It returns 0 when the character at i is
    /// not a digit and stops at the end of inputCodes.
    /// </summary>
    private int CountDigits(int i)
    {
        int size = 0;
        int datalen = inputCodes.Length;

        // For example, the codes for "12A3" counted from index 0 give 2.
        for (int idx = i; idx < datalen; idx++)
        {
            if (!IsNumeric(inputCodes[idx]))
                break;
            size++;
        }

        return size;
    }




    /// <summary>
    /// Each codeword in ecBlockSizes becomes 8 bits, except the final data codeword of M1 and M3.
    /// </summary>
    private string GetCodewordBitString(int versionNumber)
    {
        StringBuilder bits = new StringBuilder();

        // ecBlockSizes holds every codeword, data then ECC: M2 gives 10 codewords and 80 bits, and
        // M3 level M gives 17 codewords and 132 bits.
        int size = ecBlockSizes.Length;

        int strLimit = 8;
        for (int i = 0; i < size; i++)
        {

            // Only the final data codeword of M1 (index 2), M3-L (index 10) and M3-M (index 8) is
            // four bits wide. M1 therefore yields 2*8 + 4 + 2*8 = 36 bits. This branch reads the
            // requested errorCorrectionLevel, which for M3 always equals the level that was chosen.
            if ((versionNumber == 1) && (i == 2)) //covers for M1
                strLimit = 4;
            else if ((versionNumber == 3) && (errorCorrectionLevel == QRCodeErrorCorrectionLevel.L) && (i == 10)) //covers for M3 Level L
                strLimit = 4;
            else if ((versionNumber == 3) && (errorCorrectionLevel == QRCodeErrorCorrectionLevel.M) && (i == 8)) //covers for M3 Level M
                strLimit = 4;
            else
                strLimit = 8;


            bits.Append(ToBinary(ecBlockSizes[i], strLimit));
        }

        return bits.ToString();
    }

    //calculates penalties and masks the data based conditions
    private int ApplyBestMask(ref int[] modules, int size)
    {
        int row, col, idx;
        int[] maskPosibility = new int[8];
        int[] codeArray = new int[size * size];
        int[] tmpMask = new int[size * size];


        // codeArray packs, for each data cell, one bit per candidate mask, set where that mask
        // would flip the cell. Storage is col × size + row, so col is the grid row i and row is
        // the grid column j. Bit 1 is set for i even, bit 2 for (i/2 + j/3) even, bit 4 for ((i·j)
        // mod 2 + (i·j) mod 3) even, and bit 8 for ((i+j) mod 2 + (i·j) mod 3) even.
        // IEEERemainder(x, 2) is 0 exactly for even x. At i = 2, j = 3, bits 1, 2 and 4 are set,
        // giving 7.
        for (row = 0; row < size; row++)
        {
            for (col = 0; col < size; col++)
            {
                if (modules[col * size + row] <= 1)
                { //data pos

                    if (col % 2 == 0)
                    {
                        codeArray[col * size + row] += 1;
                    }

                    if (Math.IEEERemainder((col / 2 + row / 3), 2) == 0)
                    {
                        codeArray[col * size + row] += 2;
                    }

                    if (Math.IEEERemainder((col * row % 2 + col * row % 3), 2) == 0)
                    {
                        codeArray[col * size + row] += 4;
                    }

                    if (Math.IEEERemainder(((col + row) % 2 + col * row % 3), 2) == 0)
                    {
                        codeArray[col * size + row] += 8;
                    }
                }
            }
        }



        // Bit k of tmpMask is the cell's value after mask k. Dark data cells (1) have all bits
        // inverted, light ones (0) keep the mask bits, and function cells stay 0. A code of 7 in a
        // dark cell gives 248, so only mask 3 leaves that cell dark.
        for (row = 0; row < size; row++)
        { //generate on the fly common mask array
            for (col = 0; col < size; col++)
            {
                int maskVal = 0;

                if (modules[col * size + row] == 1)
                    maskVal = 255;

                tmpMask[col * size + row] = codeArray[col * size + row] ^ maskVal;
            }
        }

        for (idx = 0; idx < 4; idx++) //calculates the penalty for masking
        {
            maskPosibility[idx] = CalcPenalty(ref tmpMask, size, idx);
        }



        // The highest score wins, and ties keep the lower mask number because the comparison is
        // strict.
        int mPos = 0;
        int maxPenaltyVal = maskPosibility[0];

        for (idx = 1; idx < 4; idx++) //selects the mask with the highest score
        {
            if (maskPosibility[idx] > maxPenaltyVal)
            {
                mPos = idx;
                maxPenaltyVal = maskPosibility[idx];
            }
        }


        // Only data cells (value 1 or less) whose bit for the chosen mask is set are flipped. mPos
        // is returned as the 2-bit mask number for the format information.
        for (row = 0; row < size; row++)
        { //executes mask based on max penalty value
            for (col = 0; col < size; col++)
            {

                bool isMaskBit = false;
                switch (mPos)
                {
                    case 0:
                        if ((codeArray[col * size + row] & 0x1) != 0)
                            isMaskBit = true;
                        break;

                    case 1:
                        if ((codeArray[col * size + row] & 0x2) != 0)
                            isMaskBit = true;
                        break;

                    case 2:
                        if ((codeArray[col * size + row] & 0x4) != 0)
                            isMaskBit = true;
                        break;

                    case 3:
                        if ((codeArray[col * size + row] & 0x8) != 0)
                            isMaskBit = true;
                        break;
                }

                if (isMaskBit && modules[col * size + row] <= 1)
                {
                    if (modules[col * size + row] == 1)
                    {
                        modules[col * size + row] = 0;
                    }
                    else
                    {
                        modules[col * size + row] = 1;
                    }
                }
            }
        }


        return mPos;
    }


    //calculates masking penalty
    private int CalcPenalty(ref int[] modules, int size, int maskNum)
    {
        int row, col;
        int idx = 0;
        byte[] checkCode = new byte[size * size];

        // checkCode[idx] becomes 1 where mask maskNum leaves the cell dark; otherwise the continue
        // moves on to the next cell.
        for (col = 0; col < size; col++)
        {
            for (row = 0; row < size; row++)
            {
                idx = (row * size + col);

                switch (maskNum)
                {
                    case 0:
                        if ((modules[idx] & 0x1) == 0)
                            continue;
                        else
                            checkCode[idx] = 1;

                        break;

                    case 1:
                        if ((modules[idx] & 0x2) == 0)
                            continue;
                        else
                            checkCode[idx] = 1;

                        break;

                    case 2:
                        if ((modules[idx] & 0x4) == 0)
                            continue;
                        else
                            checkCode[idx] = 1;

                        break;

                    case 3:
                        if ((modules[idx] & 0x8) == 0)
                            continue;
                        else
                            checkCode[idx] = 1;

                        break;
                }
            }
        }

        int val1 = 0;
        int val2 = 0;

        // val1 counts dark cells in the right-hand column and val2 in the bottom row, both
        // skipping index 0, which holds the timing pattern. The score is 16 × the smaller count +
        // the larger: 3 and 5 give 53.
        for (col = 1; col < size; col++)
        {
            if (checkCode[col * size + (size - 1)] == 1)
                val1++;

            if (checkCode[size * (size - 1) + col] == 1)
                val2++;
        }

        int penalty = 0;

        if (val1 <= val2)
        {
            penalty = (val1 * 0x10) + val2;
        }
        else
        {
            penalty = (val2 * 0x10) + val1;
        }

        return penalty;

    }



    private void PlaceFormatInformation(ref int[] modules, int size, string formatBits)
    {
        // Bits are read from the end of formatBits. The first eight go down column 8, rows 1 to 8,
        // and the other seven go leftward along row 8, columns 7 to 1. A '1' gives 0x41 and a '0'
        // gives 0x40; both are above 1, so these cells stay out of data handling.
        for (int i = 0; i < 15; i++)
        {
            if (i <= 7)
            {
                modules[size * (i + 1) + 8] = (formatBits[14 - i] == '1' ? 0x41 : 0x40);
            }
            else
            {
                modules[size * (8) + (7 - (i - 8))] = (formatBits[14 - i] == '1' ? 0x41 : 0x40);
            }
        }
    }
}
//--------------------------------[MICRO QR CODE SECTION END]-------------------------------------
