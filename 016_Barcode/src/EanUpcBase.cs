// The EAN/UPC family: part 001's EanBarcodeBase and the EAN-13, EAN-8 and add-on encoders built on
// it (Ean13Barcode, UpcEEncoder, SupplementEncoder: the classes its engine builds for these
// symbologies), ported onto this part's BarcodeBase under the names RenderOptions.Build and this
// part's UPC-A and UPC-E encoders call them by.
using System.Collections;
using System.Globalization;
using System;
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Shared base for the EAN/UPC encoders. It holds the add-on settings and the digit-sum check
/// digit. It also provides AddSupplement, which derived DrawBars methods call after the main symbol
/// to append a 2 or 5 digit add-on, reading the EvenLeftCodes, OddLeftCodes and
/// SupplementParityPatterns tables that the constructor builds.
/// </summary>
internal class EanUpcBase : BarcodeBase
{
    /// <summary>
    /// Selects the add-on that AddSupplement draws: Digits2 takes the mod 4 path and any other
    /// value takes the five-digit path. The EAN-13 and EAN-8 DrawBars methods skip AddSupplement
    /// while this is None.
    /// </summary>
    private Supplement supplementType;
    /// <summary>
    /// Passed to AddPattern as the gap for every add-on bar and also subtracted from the add-on bar
    /// height. AddSupplement treats a negative value as 0.
    /// </summary>
    private double supplementGap;
    /// <summary>
    /// Horizontal distance that AddSupplement adds to the cursor before the add-on's first bar,
    /// exposed through Get/SetSupplementTopMargin.
    /// </summary>
    private double quietZone2;
    /// <summary>
    /// Text that derived DrawBars methods hand to AddSupplement. When it is empty, AddSupplement
    /// returns at once, so no add-on is drawn even if a Supplement type is set.
    /// </summary>
    private string supplementValue;
    /// <summary>
    /// Digit-to-pattern tables keyed by the chars '0' to '9', filled once in the constructor and
    /// read by AddSupplement and EanUpcAddOnBarcode. A key outside that range makes the Hashtable
    /// lookup return null.
    /// </summary>
    protected Hashtable EvenLeftCodes;
    protected Hashtable OddLeftCodes;
    /// <summary>
    /// Ten parity strings indexed by the last digit of the five-digit weighted sum. For each digit,
    /// the character 'E' selects EvenLeftCodes and any other character selects OddLeftCodes.
    /// </summary>
    protected string[] SupplementParityPatterns;
    /// <summary>
    /// Only read and written through GetQuietZoneMark and SetQuietZoneMark; nothing in this file
    /// uses its value.
    /// </summary>
    private bool isHumanReadable;
    /// <summary>
    /// Backs GetCompositeFlag. When true, each digit 1, 2, 7 or 8 drawn by this file's encoders
    /// gets its extra spacing shifted by a thirteenth of the bar width while that digit is drawn.
    /// </summary>
    private bool isInverted;
    /// <summary>
    /// Backs GetGs1Enabled. The EAN-13 and EAN-8 Validate methods use it to decide whether the text
    /// after '|' goes through the AI sequence check or only the character set check.
    /// </summary>
    private bool isAddOnOnly;

    /// <summary>
    /// The tables must be built here because AddSupplement and the derived encoders index them
    /// without any null check.
    /// </summary>
    public EanUpcBase()
    {
        this.supplementType = Supplement.None;
        this.supplementGap = 0.1;
        this.quietZone2 = 0.15;
        this.supplementValue = string.Empty;
        this.isHumanReadable = false;
        this.InitializeSupplementCodes();
    }

    public Supplement GetSupplement() => this.supplementType;

    public void SetSupplement(Supplement value)
    {
        this.supplementType = value;
    }

    public double GetSupplementSeparation() => this.supplementGap;

    public void SetSupplementSeparation(double value)
    {
        this.supplementGap = value;
    }

    public double GetSupplementTopMargin() => this.quietZone2;

    public void SetSupplementTopMargin(double value)
    {
        this.quietZone2 = value;
    }

    public string GetSupplementCode() => this.supplementValue;

    public void SetSupplementCode(string value)
    {
        this.supplementValue = value;
    }

    public bool GetQuietZoneMark() => this.isHumanReadable;

    public void SetQuietZoneMark(bool value)
    {
        this.isHumanReadable = value;
    }

    /// <summary>
    /// Virtual, so a derived encoder can change when the spacing shift applies; every shift branch
    /// in this file reads it through this getter.
    /// </summary>
    public virtual bool GetCompositeFlag() => this.isInverted;

    public virtual void SetCompositeFlag(bool value)
    {
        this.isInverted = value;
    }

    /// <summary>
    /// One of the two digit groups that get the spacing shift. 1 and 2 move one way and 7 and 8 the
    /// other, and both directions flip between the odd table and the even or right tables.
    /// </summary>
    internal static bool IsDigitOneOrTwo(char c) => c == '1' || c == '2';

    internal static bool IsDigitSevenOrEight(char c) => c == '7' || c == '8';

    public bool GetGs1Enabled() => this.isAddOnOnly;

    public void SetGs1Enabled(bool value)
    {
        this.isAddOnOnly = value;
    }

    /// <summary>
    /// Weights alternate characters by 3 and 1, starting from the rightmost, and returns the amount
    /// that brings the total up to a multiple of 10. For "400638133393" the weight-3 digits sum to
    /// 23 and the others to 20, so 23*3+20 = 89, 89 % 10 = 9, and the check digit is 10-9 = 1. An
    /// empty string gives 0; a non-digit character makes int.Parse throw FormatException.
    /// </summary>
    public static int CalculateCheckDigit(string value)
    {
        int evenSum = 0;
        int oddSum = 0;
        bool odd = true;
        // Walking from the right keeps weight 3 on the last character for any length, so the same
        // method serves the 12-digit EAN-13 body and the 7-digit EAN-8 body.
        for (int index = value.Length - 1; index >= 0; --index)
        {
            if (odd)
                oddSum += int.Parse(value[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            else
                evenSum += int.Parse(value[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            odd = !odd;
        }
        int checkDigit = (oddSum * 3 + evenSum) % 10;
        // A weighted sum that is already a multiple of 10 gives 0 rather than 10, so the result is
        // always a single digit.
        if (checkDigit != 0)
            checkDigit = 10 - checkDigit;
        return checkDigit;
    }

    /// <summary>
    /// Draws the add-on starting at the current cursor, so it must be called after the main
    /// symbol's end guard. It records the add-on's span as FirstStart/FirstEnd in the render state.
    /// It changes the guard bar height and extra spacing while drawing and restores both before
    /// returning. A null or empty value returns before the cursor moves.
    /// </summary>
    public void AddSupplement(string value)
    {
        if (string.IsNullOrEmpty(value))
            return;
        // Captured once so that each digit's shift is measured from the same base and can be
        // undone by setting this value back.
        double baseQuietZone = this.GetExtraSpacing();
        // Size of the spacing shift; for example, a bar width of 1.3 gives 0.1.
        double offset = this.GetBarWidth() / 13.0;
        this.SetCursorX(this.GetCursorX() + this.quietZone2);
        double startX = this.GetCursorX();
        // FirstStart and FirstEnd bracket the add-on horizontally; the EAN-13/EAN-8 composite
        // branch later shifts both by the same offsetX as the bars.
        GetRenderState().SetFirstStart(startX);
        // Saved so that the height change made for the add-on bars can be undone at the end.
        // Without the restore, later drawing on this encoder would keep the shorter height.
        double savedHalfBarHeight = this.GetGuardBarHeight();
        double gap = this.GetSupplementSeparation() > 0.0 ? this.GetSupplementSeparation() : 0.0;
        // With extended guard bars, the add-on height is taken from the guard bar height;
        // otherwise it is taken from the plain bar height. Either way it ends up gap units
        // shorter.
        if (this.GetExtendedGuardBars())
            this.SetGuardBarHeight(this.GetGuardBarHeight() - gap);
        else
            this.SetGuardBarHeight(this.GetBarHeight() - gap);
        string code = string.Empty;
        // Two-digit path. It reads value[0] and value[1], so a one-character value throws
        // IndexOutOfRangeException; characters after the second are ignored.
        if (this.supplementType == Supplement.Digits2)
        {
            int number;
            try
            {
                // Unlike EanUpcAddOnBarcode, a value that does not parse does not throw here; it
                // falls back to 0 and takes the default parity.
                number = int.Parse(value, CultureInfo.InvariantCulture);
            }
            catch
            {
                number = 0;
            }
            // The number mod 4 selects one of four parity strings; for example, 34 % 4 = 2 selects
            // the string assigned under the remainder 2 test.
            string parity = ResourceStrings.GetString(-1988573427);
            if (number % 4 == 1)
                parity = ResourceStrings.GetString(-1988573414);
            if (number % 4 == 2)
                parity = ResourceStrings.GetString(-1988573405);
            if (number % 4 == 3)
                parity = ResourceStrings.GetString(-1988573400);
            // Leading add-on guard, drawn with the same reduced height and gap as the digits that
            // follow.
            this.AddPattern(ResourceStrings.GetString(-1988563456), ResourceStrings.GetString(-1988571272), this.GetGuardBarHeight(), gap);
            // The first parity character selects the table for the first digit. The shift signs
            // are the reverse of those used for the odd table in the else branch.
            if (parity[0] == 'E')
            {
                if (IsDigitOneOrTwo(value[0]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                else if (IsDigitSevenOrEight(value[0]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                code = (string) this.EvenLeftCodes[value[0]];
            }
            else
            {
                if (IsDigitOneOrTwo(value[0]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                else if (IsDigitSevenOrEight(value[0]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                code = (string) this.OddLeftCodes[value[0]];
            }
            this.AddPattern(code, ResourceStrings.GetString(-1988566340), this.GetGuardBarHeight(), gap);
            // Resets the spacing so that the shift applies only to this digit and not to the
            // separator drawn next.
            this.SetExtraSpacing(baseQuietZone);
            // Pattern drawn between the two add-on digits.
            this.AddPattern(ResourceStrings.GetString(-1988573241), ResourceStrings.GetString(-1988573391), this.GetGuardBarHeight(), gap);
            if (parity[1] == 'E')
            {
                if (IsDigitOneOrTwo(value[1]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                else if (IsDigitSevenOrEight(value[1]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                code = (string) this.EvenLeftCodes[value[1]];
            }
            else
            {
                if (IsDigitOneOrTwo(value[1]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                else if (IsDigitSevenOrEight(value[1]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                code = (string) this.OddLeftCodes[value[1]];
            }
            // Second digit, drawn like the first after its own parity character chooses the table.
            this.AddPattern(code, ResourceStrings.GetString(-1988566340), this.GetGuardBarHeight(), gap);
            this.SetExtraSpacing(baseQuietZone);
        }
        else
        {
            // Five-digit path. The sum loop covers every character of value, but only the first
            // five are drawn. A value shorter than five characters throws IndexOutOfRangeException
            // at value[index], and a non-digit character throws FormatException in the sum.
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
            // Weights are 3 and 9, starting from the rightmost character. For "52495", the
            // weight-3 digits are 5, 4 and 5 (sum 14) and the weight-9 digits are 9 and 2 (sum
            // 11), so 14*3+11*9 = 141.
            string weightedSum = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
            // The last character of the decimal string equals the sum mod 10, so 141 selects
            // SupplementParityPatterns[1].
            string parity = this.SupplementParityPatterns[int.Parse(weightedSum.Substring(weightedSum.Length - 1, 1), CultureInfo.InvariantCulture)];
            this.AddPattern(ResourceStrings.GetString(-1988563456), ResourceStrings.GetString(-1988571272), this.GetGuardBarHeight(), gap);
            for (int index = 0; index < 5; ++index)
            {
                if (parity[index] == 'E')
                {
                    if (IsDigitOneOrTwo(value[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone + offset);
                    else if (IsDigitSevenOrEight(value[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone - offset);
                    code = (string) this.EvenLeftCodes[value[index]];
                }
                else
                {
                    if (IsDigitOneOrTwo(value[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone - offset);
                    else if (IsDigitSevenOrEight(value[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone + offset);
                    code = (string) this.OddLeftCodes[value[index]];
                }
                this.AddPattern(code, ResourceStrings.GetString(-1988566340), this.GetGuardBarHeight(), gap);
                this.SetExtraSpacing(baseQuietZone);
                // The separator is drawn only between digits, so five digits get four separators
                // and no separator follows the last digit.
                if (index < 4)
                    this.AddPattern(ResourceStrings.GetString(-1988573241), ResourceStrings.GetString(-1988573391), this.GetGuardBarHeight(), gap);
            }
        }
        // Closes the add-on span and restores the bar height saved at the start.
        GetRenderState().SetFirstEnd(this.GetCursorX());
        this.SetGuardBarHeight(savedHalfBarHeight);
    }

    /// <summary>
    /// The add-on tables use the same resource ids as Ean13Barcode's leftOddCodes and
    /// leftEvenCodes, so add-on digits draw with the same patterns as the main symbol's left half.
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
        // Exactly ten entries, because the index is always a single decimal digit from 0 to 9.
        this.SupplementParityPatterns = new string[10]{ ResourceStrings.GetString(-1988573378), ResourceStrings.GetString(-1988573494), ResourceStrings.GetString(-1988573482), ResourceStrings.GetString(-1988573470), ResourceStrings.GetString(-1988573458), ResourceStrings.GetString(-1988573446), ResourceStrings.GetString(-1988573562), ResourceStrings.GetString(-1988573550), ResourceStrings.GetString(-1988573538), ResourceStrings.GetString(-1988573526) };
    }

    /// <summary>The check digit, as RenderOptions calls it.</summary>
    internal static int ComputeCheckDigit(string value) => CalculateCheckDigit(value);
}

/// <summary>
/// Draws EAN-13 from 12 or 13 digits. Validate checks and splits the text, then calls DrawBars,
/// which lays out the guards, the left and right digit groups, an optional add-on and, when
/// CompositeMode is above 0, a stacked 2D symbol built from the text after '|'. Calling Validate is
/// what produces the bars.
/// </summary>
internal sealed class Ean13Barcode : EanUpcBase
{
    /// <summary>
    /// Static and shared by every instance. Validate requires the text before '|' to match it
    /// before the length is checked.
    /// </summary>
    private static string contentPattern = ResourceStrings.GetString(-1988572902);
    /// <summary>
    /// Indexed by the first digit. For digits 2 to 6, the character 'B' selects leftEvenCodes and
    /// any other character selects leftOddCodes.
    /// </summary>
    private string[] parityPatterns;
    private Hashtable leftOddCodes;
    private Hashtable leftEvenCodes;
    private Hashtable rightCodes;
    /// <summary>
    /// Set from outside the class. 1 tries CompositeEncoderA first and falls back to MicroPdf417; 2
    /// goes straight to MicroPdf417; 0 or less draws only the linear symbol. Validate sets it to 0
    /// when there is no text after '|'.
    /// </summary>
    internal short CompositeMode;

    /// <summary>
    /// Text after the first '|' in the input. Validate checks it, and the composite branch of
    /// DrawBars encodes it.
    /// </summary>
    private string supplementData;

    public Ean13Barcode()
    {
        this.supplementData = string.Empty;
        this.InitializeCodes();
    }

    /// <summary>
    /// Order matters: the text is split and checked first, base.Validate runs next, and DrawBars
    /// runs last, so DrawBars only ever sees 12 or 13 valid digits.
    /// </summary>
    internal override void Validate()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
            throw new BarcodeException(10000);
        // For "5901234123457|data", the text becomes "5901234123457" and supplementData becomes
        // "data". Any part after a second '|' is dropped.
        string[] parts = this.GetText().Split('|');
        this.SetText(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (BarcodeBase.IsMatchPattern(this.GetText(), Ean13Barcode.contentPattern))
        {
            if (this.GetText().Length < 12 || this.GetText().Length > 13)
                throw new BarcodeException(11000);
            // For 12 digits, the flag set here is read at the end of DrawBars to decide whether
            // the tag is appended to the displayed result.
            if (this.GetText().Length == 12)
            {
                this.SetDisplayStartStopChar(true);
            }
            else
            {
                if (!this.IsCheckDigitValid(this.GetText()))
                    throw new BarcodeException(11000);
            }
        }
        else
            throw new BarcodeException(11000);
        // With no 2D data, CompositeMode is forced to 0, so DrawBars stops after the linear symbol
        // whatever it was set to.
        if (this.supplementData.Length > 0)
        {
            if (this.GetGs1Enabled())
                AddOnValidator.ValidateAiSequence(this.supplementData);
            else if (!AddOnValidator.IsValidCharset(this.supplementData))
                throw new BarcodeException(11001);
        }
        else
            this.CompositeMode = 0;
        base.Validate();
        this.DrawBars();
    }

    /// <summary>
    /// Accepts only 13 characters; any other length throws BarcodeException(11000) instead of
    /// returning false.
    /// </summary>
    public bool IsCheckDigitValid(string value)
    {
        // For "4006381333931", the first 12 digits give check digit 1, which matches the last
        // character, so the method returns true.
        if (value.Length == 13)
            return char.Parse(EanUpcBase.CalculateCheckDigit(value.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == value[12];
        throw new BarcodeException(11000);
    }

    /// <summary>
    /// Appends the check digit if needed and draws the symbol left to right, storing cursor
    /// positions at each guard in the render state. Then it adds the optional add-on, sets the
    /// display text and, in composite mode, places the 2D symbol above the linear one.
    /// </summary>
    protected void DrawBars()
    {
        // After this line the text always has 13 characters, which the fixed indexes up to 12
        // below depend on.
        if (this.GetText().Length == 12)
            this.SetText(this.GetText() + EanUpcBase.CalculateCheckDigit(this.GetText()).ToString(CultureInfo.InvariantCulture));
        double offset = this.GetBarWidth() / 13.0;
        double baseQuietZone = this.GetExtraSpacing();
        if (this.GetExtendedGuardBars())
        {
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // These GetRenderState() setters store cursor positions at the guards and digit groups; the 2D
        // branch later shifts all of them by offsetX.
        GetRenderState().SetLeftDataStart(this.GetCursorX());
        // The first digit draws no bars of its own; it only selects a parity string. For example,
        // '4' selects parityPatterns[4].
        string parity = this.parityPatterns[int.Parse(this.GetText()[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)];
        if (IsDigitOneOrTwo(this.GetText()[1]) && this.GetCompositeFlag())
            this.SetExtraSpacing(baseQuietZone - offset);
        else if (IsDigitSevenOrEight(this.GetText()[1]) && this.GetCompositeFlag())
            this.SetExtraSpacing(baseQuietZone + offset);
        // Digit 1 always uses leftOddCodes, so the parity string is consulted only for digits 2 to
        // 6, through parity[index - 2].
        string code = (string) this.leftOddCodes[this.GetText()[1]];
        this.AddPattern(code, ResourceStrings.GetString(-1988566340));
        this.SetExtraSpacing(baseQuietZone);
        for (int index = 2; index < 12; ++index)
        {
            // Indexes 2 to 6 complete the left half; indexes 7 to 11 use rightCodes, and digit 12
            // is drawn after the loop.
            if (index <= 6)
            {
                if (parity[index - 2] == 'B')
                {
                    if (IsDigitOneOrTwo(this.GetText()[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone + offset);
                    else if (IsDigitSevenOrEight(this.GetText()[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone - offset);
                    code = (string) this.leftEvenCodes[this.GetText()[index]];
                }
                else
                {
                    if (IsDigitOneOrTwo(this.GetText()[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone - offset);
                    else if (IsDigitSevenOrEight(this.GetText()[index]) && this.GetCompositeFlag())
                        this.SetExtraSpacing(baseQuietZone + offset);
                    code = (string) this.leftOddCodes[this.GetText()[index]];
                }
                this.AddPattern(code, ResourceStrings.GetString(-1988566340));
            }
            else
            {
                if (IsDigitOneOrTwo(this.GetText()[index]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                else if (IsDigitSevenOrEight(this.GetText()[index]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                code = (string) this.rightCodes[this.GetText()[index]];
                this.AddPattern(code, ResourceStrings.GetString(-1988571297));
            }
            this.SetExtraSpacing(baseQuietZone);
            // After the sixth data digit (index 6), the centre guard is drawn, bracketed by
            // LeftDataEnd and RightDataStart.
            if (index == 6)
            {
                GetRenderState().SetLeftDataEnd(this.GetCursorX());
                if (this.GetExtendedGuardBars())
                {
                    this.SetAltHeight(true);
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                    this.SetAltHeight(false);
                }
                else
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                GetRenderState().SetRightDataStart(this.GetCursorX());
            }
        }
        // The check digit at index 12 is drawn from rightCodes with the same shift signs as the
        // other right-half digits.
        if (IsDigitOneOrTwo(this.GetText()[12]) && this.GetCompositeFlag())
            this.SetExtraSpacing(baseQuietZone + offset);
        else if (IsDigitSevenOrEight(this.GetText()[12]) && this.GetCompositeFlag())
            this.SetExtraSpacing(baseQuietZone - offset);
        code = (string) this.rightCodes[this.GetText()[12]];
        this.AddPattern(code, ResourceStrings.GetString(-1988571297));
        this.SetExtraSpacing(baseQuietZone);
        GetRenderState().SetRightDataEnd(this.GetCursorX());
        if (this.GetExtendedGuardBars())
        {
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // Recorded before the add-on, so the composite offsetX below is measured from the end
        // guard and not from the add-on.
        GetRenderState().SetSymbolEnd(this.GetCursorX());
        // The add-on text comes from GetSupplementCode, not from supplementData.
        if (this.GetSupplement() != Supplement.None)
            this.AddSupplement(this.GetSupplementCode());
        if (this.GetDisplayCode())
        {
            // The tag is appended only when the check digit was computed here (12-digit input) and
            // DisplayChecksum is set.
            if (this.GetDisplayStartStopChar() && this.GetDisplayChecksum())
                this.SetResult(this.GetTag() != null ? this.GetText() + this.GetTag().ToString() : this.GetText());
            else
                this.SetResult(this.GetText());
        }
        if (this.CompositeMode <= 0)
            return;
        BarcodeBase supplementBarcode = null;
        // Any exception from CompositeEncoderA, including one from its Validate, switches to
        // MicroPdf417 through the catch. Render info keys copied before the exception stay in this
        // encoder's render info.
        if (this.CompositeMode == 1)
        {
            try
            {
                supplementBarcode = new CompositeEncoderA() { Mode = 4 };
                supplementBarcode.SetText(this.supplementData);
                supplementBarcode.SetBarWidth(this.GetBarWidth());
                supplementBarcode.SetBarRatio(this.GetBarRatio());
                supplementBarcode.Validate();
                if (supplementBarcode.GetRenderInfo().Count > 0)
                {
                    foreach (object key in supplementBarcode.GetRenderInfo().Keys)
                        this.GetRenderInfo().Add(key, supplementBarcode.GetRenderInfo()[key]);
                }
            }
            catch
            {
                this.CompositeMode = 2;
            }
        }
        if (this.CompositeMode == 2)
        {
            // Exceptions raised while building the MicroPdf417 symbol are not caught here, so they
            // propagate out of DrawBars and Validate.
            supplementBarcode = new MicroPdf417Barcode() { Columns = 4 };
            supplementBarcode.SetText(this.supplementData);
            supplementBarcode.SetBarWidth(this.GetBarWidth());
            supplementBarcode.SetBarRatio(this.GetBarRatio());
            supplementBarcode.Validate();
            if (supplementBarcode.GetRenderInfo().Count > 0)
            {
                foreach (object key in supplementBarcode.GetRenderInfo().Keys)
                    this.GetRenderInfo().Add(key, supplementBarcode.GetRenderInfo()[key]);
            }
        }
        // If the 2D encoder produced no bars, the linear bars stay where they were drawn, although
        // any render info copied above is kept.
        if (supplementBarcode.GetRenderState().GetBars().Count <= 0)
            return;
        // The linear bars are moved aside and the list is cleared so that the 2D bars come first,
        // followed by the connecting rectangles and then the shifted linear bars.
        BarCollection mainLayer = new BarCollection();
        mainLayer.GetBars().AddRange(GetRenderState().GetBars());
        GetRenderState().GetBars().Clear();
        SymbolSize bounds = supplementBarcode.GetRenderState().GetSize();
        // Example: a 2D X of 60, a SymbolEnd of 50 and a bar width of 1 give offsetX = 9, so the
        // linear end guard finishes at 59, one bar width left of that X.
        double offsetX = bounds.GetX() - GetRenderState().GetSymbolEnd() - this.GetBarWidth();
        double offsetY = bounds.GetY();
        GetRenderState().GetBars().AddRange(supplementBarcode.GetRenderState().GetBars());
        // Six rectangles, each one bar wide and two bars tall, in three rows. The right column
        // sits at X-2w, X-w and X-2w, and the left column at offsetX, offsetX-w and offsetX.
        GetRenderState().GetBars().Add(new BarRect(offsetX, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        GetRenderState().GetBars().Add(new BarRect(bounds.GetX() - this.GetBarWidth() * 2.0, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        // Each row moves down two bar widths, so after the third row the linear bars start 6 bar
        // widths below the 2D Y.
        offsetY += this.GetBarWidth() * 2.0;
        GetRenderState().GetBars().Add(new BarRect(offsetX - this.GetBarWidth(), offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        GetRenderState().GetBars().Add(new BarRect(bounds.GetX() - this.GetBarWidth(), offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        offsetY += this.GetBarWidth() * 2.0;
        GetRenderState().GetBars().Add(new BarRect(offsetX, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        GetRenderState().GetBars().Add(new BarRect(bounds.GetX() - this.GetBarWidth() * 2.0, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        offsetY += this.GetBarWidth() * 2.0;
        // BarRect is copied, shifted and written back, so changing the local copy alone
        // would not move the bar.
        for (int index = 0; index < mainLayer.GetBars().Count; ++index)
        {
            BarRect bar = mainLayer.GetBars()[index];
            bar.SetX(bar.GetX() + offsetX);
            bar.SetY(bar.GetY() + offsetY);
            mainLayer.GetBars()[index] = bar;
        }
        GetRenderState().GetBars().AddRange(mainLayer.GetBars());
        // The stored positions are shifted by offsetX only, so they stay in step with the moved
        // bars horizontally.
        GetRenderState().SetRightDataStart(GetRenderState().GetRightDataStart() + offsetX);
        GetRenderState().SetLeftDataEnd(GetRenderState().GetLeftDataEnd() + offsetX);
        GetRenderState().SetLeftDataStart(GetRenderState().GetLeftDataStart() + offsetX);
        GetRenderState().SetSymbolEnd(GetRenderState().GetSymbolEnd() + offsetX);
        GetRenderState().SetRightDataEnd(GetRenderState().GetRightDataEnd() + offsetX);
        GetRenderState().SetFirstEnd(GetRenderState().GetFirstEnd() + offsetX);
        GetRenderState().SetFirstStart(GetRenderState().GetFirstStart() + offsetX);
    }

    /// <summary>
    /// Builds the EAN-13 tables. rightCodes uses the same strings as leftOddCodes; the two are told
    /// apart only by the second argument that DrawBars passes to AddPattern.
    /// </summary>
    private void InitializeCodes()
    {
        // Ten parity strings, one for each possible first digit.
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
    /// Reports composite mode as active only while CompositeMode is above 0, which Validate
    /// guarantees is false when the input has no '|' data.
    /// </summary>
    public override bool IsEnabled() => this.CompositeMode > 0;
}

/// <summary>
/// Draws an EAN-8 symbol (also JAN-8 and EAN Velocity) from 7 or 8 digits, with an optional
/// stacked 2D part taken from the text after a '|'. Created by BarcodeSettings; written after
/// Ean13Barcode, with the same guard and digit tables.
/// </summary>
internal sealed class Ean8Barcode : EanUpcBase
{
    /// <summary>
    /// Same resource id as the EAN-13 pattern. After it matches, the length is limited to 7 or 8.
    /// </summary>
    private static string contentPattern = ResourceStrings.GetString(-1988572902);
    private Hashtable leftOddCodes;
    private Hashtable rightCodes;
    /// <summary>
    /// Same meaning as in Ean13Barcode, but the composite branch here uses CompositeEncoderA Mode 3
    /// and MicroPdf417 with 3 columns.
    /// </summary>
    internal short CompositeMode;

    private string supplementData;

    public Ean8Barcode()
    {
        this.supplementData = string.Empty;
        this.InitializeCodes();
    }

    /// <summary>
    /// Runs the same order as Ean13Barcode.Validate: split on '|', check the digits, check the 2D
    /// data, call base.Validate, then DrawBars.
    /// </summary>
    internal override void Validate()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
            throw new BarcodeException(10000);
        // Only the part after the first '|' becomes supplementData; further parts are dropped.
        string[] parts = this.GetText().Split('|');
        this.SetText(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;
        if (BarcodeBase.IsMatchPattern(this.GetText(), Ean8Barcode.contentPattern))
        {
            // Seven digits means the check digit is calculated later in DrawBars; eight digits
            // must already carry a correct check digit.
            if (this.GetText().Length < 7 || this.GetText().Length > 8)
                throw new BarcodeException(11000);
            if (this.GetText().Length == 7)
            {
                this.SetDisplayStartStopChar(true);
            }
            else
            {
                if (!this.IsCheckDigitValid(this.GetText()))
                    throw new BarcodeException(11000);
            }
        }
        else
            throw new BarcodeException(11000);
        // With no 2D data, CompositeMode is forced to 0, so DrawBars draws only the linear symbol.
        if (this.supplementData.Length > 0)
        {
            if (this.GetGs1Enabled())
                AddOnValidator.ValidateAiSequence(this.supplementData);
            else if (!AddOnValidator.IsValidCharset(this.supplementData))
                throw new BarcodeException(11001);
        }
        else
            this.CompositeMode = 0;
        base.Validate();
        this.DrawBars();
    }

    /// <summary>
    /// Accepts only 8 characters; any other length throws instead of returning false.
    /// </summary>
    public bool IsCheckDigitValid(string value)
    {
        // For "12345670", the weight-3 digits 7, 5, 3 and 1 sum to 16 and the others to 12.
        // 16*3+12 = 60 gives check digit 0, which matches the last character.
        if (value.Length == 8)
            return char.Parse(EanUpcBase.CalculateCheckDigit(value.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == value[7];
        throw new BarcodeException(11000);
    }

    protected void DrawBars()
    {
        // A 7-digit value gets its check digit appended here, so every index below can assume 8
        // characters.
        if (this.GetText().Length == 7)
            this.SetText(this.GetText() + EanUpcBase.CalculateCheckDigit(this.GetText()).ToString(CultureInfo.InvariantCulture));
        // A bar width of 1.3 gives a spacing shift of 0.1 for digits 1, 2, 7 and 8 when the
        // composite flag is on.
        double offset = this.GetBarWidth() / 13.0;
        double baseQuietZone = this.GetExtraSpacing();
        if (this.GetExtendedGuardBars())
        {
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // These GetRenderState() setters store cursor positions at the guards and digit groups; the 2D
        // branch later shifts all of them by offsetX.
        GetRenderState().SetLeftDataStart(this.GetCursorX());
        // Digits 0 to 3 use the left table and digits 4 to 7 the right table, with the centre
        // guard between them.
        string code;
        for (int index = 0; index < 8; ++index)
        {
            if (index <= 3)
            {
                // Left-half digits subtract the shift for 1 and 2 and add it for 7 and 8; the
                // right half below does the reverse.
                if (IsDigitOneOrTwo(this.GetText()[index]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                else if (IsDigitSevenOrEight(this.GetText()[index]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                code = (string) this.leftOddCodes[this.GetText()[index]];
                this.AddPattern(code, ResourceStrings.GetString(-1988566340));
            }
            else
            {
                if (IsDigitOneOrTwo(this.GetText()[index]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone + offset);
                else if (IsDigitSevenOrEight(this.GetText()[index]) && this.GetCompositeFlag())
                    this.SetExtraSpacing(baseQuietZone - offset);
                code = (string) this.rightCodes[this.GetText()[index]];
                this.AddPattern(code, ResourceStrings.GetString(-1988571297));
            }
            // Resets the spacing so that a shift never reaches the centre guard or the next digit.
            this.SetExtraSpacing(baseQuietZone);
            if (index == 3)
            {
                GetRenderState().SetLeftDataEnd(this.GetCursorX());
                if (this.GetExtendedGuardBars())
                {
                    this.SetAltHeight(true);
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                    this.SetAltHeight(false);
                }
                else
                    this.AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
                GetRenderState().SetRightDataStart(this.GetCursorX());
            }
        }
        // RightDataEnd is taken before the end guard, so it marks the end of the last data digit
        // and not of the symbol.
        GetRenderState().SetRightDataEnd(this.GetCursorX());
        if (this.GetExtendedGuardBars())
        {
            this.SetAltHeight(true);
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
            this.SetAltHeight(false);
        }
        else
            this.AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
        // Recorded before the add-on, so offsetX in the composite branch aligns the 2D symbol with
        // the end guard.
        GetRenderState().SetSymbolEnd(this.GetCursorX());
        if (this.GetSupplement() != Supplement.None)
            this.AddSupplement(this.GetSupplementCode());
        if (this.GetDisplayCode())
        {
            // The tag is appended only for 7-digit input, where the check digit was computed here,
            // and only when DisplayChecksum is set.
            if (this.GetDisplayStartStopChar() && this.GetDisplayChecksum())
                this.SetResult(this.GetTag() != null ? this.GetText() + this.GetTag().ToString() : this.GetText());
            else
                this.SetResult(this.GetText());
        }
        if (this.CompositeMode <= 0)
            return;
        BarcodeBase supplementBarcode = null;
        if (this.CompositeMode == 1)
        {
            try
            {
                // A failure anywhere in this block, including CompositeEncoderA.Validate, switches
                // to MicroPdf417 through the catch.
                supplementBarcode = new CompositeEncoderA() { Mode = 3 };
                supplementBarcode.SetText(this.supplementData);
                supplementBarcode.SetBarWidth(this.GetBarWidth());
                supplementBarcode.SetBarRatio(this.GetBarRatio());
                supplementBarcode.Validate();
                if (supplementBarcode.GetRenderInfo().Count > 0)
                {
                    foreach (object key in supplementBarcode.GetRenderInfo().Keys)
                        this.GetRenderInfo().Add(key, supplementBarcode.GetRenderInfo()[key]);
                }
            }
            catch
            {
                this.CompositeMode = 2;
            }
        }
        if (this.CompositeMode == 2)
        {
            // Exceptions from this MicroPdf417 Validate are not caught and propagate out of
            // Validate.
            supplementBarcode = new MicroPdf417Barcode() { Columns = 3 };
            supplementBarcode.SetText(this.supplementData);
            supplementBarcode.SetBarWidth(this.GetBarWidth());
            supplementBarcode.SetBarRatio(this.GetBarRatio());
            supplementBarcode.Validate();
            if (supplementBarcode.GetRenderInfo().Count > 0)
            {
                foreach (object key in supplementBarcode.GetRenderInfo().Keys)
                    this.GetRenderInfo().Add(key, supplementBarcode.GetRenderInfo()[key]);
            }
        }
        // If the 2D encoder drew nothing, the linear bars are left unshifted.
        if (supplementBarcode.GetRenderState().GetBars().Count <= 0)
            return;
        BarCollection mainLayer = new BarCollection();
        mainLayer.GetBars().AddRange(GetRenderState().GetBars());
        GetRenderState().GetBars().Clear();
        SymbolSize bounds = supplementBarcode.GetRenderState().GetSize();
        // The linear symbol is placed so that its end guard finishes one bar width left of the 2D
        // symbol's X.
        double offsetX = bounds.GetX() - GetRenderState().GetSymbolEnd() - this.GetBarWidth();
        // The three rows of rectangles below each add two bar widths, so the linear bars end up 6
        // bar widths below this Y.
        double offsetY = bounds.GetY();
        GetRenderState().GetBars().AddRange(supplementBarcode.GetRenderState().GetBars());
        GetRenderState().GetBars().Add(new BarRect(offsetX, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        GetRenderState().GetBars().Add(new BarRect(bounds.GetX() - this.GetBarWidth() * 2.0, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        offsetY += this.GetBarWidth() * 2.0;
        GetRenderState().GetBars().Add(new BarRect(offsetX - this.GetBarWidth(), offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        GetRenderState().GetBars().Add(new BarRect(bounds.GetX() - this.GetBarWidth(), offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        offsetY += this.GetBarWidth() * 2.0;
        GetRenderState().GetBars().Add(new BarRect(offsetX, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        GetRenderState().GetBars().Add(new BarRect(bounds.GetX() - this.GetBarWidth() * 2.0, offsetY, this.GetBarWidth(), this.GetBarWidth() * 2.0, true));
        offsetY += this.GetBarWidth() * 2.0;
        // BarRect is copied, shifted and written back, so changing the local copy alone
        // would not move the bar.
        for (int index = 0; index < mainLayer.GetBars().Count; ++index)
        {
            BarRect bar = mainLayer.GetBars()[index];
            bar.SetX(bar.GetX() + offsetX);
            bar.SetY(bar.GetY() + offsetY);
            mainLayer.GetBars()[index] = bar;
        }
        // The linear bars are appended after the 2D bars and rectangles, and the stored positions
        // are shifted by offsetX to match.
        GetRenderState().GetBars().AddRange(mainLayer.GetBars());
        GetRenderState().SetRightDataStart(GetRenderState().GetRightDataStart() + offsetX);
        GetRenderState().SetLeftDataEnd(GetRenderState().GetLeftDataEnd() + offsetX);
        GetRenderState().SetLeftDataStart(GetRenderState().GetLeftDataStart() + offsetX);
        GetRenderState().SetSymbolEnd(GetRenderState().GetSymbolEnd() + offsetX);
        GetRenderState().SetRightDataEnd(GetRenderState().GetRightDataEnd() + offsetX);
        GetRenderState().SetFirstEnd(GetRenderState().GetFirstEnd() + offsetX);
        GetRenderState().SetFirstStart(GetRenderState().GetFirstStart() + offsetX);
    }

    /// <summary>
    /// EAN-8 needs no even table because every left-half digit uses leftOddCodes. rightCodes again
    /// shares its strings with leftOddCodes and is told apart by the AddPattern argument.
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
    /// True only while CompositeMode is above 0.
    /// </summary>
    public override bool IsEnabled() => this.CompositeMode > 0;
}

/// <summary>
/// Draws a 2- or 5-digit add-on as a symbol of its own. Validate pads or cuts the text to the digit
/// count, sets the Supplement type, and draws the guard, digits and separators with the inherited
/// tables at full height without the gap used by AddSupplement.
/// </summary>
internal sealed class EanUpcAddOnBarcode : EanUpcBase {

    /// <summary>
    /// Decides the digit count used in Validate; the constructor only ever stores 2 or 5.
    /// </summary>
    private int digitCount = 2;

    /// <summary>
    /// Any count other than 2 or 5 falls back to 2 instead of throwing.
    /// </summary>
    public EanUpcAddOnBarcode(int digits) {

        if ((digits != 2) && (digits != 5)) {

            this.digitCount = 2;

        } else {

            this.digitCount = digits;

        }

    }

    /// <summary>
    /// Null or empty text throws BarcodeException(10000) before anything is drawn. Non-numeric
    /// two-digit text throws 11002; a non-digit character in five-digit text throws FormatException
    /// from int.Parse.
    /// </summary>
    internal override void Validate() {

        int number = default(int);

        if ((((this.GetText() == null) || 
                    (this.GetText().Length == 0)))) {

            throw new BarcodeException(10000);

        }

        string digits;

        double quietZone;

        // The spacing shift and the base spacing are both read before base.Validate runs.
        double shift = (this.GetBarWidth() / 13);

        quietZone = this.GetExtraSpacing();

        base.Validate();

        // Pads on the left with '0' and then keeps the first digitCount characters: "7" with 2
        // digits gives "07", and "123" with 2 digits gives "12".
        digits = this.GetText().PadLeft(this.digitCount, '0').Substring(0, this.digitCount);

        // Sets the Supplement type from the digit count, so the branch below always agrees with
        // the constructor argument.
        if ((this.digitCount == 2)) {

            this.SetSupplement(Supplement.Digits2);

        } else {

            this.SetSupplement(Supplement.Digits5);

        }

        int index;

        string pattern = String.Empty;

        if ((this.GetSupplement() == Supplement.Digits2)) {

            try {

                number = Int32.Parse(digits, System.Globalization.CultureInfo.InvariantCulture);

            } catch {

                // Unlike AddSupplement, which falls back to 0, a value that does not parse is
                // rejected here.
                throw new BarcodeException(11002);

            }

            // The value mod 4 picks the code set for each digit ('O' odd, 'E' even). For example,
            // 34 gives 34 % 4 = 2, so the pattern is "EO".
            string parity = "OO";

            if (((number % 4) 
                        == 1)) {

                parity = "OE";

            }

            if (((number % 4) 
                        == 2)) {

                parity = "EO";

            }

            if (((number % 4) 
                        == 3)) {

                parity = "EE";

            }

            // Same guard pattern id as AddSupplement, but drawn through the two-argument
            // AddPattern, so no gap or reduced height is applied.
            this.AddPattern(ResourceStrings.GetString(-1988563456), "LEFT");

            if ((parity[0] == 'E')) {

                if ((EanUpcBase.IsDigitOneOrTwo(digits[0]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone + shift));

                } else if ((EanUpcBase.IsDigitSevenOrEight(digits[0]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone - shift));

                }

                pattern = ((string)(this.EvenLeftCodes[digits[0]]));

            } else {

                if ((EanUpcBase.IsDigitOneOrTwo(digits[0]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone - shift));

                } else if ((EanUpcBase.IsDigitSevenOrEight(digits[0]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone + shift));

                }

                pattern = ((string)(this.OddLeftCodes[digits[0]]));

            }

            this.AddPattern(pattern, "CENTER");

            // Resets the spacing so that the first digit's shift does not reach the separator.
            this.SetExtraSpacing(quietZone);

            // Separator between the two digits, drawn with the same pattern id as in
            // AddSupplement.
            this.AddPattern(ResourceStrings.GetString(-1988573241), "RIGHT");

            if ((parity[1] == 'E')) {

                if ((EanUpcBase.IsDigitOneOrTwo(digits[1]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone + shift));

                } else if ((EanUpcBase.IsDigitSevenOrEight(digits[1]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone - shift));

                }

                pattern = ((string)(this.EvenLeftCodes[digits[1]]));

            } else {

                if ((EanUpcBase.IsDigitOneOrTwo(digits[1]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone - shift));

                } else if ((EanUpcBase.IsDigitSevenOrEight(digits[1]) && this.GetCompositeFlag())) {

                    this.SetExtraSpacing((quietZone + shift));

                }

                pattern = ((string)(this.OddLeftCodes[digits[1]]));

            }

            this.AddPattern(pattern, "CENTER");

            this.SetExtraSpacing(quietZone);

        } else {

            int position;

            bool odd = true;

            int oddSum = 0;

            int evenSum = 0;

            // Sums from the rightmost digit; the padding above guarantees exactly five characters,
            // so the loop and the drawing loop below cover the same digits.
            for (position = (digits.Length - 1); (position >= 0); position = (position - 1)) {

                if (odd) {

                    oddSum = (oddSum + Int32.Parse(digits[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));

                } else {

                    evenSum = (evenSum + Int32.Parse(digits[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));

                }

                odd = !odd;

            }

            // For "00123", the weight-3 digits 3, 1 and 0 sum to 4 and the weight-9 digits 2 and 0
            // sum to 2. 4*3+2*9 = 30, whose last digit 0 selects SupplementParityPatterns[0].
            string checksumText = (((oddSum * 3) 
                        + (evenSum * 9))).ToString(System.Globalization.CultureInfo.InvariantCulture);

            string parityPattern = ((string)(this.SupplementParityPatterns[Int32.Parse(checksumText.Substring((checksumText.Length - 1), 1), System.Globalization.CultureInfo.InvariantCulture)]));

            this.AddPattern(ResourceStrings.GetString(-1988563456), "LEFT");

            for (index = 0; (index < 5); index = (index + 1)) {

                if ((parityPattern[index] == 'E')) {

                    if ((EanUpcBase.IsDigitOneOrTwo(digits[index]) && this.GetCompositeFlag())) {

                        this.SetExtraSpacing((quietZone + shift));

                    } else if ((EanUpcBase.IsDigitSevenOrEight(digits[index]) && this.GetCompositeFlag())) {

                        this.SetExtraSpacing((quietZone - shift));

                    }

                    pattern = ((string)(this.EvenLeftCodes[digits[index]]));

                } else {

                    if ((EanUpcBase.IsDigitOneOrTwo(digits[index]) && this.GetCompositeFlag())) {

                        this.SetExtraSpacing((quietZone - shift));

                    } else if ((EanUpcBase.IsDigitSevenOrEight(digits[index]) && this.GetCompositeFlag())) {

                        this.SetExtraSpacing((quietZone + shift));

                    }

                    pattern = ((string)(this.OddLeftCodes[digits[index]]));

                }

                this.AddPattern(pattern, "CENTER");

                this.SetExtraSpacing(quietZone);

                // No separator follows the fifth digit.
                if ((index < 4)) {

                    this.AddPattern(ResourceStrings.GetString(-1988573241), "RIGHT");

                }

            }

        }

        // The displayed text is the padded or cut digits, not the raw input.
        if (this.GetDisplayCode()) {

            this.SetResult(digits);

        }

    }

}
