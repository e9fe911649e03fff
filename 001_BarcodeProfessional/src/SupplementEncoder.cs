/*
 * Draws a 2-digit or 5-digit EAN/UPC supplement. Content is left-padded with zeros and cut to the
 * digit count. A parity pattern picks, for each digit, the odd or even left-code table. Patterns
 * are added as a left guard, then digits separated by a right-tagged pattern. When the barcode is
 * inverted, the quiet zone is shifted by a thirteenth of the module width while each digit is
 * added, then restored to the value captured at the start.
 */
using System;



using System.Text;


using System.Globalization;







internal sealed class SupplementEncoder : EanBarcodeBase {

    private int digitCount = 2;

    /// <summary>
    /// Any count other than 2 or 5 falls back to 2 without error.
    /// </summary>
    public SupplementEncoder(int digits) {

        if ((digits != 2) && (digits != 5)) {

            this.digitCount = 2;

        } else {

            this.digitCount = digits;

        }

    }

    internal override void ResetShapes() {

        int number = default(int);

        if ((((this.GetContent() == null) || 
                    (this.GetContent().Length == 0)))) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);

        }

        string digits;

        double quietZone;

        // For example, a module width of 1.3 gives a shift of 0.1.
        double shift = (this.GetModuleWidth() / 13);

        // The quiet zone is captured before base.ResetShapes. Every per-digit adjustment is made
        // from this value and restored to it afterwards.
        quietZone = this.GetQuietZone();

        base.ResetShapes();

        // PadLeft and then Substring keep the first digitCount characters. With 2 digits, "7"
        // becomes "07" and "123" becomes "12".
        digits = this.GetContent().PadLeft(this.digitCount, '0').Substring(0, this.digitCount);

        if ((this.digitCount == 2)) {

            this.SetSupplementType(Neodynamic.WinControls.BarcodeProfessional.Supplement.Digits2);

        } else {

            this.SetSupplementType(Neodynamic.WinControls.BarcodeProfessional.Supplement.Digits5);

        }

        int index;

        string pattern = String.Empty;

        if ((this.GetSupplementType() == Neodynamic.WinControls.BarcodeProfessional.Supplement.Digits2)) {

            try {

                // Non-numeric content is reported with the supplement error code here. In the
                // 5-digit branch, Int32.Parse throws its own exception.
                number = Int32.Parse(digits, System.Globalization.CultureInfo.InvariantCulture);

            } catch {

                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT);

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

            this.AddPattern(ResourceStrings.GetString(-1988563456), "LEFT");

            // When inverted, the shift is subtracted if the digit's own parity class matches the
            // code set used, and added if it differs. Otherwise the quiet zone is left alone.
            if ((parity[0] == 'E')) {

                if ((EanBarcodeBase.IsOddParityDigit(digits[0]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone + shift));

                } else if ((EanBarcodeBase.IsEvenParityDigit(digits[0]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone - shift));

                }

                pattern = ((string)(this.EvenLeftCodes[digits[0]]));

            } else {

                if ((EanBarcodeBase.IsOddParityDigit(digits[0]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone - shift));

                } else if ((EanBarcodeBase.IsEvenParityDigit(digits[0]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone + shift));

                }

                pattern = ((string)(this.OddLeftCodes[digits[0]]));

            }

            this.AddPattern(pattern, "CENTER");

            this.SetQuietZone(quietZone);

            this.AddPattern(ResourceStrings.GetString(-1988573241), "RIGHT");

            if ((parity[1] == 'E')) {

                if ((EanBarcodeBase.IsOddParityDigit(digits[1]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone + shift));

                } else if ((EanBarcodeBase.IsEvenParityDigit(digits[1]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone - shift));

                }

                pattern = ((string)(this.EvenLeftCodes[digits[1]]));

            } else {

                if ((EanBarcodeBase.IsOddParityDigit(digits[1]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone - shift));

                } else if ((EanBarcodeBase.IsEvenParityDigit(digits[1]) && this.GetIsInverted())) {

                    this.SetQuietZone((quietZone + shift));

                }

                pattern = ((string)(this.OddLeftCodes[digits[1]]));

            }

            this.AddPattern(pattern, "CENTER");

            this.SetQuietZone(quietZone);

        } else {

            int position;

            bool odd = true;

            int oddSum = 0;

            int evenSum = 0;

            // Digits are walked from the right, alternating between oddSum and evenSum starting
            // with odd. For "12345", oddSum = 5+3+1 = 9 and evenSum = 4+2 = 6. Then 9*3 + 6*9 =
            // 81, and its last digit 1 selects SupplementParityPatterns[1].
            for (position = (digits.Length - 1); (position >= 0); position = (position - 1)) {

                if (odd) {

                    oddSum = (oddSum + Int32.Parse(digits[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));

                } else {

                    evenSum = (evenSum + Int32.Parse(digits[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));

                }

                odd = !odd;

            }

            string checksumText = (((oddSum * 3) 
                        + (evenSum * 9))).ToString(System.Globalization.CultureInfo.InvariantCulture);

            string parityPattern = this.SupplementParityPatterns[Int32.Parse(checksumText.Substring((checksumText.Length - 1), 1), System.Globalization.CultureInfo.InvariantCulture)];

            this.AddPattern(ResourceStrings.GetString(-1988563456), "LEFT");

            for (index = 0; (index < 5); index = (index + 1)) {

                if ((parityPattern[index] == 'E')) {

                    if ((EanBarcodeBase.IsOddParityDigit(digits[index]) && this.GetIsInverted())) {

                        this.SetQuietZone((quietZone + shift));

                    } else if ((EanBarcodeBase.IsEvenParityDigit(digits[index]) && this.GetIsInverted())) {

                        this.SetQuietZone((quietZone - shift));

                    }

                    pattern = ((string)(this.EvenLeftCodes[digits[index]]));

                } else {

                    if ((EanBarcodeBase.IsOddParityDigit(digits[index]) && this.GetIsInverted())) {

                        this.SetQuietZone((quietZone - shift));

                    } else if ((EanBarcodeBase.IsEvenParityDigit(digits[index]) && this.GetIsInverted())) {

                        this.SetQuietZone((quietZone + shift));

                    }

                    pattern = ((string)(this.OddLeftCodes[digits[index]]));

                }

                this.AddPattern(pattern, "CENTER");

                this.SetQuietZone(quietZone);

                // The separator goes only between digits, giving four for five digits.
                if ((index < 4)) {

                    this.AddPattern(ResourceStrings.GetString(-1988573241), "RIGHT");

                }

            }

        }

        if (this.GetShowGuards()) {

            // The label shows the padded and truncated digits, not the raw content.
            this.SetLabel(digits);

        }

    }

}
