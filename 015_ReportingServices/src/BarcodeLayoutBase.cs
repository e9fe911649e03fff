/*
 * Turns the barcode text into a QR symbol held in the DataBits grid. The text is parsed into code
 * points and split into mode segments, and the smallest version that holds them is chosen. The
 * code then builds the bit stream with its padding, computes Reed-Solomon check words per block
 * and interleaves them. Next it writes the locator, timing, alignment, format and version areas,
 * fills the free cells in a zigzag order, masks them and writes the format bits. Initialize checks
 * the text and calls DrawModules, which runs MakeBarcodeData and turns each drawn cell into one or
 * two rectangles. Segments come from the cost-based selectVersion0 when EncodingMode is Auto and
 * from the greedy selectVersion otherwise. Both fill parallel width and value lists, and both
 * update _CodeVersion, EncodingMode and SelectedMask, which carry over to later builds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.ReportingServices;

internal partial class BarcodeLayoutBase : QrCodeBase
{
    /// <summary>
    /// Reset to zero by DrawModules and raised by MarginRatio once per row, so after drawing it
    /// equals RowCount times MarginRatio; the trailing gap is not included.
    /// </summary>
    double _topTextMargin;

    /// <summary>
    /// Indexed directly by version number in MakeBarcodeData, which sizes the final Codewords array
    /// from it.
    /// </summary>
    private static readonly int[] _totalCodewords;

    // capacity in bits by error correction level and version
    private static readonly int[,] _DataCapacityTable;

    // block layout (count, data codewords, ecc codewords) by version and error correction level
    private static readonly int[][] _blockStructures;

    /// <summary>
    /// Flat table with seven slots per version, starting at version 2: the coordinates for version
    /// v begin at (v - 2) * 7, and only the first _alignmentPatternCounts[v - 1] of them are read.
    /// </summary>
    private static readonly int[] _alignmentPositions;
    /// <summary>
    /// Indexed by version minus one; the value is how many coordinates each axis uses, and every
    /// pair of those coordinates is a candidate centre.
    /// </summary>
    private static readonly int[] _alignmentPatternCounts;
    /// <summary>
    /// Format strings indexed by ecLevel * 8 + mask index; writeFormatString reads 15 characters
    /// from the chosen one.
    /// </summary>
    private static readonly string[] _signalBits;
    /// <summary>
    /// Together with _yFormatString, gives the column and row of the first copy of format bit j;
    /// the place of the second copy is computed in writeFormatString.
    /// </summary>
    private static readonly byte[] _xFormatString;
    private static readonly byte[] _yFormatString;

    /// <summary>
    /// Auto asks for the smallest fitting version. MakeBarcodeData writes the version it used back
    /// here, so after one build the field is no longer Auto, and a later build treats it as a fixed
    /// request unless SetVersion resets it.
    /// </summary>
    private QRCodeVersion _CodeVersion;
    /// <summary>
    /// The enum value 0 makes ApplyMask score all eight masks; any other value forces that single
    /// mask.
    /// </summary>
    private QRCodeMask _CodeMask;

    /// <summary>
    /// Indexed [ecLevel, version]; GetDataCodewordCount multiplies the entry from each table to get
    /// the check codewords subtracted from the total.
    /// </summary>
    private readonly byte[,] _ecCodewordsPerBlock;
    private readonly byte[,] _ecBlockCount;

    #region Version and Mask
    public QRCodeVersion GetVersion()
    {
        return _CodeVersion;
    }

    /// <summary>
    /// A fixed version smaller than the data needs makes MakeBarcodeData throw DATA_OVERFLOW; a
    /// larger one is kept, and its extra capacity is filled with pad codewords.
    /// </summary>
    public void SetVersion(QRCodeVersion version)
    {
        _CodeVersion = version;
    }

    public QRCodeMask GetMask()
    {
        return _CodeMask;
    }

    public void SetMask(QRCodeMask mask)
    {
        _CodeMask = mask;
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Rejects null or empty text before the base setup, then builds and draws the whole symbol in
    /// one call.
    /// </summary>
    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        base.Initialize();

        DrawModules();
    }

    /// <summary>
    /// Builds the module grid first, then emits rectangles at (col, row) scaled by MarginRatio; the
    /// value at index row * ColumnCount + col, tested with IsFunctionCode, decides whether anything
    /// is drawn for a cell.
    /// </summary>
    protected virtual void DrawModules()
    {
        MakeBarcodeData();

        _topTextMargin = 0;

        #region QR Code - DataBits Drawing

        int col, row;
        double x = 0;
        double y;
        int current;
        y = _topTextMargin;
        int T, R, TR;

        // With no trailing gap, each drawn cell is a plain MarginRatio square, so neighbouring
        // squares simply touch.
        if (GetTrailingGap() == 0.0)
        {
            for (row = 0; row < RowCount; row++)
            {
                for (col = 0; col < ColumnCount; col++)
                {
                    current = DataBits[row * ColumnCount + col];
                    if (IsFunctionCode(current))
                        AddBar(x + MarginRatio * col, y + MarginRatio * row, MarginRatio);
                }
                _topTextMargin += MarginRatio;
            }
        }
        else
        {
            // The whole grid moves down by the gap, so the upward extensions of the top row start
            // at the original top edge. Example: with MarginRatio 1 and gap 0.2, an isolated cell
            // at row 0, col 0 yields the box (0, 0, 1.2, 1.2).
            y += GetTrailingGap();
            // T, R and TR hold the cells above, to the right and above-right; positions outside
            // the grid use the value 0.
            T = 0;
            R = 0;
            TR = 0;
            for (row = 0; row < RowCount; row++)
            {
                for (col = 0; col < ColumnCount; col++)
                {
                    current = DataBits[row * ColumnCount + col];
                    if (IsFunctionCode(current))
                    {
                        if (row > 0)
                            T = DataBits[(row - 1) * ColumnCount + col];
                        else T = 0;

                        if (col < (ColumnCount - 1))
                            R = DataBits[row * ColumnCount + col + 1];
                        else R = 0;

                        if ((row > 0) && (col < (ColumnCount - 1)))
                            TR = DataBits[(row - 1) * ColumnCount + col + 1];
                        else TR = 0;

                        // The cases decide which sides grow by the gap: with neither the upper nor
                        // the right cell drawn, the box grows up and right; with only the right
                        // one drawn, it grows up only; with only the upper one drawn, it grows
                        // right only.
                        if (!IsFunctionCode(T) && !IsFunctionCode(R))
                            GetOrCreateBars().GetElements().Add(new BoundingBox(x + MarginRatio * col, y + MarginRatio * row - GetTrailingGap(), MarginRatio + GetTrailingGap(), MarginRatio + GetTrailingGap()));
                        else if (!IsFunctionCode(T) && IsFunctionCode(R))
                            GetOrCreateBars().GetElements().Add(new BoundingBox(x + MarginRatio * col, y + MarginRatio * row - GetTrailingGap(), MarginRatio, MarginRatio + GetTrailingGap()));
                        else if (IsFunctionCode(T) && !IsFunctionCode(R))
                            GetOrCreateBars().GetElements().Add(new BoundingBox(x + MarginRatio * col, y + MarginRatio * row, MarginRatio + GetTrailingGap(), MarginRatio));
                        else if (!IsFunctionCode(TR))
                        {
                            // Both neighbours are drawn but not the one above-right: the cell
                            // grows right, and a second strip |gap| wide is added, starting gap
                            // units right of the next column's left edge and reaching gap units
                            // above this row.
                            GetOrCreateBars().GetElements().Add(new BoundingBox(x + MarginRatio * col, y + MarginRatio * row, MarginRatio + GetTrailingGap(), MarginRatio));
                            GetOrCreateBars().GetElements().Add(new BoundingBox(x + MarginRatio * col + MarginRatio + GetTrailingGap(), y + MarginRatio * row - GetTrailingGap(), Math.Abs(GetTrailingGap()), MarginRatio + GetTrailingGap()));
                        }
                        else
                        {
                            // The plain square is used when the upper, right and upper-right cells
                            // are all drawn.
                            GetOrCreateBars().GetElements().Add(new BoundingBox(x + MarginRatio * col, y + MarginRatio * row, MarginRatio, MarginRatio));
                        }
                    }
                }
                _topTextMargin += MarginRatio;
            }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Greedy segmentation, used when EncodingMode is not Auto. It walks EncodedSegments once,
    /// switching mode whenever DetectTextEncodingMode says so. It fills two parallel lists: modeStr
    /// holds bit widths and len holds the value of each field. A character count field is added as
    /// width -mode with value -1 and patched when its segment closes, keeping the negative width
    /// until MakeBarcodeData knows the version. It then estimates the total bits, takes the
    /// smallest version whose capacity fits, and returns that capacity in bits through tw_cw.
    /// </summary>
    private QRCodeVersion selectVersion(out List<int> modeStr, out List<int> len, out int tw_cw)
    {
        int L;
        int m = 0;
        int countIndex = 0;
        int sz, k, bl;
        QRCodeVersion foundVersion;
        bool mdsel;
        // qrl is the number of code points; L is the read position, and m counts the characters in
        // the open segment.
        int qrl = EncodedSegments.Length;
        int nNumC, nAlnC, nByteC, nKanC;
        int selI, dl, tw;
        int n;
        int u = 0, r = 0;

        modeStr = new List<int>();
        len = new List<int>();

        L = 0;

        // A leading -1002 code point emits an ECI field set: a 4-bit value 7, then a 1-, 2- or
        // 3-bit prefix and a 7-, 14- or 21-bit number taken from EciAssignments at the same index.
        // Example: assignment 26 gives widths 4, 1, 7 with values 7, 0, 26, which is 12 bits in
        // all.
        if (EncodedSegments[L] == -1002)
        {
            modeStr.Add(4);
            len.Add(7);
            if (EciAssignments[L] <= 127)
            {
                modeStr.Add(1);
                len.Add(0);
                modeStr.Add(7);
                len.Add(EciAssignments[L]);
            }
            else if (EciAssignments[L] > 127 && EciAssignments[L] <= 16383)
            {
                modeStr.Add(2);
                len.Add(2);
                modeStr.Add(14);
                len.Add(EciAssignments[L]);
            }
            else
            {
                modeStr.Add(3);
                len.Add(6);
                modeStr.Add(21);
                len.Add(EciAssignments[L]);
            }
            L++;
        }

        // A -1001 code point, whether first or right after the ECI set, adds a single 4-bit field
        // with value 5 and is consumed.
        if (EncodedSegments[L] == -1001)
        {
            modeStr.Add(4);
            len.Add(5);
            L++;
        }

        // In Auto, the start mode is detected outright. Otherwise the requested mode is kept
        // unless the first character cannot be written in it; then the detected mode replaces
        // EncodingMode itself, and that change persists after this call.
        if (EncodingMode == QRCodeEncoding.Auto)
        {
            SelectedMask = DetectTextEncodingMode(L);
        }
        else
        {
            mdsel = false;

            if (EncodingMode == QRCodeEncoding.Numeric)
            {
                if (!IsDecimalDigit(EncodedSegments[L]))
                {
                    SelectedMask = DetectTextEncodingMode(L);
                    mdsel = true;
                }
            }
            else if (EncodingMode == QRCodeEncoding.AlphaNumeric)
            {
                if (!IsCode39Char(EncodedSegments[L]))
                {
                    SelectedMask = DetectTextEncodingMode(L);
                    mdsel = true;
                }
            }
            else if (EncodingMode == QRCodeEncoding.Byte)
            {
                if (IsKanji(EncodedSegments[L]))
                {
                    SelectedMask = DetectTextEncodingMode(L);
                    mdsel = true;
                }
            }
            else if (EncodingMode == QRCodeEncoding.Kanji)
            {
                if (!IsKanji(EncodedSegments[L]))
                {
                    SelectedMask = DetectTextEncodingMode(L);
                    mdsel = true;
                }
            }

            if (mdsel)
            {
                if (SelectedMask == 1)
                    EncodingMode = QRCodeEncoding.AlphaNumeric;
                else if (SelectedMask == 3)
                    EncodingMode = QRCodeEncoding.Byte;
                else if (SelectedMask == 4)
                    EncodingMode = QRCodeEncoding.Kanji;
                else if (SelectedMask == 2)
                    EncodingMode = QRCodeEncoding.Numeric;
            }
        }

        // Writes the 4-bit mode indicator (2 for alphanumeric, 4 for byte, 8 for kanji, 1 for
        // numeric) and sets SelectedMask to the matching mode code 1, 3, 4 or 2.
        if (EncodingMode == QRCodeEncoding.AlphaNumeric || SelectedMask == 1)
        {
            SelectedMask = 1;
            modeStr.Add(4);
            len.Add(2);
        }
        else if (EncodingMode == QRCodeEncoding.Byte || SelectedMask == 3)
        {
            SelectedMask = 3;
            modeStr.Add(4);
            len.Add(4);
        }
        else if (EncodingMode == QRCodeEncoding.Kanji || SelectedMask == 4)
        {
            SelectedMask = 4;
            modeStr.Add(4);
            len.Add(8);
        }
        else if (EncodingMode == QRCodeEncoding.Numeric || SelectedMask == 2)
        {
            SelectedMask = 2;
            modeStr.Add(4);
            len.Add(1);
        }

        // Placeholder for the character count, with width -mode and value -1; countIndex remembers
        // its position so it can be patched with m.
        modeStr.Add((-SelectedMask));
        len.Add(-1);

        countIndex = len.Count - 1;

        // Each pass first handles an ECI marker, which closes the open count and opens a new
        // segment. The block for the current mode then consumes one to three characters. If the
        // character does not fit, the block closes the count and opens a segment in the detected
        // mode instead. Later mode blocks in the same pass see the new SelectedMask, so a switch
        // and the next character can be handled in one iteration.
        while (L < qrl)
        {
            if (EncodedSegments[L] == -1002)
            {
                // Closing the open segment stores its character count m before the counter
                // restarts for the segment after the ECI set.
                modeStr[countIndex] = (-SelectedMask);
                len[countIndex] = m;
                m = 0;

                modeStr.Add(4);
                len.Add(7);
                if (EciAssignments[L] <= 127)
                {
                    modeStr.Add(1);
                    len.Add(0);
                    modeStr.Add(7);
                    len.Add(EciAssignments[L]);
                }
                else if (EciAssignments[L] > 127 && EciAssignments[L] <= 16383)
                {
                    modeStr.Add(2);
                    len.Add(2);
                    modeStr.Add(14);
                    len.Add(EciAssignments[L]);
                }
                else
                {
                    modeStr.Add(3);
                    len.Add(6);
                    modeStr.Add(21);
                    len.Add(EciAssignments[L]);
                }
                L++;

                // After the ECI set, the mode is detected again at the new position, and a fresh
                // mode header and count placeholder follow.
                SelectedMask = DetectTextEncodingMode(L);

                if (SelectedMask == 1)
                {
                    modeStr.Add(4);
                    len.Add(2);
                }
                else if (SelectedMask == 3)
                {
                    modeStr.Add(4);
                    len.Add(4);
                }
                else if (SelectedMask == 4)
                {
                    modeStr.Add(4);
                    len.Add(8);
                }
                else if (SelectedMask == 2)
                {
                    modeStr.Add(4);
                    len.Add(1);
                }

                modeStr.Add((-SelectedMask));
                len.Add(-1);
                countIndex = len.Count - 1;
            }

            // Numeric mode stays until a non-digit appears; unlike the other modes, it is not
            // re-detected for each step.
            if (SelectedMask == 2)
            {
                //numeric
                if (IsDecimalDigit(EncodedSegments[L]))
                {
                    if ((L + 1) < qrl && IsDecimalDigit(EncodedSegments[L + 1]))
                    {
                        if ((L + 2) < qrl && IsDecimalDigit(EncodedSegments[L + 2]))
                        {
                            //consume 3 digits
                            modeStr.Add(10);
                            // Digits are taken as char code minus 48. Example: "407" gives 4*100 +
                            // 0*10 + 7 = 407 in a 10-bit field; two digits take 7 bits, and one
                            // digit takes 4.
                            len.Add((EncodedSegments[L] - 48) * 100 + (EncodedSegments[L + 1] - 48) * 10 + (EncodedSegments[L + 2] - 48));
                            m += 3;
                            L += 3;
                        }
                        else
                        {
                            //consume 2 digits
                            modeStr.Add(7);
                            len.Add((EncodedSegments[L] - 48) * 10 + (EncodedSegments[L + 1] - 48));
                            m += 2;
                            L += 2;
                        }
                    }
                    else
                    {
                        //consume 1 digit
                        modeStr.Add(4);
                        len.Add((EncodedSegments[L] - 48));
                        m++;
                        L++;
                    }
                }
                else
                {
                    // The count is closed with -2 because the mode being left is numeric; the mode
                    // blocks below then see the new SelectedMask.
                    modeStr[countIndex] = (-2);
                    len[countIndex] = m;
                    m = 0;

                    SelectedMask = DetectTextEncodingMode(L);

                    if (SelectedMask == 1)
                    {
                        modeStr.Add(4);
                        len.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        modeStr.Add(4);
                        len.Add(4);
                    }
                    else if (SelectedMask == 4)
                    {
                        modeStr.Add(4);
                        len.Add(8);
                    }
                    else if (SelectedMask == 2)
                    {
                        modeStr.Add(4);
                        len.Add(1);
                    }

                    modeStr.Add((-SelectedMask));
                    len.Add(-1);
                    countIndex = len.Count - 1;
                }
            }

            // In fixed alphanumeric mode, a character is re-detected only when IsCode39Char is
            // false for it; under any other requested mode, every alphanumeric step re-detects.
            if (SelectedMask == 1)
            {
                //alphanumeric
                if (EncodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsCode39Char(EncodedSegments[L]))
                    {
                        SelectedMask = DetectTextEncodingMode(L);
                    }
                }
                else
                {
                    SelectedMask = DetectTextEncodingMode(L);
                }

                if (SelectedMask == 1)
                {
                    if ((L + 1) < qrl && IsCode39Char(EncodedSegments[L + 1]))
                    {
                        modeStr.Add(11);
                        // A pair is written as first * 45 + second in 11 bits, and a lone
                        // character in 6 bits. Example: if GetBase36Value gives 10 and 11, the
                        // field holds 461. The second character is only checked with IsCode39Char,
                        // not re-detected.
                        len.Add(GetBase36Value(EncodedSegments[L]) * 45 + GetBase36Value(EncodedSegments[L + 1]));
                        m += 2;
                        L += 2;
                    }
                    else
                    {
                        modeStr.Add(6);
                        len.Add(GetBase36Value(EncodedSegments[L]));
                        m++;
                        L++;
                    }
                }
                else
                {
                    modeStr[countIndex] = (-1);
                    len[countIndex] = m;
                    m = 0;

                    SelectedMask = DetectTextEncodingMode(L);

                    if (SelectedMask == 1)
                    {
                        modeStr.Add(4);
                        len.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        modeStr.Add(4);
                        len.Add(4);
                    }
                    else if (SelectedMask == 4)
                    {
                        modeStr.Add(4);
                        len.Add(8);
                    }
                    else if (SelectedMask == 2)
                    {
                        modeStr.Add(4);
                        len.Add(1);
                    }

                    modeStr.Add((-SelectedMask));
                    len.Add(-1);
                    countIndex = len.Count - 1;
                }
            }

            if (SelectedMask == 3)
            {
                //byte
                if (EncodingMode == QRCodeEncoding.Byte)
                {
                    if (IsKanji(EncodedSegments[L]))
                    {
                        SelectedMask = DetectTextEncodingMode(L);
                    }
                }
                else
                {
                    SelectedMask = DetectTextEncodingMode(L);
                }

                if (SelectedMask == 3)
                {
                    modeStr.Add(8);
                    // Each byte character takes 8 bits; the -1001 marker inside a byte run is
                    // written as the value 29.
                    len.Add(EncodedSegments[L] == -1001 ? 29 : EncodedSegments[L]);
                    m++;
                    L++;
                }
                else
                {
                    modeStr[countIndex] = (-3);
                    len[countIndex] = m;
                    m = 0;

                    SelectedMask = DetectTextEncodingMode(L);

                    if (SelectedMask == 1)
                    {
                        modeStr.Add(4);
                        len.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        modeStr.Add(4);
                        len.Add(4);
                    }
                    else if (SelectedMask == 4)
                    {
                        modeStr.Add(4);
                        len.Add(8);
                    }
                    else if (SelectedMask == 2)
                    {
                        modeStr.Add(4);
                        len.Add(1);
                    }

                    modeStr.Add((-SelectedMask));
                    len.Add(-1);
                    countIndex = len.Count - 1;
                }
            }

            if (SelectedMask == 4)
            {
                //kanji
                if (EncodingMode == QRCodeEncoding.Kanji)
                {
                    if (!IsKanji(EncodedSegments[L]))
                    {
                        SelectedMask = DetectTextEncodingMode(L);
                    }
                }
                else
                {
                    SelectedMask = DetectTextEncodingMode(L);
                }

                if (SelectedMask == 4)
                {
                    // Kanji code points are shifted down by 0x8140 or 0xC140; then the high byte
                    // times 192 plus the low byte fills 13 bits. Example: 0x8A40 minus 0x8140 is
                    // 0x0900, so r is 9, u is 0, and the value is 1728.
                    n = EncodedSegments[L];
                    if (n >= 0x8140 && n <= 0x9FFC)
                        n -= 0x8140;
                    else
                        n -= 0xC140;

                    u = n & 0xff;
                    r = n >> 8;

                    modeStr.Add(13);
                    len.Add(r * 192 + u);
                    m++;
                    L++;
                }
                else
                {
                    modeStr[countIndex] = (-4);
                    len[countIndex] = m;
                    m = 0;

                    SelectedMask = DetectTextEncodingMode(L);

                    if (SelectedMask == 1)
                    {
                        modeStr.Add(4);
                        len.Add(2);
                    }
                    else if (SelectedMask == 3)
                    {
                        modeStr.Add(4);
                        len.Add(4);
                    }
                    else if (SelectedMask == 4)
                    {
                        modeStr.Add(4);
                        len.Add(8);
                    }
                    else if (SelectedMask == 2)
                    {
                        modeStr.Add(4);
                        len.Add(1);
                    }

                    modeStr.Add((-SelectedMask));
                    len.Add(-1);
                    countIndex = len.Count - 1;
                }
            }
        }

        // The last segment's count is stored only here, because no mode change closes it.
        len[countIndex] = m;

        // Sums every fixed width. Each unresolved count placeholder adds its width for versions 1
        // to 9 (10, 9, 8, 8 bits), and the per-mode counters let dl add the extra bits that larger
        // versions need.
        sz = 0;
        nNumC = 0;
        nAlnC = 0;
        nByteC = 0;
        nKanC = 0;

        for (k = 0; k < modeStr.Count; k++)
        {
            if (modeStr[k] < 0)
            {
                if (modeStr[k] == -2)
                {
                    sz += 10;
                    nNumC++;
                }
                else if (modeStr[k] == -1)
                {
                    sz += 9;
                    nAlnC++;
                }
                else if (modeStr[k] == -3)
                {
                    sz += 8;
                    nByteC++;
                }
                else if (modeStr[k] == -4)
                {
                    sz += 8;
                    nKanC++;
                }
            }
            else
                sz += modeStr[k];
        }

        foundVersion = QRCodeVersion.Auto;

        selI = (int)ErrorCorrectionLevel;

        dl = 0;
        tw = 0;

        // Scans versions upward. dl stays 0 for versions 1 to 9. For versions 10 to 26 it adds 2,
        // 2, 8 and 2 bits per numeric, alphanumeric, byte and kanji segment, and from 27 it adds
        // 4, 4, 8 and 4, matching the widths from GetCharCountBits. The first version whose
        // capacity covers sz + dl is taken.
        for (bl = 1; bl <= 40; bl++)
        {
            if (bl >= 10 && bl <= 26)
                dl = nNumC * 2 + nAlnC * 2 + nByteC * 8 + nKanC * 2;
            else if (bl >= 27)
                dl = nNumC * 4 + nAlnC * 4 + nByteC * 8 + nKanC * 4;

            if (_DataCapacityTable[selI, bl] >= (sz + dl))
            {
                tw = _DataCapacityTable[selI, bl];
                foundVersion = (QRCodeVersion)bl;
                break;
            }
        }

        // No version up to 40 fits, or a fixed version is below the one found: both cases throw
        // DATA_OVERFLOW.
        if (foundVersion == QRCodeVersion.Auto)
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

        if (_CodeVersion != QRCodeVersion.Auto && _CodeVersion < foundVersion)
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

        // When foundVersion is not above _CodeVersion, the requested version is kept, and tw_cw
        // then reports that version's capacity.
        if (foundVersion <= _CodeVersion)
        {
            foundVersion = _CodeVersion;
        }

        _CodeVersion = foundVersion;

        tw = _DataCapacityTable[selI, (int)_CodeVersion];
        tw_cw = tw;

        return _CodeVersion;
    }

    /// <summary>
    /// Auto path. OptimizeSegments chooses the segments and the smallest fitting version, and this
    /// method turns each segment into the same width and value lists as selectVersion. i is the
    /// running position in EncodedSegments and EciAssignments, and counts are written with -mode
    /// widths for MakeBarcodeData to resolve. _CodeVersion is not consulted; the caller compares
    /// the result with it.
    /// </summary>
    private QRCodeVersion selectVersion0(out List<int> modeStr, out List<int> len, out int tw_cw)
    {
        List<int> tmodeStr;
        List<int> len0;

        int i;
        int m;
        int cri;
        int codePointN;
        int l;
        int n;
        int u, r;
        int expectedVersion = -1;
        QRCodeVersion foundVersion;

        List<Segment> segments = OptimizeSegments(EncodedSegments, (int)ErrorCorrectionLevel, out expectedVersion);
        // A version of -1 is passed back as Auto with empty lists, which MakeBarcodeData reports
        // as DATA_OVERFLOW.
        if (expectedVersion == -1)
        {
            modeStr = new List<int>();
            len = new List<int>();
            tw_cw = 0;
            return QRCodeVersion.Auto;
        }

        foundVersion = (QRCodeVersion)expectedVersion;

        tmodeStr = new List<int>();
        len0 = new List<int>();

        m = 0;
        cri = 0;
        i = 0;
        // SelectedMask starts at 0, so an ECI segment at the front does not try to close a count
        // that was never opened.
        SelectedMask = 0;

        foreach (Segment segment in segments)
        {
            // An ECI segment closes any open count, then writes the same field set as
            // selectVersion; it consumes one code point.
            if (segment.GetMode() == SymbolProfile.Huge)
            {
                if (SelectedMask > 0 && m > 0)
                {
                    tmodeStr[cri] = (-SelectedMask);
                    len0[cri] = m;
                    m = 0;
                }
                tmodeStr.Add(4);
                len0.Add(7);
                if (EciAssignments[i] <= 127)
                {
                    tmodeStr.Add(1);
                    len0.Add(0);
                    tmodeStr.Add(7);
                    len0.Add(EciAssignments[i]);
                }
                else if (EciAssignments[i] > 127 && EciAssignments[i] <= 16383)
                {
                    tmodeStr.Add(2);
                    len0.Add(2);
                    tmodeStr.Add(14);
                    len0.Add(EciAssignments[i]);
                }
                else
                {
                    tmodeStr.Add(3);
                    len0.Add(6);
                    tmodeStr.Add(21);
                    len0.Add(EciAssignments[i]);
                }

                i++;
            }
            else if (segment.GetMode() == SymbolProfile.Jumbo)
            {
                // ComputeCharacterModes gives Jumbo only to a -1001 at position 0, so this writes
                // the 4-bit value 5 once and consumes that code point.
                tmodeStr.Add(4);
                len0.Add(5);
                i++;
            }
            else
            {
                // Tiny, Small, Medium and Large map to mode codes 1, 2, 3 and 4, with mode
                // indicators 2, 1, 4 and 8.
                if (segment.GetMode() == SymbolProfile.Tiny)
                {
                    SelectedMask = 1;
                    tmodeStr.Add(4);
                    len0.Add(2);
                }
                else if (segment.GetMode() == SymbolProfile.Small)
                {
                    SelectedMask = 2;
                    tmodeStr.Add(4);
                    len0.Add(1);
                }
                else if (segment.GetMode() == SymbolProfile.Medium)
                {
                    SelectedMask = 3;
                    tmodeStr.Add(4);
                    len0.Add(4);
                }
                else if (segment.GetMode() == SymbolProfile.Large)
                {
                    SelectedMask = 4;
                    tmodeStr.Add(4);
                    len0.Add(8);
                }

                tmodeStr.Add((-SelectedMask));
                len0.Add(-1);

                cri = len0.Count - 1;

                // The segment length decides grouping, and l tracks how many characters remain.
                // Example: seven digits become fields of 10, 10 and 4 bits, and an odd
                // alphanumeric count leaves one final 6-bit field.
                codePointN = segment.GetCharCount();
                for (l = 0; l < codePointN; l++)
                {
                    if (SelectedMask == 2)
                    {
                        //numeric
                        if ((l + 1) < codePointN)
                        {
                            if ((l + 2) < codePointN)
                            {
                                //consume 3 digits
                                tmodeStr.Add(10);
                                len0.Add((EncodedSegments[i] - 48) * 100 + (EncodedSegments[i + 1] - 48) * 10 + (EncodedSegments[i + 2] - 48));
                                m += 3;
                                i += 3;
                                l += 2;
                            }
                            else
                            {
                                //consume 2 digits
                                tmodeStr.Add(7);
                                len0.Add((EncodedSegments[i] - 48) * 10 + (EncodedSegments[i + 1] - 48));
                                m += 2;
                                i += 2;
                                l++;
                            }
                        }
                        else
                        {
                            //consume 1 digit
                            tmodeStr.Add(4);
                            len0.Add((EncodedSegments[i] - 48));
                            m++;
                            i++;
                        }
                    }
                    else if (SelectedMask == 1)
                    {
                        //alphanumeric
                        if ((l + 1) < codePointN)
                        {
                            tmodeStr.Add(11);
                            len0.Add(GetBase36Value(EncodedSegments[i]) * 45 + GetBase36Value(EncodedSegments[i + 1]));
                            m += 2;
                            i += 2;
                            l++;
                        }
                        else
                        {
                            tmodeStr.Add(6);
                            len0.Add(GetBase36Value(EncodedSegments[i]));
                            m++;
                            i++;
                        }
                    }
                    else if (SelectedMask == 3)
                    {
                        //byte
                        tmodeStr.Add(8);
                        len0.Add(EncodedSegments[i] == -1001 ? 29 : EncodedSegments[i]);
                        m++;
                        i++;
                    }
                    else if (SelectedMask == 4)
                    {
                        //kanji
                        n = EncodedSegments[i];
                        if (n >= 0x8140 && n <= 0x9FFC)
                            n -= 0x8140;
                        else
                            n -= 0xC140;

                        u = n & 0xff;
                        r = n >> 8;

                        tmodeStr.Add(13);
                        len0.Add(r * 192 + u);
                        m++;
                        i++;
                    }
                }

                // The count is filled in once the segment ends, and m restarts for the next
                // segment.
                tmodeStr[cri] = -SelectedMask;
                len0[cri] = m;
                m = 0;
            }
        }

        modeStr = tmodeStr;
        len = len0;

        // Capacity in bits of the found version; MakeBarcodeData replaces it when a larger fixed
        // version is requested.
        tw_cw = _DataCapacityTable[(int)ErrorCorrectionLevel, (int)foundVersion];

        return foundVersion;
    }

    /// <summary>
    /// Performs the whole encoding into DataBits, Codewords and SpecialCodes, reading
    /// ErrorCorrectionLevel, EncodingMode, _CodeVersion and _CodeMask. The steps run in a fixed
    /// order: segmentation and version choice, count widths, bit stream and padding, check words
    /// and interleaving, function areas, data placement, then masking and format bits. Data
    /// placement fills only cells still 0, so every function area must be written before it runs.
    /// </summary>
    private void MakeBarcodeData()
    {
        EciValue = (int)_CodeVersion;
        ParseEscapes(GetText());

        // ParseEscapes must leave EncodedSegments set; null is reported the same way as empty
        // text.
        if (EncodedSegments == null)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        string str;

        int t;
        int r;
        int s;
        int i;
        int o;
        int x;
        int w, u, v;

        List<int> modeStr = new List<int>();
        List<int> len = new List<int>();
        int tw_cw = 0;
        int ecLevel = (int)ErrorCorrectionLevel;

        int dataLength, bg;
        int blco, next, offset;
        int[] current;

        // Auto uses the optimizing path and maps any exception from it to DATA_OVERFLOW. A fixed
        // version is accepted only if it is not below the one found, and its larger capacity is
        // then used for padding.
        if (EncodingMode == QRCodeEncoding.Auto)
        {
            QRCodeVersion expectedVersion;
            try
            {
                expectedVersion = selectVersion0(out modeStr, out len, out tw_cw);
            }
            catch (Exception)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            if (expectedVersion == QRCodeVersion.Auto)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

            if (_CodeVersion == QRCodeVersion.Auto)
            {
                _CodeVersion = expectedVersion;
            }
            else
            {
                if (expectedVersion > _CodeVersion)
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

                tw_cw = _DataCapacityTable[ecLevel, (int)_CodeVersion];
            }
        }
        else
        {
            _CodeVersion = selectVersion(out modeStr, out len, out tw_cw);
        }

        GetCache().Add("QRCodeVersion", _CodeVersion);

        int version = (int)_CodeVersion;
        // Now that the version is known, each negative placeholder width becomes the real count
        // width. Example: for version 12, a numeric count (-2) becomes 12 bits and a byte count
        // (-3) becomes 16 bits.
        for (s = 0; s < modeStr.Count; s++)
        {
            if (modeStr[s] < 0)
            {
                if (modeStr[s] == -2)
                {
                    modeStr[s] = GetCharCountBits(version, 2); //numeric
                }
                else if (modeStr[s] == -1)
                {
                    modeStr[s] = GetCharCountBits(version, 1); //alnum
                }
                else if (modeStr[s] == -3)
                {
                    modeStr[s] = GetCharCountBits(version, 3); //byte
                }
                else if (modeStr[s] == -4)
                {
                    modeStr[s] = GetCharCountBits(version, 4); //kanji
                }
            }
        }

        StringBuilder foll = new StringBuilder();

        // Each value is passed with its width to ToBinaryPadded, building the stream as a string
        // of binary digits.
        for (int c = 0; c < modeStr.Count; c++)
        {
            foll.Append(ToBinaryPadded(len[c], modeStr[c]));
        }

        // Adds a terminator of up to four zero bits (fewer when the capacity leaves less room,
        // none when the stream already fills it), then zeros up to a byte boundary. Example: 83
        // bits with capacity 152 gets 0000 (87 bits) and one more zero (88 bits, 11 bytes).
        if (tw_cw > foll.Length)
        {
            if (tw_cw - foll.Length >= 4)
            {
                foll.Append("0000");
            }
            else if (tw_cw - foll.Length < 4)
            {
                foll.Append("0".PadLeft(tw_cw - foll.Length, '0'));
            }
        }

        w = foll.Length % 8;
        if (w > 0)
            foll.Append("0".PadLeft(8 - w, '0'));

        string byteString = foll.ToString();
        for (s = 0; s < byteString.Length; s += 8)
        {
            // Every eight characters become one codeword value appended to SpecialCodes.
            SpecialCodes.Add(Convert.ToInt32(byteString.Substring(s, 8), 2));
        }

        // Remaining data codewords alternate 0xEC and 0x11, starting with 0xEC. Example: 11 bytes
        // with a capacity of 152 bits (19 bytes) get eight pad codewords.
        int yPad = tw_cw / 8;

        if (SpecialCodes.Count < yPad)
        {
            byte rw1, rw2;
            int n;

            rw1 = 0xec;
            rw2 = 0x11;
            n = yPad - SpecialCodes.Count;
            bool flip = true;
            for (v = 0; v < n; v++)
            {
                if (flip)
                {
                    SpecialCodes.Add(rw1);
                }
                else
                {
                    SpecialCodes.Add(rw2);
                }
                flip = !flip;
            }
        }

        #region Error correction

        int totalCodewords = _totalCodewords[version];

        ReedSolomonEncoder rd;
        rd = new ReedSolomonEncoder();
        rd.InitTables(285);

        // lst holds (count, data codewords, check codewords) triples for this version and level;
        // one triple means a single group of equal blocks, and two triples mean a second group.
        int[] lst = _blockStructures[(version - 1) * 4 + ecLevel];
        int groups = lst.Length / 3;

        int[] tests = SpecialCodes.ToArray();

        // mi is the total block count. dataBlock is as wide as the second group's data length when
        // there are two groups, and eccBlock as wide as the first group's check count. Every slot
        // starts at -1, so shorter blocks leave -1 holes that the interleaving skips.
        int mi = groups > 1 ? lst[0] + lst[3] : lst[0];
        int[,] dataBlock = new int[mi, groups > 1 ? lst[4] : lst[1]];
        int[,] eccBlock = new int[mi, lst[2]];

        for (int k = 0; k < mi; k++)
        {
            for (t = 0; t < dataBlock.GetLength(1); t++)
            {
                dataBlock[k, t] = -1;
            }
            for (r = 0; r < eccBlock.GetLength(1); r++)
            {
                eccBlock[k, r] = -1;
            }
        }

        offset = 0;
        next = 0;
        // Blocks are cut from the data codewords in order. Each block gets its check words after
        // BuildGenerator(bg, 0), and they are read back from current after the data part.
        for (w = 0; w < groups; w++)
        {
            blco = lst[w * 3];

            for (t = 0; t < blco; t++)
            {
                dataLength = lst[w * 3 + 1];
                bg = lst[w * 3 + 2];

                current = new int[dataLength + bg];
                Array.Copy(tests, offset, current, 0, dataLength);
                offset += dataLength;
                rd.BuildGenerator(bg, 0);
                rd.ComputeCheckWords(ref current, dataLength);

                for (u = 0; u < dataLength; u++)
                {
                    dataBlock[next, u] = current[u];
                }

                for (u = 0; u < bg; u++)
                {
                    eccBlock[next, u] = current[dataLength + u];
                }

                next++;
            }
        }

        // Interleaving reads column by column across all blocks, skipping -1. Example: blocks of
        // 15, 15, 16 and 16 codewords give index 14 from all four blocks, then index 15 only from
        // the last two; check words follow in the same order.
        Codewords = new int[totalCodewords];
        offset = 0;
        for (v = 0; v < dataBlock.GetLength(1); v++)
        {
            for (w = 0; w < mi; w++)
            {
                if (dataBlock[w, v] > -1)
                {
                    Codewords[offset] = dataBlock[w, v];
                    offset++;
                }
            }
        }

        for (v = 0; v < eccBlock.GetLength(1); v++)
        {
            for (w = 0; w < mi; w++)
            {
                if (eccBlock[w, v] > -1)
                {
                    Codewords[offset] = eccBlock[w, v];
                    offset++;
                }
            }
        }

        #endregion

        #region Function patterns

        // size is the module count per side. DataBits starts all zero, and zero marks a cell still
        // free for data.
        int size = GetMatrixSize(version);
        ColumnCount = RowCount = size;

        DataBits = new int[size * size];

        // Row 6 and column 6 alternate 17 and 16, starting with 17 at index 0; the separator
        // writes below overwrite the cells at index 7 and size - 8 on these lines.
        bool dark = true;
        for (v = 0; v < size; v++)
        {
            DataBits[6 * size + v] = dark ? 17 : 16;
            DataBits[v * size + 6] = dark ? 17 : 16;

            dark = !dark;
        }

        SetLocator(ref DataBits, size, 0, 0);
        SetLocator(ref DataBits, size, 0, size - 7);
        SetLocator(ref DataBits, size, size - 7, 0);

        // Alignment patterns go on every pair of the version's coordinates except the three pairs
        // at the locator corners: (6, 6), (6, size - 7) and (size - 7, 6).
        if (version > 1)
        {
            int x1;
            x1 = _alignmentPatternCounts[version - 1];
            for (o = 0; o < x1; o++)
            {
                for (x = 0; x < x1; x++)
                {
                    int markerPointY, markerPointX;
                    markerPointY = _alignmentPositions[(version - 2) * 7 + o];
                    markerPointX = _alignmentPositions[(version - 2) * 7 + x];

                    if ((markerPointY == 6) && (markerPointX == 6))
                        continue;

                    if ((markerPointY == 6) && (markerPointX == size - 7))
                        continue;

                    if ((markerPointY == size - 7) && (markerPointX == 6))
                        continue;

                    SetAlignmentPattern(ref DataBits, size, markerPointY, markerPointX);
                }
            }
        }

        int l;
        // Separators set value 8 along row and column 7 and their mirrored lines next to the three
        // locators, seven cells each.
        for (l = 0; l < 7; l++)
        {
            DataBits[7 * size + l] = 8;
            DataBits[l * size + 7] = 8;

            DataBits[7 * size + (size - 1 - l)] = 8;
            DataBits[l * size + (size - 8)] = 8;

            DataBits[(size - 8) * size + l] = 8;
            DataBits[(size - 1 - l) * size + 7] = 8;
        }

        // The corner cells (7, 7), (7, size - 8) and (size - 8, 7) are set here because the loop
        // stops at index 6.
        DataBits[7 * size + 7] = 8;
        DataBits[7 * size + (size - 8)] = 8;
        DataBits[(size - 8) * size + 7] = 8;

        // Format areas take value 64 along row 8 and column 8 near the top-left locator, skipping
        // the timing index 6. They also cover the eight cells of row 8 at the right edge and of
        // column 8 at the bottom edge.
        for (l = 0; l < 8; l++)
        {
            if (l != 6)
            {
                DataBits[8 * size + l] = 64;
                DataBits[l * size + 8] = 64;
            }
            DataBits[8 * size + (size - 1 - l)] = 64;
            DataBits[(size - 1 - l) * size + 8] = 64;
        }

        // (8, 8) is not covered by the loop, which stops at index 7; the cell at row size - 8,
        // column 8 is then given 129.
        DataBits[8 * size + 8] = 64;
        DataBits[(size - 1 - 7) * size + 8] = 129;

        // For version 7 and up, str is read from index 17 downward in steps of three. Each triple
        // fills rows size - 11 to size - 9 in column z, and is mirrored into row z of columns size
        // - 11 to size - 9; 33 stands for '1' and 32 for anything else.
        if (version >= 7)
        {
            str = GetVersionInformation(version);
            t = 17;
            for (int z = 0; z < 6; z++)
            {
                DataBits[(size - 11) * size + z] = ToVersionModule(str[t]);
                DataBits[(size - 10) * size + z] = ToVersionModule(str[t - 1]);
                DataBits[(size - 9) * size + z] = ToVersionModule(str[t - 2]);

                DataBits[z * size + (size - 11)] = ToVersionModule(str[t]);
                DataBits[z * size + (size - 10)] = ToVersionModule(str[t - 1]);
                DataBits[z * size + (size - 9)] = ToVersionModule(str[t - 2]);

                t = t - 3;
            }
        }

        #endregion

        str = getBinaryString();

        #region 8-bit Data Codewords
        // Placement walks column pairs from the right edge, moving up through the first pair and
        // down through the next. It fills only cells still 0, the right cell of a pair before the
        // left. Column 6 is skipped by shifting w to 5, so for size 21 the pairs are (20, 19)
        // through (8, 7), then (5, 4), (3, 2), (1, 0).
        int bitIndex = 0;
        bool up = true;
        i = 0;
        int row = size - 1;
        bool sp = true;
        for (w = size - 1; w >= 0; w -= 2)
        {
            if (w == 6)
                w--; //timing column skip

            while (sp)
            {
                if (row >= 0)
                {
                    if (DataBits[w + row * size] == 0)
                    {
                        // Once the bit string is used up, the cell stays 0; bitIndex keeps
                        // counting, so every later free cell stays 0 too.
                        if (bitIndex < str.Length)
                            DataBits[w + row * size] = BinaryCharToBit(str[bitIndex]);

                        bitIndex++;
                        i++;
                    }

                    if (i >= 8)
                    {
                        i = 0;
                    }

                    // (w - 1) >= 0 keeps the left-cell write inside the grid.
                    if (((w - 1) >= 0) && (DataBits[w - 1 + row * size] == 0))
                    {
                        if (bitIndex < str.Length)
                            DataBits[w - 1 + row * size] = BinaryCharToBit(str[bitIndex]);

                        bitIndex++;
                        i++;
                    }

                    if (i >= 8)
                    {
                        i = 0;
                    }
                }

                if (up)
                    row--;
                else
                    row++;

                // Leaving the top turns the walk downward for the next pair, and leaving the
                // bottom turns it upward; row is then reset to the matching edge.
                if (row < 0)
                {
                    up = false;
                    sp = false;
                }

                if (row >= size)
                {
                    up = true;
                    sp = false;
                }
            }

            if (up)
                row = size - 1;
            else
                row = 0;

            if (!sp)
                sp = true;
        }
        #endregion

        #region Masking
        int p1;
        // ApplyMask returns the index 0 to 7 of the mask actually applied; with the level it picks
        // the format string. Example: level index 2 and mask 5 select entry 21.
        p1 = ApplyMask(ref DataBits, size, _CodeMask);

        int mask;
        string signl;

        mask = ecLevel * 8 + p1;
        signl = _signalBits[mask];
        writeFormatString(ref DataBits, size, signl);

        #endregion
    }

    /// <summary>
    /// Builds H, where bit k of a cell's entry is set when mask k's condition holds at (row,
    /// column); only cells with values up to 1 are treated as data. With mask value 0, all eight
    /// bits are filled, each candidate is scored by EvaluateMaskPenalty, and the lowest score wins,
    /// ties going to the lower index. With a fixed mask, only its bit is filled. The chosen bit
    /// then flips data cells in place, 0 to 1 and 1 to 0.
    /// </summary>
    private int ApplyMask(ref int[] qrMap, int n, QRCodeMask dsteeringMask)
    {
        int column;
        int row;
        int[] H;
        H = new int[n * n];
        int[] M;
        int i;
        int cm;

        int[] penalties = new int[8];

        int k;
        int p;
        M = new int[n * n];
        for (column = 0; column < n; column++)
        {
            for (row = 0; row < n; row++)
            {
                if (qrMap[row * n + column] <= 1)
                {
                    if (((row + column) % 2) == 0)
                    {
                        //0
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask0)
                            H[row * n + column]++;
                    }
                    if ((row % 2) == 0)
                    {
                        //1
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask1)
                            H[row * n + column] += 2;
                    }
                    if ((column % 3) == 0)
                    {
                        //2
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask2)
                            H[row * n + column] += 4;
                    }
                    if (((row + column) % 3) == 0)
                    {
                        //3
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask3)
                            H[row * n + column] += 8;
                    }
                    if ((((row / 2) + (column / 3)) % 2) == 0)
                    {
                        //4
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask4)
                            H[row * n + column] += 16;
                    }
                    if (((row * column) % 2 + (row * column) % 3) == 0)
                    {
                        //5
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask5)
                            H[row * n + column] += 32;
                    }
                    if ((((row * column) % 2 + (row * column) % 3) % 2) == 0)
                    {
                        //6
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask6)
                            H[row * n + column] += 64;
                    }
                    if ((((((row + column) % 2) + (row * column) % 3)) % 2) == 0)
                    {
                        //7
                        if (dsteeringMask == 0 || dsteeringMask == QRCodeMask.Mask7)
                            H[row * n + column] += 128;
                    }
                }
            }
        }
        // M = H XOR 255 for cells holding 1 gives, in bit k, the cell's colour after mask k.
        // Function cells have H = 0 and are not 1, so they count as light for every candidate.
        if (dsteeringMask == 0)
        {
            for (column = 0; column < n; column++)
            {
                for (row = 0; row < n; row++)
                {
                    if (qrMap[row * n + column] == 1)
                        cm = 255;
                    else
                        cm = 0;

                    M[row * n + column] = (H[row * n + column] ^ cm);
                }
            }

            for (i = 0; i < 8; i++)
            {
                penalties[i] = EvaluateMaskPenalty(ref M, n, i);
            }

            k = 0;
            p = penalties[0];
            for (i = 1; i < 8; i++)
            {
                if (penalties[i] < p)
                {
                    k = i;
                    p = penalties[i];
                }
            }
        }
        else
        {
            // A fixed mask maps to its enum value minus one, so the value 1 selects index 0.
            k = (int)dsteeringMask - 1;
        }

        // Only bit k of H is tested here; the bits of the other candidates are ignored.
        for (column = 0; column < n; column++)
        {
            for (row = 0; row < n; row++)
            {
                bool etD_0;
                etD_0 = false;
                switch (k)
                {
                    case 0:
                        //Mask 0
                        if ((H[row * n + column] & 0x01) > 0)
                            etD_0 = true;
                        break;
                    case 1:
                        //Mask 1
                        if ((H[row * n + column] & 0x02) > 0)
                            etD_0 = true;
                        break;
                    case 2:
                        //Mask 2
                        if ((H[row * n + column] & 0x04) > 0)
                            etD_0 = true;
                        break;
                    case 3:
                        //Mask 3
                        if ((H[row * n + column] & 0x08) > 0)
                            etD_0 = true;
                        break;
                    case 4:
                        //Mask 4
                        if ((H[row * n + column] & 0x10) > 0)
                            etD_0 = true;
                        break;
                    case 5:
                        //Mask 5
                        if ((H[row * n + column] & 0x20) > 0)
                            etD_0 = true;
                        break;
                    case 6:
                        //Mask 6
                        if ((H[row * n + column] & 0x40) > 0)
                            etD_0 = true;
                        break;
                    case 7:
                        //Mask 7
                        if ((H[row * n + column] & 0x80) > 0)
                            etD_0 = true;
                        break;
                }
                if (etD_0 && qrMap[row * n + column] <= 1)
                {
                    if (qrMap[row * n + column] == 1)
                    {
                        qrMap[row * n + column] = 0;
                    }
                    else
                    {
                        qrMap[row * n + column] = 1;
                    }
                }
            }
        }
        return k;
    }

    /// <summary>
    /// Scores one candidate from the packed map M. Bit maskIndex of each cell becomes S, and then
    /// long runs, locator-like patterns and an uneven dark share add penalty. ApplyMask picks the
    /// lowest score.
    /// </summary>
    private int EvaluateMaskPenalty(ref int[] qrMap, int n, int maskIndex)
    {
        int column;
        int row;
        byte[] S;
        S = new byte[n * n];

        int penalty = 0;
        int bm;
        for (column = 0; column < n; column++)
        {
            for (row = 0; row < n; row++)
            {
                int current_i;
                current_i = row * n + column;
                bool etD_0;
                etD_0 = false;
                switch (maskIndex)
                {
                    case 0:
                        //Mask 0
                        if ((qrMap[current_i] & 0x01) > 0)
                            etD_0 = true;
                        break;
                    case 1:
                        //Mask 1
                        if ((qrMap[current_i] & 0x02) > 0)
                            etD_0 = true;
                        break;
                    case 2:
                        //Mask 2
                        if ((qrMap[current_i] & 0x04) > 0)
                            etD_0 = true;
                        break;
                    case 3:
                        //Mask 3
                        if ((qrMap[current_i] & 0x08) > 0)
                            etD_0 = true;
                        break;
                    case 4:
                        //Mask 4
                        if ((qrMap[current_i] & 0x10) > 0)
                            etD_0 = true;
                        break;
                    case 5:
                        //Mask 5
                        if ((qrMap[current_i] & 0x20) > 0)
                            etD_0 = true;
                        break;
                    case 6:
                        //Mask 6
                        if ((qrMap[current_i] & 0x40) > 0)
                            etD_0 = true;
                        break;
                    case 7:
                        //Mask 7
                        if ((qrMap[current_i] & 0x80) > 0)
                            etD_0 = true;
                        break;
                }

                if (etD_0)
                {
                    S[current_i] = 1;
                }
            }
        }

        int cri;
        // for every column
        int sum = 0;
        // For runs along each column, when a run with a counter above five ends, or the column
        // ends, 3 plus the counter is added. Example: a column whose first seven cells are dark
        // before a change adds 10.
        for (column = 0; column < n; column++)
        {
            cri = S[column];
            sum = 0;
            for (row = 0; row < n; row++)
            {
                if (S[column + row * n] == cri)
                {
                    sum++;
                }
                else
                {
                    if (sum > 5)
                    {
                        penalty += 3 + sum;
                    }
                    sum = 0;
                    cri = S[column + row * n];
                }
            }
            if (sum > 5)
            {
                penalty += 3 + sum;
            }
        }

        // for every row
        for (row = 0; row < n; row++)
        {
            cri = S[row * n];
            sum = 0;
            for (column = 0; column < n; column++)
            {
                if (S[column + row * n] == cri)
                {
                    sum++;
                }
                else
                {
                    if (sum > 5)
                    {
                        penalty += 3 + sum;
                    }
                    sum = 0;
                    cri = S[column + row * n];
                }
            }
            if (sum > 5)
            {
                penalty += 3 + sum;
            }
        }

        // Each window of seven cells is packed into pattern1 with the first cell as 0x40; each
        // match adds 40, and windows are checked from starts 0 through n - 8.
        int pattern1;
        // vertical finder-like patterns
        for (column = 0; column < n; column++)
        {
            for (row = 0; row < (n - 7); row++)
            {
                pattern1 = 0;
                if (S[row * n + column] == 1)
                    pattern1 += 0x40;
                if (S[(row + 1) * n + column] == 1)
                    pattern1 += 0x20;
                if (S[(row + 2) * n + column] == 1)
                    pattern1 += 0x10;
                if (S[(row + 3) * n + column] == 1)
                    pattern1 += 0x08;
                if (S[(row + 4) * n + column] == 1)
                    pattern1 += 0x04;
                if (S[(row + 5) * n + column] == 1)
                    pattern1 += 0x02;
                if (S[(row + 6) * n + column] == 1)
                    pattern1 += 0x01;

                if (pattern1 == (0x5d))
                {
                    //Pattern 1011101
                    penalty += 40;
                }
            }
        }

        // horizontal finder-like patterns
        for (row = 0; row < n; row++)
        {
            for (column = 0; column < (n - 7); column++)
            {
                pattern1 = 0;
                if (S[row * n + column] == 1)
                    pattern1 += 0x40;
                if (S[row * n + column + 1] == 1)
                    pattern1 += 0x20;
                if (S[row * n + column + 2] == 1)
                    pattern1 += 0x10;
                if (S[row * n + column + 3] == 1)
                    pattern1 += 0x08;
                if (S[row * n + column + 4] == 1)
                    pattern1 += 0x04;
                if (S[row * n + column + 5] == 1)
                    pattern1 += 0x02;
                if (S[row * n + column + 6] == 1)
                    pattern1 += 0x01;

                if (pattern1 == (0x5d))
                {
                    //Pattern 1011101
                    penalty += 40;
                }
            }
        }

        int darkCount = 0;

        // calculate percentage of dark cells
        for (column = 0; column < n; column++)
        {
            for (row = 0; row < n; row++)
            {
                if (S[row * n + column] == 1)
                    darkCount++;
            }
        }

        // p1 is the dark share in whole percent, and each full 5 points away from 50 adds 10.
        // Example: 200 dark cells out of 441 give 45 percent, so bm is 1 and the penalty is 10.
        int p1;
        p1 = (100 * darkCount) / (n * n);

        if (p1 <= 50)
        {
            bm = (100 - p1 - 50) / 5;
        }
        else
        {
            bm = (p1 - 50) / 5;
        }

        penalty += 10 * bm; // increase penalty

        return penalty;
    }

    /// <summary>
    /// Writes the 15 format information bits into both format areas of the map.
    /// </summary>
    /// <param name="qrMap">The map to write to.</param>
    /// <param name="n">Number of modules on one side of the symbol.</param>
    /// <param name="bits">Format information as a string of "1" and "0" characters.</param>
    private void writeFormatString(ref int[] qrMap, int n, string bits)
    {
        int j;

        for (j = 0; j < 15; j++)
        {
            // The first copy goes to the cell given by the two tables. The second goes along row 8
            // from the right edge for j 0 to 7, and down column 8 from row n - 7 for j 8 to 14.
            // Example: n 21, j 8 writes row 14, column 8.
            int k = _xFormatString[j] + _yFormatString[j] * n;
            int mod;
            if (j <= 7)
            {
                mod = (n - 1 - j) + 8 * n;
            }
            else
            {
                mod = (n * (n - (15 - j))) + 8;
            }

            // Bit j is taken from the end of the string, so j 0 reads the last character; a '1'
            // writes 65 to both places, and anything else writes 64.
            if (bits.Substring(15 - 1 - j, 1).Equals("1"))
            {
                qrMap[k] = qrMap[mod] = 65;
            }
            else
            {
                qrMap[k] = qrMap[mod] = 64;
            }
        }
    }

    /// <summary>
    /// Converts the codewords into a string of 8-bit binary groups.
    /// </summary>
    /// <returns>String containing "1" and "0" characters.</returns>
    private string getBinaryString()
    {
        StringBuilder binaryString = new StringBuilder();

        // Each codeword becomes eight characters, so the result is 8 times Codewords.Length long
        // and sets how many free cells the placement fills.
        for (int i = Codewords.Length, j = 0; j < i; j++)
        {
            binaryString.Append(ToBinaryPadded(Codewords[j], 8));
        }

        return binaryString.ToString();
    }

    /// <summary>
    /// Converts a version information character into a module value.
    /// </summary>
    /// <param name="x">The data character to convert - either 0 or 1.</param>
    /// <returns>The module value.</returns>
    private int ToVersionModule(char x)
    {
        if (x == '1')
            return 33;

        return 32;
    }

    /// <summary>
    /// Gets the length in bits of the character count indicator.
    /// </summary>
    /// <param name="ver">The QR Code version.</param>
    /// <param name="mode">The mode (1 alphanumeric, 2 numeric, 3 byte, 4 kanji).</param>
    /// <returns>The bit length, or -1 for a version out of range.</returns>
    private int GetCharCountBits(int ver, int mode)
    {
        // Kanji (4) uses the fallback widths 8, 10 and 12; byte (3) is 8 bits only for versions 1
        // to 9 and 16 bits from 10 on.
        if (ver >= 1 && ver <= 9)
        {
            if (mode == 2)
                return 10;
            if (mode == 1)
                return 9;
            return 8;
        }

        if (ver >= 10 && ver <= 26)
        {
            if (mode == 2)
                return 12;
            if (mode == 1)
                return 11;
            if (mode == 3)
                return 16;
            return 10;
        }

        if (ver >= 27 && ver <= 40)
        {
            if (mode == 2)
                return 14;
            if (mode == 1)
                return 13;
            if (mode == 3)
                return 16;
            return 12;
        }

        return -1;
    }

    /// <summary>
    /// Detects the suitable encoding mode for the character at the given index, based on the currently selected mode.
    /// </summary>
    /// <param name="index">The data index of the current character being inspected.</param>
    /// <returns>The detected mode (1 alphanumeric, 2 numeric, 3 byte, 4 kanji).</returns>
    private int DetectTextEncodingMode(int index)
    {
        // The answer depends on SelectedMask, the mode in effect. From byte, switching to
        // alphanumeric or numeric needs a run of 11 or 6 characters; from alphanumeric, numeric
        // needs 13 digits; from kanji, -1 or any other value, the character alone decides. IsKanji
        // is tested first except when SelectedMask is -1, where IsControlOrSymbol comes first.
        int current_code = EncodedSegments[index];

        if (SelectedMask == -1)
        {
            if (IsControlOrSymbol(current_code))
                return 3;
            if (IsKanji(current_code))
                return 4;
            if (IsAlphaNumericSymbol(current_code))
                return 1;
            return 2;
        }

        if (SelectedMask == 3)
        {
            if (IsKanji(current_code))
                return 4;
            if (isSequentialAlnum(index))
                return 1;
            if (isSequentialNumeric(index))
                return 2;
            return 3;
        }

        if (SelectedMask == 1)
        {
            if (IsKanji(current_code))
                return 4;
            if (IsControlOrSymbol(current_code))
                return 3;
            if (isSequentialNumericInAlnum(index))
                return 2;
            return 1;
        }

        if (SelectedMask == 4)
        {
            if (IsKanji(current_code))
                return 4;
            if (IsControlOrSymbol(current_code))
                return 3;
            // -1001 counts as alphanumeric here and in the final branch, but not when SelectedMask
            // is -1.
            if (IsAlphaNumericSymbol(current_code) || current_code == -1001)
                return 1;
            if (IsDecimalDigit(current_code))
                return 2;
            return 3;
        }

        if (IsKanji(current_code))
            return 4;
        if (IsControlOrSymbol(current_code))
            return 3;
        if (IsAlphaNumericSymbol(current_code) || current_code == -1001)
            return 1;
        return 2;
    }

    /// <summary>
    /// Checks if the next 11 elements are alphanumeric.
    /// </summary>
    /// <param name="start">The first element to check.</param>
    /// <returns>True, if the next 11 elements are alphanumeric, false otherwise.</returns>
    private bool isSequentialAlnum(int start)
    {
        // Counts matching code points from start and stops at 11, so a run of exactly 11 is
        // enough; reaching the end of the data first gives false.
        int b = 0;

        for (int length = EncodedSegments.Length, k = start; k < length; k++)
        {
            if (b >= 11 || !IsAlphaNumericSymbol(EncodedSegments[k]))
                break;
            b++;
        }
        return b >= 11;
    }

    /// <summary>
    /// Checks if the next 6 elements are numeric.
    /// </summary>
    private bool isSequentialNumeric(int start)
    {
        return hasNumericRun(start, 6);
    }

    /// <summary>
    /// Checks if the next 13 elements are numeric.
    /// </summary>
    private bool isSequentialNumericInAlnum(int start)
    {
        return hasNumericRun(start, 13);
    }

    /// <summary>
    /// Counts consecutive digits from start, stopping once count is reached; it returns true only
    /// if count digits come before a non-digit or the end. Example: count 6 on "12345A" stops at 5
    /// and returns false.
    /// </summary>
    private bool hasNumericRun(int start, int count)
    {
        int b = 0;

        for (int length = EncodedSegments.Length, k = start; k < length; k++)
        {
            if (b >= count || !IsDecimalDigit(EncodedSegments[k]))
                break;
            b++;
        }

        return b >= count;
    }

    /// <summary>
    /// Returns a count that GetDataCodewordCount divides by 8: n * n minus fixed amounts, minus
    /// alignment terms from k = v / 7 + 2, and minus 36 more from version 7. Example: v 1 gives 441
    /// - 192 - 31 - 10 = 208, so 26 codewords; v 2 gives 625 - 192 - 31 - 18 - 25 = 359, so 44.
    /// </summary>
    private int total_EC_codewords(int v)
    {
        if (v < 1 || v > 40)
        {
            throw new ArgumentOutOfRangeException("Version number out of range");
        }

        int n = v * 4 + 17;
        int max = n * n;

        max -= 192;

        max -= 31;

        max -= (n - 16) * 2;

        if (v < 2)
        {
            return max;
        }

        int k = v / 7 + 2;
        max -= (k - 1) * (k - 1) * 25;
        max -= (k - 2) * 2 * 20;

        if (v >= 7)
        {
            max -= 36;
        }

        return max;
    }

    /// <summary>
    /// Versions outside 1 to 40 throw through total_EC_codewords before the tables are read.
    /// </summary>
    private int GetDataCodewordCount(int version, int ecLevel)
    {
        int total = total_EC_codewords(version) / 8;

        return total - _ecCodewordsPerBlock[ecLevel, version] * _ecBlockCount[ecLevel, version];
    }

    /// <summary>
    /// Gives 8, 16 or 24 bits, the same totals as the prefix and number widths that selectVersion
    /// writes after the 4-bit header (1 + 7, 2 + 14, 3 + 21).
    /// </summary>
    private int GetEciBitLength(int eci)
    {
        if (eci <= 127)
            return 8;

        if (eci <= 16383)
            return 16;

        return 24;
    }

    /// <summary>
    /// Splits the data into the segments with the shortest encoding and finds the smallest version that holds them.
    /// </summary>
    internal List<Segment> OptimizeSegments(int[] data, int ecLevel, out int version)
    {
        version = -1;

        int minVersion = 1;
        int maxVersion = 40;
        int bitLength;
        string message;
        List<Segment> segments = null;

        // Modes are recomputed only at versions 1, 10 and 27, where GetCharCountBits changes
        // widths, and reused for the versions between. Capacity is data codewords times 8, and a
        // bit length of -1 never fits. The first fitting version is returned; past 40 it throws,
        // and the Auto path in MakeBarcodeData reports that as DATA_OVERFLOW.
        int v = minVersion;
        while (true)
        {
            SymbolProfile[] charModes;
            if (v == minVersion || v == 10 || v == 27)
            {
                charModes = ComputeCharacterModes(data, v);
                segments = SplitIntoSegments(data, charModes);
            }

            int capacity = GetDataCodewordCount(v, ecLevel) * 8;
            bitLength = Segment.CalculateBitLength(segments, v);
            if (bitLength != -1 && bitLength <= capacity)
            {
                version = v;
                return segments;
            }

            if (v >= maxVersion)
            {
                message = "Segment too long";
                if (bitLength != -1)
                {
                    message = "Data length = " + bitLength.ToString() + "bits, Max capacity = " + capacity.ToString() + " bits";
                }
                throw new Exception(message);
            }

            v++;
        }
    }

    /// <summary>
    /// Dynamic programming over the code points, with costs in sixths of a bit so that alphanumeric
    /// (5.5 bits) and numeric (10/3 bits) stay whole numbers. prevCosts[j] is the cheapest cost of
    /// coding everything so far and ending in state j. charModes[i, j] records which mode character
    /// i uses on that path. The final walk back from the cheapest end state yields one mode per
    /// code point.
    /// </summary>
    private SymbolProfile[] ComputeCharacterModes(int[] data, int version)
    {
        SymbolProfile[] modeTypes = new SymbolProfile[]
        {
            SymbolProfile.Medium,
            SymbolProfile.Tiny,
            SymbolProfile.Small,
            SymbolProfile.Large,
            SymbolProfile.Huge,
            SymbolProfile.Jumbo
        };
        int numModes = modeTypes.Length;
        int i, j, k;

        int[] headCosts = new int[numModes];
        for (i = 0; i < numModes; i++)
        {
            // A segment start costs a 4-bit mode indicator plus this version's count width, in
            // sixths; every state starts having paid its own header.
            headCosts[i] = (4 + modeTypes[i].GetWidth(version)) * 6;
        }

        SymbolProfile[,] charModes = new SymbolProfile[data.Length, numModes];
        int[] prevCosts = (int[])headCosts.Clone();

        for (i = 0; i < data.Length; i++)
        {
            int c = data[i];
            int[] curCosts = new int[numModes];

            if (c != -1001 && c != -1002 && !IsKanji(c))
            {
                // Every character except the two markers and kanji may be coded as byte, at 8
                // bits (48 sixths) each.
                curCosts[0] = prevCosts[0] + 48;
                charModes[i, 0] = modeTypes[0];
            }
            // A -1001 past index 0 may join an alphanumeric run; at index 0 it only gets the Jumbo
            // state, with no added cost.
            if (IsCode39Char(c) || c == -1001 && i > 0)
            {
                curCosts[1] = prevCosts[1] + 33;
                charModes[i, 1] = modeTypes[1];
            }
            if (IsDecimalDigit(c))
            {
                // At 20 sixths per digit, three digits cost 60, which is the 10 bits a group of
                // three takes; two alphanumeric characters at 33 each make 66, or 11 bits.
                curCosts[2] = prevCosts[2] + 20;
                charModes[i, 2] = modeTypes[2];
            }
            if (IsKanji(c))
            {
                curCosts[3] = prevCosts[3] + 78;
                charModes[i, 3] = modeTypes[3];
            }
            if (c == -1002)
            {
                curCosts[4] = prevCosts[4] + GetEciBitLength(EciAssignments[i]) * 6;
                charModes[i, 4] = modeTypes[4];
            }
            if (c == -1001 && i == 0)
            {
                curCosts[5] = prevCosts[5];
                charModes[i, 5] = modeTypes[5];
            }

            // State j may be reached from any state k that is valid at this character, by rounding
            // k's cost up to whole bits and adding j's header. Example: 100 sixths round to 102,
            // which is 17 bits. A zero cost with a null entry means unreachable, so the null check
            // decides, not the cost.
            for (j = 0; j < numModes; j++)
            {
                for (k = 0; k < numModes; k++)
                {
                    int newCost = (curCosts[k] + 5) / 6 * 6 + headCosts[j];
                    if (charModes[i, k] != null)
                    {
                        if (charModes[i, j] == null || newCost < curCosts[j])
                        {
                            curCosts[j] = newCost;
                            charModes[i, j] = modeTypes[k];
                        }
                    }
                }
            }

            prevCosts = curCosts;
        }

        SymbolProfile curMode = null;
        int minCost = 0;
        // Ties go to the earlier entry in modeTypes, so Medium wins a tie.
        for (i = 0; i < numModes; i++)
        {
            if (curMode == null || prevCosts[i] < minCost)
            {
                minCost = prevCosts[i];
                curMode = modeTypes[i];
            }
        }

        // follow the chain backwards from the end of the data
        SymbolProfile[] result = new SymbolProfile[data.Length];
        // At each position, the entry for the current end state gives this character's mode, which
        // is also the state to look up at the previous position.
        for (i = result.Length - 1; i >= 0; i--)
        {
            for (j = 0; j < numModes; j++)
            {
                if (modeTypes[j] == curMode)
                {
                    curMode = charModes[i, j];
                    result[i] = curMode;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Cuts charModes into runs of equal mode and makes one Segment per run, carrying the run
    /// length. An ECI run takes its value from EciAssignments at the run's first index, and a Jumbo
    /// run becomes an empty segment. Empty data throws.
    /// </summary>
    private List<Segment> SplitIntoSegments(int[] data, SymbolProfile[] charModes)
    {
        if (data.Length == 0)
            throw new ArgumentOutOfRangeException("codePoints", "Code points cannot be empty");

        List<Segment> result = new List<Segment>();
        SymbolProfile curMode = charModes[0];
        int start = 0;

        for (int i = 1; ; i++)
        {
            if (i >= data.Length || charModes[i] != curMode)
            {
                if (curMode == SymbolProfile.Medium)
                    result.Add(Segment.CreateByteSegment(i - start, false));
                else if (curMode == SymbolProfile.Small)
                    result.Add(Segment.CreateNumericSegment(i - start, false));
                else if (curMode == SymbolProfile.Tiny)
                    result.Add(Segment.CreateAlphanumericSegment(i - start, false));
                else if (curMode == SymbolProfile.Large)
                    result.Add(Segment.CreateKanjiSegment(i - start, false));
                else if (curMode == SymbolProfile.Huge)
                    result.Add(Segment.CreateHeaderSegment(EciAssignments[start], false));
                else if (curMode == SymbolProfile.Jumbo)
                    result.Add(Segment.CreateEmptySegment(false));

                if (i >= data.Length)
                    return result;

                curMode = charModes[i];
                start = i;
            }
        }
    }
}
