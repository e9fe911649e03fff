/*
 * Builds a Rectangular Micro QR Code symbol from the control's value text. ResetBarCollection
 * refuses empty text and calls DrawModules, which first runs BuildMatrix. BuildMatrix parses the
 * text into inputCodes and splits it into mode segments, either through BuildSegments and
 * FindOptimalModes or through EncodeManualSegments for a forced mode, then picks the smallest
 * version that fits. Segments travel as two parallel lists of bit widths and values, and a
 * negative width is a character count placeholder that is sized once the version is fixed.
 * BuildMatrix then makes codewords, adds Reed-Solomon correction, interleaves blocks and fills
 * blockLengths, the row-major grid that DrawModules draws; the version field holds the current
 * encoding mode throughout.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.WebControls.BarcodeProfessional
{
    internal class MicroQrCodeEncoder : QrCodeBase
    {
        /// <summary>
        /// Internal mode numbers. The encoders keep the current one in the version field and store
        /// it negated in the width list as a character count placeholder. They differ from the
        /// indicator values below, so the two sets must not be mixed.
        /// </summary>
        private const int AlphanumericMode = 1;
        private const int NumericMode = 2;
        private const int ByteMode = 3;
        private const int KanjiMode = 4;

        /// <summary>
        /// Mode indicator values, each written as a 3-bit field in front of its segment; for
        /// example, AlphanumericIndicator is emitted as 010 and EciIndicator as 111.
        /// </summary>
        private const int NumericIndicator = 1;
        private const int AlphanumericIndicator = 2;
        private const int ByteIndicator = 3;
        private const int KanjiIndicator = 4;
        private const int Fnc1Indicator = 5;
        private const int EciIndicator = 7;

        /// <summary>
        /// Negative sentinel codes inside inputCodes. Fnc1Char marks FNC1. StructuredAppendChar
        /// marks a spot where an ECI header is emitted, using the number in eciPositions at the
        /// same index.
        /// </summary>
        private const int Fnc1Char = -1001;
        private const int StructuredAppendChar = -1002;

        /// <summary>
        /// Returns the stored version. After BuildMatrix has run, this is the version actually
        /// chosen, not the one that was requested.
        /// </summary>
        public RectMicroQRCodeVersion GetVersion()
        {
            return this.symbolVersion;
        }

        /// <summary>
        /// BuildMatrix reads the stored value as a preferred version. It then overwrites it with
        /// the version it settles on, and it refuses to encode when the data does not fit the
        /// preferred one.
        /// </summary>
        public void SetVersion(RectMicroQRCodeVersion value)
        {
            this.symbolVersion = value;
        }

        // Summary:
        //     Gets the height accumulated while drawing the rows of modules.
        private double symbolHeight;

        //
        // Summary:
        //     Gets an array containing the number of rows of modules for all Rectangular
        //     Micro QR Code versions.
        private int[] versionRows;

        //
        // Summary:
        //     Gets an array containing the number of columns of modules for all
        //     Rectangular Micro QR Code versions.
        private int[] versionColumns;

        //
        // Summary:
        //     Gets an array with the amount of code words (with error correction pieces included)
        //     for each Rectangular Micro QR Code version.
        private static readonly int[] totalCodewords;

        //
        // Summary:
        //     Holds the max bits capacities for all Rectangular Micro QR Code versions and its
        //     error correction levels (M and H).
        private static readonly int[,] dataBitCapacity;

        //
        // Summary:
        //     Gets an array with details for all Rectangular Micro QR Code versions on how many
        //     code words are in a block and how many error correction code words are attached
        //     to each block.
        private static readonly int[][] ecBlockInfo;

        //
        // Summary:
        //     Gets an array containing the format information placed at the top left
        //     side of the barcode.
        private int[] formatInfo;

        //
        // Summary:
        //     Gets an array containing the format information placed at the bottom right
        //     side of the barcode.
        private int[] versionInfo;

        //
        // Summary:
        //     Gets the length of the character count indicator in numeric mode for each version.
        private int[] numericCountBits;

        //
        // Summary:
        //     Gets the length of the character count indicator in alphanumeric mode for each version.
        private int[] alphanumericCountBits;

        //
        // Summary:
        //     Gets the length of the character count indicator in byte mode for each version.
        private int[] byteCountBits;

        //
        // Summary:
        //     Gets the length of the character count indicator in kanji mode for each version.
        private int[] kanjiCountBits;

        //
        // Summary:
        //     Gets an array containing the alignment pattern columns (four per symbol width).
        private int[] alignmentColumns;

        //
        // Summary:
        //     Holds the Rectangular Micro QR Code version.
        private RectMicroQRCodeVersion symbolVersion;

        //
        // Summary:
        //     Gets an array containing the amount of error correction codewords per block
        //     for each Rectangular Micro QR Code version's error correction levels.
        private readonly byte[,] ecCodewordsPerBlock;

        //
        // Summary:
        //     Gets an array containing the amount of EC blocks for Rectangular
        //     Micro QR Code versions.
        private readonly byte[,] ecBlocksPerVersion;

        //
        // Summary:
        //     Gets the number of data bits that can be stored in a Rectangular
        //     Micro QR Code's data blocks.
        private int[] dataModuleCapacity;

        /// <summary>
        /// Null or empty value text is refused with BarcodeException 10000 before the base
        /// collection is reset. Otherwise the base is reset first and DrawModules rebuilds and
        /// draws the cells.
        /// </summary>
        internal override void ResetBarCollection()
        {
            if (this.GetValueText() == null || this.GetValueText().Length == 0)
                throw new BarcodeException(10000);

            base.ResetBarCollection();
            this.DrawModules();
        }

        /// <summary>
        /// Rebuilds blockLengths first, then walks the grid row by row and adds a rectangle for
        /// each cell value that IsControlMode accepts. When it finishes, symbolHeight equals the
        /// row count times moduleSize.
        /// </summary>
        protected virtual void DrawModules()
        {
            this.BuildMatrix();

            // num is the running y origin and num2 the x origin; both start at zero here.
            this.symbolHeight = 0;
            double num = this.symbolHeight;
            double num2 = 0;
            if (this.GetBarSpacing() == 0)
            {
                // Rows come from dataBlockCount and columns from ecBlockCount. BuildMatrix sets
                // both from the version's module rows and columns.
                for (int i = 0; i < this.dataBlockCount; i++)
                {
                    for (int j = 0; j < this.ecBlockCount; j++)
                    {
                        // blockLengths is row-major with ecBlockCount columns, so the cell at row
                        // i, column j sits at index i * ecBlockCount + j.
                        int num4 = this.blockLengths[(i * this.ecBlockCount) + j];
                        if (this.IsControlMode(num4))
                        {
                            // With no bar spacing each dark cell becomes a moduleSize-sized square
                            // at column j, row i.
                            this.AddRectangle(num2 + (this.moduleSize * j), num + (this.moduleSize * i), this.moduleSize);
                        }
                    }
                    // symbolHeight grows by one module per row; for example, 7 rows with a
                    // moduleSize of 2 give 14.
                    this.symbolHeight += this.moduleSize;
                }
            }
            else
            {
                // With bar spacing, the grid is shifted down by the spacing because the rectangles
                // below may start up to one spacing above their own row.
                num += this.GetBarSpacing();
                int num11 = 0;
                int num12 = 0;
                int number_horizontal_cells = 0;

                for (int i = 0; i < this.dataBlockCount; i++)
                {
                    for (int j = 0; j < this.ecBlockCount; j++)
                    {
                        int num4 = this.blockLengths[(i * this.ecBlockCount) + j];
                        if (this.IsControlMode(num4))
                        {
                            // num11 is the cell above, num12 the cell to the right and
                            // number_horizontal_cells the cell above-right. A neighbour outside
                            // the grid counts as 0.
                            if (i > 0)
                                num11 = this.blockLengths[((i - 1) * this.ecBlockCount) + j];
                            else
                                num11 = 0;

                            if (j < (this.ecBlockCount - 1))
                                num12 = this.blockLengths[(i * this.ecBlockCount) + j + 1];
                            else
                                num12 = 0;

                            if (i > 0 && j < (this.ecBlockCount - 1))
                                number_horizontal_cells = this.blockLengths[((i - 1) * this.ecBlockCount) + j + 1];
                            else
                                number_horizontal_cells = 0;

                            // Each branch adjusts the rectangle by the spacing only on the top and
                            // right edges, and only where that edge faces a neighbour
                            // IsControlMode rejects. Here both neighbours are rejected, so the
                            // rectangle starts one spacing higher and is one spacing larger in
                            // width and height.
                            if (!this.IsControlMode(num11) && !this.IsControlMode(num12))
                            {
                                this.barCollection.GetRectangles().Add(new ModuleRectangle((num2 + (this.moduleSize * j)), (num + (this.moduleSize * i)) - this.GetBarSpacing(), this.moduleSize + this.GetBarSpacing(),
                                this.moduleSize + this.GetBarSpacing()));
                            }
                            else if (!this.IsControlMode(num11) && this.IsControlMode(num12))
                            {
                                // Only the cell above is rejected, so only the top edge moves up
                                // and the height grows; the width stays moduleSize.
                                this.barCollection.GetRectangles().Add(new ModuleRectangle(num2 + (this.moduleSize * j), (num + (this.moduleSize * i)) - this.GetBarSpacing(), this.moduleSize,
                                this.moduleSize + this.GetBarSpacing()));
                            }
                            else if (this.IsControlMode(num11) && !this.IsControlMode(num12))
                            {
                                // Only the right neighbour is rejected, so only the width grows by
                                // the spacing and the top edge stays at the row.
                                this.barCollection.GetRectangles().Add(new ModuleRectangle(num2 + (this.moduleSize * j), num + (this.moduleSize * i), this.moduleSize + this.GetBarSpacing(), this.moduleSize));
                            }
                            else if (!this.IsControlMode(number_horizontal_cells))
                            {
                                // The cells above and to the right are both accepted but the cell
                                // above-right is not. The cell widens by the spacing, and a second
                                // strip |spacing| wide is added to its right, reaching one spacing
                                // above the row, to fill the corner between them.
                                this.barCollection.GetRectangles().Add(new ModuleRectangle(num2 + (this.moduleSize * j), num + (this.moduleSize * i), this.moduleSize + this.GetBarSpacing(), this.moduleSize));
                                this.barCollection.GetRectangles().Add(new ModuleRectangle(num2 + (this.moduleSize * j) + this.moduleSize + this.GetBarSpacing(), (num + (this.moduleSize * i)) - this.GetBarSpacing(), Math.Abs(this.GetBarSpacing()), this.moduleSize + this.GetBarSpacing()));
                            }
                            else
                            {
                                // The cells above, to the right and above-right are all accepted,
                                // so only the plain moduleSize square is drawn.
                                this.barCollection.GetRectangles().Add(new ModuleRectangle(num2 + (this.moduleSize * j), num + (this.moduleSize * i), this.moduleSize, this.moduleSize));
                            }
                        }
                    }

                    this.symbolHeight += this.moduleSize;
                }
            }
        }

        //
        //Encoder methods
        //

        private RectMicroQRCodeVersion EncodeManualSegments(out List<int> binDataSegs, out List<int> binDataSegsLengths, out int totalBits)
        {
            // Builds the segment lists for a forced encoding mode. bds receives bit widths and
            // bdsl the matching values. A width of -mode is a character count placeholder whose
            // bdsl value is set to the segment length when the segment closes. The mode changes
            // only where SelectMode says the next character needs it. The method returns the
            // version with the smallest capacity in dataBitCapacity that holds all bits, or Auto
            // if none does.
            int dataLength;
            List<int> bds = new List<int>();
            List<int> bdsl = new List<int>();

            // dataBits first serves as the read position in inputCodes. From the totals loop
            // onward it is reused as a bit counter.
            int dataBits = 0, bdslSeekPos = 0, segmentLength = 0;

            dataLength = this.inputCodes.Length;

            //check for structured-append data first:
            dataBits = 0;
            // A leading marker puts an ECI header before any mode segment. After the 3-bit
            // indicator the number takes 8, 16 or 24 bits. For example, 26 gives a 1-bit 0 and 7
            // bits of 26; 1000 gives a 2-bit 10 and 14 bits; larger numbers give a 3-bit 110 and
            // 21 bits.
            if (this.inputCodes[dataBits] == StructuredAppendChar)
            {
                //add ECI header
                bds.Add(3);
                bdsl.Add(EciIndicator);

                if (this.eciPositions[dataBits] <= 127)
                {
                    bds.Add(1);
                    bdsl.Add(0);
                    bds.Add(7);
                    bdsl.Add(this.eciPositions[dataBits]);
                }
                else if (this.eciPositions[dataBits] > 127 && this.eciPositions[dataBits] <= 16383)
                {
                    bds.Add(2);
                    bdsl.Add(2);
                    bds.Add(14);
                    bdsl.Add(this.eciPositions[dataBits]);
                }
                else
                {
                    bds.Add(3);
                    bdsl.Add(6);
                    bds.Add(21);
                    bdsl.Add(this.eciPositions[dataBits]);
                }

                // Steps past the marker so that the following checks look at the first character
                // after it.
                dataBits += 1;
            }

            //check for FNC1 after Structured-Append Header
            if (this.inputCodes[dataBits] == Fnc1Char)
            {
                //add FNC1 header
                bds.Add(3);
                bdsl.Add(Fnc1Indicator);
                dataBits += 1;
            }

            //adding the first delimiter
            if (this.encodingMode == QRCodeEncoding.Auto)
            {
                // In automatic mode, SelectMode picks the first mode from the first data
                // character, based on whatever the version field holds at that point.
                this.version = this.SelectMode(dataBits);
            }
            else
            {
                // A forced mode is kept only if the first data character fits it. Otherwise
                // SelectMode picks a mode and encodingMode is switched to match it, so the later
                // per-character checks follow the new mode.
                bool enforceAuto = false; //this variable will be true when a change of encoding MUST be made (for invalid data chars).

                if (this.encodingMode == QRCodeEncoding.Numeric)
                {
                    if (!this.IsNumeric(this.inputCodes[dataBits]))
                    {
                        this.version = this.SelectMode(dataBits);
                        enforceAuto = true;
                    }
                }
                else if (this.encodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!this.IsAlphanumeric(this.inputCodes[dataBits]))
                    {
                        this.version = this.SelectMode(dataBits);
                        enforceAuto = true;
                    }
                }
                else if (this.encodingMode == QRCodeEncoding.Byte)
                {
                    // Byte mode is treated as accepting every character except a Kanji value, so
                    // only a Kanji first character forces a switch.
                    if (this.IsKanji(this.inputCodes[dataBits]))
                    {
                        this.version = this.SelectMode(dataBits);
                        enforceAuto = true;
                    }
                }
                else if (this.encodingMode == QRCodeEncoding.Kanji)
                {
                    if (!this.IsKanji(this.inputCodes[dataBits]))
                    {
                        this.version = this.SelectMode(dataBits);
                        enforceAuto = true;
                    }
                }

                if (enforceAuto)
                {
                    if (this.version == AlphanumericMode)
                    {
                        this.encodingMode = QRCodeEncoding.AlphaNumeric;
                    }
                    else if (this.version == ByteMode)
                    {
                        this.encodingMode = QRCodeEncoding.Byte;
                    }
                    else if (this.version == KanjiMode)
                    {
                        this.encodingMode = QRCodeEncoding.Kanji;
                    }
                    else if (this.version == NumericMode)
                    {
                        this.encodingMode = QRCodeEncoding.Numeric;
                    }
                }
            }

            //adding the first segment
            if (this.encodingMode == QRCodeEncoding.AlphaNumeric || this.version == AlphanumericMode)
            {
                // Either the forced mode or the selected one decides the first segment. The
                // version field gets the internal mode number and a 3-bit indicator is emitted.
                this.version = AlphanumericMode;
                bds.Add(3);
                bdsl.Add(AlphanumericIndicator);
            }
            else if (this.encodingMode == QRCodeEncoding.Byte || this.version == ByteMode)
            {
                this.version = ByteMode;
                bds.Add(3);
                bdsl.Add(ByteIndicator);
            }
            else if (this.encodingMode == QRCodeEncoding.Kanji || this.version == KanjiMode)
            {
                this.version = KanjiMode;
                bds.Add(3);
                bdsl.Add(KanjiIndicator);
            }
            else if (this.encodingMode == QRCodeEncoding.Numeric || this.version == NumericMode)
            {
                this.version = NumericMode;
                bds.Add(3);
                bdsl.Add(NumericIndicator);
            }

            // Opens the first segment's count placeholder. bdsl holds -1 until the segment closes,
            // and bdslSeekPos remembers where its length must be written.
            bds.Add(-this.version);
            bdsl.Add(-1);
            bdslSeekPos = bdsl.Count - 1;

            // Each pass consumes one or more characters. The four mode blocks are separate if
            // statements, so when one block switches mode without consuming a character, a later
            // block can handle that character in the same pass.
            while (dataBits < dataLength)
            {
                // An ECI marker in the middle of the data closes the open segment and emits the
                // header. It then always opens a new segment in the mode SelectMode picks for the
                // character after the marker.
                if (this.inputCodes[dataBits] == StructuredAppendChar)
                {
                    //close the current segment
                    bds[bdslSeekPos] = -this.version;
                    bdsl[bdslSeekPos] = segmentLength;
                    segmentLength = 0;

                    //add ECI header
                    bds.Add(3);
                    bdsl.Add(EciIndicator);

                    if (this.eciPositions[dataBits] <= 127)
                    {
                        bds.Add(1);
                        bdsl.Add(0);
                        bds.Add(7);
                        bdsl.Add(this.eciPositions[dataBits]);
                    }
                    else if (this.eciPositions[dataBits] > 127 && this.eciPositions[dataBits] <= 16383)
                    {
                        bds.Add(2);
                        bdsl.Add(2);
                        bds.Add(14);
                        bdsl.Add(this.eciPositions[dataBits]);
                    }
                    else
                    {
                        bds.Add(3);
                        bdsl.Add(6);
                        bds.Add(21);
                        bdsl.Add(this.eciPositions[dataBits]);
                    }

                    dataBits += 1;

                    this.version = this.SelectMode(dataBits);
                    if (this.version == AlphanumericMode)
                    {
                        bds.Add(3);
                        bdsl.Add(AlphanumericIndicator);
                    }
                    else if (this.version == ByteMode)
                    {
                        bds.Add(3);
                        bdsl.Add(ByteIndicator);
                    }
                    else if (this.version == KanjiMode)
                    {
                        bds.Add(3);
                        bdsl.Add(KanjiIndicator);
                    }
                    else if (this.version == NumericMode)
                    {
                        bds.Add(3);
                        bdsl.Add(NumericIndicator);
                    }

                    bds.Add(-this.version);
                    bdsl.Add(-1);

                    bdslSeekPos = bdsl.Count - 1;
                }

                if (this.version == NumericMode) //numeric encoding
                {
                    if (this.IsNumeric(this.inputCodes[dataBits]))
                    {
                        // Digits are grouped greedily in threes. The digits 1, 2, 3 become 1*100 +
                        // 2*10 + 3 = 123 in 10 bits; a trailing pair such as 4, 5 becomes 45 in 7
                        // bits, and a lone digit takes 4 bits.
                        if ((dataBits + 1) < dataLength && this.IsNumeric(this.inputCodes[dataBits + 1]))
                        {
                            if ((dataBits + 2) < dataLength && this.IsNumeric(this.inputCodes[dataBits + 2]))
                            {
                                //add 3 data chars
                                bds.Add(10);
                                bdsl.Add((((this.inputCodes[dataBits]) - 48) * 100) + (((this.inputCodes[dataBits + 1]) - 48) * 10) + ((this.inputCodes[dataBits + 2]) - 48));
                                segmentLength += 3;
                                dataBits += 3;
                            }
                            else
                            {
                                //add 2 data chars
                                bds.Add(7);
                                bdsl.Add((((this.inputCodes[dataBits]) - 48) * 10) + ((this.inputCodes[dataBits + 1]) - 48));
                                segmentLength += 2;
                                dataBits += 2;
                            }
                        }
                        else
                        {
                            //add 1 data char
                            bds.Add(4);
                            bdsl.Add((this.inputCodes[dataBits]) - 48);
                            segmentLength += 1;
                            dataBits += 1;
                        }
                    }
                    else
                    {
                        //change delimiter
                        bds[bdslSeekPos] = -this.version;
                        // A non-digit closes the numeric segment by storing its length. A new
                        // indicator and placeholder are then opened for the mode SelectMode
                        // returns, and the character is left for the blocks below or for the next
                        // pass.
                        bdsl[bdslSeekPos] = segmentLength;
                        segmentLength = 0;

                        this.version = this.SelectMode(dataBits);
                        if (this.version == AlphanumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(AlphanumericIndicator);
                        }
                        else if (this.version == ByteMode)
                        {
                            bds.Add(3);
                            bdsl.Add(ByteIndicator);
                        }
                        else if (this.version == KanjiMode)
                        {
                            bds.Add(3);
                            bdsl.Add(KanjiIndicator);
                        }
                        else if (this.version == NumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(NumericIndicator);
                        }

                        bds.Add(-this.version);
                        bdsl.Add(-1);

                        bdslSeekPos = bdsl.Count - 1;
                    }
                }

                if (this.version == AlphanumericMode) //Alphanumeric encoding
                {
                    // When alphanumeric was forced, the mode is reconsidered only on a character
                    // that does not fit. Otherwise SelectMode re-evaluates every character, so a
                    // long digit run or a byte-only character can end the segment.
                    if (this.encodingMode == QRCodeEncoding.AlphaNumeric)
                    {
                        if (!this.IsAlphanumeric(this.inputCodes[dataBits]))
                        {
                            this.version = this.SelectMode(dataBits);
                        }
                    }
                    else
                    {
                        this.version = this.SelectMode(dataBits);
                    }

                    if (this.version == AlphanumericMode)
                    {
                        // Pairs are packed as first * 45 + second in 11 bits, and a lone last
                        // character takes 6 bits. If the two values are 10 and 11, the pair gives
                        // 10*45 + 11 = 461.
                        if ((dataBits + 1) < dataLength && this.IsAlphanumeric(this.inputCodes[dataBits + 1]))
                        {
                            //add 2 data chars
                            bds.Add(11);
                            bdsl.Add((this.GetAlphanumericValue(this.inputCodes[dataBits]) * 45) + this.GetAlphanumericValue(this.inputCodes[dataBits + 1]));
                            segmentLength += 2;
                            dataBits += 2;
                        }
                        else
                        {
                            //add 1 data char
                            bds.Add(6);
                            bdsl.Add(this.GetAlphanumericValue(this.inputCodes[dataBits]));
                            segmentLength += 1;
                            dataBits += 1;
                        }
                    }
                    else
                    {
                        //change delimiter
                        bds[bdslSeekPos] = -AlphanumericMode;
                        // Closes the alphanumeric segment with the constant mode, because the
                        // version field has already been replaced by SelectMode's answer at this
                        // point.
                        bdsl[bdslSeekPos] = segmentLength;
                        segmentLength = 0;

                        this.version = this.SelectMode(dataBits);
                        if (this.version == AlphanumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(AlphanumericIndicator);
                        }
                        else if (this.version == ByteMode)
                        {
                            bds.Add(3);
                            bdsl.Add(ByteIndicator);
                        }
                        else if (this.version == KanjiMode)
                        {
                            bds.Add(3);
                            bdsl.Add(KanjiIndicator);
                        }
                        else if (this.version == NumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(NumericIndicator);
                        }

                        bds.Add(-this.version);
                        bdsl.Add(-1);

                        bdslSeekPos = bdsl.Count - 1;
                    }
                }

                if (this.version == ByteMode) //Binary (byte) encoding
                {
                    // Forced byte mode keeps every non-Kanji character, digits and letters
                    // included. Otherwise SelectMode re-evaluates each character and may leave
                    // byte mode for a long enough letter or digit run.
                    if (this.encodingMode == QRCodeEncoding.Byte)
                    {
                        if (this.IsKanji(this.inputCodes[dataBits]))
                        {
                            this.version = this.SelectMode(dataBits);
                        }
                    }
                    else
                    {
                        this.version = this.SelectMode(dataBits);
                    }

                    if (this.version == ByteMode)
                    {
                        //add the data value
                        bds.Add(8);
                        // An FNC1 marker inside a byte segment is written as the byte 0x1D; any
                        // other code is written as it stands in 8 bits.
                        bdsl.Add((this.inputCodes[dataBits]) == Fnc1Char ? 0x1D : this.inputCodes[dataBits]);
                        segmentLength += 1;
                        dataBits += 1;
                    }
                    else
                    {
                        //change delimiter
                        bds[bdslSeekPos] = -ByteMode;
                        bdsl[bdslSeekPos] = segmentLength;
                        segmentLength = 0;

                        this.version = this.SelectMode(dataBits);
                        if (this.version == AlphanumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(AlphanumericIndicator);
                        }
                        else if (this.version == ByteMode)
                        {
                            bds.Add(3);
                            bdsl.Add(ByteIndicator);
                        }
                        else if (this.version == KanjiMode)
                        {
                            bds.Add(3);
                            bdsl.Add(KanjiIndicator);
                        }
                        else if (this.version == NumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(NumericIndicator);
                        }

                        bds.Add(-this.version);
                        bdsl.Add(-1);

                        bdslSeekPos = bdsl.Count - 1;
                    }
                }

                // Kanji mode is kept for a forced Kanji encoding while characters pass IsKanji;
                // otherwise SelectMode decides for each character.
                if (this.version == KanjiMode) //Kanji encoding
                {
                    if (this.encodingMode == QRCodeEncoding.Kanji)
                    {
                        if (!this.IsKanji(this.inputCodes[dataBits]))
                        {
                            this.version = this.SelectMode(dataBits);
                        }
                    }
                    else
                    {
                        this.version = this.SelectMode(dataBits);
                    }

                    if (this.version == KanjiMode)
                    {
                        //add the data value
                        int code = this.inputCodes[dataBits];
                        // Double-byte Kanji codes are reduced to 13 bits. The code subtracts
                        // 0x8140 for 0x8140 to 0x9FFC and 0xC140 otherwise, then takes high byte *
                        // 0xC0 + low byte. For 0x935F: 0x935F - 0x8140 = 0x121F, so 0x12 * 0xC0 +
                        // 0x1F = 18*192 + 31 = 3487.
                        if (code >= 0x8140 && code <= 0x9FFC)
                            code -= 0x8140;
                        else
                            code -= 0xC140;

                        int lowValue = code & 0xff;
                        int highValue = code >> 8;
                        bds.Add(13);
                        bdsl.Add((highValue * 0xc0) + lowValue);

                        segmentLength += 1;
                        dataBits += 1;
                    }
                    else
                    {
                        // Closes the Kanji segment before a switch, in the same way as the other
                        // blocks, so every segment's count is stored before the next indicator.
                        bds[bdslSeekPos] = -KanjiMode;
                        bdsl[bdslSeekPos] = segmentLength;
                        segmentLength = 0;

                        this.version = this.SelectMode(dataBits);
                        if (this.version == AlphanumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(AlphanumericIndicator);
                        }
                        else if (this.version == ByteMode)
                        {
                            bds.Add(3);
                            bdsl.Add(ByteIndicator);
                        }
                        else if (this.version == KanjiMode)
                        {
                            bds.Add(3);
                            bdsl.Add(KanjiIndicator);
                        }
                        else if (this.version == NumericMode)
                        {
                            bds.Add(3);
                            bdsl.Add(NumericIndicator);
                        }

                        bds.Add(-this.version);
                        bdsl.Add(-1);

                        bdslSeekPos = bdsl.Count - 1;
                    }
                }
            }

            //update last segment data lengths
            bdsl[bdslSeekPos] = segmentLength;

            //calculates total data bits required to encode input content.
            dataBits = 0;
            // Totals the bits. Positive widths are added as they stand. Each placeholder adds a
            // minimum count width of 4, 3, 3 or 2 for numeric, alphanumeric, byte or Kanji, and
            // the segments of each mode are counted for the per-version correction below.
            int numericSegments = 0;
            int alphanumericSegments = 0;
            int byteSegments = 0;
            int kanjiSegments = 0;

            for (int index = 0; index < bds.Count; index++)
            {
                if (bds[index] < 0)
                {
                    if (bds[index] == -NumericMode)
                    {
                        dataBits += 4;
                        numericSegments += 1;
                    }
                    else if (bds[index] == -AlphanumericMode)
                    {
                        dataBits += 3;
                        alphanumericSegments += 1;
                    }
                    else if (bds[index] == -ByteMode)
                    {
                        dataBits += 3;
                        byteSegments += 1;
                    }
                    else if (bds[index] == -KanjiMode)
                    {
                        dataBits += 2;
                        kanjiSegments += 1;
                    }
                }
                else
                {
                    dataBits += bds[index];
                }
            }

            // Auto is returned when no version fits, and BuildMatrix turns that into
            // BarcodeException 15000.
            RectMicroQRCodeVersion qrVersion = RectMicroQRCodeVersion.Auto;

            // Row 1 of dataBitCapacity is used for level H and row 0 for every other level.
            int num = ((this.errorCorrectionLevel == QRCodeErrorCorrectionLevel.H) ? 1 : 0);
            int capacity = 0;
            int bestCapacity = 0;

            // Versions are scanned from 32 down to 1. For each one, every segment adds that
            // version's count width minus the minimum already counted; for example, one numeric
            // segment with a numericCountBits entry of 9 adds 9 - 4 = 5 bits. The fitting version
            // with the smallest capacity wins, and on a tie the one found first (the higher
            // number) is kept.
            for (int index = 32; index >= 1; index--)
            {
                capacity = ((numericSegments * (this.numericCountBits[index - 1] - 4)) + (alphanumericSegments * (this.alphanumericCountBits[index - 1] - 3))) + ((byteSegments * (this.byteCountBits[index - 1] - 3)) + (kanjiSegments * (this.kanjiCountBits[index - 1] - 2)));

                if (dataBitCapacity[num, index] >= (dataBits + capacity))
                {
                    if (bestCapacity == 0)
                    {
                        bestCapacity = dataBitCapacity[num, index];
                        qrVersion = (RectMicroQRCodeVersion)index;
                    }
                    else if (dataBitCapacity[num, index] < bestCapacity)
                    {
                        bestCapacity = dataBitCapacity[num, index];
                        qrVersion = (RectMicroQRCodeVersion)index;
                    }
                }
            }

            binDataSegs = bds;
            binDataSegsLengths = bdsl;
            // totalBits is the chosen capacity, or 0 if no version fitted. BuildMatrix recomputes
            // it from the final version either way.
            totalBits = bestCapacity;
            return qrVersion;
        }

        private RectMicroQRCodeVersion EncodeAutoSegments(out List<int> binDataSegs, out List<int> binDataSegsLengths, out int totalBits)
        {
            // In the automatic path, BuildSegments picks both the version and the mode of each
            // run. This method turns those runs into the same width and value lists that
            // EncodeManualSegments produces, with one count placeholder per mode run. If
            // moduleLevel stays -1, the result is empty lists and Auto.
            int moduleLevel = -1;
            RectMicroQRCodeVersion qrVersion;

            List<DataSegment> segments = this.BuildSegments(this.inputCodes, (int)this.errorCorrectionLevel, out moduleLevel);
            if (moduleLevel == -1)
            {
                binDataSegs = new List<int>();
                binDataSegsLengths = new List<int>();
                totalBits = 0;
                return RectMicroQRCodeVersion.Auto;
            }

            qrVersion = (RectMicroQRCodeVersion)moduleLevel;

            List<int> bdsl = new List<int>();
            List<int> bds = new List<int>();
            int segmentLength = 0;
            int bdslSeekPos = 0;
            int dataPos = 0;
            int code = 0;
            int lowValue = 0;
            int highValue = 0;
            // A version value of zero marks that no mode segment has been opened yet, so a leading
            // ECI header has nothing to close.
            this.version = 0;

            // dataPos walks inputCodes in step with the segments. An ECI or FNC1 segment consumes
            // one marker and a mode segment consumes GetLength characters, so the segment lengths
            // must match the input for the positions to line up.
            foreach (DataSegment segment in segments)
            {
                // Mode objects are compared by reference, as the branches map them: Level10 is an
                // ECI header, Level11 an FNC1 header, and Level6 to Level9 are the numeric,
                // alphanumeric, byte and Kanji modes.
                if (object.ReferenceEquals(segment.GetMode(), ErrorCorrectionLevel.Level10))
                {
                    //close the current segment
                    if (this.version > 0 && segmentLength > 0)
                    {
                        bds[bdslSeekPos] = -this.version;
                        bdsl[bdslSeekPos] = segmentLength;
                        segmentLength = 0;
                    }

                    //add ECI header
                    bds.Add(3);
                    bdsl.Add(EciIndicator);

                    // Uses the same ECI layout as the manual path: 8, 16 or 24 bits after the
                    // indicator, matching the widths GetEciBits reports.
                    if (this.eciPositions[dataPos] <= 127)
                    {
                        bds.Add(1);
                        bdsl.Add(0);
                        bds.Add(7);
                        bdsl.Add(this.eciPositions[dataPos]);
                    }
                    else if (this.eciPositions[dataPos] > 127 && this.eciPositions[dataPos] <= 16383)
                    {
                        bds.Add(2);
                        bdsl.Add(2);
                        bds.Add(14);
                        bdsl.Add(this.eciPositions[dataPos]);
                    }
                    else
                    {
                        bds.Add(3);
                        bdsl.Add(6);
                        bds.Add(21);
                        bdsl.Add(this.eciPositions[dataPos]);
                    }

                    dataPos += 1;
                }
                else if (object.ReferenceEquals(segment.GetMode(), ErrorCorrectionLevel.Level11))
                {
                    //add FNC1 header
                    bds.Add(3);
                    bdsl.Add(Fnc1Indicator);
                    dataPos += 1;
                }
                else
                {
                    if (object.ReferenceEquals(segment.GetMode(), ErrorCorrectionLevel.Level7))
                    {
                        this.version = AlphanumericMode;
                        bds.Add(3);
                        bdsl.Add(AlphanumericIndicator);
                    }
                    else if (object.ReferenceEquals(segment.GetMode(), ErrorCorrectionLevel.Level6))
                    {
                        this.version = NumericMode;
                        bds.Add(3);
                        bdsl.Add(NumericIndicator);
                    }
                    else if (object.ReferenceEquals(segment.GetMode(), ErrorCorrectionLevel.Level8))
                    {
                        this.version = ByteMode;
                        bds.Add(3);
                        bdsl.Add(ByteIndicator);
                    }
                    else if (object.ReferenceEquals(segment.GetMode(), ErrorCorrectionLevel.Level9))
                    {
                        this.version = KanjiMode;
                        bds.Add(3);
                        bdsl.Add(KanjiIndicator);
                    }

                    bds.Add(-this.version);
                    bdsl.Add(-1);
                    bdslSeekPos = bdsl.Count - 1;

                    // k counts characters within the run and is advanced by the number consumed,
                    // so numeric runs go in threes and alphanumeric runs in pairs, with any
                    // remainder at the end. For example, a 5-digit run gives a 10-bit group
                    // followed by a 7-bit group.
                    for (int count = segment.GetLength(), k = 0; k < count; k++)
                    {
                        if (this.version == NumericMode)
                        {
                            if (k + 1 < count)
                            {
                                if (k + 2 < count)
                                {
                                    //add 3 data chars
                                    bds.Add(10);
                                    // The characters are read as digits without a check;
                                    // FindOptimalModes offers the numeric option only to
                                    // characters that pass IsNumeric.
                                    bdsl.Add(((this.inputCodes[dataPos] - 48) * 100) + ((this.inputCodes[dataPos + 1] - 48) * 10) + (this.inputCodes[dataPos + 2] - 48));
                                    segmentLength += 3;
                                    dataPos += 3;
                                    k += 2;
                                }
                                else
                                {
                                    //add 2 data chars
                                    bds.Add(7);
                                    bdsl.Add(((this.inputCodes[dataPos] - 48) * 10) + (this.inputCodes[dataPos + 1] - 48));
                                    segmentLength += 2;
                                    dataPos += 2;
                                    k += 1;
                                }
                            }
                            else
                            {
                                //add 1 data char
                                bds.Add(4);
                                bdsl.Add(this.inputCodes[dataPos] - 48);
                                segmentLength += 1;
                                dataPos += 1;
                            }
                        }
                        else if (this.version == AlphanumericMode)
                        {
                            if (k + 1 < count)
                            {
                                //add 2 data chars
                                bds.Add(11);
                                bdsl.Add((this.GetAlphanumericValue(this.inputCodes[dataPos]) * 45) + this.GetAlphanumericValue(this.inputCodes[dataPos + 1]));
                                segmentLength += 2;
                                dataPos += 2;
                                k += 1;
                            }
                            else
                            {
                                //add 1 data char
                                bds.Add(6);
                                bdsl.Add(this.GetAlphanumericValue(this.inputCodes[dataPos]));
                                segmentLength += 1;
                                dataPos += 1;
                            }
                        }
                        else if (this.version == ByteMode)
                        {
                            //add the data value
                            bds.Add(8);
                            bdsl.Add(this.inputCodes[dataPos] == Fnc1Char ? 0x1D : this.inputCodes[dataPos]);
                            segmentLength += 1;
                            dataPos += 1;
                        }
                        else if (this.version == KanjiMode)
                        {
                            //add the data value
                            code = this.inputCodes[dataPos];
                            // Uses the same 13-bit Kanji packing as the manual path.
                            if (code >= 0x8140 && code <= 0x9FFC)
                                code -= 0x8140;
                            else
                                code -= 0xC140;

                            lowValue = code & 0xff;
                            highValue = code >> 8;
                            bds.Add(13);
                            bdsl.Add((highValue * 0xc0) + lowValue);
                            segmentLength += 1;
                            dataPos += 1;
                        }
                    }

                    //update segment data lengths
                    bds[bdslSeekPos] = -this.version;
                    // Each mode run closes its own placeholder with its character count, so no
                    // segment spans two runs.
                    bdsl[bdslSeekPos] = segmentLength;
                    segmentLength = 0;
                }
            }

            binDataSegs = bds;
            binDataSegsLengths = bdsl;

            // The capacity is read only for the version that was found; BuildMatrix may still
            // replace that version with a preferred one.
            int src_corrLevel = (this.errorCorrectionLevel == QRCodeErrorCorrectionLevel.H) ? 1 : 0;
            totalBits = dataBitCapacity[src_corrLevel, (int)qrVersion];
            return qrVersion;
        }

        //
        //Renderer methods
        //

        private void BuildMatrix()
        {
            // eccLevelIndex takes the requested version before anything else. Zero is treated
            // below as no preference, and symbolVersion is later overwritten with the chosen
            // version.
            this.eccLevelIndex = (int)this.symbolVersion;

            // ParseEscapes fills inputCodes from the text; a null result is refused with
            // BarcodeException 10000.
            this.ParseEscapes(this.GetValueText());

            if (this.inputCodes == null)
                throw new BarcodeException(10000);

            int i, maxRows, maxCols, val;
            int _needed_bin_data_seg_size;
            StringBuilder binSequence;
            int diat;
            int dataOffset;
            int totalBits = 0;
            RectMicroQRCodeVersion perfectVersion;
            int src_corrLevel;

            List<int> bds = new List<int>();
            List<int> bdsl = new List<int>();

            // 0 selects the non-H row of the capacity and block tables, and 1 selects the H row.
            src_corrLevel = (this.errorCorrectionLevel == QRCodeErrorCorrectionLevel.H) ? 1 : 0;

            //AUTO ENCODING?
            if (this.encodingMode == QRCodeEncoding.Auto)
            {
                perfectVersion = RectMicroQRCodeVersion.Auto;

                //judge the best version (perfect one)
                try
                {
                    // Any exception from building the segments, including the capacity message
                    // BuildSegments throws, is replaced by BarcodeException 15000.
                    perfectVersion = this.EncodeAutoSegments(out bds, out bdsl, out totalBits);
                }
                catch (Exception)
                {
                    throw new BarcodeException(15000);
                }

                // Auto coming back from the encoder means no version was found.
                if (perfectVersion == RectMicroQRCodeVersion.Auto)
                    throw new BarcodeException(15000);

                //if user specified a 'preferred' version
                //we will check if we can encode the data with that version
                if (this.eccLevelIndex == 0)
                {
                    this.symbolVersion = perfectVersion;
                }
                else
                {
                    // A preferred version is used only if its capacity is at least that of the
                    // smallest fitting version; otherwise encoding fails.
                    if (dataBitCapacity[src_corrLevel, (int)perfectVersion] > dataBitCapacity[src_corrLevel, this.eccLevelIndex])
                    {
                        throw new BarcodeException(15000);
                    }
                    else
                    {
                        this.symbolVersion = (RectMicroQRCodeVersion)this.eccLevelIndex;
                    }
                }
            }
            else //MANUAL ENCODING
            {
                this.symbolVersion = this.EncodeManualSegments(out bds, out bdsl, out totalBits);
                if (this.symbolVersion == RectMicroQRCodeVersion.Auto)
                    throw new BarcodeException(15000);
                // The manual path follows the same rule: a preferred version wins whenever it
                // holds at least as many bits as the version computed for the data.
                if (this.eccLevelIndex > 0)
                {
                    if (dataBitCapacity[src_corrLevel, this.eccLevelIndex] >= dataBitCapacity[src_corrLevel, (int)this.symbolVersion])
                    {
                        this.symbolVersion = (RectMicroQRCodeVersion)this.eccLevelIndex;
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }
            }

            // totalBits is taken from the final version, so the closing bits and the pad codewords
            // fill that version's capacity rather than the computed one.
            totalBits = dataBitCapacity[src_corrLevel, (int)this.symbolVersion];
            // Records the chosen version in the properties collection under a resource key.
            this.GetProperties().Add(ResourceStrings.GetString(2108209441), this.symbolVersion);

            i = (int)this.symbolVersion;

            // Now that the version is fixed, each negative placeholder width is replaced by the
            // count field width for that version and mode. Its bdsl value already holds the
            // segment's character count.
            for (int idx = 0; idx < bds.Count; idx++)
            {
                if (bds[idx] < 0)
                {
                    if (bds[idx] == -NumericMode)
                    {
                        bds[idx] = this.GetCharCountBits(i, NumericMode);
                    }
                    else if (bds[idx] == -AlphanumericMode)
                    {
                        bds[idx] = this.GetCharCountBits(i, AlphanumericMode);
                    }
                    else if (bds[idx] == -ByteMode)
                    {
                        bds[idx] = this.GetCharCountBits(i, ByteMode);
                    }
                    else if (bds[idx] == -KanjiMode)
                    {
                        bds[idx] = this.GetCharCountBits(i, KanjiMode);
                    }
                }
            }

            binSequence = new StringBuilder();
            //Encode bin data segments
            for (int bdsIdx = 0; bdsIdx < bds.Count; bdsIdx++)
            {
                // ToBinary writes each value as a bit string of the given width, and the strings
                // are joined in list order.
                binSequence.Append(this.ToBinary(bdsl[bdsIdx], bds[bdsIdx]));
            }

            // If capacity remains, one resource string is appended when at least 3 bits are free.
            // When only 1 or 2 bits are free, another resource string is appended, left-padded
            // with '0' to the free width.
            if (totalBits > binSequence.Length)
            {
                if ((totalBits - binSequence.Length) >= 3)
                    binSequence.Append(ResourceStrings.GetString(2108215238));
                else if ((totalBits - binSequence.Length) < 3)
                    binSequence.Append(ResourceStrings.GetString(2108218394).PadLeft(totalBits - binSequence.Length, '0'));
            }

            //if the bit stream is not 8bits-padded
            if (binSequence.Length % 8 > 0)
            {
                // Pads to a byte boundary with that resource string left-padded with '0' to a
                // width of 8 - (length % 8); for example, a 21-bit stream gets 3 more bits.
                binSequence.Append(ResourceStrings.GetString(2108218394).PadLeft(8 - (binSequence.Length % 8), '0'));
            }

            //convert bit-streams into Bytes
            string tmp_str = binSequence.ToString();
            for (int k = 0; k < tmp_str.Length; k = k + 8)
            {
                // Each 8-character slice is parsed in base 2 into one codeword and appended to
                // codewordList.
                this.codewordList.Add(Convert.ToInt32(tmp_str.Substring(k, 8), 2));
            }

            //Add Padding Bytes if this is required
            int requiredCodewords = totalBits / 8;
            // Codewords are filled up to totalBits / 8 with alternating 0xEC and 0x11, starting
            // with 0xEC; for example, three missing codewords become EC 11 EC.
            if (this.codewordList.Count < requiredCodewords)
            {
                byte padByteA = 0xEC;
                byte padByteB = 0x11;
                int codewordsToPad = requiredCodewords - this.codewordList.Count;
                bool isPadByteA = true;
                for (int k = 0; k < codewordsToPad; k++)
                {
                    if (isPadByteA)
                        this.codewordList.Add(padByteA);
                    else
                        this.codewordList.Add(padByteB);

                    isPadByteA = !isPadByteA;
                }
            }

            // The version's total codeword count, data plus error correction, sizes the
            // interleaved output array.
            _needed_bin_data_seg_size = totalCodewords[i - 1];

            //we need to find out how to divide data bits into error
            //correction codewords blocks (Data Blocks)
            ReedSolomonEncoder encoder = new ReedSolomonEncoder();
            // 285 is 0x11D, the GF(256) field polynomial x^8+x^4+x^3+x^2+1 used by QR Reed-Solomon
            // codes.
            encoder.SetPrimitivePolynomial(285);
            // ecBlockInfo rows alternate between non-H and H for each version. Each row is a list
            // of triples: blocks in the group, data codewords per block, and error correction
            // codewords per block.
            int[] infos = ecBlockInfo[(i - 1) * 2 + src_corrLevel];

            // val is the number of block groups, one per triple.
            val = infos.Length / 3;
            int val_d1 = 0;
            int val_d2 = 0;
            int[] byTem = null;
            int[] bytesTem = this.codewordList.ToArray();
            // mat is the total block count over at most two groups. src_d is as wide as the second
            // group's data blocks when there are two groups, and src_e as wide as the first
            // group's correction count. For example, with infos {1, 10, 8, 2, 11, 8} there are 3
            // blocks, src_d is 3 by 11 and src_e is 3 by 8.
            int mat = (val > 1) ? (infos[0] + infos[3]) : infos[0];
            int[,] src_d = new int[mat, (val > 1) ? infos[4] : infos[1]];
            int[,] src_e = new int[mat, infos[2]];

            // Every slot starts at -1, so slots that a shorter block never fills are skipped
            // during interleaving.
            for (int ki = 0; ki < mat; ki++)
            {
                for (int pt = 0; pt < src_d.GetLength(1); pt++)
                    src_d[ki, pt] = -1;

                for (int xt = 0; xt < src_e.GetLength(1); xt++)
                    src_e[ki, xt] = -1;
            }

            diat = 0;
            dataOffset = 0;
            int gt = 0;

            //number of block groups
            for (int j = 0; j < val; j++)
            {
                // Blocks are cut from the codeword array in order: block gt takes the next val_d1
                // data codewords. The generator is rebuilt for val_d2 correction codewords, which
                // Encode leaves after the data in byTem; both parts are then copied into row gt.
                int blen = infos[j * 3]; //number of blocks in the group
                //take the data codewords of each block
                for (int k = 0; k < blen; k++)
                {
                    val_d1 = infos[(j + 1) + (j * 2)];
                    val_d2 = infos[(j + 2) + (j * 2)];
                    byTem = new int[val_d1 + val_d2];

                    //take the bytes
                    Array.Copy(bytesTem, dataOffset, byTem, 0, val_d1);
                    dataOffset += val_d1;

                    //generate the ECC bytes
                    encoder.BuildGenerator(val_d2, 0);
                    encoder.Encode(ref byTem, val_d1);

                    for (diat = 0; diat < val_d1; ++diat)
                        src_d[gt, diat] = byTem[diat];

                    for (diat = 0; diat < val_d2; ++diat)
                        src_e[gt, diat] = byTem[val_d1 + diat];

                    gt++;
                }
            }

            //Interleave the codewords column by column, taking one codeword from each block.
            maxCols = src_d.GetLength(1);
            // Here maxCols is the data width and cols the number of blocks.
            int cols = src_d.GetLength(0);

            // ecBlockSizes receives the final codeword order: all data codewords first, then all
            // error correction codewords.
            this.ecBlockSizes = new int[_needed_bin_data_seg_size];

            //data interleving
            diat = 0;
            // Interleaving takes codeword ki of every block, in block order, before moving on to
            // ki+1, and skips -1 slots. In the 3-block example the order starts b0[0], b1[0],
            // b2[0], and column 10 yields only b1[10] and b2[10].
            for (int ki = 0; ki < maxCols; ki++)
            {
                for (int pt = 0; pt < cols; pt++)
                {
                    if (src_d[pt, ki] > -1)
                    {
                        this.ecBlockSizes[diat] = src_d[pt, ki];
                        diat++;
                    }
                }
            }

            //ECC interleving
            for (int ki = 0; ki < src_e.GetLength(1); ki++)
            {
                // Error correction codewords are interleaved the same way, and diat continues from
                // where the data left off.
                for (int pt = 0; pt < cols; pt++)
                {
                    if (src_e[pt, ki] > -1)
                    {
                        this.ecBlockSizes[diat] = src_e[pt, ki];
                        diat++;
                    }
                }
            }

            this.ecBlockCount = this.versionColumns[i - 1]; //number of cells horizontally
            this.dataBlockCount = this.versionRows[i - 1]; //number of cells vertically

            maxRows = this.dataBlockCount;
            maxCols = this.ecBlockCount;

            // blockLengths holds one code per cell. 0 marks a free data cell, and 0 and 1 are data
            // bits after placement. The other codes mark function cells: 0x10/0x11 timing, 3/2
            // finder, 4/5 alignment, 8 separator and 64 reserved format, and the format cells are
            // overwritten with bits at the end.
            this.blockLengths = new int[maxCols * maxRows];

            //timing cells top and bottom
            for (int k = 0; k < maxCols; k++)
            {
                // Timing runs along all four edges, with 0x11 at even positions and 0x10 at odd
                // ones. Patterns placed afterwards overwrite parts of it.
                if ((k % 2) != 0)
                {
                    this.blockLengths[k] = 0x10;
                    this.blockLengths[((maxRows - 1) * maxCols) + k] = 0x10;
                }
                else
                {
                    this.blockLengths[k] = 0x11;
                    this.blockLengths[((maxRows - 1) * maxCols) + k] = 0x11;
                }
            }

            //timing cells left and right
            for (int k = 0; k < maxRows; k++)
            {
                if ((k % 2) != 0)
                {
                    this.blockLengths[(k * maxCols)] = 0x10;
                    this.blockLengths[(k * maxCols) + maxCols - 1] = 0x10;
                }
                else
                {
                    this.blockLengths[(k * maxCols)] = 0x11;
                    this.blockLengths[(k * maxCols) + maxCols - 1] = 0x11;
                }
            }

            // The top-left finder is placed by AddFinderPattern at origin (0, 0), after the timing
            // cells.
            this.AddFinderPattern(ref this.blockLengths, maxCols, 0, 0);

            //cell pattern of dark(3), light(2) modules
            //for the bottom right finder sub-pattern
            byte[] findP = new byte[] { 0x1F, 0x11, 0x15, 0x11, 0x1F };
            for (int k = 0; k < 5; k++)
            {
                for (int m = 0; m < 5; m++)
                {
                    // 0x10 >> k is evaluated before &, so row k of the 5x5 block tests bit 4-k of
                    // findP[m], the entry for column m. A set bit gives 3 and a clear bit gives 2.
                    if ((findP[m] & 0x10 >> k) != 0)
                    {
                        this.blockLengths[((maxRows - 5) * maxCols) + (maxCols * k) + (maxCols - 5) + m] = 3;
                    }
                    else
                    {
                        this.blockLengths[((maxRows - 5) * maxCols) + (maxCols * k) + (maxCols - 5) + m] = 2;
                    }
                }
            }

            // Cells next to the bottom-left and top-right corners get fixed codes that override
            // the timing values: (row maxRows-2, col 0) = 3, (maxRows-2, 1) = 2 and (maxRows-1, 1)
            // = 3, mirrored at (0, maxCols-2), (1, maxCols-2) and (1, maxCols-1).
            this.blockLengths[((maxRows - 2) * maxCols)] = 3;
            this.blockLengths[((maxRows - 2) * maxCols) + 1] = 2;
            this.blockLengths[((maxRows - 1) * maxCols) + 1] = 3;

            this.blockLengths[(maxCols) - 2] = 3;
            this.blockLengths[(maxCols * 2) - 2] = 2;
            this.blockLengths[(maxCols * 2) - 1] = 3;

            //set cells for alignment patterns
            if (maxCols > 27)
            {
                // Only symbols wider than 27 columns get alignment columns. The width is matched
                // against the first five entries of versionColumns to pick a row of four entries
                // in alignmentColumns, where zero means no column. If several widths match the
                // last one wins, and if none matches row 0 is used.
                int bossAlignArrIdx = 0;
                for (int k = 0; k < 5; k++)
                {
                    if (maxCols == this.versionColumns[k])
                        bossAlignArrIdx = k;
                }

                for (int k = 0; k < 4; k++)
                {
                    int bossAlignColumn = this.alignmentColumns[bossAlignArrIdx * 4 + k];

                    if (bossAlignColumn != 0)
                    {
                        for (int m = 0; m < maxRows; m++)
                        {
                            // An alignment column alternates 5 on even rows and 4 on odd rows. The
                            // cells beside it in rows 1, 2, maxRows-3 and maxRows-2 are then set
                            // to 5.
                            if ((m % 2) != 0)
                                this.blockLengths[m * maxCols + bossAlignColumn] = 4;
                            else
                                this.blockLengths[m * maxCols + bossAlignColumn] = 5;
                        }

                        this.blockLengths[maxCols + bossAlignColumn - 1] = 5;
                        this.blockLengths[maxCols * 2 + bossAlignColumn - 1] = 5;
                        this.blockLengths[maxCols + bossAlignColumn + 1] = 5;
                        this.blockLengths[maxCols * 2 + bossAlignColumn + 1] = 5;
                        this.blockLengths[maxCols * (maxRows - 3) + bossAlignColumn - 1] = 5;
                        this.blockLengths[maxCols * (maxRows - 2) + bossAlignColumn - 1] = 5;
                        this.blockLengths[maxCols * (maxRows - 3) + bossAlignColumn + 1] = 5;
                        this.blockLengths[maxCols * (maxRows - 2) + bossAlignColumn + 1] = 5;
                    }
                }
            }

            //Separator cells
            for (int k = 0; k < (7); k++)
            {
                // Column 7 of rows 0 to 6 is marked as separator. Row 7 of columns 0 to 7 is
                // marked too when the symbol has more than 7 rows.
                this.blockLengths[k * maxCols + (7)] = 0x8;
            }
            if (maxRows > 7)
            {
                for (int k = 0; k < (8); k++)
                {
                    this.blockLengths[7 * maxCols + k] = 0x8;
                }
            }

            //reserve the cells for format info
            for (int k = 0; k < 5; k++)
            {
                for (int m = 0; m < 3; m++)
                {
                    // Reserves the 5x3 format block at rows 1 to 5, columns 8 to 10, and its
                    // partner at rows maxRows-6 to maxRows-2, columns maxCols-8 to maxCols-6. Data
                    // placement then skips them, because it fills only cells still at 0.
                    this.blockLengths[(maxCols) * (k + 1) + m + 8] = 64;
                    this.blockLengths[((maxRows - 6) * maxCols) + (maxCols * k) + m + (maxCols - 8)] = 64;
                }
            }

            // Three more reserved cells per copy bring each to 18: column 11 of rows 1 to 3 at the
            // top, and columns maxCols-5 to maxCols-3 of row maxRows-6 at the bottom.
            this.blockLengths[(maxCols) + 11] = 64;
            this.blockLengths[(maxCols * 2) + 11] = 64;
            this.blockLengths[(maxCols * 3) + 11] = 64;

            this.blockLengths[(maxRows - 6) * maxCols + maxCols - 5] = 64;
            this.blockLengths[(maxRows - 6) * maxCols + maxCols - 4] = 64;
            this.blockLengths[(maxRows - 6) * maxCols + maxCols - 3] = 64;

            //Build matrix based on interleaved codewords
            string codewordsBinaryStr = this.GetCodewordBits();

            // Data goes into two-column strips from right to left. It starts at the bottom row in
            // columns maxCols-2 and maxCols-3, runs upward, then runs downward in the next strip,
            // and so on. In each row the right cell is filled before the left, and only cells
            // still at 0 take a bit, so function cells are skipped without using bits.
            int bitPos = 0;
            int initialCol = maxCols - 3;
            int colTemp = 1;
            int rowStep = 0;
            // totalDataBits counts data plus error correction codewords, and the loop stops as
            // soon as all of them are placed.
            int totalDataBits = totalCodewords[i - 1] * 8;

            int c = maxRows - 1; //initial row
            while (bitPos < totalDataBits)
            {
                // tmp is the left column of the current strip; rowStep moves the strip two columns
                // left each time.
                int tmp = initialCol - (rowStep * 2);

                //if the column overlaps with the left separator
                //then offset horz. position by -1
                if (tmp < 6 && maxRows == maxCols)
                {
                    tmp -= 1;
                }

                if (this.blockLengths[(c * maxCols) + (tmp + 1)] == 0)
                {
                    this.blockLengths[(c * maxCols) + (tmp + 1)] = this.BinaryCharToBit(codewordsBinaryStr[bitPos]);
                    bitPos++;
                }

                if (bitPos < totalDataBits && this.blockLengths[(c * maxCols) + (tmp)] == 0)
                {
                    this.blockLengths[(c * maxCols) + (tmp)] = this.BinaryCharToBit(codewordsBinaryStr[bitPos]);
                    bitPos++;
                }

                // colTemp 1 means moving up and 0 means moving down. Passing the top or bottom
                // edge moves to the next strip and reverses direction; with 7 rows, the first
                // strip covers rows 6 to 0 and the next rows 0 to 6.
                if (colTemp != 0)
                {
                    c--;
                    if (c == -1)
                    {
                        rowStep++;
                        c = 0;
                        colTemp = 0;
                    }
                }
                else
                {
                    c++;
                    if (c == maxRows)
                    {
                        rowStep++;
                        c = maxRows - 1;
                        colTemp = 1;
                    }
                }
            }

            //generate the mask and apply it to the data cells
            for (int k = 0; k < maxRows; k++)
            {
                for (int pt = 0; pt < maxCols; pt++)
                {
                    // The mask flips only cells holding 0 or 1, that is, data bits and any free
                    // cell left over. A cell flips when row/2 + col/3 is even under integer
                    // division: (0,0) flips, (0,3) does not, and (2,3) flips.
                    if ((this.blockLengths[(k * maxCols) + pt] == 1) || (this.blockLengths[(k * maxCols) + pt] == 0))
                    {
                        if ((((k / 2) + (pt / 3)) % 2) == 0)
                        {
                            if (this.blockLengths[(k * maxCols) + pt] == 1)
                                this.blockLengths[(k * maxCols) + pt] = 0;
                            else
                                this.blockLengths[(k * maxCols) + pt] = 1;
                        }
                    }
                }
            }

            //write the format info codes
            if (src_corrLevel == 1)
                i = i + 32; //H level uses the second half of the format info tables

            int diatCode = this.formatInfo[i - 1];
            int dr_code = this.versionInfo[i - 1];

            // Each 18-bit word is spread so that bit m*5+k goes to row k+1, column 8+m of the top
            // block; versionInfo fills the matching cell of the bottom block. For example, bit 7
            // lands at row 3, column 9.
            for (int k = 0; k < 5; k++)
            {
                for (int m = 0; m < 3; m++)
                {
                    this.blockLengths[(maxCols) * (k + 1) + m + 8] = (diatCode >> ((m * 5) + k)) & 1;
                    this.blockLengths[((maxRows - 6) * maxCols) + (maxCols * +k) + m + (maxCols - 8)] = (dr_code >> ((m * 5) + k)) & 1;
                }
            }

            // Bits 15 to 17 go to the three extra cells, in the order they were reserved.
            this.blockLengths[(maxCols) + 11] = (diatCode >> 15) & 1;
            this.blockLengths[(maxCols * 2) + 11] = (diatCode >> 16) & 1;
            this.blockLengths[(maxCols * 3) + 11] = (diatCode >> 17) & 1;
            this.blockLengths[(maxRows - 6) * maxCols + maxCols - 5] = (dr_code >> 15) & 1;
            this.blockLengths[(maxRows - 6) * maxCols + maxCols - 4] = (dr_code >> 16) & 1;
            this.blockLengths[(maxRows - 6) * maxCols + maxCols - 3] = (dr_code >> 17) & 1;
        }

        //converts integers to binary sequence
        private string GetCodewordBits()
        {
            // Serializes the interleaved codewords in ecBlockSizes at 8 bits each. The string
            // length is therefore 8 times the total codeword count that the placement loop in
            // BuildMatrix reads.
            StringBuilder sb = new StringBuilder();

            int len = this.ecBlockSizes.Length;

            for (int j = 0; j < len; j++)
            {
                sb.Append(this.ToBinary(this.ecBlockSizes[j], 8));
            }

            return sb.ToString();
        }

        //
        //helper methods
        //

        private int GetCharCountBits(int version, int type)
        {
            // A version below 1 yields -1. Any type other than numeric, alphanumeric or byte falls
            // through to the Kanji table, and every table is indexed by version - 1.
            if (version < 1)
                return -1;

            if (type == NumericMode)
            {
                return this.numericCountBits[version - 1];
            }
            else if (type == AlphanumericMode)
            {
                return this.alphanumericCountBits[version - 1];
            }
            else if (type == ByteMode)
            {
                return this.byteCountBits[version - 1];
            }

            return this.kanjiCountBits[version - 1];
        }

        /// <summary>
        /// Chooses the mode for inputCodes[start] from the current mode held in the version field.
        /// -1 is a fresh start, and any value that matches no named mode takes the last branch,
        /// which acts as numeric mode. Byte and alphanumeric modes are kept unless a run long
        /// enough to pay for a switch lies ahead.
        /// </summary>
        private int SelectMode(int start)
        {
            int rune = this.inputCodes[start];

            if (this.version == -1)
            {
                // From a fresh start, a character that is not byte-only, not Kanji and not an
                // alphanumeric symbol is given numeric mode.
                if (this.IsBinaryOnly(rune)) return ByteMode;
                if (this.IsKanji(rune)) return KanjiMode;
                if (this.IsAlphanumericSymbol(rune)) return AlphanumericMode;
                return NumericMode;
            }
            else if (this.version == ByteMode)
            {
                // From byte mode, a Kanji character always switches. Letters need 11 alphanumeric
                // symbols in a row and digits need 6 before byte mode is left.
                if (this.IsKanji(rune)) return KanjiMode;

                //if we find 11 alphanumerics ahead we switch to alphanumeric
                if (this.ShouldSwitchToAlphanumeric(start)) return AlphanumericMode;

                //if we find 6 numerics ahead we switch to numeric
                if (this.ShouldSwitchToNumericFromByte(start)) return NumericMode;

                return ByteMode;
            }
            else if (this.version == AlphanumericMode)
            {
                // From alphanumeric mode, Kanji and byte-only characters force a switch, while
                // digits need a run of 13.
                if (this.IsKanji(rune)) return KanjiMode;
                if (this.IsBinaryOnly(rune)) return ByteMode;

                //if we find 13 numerics ahead we switch to numeric
                if (this.ShouldSwitchToNumericFromAlphanumeric(start)) return NumericMode;

                return AlphanumericMode;
            }
            else if (this.version == KanjiMode)
            {
                if (this.IsKanji(rune)) return KanjiMode;
                if (this.IsBinaryOnly(rune)) return ByteMode;
                if (this.IsAlphanumericSymbol(rune) || rune == Fnc1Char) return AlphanumericMode;
                if (this.IsNumeric(rune)) return NumericMode;
                // From Kanji mode, a character that none of the tests accept goes to byte mode.
                return ByteMode;
            }
            else
            {
                if (this.IsKanji(rune)) return KanjiMode;
                if (this.IsBinaryOnly(rune)) return ByteMode;
                if (this.IsAlphanumericSymbol(rune) || rune == Fnc1Char) return AlphanumericMode;
                return NumericMode;
            }
        }

        //Check if is wise to switch to Alphanumeric
        private bool ShouldSwitchToAlphanumeric(int start)
        {
            // Counts consecutive alphanumeric symbols from start and stops at 11, so only a run of
            // at least 11 returns true; a run of 10 returns false.
            int num = 0;

            for (int i = start; i < this.inputCodes.Length; i++)
            {
                if (num >= 11) break;
                if (!this.IsAlphanumericSymbol(this.inputCodes[i])) break;

                num += 1;
            }

            return (num >= 11);
        }

        //Check if is wise to switch to numeric
        private bool ShouldSwitchToNumericFromByte(int start)
        {
            return this.HasNumericRun(start, 6);
        }

        private bool ShouldSwitchToNumericFromAlphanumeric(int start)
        {
            return this.HasNumericRun(start, 13);
        }

        private bool HasNumericRun(int start, int requiredChars)
        {
            // Counts consecutive digits from start up to requiredChars. For example, with 6
            // required, 1, 2, 3, 4, 5 followed by a letter gives 5 and false, and so does a run
            // cut short by the end of the input.
            int num = 0;
            for (int i = start; i < this.inputCodes.Length; i++)
            {
                if (num >= requiredChars) break;
                if (!this.IsNumeric(this.inputCodes[i])) break;

                num += 1;
            }

            return (num >= requiredChars);
        }

        private int GetDataCapacity(int version)
        {
            // Versions outside 1 to 32 throw; otherwise the table is indexed by version - 1.
            if (version < 1 || version > 32)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2108208329));

            return this.dataModuleCapacity[version - 1];
        }

        private int GetDataCodewordCapacity(int version, int minLevel)
        {
            // A minLevel of 1 reads row 0 of the per-block tables and any other value reads row 1;
            // those tables are indexed by the version itself. The result is the version's data
            // bits in whole bytes minus all correction codewords; for example, 400 bits with 2
            // blocks of 20 gives 50 - 40 = 10.
            int index = (minLevel == 1) ? 0 : 1;
            int maxSizeOfECCodeWords = this.GetDataCapacity(version) / 8 - this.ecCodewordsPerBlock[index, version] * this.ecBlocksPerVersion[index, version];
            return maxSizeOfECCodeWords;
        }

        /// <summary>
        /// Gets the nro of bits required to encode an ECI assignment value
        /// </summary>
        /// <param name="rune"></param>
        /// <returns></returns>
        private int GetEciBits(int rune)
        {
            // The ECI number costs 8 bits up to 127, 16 bits up to 16383 and 24 bits beyond, the
            // same widths the encoders write.
            if (rune <= 127)
                return 8;

            if (rune <= 16383)
                return 16;

            return 24;
        }

        //Interprets a rune array and divides it into encoding segments
        internal List<DataSegment> BuildSegments(int[] runes, int targetModuleLevel, out int moduleLevelFound)
        {
            // Tries versions in order of growing data capacity and returns the segments for the
            // first version whose total bits fit its data codewords. It either returns with
            // moduleLevelFound set to that version number or throws.
            List<DataSegment> encodedSegments;
            int maxModuleLevel = 32;

            moduleLevelFound = -1;

            // The sort works on a copy, so dataModuleCapacity keeps its version order for the
            // lookups below.
            int[] modulelevels = (int[])this.dataModuleCapacity.Clone();

            //modulelevels array is sorted in ascending order
            for (int m = 0; m < modulelevels.Length - 1; m++)
            {
                for (int n = m + 1; n < modulelevels.Length; n++)
                {
                    if (modulelevels[m] > modulelevels[n]) //switch
                    {
                        int tmp = modulelevels[m];
                        modulelevels[m] = modulelevels[n];
                        modulelevels[n] = tmp;
                    }
                }
            }

            //replace each sorted capacity with its version number
            for (int ptm = 0; ptm < modulelevels.Length; ptm++)
            {
                // Each sorted capacity is mapped back to the first version with that capacity.
                // Equal capacities therefore both map to the lowest such version, and that version
                // is tried twice.
                for (int jj = 0; jj < this.dataModuleCapacity.Length; jj++)
                {
                    if (modulelevels[ptm] == this.dataModuleCapacity[jj])
                    {
                        modulelevels[ptm] = jj + 1;
                        break;
                    }
                }
            }

            encodedSegments = null;

            //iterate through the versions from the smallest capacity to the largest
            for (int ptm = 0; ptm < modulelevels.Length; ptm++)
            {
                // The mode choice is redone for every candidate, because the header costs in
                // FindOptimalModes depend on the version.
                int setModuleSize = modulelevels[ptm];

                //encode data for current module size
                ErrorCorrectionLevel[] encoded = this.FindOptimalModes(runes, setModuleSize);

                //and build Data segments
                encodedSegments = this.CreateSegments(runes, encoded);

                //finding total length for encoded data
                int voidLength = this.GetDataCodewordCapacity(setModuleSize, targetModuleLevel) * 8;
                int encodedSegmentsLength = DataSegment.GetTotalBits(encodedSegments, setModuleSize);

                // A total of -1 from GetTotalBits is treated as not fitting.
                if (encodedSegmentsLength != -1 && encodedSegmentsLength <= voidLength)
                {
                    moduleLevelFound = setModuleSize;
                    return encodedSegments;
                }
                else
                {
                    // When the version being tried is 32 or above and does not fit, the search
                    // stops with an exception. Its message includes the needed and available bits
                    // when a total was computed.
                    if (setModuleSize >= maxModuleLevel)
                    {
                        string message = ResourceStrings.GetString(2108207915);

                        if (encodedSegmentsLength != -1)
                        {
                            message = ResourceStrings.GetString(2108207874) + encodedSegmentsLength.ToString() + ResourceStrings.GetString(2108207368) + voidLength.ToString() + ResourceStrings.GetString(2108207987);
                        }

                        throw new Exception(message);
                    }
                }
            }

            // Reached only if every version was tried without a fit and none of them was 32 or
            // above.
            throw new Exception();
        }

        //find the cheapest encoding mode for each rune
        private ErrorCorrectionLevel[] FindOptimalModes(int[] runes, int moduleLevel)
        {
            // Finds the cheapest mode sequence by dynamic programming over the characters. Costs
            // are kept in sixths of a bit so fractional costs stay integral: byte 48 (8 bits),
            // alphanumeric 33 (5.5), numeric 20 (about 3.33) and Kanji 78 (13). Entry [r, m] of
            // AlphaSegmentArray records the mode used for character r on the cheapest path ending
            // in state m, and the path is traced back from the cheapest final state.
            int runesLength;

            var AlphaSegmentOption = new ErrorCorrectionLevel[] { ErrorCorrectionLevel.Level8, ErrorCorrectionLevel.Level7, ErrorCorrectionLevel.Level6, ErrorCorrectionLevel.Level9, ErrorCorrectionLevel.Level10, ErrorCorrectionLevel.Level11 };

            int[] headerAndDataBits;

            //number of options: BYTE, ALPHANUMERIC, NUMERIC, KANJI, ECI, FNC1
            int numOfAlphaSegmentModes = AlphaSegmentOption.Length;

            // flagsAndPayloads keeps the fixed header costs used by the switch step, while
            // headerAndDataBits is the running cost row.
            var flagsAndPayloads = new int[numOfAlphaSegmentModes];

            for (int lt = 0; lt < numOfAlphaSegmentModes; lt++)
            {
                // The header cost of opening a segment in each option is 3 indicator bits plus
                // GetCodewordCount's value for this version, times 6. These costs also seed the
                // state before the first character.
                flagsAndPayloads[lt] = (3 + AlphaSegmentOption[lt].GetCodewordCount(moduleLevel)) * 6;
            }

            var AlphaSegmentArray = new ErrorCorrectionLevel[runes.Length, numOfAlphaSegmentModes];

            //copy flagsAndPayloads to headerAndDataBits array
            headerAndDataBits = (int[])flagsAndPayloads.Clone();

            for (runesLength = 0; runesLength < runes.Length; ++runesLength)
            {
                int rune = runes[runesLength];
                // dynamArray holds the new cost row. A mode that cannot take this character keeps
                // 0 and a null entry until the switch step fills it.
                int[] dynamArray = new int[numOfAlphaSegmentModes];

                // FNC1 and structured-append markers cannot go in a byte segment, nor can a Kanji
                // value, which does not fit in 8 bits; everything else can.
                if (rune != Fnc1Char)
                {
                    if (rune != StructuredAppendChar && !this.IsKanji(rune))
                    {
                        dynamArray[0] = headerAndDataBits[0] + 48;
                        AlphaSegmentArray[runesLength, 0] = AlphaSegmentOption[0];
                    }
                }

                // FNC1 can ride in an alphanumeric segment except as the first character; there it
                // takes the FNC1 option instead, at its header cost alone.
                if (this.IsAlphanumeric(rune) || (rune == Fnc1Char && runesLength > 0))
                {
                    dynamArray[1] = headerAndDataBits[1] + 33;
                    AlphaSegmentArray[runesLength, 1] = AlphaSegmentOption[1];
                }

                if (this.IsNumeric(rune))
                {
                    dynamArray[2] = headerAndDataBits[2] + 20;
                    AlphaSegmentArray[runesLength, 2] = AlphaSegmentOption[2];
                }

                if (this.IsKanji(rune))
                {
                    dynamArray[3] = headerAndDataBits[3] + 78;
                    AlphaSegmentArray[runesLength, 3] = AlphaSegmentOption[3];
                }

                if (rune == StructuredAppendChar)
                {
                    // An ECI marker costs its header plus 8, 16 or 24 bits, as given by GetEciBits
                    // for its number.
                    dynamArray[4] = headerAndDataBits[4] + (this.GetEciBits(this.eciPositions[runesLength]) * 6);
                    AlphaSegmentArray[runesLength, 4] = AlphaSegmentOption[4];
                }

                if (rune == Fnc1Char && runesLength == 0)
                { //1st char only
                    dynamArray[5] = headerAndDataBits[5];
                    AlphaSegmentArray[runesLength, 5] = AlphaSegmentOption[5];
                }

                // In the switch step, ending in mode pt and then opening ctaw costs pt's cost
                // rounded up to a whole bit, plus ctaw's header. For example, 40 sixths round up
                // to 42, and a header of 78 brings it to 120. The switch is taken when pt is
                // reachable and ctaw is either unreachable or dearer.
                for (int ctaw = 0; ctaw < numOfAlphaSegmentModes; ctaw++)
                {
                    for (int pt = 0; pt < numOfAlphaSegmentModes; pt++)
                    {
                        int value_1 = dynamArray[pt];
                        int value_2 = ((value_1 + 5) / 6) * 6 + flagsAndPayloads[ctaw];

                        if (AlphaSegmentArray[runesLength, pt] != null)
                        {
                            if (AlphaSegmentArray[runesLength, ctaw] == null || value_2 < dynamArray[ctaw])
                            {
                                dynamArray[ctaw] = value_2;
                                AlphaSegmentArray[runesLength, ctaw] = AlphaSegmentOption[pt];
                            }
                        }
                    }
                }

                // The new row becomes the previous row for the next character.
                headerAndDataBits = dynamArray;
            }

            //calc
            ErrorCorrectionLevel best_alphaSegment = null;
            int best_alphaSegmentLevel = 0;

            // The cheapest final state wins. On a tie, the earlier option in the order byte,
            // alphanumeric, numeric, Kanji, ECI, FNC1 is kept.
            for (var i = 0; i < numOfAlphaSegmentModes; i++)
            {
                if ((best_alphaSegment == null) || (headerAndDataBits[i] < best_alphaSegmentLevel))
                {
                    best_alphaSegmentLevel = headerAndDataBits[i];
                    best_alphaSegment = AlphaSegmentOption[i];
                }
            }

            var segments = new ErrorCorrectionLevel[runes.Length];

            // Traces back from the last character: the mode recorded for character jt in the
            // current state becomes its assigned mode and also the state to read for character
            // jt-1.
            for (var jt = segments.Length - 1; jt >= 0; jt--)
            {
                for (var m = 0; m < numOfAlphaSegmentModes; m++)
                {
                    if (object.ReferenceEquals(AlphaSegmentOption[m], best_alphaSegment))
                    {
                        best_alphaSegment = AlphaSegmentArray[jt, m];
                        segments[jt] = best_alphaSegment;
                        break;
                    }
                }
            }

            return segments;
        }

        private List<DataSegment> CreateSegments(int[] runes, ErrorCorrectionLevel[] resultEncoded)
        {
            // Groups runs of the same mode into segments; for example, modes numeric, numeric,
            // alphanumeric become a numeric segment of 2 and an alphanumeric segment of 1. Empty
            // input throws, because the first mode is read from index 0.
            if (runes.Length == 0)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2108207946));

            var ktw = new List<DataSegment>();

            //find the mode of the first segment
            var last = resultEncoded[0];
            var start = 0;
            var c = start + 1;

            while (true)
            {
                //if this is the last char or the mode changes
                if (c >= runes.Length || !object.ReferenceEquals(resultEncoded[c], last))
                {
                    //build the segment for the finished run
                    if (object.ReferenceEquals(last, ErrorCorrectionLevel.Level8))
                    {
                        ktw.Add(DataSegment.CreateByteSegment(c - start, true));
                    }
                    else if (object.ReferenceEquals(last, ErrorCorrectionLevel.Level6))
                    {
                        ktw.Add(DataSegment.CreateNumericSegment(c - start, true));
                    }
                    else if (object.ReferenceEquals(last, ErrorCorrectionLevel.Level7))
                    {
                        ktw.Add(DataSegment.CreateAlphanumericSegment(c - start, true));
                    }
                    else if (object.ReferenceEquals(last, ErrorCorrectionLevel.Level9))
                    {
                        ktw.Add(DataSegment.CreateKanjiSegment(c - start, true));
                    }
                    else if (object.ReferenceEquals(last, ErrorCorrectionLevel.Level10))
                    {
                        // An ECI run takes its number from eciPositions at the run's first index.
                        ktw.Add(DataSegment.CreateEciSegment(this.eciPositions[start], true));
                    }
                    else if (object.ReferenceEquals(last, ErrorCorrectionLevel.Level11))
                    {
                        ktw.Add(DataSegment.CreateFnc1Segment(true));
                    }

                    // The loop ends only after the run that closes at the end of the input has
                    // been added.
                    if (c >= runes.Length)
                    {
                        return ktw;
                    }

                    // The next run starts at the first character whose mode differs from the
                    // previous one.
                    last = resultEncoded[c];
                    start = c;
                }

                c += 1;
            }
        }
    }
}
