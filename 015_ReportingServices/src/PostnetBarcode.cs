/*
 * Encodes a digit string as five-element binary bar patterns, with a single "1" bar at each end.
 * The constructor fills BarPatterns through the virtual InitializePatterns, so a subclass's table
 * is in place from construction. GetText strips hyphens, so "12345-6789" is checked and encoded as
 * "123456789". Initialize checks the digits and calls Render. A check digit is drawn only when
 * GetIsReversed() is true, and it is kept in the tag for the result text.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.ReportingServices;

internal class PostnetBarcode : BarcodeEncoder
{
    internal Hashtable BarPatterns;
    /// <summary>
    /// Requires at least one character, and only digits.
    /// </summary>
    private static string digitsPattern = "^\\d{1,}$";

    public PostnetBarcode()
    {
        InitializePatterns();
    }

    public override string GetText()
    {
        return base.GetText().Replace("-", "");
    }

    public override void SetText(string value)
    {
        base.SetText(value);
    }

    internal override void Initialize()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        if (!BarcodeEncoder.IsMatchPattern(this.GetText(), digitsPattern))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.Initialize();

        this.Render();
    }

    /// <summary>
    /// Sums the digits and returns how much reaches the next multiple of ten. "12345" sums to 15,
    /// so 15 % 10 = 5 and the check digit is 10 - 5 = 5, while a sum of 20 gives 0.
    /// </summary>
    public int CalculateCheckDigit()
    {
        if (this.GetText() != null && this.GetText().Length > 0)
        {
            int sum = 0;
            for (int i = 0; i < this.GetText().Length; i++)
            {
                sum += int.Parse(this.GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            int checkdigit = sum % 10;
            if (checkdigit != 0)
                checkdigit = 10 - checkdigit;

            return checkdigit;
        }

        throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
    }

    protected virtual void Render()
    {
        this.AddBinaryPattern("1");
        for (int i = 0; i < this.GetText().Length; i++)
        {
            this.AddBinaryPattern((string)BarPatterns[this.GetText()[i]]);
        }

        if (this.GetIsReversed())
        {
            try
            {
                // The table is keyed by char, so the digit is turned into a char first. Any
                // failure in this step is reported as a checksum generation failure.
                char checkdigit = char.Parse(this.CalculateCheckDigit().ToString(CultureInfo.InvariantCulture));
                string code = (string)BarPatterns[checkdigit];

                this.AddBinaryPattern(code);
                this.SetTag(checkdigit);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }

        string stop = "1";
        this.AddBinaryPattern(stop);

        if (this.GetShowCheck())
        {
            // The check digit appears in the result only when it was drawn and ShowFull is also
            // set.
            if (this.GetIsReversed() && this.GetShowFull())
            {
                this.SetResult(this.GetText() + this.GetTag().ToString());
            }
            else
            {
                this.SetResult(this.GetText());
            }
        }
    }

    /// <summary>
    /// Each entry has exactly two 1s among five elements.
    /// </summary>
    internal virtual void InitializePatterns()
    {
        BarPatterns = new Hashtable();

        BarPatterns.Add('0', "11000");
        BarPatterns.Add('1', "00011");
        BarPatterns.Add('2', "00101");
        BarPatterns.Add('3', "00110");
        BarPatterns.Add('4', "01001");
        BarPatterns.Add('5', "01010");
        BarPatterns.Add('6', "01100");
        BarPatterns.Add('7', "10001");
        BarPatterns.Add('8', "10010");
        BarPatterns.Add('9', "10100");
    }
}

/// <summary>
/// PLANET: POSTNET's framing and check digit with each digit's tall and short bars swapped.
/// </summary>
internal sealed class DigitPatternTable : PostnetBarcode
{
    /// <summary>
    /// Each entry is the base entry for the same digit with every element inverted, so it has three
    /// 1s among five. Rendering, framing and the check digit are inherited unchanged.
    /// </summary>
    internal override void InitializePatterns()
    {
        BarPatterns = new Hashtable();

        BarPatterns.Add('0', "00111");
        BarPatterns.Add('1', "11100");
        BarPatterns.Add('2', "11010");
        BarPatterns.Add('3', "11001");
        BarPatterns.Add('4', "10110");
        BarPatterns.Add('5', "10101");
        BarPatterns.Add('6', "10011");
        BarPatterns.Add('7', "01110");
        BarPatterns.Add('8', "01101");
        BarPatterns.Add('9', "01011");
    }
}
