/*
 * Encodes text into a rectangular Micro QR style module grid and turns that grid into rectangles
 * for drawing. ResetElements checks the text and calls DrawModules, which first runs encodeInfo:
 * the text is parsed and split into mode segments, either by a cost search over versions (Auto
 * mode) or by a greedy scan, and a version is chosen from the data bit capacity tables. encodeInfo
 * then builds the bit stream, pads it, splits it into Reed–Solomon blocks, interleaves them and
 * fills ErrorCodewordCounts with one code per cell for function patterns, masked data and format
 * bits. DrawModules then walks that grid row by row and adds a rectangle for each cell
 * IsSupportedMode accepts. The segment builders share EmbeddedIndex as the currently open mode and
 * fill two parallel lists that pair bit widths with values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WPF;

/// <summary>
/// Layout tables live in fields, while the resulting grid goes into the inherited
/// ErrorCodewordCounts, with Version as its column count and SymbolSize as its row count.
/// </summary>
internal class RectMicroQrCodeEncoder : BarcodeDataParser
{
    // Height of the drawn symbol
    private double drawnHeight;

    // Symbol height (rows) per version
    private int[] symbolHeights;

    // Symbol width (columns) per version
    private int[] symbolWidths;

    // Total number of codewords per version
    private static readonly int[] totalCodewords;

    // Data bit capacity per error correction level and version
    private static readonly int[,] dataBitCapacities;

    // Block structure per version and error correction level
    private static readonly int[][] blockStructures;

    // Format information bits placed beside the finder pattern
    private int[] versionInfoA;

    // Format information bits placed beside the alignment pattern
    private int[] versionInfoB;

    // Character count indicator lengths per version
    private int[] numericCountBits;
    private int[] alphanumericCountBits;
    private int[] byteCountBits;
    private int[] kanjiCountBits;

    // Alignment pattern columns
    private int[] alignmentColumns;

    /// <summary>
    /// Holds the requested version until encodeInfo runs and the version actually used afterwards;
    /// Auto lets encodeInfo pick the smallest version that fits.
    /// </summary>
    private RectMicroQRCodeVersion currentVersion = RectMicroQRCodeVersion.Auto;

    /// <summary>
    /// Error block count and block size tables read by getECCCTableMicroQR, indexed by table row
    /// (row 0 when the level passed there is 1) and by version number.
    /// </summary>
    private readonly byte[,] errorBlockCounts;
    private readonly byte[,] errorBlockSizes;

    // Bit capacity per version
    private int[] symbolBitCapacities;

    /// <summary>
    /// After encoding this returns the version encodeInfo settled on, not necessarily the value
    /// given to SetVersion.
    /// </summary>
    public RectMicroQRCodeVersion GetVersion()
    {
        return this.currentVersion;
    }

    /// <summary>
    /// encodeInfo reads this as the requested version; a version whose capacity is below what the
    /// data needs makes encoding throw BarcodeException(15000).
    /// </summary>
    public void SetVersion(RectMicroQRCodeVersion value)
    {
        this.currentVersion = value;
    }

    /// <summary>
    /// Core method that perform barcode encoding
    /// </summary>
    internal override void ResetElements()
    {
        // Null or empty text fails before base.ResetElements runs, so no reset or drawing happens
        // for it.
        if (this.GetText() == null || this.GetText().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        base.ResetElements();
        // DrawModules both encodes and draws, and it only runs after the base reset has completed.
        DrawModules();
    }

    /// <summary>
    /// The concrete encoder implemented in this class
    /// </summary>
    protected virtual void DrawModules()
    {
        // Must run first: it sets Version, SymbolSize and ErrorCodewordCounts, which every loop
        // below reads.
        encodeInfo();

        // drawnHeight grows by Ratio per row, so after either loop it equals SymbolSize * Ratio.
        this.drawnHeight = 0;
        int i, j;
        double offsetLeft = 0.0, offsetTop = this.drawnHeight;
        int currentByte = 0;
        // With no gap each accepted cell becomes one Ratio-sized square at (Ratio * column, Ratio
        // * row); e.g. with Ratio 2 the cell in row 3, column 5 starts at (10, 6).
        if (this.GetBarGap() == 0)
        {
            for (i = 0; i < this.SymbolSize; i++)
            {
                for (j = 0; j < this.Version; j++)
                {
                    // The grid is row-major: cell (row i, column j) is at i * Version + j.
                    currentByte = this.ErrorCodewordCounts[(i * this.Version) + j];
                    if (IsSupportedMode(currentByte))
                    {
                        AddRect(offsetLeft + (this.Ratio * j), offsetTop + (this.Ratio * i), this.Ratio);
                    }
                }
                this.drawnHeight += this.Ratio;
            }
            return;
        }

        // With gap g, every rectangle's bottom edge is at Ratio * (i + 1) + g. Its top is Ratio *
        // i when the cell above is not drawn and Ratio * i + g otherwise; its right edge is Ratio
        // * (j + 1) + g when the cell to the right is not drawn and Ratio * (j + 1) otherwise. The
        // branches below select these cases.
        offsetTop = offsetTop + this.GetBarGap();
        int rightByteValue = 0, topByteValue = 0, topRightSquare = 0;
        for (i = 0; i < this.SymbolSize; i++)
        {
            for (j = 0; j < this.Version; j++)
            {
                currentByte = this.ErrorCodewordCounts[(i * this.Version) + j];
                if (IsSupportedMode(currentByte))
                {
                    // Neighbours outside the grid (above row 0, right of the last column) are read
                    // as code 0, the same value as an unset cell.
                    if (i > 0)
                    {
                        topByteValue = this.ErrorCodewordCounts[((i - 1) * this.Version) + j];
                    }
                    else
                    {
                        topByteValue = 0;
                    }

                    if (j < this.Version - 1)
                    {
                        rightByteValue = this.ErrorCodewordCounts[(i * this.Version) + j + 1];
                    }
                    else
                    {
                        rightByteValue = 0;
                    }

                    if (i > 0 && j < this.Version - 1)
                    {
                        topRightSquare = this.ErrorCodewordCounts[((i - 1) * this.Version) + j + 1];
                    }
                    else
                    {
                        topRightSquare = 0;
                    }

                    // Neither neighbour drawn: top at Ratio * i, widened and lengthened by the
                    // gap.
                    if (!IsSupportedMode(topByteValue) && !IsSupportedMode(rightByteValue))
                    {
                        this.elements.GetItems().Add(new Rect2(offsetLeft + (this.Ratio * j), offsetTop + (this.Ratio * i) - this.GetBarGap(), this.Ratio + this.GetBarGap(), this.Ratio + this.GetBarGap()));
                    }
                    else if (!IsSupportedMode(topByteValue) && IsSupportedMode(rightByteValue))
                    {
                        // Only the right neighbour drawn: top at Ratio * i, lengthened by the gap,
                        // plain Ratio width.
                        this.elements.GetItems().Add(new Rect2(offsetLeft + (this.Ratio * j), offsetTop + (this.Ratio * i) - this.GetBarGap(), this.Ratio, this.Ratio + this.GetBarGap()));
                    }
                    else if (IsSupportedMode(topByteValue) && !IsSupportedMode(rightByteValue))
                    {
                        // Only the cell above drawn: top at Ratio * i + g, height Ratio, widened
                        // by the gap.
                        this.elements.GetItems().Add(new Rect2(offsetLeft + (this.Ratio * j), offsetTop + (this.Ratio * i), this.Ratio + this.GetBarGap(), this.Ratio));
                    }
                    else if (!IsSupportedMode(topRightSquare))
                    {
                        //Square and Small Rectangle 
                        this.elements.GetItems().Add(new Rect2(offsetLeft + (this.Ratio * j), offsetTop + (this.Ratio * i), this.Ratio + this.GetBarGap(), this.Ratio));
                        this.elements.GetItems().Add(new Rect2(offsetLeft + (this.Ratio * j) + this.Ratio + this.GetBarGap(), offsetTop + (this.Ratio * i) - this.GetBarGap(), Math.Abs(this.GetBarGap()), this.Ratio + this.GetBarGap()));
                    }
                    else
                    {
                        //Draw a traditional square.
                        this.elements.GetItems().Add(new Rect2(offsetLeft + (this.Ratio * j), offsetTop + (this.Ratio * i), this.Ratio, this.Ratio));
                    }
                }
            }
            this.drawnHeight += this.Ratio;
        }
    }

    /// <summary>
    /// Greedy segmentation used when a fixed encoding mode is set. It walks ParsedCodes in the
    /// current mode, appending width/value pairs, and whenever the mode changes it writes the
    /// character count into the segment's placeholder. It returns the version with the smallest
    /// data bit capacity that holds the summed bits, and outputs that capacity; it returns Auto
    /// when no version fits.
    /// </summary>
    private RectMicroQRCodeVersion GetOptimalMicroQRCodeVersion(out List<int> mode, out List<int> modeValue, out int optiCodeCapacity)
    {
        List<int> modeLocal = new List<int>();
        List<int> modeValueLocal = new List<int>();
        int j = 0;
        int offset = 0;
        int modeValueIndex = 0;
        // ParsedCodes holds one code per character; -1002 marks an ECI whose number is in
        // EmbeddedNumbers at the same index, and -1001 marks FNC1.
        int textLength = ParsedCodes.Length;
        int positionData = 0;
        int charHi = 0, charLo = 0;
        int minSized;
        int level;
        RectMicroQRCodeVersion actualMinSized;
        bool encodingNeedToChange;

        //Validate ECI instruction
        if (ParsedCodes[j] == -1002)
        {
            // ECI header: a 3-bit field with value 7, then a designator whose size depends on the
            // number. Up to 127 it is a 1-bit 0 plus 7 bits; up to 16383 it is prefix 2 in 2 bits
            // plus 14 bits; otherwise it is prefix 6 in 3 bits plus 21 bits. For example, 26 takes
            // 8 bits in all and 1000 takes 16.
            modeLocal.Add(3); modeValueLocal.Add(7);
            if (EmbeddedNumbers[j] <= 127)
            {
                modeLocal.Add(1); modeValueLocal.Add(0);
                modeLocal.Add(7); modeValueLocal.Add(EmbeddedNumbers[j]);
            }
            else if (EmbeddedNumbers[j] > 127 && EmbeddedNumbers[j] <= 16383)
            {
                modeLocal.Add(2); modeValueLocal.Add(2);
                modeLocal.Add(14); modeValueLocal.Add(EmbeddedNumbers[j]);
            }
            else
            {
                modeLocal.Add(3); modeValueLocal.Add(6);
                modeLocal.Add(21); modeValueLocal.Add(EmbeddedNumbers[j]);
            }
            j++;
        }
        //Validate FNC1
        if (ParsedCodes[j] == -1001)
        {
            // FNC1, after an optional leading ECI, adds a 3-bit field with value 5 and consumes
            // one position.
            modeLocal.Add(3); modeValueLocal.Add(5);
            j++;
        }

        #region Data Analysis

        // In Auto mode AnalyzeText picks the first segment's mode; its choice also depends on the
        // EmbeddedIndex value it finds on entry.
        if (this.EncodingMode == QRCodeEncoding.Auto)
        {
            EmbeddedIndex = AnalyzeText(j); //all data from current position
        }
        else
        {
            //using user's mode...              
            encodingNeedToChange = false;
            // A forced mode is kept unless the first character cannot be written in it. In that
            // case AnalyzeText picks a mode, and EncodingMode itself is overwritten with that
            // mode.
            if (this.EncodingMode == QRCodeEncoding.Numeric)
            {
                if (!IsDecimalDigit(ParsedCodes[j]))
                {
                    EmbeddedIndex = AnalyzeText(j);
                    encodingNeedToChange = true;
                }
            }
            else if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
            {
                if (!IsCode39Char(ParsedCodes[j]))
                {
                    EmbeddedIndex = AnalyzeText(j);
                    encodingNeedToChange = true;
                }
            }
            else if (this.EncodingMode == QRCodeEncoding.Byte)
            {
                if (IsShiftJisChar(ParsedCodes[j]))
                {
                    EmbeddedIndex = AnalyzeText(j);
                    encodingNeedToChange = true;
                }
            }
            else if (this.EncodingMode == QRCodeEncoding.Kanji)
            {
                if (!IsShiftJisChar(ParsedCodes[j]))
                {
                    EmbeddedIndex = AnalyzeText(j);
                    encodingNeedToChange = true;
                }
            }

            if (encodingNeedToChange)
            {
                if (EmbeddedIndex == 1)
                {
                    this.EncodingMode = QRCodeEncoding.AlphaNumeric;
                }
                else if (EmbeddedIndex == 3)
                {
                    this.EncodingMode = QRCodeEncoding.Byte;
                }
                else if (EmbeddedIndex == 4)
                {
                    this.EncodingMode = QRCodeEncoding.Kanji;
                }
                else if (EmbeddedIndex == 2)
                {
                    this.EncodingMode = QRCodeEncoding.Numeric;
                }
            }
        }

        // Opens the first segment with a 3-bit mode field (2 alphanumeric, 3 byte, 4 kanji, 1
        // numeric). The tests run in that order, and each checks EncodingMode before
        // EmbeddedIndex.
        if (this.EncodingMode == QRCodeEncoding.AlphaNumeric || EmbeddedIndex == 1)
        {
            EmbeddedIndex = 1;
            modeLocal.Add(3); modeValueLocal.Add(2);
        }
        else if (this.EncodingMode == QRCodeEncoding.Byte || EmbeddedIndex == 3)
        {
            EmbeddedIndex = 3;
            modeLocal.Add(3); modeValueLocal.Add(3);
        }
        else if (this.EncodingMode == QRCodeEncoding.Kanji || EmbeddedIndex == 4)
        {
            EmbeddedIndex = 4;
            modeLocal.Add(3); modeValueLocal.Add(4);
        }
        else if (this.EncodingMode == QRCodeEncoding.Numeric || EmbeddedIndex == 2)
        {
            EmbeddedIndex = 2;
            modeLocal.Add(3); modeValueLocal.Add(1);
        }

        // Count placeholder: width -EmbeddedIndex and value -1 stand for the character count
        // indicator, whose width depends on a version not yet known. modeValueIndex remembers
        // where the count goes.
        modeLocal.Add(-EmbeddedIndex); modeValueLocal.Add(-1);
        modeValueIndex = modeValueLocal.Count - 1;


        // A single pass can run several of the mode blocks below, because a block that changes
        // EmbeddedIndex lets a later block handle the same position.
        while (j < textLength)
        {
            // An ECI in the middle of the text closes the open segment with its count, writes the
            // ECI header and opens a new segment in the mode AnalyzeText picks for the next
            // character.
            if (ParsedCodes[j] == -1002) //Validate ECI instruction
            {
                modeLocal[modeValueIndex] = -EmbeddedIndex;
                modeValueLocal[modeValueIndex] = offset; //Number of characters encoded using the current mode
                offset = 0;
                modeLocal.Add(3); modeValueLocal.Add(7);
                if (EmbeddedNumbers[j] <= 127)
                {
                    modeLocal.Add(1); modeValueLocal.Add(0);
                    modeLocal.Add(7); modeValueLocal.Add(EmbeddedNumbers[j]);
                }
                else if (EmbeddedNumbers[j] > 127 && EmbeddedNumbers[j] <= 16383)
                {
                    modeLocal.Add(2); modeValueLocal.Add(2);
                    modeLocal.Add(14); modeValueLocal.Add(EmbeddedNumbers[j]);
                }
                else
                {
                    modeLocal.Add(3); modeValueLocal.Add(6);
                    modeLocal.Add(21); modeValueLocal.Add(EmbeddedNumbers[j]);
                }
                j++;
                EmbeddedIndex = AnalyzeText(j); //all data from current position

                if (EmbeddedIndex == 1)
                {
                    modeLocal.Add(3); modeValueLocal.Add(2);
                }
                else if (EmbeddedIndex == 3)
                {
                    modeLocal.Add(3); modeValueLocal.Add(3);
                }
                else if (EmbeddedIndex == 4)
                {
                    modeLocal.Add(3); modeValueLocal.Add(4);
                }
                else if (EmbeddedIndex == 2)
                {
                    modeLocal.Add(3); modeValueLocal.Add(1);
                }

                modeLocal.Add(-EmbeddedIndex); modeValueLocal.Add(-1);
                modeValueIndex = modeValueLocal.Count - 1;
            }

            // Numeric encodation
            if (EmbeddedIndex == 2)
            {
                // Digits are taken greedily as a group of three (10 bits), a trailing pair (7
                // bits) or a single digit (4 bits). For example, 12345 gives 123 in 10 bits, then
                // 45 in 7 bits, and offset becomes 5.
                if (IsDecimalDigit(ParsedCodes[j]))
                {
                    if ((j + 1 < textLength) && IsDecimalDigit(ParsedCodes[j + 1]))
                    {
                        if ((j + 2 < textLength) && IsDecimalDigit(ParsedCodes[j + 2]))
                        {
                            // Subtracting 48 turns the character code of '0' to '9' into its digit
                            // value.
                            modeLocal.Add(10); modeValueLocal.Add(((ParsedCodes[j] - 48) * 100) + ((ParsedCodes[j + 1] - 48) * 10) + (ParsedCodes[j + 2] - 48));
                            offset += 3;
                            j += 3; //Increase j
                        }
                        else
                        {
                            modeLocal.Add(7); modeValueLocal.Add(((ParsedCodes[j] - 48) * 10) + (ParsedCodes[j + 1] - 48));
                            offset += 2;
                            j += 2; //Increase j
                        }
                    }
                    else
                    {
                        modeLocal.Add(4); modeValueLocal.Add(ParsedCodes[j] - 48);
                        offset++;
                        j++; //Increase j
                    }
                }
                else // it is not a number
                {
                    // A non-digit ends the numeric segment. Its placeholder keeps width -2 and
                    // receives the digit count, then a header for the next mode is added.
                    modeLocal[modeValueIndex] = -2;
                    modeValueLocal[modeValueIndex] = offset; //Number of characters encoded using the current mode
                    offset = 0;

                    EmbeddedIndex = AnalyzeText(j); //all data from current position

                    if (EmbeddedIndex == 1)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(2);
                    }
                    else if (EmbeddedIndex == 3)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(3);
                    }
                    else if (EmbeddedIndex == 4)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(4);
                    }
                    else if (EmbeddedIndex == 2)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(1);
                    }

                    modeLocal.Add(-EmbeddedIndex); modeValueLocal.Add(-1);
                    modeValueIndex = modeValueLocal.Count - 1;
                }

            }
            // AlphaNumeric encodation
            if (EmbeddedIndex == 1)
            {
                // With a forced alphanumeric mode, the mode is re-evaluated only on a character
                // outside the set. Otherwise AnalyzeText runs on every character, and its run of
                // 13 digits can end the segment early.
                if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsCode39Char(ParsedCodes[j]))
                    {
                        EmbeddedIndex = AnalyzeText(j); //all data from current position
                    }
                }
                else
                {
                    EmbeddedIndex = AnalyzeText(j); //all data from current position
                }

                if (EmbeddedIndex == 1)
                {
                    // A pair is packed into 11 bits as first index * 45 + second index, and a lone
                    // character into 6 bits; e.g. indices 10 and 20 give 470.
                    if ((j + 1 < textLength) && (IsCode39Char(ParsedCodes[j + 1])))
                    {
                        modeLocal.Add(11); modeValueLocal.Add((GetCode39Index(ParsedCodes[j]) * 45) + GetCode39Index(ParsedCodes[j + 1]));
                        offset += 2;
                        j += 2; //Increase j
                    }
                    else
                    {
                        modeLocal.Add(6); modeValueLocal.Add(GetCode39Index(ParsedCodes[j]));
                        offset++;
                        j++; //Increase j
                    }
                }
                else //got out of alphanumeric encodation
                {
                    // Leaving alphanumeric mode stores the character count and opens a segment in
                    // the newly chosen mode.
                    modeLocal[modeValueIndex] = -1;
                    modeValueLocal[modeValueIndex] = offset; //Number of characters encoded using the current mode
                    offset = 0;

                    EmbeddedIndex = AnalyzeText(j); //all data from current position

                    if (EmbeddedIndex == 1)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(2);
                    }
                    else if (EmbeddedIndex == 3)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(3);
                    }
                    else if (EmbeddedIndex == 4)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(4);
                    }
                    else if (EmbeddedIndex == 2)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(1);
                    }

                    modeLocal.Add(-EmbeddedIndex); modeValueLocal.Add(-1);
                    modeValueIndex = modeValueLocal.Count - 1;
                }
            }


            // Byte Encoding
            if (EmbeddedIndex == 3)
            {
                // With a forced byte mode only a Shift JIS character triggers re-evaluation.
                // Otherwise AnalyzeText can switch to alphanumeric after 11 symbols in a row, or
                // to numeric after 6 digits in a row.
                if (this.EncodingMode == QRCodeEncoding.Byte)
                {
                    if (IsShiftJisChar(ParsedCodes[j]))
                    {
                        EmbeddedIndex = AnalyzeText(j); //all data from current position
                    }
                }
                else
                {
                    EmbeddedIndex = AnalyzeText(j); //all data from current position
                }

                if (EmbeddedIndex == 3) //ok, it is still in "byte mode"
                {
                    // Each byte-mode character takes 8 bits; an FNC1 marker inside byte data is
                    // written as 29.
                    modeLocal.Add(8); modeValueLocal.Add(ParsedCodes[j] == -1001 ? 29 : ParsedCodes[j]);
                    offset++;
                    j++;
                }
                else //gone out of "byte mode"
                {
                    // Leaving byte mode stores the byte count in the placeholder and opens the
                    // next segment.
                    modeLocal[modeValueIndex] = -3;
                    modeValueLocal[modeValueIndex] = offset; //Number of characters encoded using the current mode
                    offset = 0;

                    EmbeddedIndex = AnalyzeText(j); //all data from current position

                    if (EmbeddedIndex == 1)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(2);
                    }
                    else if (EmbeddedIndex == 3)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(3);
                    }
                    else if (EmbeddedIndex == 4)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(4);
                    }
                    else if (EmbeddedIndex == 2)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(1);
                    }

                    modeLocal.Add(-EmbeddedIndex); modeValueLocal.Add(-1);
                    modeValueIndex = modeValueLocal.Count - 1;
                }
            }


            // Kanji encodation
            if (EmbeddedIndex == 4)
            {
                // With a forced kanji mode only a non-Shift JIS character triggers re-evaluation;
                // otherwise AnalyzeText runs on every character.
                if (this.EncodingMode == QRCodeEncoding.Kanji)
                {
                    if (!IsShiftJisChar(ParsedCodes[j]))
                    {
                        EmbeddedIndex = AnalyzeText(j); //all data from current position
                    }
                }
                else
                {
                    EmbeddedIndex = AnalyzeText(j); //all data from current position
                }

                if (EmbeddedIndex == 4)
                {
                    // Codes from 0x8140 to 0x9FFC are reduced by 0x8140 and the others by 0xC140.
                    // The high byte times 0xC0 plus the low byte then gives a 13-bit value. For
                    // example, 0x935F − 0x8140 = 0x121F, so 0x12 * 0xC0 + 0x1F = 3487.
                    positionData = ParsedCodes[j];
                    if (positionData >= 0x8140 && positionData <= 0x9ffc)
                    {
                        positionData -= 0x8140;
                    }
                    else
                    {
                        positionData -= 0xc140;
                    }

                    charLo = (positionData & 0xff);
                    charHi = (positionData >> 8);


                    modeLocal.Add(13); modeValueLocal.Add((charHi * 0xc0) + charLo);
                    offset++;
                    j++;
                }
                else //gone out of "kanji mode"
                {
                    // Leaving kanji mode stores the character count and opens the next segment.
                    modeLocal[modeValueIndex] = -4;
                    modeValueLocal[modeValueIndex] = offset; //Number of characters encoded using the current mode
                    offset = 0;

                    EmbeddedIndex = AnalyzeText(j); //all data from current position

                    if (EmbeddedIndex == 1)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(2);
                    }
                    else if (EmbeddedIndex == 3)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(3);
                    }
                    else if (EmbeddedIndex == 4)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(4);
                    }
                    else if (EmbeddedIndex == 2)
                    {
                        modeLocal.Add(3); modeValueLocal.Add(1);
                    }

                    modeLocal.Add(-EmbeddedIndex); modeValueLocal.Add(-1);
                    modeValueIndex = modeValueLocal.Count - 1;
                }
            }

        }

        // Closes the last segment; its placeholder width was already set when the segment was
        // opened.
        modeValueLocal[modeValueIndex] = offset;

        #endregion

        #region Getting minSized
        // Fixed widths are summed directly. Each placeholder adds a base width (4 numeric, 3
        // alphanumeric, 3 byte, 2 kanji), and segments are counted per mode so the per-version
        // extra can be added below.
        int sumcapacities = 0;
        int capaccitiescounter = 0, kanjiterminationcounter = 0, byteterminationcounter = 0, alphanumterminationcounter = 0, numterminationcounter = 0;
        for (int i = 0; i < modeLocal.Count; i++)
        {
            if (modeLocal[i] < 0)
            {
                if (modeLocal[i] == -2)
                {
                    sumcapacities += 4;
                    numterminationcounter++;
                }
                else if (modeLocal[i] == -1)
                {
                    sumcapacities += 3;
                    alphanumterminationcounter++;
                }
                else if (modeLocal[i] == -3)
                {
                    sumcapacities += 3;
                    byteterminationcounter++;
                }
                else if (modeLocal[i] == -4)
                {
                    sumcapacities += 2;
                    kanjiterminationcounter++;
                }
            }
            else
            {
                sumcapacities += modeLocal[i];
            }
        }

        actualMinSized = RectMicroQRCodeVersion.Auto;
        // Only two levels are distinguished: 1 for H and 0 for every other level.
        level = this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H ? 1 : 0;
        minSized = 0;
        // Tries every version from 32 down to 1, adding (count width − base) for each segment.
        // Among versions that fit, the smallest capacity wins, and on equal capacity the higher
        // version found first is kept. For example, a single numeric segment of three digits needs
        // 3 + 4 + 10 = 17 base bits, so a version with a 5-bit numeric count needs 18.
        for (int MatrixCapacity = 32; MatrixCapacity >= 1; MatrixCapacity--)
        {
            capaccitiescounter = (numterminationcounter * (numericCountBits[MatrixCapacity - 1] - 4))
                                + (alphanumterminationcounter * (alphanumericCountBits[MatrixCapacity - 1] - 3))
                                + (byteterminationcounter * (byteCountBits[MatrixCapacity - 1] - 3))
                                + (kanjiterminationcounter * (kanjiCountBits[MatrixCapacity - 1] - 2));
            // dataBitCapacities is indexed by the version number 1–32 itself, not by version − 1.
            if (dataBitCapacities[level, MatrixCapacity] >= (sumcapacities + capaccitiescounter))
            {
                if (minSized == 0)
                {
                    minSized = dataBitCapacities[level, MatrixCapacity];
                    actualMinSized = (RectMicroQRCodeVersion)MatrixCapacity;
                }
                else if (dataBitCapacities[level, MatrixCapacity] < minSized) //getting minimum size
                {
                    minSized = dataBitCapacities[level, MatrixCapacity];
                    actualMinSized = (RectMicroQRCodeVersion)MatrixCapacity;
                }
            }
        }
        #endregion

        mode = modeLocal;
        modeValue = modeValueLocal;
        optiCodeCapacity = minSized;
        return actualMinSized;
    }

    /// <summary>
    /// Segmentation used in Auto mode. BuildSegments picks the version and an optimal run of
    /// FieldVariant segments; this method turns those segments into the same width/value pairs and
    /// count placeholders that GetOptimalMicroQRCodeVersion produces. It also reports that
    /// version's data bit capacity.
    /// </summary>
    private RectMicroQRCodeVersion GetUserMicroQRCodeVersion(out List<int> mode, out List<int> modeValue, out int optiCodeCapacity)
    {
        int optiVersion = -1;
        List<SymbolInfo> optKanjiTuplas = BuildSegments(ParsedCodes, (int)this.ErrorCorrectionLevel, out optiVersion);

        // -1 yields Auto with empty lists, which encodeInfo treats as data that does not fit.
        if (optiVersion == -1)
        {
            mode = new List<int>();
            modeValue = new List<int>();
            optiCodeCapacity = 0;
            return RectMicroQRCodeVersion.Auto;
        }

        RectMicroQRCodeVersion microQRCodeMatrix = (RectMicroQRCodeVersion)optiVersion;

        List<int> moded = new List<int>();
        List<int> moded2 = new List<int>();
        int offset = 0, currentOffset = 0;
        int modeValueIndex = 0;
        int j = 0;
        int i;
        int encodeValue = 0;
        int charHi = 0;
        int charLo = 0;

        // EmbeddedIndex 0 means no data segment is open yet.
        EmbeddedIndex = 0;

        #region Data Analysis
        // j walks ParsedCodes in step with the segments. Each data segment consumes GetDataCount
        // characters, and each ECI or FNC1 segment consumes one position.
        foreach (SymbolInfo tuple in optKanjiTuplas)
        {
            if (tuple.GetSymbology() == FieldVariant.LongVariantE)
            {
                //ECI
                if (EmbeddedIndex > 0 && offset > 0)
                {
                    moded[modeValueIndex] = -EmbeddedIndex;
                    moded2[modeValueIndex] = offset;
                    offset = 0;
                }
                moded.Add(3); moded2.Add(7);
                if (EmbeddedNumbers[j] <= 127)
                {
                    moded.Add(1); moded2.Add(0);
                    moded.Add(7); moded2.Add(EmbeddedNumbers[j]);
                }
                else if (EmbeddedNumbers[j] > 127 && EmbeddedNumbers[j] <= 16383)
                {
                    moded.Add(2); moded2.Add(2);
                    moded.Add(14); moded2.Add(EmbeddedNumbers[j]);
                }
                else
                {
                    moded.Add(3); moded2.Add(6);
                    moded.Add(21); moded2.Add(EmbeddedNumbers[j]);
                }
                j++;
            }
            else if (tuple.GetSymbology() == FieldVariant.LongVariantF)
            {
                moded.Add(3); moded2.Add(5);
                j++;
            }
            else
            {
                // FieldVariant B, A, C and D map to the alphanumeric, numeric, byte and kanji mode
                // fields (values 2, 1, 3 and 4).
                if (tuple.GetSymbology() == FieldVariant.LongVariantB)
                {
                    EmbeddedIndex = 1;
                    moded.Add(3); moded2.Add(2);
                }
                else if (tuple.GetSymbology() == FieldVariant.LongVariantA)
                {
                    EmbeddedIndex = 2;
                    moded.Add(3); moded2.Add(1);
                }
                else if (tuple.GetSymbology() == FieldVariant.LongVariantC)
                {
                    EmbeddedIndex = 3;
                    moded.Add(3); moded2.Add(3);
                }
                else if (tuple.GetSymbology() == FieldVariant.LongVariantD)
                {
                    EmbeddedIndex = 4;
                    moded.Add(3); moded2.Add(4);
                }

                moded.Add(-EmbeddedIndex); moded2.Add(-1);
                modeValueIndex = moded2.Count - 1;

                currentOffset = tuple.GetDataCount();

                // i counts characters within the segment. The body advances it further when it
                // consumes a group of two or three, so i and j stay aligned.
                for (i = 0; i < currentOffset; i++)
                {
                    #region Encoding Mode 2
                    if (EmbeddedIndex == 2) //Numeric
                    {
                        // Digit grouping here depends only on how many characters remain in the
                        // segment; e.g. a 5-digit segment gives groups of 3 and 2.
                        if (i + 1 < currentOffset)
                        {
                            if (i + 2 < currentOffset)
                            {
                                moded.Add(10); moded2.Add(((ParsedCodes[j] - 48) * 100) + ((ParsedCodes[j + 1] - 48) * 10) + (ParsedCodes[j + 2] - 48));
                                offset += 3;
                                j += 3;
                                i += 2;
                            }
                            else
                            {
                                moded.Add(7); moded2.Add(((ParsedCodes[j] - 48) * 10) + (ParsedCodes[j + 1] - 48));
                                offset += 2;
                                j += 2;
                                i++;
                            }
                        }
                        else
                        {
                            moded.Add(4); moded2.Add(ParsedCodes[j] - 48);
                            offset++;
                            j++; //Increase j
                        }

                    }
                    #endregion

                    #region Encoding Mode 1
                    else if (EmbeddedIndex == 1)
                    {
                        //Checking there are 1 more alphanumerical chars to be processed
                        if (i + 1 < currentOffset)
                        {
                            moded.Add(11); moded2.Add((GetCode39Index(ParsedCodes[j]) * 45) + GetCode39Index(ParsedCodes[j + 1]));
                            offset += 2;
                            j += 2;
                            i++;
                        }
                        else
                        {
                            moded.Add(6); moded2.Add(GetCode39Index(ParsedCodes[j]));
                            offset++;
                            j++; //Increase j
                        }

                    }
                    #endregion

                    #region Encoding Mode 3
                    //Byte Encoding
                    else if (EmbeddedIndex == 3)
                    {
                        moded.Add(8); moded2.Add(ParsedCodes[j] == -1001 ? 29 : ParsedCodes[j]);
                        offset++;
                        j++; //Increase j
                    }
                    #endregion

                    #region Encoding Mode 4
                    //Kanji encodation
                    else if (EmbeddedIndex == 4)
                    {
                        encodeValue = ParsedCodes[j];

                        if (encodeValue >= 0x8140 && encodeValue <= 0x9ffc)
                        {
                            encodeValue -= 0x8140;
                        }
                        else
                        {
                            encodeValue -= 0xc140;

                        }

                        charLo = (encodeValue & 0xff);
                        charHi = (encodeValue >> 8);


                        moded.Add(13); moded2.Add((charHi * 0xc0) + charLo);
                        offset++;
                        j++; //Increase j
                    }
                    #endregion
                }
                // Each segment is closed right after its characters, so offset is 0 whenever the
                // next segment starts.
                moded[modeValueIndex] = -EmbeddedIndex;
                moded2[modeValueIndex] = offset; //Number of characters encoded using the current mode
                offset = 0;

            }

        }

        #endregion

        mode = moded;
        modeValue = moded2;

        // The reported capacity is the chosen version's data bits, using the same two-level index
        // as GetOptimalMicroQRCodeVersion.
        int level = this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H ? 1 : 0;
        optiCodeCapacity = dataBitCapacities[level, (int)microQRCodeMatrix];
        return microQRCodeMatrix;
    }

    /// <summary>
    /// Turns the text into the final module grid: segmentation and version choice, bit stream,
    /// padding, Reed–Solomon blocks, interleaving, function patterns, data placement, masking and
    /// format bits, in that order.
    /// </summary>
    private void encodeInfo()
    {
        // The requested version is captured before currentVersion is overwritten; 0 is treated
        // below as no requested version.
        PendingIndex = (int)this.currentVersion;
        ParseData(GetText());
        if (ParsedCodes == null)
        {
            throw new BarcodeException(10000);
        }

        List<int> mode = new List<int>();
        List<int> modeValue = new List<int>();
        int position = 0;
        int dataBits = 0;
        int level = this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H ? 1 : 0;

        // Auto mode uses the cost search, and any exception from it becomes
        // BarcodeException(15000). A requested version is accepted only if its capacity is not
        // below that of the optimal version.
        if (this.EncodingMode == QRCodeEncoding.Auto)
        {
            RectMicroQRCodeVersion optimalVersion = RectMicroQRCodeVersion.Auto;
            try
            {
                optimalVersion = GetUserMicroQRCodeVersion(out mode, out modeValue, out dataBits);
            }
            catch (Exception)
            {
                throw new BarcodeException(15000);
            }

            if (optimalVersion == RectMicroQRCodeVersion.Auto)
            {
                throw new BarcodeException(15000);
            }

            if (PendingIndex == 0)
            {
                this.currentVersion = optimalVersion;
            }
            else
            {
                if (dataBitCapacities[level, (int)optimalVersion] > dataBitCapacities[level, PendingIndex])
                {
                    throw new BarcodeException(15000);
                }
                this.currentVersion = (RectMicroQRCodeVersion)PendingIndex;
            }
        }
        else
        {
            // A fixed encoding mode uses the greedy scan. The same capacity rule decides whether a
            // requested version can replace the one found.
            this.currentVersion = GetOptimalMicroQRCodeVersion(out mode, out modeValue, out dataBits);
            if (this.currentVersion == RectMicroQRCodeVersion.Auto)
            {
                throw new BarcodeException(15000);
            }
            if (PendingIndex > 0)
            {
                if (dataBitCapacities[level, PendingIndex] >= dataBitCapacities[level, (int)this.currentVersion])
                {
                    this.currentVersion = (RectMicroQRCodeVersion)PendingIndex;
                }
                else
                {
                    throw new BarcodeException(15000);
                }
            }
        }

        // From here on, dataBits is the final version's capacity, which can exceed the value the
        // segmenter reported when a larger version was requested.
        dataBits = dataBitCapacities[level, (int)this.currentVersion];
        GetProperties().Add(StringTable.GetCachedString(-809516446), this.currentVersion);

        int versionNumber = (int)this.currentVersion;

        // Replace the mode placeholders by the character count indicator lengths
        for (int i = 0; i < mode.Count; i++)
        {
            if (mode[i] < 0)
            {
                if (mode[i] == -2)
                {
                    mode[i] = GetCharCountBits(versionNumber, 2);
                }
                else if (mode[i] == -1)
                {
                    mode[i] = GetCharCountBits(versionNumber, 1);
                }
                else if (mode[i] == -3)
                {
                    mode[i] = GetCharCountBits(versionNumber, 3);
                }
                else if (mode[i] == -4)
                {
                    mode[i] = GetCharCountBits(versionNumber, 4);
                }
            }
        }

        StringBuilder bits = new StringBuilder();
        for (int i = 0; i < mode.Count; i++)
        {
            // Each value is written by ToBinaryString, using the matching entry of mode as its
            // width.
            bits.Append(ToBinaryString(modeValue[i], mode[i]));
        }

        // Terminator
        if (dataBits > bits.Length)
        {
            // With at least three bits of room left, a cached terminator string is appended. With
            // less room, a cached string left-padded with '0' to the remaining bit count is used
            // instead.
            if (dataBits - bits.Length >= 3)
            {
                bits.Append(StringTable.GetCachedString(-809522299));
            }
            else if (dataBits - bits.Length < 3)
            {
                bits.Append(StringTable.GetCachedString(-809520134).PadLeft(dataBits - bits.Length, '0'));
            }
        }

        // Pads to a byte boundary; e.g. 21 bits give remainder 5, so a '0'-padded string of up to
        // 3 characters is added.
        int remainder = bits.Length % 8;
        if (remainder > 0)
        {
            bits.Append(StringTable.GetCachedString(-809520134).PadLeft(8 - remainder, '0'));
        }

        string bitString = bits.ToString();
        // Every 8 characters become one codeword, parsed as base 2 by Convert.ToInt32.
        for (int i = 0; i < bitString.Length; i += 8)
        {
            ExtendedCodes.Add(Convert.ToInt32(bitString.Substring(i, 8), 2));
        }

        // Pad codewords
        int dataCodewords = dataBits / 8;
        // Missing data codewords are filled alternately with 236 and 17, starting with 236; e.g. 3
        // missing codewords give 236, 17, 236.
        if (ExtendedCodes.Count < dataCodewords)
        {
            byte padFirst = 236;
            byte padSecond = 17;
            int padCount = dataCodewords - ExtendedCodes.Count;
            bool useFirst = true;
            for (int i = 0; i < padCount; i++)
            {
                if (useFirst)
                {
                    ExtendedCodes.Add(padFirst);
                }
                else
                {
                    ExtendedCodes.Add(padSecond);
                }
                useFirst = !useFirst;
            }
        }

        // Error correction
        int codewordCount = totalCodewords[versionNumber - 1];
        // The field tables are set up once per encoding, while BuildGenerator is rerun for each
        // block with that block's ECC length.
        ReedSolomonEncoder reedSolomon = new ReedSolomonEncoder();
        reedSolomon.InitTables(285);
        // Each version and level has one row at (version − 1) * 2 + level, holding one or two
        // groups of three numbers: block count, data codewords per block and ECC codewords per
        // block.
        int[] blocks = blockStructures[(versionNumber - 1) * 2 + level];
        int groupCount = blocks.Length / 3;
        int dataLength = 0;
        int eccLength = 0;
        int[] block = null;
        int blocksInGroup = 0;
        position = 0;
        int[] codewords = ExtendedCodes.ToArray();
        // With two groups, the second group's data length sizes the rows, so shorter first-group
        // blocks leave their last slots unused.
        int blockTotal = groupCount > 1 ? blocks[0] + blocks[3] : blocks[0];
        int[,] dataBlocks = new int[blockTotal, groupCount > 1 ? blocks[4] : blocks[1]];
        int[,] eccBlocks = new int[blockTotal, blocks[2]];
        for (int i = 0; i < blockTotal; i++)
        {
            for (int k = 0; k < dataBlocks.GetLength(1); k++)
            {
                // -1 marks unused slots, which the interleave loops skip.
                dataBlocks[i, k] = -1;
            }
            for (int k = 0; k < eccBlocks.GetLength(1); k++)
            {
                eccBlocks[i, k] = -1;
            }
        }

        int blockIndex = 0;
        for (int group = 0; group < groupCount; group++)
        {
            blocksInGroup = blocks[group * 3];
            for (int n = 0; n < blocksInGroup; n++)
            {
                dataLength = blocks[group * 3 + 1];
                eccLength = blocks[group * 3 + 2];
                block = new int[dataLength + eccLength];
                // Data codewords are taken from codewords in order, so ExtendedCodes must hold at
                // least the sum of all blocks' data lengths.
                Array.Copy(codewords, position, block, 0, dataLength);
                position += dataLength;
                reedSolomon.BuildGenerator(eccLength, 0);
                // Encode fills the ECC codewords after the first dataLength entries of block.
                reedSolomon.Encode(ref block, dataLength);
                for (int k = 0; k < dataLength; k++)
                {
                    dataBlocks[blockIndex, k] = block[k];
                }
                for (int k = 0; k < eccLength; k++)
                {
                    eccBlocks[blockIndex, k] = block[dataLength + k];
                }
                blockIndex++;
            }
        }

        // Interleave
        BlockSizes = new int[codewordCount];
        position = 0;
        // Interleaving goes column by column: the k-th data codeword of every block, then the ECC
        // codewords the same way. For example, blocks d0..d3 and e0..e4 give d0 e0 d1 e1 d2 e2 d3
        // e3 e4.
        for (int k = 0; k < dataBlocks.GetLength(1); k++)
        {
            for (int i = 0; i < blockTotal; i++)
            {
                if (dataBlocks[i, k] > -1)
                {
                    BlockSizes[position] = dataBlocks[i, k];
                    position++;
                }
            }
        }
        for (int k = 0; k < eccBlocks.GetLength(1); k++)
        {
            for (int i = 0; i < blockTotal; i++)
            {
                if (eccBlocks[i, k] > -1)
                {
                    BlockSizes[position] = eccBlocks[i, k];
                    position++;
                }
            }
        }

        // Build the matrix
        Version = symbolWidths[versionNumber - 1];
        // The grid is row-major, with index y * width + x. Every cell starts at 0, and the
        // placement loop reads 0 as free, so each function code must be non-zero and written
        // before placement.
        SymbolSize = symbolHeights[versionNumber - 1];
        int width = Version;
        int height = SymbolSize;
        ErrorCodewordCounts = new int[Version * SymbolSize];

        // Timing patterns on the border
        for (int x = 0; x < width; x++)
        {
            // The top and bottom rows, then the left and right columns, alternate 17 at even and
            // 16 at odd positions. Because the column loop runs second, its values win at the
            // corners.
            if (x % 2 != 0)
            {
                ErrorCodewordCounts[x] = 16;
                ErrorCodewordCounts[(height - 1) * width + x] = 16;
            }
            else
            {
                ErrorCodewordCounts[x] = 17;
                ErrorCodewordCounts[(height - 1) * width + x] = 17;
            }
        }
        for (int y = 0; y < height; y++)
        {
            if (y % 2 != 0)
            {
                ErrorCodewordCounts[y * width] = 16;
                ErrorCodewordCounts[y * width + (width - 1)] = 16;
            }
            else
            {
                ErrorCodewordCounts[y * width] = 17;
                ErrorCodewordCounts[y * width + (width - 1)] = 17;
            }
        }

        // The finder pattern is written after the border, so any cell it sets replaces the border
        // code there.
        FillFinderPattern(ref ErrorCodewordCounts, width, 0, 0);

        // Bottom right alignment pattern
        byte[] alignment = new byte[] { 31, 17, 21, 17, 31 };
        // Cell (r, c) of the bottom-right 5×5 area gets 3 when bit (16 >> r) of alignment[c] is
        // set and 2 otherwise; e.g. row 0 tests bit 16 of each entry.
        for (int r = 0; r < 5; r++)
        {
            for (int c = 0; c < 5; c++)
            {
                if ((alignment[c] & (16 >> r)) != 0)
                {
                    ErrorCodewordCounts[(height - 5) * width + width * r + (width - 5) + c] = 3;
                }
                else
                {
                    ErrorCodewordCounts[(height - 5) * width + width * r + (width - 5) + c] = 2;
                }
            }
        }

        // Six single cells near the bottom-left and top-right corners are set to 3 or 2 after the
        // border, overriding the timing codes there.
        ErrorCodewordCounts[(height - 2) * width] = 3;
        ErrorCodewordCounts[(height - 2) * width + 1] = 2;
        ErrorCodewordCounts[(height - 1) * width + 1] = 3;
        ErrorCodewordCounts[width - 2] = 3;
        ErrorCodewordCounts[width * 2 - 2] = 2;
        ErrorCodewordCounts[width * 2 - 1] = 3;

        // Vertical alignment lines for wider symbols
        int alignmentIndex = 0;
        int column = 0;
        // Only symbols wider than 27 get vertical lines. alignmentIndex is this width's position
        // among the first five symbolWidths entries and stays 0 if none match. Each non-zero entry
        // among its four alignmentColumns values adds one line.
        if (width > 27)
        {
            for (int t = 0; t < 5; t++)
            {
                if (width == symbolWidths[t])
                {
                    alignmentIndex = t;
                }
            }
            for (int n = 0; n < 4; n++)
            {
                column = alignmentColumns[alignmentIndex * 4 + n];
                if (column != 0)
                {
                    // The line alternates 5 on even rows and 4 on odd rows. The cells on both
                    // sides at rows 1, 2, height − 3 and height − 2 are also set to 5.
                    for (int y = 0; y < height; y++)
                    {
                        if (y % 2 != 0)
                        {
                            ErrorCodewordCounts[y * width + column] = 4;
                        }
                        else
                        {
                            ErrorCodewordCounts[y * width + column] = 5;
                        }
                    }
                    ErrorCodewordCounts[width + column - 1] = 5;
                    ErrorCodewordCounts[width * 2 + column - 1] = 5;
                    ErrorCodewordCounts[width + column + 1] = 5;
                    ErrorCodewordCounts[width * 2 + column + 1] = 5;
                    ErrorCodewordCounts[width * (height - 3) + column - 1] = 5;
                    ErrorCodewordCounts[width * (height - 2) + column - 1] = 5;
                    ErrorCodewordCounts[width * (height - 3) + column + 1] = 5;
                    ErrorCodewordCounts[width * (height - 2) + column + 1] = 5;
                }
            }
        }

        // Separator
        for (int r = 0; r < 7; r++)
        {
            // Column 7 of the first seven rows is marked 8, and so is row 7 up to column 7 when
            // the symbol is taller than 7.
            ErrorCodewordCounts[r * width + 7] = 8;
        }
        if (height > 7)
        {
            for (int c = 0; c < 8; c++)
            {
                ErrorCodewordCounts[7 * width + c] = 8;
            }
        }

        // Reserve format information areas
        for (int r = 0; r < 5; r++)
        {
            // Marking the format areas 64 makes data placement skip them. Their real bits are
            // written only after masking, so the mask never touches them. Area A is rows 1–5 by
            // columns 8–10, plus column 11 on rows 1–3. Area B is rows height − 6 to height − 2 by
            // columns width − 8 to width − 6, plus row height − 6 at columns width − 5 to width −
            // 3.
            for (int c = 0; c < 3; c++)
            {
                ErrorCodewordCounts[width * (r + 1) + c + 8] = 64;
                ErrorCodewordCounts[width * (height - 6) + width * r + c + (width - 8)] = 64;
            }
        }
        ErrorCodewordCounts[width + 11] = 64;
        ErrorCodewordCounts[width * 2 + 11] = 64;
        ErrorCodewordCounts[width * 3 + 11] = 64;
        ErrorCodewordCounts[width * (height - 6) + (width - 5)] = 64;
        ErrorCodewordCounts[width * (height - 6) + (width - 4)] = 64;
        ErrorCodewordCounts[width * (height - 6) + (width - 3)] = 64;

        // Place the data bits
        string dataBitString = GetCodewordBitString();
        position = 0;
        // Placement starts on the bottom row at the column pair width − 3 and width − 2. It fills
        // the right cell of the pair before the left one, zigzags up and then down, and moves two
        // columns left at each turn. In a square symbol, columns below 6 shift one further left.
        int startColumn = width - 3;
        bool upward = true;
        int columnPair = 0;
        // The bit string holds exactly totalCodewords * 8 characters, so the loop ends when every
        // interleaved codeword is placed.
        int totalBits = totalCodewords[versionNumber - 1] * 8;
        int row = height - 1;
        while (position < totalBits)
        {
            column = startColumn - columnPair * 2;
            if (column < 6 && height == width)
            {
                column--;
            }

            // Only cells still 0 take a bit; a cell holding a function code is passed over without
            // consuming a bit.
            if (ErrorCodewordCounts[row * width + (column + 1)] == 0)
            {
                ErrorCodewordCounts[row * width + (column + 1)] = GetBitValue(dataBitString[position]);
                position++;
            }
            if (position < totalBits && ErrorCodewordCounts[row * width + column] == 0)
            {
                ErrorCodewordCounts[row * width + column] = GetBitValue(dataBitString[position]);
                position++;
            }

            if (upward)
            {
                row--;
                if (row == -1)
                {
                    columnPair++;
                    row = 0;
                    upward = false;
                }
            }
            else
            {
                row++;
                if (row == height)
                {
                    columnPair++;
                    row = height - 1;
                    upward = true;
                }
            }
        }

        // Data mask
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Data cells (0 or 1) are inverted where y / 2 + x / 3 is even, using integer
                // division. For example, (y 0, x 0) flips, while (y 0, x 3) and (y 2, x 0) do not.
                // Codes above 1 are left alone.
                if (ErrorCodewordCounts[y * width + x] == 1 || ErrorCodewordCounts[y * width + x] == 0)
                {
                    if ((y / 2 + x / 3) % 2 == 0)
                    {
                        if (ErrorCodewordCounts[y * width + x] == 1)
                        {
                            ErrorCodewordCounts[y * width + x] = 0;
                        }
                        else
                        {
                            ErrorCodewordCounts[y * width + x] = 1;
                        }
                    }
                }
            }
        }

        // Format information
        if (level == 1)
        {
            // Level H entries sit 32 places later in both format tables, so the index is version −
            // 1 for other levels and version + 31 for H.
            versionNumber += 32;
        }
        int infoA = versionInfoA[versionNumber - 1];
        int infoB = versionInfoB[versionNumber - 1];
        // Each table entry holds 18 bits. Bit c * 5 + r goes to row r, column c of the 5×3 area
        // (e.g. r 2, c 1 uses bit 7), and bits 15–17 go to the three extra cells.
        for (int r = 0; r < 5; r++)
        {
            for (int c = 0; c < 3; c++)
            {
                ErrorCodewordCounts[width * (r + 1) + c + 8] = (infoA >> (c * 5 + r)) & 1;
                ErrorCodewordCounts[width * (height - 6) + width * r + c + (width - 8)] = (infoB >> (c * 5 + r)) & 1;
            }
        }
        ErrorCodewordCounts[width + 11] = (infoA >> 15) & 1;
        ErrorCodewordCounts[width * 2 + 11] = (infoA >> 16) & 1;
        ErrorCodewordCounts[width * 3 + 11] = (infoA >> 17) & 1;
        ErrorCodewordCounts[width * (height - 6) + (width - 5)] = (infoB >> 15) & 1;
        ErrorCodewordCounts[width * (height - 6) + (width - 4)] = (infoB >> 16) & 1;
        ErrorCodewordCounts[width * (height - 6) + (width - 3)] = (infoB >> 17) & 1;
    }

    /// <summary>
    /// Concatenates the interleaved codewords in BlockSizes, 8 characters each, into the string the
    /// placement loop reads one character at a time.
    /// </summary>
    private string GetCodewordBitString()
    {
        StringBuilder bits = new StringBuilder();
        for (int count = BlockSizes.Length, i = 0; i < count; i++)
        {
            bits.Append(ToBinaryString(BlockSizes[i], 8));
        }
        return bits.ToString();
    }

    /// <summary>
    /// Returns -1 for a version below 1. Otherwise mode 2 selects the numeric width, 1 alphanumeric
    /// and 3 byte, and any other value selects kanji; all are read at version − 1.
    /// </summary>
    private int GetCharCountBits(int version, int encodingMode)
    {
        if (version < 1)
        {
            return -1;
        }
        if (encodingMode == 2)
        {
            return numericCountBits[version - 1];
        }
        if (encodingMode == 1)
        {
            return alphanumericCountBits[version - 1];
        }
        if (encodingMode == 3)
        {
            return byteCountBits[version - 1];
        }
        return kanjiCountBits[version - 1];
    }

    /// <summary>
    /// Picks the mode for the character at pos, based on the mode open in EmbeddedIndex. From -1
    /// the character is classified on its own. From byte it moves to kanji, to alphanumeric after
    /// 11 symbols in a row, or to numeric after 6 digits in a row. From alphanumeric it moves to
    /// kanji, to byte, or to numeric after 13 digits. From kanji or any other value it classifies
    /// the character, counting FNC1 as alphanumeric. Results: 1 alphanumeric, 2 numeric, 3 byte, 4
    /// kanji.
    /// </summary>
    private int AnalyzeText(int pos)
    {
        int code = ParsedCodes[pos];
        if (EmbeddedIndex == -1)
        {
            if (IsNonAlphanumericByte(code))
                return 3;
            if (IsShiftJisChar(code))
                return 4;
            if (IsCode39Symbol(code))
                return 1;
            return 2;
        }
        if (EmbeddedIndex == 3)
        {
            if (IsShiftJisChar(code))
                return 4;
            if (is_modifiable_mode(pos))
                return 1;
            if (ATS(pos))
                return 2;
            return 3;
        }
        if (EmbeddedIndex == 1)
        {
            if (IsShiftJisChar(code))
                return 4;
            if (IsNonAlphanumericByte(code))
                return 3;
            if (ABA(pos))
                return 2;
            return 1;
        }
        if (EmbeddedIndex == 4)
        {
            if (IsShiftJisChar(code))
                return 4;
            if (IsNonAlphanumericByte(code))
                return 3;
            if (IsCode39Symbol(code) || code == -1001)
                return 1;
            if (IsDecimalDigit(code))
                return 2;
            return 3;
        }
        if (IsShiftJisChar(code))
            return 4;
        if (IsNonAlphanumericByte(code))
            return 3;
        if (IsCode39Symbol(code) || code == -1001)
            return 1;
        return 2;
    }

    /// <summary>
    /// True when at least 11 consecutive codes from pos pass IsCode39Symbol. Counting stops at 11,
    /// and reaching the end of the data first gives false.
    /// </summary>
    bool is_modifiable_mode(int pos)
    {
        int counter = 0;

        for (int byLength = this.ParsedCodes.Length, i = pos; i < byLength; i++)
        {
            if (counter >= 11 || !IsCode39Symbol(this.ParsedCodes[i]))
                break;

            counter++;
        }
        return (counter >= 11);
    }

    /// <summary>
    /// True when 6 or more digits follow in a row from position.
    /// </summary>
    bool ATS(int position)
    {
        return ATS_Modifier(position, 6);
    }

    /// <summary>
    /// True when 13 or more digits follow in a row from position.
    /// </summary>
    bool ABA(int position)
    {
        return ATS_Modifier(position, 13);
    }

    /// <summary>
    /// Counts consecutive digits from pos, stopping once maxLimit is reached. For example, with
    /// maxLimit 6 and "12345A" the count is 5, so the result is false.
    /// </summary>
    bool ATS_Modifier(int pos, int maxLimit)
    {
        int counter = 0;

        for (int dataLength = this.ParsedCodes.Length, i = pos; i < dataLength; i++)
        {
            if (counter >= maxLimit || !IsDecimalDigit(ParsedCodes[i]))
                break;

            counter++;
        }
        return (counter >= maxLimit);
    }

    /// <summary>
    /// Bit capacity of version size. Any size outside 1–32 throws ArgumentOutOfRangeException
    /// before the table is read.
    /// </summary>
    private int optimizeBitStream(int size)
    {
        if (size < 1 || size > 32)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetCachedString(-809515260));
        }
        return symbolBitCapacities[size - 1];
    }

    /// <param name="matrixCapacity"></param>
    /// <param name="level"></param>
    /// <returns>count of the data codewords per version and level</returns>
    private int getECCCTableMicroQR(int matrixCapacity, int level)
    {
        // Data codewords are the capacity in bytes minus error block count × block size; e.g. 80
        // bits with one block of 5 give 5. Row 0 of both tables is used when level is 1, and row 1
        // otherwise.
        int tableToUseInECCProcess = level == 1 ? 0 : 1;
        return optimizeBitStream(matrixCapacity) / 8 - errorBlockCounts[tableToUseInECCProcess, matrixCapacity] * errorBlockSizes[tableToUseInECCProcess, matrixCapacity];
    }

    /// <summary>
    /// ECI designator width in bits: 8 up to 127, 16 up to 16383 and 24 above. These match the 1 +
    /// 7, 2 + 14 and 3 + 21 bit layouts the segment builders write.
    /// </summary>
    private int getBitStreamCodeLength(int modeValue)
    {
        int mode = modeValue;

        if (mode <= 127)
        {
            return 8;
        }
        if (mode <= 16383)
        {
            return 16;
        }
        return 24;
    }

    /// <summary>
    /// Tries versions in increasing order of bit capacity and returns the segments of the first
    /// version whose optimal encoding fits its data codewords, setting optiVersion to that version.
    /// If the version just tried is 32 or higher and still does not fit, it throws, with the bit
    /// counts in the message when they are known. encodeInfo turns any exception from here into
    /// BarcodeException(15000).
    /// </summary>
    internal List<SymbolInfo> BuildSegments(int[] encodingData, int level, out int optiVersion)
    {
        optiVersion = -1;
        int maxVersion = 32;

        int[] sizeFormat = (int[])symbolBitCapacities.Clone();

        // Sorts a copy of the capacities ascending by pairwise swaps, leaving symbolBitCapacities
        // unchanged.
        for (int i = 0; i < sizeFormat.Length - 1; i++)
        {
            for (int j = i + 1; j < sizeFormat.Length; j++)
            {
                if (sizeFormat[i] > sizeFormat[j])
                {
                    int temp = sizeFormat[i];
                    sizeFormat[i] = sizeFormat[j];
                    sizeFormat[j] = temp;
                }
            }
        }

        // Replaces each sorted capacity with the 1-based version that has it; equal capacities map
        // to the lowest such version.
        for (int i = 0; i < sizeFormat.Length; i++)
        {
            for (int j = 0; j < symbolBitCapacities.Length; j++)
                if (sizeFormat[i] == symbolBitCapacities[j])
                {
                    sizeFormat[i] = j + 1;
                    break;
                }
        }

        List<SymbolInfo> bestTuple = null;

        for (int i = 0; i < sizeFormat.Length; i++)
        {
            int size = sizeFormat[i];

            FieldVariant[] encodingOptimized = CalcOptimalEncoding(encodingData, size);

            bestTuple = GetKanjiEncodingTuple(encodingData, encodingOptimized);

            // Capacity in bits comes from the data codeword count. A total of -1 from
            // ComputeTotalBits is never accepted as a fit.
            int dataCapacity = getECCCTableMicroQR(size, level) * 8;

            int actualCapacity = SymbolInfo.ComputeTotalBits(bestTuple, size);

            if (actualCapacity != -1 && actualCapacity <= dataCapacity)
            {
                optiVersion = size;
                return bestTuple;
            }

            if (size >= maxVersion)
            {
                string msg = StringTable.GetCachedString(-809515030);
                if (actualCapacity != -1)
                    msg = StringTable.GetCachedString(-809515069) + actualCapacity.ToString() + StringTable.GetCachedString(-809515579) + dataCapacity.ToString() + StringTable.GetCachedString(-809515086);

                throw new Exception(msg);
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Will try all of the possible encodings and return the minimal 
    /// @param data The data to encode
    /// @return The encoding optimized for the data
    /// </summary>
    private FieldVariant[] CalcOptimalEncoding(int[] encodingData, int size)
    {
        FieldVariant[] ef = new FieldVariant[] { FieldVariant.LongVariantC, FieldVariant.LongVariantB, FieldVariant.LongVariantA, FieldVariant.LongVariantD, FieldVariant.LongVariantE, FieldVariant.LongVariantF };
        int count = ef.Length;
        FieldVariant[,] encodings;
        int i = 0, k = 0, l = 0;
        int code;

        int[] headerSizes = new int[count];
        int[] encodingLengths;
        for (k = 0; k < count; k++)
        {
            // Each header is 3 bits plus the GetTableValue(size) bits, scaled by 6.
            headerSizes[k] = (3 + ef[k].GetTableValue(size)) * 6;
        }

        encodings = new FieldVariant[encodingData.Length, count];
        // Costs start at the header sizes, as if every segment type were already opened before the
        // first character.
        int[] encodingSize = (int[])headerSizes.Clone();

        for (i = 0; i < encodingData.Length; i++)
        {
            code = encodingData[i];
            encodingLengths = new int[count];

            // A Kanji value does not fit in the 8 bits of a byte.
            if (code != -1001 && code != -1002 && !IsShiftJisChar(code))
            {
                encodingLengths[0] = encodingSize[0] + 48;
                encodings[i, 0] = ef[0];
            }

            // FNC1 after the first position costs as an alphanumeric character; at position 0 it
            // feeds only state F, at no extra cost.
            if (IsCode39Char(code) || (code == -1001 && i > 0))
            {
                encodingLengths[1] = encodingSize[1] + 33;
                encodings[i, 1] = ef[1];
            }

            if (IsDecimalDigit(code))
            {
                encodingLengths[2] = encodingSize[2] + 20;
                encodings[i, 2] = ef[2];
            }

            if (IsShiftJisChar(code))
            {
                encodingLengths[3] = encodingSize[3] + 78;
                encodings[i, 3] = ef[3];
            }

            if (code == -1002)
            {
                // An ECI costs its designator width; e.g. number 1000 costs 16 bits, which is 96
                // in sixths.
                encodingLengths[4] = encodingSize[4] + getBitStreamCodeLength(EmbeddedNumbers[i]) * 6;
                encodings[i, 4] = ef[4];
            }

            if (code == -1001 && i == 0)
            {
                encodingLengths[5] = encodingSize[5];
                encodings[i, 5] = ef[5];
            }

            // Relaxation: state k may instead end state l's segment, rounded up to whole bits, and
            // open a k header; the cheaper option wins. Every code is accepted by at least one
            // state above, so afterwards every state has a variant. For example, l at 40 with a k
            // header of 72 gives (40 + 5) / 6 * 6 + 72 = 114.
            for (k = 0; k < count; k++)
            {
                for (l = 0; l < count; l++)
                {
                    int newSize = (encodingLengths[l] + 5) / 6 * 6 + headerSizes[k];
                    if (encodings[i, l] != null)
                    {
                        if (encodings[i, k] == null || newSize < encodingLengths[k])
                        {
                            encodingLengths[k] = newSize;
                            encodings[i, k] = ef[l];
                        }
                    }
                }
            }
            // This character's costs become the starting point for the next character.
            encodingSize = encodingLengths;
        }

        FieldVariant encodeFormat = null;
        int size0 = 0;
        // Picks the cheapest final state; on a tie the earliest one in ef order is kept.
        for (l = 0; l < count; l++)
        {
            if (encodeFormat == null || encodingSize[l] < size0)
            {
                size0 = encodingSize[l];
                encodeFormat = ef[l];
            }
        }

        FieldVariant[] encodingOptimized = new FieldVariant[encodingData.Length];

        // Backtracks from the last character. The variant recorded for the current state becomes
        // that character's variant and also the state to look up at the previous character.
        for (i = encodingOptimized.Length - 1; i >= 0; i--)
        {
            for (k = 0; k < count; k++)
            {
                if (ef[k] == encodeFormat)
                {
                    encodeFormat = encodings[i, k];
                    encodingOptimized[i] = encodeFormat;
                    break;
                }
            }
        }
        return encodingOptimized;
    }

    /// <summary>
    /// Collapses the per-character variants into runs and creates one SymbolInfo per run with its
    /// length. For example, A, A, A, C, C gives a run of 3 through CreateSquareSymbol and a run of
    /// 2 through CreateVariantA. An ECI run is created from the EmbeddedNumbers entry at the run's
    /// start, and an FNC1 run carries no length. Empty input throws ArgumentOutOfRangeException.
    /// </summary>
    List<SymbolInfo> GetKanjiEncodingTuple(int[] encodingData, FieldVariant[] encodingOptimized)
    {
        //Length of sequence given by the user
        if (encodingData.Length == 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetCachedString(-809515125));
        }

        //Init Tuple's list
        List<SymbolInfo> tuples = new List<SymbolInfo>();

        //Get Format of first test
        FieldVariant currFormat = encodingOptimized[0];

        //Init vars
        int idxStart = 0;
        // i starts at 1 because the run beginning at index 0 is already open; reaching the data
        // length flushes the final run.
        int i = 1;

        //Iterate the complete data input
        while (true)
        {
            //Check if the current mode has changed, or we have reached the end
            if (i >= encodingData.Length || encodingOptimized[i] != currFormat)
            {
                //Check Current Format and add appropiate tuple...
                if (currFormat == FieldVariant.LongVariantC)
                {
                    tuples.Add(SymbolInfo.CreateVariantA(i - idxStart, true));
                }
                else if (currFormat == FieldVariant.LongVariantA)
                {
                    tuples.Add(SymbolInfo.CreateSquareSymbol(i - idxStart, true));
                }
                else if (currFormat == FieldVariant.LongVariantB)
                {
                    tuples.Add(SymbolInfo.CreateRectangularSymbol(i - idxStart, true));
                }
                else if (currFormat == FieldVariant.LongVariantD)
                {
                    tuples.Add(SymbolInfo.CreateVariantB(i - idxStart, true));
                }
                else if (currFormat == FieldVariant.LongVariantE)
                {
                    tuples.Add(SymbolInfo.CreateNumericSymbol(EmbeddedNumbers[idxStart], true));
                }
                else if (currFormat == FieldVariant.LongVariantF)
                {
                    tuples.Add(SymbolInfo.CreateCompactSymbol(true));
                }

                //Stop iteration when last mode is added
                if (i >= encodingData.Length)
                    break;

                // The next run starts at the first character whose variant differs.
                currFormat = encodingOptimized[i];
                idxStart = i;
            }
            i++;
        }
        return tuples;
    }
}
