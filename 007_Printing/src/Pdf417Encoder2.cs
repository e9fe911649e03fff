/// <summary>
/// Builds PDF417 codewords from data run through the AI conversion: a shared encoder fixes the rows
/// and error correction count, then this class lays out length, codeword 920, byte data, 900
/// padding and error correction.
/// </summary>
sealed class Pdf417Encoder2 : Pdf417Barcode {
	internal int Columns;
	protected override bool BuildCodewords() {
		int level;
		Pdf417Encoder.EncodeResult result;
		int i;
		// Columns 10 gives (110 + 16) / 17 - 4 = 3 data columns; Columns 7 gives 1, and 6 or less
		// gives 0 or below and throws.
		int dataColumns = (Columns * 11 + 22 - 1 - 5) / 17 - 4;
		if (dataColumns < 1) {
			throw new System.ArgumentException();
		}
		result = Pdf417Encoder.Encode(AddOnCodeHelper.ConvertAiToData(GetBarcodeData()), 3, (short)dataColumns);
		int j;
		int totalCodewords = dataColumns * result.Rows - result.EccCodewords;
		Codewords = new System.Collections.ArrayList();
		Codewords.Add(totalCodewords);
		Codewords.Add(920);
		string bits = result.Data;
		int byteCount = bits.Length / 8;
		byte[] bytes = new byte[byteCount];
		for (i = 0; i < byteCount; i++) {
			bytes[i] = (byte)System.Convert.ToInt32(bits.Substring(i * 8, 8), 2);
		}
		Codewords.AddRange(EncodeBytes(bytes));
		int eccCount, padCount;
		int usedCount = Codewords.Count;
		eccCount = result.EccCodewords;
		level = 0;
		// Picks the level where 2^(level+1) equals the error correction count, so 8 gives 2; with
		// no match the loop leaves level at 9.
		for (; level <= 8; level++) {
			if ((int)System.Math.Pow(2d, (level + 1)) == eccCount) {
				break;
			}
		}
		SetErrorCorrection((Neodynamic.SDK.Printing.Pdf417ErrorCorrection)level);
		base.Columns = dataColumns;
		Rows = result.Rows;
		GetAttributes().Add(ResourceStrings2.GetString(1460770883), base.Columns);
		GetAttributes().Add(ResourceStrings2.GetString(1460770911), Rows);
		if (Rows * base.Columns > 928) {
			return false;
		}
		padCount = totalCodewords - usedCount;
		if (padCount > 0) {
			for (j = 0; j < padCount; j++) {
				Codewords.Add(900);
			}
		}
		int[] data = (int[])Codewords.ToArray(typeof(int));
		Codewords.AddRange(ComputeErrorCorrection(data, Pdf417Barcode.CoefficientTable, eccCount, level));
		return true;
	}
}
