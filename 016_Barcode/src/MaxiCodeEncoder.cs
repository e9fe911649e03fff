/*
 * Encodes a message into codeword text. The first two characters choose one of three layouts, the
 * next eight must be digits, and up to five or ten following characters become data. Digits and
 * characters map to symbol text through lookup tables, and the padded text is cut into 3-character
 * groups, each matched to a codeword 0–63. Four check codewords come from polynomial division over
 * a 64-element field whose tables are built on first use, and every failure in Encode surfaces as
 * BarcodeException 12000.
 */
using System;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Scratch buffer filled by ParseCodewords and read by ComputeCheckCodewords; each Encode call
/// uses its own, which holds up to 100 codewords.
/// </summary>
internal sealed class MaxiCodeEncoder
{
	/// <summary>
	/// multiplicationTable[a, b] holds a times b in the 64-element field; ComputeCheckCodewords
	/// indexes it as [generator coefficient, value].
	/// </summary>
	private static int[,] multiplicationTable;

	private static int[] generatorCoefficients;

	private static string digitTable;

	private static string characterTable;

	private static string[] codewordSymbols;

	private static bool initialized;

	static MaxiCodeEncoder()
	{
		MaxiCodeEncoder.multiplicationTable = new int[64, 64];
		MaxiCodeEncoder.generatorCoefficients = new int[5];
		MaxiCodeEncoder.digitTable = ResourceStrings.GetString(-1709360780);
		MaxiCodeEncoder.characterTable = ResourceStrings.GetString(-1709360785);
		// Holds 64 entries, one per codeword value: ParseCodewords finds a value by its text, and
		// ToSymbols finds the text by its value.
		MaxiCodeEncoder.codewordSymbols = new string[]
		{
			ResourceStrings.GetString(-1709360746),
			ResourceStrings.GetString(-1709360768),
			ResourceStrings.GetString(-1709360758),
			ResourceStrings.GetString(-1709361036),
			ResourceStrings.GetString(-1709361026),
			ResourceStrings.GetString(-1709361048),
			ResourceStrings.GetString(-1709361070),
			ResourceStrings.GetString(-1709361060),
			ResourceStrings.GetString(-1709361082),
			ResourceStrings.GetString(-1709361104),
			ResourceStrings.GetString(-1709361094),
			ResourceStrings.GetString(-1709361116),
			ResourceStrings.GetString(-1709361106),
			ResourceStrings.GetString(-1709361128),
			ResourceStrings.GetString(-1709361150),
			ResourceStrings.GetString(-1709361140),
			ResourceStrings.GetString(-1709360906),
			ResourceStrings.GetString(-1709360928),
			ResourceStrings.GetString(-1709360918),
			ResourceStrings.GetString(-1709360940),
			ResourceStrings.GetString(-1709360930),
			ResourceStrings.GetString(-1709360952),
			ResourceStrings.GetString(-1709360974),
			ResourceStrings.GetString(-1709360964),
			ResourceStrings.GetString(-1709360986),
			ResourceStrings.GetString(-1709361008),
			ResourceStrings.GetString(-1709360998),
			ResourceStrings.GetString(-1709361020),
			ResourceStrings.GetString(-1709361010),
			ResourceStrings.GetString(-1709360264),
			ResourceStrings.GetString(-1709360286),
			ResourceStrings.GetString(-1709360276),
			ResourceStrings.GetString(-1709360298),
			ResourceStrings.GetString(-1709360320),
			ResourceStrings.GetString(-1709360310),
			ResourceStrings.GetString(-1709360332),
			ResourceStrings.GetString(-1709360322),
			ResourceStrings.GetString(-1709360344),
			ResourceStrings.GetString(-1709360366),
			ResourceStrings.GetString(-1709360356),
			ResourceStrings.GetString(-1709360378),
			ResourceStrings.GetString(-1709360144),
			ResourceStrings.GetString(-1709360134),
			ResourceStrings.GetString(-1709360156),
			ResourceStrings.GetString(-1709360146),
			ResourceStrings.GetString(-1709360168),
			ResourceStrings.GetString(-1709360190),
			ResourceStrings.GetString(-1709360180),
			ResourceStrings.GetString(-1709360202),
			ResourceStrings.GetString(-1709360224),
			ResourceStrings.GetString(-1709360214),
			ResourceStrings.GetString(-1709360236),
			ResourceStrings.GetString(-1709360226),
			ResourceStrings.GetString(-1709360248),
			ResourceStrings.GetString(-1709360526),
			ResourceStrings.GetString(-1709360516),
			ResourceStrings.GetString(-1709360538),
			ResourceStrings.GetString(-1709360560),
			ResourceStrings.GetString(-1709360550),
			ResourceStrings.GetString(-1709360572),
			ResourceStrings.GetString(-1709360562),
			ResourceStrings.GetString(-1709360584),
			ResourceStrings.GetString(-1709360606),
			ResourceStrings.GetString(-1709360596)
		};
		MaxiCodeEncoder.initialized = false;
	}

	private static void InitializeTables()
	{
		if (!MaxiCodeEncoder.initialized)
		{
			int polynomial = 67;
			int fieldSize = 64;
			// Rows 0 and 1 are seeded directly, since times 0 is 0 and times 1 is the value
			// itself.
			for (int i = 0; i < 64; i++)
			{
				MaxiCodeEncoder.multiplicationTable[0, i] = 0;
				MaxiCodeEncoder.multiplicationTable[1, i] = i;
			}
			int current = 1;
			// Other rows are filled as the doubling sequence 1, 2, 4, ... reaches them, each being
			// the previous row times 2. A doubled value of 64 or more is XORed with 67, which
			// clears bit 6 and folds it into the low bits: after 32 comes 64 ^ 67 = 3.
			for (int j = 0; j < 64; j++)
			{
				int next = current * 2;
				if (next >= fieldSize)
				{
					next ^= polynomial;
				}
				for (int k = 0; k < 64; k++)
				{
					MaxiCodeEncoder.multiplicationTable[next, k] = MaxiCodeEncoder.multiplicationTable[current, k] * 2;
					if (MaxiCodeEncoder.multiplicationTable[next, k] >= fieldSize)
					{
						MaxiCodeEncoder.multiplicationTable[next, k] ^= polynomial;
					}
				}
				current = next;
			}
			// Generator coefficients are stored lowest term first. The top one is 1, which lets
			// the leading term cancel in ComputeCheckCodewords.
			MaxiCodeEncoder.generatorCoefficients[0] = 48;
			MaxiCodeEncoder.generatorCoefficients[1] = 17;
			MaxiCodeEncoder.generatorCoefficients[2] = 29;
			MaxiCodeEncoder.generatorCoefficients[3] = 30;
			MaxiCodeEncoder.generatorCoefficients[4] = 1;
			MaxiCodeEncoder.initialized = true;
		}
	}

	/// <summary>
	/// Each character yields three characters of characterTable: uppercase from (code - 65) * 3,
	/// lowercase from (code - 97) * 3 + 78 and digits from (code - 48) * 3 + 156, so 'C' uses 6–8
	/// and '0' uses 156–158. '#' takes the last three characters, and space and every other
	/// character take the three before them.
	/// </summary>
	private static string EncodeCharacters(string text)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		int startIndex = 0;
		for (int i = 0; i < text.Length; i++)
		{
			byte b = (byte)text[i];
			if (b > 64 && b < 91)
			{
				startIndex = (int)((b - 65) * 3);
			}
			else
			{
				if (b > 96 && b < 123)
				{
					startIndex = (int)((b - 97) * 3 + 78);
				}
				else
				{
					if (b > 47 && b < 58)
					{
						startIndex = (int)((b - 48) * 3 + 156);
					}
					else
					{
						if (b == 32)
						{
							startIndex = MaxiCodeEncoder.characterTable.Length - 6;
						}
						else
						{
							if (b == 35)
							{
								startIndex = MaxiCodeEncoder.characterTable.Length - 3;
							}
							else
							{
								startIndex = MaxiCodeEncoder.characterTable.Length - 6;
							}
						}
					}
				}
			}
			stringBuilder.Append(MaxiCodeEncoder.characterTable, startIndex, 3);
		}
		return stringBuilder.ToString();
	}

	private static string ToSymbols(int[] values)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < 4; i++)
		{
			stringBuilder.Append(MaxiCodeEncoder.codewordSymbols[values[i]]);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Each 3-character group becomes the index of the equal entry in codewordSymbols. A group with
	/// no match leaves its slot at its previous value, which is zero in a fresh buffer.
	/// </summary>
	private static void ParseCodewords(string text, ref int[] values)
	{
		int groupCount = text.Length / 3;
		for (int i = 1; i <= groupCount; i++)
		{
			string group = text.Substring((i - 1) * 3, 3);
			for (int j = 0; j < 64; j++)
			{
				if (MaxiCodeEncoder.codewordSymbols[j] == group)
				{
					values[i - 1] = j;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each digit d contributes the two characters at offset 2d of digitTable, so '7' reads offsets
	/// 14–15. A non-digit makes int.Parse throw, which Encode reports as 12000.
	/// </summary>
	private static string EncodeDigits(string text)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		int offset = 0;
		int index = 0;
		while (index < text.Length)
		{
			offset = int.Parse(text[index].ToString()) * 2;
			stringBuilder.Append(MaxiCodeEncoder.digitTable, offset, 2);
			index++;
		}
		return stringBuilder.ToString();
	}

	public static string Encode(string message, out string checkValues)
	{
		try
		{
			MaxiCodeEncoder.InitializeTables();
			string mode = message.Substring(0, 2);
			string postalCode = message.Substring(2, 8);
			string data = string.Empty;
			MaxiCodeParams parameters = default(MaxiCodeParams);
			if (mode == ResourceStrings.GetString(-1709360618))
			{
				parameters.PrimaryLength = 5;
				parameters.DataLength = 16;
				parameters.SymbolMode = 59;
				try
				{
					// Substring(10, 5) throws when fewer than five characters follow, and the
					// fallback takes whatever is left, possibly nothing.
					data = message.Substring(10, 5);
				}
				catch
				{
					data = message.Substring(10);
				}
			}
			else if (mode == ResourceStrings.GetString(-1709360609) || mode == ResourceStrings.GetString(-1709360632))
			{
				parameters.PrimaryLength = 10;
				parameters.DataLength = 31;
				parameters.SymbolMode = 62;
				try
				{
					data = message.Substring(10, 10);
				}
				catch
				{
					data = message.Substring(10);
				}
			}
			else
			{
				parameters.PrimaryLength = 0;
				parameters.DataLength = 0;
				parameters.SymbolMode = 11;
			}
			parameters.CodeSet = 'C';
			string modeCodes = MaxiCodeEncoder.EncodeDigits(mode);
			string postalCodes = MaxiCodeEncoder.EncodeDigits(postalCode);
			string dataCodes = string.Empty;
			if (data != null && data.Length > 0)
			{
				dataCodes = MaxiCodeEncoder.EncodeCharacters(data);
			}
			// The counter starts at the character count and rises by one per appended pad, up to
			// 16 in mode 59 and 30 in mode 62. Five data characters give 15, so mode 59 adds one
			// pad.
			int length = dataCodes.Length;
			if (parameters.SymbolMode == 59)
			{
				while (length < 16)
				{
					length++;
					dataCodes += ResourceStrings.GetString(-1709360399);
				}
			}
			else
			{
				if (parameters.SymbolMode == 62)
				{
					while (length < 30)
					{
						length++;
						dataCodes += ResourceStrings.GetString(-1709360399);
					}
				}
			}
			string symbol = modeCodes + postalCodes + dataCodes;
			// Pads so the text splits evenly into 3-character groups.
			while (symbol.Length % 3 != 0)
			{
				symbol += ResourceStrings.GetString(-1709360399);
			}
			int count = symbol.Length / 3;
			int[] values = new int[100];
			MaxiCodeEncoder.ParseCodewords(symbol, ref values);
			int[] check = new int[4];
			MaxiCodeEncoder.ComputeCheckCodewords(count, ref values, ref check);
			checkValues = string.Concat(new string[]
			{
				check[0].ToString(),
				ResourceStrings.GetString(-1709360391),
				check[1].ToString(),
				ResourceStrings.GetString(-1709360391),
				check[2].ToString(),
				ResourceStrings.GetString(-1709360391),
				check[3].ToString()
			});
			string checkSymbols = MaxiCodeEncoder.ToSymbols(check);
			return ResourceStrings.GetString(-1709360415) + symbol + checkSymbols + ResourceStrings.GetString(-1709360415);
		}
		catch (System.Exception ex)
		{
			// Substring, int.Parse and index errors above all end here and are rethrown as 12000,
			// with the original message appended after a separator.
			throw new Neodynamic.SDK.Barcode.BarcodeException(12000, Neodynamic.SDK.Barcode.BarcodeException.Errors[12000] + ResourceStrings.GetString(-1709360391) + ex.Message);
		}
	}

	/// <summary>
	/// Divides the data polynomial by the generator, and the four-term remainder becomes the check
	/// codewords.
	/// </summary>
	private static void ComputeCheckCodewords(int count, ref int[] data, ref int[] check)
	{
		int[] work = new int[31];
		// work holds four zero slots followed by the data reversed, so work[4] is the last
		// codeword and work[count + 3] the first. With only 31 slots, a count above 27 runs past
		// the end and throws.
		int length = count + 4;
		work[0] = 0;
		work[1] = 0;
		work[2] = 0;
		work[3] = 0;
		for (int i = 4; i <= length - 1; i++)
		{
			work[i] = data[length - 1 - i];
		}
		// work[i + 4] is the current top term, and adding generator times it into work[i..i+4]
		// zeroes it because generator[4] is 1. The term is re-read for each j, which gives the
		// right result because it only changes at j = 4, the last step.
		for (int i = count - 1; i >= 0; i--)
		{
			for (int j = 0; j <= 4; j++)
			{
				work[i + j] ^= MaxiCodeEncoder.multiplicationTable[MaxiCodeEncoder.generatorCoefficients[j], work[i + 4]];
			}
		}
		// Reversed so that check[0] is work[3], the highest remainder term.
		for (int i = 0; i <= 3; i++)
		{
			check[i] = work[3 - i];
		}
	}
}
