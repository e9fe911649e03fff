/*
 * Turns Latin-1 text into a stacked Codablock F symbol. Initialize checks the text and calls
 * BuildRows, which first calls EncodeData and then turns each row's width-digit string into bars.
 * EncodeData guesses a row and column count from the data, and FillBlocks walks the bytes,
 * choosing a code set per row and writing codewords into blocks. EncodeData then adds two mod-86
 * check values, row indicators and a mod-103 check per row, and builds rowPatterns from
 * codePatterns. These steps hand their work to each other through fields: data, rows, columns,
 * blocks, rowModes, finalMode, rowPatterns and encodedRows.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using Neodynamic.ReportingServices;

internal partial class CodablockFEncoder : BarcodeEncoder
{
	/// <summary>
	/// Number of encoded rows, copied from encodedRows in BuildRows and also stored in the cache
	/// under "CodablockFRows".
	/// </summary>
	private int rowCount;

	/// <summary>
	/// Matches only strings whose every character is U+0000 to U+00FF, so the ISO-8859-1 encoding
	/// in EncodeData gives exactly one byte per character.
	/// </summary>
	private static string Latin1Pattern = "^[\\x00-\\xff]*$";

	/// <summary>
	/// The text's bytes plus one trailing 0 byte added by EncodeData; that extra byte keeps the
	/// look-ahead reads at pos + 1 in FillBlocks inside the list at the end of the data.
	/// </summary>
	private List<byte> data = new List<byte>();

	/// <summary>
	/// A byte that FillBlocks writes as codeword 102 and that the mod-86 sums weigh as 29 instead
	/// of its own value.
	/// </summary>
	private int fnc1Char;

	/// <summary>
	/// One string of width digits per row; BuildRows reads digits at even positions as bars and at
	/// odd positions as spaces.
	/// </summary>
	private string[] rowPatterns;

	private int encodedRows;

	private int[] rowHeights;

	private int symbolHeight;

	private string[] codePatterns;

	/// <summary>
	/// Codeword grid indexed [row, column]; the last two columns of the last row are left free by
	/// FillBlocks for the mod-86 check values.
	/// </summary>
	private int[,] blocks;

	private int columns;

	private int rows;

	/// <summary>
	/// Code set in force after the last data codeword, used to turn the check values into
	/// codewords.
	/// </summary>
	private CodeMode finalMode;

	/// <summary>
	/// Code set each row starts in, chosen by GetStartMode, or forced to A for rows that hold only
	/// filler.
	/// </summary>
	private CodeMode[] rowModes;

	public int GetRowCount()
	{
		return this.rowCount;
	}

	internal override void Initialize()
	{
		// Both checks run before base.Initialize, so bad text is rejected before any bars are
		// built.
		if (GetText() == null || GetText().Length == 0) throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

		if (!IsLatin1Text(GetText()))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}

		base.Initialize();

		BuildRows();
	}

	public bool IsLatin1Text(string barcodeDataString)
	{
		return Regex.IsMatch(barcodeDataString, CodablockFEncoder.Latin1Pattern);
	}

	/// <summary>
	/// Lays out bars in module units and scales them by the module width only at the end. Each row
	/// sits statbit modules tall below the previous one, starting at y = 1 so that row 0 stays free
	/// for the top border line. For example, if GetBarWidth is 0.5 and GetModuleWidth is 0.25,
	/// statbit is 2 and rows start at y = 1, 3, 5.
	/// </summary>
	protected virtual void BuildRows()
	{
		#region start calculating codablock-F

		EncodeData(GetText());

		this.rowCount = encodedRows;

		int x;
		List<int> pp = new List<int>(), bv = new List<int>(), pm = new List<int>(), e = new List<int>();
		int width = 0, barx = 1;
		int cur_bar = 1;
		int statbit = 1;
		// latch is the running x position within the row; first_char alternates so that only every
		// other digit, the bars, is drawn.
		for (x = 0; x < encodedRows; x++)
		{
			bool first_char = true;

			int latch = 0;

			for (int z = 0; z < rowPatterns[x].Length; z++)
			{
				if (first_char)
				{
					first_char = false;

					int bar = rowPatterns[x][z] - '0';

					statbit = (int)Math.Round(GetBarWidth() / GetModuleWidth(), 0, MidpointRounding.AwayFromZero);

					if (bar != 0 && statbit != 0)
					{
						pp.Add(latch);
						bv.Add(barx);
						pm.Add(bar);
						e.Add(statbit);
					}

					// width ends up as the rightmost bar end over all rows, and is used to size
					// the separator and border lines.
					if (latch + bar > width) width = latch + bar;
				}
				else
				{
					first_char = true;
				}
				latch += rowPatterns[x][z] - '0';
			}
			// statbit keeps the value set at the last bar of the row and sets the step to the next
			// row.
			barx += statbit;
			symbolHeight = barx;

			if (x != (encodedRows - 1))
			{
				// Between two rows a one-module line starts 11 modules in and is 24 modules
				// shorter than the widest row; its y of barx - 1 is the last module line of the
				// row just drawn.
				pp.Add(11); // position of bar
				bv.Add(barx - 1);
				pm.Add((width - 24)); // width
				e.Add(1); // height
			}
		}

		// Full-width border lines at the top (y = 0) and on the last module line (barx - 1).
		pp.Add(0);
		bv.Add(0);
		pm.Add(width);
		e.Add(1);

		pp.Add(0);
		bv.Add(barx - 1);
		pm.Add(width);
		e.Add(1);

		symbolHeight++;

		for (cur_bar = 0; cur_bar < pp.Count; cur_bar++)
		{
			AddBarFlagged(pp[cur_bar] * GetModuleWidth(), bv[cur_bar] * GetModuleWidth(), pm[cur_bar] * GetModuleWidth(), e[cur_bar] * GetModuleWidth(), true);
		}
		GetCache().Add("CodablockFRows", rowCount);
		#endregion
	}

	/// <summary>
	/// Maps a byte to its set-A value. Bytes 32 to 95 go down by 32 and others go up by 64, so 'A'
	/// (65) gives 33 and 5 gives 69. Bytes 128 to 135 are listed cases with fixed results.
	/// </summary>
	private byte ToCodeSetA(byte aaa)
	{
		switch (aaa)
		{
			case 133:
				return 100;

			case 131:
				return 101;

			case 128:
				return 102;

			case 129:
				return 97;

			case 130:
				return 96;

			case 134:
				return 99;

			case 135:
				return 98;

			default:
				if (aaa >= 32 && aaa <= 95) return (byte)(aaa - 32);
				return (byte)(aaa + 64);
		}
	}

	/// <summary>
	/// Maps a byte to its set-B value by subtracting 32, except for the listed bytes from 128 to
	/// 135; for example 'a' (97) gives 65.
	/// </summary>
	private byte ToCodeSetB(byte aaa)
	{
		switch (aaa)
		{
			case 128:
				return 102;

			case 129:
				return 97;

			case 130:
				return 96;

			case 131:
				return 100;

			case 132:
				return 101;

			case 134:
				return 99;

			case 135:
				return 98;

			default:
				return (byte)(aaa - 32);
		}
	}

	/// <summary>
	/// Joins two ASCII digits into one set-C value, 10 times the first plus the second, so '4' and
	/// '7' give 47; the listed bytes 128, 132 and 133 have fixed results.
	/// </summary>
	private byte ToCodeSetC(byte aaa, byte bv)
	{
		switch (aaa)
		{
			case 128:
				return 102;

			case 132:
				return 101;

			case 133:
				return 100;

			default:
				return (byte)((10 * (aaa - 48)) + (bv - 48));
		}
	}

	/// <summary>
	/// Converts a check value from 0 to 85 into a codeword for the given set. In set A, 40 gives 8
	/// and 5 gives 69. In set B, values up to 31 are raised by 96 first, so 5 gives 69 and 50 gives
	/// 28. In set C the value is split into two digit characters and joined again, so 57 stays 57.
	/// </summary>
	private byte ToCodeword(int aaa, CodeMode mode)
	{
		switch (mode)
		{
			case CodeMode.A:
				return ToCodeSetA((byte)aaa);

			case CodeMode.B:
				if (aaa <= 31)
				{
					return ToCodeSetB((byte)(aaa + 96));
				}
				if (aaa <= 47)
				{
					return ToCodeSetB((byte)aaa);
				}
				return ToCodeSetB((byte)(aaa + 10));
		}

		return ToCodeSetC((byte)(aaa / 10 + 48), (byte)(aaa % 10 + 48));
	}

	/// <summary>
	/// Value of a byte in sets A and B as FillBlocks writes it. Below 32 adds 64 (9 gives 73), 32
	/// to 127 subtracts 32 ('A' gives 33), 128 to 159 subtracts 64, and the rest subtracts 160.
	/// Each high byte therefore lands on the value of its low counterpart, and FillBlocks writes an
	/// extra codeword before it.
	/// </summary>
	private int GetCharValue(int aaa)
	{
		var x = aaa;

		if (x < 32)
		{
			return x + 64;
		}

		if (x <= 127)
		{
			return x - 32;
		}

		if (x >= 128 && x <= 159)
		{
			return x - 128 + 64;
		}

		return x - 128 - 32;
	}

	protected void EncodeData(string aaa)
	{
		int[] rowIndicators = new int[44];
		int[] checkCharacters = new int[44];

		finalMode = CodeMode.A;

		// data is appended to here, not cleared.
		this.data.AddRange(Encoding.GetEncoding("ISO-8859-1").GetBytes(aaa));
		data.Add(0);

		// Counts only the text bytes and leaves out the trailing 0.
		int ty_length = data.Count - 1;

		if (ty_length > 5450)
		{
			throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
		}

		// Rough count of codewords needed. A class change adds 1, a non-digit adds 1, a digit adds
		// 0.5, and a byte above 127 adds 1 more. For "HELLO" the total is 5.
		double density = 0;
		CharClass last_mode = CharClass.AorB;

		for (int x = 0; x < ty_length; x++)
		{
			CharClass current_mode = GetCharClass(data[x]);

			if (current_mode != last_mode)
			{
				density++;
			}

			if (current_mode != CharClass.Numeric)
			{
				density++;
			}
			else
			{
				//Double digit track is used later to count this as a single character
				density += 0.5;
			}

			if (data[x] > 127)
			{
				density++;
			}

			last_mode = current_mode;
		}

		// Picks a roughly square grid and keeps it between 2 and 44 rows. For "HELLO", sqrt(7 /
		// 1.45) ≈ 2.2, so rows is 2. The cast on the next line applies to density + 2 before the
		// integer division, so columns is 7 / 2 = 3, which is raised to the minimum of 4.
		rows = (int)(0.5 + Math.Sqrt((density + 2) / 1.45));

		if (rows < 2) rows = 2;

		if (rows > 44) rows = 44;

		columns = (int)(density + 2) / rows;

		if (columns < 4) columns = 4;

		if (columns > 62) throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

		//Start Setting up Block Codewords
		FillBlocks();

		// Two position-weighted sums over the bytes, one weighing by (x + 1) and one by x. For
		// "AB", totalWeight is 1*65 + 2*66 = 197 and 197 % 86 = 25; S0 is 66. In set A these
		// become codewords 89 and 34.
		int S0 = 0;
		var totalWeight = 0;
		for (var x = 0; x < ty_length; x++)
		{
			if (data[x] == fnc1Char)
			{
				totalWeight += (x + 1) * 29;
				S0 += x * 29;
			}
			else
			{
				totalWeight += (x + 1) * data[x];
				S0 += x * data[x];
			}
		}

		int Mod86Method = totalWeight % 86;
		int Mod86MethodOld = S0 % 86;
		Mod86Method = ToCodeword(Mod86Method, finalMode);
		Mod86MethodOld = ToCodeword(Mod86MethodOld, finalMode);
		blocks[rows - 1, columns - 2] = Mod86Method;
		blocks[rows - 1, columns - 1] = Mod86MethodOld;

		// The first row's indicator holds the row count: rows - 2 in set C, otherwise rows + 62
		// wrapped down by 95. For example, 3 rows give 65.
		if (rowModes[0] == CodeMode.C)
		{
			rowIndicators[0] = rows - 2;
		}
		else
		{
			rowIndicators[0] = rows + 62;
			if (rowIndicators[0] > 95)
			{
				rowIndicators[0] -= 95;
			}
		}

		int p;
		// The indicators for the other rows depend on the row index and on whether the row starts
		// in set C.
		for (p = 1; p < rows; p++)
		{
			if (rowModes[p] == CodeMode.C)
			{
				rowIndicators[p] = p + 42;
			}
			else if (p < 6)
			{
				rowIndicators[p] = p + 10;
			}
			else
			{
				rowIndicators[p] = p + 20;
			}
		}

		// Mod-103 check per row. It adds the start value 103, the row's set value (the same one
		// written after the start pattern below), twice the indicator, and each data codeword
		// weighed by its column + 3.
		for (p = 0; p < rows; p++)
		{
			int q = 103;

			switch (rowModes[p])
			{
				case CodeMode.A:
					{
						q += 98;
						break;
					}
				case CodeMode.B:
					{
						q += 100;
						break;
					}
				case CodeMode.C:
					{
						q += 99;
						break;
					}
			}

			q += 2 * rowIndicators[p];

			for (int r = 0; r < columns; r++)
			{
				q += (r + 3) * blocks[p, r];
			}

			checkCharacters[p] = q % 103;
		}

		encodedRows = rows;
		rowPatterns = new string[encodedRows];
		rowHeights = new int[encodedRows];

		// Each row reads: start pattern 103, set pattern, indicator, data codewords, check, stop
		// pattern 106.
		for (p = 0; p < rows; p++)
		{
			string Codablock_aaa = "";

			Codablock_aaa += codePatterns[103];

			switch (rowModes[p])
			{
				case CodeMode.A:
					{
						Codablock_aaa += codePatterns[98];
						break;
					}
				case CodeMode.B:
					{
						Codablock_aaa += codePatterns[100];
						break;
					}
				case CodeMode.C:
					{
						Codablock_aaa += codePatterns[99];
						break;
					}
			}

			Codablock_aaa += codePatterns[rowIndicators[p]];

			for (var eb = 0; eb < columns; eb++)
			{
				Codablock_aaa += codePatterns[blocks[p, eb]];
			}

			Codablock_aaa += codePatterns[checkCharacters[p]];

			Codablock_aaa += codePatterns[106];

			rowPatterns[p] = Codablock_aaa;
			rowHeights[p] = 15;
		}
		// BuildRows replaces this value with its own module count.
		symbolHeight = rows * 15;
	}

	/// <summary>
	/// Sorts a byte by the sets that can write it. 0 to 31 and 128 to 159 need set A, 48 to 57 are
	/// digits, 96 to 127 and 224 to 255 need set B, and the other ranges fit either A or B.
	/// fnc1Char is checked first and counts as AorB.
	/// </summary>
	private CharClass GetCharClass(int pos)
	{
		if (pos == fnc1Char)
		{
			return CharClass.AorB;
		}

		if (pos <= 31)
		{
			return CharClass.ShiftA;
		}
		if (pos >= 48 && pos <= 57)
		{
			return CharClass.Numeric;
		}
		if (pos <= 95)
		{
			return CharClass.AorB;
		}

		if (pos <= 127)
		{
			return CharClass.ShiftB;
		}

		if (pos <= 159)
		{
			return CharClass.ShiftA;
		}

		if (pos <= 223)
		{
			return CharClass.AorB;
		}

		return CharClass.ShiftB;
	}

	/// <summary>
	/// Writes codewords into blocks row by row. Each pass handles one input unit, or writes just a
	/// switch or filler codeword. Codeword 99 switches to set C, 100 to B and 101 to A, while 98
	/// shifts one character without changing mode. pos is the next byte and remaining is the count
	/// of free columns in the row. The loop ends when pos reaches the end of the data.
	/// </summary>
	private void FillBlocks()
	{
		int length = data.Count - 1;
		bool finished = false;
		int row = 0;
		CodeMode mode = CodeMode.A;
		int column = 0;
		int pos = 0;
		int remaining = 0;

		do
		{
			bool done = false;

			// A new row re-picks its mode from the next byte, so no row depends on the previous
			// row's last mode.
			if (column == 0)
			{
				remaining = columns;
				mode = GetStartMode(pos);
				rowModes[row] = mode;
			}

			if (data[pos] == fnc1Char)
			{
				blocks[row, column] = 102;
				column++;
				remaining--;
				pos++;
				done = true;
			}

			// With at most two columns left, a unit that needs a prefix plus a character would be
			// split across rows. In that case only a switch codeword is written and pos is not
			// advanced, so the character starts the next row. Digits in set A or B are written
			// singly here, not packed.
			if (!done && remaining <= 2)
			{
				switch (mode)
				{
					case CodeMode.A:
						if (GetCharClass(data[pos]) == CharClass.Numeric)
						{
							blocks[row, column] = GetCharValue(data[pos]);
							column++;
							remaining--;
							pos++;
							done = true;
						}
						if (GetCharClass(data[pos]) == CharClass.ShiftB && remaining == 1)
						{
							blocks[row, column] = 100;
							column++;
							remaining--;
							done = true;
						}
						if (data[pos] >= 224 && !done)
						{
							blocks[row, column] = 100;
							column++;
							remaining--;
							if (remaining == 1)
							{
								blocks[row, column] = 101;
								column++;
								remaining--;
							}
							done = true;
						}
						if (data[pos] >= 128 && !done && remaining == 1)
						{
							blocks[row, column] = 100;
							column++;
							remaining--;
							done = true;
						}
						break;

					case CodeMode.B:
						if (GetCharClass(data[pos]) == CharClass.Numeric)
						{
							blocks[row, column] = GetCharValue(data[pos]);
							column++;
							remaining--;
							pos++;
							done = true;
						}
						if (GetCharClass(data[pos]) == CharClass.ShiftA && remaining == 1)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
							done = true;
						}
						if (data[pos] >= 128 && data[pos] <= 159 && !done)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
							if (remaining == 1)
							{
								blocks[row, column] = 100;
								column++;
								remaining--;
							}
							done = true;
						}
						if (data[pos] >= 160 && !done && remaining == 1)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
							done = true;
						}
						break;

					case CodeMode.C:
						if (GetCharClass(data[pos]) != CharClass.Numeric && remaining == 1)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
							done = true;
						}
						if (GetCharClass(data[pos]) == CharClass.Numeric && GetCharClass(data[pos + 1]) != CharClass.Numeric && remaining == 1)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
							done = true;
						}
						if (data[pos] >= 128 && !done)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
							if (remaining == 1)
							{
								blocks[row, column] = 100;
								column++;
								remaining--;
							}
							done = true;
						}
						break;
				}
			}

			if (!done)
			{
				if (GetCharClass(data[pos]) == CharClass.AorB || GetCharClass(data[pos]) == CharClass.ShiftA)
				{
					// The byte fits the current set A; bytes of 128 and above get an extra 101
					// before the value from GetCharValue.
					if (mode == CodeMode.A)
					{
						if (data[pos] >= 128)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
						}
						blocks[row, column] = GetCharValue(data[pos]);
						column++;
						remaining--;
						pos++;
						done = true;
					}
				}
			}

			if (!done)
			{
				if (GetCharClass(data[pos]) == CharClass.AorB || GetCharClass(data[pos]) == CharClass.ShiftB)
				{
					// The byte fits the current set B; bytes of 128 and above get an extra 100
					// first.
					if (mode == CodeMode.B)
					{
						if (data[pos] >= 128)
						{
							blocks[row, column] = 100;
							column++;
							remaining--;
						}
						blocks[row, column] = GetCharValue(data[pos]);
						column++;
						remaining--;
						pos++;
						done = true;
					}
				}
			}

			// Two digits in set C become one codeword, so '4' and '7' give 47 and pos moves by 2.
			if (!done && GetCharClass(data[pos]) == CharClass.Numeric && GetCharClass(data[pos + 1]) == CharClass.Numeric && mode == CodeMode.C)
			{
				blocks[row, column] = (data[pos] - 48) * 10 + (data[pos + 1] - 48);
				column++;
				remaining--;
				pos += 2;
				done = true;
			}

			if (!done)
			{
				if (mode == CodeMode.A || mode == CodeMode.B)
				{
					// Measures the digit run from pos, where fnc1Char counts twice, and then
					// subtracts one. A run of six plain digits gives 5, which is odd, so the code
					// switches to C and packs the first pair. A run of seven gives 6, so one digit
					// is written singly and the next pass sees a run of six. Runs of five or fewer
					// go out one digit at a time.
					if (GetCharClass(data[pos]) == CharClass.Numeric || data[pos] == fnc1Char)
					{
						int digitCount = 0;
						int offset = 0;
						do
						{
							digitCount++;
							if (data[pos + offset] == fnc1Char)
							{
								digitCount++;
							}
							offset++;
						}
						while (GetCharClass(data[pos + offset]) == CharClass.Numeric || data[pos + offset] == fnc1Char);
						digitCount--;

						if (digitCount >= 4)
						{
							if (digitCount % 2 == 1)
							{
								blocks[row, column] = 99;
								column++;
								remaining--;
								blocks[row, column] = (data[pos] - 48) * 10 + (data[pos + 1] - 48);
								column++;
								remaining--;
								pos += 2;
								mode = CodeMode.C;
							}
							else
							{
								blocks[row, column] = GetCharValue(data[pos]);
								column++;
								remaining--;
								pos++;
							}
							done = true;
						}
						else
						{
							blocks[row, column] = GetCharValue(data[pos]);
							column++;
							remaining--;
							pos++;
							done = true;
						}
					}
				}
			}

			// A set-A character met in set B: if the next byte is 96 to 127, a 98 shift keeps B
			// for it; otherwise the row switches to A with 101.
			if (!done && mode == CodeMode.B && GetCharClass(data[pos]) == CharClass.ShiftA)
			{
				if (data[pos + 1] >= 96 && data[pos + 1] <= 127)
				{
					blocks[row, column] = 98;
					column++;
					remaining--;
					if (data[pos] >= 128)
					{
						blocks[row, column] = 100;
						column++;
						remaining--;
					}
					blocks[row, column] = GetCharValue(data[pos]);
					column++;
					remaining--;
					pos++;
				}
				else
				{
					blocks[row, column] = 101;
					column++;
					remaining--;
					if (data[pos] >= 128)
					{
						blocks[row, column] = 100;
						column++;
						remaining--;
					}
					blocks[row, column] = GetCharValue(data[pos]);
					column++;
					remaining--;
					pos++;
					mode = CodeMode.A;
				}
				done = true;
			}

			// A set-B character met in set A: a 98 shift is used when it is followed by a set-A
			// character and then another set-B character; otherwise the row switches to B with
			// 100.
			if (!done && mode == CodeMode.A && GetCharClass(data[pos]) == CharClass.ShiftB)
			{
				if (pos + 1 < length && GetCharClass(data[pos + 1]) == CharClass.ShiftA && GetCharClass(data[pos + 2]) == CharClass.ShiftB)
				{
					blocks[row, column] = 98;
					column++;
					remaining--;
					if (data[pos] >= 128)
					{
						blocks[row, column] = 101;
						column++;
						remaining--;
					}
					blocks[row, column] = GetCharValue(data[pos]);
					column++;
					remaining--;
					pos++;
				}
				else
				{
					blocks[row, column] = 100;
					column++;
					remaining--;
					if (data[pos] >= 128)
					{
						blocks[row, column] = 101;
						column++;
						remaining--;
					}
					blocks[row, column] = GetCharValue(data[pos]);
					column++;
					remaining--;
					pos++;
					mode = CodeMode.B;
				}
				done = true;
			}

			// A non-digit, or a digit with no digit after it, ends set C. The row switches to A
			// with 101 for set-A characters, otherwise to B with 100, and high bytes get that
			// codeword a second time.
			if (!done && mode == CodeMode.C)
			{
				if (GetCharClass(data[pos]) != CharClass.Numeric || GetCharClass(data[pos + 1]) != CharClass.Numeric)
				{
					if (GetCharClass(data[pos]) == CharClass.ShiftA)
					{
						blocks[row, column] = 101;
						column++;
						remaining--;
						if (data[pos] >= 128)
						{
							blocks[row, column] = 101;
							column++;
							remaining--;
						}
						blocks[row, column] = GetCharValue(data[pos]);
						column++;
						remaining--;
						pos++;
						mode = CodeMode.A;
					}
					else
					{
						blocks[row, column] = 100;
						column++;
						remaining--;
						if (data[pos] >= 128)
						{
							blocks[row, column] = 100;
							column++;
							remaining--;
						}
						blocks[row, column] = GetCharValue(data[pos]);
						column++;
						remaining--;
						pos++;
						mode = CodeMode.B;
					}
					done = true;
				}
			}

			// End of data. A lone free column gets a switch codeword, and a full row starts a new
			// row in A. Then 99 and 100 alternate as filler until exactly two columns remain for
			// the mod-86 checks. finalMode records the set that the filler left in force.
			if (pos == length)
			{
				if (remaining == 1)
				{
					if (mode == CodeMode.A || mode == CodeMode.B)
					{
						blocks[row, column] = 99;
						mode = CodeMode.C;
					}
					else
					{
						blocks[row, column] = 100;
						mode = CodeMode.B;
					}
					column++;
					remaining--;
				}

				if (remaining == 0)
				{
					column = 0;
					remaining = columns;
					row++;
					rowModes[row] = CodeMode.A;
					mode = CodeMode.A;
				}

				if (remaining > 2)
				{
					do
					{
						if (mode == CodeMode.A || mode == CodeMode.B)
						{
							blocks[row, column] = 99;
							mode = CodeMode.C;
						}
						else
						{
							blocks[row, column] = 100;
							mode = CodeMode.B;
						}
						column++;
						remaining--;
					}
					while (remaining > 2);
				}

				finished = true;
				finalMode = mode;
			}
			else if (remaining <= 0)
			{
				column = 0;
				row++;
				if (row > 43)
				{
					throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
				}
			}
		}
		while (!finished);

		// A symbol needs at least two rows, so when all the data fit in row 0, row 0 is padded out
		// and a second row of alternating filler is added.
		if (row == 0)
		{
			int i;
			for (i = column; i <= columns; i++)
			{
				if (mode == CodeMode.A || mode == CodeMode.B)
				{
					blocks[row, i] = 99;
					mode = CodeMode.C;
				}
				else
				{
					blocks[row, i] = 100;
					mode = CodeMode.B;
				}
			}

			row++;
			rowModes[row] = CodeMode.A;
			mode = CodeMode.A;

			for (i = 0; i <= columns - 2; i++)
			{
				if (mode == CodeMode.A || mode == CodeMode.B)
				{
					blocks[row, i] = 99;
					mode = CodeMode.C;
				}
				else
				{
					blocks[row, i] = 100;
					mode = CodeMode.B;
				}
			}
		}

		rows = row + 1;
	}

	#region Predictor Function
	/// <summary>
	/// Picks a row's starting set from its first byte: digits start in C, 0 to 31 and 128 to 160 in
	/// A, and anything else in B.
	/// </summary>
	private CodeMode GetStartMode(int e)
	{
		if (this.data[e] >= 48 && this.data[e] <= 57)
		{
			return CodeMode.C;
		}

		if (this.data[e] >= 128 && this.data[e] <= 160)
		{
			return CodeMode.A;
		}

		if (this.data[e] <= 31)
		{
			return CodeMode.A;
		}

		return CodeMode.B;
	}
	#endregion

	/// <summary>
	/// Returns true without checking anything; the text is checked in Initialize.
	/// </summary>
	public override bool HasValidInput()
	{
		return true;
	}
}

/// <summary>The Code 128 code set a Codablock F row is written in.</summary>
internal enum CodeMode { A, B, C }

/// <summary>How a character can be written: in either set A or B, as a digit, or only through a shift to A or B.</summary>
internal enum CharClass { AorB, Numeric, ShiftA, ShiftB }
