/*
 * Draws one bar per text character and uses only the text length, not the characters themselves.
 * Bar widths come from primaryWidths and spacings from secondaryWidths, and each list repeats its
 * last value when it is shorter than the text. ResetElements checks the text against
 * ValidationPattern, then BuildBars places the rectangles from left to right.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

	internal sealed class VariableWidthBarcode : BarcodeSymbology
	{
        /// <summary>
        /// Null or empty leaves every width at zero, which BuildBars replaces with 8.736.
        /// </summary>
        private double[] primaryWidths;
        /// <summary>
        /// Null or empty leaves every spacing at zero, which BuildBars replaces with 12.
        /// </summary>
        private double[] secondaryWidths;

        public VariableWidthBarcode()
        {
            this.SetRightAligned(false);
        }

        internal static string ValidationPattern = StringTable.GetCachedString(-809507198);

        public double[] GetPrimaryWidths()
        {
            return this.primaryWidths;
        }

        public void SetPrimaryWidths(double[] value)
        {
            this.primaryWidths = value;
        }

        public double[] GetSecondaryWidths()
        {
            return this.secondaryWidths;
        }

        public void SetSecondaryWidths(double[] value)
        {
            this.secondaryWidths = value;
        }

        public override string GetText()
        {
            return base.GetText();
        }

        public override void SetText(string value)
        {
            //convert data value to uppercase chars
            base.SetText(value.ToUpper());
        }

        internal override void ResetElements()
        {
            //validate if there is at least one char to encode
            if (this.GetText() == null || this.GetText().Length == 0)
                throw new BarcodeException(10000);

            // Validation runs before base.ResetElements, so invalid text throws before the base
            // reset.
            if (!IsValid(this.GetText()))
                throw new BarcodeException(11000);

            base.ResetElements();

            BuildBars();
        }

        public bool IsValid(string text)
        {
            return Regex.IsMatch(text, ValidationPattern);
        }

        protected void BuildBars()
        {
            double x = 0d;
            double barWidth = 0d;
            // A bar height of zero or below falls back to 11.232.
            double barHeight = this.GetBarHeight() > 0d ? this.GetBarHeight() : 11.232;
            int count = this.GetText().Length;

            //bar widths, the last given value is used for the rest
            double[] widths = new double[count];
            // Entries beyond the text length are ignored; with widths {2, 3} and four characters
            // the widths become 2, 3, 3, 3.
            if (this.primaryWidths != null && this.primaryWidths.Length != 0)
            {
                for (int i = 0; i < this.primaryWidths.Length; i++)
                {
                    if (i < count)
                        widths[i] = this.primaryWidths[i];
                }

                if (this.primaryWidths.Length < count)
                {
                    for (int i = this.primaryWidths.Length; i < count; i++)
                        widths[i] = this.primaryWidths[this.primaryWidths.Length - 1];
                }
            }

            //bar spacings, the last given value is used for the rest
            double[] spacings = new double[count];
            if (this.secondaryWidths != null && this.secondaryWidths.Length != 0)
            {
                for (int i = 0; i < this.secondaryWidths.Length; i++)
                {
                    if (i < count)
                        spacings[i] = this.secondaryWidths[i];
                }

                if (this.secondaryWidths.Length < count)
                {
                    for (int i = this.secondaryWidths.Length; i < count; i++)
                        spacings[i] = this.secondaryWidths[this.secondaryWidths.Length - 1];
                }
            }

            for (int i = 0; i < count; i++)
            {
                // Only a positive width is used; zero or a negative value gives 8.736.
                barWidth = widths[i] > 0d ? widths[i] : 8.736;
                this.EnsureElements().GetItems().Add(new Rect2(x, 0d, barWidth, barHeight));
                // x moves by the distance from one bar's left edge to the next, so the visible gap
                // is spacing minus width: 12 - 8.736 = 3.264 with both defaults. Only a zero
                // spacing takes the default; a negative value is used as given.
                x += spacings[i] != 0d ? spacings[i] : 12d;
            }
        }

        public override bool IsExtended()
        {
            return true;
        }
	}
