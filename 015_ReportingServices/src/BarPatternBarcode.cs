/*
 * Four barcode encoders that each plug into a base encoder's build cycle. Each one validates or
 * rewrites the text, then calls the base build step, then sets the human-readable result.
 * PostalRouteBarcode checks digit strings against a fixed regex and, before building, splits them
 * with an FNC1 character and a GS1 check digit. BarPatternBarcode draws an eight-digit symbol from
 * digit width tables and can stack a PDF417 or MicroPDF417 component above it. GuardedBarcode
 * draws a frame around the bars its base lays out. RoutedBarcode validates text against structured
 * patterns and wraps it with a "+/" prefix and a check character before its base builds rows.
 */
using System;
using Neodynamic.ReportingServices;

/// <summary>
/// GS1-based encoder whose text is either a bare 21/25-digit body starting with 91 to 95 or 92/93,
/// or the same body preceded by a "420" block of 8 or 12 characters.
/// </summary>
internal sealed class PostalRouteBarcode : Gs1BarcodeEncoder {

        /// <summary>
        /// Separator inserted between the "420" block and the body. It is removed again before the
        /// human-readable text is formatted.
        /// </summary>
        private const char FNC1 = 'È';

        /// <summary>
        /// Five accepted shapes. "420" plus 5 digits, then 91 to 95 plus 19 or 20 digits. "420"
        /// plus 9 digits, then 92 to 95 plus 19 or 20 digits. "420" plus 5 digits, then 92/93 plus
        /// 23 or 24 digits. Either body on its own without the "420" block.
        /// </summary>
        private static string dataPattern = @"^((420\d{5}(91|92|93|94|95)(\d{19}|\d{20}))|(420\d{9}(92|93|94|95)(\d{19}|\d{20}))|(420\d{5}(92|93)(\d{23}|\d{24}))|((91|92|93|94|95)(\d{19}|\d{20}))|((92|93)(\d{23}|\d{24})))$";

        public override Boolean IsValid(System.String value) {
            return (System.Text.RegularExpressions.Regex.IsMatch(value, dataPattern));
        }

        /// <summary>
        /// Rewrites the text into its final encoded form before base.BuildModules runs, then
        /// reformats the result into space-separated groups when ShowCheck is on. The prefix length
        /// chosen here has to match the one the display code strips later.
        /// </summary>
        protected override void BuildModules() {
            // Set when the body is split off after a 12-character prefix rather than an
            // 8-character one. The display step reads it to know how much to strip.
            System.Boolean isTwoFNC1 = false;
            // A bare body without its check digit gets one appended; for example, 21 digits become
            // 22. A 22- or 26-digit body already carries the digit and is left as is.
            if (base.GetText().Length == 21 && (base.GetText().StartsWith("91") || base.GetText().StartsWith("92") || base.GetText().StartsWith("93") || base.GetText().StartsWith("94") || base.GetText().StartsWith("95")))
                base.SetText(base.GetText() + BarcodeEncoder.CalcGs1Checksum(base.GetText()).ToString());
            else if (base.GetText().Length == 25 && (base.GetText().StartsWith("91") || base.GetText().StartsWith("92") || base.GetText().StartsWith("93") || base.GetText().StartsWith("94") || base.GetText().StartsWith("95")))
                base.SetText(base.GetText() + BarcodeEncoder.CalcGs1Checksum(base.GetText()).ToString());
            else if (base.GetText().StartsWith("420"))
            {
                // Example: "420"+5 digits+"92"+19 digits is 29 characters. It becomes the first 8
                // characters, FNC1, the 21-digit body, and a check digit computed over the body
                // alone.
                if (base.GetText().Length == 29) {
                    object[] objArray = { base.GetText().Substring(0, 8), FNC1, base.GetText().Substring(8), BarcodeEncoder.CalcGs1Checksum(base.GetText().Substring(8)).ToString() };
                    base.SetText(String.Concat(objArray));
                }
                else if (base.GetText().Length == 33) {
                    // A 33-character text fits two shapes: an 8-character prefix with a 25-digit
                    // body, or a 12-character prefix with a 21-digit body. The two-digit codes at
                    // offsets 8 and 12 decide which one applies.
                    System.String text = base.GetText().Substring(8, 2);
                    System.String text2 = base.GetText().Substring(12, 2);
                    // True unless both offsets hold valid codes. In that case the branch picks
                    // whichever split has a valid code at its body start.
                    if ((!(text == "92") && !(text == "93")) || (!(text2 == "92") && !(text2 == "93") && !(text2 == "94") && !(text2 == "95"))) {
                        // A valid code at offset 8 means the 8-character split; otherwise the body
                        // is taken to start at offset 12.
                        if (text == "92" || text == "93") {
                            object[] objArray2 = { base.GetText().Substring(0, 8), FNC1, base.GetText().Substring(8), BarcodeEncoder.CalcGs1Checksum(base.GetText().Substring(8)).ToString() };
                            base.SetText(String.Concat(objArray2));
                        }
                        else {
                            object[] objArray3 = { base.GetText().Substring(0, 12), FNC1, base.GetText().Substring(12), BarcodeEncoder.CalcGs1Checksum(base.GetText().Substring(12)).ToString() };
                            base.SetText(String.Concat(objArray3));
                            isTwoFNC1 = true;
                        }
                    }
                    else {
                        // When both offsets hold valid codes, the 12-character prefix is
                        // preferred.
                        object[] objArray4 = { base.GetText().Substring(0, 12), FNC1, base.GetText().Substring(12), BarcodeEncoder.CalcGs1Checksum(base.GetText().Substring(12)).ToString() };
                        base.SetText(String.Concat(objArray4));
                        isTwoFNC1 = true;
                    }
                }
                else {
                    // Other "420" lengths (30 or 34) already include the check digit, so only the
                    // separator is inserted after the 8-character prefix.
                    object[] objArray4 = { base.GetText().Substring(0, 8), FNC1, base.GetText().Substring(8) };
                    base.SetText(String.Concat(objArray4));
                }
            }
            else
            {
                base.SetText(base.GetText());
            }
            base.BuildModules();
            if (this.GetShowCheck())
            {
                // FNC1 is stripped so the substring offsets below count digits only.
                System.String text3 = base.GetText().Replace(FNC1.ToString(), "");
                if (text3.StartsWith("91") || text3.StartsWith("92") || text3.StartsWith("93") || text3.StartsWith("94") || text3.StartsWith("95")) {
                    // Bare body: a 22-digit value prints as five groups of 4 and a final 2. A
                    // 26-digit value prints as six groups of 4 and a final 2.
                    if(text3.Length == 22)
                        this.HumanReadableText = System.String.Format("{0} {1} {2} {3} {4} {5}", text3.Substring(0, 4), text3.Substring(4, 4), text3.Substring(8, 4), text3.Substring(12, 4), text3.Substring(16, 4), text3.Substring(20));
                    else
                        this.HumanReadableText = System.String.Format("{0} {1} {2} {3} {4} {5} {6}", text3.Substring(0, 4), text3.Substring(4, 4), text3.Substring(8, 4), text3.Substring(12, 4), text3.Substring(16, 4), text3.Substring(20, 4), text3.Substring(24));
                }
                else if (text3.Length == 30) {
                    // A 30-digit text is either 8+22 or 12+18. A "91" at offset 8 keeps the "420"
                    // block and prints groups of 3,5,4,4,4,4,4,2. Otherwise only the 22-digit body
                    // after the prefix is shown.
                    if (text3.Substring(8, 2) == "91")
                        this.HumanReadableText = System.String.Format("{0} {1} {2} {3} {4} {5} {6} {7}", text3.Substring(0, 3), text3.Substring(3, 5), text3.Substring(8, 4), text3.Substring(12, 4), text3.Substring(16, 4), text3.Substring(20, 4), text3.Substring(24, 4), text3.Substring(28));
                    else {
                        text3 = text3.Substring(8);
                        this.HumanReadableText = System.String.Format("{0} {1} {2} {3} {4} {5}", text3.Substring(0, 4), text3.Substring(4, 4), text3.Substring(8, 4), text3.Substring(12, 4), text3.Substring(16, 4), text3.Substring(20));
                    }
                }
                else {
                    // Remaining lengths are stripped by the same prefix length chosen when
                    // building, leaving a 22- or 26-digit body.
                    if (isTwoFNC1)
                        text3 = text3.Substring(12);
                    else
                        text3 = text3.Substring(8);

                    if(text3.Length == 22)
                        this.HumanReadableText = System.String.Format("{0} {1} {2} {3} {4} {5}", text3.Substring(0, 4), text3.Substring(4, 4), text3.Substring(8, 4), text3.Substring(12, 4), text3.Substring(16, 4), text3.Substring(20));
                    else
                        this.HumanReadableText = System.String.Format("{0} {1} {2} {3} {4} {5} {6}", text3.Substring(0, 4), text3.Substring(4, 4), text3.Substring(8, 4), text3.Substring(12, 4), text3.Substring(16, 4), text3.Substring(20, 4), text3.Substring(24));
                }
                // Replaces the result the base build produced with the grouped form.
                this.SetResult(this.HumanReadableText);
            }
        }

    }
/// <summary>
/// Eight-digit bar-pattern symbol with start, centre and end guards. It has an optional 2D
/// composite component, given after a '|' in the text.
/// </summary>
internal sealed class BarPatternBarcode : UpcEanBarcode {

        /// <summary>
        /// Map each digit character to a string of four element widths. Both tables are filled
        /// once, by LoadPatterns in the constructor.
        /// </summary>
        private System.Collections.Hashtable leftPatterns;
        private System.Collections.Hashtable rightPatterns;

        private static string digitsPattern = @"^\d{1,}$";

        /// <summary>
        /// 0 means linear only. 1 tries PDF417 for the composite part, and 2 uses MicroPDF417.
        /// Initialize resets it to 0 only when there is no composite data; otherwise its current
        /// value is kept.
        /// </summary>
        internal short RenderMode;

        public BarPatternBarcode() {
            LoadPatterns();
        }

        /// <summary>
        /// Text after the first '|', or empty. Any further '|' parts are dropped.
        /// </summary>
        private string compositeData;

        /// <summary>
        /// Validation has to finish before base.Initialize and DrawBars run. A 7-digit input is
        /// accepted without a check digit and flagged reversed; an 8-digit input must carry a
        /// correct one.
        /// </summary>
        internal override void Initialize() {
            if (base.GetText() == null || base.GetText().Length == 0)
              throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

            System.String[] s = base.GetText().Split(new char[] {'|'});
            base.SetText(s[0]);

            this.compositeData = ((s.Length > 1) ? s[1] : "");
            if (BarcodeEncoder.IsMatchPattern(base.GetText(), digitsPattern)) {
                // Only 7 or 8 digits are accepted; anything else, including non-digits, throws
                // CODE_NOT_VALID.
                if (base.GetText().Length < 7 || base.GetText().Length > 8) {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else {
                    if (base.GetText().Length == 7)
                        base.SetIsReversed(true);
                    else if (this.IsCheckDigitValid(base.GetText()) == false)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
            }
            else
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

            // With ShowCheck on, the composite data goes through ParseAiData. Otherwise it must
            // pass IsValidGs1Data or CODE_NOT_VALID_IN_CC is thrown.
            if (this.compositeData.Length > 0) {
                if (this.get_ShowCheck())
                    Gs1BarcodeEncoder.ParseAiData(this.compositeData);
                else if (Gs1BarcodeEncoder.IsValidGs1Data(this.compositeData) == false)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
            }
            else
                this.RenderMode = 0;

            base.Initialize();
            this.DrawBars();
        }

        /// <summary>
        /// The check digit is computed over the first 7 characters and compared with the eighth as
        /// a character. Any length other than 8 throws rather than returning false.
        /// </summary>
        public bool IsCheckDigitValid(System.String s) {
            if (s.Length == 8) {
                System.Char ck = System.Char.Parse(UpcEanBarcode.ComputeCheckDigit(s.Substring(0, 7)).ToString(System.Globalization.CultureInfo.InvariantCulture));

                return (ck == s[7]);
            }
            else
              throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        protected void DrawBars() {
            // Step used to nudge the gap after a digit: one thirteenth of a module. The original
            // gap s is restored after every digit.
            System.Double interChar = this.GetModuleWidth() / 13;
            System.Double s = this.GetTrailingGap();
            // Completes a 7-digit text to 8 digits, so both loops below can index positions 0 to
            // 7.
            if (base.GetText().Length == 7)
                base.SetText(base.GetText() + UpcEanBarcode.ComputeCheckDigit(base.GetText()).ToString(System.Globalization.CultureInfo.InvariantCulture));


            // Guards use the alternate width only while a label is shown. The flag is switched
            // back off straight after, so digit patterns keep the normal width.
            if (base.GetShowLabel()) {
                base.SetUseAltWidth(true);
                this.AddPattern("nnn", "bwb");
                base.SetUseAltWidth(false);
            }
            else
                this.AddPattern("nnn", "bwb");

            // Cursor X after each section is recorded in a layout field: after the start guard,
            // the left digits, the centre guard, the right digits and the end guard. The composite
            // step later shifts these together.
            base.GetOrCreateBars().SetOriginX(this.GetCursorX());

            System.String bar;

            for (int i = 0; i <= 3; i++) {
                // With AddCheck on, group-one digits on the left shrink the gap and group-two
                // digits widen it. The right half below applies the opposite signs.
                if (UpcEanBarcode.IsGroupOneDigit(base.GetText()[i]) && this.get_AddCheck())
                    this.SetTrailingGap(Convert.ToDouble(s - interChar));
                else if(UpcEanBarcode.IsGroupTwoDigit(base.GetText()[i]) && this.get_AddCheck())
                    this.SetTrailingGap(Convert.ToDouble(s + interChar));

                bar = (System.String)this.leftPatterns[base.GetText()[i]];
                this.AddPattern(bar, "wbwb");
                this.SetTrailingGap(Convert.ToDouble(s));
            }

            base.GetOrCreateBars().SetOriginY(this.GetCursorX());

            if (base.GetShowLabel()) {
                base.SetUseAltWidth(true);
                this.AddPattern("nnnnn", "wbwbw");
                base.SetUseAltWidth(false);
            }
            else
                this.AddPattern("nnnnn", "wbwbw");

            base.GetOrCreateBars().SetSpacing(this.GetCursorX());

            for (int i = 4; i < 8; i++) {
                if (UpcEanBarcode.IsGroupOneDigit(base.GetText()[i]) && this.get_AddCheck())
                    this.SetTrailingGap(Convert.ToDouble(s + interChar));
                else if(UpcEanBarcode.IsGroupTwoDigit(base.GetText()[i]) && this.get_AddCheck())
                    this.SetTrailingGap(Convert.ToDouble(s - interChar));

                bar = (System.String)this.rightPatterns[base.GetText()[i]];
                this.AddPattern(bar, "bwbw");
                this.SetTrailingGap(Convert.ToDouble(s));
            }

            base.GetOrCreateBars().SetMargin(this.GetCursorX());

            if (base.GetShowLabel()) {
                base.SetUseAltWidth(true);
                this.AddPattern("nnn", "bwb");
                base.SetUseAltWidth(false);
            }
            else
                this.AddPattern("nnn", "bwb");

            base.GetOrCreateBars().SetQuietZone(this.GetCursorX());

            // Supplement is drawn after the end guard so it follows the main symbol along X.
            if (base.get_Supplement() != Supplement.None)
                base.DrawSupplement(base.get_Text());

            if ((base.GetShowCheck())) {
                // For a 7-digit input with ShowFull, the tag, if any, is appended to the displayed
                // text.
                if (this.GetIsReversed() == true && this.GetShowFull() == true)
                    base.SetResult((this.GetTag() != null)? base.GetText() + this.GetTag().ToString() : base.GetText());
                else
                    base.SetResult(base.GetText());
            }

            // Composite stacking runs only when a render mode was chosen. The child encoder gets
            // the same module width and wide ratio, and its cache entries are copied into this
            // encoder's cache.
            if (this.RenderMode > 0) {
                BarcodeEncoder child = null;
                if (this.RenderMode == 1) {
                    try {
                        child = new Pdf417Encoder();
                        ((Pdf417Encoder)child).SecurityLevel = 3;
                        child.SetText(compositeData);
                        child.SetModuleWidth(GetModuleWidth());
                        child.SetWideRatio(GetWideRatio());
                        child.Initialize();
                        if (child.GetCache().Count > 0) {
                            foreach (System.Object o in child.GetCache().Keys)
                                GetCache().Add(o, child.GetCache()[o]);
                        }
                    }
                    catch {
                        // Any exception from the PDF417 attempt falls through to the MicroPDF417
                        // branch below.
                        this.RenderMode = 2;
                    }
                }
                if (this.RenderMode == 2) {
                    child = new BinaryMicroPdf417Encoder();
                    ((BinaryMicroPdf417Encoder)child).encodingMode = 3;
                    child.SetText(compositeData);
                    child.SetModuleWidth(GetModuleWidth());
                    child.SetWideRatio(GetWideRatio());
                    child.Initialize();
                    if (child.GetCache().Count > 0) {
                        foreach (System.Object o in child.GetCache().Keys)
                            GetCache().Add(o, child.GetCache()[o]);
                    }
                }

                // The linear bars are parked in tmp, and the child's elements become the top of
                // the layout. Six one-module by two-module boxes in three rows form a separator.
                // The linear bars are then re-added below it, shifted by (x, y).
                if (child.GetOrCreateBars().GetElements().Count > 0) {
                    ElementLayout tmp = new ElementLayout();
                    tmp.GetElements().AddRange(base.GetOrCreateBars().GetElements());
                    base.GetOrCreateBars().GetElements().Clear();

                    BoundingBox item1;
                    Point2D dm = child.GetOrCreateBars().ComputeBounds();
                    // dm is the child's extent, and the quiet-zone field holds the linear symbol's
                    // width. Example: a 60-wide composite, a 40-wide linear symbol and a module of
                    // 1 give x = 19.
                    System.Double x = dm.GetX() - base.GetOrCreateBars().GetQuietZone() - this.GetModuleWidth();
                    System.Double y = dm.GetY();
                    base.GetOrCreateBars().GetElements().AddRange(child.GetOrCreateBars().GetElements());
                    // Rows one and three sit at x and dm.X-2m; the middle row sits one module
                    // further out on each side. Each row is 2 modules tall, so y ends 6 modules
                    // below the composite.
                    base.GetOrCreateBars().GetElements().Add(new BoundingBox(x, y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
                    base.GetOrCreateBars().GetElements().Add(new BoundingBox(dm.GetX() - (this.GetModuleWidth() * 2), y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
                    y += this.GetModuleWidth() * 2;
                    base.GetOrCreateBars().GetElements().Add(new BoundingBox(x - this.GetModuleWidth(), y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
                    base.GetOrCreateBars().GetElements().Add(new BoundingBox(dm.GetX() - this.GetModuleWidth(), y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
                    y += this.GetModuleWidth() * 2;
                    base.GetOrCreateBars().GetElements().Add(new BoundingBox(x, y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
                    base.GetOrCreateBars().GetElements().Add(new BoundingBox(dm.GetX() - (this.GetModuleWidth() * 2), y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
                    y += this.GetModuleWidth() * 2;

                    int i;
                    for (i = 0; i < tmp.GetElements().Count; i++) {
                        item1 = tmp.GetElements()[i];
                        item1.set_X(item1.get_X() + x);
                        item1.set_Y(item1.get_Y() + y);
                        // The element is written back after its X and Y change, so the shift holds
                        // even if BoundingBox is a value type.
                        tmp.GetElements()[i] = item1;
                    }
                    base.GetOrCreateBars().GetElements().AddRange(tmp.GetElements());

                    // Section markers are moved by the same x offset as the linear bars so they
                    // still line up with them.
                    base.GetOrCreateBars().SetSpacing(base.GetOrCreateBars().GetSpacing() + x);
                    base.GetOrCreateBars().SetOriginY(base.GetOrCreateBars().GetOriginY() + x);
                    base.GetOrCreateBars().SetOriginX(base.GetOrCreateBars().GetOriginX() + x);
                    base.GetOrCreateBars().SetQuietZone(base.GetOrCreateBars().GetQuietZone() + x);
                    base.GetOrCreateBars().SetMargin(base.GetOrCreateBars().GetMargin() + x);
                    base.GetOrCreateBars().SetHeight(base.GetOrCreateBars().GetHeight() + x);
                    base.GetOrCreateBars().SetWidth(base.GetOrCreateBars().GetWidth() + x);
                }
            }
        }

        private void LoadPatterns() {
            this.leftPatterns = new System.Collections.Hashtable();
            this.leftPatterns.Add('0', "3211");
            this.leftPatterns.Add('1', "2221");
            this.leftPatterns.Add('2', "2122");
            this.leftPatterns.Add('3', "1411");
            this.leftPatterns.Add('4', "1132");
            this.leftPatterns.Add('5', "1231");
            this.leftPatterns.Add('6', "1114");
            this.leftPatterns.Add('7', "1312");
            this.leftPatterns.Add('8', "1213");
            this.leftPatterns.Add('9', "3112");

            this.rightPatterns = new System.Collections.Hashtable();
            this.rightPatterns.Add('0', "3211");
            this.rightPatterns.Add('1', "2221");
            this.rightPatterns.Add('2', "2122");
            this.rightPatterns.Add('3', "1411");
            this.rightPatterns.Add('4', "1132");
            this.rightPatterns.Add('5', "1231");
            this.rightPatterns.Add('6', "1114");
            this.rightPatterns.Add('7', "1312");
            this.rightPatterns.Add('8', "1213");
            this.rightPatterns.Add('9', "3112");
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override System.Boolean HasValidInput() {
            // Reports true only when a composite render mode is active.
            return (this.RenderMode > 0);
        }

    }
/// <summary>
/// Wraps its base layout in a rectangular frame one margin unit thick, with clear space between the
/// frame and the bars.
/// </summary>
internal sealed class GuardedBarcode : BarcodeLayoutBase {

        internal override void Initialize() {
            base.Initialize();

            Point2D dm = base.GetOrCreateBars().ComputeBounds();
            // Bars are shifted by 5 units in X and Y, while the frame inner edge is at 1 unit.
            // That leaves 4 units of clear space on every side. Example: with r=1 and bounds
            // (100,50), the frame is 110 by 60.
            System.Double s = GetMarginRatio() * 5;
            System.Double interChar = this.GetMarginRatio();
            // moves bars to allow place left guard
            System.Int32 count = base.GetOrCreateBars().GetElements().Count;
            for (System.Int32 i = 0; i < count; i++) {
                BoundingBox item1 = base.GetOrCreateBars().GetElements()[i];
                base.GetOrCreateBars().GetElements()[i] = new BoundingBox(item1.get_X() + s, item1.get_Y() + s, item1.get_Width(), item1.get_Height(), item1.get_Flag());
            }

            // Inserted at index 0 in reverse, so the final order is top, left, right, bottom ahead
            // of the bars. dm comes from the bounds before the shift.
            base.GetOrCreateBars().GetElements().Insert(0, new BoundingBox(0, dm.GetY() + (this.GetMarginRatio() * 9), dm.GetX() + (this.GetMarginRatio() * 10), interChar));
            base.GetOrCreateBars().GetElements().Insert(0, new BoundingBox(dm.GetX() + (this.GetMarginRatio() * 9), interChar, this.GetMarginRatio(), dm.GetY() + (this.GetMarginRatio() * 8)));
            base.GetOrCreateBars().GetElements().Insert(0, new BoundingBox(0, interChar, this.GetMarginRatio(), dm.GetY() + (this.GetMarginRatio() * 8)));
            base.GetOrCreateBars().GetElements().Insert(0, new BoundingBox(0, 0, dm.GetX() + (this.GetMarginRatio() * 10), this.GetMarginRatio()));
        }

    }
/// <summary>
/// Codablock F encoder that validates structured text and wraps it with a "+/" prefix and a
/// trailing check character when rows are built.
/// </summary>
internal sealed class RoutedBarcode : CodablockFEncoder {

        /// <summary>
        /// Chooses whether the shown result goes through ReplaceSpecialChars; on by default.
        /// </summary>
        private System.Boolean decorated = true;

        /// <summary>
        /// Validated text kept without the "+/" prefix; BuildRows rebuilds the encoded text from
        /// it.
        /// </summary>
        private System.String rawText = System.String.Empty;

        public System.Boolean IsDecorated() {
            return (this.decorated);
        }

        public void SetDecorated(System.Boolean value) {
            this.decorated = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override String GetText() {
            return (base.GetText());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void SetText(String value) {
            // A check character is appended before matching, so the patterns test the text with
            // that character included.
            this.rawText = Code39Checksum.AppendCheckChar(value, "+/");
            // Accepted shapes include a chain of coded segments joined by '/', a single coded
            // segment, the same with a leading '1', and a '2' form with 1 to 15 characters and an
            // optional trailing symbol. Anything else throws CODE_NOT_VALID.
            if (BarcodeEncoder.IsMatchPattern(this.rawText, @"^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))((([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})/){1,}(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
                    || BarcodeEncoder.IsMatchPattern(rawText, @"^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
                    ||  BarcodeEncoder.IsMatchPattern(rawText, @"^1(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
                    || BarcodeEncoder.IsMatchPattern(rawText, @"^((2([A-Z0-9]{1,15}))|(2([A-Z0-9]{1,15})(([A-Z0-9]{1})|(\.|-|\s|\$|/|\+|%))))$")) {
                base.SetText(this.rawText);
            }
            else
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        /// <summary>
        /// Builds "+/" + rawText + a check character over both. It calls base.SetText so this
        /// class's validating override is not re-entered.
        /// </summary>
        protected override void BuildRows() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("+/");
            sb.Append(this.rawText);
            sb.Append(Code39Checksum.ComputeCheckChar(sb.ToString()));
            base.SetText(sb.ToString());

            base.BuildRows();

            // With ShowCheck on, the result is the full encoded text, passed through
            // ReplaceSpecialChars when decorated.
            if ((base.GetShowCheck())) {
                if (this.decorated) {
                    base.SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
                }
                else
                    base.SetResult(base.GetText());
            }
        }

    }
