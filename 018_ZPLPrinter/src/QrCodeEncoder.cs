/*
 * Turns the barcode text, or a single fixed byte when there is no text, into an Aztec symbol
 * matrix and then into drawable bars. Validate calls DrawModules, which calls Generate. EncodeData
 * turns the text into byte values and escape markers, and EncodeText packs them into a
 * mode-switched bit string. StuffBits cuts that into codewords, a BitBuffer adds check codewords,
 * and BuildSymbol draws the finder, orientation marks, reference grid, mode message and data
 * spiral into matrix. Instance fields such as dataCodes, EciAssignments, symbolIndex, msbBits,
 * lsbBits and matrix carry state from one step to the next, so the steps must run in this order.
 * Cells hold 0 and 1 for light and dark, and 2 and 3 for light and dark reference-grid cells that
 * the placement steps skip.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class QrCodeEncoder : BarcodeBase3
{

	/// <summary>
	/// Advanced by moduleSize for each row that DrawModules walks.
	/// </summary>
	private double currentY;

	/// <summary>
	/// Set to the left edge of the last column visited in DrawModules.
	/// </summary>
	private double currentX;

	/// <summary>
	/// Side length of one module in drawing units; every position and size in DrawModules is a
	/// multiple of it, plus the scale adjustment.
	/// </summary>
	private double moduleSize;

	/// <summary>
	/// One row per symbol size, indexed by symbolIndex. Columns read here: 0 is the layer count, 1
	/// the matrix side, 2 the total codewords, 3 the codeword width in bits, and 4 the total bits
	/// (column 2 times column 3, e.g. 17 × 6 = 102).
	/// </summary>
	private static readonly int[,] symbolTable;

	/// <summary>
	/// 32 rows, one per code value in column 0. Columns 1–5 give the input value that the code
	/// stands for in modes 1–5, and -1 means that mode has no entry for the code.
	/// </summary>
	private static readonly int[,] modesTable;

	/// <summary>
	/// Zero picks the smallest size that fits; any other value n forces symbolTable row n − 1.
	/// </summary>
	private AztecOptions version;

	/// <summary>
	/// Share of the symbol reserved for error correction; SetEccPercent keeps it in 1–99 so that
	/// 100 − eccPercent in Generate never reaches zero.
	/// </summary>
	private int eccPercent = 23;

	/// <summary>
	/// Output of EncodeData: byte values 0–255 plus the markers 1001 (FNC1) and 1002 (ECI).
	/// </summary>
	private int[] dataCodes;

	/// <summary>
	/// Chosen symbolTable row; it decides IsCompact and, plus one, is reported as the "ecc"
	/// attribute.
	/// </summary>
	private int symbolIndex;

	/// <summary>
	/// Square symbol grid; DrawModules reads it as matrix[col, row].
	/// </summary>
	private int[,] matrix;

	/// <summary>
	/// -1 means unset; a value 0–255 is drawn as an 11×11 rune when the code text is empty.
	/// </summary>
	private int fixedByte = -1;

	/// <summary>
	/// Filled by SplitCodewords with the first bit of each bit pair; PlaceData writes it and the
	/// lsbBits entry at the same index into adjacent cells.
	/// </summary>
	private char[] msbBits;

	/// <summary>
	/// Second bit of each pair, with the same length and indexing as msbBits.
	/// </summary>
	private char[] lsbBits;

	/// <summary>
	/// Maps the position of each 1002 marker in dataCodes to its six-digit ECI value; EncodeText
	/// looks it up with the same index.
	/// </summary>
	protected Dictionary<int, int> EciAssignments = new Dictionary<int, int>();

	/// <summary>
	/// Turns each non-escape character into bytes in EncodeData.
	/// </summary>
	private System.Text.Encoding encoding;

	/// <summary>
	/// Kept exactly as passed to SetEncodingName, even when the encoding falls back to ISO-8859-1.
	/// </summary>
	private string encodingName = "ISO-8859-1";

	/// <summary>
	/// When true, EncodeData reads ~1, ~7dddddd, ~dNNN, ~hXX and ~~ as escapes; when false, '~' is
	/// an ordinary character.
	/// </summary>
	protected bool EscapeSequences;

	#region Class Members Definition.

	public QrCodeEncoder()
		: base()
	{

		// eccPercent 23 and fixedByte -1 come from the field initializers; only module size and
		// encoding are set here.
		this.moduleSize = 0.02;
		this.currentX = 0;
		encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");

	}

	#endregion

	#region static constructor

	static QrCodeEncoder()
	{
		int[,] temp = new int[,] { { 1, 15, 17, 6, 102, 13, 12, 6 }, { 1, 19, 21, 6, 126, 18, 15, 8 }, { 2, 19, 40, 6, 240, 40, 33, 19 }, { 2, 23, 48, 6, 288, 49, 40, 24 }, { 3, 23, 51, 8, 408, 70, 57, 33 }, { 3, 27, 60, 8, 480, 84, 68, 40 }, { 4, 27, 76, 8, 608, 110, 89, 53 }, { 4, 31, 88, 8, 704, 128, 104, 62 }, { 5, 37, 120, 8, 960, 178, 144, 87 }, { 6, 41, 156, 8, 1248, 232, 187, 114 }, { 7, 45, 196, 8, 1568, 294, 236, 145 }, { 8, 49, 240, 8, 1920, 362, 291, 179 }, { 9, 53, 230, 10, 2300, 433, 348, 214 }, { 10, 57, 272, 10, 2720, 516, 414, 256 }, { 11, 61, 316, 10, 3160, 601, 482, 298 }, { 12, 67, 364, 10, 3640, 691, 554, 343 }, { 13, 71, 416, 10, 4160, 793, 636, 394 }, { 14, 75, 470, 10, 4700, 896, 718, 446 }, { 15, 79, 528, 10, 5280, 1008, 808, 502 }, { 16, 83, 588, 10, 5880, 1123, 900, 559 }, { 17, 87, 652, 10, 6520, 1246, 998, 621 }, { 18, 91, 720, 10, 7200, 1378, 1104, 687 }, { 19, 95, 790, 10, 7900, 1511, 1210, 753 }, { 20, 101, 864, 10, 8640, 1653, 1324, 824 }, { 21, 105, 940, 10, 9400, 1801, 1442, 898 }, { 22, 109, 1020, 10, 10200, 1956, 1566, 976 }, { 23, 113, 920, 12, 11040, 2116, 1694, 1056 }, { 24, 117, 992, 12, 11904, 2281, 1826, 1138 }, { 25, 121, 1066, 12, 12792, 2452, 1963, 1224 }, { 26, 125, 1144, 12, 13728, 2632, 2107, 1314 }, { 27, 131, 1224, 12, 14688, 2818, 2256, 1407 }, { 28, 135, 1306, 12, 15672, 3007, 2407, 1501 }, { 29, 139, 1392, 12, 16704, 3205, 2565, 1600 }, { 30, 143, 1480, 12, 17760, 3409, 2728, 1702 }, { 31, 147, 1570, 12, 18840, 3616, 2894, 1806 }, { 32, 151, 1664, 12, 19968, 3832, 3067, 1914 } };

		symbolTable = temp;

		// Row i holds code value i in column 0, so a FindCode result equals the row index.
		int[,] modestable = new int[,] { { 0, -1, -1, -1, -1, -1 }, { 1, 32, 32, 32, 13, 32 }, { 2, 65, 97, 1, 3338, 48 }, { 3, 66, 98, 2, 11808, 49 }, { 4, 67, 99, 3, 11296, 50 }, { 5, 68, 100, 4, 14880, 51}, { 6, 69, 101, 5, 33, 52 }, { 7, 70, 102, 6, 34, 53 }, { 8, 71, 103, 7, 35, 54 }, { 9, 72, 104, 8, 36, 55 }, { 10, 73, 105, 9, 37, 56 }, { 11, 74, 106, 10, 38, 57 }, { 12, 75, 107, 11, 39, 44 }, { 13, 76, 108, 12, 40, 46 }, { 14, 77, 109, 13, 41, -1 }, { 15, 78, 110, 27, 42, -1 }, { 16, 79, 111, 28, 43, -1 }, { 17, 80, 112, 29, 44, -1 }, { 18, 81, 113, 30, 45, -1 }, { 19, 82, 114, 31, 46, -1 }, { 20, 83, 115, 64, 47, -1 }, { 21, 84, 116, 92, 58, -1 }, { 22, 85, 117, 94, 59, -1 }, { 23, 86, 118, 95, 60, -1 }, { 24, 87, 119, 96, 61, -1 }, { 25, 88, 120, 124, 62, -1 }, { 26, 89, 121, 126, 63, -1 }, { 27, 90, 122, 127, 91, -1 }, { 28, -1, -1, -1, 93, -1 }, { 29, -1, -1, -1, 123, -1 }, { 30, -1, -1, -1, 125, -1 }, { 31, -1, -1, -1, -1, -1 } };

		modesTable = modestable;
	}

	#endregion
	#region overrides

	public override bool IsSupported()
	{
		return true;
	}

	#endregion

	#region barcode members

	public double GetModuleSize()
	{
		return this.moduleSize;
	}

	public void SetModuleSize(double value)
	{
		this.moduleSize = value;
	}

	public int GetEccPercent()
	{
		return this.eccPercent;
	}

	public void SetEccPercent(int value)
	{
		// Out-of-range input, including 0 and 100, reverts to 23 instead of throwing; 100 would
		// make the divisor 100 − eccPercent zero.
		if (value < 1 || value > 99)
		{
			this.eccPercent = 23;

		}
		else
		{
			this.eccPercent = value;
		}
	}

	public AztecOptions GetVersion()
	{
		return this.version;
	}

	public void SetVersion(AztecOptions value)
	{
		this.version = value;
	}

	public int GetFixedByte()
	{
		return this.fixedByte;
	}

	public void SetFixedByte(int value)
	{
		// Out-of-range values clear the fixed byte to -1 instead of throwing.
		if (value < 0 || value > 255)
		{
			this.fixedByte = -1;
		}
		else
		{
			this.fixedByte = value;
		}
	}

	public string GetEncodingName()
	{
		return this.encodingName;
	}

	public void SetEncodingName(string value)
	{
		// Tries the value as an encoding name, then as a numeric code page such as "1252", and
		// finally falls back to ISO-8859-1, so no exception reaches the caller.
		this.encodingName = value;

		try
		{
			System.Text.Encoding newCodePage = System.Text.Encoding.GetEncoding(value);
			this.encoding = newCodePage;
		}
		catch
		{
			try
			{
				int iPage = int.Parse(value);
				System.Text.Encoding newCodePage = System.Text.Encoding.GetEncoding(iPage);
				this.encoding = newCodePage;
			}
			catch
			{
				this.encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
			}
		}
	}

	public bool GetEscapeSequences()
	{
		return this.EscapeSequences;
	}

	public void SetEscapeSequences(bool value)
	{
		this.EscapeSequences = value;
	}

	#region data parsing

	//set codewords according to input data, handling escape sequences
	protected void EncodeData(string text)
	{
		// Empty text is allowed only when a fixed byte 0–255 is set; otherwise error 10000 is
		// raised.
		if (String.IsNullOrEmpty(text))
		{
			if (this.fixedByte <= -1 || this.fixedByte >= 256)
			{
				throw new BarcodeException(10000);
			}
		}


		// A character can encode to several bytes, so the list can grow past text.Length.
		List<int> data = new List<int>(text.Length);

		for (int i = 0; i < text.Length; i++)
		{
			//if escape char and escape sequences enabled
			if (this.EscapeSequences && (text[i] == '~'))
			{
				//if we have more chars to process
				if (i + 1 < text.Length)
				{
					//if FNC1 char
					if (text[i + 1] == '1')
					{
						// 1001 lies outside 0–255 and cannot collide with a real byte; this i++
						// plus the loop step skips both "~" and "1".
						data.Add(1001); //fnc1
						i++;
					}
					//if ECI
					else if (text[i + 1] == '7')
					{
						//pattern: ~7dddddd with a 6-digit value
						if ((i + 7 < text.Length) && IsDigit(text[i + 2]) && IsDigit(text[i + 3]) && IsDigit(text[i + 4]) && IsDigit(text[i + 5]) && IsDigit(text[i + 6]) && IsDigit(text[i + 7]))
						{
							try
							{
								// Example: ~7000026 gives ec = 26. The marker's list index is
								// recorded so that EncodeText can emit the digits later, and i +=
								// 7 plus the loop step skips all eight characters.
								int ec = int.Parse(text.Substring(i + 2, 6));
								data.Add(1002);
								EciAssignments.Add(data.Count - 1, ec);
								i += 7;
							}
							catch
							{
								throw new BarcodeException(14001, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14001]);
							}

						}
						else
							throw new BarcodeException(14001, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14001]);

					}
					//if decimal
					else if (text[i + 1] == 'd')
					{
						if ((i + 4 < text.Length) && IsDigit(text[i + 2]) && IsDigit(text[i + 3]) && IsDigit(text[i + 4]))
						{
							try
							{
								// byte.Parse rejects values above 255, such as ~d300, and the
								// catch reports error 14002; ~d065 adds 65.
								data.Add(byte.Parse(text.Substring(i + 2, 3)));
								i += 4;

							}
							catch
							{
								throw new BarcodeException(14002, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14002]);
							}

						}
						else
							throw new BarcodeException(14002, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14002]);
					}
					else if (text[i + 1] == 'h')
					{
						//hexadecimal
						if (i + 3 < text.Length)
						{
							int hex = 0;
							try
							{
								// Takes exactly two characters after ~h: ~h41 adds 65, and i += 3
								// skips the rest. Non-hex characters make Convert throw, which is
								// reported as 14003.
								hex = System.Convert.ToInt32(text.Substring(i + 2, 2), 16);
							}
							catch
							{
								throw new BarcodeException(14003, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14003]);
							}

							if (hex <= 0xFF)
							{
								data.Add(hex);
								i += 3;
							}
							else
								throw new BarcodeException(14003, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14003]);

						}
						else
							throw new BarcodeException(14003, BarcodeException.GetErrorMessages()[14000] + " " + BarcodeException.GetErrorMessages()[14003]);
					}
					else if (text[i + 1] == '~')
					{
						// ~~ stands for one literal '~'; the cast keeps its character code.
						data.Add((byte)text[i + 1]);
						i++;

					}
					else
					{
						// A '~' followed by any other character is encoded as itself, and the
						// following character is handled on the next pass.
						data.AddRange(UnitConverter.CopyToInts(encoding.GetBytes(text.Substring(i, 1))));  //regular encoding for '~'


					}

				}
				else
				{
					// A '~' at the very end of the text has nothing after it and is encoded as
					// itself.
					data.AddRange(UnitConverter.CopyToInts(this.encoding.GetBytes(text.Substring(i, 1))));

				}
			}
			else
			{
				data.AddRange(UnitConverter.CopyToInts(this.encoding.GetBytes(text.Substring(i, 1))));
			}
		}

		dataCodes = data.ToArray();
	}
	#endregion
	#endregion

	#region Symbol Code.

	/// <summary>
	/// Only the first character is tested; null or empty counts as not a digit.
	/// </summary>
	protected bool IsDigit(string test)
	{
		if (test == null || test.Length == 0)
			return false;

		return IsDigit(test[0]);
	}

	protected bool IsDigit(char test)
	{
		return IsDigit((byte)test);
	}

	protected bool IsDigit(byte test)
	{
		// Accepts exactly the character codes of '0' through '9'.
		return (test >= 48) && (test <= 57); //numeric;
	}

	//generates the barcode
	private void Generate()
	{
		// Runs one encoding pass and leaves the result in matrix. With text, the size must hold
		// the bit count scaled up for the ECC share, plus a margin of gap codewords.
		int codewordSize;
		int dlen;
		int eloop;

		if (this.GetCode() != null && this.GetCode().Length > 0)
		{
			EncodeData(this.GetCode());
			string data = EncodeText(dataCodes); // Move data into a string
			// Example: 60 data bits at 23% give ceil(6000 / 77) = 78 bits and gap = ceil(300 / 77)
			// = 4, so row 0 fits because 102 ≥ 78 + 4 × 6.
			int datalength = (int)Math.Ceiling(((double)data.Length * 100) / (100 - this.eccPercent));


			int gap = (int)Math.Ceiling(300d / (100 - this.eccPercent));
			// A forced version that is too small yields -1 and error 15000; version 0 searches
			// upward with FindSymbol, which throws the same error when no row fits.
			if (version == 0)
			{
				this.symbolIndex = 0;
			}
			else
			{
				this.symbolIndex = (int)this.version - 1;
			}
			if (symbolTable[this.symbolIndex, 4] < (datalength + gap * symbolTable[this.symbolIndex, 3]))
			{
				if (version == 0)
				{
					this.symbolIndex = FindSymbol(this.symbolIndex, datalength, gap);
				}
				else
				{
					this.symbolIndex = -1;
				}
			}
			if (this.symbolIndex == -1)
			{
				throw new BarcodeException(15000);
			}
			codewordSize = symbolTable[this.symbolIndex, 3];

			// Stuffing can add bits, so dlen is the stuffed codeword count, not data.Length /
			// codewordSize.
			int[] stuffed = StuffBits(codewordSize, data);

			dlen = stuffed.Length;
			// eloop is the number of check codewords: the size's total codewords minus the data
			// codewords, floored at 0.
			eloop = symbolTable[this.symbolIndex, 2] - dlen;

			if (eloop < 0)
			{
				eloop = 0;
			}

			int[] dbuff = new int[dlen + eloop + 1]; //extra position for ecc
			System.Array.Copy(stuffed, dbuff, dlen);

			// The polynomial must match the codeword width so that the BitBuffer tables work in
			// the right field.
			int polynomial = GetPolynomial(codewordSize);
			if (eloop > 0)
			{
				BitBuffer rsencode = new BitBuffer();

				rsencode.InitTables(polynomial);
				rsencode.BuildGenerator(eloop, 1);

				// This runs only when eloop > 0; with no check words, dbuff holds just the stuffed
				// data.
				rsencode.ComputeParity(ref dbuff, dlen);

			}
			int matrixSize = symbolTable[this.symbolIndex, 1];
			int layers = symbolTable[this.symbolIndex, 0];
			// IsCompact reads symbolIndex, so it must run after the size has been chosen.
			string modeMessage = BuildModeMessage(layers, dlen, IsCompact());

			BuildSymbol(matrixSize, codewordSize, IsCompact(), modeMessage, dbuff);

			// The chosen size is reported back as a version number, one above the table row.
			this.GetAttributes().Add("ecc", (AztecOptions)(this.symbolIndex + 1));
		}
		else
		{
			// With no text, a fixed byte becomes an 11×11 rune: no data layers, only finder,
			// orientation marks and a 28-bit message.
			if ((this.fixedByte > -1) && (this.fixedByte < 256))
			{
				BitBuffer rsencode = new BitBuffer();
				rsencode.InitTables(19);

				// The byte splits into two 4-bit words (200 is 11001000, giving 12 and 8), and
				// five check words follow, making seven words.
				string format = ToBinary(fixedByte, 8, true);
				int[] runeCodes = new int[8];

				runeCodes[0] = System.Convert.ToInt32(format.Substring(0, 4), 2);
				runeCodes[1] = System.Convert.ToInt32(format.Substring(4, 4), 2);

				rsencode.BuildGenerator(5, 1);
				rsencode.ComputeParity(ref runeCodes, 2);


				//Xor the symbol encoding data with the mask pattern
				//the mask pattern is 1010

				StringBuilder encodedBinary = new StringBuilder();
				// Each of the seven words becomes 4 bits, so the ring gets 28 bits, 7 per side in
				// PlaceFormatBits.
				for (int i = 0; i < 7; i++)
				{
					encodedBinary.Append(ToBinary(runeCodes[i] ^ 10, 4, true));
				}

				int runeSize = 11;

				// The rune has no reference grid, so DrawReferenceGrid is not called.
				this.matrix = new int[runeSize, runeSize];
				DrawFinder(runeSize, true);
				DrawOrientationMarks(runeSize, true);


				PlaceFormatBits(encodedBinary.ToString(), runeSize, true);
			}
		}
	}

	//create the barcode
	private void BuildSymbol(int size, int codewordSize, Boolean compact, string modeMessage, int[] codewords)
	{
		// Order matters: the grid must exist before PlaceFormatBits and PlaceData, which step over
		// cells valued 2 or 3.
		this.matrix = new int[size, size];

		DrawFinder(size, compact);
		DrawOrientationMarks(size, compact);
		DrawReferenceGrid(size, compact);

		PlaceFormatBits(modeMessage, size, compact);
		PlaceData(codewords, codewordSize, size, compact);

	}



	private void DrawFinder(int size, bool compact)
	{
		// Draws concentric square rings by distance from the center, the larger of the row and
		// column offsets: even distances are dark and odd ones light. Compact symbols use radius 4
		// (9×9) and full ones radius 6 (13×13).
		int radius = 6;

		if (compact)
		{
			radius = 4;
		}

		int eloop;
		int xloop;

		// center assumes an odd size; 15 gives 7.
		int center = (size - 1) / 2;

		int pass = 0;

		for (eloop = -radius; eloop <= radius; eloop++)
		{
			for (xloop = -radius; xloop <= radius; xloop++)
			{
				pass = (Math.Max(Math.Abs(eloop), Math.Abs(xloop)) + 1) % 2;
				this.matrix[eloop + center, xloop + center] = pass;
			}
		}
	}

	//put the orientation marks
	private void DrawOrientationMarks(int size, bool compact)
	{
		// Darkens six cells just outside the finder: three around one corner, two beside a second
		// and one near a third, leaving the fourth corner empty so the pattern shows the symbol's
		// rotation.
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}

		int center = (size - 1) / 2;

		this.matrix[-radius - 1 + center, -radius + center] = 1;

		this.matrix[-radius - 1 + center, -radius - 1 + center] = 1;
		this.matrix[-radius + center, -radius - 1 + center] = 1;

		this.matrix[radius + 1 + center, -radius - 1 + center] = 1;
		this.matrix[radius + 1 + center, radius + center] = 1;
		this.matrix[radius + 1 + center, -radius + center] = 1;

	}

	//put a 16-spaced 1px grid into a non-compact symbol
	private void DrawReferenceGrid(int size, bool compact)
	{
		// Lines run through the center and through every 16th row and column from it, with cell
		// values alternating by parity. Along the center lines they match the finder's colours
		// (center 3, next cell 2), so the finder looks the same but those cells are marked as
		// grid.
		if (!compact)
		{
			int center = (size - 1) / 2;
			for (int eloop = -center; eloop <= center; eloop++)
			{
				for (int xloop = -center; xloop <= center; xloop++)
				{
					if (((eloop % 16) == 0) || ((xloop % 16) == 0))
					{
						if (((eloop + xloop + 1) % 2) == 0)
						{
							this.matrix[eloop + center, xloop + center] = 2;
						}
						else
						{
							this.matrix[eloop + center, xloop + center] = 3;
						}
					}
				}
			}
		}
	}

	///Place the mode message into the symbol matrix.
	public void PlaceFormatBits(string data, int size, bool COMPACT_SYMBOL)
	{
		// Bottom right
		int loop;
		// Writes the mode message as four equal runs, one per side of the finder, going around it:
		// a 28-bit compact message gives 7 bits per side and a 40-bit full one gives 10. In full
		// symbols, a run that meets a grid cell moves the rest of the run one cell further along,
		// past the line.
		int h, w;

		int heightMinusFinder = (size - 1) / 2;

		int space = 6; // there's a distance of 6 to the outside
		if (COMPACT_SYMBOL == true)
		{
			space--;
			space--;
		}

		// Assumes data.Length is a multiple of 4; any leftover bits are ignored.
		int lettersize = data.Length / 4;

		h = heightMinusFinder - (space - 1);
		w = heightMinusFinder - (space + 1);
		for (loop = 0; loop < lettersize; loop++)
		{
			if (!COMPACT_SYMBOL)
			{
				if ((this.matrix[h + loop, w] == 2) || (this.matrix[h + loop, w] == 3))
				{
					h++;
				}
			}
			this.matrix[h + loop, w] = BitValue(data[loop]);
		}

		// Top right
		h = heightMinusFinder + (space + 1);
		w = heightMinusFinder - (space - 1);
		for (loop = 0; loop < lettersize; loop++)
		{
			if (!COMPACT_SYMBOL)
			{
				if ((this.matrix[h, w + loop] == 2) || (this.matrix[h, w + loop] == 3))
				{
					w++;
				}
			}
			this.matrix[h, w + loop] = BitValue(data[lettersize + loop]);
		}

		// Top Left
		w = heightMinusFinder + (space + 1);
		h = heightMinusFinder + (space - 1);
		for (loop = 0; loop < lettersize; loop++)
		{
			if (!COMPACT_SYMBOL)
			{
				if ((this.matrix[h - loop, w] == 2) || (this.matrix[h - loop, w] == 3))
				{
					h--;
				}
			}
			this.matrix[h - loop, w] = BitValue(data[lettersize * 2 + loop]);
		}

		// Bottom Left
		w = heightMinusFinder + (space - 1);
		h = heightMinusFinder - (space + 1);
		for (loop = 0; loop < lettersize; loop++)
		{
			if (!COMPACT_SYMBOL)
			{
				if ((this.matrix[h, w - loop] == 2) || (this.matrix[h, w - loop] == 3))
				{
					w--;
				}
			}

			this.matrix[h, w - loop] = BitValue(data[lettersize * 3 + loop]);
		}
	}

	///main symbol generation
	private void PlaceData(int[] codewords, int codewordSize, int size, bool compact)
	{
		// Lays the bit pairs in square rings spiralling outward from the mode message, one ring
		// per pass of the loop, traced along four sides in turn. Each ring is two cells wide, with
		// the msb and lsb of a pair in adjacent cells.
		int gridOffset;
		int col;
		int row;

		int heightMinusFinder = (size - 1) / 2;

		int space = 6; // there's a distance of 6 to the outside

		if (compact == true)
		{
			space = 4;
		}


		// Must run first: it fills msbBits and lsbBits and reverses codewords in place.
		SplitCodewords(codewordSize, codewords);

		if (this.msbBits != null)
		{
			if (this.lsbBits != null)
			{
				int xmit = 0;
				int flop = 1;
				int c = 0;

				c = heightMinusFinder - (space + 1);
				int hf = 0;
				int k = 0;
				while (xmit < this.msbBits.Length)
				{
					if ((!compact) && (flop > 4))
					{
						// From the fifth ring on, full symbols push the ring out by (side − 1) /
						// 32 extra cells, taken from table row flop + 3; flop 5 reads side 37,
						// giving 1.
						hf = (symbolTable[flop + 3, 1] - 1) / 32;
					}

					k = heightMinusFinder - (space + 3) - ((flop - 1) * 2) - hf;

					if (!compact)
					{
						// When the cell beside the ring's first column is a grid line, gridOffset
						// 1 puts every lsb bit one cell further out, so each pair straddles the
						// line.
						if ((this.matrix[c, k + 1] == 2) || (this.matrix[c, k + 1] == 3))
						{
							gridOffset = 1;
						}
						else
						{
							gridOffset = 0;
						}
					}
					else
					{
						gridOffset = 0;
					}

					// A ring whose start would fall off the matrix ends placement, even if bits
					// remain.
					if ((c < 0) || (k < 0))
					{
						break;
					}

					row = heightMinusFinder + space + 1 + (flop * 2) + hf;

					col = k;

					//trace top
					for (int kColYPos = c; kColYPos <= row; kColYPos++)
					{
						// In full symbols, grid cells are skipped without consuming a bit, so xmit
						// advances only on data cells.
						if (compact || ((this.matrix[kColYPos, k] != 2) && (this.matrix[kColYPos, k] != 3)))
						{
							this.matrix[kColYPos, k] = BitValue(this.msbBits[xmit]);
							this.matrix[kColYPos, k + 1 + gridOffset] = BitValue(this.lsbBits[xmit]);
							xmit++;
						}

					}

					//trace right
					for (int kRowXPos = col + 2 + gridOffset; kRowXPos <= row; kRowXPos++)
					{
						if (!compact && ((this.matrix[row, kRowXPos] == 2) || (this.matrix[row, kRowXPos] == 3)))
						{
							continue;
						}

						// The last ring may be only partly filled; each later side checks xmit and
						// stops once all pairs are written.
						if (xmit >= this.msbBits.Length)
						{
							break;
						}

						this.matrix[row - 1 - gridOffset, kRowXPos] = BitValue(this.lsbBits[xmit]);
						this.matrix[row, kRowXPos] = BitValue(this.msbBits[xmit]);
						xmit++;
					}

					//trace bottom
					for (int kColYPos = row - 2 - gridOffset; kColYPos >= col; kColYPos--)
					{
						if (!compact && ((this.matrix[kColYPos, row] == 2) || (this.matrix[kColYPos, row] == 3)))
							continue;
						if (xmit >= this.msbBits.Length)
						{
							break;
						}
						this.matrix[kColYPos, row] = BitValue(this.msbBits[xmit]);
						this.matrix[kColYPos, row - 1 - gridOffset] = BitValue(this.lsbBits[xmit]);
						xmit++;
					}

					//trace left
					for (int kRowXPos = row - 2 - gridOffset; kRowXPos >= col; kRowXPos--)
					{
						if (!compact && ((this.matrix[col, kRowXPos] == 2) || (this.matrix[col, kRowXPos] == 3)))
						{
							continue;
						}
						if (xmit >= this.msbBits.Length)
						{
							break;
						}
						this.matrix[col, kRowXPos] = BitValue(this.msbBits[xmit]);
						this.matrix[col + 1 + gridOffset, kRowXPos] = BitValue(this.lsbBits[xmit]);
						xmit++;
					}

					flop++;
					// Each ring starts two cells further in, plus one more when either new row is
					// a reference grid line, checked at column 0.
					c -= 2;

					if ((this.matrix[c, 0] == 2) || (this.matrix[c, 0] == 3) || (this.matrix[c + 1, 0] == 2) || (this.matrix[c + 1, 0] == 3))
					{
						c--;
					}
				}
			}
		}
	}

	/// Returns the check polynomial for the codeword size
	private int GetPolynomial(int size)
	{
		// Picks the field polynomial for the codeword width: 8, 10 and 12 bits have their own, and
		// any other width, in practice 6, uses 67.
		int polynomial = 67;

		switch (size)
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

	//compact symbols are the first four symbol sizes of the table
	private bool IsCompact()
	{
		// Rows 0, 2, 4 and 6 are the compact sizes (sides 15, 19, 23, 27); the odd rows between
		// them are full symbols with the same layer count.
		if (((this.symbolIndex == 0) || (this.symbolIndex == 2)) || ((this.symbolIndex == 4) || (this.symbolIndex == 6)))
			return true;
		else
			return false;
	}

	//find the first symbol size that fits the data plus the error correction gap
	private int FindSymbol(int currSymb, int datasize, int gap)
	{
		// Linear search from currSymb through all 36 rows with the same fit test as Generate.
		// Called with 0, so the first match is the smallest; compact and full rows interleave, so
		// each full size is tried before the next compact one.
		int matchedsymb = 0;

		for (matchedsymb = currSymb; matchedsymb < 36; matchedsymb++)
		{
			if (symbolTable[matchedsymb, 4] >= (datasize + (gap * symbolTable[matchedsymb, 3])))
			{
				return matchedsymb;
			}
		}

		throw new BarcodeException(15000);
	}

	//convert from char to bit
	private int BitValue(char bit)
	{
		// Any character other than '1' maps to 0.
		int value = 0;

		if (bit == '1')
		{
			value = 1;
		}
		else
		{
			value = 0;
		}

		return value;
	}
	#region bit stuffing

	//split the bit string into codewords, stuffing a bit where all bits would be equal
	private int[] StuffBits(int subsetlength, string bits)
	{
		// Cuts the bit string into words of subsetlength bits, each built from subsetlength − 1
		// data bits. If those bits are all 0 a 1 is added, if all 1 a 0 is added, and only they
		// are consumed; otherwise the next data bit completes the word. Either way, no word ends
		// up all zeros or all ones.
		int i;
		string data;
		StringBuilder stuffed = new StringBuilder();
		int newlength;

		int maxlength = subsetlength - 1;
		string substring0 = new string('0', maxlength);
		string substring1 = new string('1', maxlength);

		bool pass;

		stuffed = new StringBuilder();

		data = string.Empty;

		i = 0;
		// Example with 6-bit words and bits 111111: the window 11111 gets a 0 and i moves 5,
		// giving 111110; the remaining 1 is all ones, so it becomes 11111 plus 0, and the
		// codewords are 62 and 62.
		while (i < bits.Length)
		{
			//main loop
			if ((i + maxlength) < bits.Length)
			{
				data = bits.Substring(i, maxlength);
			}
			else
			{
				// The last window lands here even when exactly subsetlength − 1 bits remain, so
				// those bits are padded here rather than by the main loop.
				pass = true;
				data = bits.Substring(i);

				for (int j = 0; j < data.Length; j++)
				{
					if (data[j] == '0')
					{
						pass = false;
						break;
					}
				}

				// An all-ones tail is padded to one bit short and closed with 0; any other tail is
				// padded with 1s to a full word. Either way the loop ends.
				if (pass == true)
				{
					stuffed.Append(data.PadRight(subsetlength - 1, '1'));
					stuffed.Append('0');
					break;
				}
				else
				{
					stuffed.Append(data.PadRight(subsetlength, '1'));
					break;
				}

			}

			stuffed.Append(data);

			if (data == substring0)
			{
				stuffed.Append('1');
				i += maxlength;
			}
			else if (data == substring1)
			{
				stuffed.Append('0');
				i += maxlength;
			}
			else
			{
				// Mixed window: the bit after it completes the word, so a full subsetlength bits
				// are consumed.
				stuffed.Append(bits[i + maxlength]);
				i += subsetlength;
			}
		}


		data = stuffed.ToString();

		// The stuffed string is always a whole number of words, so this division is exact.
		newlength = data.Length / subsetlength;
		int[] codewords = new int[newlength];

		newlength = 0;

		for (i = 0; i < data.Length; i += subsetlength)
		{
			codewords[newlength] = System.Convert.ToInt32(data.Substring(i, subsetlength), 2);
			newlength++;
		}

		return codewords;

	}
	#endregion
	#endregion

	#region Generating Algorithms

	#region Splitting of the codewords into bit pairs
	/// <summary>
	/// Reverses codewords in place, so the element that was last comes first and is skipped by
	/// starting at index 1. Each remaining word gives codewordSize / 2 bit pairs; 10 words of 6
	/// bits give 27 pairs.
	/// </summary>
	private void SplitCodewords(int codewordSize, int[] codewords)
	{

		int bit, position, index;

		Array.Reverse(codewords);

		int length = (codewords.Length - 1) * (codewordSize / 2);

		msbBits = new char[length];
		lsbBits = new char[length];
		char[] msbl = null;
		char[] lsbl = null;
		position = 0;
		for (index = 1; index < codewords.Length; index++)
		{
			SplitBits(ToBinary(codewords[index], codewordSize, true), out msbl, out lsbl);

			if (msbl != null && lsbl != null)
			{
				for (bit = 0; bit < codewordSize / 2; bit++)
				{
					msbBits[position] = msbl[bit];
					lsbBits[position] = lsbl[bit];
					position++;
				}
			}
		}

	}
	#endregion

	/// <summary>
	/// Even-index characters go to msbl and odd-index ones to lsbl, filled from the end, so the
	/// last pair comes first. Example: 101100 gives pairs 10, 11, 00, so msbl is 011 and lsbl is
	/// 010. Null or empty input leaves both null, and SplitCodewords then skips that word.
	/// </summary>
	private void SplitBits(string ktest, out char[] msbl, out char[] lsbl)
	{
		msbl = null;
		lsbl = null;

		if (ktest != null && ktest.Length > 0)
		{
			int length = ktest.Length / 2;
			msbl = new char[length];
			lsbl = new char[length];
			int k = length - 1;
			for (int i = 0; i < ktest.Length; i += 2)
			{
				msbl[k] = ktest[i];
				lsbl[k] = ktest[i + 1];
				k--;
			}
		}
	}

	/// <summary>
	/// Packs the codes into bits with five character modes, starting in mode 1. A value found in
	/// the current mode costs one code word. Otherwise the encoder latches to another mode
	/// (changing currentMode), shifts for one value (needUpperShift), or, when no mode holds the
	/// value, emits a binary-shift run.
	/// </summary>
	string EncodeText(int[] codes)
	{
		StringBuilder bits = new StringBuilder();

		int currentMode = 1;
		int icode = -1;
		int intcode = 0;
		int proxymode = 0;
		List<int> chars = null;
		bool needUpperShift = false;

		for (int i = 0; i < codes.Length; i++)
		{
			intcode = codes[i];

			icode = FindCode(intcode, currentMode);

			if (icode >= 0)
			{

				bits.Append(ToBinary(icode, GetModeBits(currentMode), true));
			}
			else
			{
				// FNC1 and ECI markers are sent through mode 4 as shift sequences.
				if (intcode == 1001 || intcode == 1002) //fnc1 or eci
				{
					proxymode = 4;
				}
				else
				{
					// FindMode returns the mode of the first table row that holds the value,
					// checking modes 1 to 5 within each row.
					proxymode = FindMode(intcode);
				}

				if (proxymode == -1) //binary shift
				{

					// From modes 1–3 the binary shift follows directly. From mode 4, code 31 (5
					// bits) and from mode 5, code 14 (4 bits) first return to mode 1, the same
					// latch codes as in the switch below, which is why currentMode becomes 1 after
					// the run.
					if (currentMode == 4)
					{
						bits.Append(ToBinary(31, 5, true));
					}
					else
					{
						if (currentMode == 5)
						{
							bits.Append(ToBinary(14, 4, true));
						}
					}

					chars = new List<int>();
					chars.Add(codes[i]);

					// Following values that no mode holds join the same run, and i advances for
					// each one. The run stops at the first representable value or marker, which
					// the outer loop handles next.
					if (i + 1 < codes.Length)
					{
						for (int j = i + 1; j < codes.Length; j++)
						{
							intcode = codes[j];
							if (intcode == 1001 || intcode == 1002) //fnc1 or eci
							{
								break;
							}
							proxymode = FindMode(intcode);

							if (proxymode == -1)
							{
								chars.Add(codes[j]);
								i++;
							}
							else
							{
								break;
							}
						}
					}
					bits.Append(EncodeBinary(chars.ToArray()));

					if (currentMode == 4 || currentMode == 5)
					{
						currentMode = 1;
					}
				}
				else //I need to swich mode.
				{
					// icode is the value's code in the target mode; the switch emits the latch or
					// shift codes that reach that mode from currentMode.
					icode = FindCode(intcode, proxymode); // this is the char in ASCII table

					switch (currentMode)
					{

						// From mode 1: 28, 29 and 30 latch to modes 2, 3 and 5, while 0 shifts to
						// mode 4 for one value.
						case 1:
							//initial mode is alpha
							switch (proxymode)
							{
								case 2:
									bits.Append((ToBinary(28, 5, true)));
									currentMode = proxymode;
									break;
								case 3:
									bits.Append((ToBinary(29, 5, true)));
									currentMode = proxymode;
									break;
								case 4:
									bits.Append((ToBinary(0, 5, true)));
									needUpperShift = true;
									break;
								case 5:
									bits.Append((ToBinary(30, 5, true)));
									currentMode = proxymode;
									break;
							}
							break;
						// From mode 2, 28 is a one-value shift to mode 1, not a latch, so
						// currentMode stays 2.
						case 2:
							switch (proxymode)
							{
								case 1:
									bits.Append((ToBinary(28, 5, true)));
									needUpperShift = true;
									break;
								case 3:
									bits.Append((ToBinary(29, 5, true)));
									currentMode = proxymode;
									break;
								case 4:
									bits.Append((ToBinary(0, 5, true)));
									needUpperShift = true;
									break;
								case 5:
									bits.Append((ToBinary(30, 5, true)));
									currentMode = proxymode;
									break;
							}
							break;
						// From mode 3: 29 latches to mode 1, 28 to mode 2 and 30 to mode 4;
						// reaching mode 5 goes through mode 1 (29 then 30).
						case 3:
							switch (proxymode)
							{
								case 1:
									bits.Append((ToBinary(29, 5, true)));
									currentMode = proxymode;
									break;
								case 2:
									bits.Append((ToBinary(28, 5, true)));
									currentMode = proxymode;
									break;
								case 4:
									bits.Append((ToBinary(30, 5, true)));
									currentMode = proxymode;
									break;
								case 5:
									bits.Append((ToBinary(29, 5, true)));
									bits.Append((ToBinary(30, 5, true)));
									currentMode = proxymode;
									break;
							}
							break;
						// From mode 4, every change first sends 31 to reach mode 1, then the mode
						// 1 latch if one is needed.
						case 4:
							switch (proxymode)
							{
								case 1:
									bits.Append((ToBinary(31, 5, true)));
									currentMode = proxymode;
									break;
								case 2:
									bits.Append((ToBinary(31, 5, true)));
									bits.Append((ToBinary(28, 5, true)));
									currentMode = proxymode;
									break;
								case 3:
									bits.Append((ToBinary(31, 5, true)));
									bits.Append((ToBinary(29, 5, true)));
									currentMode = proxymode;
									break;
								case 5:
									bits.Append((ToBinary(31, 5, true)));
									bits.Append((ToBinary(30, 5, true)));
									currentMode = proxymode;
									break;
							}
							break;
						// Mode 5 uses 4-bit codes: 14 latches to mode 1 and 0 shifts to mode 4,
						// while modes 2 and 3 are reached through mode 1.
						case 5:
							switch (proxymode)
							{
								case 1:
									bits.Append((ToBinary(14, 4, true)));
									currentMode = proxymode;
									break;
								case 2:
									bits.Append((ToBinary(14, 4, true)));
									bits.Append((ToBinary(28, 5, true)));
									currentMode = proxymode;
									break;
								case 3:
									bits.Append((ToBinary(14, 4, true)));
									bits.Append((ToBinary(29, 5, true)));
									currentMode = proxymode;
									break;
								case 4:
									bits.Append((ToBinary(0, 4, true)));
									needUpperShift = true;
									break;
							}
							break;
					}

					if (needUpperShift == true)
					{
						// FNC1 after the shift is code 0 in 5 bits, then a 3-bit count of 0.
						if (intcode == 1001 && proxymode == 4)
						{
							bits.Append(ToBinary(0, 5, true));
							bits.Append(ToBinary(0, 3, true));
						}
						else if (intcode == 1002 && proxymode == 4)
						{
							// ECI is code 0, then a 3-bit digit count, then each digit as the
							// 4-bit value digit + 2. ECI 26 gives 00000, 010, 0100, 1000.
							bits.Append(ToBinary(0, 5, true));
							bits.Append(ToBinary(CountDigits(EciAssignments[i]), 3, true));
							string v = EciAssignments[i].ToString();
							for (int k = 0; k < v.Length; k++)
								bits.Append(ToBinary(v[k] - 48 + 2, 4, true));

						}
						else
						{
							// A shifted value uses the target mode's width; currentMode is
							// unchanged, so the next value is read in the old mode again.
							bits.Append(ToBinary(icode, GetModeBits(proxymode), true)); //with shift
						}
						needUpperShift = false;
					}
					else
					{
						// After a latch, currentMode already equals proxymode, so the new mode's
						// width applies.
						bits.Append(ToBinary(icode, GetModeBits(currentMode), true));
					}

				}

			}

		}

		return bits.ToString();
	}

	/// <summary>
	/// Mode 5 codes are 4 bits wide; all other modes use 5.
	/// </summary>
	private int GetModeBits(int mode)
	{
		switch (mode)
		{
			case 5:
				return 4;
			default:
				return 5;
		}
	}

	private int FindMode(int intcode)
	{
		for (int i = 0; i <= 31; i++)
		{
			if (modesTable[i, 1] == intcode)
			{
				return 1;
			}
			else if (modesTable[i, 2] == intcode)
			{
				return 2;
			}
			else if (modesTable[i, 3] == intcode)
			{
				return 3;
			}
			else if (modesTable[i, 4] == intcode)
			{
				return 4;
			}
			else if (modesTable[i, 5] == intcode)
			{
				return 5;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns column 0 of the first row whose column par equals the value, or -1; par must be 1–5.
	/// </summary>
	private int FindCode(int intcode, int par)
	{
		for (int i = 0; i <= 31; i++)
		{
			if (modesTable[i, par] == intcode)
			{
				return modesTable[i, 0];
			}
		}

		return -1;

	}

	/// <summary>
	/// Writes code 31, then the byte count: up to 31 in 5 bits, otherwise 00000 followed by count −
	/// 31 in 11 bits, then each value in 8 bits. Three bytes give 11111 00011 plus 24 data bits;
	/// forty give 11111 00000 00000001001.
	/// </summary>
	private string EncodeBinary(int[] chs)
	{
		StringBuilder buffer = new StringBuilder();
		int i = 0;

		buffer.Append((ToBinary(31, 5, true)));
		i = chs.Length;
		if (i <= 31)
		{
			buffer.Append((ToBinary(i, 5, true)));
		}
		else
		{
			buffer.Append((ToBinary(0, 5, true)));
			buffer.Append((ToBinary(i - 31, 11, true)));
		}

		for (i = 0; i < chs.Length; i++)
		{
			buffer.Append((ToBinary(chs[i], 8, true)));
		}

		return buffer.ToString();
	}

	/// <summary>
	/// With setInvert the result is padded on the left to length but never truncated, so a value
	/// wider than length yields a longer string; (5, 4) gives 0101.
	/// </summary>
	private string ToBinary(int value, int length, bool setInvert)
	{
		if (setInvert != false)
		{
			int intermediate = value;
			return Convert.ToString(intermediate, 2).PadLeft(length, '0');
		}
		else
		{
			return Convert.ToString(value, 2);
		}

	}

	/// <summary>
	/// setInvert is the compact flag. Compact uses 2 bits of layers − 1 and 6 bits of codewords − 1
	/// as two 4-bit words plus five check words, 28 bits in all. Full uses 5 and 11 bits as four
	/// words plus six check words, 40 bits. Compact, 1 layer, 9 codewords: 00 001000 gives words 0
	/// and 8.
	/// </summary>
	private string BuildModeMessage(int layers, int datalength, bool setInvert)
	{
		int[] rsc_r;

		BitBuffer rsencode = new BitBuffer();
		rsencode.InitTables(19);

		StringBuilder codeword = new StringBuilder();
		rsc_r = null;
		if (setInvert)
		{
			string message;

			// With no text and a fixed byte, the nibbles are built as in Generate's rune path,
			// each XORed with 10.
			if (fixedByte > -1 && fixedByte < 256 && (this.GetCode() == null || this.GetCode().Length == 0))
			{
				message = ToBinary(fixedByte, 8, true);

				rsc_r = new int[8];

				rsc_r[0] = System.Convert.ToInt32(message.Substring(0, 4), 2);
				rsc_r[1] = System.Convert.ToInt32(message.Substring(4, 4), 2);

				rsencode.BuildGenerator(5, 1);
				rsencode.ComputeParity(ref rsc_r, 2);
				for (int a = 0; a < 7; a++)
				{
					codeword.Append(ToBinary(rsc_r[a] ^ 10, 4, true));
				}

			}
			else
			{

				message = ToBinary(layers - 1, 2, true);

				message += ToBinary(datalength - 1, 6, true);

				rsc_r = new int[8];

				rsc_r[0] = System.Convert.ToInt32(message.Substring(0, 4), 2);
				rsc_r[1] = System.Convert.ToInt32(message.Substring(4, 4), 2);

				rsencode.BuildGenerator(5, 1);
				rsencode.ComputeParity(ref rsc_r, 2);

				for (int a = 0; a < 7; a++)
				{
					codeword.Append(ToBinary(rsc_r[a], 4, true));
				}
			}

		}
		else
		{

			string temp = ToBinary(layers - 1, 5, true);

			temp += ToBinary(datalength - 1, 11, true);

			rsc_r = new int[11];

			rsc_r[0] = System.Convert.ToInt32(temp.Substring(0, 4), 2);
			rsc_r[1] = System.Convert.ToInt32(temp.Substring(4, 4), 2);
			rsc_r[2] = System.Convert.ToInt32(temp.Substring(8, 4), 2);
			rsc_r[3] = System.Convert.ToInt32(temp.Substring(12, 4), 2);

			rsencode.BuildGenerator(6, 1);
			rsencode.ComputeParity(ref rsc_r, 4);

			for (int a = 0; a < 10; a++)
			{
				codeword.Append(ToBinary(rsc_r[a], 4, true));
			}
		}


		return codeword.ToString();
	}

	/// <summary>
	/// Digit count, capped at 6 to match the six-digit ECI escape; 26 gives 2.
	/// </summary>
	private int CountDigits(int value)
	{
		if (value <= 9)
			return 1;
		if (value <= 99)
			return 2;
		if (value <= 999)
			return 3;
		if (value <= 9999)
			return 4;
		if (value <= 99999)
			return 5;

		return 6;
	}
	#endregion

	#region Drawing

	/// <summary>
	/// A null code always raises 10000; an empty code does so only when no fixed byte is set.
	/// Passing the checks leads to DrawModules, which rebuilds the matrix.
	/// </summary>
	internal override void Validate()
	{
		if (this.GetCode() == null || this.GetCode().Length == 0 && (this.fixedByte <= -1 || this.fixedByte >= 256))
		{
			throw new BarcodeException(10000);
		}

		base.Validate();
		DrawModules();
	}

	protected virtual void DrawModules()
	{
		int col, row;
		double x = 0;
		double y = 0;

		// matrix is drawn only once Generate has set it.
		Generate();

		if (this.matrix != null)
		{
			int module = 0;
			int above, right, aboveRight;
			int rows = this.matrix.GetLength(0);
			int cols = this.matrix.GetLength(1);

			// Scale 0: each dark cell (1 or 3) becomes one square spacer element.
			if (GetScale() == 0)
			{
				for (row = 0; row < rows; row++)
				{
					for (col = 0; col < cols; col++)
					{
						module = this.matrix[col, row];
						if (module == 1 || module == 3)
						{
							AddSpacerElement(x + moduleSize * col, y + moduleSize * row, moduleSize);
						}
						this.currentX = x + moduleSize * col;
					}
					this.currentY += moduleSize;
				}
				return;
			}

			// With a scale, dark cells become bars grown by the scale toward empty neighbours. y
			// is first shifted by the scale, so a bar that reaches up by the scale still starts at
			// row × moduleSize.
			y += GetScale();
			above = 0;
			right = 0;
			aboveRight = 0;

			for (row = 0; row < rows; row++)
			{
				for (col = 0; col < cols; col++)
				{
					module = this.matrix[col, row];
					if (module == 1 || module == 3)
					{
						if (row > 0)
						{
							above = this.matrix[col, row - 1];
						}
						else
						{
							above = 0;
						}

						if (col < cols - 1)
						{
							right = this.matrix[col + 1, row];
						}
						else
						{
							right = 0;
						}

						if (row > 0 && col < cols - 1)
						{
							aboveRight = this.matrix[col + 1, row - 1];
						}
						else
						{
							aboveRight = 0;
						}

						// Neither the cell above nor the one to the right is nonzero, so width and
						// height both grow by the scale. With moduleSize 0.02 and scale s at
						// column 3, row 2 this gives Bar(x + 0.06, 0.04, 0.02 + s, 0.02 + s).
						if (above == 0 && right == 0)
						{
							GetCanvas().GetBars().Add(new Bar(x + moduleSize * col, y + moduleSize * row - GetScale(), moduleSize + GetScale(), moduleSize + GetScale()));
						}
						else if (above == 0 && right != 0)
						{
							// Above empty, right occupied: the bar grows upward only.
							GetCanvas().GetBars().Add(new Bar(x + moduleSize * col, y + moduleSize * row - GetScale(), moduleSize, moduleSize + GetScale()));
						}
						else if (above != 0 && right == 0)
						{
							// Above occupied, right empty: the bar grows rightward only.
							GetCanvas().GetBars().Add(new Bar(x + moduleSize * col, y + moduleSize * row, moduleSize + GetScale(), moduleSize));
						}
						else if (aboveRight == 0)
						{
							// Above and right occupied but the diagonal empty: widen to the right
							// and add a bar |scale| wide, just past the widened bar, reaching up
							// by the scale.
							GetCanvas().GetBars().Add(new Bar(x + moduleSize * col, y + moduleSize * row, moduleSize + GetScale(), moduleSize));
							GetCanvas().GetBars().Add(new Bar(x + moduleSize * col + moduleSize + GetScale(), y + moduleSize * row - GetScale(), Math.Abs(GetScale()), moduleSize + GetScale()));
						}
						else
						{
							// Above, right and diagonal all occupied: a plain module-sized bar.
							GetCanvas().GetBars().Add(new Bar(x + moduleSize * col, y + moduleSize * row, moduleSize, moduleSize));
						}
					}
					this.currentX = x + moduleSize * col;
				}
				this.currentY += moduleSize;
			}
		}
	}

	#endregion
}
