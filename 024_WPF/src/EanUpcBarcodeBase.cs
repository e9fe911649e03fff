/*
 * Encodes the stored text as character pairs whose five-element patterns are interleaved between a
 * start and a stop pattern. Before that it may prefix the text with a cached string and, in
 * inverted mode, append a computed check digit that is also kept as the tag for the caption.
 */
using System.Globalization;

internal class EanUpcBarcodeBase : TableBarcode
{
	protected override void EncodeDigits()
	{
		string text;

		// With an even length the prefix is added only when a check digit will follow; with an odd
		// length, only when none will.
		if (GetText().Length % 2 == 0)
		{
			if (GetInverted())
			{
				SetText(string.Concat(StringTable.GetCachedString(-809520134), GetText()));
			}
		}
		else if (!GetInverted())
		{
			SetText(string.Concat(StringTable.GetCachedString(-809520134), GetText()));
		}

		if (GetInverted())
		{
			int checkDigit = ComputeCheckDigit();
			// char.Parse needs a one-character string, so the check digit must be 0 to 9.
			char checkChar = char.Parse(checkDigit.ToString(CultureInfo.InvariantCulture));
			text = string.Concat(GetText(), checkChar.ToString());
			SetTag(checkChar);
		}
		else
		{
			text = GetText();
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
			if (GetInverted() && GetShowGuards())
			{
				SetCaption(string.Concat(GetText(), GetTag().ToString()));
				return;
			}
			SetCaption(GetText());
		}
	}
}
