using System;
using System.Globalization;

/// <summary>
/// Writes the barcode as a start bar, one module pattern per data character, an optional check
/// character, then a stop bar, and finally sets the label.
/// </summary>
internal sealed class TableDumper : BarcodeWriterBase
{

	#region "Encoding overrides"

	protected override void DumpTables()
	{
		//Start Bar
		AddBinaryString(ResourceStrings.GetString(2108223410), ResourceStrings.GetString(2108223421));
		string binS;
		for (int I = 0; I < Data.Length; I++)
		{
			// Each character's pattern comes from Code128_Bin; the loop below emits one entry per
			// pattern digit, each followed by a separator entry.
			binS = (string)Code128_Bin[Data[I]];
			for (int x = 0; x < (binS).Length; x++)
			{
				AddBinaryString(binS[x].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(2108214154));
				AddBinaryString(ResourceStrings.GetString(2108214221), ResourceStrings.GetString(2108223368));
			}
		}

		if (Checksum)
		{
			try
			{
				// The check value is turned into a character so it can be looked up in Code128_Bin
				// like the data characters.
				char check = char.Parse(CalcCheckDigit().ToString(CultureInfo.InvariantCulture));
				string checkBin = (string)Code128_Bin[check];
				for (int y = 0; y < checkBin.Length; y++)
				{
					AddBinaryString(checkBin[y].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(2108214154));
					AddBinaryString(ResourceStrings.GetString(2108214221), ResourceStrings.GetString(2108223368));
				}
				SetChecksum(check);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		//Stop Bar
		AddBinaryString(ResourceStrings.GetString(2108223376), ResourceStrings.GetString(2108223386));

		if (ShowText)
		{
			// The check character appears in the label only when it was actually encoded.
			if (Checksum && ShowCheckDigit)
			{
				SetLabel(Data + CheckDigit.ToString());
			}
			else
			{
				SetLabel(Data);
			}
		}
	}

	#endregion

}
