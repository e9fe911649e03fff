/*
 * Converts between byte arrays and text over a 32-character alphabet, five bits per character,
 * filling bits from the low end of each byte first. Both directions share the alphabet string, so
 * a character's index in it is its five-bit value.
 */
using System;
using System.Text;

internal sealed class Base32Codec
{
	public Base32Codec()
	{
	}

	/// <summary>
	/// DecodeText upper-cases its input before calling IndexOf, so lower-case text decodes the same
	/// way as upper-case.
	/// </summary>
	private static string alphabet = StringTable.abv(1554899298);

	public static byte[] DecodeText(string text)
	{
		text = text.ToUpper();
		// Only whole bytes are kept. For example, 8 characters carry 40 bits and give 5 bytes,
		// while 10 characters carry 50 bits and give 6 bytes, dropping the 2 leftover bits.
		byte[] array = new byte[text.Length * 5 / 8];
		if (text.Length < 3)
		{
			array[0] = (byte)(Base32Codec.alphabet.IndexOf(text[0]) | Base32Codec.alphabet.IndexOf(text[1]) << 5);
		}
		else
		{
			// num is a bit buffer holding num2 valid low bits. After each byte is taken out,
			// five-bit values are shifted in above the remaining bits until at least 8 are held or
			// the text runs out.
			int num = Base32Codec.alphabet.IndexOf(text[0]) | Base32Codec.alphabet.IndexOf(text[1]) << 5;
			int num2 = 10;
			int num3 = 2;
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)num;
				num >>= 8;
				num2 -= 8;
				while (num2 < 8 && num3 < text.Length)
				{
					num |= Base32Codec.alphabet.IndexOf(text[num3++]) << num2;
					num2 += 5;
				}
			}
		}
		return array;
	}

	public static string EncodeBytes(byte[] data)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// num minus 5 is the number of low bits of data[i] already emitted. For one byte, the
		// first character takes its low 5 bits and num becomes 10. The second takes its top 3
		// bits, zero-padded above, and num becomes 7.
		int num = 5;
		int i = 0;
		while (i < data.Length)
		{
			byte p;
			if (num > 8)
			{
				p = (byte)(data[i++] >> num - 5);
				if (i != data.Length)
				{
					p = (byte)(((byte)(data[i] << 16 - num) >> 3) | p);
				}
				num -= 3;
			}
			else if (num == 8)
			{
				p = (byte)(data[i++] >> 3);
				num -= 3;
			}
			else
			{
				p = (byte)((byte)(data[i] << 8 - num) >> 3);
				num += 5;
			}
			stringBuilder.Append(Base32Codec.alphabet[(int)p]);
		}
		return stringBuilder.ToString();
	}
}
