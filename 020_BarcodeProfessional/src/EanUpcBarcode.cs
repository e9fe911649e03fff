/*
 * Builds bar patterns and human-readable text for several barcode symbologies on top of the shared
 * `BarcodeSymbology`, `Code128Barcode` and `SymbolBase` bases. `DeutschePostBzlBarcode` keeps its
 * validated value in `indiciaPC`. When drawn, it inserts a modulo 11 check digit if the value is
 * 12 characters long and hands a composed value to the Code 128 drawing. `EanUpcBarcode` holds
 * supplement settings and digit tables that `Init` fills in the constructor, and `RenderDigits`
 * draws a 2- or 5-digit add-on after the main bars. `DataBarEncoder` splits a number into two
 * halves, maps each half to a value group and joins the two group patterns around a separator
 * chosen by a modulo 89 checksum. `Gs1ApplicationBarcode` and `ValidatedNumericBarcode` rewrite or
 * validate the value before encoding and set grouped custom text.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WebControls.BarcodeProfessional;

/// <summary>
/// Code 128 symbol that checks its value against a pattern when the value is set, then rebuilds the
/// value with a computed check digit at draw time; the constructor enables drawing and selects
/// automatic code set choice.
/// </summary>
internal sealed class DeutschePostBzlBarcode : Code128Barcode
{
    /// <summary>
    /// Raw value accepted by SetValueText. DrawBars extends it in place from 12 to 13 characters,
    /// and since the insert only runs at length 12, a second draw does not add another digit.
    /// </summary>
    private string indiciaPC = string.Empty;

    public DeutschePostBzlBarcode()
        : base()
    {
        SetIsDrawn(true);
        SetCodeSet(Code128.Auto);
    }

    /// <summary>
    /// Gets the text encoded by the Barcode
    /// </summary>
    public override string GetValueText()
    {
        return base.GetValueText();
    }

    /// <summary>
    /// Sets the text encoded by the Barcode
    /// </summary>
    public override void SetValueText(string value)
    {
        // The value is kept only if it matches the resource pattern; otherwise CODE_NOT_VALID is
        // thrown and neither indiciaPC nor the base value changes.
        if (BarcodeSymbology.IsMatchPattern(value, ResourceStrings.GetString(2108215547)))
        {
            indiciaPC = value;
            base.SetValueText(value);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }

    /// <summary>
    /// Used to encode the text into a bar pattern
    /// </summary>
    protected override void DrawBars()
    {
        if (indiciaPC.Length == 12)
        {
            // The check digit covers characters 2 to 9 and is inserted before the last two
            // characters, e.g. "011234567899" becomes "0112345678" + digit + "99", 13 characters
            // in all.
            int intPostal = BarcodeSymbology.ComputeModulo11Check(indiciaPC.Substring(2, 8));
            indiciaPC = indiciaPC.Substring(0, 10) + intPostal.ToString() + indiciaPC.Substring(10, 2);
        }
        // Calls the base setter directly, so the composed value skips this class's pattern check
        // and leaves indiciaPC untouched. Substring(10, 3) needs indiciaPC to be at least 13
        // characters long here.
        base.SetValueText(ResourceStrings.GetString(2108223279) + indiciaPC.Substring(0, 2) + ResourceStrings.GetString(2108223287) + indiciaPC.Substring(2, 8) + ResourceStrings.GetString(2108223279) + indiciaPC.Substring(10, 3));
        base.DrawBars();
        if (GetShowChecksum())
        {
            // Only when ShowChecksum is on, the text groups characters as 2, 2, 3, 3, 3, e.g.
            // "0112345678c99" gives "01", "12", "345", "678", "c99" joined by the separator
            // string.
            SetCustomText(indiciaPC.Substring(0, 2) + ResourceStrings.GetString(2108214441) + indiciaPC.Substring(2, 2) + ResourceStrings.GetString(2108214441) + indiciaPC.Substring(4, 3) + ResourceStrings.GetString(2108214441) + indiciaPC.Substring(7, 3) + ResourceStrings.GetString(2108214441) + indiciaPC.Substring(10, 3));
        }
    }
}

/// <summary>
/// Base for EAN/UPC-style symbols; the protected digit tables are shared with subclasses.
/// </summary>
internal class EanUpcBarcode : BarcodeSymbology
{
    /// <summary>
    /// Supplement kind; Digits2 selects the two-digit branch of RenderDigits, and every other
    /// value, None included, selects the five-digit branch.
    /// </summary>
    private Supplement ean8AddOn;
    /// <summary>
    /// Read through GetSupplementGap; RenderDigits subtracts it, when positive, from the supplement
    /// bar height.
    /// </summary>
    private double ean8AddOnGap;
    /// <summary>
    /// Exposed through Get/SetModuleSpacing; RenderDigits adds it to the X position before the
    /// supplement starts, so it acts as a horizontal offset.
    /// </summary>
    private double ean8AddOnHeightAdjust;
    private string ean8AddOnDelimiter;
    protected Hashtable oddEncodings;
    protected Hashtable evenEncodings;
    protected string[] parityPatterns;
    private bool flat;
    /// <summary>
    /// Exposed as AllowCorrection; enables the bar spacing correction for digits 1, 2, 7 and 8 in
    /// RenderDigits.
    /// </summary>
    private bool ean8AddOnGroupSeparation;
    private bool ean8AddOnDrawLines;

    public EanUpcBarcode()
        : base()
    {
        ean8AddOn = Supplement.None;
        ean8AddOnGap = 0.1;
        ean8AddOnHeightAdjust = 0.15;
        ean8AddOnDelimiter = string.Empty;
        flat = false;
        // Fills the digit tables that RenderDigits looks up, so it must run before any supplement
        // is drawn.
        Init();
    }

    /// <summary>
    /// Gets the type of the supplement code to encode with the Barcode
    /// </summary>
    public Supplement GetSupplement()
    {
        return ean8AddOn;
    }

    public void SetSupplement(Supplement value)
    {
        ean8AddOn = value;
    }

    /// <summary>
    /// Gets the add-on gap
    /// </summary>
    public double GetSupplementGap()
    {
        return ean8AddOnGap;
    }

    public void SetSupplementGap(double value)
    {
        ean8AddOnGap = value;
    }

    public double GetModuleSpacing()
    {
        return ean8AddOnHeightAdjust;
    }

    public void SetModuleSpacing(double value)
    {
        ean8AddOnHeightAdjust = value;
    }

    public string GetText()
    {
        return ean8AddOnDelimiter;
    }

    public void SetText(string value)
    {
        ean8AddOnDelimiter = value;
    }

    public bool GetShowHumanText()
    {
        return flat;
    }

    public void SetShowHumanText(bool value)
    {
        flat = value;
    }

    public virtual bool GetAllowCorrection()
    {
        return ean8AddOnGroupSeparation;
    }

    public virtual void SetAllowCorrection(bool value)
    {
        ean8AddOnGroupSeparation = value;
    }

    /// <summary>
    /// Digits 1 and 2 receive the spacing correction in the opposite direction to digits 7 and 8
    /// (see RenderDigits).
    /// </summary>
    internal static bool IsGroupOneChar(char c)
    {
        return c == '1' || c == '2';
    }

    internal static bool IsGroupTwoChar(char c)
    {
        return c == '7' || c == '8';
    }

    public bool GetForceCheck()
    {
        return ean8AddOnDrawLines;
    }

    public void SetForceCheck(bool value)
    {
        ean8AddOnDrawLines = value;
    }

    /// <summary>
    /// Computes the modulo 10 check digit of the specified digits
    /// </summary>
    public static int ComputeCheckDigit(string code)
    {
        // Weights the rightmost digit by 3, then alternates 1 and 3 moving left. For "123": oddSum
        // = 3 + 1 = 4 and evenSum = 2, so 4 * 3 + 2 = 14, 14 % 10 = 4, and the check digit is 10 -
        // 4 = 6. An empty string returns 0, and a non-digit character makes int.Parse throw.
        int evenSum = 0;
        int oddSum = 0;
        bool odd = true;
        for (int i = code.Length - 1; i >= 0; i--)
        {
            if (odd)
            {
                oddSum += int.Parse(code[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            else
            {
                evenSum += int.Parse(code[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            odd = !odd;
        }
        int check = (oddSum * 3 + evenSum) % 10;
        // A remainder of 0 stays 0 instead of becoming 10, which keeps the result a single digit.
        if (check != 0)
        {
            check = 10 - check;
        }
        return check;
    }

    /// <summary>
    /// Draws the bars of the add-on digits
    /// </summary>
    public void RenderDigits(string digits)
    {
        int numericValue = 0;
        // Empty or null input returns before the position, bar height or bar collection are
        // touched.
        if (digits == null || digits.Length == 0 || digits == string.Empty)
        {
            return;
        }
        // One thirteenth of the module width, e.g. a module width of 0.26 gives 0.02 per adjusted
        // digit.
        double correction = GetModuleWidth() / 13d;
        double spacing = GetBarSpacing();
        // The supplement starts after the current X moves by ean8AddOnHeightAdjust (0.15 by
        // default); the start and end are recorded on the bar collection.
        SetXPosition(GetXPosition() + ean8AddOnHeightAdjust);
        double startX = GetXPosition();
        GetBarCollection().SetStartPosition(startX);
        // Saved here and restored at the end, so the supplement's reduced height does not carry
        // over to later drawing.
        double savedHeight = GetBarHeight();
        // A zero or negative gap counts as 0.
        double gap = GetSupplementGap() > 0d ? GetSupplementGap() : 0d;
        // With FitToWidth the height comes from the current bar height, otherwise from
        // GetNarrowBar; the gap is subtracted in both cases.
        if (GetFitToWidth())
        {
            SetBarHeight(GetBarHeight() - gap);
        }
        else
        {
            SetBarHeight(GetNarrowBar() - gap);
        }
        string pattern = string.Empty;
        if (ean8AddOn == Supplement.Digits2)
        {
            try
            {
                // Non-numeric text falls back to 0 and so uses the parity for remainder 0.
                numericValue = int.Parse(digits, CultureInfo.InvariantCulture);
            }
            catch
            {
                numericValue = 0;
            }
            string parity = ResourceStrings.GetString(2108221423);
            // Parity depends on the value modulo 4, e.g. "34" gives 34 % 4 = 2 and selects the
            // third parity string. An 'E' at position i draws digit i from oddEncodings; any other
            // character draws from evenEncodings.
            if (numericValue % 4 == 1)
            {
                parity = ResourceStrings.GetString(2108221432);
            }
            if (numericValue % 4 == 2)
            {
                parity = ResourceStrings.GetString(2108221377);
            }
            if (numericValue % 4 == 3)
            {
                parity = ResourceStrings.GetString(2108221386);
            }
            // A leading guard pattern is drawn before the first digit.
            AddPattern(ResourceStrings.GetString(2108215010), ResourceStrings.GetString(2108223386), GetBarHeight(), gap);
            // Only the first two characters are drawn, so the input must have at least two.
            for (int i = 0; i < 2; i++)
            {
                if (parity[i] == 'E')
                {
                    // For 'E' parity, digits 1 and 2 widen the spacing and 7 and 8 narrow it; the
                    // other parity does the reverse. Spacing goes back to the saved value after
                    // every digit.
                    if (IsGroupOneChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing + correction);
                    }
                    else if (IsGroupTwoChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing - correction);
                    }
                    pattern = (string)oddEncodings[digits[i]];
                }
                else
                {
                    if (IsGroupOneChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing - correction);
                    }
                    else if (IsGroupTwoChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing + correction);
                    }
                    pattern = (string)evenEncodings[digits[i]];
                }
                AddPattern(pattern, ResourceStrings.GetString(2108211806), GetBarHeight(), gap);
                SetBarSpacing(spacing);
                // The separator pattern goes between digits only, never after the last one.
                if (i < 1)
                {
                    AddPattern(ResourceStrings.GetString(2108221221), ResourceStrings.GetString(2108221395), GetBarHeight(), gap);
                }
            }
        }
        else
        {
            // Weighted sum over every character from the right, with weight 3 at odd positions and
            // 9 at even ones. For "52495": oddSum = 5 + 4 + 5 = 14 and evenSum = 9 + 2 = 11, so 42
            // + 99 = 141, whose last digit 1 selects parityPatterns[1].
            bool odd = true;
            int oddSum = 0;
            int evenSum = 0;
            for (int i = digits.Length - 1; i >= 0; i--)
            {
                if (odd)
                {
                    oddSum += int.Parse(digits[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(digits[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            string sum = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
            // The sum is never negative, so its last character is a digit from 0 to 9 and always a
            // valid index into the ten-entry table.
            string parity = parityPatterns[int.Parse(sum.Substring(sum.Length - 1, 1), CultureInfo.InvariantCulture)];
            AddPattern(ResourceStrings.GetString(2108215010), ResourceStrings.GetString(2108223386), GetBarHeight(), gap);
            // Exactly five characters are drawn, so shorter input throws here; characters beyond
            // the fifth affect the parity sum but draw no bars.
            for (int i = 0; i < 5; i++)
            {
                if (parity[i] == 'E')
                {
                    if (IsGroupOneChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing + correction);
                    }
                    else if (IsGroupTwoChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing - correction);
                    }
                    pattern = (string)oddEncodings[digits[i]];
                }
                else
                {
                    if (IsGroupOneChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing - correction);
                    }
                    else if (IsGroupTwoChar(digits[i]) && GetAllowCorrection())
                    {
                        SetBarSpacing(spacing + correction);
                    }
                    pattern = (string)evenEncodings[digits[i]];
                }
                AddPattern(pattern, ResourceStrings.GetString(2108211806), GetBarHeight(), gap);
                SetBarSpacing(spacing);
                // Four separators in total, one between each pair of the five digits.
                if (i < 4)
                {
                    AddPattern(ResourceStrings.GetString(2108221221), ResourceStrings.GetString(2108221395), GetBarHeight(), gap);
                }
            }
        }
        // Records where the supplement ends, after the last digit pattern.
        GetBarCollection().SetEndPosition(GetXPosition());
        SetBarHeight(savedHeight);
    }

    /// <summary>
    /// Both tables are keyed by the chars '0' to '9', so a lookup with any other char returns null
    /// from the Hashtable.
    /// </summary>
    private void Init()
    {
        oddEncodings = new Hashtable();
        oddEncodings.Add('0', ResourceStrings.GetString(2108221623));
        oddEncodings.Add('1', ResourceStrings.GetString(2108221570));
        oddEncodings.Add('2', ResourceStrings.GetString(2108221581));
        oddEncodings.Add('3', ResourceStrings.GetString(2108221592));
        oddEncodings.Add('4', ResourceStrings.GetString(2108221667));
        oddEncodings.Add('5', ResourceStrings.GetString(2108221678));
        oddEncodings.Add('6', ResourceStrings.GetString(2108221689));
        oddEncodings.Add('7', ResourceStrings.GetString(2108221636));
        oddEncodings.Add('8', ResourceStrings.GetString(2108221647));
        oddEncodings.Add('9', ResourceStrings.GetString(2108221658));

        evenEncodings = new Hashtable();
        evenEncodings.Add('0', ResourceStrings.GetString(2108211496));
        evenEncodings.Add('1', ResourceStrings.GetString(2108211507));
        evenEncodings.Add('2', ResourceStrings.GetString(2108211518));
        evenEncodings.Add('3', ResourceStrings.GetString(2108211465));
        evenEncodings.Add('4', ResourceStrings.GetString(2108211476));
        evenEncodings.Add('5', ResourceStrings.GetString(2108211487));
        evenEncodings.Add('6', ResourceStrings.GetString(2108211562));
        evenEncodings.Add('7', ResourceStrings.GetString(2108221601));
        evenEncodings.Add('8', ResourceStrings.GetString(2108221612));
        evenEncodings.Add('9', ResourceStrings.GetString(2108211573));

        // Ten parity strings, indexed by the last digit of the five-digit weighted sum.
        parityPatterns = new string[]
        {
            ResourceStrings.GetString(2108221404), ResourceStrings.GetString(2108220968), ResourceStrings.GetString(2108220980), ResourceStrings.GetString(2108220928), ResourceStrings.GetString(2108220940),
            ResourceStrings.GetString(2108220952), ResourceStrings.GetString(2108221028), ResourceStrings.GetString(2108221040), ResourceStrings.GetString(2108221052), ResourceStrings.GetString(2108221000)
        };
    }
}

internal sealed class DataBarEncoder : SymbolBase
{
    /// <summary>
    /// Group tables are indexed by the group number from GetGroupIndex; the offset is subtracted
    /// before dividing by the multiplier.
    /// </summary>
    protected int[] groupOffsets;
    protected int[] groupMultipliers;
    protected int[] outerWidthSets;
    protected int[] innerWidthSets;
    protected int[] outerModuleCounts;
    protected int[] innerModuleCounts;
    /// <summary>
    /// Two rows of 14 weights, row 0 for the left pattern and row 1 for the right, used by
    /// ComputeChecksum.
    /// </summary>
    protected int[,] checksumWeights;
    /// <summary>
    /// Indexed by the checksum modulo 89.
    /// </summary>
    protected string[] separatorPatterns;

    protected override short GetEncodingId()
    {
        return 3;
    }

    protected override int GetModuleCount()
    {
        return 7;
    }

    protected override string EncodeValue(long intProdNo)
    {
        int intT1; int intT2; int i; int j;
        // Divisor that splits the value into a high and a low half; the remainder always falls in
        // 0..2013570, which the group ranges cover exactly.
        int iValcode = 2013571;
        // Composite values are shifted by both constants before the split.
        if (CompositeType > 0)
        {
            intProdNo = intProdNo - 10000000000000L;
            intProdNo = intProdNo + 2015133531096L;
        }
        // Example: 5000000 gives T1 = 2 (group 0) and T2 = 5000000 - 4027142 = 972858 (group 2).
        long T1 = intProdNo / iValcode;
        long T2 = intProdNo % iValcode;
        intT1 = (int)T1;
        intT2 = (int)T2;
        i = GetGroupIndex(intT1);
        j = GetGroupIndex(intT2);

        // A quotient above 2013570 or a negative value has no group and is rejected.
        if (i == -1 || j == -1)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // The offset-adjusted group value splits into an outer value (quotient) and an inner value
        // (remainder) by the group multiplier.
        int k = (intT1 - groupOffsets[i]) / groupMultipliers[i];
        int m = (intT1 - groupOffsets[i]) % groupMultipliers[i];

        int w = (intT2 - groupOffsets[j]) / groupMultipliers[j];
        int x = (intT2 - groupOffsets[j]) % groupMultipliers[j];

        // Both patterns are stored in inherited fields before the checksum reads them.
        strLeftChecksumValue = BuildGroupPattern(1, i, k, m);
        strRightChecksumValue = BuildGroupPattern(2, j, w, x);

        // The checksum picks the separator pattern placed between the two halves.
        int intChecksumIndex = ComputeChecksum(new string[] { strLeftChecksumValue, strRightChecksumValue });

        strChecksum = separatorPatterns[intChecksumIndex];

        // The result is the resource string, left pattern, separator, right pattern, and the same
        // resource string again.
        StringBuilder sb = new StringBuilder(ResourceStrings.GetString(2108221221));
        sb.Append(strLeftChecksumValue);
        sb.Append(strChecksum);
        sb.Append(strRightChecksumValue);
        sb.Append(ResourceStrings.GetString(2108221221));

        return sb.ToString();
    }

    /// <summary>
    /// Returns the index of the value range that holds the specified value, or -1 if none does.
    /// </summary>
    protected int GetGroupIndex(int value)
    {
        // Seven contiguous ranges cover 0 to 2013570 with no gaps or overlaps, e.g. 972858 falls
        // in 820064..1000775 and returns 2.
        if (value >= 0 && value <= 183063)
            return 0;
        if (value >= 183064 && value <= 820063)
            return 1;
        if (value >= 820064 && value <= 1000775)
            return 2;
        if (value >= 1000776 && value <= 1491020)
            return 3;
        if (value >= 1491021 && value <= 1979844)
            return 4;
        if (value >= 1979845 && value <= 1996938)
            return 5;
        if (value >= 1996939 && value <= 2013570)
            return 6;
        return -1;
    }

    /// <summary>
    /// Builds the interleaved element widths of one group.
    /// </summary>
    protected override string BuildGroupPattern(int side, int group, int outerValue, int innerValue)
    {
        // Outer widths come first in each pair, e.g. outer {1,2,3,4} and inner {5,6,7,8} give
        // "15263748". T2 must have at least as many entries as T1.
        int[] T1 = GetWidths(outerValue, outerWidthSets[group], outerModuleCounts[group], 1);
        int[] T2 = GetWidths(innerValue, innerWidthSets[group], innerModuleCounts[group], 0);

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < T1.Length; i++)
        {
            sb.Append(T1[i].ToString());
            sb.Append(T2[i].ToString());
        }

        return sb.ToString();
    }

    /// <summary>
    /// This function calculates the checksum value of the left and right group patterns.
    /// </summary>
    protected override int ComputeChecksum(string[] str)
    {
        // Reads the first 14 characters of each pattern, so both must be at least 14 long. The sum
        // modulo 89 is used directly as the separator index.
        int cs = 0;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 14; j++)
            {
                cs += GetDigitValue(str[i][j]) * checksumWeights[i, j];
            }
        }

        return cs % 89;
    }
}

internal sealed partial class RenderContext
{
    /// <summary>
    /// A stage and an argument array that the constructor and setters store as given, without
    /// copying the array.
    /// </summary>
    private RenderStage barcodeText;
    private object[] barcode;

    public RenderContext(RenderStage b, object[] bc)
    {
        barcodeText = b;
        barcode = bc;
    }

    internal RenderStage GetStage()
    {
        return barcodeText;
    }

    internal void SetStage(RenderStage value)
    {
        barcodeText = value;
    }

    internal object[] GetArguments()
    {
        return barcode;
    }

    internal void SetArguments(object[] value)
    {
        barcode = value;
    }
}

internal sealed class Gs1ApplicationBarcode : Code128Barcode2
{
    /// <summary>
    /// Read once, when the type is first used, and shared by all instances.
    /// </summary>
    private static string strPostCodeCommon = ResourceStrings.GetString(2108194271);

    /// <summary>
    /// Determines if the specified data is encodeable
    /// </summary>
    public override bool ValidateInput(string strCode)
    {
        // Regex.IsMatch throws ArgumentNullException for a null code.
        return Regex.IsMatch(strCode, strPostCodeCommon);
    }

    /// <summary>
    /// Used to encode the text into a bar pattern
    /// </summary>
    protected override void BuildEncoding()
    {
        int alpha;
        string strBufVal;
        // Length of the value before any rewrite; every branch below depends on it.
        int i = GetValueText().Length;
        string postCode;
        bool twoalpha = false;
        // For one of the five prefixes with length 21 or 25, the EAN check digit over the whole
        // value is appended, giving 22 or 26 characters.
        if ((GetValueText().StartsWith(ResourceStrings.GetString(2108193973)) || GetValueText().StartsWith(ResourceStrings.GetString(2108193982)) || GetValueText().StartsWith(ResourceStrings.GetString(2108193927)) || GetValueText().StartsWith(ResourceStrings.GetString(2108193936)) || GetValueText().StartsWith(ResourceStrings.GetString(2108193945)))
            && (i == 21 || i == 25))
        {
            strBufVal = GetValueText();
            alpha = BarcodeSymbology.ComputeEanCheckDigit(GetValueText());
            base.SetValueText(strBufVal + alpha.ToString());
        }
        else if (GetValueText().StartsWith(ResourceStrings.GetString(2108189696)))
        {
            // At length 29, the insert string goes after character 8 and a check digit over
            // characters 8 onward is appended.
            if (i == 29)
            {
                string tempStr1 = GetValueText().Substring(0, 8);
                string tempStr2 = ResourceStrings.GetString(2108194018);
                string tempStr3 = GetValueText().Substring(8);
                alpha = BarcodeSymbology.ComputeEanCheckDigit(GetValueText().Substring(8));
                base.SetValueText(tempStr1 + tempStr2 + tempStr3 + alpha.ToString());
            }
            else if (i == 33)
            {
                // At length 33, characters 8 to 9 and 12 to 13 decide whether the split falls at
                // 12 (twoalpha set) or at 8.
                strBufVal = GetValueText().Substring(8, 2);
                postCode = GetValueText().Substring(12, 2);
                if ((strBufVal != ResourceStrings.GetString(2108193982) && strBufVal != ResourceStrings.GetString(2108193927))
                    || postCode == ResourceStrings.GetString(2108193982) || postCode == ResourceStrings.GetString(2108193927) || postCode == ResourceStrings.GetString(2108193936) || postCode == ResourceStrings.GetString(2108193945))
                {
                    string tempStr1 = GetValueText().Substring(0, 12);
                    string tempStr2 = ResourceStrings.GetString(2108194018);
                    string tempStr3 = GetValueText().Substring(12);
                    alpha = BarcodeSymbology.ComputeEanCheckDigit(GetValueText().Substring(12));
                    base.SetValueText(tempStr1 + tempStr2 + tempStr3 + alpha.ToString());
                    twoalpha = true;
                }
                else
                {
                    string tempStr1 = GetValueText().Substring(0, 8);
                    string tempStr2 = ResourceStrings.GetString(2108194018);
                    string tempStr3 = GetValueText().Substring(8);
                    alpha = BarcodeSymbology.ComputeEanCheckDigit(GetValueText().Substring(8));
                    base.SetValueText(tempStr1 + tempStr2 + tempStr3 + alpha.ToString());
                }
            }
            else
            {
                // Other lengths with this prefix get the insert at position 8 but no check digit.
                base.SetValueText(GetValueText().Substring(0, 8) + ResourceStrings.GetString(2108194018) + GetValueText().Substring(8));
            }
        }
        else
        {
            // Values with neither prefix pass through unchanged.
            base.SetValueText(GetValueText());
        }

        // The base encoding runs only after the value rewrite above.
        base.BuildEncoding();
        if (GetShowChecksum())
        {
            // Every (char)200 character is removed before the text is grouped.
            string strBuffer = base.GetValueText().Replace(((char)200).ToString(), string.Empty);
            if (strBuffer.StartsWith(ResourceStrings.GetString(2108193973)) || strBuffer.StartsWith(ResourceStrings.GetString(2108193982)) || strBuffer.StartsWith(ResourceStrings.GetString(2108193927)) || strBuffer.StartsWith(ResourceStrings.GetString(2108193936)) || strBuffer.StartsWith(ResourceStrings.GetString(2108193945)))
            {
                // Twenty-two characters become six groups (4, 4, 4, 4, 4, 2); other lengths become
                // seven groups, the last running from index 24 to the end.
                if (strBuffer.Length == 22)
                    encodedData = string.Format(ResourceStrings.GetString(2108194026), new object[] { strBuffer.Substring(0, 4), strBuffer.Substring(4, 4), strBuffer.Substring(8, 4), strBuffer.Substring(12, 4), strBuffer.Substring(16, 4), strBuffer.Substring(20) });
                else
                    encodedData = string.Format(ResourceStrings.GetString(2108193992), new object[] { strBuffer.Substring(0, 4), strBuffer.Substring(4, 4), strBuffer.Substring(8, 4), strBuffer.Substring(12, 4), strBuffer.Substring(16, 4), strBuffer.Substring(20, 4), strBuffer.Substring(24) });
            }
            else if (strBuffer.Length == 30)
            {
                // A 30-character value whose characters 8 to 9 equal the first prefix is shown as
                // eight groups (3, 5, 4, 4, 4, 4, 4, 2); otherwise the first 8 characters are
                // dropped and six groups are shown.
                if (strBuffer.Substring(8, 2) == ResourceStrings.GetString(2108193973))
                {
                    encodedData = string.Format(ResourceStrings.GetString(2108193578), new object[] { strBuffer.Substring(0, 3), strBuffer.Substring(3, 5), strBuffer.Substring(8, 4), strBuffer.Substring(12, 4), strBuffer.Substring(16, 4), strBuffer.Substring(20, 4), strBuffer.Substring(24, 4), strBuffer.Substring(28) });
                }
                else
                {
                    strBuffer = strBuffer.Substring(8);
                    encodedData = string.Format(ResourceStrings.GetString(2108194026), new object[] { strBuffer.Substring(0, 4), strBuffer.Substring(4, 4), strBuffer.Substring(8, 4), strBuffer.Substring(12, 4), strBuffer.Substring(16, 4), strBuffer.Substring(20) });
                }
            }
            else
            {
                // The first 12 or 8 characters are dropped to match the split chosen in the
                // length-33 branch; any Substring beyond the length throws.
                if (twoalpha)
                    strBuffer = strBuffer.Substring(12);
                else
                    strBuffer = strBuffer.Substring(8);
                if (strBuffer.Length == 22)
                    encodedData = string.Format(ResourceStrings.GetString(2108194026), new object[] { strBuffer.Substring(0, 4), strBuffer.Substring(4, 4), strBuffer.Substring(8, 4), strBuffer.Substring(12, 4), strBuffer.Substring(16, 4), strBuffer.Substring(20) });
                else
                    encodedData = string.Format(ResourceStrings.GetString(2108193992), new object[] { strBuffer.Substring(0, 4), strBuffer.Substring(4, 4), strBuffer.Substring(8, 4), strBuffer.Substring(12, 4), strBuffer.Substring(16, 4), strBuffer.Substring(20, 4), strBuffer.Substring(24) });
            }
            SetCustomText(encodedData);
        }
    }
}

internal sealed class ValidatedNumericBarcode : BarcodeSymbology
{
    /// <summary>
    /// Custom text built in EncodeBody.
    /// </summary>
    private string mailC = string.Empty;
    /// <summary>
    /// Filled by CodewordEncoder.Encode through its out parameter and prefixed with the separator
    /// for the tag.
    /// </summary>
    internal string humanText = string.Empty;

    private static string strPostCodeCommon = ResourceStrings.GetString(2108214458);

    /// <summary>
    /// Validates before clearing: empty or null throws CODE_NULL_OR_EMPTY, a pattern mismatch
    /// throws CODE_NOT_VALID, and only then are the bars reset and re-encoded.
    /// </summary>
    internal override void ResetBarCollection()
    {
        if (GetValueText() == null || GetValueText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!BarcodeSymbology.IsMatchPattern(GetValueText(), strPostCodeCommon))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.ResetBarCollection();
        EncodeBody();
    }

    /// <summary>
    /// Used to encode the text into a bar pattern
    /// </summary>
    protected void EncodeBody()
    {
        // Each character of the encoder output adds one bar; null output adds none, but the text
        // is still built.
        string strBuf = CodewordEncoder.Encode(GetValueText(), out humanText);
        if (strBuf != null)
        {
            for (int i = 0; i < strBuf.Length; i++)
            {
                AddStartStopBar(strBuf[i]);
            }
        }

        // Longer values get three pieces (0 to 2, 2 to 10, 10 to end), e.g. "12345678901" gives
        // "12", "34567890", "1". Both cases need at least 10 characters.
        if (GetValueText().Length > 10)
        {
            mailC = GetValueText().Substring(0, 2) + ResourceStrings.GetString(2108214441) + GetValueText().Substring(2, 8) + ResourceStrings.GetString(2108214441) + GetValueText().Substring(10);
        }
        else
        {
            mailC = GetValueText().Substring(0, 2) + ResourceStrings.GetString(2108214441) + GetValueText().Substring(2, 8);
        }

        // The tag gets the separator followed by humanText, and the custom text gets mailC.
        SetTag(ResourceStrings.GetString(2108214441) + humanText);
        SetCustomText(mailC);
    }
}
