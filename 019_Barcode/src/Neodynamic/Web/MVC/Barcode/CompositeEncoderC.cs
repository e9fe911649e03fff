/*
 * Fills the codeword list for a PDF417-based composite symbol. The column count comes from
 * dataColumns, DataEncoder picks the rows and the error-correction count, and the list becomes a
 * length word, marker 920, byte-compacted data, filler words and error-correction words.
 */
using System;
using System.Collections;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class CompositeEncoderC : Pdf417Encoder
	{
		internal int dataColumns;

		protected override bool EncodeCodewords()
		{
			// Integer arithmetic: dataColumns 10 gives (110 + 16) / 17 = 7, then 7 - 4 = 3; any
			// dataColumns of 6 or less gives under 1 and throws.
			int columns = (dataColumns * 11 + 22 - 1 - 5) / 17 - 4;
			if (columns < 1)
			{
				throw new ArgumentException();
			}
			DataEncoder.EncodeResult result = DataEncoder.Encode(Gs1CompositeBarcode.ExpandAiData(GetData()), 3, (short)columns);
			int dataLength;
			// totalData includes the length word itself; the padding step fills Codewords up to
			// this count.
			int totalData = (dataLength = columns * result.Rows - result.EccLevel);
			Codewords = new ArrayList();
			Codewords.Add(dataLength);
			Codewords.Add(920);
			string bits = result.Bits;
			// Any bits past the last multiple of 8 are dropped.
			int byteCount = bits.Length / 8;
			byte[] bytes = new byte[byteCount];
			for (int i = 0; i < byteCount; i++)
			{
				bytes[i] = (byte)Convert.ToInt32(bits.Substring(i * 8, 8), 2);
			}
			Codewords.AddRange(EncodeByteCompaction(bytes));
			int count = Codewords.Count;
			int eccCount = result.EccLevel;
			int level = 0;
			// Finds the level whose 2^(level+1) equals eccCount, e.g. eccCount 8 gives level 2.
			while (level <= 8)
			{
				if ((int)Math.Pow(2.0, level + 1) != eccCount)
				{
					level++;
					continue;
				}
				break;
			}
			SetErrorCorrection((Pdf417ErrorCorrection)level);
			ColumnCount = columns;
			RowCount = result.Rows;
			GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039591), ColumnCount);
			GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039603), RowCount);
			// Returns before padding, but the row and column entries are already in the lookup
			// table.
			if (RowCount * ColumnCount > 928)
			{
				return false;
			}
			int padding = totalData - count;
			if (padding > 0)
			{
				for (int k = 0; k < padding; k++)
				{
					Codewords.Add(900);
				}
			}
			int[] sourceArray = (int[])Codewords.ToArray(typeof(int));
			Codewords.AddRange(CalculateErrorCorrection(sourceArray, Pdf417Encoder.ErrorCorrectionCoefficients, eccCount, level));
			return true;
		}
	}
}
