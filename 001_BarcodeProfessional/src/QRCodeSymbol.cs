/*
 * Builds a QR Code symbol from the parsed content and turns it into drawable rectangles.
 * ResetShapes calls DrawModules, and DrawModules runs EncodeMatrix first. EncodeMatrix splits the
 * content into mode segments: SelectSegments and ComputeModes choose them in Auto encoding, and
 * Analyze switches modes greedily otherwise. The segments become parallel lists of bit widths and
 * values, which are packed into 8-bit codewords, padded, Reed-Solomon encoded per block and
 * interleaved into CodewordBuffer. The matrix in ModuleBits then gets function patterns, the
 * codeword bits in a zigzag, a fixed or lowest-scoring mask and the format bits, and DrawModules
 * reads it row by row. A fixed m_Version is kept when the data fits and DATA_OVERFLOW is thrown
 * when it does not, while Auto is replaced by the smallest version that fits.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Neodynamic.WinControls.BarcodeProfessional;

internal partial class QRCodeSymbol : QrCodeEncoderBase
{
	/// <summary>
	/// Running vertical offset; it advances by ModuleSize per drawn row, so after DrawModules it
	/// equals the row count times ModuleSize.
	/// </summary>
	private double curY;

	/// <summary>
	/// Indexed by version and used by EncodeMatrix as the total number of codewords, data plus
	/// error correction, which sizes CodewordBuffer.
	/// </summary>
	private static readonly int[] PATTERN_POSITION_TABLE;

	/// <summary>
	/// Indexed [error correction level, version]. It is compared against bit totals and divided by
	/// 8 to get the data codeword count, so it serves as the data bit capacity.
	/// </summary>
	private static readonly int[,] DATAWIDTH_TABLE;

	/// <summary>
	/// One entry per version and level at index (version - 1) * 4 + level, read as triples of block
	/// count, data codewords per block and error correction codewords per block, one triple per
	/// block group.
	/// </summary>
	private static readonly int[][] EC_TABLE;

	/// <summary>
	/// Alignment pattern centre coordinates, seven slots per version starting with version 2, read
	/// at (version - 2) * 7 + k.
	/// </summary>
	private static readonly int[] XCW_COUNT;

	/// <summary>
	/// Number of alignment coordinates per axis, indexed by version - 1.
	/// </summary>
	private static readonly int[] XCW_ANGLE_CORRECTION;

	/// <summary>
	/// 15-character bit strings indexed by level * 8 + mask, written by AddFormatInfo.
	/// </summary>
	private static readonly string[] FORMAT_STRING;

	/// <summary>
	/// Together with MIRROR_Y, gives the column and row of each of the 15 bits in the first copy of
	/// the format information.
	/// </summary>
	private static readonly byte[] MIRROR_X;

	private static readonly byte[] MIRROR_Y;

	/// <summary>
	/// Auto lets encoding pick the smallest version that fits. EncodeMatrix overwrites the field,
	/// so after a render GetVersion returns the version actually used.
	/// </summary>
	private QRCodeVersion m_Version;

	/// <summary>
	/// Auto makes DoDataMasking score all eight masks; any other value selects the mask whose index
	/// is the enum value minus one.
	/// </summary>
	private QRCodeMask m_Mask;

	/// <summary>
	/// Read only by GetDataCodewordCount, which subtracts the product of the [level, version]
	/// entries of the two arrays from the data codeword count.
	/// </summary>
	private readonly byte[,] xCoord;
	private readonly byte[,] yCoord;

	public QRCodeVersion GetVersion()
	{
		return m_Version;
	}

	public void SetVersion(QRCodeVersion value)
	{
		m_Version = value;
	}

	public QRCodeMask GetMask()
	{
		return m_Mask;
	}

	public void SetMask(QRCodeMask value)
	{
		m_Mask = value;
	}

	/// <summary>
	/// Empty content is rejected here, before any encoding work, so EncodeMatrix never sees a
	/// zero-length string from this path.
	/// </summary>
	internal override void ResetShapes()
	{
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}

		base.ResetShapes();
		DrawModules();
	}

	/// <summary>
	/// MaskPattern and Version hold the matrix side length (EncodeMatrix sets both to it), so they
	/// serve as the row and column counts here.
	/// </summary>
	protected virtual void DrawModules()
	{
		EncodeMatrix();
		curY = 0d;
		double x = 0.0;
		double y = curY;
		int module = 0;
		// With no quiet zone each module for which IsKnownModeIndicator holds becomes one
		// ModuleSize square at (col, row) times ModuleSize.
		if (GetQuietZone() == 0.0)
		{
			for (int row = 0; row < MaskPattern; row++)
			{
				for (int col = 0; col < Version; col++)
				{
					module = ModuleBits[row * Version + col];
					if (IsKnownModeIndicator(module))
					{
						AddRectangle(x + ModuleSize * col, y + ModuleSize * row, ModuleSize);
					}
				}

				curY += ModuleSize;
			}

			return;
		}

		// With a quiet zone, each dark module's rectangle is adjusted by GetQuietZone toward the
		// module above and to the right, depending on which of those neighbours are dark, so
		// adjacent modules join without seams.
		y += GetQuietZone();
		int above = 0;
		int right = 0;
		int aboveRight = 0;
		for (int num = 0; num < MaskPattern; num++)
		{
			for (int num2 = 0; num2 < Version; num2++)
			{
				module = ModuleBits[num * Version + num2];
				if (!IsKnownModeIndicator(module))
				{
					continue;
				}

				// Neighbours outside the matrix (above row 0, right of the last column) count as
				// value 0.
				if (num > 0)
				{
					above = ModuleBits[(num - 1) * Version + num2];
				}
				else
				{
					above = 0;
				}

				if (num2 < Version - 1)
				{
					right = ModuleBits[num * Version + num2 + 1];
				}
				else
				{
					right = 0;
				}

				if (num > 0 && num2 < Version - 1)
				{
					aboveRight = ModuleBits[(num - 1) * Version + num2 + 1];
				}
				else
				{
					aboveRight = 0;
				}

				// Neither neighbour dark: the rectangle is moved up by the quiet zone amount and
				// grown by it in both width and height.
				if (!IsKnownModeIndicator(above) && !IsKnownModeIndicator(right))
				{
					Shapes.GetBars().Add(new BarRectangle2(x + ModuleSize * num2, y + ModuleSize * num - GetQuietZone(), ModuleSize + GetQuietZone(), ModuleSize + GetQuietZone()));
				}
				else if (!IsKnownModeIndicator(above) && IsKnownModeIndicator(right))
				{
					Shapes.GetBars().Add(new BarRectangle2(x + ModuleSize * num2, y + ModuleSize * num - GetQuietZone(), ModuleSize, ModuleSize + GetQuietZone()));
				}
				else if (IsKnownModeIndicator(above) && !IsKnownModeIndicator(right))
				{
					Shapes.GetBars().Add(new BarRectangle2(x + ModuleSize * num2, y + ModuleSize * num, ModuleSize + GetQuietZone(), ModuleSize));
				}
				else if (!IsKnownModeIndicator(aboveRight))
				{
					Shapes.GetBars().Add(new BarRectangle2(x + ModuleSize * num2, y + ModuleSize * num, ModuleSize + GetQuietZone(), ModuleSize));
					Shapes.GetBars().Add(new BarRectangle2(x + ModuleSize * num2 + ModuleSize + GetQuietZone(), y + ModuleSize * num - GetQuietZone(), Math.Abs(GetQuietZone()), ModuleSize + GetQuietZone()));
				}
				else
				{
					Shapes.GetBars().Add(new BarRectangle2(x + ModuleSize * num2, y + ModuleSize * num, ModuleSize, ModuleSize));
				}
			}

			curY += ModuleSize;
		}
	}

	/// <summary>
	/// Greedy segmenter for a fixed EncodingMode. It builds two parallel lists: dataStream holds
	/// bit widths and quantityStream the values to write at those widths. A negative width -k is a
	/// placeholder for the character count field of a mode k segment, whose length depends on the
	/// version, and the matching quantity is that segment's character count, filled in when the
	/// segment closes. The mode indices pack data as follows: 2 is digit groups, 1 is pairs in base
	/// 45, 3 is 8 bits per value and 4 is 13 bits per value.
	/// </summary>
	private QRCodeVersion Analyze(out List<int> a_SequenceStream, out List<int> a_CounterStream, out int a_TotalDataBits)
	{
		List<int> dataStream = new List<int>();
		List<int> quantityStream = new List<int>();
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = ParsedValues.Length;
		QRCodeVersion result;
		// A leading -1002 value writes a 4-bit indicator 7 followed by an ECI designator of 8, 16
		// or 24 bits. For example, EciByIndex 26 gives a 1-bit 0 and then 26 in 7 bits.
		if (ParsedValues[num3] == -1002)
		{
			dataStream.Add(4);
			quantityStream.Add(7);
			if (EciByIndex[num3] <= 127)
			{
				dataStream.Add(1);
				quantityStream.Add(0);
				dataStream.Add(7);
				quantityStream.Add(EciByIndex[num3]);
			}
			else if (EciByIndex[num3] > 127 && EciByIndex[num3] <= 16383)
			{
				dataStream.Add(2);
				quantityStream.Add(2);
				dataStream.Add(14);
				quantityStream.Add(EciByIndex[num3]);
			}
			else
			{
				dataStream.Add(3);
				quantityStream.Add(6);
				dataStream.Add(21);
				quantityStream.Add(EciByIndex[num3]);
			}

			num3++;
		}

		// A leading -1001 value writes a 4-bit header with value 5 and consumes one value.
		if (ParsedValues[num3] == -1001)
		{
			dataStream.Add(4);
			quantityStream.Add(5);
			num3++;
		}

		if (EncodingMode == QRCodeEncoding.Auto)
		{
			FirstEciIndex = SelectMode(num3);
		}
		else
		{
			// If the first value cannot be written in the requested mode, SelectMode picks a mode
			// and EncodingMode is changed to match it, so the caller's setting is replaced for the
			// rest of this run.
			bool flag2 = false;
			if (EncodingMode == QRCodeEncoding.Numeric)
			{
				if (!IsDigitCode(ParsedValues[num3]))
				{
					FirstEciIndex = SelectMode(num3);
					flag2 = true;
				}
			}
			else if (EncodingMode == QRCodeEncoding.AlphaNumeric)
			{
				if (!IsAlphanumeric(ParsedValues[num3]))
				{
					FirstEciIndex = SelectMode(num3);
					flag2 = true;
				}
			}
			else if (EncodingMode == QRCodeEncoding.Byte)
			{
				if (IsShiftJisDouble(ParsedValues[num3]))
				{
					FirstEciIndex = SelectMode(num3);
					flag2 = true;
				}
			}
			else if (EncodingMode == QRCodeEncoding.Kanji && !IsShiftJisDouble(ParsedValues[num3]))
			{
				FirstEciIndex = SelectMode(num3);
				flag2 = true;
			}

			if (flag2)
			{
				if (FirstEciIndex == 1)
				{
					EncodingMode = QRCodeEncoding.AlphaNumeric;
				}
				else if (FirstEciIndex == 3)
				{
					EncodingMode = QRCodeEncoding.Byte;
				}
				else if (FirstEciIndex == 4)
				{
					EncodingMode = QRCodeEncoding.Kanji;
				}
				else if (FirstEciIndex == 2)
				{
					EncodingMode = QRCodeEncoding.Numeric;
				}
			}
		}

		// Writes the 4-bit indicator of the starting mode: 2 for index 1, 4 for index 3, 8 for
		// index 4, 1 for index 2.
		if (EncodingMode == QRCodeEncoding.AlphaNumeric || FirstEciIndex == 1)
		{
			FirstEciIndex = 1;
			dataStream.Add(4);
			quantityStream.Add(2);
		}
		else if (EncodingMode == QRCodeEncoding.Byte || FirstEciIndex == 3)
		{
			FirstEciIndex = 3;
			dataStream.Add(4);
			quantityStream.Add(4);
		}
		else if (EncodingMode == QRCodeEncoding.Kanji || FirstEciIndex == 4)
		{
			FirstEciIndex = 4;
			dataStream.Add(4);
			quantityStream.Add(8);
		}
		else if (EncodingMode == QRCodeEncoding.Numeric || FirstEciIndex == 2)
		{
			FirstEciIndex = 2;
			dataStream.Add(4);
			quantityStream.Add(1);
		}

		// num2 remembers where the open segment's count placeholder sits, so it can be patched
		// once the segment's length is known.
		dataStream.Add(-FirstEciIndex);
		quantityStream.Add(-1);
		num2 = quantityStream.Count - 1;

		while (num3 < num4)
		{
			// An ECI value inside the data closes the open segment with its count, writes the ECI
			// header and designator, and starts a new segment in the mode SelectMode picks for the
			// next value.
			if (ParsedValues[num3] == -1002)
			{
				dataStream[num2] = -FirstEciIndex;
				quantityStream[num2] = num;
				num = 0;
				dataStream.Add(4);
				quantityStream.Add(7);
				if (EciByIndex[num3] <= 127)
				{
					dataStream.Add(1);
					quantityStream.Add(0);
					dataStream.Add(7);
					quantityStream.Add(EciByIndex[num3]);
				}
				else if (EciByIndex[num3] > 127 && EciByIndex[num3] <= 16383)
				{
					dataStream.Add(2);
					quantityStream.Add(2);
					dataStream.Add(14);
					quantityStream.Add(EciByIndex[num3]);
				}
				else
				{
					dataStream.Add(3);
					quantityStream.Add(6);
					dataStream.Add(21);
					quantityStream.Add(EciByIndex[num3]);
				}

				num3++;
				FirstEciIndex = SelectMode(num3);
				if (FirstEciIndex == 1)
				{
					dataStream.Add(4);
					quantityStream.Add(2);
				}
				else if (FirstEciIndex == 3)
				{
					dataStream.Add(4);
					quantityStream.Add(4);
				}
				else if (FirstEciIndex == 4)
				{
					dataStream.Add(4);
					quantityStream.Add(8);
				}
				else if (FirstEciIndex == 2)
				{
					dataStream.Add(4);
					quantityStream.Add(1);
				}

				dataStream.Add(-FirstEciIndex);
				quantityStream.Add(-1);
				num2 = quantityStream.Count - 1;
			}

			if (FirstEciIndex == 2)
			{
				// Digits are packed three at a time in 10 bits, with a leftover pair in 7 bits or
				// a single digit in 4 bits. For example, "123" gives the value 123 in 10 bits.
				if (IsDigitCode(ParsedValues[num3]))
				{
					if (num3 + 1 < num4 && IsDigitCode(ParsedValues[num3 + 1]))
					{
						if (num3 + 2 < num4 && IsDigitCode(ParsedValues[num3 + 2]))
						{
							dataStream.Add(10);
							quantityStream.Add(((ParsedValues[num3] - 48) * 100) + ((ParsedValues[num3 + 1] - 48) * 10) + (ParsedValues[num3 + 2] - 48));
							num += 3;
							num3 += 3;
						}
						else
						{
							dataStream.Add(7);
							quantityStream.Add((ParsedValues[num3] - 48) * 10 + (ParsedValues[num3 + 1] - 48));
							num += 2;
							num3 += 2;
						}
					}
					else
					{
						dataStream.Add(4);
						quantityStream.Add(ParsedValues[num3] - 48);
						num++;
						num3++;
					}
				}
				else
				{
					// A non-digit ends the numeric segment: its placeholder gets width -2 and the
					// count, and a new segment with its indicator and placeholder is opened.
					dataStream[num2] = -2;
					quantityStream[num2] = num;
					num = 0;
					FirstEciIndex = SelectMode(num3);
					if (FirstEciIndex == 1)
					{
						dataStream.Add(4);
						quantityStream.Add(2);
					}
					else if (FirstEciIndex == 3)
					{
						dataStream.Add(4);
						quantityStream.Add(4);
					}
					else if (FirstEciIndex == 4)
					{
						dataStream.Add(4);
						quantityStream.Add(8);
					}
					else if (FirstEciIndex == 2)
					{
						dataStream.Add(4);
						quantityStream.Add(1);
					}

					dataStream.Add(-FirstEciIndex);
					quantityStream.Add(-1);
					num2 = quantityStream.Count - 1;
				}
			}

			// Even in AlphaNumeric mode the current value is checked, and any failing value or
			// other mode goes back to SelectMode before packing.
			if (FirstEciIndex == 1)
			{
				if (EncodingMode == QRCodeEncoding.AlphaNumeric)
				{
					if (!IsAlphanumeric(ParsedValues[num3]))
					{
						FirstEciIndex = SelectMode(num3);
					}
				}
				else
				{
					FirstEciIndex = SelectMode(num3);
				}

				if (FirstEciIndex == 1)
				{
					if (num3 + 1 < num4 && IsAlphanumeric(ParsedValues[num3 + 1]))
					{
						// Two values are packed as first * 45 + second in 11 bits. For example,
						// AlphanumericValue results 10 and 12 give 462.
						dataStream.Add(11);
						quantityStream.Add(AlphanumericValue(ParsedValues[num3]) * 45 + AlphanumericValue(ParsedValues[num3 + 1]));
						num += 2;
						num3 += 2;
					}
					else
					{
						dataStream.Add(6);
						quantityStream.Add(AlphanumericValue(ParsedValues[num3]));
						num++;
						num3++;
					}
				}
				else
				{
					dataStream[num2] = -1;
					quantityStream[num2] = num;
					num = 0;
					FirstEciIndex = SelectMode(num3);
					if (FirstEciIndex == 1)
					{
						dataStream.Add(4);
						quantityStream.Add(2);
					}
					else if (FirstEciIndex == 3)
					{
						dataStream.Add(4);
						quantityStream.Add(4);
					}
					else if (FirstEciIndex == 4)
					{
						dataStream.Add(4);
						quantityStream.Add(8);
					}
					else if (FirstEciIndex == 2)
					{
						dataStream.Add(4);
						quantityStream.Add(1);
					}

					dataStream.Add(-FirstEciIndex);
					quantityStream.Add(-1);
					num2 = quantityStream.Count - 1;
				}
			}

			if (FirstEciIndex == 3)
			{
				if (EncodingMode == QRCodeEncoding.Byte)
				{
					if (IsShiftJisDouble(ParsedValues[num3]))
					{
						FirstEciIndex = SelectMode(num3);
					}
				}
				else
				{
					FirstEciIndex = SelectMode(num3);
				}

				if (FirstEciIndex == 3)
				{
					dataStream.Add(8);
					// A -1001 value inside a byte segment is written as the byte 29.
					quantityStream.Add((ParsedValues[num3] == -1001) ? 29 : ParsedValues[num3]);
					num++;
					num3++;
				}
				else
				{
					dataStream[num2] = -3;
					quantityStream[num2] = num;
					num = 0;
					FirstEciIndex = SelectMode(num3);
					if (FirstEciIndex == 1)
					{
						dataStream.Add(4);
						quantityStream.Add(2);
					}
					else if (FirstEciIndex == 3)
					{
						dataStream.Add(4);
						quantityStream.Add(4);
					}
					else if (FirstEciIndex == 4)
					{
						dataStream.Add(4);
						quantityStream.Add(8);
					}
					else if (FirstEciIndex == 2)
					{
						dataStream.Add(4);
						quantityStream.Add(1);
					}

					dataStream.Add(-FirstEciIndex);
					quantityStream.Add(-1);
					num2 = quantityStream.Count - 1;
				}
			}

			if (FirstEciIndex == 4)
			{
				if (EncodingMode == QRCodeEncoding.Kanji)
				{
					if (!IsShiftJisDouble(ParsedValues[num3]))
					{
						FirstEciIndex = SelectMode(num3);
					}
				}
				else
				{
					FirstEciIndex = SelectMode(num3);
				}

				if (FirstEciIndex == 4)
				{
					int num6 = ParsedValues[num3];
					// Two source ranges are shifted to start at zero: values from 33088 to 40956
					// lose 33088 and all others lose 49472. For example, 37727 becomes 4639
					// (0x121F), so the high part is 18, the low part is 31, and 18 * 192 + 31 =
					// 3487 is written in 13 bits.
					num6 = ((num6 >= 33088 && num6 <= 40956) ? (num6 - 33088) : (num6 - 49472));
					int num7 = num6 & 0xFF; //lower portion of the Kanji
					int num8 = num6 >> 8; //higher portion of the Kanji
					dataStream.Add(13);
					quantityStream.Add(num8 * 192 + num7);
					num++;
					num3++;
				}
				else
				{
					dataStream[num2] = -4;
					quantityStream[num2] = num;
					num = 0;
					FirstEciIndex = SelectMode(num3);
					if (FirstEciIndex == 1)
					{
						dataStream.Add(4);
						quantityStream.Add(2);
					}
					else if (FirstEciIndex == 3)
					{
						dataStream.Add(4);
						quantityStream.Add(4);
					}
					else if (FirstEciIndex == 4)
					{
						dataStream.Add(4);
						quantityStream.Add(8);
					}
					else if (FirstEciIndex == 2)
					{
						dataStream.Add(4);
						quantityStream.Add(1);
					}

					dataStream.Add(-FirstEciIndex);
					quantityStream.Add(-1);
					num2 = quantityStream.Count - 1;
				}
			}
		}

		// Closes the last open segment with its character count.
		quantityStream[num2] = num;
		int num9 = 0;
		int num10 = 0;
		int num11 = 0;
		int num12 = 0;
		int num13 = 0;
		// Sums the bits needed with count fields sized for versions 1 to 9 (10, 9, 8 and 8 bits),
		// while counting segments per mode so that larger versions can add the extra count bits.
		for (int i = 0; i < dataStream.Count; i++)
		{
			if (dataStream[i] < 0)
			{
				if (dataStream[i] == -2)
				{
					num9 += 10;
					num10++;
				}
				else if (dataStream[i] == -1)
				{
					num9 += 9;
					num11++;
				}
				else if (dataStream[i] == -3)
				{
					num9 += 8;
					num12++;
				}
				else if (dataStream[i] == -4)
				{
					num9 += 8;
					num13++;
				}
			}
			else
			{
				num9 += dataStream[i];
			}
		}

		result = QRCodeVersion.Auto;
		int num14 = (int)ErrorCorrection;
		int num15 = 0;
		int num16 = 0;
		for (int j = 1; j <= 40; j++)
		{
			// For versions 10 to 26 the count fields grow by 2, 2, 8 and 2 bits for mode indices
			// 2, 1, 3 and 4, and from version 27 by 4, 4, 8 and 4, which matches the differences
			// in GetCountIndicatorLength. Versions 1 to 9 add nothing.
			if (j >= 10 && j <= 26)
			{
				num15 = num10 * 2 + num11 * 2 + num12 * 8 + num13 * 2;
			}
			else if (j >= 27)
			{
				num15 = num10 * 4 + num11 * 4 + num12 * 8 + num13 * 4;
			}

			// The first version whose capacity covers the data plus those extra bits wins; if none
			// up to 40 does, result stays Auto and DATA_OVERFLOW is thrown.
			if (DATAWIDTH_TABLE[num14, j] >= num9 + num15)
			{
				num16 = DATAWIDTH_TABLE[num14, j];
				result = (QRCodeVersion)j;
				break;
			}
		}

		if (result == QRCodeVersion.Auto)
		{
			throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
		}

		if (m_Version != QRCodeVersion.Auto && m_Version < result)
		{
			throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
		}

		// A fixed version at least as large as the needed one is kept, and the capacity is looked
		// up again for the version finally used.
		if (result <= m_Version)
		{
			result = m_Version;
		}

		m_Version = result;
		num16 = DATAWIDTH_TABLE[num14, (int)m_Version];
		a_SequenceStream = dataStream;
		a_CounterStream = quantityStream;
		a_TotalDataBits = num16;
		return m_Version;
	}

	/// <summary>
	/// Builds the same width and value lists as Analyze, but from the segments and version chosen
	/// by SelectSegments. num3 walks ParsedValues in step with the segments, so each segment must
	/// consume exactly its own values in order. A -1 version from SelectSegments returns empty
	/// lists and Auto.
	/// </summary>
	private QRCodeVersion AnalyzeAll(out List<int> a_SequenceStream, out List<int> a_CounterStream, out int a_TotalDataBits)
	{
		int retVersion;
		List<QrSegment> list = SelectSegments(ParsedValues, (int)ErrorCorrection, out retVersion);
		if (retVersion == -1)
		{
			a_SequenceStream = new List<int>();
			a_CounterStream = new List<int>();
			a_TotalDataBits = 0;
			return QRCodeVersion.Auto;
		}
		QRCodeVersion result = (QRCodeVersion)retVersion;
		List<int> counterStream = new List<int>();
		List<int> sequenceStream = new List<int>();
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		FirstEciIndex = 0;
		foreach (QrSegment item in list)
		{
			// An ECI segment closes any open segment that already has characters, then writes the
			// 4-bit indicator 7 and a designator of 8, 16 or 24 bits, as in Analyze.
			if (item.GetMode() == CodeTable.TableE)
			{
				if (FirstEciIndex > 0 && num > 0)
				{
					sequenceStream[num2] = -FirstEciIndex;
					counterStream[num2] = num;
					num = 0;
				}

				sequenceStream.Add(4);
				counterStream.Add(7);
				if (EciByIndex[num3] <= 127)
				{
					sequenceStream.Add(1);
					counterStream.Add(0);
					sequenceStream.Add(7);
					counterStream.Add(EciByIndex[num3]);
				}
				else if (EciByIndex[num3] > 127 && EciByIndex[num3] <= 16383)
				{
					sequenceStream.Add(2);
					counterStream.Add(2);
					sequenceStream.Add(14);
					counterStream.Add(EciByIndex[num3]);
				}
				else
				{
					sequenceStream.Add(3);
					counterStream.Add(6);
					sequenceStream.Add(21);
					counterStream.Add(EciByIndex[num3]);
				}

				num3++;
			}
			else if (item.GetMode() == CodeTable.TableF)
			{
				sequenceStream.Add(4);
				counterStream.Add(5);
				num3++;
			}
			else
			{
				// TableB, TableA, TableC and TableD segments map to mode indices 1, 2, 3 and 4.
				// Each writes its 4-bit indicator and a count placeholder that is patched after
				// the loop below.
				if (item.GetMode() == CodeTable.TableB)
				{
					FirstEciIndex = 1;
					sequenceStream.Add(4);
					counterStream.Add(2);
				}
				else if (item.GetMode() == CodeTable.TableA)
				{
					FirstEciIndex = 2;
					sequenceStream.Add(4);
					counterStream.Add(1);
				}
				else if (item.GetMode() == CodeTable.TableC)
				{
					FirstEciIndex = 3;
					sequenceStream.Add(4);
					counterStream.Add(4);
				}
				else if (item.GetMode() == CodeTable.TableD)
				{
					FirstEciIndex = 4;
					sequenceStream.Add(4);
					counterStream.Add(8);
				}

				sequenceStream.Add(-FirstEciIndex);
				counterStream.Add(-1);
				num2 = counterStream.Count - 1;
				for (int num7 = item.GetCount(), i = 0; i < num7; i++)
				{
					// Digit groups are chosen by how many characters remain in the segment, not by
					// testing values, so the segment is relied on to hold only digits.
					if (FirstEciIndex == 2)
					{
						if (i + 1 < num7)
						{
							if (i + 2 < num7)
							{
								sequenceStream.Add(10);
								counterStream.Add(((ParsedValues[num3] - 48) * 100) + ((ParsedValues[num3 + 1] - 48) * 10) + (ParsedValues[num3 + 2] - 48));
								num += 3;
								num3 += 3;
								i += 2;
							}
							else
							{
								sequenceStream.Add(7);
								counterStream.Add((ParsedValues[num3] - 48) * 10 + (ParsedValues[num3 + 1] - 48));
								num += 2;
								num3 += 2;
								i++;
							}
						}
						else
						{
							sequenceStream.Add(4);
							counterStream.Add(ParsedValues[num3] - 48);
							num++;
							num3++;
						}
					}
					else if (FirstEciIndex == 1)
					{
						if (i + 1 < num7)
						{
							sequenceStream.Add(11);
							counterStream.Add(AlphanumericValue(ParsedValues[num3]) * 45 + AlphanumericValue(ParsedValues[num3 + 1]));
							num += 2;
							num3 += 2;
							i++;
						}
						else
						{
							sequenceStream.Add(6);
							counterStream.Add(AlphanumericValue(ParsedValues[num3]));
							num++;
							num3++;
						}
					}
					else if (FirstEciIndex == 3)
					{
						sequenceStream.Add(8);
						counterStream.Add((ParsedValues[num3] == -1001) ? 29 : ParsedValues[num3]);
						num++;
						num3++;
					}
					else if (FirstEciIndex == 4)
					{
						int num8 = ParsedValues[num3];
						num8 = ((num8 >= 33088 && num8 <= 40956) ? (num8 - 33088) : (num8 - 49472));
						int num9 = num8 & 0xFF; //lower portion of the Kanji
						int num10 = num8 >> 8; //higher portion of the Kanji
						sequenceStream.Add(13);
						counterStream.Add(num10 * 192 + num9);
						num++;
						num3++;
					}
				}

				// Each segment is closed here with its own count, because the segment boundaries
				// are known in advance.
				sequenceStream[num2] = -FirstEciIndex;
				counterStream[num2] = num;
				num = 0;
			}
		}

		a_SequenceStream = sequenceStream;
		a_CounterStream = counterStream;
		a_TotalDataBits = DATAWIDTH_TABLE[(int)ErrorCorrection, (int)result];
		return result;
	}

	/// <summary>
	/// Runs the whole encoding in a fixed order: parse the text, build the bit lists, resolve count
	/// widths, pack and pad codewords, add Reed-Solomon blocks and interleave them, draw the
	/// function patterns, place the data, mask it, and write the format bits. Every later step
	/// depends on m_Version having been settled first.
	/// </summary>
	private void EncodeMatrix()
	{
		// LastEciIndex is set from the current m_Version before parsing.
		LastEciIndex = (int)m_Version;
		ParseEscapedText(GetContent());
		if (ParsedValues == null)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}

		List<int> sequenceStream = new List<int>();
		List<int> counterStream = new List<int>();
		int totalDataBits = 0;
		int ecLevel = (int)ErrorCorrection;
		if (EncodingMode == QRCodeEncoding.Auto)
		{
			QRCodeVersion qRCodeVersion = QRCodeVersion.Auto;
			// Any failure in AnalyzeAll, including the plain Exception SelectSegments throws when
			// nothing fits, is reported as DATA_OVERFLOW.
			try
			{
				qRCodeVersion = AnalyzeAll(out sequenceStream, out counterStream, out totalDataBits);
			}
			catch (Exception)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}

			if (qRCodeVersion == QRCodeVersion.Auto)
			{
				throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
			}

			if (m_Version == QRCodeVersion.Auto)
			{
				m_Version = qRCodeVersion;
			}
			else
			{
				// A fixed version smaller than the needed one overflows. A larger one is kept, and
				// the bit capacity is taken from it rather than from the analysed version.
				if (qRCodeVersion > m_Version)
				{
					throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
				}

				totalDataBits = DATAWIDTH_TABLE[ecLevel, (int)m_Version];
			}
		}
		else
		{
			m_Version = Analyze(out sequenceStream, out counterStream, out totalDataBits);
		}

		// Records the version used under a resource-keyed entry in the symbol's properties.
		GetProperties().Add(ResourceStrings.GetString(-1988588866), m_Version);

		int version = (int)m_Version;
		// Replaces each count placeholder -k with the real count field length for this version, so
		// the lists become plain widths that ToPaddedBinary can use.
		for (int i = 0; i < sequenceStream.Count; i++)
		{
			if (sequenceStream[i] < 0)
			{
				if (sequenceStream[i] == -2)
				{
					sequenceStream[i] = GetCountIndicatorLength(version, 2);
				}
				else if (sequenceStream[i] == -1)
				{
					sequenceStream[i] = GetCountIndicatorLength(version, 1);
				}
				else if (sequenceStream[i] == -3)
				{
					sequenceStream[i] = GetCountIndicatorLength(version, 3);
				}
				else if (sequenceStream[i] == -4)
				{
					sequenceStream[i] = GetCountIndicatorLength(version, 4);
				}
			}
		}

		StringBuilder stringBuilder = new StringBuilder();
		for (int j = 0; j < sequenceStream.Count; j++)
		{
			stringBuilder.Append(ToPaddedBinary(counterStream[j], sequenceStream[j]));
		}

		// Appends a resource string when at least 4 bits of capacity remain. Otherwise a resource
		// string left-padded with '0' to exactly the remaining bit count is appended.
		if (totalDataBits > stringBuilder.Length)
		{
			if (totalDataBits - stringBuilder.Length >= 4)
			{
				stringBuilder.Append(ResourceStrings.GetString(-1988573271));
			}
			else if (totalDataBits - stringBuilder.Length < 4)
			{
				stringBuilder.Append(ResourceStrings.GetString(-1988559624).PadLeft(totalDataBits - stringBuilder.Length, '0'));
			}
		}

		// Pads with zeros to a whole number of bytes. For example, a 77-bit stream gets 3 more
		// bits and becomes ten 8-bit codewords.
		int remainder = stringBuilder.Length % 8;
		if (remainder > 0)
		{
			stringBuilder.Append(ResourceStrings.GetString(-1988559624).PadLeft(8 - remainder, '0'));
		}

		string text = stringBuilder.ToString();
		for (int k = 0; k < text.Length; k += 8)
		{
			SegmentValues.Add(Convert.ToInt32(text.Substring(k, 8), 2));
		}

		// Fills the remaining data capacity with alternating pad codewords, starting with 236 and
		// then 17, 236, 17 and so on.
		int dataCodewords = totalDataBits / 8;
		if (SegmentValues.Count < dataCodewords)
		{
			byte b = 236;
			byte b2 = 17;
			int padCount = dataCodewords - SegmentValues.Count;
			bool flag = true;
			for (int l = 0; l < padCount; l++)
			{
				if (flag)
				{
					SegmentValues.Add(b);
				}
				else
				{
					SegmentValues.Add(b2);
				}

				flag = !flag;
			}
		}

		int totalCodewords = PATTERN_POSITION_TABLE[version];
		ReedSolomonEncoder encoder = new ReedSolomonEncoder();
		encoder.InitField(285);
		// Each block group uses its own triple. For example, a hypothetical entry {2, 15, 18, 2,
		// 16, 18} gives four blocks: two with 15 data and two with 16 data codewords, each with 18
		// error correction codewords.
		int[] array = EC_TABLE[(version - 1) * 4 + ecLevel];
		int groupCount = array.Length / 3;
		int dataLength = 0;
		int ecLength = 0;
		int[] block = null;
		int blocksInGroup = 0;
		int position = 0;
		int[] codewords = SegmentValues.ToArray();
		// The data matrix width is taken from the second group when there are two groups, so the
		// second group is read as the one with the longer blocks.
		int blockCount = (groupCount > 1) ? (array[0] + array[3]) : array[0];
		int[,] dataBlocks = new int[blockCount, (groupCount > 1) ? array[4] : array[1]];
		int[,] ecBlocks = new int[blockCount, array[2]];
		for (int m = 0; m < blockCount; m++)
		{
			// -1 marks slots a shorter block does not use, so the interleaving below can skip
			// them.
			for (int n = 0; n < dataBlocks.GetLength(1); n++)
			{
				dataBlocks[m, n] = -1;
			}

			for (int p = 0; p < ecBlocks.GetLength(1); p++)
			{
				ecBlocks[m, p] = -1;
			}
		}

		int blockIndex = 0;
		for (int group = 0; group < groupCount; group++)
		{
			blocksInGroup = array[group * 3];
			for (int q = 0; q < blocksInGroup; q++)
			{
				dataLength = array[group + 1 + group * 2];
				ecLength = array[group + 2 + group * 2];
				block = new int[dataLength + ecLength];
				Array.Copy(codewords, position, block, 0, dataLength);
				position += dataLength;
				// Each block is built from its slice of the data codewords. The generator is
				// rebuilt for this block's error correction length, and the error correction
				// codewords are read back from the tail of the block array after ComputeRemainder.
				encoder.BuildGenerator(ecLength, 0);
				encoder.ComputeRemainder(ref block, dataLength);
				for (int s = 0; s < dataLength; s++)
				{
					dataBlocks[blockIndex, s] = block[s];
				}

				for (int s = 0; s < ecLength; s++)
				{
					ecBlocks[blockIndex, s] = block[dataLength + s];
				}

				blockIndex++;
			}
		}

		CodewordBuffer = new int[totalCodewords];
		position = 0;
		// Data is interleaved column by column across blocks, then the error correction codewords
		// the same way. In the example above, column 15 takes only blocks 2 and 3, because blocks
		// 0 and 1 hold -1 there.
		for (int num21 = 0; num21 < dataBlocks.GetLength(1); num21++)
		{
			for (int num22 = 0; num22 < blockCount; num22++)
			{
				if (dataBlocks[num22, num21] > -1)
				{
					CodewordBuffer[position] = dataBlocks[num22, num21];
					position++;
				}
			}
		}

		for (int num23 = 0; num23 < ecBlocks.GetLength(1); num23++)
		{
			for (int num24 = 0; num24 < blockCount; num24++)
			{
				if (ecBlocks[num24, num23] > -1)
				{
					CodewordBuffer[position] = ecBlocks[num24, num23];
					position++;
				}
			}
		}

		// Version and MaskPattern both receive the side length, which DrawModules uses as its
		// column and row counts.
		int size = GetCharacterCountBits(version);
		Version = MaskPattern = size;
		ModuleBits = new int[size * size];
		// Timing patterns on row 6 and column 6 alternate 17 and 16, starting with 17 at index 0.
		// The finder patterns placed next overwrite the parts that cross them.
		bool flag2 = true;
		for (int num25 = 0; num25 < size; num25++)
		{
			ModuleBits[6 * size + num25] = (flag2 ? 17 : 16);
			ModuleBits[num25 * size + 6] = (flag2 ? 17 : 16);
			flag2 = !flag2;
		}

		PlaceFinderPattern(ref ModuleBits, size, 0, 0);
		PlaceFinderPattern(ref ModuleBits, size, 0, size - 7);
		PlaceFinderPattern(ref ModuleBits, size, size - 7, 0);
		// Alignment patterns sit at every pair of listed coordinates except the three pairs that
		// fall on the finder corners: (6, 6), (6, size-7) and (size-7, 6).
		if (version > 1)
		{
			int alignmentCount = XCW_ANGLE_CORRECTION[version - 1];
			for (int num10 = 0; num10 < alignmentCount; num10++)
			{
				for (int num11 = 0; num11 < alignmentCount; num11++)
				{
					int num12 = XCW_COUNT[(version - 2) * 7 + num10];
					int num13 = XCW_COUNT[(version - 2) * 7 + num11];
					if (num12 == 6 && num13 == 6)
					{
						continue;
					}

					if (num12 == 6 && num13 == size - 7)
					{
						continue;
					}

					if (num12 != size - 7 || num13 != 6)
					{
						PlaceAlignmentPattern(ref ModuleBits, size, num12, num13);
					}
				}
			}
		}

		// Value 8 marks the separator strips along the inner edges of the three finders, row 7 or
		// column 7 near the top-left, row 7 and column size-8 at the top-right, and row size-8 and
		// column 7 at the bottom-left, with the three corner cells set just after.
		for (int num27 = 0; num27 < 7; num27++)
		{
			ModuleBits[7 * size + num27] = 8;
			ModuleBits[num27 * size + 7] = 8;
			ModuleBits[7 * size + (size - 1 - num27)] = 8;
			ModuleBits[num27 * size + (size - 8)] = 8;
			ModuleBits[(size - 8) * size + num27] = 8;
			ModuleBits[(size - 1 - num27) * size + 7] = 8;
		}

		ModuleBits[7 * size + 7] = 8;
		ModuleBits[7 * size + (size - 8)] = 8;
		ModuleBits[(size - 8) * size + 7] = 8;
		// Value 64 reserves the format areas: row 8 and column 8 near the top-left (index 6 is
		// skipped because it is timing), plus eight cells on row 8 at the right edge and eight on
		// column 8 at the bottom edge.
		for (int num28 = 0; num28 < 8; num28++)
		{
			if (num28 != 6)
			{
				ModuleBits[8 * size + num28] = 64;
				ModuleBits[num28 * size + 8] = 64;
			}

			ModuleBits[8 * size + (size - 1 - num28)] = 64;
			ModuleBits[(size - 1 - num28) * size + 8] = 64;
		}

		ModuleBits[8 * size + 8] = 64;
		// The cell at row size-8, column 8 is set to 129. Being non-zero and above 1, it is
		// skipped by data placement and by masking.
		ModuleBits[(size - 1 - 7) * size + 8] = 129;
		// From version 7 on, the 18 version bits fill a 3 by 6 block above the bottom-left finder
		// and its transposed copy left of the top-right finder. Bits are taken from index 17 (the
		// least significant) downward, three per column step.
		if (version >= 7)
		{
			string versionInformationPattern = GetVersionInformation(version);
			int bitPosition = 17;
			for (int num29 = 0; num29 < 6; num29++)
			{
				ModuleBits[(size - 11) * size + num29] = GetVersionModule(versionInformationPattern[bitPosition]);
				ModuleBits[(size - 10) * size + num29] = GetVersionModule(versionInformationPattern[bitPosition - 1]);
				ModuleBits[(size - 9) * size + num29] = GetVersionModule(versionInformationPattern[bitPosition - 2]);
				ModuleBits[num29 * size + (size - 11)] = GetVersionModule(versionInformationPattern[bitPosition]);
				ModuleBits[num29 * size + (size - 10)] = GetVersionModule(versionInformationPattern[bitPosition - 1]);
				ModuleBits[num29 * size + (size - 9)] = GetVersionModule(versionInformationPattern[bitPosition - 2]);
				bitPosition -= 3;
			}
		}

		// Data bits go into two-column strips from the right edge, moving up the first strip and
		// down the next, and so on. Only cells still 0 get a bit, so function patterns are
		// skipped. For size 21 the strips start at columns 20, 18, 16, 14, 12, 10, 8, then 5
		// (column 6 is skipped), 3 and 1.
		string text2 = GetCodewordBits();
		int bitIndex = 0;
		bool flag3 = true;
		int row = size - 1;
		bool flag4 = true;
		for (int col = size - 1; col >= 0; col -= 2)
		{
			if (col == 6)
			{
				col--;
			}

			while (flag4)
			{
				if (row >= 0)
				{
					if (ModuleBits[col + row * size] == 0)
					{
						// Cells left over after the last bit keep the value 0, but bitIndex still
						// advances so the walk stays consistent.
						if (bitIndex < text2.Length)
						{
							ModuleBits[col + row * size] = BitValue(text2[bitIndex]);
						}
						bitIndex++;
					}

					if (col - 1 >= 0 && ModuleBits[col - 1 + row * size] == 0)
					{
						if (bitIndex < text2.Length)
						{
							ModuleBits[col - 1 + row * size] = BitValue(text2[bitIndex]);
						}
						bitIndex++;
					}
				}

				if (flag3)
				{
					row--;
				}
				else
				{
					row++;
				}

				// Leaving the matrix ends the strip and flips the direction: after running off the
				// top the next strip starts at row 0 going down, and after running off the bottom
				// it starts at the last row going up.
				if (row < 0)
				{
					flag3 = false;
					flag4 = false;
				}

				if (row >= size)
				{
					flag3 = true;
					flag4 = false;
				}
			}

			if (flag3)
			{
				row = size - 1;
			}
			else
			{
				row = 0;
			}

			flag4 = true;
		}

		// The format string is chosen by level * 8 + the mask actually applied, so the mask choice
		// must come before AddFormatInfo.
		int a_DataMaskChosen = DoDataMasking(ref ModuleBits, size, m_Mask);
		int num30 = ecLevel * 8 + a_DataMaskChosen;
		string value = FORMAT_STRING[num30];
		AddFormatInfo(ref ModuleBits, size, value);
	}

	/// <summary>
	/// Only cells with a value of 0 or 1 (placed data) are masked. array2 collects, per cell, one
	/// flag bit per mask condition that holds: bit k for mask k, or just the selected mask's bit
	/// when a mask is fixed. In Auto mode, XOR with 255 on cells equal to 1 makes bit k of array3
	/// the cell's value under mask k, so DoMasking can score all eight masks from one array. The
	/// matrix is then changed in place for the chosen mask and the mask index is returned.
	/// </summary>
	private int DoDataMasking(ref int[] a_MiscData, int a_Stride, QRCodeMask a_MaskID)
	{
		int num;
		int num2;
		int num3;
		int[] array = new int[8];
		int[] array2 = new int[a_Stride * a_Stride];
		int[] array3 = new int[a_Stride * a_Stride];
		for (num = 0; num < a_Stride; num++)
		{
			for (num2 = 0; num2 < a_Stride; num2++)
			{
				if (a_MiscData[num2 * a_Stride + num] <= 1)
				{
					if ((num2 + num) % 2 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask0))
					{
						array2[num2 * a_Stride + num]++;
					}

					if (num2 % 2 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask1))
					{
						array2[num2 * a_Stride + num] += 2;
					}

					if (num % 3 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask2))
					{
						array2[num2 * a_Stride + num] += 4;
					}

					if ((num2 + num) % 3 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask3))
					{
						array2[num2 * a_Stride + num] += 8;
					}

					if ((num2 / 2 + num / 3) % 2 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask4))
					{
						array2[num2 * a_Stride + num] += 16;
					}

					if ((num2 * num % 2 + num2 * num % 3) == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask5))
					{
						array2[num2 * a_Stride + num] += 32;
					}

					if ((num2 * num % 2 + num2 * num % 3) % 2 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask6))
					{
						array2[num2 * a_Stride + num] += 64;
					}

					if (((num2 + num) % 2 + num2 * num % 3) % 2 == 0 && (a_MaskID == QRCodeMask.Auto || a_MaskID == QRCodeMask.Mask7))
					{
						array2[num2 * a_Stride + num] += 128;
					}
				}
			}
		}

		if (a_MaskID == QRCodeMask.Auto)
		{
			for (num = 0; num < a_Stride; num++)
			{
				for (num2 = 0; num2 < a_Stride; num2++)
				{
					int darkBits = (a_MiscData[num2 * a_Stride + num] == 1) ? 255 : 0;
					array3[num2 * a_Stride + num] = array2[num2 * a_Stride + num] ^ darkBits;
				}
			}

			for (num3 = 0; num3 < 8; num3++)
			{
				array[num3] = DoMasking(ref array3, a_Stride, num3);
			}

			// Picks the lowest score, and on a tie the lowest mask index wins.
			num3 = 0;
			int num5 = array[0];
			for (int num4 = 1; num4 < 8; num4++)
			{
				if (array[num4] < num5)
				{
					num3 = num4;
					num5 = array[num4];
				}
			}
		}
		else
		{
			// A fixed mask maps to index enum value minus one, so Mask0 must be one more than Auto
			// for the switch below to match.
			num3 = (int)a_MaskID - 1;
		}

		for (num = 0; num < a_Stride; num++)
		{
			for (num2 = 0; num2 < a_Stride; num2++)
			{
				bool flag = false;
				switch (num3)
				{
				case 0:
					if ((array2[num2 * a_Stride + num] & 1) != 0)
					{
						flag = true;
					}
					break;
				case 1:
					if ((array2[num2 * a_Stride + num] & 2) != 0)
					{
						flag = true;
					}
					break;
				case 2:
					if ((array2[num2 * a_Stride + num] & 4) != 0)
					{
						flag = true;
					}
					break;
				case 3:
					if ((array2[num2 * a_Stride + num] & 8) != 0)
					{
						flag = true;
					}
					break;
				case 4:
					if ((array2[num2 * a_Stride + num] & 0x10) != 0)
					{
						flag = true;
					}
					break;
				case 5:
					if ((array2[num2 * a_Stride + num] & 0x20) != 0)
					{
						flag = true;
					}
					break;
				case 6:
					if ((array2[num2 * a_Stride + num] & 0x40) != 0)
					{
						flag = true;
					}
					break;
				case 7:
					if ((array2[num2 * a_Stride + num] & 0x80) != 0)
					{
						flag = true;
					}
					break;
				}

				// A set flag inverts a data cell between 0 and 1. Function pattern values above 1
				// are never touched.
				if (flag && a_MiscData[num2 * a_Stride + num] <= 1)
				{
					if (a_MiscData[num2 * a_Stride + num] == 1)
					{
						a_MiscData[num2 * a_Stride + num] = 0;
					}
					else
					{
						a_MiscData[num2 * a_Stride + num] = 1;
					}
				}
			}
		}

		return num3;
	}

	/// <summary>
	/// Scores one mask taken from bit a_Mask of each cell; a lower score is better. The score adds
	/// run penalties, 40 for each seven-cell window matching the pattern 93, and 10 per 5% step
	/// that the dark share is away from 50%.
	/// </summary>
	private int DoMasking(ref int[] a_MiscData, int a_Stride, int a_Mask)
	{
		byte[] array = new byte[a_Stride * a_Stride];
		int type = 0;
		for (int i = 0; i < a_Stride; i++)
		{
			for (int j = 0; j < a_Stride; j++)
			{
				int num = j * a_Stride + i;
				switch (a_Mask)
				{
				case 0:
					if ((a_MiscData[num] & 0x1) != 0)
					{
						array[num] = 1;
					}
					break;
				case 1:
					if ((a_MiscData[num] & 0x2) != 0)
					{
						array[num] = 1;
					}
					break;
				case 2:
					if ((a_MiscData[num] & 0x4) != 0)
					{
						array[num] = 1;
					}
					break;
				case 3:
					if ((a_MiscData[num] & 0x8) != 0)
					{
						array[num] = 1;
					}
					break;
				case 4:
					if ((a_MiscData[num] & 0x10) != 0)
					{
						array[num] = 1;
					}
					break;
				case 5:
					if ((a_MiscData[num] & 0x20) != 0)
					{
						array[num] = 1;
					}
					break;
				case 6:
					if ((a_MiscData[num] & 0x40) != 0)
					{
						array[num] = 1;
					}
					break;
				case 7:
					if ((a_MiscData[num] & 0x80) != 0)
					{
						array[num] = 1;
					}
					break;
				}
			}
		}
		byte b = 0;
		// Column and row runs: each run whose counter exceeds five adds three plus the counter.
		// The counter resets to zero when the value changes.
		for (int k = 0; k < a_Stride; k++)
		{
			b = array[k];
			int num2 = 0;
			for (int l = 0; l < a_Stride; l++)
			{
				if (array[l * a_Stride + k] == b)
				{
					num2++;
				}
				else
				{
					if (num2 > 5)
					{
						type += 3 + num2;
					}
					num2 = 0;
					b = array[l * a_Stride + k];
				}
			}
			if (num2 > 5)
			{
				type += 3 + num2;
			}
		}
		for (int m = 0; m < a_Stride; m++)
		{
			b = array[m * a_Stride];
			int num3 = 0;
			for (int n = 0; n < a_Stride; n++)
			{
				if (array[m * a_Stride + n] == b)
				{
					num3++;
				}
				else
				{
					if (num3 > 5)
					{
						type += 3 + num3;
					}
					num3 = 0;
					b = array[m * a_Stride + n];
				}
			}
			if (num3 > 5)
			{
				type += 3 + num3;
			}
		}
		// Seven consecutive cells read as bits 64 down to 1; 93 is 1011101, so each window showing
		// dark, light, dark, dark, dark, light, dark adds 40. Windows are checked down the columns
		// here and along the rows below.
		for (int num4 = 0; num4 < a_Stride; num4++)
		{
			for (int num5 = 0; num5 < a_Stride - 7; num5++)
			{
				int num6 = 0;
				if (array[num5 * a_Stride + num4] == 1)
				{
					num6 += 64;
				}
				if (array[(num5 + 1) * a_Stride + num4] == 1)
				{
					num6 += 32;
				}
				if (array[(num5 + 2) * a_Stride + num4] == 1)
				{
					num6 += 16;
				}
				if (array[(num5 + 3) * a_Stride + num4] == 1)
				{
					num6 += 8;
				}
				if (array[(num5 + 4) * a_Stride + num4] == 1)
				{
					num6 += 4;
				}
				if (array[(num5 + 5) * a_Stride + num4] == 1)
				{
					num6 += 2;
				}
				if (array[(num5 + 6) * a_Stride + num4] == 1)
				{
					num6++;
				}
				if (num6 == 93)
				{
					type += 40;
				}
			}
		}
		for (int num7 = 0; num7 < a_Stride; num7++)
		{
			for (int num8 = 0; num8 < a_Stride - 7; num8++)
			{
				int num9 = 0;
				if (array[num7 * a_Stride + num8] == 1)
				{
					num9 += 64;
				}
				if (array[num7 * a_Stride + num8 + 1] == 1)
				{
					num9 += 32;
				}
				if (array[num7 * a_Stride + num8 + 2] == 1)
				{
					num9 += 16;
				}
				if (array[num7 * a_Stride + num8 + 3] == 1)
				{
					num9 += 8;
				}
				if (array[num7 * a_Stride + num8 + 4] == 1)
				{
					num9 += 4;
				}
				if (array[num7 * a_Stride + num8 + 5] == 1)
				{
					num9 += 2;
				}
				if (array[num7 * a_Stride + num8 + 6] == 1)
				{
					num9++;
				}
				if (num9 == 93)
				{
					type += 40;
				}
			}
		}
		int num10 = 0;
		for (int num11 = 0; num11 < a_Stride; num11++)
		{
			for (int num12 = 0; num12 < a_Stride; num12++)
			{
				if (array[num12 * a_Stride + num11] == 1)
				{
					num10++;
				}
			}
		}
		// Integer percent of dark cells and its distance from 50 in 5% steps. For example, 62%
		// gives (62 - 50) / 5 = 2 and 40% gives (100 - 40 - 50) / 5 = 2, each adding 20.
		int num13 = 100 * num10 / (a_Stride * a_Stride);
		int num14 = (num13 <= 50) ? ((100 - num13 - 50) / 5) : ((num13 - 50) / 5);
		type += 10 * num14;
		return type;
	}

	/// <summary>
	/// Writes the 15 format bits twice, reading the pattern from its last character, so i = 0 takes
	/// a_Pattern[14]. The first copy goes to the MIRROR_X/MIRROR_Y positions. In the second copy,
	/// bits 0 to 7 go on row 8 from the right edge leftward and bits 8 to 14 go on column 8 near
	/// the bottom, with i = 8 at row size-7. A '1' becomes 65 and a '0' becomes 64, both above 1 so
	/// no later pass treats them as data.
	/// </summary>
	private void AddFormatInfo(ref int[] a_MiscData, int a_Stride, string a_Pattern)
	{
		for (int i = 0; i < 15; i++)
		{
			int num = MIRROR_X[i] + MIRROR_Y[i] * a_Stride;
			int num2;
			if (i <= 7)
			{
				num2 = a_Stride - 1 - i + 8 * a_Stride;
			}
			else
			{
				num2 = a_Stride * (a_Stride - (15 - i)) + 8;
			}

			if (a_Pattern[14 - i] == '1')
			{
				a_MiscData[num] = (a_MiscData[num2] = 65);
			}
			else
			{
				a_MiscData[num] = (a_MiscData[num2] = 64);
			}
		}
	}

	/// <summary>
	/// Concatenates every interleaved codeword as 8 binary digits, which is the order the zigzag
	/// placement consumes them.
	/// </summary>
	private string GetCodewordBits()
	{
		StringBuilder stringBuilder = new StringBuilder();
		int num = CodewordBuffer.Length;
		for (int i = 0; i < num; i++)
		{
			stringBuilder.Append(ToPaddedBinary(CodewordBuffer[i], 8));
		}

		return stringBuilder.ToString();
	}

	/// <summary>
	/// The 18 version information bits, most significant first: the 6-bit version followed by the
	/// 12-bit remainder of the (18, 6) BCH code with generator polynomial 0x1F25.
	/// </summary>
	private string GetVersionInformation(int version)
	{
		// For example, version 7 starts from 0x7000. Only bit 14 is set among bits 17 to 12, so it
		// is XORed with 0x1F25 << 2 = 0x7C94, leaving 0xC94, and the result is 0x7C94.
		int remainder = version << 12;
		for (int bit = 17; bit >= 12; bit--)
		{
			if ((remainder & (1 << bit)) != 0)
			{
				remainder ^= 0x1F25 << (bit - 12);
			}
		}
		return ToPaddedBinary((version << 12) | remainder, 18);
	}

	/// <summary>
	/// Version bits are stored as 33 for '1' and 32 for '0', above 1 so masking leaves them alone.
	/// </summary>
	private int GetVersionModule(char a_Bit)
	{
		if (a_Bit == '1')
		{
			return 33;
		}
		return 32;
	}

	/// <summary>
	/// Count field length by version band and mode index. For versions 1 to 9, index 2 gets 10
	/// bits, index 1 gets 9 and the others get 8. For versions 10 to 26 the lengths are 12, 11, 16
	/// and 10, and for 27 to 40 they are 14, 13, 16 and 12. Any version outside 1 to 40 gives -1.
	/// </summary>
	private int GetCountIndicatorLength(int a_Version, int a_Type)
	{
		if (a_Version >= 1 && a_Version <= 9)
		{
			if (a_Type == 2)
			{
				return 10;
			}
			if (a_Type == 1)
			{
				return 9;
			}
			return 8;
		}
		if (a_Version >= 10 && a_Version <= 26)
		{
			if (a_Type == 2)
			{
				return 12;
			}
			if (a_Type == 1)
			{
				return 11;
			}
			if (a_Type == 3)
			{
				return 16;
			}
			return 10;
		}
		if (a_Version >= 27 && a_Version <= 40)
		{
			if (a_Type == 2)
			{
				return 14;
			}
			if (a_Type == 1)
			{
				return 13;
			}
			if (a_Type == 3)
			{
				return 16;
			}
			return 12;
		}
		return -1;
	}

	/// <summary>
	/// Chooses the mode index for the value at a_Start based on the current FirstEciIndex. From
	/// index 3 it moves to index 1 on a run of 11 alphanumeric-upper values and to index 2 on a run
	/// of 6 digits. From index 1 it moves to index 2 on a run of 13 digits. Values for which
	/// IsShiftJisDouble holds go to index 4 in every case.
	/// </summary>
	private int SelectMode(int a_Start)
	{
		int num = ParsedValues[a_Start];
		if (FirstEciIndex == -1)
		{
			if (IsSpecialCharacter(num))
			{
				return 3;
			}
			if (IsShiftJisDouble(num))
			{
				return 4;
			}
			if (IsUpperAlphanumeric(num))
			{
				return 1;
			}
			return 2;
		}
		if (FirstEciIndex == 3)
		{
			if (IsShiftJisDouble(num))
			{
				return 4;
			}
			if (HasAlphanumericRun(a_Start))
			{
				return 1;
			}
			if (HasShortDigitRun(a_Start))
			{
				return 2;
			}
			return 3;
		}
		if (FirstEciIndex == 1)
		{
			if (IsShiftJisDouble(num))
			{
				return 4;
			}
			if (IsSpecialCharacter(num))
			{
				return 3;
			}
			if (HasLongDigitRun(a_Start))
			{
				return 2;
			}
			return 1;
		}
		if (FirstEciIndex == 4)
		{
			if (IsShiftJisDouble(num))
			{
				return 4;
			}
			if (IsSpecialCharacter(num))
			{
				return 3;
			}
			if (IsUpperAlphanumeric(num) || num == -1001)
			{
				return 1;
			}
			if (IsDigitCode(num))
			{
				return 2;
			}
			return 3;
		}
		if (IsShiftJisDouble(num))
		{
			return 4;
		}
		if (IsSpecialCharacter(num))
		{
			return 3;
		}
		if (IsUpperAlphanumeric(num) || num == -1001)
		{
			return 1;
		}
		return 2;
	}

	/// <summary>
	/// Counts at most 11 consecutive values and stops at the first one that fails
	/// IsUpperAlphanumeric, so the result only says whether the run reaches 11.
	/// </summary>
	private bool HasAlphanumericRun(int a_Start)
	{
		int num = 0;
		int length = ParsedValues.Length;
		for (int i = a_Start; i < length; i++)
		{
			if (num >= 11 || !IsUpperAlphanumeric(ParsedValues[i]))
			{
				break;
			}
			num++;
		}

		return num >= 11;
	}

	private bool HasShortDigitRun(int a_Start)
	{
		return HasDigitRun(a_Start, 6);
	}

	private bool HasLongDigitRun(int a_Start)
	{
		return HasDigitRun(a_Start, 13);
	}

	/// <summary>
	/// Same bounded count as HasAlphanumericRun, for digits and a caller-supplied threshold. It is
	/// true only if at least a_DataWidth digits follow from a_Start.
	/// </summary>
	private bool HasDigitRun(int a_Start, int a_DataWidth)
	{
		int num = 0;
		int length = ParsedValues.Length;
		for (int i = a_Start; i < length; i++)
		{
			if (num >= a_DataWidth || !IsDigitCode(ParsedValues[i]))
			{
				break;
			}
			num++;
		}

		return num >= a_DataWidth;
	}

	/// <summary>
	/// Counts the modules left for data. From side * side it removes 192 for the finders with
	/// separators, 31 for format, the two timing lines, 25 per full alignment pattern less 20 per
	/// timing overlap, and 36 version cells from version 7. For example, version 1 gives 441 - 192
	/// - 31 - 10 = 208, and version 7 gives 2025 - 223 - 58 - 100 - 40 - 36 = 1568, or 196
	/// codewords.
	/// </summary>
	private int GetDataModuleCount(int a_Version)
	{
		if (a_Version < 1 || a_Version > 40)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988583619));
		}
		int num = a_Version * 4 + 17;
		int num2 = num * num;
		num2 -= 192;
		num2 -= 31;
		num2 -= (num - 16) * 2;
		if (a_Version < 2)
		{
			return num2;
		}
		int num3 = a_Version / 7 + 2;
		num2 -= (num3 - 1) * (num3 - 1) * 25;
		num2 -= (num3 - 2) * 2 * 20;
		if (a_Version >= 7)
		{
			num2 -= 36;
		}
		return num2;
	}

	private int GetDataCodewordCount(int a_Version, int a_Ec)
	{
		int num = GetDataModuleCount(a_Version) / 8;
		return num - xCoord[a_Ec, a_Version] * yCoord[a_Ec, a_Version];
	}

	/// <summary>
	/// Bits of the ECI designator: 8, 16 or 24, matching the 1+7, 2+14 and 3+21 bit forms written
	/// by Analyze and AnalyzeAll.
	/// </summary>
	private int GetEciBitLength(int a_Byte)
	{
		if (a_Byte <= 127)
		{
			return 8;
		}
		if (a_Byte <= 16383)
		{
			return 16;
		}
		return 24;
	}

	/// <summary>
	/// Tries versions from 1 upward and returns the first whose data bits hold the segments. Modes
	/// are recomputed only at versions 1, 10 and 27, where count field widths change, and reused in
	/// between. A CalculateBitLength result of -1 counts as not fitting. At version 40 a plain
	/// Exception is thrown, which EncodeMatrix turns into DATA_OVERFLOW.
	/// </summary>
	internal List<QrSegment> SelectSegments(int[] a_OriginalData, int a_EcLevel, out int a_RetVersion)
	{
		a_RetVersion = -1;
		int num = 1;
		int num3 = 40;
		List<QrSegment> result = null;
		int num2 = num;
		while (true)
		{
			if (num2 == num || num2 == 10 || num2 == 27)
			{
				CodeTable[] modeList = ComputeModes(a_OriginalData, num2);
				result = BuildSegments(a_OriginalData, modeList);
			}
			int num4 = GetDataCodewordCount(num2, a_EcLevel) * 8;
			int num5 = QrSegment.CalculateBitLength(result, num2);
			if (num5 != -1 && num5 <= num4)
			{
				a_RetVersion = num2;
				return result;
			}
			if (num2 >= num3)
			{
				string message = ResourceStrings.GetString(-1988583709);
				if (num5 != -1)
				{
					message = ResourceStrings.GetString(-1988583686) + num5 + ResourceStrings.GetString(-1988583793) + num4 + ResourceStrings.GetString(-1988583765);
				}
				throw new Exception(message);
			}
			num2++;
		}
	}

	/// <summary>
	/// Cheapest mode per value by dynamic programming, with costs in sixths of a bit so the
	/// alphanumeric 5.5 and numeric 10/3 bits stay integers. array3 holds the best cost of a path
	/// ending in each mode, and array2[i, j] is the mode used for value i on the best path that
	/// ends in mode j. The cheapest final mode is traced backwards to give one mode per value.
	/// </summary>
	private CodeTable[] ComputeModes(int[] a_OriginalData, int a_Version)
	{
		CodeTable[] array = new CodeTable[6]
		{
			CodeTable.TableC,
			CodeTable.TableB,
			CodeTable.TableA,
			CodeTable.TableD,
			CodeTable.TableE,
			CodeTable.TableF
		};
		int count = array.Length;
		int[] headerCosts = new int[count];
		for (int num = 0; num < count; num++)
		{
			// Switching to a mode costs its 4-bit indicator plus its count field for this version,
			// times 6.
			headerCosts[num] = (4 + array[num].GetSymbolWidth(a_Version)) * 6;
		}

		CodeTable[,] array2 = new CodeTable[a_OriginalData.Length, count];
		int[] array3 = (int[])headerCosts.Clone();
		for (int i = 0; i < a_OriginalData.Length; i++)
		{
			int num2 = a_OriginalData[i];
			int[] array4 = new int[count];
			// Modes that cannot take this value keep a null entry in array2, which excludes them
			// from the transitions below.
			if (num2 != -1001 && num2 != -1002 && !IsShiftJisDouble(num2))
			{
				// Per-character cost in sixths: byte 8 bits = 48, alphanumeric 5.5 = 33, digit
				// 10/3 = 20, Kanji 13 = 78. A null mode marks a character that cannot use that
				// mode; a Kanji value does not fit in the 8 bits of a byte.
				array4[0] = array3[0] + 48;
				array2[i, 0] = array[0];
			}
			// -1001 may continue an alphanumeric segment, but only when it is not the first value.
			if (IsAlphanumeric(num2) || (num2 == -1001 && i > 0))
			{
				array4[1] = array3[1] + 33;
				array2[i, 1] = array[1];
			}
			if (IsDigitCode(num2))
			{
				array4[2] = array3[2] + 20;
				array2[i, 2] = array[2];
			}
			if (IsShiftJisDouble(num2))
			{
				array4[3] = array3[3] + 78;
				array2[i, 3] = array[3];
			}
			if (num2 == -1002)
			{
				array4[4] = array3[4] + GetEciBitLength(EciByIndex[i]) * 6;
				array2[i, 4] = array[4];
			}
			// A leading -1001 uses TableF at no character cost.
			if (num2 == -1001 && i == 0)
			{
				array4[5] = array3[5];
				array2[i, 5] = array[5];
			}
			for (int j = 0; j < count; j++)
			{
				for (int k = 0; k < count; k++)
				{
					// Moving from mode k to mode j first rounds k's cost up to a whole bit and
					// then adds j's header. For example, 33 becomes 36 and then gets 6 times j's
					// header bits added. The switch is kept only when it is cheaper than staying,
					// or when j has no entry yet.
					int num3 = (array4[k] + 5) / 6 * 6 + headerCosts[j];
					if (array2[i, k] != null && (array2[i, j] == null || num3 < array4[j]))
					{
						array4[j] = num3;
						array2[i, j] = array[k];
					}
				}
			}
			array3 = array4;
		}

		CodeTable mode = null;
		int num5 = 0;
		for (int num4 = 0; num4 < count; num4++)
		{
			if (mode == null || array3[num4] < num5)
			{
				num5 = array3[num4];
				mode = array[num4];
			}
		}

		CodeTable[] array5 = new CodeTable[a_OriginalData.Length];
		// Backtracking from the end: each step reads which mode value num6 used on the path ending
		// in the current mode, and that mode becomes the state for the previous value.
		for (int num6 = array5.Length - 1; num6 >= 0; num6--)
		{
			for (int l = 0; l < count; l++)
			{
				if (array[l] == mode)
				{
					mode = array2[num6, l];
					array5[num6] = mode;
					break;
				}
			}
		}
		return array5;
	}

	/// <summary>
	/// Merges runs of equal modes into segments holding the run length. An ECI segment takes its
	/// value from EciByIndex at the run's start index, and a TableF segment takes no count. Empty
	/// input throws ArgumentOutOfRangeException.
	/// </summary>
	private List<QrSegment> BuildSegments(int[] a_OriginalData, CodeTable[] a_ModeList)
	{
		if (a_OriginalData.Length == 0)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988583753), ResourceStrings.GetString(-1988583870));
		}
		List<QrSegment> list = new List<QrSegment>();
		CodeTable mode = a_ModeList[0];
		int num = 0;
		int num2 = 1;
		while (true)
		{
			// A run closes when the mode changes or the input ends, and the segment is added
			// before the end check, so the last run is never lost.
			if (num2 >= a_OriginalData.Length || a_ModeList[num2] != mode)
			{
				if (mode == CodeTable.TableC)
				{
					list.Add(QrSegment.CreateByteSegment(num2 - num, false));
				}
				else if (mode == CodeTable.TableA)
				{
					list.Add(QrSegment.CreateNumericSegment(num2 - num, false));
				}
				else if (mode == CodeTable.TableB)
				{
					list.Add(QrSegment.CreateAlphanumericSegment(num2 - num, false));
				}
				else if (mode == CodeTable.TableD)
				{
					list.Add(QrSegment.CreateKanjiSegment(num2 - num, false));
				}
				else if (mode == CodeTable.TableE)
				{
					list.Add(QrSegment.CreateEciSegment(EciByIndex[num], false));
				}
				else if (mode == CodeTable.TableF)
				{
					list.Add(QrSegment.CreateStartSegment(false));
				}
				if (num2 >= a_OriginalData.Length)
				{
					return list;
				}
				mode = a_ModeList[num2];
				num = num2;
			}
			num2++;
		}
	}
}
