/*
 * Accepts only all-digit values of certain lengths. When the symbol is prepared, it rebuilds an
 * encoded string that starts with '+' and ends with a computed check character, then replaces the
 * base value text with it before the base prepares the symbol. SetValueText stores the checked
 * text in dataText, which PrepareSymbol reads, so a value must be set first. Text containing '$'
 * is split on '#' into three parts, handled by whether the first two equal "BC"; any other text is
 * copied as is.
 */
using System;
using System.Text;

namespace Neodynamic.WebControls.BarcodeProfessional
{    
    internal sealed class Gs1128Barcode : DelimitedBarcodeBase
    {
        /// <summary>
        /// Read only when checksum display is on, to pick formatted or raw display text; the check
        /// character is appended to the encoded string either way.
        /// </summary>
        private bool appendCheckCharacter = true;
        private string dataText = string.Empty;

        public Gs1128Barcode() : base()
        {
        }

        public bool GetAppendCheckCharacter()
        {
            return appendCheckCharacter;
        }

        public void SetAppendCheckCharacter(bool e)
        {
            appendCheckCharacter = e;
        }

        public override string GetValueText()
        {
            return base.GetValueText();
        }

        public override void SetValueText(string value)
        {
            // dataText is assigned before the check, so it keeps the stripped text even when the
            // check below throws.
            dataText = TextHelper.StripPrefix(value, "\u00dd");
            // Together the patterns allow 5, 6, 7, 8, 12, 13 or 14 digits; "1234567" passes the
            // first, while "123456789" fails all three and throws.
            if (BarcodeSymbology.IsMatchPattern(dataText, "(^\\d{12}$|^\\d{7}$|^\\d{5}$)") || BarcodeSymbology.IsMatchPattern(dataText, "(^\\d{14}$|^\\d{8}$|^\\d{6}$)") || BarcodeSymbology.IsMatchPattern(dataText, "(^\\d{13}$|^\\d{8}$|^\\d{5}\\d{2}$)"))
            {
                base.SetValueText(dataText);
                return;
            }

            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        }

        protected override void PrepareSymbol()
        {
            SetIsDrawn(false);

            SetExtendedMode(false);

            StringBuilder sb = new StringBuilder();
            sb.Append('+');

            bool isFncIncluded = dataText.Contains("$");
            if (isFncIncluded)
            {
                string fncContent;
                string firstPart;
                string secondPart;
                string thirdPart;

                // With the marker at index 2, characters 0 to 2 are copied unchanged and parsing
                // starts at index 3; a missing or trailing marker parses the whole text.
                int fncIndex = dataText.IndexOf("\u00f1");
                if (fncIndex == -1 || fncIndex == dataText.Length - 1)
                    fncContent = dataText;
                else
                {
                    fncContent = dataText.Substring(fncIndex + 1);
                    sb.Append(dataText, 0, fncIndex + 1);
                }


                // fncContent needs at least two '#' characters, or indexing part 1 or 2 throws.
                firstPart = fncContent.Split('#')[0];
                secondPart = fncContent.Split('#')[1];
                thirdPart = fncContent.Split('#')[2];
                if (firstPart != "BC")
                {
                    sb.Append("\u00c0Y");
                    // A two-character first part is written after 8, any other length after 9:
                    // "AB" gives "8AB", "ABC" gives "9ABC".
                    sb.Append((firstPart.Length == 2) ? 8 : 9);
                    sb.Append(firstPart);
                }

                if (secondPart != "BC")
                {
                    if (firstPart == "BC" && !fncContent.Split('#')[2].StartsWith("#"))
                        sb.Append("\u00c0Y");

                    sb.Append(secondPart);
                }


                string oplDigit = thirdPart;
                string variablesTextPart = string.Empty;
                // A '/' after index 0 splits the third part: "12/xy" encodes "12" here and appends
                // "/xy" last.
                if (oplDigit.IndexOf('/') > 0)
                {
                    variablesTextPart = oplDigit.Substring(oplDigit.IndexOf('/'));
                    oplDigit = oplDigit.Substring(0, oplDigit.IndexOf('/'));
                }

                if (oplDigit.StartsWith("#"))
                {
                    if (oplDigit.Length == 2)
                        sb.Append(oplDigit[1]);
                }
                else
                {
                    if (firstPart == "BC" && secondPart == "BC")
                    {
                        sb.Append('$');
                        if (oplDigit.StartsWith("$"))
                            sb.Append('+');
                    }
                    else if (oplDigit.StartsWith("$"))
                        sb.Insert(sb.ToString().LastIndexOf("\u00c0") + 1, "\u00dd");

                    // A '$'-led third part drops its first two characters, so "$A123" appends
                    // "123".
                    if (oplDigit.StartsWith("$"))
                        TextAppender.AppendSubstring(sb, oplDigit, 2);
                    else
                        sb.Append(oplDigit);
                }

                sb.Append(variablesTextPart);

            }
            else
            {
                sb.Append(dataText);
            }

            // The check covers the whole built string, leading '+' included, and overwrites the
            // base text that SetValueText stored.
            sb.Append(TextHelper.ComputeCheckCharacter(sb.ToString()));
            base.SetValueText(sb.ToString());

            base.PrepareSymbol();

            if (GetShowChecksum())
            {
                if (appendCheckCharacter)
                    SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
                else
                    SetCustomText(base.GetValueText());

            }

        }

    }
}
