/*
 * Turns a numeric routing code and a 20-digit tracking code into a 65-character string of bar
 * states for a four-state barcode. Both codes are folded into one big-endian 13-byte integer by
 * the in-place multiply and add helpers. An 11-bit frame check is taken over that integer.
 * Repeated in-place division then splits it into ten mixed-radix codewords, and each codeword is
 * mapped through lazily built 13-bit tables. The static maps pick one bit of a character for each
 * bar's ascender and descender. The tables and their ready flags are static state shared by every
 * call.
 */
using System.Text;

internal sealed class DigitCalculator
{
	/// <summary>
	/// For each of the 65 bars, these arrays give which of the ten characters, and which bit of it,
	/// drives the ascender or the descender.
	/// </summary>
	private static int[] ascenderCharacterIndexes;

	private static int[] descenderCharacterIndexes;

	private static int[] ascenderBitShifts;

	private static int[] descenderBitShifts;

	/// <summary>
	/// Set only after a successful build, so a failed build is tried again on the next request.
	/// </summary>
	private static bool twoOfThirteenReady;

	private static bool fiveOfThirteenReady;

	private static int[] twoOfThirteenTable;

	private static int[] fiveOfThirteenTable;

	/// <summary>
	/// Multiplies a big-endian integer by a 16-bit value, working in 16-bit chunks from the least
	/// significant end. Each product plus carry stays below 2^32, because 65535*65535+65535 fits in
	/// a uint. Any carry out of byte 0 is dropped.
	/// </summary>
	private static bool MultiplyInPlace(ref byte[] bytes, int length, ushort multiplier)
	{
		if (bytes == null)
		{
			return false;
		}
		if (length < 1)
		{
			return false;
		}
		int num = 0;
		uint carry = 0u;
		num = length - 1;
		uint value;
		while (num > 0)
		{
			value = (uint)bytes[num];
			value |= (uint)bytes[num - 1] << 8;
			value *= multiplier;
			value += carry;
			bytes[num] = (byte)value;
			bytes[num - 1] = (byte)(value >> 8);
			carry = (value >> 16);
			num -= 2;
		}
		// With an odd length such as 13, the pairs cover bytes 1..12 and byte 0 is left over on
		// its own.
		if (num == 0)
		{
			value = (uint)bytes[0];
			value *= multiplier;
			value += carry;
			bytes[0] = (byte)value;
		}
		return true;
	}

	/// <summary>
	/// Long division of a big-endian integer by a 16-bit divisor, from the most significant end.
	/// The quotient overwrites the bytes and the final remainder is returned.
	/// </summary>
	private static bool DivideInPlace(ref byte[] bytes, int length, ushort divisor, out uint remainder)
	{
		remainder = 0u;
		if (bytes == null)
		{
			return false;
		}
		if (length < 2)
		{
			return false;
		}
		if (divisor == 0)
		{
			return false;
		}
		int num = 0;
		uint rest = 0u;
		uint value;
		// An odd leading byte is divided alone so that the remaining bytes pair up exactly.
		if (length % 2 == 1)
		{
			value = (uint)bytes[0];
			rest = value % divisor;
			value /= divisor;
			bytes[0] = (byte)value;
			num = 1;
		}
		else
		{
			rest = 0u;
			num = 0;
		}
		while (num < length)
		{
			// The remainder is below the divisor, at most 65535, so shifting it up 16 bits still
			// fits in 32 bits.
			value = rest << 16;
			value |= (uint)bytes[num] << 8;
			value |= bytes[num + 1];
			rest = value % divisor;
			value /= divisor;
			bytes[num] = (byte)(value >> 8);
			bytes[num + 1] = (byte)value;
			num += 2;
		}
		remainder = rest;
		return true;
	}

	/// <summary>
	/// Adds a 16-bit value to the low two bytes and ripples any carry toward the front one byte at
	/// a time.
	/// </summary>
	private static bool AddInPlace(ref byte[] bytes, int length, ushort addend)
	{
		if (bytes == null)
		{
			return false;
		}
		if (length < 1)
		{
			return false;
		}
		int num = 0;
		uint value = (uint)bytes[length - 1];
		value |= (uint)bytes[length - 2] << 8;
		value += addend;
		bytes[length - 1] = (byte)value;
		bytes[length - 2] = (byte)(value >> 8);
		uint carry = (uint)(value > 65535 ? 1 : 0);
		num = length - 3;
		while (carry == 1 && num > 0)
		{
			value = carry + bytes[num];
			bytes[num] = (byte)value;
			carry = (uint)(value > 255 ? 1 : 0);
			num--;
		}
		return true;
	}

	/// <summary>
	/// Mixed-radix split: dividing from the last codeword backward leaves the least significant
	/// digit in the last slot. Each Width is the radix and each Height receives the digit.
	/// </summary>
	private static bool ConvertToCodewords(ref byte[] bytes, int length, ref Size2[] codewords, int count)
	{
		uint remainder = 0u;
		int num = count - 1;
		while (num >= 0)
		{
			if (!DivideInPlace(ref bytes, length, (ushort)codewords[num].Width, out remainder))
			{
				return false;
			}
			codewords[num].Height = (int)remainder;
			num--;
		}
		return true;
	}

	/// <summary>
	/// Horner evaluation: the buffer is zeroed, then for each digit it becomes value*radix+digit,
	/// most significant digit first.
	/// </summary>
	private static bool ConvertToBytes(ref Size2[] digits, int count, ref byte[] bytes, int length)
	{
		int num = 0;
		while (num < length)
		{
			bytes[num] = 0;
			num++;
		}
		num = 0;
		while (num < count)
		{
			if (!MultiplyInPlace(ref bytes, length, (ushort)digits[num].Width))
			{
				return false;
			}
			if (!AddInPlace(ref bytes, length, (ushort)digits[num].Height))
			{
				return false;
			}
			num++;
		}
		return true;
	}

	/// <summary>
	/// Mirrors all 16 bits, so bit 0 becomes bit 15.
	/// </summary>
	private static ushort ReverseBits(ushort value)
	{
		ushort result = 0;
		int num = 0;
		while (num < 16)
		{
			result <<= 1;
			result = (ushort)(result | (ushort)(value & 1));
			value = (ushort)(value >> 1);
			num++;
		}
		return result;
	}

	/// <summary>
	/// Lists every 13-bit value with exactly bitCount set bits. Non-palindromic values go to the
	/// front in value/reverse pairs, and palindromes fill from the back. For 2-of-13 that is 78
	/// entries, 6 of them palindromes. It succeeds only if the two fills meet exactly.
	/// </summary>
	private static bool BuildTable(ref int[] table, int bitCount, int size)
	{
		int index = 0;
		int end = size - 1;
		for (int value = 0; value < 8192; value++)
		{
			int bits = 0;
			for (int i = 0; i < 13; i++)
			{
				bits += ((value & (1 << i)) == 0) ? 0 : 1;
			}
			if (bits == bitCount)
			{
				// Shifting right by 3 turns the 16-bit reversal into a 13-bit reversal.
				int reversed = ReverseBits((ushort)value) >> 3;
				bool symmetric = value == reversed;
				// Handles each mirror pair once, from its smaller member.
				if (reversed >= value)
				{
					if (symmetric)
					{
						table[end] = value;
						end--;
					}
					else
					{
						table[index] = value;
						index++;
						table[index] = reversed;
						index++;
					}
				}
			}
		}
		return index == end + 1;
	}

	private static bool GetTable(int bitCount, out int[] table, out int size)
	{
		size = 0;
		switch (bitCount)
		{
		case 2:
			if (!twoOfThirteenReady && !BuildTable(ref twoOfThirteenTable, 2, 78))
			{
				table = null;
				return false;
			}
			table = twoOfThirteenTable;
			size = 78;
			twoOfThirteenReady = true;
			return true;
		case 5:
			if (!fiveOfThirteenReady && !BuildTable(ref fiveOfThirteenTable, 5, 1287))
			{
				table = null;
				return false;
			}
			table = fiveOfThirteenTable;
			size = 1287;
			fiveOfThirteenReady = true;
			return true;
		default:
			table = null;
			return false;
		}
	}

	/// <summary>
	/// 11-bit CRC with an all-ones start and polynomial 0xF35, fed MSB-first over 102 bits. These
	/// are the low 6 bits of byte 0, then all 8 bits of bytes 1 to 12.
	/// </summary>
	private static ushort ComputeFrameCheck(ref byte[] bytes)
	{
		ushort fcs = 2047;
		ushort polynomial = 3893;
		// Shifting by 5 puts bit 5 of byte 0 at the tested bit 10, so its top two bits are
		// skipped.
		ushort data = (ushort)(bytes[0] << 5);
		for (int i = 2; i < 8; i++)
		{
			if (((fcs ^ data) & 1024) != 0)
			{
				fcs = (ushort)(fcs << 1 ^ polynomial);
			}
			else
			{
				fcs = (ushort)(fcs << 1);
			}
			fcs = (ushort)(fcs & 2047);
			data = (ushort)(data << 1);
		}
		for (int j = 1; j < 13; j++)
		{
			data = (ushort)(bytes[j] << 3);
			for (int i = 0; i < 8; i++)
			{
				if (((fcs ^ data) & 1024) != 0)
				{
					fcs = (ushort)(fcs << 1 ^ polynomial);
				}
				else
				{
					fcs = (ushort)(fcs << 1);
				}
				fcs = (ushort)(fcs & 2047);
				data = (ushort)(data << 1);
			}
		}
		return fcs;
	}

	/// <summary>
	/// Returns null when the routing length is not 0, 5, 9 or 11, or when a conversion or range
	/// check fails. The tracking code is read as 20 digits.
	/// </summary>
	public static string ComputeBitPattern(string trackingCode, string routingCode)
	{
		if (trackingCode == null)
		{
			trackingCode = string.Empty;
		}
		if (routingCode == null)
		{
			routingCode = string.Empty;
		}
		int num = 0;
		byte[] bytes = new byte[13];
		Size2[] digits = new Size2[12];
		Size2[] increments = new Size2[12];
		for (num = 0; num < 12; num++)
		{
			digits[num].Width = 10;
			digits[num].Height = 0;
			increments[num].Width = 10;
			increments[num].Height = 0;
		}
		int length = routingCode.Length;
		// Routing digits are right-aligned in a 12-digit decimal number. The increments add 1,
		// 100000 and 1000000000 by length, e.g. 5-digit 99999 becomes 100000, so each length gets
		// its own range.
		switch (length)
		{
		case 0:
			break;
		case 5:
			for (num = 0; num < 5; num++)
			{
				digits[num + 7].Height = int.Parse(routingCode[num].ToString());
			}
			increments[11].Height = 1;
			break;
		case 9:
			for (num = 0; num < 9; num++)
			{
				digits[num + 3].Height = int.Parse(routingCode[num].ToString());
			}
			increments[11].Height = 1;
			increments[6].Height = 1;
			break;
		case 11:
			for (num = 0; num < 11; num++)
			{
				digits[num + 1].Height = int.Parse(routingCode[num].ToString());
			}
			increments[11].Height = 1;
			increments[6].Height = 1;
			increments[2].Height = 1;
			break;
		default:
			return null;
		}
		// Propagates the increments from the units digit upward, carrying into the next digit.
		for (num = 11; num >= 0; num--)
		{
			digits[num].Height += increments[num].Height;
			if (num > 0 && digits[num].Height >= 10)
			{
				digits[num].Height -= 10;
				digits[num - 1].Height++;
			}
		}
		if (!ConvertToBytes(ref digits, 12, ref bytes, 13))
		{
			return null;
		}
		// The second tracking digit is taken in base 5, and every other digit in base 10.
		MultiplyInPlace(ref bytes, 13, 10);
		char c = trackingCode[0];
		AddInPlace(ref bytes, 13, ushort.Parse(c.ToString()));
		MultiplyInPlace(ref bytes, 13, 5);
		c = trackingCode[1];
		AddInPlace(ref bytes, 13, ushort.Parse(c.ToString()));
		for (num = 2; num < 20; num++)
		{
			MultiplyInPlace(ref bytes, 13, 10);
			c = trackingCode[num];
			AddInPlace(ref bytes, 13, ushort.Parse(c.ToString()));
		}
		ushort fcs = ComputeFrameCheck(ref bytes);
		int[] fiveTable = null;
		int fiveCount = 0;
		if (!GetTable(5, out fiveTable, out fiveCount))
		{
			return null;
		}
		int[] twoTable = null;
		int twoCount = 0;
		if (!GetTable(2, out twoTable, out twoCount))
		{
			return null;
		}
		// Radices: 659 for the first codeword, 1287+78=1365 for the middle eight, and 636 for the
		// last.
		Size2[] codewords = new Size2[10];
		for (int i = 0; i < 10; i++)
		{
			codewords[i].Width = fiveCount + twoCount;
			codewords[i].Height = 0;
		}
		codewords[0].Width = 659;
		codewords[9].Width = 636;
		if (!ConvertToCodewords(ref bytes, 13, ref codewords, 10))
		{
			return null;
		}
		if (codewords[0].Height >= 659)
		{
			return null;
		}
		if (codewords[9].Height >= 636)
		{
			return null;
		}
		// Doubling makes the last codeword even. The frame check's top bit adds 659 to the first
		// codeword, which keeps it below 1318.
		codewords[9].Height *= 2;
		if ((fcs & 0x400u) != 0u)
		{
			codewords[0].Height += 659;
		}
		Size2[] characters = new Size2[10];
		for (int j = 0; j < 10; j++)
		{
			if (codewords[j].Height >= fiveCount + twoCount)
			{
				return null;
			}
			// Codewords 0..1286 index the 5-of-13 table, and higher ones index the 2-of-13 table
			// after subtracting 1287.
			if (codewords[j].Height >= fiveCount)
			{
				characters[j].Width = 8192;
				characters[j].Height = twoTable[codewords[j].Height - fiveCount];
			}
			else
			{
				characters[j].Width = 8192;
				characters[j].Height = fiveTable[codewords[j].Height];
			}
		}
		// The low ten bits of the frame check each invert the 13 bits of one character.
		for (int j = 0; j < 10; j++)
		{
			if ((fcs & (1 << j)) != 0)
			{
				characters[j].Height = (~characters[j].Height & 8191);
			}
		}
		int[] ascenders = new int[65];
		int[] descenders = new int[65];
		for (num = 0; num < 65; num++)
		{
			ascenders[num] = characters[ascenderCharacterIndexes[num]].Height >> ascenderBitShifts[num] & 1;
			descenders[num] = characters[descenderCharacterIndexes[num]].Height >> descenderBitShifts[num] & 1;
		}
		// T means neither part, D descender only, A ascender only and F both.
		StringBuilder stringBuilder = new StringBuilder();
		for (num = 0; num < 65; num++)
		{
			if (ascenders[num] == 0)
			{
				if (descenders[num] == 0)
				{
					stringBuilder.Append('T');
				}
				else
				{
					stringBuilder.Append('D');
				}
			}
			else if (descenders[num] == 0)
			{
				stringBuilder.Append('A');
			}
			else
			{
				stringBuilder.Append('F');
			}
		}
		return stringBuilder.ToString();
	}
}
