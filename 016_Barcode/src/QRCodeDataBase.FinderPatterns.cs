namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The finder and alignment patterns, missing from the QR encoder base of this part: FillBlock as
/// the Micro QR Code encoder calls it, and part 001's PlaceFinderPattern and PlaceAlignmentPattern
/// (with their module codes), which the QR Code and rMQR encoders ported from it call.
/// </summary>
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

	/// <summary>
	/// Places a 7x7 finder pattern with its top-left module at (row, column) of a matrix whose rows
	/// are stride modules long: dark modules 3, light 2 (finder flag 2), and the one-module light
	/// separator (8) around it wherever that falls inside the matrix.
	/// </summary>
	protected void PlaceFinderPattern(ref int[] modules, int stride, int row, int column)
	{
		int rows = modules.Length / stride;
		for (int r = row - 1; r <= row + 7; r++)
		{
			for (int c = column - 1; c <= column + 7; c++)
			{
				if (r < 0 || c < 0 || r >= rows || c >= stride)
					continue;
				int dr = r - row, dc = c - column;
				if (dr < 0 || dc < 0 || dr > 6 || dc > 6)
				{
					modules[r * stride + c] = 8;
					continue;
				}
				bool ring = dr == 0 || dr == 6 || dc == 0 || dc == 6;
				bool core = dr >= 2 && dr <= 4 && dc >= 2 && dc <= 4;
				modules[r * stride + c] = ring || core ? 3 : 2;
			}
		}
	}

	/// <summary>
	/// Places a 5x5 alignment pattern centred at (row, column): dark ring (5), light ring (4) and
	/// a dark centre.
	/// </summary>
	protected void PlaceAlignmentPattern(ref int[] modules, int stride, int row, int column)
	{
		for (int dr = -2; dr <= 2; dr++)
		{
			for (int dc = -2; dc <= 2; dc++)
			{
				bool dark = System.Math.Max(System.Math.Abs(dr), System.Math.Abs(dc)) != 1;
				modules[(row + dr) * stride + column + dc] = dark ? 5 : 4;
			}
		}
	}
}
