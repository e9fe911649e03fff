/*
 * Renders a postal code whose digits are drawn in interleaved pairs. Content accepts only values
 * that match a stored pattern and throws otherwise. EncodeDigitPairs appends the first character
 * of the current caption to the content, writes a start guard, then writes each digit pair by
 * alternating the five elements of the two digits' patterns. It ends with an end guard and an
 * optional grouped caption.
 */
using System;
using System.Text;

internal sealed class PatternRenderer : PostalBarcode
{
	public PatternRenderer(){ }

	public override string Content()
	{
		return base.Content();
	}

	public override void Content(string value)
	{
		if (System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStrings.GetString(1721526537)))
		{
			base.Content(value);
		}
		else
		{
			throw new System.Exception(ResourceStrings.GetString(1721530560));
		}
	}

	protected override void EncodeDigitPairs()
	{
		String digits;
		try
		{
			// Caption() must return text with at least one character, otherwise indexing throws
			// and the exception is rethrown.
			char first = this.Caption().ToString()[0];
			digits = base.Content() + first;
		}
		catch (System.Exception ex)
		{
			throw ex;
		}

		//start Guard bar
		this.AppendPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));

		// Digits are taken two at a time, so the combined string must have an even length or
		// digits[i + 1] goes out of range.
		for (int i = 0; i < digits.Length; i += 2)
		{
			String firstPattern = digitPatterns[digits[i]];
			String secondPattern = digitPatterns[digits[i + 1]];

			// Each digit pattern is read as five elements. Elements of the first and second digit
			// alternate, each with its own style string.
			for (int j = 0; j < 5; j++)
			{
				this.AppendPattern((firstPattern[j]).ToString(), ResourceStrings.GetString(1721519637));
				this.AppendPattern((secondPattern[j]).ToString(), ResourceStrings.GetString(1721526631));
			}
		}

		//right guard bar
		this.AppendPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

		if (ShowGuard())
		{
			String separator = ResourceStrings.GetString(1721519969);
			// Groups the digits as 1, 2, 5, 5 and the rest, which needs at least 13 characters.
			// Example with separator '|': "12345678901234" becomes "1|23|45678|90123|4".
			this.Caption(digits[0] + separator + digits.Substring(1, 2) + separator + digits.Substring(3, 5) + separator + digits.Substring(8, 5) + separator + digits.Substring(13));
		}
	}
}
