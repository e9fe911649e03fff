/// <summary>
/// Computes modulo-43 check characters over a character table loaded from the string resources and
/// splices them into values. ApplyCheckDigit takes the text between the first '(' and first ')',
/// prepends the prefix, and replaces the whole parenthesized group with the check character from
/// Mod43CheckChar. ReplaceSpecialChars swaps two resource-defined substrings.
/// </summary>
internal sealed class Code39Helper {
    private static string checkCharacters = EmbeddedResourceStrings.GetString(821041965);
    internal static char Mod43CheckChar(string value) {
        int sum = 0;
        int charValue = 0;
        int remainder;
        for (int index = 0; index < value.Length; index++) {
            charValue = GetCharValue(value[index]);
            // Characters missing from the table add nothing to the sum.
            if (charValue > -1) {
                sum += charValue;
            }
        }
        remainder = sum % 43;
        return checkCharacters[remainder];
    }
    private static int GetCharValue(char character) {
        return checkCharacters.IndexOf(character);
    }
    internal static string ReplaceSpecialChars(string value) {
        string replacement = EmbeddedResourceStrings.GetString(821046601);
        string symbol = 'Ø'.ToString();
        return value.Replace(EmbeddedResourceStrings.GetString(821040655), replacement).Replace(EmbeddedResourceStrings.GetString(821036732), symbol);
    }
    internal static string ApplyCheckDigit(string value, string prefix) {
        int openIndex = value.IndexOf('(');
        int closeIndex = value.IndexOf(')');
        string result;
        if (openIndex != -1) {
            // A ')' before the '(' or right next to it leaves the value unchanged, and so does any
            // exception while building the result.
            if (closeIndex != -1 && closeIndex > openIndex + 1) {
                try {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    if (openIndex > 0) {
                        builder.Append(value, 0, openIndex);
                    }
                    string content = value.Substring(openIndex + 1, closeIndex - openIndex - 1);
                    char checkChar = Mod43CheckChar(string.Concat(prefix, content));
                    builder.Append(checkChar);
                    if (closeIndex < value.Length - 1) {
                        builder.Append(value, closeIndex + 1, value.Length - closeIndex - 1);
                    }
                    result = builder.ToString();
                } catch {
                    result = value;
                }
                return result;
            }
        }
        return value;
    }
}
