using System;

/// <summary>
/// ITF-14: Interleaved 2 of 5 over the 13 given digits and their check digit, shown in groups.
/// Ported from the twin in part 014 (PatternRenderer).
/// </summary>
internal sealed class PatternRenderer : PatternWriter
{
	public PatternRenderer() { }

	public override string Code()
	{
		return base.Code();
	}

	public override void Code(string value)
	{
		// The value must match a fixed pattern; anything else throws and leaves the previous
		// data unchanged.
		if (System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStrings.GetString(1721526537)))
		{
			base.Code(value);
		}
		else
		{
			throw new System.Exception(ResourceStrings.GetString(1721530560));
		}
	}

	protected override void WriteDigits()
	{
		// The check digit is appended, so the code must hold an odd count for the pair loop to
		// stay in range.
		string digits = Code() + ComputeCheckDigit().ToString()[0];

		//start Guard bar
		this.AddPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));

		for (int i = 0; i < digits.Length; i += 2)
		{
			// Digits are handled two at a time: the first of each pair is drawn as bars and the
			// second as spaces, element by element over five elements.
			string firstPattern = barPatternByDigit[digits[i]];
			string secondPattern = barPatternByDigit[digits[i + 1]];

			for (int j = 0; j < 5; j++)
			{
				this.AddPattern(firstPattern[j].ToString(), ResourceStrings.GetString(1721519637));
				this.AddPattern(secondPattern[j].ToString(), ResourceStrings.GetString(1721526631));
			}
		}

		//right guard bar
		this.AddPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

		if (DisplayCode())
		{
			string separator = ResourceStrings.GetString(1721519969);
			// Text groups are 1, 2, 5 and 5 digits, then the rest, so digits needs at least 13
			// characters.
			this.SetDisplayText(digits[0] + separator + digits.Substring(1, 2) + separator + digits.Substring(3, 5) + separator + digits.Substring(8, 5) + separator + digits.Substring(13));
		}
	}
}
