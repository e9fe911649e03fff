/*
 * Encodes text as a stacked Code 128 style symbol of several rows and turns it into drawable bar
 * elements. InitializeLayout checks the text and then runs calcWidths, which calls EncodeText and
 * converts each row's width string into rectangles. EncodeText converts the text to Latin-1 bytes
 * and estimates the row count and row length. It then has initConvertArray pack symbol values into
 * the _conv grid, with each row's starting code set in _gCol, and adds two data checksums, a row
 * indicator per row and a check value per row. The fields are shared state: EncodeText and
 * initConvertArray write them and calcWidths reads them, so GetRowCount only has a value after
 * InitializeLayout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Printing;

/// <summary>
/// Stacked Code 128 barcode that encodes its data in several rows, switching between the code sets A, B and C.
/// </summary>
internal partial class Code128Barcode3 : BarcodeSymbology2
{
	/// <summary>
	/// Number of rows from the last layout, copied from _barRows by calcWidths; 0 until then.
	/// </summary>
	private int _rowCount = 0;
	/// <summary>
	/// One string per row of digits 1..4 giving alternating bar and space widths in modules,
	/// starting with a bar; built by EncodeText from the barcodes table.
	/// </summary>
	private string[] _bars = null;
	private int _barRows = 0;

	private int[] _barsWidths = null;
	private int _totalWidth = 0;

	/// <summary>
	/// Symbol values per row between the row indicator and the row check, 4..62; the last two of
	/// the last row hold the checksums.
	/// </summary>
	private int _barsLen = 0;
	/// <summary>
	/// Row count: first an estimate clamped to 2..44 in EncodeText, then replaced by the real row
	/// count from initConvertArray.
	/// </summary>
	private int _charWidth = 0;

	/// <summary>
	/// Code set in force after the last data symbol; both checksums are turned into symbol values
	/// in this set.
	/// </summary>
	private CodeSet _lastCodeSet;

	/// <summary>
	/// Latin-1 bytes of the text, followed by a trailing 0 sentinel.
	/// </summary>
	private List<byte> _srcData = new List<byte>();
	/// <summary>
	/// A byte equal to this value is written as symbol 102, counted as 29 in the checksums and kept
	/// inside digit runs.
	/// </summary>
	private int _startFNC = -1;
	// Bar and space widths of the symbol values 0..102, the starts (103..105) and the stop (106); also
	// read by BarcodeBase.
	internal static readonly string[] barcodes = new string[]{
		"212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
		"221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
		"221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
		"212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
		"231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
		"231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
		"314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
		"112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
		"111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
		"214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
		"114131", "311141", "411131", "211412", "211214", "211232", "2331112"
	};

	/// <summary>
	/// Symbol values by [row, column]; the 44 rows and 62 columns match the limits checked in
	/// EncodeText and initConvertArray.
	/// </summary>
	private int[,] _conv = new int[44, 62];
	/// <summary>
	/// Code set each row starts in, which picks the row's second symbol and its row indicator.
	/// </summary>
	private CodeSet[] _gCol = new CodeSet[44];

	public Code128Barcode3()
	{
		SetBarHeight(0.15);
	}

	private static readonly string _charactersRegex = @"^[\u0000-\u00FF]+$";

	public int GetRowCount()
	{
		// Stays 0 until InitializeLayout has run calcWidths.
		return this._rowCount;
	}

	internal override void InitializeLayout()
	{
		// Null, empty and out-of-range text are rejected first, so each character later becomes
		// exactly one Latin-1 byte of the same value.
		if (this.GetBarcodeData() == null || this.GetBarcodeData().Length == 0)
		{
			throw new Neodynamic.SDK.Printing.BarcodeException(0x2710);
		}
		if (!MatchesPattern(this.GetBarcodeData()))
		{
			throw new Neodynamic.SDK.Printing.BarcodeException(0x2af8);
		}
		// The base layout step runs before calcWidths adds this symbol's bar elements.
		base.InitializeLayout();
		calcWidths();
	}

	/// <summary>
	/// Checks whether a string contains only characters that can be encoded
	/// </summary>
	/// <param name="instr"></param>
	/// <returns></returns>
	public bool MatchesPattern(String instr)
	{
		// The pattern needs at least one character, all in U+0000..U+00FF, so an empty string also
		// fails.
		return Regex.IsMatch(instr, _charactersRegex);
	}

	/// <summary>
	/// Calculate the widths of each bar and space and add them as elements
	/// </summary>
	protected virtual void calcWidths()
	{
		// EncodeText fills _bars and _barRows; everything below only reads them.
		EncodeText(this.GetBarcodeData());
		this._rowCount = this._barRows;

		List<int> barStart = new List<int>();
		List<int> spaceStart = new List<int>();
		List<int> barWidth = new List<int>();
		List<int> spaceWidth = new List<int>();

		int totalWidth = 0;

		int rightW = 1;
		int curPos = 1;

		for (int i = 0; i < this._barRows; i++)
		{
			// Digits alternate bar, space, bar, so flag marks the positions holding a bar; spaces
			// only move start forward.
			bool flag = true;
			int start = 0;

			for (int k = 0; k < this._bars[i].Length; k++)
			{
				if (flag)
				{
					flag = false;
					int width = this._bars[i][k] - '0';
					// Row height in modules: bar height divided by module width, rounded half away
					// from zero, so 0.15 / 0.01 gives 15; if it rounds to 0, the row's bars are
					// not added.
					rightW = (int)Math.Round(this.GetBarHeight() / this.GetModuleWidth(), 0, MidpointRounding.AwayFromZero);

					if (width != 0 && rightW != 0)
					{
						// Each bar is stored as its module offset start, the row offset curPos,
						// its width and the row height rightW.
						barStart.Add(start);
						spaceStart.Add(curPos);
						barWidth.Add(width);
						spaceWidth.Add(rightW);
					}

					// totalWidth keeps the furthest bar end; a row is start, code set, row
					// indicator, _barsLen data symbols and check at 11 modules each plus a
					// 13-module stop, so _barsLen 4 gives 101.
					if ((start + width) > totalWidth)
					{
						totalWidth = (start + width);
					}
				}
				else
				{
					flag = true;
				}

				start = start + (this._bars[i][k] - '0');
			}

			// The next row begins rightW modules further; curPos started at 1 to leave room for
			// the frame line at 0.
			curPos += rightW;
			this._totalWidth = curPos;

			// Between rows a one-module line starts at offset 11 with width totalWidth - 24, so it
			// ends at totalWidth - 13, running from the end of the start symbol to the beginning
			// of the stop symbol.
			if (i != (this._barRows - 1))
			{
				barStart.Add(11);
				spaceStart.Add(curPos - 1); //start pos of the space
				barWidth.Add(totalWidth - 24);
				spaceWidth.Add(1);
			}
		}

		// left
		barStart.Add(0);
		// Two full-width lines, one module thick, at offsets 0 and curPos - 1 frame the whole
		// stack.
		spaceStart.Add(0);
		barWidth.Add(totalWidth);
		spaceWidth.Add(1);

		// right
		barStart.Add(0);
		spaceStart.Add(curPos - 1);
		barWidth.Add(totalWidth);
		spaceWidth.Add(1);
		this._totalWidth++;

		for (int j = 0; j < barStart.Count; j++)
		{
			// All stored sizes are in modules and become real sizes here through the module width.
			this.AddFlaggedElement(barStart[j] * this.GetModuleWidth(), spaceStart[j] * this.GetModuleWidth(),
			                       barWidth[j] * this.GetModuleWidth(), spaceWidth[j] * this.GetModuleWidth(),
			                       true);
		}

		this.GetAttributes().Add("TotalWidth", this._rowCount);
	}

	/// <summary>
	/// Translates a byte into its code set A symbol value
	/// </summary>
	/// <param name="a"></param>
	/// <returns></returns>
	private byte get128Byte(byte a)
	{
		// The listed bytes above 0x7F map to the function values 96..102; bytes 32..95 give 0..63
		// and others add 64, so control bytes 0..31 give 64..95 and 'A' (65) gives 33.
		switch (a)
		{
			case 0x85:
				return 100;
			case 0x83:
				return 101;
			case 0x80:
				return 102;
			case 0x81:
				return 97;
			case 0x82:
				return 96;
			case 0x86:
				return 99;
			case 0x87:
				return 98;
			default:
				if (a >= 32 && a <= 95)
				{
					return (byte)(a - 32);
				}
				else
				{
					return (byte)(a + 64);
				}
		}
	}

	/// <summary>
	/// Translates a byte into its code set B symbol value
	/// </summary>
	/// <param name="a"></param>
	/// <returns></returns>
	private byte get128ByteC(byte a)
	{
		// The listed bytes 0x80..0x87 give 96..102; any other byte gives a - 32, so 'a' (97) gives
		// 65.
		switch (a)
		{
			case 0x80:
				return 102;
			case 0x81:
				return 97;
			case 0x82:
				return 96;
			case 0x83:
				return 100;
			case 0x84:
				return 101;
			case 0x86:
				return 99;
			case 0x87:
				return 98;
			default:
				return (byte)(a - 32);
		}
	}

	private byte get128CodeB(byte a, byte x)
	{
		// Two ASCII digits become one value 0..99, so '4','2' give 42; 0x80, 0x84 and 0x85 in the
		// first place give 102, 101 and 100.
		if (a == 0x80)
		{
			return 102;
		}
		else if (a == 0x84)
		{
			return 101;
		}
		else if (a == 0x85)
		{
			return 100;
		}

		return (byte)(10 * (a - 48) + (x - 48));
	}

	private byte get128CodeC(CodeSet kf, byte x, byte t)
	{
		// Routes to the converter for code set kf; only code set C uses both bytes, as a digit
		// pair.
		switch (kf)
		{
			case CodeSet.A:
				return get128Byte(x);

			case CodeSet.B:
				return get128ByteC(x);

			default:
				return get128CodeB(x, t);
		}
	}

	private byte get128CodeC(int a, CodeSet x)
	{
		// Turns a number (the checksums pass 0..85) into the symbol value showing it in set x: 50
		// gives 50 in C, get128ByteC(60) = 28 in B and 18 in A.
		switch (x)
		{
			case CodeSet.A:
				return get128Byte((byte)a);
			case CodeSet.B:
				if (a <= 31)
				{
					return get128ByteC((byte)(a + 96));
				}
				else if (a >= 32 && a <= 47)
				{
					return get128ByteC((byte)a);
				}
				return get128ByteC((byte)(a + 10));
			default:
				return get128CodeB((byte)(a / 10 + 48), (byte)(a % 10 + 48));
		}
	}

	private bool getStartFromLibBarcode()
	{
		return true;
	}

	/// <summary>
	/// Converts a char into its symbol value in code set A or B
	/// </summary>
	/// <param name="A"></param>
	/// <returns></returns>
	private int getVal128c(int A)
	{
		// Values for code set A or B: bytes 0..31 give 64..95, 32..127 give 0..95, and bytes above
		// 127 fold down by 128 the same way, so 130 gives 66 and 200 gives 40; callers write the
		// extra 100 or 101 symbol for those.
		if (A < 32)
		{
			return A + 64;
		}
		if (A <= 127)
		{
			return A - 32;
		}
		if (A >= 128 && A <= 159)
		{
			return A - 128 + 64;
		}
		return A - 128 - 32;
	}

	protected void EncodeText(string thestring)
	{
		// wide holds each row's indicator value and reallyWide each row's check value.
		int[] wide = new int[44];
		int[] reallyWide = new int[44];

		this._lastCodeSet = CodeSet.A;
		this._srcData.Clear();
		this._srcData.AddRange(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(thestring));
		// The trailing 0 is a sentinel, so the lookahead read at charIndex + 1 stays inside the
		// list (+ 2 is read only before it). srcLen leaves it out, and WideCalculate sees it as a
		// control character, which ends every digit run.
		this._srcData.Add(0);

		int srcLen = this._srcData.Count - 1;

		// More than 5450 bytes is rejected before any sizing.
		if (srcLen > 5450)
		{
			throw new Neodynamic.SDK.Printing.BarcodeException(0x3a98);
		}

		// count estimates the symbol values needed: one per change of character class (a code
		// switch), one per non-digit, half per digit (pairs in code set C) and one more per byte
		// above 127; "HELLO" gives 5.
		double count = 0;
		CharClass aLastMatch = CharClass.Standard;
		for (int i = 0; i < srcLen; i++)
		{
			CharClass aWide = this.WideCalculate(this._srcData[i]);
			if (aWide != aLastMatch)
			{
				count = count + 1;
			}

			if (aWide != CharClass.Numeric)
			{
				count = count + 1;
			}
			else
			{
				count += 0.5;
			}

			if (this._srcData[i] > 127)
			{
				count++;
			}

			aLastMatch = aWide;
		}

		// Rows near sqrt((count + 2) / 1.45), clamped to 2..44; "HELLO" gives 0.5 + sqrt(7 / 1.45)
		// ≈ 2.7, so 2 rows.
		this._charWidth = (int)(0.5 + System.Math.Sqrt((count + 2) / 1.45));

		if (this._charWidth < 2)
		{
			this._charWidth = 2;
		}
		if (this._charWidth > 44)
		{
			this._charWidth = 44;
		}

		// The estimate plus 2 checksum slots is split over the rows, at least 4 per row; "HELLO"
		// gives 7 / 2 = 3, raised to 4, and more than 62 does not fit _conv.
		this._barsLen = (int)(count + 2) / this._charWidth;

		if (this._barsLen < 4)
		{
			this._barsLen = 4;
		}

		if (this._barsLen > 62)
		{
			throw new Neodynamic.SDK.Printing.BarcodeException(15000);
		}

		// initConvertArray fills _conv and _gCol and sets _charWidth to the real row count, which
		// everything below uses.
		this.initConvertArray();
		int FNCount = 0;
		int FNCount2 = 0;

		// Two sums over the raw bytes weighted by i + 1 and by i, with a _startFNC byte counted as
		// 29; "AB" gives 1*65 + 2*66 = 197 and 1*66 = 66, so the checksums are 25 and 66 after mod
		// 86.
		for (int i = 0; i < srcLen; i++)
		{
			if (this._srcData[i] == this._startFNC)
			{
				FNCount = FNCount + (i + 1) * 29;
				FNCount2 = FNCount2 + i * 29;
			}
			else
			{
				FNCount = FNCount + (i + 1) * this._srcData[i];
				FNCount2 = FNCount2 + i * this._srcData[i];
			}
		}

		int checksum1 = FNCount % 86;
		int checksum2 = FNCount2 % 86;
		// Both checksums are written in the code set active at the end of the data, into the last
		// two columns of the last row, which initConvertArray leaves for them.
		checksum1 = this.get128CodeC(checksum1, this._lastCodeSet);
		checksum2 = this.get128CodeC(checksum2, this._lastCodeSet);

		this._conv[this._charWidth - 1, this._barsLen - 2] = checksum1;
		this._conv[this._charWidth - 1, this._barsLen - 1] = checksum2;

		// Row 0's indicator combines the row count with its code set: 3 rows give 65 for A or B
		// and 1 for C; later rows give i + 42 in C, else i + 10 below row 6 and i + 20 from there.
		if (this._gCol[0] == CodeSet.C)
		{
			wide[0] = this._charWidth - 2;
		}
		else
		{
			wide[0] = this._charWidth + 62;
			if (wide[0] > 95)
			{
				wide[0] -= 95;
			}
		}

		for (int i = 1; i < this._charWidth; i++)
		{
			if (this._gCol[i] == CodeSet.C)
			{
				wide[i] = i + 42;
			}
			else if (i < 6)
			{
				wide[i] = i + 10;
			}
			else
			{
				wide[i] = i + 20;
			}
		}

		// Row check: start value 103, plus the code set symbol (98 for A, 100 for B, 99 for C),
		// plus twice the row indicator, plus each data value weighted by column + 3, mod 103; the
		// weights follow each symbol's place in the row string built below.
		for (int i = 0; i < this._charWidth; i++)
		{
			int V = 103;
			switch (this._gCol[i])
			{
				case CodeSet.A:
					V = V + 98;
					break;

				case CodeSet.B:
					V = V + 100;
					break;

				case CodeSet.C:
					V = V + 99;
					break;
			}
			V = V + 2 * wide[i];
			for (int j = 0; j < this._barsLen; j++)
			{
				V = V + (j + 3) * this._conv[i, j];
			}

			reallyWide[i] = V % 103;
		}

		this._barRows = this._charWidth;
		this._bars = new String[this._barRows];
		this._barsWidths = new int[this._barRows];

		// Each row is start symbol 103, the code set symbol, the row indicator, the data values,
		// the row check and stop symbol 106, joined as width digits.
		for (int i = 0; i < this._charWidth; i++)
		{
			String bString = String.Empty;
			bString += barcodes[103];
			switch (this._gCol[i])
			{
				case CodeSet.A:
					bString += barcodes[98];
					break;
				case CodeSet.B:
					bString += barcodes[100];
					break;

				case CodeSet.C:
					bString += barcodes[99];
					break;
			}

			bString += barcodes[wide[i]];

			for (int j = 0; j < this._barsLen; j++)
			{
				bString += barcodes[this._conv[i, j]];
			}

			bString += barcodes[reallyWide[i]];
			bString += barcodes[106];
			this._bars[i] = bString;
			this._barsWidths[i] = 15;
		}

		this._totalWidth = this._charWidth * 15;
	}

	/// <summary>
	/// Calculate what class each char belongs to
	/// </summary>
	/// <param name="achar"></param>
	/// <returns></returns>
	private CharClass WideCalculate(int achar)
	{
		// Classes follow which sets can hold a byte: Numeric is '0'..'9'; Special (0..31,
		// 128..159) only A; Extended (96..127, 224..255) only B; Standard (the rest of 32..223)
		// both; bytes above 127 repeat the classes 128 higher.
		CharClass x;
		if (achar == this._startFNC)
		{
			x = CharClass.Standard;
		}
		else if (achar <= 31)             //CTRL CHARS/SPECIAL
		{
			x = CharClass.Special;
		}
		else if (achar >= 48 && achar <= 57)          //NUMERIC
		{
			x = CharClass.Numeric;
		}
		else if (achar <= 95)             //STANDARD UPCASE CHARS
		{
			x = CharClass.Standard;
		}
		else if (achar <= 127)            //STANDARD LOWERCASE
		{
			x = CharClass.Extended;
		}
		else if (achar <= 159)            //EXTENDED CHAR SET
		{
			x = CharClass.Special;
		}
		else if (achar <= 223)            //EXTENDED CHARS
		{
			x = CharClass.Standard;
		}
		else
		{
			x = CharClass.Extended;
		}
		return x;
	}

	private void initConvertArray()
	{
		// Walks the bytes once, writing values into _conv[row, squareSize] while dataLen counts
		// the free columns of the row; each pass does one step, and toContinue keeps later
		// branches from also acting in that pass.
		int srcLen = this._srcData.Count - 1;
		bool finished = false;

		int row = 0;
		CodeSet codeSet = CodeSet.A;
		int squareSize = 0;
		int charIndex = 0;
		int dataLen = 0;

		do
		{
			bool toContinue = false;
			// At each row start the code set is chosen afresh from the next byte, since every row
			// begins with its own code set symbol.
			if (squareSize == 0)
			{
				dataLen = this._barsLen;
				codeSet = getStartType(charIndex);
				this._gCol[row] = codeSet;
			}

			if (this._srcData[charIndex] == this._startFNC)
			{
				//if value indicates FNC1
				this._conv[row, squareSize] = 102;
				squareSize++;
				dataLen--;
				charIndex++;
				toContinue = true;
			}

			// With one or two columns left, a step needing more symbols than remain is not split
			// over rows: a filler closes the row and the byte waits for the next row; in A with
			// one column left, a lowercase letter needs a switch plus its value, so 100 is written
			// and charIndex stays.
			if (!toContinue && dataLen <= 2)
			{
				switch (codeSet)
				{
					case CodeSet.A:
						if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Numeric)
						{
							this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
							squareSize++;
							dataLen--;
							charIndex++;
							toContinue = true;
						}
						if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Extended && dataLen == 1)
						{
							this._conv[row, squareSize] = 100;
							squareSize++;
							dataLen--;
							toContinue = true;
						}
						//Extended Chars
						if (this._srcData[charIndex] >= 224 && toContinue == false)
						{
							this._conv[row, squareSize] = 100;
							squareSize++;
							dataLen--;
							if (dataLen == 1)
							{
								this._conv[row, squareSize] = 101;
								squareSize++;
								dataLen--;
							}

							toContinue = true;
						}
						if (this._srcData[charIndex] >= 128 && toContinue == false && dataLen == 1)
						{
							this._conv[row, squareSize] = 100;
							squareSize++;
							dataLen--;
							toContinue = true;
						}
						break;

					case CodeSet.B:
						if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Numeric)
						{
							this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
							squareSize++;
							dataLen--;
							charIndex++;
							toContinue = true;
						}
						if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Special && dataLen == 1)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
							toContinue = true;
						}
						//SPECIAL 128 CHARS
						if (this._srcData[charIndex] >= 128 && this._srcData[charIndex] <= 159 && toContinue == false)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
							if (dataLen == 1)
							{
								this._conv[row, squareSize] = 100;
								squareSize++;
								dataLen--;
							}

							toContinue = true;
						}
						if (this._srcData[charIndex] >= 160 && toContinue == false && dataLen == 1)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
							toContinue = true;
						}
						break;

					case CodeSet.C:
						//BARCODE MODES CHANGING
						if (this.WideCalculate(this._srcData[charIndex]) != CharClass.Numeric && dataLen == 1)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
							toContinue = true;
						}
						if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Numeric && this.WideCalculate(this._srcData[(charIndex + 1)]) != CharClass.Numeric && dataLen == 1)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
							toContinue = true;
						}
						if (this._srcData[charIndex] >= 128 && toContinue == false)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
							if (dataLen == 1)
							{
								this._conv[row, squareSize] = 100;
								squareSize++;
								dataLen--;
							}
							toContinue = true;
						}
						break;
				}
			}

			//A or B CASE
			if (!toContinue)
			{
				// In A, bytes that A holds are written directly, with 101 ahead of bytes above
				// 127.
				if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Standard || this.WideCalculate(this._srcData[charIndex]) == CharClass.Special)
				{
					if (codeSet == CodeSet.A)
					{
						if (this._srcData[charIndex] >= 128)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
						}
						this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
						squareSize++;
						dataLen--;
						charIndex++;
						toContinue = true;
					}
				}
			}

			if (!toContinue)
			{
				// In B, bytes that B holds are written directly, with 100 ahead of bytes above
				// 127.
				if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Standard || this.WideCalculate(this._srcData[charIndex]) == CharClass.Extended)
				{
					if (codeSet == CodeSet.B)
					{
						if (this._srcData[charIndex] >= 128)
						{
							this._conv[row, squareSize] = 100;
							squareSize++;
							dataLen--;
						}
						this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
						squareSize++;
						dataLen--;
						charIndex++;
						toContinue = true;
					}
				}
			}

			//CHECK CODE C VS NON C
			if (!toContinue && this.WideCalculate(this._srcData[charIndex]) == CharClass.Numeric && this.WideCalculate(this._srcData[charIndex + 1]) == CharClass.Numeric && codeSet == CodeSet.C)
			{
				// In C two digits make one value, so '4','7' give 47.
				this._conv[row, squareSize] = (this._srcData[charIndex] - 48) * 10 + (this._srcData[charIndex + 1] - 48);
				squareSize++;
				dataLen--;
				charIndex = charIndex + 2;
				toContinue = true;
			}

			if (!toContinue)
			{
				if (codeSet == CodeSet.A || codeSet == CodeSet.B)
				{
					// Digit run in A or B: iAccu ends as run length minus one, plus one per
					// _startFNC byte; even runs of 6 or more switch to C with 99 and a first pair,
					// odd ones write one digit first, so 7 digits become one digit then pairs,
					// while 5 or fewer stay single.
					if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Numeric || this._srcData[charIndex] == this._startFNC)
					{
						int iAccu = 0;
						int run = 0;
						do
						{
							iAccu = iAccu + 1;
							if (this._srcData[charIndex + run] == this._startFNC)
							{
								iAccu++;
							}
							run++;
						}
						while (this.WideCalculate(this._srcData[charIndex + run]) == CharClass.Numeric || this._srcData[charIndex + run] == this._startFNC);
						iAccu--;
						//If yes, use codeC
						if (iAccu >= 4)
						{
							if (iAccu % 2 == 1)
							{
								this._conv[row, squareSize] = 99;
								squareSize++;
								dataLen--;
								this._conv[row, squareSize] = (this._srcData[charIndex] - 48) * 10 + (this._srcData[charIndex + 1] - 48);
								squareSize++;
								dataLen--;

								charIndex = charIndex + 2;
								codeSet = CodeSet.C;
							}
							else
							{
								this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
								squareSize++;
								dataLen--;
								charIndex++;
							}
							toContinue = true;
						}
						else
						{
							this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
							squareSize++;
							dataLen--;
							charIndex++;
							toContinue = true;
						}
					}
				}
			}

			//SPECIAL CHARS IN A2B CASE
			if (!toContinue && codeSet == CodeSet.B && this.WideCalculate(this._srcData[charIndex]) == CharClass.Special)
			{
				if (this._srcData[charIndex + 1] >= 96 && this._srcData[charIndex + 1] <= 127)
				{
					this._conv[row, squareSize] = 98;
					squareSize++;
					dataLen--;
					if (this._srcData[charIndex] >= 128)
					{
						this._conv[row, squareSize] = 100;
						squareSize++;
						dataLen--;
					}
					this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
					squareSize++;
					dataLen--;
					charIndex++;
				}
				else
				{
					this._conv[row, squareSize] = 101;
					squareSize++;
					dataLen--;
					if (this._srcData[charIndex] >= 128)
					{
						this._conv[row, squareSize] = 100;
						squareSize++;
						dataLen--;
					}
					this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
					squareSize++;
					dataLen--;
					charIndex++;
					codeSet = CodeSet.A;
				}
				toContinue = true;
			}

			if (!toContinue && codeSet == CodeSet.A && this.WideCalculate(this._srcData[charIndex]) == CharClass.Extended)
			{
				//take next 2 chars into account
				if (charIndex + 1 < srcLen && this.WideCalculate(this._srcData[charIndex + 1]) == CharClass.Special && this.WideCalculate(this._srcData[charIndex + 2]) == CharClass.Extended)
				{
					this._conv[row, squareSize] = 98;
					squareSize++;
					dataLen--;
					if (this._srcData[charIndex] >= 128)
					{
						this._conv[row, squareSize] = 101;
						squareSize++;
						dataLen--;
					}
					this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
					squareSize++;
					dataLen--;
					charIndex++;
				}
				else
				{
					this._conv[row, squareSize] = 100;
					squareSize++;
					dataLen--;
					if (this._srcData[charIndex] >= 128)
					{
						this._conv[row, squareSize] = 101;
						squareSize++;
						dataLen--;
					}
					this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
					squareSize++;
					dataLen--;
					charIndex++;
					codeSet = CodeSet.B;
				}
				toContinue = true;
			}

			if (!toContinue && codeSet == CodeSet.C)
			{
				// Leaving C when the next two bytes are not both digits: Special bytes switch to A
				// with 101, the rest to B with 100, which also covers a lone digit before a
				// non-digit.
				if (this.WideCalculate(this._srcData[charIndex]) != CharClass.Numeric || this.WideCalculate(this._srcData[charIndex + 1]) != CharClass.Numeric)
				{
					if (this.WideCalculate(this._srcData[charIndex]) == CharClass.Special)
					{
						this._conv[row, squareSize] = 101;
						squareSize++;
						dataLen--;
						if (this._srcData[charIndex] >= 128)
						{
							this._conv[row, squareSize] = 101;
							squareSize++;
							dataLen--;
						}
						this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
						squareSize++;
						dataLen--;
						charIndex++;

						codeSet = CodeSet.A;
					}
					else
					{
						this._conv[row, squareSize] = 100;
						squareSize++;
						dataLen--;
						if (this._srcData[charIndex] >= 128)
						{
							this._conv[row, squareSize] = 100;
							squareSize++;
							dataLen--;
						}
						this._conv[row, squareSize] = this.getVal128c(this._srcData[charIndex]);
						squareSize++;
						dataLen--;
						charIndex++;

						codeSet = CodeSet.B;
					}
					toContinue = true;
				}
			}

			// At the end, padding leaves exactly two columns for the checksums: one free column is
			// padded and a new row opened, and larger gaps take alternating 99 and 100 until two
			// remain, so _barsLen 4 with one free column ends with a new row of two fillers.
			if (charIndex == srcLen)
			{
				if (dataLen == 1)
				{
					if (codeSet == CodeSet.A || codeSet == CodeSet.B)
					{
						this._conv[row, squareSize] = 99;
						codeSet = CodeSet.C;
					}
					else
					{
						this._conv[row, squareSize] = 100;
						codeSet = CodeSet.B;
					}
					squareSize++;
					dataLen--;
				}
				if (dataLen == 0)
				{
					squareSize = 0;
					dataLen = this._barsLen;
					row++;
					this._gCol[row] = CodeSet.A;
					codeSet = CodeSet.A;
				}
				if (dataLen > 2)
				{
					do
					{
						if (codeSet == CodeSet.A || codeSet == CodeSet.B)
						{
							this._conv[row, squareSize] = 99;
							codeSet = CodeSet.C;
						}
						else
						{
							this._conv[row, squareSize] = 100;
							codeSet = CodeSet.B;
						}
						squareSize++;
						dataLen--;
					}
					while (dataLen > 2);
				}

				finished = true;
				this._lastCodeSet = codeSet;
			}
			else if (dataLen <= 0)
			{
				squareSize = 0;
				row++;

				if (row > 43)
				{
					throw new Neodynamic.SDK.Printing.BarcodeException(15000);
				}
			}
		}
		while (!finished);

		// Data that fits in one row is spread over two: the rest of row 0 is padded, row 1 holds
		// only fillers, and its last two columns take the checksums, so _charWidth is at least 2.
		if (row == 0)
		{
			for (int count = squareSize; count <= this._barsLen; count++)
			{
				//fill the array with last Char
				if (codeSet == CodeSet.A || codeSet == CodeSet.B)
				{
					this._conv[row, count] = 99;
					codeSet = CodeSet.C;
				}
				else
				{
					this._conv[row, count] = 100;
					codeSet = CodeSet.B;
				}
			}

			row++;
			this._gCol[row] = CodeSet.A;
			codeSet = CodeSet.A;

			for (int count = 0; count <= this._barsLen - 2; count++)
			{
				//fill the array with last Char
				if (codeSet == CodeSet.A || codeSet == CodeSet.B)
				{
					this._conv[row, count] = 99;
					codeSet = CodeSet.C;
				}
				else
				{
					this._conv[row, count] = 100;
					codeSet = CodeSet.B;
				}
			}
		}

		this._charWidth = row + 1;
	}

	/// <summary>
	/// Get the code set a row starts with
	/// </summary>
	/// <param name="n"></param>
	/// <returns></returns>
	private CodeSet getStartType(int n)
	{
		// A digit starts the row in C, bytes 0..31 and 128..160 start it in A, and anything else
		// in B.
		if (this._srcData[n] < 48 || this._srcData[n] > 57)
		{
			//If first is control, mark us as A
			if (this._srcData[n] >= 128 && this._srcData[n] <= 160)
			{
				return CodeSet.A;
			}
			if (this._srcData[n] <= 31)
			{
				return CodeSet.A;
			}
			return CodeSet.B;
		}

		return CodeSet.C;
	}

	public override bool SupportsChecksum()
	{
		// EncodeText adds the two data checksums and a check per row in every layout.
		return true;
	}
}
