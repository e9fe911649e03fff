/*
 * Builds the 2- or 5-digit add-on symbol: the text is normalized to the digit count, a parity
 * string is chosen from the value, and each digit is drawn through AddDigit with a separator
 * between digits. For two digits the value modulo 4 picks one of four parity strings; for five a
 * weighted digit sum picks an entry of parityPatterns. AddDigit reads one parity character per
 * digit and may nudge the bar gap for that digit only.
 */
using System.Globalization;
using Neodynamic.WPF;

	//EAN/UPC Extension 2-Digit and 5-Digit
	internal sealed class EanSupplementBarcode : SupplementRenderer
	{
        private int digitCount = 2;

        /// <summary>
        /// Any count other than 2 or 5 falls back to 2 instead of failing.
        /// </summary>
        public EanSupplementBarcode(int digitCount)
        {
            if (digitCount != 2 && digitCount != 5)
            {
                this.digitCount = 2;
                return;
            }

            this.digitCount = digitCount;
        }

        internal override void ResetElements()
        {
            //validate if there is at least one char to encode
            if (this.GetText() == null || this.GetText().Length == 0)
                throw new BarcodeException(10000);

            // Both are captured before any digit is drawn; AddDigit shifts the gap by one
            // thirteenth of the module width and then restores this captured value.
            double parityShift = this.GetModuleWidth() / 13d;
            double barGap = this.GetBarGap();

            base.ResetElements();

            // Pads on the left and keeps the first digitCount characters: for two digits "7"
            // becomes "07" and "123" becomes "12".
            string digits = this.GetText().PadLeft(this.digitCount, '0').Substring(0, this.digitCount);

            if (this.digitCount == 2)
                this.SupplementType(Supplement.Digits2);
            else
                this.SupplementType(Supplement.Digits5);

            if (this.SupplementType() == Supplement.Digits2)
            {
                int value;
                try
                {
                    value = int.Parse(digits, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // A non-numeric pair is reported as BarcodeException 11002; the five-digit
                    // path parses each character without this wrapping.
                    throw new BarcodeException(11002);
                }

                string parity = StringTable.GetCachedString(-809531438);
                if (value % 4 == 1)
                    parity = StringTable.GetCachedString(-809531431);
                if (value % 4 == 2)
                    parity = StringTable.GetCachedString(-809531488);
                if (value % 4 == 3)
                    parity = StringTable.GetCachedString(-809531473);

                //start
                this.AddPattern(StringTable.GetCachedString(-809522527), StringTable.GetCachedString(-809529990));

                AddDigit(digits[0], parity[0], barGap, parityShift);

                //separator
                this.AddPattern(StringTable.GetCachedString(-809533308), StringTable.GetCachedString(-809531466));

                AddDigit(digits[1], parity[1], barGap, parityShift);
            }
            else
            {
                bool odd = true;
                int oddSum = 0;
                int evenSum = 0;

                // Walks from the rightmost digit, which counts as odd: for 12345 the odd sum is
                // 5+3+1 = 9 and the even sum 4+2 = 6, giving 9*3 + 6*9 = 81, whose last digit 1
                // selects parityPatterns[1].
                for (int i = digits.Length - 1; i >= 0; i--)
                {
                    int digit = int.Parse(digits[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    if (odd)
                        oddSum += digit;
                    else
                        evenSum += digit;

                    odd = !odd;
                }

                string checksum = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
                string parity = this.parityPatterns[int.Parse(checksum.Substring(checksum.Length - 1, 1), CultureInfo.InvariantCulture)];

                //start
                this.AddPattern(StringTable.GetCachedString(-809522527), StringTable.GetCachedString(-809529990));

                for (int i = 0; i < 5; i++)
                {
                    AddDigit(digits[i], parity[i], barGap, parityShift);

                    //separator
                    if (i < 4)
                        this.AddPattern(StringTable.GetCachedString(-809533308), StringTable.GetCachedString(-809531466));
                }
            }

            if (this.GetRightAligned())
                this.SetCaption(digits);
        }

        private void AddDigit(char digit, char parity, double barGap, double parityShift)
        {
            string pattern;

            // Only 'E' selects the even table; any other parity character draws the odd pattern,
            // and there the gap shifts in the opposite direction.
            if (parity == 'E')
            {
                if (IsParityA(digit) && this.UseAlternateParity())
                    this.SetBarGap(barGap + parityShift);
                else if (IsParityB(digit) && this.UseAlternateParity())
                    this.SetBarGap(barGap - parityShift);

                pattern = (string)this.evenPatterns[digit];
            }
            else
            {
                if (IsParityA(digit) && this.UseAlternateParity())
                    this.SetBarGap(barGap - parityShift);
                else if (IsParityB(digit) && this.UseAlternateParity())
                    this.SetBarGap(barGap + parityShift);

                pattern = (string)this.oddPatterns[digit];
            }

            this.AddPattern(pattern, StringTable.GetCachedString(-809518658));
            // Restoring the gap keeps a shift from carrying into the next separator or digit.
            this.SetBarGap(barGap);
        }
	}
