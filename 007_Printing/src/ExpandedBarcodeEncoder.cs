/*
 * Encodes a fixed-length value of 22 characters, or 26 in extended mode, as a sequence of
 * four-state bars. InitializeLayout checks length and pattern, runs the base layout, then calls
 * GenerateBarcode. GenerateBarcode slices the value into six fixed fields and turns each into a
 * number. It packs them into one 96-bit integer by mixed-radix multiply-and-add, then divides that
 * back out into base-30 and base-32 codewords. Reed–Solomon parity is appended, codewords become
 * 6-bit symbols through two lookup tables, and the reordered symbols each yield three bars for
 * AddPatternCode. The three private helpers do big-integer arithmetic on a big-endian byte array.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class ExpandedBarcodeEncoder : BarcodeSymbology2
{
    /// <summary>
    /// Selects the 26-character layout: a six-character supply-chain field, 19 data codewords and 7
    /// parity codewords. The standard layout uses 22 characters, a 2-character field, 16 data and 6
    /// parity.
    /// </summary>
    private bool _extended;

    /// <summary>
    /// In each *Chars string, a character's index is its digit value during mixed-radix conversion.
    /// The *Pattern strings check the same fields before they are converted.
    /// </summary>
    private string _formatChars = ResourceStrings2.GetString(1460795445);
    private string _formatPattern = ResourceStrings2.GetString(1460795449);
    private string _versionChars = ResourceStrings2.GetString(1460795400);
    private string _classChars = ResourceStrings2.GetString(1460795423);
    private string _classPattern = ResourceStrings2.GetString(1460791273);
    private string _supplyChainChars = ResourceStrings2.GetString(1460794938);
    private string _supplyChainPattern = ResourceStrings2.GetString(1460791239);
    private string _itemIdChars = ResourceStrings2.GetString(1460794938);
    private string _itemIdPattern = ResourceStrings2.GetString(1460791239);

    /// <summary>
    /// Indexed by codeword value; each of the 32 entries is a binary string parsed with
    /// Convert.ToInt32(..., 2) into a 6-bit symbol. It serves every symbol after the header,
    /// including the parity symbols.
    /// </summary>
    private string[] _dataSymbolTable = new string[] {
        ResourceStrings2.GetString(1460791254), ResourceStrings2.GetString(1460791259), ResourceStrings2.GetString(1460791212), ResourceStrings2.GetString(1460791217),
        ResourceStrings2.GetString(1460791170), ResourceStrings2.GetString(1460791191), ResourceStrings2.GetString(1460791192), ResourceStrings2.GetString(1460791149),
        ResourceStrings2.GetString(1460791166), ResourceStrings2.GetString(1460791107), ResourceStrings2.GetString(1460791124), ResourceStrings2.GetString(1460791129),
        ResourceStrings2.GetString(1460791082), ResourceStrings2.GetString(1460791103), ResourceStrings2.GetString(1460791040), ResourceStrings2.GetString(1460791061),
        ResourceStrings2.GetString(1460791014), ResourceStrings2.GetString(1460791019), ResourceStrings2.GetString(1460791036), ResourceStrings2.GetString(1460790977),
        ResourceStrings2.GetString(1460790994), ResourceStrings2.GetString(1460790951), ResourceStrings2.GetString(1460790952), ResourceStrings2.GetString(1460790973),
        ResourceStrings2.GetString(1460790926), ResourceStrings2.GetString(1460790931), ResourceStrings2.GetString(1460790884), ResourceStrings2.GetString(1460790889),
        ResourceStrings2.GetString(1460790906), ResourceStrings2.GetString(1460774504), ResourceStrings2.GetString(1460774478), ResourceStrings2.GetString(1460774483)
    };

    /// <summary>
    /// Holds 30 entries, matching header codewords, which are remainders of division by 30.
    /// </summary>
    private string[] _headerSymbolTable = new string[] {
        ResourceStrings2.GetString(1460790863), ResourceStrings2.GetString(1460790864), ResourceStrings2.GetString(1460790821), ResourceStrings2.GetString(1460780062),
        ResourceStrings2.GetString(1460790838), ResourceStrings2.GetString(1460790843), ResourceStrings2.GetString(1460790796), ResourceStrings2.GetString(1460790801),
        ResourceStrings2.GetString(1460790754), ResourceStrings2.GetString(1460790775), ResourceStrings2.GetString(1460790776), ResourceStrings2.GetString(1460790733),
        ResourceStrings2.GetString(1460790750), ResourceStrings2.GetString(1460790691), ResourceStrings2.GetString(1460790708), ResourceStrings2.GetString(1460790713),
        ResourceStrings2.GetString(1460790666), ResourceStrings2.GetString(1460790687), ResourceStrings2.GetString(1460790624), ResourceStrings2.GetString(1460790645),
        ResourceStrings2.GetString(1460790598), ResourceStrings2.GetString(1460790603), ResourceStrings2.GetString(1460790620), ResourceStrings2.GetString(1460790561),
        ResourceStrings2.GetString(1460790578), ResourceStrings2.GetString(1460790535), ResourceStrings2.GetString(1460790536), ResourceStrings2.GetString(1460790557),
        ResourceStrings2.GetString(1460774503), ResourceStrings2.GetString(1460774525)
    };

    private static string _inputPattern = ResourceStrings2.GetString(1460790510);

    public ExpandedBarcodeEncoder()
    {
    }

    public bool GetExtended()
    {
        return _extended;
    }

    public void SetExtended(bool value)
    {
        _extended = value;
    }

    internal override void InitializeLayout()
    {
        // A null or empty value fails with code 10000. Every other rejection here and in
        // GenerateBarcode uses 11000.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData().ToUpper(), _inputPattern))
            throw new BarcodeException(11000);

        // The length checks use the value as given and fix the substring offsets used in
        // GenerateBarcode.
        if (GetExtended())
        {
            if (GetBarcodeData().Length != 26)
                throw new BarcodeException(11000);
        }
        else if (GetBarcodeData().Length != 22)
        {
            throw new BarcodeException(11000);
        }

        base.InitializeLayout();

        GenerateBarcode();
    }

    protected void GenerateBarcode()
    {
        string data = GetBarcodeData().ToUpper();

        //split the input into its fields
        string[] fields = new string[6];

        // Standard layout is 1+1+1+2+8+9 = 22 characters at offsets 0, 1, 2, 3, 5 and 13. Extended
        // mode widens the supply-chain field to 6, moving the later fields to offsets 9 and 17,
        // for 26 in all.
        fields[0] = data.Substring(0, 1);
        if (!BarcodeSymbology2.IsMatchPattern(fields[0], _formatPattern))
            throw new BarcodeException(11000, ResourceStrings2.GetString(1460790522));

        fields[1] = data.Substring(1, 1);
        // The second field must equal one fixed string rather than match a pattern.
        if (fields[1] != ResourceStrings2.GetString(1460770816))
            throw new BarcodeException(11000, ResourceStrings2.GetString(1460790443));

        fields[2] = data.Substring(2, 1);
        if (!BarcodeSymbology2.IsMatchPattern(fields[2], _classPattern))
            throw new BarcodeException(11000, ResourceStrings2.GetString(1460790409));

        if (_extended)
        {
            fields[3] = data.Substring(3, 6);
            if (!BarcodeSymbology2.IsMatchPattern(fields[3], _supplyChainPattern))
                throw new BarcodeException(11000, ResourceStrings2.GetString(1460790384));

            fields[4] = data.Substring(9, 8);
            if (!BarcodeSymbology2.IsMatchPattern(fields[4], _itemIdPattern))
                throw new BarcodeException(11000, ResourceStrings2.GetString(1460790305));

            // The destination field gets no pattern check here; it is classified character by
            // character further down.
            fields[5] = data.Substring(17, 9);
        }
        else
        {
            fields[3] = data.Substring(3, 2);
            if (!BarcodeSymbology2.IsMatchPattern(fields[3], _supplyChainPattern))
                throw new BarcodeException(11000, ResourceStrings2.GetString(1460790292));

            fields[4] = data.Substring(5, 8);
            if (!BarcodeSymbology2.IsMatchPattern(fields[4], _itemIdPattern))
                throw new BarcodeException(11000, ResourceStrings2.GetString(1460790305));

            fields[5] = data.Substring(13, 9);
        }

        string[] charSets = new string[] { _formatChars, _versionChars, _classChars, _supplyChainChars, _itemIdChars };
        // Field f is read as a number in radix radixes[f], with digit values taken as indexes in
        // charSets[f]. For example, two characters at indexes 1 and 2 in radix 10 give 1*10+2 =
        // 12. The sixth field is handled separately.
        int[] radixes = new int[] { 5, 4, 15, 10, 10 };
        ulong[] values = new ulong[6];

        for (int f = 0; f <= 4; f++)
        {
            // An int is enough, because the longest field (eight characters in radix 10) stays
            // below 100000000.
            int value = 0;
            for (int i = 0; i < fields[f].Length; i++)
            {
                value *= radixes[f];
                value += charSets[f].IndexOf(fields[f][i]);
            }
            values[f] = (ulong)value;
        }

        // One fixed destination value encodes as 0. Every other destination encodes as at least 1,
        // because of the 1ul added further down.
        if (fields[5] == ResourceStrings2.GetString(1460790213))
        {
            values[5] = 0ul;
        }
        else
        {
            string letters = ResourceStrings2.GetString(1460790229);
            string limitedLetters = ResourceStrings2.GetString(1460790194);
            string digits = ResourceStrings2.GetString(1460794938);

            string[] destinationFormats = new string[6];
            destinationFormats[0] = ResourceStrings2.GetString(1460790153);
            destinationFormats[1] = ResourceStrings2.GetString(1460790169);
            destinationFormats[2] = ResourceStrings2.GetString(1460790121);
            destinationFormats[3] = ResourceStrings2.GetString(1460790137);
            destinationFormats[4] = ResourceStrings2.GetString(1460790089);
            destinationFormats[5] = ResourceStrings2.GetString(1460790105);

            // Offsets are summed up to and including the matched format, so each format's values
            // start after the ranges of the formats before it.
            long[] formatOffsets = new long[6];
            formatOffsets[0] = 0L;
            formatOffsets[1] = 5408000000L;
            formatOffsets[2] = 5408000000L;
            formatOffsets[3] = 54080000000L;
            formatOffsets[4] = 140608000000L;
            formatOffsets[5] = 208000000L;

            string destination = fields[5];
            string format = string.Empty;

            //classify each character of the destination
            if (letters.IndexOf(destination[0]) >= 0)
                format += ResourceStrings2.GetString(1460769808);
            else
                format += ResourceStrings2.GetString(1460766844);

            // Each position tests classes in a fixed order and the first match wins. A character
            // present in more than one set is therefore classed by whichever set is tested first
            // at that position.
            if (letters.IndexOf(destination[1]) >= 0)
                format += ResourceStrings2.GetString(1460769808);
            else if (digits.IndexOf(destination[1]) >= 0)
                format += ResourceStrings2.GetString(1460766892);
            else
                format += ResourceStrings2.GetString(1460766844);

            if (letters.IndexOf(destination[2]) >= 0)
                format += ResourceStrings2.GetString(1460769808);
            else if (digits.IndexOf(destination[2]) >= 0)
                format += ResourceStrings2.GetString(1460766892);
            else
                format += ResourceStrings2.GetString(1460766844);

            // From position 3 on, limitedLetters is tested before letters, so a letter in both
            // sets is first classed as the limited kind. The retry further down revisits position
            // 3 only.
            if (limitedLetters.IndexOf(destination[3]) >= 0)
                format += ResourceStrings2.GetString(1460766940);
            else if (letters.IndexOf(destination[3]) >= 0)
                format += ResourceStrings2.GetString(1460769808);
            else if (digits.IndexOf(destination[3]) >= 0)
                format += ResourceStrings2.GetString(1460766892);
            else
                format += ResourceStrings2.GetString(1460766844);

            for (int i = 4; i <= 6; i++)
            {
                if (limitedLetters.IndexOf(destination[i]) >= 0)
                    format += ResourceStrings2.GetString(1460766940);
                else if (digits.IndexOf(destination[i]) >= 0)
                    format += ResourceStrings2.GetString(1460766892);
                else
                    format += ResourceStrings2.GetString(1460766844);
            }

            // A character at position 7 that is neither a limited letter nor a digit takes the
            // space class whenever position 8 is a space.
            if (limitedLetters.IndexOf(destination[7]) >= 0)
                format += ResourceStrings2.GetString(1460766940);
            else if (digits.IndexOf(destination[7]) >= 0)
                format += ResourceStrings2.GetString(1460766892);
            else if (destination[8] == ' ')
                format += ResourceStrings2.GetString(1460766868);
            else
                format += ResourceStrings2.GetString(1460766844);

            if (limitedLetters.IndexOf(destination[8]) >= 0)
                format += ResourceStrings2.GetString(1460766940);
            else if (destination[8] == ' ')
                format += ResourceStrings2.GetString(1460766868);
            else
                format += ResourceStrings2.GetString(1460766844);

            // The classification string must equal one of the six destinationFormats exactly. Its
            // index decides how many offsets are added below.
            int formatIndex = -1;
            for (int i = 0; i < destinationFormats.Length; i++)
            {
                if (format == destinationFormats[i])
                {
                    formatIndex = i;
                    break;
                }
            }

            // A letter at position 3 may belong to a format that needs a full letter there even
            // when it is also in the limited set.
            if (formatIndex == -1 && letters.IndexOf(destination[3]) >= 0)
            {
                // Position 3 alone is re-classed as a full letter and the lookup is tried once
                // more. A format still unmatched after that is rejected.
                format = format.Substring(0, 3) + ResourceStrings2.GetString(1460769808) + format.Substring(4);
                formatIndex = Array.IndexOf(destinationFormats, format);
            }

            if (formatIndex == -1)
                throw new BarcodeException(11000, ResourceStrings2.GetString(1460790057));

            // Non-space characters are read as one mixed-radix number: radix 26 for an 'F'
            // position, 20 for 'L' and 10 for 'N'. Digit values are indexes in letters,
            // limitedLetters and digits. Positions of any other class add nothing.
            ulong destinationValue = 0ul;
            for (int i = 0; i <= 8; i++)
            {
                char c = destination[i];
                if (c != ' ')
                {
                    if (format[i] == 'F')
                    {
                        destinationValue *= 26ul;
                        destinationValue += (ulong)letters.IndexOf(c);
                    }
                    else if (format[i] == 'L')
                    {
                        destinationValue *= 20ul;
                        destinationValue += (ulong)limitedLetters.IndexOf(c);
                    }
                    else if (format[i] == 'N')
                    {
                        destinationValue *= 10ul;
                        destinationValue += (ulong)digits.IndexOf(c);
                    }
                }
            }

            // For example, formatIndex 2 adds 0 + 5408000000 + 5408000000 = 10816000000 on top of
            // 1 plus the destination number.
            values[5] = 1ul + destinationValue;
            for (int i = 0; i <= formatIndex; i++)
            {
                values[5] += (ulong)formatOffsets[i];
            }
        }

        //pack all fields into one large number
        int numberLength = 12;
        // A 12-byte big-endian integer (96 bits). The destination value fills the low 8 bytes,
        // with its most significant byte at index 4.
        byte[] number = new byte[numberLength];
        for (int i = 0; i < 8; i++)
        {
            number[numberLength - i - 1] = (byte)(values[5] >> i * 8);
        }

        // Each multiplier is the range of the field added next. The result is ((((dest*100000000 +
        // item)*R + supply)*15 + class)*5 + format)*4 + version, with R = 1000000 in extended mode
        // and 100 otherwise.
        MultiplyBigNumber(ref number, 100000000ul);
        AddToBigNumber(ref number, values[4]);

        if (_extended)
            MultiplyBigNumber(ref number, 1000000ul);
        else
            MultiplyBigNumber(ref number, 100ul);
        AddToBigNumber(ref number, values[3]);

        MultiplyBigNumber(ref number, 15ul);
        AddToBigNumber(ref number, values[2]);

        MultiplyBigNumber(ref number, 5ul);
        AddToBigNumber(ref number, values[0]);

        MultiplyBigNumber(ref number, 4ul);
        AddToBigNumber(ref number, values[1]);

        //convert the number into data codewords
        int dataCount = _extended ? 19 : 16;
        int headerCount = _extended ? 11 : 9;
        int[] dataCodewords = new int[dataCount];
        uint remainder = 0u;
        // Codewords are taken least significant first and stored from the highest index down.
        // Indexes at or above headerCount take remainders of division by 32; lower indexes take
        // remainders of division by 30. This keeps header codewords below 30, within
        // _headerSymbolTable.
        for (int i = dataCount - 1; i >= 0; i--)
        {
            DivideBigNumber(ref number, (uint)(i >= headerCount ? 32 : 30), ref remainder);
            dataCodewords[i] = (int)remainder;
        }

        //add error correction codewords
        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        encoder.InitializeTables(37);
        int eccCount = _extended ? 7 : 6;
        // Standard mode gives 16 data and 6 parity codewords, 22 in total; extended mode gives 19
        // and 7, 26 in total, matching symbolCount.
        encoder.BuildGenerator(eccCount, 1);

        // The data codewords come first, and the positions after them are left for ComputeParity.
        int[] codewords = new int[dataCodewords.Length + eccCount + 1];
        Array.Copy(dataCodewords, codewords, dataCodewords.Length);
        encoder.ComputeParity(ref codewords, dataCodewords.Length);

        int symbolCount = _extended ? 26 : 22;
        // Symbols 0 through lastHeaderIndex (9 or 11 of them, matching headerCount) use the header
        // table.
        int lastHeaderIndex = _extended ? 10 : 8;
        int[] symbols = new int[symbolCount];
        for (int i = 0; i < symbols.Length; i++)
        {
            if (i <= lastHeaderIndex)
                symbols[i] = Convert.ToInt32(_headerSymbolTable[codewords[i]], 2);
            else
                symbols[i] = Convert.ToInt32(_dataSymbolTable[codewords[i]], 2);
        }

        int[] extendedOrder = new int[] { 2, 5, 7, 8, 13, 14, 15, 16, 21, 22, 23, 0, 1, 3, 4, 6, 9, 10, 11, 12, 17, 18, 19, 20, 24, 25 };
        int[] standardOrder = new int[] { 3, 5, 7, 11, 13, 14, 16, 17, 19, 0, 1, 2, 4, 6, 8, 9, 10, 12, 15, 18, 20, 21 };

        // orderedSymbols[order[i]] = symbols[i] scatters the symbols. In standard mode, for
        // example, symbol 0 lands at position 3 and symbol 9 at position 0.
        int[] orderedSymbols = new int[symbolCount];
        for (int i = 0; i < symbolCount; i++)
        {
            if (_extended)
                orderedSymbols[extendedOrder[i]] = symbols[i];
            else
                orderedSymbols[standardOrder[i]] = symbols[i];
        }

        //convert symbols into bars (F: full, A: ascender, D: descender, T: tracker)
        StringBuilder bars = new StringBuilder();
        bool[] bits = new bool[6];
        for (int i = 0; i < symbolCount; i++)
        {
            // Each symbol is padded to six binary digits. Even positions take digits in the order
            // 0,3,1,4,2,5 and odd positions 3,0,4,1,5,2. Each resulting bit pair makes one bar, so
            // 22 symbols give 66 bars and 26 give 78.
            string binary = Convert.ToString(orderedSymbols[i], 2).PadLeft(6, '0');
            if (i % 2 == 0)
            {
                bits[0] = binary[0] == '1';
                bits[1] = binary[3] == '1';
                bits[2] = binary[1] == '1';
                bits[3] = binary[4] == '1';
                bits[4] = binary[2] == '1';
                bits[5] = binary[5] == '1';
            }
            else
            {
                bits[0] = binary[3] == '1';
                bits[1] = binary[0] == '1';
                bits[2] = binary[4] == '1';
                bits[3] = binary[1] == '1';
                bits[4] = binary[5] == '1';
                bits[5] = binary[2] == '1';
            }

            // For each bit pair: both set gives F, only the first gives A, only the second gives
            // D, and neither gives T. For example, bits 1,0 give A.
            for (int b = 0; b < 6; b += 2)
            {
                if (bits[b] && bits[b + 1])
                    bars.Append('F');
                else if (bits[b])
                    bars.Append('A');
                else if (bits[b + 1])
                    bars.Append('D');
                else
                    bars.Append('T');
            }
        }

        for (int i = 0; i < bars.Length; i++)
        {
            AddPatternCode(bars[i]);
        }

        if (GetUseChecksum())
            SetCaption(GetBarcodeData());
    }

    /// <summary>
    /// Multiplies in place, walking 32-bit big-endian words from least significant upward and
    /// carrying the high half of each product. A carry out of the top word is dropped. If the
    /// length is not a nonzero multiple of 4, it returns false and leaves the number unchanged.
    /// </summary>
    private bool MultiplyBigNumber(ref byte[] number, ulong multiplier)
    {
        if (number == null)
            return false;

        int length = number.Length;
        if (length < 4)
            return false;

        if (length % 4 != 0)
            return false;

        ulong carry = 0ul;
        for (int i = length - 1; i > 0; i -= 4)
        {
            ulong d = number[i];
            d |= (ulong)number[i - 1] << 8;
            d |= (ulong)number[i - 2] << 16;
            d |= (ulong)number[i - 3] << 24;
            d *= multiplier;
            d += carry;
            number[i] = (byte)d;
            number[i - 1] = (byte)(d >> 8);
            number[i - 2] = (byte)(d >> 16);
            number[i - 3] = (byte)(d >> 24);
            carry = d >> 32;
        }

        return true;
    }

    /// <summary>
    /// Long division from the most significant word. Each step divides the previous remainder
    /// shifted up 32 bits plus the next word, and the quotient word overwrites the number. The last
    /// remainder is returned through remainder; for example, 100 divided by 30 leaves 3 with
    /// remainder 10.
    /// </summary>
    private bool DivideBigNumber(ref byte[] number, uint divisor, ref uint remainder)
    {
        if (number == null)
            return false;

        int length = number.Length;
        if (length < 4)
            return false;

        if (length % 4 != 0)
            return false;

        if (divisor == 0u)
            return false;

        ulong remain = 0ul;
        for (int i = 0; i < length; i += 4)
        {
            ulong d = remain << 32;
            d |= (ulong)number[i] << 24;
            d |= (ulong)number[i + 1] << 16;
            d |= (ulong)number[i + 2] << 8;
            d |= number[i + 3];

            remain = d % divisor;
            d /= divisor;

            number[i] = (byte)(d >> 24);
            number[i + 1] = (byte)(d >> 16);
            number[i + 2] = (byte)(d >> 8);
            number[i + 3] = (byte)d;
        }

        remainder = (uint)remain;

        return true;
    }

    /// <summary>
    /// Adds value to the low 32-bit word, then ripples a carry of one byte by byte into the higher
    /// bytes. Returns false if a carry is still pending when the loop ends.
    /// </summary>
    private bool AddToBigNumber(ref byte[] number, ulong value)
    {
        if (number == null)
            return false;

        int length = number.Length;
        if (length < 4)
            return false;

        if (length % 4 != 0)
            return false;

        ulong d = number[length - 1];
        d |= (ulong)number[length - 2] << 8;
        d |= (ulong)number[length - 3] << 16;
        d |= (ulong)number[length - 4] << 24;
        d += value;

        number[length - 1] = (byte)d;
        number[length - 2] = (byte)(d >> 8);
        number[length - 3] = (byte)(d >> 16);
        number[length - 4] = (byte)(d >> 24);
        bool isCarry = d > 4294967295ul;

        for (int i = length - 5; isCarry && i > 0; i--)
        {
            d = 1ul + number[i];
            number[i] = (byte)d;
            isCarry = d > 255ul;
        }

        return !isCarry;
    }
}
