/*
 * Builds a 2- or 5-digit add-on symbol. The code is left-padded with zeros and cut to the digit
 * count. A parity sequence is chosen from the numeric value for 2 digits or from a weighted digit
 * sum for 5, and each digit is drawn from the odd or even pattern table, with a separator between
 * digits. For each digit, BarWidthAdjustment is moved by a thirteenth of the module width, in a
 * direction set by the parity and by whether the digit is wide or narrow, and then restored.
 */
using System;
using System.Globalization;

namespace Neodynamic.Silverlight.Barcode
{
    /// <summary>
    /// Represents the 2 or 5 digit supplement barcode symbology
    /// </summary>
    internal sealed class SupplementBarcode : BarcodeEncoder2
    {

        /// <summary>
        /// Only 2 or 5; the constructor maps any other argument to 2.
        /// </summary>
        private int digitCount = 2;
        /// <summary>
        /// Initializes a new instance of the SupplementBarcode class
        /// </summary>
        public SupplementBarcode(int supplementType)
            : base()
        {
            switch (supplementType)
            {
                case 2:
                case 5:
                    digitCount = supplementType;
                    break;
                default:
                    digitCount = 2;
                    break;
            }
        }

        internal override void BuildBarcode()
        {

            if (this.Code() == null)
            {
                throw new ArgumentException(StringTable.abv(1554885917));
            }

            string currPatt;
            // delta is one thirteenth of the module width. yPos keeps the adjustment read before
            // base.BuildBarcode so it can be restored after each digit.
            double yPos, delta = this.ModuleWidth() / 13.0;
            yPos = BarWidthAdjustment();

            base.BuildBarcode();

            // Left-pads and then keeps the first digits: code 7 gives 07 with 2 digits, and code
            // 12345 gives 12.
            currPatt = this.Code().PadLeft(digitCount, '0').Substring(0, digitCount);
            if (digitCount == 2)
                SupplementMode(Neodynamic.Silverlight.Supplement.Digits2);
            else
                SupplementMode(Neodynamic.Silverlight.Supplement.Digits5);


            int i;
            string side = string.Empty;
            string patt;
            int j;
            if ((this.SupplementMode() == Neodynamic.Silverlight.Supplement.Digits2))
            {
                int val;
                try
                {
                    // A 2-digit code that does not parse counts as value 0, so its parity is LL.
                    val = Int32.Parse((currPatt), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    val = 0;
                }

                // Parity comes from the value mod 4: for example, 07 gives 3 (GG) and 10 gives 2
                // (GL).
                patt = "LL";
                if ((val % 4 == 1))
                {
                    patt = "LG";
                }
                if ((val % 4 == 2))
                {
                    patt = "GL";
                }
                if ((val % 4 == 3))
                {
                    patt = "GG";
                }

                // Leading pattern, added once before the digits in both modes.
                this.AddPattern(StringTable.abv(1554886513), StringTable.abv(1554886718));
                // patt holds only L or G here; G selects evenPatterns and L selects
                // oddPatterns.
                if ((patt[0] == 'G'))
                {
                    // In G parity a wide digit is widened and a narrow one narrowed; in L parity
                    // the directions are reversed. BarWidthAdjustment is reset to yPos right after
                    // the digit is added.
                    if (BarcodeEncoder2.IsWideChar((currPatt)[0]))
                    {
                        BarWidthAdjustment(yPos + delta);
                    }
                    else if (IsNarrowChar((currPatt)[0]))
                    {
                        BarWidthAdjustment(yPos - delta);
                    }

                    side = evenPatterns[(currPatt)[0]];
                }
                else
                {
                    if (IsWideChar((currPatt)[0]))
                    {
                        BarWidthAdjustment(yPos - delta);
                    }
                    else if (IsNarrowChar((currPatt)[0]))
                    {
                        BarWidthAdjustment(yPos + delta);
                    }

                    side = oddPatterns[(currPatt)[0]];
                }

                this.AddPattern(side, StringTable.abv(1554882560));
                BarWidthAdjustment(yPos);

                // Separator between the first and the second digit.
                this.AddPattern(StringTable.abv(1554878109), StringTable.abv(1554878356));
                if ((patt[1] == 'G'))
                {
                    if (IsWideChar((currPatt)[1]))
                    {
                        BarWidthAdjustment(yPos + delta);
                    }
                    else if (IsNarrowChar((currPatt)[1]))
                    {
                        BarWidthAdjustment(yPos - delta);
                    }

                    side = evenPatterns[(currPatt)[1]];
                }
                else
                {
                    if (IsWideChar((currPatt)[1]))
                    {
                        BarWidthAdjustment(yPos - delta);
                    }
                    else if (IsNarrowChar((currPatt)[1]))
                    {
                        BarWidthAdjustment(yPos + delta);
                    }

                    side = oddPatterns[(currPatt)[1]];
                }

                this.AddPattern(side, StringTable.abv(1554882560));
                BarWidthAdjustment(yPos);
            }
            else
            {
                bool b = true;
                int mod5ChkSum = 0;
                int mod2ChkSum = 0;
                // Digits are summed from the right into two alternating sums: positions 1, 3 and 5
                // go to mod5ChkSum (weight 3), and positions 2 and 4 go to mod2ChkSum (weight 9).
                // For example, 12345 gives (5+3+1)*3 + (4+2)*9 = 81.
                for ( i = currPatt.Length - 1; i >= 0; i--)
                {
                    if (b)
                    {
                        mod5ChkSum += Int32.Parse(currPatt[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        mod2ChkSum += Int32.Parse(currPatt[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    b = (! b); 
                }

                int chkSum = (mod5ChkSum * 3) + (mod2ChkSum * 9);
                string chk = chkSum.ToString(System.Globalization.CultureInfo.InvariantCulture);

                // Only the last decimal digit of the sum is used, so the index is 0 to 9; 81 picks
                // parityPatterns[1].
                patt = parityPatterns[Int32.Parse((chk.Substring(chk.Length - 1, 1)), System.Globalization.CultureInfo.InvariantCulture)];

                this.AddPattern(StringTable.abv(1554886513), StringTable.abv(1554886718));
                for ( j = 0; (j < 5); j++)
                {
                    // E selects the even table; any other letter selects the odd table.
                    if ((patt[j] == 'E'))
                    {
                        if (BarcodeEncoder2.IsWideChar((currPatt)[j]))
                        {
                            BarWidthAdjustment(yPos + delta);
                        }
                        else if ((IsNarrowChar((currPatt)[j])))
                        {
                            BarWidthAdjustment(yPos - delta);
                        }

                        side = evenPatterns[(currPatt)[j]];
                    }
                    else
                    {
                        if ((IsWideChar((currPatt)[j])))
                        {
                            BarWidthAdjustment(yPos - delta);
                        }
                        else if ((IsNarrowChar((currPatt)[j])))
                        {
                            BarWidthAdjustment(yPos + delta);
                        }

                        side = oddPatterns[(currPatt)[j]];
                    }

                    this.AddPattern(side, StringTable.abv(1554882560));
                    BarWidthAdjustment(yPos);
                    // Separators go only between digits, so five digits get four.
                    if ((j < 4))
                    {
                        this.AddPattern(StringTable.abv(1554878109), StringTable.abv(1554878356));
                    }
                }
            }



            if (this.DisplayCode())
            {
                // The shown text is the padded and cut digits, not the raw code.
                SetDisplayText(currPatt);
            }

        }
    }
}
