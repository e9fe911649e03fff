/*
 * Validates code strings and turns them into ordered calls to the inherited AddPattern, one call
 * per start pattern, symbol or digit pattern, check value and stop pattern, then sets the caption
 * text. Code93Barcode maps characters to symbol keys through three tables built in its
 * constructor, writes one pattern per key and derives two modulo-47 check symbols from the same
 * keys. NumericCheckedBarcode reduces the code to eight digits when it is assigned, adds a mod-10
 * digit and writes the nine-digit number as six 5-bit symbols. DigitPatternBarcode writes one
 * pattern per digit with a weighted mod-10 check digit, the two Interleaved2Of5 classes pair
 * digits into interleaved bars and spaces, and Mod11CheckedBarcode appends a weighted mod-11 digit
 * and draws again. Input is checked before any pattern is written, in BuildBarcode or in a Code
 * setter, so the write methods assume every character has a table entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

/// <summary>
/// Encodes through symbol keys: in extended mode each character code selects an asciiSymbols entry
/// holding one or two keys, and in standard mode the character itself is the key. Every key that
/// either path can produce must exist in both symbolPatterns and symbolValues, or emitting or
/// checksumming throws KeyNotFoundException.
/// </summary>
internal sealed class Code93Barcode : BarcodeBase
{
	/// <summary>
	/// Maps each of the 47 keys to the pattern that WriteSymbol and the check-symbol emission pass
	/// to AddPattern.
	/// </summary>
	private Dictionary<string, string> symbolPatterns;

	/// <summary>
	/// Maps the same 47 keys to 0 through 46 for ComputeChecksum, plus one further key also mapped
	/// to 0 that has no entry in symbolPatterns.
	/// </summary>
	private Dictionary<string, int> symbolValues;

	/// <summary>
	/// Indexed by character code 0 to 127; a three-character entry is read as a two-character key
	/// followed by a one-character key, and any other entry is read by its first character only.
	/// </summary>
	private string[] asciiSymbols;

	/// <summary>
	/// True after construction; selects both the validation regex and whether characters are
	/// expanded through asciiSymbols.
	/// </summary>
	private bool extendedMode;

	/// <summary>
	/// Passed as the format for the start pattern, every data and check symbol; the stop pattern
	/// uses it with a suffix appended.
	/// </summary>
	private static string barFormat = StringTable.abv(1554885548);

	/// <summary>
	/// Regex applied by MatchesValidPattern when extendedMode is false.
	/// </summary>
	private static string standardPattern = StringTable.abv(1554883048);

	/// <summary>
	/// Regex applied by MatchesValidPattern when extendedMode is true.
	/// </summary>
	private static string extendedPattern = StringTable.abv(1554882830);

	public Code93Barcode()
	{
		extendedMode = true;
		InitSymbolPatterns();
		InitSymbolValues();
		InitAsciiSymbols();
	}

	public bool GetExtendedMode()
	{
		return extendedMode;
	}

	/// <summary>
	/// Switching mode after a code is set changes both which strings pass validation and how the
	/// same string is encoded and checksummed.
	/// </summary>
	public void SetExtendedMode(bool value)
	{
		extendedMode = value;
	}

	/// <summary>
	/// The null and empty check comes first because MatchesValidPattern hands the string straight
	/// to Regex.IsMatch; the base build runs only after both checks pass, and EmitSymbols then
	/// relies on every character having a table entry.
	/// </summary>
	internal override void BuildBarcode()
	{
		if (Code() == null || Code().Length == 0)
		{
			throw new ArgumentException(StringTable.abv(1554885917));
		}
		if (!MatchesValidPattern(Code()))
		{
			throw new ArgumentException(StringTable.abv(1554886000));
		}
		base.BuildBarcode();
		EmitSymbols();
	}

	/// <summary>
	/// Public so a caller can test a string against the current mode's regex before assigning it.
	/// </summary>
	public bool MatchesValidPattern(string data)
	{
		if (extendedMode)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(data, extendedPattern);
		}
		return System.Text.RegularExpressions.Regex.IsMatch(data, standardPattern);
	}

	/// <summary>
	/// Walks the code from its last character to its first, expanding each into key values, so
	/// values[0] belongs to the rightmost key; C weights run 1 to 20 and wrap, K weights start at
	/// 2, run to 15 and wrap to 1. Example with values [5, 10, 20]: sumC = 5·1 + 10·2 + 20·3 = 85,
	/// checkC = 85 % 47 = 38; sumK = 5·2 + 10·3 + 20·4 = 120, checkK = (120 + 85) % 47 = 17; the
	/// result is the key valued 38 followed by the key valued 17.
	/// </summary>
	public string ComputeChecksum()
	{
		if (Code() != null && Code().Length > 0)
		{
			bool found;
			int weightC;
			int weightK;
			int index;
			string symbols;
			List<int> values = new List<int>();
			for (int position = Code().Length - 1; position >= 0; position--)
			{
				// The cast to byte keeps only the low eight bits of the character, so an index of
				// 128 to 255 falls outside the 128-entry table and throws; the pattern check in
				// BuildBarcode is what keeps input within range.
				symbols = extendedMode ? asciiSymbols[(byte)Code()[position]] : Code()[position].ToString(CultureInfo.InvariantCulture);
				// Because the walk is reversed, the one-character key of a three-character entry
				// is added before its two-character key, keeping the whole list in right-to-left
				// order.
				if (symbols.Length == 3)
				{
					values.Add(symbolValues[symbols[2].ToString(CultureInfo.InvariantCulture)]);
					values.Add(symbolValues[symbols.Substring(0, 2)]);
				}
				else
				{
					values.Add(symbolValues[symbols[0].ToString(CultureInfo.InvariantCulture)]);
				}
			}
			int sumC;
			int[] array = values.ToArray();
			weightC = 1;
			weightK = 2;
			sumC = 0;
			int sumK = 0;
			for (index = 0; index < array.Length; index++)
			{
				sumC += array[index] * weightC;
				sumK += array[index] * weightK;
				weightC++;
				weightK++;
				// With 21 or more keys the weights repeat: the 20th value from the right gets C
				// weight 20 and the 21st gets 1 again; K reaches 15 at the 14th value and the 15th
				// gets 1.
				if (weightC > 20)
				{
					weightC = 1;
				}
				if (weightK > 15)
				{
					weightK = 1;
				}
			}
			int checkC = sumC % 47;
			// K is taken over both weighted sums, not over sumK alone.
			int checkK = (sumK + sumC) % 47;
			found = true;
			// Starts as the key valued 0 so a zero remainder needs no reverse search, which would
			// otherwise meet two keys sharing value 0.
			string firstSymbol = StringTable.abv(1554889394);
			if (checkC != 0)
			{
				found = false;
				// Reverse lookup by scanning the dictionary; values 1 to 46 each belong to one key
				// only, so the first match is the only match.
				foreach (string key in symbolValues.Keys)
				{
					if (symbolValues[key] == checkC)
					{
						firstSymbol = key;
						found = true;
						break;
					}
				}
			}
			if (!found)
			{
				throw new Exception(StringTable.abv(1554885410));
			}
			string secondSymbol = StringTable.abv(1554889394);
			if (checkK != 0)
			{
				found = false;
				foreach (string key2 in symbolValues.Keys)
				{
					if (symbolValues[key2] == checkK)
					{
						secondSymbol = key2;
						found = true;
						break;
					}
				}
			}
			if (!found)
			{
				throw new Exception(StringTable.abv(1554885410));
			}
			// Two keys joined together, so the length is 2, 3 or 4 depending on key lengths;
			// EmitSymbols splits the string by that length.
			return firstSymbol + secondSymbol;
		}
		throw new Exception(StringTable.abv(1554885473));
	}

	/// <summary>
	/// Writes start, data symbols, optional check symbols, then stop, in that order, and finally
	/// sets the caption; it assumes BuildBarcode has already validated the code.
	/// </summary>
	protected void EmitSymbols()
	{
		this.AddPattern(StringTable.abv(1554888782), barFormat);
		string checksum;
		string first;
		string second;
		int position;
		string caption;
		for (position = 0; position < Code().Length; position++)
		{
			// A three-character entry yields two symbols, two-character key first, so the written
			// order runs left to right, opposite to the order ComputeChecksum walks.
			if (extendedMode)
			{
				string symbols = asciiSymbols[(byte)Code()[position]];
				string symbol;
				if (symbols.Length == 3)
				{
					symbol = symbols.Substring(0, 2);
					WriteSymbol(symbol);
					char c = symbols[2];
					symbol = c.ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					char c;
					c = symbols[0];
					symbol = c.ToString(CultureInfo.InvariantCulture);
				}
				WriteSymbol(symbol);
			}
			else
			{
				WriteSymbol(Code()[position].ToString(CultureInfo.InvariantCulture));
			}
		}
		// The check symbols go after the data and before the stop pattern.
		if (AddChecksum())
		{
			try
			{
				checksum = ComputeChecksum();
				first = string.Empty;
				second = string.Empty;
				// Length 2 means two one-character keys and length 4 two two-character keys;
				// length 3 is split by treating a leading underscore as the start of a
				// two-character first key.
				switch (checksum.Length)
				{
				case 2:
					first = checksum[0].ToString();
					second = checksum[1].ToString();
					break;
				case 3:
					if (checksum[0] == '_')
					{
						first = checksum.Substring(0, 2);
						second = checksum.Substring(2, 1);
					}
					else
					{
						first = checksum.Substring(0, 1);
						second = checksum.Substring(1, 2);
					}
					break;
				case 4:
					first = checksum.Substring(0, 2);
					second = checksum.Substring(2, 2);
					break;
				}
				AddPattern(symbolPatterns[first], barFormat);
				AddPattern(symbolPatterns[second], barFormat);
				// Only the first character of each key is stored, so a two-character key
				// contributes just its leading character to the caption.
				SetChecksum((object)(first.Substring(0, 1) + second.Substring(0, 1)));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		// Stop pattern; its format is barFormat with an added suffix, unlike every other pattern
		// here.
		AddPattern(StringTable.abv(1554888787), barFormat + StringTable.abv(1554885576));
		if (DisplayCode())
		{
			caption = Code();
			// The check text comes from GetChecksum, so it reflects the SetChecksum call made
			// above during this same emission.
			if (AddChecksum() && DisplayChecksum())
			{
				// The caption gets a check value appended only when checking is enabled and the
				// DisplayChecksum() flag allows it to be shown.
				caption += GetChecksum().ToString();
			}
			if (UseStartStop())
			{
				// Uses the same string id as the extra symbolValues key that has value 0 and no
				// bar pattern.
				caption = StringTable.abv(1554882843) + caption + StringTable.abv(1554882843);
			}
			SetDisplayText(caption);
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for a key missing from symbolPatterns.
	/// </summary>
	private void WriteSymbol(string symbol)
	{
		AddPattern(symbolPatterns[symbol], barFormat);
	}

	/// <summary>
	/// Keys here must match InitSymbolValues one for one; adding a symbol means editing both tables
	/// and any asciiSymbols entry that refers to it.
	/// </summary>
	private void InitSymbolPatterns()
	{
		Dictionary<string, string> dictionary;
		(dictionary = new Dictionary<string, string>()).Add(StringTable.abv(1554889394), StringTable.abv(1554888801));
		dictionary.Add(StringTable.abv(1554885568), StringTable.abv(1554888822));
		dictionary.Add(StringTable.abv(1554889402), StringTable.abv(1554888827));
		dictionary.Add(StringTable.abv(1554885343), StringTable.abv(1554889096));
		dictionary.Add(StringTable.abv(1554889410), StringTable.abv(1554889117));
		dictionary.Add(StringTable.abv(1554889418), StringTable.abv(1554889122));
		dictionary.Add(StringTable.abv(1554889426), StringTable.abv(1554889143));
		dictionary.Add(StringTable.abv(1554889434), StringTable.abv(1554889156));
		dictionary.Add(StringTable.abv(1554889442), StringTable.abv(1554889161));
		dictionary.Add(StringTable.abv(1554889450), StringTable.abv(1554889182));
		dictionary.Add(StringTable.abv(1554883024), StringTable.abv(1554889187));
		dictionary.Add(StringTable.abv(1554889265), StringTable.abv(1554889200));
		dictionary.Add(StringTable.abv(1554889273), StringTable.abv(1554888965));
		dictionary.Add(StringTable.abv(1554889281), StringTable.abv(1554888970));
		dictionary.Add(StringTable.abv(1554889289), StringTable.abv(1554888991));
		dictionary.Add(StringTable.abv(1554889297), StringTable.abv(1554889004));
		dictionary.Add(StringTable.abv(1554889305), StringTable.abv(1554889009));
		dictionary.Add(StringTable.abv(1554889313), StringTable.abv(1554889030));
		dictionary.Add(StringTable.abv(1554889321), StringTable.abv(1554889035));
		dictionary.Add(StringTable.abv(1554889329), StringTable.abv(1554889048));
		dictionary.Add(StringTable.abv(1554889337), StringTable.abv(1554889069));
		dictionary.Add(StringTable.abv(1554889601), StringTable.abv(1554889074));
		dictionary.Add(StringTable.abv(1554889609), StringTable.abv(1554888327));
		dictionary.Add(StringTable.abv(1554889617), StringTable.abv(1554888340));
		dictionary.Add(StringTable.abv(1554889625), StringTable.abv(1554888345));
		dictionary.Add(StringTable.abv(1554889633), StringTable.abv(1554888366));
		dictionary.Add(StringTable.abv(1554889641), StringTable.abv(1554888371));
		dictionary.Add(StringTable.abv(1554889649), StringTable.abv(1554888384));
		dictionary.Add(StringTable.abv(1554889657), StringTable.abv(1554888405));
		dictionary.Add(StringTable.abv(1554889665), StringTable.abv(1554888410));
		dictionary.Add(StringTable.abv(1554889673), StringTable.abv(1554888431));
		dictionary.Add(StringTable.abv(1554889681), StringTable.abv(1554888444));
		dictionary.Add(StringTable.abv(1554889689), StringTable.abv(1554888193));
		dictionary.Add(StringTable.abv(1554889697), StringTable.abv(1554888214));
		dictionary.Add(StringTable.abv(1554889705), StringTable.abv(1554888219));
		dictionary.Add(StringTable.abv(1554889713), StringTable.abv(1554888232));
		dictionary.Add(StringTable.abv(1554885107), StringTable.abv(1554888253));
		dictionary.Add(StringTable.abv(1554889377), StringTable.abv(1554888258));
		dictionary.Add(StringTable.abv(1554885308), StringTable.abv(1554888279));
		dictionary.Add(StringTable.abv(1554888292), StringTable.abv(1554888300));
		dictionary.Add(StringTable.abv(1554888305), StringTable.abv(1554888313));
		dictionary.Add(StringTable.abv(1554888590), StringTable.abv(1554888598));
		dictionary.Add(StringTable.abv(1554888603), StringTable.abv(1554888611));
		dictionary.Add(StringTable.abv(1554888624), StringTable.abv(1554888633));
		dictionary.Add(StringTable.abv(1554888654), StringTable.abv(1554888663));
		dictionary.Add(StringTable.abv(1554888676), StringTable.abv(1554888685));
		dictionary.Add(StringTable.abv(1554888690), StringTable.abv(1554888699));
		symbolPatterns = dictionary;
	}

	/// <summary>
	/// The values are the checksum inputs and are also searched in reverse to find check symbols,
	/// so each of 1 to 46 has to stay unique.
	/// </summary>
	private void InitSymbolValues()
	{
		Dictionary<string, int> dictionary;
		(dictionary = new Dictionary<string, int>()).Add(StringTable.abv(1554889394), 0);
		dictionary.Add(StringTable.abv(1554885568), 1);
		dictionary.Add(StringTable.abv(1554889402), 2);
		dictionary.Add(StringTable.abv(1554885343), 3);
		dictionary.Add(StringTable.abv(1554889410), 4);
		dictionary.Add(StringTable.abv(1554889418), 5);
		dictionary.Add(StringTable.abv(1554889426), 6);
		dictionary.Add(StringTable.abv(1554889434), 7);
		dictionary.Add(StringTable.abv(1554889442), 8);
		dictionary.Add(StringTable.abv(1554889450), 9);
		dictionary.Add(StringTable.abv(1554883024), 10);
		dictionary.Add(StringTable.abv(1554889265), 11);
		dictionary.Add(StringTable.abv(1554889273), 12);
		dictionary.Add(StringTable.abv(1554889281), 13);
		dictionary.Add(StringTable.abv(1554889289), 14);
		dictionary.Add(StringTable.abv(1554889297), 15);
		dictionary.Add(StringTable.abv(1554889305), 16);
		dictionary.Add(StringTable.abv(1554889313), 17);
		dictionary.Add(StringTable.abv(1554889321), 18);
		dictionary.Add(StringTable.abv(1554889329), 19);
		dictionary.Add(StringTable.abv(1554889337), 20);
		dictionary.Add(StringTable.abv(1554889601), 21);
		dictionary.Add(StringTable.abv(1554889609), 22);
		dictionary.Add(StringTable.abv(1554889617), 23);
		dictionary.Add(StringTable.abv(1554889625), 24);
		dictionary.Add(StringTable.abv(1554889633), 25);
		dictionary.Add(StringTable.abv(1554889641), 26);
		dictionary.Add(StringTable.abv(1554889649), 27);
		dictionary.Add(StringTable.abv(1554889657), 28);
		dictionary.Add(StringTable.abv(1554889665), 29);
		dictionary.Add(StringTable.abv(1554889673), 30);
		dictionary.Add(StringTable.abv(1554889681), 31);
		dictionary.Add(StringTable.abv(1554889689), 32);
		dictionary.Add(StringTable.abv(1554889697), 33);
		dictionary.Add(StringTable.abv(1554889705), 34);
		dictionary.Add(StringTable.abv(1554889713), 35);
		dictionary.Add(StringTable.abv(1554885107), 36);
		dictionary.Add(StringTable.abv(1554889377), 37);
		dictionary.Add(StringTable.abv(1554885308), 38);
		dictionary.Add(StringTable.abv(1554888292), 39);
		dictionary.Add(StringTable.abv(1554888305), 40);
		dictionary.Add(StringTable.abv(1554888590), 41);
		dictionary.Add(StringTable.abv(1554888603), 42);
		dictionary.Add(StringTable.abv(1554888624), 43);
		dictionary.Add(StringTable.abv(1554888654), 44);
		dictionary.Add(StringTable.abv(1554888676), 45);
		dictionary.Add(StringTable.abv(1554888690), 46);
		// Second key with value 0; it counts in checksums if it appears but cannot be drawn,
		// having no pattern.
		dictionary.Add(StringTable.abv(1554882843), 0);
		symbolValues = dictionary;
	}

	/// <summary>
	/// Entries 48 to 57 and 65 to 90 use the same string ids as the keys valued 0 to 9 and 10 to
	/// 35, and entries 32, 45 and 46 those valued 38, 36 and 37, so those characters map to a
	/// single symbol each.
	/// </summary>
	private void InitAsciiSymbols()
	{
		Code93Barcode target = this;
		string[] array = new string[128];
		array[0] = StringTable.abv(1554888456);
		array[1] = StringTable.abv(1554888466);
		array[2] = StringTable.abv(1554888484);
		array[3] = StringTable.abv(1554888494);
		array[4] = StringTable.abv(1554888496);
		array[5] = StringTable.abv(1554888506);
		array[6] = StringTable.abv(1554888524);
		array[7] = StringTable.abv(1554888534);
		array[8] = StringTable.abv(1554888536);
		array[9] = StringTable.abv(1554888546);
		array[10] = StringTable.abv(1554888564);
		array[11] = StringTable.abv(1554888574);
		array[12] = StringTable.abv(1554887808);
		array[13] = StringTable.abv(1554887818);
		array[14] = StringTable.abv(1554887836);
		array[15] = StringTable.abv(1554887846);
		array[16] = StringTable.abv(1554887848);
		array[17] = StringTable.abv(1554887858);
		array[18] = StringTable.abv(1554887876);
		array[19] = StringTable.abv(1554887886);
		array[20] = StringTable.abv(1554887888);
		array[21] = StringTable.abv(1554887898);
		array[22] = StringTable.abv(1554887916);
		array[23] = StringTable.abv(1554887926);
		array[24] = StringTable.abv(1554887928);
		array[25] = StringTable.abv(1554887682);
		array[26] = StringTable.abv(1554887700);
		array[27] = StringTable.abv(1554887710);
		array[28] = StringTable.abv(1554887712);
		array[29] = StringTable.abv(1554887722);
		array[30] = StringTable.abv(1554887740);
		array[31] = StringTable.abv(1554887750);
		array[32] = StringTable.abv(1554885308);
		array[33] = StringTable.abv(1554887752);
		array[34] = StringTable.abv(1554887762);
		array[35] = StringTable.abv(1554887780);
		array[36] = StringTable.abv(1554887790);
		array[37] = StringTable.abv(1554887792);
		array[38] = StringTable.abv(1554887802);
		array[39] = StringTable.abv(1554888076);
		array[40] = StringTable.abv(1554888086);
		array[41] = StringTable.abv(1554888088);
		array[42] = StringTable.abv(1554888098);
		array[43] = StringTable.abv(1554888116);
		array[44] = StringTable.abv(1554888126);
		array[45] = StringTable.abv(1554885107);
		array[46] = StringTable.abv(1554889377);
		array[47] = StringTable.abv(1554888128);
		array[48] = StringTable.abv(1554889394);
		array[49] = StringTable.abv(1554885568);
		array[50] = StringTable.abv(1554889402);
		array[51] = StringTable.abv(1554885343);
		array[52] = StringTable.abv(1554889410);
		array[53] = StringTable.abv(1554889418);
		array[54] = StringTable.abv(1554889426);
		array[55] = StringTable.abv(1554889434);
		array[56] = StringTable.abv(1554889442);
		array[57] = StringTable.abv(1554889450);
		array[58] = StringTable.abv(1554888138);
		array[59] = StringTable.abv(1554888156);
		array[60] = StringTable.abv(1554888166);
		array[61] = StringTable.abv(1554888168);
		array[62] = StringTable.abv(1554888178);
		array[63] = StringTable.abv(1554887940);
		array[64] = StringTable.abv(1554887950);
		array[65] = StringTable.abv(1554883024);
		array[66] = StringTable.abv(1554889265);
		array[67] = StringTable.abv(1554889273);
		array[68] = StringTable.abv(1554889281);
		array[69] = StringTable.abv(1554889289);
		array[70] = StringTable.abv(1554889297);
		array[71] = StringTable.abv(1554889305);
		array[72] = StringTable.abv(1554889313);
		array[73] = StringTable.abv(1554889321);
		array[74] = StringTable.abv(1554889329);
		array[75] = StringTable.abv(1554889337);
		array[76] = StringTable.abv(1554889601);
		array[77] = StringTable.abv(1554889609);
		array[78] = StringTable.abv(1554889617);
		array[79] = StringTable.abv(1554889625);
		array[80] = StringTable.abv(1554889633);
		array[81] = StringTable.abv(1554889641);
		array[82] = StringTable.abv(1554889649);
		array[83] = StringTable.abv(1554889657);
		array[84] = StringTable.abv(1554889665);
		array[85] = StringTable.abv(1554889673);
		array[86] = StringTable.abv(1554889681);
		array[87] = StringTable.abv(1554889689);
		array[88] = StringTable.abv(1554889697);
		array[89] = StringTable.abv(1554889705);
		array[90] = StringTable.abv(1554889713);
		array[91] = StringTable.abv(1554887952);
		array[92] = StringTable.abv(1554887962);
		array[93] = StringTable.abv(1554887980);
		array[94] = StringTable.abv(1554887990);
		array[95] = StringTable.abv(1554887992);
		array[96] = StringTable.abv(1554888002);
		array[97] = StringTable.abv(1554888020);
		array[98] = StringTable.abv(1554888030);
		array[99] = StringTable.abv(1554888032);
		array[100] = StringTable.abv(1554888042);
		array[101] = StringTable.abv(1554888060);
		array[102] = StringTable.abv(1554887302);
		array[103] = StringTable.abv(1554887304);
		array[104] = StringTable.abv(1554887314);
		array[105] = StringTable.abv(1554887332);
		array[106] = StringTable.abv(1554887342);
		array[107] = StringTable.abv(1554887344);
		array[108] = StringTable.abv(1554887354);
		array[109] = StringTable.abv(1554887372);
		array[110] = StringTable.abv(1554887382);
		array[111] = StringTable.abv(1554887384);
		array[112] = StringTable.abv(1554887394);
		array[113] = StringTable.abv(1554887412);
		array[114] = StringTable.abv(1554887422);
		array[115] = StringTable.abv(1554887168);
		array[116] = StringTable.abv(1554887178);
		array[117] = StringTable.abv(1554887196);
		array[118] = StringTable.abv(1554887206);
		array[119] = StringTable.abv(1554887208);
		array[120] = StringTable.abv(1554887218);
		array[121] = StringTable.abv(1554887236);
		array[122] = StringTable.abv(1554887246);
		array[123] = StringTable.abv(1554887248);
		array[124] = StringTable.abv(1554887258);
		array[125] = StringTable.abv(1554887276);
		array[126] = StringTable.abv(1554887286);
		array[127] = StringTable.abv(1554887288);
		target.asciiSymbols = array;
	}
}

/// <summary>
/// Assigning Code reduces it to eight digits in digits; WriteBars then writes a '*' pattern, six
/// symbols derived from the binary form of those digits plus a mod-10 digit, and a closing '*'
/// pattern.
/// </summary>
internal sealed class NumericCheckedBarcode : CheckedBarcodeBase
{
	/// <summary>
	/// Empty until Code is assigned; WriteBars on an empty value fails inside ComputeMod10 when it
	/// indexes the string.
	/// </summary>
	private string digits = string.Empty;

	public NumericCheckedBarcode()
	{
		this.AddChecksum(true);
	}

	[SpecialName]
	public override string Code()
	{
		return base.Code();
	}

	[SpecialName]
	public override void Code(string value)
	{
		base.Code(value);
		ParseDigits(value);
	}

	/// <summary>
	/// Accepts 8 to 10 characters and keeps eight: for 10 it drops the first and last ("1234567890"
	/// gives "23456789"); for 9 it drops a leading prefix if present, otherwise the last character
	/// ("123456789" gives "12345678"); for 8 it keeps all. int.Parse only checks the result, and
	/// its failure becomes an ArgumentException.
	/// </summary>
	private void ParseDigits(string value)
	{
		int length = value.Length;
		if (length > 10 || length < 8)
		{
			throw new ArgumentOutOfRangeException();
		}
		string parsed;
		if (length == 10)
		{
			parsed = value.Substring(1, 8);
		}
		else if (length == 9)
		{
			parsed = (value.StartsWith(StringTable.abv(1554883024)) ? value.Substring(1, 8) : value.Substring(0, 8));
		}
		else
		{
			parsed = value;
		}
		try
		{
			int.Parse(parsed);
		}
		catch
		{
			throw new ArgumentException();
		}
		digits = parsed;
	}

	/// <summary>
	/// Doubles the digits at indexes 1, 3, 5 and 7, adds the tens and units of each product, adds
	/// the digits at 0, 2, 4 and 6, and returns the total mod 10. For "12345678": products 4, 8,
	/// 12, 16 give 4 + 8 + 1 + 2 + 1 + 6 = 22, the others give 1 + 3 + 5 + 7 = 16, and 38 % 10 = 8.
	/// </summary>
	private int ComputeMod10(string value)
	{
		int doubled1 = 2 * int.Parse(value[1].ToString());
		int doubled2 = 2 * int.Parse(value[3].ToString());
		int doubled3 = 2 * int.Parse(value[5].ToString());
		int doubled4 = 2 * int.Parse(value[7].ToString());
		int units1 = doubled1 % 10;
		int units2 = doubled2 % 10;
		int units3 = doubled3 % 10;
		int units4 = doubled4 % 10;
		int evenSum = doubled1 / 10 + doubled2 / 10 + doubled3 / 10 + doubled4 / 10 + units1 + units2 + units3 + units4;
		int oddSum;
		{
			char first = value[0];
			oddSum = int.Parse(first.ToString()) + int.Parse(value[2].ToString()) + int.Parse(value[4].ToString()) + int.Parse(value[6].ToString());
			return (evenSum + oddSum) % 10;
		}
	}

	private char ToSymbolChar(string bits)
	{
		int value = Convert.ToInt32(bits, 2);
		if (value < 10)
		{
			return value.ToString()[0];
		}
		if (value >= 10 && value <= 12)
		{
			return (char)(value + 56);
		}
		if (value >= 13 && value <= 15)
		{
			return (char)(value + 57);
		}
		if (value >= 16 && value <= 20)
		{
			return (char)(value + 58);
		}
		return (char)(value + 59);
	}

	/// <summary>
	/// The nine-digit number is at most 999,999,999, which fits an int and needs at most 30 bits,
	/// so padding to 30 gives exactly six 5-bit groups. For digits "12345678" the check digit is 8
	/// and 123456788 is the number encoded.
	/// </summary>
	protected override void WriteBars()
	{
		AddPattern(CharacterEncodings['*'], InterCharacterGap);
		// A one-module element follows the opening '*' and each data symbol, but not the closing
		// '*'.
		AddBar(false, ModuleWidth());
		int offset;
		string bits;
		int checkDigit = 0;
		try
		{
			checkDigit = ComputeMod10(digits);
		}
		catch (Exception ex)
		{
			throw ex;
		}
		string withCheck = digits + checkDigit.ToString();
		int number = int.Parse(withCheck);
		// int.Parse drops leading zeros, and PadLeft restores the full 30-bit width so the groups
		// stay aligned.
		bits = Convert.ToString(number, 2).PadLeft(30, '0');
		for (offset = 0; offset < bits.Length; offset += 5)
		{
			char symbol = ToSymbolChar(bits.Substring(offset, 5));
			AddPattern(CharacterEncodings[symbol], InterCharacterGap);
			AddBar(false, ModuleWidth());
		}
		// The caption is a prefix plus all nine digits and is set before the closing '*' pattern
		// is added.
		SetDisplayText(StringTable.abv(1554883024) + withCheck);
		AddPattern(CharacterEncodings['*'], InterCharacterGap);
	}
}

/// <summary>
/// Base for digit-only encoders; WriteDigits and InitPatternTable are virtual so subclasses can
/// change the layout and the per-digit patterns.
/// </summary>
internal class DigitPatternBarcode : BarcodeBase
{
	/// <summary>
	/// Holds only '0' to '9'; looking up any other character throws KeyNotFoundException.
	/// </summary>
	protected Dictionary<char, string> barPatternByDigit;

	public DigitPatternBarcode()
	{
		InitPatternTable();
	}

	/// <summary>
	/// Regex that BuildBarcode applies through BarcodeBase.IsMatch before anything is drawn.
	/// </summary>
	public static string validPattern = StringTable.abv(1554886812);

	internal override void BuildBarcode()
	{
		if (Code() == null || Code().Length == 0)
		{
			throw new ArgumentException(StringTable.abv(1554885917));
		}
		if (!BarcodeBase.IsMatch(Code(), validPattern))
		{
			throw new ArgumentException(StringTable.abv(1554886000));
		}
		base.BuildBarcode();
		WriteDigits();
	}

	/// <summary>
	/// From the rightmost digit, alternate digits are weighted 3 and the rest 1, and the result is
	/// the amount that brings the total to a multiple of 10. For "12345": odd positions 5 + 3 + 1 =
	/// 9, times 3 is 27, plus 4 + 2 = 6 gives 33; 33 % 10 = 3, so the check digit is 7.
	/// </summary>
	public int ComputeCheckDigit()
	{
		if (Code() != null && Code().Length > 0)
		{
			int position;
			int checkDigit;
			int evenSum = 0;
			int oddSum = 0;
			bool odd = true;
			int total = 0;
			for (position = Code().Length - 1; position >= 0; position--)
			{
				if (odd)
				{
					oddSum += int.Parse(Code()[position].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					evenSum += int.Parse(Code()[position].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				odd = !odd;
			}
			total = oddSum * 3 + evenSum;
			checkDigit = total % 10;
			if (checkDigit != 0)
			{
				checkDigit = 10 - checkDigit;
			}
			return checkDigit;
		}
		throw new Exception(StringTable.abv(1554885473));
	}

	/// <summary>
	/// Writes a start pattern, the digit patterns, an optional check-digit pattern, a stop pattern
	/// and the caption, in that order.
	/// </summary>
	protected virtual void WriteDigits()
	{
		this.AddPattern(StringTable.abv(1554882206), StringTable.abv(1554885548));
		int position;
		int bit;
		int checkBit;
		string pattern;
		for (position = 0; position < Code().Length; position++)
		{
			pattern = barPatternByDigit[Code()[position]];
			for (bit = 0; bit < pattern.Length; bit++)
			{
				// Each pattern character becomes its own AddPattern call, followed by a call
				// passing one fixed string as both pattern and format.
				this.AddPattern(pattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554885576));
				this.AddPattern(StringTable.abv(1554877604), StringTable.abv(1554877604));
			}
		}
		char checkChar;
		string checkPattern;
		if (this.AddChecksum())
		{
			try
			{
				// The check digit is 0 to 9, so its first character is always a key in
				// barPatternByDigit.
				checkChar = ComputeCheckDigit().ToString(CultureInfo.InvariantCulture)[0];
				checkPattern = barPatternByDigit[checkChar];
				for (checkBit = 0; checkBit < checkPattern.Length; checkBit++)
				{
					this.AddPattern(checkPattern[checkBit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554885576));
					this.AddPattern(StringTable.abv(1554877604), StringTable.abv(1554877604));
				}
				this.SetChecksum((object)checkChar);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		// Stop pattern, added after any check-digit pattern so the check digit sits inside the
		// symbol.
		this.AddPattern(StringTable.abv(1554882211), StringTable.abv(1554884872));
		if (this.DisplayCode())
		{
			if (this.AddChecksum() && this.DisplayChecksum())
			{
				this.SetDisplayText(Code() + GetChecksum().ToString());
			}
			else
			{
				this.SetDisplayText(Code());
			}
		}
	}

	protected virtual void InitPatternTable()
	{
		Dictionary<char, string> dictionary;
		(dictionary = new Dictionary<char, string>()).Add('0', StringTable.abv(1554884892));
		dictionary.Add('1', StringTable.abv(1554884916));
		dictionary.Add('2', StringTable.abv(1554884920));
		dictionary.Add('3', StringTable.abv(1554884940));
		dictionary.Add('4', StringTable.abv(1554884944));
		dictionary.Add('5', StringTable.abv(1554884964));
		dictionary.Add('6', StringTable.abv(1554884968));
		dictionary.Add('7', StringTable.abv(1554884988));
		dictionary.Add('8', StringTable.abv(1554884224));
		dictionary.Add('9', StringTable.abv(1554882186));
		barPatternByDigit = dictionary;
	}
}

/// <summary>
/// The Code setter accepts only strings matching its regex; WriteDigits removes a separator,
/// optionally appends a check digit and writes digits in pairs.
/// </summary>
internal sealed class Interleaved2Of5Barcode : PatternWriter
{
	public Interleaved2Of5Barcode()
	{
	}

	[SpecialName]
	public override string Code()
	{
		return base.Code();
	}

	[SpecialName]
	public override void Code(string value)
	{
		// The value is stored only when the regex matches; otherwise the previous code is left in
		// place and an exception is thrown.
		if (System.Text.RegularExpressions.Regex.IsMatch(value, StringTable.abv(1554878299)))
		{
			base.Code(value);
			return;
		}
		throw new Exception(StringTable.abv(1554878314));
	}

	protected override void WriteDigits()
	{
		// The separator removed here is the same string reinserted between caption groups below.
		string digits = Code().Replace(StringTable.abv(1554889377), string.Empty);
		string[] parts;
		// After the optional check digit the count of digits must be even, because the loop below
		// reads two digits at a time.
		if (AddChecksum())
		{
			try
			{
				int checkDigit = BarcodeBase.WeightedCheckDigit(digits);
				digits += checkDigit.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		AddPattern(StringTable.abv(1554877585), StringTable.abv(1554886720));
		// The first digit of each pair supplies five bar elements and the second five space
		// elements, written alternately; each digit pattern therefore needs at least five
		// characters.
		for (int position = 0; position < digits.Length; position += 2)
		{
			string barPattern = barPatternByDigit[digits[position]];
			string spacePattern = barPatternByDigit[digits[position + 1]];
			for (int bit = 0; bit < 5; bit++)
			{
				AddPattern(barPattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554885576));
				AddPattern(spacePattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554877604));
			}
		}
		AddPattern(StringTable.abv(1554877612), StringTable.abv(1554886718));
		if (DisplayCode())
		{
			// Groups of 2, 3, 3 and 3 digits and then the rest, with separators between; fewer
			// than 11 digits makes Substring throw.
			parts = new string[9];
			parts[0] = digits.Substring(0, 2);
			parts[1] = StringTable.abv(1554889377);
			parts[2] = digits.Substring(2, 3);
			parts[3] = StringTable.abv(1554885308);
			parts[4] = digits.Substring(5, 3);
			parts[5] = StringTable.abv(1554889377);
			parts[6] = digits.Substring(8, 3);
			parts[7] = StringTable.abv(1554885308);
			parts[8] = digits.Substring(11);
			SetDisplayText(string.Concat(parts));
		}
	}
}

/// <summary>
/// Validates a digit string, then in BuildBarcode appends a weighted mod-11 check digit and a
/// suffix to the code and draws again from an empty layout.
/// </summary>
internal sealed class Mod11CheckedBarcode : CheckedBarcodeBase
{
	/// <summary>
	/// Regex applied in BuildBarcode before any drawing.
	/// </summary>
	private string digitsPattern = StringTable.abv(1554887554);

	public Mod11CheckedBarcode()
	{
		// The check digit is added by BuildBarcode regardless of this flag.
		this.AddChecksum(false);
	}

	internal override void BuildBarcode()
	{
		if (Code() == null || Code().Length == 0)
		{
			throw new ArgumentException(StringTable.abv(1554885917));
		}
		if (!BarcodeBase.IsMatch(Code(), digitsPattern))
		{
			throw new ArgumentException(StringTable.abv(1554886000));
		}
		base.BuildBarcode();
		// From here on Code() returns the value with the check digit and suffix appended.
		base.Code(Code() + ComputeCheckDigit() + StringTable.abv(1554887594));
		// The base build already drew the data without the check digit; start over.
		layout = new BarLayout();
		// Resetting the layout and the x position makes WriteBars start from an empty drawing
		// instead of adding to the one the base build produced.
		CurrentX(0d);
		WriteBars();
	}

	/// <summary>
	/// Weights the first ten characters by 9, 7, 8, 6, 4, 2, 3, 5, 9, 7, skipping non-digits; fewer
	/// than ten characters makes the indexing throw. Remainder 0 gives '5', remainder 1 gives '0',
	/// otherwise 11 minus the remainder. For "1234567890": sum 245, 245 % 11 = 3, so the result is
	/// '8'.
	/// </summary>
	protected internal override char ComputeCheckDigit()
	{
		if (Code() != null && Code().Length > 0)
		{
			int[] weights = new int[10]
			{
				9,
				7,
				8,
				6,
				4,
				2,
				3,
				5,
				9,
				7
			};
			int sum = 0;
			int position;
			for (position = 0; position < 10; position++)
			{
				if (Utilities.IsDigit(Code()[position]))
				{
					sum += int.Parse(Code().Substring(position, 1)) * weights[position];
				}
			}
			int remainder = sum % 11;
			if (remainder == 0)
			{
				return '5';
			}
			if (11 - remainder == 10)
			{
				return '0';
			}
			return (11 - remainder).ToString()[0];
		}
		throw new Exception(StringTable.abv(1554885473));
	}
}

/// <summary>
/// Same encoding as Interleaved2Of5Barcode apart from its own input regex and the caption grouping.
/// </summary>
internal sealed class Interleaved2Of5WideBarcode : PatternWriter
{
	public Interleaved2Of5WideBarcode()
	{
	}

	[SpecialName]
	public override string Code()
	{
		return base.Code();
	}

	[SpecialName]
	public override void Code(string value)
	{
		if (System.Text.RegularExpressions.Regex.IsMatch(value, StringTable.abv(1554877622)))
		{
			base.Code(value);
			return;
		}
		throw new Exception(StringTable.abv(1554877637));
	}

	protected override void WriteDigits()
	{
		string digits = Code().Replace(StringTable.abv(1554889377), string.Empty);
		string[] parts;
		if (AddChecksum())
		{
			try
			{
				int checkDigit = BarcodeBase.WeightedCheckDigit(digits);
				digits += checkDigit.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		AddPattern(StringTable.abv(1554877585), StringTable.abv(1554886720));
		for (int position = 0; position < digits.Length; position += 2)
		{
			string barPattern = barPatternByDigit[digits[position]];
			string spacePattern = barPatternByDigit[digits[position + 1]];
			for (int bit = 0; bit < 5; bit++)
			{
				AddPattern(barPattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554885576));
				AddPattern(spacePattern[bit].ToString(CultureInfo.InvariantCulture), StringTable.abv(1554877604));
			}
		}
		AddPattern(StringTable.abv(1554877612), StringTable.abv(1554886718));
		// Groups of 5, 3, 3 and 2 digits and then the rest, with separators between; fewer than 13
		// digits makes Substring throw.
		if (DisplayCode())
		{
			parts = new string[9];
			parts[0] = digits.Substring(0, 5);
			parts[1] = StringTable.abv(1554889377);
			parts[2] = digits.Substring(5, 3);
			parts[3] = StringTable.abv(1554889377);
			parts[4] = digits.Substring(8, 3);
			parts[5] = StringTable.abv(1554889377);
			parts[6] = digits.Substring(11, 2);
			parts[7] = StringTable.abv(1554885308);
			parts[8] = digits.Substring(13);
			SetDisplayText(string.Concat(parts));
		}
	}
}
