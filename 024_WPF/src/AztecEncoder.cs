/*
 * Builds an Aztec symbol matrix from the barcode text and turns it into drawn rectangles.
 * ResetElements checks the input and calls DrawModules, which runs BuildMatrix. EncodeText turns
 * characters and tilde escapes into codes, EncodeHighLevel packs them into a bit string with mode
 * latches and shifts, StuffBits cuts that into codewords, and Reed-Solomon adds check words.
 * CreateMatrix then draws the finder, orientation marks, reference grid, mode message and data
 * layers; with empty text and a user codeword set, an 11 by 11 rune is drawn instead. Matrix cells
 * hold 0 or 1 for light or dark, and 2 or 3 for light or dark reference grid cells, which later
 * passes skip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WPF;

internal class AztecEncoder : BarcodeSymbology
{
	/// <summary>
	/// Mode numbers double as column indexes into characterTable (columns 1 to 5) and are what
	/// FindMode returns; digit mode is the only one written with 4-bit values.
	/// </summary>
	private const int ModeUpper = 1;
	private const int ModeLower = 2;
	private const int ModeMixed = 3;
	private const int ModePunct = 4;
	private const int ModeDigit = 5;

	private double symbolHeight;
	private double symbolWidth;
	private double moduleSize;
	/// <summary>
	/// Read by column: 0 is the layer count, 1 the side length in modules, 2 the total codeword
	/// count, 3 the codeword width in bits, 4 the capacity compared against the required bits. Rows
	/// 0, 2, 4 and 6 are compact, and FindLayerIndex scans rows upward, taking the first that fits.
	/// </summary>
	private static readonly int[,] layerSpecs;
	/// <summary>
	/// Rows 0 to 31: column 0 holds the value sent, and columns 1 to 5 hold the code it stands for
	/// in each mode.
	/// </summary>
	private static readonly int[,] characterTable;
	private AztecCodeFormat format;
	/// <summary>
	/// Byte codes from EncodeText, plus 1001 for FNC1 and 1002 for an ECI marker.
	/// </summary>
	private int[] dataCodes;
	private int layerIndex;
	/// <summary>
	/// Indexed [x, y] with x horizontal; cells are 0 light, 1 dark, 2 light grid, 3 dark grid.
	/// </summary>
	private int[,] matrix;
	/// <summary>
	/// Per drawn position, the two bits of a pair that DrawDataLayers places side by side; filled
	/// by SplitCodewords.
	/// </summary>
	private char[] firstBits;
	private char[] secondBits;
	private Encoding encoding;
	protected bool fnc1Enabled;
	private int errorCorrectionPercent = 23;
	/// <summary>
	/// -1 means no user codeword; other values lie in 0 to 255 and are used only when the text is
	/// empty.
	/// </summary>
	private int userCodeword = -1;
	/// <summary>
	/// Maps the index of each 1002 code in dataCodes to its number, so EncodeHighLevel can look it
	/// up by the same index.
	/// </summary>
	protected Dictionary<int, int> fnc1Payloads = new Dictionary<int, int>();
	private string encodingName = StringTable.GetCachedString(-809521293);

	public AztecEncoder()
	{
		moduleSize = 0.02;
		symbolWidth = 0d;
		encoding = Encoding.GetEncoding(StringTable.GetCachedString(-809521293));
	}

	public override bool IsExtended()
	{
		return true;
	}

	public double GetModuleSize()
	{
		return moduleSize;
	}

	public void SetModuleSize(double value)
	{
		moduleSize = value;
	}

	public int GetErrorCorrectionPercent()
	{
		return errorCorrectionPercent;
	}

	/// <summary>
	/// Out-of-range input falls back to 23 rather than failing; 23 gives the divisor 77 in
	/// BuildMatrix.
	/// </summary>
	public void SetErrorCorrectionPercent(int value)
	{
		if (value < 1 || value > 99)
		{
			errorCorrectionPercent = 23;
			return;
		}
		errorCorrectionPercent = value;
	}

	public AztecCodeFormat GetFormat()
	{
		return format;
	}

	public void SetFormat(AztecCodeFormat value)
	{
		format = value;
	}

	public int GetUserCodeword()
	{
		return userCodeword;
	}

	public void SetUserCodeword(int value)
	{
		// Values outside 0 to 255 clear the user codeword instead of throwing.
		if (value < 0 || value > 255)
		{
			userCodeword = -1;
			return;
		}
		userCodeword = value;
	}

	public string GetEncodingName()
	{
		return encodingName;
	}

	/// <summary>
	/// The name is tried first, then parsed as a code page number, then the default encoding is
	/// used; encodingName keeps the value as passed even when a fallback was taken.
	/// </summary>
	public void SetEncodingName(string value)
	{
		encodingName = value;
		try
		{
			encoding = Encoding.GetEncoding(value);
		}
		catch
		{
			try
			{
				encoding = Encoding.GetEncoding(int.Parse(value));
			}
			catch
			{
				encoding = Encoding.GetEncoding(StringTable.GetCachedString(-809521293));
			}
		}
	}

	public bool GetFnc1Enabled()
	{
		return fnc1Enabled;
	}

	public void SetFnc1Enabled(bool value)
	{
		fnc1Enabled = value;
	}

	/// <summary>
	/// The message joins the generic escape error text and the specific one, and the exception
	/// keeps errorCode.
	/// </summary>
	private static BarcodeException CreateEscapeException(int errorCode)
	{
		return new BarcodeException(errorCode, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[errorCode]);
	}

	/// <summary>
	/// With fnc1Enabled, ~1 gives 1001, ~7 plus six digits gives 1002 with the number kept in
	/// fnc1Payloads, ~d plus three digits gives that byte, ~h plus two hex digits gives that byte,
	/// and ~~ gives one tilde. For example "~d065~h41" yields 65, 65.
	/// </summary>
	protected void EncodeText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			// Empty text is allowed only with a valid user codeword; the loop then adds nothing
			// and dataCodes ends up empty.
			if (userCodeword <= -1 || userCodeword >= 256)
			{
				throw new BarcodeException(10000);
			}
		}
		List<int> codes = new List<int>();
		fnc1Payloads.Clear();
		int length = text.Length;
		for (int i = 0; i < length; i++)
		{
			if (fnc1Enabled && text[i] == '~' && i + 1 < length)
			{
				char escape = text[i + 1];
				if (escape == '1')
				{
					codes.Add(1001);
					i++;
				}
				else if (escape == '7')
				{
					// Needs six digits after ~7; for example ~7000026 stores 26 under the index of
					// its 1002 code.
					if (!(i + 7 < length && IsDigitChar(text[i + 2]) && IsDigitChar(text[i + 3]) && IsDigitChar(text[i + 4]) && IsDigitChar(text[i + 5]) && IsDigitChar(text[i + 6]) && IsDigitChar(text[i + 7])))
					{
						throw CreateEscapeException(14001);
					}
					try
					{
						int eci = int.Parse(text.Substring(i + 2, 6));
						codes.Add(1002);
						// The key is the list index of the 1002 just added, which equals its
						// position in dataCodes.
						fnc1Payloads.Add(codes.Count - 1, eci);
						i += 7;
					}
					catch
					{
						throw CreateEscapeException(14001);
					}
				}
				else if (escape == 'd')
				{
					if (!(i + 4 < length && IsDigitChar(text[i + 2]) && IsDigitChar(text[i + 3]) && IsDigitChar(text[i + 4])))
					{
						throw CreateEscapeException(14002);
					}
					try
					{
						// byte.Parse rejects 256 to 999, and the catch turns that into error
						// 14002.
						codes.Add(byte.Parse(text.Substring(i + 2, 3)));
						i += 4;
					}
					catch
					{
						throw CreateEscapeException(14002);
					}
				}
				else if (escape == 'h')
				{
					// Requires two characters after ~h; base-16 parsing then rejects non-hex
					// digits, and two hex digits never exceed 255.
					if (i + 3 >= length)
					{
						throw CreateEscapeException(14003);
					}
					try
					{
						int value = Convert.ToInt32(text.Substring(i + 2, 2), 16);
						if (value > 255)
						{
							throw CreateEscapeException(14003);
						}
						codes.Add(value);
						i += 3;
					}
					catch
					{
						throw CreateEscapeException(14003);
					}
				}
				else if (escape == '~')
				{
					// ~~ emits a single tilde, as character code 126.
					codes.Add((byte)escape);
					i++;
				}
				else
				{
					// For an unknown escape letter only the tilde is encoded here; the letter is
					// read by the next iteration as a plain character.
					codes.AddRange(Utilities.ToIntArray(encoding.GetBytes(text.Substring(i, 1))));
				}
			}
			else
			{
				codes.AddRange(Utilities.ToIntArray(encoding.GetBytes(text.Substring(i, 1))));
			}
		}
		dataCodes = codes.ToArray();
	}

	protected bool IsDigitString(string value)
	{
		// Null or empty gives false; otherwise only the first character is tested.
		if (value == null || value.Length == 0)
		{
			return false;
		}
		return IsDigitChar(value[0]);
	}

	protected bool IsDigitChar(char value)
	{
		return IsDigitByte((byte)value);
	}

	protected bool IsDigitByte(byte value)
	{
		// Accepts 48 to 57, the ASCII digits '0' to '9'.
		if (value < 48)
		{
			return false;
		}
		return value <= 57;
	}

	private void BuildMatrix()
	{
		if (GetText() != null && GetText().Length > 0)
		{
			EncodeText(GetText());
			string bits = EncodeHighLevel(dataCodes);
			// Bits needed so that errorCorrectionPercent of the space is left for checking: 120
			// bits at 23 percent gives ceil(12000 / 77) = 156.
			int requiredBits = (int)Math.Ceiling((double)(bits.Length * 100) / (double)(100 - errorCorrectionPercent));
			// Extra codewords reserved, scaled the same way: ceil(300 / 77) = 4 at 23 percent,
			// which becomes 4 × 6 = 24 bits for 6-bit words in the capacity test.
			int overhead = (int)Math.Ceiling(300d / (100 - errorCorrectionPercent));
			if (format == AztecCodeFormat.Auto)
			{
				layerIndex = 0;
			}
			else
			{
				// Explicit formats map to table rows as enum value minus one; the same offset is
				// undone when the chosen format is stored in the properties.
				layerIndex = (int)format - 1;
			}
			// A fixed format that is too small fails with 15000; Auto searches upward from row 0
			// for the first row whose capacity covers requiredBits plus the overhead.
			if (layerSpecs[layerIndex, 4] < requiredBits + overhead * layerSpecs[layerIndex, 3])
			{
				if (format == AztecCodeFormat.Auto)
				{
					layerIndex = FindLayerIndex(layerIndex, requiredBits, overhead);
				}
				else
				{
					layerIndex = -1;
				}
			}
			if (layerIndex == -1)
			{
				throw new BarcodeException(15000);
			}
			int codewordBits = layerSpecs[layerIndex, 3];
			int[] dataWords = StuffBits(codewordBits, bits);
			int dataCount = dataWords.Length;
			// Every codeword slot beyond the data becomes a check word; if stuffing produced more
			// data words than slots, none are added.
			int checkCount = layerSpecs[layerIndex, 2] - dataCount;
			if (checkCount < 0)
			{
				checkCount = 0;
			}
			// One slot beyond data and check words; SplitCodewords reverses the array and skips
			// index 0, so this last slot is never drawn.
			int[] codewords = new int[dataCount + checkCount + 1];
			Array.Copy(dataWords, codewords, dataCount);
			int polynomial = GetPrimitivePolynomial(codewordBits);
			if (checkCount > 0)
			{
				ReedSolomonEncoder reedSolomon = new ReedSolomonEncoder();
				reedSolomon.InitTables(polynomial);
				reedSolomon.BuildGenerator(checkCount, 1);
				// Check words follow the first dataCount entries of codewords.
				reedSolomon.Encode(ref codewords, dataCount);
			}
			int size = layerSpecs[layerIndex, 1];
			int layers = layerSpecs[layerIndex, 0];
			// Only the layer count and the data word count go into the mode message.
			string modeMessage = BuildModeMessage(layers, dataCount, IsCompact());
			CreateMatrix(size, codewordBits, IsCompact(), modeMessage, codewords);
			GetProperties().Add(StringTable.GetCachedString(-809521342), (AztecCodeFormat)(layerIndex + 1));
			return;
		}
		// With no text but a user codeword, the 8-bit value is split into two nibbles, five check
		// nibbles are added, and the seven nibbles, each XORed with 10, form the 28-bit ring
		// around a compact finder. For example 200 is 11001000, giving data nibbles 12 and 8.
		if (userCodeword > -1 && userCodeword < 256)
		{
			ReedSolomonEncoder reedSolomon = new ReedSolomonEncoder();
			reedSolomon.InitTables(19);
			string valueBits = ToBinary(userCodeword, 8, true);
			int[] words = new int[8];
			words[0] = Convert.ToInt32(valueBits.Substring(0, 4), 2);
			words[1] = Convert.ToInt32(valueBits.Substring(4, 4), 2);
			reedSolomon.BuildGenerator(5, 1);
			reedSolomon.Encode(ref words, 2);
			StringBuilder runeBits = new StringBuilder();
			for (int i = 0; i < 7; i++)
			{
				runeBits.Append(ToBinary(words[i] ^ 10, 4, true));
			}
			int runeSize = 11;
			matrix = new int[runeSize, runeSize];
			DrawFinderPattern(runeSize, true);
			DrawOrientationMarks(runeSize, true);
			DrawModeMessage(runeBits.ToString(), runeSize, true);
		}
	}

	/// <summary>
	/// The grid must exist before the mode message and data layers, since both skip cells holding 2
	/// or 3. The grid overwrites the finder's centre lines with the same light and dark pattern.
	/// </summary>
	private void CreateMatrix(int size, int codewordBits, bool compact, string modeMessage, int[] codewords)
	{
		matrix = new int[size, size];
		DrawFinderPattern(size, compact);
		DrawOrientationMarks(size, compact);
		DrawReferenceGrid(size, compact);
		DrawModeMessage(modeMessage, size, compact);
		DrawDataLayers(codewords, codewordBits, size, compact);
	}

	/// <summary>
	/// Square rings around the centre alternate by ring number: the centre and even rings are dark,
	/// odd rings light, out to ring 6 (full) or 4 (compact), so the outermost ring is dark in both.
	/// </summary>
	private void DrawFinderPattern(int size, bool compact)
	{
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}
		int center = (size - 1) / 2;
		for (int x = -radius; x <= radius; x++)
		{
			for (int y = -radius; y <= radius; y++)
			{
				matrix[x + center, y + center] = (Math.Max(Math.Abs(x), Math.Abs(y)) + 1) % 2;
			}
		}
	}

	/// <summary>
	/// Six dark cells on the ring just outside the finder: three at the top-left corner, two at the
	/// top-right corner and one on the right edge just above the bottom-right corner.
	/// </summary>
	private void DrawOrientationMarks(int size, bool compact)
	{
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}
		int center = (size - 1) / 2;
		matrix[-radius - 1 + center, -radius + center] = 1;
		matrix[-radius - 1 + center, -radius - 1 + center] = 1;
		matrix[-radius + center, -radius - 1 + center] = 1;
		matrix[radius + 1 + center, -radius - 1 + center] = 1;
		matrix[radius + 1 + center, radius + center] = 1;
		matrix[radius + 1 + center, -radius + center] = 1;
	}

	/// <summary>
	/// Full symbols only: each row and column whose offset from the centre is a multiple of 16 gets
	/// alternating cells, 3 where x + y is even and 2 where odd, so the centre is dark. C#
	/// remainder keeps offsets such as -16 on the grid.
	/// </summary>
	private void DrawReferenceGrid(int size, bool compact)
	{
		if (!compact)
		{
			int center = (size - 1) / 2;
			for (int x = -center; x <= center; x++)
			{
				for (int y = -center; y <= center; y++)
				{
					if (x % 16 == 0 || y % 16 == 0)
					{
						if ((x + y + 1) % 2 == 0)
						{
							matrix[x + center, y + center] = 2;
						}
						else
						{
							matrix[x + center, y + center] = 3;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The message is split into four equal runs laid clockwise one cell outside the finder: top
	/// edge rightward, right edge downward, bottom edge leftward, left edge upward, each centred on
	/// its side. 28 bits give 7 per side; 40 bits give 10, and crossing the centre grid line shifts
	/// the rest of that side one cell on.
	/// </summary>
	public void DrawModeMessage(string message, int size, bool compact)
	{
		int row, column;
		int center = (size - 1) / 2;
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}
		int sideLength = message.Length / 4;
		row = center - (radius - 1);
		column = center - (radius + 1);
		for (int i = 0; i < sideLength; i++)
		{
			if (!compact)
			{
				if (matrix[row + i, column] == 2 || matrix[row + i, column] == 3)
				{
					row++;
				}
			}
			matrix[row + i, column] = BitValue(message[i]);
		}
		row = center + radius + 1;
		column = center - (radius - 1);
		for (int i = 0; i < sideLength; i++)
		{
			if (!compact)
			{
				if (matrix[row, column + i] == 2 || matrix[row, column + i] == 3)
				{
					column++;
				}
			}
			matrix[row, column + i] = BitValue(message[sideLength + i]);
		}
		column = center + radius + 1;
		row = center + (radius - 1);
		for (int i = 0; i < sideLength; i++)
		{
			if (!compact)
			{
				if (matrix[row - i, column] == 2 || matrix[row - i, column] == 3)
				{
					row--;
				}
			}
			matrix[row - i, column] = BitValue(message[sideLength * 2 + i]);
		}
		column = center + (radius - 1);
		row = center - (radius + 1);
		for (int i = 0; i < sideLength; i++)
		{
			if (!compact)
			{
				if (matrix[row, column - i] == 2 || matrix[row, column - i] == 3)
				{
					column--;
				}
			}
			matrix[row, column - i] = BitValue(message[sideLength * 3 + i]);
		}
	}

	/// <summary>
	/// Lays bit pairs in rings two cells thick from the innermost layer outward: top band
	/// rightward, right band downward, bottom band leftward, left band upward. firstBits go on the
	/// outer cell of each pair, secondBits on the inner. In the first compact layer each band holds
	/// 13 pairs. Full symbols skip grid cells, widen a pair by one (gap) where a grid line runs
	/// between its cells, and push outer layers out by gridOffset.
	/// </summary>
	private void DrawDataLayers(int[] codewords, int codewordBits, int size, bool compact)
	{
		int center = (size - 1) / 2;
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}
		SplitCodewords(codewordBits, codewords);
		if (firstBits != null && secondBits != null)
		{
			int index = 0;
			int layer = 1;
			int start = center - (radius + 1);
			int column = 0;
			int end = 0;
			int gap = 0;
			int gridOffset = 0;
			while (index < firstBits.Length)
			{
				if (!compact && layer > 4)
				{
					// From layer 5 on, the shift is (size - 1) / 32 using the size column of
					// layerSpecs row layer + 3, which equals the number of grid lines on one side
					// of the centre at that size.
					gridOffset = (layerSpecs[layer + 3, 1] - 1) / 32;
				}
				// column is the ring's outer line, used as y for the top band and x for the left
				// band; start is where the top band begins, end is the far side.
				column = center - (radius + 3) - (layer - 1) * 2 - gridOffset;
				if (!compact && (matrix[start, column + 1] == 2 || matrix[start, column + 1] == 3))
				{
					gap = 1;
				}
				else
				{
					gap = 0;
				}
				// Stops if the next ring would leave the matrix.
				if (start < 0 || column < 0)
				{
					break;
				}
				end = center + radius + 1 + layer * 2 + gridOffset;
				for (int i = start; i <= end; i++)
				{
					if (compact || matrix[i, column] != 2 && matrix[i, column] != 3)
					{
						matrix[i, column] = BitValue(firstBits[index]);
						matrix[i, column + 1 + gap] = BitValue(secondBits[index]);
						index++;
					}
				}
				for (int i = column + 2 + gap; i <= end; i++)
				{
					if (compact || matrix[end, i] != 2 && matrix[end, i] != 3)
					{
						if (index >= firstBits.Length)
						{
							break;
						}
						matrix[end - 1 - gap, i] = BitValue(secondBits[index]);
						matrix[end, i] = BitValue(firstBits[index]);
						index++;
					}
				}
				for (int i = end - 2 - gap; i >= column; i--)
				{
					if (compact || matrix[i, end] != 2 && matrix[i, end] != 3)
					{
						if (index >= firstBits.Length)
						{
							break;
						}
						matrix[i, end] = BitValue(firstBits[index]);
						matrix[i, end - 1 - gap] = BitValue(secondBits[index]);
						index++;
					}
				}
				for (int i = end - 2 - gap; i >= column; i--)
				{
					if (compact || matrix[column, i] != 2 && matrix[column, i] != 3)
					{
						if (index >= firstBits.Length)
						{
							break;
						}
						matrix[column, i] = BitValue(firstBits[index]);
						matrix[column + 1 + gap, i] = BitValue(secondBits[index]);
						index++;
					}
				}
				layer++;
				// The next ring starts two cells further out, and one more if that x holds a grid
				// cell at y 0.
				start -= 2;
				if (matrix[start, 0] == 2 || matrix[start, 0] == 3 || matrix[start + 1, 0] == 2 || matrix[start + 1, 0] == 3)
				{
					start--;
				}
			}
		}
	}

	/// <summary>
	/// Widths 8, 10 and 12 have their own value; any other width gets 67.
	/// </summary>
	private int GetPrimitivePolynomial(int codewordBits)
	{
		int polynomial = 67;
		switch (codewordBits)
		{
			case 8:
				polynomial = 301;
				break;
			case 10:
				polynomial = 1033;
				break;
			case 12:
				polynomial = 4201;
				break;
		}
		return polynomial;
	}

	/// <summary>
	/// Compactness selects the finder radius, the mode message size and whether a grid is drawn.
	/// </summary>
	private bool IsCompact()
	{
		return layerIndex == 0 || layerIndex == 2 || layerIndex == 4 || layerIndex == 6;
	}

	/// <summary>
	/// Returns the first row from startIndex up to 35 with enough capacity, else throws 15000 as a
	/// fixed format that is too small does.
	/// </summary>
	private int FindLayerIndex(int startIndex, int requiredBits, int overhead)
	{
		for (int i = startIndex; i < 36; i++)
		{
			if (layerSpecs[i, 4] >= requiredBits + overhead * layerSpecs[i, 3])
			{
				return i;
			}
		}
		throw new BarcodeException(15000);
	}

	private int BitValue(char bit)
	{
		if (bit == '1')
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Cuts the bits into codewordBits-wide words, none all zeros or all ones: each word takes
	/// codewordBits - 1 bits; if those are all 0 a 1 is added (all 1 adds a 0) and the next word
	/// starts at the following bit, otherwise the real next bit completes it. With 6-bit words,
	/// 000001... gives 000001 and that 1 starts the next word too.
	/// </summary>
	private int[] StuffBits(int codewordBits, string bits)
	{
		int chunkLength = codewordBits - 1;
		string allZeros = new string('0', chunkLength);
		string allOnes = new string('1', chunkLength);
		StringBuilder result = new StringBuilder();
		string part = string.Empty;
		int position = 0;
		while (position < bits.Length)
		{
			// Strict less-than keeps bits[position + chunkLength] in range; a tail of exactly
			// chunkLength bits goes to the padding branch.
			if (position + chunkLength < bits.Length)
			{
				part = bits.Substring(position, chunkLength);
			}
			else
			{
				part = bits.Substring(position);
				bool onlyOnes = true;
				for (int i = 0; i < part.Length; i++)
				{
					if (part[i] == '0')
					{
						onlyOnes = false;
						break;
					}
				}
				// A tail of only ones is padded with ones to codewordBits - 1 and closed with 0,
				// so "11" becomes 111110 for 6-bit words; any other tail is padded with ones, so
				// "1011" becomes 101111.
				if (onlyOnes)
				{
					result.Append(part.PadRight(codewordBits - 1, '1'));
					result.Append('0');
					break;
				}
				result.Append(part.PadRight(codewordBits, '1'));
				break;
			}
			result.Append(part);
			if (part == allZeros)
			{
				result.Append('1');
				position += chunkLength;
			}
			else if (part == allOnes)
			{
				result.Append('0');
				position += chunkLength;
			}
			else
			{
				result.Append(bits[position + chunkLength]);
				position += codewordBits;
			}
		}
		string stuffed = result.ToString();
		// Each pass appended exactly codewordBits characters, so the length divides evenly.
		int[] words = new int[stuffed.Length / codewordBits];
		int count = 0;
		for (int i = 0; i < stuffed.Length; i += codewordBits)
		{
			words[count] = Convert.ToInt32(stuffed.Substring(i, codewordBits), 2);
			count++;
		}
		return words;
	}

	/// <summary>
	/// Reverses the caller's array in place and drops the new index 0, the spare slot; with
	/// SplitBitPairs this makes DrawDataLayers lay the stream from its last bit, innermost layer
	/// first. 20 used codewords of 6 bits give 20 × 3 = 60 pairs.
	/// </summary>
	private void SplitCodewords(int codewordBits, int[] codewords)
	{
		Array.Reverse(codewords);
		int count = (codewords.Length - 1) * (codewordBits / 2);
		firstBits = new char[count];
		secondBits = new char[count];
		char[] first = null;
		char[] second = null;
		int index = 0;
		for (int i = 1; i < codewords.Length; i++)
		{
			SplitBitPairs(ToBinary(codewords[i], codewordBits, true), out first, out second);
			if (first != null && second != null)
			{
				for (int k = 0; k < codewordBits / 2; k++)
				{
					firstBits[index] = first[k];
					secondBits[index] = second[k];
					index++;
				}
			}
		}
	}

	/// <summary>
	/// Puts bits 0, 2, 4 into first and bits 1, 3, 5 into second, last pair first: 101100 gives
	/// first 011 and second 010. Null or empty input leaves both null.
	/// </summary>
	private void SplitBitPairs(string bits, out char[] first, out char[] second)
	{
		first = null;
		second = null;
		if (bits != null && bits.Length > 0)
		{
			int half = bits.Length / 2;
			first = new char[half];
			second = new char[half];
			int target = half - 1;
			for (int i = 0; i < bits.Length; i += 2)
			{
				first[target] = bits[i];
				second[target] = bits[i + 1];
				target--;
			}
		}
	}

	/// <summary>
	/// Starts in upper mode; each code is written at once if the current mode holds it, otherwise a
	/// target mode is found, latch or shift codes are written, then the value.
	/// </summary>
	private string EncodeHighLevel(int[] codes)
	{
		StringBuilder bits = new StringBuilder();
		int mode = ModeUpper;
		int targetMode = -1;
		int code = 0;
		int value = 0;
		List<int> binaryRun = null;
		bool shift = false;
		for (int i = 0; i < codes.Length; i++)
		{
			code = codes[i];
			value = GetModeValue(code, mode);
			if (value >= 0)
			{
				bits.Append(ToBinary(value, GetModeBitCount(mode), true));
				continue;
			}
			// Codes 1001 (FNC1) and 1002 (ECI) are made only by escapes, and both are sent through
			// punctuation mode, reached by a shift or a latch.
			if (code == 1001 || code == 1002)
			{
				targetMode = ModePunct;
			}
			else
			{
				targetMode = FindMode(code);
			}
			// Codes in no mode go out as a binary shift run. Punctuation and digit mode are first
			// left with 31 or 14, the codes used below to latch back to upper, and afterwards the
			// mode is upper.
			if (targetMode == -1)
			{
				if (mode == ModePunct)
				{
					bits.Append(ToBinary(31, 5, true));
				}
				else if (mode == ModeDigit)
				{
					bits.Append(ToBinary(14, 4, true));
				}
				binaryRun = new List<int>();
				binaryRun.Add(codes[i]);
				if (i + 1 < codes.Length)
				{
					// The run takes following codes that no mode holds, stopping before FNC1, ECI
					// or any code with a mode; i advances with it so no code is sent twice.
					for (int k = i + 1; k < codes.Length; k++)
					{
						code = codes[k];
						if (code == 1001 || code == 1002)
						{
							break;
						}
						targetMode = FindMode(code);
						if (targetMode != -1)
						{
							break;
						}
						binaryRun.Add(codes[k]);
						i++;
					}
				}
				bits.Append(EncodeBinaryShift(binaryRun.ToArray()));
				if (mode == ModePunct || mode == ModeDigit)
				{
					mode = ModeUpper;
				}
				continue;
			}
			value = GetModeValue(code, targetMode);
			// From upper, 28, 29 and 30 latch to lower, mixed or digit and 0 shifts to punctuation
			// for one character. Moves with no direct code go through upper, e.g. punctuation to
			// lower writes 31 then 28.
			switch (mode)
			{
				case ModeUpper:
					switch (targetMode)
					{
						case ModeLower:
							bits.Append(ToBinary(28, 5, true));
							mode = targetMode;
							break;
						case ModeMixed:
							bits.Append(ToBinary(29, 5, true));
							mode = targetMode;
							break;
						case ModePunct:
							bits.Append(ToBinary(0, 5, true));
							shift = true;
							break;
						case ModeDigit:
							bits.Append(ToBinary(30, 5, true));
							mode = targetMode;
							break;
					}
					break;
				case ModeLower:
					switch (targetMode)
					{
						// From lower, 28 is a one-character shift to upper, so mode stays lower.
						case ModeUpper:
							bits.Append(ToBinary(28, 5, true));
							shift = true;
							break;
						case ModeMixed:
							bits.Append(ToBinary(29, 5, true));
							mode = targetMode;
							break;
						case ModePunct:
							bits.Append(ToBinary(0, 5, true));
							shift = true;
							break;
						case ModeDigit:
							bits.Append(ToBinary(30, 5, true));
							mode = targetMode;
							break;
					}
					break;
				case ModeMixed:
					switch (targetMode)
					{
						case ModeUpper:
							bits.Append(ToBinary(29, 5, true));
							mode = targetMode;
							break;
						case ModeLower:
							bits.Append(ToBinary(28, 5, true));
							mode = targetMode;
							break;
						// 30 latches from mixed to punctuation; shift is also set, so the
						// character is written at the target width and mode stays punctuation
						// afterwards.
						case ModePunct:
							bits.Append(ToBinary(30, 5, true));
							mode = targetMode;
							shift = true;
							break;
						case ModeDigit:
							bits.Append(ToBinary(29, 5, true));
							bits.Append(ToBinary(30, 5, true));
							mode = targetMode;
							break;
					}
					break;
				case ModePunct:
					switch (targetMode)
					{
						case ModeUpper:
							bits.Append(ToBinary(31, 5, true));
							mode = targetMode;
							break;
						case ModeLower:
							bits.Append(ToBinary(31, 5, true));
							bits.Append(ToBinary(28, 5, true));
							mode = targetMode;
							break;
						case ModeMixed:
							bits.Append(ToBinary(31, 5, true));
							bits.Append(ToBinary(29, 5, true));
							mode = targetMode;
							break;
						case ModeDigit:
							bits.Append(ToBinary(31, 5, true));
							bits.Append(ToBinary(30, 5, true));
							mode = targetMode;
							break;
						// Already in punctuation, whose code 0 is the FLG itself.
						case ModePunct:
							shift = true;
							break;
					}
					break;
				// Digit-mode codes are 4 bits wide: 14 leaves to upper and 0 shifts to punctuation
				// for one character.
				case ModeDigit:
					switch (targetMode)
					{
						case ModeUpper:
							bits.Append(ToBinary(14, 4, true));
							mode = targetMode;
							break;
						case ModeLower:
							bits.Append(ToBinary(14, 4, true));
							bits.Append(ToBinary(28, 5, true));
							mode = targetMode;
							break;
						case ModeMixed:
							bits.Append(ToBinary(14, 4, true));
							bits.Append(ToBinary(29, 5, true));
							mode = targetMode;
							break;
						case ModePunct:
							bits.Append(ToBinary(0, 4, true));
							shift = true;
							break;
					}
					break;
			}
			// After a shift the character is written at the target mode's width, and this step
			// does not change mode.
			if (shift)
			{
				if (code == 1001 && targetMode == ModePunct)
				{
					bits.Append(StringTable.GetCachedString(-809521324));
				}
				else if (code == 1002 && targetMode == ModePunct)
				{
					bits.Append(StringTable.GetCachedString(-809521371));
					bits.Append(ToBinary(GetDigitCount(fnc1Payloads[i]), 3, true));
					string digits = fnc1Payloads[i].ToString();
					for (int k = 0; k < digits.Length; k++)
					{
						bits.Append(ToBinary(digits[k] - '0' + 2, 4, true));
					}
				}
				else
				{
					bits.Append(ToBinary(value, GetModeBitCount(targetMode), true));
				}
				shift = false;
			}
			else
			{
				bits.Append(ToBinary(value, GetModeBitCount(mode), true));
			}
		}
		return bits.ToString();
	}

	private int GetModeBitCount(int mode)
	{
		if (mode == ModeDigit)
		{
			return 4;
		}
		return 5;
	}

	/// <summary>
	/// Scans rows 0 to 31 and, within a row, modes 1 to 5; the first match wins, so a code held by
	/// several modes gets the one in the lowest row. -1 means no mode holds it.
	/// </summary>
	private int FindMode(int code)
	{
		for (int row = 0; row <= 31; row++)
		{
			if (characterTable[row, 1] == code)
			{
				return 1;
			}
			if (characterTable[row, 2] == code)
			{
				return 2;
			}
			if (characterTable[row, 3] == code)
			{
				return 3;
			}
			if (characterTable[row, 4] == code)
			{
				return 4;
			}
			if (characterTable[row, 5] == code)
			{
				return 5;
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns column 0 of the row where the code sits in the given mode, or -1.
	/// </summary>
	private int GetModeValue(int code, int mode)
	{
		for (int row = 0; row <= 31; row++)
		{
			if (characterTable[row, mode] == code)
			{
				return characterTable[row, 0];
			}
		}
		return -1;
	}

	/// <summary>
	/// Writes 31, then the length in 5 bits if 1 to 31, else 00000 and length - 31 in 11 bits, then
	/// each byte in 8 bits; 40 bytes start 11111 00000 00000001001.
	/// </summary>
	private string EncodeBinaryShift(int[] bytes)
	{
		StringBuilder bits = new StringBuilder();
		bits.Append(ToBinary(31, 5, true));
		int length = bytes.Length;
		if (length <= 31)
		{
			bits.Append(ToBinary(length, 5, true));
		}
		else
		{
			bits.Append(ToBinary(0, 5, true));
			bits.Append(ToBinary(length - 31, 11, true));
		}
		for (int i = 0; i < length; i++)
		{
			bits.Append(ToBinary(bytes[i], 8, true));
		}
		return bits.ToString();
	}

	/// <summary>
	/// Pads on the left to width; a value wider than width is not cut, so the result is longer.
	/// </summary>
	private string ToBinary(int value, int width, bool pad)
	{
		if (pad)
		{
			return Convert.ToString(value, 2).PadLeft(width, '0');
		}
		return Convert.ToString(value, 2);
	}

	/// <summary>
	/// Compact: layers - 1 in 2 bits and dataCount - 1 in 6 bits, two nibbles plus five check
	/// nibbles, 28 bits. Full: 5 and 11 bits, four nibbles plus six checks, 40 bits. One compact
	/// layer with 10 data words gives 00001001, nibbles 0 and 9.
	/// </summary>
	private string BuildModeMessage(int layers, int dataCount, bool compact)
	{
		StringBuilder bits = new StringBuilder();
		int[] words = null;
		ReedSolomonEncoder reedSolomon = new ReedSolomonEncoder();
		reedSolomon.InitTables(19);
		if (compact)
		{
			if ((GetText() == null || GetText().Length == 0) && userCodeword > -1 && userCodeword < 256)
			{
				string valueBits = ToBinary(userCodeword, 8, true);
				words = new int[8];
				words[0] = Convert.ToInt32(valueBits.Substring(0, 4), 2);
				words[1] = Convert.ToInt32(valueBits.Substring(4, 4), 2);
				reedSolomon.BuildGenerator(5, 1);
				reedSolomon.Encode(ref words, 2);
				for (int i = 0; i < 7; i++)
				{
					bits.Append(ToBinary(words[i] ^ 10, 4, true));
				}
			}
			else
			{
				string message = ToBinary(layers - 1, 2, true) + ToBinary(dataCount - 1, 6, true);
				words = new int[8];
				words[0] = Convert.ToInt32(message.Substring(0, 4), 2);
				words[1] = Convert.ToInt32(message.Substring(4, 4), 2);
				reedSolomon.BuildGenerator(5, 1);
				reedSolomon.Encode(ref words, 2);
				for (int i = 0; i < 7; i++)
				{
					bits.Append(ToBinary(words[i], 4, true));
				}
			}
		}
		else
		{
			string message = ToBinary(layers - 1, 5, true) + ToBinary(dataCount - 1, 11, true);
			words = new int[11];
			words[0] = Convert.ToInt32(message.Substring(0, 4), 2);
			words[1] = Convert.ToInt32(message.Substring(4, 4), 2);
			words[2] = Convert.ToInt32(message.Substring(8, 4), 2);
			words[3] = Convert.ToInt32(message.Substring(12, 4), 2);
			reedSolomon.BuildGenerator(6, 1);
			reedSolomon.Encode(ref words, 4);
			for (int i = 0; i < 10; i++)
			{
				bits.Append(ToBinary(words[i], 4, true));
			}
		}
		return bits.ToString();
	}

	/// <summary>
	/// Decimal digit count for 0 to 999999; everything above 99999 counts as 6, the most digits ~7
	/// accepts.
	/// </summary>
	private int GetDigitCount(int value)
	{
		if (value <= 9)
		{
			return 1;
		}
		if (value <= 99)
		{
			return 2;
		}
		if (value <= 999)
		{
			return 3;
		}
		if (value <= 9999)
		{
			return 4;
		}
		if (value <= 99999)
		{
			return 5;
		}
		return 6;
	}

	/// <summary>
	/// Null text fails with 10000, as does empty text without a user codeword in 0 to 255; the base
	/// reset runs before modules are added.
	/// </summary>
	internal override void ResetElements()
	{
		if (GetText() == null || (GetText().Length == 0 && (userCodeword <= -1 || userCodeword >= 256)))
		{
			throw new BarcodeException(10000);
		}
		base.ResetElements();
		DrawModules();
	}

	/// <summary>
	/// Builds the matrix and turns each cell holding 1 or 3 into a rectangle, reading
	/// matrix[column, row] so the first index is horizontal.
	/// </summary>
	protected virtual void DrawModules()
	{
		double x = 0d;
		double y = 0d;
		BuildMatrix();
		if (matrix != null)
		{
			int cell = 0;
			int rows = matrix.GetLength(0);
			int columns = matrix.GetLength(1);
			// With no bar gap, each dark module becomes one square of moduleSize.
			if (GetBarGap() == 0d)
			{
				for (int row = 0; row < rows; row++)
				{
					for (int column = 0; column < columns; column++)
					{
						cell = matrix[column, row];
						if (cell == 1 || cell == 3)
						{
							AddRect(x + moduleSize * column, y + moduleSize * row, moduleSize);
						}
						symbolWidth = x + moduleSize * column;
					}
					symbolHeight += moduleSize;
				}
				return;
			}
			// With a bar gap, a dark module's rectangle is stretched up by the gap when the cell
			// above is 0 and right when the cell to the right is 0; when both are nonzero but the
			// top-right cell is 0, it is stretched right and gets an extra strip |gap| wide. Cells
			// past the edge count as 0.
			y += GetBarGap();
			int above = 0;
			int right = 0;
			int aboveRight = 0;
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns; column++)
				{
					cell = matrix[column, row];
					if (cell == 1 || cell == 3)
					{
						if (row > 0)
						{
							above = matrix[column, row - 1];
						}
						else
						{
							above = 0;
						}
						if (column < columns - 1)
						{
							right = matrix[column + 1, row];
						}
						else
						{
							right = 0;
						}
						if (row > 0 && column < columns - 1)
						{
							aboveRight = matrix[column + 1, row - 1];
						}
						else
						{
							aboveRight = 0;
						}
						if (above == 0 && right == 0)
						{
							elements.GetItems().Add(new Rect2(x + moduleSize * column, y + moduleSize * row - GetBarGap(), moduleSize + GetBarGap(), moduleSize + GetBarGap()));
						}
						else if (above == 0 && right != 0)
						{
							elements.GetItems().Add(new Rect2(x + moduleSize * column, y + moduleSize * row - GetBarGap(), moduleSize, moduleSize + GetBarGap()));
						}
						else if (above != 0 && right == 0)
						{
							elements.GetItems().Add(new Rect2(x + moduleSize * column, y + moduleSize * row, moduleSize + GetBarGap(), moduleSize));
						}
						else if (aboveRight == 0)
						{
							elements.GetItems().Add(new Rect2(x + moduleSize * column, y + moduleSize * row, moduleSize + GetBarGap(), moduleSize));
							elements.GetItems().Add(new Rect2(x + moduleSize * column + moduleSize + GetBarGap(), y + moduleSize * row - GetBarGap(), Math.Abs(GetBarGap()), moduleSize + GetBarGap()));
						}
						else
						{
							elements.GetItems().Add(new Rect2(x + moduleSize * column, y + moduleSize * row, moduleSize, moduleSize));
						}
					}
					symbolWidth = x + moduleSize * column;
				}
				symbolHeight += moduleSize;
			}
		}
	}
}
