/*
 * Draws Telepen bars from either ASCII content or paired-digit content. Validate checks the
 * content against the current encoding's pattern and then calls Encode. Encode turns the content
 * into bytes and frames them with start byte 0x5F, an optional check byte and stop byte 0x7A. It
 * then draws each byte as the 16 modules of its asciiPattern entry.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;


sealed class TelepenBarcode : BarcodeBase
{
	// The 16-module bar and space pattern of each value 0..126 (most significant bit first; 127
	// draws nothing), which this part declares and fills nowhere: part 014's table (its Telepen
	// encoder's CharacterPatterns), as in parts 007 and 013.
	static int[] asciiPattern = new int[]
	{
		61166, 48058, 58298, 44782, 60346, 47342, 35054, 43962, 60986, 47854, 58094, 44602,
		60142, 41530, 35386, 43758, 61114, 48014, 58254, 44730, 60302, 47290, 35002, 43918,
		59534, 47802, 58042, 43150, 60090, 41614, 35470, 43706, 61154, 48046, 58286, 44770,
		60334, 47330, 35042, 43950, 60974, 47842, 58082, 44590, 60130, 41518, 35374, 43746,
		61102, 47650, 57890, 44718, 59938, 47278, 34990, 43554, 59554, 47790, 58030, 43170,
		60078, 41634, 35490, 43694, 61162, 48056, 58296, 44778, 60344, 47338, 35050, 43960,
		60984, 47850, 58090, 44600, 60138, 41528, 35384, 43754, 61112, 48010, 58250, 44728,
		60298, 47288, 35000, 43914, 59530, 47800, 58040, 43146, 60088, 41610, 35466, 43704,
		61064, 48042, 58282, 44680, 60330, 47240, 34952, 43946, 60970, 47752, 57992, 44586,
		60040, 41514, 35370, 43656, 61098, 47656, 57896, 44714, 59944, 47274, 34986, 43560,
		59560, 47786, 58026, 43176, 60074, 41640, 35496
	};

	/// <summary>
	/// Must be set before SetText, which pads numeric text according to it.
	/// </summary>
	TelepenEncoding _encoding;
	/// <summary>
	/// _data holds the content values; _dataForEncoding holds them plus the frame bytes and the
	/// optional check byte.
	/// </summary>
	byte[] _data;
	byte[] _dataForEncoding;
	// The numeric content pattern is part 014's; the ASCII one is read from the hidden table there,
	// as here.
	static string pattern1 = "^[0-9]*$";
	static string pattern2 { get { return ResourceStrings.TelepenAsciiPattern; } }

	public override string GetText()
	{
		return base.GetText();
	}

	/// <summary>
	/// Odd-length numeric text gets a fixed prefix so _getDataForEncoding can read it in pairs.
	/// </summary>
	public override void SetText(string value)
	{
		if (this.GetEncoding() == TelepenEncoding.Numeric)
		{
			if (value.Length % 2 != 0)
			{
				base.SetText(ResourceStrings.bqj(-1709364662) + value);
			}
			else
			{
				base.SetText(value);
			}
		}
		else
		{
			base.SetText(value);
		}
	}

	public TelepenEncoding GetEncoding()
	{
		return _encoding;
	}

	public void SetEncoding(TelepenEncoding value)
	{
		_encoding = value;
	}


	internal override void Validate()
	{

		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeExceptionType.UndefinedTextToEncode);
		}
		else if (!this.IsValidContent(GetContent()))
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}

		base.Validate();

		this.Encode();
	}

	public bool IsValidContent(string txt)
	{

		if (this._encoding == TelepenEncoding.Ascii)
		{
			return Regex.IsMatch(txt, TelepenBarcode.pattern2);
		}

		return Regex.IsMatch(txt, TelepenBarcode.pattern1);

	}


	protected void Encode()
	{
		this._getDataForEncoding();

		string b;
		byte num;

		for (int i = 0; i < _dataForEncoding.Length; i++)
		{
			num = _dataForEncoding[i];

			if (num != 127)
			{
				b = this.MyIntToBinaryString(TelepenBarcode.asciiPattern[num]);

				for (int j = 0; j < b.Length; j++)
				{
					// A '1' is drawn as a bar and a '0' as a space, each one bar width wide.
					AddBar(
						b[j] == '1',
						GetBarWidth()
					);
				}

			}

		}

		if (GetDisplayCode())
		{
			SetResult(GetContent());
		}

	}

	private void _getDataForEncoding()
	{
		int i;
		int j;

		if (this._encoding == TelepenEncoding.Ascii)
		{
			ASCIIEncoding asciiEncoding = new ASCIIEncoding();
			_data = asciiEncoding.GetBytes(this.GetContent());
		}
		else
		{
			_data = new byte[this.GetContent().Length / 2];
			j = 0;

			for (i = 0; i < this.GetContent().Length; i = i + 2)
			{
				// Pairs are read at i and i+1, so numeric content must have even length. A digit
				// followed by X maps to digit + 17 ('5X' gives 22); two digits map to their value
				// + 27 ('42' gives 69, '99' gives 126).
				if (this.GetContent()[i + 1] == 'X' || this.GetContent()[i + 1] == 'x')
				{
					_data[j] = (byte)((byte)this.GetContent()[i] - 48 + 17);
				}
				else
				{
					_data[j] = CalculateValue(GetContent()[i], GetContent()[i + 1]);
				}

				j++;
			}

		}

		// Decides whether a check byte goes just before the stop byte; the check covers only
		// _data, not the start and stop bytes.
		if (GetShowText())
		{
			byte checkSume = CalculateCheckSume(_data);

			_dataForEncoding = new byte[_data.Length + 3];
			_dataForEncoding[_dataForEncoding.Length - 2] = checkSume;

		}
		else
		{
			_dataForEncoding = new byte[_data.Length + 2];
		}

		_dataForEncoding[0] = 0x5F;
		_dataForEncoding[_dataForEncoding.Length - 1] = 0x7A;

		for (i = 0; i < _data.Length; i++)
		{
			_dataForEncoding[i + 1] = _data[i];
		}
	}


	/// <summary>
	/// All table entries are below 65536, so the result is always exactly 16 digits; 5 gives
	/// '0000000000000101'.
	/// </summary>
	private string MyIntToBinaryString(int value)
	{
		int myInt = value;
		int mSize = 16;

		string str = System.Convert.ToString(myInt, 2).PadLeft(mSize, '0');

		return str;
	}

	private byte CalculateValue(char ch1, char ch2)
	{
		return (byte)(((byte)ch1 - 48) * 10 + ((byte)ch2 - 48) + 27);
	}

	/// <summary>
	/// Returns the value that brings the sum up to a multiple of 127: values 69 and 22 sum to 91,
	/// giving 127 - 91 = 36, and a sum already divisible by 127 gives 0.
	/// </summary>
	private byte CalculateCheckSume(byte[] data)
	{
		int num = 0;
		int i;

		for (i = 0; i < data.Length; i++)
		{
			num += data[i];
		}

		if (num % 127 != 0)
		{
			return (byte)(127 - (num % 127));
		}

		return 0;
	}

}
