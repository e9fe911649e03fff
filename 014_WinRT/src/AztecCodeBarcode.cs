/*
 * Builds an Aztec symbol from Content() and turns its dark modules into shapes for drawing. The
 * text is parsed into byte codes (with optional tilde escapes for FNC1, ECI, decimal and hex
 * bytes), written as a bit string using Aztec character modes and binary shifts, stuffed into
 * codewords, sized against CORRECTION_DICTIONARY and given Reed-Solomon check words. The matrix is
 * filled in a fixed order: bullseye rings, orientation marks, reference grid, mode message, then
 * data layers. RenderModules then draws each dark cell, as a plain square or as a shape grown by
 * Margin(). State passes between these steps through fields (messageAsBytes, extendedValues,
 * m_layers, bitMatrix, descriptor, modeMessage), so Encode must run before the matrix is read;
 * with empty content and an ECI value set, only an 11x11 mode-ring symbol is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.UI.Xaml;
using Neodynamic.WinRT;

/// <summary>
/// Represents a generator of AZTEC barcodes
/// </summary>
sealed class AztecCodeBarcode : BarcodeBase
{
	/// <summary>
	/// lastY grows by one module size for every rendered row; lastX is overwritten with the x of
	/// each visited column.
	/// </summary>
	private double lastY;
	private double lastX;
	/// <summary>
	/// Side length of one square module; every module position is its column or row index times
	/// this value.
	/// </summary>
	private double gapBetweenBars_IN_PIXELS;
	/// <summary>
	/// 0 means automatic sizing; any other value v makes Encode start its size search at row v-1 of
	/// CORRECTION_DICTIONARY.
	/// </summary>
	private AztecCodeFormat m_aztecCodeFormat;
	/// <summary>
	/// Percentage of capacity reserved for error correction, kept within 5..95 by
	/// SetErrorCorrectionPercent.
	/// </summary>
	private int m_errorLevel;
	/// <summary>
	/// -1 means none; a value 0..255 is used by Encode only when Content() is empty.
	/// </summary>
	private int m_extendedChannelInterpretation; //embeds space for a special product's ID
	/// <summary>
	/// Input as integer codes from Caption(string): bytes 0..255 plus the FNC1 and ECI_SWITCH
	/// sentinel values.
	/// </summary>
	private int[] messageAsBytes;
	/// <summary>
	/// Row index into CORRECTION_DICTIONARY chosen by Encode, or -1 when no row has room.
	/// </summary>
	private int m_layers;
	/// <summary>
	/// Cells indexed [x, y]: 0 light, 1 dark, 2 light grid cell, 3 dark grid cell; only 1 and 3 are
	/// drawn.
	/// </summary>
	private int[,] bitMatrix;
	/// <summary>
	/// Data bits from BuildMessageBitArrays; PrintData writes descriptor bits to the outer cell and
	/// modeMessage bits to the inner cell of each two-module band.
	/// </summary>
	private char[] descriptor;
	private char[] modeMessage;


	/// <summary>
	/// Maps the index of each ECI_SWITCH code in messageAsBytes to its six-digit ECI number;
	/// EncodeHighLevel reads it back by the same index.
	/// </summary>
	protected System.Collections.Generic.Dictionary<int, int> extendedValues;
	/// <summary>
	/// When true, Caption(string) treats '~' as the start of an escape sequence.
	/// </summary>
	protected bool escapeEnabled;
	/// <summary>
	/// Used for every non-escape character; UTF-8 unless changed.
	/// </summary>
	protected System.Text.Encoding m_encoding;


	/// <summary>
	/// Sets defaults: 23% error correction, no ECI (-1), UTF-8 text and a module size of 0.02.
	/// </summary>
	public AztecCodeBarcode() : base()
	{
		m_errorLevel = 23; //min allowed in standard is 5
		m_extendedChannelInterpretation = -1;
		extendedValues = new System.Collections.Generic.Dictionary<int, int>();
		m_encoding = System.Text.Encoding.UTF8;

		//XAML default values
		gapBetweenBars_IN_PIXELS = 0.02;
		lastX = 0;

	}

	/// <summary>
	/// Per row: [0] layer count, [1] side length in modules, [2] total codewords, [3] bits per
	/// codeword, [4] total bits, [2]*[3] (e.g. 17*6=102). Rows 0, 2, 4, 6 are compact sizes 15, 19,
	/// 23, 27, interleaved with full sizes 19, 23, 27, 31; from row 8 on, rows are full symbols of
	/// 5 to 32 layers. Column 4 increases down the table. Columns 5-7 are not read here.
	/// </summary>
	private static readonly int[,] CORRECTION_DICTIONARY = new int[,]
	{
		{1, 15, 17, 6, 102, 13, 12, 6},
		{1, 19, 21, 6, 126, 18, 15, 8},
		{2, 19, 40, 6, 240, 40, 33, 19},
		{2, 23, 48, 6, 288, 49, 40, 24},
		{3, 23, 51, 8, 408, 70, 57, 33},
		{3, 27, 60, 8, 480, 84, 68, 40},
		{4, 27, 76, 8, 608, 110, 89, 53},
		{4, 31, 88, 8, 704, 128, 104, 62},
		{5, 37, 120, 8, 960, 178, 144, 87},
		{6, 41, 156, 8, 1248, 232, 187, 114},
		{7, 45, 196, 8, 1568, 294, 236, 145},
		{8, 49, 240, 8, 1920, 362, 291, 179},
		{9, 53, 230, 10, 2300, 433, 348, 214},
		{10, 57, 272, 10, 2720, 516, 414, 256},
		{11, 61, 316, 10, 3160, 601, 482, 298},
		{12, 67, 364, 10, 3640, 691, 554, 343},
		{13, 71, 416, 10, 4160, 793, 636, 394},
		{14, 75, 470, 10, 4700, 896, 718, 446},
		{15, 79, 528, 10, 5280, 1008, 808, 502},
		{16, 83, 588, 10, 5880, 1123, 900, 559},
		{17, 87, 652, 10, 6520, 1246, 998, 621},
		{18, 91, 720, 10, 7200, 1378, 1104, 687},
		{19, 95, 790, 10, 7900, 1511, 1210, 753},
		{20, 101, 864, 10, 8640, 1653, 1324, 824},
		{21, 105, 940, 10, 9400, 1801, 1442, 898},
		{22, 109, 1020, 10, 10200, 1956, 1566, 976},
		{23, 113, 920, 12, 11040, 2116, 1694, 1056},
		{24, 117, 992, 12, 11904, 2281, 1826, 1138},
		{25, 121, 1066, 12, 12792, 2452, 1963, 1224},
		{26, 125, 1144, 12, 13728, 2632, 2107, 1314},
		{27, 131, 1224, 12, 14688, 2818, 2256, 1407},
		{28, 135, 1306, 12, 15672, 3007, 2407, 1501},
		{29, 139, 1392, 12, 16704, 3205, 2565, 1600},
		{30, 143, 1480, 12, 17760, 3409, 2728, 1702},
		{31, 147, 1570, 12, 18840, 3616, 2894, 1806},
		{32, 151, 1664, 12, 19968, 3832, 3067, 1914}
	};

	/// <summary>
	/// Row r holds the code value r in column 0, then the character code it stands for in Upper
	/// [1], Lower [2], Mixed [3], Punct [4] and Digit [5] mode, with -1 for none. Example: value 2
	/// is 'A' (65) in Upper, 'a' (97) in Lower and '0' (48) in Digit.
	/// </summary>
	private static readonly int[,] STABLE = new int[,]
	{
		{0, -1, -1, -1, -1, -1},
		{1, 32, 32, 32, 13, 32},
		{2, 65, 97, 1, 3338, 48},
		{3, 66, 98, 2, 11808, 49},
		{4, 67, 99, 3, 11296, 50},
		{5, 68, 100, 4, 14880, 51},
		{6, 69, 101, 5, 33, 52},
		{7, 70, 102, 6, 34, 53},
		{8, 71, 103, 7, 35, 54},
		{9, 72, 104, 8, 36, 55},
		{10, 73, 105, 9, 37, 56},
		{11, 74, 106, 10, 38, 57},
		{12, 75, 107, 11, 39, 44},
		{13, 76, 108, 12, 40, 46},
		{14, 77, 109, 13, 41, -1},
		{15, 78, 110, 27, 42, -1},
		{16, 79, 111, 28, 43, -1},
		{17, 80, 112, 29, 44, -1},
		{18, 81, 113, 30, 45, -1},
		{19, 82, 114, 31, 46, -1},
		{20, 83, 115, 64, 47, -1},
		{21, 84, 116, 92, 58, -1},
		{22, 85, 117, 94, 59, -1},
		{23, 86, 118, 95, 60, -1},
		{24, 87, 119, 96, 61, -1},
		{25, 88, 120, 124, 62, -1},
		{26, 89, 121, 126, 63, -1},
		{27, 90, 122, 127, 91, -1},
		{28, -1, -1, -1, 93, -1},
		{29, -1, -1, -1, 123, -1},
		{30, -1, -1, -1, 125, -1},
		{31, -1, -1, -1, -1, -1}
	};

	/// <summary>
	/// Outside this range SetErrorCorrectionPercent falls back to 23.
	/// </summary>
	const int ErrorCorrectionMaxValue = 95;
	const int ErrorCorrectionMinValue = 5;

	/// <summary>
	/// Outside this range SetCompactMessage stores -1.
	/// </summary>
	const int ExtendedChannelInterpretationMaxValue = 255;
	const int ExtendedChannelInterpretationMinValue = 0;

	/// <summary>
	/// Sentinels above 255, so they cannot collide with a real byte code in messageAsBytes.
	/// </summary>
	private const int FNC1 = 1001;
	private const int ECI_SWITCH = 1002;

	/// <summary>
	/// These values are also STABLE column indexes, which CharacterTable uses directly.
	/// </summary>
	private const int ModeUpper = 1;
	private const int ModeLower = 2;
	private const int ModeMixed = 3;
	private const int ModePunct = 4;
	private const int ModeDigit = 5;


	public override bool HasChecksum()
	{
		return true;
	}

	/// <summary>
	/// Returns the module side length that RenderModules multiplies by each row and column index.
	/// </summary>
	public double Caption()
	{
		return gapBetweenBars_IN_PIXELS;
	}

	/// <summary>
	/// Sets the module side length; no range check is made.
	/// </summary>
	public void Height(double value)
	{
		gapBetweenBars_IN_PIXELS = value;
	}

	public int GetErrorCorrectionPercent()
	{
		return m_errorLevel;
	}

	public void SetErrorCorrectionPercent(int value)
	{
		// Out-of-range input is replaced, not rejected: 2 becomes 23, while 50 stays 50.
		if (value < ErrorCorrectionMinValue || value > ErrorCorrectionMaxValue)
			m_errorLevel = 23;
		else
			m_errorLevel = value;
	}

	public AztecCodeFormat GetFormat()
	{
		return m_aztecCodeFormat;
	}

	public void SetFormat(AztecCodeFormat value)
	{
		m_aztecCodeFormat = value;
	}


	public int GetCompactMessage()
	{
		return m_extendedChannelInterpretation;
	}

	public void SetCompactMessage(int value)
	{
		// Out-of-range input turns ECI off: 300 becomes -1.
		if (value < ExtendedChannelInterpretationMinValue || value > ExtendedChannelInterpretationMaxValue)
			m_extendedChannelInterpretation = -1;
		else
			m_extendedChannelInterpretation = value;
	}


	public Boolean GetEscapeEnabled()
	{
		return escapeEnabled;
	}

	/// <summary>
	/// Sets escapeEnabled, which Caption(string) reads on the next encode.
	/// </summary>
	public void ShowText(Boolean value)
	{
		escapeEnabled = value;
	}


	/// <summary>
	/// Parses theText into messageAsBytes. Null or empty text returns without touching either
	/// field. Escapes apply only when escapeEnabled: "~1" gives FNC1, "~7" plus six digits gives
	/// ECI_SWITCH with its value, "~d" plus three digits gives a byte, "~h" plus two hex digits
	/// gives a byte, and "~~" gives one '~'. A '~' followed by anything else, or at the end, is
	/// encoded as a plain character.
	/// </summary>
	protected void Caption(string theText)
	{

		if (string.IsNullOrEmpty(theText))
			return;

		int i, ind;
		var MyBytes = new System.Collections.Generic.List<Int32>();
		// Cleared so ECI positions from an earlier text cannot match indexes in the new one.
		extendedValues.Clear();


		for (i = 0, ind = theText.Length; i < ind; i++)
		{

			if (escapeEnabled && theText[i] == '~')
			{

				if (i + 1 < ind)
				{

					if (theText[i + 1] == '1')
					{
						MyBytes.Add(FNC1);
						// Together with the loop's i++, this skips both '~' and '1'.
						i += 1;
					}
					else if (theText[i + 1] == '7')
					{
						//ECI values go from 0 to 999999
						if (i + 7 < ind && AppendControl(theText[i + 2]) && AppendControl(theText[i + 3]) &&
							AppendControl(theText[i + 4]) && AppendControl(theText[i + 5]) && AppendControl(theText[i + 6]) && AppendControl(theText[i + 7]))
						{
							try
							{
								// Example: "~7000026" gives ECI 26; i += 7 plus the loop increment
								// consumes all eight characters.
								int ECIvalue = Int32.Parse(theText.Substring(i + 2, 6));
								MyBytes.Add(ECI_SWITCH);
								// The key is the index of the ECI_SWITCH just added, the same
								// index EncodeHighLevel sees in its codes array.
								extendedValues.Add(MyBytes.Count - 1, ECIvalue);
								i += 7;

							}
							catch
							{
								throw new ArgumentException(ResourceStrings.GetString(1721520058));
							}
						}

						else
							throw new ArgumentException(ResourceStrings.GetString(1721520058));

					}
					else if (theText[i + 1] == 'd')
					{

						//decimal value has three digits from 000 to 255
						if (i + 4 < ind && AppendControl(theText[i + 2]) && AppendControl(theText[i + 3]) && AppendControl(theText[i + 4]))
						{
							try
							{
								// Example: "~d065" adds 65; "~d300" makes Byte.Parse throw, which
								// the catch reports as ArgumentException.
								MyBytes.Add(Byte.Parse(theText.Substring(i + 2, 3)));
								i += 4;

							}
							catch
							{
								throw new ArgumentException(ResourceStrings.GetString(1721520044));
							}
						}
						else
							throw new ArgumentException(ResourceStrings.GetString(1721520044));

					}
					else if (theText[i + 1] == 'h')
					{
						//hexa value has 2 digits from 00 to FF
						if (i + 3 < ind)
						{
							try
							{
								// Example: "~h41" adds 65; a non-hex character makes
								// Convert.ToInt32 throw, which is caught below.
								int hexValue = Convert.ToInt32(theText.Substring(i + 2, 2), 16);

								if (hexValue > 255) throw new ArgumentException(ResourceStrings.GetString(1721520044));

								MyBytes.Add(hexValue);
								i += 3;

							}
							catch
							{
								throw new ArgumentException(ResourceStrings.GetString(1721520044));
							}
						}
						else
							throw new ArgumentException(ResourceStrings.GetString(1721520044));

					}
					else if (theText[i + 1] == '~')
					{
						// Adds the second '~' as char code 126; i += 1 then skips it.
						MyBytes.Add(theText[i + 1]);
						i += 1;
					}
					else
					{
						//Add with default encoding
						MyBytes.AddRange(UnitConverter.CopyToIntArray(m_encoding.GetBytes(theText.Substring(i, 1))));
					}


				}
				else
				{
					//Add with default encoding
					MyBytes.AddRange(UnitConverter.CopyToIntArray(m_encoding.GetBytes(theText.Substring(i, 1))));
				}

			}
			else
			{

				// Each UTF-16 char is encoded on its own, so 'é' contributes its two UTF-8 bytes
				// 195 and 169.
				MyBytes.AddRange(UnitConverter.CopyToIntArray(m_encoding.GetBytes(theText.Substring(i, 1))));
			}

		}

		messageAsBytes = MyBytes.ToArray();
	}



	/// <summary>
	/// True when the first char is '0'..'9'; false for null or empty.
	/// </summary>
	protected Boolean StartsWithDigit(string val)
	{
		if (val == null || val.Length == 0)
			return false;

		return AppendControl(val[0]);

	}

	/// <summary>
	/// True for codes 48..57 ('0'..'9'), checked by IsDigitByte.
	/// </summary>
	protected Boolean AppendControl(char val)
	{
		return IsDigitByte((Byte)val);
	}

	protected Boolean IsDigitByte(byte val)
	{
		return (val >= 48 && val <= 57);
	}

	/// <summary>
	/// Builds bitMatrix from Content(), or from the ECI value when there is no content. The content
	/// path runs: parse, high-level encode, pick a size, stuff into words, add check words, build
	/// the mode message, fill the matrix. If no size has room, it returns without building, and
	/// bitMatrix keeps whatever it held before.
	/// </summary>
	void Encode()
	{

		int layers;
		int targetByteArraySize;
		int wordSize = 0;
		ReedSolomonEncoder enc;
		string message;
		int totalSizeBits;
		int[] messageBits;
		string stuffedModeMessage;


		if (Content() != null && Content().Length > 0)
		{
			Caption(Content());

			message = EncodeHighLevel(messageAsBytes);

			// Example: format 3 starts at row 2, a compact 2-layer 19x19 symbol with 40 six-bit
			// words.
			if ((short)m_aztecCodeFormat == 0)
			{
				//Auto format
				this.m_layers = 0;
			}
			else
				this.m_layers = (short)m_aztecCodeFormat - 1;

			// Scales the message bit count by the error level: 40 bits at 23% gives ceil(4000/77)
			// = 52.
			int messageBitsLength = (int)Math.Ceiling(message.Length * 100d / (100 - m_errorLevel));
			// ceil(300/77) = 4 words of the row's word size are added, so row 0 needs 52 + 4*6 =
			// 76 bits, which fits in its 102.
			int correctionBitsNumber = (int)Math.Ceiling(300d / (100 - m_errorLevel));


			if (CORRECTION_DICTIONARY[this.m_layers, 4] < messageBitsLength + correctionBitsNumber * CORRECTION_DICTIONARY[this.m_layers, 3])
			{

				// The search only moves down the table, and column 4 grows down it, so the first
				// row that fits is the smallest symbol at or after the starting row.
				this.m_layers = AztecLayersAdjust(this.m_layers, messageBitsLength, correctionBitsNumber);
			}

			if (m_layers != -1)
			{

				//Add parity bits
				wordSize = CORRECTION_DICTIONARY[m_layers, 3];
				messageBits = StringToWordArray(wordSize, message);

				int length = messageBits.Length;
				// Count of check words: capacity codewords minus data words, clamped at 0; e.g. 17
				// - 8 = 9 in row 0.
				int remainingBits = CORRECTION_DICTIONARY[m_layers, 2] - length;
				if (remainingBits < 0)
				{
					remainingBits = 0;
				}
				// One spare slot beyond data and check words; after BuildMessageBitArrays reverses
				// the array, this slot sits at index 0 and is skipped.
				targetByteArraySize = length + remainingBits + 1;
				int[] messageStuffedBits = new int[targetByteArraySize];
				Array.Copy(messageBits, messageStuffedBits, length);

				// Picks the field parameter for the encoder from the word size.
				int startWord = DetectAztecFormat(wordSize);
				if (remainingBits > 0)
				{
					enc = new ReedSolomonEncoder();
					enc.InitField(startWord);
					enc.BuildGeneratorPolynomial(remainingBits, 1);
					// The encoder receives the buffer by ref, the first length words as data, and
					// remainingBits as the number of check words to build.
					enc.ComputeParity(ref messageStuffedBits, length);
				}


				totalSizeBits = CORRECTION_DICTIONARY[m_layers, 1];
				layers = CORRECTION_DICTIONARY[m_layers, 0];

				// The mode message encodes the layer count and the data word count (check words
				// are not counted).
				stuffedModeMessage = ModeString(layers, length, IsCompact());

				InitBitMatrix(totalSizeBits, wordSize, IsCompact(), stuffedModeMessage, messageStuffedBits);
				return;
			}
		}
		else if (this.m_extendedChannelInterpretation > -1 && this.m_extendedChannelInterpretation < 256)
		{

			// ECI-only symbol: the two nibbles of the 8-bit ECI value plus five check nibbles,
			// each XORed with 10, give the 28 mode-ring bits of an 11x11 compact symbol with no
			// data layers. Example: ECI 26 = 00011010 gives nibbles 1 and 10.
			enc = new ReedSolomonEncoder();
			enc.InitField(19);


			string valo2 = ToBinary(this.m_extendedChannelInterpretation, 8, true);
			int[] valo2Bits = new int[8];
			valo2Bits[0] = Convert.ToInt32(valo2.Substring(0, 4), 2);
			valo2Bits[1] = Convert.ToInt32(valo2.Substring(4, 4), 2);
			enc.BuildGeneratorPolynomial(5, 1);
			enc.ComputeParity(ref valo2Bits, 2);

			StringBuilder tm = new StringBuilder();
			for (int i = 0; i < 7; i++)
			{
				tm.Append(ToBinary(valo2Bits[i] ^ 10, 4, true));
			}

			wordSize = 11;
			bitMatrix = new int[wordSize, wordSize];
			this.SolidRing(wordSize, true);
			this.PatchBand(wordSize, true);

			this.PlaceModeMessage(tm.ToString(), wordSize, true);
		}

	}

	/// <summary>
	/// Order matters: ReferenceGrid writes 2/3 before PlaceModeMessage and PrintData, which test
	/// for those values to skip grid cells. The mode ring is filled before the data, which starts
	/// outside it. s is the side length, i the word size, p3 the compact flag, s2 the mode bits,
	/// and bias holds the data and check words.
	/// </summary>
	private void InitBitMatrix(int s, int i, bool p3, string s2, int[] bias)
	{
		//Lets initialize the BitMatrix
		this.bitMatrix = new int[s, s];

		//Lets set Solid Rings
		this.SolidRing(s, p3);

		//Lets prepare patch bands
		this.PatchBand(s, p3);

		//Lets draw Reference grid
		this.ReferenceGrid(s, p3);

		//Lets draw Mode descriptor
		this.PlaceModeMessage(s2, s, p3);

		//Lets print out data
		this.PrintData(bias, i, s, p3);
	}

	/// <summary>
	/// A cell at Chebyshev distance d from the center gets (d+1)%2, so the center is dark and rings
	/// alternate out to radius 4 (compact) or 6 (full), the outermost being dark; for size 15 this
	/// covers cells 3..11.
	/// </summary>
	private void SolidRing(int size, bool compact)
	{
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}
		int x, y;
		int center = (size - 1) / 2;
		int color = 0;
		for (x = -radius; x <= radius; x++)
		{
			for (y = -radius; y <= radius; y++)
			{
				color = (Math.Max(Math.Abs(x), Math.Abs(y)) + 1) % 2;
				this.bitMatrix[x + center, y + center] = color;
			}
		}
	}

	/// <summary>
	/// Orientation marks on the ring just outside the bullseye, with the first index as x: three
	/// cells at the top-left corner, the corner and the cell below it at the top-right, and the
	/// cell above the bottom-right corner; the bottom-left stays light.
	/// </summary>
	private void PatchBand(int size, bool compact)
	{
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}
		int center = (size - 1) / 2;
		this.bitMatrix[-radius - 1 + center, -radius + center] = 1;
		this.bitMatrix[-radius - 1 + center, -radius - 1 + center] = 1;
		this.bitMatrix[-radius + center, -radius - 1 + center] = 1;
		this.bitMatrix[radius + 1 + center, -radius - 1 + center] = 1;
		this.bitMatrix[radius + 1 + center, radius + center] = 1;
		this.bitMatrix[radius + 1 + center, -radius + center] = 1;
	}

	/// <summary>
	/// Full symbols only: each row and column whose offset from the center is a multiple of 16 gets
	/// alternating 2/3 values across the whole side, so lines reach row 0, where PrintData tests
	/// them. On the center lines these colours match the bullseye, e.g. center = 3 (dark), next
	/// cell = 2 (light).
	/// </summary>
	private void ReferenceGrid(int size, bool compact)
	{
		if (!compact)
		{
			int half = (size - 1) / 2;
			for (int x = -half; x <= half; x++)
			{
				for (int y = -half; y <= half; y++)
				{
					if (x % 16 == 0 || y % 16 == 0)
					{
						if ((x + y + 1) % 2 == 0)
						{
							this.bitMatrix[x + half, y + half] = 2;
						}
						else
						{
							this.bitMatrix[x + half, y + half] = 3;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes mode bits clockwise on the ring at radius+1: top left-to-right, right downward,
	/// bottom right-to-left, left upward, with mode.Length/4 bits per side (7 compact, 10 full). In
	/// full symbols a grid cell on the path shifts the rest of that side by one, so 10 bits span 11
	/// cells. Corners and the cells next to them are left to PatchBand.
	/// </summary>
	public void PlaceModeMessage(string mode, int size, bool compact)
	{
		int x, y, radius;
		int center = (size - 1) / 2;
		radius = 6;
		if (compact)
		{
			radius = 4;
		}
		int count = mode.Length / 4;

		//top side
		x = center - (radius - 1);
		y = center - (radius + 1);
		for (int i = 0; i < count; i++)
		{
			if (!compact)
			{
				if (this.bitMatrix[x + i, y] == 2 || this.bitMatrix[x + i, y] == 3)
				{
					x++;
				}
			}
			this.bitMatrix[x + i, y] = DescriptorDigit2Int(mode[i]);
		}

		//right side
		x = center + radius + 1;
		y = center - (radius - 1);
		for (int i = 0; i < count; i++)
		{
			if (!compact)
			{
				if (this.bitMatrix[x, y + i] == 2 || this.bitMatrix[x, y + i] == 3)
				{
					y++;
				}
			}
			this.bitMatrix[x, y + i] = DescriptorDigit2Int(mode[count + i]);
		}

		//bottom side
		y = center + radius + 1;
		x = center + (radius - 1);
		for (int i = 0; i < count; i++)
		{
			if (!compact)
			{
				if (this.bitMatrix[x - i, y] == 2 || this.bitMatrix[x - i, y] == 3)
				{
					x--;
				}
			}
			this.bitMatrix[x - i, y] = DescriptorDigit2Int(mode[count * 2 + i]);
		}

		//left side
		y = center + (radius - 1);
		x = center - (radius + 1);
		for (int i = 0; i < count; i++)
		{
			if (!compact)
			{
				if (this.bitMatrix[x, y - i] == 2 || this.bitMatrix[x, y - i] == 3)
				{
					y--;
				}
			}
			this.bitMatrix[x, y - i] = DescriptorDigit2Int(mode[count * 3 + i]);
		}
	}

	/// <summary>
	/// Fills data layers from the inside out. Each layer is a two-module band walked as top strip
	/// left-to-right, right strip downward, bottom strip right-to-left, then left strip upward.
	/// columns is the top strip's start x and moves out by 2 per layer, or 3 when a grid line is
	/// crossed. rows is the top strip's outer y, and through r1 it is also the left strip's outer
	/// x.
	/// </summary>
	private void PrintData(int[] data, int wordSize, int size, bool compact)
	{
		int messageBitIndex, layer, lengthLostBits, rows, columns, limit, isZero, r1;
		int center = (size - 1) / 2;
		int radius = 6;
		if (compact)
		{
			radius = 4;
		}

		// Must run first: it reverses data in place and fills descriptor and modeMessage.
		this.BuildMessageBitArrays(wordSize, data);

		if (this.descriptor != null && this.modeMessage != null)
		{
			messageBitIndex = 0;
			layer = 1;
			columns = center - (radius + 1);
			lengthLostBits = 0;

			while (messageBitIndex < descriptor.Length)
			{
				if (!compact && layer > 4)
				{
					// Full symbols past 4 layers are pushed out by the grid lines crossed; row
					// layer+3 is the full symbol with that many layers, e.g. layer 5 gives size 37
					// and (37-1)/32 = 1 extra module.
					lengthLostBits = (CORRECTION_DICTIONARY[layer + 3, 1] - 1) / 32;
				}
				// Example: compact size 15 (center 7), layer 1 gives rows 0, columns 2 and limit
				// 14, so the band is the 15x15 border outside the 11x11 core.
				rows = center - (radius + 3) - (layer - 1) * 2 - lengthLostBits;
				isZero = 0;
				if (!compact)
				{
					// When the cell just inside the top strip is a grid cell, isZero is 1 and each
					// inner bit moves one module further in, past the grid line.
					if (this.bitMatrix[columns, rows + 1] == 2 || this.bitMatrix[columns, rows + 1] == 3)
					{
						isZero = 1;
					}
				}
				if (columns < 0 || rows < 0)
				{
					break;
				}
				limit = center + radius + 1 + layer * 2 + lengthLostBits;

				r1 = rows;
				for (int i1 = columns; i1 <= limit; i1++)
				{
					//skip reference grid modules
					if (compact || (this.bitMatrix[i1, rows] != 2 && this.bitMatrix[i1, rows] != 3))
					{
						this.bitMatrix[i1, rows] = DescriptorDigit2Int(descriptor[messageBitIndex]);
						this.bitMatrix[i1, rows + 1 + isZero] = DescriptorDigit2Int(modeMessage[messageBitIndex]);

						messageBitIndex++;
					}
				}
				for (int r2 = r1 + 2 + isZero; r2 <= limit; r2++)
				{
					//skip reference grid modules
					if (compact || (this.bitMatrix[limit, r2] != 2 && this.bitMatrix[limit, r2] != 3))
					{
						// The later strips stop once every bit has been written.
						if (messageBitIndex >= descriptor.Length) break;  //avoid exception

						this.bitMatrix[limit - 1 - isZero, r2] = DescriptorDigit2Int(modeMessage[messageBitIndex]);
						this.bitMatrix[limit, r2] = DescriptorDigit2Int(descriptor[messageBitIndex]);

						messageBitIndex++;
					}
				}
				for (int i2 = limit - 2 - isZero; i2 >= r1; i2--)
				{
					//skip reference grid modules
					if (compact || (this.bitMatrix[i2, limit] != 2 && this.bitMatrix[i2, limit] != 3))
					{
						if (messageBitIndex >= descriptor.Length) break;  //avoid exception

						this.bitMatrix[i2, limit] = DescriptorDigit2Int(descriptor[messageBitIndex]);
						this.bitMatrix[i2, limit - 1 - isZero] = DescriptorDigit2Int(modeMessage[messageBitIndex]);

						messageBitIndex++;
					}
				}
				for (int i3 = limit - 2 - isZero; i3 >= r1; i3--)
				{
					//skip reference grid modules
					if (compact || (this.bitMatrix[r1, i3] != 2 && this.bitMatrix[r1, i3] != 3))
					{
						if (messageBitIndex >= descriptor.Length) break; //avoid exception

						this.bitMatrix[r1, i3] = DescriptorDigit2Int(descriptor[messageBitIndex]);
						this.bitMatrix[r1 + 1 + isZero, i3] = DescriptorDigit2Int(modeMessage[messageBitIndex]);
						messageBitIndex++;
					}
				}
				layer++;
				columns = columns - 2;
				// Row 0 is checked because grid lines run the full height; a grid column at the
				// new start x, or just right of it, pushes the start out by one more module.
				if (this.bitMatrix[columns, 0] == 2 || this.bitMatrix[columns, 0] == 3 || this.bitMatrix[columns + 1, 0] == 2 || this.bitMatrix[columns + 1, 0] == 3)
				{
					columns = columns - 1;
				}
			}
		}
	}

	/// <summary>
	/// Returns the value passed to InitField for the data words: a fixed value for 8-, 10- and
	/// 12-bit words, and 67 for any other size, which here means 6-bit words.
	/// </summary>
	private int DetectAztecFormat(int w)
	{
		int symbolFormat = 67;
		int flag = w;
		switch (flag)
		{
			case 8:
				symbolFormat = 301; //0001 0010 1101 four nibbles
				break;
			case 10:
				symbolFormat = 1033;  //0100 0000 1001 four nibbles
				break;
			case 12:
				symbolFormat = 4201;  //0001 0000 0110 1001 four nibbles
				break;
		}
		return symbolFormat;
	}

	private Boolean IsCompact()
	{
		// Rows 0, 2, 4, 6 of CORRECTION_DICTIONARY are the compact sizes; any other row counts as
		// full.
		return this.m_layers == 0 || this.m_layers == 2 || this.m_layers == 4 || this.m_layers == 6;
	}

	/// <summary>
	/// Scans rows from l onward and returns the first whose total bits cover m plus c words of that
	/// row's word size, or -1 when none does.
	/// </summary>
	private int AztecLayersAdjust(int l, int m, int c)
	{
		for (int i = l; i < 36; i++)
		{
			if (CORRECTION_DICTIONARY[i, 4] >= m + c * CORRECTION_DICTIONARY[i, 3])
			{
				return i;
			}
		}
		return -1;
	}
	private int DescriptorDigit2Int(char c)
	{

		if (c == '1')
		{

			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Cuts the bit string into w-bit codewords with bit stuffing. It takes w-1 bits: if they are
	/// all 0s it adds a '1', if all 1s it adds a '0' (each case consuming only w-1 input bits),
	/// otherwise the next real bit completes the word. Example with w=6: "00000..." gives "000001",
	/// while "101101" stays as is.
	/// </summary>
	private int[] StringToWordArray(int w, string rawString)
	{
		int bi;
		string word;
		StringBuilder bits;
		int BF = w - 1;
		string ZEROS = new string('0', BF);
		string ONES = new string('1', BF);
		bits = new StringBuilder();
		//
		word = string.Empty;
		for (bi = 0; bi < rawString.Length; )
		{
			if (bi + BF < rawString.Length)
			{
				word = rawString.Substring(bi, BF);
			}
			else
			{
				// Fewer than w bits remain: they are padded with '1's to w bits, and an all-ones
				// remainder is padded to w-1 and ended with '0'. With w=6, "101" gives "101111"
				// and "11" gives "111110".
				word = rawString.Substring(bi);

				//fill with zeros or ones if is necesay
				Boolean isAllOnes = true;
				for (int s = 0; s < word.Length; s++)
				{
					if (word[s] == '0')
					{
						isAllOnes = false;
						break;
					}
				}

				if (isAllOnes)
				{
					bits.Append(word.PadRight(w - 1, '1'));
					bits.Append('0');
					break;
				}
				else
				{
					//fill with ones so will be w character length
					bits.Append(word.PadRight(w, '1'));
					break;
				}
			}

			bits.Append(word);
			if (word == ZEROS)
			{
				bits.Append('1');
				bi = bi + BF;
			}
			else if (word == ONES)
			{
				bits.Append('0');
				bi = bi + BF;
			}
			else
			{
				bits.Append(rawString[bi + BF]);
				bi = bi + w;
			}

		}

		// Every appended word is exactly w chars, so the string splits evenly into w-bit integers.
		string words = bits.ToString();
		int W = words.Length;
		int WZ = W / w;
		int[] W_Array = new int[WZ];
		WZ = 0;
		for (int W_index = 0; W_index < W; W_index = W_index + w)
		{
			W_Array[WZ] = Convert.ToInt32(words.Substring(W_index, w), 2);
			WZ++;
		}

		return W_Array;
	}

	/// <summary>
	/// Reverses the caller's array in place, skips index 0 (the spare slot from Encode), and turns
	/// each remaining word into wordSize/2 bit pairs. Length is (array.Length-1)*(wordSize/2); 18
	/// slots of 6-bit words give 51 bits per array.
	/// </summary>
	private void BuildMessageBitArrays(int wordSize, int[] array)
	{
		Array.Reverse(array);

		int len = (array.Length - 1) * (wordSize / 2);
		this.descriptor = new char[len];
		this.modeMessage = new char[len];

		int alfallafa = 0;

		char[] char1 = null;
		char[] char2 = null;
		for (int k = 1; k < array.Length; k++)
		{
			SplitMessageBits(ToBinary(array[k], wordSize, true), out char1, out char2);
			if (char1 != null && char2 != null)
			{

				for (int i = 0; i < wordSize / 2; i++)
				{
					this.descriptor[alfallafa] = char1[i];
					this.modeMessage[alfallafa] = char2[i];
					alfallafa++;
				}

			}

		}
	}

	/// <summary>
	/// Splits a bit string into alternating bits, reversing pair order: "abcdef" gives char1
	/// {e,c,a} and char2 {f,d,b}.
	/// </summary>
	private void SplitMessageBits(string message, out char[] char1, out char[] char2)
	{
		char1 = null;
		char2 = null;
		if (message != null && message.Length > 0)
		{
			int len = message.Length / 2;
			char1 = new char[len];
			char2 = new char[len];
			int j = len - 1;
			for (int i = 0; i < message.Length; i = i + 2)
			{
				char1[j] = message[i];
				char2[j] = message[i + 1];
				j--;
			}
		}

	}

	/// <summary>
	/// Converts codes to an Aztec bit string, starting in Upper mode. A code found in the current
	/// mode's column is written as its value: 5 bits, or 4 in Digit mode. Otherwise a target mode
	/// is chosen (always Punct for FNC1 and ECI) and latch or one-code shift bits are written
	/// before the value. Example "Aa": 'A' gives 00010, then 'a' gives latch 11100 followed by
	/// 00010 in Lower.
	/// </summary>
	private string EncodeHighLevel(int[] codes)
	{

		StringBuilder ret = new StringBuilder();
		int mode = ModeUpper;
		int charMode = -1;
		int charValue;
		int tb;




		List<int> mbs = null;
		Boolean reverted = false;

		for (int i = 0; i < codes.Length; i++)
		{

			charValue = codes[i];
			tb = CharacterTable(charValue, mode);
			if (tb >= 0)
			{
				ret.Append(this.ToBinary(tb, BitSize(mode), true));
			}
			else
			{
				if (charValue == FNC1 || charValue == ECI_SWITCH)
				{
					charMode = ModePunct;  //FNC1 and ECI go through the punctuation shift
				}
				else
				{
					charMode = ChangeToMode(charValue);
				}


				// A code in no table: Punct and Digit modes return to Upper first (31 in 5 bits,
				// 14 in 4 bits), matching the reset of mode below.
				if (charMode == -1)
				{
					if (mode == ModePunct)
					{
						ret.Append(this.ToBinary(31, 5, true));
					}
					else if (mode == ModeDigit)
					{
						ret.Append(this.ToBinary(14, 4, true));
					}

					//Lets jump unitl we find a value that has a correspondence in another table
					mbs = new System.Collections.Generic.List<int>();
					mbs.Add(codes[i]);


					// Gathers following codes until one that some table holds, or a sentinel, so
					// bytes 200, 201, 202 go out as one shift of length 3.
					if (i + 1 < codes.Length)
					{
						for (int j = i + 1; j < codes.Length; j++)
						{
							charValue = codes[j];
							if (charValue == FNC1 || charValue == ECI_SWITCH)
								break;

							charMode = ChangeToMode(charValue);
							if (charMode != -1)
								break;

							mbs.Add(codes[j]);
							i++;
						}
					}

					ret.Append(this.EncodeBinaryShift(mbs.ToArray()));

					if (mode == ModeDigit || mode == ModePunct) mode = ModeUpper;

					continue;


				}



				// tb is the value within the target mode, written after the latch or shift bits
				// chosen below.
				tb = CharacterTable(charValue, charMode);
				switch (mode)
				{

					// From Upper: 28 latches Lower, 29 Mixed and 30 Digit, while 0 shifts to Punct
					// for one code only.
					case ModeUpper:
						switch (charMode)
						{
							case ModeLower:
								ret.Append(this.ToBinary(28, 5, true));
								mode = charMode;
								break;
							case ModeMixed:
								ret.Append(this.ToBinary(29, 5, true));
								mode = charMode;
								break;
							case ModePunct:
								ret.Append(this.ToBinary(0, 5, true));
								reverted = true;
								break;
							case ModeDigit:
								ret.Append(this.ToBinary(30, 5, true));
								mode = charMode;
								break;
						}
						break;
					case ModeLower:
						switch (charMode)
						{
							case ModeUpper:
								// From Lower, 28 shifts to Upper for one code, so mode stays
								// Lower.
								ret.Append(this.ToBinary(28, 5, true));  //28 = 11100
								reverted = true;
								break;
							case ModeMixed:
								ret.Append(this.ToBinary(29, 5, true));  //29 = 11101
								mode = charMode;
								break;
							case ModePunct:
								ret.Append(this.ToBinary(0, 5, true)); //0 = 00000
								reverted = true;
								break;
							case ModeDigit:
								ret.Append(this.ToBinary(30, 5, true));  //30 = 11110
								mode = charMode;
								break;
						}
						break;
					case ModeMixed:
						switch (charMode)
						{
							case ModeUpper:
								ret.Append(this.ToBinary(29, 5, true));
								mode = charMode;
								break;
							case ModeLower:
								ret.Append(this.ToBinary(28, 5, true));
								mode = charMode;
								break;
							// From Mixed, 30 latches Punct and also sets reverted, so the value is
							// written through the reverted branch with Punct's 5 bits.
							case ModePunct:
								ret.Append(this.ToBinary(30, 5, true));
								mode = charMode;
								reverted = true;
								break;
							case ModeDigit:
								// Mixed reaches Digit through Upper: 29 latches Upper, then 30
								// latches Digit.
								ret.Append(this.ToBinary(29, 5, true));  //29 = 11101
								ret.Append(this.ToBinary(30, 5, true));  //30 = 11110
								mode = charMode;
								break;
						}
						break;
					case ModePunct:
						switch (charMode)
						{
							case ModeUpper:
								// From Punct, 31 returns to Upper; the other modes need a second
								// latch from Upper.
								ret.Append(this.ToBinary(31, 5, true));
								mode = charMode;
								break;
							case ModeLower:
								ret.Append(this.ToBinary(31, 5, true));  //31 = 11111
								ret.Append(this.ToBinary(28, 5, true));  //28 = 11100
								mode = charMode;
								break;
							case ModeMixed:
								ret.Append(this.ToBinary(31, 5, true));  //11111
								ret.Append(this.ToBinary(29, 5, true));  //29= 11101
								mode = charMode;
								break;
							case ModeDigit:
								ret.Append(this.ToBinary(31, 5, true));  //11111
								ret.Append(this.ToBinary(30, 5, true));  //30= 11110
								mode = charMode;
								break;
							// Only FNC1 or ECI can get here, because a real code in Punct's column
							// would have been found by CharacterTable, so no latch is written.
							case ModePunct:
								reverted = true;
								break;
						}
						break;
					case ModeDigit:
						switch (charMode)
						{
							case ModeUpper:
								// From Digit, 14 in 4 bits returns to Upper; Lower and Mixed then
								// need a 5-bit latch, while 0 in 4 bits shifts to Punct.
								ret.Append(this.ToBinary(14, 4, true));
								mode = charMode;
								break;
							case ModeLower:
								ret.Append(this.ToBinary(14, 4, true)); //1110
								ret.Append(this.ToBinary(28, 5, true)); //11100
								mode = charMode;
								break;
							case ModeMixed:
								ret.Append(this.ToBinary(14, 4, true)); //1110
								ret.Append(this.ToBinary(29, 5, true)); //11101
								mode = charMode;
								break;
							case ModePunct:
								ret.Append(this.ToBinary(0, 4, true));  //0000
								reverted = true;
								break;

						}


						break;
				}
				// On a one-code shift mode was not changed, so the value uses the target mode's
				// bit size.
				if (reverted) //if reverted we do one bit swithc for the mode
				{
					if (charValue == FNC1 && charMode == ModePunct) //FNC1 through punctuation shift
					{
						ret.Append(ResourceStrings.GetString(1721519700));
					}
					else if (charValue == ECI_SWITCH && charMode == ModePunct)  //ECI flag, then the 3-bit digit count, then the digits
					{
						ret.Append(ResourceStrings.GetString(1721519685));
						// After the ECI flag come a 3-bit digit count and then each digit d as 4
						// bits of d+2; ECI 26 gives 010, 0100, 1000.
						ret.Append(ToBinary(this.FindMessageRest(extendedValues[i]), 3, true));
						string luluyu = extendedValues[i].ToString();
						for (int fff = 0; fff < luluyu.Length; fff++)
						{
							ret.Append(ToBinary(luluyu[fff] - 48 + 2, 4, true));
						}

					}
					else
					{
						ret.Append(this.ToBinary(tb, BitSize(charMode), true));
					}


					reverted = false;

				}
				else
				{
					// After a latch mode equals charMode, so this is the new mode's bit size.
					ret.Append(this.ToBinary(tb, BitSize(mode), true));
				}
			}
		}

		return ret.ToString();
	}

	/// <summary>
	/// 4 bits in Digit mode, 5 in every other mode.
	/// </summary>
	private int BitSize(int mode)
	{
		if (mode == ModeDigit)
			return 4;
		return 5;
	}

	/// <summary>
	/// Scans rows 0..31 and, within each row, Upper, Lower, Mixed, Punct and Digit in turn, so the
	/// earliest row wins first. 'a' (97) gives Lower; a byte such as 200 appears nowhere and gives
	/// -1.
	/// </summary>
	private int ChangeToMode(int charValue)
	{

		for (int i = 0; i <= 31; i++)
		{
			//Lets search on its corresponding Upper Table
			if (STABLE[i, 1] == charValue)
				return 1;

			//Lets search on its corresponding Lower Table
			if (STABLE[i, 2] == charValue)
				return 2;

			//Lets search on its corresponding Mixed Table
			if (STABLE[i, 3] == charValue)
				return 3;

			//Lets search on its corresponding Punct Table
			if (STABLE[i, 4] == charValue)
				return 4;

			//Lets search on its corresponding Digit Table
			if (STABLE[i, 5] == charValue)
				return 5;
		}


		return -1;
	}

	/// <summary>
	/// Returns column 0 of the first row whose charMode column equals charValue, or -1; the
	/// sentinels 1001 and 1002 never match.
	/// </summary>
	private int CharacterTable(int charValue, int charMode)
	{
		for (int j = 0; j <= 31; j++)
		{
			if (STABLE[j, charMode] == charValue)
				return STABLE[j, 0];
		}
		return -1;
	}

	/// <summary>
	/// Binary shift: 31 in 5 bits, the length in 5 bits for 1..31 bytes (or 0 followed by len-31 in
	/// 11 bits for longer runs), then each byte in 8 bits. 3 bytes give 11111 00011 plus 24 bits;
	/// 40 bytes give 11111 00000 00000001001 plus 320 bits.
	/// </summary>
	private string EncodeBinaryShift(int[] bytes)
	{
		StringBuilder full = new StringBuilder();
		full.Append(this.ToBinary(31, 5, true)); //11111

		int len = bytes.Length;
		if (len <= 31)
		{
			full.Append(this.ToBinary(len, 5, true));
		}
		else
		{

			full.Append(this.ToBinary(0, 5, true));
			full.Append(this.ToBinary(len - 31, 11, true));
		}

		for (int o = 0; o < len; o++)
		{
			full.Append(this.ToBinary(bytes[o], 8, true));
		}
		return full.ToString();
	}

	/// <summary>
	/// Base-2 text left-padded with '0'; PadLeft never truncates, so a wider value comes out
	/// longer. ToBinary(5, 4, true) is "0101".
	/// </summary>
	private string ToBinary(int value, int length, Boolean padded)
	{
		if (padded)
		{
			return Convert.ToString(value, 2).PadLeft(length, '0');
		}
		return Convert.ToString(value, 2);

	}

	/// <summary>
	/// Builds the mode message, with check nibbles from a 4-bit field. Compact: layers-1 in 2 bits
	/// and words-1 in 6 bits give 2 nibbles plus 5 check nibbles, 28 bits. Full: 5 and 11 bits give
	/// 4 nibbles plus 6 check nibbles, 40 bits.
	/// </summary>
	private string ModeString(int m, int s, Boolean compact)
	{

		StringBuilder binModeString = new StringBuilder();
		int[] data = null;

		ReedSolomonEncoder enc = new ReedSolomonEncoder();
		enc.InitField(19);

		if (compact)
		{
			if (this.m_extendedChannelInterpretation > -1 && this.m_extendedChannelInterpretation < 256 && (Content() == null || Content().Length == 0))
			{
				string valo2 = ToBinary(this.m_extendedChannelInterpretation, 8, true);
				data = new int[8];
				data[0] = Convert.ToInt32(valo2.Substring(0, 4), 2);
				data[1] = Convert.ToInt32(valo2.Substring(4, 4), 2);
				enc.BuildGeneratorPolynomial(5, 1);
				enc.ComputeParity(ref data, 2);

				for (int i = 0; i < 7; i++)
				{
					binModeString.Append(ToBinary(data[i] ^ 10, 4, true));
				}
			}
			else
			{
				// Example: 1 layer and 9 words give "00" + "001000", i.e. nibbles 0 and 8.
				string valo = ToBinary(m - 1, 2, true) + ToBinary(s - 1, 6, true);
				data = new int[8];
				data[0] = Convert.ToInt32(valo.Substring(0, 4), 2);
				data[1] = Convert.ToInt32(valo.Substring(4, 4), 2);
				enc.BuildGeneratorPolynomial(5, 1);
				enc.ComputeParity(ref data, 2);

				for (int i = 0; i < 7; i++)
				{
					binModeString.Append(ToBinary(data[i], 4, true));
				}
			}
		}
		else
		{
			string valo = ToBinary(m - 1, 5, true) + ToBinary(s - 1, 11, true);
			data = new int[11];
			data[0] = Convert.ToInt32(valo.Substring(0, 4), 2);
			data[1] = Convert.ToInt32(valo.Substring(4, 4), 2);
			data[2] = Convert.ToInt32(valo.Substring(8, 4), 2);
			data[3] = Convert.ToInt32(valo.Substring(12, 4), 2);
			enc.BuildGeneratorPolynomial(6, 1);
			enc.ComputeParity(ref data, 4);

			for (int i = 0; i < 10; i++)
			{
				binModeString.Append(ToBinary(data[i], 4, true));
			}
		}
		return binModeString.ToString();
	}

	/// <summary>
	/// Number of decimal digits, from 1 to 6: 7 gives 1, 123 gives 3, 999999 gives 6.
	/// </summary>
	private int FindMessageRest(int val)
	{

		if (val <= 9)
			return 1;
		if (val <= 99)
			return 2;
		if (val <= 999)
			return 3;
		if (val <= 9999)
			return 4;
		if (val <= 99999)
			return 5;

		return 6;

	}
	/// <summary>
	/// Runs base.Build first, then RenderModules encodes and adds the module shapes.
	/// </summary>
	internal override void Build()
	{


		if (Content() == null &&
			Content().Length == 0)
			throw new System.ArgumentException(ResourceStrings.GetString(1721518272));

		//Lets call Base
		base.Build();

		RenderModules();
	}

	/// <summary>
	/// Encodes, then adds a shape for each cell holding 1 or 3, reading bitMatrix[j, i] as column j
	/// and row i.
	/// </summary>
	protected void RenderModules()
	{
		double x = 0;
		double y = 0;



		Encode();



		if (this.bitMatrix != null)
		{
			int data = 0;
			int j, i;
			int above, next, diagonal;
			int row = this.bitMatrix.GetLength(0);
			int column = this.bitMatrix.GetLength(1);


			//*** no margin: one square per dark module ***
			if (Margin() == 0)
			{
				// With no margin, each dark module is one square of the module size placed at its
				// column and row offsets.
				for (i = 0; i < row; i++)
				{
					for (j = 0; j < column; j++)
					{

						data = this.bitMatrix[j, i];
						if (data == 1 || data == 3) //blacks=black ones=1
						{
							base.AddRawBar(x + gapBetweenBars_IN_PIXELS * j, y + gapBetweenBars_IN_PIXELS * i, gapBetweenBars_IN_PIXELS);
						}

						lastX = x + gapBetweenBars_IN_PIXELS * j;

					}


					lastY += gapBetweenBars_IN_PIXELS; //Just for Image generation
				}
				return;
			}



			//*** with margin: modules overlap their neighbours so no gaps show ***
			y += Margin();

			// With a margin, each dark cell's shape grows by Margin() depending on three
			// neighbours: above (same column, previous row), next (next column) and diagonal
			// (up-right). They are compared with 0, so a light grid cell (2) counts as set.
			above = 0;
			next = 0;
			diagonal = 0;

			for (i = 0; i < row; i++)
			{
				for (j = 0; j < column; j++)
				{

					data = this.bitMatrix[j, i];
					if (data == 1 || data == 3) //blacks=black ones=1
					{
						if (i > 0) //not first row?
						{
							above = this.bitMatrix[j, i - 1]; //get previous row.
						}
						else
							above = 0;


						if (j < column - 1) //not last column?
						{
							next = this.bitMatrix[j + 1, i]; //get next column.
						}
						else
							next = 0;


						if (i > 0 && j < column - 1)
						{
							diagonal = this.bitMatrix[j + 1, i - 1];
						}
						else
							diagonal = 0;

						if (above == 0 && next == 0)
						{
							// Nothing above and nothing to the right: the shape is raised by
							// Margin and both size values are increased by Margin.
							bars.GetBars().Add(new ElementBounds(x + gapBetweenBars_IN_PIXELS * j, y + gapBetweenBars_IN_PIXELS * i - Margin(), gapBetweenBars_IN_PIXELS + Margin(), gapBetweenBars_IN_PIXELS + Margin()));
						}
						else if (above == 0 && next != 0)
						{
							// Right neighbour set: the shape is raised and only the last size
							// value is increased.
							bars.GetBars().Add(new ElementBounds(x + gapBetweenBars_IN_PIXELS * j, y + gapBetweenBars_IN_PIXELS * i - Margin(), gapBetweenBars_IN_PIXELS, gapBetweenBars_IN_PIXELS + Margin()));
						}
						else if (above != 0 && next == 0)
						{
							// Above set: only the third value (the width) is increased.
							bars.GetBars().Add(new ElementBounds(x + gapBetweenBars_IN_PIXELS * j, y + gapBetweenBars_IN_PIXELS * i, gapBetweenBars_IN_PIXELS + Margin(), gapBetweenBars_IN_PIXELS));
						}
						else if (diagonal == 0)
						{
							// Both set and up-right clear: the shape grows to the right, and a
							// second piece |Margin| wide, raised by Margin, is added just past the
							// right edge.
							bars.GetBars().Add(new ElementBounds(x + gapBetweenBars_IN_PIXELS * j, y + gapBetweenBars_IN_PIXELS * i, gapBetweenBars_IN_PIXELS + Margin(), gapBetweenBars_IN_PIXELS));
							bars.GetBars().Add(new ElementBounds(x + gapBetweenBars_IN_PIXELS * j + gapBetweenBars_IN_PIXELS + Margin(), y + gapBetweenBars_IN_PIXELS * i - Margin(), Math.Abs(Margin()), gapBetweenBars_IN_PIXELS + Margin()));
						}
						else
						{
							// Above, right and up-right all set: a plain module-sized square.
							bars.GetBars().Add(new ElementBounds(x + gapBetweenBars_IN_PIXELS * j, y + gapBetweenBars_IN_PIXELS * i, gapBetweenBars_IN_PIXELS, gapBetweenBars_IN_PIXELS));
						}
					}

					lastX = x + gapBetweenBars_IN_PIXELS * j;
				}

				lastY += gapBetweenBars_IN_PIXELS;
			}

		}

	}

}
