using System.Collections;
using System.Globalization;

/// <summary>
/// Base of the UPC/EAN symbols: the add-on (supplement) drawn after the main symbol and the
/// 1/13-module width correction of the digits 1, 2, 7 and 8. Ported from part 007, which holds
/// the same base under another name.
/// </summary>
internal class BarcodeBase : BarcodeBase3
{
    public BarcodeBase()
    {
        supplement = SupplementMode.None;
        offset = 0.1;
        spacing = 0.15;
        caption2 = string.Empty;
        showCaption = false;
        InitializeTables();
    }

    public SupplementMode GetSupplement()
    {
        return supplement;
    }

    public void SetSupplement(SupplementMode supplement)
    {
        this.supplement = supplement;
    }

    public double GetExtraSpacing()
    {
        return offset;
    }

    public void SetExtraSpacing(double value)
    {
        offset = value;
    }

    public double GetEdgeWidth()
    {
        return spacing;
    }

    public void SetEdgeWidth(double value)
    {
        spacing = value;
    }

    public string GetSupplementText()
    {
        return caption2;
    }

    public void SetSupplementText(string textModifier)
    {
        caption2 = textModifier;
    }

    public bool GetSuppressTerminator()
    {
        return showCaption;
    }

    public void SetSuppressTerminator(bool value)
    {
        showCaption = value;
    }

    public virtual bool GetAutoCheckDigit()
    {
        return guardDigitAdjust;
    }

    public virtual void SetAutoCheckDigit(bool value)
    {
        guardDigitAdjust = value;
    }

    internal static bool IsGuardStartDigit(char character)
    {
        if (character == '1')
        {
            return true;
        }
        return character == '2';
    }

    internal static bool IsGuardEndDigit(char character)
    {
        if (character == '7')
        {
            return true;
        }
        return character == '8';
    }

    public bool GetUseMatrixMode()
    {
        return inverted;
    }

    public void SetUseMatrixMode(bool value)
    {
        inverted = value;
    }

    /// <summary>
    /// Weighted mod-10 check digit: starting from the rightmost digit, digits alternate weights 3
    /// and 1. Example "12345": (5+3+1)*3 + (4+2) = 33, and 10-3 gives 7. An empty string gives 0,
    /// and a non-digit character throws FormatException.
    /// </summary>
    public static int ComputeCheckDigit(string digitsToCalculate)
    {
        int i;
        int sum, sum2;
        sum = 0;
        sum2 = 0;
        var bFirst = true;
        for (i = digitsToCalculate.Length - 1; i >= 0; i--)
        {
            if (bFirst)
            {
                sum += int.Parse(digitsToCalculate[i].ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                sum2 += int.Parse(digitsToCalculate[i].ToString(CultureInfo.InvariantCulture));
            }
            bFirst = !bFirst;
        }

        // A remainder of 0 stays 0, so the result is always in the range 0..9.
        var uchk = (sum * 3 + sum2) % 10;

        //make chkdigit
        if (uchk != 0)
        {
            uchk = 10 - uchk;
        }

        return uchk;
    }

    /// <summary>
    /// Draws a 2- or 5-digit add-on after the main symbol; null or empty text draws nothing and
    /// leaves state unchanged.
    /// </summary>
    public void RenderBarcode(string imageText)
    {
        int i;
        if (imageText == null || imageText.Length == 0 || imageText == string.Empty)
        {
            return;
        }
        double left, tallBarwidth, shortBarwidth, origLeft;
        // Guard-digit nudges shift a digit by one thirteenth of a module.
        shortBarwidth = GetModuleWidth() / 13d;

        left = GetScale();
        // The add-on starts one spacing gap to the right of the current position.
        SetX(GetX() + spacing);

        double pixelsPerInch = GetX();
        GetCanvas().SetSupplementStart(pixelsPerInch);

        // The tall bar height is saved here and restored at the end, because the add-on bars are
        // shortened by the offset.
        origLeft = GetCaptionOffset();
        // A negative offset counts as 0, so bars are never made taller than the base height.
        tallBarwidth = GetExtraSpacing() > 0 ? GetExtraSpacing() : 0;

        if (GetShowCaptionBelow())
        {
            SetCaptionOffset(GetCaptionOffset() - tallBarwidth);
        }
        else
        {
            SetCaptionOffset(GetBarWidthRatio() - tallBarwidth);
        }
        string widthLeftText;
        if (GetSupplement() == SupplementMode.Digits2)
        {
            int checkValue;
            try
            {
                // The 2-digit value modulo 4 chooses the parity pattern; text that does not parse
                // counts as 0. A negative value gives a negative remainder, so none of the cases
                // below match and the default pattern stays.
                checkValue = int.Parse(imageText, CultureInfo.InvariantCulture);
            }
            catch
            {
                checkValue = 0;
            }
            string encoding = ResourceStrings2.GetString(1460774436);
            if (checkValue % 4 == 1)
            {
                encoding = ResourceStrings2.GetString(1460774445);
            }
            if (checkValue % 4 == 2)
            {
                encoding = ResourceStrings2.GetString(1460774450);
            }
            if (checkValue % 4 == 3)
            {
                encoding = ResourceStrings2.GetString(1460774459);
            }

            // Start of the barcode
            AddPatternWithHeight(ResourceStrings2.GetString(1460771552), ResourceStrings2.GetString(1460780040), GetCaptionOffset(), tallBarwidth);

            // Parity 'E' takes the even code table and anything else the odd table; the direction
            // of the guard nudge flips with the parity.
            if (encoding[0] == 'E')
            {
                if (IsGuardStartDigit(imageText[0]) && GetAutoCheckDigit())
                {
                    SetScale(left + shortBarwidth);
                }
                else if ((IsGuardEndDigit(imageText[0]) && GetAutoCheckDigit()))
                {
                    SetScale(left - shortBarwidth);
                }

                widthLeftText = (string)evenDigitCodes[imageText[0]];

            }
            else
            {
                if (IsGuardStartDigit(imageText[0]) && GetAutoCheckDigit())
                {
                    SetScale(left - shortBarwidth);
                }
                else if ((IsGuardEndDigit(imageText[0]) && GetAutoCheckDigit()))
                {
                    SetScale(left + shortBarwidth);
                }

                widthLeftText = (string)oddDigitCodes[imageText[0]];
            }

            AddPatternWithHeight(widthLeftText, ResourceStrings2.GetString(1460768593), GetCaptionOffset(), tallBarwidth);
            // The trailing space goes back to its base after each digit so a nudge never carries
            // over to the next one.
            SetScale(left);

            // Separator between the two add-on digits.
            AddPatternWithHeight(ResourceStrings2.GetString(1460774686), ResourceStrings2.GetString(1460774400), GetCaptionOffset(), tallBarwidth);

            if (encoding[1] == 'E')
            {
                if (IsGuardStartDigit(imageText[1]) && GetAutoCheckDigit())
                {
                    SetScale(left + shortBarwidth);
                }
                else if ((IsGuardEndDigit(imageText[1]) && GetAutoCheckDigit()))
                {
                    SetScale(left - shortBarwidth);
                }
                widthLeftText = (string)evenDigitCodes[imageText[1]];
            }
            else
            {
                if (IsGuardStartDigit(imageText[1]) && GetAutoCheckDigit())
                {
                    SetScale(left - shortBarwidth);
                }
                else if ((IsGuardEndDigit(imageText[1]) && GetAutoCheckDigit()))
                {
                    SetScale(left + shortBarwidth);
                }
                widthLeftText = (string)oddDigitCodes[imageText[1]];
            }

            AddPatternWithHeight(widthLeftText, ResourceStrings2.GetString(1460768593), GetCaptionOffset(), tallBarwidth);
            SetScale(left);

        }
        else
        {
            // The 5-digit parity comes from alternating weights 3 and 9, starting from the
            // rightmost digit, and only the last digit of the sum is used.
            bool bFirst = true;
            int sum, sum2;
            sum = 0;
            sum2 = 0;

            for (i = imageText.Length - 1; i >= 0; i--)
            {
                if (bFirst)
                {
                    sum += int.Parse(imageText[i].ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    sum2 += int.Parse(imageText[i].ToString(CultureInfo.InvariantCulture));
                }
                bFirst = !bFirst;
            }
            //caculates to see the check value... 
            var code = (sum * 3 + sum2 * 9).ToString(CultureInfo.InvariantCulture);
            // Example "52495": (5+4+5)*3 + (9+2)*9 = 141, so the last digit 1 selects
            // leadingPatterns[1].
            var encodedBits = leadingPatterns[int.Parse(code.Substring(code.Length - 1, 1), CultureInfo.InvariantCulture)];

            AddPatternWithHeight(ResourceStrings2.GetString(1460771552), ResourceStrings2.GetString(1460780040), GetCaptionOffset(), tallBarwidth);

            // Exactly five characters are read, so shorter text throws IndexOutOfRangeException. A
            // character missing from a code table gives a null pattern.
            for (i = 0; i < 5; i++)
            {
                if (encodedBits[i] == 'E')
                {
                    if (IsGuardStartDigit(imageText[i]) && GetAutoCheckDigit())
                    {
                        SetScale(left + shortBarwidth);
                    }
                    else if ((IsGuardEndDigit(imageText[i]) && GetAutoCheckDigit()))
                    {
                        SetScale(left - shortBarwidth);
                    }

                    widthLeftText = (string)evenDigitCodes[imageText[i]];

                }
                else
                {
                    if (IsGuardStartDigit(imageText[i]) && GetAutoCheckDigit())
                    {
                        SetScale(left - shortBarwidth);
                    }
                    else if ((IsGuardEndDigit(imageText[i]) && GetAutoCheckDigit()))
                    {
                        SetScale(left + shortBarwidth);
                    }

                    widthLeftText = (string)oddDigitCodes[imageText[i]];

                }
                AddPatternWithHeight(widthLeftText, ResourceStrings2.GetString(1460768593), GetCaptionOffset(), tallBarwidth);

                SetScale(left);

                // the divider bars
                if (i < 4)
                {
                    AddPatternWithHeight(ResourceStrings2.GetString(1460774686), ResourceStrings2.GetString(1460774400), GetCaptionOffset(), tallBarwidth);
                }
            }
        }

        // Reports the final x position to the layout, then restores the tall height saved before
        // drawing.
        GetCanvas().SetSupplementEnd(GetX());
        SetCaptionOffset(origLeft);
    }
    /// <summary>
    /// Builds the per-digit bar pattern tables and the ten 5-digit parity patterns, indexed 0..9.
    /// </summary>
    private void InitializeTables()
    {
        evenDigitCodes = new Hashtable();
        evenDigitCodes.Add('0', ResourceStrings2.GetString(1460774764));
        evenDigitCodes.Add('1', ResourceStrings2.GetString(1460774771));
        evenDigitCodes.Add('2', ResourceStrings2.GetString(1460774726));
        evenDigitCodes.Add('3', ResourceStrings2.GetString(1460774733));
        evenDigitCodes.Add('4', ResourceStrings2.GetString(1460774736));
        evenDigitCodes.Add('5', ResourceStrings2.GetString(1460774695));
        evenDigitCodes.Add('6', ResourceStrings2.GetString(1460774698));
        evenDigitCodes.Add('7', ResourceStrings2.GetString(1460774705));
        evenDigitCodes.Add('8', ResourceStrings2.GetString(1460774660));
        evenDigitCodes.Add('9', ResourceStrings2.GetString(1460774667));

        oddDigitCodes = new Hashtable();
        oddDigitCodes.Add('0', ResourceStrings2.GetString(1460768423));
        oddDigitCodes.Add('1', ResourceStrings2.GetString(1460768426));
        oddDigitCodes.Add('2', ResourceStrings2.GetString(1460768433));
        oddDigitCodes.Add('3', ResourceStrings2.GetString(1460768388));
        oddDigitCodes.Add('4', ResourceStrings2.GetString(1460768395));
        oddDigitCodes.Add('5', ResourceStrings2.GetString(1460768414));
        oddDigitCodes.Add('6', ResourceStrings2.GetString(1460768357));
        oddDigitCodes.Add('7', ResourceStrings2.GetString(1460774802));
        oddDigitCodes.Add('8', ResourceStrings2.GetString(1460774809));
        oddDigitCodes.Add('9', ResourceStrings2.GetString(1460768360));

        leadingPatterns = new string[] { ResourceStrings2.GetString(1460774409), ResourceStrings2.GetString(1460774429), ResourceStrings2.GetString(1460774369), ResourceStrings2.GetString(1460774389), ResourceStrings2.GetString(1460774393), ResourceStrings2.GetString(1460774349), ResourceStrings2.GetString(1460774353), ResourceStrings2.GetString(1460774309), ResourceStrings2.GetString(1460774313), ResourceStrings2.GetString(1460774333) };
    }

    private SupplementMode supplement;

    private double offset;

    private double spacing;

    private string caption2;

    protected Hashtable evenDigitCodes;

    protected Hashtable oddDigitCodes;

    protected string[] leadingPatterns;

    private bool showCaption;

    private bool guardDigitAdjust;

    private bool inverted;
}
