/*
 * Turns input text into barcode symbol data for several formats. The largest class parses the
 * data, packs it into 144 six-bit codewords, adds two stages of Reed–Solomon check codewords and
 * draws a 33 by 30 grid of modules with offset rows. The other classes take different routes. One
 * packs GS1 data into byte-compacted codewords sized by a version table, two build bar/space
 * pattern sequences, one rewrites GS1 data before handing it to its base encoder, and one holds a
 * width and height and formats them as text.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.Web.MVC.Barcode;

internal sealed class MicroPdf417Barcode : BarcodeBase
{
	/// <summary>
	/// Pattern that BuildGeometry matches the whole data against before any encoding starts.
	/// </summary>
	private static string charsetAllowed;

	/// <summary>
	/// Lookup rows: column 0 holds a codeword value, columns 1 to 5 hold the byte each character
	/// set maps to that codeword.
	/// </summary>
	private static readonly int[,] mapChecks;

	/// <summary>
	/// Per-grid-cell map read by DrawModules: -1 marks an always-dark cell, 0 a light cell, and n
	/// &gt; 0 points to bit n (1-based) of the codeword bit string.
	/// </summary>
	private int[,] symbCharacters;

	/// <summary>
	/// The 144 codewords: primary data at 0 to 9, primary check codewords at 10 to 19, then
	/// interleaved secondary data and check codewords from 20.
	/// </summary>
	private int[] authCharacters;

	/// <summary>
	/// Holds the mode passed to the constructor; it selects the parsing route, the capacity limit
	/// and the secondary check codeword count.
	/// </summary>
	private int moduleWidthPts;

	/// <summary>
	/// Set in EncodeChars when rowCount &gt; 1; it reserves two extra codewords ahead of the data.
	/// </summary>
	private bool showCheckDigits;

	private int columnCount;

	private int rowCount;

	/// <summary>
	/// When true, EncodeChars runs the data through FilterForGS1 first.
	/// </summary>
	private bool showPasswdChecksum;

	/// <summary>
	/// MaxiCode in the given mode (2 to 6). The codeword buffer holds the 144 codewords of the
	/// symbol.
	/// </summary>
	public MicroPdf417Barcode(int mode)
	{
		this.moduleWidthPts = mode;
		this.authCharacters = new int[144];
	}

	public bool IsEscapeEnabled()
	{
		return this.showPasswdChecksum;
	}

	public void SetEscapeEnabled(bool value)
	{
		this.showPasswdChecksum = value;
	}

	public int GetColumnCount()
	{
		return this.columnCount;
	}

	public void SetColumnCount(int value)
	{
		// Values outside 1 to 8 fall back to 1 rather than throwing, so 0 or 9 both become 1.
		if (value < 1 || value > 8)
		{
			this.columnCount = 1;
			return;
		}
		this.columnCount = value;
	}

	public int GetRowCount()
	{
		return this.rowCount;
	}

	public void SetRowCount(int value)
	{
		// Same clamping as SetColumnCount: anything outside 1 to 8 becomes 1.
		if (value < 1 || value > 8)
		{
			this.rowCount = 1;
			return;
		}
		this.rowCount = value;
	}

	public override bool SupportsSupplement()
	{
		return true;
	}

	internal override void BuildGeometry()
	{
		// Empty data raises 10000 and data failing the character pattern raises 11000, both before
		// any geometry is built.
		if (this.GetData() == null || this.GetData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!BarcodeBase.MatchesPattern(this.GetData(), MicroPdf417Barcode.charsetAllowed))
		{
			throw new BarcodeException(11000);
		}
		base.BuildGeometry();
		this.DrawModules();
	}

	/// <summary>
	/// Encodes first, then flattens the 144 codewords into an 864-bit string (6 bits each) and
	/// walks the 33 × 30 cell map. A cell is dark when its map entry is -1, or when it is positive
	/// and that bit of the string is 1.
	/// </summary>
	protected void DrawModules()
	{
		int num5;
		double num;
		double num4;
		double num6;
		int num1;

		this.EncodeChars();

		StringBuilder stringBuilder = new StringBuilder();

		for (uint num9 = 0; num9 < 144; num9 = num9 + 1)
		{
			stringBuilder.Append(this.ConvertDecimalToBinary(this.authCharacters[num9], 6));
		}
		num = 0;
		num4 = 0;
		// Row pitch: module height minus half a module width times sin 30°, i.e. 0.0401574803 −
		// 0.0086614 ≈ 0.0314961, so offset rows nest into each other.
		num6 = 0.0401574803 - 0.01732283465 * Math.Sin(0.5235987755982988);
		num1 = 0;
		for (int num7 = 0; num7 < 33; num7 = num7 + 1)
		{
			for (num5 = 0; num5 < 30; num5 = num5 + 1)
			{
				num1 = this.symbCharacters[num7, num5];
				this.AddBarWithFlag(num, num4, 0.0346456693, 0.0401574803, (num1 == -1) || ((num1 > 0) && (stringBuilder[num1 - 1] == '1')));
				num = num + 0.0346456693;
			}
			// After an even-indexed row the next row starts half a module width in
			// (0.01732283465), so rows 1, 3, 5… are shifted right.
			if (num7 % 2 != 0)
			{
				num = 0;
			}
			else
			{
				num = 0.01732283465;
			}
			num4 = num4 + num6;
		}
	}

	private void EncodeChars()
	{
		// Escape handling must run first because the GS separators the mode 2/3 parser searches
		// for can come from "~ddd" escapes.
		string text = (this.showPasswdChecksum ? this.FilterForGS1(this.GetData()) : this.GetData());
		this.showCheckDigits = this.rowCount > 1;
		// The column value is capped at the row value, so a column of 5 with 3 rows becomes 3.
		if (this.columnCount > this.rowCount)
		{
			this.columnCount = this.rowCount;
		}
		string text2 = null;
		if (this.moduleWidthPts == 2 || this.moduleWidthPts == 3)
		{
			try
			{
				int num;
				int num2;
				string text3;
				// Two layouts are accepted. With the service prefix, the postal code runs from
				// index 9 to the second GS, and 3-digit country and service values follow the
				// second and third GS. The first 9 characters are then kept in front of whatever
				// follows the fourth GS. Without it, the postal code runs to the first GS, and
				// country and service sit at +1 and +5 from it.
				if (text.StartsWith(this.GetServiceIdAsStr()))
				{
					int num3 = text.IndexOf('\u001d');
					int num4 = text.IndexOf('\u001d', num3 + 1);
					int num5 = text.IndexOf('\u001d', num4 + 1);
					int num6 = text.IndexOf('\u001d', num5 + 1);
					text3 = text.Substring(9, num4 - 9);
					num = int.Parse(text.Substring(num4 + 1, 3));
					num2 = int.Parse(text.Substring(num5 + 1, 3));
					text2 = text.Substring(0, 9) + text.Substring(num6 + 1);
				}
				else
				{
					int num7 = text.IndexOf('\u001d');
					text3 = text.Substring(0, num7);
					num = int.Parse(text.Substring(num7 + 1, 3));
					num2 = int.Parse(text.Substring(num7 + 5, 3));
					text2 = text.Substring(num7 + 9);
				}
				if (this.moduleWidthPts == 2)
				{
					this.Encode10ModBarcodes(text3, num, num2);
				}
				else
				{
					this.Encode10ModStacked(text3, num, num2);
				}
			}
			catch
			{
				throw new BarcodeException(11000);
			}
		}
		// Modes 4 to 6 put the mode in codeword 0 and encode the whole text. With more than one
		// row, codewords 1 and 2 carry 33 and the packed column/row byte.
		if (this.moduleWidthPts == 4 || this.moduleWidthPts == 5 || this.moduleWidthPts == 6)
		{
			this.authCharacters[0] = this.moduleWidthPts;
			text2 = text;
			if (this.showCheckDigits)
			{
				this.authCharacters[1] = 33;
				this.authCharacters[2] = this.GetDataBeginByte();
			}
		}
		// Code page 28591 is ISO-8859-1, so each character becomes one byte.
		Encoding encoding = Encoding.GetEncoding(28591);
		this.DecodeData(encoding.GetBytes(text2));
		this.AddPrimaryErrorCorrection();
		int num8;
		// Mode 5 uses 56 secondary check codewords and all others use 40.
		// AddSecondaryErrorCorrection derives the data length from this.
		if (this.moduleWidthPts == 5)
		{
			num8 = 56;
		}
		else
		{
			num8 = 40;
		}
		this.AddSecondaryErrorCorrection(num8);
	}

	/// <summary>
	/// Builds 10 + 10 + 6 + 30 bits: service, country, postal length and numeric postal value, then
	/// the appended resource bits. For "1234" the length field is 000100. Only the first 60 bits
	/// are used. Group i is stored at index 9−i, so the bits fill codewords 9 down to 0.
	/// </summary>
	private void Encode10ModBarcodes(string postalCode, int countryCode, int serviceClass)
	{
		string text = this.ConvertDecimalToBinary(serviceClass, 10) + this.ConvertDecimalToBinary(countryCode, 10) + this.ConvertDecimalToBinary(postalCode.Length, 6) + this.ConvertDecimalToBinary(int.Parse(postalCode), 30) + EmbeddedResourceStrings.GetString(821054880);
		for (int i = 0; i < 10; i++)
		{
			this.authCharacters[9 - i] = this.ConvertBinaryToDecimal(text.Substring(i * 6, 6));
		}
	}

	private void Encode10ModStacked(string postalCode, int countryCode, int serviceClass)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(this.ConvertDecimalToBinary(serviceClass, 10));
		sb.Append(this.ConvertDecimalToBinary(countryCode, 10));
		int char_4;
		int i;
		// Uppercase letters map to char−64 (A→1), digits keep their byte code ('5'→53), and
		// anything else, including the padding to six characters, becomes 32.
		string char_3 = postalCode.ToUpper().PadRight(6, ' ');
		for (char_4 = 0; char_4 < 6; char_4++)
		{
			if (UnitHelpers.IsUpperLetterChar(char_3[char_4]))
			{
				sb.Append(this.ConvertDecimalToBinary((byte)char_3[char_4] - 64, 6));
			}
			else if (UnitHelpers.IsDigitChar(char_3[char_4]))
			{
				sb.Append(this.ConvertDecimalToBinary((byte)char_3[char_4], 6));
			}
			else
			{
				sb.Append(this.ConvertDecimalToBinary(32, 6));
			}
		}
		sb.Append(EmbeddedResourceStrings.GetString(821054903));
		string chars = sb.ToString();
		for (i = 0; i < 10; i++)
		{
			this.authCharacters[9 - i] = this.ConvertBinaryToDecimal(chars.Substring(i * 6, 6));
		}
	}

	/// <summary>
	/// Reed–Solomon encodes codewords 0 to 9 with 10 check symbols and copies those symbols into
	/// positions 10 to 19.
	/// </summary>
	private void AddPrimaryErrorCorrection()
	{
		int[] primary = new int[20];
		Array.Copy(this.authCharacters, primary, 10);
		int[] buffer = new int[primary.Length + 1];
		Array.Copy(primary, buffer, 10);
		ReedSolomonEncoder encoder = new ReedSolomonEncoder();
		encoder.InitField(67);
		encoder.InitGenerator(10, 1);
		encoder.Encode(ref buffer, 10);
		Array.Copy(buffer, 10, this.authCharacters, 10, 10);
	}

	private void AddSecondaryErrorCorrection(int eccLength)
	{
		int i;
		// The data length fills the symbol exactly: 20 + 84 + 40 = 144 for mode 5's other modes,
		// and 20 + 68 + 56 = 144 for mode 5.
		int dataLength = 68;
		if (eccLength == 40)
		{
			dataLength = 84;
		}
		int position;
		int[] oddCodewords = new int[dataLength / 2];
		int[] evenCodewords = new int[dataLength / 2];
		// Codewords from 20 onward are split by position: even offsets go to one half and odd
		// offsets to the other. Each half gets its own eccLength/2 check symbols.
		for (i = 0; i < dataLength; i++)
		{
			if (i % 2 == 0)
			{
				oddCodewords[i / 2] = this.authCharacters[i + 20];
			}
			else
			{
				evenCodewords[(i - 1) / 2] = this.authCharacters[i + 20];
			}
		}
		int[] oddBuffer = new int[oddCodewords.Length + eccLength / 2 + 1];
		Array.Copy(oddCodewords, oddBuffer, oddCodewords.Length);
		int[] evenBuffer = new int[evenCodewords.Length + eccLength / 2 + 1];
		Array.Copy(evenCodewords, evenBuffer, evenCodewords.Length);
		ReedSolomonEncoder encoder = new ReedSolomonEncoder();
		encoder.InitField(67);
		encoder.InitGenerator(eccLength / 2, 1);
		encoder.Encode(ref oddBuffer, dataLength / 2);
		encoder.Encode(ref evenBuffer, dataLength / 2);
		position = 20;
		// Re-interleaves both halves from position 20 for (data+ecc)/2 = 62 pairs, ending exactly
		// at index 143.
		for (i = 0; i < (dataLength + eccLength) / 2; i++)
		{
			this.authCharacters[position] = oddBuffer[i];
			position++;
			this.authCharacters[position] = evenBuffer[i];
			position++;
		}
	}

	private string GetServiceIdAsStr()
	{
		return EmbeddedResourceStrings.GetString(821054906);
	}

	private string ConvertDecimalToBinary(int num)
	{
		return this.ConvertDecimalToBinary(num, 0);
	}

	/// <summary>
	/// Left-pads with zeros to padLen. A value that needs more bits comes back in full, not cut.
	/// </summary>
	private string ConvertDecimalToBinary(int num, int padLen)
	{
		int value = num;
		string text = Convert.ToString(value, 2);
		return text.PadLeft(padLen, '0');
	}

	private int ConvertBinaryToDecimal(string str)
	{
		string value = str;
		int fromBase = 2;
		return Convert.ToInt32(value, fromBase);
	}

	private byte ConvertBinaryChToDecimal(string str)
	{
		string value = str;
		return Convert.ToByte(value, 2);
	}

	/// <summary>
	/// Scans rows in order and, within a row, columns 1 to 5. It returns the first set whose column
	/// holds the byte, or -1 when no set does.
	/// </summary>
	private int MapCharValToRS(int charVal)
	{
		int length = MicroPdf417Barcode.mapChecks.GetLength(0);
		for (int num = 0; num < length; num++)
		{
			if (MicroPdf417Barcode.mapChecks[num, 1] == charVal)
			{
				return 1;
			}
			if (MicroPdf417Barcode.mapChecks[num, 2] == charVal)
			{
				return 2;
			}
			if (MicroPdf417Barcode.mapChecks[num, 3] == charVal)
			{
				return 3;
			}
			if (MicroPdf417Barcode.mapChecks[num, 4] == charVal)
			{
				return 4;
			}
			if (MicroPdf417Barcode.mapChecks[num, 5] == charVal)
			{
				return 5;
			}
			continue;
		}
		return -1;
	}

	/// <summary>
	/// Reverse lookup within one set: it returns the codeword in column 0 of the first row whose
	/// rsSet column equals the byte, or -1.
	/// </summary>
	private int MapCharRSToChar(int symbCharVal, int rsSet)
	{
		int length = MicroPdf417Barcode.mapChecks.GetLength(0);
		for (int num = 0; num < length; num++)
		{
			if (MicroPdf417Barcode.mapChecks[num, rsSet] == symbCharVal)
			{
				return MicroPdf417Barcode.mapChecks[num, 0];
			}
			continue;
		}
		return -1;
	}

	/// <summary>
	/// Converts bytes to codewords while tracking the current set (num7, starting at set 1). A run
	/// of nine or more digits becomes marker 31 plus five packed codewords. Otherwise a byte is
	/// encoded in the current set if possible. If not, it is reached by a shift (59 to 62, or 56/57
	/// for two or three set-1 characters) or by a latch (58 to set 1, 63 to set 2).
	/// </summary>
	private void DecodeData(byte[] data)
	{
		ArrayList arrayList;
		int num5;
		bool flag;
		int num6;
		int num7 = 1;
		num5 = -1;
		num6 = 0;
		int num8;
		int num1 = 0;
		arrayList = new ArrayList();
		int num2 = 0;
		flag = false;
		int length = data.Length;
		int num9 = 0;
		while (num9 < length)
		{
			num2 = this.NumberOfDigitsAvailable(data, num9);
			if (num2 >= 9)
			{
				arrayList.Add(31);
				this.HackDigits(ref arrayList, data, num9);
				num9 += 9;
				continue;
			}
			num6 = data[num9];
			// Short digit runs stay in set 1: they are encoded directly when set 1 is current,
			// otherwise set 1 becomes the target.
			if (num2 > 0)
			{
				if (num7 == 1)
				{
					arrayList.Add(this.MapCharRSToChar(num6, num7));
					num9++;
					continue;
				}
				num5 = 1;
			}
			else
			{
				num1 = this.MapCharRSToChar(num6, num7);
				if (num1 > -1)
				{
					arrayList.Add(num1);
					num9++;
					continue;
				}
				num5 = this.MapCharValToRS(num6);
			}
			num1 = this.MapCharRSToChar(num6, num5);
			if (num7 == num5)
			{
				arrayList.Add(num1);
				num9++;
				continue;
			}
			switch (num7)
			{
				case 1:
					switch (num5)
					{
						case 2:
						{
							// Latches from set 1 to set 2 only when the next byte is in set 2 but
							// not in set 1. Otherwise it shifts for a single character.
							if (((num9 + 1) < length) && (this.MapCharRSToChar(data[num9 + 1], 2) > -1) && (this.MapCharRSToChar(data[num9 + 1], 1) == -1))
							{
								num7 = num5;
								arrayList.Add(63);
							}
							else
							{
								arrayList.Add(59);
								flag = true;
							}
							break;
						}
						case 3:
						{
							arrayList.Add(60);
							flag = true;
							break;
						}
						case 4:
						{
							arrayList.Add(61);
							flag = true;
							break;
						}
						case 5:
						{
							arrayList.Add(62);
							flag = true;
							break;
						}
					}
					break;
				case 2:
					switch (num5)
					{
						case 1:
						{
							// Returning to set 1 from set 2 latches only if the next three bytes
							// are also in set 1. With two or one such bytes, 57 or 56 shifts three
							// or two characters at once.
							if (((((((num9 + 1) < length) && (this.MapCharRSToChar(data[num9 + 1], 1) > -1)) && ((num9 + 2) < length)) && ((this.MapCharRSToChar(data[num9 + 2], 1) > -1) && ((num9 + 3) < length))) && (this.MapCharRSToChar(data[num9 + 3], 1) > -1)))
							{
								num7 = num5;
								arrayList.Add(63);
							}
							else
							{
								if (((((num9 + 1) < length) && (this.MapCharRSToChar(data[num9 + 1], 1) > -1)) && ((num9 + 2) < length)) && (this.MapCharRSToChar(data[num9 + 2], 1) > -1))
								{
									arrayList.Add(57);
									arrayList.Add(this.MapCharRSToChar(num6, num5));
									num9++;
									num6 = data[num9];
									arrayList.Add(this.MapCharRSToChar(num6, num5));
									num9++;
									num6 = data[num9];
									arrayList.Add(this.MapCharRSToChar(num6, num5));
									num9++;
									continue;
								}
								else
								{
									if (((num9 + 1) < length) && (this.MapCharRSToChar(data[num9 + 1], 1) > -1))
									{
										arrayList.Add(56);
										arrayList.Add(this.MapCharRSToChar(num6, num5));
										num9++;
										num6 = data[num9];
										arrayList.Add(this.MapCharRSToChar(num6, num5));
										num9++;
										continue;
									}
									else
									{
										arrayList.Add(59);
										flag = true;
									}
								}
							}
							break;
						}
						case 3:
						{
							arrayList.Add(60);
							flag = true;
							break;
						}
						case 4:
						{
							arrayList.Add(61);
							flag = true;
							break;
						}
						case 5:
						{
							arrayList.Add(62);
							flag = true;
							break;
						}
					}
					break;
				case 3:
					switch (num5)
					{
						case 1:
						{
							num7 = num5;
							arrayList.Add(58);
							break;
						}
						case 2:
						{
							num7 = num5;
							arrayList.Add(63);
							break;
						}
						case 4:
						{
							arrayList.Add(61);
							flag = true;
							break;
						}
						case 5:
						{
							arrayList.Add(62);
							flag = true;
							break;
						}
					}
					break;
				case 4:
					switch (num5)
					{
						case 1:
						{
							num7 = num5;
							arrayList.Add(58);
							break;
						}
						case 2:
						{
							num7 = num5;
							arrayList.Add(63);
							break;
						}
						case 3:
						{
							arrayList.Add(60);
							flag = true;
							break;
						}
						case 5:
						{
							arrayList.Add(62);
							flag = true;
							break;
						}
					}
					break;
				case 5:
					switch (num5)
					{
						case 1:
						{
							num7 = num5;
							arrayList.Add(58);
							break;
						}
						case 2:
						{
							num7 = num5;
							arrayList.Add(63);
							break;
						}
						case 3:
						{
							arrayList.Add(60);
							flag = true;
							break;
						}
						case 4:
						{
							arrayList.Add(61);
							flag = true;
							break;
						}
					}
					break;
			}
			// A shift encodes the character in the target set and leaves the current set
			// unchanged. After a latch, num7 already equals the new set.
			if (flag)
			{
				arrayList.Add(this.MapCharRSToChar(num6, num5));
				flag = false;
			}
			else
			{
				arrayList.Add(this.MapCharRSToChar(num6, num7));
			}
			num9++;
		}
		int[] array = (int[])arrayList.ToArray(typeof(int));
		// The two codewords at the front reduce capacity: for modes 2/3 the limit is 84 including
		// them, for 4/6 it is 93 and for mode 5 it is 77.
		num8 = ((this.showCheckDigits) ? 2 : 0);
		if ((this.moduleWidthPts == 2) || (this.moduleWidthPts == 3))
		{
			if ((array.Length + num8) > 84)
			{
				throw new BarcodeException(15000);
			}
		}
		else if ((this.moduleWidthPts == 4) || (this.moduleWidthPts == 6))
		{
			if ((array.Length + num8) > 93)
			{
				throw new BarcodeException(15000);
			}
		}
		else
		{
			if ((array.Length + num8) > 77)
			{
				throw new BarcodeException(15000);
			}
		}
		if ((this.moduleWidthPts == 2) || (this.moduleWidthPts == 3))
		{
			if (this.showCheckDigits)
			{
				this.authCharacters[20] = 33;
				this.authCharacters[21] = this.GetDataBeginByte();
			}
			Array.Copy(array, 0, this.authCharacters, 20 + num8, array.Length);
		}
		// Modes 4 to 6 fill primary positions 1+num8 to 9 first and continue at 20. Without the
		// extra codewords, 9 + 84 = 93 or 9 + 68 = 77 matches the limits above.
		if (((this.moduleWidthPts == 4) || (this.moduleWidthPts == 6)) || (this.moduleWidthPts == 5))
		{
			if (array.Length < (9 - num8))
			{
				Array.Copy(array, 0, this.authCharacters, 1 + num8, array.Length);
			}
			else
			{
				Array.Copy(array, 0, this.authCharacters, 1 + num8, 9 - num8);
			}
			if (array.Length > (9 - num8))
			{
				Array.Copy(array, 9 - num8, this.authCharacters, 20, array.Length - 9 + num8);
			}
		}
	}

	/// <summary>
	/// Counts consecutive ASCII digits ('0' to '9') starting at n. It returns 0 at or past the end.
	/// </summary>
	private int NumberOfDigitsAvailable(byte[] data, int n)
	{
		int num1 = data.Length;
		if (n >= num1)
		{
			return 0;
		}
		int num = 0;
		for (int num2 = n; num2 < num1; num2++)
		{
			if (data[num2] < 48 || data[num2] > 57)
			{
				break;
			}
			num++;
		}
		return num;
	}

	/// <summary>
	/// Packs exactly nine digits into one number, at most 999,999,999 &lt; 2^30, then splits its 30
	/// bits into five 6-bit codewords, high bits first. "000000001" gives 0,0,0,0,1.
	/// </summary>
	private void HackDigits(ref ArrayList dataPoints, byte[] data, int n)
	{
		int num1 = default(int);
		int num2;
		int num3;
		StringBuilder stringBuilder;
		stringBuilder = new StringBuilder();
		for (num2 = n; num2 < n + 9; num2++)
		{
			stringBuilder.Append((num1 = data[num2] - 48).ToString());
		}
		string binStr = this.ConvertDecimalToBinary(int.Parse(stringBuilder.ToString()), 30);
		for (num3 = 0; num3 < 5; num3++)
		{
			dataPoints.Add(this.ConvertBinaryToDecimal(binStr.Substring(num3 * 6, 6)));
		}
	}

	/// <summary>
	/// Replaces each "~" followed by three digits with the character of that code, e.g. "~029"
	/// becomes character 29. Other characters, including a "~" followed by fewer digits, pass
	/// through.
	/// </summary>
	private string FilterForGS1(string str)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int from = 0;
		int length = str.Length;
		int num3 = 0;
		while (from < length)
		{
			if ((str[from] == '~') && ((from + 1) < length) && UnitHelpers.IsDigitChar(str[from + 1]) && ((from + 2) < length) && UnitHelpers.IsDigitChar(str[from + 2]) && ((from + 3) < length) && UnitHelpers.IsDigitChar(str[from + 3]))
			{
				num3 = int.Parse(str.Substring(from + 1, 3));
				stringBuilder.Append((char)num3);
				from += 4;
			}
			else
			{
				stringBuilder.Append(str[from]);
				from++;
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Packs (columnCount−1) into the high 3 bits and (rowCount−1) into the low 3 bits. Column 2 of
	/// 3 gives 001 010 = 10.
	/// </summary>
	private int GetDataBeginByte()
	{
		return this.ConvertBinaryToDecimal(this.ConvertDecimalToBinary(this.columnCount - 1, 3) + this.ConvertDecimalToBinary(this.rowCount - 1, 3));
	}
}

internal sealed class MicroPdf417Encoder2 : MicroPdf417Encoder
{
	internal short dataColumns = 2;

	public MicroPdf417Encoder2()
	{
	}

	/// <summary>
	/// Starts with codeword 920, byte-compacts the packed GS1 bit string and picks the first of 34
	/// version rows with a matching column count and enough capacity. It pads with 900, appends
	/// check codewords and records the version. It returns false when there is no data.
	/// </summary>
	protected override bool EncodeCodewords()
	{
		if (this.GetData() != null && this.GetData().Length > 0)
		{
			this.Codewords = new ArrayList();
			this.Codewords.Add(920);
			int num;
			int num2;
			int num3;
			string text = DataEncoder.Encode(Gs1CompositeBarcode.ExpandAiData(this.GetData()), 2, this.dataColumns).Bits;
			// Only whole bytes are taken, so trailing bits fewer than eight are dropped.
			int num5 = text.Length / 8;
			byte[] array = new byte[num5];
			num3 = 0;
			while (num3 < num5)
			{
				array[num3] = (byte)Convert.ToInt32(text.Substring(num3 * 8, 8), 2);
				num3++;
			}
			this.Codewords.AddRange(EncodeByteCompaction(array));
			int num6 = this.Codewords.Count;
			num = -1;
			num2 = 0;
			while (num2 < 34)
			{
				// Column 4 of a version row is its data capacity, so the smallest fitting row
				// wins. Having none raises an exception.
				if (MicroPdf417Encoder.VersionTable[num2][0] == this.dataColumns && MicroPdf417Encoder.VersionTable[num2][4] >= num6)
				{
					num = num2;
					break;
				}
				num2++;
			}
			if (num == -1)
			{
				throw new Exception();
			}
			this.ColumnCount = MicroPdf417Encoder.VersionTable[num][0];
			this.RowCount = MicroPdf417Encoder.VersionTable[num][1];
			this.GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039591), this.ColumnCount);
			this.GetLookupTable().Add(EmbeddedResourceStrings.GetString(821039603), this.RowCount);
			int num7 = MicroPdf417Encoder.VersionTable[num][4] - num6;
			if (num7 > 0)
			{
				for (num3 = 0; num3 < num7; num3++)
				{
					this.Codewords.Add(900);
				}
			}
			int num8 = MicroPdf417Encoder.VersionTable[num][3];
			int[] dataCw = (int[])this.Codewords.ToArray(typeof(int));
			this.Codewords.AddRange(CalculateErrorCorrection(dataCw, MicroPdf417Encoder.ClusterCodewords, num8, MicroPdf417Encoder.VersionTable[num][5]));
			this.SetVersion((MicroPdf417Version)(num + 1));
			return true;
		}
		return false;
	}
}

internal sealed class DeutschePostIdentcodeBarcode : InterleavedTwoOfFiveBarcode
{
	public override string GetData()
	{
		return base.GetData();
	}

	public override void SetData(string value)
	{
		if (Regex.IsMatch(value, EmbeddedResourceStrings.GetString(821046583)))
		{
			base.SetData(value);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void Encode()
	{
		// The separator text is removed before the check digit is computed, so the digit covers
		// digits only.
		string value = this.GetData().Replace(EmbeddedResourceStrings.GetString(821036719), string.Empty);
		if (this.GetIncludeChecksum())
		{
			try
			{
				int num = BarcodeBase.CalculateWeightedCheckDigit94(value);
				string text = value + num.ToString();
				value = text;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		this.AddPattern(EmbeddedResourceStrings.GetString(821048596), EmbeddedResourceStrings.GetString(821048603));
		// Characters are consumed in pairs. The five elements of the first character's pattern and
		// of the second's are added alternately as bar and space.
		for (int i = 0; i < value.Length; i += 2)
		{
			string value1 = (string)this.PatternTable[value[i]];
			string value2 = (string)this.PatternTable[value[i + 1]];
			for (int j = 0; j < 5; j++)
			{
				char c = value1[j];
				this.AddPattern(c.ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
				c = value2[j];
				this.AddPattern(c.ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821048622));
			}
		}
		this.AddPattern(EmbeddedResourceStrings.GetString(821048630), EmbeddedResourceStrings.GetString(821048636));
		if (this.GetIsValidated())
		{
			// Rebuilds the display text in groups of 2, 3, 3, 3 and the rest, so the value needs
			// at least 11 characters.
			this.SetEncodedText(value.Substring(0, 2) + EmbeddedResourceStrings.GetString(821036719) + value.Substring(2, 3) + EmbeddedResourceStrings.GetString(821040655) + value.Substring(5, 3) + EmbeddedResourceStrings.GetString(821036719) + value.Substring(8, 3) + EmbeddedResourceStrings.GetString(821040655) + value.Substring(11));
		}
	}
}

internal sealed class Matrix2of5Barcode : CheckDigitBarcode
{
	protected override void Encode()
	{
		this.AddPattern(EmbeddedResourceStrings.GetString(821041660), EmbeddedResourceStrings.GetString(821041540));
		this.AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
		// Every character, including the check digit, is followed by the same separator pattern,
		// and the sequence is wrapped in the start/stop pattern.
		for (int i = 0; i < this.GetData().Length; i++)
		{
			this.AddPattern((string)this.PatternTable[this.GetData()[i]], EmbeddedResourceStrings.GetString(821041540));
			this.AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
		}
		if (this.GetIncludeChecksum())
		{
			try
			{
				// The check digit is also stored as the tag value, which the encoded text reads
				// back below.
				char c = char.Parse(this.CalculateCheckDigit().ToString(CultureInfo.InvariantCulture));
				this.AddPattern((string)this.PatternTable[c], EmbeddedResourceStrings.GetString(821041540));
				this.AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
				this.SetTagValue(c);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		this.AddPattern(EmbeddedResourceStrings.GetString(821041660), EmbeddedResourceStrings.GetString(821041540));
		if (this.GetIsValidated())
		{
			// The check digit appears in the text only when it is both included and required.
			// Otherwise the plain data is shown.
			if (this.GetIncludeChecksum() && this.GetIsChecksumRequired())
			{
				this.SetEncodedText(this.GetData() + this.GetTagValue().ToString());
				return;
			}
			this.SetEncodedText(this.GetData());
		}
	}
}

internal sealed class OptionsBarcode : AztecCodeBarcode
{
	private bool showCheckDigits;

	public bool IsAppendCheckDigit()
	{
		return this.showCheckDigits;
	}

	public void SetAppendCheckDigit(bool value)
	{
		this.showCheckDigits = value;
	}

	protected override void Encode()
	{
		if (this.IsAppendCheckDigit())
		{
			Gs1CompositeBarcode.EncodeAiSequence(this.GetData());
		}
		// Display text is set only if none exists yet, so an earlier value is kept.
		if (this.GetIsValidated() && string.IsNullOrEmpty(this.GetEncodedText()))
		{
			this.SetEncodedText(Gs1CompositeBarcode.FormatAiData(this.GetData()));
		}
		this.SetEnableEscapes(true);
		string text = Gs1CompositeBarcode.ExpandAiData(this.GetData());
		// Replaces the stored data with the prefixed, expanded form, so after Encode the data is
		// no longer the caller's input.
		this.SetData(EmbeddedResourceStrings.GetString(821049000) + text.Replace('È'.ToString(), EmbeddedResourceStrings.GetString(821049000)));
		base.Encode();
	}
}

internal sealed class Dimensions : PositionedElement
{
	private double width;

	private double height;

	public double GetWidth()
	{
		return this.width;
	}

	public void SetWidth(double value)
	{
		this.width = value;
	}

	public double GetHeight()
	{
		return this.height;
	}

	public void SetHeight(double value)
	{
		this.height = value;
	}

	/// <summary>
	/// Appends lines after the base description that use height, width and the negated height
	/// between fixed resource fragments. The numbers are formatted with the invariant culture so
	/// decimal points do not vary by locale.
	/// </summary>
	protected internal override string Describe()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(base.Describe());
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(EmbeddedResourceStrings.GetString(821047622));
		stringBuilder.Append(this.height.ToString(CultureInfo.InvariantCulture));
		stringBuilder.Append(EmbeddedResourceStrings.GetString(821047631));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(this.width.ToString(CultureInfo.InvariantCulture));
		stringBuilder.Append(EmbeddedResourceStrings.GetString(821047646));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(EmbeddedResourceStrings.GetString(821047622));
		double num = -this.height;
		stringBuilder.Append(num.ToString(CultureInfo.InvariantCulture));
		stringBuilder.Append(EmbeddedResourceStrings.GetString(821047631));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(EmbeddedResourceStrings.GetString(821047663));
		return stringBuilder.ToString();
	}
}
