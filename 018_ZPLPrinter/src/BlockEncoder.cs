/*
 * Builds the codeword list for a symbol: a 918 start codeword, the compacted data, 900 padding up
 * to the chosen size's capacity, then error-correction codewords. The size comes from the codeword
 * count, or from a preset Version that must be at least as large, and its column and row counts
 * are read from VersionTable.
 */
using System.Collections;

internal sealed class BlockEncoder : CodecBase
{
	internal short Density = 2;

	public BlockEncoder() : base()
	{

	}

	protected override bool BuildCodewords()
	{
		if (GetCode() != null && GetCode().Length > 0)
		{
			Codewords = new ArrayList();
			Codewords.Add(918); // Add Startup code
			Codewords.AddRange(CompactData(GetCode(), 2));

			// The limit counts the start codeword, and it is checked before any size lookup.
			if (Codewords.Count > 126)
			{
				throw new BarcodeException(15000);
			}

			int sizeIndex;

			int i;

			int count = Codewords.Count;

			ModuleShape shape = GetVersionForCodewordCount(count);
			if (shape == 0)
			{
				throw new BarcodeException(15000);
			}
			// Zero means no preset size, so the smallest fitting size is used.
			if (this.Version == 0)
			{
				this.Version = shape;
			}
			else if (this.Version < shape)
			{
				throw new BarcodeException(15000);
			}

			this.GetAttributes().Add(StringTable.buo(-1373941974), this.Version);

			// Version is one-based, while VersionTable rows are zero-based.
			sizeIndex = (int) this.Version - 1;

			ColumnCount = CodecBase.VersionTable[sizeIndex][0];
			// Sizes whose column count is below 4 are replaced by the smallest 4-column size that
			// holds the data.
			if (ColumnCount < 4)
			{
				sizeIndex = 23;
				while (CodecBase.VersionTable[sizeIndex][4] < count)
				{
					sizeIndex++;
				}
				ColumnCount = 4;
				this.Version = (ModuleShape)(sizeIndex + 1);
			}
			RowCount = CodecBase.VersionTable[sizeIndex][1];

			this.GetAttributes().Add(StringTable.buo(-1373929841), ColumnCount);
			this.GetAttributes().Add(StringTable.buo(-1373929821), RowCount);

			// must pad Message Codeword to at least the min number for the selected size.
			int padCount = CodecBase.VersionTable[sizeIndex][4] - count;
			// If the data already fills the size's capacity, the count is zero and nothing is
			// added.
			if (padCount > 0)
			{
				for (i = 0; i < padCount; i++)
				{
					Codewords.Add(900);
				}
			}

			int eccCount = CodecBase.VersionTable[sizeIndex][3];
			// Error correction is computed over the start, data and padding codewords together,
			// then appended.
			int[] codewords = (int[])Codewords.ToArray(typeof(int));
			// Calc  Error correction 
			Codewords.AddRange(ComputeErrorCorrection(codewords, CodecBase.ErrorCorrectionFactors, eccCount, CodecBase.VersionTable[sizeIndex][5]));
			return true;
		}
		else
		{
			return false;
		}
	}
}
