/*
 * Accepts text only when it matches a cached regular expression and encodes it with the same pair
 * interleaving as its base. It strips a cached separator first, appends a weighted checksum in
 * inverted mode, and builds a grouped caption.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

internal sealed class SpacedDigitBarcode : EanUpcBarcodeBase
{
	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		if (Regex.IsMatch(value, StringTable.GetCachedString(-809527527)))
		{
			base.SetText(value);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void EncodeDigits()
	{
		string text = GetText().Replace(StringTable.GetCachedString(-809520149), string.Empty);

		if (GetInverted())
		{
			int checksum = BarcodeSymbology.ComputeWeighted94Checksum(text);
			text = text + checksum.ToString();
		}

		AddPattern(StringTable.GetCachedString(-809529710), StringTable.GetCachedString(-809529697));

		for (int i = 0; i < text.Length; i += 2)
		{
			string firstPattern = (string)charPatterns[text[i]];
			string secondPattern = (string)charPatterns[text[i + 1]];
			for (int j = 0; j < 5; j++)
			{
				AddPattern(firstPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
				AddPattern(secondPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809530012));
			}
		}

		AddPattern(StringTable.GetCachedString(-809530004), StringTable.GetCachedString(-809529990));

		if (GetRightAligned())
		{
			// Groups are 2, 3, 3, 3 and the rest, joined by the two separators in turn; e.g.
			// 12345678901234 gives 12, 345, 678, 901, 234. Fewer than 11 characters make Substring
			// throw.
			SetCaption(text.Substring(0, 2) + StringTable.GetCachedString(-809520149) + text.Substring(2, 3) + StringTable.GetCachedString(-809522966) + text.Substring(5, 3) + StringTable.GetCachedString(-809520149) + text.Substring(8, 3) + StringTable.GetCachedString(-809522966) + text.Substring(11));
		}
	}
}
