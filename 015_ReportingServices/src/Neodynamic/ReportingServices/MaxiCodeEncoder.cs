/*
 * Builds a four-state bar string, each character a bar value 0 to 3, from a two-digit format code,
 * an eight-digit delivery point and optional customer text. Encode picks a mode from the format
 * code, turns digits into bar pairs and text into bar triples, pads them, then regroups all bars
 * into base-4 triples that serve as 6-bit codewords. CalculateParity divides those codewords by a
 * fixed degree-four generator over GF(64), using the multiplication table that InitializeTables
 * fills on the first Encode call. The four remainder symbols are appended as bar triples, and the
 * whole is wrapped in "13" start and stop pairs.
 */
using System;
using System.Text;

namespace Neodynamic.ReportingServices
{
	internal sealed class MaxiCodeEncoder
	{
		/// <summary>
		/// GF(64) products reduced by the polynomial 67; multiplyTable[a, b] is a times b once
		/// InitializeTables has run.
		/// </summary>
		private static int[,] multiplyTable;

		/// <summary>
		/// Generator coefficients, lowest power first; index 4 is 1, so the generator is monic.
		/// </summary>
		private static int[] generatorPolynomial;

		private static string digitTable;

		/// <summary>
		/// Holds three bars per character, indexed by character class in EncodeCustomerInfo; the
		/// last two triples serve space and '#'.
		/// </summary>
		private static string customerInfoTable;

		/// <summary>
		/// Entry i is i written as three base-4 digits, e.g. 27 is "123" (16+8+3), so a bar triple
		/// and a 6-bit codeword convert both ways.
		/// </summary>
		private static string[] barTriples;

		private static bool initialized;

		static MaxiCodeEncoder()
		{
			multiplyTable = new int[64, 64];
			generatorPolynomial = new int[5];
			digitTable = "00010210111220212230";
			customerInfoTable = "000001002010011012020021022100101102110111112120121122200201202210211212220221023030031032033103113123130131132133203213223230231232233303313323330331332333222300301302310311312320321322003013";
			string[] triples = new string[64];
			triples[0] = "000";
			triples[1] = "001";
			triples[2] = "002";
			triples[3] = "003";
			triples[4] = "010";
			triples[5] = "011";
			triples[6] = "012";
			triples[7] = "013";
			triples[8] = "020";
			triples[9] = "021";
			triples[10] = "022";
			triples[11] = "023";
			triples[12] = "030";
			triples[13] = "031";
			triples[14] = "032";
			triples[15] = "033";
			triples[16] = "100";
			triples[17] = "101";
			triples[18] = "102";
			triples[19] = "103";
			triples[20] = "110";
			triples[21] = "111";
			triples[22] = "112";
			triples[23] = "113";
			triples[24] = "120";
			triples[25] = "121";
			triples[26] = "122";
			triples[27] = "123";
			triples[28] = "130";
			triples[29] = "131";
			triples[30] = "132";
			triples[31] = "133";
			triples[32] = "200";
			triples[33] = "201";
			triples[34] = "202";
			triples[35] = "203";
			triples[36] = "210";
			triples[37] = "211";
			triples[38] = "212";
			triples[39] = "213";
			triples[40] = "220";
			triples[41] = "221";
			triples[42] = "222";
			triples[43] = "223";
			triples[44] = "230";
			triples[45] = "231";
			triples[46] = "232";
			triples[47] = "233";
			triples[48] = "300";
			triples[49] = "301";
			triples[50] = "302";
			triples[51] = "303";
			triples[52] = "310";
			triples[53] = "311";
			triples[54] = "312";
			triples[55] = "313";
			triples[56] = "320";
			triples[57] = "321";
			triples[58] = "322";
			triples[59] = "323";
			triples[60] = "330";
			triples[61] = "331";
			triples[62] = "332";
			triples[63] = "333";
			barTriples = triples;
			initialized = false;
		}

		private static void InitializeTables()
		{
			if (!initialized)
			{
				// 67 is x^6+x+1; when doubling reaches bit 6, XOR with it clears that bit and adds
				// x+1, e.g. 32*2 = 64 becomes 64^67 = 3.
				int primitivePolynomial = 67;
				int fieldSize = 64;
				int num = 0;
				while (num < 64)
				{
					multiplyTable[0, num] = 0;
					multiplyTable[1, num] = num;
					num++;
				}
				int num2 = 1;
				int num3 = 0;
				// Each pass builds the row for num2*2 by doubling every entry of row num2, so rows
				// fill along successive powers of 2; the last passes wrap past 1 and rewrite rows
				// already built.
				while (num3 < 64)
				{
					int num4 = num2 * 2;
					if (num4 >= fieldSize)
					{
						num4 ^= primitivePolynomial;
					}
					for (int i = 0; i < 64; i++)
					{
						multiplyTable[num4, i] = multiplyTable[num2, i] * 2;
						if (multiplyTable[num4, i] >= fieldSize)
						{
							multiplyTable[num4, i] ^= primitivePolynomial;
						}
					}
					num2 = num4;
					num3++;
				}
				generatorPolynomial[0] = 48;
				generatorPolynomial[1] = 17;
				generatorPolynomial[2] = 29;
				generatorPolynomial[3] = 30;
				generatorPolynomial[4] = 1;
				// Set only after the table is complete, so later calls skip the work.
				initialized = true;
			}
		}

		private static string EncodeCustomerInfo(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			for (int i = 0; i < text.Length; i++)
			{
				// The cast keeps the low 8 bits of the char; upper-case, lower-case and digits
				// start at offsets 0, 78 and 156, e.g. 'C' gives (67-65)*3 = 6.
				byte b = (byte)text[i];
				if (b > 64 && b < 91)
				{
					num = (b - 65) * 3;
				}
				else if (b > 96 && b < 123)
				{
					num = (b - 97) * 3 + 78;
				}
				else if (b > 47 && b < 58)
				{
					num = (b - 48) * 3 + 156;
				}
				else if (b == 32)
				{
					// Space and any unlisted character share the next-to-last triple; '#' uses the
					// last one.
					num = customerInfoTable.Length - 6;
				}
				else if (b == 35)
				{
					num = customerInfoTable.Length - 3;
				}
				else
				{
					num = customerInfoTable.Length - 6;
				}
				stringBuilder.Append(customerInfoTable, num, 3);
			}
			return stringBuilder.ToString();
		}

		private static string ConvertParityToBars(int[] parity)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < 4; i++)
			{
				stringBuilder.Append(barTriples[parity[i]]);
			}
			return stringBuilder.ToString();
		}

		private static void ConvertBarsToCodewords(string bars, ref int[] values)
		{
			// A triple not found in barTriples leaves its slot unchanged, which is 0 in the fresh
			// array from Encode; more than 100 triples overflow the array and throw.
			int length = bars.Length / 3;
			int i = 1;
			while (i <= length)
			{
				string text = bars.Substring((i - 1) * 3, 3);
				for (int num = 0; num < 64; num++)
				{
					if (barTriples[num] == text)
					{
						values[i - 1] = num;
						break;
					}
				}
				i++;
			}
		}

		private static string EncodeDigits(string digits)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			while (num < digits.Length)
			{
				// Each digit selects two bars at offset digit*2, e.g. '3' reads digitTable[6..7];
				// a non-digit makes int.Parse throw.
				int num2 = int.Parse(digits[num].ToString()) * 2;
				stringBuilder.Append(digitTable, num2, 2);
				num++;
			}
			return stringBuilder.ToString();
		}

		public static string Encode(string data, out string parityText)
		{
			string result;
			try
			{
				InitializeTables();
				// Null data or data shorter than 10 characters throws here.
				string formatCode = data.Substring(0, 2);
				string deliveryPoint = data.Substring(2, 8);
				string customerInfo = string.Empty;
				int mode;
				if (formatCode == "59")
				{
					mode = 59;
					try
					{
						// Takes up to five customer characters; when fewer remain, Substring
						// throws and the rest of the string is used instead, possibly empty.
						customerInfo = data.Substring(10, 5);
					}
					catch (Exception)
					{
						customerInfo = data.Substring(10);
					}
				}
				else if (formatCode == "62" || formatCode == "44")
				{
					mode = 62;
					try
					{
						customerInfo = data.Substring(10, 10);
					}
					catch (Exception)
					{
						customerInfo = data.Substring(10);
					}
				}
				else
				{
					// Other format codes get no customer field, so characters after position 10
					// are ignored.
					mode = 11;
				}
				string formatBars = EncodeDigits(formatCode);
				string deliveryPointBars = EncodeDigits(deliveryPoint);
				string customerBars = string.Empty;
				if (customerInfo != null && customerInfo.Length > 0)
				{
					customerBars = EncodeCustomerInfo(customerInfo);
				}
				int length = customerBars.Length;
				// Customer bars are padded with 3 to 16 or 30 bars; five or ten characters give 15
				// or 30 bars.
				if (mode == 59)
				{
					while (length < 16)
					{
						length++;
						customerBars += "3";
					}
				}
				else if (mode == 62)
				{
					while (length < 30)
					{
						length++;
						customerBars += "3";
					}
				}
				string bars = formatBars + deliveryPointBars + customerBars;
				// Padding to whole triples gives 21, 36 or 51 bars for modes 11, 59 and 62, that
				// is 7, 12 or 17 codewords, and totals of 37, 52 and 67 after parity and the start
				// and stop pairs.
				while (bars.Length % 3 != 0)
				{
					bars += "3";
				}
				int count = bars.Length / 3;
				int[] values = new int[100];
				ConvertBarsToCodewords(bars, ref values);
				int[] parity = new int[4];
				CalculateParity(count, ref values, ref parity);
				string[] value = new string[7]
				{
					parity[0].ToString(),
					" ",
					parity[1].ToString(),
					" ",
					parity[2].ToString(),
					" ",
					parity[3].ToString()
				};
				// The four parity values in decimal, separated by spaces.
				parityText = string.Concat(value);
				string parityBars = ConvertParityToBars(parity);
				result = "13" + bars + parityBars + "13";
			}
			catch (Exception e)
			{
				// Any failure above is rethrown as BarcodeException 12000 with the original
				// message appended.
				throw new BarcodeException(12000, BarcodeException.Errors[12000] + " " + e.Message);
			}
			return result;
		}

		private static void CalculateParity(int count, ref int[] values, ref int[] parity)
		{
			int[] array = new int[31];
			// Codewords are stored reversed above four zero slots, so array[count+3] holds the
			// first codeword as the highest power; the 31-slot array limits count to 27.
			int num = count + 4;
			array[0] = 0;
			array[1] = 0;
			array[2] = 0;
			array[3] = 0;
			int num2 = 4;
			while (num2 <= num - 1)
			{
				array[num2] = values[num - 1 - num2];
				num2++;
			}
			int num3 = count - 1;
			while (num3 >= 0)
			{
				// One long-division step XORs the leading coefficient array[num3+4] times the
				// generator into the array; i = 4 runs last and zeroes that slot, so i = 0 to 3
				// still read the original factor.
				for (int i = 0; i <= 4; i++)
				{
					array[num3 + i] ^= multiplyTable[generatorPolynomial[i], array[num3 + 4]];
				}
				num3--;
			}
			int num4 = 0;
			// The remainder sits in array[0..3] and is copied with its highest power first.
			while (num4 <= 3)
			{
				parity[num4] = array[3 - num4];
				num4++;
			}
		}
	}
}
