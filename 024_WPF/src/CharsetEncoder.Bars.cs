using System;
using System.Text;

// The other half of the Plessey encoder (CharsetEncoder, TableBarcodeEncoder.cs): its bars, ported from the
// printing library's twin (part 007, PatternBarcode2).
internal sealed partial class CharsetEncoder
{
	/// <summary>
	/// The start (the pattern of B), each hexadecimal character's pattern (its four bits, least
	/// significant first), the eight check bits and the stop. The check bits are the remainder of
	/// the data bits divided by the polynomial 111101001, as a CRC; their two halves are read back
	/// as the two check characters. The stop, a hidden string in part 007 and in no table of this
	/// part, is written as two 1-bits and the termination bar.
	/// </summary>
	private void BuildBars()
	{
		string text = GetText();
		byte[] bits = new byte[text.Length * 4 + 8];
		byte[] polynomial = { 1, 1, 1, 1, 0, 1, 0, 0, 1 };

		AddPattern(_patterns[11], _startStop);
		for (int i = 0; i < text.Length; i++)
		{
			int value = Convert.ToInt32(text[i].ToString(), 16);
			AddPattern(_patterns[value], _startStop);
			for (int bit = 0; bit < 4; bit++)
				bits[i * 4 + bit] = (byte)((value >> bit) & 1);
		}

		for (int i = 0; i < text.Length * 4; i++)
		{
			if (bits[i] != 0)
			{
				for (int tap = 0; tap < 9; tap++)
					bits[i + tap] ^= polynomial[tap];
			}
		}

		string zero = _patterns[0].Substring(0, _patterns[0].Length / 4);
		string one = _patterns[15].Substring(0, _patterns[15].Length / 4);
		StringBuilder check = new StringBuilder();
		for (int i = 0; i < 8; i++)
			check.Append(bits[text.Length * 4 + i] == 0 ? zero : one);

		string first = check.ToString(0, check.Length / 2);
		string second = check.ToString(check.Length / 2, check.Length / 2);
		AddPattern(first, _startStop);
		AddPattern(second, _startStop);
		SetTag(CheckCharacter(first) + CheckCharacter(second));

		AddPattern(one + one, _startStop.Substring(0, (one + one).Length));
		AddBar(true, GetModuleWidth());
	}

	private string CheckCharacter(string pattern)
	{
		int value = Array.IndexOf(_patterns, pattern);
		return value < 0 ? pattern : value.ToString("X");
	}
}
