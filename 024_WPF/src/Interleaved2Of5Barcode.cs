/*
 * SetText accepts only text that matches a stored pattern and clears the remembered check-digit
 * text. EncodeDigits appends a check digit once, then adds the start pattern, five bar and five
 * space elements per digit pair, and the stop pattern.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

	internal sealed class Interleaved2Of5Barcode : EanUpcBarcodeBase
	{
        /// <summary>
        /// Holds the text as it stood right after the check digit was appended; a match means the
        /// digit is already there.
        /// </summary>
        private string textWithCheckDigit;
        public override string GetText()
        {
            return base.GetText();
        }

        public override void SetText(string value)
        {
            if (Regex.IsMatch(value, StringTable.GetCachedString(-809500993)))
            {
                base.SetText(value);
                this.textWithCheckDigit = null;
                return;
            }

            throw new BarcodeException(11000);
        }

        protected override void EncodeDigits()
        {
            //append the check digit
            if (base.GetText() != this.textWithCheckDigit)
            {
                // The appended digit goes back through SetText, so the extended text must also
                // match the pattern.
                int checkDigit = ComputeLuhnChecksum(this.GetText());
                // The text is changed in place; it is remembered so that encoding again adds no further check digit.
                this.SetText(base.GetText() + checkDigit.ToString());
                this.textWithCheckDigit = base.GetText();
            }

            //start
            this.AddPattern(StringTable.GetCachedString(-809529710), StringTable.GetCachedString(-809529697));

            //each pair of digits is interleaved, the first in bars and the second in spaces
            for (int i = 0; i < this.GetText().Length; i += 2)
            {
                // Reading index i + 1 needs an even length once the check digit is added; each
                // digit pattern supplies five elements.
                string barPattern = (string)this.charPatterns[this.GetText()[i]];
                string spacePattern = (string)this.charPatterns[this.GetText()[i + 1]];

                for (int j = 0; j < 5; j++)
                {
                    this.AddPattern(barPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
                    this.AddPattern(spacePattern[j].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809530012));
                }
            }

            //stop
            this.AddPattern(StringTable.GetCachedString(-809530004), StringTable.GetCachedString(-809529990));

            // The caption includes the appended check digit.
            if (this.GetRightAligned())
                this.SetCaption(this.GetText());
        }
	}
