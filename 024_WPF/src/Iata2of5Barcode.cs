using System.Globalization;

/// <summary>
/// IATA 2 of 5 (ported from part 007's twin, Iata2of5Barcode): the digits as in Industrial 2 of 5
/// (TableBarcode), bars only with narrow spaces, between the start (two narrow bars) and the stop
/// (a wide and a narrow bar), whose patterns part 007 holds in its hidden string table, written
/// here as bars; an optional modulo 10 check digit.
/// </summary>
internal sealed class Iata2of5Barcode : Neodynamic.WPF.TableBarcode
{
	protected override void EncodeDigits()
	{
		AddBar(true, GetModuleWidth());
		AddBar(false, GetModuleWidth());
		AddBar(true, GetModuleWidth());
		AddBar(false, GetModuleWidth());

		for (int position = 0; position < GetText().Length; position++)
			AddCharacter(GetText()[position]);

		if (GetInverted())
		{
			char checkChar = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
			AddCharacter(checkChar);
			SetTag(checkChar);
		}

		AddBar(true, GetModuleWidth() * GetWideRatio());
		AddBar(false, GetModuleWidth());
		AddBar(true, GetModuleWidth());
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
		{
			AddPattern(pattern[element].ToString(CultureInfo.InvariantCulture), StringTable.GetCachedString(-809524727));
			AddPattern(StringTable.GetCachedString(-809524530), StringTable.GetCachedString(-809530012));
		}
	}
}
