// The GS1 DataBar (RSS-14) encoder, base of this part's DataBar Limited and Stacked encoders: part
// 024's Rss14Barcode, ported onto this part's BarcodeBase under the name this part calls it by;
// members take the names the subclasses use. Its string lookups are part 024's hidden table.
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Encodes RSS-14 barcodes with an optional composite component
/// </summary>
internal class BarcodeRenderBase : BarcodeBase {
    /// <summary>
    /// Set by BuildBars from compositeMode, so it is only current after BuildGeometry has run.
    /// </summary>
    protected internal bool hasComposite;

    /// <summary>
    /// GroupBase and GroupDivisor are indexed by the group number from GetOddGroup. EncodeData
    /// subtracts the base from a character value, then splits the rest by the divisor into the two
    /// values that GetWidths turns into widths.
    /// </summary>
    protected int[] GroupBase;

    protected int[] GroupDivisor;

    /// <summary>
    /// OddModulesA/B give the total module count and OddWidthsA/B the widest element allowed for
    /// the two interleaved halves of an odd character, indexed by group.
    /// </summary>
    protected int[] OddModulesA;

    protected int[] OddModulesB;

    protected int[] OddWidthsA;

    protected int[] OddWidthsB;

    /// <summary>
    /// The even-character counterparts of the odd tables above, indexed by the group number from
    /// GetEvenGroup.
    /// </summary>
    protected int[] EvenBase;

    protected int[] EvenDivisor;

    protected int[] EvenModulesA;

    protected int[] EvenModulesB;

    protected int[] EvenWidthsA;

    protected int[] EvenWidthsB;

    /// <summary>
    /// Indexed by checksum / 9 and checksum % 9, so after the two skipped values (highest result
    /// 80) it needs at least nine entries.
    /// </summary>
    protected string[] CheckCharacters;

    /// <summary>
    /// Weight for each of the eight width digits of each of the four data characters, used by
    /// ComputeChecksum.
    /// </summary>
    protected int[,] ChecksumWeights;

    /// <summary>
    /// The four data characters and two check halves are digit strings of element widths,
    /// overwritten on every EncodeData call.
    /// </summary>
    protected string LeftPattern;

    protected string RightPattern;

    protected string Group3Code;

    protected string Group4Code;

    protected string ChecksumPattern;

    protected string RightCheckChar;

    /// <summary>
    /// BuildGeometry requires the primary data to match this before encoding.
    /// </summary>
    private static string dataPattern = StringTable.GetCachedString(-809526953);

    /// <summary>
    /// 0 means no composite. 1 first tries AddOn2Barcode and falls back to 2 if that throws. 2 uses
    /// MicroPdf417Encoder2.
    /// </summary>
    protected internal short compositeMode;

    /// <summary>
    /// Text after the first '|' in the data; parts after a second '|' are dropped.
    /// </summary>
    protected string compositeData;

    /// <summary>
    /// Chooses whether composite text is run through Gs1CompositeBarcode.EncodeAiSequence or only
    /// checked with HasValidCharacters.
    /// </summary>
    private bool compositeEnabled;

    /// <summary>
    /// Gets the encoding variant used for the composite component.
    /// </summary>
    /// <returns>The encoding variant.</returns>
    protected virtual short Mode {
        // Passed to the composite encoder as dataColumns, and selects how the separator row
        // between the composite and the linear bars is drawn (3 or 4).
        get {
            return 4;
        }
    }



    public override bool SupportsSupplement() {
        return this.compositeMode > 0;
    }

    public bool IsCompositeEnabled() {
        return compositeEnabled;
    }

    public void SetCompositeEnabled(bool value) {
        compositeEnabled = value;
    }


    /// <summary>
    /// Number of elements in each half of a character; GetWidths returns this many widths, so a
    /// value of 4 gives eight-digit characters.
    /// </summary>
    protected virtual int ModuleCount() {
        return 4;
    }

    /// <summary>
    /// Order matters: the data is split and validated, then the base geometry is built, then
    /// BuildBars draws into it.
    /// </summary>
    internal override void BuildGeometry() {

        if (base.GetData() == null || base.GetData().Length == 0)
            throw new BarcodeException(10000);

        // The data is replaced by the part before '|', so later GetData calls see only the primary
        // number.
        String[] parts = GetData().Split(new char[] { '|' });
        base.SetData(parts[0]);

        compositeData = parts.Length > 1 ? parts[1] : string.Empty;

        if (!BarcodeBase.MatchesPattern(GetData(), dataPattern))
            throw new BarcodeException(11000);


        if (compositeData.Length > 0) {
            if (IsCompositeEnabled()) {
                Gs1CompositeBarcode.EncodeAiSequence(compositeData);
            }
            else {
                if (!Gs1CompositeBarcode.HasValidCharacters(compositeData))
                    throw new BarcodeException(11001);
            }

        }
        else {
            // Without composite text the mode is forced to 0, so BuildBars draws no composite or
            // separator.
            compositeMode = 0;
        }

        base.BuildGeometry();

        BuildBars();

    }

    protected virtual void BuildBars() {

        hasComposite = compositeMode > 0;

        BarcodeBase UPCSupplemental = null;

        StringBuilder encodedString;
        bool black;
        int k;

        String encodedData;

        String EANCode;
        if (hasComposite) {
            // With a composite, a prefix goes before the 13 padded digits; when this makes 14
            // characters, the validation step skips the first one.
            EANCode = StringTable.GetCachedString(-809524735) + GetData().PadLeft(13, '0');
        }
        else {
            EANCode = GetData().PadLeft(13, '0');
        }



        // A single long of up to 14 digits, which EncodeData splits into four character values.
        long value = long.Parse(EANCode);
        encodedData = EncodeData(value);

        encodedString = new StringBuilder();

        black = false;

        // Starting one module left of zero means the first element is placed from there.
        SetCursorX(-GetModuleWidth());

        // Width digits alternate space, bar, space, starting with a space. With no bar spacing,
        // AddPattern draws each element. Otherwise only bars get boxes, widened by the bar
        // spacing, while the cursor still moves by the plain width.
        for (k = 0; k < encodedData.Length; k++) {
            if (GetBarSpacing() == 0d) {
                AddPattern(encodedData.Substring(k, 1), black ? StringTable.GetCachedString(-809524727) : StringTable.GetCachedString(-809527002));
            }
            else {
                if (black) {
                    geometry.GetElements().Add(new BoundingBox(GetCursorX(), 0d, ((encodedData[k] - '0') * GetModuleWidth() + GetBarSpacing()), GetBarHeight()));
                }
                SetCursorX(GetCursorX() + (encodedData[k] - '0') * GetModuleWidth());
            }

            // Pads to the digit's width with '1' for bars and '0' for spaces, so encodedString
            // records the symbol module by module; the separator row below is built from it.
            encodedString.Append(black ? StringTable.GetCachedString(-809524735).PadRight(encodedData[k] - '0', '1') : StringTable.GetCachedString(-809520134).PadRight(encodedData[k] - '0', '0'));
            black = !black;

        }

        // The human-readable text is a prefix plus 13 digits plus the EAN check digit of those
        // digits, taken after the leading character when the code string is 14 long.
        if (GetIsValidated()) {

            int middleOffset = 0;
            if (EANCode.Length == 14) {
                middleOffset = 1;
            }

            String mid = EANCode.Substring(middleOffset, 13);

            SetEncodedText(StringTable.GetCachedString(-809526994) + mid + BarcodeBase.CalculateEanCheckDigit(mid).ToString());

        }



        if (compositeMode > 0) {

            if (compositeMode == 1) {
                try {
                    // Any exception while building the two-digit supplement, including merging its
                    // lookup table, switches to the MicroPDF417 path below.
                    UPCSupplemental = new AddOn2Barcode();
                    ((AddOn2Barcode)UPCSupplemental).dataColumns = Mode;
                    UPCSupplemental.SetData(compositeData);
                    UPCSupplemental.SetModuleWidth(GetModuleWidth());
                    UPCSupplemental.SetWideRatio(GetWideRatio());
                    UPCSupplemental.BuildGeometry();
                    if (UPCSupplemental.GetLookupTable().Count > 0) {
                        foreach (object key in UPCSupplemental.GetLookupTable().Keys)
                            GetLookupTable().Add(key, UPCSupplemental.GetLookupTable()[key]);
                    }
                }
                catch {
                    compositeMode = 2;
                }
            }



            if (compositeMode == 2) {
                UPCSupplemental = new MicroPdf417Encoder2();

                ((MicroPdf417Encoder2)UPCSupplemental).dataColumns = Mode;

                UPCSupplemental.SetData(compositeData);
                UPCSupplemental.SetModuleWidth(GetModuleWidth());
                UPCSupplemental.SetWideRatio(GetWideRatio());
                UPCSupplemental.BuildGeometry();

                if (UPCSupplemental.GetLookupTable().Count > 0) {
                    foreach (object key in UPCSupplemental.GetLookupTable().Keys)
                        GetLookupTable().Add(key, UPCSupplemental.GetLookupTable()[key]);
                }
            }

            // Only when the composite produced elements are the two symbols merged. The linear
            // bars are moved aside into gvRect so that the composite elements go into the geometry
            // first.
            if (UPCSupplemental.GetGeometry().GetElements().Count > 0) {

                ElementCollection gvRect = new ElementCollection();
                gvRect.GetElements().AddRange(GetGeometry().GetElements());
                GetGeometry().GetElements().Clear();

                Point2D bb_main = UPCSupplemental.GetGeometry().GetBounds();
                Point2D bb_gv = gvRect.GetBounds();


                double xDelta = 0;
                double gvDelta = 0;

                // Aligns left edges. If the linear part starts further right, the composite is
                // shifted right by the gap less one module. Otherwise the linear part moves right
                // by the gap plus one module, or by exactly one module when the edges match.
                if (bb_gv.GetX() > bb_main.GetX()) gvDelta = bb_gv.GetX() - bb_main.GetX() - GetModuleWidth();
                else if (bb_gv.GetX() < bb_main.GetX()) xDelta = bb_main.GetX() - bb_gv.GetX() + GetModuleWidth();
                else xDelta = GetModuleWidth();


                // Y from the composite's bounds becomes the separator row's top. The linear bars
                // go one module lower, leaving that row between them and the composite.
                double sGV_Y = bb_main.GetY();

                int elementIndex;
                BoundingBox r;

                if (gvDelta != 0) {
                    for (elementIndex = 0; elementIndex < UPCSupplemental.GetGeometry().GetElements().Count; elementIndex++) {

                        r = UPCSupplemental.GetGeometry().GetElements()[elementIndex];
                        // Each shifted box is written back into the list after its Left changes.
                        r.Left(r.Left() + gvDelta);
                        UPCSupplemental.GetGeometry().GetElements()[elementIndex] = r;

                    }
                }

                GetGeometry().GetElements().AddRange(UPCSupplemental.GetGeometry().GetElements());



                for (var gv = 0; gv < gvRect.GetElements().Count; gv++) {
                    r = gvRect.GetElements()[gv];
                    r.Left(r.Left() + xDelta);
                    // Drops the linear bars below the composite and the one-module separator row.
                    r.Top(r.Top() + (sGV_Y + GetModuleWidth()));
                    gvRect.GetElements()[gv] = r;
                }

                GetGeometry().GetElements().AddRange(gvRect.GetElements());

                // The separator skips the first and last four modules of the linear pattern and
                // starts three modules in, from the same xDelta the bars were shifted by.
                double xStart = xDelta + (3 * GetModuleWidth());
                for (int i2 = 4; i2 < encodedString.Length - 4; i2++) {

                    // Mode 3 puts a separator module over every space module of the linear symbol,
                    // the inverse of its bars.
                    if (Mode == 3) {
                        if (encodedString[i2] == '0') {
                            GetGeometry().GetElements().Add(new BoundingBox(xStart, sGV_Y, GetModuleWidth(), GetModuleWidth(), true));
                        }
                    }

                    else if (Mode == 4) {
                        // In mode 4, module ranges up to 17, 33–64 and above 77 are inverted like
                        // mode 3.
                        if (i2 <= 17 && encodedString[i2] == '0') {
                            GetGeometry().GetElements().Add(new BoundingBox(xStart, sGV_Y, GetModuleWidth(), GetModuleWidth(), true));
                        }

                        else if (i2 > 17 && i2 <= 32) {

                            // Within 18–32 and 65–77, a space right after a bar starts with a
                            // filled module, and each further space toggles. For a bar followed by
                            // three spaces, this gives filled, empty, filled. The flag carries
                            // over from the bar loop, and from the previous range.
                            if (encodedString[i2] == '0' && encodedString[i2 - 1] == '1') {
                                black = true;
                            }

                            if (encodedString[i2] == '0' & black) {
                                GetGeometry().GetElements().Add(new BoundingBox(xStart, sGV_Y, GetModuleWidth(), GetModuleWidth(), true));
                            }

                            if (encodedString[i2] == '0')
                                black = !black;
                        }

                        else if (i2 > 32 && i2 <= 64 && encodedString[i2] == '0') {
                            GetGeometry().GetElements().Add(new BoundingBox(xStart, sGV_Y, GetModuleWidth(), GetModuleWidth(), true));
                        }

                        else if (i2 > 64 && i2 <= 77) {

                            if (encodedString[i2] == '0' && encodedString[i2 - 1] == '1') {
                                black = true;
                            }

                            if (encodedString[i2] == '0' & black) {
                                GetGeometry().GetElements().Add(new BoundingBox(xStart, sGV_Y, GetModuleWidth(), GetModuleWidth(), true));
                            }

                            if (encodedString[i2] == '0')
                                black = !black;
                        }

                        else if (i2 > 77 && encodedString[i2] == '0') {
                            GetGeometry().GetElements().Add(new BoundingBox(xStart, sGV_Y, GetModuleWidth(), GetModuleWidth(), true));
                        }

                    }


                    xStart += GetModuleWidth();

                }


            }

        }

    }

    protected virtual string EncodeData(long value) {
        long v1;
        long v2;

        // 4537077 equals 1597 × 2841, matching the 2841 values GetOddGroup accepts and the 1597
        // GetEvenGroup accepts. For 10000000: v1 = 2 and v2 = 925846. Then g0 = 0, m0 = 2, g1 =
        // 579 and m1 = 1183.
        v1 = value / 4537077L;
        v2 = value % 4537077L;

        int g0 = (int)(v1 / 1597);
        int m0 = (int)(v1 % 1597);

        int g1 = (int)(v2 / 1597);
        int m1 = (int)(v2 % 1597);

        int gp_0 = GetOddGroup(g0);
        int mp_0 = GetEvenGroup(m0);
        int gp_1 = GetOddGroup(g1);
        int mp_1 = GetEvenGroup(m1);

        // A value whose quotient exceeds 2840 (or any negative part) has no group and is rejected
        // with the same error as bad input.
        if (gp_0 == -1 || mp_0 == -1 || gp_1 == -1 || mp_1 == -1)
            throw new BarcodeException(11000);

        // For g1 = 579 in group 1, the quotient and remainder by that group's divisor are the
        // values for its two interleaved halves.
        int n1 = (g0 - GroupBase[gp_0]) / GroupDivisor[gp_0];
        int k1 = (g0 - GroupBase[gp_0]) % GroupDivisor[gp_0];
        int n2 = (g1 - GroupBase[gp_1]) / GroupDivisor[gp_1];
        int k2 = (g1 - GroupBase[gp_1]) % GroupDivisor[gp_1];

        int n21 = (m0 - EvenBase[mp_0]) / EvenDivisor[mp_0];
        int k21 = (m0 - EvenBase[mp_0]) % EvenDivisor[mp_0];
        int n22 = (m1 - EvenBase[mp_1]) / EvenDivisor[mp_1];
        int k22 = (m1 - EvenBase[mp_1]) % EvenDivisor[mp_1];


        LeftPattern = BuildCharacterPattern(1, gp_0, n1, k1);
        // The even characters pass the remainder first and the quotient second, the reverse of the
        // odd characters.
        RightPattern = BuildCharacterPattern(2, mp_0, k21, n21);
        Group3Code = BuildCharacterPattern(3, gp_1, n2, k2);
        Group4Code = BuildCharacterPattern(4, mp_1, k22, n22);

        int checksum = ComputeChecksum(new string[] { LeftPattern, RightPattern, Group3Code, Group4Code });
        // Skipping 8 and 72 maps 0–78 onto 0–80. For example 71 becomes 73, and 78 becomes 80,
        // which gives indexes 8 and 8.
        if (checksum >= 8)
            checksum++;
        if (checksum >= 72)
            checksum++;

        int indexg = checksum / 9;
        int indexp = checksum % 9;

        ChecksumPattern = CheckCharacters[indexg];
        RightCheckChar = CheckCharacters[indexp];

        // Symbol order: guard, left character, left check half, reversed right character, fourth
        // character, reversed right check half, reversed third character, guard.
        StringBuilder sb = new StringBuilder(StringTable.GetCachedString(-809533308));
        sb.Append(LeftPattern);
        sb.Append(ChecksumPattern);
        sb.Append(UnitHelpers.ReverseText(RightPattern));
        sb.Append(Group4Code);
        sb.Append(UnitHelpers.ReverseText(RightCheckChar));
        sb.Append(UnitHelpers.ReverseText(Group3Code));
        sb.Append(StringTable.GetCachedString(-809533308));
        return sb.ToString();
    }

    /// <summary>
    /// Groups cover 161, 800, 1054, 700 and 126 values, 2841 in all; anything else returns -1.
    /// </summary>
    protected int GetOddGroup(int n) {
        int k = n;
        if (k >= 0 && k <= 160)
            return 0;
        int h = n;
        if (h >= 161 && h <= 960)
            return 1;
        if (n >= 961 && n <= 2014)
            return 2;
        if (n >= 2015 && n <= 2714)
            return 3;
        if (n >= 2715 && n <= 2840)
            return 4;
        return -1;
    }

    /// <summary>
    /// Groups cover 336, 700, 480 and 81 values, 1597 in all.
    /// </summary>
    protected int GetEvenGroup(int n) {
        int k = n;
        if (k >= 0 && k <= 335)
            return 0;
        int h = n;
        if (h >= 336 && h <= 1035)
            return 1;
        if (n >= 1036 && n <= 1515)
            return 2;
        if (n >= 1516 && n <= 1596)
            return 3;
        return -1;
    }


    /// <summary>
    /// Binomial coefficient C(x, y). It multiplies from x down past the larger of y and x − y, and
    /// divides by 1..m in between to keep the product small. For C(5,2): 5/1 = 5, then 5·4/2 = 10.
    /// </summary>
    protected int Combinations(int x, int y) {
        int v1, v2, n, m, lastY;
        if ((x - y) > y) {
            m = y;
            lastY = x - y;
        }
        else {
            m = x - y;
            lastY = y;
        }
        v2 = 1;
        v1 = 1;
        for (n = x; n > lastY; --n) {
            v2 *= n;
            if (v1 <= m) {
                v2 /= v1;
                v1++;
            }
        }
        while (v1 <= m)
            v2 /= v1++;

        return v2;

    }

    /// <summary>
    /// Turns value n into ModuleCount element widths summing to c_width, none above max. For each
    /// element but the last, the width grows while n still exceeds the number of patterns that
    /// start with the smaller width. The last element takes what is left.
    /// </summary>
    protected int[] GetWidths(int n, int c_width, int max, int f) {

        int elementCount = ModuleCount();
        int[] array = new int[elementCount];

        int firstBit = 0;
        for (int i = 0; i < elementCount - 1; ++i) {
            int count = 1;
            int n2;
            // firstBit holds a bit for each element still at width 1. When f is 0 and none is, the
            // count leaves out patterns that have no width-1 element at all.
            firstBit |= 1 << i;
            while (true) {
                n2 = Combinations(c_width - count - 1, elementCount - i - 2);
                if (f == 0 && firstBit == 0) {

                    int v = c_width - count - (elementCount - i - 1);
                    if (v >= (elementCount - i - 1))
                        n2 -= Combinations(c_width - count - (elementCount - i), elementCount - i - 2);
                }

                // Removes from the count the patterns where some later element would be wider than
                // max.
                if (elementCount - i - 1 > 1) {
                    int n4 = 0;
                    int n2b = c_width - count - (elementCount - i - 2);
                    while (n2b > max) {
                        n4 += Combinations(c_width - count - n2b - 1, elementCount - i - 3);
                        --n2b;
                    }
                    n2 -= n4 * (elementCount - 1 - i);
                }
                else if (c_width - count > max) {
                    --n2;
                }

                n -= n2;
                if (n < 0)
                    break;
                ++count;
                firstBit &= ~(1 << i);
            }
            n += n2;
            c_width -= count;
            array[i] = count;
        }
        array[elementCount - 1] = c_width;

        return array;
    }


    protected virtual string BuildCharacterPattern(int step, int j, int n1, int k1) {

        int[] l, k;
        // Steps 1 and 3 use the odd tables, 2 and 4 the even ones. The flag passed to GetWidths is
        // swapped between the two halves.
        if (step == 1 || step == 3) {
            l = GetWidths(n1, OddModulesA[j], OddWidthsA[j], 1);
            k = GetWidths(k1, OddModulesB[j], OddWidthsB[j], 0);
        }
        else {
            l = GetWidths(n1, EvenModulesA[j], EvenWidthsA[j], 0);
            k = GetWidths(k1, EvenModulesB[j], EvenWidthsB[j], 1);
        }

        StringBuilder sb = new StringBuilder();
        // Interleaves the two width sets, first half then second, giving one digit per element.
        for (int i = 0; i < l.Length; ++i) {
            sb.Append(l[i].ToString());
            sb.Append(k[i].ToString());
        }

        return sb.ToString();
    }

    protected virtual int ComputeChecksum(string[] j) {
        int n = 0;
        for (int i = 0; i < 4; ++i) {
            for (int y = 0; y < 8; ++y) {
                n += DigitValue(j[i][y]) * ChecksumWeights[i, y];
            }
        }
        // Modulo 79 keeps the result in range for the two skipped values added in
        // EncodeData.
        return n % 79;
    }

    /// <summary>
    /// Only valid for '0'–'9'; other characters give values outside 0–9.
    /// </summary>
    protected int DigitValue(char k) {
        return k - '0';
    }

    /// <summary>
    /// Builds the same one-character-per-module string as the bar loop in BuildBars, starting from
    /// the given colour and alternating after each width digit.
    /// </summary>
    protected string BuildModulePattern(string encodedData, bool black) {
        StringBuilder encodedString = new StringBuilder();
        int encodedDataLen = encodedData.Length;

        bool _black = black;
        for (int k = 0; k < encodedDataLen; k++) {
            encodedString.Append(_black ? StringTable.GetCachedString(-809524735).PadRight(DigitValue(encodedData[k]), '1') : StringTable.GetCachedString(-809520134).PadRight(DigitValue(encodedData[k]), '0'));
            _black = !_black;
        }
        return encodedString.ToString();
    }

}
