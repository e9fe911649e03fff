using System;
using System.Globalization;

/// <summary>
/// Writes the barcode as a start bar, one module pattern per data character, an optional check
/// character, then a stop bar, and finally sets the label.
/// </summary>
internal sealed class TableDumper : BarcodeWriterBase
{

	#region "Encoding overrides"

	protected override void EncodeDigits()
	{
		//Start Bar
		AddPattern(ResourceStrings.GetString(2108223410), ResourceStrings.GetString(2108223421));
		string binS;
		for (int I = 0; I < GetValueText().Length; I++)
		{
			// Each character's pattern comes from charPatterns; the loop below emits one entry per
			// pattern digit, each followed by a separator entry.
			binS = (string)charPatterns[GetValueText()[I]];
			for (int x = 0; x < (binS).Length; x++)
			{
				AddPattern(binS[x].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(2108214154));
				AddPattern(ResourceStrings.GetString(2108214221), ResourceStrings.GetString(2108223368));
			}
		}

		if (GetIsDrawn())
		{
			try
			{
				// The check value is turned into a character so it can be looked up in charPatterns
				// like the data characters.
				char check = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
				string checkBin = (string)charPatterns[check];
				for (int y = 0; y < checkBin.Length; y++)
				{
					AddPattern(checkBin[y].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(2108214154));
					AddPattern(ResourceStrings.GetString(2108214221), ResourceStrings.GetString(2108223368));
				}
				SetTag(check);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		//Stop Bar
		AddPattern(ResourceStrings.GetString(2108223376), ResourceStrings.GetString(2108223386));

		if (GetShowChecksum())
		{
			// The check character appears in the label only when it was actually encoded.
			if (GetIsDrawn() && GetAutoSize())
			{
				SetCustomText(GetValueText() + GetTag().ToString());
			}
			else
			{
				SetCustomText(GetValueText());
			}
		}
	}

	#endregion

}
