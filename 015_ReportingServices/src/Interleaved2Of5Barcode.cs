using System;
using System.Globalization;
using Neodynamic.ReportingServices;

/// <summary>
/// Interleaved 2 of 5: digits encoded in pairs, the first of each pair in the bars and the second
/// in the spaces, so the data with its optional check digit must have an even length. Ported from
/// part 007's Interleaved2Of5Barcode2; the start and stop patterns are those of the symbology.
/// </summary>
internal class Interleaved2Of5Barcode : PostnetEncoder
{
	protected override void RenderBars()
	{
		string data;
		char check = '\0';

		// A leading '0' pads to even length; with a check digit the data itself must be odd.
		if (GetText().Length % 2 == 0)
		{
			if (GetIsReversed())
				SetText("0" + GetText());
		}
		else if (!GetIsReversed())
		{
			SetText("0" + GetText());
		}

		if (GetIsReversed())
		{
			check = Convert.ToChar(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
			data = GetText() + check.ToString();
			SetTag(check);
		}
		else
		{
			data = GetText();
		}

		AddPattern("nnnn", "bwbw");
		for (int i = 0; i < data.Length - 1; i += 2)
		{
			string barPattern = (string)BarPatterns[data[i]];
			string spacePattern = (string)BarPatterns[data[i + 1]];
			for (int k = 0; k < 5; k++)
			{
				AddPattern(barPattern[k].ToString(CultureInfo.InvariantCulture), "b");
				AddPattern(spacePattern[k].ToString(CultureInfo.InvariantCulture), "w");
			}
		}
		AddPattern("wnn", "bwb");

		if (GetShowCheck())
		{
			if (GetIsReversed() && GetShowFull())
				SetResult(GetText() + GetTag().ToString());
			else
				SetResult(GetText());
		}
	}
}
