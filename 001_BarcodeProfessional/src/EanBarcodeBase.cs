/*
 * Shared base for EAN symbols: check-digit arithmetic, 2- or 5-digit add-on encoding, and stacking
 * of a PDF417 or MicroPDF417 composite part above the linear bars. Subclasses draw the main bars
 * with AddPattern and record cursor positions in the shape layer. They then call EncodeSupplement,
 * which continues from the current cursor, and StackCompositePart, which moves the drawn bars and
 * those recorded positions. The supplement code tables are built in the constructor, so they exist
 * before a subclass constructor body runs.
 */
using System.Collections;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;

internal class EanBarcodeBase : BarcodeBase
{
    private Supplement supplementType;
    /// <summary>
    /// Gap subtracted from the supplement bar height; EncodeSupplement treats zero or negative as
    /// no gap. Default 0.1.
    /// </summary>
    private double supplementGap;
    /// <summary>
    /// Extra horizontal space added to the cursor before the supplement starts. Default 0.15.
    /// </summary>
    private double quietZone2;
    private string supplementValue;
    protected Hashtable EvenLeftCodes;
    protected Hashtable OddLeftCodes;
    protected string[] SupplementParityPatterns;
    private bool isHumanReadable;
    /// <summary>
    /// Read through the virtual GetIsInverted by every quiet-zone shift check here and in
    /// Ean13Barcode.DrawBars.
    /// </summary>
    private bool isInverted;
    private bool isAddOnOnly;

    public EanBarcodeBase()
    {
        this.supplementType = Supplement.None;
        this.supplementGap = 0.1;
        this.quietZone2 = 0.15;
        this.supplementValue = string.Empty;
        this.isHumanReadable = false;
        this.InitializeSupplementCodes();
    }

    public Supplement GetSupplementType() => this.supplementType;

    public void SetSupplementType(Supplement value)
    {
        this.supplementType = value;
    }

    public double GetSupplementGap() => this.supplementGap;

    public void SetSupplementGap(double value)
    {
        this.supplementGap = value;
    }

    public double GetQuietZone2() => this.quietZone2;

    public void SetQuietZone2(double value)
    {
        this.quietZone2 = value;
    }

    public string GetSupplementValue() => this.supplementValue;

    public void SetSupplementValue(string value)
    {
        this.supplementValue = value;
    }

    public bool GetIsHumanReadable() => this.isHumanReadable;

    public void SetIsHumanReadable(bool value)
    {
        this.isHumanReadable = value;
    }

    public virtual bool GetIsInverted() => this.isInverted;

    public virtual void SetIsInverted(bool value)
    {
        this.isInverted = value;
    }

    /// <summary>
    /// Only '1' and '2' match here and only '7' and '8' in IsEvenParityDigit. Every other digit
    /// leaves the quiet zone unchanged in the shift checks.
    /// </summary>
    internal static bool IsOddParityDigit(char c) => c == '1' || c == '2';

    internal static bool IsEvenParityDigit(char c) => c == '7' || c == '8';

    public bool GetIsAddOnOnly() => this.isAddOnOnly;

    public void SetIsAddOnOnly(bool value)
    {
        this.isAddOnOnly = value;
    }

    /// <summary>
    /// Weights digits from the right: the rightmost gets 3, the next 1, alternating. Any non-digit
    /// character makes int.Parse throw a FormatException.
    /// </summary>
    public static int CalculateCheckDigit(string value)
    {
        int evenSum = 0;
        int oddSum = 0;
        bool odd = true;
        for (int index = value.Length - 1; index >= 0; --index)
        {
            if (odd)
                oddSum += int.Parse(value[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            else
                evenSum += int.Parse(value[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            odd = !odd;
        }
        // Example for "400638133393": oddSum 23 and evenSum 20 give 89; 89 % 10 is 9, so the
        // result is 10 − 9 = 1. A remainder of 0 returns 0 instead of 10.
        int checkDigit = (oddSum * 3 + evenSum) % 10;
        if (checkDigit != 0)
            checkDigit = 10 - checkDigit;
        return checkDigit;
    }

    /// <summary>
    /// Draws an add-on after the main symbol at reduced height, using the same quiet-zone shift
    /// rules as the main digits. Digits2 takes the two-digit path and every other supplement type
    /// takes the five-digit path. The current half bar height is saved and restored around the
    /// drawing.
    /// </summary>
    public void EncodeSupplement(string value)
    {
        // A null or empty value draws nothing and moves neither the cursor nor any recorded
        // position.
        if (string.IsNullOrEmpty(value))
            return;
        double baseQuietZone = this.GetQuietZone();
        double offset = this.GetModuleWidth() / 13.0;
        this.SetCursorX(this.GetCursorX() + this.quietZone2);
        double startX = this.GetCursorX();
        // The supplement's start X is recorded through the shape layer's SetModuleWidth setter,
        // and its end X through SetBarHeight below.
        this.GetShapes().SetModuleWidth(startX);
        double savedHalfBarHeight = this.GetHalfBarHeight();
        double gap = this.GetSupplementGap() > 0.0 ? this.GetSupplementGap() : 0.0;
        // With the value shown, the add-on is shortened from the half bar height. Without it, the
        // add-on is shortened from the full bar height. Either way the gap is subtracted.
        if (this.GetShowValue())
            this.SetHalfBarHeight(this.GetHalfBarHeight() - gap);
        else
            this.SetHalfBarHeight(this.GetBarHeight() - gap);
        string code = string.Empty;
        if (this.supplementType == Supplement.Digits2)
        {
            int number;
            try
            {
                // A value that does not parse is treated as 0, which selects the default parity
                // string.
                number = int.Parse(value, CultureInfo.InvariantCulture);
            }
            catch
            {
                number = 0;
            }
            // The parity string is chosen by number % 4. For "34", 34 % 4 = 2, so the third
            // resource string is used. The result must have at least two characters, and value
            // needs at least two digits.
            string parity = ResourceStrings.GetString(-1988573427);
            if (number % 4 == 1)
                parity = ResourceStrings.GetString(-1988573414);
            if (number % 4 == 2)
                parity = ResourceStrings.GetString(-1988573405);
            if (number % 4 == 3)
                parity = ResourceStrings.GetString(-1988573400);
            this.AddPattern(ResourceStrings.GetString(-1988563456), ResourceStrings.GetString(-1988571272), this.GetHalfBarHeight(), gap);
            // 'E' picks EvenLeftCodes; any other character picks OddLeftCodes, with the shift
            // signs reversed to match.
            if (parity[0] == 'E')
            {
                if (IsOddParityDigit(value[0]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone + offset);
                else if (IsEvenParityDigit(value[0]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone - offset);
                code = (string) this.EvenLeftCodes[value[0]];
            }
            else
            {
                if (IsOddParityDigit(value[0]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone - offset);
                else if (IsEvenParityDigit(value[0]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone + offset);
                code = (string) this.OddLeftCodes[value[0]];
            }
            this.AddPattern(code, ResourceStrings.GetString(-1988566340), this.GetHalfBarHeight(), gap);
            this.SetQuietZone(baseQuietZone);
            // A separator pattern is placed between the two add-on digits.
            this.AddPattern(ResourceStrings.GetString(-1988573241), ResourceStrings.GetString(-1988573391), this.GetHalfBarHeight(), gap);
            if (parity[1] == 'E')
            {
                if (IsOddParityDigit(value[1]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone + offset);
                else if (IsEvenParityDigit(value[1]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone - offset);
                code = (string) this.EvenLeftCodes[value[1]];
            }
            else
            {
                if (IsOddParityDigit(value[1]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone - offset);
                else if (IsEvenParityDigit(value[1]) && this.GetIsInverted())
                    this.SetQuietZone(baseQuietZone + offset);
                code = (string) this.OddLeftCodes[value[1]];
            }
            this.AddPattern(code, ResourceStrings.GetString(-1988566340), this.GetHalfBarHeight(), gap);
            this.SetQuietZone(baseQuietZone);
        }
        else
        {
            // Five-digit path: the same right-to-left alternation as CalculateCheckDigit, but
            // weighted 3 and 9.
            bool odd = true;
            int oddSum = 0;
            int evenSum = 0;
            for (int index = value.Length - 1; index >= 0; --index)
            {
                if (odd)
                    oddSum += int.Parse(value[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    evenSum += int.Parse(value[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                odd = !odd;
            }
            string weightedSum = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
            // Only the last decimal digit of the weighted sum is used. For "12345": oddSum 9,
            // evenSum 6, 27 + 54 = 81, so index 1 is used.
            string parity = this.SupplementParityPatterns[int.Parse(weightedSum.Substring(weightedSum.Length - 1, 1), CultureInfo.InvariantCulture)];
            this.AddPattern(ResourceStrings.GetString(-1988563456), ResourceStrings.GetString(-1988571272), this.GetHalfBarHeight(), gap);
            // Only the first five characters are drawn, so value must have at least five, although
            // the weighted sum covers all of them.
            for (int index = 0; index < 5; ++index)
            {
                if (parity[index] == 'E')
                {
                    if (IsOddParityDigit(value[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone + offset);
                    else if (IsEvenParityDigit(value[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone - offset);
                    code = (string) this.EvenLeftCodes[value[index]];
                }
                else
                {
                    if (IsOddParityDigit(value[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone - offset);
                    else if (IsEvenParityDigit(value[index]) && this.GetIsInverted())
                        this.SetQuietZone(baseQuietZone + offset);
                    code = (string) this.OddLeftCodes[value[index]];
                }
                this.AddPattern(code, ResourceStrings.GetString(-1988566340), this.GetHalfBarHeight(), gap);
                this.SetQuietZone(baseQuietZone);
                // Separators go between digits only, giving four for five digits.
                if (index < 4)
                    this.AddPattern(ResourceStrings.GetString(-1988573241), ResourceStrings.GetString(-1988573391), this.GetHalfBarHeight(), gap);
            }
        }
        this.GetShapes().SetBarHeight(this.GetCursorX());
        this.SetHalfBarHeight(savedHalfBarHeight);
    }

    /// <summary>
    /// These tables use the same resource ids as Ean13Barcode's leftEvenCodes and leftOddCodes.
    /// </summary>
    private void InitializeSupplementCodes()
    {
        this.EvenLeftCodes = new Hashtable();
        this.EvenLeftCodes.Add('0', ResourceStrings.GetString(-1988573099));
        this.EvenLeftCodes.Add('1', ResourceStrings.GetString(-1988573088));
        this.EvenLeftCodes.Add('2', ResourceStrings.GetString(-1988573073));
        this.EvenLeftCodes.Add('3', ResourceStrings.GetString(-1988573062));
        this.EvenLeftCodes.Add('4', ResourceStrings.GetString(-1988573183));
        this.EvenLeftCodes.Add('5', ResourceStrings.GetString(-1988573172));
        this.EvenLeftCodes.Add('6', ResourceStrings.GetString(-1988573157));
        this.EvenLeftCodes.Add('7', ResourceStrings.GetString(-1988573146));
        this.EvenLeftCodes.Add('8', ResourceStrings.GetString(-1988573139));
        this.EvenLeftCodes.Add('9', ResourceStrings.GetString(-1988573128));
        this.OddLeftCodes = new Hashtable();
        this.OddLeftCodes.Add('0', ResourceStrings.GetString(-1988566582));
        this.OddLeftCodes.Add('1', ResourceStrings.GetString(-1988566575));
        this.OddLeftCodes.Add('2', ResourceStrings.GetString(-1988566564));
        this.OddLeftCodes.Add('3', ResourceStrings.GetString(-1988566549));
        this.OddLeftCodes.Add('4', ResourceStrings.GetString(-1988566538));
        this.OddLeftCodes.Add('5', ResourceStrings.GetString(-1988566531));
        this.OddLeftCodes.Add('6', ResourceStrings.GetString(-1988566648));
        this.OddLeftCodes.Add('7', ResourceStrings.GetString(-1988573117));
        this.OddLeftCodes.Add('8', ResourceStrings.GetString(-1988573106));
        this.OddLeftCodes.Add('9', ResourceStrings.GetString(-1988566633));
        this.SupplementParityPatterns = new string[10]{ ResourceStrings.GetString(-1988573378), ResourceStrings.GetString(-1988573494), ResourceStrings.GetString(-1988573482), ResourceStrings.GetString(-1988573470), ResourceStrings.GetString(-1988573458), ResourceStrings.GetString(-1988573446), ResourceStrings.GetString(-1988573562), ResourceStrings.GetString(-1988573550), ResourceStrings.GetString(-1988573538), ResourceStrings.GetString(-1988573526) };
    }

    /// <summary>
    /// Stacks the 2D part (mode 1: PDF417, falling back to mode 2: MicroPDF417) of an EAN symbol
    /// with a composite text above the linear bars, with the separator between them.
    /// </summary>
    protected void StackCompositePart(ref short mode, string data, short errorLevel, short microVersion)
    {
        // Zero or negative means there is no composite part: nothing is built and the bars stay
        // where they are.
        if (mode <= 0)
            return;
        BarcodeBase supplementBarcode = null;
        if (mode == 1)
        {
            try
            {
                // Any exception while building or resetting the PDF417 part drops to mode 2.
                // Because mode is passed by reference, the caller's field keeps 2 and later calls
                // skip the PDF417 attempt.
                supplementBarcode = new Pdf417Encoder() { ErrorLevel = errorLevel };
                supplementBarcode.SetContent(data);
                supplementBarcode.SetModuleWidth(this.GetModuleWidth());
                supplementBarcode.SetWideRatio(this.GetWideRatio());
                supplementBarcode.ResetShapes();
                // Properties from the 2D part are added into this symbol's property collection.
                if (supplementBarcode.GetProperties().Count > 0)
                {
                    foreach (object key in supplementBarcode.GetProperties().Keys)
                        this.GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
                }
            }
            catch
            {
                mode = 2;
            }
        }
        if (mode == 2)
        {
            supplementBarcode = new MicroPdf417Encoder() { version = microVersion };
            supplementBarcode.SetContent(data);
            supplementBarcode.SetModuleWidth(this.GetModuleWidth());
            supplementBarcode.SetWideRatio(this.GetWideRatio());
            supplementBarcode.ResetShapes();
            if (supplementBarcode.GetProperties().Count > 0)
            {
                foreach (object key in supplementBarcode.GetProperties().Keys)
                    this.GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
            }
        }
        // When the 2D part has no bars, the method returns with the linear bars and recorded
        // positions unchanged, though properties may already have been copied.
        if (supplementBarcode.GetShapes().GetBars().Count <= 0)
            return;
        // The linear bars are moved aside so the 2D bars can be listed first and the linear bars
        // re-added after being shifted.
        BarLayer mainLayer = new BarLayer();
        mainLayer.GetBars().AddRange(this.GetShapes().GetBars());
        this.GetShapes().GetBars().Clear();
        PointD bounds = supplementBarcode.GetShapes().GetBounds();
        // Example: bounds X 30, recorded right edge 25, module width 1 gives offsetX = 30 − 25 − 1
        // = 4.
        double offsetX = bounds.GetX() - this.GetShapes().GetRowHeight() - this.GetModuleWidth();
        double offsetY = bounds.GetY();
        this.GetShapes().GetBars().AddRange(supplementBarcode.GetShapes().GetBars());
        // Six separator rectangles, each 1 module wide and 2 high, are placed in three rows
        // starting at bounds Y. The middle row sits one module further left on both sides.
        this.GetShapes().GetBars().Add(new BarRectangle2(offsetX, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        this.GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - this.GetModuleWidth() * 2.0, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        offsetY += this.GetModuleWidth() * 2.0;
        this.GetShapes().GetBars().Add(new BarRectangle2(offsetX - this.GetModuleWidth(), offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        this.GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - this.GetModuleWidth(), offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        offsetY += this.GetModuleWidth() * 2.0;
        this.GetShapes().GetBars().Add(new BarRectangle2(offsetX, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        this.GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - this.GetModuleWidth() * 2.0, offsetY, this.GetModuleWidth(), this.GetModuleWidth() * 2.0, true));
        // With a module width of 1 and bounds Y of 20, the rows sit at 20, 22 and 24, and the
        // linear bars are moved down by 26.
        offsetY += this.GetModuleWidth() * 2.0;
        for (int index = 0; index < mainLayer.GetBars().Count; ++index)
        {
            BarRectangle2 bar = mainLayer.GetBars()[index];
            bar.SetLeft(bar.GetLeft() + offsetX);
            bar.SetTop(bar.GetTop() + offsetY);
            // The modified bar is written back into its list slot at the same index.
            mainLayer.GetBars()[index] = bar;
        }
        this.GetShapes().GetBars().AddRange(mainLayer.GetBars());
        // Every recorded cursor position is shifted by offsetX so it stays aligned with the moved
        // linear bars.
        this.GetShapes().SetFontSize(this.GetShapes().GetFontSize() + offsetX);
        this.GetShapes().SetRowSpacing(this.GetShapes().GetRowSpacing() + offsetX);
        this.GetShapes().SetQuietZone(this.GetShapes().GetQuietZone() + offsetX);
        this.GetShapes().SetRowHeight(this.GetShapes().GetRowHeight() + offsetX);
        this.GetShapes().SetMagnification(this.GetShapes().GetMagnification() + offsetX);
        this.GetShapes().SetBarHeight(this.GetShapes().GetBarHeight() + offsetX);
        this.GetShapes().SetModuleWidth(this.GetShapes().GetModuleWidth() + offsetX);
    }
}
