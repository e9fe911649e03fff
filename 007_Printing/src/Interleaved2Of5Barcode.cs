/*
 * Accepts only data that matches a regular expression, then builds interleaved bars. BuildBars
 * appends a check digit from BarcodeSymbology2.CalculateLuhnCheckDigit and then emits a start
 * pattern. Each pair of digits follows as five bar and five space elements, alternating, and a
 * stop pattern ends the symbol. The caption shows the data only when GetUseChecksum is true.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class Interleaved2Of5Barcode : Interleaved2Of5Barcode2
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetBarcodeData(string value)
	{
		if (Regex.IsMatch(value, ResourceStrings2.GetString(1460789456)))
		{
			base.SetBarcodeData(value);
			return;
		}
		throw new Neodynamic.SDK.Printing.BarcodeException(11000);
	}

	protected override void BuildBars()
	{
		try
		{
			int checkDigit = BarcodeSymbology2.CalculateLuhnCheckDigit(GetBarcodeData());
			// The digit goes through SetBarcodeData, so the longer string must still match the
			// expression; the pair loop reads index i + 1, so the final length must be even.
			SetBarcodeData(base.GetBarcodeData() + checkDigit.ToString());
		}
		catch (Exception ex)
		{
			throw ex;
		}
		AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));
		for (int i = 0; i < GetBarcodeData().Length; i += 2)
		{
			// Each patternTable entry is a string of at least five characters; character j of the
			// first digit's pattern becomes a bar element and character j of the second digit's
			// pattern a space element.
			string barPattern = (string)patternTable[GetBarcodeData()[i]];
			string spacePattern = (string)patternTable[GetBarcodeData()[i + 1]];
			for (int j = 0; j < 5; j++)
			{
				char ch = barPattern[j];
				AddPattern(ch.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
				ch = spacePattern[j];
				AddPattern(ch.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
			}
		}
		AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));
		if (GetUseChecksum())
		{
			SetCaption(GetBarcodeData());
		}
	}
}
