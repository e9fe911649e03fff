/*
 * Encodes a 20-digit tracking code and a routing code of 0, 5, 9 or 11 digits into a 65-character
 * string of 'T', 'D', 'A' and 'F'. The digits are packed into a 13-byte big-endian integer by
 * multiply-and-add helpers, an 11-bit CRC is taken over it, and repeated division then splits it
 * into ten codewords. Each codeword selects a 13-bit character from lazily built 5-of-13 and
 * 2-of-13 tables, and characters are inverted according to CRC bits. The four static maps then
 * pick one character bit per bar for its ascender and one for its descender. Failures detected by
 * the helpers return null. Non-digit input or a tracking code shorter than 20 characters throws
 * from parsing or indexing.
 */
using System.Linq;
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class IntelligentMailEncoder
    {
        /// <summary>
        /// For bar k, ascenderCharIndex[k] picks one of the ten characters and ascenderBitIndex[k]
        /// picks one of its 13 bits. The descender arrays pair up the same way.
        /// </summary>
        private static int[] ascenderCharIndex = new int[65]
        {
            4, 0, 2, 6, 3, 5, 1, 9, 8, 7, 1, 2, 0,
            6, 4, 8, 2, 9, 5, 3, 0, 1, 3, 7, 4, 6,
            8, 9, 2, 0, 5, 1, 9, 4, 3, 8, 6, 7, 1,
            2, 4, 3, 9, 5, 7, 8, 3, 0, 2, 1, 4, 0,
            9, 1, 7, 0, 2, 4, 6, 3, 7, 1, 9, 5, 8
        };
        private static int[] descenderCharIndex = new int[65]
        {
            7, 1, 9, 5, 8, 0, 2, 4, 6, 3, 5, 8, 9,
            7, 3, 0, 6, 1, 7, 4, 6, 8, 9, 2, 5, 1,
            7, 5, 4, 3, 8, 7, 6, 0, 2, 5, 4, 9, 3,
            0, 1, 6, 8, 2, 0, 4, 5, 9, 6, 7, 5, 2,
            6, 3, 8, 5, 1, 9, 8, 7, 4, 0, 2, 6, 3
        };
        private static int[] ascenderBitIndex = new int[65]
        {
            3, 0, 8, 11, 1, 12, 8, 11, 10, 6, 4, 12, 2,
            7, 9, 6, 7, 9, 2, 8, 4, 0, 12, 7, 10, 9,
            0, 7, 10, 5, 7, 9, 6, 8, 2, 12, 1, 4, 2,
            0, 1, 5, 4, 6, 12, 1, 0, 9, 4, 7, 5, 10,
            2, 6, 9, 11, 2, 12, 6, 7, 5, 11, 0, 3, 2
        };
        private static int[] descenderBitIndex = new int[65]
        {
            2, 10, 12, 5, 9, 1, 5, 4, 3, 9, 11, 5, 10,
            1, 6, 3, 4, 1, 10, 0, 2, 11, 8, 6, 1, 12,
            3, 8, 6, 4, 4, 11, 0, 6, 1, 9, 11, 5, 3,
            7, 3, 10, 7, 11, 8, 2, 10, 3, 5, 8, 0, 3,
            12, 11, 8, 4, 5, 1, 3, 0, 7, 12, 9, 8, 10
        };
        /// <summary>
        /// Each flag is set once its table has been filled, so later GetTable calls reuse the
        /// static table without rebuilding it.
        /// </summary>
        private static bool twoOfThirteenReady;
        private static bool fiveOfThirteenReady;
        /// <summary>
        /// The sizes are the counts of 13-bit values with exactly 2 bits set (78, that is 13 choose
        /// 2) and exactly 5 bits set (1287, that is 13 choose 5).
        /// </summary>
        private static int[] twoOfThirteenTable = new int[78];
        private static int[] fiveOfThirteenTable = new int[1287];

        /// <summary>
        /// Multiplies the big-endian number in value[0..length) by multiplier in place. It works on
        /// 16-bit pairs from the least significant end, carrying the bits above 16 into the next
        /// pair, and an odd byte left at index 0 is handled alone. A carry past the top byte is
        /// dropped. For example, 0x01 0xFF times 2 gives 0x03 0xFE. Returns false only for a null
        /// array or a length below 1.
        /// </summary>
        private static bool MultiplyBy(ref byte[] value, int length, ushort multiplier)
        {
            if (value == null)
            {
                return false;
            }

            if (length < 1)
            {
                return false;
            }

            int i;
            uint carry = 0;
            i = length - 1;
            uint temp;
            while (i > 0)
            {
                temp = value[i];
                temp |= (uint)value[i - 1] << 8;
                temp *= multiplier;
                temp += carry;
                value[i] = (byte)temp;
                value[i - 1] = (byte)(temp >> 8);
                carry = temp >> 16;
                i -= 2;
            }

            if (i == 0)
            {
                temp = value[0];
                temp *= multiplier;
                temp += carry;
                value[0] = (byte)temp;
            }

            return true;
        }

        /// <summary>
        /// Divides the big-endian number in place by divisor and returns the remainder through the
        /// ref parameter, using long division 16 bits at a time. For an odd length the top byte is
        /// divided alone first so that the remaining bytes pair up. The running remainder is below
        /// divisor, so rest &lt;&lt; 16 plus 16 new bits fits in 32 bits. Returns false, with
        /// remainder 0, on a null array, a length below 2 or a zero divisor.
        /// </summary>
        private static bool DivideBy(ref byte[] value, int length, ushort divisor, ref uint remainder)
        {
            remainder = 0;
            if (value == null)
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

            int i;
            uint temp, rest;
            if (length % 2 == 1)
            {
                temp = value[0];
                rest = temp % divisor;
                temp /= divisor;
                value[0] = (byte)temp;
                i = 1;
            }
            else
            {
                rest = 0;
                i = 0;
            }

            while (i < length)
            {
                temp = rest << 16;
                temp |= (uint)value[i] << 8;
                temp |= value[i + 1];
                rest = temp % divisor;
                temp /= divisor;
                value[i] = (byte)(temp >> 8);
                value[i + 1] = (byte)temp;
                i += 2;
            }

            remainder = rest;
            return true;
        }

        /// <summary>
        /// Adds a 16-bit addend to the last two bytes, then carries 1 toward lower indexes byte by
        /// byte while a carry remains. The first sum is at most 65535 + 65535, so the carry out of
        /// it is 0 or 1.
        /// </summary>
        private static bool AddValue(ref byte[] value, int length, ushort addend)
        {
            if (value == null)
            {
                return false;
            }

            if (length < 1)
            {
                return false;
            }

            int i;
            uint carry, temp;
            temp = value[length - 1];
            temp |= (uint)value[length - 2] << 8;
            temp += addend;
            value[length - 1] = (byte)temp;
            value[length - 2] = (byte)(temp >> 8);
            carry = temp > 65535 ? 1 : (uint)0;
            i = length - 3;
            int nextCarry;
            while (carry == 1 && i > 0)
            {
                temp = carry + value[i];
                value[i] = (byte)temp;
                nextCarry = temp > 255 ? 1 : 0;
                carry = (uint)nextCarry;
                i--;
            }

            return true;
        }

        /// <summary>
        /// Mixed-radix conversion from the last position to the first. Each step divides the number
        /// by codewords[i].X and stores the remainder in codewords[i].Y, so X is each position's
        /// radix. The buffer is left holding the final quotient.
        /// </summary>
        private static bool ConvertToCodewords(ref byte[] value, int length, ref CoordinatePair[] codewords, int count)
        {
            uint remainder = 0;
            int i = count - 1;
            while (i >= 0)
            {
                if (!DivideBy(ref value, length, (ushort)codewords[i].X, ref remainder))
                {
                    return false;
                }

                codewords[i].Y = (int)remainder;
                i--;
            }

            return true;
        }

        /// <summary>
        /// The reverse of ConvertToCodewords. It clears the buffer, then for each digit from the
        /// most significant multiplies by that digit's radix X and adds its value Y. With every
        /// radix at 10, this reads the 12 digits as one decimal number.
        /// </summary>
        private static bool ConvertToBytes(ref CoordinatePair[] digits, int digitCount, ref byte[] value, int length)
        {
            int i = 0;
            for (; i < length; i++)
            {
                value[i] = 0;
            }

            i = 0;
            for (; i < digitCount; i++)
            {
                if (!MultiplyBy(ref value, length, (ushort)digits[i].X))
                {
                    return false;
                }

                if (!AddValue(ref value, length, (ushort)digits[i].Y))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors all 16 bits; for example, 0x0001 becomes 0x8000.
        /// </summary>
        private static ushort ReverseBits(ushort value)
        {
            ushort reversed = 0;
            int i = 0;
            while (i < 16)
            {
                reversed <<= 1;
                reversed |= (ushort)(value & 1);
                value >>= 1;
                i++;
            }

            return reversed;
        }

        /// <summary>
        /// Scans all 8192 13-bit values and keeps those with exactly bitCount bits set. A value
        /// that differs from its 13-bit mirror is stored with that mirror at the low end, and only
        /// when it is the smaller of the two, so each pair is stored once. Palindromes fill the
        /// table downward from the top. The method succeeds only when the two ends meet exactly.
        /// </summary>
        private static bool InitializeTable(ref int[] table, int bitCount, int length)
        {
            int i;
            int lowIndex = 0;
            int highIndex = length - 1;
            for (i = 0; i < 8192; i++)
            {
                int bit, reversed;
                int ones = 0;
                for (bit = 0; bit < 13; bit++)
                {
                    if ((i & 1 << bit) != 0)
                    {
                        ones++;
                    }
                }

                if (ones == bitCount)
                {
                    // Shifting the 16-bit reversal right by 3 gives the mirror within 13 bits. For
                    // example, 1 (bit 0) becomes 4096 (bit 12).
                    reversed = ReverseBits((ushort)i) >> 3;
                    bool symmetric = i == reversed;
                    if (reversed >= i)
                    {
                        if (symmetric)
                        {
                            table[highIndex] = i;
                            highIndex--;
                        }
                        else
                        {
                            table[lowIndex] = i;
                            lowIndex++;
                            table[lowIndex] = reversed;
                            lowIndex++;
                        }
                    }
                }
            }

            if (lowIndex != highIndex + 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the shared table for 2 or 5 set bits, building it on first use. Any other count,
        /// or a failed build, returns false; length is set to 0 at the start and stays 0 in those
        /// cases.
        /// </summary>
        private static bool GetTable(int bitCount, ref int[] table, ref int length)
        {
            length = 0;
            switch (bitCount)
            {
                case 2:
                    if (!twoOfThirteenReady && !InitializeTable(ref twoOfThirteenTable, 2, 78))
                    {
                        return false;
                    }

                    table = twoOfThirteenTable;
                    length = 78;
                    twoOfThirteenReady = true;
                    return true;
                case 5:
                    if (!fiveOfThirteenReady && !InitializeTable(ref fiveOfThirteenTable, 5, 1287))
                    {
                        return false;
                    }

                    table = fiveOfThirteenTable;
                    length = 1287;
                    fiveOfThirteenReady = true;
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Computes an 11-bit CRC with generator 0xF35 and initial value 0x7FF over the 13-byte
        /// number, most significant bit first. The first byte contributes only its low 6 bits:
        /// shifting by 5 lines bit 5 up with bit 10, and the loop starts at 2, so it runs 6 times.
        /// The other 12 bytes are shifted by 3, which lines bit 7 up with bit 10. In total 6 + 96 =
        /// 102 bits are fed in.
        /// </summary>
        private static ushort ComputeCrc(ref byte[] data)
        {
            ushort crc, current;
            int bit, byteIndex;
            ushort polynomial = 0xF35;
            crc = 0x7FF;
            current = (ushort)(data[0] << 5);
            bit = 2;
            for (; bit < 8; bit++)
            {
                if (((crc ^ current) & 1024) != 0)
                {
                    crc = (ushort)((crc << 1) ^ polynomial);
                }
                else
                {
                    crc <<= 1;
                }

                crc &= 0x7FF;
                current <<= 1;
            }

            for (byteIndex = 1; byteIndex < 13; byteIndex++)
            {
                current = (ushort)(data[byteIndex] << 3);
                bit = 0;
                for (; bit < 8; bit++)
                {
                    if (((crc ^ current) & 1024) != 0)
                    {
                        crc = (ushort)((crc << 1) ^ polynomial);
                    }
                    else
                    {
                        crc <<= 1;
                    }

                    crc &= 0x7FF;
                    current <<= 1;
                }
            }

            return crc;
        }

        /// <summary>
        /// Null inputs are treated as empty. An empty routing code is a valid case, but an empty
        /// tracking code throws at the first digit read.
        /// </summary>
        public static string Encode(string trackingCode, string routingCode)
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
            byte[] value = new byte[13];
            CoordinatePair[] digits = new CoordinatePair[12];
            CoordinatePair[] addends = new CoordinatePair[12];
            int j, k;
            CoordinatePair[] codewords, characters;
            int n;
            System.Text.StringBuilder bars;
            int routingLength;
            char digit;
            int fiveCount;
            int[] descenders;
            ushort frameCheck;
            int twoCount;
            int[] ascenders, fiveTable, twoTable;
            // All twelve positions start as radix-10 digits with value 0. digits receives the
            // routing code right-aligned, and addends holds offsets that are added on top.
            for (i = 0; i < 12; i++)
            {
                digits[i].X = 10;
                digits[i].Y = 0;
                addends[i].X = 10;
                addends[i].Y = 0;
            }

            routingLength = routingCode.Length;
            // Each routing length fills the rightmost positions and adds 1 at fixed places. For
            // example, '12345' becomes 12346, a 9-digit code gains 100001 and an 11-digit code
            // gains 1000100001. Any other length returns null.
            switch (routingLength)
            {
                case 5:
                    for (i = 0; i < 5; i++)
                    {
                        digit = routingCode[i];
                        digits[i + 7].Y = int.Parse(digit.ToString());
                    }

                    addends[11].Y = 1;
                    // Jumps to the shared path; case 0 itself adds no offset, so an empty routing
                    // code packs as 0.
                    goto case 0;
                case 9:
                    for (i = 0; i < 9; i++)
                    {
                        digit = routingCode[i];
                        digits[i + 3].Y = int.Parse(digit.ToString());
                    }

                    addends[11].Y = 1;
                    addends[6].Y = 1;
                    goto case 0;
                case 11:
                    for (i = 0; i < 11; i++)
                    {
                        digit = routingCode[i];
                        digits[i + 1].Y = int.Parse(digit.ToString());
                    }

                    addends[11].Y = 1;
                    addends[6].Y = 1;
                    addends[2].Y = 1;
                    goto case 0;
                default:
                    return null;
                case 0:
                    i = 11;
                    // Adds the offsets from the least significant position upward with decimal
                    // carry. Position 0 is not reduced, so a carry into it just raises its value.
                    while (true)
                    {
                        digits[i].Y += addends[i].Y;
                        if (i <= 0)
                        {
                            break;
                        }

                        if (digits[i].Y >= 10)
                        {
                            digits[i].Y -= 10;
                            digits[i - 1].Y++;
                        }

                        i--;
                    }

                    if (!ConvertToBytes(ref digits, 12, ref value, 13))
                    {
                        return null;
                    }

                    // Appends the tracking digits: the first with radix 10, the second with radix
                    // 5 and the remaining 18 with radix 10. The value becomes ((routing*10 + d0)*5
                    // + d1), then 18 more decimal steps.
                    MultiplyBy(ref value, 13, 10);
                    digit = trackingCode[0];
                    AddValue(ref value, 13, ushort.Parse(digit.ToString()));
                    MultiplyBy(ref value, 13, 5);
                    digit = trackingCode[1];
                    AddValue(ref value, 13, ushort.Parse(digit.ToString()));
                    for (i = 2; i < 20; i++)
                    {
                        MultiplyBy(ref value, 13, 10);
                        digit = trackingCode[i];
                        AddValue(ref value, 13, ushort.Parse(digit.ToString()));
                    }

                    // The CRC must be taken here, because ConvertToCodewords overwrites the packed
                    // number in place.
                    frameCheck = ComputeCrc(ref value);
                    fiveTable = null;
                    fiveCount = 0;
                    if (!GetTable(5, ref fiveTable, ref fiveCount))
                    {
                        return null;
                    }

                    twoTable = null;
                    twoCount = 0;
                    if (!GetTable(2, ref twoTable, ref twoCount))
                    {
                        return null;
                    }

                    // Positions 1 to 8 use radix 1365 (1287 + 78). Codeword 9 is divided first and
                    // takes the value modulo 636. Codeword 0 is divided last and takes what is
                    // left modulo 659.
                    codewords = new CoordinatePair[10];
                    for (n = 0; n < 10; n++)
                    {
                        codewords[n].X = fiveCount + twoCount;
                        codewords[n].Y = 0;
                    }

                    codewords[0].X = 659;
                    codewords[9].X = 636;
                    if (!ConvertToCodewords(ref value, 13, ref codewords, 10))
                    {
                        return null;
                    }

                    if (codewords[0].Y >= 659)
                    {
                        return null;
                    }

                    if (codewords[9].Y >= 636)
                    {
                        return null;
                    }

                    // Doubling codeword 9 keeps it below 1272, and adding 659 to codeword 0 when
                    // CRC bit 10 is set keeps it below 1318. Both stay inside the 0 to 1364 range
                    // the tables cover.
                    codewords[9].Y = codewords[9].Y * 2;
                    if ((frameCheck >> 10) != 0)
                    {
                        codewords[0].Y += 659;
                    }

                    characters = new CoordinatePair[10];
                    // Values below 1287 index the 5-of-13 table, and 1287 to 1364 index the
                    // 2-of-13 table; for example, 1300 reads twoTable[13].
                    for (j = 0; j < 10; j++)
                    {
                        if (codewords[j].Y >= fiveCount + twoCount)
                        {
                            return null;
                        }
                        else if (codewords[j].Y >= fiveCount)
                        {
                            characters[j].X = 8192;
                            characters[j].Y = twoTable[codewords[j].Y - fiveCount];
                        }
                        else
                        {
                            characters[j].X = 8192;
                            characters[j].Y = fiveTable[codewords[j].Y];
                        }
                    }

                    // When CRC bit j (bits 0 to 9) is set, character j is complemented within 13
                    // bits. CRC bit 10 was already used on codeword 0.
                    for (j = 0; j < 10; j++)
                    {
                        if ((frameCheck & (1 << j)) != 0)
                        {
                            characters[j].Y = ((~characters[j].Y) & 8191);
                        }
                    }

                    ascenders = new int[65];
                    descenders = new int[65];
                    for (k = 0; k < 65; k++)
                    {
                        // Bar k takes its ascender and descender from the mapped bit of the mapped
                        // character.
                        ascenders[k] = (characters[ascenderCharIndex[k]].Y >> ascenderBitIndex[k]) & 1;
                        descenders[k] = (characters[descenderCharIndex[k]].Y >> descenderBitIndex[k]) & 1;
                    }

                    bars = new System.Text.StringBuilder();
                    // 'F' has both ascender and descender, 'A' only the ascender, 'D' only the
                    // descender and 'T' neither.
                    for (k = 0; k < 65; k++)
                    {
                        if (ascenders[k] == 0)
                        {
                            if (descenders[k] == 0)
                            {
                                bars.Append('T');
                            }
                            else
                            {
                                bars.Append('D');
                            }
                        }
                        else if (descenders[k] == 0)
                        {
                            bars.Append('A');
                        }
                        else
                        {
                            bars.Append('F');
                        }
                    }

                    return bars.ToString();
            }
        }
    }
}
