/*
 * Validates and draws a 13-digit linear symbol, optionally stacked under a 2D component.
 * ResetBarCollection splits the value at '|' into digits and component data, accepts 12 digits or
 * 13 with a matching check digit, checks the component data, then calls DrawBars. DrawBars lays
 * out the guards, six left digits whose parity follows the first digit, and six right digits, and
 * records cursor positions on the bar collection. When CompositeType is positive, it builds the
 * component, places it on top, adds separator bars and shifts the linear bars and marks below it.
 */
using System.Collections;
using System.Globalization;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class Ean13Barcode : EanUpcBarcode
{
    private static string contentPattern = ResourceStrings.GetString(-1988572902);
    private string[] parityPatterns;
    private Hashtable leftOddCodes;
    private Hashtable leftEvenCodes;
    private Hashtable rightCodes;
    /// <summary>
    /// 0 means no component. 1 tries CompositeEncoderA and falls back to 2 if it throws, and 2 uses
    /// MicroPdf417Encoder3. ResetBarCollection sets it to 0 when no data follows '|'.
    /// </summary>
    internal short CompositeType;

    /// <summary>
    /// Holds the text after the first '|'; text after a second '|' is dropped.
    /// </summary>
    private string supplementData;

    public Ean13Barcode()
    {
        this.supplementData = string.Empty;
        this.InitializeCodes();
    }

    internal override void ResetBarCollection()
    {
        if (this.GetValueText() == null || this.GetValueText().Length == 0)
            throw new BarcodeException(10000);
        // Example: "5901234123457|ABC" leaves value "5901234123457" and component data "ABC". The
        // stored value loses the '|' part, so a later reset finds no component data and sets
        // CompositeType to 0.
        string[] parts = this.GetValueText().Split('|');
        this.SetValueText(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (BarcodeSymbology.IsMatchPattern(this.GetValueText(), Ean13Barcode.contentPattern))
        {
            if (this.GetValueText().Length < 12 || this.GetValueText().Length > 13)
                throw new BarcodeException(11000);
            // With 12 digits, the check digit is appended later in DrawBars and IsDrawn is set;
            // with 13, the last digit must match.
            if (this.GetValueText().Length == 12)
            {
                this.SetIsDrawn(true);
            }
            else
            {
                if (!this.IsCheckDigitValid(this.GetValueText()))
                    throw new BarcodeException(11000);
            }
        }
        else
            throw new BarcodeException(11000);
        if (this.supplementData.Length > 0)
        {
            // With GetForceCheck set, the data goes through Code128Barcode2.ValidateEncodedData;
            // otherwise only its character set is checked, and a failure throws
            // BarcodeException(11001).
            if (this.GetForceCheck())
                Code128Barcode2.ValidateEncodedData(this.supplementData);
            else if (!Code128Barcode2.IsValidCharset(this.supplementData))
                throw new BarcodeException(11001);
        }
        else
            this.CompositeType = 0;
        // Runs only after all validation has passed.
        base.ResetBarCollection();
        this.DrawBars();
    }

    public bool IsCheckDigitValid(string value)
    {
        // Compares the check digit computed from the first 12 digits with the 13th. Any other
        // length throws BarcodeException(11000) instead of returning false.
        if (value.Length == 13)
            return char.Parse(EanUpcBarcode.ComputeCheckDigit(value.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == value[12];
        throw new BarcodeException(11000);
    }

    protected void DrawBars()
    {
        // After this the value always has 13 digits, so indexes 0 to 12 below are valid.
        if (this.GetValueText().Length == 12)
            this.SetValueText(this.GetValueText() + EanUpcBarcode.ComputeCheckDigit(this.GetValueText()).ToString(CultureInfo.InvariantCulture));
        // Size of the per-digit spacing correction: a module width of 1.3 gives 0.13.
        double offset = this.GetModuleWidth() / 13.0;
        double baseQuietZone = this.GetBarSpacing();
        if (this.GetFitToWidth())
        {
            // With FitToWidth, only guard patterns use tall bars; the flag is turned off again
            // before the digits.
            this.SetUseTallBars(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetUseTallBars(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // These barCollection setters store cursor positions at the guards and digit groups; the 2D
        // branch later shifts all of them by offsetX.
        this.GetBarCollection().SetLeftDigitsStart(this.GetXPosition());
        // The first digit is drawn as no bars of its own. It picks a parity string whose
        // characters at positions 0 to 4 choose the set for digits 2 to 6, where 'B' means
        // leftEvenCodes.
        string parity = this.parityPatterns[int.Parse(this.GetValueText()[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)];
        // With GetAllowCorrection, digits in group one or two shift the spacing by offset for
        // their own pattern only. Spacing is reset to baseQuietZone after each digit, and the sign
        // differs between the odd set and the even and right sets.
        if (IsGroupOneChar(this.GetValueText()[1]) && this.GetAllowCorrection())
            this.SetBarSpacing(baseQuietZone - offset);
        else if (IsGroupTwoChar(this.GetValueText()[1]) && this.GetAllowCorrection())
            this.SetBarSpacing(baseQuietZone + offset);
        // The second digit always uses the odd set.
        string code = (string) this.leftOddCodes[this.GetValueText()[1]];
        this.AddPattern(code, ResourceStrings.GetString(-1988566340));
        this.SetBarSpacing(baseQuietZone);
        // Indexes 2 to 6 finish the left half and 7 to 11 start the right half; digit 12 is drawn
        // after the loop.
        for (int index = 2; index < 12; ++index)
        {
            if (index <= 6)
            {
                if (parity[index - 2] == 'B')
                {
                    if (IsGroupOneChar(this.GetValueText()[index]) && this.GetAllowCorrection())
                        this.SetBarSpacing(baseQuietZone + offset);
                    else if (IsGroupTwoChar(this.GetValueText()[index]) && this.GetAllowCorrection())
                        this.SetBarSpacing(baseQuietZone - offset);
                    code = (string) this.leftEvenCodes[this.GetValueText()[index]];
                }
                else
                {
                    if (IsGroupOneChar(this.GetValueText()[index]) && this.GetAllowCorrection())
                        this.SetBarSpacing(baseQuietZone - offset);
                    else if (IsGroupTwoChar(this.GetValueText()[index]) && this.GetAllowCorrection())
                        this.SetBarSpacing(baseQuietZone + offset);
                    code = (string) this.leftOddCodes[this.GetValueText()[index]];
                }
                this.AddPattern(code, ResourceStrings.GetString(-1988566340));
            }
            else
            {
                if (IsGroupOneChar(this.GetValueText()[index]) && this.GetAllowCorrection())
                    this.SetBarSpacing(baseQuietZone + offset);
                else if (IsGroupTwoChar(this.GetValueText()[index]) && this.GetAllowCorrection())
                    this.SetBarSpacing(baseQuietZone - offset);
                // rightCodes reuses the same resource entries as leftOddCodes; the right half
                // differs through the second AddPattern argument.
                code = (string) this.rightCodes[this.GetValueText()[index]];
                this.AddPattern(code, ResourceStrings.GetString(-1988571297));
            }
            this.SetBarSpacing(baseQuietZone);
            // After the sixth left digit, the left end is recorded, the centre guard is drawn and
            // the right start is recorded.
            if (index == 6)
            {
                this.GetBarCollection().SetLeftDigitsEnd(this.GetXPosition());
                if (this.GetFitToWidth())
                {
                    this.SetUseTallBars(true);
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                    this.SetUseTallBars(false);
                }
                else
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                this.GetBarCollection().SetRightDigitsStart(this.GetXPosition());
            }
        }
        if (IsGroupOneChar(this.GetValueText()[12]) && this.GetAllowCorrection())
            this.SetBarSpacing(baseQuietZone + offset);
        else if (IsGroupTwoChar(this.GetValueText()[12]) && this.GetAllowCorrection())
            this.SetBarSpacing(baseQuietZone - offset);
        code = (string) this.rightCodes[this.GetValueText()[12]];
        this.AddPattern(code, ResourceStrings.GetString(-1988571297));
        this.SetBarSpacing(baseQuietZone);
        this.GetBarCollection().SetRightDigitsEnd(this.GetXPosition());
        if (this.GetFitToWidth())
        {
            this.SetUseTallBars(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetUseTallBars(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // Marks the end of the bars before any label or component is added.
        this.GetBarCollection().SetSymbolEnd(this.GetXPosition());
        if (this.GetSupplement() != Supplement.None)
            this.RenderDigits(this.GetText());
        // By now the value already includes the check digit; the tag is appended only when IsDrawn
        // and AutoSize are both set and a tag exists.
        if (this.GetShowChecksum())
        {
            if (this.GetIsDrawn() && this.GetAutoSize())
                this.SetCustomText(this.GetTag() != null ? this.GetValueText() + this.GetTag().ToString() : this.GetValueText());
            else
                this.SetCustomText(this.GetValueText());
        }
        // Without a component, drawing ends here.
        if (this.CompositeType <= 0)
            return;
        BarcodeSymbology supplementBarcode = null;
        if (this.CompositeType == 1)
        {
            // The component gets four columns and the same module width and wide ratio. Any
            // exception here, including during the property copy, switches to the
            // MicroPdf417Encoder3 path.
            try
            {
                supplementBarcode = new CompositeEncoderA() { ColumnCount = 4 };
                supplementBarcode.SetValueText(this.supplementData);
                supplementBarcode.SetModuleWidth(this.GetModuleWidth());
                supplementBarcode.SetWideRatio(this.GetWideRatio());
                supplementBarcode.ResetBarCollection();
                if (supplementBarcode.GetProperties().Count > 0)
                {
                    foreach (object key in supplementBarcode.GetProperties().Keys)
                        this.GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
                }
            }
            catch
            {
                this.CompositeType = 2;
            }
        }
        if (this.CompositeType == 2)
        {
            // This path has no catch, so its exceptions leave ResetBarCollection.
            supplementBarcode = new MicroPdf417Encoder3() { ColumnCount = 4 };
            supplementBarcode.SetValueText(this.supplementData);
            supplementBarcode.SetModuleWidth(this.GetModuleWidth());
            supplementBarcode.SetWideRatio(this.GetWideRatio());
            supplementBarcode.ResetBarCollection();
            if (supplementBarcode.GetProperties().Count > 0)
            {
                foreach (object key in supplementBarcode.GetProperties().Keys)
                    this.GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
            }
        }
        // If the component drew nothing, the linear symbol stays unshifted.
        if (supplementBarcode.GetBarCollection().GetRectangles().Count <= 0)
            return;
        // The linear bars are set aside, and the list is rebuilt as component bars, then separator
        // bars, then the shifted linear bars.
        BarCollection mainLayer = new BarCollection();
        mainLayer.GetRectangles().AddRange(this.GetBarCollection().GetRectangles());
        this.GetBarCollection().GetRectangles().Clear();
        SymbolMetrics bounds = supplementBarcode.GetBarCollection().GetSize();
        // Aligns the linear symbol's end one module short of the component's right edge: width
        // 100, symbol end 95 and module 1 give offsetX 4, so the end lands at 99.
        double offsetX = bounds.GetWidth() - this.GetBarCollection().GetSymbolEnd() - this.GetModuleWidth();
        // Three rows of separator bars follow, each two module widths tall. The middle row is
        // shifted one module left, so with height 30 and module 1 the rows start at 30, 32 and 34
        // and the linear bars move down by 36.
        double offsetY = bounds.GetHeight();
        this.GetBarCollection().GetRectangles().AddRange(supplementBarcode.GetBarCollection().GetRectangles());
        this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(offsetX, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - this.GetModuleWidth() * 2.0, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        offsetY += this.GetModuleWidth() * 2.0;
        this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(offsetX - this.GetModuleWidth(), offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - this.GetModuleWidth(), offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        offsetY += this.GetModuleWidth() * 2.0;
        this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(offsetX, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - this.GetModuleWidth() * 2.0, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        offsetY += this.GetModuleWidth() * 2.0;
        // ModuleRectangle is copied, shifted and written back, so changing the local copy alone
        // would not move the bar.
        for (int index = 0; index < mainLayer.GetRectangles().Count; ++index)
        {
            ModuleRectangle bar = mainLayer.GetRectangles()[index];
            bar.SetLeft(bar.GetLeft() + offsetX);
            bar.SetTop(bar.GetTop() + offsetY);
            mainLayer.GetRectangles()[index] = bar;
        }
        this.GetBarCollection().GetRectangles().AddRange(mainLayer.GetRectangles());
        // These marks are horizontal positions only, so they take offsetX and not offsetY.
        this.GetBarCollection().SetRightDigitsStart(this.GetBarCollection().GetRightDigitsStart() + offsetX);
        this.GetBarCollection().SetLeftDigitsEnd(this.GetBarCollection().GetLeftDigitsEnd() + offsetX);
        this.GetBarCollection().SetLeftDigitsStart(this.GetBarCollection().GetLeftDigitsStart() + offsetX);
        this.GetBarCollection().SetSymbolEnd(this.GetBarCollection().GetSymbolEnd() + offsetX);
        this.GetBarCollection().SetRightDigitsEnd(this.GetBarCollection().GetRightDigitsEnd() + offsetX);
        this.GetBarCollection().SetEndPosition(this.GetBarCollection().GetEndPosition() + offsetX);
        this.GetBarCollection().SetStartPosition(this.GetBarCollection().GetStartPosition() + offsetX);
    }

    private void InitializeCodes()
    {
        // Holds ten parity strings, indexed by the first digit.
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
    /// Reports only whether a component is requested; the digit checks live in ResetBarCollection.
    /// </summary>
    public override bool IsValid() => this.CompositeType > 0;
}
