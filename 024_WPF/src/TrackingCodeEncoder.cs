/*
 * Turns input text into encoded barcode text and captions for four symbologies.
 * TrackingCodeEncoder.Encode splits its text into a 2-digit prefix, an 8-digit number and an
 * optional payload picked by the prefix. It maps each part to pieces of cached lookup strings,
 * pads the result into 3-character groups that are read back as 6-bit words, and appends 4 check
 * symbols from a GF(64) division whose tables are built on first use.
 * UspsIntelligentMailPackageBarcode and GroupedNumericBarcode reshape or validate their text
 * before base rendering and then build a grouped caption. Isbt128Barcode2 validates text per data
 * structure and adds a modulo-37 check character.
 */
using System;
using System.Text;
using System.Collections;
using Neodynamic.WPF;

internal sealed class TrackingCodeEncoder
{
    /// <summary>
    /// Indexed [a, b]; after InitGFInverse each entry holds the product a·b in GF(64) with
    /// reduction value 67 (x^6 + x + 1), so row 0 is all zeros and row 1 is the identity.
    /// </summary>
    private static int[,] gfInverse;
    private static int[] genPoly;
    private static string coder128;
    private static string c2;
    /// <summary>
    /// Sixty-four entries whose index is the symbol value: CalcDataWordsForRSCode maps a
    /// 3-character group to its index, and EncodeRSCode maps an index back to its entry.
    /// </summary>
    private static string[] c7;
    private static bool isGFInverseInited;

    static TrackingCodeEncoder()
    {
        gfInverse = new int[64, 64];
        genPoly = new int[5];
        c7 = new string[64] { StringTable.GetCachedString(-809522299), StringTable.GetCachedString(-809522285), StringTable.GetCachedString(-809522279), StringTable.GetCachedString(-809522585), StringTable.GetCachedString(-809522579), StringTable.GetCachedString(-809522565), StringTable.GetCachedString(-809522623), StringTable.GetCachedString(-809522609),
                              StringTable.GetCachedString(-809522603), StringTable.GetCachedString(-809522653), StringTable.GetCachedString(-809522647), StringTable.GetCachedString(-809522633), StringTable.GetCachedString(-809522627), StringTable.GetCachedString(-809522677), StringTable.GetCachedString(-809522671), StringTable.GetCachedString(-809522657),
                              StringTable.GetCachedString(-809522459), StringTable.GetCachedString(-809522445), StringTable.GetCachedString(-809522439), StringTable.GetCachedString(-809522489), StringTable.GetCachedString(-809522483), StringTable.GetCachedString(-809522469), StringTable.GetCachedString(-809522527), StringTable.GetCachedString(-809522513),
                              StringTable.GetCachedString(-809522507), StringTable.GetCachedString(-809522557), StringTable.GetCachedString(-809522551), StringTable.GetCachedString(-809522537), StringTable.GetCachedString(-809522531), StringTable.GetCachedString(-809522837), StringTable.GetCachedString(-809522831), StringTable.GetCachedString(-809522817),
                              StringTable.GetCachedString(-809522875), StringTable.GetCachedString(-809522861), StringTable.GetCachedString(-809522855), StringTable.GetCachedString(-809522905), StringTable.GetCachedString(-809522899), StringTable.GetCachedString(-809522885), StringTable.GetCachedString(-809522943), StringTable.GetCachedString(-809522929),
                              StringTable.GetCachedString(-809522923), StringTable.GetCachedString(-809522717), StringTable.GetCachedString(-809522711), StringTable.GetCachedString(-809522697), StringTable.GetCachedString(-809522691), StringTable.GetCachedString(-809522741), StringTable.GetCachedString(-809522735), StringTable.GetCachedString(-809522721),
                              StringTable.GetCachedString(-809522779), StringTable.GetCachedString(-809522765), StringTable.GetCachedString(-809522759), StringTable.GetCachedString(-809522809), StringTable.GetCachedString(-809522803), StringTable.GetCachedString(-809522789), StringTable.GetCachedString(-809523103), StringTable.GetCachedString(-809523089),
                              StringTable.GetCachedString(-809523083), StringTable.GetCachedString(-809523133), StringTable.GetCachedString(-809523127), StringTable.GetCachedString(-809523113), StringTable.GetCachedString(-809523107), StringTable.GetCachedString(-809523157), StringTable.GetCachedString(-809523151), StringTable.GetCachedString(-809523137) };

        coder128 = StringTable.GetCachedString(-809522329);
        c2 = StringTable.GetCachedString(-809522308);

        isGFInverseInited = false;
    }

    private static void InitGFInverse()
    {
        // The flag makes the table fill happen once; Encode calls this first because CalcRSCode
        // reads gfInverse and genPoly.
        if (!isGFInverseInited) {
            //Calcs GFInverse...
            int y, i, j;
            int gf, highBit, low;

            // Elements are 6-bit values from 0 to 63; a doubled value that reaches 64 is reduced
            // by XOR with 67, which clears bit 6 and folds x^6 into x + 1.
            highBit = 64;
            gf = 67;


            for (i = 0; i < 64; i++) {
                gfInverse[0, i] = 0;
                gfInverse[1, i] = i;
            }

            low = 1;

            // Walks the powers of 2: each new row y = 2·low is filled by doubling every entry of
            // row low with the same reduction, so row y holds y·b. Example: 2·40 = 80, and 80 XOR
            // 67 = 19. Since x^6 + x + 1 is primitive, all 63 nonzero rows are reached; the 63rd
            // pass rewrites row 1 with the identity and the 64th rewrites row 2 with the same
            // values.
            for (i = 0; i < 64; i++) {
                y = low * 2;
                if (y >= highBit) {
                    y = y ^ gf;
                }

                for (j = 0; j < 64; j++) {
                    gfInverse[y, j] = gfInverse[low, j] * 2;
                    if (gfInverse[y, j] >= highBit) {
                        gfInverse[y, j] = gfInverse[y, j] ^ gf;
                    }
                }

                low = y;
            }


            // The degree-4 divisor, constant term first; genPoly[4] is 1, so the divisor is monic.
            genPoly[0] = 48;
            genPoly[1] = 17;
            genPoly[2] = 29;
            genPoly[3] = 30;
            genPoly[4] = 1;

            isGFInverseInited = true;
        }
    }

    /// <summary>
    /// Maps each character to a 3-character slice of c2: A–Z start at 0, a–z at 78, 0–9 at 156, '#'
    /// takes the last triple, and space or any other character takes the one before it. Example:
    /// 'C' gives (67 - 65) * 3 = 6, and '5' gives (53 - 48) * 3 + 156 = 171.
    /// </summary>
    private static string EncodeTextAs128BCode(string text)
    {
        StringBuilder strAux = new StringBuilder();

        byte val;
        int pos = 0;

        for (int i = 0; i < text.Length; i++) {
            // The byte cast keeps only the low 8 bits, so a character above U+00FF is classified
            // by that low byte.
            val = (byte)text[i];

            if (val > 64 && val < 91) {
                //From A to Z
                pos = (val - 65) * 3;
            }
            else if (val > 96 && val < 123) {
                //From a to z
                pos = ((val - 97) * 3) + 78;
            }
            else if (val > 47 && val < 58) {
                //From 0 to 9
                pos = ((val - 48) * 3) + 156;
            }
            else if (val == 32) {
                //Space
                pos = c2.Length - 6;
            }
            else if (val == 35) {
                //#
                pos = c2.Length - 3;
            }
            else {
                //Other
                pos = c2.Length - 6;
            }

            strAux.Append(c2, pos, 3);
        }

        return strAux.ToString();
    }


    /// <summary>
    /// Joins the c7 entries for the four check symbols in result order; every value must lie
    /// between 0 and 63.
    /// </summary>
    private static string EncodeRSCode(int[] vals)
    {
        StringBuilder strAux = new StringBuilder();

        for (int i = 0; i < 4; i++) {
            strAux.Append(c7[vals[i]]);
        }

        return strAux.ToString();
    }

    /// <summary>
    /// Reads codeText in 3-character groups and stores each group's c7 index at the matching
    /// position of values. A group that is not in c7 leaves its slot as it was, which is 0 in the
    /// fresh array Encode passes.
    /// </summary>
    private static void CalcDataWordsForRSCode(string codeText, ref int[] values)
    {
        int dataLen = codeText.Length / 3;
        string val;

        for (int i = 1; i <= dataLen; i++) {
            val = codeText.Substring((i - 1) * 3, 3);

            for (int j = 0; j < 64; j++) {
                if (c7[j] == val) {
                    values[i - 1] = j;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Expects digits only: each digit d takes the 2 characters at position 2d of coder128, so '7'
    /// takes positions 14 and 15. Any other character makes int.Parse throw, and Encode reports
    /// that as a BarcodeException.
    /// </summary>
    private static string EncodeText(string text)
    {
        StringBuilder strAux = new StringBuilder();

        int pos;
        for (int i = 0; i < text.Length; i++) {
            pos = int.Parse(text[i].ToString()) * 2;
            strAux.Append(coder128, pos, 2);
        }

        return strAux.ToString();
    }

    public static string Encode(string text, out string checkValues)
    {
        string payload = string.Empty;
        string prefix;
        string number;
        BarSegment layout = default(BarSegment);

        try {
            InitGFInverse();

            // The text needs at least 10 characters, 2 for the prefix and 8 for the number, both
            // digits only; shorter input fails in Substring and is reported by the outer catch.
            prefix = text.Substring(0, 2);
            number = text.Substring(2, 8);
            payload = string.Empty;

            // The prefix decides how much trailing text becomes payload (5 or 10 characters) and
            // which padding target applies later through Row; any other prefix carries no payload.
            if (prefix == StringTable.GetCachedString(-809523195)) {
                layout.Offset = 5;
                layout.Column = 16;
                layout.Row = 59;

                try {
                    // Substring throws when fewer than 5 characters follow the number, so the
                    // catch takes whatever remains, possibly nothing; characters past the fifth
                    // are dropped.
                    payload = text.Substring(10, 5);
                }
                catch {
                    payload = text.Substring(10);
                }
            }
            else if (prefix == StringTable.GetCachedString(-809523188) || prefix == StringTable.GetCachedString(-809523173)) {
                layout.Offset = 10;
                layout.Column = 31;
                layout.Row = 62;

                try {
                    payload = text.Substring(10, 10);
                }
                catch {
                    payload = text.Substring(10);
                }
            }
            else {
                layout.Offset = 0;
                layout.Column = 0;
                layout.Row = 11;
            }

            layout.Marker = 'C';

            string encodedPrefix = EncodeText(prefix);
            string encodedNumber = EncodeText(number);
            string encodedPayload = string.Empty;

            if (payload != null && payload.Length > 0) {
                encodedPayload = EncodeTextAs128BCode(payload);
            }

            int len = encodedPayload.Length;

            // Appends one pad piece for each count missing up to 16, or up to 30 for the longer
            // layout, so a 5-character payload, encoded as 15, gets one piece.
            if (layout.Row == 59) {
                while (len < 16) {
                    len++;
                    encodedPayload += StringTable.GetCachedString(-809522974);
                }
            }
            else if (layout.Row == 62) {
                while (len < 30) {
                    len++;
                    encodedPayload += StringTable.GetCachedString(-809522974);
                }
            }

            string codeText = encodedPrefix + encodedNumber + encodedPayload;

            // Pads until the text splits evenly into 3-character groups, since each group becomes
            // one 6-bit data word.
            while (codeText.Length % 3 != 0) {
                codeText += StringTable.GetCachedString(-809522974);
            }

            int count = codeText.Length / 3;
            // Holds up to 100 words, but the 31-entry work buffer in CalcRSCode caps count at 27.
            int[] values = new int[100];
            CalcDataWordsForRSCode(codeText, ref values);

            int[] rsCodes = new int[4];
            // Computes 4 Reed-Solomon check symbols over count data words.
            CalcRSCode(count, ref values, ref rsCodes);

            string separator = StringTable.GetCachedString(-809522966);
            // Reports the four check symbols as decimal numbers in result order, joined by the
            // separator.
            checkValues = rsCodes[0].ToString() + separator + rsCodes[1].ToString() + separator + rsCodes[2].ToString() + separator + rsCodes[3].ToString();

            string rsText = EncodeRSCode(rsCodes);

            return StringTable.GetCachedString(-809522958) + codeText + rsText + StringTable.GetCachedString(-809522958);
        }
        catch (Exception ex) {
            // Any failure above, including short or non-digit input, surfaces as error 12000 with
            // the inner message appended.
            throw new BarcodeException(12000, BarcodeException.Errors[12000] + StringTable.GetCachedString(-809522966) + ex.Message);
        }
    }

    /// <summary>
    /// Divides the data polynomial, shifted up by x^4, by genPoly using the GF(64) products in
    /// gfInverse; the remainder gives the check symbols.
    /// </summary>
    private static void CalcRSCode(int dataCount, ref int[] values, ref int[] result)
    {
        int total, i, j;
        int[] work = new int[31];

        total = dataCount + 4;

        work[0] = 0;
        work[1] = 0;
        work[2] = 0;
        work[3] = 0;

        // Stores the data reversed above the four zeroed low slots, so values[0] becomes the
        // highest-degree coefficient. With dataCount 3: work[6] = values[0], work[5] = values[1]
        // and work[4] = values[2].
        for (i = 4; i <= total - 1; i++) {
            work[i] = values[total - 1 - i];
        }

        // Long division from the top: work[i + 4] is the current leading coefficient, and XOR-ing
        // genPoly times it into the window clears that slot at j = 4 because genPoly[4] is 1.
        // After the loop only work[0..3] can be nonzero.
        for (i = dataCount - 1; i >= 0; i--) {
            for (j = 0; j <= 4; j++) {
                work[i + j] ^= gfInverse[genPoly[j], work[i + 4]];
            }
        }

        // Reverses the remainder, so result[0] is its x^3 coefficient.
        for (i = 0; i <= 3; i++) {
            result[i] = work[3 - i];
        }
    }
}


/// <summary>
/// Rewrites its own text by prefix and length, inserting a fixed piece and a computed check digit,
/// before the Gs1 base renders; it then rebuilds the human-readable caption from the rendered text.
/// </summary>
internal sealed class UspsIntelligentMailPackageBarcode : Gs1Barcode128
{
    static string regEX = StringTable.GetCachedString(-809563930);

    public override bool ValidateData(string text)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(text, regEX);
    }

    protected override void RenderBars()
    {
        int check;
        int len = this.GetText().Length;
        string typeObj;

        bool supp5added = false;

        // Text that starts with one of five prefixes and is 21 or 25 characters long only gets a
        // check digit appended.
        if ((this.GetText().StartsWith(StringTable.GetCachedString(-809562248)) || this.GetText().StartsWith(StringTable.GetCachedString(-809562297)) || this.GetText().StartsWith(StringTable.GetCachedString(-809562290)) || this.GetText().StartsWith(StringTable.GetCachedString(-809562283)) || this.GetText().StartsWith(StringTable.GetCachedString(-809562276)))
            && (len == 21 || len == 25)) {
            string text = GetText();
            check = BarcodeSymbology.ComputeEanChecksum(GetText());
            string aux = text + check.ToString();
            base.SetText(aux);
        }
        else if (this.GetText().StartsWith(StringTable.GetCachedString(-809551675))) {
            // With the other prefix and 29 characters, the piece goes after the first 8
            // characters, and the check digit covers everything from position 8.
            if (len == 29) {
                string ai1 = GetText().Substring(0, 8);
                string ai2 = StringTable.GetCachedString(-809562325);
                string ai3 = GetText().Substring(8);
                check = BarcodeSymbology.ComputeEanChecksum(GetText().Substring(8));
                string aux = ai1 + ai2 + ai3 + check.ToString();
                base.SetText(aux);
            }
            else if (len == 33) {
                // For 33 characters, the characters at positions 8–9 and 12–13 decide whether the
                // piece goes after position 12, which sets supp5added, or after position 8; the
                // check digit covers the text from that split point.
                string iso = GetText().Substring(8, 2);
                typeObj = GetText().Substring(12, 2);

                if (iso != StringTable.GetCachedString(-809562297) && iso != StringTable.GetCachedString(-809562290)) {
                    check = BarcodeSymbology.ComputeEanChecksum(GetText().Substring(12));
                    string aux = GetText().Substring(0, 12) + StringTable.GetCachedString(-809562325) + GetText().Substring(12) + check.ToString();
                    base.SetText(aux);

                    supp5added = true;
                }
                else {
                    if (typeObj == StringTable.GetCachedString(-809562297) || typeObj == StringTable.GetCachedString(-809562290) || typeObj == StringTable.GetCachedString(-809562283) || typeObj == StringTable.GetCachedString(-809562276)) {
                        check = BarcodeSymbology.ComputeEanChecksum(GetText().Substring(12));
                        string aux = GetText().Substring(0, 12) + StringTable.GetCachedString(-809562325) + GetText().Substring(12) + check.ToString();
                        base.SetText(aux);

                        supp5added = true;
                    }
                    else {
                        check = BarcodeSymbology.ComputeEanChecksum(GetText().Substring(8));
                        string aux = GetText().Substring(0, 8) + StringTable.GetCachedString(-809562325) + GetText().Substring(8) + check.ToString();
                        base.SetText(aux);
                    }
                }
            }
            else {
                // Any other length gets the piece after position 8 and no check digit.
                base.SetText(GetText().Substring(0, 8) + StringTable.GetCachedString(-809562325) + GetText().Substring(8));
            }
        }
        else
            base.SetText(GetText());

        base.RenderBars();

        if (this.GetRightAligned()) {
            // Every 'È' is removed from the rendered text before it is split for display.
            string hrt = base.GetText().Replace('È'.ToString(), string.Empty);

            if (hrt.StartsWith(StringTable.GetCachedString(-809562248)) || hrt.StartsWith(StringTable.GetCachedString(-809562297)) || hrt.StartsWith(StringTable.GetCachedString(-809562290)) || hrt.StartsWith(StringTable.GetCachedString(-809562283)) || hrt.StartsWith(StringTable.GetCachedString(-809562276))) {
                // The caption is split into groups of 4: 22 characters end with a 2-character
                // group, and any other length gives six groups of 4 plus the remainder, which
                // needs at least 24 characters.
                if (hrt.Length == 22)
                    EncodedText = string.Format(StringTable.GetCachedString(-809562317), hrt.Substring(0, 4), hrt.Substring(4, 4), hrt.Substring(8, 4), hrt.Substring(12, 4), hrt.Substring(16, 4), hrt.Substring(20));
                else
                    EncodedText = string.Format(StringTable.GetCachedString(-809562355), hrt.Substring(0, 4), hrt.Substring(4, 4), hrt.Substring(8, 4), hrt.Substring(12, 4), hrt.Substring(16, 4), hrt.Substring(20, 4), hrt.Substring(24));
            }
            else if (hrt.Length == 30) {
                // A 30-character text whose characters 8–9 match the first prefix is shown as
                // groups of 3, 5, 4, 4, 4, 4, 4 and 2; otherwise its first 8 characters are
                // dropped and the rest is grouped by 4.
                if (hrt.Substring(8, 2) == StringTable.GetCachedString(-809562248)) {
                    EncodedText = string.Format(StringTable.GetCachedString(-809562125), hrt.Substring(0, 3), hrt.Substring(3, 5), hrt.Substring(8, 4), hrt.Substring(12, 4), hrt.Substring(16, 4), hrt.Substring(20, 4), hrt.Substring(24, 4), hrt.Substring(28));
                }
                else {
                    hrt = hrt.Substring(8);

                    EncodedText = string.Format(StringTable.GetCachedString(-809562317), hrt.Substring(0, 4), hrt.Substring(4, 4), hrt.Substring(8, 4), hrt.Substring(12, 4), hrt.Substring(16, 4), hrt.Substring(20));
                }
            }
            else {
                // Drops the leading part up to the split point chosen before rendering: 12
                // characters when supp5added is set, otherwise 8.
                if (supp5added)
                    hrt = hrt.Substring(12);
                else
                    hrt = hrt.Substring(8);

                if (hrt.Length == 22)
                    EncodedText = string.Format(StringTable.GetCachedString(-809562317), hrt.Substring(0, 4), hrt.Substring(4, 4), hrt.Substring(8, 4), hrt.Substring(12, 4), hrt.Substring(16, 4), hrt.Substring(20));
                else
                    EncodedText = string.Format(StringTable.GetCachedString(-809562355), hrt.Substring(0, 4), hrt.Substring(4, 4), hrt.Substring(8, 4), hrt.Substring(12, 4), hrt.Substring(16, 4), hrt.Substring(20, 4), hrt.Substring(24));
            }

            SetCaption(EncodedText);
        }
    }
}


/// <summary>
/// Requires text matching regEX, then passes its digits, split after the 20th, to
/// DigitCalculator.ComputeBitPattern and adds each resulting character as a code element.
/// </summary>
internal sealed class GroupedNumericBarcode : BarcodeSymbology
{
    static string regEX = StringTable.GetCachedString(-809515620);

    internal override void ResetElements()
    {
        // Validation runs before base.ResetElements, so bad text throws 10000 when empty or 11000
        // on a pattern mismatch, without any reset.
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeSymbology.MatchesPattern(GetText(), regEX))
            throw new BarcodeException(11000);

        base.ResetElements();

        BuildGroupedOutput();
    }

    protected void BuildGroupedOutput()
    {
        StringBuilder result = new StringBuilder();
        // Only digits are kept, so the split at 20 counts digits rather than raw characters; fewer
        // than 20 digits makes Substring throw.
        for (int i = 0; i < GetText().Length; i++) {
            if (Utilities.IsDigit(GetText()[i]))
                result.Append(GetText()[i]);
        }

        string data = result.ToString();
        string supp2 = data.Substring(0, 20);
        string supp5 = data.Substring(20);
        string pattern = DigitCalculator.ComputeBitPattern(supp2, supp5);

        // A null pattern adds no elements.
        if (pattern != null) {
            for (int j = 0; j < pattern.Length; j++) {
                AddCodeChar(pattern[j]);
            }
        }


        if (GetRightAligned()) {
            string separator = StringTable.GetCachedString(-809522966);

            // Caption groups come from the raw text at 2, 3, 6 and 9 characters, then 5, 5+4 or
            // 5+4+2 more for lengths 25, 29 and 31; other lengths show only the first 20
            // characters. Example: 31 characters give 2-3-6-9-5-4-2.
            result = new StringBuilder(GetText().Substring(0, 2) + separator);
            result.Append(GetText().Substring(2, 3) + separator);
            result.Append(GetText().Substring(5, 6) + separator);
            result.Append(GetText().Substring(11, 9));

            if (GetText().Length == 25) {
                result.Append(separator + GetText().Substring(20, 5));
            }
            else if (GetText().Length == 29) {
                result.Append(separator + GetText().Substring(20, 5) + separator + GetText().Substring(25, 4));
            }
            else if (GetText().Length == 31) {
                result.Append(separator + GetText().Substring(20, 5) + separator + GetText().Substring(25, 4) + separator + GetText().Substring(29, 2));
            }

            SetCaption(result.ToString());
        }
    }
}


/// <summary>
/// SetDataStructure must be called before SetText, since SetText takes the prefix and validation
/// pattern from ddsType; BuildSymbol then restores the prefix and computes a check character where
/// requiresCheck says so.
/// </summary>
internal sealed class Isbt128Barcode2 : Code128Encoder
{
    /// <summary>
    /// Indexed by the Isbt128DataStructure value, as are prefixes and patterns.
    /// </summary>
    internal static bool[] requiresCheck;

    internal static string[] prefixes;

    internal static string[] patterns;

    Isbt128DataStructure ddsType;
    string dataNoCD = string.Empty;
    string data = string.Empty;

    public Isbt128Barcode2()
        : base()
    {
    }

    /// <summary>
    /// Maps 0–9 to 0–9 and A–Z to 10–35, skips every other character including lowercase, and keeps
    /// s = (s + v) * 2 mod 37; the result is validChars at (38 - s) mod 37, which ranges from 0 to
    /// 36. Example: "A1" gives s = 20, then (20 + 1) * 2 mod 37 = 5, so index 33.
    /// </summary>
    internal static string ComputeCheckCharacter(string iccBBIS128)
    {
        int total = 0;
        int tempVal = 0, i = 0;
        int totChecksum = 0;
        int mod = 0;
        string validChars = StringTable.GetCachedString(-809504996);

        for (i = 0; i < iccBBIS128.Length; i++) {
            tempVal = (byte)iccBBIS128[i];
            if ((tempVal >= '0') && (tempVal <= '9') || (tempVal >= 'A') && (tempVal <= 'Z')) {
                if ((tempVal >= '0') && (tempVal <= '9'))
                    total = tempVal - '0';
                else
                    total = tempVal - 'A' + 10;

                totChecksum = (totChecksum + total) * 2 % 37;
            }
        }

        mod = (38 - totChecksum) % 37;

        return validChars[mod].ToString();
    }

    public Isbt128DataStructure GetDataStructure()
    {
        return ddsType;
    }

    public void SetDataStructure(Isbt128DataStructure value)
    {
        ddsType = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        int maxSize;
        string strAux, strTemp;
        int i;

        int ddsIndex = (int)ddsType;

        string code = prefixes[ddsIndex];

        strAux = null;

        // A leading prefix for this structure is stripped before validation; text without one is
        // validated as it is.
        if (value.StartsWith(code))
            strAux = value.Substring(code.Length);
        else
            strAux = value;


        // Structure 22 holds several pieces: the first 2 characters give their count, and a parse
        // failure or a count of 0 or less is rejected. The pieces start after character 5 and must
        // begin with '=' or '&'.
        if (ddsIndex == 22) {
            maxSize = 0;

            try {
                maxSize = int.Parse(strAux.Substring(0, 2));
            }
            catch {
            }

            if (maxSize <= 0)
                throw new BarcodeException(11000);

            ArrayList substrings = new ArrayList();
            strTemp = strAux.Substring(5);

            if (strTemp[0] != '=' && strTemp[0] != '&') {
                throw new BarcodeException(11000);
            }

            // Pieces are split on both '=' and '&'; an empty piece is found at position 0 by
            // IndexOf and rejected below.
            string[] subStrs2 = strTemp.Substring(1).Split('=');

            for (i = 0; i < subStrs2.Length; i++) {
                substrings.AddRange(subStrs2[i].Split('&'));
            }

            if (substrings.Count != maxSize) {
                throw new BarcodeException(11000);
            }

            int startIndex = -1;
            string subS = null;

            foreach (object subStr in substrings) {
                // IndexOf returns the first occurrence, so identical pieces are all checked at
                // that same position.
                startIndex = strTemp.IndexOf(subStr.ToString());

                if (startIndex < 1) {
                    throw new BarcodeException(11000);
                }

                // If the piece's first character is in the cached set, the whole piece is matched
                // against patterns[0]. Otherwise the delimiter plus that character is looked up in
                // prefixes, which must give an index of at least 1, and the rest of the piece is
                // matched against that pattern.
                if (!(StringTable.GetCachedString(-809504824).IndexOf(strTemp[startIndex]) < 0)) {
                    subS = subStr.ToString();
                    startIndex = 0;
                }
                else {
                    startIndex = BarcodeSymbology.IndexOf3(prefixes, strTemp.Substring(startIndex - 1, 2));

                    if (startIndex < 1) {
                        throw new BarcodeException(11000);
                    }

                    subS = subStr.ToString().Substring(1);
                }

                if (!BarcodeSymbology.MatchesPattern(subS, patterns[startIndex])) {
                    throw new BarcodeException(11000);
                }
            }

            // Structure 22 keeps the full input, prefix included, while other structures keep the
            // text without it.
            this.data = value;

            base.SetText(value);
        }
        else if (BarcodeSymbology.MatchesPattern(strAux, patterns[ddsIndex])) {
            this.data = strAux;

            base.SetText(strAux);
        }
        else {
            throw new BarcodeException(11000);
        }
    }

    protected override void BuildSymbol()
    {
        int ddsIndex = (int)ddsType;

        // Structure 0 leaves its last 2 characters out of the check computation; the result goes
        // into dataNoCD for the caption.
        if (requiresCheck[ddsIndex]) {
            string aux = data;

            if (ddsIndex == 0) {
                aux = data.Substring(0, data.Length - 2);
            }

            dataNoCD = ComputeCheckCharacter(aux);
        }

        // Structure 22's data already carries its own prefixes, so it is passed on unchanged.
        if (ddsIndex == 22) {
            base.SetText(data);
        }
        else
            base.SetText(prefixes[ddsIndex] + data);

        base.BuildSymbol();

        if (GetRightAligned()) {
            string temp = StringTable.GetCachedString(-809504841);

            // The structure 0 caption splits data plus check character into 5, 2, 6, 2 and 1
            // characters, which needs at least 16 characters.
            if (ddsIndex == 0) {
                temp = StringTable.GetCachedString(-809504835);
                string text = data + dataNoCD;

                SetCaption(string.Format(temp, text.Substring(0, 5), text.Substring(5, 2), text.Substring(7, 6), text.Substring(13, 2), text.Substring(15, 1)));
            }
            else if (requiresCheck[ddsIndex]) {
                temp = StringTable.GetCachedString(-809504870);
                SetCaption(string.Format(temp, data, dataNoCD));
            }
            else
                SetCaption(string.Format(temp, data + dataNoCD));
        }
    }
}
