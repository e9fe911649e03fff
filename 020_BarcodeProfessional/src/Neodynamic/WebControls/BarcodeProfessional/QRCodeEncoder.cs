/*
 * Turns the control's value text into a QR Code module grid, then into drawable rectangles.
 * ResetBarCollection checks the text and calls BuildRectangles, which first runs Encode. Encode
 * splits the input codes into mode segments in one of two ways: a cost search (EncodeAuto with
 * FindOptimalSegments, ComputeModeSequence and BuildSegments) or a rule-based walk driven by
 * ChooseMode (EncodeWithMode). Both yield parallel lists of bit widths and values plus a version.
 * Encode then makes codewords, adds Reed–Solomon blocks, lays function patterns and data into the
 * inherited blockLengths grid, masks it and writes format bits; BuildRectangles reads that grid
 * afterwards. While encoding runs, the inherited field version holds the current mode constant,
 * not the symbol version.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.WebControls.BarcodeProfessional
{

    internal partial class QRCodeEncoder : QrCodeBase
    {
        /// <summary>
        /// Internal mode tags kept in the inherited version field during encoding. A negated tag in
        /// the width list marks a character-count slot whose width GetCountIndicatorLength sets
        /// later. These are not the 4-bit mode indicators written into the symbol, which are 1, 2,
        /// 4 and 8.
        /// </summary>
        const int ModeNone = -1;
        const int ModeAlphanumeric = 1;
        const int ModeNumeric = 2;
        const int ModeByte = 3;
        const int ModeKanji = 4;

        /// <summary>
        /// Running vertical offset. BuildRectangles resets it to zero and advances it by moduleSize
        /// per grid row, so it ends at dataBlockCount × moduleSize.
        /// </summary>
        double yPosition;

        /// <summary>
        /// Total codewords (data plus error correction) per version, indexed by version number with
        /// slot 0 unused. Encode sizes the interleaved codeword array from it; version 1, for
        /// example, gives 26.
        /// </summary>
        static readonly int[] TotalCodewords = new int[]
        { 0, 26, 44, 70, 100, 134, 172, 196, 242, 292, 346,
            404, 466, 532, 581, 655, 733, 815, 901, 991, 1085, 1156,
            1258, 1364, 1474, 1588, 1706, 1828, 1921, 2051, 2185, 2323, 2465,
            2611, 2761, 2876, 3034, 3196, 3362, 3532, 3706
        };

        /// <summary>
        /// Data capacity in bits, indexed first by the error correction level cast to int, then by
        /// version (column 0 unused). Row 0 holds the largest capacities and row 3 the smallest;
        /// version 1 gives 152, 128, 104 and 72 bits, which is 19, 16, 13 and 9 codewords.
        /// EncodeWithMode picks the first version whose entry holds its bit estimate. Both encoders
        /// report this table's entry for the final version as the capacity.
        /// </summary>
        static readonly int[,] DataBitsCapacity = new int[4, 41]
        {
            { 0, 152, 272, 440, 640, 864, 1088, 1248, 1552, 1856, 2192,
 2592, 2960, 3424, 3688, 4184, 4712, 5176, 5768, 6360, 6888, 7456, 8048, 8752, 9392, 10208, 10960, 11744, 12248, 13048, 13880, 14744, 15640, 16568, 17528, 18448, 19472, 20528, 21616, 22496, 23648 },
            {
 0, 128, 224, 352, 512, 688, 864, 992, 1232, 1456, 1728,
 2032, 2320, 2672, 2920, 3320, 3624, 4056, 4504, 5016, 5352, 5712, 6256, 6880, 7312, 8000, 8496, 9024, 9544, 10136, 10984, 11640, 12328, 13048, 13800, 14496, 15312, 15936, 16816, 17728, 18672
            },
            {
 0, 104, 176, 272, 384, 496, 608, 704, 880, 1056, 1232,
 1440, 1648, 1952, 2088, 2360, 2600, 2936, 3176, 3560, 3880, 4096, 4544, 4912, 5312, 5744, 6032, 6464, 6968, 7288, 7880, 8264, 8920, 9368, 9848, 10288, 10832, 11408, 12016, 12656, 13328
            },
            { 0, 72, 128, 208, 288,
 368, 480, 528, 688, 800, 976, 1120, 1264, 1440, 1576, 1784, 2024, 2264, 2504, 2728, 3080, 3248, 3536, 3712, 4112, 4304, 4768, 5024, 5288, 5608, 5960, 6344, 6760, 7208, 7688, 7888, 8432, 8768, 9136, 9776, 10208 }
        };

        /// <summary>
        /// Block layouts indexed by (version - 1) * 4 + level. Each entry holds one or two triples,
        /// and Encode reads every triple in the order block count, data codewords per block, error
        /// correction codewords per block.
        /// </summary>
        static readonly int[][] BlockStructure;

        /// <summary>
        /// Alignment center coordinates, seven slots per version starting at version 2, read at
        /// (version - 2) * 7 + index. Only the first AlignmentPositionCounts[version - 1] slots of
        /// a version are read.
        /// </summary>
        static readonly int[] AlignmentPositions;

        /// <summary>
        /// Number of alignment coordinates in use per version, indexed by version - 1. Encode
        /// treats every pair of those coordinates as a candidate pattern center.
        /// </summary>
        static readonly int[] AlignmentPositionCounts;

        /// <summary>
        /// Fifteen-character format bit strings. Encode reads one at ((level ^ 1) * 8) + mask, and
        /// PlaceFormatInformation writes it starting from its last character.
        /// </summary>
        private readonly static string[] FormatStrings = new string[] {
            "101010000010010", "101000100100101", "101111001111100", "101101101001011", "100010111111001", "100000011001110", "100111110010111", "100101010100000", "111011111000100", "111001011110011", "111110110101010", "111100010011101", "110011000101111", "110001100011000", "110110001000001", "110100101110110", "001011010001001", "001001110111110",
            "001110011100111", "001100111010000", "000011101100010", "000001001010101", "000110100001100", "000100000111011", "011010101011111", "011000001101000", "011111100110001", "011101000000110", "010010010110100", "010000110000011",
            "010111011011010", "010101111101101"};

        /// <summary>
        /// Column of each of the 15 format bits near the top-left finder. PlaceFormatInformation
        /// pairs it by index with FormatInfoY to form the row-major cell index.
        /// </summary>
        static readonly byte[] FormatInfoX;

        /// <summary>
        /// Row coordinates matching FormatInfoX entry for entry.
        /// </summary>
        static readonly byte[] FormatInfoY;

        /// <summary>
        /// Requested symbol version, where QRCodeVersion.Auto lets the encoder choose. Encode
        /// writes the version it settles on back into this field. A fixed value smaller than the
        /// version the data needs raises BarcodeException 15000.
        /// </summary>
        QRCodeVersion qrVersion;
        public QRCodeVersion GetVersion()
        {
            return qrVersion;
        }
        public void SetVersion(QRCodeVersion value)
        {
            qrVersion = value;
        }

        /// <summary>
        /// Requested mask. Auto makes ApplyMask score all eight patterns; any other value forces
        /// that single pattern.
        /// </summary>
        QRCodeMask mask;
        public QRCodeMask GetMask()
        {
            return mask;
        }
        public void SetMask(QRCodeMask value)
        {
            mask = value;
        }

        /// <summary>
        /// Error correction codewords per block and block counts, both indexed [level, version].
        /// GetDataCodewordCapacity combines them with the module count to get the capacity the
        /// optimal segmenter tests against.
        /// </summary>
        readonly byte[,] ecCodewordsPerBlock;
        readonly byte[,] blockCounts;

        /// <summary>
        /// A null or empty value text is rejected with BarcodeException 10000 before the base
        /// collection is reset. The collection is then rebuilt from the newly encoded grid.
        /// </summary>
        internal override void ResetBarCollection()
        {
            if (GetValueText() == null || GetValueText().Length == 0)
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);

            base.ResetBarCollection();
            BuildRectangles();
        }

        /// <summary>
        /// Runs Encode, then walks the module grid row by row and adds a rectangle for each cell
        /// whose code IsControlMode accepts. Column j maps to x = moduleSize * j and row i to y =
        /// moduleSize * i.
        /// </summary>
        protected virtual void BuildRectangles()
        {
            int i, j;

            Encode();

            yPosition = 0;
            double xdi;
            int tmp = 0;

            xdi = yPosition;
            // With zero bar spacing each accepted module is one square of side moduleSize; row 2,
            // column 3 lands at (3 * moduleSize, 2 * moduleSize).
            if (GetBarSpacing() == 0)
            {
                for (i = 0; i < dataBlockCount; i++)
                {
                    for (j = 0; j < ecBlockCount; j++)
                    {
                        tmp = blockLengths[(i * ecBlockCount) + j];
                        if (IsControlMode(tmp))
                            AddRectangle(0 + moduleSize * j, xdi + moduleSize * i, moduleSize);
                    }

                    yPosition += moduleSize;
                }
            }
            else
            {
                // Non-zero spacing shifts every row down by the spacing and lets each accepted
                // module grow toward its neighbours. The spacing may be negative, which is why the
                // filler strip width uses Math.Abs.
                xdi += GetBarSpacing();

                int XTL, XT, XL;

                XTL = 0;
                XT = 0;
                XL = 0;

                for (i = 0; i < dataBlockCount; i++)
                {
                    for (j = 0; j < ecBlockCount; j++)
                    {
                        tmp = blockLengths[(i * ecBlockCount) + j];
                        if (IsControlMode(tmp))
                        {
                            // XT is the module above, XL the one to the right and XTL the one
                            // above-right. Positions outside the grid are taken as code 0.
                            if (i > 0)
                                XT = blockLengths[((i - 1) * ecBlockCount) + j];
                            else
                                XT = 0;


                            if (j < ecBlockCount - 1)
                                XL = blockLengths[(i * ecBlockCount) + j + 1];
                            else
                                XL = 0;

                            if ((i > 0) && (j < ecBlockCount - 1))
                                XTL = blockLengths[((i - 1) * ecBlockCount) + j + 1];
                            else
                                XTL = 0;

                            // Neither the module above nor the one to the right is accepted, so
                            // the rectangle starts one spacing higher and is one spacing wider and
                            // taller.
                            if (!IsControlMode(XT) && !IsControlMode(XL))
                            {
                                barCollection.GetRectangles().Add(new ModuleRectangle(0 + moduleSize * j, xdi + moduleSize * i - GetBarSpacing(), moduleSize + GetBarSpacing(), moduleSize + GetBarSpacing()));
                            }
                            else if (!IsControlMode(XT) && IsControlMode(XL))
                            {
                                // Only the right neighbour is accepted, so the rectangle grows
                                // upward by the spacing but keeps its width.
                                barCollection.GetRectangles().Add(new ModuleRectangle(0 + moduleSize * j, xdi + moduleSize * i - GetBarSpacing(), moduleSize, moduleSize + GetBarSpacing()));
                            }
                            else if (IsControlMode(XT) && !IsControlMode(XL))
                            {
                                // Only the neighbour above is accepted, so the rectangle grows to
                                // the right but not upward.
                                barCollection.GetRectangles().Add(new ModuleRectangle(0 + moduleSize * j, xdi + moduleSize * i, moduleSize + GetBarSpacing(), moduleSize));
                            }
                            else if (!IsControlMode(XTL))
                            {
                                // Both neighbours are accepted but the above-right one is not. The
                                // module grows right, and a second strip |spacing| wide and
                                // moduleSize + spacing tall fills the gap, starting one spacing
                                // above the row.
                                barCollection.GetRectangles().Add(new ModuleRectangle(0 + moduleSize * j, xdi + moduleSize * i, moduleSize + GetBarSpacing(), moduleSize));
                                barCollection.GetRectangles().Add(new ModuleRectangle(0 + moduleSize * j + moduleSize + GetBarSpacing(), xdi + moduleSize * i - GetBarSpacing(), Math.Abs(GetBarSpacing()), moduleSize + GetBarSpacing()));
                            }
                            else
                            {
                                // All three neighbours are accepted, so a plain square is drawn.
                                barCollection.GetRectangles().Add(new ModuleRectangle(0 + moduleSize * j, xdi + moduleSize * i, moduleSize, moduleSize));
                            }
                        }
                    }

                    yPosition += moduleSize;
                }
            }

        }

        /// <summary>
        /// Rule-based segmentation used when a fixed encoding mode is set. It builds two parallel
        /// lists: switchCodes holds bit widths and switchValues the values to write at those
        /// widths. A negative width (-mode) marks a character-count slot; its value starts at -1
        /// and receives the count when the segment closes. It then estimates the total bits and
        /// picks the smallest fitting version. dataCodewords receives that version's
        /// DataBitsCapacity entry, which is in bits.
        /// </summary>
        QRCodeVersion EncodeWithMode(out List<int> switchCodes, out List<int> switchValues, out int dataCodewords)
        {
            List<int> switchCodesL = new List<int>();
            List<int> switchValuesL = new List<int>();
            int switchPos = 0;

            // EncData is the input length. switchPos is the read position shared by inputCodes and
            // eciPositions, which use the same indices.
            int EncData = inputCodes.Length;
            int numChars = 0;
            int k, i_kCount;
            int lsb, msb;
            bool reevaluate;

            // A -1002 code marks an ECI escape whose number sits in eciPositions at the same
            // index. It is written as mode indicator 7 in 4 bits, then a designator: 0 plus 7 bits
            // up to 127, binary 10 plus 14 bits up to 16383, otherwise binary 110 plus 21 bits.
            // ECI 26, for example, becomes widths 4, 1, 7 with values 7, 0, 26.
            if (inputCodes[switchPos] == -1002)
            {
                switchCodesL.Add(4);
                switchValuesL.Add(7);
                if (eciPositions[switchPos] <= 127)
                {
                    switchCodesL.Add(1);
                    switchValuesL.Add(0);
                    switchCodesL.Add(7);
                    switchValuesL.Add(eciPositions[switchPos]);
                }
                else if (eciPositions[switchPos] > 127 && eciPositions[switchPos] <= 16383)
                {
                    switchCodesL.Add(2);
                    switchValuesL.Add(2);
                    switchCodesL.Add(14);
                    switchValuesL.Add(eciPositions[switchPos]);
                }
                else
                {
                    switchCodesL.Add(3);
                    switchValuesL.Add(6);
                    switchCodesL.Add(21);
                    switchValuesL.Add(eciPositions[switchPos]);
                }

                switchPos++;

            }

            // A -1001 code right after the optional ECI writes mode indicator 5 and is consumed.
            // Later -1001 codes are left to the mode branches; byte mode writes them as 0x1D.
            if (inputCodes[switchPos] == -1001)
            {
                switchCodesL.Add(4);
                switchValuesL.Add(5);

                switchPos++;

            }

            if (encodingMode == QRCodeEncoding.Auto)
            {
                version = ChooseMode(switchPos);
            }
            else
            {
                // A fixed mode is kept only if the first data character fits it. Otherwise
                // ChooseMode picks a mode and encodingMode is rewritten to match, so the new mode
                // also steers the rest of this walk.
                reevaluate = false;

                if (encodingMode == QRCodeEncoding.Numeric)
                {
                    if (!IsNumeric(inputCodes[switchPos]))
                    {
                        version = ChooseMode(switchPos);
                        reevaluate = true;
                    }
                }
                else if (encodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsAlphanumeric(inputCodes[switchPos]))
                    {
                        version = ChooseMode(switchPos);
                        reevaluate = true;
                    }
                }
                else if (encodingMode == QRCodeEncoding.Byte)
                {
                    // Byte mode accepts every code except Kanji, so only a Kanji first character
                    // forces a change.
                    if (IsKanji(inputCodes[switchPos]))
                    {
                        version = ChooseMode(switchPos);
                        reevaluate = true;
                    }
                }
                else if (encodingMode == QRCodeEncoding.Kanji && !IsKanji(inputCodes[switchPos]))
                {
                    version = ChooseMode(switchPos);
                    reevaluate = true;
                }

                if (reevaluate)
                {
                    if (version == ModeAlphanumeric)
                        encodingMode = QRCodeEncoding.AlphaNumeric;
                    else if (version == ModeByte)
                        encodingMode = QRCodeEncoding.Byte;
                    else if (version == ModeKanji)
                        encodingMode = QRCodeEncoding.Kanji;
                    else if (version == ModeNumeric)
                        encodingMode = QRCodeEncoding.Numeric;
                }
            }

            // Writes the 4-bit indicator for the starting mode: 2 alphanumeric, 4 byte, 8 Kanji, 1
            // numeric. The tests run in that order, and the first match sets version.
            if (encodingMode == QRCodeEncoding.AlphaNumeric || version == ModeAlphanumeric)
            {
                version = ModeAlphanumeric;
                switchCodesL.Add(4);
                switchValuesL.Add(2);
            }
            else if (encodingMode == QRCodeEncoding.Byte || version == ModeByte)
            {
                version = ModeByte;
                switchCodesL.Add(4);
                switchValuesL.Add(4);
            }
            else if (encodingMode == QRCodeEncoding.Kanji || version == ModeKanji)
            {
                version = ModeKanji;
                switchCodesL.Add(4);
                switchValuesL.Add(8);
            }
            else if (encodingMode == QRCodeEncoding.Numeric || version == ModeNumeric)
            {
                version = ModeNumeric;
                switchCodesL.Add(4);
                switchValuesL.Add(1);
            }

            // Opens the count slot for the first segment with width -version and value -1.
            // i_kCount keeps its index so the count can be patched in place later.
            switchCodesL.Add(-version);
            switchValuesL.Add(-1);

            i_kCount = switchValuesL.Count - 1;

            // Main walk over the input. Because version can change inside one pass, a pass may run
            // several mode blocks in turn. Each block either consumes one group of characters, or
            // closes the current segment (patching its count at i_kCount and resetting numChars)
            // and opens a new one chosen by ChooseMode.
            while (switchPos < EncData)
            {
                // An ECI escape mid-stream closes the running segment and writes the same
                // designator layout as at the start. It then reopens a segment in whatever mode
                // ChooseMode picks for the following code.
                if (inputCodes[switchPos] == -1002)
                {
                    switchCodesL[i_kCount] = -version;
                    switchValuesL[i_kCount] = numChars; numChars = 0;

                    switchCodesL.Add(4);
                    switchValuesL.Add(7);
                    if (eciPositions[switchPos] <= 127)
                    {
                        switchCodesL.Add(1);
                        switchValuesL.Add(0);
                        switchCodesL.Add(7);
                        switchValuesL.Add(eciPositions[switchPos]);
                    }
                    else if (eciPositions[switchPos] > 127 && eciPositions[switchPos] <= 16383)
                    {
                        switchCodesL.Add(2);
                        switchValuesL.Add(2);
                        switchCodesL.Add(14);
                        switchValuesL.Add(eciPositions[switchPos]);
                    }
                    else
                    {
                        switchCodesL.Add(3);
                        switchValuesL.Add(6);
                        switchCodesL.Add(21);
                        switchValuesL.Add(eciPositions[switchPos]);
                    }

                    switchPos++;

                    version = ChooseMode(switchPos);

                    if (version == ModeAlphanumeric)
                    {
                        switchCodesL.Add(4);
                        switchValuesL.Add(2);
                    }
                    else if (version == ModeByte)
                    {
                        switchCodesL.Add(4);
                        switchValuesL.Add(4);
                    }
                    else if (version == ModeKanji)
                    {
                        switchCodesL.Add(4);
                        switchValuesL.Add(8);
                    }
                    else if (version == ModeNumeric)
                    {
                        switchCodesL.Add(4);
                        switchValuesL.Add(1);
                    }

                    switchCodesL.Add(-version);
                    switchValuesL.Add(-1);

                    i_kCount = switchValuesL.Count - 1;

                }

                // Numeric mode packs digits as code - 48: three at a time in 10 bits, a trailing
                // pair in 7 bits, a lone digit in 4 bits. For example, '1','2','3' gives 123 in 10
                // bits, and a leftover '4','5' gives 45 in 7 bits.
                if (version == ModeNumeric)
                {
                    if (IsNumeric(inputCodes[switchPos]))
                    {
                        if (switchPos + 1 < EncData && IsNumeric(inputCodes[switchPos + 1]))
                        {

                            if (switchPos + 2 < EncData && IsNumeric(inputCodes[switchPos + 2]))
                            {
                                switchCodesL.Add(10);
                                switchValuesL.Add((inputCodes[switchPos] - 48) * 100
                                                + (inputCodes[switchPos + 1] - 48) * 10
                                                + (inputCodes[switchPos + 2] - 48));


                                numChars += 3;

                                switchPos += 3;
                            }
                            else
                            {
                                switchCodesL.Add(7);
                                switchValuesL.Add((inputCodes[switchPos] - 48) * 10
                                                 + (inputCodes[switchPos + 1] - 48));

                                numChars += 2;

                                switchPos += 2;
                            }
                        }
                        else
                        {

                            switchCodesL.Add(4);
                            switchValuesL.Add((inputCodes[switchPos] - 48));

                            numChars++;

                            switchPos++;

                        }
                    }
                    else
                    {
                        // A non-digit ends the numeric segment: its count goes into the saved
                        // slot, and a new segment starts in the mode ChooseMode picks.
                        switchCodesL[i_kCount] = -ModeNumeric;

                        switchValuesL[i_kCount] = numChars;

                        numChars = 0;

                        version = ChooseMode(switchPos);

                        if (version == ModeAlphanumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(2);
                        }
                        else if (version == ModeByte)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(4);
                        }
                        else if (version == ModeKanji)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(8);
                        }
                        else if (version == ModeNumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(1);
                        }

                        switchCodesL.Add(-version);
                        switchValuesL.Add(-1);

                        i_kCount = switchValuesL.Count - 1;

                    }

                }

                // With alphanumeric fixed, the mode holds while characters pass IsAlphanumeric.
                // Otherwise ChooseMode is asked at every step, so a run of 13 digits, for example,
                // can switch to numeric.
                if (version == ModeAlphanumeric)
                {
                    if (encodingMode == QRCodeEncoding.AlphaNumeric)
                    {
                        if (!IsAlphanumeric(inputCodes[switchPos]))
                        {
                            version = ChooseMode(switchPos);
                        }
                    }
                    else
                    {
                        version = ChooseMode(switchPos);
                    }

                    // Alphanumeric pairs are packed as first * 45 + second in 11 bits, and a last
                    // single value in 6 bits; values 10 and 11 give 10 * 45 + 11 = 461.
                    if (version == ModeAlphanumeric)
                    {
                        if (switchPos + 1 < EncData && IsAlphanumeric(inputCodes[switchPos + 1]))
                        {

                            switchCodesL.Add(11);
                            switchValuesL.Add(GetAlphanumericValue(inputCodes[switchPos]) * 45 + GetAlphanumericValue(inputCodes[switchPos + 1]));

                            numChars += 2;

                            switchPos += 2;

                        }
                        else
                        {
                            switchCodesL.Add(6);
                            switchValuesL.Add((GetAlphanumericValue(inputCodes[switchPos])));

                            numChars++;

                            switchPos++;

                        }
                    }
                    else
                    {
                        switchCodesL[i_kCount] = -ModeAlphanumeric;

                        switchValuesL[i_kCount] = numChars;

                        numChars = 0;

                        version = ChooseMode(switchPos);

                        if (version == ModeAlphanumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(2);
                        }
                        else if (version == ModeByte)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(4);
                        }
                        else if (version == ModeKanji)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(8);
                        }
                        else if (version == ModeNumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(1);
                        }

                        switchCodesL.Add(-version);
                        switchValuesL.Add(-1);

                        i_kCount = switchValuesL.Count - 1;

                    }

                }

                // With byte fixed, byte mode is left only on a Kanji code. Otherwise ChooseMode
                // may switch away when 11 alphanumeric or 6 numeric codes follow.
                if (version == ModeByte)
                {
                    if (encodingMode == QRCodeEncoding.Byte)
                    {
                        if (IsKanji(inputCodes[switchPos]))
                        {
                            version = ChooseMode(switchPos);
                        }
                    }
                    else
                    {
                        version = ChooseMode(switchPos);
                    }

                    if (version == ModeByte)
                    {
                        // Each byte takes 8 bits, and a -1001 code is written as 0x1D.
                        switchCodesL.Add(8);
                        switchValuesL.Add(inputCodes[switchPos] == -1001 ? 0x1D : inputCodes[switchPos]);

                        numChars++;

                        switchPos++;
                    }
                    else
                    {
                        switchCodesL[i_kCount] = -ModeByte;
                        switchValuesL[i_kCount] = numChars; numChars = 0;

                        version = ChooseMode(switchPos);

                        if (version == ModeAlphanumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(2);
                        }
                        else if (version == ModeByte)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(4);
                        }
                        else if (version == ModeKanji)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(8);
                        }
                        else if (version == ModeNumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(1);
                        }
                        switchCodesL.Add(-version);
                        switchValuesL.Add(-1);

                        i_kCount = switchValuesL.Count - 1;

                    }


                }

                // With Kanji fixed, Kanji mode is left only on a non-Kanji code; otherwise
                // ChooseMode decides at each character.
                if (version == ModeKanji)
                {
                    if (encodingMode == QRCodeEncoding.Kanji)
                    {
                        if (!IsKanji(inputCodes[switchPos]))
                        {
                            version = ChooseMode(switchPos);
                        }
                    }
                    else
                    {
                        version = ChooseMode(switchPos);
                    }

                    if (version == ModeKanji)
                    {
                        // Kanji codes from 33088 to 40956 are reduced by 33088, all others by
                        // 49472. The result is packed as high byte * 192 + low byte in 13 bits.
                        // Example: 37727 becomes 4639, high byte 18 and low byte 31, so 18 * 192 +
                        // 31 = 3487.
                        k = inputCodes[switchPos];
                        if (k >= 33088 && k <= 40956)
                        {
                            k -= 33088;
                        }
                        else
                        {
                            k -= 49472;
                        }

                        lsb = k & 0x00FF;

                        msb = (k >> 8);

                        switchCodesL.Add(13);
                        switchValuesL.Add(msb * 192 + lsb);

                        numChars++;

                        switchPos++;
                    }
                    else
                    {
                        switchCodesL[i_kCount] = -ModeKanji;
                        switchValuesL[i_kCount] = numChars;
                        numChars = 0;

                        version = ChooseMode(switchPos);

                        if (version == ModeAlphanumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(2);
                        }
                        else if (version == ModeByte)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(4);
                        }
                        else if (version == ModeKanji)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(8);
                        }
                        else if (version == ModeNumeric)
                        {
                            switchCodesL.Add(4);
                            switchValuesL.Add(1);
                        }

                        switchCodesL.Add(-version);
                        switchValuesL.Add(-1);

                        i_kCount = switchValuesL.Count - 1;
                    }

                }

            }

            // Stores the count of the last open segment; every earlier slot was filled when its
            // segment closed.
            switchValuesL[i_kCount] = numChars;

            // Estimates the stream length. Non-negative widths are added as they are, and each
            // count slot is charged its version 1–9 width (10, 9, 8, 8). CV, BV, lg10qrv and JV
            // count the numeric, alphanumeric, byte and Kanji slots so wider counts can be added
            // per version range.
            int totalBits = 0;
            int CV = 0, BV = 0, JV = 0, lg10qrv = 0;
            int i_switchCodesCount = switchCodesL.Count;


            for (int i_k = 0; i_k < i_switchCodesCount; i_k++)
            {

                if (switchCodesL[i_k] < 0)
                {
                    if (switchCodesL[i_k] == -ModeNumeric)
                    {
                        totalBits += 10;

                        CV++;
                    }
                    else if (switchCodesL[i_k] == -ModeAlphanumeric)
                    {
                        totalBits += 9;

                        BV++;
                    }
                    else if (switchCodesL[i_k] == -ModeByte)
                    {
                        totalBits += 8;

                        lg10qrv++;
                    }
                    else if (switchCodesL[i_k] == -ModeKanji)
                    {
                        totalBits += 8;

                        JV++;
                    }
                }
                else
                {
                    totalBits += switchCodesL[i_k];
                }
            }

            QRCodeVersion qrv = QRCodeVersion.Auto;
            int fdcc = (int)errorCorrectionLevel;
            int tmpQRV = 0;
            int tmpLGQPV = 0;

            // Scans versions upward. From version 10 it adds 2 extra bits per numeric,
            // alphanumeric and Kanji slot and 8 per byte slot; from version 27 it adds 4, 4, 8 and
            // 4, matching GetCountIndicatorLength. One 3-digit numeric segment needs 4 + 10 + 10 =
            // 24 bits and fits version 1 at every level.
            for (int ver = 1; ver <= 40; ver++)
            {
                if (ver >= 10 && ver <= 26)
                {
                    tmpLGQPV = CV * 2 + BV * 2 + lg10qrv * 8 + JV * 2;
                }
                else if (ver >= 27)
                {
                    tmpLGQPV = CV * 4 + BV * 4 + lg10qrv * 8 + JV * 4;
                }

                if (DataBitsCapacity[fdcc, ver] >= totalBits + tmpLGQPV)
                {
                    tmpQRV = DataBitsCapacity[fdcc, ver];
                    qrv = (QRCodeVersion)ver;
                    break;
                }
            }

            // No version up to 40 holds the estimate, so BarcodeException 15000 is thrown.
            if (qrv == QRCodeVersion.Auto)
            {
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);
            }

            // A fixed version below the one found is rejected with 15000. A larger fixed version
            // replaces the found one, and the capacity is then read for the final version.
            if (qrVersion != QRCodeVersion.Auto && qrVersion < qrv)
            {
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);
            }

            if (qrv <= qrVersion)
            {
                qrv = qrVersion;
            }

            qrVersion = qrv;

            tmpQRV = DataBitsCapacity[fdcc, (int)qrVersion];

            switchCodes = switchCodesL;
            switchValues = switchValuesL;
            dataCodewords = tmpQRV;

            return qrVersion;
        }

        /// <summary>
        /// Cost-based segmentation for Auto mode. FindOptimalSegments returns the mode runs and,
        /// through its out value, the smallest version they fit. The runs are then written into the
        /// same parallel width/value lists EncodeWithMode builds, with the same per-mode packing. A
        /// -1 version returns Auto with empty lists, which Encode reports as 15000.
        /// </summary>
        QRCodeVersion EncodeAuto(out List<int> switchCodes, out List<int> switchValues, out int dataCodewords)
        {
            List<DataSegment> segments;
            int error;

            segments = FindOptimalSegments(inputCodes, (int)errorCorrectionLevel, out error);

            if (error == -1)
            {
                switchCodes = new List<int>();
                switchValues = new List<int>();
                dataCodewords = 0;

                return QRCodeVersion.Auto;
            }

            QRCodeVersion qrV = (QRCodeVersion)error;

            List<int> switchCodesL = new List<int>();
            List<int> switchValuesL = new List<int>();
            int numChars = 0;
            int iK = 0;
            int iKCount;
            int switchPos = 0;
            int k, lsb, msb;

            // version starts at 0 so an ECI segment before any data has no segment to close; after
            // that it tracks the mode of the current data segment.
            version = 0;

            foreach (DataSegment seg in segments)
            {
                // An ECI segment first closes any data segment whose count slot still reads -1,
                // then writes mode 7 and the designator exactly as EncodeWithMode does. switchPos
                // steps past the escape code so it stays aligned with inputCodes.
                if (seg.GetMode() == ErrorCorrectionLevel.Level4)
                {
                    if (version > 0 && switchValuesL[iK] == -1)
                    {
                        switchCodesL[iK] = -version;
                        switchValuesL[iK] = numChars;
                        numChars = 0;
                    }

                    switchCodesL.Add(4);
                    switchValuesL.Add(7);

                    if (eciPositions[switchPos] <= 127)
                    {
                        switchCodesL.Add(1);
                        switchValuesL.Add(0);
                        switchCodesL.Add(7);
                        switchValuesL.Add(eciPositions[switchPos]);
                    }
                    else if (eciPositions[switchPos] > 127 && eciPositions[switchPos] <= 16383)
                    {
                        switchCodesL.Add(2);
                        switchValuesL.Add(2);
                        switchCodesL.Add(14);
                        switchValuesL.Add(eciPositions[switchPos]);
                    }
                    else
                    {
                        switchCodesL.Add(3);
                        switchValuesL.Add(6);
                        switchCodesL.Add(21);
                        switchValuesL.Add(eciPositions[switchPos]);
                    }
                    switchPos++;
                }
                else if (seg.GetMode() == ErrorCorrectionLevel.Level5)
                {
                    // A FNC1 segment writes mode indicator 5 and steps over its -1001 code.
                    // ComputeModeSequence allows this segment only at index 0.
                    switchCodesL.Add(4);
                    switchValuesL.Add(5);
                    switchPos++;
                }
                else
                {
                    // Segment modes arrive as ErrorCorrectionLevel values: Level1 alphanumeric,
                    // Level0 numeric, Level2 byte and Level3 Kanji; Level4 and Level5 are handled
                    // above.
                    if (seg.GetMode() == ErrorCorrectionLevel.Level1)
                    {
                        version = ModeAlphanumeric;

                        switchCodesL.Add(4);
                        switchValuesL.Add(2);
                    }
                    else if (seg.GetMode() == ErrorCorrectionLevel.Level0)
                    {
                        version = ModeNumeric;

                        switchCodesL.Add(4);
                        switchValuesL.Add(1);
                    }
                    else if (seg.GetMode() == ErrorCorrectionLevel.Level2)
                    {
                        version = ModeByte;

                        switchCodesL.Add(4);
                        switchValuesL.Add(4);
                    }
                    else if (seg.GetMode() == ErrorCorrectionLevel.Level3)
                    {
                        version = ModeKanji;

                        switchCodesL.Add(4);
                        switchValuesL.Add(8);
                    }

                    switchCodesL.Add(-version);
                    switchValuesL.Add(-1);

                    iK = switchValuesL.Count - 1;

                    iKCount = seg.GetLength();


                    // Encodes exactly GetLength() characters with the same grouping as
                    // EncodeWithMode. kc advances once more for each extra character in a group,
                    // keeping it in step with switchPos. Characters are not re-checked here; their
                    // mode came from ComputeModeSequence.
                    for (int kc = 0; kc < iKCount; kc++)
                    {

                        if (version == ModeNumeric)
                        {
                            // Groups use only characters inside the segment: three when two more
                            // remain, else two, else one. A 7-digit segment yields groups of 3, 3
                            // and 1.
                            if (kc + 1 < iKCount)
                            {
                                if (kc + 2 < iKCount)
                                {
                                    switchCodesL.Add(10);
                                    switchValuesL.Add((inputCodes[switchPos] - 48) * 100
                                                    + (inputCodes[switchPos + 1] - 48) * 10
                                                    + (inputCodes[switchPos + 2] - 48));


                                    numChars += 3;

                                    switchPos += 3;
                                    kc += 2;
                                }
                                else
                                {
                                    switchCodesL.Add(7);
                                    switchValuesL.Add((inputCodes[switchPos] - 48) * 10
                                                     + (inputCodes[switchPos + 1] - 48));

                                    numChars += 2;

                                    switchPos += 2;
                                    kc++;
                                }
                            }
                            else
                            {

                                switchCodesL.Add(4);
                                switchValuesL.Add((inputCodes[switchPos] - 48));

                                numChars++;

                                switchPos++;

                            }
                        }
                        else if (version == ModeAlphanumeric)
                        {
                            // Alphanumeric pairs take 11 bits and a lone last character 6, as in
                            // EncodeWithMode.
                            if (kc + 1 < iKCount)
                            {
                                switchCodesL.Add(11);
                                switchValuesL.Add(GetAlphanumericValue(inputCodes[switchPos]) * 45 + GetAlphanumericValue(inputCodes[switchPos + 1]));

                                numChars += 2;

                                switchPos += 2;
                                kc++;
                            }
                            else
                            {
                                switchCodesL.Add(6);
                                switchValuesL.Add((GetAlphanumericValue(inputCodes[switchPos])));

                                numChars++;

                                switchPos++;

                            }
                        }
                        else if (version == ModeByte)
                        {
                            // Byte codes take 8 bits each, and -1001 is written as 0x1D.
                            switchCodesL.Add(8);
                            switchValuesL.Add(inputCodes[switchPos] == -1001 ? 0x1D : inputCodes[switchPos]);
                            numChars++;
                            switchPos++;
                        }
                        else if (version == ModeKanji)
                        {
                            // Same Kanji reduction and 13-bit packing as in EncodeWithMode.
                            k = inputCodes[switchPos];

                            if (k >= 33088 && k <= 40956)
                            {
                                k -= 33088;
                            }
                            else
                            {
                                k -= 49472;
                            }

                            lsb = k & 0x00FF;

                            msb = (k >> 8);

                            switchCodesL.Add(13);
                            switchValuesL.Add(msb * 192 + lsb);


                            numChars++;

                            switchPos++;
                        }
                    }


                    // Closes the segment by writing its mode and character count into the slot
                    // opened above.
                    switchCodesL[iK] = -version;
                    switchValuesL[iK] = numChars; numChars = 0;

                }

            }

            switchCodes = switchCodesL;
            switchValues = switchValuesL;
            // Capacity in bits at the version found. Encode rereads it when a larger fixed version
            // is requested.
            dataCodewords = DataBitsCapacity[(int)errorCorrectionLevel, (int)qrV];

            return qrV;

        }

        /// <summary>
        /// Builds the whole symbol into blockLengths, in a fixed order. The bit stream and capacity
        /// come first, then codewords and padding, then Reed–Solomon blocks and interleaving.
        /// Function patterns are laid down before data so the zigzag fill skips them. Masking and
        /// format bits come last, because the format string depends on the mask chosen.
        /// </summary>
        void Encode()
        {
            eccLevelIndex = (int)qrVersion;

            // inputCodes is checked after ParseEscapes runs on the value text; if it is null,
            // BarcodeException 10000 is thrown.
            ParseEscapes(GetValueText());

            if (inputCodes == null)
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);

            int bitPos;
            List<int> switchCodes = new List<int>();
            int m_qrv, i, k, j, totalCodewords, numBlocks, alignmentCount;
            int[,] newBlock, newBlockWithEC;
            StringBuilder sb;
            string bformated;
            int kj_tmp, kj_tmpCount;
            int[] lg10qr, lg9qr, allData;
            int numBlockGroups, blocksInGroup;
            bool start;
            string pBinaryCode;
            int tmpRow;
            QRCodeVersion qrv;
            int k_k1_tmp, ji, k_k2_tmp, k_k3_tmp;
            int mask_ref, code;
            string strtmp;
            int qrc_k1, qrc_k2, qrc_k3;
            int dataCodewords;

            List<int> switchValues = new List<int>();

            dataCodewords = 0;
            int fdcc;
            fdcc = (int)errorCorrectionLevel;



            // Auto mode: any exception from the segmenter, including its own too-long error,
            // becomes BarcodeException 15000, and so does an Auto result. A fixed version must not
            // be below the one found, and the capacity is reread for it.
            if (encodingMode == QRCodeEncoding.Auto)
            {
                qrv = QRCodeVersion.Auto;
                try
                {
                    qrv = EncodeAuto(out switchCodes, out switchValues, out dataCodewords);
                }
                catch (Exception)
                {
                    throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);

                }

                if (qrv == QRCodeVersion.Auto)
                {
                    throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);
                }

                if (qrVersion == QRCodeVersion.Auto)
                {
                    qrVersion = qrv;
                }
                else
                {
                    if (qrv > qrVersion)
                        throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);

                    dataCodewords = DataBitsCapacity[fdcc, (int)qrVersion];

                }

            }
            else
            {
                qrVersion = EncodeWithMode(out switchCodes, out switchValues, out dataCodewords);
            }

            // Records the final version in the control's property collection under a key taken
            // from the resource table.
            GetProperties().Add(ResourceStrings.GetString(2108204605), qrVersion);

            m_qrv = (int)qrVersion;

            // Replaces each negative width with the count-indicator width for the final version.
            // -ModeNumeric, for example, becomes 10, 12 or 14 bits for versions 1–9, 10–26 and
            // 27–40.
            for (i = 0; i < switchCodes.Count; i++)
            {
                if (switchCodes[i] < 0)
                {
                    if (switchCodes[i] == -ModeNumeric)
                    {
                        switchCodes[i] = GetCountIndicatorLength(m_qrv, ModeNumeric);
                    }
                    else if (switchCodes[i] == -ModeAlphanumeric)
                    {
                        switchCodes[i] = GetCountIndicatorLength(m_qrv, ModeAlphanumeric);
                    }
                    else if (switchCodes[i] == -ModeByte)
                    {
                        switchCodes[i] = GetCountIndicatorLength(m_qrv, ModeByte);
                    }
                    else if (switchCodes[i] == -ModeKanji)
                    {
                        switchCodes[i] = GetCountIndicatorLength(m_qrv, ModeKanji);
                    }
                }
            }
            sb = new StringBuilder();

            // Concatenates each value as a binary string of its width, giving the data bit stream
            // in order.
            for (int iSw = 0; iSw < switchCodes.Count; iSw++)
            {
                sb.Append(ToBinary(switchValues[iSw], switchCodes[iSw]));
            }


            // When the stream is shorter than the capacity in bits, it gets one resource string if
            // at least 4 bits of room remain. Otherwise it gets another resource string,
            // left-padded with '0' to the remaining room. Nothing is added once the stream fills
            // the capacity.
            if (dataCodewords > sb.Length)
            {
                if (dataCodewords - sb.Length >= 4)
                    sb.Append(ResourceStrings.GetString(2108221259));
                else if (dataCodewords - sb.Length < 4)
                    sb.Append(ResourceStrings.GetString(2108218394).PadLeft(dataCodewords - sb.Length, '0'));
            }


            // The split below reads 8 characters at a time, so the length must be a multiple of 8
            // first. The resource string is left-padded with '0' to 8 - (length % 8) characters;
            // at 27 bits it is padded to 5.
            if (sb.Length % 8 > 0)
            {
                sb.Append(ResourceStrings.GetString(2108218394).PadLeft(8 - (sb.Length % 8), '0'));
            }

            pBinaryCode = sb.ToString();

            // Each 8-character slice is parsed as a base-2 codeword and appended to the inherited
            // codewordList.
            for (bitPos = 0; bitPos < pBinaryCode.Length; bitPos += 8)
            {
                codewordList.Add(Convert.ToInt32(pBinaryCode.Substring(bitPos, 8), 2));
            }

            // dataCodewords holds bits, so dividing by 8 gives the codeword count. Missing
            // codewords are filled with 236 and 17 alternately, starting with 236. For example,
            // 152 bits give 19 codewords, and 15 written codewords receive 236, 17, 236, 17.
            int lgf_k = dataCodewords / 8;

            if (codewordList.Count < lgf_k)
            {
                byte c1 = 236, c2 = 0x11;
                int maxCount = lgf_k - codewordList.Count;
                start = true;
                for (j = 0; j < maxCount; j++)
                {
                    if (start)
                        codewordList.Add(c1);
                    else
                        codewordList.Add(c2);

                    start = !start;
                }
            }

            // Reed–Solomon arithmetic over GF(256) with primitive polynomial 285, which is x^8 +
            // x^4 + x^3 + x^2 + 1.
            totalCodewords = TotalCodewords[m_qrv];
            ReedSolomonEncoder enc = new ReedSolomonEncoder();
            enc.SetPrimitivePolynomial(285);
            // lg10qr is this version and level's block layout, read as one triple per block group.
            lg10qr = BlockStructure[((m_qrv - 1) * 4) + fdcc];
            numBlockGroups = lg10qr.Length / 3;
            qrc_k1 = 0;
            qrc_k2 = 0;
            lg9qr = null;
            kj_tmpCount = 0;
            allData = codewordList.ToArray();

            // Rows are as wide as the longest block's data: with two groups the second group's
            // data length lg10qr[4] sets the width. All cells start at -1 so unused positions are
            // skipped when interleaving.
            numBlocks = numBlockGroups > 1 ? lg10qr[0] + lg10qr[3] : lg10qr[0];

            newBlock = new int[numBlocks, numBlockGroups > 1 ? lg10qr[4] : lg10qr[1]];
            newBlockWithEC = new int[numBlocks, lg10qr[2]];
            for (i = 0; i < numBlocks; i++)
            {
                for (ji = 0; ji < newBlock.GetLength(1); ji++)
                {
                    newBlock[i, ji] = -1;
                }
                for (ji = 0; ji < newBlockWithEC.GetLength(1); ji++)
                {
                    newBlockWithEC[i, ji] = -1;
                }
            }

            tmpRow = 0;


            // Cuts allData into consecutive blocks, group by group, and adds qrc_k2 error
            // correction codewords to each. The generator is rebuilt per block, Encode receives
            // the qrc_k1 data codewords, and the check codewords are read from the tail of lg9qr.
            for (k = 0; k < numBlockGroups; k++)
            {
                blocksInGroup = lg10qr[k * 3];
                for (k_k1_tmp = 0; k_k1_tmp < blocksInGroup; k_k1_tmp++)
                {
                    qrc_k1 = lg10qr[k + 1 + (k * 2)];
                    qrc_k2 = lg10qr[k + 2 + (k * 2)];

                    lg9qr = new int[qrc_k1 + qrc_k2];
                    // kj_tmpCount is the read position in allData, advancing by each block's data
                    // length.
                    System.Array.Copy(allData, kj_tmpCount, lg9qr, 0, qrc_k1);
                    kj_tmpCount += qrc_k1;

                    enc.BuildGenerator(qrc_k2, 0);

                    enc.Encode(ref lg9qr, qrc_k1);

                    kj_tmp = 0;
                    while (kj_tmp < qrc_k1)
                    {
                        newBlock[tmpRow, kj_tmp] = lg9qr[kj_tmp];
                        kj_tmp++;
                    }

                    kj_tmp = 0;
                    while (kj_tmp < qrc_k2)
                    {
                        newBlockWithEC[tmpRow, kj_tmp] = lg9qr[qrc_k1 + kj_tmp];
                        kj_tmp++;
                    }

                    tmpRow++;
                }
            }

            // Interleaves column by column: first codeword of every block, then the second, and so
            // on, skipping -1 cells. Error correction codewords follow in the same way, filling
            // all totalCodewords slots.
            ecBlockSizes = new int[totalCodewords];

            kj_tmpCount = 0;
            for (k_k2_tmp = 0; k_k2_tmp < newBlock.GetLength(1); k_k2_tmp++)
            {
                for (k_k3_tmp = 0; k_k3_tmp < numBlocks; k_k3_tmp++)
                {
                    if (newBlock[k_k3_tmp, k_k2_tmp] > -1)
                    {
                        ecBlockSizes[kj_tmpCount] = newBlock[k_k3_tmp, k_k2_tmp];
                        kj_tmpCount++;
                    }
                }
            }
            for (k_k2_tmp = 0; k_k2_tmp < newBlockWithEC.GetLength(1); k_k2_tmp++)
            {
                for (k_k3_tmp = 0; k_k3_tmp < numBlocks; k_k3_tmp++)
                {
                    if (newBlockWithEC[k_k3_tmp, k_k2_tmp] > -1)
                    {
                        ecBlockSizes[kj_tmpCount] = newBlockWithEC[k_k3_tmp, k_k2_tmp];
                        kj_tmpCount++;
                    }
                }
            }

            // The value from GetCharCountBits is used as both the row and the column count of the
            // module grid.
            qrc_k3 = GetCharCountBits(m_qrv);

            ecBlockCount = dataBlockCount = qrc_k3;

            // blockLengths holds one code per module, row-major. 0 marks a free data cell, and
            // ApplyMask treats codes 0 and 1 as data. Function codes above 1 come in pairs where
            // the odd one is written for a '1' bit (33/32, 65/64).
            blockLengths = new int[qrc_k3 * qrc_k3];

            // Timing patterns on row 6 and column 6 alternate 17 and 16, starting with 17 at index
            // 0. The finder patterns placed next overwrite the parts at the corners.
            start = true;
            for (i = 0; i < qrc_k3; i++)
            {
                blockLengths[(6 * qrc_k3) + i] = start ? 17 : 16;
                blockLengths[(i * qrc_k3) + 6] = start ? 17 : 16;
                start = !start;
            }
            // Finder patterns are placed at offsets 0 and size - 7, at the top-left, top-right and
            // bottom-left corners.
            AddFinderPattern(ref blockLengths, qrc_k3, 0, 0);  //top left
            AddFinderPattern(ref blockLengths, qrc_k3, 0, qrc_k3 - 7); // top right
            AddFinderPattern(ref blockLengths, qrc_k3, qrc_k3 - 7, 0); //bottom left

            // Alignment centers are all pairs from the version's coordinate list, except the three
            // pairs on the finder corners: (6, 6), (6, size - 7) and (size - 7, 6).
            if (m_qrv > 1)
            {
                alignmentCount = AlignmentPositionCounts[m_qrv - 1];
                for (j = 0; j < alignmentCount; j++)
                {
                    for (k = 0; k < alignmentCount; k++)
                    {
                        qrc_k1 = AlignmentPositions[((m_qrv - 2) * 7) + j];
                        qrc_k2 = AlignmentPositions[((m_qrv - 2) * 7) + k];

                        if (qrc_k1 != 6 || qrc_k2 != 6)
                        {
                            if (qrc_k1 != 6 || qrc_k2 != (qrc_k3 - 7))
                            {
                                if (qrc_k1 != (qrc_k3 - 7) || qrc_k2 != 6)
                                {
                                    AddAlignmentPattern(ref blockLengths, qrc_k3, qrc_k1, qrc_k2);
                                }
                            }
                        }
                    }
                }
            }

            // Separators take code 8, each paired with its finder. Row 7 and column 7 border the
            // top-left finder. Row 7 and column size - 8 border the top-right one. Row size - 8
            // and column 7 border the bottom-left one. Their corner cells are set too.
            for (i = 0; i < 7; i++)
            {
                blockLengths[(7 * qrc_k3) + i] = 8;
                blockLengths[(i * qrc_k3) + 7] = 8;

                blockLengths[(7 * qrc_k3) + (qrc_k3 - 1 - i)] = 8;
                blockLengths[(i * qrc_k3) + (qrc_k3 - 8)] = 8;

                blockLengths[((qrc_k3 - 8) * qrc_k3) + i] = 8;
                blockLengths[((qrc_k3 - 1 - i) * qrc_k3) + 7] = 8;
            }
            blockLengths[(7 * qrc_k3) + 7] = 8;
            blockLengths[(7 * qrc_k3) + (qrc_k3 - 8)] = 8;
            blockLengths[((qrc_k3 - 8) * qrc_k3) + 7] = 8;

            // Reserves format areas with 64: row 8 and column 8 near the top-left finder (index 6
            // stays timing), plus the last eight cells of row 8 and of column 8. Row size - 8,
            // column 8 then becomes 0x81, a fixed module outside the masked data.
            for (i = 0; i < 8; i++)
            {
                if (i != 6)
                {
                    blockLengths[(8 * qrc_k3) + i] = 64;
                    blockLengths[(i * qrc_k3) + 8] = 64;
                }

                blockLengths[(8 * qrc_k3) + (qrc_k3 - 1 - i)] = 64;
                blockLengths[((qrc_k3 - 1 - i) * qrc_k3) + 8] = 64;
            }

            blockLengths[(8 * qrc_k3) + 8] = 64;
            blockLengths[((qrc_k3 - 1 - 7) * qrc_k3) + 8] = 0x81;

            // From version 7, 18 version bits are read from the end of the string, three at a
            // time. They fill the 6 × 3 block at rows size - 11 to size - 9 near the bottom-left,
            // and its transpose near the top-right. For j = 0, characters 17, 16 and 15 go to rows
            // size - 11, size - 10 and size - 9.
            if (m_qrv >= 7)
            {
                strtmp = GetVersionInformation(m_qrv);

                k = 17;
                for (j = 0; j < 6; j++)
                {
                    blockLengths[((qrc_k3 - 11) * qrc_k3) + j] = BitToModule(strtmp[k]);
                    blockLengths[((qrc_k3 - 10) * qrc_k3) + j] = BitToModule(strtmp[k - 1]);
                    blockLengths[((qrc_k3 - 9) * qrc_k3) + j] = BitToModule(strtmp[k - 2]);

                    blockLengths[(j * qrc_k3) + (qrc_k3 - 11)] = BitToModule(strtmp[k]);
                    blockLengths[(j * qrc_k3) + (qrc_k3 - 10)] = BitToModule(strtmp[k - 1]);
                    blockLengths[(j * qrc_k3) + (qrc_k3 - 9)] = BitToModule(strtmp[k - 2]);



                    k -= 3;
                }

            }

            // Places codeword bits in zigzag order. i is the right column of a two-column strip,
            // starting at the right edge, and j walks rows upward, then downward in the next
            // strip. Each free cell (code 0) takes the next bit, right cell before left. Cells
            // past the end of the bit string stay 0.
            bformated = GetCodewordBits();
            k = 0;
            bool directionUp = true;

            int bit = 0;

            j = qrc_k3 - 1;
            start = true;


            for (i = qrc_k3 - 1; i >= 0; i = i - 2)
            {
                // Column 6 is vertical timing, so the strip starting there shifts one column left
                // to columns 5–4, followed by 3–2 and 1–0.
                if (i == 6)
                {
                    i--;
                }

                while (start)
                {
                    if (j >= 0)
                    {
                        // Cell index is column i plus row j times size.
                        if (blockLengths[i + (j * qrc_k3)] == 0)
                        {
                            if (k < bformated.Length)
                                blockLengths[i + (j * qrc_k3)] = BinaryCharToBit(bformated[k]);

                            k++;
                            bit++;
                        }

                        if (bit >= 8)
                            bit = 0;

                        if (i - 1 >= 0 && blockLengths[(i - 1) + (j * qrc_k3)] == 0)
                        {
                            if (k < bformated.Length)
                                blockLengths[(i - 1) + (j * qrc_k3)] = BinaryCharToBit(bformated[k]);

                            k++;
                            bit++;
                        }

                        if (bit >= 8)
                            bit = 0;
                    }

                    // Once j leaves the grid, the direction flips and the next strip starts at the
                    // edge just crossed. That is row 0 after an upward pass, or the last row after
                    // a downward one.
                    if (directionUp)
                        j--;
                    else
                        j++;

                    if (j < 0)
                    {
                        directionUp = false;
                        start = false;
                    }

                    if (j >= qrc_k3)
                    {
                        directionUp = true;
                        start = false;
                    }
                }

                if (directionUp)
                    j = qrc_k3 - 1;
                else
                    j = 0;

                if (!(start))
                    start = true;


            }

            // ApplyMask returns the pattern it used; this can differ from the mask field only when
            // that field is Auto.
            mask_ref = ApplyMask(ref blockLengths, qrc_k3, mask);

            // The format table holds 8 masks per level, grouped by the level's format bits (M, L,
            // H, Q), giving 32 entries.
            code = ((fdcc ^ 1) * 8) + mask_ref;

            strtmp = FormatStrings[code];

            // Writes both copies of the 15 format bits for this level and mask.
            PlaceFormatInformation(ref blockLengths, qrc_k3, strtmp);
        }

        // returns the applied mask pattern; with automatic masking the pattern with the lowest penalty is chosen
        private int ApplyMask(ref int[] barcode, int barcodeSize, QRCodeMask mask)
        {
            // For each data cell (code 0 or 1), builds an 8-bit flag word at row h, column w. Bit
            // m is set when mask condition m holds; bit 0, for example, for (h + w) even and bit 2
            // for w divisible by 3. With a fixed mask only that mask's bit can be set. Function
            // cells keep 0.
            int w, h, m, currentVal, tot, tmp, pattern = -1;
            int[] t = new int[8];
            int[] tmpBarcode;
            int[] maskedBarcode;

            tmpBarcode = new int[barcodeSize * barcodeSize];
            maskedBarcode = new int[barcodeSize * barcodeSize];

            for (w = 0; w < barcodeSize; w++)
            {
                for (h = 0; h < barcodeSize; h++)
                {
                    if (barcode[(h * barcodeSize) + w] <= 1)
                    {
                        if (((h + w) % 2) == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask0)
                                tmpBarcode[(h * barcodeSize) + w] += 1;
                        }

                        if ((h % 2) == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask1)
                                tmpBarcode[(h * barcodeSize) + w] += 2;
                        }

                        if ((w % 3) == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask2)
                                tmpBarcode[(h * barcodeSize) + w] += 4;
                        }

                        if ((h + w) % 3 == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask3)
                                tmpBarcode[(h * barcodeSize) + w] += 8;
                        }

                        if ((h / 2 + w / 3) % 2 == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask4)
                                tmpBarcode[(h * barcodeSize) + w] += 0x10;
                        }

                        if (h * w % 2 + h * w % 3 == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask5)
                                tmpBarcode[(h * barcodeSize) + w] += 0x20;
                        }

                        if ((h * w % 2 + h * w % 3) % 2 == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask6)
                                tmpBarcode[(h * barcodeSize) + w] += 0x40;
                        }

                        if (((h + w) % 2 + h * w % 3) % 2 == 0)
                        {
                            if (mask == QRCodeMask.Auto || mask == QRCodeMask.Mask7)
                                tmpBarcode[(h * barcodeSize) + w] += 0x80;
                        }
                    }
                }
            }

            // XOR with 255 on cells of code 1 makes each flag word show the cell's color under all
            // eight patterns at once; bit m is the value after mask m. The lowest penalty wins,
            // and ties keep the lower pattern number.
            if (mask == QRCodeMask.Auto)
            {

                for (w = 0; w < barcodeSize; w++)
                {
                    for (h = 0; h < barcodeSize; h++)
                    {
                        if (barcode[(h * barcodeSize) + w] == 1)
                            currentVal = 255;
                        else
                            currentVal = 0;

                        maskedBarcode[(h * barcodeSize) + w] = (tmpBarcode[(h * barcodeSize) + w] ^ currentVal);
                    }
                }


                for (m = 0; m < 8; m++)
                {
                    t[m] = EvaluateMaskPenalty(ref maskedBarcode, barcodeSize, m); // Evaluate the 8 mask pattern code

                }



                pattern = 0;
                tot = t[0];

                for (m = 1; m < 8; m++)
                {


                    if (t[m] < tot)
                    {
                        pattern = m;
                        tot = (t[m]);


                    }

                }

            }
            else
            {
                // A fixed mask maps to pattern (int)mask - 1, so Mask0 to Mask7 must have int
                // values 1 to 8 to select their own flag bit.
                pattern = (int)mask - 1;
            }

            // Flips each data cell whose flag bit for the chosen pattern is set, 1 to 0 and 0 to
            // 1. Cells with codes above 1 are never changed.
            for (w = 0; w < barcodeSize; w++)
            {
                for (h = 0; h < barcodeSize; h++)
                {
                    tmp = 0;
                    switch (pattern)
                    {
                        case 0:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 1) != 0)
                                tmp = 1;
                            break;
                        case 1:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 2) != 0)
                                tmp = 1;
                            break;
                        case 2:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 4) != 0)
                                tmp = 1;
                            break;
                        case 3:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 8) != 0)
                                tmp = 1;
                            break;
                        case 4:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 0x10) != 0)
                                tmp = 1;
                            break;
                        case 5:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 0x20) != 0)
                                tmp = 1;
                            break;
                        case 6:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 0x40) != 0)
                                tmp = 1;
                            break;
                        case 7:
                            if ((tmpBarcode[(h * barcodeSize) + w] & 0x80) != 0)
                                tmp = 1;
                            break;
                    }
                    if (tmp == 1 && barcode[(h * barcodeSize) + w] <= 1)
                    {
                        if (barcode[(h * barcodeSize) + w] == 1)
                            barcode[(h * barcodeSize) + w] = 0;
                        else
                            barcode[(h * barcodeSize) + w] = 1;
                    }
                }
            }
            return pattern;

        }

        
        /// <summary>
        /// Scores one pattern; lower is better. Bit pattern of each packed cell is unpacked into
        /// maskVal as 0 or 1. Penalties are then added for long same-color runs in columns and
        /// rows, for the 1011101 sequence in either direction, and for the dark-to-light balance.
        /// </summary>
        private int EvaluateMaskPenalty(ref int[] mask, int barcodeSize, int pattern)
        {
            int w, h, tmp, tmpVal;
            byte[] maskVal;

            tmp = 0;

            maskVal = new byte[barcodeSize * barcodeSize];

            for (w = 0; w < barcodeSize; w++)
            {
                for (h = 0; h < barcodeSize; h++)
                {
                    switch (pattern)
                    {
                        case 0:

                            if ((mask[(h * barcodeSize) + w] & 1) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 1:

                            if ((mask[(h * barcodeSize) + w] & 2) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 2:

                            if ((mask[(h * barcodeSize) + w] & 4) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 3:

                            if ((mask[(h * barcodeSize) + w] & 8) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 4:

                            if ((mask[(h * barcodeSize) + w] & 0x10) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 5:

                            if ((mask[(h * barcodeSize) + w] & 0x20) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 6:

                            if ((mask[(h * barcodeSize) + w] & 0x40) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;

                            break;
                        case 7:

                            if ((mask[(h * barcodeSize) + w] & 0x80) != 0)
                                maskVal[(h * barcodeSize) + w] = 1;
                            break;
                    }
                }
            }

            // Column runs: the count resets on each change of value, and a run longer than 5 adds
            // 3 + its length. A run of 6 adds 9 and a run of 8 adds 11. The last run of each
            // column is checked after the loop.
            for (w = 0; w < barcodeSize; w++)
            {
                tmpVal = maskVal[w];
                int count = 0;
                for (h = 0; h < barcodeSize; h++)
                {
                    if (maskVal[(h * barcodeSize) + w] == tmpVal)
                    {
                        count++;
                    }
                    else
                    {
                        if (count > 5)
                            tmp += (3 + count);
                        count = 0;
                        tmpVal = maskVal[(h * barcodeSize) + w];
                    }
                }
                if (count > 5)
                    tmp += (3 + count);

            }

            // Same run rule applied along each row.
            for (h = 0; h < barcodeSize; h++)
            {
                tmpVal = maskVal[h * barcodeSize];
                int count = 0;
                for (w = 0; w < barcodeSize; w++)
                {
                    if (maskVal[(h * barcodeSize) + w] == tmpVal)
                    {
                        count++;
                    }
                    else
                    {
                        if (count > 5)
                            tmp += (3 + count);
                        count = 0;
                        tmpVal = maskVal[(h * barcodeSize) + w];
                    }

                }

                if (count > 5)
                    tmp += (3 + count);

            }

            // Slides a 7-cell window down each column, reading cells as bits weighted 64 down to
            // 1. A value of 93 (binary 1011101) adds 40. Windows start at rows 0 to size - 8.
            for (w = 0; w < barcodeSize; w++)
            {
                for (h = 0; h < barcodeSize - 7; h++)
                {
                    tmpVal = 0;

                    if (maskVal[(h * barcodeSize) + w] == 1)
                        tmpVal += 64;
                    if (maskVal[((h + 1) * barcodeSize) + w] == 1)
                        tmpVal += 32;
                    if (maskVal[((h + 2) * barcodeSize) + w] == 1)
                        tmpVal += 16;
                    if (maskVal[((h + 3) * barcodeSize) + w] == 1)
                        tmpVal += 8;
                    if (maskVal[((h + 4) * barcodeSize) + w] == 1)
                        tmpVal += 4;
                    if (maskVal[((h + 5) * barcodeSize) + w] == 1)
                        tmpVal += 2;
                    if (maskVal[((h + 6) * barcodeSize) + w] == 1)
                        tmpVal += 1;
                    if (tmpVal == 93)
                        tmp += 40;
                }
            }

            // Same window check along each row.
            for (h = 0; h < barcodeSize; h++)
            {
                for (w = 0; w < barcodeSize - 7; w++)
                {
                    tmpVal = 0;

                    if (maskVal[(h * barcodeSize) + w] == 1)
                        tmpVal += 64;
                    if (maskVal[(h * barcodeSize) + w + 1] == 1)
                        tmpVal += 32;
                    if (maskVal[(h * barcodeSize) + w + 2] == 1)
                        tmpVal += 16;
                    if (maskVal[(h * barcodeSize) + w + 3] == 1)
                        tmpVal += 8;
                    if (maskVal[(h * barcodeSize) + w + 4] == 1)
                        tmpVal += 4;
                    if (maskVal[(h * barcodeSize) + w + 5] == 1)
                        tmpVal += 2;
                    if (maskVal[(h * barcodeSize) + w + 6] == 1)
                        tmpVal += 1;
                    if (tmpVal == 93)
                        tmp += 40;
                }
            }


            // Balance: the share of 1 cells in whole percent, then 10 points per full 5 points of
            // distance from 50%. 43% gives (50 - 43) / 5 = 1, adding 10; 61% gives 11 / 5 = 2,
            // adding 20.
            int totcol = 0;

            for (w = 0; w < barcodeSize; w++)
            {
                for (h = 0; h < barcodeSize; h++)
                {
                    if (maskVal[(h * barcodeSize) + w] == 1)
                        totcol++;
                }
            }

            int barcodePercent = 100 * totcol / (barcodeSize * barcodeSize);

            int penalty;

            if (barcodePercent <= 50)
                penalty = ((100 - barcodePercent - 50) / 5);
            else
                penalty = ((barcodePercent - 50) / 5);

            tmp += (penalty * 10);

            return tmp;
        }

        /// <summary>
        /// Writes the 15 format characters twice, using maskedBinary[14 - k] for bit k, so the last
        /// character is placed first. Copy one goes to the cells listed in FormatInfoX/FormatInfoY.
        /// Copy two goes along row 8 at column size - 1 - k for k 0–7, and down column 8 at row
        /// size - 15 + k for k 8–14. Codes are 65 for '1' and 64 otherwise.
        /// </summary>
        private void PlaceFormatInformation(ref int[] barcode, int size, string maskedBinary)
        {
            int pos1, pos2, k;

            for (k = 0; k < 15; k++)
            {
                pos1 = FormatInfoX[k] + (FormatInfoY[k] * size);

                if (k <= 7)
                    pos2 = (size - 1 - k) + (8 * size);
                else
                    pos2 = (size * (size - (15 - k))) + 8;

                if (maskedBinary[14 - k] == '1')
                {
                    barcode[pos1] = barcode[pos2] = 65;
                }
                else
                {
                    barcode[pos1] = barcode[pos2] = 64;
                }

            }
        }

        /// <summary>
        /// Expands the interleaved codewords in ecBlockSizes into one string of 8-character binary
        /// groups, the bit order the placement loop consumes.
        /// </summary>
        private string GetCodewordBits()
        {
            StringBuilder sb = new StringBuilder();

            int r = ecBlockSizes.Length;
            for (int i = 0; i < r; i++)
            {
                sb.Append(ToBinary(ecBlockSizes[i], 8));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Version-information module codes: 33 for '1', 32 for any other character.
        /// </summary>
        private int BitToModule(char value)
        {
            switch (value)
            {
                case '1':
                    return 33;
                default:
                    return 32;
            }
        }

        /// <summary>
        /// Returns the number of bits to be used to insert the binary form of the size of the segment to be encoded, 
        /// based on a given qr code version and encoding mode 
        /// </summary>
        private int GetCountIndicatorLength(int qrv, int qrmode)
        {
            // Widths by version range: numeric 10/12/14, alphanumeric 9/11/13, byte 8/16/16, and
            // Kanji or any other tag 8/10/12. Versions outside 1–40 return -1.
            if (qrv >= 1 && qrv <= 9)
            {
                switch (qrmode)
                {
                    case ModeNumeric:
                        return 10;
                    case ModeAlphanumeric:
                        return 9;
                    default:
                        return 8;
                }
            }
            else if (qrv >= 10 && qrv <= 26)
            {
                switch (qrmode)
                {
                    case ModeNumeric:
                        return 12;
                    case ModeAlphanumeric:
                        return 11;
                    case ModeByte:
                        return 16;
                    default:
                        return 10;
                }
            }
            else if (qrv >= 27 && qrv <= 40)
            {
                switch (qrmode)
                {
                    case ModeNumeric:
                        return 14;
                    case ModeAlphanumeric:
                        return 13;
                    case ModeByte:
                        return 16;
                    default:
                        return 12;
                }
            }

            return -1;
        }

        #region buildandfillmatrixandimage

        /// <summary>
        /// Picks the mode for inputCodes[iD] given the current mode in version. From no mode it
        /// tests byte-only, Kanji, alphanumeric symbol, then defaults to numeric. From byte it
        /// switches only for Kanji, a run of 11 alphanumeric or a run of 6 numeric codes. From
        /// alphanumeric it switches to numeric only for a run of 13 digits. From Kanji and numeric
        /// it goes by the single code, with -1001 counting as alphanumeric.
        /// </summary>
        private int ChooseMode(int iD)
        {

            int aP;

            aP = inputCodes[iD];

            if (version == ModeNone)
            {
                if (IsBinaryOnly(aP))
                {
                    return ModeByte;
                }
                else if (IsKanji(aP))
                {
                    return ModeKanji;
                }
                else if (IsAlphanumericSymbol(aP))
                {
                    return ModeAlphanumeric;
                }
                else
                {
                    return ModeNumeric;
                }

            }
            else if (version == ModeByte)
            {
                if (IsKanji(aP))
                {
                    return ModeKanji;
                }
                else if (HasAlphanumericRun(iD))
                {
                    return ModeAlphanumeric;
                }
                else if (HasNumericRunOf6(iD))
                {
                    return ModeNumeric;
                }
                else
                {
                    return ModeByte;
                }
            }
            else if (version == ModeAlphanumeric)
            {
                if (IsKanji(aP))
                {
                    return ModeKanji;
                }
                else if (IsBinaryOnly(aP))
                {
                    return ModeByte;
                }
                else if (HasNumericRunOf13(iD))
                {
                    return ModeNumeric;
                }
                else
                {
                    return ModeAlphanumeric;
                }
            }
            else if (version == ModeKanji)
            {
                if (IsKanji(aP))
                {
                    return ModeKanji;
                }
                else if (IsBinaryOnly(aP))
                {
                    return ModeByte;
                }
                else if (IsAlphanumericSymbol(aP) || aP == -1001)
                {
                    return ModeAlphanumeric;
                }
                else if (IsNumeric(aP))
                {
                    return ModeNumeric;
                }
                else
                {
                    return ModeByte;
                }
            }
            else
            {
                if (IsKanji(aP))
                {
                    return ModeKanji;
                }
                else if (IsBinaryOnly(aP))
                {
                    return ModeByte;
                }
                else if (IsAlphanumericSymbol(aP) || aP == -1001)
                {
                    return ModeAlphanumeric;
                }
                else
                {
                    return ModeNumeric;
                }
            }
        }

        /// <summary>
        /// True when at least 11 consecutive codes from iD pass IsAlphanumericSymbol. Counting
        /// stops at 11; a run cut short by the end of input counts only what is there.
        /// </summary>
        private bool HasAlphanumericRun(int iD)
        {
            int tmp = 0;
            int r = inputCodes.Length;

            for (int i = iD; i < r; i++)
            {
                if (tmp >= 11)
                    break;
                if (!(IsAlphanumericSymbol(inputCodes[i])))
                    break;
                tmp++;
            }

            return tmp >= 11;
        }

        private bool HasNumericRunOf6(int iD)
        {
            return HasNumericRun(iD, 6);
        }

        private bool HasNumericRunOf13(int iD)
        {
            return HasNumericRun(iD, 13);
        }

        private bool HasNumericRun(int iD, int lgtm)
        {
            int tmp = 0;
            int r = inputCodes.Length;

            for (int i = iD; i < r; i++)
            {
                if (tmp >= lgtm)
                    break;
                if (!(IsNumeric(inputCodes[i])))
                    break;
                tmp++;
            }

            return tmp >= lgtm;
        }

        /// <summary>
        /// Counts modules left for data and error correction. The side is 4v + 17. From it the code
        /// subtracts three 8 × 8 finder-plus-separator areas, 31 format cells including the fixed
        /// module, and two timing lines of size - 16. Version 1: 441 - 192 - 31 - 10 = 208 modules,
        /// or 26 codewords.
        /// </summary>
        private int GetDataModuleCount(int qrv)
        {
            if (qrv < 1 || qrv > 40)
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2108208329));
            }

            int lgf = qrv * 4 + 17;
            int re = lgf * lgf - (8 * 8) * 3 - 15 * 2 - 1 - (lgf - 16) * 2;   // finders + format + separators + timing

            if (qrv < 2)
            {
                return re;
            }

            // With n = v / 7 + 2 coordinates, this removes n² - 3 patterns of 25 modules each. The
            // 2(n - 2) patterns on a timing line give back 5 each, since those cells were already
            // removed. Version 2: 384 - 25 = 359 modules, or 44 codewords. From version 7, 36
            // version cells are removed as well.
            int numOfAlignmentPatterns = qrv / 7 + 2;
            re = re - (numOfAlignmentPatterns - 1) * (numOfAlignmentPatterns - 1) * 5 * 5 - (numOfAlignmentPatterns - 2) * 2 * 5 * 4;
            if (qrv >= 7)
            {
                re = re - 6 * 3 * 2; // Version info, whenever size >= 45 v7
            }
            return re;
        }

        /// <summary>
        /// Data codewords for a version and level: whole codewords from the module count, with
        /// remainder bits dropped, minus error correction codewords per block times the block
        /// count. For instance, 26 codewords with one block of 7 check codewords leave 19.
        /// </summary>
        private int GetDataCodewordCapacity(int qrv, int errCorr)
        {
            int numBlocks = blockCounts[errCorr, qrv];
            int totecc = ecCodewordsPerBlock[errCorr, qrv];

            int numOfCodes = GetDataModuleCount(qrv) / 8;
            int k = numOfCodes - totecc * numBlocks;   // data capacity
            return k;
        }

        /// <summary>
        /// Bits used by an ECI designator: 8, 16 or 24, matching the 1 + 7, 2 + 14 and 3 + 21
        /// layouts the encoders write.
        /// </summary>
        private int GetEciBits(int elem)
        {

            if (elem <= 127)
            {
                return 8;
            }
            else if (elem > 127 && elem <= 16383)
            {
                return 16;
            }
            else
            {
                return 24;
            }

        }

        /// <summary>
        /// Tries versions 1 to 40 in order and returns the first whose data capacity in bits holds
        /// the segments' total, setting qrv to it. Count-indicator widths change only at versions
        /// 10 and 27, so segments are recomputed only at 1, 10 and 27. A total of -1 from
        /// DataSegment.GetTotalBits counts as not fitting. Past version 40 it throws an exception
        /// whose message comes from the resource table.
        /// </summary>
        internal List<DataSegment> FindOptimalSegments(int[] data, int ec, out int qrv)
        {

            qrv = -1;

            List<DataSegment> segments = null;
            int start = 1;
            string errMsg;
            int max = 40;

            for (int nextVersion = start; ; nextVersion++)
            {
                if (nextVersion == start || nextVersion == 10 || nextVersion == 27)
                {
                    ErrorCorrectionLevel[] modeSeq = ComputeModeSequence(data, nextVersion);
                    segments = BuildSegments(data, modeSeq);
                }

                // This capacity comes from blockCounts, ecCodewordsPerBlock and the module count,
                // not from DataBitsCapacity.
                int dataBits = GetDataCodewordCapacity(nextVersion, ec) * 8;
                int charBits = DataSegment.GetTotalBits(segments, nextVersion);
                if (charBits != -1 && charBits <= dataBits)
                {
                    qrv = nextVersion;
                    return segments;
                }

                if (nextVersion >= max)
                {
                    errMsg = ResourceStrings.GetString(2108207915);

                    if (charBits != -1)
                        errMsg = ResourceStrings.GetString(2108207874) + charBits.ToString() + ResourceStrings.GetString(2108207895) + dataBits.ToString() + ResourceStrings.GetString(2108207987);

                    throw new Exception(errMsg);
                }
            }

        }

        /// <summary>
        /// Finds the cheapest mode for every input code by dynamic programming. Costs are in sixths
        /// of a bit so fractional per-character costs stay whole: byte 48 (8 bits), alphanumeric 33
        /// (11 bits per pair), numeric 20 (10 bits per 3 digits), Kanji 78 (13 bits). ECI costs its
        /// designator bits × 6. Each mode's header costs (4 + GetCodewordCount(version)) × 6.
        /// </summary>
        private ErrorCorrectionLevel[] ComputeModeSequence(int[] data, int version)
        {

            int iK, currNumBitsLen, k;
            ErrorCorrectionLevel lowestCountModeToAssign;
            ErrorCorrectionLevel[] codeValue;
            ErrorCorrectionLevel[,] modesValues;
            int[] modesValuesDateWithComboded;
            int[] modesValuesDateWithComboded_outer;

            // This array fixes the column order of every table here. Comparisons are strict, so at
            // equal cost the earlier entry wins; byte beats alphanumeric, for example.
            ErrorCorrectionLevel[] modes = { ErrorCorrectionLevel.Level2, ErrorCorrectionLevel.Level1, ErrorCorrectionLevel.Level0, ErrorCorrectionLevel.Level3, ErrorCorrectionLevel.Level4, ErrorCorrectionLevel.Level5 };

            int iMC, iO, iOCount, currKCount, lowestNumBitsMode;

            int[] dateModeCodeCount = new int[modes.Length];

            for (k = 0; k < modes.Length; k++)
            {
                dateModeCodeCount[k] = (4 + modes[k].GetCodewordCount(version)) * 6;
            }

            // modesValues[i, m] is the mode code i is written in when the state after code i is
            // mode m. Null means mode m cannot follow code i.
            modesValues = new ErrorCorrectionLevel[data.Length, modes.Length];

            // Running totals start at each mode's header cost, as if every mode were opened before
            // the first code.
            modesValuesDateWithComboded = (int[])dateModeCodeCount.Clone();

            for (iK = 0; iK < data.Length; iK++)
            {
                currKCount = data[iK];

                // Each code's totals go into a fresh array, so the previous code's totals stay
                // readable during the switch step.
                modesValuesDateWithComboded_outer = new int[modes.Length];

                // Direct step: each mode that can hold this code adds its per-character cost to
                // its previous total. Byte takes anything but -1001, -1002 and Kanji. Alphanumeric
                // takes -1001 only after index 0. FNC1 (slot 5) takes -1001 only at index 0 and
                // adds nothing.
                if (currKCount != -1001 && currKCount != -1002 && !IsKanji(currKCount))
                {
                    modesValuesDateWithComboded_outer[0] = modesValuesDateWithComboded[0] + 48;
                    modesValues[iK, 0] = modes[0];
                }
                if (IsAlphanumeric(currKCount) || (currKCount == -1001 && iK > 0))
                {
                    modesValuesDateWithComboded_outer[1] = modesValuesDateWithComboded[1] + 33;
                    modesValues[iK, 1] = modes[1];
                }
                if (IsNumeric(currKCount))
                {
                    modesValuesDateWithComboded_outer[2] = modesValuesDateWithComboded[2] + 20;
                    modesValues[iK, 2] = modes[2];
                }
                if (IsKanji(currKCount))
                {
                    modesValuesDateWithComboded_outer[3] = modesValuesDateWithComboded[3] + 78;
                    modesValues[iK, 3] = modes[3];
                }
                if (currKCount == -1002)
                {
                    modesValuesDateWithComboded_outer[4] = modesValuesDateWithComboded[4] + GetEciBits(eciPositions[iK]) * 6;

                    modesValues[iK, 4] = modes[4];
                }

                if (currKCount == -1001 && iK == 0)
                {
                    modesValuesDateWithComboded_outer[5] = modesValuesDateWithComboded[5];
                    modesValues[iK, 5] = modes[5];
                }


                // Switch step: mode iMC may also be reached from any feasible mode iO, paying iO's
                // total rounded up to whole bits plus iMC's header. This replaces iMC's total when
                // cheaper, or when iMC could not hold the code. A total of 33 rounds to 36 before
                // the header is added.
                for (iMC = 0; iMC < modes.Length; iMC++)
                {
                    for (iO = 0; iO < modes.Length; iO++)
                    {
                        currNumBitsLen = ((modesValuesDateWithComboded_outer[iO] + 5) / 6) * 6 + dateModeCodeCount[iMC];

                        if (modesValues[iK, iO] != null)
                        {
                            if (modesValues[iK, iMC] == null || currNumBitsLen < modesValuesDateWithComboded_outer[iMC])
                            {
                                modesValuesDateWithComboded_outer[iMC] = currNumBitsLen;
                                modesValues[iK, iMC] = modes[iO];
                            }
                        }
                    }
                }

                modesValuesDateWithComboded = modesValuesDateWithComboded_outer;

            }

            // Traces the cheapest final mode backwards. At each code, the entry for the tracked
            // mode gives the mode that code uses, which becomes the tracked mode for the code
            // before it.
            lowestCountModeToAssign = null;
            lowestNumBitsMode = 0;

            for (iMC = 0; iMC < modes.Length; iMC++)
            {
                if ((lowestCountModeToAssign == null) || (modesValuesDateWithComboded[iMC] < lowestNumBitsMode))
                {
                    lowestNumBitsMode = modesValuesDateWithComboded[iMC];
                    lowestCountModeToAssign = modes[iMC];
                }
            }

            codeValue = new ErrorCorrectionLevel[data.Length];

            for (iO = codeValue.Length - 1; iO >= 0; iO--)
            {
                for (iOCount = 0; iOCount < modes.Length; iOCount++)
                {
                    if (modes[iOCount] == lowestCountModeToAssign)
                    {
                        lowestCountModeToAssign = modesValues[iO, iOCount];
                        codeValue[iO] = lowestCountModeToAssign;

                        break;
                    }
                }
            }

            return codeValue;

        }

        /// <summary>
        /// Groups consecutive codes with the same mode into DataSegment objects with their run
        /// lengths. An ECI run takes its number from eciPositions at the run's first index. Empty
        /// input throws ArgumentOutOfRangeException. The loop returns after closing the final run
        /// once iO passes the last code.
        /// </summary>
        private List<DataSegment> BuildSegments(int[] datac, ErrorCorrectionLevel[] qrEm)
        {
            //Create segments, keeping each group in the same data mode

            if (datac.Length == 0)
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2108207999), ResourceStrings.GetString(2108207946));

            }
            List<DataSegment> ys = new List<DataSegment>();

            ErrorCorrectionLevel currSeg = qrEm[0];
            int currStart = 0, iO;
            int r = datac.Length;

            for (iO = 1; ; iO++)
            {
                if (iO >= r || qrEm[iO] != currSeg)
                {
                    if (currSeg == ErrorCorrectionLevel.Level2)
                    {
                        ys.Add(DataSegment.CreateByteSegment(iO - currStart, false));

                    }
                    else if (currSeg == ErrorCorrectionLevel.Level0)
                    {
                        ys.Add(DataSegment.CreateNumericSegment(iO - currStart, false));

                    }
                    else if (currSeg == ErrorCorrectionLevel.Level1)
                    {
                        ys.Add(DataSegment.CreateAlphanumericSegment(iO - currStart, false));

                    }
                    else if (currSeg == ErrorCorrectionLevel.Level3)
                    {
                        ys.Add(DataSegment.CreateKanjiSegment(iO - currStart, false));

                    }
                    else if (currSeg == ErrorCorrectionLevel.Level4)
                    {

                        ys.Add(DataSegment.CreateEciSegment(eciPositions[currStart], false));
                    }
                    else if (currSeg == ErrorCorrectionLevel.Level5)
                    {

                        ys.Add(DataSegment.CreateFnc1Segment(false));

                    }
                    if (iO >= r)
                    {
                        return ys;
                    }
                    currSeg = qrEm[iO];
                    currStart = iO;
                }
            }

        }

        #endregion

    }
}
