/*
 * Encodes a fixed-length value as a run of four-state bars lettered F, A, D and T.
 * ResetBarCollection checks the value, runs the base reset and calls Encode. Encode splits the
 * uppercase value into six fields and packs them into one large integer held in a 96-bit byte
 * buffer. It then cuts that integer into base-30 and base-32 codewords, appends Reed-Solomon
 * parity, maps each codeword to a 6-bit pattern, reorders the symbols and turns each symbol's bits
 * into three bars. The isLongFormat flag picks the 26-character or 22-character layout and must be
 * set before the bars are rebuilt.
 */
using System;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class PostalBarcode : BarcodeSymbology
{
    /// <summary>
    /// False selects the 22-character layout and true the 26-character one; it changes field
    /// widths, codeword counts, parity length and symbol order throughout Encode.
    /// </summary>
    private bool isLongFormat = false;

    private static string allowedCharsPattern = ResourceStrings.GetString(2108201612);

    private string firstDigits = ResourceStrings.GetString(2108202325);

    private string firstDigitPattern = ResourceStrings.GetString(2108202401);

    private string secondDigits = ResourceStrings.GetString(2108202416);

    private string thirdDigits = ResourceStrings.GetString(2108202427);

    private string thirdDigitPattern = ResourceStrings.GetString(2108202385);

    /// <summary>
    /// fourthDigits, fifthDigits and numericChars in Encode all read the same resource, so fields 3
    /// and 4 and numeric trailer characters share one digit alphabet.
    /// </summary>
    private string fourthDigits = ResourceStrings.GetString(2108202467);

    private string fourthPattern = ResourceStrings.GetString(2108214162);

    private string fifthDigits = ResourceStrings.GetString(2108202467);

    private string fifthPattern = ResourceStrings.GetString(2108214162);

    /// <summary>
    /// Thirty-two 6-bit patterns written as binary strings and indexed by a symbol value from 0 to
    /// 31; they serve every symbol after the header symbols, parity symbols included.
    /// </summary>
    private string[] dataPatterns = {
	ResourceStrings.GetString(2108202484), ResourceStrings.GetString(2108202433),
	ResourceStrings.GetString(2108202446), ResourceStrings.GetString(2108202459),
	ResourceStrings.GetString(2108202024), ResourceStrings.GetString(2108202037),
	ResourceStrings.GetString(2108201986), ResourceStrings.GetString(2108201999),
	ResourceStrings.GetString(2108202012), ResourceStrings.GetString(2108202089),
	ResourceStrings.GetString(2108202102), ResourceStrings.GetString(2108202051),
	ResourceStrings.GetString(2108202064), ResourceStrings.GetString(2108202077),
	ResourceStrings.GetString(2108202154), ResourceStrings.GetString(2108202167),
	ResourceStrings.GetString(2108202116), ResourceStrings.GetString(2108202129),
	ResourceStrings.GetString(2108202142), ResourceStrings.GetString(2108202219),
	ResourceStrings.GetString(2108202232), ResourceStrings.GetString(2108202181),
	ResourceStrings.GetString(2108202194), ResourceStrings.GetString(2108202207),
	ResourceStrings.GetString(2108201772), ResourceStrings.GetString(2108201785),
	ResourceStrings.GetString(2108201734), ResourceStrings.GetString(2108201747),
	ResourceStrings.GetString(2108201824), ResourceStrings.GetString(2108221371),
	ResourceStrings.GetString(2108221333), ResourceStrings.GetString(2108221410)
    };

    /// <summary>
    /// Thirty binary-string patterns for the header symbols; the count matches the divisor 30 used
    /// for header codewords in Encode, so every header codeword has an entry.
    /// </summary>
    private string[] headerPatterns = {
	ResourceStrings.GetString(2108201837), ResourceStrings.GetString(2108201850),
	ResourceStrings.GetString(2108201799), ResourceStrings.GetString(2108223460),
	ResourceStrings.GetString(2108201812), ResourceStrings.GetString(2108201889),
	ResourceStrings.GetString(2108201902), ResourceStrings.GetString(2108201915),
	ResourceStrings.GetString(2108201864), ResourceStrings.GetString(2108201877),
	ResourceStrings.GetString(2108201954), ResourceStrings.GetString(2108201967),
	ResourceStrings.GetString(2108201980), ResourceStrings.GetString(2108201929),
	ResourceStrings.GetString(2108201942), ResourceStrings.GetString(2108201507),
	ResourceStrings.GetString(2108201520), ResourceStrings.GetString(2108201533),
	ResourceStrings.GetString(2108201482), ResourceStrings.GetString(2108201495),
	ResourceStrings.GetString(2108201572), ResourceStrings.GetString(2108201585),
	ResourceStrings.GetString(2108201598), ResourceStrings.GetString(2108201547),
	ResourceStrings.GetString(2108201560), ResourceStrings.GetString(2108201637),
	ResourceStrings.GetString(2108201650), ResourceStrings.GetString(2108201663),
	ResourceStrings.GetString(2108221358), ResourceStrings.GetString(2108221320)
    };

    public bool IsLongFormat()
    {
        return isLongFormat;
    }

    public void SetLongFormat(bool value)
    {
        isLongFormat = value;
    }

    /// <summary>
    /// ToUpper lets lowercase input pass. The length check runs before Encode so every Substring
    /// call there stays in range, and a bad value throws before the base reset runs.
    /// </summary>
    internal override void ResetBarCollection() {
	if (GetValueText() == null || GetValueText().Length == 0) {
	    throw new BarcodeException(10000);
	}
	if (!BarcodeSymbology.IsMatchPattern(GetValueText().ToUpper(), 
		   allowedCharsPattern)) {
	    throw new BarcodeException(11000);
	}
	if (IsLongFormat()) {
	    if (GetValueText().Length != 26) {
		throw new BarcodeException(11000);
	    }
	} else if (GetValueText().Length != 22) {
	    throw new BarcodeException(11000);
	}
	base.ResetBarCollection();
	Encode();
    }

    protected void Encode() {
	string value = GetValueText().ToUpper();
	// Short layout: fields of 1+1+1+2+8+9 = 22 characters starting at 0, 1, 2, 3, 5 and 13. Long
	// layout: 1+1+1+6+8+9 = 26 characters starting at 0, 1, 2, 3, 9 and 17.
	string[] parts = new string[6];
	parts[0] = value.Substring(0, 1);
	if (!BarcodeSymbology.IsMatchPattern(parts[0], 
		   firstDigitPattern)) {
	    throw new BarcodeException(11000, 
				       ResourceStrings.GetString(2108201696));
	}
	parts[1] = value.Substring(1, 1);
	// The second character must equal one fixed string exactly, yet it is still converted and
	// packed below like the other fields.
	if (parts[1] != ResourceStrings.GetString(2108214146)) {
	    throw new BarcodeException(11000, 
				       ResourceStrings.GetString(2108201681));
	}
	parts[2] = value.Substring(2, 1);
	if (!BarcodeSymbology.IsMatchPattern(parts[2], 
		   thirdDigitPattern)) {
	    throw new BarcodeException(11000, 
				       ResourceStrings.GetString(2108201267));
	}
	if (isLongFormat) {
	    parts[3] = value.Substring(3, 6);
	    if (!BarcodeSymbology.IsMatchPattern(parts[3], 
		       fourthPattern)) {
		throw new BarcodeException(11000, 
					   ResourceStrings.GetString(2108201242));
	    }
	    parts[4] = value.Substring(9, 8);
	    if (!BarcodeSymbology.IsMatchPattern(parts[4], 
		       fifthPattern)) {
		throw new BarcodeException(11000, 
					   ResourceStrings.GetString(2108201291));
	    }
	    parts[5] = value.Substring(17, 9);
	} else {
	    parts[3] = value.Substring(3, 2);
	    if (!BarcodeSymbology.IsMatchPattern(parts[3], 
		       fourthPattern)) {
		throw new BarcodeException(11000, 
					   ResourceStrings.GetString(2108201398));
	    }
	    parts[4] = value.Substring(5, 8);
	    if (!BarcodeSymbology.IsMatchPattern(parts[4], 
		       fifthPattern)) {
		throw new BarcodeException(11000, 
					   ResourceStrings.GetString(2108201291));
	    }
	    parts[5] = value.Substring(13, 9);
	}
	string[] digitSets = new string[5]
	{
	    firstDigits,
	    secondDigits,
	    thirdDigits,
	    fourthDigits,
	    fifthDigits
	};
	int[] radices = new int[5]
	{
	    5,
	    4,
	    15,
	    10,
	    10
	};
	ulong[] partValues = new ulong[6];
	// Fields 0 to 4 become integers by reading each character's index in its digit set as a digit
	// in the matching radix (5, 4, 15, 10, 10). For example, a two-character field 3 whose
	// characters sit at indexes 1 and 2 gives 1*10+2 = 12.
	for (int i = 0; i <= 4; i++) {
	    int partValue = 0;
	    for (int j = 0; j < parts[i].Length; j++) {
		partValue *= radices[i];
		partValue += digitSets[i].IndexOf(parts[i][j]);
	    }

	    partValues[i] = (ulong)partValue;
	}

	// One reserved value of the last field encodes as 0; any other value is classified character
	// by character into a format string.
	if (parts[5] == ResourceStrings.GetString(2108201447)) {
	    partValues[5] = 0uL;
	} else {
	    string fullChars = 
		ResourceStrings.GetString(2108201463);
	    string letterChars = 
		ResourceStrings.GetString(2108201432);
	    string numericChars = 
		ResourceStrings.GetString(2108202467);
	    string[] formatPatterns = new string[6]
	    {
		ResourceStrings.GetString(2108201011),
		ResourceStrings.GetString(2108200963),
		ResourceStrings.GetString(2108200979),
		ResourceStrings.GetString(2108201059),
		ResourceStrings.GetString(2108201075),
		ResourceStrings.GetString(2108201027)
	    };
	    long[] formatOffsets = new long[6]
	    {
		0L,
		5408000000L,
		5408000000L,
		54080000000L,
		140608000000L,
		208000000L
	    };
	    string format = string.Empty;
	    // Each of the nine positions gets a class marker from whichever alphabet holds its
	    // character, tested in a fixed order per position. Positions 0 to 2 can be full-alphabet,
	    // position 3 tries the limited letter set first, positions 4 to 8 take only limited
	    // letters or digits, and a space gives its own marker at positions 7 and 8.
	    if (fullChars.IndexOf(parts[5][0]) >= 0) {
		format += ResourceStrings.GetString(2108218617);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (fullChars.IndexOf(parts[5][1]) >= 0) {
		format += ResourceStrings.GetString(2108218617);
	    } else if (numericChars.IndexOf(parts[5][1]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (fullChars.IndexOf(parts[5][2]) >= 0) {
		format += ResourceStrings.GetString(2108218617);
	    } else if (numericChars.IndexOf(parts[5][2]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (letterChars.IndexOf(parts[5][3]) >= 0) {
		format += ResourceStrings.GetString(2108218153);
	    } else if (fullChars.IndexOf(parts[5][3]) >= 0) {
		format += ResourceStrings.GetString(2108218617);
	    } else if (numericChars.IndexOf(parts[5][3]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (letterChars.IndexOf(parts[5][4]) >= 0) {
		format += ResourceStrings.GetString(2108218153);
	    } else if (numericChars.IndexOf(parts[5][4]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (letterChars.IndexOf(parts[5][5]) >= 0) {
		format += ResourceStrings.GetString(2108218153);
	    } else if (numericChars.IndexOf(parts[5][5]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (letterChars.IndexOf(parts[5][6]) >= 0) {
		format += ResourceStrings.GetString(2108218153);
	    } else if (numericChars.IndexOf(parts[5][6]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (letterChars.IndexOf(parts[5][7]) >= 0) {
		format += ResourceStrings.GetString(2108218153);
	    } else if (numericChars.IndexOf(parts[5][7]) >= 0) {
		format += ResourceStrings.GetString(2108218169);
	    } else if (parts[5][8] == ' ') {
		format += ResourceStrings.GetString(2108218209);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    if (letterChars.IndexOf(parts[5][8]) >= 0) {
		format += ResourceStrings.GetString(2108218153);
	    } else if (parts[5][8] == ' ') {
		format += ResourceStrings.GetString(2108218209);
	    } else {
		format += ResourceStrings.GetString(2108218185);
	    }

	    // The format string is looked up among the six allowed patterns; its index sets both the
	    // per-character radix used below and how many offsets are added.
	    int formatIndex = -1;
	    for (int k = 0; k < formatPatterns.Length; k++) {
		if (format == formatPatterns[k]) {
		    formatIndex = k;
		    break;
		}
	    }

	    // A letter at position 3 may belong to a format that needs a full letter there even
	    // when it is also in the limited set.
	    if (formatIndex == -1 && fullChars.IndexOf(parts[5][3]) >= 0) {
		format = format.Substring(0, 3) + ResourceStrings.GetString(2108218617) + format.Substring(4);
		formatIndex = Array.IndexOf(formatPatterns, format);
	    }

	    // No allowed format matched, even after the retry, so the value is rejected.
	    if (formatIndex == -1) {
		throw new BarcodeException(11000, 
					   ResourceStrings.GetString(2108201043));
	    }

	    // The trailer is a mixed-radix number. Each non-space character multiplies the running
	    // value by 26, 20 or 10, by its format letter F, L or N, and adds its index in that
	    // alphabet. For characters classed N, N, F with indexes 4, 7 and 2: (4*10+7)*26+2 = 1224.
	    ulong baseValue = 1uL;
	    ulong trailerValue = 0uL;
	    for (int l = 0; l <= 8; l++) {
		char character = parts[5][l];
		if (character == ' ') {
		    continue;
		}

		if (format[l] == 'F') {
		    trailerValue *= 26uL;
		    trailerValue += (ulong)fullChars.IndexOf(character);
		} else if (format[l] == 'L') {
		    trailerValue *= 20uL;
		    trailerValue += (ulong)letterChars.IndexOf(character);
		} else if (format[l] == 'N') {
		    trailerValue *= 10uL;
		    trailerValue += (ulong)numericChars.IndexOf(character);
		}
	    }

	    // Starting from 1 keeps every result apart from the reserved value 0. Adding offsets 0
	    // through formatIndex gives each format its own range; for formatIndex 2 the sum gains 0 +
	    // 5408000000 + 5408000000 = 10816000000.
	    partValues[5] = baseValue + trailerValue;
	    for (int m = 0; m <= formatIndex; m++) {
		partValues[5] += (ulong)formatOffsets[m];
	    }
	}

	// The 12-byte buffer is a big-endian 96-bit integer; field 5 fills the low eight bytes and the
	// top four start at zero.
	ulong current = partValues[5];
	int byteCount = 12;
	byte[] buffer = new byte[byteCount];
	for (int n = 0; n < 8; n++) {
	    buffer[byteCount - n - 1] = (byte)(current >> (n * 8));
	}

	// Horner-style mixed-radix packing: value = ((((f5*10^8 + f4)*R + f3)*15 + f2)*5 + f0)*4 + f1.
	// R is 10^6 for the six-digit long field 3 and 100 for the two-digit short one. Fields 0 and 1
	// go in last, so they hold the lowest digits.
	MultiplyBuffer(ref buffer, 100000000uL);
	current = partValues[4];
	AddToBuffer(ref buffer, current);
	if (isLongFormat) {
	    MultiplyBuffer(ref buffer, 1000000uL);
	} else {
	    MultiplyBuffer(ref buffer, 100uL);
	}

	current = partValues[3];
	AddToBuffer(ref buffer, current);
	MultiplyBuffer(ref buffer, 15uL);
	current = partValues[2];
	AddToBuffer(ref buffer, current);
	MultiplyBuffer(ref buffer, 5uL);
	current = partValues[0];
	AddToBuffer(ref buffer, current);
	MultiplyBuffer(ref buffer, 4uL);
	current = partValues[1];
	AddToBuffer(ref buffer, current);
	// Each division peels the least significant digit into the last unfilled codeword, so
	// codewords[0] ends up most significant. The first 11 (long) or 9 (short) codewords use base
	// 30, the rest base 32.
	int codewordCount = isLongFormat ? 19 : 16;
	int headerCount = isLongFormat ? 11 : 9;
	int[] codewords = new int[codewordCount];
	uint remainder = 0u;
	for (int index = codewordCount - 1; index >= 0; index--) {
	    DivideBuffer(ref buffer, (uint)((index < headerCount) ? 30 : 32), 
		ref remainder);
	    codewords[index] = (int)remainder;
	}

	// Parity over the field set by polynomial 37 follows the data codewords: 19+7 = 26 values for
	// long and 16+6 = 22 for short, matching symbolCount. The encoded array keeps one spare slot
	// past those counts.
	ReedSolomonEncoder encoder = new ReedSolomonEncoder();
	encoder.SetPrimitivePolynomial(37);
	int parityCount = isLongFormat ? 7 : 6;
	encoder.BuildGenerator(parityCount, 1);
	int[] encoded = new int[codewords.Length + parityCount + 1];
	Array.Copy(codewords, encoded, codewords.Length);
	encoder.Encode(ref encoded, codewords.Length);
	int symbolCount = isLongFormat ? 26 : 22;
	// headerCount is reused with a new meaning. Because the test is s <= headerCount, symbols 0 to
	// 10 (long) or 0 to 8 (short) take header patterns, the same positions that were divided by
	// 30.
	headerCount = (isLongFormat ? 10 : 8);
	int[] symbols = new int[symbolCount];
	for (int s = 0; s < symbols.Length; s++) {
	    if (s <= headerCount) {
		symbols[s] = Convert.ToInt32(headerPatterns[encoded[s]], 2);
	    } else {
		symbols[s] = Convert.ToInt32(dataPatterns[encoded[s]], 2);
	    }
	}

	// Each order table gives the output position of symbol o; in the short layout symbol 0 lands
	// at position 3 and symbol 9 at position 0. Every position appears exactly once.
	int[] longOrder = new int[26]
	{
	    2, 5, 7, 8, 13, 14, 15, 16, 21, 22,
	    23, 0, 1, 3, 4, 6, 9, 10, 11, 12,
	    17, 18, 19, 20, 24, 25
	};
	int[] shortOrder = new int[22]
	{
	    3, 5, 7, 11, 13, 14, 16, 17, 19, 0,
	    1, 2, 4, 6, 8, 9, 10, 12, 15, 18,
	    20, 21
	};
	int[] ordered = new int[symbolCount];
	for (int o = 0; o < symbolCount; o++) {
	    if (isLongFormat) {
		ordered[longOrder[o]] = symbols[o];
	    } else {
		ordered[shortOrder[o]] = symbols[o];
	    }
	}

	System.Text.StringBuilder bars = 
	    new System.Text.StringBuilder();
	string bits = null;
	bool[] flags = new bool[6];
	// Each symbol is read as six bits and paired into three bars. Even positions pair bits (0,3),
	// (1,4), (2,5) and odd positions swap each pair. A pair gives F when both bits are set, A for
	// only the first, D for only the second and T for neither. For example, 100110 at an even
	// position gives F, D, T.
	for (int p = 0; p < symbolCount; p++) {
	    bits = Convert.ToString(ordered[p], 2).
		PadLeft(6, '0');
	    if (p % 2 == 0) {
		flags[0] = (bits[0] == '1');
		flags[1] = (bits[3] == '1');
		flags[2] = (bits[1] == '1');
		flags[3] = (bits[4] == '1');
		flags[4] = (bits[2] == '1');
		flags[5] = (bits[5] == '1');
	    } else {
		flags[0] = (bits[3] == '1');
		flags[1] = (bits[0] == '1');
		flags[2] = (bits[4] == '1');
		flags[3] = (bits[1] == '1');
		flags[4] = (bits[5] == '1');
		flags[5] = (bits[2] == '1');
	    }

	    if (flags[0] && flags[1]) {
		bars.Append('F');
	    } else if (flags[0] && !flags[1]) {
		bars.Append('A');
	    } else if (!flags[0] && flags[1]) {
		bars.Append('D');
	    } else if (!flags[0] && !flags[1]) {
		bars.Append('T');
	    }

	    if (flags[2] && flags[3]) {
		bars.Append('F');
	    } else if (flags[2] && !flags[3]) {
		bars.Append('A');
	    } else if (!flags[2] && flags[3]) {
		bars.Append('D');
	    } else if (!flags[2] && !flags[3]) {
		bars.Append('T');
	    }

	    if (flags[4] && flags[5]) {
		bars.Append('F');
	    } else if (flags[4] && !flags[5]) {
		bars.Append('A');
	    } else if (!flags[4] && flags[5]) {
		bars.Append('D');
	    } else if (!flags[4] && !flags[5]) {
		bars.Append('T');
	    }
	}

	// Three bars per symbol gives 66 bars for the short layout and 78 for the long one.
	for (int q = 0; q < bars.Length; q++) {
	    AddStartStopBar(bars[q]);
	}

	// The shown text is the value as entered, not the uppercase form used for encoding.
	if (GetShowChecksum()) {
	    SetCustomText(GetValueText());
	}
    }

    /// <summary>
    /// Multiplies the big-endian buffer in place, one 32-bit word at a time from the least
    /// significant end, carrying each product's high 32 bits into the next word; a carry left past
    /// the top word is dropped. A null buffer or a length that is not a positive multiple of 4
    /// returns false untouched. Product plus carry fits in 64 bits while the multiplier is below
    /// 2^32.
    /// </summary>
    private bool MultiplyBuffer(ref byte[] buffer, ulong multiplier) {
	if (buffer == null) {
	    return false;
	}

	int length = buffer.Length;
	if (length < 4) {
	    return false;
	}

	if (length % 4 != 0) {
	    return false;
	}

	ulong carry = 0uL;
	for (int index = length - 1; index > 0; index -= 4) {
	    ulong word = buffer[index];
	    word |= (ulong)buffer[index - 1] << 8;
	    word |= (ulong)buffer[index - 2] << 16;
	    word |= (ulong)buffer[index - 3] << 24;
	    word *= multiplier;
	    word += carry;
	    buffer[index] = (byte)word;
	    buffer[index - 1] = (byte)(word >> 8);
	    buffer[index - 2] = (byte)(word >> 16);
	    buffer[index - 3] = (byte)(word >> 24);
	    carry = word >> 32;
	}

	return true;
    }

    /// <summary>
    /// Long division in place, most significant word first. Because rest stays below divisor,
    /// rest&lt;&lt;32 plus a word fits in 64 bits for a 32-bit divisor. A buffer holding 95 divided
    /// by 30 becomes 3 with remainder 5. A zero divisor or bad length returns false and leaves
    /// remainder unchanged.
    /// </summary>
    private bool DivideBuffer(ref byte[] buffer, uint divisor, ref uint remainder) {
	if (buffer == null) {
	    return false;
	}

	int length = buffer.Length;
	if (length < 4) {
	    return false;
	}

	if (length % 4 != 0) {
	    return false;
	}

	if (divisor == 0) {
	    return false;
	}

	ulong rest = 0uL;
	for (int i = 0; i < length; i += 4) {
	    ulong word = rest << 32;
	    word |= (ulong)buffer[i] << 24;
	    word |= (ulong)buffer[i + 1] << 16;
	    word |= (ulong)buffer[i + 2] << 8;
	    word |= buffer[i + 3];
	    rest = word % divisor;
	    word /= divisor;
	    buffer[i] = (byte)(word >> 24);
	    buffer[i + 1] = (byte)(word >> 16);
	    buffer[i + 2] = (byte)(word >> 8);
	    buffer[i + 3] = (byte)word;
	}

	remainder = (uint)rest;
	return true;
    }

    /// <summary>
    /// Adds appendIt to the lowest 32-bit word; on overflow it bumps the bytes above one at a time
    /// while each bump wraps past 255. A low word of 0xFFFFFFFF plus 1 becomes 0 and the byte above
    /// rises by 1. That single increment covers the carry only while appendIt is below 2^32.
    /// </summary>
    private bool AddToBuffer(ref byte[] buffer, ulong appendIt) {
	if (buffer == null) {
	    return false;
	}

	int length = buffer.Length;
	if (length < 4) {
	    return false;
	}

	if (length % 4 != 0) {
	    return false;
	}

	ulong sum = buffer[length - 1];
	sum |= (ulong)buffer[length - 2] << 8;
	sum |= (ulong)buffer[length - 3] << 16;
	sum |= (ulong)buffer[length - 4] << 24;
	sum += appendIt;
	buffer[length - 1] = (byte)sum;
	buffer[length - 2] = (byte)(sum >> 8);
	buffer[length - 3] = (byte)(sum >> 16);
	buffer[length - 4] = (byte)(sum >> 24);
	bool overflow = sum > uint.MaxValue;
	for (int index = length - 5; overflow && index > 0; index--) {
	    sum = 1uL + buffer[index];
	    buffer[index] = (byte)sum;
	    overflow = sum > byte.MaxValue;
	}

	// True unless a carry is still pending when the loop stops.
	return !overflow;
    }
}
