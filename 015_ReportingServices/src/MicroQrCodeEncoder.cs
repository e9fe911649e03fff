/*
 * Builds a Micro QR Code symbol from the barcode text and turns it into boxes to draw. Initialize
 * checks the text, runs the base setup, then calls DrawModules, which runs Encode and walks the
 * finished DataBits grid, adding a box for each drawn module. Encode splits the text into numeric,
 * alphanumeric, byte and kanji segments, using GetBestMode and CountDigits to decide where to
 * switch. It then fits a version from M1 to M4 and an error level, packs and pads the codewords,
 * adds Reed-Solomon check words, places them in the grid, applies the best of four masks and
 * writes the format bits. The version field is shared state: when it is Auto, Encode overwrites it
 * with the version it fitted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.ReportingServices;

/// <summary>
/// Holds the per-version module maps, the format table and the Reed-Solomon block table that Encode
/// reads, plus the requested version and the running height set while drawing.
/// </summary>
internal sealed class MicroQrCodeEncoder : QrCodeBase
	{
		/// <summary>
		/// Per-version map from a DataBits cell index to a position in the bit string built by
		/// GetCodewordBits. Entries that are not above zero leave the cell as it is. Encode picks
		/// moduleMapM1 to moduleMapM4 by version number.
		/// </summary>
		private int[] moduleMapM1;

		private int[] moduleMapM2;

		private int[] moduleMapM3;

		private int[] moduleMapM4;

		/// <summary>
		/// Indexed by a 5-bit number made of the 3-bit symbol number and the 2-bit mask index. Each
		/// entry is written out as the 15 format bits.
		/// </summary>
		private int[] formatInfoTable;

		/// <summary>
		/// One row per version and error-level pair, at index (version-1)*4 plus the level's
		/// integer value. Each row is {block count, data codewords, check codewords}. For example,
		/// {1,5,5} is one block of 5 data and 5 check words, 10 in all, which matches the version 2
		/// total. Rows of {1,0,0} are pairs that the fitting in Encode never yields.
		/// </summary>
		private static readonly int[][] rs_block_order;

		/// <summary>
		/// The requested version. Auto lets Encode choose the smallest version that fits, and
		/// Encode then stores that choice here.
		/// </summary>
		private MicroQRCodeVersion version;

		/// <summary>
		/// Running height of the drawn symbol. DrawModules adds MarginRatio once per row.
		/// </summary>
		private double symText_y;

		static MicroQrCodeEncoder()
		{
			int[][] array = new int[][]
			{
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					3,
					2
				},
				new int[]
				{
					1,
					5,
					5
				},
				new int[]
				{
					1,
					4,
					6
				},
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					11,
					6
				},
				new int[]
				{
					1,
					9,
					8
				},
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					0,
					0
				},
				new int[]
				{
					1,
					16,
					8
				},
				new int[]
				{
					1,
					14,
					10
				},
				new int[]
				{
					1,
					10,
					14
				},
				new int[]
				{
					1,
					0,
					0
				}
			};
			MicroQrCodeEncoder.rs_block_order = array;
		}

		public MicroQRCodeVersion GetRequestedVersion()
		{
			return this.version;
		}

		/// <summary>
		/// Any value other than Auto is checked against the encoded data in Encode, which throws
		/// DATA_OVERFLOW (or ArgumentOutOfRangeException in one M3 case) when the data cannot fit.
		/// </summary>
		public void SetRequestedVersion(MicroQRCodeVersion version)
		{
			this.version = version;
		}

		internal override void Initialize()
		{
			// Rejects null or empty text before any base setup or encoding runs.
			if (this.GetText() == null || this.GetText().Length == 0)
			{
				throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
			}
			base.Initialize();
			// Encoding and drawing run only after base.Initialize, so they see the settings that
			// the base setup leaves.
			this.DrawModules();
		}

		protected void DrawModules()
		{
			// Encode fills DataBits, RowCount and ColumnCount, which both drawing loops below
			// need.
			this.Encode();
			this.symText_y = 0.0;
			double x = 0.0;
			double y = this.symText_y;
			int module = 0;
			// With no trailing gap, each drawn module is a plain MarginRatio square at its grid
			// position.
			if (this.GetTrailingGap() == 0.0)
			{
				for (int row = 0; row < this.RowCount; row++)
				{
					for (int col = 0; col < this.ColumnCount; col++)
					{
						module = this.DataBits[row * this.ColumnCount + col];
						if (this.IsFunctionCode(module))
						{
							this.AddBar(x + this.MarginRatio * col, y + this.MarginRatio * row, this.MarginRatio);
						}
					}
					// symText_y ends as RowCount * MarginRatio, the symbol height.
					this.symText_y += this.MarginRatio;
				}
				return;
			}
			// With a gap g, every box starts g lower. A box then grows back up by g wherever the
			// neighbour above is not drawn, and grows right by g wherever the neighbour to the
			// right is not drawn. The outer edges of dark areas thus move by g while inner joins
			// stay put.
			y += this.GetTrailingGap();
			int above = 0;
			int right = 0;
			int aboveRight = 0;
			for (int row = 0; row < this.RowCount; row++)
			{
				for (int col = 0; col < this.ColumnCount; col++)
				{
					module = this.DataBits[row * this.ColumnCount + col];
					if (this.IsFunctionCode(module))
					{
						// Cells beyond the top row or the right column read as 0 for these
						// neighbour checks.
						if (row > 0)
						{
							above = this.DataBits[(row - 1) * this.ColumnCount + col];
						}
						else
						{
							above = 0;
						}
						if (col < this.ColumnCount - 1)
						{
							right = this.DataBits[row * this.ColumnCount + col + 1];
						}
						else
						{
							right = 0;
						}
						if (row > 0 && col < this.ColumnCount - 1)
						{
							aboveRight = this.DataBits[(row - 1) * this.ColumnCount + col + 1];
						}
						else
						{
							aboveRight = 0;
						}
						// Four cases by neighbour. With nothing above or right, grow up and right.
						// With only the right neighbour drawn, grow up only. With only the one
						// above drawn, grow right only. With both drawn and the top-right
						// neighbour undrawn, grow right and add a strip. Any other case keeps a
						// plain square.
						if (!this.IsFunctionCode(above) && !this.IsFunctionCode(right))
						{
							this.bars.GetElements().Add(new BoundingBox(x + this.MarginRatio * col, y + this.MarginRatio * row - this.GetTrailingGap(), this.MarginRatio + this.GetTrailingGap(), this.MarginRatio + this.GetTrailingGap()));
						}
						else if (!this.IsFunctionCode(above) && this.IsFunctionCode(right))
						{
							this.bars.GetElements().Add(new BoundingBox(x + this.MarginRatio * col, y + this.MarginRatio * row - this.GetTrailingGap(), this.MarginRatio, this.MarginRatio + this.GetTrailingGap()));
						}
						else if (this.IsFunctionCode(above) && !this.IsFunctionCode(right))
						{
							this.bars.GetElements().Add(new BoundingBox(x + this.MarginRatio * col, y + this.MarginRatio * row, this.MarginRatio + this.GetTrailingGap(), this.MarginRatio));
						}
						else if (!this.IsFunctionCode(aboveRight))
						{
							this.bars.GetElements().Add(new BoundingBox(x + this.MarginRatio * col, y + this.MarginRatio * row, this.MarginRatio + this.GetTrailingGap(), this.MarginRatio));
							// This second box has width |g| and lies just past the grown right
							// edge, running from the cell's unshifted top. It covers the notch
							// left at the top-right corner when that diagonal cell is not drawn.
							this.bars.GetElements().Add(new BoundingBox(x + this.MarginRatio * col + this.MarginRatio + this.GetTrailingGap(), y + this.MarginRatio * row - this.GetTrailingGap(), Math.Abs(this.GetTrailingGap()), this.MarginRatio + this.GetTrailingGap()));
						}
						else
						{
							this.bars.GetElements().Add(new BoundingBox(x + this.MarginRatio * col, y + this.MarginRatio * row, this.MarginRatio, this.MarginRatio));
						}
					}
				}
				this.symText_y += this.MarginRatio;
			}
		}

		private void Encode()
		{
			// Micro QR offers no level H, so a request for H stops here before any encoding.
			if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.H)
			{
				throw new ArgumentOutOfRangeException("QRCodeErrorCorrectionLevel", "Error Correction Level 'H' is not supported by Micro QR Code.");
			}
			this.Gs1Mode = true;
			this.EciValue = (int)this.version;
			this.ParseEscapes(this.GetText());
			if (this.EncodedSegments == null)
			{
				throw new BarcodeException(BarcodeException.CODE_GEN_FAILED);
			}
			List<int> bitLengths = new List<int>();
			List<int> values = new List<int>();
			int position = this.MaskPattern;
			int length = this.EncodedSegments.Length;
			int segmentLength = 0;
			int headerIndex = 0;
			int numericCount = 0;
			int alphaNumericCount = 0;
			int byteCount = 0;
			int kanjiCount = 0;
			// In Auto mode the first segment's mode comes from GetBestMode at the starting index.
			// An explicit mode is kept only if the first character suits it; otherwise GetBestMode
			// picks a mode and EncodingMode is switched to match.
			if (this.EncodingMode == QRCodeEncoding.Auto)
			{
				this.SelectedMask = this.GetBestMode(position);
			}
			else
			{
				bool modeChanged = false;
				if (this.EncodingMode == QRCodeEncoding.Numeric)
				{
					if (!this.IsDecimalDigit(this.EncodedSegments[position]))
					{
						this.SelectedMask = this.GetBestMode(position);
						modeChanged = true;
					}
				}
				else if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
				{
					if (!this.IsCode39Char(this.EncodedSegments[position]))
					{
						this.SelectedMask = this.GetBestMode(position);
						modeChanged = true;
					}
				}
				else if (this.EncodingMode == QRCodeEncoding.Byte)
				{
					if (this.IsKanji(this.EncodedSegments[position]))
					{
						this.SelectedMask = this.GetBestMode(position);
						modeChanged = true;
					}
				}
				else if (this.EncodingMode == QRCodeEncoding.Kanji && !this.IsKanji(this.EncodedSegments[position]))
				{
					this.SelectedMask = this.GetBestMode(position);
					modeChanged = true;
				}
				// SelectedMask codes used throughout: 1 alphanumeric, 2 numeric, 3 byte, 4 kanji.
				if (modeChanged)
				{
					if (this.SelectedMask == 1)
					{
						this.EncodingMode = QRCodeEncoding.AlphaNumeric;
					}
					else if (this.SelectedMask == 3)
					{
						this.EncodingMode = QRCodeEncoding.Byte;
					}
					else if (this.SelectedMask == 4)
					{
						this.EncodingMode = QRCodeEncoding.Kanji;
					}
					else if (this.SelectedMask == 2)
					{
						this.EncodingMode = QRCodeEncoding.Numeric;
					}
				}
			}
			// Settles SelectedMask from EncodingMode or the mask already chosen, checking
			// alphanumeric, then byte, then kanji, then numeric.
			if (this.EncodingMode == QRCodeEncoding.AlphaNumeric || this.SelectedMask == 1)
			{
				this.SelectedMask = 1;
			}
			else if (this.EncodingMode == QRCodeEncoding.Byte || this.SelectedMask == 3)
			{
				this.SelectedMask = 3;
			}
			else if (this.EncodingMode == QRCodeEncoding.Kanji || this.SelectedMask == 4)
			{
				this.SelectedMask = 4;
			}
			else if (this.EncodingMode == QRCodeEncoding.Numeric || this.SelectedMask == 2)
			{
				this.SelectedMask = 2;
			}
			// Each segment opens with two placeholders. The first is a mode indicator tagged
			// -10*mode, and the second is a character count tagged -mode, whose value is filled in
			// when the segment ends. Real bit widths replace these tags once the version is known.
			bitLengths.Add(-10 * this.SelectedMask);
			values.Add(-1);
			bitLengths.Add(-this.SelectedMask);
			values.Add(-1);
			headerIndex = values.Count - 1;
			// The four mode blocks are separate ifs, not else-ifs. When one block closes its
			// segment and picks a new mode, the block for that mode runs in the same pass. The
			// counters (numericCount and the rest) total characters per mode across all segments.
			while (position < length)
			{
				if (this.SelectedMask == 2)
				{
					if (this.IsDecimalDigit(this.EncodedSegments[position]))
					{
						if (position + 1 < length && this.IsDecimalDigit(this.EncodedSegments[position + 1]))
						{
							if (position + 2 < length && this.IsDecimalDigit(this.EncodedSegments[position + 2]))
							{
								bitLengths.Add(10);
								// Digits go in groups of three into 10 bits, two into 7 bits and
								// one into 4 bits. For example, "12345" gives 123 in 10 bits, then
								// 45 in 7 bits.
								values.Add((this.EncodedSegments[position] - '0') * 100 + (this.EncodedSegments[position + 1] - '0') * 10 + (this.EncodedSegments[position + 2] - '0'));
								segmentLength += 3;
								position += 3;
								numericCount += 3;
							}
							else
							{
								bitLengths.Add(7);
								values.Add((this.EncodedSegments[position] - '0') * 10 + (this.EncodedSegments[position + 1] - '0'));
								segmentLength += 2;
								position += 2;
								numericCount += 2;
							}
						}
						else
						{
							bitLengths.Add(4);
							values.Add(this.EncodedSegments[position] - '0');
							segmentLength++;
							position++;
							numericCount++;
						}
					}
					else
					{
						// Closing a segment writes its character count into the pending count
						// placeholder, resets segmentLength and opens a new segment in the mode
						// GetBestMode picks.
						bitLengths[headerIndex] = -2;
						values[headerIndex] = segmentLength;
						segmentLength = 0;
						this.SelectedMask = this.GetBestMode(position);
						bitLengths.Add(-10 * this.SelectedMask);
						values.Add(-1);
						bitLengths.Add(-this.SelectedMask);
						values.Add(-1);
						headerIndex = values.Count - 1;
					}
				}
				if (this.SelectedMask == 1)
				{
					if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
					{
						if (!this.IsCode39Char(this.EncodedSegments[position]))
						{
							this.SelectedMask = this.GetBestMode(position);
						}
					}
					else
					{
						this.SelectedMask = this.GetBestMode(position);
					}
					if (this.SelectedMask == 1)
					{
						if (position + 1 < length && this.IsCode39Char(this.EncodedSegments[position + 1]))
						{
							bitLengths.Add(11);
							// Two alphanumeric characters pack into 11 bits as first*45 + second.
							// A lone final character takes 6 bits.
							values.Add(this.GetBase36Value(this.EncodedSegments[position]) * 45 + this.GetBase36Value(this.EncodedSegments[position + 1]));
							segmentLength += 2;
							position += 2;
							alphaNumericCount += 2;
						}
						else
						{
							bitLengths.Add(6);
							values.Add(this.GetBase36Value(this.EncodedSegments[position]));
							segmentLength++;
							position++;
							alphaNumericCount++;
						}
					}
					else
					{
						bitLengths[headerIndex] = -1;
						values[headerIndex] = segmentLength;
						segmentLength = 0;
						this.SelectedMask = this.GetBestMode(position);
						bitLengths.Add(-10 * this.SelectedMask);
						values.Add(-1);
						bitLengths.Add(-this.SelectedMask);
						values.Add(-1);
						headerIndex = values.Count - 1;
					}
				}
				if (this.SelectedMask == 3)
				{
					if (this.EncodingMode == QRCodeEncoding.Byte)
					{
						if (this.IsKanji(this.EncodedSegments[position]))
						{
							this.SelectedMask = this.GetBestMode(position);
						}
					}
					else
					{
						this.SelectedMask = this.GetBestMode(position);
					}
					if (this.SelectedMask == 3)
					{
						bitLengths.Add(8);
						// Each byte takes 8 bits, and a -1001 marker is written as the value 29.
						values.Add((this.EncodedSegments[position] == -1001) ? 29 : this.EncodedSegments[position]);
						segmentLength++;
						position++;
						byteCount++;
					}
					else
					{
						bitLengths[headerIndex] = -3;
						values[headerIndex] = segmentLength;
						segmentLength = 0;
						this.SelectedMask = this.GetBestMode(position);
						bitLengths.Add(-10 * this.SelectedMask);
						values.Add(-1);
						bitLengths.Add(-this.SelectedMask);
						values.Add(-1);
						headerIndex = values.Count - 1;
					}
				}
				if (this.SelectedMask == 4)
				{
					if (this.EncodingMode == QRCodeEncoding.Kanji)
					{
						if (!this.IsKanji(this.EncodedSegments[position]))
						{
							this.SelectedMask = this.GetBestMode(position);
						}
					}
					else
					{
						this.SelectedMask = this.GetBestMode(position);
					}
					if (this.SelectedMask == 4)
					{
						// One of two offsets is subtracted, chosen by which range the code falls
						// in. The result is split into high and low bytes and packed as high*192 +
						// low in 13 bits. For example, an offset of 300 gives low 44 and high 1,
						// so 1*192+44 = 236.
						int kanjiValue = this.EncodedSegments[position];
						if (kanjiValue >= 33088 && kanjiValue <= 40956)
						{
							kanjiValue -= 33088;
						}
						else
						{
							kanjiValue -= 49472;
						}
						int lowByte = kanjiValue & 255;
						int highByte = kanjiValue >> 8;
						bitLengths.Add(13);
						values.Add(highByte * 192 + lowByte);
						segmentLength++;
						position++;
						kanjiCount++;
					}
					else
					{
						bitLengths[headerIndex] = -4;
						values[headerIndex] = segmentLength;
						segmentLength = 0;
						this.SelectedMask = this.GetBestMode(position);
						bitLengths.Add(-10 * this.SelectedMask);
						values.Add(-1);
						bitLengths.Add(-this.SelectedMask);
						values.Add(-1);
						headerIndex = values.Count - 1;
					}
				}
			}
			// The last open segment gets its count here, since no mode switch closes it.
			values[headerIndex] = segmentLength;
			MicroQRCodeVersion fittedVersion = MicroQRCodeVersion.Auto;
			QRCodeErrorCorrectionLevel errorLevel = QRCodeErrorCorrectionLevel.H;
			List<int> modeHeaders = new List<int>();
			int dataBitCount = 0;
			// Splits the list into the data bit total and the header placeholder tags. The tags
			// are costed per version below.
			for (int i = 0; i < bitLengths.Count; i++)
			{
				if (bitLengths[i] > 0)
				{
					dataBitCount += bitLengths[i];
				}
				else
				{
					modeHeaders.Add(bitLengths[i]);
				}
			}
			// M1 is tried first and takes only up to 5 digits with no other mode. No bit total is
			// checked for M1, and errorLevel stays at its starting value of H.
			if (numericCount <= 5 && alphaNumericCount == 0 && byteCount == 0 && kanjiCount == 0)
			{
				fittedVersion = MicroQRCodeVersion.M1;
			}
			// Each version is tried in turn from smallest to largest. If the counts fit but the
			// bits or the requested level do not, fittedVersion goes back to Auto so the next
			// version is tried.
			if (fittedVersion == MicroQRCodeVersion.Auto && numericCount <= 10 && alphaNumericCount <= 6 && byteCount == 0 && kanjiCount == 0)
			{
				fittedVersion = MicroQRCodeVersion.M2;
				int headerBits = 0;
				for (int j = 0; j < modeHeaders.Count; j++)
				{
					if (modeHeaders[j] == -2)
					{
						headerBits += 4;
					}
					else if (modeHeaders[j] == -1)
					{
						headerBits += 3;
					}
					else if (modeHeaders[j] == -20)
					{
						headerBits++;
					}
					else if (modeHeaders[j] == -10)
					{
						headerBits++;
					}
				}
				// Higher levels leave fewer bits. M2 allows L or M up to 32 bits but only L up to
				// 40. For example, 6 digits cost 20 data bits plus a 4-bit count and a 1-bit mode,
				// 25 in all, so L or M fits.
				if (dataBitCount + headerBits <= 32)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
					{
						errorLevel = QRCodeErrorCorrectionLevel.M;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else if (dataBitCount + headerBits <= 40)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else
				{
					fittedVersion = MicroQRCodeVersion.Auto;
				}
			}
			if (fittedVersion == MicroQRCodeVersion.Auto && numericCount <= 23 && alphaNumericCount <= 14 && byteCount <= 9 && kanjiCount <= 6)
			{
				fittedVersion = MicroQRCodeVersion.M3;
				int headerBits = 0;
				for (int k = 0; k < modeHeaders.Count; k++)
				{
					if (modeHeaders[k] == -2)
					{
						headerBits += 5;
					}
					else if (modeHeaders[k] == -1)
					{
						headerBits += 4;
					}
					else if (modeHeaders[k] == -3)
					{
						headerBits += 4;
					}
					else if (modeHeaders[k] == -4)
					{
						headerBits += 3;
					}
					else if (modeHeaders[k] == -20)
					{
						headerBits += 2;
					}
					else if (modeHeaders[k] == -10)
					{
						headerBits += 2;
					}
					else if (modeHeaders[k] == -30)
					{
						headerBits += 2;
					}
					else if (modeHeaders[k] == -40)
					{
						headerBits += 2;
					}
				}
				if (dataBitCount + headerBits <= 68)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
					{
						errorLevel = QRCodeErrorCorrectionLevel.M;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else if (dataBitCount + headerBits <= 84)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else
				{
					fittedVersion = MicroQRCodeVersion.Auto;
				}
			}
			// M4 has three tiers: 80 bits for L, M or Q; 112 bits for L or M; and 128 bits for L
			// only.
			if (fittedVersion == MicroQRCodeVersion.Auto && numericCount <= 35 && alphaNumericCount <= 21 && byteCount <= 15 && kanjiCount <= 9)
			{
				fittedVersion = MicroQRCodeVersion.M4;
				int headerBits = 0;
				for (int l = 0; l < modeHeaders.Count; l++)
				{
					if (modeHeaders[l] == -2)
					{
						headerBits += 6;
					}
					else if (modeHeaders[l] == -1)
					{
						headerBits += 5;
					}
					else if (modeHeaders[l] == -3)
					{
						headerBits += 5;
					}
					else if (modeHeaders[l] == -4)
					{
						headerBits += 4;
					}
					else if (modeHeaders[l] == -20)
					{
						headerBits += 3;
					}
					else if (modeHeaders[l] == -10)
					{
						headerBits += 3;
					}
					else if (modeHeaders[l] == -30)
					{
						headerBits += 3;
					}
					else if (modeHeaders[l] == -40)
					{
						headerBits += 3;
					}
				}
				if (dataBitCount + headerBits <= 80)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
					{
						errorLevel = QRCodeErrorCorrectionLevel.M;
					}
					else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
					{
						errorLevel = QRCodeErrorCorrectionLevel.Q;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else if (dataBitCount + headerBits <= 112)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
					{
						errorLevel = QRCodeErrorCorrectionLevel.M;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else if (dataBitCount + headerBits <= 128)
				{
					if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
					{
						errorLevel = QRCodeErrorCorrectionLevel.L;
					}
					else
					{
						fittedVersion = MicroQRCodeVersion.Auto;
					}
				}
				else
				{
					fittedVersion = MicroQRCodeVersion.Auto;
				}
			}
			int capacity = 0;
			// Nothing up to M4 could hold the data at the requested level.
			if (fittedVersion == MicroQRCodeVersion.Auto)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}
			if (this.version == MicroQRCodeVersion.Auto)
			{
				this.version = fittedVersion;
			}
			else
			{
				// A fixed version repeats the same count, bit and level checks for that version
				// only, and throws instead of moving to a larger version.
				if (this.version == MicroQRCodeVersion.M1)
				{
					if (numericCount > 5 || alphaNumericCount != 0 || byteCount != 0 || kanjiCount != 0)
					{
						throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
					}
				}
				else if (this.version == MicroQRCodeVersion.M2)
				{
					if (numericCount <= 10 && alphaNumericCount <= 6 && byteCount == 0 && kanjiCount == 0)
					{
						int headerBits = 0;
						for (int m = 0; m < modeHeaders.Count; m++)
						{
							if (modeHeaders[m] == -2)
							{
								headerBits += 4;
							}
							else if (modeHeaders[m] == -1)
							{
								headerBits += 3;
							}
							else if (modeHeaders[m] == -20)
							{
								headerBits++;
							}
							else if (modeHeaders[m] == -10)
							{
								headerBits++;
							}
						}
						if (dataBitCount + headerBits <= 32)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
							{
								errorLevel = QRCodeErrorCorrectionLevel.M;
							}
							else
							{
								throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
							}
						}
						else if (dataBitCount + headerBits <= 40)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else
							{
								throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
							}
						}
						else
						{
							throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
						}
					}
					else
					{
						throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
					}
				}
				else if (this.version == MicroQRCodeVersion.M3)
				{
					if (numericCount <= 23 && alphaNumericCount <= 14 && byteCount <= 9 && kanjiCount <= 6)
					{
						int headerBits = 0;
						for (int n = 0; n < modeHeaders.Count; n++)
						{
							if (modeHeaders[n] == -2)
							{
								headerBits += 5;
							}
							else if (modeHeaders[n] == -1)
							{
								headerBits += 4;
							}
							else if (modeHeaders[n] == -3)
							{
								headerBits += 4;
							}
							else if (modeHeaders[n] == -4)
							{
								headerBits += 3;
							}
							else if (modeHeaders[n] == -20)
							{
								headerBits += 2;
							}
							else if (modeHeaders[n] == -10)
							{
								headerBits += 2;
							}
							else if (modeHeaders[n] == -30)
							{
								headerBits += 2;
							}
							else if (modeHeaders[n] == -40)
							{
								headerBits += 2;
							}
						}
						if (dataBitCount + headerBits <= 68)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
							{
								errorLevel = QRCodeErrorCorrectionLevel.M;
							}
							else
							{
								throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
							}
						}
						else if (dataBitCount + headerBits <= 84)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else
							{
								throw new ArgumentOutOfRangeException();
							}
						}
						else
						{
							throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
						}
					}
					else
					{
						throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
					}
				}
				else if (this.version == MicroQRCodeVersion.M4)
				{
					if (numericCount <= 35 && alphaNumericCount <= 21 && byteCount <= 15 && kanjiCount <= 9)
					{
						int headerBits = 0;
						for (int p = 0; p < modeHeaders.Count; p++)
						{
							if (modeHeaders[p] == -2)
							{
								headerBits += 6;
							}
							else if (modeHeaders[p] == -1)
							{
								headerBits += 5;
							}
							else if (modeHeaders[p] == -3)
							{
								headerBits += 5;
							}
							else if (modeHeaders[p] == -4)
							{
								headerBits += 4;
							}
							else if (modeHeaders[p] == -20)
							{
								headerBits += 3;
							}
							else if (modeHeaders[p] == -10)
							{
								headerBits += 3;
							}
							else if (modeHeaders[p] == -30)
							{
								headerBits += 3;
							}
							else if (modeHeaders[p] == -40)
							{
								headerBits += 3;
							}
						}
						if (dataBitCount + headerBits <= 80)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
							{
								errorLevel = QRCodeErrorCorrectionLevel.M;
							}
							else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
							{
								errorLevel = QRCodeErrorCorrectionLevel.Q;
							}
							else
							{
								throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
							}
						}
						else if (dataBitCount + headerBits <= 112)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
							{
								errorLevel = QRCodeErrorCorrectionLevel.M;
							}
							else
							{
								throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
							}
						}
						else if (dataBitCount + headerBits <= 128)
						{
							if (this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
							{
								errorLevel = QRCodeErrorCorrectionLevel.L;
							}
							else
							{
								throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
							}
						}
						else
						{
							throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
						}
					}
					else
					{
						throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
					}
				}
				// From here on, fittedVersion always equals this.version.
				fittedVersion = this.version;
			}
			// Data bit capacity of the chosen version and level. It limits the header-resolved
			// total below and decides how many terminator zeros are added.
			if (this.version == MicroQRCodeVersion.M1)
			{
				capacity = 20;
			}
			else if (this.version == MicroQRCodeVersion.M2)
			{
				capacity = ((errorLevel == QRCodeErrorCorrectionLevel.L) ? 40 : 32);
			}
			else if (this.version == MicroQRCodeVersion.M3)
			{
				capacity = ((errorLevel == QRCodeErrorCorrectionLevel.L) ? 84 : 68);
			}
			else if (this.version == MicroQRCodeVersion.M4)
			{
				if (errorLevel == QRCodeErrorCorrectionLevel.L)
				{
					capacity = 128;
				}
				else if (errorLevel == QRCodeErrorCorrectionLevel.M)
				{
					capacity = 112;
				}
				else
				{
					capacity = 80;
				}
			}
			// Replaces placeholder tags with real widths. Count tags become 3 to 6 bits, and mode
			// tags become 1 to 3 bits whose value is the mode number. M1 has no mode indicator, so
			// the first tag is dropped and the count gets 3 bits.
			if (fittedVersion == MicroQRCodeVersion.M1)
			{
				// For "12345" this leaves widths 3, 10 and 7, a total of 20, which equals the M1
				// capacity.
				bitLengths[1] = 3;
				bitLengths.RemoveAt(0);
				values.RemoveAt(0);
			}
			else if (fittedVersion == MicroQRCodeVersion.M2)
			{
				for (int i = 0; i < bitLengths.Count; i++)
				{
					if (bitLengths[i] < 0)
					{
						if (bitLengths[i] == -2)
						{
							bitLengths[i] = 4;
						}
						else if (bitLengths[i] == -1)
						{
							bitLengths[i] = 3;
						}
						else if (bitLengths[i] == -20)
						{
							bitLengths[i] = 1;
							values[i] = 0;
						}
						else if (bitLengths[i] == -10)
						{
							bitLengths[i] = 1;
							values[i] = 1;
						}
					}
				}
			}
			else if (fittedVersion == MicroQRCodeVersion.M3)
			{
				for (int i = 0; i < bitLengths.Count; i++)
				{
					if (bitLengths[i] < 0)
					{
						if (bitLengths[i] == -2)
						{
							bitLengths[i] = 5;
						}
						else if (bitLengths[i] == -1)
						{
							bitLengths[i] = 4;
						}
						else if (bitLengths[i] == -3)
						{
							bitLengths[i] = 4;
						}
						else if (bitLengths[i] == -4)
						{
							bitLengths[i] = 3;
						}
						else if (bitLengths[i] == -20)
						{
							bitLengths[i] = 2;
							values[i] = 0;
						}
						else if (bitLengths[i] == -10)
						{
							bitLengths[i] = 2;
							values[i] = 1;
						}
						else if (bitLengths[i] == -30)
						{
							bitLengths[i] = 2;
							values[i] = 2;
						}
						else if (bitLengths[i] == -40)
						{
							bitLengths[i] = 2;
							values[i] = 3;
						}
					}
				}
			}
			else if (fittedVersion == MicroQRCodeVersion.M4)
			{
				for (int i = 0; i < bitLengths.Count; i++)
				{
					if (bitLengths[i] < 0)
					{
						if (bitLengths[i] == -2)
						{
							bitLengths[i] = 6;
						}
						else if (bitLengths[i] == -1)
						{
							bitLengths[i] = 5;
						}
						else if (bitLengths[i] == -3)
						{
							bitLengths[i] = 5;
						}
						else if (bitLengths[i] == -4)
						{
							bitLengths[i] = 4;
						}
						else if (bitLengths[i] == -20)
						{
							bitLengths[i] = 3;
							values[i] = 0;
						}
						else if (bitLengths[i] == -10)
						{
							bitLengths[i] = 3;
							values[i] = 1;
						}
						else if (bitLengths[i] == -30)
						{
							bitLengths[i] = 3;
							values[i] = 2;
						}
						else if (bitLengths[i] == -40)
						{
							bitLengths[i] = 3;
							values[i] = 3;
						}
					}
				}
			}
			// This total includes the header bits, so it can exceed capacity even when the fitting
			// passed.
			int totalBits = 0;
			for (int i = 0; i < bitLengths.Count; i++)
			{
				if (bitLengths[i] > 0)
				{
					totalBits += bitLengths[i];
				}
			}
			if (totalBits > capacity)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}
			// The version's integer value doubles as its number, 1 to 4, in all of the arithmetic
			// below.
			int versionNumber = (int)this.version;
			this.GetCache().Add("MicroQRCodeVersion", this.version);
			this.GetCache().Add("QRCodeErrorCorrectionLevel", errorLevel);
			StringBuilder bits = new StringBuilder();
			for (int i = 0; i < bitLengths.Count; i++)
			{
				bits.Append(this.ToBinaryPadded(values[i], bitLengths[i]));
			}
			// Adds a terminator of 2*version+1 zeros, cut short if less room is left. For example,
			// M2-L with 30 bits gets 5 zeros, giving 35.
			if (capacity > bits.Length)
			{
				if (capacity - bits.Length >= 2 * versionNumber + 1)
				{
					bits.Append("0".PadLeft(2 * versionNumber + 1, '0'));
				}
				else if (capacity - bits.Length < 2 * versionNumber + 1)
				{
					bits.Append("0".PadLeft(capacity - bits.Length, '0'));
				}
			}
			int lastHalfCodeword = -1;
			// When versions 1 and 3 are filled exactly, the last 4 bits form a half codeword. For
			// example, 20 bits for M1 give two full bytes and a 4-bit tail. The tail is added
			// right-padded to 8 bits, and its raw 4-bit value is kept for the codeword array.
			if ((versionNumber == 1 || versionNumber == 3) && capacity == bits.Length)
			{
				string text = bits.ToString();
				for (int i = 0; i < text.Length - 4; i += 8)
				{
					this.SpecialCodes.Add(Convert.ToInt32(text.Substring(i, 8), 2));
				}
				lastHalfCodeword = Convert.ToInt32(text.Substring(text.Length - 4, 4), 2);
				this.SpecialCodes.Add(Convert.ToInt32(text.Substring(text.Length - 4, 4).PadRight(8, '0'), 2));
			}
			else
			{
				// Otherwise the bits are zero-padded to a whole byte and split into bytes.
				int remainder = bits.Length % 8;
				if (remainder > 0)
				{
					bits.Append("0".PadLeft(8 - remainder, '0'));
				}
				string text2 = bits.ToString();
				for (int i = 0; i < text2.Length; i += 8)
				{
					this.SpecialCodes.Add(Convert.ToInt32(text2.Substring(i, 8), 2));
				}
			}
			// Data codeword counts: 3 for M1, 5 or 4 for M2, 11 or 9 for M3, and 16, 14 or 10 for
			// M4, by error level.
			int dataCodewordCount = 3;
			if (versionNumber == 2)
			{
				dataCodewordCount = ((errorLevel == QRCodeErrorCorrectionLevel.L) ? 5 : 4);
			}
			else if (versionNumber == 3)
			{
				dataCodewordCount = ((errorLevel == QRCodeErrorCorrectionLevel.L) ? 11 : 9);
			}
			else if (versionNumber == 4)
			{
				if (errorLevel == QRCodeErrorCorrectionLevel.L)
				{
					dataCodewordCount = 16;
				}
				else if (errorLevel == QRCodeErrorCorrectionLevel.M)
				{
					dataCodewordCount = 14;
				}
				else
				{
					dataCodewordCount = 10;
				}
			}
			// Fills the missing data codewords with two alternating pad bytes. For versions 1 and
			// 3 the final slot is kept for a trailing 0, which becomes the 4-bit half codeword.
			// For example, M1 with one data byte gets one pad byte and then 0.
			if (this.SpecialCodes.Count < dataCodewordCount)
			{
				int padCount = dataCodewordCount - this.SpecialCodes.Count;
				if (versionNumber == 1 || versionNumber == 3)
				{
					padCount--;
				}
				byte b = 236;
				byte b2 = 17;
				bool useFirstPad = true;
				for (int i = 0; i < padCount; i++)
				{
					if (useFirstPad)
					{
						this.SpecialCodes.Add(b);
					}
					else
					{
						this.SpecialCodes.Add(b2);
					}
					useFirstPad = !useFirstPad;
				}
				if (versionNumber == 1 || versionNumber == 3)
				{
					this.SpecialCodes.Add(0);
				}
			}
			// Total data plus check codewords: 5, 10, 17 or 24 by version.
			int totalCodewordCount = 5;
			if (versionNumber == 2)
			{
				totalCodewordCount = 10;
			}
			else if (versionNumber == 3)
			{
				totalCodewordCount = 17;
			}
			else if (versionNumber == 4)
			{
				totalCodewordCount = 24;
			}
			int errorLevelIndex = (int)errorLevel;
			ReedSolomonEncoder reedSolomon = new ReedSolomonEncoder();
			reedSolomon.InitTables(285);
			// errorLevelIndex chooses the row. Because M1 keeps errorLevel at H, it uses H's row
			// within the version 1 group.
			int[] blockInfo = MicroQrCodeEncoder.rs_block_order[(versionNumber - 1) * 4 + errorLevelIndex];
			int blockGroups = 1;
			int offset = 0;
			int[] dataCodewords = this.SpecialCodes.ToArray();
			// blockGroups is 1, so the table's block count and data width from columns 0 and 1
			// size the arrays.
			int blockCount = (blockGroups > 1) ? (blockInfo[0] + blockInfo[3]) : blockInfo[0];
			int[,] dataBlocks = new int[blockCount, (blockGroups > 1) ? blockInfo[4] : blockInfo[1]];
			int[,] eccBlocks = new int[blockCount, blockInfo[2]];
			for (int i = 0; i < blockCount; i++)
			{
				for (int j = 0; j < dataBlocks.GetLength(1); j++)
				{
					dataBlocks[i, j] = -1;
				}
				for (int j = 0; j < eccBlocks.GetLength(1); j++)
				{
					eccBlocks[i, j] = -1;
				}
			}
			int blockIndex = 0;
			for (int group = 0; group < blockGroups; group++)
			{
				int blocksInGroup = blockInfo[group * 3];
				for (int b3 = 0; b3 < blocksInGroup; b3++)
				{
					int dataCount = blockInfo[group + 1 + group * 2];
					int eccCount = blockInfo[group + 2 + group * 2];
					int[] block = new int[dataCount + eccCount];
					// Takes the next dataCount codewords, then writes eccCount check words after
					// them in the same array.
					Array.Copy(dataCodewords, offset, block, 0, dataCount);
					offset += dataCount;
					reedSolomon.BuildGenerator(eccCount, 0);
					reedSolomon.ComputeCheckWords(ref block, dataCount);
					for (int k = 0; k < dataCount; k++)
					{
						dataBlocks[blockIndex, k] = block[k];
					}
					for (int k = 0; k < eccCount; k++)
					{
						eccBlocks[blockIndex, k] = block[dataCount + k];
					}
					blockIndex++;
				}
			}
			// Interleaves column by column across blocks: all data codewords first, then all check
			// codewords.
			this.Codewords = new int[totalCodewordCount];
			int codewordIndex = 0;
			for (int col = 0; col < dataBlocks.GetLength(1); col++)
			{
				for (int row = 0; row < blockCount; row++)
				{
					if (dataBlocks[row, col] > -1)
					{
						this.Codewords[codewordIndex] = dataBlocks[row, col];
						codewordIndex++;
					}
				}
			}
			// Puts the raw 4-bit tail in the last data slot, so that GetCodewordBits, which writes
			// that slot 4 bits wide, emits the real bits.
			if (lastHalfCodeword > -1)
			{
				this.Codewords[dataBlocks.GetLength(1) - 1] = lastHalfCodeword;
			}
			for (int col = 0; col < eccBlocks.GetLength(1); col++)
			{
				for (int row = 0; row < blockCount; row++)
				{
					if (eccBlocks[row, col] > -1)
					{
						this.Codewords[codewordIndex] = eccBlocks[row, col];
						codewordIndex++;
					}
				}
			}
			int size = this.GetMatrixSize(versionNumber);
			this.ColumnCount = this.RowCount = size;
			this.DataBits = new int[size * size];
			bool dark = true;
			// Row 0 and column 0 carry the timing pattern, alternating 17 and 16 and starting with
			// 17 at the corner.
			for (int i = 0; i < size; i++)
			{
				this.DataBits[i] = (dark ? 17 : 16);
				this.DataBits[i * size] = (dark ? 17 : 16);
				dark = !dark;
			}
			this.SetLocator(ref this.DataBits, size, 0, 0);
			// Row 7 and column 7, cells 0 to 7, take the value 8, a separator next to the locator.
			for (int i = 0; i < 7; i++)
			{
				this.DataBits[7 * size + i] = 8;
				this.DataBits[i * size + 7] = 8;
			}
			this.DataBits[7 * size + 7] = 8;
			// Reserves row 8 and column 8, cells 1 to 8, for format bits with the value 64.
			// PlaceFormatInfo later overwrites these cells with 64 or 65.
			for (int i = 1; i < 8; i++)
			{
				this.DataBits[8 * size + i] = 64;
				this.DataBits[i * size + 8] = 64;
			}
			this.DataBits[8 * size + 8] = 64;
			string codewordBits = this.GetCodewordBits(versionNumber);
			int[] moduleMap;
			if (versionNumber == 1)
			{
				moduleMap = this.moduleMapM1;
			}
			else if (versionNumber == 2)
			{
				moduleMap = this.moduleMapM2;
			}
			else if (versionNumber == 3)
			{
				moduleMap = this.moduleMapM3;
			}
			else
			{
				moduleMap = this.moduleMapM4;
			}
			// Sets each mapped cell to its codeword bit. A map value of 0 fails the >0 test, so
			// bit 0 cannot be placed by this loop.
			for (int i = 0; i < moduleMap.Length - 1; i++)
			{
				if (moduleMap[i] > 0)
				{
					this.DataBits[i] = this.BinaryCharToBit(codewordBits[moduleMap[i]]);
				}
			}
			// Bit 0 is written to the last cell directly.
			this.DataBits[moduleMap.Length - 1] = this.BinaryCharToBit(codewordBits[0]);
			// Cells still holding 0 or 1 are data. Every function value used here is 8 or more, so
			// masking leaves function cells alone.
			int maskIndex = this.ApplyBestMask(ref this.DataBits, size);
			int symbolNumber = 0;
			// Symbol number 0 to 7, one per version and level pair.
			switch (versionNumber)
			{
				case 1:
					symbolNumber = 0;
					break;
				case 2:
					if (errorLevel == QRCodeErrorCorrectionLevel.L)
					{
						symbolNumber = 1;
					}
					else if (errorLevel == QRCodeErrorCorrectionLevel.M)
					{
						symbolNumber = 2;
					}
					break;
				case 3:
					if (errorLevel == QRCodeErrorCorrectionLevel.L)
					{
						symbolNumber = 3;
					}
					else if (errorLevel == QRCodeErrorCorrectionLevel.M)
					{
						symbolNumber = 4;
					}
					break;
				case 4:
					if (errorLevel == QRCodeErrorCorrectionLevel.L)
					{
						symbolNumber = 5;
					}
					else if (errorLevel == QRCodeErrorCorrectionLevel.M)
					{
						symbolNumber = 6;
					}
					else if (errorLevel == QRCodeErrorCorrectionLevel.Q)
					{
						symbolNumber = 7;
					}
					break;
			}
			// Joins the 3-bit symbol number and the 2-bit mask into the table index. For example,
			// symbol 4 with mask 2 gives "10010" = 18, and that entry is written as 15 bits.
			string formatBits = this.ToBinaryPadded(this.formatInfoTable[this.ParseBinary(this.ToBinaryPadded(symbolNumber, 3) + this.ToBinaryPadded(maskIndex, 2))], 15);
			this.PlaceFormatInfo(ref this.DataBits, size, formatBits);
		}

		/// <summary>
		/// Picks the mode for the character at position, based on the current SelectedMask. From
		/// byte or kanji, a run of 3 or more digits switches to numeric. From alphanumeric, a run
		/// of 6 or more does, and an alphanumeric symbol always stays alphanumeric. The first
		/// branch and the fallback make the same choice: kanji, then byte for control or symbol
		/// codes, then alphanumeric, else numeric.
		/// </summary>
		private int GetBestMode(int position)
		{
			int code = this.EncodedSegments[position];
			if (this.SelectedMask == -1)
			{
				if (this.IsKanji(code))
				{
					return 4;
				}
				if (this.IsControlOrSymbol(code))
				{
					return 3;
				}
				if (this.IsAlphaNumericSymbol(code))
				{
					return 1;
				}
				return 2;
			}
			else if (this.SelectedMask == 3)
			{
				if (this.IsKanji(code))
				{
					return 4;
				}
				if (this.IsDigitCode(code) && this.CountDigits(position) >= 3)
				{
					return 2;
				}
				return 3;
			}
			else if (this.SelectedMask == 1)
			{
				if (this.IsAlphaNumericSymbol(code))
				{
					return 1;
				}
				if (this.IsKanji(code))
				{
					return 4;
				}
				if (this.IsControlOrSymbol(code))
				{
					return 3;
				}
				if (this.IsDigitCode(code) && this.CountDigits(position) >= 6)
				{
					return 2;
				}
				return 1;
			}
			else if (this.SelectedMask == 4)
			{
				if (this.IsKanji(code))
				{
					return 4;
				}
				if (this.IsControlOrSymbol(code))
				{
					return 3;
				}
				if (this.IsAlphaNumericSymbol(code))
				{
					return 1;
				}
				if (this.IsDigitCode(code) && this.CountDigits(position) >= 3)
				{
					return 2;
				}
				return 3;
			}
			else
			{
				if (this.IsKanji(code))
				{
					return 4;
				}
				if (this.IsControlOrSymbol(code))
				{
					return 3;
				}
				if (this.IsAlphaNumericSymbol(code))
				{
					return 1;
				}
				return 2;
			}
		}

		/// <summary>
		/// Length of the run of decimal digits starting at position. For example, "12A" gives 2,
		/// and a non-digit at position gives 0.
		/// </summary>
		private int CountDigits(int position)
		{
			int count = 0;
			for (int length = this.EncodedSegments.Length, i = position; i < length; i++)
			{
				if (!this.IsDecimalDigit(this.EncodedSegments[i]))
				{
					break;
				}
				count++;
			}
			return count;
		}

		/// <summary>
		/// Writes every codeword as 8 bits, except the half codeword: index 2 for M1, index 10 for
		/// M3-L and index 8 for M3-M are written as 4 bits.
		/// </summary>
		private string GetCodewordBits(int versionNumber)
		{
			StringBuilder bits = new StringBuilder();
			int count = this.Codewords.Length;
			int width = 8;
			for (int i = 0; i < count; i++)
			{
				if (versionNumber == 1 && i == 2)
				{
					width = 4;
				}
				else if (versionNumber == 3 && this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L && i == 10)
				{
					width = 4;
				}
				else if (versionNumber == 3 && this.ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M && i == 8)
				{
					width = 4;
				}
				else
				{
					width = 8;
				}
				bits.Append(this.ToBinaryPadded(this.Codewords[i], width));
			}
			return bits.ToString();
		}

		/// <summary>
		/// Tries all four masks on a scratch copy, scores each with EvaluateMask, flips the data
		/// cells of the best one in place and returns its index 0 to 3.
		/// </summary>
		private int ApplyBestMask(ref int[] matrix, int size)
		{
			int[] scores = new int[8];
			int[] patterns = new int[size * size];
			int[] masked = new int[size * size];
			// Bits 1, 2, 4 and 8 of patterns[cell] record whether masks 0 to 3 would flip a data
			// cell. Function cells stay 0.
			for (int col = 0; col < size; col++)
			{
				for (int row = 0; row < size; row++)
				{
					if (matrix[row * size + col] <= 1)
					{
						if (row % 2 == 0)
						{
							patterns[row * size + col]++;
						}
						if ((row / 2 + col / 3) % 2 == 0)
						{
							patterns[row * size + col] += 2;
						}
						if ((row * col % 2 + row * col % 3) % 2 == 0)
						{
							patterns[row * size + col] += 4;
						}
						if (((row + col) % 2 + row * col % 3) % 2 == 0)
						{
							patterns[row * size + col] += 8;
						}
					}
				}
			}
			// XOR with 255 for dark data cells makes bit k of masked the cell's colour after mask
			// k. Function cells count as light here.
			for (int col = 0; col < size; col++)
			{
				for (int row = 0; row < size; row++)
				{
					int invert;
					if (matrix[row * size + col] == 1)
					{
						invert = 255;
					}
					else
					{
						invert = 0;
					}
					masked[row * size + col] = patterns[row * size + col] ^ invert;
				}
			}
			for (int mask = 0; mask < 4; mask++)
			{
				scores[mask] = this.EvaluateMask(ref masked, size, mask);
			}
			int bestMask = 0;
			int bestScore = scores[0];
			// The highest score wins. Ties keep the lower mask index, since only a strictly
			// greater score replaces the best.
			for (int mask = 1; mask < 4; mask++)
			{
				if (scores[mask] > bestScore)
				{
					bestMask = mask;
					bestScore = scores[mask];
				}
			}
			for (int col = 0; col < size; col++)
			{
				for (int row = 0; row < size; row++)
				{
					bool flip = false;
					switch (bestMask)
					{
						case 0:
							if ((patterns[row * size + col] & 1) != 0)
							{
								flip = true;
							}
							break;
						case 1:
							if ((patterns[row * size + col] & 2) != 0)
							{
								flip = true;
							}
							break;
						case 2:
							if ((patterns[row * size + col] & 4) != 0)
							{
								flip = true;
							}
							break;
						case 3:
							if ((patterns[row * size + col] & 8) != 0)
							{
								flip = true;
							}
							break;
					}
					// The <=1 check confines the flip to data cells.
					if (flip && matrix[row * size + col] <= 1)
					{
						if (matrix[row * size + col] == 1)
						{
							matrix[row * size + col] = 0;
						}
						else
						{
							matrix[row * size + col] = 1;
						}
					}
				}
			}
			return bestMask;
		}

		/// <summary>
		/// Counts dark modules in the right column and the bottom row, skipping index 0 of each.
		/// The smaller count times 16 plus the larger is the score. For example, counts of 3 and 5
		/// score 3*16+5 = 53.
		/// </summary>
		private int EvaluateMask(ref int[] masked, int size, int maskIndex)
		{
			byte[] dark = new byte[size * size];
			for (int col = 0; col < size; col++)
			{
				for (int row = 0; row < size; row++)
				{
					int index = row * size + col;
					switch (maskIndex)
					{
						case 0:
							if ((masked[index] & 1) != 0)
							{
								dark[index] = 1;
							}
							break;
						case 1:
							if ((masked[index] & 2) != 0)
							{
								dark[index] = 1;
							}
							break;
						case 2:
							if ((masked[index] & 4) != 0)
							{
								dark[index] = 1;
							}
							break;
						case 3:
							if ((masked[index] & 8) != 0)
							{
								dark[index] = 1;
							}
							break;
					}
				}
			}
			int rightEdge = 0;
			int bottomEdge = 0;
			for (int i = 1; i < size; i++)
			{
				if (dark[i * size + (size - 1)] == 1)
				{
					rightEdge++;
				}
				if (dark[size * (size - 1) + i] == 1)
				{
					bottomEdge++;
				}
			}
			int score;
			if (rightEdge <= bottomEdge)
			{
				score = rightEdge * 16 + bottomEdge;
			}
			else
			{
				score = bottomEdge * 16 + rightEdge;
			}
			return score;
		}

		/// <summary>
		/// Writes the 15 format bits from the last character backwards. Those at i = 0 to 7 go down
		/// column 8, rows 1 to 8. Those at i = 8 to 14 go along row 8, columns 7 back to 1. Each is
		/// stored as 65 for '1' and 64 for '0'.
		/// </summary>
		private void PlaceFormatInfo(ref int[] matrix, int size, string formatBits)
		{
			for (int i = 0; i < 15; i++)
			{
				if (i <= 7)
				{
					matrix[size * (i + 1) + 8] = ((formatBits[14 - i] == '1') ? 65 : 64);
				}
				else
				{
					matrix[size * 8 + (7 - (i - 8))] = ((formatBits[14 - i] == '1') ? 65 : 64);
				}
			}
		}
	}
