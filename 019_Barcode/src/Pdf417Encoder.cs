using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.Web.MVC.Barcode;

/// <summary>
/// This class provides the encoding logic to generate PDF-417 barcode symbologies. It supports the data compaction modes (Text, Binary and Numeric) and allows users to
/// control the adequate number of rows and columns for a given data.
/// </summary>
internal class Pdf417Encoder : BarcodeBase
{
	protected static int[][] ErrorCorrectionCoefficients;
	protected static int[][] ClusterTables;
	protected int RowCount;
	protected int ColumnCount;
	protected Pdf417CompactionType CompactionMode;
	private Pdf417ErrorCorrection _errorCorrection;
	protected double CurrentY;
	private bool _isTruncated;
	private int _dataCodewordCount;
	protected ArrayList Codewords;
	protected static string TextCompactionPattern;
	protected static string NumericCompactionPattern;
	internal static string MacroFileIdPattern;
	protected int SegmentIndex;
	protected int SegmentCount;
	protected Encoding TextEncoding;
	protected string MacroFileId = string.Empty;
	private double _aspectRatio = 0.5;
	protected string EncodingName = EmbeddedResourceStrings.GetString(821039510);
	private int _textSubMode = 1;

	/// <summary>
	/// Initializes a new instance of the Pdf417Encoder class.
	/// </summary>
	public Pdf417Encoder()
		: base()
	{
		TextEncoding = Encoding.GetEncoding(EmbeddedResourceStrings.GetString(821039510));
		CurrentY = 0d;
		RowCount = 0;
		ColumnCount = 0;
		CompactionMode = Pdf417CompactionType.Auto;
		_errorCorrection = Pdf417ErrorCorrection.Level2;
		_isTruncated = false;
	}

	/// <summary>
	/// Gets the name of the character encoding used to process data.
	/// </summary>
	public string GetEncodingName()
	{
		return EncodingName;
	}

	/// <summary>
	/// Sets the character encoding used to process data, by name or by code page.
	/// </summary>
	public void SetEncodingName(string value)
	{
		EncodingName = value;
		try
		{
			Encoding e = Encoding.GetEncoding(value);
			TextEncoding = e;
			return;
		}
		catch
		{
			try
			{
				//if fail to get encoding by name, try code page
				Encoding e = Encoding.GetEncoding(int.Parse(value));
				TextEncoding = e;
			}
			catch
			{
				// When the name is neither an encoding nor a code page number, the default is
				// used.
				TextEncoding = Encoding.GetEncoding(EmbeddedResourceStrings.GetString(821039510));
			}
		}
	}

	/// <summary>
	/// The number of rows to be represented by the barcode.
	/// </summary>
	public int GetRowCount()
	{
		return RowCount;
	}

	/// <summary>
	/// The number of rows to be represented by the barcode.
	/// </summary>
	/// <remarks>Values out of the range 3 to 90 are ignored and the number of rows is calculated.</remarks>
	public void SetRowCount(int value)
	{
		RowCount = value;
	}

	/// <summary>
	/// The number of columns to be represented by the barcode.
	/// </summary>
	public int GetColumnCount()
	{
		return ColumnCount;
	}

	/// <summary>
	/// The number of columns to be represented by the barcode.
	/// </summary>
	/// <remarks>Values out of the range 1 to 30 are ignored and the number of columns is calculated.</remarks>
	public void SetColumnCount(int value)
	{
		ColumnCount = value;
	}

	/// <summary>
	/// The error correction level of a PDF417 barcode.
	/// </summary>
	/// <returns>A member of the enum Pdf417ErrorCorrection. The default is set to Level2.</returns>
	public Pdf417ErrorCorrection GetErrorCorrection()
	{
		return _errorCorrection;
	}

	/// <summary>
	/// The error correction level of a PDF417 barcode.
	/// </summary>
	/// <param name="value">A member of the enum Pdf417ErrorCorrection. The default error correction level is set to Level2.</param>
	public void SetErrorCorrection(Pdf417ErrorCorrection value)
	{
		_errorCorrection = value;
	}

	/// <summary>
	/// Gets a value indicating the compaction type used to process data.
	/// </summary>
	/// <returns>A member of the enum Pdf417CompactionType. Default is set to Auto; the encoder will select the shortest encoding.</returns>
	public Pdf417CompactionType GetCompactionMode()
	{
		return CompactionMode;
	}

	/// <summary>
	/// Sets a value indicating the compaction type used to process data.
	/// </summary>
	/// <param name="value">A member of the enum Pdf417CompactionType.</param>
	public void SetCompactionMode(Pdf417CompactionType value)
	{
		CompactionMode = value;
	}

	/// <summary>
	/// Gets a value indicating whether the symbol is truncated.
	/// </summary>
	public bool GetIsTruncated()
	{
		return _isTruncated;
	}

	/// <summary>
	/// Sets a value indicating whether the symbol is truncated.
	/// </summary>
	public void SetIsTruncated(bool value)
	{
		_isTruncated = value;
	}

	public int GetRowCountRaw()
	{
		return RowCount;
	}

	public double GetAspectRatio()
	{
		return _aspectRatio;
	}

	public void SetAspectRatio(double value)
	{
		_aspectRatio = value;
	}

	public int GetSegmentIndex()
	{
		return SegmentIndex;
	}

	public void SetSegmentIndex(int index)
	{
		// Indices outside 0 to 99998 fall back to 0.
		if (index < 0 || index > 99998)
		{
			SegmentIndex = 0;
			return;
		}
		SegmentIndex = index;
	}

	public int GetSegmentCount()
	{
		return SegmentCount;
	}

	public void SetSegmentCount(int count)
	{
		// Counts above 99999 set 0, which turns macro output off.
		if (count > 99999)
		{
			SegmentCount = 0;
			return;
		}
		SegmentCount = count;
	}

	public string GetMacroFileId()
	{
		return MacroFileId;
	}

	public void SetMacroFileId(string value)
	{
		if (Regex.IsMatch(value, MacroFileIdPattern))
		{
			MacroFileId = value;
			return;
		}
		MacroFileId = EmbeddedResourceStrings.GetString(821040480);
	}

	/// <summary>
	/// Performs all pre-validations related with this barcode type.
	/// </summary>
	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!IsDataValidForCompaction(GetData()))
		{
			throw new BarcodeException(11000);
		}

		base.BuildGeometry();

		BuildRows();
	}

	public bool IsDataValidForCompaction(string str)
	{
		// Auto and binary accept any data; text and numeric must match their pattern in full.
		if (CompactionMode == 0 || CompactionMode == Pdf417CompactionType.Binary)
		{
			return true;
		}

		string patt = String.Empty;

		switch (CompactionMode)
		{
			case (Pdf417CompactionType.Text):
				patt = TextCompactionPattern;
				break;
			case (Pdf417CompactionType.Numeric):
				patt = NumericCompactionPattern;
				break;
		}

		return Regex.IsMatch(str, patt);
	}

	protected virtual void BuildRows()
	{
		CurrentY = 0d;
		// Each row is as tall as module width times the wide ratio.
		SetBarHeight(GetModuleWidth() * GetWideRatio());

		if (!EncodeCodewords())
			throw new BarcodeException(16000);

		int num = 0;
		for (int z = 1; z <= RowCount; ++z)
		{
			//set starting value
			SetCursorX(0d);

			AddPattern(EmbeddedResourceStrings.GetString(821053909), EmbeddedResourceStrings.GetString(821039381), GetBarHeight(), CurrentY);

			//left row indicator
			AddPattern(GetClusterCodeword(z, GetRowLeftIndicator(z)), EmbeddedResourceStrings.GetString(821039381), GetBarHeight(), CurrentY);

			for (int j = 0; j < ColumnCount; j++)
			{
				AddPattern(GetClusterCodeword(z, (int)Codewords[num]), EmbeddedResourceStrings.GetString(821039381), GetBarHeight(), CurrentY);
				num++;
			}

			// A truncated symbol leaves out the right indicator and draws a shorter stop pattern.
			if (!GetIsTruncated())
			{
				//right row indicator
				AddPattern(GetClusterCodeword(z, GetRowRightIndicator(z)), EmbeddedResourceStrings.GetString(821039381), GetBarHeight(), CurrentY);

				AddPattern(EmbeddedResourceStrings.GetString(821053924), EmbeddedResourceStrings.GetString(821042158), GetBarHeight(), CurrentY);
			}
			else
			{
				AddPattern(EmbeddedResourceStrings.GetString(821050755), EmbeddedResourceStrings.GetString(821054828), GetBarHeight(), CurrentY);
			}

			CurrentY += GetBarHeight();
		}
	}

	protected virtual bool EncodeCodewords()
	{
		if (GetData() != null && GetData().Length > 0)
		{
			Codewords = new ArrayList();

			// Encode the data.
			switch (CompactionMode)
			{
				case (Pdf417CompactionType.Text):
					Codewords.AddRange(EncodeText(GetData(), 1));
					break;
				case (Pdf417CompactionType.Numeric):
					Codewords.Add(902);
					Codewords.AddRange(EncodeNumeric(GetData(), false));
					break;
				case (Pdf417CompactionType.Binary):
					Codewords.AddRange(EncodeByteCompaction(GetData()));
					break;
				default:
					Codewords.AddRange(EncodeAuto(GetData(), 1));
					break;
			}

			int length, level, ahead, startSubset, rows, i;

			if (CompactionMode == Pdf417CompactionType.Auto)
			{
				ArrayList tmpCodeWird1 = new ArrayList();

				tmpCodeWird1.AddRange(Codewords);

				// Auto keeps the mixed encoding unless a single mode gives strictly fewer
				// codewords; text and numeric are tried only when the whole data matches their
				// pattern.
				foreach (Pdf417CompactionType currType in Enum.GetValues(typeof(Pdf417CompactionType)))
				{
					if (currType == Pdf417CompactionType.Auto) continue; //Skip the Auto

					Codewords.Clear();
					switch (currType)
					{
						case (Pdf417CompactionType.Text):
							if (!Regex.IsMatch(GetData(), TextCompactionPattern)) continue;
							Codewords.AddRange(EncodeText(GetData(), 1));
							break;
						case (Pdf417CompactionType.Numeric):
							if (!Regex.IsMatch(GetData(), NumericCompactionPattern)) continue;
							Codewords.Add(902);
							Codewords.AddRange(EncodeNumeric(GetData(), false));
							break;
						case (Pdf417CompactionType.Binary):
							Codewords.AddRange(EncodeByteCompaction(GetData()));
							break;
						default:
							continue;
					}

					if (Codewords.Count < tmpCodeWird1.Count)
					{
						tmpCodeWird1.Clear();
						tmpCodeWird1.AddRange(Codewords);
					}
				}

				Codewords.Clear();
				Codewords.AddRange(tmpCodeWird1);
			}

			// Rejects the data before sizing once it alone exceeds 925 codewords.
			if (Codewords.Count > 925)
				throw new BarcodeException(15000);

			length = Codewords.Count;

			level = GetErrorCorrectionCodewordCount(_errorCorrection);

			//Macro.
			if (SegmentCount > 0)
			{
				ahead = 0;
				// The running "ahead" is 3 for 928 plus the two index codewords.
				ahead = 3 + MacroFileId.Length / 3;
				// Only the final segment, where the index equals the count minus one, carries the
				// 922 terminator.
				if (SegmentCount == SegmentIndex + 1)
				{
					ahead++;
				}
				length = length + ahead;
			}

			//Determinate the number of rows and columns of symbol
			bool isBarcodeFixedSize = _aspectRatio == 0d;
			//parameter was not supplied by user or illegal parameter
			ColumnCount = (ColumnCount < 1 || ColumnCount > 30) ? 0 : ColumnCount;
			RowCount = (RowCount < 3 || RowCount > 90) ? 0 : RowCount;

			if (ColumnCount == 0 && RowCount == 0)
			{
				if (ColumnCount < 1 || ColumnCount > 30)
				{
					//if ratio was not supplied by user
					if (_aspectRatio == 0d) _aspectRatio = 0.5;
					ColumnCount = CalculateColumnCount(length, level, (double)GetModuleWidth(), (double)GetBarHeight());
				}

				//data codewords + error correction codewords + length descriptor
				startSubset = 1 + length + level;

				rows = startSubset / ColumnCount;
				if (startSubset % ColumnCount != 0) rows++;
				// A symbol has at least three rows, so small data still produces three.
				if (rows < 3) rows = 3;

				//if still greater than maximum - 90
				if (rows > 90)
				{
					// Columns are widened only when no aspect ratio was given; otherwise too many
					// rows is an error.
					if (isBarcodeFixedSize)
					{
						//Increase the columns to fit
						for (i = ColumnCount + 1; i <= 30; i++)
						{
							rows = startSubset / i;
							if (startSubset % i != 0) rows++;
							if (rows <= 90)
							{
								ColumnCount = i;
								break;
							}
							if (i == 30)
							{
								throw new BarcodeException(15000);
							}
						}
					}
					else
					{
						throw new BarcodeException(15000, EmbeddedResourceStrings.GetString(821053940));
					}
				}

				if (rows > RowCount)
				{
					RowCount = rows;
				}
			}
			else if (ColumnCount != 0 && RowCount == 0) //User only specify the columns
			{
				// One slot is added for the length descriptor; at least three rows are kept.
				RowCount = (int)Math.Ceiling((length + level + 1.0) / ColumnCount);
				if (RowCount < 3) RowCount = 3;
				if (RowCount > 90) throw new BarcodeException(15000);
			}
			else if (ColumnCount == 0 && RowCount != 0) //User only specify the rows
			{
				ColumnCount = (int)Math.Ceiling((length + level + 1.0) / RowCount);
				if (ColumnCount > 30) throw new BarcodeException(15000);
			}
			else if ((int)Math.Ceiling((length + level + 1.0) / ColumnCount) > RowCount)
			{
				throw new BarcodeException(15000, EmbeddedResourceStrings.GetString(821053775));
			}

			// The symbol holds at most 928 codewords in total.
			if (ColumnCount * RowCount > 928)
			{
				throw new BarcodeException(15000);
			}

			//Set columns, rows and ratio to inner properties
			GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039591), ColumnCount);
			GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039603), RowCount);
			GetLookupTable().Add(EmbeddedResourceStrings.GetString(821053569), _aspectRatio);

			// Data capacity is every cell minus the correction codewords; the length descriptor
			// counts itself.
			_dataCodewordCount = ColumnCount * RowCount - level;

			//length descriptor and pad codewords
			Codewords.Insert(0, _dataCodewordCount);
			// The 900 pad goes between the data and the macro block, so the macro codewords stay
			// last before correction.
			int append = _dataCodewordCount - length - 1;
			if (append > 0)
			{
				for (i = 0; i < append; i++)
				{
					Codewords.Add(900);
				}
			}

			if (SegmentCount > 0)
			{
				Codewords.Add(928);
				Codewords.AddRange(GetSegmentIndexCodewords());
				int[] fileIdCodewords = GetMacroFileIdCodewords();
				if (fileIdCodewords != null)
					Codewords.AddRange(fileIdCodewords);

				if (SegmentCount == SegmentIndex + 1)
					Codewords.Add(922);
			}

			//generate the error correction codewords
			int[] tmpInt = (int[])Codewords.ToArray(typeof(int));
			Codewords.AddRange(CalculateErrorCorrection(tmpInt, ErrorCorrectionCoefficients, GetErrorCorrectionCodewordCount(_errorCorrection), (int)_errorCorrection));

			return true;
		}

		return false;
	}

	private int CalculateColumnCount(int codeNum, int eccCount, double moduleWidth, double barHeight)
	{
		double ratio = _aspectRatio;
		// Solves a quadratic in the column count so the symbol's width to height matches
		// _aspectRatio; 73 and 34 count modules per row around the data columns, 17 per codeword.
		double temp = (-(73d * ratio - 4d) + Math.Pow(Math.Pow(73d * ratio - 4d, 2d) + 68d * ratio * ((codeNum + 1 + eccCount) * barHeight / moduleWidth), 0.5)) / (34d * ratio);

		// A ratio that yields half a column or less, negative included, still gives one column.
		if (temp <= 0.5) return 1; //columns must have at least 1
		return (int)Math.Round(temp, 0);
	}

	protected string GetClusterCodeword(int row, int value)
	{
		int cl = ClusterTables[GetCluster(row)][value];
		return cl.ToString();
	}

	private int GetCluster(int row)
	{
		// Rows cycle through clusters 0, 1 and 2; row 1 uses cluster 0 and row 4 uses it again.
		return (row - 1) % 3;
	}

	/// <summary>
	/// The left and right indicators carry rows, columns and the error level in a rotating order by
	/// cluster, each offset by 30 for every three-row group.
	/// </summary>
	private int GetRowLeftIndicator(int r)
	{
		int cluster = GetCluster(r);
		if (cluster == 0)
			return 30 * ((r - 1) / 3) + (RowCount - 1) / 3;
		if (cluster == 1)
			return 30 * ((r - 1) / 3) + (int)_errorCorrection * 3 + (RowCount - 1) % 3;
		if (cluster == 2)
			return 30 * ((r - 1) / 3) + (ColumnCount - 1);
		return 0;
	}

	private int GetRowRightIndicator(int r)
	{
		int cluster = GetCluster(r);
		if (cluster == 0)
			return 30 * ((r - 1) / 3) + (ColumnCount - 1);
		if (cluster == 1)
			return 30 * ((r - 1) / 3) + (RowCount - 1) / 3;
		if (cluster == 2)
			return 30 * ((r - 1) / 3) + (int)_errorCorrection * 3 + (RowCount - 1) % 3;
		return 0;
	}

	private int GetErrorCorrectionCodewordCount(Pdf417ErrorCorrection level)
	{
		double d = 2;
		// Level n needs 2^(n+1) correction codewords: Level0 gives 2 and Level2 gives 8.
		return (int)Math.Pow(d, (int)level + 1);
	}

	private bool IsText(byte text)
	{
		if (text >= 32 && text <= 126 || text == 9 || text == 10 || text == 13)
		{
			return true;
		}
		return false;
	}

	private bool IsNumeric(byte num)
	{
		if (num >= 48 && num <= 57)
		{
			return true;
		}
		return false;
	}

	private int SetTwoCharInt(int charA, int charB)
	{
		int first = charA;
		int result = first * 30;
		int second = charB;
		return result + second;
	}

	/// <summary>
	/// Text Compaction
	/// </summary>
	/// <param name="str">Data</param>
	/// <param name="sub">sub mode, 1:Upper 2:Lower 3:Mixed 4:Punctuation</param>
	/// <returns>Text compaction result</returns>
	protected int[] EncodeText(string str, int sub)
	{
		return EncodeText(GetStringBytes(str), sub);
	}

	protected int[] EncodeText(byte[] bytes, int sub)
	{
		ArrayList result = new ArrayList();
		int subMode = -1;
		int curSub = sub;

		for (int i = 0; i < bytes.Length; i++)
		{
			byte currByte = bytes[i];

			int textCode = TextCode(currByte, curSub);
			if (textCode >= 0)
			{
				result.Add(textCode);
				continue;
			}

			subMode = GetTextSubModeOfSingleByte(currByte);

			// A punctuation mark that is also a mixed character is shifted to punctuation when the
			// next byte stays in the current upper or lower submode, saving a latch back.
			if (subMode == 3)
			{
				//special for punctuation mode switching
				if (IsTextPunc(currByte) && (i + 1 < bytes.Length))
				{
					switch (curSub)
					{
						case 1:
							if (IsTextUpper(bytes[i + 1]))
							{
								subMode = 4;
							}
							break;
						case 2:
							if (IsTextLower(bytes[i + 1]))
							{
								subMode = 4;
							}
							break;
					}
				}
			}

			if (subMode != -1)  //change submode
			{
				textCode = TextCode(currByte, subMode);

				switch (curSub)
				{
					case 1:
						switch (subMode)
						{
							case 2:
								// In upper, 27 latches lower, 28 latches mixed and 29 shifts
								// punctuation for one character only.
								result.Add(27);
								curSub = subMode;
								break;
							case 3:
								result.Add(28);
								curSub = subMode;
								break;
							case 4:
								result.Add(29);
								break;
						}
						break;
					case 2:
						switch (subMode)
						{
							case 1:
								// In lower, 27 is a one-character shift to upper; curSub stays
								// lower.
								result.Add(27);
								break;
							case 3:
								result.Add(28);
								curSub = subMode;
								break;
							case 4:
								result.Add(29);
								break;
						}
						break;
					case 3:
						switch (subMode)
						{
							case 1:
								result.Add(28);
								curSub = subMode;
								break;
							case 2:
								result.Add(27);
								curSub = subMode;
								break;
							case 4:
								int tmp = 29;
								// From mixed, 25 latches punctuation when the next byte is also
								// punctuation; else 29 shifts for one character.
								if (i + 1 < bytes.Length && GetTextSubModeOfSingleByte(bytes[i + 1]) == subMode)
								{
									tmp = 25;
									curSub = subMode;
								}
								result.Add(tmp);
								break;
						}
						break;
					case 4:
						switch (subMode)
						{
							case 1:
								// From punctuation, 29 returns to upper; lower or mixed then needs
								// its own latch too.
								result.Add(29);
								curSub = subMode;
								break;
							case 2:
								result.Add(29);
								result.Add(27);
								curSub = 2;
								break;
							case 3:
								result.Add(29);
								result.Add(28);
								curSub = 3;
								break;
						}
						break;
				}

				result.Add(textCode);
			}
		}

		// Text values are packed two per codeword as first*30+second, so an odd count is padded
		// with 29.
		if (result.Count % 2 != 0)
		{
			result.Add(29);
		}

		int[] cws = new int[result.Count / 2]; //codewords
		int cwIndex = 0;
		for (int i = 0; i < result.Count; i += 2)
		{
			cws[cwIndex] = SetTwoCharInt((int)result[i], (int)result[i + 1]);
			cwIndex++;
		}

		// The final submode is kept so Auto can carry on from it in the next text run.
		_textSubMode = curSub;

		return cws;
	}

	private byte[] GetStringBytes(string str)
	{
		return TextEncoding.GetBytes(str);
	}

	private byte[] GetTextBytes(byte[] bytes)
	{
		ArrayList result = new ArrayList();
		byte tmpByte;
		for (int i = 0; i < bytes.Length; i++)
		{
			tmpByte = bytes[i];
			if ((tmpByte >= 48) && (tmpByte <= 57))
			{
				result.Add(tmpByte);
			}
		}

		return (byte[])result.ToArray(typeof(byte));
	}

	private int TextCode(byte ch, int sub)
	{
		int code = -1;
		switch (sub)
		{
			case 1:
				if (IsTextUpper(ch))
				{
					code = TextUpperCode(ch);
				}
				break;
			case 2:
				if (IsTextLower(ch))
				{
					code = TextLowerCode(ch);
				}
				break;
			case 3:
				if (IsTextMixed(ch))
				{
					code = TextMixedCode(ch);
				}
				break;
			case 4:
				if (IsTextPunc(ch))
				{
					code = TextPunctCode(ch);
				}
				break;
		}
		return code;
	}

	/// <summary>
	/// Get the sub mode flag of a character in a Text Compaction Mode
	/// </summary>
	private int GetTextSubModeOfSingleByte(byte ch)
	{
		if (IsTextUpper(ch))
		{
			return 1;
		}
		if (IsTextLower(ch))
		{
			return 2;
		}
		if (IsTextMixed(ch))
		{
			return 3;
		}
		if (IsTextPunc(ch))
		{
			return 4;
		}
		return -1;
	}

	private bool IsTextUpper(byte ch)
	{
		if ((ch >= 65 && ch <= 90) || ch == 32)
		{
			return true;
		}
		return false;
	}

	private bool IsTextLower(byte chr)
	{
		if ((chr >= 97 && chr <= 122) || chr == 32)
		{
			return true;
		}
		return false;
	}

	private bool IsTextMixed(byte ch)
	{
		char c = (char)ch;
		return (EmbeddedResourceStrings.GetString(821053593).IndexOf(c) > -1) || (ch == 32);
	}

	private bool IsTextPunc(byte ch)
	{
		char c = (char)ch;
		return EmbeddedResourceStrings.GetString(821053625).IndexOf(c) > -1;
	}

	private int TextUpperCode(byte ch)
	{
		if (ch >= 65 && ch <= 90)
		{
			return ch - 65;
		}
		//keyboard Space
		return 26;
	}

	private int TextLowerCode(byte chr)
	{
		if (chr >= 97 && chr <= 122)
		{
			return chr - 97;
		}
		//keyboard Space
		return 26;
	}

	private int TextMixedCode(byte ch)
	{
		if (ch >= 48 && ch <= 57)
		{
			return ch - 48;
		}
		else if (ch == 38)
		{
			return 10; //&
		}
		else if (ch == 13)
		{
			return 11; // CR
		}
		else if (ch == 9)
		{
			return 12; //HT
		}
		else if (ch == 44)
		{
			return 13; // ,
		}
		else if (ch == 58)
		{
			return 14; // :
		}
		else if (ch == 35)
		{
			return 15; // #
		}
		else if (ch == 45)
		{
			return 16; // -
		}
		else if (ch == 46)
		{
			return 17; // .
		}
		else if (ch == 36)
		{
			return 18; // $
		}
		else if (ch == 47)
		{
			return 19; // /
		}
		else if (ch == 43)
		{
			return 20; // +
		}
		else if (ch == 37)
		{
			return 21; // %
		}
		else if (ch == 42)
		{
			return 22; // *
		}
		else if (ch == 61)
		{
			return 23; // =
		}
		else if (ch == 94)
		{
			return 24; // ^
		}
		return 26; // keyboard Space
	}

	private int TextPunctCode(byte ch)
	{
		if (ch == 59)
		{
			return 0; // ;
		}
		else if (ch == 60)
		{
			return 1; // <
		}
		else if (ch == 62)
		{
			return 2; // >
		}
		else if (ch == 64)
		{
			return 3; // @
		}
		else if (ch == 91)
		{
			return 4; // [
		}
		else if (ch == 92)
		{
			return 5; // back-slash
		}
		else if (ch == 93)
		{
			return 6; // ]
		}
		else if (ch == 95)
		{
			return 7; // _
		}
		else if (ch == 96)
		{
			return 8; // `
		}
		else if (ch == 126)
		{
			return 9; // ~
		}
		else if (ch == 33)
		{
			return 10; // Exclamation !
		}
		else if (ch == 13)
		{
			return 11; // CR
		}
		else if (ch == 9)
		{
			return 12; //HT
		}
		else if (ch == 44)
		{
			return 13; // Comma ,
		}
		else if (ch == 58)
		{
			return 14; // Colon :
		}
		else if (ch == 10)
		{
			return 15; // LF
		}
		else if (ch == 45)
		{
			return 16; // -
		}
		else if (ch == 46)
		{
			return 17; // .
		}
		else if (ch == 36)
		{
			return 18; // $
		}
		else if (ch == 47)
		{
			return 19; // Slash /
		}
		else if (ch == 34)
		{
			return 20; // Double-quote "
		}
		else if (ch == 124)
		{
			return 21; // |
		}
		else if (ch == 42)
		{
			return 22; // *
		}
		else if (ch == 40)
		{
			return 23; // (
		}
		else if (ch == 41)
		{
			return 24; // )
		}
		else if (ch == 63)
		{
			return 25; // ?
		}
		else if (ch == 123)
		{
			return 26; // {
		}
		else if (ch == 125)
		{
			return 27; // }
		}
		return 28;
	}

	/// <summary>
	/// Converts a group of six bytes to five base 900 codewords.
	/// </summary>
	private int[] EncodeSixBytes(byte[] bytes)
	{
		int[] result = new int[5];
		// Six bytes span 48 bits, which fits in a long, and 256^6 is below 900^5, so five base-900
		// codewords always hold the group.
		long value = (long)(bytes[0] * Math.Pow(256d, 5d) + bytes[1] * Math.Pow(256d, 4d) + bytes[2] * Math.Pow(256d, 3d) + bytes[3] * Math.Pow(256d, 2d) + bytes[4] * 256 + bytes[5]);
		for (int index = 0; index < 5; index++)
		{
			result[index] = (int)(value % 900L);
			value /= 900L;
		}
		// Remainders come out least significant first, so they are reversed to give the most
		// significant codeword first.
		Array.Reverse(result);

		return result;
	}

	/// <summary>
	/// Binary Compaction
	/// </summary>
	/// <param name="str">Data</param>
	/// <returns>Binary compaction result</returns>
	protected int[] EncodeByteCompaction(string str)
	{
		return EncodeByteCompaction(GetStringBytes(str));
	}

	protected int[] EncodeByteCompaction(byte[] data)
	{
		ArrayList result = new ArrayList();
		int processed = 0;

		// 924 is used only when the length is a multiple of six, so every byte is packed into
		// six-byte groups; otherwise 901 lets the leftover bytes follow one codeword each.
		if (data.Length % 6 == 0)
		{
			result.Add(924);
		}
		else
		{
			result.Add(901);
		}

		if (data.Length >= 6)
		{
			ArrayList tmpData = new ArrayList();
			for (int i = 0; i < data.Length; i++)
			{
				tmpData.Add(data[i]);
				if ((i + 1) % 6 == 0)
				{
					result.AddRange(EncodeSixBytes((byte[])tmpData.ToArray(typeof(byte))));
					tmpData.Clear();
					processed += 6;
				}
			}
		}

		// Fewer than six trailing bytes (or the whole input when shorter than six) are sent as raw
		// byte values, 0 to 255.
		if (data.Length - processed > 0)
		{
			//remaining bytes are added one codeword each
			for (int i = processed; i < data.Length; i++)
			{
				result.Add((int)data[i]);
			}
		}

		return (int[])result.ToArray(typeof(int));
	}

	/// <summary>
	/// Convert a number to a Numeric Compaction code
	/// </summary>
	/// <param name="str">a number</param>
	/// <param name="removeNonNum">if TRUE, pull out non-number characters</param>
	protected int[] EncodeNumeric(string str, bool removeNonNum)
	{
		return EncodeNumeric(GetStringBytes(str), removeNonNum);
	}

	/// <summary>
	/// Convert a number to a Numeric Compaction code
	/// </summary>
	/// <param name="num">bytes</param>
	/// <param name="removeNonNum">if TRUE, pull out non-number characters</param>
	protected int[] EncodeNumeric(byte[] num, bool removeNonNum)
	{
		//step a
		byte[] bytes;

		if (removeNonNum)
		{
			bytes = GetTextBytes(num);
		}
		else
		{
			bytes = num;
		}

		// Empty digit input gives null.
		if (bytes.Length == 0)
			return null;

		//step b
		ArrayList cws = new ArrayList();
		int total = bytes.Length;
		int offset = 0;
		// Numeric compaction groups at most 44 digits per block; 100 digits become blocks of 44,
		// 44 and 12.
		for (int i = 0; i < total; i += 44) //process each 44 digits
		{
			offset = total - i < 44 ? total - i : 44;

			byte[] tmpBytes = new byte[offset];
			Array.Copy(bytes, i, tmpBytes, 0, offset);

			cws.AddRange(NumericPart(tmpBytes, false));
		}

		return (int[])cws.ToArray(typeof(int));
	}

	private int[] NumericPart(byte[] num, bool removeNonNum)
	{
		//step a
		byte[] bytes;

		if (removeNonNum)
		{
			bytes = GetTextBytes(num);
		}
		else
		{
			bytes = num;
		}

		if (bytes.Length == 0)
			return null;

		// step b
		int[] result = new int[(int)Math.Floor(bytes.Length / 3d) + 1];

		int offset = 0;
		int total = bytes.Length / 3;
		// A leading 1 is prefixed before the digits so that leading zeros survive; for "007" the
		// value 1007 becomes 1*900+107, codewords 1 and 107.
		result[offset + total] = 1;

		for (int i = 0; i < bytes.Length; i++)
		{
			for (int index = total; index >= 0; index--)
			{
				result[offset + index] *= 10;
			}
			// Each new digit multiplies the whole number by 10 and adds the digit at the lowest
			// base-900 position; the carry loop below then keeps every position under 900.
			result[offset + total] += (bytes[i] - 48);
			for (int index = total; index > 0; index--)
			{
				result[offset + index - 1] += result[offset + index] / 900;
				result[offset + index] %= 900;
			}
		}

		return result;
	}

	/// <summary>
	/// Encodes the data switching between numeric, text and byte compaction.
	/// </summary>
	protected int[] EncodeAuto(string str, int level)
	{
		return EncodeAuto(GetStringBytes(str), level);
	}

	/// <summary>
	/// Encodes the data switching between numeric, text and byte compaction.
	/// </summary>
	protected int[] EncodeAuto(byte[] bytes, int level)
	{
		ArrayList res = new ArrayList();
		int curMode = level;
		_textSubMode = 1;
		int total = bytes.Length;
		byte[] part = null;
		int numericCount = 0;
		int textCount = 0;
		int binaryCount = 0;
		int i = 0;

		while (i < total)
		{
			numericCount = GetNumericSequence(ref bytes, i);
			// A run of 13 or more digits goes to numeric compaction; shorter runs cost less in
			// text.
			if (numericCount >= 13)
			{
				res.Add(902);
				curMode = 3;
				// Every mode switch resets the text submode, since a text latch starts in upper.
				_textSubMode = 1;
				part = new byte[numericCount];
				Array.Copy(bytes, i, part, 0, numericCount);
				res.AddRange(EncodeNumeric(part, false));
				i += numericCount;
			}
			else
			{
				textCount = GetTextSequence(ref bytes, i);
				if (textCount >= 5)
				{
					if (curMode != 1)
					{
						res.Add(900);
						curMode = 1;
						_textSubMode = 1;
					}
					part = new byte[textCount];
					Array.Copy(bytes, i, part, 0, textCount);
					res.AddRange(EncodeText(part, _textSubMode));
					i += textCount;
				}
				else
				{
					binaryCount = GetBinarySequence(ref bytes, i);
					// A lone non-text byte in text mode uses the 913 one-byte shift and stays in
					// text mode.
					if (binaryCount == 1 && curMode == 1)
					{
						res.Add(913);
						res.Add((int)bytes[i]);
					}
					else
					{
						curMode = 2;
						_textSubMode = 1;
						part = new byte[binaryCount];
						Array.Copy(bytes, i, part, 0, binaryCount);
						res.AddRange(EncodeByteCompaction(part));
					}
					i += binaryCount;
				}
			}
		}

		return (int[])res.ToArray(typeof(int));
	}

	/// <summary>
	/// Get the number of consecutive digits
	/// </summary>
	private int GetNumericSequence(ref byte[] bytes, int offSet)
	{
		int totalBytes = bytes.Length;
		int num = 0;

		for (int i = offSet; i < totalBytes; i++)
		{
			if (!IsNumeric(bytes[i]))
			{
				break;
			}
			num++;
		}

		return num;
	}

	/// <summary>
	/// Get the number of consecutive text characters, stopping before 13 consecutive digits
	/// </summary>
	private int GetTextSequence(ref byte[] bytes, int offSet)
	{
		int totalBytes = bytes.Length;
		int num = 0;
		int numericLen = 0;
		for (int i = offSet; i < totalBytes; i++)
		{
			if (!IsText(bytes[i]))
			{
				break;
			}

			if (IsNumeric(bytes[i]))
			{
				numericLen++;
			}
			else
			{
				numericLen = 0;
			}
			num++;

			//13 consecutive digits stop text encoding.
			if (numericLen == 13)
			{
				num -= 13;
				break;
			}
		}

		return num;
	}

	/// <summary>
	/// Get the number of characters to be encoded in byte compaction, stopping before
	/// 5 consecutive text characters or 13 consecutive digits
	/// </summary>
	private int GetBinarySequence(ref byte[] bytes, int offSet)
	{
		int totalBytes = bytes.Length;
		int num = 0;
		int textLen = 0;
		int numericLen = 0;
		for (int i = offSet; i < totalBytes; i++)
		{
			num++;
			if (IsText(bytes[i]))
			{
				textLen++;
				if (IsNumeric(bytes[i]))
				{
					numericLen++;
				}
				else
				{
					numericLen = 0;
				}
			}
			else
			{
				textLen = 0;
				numericLen = 0;
			}

			// Byte compaction stops before five text characters in a row so they can go to text.
			if (textLen >= 5 && numericLen == 0)
			{
				num -= textLen;
				break;
			}

			if (numericLen == 13)
			{
				num -= 13;
				break;
			}
		}

		return num;
	}

	/// <summary>
	/// Generate an array for PDF417 Error Detection and Correction
	/// </summary>
	public int[] CalculateErrorCorrection(int[] data, int[][] coeff, int count, int eccLevel)
	{
		int i, j;
		int resultOffset = eccLevel;
		int resultLength = count;
		int[] result = new int[resultLength];
		int tmp = 0;
		int dataByte = 0;
		int errorTerm = 0;

		for (i = 0; i < data.Length; i++)
		{
			tmp = (data[i] + result[resultLength - 1]) % 929;

			for (j = resultLength - 1; j >= 0; j--)
			{
				// Each data codeword is folded into the running remainder register (division by
				// the generator polynomial mod 929); coeff[eccLevel] holds that level's generator
				// coefficients and must have at least count entries.
				dataByte = tmp * coeff[resultOffset][j] % 929;
				errorTerm = 929 - dataByte;

				if (j == 0)
				{
					result[j] = errorTerm % 929;
				}
				else
				{
					result[j] = (result[j - 1] + errorTerm) % 929;
				}
			}
		}

		// The register holds negated remainders, so each nonzero term is turned into its additive
		// inverse mod 929; zero stays zero so no codeword becomes 929.
		for (j = 0; j < resultLength; j++)
		{
			if (result[j] != 0)
				result[j] = 929 - result[j];
		}

		// The register fills from the low end, so reversing puts the highest-order correction
		// codeword first, ready to be appended after the data.
		Array.Reverse(result);
		return result;
	}

	/// <summary>
	/// Converts the Macro PDF-417 file id, in groups of three digits, to codewords.
	/// </summary>
	protected int[] GetMacroFileIdCodewords()
	{
		if (MacroFileId != null && MacroFileId.Length > 0)
		{
			int[] r = new int[MacroFileId.Length / 3];
			int j = 0;
			for (int i = 0; i < MacroFileId.Length; i += 3)
			{
				// The id is read three digits at a time; a length not a multiple of three makes
				// Substring throw.
				r[j] = int.Parse(MacroFileId.Substring(i, 3));
				j++;
			}
			return r;
		}

		return null;
	}

	/// <summary>
	/// Encodes the Macro PDF-417 segment index as five digits in numeric compaction.
	/// </summary>
	protected int[] GetSegmentIndexCodewords()
	{
		// The index is padded to five digits, so numeric compaction gives two codewords.
		string tmpString = SegmentIndex.ToString().PadLeft(5, '0');

		return EncodeNumeric(tmpString, false);
	}

	public override bool SupportsSupplement()
	{
		return true;
	}
}
