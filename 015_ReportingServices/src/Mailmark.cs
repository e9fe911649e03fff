/*
 * Builds a four-state Mailmark barcode from a 22-character string, or 26 characters when the
 * six-digit chain option is set. Initialize checks the length and character set, then Encode
 * splits the text into fields. Each field becomes a number through its character set and radix,
 * and the postcode with DPS becomes a number through its format pattern. These are combined into
 * one 96-bit big-endian integer with the byte-array helpers and divided into data words, and
 * Reed-Solomon check words are added. Each word maps to a 6-bit symbol, the symbols are reordered,
 * and bit pairs become F/A/D/T bars passed to AddCodeChar. The character sets, patterns and symbol
 * tables are fields that must be filled before Initialize.
 */
using Neodynamic.ReportingServices;
using System;
using System.Text;

internal sealed class Mailmark : BarcodeEncoder
{
    /// <summary>
    /// Text is uppercased before this check, so it may hold digits, letters and whitespace; Encode
    /// checks each field more strictly.
    /// </summary>
    private static string m_bnrx = @"^[0-9A-Z\s]*$";
    private string m_formatChars;
    private string m_formatPattern;
    private string m_versionChars;
    private string m_classChars;
    private string m_classPattern;
    private string m_supplyChainChars;
    private string m_supplyChainPattern;
    private string m_itemIdChars;
    private string m_itemIdPattern;
    private string[] m_trailingSymbols;
    private string[] m_leadingSymbols;
    /// <summary>
    /// Selects the 26-character layout with a six-digit supply chain ID; false means 22 characters
    /// with a two-digit ID. It also changes field offsets, a multiplier, data and check word counts
    /// and symbol order.
    /// </summary>
    private bool m_sixDigitChain;

    public bool UsesSixDigitChain()
    {
        return m_sixDigitChain;
    }

    public void SetSixDigitChain(bool value)
    {
        m_sixDigitChain = value;
    }

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // Lowercase input passes because the text is uppercased here and again in Encode.
        if (!BarcodeEncoder.IsMatchPattern(GetText().ToUpper(), m_bnrx))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        if (UsesSixDigitChain())
        {
            if (GetText().Length != 26)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        else if (GetText().Length != 22)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.Initialize();

        Encode();
    }

    protected void Encode()
    {
        // Short layout: format at 0, version at 1, class at 2, chain at 3 to 4, item at 5 to 12,
        // postcode plus DPS at 13 to 21; the long layout moves chain to 3 to 8, item to 9 to 16
        // and postcode to 17 to 25.
        string text = GetText().ToUpper();
        string[] fields = new string[6];

        fields[0] = text.Substring(0, 1);
        if (!BarcodeEncoder.IsMatchPattern(fields[0], m_formatPattern))
            throw new BarcodeException(11000, "Invalid Mailmark mailpiece physical format");

        fields[1] = text.Substring(1, 1);
        if (fields[1] != "1")
            throw new BarcodeException(11000, "Invalid Mailmark Version ID");

        fields[2] = text.Substring(2, 1);
        if (!BarcodeEncoder.IsMatchPattern(fields[2], m_classPattern))
            throw new BarcodeException(11000, "Invalid Mailmark mailpiece class");

        if (m_sixDigitChain)
        {
            fields[3] = text.Substring(3, 6);
            if (!BarcodeEncoder.IsMatchPattern(fields[3], m_supplyChainPattern))
                throw new BarcodeException(11000, "Invalid Mailmark six digit supply chain ID");

            fields[4] = text.Substring(9, 8);
            if (!BarcodeEncoder.IsMatchPattern(fields[4], m_itemIdPattern))
                throw new BarcodeException(11000, "Invalid Mailmark eight digit item ID");

            fields[5] = text.Substring(17, 9);
        }
        else
        {
            fields[3] = text.Substring(3, 2);
            if (!BarcodeEncoder.IsMatchPattern(fields[3], m_supplyChainPattern))
                throw new BarcodeException(11000, "Invalid Mailmark two digit supply chain ID");

            fields[4] = text.Substring(5, 8);
            if (!BarcodeEncoder.IsMatchPattern(fields[4], m_itemIdPattern))
                throw new BarcodeException(11000, "Invalid Mailmark eight digit item ID");

            fields[5] = text.Substring(13, 9);
        }

        // Entries 0 to 4 line up with fields 0 to 4 and the radixes below; a field's value reads
        // its characters' positions in its set as digits in that radix, so a two-character chain
        // field at positions 4 and 2 gives 4 * 10 + 2 = 42.
        string[] charsets = new string[5];
        charsets[0] = m_formatChars;
        charsets[1] = m_versionChars;
        charsets[2] = m_classChars;
        charsets[3] = m_supplyChainChars;
        charsets[4] = m_itemIdChars;

        int[] radixes = new int[5];
        radixes[0] = 5;
        radixes[1] = 4;
        radixes[2] = 15;
        radixes[3] = 10;
        radixes[4] = 10;

        ulong[] values = new ulong[6];

        for (int i = 0; i <= 4; i++)
        {
            // An int suffices: eight characters in radix 10 stay below 100,000,000.
            int fieldValue = 0;
            for (int j = 0; j < fields[i].Length; j++)
            {
                fieldValue *= radixes[i];
                fieldValue += charsets[i].IndexOf(fields[i][j]);
            }
            values[i] = (ulong)fieldValue;
        }

        // The literal "XY11" plus five spaces encodes as 0; every other postcode value is at least
        // 1.
        if (fields[5] == "XY11     ")
        {
            values[5] = 0ul;
        }
        else
        {
            // limitedLetters holds 20 letters, leaving out C, I, K, M, O and V; it is the radix
            // for 'L' positions.
            string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string limitedLetters = "ABDEFGHJLNPQRSTUWXYZ";
            string digits = "0123456789";

            // Pattern letters: F any letter (radix 26), L a limited letter (radix 20), N a digit
            // (radix 10), S a space (no digit). patternOffsets are added cumulatively up to the
            // matched index.
            string[] patterns = new string[] { "FNFNLLNLS", "FFNNLLNLS", "FFNNNLLNL", "FFNFNLLNL", "FNNLLNLSS", "FNNNLLNLS" };
            long[] patternOffsets = new long[] { 0L, 5408000000L, 5408000000L, 54080000000L, 140608000000L, 208000000L };

            string postcode = fields[5];
            string pattern = "";

            // Builds a nine-letter class string for the postcode; 'X' marks a character that fits
            // no class and matches no pattern.
            if (letters.IndexOf(postcode[0]) >= 0)
                pattern += "F";
            else
                pattern += "X";

            for (int i = 1; i <= 2; i++)
            {
                if (letters.IndexOf(postcode[i]) >= 0)
                    pattern += "F";
                else if (digits.IndexOf(postcode[i]) >= 0)
                    pattern += "N";
                else
                    pattern += "X";
            }

            // Position 3 prefers L over F; a failed match is retried with F below.
            if (limitedLetters.IndexOf(postcode[3]) >= 0)
                pattern += "L";
            else if (letters.IndexOf(postcode[3]) >= 0)
                pattern += "F";
            else if (digits.IndexOf(postcode[3]) >= 0)
                pattern += "N";
            else
                pattern += "X";

            for (int i = 4; i <= 6; i++)
            {
                if (limitedLetters.IndexOf(postcode[i]) >= 0)
                    pattern += "L";
                else if (digits.IndexOf(postcode[i]) >= 0)
                    pattern += "N";
                else
                    pattern += "X";
            }

            if (limitedLetters.IndexOf(postcode[7]) >= 0)
                pattern += "L";
            else if (digits.IndexOf(postcode[7]) >= 0)
                pattern += "N";
            else if (postcode[8] == ' ')
                pattern += "S";
            else
                pattern += "X";

            if (limitedLetters.IndexOf(postcode[8]) >= 0)
                pattern += "L";
            else if (postcode[8] == ' ')
                pattern += "S";
            else
                pattern += "X";

            // The first pattern equal to the class string wins.
            int patternIndex = -1;
            for (int i = 0; i < patterns.Length; i++)
            {
                if (pattern == patterns[i])
                {
                    patternIndex = i;
                    break;
                }
            }

            // A letter at position 3 may belong to a format that needs a full letter there even
            // when it is also in the limited set.
            if (patternIndex == -1 && letters.IndexOf(postcode[3]) >= 0)
            {
                pattern = pattern.Substring(0, 3) + "F" + pattern.Substring(4);
                patternIndex = Array.IndexOf(patterns, pattern);
            }

            if (patternIndex == -1)
                throw new BarcodeException(11000, "Invalid Destination Postcode Plus DPS");

            // Mixed-radix value over the pattern, skipping spaces; for example "A1" under "FN"
            // gives 0 * 26 + 0 = 0, then 0 * 10 + 1 = 1.
            ulong postcodeValue = 0ul;
            for (int i = 0; i <= 8; i++)
            {
                char c = postcode[i];
                if (c != ' ')
                {
                    if (pattern[i] == 'F')
                    {
                        postcodeValue *= 26ul;
                        postcodeValue += (ulong)letters.IndexOf(c);
                    }
                    else if (pattern[i] == 'L')
                    {
                        postcodeValue *= 20ul;
                        postcodeValue += (ulong)limitedLetters.IndexOf(c);
                    }
                    else if (pattern[i] == 'N')
                    {
                        postcodeValue *= 10ul;
                        postcodeValue += (ulong)digits.IndexOf(c);
                    }
                }
            }

            // For pattern index 1 the result is 1 + postcodeValue + 0 + 5408000000.
            values[5] = 1ul + postcodeValue;
            for (int i = 0; i <= patternIndex; i++)
                values[5] += (ulong)patternOffsets[i];
        }

        ulong value = values[5];
        int numberLength = 12;
        // Twelve bytes make a 96-bit big-endian number whose low eight bytes are seeded with
        // values[5]: byte 11 takes bits 0 to 7 and byte 4 takes bits 56 to 63.
        byte[] number = new byte[12];
        for (int i = 0; i < 8; i++)
            number[numberLength - i - 1] = (byte)(value >> i * 8);

        // Horner-style packing: ((((postcode * 10^8 + item) * 10^k + chain) * 15 + class) * 5 +
        // format) * 4 + version, with k = 6 or 2; any change of order changes every data word.
        MultiplyLarge(ref number, 100000000ul);
        AddLarge(ref number, values[4]);

        if (m_sixDigitChain)
            MultiplyLarge(ref number, 1000000ul);
        else
            MultiplyLarge(ref number, 100ul);
        AddLarge(ref number, values[3]);

        MultiplyLarge(ref number, 15ul);
        AddLarge(ref number, values[2]);

        MultiplyLarge(ref number, 5ul);
        AddLarge(ref number, values[0]);

        MultiplyLarge(ref number, 4ul);
        AddLarge(ref number, values[1]);

        // Words come out least significant first by repeated division. Short layout: 16 words,
        // with indexes 9 to 15 base 32 and 0 to 8 base 30. Long layout: 19 words, with 11 to 18
        // base 32 and 0 to 10 base 30.
        int dataLength = m_sixDigitChain ? 19 : 16;
        int splitIndex = m_sixDigitChain ? 11 : 9;
        int[] dataWords = new int[dataLength];
        uint remainder = 0u;
        for (int i = dataLength - 1; i >= 0; i--)
        {
            DivideLarge(ref number, (uint)(i >= splitIndex ? 32 : 30), ref remainder);
            dataWords[i] = (int)remainder;
        }

        // InitTables(37) and a generator of 6 or 7 check words; codeWords has one slot beyond data
        // plus check words.
        ReedSolomonEncoder encoder = new ReedSolomonEncoder();
        encoder.InitTables(37);
        int checkLength = m_sixDigitChain ? 7 : 6;
        encoder.BuildGenerator(checkLength, 1);
        int[] codeWords = new int[dataWords.Length + checkLength + 1];
        Array.Copy(dataWords, codeWords, dataWords.Length);
        encoder.ComputeCheckWords(ref codeWords, dataWords.Length);

        int symbolCount = m_sixDigitChain ? 26 : 22;
        // Symbols 0 to 8 (or 0 to 10) are the base-30 words and use the leading table; the rest
        // use the trailing table. Entries are binary strings parsed base 2.
        int lastLeading = m_sixDigitChain ? 10 : 8;
        int[] symbols = new int[symbolCount];
        for (int i = 0; i < symbols.Length; i++)
        {
            if (i <= lastLeading)
                symbols[i] = Convert.ToInt32(m_leadingSymbols[codeWords[i]], 2);
            else
                symbols[i] = Convert.ToInt32(m_trailingSymbols[codeWords[i]], 2);
        }

        int[] longOrder = new int[] { 2, 5, 7, 8, 13, 14, 15, 16, 21, 22, 23, 0, 1, 3, 4, 6, 9, 10, 11, 12, 17, 18, 19, 20, 24, 25 };
        int[] shortOrder = new int[] { 3, 5, 7, 11, 13, 14, 16, 17, 19, 0, 1, 2, 4, 6, 8, 9, 10, 12, 15, 18, 20, 21 };
        // Symbol i lands at position order[i]; in the short layout symbol 0 goes to position 3.
        int[] ordered = new int[symbolCount];
        for (int i = 0; i < symbolCount; i++)
        {
            if (m_sixDigitChain)
                ordered[longOrder[i]] = symbols[i];
            else
                ordered[shortOrder[i]] = symbols[i];
        }

        StringBuilder barText = new StringBuilder();
        bool[] bits = new bool[6];
        // Each 6-bit symbol gives three bars. Even positions pair bits (0,3), (1,4), (2,5) and odd
        // positions (3,0), (4,1), (5,2). Both set gives F, first only A, second only D, neither T.
        // Example: 5 at an even position is "000101", giving D, T, D.
        for (int i = 0; i < symbolCount; i++)
        {
            string binary = Convert.ToString(ordered[i], 2).PadLeft(6, '0');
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

            for (int k = 0; k < 6; k += 2)
            {
                if (bits[k] && bits[k + 1])
                    barText.Append('F');
                else if (bits[k])
                    barText.Append('A');
                else if (bits[k + 1])
                    barText.Append('D');
                else
                    barText.Append('T');
            }
        }

        for (int i = 0; i < barText.Length; i++)
            AddCodeChar(barText[i]);

        // The result is the text as entered, not uppercased.
        if (GetShowCheck())
            SetResult(GetText());
    }

    /// <summary>
    /// Multiplies a big-endian array of 32-bit words in place, from the least significant word
    /// upward, carrying the high 32 bits of each product. A carry out of the top word is dropped.
    /// Returns false for null or a length that is not a positive multiple of 4. A 32-bit word times
    /// the largest factor used here (10^8) fits in 64 bits.
    /// </summary>
    private bool MultiplyLarge(ref byte[] number, ulong factor)
    {
        if (number == null)
            return false;

        int length = number.Length;
        if (length < 4)
            return false;
        if (length % 4 != 0)
            return false;

        ulong carry = 0ul;
        int index = length - 1;
        while (index > 0)
        {
            ulong word = number[index];
            word |= (ulong)number[index - 1] << 8;
            word |= (ulong)number[index - 2] << 16;
            word |= (ulong)number[index - 3] << 24;
            word *= factor;
            word += carry;
            number[index] = (byte)word;
            number[index - 1] = (byte)(word >> 8);
            number[index - 2] = (byte)(word >> 16);
            number[index - 3] = (byte)(word >> 24);
            carry = word >> 32;
            index -= 4;
        }
        return true;
    }

    /// <summary>
    /// Divides in place from the most significant word down, carrying each word's remainder into
    /// the next. The final remainder is returned through the ref parameter. Because the carried
    /// rest is below the divisor, rest &lt;&lt; 32 plus a word stays within 64 bits.
    /// </summary>
    private bool DivideLarge(ref byte[] number, uint divisor, ref uint remainder)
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

        ulong rest = 0ul;
        int index = 0;
        while (index < length)
        {
            ulong word = rest << 32;
            word |= (ulong)number[index] << 24;
            word |= (ulong)number[index + 1] << 16;
            word |= (ulong)number[index + 2] << 8;
            word |= number[index + 3];
            rest = word % divisor;
            word /= divisor;
            number[index] = (byte)(word >> 24);
            number[index + 1] = (byte)(word >> 16);
            number[index + 2] = (byte)(word >> 8);
            number[index + 3] = (byte)word;
            index += 4;
        }
        remainder = (uint)rest;
        return true;
    }

    /// <summary>
    /// Adds to the lowest 32-bit word, then ripples a single carry byte by byte toward the top.
    /// Addends here stay below 10^8, so the low word overflows by at most one carry. Returns false
    /// if a carry is still pending when the loop stops.
    /// </summary>
    private bool AddLarge(ref byte[] number, ulong addend)
    {
        if (number == null)
            return false;

        int length = number.Length;
        if (length < 4)
            return false;
        if (length % 4 != 0)
            return false;

        ulong word = number[length - 1];
        word |= (ulong)number[length - 2] << 8;
        word |= (ulong)number[length - 3] << 16;
        word |= (ulong)number[length - 4] << 24;
        word += addend;
        number[length - 1] = (byte)word;
        number[length - 2] = (byte)(word >> 8);
        number[length - 3] = (byte)(word >> 16);
        number[length - 4] = (byte)(word >> 24);

        bool carry = word > 4294967295ul;
        for (int index = length - 5; carry && index > 0; index--)
        {
            word = 1ul + number[index];
            number[index] = (byte)word;
            carry = word > 255ul;
        }
        return !carry;
    }
}
