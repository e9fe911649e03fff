using System;

// The other half of the QR Code encoder (QrCodeBarcode.cs): the alignment patterns and the
// version information that it places. Its standard tables (capacities, error correction blocks,
// alignment positions, format information) are declared there and filled in no part.
internal partial class QrCodeBarcode
{
	/// <summary>
	/// Writes a 5x5 alignment pattern centred on column x, row y: dark modules 5, light ones 4.
	/// </summary>
	private void PlaceAlignmentPattern(ref int[] matrix, int size, int x, int y)
	{
		for (int dy = -2; dy <= 2; dy++)
		{
			for (int dx = -2; dx <= 2; dx++)
			{
				// The outer ring and the centre are dark; the ring between them is light.
				bool dark = Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1;
				matrix[(y + dy) * size + (x + dx)] = dark ? 5 : 4;
			}
		}
	}

	/// <summary>
	/// The 18-bit version information of versions 7 to 40, most significant bit first: the
	/// version in 6 bits and the 12-bit BCH remainder of the (18, 6) code with generator 0x1F25.
	/// </summary>
	private string QRCodeVersionInfo(int version)
	{
		int remainder = version << 12;
		for (int bit = 17; bit >= 12; bit--)
		{
			if ((remainder & (1 << bit)) != 0)
				remainder ^= 0x1F25 << (bit - 12);
		}

		return Convert.ToString((version << 12) | remainder, 2).PadLeft(18, '0');
	}
}
