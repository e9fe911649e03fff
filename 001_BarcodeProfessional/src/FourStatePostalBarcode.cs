/*
 * Turns the control's text content into a sequence of four-state bar letters. ResetShapes checks
 * the content (non-empty, matching a pattern, 26 characters when the long-format flag is set and
 * 22 otherwise) and only then calls EncodeBars. EncodeBars splits the upper-cased text into six
 * fields and turns each into a number, then packs them into one 12-byte big-endian integer using
 * MultiplyBy and AddValue. DivideBy then splits that integer into mixed base-30/32 symbols, and
 * Reed-Solomon check symbols are added. Each symbol becomes three bar letters, which are passed to
 * AddCodabarChar. SetLongFormat must be called before ResetShapes, because the flag sets the field
 * widths, the symbol counts and the permutation.
 */
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class FourStatePostalBarcode : BarcodeBase
{
	/// <summary>
	/// Chooses between the 26-character and 22-character layouts. It defaults to false, and both
	/// ResetShapes and EncodeBars read it on each call.
	/// </summary>
	private bool longFormat;

	/// <summary>
	/// Each alphabet gives a digit value through IndexOf, so a character's position in its string
	/// is its digit. The matching pattern field is checked before the conversion.
	/// </summary>
	private string formatAlphabet = ResourceStrings.GetString(-1988581906);

	private string formatPattern = ResourceStrings.GetString(-1988581894);

	private string versionAlphabet = ResourceStrings.GetString(-1988582011);

	private string classAlphabet = ResourceStrings.GetString(-1988582000);

	private string classPattern = ResourceStrings.GetString(-1988581974);

	/// <summary>
	/// The supply-chain and item fields load the same alphabet and pattern resource IDs, and the
	/// digits string in EncodeBars uses that ID as well.
	/// </summary>
	private string supplyChainAlphabet = ResourceStrings.GetString(-1988581960);

	private string supplyChainPattern = ResourceStrings.GetString(-1988564112);

	private string itemAlphabet = ResourceStrings.GetString(-1988581960);

	private string itemPattern = ResourceStrings.GetString(-1988564112);

	/// <summary>
	/// Holds 32 entries, indexed by codeword value for every symbol after the data-table range.
	/// Each entry is parsed as a base-2 string.
	/// </summary>
	private string[] checkSymbolTable = new string[]
	{
		ResourceStrings.GetString(-1988582071),
		ResourceStrings.GetString(-1988582054),
		ResourceStrings.GetString(-1988582041),
		ResourceStrings.GetString(-1988582032),
		ResourceStrings.GetString(-1988582019),
		ResourceStrings.GetString(-1988582130),
		ResourceStrings.GetString(-1988582117),
		ResourceStrings.GetString(-1988582108),
		ResourceStrings.GetString(-1988582095),
		ResourceStrings.GetString(-1988582206),
		ResourceStrings.GetString(-1988582193),
		ResourceStrings.GetString(-1988582184),
		ResourceStrings.GetString(-1988582171),
		ResourceStrings.GetString(-1988582154),
		ResourceStrings.GetString(-1988582269),
		ResourceStrings.GetString(-1988582260),
		ResourceStrings.GetString(-1988582247),
		ResourceStrings.GetString(-1988582230),
		ResourceStrings.GetString(-1988582217),
		ResourceStrings.GetString(-1988582336),
		ResourceStrings.GetString(-1988582323),
		ResourceStrings.GetString(-1988582306),
		ResourceStrings.GetString(-1988582293),
		ResourceStrings.GetString(-1988582284),
		ResourceStrings.GetString(-1988582399),
		ResourceStrings.GetString(-1988582382),
		ResourceStrings.GetString(-1988582369),
		ResourceStrings.GetString(-1988582360),
		ResourceStrings.GetString(-1988582347),
		ResourceStrings.GetString(-1988573351),
		ResourceStrings.GetString(-1988573321),
		ResourceStrings.GetString(-1988573440)
	};

	/// <summary>
	/// Holds 30 entries, used for the first 9 (short) or 11 (long) symbols. Those symbols come from
	/// base-30 division, so their values fall in 0 to 29.
	/// </summary>
	private string[] dataSymbolTable = new string[]
	{
		ResourceStrings.GetString(-1988582458),
		ResourceStrings.GetString(-1988582445),
		ResourceStrings.GetString(-1988582436),
		ResourceStrings.GetString(-1988571386),
		ResourceStrings.GetString(-1988582423),
		ResourceStrings.GetString(-1988582406),
		ResourceStrings.GetString(-1988582521),
		ResourceStrings.GetString(-1988582512),
		ResourceStrings.GetString(-1988582499),
		ResourceStrings.GetString(-1988582482),
		ResourceStrings.GetString(-1988582469),
		ResourceStrings.GetString(-1988582588),
		ResourceStrings.GetString(-1988582575),
		ResourceStrings.GetString(-1988582558),
		ResourceStrings.GetString(-1988582545),
		ResourceStrings.GetString(-1988582536),
		ResourceStrings.GetString(-1988582651),
		ResourceStrings.GetString(-1988582634),
		ResourceStrings.GetString(-1988582621),
		ResourceStrings.GetString(-1988582612),
		ResourceStrings.GetString(-1988582599),
		ResourceStrings.GetString(-1988582710),
		ResourceStrings.GetString(-1988582697),
		ResourceStrings.GetString(-1988582688),
		ResourceStrings.GetString(-1988582675),
		ResourceStrings.GetString(-1988582658),
		ResourceStrings.GetString(-1988582773),
		ResourceStrings.GetString(-1988582764),
		ResourceStrings.GetString(-1988573364),
		ResourceStrings.GetString(-1988573334)
	};

	/// <summary>
	/// Static and shared by all instances. It is matched against the upper-cased content before any
	/// length or field check.
	/// </summary>
	private static string contentPattern = ResourceStrings.GetString(-1988582751);

	public FourStatePostalBarcode()
	{
	}

	public bool GetLongFormat()
	{
		return this.longFormat;
	}

	public void SetLongFormat(bool b)
	{
		this.longFormat = b;
	}

	internal override void ResetShapes()
	{
		// The checks run in order: null or empty, pattern, then exact length. Any failure throws
		// before base.ResetShapes or EncodeBars runs.
		if (this.GetContent() == null || this.GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeBase.IsMatchPattern(this.GetContent().ToUpper(), contentPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		if (this.GetLongFormat())
		{
			if (this.GetContent().Length != 26)
			{
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
		}
		else if (this.GetContent().Length != 22)
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		this.EncodeBars();
	}

	protected void EncodeBars()
	{
		string pattern;
		// The content is upper-cased again here, so the field checks and alphabet lookups see the
		// same text that passed validation in ResetShapes.
		string content = this.GetContent().ToUpper();
		string[] sections = new string[6];
		sections[0] = content.Substring(0, 1);
		if (!BarcodeBase.IsMatchPattern(sections[0], this.formatPattern))
		{
			throw new BarcodeException(11000, ResourceStrings.GetString(-1988582731));
		}
		sections[1] = content.Substring(1, 1);
		// The second field is compared for exact equality with a fixed resource string, not
		// matched against a pattern.
		if (sections[1] != ResourceStrings.GetString(-1988564128))
		{
			throw new BarcodeException(11000, ResourceStrings.GetString(-1988582806));
		}
		sections[2] = content.Substring(2, 1);
		if (!BarcodeBase.IsMatchPattern(sections[2], this.classPattern))
		{
			throw new BarcodeException(11000, ResourceStrings.GetString(-1988582904));
		}
		// The short layout splits fields as 1,1,1,2,8,9 characters (total 22). The long layout
		// uses 1,1,1,6,8,9 (total 26). The field-3 width is the only difference.
		if (this.longFormat)
		{
			sections[3] = content.Substring(3, 6);
			if (!BarcodeBase.IsMatchPattern(sections[3], this.supplyChainPattern))
			{
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988582861));
			}
			sections[4] = content.Substring(9, 8);
			if (!BarcodeBase.IsMatchPattern(sections[4], this.itemPattern))
			{
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988582944));
			}
			sections[5] = content.Substring(17, 9);
		}
		else
		{
			sections[3] = content.Substring(3, 2);
			if (!BarcodeBase.IsMatchPattern(sections[3], this.supplyChainPattern))
			{
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988583025));
			}
			sections[4] = content.Substring(5, 8);
			if (!BarcodeBase.IsMatchPattern(sections[4], this.itemPattern))
			{
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988582944));
			}
			sections[5] = content.Substring(13, 9);
		}
		string[] alphabets = new string[5];
		alphabets[0] = this.formatAlphabet;
		alphabets[1] = this.versionAlphabet;
		alphabets[2] = this.classAlphabet;
		alphabets[3] = this.supplyChainAlphabet;
		alphabets[4] = this.itemAlphabet;
		int[] radixes = new int[5];
		radixes[0] = 5;
		radixes[1] = 4;
		radixes[2] = 15;
		radixes[3] = 10;
		radixes[4] = 10;
		ulong[] sectionValues = new ulong[6];
		// Fields 0 to 4 are converted by Horner's method. For example, a two-character field in
		// radix 10 with alphabet positions 4 and 7 gives 4*10+7 = 47. Even the widest case, 8
		// digits in radix 10, fits in an int.
		for (int i = 0; i <= 4; i++)
		{
			int value = 0;
			for (int j = 0; j < sections[i].Length; j++)
			{
				value *= radixes[i];
				value += alphabets[i].IndexOf(sections[i][j]);
			}
			sectionValues[i] = (ulong)value;
		}
		// When the last field equals this fixed string, its value is 0. Every other accepted value
		// is at least 1 because of the base added below.
		if (sections[5] == ResourceStrings.GetString(-1988582980))
		{
			sectionValues[5] = 0uL;
		}
		else
		{
			string letters = ResourceStrings.GetString(-1988583092);
			string limitedLetters = ResourceStrings.GetString(-1988583059);
			string digits = ResourceStrings.GetString(-1988581960);
			string[] postcodePatterns = new string[]
			{
				ResourceStrings.GetString(-1988583160),
				ResourceStrings.GetString(-1988583144),
				ResourceStrings.GetString(-1988583128),
				ResourceStrings.GetString(-1988583112),
				ResourceStrings.GetString(-1988583224),
				ResourceStrings.GetString(-1988583208)
			};
			long[] patternOffsets = new long[]
			{
				0L,
				5408000000L,
				5408000000L,
				54080000000L,
				140608000000L,
				208000000L
			};
			// Each of the nine characters is classified into a class string. Position 3 tries
			// limitedLetters first, positions 4 to 8 never test the full letter set, and a
			// character that fits none of the tested sets gets the fallback class.
			pattern = string.Empty;
			if (letters.IndexOf(sections[5][0]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559845);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (letters.IndexOf(sections[5][1]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559845);
			}
			else if (digits.IndexOf(sections[5][1]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (letters.IndexOf(sections[5][2]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559845);
			}
			else if (digits.IndexOf(sections[5][2]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (limitedLetters.IndexOf(sections[5][3]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559925);
			}
			else if (letters.IndexOf(sections[5][3]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559845);
			}
			else if (digits.IndexOf(sections[5][3]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (limitedLetters.IndexOf(sections[5][4]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559925);
			}
			else if (digits.IndexOf(sections[5][4]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (limitedLetters.IndexOf(sections[5][5]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559925);
			}
			else if (digits.IndexOf(sections[5][5]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (limitedLetters.IndexOf(sections[5][6]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559925);
			}
			else if (digits.IndexOf(sections[5][6]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (limitedLetters.IndexOf(sections[5][7]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559925);
			}
			else if (digits.IndexOf(sections[5][7]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559909);
			}
			else if (sections[5][8] == ' ')
			{
				pattern += ResourceStrings.GetString(-1988559997);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			if (limitedLetters.IndexOf(sections[5][8]) >= 0)
			{
				pattern += ResourceStrings.GetString(-1988559925);
			}
			else if (sections[5][8] == ' ')
			{
				pattern += ResourceStrings.GetString(-1988559997);
			}
			else
			{
				pattern += ResourceStrings.GetString(-1988559957);
			}
			// The finished class string must equal one of the six postcodePatterns exactly. The
			// index found selects how many offsets are added later.
			int patternIndex = -1;
			for (int k = 0; k < postcodePatterns.Length; k++)
			{
				if (pattern == postcodePatterns[k])
				{
					patternIndex = k;
					break;
				}
			}
			// A letter at position 3 may belong to a format that needs a full letter there even
			// when it is also in the limited set.
			if (patternIndex == -1 && letters.IndexOf(sections[5][3]) >= 0)
			{
				pattern = pattern.Substring(0, 3) + ResourceStrings.GetString(-1988559845) + pattern.Substring(4);
				patternIndex = global::System.Array.IndexOf(postcodePatterns, pattern);
			}
			// The last field is rejected only when neither the first classification nor the
			// position-3 retry matches a known pattern.
			if (patternIndex == -1)
			{
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988583192));
			}
			ulong postcodeBase = 1uL;
			ulong postcodeValue = 0uL;
			// Spaces are skipped entirely, so they neither multiply nor add. 'F', 'L' and 'N'
			// positions act as radix 26, 20 and 10 digits. For example, F then N with letter index
			// 2 and digit 5 gives 2*10+5 = 25.
			for (int l = 0; l <= 8; l++)
			{
				char ch = sections[5][l];
				if (ch != ' ')
				{
					if (pattern[l] == 'F')
					{
						postcodeValue *= 26uL;
						postcodeValue += (ulong)letters.IndexOf(ch);
					}
					else if (pattern[l] == 'L')
					{
						postcodeValue *= 20uL;
						postcodeValue += (ulong)limitedLetters.IndexOf(ch);
					}
					else if (pattern[l] == 'N')
					{
						postcodeValue *= 10uL;
						postcodeValue += (ulong)digits.IndexOf(ch);
					}
				}
			}
			// The offsets are cumulative and include the matched entry itself. For patternIndex 2,
			// the loop adds 0 + 5408000000 + 5408000000 = 10816000000 on top of 1 + postcodeValue.
			sectionValues[5] = postcodeBase + postcodeValue;
			for (int m = 0; m <= patternIndex; m++)
			{
				sectionValues[5] += (ulong)patternOffsets[m];
			}
		}
		// The 12-byte array is big-endian, with index 0 the most significant byte. The loop writes
		// byte i of the 64-bit value into number[11 - i] and leaves the top four bytes zero.
		ulong current = sectionValues[5];
		byte byteIndex = 0;
		int byteCount = 12;
		byte[] number = new byte[12];
		byteIndex = 0;
		while (byteIndex < 8)
		{
			number[byteCount - byteIndex - 1] = (byte)(current >> byteIndex * 8);
			byteIndex += 1;
		}
		// Builds ((((v5*10^8 + v4)*M + v3)*15 + v2)*5 + v0)*4 + v1, where M is 10^6 in the long
		// layout and 100 otherwise. Each multiplier is the range of the field added after it, so
		// no field overlaps another. Field 1 ends up as the least significant digit.
		this.MultiplyBy(ref number, 100000000uL);
		current = sectionValues[4];
		this.AddValue(ref number, current);
		if (this.longFormat)
		{
			this.MultiplyBy(ref number, 1000000uL);
		}
		else
		{
			this.MultiplyBy(ref number, 100uL);
		}
		current = sectionValues[3];
		this.AddValue(ref number, current);
		this.MultiplyBy(ref number, 15uL);
		current = sectionValues[2];
		this.AddValue(ref number, current);
		this.MultiplyBy(ref number, 5uL);
		current = sectionValues[0];
		this.AddValue(ref number, current);
		this.MultiplyBy(ref number, 4uL);
		current = sectionValues[1];
		this.AddValue(ref number, current);
		// Division runs from the rightmost symbol leftward. In the short layout, symbols 15 to 9
		// take base 32 and symbols 8 to 0 take base 30, each remainder becoming one symbol.
		int dataSymbolCount = this.longFormat ? 19 : 16;
		int dataLimit = this.longFormat ? 11 : 9;
		int[] dataSymbols = new int[dataSymbolCount];
		uint remainder = 0u;
		int index = dataSymbolCount - 1;
		while (index >= 0)
		{
			this.DivideBy(ref number, (uint)((index < dataLimit) ? 30 : 32), ref remainder);
			dataSymbols[index] = (int)remainder;
			index--;
		}
		ReedSolomonEncoder encoder = new ReedSolomonEncoder();
		encoder.InitField(37);
		int checkCount = this.longFormat ? 7 : 6;
		encoder.BuildGenerator(checkCount, 1);
		// The data symbols are copied to the front. ComputeRemainder receives the data length, and
		// the positions after it are read below as check symbols. Only the first symbolCount
		// entries are read.
		int[] codewords = new int[dataSymbols.Length + checkCount + 1];
		global::System.Array.Copy(dataSymbols, codewords, dataSymbols.Length);
		encoder.ComputeRemainder(ref codewords, dataSymbols.Length);
		int symbolCount = this.longFormat ? 26 : 22;
		// dataLimit drops by one because the comparison below is <=. Indexes 0 to 8 (short) or 0
		// to 10 (long) therefore use the 30-entry table, matching the base-30 symbols above.
		dataLimit = (this.longFormat ? 10 : 8);
		int[] symbolBits = new int[symbolCount];
		for (int n = 0; n < symbolBits.Length; n++)
		{
			if (n <= dataLimit)
			{
				symbolBits[n] = global::System.Convert.ToInt32(this.dataSymbolTable[codewords[n]], 2);
			}
			else
			{
				symbolBits[n] = global::System.Convert.ToInt32(this.checkSymbolTable[codewords[n]], 2);
			}
		}
		// Symbol s is written to position order[s]. In the short layout, for example, symbol 0
		// goes to position 3 and symbol 9 goes to position 0.
		int[] longOrder = new int[]
		{
			2,
			5,
			7,
			8,
			13,
			14,
			15,
			16,
			21,
			22,
			23,
			0,
			1,
			3,
			4,
			6,
			9,
			10,
			11,
			12,
			17,
			18,
			19,
			20,
			24,
			25
		};
		int[] shortOrder = new int[]
		{
			3,
			5,
			7,
			11,
			13,
			14,
			16,
			17,
			19,
			0,
			1,
			2,
			4,
			6,
			8,
			9,
			10,
			12,
			15,
			18,
			20,
			21
		};
		int[] orderedSymbols = new int[symbolCount];
		for (int s = 0; s < symbolCount; s++)
		{
			if (this.longFormat)
			{
				orderedSymbols[longOrder[s]] = symbolBits[s];
			}
			else
			{
				orderedSymbols[shortOrder[s]] = symbolBits[s];
			}
		}
		global::System.Text.StringBuilder bars = new global::System.Text.StringBuilder();
		string bits = null;
		bool[] barBits = new bool[6];
		for (int t = 0; t < symbolCount; t++)
		{
			// Each symbol's 6 bits are paired into three bars. Even positions pair bits (0,3),
			// (1,4) and (2,5), and odd positions pair (3,0), (4,1) and (5,2). A pair gives F when
			// both bits are set, A when only the first is set, D when only the second is set, and
			// T when neither is. For example, "101100" gives F T A at an even position and F T D
			// at an odd one.
			bits = global::System.Convert.ToString(orderedSymbols[t], 2).PadLeft(6, '0');
			if (t % 2 == 0)
			{
				barBits[0] = (bits[0] == '1');
				barBits[1] = (bits[3] == '1');
				barBits[2] = (bits[1] == '1');
				barBits[3] = (bits[4] == '1');
				barBits[4] = (bits[2] == '1');
				barBits[5] = (bits[5] == '1');
			}
			else
			{
				barBits[0] = (bits[3] == '1');
				barBits[1] = (bits[0] == '1');
				barBits[2] = (bits[4] == '1');
				barBits[3] = (bits[1] == '1');
				barBits[4] = (bits[5] == '1');
				barBits[5] = (bits[2] == '1');
			}
			if (barBits[0] && barBits[1])
			{
				bars.Append('F');
			}
			else if (barBits[0] && !barBits[1])
			{
				bars.Append('A');
			}
			else if (!barBits[0] && barBits[1])
			{
				bars.Append('D');
			}
			else if (!barBits[0] && !barBits[1])
			{
				bars.Append('T');
			}
			if (barBits[2] && barBits[3])
			{
				bars.Append('F');
			}
			else if (barBits[2] && !barBits[3])
			{
				bars.Append('A');
			}
			else if (!barBits[2] && barBits[3])
			{
				bars.Append('D');
			}
			else if (!barBits[2] && !barBits[3])
			{
				bars.Append('T');
			}
			if (barBits[4] && barBits[5])
			{
				bars.Append('F');
			}
			else if (barBits[4] && !barBits[5])
			{
				bars.Append('A');
			}
			else if (!barBits[4] && barBits[5])
			{
				bars.Append('D');
			}
			else if (!barBits[4] && !barBits[5])
			{
				bars.Append('T');
			}
		}
		// The bars are added in order, three per symbol: 66 in the short layout and 78 in the long
		// one.
		for (int u = 0; u < bars.Length; u++)
		{
			this.AddCodabarChar(bars[u]);
		}
		if (this.GetShowGuards())
		{
			// The label shows the content as stored, not the upper-cased copy that was encoded.
			this.SetLabel(this.GetContent());
		}
	}

	/// <summary>
	/// Multiplies a big-endian integer in place by e, working through 32-bit words from the least
	/// significant end. It returns false without changing anything when the array is null, shorter
	/// than 4 bytes, or not a whole number of words.
	/// </summary>
	private bool MultiplyBy(ref byte[] b, ulong e)
	{
		if (b == null)
		{
			return false;
		}
		int length = b.Length;
		if (length < 4)
		{
			return false;
		}
		if (length % 4 != 0)
		{
			return false;
		}
		ulong carry = 0uL;
		int index = length - 1;
		// For a 12-byte array the index visits 11, 7 and 3, so every word is processed.
		// word*e+carry must fit in 64 bits, which holds here because e is at most 10^8. A carry
		// out of the top word is dropped, so the value wraps modulo 2^(8*length).
		while (index > 0)
		{
			ulong word = b[index];
			word |= (ulong)b[index - 1] << 8;
			word |= (ulong)b[index - 2] << 16;
			word |= (ulong)b[index - 3] << 24;
			word *= e;
			word += carry;
			b[index] = (byte)word;
			b[index - 1] = (byte)(word >> 8);
			b[index - 2] = (byte)(word >> 16);
			b[index - 3] = (byte)(word >> 24);
			carry = word >> 32;
			index -= 4;
		}
		return true;
	}

	/// <summary>
	/// Divides a big-endian integer in place by e, using long division from the most significant
	/// word down. The final remainder goes to l, which is left unchanged when the method returns
	/// false for null, a bad length or zero e.
	/// </summary>
	private bool DivideBy(ref byte[] b, uint e, ref uint l)
	{
		if (b == null)
		{
			return false;
		}
		int length = b.Length;
		if (length < 4)
		{
			return false;
		}
		if (length % 4 != 0)
		{
			return false;
		}
		if (e == 0u)
		{
			return false;
		}
		ulong remainder = 0uL;
		int index = 0;
		while (index < length)
		{
			// The running remainder, always below e, becomes the high 32 bits of the next
			// dividend. For example, a 12-byte value of 100 divided by 32 leaves 3 in the array
			// and gives l = 4.
			ulong word = remainder << 32;
			word |= (ulong)b[index] << 24;
			word |= (ulong)b[index + 1] << 16;
			word |= (ulong)b[index + 2] << 8;
			word |= b[index + 3];
			remainder = word % e;
			word /= e;
			b[index] = (byte)(word >> 24);
			b[index + 1] = (byte)(word >> 16);
			b[index + 2] = (byte)(word >> 8);
			b[index + 3] = (byte)word;
			index += 4;
		}
		l = (uint)remainder;
		return true;
	}

	/// <summary>
	/// Adds e to the lowest 32-bit word, then ripples any carry upward one byte at a time. This
	/// assumes e is below 2^32, so the carry out of the low word is at most one.
	/// </summary>
	private bool AddValue(ref byte[] b, ulong e)
	{
		if (b == null)
		{
			return false;
		}
		int length = b.Length;
		if (length < 4)
		{
			return false;
		}
		if (length % 4 != 0)
		{
			return false;
		}
		ulong sum = b[length - 1];
		sum |= (ulong)b[length - 2] << 8;
		sum |= (ulong)b[length - 3] << 16;
		sum |= (ulong)b[length - 4] << 24;
		sum += e;
		b[length - 1] = (byte)sum;
		b[length - 2] = (byte)(sum >> 8);
		b[length - 3] = (byte)(sum >> 16);
		b[length - 4] = (byte)(sum >> 24);
		bool overflow = sum > 4294967295uL;
		// Carry stops at index 1; a carry that would reach byte 0 is not applied, and the method
		// then returns false. The callers ignore the return value.
		for (int i = length - 5; i > 0; i--)
		{
			if (!overflow)
			{
				break;
			}
			sum = 1uL + b[i];
			b[i] = (byte)sum;
			overflow = (sum > 255uL);
		}
		return !overflow;
	}
}
