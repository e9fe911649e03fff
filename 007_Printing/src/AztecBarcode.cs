/*
 * Builds an Aztec 2D barcode as a grid of module values, then turns the dark modules into drawing
 * elements. InitializeLayout checks the input and calls DrawSymbol, which calls BuildMatrix.
 * BuildMatrix parses the data string into byte values and escape markers, then packs them into a
 * bit string using the Upper/Lower/Mixed/Punct/Digit and binary-shift scheme. It sizes the symbol
 * against layersInfo, cuts the bits into stuffed codewords, adds Reed-Solomon parity and writes
 * finder, orientation marks, reference grid, mode message and data into the matrix. The matrix,
 * codewords, symbolIndex and the upperBits/lowerBits arrays are instance state handed from step to
 * step, so each step relies on the previous one having run in the same build. When the data is
 * empty but an ECI code in 0..255 is set, BuildMatrix produces an 11x11 symbol that carries only
 * that code in its mode message.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the settings made through the Get/Set methods plus the intermediate state of one build. A
/// build starts in InitializeLayout and ends with bar boxes or spacer elements added through the
/// base class.
/// </summary>
internal class AztecBarcode : BarcodeSymbology2 {
    private double positionY;
    private double positionX;
    /// <summary>
    /// Width and height of one square module. Every drawn box is placed at a multiple of it, and
    /// the constructor sets it to 0.02.
    /// </summary>
    private double moduleSize;
    /// <summary>
    /// One row per symbol size, selected by symbolIndex. Column 0 is the layer count written into
    /// the mode message, 1 the matrix side in modules, 2 the total codeword count from which the
    /// parity count is derived, 3 the codeword width in bits, and 4 the bit capacity tested against
    /// the data. Rows are ordered by growing capacity.
    /// </summary>
    private static readonly int[,] layersInfo;
    /// <summary>
    /// 32 rows keyed by the codeword in column 0. Columns 1 to 5 hold the value that codeword
    /// stands for in the Upper, Lower, Mixed, Punct and Digit schemes, which EncodeHighLevel
    /// numbers 1 to 5. -1 marks an empty cell.
    /// </summary>
    private static readonly int[,] charsetTable;
    /// <summary>
    /// Requested size. Its default value 0 lets BuildMatrix search for the smallest row that fits;
    /// any other value selects layersInfo row format minus 1 and fails if that row is too small.
    /// </summary>
    private Neodynamic.SDK.Printing.AztecCodeFormat format;
    /// <summary>
    /// Output of ParseEscapedText: byte values 0..255 plus the markers 1001 for FNC1 and 1002 for
    /// structured append. EncodeHighLevel consumes it.
    /// </summary>
    private int[] codewords;
    /// <summary>
    /// Row of layersInfo chosen for the current build. It also decides compact versus full through
    /// IsCompactFormat, so it must be set before BuildModeMessage and FillMatrix run.
    /// </summary>
    private int symbolIndex;
    /// <summary>
    /// Module grid: 0 light, 1 dark, and 2 and 3 for reference-grid modules, which DrawSymbol draws
    /// as light and dark respectively. The placement methods test for 2 and 3 to step over grid
    /// lines.
    /// </summary>
    private int[,] matrix = null;
    /// <summary>
    /// Filled by SplitCodewords: for each bit pair of each codeword, the first bit goes here and
    /// the second goes into lowerBits at the same index, so both arrays have the same length.
    /// </summary>
    private char[] upperBits;
    private char[] lowerBits;
    // Encoding used to convert the data string into bytes
    private System.Text.Encoding byteConvertEncoding;
    // Indicates whether or not substitution character ~ sequences are enabled. Default value is false
    protected bool EscapeSequencesEnabled;
    /// <summary>
    /// Percentage of the symbol reserved for parity. BuildMatrix divides by 100 minus this value,
    /// so the setter keeps it within 1..99.
    /// </summary>
    private int errorCorrection = 23;
    /// <summary>
    /// -1 means no ECI. A value in 0..255 lets an empty data string still produce an ECI-only
    /// symbol.
    /// </summary>
    private int eciCode = -1;
    // Structured append symbol sequence indicators, keyed by codeword position
    protected System.Collections.Generic.Dictionary<int, int> embeddedEcis = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Keeps the name last given to SetEncodingName even when the encoding lookup falls back to the
    /// default.
    /// </summary>
    private string encodingName = ResourceStrings2.GetString(1460770994);

    /// <summary>
    /// Uses the same resource string as the encodingName initializer, so the stored name and
    /// byteConvertEncoding agree until SetEncodingName is called.
    /// </summary>
    public AztecBarcode() {
        this.moduleSize = 0.02;
        this.positionX = 0D;
        this.byteConvertEncoding = System.Text.Encoding.GetEncoding(ResourceStrings2.GetString(1460770994));
    }

    /// <summary>
    /// Builds the two lookup tables once for the type. No method in this class writes to them
    /// afterwards; they are only read by row and column index.
    /// </summary>
    static AztecBarcode() {
        int[,] layerRows = {
            {
                1,
                15,
                17,
                6,
                102,
                13,
                12,
                6
            },
            {
                1,
                19,
                21,
                6,
                126,
                18,
                15,
                8
            },
            {
                2,
                19,
                40,
                6,
                240,
                40,
                33,
                19
            },
            {
                2,
                23,
                48,
                6,
                288,
                49,
                40,
                24
            },
            {
                3,
                23,
                51,
                8,
                408,
                70,
                57,
                33
            },
            {
                3,
                27,
                60,
                8,
                480,
                84,
                68,
                40
            },
            {
                4,
                27,
                76,
                8,
                608,
                110,
                89,
                53
            },
            {
                4,
                31,
                88,
                8,
                704,
                128,
                104,
                62
            },
            {
                5,
                37,
                120,
                8,
                960,
                178,
                144,
                87
            },
            {
                6,
                41,
                156,
                8,
                1248,
                232,
                187,
                114
            },
            {
                7,
                45,
                196,
                8,
                1568,
                294,
                236,
                145
            },
            {
                8,
                49,
                240,
                8,
                1920,
                362,
                291,
                179
            },
            {
                9,
                53,
                230,
                10,
                2300,
                433,
                348,
                214
            },
            {
                10,
                57,
                272,
                10,
                2720,
                516,
                414,
                256
            },
            {
                11,
                61,
                316,
                10,
                3160,
                601,
                482,
                298
            },
            {
                12,
                67,
                364,
                10,
                3640,
                691,
                554,
                343
            },
            {
                13,
                71,
                416,
                10,
                4160,
                793,
                636,
                394
            },
            {
                14,
                75,
                470,
                10,
                4700,
                896,
                718,
                446
            },
            {
                15,
                79,
                528,
                10,
                5280,
                1008,
                808,
                502
            },
            {
                16,
                83,
                588,
                10,
                5880,
                1123,
                900,
                559
            },
            {
                17,
                87,
                652,
                10,
                6520,
                1246,
                998,
                621
            },
            {
                18,
                91,
                720,
                10,
                7200,
                1378,
                1104,
                687
            },
            {
                19,
                95,
                790,
                10,
                7900,
                1511,
                1210,
                753
            },
            {
                20,
                101,
                864,
                10,
                8640,
                1653,
                1324,
                824
            },
            {
                21,
                105,
                940,
                10,
                9400,
                1801,
                1442,
                898
            },
            {
                22,
                109,
                1020,
                10,
                10200,
                1956,
                1566,
                976
            },
            {
                23,
                113,
                920,
                12,
                11040,
                2116,
                1694,
                1056
            },
            {
                24,
                117,
                992,
                12,
                11904,
                2281,
                1826,
                1138
            },
            {
                25,
                121,
                1066,
                12,
                12792,
                2452,
                1963,
                1224
            },
            {
                26,
                125,
                1144,
                12,
                13728,
                2632,
                2107,
                1314
            },
            {
                27,
                131,
                1224,
                12,
                14688,
                2818,
                2256,
                1407
            },
            {
                28,
                135,
                1306,
                12,
                15672,
                3007,
                2407,
                1501
            },
            {
                29,
                139,
                1392,
                12,
                16704,
                3205,
                2565,
                1600
            },
            {
                30,
                143,
                1480,
                12,
                17760,
                3409,
                2728,
                1702
            },
            {
                31,
                147,
                1570,
                12,
                18840,
                3616,
                2894,
                1806
            },
            {
                32,
                151,
                1664,
                12,
                19968,
                3832,
                3067,
                1914
            }
        };
        // Columns are searched by value, and getCdwdEncodingScheme scans row by row, so a value
        // present in several rows resolves to the column found in the lowest row. For example, 44
        // sits in the Digit column at row 12 and in the Punct column at row 17, and selects Digit.
        int[,] charsetRows = {
            {
                0,
                - 1,
                - 1,
                - 1,
                - 1,
                - 1
            },
            {
                1,
                32,
                32,
                32,
                13,
                32
            },
            {
                2,
                65,
                97,
                1,
                3338,
                48
            },
            {
                3,
                66,
                98,
                2,
                11808,
                49
            },
            {
                4,
                67,
                99,
                3,
                11296,
                50
            },
            {
                5,
                68,
                100,
                4,
                14880,
                51
            },
            {
                6,
                69,
                101,
                5,
                33,
                52
            },
            {
                7,
                70,
                102,
                6,
                34,
                53
            },
            {
                8,
                71,
                103,
                7,
                35,
                54
            },
            {
                9,
                72,
                104,
                8,
                36,
                55
            },
            {
                10,
                73,
                105,
                9,
                37,
                56
            },
            {
                11,
                74,
                106,
                10,
                38,
                57
            },
            {
                12,
                75,
                107,
                11,
                39,
                44
            },
            {
                13,
                76,
                108,
                12,
                40,
                46
            },
            {
                14,
                77,
                109,
                13,
                41,
                - 1
            },
            {
                15,
                78,
                110,
                27,
                42,
                - 1
            },
            {
                16,
                79,
                111,
                28,
                43,
                - 1
            },
            {
                17,
                80,
                112,
                29,
                44,
                - 1
            },
            {
                18,
                81,
                113,
                30,
                45,
                - 1
            },
            {
                19,
                82,
                114,
                31,
                46,
                - 1
            },
            {
                20,
                83,
                115,
                64,
                47,
                - 1
            },
            {
                21,
                84,
                116,
                92,
                58,
                - 1
            },
            {
                22,
                85,
                117,
                94,
                59,
                - 1
            },
            {
                23,
                86,
                118,
                95,
                60,
                - 1
            },
            {
                24,
                87,
                119,
                96,
                61,
                - 1
            },
            {
                25,
                88,
                120,
                124,
                62,
                - 1
            },
            {
                26,
                89,
                121,
                126,
                63,
                - 1
            },
            {
                27,
                90,
                122,
                127,
                91,
                - 1
            },
            {
                28,
                - 1,
                - 1,
                - 1,
                93,
                - 1
            },
            {
                29,
                - 1,
                - 1,
                - 1,
                123,
                - 1
            },
            {
                30,
                - 1,
                - 1,
                - 1,
                125,
                - 1
            },
            {
                31,
                - 1,
                - 1,
                - 1,
                - 1,
                - 1
            }
        };
        layersInfo = layerRows;
        charsetTable = charsetRows;
    }

    #region Properties

    public override bool SupportsChecksum() {
        return true;
    }

    public double GetModuleSize() {
        return this.moduleSize;
    }

    public void SetModuleSize(double a) {
        this.moduleSize = a;
    }

    public int GetErrorCorrection() {
        return this.errorCorrection;
    }

    /// <summary>
    /// Values outside 1..99 reset to 23 instead of throwing. For example, 0 and 100 both become 23,
    /// which keeps the 100 minus errorCorrection divisor in BuildMatrix at least 1.
    /// </summary>
    public void SetErrorCorrection(int a) {
        if (a < 1 | a > 99) {
            this.errorCorrection = 23;
        } else {
            this.errorCorrection = a;
        }
    }

    public Neodynamic.SDK.Printing.AztecCodeFormat GetFormat() {
        return this.format;
    }

    public void SetFormat(Neodynamic.SDK.Printing.AztecCodeFormat a) {
        this.format = a;
    }

    public int GetEciCode() {
        return this.eciCode;
    }

    /// <summary>
    /// Anything outside 0..255 stores -1, which every ECI test in this class treats as no ECI.
    /// </summary>
    public void SetEciCode(int a) {
        if ((a < 0 | a > 255)) {
            this.eciCode = -1;
        } else {
            this.eciCode = a;
        }
    }

    public string GetEncodingName() {
        return this.encodingName;
    }

    /// <summary>
    /// Tries the string first as an encoding name, then as a numeric code page, then falls back to
    /// the default encoding from the resource table. Each failed lookup is caught, so an unknown
    /// name silently changes the bytes ParseEscapedText produces rather than reporting an error
    /// here.
    /// </summary>
    public void SetEncodingName(string a) {
        this.encodingName = a;
        try {
            this.byteConvertEncoding = System.Text.Encoding.GetEncoding(a);
        } catch {
            try {
                this.byteConvertEncoding = System.Text.Encoding.GetEncoding(int.Parse(a));
            } catch {
                this.byteConvertEncoding = System.Text.Encoding.GetEncoding(ResourceStrings2.GetString(1460770994));
            }
        }
    }

    public bool GetEscapeSequencesEnabled() {
        return this.EscapeSequencesEnabled;
    }

    /// <summary>
    /// Affects only ParseEscapedText; with it off, every ~ is encoded as an ordinary character.
    /// </summary>
    public void SetEscapeSequencesEnabled(bool a) {
        this.EscapeSequencesEnabled = a;
    }

    #endregion
    #region Private should be protected methods
    /// <summary>
    /// Turns the data string into the int list stored in codewords. With escapes on, ~1 adds 1001,
    /// and ~7 plus six digits adds 1002 and records the number in embeddedEcis. ~d plus three
    /// decimal digits and ~h plus two hex digits each add one value, ~~ adds the value of '~', and
    /// ~ before any other character is encoded as itself. Every other character is converted alone
    /// through byteConvertEncoding and may add several values.
    /// </summary>
    protected void ParseEscapedText(string a) {
        int symbolSequenceIndicator;
        int hexCode;
        // Empty input is accepted only with a valid ECI code; the loop then does nothing and
        // codewords becomes an empty array.
        if (string.IsNullOrEmpty(a)) {
            if (this.eciCode <= -1 | this.eciCode >= 256) {
                throw new Neodynamic.SDK.Printing.BarcodeException(10000);
            }
        }

        int i;
        var cdwds = new System.Collections.Generic.List<int>();
        int N = a.Length;
        for (i = 0; i < N; i++) {
            // A ~ at the very end, with nothing after it, falls to the plain-character branch
            // below.
            if (this.EscapeSequencesEnabled && a[i] == '~') {
                if (i + 1 < N) {
                    if (a[i + 1] == '1') {
                        cdwds.Add(1001);
                        i += 1;
                    } else if (a[i + 1] == '7') {
                        // Needs six digits after ~7, so i + 7 must still be inside the string. For
                        // example, "~7000012" stores 12 and moves i past all eight characters: i
                        // += 7 plus the loop increment.
                        if (i + 7 < N && IsDigit(a[i + 2]) && IsDigit(a[i + 3]) && IsDigit(a[i + 4]) && IsDigit(a[i + 5]) && IsDigit(a[i + 6]) && IsDigit(a[i + 7])) {
                            try {
                                symbolSequenceIndicator = int.Parse(a.Substring(i + 2, 6));
                                cdwds.Add(1002);
                                // Keyed by the index of the 1002 just added. EncodeHighLevel sees
                                // the marker at the same index in data, so its embeddedEcis[i]
                                // lookup finds this number.
                                embeddedEcis.Add(cdwds.Count - 1, symbolSequenceIndicator);
                                i += 7;
                            } catch {
                                throw new Neodynamic.SDK.Printing.BarcodeException(14001, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14001]);
                            }
                        } else {
                            throw new Neodynamic.SDK.Printing.BarcodeException(14001, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14001]);
                        }
                    } else if (a[i + 1] == 'd') {
                        // Needs three digits after ~d. byte.Parse throws on values above 255, such
                        // as 999, and the catch turns that into error 14002; "~d065" adds 65.
                        if (i + 4 < N && IsDigit(a[i + 2]) && IsDigit(a[i + 3]) && IsDigit(a[i + 4])) {
                            try {
                                cdwds.Add(byte.Parse(a.Substring(i + 2, 3)));
                                i += 4;
                            } catch {
                                throw new Neodynamic.SDK.Printing.BarcodeException(14002, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14002]);
                            }
                        } else {
                            throw new Neodynamic.SDK.Printing.BarcodeException(14002, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14002]);
                        }
                    } else if (a[i + 1] == 'h') {
                        if (i + 3 < N) {
                            try {
                                // The two characters after ~h are read as hex, so "~h41" adds 65.
                                // Non-hex text makes Convert throw, which ends as error 14003.
                                hexCode = Convert.ToInt32(a.Substring(i + 2, 2), 16);
                                if (hexCode > 255) {
                                    throw new Neodynamic.SDK.Printing.BarcodeException(14003, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14003]);
                                }

                                cdwds.Add(hexCode);
                                i += 3;
                            } catch {
                                throw new Neodynamic.SDK.Printing.BarcodeException(14003, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14003]);
                            }
                        } else {
                            throw new Neodynamic.SDK.Printing.BarcodeException(14003, Neodynamic.SDK.Printing.BarcodeException.Errors[14000] + ResourceStrings2.GetString(1460771115) + Neodynamic.SDK.Printing.BarcodeException.Errors[14003]);
                        }
                    } else if (a[i + 1] == '~') {
                        // Adds the char code of '~' directly, without going through
                        // byteConvertEncoding, and skips the second ~.
                        cdwds.Add((byte)a[i + 1]);
                        i += 1;
                    } else {
                        // Unknown escape letter: only the ~ is encoded here, and the following
                        // character is handled on the next iteration.
                        cdwds.AddRange(BarcodeMath.ToIntArray(this.byteConvertEncoding.GetBytes(a.Substring(i, 1))));
                    }
                } else {
                    cdwds.AddRange(BarcodeMath.ToIntArray(this.byteConvertEncoding.GetBytes(a.Substring(i, 1))));
                }
            } else {
                cdwds.AddRange(BarcodeMath.ToIntArray(this.byteConvertEncoding.GetBytes(a.Substring(i, 1))));
            }
        }

        this.codewords = cdwds.ToArray();
    }

    /// <summary>
    /// Looks only at the first character; null or empty counts as not a digit.
    /// </summary>
    protected bool IsDigit(string a) {
        if (a == null || a.Length == 0) {
            return false;
        }
        return IsDigit(a[0]);
    }

    /// <summary>
    /// The char is cast to byte before the range test.
    /// </summary>
    protected bool IsDigit(char a) {
        return IsDigit((byte)a);
    }

    /// <summary>
    /// Accepts only the byte codes 48..57.
    /// </summary>
    protected bool IsDigit(byte a) {
        return a >= 48 && a <= 57;
    }

    /// <summary>
    /// Runs the full encoding for non-empty data, or builds the ECI-only symbol when the data is
    /// empty and an ECI code is set. With neither, matrix is left untouched.
    /// </summary>
    private void BuildMatrix() {
        int i;
        int matrixSize;
        int codewordSize;
        int dataCount;
        int parityCount;
        string encodeRes;
        int blockCount;
        int bitCount;
        int[] dataCodeWords;
        if (GetBarcodeData() != null && GetBarcodeData().Length > 0) {
            // Order matters: ParseEscapedText fills codewords and embeddedEcis, and
            // EncodeHighLevel reads both.
            ParseEscapedText(GetBarcodeData());
            encodeRes = EncodeHighLevel(this.codewords);
            // blockCount scales the bit count so that errorCorrection percent of the total remains
            // for parity, and bitCount is a per-codeword allowance used in the capacity test. For
            // example, 100 data bits at 23 give ceil(10000/77) = 130 and ceil(300/77) = 4.
            blockCount = (int)Math.Ceiling((encodeRes.Length * 100d) / (100d - this.errorCorrection));
            bitCount = (int)Math.Ceiling((300d / (100d - this.errorCorrection)));
            // Format 0 starts the automatic search at row 0; any other format picks its own row.
            if (format == 0) {
                this.symbolIndex = 0;
            } else {
                this.symbolIndex = (int)format - 1;
            }

            // Capacity test: column 4 must cover blockCount plus bitCount codewords of this row's
            // width. Continuing the example, row 0 needs 130 + 4*6 = 154 > 102, so the automatic
            // search moves on: row 1 gives 126 < 154 and row 2 gives 240 >= 154. A fixed format
            // that fails becomes -1 and raises error 15000.
            if (layersInfo[this.symbolIndex, 4] < (blockCount + (bitCount * layersInfo[this.symbolIndex, 3]))) {
                if (format == 0) {
                    this.symbolIndex = FindLayerIndex(this.symbolIndex, blockCount, bitCount);
                } else {
                    this.symbolIndex = -1;
                }
            }

            if (this.symbolIndex == -1) {
                throw new Neodynamic.SDK.Printing.BarcodeException(15000);
            }

            codewordSize = layersInfo[this.symbolIndex, 3];
            // The codeword width comes from the chosen row, for example 6 bits for rows 0 to 3.
            // StuffBits can insert extra bits, so dataCount may exceed encodeRes.Length divided by
            // codewordSize.
            int[] stuffedCodeWords = StuffBits(codewordSize, encodeRes);
            dataCount = stuffedCodeWords.Length;
            // Column 2 is the symbol's total codeword count, and whatever the data leaves over
            // becomes parity, for example 40 - 25 = 15 in row 2. A negative result is clamped to
            // zero, which skips the Reed-Solomon step.
            parityCount = layersInfo[this.symbolIndex, 2] - dataCount;
            if (parityCount < 0) {
                parityCount = 0;
            }

            // One slot larger than data plus parity. SplitCodewords reverses the array and starts
            // at index 1, so the entry that was last is never placed.
            dataCodeWords = new int[dataCount + parityCount + 1];
            Array.Copy(stuffedCodeWords, dataCodeWords, dataCount);
            // The polynomial value depends only on the codeword width, so it matches the field of
            // the chosen row.
            int generator = GetGeneratorPolynomial(codewordSize);
            if (parityCount > 0) {
                ReedSolomonEncoder gen = new ReedSolomonEncoder();
                gen.InitializeTables(generator);
                gen.BuildGenerator(parityCount, 1);
                gen.ComputeParity(ref dataCodeWords, dataCount);
            }

            matrixSize = layersInfo[this.symbolIndex, 1];
            int layerCount = layersInfo[this.symbolIndex, 0];
            // The mode message carries the row's layer count and the number of data codewords, not
            // the parity count.
            string dataBits = BuildModeMessage(layerCount, dataCount, this.IsCompactFormat());

            FillMatrix(matrixSize, codewordSize, this.IsCompactFormat(), dataBits, dataCodeWords);
            // Records the size actually used, converted back to format numbering (row + 1), under
            // the attribute key from the resource table.
            GetAttributes().Add(ResourceStrings2.GetString(1460770947), (Neodynamic.SDK.Printing.AztecCodeFormat)(this.symbolIndex + 1));
            return;
        }

        //Wide Mode Unicode
        if (this.eciCode > -1 & this.eciCode < 256) {
            ReedSolomonEncoder gen = new ReedSolomonEncoder();
            gen.InitializeTables(19);
            string binStrEscapeSeq = ToBinaryString(this.eciCode, 8, true);
            int[] dataCodewordsEscapeSeq = new int[8];
            dataCodewordsEscapeSeq[0] = Convert.ToInt32(binStrEscapeSeq.Substring(0, 4), 2);
            dataCodewordsEscapeSeq[1] = Convert.ToInt32(binStrEscapeSeq.Substring(4, 4), 2);
            gen.BuildGenerator(5, 1);
            gen.ComputeParity(ref dataCodewordsEscapeSeq, 2);
            var asciiUnicodeEscapeSeq = new System.Text.StringBuilder();
            // Each nibble is XORed with 10 (binary 1010), so nibble 3 becomes 9.
            for (i = 0; i < 7; i++) {
                asciiUnicodeEscapeSeq.Append(ToBinaryString(dataCodewordsEscapeSeq[i] ^ 10, 4, true));
            }

            // 11 modules hold the compact finder, which spans rings up to 4 around center 5, plus
            // the mode-message and orientation ring at indices 0 and 10.
            matrixSize = 11;
            this.matrix = new int[matrixSize, matrixSize];
            DrawFinderPattern(matrixSize, true);
            DrawOrientationMarks(matrixSize, true);
            PlaceModeMessage(asciiUnicodeEscapeSeq.ToString(), matrixSize, true);
        }
    }

    /// <summary>
    /// Allocates a fresh grid and draws in a fixed order: finder, orientation marks, reference
    /// grid, mode message, data. The grid must come before the last two, because both test for
    /// values 2 and 3 to skip grid modules. The grid overwrites the finder along the center row and
    /// column with 3 and 2 values that keep the same dark/light pattern.
    /// </summary>
    private void FillMatrix(int matrixSize, int cwn, bool isCompactFormat, string databits, int[] gfPolyRemainder) {
        this.matrix = new int[matrixSize, matrixSize];
        DrawFinderPattern(matrixSize, isCompactFormat);
        DrawOrientationMarks(matrixSize, isCompactFormat);
        DrawReferenceGrid(matrixSize, isCompactFormat);
        PlaceModeMessage(databits, matrixSize, isCompactFormat);
        PlaceDataLayers(gfPolyRemainder, cwn, matrixSize, isCompactFormat);
    }

    /// <summary>
    /// Fills the square of radius s around center Mc with concentric rings. The value (ring + 1) %
    /// 2 makes ring 0 dark, ring 1 light, ring 2 dark and so on, so the outermost ring s (4
    /// compact, 6 full) is dark. For example, S = 15 gives Mc = 7 and covers indices 3..11.
    /// </summary>
    private void DrawFinderPattern(int S, bool isCompactFormat) {
        int s = 6;
        if (isCompactFormat) {
            s = 4;
        }

        int i, j;
        int Mc = (S - 1) / 2;
        int val1 = 0;
        for (i = -s; i <= s; i++) {
            for (j = -s; j <= s; j++) {
                val1 = (Math.Max(Math.Abs(i), Math.Abs(j)) + 1) % 2;
                this.matrix[i + Mc, j + Mc] = val1;
            }
        }
    }

    /// <summary>
    /// Sets six dark modules on the ring at offset s + 1: three around the (-s-1, -s-1) corner, two
    /// at (s+1, -s-1) and (s+1, -s), and one at (s+1, s). The (-s-1, s+1) corner gets none. Every
    /// other ring module keeps 0 from the allocation.
    /// </summary>
    private void DrawOrientationMarks(int S, bool isCompactFormat) {
        int s = 6;
        if (isCompactFormat) {
            s = 4;
        }

        int Mc = (S - 1) / 2;
        this.matrix[(-s - 1) + Mc, (-s) + Mc] = 1;
        this.matrix[(-s - 1) + Mc, (-s - 1) + Mc] = 1;
        this.matrix[(-s) + Mc, (-s - 1) + Mc] = 1;
        this.matrix[(s + 1) + Mc, (-s - 1) + Mc] = 1;
        this.matrix[(s + 1) + Mc, s + Mc] = 1;
        this.matrix[(s + 1) + Mc, (-s) + Mc] = 1;
    }

    /// <summary>
    /// Full symbols only. Every row and column whose offset from the center is a multiple of 16
    /// gets alternating values: 3 where i + j is even and 2 where it is odd, so the center itself
    /// is 3. C# remainders of negative numbers are zero or negative, so i % 16 == 0 also matches
    /// offsets -16 and -32.
    /// </summary>
    private void DrawReferenceGrid(int S, bool isCompactFormat) {
        if (!isCompactFormat) {
            int Mc = (S - 1) / 2;
            for (int i = -Mc; i <= Mc; i++) {
                for (int j = -Mc; j <= Mc; j++) {
                    if (i % 16 == 0 | j % 16 == 0) {
                        if ((i + j + 1) % 2 == 0) {
                            this.matrix[i + Mc, j + Mc] = 2;
                        } else {
                            this.matrix[i + Mc, j + Mc] = 3;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the mode-message bits in four equal runs, one per side of the ring at offset s + 1,
    /// each run starting inside a corner. In full symbols, a run that meets a reference-grid module
    /// moves one step further, so it steps over the center line. The full 10-bit run then covers
    /// offsets -5..+5 without 0, and the compact 7-bit run covers -3..+3.
    /// </summary>
    public void PlaceModeMessage(string databits, int sizeMatrix, bool isCompactFormat) {
        int i, row, col;
        int Mc = (sizeMatrix - 1) / 2;
        int s = 6;
        if (isCompactFormat) {
            s = 4;
        }

        // A 28-bit compact message gives 7 bits per side, and a 40-bit full message gives 10.
        int numBits = databits.Length / 4;
        //Top-half
        row = Mc - (s - 1);
        col = Mc - (s + 1);
        for (i = 0; i < numBits; i++) {
            if (!isCompactFormat) {
                if (this.matrix[row + i, col] == 2 | this.matrix[row + i, col] == 3) {
                    row++;
                }
            }

            this.matrix[row + i, col] = ToModule(databits[i]);
        }

        //Right-half
        row = Mc + s + 1;
        col = Mc - (s - 1);
        for (i = 0; i < numBits; i++) {
            if (!isCompactFormat) {
                if (this.matrix[row, col + i] == 2 | this.matrix[row, col + i] == 3) {
                    col++;
                }
            }

            this.matrix[row, col + i] = ToModule(databits[numBits + i]);
        }

        //bottom-half
        col = Mc + s + 1;
        row = Mc + (s - 1);
        for (i = 0; i < numBits; i++) {
            if (!isCompactFormat) {
                if (this.matrix[row - i, col] == 2 | this.matrix[row - i, col] == 3) {
                    row--;
                }
            }

            this.matrix[row - i, col] = ToModule(databits[(2 * numBits) + i]);
        }

        //Left-half
        col = Mc + (s - 1);
        row = Mc - (s + 1);
        for (i = 0; i < numBits; i++) {
            if (!isCompactFormat) {
                if (this.matrix[row, col - i] == 2 | this.matrix[row, col - i] == 3) {
                    col--;
                }
            }

            this.matrix[row, col - i] = ToModule(databits[(3 * numBits) + i]);
        }
    }

    /// <summary>
    /// Writes the codeword bits as rings two modules wide, starting next to the mode-message ring
    /// and moving outward one layer per pass. Within a layer, the upper bit of each pair goes on
    /// one line and the lower bit on the adjacent line, walking top, right, bottom and left in
    /// turn. The loop ends when all pairs are placed or the next ring would fall outside the
    /// matrix.
    /// </summary>
    private void PlaceDataLayers(int[] cwn, int cwnCount, int sizeMatrix, bool isCompactFormat) {
        int layersCount;
        int columnIndex;
        int rowIndex;
        int columnEnd;
        int rowEnd;
        int Mc = (sizeMatrix - 1) / 2;

        int s = 6;
        if (isCompactFormat) {
            s = 4;
        }

        // Fills upperBits and lowerBits from cwn, and reverses the caller's array in place as a
        // side effect.
        SplitCodewords(cwnCount, cwn);
        if (this.upperBits != null) {
            if (this.lowerBits != null) {
                int i = 0;
                layersCount = 1;
                columnIndex = 0;
                columnIndex = Mc - (s + 1);
                int k = 0;
                int t = 0;
                columnEnd = 0;
                int delta = 0;
                while (i < this.upperBits.Length) {
                    // Full symbols past four layers have crossed reference-grid lines. Row
                    // layersCount + 3 is the full symbol with that many layers; row 8 has 5 layers
                    // and side 37, so (37 - 1) / 32 = 1 extra module widens the ring.
                    if (!isCompactFormat && layersCount > 4) {
                        delta = (layersInfo[layersCount + 3, 1] - 1) / 32;
                    } else {
                        delta = 0;
                    }

                    // columnEnd and rowEnd mirror each other around Mc at distance (s + 3) +
                    // 2(layersCount - 1) + delta. For a compact 19x19 symbol (Mc 9, s 4), layer 1
                    // gives 2 and 16, and layer 2 gives 0 and 18.
                    columnEnd = Mc - (s + 3) - ((layersCount - 1) * 2) - delta;
                    // t becomes 1 when a reference-grid module lies where the inner line would
                    // start, pushing the inner line of this layer one module further to step over
                    // it.
                    if (!isCompactFormat) {
                        if (this.matrix[columnIndex, columnEnd + 1] == 2 | this.matrix[columnIndex, columnEnd + 1] == 3) {
                            t = 1;
                        } else {
                            t = 0;
                        }
                    } else {
                        t = 0;
                    }

                    // Stops before indexing outside the matrix once the ring reaches the edge.
                    if (columnIndex < 0 | columnEnd < 0) {
                        break;
                    }

                    rowEnd = Mc + s + 1 + (layersCount * 2) + delta;
                    rowIndex = columnEnd;

                    //top
                    for (k = columnIndex; k <= rowEnd; k++) {
                        // Grid modules are skipped without consuming a bit pair; compact symbols
                        // have no grid, so every module is used.
                        if (isCompactFormat || !(this.matrix[k, columnEnd] == 2 | this.matrix[k, columnEnd] == 3)) {
                            this.matrix[k, columnEnd] = ToModule(this.upperBits[i]);
                            this.matrix[k, columnEnd + 1 + t] = ToModule(this.lowerBits[i]);
                            i += 1;
                        }
                    }

                    //right
                    for (k = rowIndex + 2 + t; k <= rowEnd; k++) {
                        if (isCompactFormat || !(this.matrix[rowEnd, k] == 2 | this.matrix[rowEnd, k] == 3)) {
                            // Stops the side early once every pair has been placed; the outer
                            // while loop then ends as well.
                            if (i >= this.upperBits.Length) {
                                break;
                            }

                            this.matrix[rowEnd - 1 - t, k] = ToModule(this.lowerBits[i]);
                            this.matrix[rowEnd, k] = ToModule(this.upperBits[i]);
                            i += 1;
                        }
                    }

                    //bottom
                    for (k = rowEnd - 2 - t; k >= rowIndex; k -= 1) {
                        if (isCompactFormat || !(this.matrix[k, rowEnd] == 2 | this.matrix[k, rowEnd] == 3)) {
                            if (i >= this.upperBits.Length) {
                                break;
                            }

                            this.matrix[k, rowEnd] = ToModule(this.upperBits[i]);
                            this.matrix[k, rowEnd - 1 - t] = ToModule(this.lowerBits[i]);
                            i += 1;
                        }
                    }

                    //left
                    for (k = rowEnd - 2 - t; k >= rowIndex; k -= 1) {
                        if (isCompactFormat || !(this.matrix[rowIndex, k] == 2 | this.matrix[rowIndex, k] == 3)) {
                            if (i >= this.upperBits.Length) {
                                break;
                            }

                            this.matrix[rowIndex, k] = ToModule(this.upperBits[i]);
                            this.matrix[rowIndex + 1 + t, k] = ToModule(this.lowerBits[i]);
                            i += 1;
                        }
                    }

                    // The next ring starts two modules further out, or three when a reference-grid
                    // value sits in column 0 at the new start index or the one after it.
                    layersCount += 1;
                    columnIndex -= 2;
                    if (this.matrix[columnIndex, 0] == 2 | this.matrix[columnIndex, 0] == 3 | this.matrix[columnIndex + 1, 0] == 2 | this.matrix[columnIndex + 1, 0] == 3) {
                        columnIndex -= 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the codeword width to the value passed to ReedSolomonEncoder.InitializeTables. Each
    /// value's highest set bit equals the width: 0x12D at bit 8, 0x409 at bit 10, 0x1069 at bit 12
    /// and 0x43 at bit 6. Any width other than 8, 10 or 12 gets the 6-bit value.
    /// </summary>
    private int GetGeneratorPolynomial(int nwSize) {
        int generator;
        switch (nwSize) {
            case 8: {
                    generator = 0x12D;
                    break;
                }

            case 10: {
                    generator = 0x409;
                    break;
                }

            case 12: {
                    generator = 0x1069;
                    break;
                }

            default: {
                    generator = 0x43;
                    break;
                }
        }

        return generator;
    }

    /// <summary>
    /// Rows 0, 2, 4 and 6 of layersInfo are the compact sizes with 1 to 4 layers and sides 15, 19,
    /// 23 and 27; every other row is full.
    /// </summary>
    private bool IsCompactFormat() {
        return this.symbolIndex == 0 | this.symbolIndex == 2 | this.symbolIndex == 4 | this.symbolIndex == 6;
    }

    /// <summary>
    /// Returns the first row at or after layers whose column 4 covers cwn bits plus ncwn codewords
    /// of that row's width, and throws 15000 if none of the 36 rows fit. Rows grow in capacity
    /// regardless of kind, so the result can be either a compact or a full row.
    /// </summary>
    private int FindLayerIndex(int layers, int cwn, int ncwn) {
        for (int i = layers; i < 36; i++) {
            if (layersInfo[i, 4] >= (cwn + (ncwn * layersInfo[i, 3]))) {
                return i;
            }
        }

        throw new Neodynamic.SDK.Printing.BarcodeException(15000);
    }

    /// <summary>
    /// Any character other than '1', including '0', maps to light.
    /// </summary>
    private int ToModule(char digit) {
        if (digit == '1') {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Cuts the bit string into codewords of cwnSize bits so that no codeword is all zeros or all
    /// ones. It takes cwnSize - 1 bits; if they are all equal, it appends the opposite bit and
    /// leaves the next data bit for the following codeword, otherwise it appends that next data
    /// bit. With cwnSize 6, "000000..." becomes "000001", and the sixth zero starts the next
    /// codeword.
    /// </summary>
    private int[] StuffBits(int cwnSize, string codewords) {
        int i;
        string strModul;
        System.Text.StringBuilder dataCall;
        int ib;
        int[] dataCodewords;
        int stuffedStringLength;
        bool allZeros;
        int stuffedLength = cwnSize - 1;
        string bitStuff0 = new string('0', stuffedLength);
        string bitStuff1 = new string('1', stuffedLength);
        dataCall = new System.Text.StringBuilder();
        strModul = string.Empty;
        i = 0;
        // An empty input skips the loop and yields an empty array.
        while (i < codewords.Length) {
            //Add Codeword...has room?
            if ((i + stuffedLength) < codewords.Length) {
                strModul = codewords.Substring(i, stuffedLength);
            } else {
                strModul = codewords.Substring(i);
                // Despite its name, allZeros stays true only when the remaining bits contain no
                // '0', that is, when they are all ones.
                allZeros = true;
                for (ib = 0; ib < strModul.Length; ib++) {
                    if (strModul[ib] == '0') {
                        allZeros = false;
                        break;
                    }
                }

                // With cwnSize 6, a remainder of "11" becomes "111110", and "10" becomes "101111".
                if (allZeros) {
                    //no zero bit left, so pad with ones and stuff a zero at the end
                    dataCall.Append(strModul.PadRight(cwnSize - 1, '1'));
                    dataCall.Append('0'); //stuff here
                } else {
                    // Pad up to the last bit
                    dataCall.Append(strModul.PadRight(cwnSize, '1'));
                }

                break;
            }

            dataCall.Append(strModul);
            //Check if Stuffing is required into the Codeword
            if (strModul == bitStuff0) {
                dataCall.Append('1');
                //stuff
                //Skip the next codeword
                i += stuffedLength;
            } else if (strModul == bitStuff1) {
                dataCall.Append('0');
                //stuff
                //Skip the next codeword
                i += stuffedLength;
            } else {
                // Normal case: append the cwnSize-th bit and advance a whole codeword.
                dataCall.Append(codewords[i + stuffedLength]);
                //Skip the next codeword
                i += cwnSize;
            }
        }

        string strStdBits = dataCall.ToString();
        // Every append above adds exactly cwnSize characters, so this division is exact.
        stuffedStringLength = (int)((strStdBits.Length / (double)cwnSize));
        dataCodewords = new int[stuffedStringLength];
        stuffedStringLength = 0;
        for (ib = 0; ib < strStdBits.Length; ib += cwnSize) {
            // Each slice is parsed as base 2, so "101111" gives 47.
            dataCodewords[stuffedStringLength] = Convert.ToInt32(strStdBits.Substring(ib, cwnSize), 2);
            stuffedStringLength += 1;
        }

        return dataCodewords;
    }

    /// <summary>
    /// Reverses the codeword array in place, then writes every entry except the new first one as
    /// dgition-bit binary split into pairs: first bits to upperBits, second bits to lowerBits. An
    /// array of 41 entries with width 6 gives 40 * 3 = 120 pairs.
    /// </summary>
    private void SplitCodewords(int dgition, int[] dgWord) {

        Array.Reverse(dgWord);

        int j;
        int numUI;
        int i;

        //Convert the codewords to bits and separate them in upper and lower bits
        int t = (dgWord.Length - 1) * (dgition / 2);
        this.upperBits = new char[t];
        this.lowerBits = new char[t];
        char[] strHexUp = null;
        char[] strHexLow = null;
        numUI = 0;
        for (i = 1; i < dgWord.Length; i++) {
            // SplitBitPairs returns the pairs of one codeword last-first, so pair j here is
            // counted from the low-order end.
            SplitBitPairs(ToBinaryString(dgWord[i], dgition, true), out strHexUp, out strHexLow);
            if (strHexUp != null & strHexLow != null) {
                for (j = 0; j < (dgition / 2); j++) {
                    this.upperBits[numUI] = strHexUp[j];
                    this.lowerBits[numUI] = strHexLow[j];
                    numUI += 1;
                }
            }
        }
    }

    /// <summary>
    /// Splits a binary string into its even-position and odd-position characters, storing both in
    /// reverse pair order. "101100" gives hexUp "011" and hexLow "010". Null or empty input leaves
    /// both outputs null.
    /// </summary>
    private void SplitBitPairs(string hex, out char[] hexUp, out char[] hexLow) {
        hexUp = null;
        hexLow = null;
        if (hex != null && hex.Length > 0) {
            int n = hex.Length / 2;
            hexUp = new char[n];
            hexLow = new char[n];
            int ib = n - 1;
            for (int i = 0; i < hex.Length; i += 2) {
                hexUp[ib] = hex[i];
                hexLow[ib] = hex[i + 1];
                ib -= 1;
            }
        }
    }

    /// <summary>
    /// Converts the value list into the Aztec bit string, starting in Upper. A value found in the
    /// current scheme costs one word: 5 bits, or 4 in Digit. Otherwise the scheme holding the value
    /// is chosen and a latch or shift word is written first; shifts to Punct, and from Lower to
    /// Upper, apply to that one value only. Values found in no scheme are grouped with the
    /// following such values into one binary-shift run.
    /// </summary>
    private string EncodeHighLevel(int[] data) {
        var encScheme = new System.Text.StringBuilder();
        //Upper is the initial scheme
        int encScheme_idx = 1;
        int idxNextEncScheme = -1;
        int cdwdNextEncScheme = 0;
        int symTest = 0;
        List<int> bytes = null;
        // Set by a shift so that only the next value is written in the target scheme; it is
        // cleared right after that value.
        bool FnCON = false;
        int i;
        for (i = 0; i < data.Length; i++) {
            symTest = data[i];
            // Tries the current scheme first, so a value present in several tables, such as 32 in
            // Upper, Lower, Mixed and Digit, never causes a scheme change.
            cdwdNextEncScheme = getCodeWordNextScheme(symTest, encScheme_idx);
            if (cdwdNextEncScheme >= 0) {
                encScheme.Append(ToBinaryString(cdwdNextEncScheme, getSchemeBitSize(encScheme_idx), true));
            } else {
                //calculate idxNextEncScheme based on symTest
                if (symTest == 1001 | symTest == 1002) {
                    idxNextEncScheme = 4; //FNC1 and structured append go through the Punct scheme
                } else {
                    idxNextEncScheme = getCdwdEncodingScheme(symTest);
                }

                // The value is in no table. The binary-shift word 31 is written in 5 bits, but
                // Digit uses 4-bit words and 31 in Punct is the Upper latch, so those two schemes
                // return to Upper first.
                if (idxNextEncScheme == -1) {
                    switch (encScheme_idx) {
                        case 4: {
                                encScheme.Append(ToBinaryString(31, 5, true)); //Latch to Upper mode
                                break;
                            }

                        case 5: {
                                encScheme.Append(ToBinaryString(14, 4, true)); //Latch to Upper mode
                                break;
                            }
                    }

                    // Collects this value and every following value that is in no table, stopping
                    // before any table value or a 1001/1002 marker. i is advanced past the values
                    // consumed, so the outer loop resumes after the run.
                    bytes = new List<int>();
                    bytes.Add(data[i]);
                    if (i + 1 < data.Length) {
                        for (int j = i + 1; j < data.Length; j++) {
                            symTest = data[j];
                            if (symTest == 1001 | symTest == 1002) {
                                break; //Stop the byte run at FNC1 or structured append
                            }

                            idxNextEncScheme = getCdwdEncodingScheme(symTest);
                            if (idxNextEncScheme != -1) {
                                break;
                            }

                            bytes.Add(data[j]);
                            i += 1;
                        }
                    }

                    encScheme.Append(getBytesOctuplets(bytes.ToArray()));
                    //Back to Upper once the bytes were written
                    if (encScheme_idx == 4 | encScheme_idx == 5) {
                        encScheme_idx = 1;
                    }
                } else {
                    // Code of the value in the target scheme; it is -1 for the 1001/1002 markers,
                    // which are written specially below.
                    cdwdNextEncScheme = getCodeWordNextScheme(symTest, idxNextEncScheme);
                    // Each branch writes the words that move from the current scheme to the
                    // target. A latch updates encScheme_idx, while a shift sets FnCON so only the
                    // next value uses the target. Punct and Digit have no direct latch to Lower or
                    // Mixed, and Mixed none to Digit, so these go through Upper first.
                    switch (encScheme_idx) {
                        case 1: {
                                switch (idxNextEncScheme) {
                                    case 2: {
                                            //Latching to LOWER
                                            encScheme.Append(ToBinaryString(28, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 3: {
                                            //Latching to MIXED
                                            encScheme.Append(ToBinaryString(29, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 4: {
                                            //Shift to Punct
                                            encScheme.Append(ToBinaryString(0, 5, true));
                                            FnCON = true;
                                            break;
                                        }

                                    case 5: {
                                            //Latch to Digit
                                            encScheme.Append(ToBinaryString(30, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }
                                }

                                break;
                            }

                        case 2: {
                                switch (idxNextEncScheme) {
                                    case 1: {
                                            //Shift to Upper
                                            encScheme.Append(ToBinaryString(28, 5, true));
                                            FnCON = true;
                                            break;
                                        }

                                    case 3: {
                                            //Latch to Mixed
                                            encScheme.Append(ToBinaryString(29, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 4: {
                                            //Shift to Punct
                                            encScheme.Append(ToBinaryString(0, 5, true));
                                            FnCON = true;
                                            break;
                                        }

                                    case 5: {
                                            //Latch to Digit
                                            encScheme.Append(ToBinaryString(30, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }
                                }

                                break;
                            }

                        case 3: {
                                switch (idxNextEncScheme) {
                                    case 1: {
                                            //Latch to Upper
                                            encScheme.Append(ToBinaryString(29, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 2: {
                                            //Latch to Lower
                                            encScheme.Append(ToBinaryString(28, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 4: {
                                            //Latch to Punct
                                            encScheme.Append(ToBinaryString(30, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 5: {
                                            //Latch to Upper, then to Digit
                                            encScheme.Append(ToBinaryString(29, 5, true));
                                            encScheme.Append(ToBinaryString(30, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }
                                }

                                break;
                            }

                        case 4: {
                                switch (idxNextEncScheme) {
                                    case 1: {
                                            //Latch to Upper
                                            encScheme.Append(ToBinaryString(31, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 2: {
                                            //Latch to Lower
                                            encScheme.Append(ToBinaryString(31, 5, true));
                                            encScheme.Append(ToBinaryString(28, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 3: {
                                            //Latch to Mixed
                                            encScheme.Append(ToBinaryString(31, 5, true));
                                            encScheme.Append(ToBinaryString(29, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 5: {
                                            //Latch to Digit
                                            encScheme.Append(ToBinaryString(31, 5, true));
                                            encScheme.Append(ToBinaryString(30, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }
                                }

                                break;
                            }

                        case 5: {
                                switch (idxNextEncScheme) {
                                    case 1: {
                                            //Latch to Upper
                                            encScheme.Append(ToBinaryString(14, 4, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 2: {
                                            //Latch to Lower
                                            encScheme.Append(ToBinaryString(14, 4, true));
                                            encScheme.Append(ToBinaryString(28, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 3: {
                                            //Latch to Mixed
                                            encScheme.Append(ToBinaryString(14, 4, true));
                                            encScheme.Append(ToBinaryString(29, 5, true));
                                            encScheme_idx = idxNextEncScheme;
                                            break;
                                        }

                                    case 4: {
                                            //Shift to Punct
                                            encScheme.Append(ToBinaryString(0, 4, true));
                                            FnCON = true;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }

                                break;
                            }
                    }

                    //Encode Codewords based on data value
                    if (FnCON || symTest == 1001 || symTest == 1002) {
                        // FNC1 and structured append are sent through the Punct scheme, whether it
                        // was reached by a shift or a latch.
                        if (symTest == 1001 && idxNextEncScheme == 4) {
                            encScheme.Append(ResourceStrings2.GetString(1460770973)); // send FNC1
                        } else if (symTest == 1002 && idxNextEncScheme == 4) {
                            encScheme.Append(ResourceStrings2.GetString(1460770924)); //Send START STRUCTURED APPEND
                            // Structured append writes a 3-bit digit count, then each decimal
                            // digit as digit + 2 in 4 bits; 12 gives 010, then 0011 and 0100.
                            encScheme.Append(ToBinaryString(getStructAppndSymSeqIndic(embeddedEcis[i]), 3, true)); //encode Sym Sequence Indicator digit count
                            string strSymSeqInd = embeddedEcis[i].ToString();
                            for (int j = 0; j < strSymSeqInd.Length; j++) {
                                encScheme.Append(ToBinaryString(strSymSeqInd[j] - '0' + 2, 4, true)); //Send Digit values
                            }
                        } else {
                            encScheme.Append(ToBinaryString(cdwdNextEncScheme, getSchemeBitSize(idxNextEncScheme), true));
                        }

                        // Reset so the next value is written in encScheme_idx again.
                        FnCON = false;
                    } else {
                        encScheme.Append(ToBinaryString(cdwdNextEncScheme, getSchemeBitSize(encScheme_idx), true));
                    }
                }
            }
        }
        return encScheme.ToString();
    }

    /// <summary>
    /// Digit (5) uses 4-bit words; every other scheme uses 5.
    /// </summary>
    private int getSchemeBitSize(int encScheme) {
        if (encScheme == 5) {
            return 4;
        }

        return 5;
    }

    /// <summary>
    /// Scans rows first and columns second, returning the column number of the first match as the
    /// scheme. A value found in several columns therefore resolves by lowest row, and within a row
    /// in Upper, Lower, Mixed, Punct, Digit order. Returns -1 for values in no column, which are
    /// then sent by binary shift.
    /// </summary>
    private int getCdwdEncodingScheme(int symbol) {
        for (int i = 0; i <= 31; i++) {
            if (charsetTable[i, 1] == symbol) {
                return 1; // Scheme_UPPER;
            } else if (charsetTable[i, 2] == symbol) {
                return 2; //Scheme_LOWER;
            } else if (charsetTable[i, 3] == symbol) {
                return 3; //Scheme_MIXED;
            } else if (charsetTable[i, 4] == symbol) {
                return 4; //Scheme_PUNCT;
            } else if (charsetTable[i, 5] == symbol) {
                return 5; //Scheme_DIGIT;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the codeword in column 0 of the row whose entry in the given scheme column equals
    /// symbol, or -1 if there is none; 32 in scheme 2 gives 1.
    /// </summary>
    private int getCodeWordNextScheme(int symbol, int scheme) {
        for (int i = 0; i <= 31; i++) {
            if (charsetTable[i, scheme] == symbol) {
                return charsetTable[i, 0];
            }
        }

        return -1;
    }

    /// <summary>
    /// Writes a binary-shift run: word 31, then the length, then each value as 8 bits. Runs of up
    /// to 31 values use a 5-bit length. Longer runs write 0 and then length - 31 in 11 bits, so 40
    /// values give 00000 followed by 00000001001.
    /// </summary>
    private string getBytesOctuplets(int[] bytes) {
        var bytesOct = new System.Text.StringBuilder();
        bytesOct.Append(ToBinaryString(31, 5, true)); //Binary Shift
        int lenBytes = bytes.Length;
        if (lenBytes <= 31) {
            bytesOct.Append(ToBinaryString(lenBytes, 5, true)); //Length (MAX 31)
        } else {
            bytesOct.Append(ToBinaryString(0, 5, true)); //Length (MAX 2079 = 31+2048) 
            bytesOct.Append(ToBinaryString(lenBytes - 31, 11, true)); //Length (2 cdwds; total 11 bits)
        }

        //encoding bytes...
        for (int i = 0; i < lenBytes; i++) {
            bytesOct.Append(ToBinaryString(bytes[i], 8, true));
        }

        return bytesOct.ToString();
    }

    /// <summary>
    /// Pads on the left to the given width when isToString is true but never cuts longer results;
    /// (5, 4) gives 0101, and (31, 4) gives 11111.
    /// </summary>
    private string ToBinaryString(int pos, int bitLenMappingValue, bool isToString) {
        if (isToString) {
            return System.Convert.ToString(pos, 2).PadLeft(bitLenMappingValue, '0');
        } else {
            return System.Convert.ToString(pos, 2);
        }
    }

    /// <summary>
    /// Builds the 28-bit compact or 40-bit full mode message: layer count and data codeword count,
    /// each minus one, packed into 4-bit words and followed by Reed-Solomon parity over the 4-bit
    /// field (19). Compact uses 2 + 6 bits and 5 parity words; full uses 5 + 11 bits and 6 parity
    /// words. Only the first 7 or 10 words of the array are emitted.
    /// </summary>
    private string BuildModeMessage(int layerCount, int blockCount, bool isCompactFormat) {
        int[] bitPatternModeMessage;
        ReedSolomonEncoder gen;
        int i;
        var ModeMessage = new System.Text.StringBuilder();
        bitPatternModeMessage = null;
        gen = new ReedSolomonEncoder();
        gen.InitializeTables(19);
        //Compact
        if (isCompactFormat) {
            // For compact symbols with no data and a valid ECI, the message carries the ECI instead
            // of the layer and codeword counts, and it uses the same XOR with 10 as the ECI-only path.
            if ((GetBarcodeData() == null || GetBarcodeData().Length == 0) && this.eciCode > -1 & this.eciCode < 256) {
                string binStrEscapeSeq = ToBinaryString(this.eciCode, 8, true);
                bitPatternModeMessage = new int[8];
                bitPatternModeMessage[0] = Convert.ToInt32(binStrEscapeSeq.Substring(0, 4), 2);
                bitPatternModeMessage[1] = Convert.ToInt32(binStrEscapeSeq.Substring(4, 4), 2);
                gen.BuildGenerator(5, 1);
                gen.ComputeParity(ref bitPatternModeMessage, 2);
                for (i = 0; i < 7; i++) {
                    ModeMessage.Append(ToBinaryString(bitPatternModeMessage[i] ^ 10, 4, true));
                }
            } else {
                // 2 layers and 20 data codewords give 01 + 010011, which splits into words 5 and
                // 3.
                string strLayerBlokCount = ToBinaryString(layerCount - 1, 2, true) + ToBinaryString(blockCount - 1, 6, true);
                bitPatternModeMessage = new int[8];
                bitPatternModeMessage[0] = Convert.ToInt32(strLayerBlokCount.Substring(0, 4), 2);
                bitPatternModeMessage[1] = Convert.ToInt32(strLayerBlokCount.Substring(4, 4), 2);
                gen.BuildGenerator(5, 1);
                gen.ComputeParity(ref bitPatternModeMessage, 2);
                for (i = 0; i < 7; i++) {
                    ModeMessage.Append(ToBinaryString(bitPatternModeMessage[i], 4, true));
                }
            }
        } else {
            // 5 layers and 100 data codewords give 00100 + 00001100011, which splits into words 2,
            // 0, 6 and 3.
            string strLayerBlokCount = ToBinaryString(layerCount - 1, 5, true) + ToBinaryString(blockCount - 1, 11, true);
            bitPatternModeMessage = new int[11];
            bitPatternModeMessage[0] = Convert.ToInt32(strLayerBlokCount.Substring(0, 4), 2);
            bitPatternModeMessage[1] = Convert.ToInt32(strLayerBlokCount.Substring(4, 4), 2);
            bitPatternModeMessage[2] = Convert.ToInt32(strLayerBlokCount.Substring(8, 4), 2);
            bitPatternModeMessage[3] = Convert.ToInt32(strLayerBlokCount.Substring(12, 4), 2);
            gen.BuildGenerator(6, 1);
            gen.ComputeParity(ref bitPatternModeMessage, 4);
            for (int i2 = 0; i2 < 10; i2++) {
                ModeMessage.Append(ToBinaryString(bitPatternModeMessage[i2], 4, true));
            }
        }

        return ModeMessage.ToString();
    }

    /// <summary>
    /// Decimal digit count of val, capped at 6, the most a ~7 escape can supply; 0 and negative
    /// values count as one digit.
    /// </summary>
    private int getStructAppndSymSeqIndic(int val) {
        if (val <= 9) {
            return 1; // 1 Digit...
        }

        if (val <= 99) {
            return 2; // 2 Digits...
        }

        if (val <= 999) {
            return 3; // 3 Digits...
        }

        if (val <= 9999) {
            return 4; // 4 Digits...
        }

        if (val <= 99999) {
            return 5; // 5 Digits...
        }

        // 6 Digits...
        return 6;
    }
    #endregion

    /// <summary>
    /// Rejects null data, and empty data without an ECI code in 0..255, with error 10000. It then
    /// runs the base layout before DrawSymbol adds the modules.
    /// </summary>
    internal override void InitializeLayout() {
        if (GetBarcodeData() == null || (GetBarcodeData().Length == 0 && (this.eciCode <= -1 | this.eciCode >= 256))) {
            throw new Neodynamic.SDK.Printing.BarcodeException(10000);
        }

        base.InitializeLayout();
        DrawSymbol();
    }

    /// <summary>
    /// Rebuilds the matrix and emits one element for each module whose value is 1 or 3. The first
    /// matrix index is used as x and the second as y.
    /// </summary>
    protected virtual void DrawSymbol() {
        int row;
        int col;
        double cx = 0D;
        double cy = 0D;
        BuildMatrix();
        if (this.matrix != null) {
            int cellValue = 0;
            int colCount;
            int rowCount;
            colCount = this.matrix.GetLength(0);
            rowCount = this.matrix.GetLength(1);
            // Without trailing space, each dark module becomes a square spacer element of
            // moduleSize at (col, row) times moduleSize; col 3, row 2 at 0.02 lands at (0.06,
            // 0.04).
            if (GetTrailingSpace() == 0D) {
                for (row = 0; row < rowCount; row++) {
                    for (col = 0; col < colCount; col++) {
                        cellValue = this.matrix[col, row];
                        if (cellValue == 1 | cellValue == 3) {
                            AddSpacerElement(cx + (this.moduleSize * col), cy + (this.moduleSize * row), this.moduleSize);
                        }

                        this.positionX = cx + (this.moduleSize * col);
                    }

                    this.positionY = this.positionY + this.moduleSize;
                }
            } else {
                // With trailing space, every box is shifted down by that amount. A module whose
                // neighbor above, or next along the first index, is zero is stretched by the
                // trailing space toward that neighbor.
                cy = cy + GetTrailingSpace();
                int topCell = 0;
                int leftCell = 0;
                int topleftCell = 0;
                for (row = 0; row < rowCount; row++) {
                    for (col = 0; col < colCount; col++) {
                        cellValue = this.matrix[col, row];
                        if (cellValue == 1 | cellValue == 3) {
                            //set the topCell...
                            if ((row > 0)) {
                                topCell = this.matrix[col, row - 1];
                            } else {
                                topCell = 0;
                            }

                            //set the leftCell...
                            if ((col < (rowCount - 1))) {
                                // The bound uses rowCount, which equals colCount for the square
                                // matrix.
                                leftCell = this.matrix[col + 1, row];
                            } else {
                                leftCell = 0;
                            }

                            //set the topLeftCell...
                            if (((row > 0) && (col < (rowCount - 1)))) {
                                topleftCell = this.matrix[col + 1, row - 1];
                            } else {
                                topleftCell = 0;
                            }

                            // With moduleSize 0.02 and trailing space 0.005, col 3, row 2 with
                            // both neighbors zero gives a box at x 0.06, y 0.005 + 0.04 - 0.005 =
                            // 0.04, sized 0.025 by 0.025.
                            if (topCell == 0 && leftCell == 0) {
                                layout.GetBars().Add(new BoundingBox(cx + (this.moduleSize * col), cy + (this.moduleSize * row) - GetTrailingSpace(), this.moduleSize + GetTrailingSpace(), this.moduleSize + GetTrailingSpace()));
                            } else if (topCell == 0 && leftCell != 0) {
                                layout.GetBars().Add(new BoundingBox(cx + (this.moduleSize * col), cy + (this.moduleSize * row) - GetTrailingSpace(), this.moduleSize, this.moduleSize + GetTrailingSpace()));
                            } else if (topCell != 0 && leftCell == 0) {
                                layout.GetBars().Add(new BoundingBox(cx + (this.moduleSize * col), cy + (this.moduleSize * row), this.moduleSize + GetTrailingSpace(), this.moduleSize));
                            } else if (topleftCell == 0) {
                                layout.GetBars().Add(new BoundingBox(cx + (this.moduleSize * col), cy + (this.moduleSize * row), this.moduleSize + GetTrailingSpace(), this.moduleSize));
                                layout.GetBars().Add(new BoundingBox(cx + (this.moduleSize * col) + this.moduleSize + GetTrailingSpace(), cy + (this.moduleSize * row) - GetTrailingSpace(), Math.Abs(GetTrailingSpace()), this.moduleSize + GetTrailingSpace()));
                            } else {
                                layout.GetBars().Add(new BoundingBox(cx + (this.moduleSize * col), cy + (this.moduleSize * row), this.moduleSize, this.moduleSize));
                            }
                        }

                        this.positionX = cx + (this.moduleSize * col);
                    }

                    this.positionY = this.positionY + this.moduleSize;
                }
            }
        }
    }
}
