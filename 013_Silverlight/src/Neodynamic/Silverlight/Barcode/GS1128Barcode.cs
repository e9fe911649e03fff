/*
 * Builds a GS1-128 linear barcode and, optionally, a stacked 2D composite part above it.
 * BuildBarcode splits the code at '|' into linear data and composite data, checks both, then calls
 * Encode. Encode runs the linear data through Expand, which flattens bracketed (AI)data input into
 * one string with \xC8 separators checked against the AI length table. It then maps the characters
 * to Code 128 symbol values, either on the manual-set path or on the automatic set-choosing path.
 * Finally it appends a check value, draws each symbol from Code128Table and builds the display
 * text; for a nonzero level it renders the composite with one of three encoders, falling back from
 * level to level, and merges both layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace Neodynamic.Silverlight.Barcode
{

    /// <summary>
    /// Symbol values travel as chars: a char's numeric value is the Code 128 symbol index. 'g', 'h'
    /// and 'i' (103 to 105) are the start codes the comments label CODE_A, CODE_B and CODE_C. 'c',
    /// 'd' and 'e' (99 to 101) switch to C, B and A, 'f' (102) is what a \xC8 separator becomes,
    /// and data characters are shifted into 0 to 95.
    /// </summary>
    class GS1128Barcode : BarcodeBase
    {

        #region Static members

        /// <summary>
        /// Width patterns indexed by symbol value. Encode looks up every char of the formatted
        /// string here, so each value it produces must fall within the table.
        /// </summary>
        internal static string[] Code128Table;
        protected string encodedText;
        /// <summary>
        /// Maps each application identifier to its total field length, AI digits included, or to -1
        /// when the field is variable length and ends at a \xC8 separator. Expand and GroupTokens
        /// both read it, and an AI that is not a key makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<int, int> AI;
        internal static string PatternStyle;
        /// <summary>
        /// Set by Encode only when a composite level is active: the number of formatted symbols
        /// after the extra switch code, plus two. It gates the composite (9 or more), gives the
        /// level-3 SecurityLevel and sizes the 2D padding.
        /// </summary>
        internal int dataLength;
        /// <summary>
        /// Composite level: 0 means linear only, and 1 to 3 pick the 2D encoder in Encode.
        /// BuildBarcode forces it to 0 when there is no valid composite data, and Encode raises it
        /// when an encoder fails.
        /// </summary>
        internal short level;
        /// <summary>
        /// Expand searches this for "(NN)" substrings; an AI found there is handled as variable
        /// length even when the table gives it a fixed length.
        /// </summary>
        internal static string escapeSequences;

        /// <summary>
        /// Runs once before first use and fills the shared static tables that every instance reads.
        /// </summary>
        static GS1128Barcode()
        {
            AI = new Dictionary<int, int>();

            // Both strings come from StringTable and are not changed afterwards.
            PatternStyle = StringTable.GetString(1554885548);
            escapeSequences = StringTable.GetString(1554900405);


            // Fixed lengths count the AI digits: AI 0 takes 2 + 18 = 20 characters, and AI 1 takes
            // 2 + 14 = 16.
            AI[0] = 20;     // SSCC
            AI[1] = 16;     // GTIN
            AI[2] = 16;     // CONTENT
            AI[10] = -1;    // BATCH/lot
            AI[11] = 8;     // PROD DATE
            AI[12] = 8;     // DUE DATE
            AI[13] = 8;     // PACK DATE
            AI[15] = 8;     // BEST BY
            AI[17] = 8;     // USE BY OR EXPIRY
            AI[20] = 4;     // VARIANT
            AI[21] = -1;    // SERIAL
            AI[22] = -1;    // CPV
            AI[23] = -1;    // TPX
            AI[240] = -1;   // ADDITIONAL ID
            AI[241] = -1;   // CUST. PART NO.
            AI[242] = -1;   // MTO VARIANT
            AI[250] = -1;   // SECONDARY SERIAL
            AI[251] = -1;   // REF. TO SOURCE
            AI[252] = -1;   // GDTI SCHEME 2 SHORT
            AI[253] = -1;   // GDTI SCHEME 2 LONG
            AI[254] = -1;   // GLN EXTENSION
            AI[30] = -1;    // VAR. COUNT
            int i;
            // Every AI from 3100 through 3699 gets length 10: four AI digits plus six data digits.
            for (i = 3100; i < 3700; i++)
            {
                AI[i] = 10;  // NET WEIGHT (kg)
            }
            // 3100-3105, 3200-3205
            // 3110-3115, 3210-3215
            // 3120-3125, 3220-3225
            // 3130-3135, 3230-3235
            AI[37] = -1;    // COUNT
            // 3900 through 3939 are all variable length.
            for (i = 3900; i < 3940; i++)
            {
                AI[i] = -1;  // AMOUNT OR PRICE
            }
            // 3900-3909
            // 3910-3919
            // 3920-3929
            // 3930-3939
            AI[400] = -1;   // ORDER NUMBER
            AI[401] = -1;   // GINC
            AI[402] = 20;   // GSIN
            AI[403] = -1;   // ROUTE
            // 410 through 415 share length 16: three AI digits plus thirteen data digits.
            for (i = 410; i < 416; i++)
            {
                AI[i] = 16;  // GLN
            }
            // 410 SHIP TO LOC
            // 41N BILL TO
            // 414 SHIP FOR LOC
            AI[420] = -1;   // SHIP TO POST
            AI[421] = -1;   // SHIP TO POST W/ ISO COUNTRY CODE
            AI[422] = 6;    // ORIGIN
            AI[423] = -1;   // COUNTRY - INITIAL PROCESS.
            AI[424] = 6;    // COUNTRY - PROCESS.
            AI[425] = 6;    // COUNTRY - DISASSEMBLY
            AI[426] = 6;    // COUNTRY – FULL PROCESS
            AI[7001] = 17;  // NSN
            AI[7002] = -1;  // MEAT CUT
            AI[7003] = 14;  // EXPIRY TIME
            // 7030 through 7039 are variable length.
            for (i = 7030; i < 7040; i++)
            {
                AI[i] = -1;  // 703x
            }
            AI[8001] = 18;  // ROLLS
            AI[8002] = -1;  // CMT No
            AI[8003] = -1;  // GRAI
            AI[8004] = -1;  // GIAI
            AI[8005] = 10;  // PRICE PER UNIT
            AI[8006] = 22;  // ITIP
            AI[8007] = -1;  // IBAN
            AI[8008] = -1;  // PROD TIME
            AI[8018] = 22;  // GSRN
            AI[8020] = -1;  // REF NO
            AI[8100] = 10;  // GDTI
            AI[8101] = 14;  // ADDITIONAL CONSUMER PRODUCT INFORMATION
            AI[8102] = 6;   // ADDITIONAL CONSUMER PRODUCT INFORMATION
            AI[8110] = -1;  // Coupon Code - North America
            // 98-99 Defined for end-to-end company internal use
            for (i = 90; i < 100; i++)
            {
                AI[i] = -1;
            }
            AI[243] = -1;   // PACK OF XXX UNITS
            AI[255] = -1;   // GCN
            // AIs not specified in GS1 General Specifications
            AI[427] = -1;   // ORIGIN.
            // AI 710, 711 and 712 are related to PHARMACODES
            // and are NOT allowed on the North American retail pharmacy.
            AI[710] = -1;
            AI[711] = -1;
            AI[712] = -1;
            AI[8010] = -1;
            AI[8011] = -1;
            AI[8017] = -1;
            AI[8019] = -1;
            AI[8200] = -1;
            AI[16] = 8;
            AI[7004] = -1;
            AI[7005] = -1;
            AI[7006] = 10;
            AI[7007] = -1;
            AI[7008] = -1;
            AI[7009] = -1;
            AI[7010] = -1;
            AI[713] = -1;
            AI[8012] = -1;
            AI[8111] = 8;



            // AddPattern uses the pattern strings as they stand, so their order must match the
            // symbol values the encoders produce.
            Code128Table = new string[]
            {
               "212222",
               "222122",
               "222221",
               "121223",
               "121322",
               "131222",
               "122213",
               "122312",
               "132212",
               "221213",
               "221312",
               "231212",
               "112232",
               "122132",
               "122231",
               "113222",
               "123122",
               "123221",
               "223211",
               "221132",
               "221231",

               "213212",
               "223112",
               "312131",
               "311222",
               "321122",
               "321221",
               "312212",
               "322112",
               "322211",
               "212123",
               "212321",
               "232121",
               "111323",
               "131123",
               "131321",
               "112313",
               "132113",
               "132311",
               "211313",
               "231113",
               "231311",

                "112133",
               "112331",
               "132131",
               "113123",
               "113321",
               "133121",
               "313121",
               "211331",
               "231131",
               "213113",

                "213311",
               "213131",
               "311123",
               "311321",
               "331121",
               "312113",
               "312311",
               "332111",
               "314111",
               "221411",

                "431111",
               "111224",
               "111422",
               "121124",
               "121421",
               "141122",
               "141221",
               "112214",
               "112412",
               "122114",

                "122411",
               "142112",
               "142211",
               "241211",
               "221114",
               "413111",
               "241112",
               "134111",
               "111242",
               "121142",

                "121241",
               "114212",
               "124112",
               "124211",
               "411212",
               "421112",
               "421211",
               "212141",
               "214121",
               "412121",

                "111143",
               "111341",
               "131141",
               "114113",
               "114311",
               "411113",
               "411311",
               "113141",
               "114131",
               "311141",

                "411131",
               "211412",
               "211214",
               "211232"
            };

        }

        #endregion


        #region Variables

        /// <summary>
        /// Composite data: the piece of the code after the first '|', or empty when there is none.
        /// </summary>
        private string _RestOfCode = string.Empty;

        #endregion

        #region Constructor


        /// <summary>Initializes a new instance of the <see cref="GS1128Barcode"/> class.
        /// </summary>
        public GS1128Barcode() : base()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Splits the code at '|'. The first piece is stored back through base.Code as the linear
        /// code, and the second, if present, becomes the composite data; pieces after a second '|'
        /// are ignored. Example: "(01)...|ABC" gives the linear code "(01)..." and the composite
        /// data "ABC".
        /// </summary>
        internal override void BuildBarcode()
        {
            // A null or empty code is rejected before splitting.
            if (Code() == null || Code().Length == 0)
                throw new ArgumentException(StringTable.GetString(1554885917));

            // Split always returns at least one element, so ss[0] exists even when the code
            // contains no '|'.
            string[] ss = Code().Split('|');
            base.Code(ss[0]);
            _RestOfCode = ss.Length > 1? ss[1]: string.Empty;

            // Only the linear piece has to be valid for the build to go on.
            if (!IsValidInput(Code()))
                throw new ArgumentException(StringTable.GetString(1554886000));

            // Missing or invalid composite data drops level to 0, so the code still renders as a
            // plain linear symbol instead of failing.
            if (_RestOfCode.Length > 0)
            {
                if (!IsValidInput(_RestOfCode))
                    level = 0;
            }
            else
                level = 0;

            // The base build runs first; Encode then adds its patterns to the layout it prepares.
            base.BuildBarcode();

            Encode();


        }


        /// <summary>
        /// Overridable validation hook; the default defers to the static IsValid.
        /// </summary>
        public virtual bool IsValidInput(string content)
        {
            return IsValid(content);
        }

        #region Render methods


        /// <summary>
        /// Produces the linear symbol and, when level &gt; 0, the composite. If the level-2 encoder
        /// fails, it re-runs the base build, resets CurrentX and calls itself once more at level 3.
        /// </summary>
        protected virtual void Encode()
        {
            string Code128FormattedString;

            // A leading \xD2, \xD3 or \xD4 selects manual set handling, where the marker chars
            // pick the Code 128 sets; any other first char uses automatic set choice. Both paths
            // receive the output of Expand.
            if (Code()[0] == '\xD2' || Code()[0] == '\xD3' || Code()[0] == '\xD4')
                Code128FormattedString = Get_EAN128_Code128FormattedString(Expand(Code()));
            else
                Code128FormattedString = CleanupTildesAndEncode(Expand(Code()));

            //stick char to add to complete the Code128 encodation depending on selected option (A, B, C, none).
            if (level > 0)
            {
                char stickChar = ' ';
                int i;
                // Scans backwards for the last start or switch code to learn which set is active
                // at the end of the data.
                for (i = Code128FormattedString.Length - 1; i >= 0 ; i--)
	            {
		            if (Code128FormattedString[i] == 'g' || Code128FormattedString[i] == 'h' || Code128FormattedString[i] == 'i' || Code128FormattedString[i] == 'c'
                        || Code128FormattedString[i] == 'd' || Code128FormattedString[i] == 'e')
		            {
		                stickChar = Code128FormattedString[i];
		                break;
		            }
	            }

                // Appends one more switch code, chosen by the active set and the level. Example:
                // ending in set A ('g' or 'e') adds switch-to-C at level 3 and switch-to-B at
                // other levels. In each case the appended code differs from the active set.
                if (stickChar == 'g' || stickChar == 'e')
	            {
                    if (level == 3)
                        Code128FormattedString += 'c';
                    else
                        Code128FormattedString += 'd';
	            }
                else if (stickChar == 'h' || stickChar == 'd')
	            {
                    if (level == 3)
                        Code128FormattedString += 'e';
                    else
                        Code128FormattedString += 'c';
	            }
                else if (stickChar == 'i' || stickChar == 'c')
	            {
                    if (level == 3)
                        Code128FormattedString += 'd';
                    else
                        Code128FormattedString += 'e';
	            }

                // Example: 12 formatted values give dataLength 14.
                dataLength = Code128FormattedString.Length + 2;
            }


            //calculate the check digit char
            int n = Code128FormattedString[0];
            // Weighted sum: the first value counts once, each later value is multiplied by its
            // position, and the total is taken modulo 103. Example: start 'i' (105) followed by
            // 'f' (102) gives 105 + 1 * 102 = 207, and 207 % 103 = 1.
            for (int j = 1; j < Code128FormattedString.Length; j++)
                n += j * (int)Code128FormattedString[j];
            n = n % 103;
            // The check value is appended as a char like every other symbol, so it is drawn from
            // the same table.
            Code128FormattedString += (char)n;



            // Each char value indexes Code128Table directly, in string order from the start code
            // through the check value.
            for (int i = 0; i < Code128FormattedString.Length; i++)
			{
                AddPattern(Code128Table[(int)Code128FormattedString[i]], PatternStyle);
			}

            //add standard ending patter for Code128 barcodes
            AddPattern("2331112", StringTable.GetString(1554885625));

            if (DisplayCode())
            {
                // Input that carried \xCA to \xCD length markers keeps its own AI boundaries:
                // separators are removed and each marker becomes a pair of brackets. Other input
                // has its brackets rebuilt from the AI table by GroupTokens.
                if (Regex.IsMatch(Code(), "[\xCA-\xCD]"))
                    encodedText = ConvertMarkers(Code().Replace("\xC8", string.Empty));
                else
                    encodedText = GroupTokens(Code());

                SetDisplayText(encodedText);

            }

            //at this point we have the complete simple barcode, now render the 2D Composite
            if (level > 0 && dataLength >= 9)
            {
                // The composite is only attempted when dataLength is at least 9; u128 ends up
                // holding whichever 2D encoder was built last.
                BarcodeBase u128 = null;
                if (level == 1)
                {
                    // Level 1 tries Pdf417Barcode2; any exception during setup or build drops to
                    // level 2 instead of propagating.
                    try
                    {
                        u128 = new Pdf417Barcode2();
                        ((Pdf417Barcode2)u128).SecurityLevel = 4;
                        u128.Code(_RestOfCode);
                        // Width ratio and module width are copied from the linear symbol so that
                        // both parts use the same scale.
                        u128.WideRatio(WideRatio());
                        u128.ModuleWidth(ModuleWidth());
                        u128.BuildBarcode();
                    }
                    catch
                    {
                        level = 2;
                    }
                }

                // Level 2 tries MicroPdf417Encoder with compactionMode 4, either directly or after
                // a level-1 failure.
                if (level == 2)
                {
                    try
                    {
                        u128 = new MicroPdf417Encoder();
                        ((MicroPdf417Encoder)u128).compactionMode = 4;
                        u128.Code(_RestOfCode);
                        u128.WideRatio(WideRatio());
                        u128.ModuleWidth(ModuleWidth());
                        u128.BuildBarcode();
                    }
                    catch
                    {
                        level = 3;
                        // The linkage symbol depends on the level, so the linear symbol is encoded again.
                        base.BuildBarcode();
                        // CurrentX is reset to 0 so the re-run lays patterns out from the left
                        // again. The return ends this call, so only the inner Encode merges the
                        // layouts.
                        CurrentX(0d);
                        Encode();
                        return;
                    }
                }

                // Level 3 has no fallback: an exception here propagates. SecurityLevel receives
                // dataLength instead of a constant.
                if (level == 3)
                {
                    u128 = new Pdf417SecurityBarcode();
                    ((Pdf417SecurityBarcode)u128).SecurityLevel = dataLength;
                    u128.Code(_RestOfCode);
                    u128.WideRatio(WideRatio());
                    u128.ModuleWidth(ModuleWidth());
                    u128.BuildBarcode();
                }

                //Now join both barcodes (Simple + 2D Composite)
                if (u128.Layout().Bars().Count > 0)
                {
                    // seg2D collects the linear bars while this layout is cleared and refilled in
                    // order: 2D bars, then the separator row, then the linear bars moved down.
                    BarLayout seg2D = new BarLayout();
                    seg2D.Bars().AddRange(this.Layout().Bars());
                    this.Layout().Bars().Clear();

                    // The 2D part's bounds give both the horizontal placement and the vertical
                    // shift applied below.
                    SizeD u128_SecondPartCodeBounds = u128.Layout().ComputeBounds();


                    double padding_offset, second_part_codebounds_y, final_padding_offset;

                    //compute padding offset
                    padding_offset = 7 * ModuleWidth();
                    // Level 3 keeps the 7-module offset, which later shifts the separators and the
                    // linear part right. Levels 1 and 2 place the 2D part so that its right edge
                    // sits padding * 11 + 3 modules left of the linear part's right edge. Example:
                    // dataLength 13 gives padding 2, so the offset is the linear width minus 25
                    // modules minus the 2D width.
                    if (level < 3)
                    {
                        int padding = (dataLength - 9) / 2;
                        padding_offset = seg2D.ComputeBounds().GetWidth() - padding * ModuleWidth() * 11 - 3 * ModuleWidth() - u128_SecondPartCodeBounds.GetWidth();
                    }

                    // The 2D part's height becomes the top of the separator row.
                    second_part_codebounds_y = u128_SecondPartCodeBounds.GetHeight();
                    // Only levels 1 and 2 move the 2D bars; each bar is read, shifted and written
                    // back by index.
                    if (level != 3)
                    {
                        //move barcode elements to padding offset
                        int i, num_elements;
                        num_elements = u128.Layout().Bars().Count;
                        for (i = 0; i < num_elements; i++)
                        {
                            BoundingRect cdl = u128.Layout().Bars()[i];
                            cdl.SetLeft(cdl.GetLeft() + padding_offset);
                            u128.Layout().Bars()[i] = cdl;
                        }
                    }
                    this.Layout().Bars().AddRange(u128.Layout().Bars());


                    // The separators are shifted only at level 3, matching the shift applied to
                    // the linear part below.
                    final_padding_offset = (level == 3) ? padding_offset : 0;
                    int j, num_elements2D;
                    // One separator rectangle is added per gap between neighbouring linear bars,
                    // so the count is the number of bars minus one. Each spans from one bar's
                    // right edge to the next bar's left edge, at the 2D part's height.
                    num_elements2D = seg2D.Bars().Count - 1;
                    for (j = 0; j < num_elements2D; j++)
                    {
                        BoundingRect cdl1 = seg2D.Bars()[j], cdl2 = seg2D.Bars()[j+1];
                        Layout().Bars().Add(new BoundingRect(final_padding_offset + cdl1.GetLeft() + cdl1.GetWidth(), second_part_codebounds_y, cdl2.GetLeft() - (cdl1.GetLeft() + cdl1.GetWidth()), ModuleWidth(), true));
                    }

                    //set the simple part after all the 2D composite is rendered.
                    //we need to pad with a space the 2D part (the default space is only after the simple part)
                    second_part_codebounds_y += ModuleWidth();
                    int k, num_SimplePart_bars;
                    // The linear bars move down by the 2D height plus one module, which clears the
                    // separator row.
                    num_SimplePart_bars = seg2D.Bars().Count;
                    for (k = 0; k < num_SimplePart_bars; k++)
                    {
                        BoundingRect cdl = seg2D.Bars()[k];

                        if (level == 3)
                            cdl.SetLeft(cdl.GetLeft() + padding_offset);

                        cdl.SetTop(cdl.GetTop() + second_part_codebounds_y);
                        seg2D.Bars()[k] = cdl;
                    }

                    // Appended last, so the final layout order is 2D bars, separators, linear
                    // bars.
                    Layout().Bars().AddRange(seg2D.Bars());


                }


            }


        }

        /// <summary>
        /// Turns bracketed input into a flat string: "(01)09501101530003(10)ABC" becomes
        /// "010950110153000310ABC". Fixed-length fields are joined directly, and a variable-length
        /// field gets a \xC8 after it only when another field follows. Input that does not start
        /// with '(' passes through except for marker removal.
        /// </summary>
        internal static string Expand(string eAN128Content)
        {
            int i;
            string aiValue;
            StringBuilder txBldr;
            string result;

            if (eAN128Content.StartsWith("("))
            {
                i = 0;
                txBldr = new StringBuilder();

                while (i >= 0)
                {
                    // The loop runs while i points at a '('; a missing ')' throws
                    // ArgumentException.
                    int iEnd = eAN128Content.IndexOf(')', i);

                    if (iEnd < 0)
                    {
                        throw new ArgumentException();
                    }

                    // get ai value
                    aiValue = eAN128Content.Substring(i + 1, iEnd - (i + 1));

                    // One-digit AIs such as "(1)" are rejected. int.Parse throws FormatException
                    // on non-digits, and an AI missing from the table throws KeyNotFoundException.
                    if (aiValue.Length < 2)
                    {
                        throw new ArgumentException();
                    }

                    int ai = int.Parse(aiValue);
                    int fLen = AI[ai];

                    if (fLen == 0)
                    {
                        throw new ArgumentException();
                    }

                    // clean Ai
                    aiValue = ai.ToString();
                    // Parsing and reprinting normalises the AI: "(00)" parses to 0 and is padded
                    // back to "00".
                    if (aiValue.Length == 1)
                    {
                        aiValue = "0" + aiValue;
                    }

                    // A field's data runs up to the next '(' or to the end; on the last field i
                    // becomes -1, which ends the loop.
                    i = eAN128Content.IndexOf('(', iEnd);

                    int endLen = i < 0 ? eAN128Content.Length : i;

                    txBldr.Append(aiValue + eAN128Content.Substring(iEnd + 1, endLen - (iEnd + 1)));

                    // Variable-length fields, and AIs listed in escapeSequences, need a separator
                    // only when a field follows them.
                    if (fLen < 0 || escapeSequences.Contains("(" + aiValue + ")"))
                    {
                        if (i >= 0)
                        {
                            txBldr.Append('\xC8');
                        }
                    }
                    else
                    {
                        // Fixed-length fields must match exactly, AI digits included. Example:
                        // (17) with six data digits gives 6 + 2 = 8, which matches the table; five
                        // digits would throw.
                        if ((endLen - iEnd - 1) + aiValue.Length != fLen)
                        {
                            throw new ArgumentException();
                        }
                    }

                }

                result = txBldr.ToString();

            }
            else
            {
                result = eAN128Content;
            }

            // The \xCA to \xCD length markers are stripped from the result in both branches.
            return result.Replace("\xCA", string.Empty).Replace("\xCB", string.Empty).Replace("\xCC", string.Empty).Replace("\xCD", string.Empty);
        }


        #region Clean_up data fields before eEncode with Code 128

        /// <summary>
        /// Keeps only printable ASCII from space to '~', which drops control characters and the
        /// \xC8 separator; used for display text.
        /// </summary>
        private static string Clean_Code128_Data(string csData)
        {
            int lLen = csData.Length;
            StringBuilder sbBuff = new StringBuilder(lLen);
            int lPos;
            char cChar;

            for (lPos = 0; lPos < lLen; lPos++)
            {
                cChar = csData[lPos];

                // remove any control character - non-compliant character
                if ((cChar >= ' ') && (cChar <= '~'))
                {
                    sbBuff.Append(cChar);
                }
            }

            return sbBuff.ToString();
        }


        /// <summary>
        /// Checks that the next DigitCountLen digits from StartIndex are all '0' to '9', reading
        /// them in pairs and skipping \xC8 separators. It fails if the string ends first. Example:
        /// "12\xC834" with count 4 returns true, and "12A4" returns false.
        /// </summary>
        private bool Is_EAN128_DigitContent(string EAN128Data, int StartIndex, int DigitCountLen)
        {
            int inEAN128Len = EAN128Data.Length;

            while ((StartIndex < inEAN128Len) && (DigitCountLen > 0))
            {
                if (EAN128Data[StartIndex] == '\xC8')
                {
                    StartIndex++;
                }
                else
                {
                    // Both positions of a pair must lie inside the string before either is read,
                    // so a lone trailing digit fails the check.
                    int lCount = Math.Min(2, DigitCountLen);

                    if (StartIndex + lCount > inEAN128Len)
                    {
                        return false;
                    }

                    while (lCount-- > 0)
                    {
                        char cChar = EAN128Data[StartIndex++];
                        if ((cChar < '0') || (cChar > '9'))
                        {
                            return false;
                        }

                        DigitCountLen--;
                    }
                }
            }

            // see if all digits have been checked
            return (DigitCountLen == 0);
        }

        /// <summary>
        /// Converts digit pairs to Code C values and separators to 'f'. It returns a string whose
        /// first char is the number of input characters consumed. Example: "12\xC834" with count 4
        /// returns char 5 followed by values 12, 'f' and 34. It reads without bounds checks, so
        /// callers confirm the digits with Is_EAN128_DigitContent first.
        /// </summary>
        private string Get_Next_EAN128_DigitContent(string EAN128Data, int StartIndex, int DigitCountLen)
        {
            StringBuilder txBldr = new StringBuilder();
            int lPos = StartIndex;

            while (DigitCountLen > 0)
            {
                if (EAN128Data[lPos] == '\xC8')
                {
                    txBldr.Append('f');
                    lPos++;
                }
                else
                {
                    DigitCountLen -= 2;
                    int Digit1 = EAN128Data[lPos++] - '0';
                    int Digit2 = EAN128Data[lPos++] - '0';
                    txBldr.Append((char)((Digit1 * 10) + Digit2));
                }
            }

            // Callers add the leading count to their index and append the remainder.
            return ((char)(lPos - StartIndex)) + txBldr.ToString();
        }

        /// <summary>
        /// Manual-set encoding: the leading marker becomes the start code, and the g, h and i
        /// characters present after the replacement switch sets explicitly. Unlike the automatic
        /// path, no 'f' is inserted after the start code.
        /// </summary>
        private string Get_EAN128_Code128FormattedString(string eAN128Content)
        {
            int i;

            StringBuilder txBldr = new StringBuilder();

            string data = eAN128Content.Replace('\xD2', 'g').Replace('\xD3', 'h').Replace('\xD4', 'i');

            int msgLen, temp;

            // The first char, already turned into 'g', 'h' or 'i', is both the start code and the
            // initial set.
            char currCode = data[0];
            txBldr.Append(currCode);

            i = 1;
            msgLen = data.Length;

            // Each pass consumes at least one input character, so the loop ends at the string's
            // end.
            while (i < msgLen)
            {
                temp = data[i];

                switch (currCode)
                {
                    case 'g':   // manual Code 128 - CODE_A
                        if (data[i] == 'i')
                        {

                            currCode = 'i';
                            txBldr.Append('c');
                            i++;
                        }
                        else if (data[i] == 'h')
                        {

                            currCode = 'h';
                            txBldr.Append('d');
                            i++;
                        }
                        else if (temp == '\xC8')
                        {
                            txBldr.Append('f');
                            i++;
                        }
                        else
                        {
                            // In set A, control characters map to 64 to 95 and printable ones to
                            // their code minus 32. Example: 'A' (65) becomes 33, and \x01 becomes
                            // 65.
                            if (temp < ' ')
                            {
                                // first 32 characters in Code A convert to below equivalents
                                txBldr.Append((char)(temp + 64));
                            }
                            else
                            {
                                txBldr.Append((char)(temp - ' '));
                            }

                            i++;
                        }

                        break;
                    case 'h':   // manual Code 128 - CODE_B
                        if (data[i] == 'i')
                        {

                            currCode = 'i';
                            txBldr.Append('c');
                            i++;
                        }
                        else if (data[i] == 'g')
                        {

                            currCode = 'g';
                            txBldr.Append('e');
                            i++;
                        }
                        else if (temp == '\xC8')
                        {
                            txBldr.Append('f');
                            i++;
                        }
                        else
                        {
                            // Set B maps every other character to its code minus 32.
                            txBldr.Append((char)(temp - ' '));
                            i++;
                        }

                        break;
                    case 'i':   // manual Code 128 - CODE_C
                        if (data[i] == 'h')
                        {

                            currCode = 'h';
                            txBldr.Append('d');
                            i++;
                        }
                        else if (data[i] == 'g')
                        {

                            currCode = 'g';
                            txBldr.Append('e');
                            i++;
                        }
                        else if (Is_EAN128_DigitContent(data, i, 2))
                        {
                            // In set C two digits become one value; a non-digit falls through to
                            // the branch below, which forces a switch to A or B.
                            string content = Get_Next_EAN128_DigitContent(data, i, 2);
                            i += content[0];
                            txBldr.Append(content.Substring(1));
                        }

                        else
                        {
                            // A separator stays in set C; any other character switches set,
                            // control characters to A and the rest to B.
                            temp = data[i++];

                            if (temp == '\xC8')
                            {
                                txBldr.Append('f');
                            }
                            else if (temp < ' ')
                            {
                                // switch code A
                                currCode = 'g';
                                txBldr.Append('e');
                                txBldr.Append((char)(temp + 64));
                            }
                            else
                            {
                                // switch code B
                                currCode = 'h';
                                txBldr.Append('d');
                                txBldr.Append((char)(temp - ' '));
                            }
                        }

                        break;
                }
            }

            return txBldr.ToString();
        }


        #endregion

        #endregion

        #region EAN128 Encoding Functions


        /// <summary>
        /// Automatic set choice: it starts in C when the data begins with two digits, in A when it
        /// begins with a control character, and otherwise in B. It emits 'f' right after the start
        /// code, then stays in a set until the input forces a change, moving into C only when four
        /// digits in a row follow.
        /// </summary>
        private string CleanupTildesAndEncode(string eAN128Content)
        {
            int i;
            StringBuilder txBldr = new StringBuilder();
            int cDLen;
            char code128Val;

            int inEAN128Len = eAN128Content.Length;

            // Empty input still yields a start code followed by 'f'.
            if (inEAN128Len == 0)
            {
                txBldr.Append('h');
                txBldr.Append('f');
                return txBldr.ToString();
            }

            // cDLen holds the first character here, and each consumed character later on.
            cDLen = eAN128Content[0];
            code128Val = 'h';
            i = 0;

            string content;

            if (Is_EAN128_DigitContent(eAN128Content, i, 2))
            {
                // start with CODE_C
                code128Val = 'i';
                txBldr.Append(code128Val);
                txBldr.Append('f');
                content = Get_Next_EAN128_DigitContent(eAN128Content, i, 2);
                i += content[0];
                txBldr.Append(content.Substring(1));
            }
            else if (cDLen < ' ')
            {
                // start with CODE_A
                code128Val = 'g';
                txBldr.Append(code128Val);
                txBldr.Append('f');
                txBldr.Append((char)(cDLen + 64));
                i++;
            }
            else
            {
                // start with CODE_B
                txBldr.Append(code128Val);
                txBldr.Append('f');
                // A leading separator adds a second 'f' right after the one that follows the start
                // code.
                if (cDLen == '\xC8')
                    txBldr.Append('f');
                else
                    txBldr.Append((char)(cDLen - ' '));
                i++;
            }

            while (i < inEAN128Len)
            {
                switch (code128Val)
                {
                    case 'g':   // CODE_A
                        // Switching into C needs four pending digits, so a single digit pair stays
                        // in the current set.
                        if (Is_EAN128_DigitContent(eAN128Content, i, 4))
                        {
                            // switch code C
                            code128Val = 'i';
                            txBldr.Append('c');
                            content = Get_Next_EAN128_DigitContent(eAN128Content, i, 4);
                            i += content[0];
                            txBldr.Append(content.Substring(1));
                        }
                        else
                        {
                            // In set A, characters above 95, such as lowercase letters, force a
                            // switch to B.
                            cDLen = eAN128Content[i++];
                            if (cDLen == '\xC8')
                                txBldr.Append('f');
                            else if (cDLen > 95)
                            {
                                // switch code B
                                code128Val = 'h';
                                txBldr.Append('d');
                                txBldr.Append((char)(cDLen - ' '));
                            }
                            else if (cDLen < ' ')
                            {
                                // first 32 characters in Code A convert to below equivalents
                                txBldr.Append((char)(cDLen + 64));
                            }
                            else
                            {
                                txBldr.Append((char)(cDLen - ' '));
                            }
                        }

                        break;
                    case 'h':   // CODE_B
                        if (Is_EAN128_DigitContent(eAN128Content, i, 4))
                        {
                            // switch code C
                            code128Val = 'i';
                            txBldr.Append('c');
                            content = Get_Next_EAN128_DigitContent(eAN128Content, i, 4);
                            i += content[0];
                            txBldr.Append(content.Substring(1));
                        }
                        else
                        {
                            // Set B switches to A only for control characters; every other
                            // character is its code minus 32.
                            cDLen = eAN128Content[i++];
                            if (cDLen == '\xC8')
                                txBldr.Append('f');
                            else if (cDLen < ' ')
                            {
                                // switch code A
                                code128Val = 'g';
                                txBldr.Append('e');
                                txBldr.Append((char)(cDLen + 64));
                            }
                            else
                            {
                                txBldr.Append((char)(cDLen - ' '));
                            }
                        }

                        break;
                    case 'i':   // CODE_C
                        // Set C keeps consuming digit pairs; anything else leaves C for A or B.
                        if (Is_EAN128_DigitContent(eAN128Content, i, 2))
                        {
                            content = Get_Next_EAN128_DigitContent(eAN128Content, i, 2);
                            i += content[0];
                            txBldr.Append(content.Substring(1));
                        }
                        else
                        {
                            cDLen = eAN128Content[i++];
                            if (cDLen == '\xC8')
                                txBldr.Append('f');
                            else if (cDLen < ' ')
                            {
                                // switch code A
                                code128Val = 'g';
                                txBldr.Append('e');
                                txBldr.Append((char)(cDLen + 64));

                            }
                            else
                            {
                                // switch code B
                                code128Val = 'h';
                                txBldr.Append('d');
                                txBldr.Append((char)(cDLen - ' '));

                            }
                        }

                        break;
                }
            }
            return txBldr.ToString();
        }

        /// <summary>
        /// Replaces each \xCA to \xCD marker with the bracketed AI that follows it; the marker's
        /// code minus 200 is the AI length. Example: \xCA followed by "01" gives "(01)", and \xCC
        /// takes four characters.
        /// </summary>
        internal static string ConvertMarkers(string eAN128Content)
        {
            StringBuilder txBldr = new StringBuilder();
            char ch;
            int i = 0;

            while (i < eAN128Content.Length)
            {
                ch = eAN128Content[i];

                // Only these four codes (202 to 205) act as markers, giving AI lengths 2 to 5.
                if (ch == '\xCA' || ch == '\xCB' || ch == '\xCC' || ch == '\xCD')
                {
                    // the marker gives the length of the AI that follows it
                    txBldr.Append('(');
                    txBldr.Append(eAN128Content.Substring(i + 1, ch - 200));
                    txBldr.Append(')');
                    // The index skips the marker and its AI digits; a marker too close to the end
                    // makes Substring throw.
                    i += 1 + ch - 200;
                }
                else
                {
                    txBldr.Append(ch);
                    i++;
                }
            }

            return txBldr.ToString();
        }


        /// <summary>
        /// Null or empty input is invalid. Otherwise every character must pass
        /// IsValidByteForCode128 or be one of the \xCA to \xCD length markers or the \xD2 to \xD4
        /// set markers.
        /// </summary>
        internal static bool IsValid(string value)
        {
            bool result = value != null && value.Length > 0;

            // The null-coalescing keeps the loop from throwing on null; result is already false in
            // that case.
            foreach (char cDLen in value ?? string.Empty)
            {
                if (!IsValidByteForCode128(cDLen) && cDLen != '\xCA' && cDLen != '\xCB' && cDLen != '\xCC' && cDLen != '\xCD' && cDLen != '\xD2' && cDLen != '\xD3' && cDLen != '\xD4')
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Accepts digits, letters, space, the \xC8 separator and the listed punctuation;
        /// characters such as '$', '@' or control characters are refused.
        /// </summary>
        private static bool IsValidByteForCode128(char ch)
        {
            return (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || ch == '\xC8' || ch == ' ' ||
                ch == '#' || ch == '!' || ch == '\"' || ch == '%' || ch == '&' || ch == '\'' || ch == '(' || ch == ')' || ch == '*' || ch == '+' ||
                ch == ',' || ch == '-' || ch == '.' || ch == '/' || ch == ':' || ch == ';' || ch == '<' || ch == '=' || ch == '>' ||
                ch == '?' || ch == '_';
        }


        #region String decode methods

        /// <summary>
        /// Rebuilds "(AI)data" display text from flat data by matching a two- to four-digit prefix
        /// against the table. Fixed fields take their length, and variable ones run to the next
        /// \xC8. Example: "0112345678901231" gives "(01)12345678901231".
        /// </summary>
        internal static string GroupTokens(string eAN128Content)
        {
            int pos;
            StringBuilder txBldr = new StringBuilder();
            string substr = ('\xC8').ToString();

            try
            {
                while (true)
                {
                    // Leading separators are dropped one at a time.
                    if (eAN128Content.StartsWith(substr))
                    {
                        eAN128Content = eAN128Content.Substring(1);
                    }
                    else
                    {
                        int fLen = 0;
                        int seOffset = 0;
                        for (int i = 2; i < 5; ++i)
                        {
                            if (eAN128Content.Length < i)
                                break;

                            // A prefix that is not a table key, or is not numeric, throws; the
                            // catch below then ends grouping, and the rest is appended as plain
                            // text.
                            object aiObj = AI[int.Parse(eAN128Content.Substring(0, i))];

                            if (aiObj != null)
                            {
                                if ((fLen = (int)aiObj) != 0)
                                {
                                    seOffset = i;
                                    break;
                                }

                            }
                        }

                        // No matching prefix ends grouping.
                        if (seOffset == 0) break;

                        txBldr.Append('(').Append(eAN128Content.Substring(0, seOffset)).Append(')');



                        eAN128Content = eAN128Content.Substring(seOffset);



                        if (fLen > 0)
                        {
                            // Table lengths include the AI digits, so those are subtracted before
                            // the data is cut.
                            fLen -= (seOffset);

                            // When the fixed field reaches or passes the end of the input, the
                            // loop ends and the final append outputs it.
                            if (eAN128Content.Length <= fLen)
                            {
                                break;
                            }

                            txBldr.Append(Clean_Code128_Data(eAN128Content.Substring(0, fLen)));
                            eAN128Content = eAN128Content.Substring(fLen);

                        }
                        else
                        {
                            // A variable field without a following separator is the last one; the
                            // final append outputs it.
                            pos = eAN128Content.IndexOf('\xC8');

                            if (pos < 0)
                                break;


                            txBldr.Append(eAN128Content.Substring(0, pos));

                            eAN128Content = eAN128Content.Substring(pos + 1);

                        }
                    }

                }


            }
            catch //not worry about it
            {
            }

            // Whatever remains after a break or an exception is appended with control characters
            // and separators removed.
            txBldr.Append(Clean_Code128_Data(eAN128Content));

            return txBldr.ToString();

        }

        #endregion

    #endregion

        #endregion


        #region Properties


        /// <summary>Indicates whether a 2D composite level is set.
        /// </summary>
        public override bool HasSupplement()
        {
            // Reflects level, which BuildBarcode may reset to 0 and Encode may raise.
            return (this.level > 0);
        }

        #endregion
    }
}
