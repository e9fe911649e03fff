/*
 * Computes mod-43 check characters from an alphabet loaded once from resources, either over a
 * whole string or to replace a parenthesised segment, and rewrites text for display.
 */
using System.Text;

internal sealed class Code39Utilities
{
	private static string Alphabet;

	internal static char ComputeCheckChar(string text)
	{
		int result = 0;
		int value;
		for (int i = 0; i < text.Length; i++)
		{
			value = Code39Utilities.IndexOfChar(text[i]);
			if (value > -1)
			{
				result += value;
			}
		}
		// Sums the alphabet positions of the characters, skipping any not in the alphabet, then
		// takes the remainder by 43; so the alphabet needs at least 43 entries. Example: positions
		// 10, 20 and 30 sum to 60, and 60 % 43 gives Alphabet[17].
		int index = result % 43;
		return Code39Utilities.Alphabet[index];
	}

	private static int IndexOfChar(char c)
	{
		return Code39Utilities.Alphabet.IndexOf(c);
	}

	internal static string ToDisplayText(string text)
	{
		string oldValue = ResourceStrings2.GetString(1460786749);
		string value = 'Ø'.ToString();
		return text.Replace(ResourceStrings2.GetString(1460771115), oldValue).Replace(ResourceStrings2.GetString(1460767125), value);
	}

	internal static string InsertCheckChar(string text, string prefix)
	{
		if (text.IndexOf('(') != -1)
		{
			int closeIndex = text.IndexOf(')');
			// Uses the first '(' and the first ')'. The ')' must come after at least one enclosed
			// character, so "A(B)C" becomes A, then the check character of prefix+"B", then C.
			// "A()" is returned unchanged.
			if (closeIndex != -1 && closeIndex > text.IndexOf('(') + 1)
			{
				try
				{
					StringBuilder stringBuilder = new StringBuilder();
					if (text.IndexOf('(') > 0)
					{
						stringBuilder.Append(text, 0, text.IndexOf('('));
					}
					string enclosed = text.Substring(text.IndexOf('(') + 1, closeIndex - text.IndexOf('(') - 1);
					char checkChar = Code39Utilities.ComputeCheckChar(prefix + enclosed);
					stringBuilder.Append(checkChar);
					if (closeIndex < text.Length - 1)
					{
						stringBuilder.Append(text, closeIndex + 1, text.Length - closeIndex - 1);
					}
					return stringBuilder.ToString();
				}
				catch
				{
					return text;
				}
			}
			return text;
		}
		return text;
	}

	static Code39Utilities()
	{
		Code39Utilities.Alphabet = ResourceStrings2.GetString(1460768258);
	}
}
