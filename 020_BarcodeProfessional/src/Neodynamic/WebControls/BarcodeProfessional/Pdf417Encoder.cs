using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
namespace Neodynamic.WebControls.BarcodeProfessional{
	internal class Pdf417Encoder:BarcodeSymbology
	{
		#region Protected Fields
		protected static int[][] ErrorCorrectionCoefficients;
		protected static int[][] ClusterTables;
	
		#endregion
		#region Private Fields
		protected int Rows;
		protected int Columns;
		protected Pdf417CompactionType CompactionType;
		private Pdf417ErrorCorrection errorCorrectionLevel;
		protected double VerticalOffset;
		private bool reverseColors;
		private int dataCodewordCount;
		protected ArrayList Codewords;
		protected static string TextCompactionPattern;
		protected static string NumericCompactionPattern;
		internal static string FileIdentifierPattern;
		protected int SegmentIndex;
		protected int SegmentCount;
		protected System.Text.Encoding Encoding;
		protected string FileIdentifier = string.Empty;
		private double aspectRatio = 0.5;
		protected string EncodingName = ResourceStrings.GetString(2108214064);
		private int textSubmode = 1;
		#endregion
		#region Properties
		public string GetEncodingName() {
			return EncodingName;
		}
		
		public void SetEncodingName(string value) {
			EncodingName = value;
			try {
				// Tries the value as an encoding name, then as a code page number, and finally
				// falls back to the default encoding; it never throws.
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding(value);
				Encoding = enc;
			}
			catch {
				try {
					System.Text.Encoding enc = System.Text.Encoding.GetEncoding(System.Int32.Parse(value));
					Encoding = enc;
				}
				catch {
					Encoding = System.Text.Encoding.GetEncoding(ResourceStrings.GetString(2108214064));
				}

			}

		}
		
		public int GetRows() {
			return Rows;
		}
		
		public void SetRows(int value) {
			Rows = value;
		}
		
		public int GetColumns() {
			return Columns;
		}
		
		public void SetColumns(int value) {
			Columns = value;
		}
		
		public Pdf417ErrorCorrection GetErrorCorrectionLevel() {
			return errorCorrectionLevel;
		}
		
		public void SetErrorCorrectionLevel(Pdf417ErrorCorrection value) {
			errorCorrectionLevel = value;
		}
		
		public Pdf417CompactionType GetCompactionType() {
			return CompactionType;
		}
		
		public void SetCompactionType(Pdf417CompactionType value) {
			CompactionType = value;
		}
		
		public bool GetReverseColors() {
			return reverseColors;
		}
		
		public void SetReverseColors(bool value) {
			reverseColors = value;
		}
		
		public int GetRowCount() {
			return Rows;
		}
		
		public double GetAspectRatio() {
			return aspectRatio;
		}
		
		public void SetAspectRatio(double value) {
			aspectRatio = value;
		}
		
		public int GetSegmentIndex() {
			return SegmentIndex;
		}
		
		public void SetSegmentIndex(int value) {
			// Out-of-range indexes fall back to 0 rather than throwing; the segment index fits in
			// five digits.
			if (value < 0 || value > 99998) {
				SegmentIndex = 0;
			} else {
				SegmentIndex = value;
			}
		}
		
		public int GetSegmentCount() {
			return SegmentCount;
		}
		
		public void SetSegmentCount(int value) {
			// A count above 99999 becomes 0, which turns off macro segment output altogether.
			if (value > 99999) {
				SegmentCount = 0;
			} else {
				SegmentCount = value;
			}
		}
		
		public string GetFileIdentifier() {
			return FileIdentifier;
		}
		
		public void SetFileIdentifier(string value) {
			// A value that does not match the pattern is replaced by a fixed default, not
			// rejected.
			if (Regex.IsMatch(value, FileIdentifierPattern)) {
				FileIdentifier = value;
			} else {
				FileIdentifier = ResourceStrings.GetString(2108215238);
			}
		}
		
		#endregion
		public Pdf417Encoder() {
			Encoding = System.Text.Encoding.GetEncoding(ResourceStrings.GetString(2108214064));
			VerticalOffset = 0;
			Rows = 0;
			Columns = 0;
			CompactionType = Pdf417CompactionType.Auto;
			errorCorrectionLevel = Pdf417ErrorCorrection.Level2;
			reverseColors = false;
		}
		
		#region Validations
		internal override void ResetBarCollection() {
			if (GetValueText() == null || GetValueText().Length == 0) {
				throw new BarcodeException(10000);
			}
			if (MatchesCompaction(GetValueText()) == false) {
				throw new BarcodeException(11000);
			}
			base.ResetBarCollection();
			RenderRows();
		}
		
		public bool MatchesCompaction(string value) {
			if (CompactionType == Pdf417CompactionType.Auto || CompactionType == Pdf417CompactionType.Binary) {
				return true;
			}
			string rgx = string.Empty;
			switch (CompactionType) {
				case Pdf417CompactionType.Text:
					rgx = TextCompactionPattern;
					break;
				case Pdf417CompactionType.Numeric:
					rgx = NumericCompactionPattern;
					break;
			}

			return Regex.IsMatch(value, rgx);
		}
		
		#endregion
		#region Drawing
		protected virtual void RenderRows() {
			VerticalOffset = 0;
			SetNarrowBar(GetModuleWidth() * GetWideRatio());
			if (BuildCodewords() == false) {
				throw new BarcodeException(16000);
			}
			int dataCodeWord = 0;
			// Rows are 1-based and each one uses cluster (row-1) mod 3. Every row takes exactly
			// Columns codewords in sequence, so the codeword list must fill Rows*Columns cells.
			for (int row = 1; row <= Rows; row++) {
				SetXPosition(0);
				AddPattern(ResourceStrings.GetString(2108200150), ResourceStrings.GetString(2108214195), GetNarrowBar(), VerticalOffset);
				AddPattern(GetClusterValue(row, GetLeftIndicator(row)), ResourceStrings.GetString(2108214195), GetNarrowBar(), VerticalOffset);
				for (int col = 0; col < Columns; col++) {
					AddPattern(GetClusterValue(row, int.Parse(System.Convert.ToString(Codewords[dataCodeWord]))), ResourceStrings.GetString(2108214195), GetNarrowBar(), VerticalOffset);
					dataCodeWord++;
				}

				if (GetReverseColors() == false) {
					AddPattern(GetClusterValue(row, GetRightIndicator(row)), ResourceStrings.GetString(2108214195), GetNarrowBar(), VerticalOffset);
					AddPattern(ResourceStrings.GetString(2108199717), ResourceStrings.GetString(2108211528), GetNarrowBar(), VerticalOffset);
				} else {
					AddPattern(ResourceStrings.GetString(2108221221), ResourceStrings.GetString(2108200877), GetNarrowBar(), VerticalOffset);
				}

				// Each row advances by one narrow-bar height, so the row height equals
				// GetNarrowBar().
				VerticalOffset += GetNarrowBar();
			}

		}
		
		protected virtual bool BuildCodewords() {
			if (GetValueText() != null && GetValueText().Length > 0) {
				Codewords = new ArrayList();
				switch (CompactionType) {
					case Pdf417CompactionType.Text:
						Codewords.AddRange(EncodeText(GetValueText(), 1));
						break;
					case Pdf417CompactionType.Numeric:
						// 902 latches to numeric compaction; text needs no latch because text is
						// the starting mode.
						Codewords.Add(902);
						Codewords.AddRange(EncodeNumeric(GetValueText(), false));
						break;
					case Pdf417CompactionType.Binary:
						Codewords.AddRange(EncodeBinary(GetValueText()));
						break;
					default:
						Codewords.AddRange(EncodeAuto(GetValueText(), 1));
						ArrayList shortest = new ArrayList();
						shortest.AddRange(Codewords);
						// Tries every fixed compaction that the data allows and keeps the strict
						// minimum. On a tie the automatic result wins, because it was stored
						// first.
						foreach (Pdf417CompactionType type in Enum.GetValues(typeof(Pdf417CompactionType))) {
							Codewords.Clear();
							switch (type) {
								case Pdf417CompactionType.Text:
									if (!Regex.IsMatch(GetValueText(), TextCompactionPattern)) {
										continue;
									}
									Codewords.AddRange(EncodeText(GetValueText(), 1));
									break;
								case Pdf417CompactionType.Numeric:
									if (!Regex.IsMatch(GetValueText(), NumericCompactionPattern)) {
										continue;
									}
									Codewords.Add(902);
									Codewords.AddRange(EncodeNumeric(GetValueText(), false));
									break;
								case Pdf417CompactionType.Binary:
									Codewords.AddRange(EncodeBinary(GetValueText()));
									break;
								case Pdf417CompactionType.Auto:
									continue;
							}

							if (Codewords.Count < shortest.Count) {
								shortest.Clear();
								shortest.AddRange(Codewords);
							}

						}

						Codewords.Clear();
						Codewords.AddRange(shortest);
						// The winning type applies to this build only; the setting stays Auto.
						break;
				}

				if (Codewords.Count > 925) {
					throw new BarcodeException(15000);
				}
				int dataLenCW = Codewords.Count;
				int ecLenCW = GetErrorCorrectionCodewordCount(errorCorrectionLevel);
				if (SegmentCount > 0) {
					int macSectionCW = 0;
					// Macro codewords: the 928 marker, two for the five-digit segment index, one
					// per three identifier digits, and one more (922) on the last segment.
					macSectionCW = 3 + FileIdentifier.Length / 3;
					if (SegmentCount == SegmentIndex + 1) {
						macSectionCW += 1;
					}

					dataLenCW += macSectionCW;
				}

				// Saved before aspectRatio may be reset to 0.5, so a ratio of zero still allows
				// widening the columns when the rows would exceed 90.
				bool dpiOnCalculating = aspectRatio == 0;
				// Sizes outside 1..30 columns or 3..90 rows are treated as unset (0), and each
				// combination of set and unset sizes takes its own branch below.
				Columns = (Columns < 1 || Columns > 30) ? 0 : Columns;
				Rows = (Rows < 3 || Rows > 90) ? 0 : Rows;
				if (Columns == 0 && Rows == 0) {
					if (Columns < 1 || Columns > 30) {
						if (aspectRatio == 0) {
							aspectRatio = 0.5;
						}

						Columns = CalculateColumns(dataLenCW, ecLenCW, System.Convert.ToDouble(GetModuleWidth()), System.Convert.ToDouble(GetNarrowBar()));
					}

					// The 1 is the symbol length descriptor inserted at the front later. For
					// example, 20 data plus 8 check codewords in 4 columns give 29 codewords, so
					// 29/4 rounds up to 8 rows.
					int totalCWs = 1 + dataLenCW + ecLenCW;
					int numRows = totalCWs / Columns;
					if (totalCWs % Columns != 0) {
						numRows++;
					}

					if (numRows < 3) {
						numRows = 3;
					}

					if (numRows > 90) {
						if (dpiOnCalculating) {
							// Adds one column at a time until the rows fit within 90; reaching 30
							// columns without fitting raises an error.
							for (int c = (Columns + 1); c <= 30; c++) {
								numRows = totalCWs / c;
								if (totalCWs % c != 0) {
									numRows++;
								}

								if (numRows <= 90) {
									Columns = c;
									break;
								}

								if (c == 30) {
									throw new BarcodeException(15000);
								}
							}

						} else {
							throw new BarcodeException(15000, ResourceStrings.GetString(2108199733));
						}

					}

					if (numRows > Rows) {
						Rows = numRows;
					}

				} else if (Columns != 0 && Rows == 0) {
					Rows = System.Math.Max(3, (int)System.Math.Ceiling(System.Convert.ToDecimal(dataLenCW + ecLenCW + 1) / System.Convert.ToDecimal(Columns)));
					if (Rows > 90) {
						throw new BarcodeException(15000);
					}
				} else if (Columns == 0 && Rows != 0) {
					Columns = (int)System.Math.Ceiling(System.Convert.ToDecimal(dataLenCW + ecLenCW + 1) / System.Convert.ToDecimal(Rows));
					if (Columns > 30) {
						throw new BarcodeException(15000);
					}
				} else if ((int)System.Math.Ceiling(System.Convert.ToDecimal(dataLenCW + ecLenCW + 1) / System.Convert.ToDecimal(Columns)) > Rows) {
					throw new BarcodeException(15000, ResourceStrings.GetString(2108199756));
				}

				if (Rows * Columns > 928) {
					throw new BarcodeException(15000);
				}

				GetProperties().Add(ResourceStrings.GetString(2108214081), Columns);
				GetProperties().Add(ResourceStrings.GetString(2108214101), Rows);
				GetProperties().Add(ResourceStrings.GetString(2108199818), aspectRatio);
				// Counts every cell except the check codewords, and this includes the length
				// descriptor. Padding with 900 fills the gap between the data and the macro
				// section.
				dataCodewordCount = Columns * Rows - ecLenCW;
				// Inserted at the front so the error correction computed below covers it as the
				// first data codeword.
				Codewords.Insert(0, dataCodewordCount);
				// dataLenCW already includes the macro codewords, so the padding goes before the
				// macro control block, which must come last in the data.
				int numPad = dataCodewordCount - dataLenCW - 1;
				if (numPad > 0) {
					for (int count = 0; count < numPad; count++) {
						Codewords.Add(900);
					}

				}

				if (SegmentCount > 0) {
					Codewords.Add(928);
					Codewords.AddRange(GetSegmentIndexCodewords());
					Codewords.AddRange(ParseFileIdentifier());
					if (SegmentCount == SegmentIndex + 1) {
						Codewords.Add(922);
					}

				}

				// Only data, padding and macro codewords are passed in here; the check codewords
				// are then appended to the same list.
				int[] cwDataCluster = (int[])(Codewords.ToArray(typeof(int)));
				Codewords.AddRange(ComputeErrorCorrection(cwDataCluster, ErrorCorrectionCoefficients, GetErrorCorrectionCodewordCount(errorCorrectionLevel), System.Convert.ToInt32(errorCorrectionLevel)));
				return true;
			}

			return false;
		}
		
		private int CalculateColumns(int dataLenCW, int ecLenCW, double xDimension, double rowHeigth) {
			double rowHeightDbl = aspectRatio;
			// Solves a quadratic for the column count that gives the requested height-to-width
			// ratio. 73 is read as the per-codeword-column weight and 4 as the fixed row overhead,
			// and the total codeword count is scaled by row height over module width.
			double aux = (-(73 * rowHeightDbl - 4) + System.Math.Pow(System.Math.Pow(73 * rowHeightDbl - 4, 2) + 68 * rowHeightDbl * ((dataLenCW + 1 + ecLenCW) * rowHeigth / xDimension), 0.5)) / (34 * rowHeightDbl);
			// Any result that rounds to zero or is negative still yields one column, so the row
			// count that follows never divides by zero.
			if (aux <= 0.5) {
				return 1;
			} else {
				return System.Convert.ToInt32(System.Math.Round(aux, 0));
			}

		}
		
		protected string GetClusterValue(int currRow, int colIndex) {
			int cluster = colIndex;
			int aux = ClusterTables[GetCluster(currRow)][cluster];
			return aux.ToString();
		}
		
		private int GetCluster(int rowIndex) {
			// Rows 1, 2, 3 use clusters 0, 1, 2, then the cycle repeats.
			return (rowIndex - 1) % 3;
		}
		
		private int GetLeftIndicator(int rowIndex) {
			int cluster = GetCluster(rowIndex);
			switch (cluster) {
				case 0:
					// Row indicators encode the row group times 30 plus row count, level or column
					// info. The left and right sides rotate which one they carry, so any three
					// consecutive rows give all three.
					return 30 * ((rowIndex - 1) / 3) + (Rows - 1) / 3;
				case 1:
					return 30 * ((rowIndex - 1) / 3) + (int)errorCorrectionLevel * 3 + (Rows - 1) % 3;
				case 2:
					return 30 * ((rowIndex - 1) / 3) + (Columns - 1);
			}

			return 0;
		}
		
		private int GetRightIndicator(int rowIndex) {
			int cluster = GetCluster(rowIndex);
			switch (cluster) {
				case 0:
					return 30 * ((rowIndex - 1) / 3) + (Columns - 1);
				case 1:
					return 30 * ((rowIndex - 1) / 3) + (Rows - 1) / 3;
				case 2:
					return 30 * ((rowIndex - 1) / 3) + (int)errorCorrectionLevel * 3 + (Rows - 1) % 3;
			}

			return 0;
		}
		
		//'// <summary>
		//'// returns the number of Codewords for the Specified level of error correction
		//'// </summary>
		//'// <param name="level">Specified level of error correction</param>
		//'// <returns>returns the number of Codewords for the Error Correction Level</returns>
		private int GetErrorCorrectionCodewordCount(Pdf417ErrorCorrection level) {
			// The level maps to 2^(level+1) check codewords; Level2 gives 8, and level 8 gives
			// 512.
			int pow = (int)level;
			pow = (pow + 1);
			double powDouble = 2;
			pow = (int)System.Math.Pow(powDouble, pow);
			return pow;
		}
		
		//'// <summary>
		//'// indicates if the specified char is a Text type
		//'// </summary>
		//'// <param name="letter">the char to check</param>
		//'// <returns>True if char is a Text type</returns>
		private bool IsTextByte(byte letter) {
			return (letter >= 32 && letter <= 126) || letter == 9 || letter == 13 || letter == 10;
		}
		
		//'// <summary>
		//'// indicates if the specified char is a Numeric type
		//'// </summary>
		//'// <param name="letter">the char to check</param>
		//'// <returns>True if char is a Numeric type</returns>
		private bool IsDigitByte(byte letter) {
			if (letter >= 48 && letter <= 57) {
				return true;
			} else {
				return false;
			}

		}
		
		//'// <summary>
		//'// combines two text values into one code word
		//'// </summary>
		//'// <param name="left">left number</param>
		//'// <param name="right">right number</param>
		//'// <returns>returns the combined code word</returns>
		private int CombineTextValues(int left, int right) {
			int leftDim = left;
			int leftNum = leftDim * 30;
			int rightNum = right;
			int leftCodeWord = leftNum + rightNum;
			return leftCodeWord;
		}
		
		#region Text Compaction
		protected int[] EncodeText(string value, int initialTC) {
			int[] codeWords = EncodeText(GetBytes(value), initialTC);
			return codeWords;
		}
		
		protected int[] EncodeText(byte[] value, int initialTC) {
			ArrayList codeWords = new ArrayList();
			int lastTC = -1;
			int currTC = initialTC;
			byte curByte = 0;
			int codeWord = 0;
			for (int count = 0; count < value.Length; count++) {
				curByte = value[count];
				codeWord = GetTextValue(curByte, currTC);
				if (codeWord >= 0) {
					codeWords.Add(codeWord);
					continue;
				}
				// The byte does not fit the current submode, so a shift or latch is chosen from
				// the submode that does hold it (1 upper, 2 lower, 3 mixed, 4 punctuation).
				lastTC = GetTextSubmode(curByte);
				if (lastTC == 3) {
					if (IsPunctuationChar(curByte)) {
						if (count + 1 < value.Length) {
							switch (currTC) {
								case 1:
									// A single punctuation byte followed by a character of the
									// current submode is handled with a one-character shift (29)
									// rather than a latch away from it.
									if (IsUpperChar(value[count + 1])) {
										lastTC = 4;
									}
									break;
								case 2:
									if (IsLowerChar(value[count + 1])) {
										lastTC = 4;
									}
									break;
							}

						}

					}

				}

				if(lastTC!=-1){
					codeWord = GetTextValue(curByte,lastTC);
					switch(currTC){
						case 1:
							switch(lastTC){
								case 2:
									codeWords.Add(27);
									currTC=lastTC;
									break;
								case 3:
									codeWords.Add(28);
									currTC=lastTC;
									break;
								// Shift 29 leaves currTC unchanged, so the next byte is read in
								// the old submode again.
								case 4:
									codeWords.Add(29);
									break;
							}

							break;
						case 2:
							switch(lastTC){
								case 1:
									codeWords.Add(27);
									break;
								case 3:
									codeWords.Add(28);
									currTC=lastTC;
									break;
								case 4:
									codeWords.Add(29);
									break;
							}

							break;
						case 3:
							switch(lastTC){
								case 1:
									codeWords.Add(28);
									currTC=lastTC;
									break;
								case 2:
									codeWords.Add(27);
									currTC=lastTC;
									break;
								case 4:
									int minValue = 29;
									if(count+1<value.Length){
										// Latches to punctuation with 25 only if the next byte is
										// punctuation too; otherwise a one-character shift 29 is
										// used.
										if(GetTextSubmode(value[count+1])==lastTC){
											minValue=25;
											currTC=lastTC;
										}
									}

									codeWords.Add(minValue);
									break;
							}

							break;
						case 4:
							switch(lastTC){
								case 1:
									codeWords.Add(29);
									currTC=lastTC;
									break;
								// Punctuation cannot latch straight to lower or mixed, so it first
								// returns to upper with 29.
								case 2:
									codeWords.Add(29);
									codeWords.Add(27);
									currTC=2;
									break;
								case 3:
									codeWords.Add(29);
									codeWords.Add(28);
									currTC=3;
									break;
							}

							break;
					}

					codeWords.Add(codeWord);
				}
			}

			// Text values are paired two per codeword, so an odd count is padded with 29 (a
			// punctuation shift) as filler.
			if (codeWords.Count % 2 != 0) {
				codeWords.Add(29);
			}

			int[] aux = new int[codeWords.Count / 2];
			int index = 0;
			for (int count = 0; count < codeWords.Count; count += 2) {
				aux[index] = CombineTextValues(int.Parse(System.Convert.ToString(codeWords[count])), int.Parse(System.Convert.ToString(codeWords[count + 1])));
				index++;
			}

			// The final submode is kept for the caller; EncodeAuto resets it to 1 when it leaves
			// text mode.
			textSubmode = currTC;
			return aux;
		}
		
		private byte[] GetBytes(string value) {
			return Encoding.GetBytes(value);
		}
		
		private byte[] ExtractDigits(byte[] value) {
			ArrayList onlyNum = new ArrayList();
			byte currByte = 0;
			for (int count = 0; count < value.Length; count++) {
				currByte = value[count];
				if (currByte >= 48 && currByte <= 57) {
					onlyNum.Add(currByte);
				}

			}

			return (byte[])(onlyNum.ToArray(typeof(byte)));
		}
		
		private int GetTextValue(byte letter, int currTC) {
			int codeWord = -1;
			switch (currTC) {
				case 1:
					if (IsUpperChar(letter)) {
						codeWord = GetUpperValue(letter);
					}
					break;
				case 2:
					if (IsLowerChar(letter)) {
						codeWord = GetLowerValue(letter);
					}
					break;
				case 3:
					if (IsMixedChar(letter)) {
						codeWord = GetMixedValue(letter);
					}
					break;
				case 4:
					if (IsPunctuationChar(letter)) {
						codeWord = GetPunctuationValue(letter);
					}
					break;
			}

			return codeWord;
		}
		
		private int GetTextSubmode(byte letter) {
			if (IsUpperChar(letter)) {
				return 1;
			}
			if (IsLowerChar(letter)) {
				return 2;
			}
			if (IsMixedChar(letter)) {
				return 3;
			}
			if (IsPunctuationChar(letter)) {
				return 4;
			}
			return -1;
		}
		
		private bool IsUpperChar(byte letter) {
			if ((letter >= 65 && letter <= 90) || letter == 32) {
				return true;
			} else {
				return false;
			}

		}
		
		private bool IsLowerChar(byte letter) {
			if ((letter >= 97 && letter <= 122) || letter == 32) {
				return true;
			} else {
				return false;
			}

		}
		
		private bool IsMixedChar(byte letter) {
			char tmp = (char)letter;
			return ResourceStrings.GetString(2108199906).IndexOf(tmp) > -1 || letter == 32;
		}
		
		private bool IsPunctuationChar(byte letter) {
			char tmp = (char)letter;
			return ResourceStrings.GetString(2108199874).IndexOf(tmp) > -1;
		}
		
		private int GetUpperValue(byte letter) {
			//'// include 'SPACE'
			if ((letter >= 65 && letter <= 90)) {
				return (letter - 65);
			} else {
				return 26;
			}

		}
		
		private int GetLowerValue(byte letter) {
			if ((letter >= 97 && letter <= 122)) {
				return (letter - 97);
			} else {
				return 26;
			}

		}
		
		private int GetMixedValue(byte letter) {
			if ((letter >= 48 && letter <= 57)) {
				return (letter - 48);
			}
			//' &
			if (letter == 38) {
				return 10;
			}
			//'// carriage return
			if (letter == 13) {
				return 11;
			}
			//'// tab
			if (letter == 9) {
				return 12;
			}
			//'// ,
			if (letter == 44) {
				return 13;
			}
			//'// :
			if (letter == 58) {
				return 14;
			}
			//'// #
			if (letter == 35) {
				return 15;
			}
			//'// -
			if (letter == 45) {
				return 16;
			}
			//'// .
			if (letter == 46) {
				return 17;
			}
			//'// $
			if (letter == 36) {
				return 18;
			}
			//'// /
			if (letter == 47) {
				return 19;
			}
			//'// +
			if (letter == 43) {
				return 20;
			}
			//'// %
			if (letter == 37) {
				return 21;
			}
			//'// *
			if (letter == 42) {
				return 22;
			}
			//'// =
			if (letter == 61) {
				return 23;
			}
			//'// ^
			if (letter == 94) {
				return 24;
			}
			return 26;
		}
		
		private int GetPunctuationValue(byte letter) {
			//'// ;
			if (letter == 59) {
				return 0;
			}
			//'// <
			if (letter == 60) {
				return 1;
			}
			//'// >
			if (letter == 62) {
				return 2;
			}
			//'// @
			if (letter == 64) {
				return 3;
			}
			//'// [
			if (letter == 91) {
				return 4;
			}
			//'// \
			if (letter == 92) {
				return 5;
			}
			//'// ]
			if (letter == 93) {
				return 6;
			}
			//'// _
			if (letter == 95) {
				return 7;
			}
			//'// `
			if (letter == 96) {
				return 8;
			}
			//'// ~
			if (letter == 126) {
				return 9;
			}
			//'// !
			if (letter == 33) {
				return 10;
			}
			//'// CR
			if (letter == 13) {
				return 11;
			}
			//'// TAB
			if (letter == 9) {
				return 12;
			}
			//'// ,
			if (letter == 44) {
				return 13;
			}
			//'// :
			if (letter == 58) {
				return 14;
			}
			//'// newLine
			if (letter == 10) {
				return 15;
			}
			//'// -
			if (letter == 45) {
				return 16;
			}
			//'// .
			if (letter == 46) {
				return 17;
			}
			//'// $
			if (letter == 36) {
				return 18;
			}
			//'// /
			if (letter == 47) {
				return 19;
			}
			//'// "
			if (letter == 34) {
				return 20;
			}
			//'// |
			if (letter == 124) {
				return 21;
			}
			//'// *
			if (letter == 42) {
				return 22;
			}
			//'// (
			if (letter == 40) {
				return 23;
			}
			//'// )
			if (letter == 41) {
				return 24;
			}
			//'// ?
			if (letter == 63) {
				return 25;
			}
			//'// {
			if (letter == 123) {
				return 26;
			}
			//'// }
			if (letter == 125) {
				return 27;
			}
			return 28;
		}
		#endregion
		#region Byte Compaction
		//'// <summary>
		//'// converts 6 bytes into base 900
		//'// </summary>
		//'// <param name="bytes">the bytes to convert to 5 code words</param>
		private int[] ConvertBytesToBase900(byte[] bytes) {
			int[] aux = new int[5];
			// Six bytes form a 48-bit value below 2^48, which fits in a long and in five base-900
			// digits because 900^5 is larger than 2^48; the double product is exact at this size.
			long s = (long)((bytes[0] * System.Math.Pow(256, 5)) + (bytes[1] * System.Math.Pow(256, 4)) + (bytes[2] * System.Math.Pow(256, 3)) + (bytes[3] * System.Math.Pow(256, 2)) + (bytes[4] * 256) + bytes[5]);
			for (int count = 0; count < 5; count++) {
				aux[count] = (int)(s % 900);
				s /= 900;
			}

			// Digits come out least significant first, so they are reversed to put the most
			// significant codeword first.
			Array.Reverse(aux);
			return aux;
		}
		
		//'// <summary>
		//'// convetr the specified string in byte codeWord 
		//'// </summary>
		//'// <param name="value">data to convert to code Words</param>
		//'// <returns>byte code words</returns>
		protected int[] EncodeBinary(string value) {
			int[] num = EncodeBinary(GetBytes(value));
			return num;
		}
		
		//'// <summary>
		//'// convert into code words based on byte compaction
		//'// </summary>
		//'// <param name="value">value to convert</param>
		//'// <returns>code words</returns>
		protected int[] EncodeBinary(byte[] value) {
			ArrayList codeWords = new ArrayList();
			// Latch 924 is chosen only when the length is an exact multiple of six, so every byte
			// goes through the six-to-five packing; otherwise 901 is used and the leftover bytes
			// follow one codeword each.
			if (value.Length % 6 == 0) {
				codeWords.Add(924);
			} else {
				codeWords.Add(901);
			}

			int bytesIndex = 0;
			if (value.Length >= 6) {
				ArrayList bytesRead = new ArrayList();
				for (int count = 0; count < value.Length; count++) {
					bytesRead.Add(value[count]);
					if ((count + 1) % 6 == 0) {
						codeWords.AddRange(ConvertBytesToBase900((byte[])(bytesRead.ToArray(typeof(byte)))));
						bytesRead.Clear();
						bytesIndex += 6;
					}

				}

			}

			// Covers the tail of fewer than six bytes, and all bytes when the input is shorter
			// than six; each one is written as its own value in 0..255.
			if (value.Length - bytesIndex > 0) {
				for (int count = bytesIndex; count < value.Length; count++) {
					codeWords.Add((int)value[count]);
				}

			}

			return (int[])(codeWords.ToArray(typeof(int)));
		}
		#endregion
		#region Numeric compaction
		//'// <summary>
		//'// encodes the specified value in numeric code words
		//'// </summary>
		//'// <param name="value">data to convert in code words</param>
		//'// <returns>array of integer codewords</returns>
		protected int[] EncodeNumeric(string value, bool onlyNum) {
			int[] num = EncodeNumeric(GetBytes(value), onlyNum);
			return num;
		}
		
		//'// <summary>
		//'// econdes the specified value or the numerical values of the value into code words
		//'// </summary>
		//'// <param name="value">the data to convert</param>
		//'// <param name="onlyNum">flag indicating that only the numerical vaules of the value will be invoked</param>
		//'// <returns>array of integer codewords</returns>
		protected int[] EncodeNumeric(byte[] value, bool onlyNum) {
			//'// numeric
			byte[] data = null;
			if (onlyNum) {
				data = ExtractDigits(value);
			} else {
				data = value;
			}

			if (data.Length == 0) {
				return null;
			}

			ArrayList codeWords = new ArrayList();
			int len = data.Length;
			int index = 0;
			for (int count = 0; count < len; count += 44) {
				index = (len - count) < 44 ? (len - count) : 44;
				byte[] byteGroup = new byte[index];
				Array.Copy(data, count, byteGroup, 0, index);
				codeWords.AddRange(EncodeNumericGroup(byteGroup, false));
			}

			return (int[])(codeWords.ToArray(typeof(int)));
		}
		
		//'// <summary>
		//'// encodes the specified value or the numerical values of the value into code words
		//'// </summary>
		//'// <param name="group">the value to convert</param>
		//'// <param name="onlyNum">flag indicating that only the numerical vaules of the value will be invoked</param>
		//'// <returns>array of integer codewords</returns>
		private int[] EncodeNumericGroup(byte[] group, bool onlyNum) {
			byte[] data;
			if (onlyNum) {
				data = ExtractDigits(group);
			} else {
				data = group;
			}

			if (data.Length == 0) {
				return null;
			}

			// One slot per full group of three digits plus one; 44 digits give 15 codewords, which
			// is why EncodeNumeric cuts the input into chunks of at most 44 digits.
			int[] codeWords = new int[((int)(System.Math.Floor(System.Convert.ToDouble(data.Length / 3))) + 1)];
			int current = 0;
			//'// index of a necessary codeWord for encode data. It is (int)(data.Length / 3). 
			//'// In anoter words, it is the position where write the necessary codeWord. 
			int index = data.Length / 3;
			// The leading 1 is prepended before the digits, so leading zeros survive: "007" is
			// encoded as the number 1007 in base 900, giving codewords 1 and 107.
			codeWords[current + index] = 1;
			//'// actually encoding begins here
			for (int count = 0; count < data.Length; count++) {
				//'// iterator for codeWords
				int iIndex = index;
				//'// it try to see the block of numerical characters
				for (; iIndex >= 0; iIndex--) {
					//'// move up the numbers of the specified codeWord 
					codeWords[current + iIndex] *= 10;
				}

				//'// finally, assign the necessary numeric values
				codeWords[current + index] += System.Convert.ToInt32(data[count]) - 48;
				//'// iterator for codeWords
				iIndex = index;
				// Carries each slot above 899 into the slot before it, keeping every codeword
				// within 0..899 while the whole array stays one base-900 number.
				for (; iIndex > 0; iIndex--) {
					codeWords[current + iIndex - 1] += codeWords[current + iIndex] / 900;
					codeWords[current + iIndex] %= 900;
				}

			}

			return codeWords;
		}
		#endregion
		#region Helpers
		//'// <summary>
		//'// encodes the specified text in code words
		//'// </summary>
		//'// <param name="value">data to encoding</param>
		//'// <returns>code words</returns>
		protected int[] EncodeAuto(string value, int initTC) {
			int[] num = EncodeAuto(GetBytes(value), initTC);
			return num;
		}
		
		//'// <summary>
		//'// splits the data in letters, numbers, etc, to encode its in several techniques
		//'// </summary>
		//'// <param name="value">array of bytes that reresent the specified data</param>
		//'// <returns>code words</returns>
		protected int[] EncodeAuto(byte[] value, int initTC) {
			ArrayList codeWords = new ArrayList();
			int currTC = initTC;
			textSubmode = 1;
			int length = value.Length;
			byte[] subGroup = null;
			int numOfAlphas = 0;
			int countDigits = 0;
			int byteCount = 0;
			//'// read the characters, checking its type
			for (int count = 0; count < length; ) {
				//'// count numeric chars
				numOfAlphas = CountDigits(ref value, count);
				// Runs of 13 or more digits switch to numeric compaction, since shorter runs are
				// cheaper left in text.
				if (numOfAlphas >= 13) {
					codeWords.Add(902);
					currTC = 3;
					textSubmode = 1;
					//'// define a size for new sub-array
					subGroup = new byte[numOfAlphas];
					//'// fill the new sub-array
					Array.Copy(value, count, subGroup, 0, numOfAlphas);
					//'// add code words of a determinate characters (numeric)
					codeWords.AddRange(EncodeNumeric(subGroup, false));
					//'// fast forward while the next characters are numerical
					count += numOfAlphas;
					continue;
				}

				//'// check this condition if the previous condition was false
				countDigits = CountTextChars(ref value, count);
				if (countDigits >= 5) {
					//'// it needs to be defined with 900 each time a type change is made
					if (currTC != 1) {
						codeWords.Add(900);
						currTC = 1;
						textSubmode = 1;
					}

					//'// define a size for new sub-array
					subGroup = new byte[countDigits];
					//'// fill the new sub-array
					Array.Copy(value, count, subGroup, 0, countDigits);
					//'// add code words of a determinate characters (text)
					codeWords.AddRange(EncodeText(subGroup, textSubmode));
					//'// fast forward while the next characters are text type (letters, "spaces", etc)
					count += countDigits;
					continue;
				}

				//'// check the number of bytes to compact
				byteCount = CountBinaryChars(ref value, count);
				// A lone byte while in text mode uses the one-byte shift 913, so text mode
				// continues after it.
				if (byteCount == 1 && currTC == 1) {
					codeWords.Add(913);
					codeWords.Add((int)value[count]);
				} else {
					currTC = 2;
					textSubmode = 1;
					//'// define a size for new sub-array
					subGroup = new byte[byteCount];
					//'// fill the new sub-array
					Array.Copy(value, count, subGroup, 0, byteCount);
					//'// add code words of a determinate characters (bytes)
					codeWords.AddRange(EncodeBinary(subGroup));
				}

				//'// fast forward while the next characters are bytes
				count += byteCount;
			}

			return (int[])(codeWords.ToArray(typeof(int)));
		}
		
		//'// <summary>
		//'// count the numeric values
		//'// </summary>
		//'// <param name="value">collection of data</param>
		//'// <param name="startIndex">index where start to count</param>
		//'// <returns>return the number of numerical characters in the current position</returns>
		private int CountDigits(ref byte[] value, int startIndex) {
			int length = value.Length;
			int numCount = 0;
			for (int count = startIndex; count < length; count++) {
				if (!IsDigitByte(value[count])) {
					break;
				}
				numCount++;
			}

			return numCount;
		}
		
		//'// <summary>
		//'// count the alpha + numeric values. The seccond is to try to find some numeric values in the block of the alpha
		//'// </summary>
		//'// <param name="value">collection of data</param>
		//'// <param name="startIndex">index where start to count</param>
		//'// <returns>return the number of alpha and numeric characters in the current position</returns>
		private int CountTextChars(ref byte[] value, int startIndex) {
			int length = value.Length;
			//'// counter for alphas + digits
			int countAlphaNum = 0;
			//'// counter for only digits
			int countDigits = 0;
			for (int count = startIndex; count < length; count++) {
				if (!IsTextByte(value[count])) {
					break;
				} else if (IsDigitByte(value[count])) {
					countDigits++;
				} else {
					countDigits = 0;
				}

				//'// numeric + alpha
				countAlphaNum++;
				//'// a run of 13 numerics ends the block
				if (countDigits == 13) {
					// The 13 trailing digits are given back, so the text block ends before them
					// and they start a numeric block.
					countAlphaNum -= 13;
					break;
				}

			}

			return countAlphaNum;
		}
		
		//'// <summary>
		//'// count the numeric + alpha + other alpha values.
		//'// </summary>
		//'// <param name="value">collection of data</param>
		//'// <param name="startIndex">index where start to count</param>
		//'// <returns>return the number of numerical + alpha + other alpha characters in the current position</returns>
		private int CountBinaryChars(ref byte[] value, int startIndex) {
			int length = value.Length;
			int acuum = 0;
			//'// counter for alpha
			int countAlpha = 0;
			//'// counter for only digits
			int countDigits = 0;
			for (int count = startIndex; count < length; count++) {
				acuum++;
				//'// special condition for Alphabetic characters
				if (IsTextByte(value[count])) {
					countAlpha++;
					if (IsDigitByte(value[count])) {
						countDigits++;
					} else {
						countDigits = 0;
					}

				} else {
					countAlpha = 0;
					countDigits = 0;
				}

				//'// there are a new defined block of characters. 
				//'// five text characters will define this 
				if (countAlpha >= 5 && countDigits == 0) {
					//'// substract the number of alphas (...)
					acuum -= countAlpha;
					//'// exit the loop
					break;
				}

				//'// there are a new defindes block of characters. 
				//'// the max value is 13 num chars.
				//'// write the chars in numeric compaction 
				if (countDigits == 13) {
					acuum -= 13;
					break;
				}

			}

			return acuum;
		}
		#endregion
		#endregion
		#region Reed-Solomon
		public int[] ComputeErrorCorrection(int[] cw, int[][] eccLevels, int numECCW, int levelECC) {
			int[] ecc;
			//'num error codes codewords
			int numErrorCoef = numECCW;
			int selectedLevelECC = levelECC;
			ecc = new int[numErrorCoef];
			int current = 0;
			int tmpCoef = 0;
			int y = 0;
			int z = 0;
			//'// each cw
			for (int x = 0; x < cw.Length; x++) {
				// Divides the data polynomial by the generator chosen by the level, keeping
				// remainders modulo 929; ecc holds the running remainder with its highest term in
				// the last slot.
				tmpCoef = (cw[x] + ecc[numErrorCoef - 1]) % 929;
				for (y = numErrorCoef - 1; y >= 0; y--) {
					current = (tmpCoef * eccLevels[selectedLevelECC][y]) % 929;
					z = (929 - current);
					if (y == 0) {
						ecc[y] = z % 929;
					} else {
						ecc[y] = (ecc[y - 1] + z) % 929;
					}

				}

			}

			// Turns each nonzero remainder into its additive inverse modulo 929; zero stays zero
			// because 929 itself is not a valid codeword.
			for (y = 0; y < numErrorCoef; y++) {
				if (ecc[y] != 0) {
					ecc[y] = (929 - ecc[y]);
				}

			}

			// Reversed so the highest-order check codeword is emitted first, right after the data.
			Array.Reverse(ecc);
			return ecc;
		}
		#endregion		
		#region Macro PDF417
		protected int[] ParseFileIdentifier() {
			if (FileIdentifier != null && FileIdentifier.Length > 0) {
				// Each three-digit group becomes one codeword; any trailing one or two characters
				// would make Substring throw, so the identifier is expected to be a multiple of
				// three.
				int[] aux = new int[(FileIdentifier.Length / 3)];
				int index = 0;
				for (int count = 0; count < FileIdentifier.Length; count += 3) {
					aux[index] = int.Parse(FileIdentifier.Substring(count, 3));
					index++;
				}

				return aux;
			}

			return null;
		}
		
		protected int[] GetSegmentIndexCodewords() {
			// Padded to five digits, so the numeric encoding always yields the same two codewords.
			string value = SegmentIndex.ToString().PadLeft(5, '0');
			int[] codeWords = EncodeNumeric(value, false);
			return codeWords;
		}
		
		#endregion
		public override bool IsValid() {
			return true;
		}
		
	}
}
