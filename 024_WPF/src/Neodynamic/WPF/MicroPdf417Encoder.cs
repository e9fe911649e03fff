using System;
using System.Collections;

namespace Neodynamic.WPF
{
	/// <summary>
	/// This class Encodes a data string to a Byte array
	/// according to the Micro PDF417 May 2007 specification
	/// </summary>
	internal sealed class MicroPdf417Encoder : MicroPdf417Barcode2
	{
		//constructors

		internal short columnCount = 2;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MicroPdf417Encoder"/> class.
		/// </summary>
		public MicroPdf417Encoder()
		{
		}

		/// <summary>
		/// Encodes the data.
		/// </summary>
		/// <returns>true if data is encoded correctly; false otherwise.</returns>
		protected override bool EncodeCodewords()
		{
			if (this.GetText() != null && this.GetText().Length > 0)
			{
				Codewords = new ArrayList();
				Codewords.Add(920);

				int versionIndex, i, j, k;
				
				// GS1 AI codes are expanded first, then turned into a bit string. Only whole bytes
				// are kept, so any trailing bits short of eight are dropped.
				string bits = SymbolTables.Encode(Gs1Barcode128.ExpandAiCodes(GetText()), 2, this.columnCount).Bits;
				int byteCount = bits.Length / 8;
				byte[] bytes = new byte[byteCount];
				
				for (j = 0; j < byteCount; j++)
				{
					bytes[j] = System.Convert.ToByte(bits.Substring(j*8, 8), 2);
				}

				Codewords.AddRange(EncodeBinary(bytes));

				//Now we will add an optional PAD CWORD 900(mode latch to ALPHA) and optional filler (if applicable)
				//based on mPDF417 capacity table (select the smallest valid dimension)
				int dataCount = Codewords.Count;
				versionIndex = -1;
				// The scan stops at the first row that matches the column count and holds all the
				// data, so the smallest fitting version is picked. The row order of versionTable
				// sets which size wins.
				for (i = 0; i < 34; i++)
				{
					if (MicroPdf417Barcode2.versionTable[i][0] == columnCount && MicroPdf417Barcode2.versionTable[i][4] >= dataCount)
					{
						versionIndex = i;
						break;
					}
				}
				if (versionIndex == -1)
				{
					// No version with this column count has room for this many codewords, so
					// encoding cannot go on.
					throw new Exception();
				}

				Columns = MicroPdf417Barcode2.versionTable[versionIndex][0];
				Rows = MicroPdf417Barcode2.versionTable[versionIndex][1];
				GetProperties().Add(StringTable.GetCachedString(-809524670), Columns);
				GetProperties().Add(StringTable.GetCachedString(-809524650), Rows);

				//add filler values
				int padCount = MicroPdf417Barcode2.versionTable[versionIndex][4] - dataCount;
				if (padCount > 0)
				{
					for (k = 0; k < padCount; k++)
					{
						Codewords.Add(900);
					}
				}
				
				//Number of ECC Codewords
				int eccCount = MicroPdf417Barcode2.versionTable[versionIndex][3];

				// Error correction is worked out over the data, the filler codewords and the
				// leading 920 together. It must run only after padding, or the ECC codewords would
				// not match the padded data.
				int[] data = (int[])Codewords.ToArray(typeof(int));
				//append ECCs
				Codewords.AddRange(ComputeErrorCorrection(data, MicroPdf417Barcode2.errorCorrectionTable, eccCount, MicroPdf417Barcode2.versionTable[versionIndex][5]));

				// Versions are numbered from one, so the zero-based table index has 1 added. For
				// example, row 0 becomes version 1.
				SetVersion((MicroPdf417Version)(versionIndex + 1));

				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
