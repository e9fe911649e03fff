/*
 * Builds a Codabar symbol as a sequence of bar patterns. BuildBarcode first checks that the code,
 * wrapped in the chosen start and stop characters, passes BarcodeBase.IsMatch against validChars.
 * It then appends one pattern each for the start character, every data character, an optional
 * check character and the stop character, and finally sets the human-readable text. The
 * per-character patterns come from a dictionary filled once in the constructor. ComputeCheckDigit
 * derives a modulo 16 check character from the same start, stop and data characters, so both
 * methods read whatever startChar and stopChar hold when BuildBarcode runs.
 */
using System;
using System.Collections.Generic;
using Neodynamic.Silverlight;
namespace Neodynamic.Silverlight.Barcode 
{
    /// <summary>
    /// Represents CODABAR barcode symbology
    /// </summary>
    internal sealed class CodabarBarcode : BarcodeBase
    {

        /// <summary>
        /// Maps each of the twenty Codabar characters (ten digits, six symbols and A to D) to its
        /// bar pattern. InitPatterns fills it in the constructor, and a lookup of any other
        /// character throws KeyNotFoundException from the Dictionary indexer.
        /// </summary>
        private Dictionary<char, string> patterns;
        /// <summary>
        /// CODABAR start char
        /// </summary>
        private Neodynamic.Silverlight.CodabarStartStopChar startChar;

        /// <summary>
        /// CODABAR stop char
        /// </summary>
        private Neodynamic.Silverlight.CodabarStartStopChar stopChar;

        /// <summary>
        /// InitPatterns runs first so patterns is ready before any build; start and stop then
        /// default to A and B.
        /// </summary>
        public CodabarBarcode()
            : base()
        {
            InitPatterns();
            startChar = Neodynamic.Silverlight.CodabarStartStopChar.A;
            stopChar = Neodynamic.Silverlight.CodabarStartStopChar.B;
        }

        /// <summary>
        /// Kind tag passed with the start, data and check patterns; the stop pattern is added with
        /// a different tag.
        /// </summary>
        private static string patternKind = StringTable.abv(1554885553);
        /// <summary>
        /// Expression the start + code + stop string must match before any pattern is added.
        /// </summary>
        private static string validChars = StringTable.abv(1554885584);
        /// <summary>
        /// Getters and setters are overloaded method pairs, not properties; set them before
        /// BuildBarcode, since the patterns, the check character and the display text all read the
        /// current values.
        /// </summary>
        public Neodynamic.Silverlight.CodabarStartStopChar StartChar() { return startChar; }
        public void StartChar(Neodynamic.Silverlight.CodabarStartStopChar value) { startChar = value; }
        public Neodynamic.Silverlight.CodabarStartStopChar StopChar() { return stopChar; }
        public void StopChar(Neodynamic.Silverlight.CodabarStartStopChar value) { stopChar = value; }

        /// <summary>
        /// Validation runs before base.BuildBarcode, so a null or non-matching code throws
        /// ArgumentException before base state is touched. Patterns go out in the fixed order
        /// start, data, check, stop; every pattern except the stop one gets the same suffix string
        /// appended.
        /// </summary>
        internal override void BuildBarcode()
        {

            if (this.Code() == null)
            {
                throw new ArgumentException(StringTable.abv(1554885917));
            }

            // determine which characters are valid as CODABAR supports a-d and A-D as start and stop 
            string test = startChar.ToString() + this.Code() + stopChar.ToString();
            // The enum names are concatenated around the code, so start A, code 123 and stop B
            // test the string "A123B".
            if (!BarcodeBase.IsMatch(test, CodabarBarcode.validChars))
            {
                throw new ArgumentException(StringTable.abv(1554886000));
            }


            base.BuildBarcode();
            // Maps the enum to a dictionary key; xChar keeps the default A if startChar is none of
            // the four cases.
            char xChar = 'A';

            switch (this.startChar)
            {
                case Neodynamic.Silverlight.CodabarStartStopChar.A:
                    xChar = 'A';
                    break;
                case Neodynamic.Silverlight.CodabarStartStopChar.B:
                    xChar = 'B';
                    break;
                case Neodynamic.Silverlight.CodabarStartStopChar.C:
                    xChar = 'C';
                    break;
                case Neodynamic.Silverlight.CodabarStartStopChar.D:
                    xChar = 'D';
                    break;
            }
            string patt = patterns[xChar] + StringTable.abv(1554885617);
            this.AddPattern(patt, CodabarBarcode.patternKind);
          
            //content
            int i;
            // Each data character indexes patterns directly, in code order; a character that is
            // not a key throws KeyNotFoundException here.
            for ( i =0 ; i < this.Code().Length; i++)
            {
                string s = patterns[this.Code()[i]] + StringTable.abv(1554885617);
                this.AddPattern(s, CodabarBarcode.patternKind);
            }

            if (this.AddChecksum())
            {
                try
                {
                    // The check character goes before the stop character and is also kept with
                    // SetChecksum on its own.
                    char c = this.ComputeCheckDigit();
                    string s1 = patterns[c] + StringTable.abv(1554885617);
                    this.AddPattern(s1, CodabarBarcode.patternKind);
                    this.SetChecksum((object)c);
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }


            // Same mapping for the stop character; xChar keeps the start value if stopChar is none
            // of the four cases.
            switch (this.stopChar)
            {
                case Neodynamic.Silverlight.CodabarStartStopChar.A:
                    xChar = 'A';
                    break;
                case Neodynamic.Silverlight.CodabarStartStopChar.B:
                    xChar = 'B';
                    break;
                case Neodynamic.Silverlight.CodabarStartStopChar.C:
                    xChar = 'C';
                    break;
                case Neodynamic.Silverlight.CodabarStartStopChar.D:
                    xChar = 'D';
                    break;
            }
            //stop
            this.AddPattern(patterns[xChar], StringTable.abv(1554885625));
 
            //init interpretation line
            if (this.DisplayCode())
            {
                // Text is the code, then the check character if both AddChecksum and
                // DisplayChecksum are set, then the start/stop wrapping if UseStartStop is set.
                // For example, code 123 with check c, start A and stop B shows A123cB.
                string s2 = this.Code();
                if (this.AddChecksum() && this.DisplayChecksum())
                {
                    s2 += this.GetChecksum().ToString();
                }

                if (this.UseStartStop())
                {
                    s2 = this.StartChar().ToString() + s2 + this.StopChar().ToString();
                }

                this.SetDisplayText(s2);
            }
        }

        /// <summary>
        /// Computes the modulo 16 check character over the start char, the stop char and the data.
        /// </summary>
        public char ComputeCheckDigit()
        {
            char cs;
            // A null or empty code throws instead of returning a default character.
            if (!string.IsNullOrEmpty(this.Code()) && this.Code().Length > 0)
            {
                int val = 0;
                char start = 'A';
                switch (this.startChar)
                {
                    case Neodynamic.Silverlight.CodabarStartStopChar.A:
                        start = 'A';
                        break;
                    case Neodynamic.Silverlight.CodabarStartStopChar.B:
                        start = 'B';
                        break;
                    case Neodynamic.Silverlight.CodabarStartStopChar.C:
                        start = 'C';
                        break;
                    case Neodynamic.Silverlight.CodabarStartStopChar.D:
                        start = 'D';
                        break;
                }

                // Each character's value is its index in one shared lookup string, and the start,
                // stop and every data character are summed. IndexOf gives -1 for a character that
                // is not in that string.
                val += StringTable.abv(1554885391).IndexOf(start);

                char stop = 'A';
                switch (this.stopChar)
                {
                    case Neodynamic.Silverlight.CodabarStartStopChar.A:
                        stop = 'A';
                        break;
                    case Neodynamic.Silverlight.CodabarStartStopChar.B:
                        stop = 'B';
                        break;
                    case Neodynamic.Silverlight.CodabarStartStopChar.C:
                        stop = 'C';
                        break;
                    case Neodynamic.Silverlight.CodabarStartStopChar.D:
                        stop = 'D';
                        break;
                }
                val += StringTable.abv(1554885391).IndexOf(stop);
                for (int j = 0; j < this.Code().Length; j++)
                {
                    val += StringTable.abv(1554885391).IndexOf(this.Code()[j]);
                }

                // Amount needed to round the sum up to a multiple of 16. For example, val 37 gives
                // remainder 5 and then 11, while val 32 stays 0, so the index is always 0 to 15.
                int remainder = val % 16;
                if (remainder != 0)
                {
                    remainder = 16 - remainder;
                }

                // An index past the end of the lookup string is turned into a generic Exception.
                try
                {
                    cs = StringTable.abv(1554885391)[remainder];
                }
                catch
                {
                    throw new Exception(StringTable.abv(1554885410));
                }
            }
            else
            {
                throw new Exception(StringTable.abv(1554885473));
            }

            return cs;
        }

        /// <summary>
        /// Called once from the constructor; Dictionary.Add would throw on a second call with the
        /// same keys.
        /// </summary>
        private void InitPatterns()
        {
            patterns = new Dictionary<char, string>();
            patterns.Add('0', StringTable.abv(1554884810));
            patterns.Add('1', StringTable.abv(1554884824));
            patterns.Add('2', StringTable.abv(1554884846));
            patterns.Add('3', StringTable.abv(1554884860));
            patterns.Add('4', StringTable.abv(1554884610));
            patterns.Add('5', StringTable.abv(1554884624));
            patterns.Add('6', StringTable.abv(1554884646));
            patterns.Add('7', StringTable.abv(1554884660));
            patterns.Add('8', StringTable.abv(1554884666));
            patterns.Add('9', StringTable.abv(1554884680));
            patterns.Add('-', StringTable.abv(1554884702));
            patterns.Add('$', StringTable.abv(1554884716));
            patterns.Add(':', StringTable.abv(1554884722));
            patterns.Add('/', StringTable.abv(1554884992));
            patterns.Add('.', StringTable.abv(1554885014));
            patterns.Add('+', StringTable.abv(1554885028));
            patterns.Add('A', StringTable.abv(1554885034));
            patterns.Add('B', StringTable.abv(1554885048));
            patterns.Add('C', StringTable.abv(1554885070));
            patterns.Add('D', StringTable.abv(1554885084));
        }
    }
}
