namespace Neodynamic.SDK.Barcode;

/// <summary>The finder pattern, missing from the QR encoder base of this part.</summary>
internal abstract partial class QRCodeDataBase
{
	private const int FINDER_BLACK = 5;
	private const int FINDER_WHITE = 4;

	/// <summary>
	/// Writes a 7 x 7 finder pattern with its top-left corner at (x, y) into the row-major matrix
	/// of the given side: a dark ring, a light ring and a dark 3 x 3 centre.
	/// </summary>
	protected void FillBlock(ref int[] matrix, int size, int x, int y)
	{
		for (int row = 0; row < 7; row++)
		{
			for (int col = 0; col < 7; col++)
			{
				bool ring = row == 0 || row == 6 || col == 0 || col == 6;
				bool centre = row >= 2 && row <= 4 && col >= 2 && col <= 4;
				matrix[(y + row) * size + x + col] = ring || centre ? FINDER_BLACK : FINDER_WHITE;
			}
		}
	}
}
