/*
 * Computes a check character as the sum of each character's position in a resource-loaded
 * alphabet, modulo 43. The value is then spliced into a string in place of its parenthesized
 * group: EmbedCheckChar passes the prefix plus the group's content to ComputeCheckChar.
 * ReplacePlaceholders performs two separate substitutions and does not involve the check.
 */
using System;
using System.Globalization; //CultureInfo
using System.Text;


namespace Neodynamic.WinRT.Barcode
{
    internal sealed class CheckCharCalculator2
    {
        private static string checkAlphabet = ResourceStrings.GetString(1721517310);

        internal static char ComputeCheckChar(string value)
        {
            var sum = 0;
            var charIndex = 0;
            // Characters missing from the alphabet add nothing, so an empty value yields the
            // alphabet's first character.
            for (var i = 0; i < value.Length; i++) {
                charIndex = CheckCharCalculator2.IndexInAlphabet(value[i]);
                if (charIndex > -1) {
                    sum += charIndex;
                }
            }
            // For example, indices 10 and 40 sum to 50, which gives index 7; the alphabet needs at
            // least 43 characters to cover every remainder.
            var checkIndex = sum % 43;
            return checkAlphabet[checkIndex];
        }

        private static int IndexInAlphabet(char c)
        {
            return CheckCharCalculator2.checkAlphabet.IndexOf(c);
        }

        internal static string ReplacePlaceholders(string value)
        {
            var firstReplacement = ResourceStrings.GetString(1721531261);
            var secondReplacement = '\u00d8'.ToString();			
            return value.Replace(ResourceStrings.GetString(1721519969), firstReplacement).Replace(ResourceStrings.GetString(1721524079), secondReplacement);
        }

        internal static string EmbedCheckChar(string value, string prefix)
        {
            var openIndex = value.IndexOf('(');
            var closeIndex = value.IndexOf(')');
            // Uses the first '(' and first ')' and requires at least one character between them;
            // otherwise, or if anything throws, the value comes back unchanged.
            if (openIndex != -1 && closeIndex != -1 && closeIndex > openIndex + 1) {
                try {
                    var builder = new StringBuilder();
                    if (openIndex > 0) {
                        builder.Append(value.Substring(0, openIndex));
                    }
                    var inner = value.Substring(openIndex + 1, closeIndex - openIndex - 1);
                    var checkChar = CheckCharCalculator2.ComputeCheckChar(prefix + inner);
                    builder.Append(checkChar);
                    if (closeIndex < value.Length - 1) {
                        builder.Append(value.Substring(closeIndex + 1, value.Length - closeIndex - 1));
                    }
                    return builder.ToString();
                }
                catch {
                    return value;
                }
            }
            return value;
        }
    }
}
