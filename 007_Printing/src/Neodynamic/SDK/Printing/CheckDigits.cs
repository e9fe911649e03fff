/*
 * Encodes a routing code and a 20-digit tracking code into a 65-character string of T, D, A and F
 * bar states. EncodeBarcode packs both codes into a 13-byte big-endian integer using the
 * byte-array arithmetic helpers and takes an 11-bit CRC of it. It then splits the integer into ten
 * mixed-radix codewords and maps each one through lazily built tables of 13-bit values with five
 * or two set bits. Finally it scatters their bits over the bars using four fixed 65-entry tables.
 * The tables live in static fields shared by every call, and any failed step makes EncodeBarcode
 * return null.
 */
namespace Neodynamic.SDK.Printing
{
	using System.Text;

	internal sealed class CheckDigits
	{
		/// <summary>
		/// For bar n, ascenderCharIndex[n] picks one of the ten characters and ascenderBitShift[n]
		/// picks which of its 13 bits sets the upper half. The descender pair does the same for the
		/// lower half.
		/// </summary>
		private static int[] ascenderCharIndex;
		private static int[] descenderCharIndex;
		private static int[] ascenderBitShift;
		private static int[] descenderBitShift;

		/// <summary>
		/// Set by GetNofTable after the matching table has been filled, so later calls reuse the
		/// table instead of rebuilding it.
		/// </summary>
		private static bool table2Initialized;
		private static bool table5Initialized;
		private static int[] table2Of13;
		private static int[] table5Of13;

		static CheckDigits()
		{
			ascenderCharIndex = new int[65]{ 4,  0,  2,  6,  3,  5,  1,  9,  8,  7,
								1,  2,  0,  6,  4,  8,  2,  9,  5,  3,
								0,  1,  3,  7,  4,  6,  8,  9,  2,  0,
								5,  1,  9,  4,  3,  8,  6,  7,  1,  2,
								4,  3,  9,  5,  7,  8,  3,  0,  2,  1,
								4,  0,  9,  1,  7,  0,  2,  4,  6,  3,
								7,  1,  9,  5,  8 };

			descenderCharIndex = new int[65]{ 7,  1,  9,  5,  8,  0,  2,  4,  6,  3,
								5,  8,  9,  7,  3,  0,  6,  1,  7,  4,
								6,  8,  9,  2,  5,  1,  7,  5,  4,  3,
								8,  7,  6,  0,  2,  5,  4,  9,  3,  0,
								1,  6,  8,  2,  0,  4,  5,  9,  6,  7,
								5,  2,  6,  3,  8,  5,  1,  9,  8,  7,
								4,  0,  2,  6,  3 };

			ascenderBitShift = new int[65]{ 3,  0,  8, 11,  1, 12,  8, 11, 10,  6,
								4, 12,  2,  7,  9,  6,  7,  9,  2,  8,
								4,  0, 12,  7, 10,  9,  0,  7, 10,  5,
								7,  9,  6,  8,  2, 12,  1,  4,  2,  0,
								1,  5,  4,  6, 12,  1,  0,  9,  4,  7,
								5, 10,  2,  6,  9, 11,  2, 12,  6,  7,
								5, 11,  0,  3,  2 };

			descenderBitShift = new int[65]{ 2, 10, 12,  5,  9,  1,  5,  4,  3,  9,
								11,  5, 10,  1,  6,  3,  4,  1, 10,  0,
								2, 11,  8,  6,  1, 12,  3,  8,  6,  4,
								4, 11,  0,  6,  1,  9, 11,  5,  3,  7,
								3, 10,  7, 11,  8,  2, 10,  3,  5,  8,
								0,  3, 12, 11,  8,  4,  5,  1,  3,  0,
								7, 12,  9,  8, 10 };

			table2Initialized = false;
			table5Initialized = false;

			// 78 and 1287 are the counts of 13-bit values with exactly two and exactly five bits
			// set.
			table2Of13 = new int[78];
			table5Of13 = new int[1287];
		}

		/// <summary>
		/// Multiplies a big-endian integer in place by a 16-bit value. It walks two bytes at a time
		/// from the end and carries the upper 16 bits of each product into the next pair. With an
		/// odd length such as 13, the pairs are (11,12) down to (1,2) and byte 0 is handled alone;
		/// any bits above byte 0 are dropped. Returns false only for a null array or a length below
		/// 1.
		/// </summary>
		private static bool MultiplyByShort(ref byte[] number, int length, ushort multiplier)
		{
			if (number == null)
			{
				return false;
			}
			if (length < 1)
			{
				return false;
			}

			int index = length - 1;
			uint carry = 0;

			while (index > 0)
			{
				uint product = number[index];
				product |= (uint)number[(index - 1)] << 8;
				product *= multiplier;
				product += carry;
				number[index] = (byte)product;
				number[(index - 1)] = (byte)(product >> 8);
				carry = product >> 16;
				index -= 2;
			}

			if (index == 0)
			{
				uint product = number[0];
				product *= multiplier;
				product += carry;
				number[0] = (byte)product;
			}

			return true;
		}

		/// <summary>
		/// Long division in place of a big-endian integer by a non-zero 16-bit divisor, leaving the
		/// quotient in the array and the remainder in remainder. With an odd length, byte 0 is
		/// divided alone first. Each following two-byte chunk is then divided with the previous
		/// remainder as its top 16 bits. Needs a length of at least 2.
		/// </summary>
		private static bool DivideByShort(ref byte[] number, int length, ushort divisor, ref uint remainder)
		{
			remainder = 0;

			if (number == null)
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

			uint rest;
			int index;

			if (length % 2 == 1)
			{
				uint value = number[0];
				rest = value % divisor;
				value /= divisor;
				number[0] = (byte)value;
				index = 1;
			}
			else
			{
				rest = 0;
				index = 0;
			}
			while (index < length)
			{
				// rest is below the divisor, so rest shifted left by 16, plus 16 more bits, still
				// fits in a uint.
				uint value = rest << 16;
				value |= (uint)number[index] << 8;
				value |= number[(index + 1)];
				rest = value % divisor;
				value /= divisor;
				number[index] = (byte)(value >> 8);
				number[(index + 1)] = (byte)value;
				index += 2;
			}

			remainder = rest;
			return true;
		}

		/// <summary>
		/// Adds a 16-bit value to the last two bytes, then ripples a carry byte by byte toward the
		/// front while one remains. It reads byte length − 2, so the array needs at least two
		/// bytes.
		/// </summary>
		private static bool AddShort(ref byte[] number, int length, ushort addend)
		{
			if (number == null)
			{
				return false;
			}
			if (length < 1)
			{
				return false;
			}

			int index;
			uint carry;
			bool overflow = false;

			uint sum = number[(length - 1)];
			sum |= (uint)number[(length - 2)] << 8;
			sum += addend;
			number[(length - 1)] = (byte)sum;
			number[(length - 2)] = (byte)(sum >> 8);
			carry = sum > 65535 ? 1U : 0;

			for (index = length - 3; carry == 1 && index > 0; carry = overflow ? 1U : 0, index--)
			{
				sum = carry + number[index];
				number[index] = (byte)sum;
				overflow = sum > 255;
			}

			return true;
		}

		/// <summary>
		/// Splits the number into mixed-radix digits: each entry's First is its radix and its
		/// Second receives the digit. Dividing from the last entry backwards makes digits[count −
		/// 1] the least significant digit, and the number is left holding the final quotient.
		/// Example: 47 with radices (10, 10) puts 7 in the second entry, 4 in the first, and leaves
		/// 0.
		/// </summary>
		private static bool ExtractDigits(ref byte[] number, int length, ref Pair[] digits, int count)
		{
			uint remainder = 0;
			int index = count - 1;

			while (index >= 0)
			{
				if (!DivideByShort(ref number, length, (ushort)digits[index].First, ref remainder))
				{
					return false;
				}
				else
				{
					digits[index].Second = (int)remainder;
				}

				index--;
			}

			return true;
		}

		/// <summary>
		/// Inverse of ExtractDigits. It zeroes the array, then for each entry from first to last
		/// computes number × First + Second, so the first digit ends up most significant. Example:
		/// (radix 10, digit 4) then (radix 10, digit 7) gives 0×10+4 = 4, then 4×10+7 = 47.
		/// </summary>
		private static bool BuildNumber(ref Pair[] digits, int count, ref byte[] number, int length)
		{
			int index;

			for (index = 0; index < length; index++)
			{
				number[index] = 0;
			}

			for (index = 0; index < count; index++)
			{
				if (!MultiplyByShort(ref number, length, (ushort)digits[index].First))
				{
					return false;
				}

				if (!AddShort(ref number, length, (ushort)digits[index].Second))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Mirrors all 16 bits, so 0x0001 becomes 0x8000. InitializeNofTable shifts the result
		/// right by 3 to mirror a 13-bit value.
		/// </summary>
		private static ushort ReverseBits(ushort value)
		{
			ushort result = 0;

			for (int i = 0; i < 16; i++)
			{
				result <<= 1;
				result |= (ushort)(value & 1);
				value >>= 1;
			}

			return result;
		}

		/// <summary>
		/// Fills table with every 13-bit value that has exactly bitCount set bits. Each value that
		/// differs from its bit mirror is placed from the front, directly followed by that mirror;
		/// values equal to their mirror fill from the back. A value whose mirror is smaller is
		/// skipped, because it was already placed as that mirror's partner. Success needs the two
		/// ends to meet exactly, which requires tableLength to equal the number of such values.
		/// </summary>
		private static bool InitializeNofTable(ref int[] table, int bitCount, int tableLength)
		{
			int value;
			int lowIndex = 0;
			int highIndex = tableLength - 1;

			for (value = 0; value < 8192; value++)
			{
				int bit;
				int reversed;
				int setBits = 0;

				// Counts the set bits among the low 13 bits of value.
				for (bit = 0; bit < 13; bit++)
				{
					int previous = setBits;

					int increment;
					if ((value & (1 << bit)) == 0)
					{
						increment = 0;
					}
					else
					{
						increment = 1;
					}

					setBits = previous + increment;
				}

				if (setBits == bitCount)
				{
					reversed = ReverseBits((ushort)value) >> 3;

					bool isSymmetric = (value == reversed);
					if (reversed >= value)
					{
						if (isSymmetric)
						{
							table[highIndex] = value;
							highIndex--;
						}
						else
						{
							table[lowIndex] = value;
							lowIndex++;
							table[lowIndex] = reversed;
							lowIndex++;
						}
					}
				}
			}

			if (lowIndex != (highIndex + 1))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Hands back the cached five-bit (1287 entries) or two-bit (78 entries) table, building it
		/// on first use. Any other bitCount, or a failed build, returns false with tableLength 0.
		/// </summary>
		private static bool GetNofTable(int bitCount, ref int[] table, ref int tableLength)
		{
			tableLength = 0;
			switch (bitCount)
			{
				case 2:
					if (!table2Initialized)
					{
						if (!InitializeNofTable(ref table2Of13, 2, 78))
						{
							return false;
						}
					}

					table = table2Of13;
					tableLength = 78;
					table2Initialized = true;
					return true;

				case 5:
					if (!table5Initialized)
					{
						if (!InitializeNofTable(ref table5Of13, 5, 1287))
						{
							return false;
						}
					}

					table = table5Of13;
					tableLength = 1287;
					table5Initialized = true;
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Computes an 11-bit CRC over the 102 low bits of the 13-byte number, starting from 2047
		/// with polynomial 3893 and masking the register to 11 bits after each step. Byte 0 is
		/// shifted left by 5 so its bit 5 lines up with the tested bit 10, and only its six low
		/// bits are fed in. Each of the 12 further bytes is shifted left by 3 so all eight of its
		/// bits are fed in, most significant first: 6 + 96 = 102 bits.
		/// </summary>
		private static ushort ComputeCrc11(ref byte[] number)
		{
			ushort crc;
			ushort data;
			int bit;
			int index;
			ushort polynomial = 3893;

			crc = 2047;
			data = (ushort)(number[0] << 5);
			for (bit = 2; bit < 8; bit++)
			{
				if (((crc ^ data) & 1024) != 0)
				{
					crc = (ushort)((crc << 1) ^ polynomial);
				}
				else
				{
					crc <<= 1;
				}

				crc &= 2047;
				data <<= 1;
			}

			for (index = 1; index < 13; index++)
			{
				data = (ushort)(number[index] << 3);

				for (bit = 0; bit < 8; bit++)
				{
					if (((crc ^ data) & 1024) != 0)
					{
						crc = (ushort)((crc << 1) ^ polynomial);
					}
					else
					{
						crc <<= 1;
					}

					crc &= 2047;
					data <<= 1;
				}
			}

			return crc;
		}

		/// <summary>
		/// Null inputs become empty strings. trackingCode needs at least 20 characters, and every
		/// character used from either code must be a decimal digit; otherwise indexing or parsing
		/// throws. The result is null when the routing length is not 0, 5 or 9 or 11, or when any
		/// packing or table step fails.
		/// </summary>
		public static string EncodeBarcode(string trackingCode, string routingCode)
		{
			if (trackingCode == null)
			{
				trackingCode = string.Empty;
			}
			if (routingCode == null)
			{
				routingCode = string.Empty;
			}
			int i = 0;
			byte[] binaryData = new byte[13];
			Pair[] routing = new Pair[12];
			Pair[] routingOffset = new Pair[12];

			int charIndex;
			int barIndex;

			Pair[] codewords;
			Pair[] characters;

			int codewordIndex;
			StringBuilder bars;

			char digit;
			int table5Length;
			int[] descenders;
			ushort crc;
			int table2Length;
			int[] ascenders;
			int[] table5;
			int[] table2;

			// routing holds the routing code as 12 right-aligned radix-10 digits, and
			// routingOffset holds a constant that depends on the code's length.
			for (i = 0; i < 12; i++)
			{
				routing[i].First = 10;
				routing[i].Second = 0;
				routingOffset[i].First = 10;
				routingOffset[i].Second = 0;
			}

			// A 5-digit code sits at positions 7–11 and gets 1 added, so 12345 becomes 12346. A
			// 9-digit code gets 100001 added and an 11-digit code gets 1000100001. The resulting
			// ranges never overlap across lengths, and an empty code stays 0.
			switch (routingCode.Length)
			{
				case 0:
					break;

				case 5:
					for (i = 0; i < 5; i++)
					{
						ref Pair routingDigit = ref routing[i + 7];
						digit = routingCode[i];
						routingDigit.Second = int.Parse(digit.ToString());
					}

					routingOffset[11].Second = 1;
					break;

				case 9:
					for (i = 0; i < 9; i++)
					{
						ref Pair routingDigit = ref routing[i + 3];
						digit = routingCode[i];
						routingDigit.Second = int.Parse(digit.ToString());
					}

					routingOffset[11].Second = 1;
					routingOffset[6].Second = 1;
					break;

				case 11:
					for (i = 0; i < 11; i++)
					{
						ref Pair routingDigit = ref routing[i + 1];
						digit = routingCode[i];
						routingDigit.Second = int.Parse(digit.ToString());
					}

					routingOffset[11].Second = 1;
					routingOffset[6].Second = 1;
					routingOffset[2].Second = 1;
					break;

				default:
					return (null);
			}

			// Adds the offsets digit by digit from the least significant end, carrying into the
			// next position. Position 0 receives only its offset, which is always 0.
			i = 11;
			while (true)
			{
				routing[i].Second += routingOffset[i].Second;

				if (i <= 0)
				{
					break;
				}
				if (routing[i].Second >= 10)
				{
					routing[i].Second -= 10;
					routing[i - 1].Second++;
				}
				i--;
			}

			if (!BuildNumber(ref routing, 12, ref binaryData, 13))
			{
				return (null);
			}

			// Appends the tracking digits: radix 10 for the first, radix 5 for the second, and
			// radix 10 for the remaining 18.
			MultiplyByShort(ref binaryData, 13, 10);
			digit = trackingCode[0];
			AddShort(ref binaryData, 13, ushort.Parse(digit.ToString()));

			MultiplyByShort(ref binaryData, 13, 5);
			digit = trackingCode[1];
			AddShort(ref binaryData, 13, ushort.Parse(digit.ToString()));

			for (i = 2; i < 20; i++)
			{
				MultiplyByShort(ref binaryData, 13, 10);
				digit = trackingCode[i];
				AddShort(ref binaryData, 13, ushort.Parse(digit.ToString()));
			}

			// Taken before ExtractDigits, which overwrites binaryData with its quotient.
			crc = ComputeCrc11(ref binaryData);

			table5 = null;
			table5Length = 0;
			if (!GetNofTable(5, ref table5, ref table5Length))
			{
				return (null);
			}

			table2 = null;
			table2Length = 0;
			if (!GetNofTable(2, ref table2, ref table2Length))
			{
				return (null);
			}

			// Every codeword has radix 1365 (1287 + 78), except the first with radix 659 and the
			// last with radix 636.
			codewords = new Pair[10];
			for (codewordIndex = 0; codewordIndex < 10; codewordIndex++)
			{
				codewords[codewordIndex].First = table5Length + table2Length;
				codewords[codewordIndex].Second = 0;
			}

			codewords[0].First = 659;
			codewords[9].First = 636;

			if (!ExtractDigits(ref binaryData, 13, ref codewords, 10))
			{
				return (null);
			}

			if (codewords[0].Second >= 659)
			{
				return null;
			}
			if (codewords[9].Second >= 636)
			{
				return null;
			}

			// Doubling makes the last codeword even, at most 1270, which is still below 1365.
			codewords[9].Second *= 2;

			// Bit 10 of the CRC moves the first codeword into the upper range 659–1317.
			if ((crc >> 10) != 0)
			{
				codewords[0].Second += 659;
			}

			characters = new Pair[10];
			for (charIndex = 0; charIndex < 10; charIndex++)
			{
				if (codewords[charIndex].Second >= (table5Length + table2Length))
				{
					return null;
				}

				// A codeword below 1287 picks a five-bit value; a higher one picks a two-bit value
				// at index codeword − 1287.
				if (codewords[charIndex].Second >= table5Length)
				{
					characters[charIndex].First = 8192;
					characters[charIndex].Second = table2[(codewords[charIndex].Second - table5Length)];
				}
				else
				{
					characters[charIndex].First = 8192;
					characters[charIndex].Second = table5[codewords[charIndex].Second];
				}
			}

			// Each of CRC bits 0–9 that is set inverts all 13 bits of the matching character.
			for (charIndex = 0; charIndex < 10; charIndex++)
			{
				if ((crc & (1 << charIndex)) != 0)
				{
					characters[charIndex].Second = (~characters[charIndex].Second) & 0x001FFF;
				}
			}

			ascenders = new int[65];
			descenders = new int[65];
			// Example: for bar 0, the ascender is bit 3 of character 4 and the descender is bit 2
			// of character 7.
			for (barIndex = 0; barIndex < 65; barIndex++)
			{
				ascenders[barIndex] = (characters[ascenderCharIndex[barIndex]].Second >> ascenderBitShift[barIndex]) & 1;
				descenders[barIndex] = (characters[descenderCharIndex[barIndex]].Second >> descenderBitShift[barIndex]) & 1;
			}

			bars = new StringBuilder();

			// Neither half gives T, descender only gives D, ascender only gives A, and both give
			// F.
			for (barIndex = 0; barIndex < 65; barIndex++)
			{
				if (ascenders[barIndex] == 0)
				{
					if (descenders[barIndex] == 0)
					{
						bars.Append('T');
					}
					else
					{
						bars.Append('D');
					}
				}
				else
				{
					if (descenders[barIndex] == 0)
					{
						bars.Append('A');
					}
					else
					{
						bars.Append('F');
					}
				}
			}

			return bars.ToString();
		}
	}
}
