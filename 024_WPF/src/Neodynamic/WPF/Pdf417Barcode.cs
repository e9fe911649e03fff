/*
 * Turns the text into six-bit codewords and draws 144 of them as a 33 by 30 grid of modules whose
 * alternate rows are shifted half a module. ResetElements checks the text against a pattern, runs
 * base.ResetElements, then DrawBars, which starts with CalculateEncoding. Depending on
 * mEncodeMode, modes 2 and 3 build a ten-codeword header from a structured prefix while modes 4 to
 * 6 put the mode and an optional ECI pair first. ExamineData converts the Latin-1 bytes into
 * values and places them, and ClearOutEncState and ErrorCorrectCodeWords add Reed-Solomon check
 * words. mCodeWords and mMatrix are shared by all these steps and must exist before DrawBars runs.
 */
using System;
using System.Text;
using System.Collections;
using System.Resources;

namespace Neodynamic.WPF
{
	internal sealed class Pdf417Barcode : BarcodeSymbology
	{
		/// <summary>
		/// The whole text must match this pattern in ResetElements, else error 11000.
		/// </summary>
		private static readonly String ExtractFilterPattern = StringTable.GetCachedString(-809502897);

		/// <summary>
		/// GetCharMode and GetCharValue search columns 1 to 5 for a character; column 0 of the
		/// matching row is its value.
		/// </summary>
		private static readonly int[,] mModeChangeChar = new int[11, 6] {
				{ 927, 4, 3, 2, 5, 0 },
				{ 923, 2, 3, 4, 1, 0 },
				{ 928, 1, 3, 4, 5, 0 },
				{ 922, 2, 1, 2, 0, 0 },
				{ 926, 3, 1, 4, 3, 0 },
				{ 924, 1, 1, 3, 1, 0 },
				{ 913, 0, 0, 2, 3, 0 },
				{ 901, 0, 2, 0, 5, 0 },
				{ 902, 0, 0, 1, 2, 0 },
				{ 900, 0, 0, 1, 2, 0 },
				{ 925, 4, 0, 3, 2, 0 } };

		/// <summary>
		/// Each grid cell holds -1 for always dark, 0 for always light, or n for bit n-1 of the
		/// codeword bit string.
		/// </summary>
		private int[,] mMatrix;
		/// <summary>
		/// DrawBars reads entries 0 to 143: 0 to 9 primary data, 10 to 19 their check words, and
		/// from 20 the interleaved secondary data and check words.
		/// </summary>
		private int[] mCodeWords;

		/// <summary>
		/// Mode 2 to 6 from the constructor; it selects the header, the capacity and the secondary
		/// check word count.
		/// </summary>
		private int mEncodeMode;
		/// <summary>
		/// When true, CalculateEncoding replaces ~ddd sequences before encoding.
		/// </summary>
		private bool mExtractFilter;

		/// <summary>
		/// Set through SetMagnification and clamped to mDataColumns in CalculateEncoding; both
		/// setters accept 1 to 8 and store 1 for anything else.
		/// </summary>
		private int mECCLevel;
		private int mDataColumns;

		/// <summary>
		/// True when mDataColumns exceeds 1; adds two codewords, 33 and the EncodeECI value, and
		/// takes two from the capacity.
		/// </summary>
		private bool mExtendedECI;

		/// <summary>The MaxiCode mode, 2 to 6 (MaxiCodeModes as its integer value).</summary>
		public Pdf417Barcode(int mode)
		{
			mEncodeMode = mode;
		}

		public bool IsEscapeEnabled()
		{
			return mExtractFilter;
		}

		public void SetEscapeEnabled(bool value)
		{
			this.mExtractFilter = value;
		}

		public int GetMagnification()
		{
			return mECCLevel;
		}

		public void SetMagnification(int value)
		{
			if (value >= 1 && value <= 8)
			{
				mECCLevel = value;
			}
			else
			{
				mECCLevel = 1;
			}
		}

		public int GetRatio()
		{
			return mDataColumns;
		}

		public void SetRatio(int value)
		{
			if (value >= 1 && value <= 8)
			{
				mDataColumns = value;
			}
			else
			{
				mDataColumns = 1;
			}
		}

		public override bool IsExtended()
		{
			return true;
		}

		internal override void ResetElements()
		{
			if (GetText() == null || GetText().Length == 0)
			{
				throw new BarcodeException(10000);
			}

			//validate the code string
			if (BarcodeSymbology.MatchesPattern(GetText(), ExtractFilterPattern) == false)
			{
				throw new BarcodeException(11000);
			}

			//if all is ok, so
			//run the base ResetElements()
			base.ResetElements();

			//and calculate...
			DrawBars();

		}//ResetElements



		/// <summary>
		/// Bits come from the first 144 codewords, six each, giving the 864-character string the
		/// matrix indexes.
		/// </summary>
		protected void DrawBars()
		{
			//Encode the data
			CalculateEncoding();

			//Compose the pattern
			System.Text.StringBuilder string_pattern = new System.Text.StringBuilder();
			for (int w = 0; w < 144; w++)
			{
				string_pattern.Append(intTo6bitBinString(mCodeWords[w], 6));
			}

			//Create barcode
			double x = 0;
			// Rows advance by element_height less (element_width / 2) times sin 30°, a quarter of
			// the width, so the shifted rows nest into each other.
			double y_pos = 0;

			//the height of the element (module);
			double element_height = UnitConverter.ToInch(0.0401574803);

			//the element (module);
			double element_width = UnitConverter.ToInch(0.0346456693);

			//Adjust the row step, for non-square shaped bars
			double adj_element_height = element_height - (element_width / 2) * System.Math.Sin(Math.PI / 6.0);

			int x_matrix_index = 0;
			for (var y = 0; y < 33; y++)
			{
				for (var xmatrix = 0; xmatrix < 30; xmatrix++)
				{
					x_matrix_index = mMatrix[y, xmatrix];
					// The n > 0 test keeps index n-1 from going negative for light cells.
					AddStyledBar(x, y_pos, element_width, element_height, (x_matrix_index == -1 || (x_matrix_index > 0 && string_pattern[x_matrix_index - 1] == '1')));
					//up the x position here
					x += element_width;
				}//xmatrix

				// After row y the next row starts at 0 when y is odd and at half a module when y
				// is even, so row 0 is flush, row 1 shifted, row 2 flush again.
				if (y % 2 != 0)
					x = 0; //Odd rows!
				else
					x = element_width / 2; //Even rows!
				//Space to the next row
				y_pos += adj_element_height;
			}//y

		}//DrawBars

		/// <summary>
		/// Fixed order: header codewords 0 to 9, data placement by ExamineData, check words for 0
		/// to 9, then check words for the secondary area.
		/// </summary>
		private void CalculateEncoding()
		{
			//Encode the code string about
			//if the code needs or not extract embedded escapes
			string code = mExtractFilter ? ExtractEmbeddedFiltersPattern(GetText()) : GetText();

			// ECI codewords are used only when more than one data column is set.
			mExtendedECI = mDataColumns > 1;

			// Keeps the level no larger than the column count before EncodeECI packs both.
			if (mECCLevel > mDataColumns)
			{
				mECCLevel = mDataColumns;
			}

			string dataText = null;
			int SegmentCount;
			int CodeID;
			string sfilename;

			if (mEncodeMode == 2 || mEncodeMode == 3)
			{
				// Any parsing or substring failure in the header, such as a missing separator or a
				// non-numeric field, is reported as BarcodeException 11000.
				try
				{
					SegmentCount = 0;
					CodeID = 0;
					sfilename = null;

					// With the header prefix, the fields are found by the first four 0x1D
					// separators: filename from index 9 up to the second, three digits after the
					// second and third, and the data after the fourth, kept behind the first nine
					// characters.
					if (code.StartsWith(GetMacroHeader()))
					{//macro indicator present

						int ModeIndicatorIndex = code.IndexOf('\u001D');
						int SegmentCountIndex = code.IndexOf('\u001D', ModeIndicatorIndex + 1);
						int CodeIDIndex = code.IndexOf('\u001D', SegmentCountIndex + 1);
						int DataStartIndex = code.IndexOf('\u001D', CodeIDIndex + 1);

						sfilename = code.Substring(9, SegmentCountIndex - 9);
						SegmentCount = int.Parse(code.Substring(SegmentCountIndex + 1, 3));
						CodeID = int.Parse(code.Substring(CodeIDIndex + 1, 3));

						//keep the 9 character prefix followed by the data
						dataText = code.Substring(0, 9) + code.Substring(DataStartIndex + 1);
					}
					else
					{//no macro indication
						// Without the prefix the layout after the first separator is fixed: for
						// 12345, 0x1D, 001, 0x1D, 002, 0x1D, data the separator is at 5,
						// SegmentCount is 001 from 6, CodeID 002 from 10 and the data starts at
						// 14.
						int ixx = code.IndexOf('\u001D');
						sfilename = code.Substring(0, ixx);
						SegmentCount = int.Parse(code.Substring(ixx + 1, 3));
						CodeID = int.Parse(code.Substring(ixx + 5, 3));
						// the rest is the data field
						dataText = code.Substring(ixx + 9);
					}

					if (mEncodeMode == 2)
					{
						EncodePDF417OptimalMacro(sfilename, SegmentCount, CodeID);
					}
					else
					{
						EncodePDF417HighSpeedMacro(sfilename, SegmentCount, CodeID);
					}
				}
				catch
				{
					//throw invalid encoding exception
					throw new BarcodeException(11000);
				}
			}

			if (mEncodeMode == 4 || mEncodeMode == 5 || mEncodeMode == 6)
			{
				// Modes 4 to 6 take the whole text as data; codeword 0 holds the mode and, with
				// ECI, codewords 1 and 2 hold 33 and the EncodeECI value.
				mCodeWords[0] = mEncodeMode;
				dataText = code;
				if (mExtendedECI)
				{
					mCodeWords[1] = 33;
					mCodeWords[2] = EncodeECI();
				}
			}

			//codepage 28591= Iso Latin-1
			Encoding enc1252 = Encoding.GetEncoding(28591);

			// Characters outside Latin-1 become the encoding's fallback character before
			// ExamineData sees the bytes.
			ExamineData(enc1252.GetBytes(dataText));

			// Check words for codewords 0 to 9 come after ExamineData, since in modes 4 to 6 it
			// fills positions up to 9.
			ClearOutEncState();

			int data_cw_count;
			// Mode 5 uses 56 secondary check words, the others 40; ErrorCorrectCodeWords pairs
			// these with 68 or 84 data codewords, both totalling 124, which with the first 20
			// fills the 144 DrawBars reads.
			if (mEncodeMode == 5)
				data_cw_count = 56;
			else
				data_cw_count = 40;

			//here performs error correction over the codewords with data_cw_count!
			ErrorCorrectCodeWords(data_cw_count);
		}//CalculateEncoding


		/// <summary>
		/// Packs CodeID and SegmentCount into 10 bits each, the filename length into 6 and the
		/// filename as a number into 30, then a fixed bit string; the first 60 bits become
		/// codewords 9 down to 0, six bits each. A filename that does not parse as an int throws,
		/// which the caller turns into 11000.
		/// </summary>
		private void EncodePDF417OptimalMacro(string code, int SegmentCount, int CodeID)
		{
			//Encode the numeric file name part of the macro header.
			String sMod = intTo6bitBinString(CodeID, 10) + intTo6bitBinString(SegmentCount, 10) + intTo6bitBinString(code.Length, 6) + intTo6bitBinString(int.Parse(code), 30) + StringTable.GetCachedString(-809502670);

			for (int ix = 0; ix < 10; ix++)
			{
				mCodeWords[9 - ix] = intTo6bit(sMod.Substring(ix * 6, 6));
			}//ix
		}//EncodePDF417OptimalMacro

		/// <summary>
		/// Same layout as the numeric header except the filename is upper-cased, padded with spaces
		/// to six characters and coded six bits per character: a letter as its code minus 64 ('A'
		/// gives 1), a digit as its byte value ('0' gives 48), anything else as 32. Characters past
		/// the sixth are not encoded.
		/// </summary>
		private void EncodePDF417HighSpeedMacro(string code, int SegmentCount, int CodeID)
		{
			//Encode the file name part of the macro header.

			StringBuilder sBin = new StringBuilder();

			string sBinSec;
			int iB;
			//file id and segment index
			sBin.Append(intTo6bitBinString(CodeID, 10));
			sBin.Append(intTo6bitBinString(SegmentCount, 10));

			//file names are padded out to 6 chars with spaces
			string sFil = code.ToUpper().PadRight(6, ' ');

			for (iB = 0; iB < 6; iB++)
			{
				if (Utilities.IsUpper(sFil[iB]))
				{
					sBin.Append(intTo6bitBinString(((byte)sFil[iB]) - 64, 6));
				}
				else if (Utilities.IsDigit(sFil[iB]))
				{
					sBin.Append(intTo6bitBinString((byte)sFil[iB], 6));
				}
				else
				{
					sBin.Append(intTo6bitBinString(32, 6));
				}
			}//for iB

			//write the macro field codeword
			sBin.Append(StringTable.GetCachedString(-809502657));

			string sMac = sBin.ToString();


			for (int ix = 0; ix < 10; ix++)
			{

				sBinSec = sMac.Substring(ix * 6, 6);

				mCodeWords[9 - ix] = intTo6bit(sBinSec);
			}//ix
		}//EncodePDF417HighSpeedMacro

		/// <summary>
		/// Builds ten check words over primary codewords 0 to 9 and copies positions 10 to 19 of
		/// the encoded array into codewords 10 to 19.
		/// </summary>
		private void ClearOutEncState()
		{

			//make up 10 error coding words...
			//the encoder requires an equal size array
			int[] ec_cwords = new int[20];
			System.Array.Copy(mCodeWords, ec_cwords, 10);

			int[] ecc_array = new int[ec_cwords.Length + 1];
			System.Array.Copy(ec_cwords, ecc_array, 10);

			ReedSolomonEncoder clsRSA = new ReedSolomonEncoder();
			clsRSA.InitTables(67);
			clsRSA.BuildGenerator(10, 1);
			clsRSA.Encode(ref ecc_array, 10);

			System.Array.Copy(ecc_array, 10, mCodeWords, 10, 10);
		}//ClearOutEncState

		/// <summary>
		/// Splits the secondary data from codeword 20 into even and odd positions, encodes each
		/// half with eccCount / 2 check words, then interleaves both blocks back from 20. With
		/// eccCount 40, 84 data codewords give two blocks of 42 data and 20 check words, and 62
		/// pairs fill codewords 20 to 143.
		/// </summary>
		private void ErrorCorrectCodeWords(int eccCount)
		{
			//the data codewords are split in two interleaved blocks
			int data_count = 68;
			if (eccCount == 40)
			{
				data_count = 84;
			}

			int[] even_words = new int[data_count / 2];
			int[] odd_words = new int[data_count / 2];
			for (int i = 0; i < data_count; i++)
			{
				if (i % 2 == 0)
				{
					even_words[i / 2] = mCodeWords[i + 20];
				}
				else
				{
					odd_words[(i - 1) / 2] = mCodeWords[i + 20];
				}
			}

			// Each block array is one element longer than its data and check words, like the array
			// in ClearOutEncState.
			int[] even_block = new int[even_words.Length + eccCount / 2 + 1];
			System.Array.Copy(even_words, even_block, even_words.Length);
			int[] odd_block = new int[odd_words.Length + eccCount / 2 + 1];
			System.Array.Copy(odd_words, odd_block, odd_words.Length);

			ReedSolomonEncoder clsRSA = new ReedSolomonEncoder();
			clsRSA.InitTables(67);
			clsRSA.BuildGenerator(eccCount / 2, 1);
			clsRSA.Encode(ref even_block, data_count / 2);
			clsRSA.Encode(ref odd_block, data_count / 2);

			//interleave both blocks back into the codewords
			int index = 20;
			for (int i = 0; i < (data_count + eccCount) / 2; i++)
			{
				mCodeWords[index] = even_block[i];
				index++;
				mCodeWords[index] = odd_block[i];
				index++;
			}
		}//ErrorCorrectCodeWords

		private string GetMacroHeader()
		{
			return StringTable.GetCachedString(-809502716);
		}

		private string intTo6bitBinString(int value)
		{
			return intTo6bitBinString(value, 0);
		}

		/// <summary>
		/// Pads with zeros up to length but never truncates: 5 with length 6 gives 000101, while 64
		/// gives seven digits and shifts every field joined after it.
		/// </summary>
		private string intTo6bitBinString(int value, int length)
		{
			return System.Convert.ToString(value, 2).PadLeft(length, '0');
		}

		private int intTo6bit(string bits)
		{
			return System.Convert.ToInt32(bits, 2);
		}

		/// <summary>
		/// Convert.ToByte throws OverflowException for bit strings above 255.
		/// </summary>
		private byte intTo6bitByte(string bits)
		{
			return System.Convert.ToByte(bits, 2);
		}

		/// <summary>
		/// Checks rows in order and, within a row, columns 1 to 5 from left to right, returning the
		/// first column that holds ch, or -1 when no row does.
		/// </summary>
		private int GetCharMode(int ch)
		{
			int rows = mModeChangeChar.GetLength(0);
			for (int r = 0; r < rows; r++)
			{
				if (mModeChangeChar[r, 1] == ch)
					return 1;
				if (mModeChangeChar[r, 2] == ch)
					return 2;
				if (mModeChangeChar[r, 3] == ch)
					return 3;
				if (mModeChangeChar[r, 4] == ch)
					return 4;
				if (mModeChangeChar[r, 5] == ch)
					return 5;
			}
			return -1;
		}

		/// <summary>
		/// Returns column 0 of the first row whose column mode equals ch, or -1 when none does.
		/// </summary>
		private int GetCharValue(int ch, int mode)
		{
			int rows = mModeChangeChar.GetLength(0);
			for (int r = 0; r < rows; r++)
			{
				if (mModeChangeChar[r, mode] == ch)
					return mModeChangeChar[r, 0];
			}
			return -1;
		}

		/// <summary>
		/// Walks the bytes starting in mode 1, emitting one value per character plus switch codes
		/// when a character lies in another mode; runs of nine or more digits are packed
		/// separately. The result is checked against the mode's capacity and copied into
		/// mCodeWords.
		/// </summary>
		private void ExamineData(byte[] data)
		{
			int mode = 1;
			int newMode = -1;
			int ch = 0;
			int value = 0;
			int digitCount = 0;
			bool shift = false;
			ArrayList list = new ArrayList();
			int length = data.Length;
			int i = 0;

			while (i < length)
			{
				digitCount = CountDigits(data, i);
				// Nine digits are taken per group, so a run of 20 digits gives two groups and the
				// last two digits go through the character path.
				if (digitCount >= 9)
				{
					//numeric latch followed by a group of nine digits
					list.Add(31);
					EncodeNumericGroup(ref list, data, i);
					i += 9;
				}
				else
				{
					ch = data[i];
					// A shorter run of digits is always encoded in mode 1.
					if (digitCount > 0)
					{
						if (mode == 1)
						{
							list.Add(GetCharValue(ch, mode));
							i++;
							continue;
						}
						newMode = 1;
					}
					else
					{
						value = GetCharValue(ch, mode);
						if (value > -1)
						{
							list.Add(value);
							i++;
							continue;
						}
						// A character with no value in the current mode takes the first mode that
						// holds it.
						newMode = GetCharMode(ch);
					}

					value = GetCharValue(ch, newMode);
					if (mode == newMode)
					{
						list.Add(value);
					}
					else
					{
						switch (mode)
						{
							case 1:
								switch (newMode)
								{
									// From mode 1, mode 2 is entered permanently with 63 only when
									// the next byte also exists in mode 2 and not in mode 1;
									// otherwise 59 marks a one-character shift.
									case 2:
										if (i + 1 < length && GetCharValue(data[i + 1], 2) > -1 && GetCharValue(data[i + 1], 1) == -1)
										{
											mode = newMode;
											list.Add(63);
										}
										else
										{
											list.Add(59);
											shift = true;
										}
										break;
									// Modes 3, 4 and 5 are entered for one character only, with
									// 60, 61 or 62, from whichever mode is current.
									case 3:
										list.Add(60);
										shift = true;
										break;
									case 4:
										list.Add(61);
										shift = true;
										break;
									case 5:
										list.Add(62);
										shift = true;
										break;
								}
								break;

							case 2:
								switch (newMode)
								{
									// Back to mode 1: three following mode-1 bytes switch
									// permanently with 63; two give 57 and this plus two more
									// characters; one gives 56 and two characters; none gives the
									// single shift 59.
									case 1:
										if (i + 1 < length && GetCharValue(data[i + 1], 1) > -1 && i + 2 < length && GetCharValue(data[i + 2], 1) > -1 && i + 3 < length && GetCharValue(data[i + 3], 1) > -1)
										{
											mode = newMode;
											list.Add(63);
										}
										else
										{
											if (i + 1 < length && GetCharValue(data[i + 1], 1) > -1 && i + 2 < length && GetCharValue(data[i + 2], 1) > -1)
											{
												list.Add(57);
												list.Add(GetCharValue(ch, newMode));
												i++;
												ch = data[i];
												list.Add(GetCharValue(ch, newMode));
												i++;
												ch = data[i];
												list.Add(GetCharValue(ch, newMode));
												i++;
												continue;
											}
											if (i + 1 < length && GetCharValue(data[i + 1], 1) > -1)
											{
												list.Add(56);
												list.Add(GetCharValue(ch, newMode));
												i++;
												ch = data[i];
												list.Add(GetCharValue(ch, newMode));
												i++;
												continue;
											}
											list.Add(59);
											shift = true;
										}
										break;
									case 3:
										list.Add(60);
										shift = true;
										break;
									case 4:
										list.Add(61);
										shift = true;
										break;
									case 5:
										list.Add(62);
										shift = true;
										break;
								}
								break;

							case 3:
								switch (newMode)
								{
									case 1:
										mode = newMode;
										list.Add(58);
										break;
									case 2:
										mode = newMode;
										list.Add(63);
										break;
									case 4:
										list.Add(61);
										shift = true;
										break;
									case 5:
										list.Add(62);
										shift = true;
										break;
								}
								break;

							case 4:
								switch (newMode)
								{
									case 1:
										mode = newMode;
										list.Add(58);
										break;
									case 2:
										mode = newMode;
										list.Add(63);
										break;
									case 3:
										list.Add(60);
										shift = true;
										break;
									case 5:
										list.Add(62);
										shift = true;
										break;
								}
								break;

							case 5:
								switch (newMode)
								{
									case 1:
										mode = newMode;
										list.Add(58);
										break;
									case 2:
										mode = newMode;
										list.Add(63);
										break;
									case 3:
										list.Add(60);
										shift = true;
										break;
									case 4:
										list.Add(61);
										shift = true;
										break;
								}
								break;
						}

						// After a shift the character takes its newMode value while mode stays
						// unchanged; after a permanent switch mode already equals newMode.
						if (shift)
						{
							list.Add(GetCharValue(ch, newMode));
							shift = false;
						}
						else
						{
							list.Add(GetCharValue(ch, mode));
						}
					}
					i++;
				}
			}

			int[] codes = (int[])list.ToArray(typeof(int));
			// The ECI pair takes two codewords of the capacity.
			int eciCount = mExtendedECI ? 2 : 0;

			// Capacities: 84 for modes 2 and 3, which only have the secondary area; 93 for modes 4
			// and 6, nine primary slots plus 84; 77 for mode 5, nine plus 68.
			if (mEncodeMode == 2 || mEncodeMode == 3)
			{
				if (codes.Length + eciCount > 84)
				{
					throw new BarcodeException(15000);
				}
			}
			else if (mEncodeMode == 4 || mEncodeMode == 6)
			{
				if (codes.Length + eciCount > 93)
				{
					throw new BarcodeException(15000);
				}
			}
			else if (codes.Length + eciCount > 77)
			{
				throw new BarcodeException(15000);
			}

			if (mEncodeMode == 2 || mEncodeMode == 3)
			{
				if (mExtendedECI)
				{
					mCodeWords[20] = 33;
					mCodeWords[21] = EncodeECI();
				}
				// Modes 2 and 3 keep codewords 0 to 9 for the header, so data starts at 20, after
				// the ECI pair at 20 and 21 when present.
				System.Array.Copy(codes, 0, mCodeWords, 20 + eciCount, codes.Length);
			}

			if (mEncodeMode == 4 || mEncodeMode == 6 || mEncodeMode == 5)
			{
				// In modes 4 to 6 position 0 holds the mode and, with ECI, 1 and 2 hold the ECI
				// pair. The first 9 - eciCount codes fill up to position 9, and the rest continue
				// from 20, after the primary check words.
				if (codes.Length < 9 - eciCount)
				{
					System.Array.Copy(codes, 0, mCodeWords, 1 + eciCount, codes.Length);
				}
				else
				{
					System.Array.Copy(codes, 0, mCodeWords, 1 + eciCount, 9 - eciCount);
				}

				if (codes.Length > 9 - eciCount)
				{
					System.Array.Copy(codes, 9 - eciCount, mCodeWords, 20, codes.Length - 9 + eciCount);
				}
			}
		}//ExamineData

		/// <summary>
		/// Length of the run of ASCII digits, bytes 48 to 57, from start; 0 at or past the end.
		/// </summary>
		private int CountDigits(byte[] data, int start)
		{
			int length = data.Length;
			if (start >= length)
			{
				return 0;
			}

			int count = 0;
			for (int i = start; i < length; i++)
			{
				if (data[i] < 48 || data[i] > 57)
				{
					break;
				}
				count++;
			}
			return count;
		}

		/// <summary>
		/// Reads exactly nine digits, as the caller checks with CountDigits, and splits their value
		/// into five six-bit values, high first: 000000123 gives 0, 0, 0, 1, 59 since 123 = 64 +
		/// 59. The largest value, 999999999, is below 2 to the 30th.
		/// </summary>
		private void EncodeNumericGroup(ref ArrayList list, byte[] data, int start)
		{
			StringBuilder digits = new StringBuilder();
			for (int i = start; i < start + 9; i++)
			{
				int digit = data[i] - 48;
				digits.Append(digit.ToString());
			}

			string bits = intTo6bitBinString(int.Parse(digits.ToString()), 30);
			for (int ix = 0; ix < 5; ix++)
			{
				list.Add(intTo6bit(bits.Substring(ix * 6, 6)));
			}
		}

		/// <summary>
		/// A ~ followed by three digits becomes one character, so ~065 gives 'A'; a ~ with fewer
		/// than three digits after it is copied unchanged.
		/// </summary>
		private string ExtractEmbeddedFiltersPattern(string code)
		{
			StringBuilder result = new StringBuilder();
			int i = 0;
			int length = code.Length;
			int charCode = 0;

			while (i < length)
			{
				//~ddd is replaced by the char with that decimal code
				if (code[i] == '~' && i + 1 < length && Utilities.IsDigit(code[i + 1]) && i + 2 < length && Utilities.IsDigit(code[i + 2]) && i + 3 < length && Utilities.IsDigit(code[i + 3]))
				{
					charCode = int.Parse(code.Substring(i + 1, 3));
					result.Append((char)charCode);
					i += 4;
				}
				else
				{
					result.Append(code[i]);
					i++;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Puts mECCLevel - 1 in the high three bits and mDataColumns - 1 in the low three: level 2
		/// with 3 columns gives 001 010, which is 10.
		/// </summary>
		private int EncodeECI()
		{
			return intTo6bit(intTo6bitBinString(mECCLevel - 1, 3) + intTo6bitBinString(mDataColumns - 1, 3));
		}
	}//Pdf417Barcode
}
