/*
 * Turns text into the module grid of a rectangular QR-style symbol, and then into rectangles for
 * drawing. Initialize checks the text and calls BuildRectangles, which first calls BuildMatrix.
 * BuildMatrix parses escapes into EncodedSegments and chooses a segmentation and a version. In
 * Auto encoding that choice comes from SelectSegments, ComputeModes and SplitIntoSegments through
 * BuildOptimalSegments; otherwise it comes from BuildSegmentsByMode and DetermineMode. Both
 * builders hand back two parallel lists of field widths and field values. BuildMatrix packs these
 * into codewords, adds Reed-Solomon check words, interleaves the blocks and lays everything into
 * DataBits, which BuildRectangles then reads row by row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.ReportingServices;

internal class RectMicroQrCodeBarcode : QrCodeBase
{
    /// <summary>
    /// Running row offset. BuildRectangles resets it to 0 and adds MarginRatio after each row of
    /// modules.
    /// </summary>
    private double _currentY;
    /// <summary>
    /// Row and column counts of the symbol, indexed by version minus 1. BuildMatrix copies them
    /// into RowCount and ColumnCount.
    /// </summary>
    private int[] _rowCounts;
    private int[] _columnCounts;
    /// <summary>
    /// Total codewords (data plus check words) per version, indexed by version minus 1. Times 8,
    /// this is the number of bits the placement loop lays into the grid.
    /// </summary>
    private static readonly int[] TotalCodewords;
    /// <summary>
    /// Data capacity in bits, indexed [ecc, version], where ecc is 1 for level H and 0 otherwise.
    /// The second index is the version number itself, not version minus 1.
    /// </summary>
    private static readonly int[,] DataCapacityBits;
    /// <summary>
    /// Block layout at index (version - 1) * 2 + ecc. Each group is a triple of block count, data
    /// codewords per block and check words per block, so a length of 6 means two groups.
    /// </summary>
    private static readonly int[][] BlockStructures;
    /// <summary>
    /// 18-bit format words for the two format areas, indexed by version minus 1, with 32 added for
    /// level H. Bits 0-14 fill a 5 by 3 block and bits 15-17 fill three extra cells.
    /// </summary>
    private int[] _formatInfoLeft;
    private int[] _formatInfoRight;
    private int[] _numericCountBits;
    /// <summary>
    /// Character count indicator widths per mode, indexed by version minus 1. BuildSegmentsByMode
    /// reads entries 0 to 31, and BuildMatrix uses them to replace the negative width placeholders.
    /// </summary>
    private int[] _alphanumericCountBits;
    private int[] _byteCountBits;
    private int[] _kanjiCountBits;
    /// <summary>
    /// Alignment column positions, with four slots per matched symbol width starting at row * 4. A
    /// slot holding 0 adds no column.
    /// </summary>
    private int[] _alignmentColumns;
    /// <summary>
    /// Requested version; Auto lets BuildMatrix choose. BuildMatrix overwrites it with the version
    /// it used, so GetVersion reports the chosen version afterwards and a later build starts with
    /// that version fixed.
    /// </summary>
    RectMicroQRCodeVersion _version = RectMicroQRCodeVersion.Auto;
    /// <summary>
    /// Check words per block and block counts, indexed [eccIndex, version], where eccIndex is 0
    /// when the ecc argument is 1. GetDataCodewords multiplies the two.
    /// </summary>
    private readonly byte[,] _eccCodewordsPerBlock;
    private readonly byte[,] _eccBlockCount;
    /// <summary>
    /// Raw data module counts per version, indexed by version minus 1. SelectSegments tries
    /// versions in ascending order of these counts.
    /// </summary>
    private int[] _rawDataModules;

    public RectMicroQRCodeVersion GetVersion()
    {
        return this._version;
    }

    public void SetVersion(RectMicroQRCodeVersion version)
    {
        this._version = version;
    }

    /// <summary>
    /// Null or empty text is rejected before any base state is built. BuildRectangles runs last
    /// because it builds the matrix itself from the parsed text.
    /// </summary>
    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        base.Initialize();
        BuildRectangles();
    }

    /// <summary>
    /// Emits one rectangle for each module whose code IsFunctionCode accepts, with every module
    /// MarginRatio wide. With no trailing gap, each such module is a plain square. With a gap d,
    /// the drawing shifts down by d, and a box grows up and/or right by d wherever the neighbour
    /// above or to the right is not drawn.
    /// </summary>
    protected virtual void BuildRectangles()
    {
        BuildMatrix();
        _currentY = 0;
        int i, j;
        double Y;
        double X = 0;

        Y = _currentY;
        int top, right, topRight;
        int module = 0;
        // Fast path: with no gap, every drawn module becomes a MarginRatio square at column i and
        // row j.
        if (GetTrailingGap() == 0)
        {
            for (j = 0; j < RowCount; j++)
            {
                for (i = 0; i < ColumnCount; i++)
                {
                    module = DataBits[j * ColumnCount + i];
                    if (IsFunctionCode(module))
                    {
                        AddBar(X + MarginRatio * i, Y + MarginRatio * j, MarginRatio);
                    }
                }
                _currentY += MarginRatio;
            }
            return;
        }

        // Everything is shifted down by the gap, so a box in row 0 that grows upward by d still
        // starts at Y = 0.
        double decalWhiteSpace = GetTrailingGap();
        Y += decalWhiteSpace;
        top = 0;
        right = 0;
        topRight = 0;
        for (j = 0; j < RowCount; j++)
        {
            for (i = 0; i < ColumnCount; i++)
            {
                module = DataBits[j * ColumnCount + i];
                if (IsFunctionCode(module))
                {
                    // A neighbour outside the grid (above row 0, or right of the last column) is
                    // read as code 0, and the branches below treat it like any other value.
                    if (j > 0)
                    {
                        top = DataBits[(j - 1) * ColumnCount + i];
                    }
                    else
                    {
                        top = 0;
                    }

                    if (i < ColumnCount - 1)
                    {
                        right = DataBits[j * ColumnCount + i + 1];
                    }
                    else
                    {
                        right = 0;
                    }

                    if (j > 0 && i < ColumnCount - 1)
                    {
                        topRight = DataBits[(j - 1) * ColumnCount + i + 1];
                    }
                    else
                    {
                        topRight = 0;
                    }

                    // Neither neighbour is drawn, so the box grows both up and right. Example with
                    // MarginRatio 1 and d 0.5 at column 2, row 3: Y is 0.5, and the box sits at
                    // (2, 3) with size 1.5 by 1.5.
                    if (!IsFunctionCode(top) && !IsFunctionCode(right))
                    {
                        GetOrCreateBars().GetElements().Add(new BoundingBox(X + MarginRatio * i, Y + MarginRatio * j - decalWhiteSpace, MarginRatio + decalWhiteSpace, MarginRatio + decalWhiteSpace));
                    }
                    else if (!IsFunctionCode(top) && IsFunctionCode(right))
                    {
                        // Only the right neighbour is drawn, so the box grows upward only, keeping
                        // width MarginRatio.
                        GetOrCreateBars().GetElements().Add(new BoundingBox(X + MarginRatio * i, Y + MarginRatio * j - decalWhiteSpace, MarginRatio, MarginRatio + decalWhiteSpace));
                    }
                    else if (IsFunctionCode(top) && !IsFunctionCode(right))
                    {
                        // Only the neighbour above is drawn, so the box grows to the right only,
                        // keeping height MarginRatio.
                        GetOrCreateBars().GetElements().Add(new BoundingBox(X + MarginRatio * i, Y + MarginRatio * j, MarginRatio + decalWhiteSpace, MarginRatio));
                    }
                    else if (!IsFunctionCode(topRight))
                    {
                        // Both neighbours are drawn but the upper-right one is not. This adds a
                        // right-grown box plus a strip of width |d| that starts MarginRatio + d to
                        // the right and reaches d above the row.
                        GetOrCreateBars().GetElements().Add(new BoundingBox(X + MarginRatio * i, Y + MarginRatio * j, MarginRatio + decalWhiteSpace, MarginRatio));
                        GetOrCreateBars().GetElements().Add(new BoundingBox(X + MarginRatio * i + MarginRatio + decalWhiteSpace, Y + MarginRatio * j - decalWhiteSpace, Math.Abs(decalWhiteSpace), MarginRatio + decalWhiteSpace));
                    }
                    else
                    {
                        // Above, right and upper-right neighbours are all drawn, so a plain square
                        // is enough.
                        GetOrCreateBars().GetElements().Add(new BoundingBox(X + MarginRatio * i, Y + MarginRatio * j, MarginRatio, MarginRatio));
                    }
                }
            }
            _currentY += MarginRatio;
        }
    }

    /// <summary>
    /// Builds the field lists for a fixed encoding mode, leaving that mode whenever DetermineMode
    /// finds a better one for the next characters. bitLengths holds each field's width and
    /// bitValues its value. A width of -m marks the count field of a segment in mode m, and its
    /// value becomes the character count once the segment closes. Returns the version with the
    /// smallest fitting capacity (or Auto if none fits), with that capacity in capacityBits.
    /// </summary>
    private RectMicroQRCodeVersion BuildSegmentsByMode(out List<int> bitLengths, out List<int> bitValues,
                                                       out int capacityBits)
    {
        int i;
        List<int> __Mode_Indicator = new List<int>();
        List<int> __Char_Count_Indicator = new List<int>();
        // reg counts characters in the open segment, and segmentIndex points at that segment's
        // placeholder so the count can be written back when it closes.
        int reg = 0;
        int segmentIndex = 0;
        i = 0;
        int b, j, u;
        bool __determine_mode;
        int curr_Capacity_diff;
        int dataLength = EncodedSegments.Length;
        int inputData = 0;
        int qr_setting_ecc;
        int numericSegments, alphanumericSegments, byteSegments, kanjiSegments;
        RectMicroQRCodeVersion foundVersion;
        int kanjiLow = 0;
        int kanjiHigh = 0;

        // A leading -1002 marker becomes an ECI header: a 3-bit value 7, then the assignment in
        // one of three forms. The forms are prefix 0 plus 7 bits, prefix binary 10 plus 14 bits,
        // or prefix binary 110 plus 21 bits. Example: assignment 26 becomes a 0 bit followed by
        // 0011010.
        if (EncodedSegments[i] == -1002)
        {
            __Mode_Indicator.Add(3);
            __Char_Count_Indicator.Add(7);
            if (EciAssignments[i] <= 127)
            {
                __Mode_Indicator.Add(1);
                __Char_Count_Indicator.Add(0);
                __Mode_Indicator.Add(7);
                __Char_Count_Indicator.Add(EciAssignments[i]);
            }
            else if (EciAssignments[i] > 127
                 && EciAssignments[i] <= 16383)
            {
                __Mode_Indicator.Add(2);
                __Char_Count_Indicator.Add(2);
                __Mode_Indicator.Add(14);
                __Char_Count_Indicator.Add(EciAssignments[i]);
            }
            else
            {
                __Mode_Indicator.Add(3);
                __Char_Count_Indicator.Add(6);
                __Mode_Indicator.Add(21);
                __Char_Count_Indicator.Add(EciAssignments[i]);
            }

            i++;
        }

        // A leading -1001 marker becomes a 3-bit field of value 5 and consumes one code point.
        if (EncodedSegments[i] == -1001)
        {
            __Mode_Indicator.Add(3);
            __Char_Count_Indicator.Add(5);
            i++;
        }

        // SelectedMask holds the working mode: 1 alphanumeric, 2 numeric, 3 byte, 4 kanji, as
        // mapped a few lines below.
        if (EncodingMode == QRCodeEncoding.Auto)
        {
            SelectedMask = DetermineMode(i);
        }
        else
        {
            //Determine based on setting qr encoding mode
            __determine_mode = false;
            // If the fixed mode cannot encode the first character, it is replaced by the mode
            // DetermineMode picks, and EncodingMode is updated to match.
            if (EncodingMode == QRCodeEncoding.Numeric)
            {
                if (!IsDecimalDigit(EncodedSegments[i]))
                {
                    SelectedMask = DetermineMode(i);
                    __determine_mode = true;
                }
            }
            else if (EncodingMode == QRCodeEncoding.AlphaNumeric)
            {
                if (!IsCode39Char(EncodedSegments[i]))
                {
                    SelectedMask = DetermineMode(i);
                    __determine_mode = true;
                }
            }
            else if (EncodingMode == QRCodeEncoding.Byte)
            {
                if (IsKanji(EncodedSegments[i]))
                {
                    SelectedMask = DetermineMode(i);
                    __determine_mode = true;
                }
            }
            else if (EncodingMode == QRCodeEncoding.Kanji && !IsKanji(EncodedSegments[i]))
            {
                SelectedMask = DetermineMode(i);
                __determine_mode = true;
            }

            if (__determine_mode)
            {
                if (SelectedMask == 1)
                {
                    EncodingMode = QRCodeEncoding.AlphaNumeric;
                }
                else if (SelectedMask == 3)
                {
                    EncodingMode = QRCodeEncoding.Byte;
                }
                else if (SelectedMask == 4)
                {
                    EncodingMode = QRCodeEncoding.Kanji;
                }
                else if (SelectedMask == 2)
                {
                    EncodingMode = QRCodeEncoding.Numeric;
                }
            }
        }

        //Set Mode Indicator
        if (EncodingMode == QRCodeEncoding.AlphaNumeric || SelectedMask == 1)
        {
            // Writes the 3-bit mode indicator. Its values 2, 3, 4 and 1 stand for alphanumeric,
            // byte, kanji and numeric, and SelectedMask is aligned with EncodingMode here.
            SelectedMask = 1;
            __Mode_Indicator.Add(3);
            __Char_Count_Indicator.Add(2);
        }
        else if (EncodingMode == QRCodeEncoding.Byte || SelectedMask == 3)
        {
            SelectedMask = 3;
            __Mode_Indicator.Add(3);
            __Char_Count_Indicator.Add(3);
        }
        else if (EncodingMode == QRCodeEncoding.Kanji || SelectedMask == 4)
        {
            SelectedMask = 4;
            __Mode_Indicator.Add(3);
            __Char_Count_Indicator.Add(4);
        }
        else if (EncodingMode == QRCodeEncoding.Numeric || SelectedMask == 2)
        {
            SelectedMask = 2;
            __Mode_Indicator.Add(3);
            __Char_Count_Indicator.Add(1);
        }

        // Every segment opens with a placeholder width of -SelectedMask and a dummy value of -1,
        // both overwritten when the segment closes.
        __Mode_Indicator.Add(-SelectedMask);
        __Char_Count_Indicator.Add(-1);

        //Be prepared to save initial back reference index
        segmentIndex = __Char_Count_Indicator.Count - 1;

        // Each pass can run several of the mode blocks below. A block that changes SelectedMask
        // lets a later block with the new mode handle the same character in the same pass.
        while (i < dataLength)
        {
            // A -1002 marker inside the data closes the open segment with its count and writes an
            // ECI header as at the start. It then reopens a segment in the mode DetermineMode
            // picks for the following character.
            if (EncodedSegments[i] == -1002) //Insert ECI (Extended Channel Interpretation)
            {
                __Mode_Indicator[segmentIndex] = -SelectedMask;
                __Char_Count_Indicator[segmentIndex] = reg;
                reg = 0;

                __Mode_Indicator.Add(3);
                __Char_Count_Indicator.Add(7);
                if (EciAssignments[i] <= 127)
                {
                    __Mode_Indicator.Add(1);
                    __Char_Count_Indicator.Add(0);
                    __Mode_Indicator.Add(7);
                    __Char_Count_Indicator.Add(EciAssignments[i]);
                }
                else if (EciAssignments[i] > 127
                     && EciAssignments[i] <= 16383)
                {
                    __Mode_Indicator.Add(2);
                    __Char_Count_Indicator.Add(2);
                    __Mode_Indicator.Add(14);
                    __Char_Count_Indicator.Add(EciAssignments[i]);
                }
                else
                {
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(6);
                    __Mode_Indicator.Add(21);
                    __Char_Count_Indicator.Add(EciAssignments[i]);
                }

                i++;

                //Reinforce mode indicator
                SelectedMask = DetermineMode(i);
                if (SelectedMask == 1)
                {
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(2);
                }
                else if (SelectedMask == 3)
                {
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(3);
                }
                else if (SelectedMask == 4)
                {
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(4);
                }
                else if (SelectedMask == 2)
                {
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(1);
                }

                __Mode_Indicator.Add(-SelectedMask);
                __Char_Count_Indicator.Add(-1);
                segmentIndex = __Char_Count_Indicator.Count - 1;
            }

            // Numeric mode packs up to three digits per field: three digits in 10 bits, two in 7,
            // one in 4. Example: "4567" gives 456 in 10 bits and then 7 in 4 bits, and reg rises
            // to 4.
            if (SelectedMask == 2)
            {
                if (IsDecimalDigit(EncodedSegments[i]))
                {
                    if (i + 1 < dataLength && IsDecimalDigit(EncodedSegments[i + 1]))
                    {
                        if (i + 2 < dataLength && IsDecimalDigit(EncodedSegments[i + 2]))
                        {
                            __Mode_Indicator.Add(10);
                            __Char_Count_Indicator.Add((EncodedSegments[i] - '0') * 100 + (EncodedSegments[i + 1] - '0') * 10 + (EncodedSegments[i + 2] - '0'));
                            reg += 3;
                            i += 3;
                        }
                        else
                        {
                            __Mode_Indicator.Add(7);
                            __Char_Count_Indicator.Add((EncodedSegments[i] - '0') * 10 + (EncodedSegments[i + 1] - '0'));
                            reg += 2;
                            i += 2;
                        }
                    }
                    else
                    {
                        __Mode_Indicator.Add(4);
                        __Char_Count_Indicator.Add(EncodedSegments[i] - '0');
                        reg++;
                        i++;
                    }
                }
                else
                {
                    // A non-digit closes the numeric segment with its count, then opens a segment
                    // in the mode DetermineMode picks for that character.
                    __Mode_Indicator[segmentIndex] = -2;
                    __Char_Count_Indicator[segmentIndex] = reg;
                    reg = 0;

                    SelectedMask = DetermineMode(i);
                    if (SelectedMask == 1)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(3);
                    }
                    else if (SelectedMask == 4)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(4);
                    }
                    else if (SelectedMask == 2)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(1);
                    }

                    __Mode_Indicator.Add(-SelectedMask);
                    __Char_Count_Indicator.Add(-1);
                    segmentIndex = __Char_Count_Indicator.Count - 1;
                }
            }

            // Alphanumeric mode continues only while DetermineMode allows it, or, for a fixed
            // alphanumeric setting, while IsCode39Char does. Pairs take 11 bits as first value
            // times 45 plus second value, and a lone character takes 6 bits. Example: values 10
            // and 11 give 10 * 45 + 11 = 461.
            if (SelectedMask == 1)
            {
                if (EncodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsCode39Char(EncodedSegments[i])) SelectedMask = DetermineMode(i);
                }
                else
                {
                    SelectedMask = DetermineMode(i);
                }

                if (SelectedMask == 1)
                {
                    if (i + 1 < dataLength && IsCode39Char(EncodedSegments[i + 1]))
                    {
                        __Mode_Indicator.Add(11);
                        __Char_Count_Indicator.Add(GetBase36Value(EncodedSegments[i]) * 45 + GetBase36Value(EncodedSegments[i + 1]));
                        reg += 2;
                        i += 2;
                    }
                    else
                    {
                        __Mode_Indicator.Add(6);
                        __Char_Count_Indicator.Add(GetBase36Value(EncodedSegments[i]));
                        reg++;
                        i++;
                    }
                }
                else
                {
                    __Mode_Indicator[segmentIndex] = -1;
                    __Char_Count_Indicator[segmentIndex] = reg;
                    reg = 0;

                    SelectedMask = DetermineMode(i);
                    if (SelectedMask == 1)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(3);
                    }
                    else if (SelectedMask == 4)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(4);
                    }
                    else if (SelectedMask == 2)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(1);
                    }

                    __Mode_Indicator.Add(-SelectedMask);
                    __Char_Count_Indicator.Add(-1);
                    segmentIndex = __Char_Count_Indicator.Count - 1;
                }
            }

            // Byte mode writes 8 bits per character, and the -1001 marker is written as the byte
            // 29. With a fixed byte setting, only a kanji character triggers a new mode choice.
            if (SelectedMask == 3)
            {
                if (EncodingMode == QRCodeEncoding.Byte)
                {
                    if (IsKanji(EncodedSegments[i])) SelectedMask = DetermineMode(i);
                }
                else
                {
                    SelectedMask = DetermineMode(i);
                }

                if (SelectedMask == 3)
                {
                    __Mode_Indicator.Add(8);
                    __Char_Count_Indicator.Add((EncodedSegments[i] == -1001) ? 29 : EncodedSegments[i]);
                    reg++;
                    i++;
                }
                else
                {
                    __Mode_Indicator[segmentIndex] = -3;
                    __Char_Count_Indicator[segmentIndex] = reg;
                    reg = 0;

                    SelectedMask = DetermineMode(i);
                    if (SelectedMask == 1)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(3);
                    }
                    else if (SelectedMask == 4)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(4);
                    }
                    else if (SelectedMask == 2)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(1);
                    }

                    __Mode_Indicator.Add(-SelectedMask);
                    __Char_Count_Indicator.Add(-1);
                    segmentIndex = __Char_Count_Indicator.Count - 1;
                }
            }

            // A kanji value is offset by 0x8140 when it is in 0x8140-0x9FFC, and by 0xC140
            // otherwise. It is then packed in 13 bits as high byte times 0xC0 plus low byte.
            // Example: 0x935F minus 0x8140 is 0x121F, giving 18 * 192 + 31 = 3487.
            if (SelectedMask == 4)
            {
                /* We arrive here if we already know this character can be in Kanji mode */
                if (EncodingMode == QRCodeEncoding.Kanji)
                {
                    if (!IsKanji(EncodedSegments[i])) SelectedMask = DetermineMode(i);
                }
                else
                {
                    SelectedMask = DetermineMode(i);
                }

                if (SelectedMask == 4)
                {
                    inputData = EncodedSegments[i];
                    if (inputData >= 0x8140 && inputData <= 0x9ffc)
                    {
                        inputData -= 0x8140;
                    }
                    else
                    {
                        inputData -= 0xc140;
                    }

                    kanjiLow = inputData & 0xff;
                    kanjiHigh = inputData >> 8;

                    __Mode_Indicator.Add(13);
                    __Char_Count_Indicator.Add(kanjiHigh * 0xc0 + kanjiLow);
                    reg++;
                    i++;
                }
                else
                {
                    __Mode_Indicator[segmentIndex] = -4;
                    __Char_Count_Indicator[segmentIndex] = reg;
                    reg = 0;

                    SelectedMask = DetermineMode(i);
                    if (SelectedMask == 1)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(3);
                    }
                    else if (SelectedMask == 4)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(4);
                    }
                    else if (SelectedMask == 2)
                    {
                        __Mode_Indicator.Add(3);
                        __Char_Count_Indicator.Add(1);
                    }

                    __Mode_Indicator.Add(-SelectedMask);
                    __Char_Count_Indicator.Add(-1);
                    segmentIndex = __Char_Count_Indicator.Count - 1;
                }
            }
        }
        // The last segment never reaches a switch, so its count is written here. Its width
        // placeholder was already set when it opened.
        __Char_Count_Indicator[segmentIndex] = reg;

        /* Calculate the bit length of the sequence */
        u = 0;
        // Sums the fixed widths, plus a base width for each count placeholder (4 numeric, 3
        // alphanumeric, 3 byte, 2 kanji). The version loop below adds the difference between the
        // real per-version width and that base.
        numericSegments = 0;
        alphanumericSegments = 0;
        byteSegments = 0;
        kanjiSegments = 0;
        for (j = 0; j < __Mode_Indicator.Count; j++)
        {
            if (__Mode_Indicator[j] < 0)
            {
                if (__Mode_Indicator[j] == -2)
                {
                    u += 4;
                    numericSegments++;
                }
                else if (__Mode_Indicator[j] == -1)
                {
                    u += 3;
                    alphanumericSegments++;
                }
                else if (__Mode_Indicator[j] == -3)
                {
                    u += 3;
                    byteSegments++;
                }
                else if (__Mode_Indicator[j] == -4)
                {
                    u += 2;
                    kanjiSegments++;
                }
            }
            else
            {
                u += __Mode_Indicator[j];
            }
        }

        foundVersion = RectMicroQRCodeVersion.Auto;
        qr_setting_ecc = ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H ? 1 : 0;
        int extra = 0;
        curr_Capacity_diff = 0;

        // Checks every version from 32 down to 1 and keeps the smallest capacity that still holds
        // u + extra bits. Among equal capacities, the higher version found first is kept. Example:
        // a 10-bit numeric count width and one numeric segment add 6 to extra for that version.
        for (b = 32; b >= 1; b--)
        {
            extra = numericSegments * (_numericCountBits[b - 1] - 4) + alphanumericSegments * (_alphanumericCountBits[b - 1] - 3)
                    + byteSegments * (_byteCountBits[b - 1] - 3) + kanjiSegments * (_kanjiCountBits[b - 1] - 2);
            if (DataCapacityBits[qr_setting_ecc, b] >= u + extra)
            {
                if (curr_Capacity_diff == 0)
                {
                    curr_Capacity_diff = DataCapacityBits[qr_setting_ecc, b];
                    foundVersion = (RectMicroQRCodeVersion)b;
                }
                else if (DataCapacityBits[qr_setting_ecc, b] < curr_Capacity_diff)
                {
                    curr_Capacity_diff = DataCapacityBits[qr_setting_ecc, b];
                    foundVersion = (RectMicroQRCodeVersion)b;
                }
            }
        }

        // If no version fitted, the result is Auto with capacityBits 0, which BuildMatrix reports
        // as DATA_OVERFLOW.
        bitLengths = __Mode_Indicator;
        bitValues = __Char_Count_Indicator;
        capacityBits = curr_Capacity_diff;
        return foundVersion;
    }

    /// <summary>
    /// Builds the same two parallel lists, but from the segment plan SelectSegments computes, so
    /// modes change where the cost search found that cheapest. Characters are read from
    /// EncodedSegments in order through i. The returned capacity is DataCapacityBits for the found
    /// version.
    /// </summary>
    private RectMicroQRCodeVersion BuildOptimalSegments(out List<int> bitLengths, out List<int> bitValues,
                                                        out int capacityBits)
    {
        int i;
        List<int> __Mode_Indicator, __Char_Count_Indicator;
        int dataForChar, j, inputData, segmentIndex, t;
        int __max_qr_encoding_length = -1;
        RectMicroQRCodeVersion foundVersion;
        int byte4Param1, byte4Param2;
        List<Segment> __bc_set_optimal = SelectSegments(EncodedSegments, (int)ErrorCorrectionLevel, out __max_qr_encoding_length);
        // -1 means no version was found. Empty lists with Auto let BuildMatrix report
        // DATA_OVERFLOW.
        if (__max_qr_encoding_length == -1)
        {
            bitLengths = new List<int>();
            bitValues = new List<int>();
            capacityBits = 0;
            return RectMicroQRCodeVersion.Auto;
        }

        foundVersion = (RectMicroQRCodeVersion)__max_qr_encoding_length;

        __Mode_Indicator = new List<int>();
        __Char_Count_Indicator = new List<int>();
        dataForChar = 0;
        segmentIndex = 0;
        i = 0;
        inputData = 0;
        byte4Param1 = 0;
        byte4Param2 = 0;
        SelectedMask = 0;

        foreach (Segment segment in __bc_set_optimal)
        {
            // ECI segment: a still-open count is closed first, but only when SelectedMask is set
            // and characters were counted. The header matches BuildSegmentsByMode and uses the
            // assignment stored at the current code point.
            if (segment.GetMode() == SymbolProfile.Level7)
            {
                if (SelectedMask > 0 && dataForChar > 0)
                {
                    __Mode_Indicator[segmentIndex] = -SelectedMask;
                    __Char_Count_Indicator[segmentIndex] = dataForChar;
                    dataForChar = 0;
                }

                __Mode_Indicator.Add(3);
                __Char_Count_Indicator.Add(7);

                if (EciAssignments[i] <= 127)
                {
                    __Mode_Indicator.Add(1);
                    __Char_Count_Indicator.Add(0);
                    __Mode_Indicator.Add(7);
                    __Char_Count_Indicator.Add(EciAssignments[i]);
                }
                else if (EciAssignments[i] > 127
                     && EciAssignments[i] <= 16383)
                {
                    __Mode_Indicator.Add(2);
                    __Char_Count_Indicator.Add(2);
                    __Mode_Indicator.Add(14);
                    __Char_Count_Indicator.Add(EciAssignments[i]);
                }
                else
                {
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(6);
                    __Mode_Indicator.Add(21);
                    __Char_Count_Indicator.Add(EciAssignments[i]);
                }
                i++;
            }
            else if (segment.GetMode() == SymbolProfile.Level5)
            {
                // Level5 segment: a 3-bit value 5 and one consumed code point, with no count
                // field.
                __Mode_Indicator.Add(3);
                __Char_Count_Indicator.Add(5);
                i++;
            }
            else
            {
                // Maps each profile to a mode: Level2 alphanumeric (indicator 2), Level1 numeric
                // (1), Level3 byte (3), Level4 kanji (4).
                if (segment.GetMode() == SymbolProfile.Level2)
                {
                    SelectedMask = 1;
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(2);
                }
                else if (segment.GetMode() == SymbolProfile.Level1)
                {
                    SelectedMask = 2;
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(1);
                }
                else if (segment.GetMode() == SymbolProfile.Level3)
                {
                    SelectedMask = 3;
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(3);
                }
                else if (segment.GetMode() == SymbolProfile.Level4)
                {
                    SelectedMask = 4;
                    __Mode_Indicator.Add(3);
                    __Char_Count_Indicator.Add(4);
                }

                __Mode_Indicator.Add(-SelectedMask);
                __Char_Count_Indicator.Add(-1);
                segmentIndex = __Char_Count_Indicator.Count - 1;

                // Packs the segment's t characters, with j advancing by the number of characters
                // each field consumes. Example: t = 5 digits gives one 10-bit field (j to 3) and
                // one 7-bit field (j to 5).
                for (t = segment.GetCharCount(), j = 0; j < t; j++)
                {
                    if (SelectedMask == 2)
                    {
                        if (j + 1 < t)
                        {
                            if (j + 2 < t)
                            {
                                __Mode_Indicator.Add(10);
                                __Char_Count_Indicator.Add((EncodedSegments[i] - '0') * 100 + (EncodedSegments[i + 1] - '0') * 10 + (EncodedSegments[i + 2] - '0'));
                                dataForChar += 3;
                                i += 3;
                                j += 2;
                            }
                            else
                            {
                                __Mode_Indicator.Add(7);
                                __Char_Count_Indicator.Add((EncodedSegments[i] - '0') * 10 + (EncodedSegments[i + 1] - '0'));
                                dataForChar += 2;
                                i += 2;
                                ++j;
                            }
                        }
                        else
                        {
                            __Mode_Indicator.Add(4);
                            __Char_Count_Indicator.Add(EncodedSegments[i] - '0');
                            dataForChar++;
                            i++;
                        }
                    }
                    else if (SelectedMask == 1)
                    {
                        if (j + 1 < t)
                        {
                            __Mode_Indicator.Add(11);
                            __Char_Count_Indicator.Add(GetBase36Value(EncodedSegments[i]) * 45 + GetBase36Value(EncodedSegments[i + 1]));
                            dataForChar += 2;
                            i += 2;
                            ++j;
                        }
                        else
                        {
                            __Mode_Indicator.Add(6);
                            __Char_Count_Indicator.Add(GetBase36Value(EncodedSegments[i]));
                            dataForChar++;
                            i++;
                        }
                    }
                    else if (SelectedMask == 3)
                    {
                        __Mode_Indicator.Add(8);
                        __Char_Count_Indicator.Add(EncodedSegments[i] == -1001 ? 29 : EncodedSegments[i]);
                        dataForChar++;
                        i++;
                    }
                    else if (SelectedMask == 4)
                    {
                        inputData = EncodedSegments[i];
                        if (inputData >= 0x8140 && inputData <= 0x9ffc)
                        {
                            inputData -= 0x8140;
                        }
                        else
                        {
                            inputData -= 0xc140;
                        }

                        byte4Param1 = inputData & 0xff;
                        byte4Param2 = inputData >> 8;

                        __Mode_Indicator.Add(13);
                        __Char_Count_Indicator.Add(byte4Param2 * 0xc0 + byte4Param1);
                        dataForChar++;
                        i++;
                    }
                }

                // The segment's count placeholder is resolved as soon as its characters are
                // packed, because the plan already fixes each segment's length.
                __Mode_Indicator[segmentIndex] = -SelectedMask;
                __Char_Count_Indicator[segmentIndex] = dataForChar;
                dataForChar = 0;
            }
        }

        bitLengths = __Mode_Indicator;
        bitValues = __Char_Count_Indicator;

        // Capacity comes straight from the table for the version SelectSegments chose.
        int qr_setting_ecc = ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H ? 1 : 0;
        capacityBits = DataCapacityBits[qr_setting_ecc, (int)foundVersion];
        return foundVersion;
    }

    /// <summary>
    /// Builds DataBits in order: segments and version, bit stream, codewords, check words,
    /// interleaving, function patterns, data placement, mask, and finally format bits. Each step
    /// writes values or cells that a later step reads or skips.
    /// </summary>
    private void BuildMatrix()
    {
        // EciValue carries the requested version number into the build, and zero is treated as no
        // fixed version.
        EciValue = (int)_version;
        ParseEscapes(GetText());
        if (EncodedSegments == null)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        List<int> bitLengths = new List<int>();
        List<int> bitValues = new List<int>();
        int position = 0;
        int __estimatedOutputBits = 0;
        int qr_setting_ecc = ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H ? 1 : 0;
        int n, k, x, y;

        // Any exception from the cost-based plan is reported as DATA_OVERFLOW, including
        // SelectSegments running past its last version.
        if (EncodingMode == QRCodeEncoding.Auto)
        {
            RectMicroQRCodeVersion optimalVersion = RectMicroQRCodeVersion.Auto;
            try
            {
                optimalVersion = BuildOptimalSegments(out bitLengths, out bitValues, out __estimatedOutputBits);
            }
            catch (Exception)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            if (optimalVersion == RectMicroQRCodeVersion.Auto)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            // A fixed version is accepted only if its capacity is at least that of the optimal
            // version.
            if (EciValue == 0)
            {
                //No fixed version
                _version = optimalVersion;
            }
            else
            {
                if (DataCapacityBits[qr_setting_ecc, (int)optimalVersion] > DataCapacityBits[qr_setting_ecc, EciValue])
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
                _version = (RectMicroQRCodeVersion)EciValue;
            }
        }
        else
        {
            // With a fixed encoding mode, a requested version must offer at least the capacity of
            // the version BuildSegmentsByMode found.
            _version = BuildSegmentsByMode(out bitLengths, out bitValues, out __estimatedOutputBits);
            if (_version == RectMicroQRCodeVersion.Auto)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
            if (EciValue > 0)
            {
                if (DataCapacityBits[qr_setting_ecc, EciValue] >= DataCapacityBits[qr_setting_ecc, (int)_version])
                {
                    _version = (RectMicroQRCodeVersion)EciValue;
                }
                else
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }
        }

        // Capacity is re-read for the final version, so a fixed version larger than needed gets
        // more padding below.
        __estimatedOutputBits = DataCapacityBits[qr_setting_ecc, (int)_version];

        // Stores the final version in the shared cache under the key "RectMicroQRCodeVersion".
        GetCache().Add("RectMicroQRCodeVersion", _version);

        /* Begin Determine character count indicator length */
        n = (int)_version;
        // Count widths depend on the version, so the negative placeholders can only be replaced
        // once the version is final.
        for (k = 0; k < bitLengths.Count; k++)
        {
            if (bitLengths[k] < 0)
            {
                if (bitLengths[k] == -2)
                {
                    bitLengths[k] = GetCharCountBits(n, 2);
                }
                else if (bitLengths[k] == -1)
                {
                    bitLengths[k] = GetCharCountBits(n, 1);
                }
                else if (bitLengths[k] == -3)
                {
                    bitLengths[k] = GetCharCountBits(n, 3);
                }
                else if (bitLengths[k] == -4)
                {
                    bitLengths[k] = GetCharCountBits(n, 4);
                }
            }
        }
        /* End Determine character count indicator length */

        StringBuilder __fBitStream = new StringBuilder();
        // Every field becomes a binary string of exactly its width, appended in list order.
        for (k = 0; k < bitLengths.Count; k++)
        {
            __fBitStream.Append(ToBinaryPadded(bitValues[k], bitLengths[k]));
        }

        //Terminator
        if (__estimatedOutputBits > __fBitStream.Length)
        {
            // Terminator: three 0 bits, or only as many as remain below capacity. Example:
            // capacity 100 with 99 bits used adds a single 0.
            if (__estimatedOutputBits - __fBitStream.Length >= 3)
            {
                __fBitStream.Append("000");
            }
            else if (__estimatedOutputBits - __fBitStream.Length < 3)
            {
                __fBitStream.Append("0".PadLeft(__estimatedOutputBits - __fBitStream.Length, '0'));
            }
        }

        // Pads to a byte boundary. Example: 45 bits leave remainder 5, so three 0 bits make 48.
        int remainder = __fBitStream.Length % 8;
        if (remainder > 0)
        {
            __fBitStream.Append("0".PadLeft(8 - remainder, '0'));
        }

        string __finalBitMessage = __fBitStream.ToString();
        // Each 8-bit slice becomes one data codeword in SpecialCodes.
        for (k = 0; k < __finalBitMessage.Length; k += 8)
        {
            SpecialCodes.Add(Convert.ToInt32(__finalBitMessage.Substring(k, 8), 2));
        }

        //Pad codewords
        int dataCodewordCount = __estimatedOutputBits / 8;
        // Fills the remaining data codewords with 236 and 17 alternately, starting with 236.
        // Example: three missing codewords give 236, 17, 236.
        if (SpecialCodes.Count < dataCodewordCount)
        {
            byte padFirst = 236;
            byte padSecond = 17;
            int padCount = dataCodewordCount - SpecialCodes.Count;
            bool useFirst = true;
            for (k = 0; k < padCount; k++)
            {
                if (useFirst)
                {
                    SpecialCodes.Add(padFirst);
                }
                else
                {
                    SpecialCodes.Add(padSecond);
                }
                useFirst = !useFirst;
            }
        }

        /* Error correction */
        int totalCodewords = TotalCodewords[n - 1];
        // The encoder's tables are built from 285 before any generator is made.
        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        encoder.InitTables(285);
        int[] blockStructure = BlockStructures[(n - 1) * 2 + qr_setting_ecc];
        int groupCount = blockStructure.Length / 3;
        int dataLength = 0;
        int eccLength = 0;
        int[] block = null;
        int blockCount = 0;
        position = 0;
        int[] dataCodewords = SpecialCodes.ToArray();
        // One group gives blockStructure[0] blocks, and two groups add blockStructure[3] more.
        // With two groups, rows of dataBlocks are as wide as the second group's data length.
        int totalBlocks = groupCount > 1 ? blockStructure[0] + blockStructure[3] : blockStructure[0];
        int[,] dataBlocks = new int[totalBlocks, groupCount > 1 ? blockStructure[4] : blockStructure[1]];
        int[,] eccBlocks = new int[totalBlocks, blockStructure[2]];
        int g, b, c;
        // Every cell starts at -1, so a block shorter than the row width leaves -1 cells that the
        // interleave skips.
        for (b = 0; b < totalBlocks; b++)
        {
            for (c = 0; c < dataBlocks.GetLength(1); c++)
            {
                dataBlocks[b, c] = -1;
            }
            for (c = 0; c < eccBlocks.GetLength(1); c++)
            {
                eccBlocks[b, c] = -1;
            }
        }

        int blockIndex = 0;
        // Each block takes the next dataLength codewords in order. Its check words are read from
        // the block positions after dataLength, where ComputeCheckWords leaves them.
        for (g = 0; g < groupCount; g++)
        {
            blockCount = blockStructure[g * 3];
            for (b = 0; b < blockCount; b++)
            {
                dataLength = blockStructure[g * 3 + 1];
                eccLength = blockStructure[g * 3 + 2];
                block = new int[dataLength + eccLength];
                Array.Copy(dataCodewords, position, block, 0, dataLength);
                position += dataLength;
                encoder.BuildGenerator(eccLength, 0);
                encoder.ComputeCheckWords(ref block, dataLength);
                for (c = 0; c < dataLength; c++)
                {
                    dataBlocks[blockIndex, c] = block[c];
                }
                for (c = 0; c < eccLength; c++)
                {
                    eccBlocks[blockIndex, c] = block[dataLength + c];
                }
                blockIndex++;
            }
        }

        /* Interleave blocks */
        Codewords = new int[totalCodewords];
        position = 0;
        // Interleaves column by column: the c-th data codeword of every block, then likewise for
        // check words. Example: blocks of 5 and 6 data codewords give b0c0, b1c0, ..., b0c4, b1c4,
        // b1c5.
        for (c = 0; c < dataBlocks.GetLength(1); c++)
        {
            for (b = 0; b < totalBlocks; b++)
            {
                if (dataBlocks[b, c] > -1)
                {
                    Codewords[position] = dataBlocks[b, c];
                    position++;
                }
            }
        }
        for (c = 0; c < eccBlocks.GetLength(1); c++)
        {
            for (b = 0; b < totalBlocks; b++)
            {
                if (eccBlocks[b, c] > -1)
                {
                    Codewords[position] = eccBlocks[b, c];
                    position++;
                }
            }
        }

        /* Build the module matrix */
        ColumnCount = _columnCounts[n - 1];
        RowCount = _rowCounts[n - 1];
        int width = ColumnCount;
        int height = RowCount;
        // Cells start at 0. Function patterns use other codes, and only cells still 0 take data
        // bits.
        DataBits = new int[ColumnCount * RowCount];

        //Timing patterns
        for (x = 0; x < width; x++)
        {
            // Timing on the top and bottom rows, and below on the left and right columns: code 16
            // at odd positions and 17 at even ones. Later patterns overwrite parts of these edges.
            if (x % 2 != 0)
            {
                DataBits[x] = 16;
                DataBits[(height - 1) * width + x] = 16;
            }
            else
            {
                DataBits[x] = 17;
                DataBits[(height - 1) * width + x] = 17;
            }
        }
        for (y = 0; y < height; y++)
        {
            if (y % 2 != 0)
            {
                DataBits[y * width] = 16;
                DataBits[y * width + (width - 1)] = 16;
            }
            else
            {
                DataBits[y * width] = 17;
                DataBits[y * width + (width - 1)] = 17;
            }
        }

        //Finder pattern
        SetLocator(ref DataBits, width, 0, 0);

        //Finder sub pattern
        byte[] subFinder = new byte[] { 31, 17, 21, 17, 31 };
        // Bottom-right 5 by 5 pattern. Each subFinder entry is a column read as a 5-bit mask from
        // its top bit down: 31 fills the column, 17 only its ends, 21 alternate cells. Set cells
        // become 3 and clear cells 2.
        for (y = 0; y < 5; y++)
        {
            for (x = 0; x < 5; x++)
            {
                if ((subFinder[x] & (16 >> y)) != 0)
                {
                    DataBits[(height - 5) * width + width * y + (width - 5) + x] = 3;
                }
                else
                {
                    DataBits[(height - 5) * width + width * y + (width - 5) + x] = 2;
                }
            }
        }

        //Corner finder patterns
        DataBits[(height - 2) * width] = 3;
        // Single cells beside the bottom-left and top-right corners, overwriting the timing codes
        // there.
        DataBits[(height - 2) * width + 1] = 2;
        DataBits[(height - 1) * width + 1] = 3;
        DataBits[width - 2] = 3;
        DataBits[width * 2 - 2] = 2;
        DataBits[width * 2 - 1] = 3;

        //Alignment patterns
        int alignmentRow = 0;
        int column = 0;
        // Alignment columns appear only for widths above 27. Their table row is the index of the
        // width among the first five _columnCounts, and it stays 0 if none matches.
        if (width > 27)
        {
            for (k = 0; k < 5; k++)
            {
                if (width == _columnCounts[k])
                {
                    alignmentRow = k;
                }
            }

            for (k = 0; k < 4; k++)
            {
                column = _alignmentColumns[alignmentRow * 4 + k];
                if (column != 0)
                {
                    // Each alignment column alternates codes 4 and 5 down the full height. Code 5
                    // is also placed on both sides of it in rows 1, 2, height-3 and height-2.
                    for (y = 0; y < height; y++)
                    {
                        if (y % 2 != 0)
                        {
                            DataBits[y * width + column] = 4;
                        }
                        else
                        {
                            DataBits[y * width + column] = 5;
                        }
                    }
                    DataBits[width + column - 1] = 5;
                    DataBits[width * 2 + column - 1] = 5;
                    DataBits[width + column + 1] = 5;
                    DataBits[width * 2 + column + 1] = 5;
                    DataBits[width * (height - 3) + column - 1] = 5;
                    DataBits[width * (height - 2) + column - 1] = 5;
                    DataBits[width * (height - 3) + column + 1] = 5;
                    DataBits[width * (height - 2) + column + 1] = 5;
                }
            }
        }

        //Separator
        for (y = 0; y < 7; y++)
        {
            // Separator code 8 down column 7 for rows 0 to 6, and along row 7 for columns 0 to 7
            // when the grid is taller than 7 rows.
            DataBits[y * width + 7] = 8;
        }
        if (height > 7)
        {
            for (x = 0; x < 8; x++)
            {
                DataBits[7 * width + x] = 8;
            }
        }

        //Reserve format information
        for (y = 0; y < 5; y++)
        {
            // Reserves 18 cells per format area with code 64 so data placement skips them. One
            // area is a 5 by 3 block at rows 1-5, columns 8-10, plus three cells in column 11; the
            // other is its bottom-right counterpart.
            for (x = 0; x < 3; x++)
            {
                DataBits[width * (y + 1) + x + 8] = 64;
                DataBits[width * (height - 6) + width * y + x + (width - 8)] = 64;
            }
        }
        DataBits[width + 11] = 64;
        DataBits[width * 2 + 11] = 64;
        DataBits[width * 3 + 11] = 64;
        DataBits[width * (height - 6) + (width - 5)] = 64;
        DataBits[width * (height - 6) + (width - 4)] = 64;
        DataBits[width * (height - 6) + (width - 3)] = 64;

        /* Place codeword bits */
        string codewordBits = GetCodewordBits();
        // Lays bits in two-column strips from the right, starting with columns width-3 and
        // width-2. The right cell of a strip is filled first, and direction alternates up and down
        // at each strip change. Occupied cells are skipped without using a bit.
        position = 0;
        int startColumn = width - 3;
        int upward = 1;
        int columnPair = 0;
        int totalBits = TotalCodewords[n - 1] * 8;
        int row = height - 1;
        int col;
        while (position < totalBits)
        {
            col = startColumn - columnPair * 2;
            // In a square grid, strips reaching left of column 6 shift one column further left.
            if (col < 6 && height == width)
            {
                col--;
            }

            if (DataBits[row * width + (col + 1)] == 0)
            {
                DataBits[row * width + (col + 1)] = BinaryCharToBit(codewordBits[position]);
                position++;
            }

            // position is checked again because the right cell may have taken the last bit.
            if (position < totalBits && DataBits[row * width + col] == 0)
            {
                DataBits[row * width + col] = BinaryCharToBit(codewordBits[position]);
                position++;
            }

            if (upward != 0)
            {
                row--;
                if (row == -1)
                {
                    columnPair++;
                    row = 0;
                    upward = 0;
                }
            }
            else
            {
                row++;
                if (row == height)
                {
                    columnPair++;
                    row = height - 1;
                    upward = 1;
                }
            }
        }

        /* Apply data mask */
        for (y = 0; y < height; y++)
        {
            for (x = 0; x < width; x++)
            {
                // Flips data cells, and free cells that got no bit, where (y / 2 + x / 3) is even.
                // Example: x = 4, y = 3 gives 1 + 1 = 2, so that cell flips. Function codes are
                // left alone.
                if (DataBits[y * width + x] == 1 || DataBits[y * width + x] == 0)
                {
                    if ((y / 2 + x / 3) % 2 == 0)
                    {
                        if (DataBits[y * width + x] == 1)
                        {
                            DataBits[y * width + x] = 0;
                        }
                        else
                        {
                            DataBits[y * width + x] = 1;
                        }
                    }
                }
            }
        }

        /* Format information */
        if (qr_setting_ecc == 1)
        {
            // For level H the format tables are read at version + 32.
            n += 32;
        }

        int formatLeft = _formatInfoLeft[n - 1];
        int formatRight = _formatInfoRight[n - 1];
        // Bit x*5 + y goes to row y+1, column 8+x, and to the matching cell of the bottom block.
        // Example: bit 7 lands at row 3, column 9. This runs after the mask so format bits are
        // never flipped, and it replaces the 64 reservations.
        for (y = 0; y < 5; y++)
        {
            for (x = 0; x < 3; x++)
            {
                DataBits[width * (y + 1) + x + 8] = (formatLeft >> (x * 5 + y)) & 1;
                DataBits[width * (height - 6) + width * y + x + (width - 8)] = (formatRight >> (x * 5 + y)) & 1;
            }
        }
        // Bits 15 to 17 fill the three single cells of each area.
        DataBits[width + 11] = (formatLeft >> 15) & 1;
        DataBits[width * 2 + 11] = (formatLeft >> 16) & 1;
        DataBits[width * 3 + 11] = (formatLeft >> 17) & 1;
        DataBits[width * (height - 6) + (width - 5)] = (formatRight >> 15) & 1;
        DataBits[width * (height - 6) + (width - 4)] = (formatRight >> 16) & 1;
        DataBits[width * (height - 6) + (width - 3)] = (formatRight >> 17) & 1;
    }

    /// <summary>
    /// Concatenates every codeword as 8 binary digits, so the length equals TotalCodewords * 8, the
    /// bit count the placement loop consumes.
    /// </summary>
    private string GetCodewordBits()
    {
        StringBuilder bits = new StringBuilder();
        for (int count = Codewords.Length, i = 0; i < count; i++)
        {
            bits.Append(ToBinaryPadded(Codewords[i], 8));
        }
        return bits.ToString();
    }

    /// <summary>
    /// Maps a mode number to its count width for a 1-based version. A version below 1 gives -1, and
    /// any mode other than 1, 2 or 3 reads the kanji table.
    /// </summary>
    private int GetCharCountBits(int version, int mode)
    {
        if (version < 1)
        {
            return -1;
        }
        if (mode == 2)
        {
            return _numericCountBits[version - 1];
        }
        if (mode == 1)
        {
            return _alphanumericCountBits[version - 1];
        }
        if (mode == 3)
        {
            return _byteCountBits[version - 1];
        }
        return _kanjiCountBits[version - 1];
    }

    /// <summary>
    /// Picks the next mode from the current SelectedMask and the character at index. From -1: byte
    /// for control or symbol, then kanji, then alphanumeric, else numeric. From byte: kanji,
    /// alphanumeric only before an 11-character alphanumeric run, numeric before 6 digits, else
    /// byte. From alphanumeric: numeric only before 13 digits.
    /// </summary>
    private int DetermineMode(int index)
    {
        int value = EncodedSegments[index];
        if (SelectedMask == -1)
        {
            if (IsControlOrSymbol(value))
            {
                return 3;
            }
            if (IsKanji(value))
            {
                return 4;
            }
            if (IsAlphaNumericSymbol(value))
            {
                return 1;
            }
            return 2;
        }
        if (SelectedMask == 3)
        {
            if (IsKanji(value))
            {
                return 4;
            }
            if (HasAlphanumericRun(index))
            {
                return 1;
            }
            if (HasNumericRunInByteMode(index))
            {
                return 2;
            }
            return 3;
        }
        if (SelectedMask == 1)
        {
            if (IsKanji(value))
            {
                return 4;
            }
            if (IsControlOrSymbol(value))
            {
                return 3;
            }
            if (HasNumericRunInAlphanumericMode(index))
            {
                return 2;
            }
            return 1;
        }
        // From kanji, the first test that matches wins: kanji, byte, alphanumeric (including
        // -1001), numeric, and byte when nothing fits.
        if (SelectedMask == 4)
        {
            if (IsKanji(value))
            {
                return 4;
            }
            if (IsControlOrSymbol(value))
            {
                return 3;
            }
            if (IsAlphaNumericSymbol(value) || value == -1001)
            {
                return 1;
            }
            if (IsDecimalDigit(value))
            {
                return 2;
            }
            return 3;
        }
        // Any other SelectedMask value uses the same order as kanji, but falls back to numeric.
        if (IsKanji(value))
        {
            return 4;
        }
        if (IsControlOrSymbol(value))
        {
            return 3;
        }
        if (IsAlphaNumericSymbol(value) || value == -1001)
        {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// Counts alphanumeric characters from start and stops at 11, so the scan never reads further
    /// than needed. Example: "ABCDEFGHIJ" at the end of the data gives 10 and returns false.
    /// </summary>
    private bool HasAlphanumericRun(int start)
    {
        int count = 0;
        for (int length = EncodedSegments.Length, i = start; i < length; i++)
        {
            if (count >= 11 || !IsAlphaNumericSymbol(EncodedSegments[i]))
            {
                break;
            }
            count++;
        }
        return count >= 11;
    }

    private bool HasNumericRunInByteMode(int start)
    {
        return HasNumericRun(start, 6);
    }

    private bool HasNumericRunInAlphanumericMode(int start)
    {
        return HasNumericRun(start, 13);
    }

    /// <summary>
    /// Counts decimal digits from start up to minLength and reports whether the run reached it.
    /// Byte mode asks for 6 digits and alphanumeric mode for 13.
    /// </summary>
    private bool HasNumericRun(int start, int minLength)
    {
        int count = 0;
        for (int length = EncodedSegments.Length, i = start; i < length; i++)
        {
            if (count >= minLength || !IsDecimalDigit(EncodedSegments[i]))
            {
                break;
            }
            count++;
        }
        return count >= minLength;
    }

    /// <summary>
    /// Only versions 1 to 32 are valid; anything else throws ArgumentOutOfRangeException.
    /// </summary>
    private int GetRawDataModules(int version)
    {
        if (version < 1 || version > 32)
        {
            throw new ArgumentOutOfRangeException("Version number out of range");
        }
        return _rawDataModules[version - 1];
    }

    /// <summary>
    /// Data codewords are raw modules / 8 minus check words per block times blocks. Example: 200
    /// raw modules and 2 blocks of 5 check words give 25 - 10 = 15.
    /// </summary>
    private int GetDataCodewords(int version, int ecc)
    {
        int eccIndex = ecc == 1 ? 0 : 1;
        return GetRawDataModules(version) / 8 - _eccCodewordsPerBlock[eccIndex, version] * _eccBlockCount[eccIndex, version];
    }

    /// <summary>
    /// Width of an ECI assignment field including its prefix: 8, 16 or 24 bits, matching the three
    /// header forms.
    /// </summary>
    private int GetEciBits(int value)
    {
        if (value <= 127)
        {
            return 8;
        }
        if (value <= 16383)
        {
            return 16;
        }
        return 24;
    }

    /// <summary>
    /// Tries versions in ascending raw-module order. For each, it computes cost-optimal profiles,
    /// splits them into segments and measures them with Segment.CalculateBitLength. The first
    /// version whose length fits its data capacity wins. The search throws once version 32 has been
    /// tried without a fit, with "Segment too long" when the length was -1.
    /// </summary>
    internal List<Segment> SelectSegments(int[] codePoints, int ecc, out int version)
    {
        version = -1;
        int[] order;
        int i, k, candidate;
        List<Segment> segments;
        int bitLength;
        string message;
        int maxVersion = 32;

        // Sorts a copy ascending, then replaces each count with the 1-based index of the first
        // version holding that count.
        order = (int[])_rawDataModules.Clone();
        for (i = 0; i < order.Length - 1; i++)
        {
            for (k = i + 1; k < order.Length; k++)
            {
                if (order[i] > order[k])
                {
                    int swap = order[i];
                    order[i] = order[k];
                    order[k] = swap;
                }
            }
        }

        for (i = 0; i < order.Length; i++)
        {
            for (k = 0; k < _rawDataModules.Length; k++)
            {
                if (order[i] == _rawDataModules[k])
                {
                    order[i] = k + 1;
                    break;
                }
            }
        }

        segments = null;
        for (i = 0; i < order.Length; i++)
        {
            candidate = order[i];
            SymbolProfile[] modes = ComputeModes(codePoints, candidate);
            segments = SplitIntoSegments(codePoints, modes);
            int capacity = GetDataCodewords(candidate, ecc) * 8;
            bitLength = Segment.CalculateBitLength(segments, candidate);
            if (bitLength != -1 && bitLength <= capacity)
            {
                version = candidate;
                return segments;
            }

            if (candidate >= maxVersion)
            {
                message = "Segment too long";
                if (bitLength != -1)
                {
                    message = "Data length = " + bitLength.ToString() + " bits, Max capacity = " + capacity.ToString() + " bits";
                }
                throw new Exception(message);
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Dynamic programming over the code points. costs[k] is the cheapest cost, in sixths of a bit,
    /// of encoding everything so far with the current character in profile k. previous[i, k]
    /// records the profile that led there, and null means profile k cannot hold character i.
    /// </summary>
    private SymbolProfile[] ComputeModes(int[] codePoints, int version)
    {
        int i, from, to, k;
        int value;
        int cost;
        SymbolProfile[] profiles = new SymbolProfile[]
        {
            SymbolProfile.Level3,
            SymbolProfile.Level2,
            SymbolProfile.Level1,
            SymbolProfile.Level4,
            SymbolProfile.Level7,
            SymbolProfile.Level5
        };
        int profileCount = profiles.Length;

        int[] headerCosts = new int[profileCount];
        for (k = 0; k < profileCount; k++)
        {
            // Header cost: a 3-bit indicator plus the profile's GetWidth for this version, times
            // 6.
            headerCosts[k] = (3 + profiles[k].GetWidth(version)) * 6;
        }

        SymbolProfile[,] previous = new SymbolProfile[codePoints.Length, profileCount];
        int[] costs = (int[])headerCosts.Clone();
        int[] next;
        for (i = 0; i < codePoints.Length; i++)
        {
            value = codePoints[i];
            next = new int[profileCount];
            // Per-character costs are byte 48 (8 bits), alphanumeric 33 (5.5), numeric 20 (about
            // 3.33) and kanji 78 (13); ECI uses GetEciBits. A -1001 marker at position 0 is free
            // under Level5, and elsewhere it can only be alphanumeric.
            if (value != -1001 && value != -1002 && !IsKanji(value))
            {
                next[0] = costs[0] + 48;
                previous[i, 0] = profiles[0];
            }
            if (IsCode39Char(value) || (value == -1001 && i > 0))
            {
                next[1] = costs[1] + 33;
                previous[i, 1] = profiles[1];
            }
            if (IsDecimalDigit(value))
            {
                next[2] = costs[2] + 20;
                previous[i, 2] = profiles[2];
            }
            if (IsKanji(value))
            {
                next[3] = costs[3] + 78;
                previous[i, 3] = profiles[3];
            }
            if (value == -1002)
            {
                next[4] = costs[4] + GetEciBits(EciAssignments[i]) * 6;
                previous[i, 4] = profiles[4];
            }
            if (value == -1001 && i == 0)
            {
                next[5] = costs[5];
                previous[i, 5] = profiles[5];
            }

            for (to = 0; to < profileCount; to++)
            {
                for (from = 0; from < profileCount; from++)
                {
                    // Switching rounds the source cost up to whole bits and adds the target's
                    // header. Example: 100 sixths becomes 102, plus headerCosts[to]. The switch is
                    // kept only if it is cheaper than what the target already holds.
                    cost = (next[from] + 5) / 6 * 6 + headerCosts[to];
                    if (previous[i, from] != null)
                    {
                        if (previous[i, to] == null || cost < next[to])
                        {
                            next[to] = cost;
                            previous[i, to] = profiles[from];
                        }
                    }
                }
            }
            costs = next;
        }

        // The cheapest final profile wins, and ties go to the earliest profile in the list.
        SymbolProfile best = null;
        int bestCost = 0;
        for (k = 0; k < profileCount; k++)
        {
            if (best == null || costs[k] < bestCost)
            {
                bestCost = costs[k];
                best = profiles[k];
            }
        }

        SymbolProfile[] result = new SymbolProfile[codePoints.Length];
        // Walks back from the last character. result[i] is the profile that encoded character i,
        // and it becomes the profile looked up for character i - 1.
        for (i = result.Length - 1; i >= 0; i--)
        {
            for (k = 0; k < profileCount; k++)
            {
                if (profiles[k] == best)
                {
                    best = previous[i, k];
                    result[i] = best;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Cuts the profile list into runs of equal profile, with each run's length as its character
    /// count. A Level7 run takes the ECI assignment at its first position, and Level5 yields an
    /// empty segment. An empty input throws before modes[0] is read.
    /// </summary>
    private List<Segment> SplitIntoSegments(int[] codePoints, SymbolProfile[] modes)
    {
        if (codePoints.Length == 0)
        {
            throw new ArgumentOutOfRangeException("Code points cannot be empty");
        }

        List<Segment> segments = new List<Segment>();
        SymbolProfile current = modes[0];
        int start = 0;
        int i = 1;
        while (true)
        {
            if (i >= codePoints.Length || modes[i] != current)
            {
                if (current == SymbolProfile.Level3)
                {
                    segments.Add(Segment.CreateByteSegment(i - start, true));
                }
                else if (current == SymbolProfile.Level1)
                {
                    segments.Add(Segment.CreateNumericSegment(i - start, true));
                }
                else if (current == SymbolProfile.Level2)
                {
                    segments.Add(Segment.CreateAlphanumericSegment(i - start, true));
                }
                else if (current == SymbolProfile.Level4)
                {
                    segments.Add(Segment.CreateKanjiSegment(i - start, true));
                }
                else if (current == SymbolProfile.Level7)
                {
                    segments.Add(Segment.CreateHeaderSegment(EciAssignments[start], true));
                }
                else if (current == SymbolProfile.Level5)
                {
                    segments.Add(Segment.CreateEmptySegment(true));
                }

                if (i >= codePoints.Length)
                {
                    return segments;
                }
                current = modes[i];
                start = i;
            }
            i++;
        }
    }
}
