using System.Globalization;

/// <summary>
/// Matrix 2 of 5 (ported from part 001's twin, CharMapBarcode): the digit patterns of the 2 of 5
/// family, each drawn as three bars and two spaces and followed by a narrow space, between start
/// and stop characters of a four-module bar and four narrow elements; an optional modulo 10 check
/// digit.
/// </summary>
internal sealed class Code93ExtendedBarcode : Neodynamic.WPF.TableBarcode
{
	protected override void EncodeDigits()
	{
		AddStartStop();
		for (int position = 0; position < GetText().Length; position++)
			AddCharacter(GetText()[position]);

		if (GetInverted())
		{
			char checkChar = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
			AddCharacter(checkChar);
			SetTag(checkChar);
		}

		AddStartStop();
		if (GetRightAligned())
		{
			if (GetInverted() && GetShowGuards())
				SetCaption(GetText() + GetTag().ToString());
			else
				SetCaption(GetText());
		}
	}

	private void AddCharacter(char c)
	{
		string pattern = (string)charPatterns[c];
		for (int element = 0; element < pattern.Length; element++)
			AddPattern(pattern[element].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(element % 2 == 0 ? -809524727 : -809530012));
		AddPattern(StringTable.GetCachedString(-809524530), StringTable.GetCachedString(-809530012));
	}

	private void AddStartStop()
	{
		AddBar(true, GetModuleWidth() * 4);
		AddBar(false, GetModuleWidth());
		AddBar(true, GetModuleWidth());
		AddBar(false, GetModuleWidth());
		AddBar(true, GetModuleWidth());
		AddBar(false, GetModuleWidth());
	}
}
