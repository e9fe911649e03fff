/*
 * Turns a 20-character numeric tracking code and a routing code of 0, 5, 9 or 11 digits into a
 * 65-letter bar string. Encode packs both codes into one big-endian 13-byte integer with the
 * in-place multiply and add helpers, and computes an 11-bit check value over those bytes. It then
 * divides the integer into ten mixed-radix codewords, and each codeword picks a 13-bit character
 * from 5-of-13 and 2-of-13 tables that are built on first use and cached in static fields. Check
 * bits invert some characters, and the fixed lookup tables scatter character bits onto 65 bars.
 * Rejected lengths and failed helper steps return null, while malformed digits or a short tracking
 * code raise parse or index exceptions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

sealed class PostalBarcodeEncoder
{
    /// <summary>
    /// For bar k, ascenderCharacters[k] selects one of the ten characters and ascenderBits[k] (0 to
    /// 12) the bit read from it for the bar's first bit; the descender pair of tables supplies the
    /// bar's second bit the same way.
    /// </summary>
    static int[] ascenderCharacters =
        new int[65] {4, 0, 2, 6, 3, 5, 1, 9, 8, 7,
                     1, 2, 0, 6, 4, 8, 2, 9, 5, 3,
                     0, 1, 3, 7, 4, 6, 8, 9, 2, 0,
                     5, 1, 9, 4, 3, 8, 6, 7, 1, 2,
                     4, 3, 9, 5, 7, 8, 3, 0, 2, 1,
                     4, 0, 9, 1, 7, 0, 2, 4, 6, 3,
                     7, 1, 9, 5, 8};

    static int[] descenderCharacters =
        new int[65] {7, 1, 9, 5, 8, 0, 2, 4, 6, 3,
                     5, 8, 9, 7, 3, 0, 6, 1, 7, 4,
                     6, 8, 9, 2, 5, 1, 7, 5, 4, 3,
                     8, 7, 6, 0, 2, 5, 4, 9, 3, 0,
                     1, 6, 8, 2, 0, 4, 5, 9, 6, 7,
                     5, 2, 6, 3, 8, 5, 1, 9, 8, 7,
                     4, 0, 2, 6, 3};

    static int[] ascenderBits =
        new int[65] {3, 0, 8, 11, 1, 12, 8, 11, 10, 6,
                     4, 12, 2, 7, 9, 6, 7, 9, 2, 8,
                     4, 0, 12, 7, 10, 9, 0, 7, 10, 5,
                     7, 9, 6, 8, 2, 12, 1, 4, 2, 0,
                     1, 5, 4, 6, 12, 1, 0, 9, 4, 7,
                     5, 10, 2, 6, 9, 11, 2, 12, 6, 7,
                     5, 11, 0, 3, 2};

    static int[] descenderBits =
        new int[65] {2, 10, 12, 5, 9, 1, 5, 4, 3, 9,
                     11, 5, 10, 1, 6, 3, 4, 1, 10, 0,
                     2, 11, 8, 6, 1, 12, 3, 8, 6, 4,
                     4, 11, 0, 6, 1, 9, 11, 5, 3, 7,
                     3, 10, 7, 11, 8, 2, 10, 3, 5, 8,
                     0, 3, 12, 11, 8, 4, 5, 1, 3, 0,
                     7, 12, 9, 8, 10};

    /// <summary>
    /// Each flag is set only after its table has been built successfully, so later Encode calls
    /// reuse the filled array.
    /// </summary>
    static bool twoOfThirteenInitialized = false;

    /* 78 = (1 / 2) * (13 * 12)  = 78 */
    static int[] twoOfThirteenTable = new int[78];

    /* 1287 = 13 choose 5 = (13!) / ( (5!)*(8!) )  = 1287 */
    static bool fiveOfThirteenInitialized = false;
    /// <summary>
    /// Sized to exactly the number of 13-bit values with five set bits; the builder confirms this
    /// by requiring its two fill positions to meet.
    /// </summary>
    static int[] fiveOfThirteenTable = new int[1287];

    /// <summary>
    /// Multiplies the big-endian unsigned integer in bytes[0..length) by multiplier in place,
    /// taking two bytes at a time from the low end and passing the high 16 bits of each product on
    /// as carry. Example: {0x01, 0x00} times 10 is 256*10 = 0x0A00, giving {0x0A, 0x00}.
    /// </summary>
    static bool MultiplyBytes(ref byte[] bytes, int length, ushort multiplier)
    {
        if (bytes == null)
            return false;

        if (length < 1)
            return false;

        int i;
        uint carry;
        uint temp;

        carry = 0;
        i = length - 1;
        for (; i > 0; i -= 2)
        {
            temp = (uint)bytes[i];
            temp |= (uint)bytes[i - 1] << 8;
            // A 16-bit chunk times a 16-bit multiplier plus a carry below 0x10000 is at most
            // 0xFFFF0000, so the uint never overflows.
            temp *= multiplier;
            temp += carry;
            bytes[i] = (byte)(temp & 0xFF);
            bytes[i - 1] = (byte)((temp >> 8) & 0xFF);
            carry = (temp >> 16) & 0xFFFF;
        }

        // Reached only for an odd length: the lone top byte takes the last carry, and anything
        // above 8 bits is dropped.
        if (i == 0)
        {
            temp = (uint)bytes[0];
            temp *= multiplier;
            temp += carry;
            bytes[0] = (byte)(temp & 0xFF);
        }

        return true;

    }

    /// <summary>
    /// Long division of the big-endian integer by divisor, starting at the most significant end,
    /// leaving the quotient in place and the remainder in remainder. With an odd length byte 0 is
    /// divided alone so the rest splits into 16-bit pairs. Example: {0x00, 0x00, 0x0B} (11) divided
    /// by 10 gives {0, 0, 1} with remainder 1.
    /// </summary>
    static bool DivideBytes(ref byte[] bytes, int length, ushort divisor, ref uint remainder)
    {

        /* Initialize output */
        remainder = 0;

        if (bytes == null)
            return false;

        if (length < 2)
            return false;

        if (divisor == 0)
            return false;

        int i;
        uint rem;
        uint temp;

        if ((length % 2) == 1)
        {
            temp = (uint)bytes[0];
            rem = temp % divisor;
            temp /= divisor;
            bytes[0] = (byte)(temp & 0xFF);
            i = 1;
        }
        else
        {
            rem = 0;
            i = 0;
        }


        for (; i < length; )
        {
            // rem is always below divisor, so rem shifted up 16 bits plus the next pair fits in a
            // uint and each quotient chunk fits in 16 bits.
            temp = rem << 16;
            temp |= ((uint)bytes[i]) << 8;
            temp |= (uint)bytes[i + 1];

            rem = temp % divisor;
            temp /= divisor;

            bytes[i] = (byte)((temp & 0xFF00) >> 8);
            bytes[i + 1] = (byte)(temp & 0xFF);
            i += 2;
        }


        remainder = rem;

        return true;
    }

    /// <summary>
    /// Adds a 16-bit addend to the last two bytes, then moves a carry of 1 toward the front one
    /// byte at a time while a carry remains and the index stays above zero.
    /// </summary>
    static bool AddToBytes(ref byte[] bytes, int length, ushort addend)
    {
        if (bytes == null)
            return false;

        if (length < 1)
            return false;

        int i;
        uint carry, temp;

        temp = bytes[length - 1];
        temp |= ((uint)bytes[length - 2] << 8);
        temp += addend;

        bytes[length - 1] = (byte)(temp & 0xFF);
        bytes[length - 2] = (byte)((temp >> 8) & 0xFF);

        // The pair sum is at most 0xFFFF + 0xFFFF, so the carry out is 0 or 1.
        carry = temp > 0xFFFF ? 1u : 0u;


        i = length - 3;
        for (; (carry == 1) && (i > 0); i--)
        {
            temp = carry + bytes[i];
            bytes[i] = (byte)(temp & 0xFF);
            carry = temp > 0xFF ? 1u : 0u;
        }

        return true;

    }

    /// <summary>
    /// Mixed-radix conversion: each codeword's Column is its radix, and dividing from the last
    /// codeword to the first stores the remainders in Row, so the last codeword is the least
    /// significant digit. The byte buffer is consumed and ends up holding the final quotient.
    /// </summary>
    static bool ConvertBytesToCodewords(ref byte[] bytes, int length, ref GridPosition[] codewords, int count)
    {
        uint remainder = 0;

        for (int i = count - 1; i >= 0; i--)
        {

            if (!DivideBytes(ref bytes, length, (ushort)codewords[i].Column, ref remainder))
                return false;

            codewords[i].Row = (int)remainder;
        }

        return true;
    }


    /// <summary>
    /// Horner evaluation into a zeroed big-endian buffer: for each digit, value = value * Column +
    /// Row. Example: Columns of 10 with Rows 1 then 2 give 0*10+1 = 1, then 1*10+2 = 12.
    /// </summary>
    static bool ConvertDigitsToBytes(ref GridPosition[] digits, int digitCount, ref byte[] bytes, int length)
    {

        int i;

        for (i = 0; i < length; i++)
            bytes[i] = 0;
        
        i = 0;
        for (; i < digitCount; i++)
        {
            if (!MultiplyBytes(ref bytes, length, (ushort)digits[i].Column))
                return false;
            if (!AddToBytes(ref bytes, length, (ushort)digits[i].Row))
                return false;

        }
        return true;

    }

    /// <summary>
    /// Mirrors all 16 bits, so 0x0001 becomes 0x8000; shifting the result right by 3 gives the
    /// mirror of a 13-bit value.
    /// </summary>
    static ushort ReverseBits(ushort value)
    {

        ushort reversed = 0;
        int i;
        for (i = 0; i < 16; i++)
        {
            reversed <<= 1;
            reversed |= (ushort)(value & 0x01);
            value >>= 1;
        }
        return reversed;
    }

    /// <summary>
    /// Lists every 13-bit value with bitCount set bits, storing each value next to its bit mirror
    /// from the front of the table, while self-mirrored values fill from the end backwards. Example
    /// for 2 bits: 3 (bits 0 and 1) pairs with 6144 (bits 11 and 12) at indexes 0 and 1, and 4097
    /// (bits 0 and 12) mirrors to itself and lands at index 77.
    /// </summary>
    static bool InitializeNOfThirteenTable(ref int[] table, int bitCount, int tableLength)
    {

        int i;
        int lowerIndex = 0;
        int upperIndex = tableLength - 1;

        for (i = 0; i < 8192; i++)
        {
            int j;
            int reversed;
            int count = 0;

            for (j = 0; j < 13; j++)
                count = count + ((i & (1 << j)) == 0 ? 0 : 1);

            if (count == bitCount)
            {

                reversed = ReverseBits((ushort)i) >> 3;

                bool is_equal = i == reversed;

                // Only the smaller member of a mirrored pair adds entries, because the larger one
                // was already stored beside it.
                if (reversed >= i)
                {
                    if (is_equal)
                        table[upperIndex--] = i;
                    else
                    {
                        table[lowerIndex++] = i;
                        table[lowerIndex++] = reversed;
                    }
                }
            }
        }

        // The fill positions meet exactly only when tableLength equals the number of matching
        // values.
        if (lowerIndex != upperIndex + 1)
            return false;

        return true;

    }

    /// <summary>
    /// Hands back the cached table for n = 2 or 5 and builds it on first use; any other n, or a
    /// failed build, returns false with tableLength left at 0.
    /// </summary>
    static bool GetNOfThirteenTable(int n, ref int[] table, ref int tableLength)

    {
        tableLength = 0;

        int keyAcombs = n;
        switch (keyAcombs)
        {

            case 2:
                if (!twoOfThirteenInitialized && !InitializeNOfThirteenTable(ref twoOfThirteenTable, 2, 78))
                    return false;

                table = twoOfThirteenTable;
                tableLength = 78;

                // Set only after a successful build, so a failed build leaves the flag false and
                // the next call tries again.
                twoOfThirteenInitialized = true;

                break;

            case 5:
                if (!fiveOfThirteenInitialized && !InitializeNOfThirteenTable(ref fiveOfThirteenTable, 5, 1287))
                    return false;

                table = fiveOfThirteenTable;
                tableLength = 1287;

                fiveOfThirteenInitialized = true;

                break;

            default:
                return false;
        }

        return true;

    }

    /// <summary>
    /// 11-bit cyclic redundancy check over bytes[0..12], most significant bit first, starting from
    /// 0x7FF with generator 0xF35 and masked to 11 bits after every step. Byte 0 contributes only
    /// its low six bits: shifting by 5 lines its bit 5 up with bit 10, and the first loop runs six
    /// times. The other twelve bytes are shifted by 3 so that bit 7 meets bit 10, which gives 102
    /// bits in all.
    /// </summary>
    static ushort ComputeFrameCheckSequence(ref byte[] bytes)
    {
        ushort fcs, data;
        int i, j;

        ushort generatorPolynomial = 0xF35;
        fcs = 0x7FF;

        data = (ushort)(bytes[0] << 5);

        for (i = 2; i < 8; i++)
        {
            // When the register's top bit differs from the incoming data bit, the shift is
            // followed by XOR with the generator.
            if (((fcs ^ data) & 0x0400) != 0)
                fcs = (ushort)((fcs << 1) ^ generatorPolynomial);
            else
                fcs <<= 1;
            fcs &= 0x7FF;
            data <<= 1;
        }
        for (j = 1; j < 13; j++)
        {
            data = (ushort)(bytes[j] << 3);

            for (i = 0; i < 8; i++)
            {
                if (((fcs ^ data) & 0x0400) != 0)
                    fcs = (ushort)((fcs << 1) ^ generatorPolynomial);
                else
                    fcs <<= 1;
                fcs &= 0x7FF;
                data <<= 1;
            }

        }

        return fcs;

    }

    #region Public methods
    /// <summary>
    /// Returns the 65-letter bar string, or null when the routing code's length isn't 0, 5, 9 or 11
    /// or when a helper step fails. trackingCode must hold at least 20 digit characters; the second
    /// digit is folded in with a multiplier of 5 rather than 10.
    /// </summary>
    public static string Encode(string trackingCode, string routingCode)
    {

        if (trackingCode == null)
            trackingCode = string.Empty;

        // A null routing code is treated as empty and takes the length-0 path.
        if (routingCode == null)
            routingCode = string.Empty;

        int i = 0;

        int k;
        GridPosition[] encByte1, encByte2, encByte3;
        int idx;

        /* barcode */
        System.Text.StringBuilder barcode;

        int[] encByte1_bits;
        int encByte1_len;
        int[] bcd2;
        int bcd2_len;

        ushort codedWord;

        int[] currentByte2_bits;


        /* byte array of length 13
         * all the bytes are initially 0
         */
        byte[] encByte = new byte[13];

        encByte1 = new GridPosition[12];
        encByte2 = new GridPosition[12];

        // encByte1 holds the routing code as twelve right-aligned base-10 digits; encByte2 holds
        // the constant added for that length.
        for (i = 0; i < 12; i++)
        {
            encByte1[i].Column = 10;
            encByte1[i].Row = 0;

            encByte2[i].Column = 10;
            encByte2[i].Row = 0;

        }

        // Fixed 1s go into encByte2 at index 11 (units), 6 (10^5) and 2 (10^9) as the length
        // grows, and case 0 adds them. Example: "12345" is stored at indexes 7 to 11 and becomes
        // 12346; a 9-digit code R becomes R + 100000 + 1.
        switch (routingCode.Length)
        {
            case 5:
                for (i = 0; i < 5; i++)
                    encByte1[i + 7].Row = Int32.Parse(routingCode[i].ToString());

                encByte2[11].Row = 1;

                goto case 0;


            case 9:
                for (i = 0; i < 9; i++)
                    encByte1[i + 3].Row = Int32.Parse(routingCode[i].ToString());

                encByte2[11].Row = 1;
                encByte2[6].Row = 1;

                goto case 0;

            case 11:
                for (i = 0; i < 11; i++)
                    encByte1[i + 1].Row = Int32.Parse(routingCode[i].ToString());

                encByte2[11].Row = 1;
                encByte2[6].Row = 1;
                encByte2[2].Row = 1;
                goto case 0;

            default:
                return null;

     
            // Reached directly for an empty routing code or by goto from the other cases. The loop
            // adds encByte2 into encByte1 digit by digit from index 11 downwards and carries any
            // decimal overflow one place to the left.
            case 0:
                {
                    i = 11;
                    while (true)
                    {
                        encByte1[i].Row = encByte1[i].Row + encByte2[i].Row;

                        if (i <= 0)
                            break;

                        if (encByte1[i].Row >= 10)
                        {
                            /* indicates overflow */
                            encByte1[i].Row -= 10;
                            encByte1[i - 1].Row++;
                        }

                        i--;

                    }/*end of while*/

                    // The 12 decimal digits become a 13-byte big-endian integer, which the
                    // tracking digits are then appended to.
                    if (!ConvertDigitsToBytes(ref encByte1, 12, ref encByte, 13))
                        return null;

                    MultiplyBytes(ref encByte, 13, 10);
                    AddToBytes(ref encByte, 13,
                            Convert.ToUInt16(trackingCode[0].ToString()));

                    MultiplyBytes(ref encByte, 13, 5);
                    AddToBytes(ref encByte, 13,
                            Convert.ToUInt16(trackingCode[1].ToString()));

                    for (i = 2; i < 20; i++)
                    {
                        MultiplyBytes(ref encByte, 13, 10);
                        AddToBytes(ref encByte, 13,
                                Convert.ToUInt16(trackingCode[i].ToString()));
                    }

                    // The check value has to be taken now, because ConvertBytesToCodewords divides
                    // encByte in place and leaves only the final quotient.
                    codedWord = ComputeFrameCheckSequence(ref encByte);

                    encByte1_bits = null;
                    encByte1_len = 0;

                    // encByte1_bits receives the 1287-entry 5-of-13 table and bcd2 the 78-entry
                    // 2-of-13 table; together they give 1365 characters, indexed by codeword
                    // value.
                    if (!GetNOfThirteenTable(5, ref encByte1_bits, ref encByte1_len))
                        return null;

                    bcd2 = null;
                    bcd2_len = 0;

                    if (!GetNOfThirteenTable(2, ref bcd2, ref bcd2_len))
                        return null;


                    encByte3 = new GridPosition[10];
                    for (idx = 0; idx < 10; idx++)
                    {
                        // The middle codewords get radix 1365 (1287 + 78); the first and last
                        // codewords are given their own radices below.
                        encByte3[idx].Column = encByte1_len + bcd2_len;
                        encByte3[idx].Row = 0;
                    }


                    encByte3[0].Column = 659;
                    encByte3[9].Column = 636;
                    // Codeword 9 is the least significant digit, with radix 636; codeword 0 takes
                    // what remains after the others, with radix 659.
                    if (!ConvertBytesToCodewords(ref encByte, 13, ref encByte3, 10))
                        return null;

                    if (encByte3[0].Row >= 659)
                        return null;

                    if (encByte3[9].Row >= 636)
                        return null;

                    // Doubling makes the last codeword even, in the range 0 to 1270.
                    encByte3[9].Row *= 2;


                    // Bit 10 of the check value moves codeword 0 into the range 659 to 1317.
                    if ((codedWord >> 10) != 0)
                        encByte3[0].Row += 659;


                    barcode = new System.Text.StringBuilder();
                    currentByte2_bits = new int[13];



                    for (idx = 0; idx < 10; idx++)
                    {
                        // A codeword of 1365 or more has no character. Values below 1287 pick from
                        // the 5-of-13 table and the rest from the 2-of-13 table; for example, 1300
                        // selects bcd2[13].
                        if (encByte3[idx].Row >= (encByte1_len + bcd2_len))
                            return null;

                        if (encByte3[idx].Row >= (encByte1_len))
                        {
                            currentByte2_bits[idx] = bcd2[encByte3[idx].Row - encByte1_len];
                        }
                        else
                        {
                            currentByte2_bits[idx] = encByte1_bits[encByte3[idx].Row];
                        }
                    }

                    // Bit idx of the check value's ten low bits belongs to character idx; the
                    // 0x1FFF mask keeps the inverted value to 13 bits.
                    for (idx = 0; idx < 10; idx++)
                    {
                        if ((codedWord & (1 << idx)) != 0)
                            /* Invert the Data Characters marked with this bit */
                            currentByte2_bits[idx] = (~(currentByte2_bits[idx])) & (0x1FFF);
                    }

                    int[] bits = new int[65];
                    int[] barObj = new int[65];

                    // bits[k] is the selected bit of the character picked by the ascender tables,
                    // and barObj[k] the one picked by the descender tables.
                    for (k = 0; k < 65; k++)
                    {
                        bits[k] = (currentByte2_bits[ascenderCharacters[k]] >> ascenderBits[k]) & 0x01;
                        barObj[k] = (currentByte2_bits[descenderCharacters[k]] >> descenderBits[k]) & 0x01;
                    }


                    // Letter for each (bits, barObj) pair: (0,0) T, (0,1) D, (1,0) A, (1,1) F.
                    for (k = 0; k < 65; k++)
                    {
                        if (bits[k] == 0)
                        {
                            if (barObj[k] == 0)
                                barcode.Append('T');
                            else
                                barcode.Append('D');
                        }
                        else
                        {
                            if (barObj[k] == 0)
                                barcode.Append('A');
                            else
                                barcode.Append('F');
                        }
                    }

                    return barcode.ToString();

                }


        }//end of switch

    }
    #endregion

}
