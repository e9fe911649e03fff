/*
 * Turns the data held by the base encoder into a QR Code module matrix and then into drawable
 * boxes. BuildGeometry checks the input and calls BuildOutput, which runs BuildModules and adds
 * one or more boxes per drawn cell of Mask. BuildModules picks the encoding plan in one of two
 * ways. When EncodingMode is Auto it uses the segment planner (BSegments_Encode,
 * ComputeSegmentModes, SplitIntoSegments, then QRCodeVersionSegmentsEncoding); otherwise it walks
 * the characters in QRCodeVersionAutoComputed. It then builds codewords and Reed-Solomon blocks,
 * lays out function patterns and data in Mask, applies a penalty-chosen mask and writes the format
 * bits. The inherited Version field is reused as the current mode code (1 alphanumeric, 2 numeric,
 * 3 byte, 4 Kanji), and EncodedData, Buffer, Codewords and Mask are filled in that order, each
 * step relying on the previous one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

    internal partial class QrCodeEncoder : QrSegmentEncoder
    {
        /// <summary>
        /// Sentinels stored in EncodedData in place of a character. ECI marks a position whose
        /// designator number sits at the same index of EciAssignments, and FNC1 marks a function-1
        /// position. Both are negative, unlike the character codes the mode tests compare against.
        /// </summary>
        private const int ECI = -1002;
        private const int FNC1 = -1001;

        /// <summary>
        /// Reset at the start of BuildOutput and advanced by ModuleRatio once per matrix row, so
        /// afterwards it equals Height * ModuleRatio; box positions are not read from it.
        /// </summary>
        private double _currentY;

        /// <summary>
        /// Indexed by version number; its entry sets the length of Codewords.
        /// </summary>
        private static readonly int[] TotalCodewords;
        /// <summary>
        /// Indexed [error correction level, version 1..40]. Its entries are compared with bit
        /// totals when a version is chosen, and they serve as dataLength, the bit capacity used for
        /// the terminator and the pad codewords.
        /// </summary>
        private static readonly int[,] EC_ConfigTable;
        /// <summary>
        /// One row per version and level, at (version - 1) * 4 + level. Each row holds one or two
        /// triples of block count, data codewords per block and EC codewords per block.
        /// </summary>
        private static readonly int[][] BlockConfigTable;
        /// <summary>
        /// Seven alignment coordinates per version, starting with version 2 at offset (version - 2)
        /// * 7.
        /// </summary>
        private static readonly int[] _aPatternPositions;
        /// <summary>
        /// Entry version - 1 gives how many of that version's seven coordinates apply.
        /// </summary>
        private static readonly int[] PATTERN_POSITION_TABLE;
        /// <summary>
        /// Indexed by level * 8 + mask index; each entry is read by writeFormatInformation as 15
        /// characters of '0' and '1'.
        /// </summary>
        private static readonly string[] formatCode;
        /// <summary>
        /// Column and row of each of the 15 format bits in the copy near the top-left finder.
        /// </summary>
        private static readonly byte[] xpos;
        private static readonly byte[] ypos;

        /// <summary>
        /// Holds the requested version and, after BuildModules, the version actually used; both
        /// version planners compare against it and overwrite it.
        /// </summary>
        private QRCodeVersion _qrCodeVersion;
        private QRCodeMask _qrCodeMask;

        /// <summary>
        /// Indexed [level, version]; RequiredECC subtracts the product of the two entries from the
        /// raw codeword count.
        /// </summary>
        private readonly byte[,] ECTableConfig;
        private readonly byte[,] eccGroupConfig;

        //Indicate the requested QR Code version to work on. If QR Code version is Auto then it will auto fit content
        public QRCodeVersion QRCodeVersion
        {
            get { return _qrCodeVersion; }
            set { _qrCodeVersion = value; }
        }

        //Indicate the requested QR Code mask, if QRCodeMask.Auto then it will try to find-out the most suitable mask
        public QRCodeMask QRCodeMask
        {
            get { return _qrCodeMask; }
            set { _qrCodeMask = value; }
        }

        //QR Code encodes textual data to be represented as 2D bars.
        internal override void BuildGeometry()
        {

            // Empty input is rejected with CODE_NULL_OR_EMPTY before any encoding state is
            // touched.
            if (this.GetData() == null || this.GetData().Length == 0)
            {
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
            }

            base.BuildGeometry();

            BuildOutput();

        }


        //Builds the modules and draws the QR Code bars
        protected virtual void BuildOutput()
        {
            // BuildModules has to run first: it sets Width, Height and Mask, which both drawing
            // loops read.
            BuildModules();

            this._currentY = 0;

            int bit_ID;

            double xOffset = 0.0;
            // yOffset stays at the starting value 0. Row positions come from bitRow * ModuleRatio,
            // not from _currentY.
            double yOffset = this._currentY;

            // Check if not building diamonds, else build diamonds
            if (this.GetBarSpacing() == 0.0)
            {

                for (int bitRow = 0; bitRow < this.Height; ++bitRow)
                {
                    for (int bitCol = 0; bitCol < this.Width; ++bitCol)
                    {
                        // Mask is row-major: cell (bitRow, bitCol) is at bitRow * Width + bitCol.
                        // Each cell that IsSupportedMode accepts becomes one square of side
                        // ModuleRatio. Example: ModuleRatio 2 puts row 3, column 5 at (10, 6).
                        bit_ID = this.Mask[bitRow * this.Width + bitCol];

                        if (this.IsSupportedMode(bit_ID))
                        {
                            AddBar(xOffset + this.ModuleRatio * bitCol, yOffset + this.ModuleRatio * bitRow, this.ModuleRatio);
                        }
                    }

                    this._currentY += this.ModuleRatio;

                }
            }
            else
            {
                // In this branch every box is shifted down by the bar spacing. Each drawn cell is
                // sized from its north, east and north-east neighbours, which are taken as 0
                // outside the matrix and passed to IsSupportedMode like any other value.
                yOffset = yOffset + this.GetBarSpacing();

                int bit_N = 0, bit_E = 0, bit_NE = 0;


                for (int bitRow = 0; bitRow < this.Height; ++bitRow)
                {

                    for (int bitCol = 0; bitCol < this.Width; ++bitCol)
                    {
                        bit_ID = this.Mask[bitRow * this.Width + bitCol];


                        if (this.IsSupportedMode(bit_ID))
                        {

                            if (bitRow > 0)
                                bit_N = this.Mask[(bitRow - 1) * this.Width + bitCol];
                            else
                                bit_N = 0;


                            if (bitCol < this.Width - 1)
                                bit_E = this.Mask[bitRow * this.Width + bitCol + 1];
                            else
                                bit_E = 0;


                            if ((bitRow > 0) && (bitCol < this.Width - 1))
                                bit_NE = this.Mask[(bitRow - 1) * this.Width + bitCol + 1];
                            else
                                bit_NE = 0;


                            // Neither north nor east is drawn: the box starts one spacing above
                            // the cell and grows by the spacing both upward and to the right.
                            // Example: ModuleRatio 4, spacing 1, cell (0, 0) gives a 5 by 5 box at
                            // (0, 0).
                            if ((this.IsSupportedMode(bit_N) == false) && (this.IsSupportedMode(bit_E) == false))
                            {
                                this.geometry.GetElements().Add(new BoundingBox(xOffset + this.ModuleRatio * bitCol, yOffset + this.ModuleRatio * bitRow - this.GetBarSpacing(), this.ModuleRatio + this.GetBarSpacing(), this.ModuleRatio + this.GetBarSpacing()));

                            }

                            else if ((this.IsSupportedMode(bit_N) == false) && (this.IsSupportedMode(bit_E) == true))
                            {

                                // East drawn, north not: only the upward extension is kept, and
                                // the width stays ModuleRatio.
                                this.geometry.GetElements().Add(new BoundingBox(xOffset + this.ModuleRatio * bitCol, yOffset + this.ModuleRatio * bitRow - this.GetBarSpacing(), this.ModuleRatio, this.ModuleRatio + this.GetBarSpacing()));
                            }
                            else if ((this.IsSupportedMode(bit_N) == true) && (this.IsSupportedMode(bit_E) == false))
                            {

                                // North drawn, east not: the box grows to the right but not
                                // upward.
                                this.geometry.GetElements().Add(new BoundingBox(xOffset + this.ModuleRatio * bitCol, yOffset + this.ModuleRatio * bitRow, this.ModuleRatio + this.GetBarSpacing(), this.ModuleRatio));

                            }
                            else if (this.IsSupportedMode(bit_NE) == false)
                            {

                                // North and east drawn, north-east not: a right-extended box plus
                                // a strip at x + ModuleRatio + spacing. The strip starts one
                                // spacing above the row, is Math.Abs(spacing) wide and is
                                // ModuleRatio + spacing high.
                                this.geometry.GetElements().Add(new BoundingBox(xOffset + this.ModuleRatio * bitCol, yOffset + this.ModuleRatio * bitRow, this.ModuleRatio + this.GetBarSpacing(), this.ModuleRatio));

                                this.geometry.GetElements().Add(new BoundingBox(xOffset + this.ModuleRatio * bitCol + this.ModuleRatio + this.GetBarSpacing(), yOffset + this.ModuleRatio * bitRow - this.GetBarSpacing(), Math.Abs(this.GetBarSpacing()), this.ModuleRatio + this.GetBarSpacing()));

                            }
                            else
                            {

                                // All three neighbours drawn: a plain ModuleRatio square.
                                this.geometry.GetElements().Add(new BoundingBox(xOffset + this.ModuleRatio * bitCol, yOffset + this.ModuleRatio * bitRow, this.ModuleRatio, this.ModuleRatio));
                            }

                        }

                    }

                    this._currentY += this.ModuleRatio;

                }
            }

        }

        //Version and Encoding Modes are automatically computed based on input data
        private QRCodeVersion QRCodeVersionAutoComputed(out List<int> dataMode, out List<int> dataSizes, out int dataLength)
        {
            // dataMode and dataSizes grow in step. Entry i is later written by ToBinary as value
            // dataSizes[i] in dataMode[i] bits. A negative dataMode is a placeholder for the count
            // field of mode code -dataMode, and its run length is stored in dataSizes when the run
            // closes.
            dataMode = new List<int>();
            dataSizes = new List<int>();
            // polyModeDataSize counts the characters of the open run, and modeSizeIndex points at
            // that run's placeholder. The four AllocatedBits counters count runs per mode so the
            // count fields can be widened per version below.
            int polyModeDataSize = 0, polyModeSize = 0, modeSizeIndex = 0;
            int polyModeAllocatedBitsN = 0, polyModeAllocatedBitsA = 0, polyModeAllocatedBitsB = 0, polyModeAllocatedBitsK = 0;

            int dataIndex = 0;
            int dataL = this.EncodedData.Length;
            int kanjiData = 0;

            // A leading ECI is emitted as the 4-bit value 7 plus its designator. Assignments up to
            // 127 take a 1-bit 0 and 7 bits, up to 16383 a 2-bit 2 and 14 bits, and larger ones a
            // 3-bit 6 and 21 bits. Example: assignment 26 costs 4 + 1 + 7 = 12 bits.
            if (this.EncodedData[dataIndex] == ECI)
            {
                dataMode.Add(4);
                dataSizes.Add(7);

                if (this.EciAssignments[dataIndex] <= 127)
                {
                    dataMode.Add(1);
                    dataSizes.Add(0);

                    dataMode.Add(7);
                    dataSizes.Add(this.EciAssignments[dataIndex]);

                }
                else if (this.EciAssignments[dataIndex] > 127 && this.EciAssignments[dataIndex] <= 16383)
                {
                    dataMode.Add(2);
                    dataSizes.Add(2);

                    dataMode.Add(14);
                    dataSizes.Add(this.EciAssignments[dataIndex]);
                }
                else
                {
                    dataMode.Add(3);
                    dataSizes.Add(6);

                    dataMode.Add(21);
                    dataSizes.Add(this.EciAssignments[dataIndex]);
                }

                dataIndex++;

            }

            // Tested after the ECI step, so FNC1 is recognised both at position 0 and right after
            // a leading ECI. It adds the 4-bit value 5 and no character.
            if (this.EncodedData[dataIndex] == FNC1)
            {
                dataMode.Add(4);
                dataSizes.Add(5);

                dataIndex++;
            }

            // In Auto the first character's mode comes from ComputeQRCodeEncoding. Otherwise the
            // requested EncodingMode is kept unless the first character does not fit it; then a
            // computed mode replaces it and EncodingMode is rewritten to match.
            if (this.EncodingMode == QRCodeEncoding.Auto)
            {
                this.Version = this.ComputeQRCodeEncoding(dataIndex);
            }
            else
            {
                bool forceChangeEncoding = false;

                if (this.EncodingMode == QRCodeEncoding.Numeric)
                {
                    if (!IsNumericChar(this.EncodedData[dataIndex]))
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        forceChangeEncoding = true;
                    }
                }
                else if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
                {
                    if (!IsAlphanumeric(this.EncodedData[dataIndex]))
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        forceChangeEncoding = true;
                    }
                }
                else if (this.EncodingMode == QRCodeEncoding.Byte)
                {
                    // Byte mode gives way only to a Kanji first character; any other value can be
                    // written as a byte.
                    if (IsKanji(this.EncodedData[dataIndex]))
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        forceChangeEncoding = true;
                    }
                }
                else if (this.EncodingMode == QRCodeEncoding.Kanji)
                {
                    if (!IsKanji(this.EncodedData[dataIndex]))
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        forceChangeEncoding = true;
                    }
                }

                if (forceChangeEncoding)
                {
                    // Mode codes map to 1 AlphaNumeric, 3 Byte, 4 Kanji and 2 Numeric; the rest of
                    // the method uses the same numbering for Version.
                    if (this.Version == 1)
                        this.EncodingMode = QRCodeEncoding.AlphaNumeric;
                    else if (this.Version == 3)
                        this.EncodingMode = QRCodeEncoding.Byte;
                    else if (this.Version == 4)
                        this.EncodingMode = QRCodeEncoding.Kanji;
                    else if (this.Version == 2)
                        this.EncodingMode = QRCodeEncoding.Numeric;
                }

            }

            // Writes the first run's header as a 4-bit value: 2 alphanumeric, 4 byte, 8 Kanji or 1
            // numeric. EncodingMode is tested before Version, so a requested mode that passed the
            // checks above decides.
            if (this.EncodingMode == QRCodeEncoding.AlphaNumeric || this.Version == 1)
            {
                this.Version = 1;
                dataMode.Add(4);
                dataSizes.Add(2);
            }
            else if (this.EncodingMode == QRCodeEncoding.Byte || this.Version == 3)
            {
                this.Version = 3;
                dataMode.Add(4);
                dataSizes.Add(4);
            }
            else if (this.EncodingMode == QRCodeEncoding.Kanji || this.Version == 4)
            {
                this.Version = 4;
                dataMode.Add(4);
                dataSizes.Add(8);
            }
            else if (this.EncodingMode == QRCodeEncoding.Numeric || this.Version == 2)
            {
                this.Version = 2;
                dataMode.Add(4);
                dataSizes.Add(1);
            }

            // Placeholder for the first run's count. The -1 is overwritten when the run closes,
            // and at the latest by the assignment after the loop.
            dataMode.Add(-this.Version);
            dataSizes.Add(-1);
            modeSizeIndex = dataSizes.Count - 1;

            // Each pass either consumes one to three positions in the current mode or closes the
            // run and opens a new one. The four mode blocks are separate ifs, so a switch to a
            // mode tested later (numeric to byte, for example) handles the same character in the
            // same pass. A switch to an earlier block waits for the next pass.
            while (dataIndex < dataL)
            {
                // ECI DESIGNATOR
                if (this.EncodedData[dataIndex] == ECI)
                {

                    // Closes the open run, filling its placeholder with the count so far, before
                    // the ECI header is appended.
                    dataMode[modeSizeIndex] = -this.Version;
                    dataSizes[modeSizeIndex] = polyModeDataSize;
                    polyModeDataSize = 0;

                    dataMode.Add(4);
                    dataSizes.Add(7);
                    
                    // COMPUTE ECI 
                    if (this.EciAssignments[dataIndex] <= 127)
                    {
                        dataMode.Add(1);
                        dataSizes.Add(0);

                        dataMode.Add(7);
                        dataSizes.Add(this.EciAssignments[dataIndex]);
                    }
                    else if (this.EciAssignments[dataIndex] > 127 && this.EciAssignments[dataIndex] <= 16383)
                    {
                        dataMode.Add(2);
                        dataSizes.Add(2);

                        dataMode.Add(14);
                        dataSizes.Add(this.EciAssignments[dataIndex]);
                    }
                    else
                    {
                        dataMode.Add(3);
                        dataSizes.Add(6);

                        dataMode.Add(21);
                        dataSizes.Add(this.EciAssignments[dataIndex]);
                    }

                    dataIndex++;

                    // After the designator a new run opens in the mode chosen for the next
                    // character, with its own header and placeholder.
                    this.Version = this.ComputeQRCodeEncoding(dataIndex);

                    if (this.Version == 1)
                    {
                        dataMode.Add(4);
                        dataSizes.Add(2);
                    }
                    else if (this.Version == 3)
                    {
                        dataMode.Add(4);
                        dataSizes.Add(4);
                    }
                    else if (this.Version == 4)
                    {
                        dataMode.Add(4);
                        dataSizes.Add(8);
                    }
                    else if (this.Version == 2)
                    {
                        dataMode.Add(4);
                        dataSizes.Add(1);
                    }

                    dataMode.Add(-this.Version);
                    dataSizes.Add(-1);
                    modeSizeIndex = dataSizes.Count - 1;
                }

                //Check if numeric encoding 

                if (this.Version == 2)
                {
                    // Greedy numeric grouping: three digits go into 10 bits, two into 7 and a
                    // single digit into 4. Digits become values by subtracting 48, the code of
                    // '0'. Example: "1234" gives 123 in 10 bits, then 4 in 4 bits.
                    if (IsNumericChar(this.EncodedData[dataIndex]))
                    {

                        // Get Next Char
                        if (dataIndex + 1 < dataL)
                        {
                            if (IsNumericChar(this.EncodedData[dataIndex + 1]))
                            {
                                // Get Next Char
                                if (dataIndex + 2 < dataL)
                                {
                                    if (IsNumericChar(this.EncodedData[dataIndex + 2]))
                                    {
                                        dataMode.Add(10);
                                        dataSizes.Add(((this.EncodedData[dataIndex] - 48) * 100 + (this.EncodedData[dataIndex + 1] - 48) * 10 + this.EncodedData[dataIndex + 2] - 48));
                                        polyModeDataSize = polyModeDataSize + 3;
                                        dataIndex = dataIndex + 3;
                                    }
                                    else
                                    {
                                        dataMode.Add(7);
                                        dataSizes.Add(((this.EncodedData[dataIndex] - 48) * 10 + (this.EncodedData[dataIndex + 1] - 48)));
                                        polyModeDataSize = polyModeDataSize + 2;
                                        dataIndex = dataIndex + 2;
                                    }
                                }
                                else
                                {
                                    dataMode.Add(7);
                                    dataSizes.Add(((this.EncodedData[dataIndex] - 48) * 10 + (this.EncodedData[dataIndex + 1] - 48)));
                                    polyModeDataSize = polyModeDataSize + 2;
                                    dataIndex = dataIndex + 2;
                                }
                            }
                            else
                            {
                                dataMode.Add(4);
                                dataSizes.Add(this.EncodedData[dataIndex] - 48);
                                polyModeDataSize = polyModeDataSize + 1;
                                dataIndex = dataIndex + 1;
                            }
                        }
                        else
                        {
                            dataMode.Add(4);
                            dataSizes.Add(this.EncodedData[dataIndex] - 48);
                            polyModeDataSize = polyModeDataSize + 1;
                            dataIndex = dataIndex + 1;
                        }
                    }
                    else
                    {
                        // A non-digit closes the numeric run under -2 with its count and opens the
                        // run ComputeQRCodeEncoding picks. dataIndex does not advance, so a later
                        // block or pass encodes the character.
                        dataMode[modeSizeIndex] = -2;
                        dataSizes[modeSizeIndex] = polyModeDataSize;

                        polyModeDataSize = 0;

                        this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        if (this.Version == 1)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(2);
                        }
                        else if (this.Version == 3)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(4);
                        }
                        else if (this.Version == 4)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(8);
                        }
                        else if (this.Version == 2)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(1);
                        }

                        dataMode.Add(-this.Version);
                        dataSizes.Add(-1);
                        modeSizeIndex = dataSizes.Count - 1;

                    }
                }

                //Check if alphanumeric encoding

                if (this.Version == 1)
                {
                    // With AlphaNumeric requested, the mode changes only on a character outside
                    // the alphanumeric set. Otherwise it is recomputed at every character, so long
                    // enough digit runs or byte characters pull the encoder away.
                    if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
                    {
                        if (!IsAlphanumeric(this.EncodedData[dataIndex]))
                        {
                            this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        }
                    }
                    else
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);

                    }

                    if (this.Version == 1)
                    {
                        // Get Next Char
                        if (dataIndex + 1 < dataL)
                        {
                            if (IsAlphanumeric(this.EncodedData[dataIndex + 1]))
                            {
                                // Two alphanumeric characters pack as first * 45 + second in 11
                                // bits, and a character left over takes 6 bits. Example: values 10
                                // and 11 give 461.
                                dataMode.Add(11);
                                dataSizes.Add(((this.GetAlphanumericValue(this.EncodedData[dataIndex])) * 45 + this.GetAlphanumericValue(this.EncodedData[dataIndex + 1])));
                                polyModeDataSize = polyModeDataSize + 2;
                                dataIndex = dataIndex + 2;
                            }
                            else
                            {
                                dataMode.Add(6);
                                dataSizes.Add(this.GetAlphanumericValue(this.EncodedData[dataIndex]));
                                polyModeDataSize = polyModeDataSize + 1;
                                dataIndex = dataIndex + 1;
                            }
                        }
                        else
                        {
                            dataMode.Add(6);
                            dataSizes.Add(this.GetAlphanumericValue(this.EncodedData[dataIndex]));
                            polyModeDataSize = polyModeDataSize + 1;
                            dataIndex = dataIndex + 1;
                        }
                    }
                    else
                    {
                        // Leaving alphanumeric records the count under -1 and opens the next run
                        // without consuming the character.
                        dataMode[modeSizeIndex] = -1;
                        dataSizes[modeSizeIndex] = polyModeDataSize;
                        polyModeDataSize = 0;
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);

                        if (this.Version == 1)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(2);
                        }
                        else if (this.Version == 3)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(4);
                        }
                        else if (this.Version == 4)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(8);
                        }
                        else if (this.Version == 2)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(1);
                        }

                        dataMode.Add(-this.Version);
                        dataSizes.Add(-1);
                        modeSizeIndex = dataSizes.Count - 1;

                    }
                }

                //Check if Byte encoding
                if (this.Version == 3)
                {
                    // With Byte requested, byte mode is left only for Kanji. Otherwise every
                    // character goes through ComputeQRCodeEncoding, which can move to alphanumeric
                    // or numeric on long enough runs.
                    if (this.EncodingMode == QRCodeEncoding.Byte)
                    {
                        if (IsKanji(this.EncodedData[dataIndex]))
                        {
                            this.Version = this.ComputeQRCodeEncoding(dataIndex);

                        }
                    }
                    else
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);
                    }

                    if (this.Version == 3)
                    {
                        // Each byte takes 8 bits, and an FNC1 inside byte data is written as the
                        // value 29.
                        dataMode.Add(8);
                        dataSizes.Add(this.EncodedData[dataIndex] == FNC1 ? 29 : this.EncodedData[dataIndex]);
                        polyModeDataSize = polyModeDataSize + 1;
                        dataIndex = dataIndex + 1;
                    }
                    else
                    {
                        dataMode[modeSizeIndex] = -3;
                        dataSizes[modeSizeIndex] = polyModeDataSize;
                        polyModeDataSize = 0;
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);

                        if (this.Version == 1)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(2);
                        }
                        else if (this.Version == 3)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(4);
                        }
                        else if (this.Version == 4)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(8);
                        }
                        else if (this.Version == 2)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(1);
                        }

                        dataMode.Add(-this.Version);
                        dataSizes.Add(-1);
                        modeSizeIndex = dataSizes.Count - 1;

                    }
                }

                //Check if Kanji encoding
                if (this.Version == 4)
                {
                    // With Kanji requested, the mode changes only on a non-Kanji character;
                    // otherwise each character is reclassified.
                    if (this.EncodingMode == QRCodeEncoding.Kanji)
                    {
                        if (!IsKanji(this.EncodedData[dataIndex]))
                        {
                            this.Version = this.ComputeQRCodeEncoding(dataIndex);
                        }
                    }
                    else
                    {
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);

                    }

                    if (this.Version == 4)
                    {
                        kanjiData = this.EncodedData[dataIndex];

                        // Kanji values are lowered by 33088 when they fall in 33088..40956, and by
                        // 49472 otherwise. Then high byte * 192 + low byte is written in 13 bits.
                        // Example: 37727 - 33088 = 4639, whose high byte 18 and low byte 31 give
                        // 3487.
                        if (kanjiData >= 33088 && kanjiData <= 40956)
                        {
                            kanjiData -= 33088;
                        }
                        else
                        {
                            kanjiData -= 49472;
                        }

                        int mszm_0;
                        int mszm_1;
                        mszm_0 = (kanjiData & 255);
                        mszm_1 = (kanjiData >> 8);

                        dataMode.Add(13);
                        dataSizes.Add(mszm_1 * 192 + mszm_0);
                        polyModeDataSize = polyModeDataSize + 1;
                        dataIndex = dataIndex + 1;
                    }
                    else
                    {
                        // Leaving Kanji closes the run under -4 and opens the next one without
                        // consuming the character.
                        dataMode[modeSizeIndex] = -4;
                        dataSizes[modeSizeIndex] = polyModeDataSize;
                        polyModeDataSize = 0;
                        this.Version = this.ComputeQRCodeEncoding(dataIndex);

                        if (this.Version == 1)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(2);
                        }
                        else if (this.Version == 3)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(4);
                        }
                        else if (this.Version == 4)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(8);
                        }
                        else if (this.Version == 2)
                        {
                            dataMode.Add(4);
                            dataSizes.Add(1);
                        }

                        dataMode.Add(-this.Version);
                        dataSizes.Add(-1);
                        modeSizeIndex = dataSizes.Count - 1;

                    }
                }
            }

            // Stores the count of the last open run in its placeholder.
            dataSizes[modeSizeIndex] = polyModeDataSize;

            // Compute the overflow
            for (dataIndex = 0; dataIndex < dataMode.Count; dataIndex++)
            {
                // Sums the bits using the narrowest count widths (10 numeric, 9 alphanumeric, 8
                // byte and Kanji) and counts the runs per mode; positive entries add their own
                // width. Example: "ABC" in AlphaNumeric needs 4 + 9 + 11 + 6 = 30 bits.
                if (dataMode[dataIndex] < 0)
                {
                    if (dataMode[dataIndex] == -2)
                    {
                        polyModeSize = polyModeSize + 10;
                        polyModeAllocatedBitsN++;
                    }
                    else if (dataMode[dataIndex] == -1)
                    {
                        polyModeSize = polyModeSize + 9;
                        polyModeAllocatedBitsA++;
                    }
                    else if (dataMode[dataIndex] == -3)
                    {
                        polyModeSize = polyModeSize + 8;
                        polyModeAllocatedBitsB++;
                    }
                    else if (dataMode[dataIndex] == -4)
                    {
                        polyModeSize = polyModeSize + 8;
                        polyModeAllocatedBitsK++;
                    }
                }
                else
                {
                    polyModeSize += dataMode[dataIndex];
                }
            }

            QRCodeVersion version = QRCodeVersion.Auto;
            int eccLevelIdx = (int)this.ErrorCorrection;
            int computedDataSize = 0;
            int bitValue;
            int totalPolyModeSize;
            // Tries versions 1 to 40 in order and stops at the first whose capacity in
            // EC_ConfigTable covers the total. From version 10 each count field is wider: numeric,
            // alphanumeric and Kanji by 2 bits (4 from version 27), and byte by 8, matching
            // LengthIndicatorBits.
            for (bitValue = 1; bitValue <= 40; bitValue++)
            {
                if (bitValue >= 10 && bitValue <= 26)
                {
                    computedDataSize = polyModeAllocatedBitsN * 2 + polyModeAllocatedBitsA * 2 + polyModeAllocatedBitsB * 8 + polyModeAllocatedBitsK * 2;
                }
                else if (bitValue >= 27)
                {
                    computedDataSize = polyModeAllocatedBitsN * 4 + polyModeAllocatedBitsA * 4 + polyModeAllocatedBitsB * 8 + polyModeAllocatedBitsK * 4;
                }

                if (EC_ConfigTable[eccLevelIdx, bitValue] >= polyModeSize + computedDataSize)
                {
                    totalPolyModeSize = EC_ConfigTable[eccLevelIdx, bitValue];
                    version = (QRCodeVersion)bitValue;
                    break;
                }
            }

            // No version up to 40 holds the data.
            if (version == QRCodeVersion.Auto)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

            // A fixed requested version below the one needed is an overflow, while a larger one is
            // kept. The capacity is then read again for the final _qrCodeVersion, so dataLength
            // always belongs to the returned version.
            if (this._qrCodeVersion != QRCodeVersion.Auto && this._qrCodeVersion < version)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

            if (version <= this._qrCodeVersion)
                version = this._qrCodeVersion;

            this._qrCodeVersion = version;
            totalPolyModeSize = EC_ConfigTable[eccLevelIdx, (int)this._qrCodeVersion];

            dataLength = totalPolyModeSize;

            return this._qrCodeVersion;

        }

        /// <summary>
        /// Builds the same (width, value) lists as QRCodeVersionAutoComputed, but from the segments
        /// and version chosen by BSegments_Encode, so no mode decisions are made here. A version of
        /// -1 returns Auto with empty lists, which BuildModules reports as overflow. dataIndex
        /// walks EncodedData and EciAssignments in step with the segment counts.
        /// </summary>
        private QRCodeVersion QRCodeVersionSegmentsEncoding(out List<int> dataModes, out List<int> dataSizes, out int dataLength)
        {
            int versionNumber = -1;
            List<EncodedSegment> dataSegment = BSegments_Encode(this.EncodedData, (int)this.ErrorCorrection, out versionNumber);

            if (versionNumber == -1)
            {
                dataModes = new List<int>();
                dataSizes = new List<int>();
                dataLength = 0;
                return QRCodeVersion.Auto;
            }

            QRCodeVersion computedQRCodeVer = (QRCodeVersion)versionNumber;
            List<int> dTypes = new List<int>();

            List<int> dDataSizes = new List<int>();
            int polyModeAllocatedBitsA = 0, dataIndex = 0, polyModeDataSize = 0;
            int kanjiData, mszm_0, mszm_1;

            // Version is reset, then set per character segment: SecondTable 1, FirstTable 2,
            // ThirdTable 3, FourthTable 4. ECI and FNC1 segments leave it unchanged.
            this.Version = 0;

            foreach (EncodedSegment segment in dataSegment)
            {
                // A FifthTable segment emits the 4-bit value 7 and an 8-, 16- or 24-bit designator
                // from the assignment at the current position, and consumes that one position.
                if (segment.GetMode() == RssTableSet.FifthTable)
                {
                    if (this.Version > 0 && polyModeDataSize > 0)
                    {
                        dTypes[polyModeAllocatedBitsA] = -this.Version;
                        dDataSizes[polyModeAllocatedBitsA] = polyModeDataSize;
                        polyModeDataSize = 0;
                    }

                    dTypes.Add(4);
                    dDataSizes.Add(7);

                    if (this.EciAssignments[dataIndex] <= 127)
                    {
                        dTypes.Add(1);
                        dDataSizes.Add(0);

                        dTypes.Add(7);
                        dDataSizes.Add(this.EciAssignments[dataIndex]);

                    }
                    else if (this.EciAssignments[dataIndex] > 127 && this.EciAssignments[dataIndex] <= 16383)
                    {
                        dTypes.Add(2);
                        dDataSizes.Add(2);

                        dTypes.Add(14);
                        dDataSizes.Add(this.EciAssignments[dataIndex]);
                    }
                    else
                    {
                        dTypes.Add(3);
                        dDataSizes.Add(6);

                        dTypes.Add(21);
                        dDataSizes.Add(this.EciAssignments[dataIndex]);
                    }

                    dataIndex++;
                }
                else if (segment.GetMode() == RssTableSet.SixthTable)
                {
                    // A SixthTable segment emits the 4-bit value 5, consumes one position and has
                    // no count field.
                    dTypes.Add(4);
                    dDataSizes.Add(5);
                    dataIndex++;
                }
                else
                {
                    if (segment.GetMode() == RssTableSet.SecondTable)
                    {
                        this.Version = 1;
                        dTypes.Add(4);
                        dDataSizes.Add(2);
                    }
                    else if (segment.GetMode() == RssTableSet.FirstTable)
                    {
                        this.Version = 2;
                        dTypes.Add(4);
                        dDataSizes.Add(1);
                    }
                    else if (segment.GetMode() == RssTableSet.ThirdTable)
                    {
                        this.Version = 3;
                        dTypes.Add(4);
                        dDataSizes.Add(4);
                    }
                    else if (segment.GetMode() == RssTableSet.FourthTable)
                    {
                        this.Version = 4;
                        dTypes.Add(4);
                        dDataSizes.Add(8);
                    }

                    // Placeholder for the segment's count; polyModeAllocatedBitsA here holds its
                    // index, so it can be filled after the characters.
                    dTypes.Add(-this.Version);
                    dDataSizes.Add(-1);
                    polyModeAllocatedBitsA = dDataSizes.Count - 1;

                    int segmentLength = segment.GetCount();
                    // x counts characters within the segment and advances with dataIndex by each
                    // group's size. Characters are not re-tested because the segment's mode
                    // already fits them. Example: 5 digits give one 10-bit group and one 7-bit
                    // group; 7 alphanumeric characters give three 11-bit pairs and one 6-bit
                    // single.
                    for (int x = 0; x < segmentLength; x++)
                    {

                        //Check if numeric encoding 
                        if (this.Version == 2)
                        {
                            if (x + 1 < segmentLength)
                            {
                                if (x + 2 < segmentLength)
                                {
                                    dTypes.Add(10);
                                    dDataSizes.Add(((this.EncodedData[dataIndex] - 48) * 100 + (this.EncodedData[dataIndex + 1] - 48) * 10 + (this.EncodedData[dataIndex + 2] - 48)));
                                    polyModeDataSize = polyModeDataSize + 3;
                                    dataIndex = dataIndex + 3;
                                    x = x + 2;
                                }
                                else
                                {
                                    dTypes.Add(7);
                                    dDataSizes.Add(((this.EncodedData[dataIndex] - 48) * 10 + (this.EncodedData[dataIndex + 1] - 48)));
                                    polyModeDataSize = polyModeDataSize + 2;
                                    dataIndex = dataIndex + 2;
                                    x = x + 1;
                                }
                            }
                            else
                            {
                                dTypes.Add(4);
                                dDataSizes.Add(this.EncodedData[dataIndex] - 48);
                                polyModeDataSize = polyModeDataSize + 1;
                                dataIndex = dataIndex + 1;
                            }
                        }
                        //Check if alphanumeric encoding
                        else if (this.Version == 1)
                        {
                            if (x + 1 < segmentLength)
                            {
                                dTypes.Add(11);
                                dDataSizes.Add((this.GetAlphanumericValue(this.EncodedData[dataIndex])) * 45 + this.GetAlphanumericValue(this.EncodedData[dataIndex + 1]));
                                polyModeDataSize = polyModeDataSize + 2;
                                dataIndex = dataIndex + 2;
                                x = x + 1;
                            }
                            else
                            {
                                dTypes.Add(6);
                                dDataSizes.Add((this.GetAlphanumericValue(this.EncodedData[dataIndex])));
                                polyModeDataSize = polyModeDataSize + 1;
                                dataIndex = dataIndex + 1;
                            }
                        }
                        //Check if Byte encoding
                        else if (this.Version == 3)
                        {
                            dTypes.Add(8);
                            dDataSizes.Add(this.EncodedData[dataIndex] == FNC1 ? 29 : this.EncodedData[dataIndex]);
                            polyModeDataSize = polyModeDataSize + 1;
                            dataIndex = dataIndex + 1;
                        }
                        //Check if Kanji encoding
                        else if (this.Version == 4)
                        {
                            kanjiData = this.EncodedData[dataIndex];

                            if (kanjiData >= 33088 && kanjiData <= 40956)
                            {
                                kanjiData -= 33088;
                            }
                            else
                            {
                                kanjiData -= 49472;
                            }

                            mszm_0 = (kanjiData & 255);
                            mszm_1 = (kanjiData >> 8);

                            dTypes.Add(13);
                            dDataSizes.Add(mszm_1 * 192 + mszm_0);
                            polyModeDataSize = polyModeDataSize + 1;
                            dataIndex = dataIndex + 1;
                        }

                    }

                    // Fills the placeholder with the mode code and count. The negative code is
                    // turned into a bit width later in BuildModules.
                    dTypes[polyModeAllocatedBitsA] = -this.Version;
                    dDataSizes[polyModeAllocatedBitsA] = polyModeDataSize;
                    polyModeDataSize = 0;
                }
            }

            dataModes = dTypes;
            dataSizes = dDataSizes;
            // dataLength is the bit capacity of the version BSegments_Encode picked, at the
            // current error correction level.
            dataLength = EC_ConfigTable[(int)this.ErrorCorrection, (int)computedQRCodeVer];

            return computedQRCodeVer;

        }

        /// <summary>
        /// Builds the whole symbol into Mask in a fixed order: bits, codewords and error
        /// correction, function patterns, data placement, masking, then format bits. Width and
        /// Height are set here to the matrix side.
        /// </summary>
        private void BuildModules()
        {
            this.requestedVersion = (int)this._qrCodeVersion;

            this.EncodeText(this.GetData());

            // A null EncodedData after EncodeText is reported as empty data.
            if (this.EncodedData == null)
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

            List<int> dataMode = new List<int>();
            List<int> dataSizes = new List<int>();
            int dataLength = 0;
            int eccLevel = (int)this.ErrorCorrection;
            int idx, minRow, minColumn, offsetLine, offsetCol, bitPos, bit_ID, lengthIndicator;

            // Auto uses the segment planner, and any exception from it becomes DATA_OVERFLOW. A
            // fixed version smaller than the computed one also overflows, while a larger one takes
            // its own capacity as dataLength.
            if (this.EncodingMode == QRCodeEncoding.Auto)
            {
                QRCodeVersion computedQRCodeVer = QRCodeVersion.Auto;
                try
                {
                    computedQRCodeVer = this.QRCodeVersionSegmentsEncoding(out dataMode, out dataSizes, out dataLength);

                }
                catch (Exception)
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }

                if (computedQRCodeVer == QRCodeVersion.Auto)
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

                if (this._qrCodeVersion == QRCodeVersion.Auto)
                {
                    this._qrCodeVersion = computedQRCodeVer;
                }
                else
                {
                    if (computedQRCodeVer > this._qrCodeVersion)
                    {
                        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                    }
                    else
                    {
                        dataLength = EC_ConfigTable[eccLevel, (int)this._qrCodeVersion];
                    }
                }
            }
            else
            {
                // Fixed encoding modes use the character-by-character planner, which does its own
                // version checks and may change EncodingMode.
                this._qrCodeVersion = this.QRCodeVersionAutoComputed(out dataMode, out dataSizes, out dataLength);
            }

            // Publishes the final version in the lookup table under a key read from resources.
            this.GetLookupTable().Add(EmbeddedResourceStrings.GetString(821067393), this._qrCodeVersion);

            int version = (int)this._qrCodeVersion;

            // Replace the mode markers by the number of bits of their length indicator
            for (idx = 0; idx < dataMode.Count; idx++)
            {
                // Placeholders get their width from LengthIndicatorBits for the final version,
                // while dataSizes already holds the run lengths. Example: a numeric run in version
                // 12 gets 12 bits, and an alphanumeric run in version 30 gets 13.
                if (dataMode[idx] < 0)
                {
                    if (dataMode[idx] == -2)
                        dataMode[idx] = this.LengthIndicatorBits(version, 2);
                    else if (dataMode[idx] == -1)
                        dataMode[idx] = this.LengthIndicatorBits(version, 1);
                    else if (dataMode[idx] == -3)
                        dataMode[idx] = this.LengthIndicatorBits(version, 3);
                    else if (dataMode[idx] == -4)
                        dataMode[idx] = this.LengthIndicatorBits(version, 4);
                }
            }

            StringBuilder strBit = new StringBuilder();

            for (idx = 0; idx < dataMode.Count; idx++)
            {
                // Each entry becomes dataMode[idx] binary digits of dataSizes[idx] through
                // ToBinary; the bit stream is kept as a string of '0' and '1' characters.
                strBit.Append(this.ToBinary(dataSizes[idx], dataMode[idx]));
            }

            // Terminator
            if (dataLength > strBit.Length)
            {
                // Runs only while the stream is shorter than the capacity. With four or more free
                // bits one resource string is appended; with fewer, a resource string is
                // left-padded with '0' to the number of free bits.
                if (dataLength - strBit.Length >= 4)
                {
                    strBit.Append(EmbeddedResourceStrings.GetString(821050861));
                }
                else if (dataLength - strBit.Length < 4)
                {
                    strBit.Append(EmbeddedResourceStrings.GetString(821036732).PadLeft(dataLength - strBit.Length, '0'));
                }
            }

            // Pads toward a multiple of eight with a '0'-padded resource string of width 8 minus
            // the remainder. Example: 77 bits leave remainder 5 and a target width of 3. The loop
            // below reads whole 8-character slices.
            int padNoBitsEnd = strBit.Length % 8;
            if (padNoBitsEnd > 0)
            {
                strBit.Append(EmbeddedResourceStrings.GetString(821036732).PadLeft(8 - padNoBitsEnd, '0'));
            }

            string boolString = strBit.ToString();

            for (idx = 0; idx < boolString.Length; idx += 8)
            {
                // Each 8-character slice is parsed as base 2 and appended to Buffer as one data
                // codeword.
                this.Buffer.Add(Convert.ToInt32(boolString.Substring(idx, 8), 2));
            }

            // Pad codewords
            int dataCodewordCount = dataLength / 8;

            // Fills the rest of the data codewords alternately with 236 and 17, starting with 236.
            // Example: 19 data codewords with 16 already in Buffer add 236, 17, 236.
            if (this.Buffer.Count < dataCodewordCount)
            {
                byte padByte1 = 236;
                byte padByte2 = 17;
                int padCount = dataCodewordCount - this.Buffer.Count;
                bool usePadByte1 = true;

                for (int currPaddingGroupIndex = 0; currPaddingGroupIndex < padCount; currPaddingGroupIndex++)
                {
                    if (usePadByte1)
                        this.Buffer.Add(padByte1);
                    else
                        this.Buffer.Add(padByte2);

                    usePadByte1 = !usePadByte1;
                }
            }

            int totalCodewords = TotalCodewords[version];

            ReedSolomonEncoder ecCode = new ReedSolomonEncoder();
            // 285 is the GF(256) primitive polynomial x^8 + x^4 + x^3 + x^2 + 1 used for QR error
            // correction.
            ecCode.InitField(285);

            // Example: version 5 at level index 2 reads row 18. A 3-entry row means one group and
            // a 6-entry row two groups.
            int[] qrcodeTable = BlockConfigTable[(version - 1) * 4 + eccLevel];
            int groupCount = qrcodeTable.Length / 3;

            int numberOfBlocks1 = 0;
            int block1Size = 0;
            int[] tmpBuffer2 = null;
            int blocksInGroup = 0;
            int currCol = 0;
            int[] dataCodewords = this.Buffer.ToArray();

            // numBlocks adds both groups' block counts. Data rows take their width from the second
            // group's data count when there are two groups, and EC rows from the first triple's EC
            // count.
            int numBlocks = (groupCount > 1 ? qrcodeTable[0] + qrcodeTable[3] : qrcodeTable[0]);
            int[,] dataBlockBuffer = new int[numBlocks, (groupCount > 1 ? qrcodeTable[4] : qrcodeTable[1])];
            int[,] ecBlockBuffer = new int[numBlocks, qrcodeTable[2]];

            // Every cell starts at -1, so that when the groups have different data lengths the
            // interleaving can skip cells a shorter block never filled.
            for (idx = 0; idx < numBlocks; idx++)
            {
                for (offsetCol = 0; offsetCol < dataBlockBuffer.GetLength(1); offsetCol++)
                {
                    dataBlockBuffer[idx, offsetCol] = -1;
                }
                for (offsetCol = 0; offsetCol < ecBlockBuffer.GetLength(1); offsetCol++)
                {
                    ecBlockBuffer[idx, offsetCol] = -1;
                }
            }

            // LOOP FOR EACH BLOCK, IN EACH GROUP COLLECT DATA, COMPUTE EC
            int blockCounterIndex = 0;
            // Blocks take consecutive slices of the data codewords. Example: triples {2, 15, 18,
            // 2, 16, 18} give four blocks holding data codewords 0-14, 15-29, 30-45 and 46-61.
            for (int currentGroup = 0; currentGroup < groupCount; currentGroup++)
            {
                blocksInGroup = qrcodeTable[currentGroup * 3];

                for (int blockIndex = 0; blockIndex < blocksInGroup; blockIndex++)
                {
                    // Indices 3g + 1 and 3g + 2 pick the data count and EC count of group g.
                    numberOfBlocks1 = qrcodeTable[currentGroup + 1 + currentGroup * 2];
                    block1Size = qrcodeTable[currentGroup + 2 + currentGroup * 2];
                    tmpBuffer2 = new int[numberOfBlocks1 + block1Size];

                    //Copy to the tmp var
                    Array.Copy(dataCodewords, currCol, tmpBuffer2, 0, numberOfBlocks1);
                    currCol += numberOfBlocks1;
                    // The generator is rebuilt for each block from its EC count. The EC codewords
                    // are read back from tmpBuffer2 at the positions after the data.
                    ecCode.InitGenerator(block1Size, 0);
                    ecCode.Encode(ref tmpBuffer2, numberOfBlocks1);


                    for (minColumn = 0; minColumn < numberOfBlocks1; minColumn++)
                    {
                        dataBlockBuffer[blockCounterIndex, minColumn] = tmpBuffer2[minColumn];
                    }

                    for (minColumn = 0; minColumn < block1Size; minColumn++)
                    {
                        ecBlockBuffer[blockCounterIndex, minColumn] = tmpBuffer2[numberOfBlocks1 + minColumn];
                    }

                    blockCounterIndex++;

                }

            }

            // Interleaves column by column: the first codeword of every block, then the second,
            // and so on, skipping -1 cells. All EC codewords follow in the same pattern after all
            // data.
            this.Codewords = new int[totalCodewords];
            idx = 0;

            for (minColumn = 0; minColumn < dataBlockBuffer.GetLength(1); minColumn++)
            {
                for (minRow = 0; minRow < numBlocks; minRow++)
                {
                    if (dataBlockBuffer[minRow, minColumn] > -1)
                    {
                        this.Codewords[idx] = dataBlockBuffer[minRow, minColumn];
                        idx++;
                    }
                }
            }

            for (minColumn = 0; minColumn < ecBlockBuffer.GetLength(1); minColumn++)
            {
                for (minRow = 0; minRow < numBlocks; minRow++)
                {

                    if (ecBlockBuffer[minRow, minColumn] > -1)
                    {
                        this.Codewords[idx] = ecBlockBuffer[minRow, minColumn];
                        idx++;

                    }
                }
            }

            // GetCharCountBits supplies the matrix side for the version. Mask starts all 0 (free);
            // the masking step treats cells at most 1 as data. Function cells use larger codes
            // whose low bit is the module value, such as 17, 33, 65 and 129 dark and 16, 32 and 64
            // light.
            int size = this.GetCharCountBits(version);

            this.Width = this.Height = size;
            this.Mask = new int[size * size];

            //Timing pattern
            bool b1 = true;
            for (offsetLine = 0; offsetLine < size; offsetLine++)
            {

                // Row 6 and column 6 alternate 17 and 16, starting with 17 at index 0. The finder
                // step runs afterwards and overwrites the parts inside its areas.
                this.Mask[6 * size + offsetLine] = (b1 ? 17 : 16);
                this.Mask[offsetLine * size + 6] = (b1 ? 17 : 16);
                b1 = !b1;
            }

            // The three finders sit at the corners (0, 0), (0, size - 7) and (size - 7, 0), in the
            // argument order used here.
            this.PlaceFinderPattern(ref this.Mask, size, 0, 0);
            this.PlaceFinderPattern(ref this.Mask, size, 0, size - 7);
            this.PlaceFinderPattern(ref this.Mask, size, size - 7, 0);

            //Aligment pattern
            if (version > 1)
            {

                // The n coordinates give n * n candidate centres. Pairs that land on the finder
                // corners (6, 6), (6, size - 7) and (size - 7, 6) are skipped. Example:
                // coordinates 6 and size - 7 give four pairs, three skipped, so one alignment
                // pattern.
                lengthIndicator = PATTERN_POSITION_TABLE[version - 1];

                for (offsetLine = 0; offsetLine < lengthIndicator; offsetLine++)
                {
                    for (offsetCol = 0; offsetCol < lengthIndicator; offsetCol++)
                    {
                        minRow = _aPatternPositions[(version - 2) * 7 + offsetLine];
                        minColumn = _aPatternPositions[(version - 2) * 7 + offsetCol];
                        if (minRow == 6 && minColumn == 6)
                            continue;
                        if (minRow == 6 && minColumn == size - 7)
                            continue;
                        if (minRow == size - 7 && minColumn == 6)
                            continue;

                        this.PlaceAlignmentPattern(ref this.Mask, size, minRow, minColumn);
                    }

                }
            }

            //Separators
            for (offsetLine = 0; offsetLine < 7; offsetLine++)
            {
                // Separators use value 8 on row and column 7 or size - 8 next to each finder,
                // written after the alignment patterns.
                this.Mask[7 * size + offsetLine] = 8;
                this.Mask[offsetLine * size + 7] = 8;
                this.Mask[7 * size + (size - 1 - offsetLine)] = 8;
                this.Mask[offsetLine * size + (size - 8)] = 8;
                this.Mask[(size - 8) * size + offsetLine] = 8;
                this.Mask[(size - 1 - offsetLine) * size + 7] = 8;
            }
            this.Mask[7 * size + 7] = 8;
            this.Mask[7 * size + (size - 8)] = 8;
            this.Mask[(size - 8) * size + 7] = 8;

            //Format information around the finder
            for (offsetLine = 0; offsetLine < 8; offsetLine++)
            {
                // Reserves the format cells with 64 so data placement skips them, leaving row and
                // column 6 to the timing pattern. writeFormatInformation later writes the real
                // bits here.
                if (offsetLine != 6)
                {
                    this.Mask[8 * size + offsetLine] = 64;
                    this.Mask[offsetLine * size + 8] = 64;
                }
                this.Mask[8 * size + (size - 1 - offsetLine)] = 64;
                this.Mask[(size - 1 - offsetLine) * size + 8] = 64;
            }
            this.Mask[8 * size + 8] = 64;

            //Dark module
            this.Mask[(size - 1 - 7) * size + 8] = 129;

            //Version information near top-right and bottom-left finders
            if (version >= 7)
            {
                string versionInfoStr;


                // From version 7 the 18 version bits are read from the string's last character
                // backwards, three per step. They fill rows size - 11 to size - 9, columns 0 to 5,
                // and the transposed block in rows 0 to 5; readBit stores 33 or 32.
                versionInfoStr = this.GetVersionInformation(version);
                bitPos = 17;
                for (offsetLine = 0; offsetLine < 6; offsetLine++)
                {
                    this.Mask[(size - 11) * size + offsetLine] = this.readBit(versionInfoStr[bitPos]);
                    this.Mask[(size - 10) * size + offsetLine] = this.readBit(versionInfoStr[bitPos - 1]);
                    this.Mask[(size - 9) * size + offsetLine] = this.readBit(versionInfoStr[bitPos - 2]);

                    this.Mask[offsetLine * size + (size - 11)] = this.readBit(versionInfoStr[bitPos]);
                    this.Mask[offsetLine * size + (size - 10)] = this.readBit(versionInfoStr[bitPos - 1]);
                    this.Mask[offsetLine * size + (size - 9)] = this.readBit(versionInfoStr[bitPos - 2]);
                    bitPos = bitPos - 3;

                }
            }

            // The codewords as one string of binary digits, consumed one character per free cell.
            string hString = this.GetHexaString();

            //Place the data bits
            bit_ID = 0;
            bool continueLoop = true;
            int cCol = 0;
            int currRowTemp = size - 1;
            bool goneBackward = true;

            // Zigzag placement: pairs of columns from the right edge, right column first in each
            // row, moving up on the first pair and reversing at each edge. At column 6 the pair
            // moves to 5 and 4, so later pairs are 3/2 and 1/0. Only cells still 0 get bits, and
            // cells left after the string runs out stay 0.
            for (idx = size - 1; idx >= 0; idx = idx - 2)
            {

                if (idx == 6)
                    idx = idx - 1;

                while (continueLoop)
                {
                    if (currRowTemp >= 0)
                    {

                        if (this.Mask[idx + currRowTemp * size] == 0)
                        {
                            if (bit_ID < hString.Length)
                            {
                                this.Mask[idx + currRowTemp * size] = this.BitValue(hString[bit_ID]);
                            }

                            bit_ID++;
                        }

                        cCol = idx - 1;
                        if (cCol >= 0 && this.Mask[cCol + currRowTemp * size] == 0)
                        {
                            if (bit_ID < hString.Length)
                            {
                                this.Mask[cCol + currRowTemp * size] = this.BitValue(hString[bit_ID]);
                            }

                            bit_ID++;
                        }
                    }

                    //Compute next row
                    if (goneBackward)
                    {
                        currRowTemp--;
                    }
                    else
                    {
                        currRowTemp++;
                    }

                    // Check for turning
                    if (currRowTemp < 0)
                    {
                        // Leaving the top makes the next pair start at row 0 moving down; leaving
                        // the bottom makes it start at the last row moving up.
                        goneBackward = false;
                        continueLoop = false;
                    }

                    if (currRowTemp >= size)
                    {
                        goneBackward = true;
                        continueLoop = false;
                    }

                }
                if (goneBackward)
                {
                    currRowTemp = size - 1;
                }
                else
                {
                    currRowTemp = 0;
                }

                if (!continueLoop)
                    continueLoop = true;

            }

            // Returns the mask index 0-7 it applied to the data cells.
            int maskX = this.FormatBitsMaskAutoComputed(ref this.Mask, size, this._qrCodeMask);

            // Example: level index 1 with mask 5 selects formatCode[13].
            int mask = eccLevel * 8 + maskX;

            string formatBits = formatCode[mask];

            // Writes both copies of the 15 format bits over the 64 placeholders.
            this.writeFormatInformation(ref this.Mask, size, formatBits);
        }

        /// <summary>
        /// Stores in Buffer1, per data cell, a bit k set when mask pattern k flips that cell. When
        /// toMask is Auto all eight masked results are scored; the chosen pattern's cells are then
        /// toggled in matrix. A fixed mask computes only its own bit and skips scoring.
        /// </summary>
        private int FormatBitsMaskAutoComputed(ref int[] matrix, int size, QRCodeMask toMask)

        {
            int result;
            int[] tmpResult;
            int offsetLine;
            int offsetCol;

            int[] Buffer1 = new int[size * size];
            int[] Buffer2 = new int[size * size];

            tmpResult = new int[8];

            //Mask formation
            for (offsetLine = 0; offsetLine < size; offsetLine++)
            {
                for (offsetCol = 0; offsetCol < size; offsetCol++)
                {
                    // Only cells at most 1 get mask bits, so function cells keep Buffer1 at 0 and
                    // are never toggled.
                    if (matrix[offsetLine * size + offsetCol] <= 1)
                    {
                        // Conditions by bit, with row i and column j: 0 (i+j) even; 1 i even; 2 j
                        // divisible by 3; 3 (i+j) divisible by 3; 4 (i/2 + j/3) even; 5 ij mod 2 +
                        // ij mod 3 zero; 6 that sum even; 7 (i+j) mod 2 + ij mod 3 even.
                        if (((offsetLine + offsetCol) % 2) == 0)
                        {

                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask0)
                                Buffer1[offsetLine * size + offsetCol] |= 1;
                        }
                        if ((offsetLine % 2) == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask1)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 1;
                        }

                        if ((offsetCol % 3) == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask2)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 2;
                        }

                        if ((offsetLine + offsetCol) % 3 == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask3)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 3;
                        }

                        if (((offsetLine / 2 + offsetCol / 3) % 2) == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask4)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 4;
                        }

                        if (((offsetLine * offsetCol) % 2) + (offsetLine * offsetCol) % 3 == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask5)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 5;
                        }

                        if (((((offsetLine * offsetCol) % 2) + (offsetLine * offsetCol) % 3) % 2) == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask6)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 6;
                        }

                        if (((((offsetLine + offsetCol) % 2) + (offsetLine * offsetCol) % 3) % 2) == 0)
                        {
                            if (toMask == QRCodeMask.Auto || toMask == QRCodeMask.Mask7)
                                Buffer1[offsetLine * size + offsetCol] |= 1 << 7;
                        }
                    }
                }
            }

            Int32 returnVal;

            if (toMask == QRCodeMask.Auto)
            {


                // XOR with 255 on dark data cells makes bit k of Buffer2 the cell value after mask
                // k; other cells copy Buffer1. Example: a dark cell flipped only by patterns 0 and
                // 3 has Buffer1 9 and Buffer2 246.
                for (offsetLine = 0; offsetLine < size; offsetLine++)
                {
                    for (offsetCol = 0; offsetCol < size; offsetCol++)
                    {
                        if (matrix[offsetLine * size + offsetCol] == 1)
                        {
                            returnVal = 255;
                        }
                        else
                        {
                            returnVal = 0;
                        }
                        Buffer2[offsetLine * size + offsetCol] = Buffer1[offsetLine * size + offsetCol] ^ returnVal;
                    }
                }


                for (result = 0; result < 8; result++)
                    tmpResult[result] = FormatBitsMaskComputePenalty(ref Buffer2, size, result);

                // The lowest penalty wins. On a tie the lower mask index stays, because the
                // comparison is strict.
                result = 0;
                var minScore = tmpResult[0];

                for (var i = 1; i < 8; i++)
                {

                    if (tmpResult[i] < minScore)
                    {
                        result = i;
                        minScore = tmpResult[i];

                    }
                }
            }
            else
            {
                // A fixed mask index is its enum value minus one; the switch below tests that
                // index's bit in Buffer1.
                result = (int)toMask - 1;
            }
            // Mask any data as requested


            for (offsetLine = 0; offsetLine < size; offsetLine++)
            {
                for (offsetCol = 0; offsetCol < size; offsetCol++)
                {
                    bool cond = false;
                    // Case k tests bit 1 << k, that is, whether the chosen pattern flips this
                    // cell.
                    switch (result)
                    {
                        case 0:

                            if ((Buffer1[offsetLine * size + offsetCol] & 1) != 0)
                            {
                                cond = true;
                            }
                            break;

                        case 1:

                            if ((Buffer1[offsetLine * size + offsetCol] & 2) != 0)
                            {
                                cond = true;
                            }
                            break;

                        case 2:

                            if ((Buffer1[offsetLine * size + offsetCol] & 4) != 0)
                            {
                                cond = true;
                            }
                            break;

                        case 3:

                            if ((Buffer1[offsetLine * size + offsetCol] & 8) != 0)

                            {
                                cond = true;

                            }
                            break;

                        case 4:

                            if ((Buffer1[offsetLine * size + offsetCol] & 16) != 0)

                            {
                                cond = true;

                            }
                            break;

                        case 5:

                            if ((Buffer1[offsetLine * size + offsetCol] & 32) != 0)

                            {
                                cond = true;

                            }
                            break;

                        case 6:

                            if ((Buffer1[offsetLine * size + offsetCol] & 64) != 0)

                            {
                                cond = true;

                            }
                            break;

                        case 7:

                            if ((Buffer1[offsetLine * size + offsetCol] & 128) != 0)

                            {
                                cond = true;

                            }
                            break;
                    }

                    if (cond)
                    {
                        // The toggle is limited to data cells, switching 0 and 1 only.
                        if (matrix[offsetLine * size + offsetCol] <= 1)
                        {
                            if ((matrix)[offsetLine * size + offsetCol] == 1)
                            {
                                matrix[offsetLine * size + offsetCol] = 0;
                            }
                            else
                            {
                                matrix[offsetLine * size + offsetCol] = 1;
                            }
                        }
                    }

                }

            }

            return result;
        }

        /// <summary>
        /// Scores one mask from the bit-packed Buffer2 cells. It extracts bit maskVal into a 0/1
        /// grid, then adds run, finder-like and dark-ratio penalties; a lower total is better. Here
        /// bitIndex = x * size + y, so x is the row and y the column.
        /// </summary>
        private int FormatBitsMaskComputePenalty(ref int[] matrix, int size, int maskVal)

        {

            int x, y, bitIndex, masku, runLength;
            byte current;
            byte[] tmpArr = new byte[size * size];

            int totalCount = 0;

            for (y = 0; y < size; y++)
            {
                for (x = 0; x < size; x++)
                {
                    bitIndex = x * size + y;

                    switch (maskVal)
                    {
                        case 0:
                            if ((matrix[bitIndex] & 1) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 1:
                            if ((matrix[bitIndex] & (1 << 1)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 2:
                            if ((matrix[bitIndex] & (1 << 2)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 3:
                            if ((matrix[bitIndex] & (1 << 3)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 4:
                            if ((matrix[bitIndex] & (1 << 4)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 5:
                            if ((matrix[bitIndex] & (1 << 5)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 6:
                            if ((matrix[bitIndex] & (1 << 6)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;

                        case 7:
                            if ((matrix[bitIndex] & (1 << 7)) != 0)
                                tmpArr[bitIndex] = 1;
                            break;
                    }
                }
            }

            // Compute penalty part 1 / Check N1 vertical
            for (y = 0; y < size; y++)
            {
                // Walks each column top to bottom. The counter starts at 0 on the first cell and
                // goes back to 0 when the value changes. A counter above 5 at a change or at the
                // column end adds 3 plus the counter. Example: a column starting with seven 0s
                // then a 1 adds 10.
                current = tmpArr[y];
                runLength = 0;

                for (x = 0; x < size; x++)
                {
                    if (tmpArr[x * size + y] == current)
                    {
                        runLength++;
                    }
                    else
                    {
                        if (runLength > 5)
                            totalCount += 3 + runLength;

                        runLength = 0;
                        current = tmpArr[x * size + y];
                    }
                }

                if (runLength > 5)
                    totalCount += 3 + runLength;
            }

            // Check N1 horizontal
            for (x = 0; x < size; x++)
            {
                // Same counting along each row, left to right.
                current = tmpArr[x * size];
                runLength = 0;

                for (y = 0; y < size; y++)
                {
                    if (tmpArr[x * size + y] == current)
                    {
                        runLength++;
                    }
                    else
                    {
                        if (runLength > 5)
                            totalCount += 3 + runLength;

                        runLength = 0;
                        current = tmpArr[x * size + y];
                    }
                }

                if (runLength > 5)
                    totalCount += 3 + runLength;
            }

            //Penalty part 2 - finder-like patterns
            for (y = 0; y < size; y++)
            {
                // Each 7-cell vertical window starting at rows 0 to size - 8 is packed into 7
                // bits, first cell highest. The value 93 (binary 1011101,
                // dark-light-dark-dark-dark-light-dark) adds 40.
                for (x = 0; x < size - 7; x++)
                {
                    masku = 0;
                    if (tmpArr[x * size + y] == 1)
                        masku += 64;
                    if (tmpArr[(x + 1) * size + y] == 1)
                        masku += 32;
                    if (tmpArr[(x + 2) * size + y] == 1)
                        masku += 16;
                    if (tmpArr[(x + 3) * size + y] == 1)
                        masku += 8;
                    if (tmpArr[(x + 4) * size + y] == 1)
                        masku += 4;
                    if (tmpArr[(x + 5) * size + y] == 1)
                        masku += 2;
                    if (tmpArr[(x + 6) * size + y] == 1)
                        masku += 1;

                    if (masku == 93)
                        totalCount += 40;
                }
            }

            // Same window test along each row.
            for (x = 0; x < size; x++)
            {
                for (y = 0; y < size - 7; y++)
                {
                    masku = 0;

                    if (tmpArr[x * size + y] == 1)
                        masku += 64;
                    if (tmpArr[x * size + y + 1] == 1)
                        masku += 32;
                    if (tmpArr[x * size + y + 2] == 1)
                        masku += 16;
                    if (tmpArr[x * size + y + 3] == 1)
                        masku += 8;
                    if (tmpArr[x * size + y + 4] == 1)
                        masku += 4;
                    if (tmpArr[x * size + y + 5] == 1)
                        masku += 2;
                    if (tmpArr[x * size + y + 6] == 1)
                        masku += 1;

                    if (masku == 93)
                        totalCount += 40;
                }
            }

            //  Penalty part 3 - Ratio of dark modules
            int counter = 0;
            for (y = 0; y < size; y++)
            {
                for (x = 0; x < size; x++)
                {

                    if (tmpArr[x * size + y] == 1)
                        counter++;
                }
            }

            // Dark share in whole percent, truncated; each full 5 points away from 50 adds 10.
            // Example: 58 percent gives (58 - 50) / 5 = 1, so 10 points, and 42 percent gives (100
            // - 42 - 50) / 5 = 1 as well.
            int counter2 = 100 * counter / (size * size);
            int atu;
            if (counter2 <= 50)
            {
                atu = (100 - counter2 - 50) / 5;
            }
            else
            {
                atu = (counter2 - 50) / 5;

            }

            totalCount += 10 * atu;

            return totalCount;

        }

        /// <summary>
        /// Writes each of the 15 format characters to two cells: a side cell from the xpos/ypos
        /// tables and a down cell on row 8 or column 8. Bit idx comes from formatBits[14 - idx], so
        /// idx 0 uses the last character. A '1' writes 65 and any other character 64.
        /// </summary>
        private void writeFormatInformation(ref int[] matrix, int size, string formatBits)
        {

            int idx, side, down;

            for (idx = 0; idx < 15; idx++)
            {
                side = xpos[idx] + ypos[idx] * size;

                // idx 0-7 run along row 8 leftward from column size - 1, and idx 8-14 run down
                // column 8 from row size - 7. Example: at size 21, idx 8 lands on row 14 and idx
                // 14 on row 20.
                if (idx <= 7)
                {
                    down = size - 1 - idx + 8 * size;
                }
                else
                {
                    down = size * (size - (15 - idx)) + 8;
                }

                if (formatBits[14 - idx] == '1')
                {
                    matrix[side] = matrix[down] = (64 + 1);
                }
                else
                {
                    matrix[side] = matrix[down] = 64;
                }

            }
        }

        /// <summary>
        /// Concatenates ToBinary(codeword, 8) for each entry of Codewords, in their interleaved
        /// order.
        /// </summary>
        private string GetHexaString()
        {

            StringBuilder originalBinString = new StringBuilder();
            foreach (int x in this.Codewords)
            {

                originalBinString.Append(this.ToBinary(x, 8));
            }
            return originalBinString.ToString();

        }

        /// <summary>
        /// Used for version information cells: 33 for '1' and 32 for any other character, with the
        /// low bit as the module value.
        /// </summary>
        private int readBit(char bt)
        {
            char bitN = bt;
            if (bitN == '1')
                return 33;
            return 32;
        }

        /// <summary>
        /// Count field width per mode code (2 numeric, 1 alphanumeric, 3 byte, any other as Kanji)
        /// in three version ranges. Versions 1-9 give 10/9/8/8, 10-26 give 12/11/16/10 and 27-40
        /// give 14/13/16/12. Versions outside 1-40 return -1.
        /// </summary>
        private int LengthIndicatorBits(int version, int encoding)
        {
            if (version >= 1 && version <= 9)
            {
                if (encoding == 2)
                    return 10;
                if (encoding == 1)
                    return 9;
                return 8;
            }

            if (version >= 10 && version <= 26)
            {
                if (encoding == 2)
                    return 12;
                if (encoding == 1)
                    return 11;
                if (encoding == 3)
                    return 16;
                return 10;
            }

            if (version >= 27 && version <= 40)
            {
                if (encoding == 2)
                    return 14;
                if (encoding == 1)
                    return 13;
                if (encoding == 3)
                    return 16;
                return 12;
            }

            return -1;
        }

        /// <summary>
        /// Picks the mode code for the character at dataIndex from the current mode held in
        /// Version, with -1 meaning none. Byte leaves only for Kanji or long enough alphanumeric or
        /// digit runs. Alphanumeric leaves for Kanji, byte characters or 13 digits. Any other
        /// current value lets the character's class decide, with FNC1 counted as alphanumeric. The
        /// order of the tests settles characters that fit several classes.
        /// </summary>
        private int ComputeQRCodeEncoding(int dataIndex)
        {
            int c = this.EncodedData[dataIndex];

            // With no current mode, a character failing the first three tests gets numeric without
            // a digit check.
            if (this.Version == -1)
            {
                if (this.IsByteModeChar(c))
                    return 3;
                if (this.IsKanji(c))
                    return 4;
                if (this.IsAlphanumericSymbol(c))
                    return 1;
                return 2;
            }

            if (this.Version == 3)
            {
                if (this.IsKanji(c))
                    return 4;
                if (this.ShouldSwitchToAlphanumeric(dataIndex))
                    return 1;
                if (this.ShouldSwitchToNumericFromByte(dataIndex))
                    return 2;
                return 3;
            }

            if (this.Version == 1)
            {
                if (this.IsKanji(c))
                    return 4;
                if (this.IsByteModeChar(c))
                    return 3;
                if (this.ShouldSwitchToNumericFromAlphanumeric(dataIndex))
                    return 2;
                return 1;
            }

            if (this.Version == 4)
            {
                if (this.IsKanji(c))
                    return 4;
                if (this.IsByteModeChar(c))
                    return 3;
                if (this.IsAlphanumericSymbol(c) || c == FNC1)
                    return 1;
                if (this.IsNumericChar(c))
                    return 2;
                return 3;
            }

            if (this.IsKanji(c))
                return 4;
            if (this.IsByteModeChar(c))
                return 3;
            if (this.IsAlphanumericSymbol(c) || c == FNC1)
                return 1;
            return 2;
        }

        /// <summary>
        /// True when at least 11 consecutive alphanumeric symbols start at dataIndex. Counting
        /// stops at 11, and the end of EncodedData also stops it. Example: 10 symbols followed by
        /// one that fails the test give false.
        /// </summary>
        private bool ShouldSwitchToAlphanumeric(int dataIndex)
        {
            int count = 0;
            for (int idx = dataIndex; idx < this.EncodedData.Length; idx++)
            {
                if (count >= 11 || !this.IsAlphanumericSymbol(this.EncodedData[idx]))
                    break;
                count++;
            }
            return count >= 11;
        }

        /// <summary>
        /// Leaving byte for numeric needs 6 digits in a row; leaving alphanumeric needs 13.
        /// </summary>
        private bool ShouldSwitchToNumericFromByte(int dataIndex)
        {
            return this.HasNumericRun(dataIndex, 6);
        }

        private bool ShouldSwitchToNumericFromAlphanumeric(int dataIndex)
        {
            return this.HasNumericRun(dataIndex, 13);
        }

        /// <summary>
        /// Counts consecutive digits from dataIndex, stopping at length or at the end of
        /// EncodedData. Example: "12345A" with length 6 counts 5 and returns false.
        /// </summary>
        private bool HasNumericRun(int dataIndex, int length)
        {
            int count = 0;
            for (int idx = dataIndex; idx < this.EncodedData.Length; idx++)
            {
                if (count >= length || !this.IsNumericChar(this.EncodedData[idx]))
                    break;
                count++;
            }
            return count >= length;
        }

        /// <summary>
        /// Counts the modules left for data and error correction in a symbol of side 4 * version +
        /// 17, after fixed subtractions. Example: version 1 gives 441 - 192 - 31 - 10 = 208, and
        /// version 2 gives 625 - 192 - 31 - 18 - 25 = 359. Versions outside 1-40 throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private int GetRawDataModules(int version)
        {
            if (version < 1 || version > 40)
                throw new ArgumentOutOfRangeException(EmbeddedResourceStrings.GetString(821067421));

            int size = version * 4 + 17;
            int result = size * size;
            result -= 192;
            result -= 31;
            result -= (size - 16) * 2;

            if (version < 2)
                return result;

            // alignCount is 2 below version 7 and grows by one every 7 versions. Example: version
            // 7 gives 3, removing 4 * 25 = 100 and 1 * 2 * 20 = 40, plus 36 more from version 7
            // on.
            int alignCount = version / 7 + 2;
            result -= (alignCount - 1) * (alignCount - 1) * 25;
            result -= (alignCount - 2) * 2 * 20;

            if (version >= 7)
                result -= 36;

            return result;
        }

        private int RequiredECC(int version, int ecLevel)
        {
            // Raw codewords (modules / 8, truncated) minus the product of the two table entries
            // for this level and version. BSegments_Encode multiplies the result by 8 to get its
            // bit capacity.
            return (this.GetRawDataModules(version) / 8 - this.ECTableConfig[ecLevel, version] * this.eccGroupConfig[ecLevel, version]);
        }

        /// <summary>
        /// Bit length of an ECI designator for assignment indx: 8 up to 127, 16 up to 16383,
        /// otherwise 24. These match the 1+7, 2+14 and 3+21 splits the planners write.
        /// </summary>
        private int NumberOfBitsForLengthIndicator(int indx)
        {
            var b = indx;
            if (b <= 127)
            {
                return 8;
            }
            else if (b <= 16383)
            {
                return 16;
            }
            else
            {
                return 24;
            }
        }

        /// <summary>
        /// Searches versions 1 to 40 for the first whose capacity holds the segments' bit length.
        /// Modes are planned again only at versions 1, 10 and 27, where count widths change, and
        /// are reused in between. A length of -1 from ComputeBitLength never fits. Past version 40
        /// a plain Exception is thrown, whose resource message adds the used and available bits
        /// when the length was known.
        /// </summary>
        internal List<EncodedSegment> BSegments_Encode(int[] data, int ecLevel, out int version)
        {
            version = -1;
            List<EncodedSegment> segments = null;
            int usedBits;
            int minVersion = 1;
            int maxVersion = 40;
            string message;
            int currVersion = minVersion;

            while (true)
            {
                if (currVersion == minVersion || currVersion == 10 || currVersion == 27)
                {
                    RssTableSet[] charModes = this.ComputeSegmentModes(data, currVersion);
                    segments = this.SplitIntoSegments(data, charModes);
                }

                int capacityBits = this.RequiredECC(currVersion, ecLevel) * 8;
                usedBits = EncodedSegment.ComputeBitLength(segments, currVersion);

                if (usedBits != -1 && usedBits <= capacityBits)
                {
                    version = currVersion;
                    return segments;
                }

                if (currVersion >= maxVersion)
                {
                    message = EmbeddedResourceStrings.GetString(821067451);
                    if (usedBits != -1)
                    {
                        message = EmbeddedResourceStrings.GetString(821067474) + usedBits.ToString() + EmbeddedResourceStrings.GetString(821067503) + capacityBits.ToString() + EmbeddedResourceStrings.GetString(821067267);
                    }
                    throw new Exception(message);
                }

                currVersion++;
            }
        }

        /// <summary>
        /// Dynamic programming with costs in sixths of a bit, so alphanumeric's 5.5 bits and
        /// numeric's 10/3 bits stay whole numbers. prevCosts[m] is the cheapest cost so far for a
        /// path ending in mode m. charModes[i, m] records which mode character i used on that path,
        /// and the cheapest final mode is traced backwards into one mode per position.
        /// </summary>
        private RssTableSet[] ComputeSegmentModes(int[] data, int version)
        {
            RssTableSet[] modes = new RssTableSet[] { RssTableSet.ThirdTable, RssTableSet.SecondTable, RssTableSet.FirstTable, RssTableSet.FourthTable, RssTableSet.FifthTable, RssTableSet.SixthTable };
            int modeCount = modes.Length;
            int dataIndex, toMode, fromMode, i, c, newCost;

            int[] headCosts = new int[modeCount];
            for (i = 0; i < modeCount; i++)
            {
                // A segment start costs the 4-bit mode indicator plus this version's count width,
                // times six. Example: width 9 gives (4 + 9) * 6 = 78.
                headCosts[i] = (4 + modes[i].GetWidth(version)) * 6;
            }

            // A null entry marks a mode that cannot take the character at that position. The
            // matching cost stays 0, so null is what tells such states apart.
            RssTableSet[,] charModes = new RssTableSet[data.Length, modeCount];
            // Starting from the head costs charges the first character as if each mode's segment
            // had just begun.
            int[] prevCosts = (int[])headCosts.Clone();
            int[] currCosts;

            for (dataIndex = 0; dataIndex < data.Length; dataIndex++)
            {
                c = data[dataIndex];
                currCosts = new int[modeCount];

                // FNC1 and ECI markers and kanji (8 bits per value) can never sit in a byte
                // segment; FNC1 is accepted by alphanumeric only after the first position.
                if (c != FNC1 && c != ECI && !this.IsKanji(c))
                {
                    // Per-character costs in sixths: byte 48 (8 bits), alphanumeric 33, numeric
                    // 20, Kanji 78 (13 bits), ECI its designator length times six, and a leading
                    // FNC1 nothing.
                    currCosts[0] = prevCosts[0] + 48;
                    charModes[dataIndex, 0] = modes[0];
                }

                if (this.IsAlphanumeric(c) || (c == FNC1 && dataIndex > 0))
                {
                    currCosts[1] = prevCosts[1] + 33;
                    charModes[dataIndex, 1] = modes[1];
                }

                if (this.IsNumericChar(c))
                {
                    currCosts[2] = prevCosts[2] + 20;
                    charModes[dataIndex, 2] = modes[2];
                }

                if (this.IsKanji(c))
                {
                    currCosts[3] = prevCosts[3] + 78;
                    charModes[dataIndex, 3] = modes[3];
                }

                if (c == ECI)
                {
                    currCosts[4] = prevCosts[4] + this.NumberOfBitsForLengthIndicator(this.EciAssignments[dataIndex]) * 6;
                    charModes[dataIndex, 4] = modes[4];
                }

                if (c == FNC1 && dataIndex == 0)
                {
                    currCosts[5] = prevCosts[5];
                    charModes[dataIndex, 5] = modes[5];
                }

                for (toMode = 0; toMode < modeCount; toMode++)
                {
                    for (fromMode = 0; fromMode < modeCount; fromMode++)
                    {
                        // A switch rounds the source cost up to whole bits, (cost + 5) / 6 * 6,
                        // and adds the target's head cost. It replaces the target only when the
                        // target cannot take the character or the switch is cheaper. Example: 33
                        // rounds to 36.
                        newCost = (currCosts[fromMode] + 5) / 6 * 6 + headCosts[toMode];
                        if (charModes[dataIndex, fromMode] != null)
                        {
                            if (charModes[dataIndex, toMode] == null || newCost < currCosts[toMode])
                            {
                                currCosts[toMode] = newCost;
                                charModes[dataIndex, toMode] = modes[fromMode];
                            }
                        }
                    }
                }

                prevCosts = currCosts;
            }

            // Picks the cheapest final mode, the earliest in array order on ties. Walking back,
            // each position takes the mode stored under the current mode, which then becomes the
            // mode looked up at the position before.
            RssTableSet bestMode = null;
            int bestCost = 0;
            for (i = 0; i < modeCount; i++)
            {
                if (bestMode == null || prevCosts[i] < bestCost)
                {
                    bestCost = prevCosts[i];
                    bestMode = modes[i];
                }
            }

            RssTableSet[] result = new RssTableSet[data.Length];
            for (dataIndex = result.Length - 1; dataIndex >= 0; dataIndex--)
            {
                for (i = 0; i < modeCount; i++)
                {
                    if (modes[i] == bestMode)
                    {
                        bestMode = charModes[dataIndex, i];
                        result[dataIndex] = bestMode;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Groups consecutive positions with the same planned mode into one segment sized by the
        /// run length. An ECI segment is created from the assignment at the run's start, and an
        /// FNC1 segment carries no length. Empty data throws ArgumentOutOfRangeException before
        /// charModes[0] is read.
        /// </summary>
        private List<EncodedSegment> SplitIntoSegments(int[] data, RssTableSet[] charModes)
        {
            if (data.Length == 0)
                throw new ArgumentOutOfRangeException(EmbeddedResourceStrings.GetString(821067287), EmbeddedResourceStrings.GetString(821067290));

            List<EncodedSegment> segments = new List<EncodedSegment>();
            RssTableSet currMode = charModes[0];
            int start = 0;
            int idx = 1;

            while (true)
            {
                // A run ends at a mode change or at the end of data, and the last run is added
                // before returning. Example: ThirdTable twice followed by FirstTable three times
                // gives CreateByteSegment(2) and CreateDigitSegment(3).
                if (idx >= data.Length || charModes[idx] != currMode)
                {
                    if (currMode == RssTableSet.ThirdTable)
                        segments.Add(EncodedSegment.CreateByteSegment(idx - start, false));
                    else if (currMode == RssTableSet.FirstTable)
                        segments.Add(EncodedSegment.CreateDigitSegment(idx - start, false));
                    else if (currMode == RssTableSet.SecondTable)
                        segments.Add(EncodedSegment.CreatePairSegment(idx - start, false));
                    else if (currMode == RssTableSet.FourthTable)
                        segments.Add(EncodedSegment.CreateAlphanumericSegment(idx - start, false));
                    else if (currMode == RssTableSet.FifthTable)
                        segments.Add(EncodedSegment.CreateLengthSegment(this.EciAssignments[start], false));
                    else if (currMode == RssTableSet.SixthTable)
                        segments.Add(EncodedSegment.CreateEndSegment(false));

                    if (idx >= data.Length)
                        return segments;

                    currMode = charModes[idx];
                    start = idx;
                }

                idx++;
            }
        }

    }
