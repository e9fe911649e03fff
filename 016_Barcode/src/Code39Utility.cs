/*
 * Static helpers for a mod-43 check character over a fixed character string, and caption
 * substitution used by Gs1Code39Barcode.
 */
using System;
using System.Text;
namespace Neodynamic.SDK.Barcode;

sealed class Code39Utility
{
	private static string charset = ResourceStrings.bqj(-1709361189);

	/// <summary>
	/// Characters absent from the string are skipped; empty input sums to 0 and returns the first
	/// character.
	/// </summary>
	internal static char ComputeCheckCharacter(string value)
	{
		int sum = 0;
		int index = 0;
		int remainder;

		for (int i = 0; i < value.Length; i++)
		{
			index = IndexOfChar(value[i]);

			if (index > -1)
			{
				sum += index;
			}
		}

		remainder = sum % 43;

		return charset[remainder];
	}

	private static int IndexOfChar(char value)
	{
		return charset.IndexOf(value);
	}

	internal static string ToHumanReadable(string value)
	{
		string firstReplacement = ResourceStrings.bqj(-1709375088);
		string secondReplacement = 'Ø'.ToString();

		return value.Replace(ResourceStrings.bqj(-1709360391), firstReplacement).Replace(ResourceStrings.bqj(-1709364662), secondReplacement);
	}

	/// <summary>
	/// Replaces the first '(' … ')' group, which must hold at least one character, with the check
	/// character of prefix plus the group's contents: 'AB(CD)E' becomes 'AB', that check, then 'E'.
	/// Any other shape, or an exception, returns value unchanged.
	/// </summary>
	internal static string AppendCheckCharacter(string value, string prefix)
	{
		int open = value.IndexOf('(');
		int close = value.IndexOf(')');

		if (open != -1 && close != -1 && close > open + 1)
		{
			try
			{
				StringBuilder sb = new StringBuilder();

				if (open > 0)
				{
					sb.Append(value, 0, open);
				}

				string inner = value.Substring(open + 1, close - open - 1);
				char checkChar = ComputeCheckCharacter(string.Concat(prefix, inner));

				sb.Append(checkChar);

				if (close < value.Length - 1)
				{
					sb.Append(value, close + 1, value.Length - close - 1);
				}

				return sb.ToString();
			}
			catch
			{
				return value;
			}
		}

		return value;
	}
}
