/*
 * Draws numeric content as a run of per-character patterns: a start '*', a '-', each content
 * digit, a computed mod-11 check digit and a closing '*'. A one-module AddBar(false, …) element
 * follows every character except the closing one. ResetShapes requires non-empty content matching
 * a resource pattern before it clears the shapes and builds. The check digit is stored with SetTag
 * and added to the label when checksums are shown.
 */
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class PznBarcode : BarcodeBase
    {
        /// <summary>
        /// Maps '0' to '9', '-' and '*' to their pattern strings. Any other key returns null from
        /// the Hashtable.
        /// </summary>
        private System.Collections.Hashtable patterns;

        public PznBarcode()
        {
            InitializePatterns();
        }

        /// <summary>
        /// Format string passed with every pattern to AddPattern.
        /// </summary>
        private static string patternFormat = ResourceStrings.GetString(-1988566614);
        private static string validPattern = ResourceStrings.GetString(-1988576114);

        internal override void ResetShapes()
        {
            if (GetContent() == null || GetContent().Length == 0)
            {
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
            }

            if (!BarcodeBase.IsMatchPattern(GetContent(), validPattern))
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            base.ResetShapes();
            BuildBarPattern();
        }

        public char ComputeCheckDigit(string value)
        {
            if (value != null && value.Length > 0)
            {
                int sum = 0;
                // Weights rise from 2 for six-digit input and from 1 otherwise. For example,
                // '123456' sums to 1*2+2*3+3*4+4*5+5*6+6*7 = 112, and 112 mod 11 = 2, giving '2'.
                int weightOffset = value.Length == 6 ? 2 : 1;
                int remainder;
                for (int i = 0; i < value.Length; i++)
                {
                    sum += (int.Parse(value[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture)) * (i + weightOffset);
                }

                remainder = sum % 11;
                // A remainder of 10 has no single-digit form and throws. A non-digit character
                // also throws, from int.Parse.
                if (remainder == 10)
                {
                    throw new System.Exception();
                }

                return remainder.ToString()[0];
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
            }
        }

        protected void BuildBarPattern()
        {
            AddCharacter('*');
            AddCharacter('-');
            for (int i = 0; i < GetContent().Length; i++)
            {
                AddCharacter(GetContent()[i]);
            }

            // Any failure while computing the check digit is reported as CHECKSUM_GEN_FAILED.
            try
            {
                char checkDigit = ComputeCheckDigit(GetContent());
                AddCharacter(checkDigit);
                SetTag(checkDigit);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }

            // The closing '*' goes directly to AddPattern, so no trailing AddBar element follows
            // it.
            AddPattern((string)patterns['*'], patternFormat);
            if (GetShowGuards())
            {
                if (GetShowChecksum())
                {
                    SetLabel(ResourceStrings.GetString(-1988576096) + GetContent() + GetTag());
                }
                else
                {
                    SetLabel(ResourceStrings.GetString(-1988576096) + GetContent());
                }
            }
        }

        private void AddCharacter(char character)
        {
            AddPattern((string)patterns[character], patternFormat);
            // Adds an AddBar(false, module width) element after each character pattern.
            AddBar(false, GetModuleWidth());
        }

        private void InitializePatterns()
        {
            patterns = new System.Collections.Hashtable();
            patterns.Add('0', ResourceStrings.GetString(-1988566753));
            patterns.Add('1', ResourceStrings.GetString(-1988566737));
            patterns.Add('2', ResourceStrings.GetString(-1988566721));
            patterns.Add('3', ResourceStrings.GetString(-1988566833));
            patterns.Add('4', ResourceStrings.GetString(-1988566817));
            patterns.Add('5', ResourceStrings.GetString(-1988566801));
            patterns.Add('6', ResourceStrings.GetString(-1988566785));
            patterns.Add('7', ResourceStrings.GetString(-1988566897));
            patterns.Add('8', ResourceStrings.GetString(-1988566881));
            patterns.Add('9', ResourceStrings.GetString(-1988566865));
            patterns.Add('-', ResourceStrings.GetString(-1988559137));
            patterns.Add('*', ResourceStrings.GetString(-1988559281));
        }
    }
}
