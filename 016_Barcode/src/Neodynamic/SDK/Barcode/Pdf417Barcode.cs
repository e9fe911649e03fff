/*
 * Turns the barcode text into a PDF417 symbol description. Validate checks the text and then calls
 * BuildLayout, which calls EncodeCodewords. EncodeCodewords converts the text to bytes with the
 * configured encoding and compacts them into codewords using text, numeric or byte rules; Auto
 * mode keeps the shortest result. It then fixes the row and column counts, prepends the length
 * descriptor, appends padding, an optional macro block and error-correction codewords. BuildLayout
 * reads that list row by row and emits bar patterns chosen by row cluster. The encoders share
 * Codewords, RowCount, ColumnCount, aspectRatio and the running text submode.
 */
using System;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace Neodynamic.SDK.Barcode
{
	internal class Pdf417Barcode : BarcodeBase
	{
		#region "Constant and Fields"
	
		/// <summary>
		/// Indexed first by the numeric error-correction level and then by term position;
		/// ComputeErrorCorrection reads entries 0 to 2^(level+1)-1 of the chosen row.
		/// </summary>
		protected static int[][] ErrorCorrectionCoefficients;
		/// <summary>
		/// Indexed as [cluster][codeword value], with cluster 0 to 2 taken from the row number;
		/// FormatClusterValue turns the entry into the pattern string passed to AddPattern.
		/// </summary>
		protected static int[][] CodewordTable;
	
		/// <summary>
		/// Zero means "compute it". EncodeCodewords accepts 3..90 rows and 1..30 columns and resets
		/// any other value to 0 before computing the layout.
		/// </summary>
		protected int RowCount;
		protected int ColumnCount;

		protected Pdf417CompactionType CompactionType;
		private Pdf417ErrorCorrection errorCorrection;
		/// <summary>
		/// Vertical offset of the row being drawn; reset at the start of each layout and advanced
		/// by one bar height per row.
		/// </summary>
		protected double CurrentPosition;
		private bool simpleLayout;
		/// <summary>
		/// Rows times columns minus error-correction codewords. This count includes the length
		/// descriptor, padding and any macro block, and the value itself is written as the first
		/// codeword.
		/// </summary>
		private int dataCodewordCount;
		/// <summary>
		/// After EncodeCodewords this holds exactly RowCount * ColumnCount entries: descriptor,
		/// data, pads, macro block, then correction codewords. BuildLayout consumes them in
		/// row-major order.
		/// </summary>
		protected ArrayList Codewords;

		protected static string TextModeRegex;
		protected static string NumericModeRegex;
		internal static string ValidationPattern;

		protected int FileId;
		protected int SegmentIndex;
		protected string SegmentData;
		/// <summary>
		/// Width-to-height target used by CalculateColumns. A value of 0 means automatic: it is
		/// replaced by 0.5, and the column count may then grow when the symbol would exceed 90
		/// rows.
		/// </summary>
		private double aspectRatio;
		protected Encoding TextEncoding;
		protected string EncodingName;
		/// <summary>
		/// Current text submode (1 alpha, 2 lower, 3 mixed, 4 punctuation). EncodeText stores the
		/// submode it ends in, so EncodeAuto can continue a later text run without latching again.
		/// </summary>
		private int textSubMode;
		
		#endregion "Constant and Fields"
		
		#region Ctor
		public Pdf417Barcode()
		{
			this.SegmentData = string.Empty;
			this.aspectRatio = 0.5;
			this.EncodingName = ResourceStrings.bqj(-1709359776);
			this.textSubMode = 1;
			this.TextEncoding = Encoding.GetEncoding(ResourceStrings.bqj(-1709359776));
			
			this.CurrentPosition = 0;
			this.RowCount = 0;
			this.ColumnCount = 0;
			this.CompactionType = Pdf417CompactionType.Auto;
			this.errorCorrection = Pdf417ErrorCorrection.Level2;
			this.simpleLayout = false;
		}

		#endregion Ctor
		
		#region Properties
	
		public string GetEncodingName() 
		{
			return this.EncodingName;
		}
	
		/// <summary>
		/// Tries the value as an encoding name, then as a numeric code page, then falls back to the
		/// default encoding. EncodingName keeps the caller's value even when the fallback is used.
		/// </summary>
		public void SetEncodingName(string value) 
		{
			this.EncodingName = value;
			try 
			{
				this.TextEncoding = Encoding.GetEncoding(value);
			}
			catch 
			{
				try 
				{
					Encoding encoding = Encoding.GetEncoding(int.Parse(value));
					this.TextEncoding = encoding;
					return;
				}
				catch 
				{
					this.TextEncoding = Encoding.GetEncoding(ResourceStrings.bqj(-1709359776));
				}
			}
		}	
		
		public int GetRowCount() 
		{
			return this.RowCount;
		}
	
		public void SetRowCount(int value) 
		{
			this.RowCount = value;
		}
	
		public int GetColumnCount() 
		{
			return this.ColumnCount;
		}
	
		public void SetColumnCount(int value) 
		{
			this.ColumnCount = value;
		}
	
		public Pdf417ErrorCorrection GetErrorCorrection() 
		{
			return this.errorCorrection;
		}
	
		public void SetErrorCorrection(Pdf417ErrorCorrection value) 
		{
			this.errorCorrection = value;
		}
	
		public Pdf417CompactionType GetCompactionType() 
		{
			return this.CompactionType;
		}
	
		public void SetCompactionType(Pdf417CompactionType value) 
		{
			this.CompactionType = value;
		}
	
		public bool GetSimpleLayoutFlag() 
		{
			return this.simpleLayout;
		}
	
		public void SetSimpleLayoutFlag(bool value) 
		{
			this.simpleLayout = value;
		}
	
		public int ReadRowCount() 
		{
			return this.RowCount;
		}

	    /// <summary>
	    /// Returns aspectRatio, the ratio CalculateColumns uses to pick the column count, despite
	    /// the method name.
	    /// </summary>
	    public double GetErrorCorrectionRatio() 
		{
			return this.aspectRatio;
		}
	
		public void SetErrorCorrectionRatio(double value) 
		{
			this.aspectRatio = value;
		}
	
		public int GetFileId() 
		{
			return this.FileId;
		}
	
		public void SetFileId(int value) 
		{
			// Values outside 0..99998 are stored as 0 rather than rejected.
			if (value < 0 || value > 99998) 
			{
				this.FileId = 0;
				return; 
			}
			this.FileId = value;
		}
	
		public int GetSegmentIndex() 
		{
			return this.SegmentIndex;
		}
	
		public void SetSegmentIndex(int value) 
		{
			// Only the upper bound is checked. Any index of 0 or below leaves out the macro block,
			// because EncodeCodewords adds it only when SegmentIndex > 0.
			if (value > 99999) 
			{
				this.SegmentIndex = 0;
				return;
			}
			this.SegmentIndex = value;
		}
	
		public string GetSegmentData() 
		{
			return this.SegmentData;
		}
	
		public void SetSegmentData(string value) 
		{
			// Data that fails ValidationPattern is replaced by a fixed resource value.
			// ParseSegmentData later reads it three characters at a time.
			if (Regex.IsMatch(value, Pdf417Barcode.ValidationPattern)) 
			{
				this.SegmentData = value;
				return;
			}
			this.SegmentData = ResourceStrings.bqj(-1709360746);
		}
		
		#endregion
		
		#region Methods
		/// <summary>
		/// The checks run in this order: non-empty text, the compaction check, then the base
		/// checks. BuildLayout runs last, so a symbol that cannot fit also surfaces as an exception
		/// from Validate.
		/// </summary>
		internal override void Validate()
		{
			if (this.GetText() == null || this.GetText().Length == 0) 
			{
				throw new BarcodeException(10000);
			}
			if (!this.CanEncodeWithCompaction(this.GetText())) 
			{
				throw new BarcodeException(11000);
			}
			base.Validate();
			this.BuildLayout();
		}
		
		/// <summary>
		/// Auto and Binary accept any text. Text and Numeric must match their regex. Any other
		/// compaction value leaves the pattern empty, which matches everything.
		/// </summary>
		public bool CanEncodeWithCompaction(string value) 
		{
			if (this.CompactionType == Pdf417CompactionType.Auto || this.CompactionType == Pdf417CompactionType.Binary) 
			{
				return true;
			}
			string pattern = string.Empty;
			Pdf417CompactionType compaction = this.CompactionType;
			if (compaction != Pdf417CompactionType.Text) 
			{
				if (compaction == Pdf417CompactionType.Numeric) 
				{
					pattern = Pdf417Barcode.NumericModeRegex;
				}
			}
			else 
			{
				pattern = Pdf417Barcode.TextModeRegex;
			}
			return Regex.IsMatch(value, pattern);
		}
	
		/// <summary>
		/// Bar height is bar width times the bar ratio. Each row emits a start pattern, a left row
		/// indicator and ColumnCount codewords. Full layout then adds a right indicator and a
		/// closing pattern. With the simple-layout flag, those two are replaced by one different
		/// closing pattern.
		/// </summary>
		protected virtual void BuildLayout()
		{
			this.CurrentPosition = 0;
			this.SetBarHeight(this.GetBarWidth() * this.GetBarRatio());
			if (!this.EncodeCodewords())
			{
				throw new BarcodeException(16000);
			}
			// Shared across rows, so codeword k lands in row k / ColumnCount + 1. This relies on
			// EncodeCodewords having filled exactly RowCount * ColumnCount entries.
			int codewordIndex = 0;
			for (int row = 1; row <= this.RowCount; row++)
			{
				this.SetCursorX(0);
				this.AddPattern(ResourceStrings.bqj(-1709348146), ResourceStrings.bqj(-1709359645), this.GetBarHeight(), this.CurrentPosition);
				this.AddPattern(this.FormatClusterValue(row, this.GetLeftRowIndicator(row)), ResourceStrings.bqj(-1709359645), this.GetBarHeight(), this.CurrentPosition);
				for (int column = 0; column < this.ColumnCount; column++)
				{
					this.AddPattern(this.FormatClusterValue(row, (int)this.Codewords[codewordIndex]), ResourceStrings.bqj(-1709359645), this.GetBarHeight(), this.CurrentPosition);
					codewordIndex++;
				}
				if (!this.GetSimpleLayoutFlag())
				{
					this.AddPattern(this.FormatClusterValue(row, this.GetRightRowIndicator(row)), ResourceStrings.bqj(-1709359645), this.GetBarHeight(), this.CurrentPosition);
					this.AddPattern(ResourceStrings.bqj(-1709348163), ResourceStrings.bqj(-1709361384), this.GetBarHeight(), this.CurrentPosition);
				}
				else
				{
					this.AddPattern(ResourceStrings.bqj(-1709371034), ResourceStrings.bqj(-1709348571), this.GetBarHeight(), this.CurrentPosition);
				}
				this.CurrentPosition += this.GetBarHeight();
			}
		}
		
		protected virtual bool EncodeCodewords()
		{
			if (this.GetText() != null && this.GetText().Length > 0)
			{
				this.Codewords = new ArrayList();
				// Text needs no leading latch here, while Numeric starts with 902 and EncodeBinary
				// writes its own 901 or 924.
				switch (this.CompactionType)
				{
					case Pdf417CompactionType.Text:
						this.Codewords.AddRange(this.EncodeText(this.GetText(), 1));
						break;
					case Pdf417CompactionType.Numeric:
						this.Codewords.Add(902);
						this.Codewords.AddRange(this.EncodeNumeric(this.GetText(), false));
						break;
					case Pdf417CompactionType.Binary:
						this.Codewords.AddRange(this.EncodeBinary(this.GetText()));
						break;
					default:
					{
						// Auto encodes once with the mixed-mode encoder, then tries each single
						// mode the text qualifies for. Only a strictly shorter list replaces the
						// kept one, so on a tie the mixed-mode result wins.
						this.Codewords.AddRange(this.EncodeAuto(this.GetText(), 1));
						ArrayList bestCodewords = new ArrayList();
						bestCodewords.AddRange(this.Codewords);
						foreach (object item in Enum.GetValues(typeof(Pdf417CompactionType)))
						{
							Pdf417CompactionType candidate = (Pdf417CompactionType)item;
							this.Codewords.Clear();
							switch (candidate)
							{
								case Pdf417CompactionType.Text:
									if (!Regex.IsMatch(this.GetText(), Pdf417Barcode.TextModeRegex))
									{
										continue;
									}
									this.Codewords.AddRange(this.EncodeText(this.GetText(), 1));
									break;
								case Pdf417CompactionType.Numeric:
									if (!Regex.IsMatch(this.GetText(), Pdf417Barcode.NumericModeRegex))
									{
										continue;
									}
									this.Codewords.Add(902);
									this.Codewords.AddRange(this.EncodeNumeric(this.GetText(), false));
									break;
								case Pdf417CompactionType.Binary:
									this.Codewords.AddRange(this.EncodeBinary(this.GetText()));
									break;
								case Pdf417CompactionType.Auto:
									continue;
							}
							if (this.Codewords.Count < bestCodewords.Count)
							{
								bestCodewords.Clear();
								bestCodewords.AddRange(this.Codewords);
							}
						}
						this.Codewords.Clear();
						this.Codewords.AddRange(bestCodewords);
						// The chosen compaction applies to this build only; the setting stays Auto.
						break;
					}
				}
				// Limits the compacted data to 925 codewords before the descriptor, macro block
				// and correction are added.
				if (this.Codewords.Count > 925)
				{
					throw new BarcodeException(15000);
				}
				int dataCount = this.Codewords.Count;
				// Equals 2^(level+1); a level whose integer value is 2 gives 8 codewords.
				int correctionCount = this.GetErrorCorrectionCodewordCount(this.errorCorrection);
				if (this.SegmentIndex > 0)
				{
					// Reserves 928, two file-id codewords and one codeword per three segment-data
					// characters. For example, 6 characters give 3 + 2 = 5, plus one more when the
					// 922 terminator is added.
					int macroCount = 3 + this.SegmentData.Length / 3;
					if (this.SegmentIndex == this.FileId + 1)
					{
						macroCount++;
					}
					dataCount += macroCount;
				}
				// Captured before the branch below may replace a zero ratio with 0.5. It later
				// decides whether too many rows throws or widens the symbol.
				bool autoRatio = this.aspectRatio == 0.0;
				this.ColumnCount = ((this.ColumnCount >= 1 && this.ColumnCount <= 30) ? this.ColumnCount : 0);
				this.RowCount = ((this.RowCount >= 3 && this.RowCount <= 90) ? this.RowCount : 0);
				if (this.ColumnCount == 0 && this.RowCount == 0)
				{
					if (this.ColumnCount < 1 || this.ColumnCount > 30)
					{
						if (this.aspectRatio == 0.0)
						{
							this.aspectRatio = 0.5;
						}
						this.ColumnCount = this.CalculateColumns(dataCount, correctionCount, this.GetBarWidth(), this.GetBarHeight());
					}
					// The 1 counts the length descriptor. For example, 20 data and 8 correction
					// codewords give 29; with 4 columns that is 7 remainder 1, so 8 rows.
					int totalCount = 1 + dataCount + correctionCount;
					int rows = totalCount / this.ColumnCount;
					if (totalCount % this.ColumnCount != 0)
					{
						rows++;
					}
					if (rows < 3)
					{
						rows = 3;
					}
					// With an explicit ratio this throws. With an automatic ratio, columns are
					// widened one at a time up to 30 until the rows fit within 90.
					if (rows > 90)
					{
						if (!autoRatio)
						{
							throw new BarcodeException(15000, ResourceStrings.bqj(-1709348179));
						}
						for (int columns = this.ColumnCount + 1; columns <= 30; columns++)
						{
							rows = totalCount / columns;
							if (totalCount % columns != 0)
							{
								rows++;
							}
							if (rows <= 90)
							{
								this.ColumnCount = columns;
								break;
							}
							if (columns == 30)
							{
								throw new BarcodeException(15000);
							}
						}
					}
					// RowCount is 0 on this path, so the computed row count is always stored.
					if (rows > this.RowCount)
					{
						this.RowCount = rows;
					}
				}
				else if (this.ColumnCount != 0 && this.RowCount == 0)
				{
					// Only columns were given, so rows are ceil(total / columns), at least 3. For
					// example, 29 codewords over 5 columns give 6 rows.
					this.RowCount = Math.Max(3, (int)Math.Ceiling((double)(dataCount + correctionCount + 1) / (double)this.ColumnCount));
					if (this.RowCount > 90)
					{
						throw new BarcodeException(15000);
					}
				}
				else if (this.ColumnCount == 0 && this.RowCount != 0)
				{
					// Only rows were given, so the column count is rounded up to hold every
					// codeword.
					this.ColumnCount = (int)Math.Ceiling((double)(dataCount + correctionCount + 1) / (double)this.RowCount);
					if (this.ColumnCount > 30)
					{
						throw new BarcodeException(15000);
					}
				}
				else if ((int)Math.Ceiling((double)(dataCount + correctionCount + 1) / (double)this.ColumnCount) > this.RowCount)
				{
					throw new BarcodeException(15000, ResourceStrings.bqj(-1709347516));
				}
				// A PDF417 symbol holds at most 928 codewords.
				if (this.RowCount * this.ColumnCount > 928)
				{
					throw new BarcodeException(15000);
				}
				this.GetRenderInfo().Add(ResourceStrings.bqj(-1709359855), this.ColumnCount);
				this.GetRenderInfo().Add(ResourceStrings.bqj(-1709359867), this.RowCount);
				this.GetRenderInfo().Add(ResourceStrings.bqj(-1709347582), this.aspectRatio);
				this.dataCodewordCount = this.ColumnCount * this.RowCount - correctionCount;
				// The descriptor counts itself. For example, 9 rows by 4 columns with 8 correction
				// codewords gives 28.
				this.Codewords.Insert(0, this.dataCodewordCount);
				// Pads with 900 up to the descriptor's count. Pads come before the macro block,
				// whose size is already included in dataCount. Example: 28 - 20 - 1 = 7 pads.
				int padCount = this.dataCodewordCount - dataCount - 1;
				if (padCount > 0)
				{
					int padIndex = 0;
					while (padIndex < padCount)
					{
						this.Codewords.Add(900);
						padIndex++;
					}
				}
				if (this.SegmentIndex > 0)
				{
					this.Codewords.Add(928);
					this.Codewords.AddRange(this.EncodeFileId());
					this.Codewords.AddRange(this.ParseSegmentData());
					if (this.SegmentIndex == this.FileId + 1)
					{
						this.Codewords.Add(922);
					}
				}
				// The snapshot passed to the error-correction step covers the descriptor, data,
				// pads and macro block, in that order.
				int[] codewords = (int[])this.Codewords.ToArray(typeof(int));
				this.Codewords.AddRange(this.ComputeErrorCorrection(codewords, Pdf417Barcode.ErrorCorrectionCoefficients, this.GetErrorCorrectionCodewordCount(this.errorCorrection), (int)this.errorCorrection));
				return true;
			}
			return false;
		}
		
		private int CalculateColumns(int dataCount, int correctionCount, double moduleWidth, double rowHeight)
		{
			double ratio = this.aspectRatio;
			// Returns the positive root c of 17r c^2 + (73r - 4) c = N * rowHeight / moduleWidth,
			// where r is the ratio and N counts every codeword including the descriptor.
			double columns = (-(73.0 * ratio - 4.0) + Math.Pow(Math.Pow(73.0 * ratio - 4.0, 2.0) + 68.0 * ratio * ((double)(dataCount + 1 + correctionCount) * rowHeight / moduleWidth), 0.5)) / (34.0 * ratio);
			if (columns <= 0.5)
			{
				return 1;
			}
			// Math.Round uses round-half-to-even by default, so 2.5 becomes 2.
			int result = (int)Math.Round(columns, 0);
			return result;
		}
		
		protected string FormatClusterValue(int row, int value)
		{
			int pattern = Pdf417Barcode.CodewordTable[this.GetCluster(row)][value];
			return pattern.ToString();
		}
		
		private int GetCluster(int row)
		{
			// Rows 1, 2, 3 map to clusters 0, 1, 2, and row 4 starts again at 0.
			int cluster = (row - 1) % 3;
			return cluster;
		}
		
		/// <summary>
		/// Each row indicator is 30 times the row's group of three plus one of three values:
		/// (rows-1)/3, level*3 + (rows-1)%3, or columns-1, chosen by cluster. For example, with 8
		/// rows, row 5 is cluster 1, giving 30 + level*3 + 1.
		/// </summary>
		private int GetLeftRowIndicator(int row)
		{
			int cluster = this.GetCluster(row);
			if (cluster == 0)
			{
				return 30 * ((row - 1) / 3) + (this.RowCount - 1) / 3;
			}
			if (cluster == 1)
			{
				return 30 * ((row - 1) / 3) + (int)this.errorCorrection * 3 + (this.RowCount - 1) % 3;
			}
			if (cluster == 2)
			{
				return 30 * ((row - 1) / 3) + this.ColumnCount - 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Uses the same three values as the left indicator, rotated by one cluster.
		/// </summary>
		private int GetRightRowIndicator(int row)
		{
			int cluster = this.GetCluster(row);
			if (cluster == 0)
			{
				return 30 * ((row - 1) / 3) + this.ColumnCount - 1;
			}
			if (cluster == 1)
			{
				return 30 * ((row - 1) / 3) + (this.RowCount - 1) / 3;
			}
			if (cluster == 2)
			{
				return 30 * ((row - 1) / 3) + (int)this.errorCorrection * 3 + (this.RowCount - 1) % 3;
			}
			return 0;
		}
		
		private int GetErrorCorrectionCodewordCount(Pdf417ErrorCorrection level)
		{
			double baseValue = 2.0;
			return (int)Math.Pow(baseValue, (double)((int)level + 1));
		}
		
		private bool IsTextByte(byte value)
		{
			return (value >= 32 && value <= 126) || value == 9 || value == 10 || value == 13;
		}
		
		private bool IsDigitByte(byte value)
		{
			return value >= 48 && value <= 57;
		}
		
		/// <summary>
		/// Packs two base-30 text values into one codeword; for example, "AB" gives 0 * 30 + 1 = 1.
		/// </summary>
		private int CombineTextValues(int high, int low)
		{
			return high * 30 + low;
		}
		
		protected int[] EncodeText(string value, int subMode)
		{
            int[] result = EncodeText(GetBytes(value), subMode);
            return result;
        }
		
		/// <summary>
		/// Bytes found in no submode give targetMode -1 and are dropped. Latches change
		/// currentMode, while shifts (27 from lower to alpha, 29 to punctuation) affect only the
		/// next value.
		/// </summary>
		protected int[] EncodeText(byte[] value, int subMode)
		{
			ArrayList values = new ArrayList();
			int currentMode = subMode;
			int targetMode = -1;
			byte current = 0;
			int position = 0;
			int charValue = 0;
			while (position < value.Length)
			{
				current = value[position];
				charValue = this.GetSubModeValue(current, currentMode);
				if (charValue >= 0)
				{
					values.Add(charValue);
				}
				else
				{
					targetMode = this.GetSubMode(current);
					// A character in both the mixed and punctuation sets is sent with a
					// one-character punctuation shift when the next byte belongs to the current
					// alpha or lower mode, so no mixed latch and back is needed.
					if (targetMode == 3)
					{
						if (this.IsPunctuationByte(current) && position + 1 < value.Length)
						{
							if (currentMode != 1)
							{
								if (currentMode == 2 && this.IsLowerByte(value[position + 1]))
								{
									targetMode = 4;
								}
							}
							else if (this.IsAlphaByte(value[position + 1]))
							{
								targetMode = 4;
							}
						}
					}
					if (targetMode != -1)
					{
						charValue = this.GetSubModeValue(current, targetMode);
						if (currentMode == 1)
						{
							if (targetMode != 2)
							{
								if (targetMode != 3)
								{
									if (targetMode == 4)
									{
										values.Add(29);
									}
								}
								else
								{
									values.Add(28);
									currentMode = targetMode;
								}
							}
							else
							{
								values.Add(27);
								currentMode = targetMode;
							}
						}
						else if (currentMode == 2)
						{
							if (targetMode != 1)
							{
								if (targetMode != 3)
								{
									if (targetMode == 4)
									{
										values.Add(29);
									}
								}
								else
								{
									values.Add(28);
									currentMode = targetMode;
								}
							}
							else
							{
								values.Add(27);
							}
						}
						else if (currentMode == 3)
						{
							if (targetMode != 1)
							{
								if (targetMode != 2)
								{
									if (targetMode == 4)
									{
										int switchValue = 29;
										// From mixed, 25 latches to punctuation when the next byte
										// is punctuation too. Otherwise 29 shifts for this byte
										// only.
										if (position + 1 < value.Length && this.GetSubMode(value[position + 1]) == targetMode)
										{
											switchValue = 25;
											currentMode = targetMode;
										}
										values.Add(switchValue);
									}
								}
								else
								{
									values.Add(27);
									currentMode = targetMode;
								}
							}
							else
							{
								values.Add(28);
								currentMode = targetMode;
							}
						}
						else if (currentMode == 4)
						{
							// Leaving punctuation goes through 29, which returns to alpha, and
							// then adds 27 or 28 for lower or mixed.
							if (targetMode != 1)
							{
								if (targetMode != 2)
								{
									if (targetMode == 3)
									{
										values.Add(29);
										values.Add(28);
										currentMode = 3;
									}
								}
								else
								{
									values.Add(29);
									values.Add(27);
									currentMode = 2;
								}
							}
							else
							{
								values.Add(29);
								currentMode = targetMode;
							}
						}
						values.Add(charValue);
					}
				}
				position++;
			}
			// An odd count is completed with 29, so every codeword holds a pair.
			if (values.Count % 2 != 0)
			{
				values.Add(29);
			}
			int[] final = new int[values.Count / 2];
			position = 0;
			for (int i = 0; i < values.Count; i += 2)
			{
				final[position] = this.CombineTextValues((int)values[i], (int)values[i + 1]);
				position++;
			}
			this.textSubMode = currentMode;
			return final;
		}
		
		private byte[] GetBytes(string value)
		{
			Encoding encoding = this.TextEncoding;
			return encoding.GetBytes(value);
		}
		
		/// <summary>
		/// Keeps only ASCII digit bytes, in their original order.
		/// </summary>
		private byte[] FilterDigits(byte[] value)
		{
			ArrayList digits = new ArrayList();
			for (int i = 0; i < value.Length; i++)
			{
				byte current = value[i];
				if (current >= 48 && current <= 57)
				{
					digits.Add(current);
				}
			}
			return (byte[])digits.ToArray(typeof(byte));
		}
		
		private int GetSubModeValue(byte value, int subMode)
		{
			int result = -1;
			switch (subMode)
			{
				case 1:
					if (this.IsAlphaByte(value))
						result = this.GetAlphaValue(value);
					break;
				case 2:
					if (this.IsLowerByte(value))
						result = this.GetLowerValue(value);
					break;
				case 3:
					if (this.IsMixedByte(value))
						result = this.GetMixedValue(value);
					break;
				case 4:
					if (this.IsPunctuationByte(value))
						result = this.GetPunctuationValue(value);
					break;
			}
			return result;
		}
		
		private int GetSubMode(byte value)
		{
			if (this.IsAlphaByte(value))
			{
				return 1;
			}
			if (this.IsLowerByte(value))
			{
				return 2;
			}
			if (this.IsMixedByte(value))
			{
				return 3;
			}
			if (this.IsPunctuationByte(value))
			{
				return 4;
			}
			return -1;
		}
		
		private bool IsAlphaByte(byte value)
		{
			return (value >= 65 && value <= 90) || value == 32;
		}
		
		private bool IsLowerByte(byte value)
		{
			return (value >= 97 && value <= 122) || value == 32;
		}
		
		private bool IsMixedByte(byte value)
		{
			char c = (char)value;
            // A byte is mixed if its character appears in this resource string, or if it is a
            // space.
            string characters = ResourceStrings.bqj(-1709347334);int index = characters.IndexOf(c);
			return index > -1 || value == 32;
		}
		
		private bool IsPunctuationByte(byte value)
		{
			char c = (char)value;
            string characters = ResourceStrings.bqj(-1709347366);int index = characters.IndexOf(c);
			return index > -1;
		}
		
		private int GetAlphaValue(byte value)
		{
			int result;
			if (value >= 65 && value <= 90)
			{
				result = value - 65;
			}
			else
			{
				result = 26;
			}
			return result;
		}
		
		private int GetLowerValue(byte value)
		{
			int result;
			if (value >= 97 && value <= 122)
			{
				result = value - 97;
			}
			else
			{
				result = 26;
			}
			return result;
		}
		
		/// <summary>
		/// Digits map to 0 to 9 and the listed symbols to 10 to 24. Anything else, including space,
		/// maps to 26.
		/// </summary>
		private int GetMixedValue(byte value)
		{
			if (value >= 48 && value <= 57)
			{
				return value - 48;
			}
			switch (value)
			{
				case 38: return 10;
				case 13: return 11;
				case 9: return 12;
				case 44: return 13;
				case 58: return 14;
				case 35: return 15;
				case 45: return 16;
				case 46: return 17;
				case 36: return 18;
				case 47: return 19;
				case 43: return 20;
				case 37: return 21;
				case 42: return 22;
				case 61: return 23;
				case 94: return 24;
				default: return 26;
			}
		}
		
		private int GetPunctuationValue(byte value)
		{
			switch (value)
			{
				case 59: return 0;
				case 60: return 1;
				case 62: return 2;
				case 64: return 3;
				case 91: return 4;
				case 92: return 5;
				case 93: return 6;
				case 95: return 7;
				case 96: return 8;
				case 126: return 9;
				case 33: return 10;
				case 13: return 11;
				case 9: return 12;
				case 44: return 13;
				case 58: return 14;
				case 10: return 15;
				case 45: return 16;
				case 46: return 17;
				case 36: return 18;
				case 47: return 19;
				case 34: return 20;
				case 124: return 21;
				case 42: return 22;
				case 40: return 23;
				case 41: return 24;
				case 63: return 25;
				case 123: return 26;
				case 125: return 27;
				default: return 28;
			}
		}
		
		private int[] EncodeBinaryGroup(byte[] value)
		{
			int[] result = new int[5];
			// Reads six bytes as a 48-bit big-endian number. The double arithmetic stays exact
			// below 2^53. Five base-900 digits suffice because 900^5 exceeds 2^48.
			long number = (long)(value[0] * Math.Pow(256.0, 5.0) + value[1] * Math.Pow(256.0, 4.0) + value[2] * Math.Pow(256.0, 3.0) + value[3] * Math.Pow(256.0, 2.0) + value[4] * 256 + value[5]);
			for (int i = 0; i < 5; i++)
			{
				result[i] = (int)(number % 900L);
				number /= 900L;
			}
			// The remainders come out least significant first, so the array is reversed. For
			// example, bytes 0,0,0,0,0,1 give 0,0,0,0,1.
			Array.Reverse(result);
			return result;
		}
		
		protected int[] EncodeBinary(string value)
		{
			return this.EncodeBinary(this.GetBytes(value));
		}
		
		protected int[] EncodeBinary(byte[] value)
		{
			ArrayList result = new ArrayList();
			// 924 marks a length that is a multiple of six, and 901 any other length. For example,
			// 8 bytes give 901, five codewords for the first six bytes, then 2 raw byte codewords.
			if (value.Length % 6 == 0)
			{
				result.Add(924);
			}
			else
			{
				result.Add(901);
			}
			int encodedCount = 0;
			if (value.Length >= 6)
			{
				ArrayList group = new ArrayList();
				for (int i = 0; i < value.Length; i++)
				{
					group.Add(value[i]);
					if ((i + 1) % 6 == 0)
					{
						result.AddRange(this.EncodeBinaryGroup((byte[])group.ToArray(typeof(byte))));
						group.Clear();
						encodedCount += 6;
					}
				}
			}
			if (value.Length - encodedCount > 0)
			{
				for (int j = encodedCount; j < value.Length; j++)
				{
					result.Add((int)value[j]);
				}
			}
			return (int[])result.ToArray(typeof(int));
		}
		
		protected int[] EncodeNumeric(string value, bool digitsOnly)
		{
			return this.EncodeNumeric(this.GetBytes(value), digitsOnly);
		}
		
		protected int[] EncodeNumeric(byte[] value, bool digitsOnly)
		{
			byte[] digits;
			if (digitsOnly)
			{
				digits = this.FilterDigits(value);
			}
			else
			{
				digits = value;
			}
			// Returns null when there are no digits.
			if (digits.Length == 0)
			{
				return null;
			}
			ArrayList result = new ArrayList();
			int length = digits.Length;
			int groupLength = 0;
			// Works in chunks of at most 44 digits, each converted on its own.
			for (int start = 0; start < length; start += 44)
			{
				groupLength = ((length - start < 44) ? length - start : 44);
				byte[] group = new byte[groupLength];
				Array.Copy(digits, start, group, 0, groupLength);
				result.AddRange(this.EncodeNumericGroup(group, false));
			}
			return (int[])result.ToArray(typeof(int));
		}
		
		private int[] EncodeNumericGroup(byte[] value, bool digitsOnly)
		{
			byte[] digits;
			if (digitsOnly)
			{
				digits = this.FilterDigits(value);
			}
			else
			{
				digits = value;
			}
			if (digits.Length == 0)
			{
				return null;
			}
			// A leading 1 is placed before the digits and the result is converted from decimal to
			// base 900. For example, "123" gives 1123 = 1 * 900 + 223, so the output is [1, 223].
			int[] result = new int[(int)Math.Floor(digits.Length / 3.0) + 1];
			int offset = 0;
			int last = digits.Length / 3;
			result[offset + last] = 1;
			for (int i = 0; i < digits.Length; i++)
			{
				for (int j = last; j >= 0; j--)
				{
					result[offset + j] *= 10;
				}
				result[offset + last] += digits[i] - 48;
				for (int j = last; j > 0; j--)
				{
					result[offset + j - 1] += result[offset + j] / 900;
					result[offset + j] %= 900;
				}
			}
			return result;
		}
		
		protected int[] EncodeAuto(string value, int subMode)
		{
			return this.EncodeAuto(this.GetBytes(value), subMode);
		}
		
		/// <summary>
		/// The mode is 1 for text, 2 for bytes and 3 for numeric, and it starts from the subMode
		/// argument. Runs of 13 or more digits use numeric mode, and runs of 5 or more text bytes
		/// use text mode. Anything else is a byte run, except that a single byte while in text mode
		/// uses the 913 shift and stays in text.
		/// </summary>
		protected int[] EncodeAuto(byte[] value, int subMode)
		{
			ArrayList result = new ArrayList();
			int mode = subMode;
			this.textSubMode = 1;
			int textCount = 0;
			int digitCount = 0;
			int binaryCount = 0;
			byte[] segment = null;
			int length = value.Length;
			int position = 0;
			while (position < length)
			{
				digitCount = this.CountDigits(ref value, position);
				if (digitCount >= 13)
				{
					result.Add(902);
					mode = 3;
					this.textSubMode = 1;
					segment = new byte[digitCount];
					Array.Copy(value, position, segment, 0, digitCount);
					result.AddRange(this.EncodeNumeric(segment, false));
					position += digitCount;
				}
				else
				{
					textCount = this.CountTextBytes(ref value, position);
					if (textCount >= 5)
					{
						// 900 latches to text; a fresh latch also restarts at alpha, so
						// textSubMode is reset.
						if (mode != 1)
						{
							result.Add(900);
							mode = 1;
							this.textSubMode = 1;
						}
						segment = new byte[textCount];
						Array.Copy(value, position, segment, 0, textCount);
						result.AddRange(this.EncodeText(segment, this.textSubMode));
						position += textCount;
					}
					else
					{
						binaryCount = this.CountBinaryBytes(ref value, position);
						if (binaryCount == 1 && mode == 1)
						{
							result.Add(913);
							result.Add((int)value[position]);
						}
						else
						{
							mode = 2;
							this.textSubMode = 1;
							segment = new byte[binaryCount];
							Array.Copy(value, position, segment, 0, binaryCount);
							result.AddRange(this.EncodeBinary(segment));
						}
						position += binaryCount;
					}
				}
			}
			return (int[])result.ToArray(typeof(int));
		}
		
		private int CountDigits(ref byte[] value, int start)
		{
			int length = value.Length;
			int count = 0;
            for (int i = start; i < length; i++)
            {
                if (!this.IsDigitByte(value[i]))
                {
                    break;
                }
                count++;
            }
            return count;
		}
		
		/// <summary>
		/// Stops at the first non-text byte. On reaching 13 consecutive digits it stops and
		/// excludes them, leaving them for numeric compaction.
		/// </summary>
		private int CountTextBytes(ref byte[] value, int start)
		{
			int length = value.Length;
			int count = 0;
			int digitRun = 0;
            for (int i = start; i < length; i++)
            {
                if (!this.IsTextByte(value[i]))
                {
                    break;
                }
                if (this.IsDigitByte(value[i]))
                {
                    digitRun++;
                }
                else
                {
                    digitRun = 0;
                }
                count++;
                if (digitRun == 13)
                {
                    count -= 13;
                    break;
                }
            }
            return count;
		}
		
		/// <summary>
		/// Stops before a run of 5 or more text bytes that ends on a non-digit, or before 13
		/// digits. For example, 0x01 followed by "Hello" gives 1.
		/// </summary>
		private int CountBinaryBytes(ref byte[] value, int start)
		{
			int length = value.Length;
			int count = 0;
			int textRun = 0;
			int digitRun = 0;
            for (int i = start; i < length; i++)
            {
                count++;
                if (this.IsTextByte(value[i]))
                {
                    textRun++;
                    if (this.IsDigitByte(value[i]))
                    {
                        digitRun++;
                    }
                    else
                    {
                        digitRun = 0;
                    }
                }
                else
                {
                    textRun = 0;
                    digitRun = 0;
                }
                if (textRun >= 5 && digitRun == 0)
                {
                    count -= textRun;
                    break;
                }
                if (digitRun == 13)
                {
                    count -= 13;
                    break;
                }
            }
            return count;
		}
		
		/// <summary>
		/// Divides the data polynomial by the generator coefficients modulo 929, keeping the
		/// remainder in final. Subtraction is done by adding 929 - product.
		/// </summary>
		public int[] ComputeErrorCorrection(int[] data, int[][] coefficients, int correctionCount, int level)
		{
			int[] final = new int[correctionCount];
			for (int i = 0; i < data.Length; i++)
			{
				int total = (data[i] + final[correctionCount - 1]) % 929;
				for (int j = correctionCount - 1; j >= 0; j--)
				{
					int product = total * coefficients[level][j] % 929;
					int complement = 929 - product;
					if (j == 0)
					{
						final[j] = complement % 929;
					}
					else final[j] = ((final[j - 1] + complement) % 929);
				}
			}
			// Negates every non-zero remainder term modulo 929. The reversal then puts the
			// highest-order term first, ready to follow the data.
			for (int j = 0; j < correctionCount; j++)
			{
				if (final[j] != 0)
				{
					final[j] = 929 - final[j];
				}
			}
			Array.Reverse(final);
			return final;
		}
		
		/// <summary>
		/// Each three-character slice becomes one codeword; for example, "001002" gives 1, 2.
		/// Returns null when there is no data.
		/// </summary>
		protected int[] ParseSegmentData()
		{
			if (this.SegmentData != null && this.SegmentData.Length > 0)
			{
				int[] result = new int[this.SegmentData.Length / 3];
				int index = 0;
				for (int i = 0; i < this.SegmentData.Length; i += 3)
				{
					result[index] = int.Parse(this.SegmentData.Substring(i, 3));
					index++;
				}
				return result;
			}
			return null;
		}
		
		protected int[] EncodeFileId()
		{
			// Padding to five digits always yields two codewords. For example, 42 becomes "00042",
			// then 100042 with the leading 1, which is 111 * 900 + 142, so the output is [111,
			// 142].
			string value = this.FileId.ToString().PadLeft(5, '0');
			
			return this.EncodeNumeric(value, false);
		}
		
		[SpecialName]
		public override bool IsEnabled()
		{
			return true;
		}
		#endregion Methods
	}
}
