/*
 * Builds a two- or five-digit add-on bar pattern from its code. Validate pads or cuts the code to
 * the digit count and picks a parity pattern: from the value mod 4 for two digits, or from a
 * weighted digit sum for five. It then emits a start pattern, one odd- or even-parity pattern per
 * digit, and a separator pattern between digits. Bar height is nudged for guard digits when auto
 * check digit is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Draws a two- or five-digit add-on symbol as a sequence of bar patterns, with the guard bars
/// optionally drawn longer or shorter.
/// </summary>
// EAN/UPC 2 and 5 digit add-on on its own. Ported from part 007.
internal sealed class EanAddOnSymbol : BarcodeBase
{
    int digitCount = 2;

    /// <summary>
    /// Any count other than 2 or 5 falls back to 2.
    /// </summary>
    public EanAddOnSymbol(int supplementDigits)
    {
        if (supplementDigits == 2 || supplementDigits == 5)
            digitCount = supplementDigits;
        else digitCount = 2;
    }

    internal override void Validate()
    {
        if (this.GetCode() == null || this.GetCode().Length == 0)
            throw new BarcodeException(10000);

        // A thirteenth of the module width; this is the amount the scale moves for guard digits.
        double bitWidth = this.GetModuleWidth() / 13;

        // The scale is read before base.Validate so every digit can be restored to this height
        // after a nudge.
        double actualBarHeight = this.GetScale();
        base.Validate();

        // Left-pads with zeros and truncates to the digit count: "7" becomes "07" for two digits,
        // and "123456" becomes "12345" for five.
        string data = this.GetCode().PadLeft(digitCount, '0').Substring(0, digitCount);
        if (digitCount == 2)
            this.SetSupplement(SupplementMode.Digits2);
        else
            this.SetSupplement(SupplementMode.Digits5);

        int index;
        string subCode = string.Empty;
        if (this.GetSupplement() == SupplementMode.Digits2)
        {
            int i;
            try
            {
                // A non-numeric two-digit code is reported as error 11002.
                i = int.Parse(data, CultureInfo.InvariantCulture);
            }
            catch
            {
                throw new BarcodeException(11002);
            }
            // The value mod 4 picks the parity pair: 0 gives OO, 1 gives OE, 2 gives EO and 3
            // gives EE. For example 34 mod 4 = 2 gives EO.
            string parityCode = "OO";
            if (i % 4 == 1)
                parityCode = "OE";
            if (i % 4 == 2)
                parityCode = "EO";
            if (i % 4 == 3)
                parityCode = "EE";

            // Start pattern, drawn once before the first digit.
            this.AddPattern("01011", "11");

            #region GetFirstDigit

            // Even parity raises the scale for a guard-start digit and lowers it for a guard-end
            // digit; odd parity does the reverse.
            if (parityCode[0] == 'E')
            {
                if (IsGuardStartDigit(data[0]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight + bitWidth);
                else if (IsGuardEndDigit(data[0]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight - bitWidth);
                subCode = (string)evenDigitCodes[data[0]];
            }
            else
            {
                if (IsGuardStartDigit(data[0]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight - bitWidth);
                else if (IsGuardEndDigit(data[0]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight + bitWidth);
                subCode = (string)oddDigitCodes[data[0]];
            }
            this.AddPattern(subCode, "0");

            #endregion

            this.SetScale(actualBarHeight);

            // Separator drawn between the two digits.
            this.AddPattern("1011", "0");

            #region GetSecondDigit

            if (parityCode[1] == 'E')
            {
                if (IsGuardStartDigit(data[1]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight + bitWidth);
                else if (IsGuardEndDigit(data[1]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight - bitWidth);
                subCode = (string)evenDigitCodes[data[1]];
            }
            else
            {
                if (IsGuardStartDigit(data[1]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight - bitWidth);
                else if (IsGuardEndDigit(data[1]) && this.GetAutoCheckDigit())
                    this.SetScale(actualBarHeight + bitWidth);
                subCode = (string)oddDigitCodes[data[1]];
            }
            this.AddPattern(subCode, "0");

            #endregion

            this.SetScale(actualBarHeight);
        }
        else
        {
            int oddSum = 0;
            int evenSum = 0;
            for (index = 0; index < data.Length; index++)
            {
                // With five digits, indexes 0, 2 and 4 go to oddSum. For "12345", oddSum = 1 + 3 +
                // 5 = 9 and evenSum = 2 + 4 = 6, so 9 * 3 + 6 * 9 = 81.
                if ((index + data.Length) % 2 == 1)
                    oddSum += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    evenSum += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            string sum = (oddSum * 3 + evenSum * 9).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The last digit of the sum indexes leadingPatterns; for 81 that is entry 1.
            string parityCode = this.leadingPatterns[int.Parse(sum.Substring(sum.Length - 1, 1), CultureInfo.InvariantCulture)];

            this.AddPattern("01011", "11");

            #region GetAllDigits

            for (index = 0; index < 5; index++)
            {
                if (parityCode[index] == 'E')
                {
                    if (IsGuardStartDigit(data[index]) && this.GetAutoCheckDigit())
                        this.SetScale(actualBarHeight + bitWidth);
                    else if (IsGuardEndDigit(data[index]) && this.GetAutoCheckDigit())
                        this.SetScale(actualBarHeight - bitWidth);
                    subCode = (string)evenDigitCodes[data[index]];
                }
                else
                {
                    if (IsGuardStartDigit(data[index]) && this.GetAutoCheckDigit())
                        this.SetScale(actualBarHeight - bitWidth);
                    else if (IsGuardEndDigit(data[index]) && this.GetAutoCheckDigit())
                        this.SetScale(actualBarHeight + bitWidth);
                    subCode = (string)oddDigitCodes[data[index]];
                }
                this.AddPattern(subCode, "0");
                this.SetScale(actualBarHeight);

                // No separator follows the fifth digit.
                if (index < 4)
                    this.AddPattern("1011", "0");
            }

            #endregion

        }

        // The caption shows the padded or truncated data, not the raw code.
        if (this.GetShowCaption())
            this.SetHumanReadableText(data);
    }
}
