/*
 * Validates an EAN-13 number, which may be followed by '|' and composite data, and lays it out as
 * bars. ResetShapes splits and checks the content, then calls base.ResetShapes and DrawBars.
 * DrawBars appends a check digit when only 12 digits were given. It then emits guard and digit
 * patterns left to right through AddPattern and records the cursor X into the shape layer at fixed
 * points. Last, it adds any add-on supplement and the label, and hands supplementData to
 * StackCompositePart, which may move everything already drawn.
 */
using System.Collections;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class Ean13Barcode : EanBarcodeBase
{
    /// <summary>
    /// Static pattern read from resources and shared by all instances. ResetShapes requires the
    /// number part to match it before checking the 12–13 length rule.
    /// </summary>
    private static string contentPattern = ResourceStrings.GetString(-1988572902);
    /// <summary>
    /// Ten parity strings indexed by the first digit. DrawBars reads characters 0–4 of the chosen
    /// string for digits 2–6: a 'B' selects leftEvenCodes and anything else selects leftOddCodes.
    /// </summary>
    private string[] parityPatterns;
    private Hashtable leftOddCodes;
    private Hashtable leftEvenCodes;
    private Hashtable rightCodes;
    /// <summary>
    /// Passed by reference to StackCompositePart, which does nothing when it is zero or less and
    /// may rewrite it from 1 to 2. ResetShapes sets it to 0 when no text follows '|', so
    /// IsDataValid then returns false.
    /// </summary>
    internal short SupplementMode;

    /// <summary>
    /// Text after the first '|' in the content, or empty. It is validated in ResetShapes and
    /// stacked as the composite part at the end of DrawBars.
    /// </summary>
    private string supplementData;

    public Ean13Barcode()
    {
        this.supplementData = string.Empty;
        this.InitializeCodes();
    }

    internal override void ResetShapes()
    {
        if (this.GetContent() == null || this.GetContent().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        // Only the first two sections are used: "4006381333931|ABC" gives the number
        // "4006381333931" and supplementData "ABC", and any third section is dropped.
        string[] parts = this.GetContent().Split('|');
        this.SetContent(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (BarcodeBase.IsMatchPattern(this.GetContent(), Ean13Barcode.contentPattern))
        {
            if (this.GetContent().Length < 12 || this.GetContent().Length > 13)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            // Twelve digits are accepted without a check digit and DrawBars appends the computed
            // one. Thirteen digits must carry a correct check digit or a BarcodeException is
            // thrown.
            if (this.GetContent().Length == 12)
            {
                this.SetInverted(true);
            }
            else
            {
                if (!this.IsCheckDigitValid(this.GetContent()))
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
        else
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        if (this.supplementData.Length > 0)
        {
            // In add-on-only mode the composite text goes through the GS1 AI sequence check.
            // Otherwise it only has to pass the character-set test.
            if (this.GetIsAddOnOnly())
                Gs1128Barcode.ValidateAiSequence(this.supplementData);
            else if (!Gs1128Barcode.IsValidCharset(this.supplementData))
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
        }
        else
            this.SupplementMode = 0;
        // base.ResetShapes runs only after every validation above has passed, and DrawBars follows
        // it.
        base.ResetShapes();
        this.DrawBars();
    }

    /// <summary>
    /// Throws for any length but 13. For "4006381333931" the first 12 digits yield check digit 1,
    /// which matches value[12], so the result is true.
    /// </summary>
    public bool IsCheckDigitValid(string value)
    {
        if (value.Length == 13)
            return char.Parse(EanBarcodeBase.CalculateCheckDigit(value.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == value[12];
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected void DrawBars()
    {
        // From here on the content has 13 characters and positions 0–12 are indexed. A later
        // ResetShapes on the same object sees 13 digits and checks the digit appended here.
        if (this.GetContent().Length == 12)
            this.SetContent(this.GetContent() + EanBarcodeBase.CalculateCheckDigit(this.GetContent()).ToString(CultureInfo.InvariantCulture));
        // Example: a module width of 0.26 gives an offset of 0.02. Under GetIsInverted, digits 1/2
        // and 7/8 move the quiet zone by this amount in opposite directions, and the sign flips
        // between the odd table and the even or right tables.
        double offset = this.GetModuleWidth() / 13.0;
        double baseQuietZone = this.GetQuietZone();
        if (this.GetShowValue())
        {
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // The cursor X after the start guard is stored through the shape layer's SetQuietZone
        // setter. StackCompositePart later shifts this value along with the bars.
        this.GetShapes().SetQuietZone(this.GetCursorX());
        // The first digit is never drawn; it only chooses a parity string. A first digit of 5, for
        // example, selects parityPatterns[5].
        string parity = this.parityPatterns[int.Parse(this.GetContent()[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)];
        // Position 1 always uses leftOddCodes, so its shift signs match the odd branch inside the
        // loop.
        if (IsOddParityDigit(this.GetContent()[1]) && this.GetIsInverted())
            this.SetQuietZone(baseQuietZone - offset);
        else if (IsEvenParityDigit(this.GetContent()[1]) && this.GetIsInverted())
            this.SetQuietZone(baseQuietZone + offset);
        string code = (string) this.leftOddCodes[this.GetContent()[1]];
        this.AddPattern(code, ResourceStrings.GetString(-1988566340));
        // The quiet zone is restored after every digit, so a shift never carries into the next
        // pattern.
        this.SetQuietZone(baseQuietZone);
        // Indices 2–6 take the left tables chosen by parity, and indices 7–11 take rightCodes.
        // Index 12 is drawn after the loop.
        for (int index = 2; index < 12; ++index)
        {
            if (index <= 6)
            {
                if (parity[index - 2] == 'B')
                {
                    if (IsOddParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone + offset);
                    else if (IsEvenParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone - offset);
                    code = (string) this.leftEvenCodes[this.GetContent()[index]];
                }
                else
                {
                    if (IsOddParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone - offset);
                    else if (IsEvenParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone + offset);
                    code = (string) this.leftOddCodes[this.GetContent()[index]];
                }
                this.AddPattern(code, ResourceStrings.GetString(-1988566340));
            }
            else
            {
                if (IsOddParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone + offset);
                else if (IsEvenParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone - offset);
                code = (string) this.rightCodes[this.GetContent()[index]];
                this.AddPattern(code, ResourceStrings.GetString(-1988571297));
            }
            this.SetQuietZone(baseQuietZone);
            // After the sixth digit the cursor is recorded before the centre pattern
            // (SetRowSpacing) and after it (SetFontSize).
            if (index == 6)
            {
                this.GetShapes().SetRowSpacing(this.GetCursorX());
                if (this.GetShowValue())
                {
                    this.SetAltHeight(true);
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                    this.SetAltHeight(false);
                }
                else
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                this.GetShapes().SetFontSize(this.GetCursorX());
            }
        }
        if (IsOddParityDigit(this.GetContent()[12]) && this.GetIsInverted())
            this.SetQuietZone(baseQuietZone + offset);
        else if (IsEvenParityDigit(this.GetContent()[12]) && this.GetIsInverted())
            this.SetQuietZone(baseQuietZone - offset);
        code = (string) this.rightCodes[this.GetContent()[12]];
        this.AddPattern(code, ResourceStrings.GetString(-1988571297));
        this.SetQuietZone(baseQuietZone);
        // End of the last digit. SetRowHeight after the closing guard marks the overall right
        // edge, which StackCompositePart uses to compute its X offset.
        this.GetShapes().SetMagnification(this.GetCursorX());
        if (this.GetShowValue())
        {
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        this.GetShapes().SetRowHeight(this.GetCursorX());
        // The supplement starts at the cursor left after the closing guard and is drawn from
        // GetSupplementValue, not from supplementData.
        if (this.GetSupplementType() != Supplement.None)
            this.EncodeSupplement(this.GetSupplementValue());
        // The tag is appended only when GetInverted and GetShowChecksum are both set and the tag
        // is non-null. Otherwise the label is the 13-digit content.
        if (this.GetShowGuards())
        {
            if (this.GetInverted() && this.GetShowChecksum())
                this.SetLabel(this.GetTag() != null ? this.GetContent() + this.GetTag().ToString() : this.GetContent());
            else
                this.SetLabel(this.GetContent());
        }
        // This runs last so the composite step can move every bar and marker set above. Error
        // level 4 and micro version 4 are fixed here.
        this.StackCompositePart(ref this.SupplementMode, this.supplementData, 4, 4);
    }

    /// <summary>
    /// rightCodes is filled from the same resource ids as leftOddCodes. DrawBars tells the right
    /// half apart only by the second argument it passes to AddPattern.
    /// </summary>
    private void InitializeCodes()
    {
        this.parityPatterns = new string[10]{ ResourceStrings.GetString(-1988572981), ResourceStrings.GetString(-1988572969), ResourceStrings.GetString(-1988572957), ResourceStrings.GetString(-1988572945), ResourceStrings.GetString(-1988572933), ResourceStrings.GetString(-1988573049), ResourceStrings.GetString(-1988573037), ResourceStrings.GetString(-1988573025), ResourceStrings.GetString(-1988573013), ResourceStrings.GetString(-1988573001) };
        this.leftOddCodes = new Hashtable();
        this.leftOddCodes.Add('0', ResourceStrings.GetString(-1988566582));
        this.leftOddCodes.Add('1', ResourceStrings.GetString(-1988566575));
        this.leftOddCodes.Add('2', ResourceStrings.GetString(-1988566564));
        this.leftOddCodes.Add('3', ResourceStrings.GetString(-1988566549));
        this.leftOddCodes.Add('4', ResourceStrings.GetString(-1988566538));
        this.leftOddCodes.Add('5', ResourceStrings.GetString(-1988566531));
        this.leftOddCodes.Add('6', ResourceStrings.GetString(-1988566648));
        this.leftOddCodes.Add('7', ResourceStrings.GetString(-1988573117));
        this.leftOddCodes.Add('8', ResourceStrings.GetString(-1988573106));
        this.leftOddCodes.Add('9', ResourceStrings.GetString(-1988566633));
        this.leftEvenCodes = new Hashtable();
        this.leftEvenCodes.Add('0', ResourceStrings.GetString(-1988573099));
        this.leftEvenCodes.Add('1', ResourceStrings.GetString(-1988573088));
        this.leftEvenCodes.Add('2', ResourceStrings.GetString(-1988573073));
        this.leftEvenCodes.Add('3', ResourceStrings.GetString(-1988573062));
        this.leftEvenCodes.Add('4', ResourceStrings.GetString(-1988573183));
        this.leftEvenCodes.Add('5', ResourceStrings.GetString(-1988573172));
        this.leftEvenCodes.Add('6', ResourceStrings.GetString(-1988573157));
        this.leftEvenCodes.Add('7', ResourceStrings.GetString(-1988573146));
        this.leftEvenCodes.Add('8', ResourceStrings.GetString(-1988573139));
        this.leftEvenCodes.Add('9', ResourceStrings.GetString(-1988573128));
        this.rightCodes = new Hashtable();
        this.rightCodes.Add('0', ResourceStrings.GetString(-1988566582));
        this.rightCodes.Add('1', ResourceStrings.GetString(-1988566575));
        this.rightCodes.Add('2', ResourceStrings.GetString(-1988566564));
        this.rightCodes.Add('3', ResourceStrings.GetString(-1988566549));
        this.rightCodes.Add('4', ResourceStrings.GetString(-1988566538));
        this.rightCodes.Add('5', ResourceStrings.GetString(-1988566531));
        this.rightCodes.Add('6', ResourceStrings.GetString(-1988566648));
        this.rightCodes.Add('7', ResourceStrings.GetString(-1988573117));
        this.rightCodes.Add('8', ResourceStrings.GetString(-1988573106));
        this.rightCodes.Add('9', ResourceStrings.GetString(-1988566633));
    }

    /// <summary>
    /// True only while SupplementMode is positive, which ResetShapes rules out whenever no
    /// composite text was given.
    /// </summary>
    public override bool IsDataValid() => this.SupplementMode > 0;
}
