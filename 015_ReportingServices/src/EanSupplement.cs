/*
 * Builds the 2- or 5-digit add-on symbol for UPC/EAN codes. Initialize validates the text and pads
 * or cuts it to the digit count. It then picks one parity letter per digit: from the value mod 4
 * for two digits, or from a weighted digit sum for five. It emits a start pattern, then each
 * digit's bars, with a separator before every digit after the first. The gap and shift are read
 * before base.Initialize and passed to AddDigit for every digit.
 */
using System.Globalization;
using Neodynamic.ReportingServices;

internal sealed class EanSupplement : UpcEanBarcode
{
    private int digitCount = 2;

    /// <summary>
    /// Any count other than 2 or 5 falls back to 2.
    /// </summary>
    public EanSupplement(int digits)
    {
        if (digits == 2 || digits == 5)
            digitCount = digits;
        else
            digitCount = 2;
    }

    internal override void Initialize()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        double shift = this.GetModuleWidth() / 13d;
        double gap = this.GetTrailingGap();

        base.Initialize();

        // PadLeft then Substring keeps the first digitCount characters, so "42" becomes "00042"
        // for five digits and "12345" becomes "12" for two.
        string digits = this.GetText().PadLeft(digitCount, '0').Substring(0, digitCount);

        if (digitCount == 2)
            this.Supplement = Supplement.Digits2;
        else
            this.Supplement = Supplement.Digits5;

        string parity;
        if (this.Supplement == Supplement.Digits2)
        {
            int value;
            try
            {
                // Text that does not parse as an integer, such as "A1", is reported as not valid
                // for a supplement.
                value = int.Parse(digits, CultureInfo.InvariantCulture);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT);
            }

            parity = "OO";
            // Value mod 4 picks the parity pair; for example 34 % 4 = 2 gives "EO", so the first
            // digit is drawn with even parity and the second with odd.
            if (value % 4 == 1)
                parity = "OE";
            if (value % 4 == 2)
                parity = "EO";
            if (value % 4 == 3)
                parity = "EE";
        }
        else
        {
            bool odd = true;
            int oddSum = 0;
            int evenSum = 0;
            // Walks from the rightmost digit, so it lands in oddSum; for "12345", oddSum = 5+3+1 =
            // 9 and evenSum = 4+2 = 6.
            for (int i = digits.Length - 1; i >= 0; i--)
            {
                int digit = int.Parse(digits[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                if (odd)
                    oddSum += digit;
                else
                    evenSum += digit;
                odd = !odd;
            }

            // Continuing the example, 9*3 + 6*9 = 81, and its last digit 1 selects
            // parityPatterns[1].
            string checksum = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
            parity = parityPatterns[int.Parse(checksum.Substring(checksum.Length - 1, 1), CultureInfo.InvariantCulture)];
        }

        // The start pattern comes once, and a "11" separator goes before each later digit, so the
        // bar sequence stays ordered.
        this.AddPattern("112", "bwb");
        for (int i = 0; i < digitCount; i++)
        {
            if (i > 0)
                this.AddPattern("11", "wb");

            this.AddDigit(digits[i], parity[i] == 'E', gap, shift);
        }

        if (this.GetShowCheck())
            this.SetResult(digits);
    }

    /// <summary>
    /// Even parity draws from leftPatterns and odd parity from rightPatterns. When AddCheck is set,
    /// the trailing gap is moved by plus or minus shift for the digit's group, with the sign
    /// flipped between parities. The gap is reset to its saved value after the digit is added.
    /// </summary>
    private void AddDigit(char digit, bool evenParity, double gap, double shift)
    {
        string pattern;
        if (evenParity)
        {
            if (IsGroupOneDigit(digit) && this.AddCheck)
                this.SetTrailingGap(gap + shift);
            else if (IsGroupTwoDigit(digit) && this.AddCheck)
                this.SetTrailingGap(gap - shift);

            pattern = (string)leftPatterns[digit];
        }
        else
        {
            if (IsGroupOneDigit(digit) && this.AddCheck)
                this.SetTrailingGap(gap - shift);
            else if (IsGroupTwoDigit(digit) && this.AddCheck)
                this.SetTrailingGap(gap + shift);

            pattern = (string)rightPatterns[digit];
        }

        this.AddPattern(pattern, "wbwb");
        this.SetTrailingGap(gap);
    }
}
