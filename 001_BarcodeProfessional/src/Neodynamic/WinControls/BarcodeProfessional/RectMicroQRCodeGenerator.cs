/*
 * Builds a rectangular Micro QR symbol from the control's content and turns it into rectangles for
 * drawing. ResetShapes checks the content and calls DrawModules. DrawModules first runs
 * CalcBarcodeSize, which parses the text, chooses a version and a bit layout, packs the bits into
 * codewords, adds Reed-Solomon blocks and fills the module grid. The layout comes either from the
 * segment optimizer (OptimizeSegments, ComputeModes and BuildSegments) in Auto mode or from the
 * greedy FindBestRMQRVersion otherwise, and both return the same pair of parallel lists. The grid
 * lives in the inherited ModuleBits, with its width in Version and its height in MaskPattern.
 * Shared state such as FirstEciIndex, ParsedValues and SegmentValues changes along the way, so
 * these steps must run in this order.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Neodynamic.WinControls.BarcodeProfessional
{
	/// <summary>
	/// MicroQRCode barcode
	/// </summary>
	internal class RectMicroQRCodeGenerator : QrCodeEncoderBase
	{
        /// <summary>
        /// Running vertical position for DrawModules. It is reset to 0 and grows by one ModuleSize
        /// per drawn row, so afterwards it holds the drawn symbol height.
        /// </summary>
        private double m_yPos;

        /// <summary>
        /// Symbol height in modules, indexed by version number minus one. CalcBarcodeSize copies
        /// the value into MaskPattern.
        /// </summary>
        private int[] m_symbolHeights;
        /// <summary>
        /// Symbol width in modules, indexed by version number minus one. CalcBarcodeSize copies the
        /// value into Version. Its first five entries are also searched to find the row of
        /// m_alignmentPositions for a given width.
        /// </summary>
        private int[] m_symbolWidths;

        /// <summary>
        /// Total codewords (data plus error correction) per version, indexed by version minus one.
        /// It sizes CodewordBuffer and the number of bits placed in the grid.
        /// </summary>
        private static readonly int[] TotalCodewords;
        /// <summary>
        /// Data capacity in bits, indexed as [ecIndex, version]. ecIndex is 1 for level H and 0
        /// otherwise. The second index is the version number itself, not version minus one as in
        /// most other tables here.
        /// </summary>
        private static readonly int[,] DataCapacityBits;
        /// <summary>
        /// Block layout per version and level at index (version - 1) * 2 + ecIndex. Each entry
        /// holds one or two triples of block count, data codewords per block and error correction
        /// codewords per block.
        /// </summary>
        private static readonly int[][] BlockStructure;

        /// <summary>
        /// Format information words for the top-left area. Index is version minus one, plus 32 for
        /// level H, so it must hold 64 entries. Bits 0 to 14 fill a 5x3 block and bits 15 to 17
        /// fill column 11.
        /// </summary>
        private int[] m_formatInfoLeft;
        /// <summary>
        /// Format information words for the bottom-right area, indexed like m_formatInfoLeft and
        /// laid out the same way near the lower right corner.
        /// </summary>
        private int[] m_formatInfoRight;
        /// <summary>
        /// Numeric character count field width per version, indexed by version minus one. It
        /// replaces the -2 markers and corrects the bit estimate in FindBestRMQRVersion.
        /// </summary>
        private int[] m_numericCountBits;
        private int[] m_alphanumericCountBits;
        private int[] m_byteCountBits;
        private int[] m_kanjiCountBits;
        /// <summary>
        /// Alignment column positions, four per width entry, at index widthIndex * 4 + k. A 0 entry
        /// means no column and is skipped.
        /// </summary>
        private int[] m_alignmentPositions;

        /// <summary>
        /// Requested or chosen version. CalcBarcodeSize reads it as the fixed request and then
        /// overwrites it with the version it settles on, so a later call starts from that value
        /// unless SetVersion changes it.
        /// </summary>
        private RectMicroQRCodeVersion m_version;

        /// <summary>
        /// Error correction codewords per block, indexed as [ecIndex, version]. GetDataCodewords
        /// uses it with m_blockCounts.
        /// </summary>
        private readonly byte[,] m_ecCodewordsPerBlock;
        private readonly byte[,] m_blockCounts;

        /// <summary>
        /// Total bits per version, indexed by version minus one. GetDataCodewords derives codeword
        /// counts from it, and OptimizeSegments uses it as the key for ordering versions from
        /// smallest to largest.
        /// </summary>
        private int[] m_totalBits;

        /// <summary>
        /// Se obtiene la versión interna del MicroQR
        /// </summary>
        public RectMicroQRCodeVersion GetVersion()
        {
            // Returns the stored field. After a render this is the version actually used, not only
            // the one that was requested.
            return m_version;
        }

        public void SetVersion(RectMicroQRCodeVersion value)
        {
            // A value here is read by CalcBarcodeSize as a fixed version. If the data then needs
            // more capacity than it offers, rendering throws DATA_OVERFLOW.
            m_version = value;
        }

        internal override void ResetShapes()
        {
            // Empty content is rejected before the base reset, so no shape state is cleared for
            // input that cannot be encoded.
            if (GetContent() == null || GetContent().Length == 0)
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

            base.ResetShapes();
            // DrawModules recomputes the whole symbol each time, so any change to the content or
            // settings takes effect on the next reset.
            DrawModules();
        }


        protected virtual void DrawModules()
        {
            // The grid and its dimensions are built here; the loops below rely on ModuleBits,
            // Version (width) and MaskPattern (height) set by this call.
            CalcBarcodeSize();

            m_yPos = 0;

            double xPos = 0;

            double yPos = m_yPos;

            int mData;
            // With a zero quiet zone, each dark module becomes one square of ModuleSize, with
            // nothing added to join neighbouring modules.
            if (this.GetQuietZone() == 0)
            {
                for (int y = 0; y < this.MaskPattern; y++)
                {
                    for (int x = 0; x < this.Version; x++)
                    {
                        // ModuleBits is row-major: cell (x, y) is at y * width + x, with width
                        // held in Version.
                        mData = this.ModuleBits[y * this.Version + x];

                        if (this.IsKnownModeIndicator(mData))
                        {
                            this.AddRectangle(xPos + ModuleSize * x, yPos + ModuleSize * y, ModuleSize);
                        }
                    }
                    m_yPos += ModuleSize;
                }
            }
            else
            {
                // Rows are shifted down by the quiet zone value here, and the rectangles below
                // subtract it again when they grow upward.
                yPos += this.GetQuietZone();
                int yU = 0;
                int yUU = 0;
                int yD = 0;
                for (int y = 0; y < this.MaskPattern; y++)
                {
                    for (int x = 0; x < this.Version; x++)
                    {

                        mData = this.ModuleBits[y * this.Version + x];

                        if (this.IsKnownModeIndicator(mData))
                        {
                            // yU is the cell above. Row 0 has no cell above, so it counts as 0.
                            if (y > 0)
                                yU = this.ModuleBits[(y - 1) * this.Version + x];
                            else
                                yU = 0;

                            // yD is the cell to the right, not below. The last column has none, so
                            // it counts as 0.
                            if (x < this.Version - 1)
                                yD = this.ModuleBits[y * this.Version + x + 1];
                            else
                                yD = 0;

                            // yUU is the diagonal cell up and to the right. It exists only when
                            // both the row above and the column to the right exist.
                            if (y > 0 && x < this.Version - 1)
                                yUU = this.ModuleBits[(y - 1) * this.Version + x + 1];
                            else
                                yUU = 0;

                            // With no dark cell above or to the right, the rectangle grows by the
                            // quiet zone value both upward and rightward. With a value of 2 and
                            // ModuleSize 10, it is 12 by 12 and starts 2 units higher.
                            if (!this.IsKnownModeIndicator(yU) && !this.IsKnownModeIndicator(yD))
                            {
                               this.Shapes.GetBars().Add(new BarRectangle2(xPos + ModuleSize * x, yPos + ModuleSize * y - this.GetQuietZone(), ModuleSize + this.GetQuietZone(), ModuleSize + this.GetQuietZone()));
                            }
                            else if (!this.IsKnownModeIndicator(yU) && this.IsKnownModeIndicator(yD))
                            {
                                this.Shapes.GetBars().Add(new BarRectangle2(xPos + ModuleSize * x, yPos + ModuleSize * y - this.GetQuietZone(), ModuleSize, ModuleSize + this.GetQuietZone()));
                            }
                            else if (this.IsKnownModeIndicator(yU) && !this.IsKnownModeIndicator(yD))
                            {
                                this.Shapes.GetBars().Add(new BarRectangle2(xPos + ModuleSize * x, yPos + ModuleSize * y, ModuleSize + this.GetQuietZone(), ModuleSize));
                            }
                            else if (!this.IsKnownModeIndicator(yUU))
                            {
                                //diagonal
                                //x - y
                                this.Shapes.GetBars().Add(new BarRectangle2(xPos + ModuleSize * x, yPos + ModuleSize * y, ModuleSize + this.GetQuietZone(), ModuleSize));
                                //y
                                this.Shapes.GetBars().Add(new BarRectangle2(xPos + ModuleSize * x + ModuleSize + this.GetQuietZone(), yPos + ModuleSize * y - this.GetQuietZone(), Math.Abs(this.GetQuietZone()), ModuleSize + this.GetQuietZone()));
                            }
                            else
                                this.Shapes.GetBars().Add(new BarRectangle2(xPos + ModuleSize * x, yPos + ModuleSize * y, ModuleSize, ModuleSize));
                        }

                    }

                    m_yPos += ModuleSize;
                }
            }

		}

        /// <summary>
        /// Greedy layout used when a fixed encoding mode is set. It returns bit widths in enclist
        /// and values in lenlist as parallel lists. A negative width marks a character count field
        /// for mode -width, and its value is that block's character count. It also returns the
        /// chosen version and its capacity in bits.
        /// </summary>
        private RectMicroQRCodeVersion FindBestRMQRVersion(out List<int> enclist, out List<int> lenlist, out int capacity)
        {
            int index;
            List<int> enc = new List<int>();
            List<int> lenretval = new List<int>();
            int dataLen = 0;
            int encIndicatorIndex = 0;
            index = 0;

            // A leading ECI marker becomes width 3 with value 7, then a designator whose width
            // depends on the ECI number. Up to 127 it uses a 1-bit 0 plus 7 bits, up to 16383 a
            // 2-bit 2 plus 14 bits, and above that a 3-bit 6 plus 21 bits. An ECI of 200, for
            // example, takes 2 + 14 = 16 bits.
            if (this.ParsedValues[index] == -1002) //ECI
            {
                enc.Add(3);
                lenretval.Add(7);
                if (this.EciByIndex[index] <= 127)
                {
                    enc.Add(1);
                    lenretval.Add(0);
                    enc.Add(7);
                    lenretval.Add(this.EciByIndex[index]);
                }
                else if (this.EciByIndex[index] > 127 && this.EciByIndex[index] <= 16383)
                {
                    enc.Add(2);
                    lenretval.Add(2);
                    enc.Add(14);
                    lenretval.Add(this.EciByIndex[index]);
                }
                else
                {
                    enc.Add(3);
                    lenretval.Add(6);
                    enc.Add(21);
                    lenretval.Add(this.EciByIndex[index]);
                }
                index++;
            }

            //FNC1 Prefix
            if (this.ParsedValues[index] == -1001) //FNC1
            {
                enc.Add(3);
                lenretval.Add(5);
                index++;
            }

            // In Auto mode SelectMode picks the first mode from the first character. A fixed mode
            // is kept only while the first character fits it; otherwise SelectMode chooses, and
            // EncodingMode is overwritten to match that choice.
            if (this.EncodingMode == QRCodeEncoding.Auto)
                this.FirstEciIndex = this.SelectMode(index);
            else
            {
                //must check if input data varies from Selected encoding
                bool isGroupChanged = false;
                if (this.EncodingMode == QRCodeEncoding.Numeric)
                {
                    if (!this.IsDigitCode(this.ParsedValues[index]))
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                        isGroupChanged = true;
                    }

                }
                else if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!this.IsAlphanumeric(this.ParsedValues[index]))
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                        isGroupChanged = true;
                    }

                }
                else if (this.EncodingMode == QRCodeEncoding.Byte)
                {
                    if (this.IsShiftJisDouble(this.ParsedValues[index]))
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                        isGroupChanged = true;
                    }

                }
                else if (this.EncodingMode == QRCodeEncoding.Kanji)
                {
                    if (!this.IsShiftJisDouble(this.ParsedValues[index]))
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                        isGroupChanged = true;
                    }

                }

                if (isGroupChanged)
                {
                    if (this.FirstEciIndex == 1)
                        this.EncodingMode = QRCodeEncoding.AlphaNumeric;
                    else if (this.FirstEciIndex == 3)
                        this.EncodingMode = QRCodeEncoding.Byte;
                    else if (this.FirstEciIndex == 4)
                        this.EncodingMode = QRCodeEncoding.Kanji;
                    else if (this.FirstEciIndex == 2)
                        this.EncodingMode = QRCodeEncoding.Numeric;
                }
            }

            // FirstEciIndex holds the current mode as 1 alphanumeric, 2 numeric, 3 byte or 4
            // kanji. Its 3-bit mode indicator value is 2, 1, 3 or 4 in that order.
            if (this.EncodingMode == QRCodeEncoding.AlphaNumeric || this.FirstEciIndex == 1)
            {
                this.FirstEciIndex = 1;
                enc.Add(3);
                lenretval.Add(2);
            }
            else if (this.EncodingMode == QRCodeEncoding.Byte || this.FirstEciIndex == 3)
            {
                this.FirstEciIndex = 3;
                enc.Add(3);
                lenretval.Add(3);
            }
            else if (this.EncodingMode == QRCodeEncoding.Kanji || this.FirstEciIndex == 4)
            {
                this.FirstEciIndex = 4;
                enc.Add(3);
                lenretval.Add(4);
            }
            else if (this.EncodingMode == QRCodeEncoding.Numeric || this.FirstEciIndex == 2)
            {
                this.FirstEciIndex = 2;
                enc.Add(3);
                lenretval.Add(1);
            }

            //numeric indicator = -2
            //alphanum indicator = -1
            //byte indicator = -3
            //kanji indicator = -4
            enc.Add(-this.FirstEciIndex);
            // -1 is a placeholder value, filled with the block's character count when the block
            // closes.
            lenretval.Add(-1);

            // encIndicatorIndex points at the open block's count slot, so later closes can patch
            // both lists in place.
            encIndicatorIndex = lenretval.Count - 1;

            while (index < this.ParsedValues.Length)
            {

                // An ECI marker in the middle of the data closes the open block, writes its count,
                // emits the ECI header and designator, and opens a new block in the mode
                // SelectMode picks for the next character.
                if (this.ParsedValues[index] == -1002) //ECI
                {
                    //set length of previous block
                    enc[encIndicatorIndex] = -this.FirstEciIndex;
                    lenretval[encIndicatorIndex] = dataLen;

                    dataLen = 0;
                    //add ECI block
                    enc.Add(3);
                    lenretval.Add(7);
                    if (this.EciByIndex[index] <= 127)
                    {
                        enc.Add(1);
                        lenretval.Add(0);
                        enc.Add(7);
                        lenretval.Add(this.EciByIndex[index]);
                    }
                    else if (this.EciByIndex[index] > 127 && this.EciByIndex[index] <= 16383)
                    {
                        enc.Add(2);
                        lenretval.Add(2);
                        enc.Add(14);
                        lenretval.Add(this.EciByIndex[index]);
                    }
                    else
                    {
                        enc.Add(3);
                        lenretval.Add(6);
                        enc.Add(21);
                        lenretval.Add(this.EciByIndex[index]);
                    }
                    index++;

                    //now change the encoding mode
                    this.FirstEciIndex = this.SelectMode(index);

                    if (this.FirstEciIndex == 1)
                    {
                        enc.Add(3);
                        lenretval.Add(2);
                    }
                    else if (this.FirstEciIndex == 3)
                    {
                        enc.Add(3);
                        lenretval.Add(3);
                    }
                    else if (this.FirstEciIndex == 4)
                    {
                        enc.Add(3);
                        lenretval.Add(4);
                    }
                    else if (this.FirstEciIndex == 2)
                    {
                        enc.Add(3);
                        lenretval.Add(1);
                    }

                    enc.Add(-this.FirstEciIndex);
                    lenretval.Add(-1);

                    encIndicatorIndex = lenretval.Count - 1;
                }

                // The mode branches below are separate ifs, not an else-if chain. After a switch,
                // the branch for the new mode runs for the same index within the same pass of the
                // loop.
                if (this.FirstEciIndex == 2)
                {
                    //numeric encoding
                    if (this.IsDigitCode(this.ParsedValues[index]))
                    {
                        //still numeric
                        //add 3 digits or 2 digits or one digit
                        if (index + 1 < this.ParsedValues.Length && this.IsDigitCode(this.ParsedValues[index + 1]))
                        {
                            if (index + 2 < this.ParsedValues.Length && this.IsDigitCode(this.ParsedValues[index + 2]))
                            {
                                enc.Add(10);
                                // Subtracting 48 turns a digit character code into its value, so
                                // the codes for 1, 2 and 3 give 123.
                                lenretval.Add((this.ParsedValues[index] - 48) * 100 + (this.ParsedValues[index + 1] - 48) * 10 + (this.ParsedValues[index + 2] - 48));
                                dataLen += 3;
                                index += 3;
                            }
                            else
                            {
                                enc.Add(7);
                                lenretval.Add((this.ParsedValues[index] - 48) * 10 + (this.ParsedValues[index + 1] - 48));
                                dataLen += 2;
                                index += 2;
                            }
                        }
                        else
                        {
                            enc.Add(4);
                            lenretval.Add(this.ParsedValues[index] - 48);
                            dataLen += 1;
                            index += 1;
                        }
                    }
                    else
                    {
                        //change encoding to alpha-num (or other)
                        //set length of previous block
                        enc[encIndicatorIndex] = -2;
                        lenretval[encIndicatorIndex] = dataLen;

                        dataLen = 0;

                        //now change the encoding mode
                        this.FirstEciIndex = this.SelectMode(index);

                        if (this.FirstEciIndex == 1)
                        {
                            enc.Add(3);
                            lenretval.Add(2);
                        }
                        else if (this.FirstEciIndex == 3)
                        {
                            enc.Add(3);
                            lenretval.Add(3);
                        }
                        else if (this.FirstEciIndex == 4)
                        {
                            enc.Add(3);
                            lenretval.Add(4);
                        }
                        else if (this.FirstEciIndex == 2)
                        {
                            enc.Add(3);
                            lenretval.Add(1);
                        }

                        enc.Add(-this.FirstEciIndex);
                        lenretval.Add(-1);

                        encIndicatorIndex = lenretval.Count - 1;
                    }
                }

                if (this.FirstEciIndex == 1)
                {
                    //AlphaNumeric
                    if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
                    {
                        if (!this.IsAlphanumeric(this.ParsedValues[index]))
                        {
                            //change encoding
                            this.FirstEciIndex = this.SelectMode(index);
                        }

                    }
                    else
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                    }

                    if (this.FirstEciIndex == 1)
                    {
                        //still AlphaNumeric
                        //add 2 alpha-num or 1 alphanum

                        if (index + 1 < this.ParsedValues.Length && this.IsAlphanumeric(this.ParsedValues[index + 1]))
                        {
                            enc.Add(11);
                            lenretval.Add(this.AlphanumericValue(this.ParsedValues[index]) * 45 + this.AlphanumericValue(this.ParsedValues[index + 1]));
                            dataLen += 2;
                            index += 2;
                        }
                        else
                        {
                            enc.Add(6);
                            lenretval.Add(this.AlphanumericValue(this.ParsedValues[index]));
                            dataLen += 1;
                            index += 1;
                        }
                    }
                    else
                    {
                        //change encoding
                        //set length of previous block
                        enc[encIndicatorIndex] = -1;
                        lenretval[encIndicatorIndex] = dataLen;

                        dataLen = 0;

                        //now change the encoding mode
                        this.FirstEciIndex = this.SelectMode(index);

                        if (this.FirstEciIndex == 1)
                        {
                            enc.Add(3);
                            lenretval.Add(2);
                        }
                        else if (this.FirstEciIndex == 3)
                        {
                            enc.Add(3);
                            lenretval.Add(3);
                        }
                        else if (this.FirstEciIndex == 4)
                        {
                            enc.Add(3);
                            lenretval.Add(4);
                        }
                        else if (this.FirstEciIndex == 2)
                        {
                            enc.Add(3);
                            lenretval.Add(1);
                        }

                        enc.Add(-this.FirstEciIndex);
                        lenretval.Add(-1);

                        encIndicatorIndex = lenretval.Count - 1;
                    }
                }

                if (this.FirstEciIndex == 3)
                {
                    //Byte
                    if (this.EncodingMode == QRCodeEncoding.Byte)
                    {
                        if (this.IsShiftJisDouble(this.ParsedValues[index]))
                        {
                            //change encoding
                            this.FirstEciIndex = this.SelectMode(index);
                        }

                    }
                    else
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                    }

                    if (this.FirstEciIndex == 3)
                    {
                        //still Byte
                        //add 1 byte char
                        enc.Add(8);
                        // Byte values go out as 8 bits each, and an embedded FNC1 marker is
                        // written as value 29.
                        lenretval.Add((this.ParsedValues[index] == -1001) ? 29 : this.ParsedValues[index]); //put 29 (FNC1) instead of -1001 (FNC1)
                        dataLen += 1;
                        index += 1;
                    }
                    else
                    {
                        //change encoding
                        //set length of previous block
                        enc[encIndicatorIndex] = -3;
                        lenretval[encIndicatorIndex] = dataLen;

                        dataLen = 0;

                        //now change the encoding mode
                        this.FirstEciIndex = this.SelectMode(index);

                        if (this.FirstEciIndex == 1)
                        {
                            enc.Add(3);
                            lenretval.Add(2);
                        }
                        else if (this.FirstEciIndex == 3)
                        {
                            enc.Add(3);
                            lenretval.Add(3);
                        }
                        else if (this.FirstEciIndex == 4)
                        {
                            enc.Add(3);
                            lenretval.Add(4);
                        }
                        else if (this.FirstEciIndex == 2)
                        {
                            enc.Add(3);
                            lenretval.Add(1);
                        }

                        enc.Add(-this.FirstEciIndex);
                        lenretval.Add(-1);

                        encIndicatorIndex = lenretval.Count - 1;
                    }
                }

                if (this.FirstEciIndex == 4)
                {
                    //Kanji
                    if (this.EncodingMode == QRCodeEncoding.Kanji)
                    {
                        if (!this.IsShiftJisDouble(this.ParsedValues[index]))
                        {
                            //change encoding
                            this.FirstEciIndex = this.SelectMode(index);
                        }

                    }
                    else
                    {
                        this.FirstEciIndex = this.SelectMode(index);
                    }

                    if (this.FirstEciIndex == 4)
                    {
                        int code = this.ParsedValues[index];
                        //still Kanji/Shift JIS
                        if (code >= 0x8140 && code <= 0x9ffc)
                        {
                            code -= 0x8140;
                        }
                        else
                        {
                            code -= 0xc140;
                        }

                        int l = code & 0xFF; //least significant byte
                        int m = code >> 8; //most significant byte
                        enc.Add(13);
                        lenretval.Add(m * 0xc0 + l);
                        dataLen += 1;
                        index += 1;
                    }
                    else
                    {
                        //change encoding
                        //set length of previous block
                        enc[encIndicatorIndex] = -4;
                        lenretval[encIndicatorIndex] = dataLen;

                        dataLen = 0;

                        //now change the encoding mode
                        this.FirstEciIndex = this.SelectMode(index);

                        if (this.FirstEciIndex == 1)
                        {
                            enc.Add(3);
                            lenretval.Add(2);
                        }
                        else if (this.FirstEciIndex == 3)
                        {
                            enc.Add(3);
                            lenretval.Add(3);
                        }
                        else if (this.FirstEciIndex == 4)
                        {
                            enc.Add(3);
                            lenretval.Add(4);
                        }
                        else if (this.FirstEciIndex == 2)
                        {
                            enc.Add(3);
                            lenretval.Add(1);
                        }

                        enc.Add(-this.FirstEciIndex);
                        lenretval.Add(-1);

                        encIndicatorIndex = lenretval.Count - 1;
                    }
                }

            }
            // The last open block never meets a mode change, so its count is written here after
            // the loop.
            lenretval[encIndicatorIndex] = dataLen;


            int totalBits = 0;
            int numericEncIndicatorCount = 0;
            int alphaEncIndicatorCount = 0;
            int byteEncIndicatorCount = 0;
            int kanjiEncIndicatorCount = 0;

            // The bit total is computed without knowing the version. Count markers are charged 4,
            // 3, 3 or 2 bits for numeric, alphanumeric, byte and kanji, and every other entry adds
            // its own width.
            for (int i = 0; i < enc.Count; i++)
            {
                if (enc[i] < 0) //encoding indicator: -2 = Numeric, -1 = Alpha Num, -3 = Byte, -4 = Kanji
                {
                    if (enc[i] == -2) //Numeric
                    {
                        totalBits += 4;
                        numericEncIndicatorCount++;
                    }
                    else if (enc[i] == -1) //AlphaNum
                    {
                        totalBits += 3;
                        alphaEncIndicatorCount++;
                    }
                    else if (enc[i] == -3) //Byte
                    {
                        totalBits += 3;
                        byteEncIndicatorCount++;
                    }
                    else if (enc[i] == -4) //Kanji
                    {
                        totalBits += 2;
                        kanjiEncIndicatorCount++;
                    }
                }
                else
                    totalBits += enc[i];
            }

            RectMicroQRCodeVersion foundVersion = RectMicroQRCodeVersion.Auto;

            // ecIndex is 1 only for level H. Every other level shares column 0 of
            // DataCapacityBits.
            int ecIndex = ((this.ErrorCorrection == QRCodeErrorCorrectionLevel.H) ? 1 : 0);

            dataLen = 0;
            int tmp = 0;

            // Each version's real count field widths replace the base charges above; for example,
            // a 9-bit numeric count adds 9 - 4 = 5 bits per numeric block. The version with the
            // smallest capacity that still fits wins. Because the scan runs from 32 down and
            // replaces only on a strictly smaller capacity, equal capacities keep the higher
            // version number.
            for (index = 32; index >= 1; index--)
            {
                dataLen = numericEncIndicatorCount * (m_numericCountBits[index - 1] - 4) + alphaEncIndicatorCount * (m_alphanumericCountBits[index - 1] - 3) + byteEncIndicatorCount * (m_byteCountBits[index - 1] - 3) + kanjiEncIndicatorCount * (m_kanjiCountBits[index - 1] - 2);

                if (DataCapacityBits[ecIndex, index] >= (totalBits + dataLen))
                {
                    if (tmp == 0)
                    {
                        tmp = DataCapacityBits[ecIndex, index];
                        foundVersion = (RectMicroQRCodeVersion)index;
                    }
                    else if (DataCapacityBits[ecIndex, index] < tmp)
                    {
                        tmp = DataCapacityBits[ecIndex, index];
                        foundVersion = (RectMicroQRCodeVersion)index;
                    }
                }

            }

            enclist = enc;
            lenlist = lenretval;
            // When nothing fits, tmp stays 0 and foundVersion stays Auto, which CalcBarcodeSize
            // turns into DATA_OVERFLOW.
            capacity = tmp;
            return foundVersion;
        }

        /// <summary>
        /// Auto-mode layout: OptimizeSegments picks the version and the segment modes, and this
        /// method turns each segment into the same width and value lists FindBestRMQRVersion
        /// produces. Capacity is read from DataCapacityBits for the chosen version and level.
        /// </summary>
        private RectMicroQRCodeVersion FindOptimalVersion(out List<int> enclist, out List<int> lenlist, out int capacity)
        {
            int foundIndex = -1;
            List<QrSegment> segments = OptimizeSegments(this.ParsedValues, (int)this.ErrorCorrection, out foundIndex);
            // A foundIndex of -1 means no version was chosen. Empty lists and Auto are returned,
            // and the caller treats that as overflow.
            if (foundIndex == -1)
            {
                enclist = new List<int>();
                lenlist = new List<int>();
                capacity = 0;
                return RectMicroQRCodeVersion.Auto;
            }

            RectMicroQRCodeVersion foundVersion = (RectMicroQRCodeVersion)foundIndex;
            List<int> enc = new List<int>();
            List<int> lenretval = new List<int>();
            int dataLen = 0;
            int encIndicatorIndex = 0;
            // index walks ParsedValues in step with the segments, so each segment's count must
            // match the characters it covers.
            int index = 0;
            this.FirstEciIndex = 0;

            foreach (QrSegment segment in segments)
            {
                // TableK segments are ECI markers. They emit the same 3-bit indicator and 8, 16 or
                // 24-bit designator as the greedy path, then step past one parsed value.
                if (segment.GetMode() == CodeTable.TableK) //ECI
                {
                    if (this.FirstEciIndex > 0 && dataLen > 0)
                    {
                        enc[encIndicatorIndex] = -this.FirstEciIndex;
                        lenretval[encIndicatorIndex] = dataLen;
                        dataLen = 0;
                    }

                    enc.Add(3);
                    lenretval.Add(7);
                    if (this.EciByIndex[index] <= 127)
                    {
                        enc.Add(1);
                        lenretval.Add(0);
                        enc.Add(7);
                        lenretval.Add(this.EciByIndex[index]);
                    }
                    else if (this.EciByIndex[index] > 127 && this.EciByIndex[index] <= 16383)
                    {
                        enc.Add(2);
                        lenretval.Add(2);
                        enc.Add(14);
                        lenretval.Add(this.EciByIndex[index]);
                    }
                    else
                    {
                        enc.Add(3);
                        lenretval.Add(6);
                        enc.Add(21);
                        lenretval.Add(this.EciByIndex[index]);
                    }
                    index++;
                }
                else if (segment.GetMode() == CodeTable.TableL) //FNC1
                {
                    enc.Add(3);
                    lenretval.Add(5);
                    index++;
                }
                else
                {
                    // TableH, TableG, TableI and TableJ map to alphanumeric, numeric, byte and
                    // kanji, with mode indicators 2, 1, 3 and 4.
                    if (segment.GetMode() == CodeTable.TableH)
                    {
                        this.FirstEciIndex = 1;
                        enc.Add(3);
                        lenretval.Add(2);
                    }
                    else if (segment.GetMode() == CodeTable.TableG)
                    {
                        this.FirstEciIndex = 2;
                        enc.Add(3);
                        lenretval.Add(1);
                    }
                    else if (segment.GetMode() == CodeTable.TableI)
                    {
                        this.FirstEciIndex = 3;
                        enc.Add(3);
                        lenretval.Add(3);
                    }
                    else if (segment.GetMode() == CodeTable.TableJ)
                    {
                        this.FirstEciIndex = 4;
                        enc.Add(3);
                        lenretval.Add(4);
                    }

                    enc.Add(-this.FirstEciIndex);
                    lenretval.Add(-1);
                    encIndicatorIndex = lenretval.Count - 1;

                    // i counts characters within the segment and is advanced by the extra
                    // characters each packed group consumes, so a 5-digit numeric segment yields
                    // one 10-bit group and one 7-bit group.
                    for (int count = segment.GetCount(), i = 0; i < count; i++)
                    {
                        if (this.FirstEciIndex == 2)
                        {
                            if (i + 1 < count)
                            {
                                if (i + 2 < count)
                                {
                                    enc.Add(10);
                                    lenretval.Add((this.ParsedValues[index] - 48) * 100 + (this.ParsedValues[index + 1] - 48) * 10 + (this.ParsedValues[index + 2] - 48));
                                    dataLen += 3;
                                    index += 3;
                                    i += 2;
                                }
                                else
                                {
                                    enc.Add(7);
                                    lenretval.Add((this.ParsedValues[index] - 48) * 10 + (this.ParsedValues[index + 1] - 48));
                                    dataLen += 2;
                                    index += 2;
                                    i += 1;
                                }
                            }
                            else
                            {
                                enc.Add(4);
                                lenretval.Add(this.ParsedValues[index] - 48);
                                dataLen += 1;
                                index += 1;
                            }
                        }
                        else if (this.FirstEciIndex == 1)
                        {
                            if (i + 1 < count)
                            {
                                enc.Add(11);
                                lenretval.Add(this.AlphanumericValue(this.ParsedValues[index]) * 45 + this.AlphanumericValue(this.ParsedValues[index + 1]));
                                dataLen += 2;
                                index += 2;
                                i += 1;
                            }
                            else
                            {
                                enc.Add(6);
                                lenretval.Add(this.AlphanumericValue(this.ParsedValues[index]));
                                dataLen += 1;
                                index += 1;
                            }
                        }
                        else if (this.FirstEciIndex == 3)
                        {
                            enc.Add(8);
                            lenretval.Add((this.ParsedValues[index] == -1001) ? 29 : this.ParsedValues[index]); //put 29 (FNC1) instead of -1001 (FNC1)
                            dataLen += 1;
                            index += 1;
                        }
                        else if (this.FirstEciIndex == 4)
                        {
                            int code = this.ParsedValues[index];
                            if (code >= 0x8140 && code <= 0x9ffc)
                            {
                                code -= 0x8140;
                            }
                            else
                            {
                                code -= 0xc140;
                            }

                            int l = code & 0xFF; //least significant byte
                            int m = code >> 8; //most significant byte
                            enc.Add(13);
                            lenretval.Add(m * 0xc0 + l);
                            dataLen += 1;
                            index += 1;
                        }
                    }

                    // Each segment is a whole block, so its count slot is filled as soon as its
                    // characters are written and dataLen restarts at 0.
                    enc[encIndicatorIndex] = -this.FirstEciIndex;
                    lenretval[encIndicatorIndex] = dataLen;
                    dataLen = 0;
                }
            }

            enclist = enc;
            lenlist = lenretval;

            int ecIndex = ((this.ErrorCorrection == QRCodeErrorCorrectionLevel.H) ? 1 : 0);
            capacity = DataCapacityBits[ecIndex, (int)foundVersion];
            return foundVersion;
        }

        /// <summary>
        /// Runs the full encode. It chooses a version, turns the layout lists into a bit string,
        /// splits it into codewords, pads them, adds Reed-Solomon blocks and interleaves them, then
        /// fills ModuleBits with fixed patterns, data bits, the mask and format information.
        /// </summary>
        private void CalcBarcodeSize()
        {
            // The requested version is stored in LastEciIndex before parsing and compared against
            // the chosen version below. A value of 0 lets the chosen version stand.
            this.LastEciIndex = (int)m_version;
            this.ParseEscapedText(GetContent());

            if (this.ParsedValues == null)
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

            List<int> bitLengths = new List<int>();
            List<int> values = new List<int>();
            int capacityBits = 0;
            int ecIndex = ((this.ErrorCorrection == QRCodeErrorCorrectionLevel.H) ? 1 : 0);

            if (this.EncodingMode == QRCodeEncoding.Auto)
            {
                RectMicroQRCodeVersion optimalVersion = RectMicroQRCodeVersion.Auto;
                // Any exception from the optimizer, including its own too-large message, is
                // reported as DATA_OVERFLOW.
                try
                {
                    optimalVersion = FindOptimalVersion(out bitLengths, out values, out capacityBits);
                }
                catch (Exception)
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }

                if (optimalVersion == RectMicroQRCodeVersion.Auto)
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

                if (this.LastEciIndex == 0)
                {
                    m_version = optimalVersion;
                }
                else
                {
                    // With a fixed version requested, the data fits only if that version's
                    // capacity is at least the optimal version's capacity; otherwise rendering
                    // throws.
                    if (DataCapacityBits[ecIndex, (int)optimalVersion] > DataCapacityBits[ecIndex, this.LastEciIndex])
                        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

                    m_version = (RectMicroQRCodeVersion)this.LastEciIndex;
                }
            }
            else
            {
                m_version = FindBestRMQRVersion(out bitLengths, out values, out capacityBits);
                if (m_version == RectMicroQRCodeVersion.Auto)
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                if (this.LastEciIndex > 0)
                {
                    // Same rule for the greedy path: the requested version is kept only when its
                    // capacity is not smaller than that of the version found.
                    if (DataCapacityBits[ecIndex, this.LastEciIndex] >= DataCapacityBits[ecIndex, (int)m_version])
                        m_version = (RectMicroQRCodeVersion)this.LastEciIndex;
                    else
                        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }

            // Capacity is re-read for the final version, since a requested version can be larger
            // than the one found.
            capacityBits = DataCapacityBits[ecIndex, (int)m_version];
            GetProperties().Add(ResourceStrings.GetString(-1988590670), m_version);

            int version = (int)m_version;

            //replace the mode markers by the character count bit lengths of the version
            for (int i = 0; i < bitLengths.Count; i++)
            {
                if (bitLengths[i] < 0)
                {
                    if (bitLengths[i] == -2)
                        bitLengths[i] = GetCharCountBits(version, 2);
                    else if (bitLengths[i] == -1)
                        bitLengths[i] = GetCharCountBits(version, 1);
                    else if (bitLengths[i] == -3)
                        bitLengths[i] = GetCharCountBits(version, 3);
                    else if (bitLengths[i] == -4)
                        bitLengths[i] = GetCharCountBits(version, 4);
                }
            }

            StringBuilder bitBuilder = new StringBuilder();
            for (int i = 0; i < bitLengths.Count; i++)
            {
                // Each value is written in its own width, so the list order is the bit order of
                // the data stream.
                bitBuilder.Append(this.ToPaddedBinary(values[i], bitLengths[i]));
            }

            //terminator
            if (capacityBits > bitBuilder.Length)
            {
                if (capacityBits - bitBuilder.Length >= 3)
                    bitBuilder.Append(ResourceStrings.GetString(-1988563164));
                else if (capacityBits - bitBuilder.Length < 3)
                    bitBuilder.Append(ResourceStrings.GetString(-1988559624).PadLeft(capacityBits - bitBuilder.Length, '0'));
            }

            // The stream is padded to a whole number of bytes. At 45 bits the remainder is 5, so
            // the padding is 3 bits wide.
            int remainder = bitBuilder.Length % 8;
            if (remainder > 0)
                bitBuilder.Append(ResourceStrings.GetString(-1988559624).PadLeft(8 - remainder, '0'));

            string bitString = bitBuilder.ToString();
            // Every 8 characters of the bit string become one codeword value in SegmentValues.
            for (int i = 0; i < bitString.Length; i += 8)
            {
                this.SegmentValues.Add(Convert.ToInt32(bitString.Substring(i, 8), 2));
            }

            int dataCodewords = capacityBits / 8;
            // Empty codewords are filled by alternating 236 and 17 until the data codeword count
            // is reached. Three missing codewords give 236, 17, 236.
            if (this.SegmentValues.Count < dataCodewords)
            {
                byte padCodeword1 = 236;
                byte padCodeword2 = 17;
                int padCount = dataCodewords - this.SegmentValues.Count;
                bool useFirstPad = true;

                for (int i = 0; i < padCount; i++)
                {
                    if (useFirstPad)
                        this.SegmentValues.Add(padCodeword1);
                    else
                        this.SegmentValues.Add(padCodeword2);

                    useFirstPad = !useFirstPad;
                }
            }

            int totalCodewords = TotalCodewords[version - 1];

            ReedSolomonEncoder encoder = new ReedSolomonEncoder();
            // 285 is the field polynomial used for QR code Reed-Solomon arithmetic.
            encoder.InitField(285);

            int[] blockInfo = BlockStructure[(version - 1) * 2 + ecIndex];
            // Each group is a triple in blockInfo, so a 6-entry layout has two groups.
            int groupCount = blockInfo.Length / 3;
            int[] dataArray = this.SegmentValues.ToArray();
            int dataOffset = 0;

            int numberOfBlocks = groupCount > 1 ? blockInfo[0] + blockInfo[3] : blockInfo[0];
            // When there are two groups, rows are sized by the second group's data length, so that
            // group must have the longer blocks.
            int[,] dataBlocks = new int[numberOfBlocks, groupCount > 1 ? blockInfo[4] : blockInfo[1]];
            int[,] ecBlocks = new int[numberOfBlocks, blockInfo[2]];

            // Every slot starts at -1, so the interleaving below can skip positions that a shorter
            // block does not use.
            for (int block = 0; block < numberOfBlocks; block++)
            {
                for (int i = 0; i < dataBlocks.GetLength(1); i++)
                    dataBlocks[block, i] = -1;
                for (int i = 0; i < ecBlocks.GetLength(1); i++)
                    ecBlocks[block, i] = -1;
            }

            int blockIndex = 0;
            for (int group = 0; group < groupCount; group++)
            {
                int blocksInGroup = blockInfo[group * 3];
                for (int block = 0; block < blocksInGroup; block++)
                {
                    int dataLength = blockInfo[group * 3 + 1];
                    int ecLength = blockInfo[group * 3 + 2];
                    int[] codewords = new int[dataLength + ecLength];

                    // Data codewords are taken from dataArray in order. Each block consumes its
                    // data length and moves the shared offset forward.
                    Array.Copy(dataArray, dataOffset, codewords, 0, dataLength);
                    dataOffset += dataLength;
                    encoder.BuildGenerator(ecLength, 0);
                    // After the remainder is computed, the block's error correction codewords are
                    // read from positions dataLength onward of the same array.
                    encoder.ComputeRemainder(ref codewords, dataLength);

                    for (int i = 0; i < dataLength; i++)
                        dataBlocks[blockIndex, i] = codewords[i];

                    for (int i = 0; i < ecLength; i++)
                        ecBlocks[blockIndex, i] = codewords[dataLength + i];

                    blockIndex++;
                }
            }

            //interleave data and error correction codewords
            this.CodewordBuffer = new int[totalCodewords];
            int position = 0;
            // Data codewords are interleaved column by column: first codeword of every block, then
            // the second, and so on. With blocks of 12 and 13, the last column holds only the
            // longer block's codeword.
            for (int i = 0; i < dataBlocks.GetLength(1); i++)
            {
                for (int block = 0; block < numberOfBlocks; block++)
                {
                    if (dataBlocks[block, i] > -1)
                    {
                        this.CodewordBuffer[position] = dataBlocks[block, i];
                        position++;
                    }
                }
            }

            // Error correction codewords follow all data codewords and are interleaved the same
            // way.
            for (int i = 0; i < ecBlocks.GetLength(1); i++)
            {
                for (int block = 0; block < numberOfBlocks; block++)
                {
                    if (ecBlocks[block, i] > -1)
                    {
                        this.CodewordBuffer[position] = ecBlocks[block, i];
                        position++;
                    }
                }
            }

            // Version and MaskPattern are reused to hold the symbol's width and height in modules,
            // and DrawModules reads them with that meaning.
            this.Version = m_symbolWidths[version - 1];
            this.MaskPattern = m_symbolHeights[version - 1];

            int width = this.Version;
            int height = this.MaskPattern;
            // Every cell starts at 0, which means free. Fixed patterns below get nonzero codes,
            // even where they are light, so codeword placement skips them.
            this.ModuleBits = new int[this.Version * this.MaskPattern];

            //fixed top and bottom
            for (int x = 0; x < width; x++)
            {
                if ((x % 2) != 0)
                {
                    this.ModuleBits[x] = 0x10;
                    this.ModuleBits[(height - 1) * width + x] = 0x10;
                }
                else
                {
                    this.ModuleBits[x] = 0x11;
                    this.ModuleBits[(height - 1) * width + x] = 0x11;
                }
            }

            //fixed sides
            for (int y = 0; y < height; y++)
            {
                if ((y % 2) != 0)
                {
                    this.ModuleBits[y * width] = 0x10;
                    this.ModuleBits[y * width + (width - 1)] = 0x10;
                }
                else
                {
                    this.ModuleBits[y * width] = 0x11;
                    this.ModuleBits[y * width + (width - 1)] = 0x11;
                }
            }

            //do the Finder
            this.PlaceFinderPattern(ref this.ModuleBits, width, 0, 0);

            //Finder Sub
            byte[] subfindData = new byte[] { 0x1F, 0x11, 0x15, 0x11, 0x1F };
            // The 5x5 pattern at the lower right corner takes row i from bit (4 - i) of entry j
            // for column j. A set bit gives 0x03 and a clear bit gives 0x02.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if ((subfindData[j] & (0x10 >> i)) != 0)
                    {
                        this.ModuleBits[(height - 5) * width + width * i + (width - 5) + j] = 0x03;
                    }
                    else
                    {
                        this.ModuleBits[(height - 5) * width + width * i + (width - 5) + j] = 0x02;
                    }
                }
            }

            // These single cells near the bottom-left and top-right corners override border codes
            // set above, so they must be written after the border loops.
            this.ModuleBits[(height - 2) * width] = 0x03;
            this.ModuleBits[(height - 2) * width + 1] = 0x02;
            this.ModuleBits[(height - 1) * width + 1] = 0x03;
            this.ModuleBits[width - 2] = 0x03;
            this.ModuleBits[width * 2 - 2] = 0x02;
            this.ModuleBits[width * 2 - 1] = 0x03;

            //do alignment pattern
            int alignIndex = 0;
            int alignColumn = 0;

            // Symbols 27 modules wide or narrower get no alignment columns. For wider ones, the
            // width is matched against the first five width entries to pick a row of positions.
            if (width > 27)
            {
                for (int k = 0; k < 5; k++)
                {
                    if (width == m_symbolWidths[k])
                    {
                        alignIndex = k;
                    }
                }

                for (int k = 0; k < 4; k++)
                {
                    alignColumn = m_alignmentPositions[alignIndex * 4 + k];
                    if (alignColumn != 0)
                    {
                        // Each alignment column alternates 0x05 and 0x04 down its full height.
                        // Cells beside it in rows 1, 2, height - 3 and height - 2 are then set to
                        // 0x05.
                        for (int y = 0; y < height; y++)
                        {
                            if ((y % 2) != 0)
                            {
                                this.ModuleBits[y * width + alignColumn] = 0x04;
                            }
                            else
                            {
                                this.ModuleBits[y * width + alignColumn] = 0x05;
                            }
                        }

                        this.ModuleBits[width + alignColumn - 1] = 0x05;
                        this.ModuleBits[width * 2 + alignColumn - 1] = 0x05;

                        this.ModuleBits[width + alignColumn + 1] = 0x05;
                        this.ModuleBits[width * 2 + alignColumn + 1] = 0x05;

                        this.ModuleBits[width * (height - 3) + alignColumn - 1] = 0x05;
                        this.ModuleBits[width * (height - 2) + alignColumn - 1] = 0x05;

                        this.ModuleBits[width * (height - 3) + alignColumn + 1] = 0x05;
                        this.ModuleBits[width * (height - 2) + alignColumn + 1] = 0x05;
                    }
                }
            }

            // Column 7 in rows 0 to 6 is marked 0x08 next to the finder. Row 7 in columns 0 to 7
            // is marked too when the symbol is taller than 7 rows.
            for (int k = 0; k < 7; k++)
            {
                this.ModuleBits[k * width + 7] = 0x08;
            }

            if (height > 7)
            {
                for (int k = 0; k < 8; k++)
                {
                    this.ModuleBits[7 * width + k] = 0x08;
                }
            }

            //mark all the format bits
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    this.ModuleBits[width * (i + 1) + j + 8] = 0x40;

                    this.ModuleBits[width * (height - 6) + width * i + j + (width - 8)] = 0x40;
                }
            }

            this.ModuleBits[width + 11] = 0x40;
            this.ModuleBits[width * 2 + 11] = 0x40;
            this.ModuleBits[width * 3 + 11] = 0x40;

            this.ModuleBits[width * (height - 6) + (width - 5)] = 0x40;
            this.ModuleBits[width * (height - 6) + (width - 4)] = 0x40;
            this.ModuleBits[width * (height - 6) + (width - 3)] = 0x40;

            //place the codeword bits
            string bitbuf = this.GetCodewordBits();

            int bitIndex = 0;
            // Placement starts at column pair (width - 2, width - 3) at the bottom row and zigzags
            // up and down, moving two columns left at each end. The grid must have at least as
            // many free cells as codeword bits, because the loop ends only when every bit is
            // placed.
            int startColumn = width - 3;
            int upward = 1;
            int columnPair = 0;
            int totalCodewordBits = TotalCodewords[version - 1] * 8;
            int row = height - 1;

            while (bitIndex < totalCodewordBits)
            {
                int column = startColumn - columnPair * 2;
                // This extra shift applies only when height equals width.
                if (column < 6 && height == width) column--;

                // The right cell of the pair is filled first, then the left. Occupied cells are
                // skipped without using up a bit.
                if (this.ModuleBits[row * width + (column + 1)] == 0)
                {
                    this.ModuleBits[row * width + (column + 1)] = this.BitValue(bitbuf[bitIndex]);
                    bitIndex++;
                }

                if (bitIndex < totalCodewordBits && this.ModuleBits[row * width + column] == 0)
                {
                    this.ModuleBits[row * width + column] = this.BitValue(bitbuf[bitIndex]);
                    bitIndex++;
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

            //data mask
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (this.ModuleBits[y * width + x] == 0x01 || this.ModuleBits[y * width + x] == 0x00)
                    {
                        if ((y / 2 + x / 3) % 2 == 0)
                        {
                            if (this.ModuleBits[y * width + x] == 0x01)
                                this.ModuleBits[y * width + x] = 0x00;
                            else
                                this.ModuleBits[y * width + x] = 0x01;
                        }
                    }
                }
            }

            // Level H format words follow the 32 non-H entries, so version 5 at level H reads
            // index 36.
            if (ecIndex == 1)
                version += 32;

            int qr_format_J = m_formatInfoLeft[version - 1];
            int qr_format_Q = m_formatInfoRight[version - 1];

            //format masks
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    this.ModuleBits[width * (i + 1) + j + 8] = (qr_format_J >> (j * 5 + i)) & 1;

                    this.ModuleBits[width * (height - 6) + width * i + j + (width - 8)] = (qr_format_Q >> (j * 5 + i)) & 1;
                }
            }

            this.ModuleBits[width + 11] = (qr_format_J >> 15) & 1;
            this.ModuleBits[width * 2 + 11] = (qr_format_J >> 16) & 1;
            this.ModuleBits[width * 3 + 11] = (qr_format_J >> 17) & 1;

            this.ModuleBits[width * (height - 6) + (width - 5)] = (qr_format_Q >> 15) & 1;
            this.ModuleBits[width * (height - 6) + (width - 4)] = (qr_format_Q >> 16) & 1;
            this.ModuleBits[width * (height - 6) + (width - 3)] = (qr_format_Q >> 17) & 1;
        }

        /// <summary>
        /// Expands CodewordBuffer into one string of 8 characters per codeword, which the placement
        /// loop reads one bit at a time.
        /// </summary>
        private string GetCodewordBits()
        {
            StringBuilder bits = new StringBuilder();
            for (int count = this.CodewordBuffer.Length, i = 0; i < count; i++)
            {
                bits.Append(this.ToPaddedBinary(this.CodewordBuffer[i], 8));
            }
            return bits.ToString();
        }

        /// <summary>
        /// Mode codes are 2 numeric, 1 alphanumeric, 3 byte, and any other value kanji. A version
        /// below 1 returns -1.
        /// </summary>
        private int GetCharCountBits(int version, int mode)
        {
            if (version < 1)
                return -1;

            if (mode == 2)
                return m_numericCountBits[version - 1];
            if (mode == 1)
                return m_alphanumericCountBits[version - 1];
            if (mode == 3)
                return m_byteCountBits[version - 1];

            return m_kanjiCountBits[version - 1];
        }

        /// <summary>
        /// Chooses the next mode from the character at index and the current mode in FirstEciIndex:
        /// 1 alphanumeric, 2 numeric, 3 byte, 4 kanji. -1 is handled as its own starting case.
        /// Double-byte Shift JIS values always give kanji, except in the -1 case where a special
        /// character is tested first.
        /// </summary>
        private int SelectMode(int index)
        {
            int d = this.ParsedValues[index];
            if (this.FirstEciIndex == -1)
            {
                if (this.IsSpecialCharacter(d))
                    return 3;
                else if (this.IsShiftJisDouble(d))
                    return 4;
                else if (this.IsUpperAlphanumeric(d))
                    return 1;
                else
                    return 2;
            }
            else if (this.FirstEciIndex == 3)
            {
                // From byte mode, a switch needs a run: at least 11 upper alphanumerics to leave
                // for alphanumeric, or at least 6 digits to leave for numeric.
                if (this.IsShiftJisDouble(d))
                    return 4;
                else if (this.HasAlphanumericRun(index))
                    return 1;
                else if (this.IsNumericRunInByte(index))
                    return 2;
                else
                    return 3;
            }
            else if (this.FirstEciIndex == 1)
            {
                // From alphanumeric mode, only a run of at least 13 digits moves to numeric, so
                // short digit groups stay alphanumeric.
                if (this.IsShiftJisDouble(d))
                    return 4;
                else if (this.IsSpecialCharacter(d))
                    return 3;
                else if (this.IsNumericRunInAlphanumeric(index))
                    return 2;
                else
                    return 1;
            }
            else if (this.FirstEciIndex == 4)
            {
                // From kanji mode, an upper alphanumeric or an FNC1 marker moves to alphanumeric,
                // a digit moves to numeric, and anything else goes to byte.
                if (this.IsShiftJisDouble(d))
                    return 4;
                else if (this.IsSpecialCharacter(d))
                    return 3;
                else if (this.IsUpperAlphanumeric(d) || d == -1001)
                    return 1;
                else if (this.IsDigitCode(d))
                    return 2;
                else
                    return 3;
            }
            else
            {
                if (this.IsShiftJisDouble(d))
                    return 4;
                else if (this.IsSpecialCharacter(d))
                    return 3;
                else if (this.IsUpperAlphanumeric(d) || d == -1001)
                    return 1;
                else
                    return 2;
            }
        }

        /// <summary>
        /// Counts consecutive upper alphanumerics from start and stops at 11, so a longer input is
        /// never scanned beyond that length.
        /// </summary>
        private bool HasAlphanumericRun(int start)
        {
            int count = 0;

            for (int length = this.ParsedValues.Length, i = start; i < length; i++)
            {
                if (count >= 11)
                    break;

                if (this.IsUpperAlphanumeric(this.ParsedValues[i]))
                    count++;
                else
                    break;
            }
            return count >= 11;
        }


        private bool IsNumericRunInByte(int start)
        {
            return HasNumericRun(start, 6);
        }

        private bool IsNumericRunInAlphanumeric(int start)
        {
            return HasNumericRun(start, 13);
        }

        /// <summary>
        /// Counts consecutive digits from start, capped at minLength. A run of exactly minLength is
        /// enough, and a start at the end of the input gives 0.
        /// </summary>
        private bool HasNumericRun(int start, int minLength)
        {
            int count = 0;

            for (int length = this.ParsedValues.Length, i = start; i < length; i++)
            {
                if (count >= minLength)
                    break;

                if (this.IsDigitCode(this.ParsedValues[i]))
                    count++;
                else
                    break;
            }
            return count >= minLength;

        }

        private int GetTotalBits(int version)
        {
            // Version numbers outside 1 to 32 throw instead of indexing past the table.
            if (version < 1 || version > 32)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988583619));

            return m_totalBits[version - 1];
        }

        private int GetDataCodewords(int version, int errorCorrection)
        {
            // Here an error correction value of 1 selects row 0 and every other value selects row
            // 1. Data codewords are the total codewords minus per-block error correction codewords
            // times the block count.
            int ecIndex = errorCorrection == 1 ? 0 : 1;
            return GetTotalBits(version) / 8 - m_ecCodewordsPerBlock[ecIndex, version] * m_blockCounts[ecIndex, version];
        }

        private int GetEciBits(int eci)
        {
            // 8, 16 and 24 bits match the 1 + 7, 2 + 14 and 3 + 21 bit designators the layout code
            // writes.
            if (eci <= 127)
                return 8;
            else if (eci <= 16383)
                return 16;
            else
                return 24;
        }

        /// <summary>
        /// Finds the version and segment list for Auto mode. Versions are tried in order of total
        /// bits, and the first whose optimal segment bit length fits its data capacity is returned,
        /// with that version number in the out parameter.
        /// </summary>
        internal List<QrSegment> OptimizeSegments(int[] symbol, int errorcorrectionlevel, out int version)
        {
            version = -1;

            int[] tmpOptimized;
            int i;
            int j;
            int tmp;
            int tmpIndex;
            int Ind2;
            int Ind3;
            List<QrSegment> segments;
            int bitLength;
            string message;

            int maxV = 32;

            tmpOptimized = (int[])this.m_totalBits.Clone();

            //sort by capacity
            for (i = 0; i < tmpOptimized.Length - 1; i++)
            {
                for (j = i + 1; j < tmpOptimized.Length; j++)
                {
                    if (tmpOptimized[i] > tmpOptimized[j])
                    {
                        tmp = tmpOptimized[i];
                        tmpOptimized[i] = tmpOptimized[j];
                        tmpOptimized[j] = tmp;
                    }
                }
            }

            //convert the sorted capacities back to versions
            for (Ind2 = 0; Ind2 < tmpOptimized.Length; Ind2++)
            {
                for (Ind3 = 0; Ind3 < this.m_totalBits.Length; Ind3++)
                {
                    if (tmpOptimized[Ind2] == this.m_totalBits[Ind3])
                    {
                        tmpOptimized[Ind2] = Ind3 + 1;
                        break;
                    }
                }

            }

            segments = null;

            for (tmpIndex = 0; tmpIndex < tmpOptimized.Length; tmpIndex++)
            {
                int V = tmpOptimized[tmpIndex];
                CodeTable[] modes = this.ComputeModes(symbol, V);
                segments = this.BuildSegments(symbol, modes);

                // Capacity here comes from GetDataCodewords, not DataCapacityBits. The bit length
                // from CalculateBitLength is -1 when the segments cannot be encoded in this
                // version.
                int capacityBits = this.GetDataCodewords(V, errorcorrectionlevel) * 8;
                bitLength = QrSegment.CalculateBitLength(segments, V);

                if (bitLength != -1 && bitLength <= capacityBits)
                {
                    version = V;
                    return segments;
                }

                // Reaching version 32 without a fit ends the search with an exception, even if
                // other versions come after it in the sorted order. The message includes the bit
                // counts when a length was computed.
                if (V >= maxV)
                {
                    message = ResourceStrings.GetString(-1988583709);
                    if (bitLength != -1)
                        message = ResourceStrings.GetString(-1988583686) + bitLength.ToString() + ResourceStrings.GetString(-1988584196) + capacityBits.ToString() + ResourceStrings.GetString(-1988583765);

                    throw new Exception(message);
                }
            }

            throw new Exception();
        }

        /// <summary>
        /// Dynamic programming over the input in sixths of a bit. Each mode slot keeps the cheapest
        /// cost of encoding the input so far with the current character in that mode. The result
        /// gives one mode per character.
        /// </summary>
        private CodeTable[] ComputeModes(int[] symbol, int V)
        {
            int i;

            CodeTable[] modes = { CodeTable.TableI, CodeTable.TableH, CodeTable.TableG, CodeTable.TableJ, CodeTable.TableK, CodeTable.TableL };
            int numModes = modes.Length;

            //header length of each mode in the given version
            int[] len_modes = new int[numModes];

            for (i = 0; i < numModes; i++)
            {
                // Starting cost per mode: a 3-bit indicator plus the mode's count field width for
                // this version, scaled by 6.
                len_modes[i] = (3 + modes[i].GetSymbolWidth(V)) * 6;
            }

            //previous mode table, one row for each character
            CodeTable[,] tabtmp = new CodeTable[symbol.Length, numModes];

            int[] minSegLengths = (int[])len_modes.Clone();
            int index, to;

            //compare the best encodings per character
            for (index = 0; index < symbol.Length; index++)
            {
                int c = symbol[index];
                int[] newMinSegLengths = new int[numModes];


                // An FNC1 or ECI marker can never be written as a byte, nor can a Kanji value,
                // which does not fit in 8 bits. FNC1 is allowed in alphanumeric mode only after
                // the first position.
                if (c != -1001 && c != -1002 && !this.IsShiftJisDouble(c))
                {
                    // Per-character costs in sixths of a bit: byte 48 (8 bits), alphanumeric 33
                    // (5.5 bits), numeric 20 (about 3.33 bits) and kanji 78 (13 bits). ECI costs
                    // its designator width times 6.
                    newMinSegLengths[0] = minSegLengths[0] + 48;
                    tabtmp[index, 0] = modes[0];
                }

                if (this.IsAlphanumeric(c) || (c == -1001 && index > 0))
                {
                    newMinSegLengths[1] = minSegLengths[1] + 33;
                    tabtmp[index, 1] = modes[1];
                }

                if (this.IsDigitCode(c))
                {
                    newMinSegLengths[2] = minSegLengths[2] + 20;
                    tabtmp[index, 2] = modes[2];
                }

                if (this.IsShiftJisDouble(c))
                {
                    newMinSegLengths[3] = minSegLengths[3] + 78;
                    tabtmp[index, 3] = modes[3];
                }


                if (c == -1002) //ECI
                {
                    newMinSegLengths[4] = minSegLengths[4] + this.GetEciBits(this.EciByIndex[index]) * 6;
                    tabtmp[index, 4] = modes[4];
                }

                if (c == -1001 && index == 0)
                {

                    // An FNC1 marker at position 0 can be carried only by the FNC1 slot, at no
                    // added cost.
                    newMinSegLengths[5] = minSegLengths[5];
                    tabtmp[index, 5] = modes[5];
                }


                for (to = 0; to < numModes; to++)
                {
                    for (int from = 0; from < numModes; from++)
                    {

                        // Switching from one mode to another rounds the old cost up to whole bits
                        // and adds the new mode's header. A cost of 20 becomes 24 (4 bits) before
                        // the header is added.
                        int newSdgLen = (newMinSegLengths[from] + 5) / 6 * 6 + len_modes[to];
                        // Only modes that could take this character are sources, and a target slot
                        // is taken when it is empty or the switch is cheaper. The slot then
                        // records which mode the cheapest path came from.
                        if (tabtmp[index, from] != null)
                        {
                            if (tabtmp[index, to] == null || newSdgLen < newMinSegLengths[to])
                            {
                                newMinSegLengths[to] = newSdgLen;
                                tabtmp[index, to] = modes[from];
                            }
                        }
                    }
                }

                minSegLengths = newMinSegLengths;
            }


            CodeTable minSegMode = null;
            int minSegLen = 0;

            // The cheapest final slot wins. On a tie the earlier mode in the array order is kept,
            // because only strictly smaller costs replace it.
            for (to = 0; to < numModes; to++)
            {
                if (minSegMode == null || minSegLengths[to] < minSegLen)
                {
                    minSegLen = minSegLengths[to];
                    minSegMode = modes[to];
                }

            }

            CodeTable[] tab = new CodeTable[symbol.Length];

            //trace the modes back from the last character
            for (index = tab.Length - 1; index >= 0; index--)
            {
                for (i = 0; i < numModes; i++)
                {
                    if (modes[i] == minSegMode)
                    {
                        minSegMode = tabtmp[index, i];
                        tab[index] = minSegMode;
                        break;
                    }
                }
            }



            return tab;
        }


        /// <summary>
        /// Cuts the per-character mode list into runs of one mode and makes one segment per run. A
        /// byte, numeric, alphanumeric or kanji segment carries the run length, and an ECI segment
        /// carries the ECI number at the run's first index.
        /// </summary>
        private List<QrSegment> BuildSegments(int[] symbol, CodeTable[] Mode)
        {
            // Empty input is rejected, since Mode[0] is read next.
            if (symbol.Length == 0)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988583870));

            List<QrSegment> result = new List<QrSegment>();

            CodeTable currentMode = Mode[0];

            int i = 0;
            int j = 1;
            while (true)
            {
                // A run ends when j passes the last character or the mode changes. A run covers i
                // up to j - 1, so modes G G H give a numeric segment of 2 and then an alphanumeric
                // segment of 1.
                if (j >= symbol.Length || Mode[j] != currentMode)
                {
                    if (currentMode == CodeTable.TableI)
                        result.Add(QrSegment.CreateByteSegment(j - i, true));
                    else if (currentMode == CodeTable.TableG)
                        result.Add(QrSegment.CreateNumericSegment(j - i, true));
                    else if (currentMode == CodeTable.TableH)
                        result.Add(QrSegment.CreateAlphanumericSegment(j - i, true));
                    else if (currentMode == CodeTable.TableJ)
                        result.Add(QrSegment.CreateKanjiSegment(j - i, true));
                    else if (currentMode == CodeTable.TableK)
                        result.Add(QrSegment.CreateEciSegment(this.EciByIndex[i], true));
                    else if (currentMode == CodeTable.TableL)
                        result.Add(QrSegment.CreateStartSegment(true));


                    // The last run is emitted before this return. Otherwise the next run starts at
                    // j, and the j++ below moves past its first character.
                    if (j >= symbol.Length)
                    {
                        return result;
                    }

                    currentMode = Mode[j];
                    i = j;
                }
                j++;
            }

        }


    }
}
