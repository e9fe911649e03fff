/*
 * Builds PDF417 codewords for expanded GS1 content. A column count is derived from dataCodewords,
 * and DataEncoder supplies the rows, the error-correction count and a bit string. The bits become
 * bytes that are encoded after a capacity codeword and 920, padded with 900, and followed by
 * error-correction codewords.
 */
using System;
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes PDF417 barcode.
/// </summary>
internal sealed class Pdf417Barcode : Pdf417Encoder2
{
	internal int dataCodewords;

	protected override bool BuildCodewords()
	{
		// Example: dataCodewords = 10 gives (110 + 16) / 17 - 4 = 3 columns, while 5 gives 71 / 17
		// - 4 = 0, which throws.
		int modulWidth = (dataCodewords * 11 + 22 - 1 - 5) / 17 - 4;
		if (modulWidth < 1)
			throw new ArgumentException();

		DataEncoder.EncodeResult FirstToken = DataEncoder.Encode(Gs1128Barcode.ExpandAiString(GetContent()), 3, (short)modulWidth);

		int i;

		int capacity = modulWidth * FirstToken.Rows - FirstToken.EccLevel;

		Codewords = new ArrayList();

		Codewords.Add(capacity);
		Codewords.Add(920);

		string allTokens = FirstToken.Bits;

		//Start Binary code conversion for allTokens
		int len = allTokens.Length / 8;
		// Integer division drops any trailing bits past the last multiple of 8.
		byte[] tokenBits = new byte[len];

		for (i = 0; i < len; i++)
		{
			tokenBits[i] = Convert.ToByte(Convert.ToInt32(allTokens.Substring(i * 8, 8), 2));
		}

		//End Binary code conversion for allTokens
		Codewords.AddRange(EncodeBinary(tokenBits));
		//end encode binary

		int arrLength = Codewords.Count;

		int arrayP = FirstToken.EccLevel;

		int correctLevel;

		// Finds the level whose 2^(level+1) equals the error-correction count; for example, 8
		// gives level 2, and with no match the loop ends at 9.
		for (correctLevel = 0; correctLevel <= 8; correctLevel++)
		{
			if ((int)Math.Pow(2d, correctLevel + 1) == arrayP)
				break;
		}

		SetErrorCorrection((Pdf417ErrorCorrection)correctLevel);

		Columns = modulWidth;
		Rows = FirstToken.Rows;
		GetProperties().Add(ResourceStrings.GetString(-1988564061), Columns);
		GetProperties().Add(ResourceStrings.GetString(-1988564041), Rows);

		// Returns false before any padding when the grid holds more than 928 codewords.
		if (Rows * Columns > 928)
			return false;

		//pad the data codewords up to the symbol capacity
		int difference = capacity - arrLength;

		if (difference > 0)
		{
			for (i = 0; i < difference; i++)
			{
				Codewords.Add(900);
			}
		}

		int[] iMaxDatToks = (int[])Codewords.ToArray(typeof(int));
		Codewords.AddRange(ComputeErrorCorrection(iMaxDatToks, ErrorCorrectionCoefficients, arrayP, correctLevel));

		return true;
	}
}
