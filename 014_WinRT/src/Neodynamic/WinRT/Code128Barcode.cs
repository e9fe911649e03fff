using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.WinRT
{
    /// <summary>
    /// Used to specify the format of the Code128 barcode
    /// </summary>
    public enum Code128
    {
        /// <summary>
        /// Use Automatic Encoding mode
        /// </summary>
        Auto,
        /// <summary>
        /// Use Code 128A
        /// </summary>
        A,
        /// <summary>
        /// Use Code 128B
        /// </summary>
        B,
        /// <summary>
        /// Use Code 128C
        /// </summary>
        C
    }
}

/// <summary>
/// Class specialized to generate Code128 barcodes
/// </summary>
internal class Code128Barcode : BarcodeBase
{

    #region "Class Members"
    private static string[] _encodings;

    protected string DisplayText;

    private static Dictionary<int, int> matchesUccIndex;

    private static string _patternStyle;

    internal int EncodedLength;
    internal short Variant;

    internal static string ExpandedMarker;

    private string _aimID = string.Empty;

    #endregion

    #region "Constructor"

    static Code128Barcode()
    {
        matchesUccIndex = new Dictionary<int, int>();
        _patternStyle = ResourceStrings.GetString(1721519729);
        ExpandedMarker = ResourceStrings.GetString(1721499746);


        //==
        // Application Identifiers supported by GS1-128
        //==
        //Mask AI	               Content type	    Data type	Length	Description
        matchesUccIndex[00] = 20; //00	                SSCC	            N2 + N18	Serial shipping container code (SSCC)
        matchesUccIndex[01] = 16; //01	                GTIN	            N2 + N14	Global Trade Item Number (GTIN)
        matchesUccIndex[02] = 16; //02	                CONTENT	            N2 + N14	GTIN of trade items contained in a logistics unit
        matchesUccIndex[10] = -1; //10	                BATCH/LOT	        N2 + X..20	Batch or lot number
        matchesUccIndex[11] = 8; //11	                PROD DATE	        N2 + N6	    Production date (YYMMDD)
        matchesUccIndex[12] = 8; //12	                DUE DATE	        N2 + N6	    Due date (YYMMDD)
        matchesUccIndex[13] = 8; //13	                PACK DATE	        N2 + N6	    Packaging date (YYMMDD)
        matchesUccIndex[15] = 8; //15	                BEST BEFORE or BEST BY	N2 + N6	Best before date (YYMMDD)
        matchesUccIndex[17] = 8; //17	                USE BY or EXPIRY	N2 + N6	    Expiration date (YYMMDD)
        matchesUccIndex[20] = 4; //20	                VARIANT	            N2 + N2  	Product variant
        matchesUccIndex[21] = -1;//21	                SERIAL	            N2 + X..20	Serial Number
        matchesUccIndex[22] = -1; //22	                CPV	                N2 + X..20	Consumer Product Variant
        matchesUccIndex[23] = -1; //23	                (Retired)*
        matchesUccIndex[240] = -1;//240	                ADDITIONAL ID	    N3 + X..30	Additional item identification
        matchesUccIndex[241] = -1;//241	            CUST. PART NO.	    N3 + X..30	Customer part number
        matchesUccIndex[242] = -1;//242	            MTO VARIANT	        N3 + X..20	Made-to-Order variation number
        matchesUccIndex[250] = -1;//250	            SECONDARY SERIAL	N3 + X..30	Secondary serial number
        matchesUccIndex[251] = -1;//251	            REF. TO SOURCE	    N3 + X..30	Reference to source entity
        matchesUccIndex[252] = -1;//252 GDTI Short	N3 + X..30	                    Global Document Type Identifier
        matchesUccIndex[253] = -1;//253	            GDTI	            N3 + 13 + X..17	Global Document Type Identifier
        matchesUccIndex[254] = -1;//254	            GLN EXTENSION COM.	N3 + X..20	GLN extension component

        //Mask AI	        Content type	    Data type	            Length	Description
        matchesUccIndex[30] = -1;//30	        VAR. COUNT	    N2 + N..8 (1by1pos)	    Variable count
        for (int ai = 3100; ai < 3700; ai++) matchesUccIndex[ai] = 10;
        matchesUccIndex[37] = -1;//37	        COUNT	        N2 + N..8   (1by1pos)	Count of trade items contained in a logistics unit
        for (int ai = 3900; ai < 3940; ai++) matchesUccIndex[ai] = -1;

        //Mask AI	        Content type	    Data type	            Length	Description
        matchesUccIndex[400] = -1;//400	        ORDER NUMBER	N3 + X..30 (1by1pos)	Purchase order number
        matchesUccIndex[401] = -1;//401	        GINC	        N3 + X..30	            Global identification number for consignment
        matchesUccIndex[402] = 20;//402	        GSIN	        N3 + N17	            Global shipment identification number
        matchesUccIndex[403] = -1; //403	    ROUTE	        N3 + X..30	            Routing code
        for (int ai = 410; ai < 416; ai++) matchesUccIndex[ai] = 16;
        matchesUccIndex[420] = -1;//420	        SHIPTO POST	    N3 + CC..30	            Ship to – Deliver to postal code within a single postal authority
        matchesUccIndex[421] = -1;//421	        SHIPTO POST	    N3 + N3 + CC..30	    Ship to – Deliver to postal code with ISO country code
        matchesUccIndex[422] = 6;//422	        ORIGIN	        N3 + N3	                Country of origin of a trade item
        matchesUccIndex[423] = -1;//423	        COUNTRY - INITIAL   PROCESS N3 + N3 + X..15	Country of initial processing
        matchesUccIndex[424] = 6;//424	        COUNTRY - PROCESS    N3 + N3	            Country of processing
        matchesUccIndex[425] = 6; //425	        COUNTRY - DISASSEMBLY *	    N3 + N3
        matchesUccIndex[426] = 6;//426	        COUNTRY - FULL PROCESS N3 + N3	        Country of full process chain

        //Mask AI	    Content type	    Data type	Length	Description
        matchesUccIndex[7001] = 17;//7001	    NSN	            N4 + N13	            NATO stock number (NSN)
        matchesUccIndex[7002] = -1; //7002	    MEAT CUT	    N4 + X..30	            UN/CEFACT Meat Carcasses and Cuts classification code
        matchesUccIndex[7003] = 14; //7003	    EXPIRY TIME	    N4 + N10	            Expiration date and time
        for (int ai = 7030; ai < 7040; ai++) matchesUccIndex[ai] = -1;

        //Mask AI	    Content type	    Data type	Length	Description
        matchesUccIndex[8001] = 18;//8001	    DIMENSIONS	    N4 + N14	            Roll Products – width, length, core diameter, direction, and splices
        matchesUccIndex[8002] = -1;//8002	    CMT No	        N4 + X..20	            Cellular mobile telephone identifier
        matchesUccIndex[8003] = -1;//8003	    GRAI	        N4 + N14 + X..16	    Global Returnable Asset Identifier (GRAI)
        matchesUccIndex[8004] = -1;//8004	    GIAI	        N4 + X..30	            Global Individual Asset Identifier (GIAI)
        matchesUccIndex[8005] = 10;//8005	    PRICE PER UNIT	N4 + N6	                Price per unit of measure
        matchesUccIndex[8006] = 22;//8006	    ITIP	        N4 + N14 + N2 + N2 + N2	Identification of an individual trade item piece (ITIP)
        matchesUccIndex[8007] = -1;//8007	    IBAN	        N4 + X..30	            International Bank Account Number (IBAN)
        matchesUccIndex[8008] = -1;//8008	    PROD TIME	    N4 + N8 + N..4	        Date and time of production
        matchesUccIndex[8018] = 22;//8018	    SRIN	        N4 + N18	            Global Service Relation Number to identify the relationship between an organization offering services and the provider of services
        matchesUccIndex[8020] = -1;//8020	    REF No	        N4 + X..25	            Payment slip reference number
        matchesUccIndex[8100] = 10;//8100	    COUPON	        N4 + N4 + N6	        GS1 com. coupon extended code – NSC + Offer code + End of offer code
        matchesUccIndex[8101] = 14;//8101	    COUPON	        N4 + N4 + N6 + N4	    GS1 com. coupon extended code – NSC + Offer code + End of offer code + all, except class codes
        matchesUccIndex[8102] = 6; //8102	    COUPON	        N4 + N2	                GS1 com. coupon extended code – NSC + Surcharge for clearinghouse
        matchesUccIndex[8110] = -1;//8110	    COUPON CODE	    N4 + X..70	            Coupon code identification for use in North America
        for (int ai = 90; ai < 100; ai++) matchesUccIndex[ai] = -1;

        _encodings = new string[106];
        _encodings[0] = ResourceStrings.GetString(1721516636);
        _encodings[1] = ResourceStrings.GetString(1721516619);
        _encodings[2] = ResourceStrings.GetString(1721516614);
        _encodings[3] = ResourceStrings.GetString(1721516661);
        _encodings[4] = ResourceStrings.GetString(1721516640);
        _encodings[5] = ResourceStrings.GetString(1721516575);
        _encodings[6] = ResourceStrings.GetString(1721516554);
        _encodings[7] = ResourceStrings.GetString(1721516601);
        _encodings[8] = ResourceStrings.GetString(1721516596);
        _encodings[9] = ResourceStrings.GetString(1721516579);
        _encodings[10] = ResourceStrings.GetString(1721516766);
        _encodings[11] = ResourceStrings.GetString(1721516749);
        _encodings[12] = ResourceStrings.GetString(1721516792);
        _encodings[13] = ResourceStrings.GetString(1721516791);
        _encodings[14] = ResourceStrings.GetString(1721516770);
        _encodings[15] = ResourceStrings.GetString(1721516689);
        _encodings[16] = ResourceStrings.GetString(1721516684);
        _encodings[17] = ResourceStrings.GetString(1721516731);
        _encodings[18] = ResourceStrings.GetString(1721516726);
        _encodings[19] = ResourceStrings.GetString(1721516709);
        _encodings[20] = ResourceStrings.GetString(1721516368);
        _encodings[21] = ResourceStrings.GetString(1721516367);
        _encodings[22] = ResourceStrings.GetString(1721516410);
        _encodings[23] = ResourceStrings.GetString(1721516393);
        _encodings[24] = ResourceStrings.GetString(1721516388);
        _encodings[25] = ResourceStrings.GetString(1721516307);
        _encodings[26] = ResourceStrings.GetString(1721516302);
        _encodings[27] = ResourceStrings.GetString(1721516349);
        _encodings[28] = ResourceStrings.GetString(1721516328);
        _encodings[29] = ResourceStrings.GetString(1721516327);
        _encodings[30] = ResourceStrings.GetString(1721516498);
        _encodings[31] = ResourceStrings.GetString(1721516481);
        _encodings[32] = ResourceStrings.GetString(1721516540);
        _encodings[33] = ResourceStrings.GetString(1721516523);
        _encodings[34] = ResourceStrings.GetString(1721516518);
        _encodings[35] = ResourceStrings.GetString(1721516437);
        _encodings[36] = ResourceStrings.GetString(1721516416);
        _encodings[37] = ResourceStrings.GetString(1721516479);
        _encodings[38] = ResourceStrings.GetString(1721516458);
        _encodings[39] = ResourceStrings.GetString(1721516121);
        _encodings[40] = ResourceStrings.GetString(1721516116);
        _encodings[41] = ResourceStrings.GetString(1721516099);
        _encodings[42] = ResourceStrings.GetString(1721516158);
        _encodings[43] = ResourceStrings.GetString(1721516141);
        _encodings[44] = ResourceStrings.GetString(1721516056);
        _encodings[45] = ResourceStrings.GetString(1721516055);
        _encodings[46] = ResourceStrings.GetString(1721516034);
        _encodings[47] = ResourceStrings.GetString(1721516081);
        _encodings[48] = ResourceStrings.GetString(1721516076);
        _encodings[49] = ResourceStrings.GetString(1721516251);
        _encodings[50] = ResourceStrings.GetString(1721516246);
        _encodings[51] = ResourceStrings.GetString(1721516229);
        _encodings[52] = ResourceStrings.GetString(1721516272);
        _encodings[53] = ResourceStrings.GetString(1721516271);
        _encodings[54] = ResourceStrings.GetString(1721516186);
        _encodings[55] = ResourceStrings.GetString(1721516169);
        _encodings[56] = ResourceStrings.GetString(1721516164);
        _encodings[57] = ResourceStrings.GetString(1721516211);
        _encodings[58] = ResourceStrings.GetString(1721516206);
        _encodings[59] = ResourceStrings.GetString(1721517917);
        _encodings[60] = ResourceStrings.GetString(1721517896);
        _encodings[61] = ResourceStrings.GetString(1721517895);
        _encodings[62] = ResourceStrings.GetString(1721517938);
        _encodings[63] = ResourceStrings.GetString(1721517921);
        _encodings[64] = ResourceStrings.GetString(1721517852);
        _encodings[65] = ResourceStrings.GetString(1721517835);
        _encodings[66] = ResourceStrings.GetString(1721517830);
        _encodings[67] = ResourceStrings.GetString(1721517877);
        _encodings[68] = ResourceStrings.GetString(1721517856);
        _encodings[69] = ResourceStrings.GetString(1721518047);
        _encodings[70] = ResourceStrings.GetString(1721518026);
        _encodings[71] = ResourceStrings.GetString(1721518073);
        _encodings[72] = ResourceStrings.GetString(1721518068);
        _encodings[73] = ResourceStrings.GetString(1721518051);
        _encodings[74] = ResourceStrings.GetString(1721517982);
        _encodings[75] = ResourceStrings.GetString(1721517965);
        _encodings[76] = ResourceStrings.GetString(1721518008);
        _encodings[77] = ResourceStrings.GetString(1721518007);
        _encodings[78] = ResourceStrings.GetString(1721517986);
        _encodings[79] = ResourceStrings.GetString(1721517649);
        _encodings[80] = ResourceStrings.GetString(1721517644);
        _encodings[81] = ResourceStrings.GetString(1721517691);
        _encodings[82] = ResourceStrings.GetString(1721517686);
        _encodings[83] = ResourceStrings.GetString(1721517669);
        _encodings[84] = ResourceStrings.GetString(1721517584);
        _encodings[85] = ResourceStrings.GetString(1721517583);
        _encodings[86] = ResourceStrings.GetString(1721517626);
        _encodings[87] = ResourceStrings.GetString(1721517609);
        _encodings[88] = ResourceStrings.GetString(1721517604);
        _encodings[89] = ResourceStrings.GetString(1721517779);
        _encodings[90] = ResourceStrings.GetString(1721517774);
        _encodings[91] = ResourceStrings.GetString(1721517821);
        _encodings[92] = ResourceStrings.GetString(1721517800);
        _encodings[93] = ResourceStrings.GetString(1721517799);
        _encodings[94] = ResourceStrings.GetString(1721517714);
        _encodings[95] = ResourceStrings.GetString(1721517697);
        _encodings[96] = ResourceStrings.GetString(1721517756);
        _encodings[97] = ResourceStrings.GetString(1721517739);
        _encodings[98] = ResourceStrings.GetString(1721517734);
        _encodings[99] = ResourceStrings.GetString(1721517397);
        _encodings[100] = ResourceStrings.GetString(1721517376);
        _encodings[101] = ResourceStrings.GetString(1721517439);
        _encodings[102] = ResourceStrings.GetString(1721517418);
        _encodings[103] = ResourceStrings.GetString(1721516937);
        _encodings[104] = ResourceStrings.GetString(1721516932);
        _encodings[105] = ResourceStrings.GetString(1721516979);
    }

    /// <summary>
    /// Initializes a new instance of the Code128Barcode class.
    /// </summary>
    public Code128Barcode()
    {
    }

    #endregion

    #region "Overriden Methods"
    /// <summary>
    /// Content may carry a composite payload after a '|' separator; only the part before it is
    /// encoded as the linear symbol, the rest becomes the 2D part stacked on top.
    /// </summary>
    internal override void Build()
    {
        if ((Content() == null || Content().Length == 0)) throw new System.ArgumentException(ResourceStrings.GetString(1721518272));

        string[] aa = Content().Split('|');
        Content(aa[0]);
        _aimID = aa.Length > 1 ? aa[1] : string.Empty;


        // Empty or null content is rejected before this point, so the split always yields at least
        // one element.
        if (!this.IsEncodable(Content())) throw new System.ArgumentException(ResourceStrings.GetString(1721518253));

        if (_aimID.Length > 0)
        {
            // Variant drops to zero when there is no composite payload or it fails the charset
            // check, so no 2D part is built and no check character is reported.
            if (!IsEncodable(_aimID)) Variant = 0;
        }
        else
        {
            Variant = 0;
        }

        base.Build();
        this.BuildSymbol();
    }

    /// <summary>
    /// Test input for invalid characters
    /// </summary>
    public virtual bool IsEncodable(string input)
    {
        return CheckCharset(input);
    }

    /// <summary>
    /// Encode barcode
    /// </summary>
    protected virtual void BuildSymbol()
    {
        string b;
        // A leading code-set marker (210, 211 or 212) selects explicit encoding, where the caller
        // chooses the code sets; anything else is encoded automatically.
        if (Content()[0] == '\xD2' || Content()[0] == '\xD3' || Content()[0] == '\xD4')
        {
            b = EncodeExplicit(Caption(Content()));
        }
        else
        {
            b = EncodeAuto(Caption(Content()));
        }
        int c, e;
        // With a composite part, a code-set change is appended after the last start or switch
        // value found, scanning backwards. The choice depends on Variant, and EncodedLength counts
        // that extra symbol plus the check and stop symbols.
        if (Variant > 0)
        {
            char f = ' ';
            for (e = b.Length - 1; e >= 0; e--)
            {
                if (b[e] == ('\x0067') || b[e] == ('\x0068') || b[e] == ('\x0069') || b[e] == ('\x0063') || b[e] == ('\x0064') || b[e] == ('\x0065')) { f = b[e]; break; }
            }
            if (f == ('\x0067') || f == ('\x0065'))
            {
                if (Variant == 3)
                { b += '\x0063'; }
                else { b += '\x0064'; }
            }
            else if (f == ('\x0068') || f == ('\x0064'))
            {
                if (Variant == 3)
                { b += '\x0065'; }
                else { b += '\x0063'; }
            }
            else if (f == ('\x0069') || f == ('\x0063'))
            {
                if (Variant == 3)
                { b += '\x0064'; }
                else { b += '\x0065'; }

            }
            EncodedLength = b.Length + 2;
        }


        // Modulo-103 check: the start value has weight 1 and each later value is weighted by its
        // position. Example: values 105, 12, 34 give 105 + 1*12 + 2*34 = 185, and 185 % 103 = 82.
        int checksum = b[0];
        for (c = 1; c < b.Length; c++)
        {
            checksum += c * b[c];
        }
        checksum %= 103;
        b += (char)checksum;
        for (e = 0; e < b.Length; e++)
        {
            // Each value 0..105 indexes the pattern table, so every value the encoders emit must
            // stay in that range.
            AppendPattern(_encodings[b[e]], _patternStyle);
        }
        AppendPattern(ResourceStrings.GetString(1721516974), ResourceStrings.GetString(1721519652));

        if (ShowGuard())
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(Content(), ResourceStrings.GetString(1721528085)))
            {
                DisplayText = Ean13CheckDigit(Content().Replace('\xC8'.ToString(), string.Empty));
            }
            else
            {
                DisplayText = AppendDigits(Content());
            }

            base.Caption(DisplayText);
        }

        // Composite fallback: Variant 1 tries SequenceGenerator and, if Build throws, moves on to
        // MicroPdf417. If that throws, it moves on to Pdf417 with as many columns as there are
        // linear symbols. Only the Pdf417 attempt is left uncaught.
        if ((Variant > 0 && EncodedLength >= 9))
        {
            BarcodeBase ccp = null;

            if (Variant == 1)
            {
                try
                {
                    ccp = new SequenceGenerator();
                    ((SequenceGenerator)ccp).CurrentStage = 4;
                    ccp.Content(_aimID);
                    ccp.NarrowWidth(NarrowWidth());
                    ccp.WideRatio(WideRatio());
                    ccp.Build();
                }
                catch
                {
                    Variant = 2;
                }
            }

            if (Variant == 2)
            {
                try
                {
                    ccp = new MicroPdf417Encoder();
                    ((MicroPdf417Encoder)ccp).Columns = 4;
                    ccp.Content(_aimID);
                    ccp.NarrowWidth(NarrowWidth());
                    ccp.WideRatio(WideRatio());
                    ccp.Build();
                }
                catch
                {
                    Variant = 3;
                    // The linkage symbol depends on the variant, so the linear symbol is encoded again.
                    GetBars().GetBars().Clear();
                    base.Build();
                    Cursor(0d);
                    BuildSymbol();
                    return;
                }

            }
            if (Variant == 3)
            {
                ccp = new Pdf417Encoder();
                ((Pdf417Encoder)ccp).Columns = EncodedLength;
                ccp.Content(_aimID);
                ccp.NarrowWidth(NarrowWidth());
                ccp.WideRatio(WideRatio());
                ccp.Build();
            }


            if (ccp.GetBars().GetBars().Count > 0)
            {
                BarLayout ck = new BarLayout();
                BarcodeBounds cg;
                ck.GetBars().AddRange(GetBars().GetBars());
                GetBars().GetBars().Clear();

                cg = ccp.GetBars().GetBounds();

                double space = 7 * NarrowWidth();//space between gs1-128 and child barcode

                if (Variant < 3)
                {
                    // For Variants 1 and 2 the child is shifted so its left edge lines up with the
                    // linear symbol. The offset is 11 modules per symbol beyond the first nine,
                    // halved, plus 3 modules. Example: EncodedLength 13 gives mod 2, so the offset
                    // is 25 narrow widths.
                    int mod = (EncodedLength - 9) / 2;
                    space = ck.GetBounds().Width() - (mod * NarrowWidth() * 11 + NarrowWidth() * 3 + cg.Width());
                }

                double childTopPos = cg.Height();

                //positioning child barcode on GS1-128...
                if (Variant != 3)
                {
                    for (int i = 0; i < ccp.GetBars().GetBars().Count; i++)
                    {
                        ElementBounds cglabelBounds = ccp.GetBars().GetBars()[i];
                        cglabelBounds.Left(cglabelBounds.Left() + space);
                        ccp.GetBars().GetBars()[i] = cglabelBounds;
                    }
                }

                //adding child barcode Labels to GS1-128...
                GetBars().GetBars().AddRange(ccp.GetBars().GetBars());

                //adding spaces bars (white bars) between child barcode and GS1-128 if required...
                double leftMargin = Variant == 3 ? space : 0;
                ElementBounds wb;
                // Spaces between consecutive linear bars are filled with one-module-high invisible
                // elements at the child's top edge, forming a separator row.
                for (int l = 0; l < ck.GetBars().Count - 1; l++)
                {
                    ElementBounds rc = ck.GetBars()[l];
                    ElementBounds rcnext = ck.GetBars()[l + 1];
                    wb = new ElementBounds(leftMargin + rc.Left() + rc.Width(), childTopPos, rcnext.Left() - (rc.Left() + rc.Width()), NarrowWidth(), true);
                    GetBars().GetBars().Add(wb);
                }

                // The linear bars are pushed down below the child symbol and the separator row.
                childTopPos += NarrowWidth();
                //adding gs1-128 labels...
                for (int i = 0; i < ck.GetBars().Count; i++)
                {
                    ElementBounds cglabelBounds = ck.GetBars()[i];

                    if (Variant == 3)
                    {
                        cglabelBounds.Left(cglabelBounds.Left() + space);
                    }

                    cglabelBounds.Top(cglabelBounds.Top() + childTopPos);
                    ck.GetBars()[i] = cglabelBounds;
                }

                GetBars().GetBars().AddRange(ck.GetBars());
            }
        }
    }

    /// <summary>
    /// Parenthesised AI input such as "(01)…(10)…" is flattened to digits. A separator char 200
    /// goes after variable-length fields that are not last. Fixed-length fields must match the
    /// table length, which counts the AI digits. An unknown AI throws KeyNotFoundException, and a
    /// malformed one throws ArgumentException.
    /// </summary>
    internal static new string Caption(string s)
    {
        string result;
        if (s.StartsWith(ResourceStrings.GetString(1721501454)))
        {
            int xi = 0;
            StringBuilder sb = new StringBuilder();
            while (xi >= 0)
            {
                int yi = s.IndexOf(')', xi);
                if (yi < 0) throw new System.ArgumentException();
                string ai = s.Substring(xi + 1, yi - (xi + 1));
                if (ai.Length < 2) throw new System.ArgumentException();
                int iai = System.Int32.Parse(ai);
                // The table stores the total length, AI included, for fixed fields, and -1 for
                // variable-length fields.
                int mi = matchesUccIndex[iai];
                if (mi == 0)
                    throw new System.ArgumentException();

                ai = iai.ToString();
                if (ai.Length == 1) ai = ResourceStrings.GetString(1721524079) + ai;
                xi = s.IndexOf('(', yi);
                int ei = (xi < 0) ? s.Length : xi;
                sb.Append(ai + s.Substring(yi + 1, ei - (yi + 1)));
                //check for structure..
                if (mi < 0 || ExpandedMarker.Contains(ResourceStrings.GetString(1721501454) + ai + ResourceStrings.GetString(1721501446)))
                {
                    if (xi >= 0) sb.Append('\xC8');
                }
                else if (ei - yi - 1 + ai.Length != mi)
                    throw new System.ArgumentException();
            }
            result = sb.ToString();
        }
        else
        {
            result = s;
        }

        // Markers 202..205 are used only for the readable text, so they are removed from the
        // encoded data.
        return result.Replace('\xCA'.ToString(), string.Empty).Replace('\xCB'.ToString(), string.Empty)
                .Replace('\xCC'.ToString(), string.Empty).Replace('\xCD'.ToString(), string.Empty);
    }

    private static string FilterPrintable(string s)
    {
        int len = s.Length;
        StringBuilder sb = new StringBuilder(len);

        for (int i = 0; i < len; i++)
        {
            char c = s[i];
            if (c >= 32 && c <= 126)
                sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Checks that yi digits follow from xi, counting in pairs and skipping FNC1 markers. It fails
    /// if a pair would run past the end or if a non-digit appears.
    /// </summary>
    private bool IsDigitRun(string s, int xi, int yi)
    {
        int len = s.Length;
        while (xi < len && yi > 0)
        {
            if (s[xi] == ('\xC8')) // skip FNC1...
            {
                xi++;
                continue;
            }

            int lxi = System.Math.Min(2, yi);

            if (xi + lxi > len) return false;

            while (lxi-- > 0)
            {
                char ch = s[xi++];
                if (ch < 48 || ch > '9') return false;
                yi--;
            }
        }
        return yi == 0;
    }

    /// <summary>
    /// Returns the number of source chars consumed, as the first char, followed by one value per
    /// digit pair. Example: "1234" gives consumed 4, then values 12 and 34. FNC1 markers inside the
    /// run become value 102.
    /// </summary>
    private string PackDigits(string s, int xi, int yi)
    {
        StringBuilder sb = new StringBuilder();
        int xk = xi;
        while (yi > 0)
        {
            if (s[xi] == ('\xC8')) // replace FNC1...
            {
                sb.Append('\x0066');
                xi++;
                continue;
            }

            yi -= 2;
            int n1 = s[xi++] - '0';
            int n2 = s[xi++] - '0';

            sb.Append((char)(n1 * 10 + n2));
        }

        return System.Convert.ToChar(xi - xk).ToString() + sb.ToString();
    }

    /// <summary>
    /// Greedy code-set choice: C is used for digit pairs (four digits needed to switch mid-string),
    /// A for control characters, and B otherwise. FNC1 always follows the start symbol, which makes
    /// this GS1-128.
    /// </summary>
    private string EncodeAuto(string s)
    {
        StringBuilder sb = new StringBuilder();

        int len = s.Length;

        if (len == 0)
        {
            sb.Append('\x0068');//startB
            sb.Append('\x0066');//FNC1
            return sb.ToString();
        }

        int i = s[0];
        char cd = '\x0068';//startB (default)

        int xi = 0;

        if (IsDigitRun(s, xi, 2))
        {
            cd = '\x0069';//startC
            sb.Append(cd);
            sb.Append('\x0066');//FNC1
            string wf = PackDigits(s, xi, 2);
            xi += wf[0];
            sb.Append(wf.Substring(1)); //skip 1st char (it's the number of chars encoded)
        }
        else if (i < 32)
        {
            cd = '\x0067';//startA
            sb.Append(cd);
            sb.Append('\x0066');//FNC1
            // Code set A maps control characters 0..31 to values 64..95.
            sb.Append((char)(i + 64));
            xi += 1;
        }
        else //Ascii
        {
            sb.Append(cd);
            sb.Append('\x0066');//FNC1
            if (i == 200)
            {
                sb.Append('\x0066');//FNC1
            }
            else sb.Append((char)(i - 32));
            xi += 1;
        }

        while (xi < len)
        {
            string wf;

            switch (cd)
            {
                case '\x0067'://CODEA
                    {
                        if (IsDigitRun(s, xi, 4))
                        {
                            cd = '\x0069';//CODEC
                            sb.Append('\x0063');
                            wf = PackDigits(s, xi, 4);
                            xi += wf[0];
                            sb.Append(wf.Substring(1)); //skip 1st char (it's the number of chars encoded)
                        }
                        else
                        {
                            i = s[xi++];
                            if (i == 200)
                            {
                                sb.Append('\x0066');//FNC1
                            }
                            else if (i > 95)
                            {
                                cd = '\x0068';//CODEB
                                sb.Append('\x0064');
                                sb.Append((char)(i - 32));
                            }
                            else if (i < 32)
                            {
                                sb.Append((char)(i + 64));
                            }
                            else // i>=32...
                            {
                                sb.Append((char)(i - 32));
                            }
                        }
                    }
                    break;
                case '\x0068'://CODEB
                    {
                        if (IsDigitRun(s, xi, 4))
                        {
                            cd = '\x0069';//CODEC
                            sb.Append('\x0063');
                            wf = PackDigits(s, xi, 4);
                            xi += wf[0];
                            sb.Append(wf.Substring(1)); //skip 1st char (it's the number of chars encoded)
                        }
                        else
                        {
                            i = s[xi++];
                            if (i == 200)
                            {
                                sb.Append('\x0066');//FNC1
                            }
                            else if (i < 32)
                            {
                                cd = '\x0067';//CODEA
                                sb.Append('\x0065');
                                sb.Append((char)(i + 64));
                            }
                            else
                            {
                                sb.Append((char)(i - 32));
                            }
                        }
                    }
                    break;
                case '\x0069'://CODEC
                    {
                        if (IsDigitRun(s, xi, 2))
                        {
                            wf = PackDigits(s, xi, 2);
                            xi += wf[0];
                            sb.Append(wf.Substring(1)); //skip 1st char (it's the number of chars encoded)
                        }
                        else
                        {
                            i = s[xi++];
                            if (i == 200)
                            {
                                sb.Append('\x0066');//FNC1
                            }
                            else if (i < 32)
                            {
                                cd = '\x0067';//CODEA
                                sb.Append('\x0065');
                                sb.Append((char)(i + 64));
                            }
                            else
                            {
                                cd = '\x0068';//CODEB
                                sb.Append('\x0064');
                                sb.Append((char)(i - 32));
                            }
                        }
                    }
                    break;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Rebuilds readable "(AI)data" text from the flattened data by trying AI lengths 2, 3 and 4.
    /// Parsing stops at the first unknown AI or truncated field, and the rest is appended as
    /// printable ASCII. Any exception is swallowed so the caption never blocks rendering.
    /// </summary>
    internal static new string AppendDigits(string s)
    {
        int yi;

        StringBuilder sb = new StringBuilder();
        int i, j, k;
        string fn1 = '\xC8'.ToString();
        try
        {
            while (true)
            {

                if (s.StartsWith(fn1)) s = s.Substring(1);
                else
                {
                    yi = 0;
                    i = 0;
                    for (k = 2; k < 5; k++)
                    {
                        if (s.Length < k) break;

                        int found;
                        if (matchesUccIndex.TryGetValue(System.Int32.Parse(s.Substring(0, k)), out found) && (yi = found) != 0)
                        {
                            i = k; break;
                        }
                    }
                    if (i == 0) break;

                    sb.Append('(').Append(s.Substring(0, i)).Append(')');
                    s = s.Substring(i);

                    if (yi > 0) //fixed length...
                    {
                        // Fixed lengths include the AI digits, so these are subtracted. Example:
                        // AI 01 has 16 - 2 = 14 data digits.
                        yi = yi - i;
                        if (s.Length <= yi) break;

                        sb.Append(FilterPrintable(s.Substring(0, yi)));
                        s = s.Substring(yi);
                    }
                    else //variable length...
                    {
                        j = s.IndexOf('\xC8');
                        if (j < 0) break;

                        sb.Append(s.Substring(0, j));
                        s = s.Substring(j + 1);
                    }
                }
            }
        }
        catch
        {
        }

        sb.Append(FilterPrintable(s));
        return sb.ToString();
    }

    internal static new string Ean13CheckDigit(string s)
    {
        char xc;
        StringBuilder sb = new StringBuilder();
        int xi = 0;
        while (xi < s.Length)
        {
            xc = s[xi];
            // Markers 202..205 enclose the next 2..5 characters in parentheses. Example: char 203
            // followed by "123" gives "(123)".
            if ((xc >= 202 && xc <= 203) || (xc >= 204 && xc <= 205))
            {
                sb.Append('(');
                sb.Append(s.Substring(xi + 1, xc - 200));
                sb.Append(')');
                xi += 1 + xc - 200;
            }
            else
            {
                sb.Append(xc);
                xi += 1;
            }
        }
        return sb.ToString();
    }

    private string EncodeExplicit(string s)
    {
        StringBuilder sb = new StringBuilder();
        // The explicit start markers are mapped to Code 128 start values 103..105. The first char
        // then selects the starting code set.
        s = s.Replace('Ò', 'g').Replace('Ó', 'h').Replace('Ô', 'i'); //normalize 210,211,212 values for code 128 auto C

        char cd = s[0];
        sb.Append(cd);
        int len = s.Length;
        int xi = 1;
        while (xi < len)
        {
            int i = s[xi];
            switch (cd)
            {
                case '\x0067'://CODEA
                    {
                        if (s[xi] == ('\x0069')) // switch to CODEC...
                        {
                            cd = '\x0069';//CODEC
                            sb.Append('\x0063');
                        }
                        else if (s[xi] == ('\x0068')) // switch to CODEB...
                        {
                            cd = '\x0068';//CODEB
                            sb.Append('\x0064');
                        }
                        else if (i == 200)
                        {
                            sb.Append('\x0066');//FNC1
                        }
                        else if (i < 32) // CODE A...
                        {
                            sb.Append((char)(i + 64));
                        }
                        else
                        {
                            sb.Append((char)(i - 32));
                        }

                        xi++;
                    }
                    break;
                case '\x0068'://CODEB
                    {
                        if (s[xi] == ('\x0069')) // switch to CODEC...
                        {
                            cd = '\x0069';//CODEC
                            sb.Append('\x0063');
                        }
                        else if (s[xi] == ('\x0067')) // switch to CODEA...
                        {
                            cd = '\x0067';//CODEA
                            sb.Append('\x0065');
                        }
                        else if (i == 200)
                        {
                            sb.Append('\x0066');//FNC1
                        }
                        else
                        {
                            sb.Append((char)(i - 32));
                        }

                        xi++;
                    }
                    break;
                default://CODEC...
                    {
                        if (s[xi] == ('\x0068')) // switch to CODEB...
                        {
                            cd = '\x0068';//CODEB
                            sb.Append('\x0064');
                            xi++;
                        }
                        else if (s[xi] == ('\x0067')) // switch to CODEA...
                        {
                            cd = '\x0067';//CODEA
                            sb.Append('\x0065');
                            xi++;
                        }
                        else if (IsDigitRun(s, xi, 2))
                        {
                            string wf = PackDigits(s, xi, 2);
                            xi += wf[0];
                            sb.Append(wf.Substring(1)); //skip 1st char (it's the number of chars encoded)
                        }
                        else
                        {
                            i = s[xi++];
                            if (i == 200)
                            {
                                sb.Append('\x0066');//FNC1
                            }
                            else if (i < 32)
                            {
                                cd = '\x0067';//CODEA
                                sb.Append('\x0065');
                                sb.Append((char)(i + 64));
                            }
                            else //CODEB
                            {
                                cd = '\x0068';//CODEB
                                sb.Append('\x0064');
                                sb.Append((char)(i - 32));
                            }
                        }
                    }
                    break;
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Null or empty input returns false, because the null test comes before the loop and the loop
    /// never runs. Beyond the allowed set, only the caption markers 202..205 and the start markers
    /// 210..212 are accepted.
    /// </summary>
    internal static bool CheckCharset(string s)
    {
        bool isValid = (s != null && s.Length > 0);
        char xc;
        foreach (char c in s)
        {
            xc = c;
            if (!(IsValidChar(xc) || xc == 202 || xc == 203 || xc == 204 || xc == 205
                    || (xc >= 210 && xc <= 212)))
            {
                isValid = false;
                break;
            }

        }

        return isValid;

    }

    private static bool IsValidChar(char c)
    {
        if ((c >= '0' && c <= '9')
                || (c >= 'A' && c <= 'Z')
                || (c >= 'a' && c <= 'z'))
            return true;

        if (c == 200 || c == '!' || c == '"' || c == '%' || c == '&' || c == '\''
                || c == '(' || c == ')' || c == '*' || c == '+' || c == ',' || c == '-'
                || c == '.' || c == '/' || c == ':' || c == ';' || c == '<' || c == '='
                || c == '>' || c == '?' || c == '_')
            return true;

        return c == ' ';

    }

    /// <summary>
    /// A check character is reported only when a composite part is requested.
    /// </summary>
    public override bool HasChecksum()
    {
        return Variant > 0;
    }

    #endregion
}
