/*
 * Pads the data so an even number of digits goes to encoding, adding the check digit when the
 * checksum is on. It then emits a start pattern and one group per pair of digits, where the first
 * digit gives five bar elements and the second gives five space elements, interleaved. A stop
 * pattern follows, and finally the encoded text is set.
 */
using System;
using System.Globalization;
using System.Text;

internal class InterleavedTwoOfFiveBarcode : CheckDigitBarcode
{
	protected override void Encode()
	{
		string data;
		// Data of even length with a checksum, or odd length without one, gets the prefix before
		// encoding.
		if (GetData().Length % 2 == 0)
		{
			if (GetIncludeChecksum())
			{
				SetData(EmbeddedResourceStrings.GetString(821036732) + GetData());
			}
		}
		else {
			if (!GetIncludeChecksum())
			{
				SetData(EmbeddedResourceStrings.GetString(821036732) + GetData());
			}
		}
		if (GetIncludeChecksum())
		{
			try
			{
				int checkDigit = CalculateCheckDigit();
				// The check digit becomes a char through its invariant string; char.Parse throws
				// if that string is longer than one character.
				char checkChar = char.Parse(checkDigit.ToString(System.Globalization.CultureInfo.InvariantCulture));
				data = GetData() + checkChar.ToString();
				SetTagValue(checkChar);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		else {
			data = GetData();
		}
		AddPattern(EmbeddedResourceStrings.GetString(821048596), EmbeddedResourceStrings.GetString(821048603));
		// Reads data[i + 1], so the loop needs data to have an even length.
		for (int i = 0; i < data.Length; i += 2)
		{
			int j;
			string barPattern = (string) PatternTable[data[i]];
			string spacePattern = (string) PatternTable[data[i + 1]];
			for (j = 0; j < 5; j ++)
			{
				// Element j of the bar digit is followed by element j of the space digit, so the
				// two digits alternate across the group.
				char element = barPattern[j];
				AddPattern(element.ToString(System.Globalization.CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
				element = spacePattern[j];
				AddPattern(element.ToString(System.Globalization.CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821048622));
			}
		}
		AddPattern(EmbeddedResourceStrings.GetString(821048630), EmbeddedResourceStrings.GetString(821048636));
		if (GetIsValidated())
		{
			if (GetIncludeChecksum() && GetIsChecksumRequired())
			{
				SetEncodedText(GetData() + GetTagValue().ToString());
				return;
			}
			SetEncodedText(GetData());
		}
	}
}
