/*
 * Validates a 7- or 8-digit value and lays out its bars in one pass. ResetShapes splits the
 * content at '|' into digits and composite text, checks both, and then calls DrawBars. DrawBars
 * appends a missing check digit, then writes the start guard, four digits from leftOddCodes, the
 * centre guard, four digits from rightCodes and the end guard. At each of those boundaries it
 * records the cursor X in the shape object. While GetIsInverted is true, each digit's parity
 * shifts the quiet zone by a thirteenth of the module width. The composite text and CompositeMode
 * go to StackCompositePart last, and IsDataValid reads CompositeMode afterwards.
 */
using System.Collections;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Draws an EAN-8 symbol (also JAN-8 and EAN Velocity) from 7 or 8 digits, with an optional
/// stacked 2D part taken from the text after a '|'. Created by BarcodeSettings; written after
/// Ean13Barcode, with the same guard and digit tables.
/// </summary>
internal sealed class UpcEEncoder : EanBarcodeBase
{
    /// <summary>
    /// Pattern from the resource table that the text before '|' must match before its length is
    /// checked; a failed match throws CODE_NOT_VALID.
    /// </summary>
    private static string contentPattern = ResourceStrings.GetString(-1988572902);
    /// <summary>
    /// Digit-to-pattern table keyed by the chars '0' to '9', filled per instance by InitializeCodes
    /// and used for positions 0 to 3.
    /// </summary>
    private Hashtable leftOddCodes;
    /// <summary>
    /// Used for positions 4 to 7; InitializeCodes fills it with the same resource ids as
    /// leftOddCodes.
    /// </summary>
    private Hashtable rightCodes;
    /// <summary>
    /// Passed by reference to StackCompositePart at the end of DrawBars; ResetShapes sets it to 0
    /// only when there is no composite text.
    /// </summary>
    internal short CompositeMode;

    /// <summary>
    /// Text after the first '|' up to any next '|', or empty; it is validated in ResetShapes and
    /// handed to StackCompositePart.
    /// </summary>
    private string supplementData;

    public UpcEEncoder()
    {
        this.supplementData = string.Empty;
        this.InitializeCodes();
    }

    internal override void ResetShapes()
    {
        if (this.GetContent() == null || this.GetContent().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        string[] parts = this.GetContent().Split('|');
        // SetContent keeps only the text before the first '|', so a later ResetShapes on the same
        // instance finds no composite text; DrawBars has also appended the check digit, so a
        // 7-digit input comes back as 8 digits and goes through IsCheckDigitValid.
        this.SetContent(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (BarcodeBase.IsMatchPattern(this.GetContent(), UpcEEncoder.contentPattern))
        {
            // Seven digits means the check digit is calculated later in DrawBars; eight digits
            // must already carry a correct check digit.
            if (this.GetContent().Length < 7 || this.GetContent().Length > 8)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            if (this.GetContent().Length == 7)
            {
                // The flag set here makes DrawBars shift the quiet zone by digit parity; nothing
                // in this method clears it for 8-digit input.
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
            // With IsAddOnOnly the composite text goes to ValidateAiSequence; otherwise only its
            // character set is checked, and a failure throws CODE_NOT_VALID_IN_CC.
            if (this.GetIsAddOnOnly())
                Gs1128Barcode.ValidateAiSequence(this.supplementData);
            else if (!Gs1128Barcode.IsValidCharset(this.supplementData))
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
        }
        else
            this.CompositeMode = 0;
        // Input that throws above never reaches the base reset or DrawBars.
        base.ResetShapes();
        this.DrawBars();
    }

    /// <summary>
    /// Accepts only 8 characters; any other length throws instead of returning false.
    /// </summary>
    public bool IsCheckDigitValid(string value)
    {
        // Example: for "12345670" the check digit is computed from "1234567", formatted as
        // invariant text, parsed back to one char and compared with '0'.
        if (value.Length == 8)
            return char.Parse(EanBarcodeBase.CalculateCheckDigit(value.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == value[7];
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected void DrawBars()
    {
        // A 7-digit value gets its check digit appended here, so every index below can assume 8
        // characters.
        if (this.GetContent().Length == 7)
            this.SetContent(this.GetContent() + EanBarcodeBase.CalculateCheckDigit(this.GetContent()).ToString(CultureInfo.InvariantCulture));
        // Example: a module width of 2.6 gives an offset of 0.2, so with a quiet zone of 10 a left
        // odd-parity digit is drawn with 9.8 and a left even-parity digit with 10.2; on the right
        // the signs swap.
        double offset = this.GetModuleWidth() / 13.0;
        double baseQuietZone = this.GetQuietZone();
        if (this.GetShowValue())
        {
            // AltHeight is switched on only around guard patterns when the value is shown, and off
            // straight after, so digit patterns keep the normal height.
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // The shape setters here and below each take the cursor X at a boundary: after the start
        // guard, before and after the centre guard, and before and after the end guard.
        this.GetShapes().SetQuietZone(this.GetCursorX());
        // Digits 0 to 3 use the left table and digits 4 to 7 the right table, with the centre
        // guard between them.
        string code;
        for (int index = 0; index < 8; ++index)
        {
            if (index <= 3)
            {
                if (IsOddParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone - offset);
                else if (IsEvenParityDigit(this.GetContent()[index]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone + offset);
                code = (string) this.leftOddCodes[this.GetContent()[index]];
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
            // Restoring the base quiet zone after every digit keeps one digit's shift from
            // carrying into the next pattern or a guard.
            this.SetQuietZone(baseQuietZone);
            if (index == 3)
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
        if (this.GetSupplementType() != Supplement.None)
            this.EncodeSupplement(this.GetSupplementValue());
        if (this.GetShowGuards())
        {
            // The tag goes only into the label, never into the encoded content, and only when
            // GetInverted and GetShowChecksum are both true.
            if (this.GetInverted() && this.GetShowChecksum())
                this.SetLabel(this.GetTag() != null ? this.GetContent() + this.GetTag().ToString() : this.GetContent());
            else
                this.SetLabel(this.GetContent());
        }
        // Runs after every linear pattern and the label are set; the call may change CompositeMode
        // because it is passed by reference.
        this.StackCompositePart(ref this.CompositeMode, this.supplementData, 3, 3);
    }

    /// <summary>
    /// Keys are chars, matching the char that GetContent()[index] yields in DrawBars; a string key
    /// such as "0" would not be found.
    /// </summary>
    private void InitializeCodes()
    {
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
    /// ResetShapes sets CompositeMode to 0 when there is no composite text, before
    /// StackCompositePart runs.
    /// </summary>
    public override bool IsDataValid() => this.CompositeMode > 0;
}
