/*
 * Converts between bytes and text using a 32-character alphabet loaded from a resource, five bits
 * per character. The lowest bits of each byte come first. ToBytes and ToText use the same bit
 * order, so 5 bytes map to 8 characters.
 */
using System;
using System.Text;

internal sealed class Base32Codec
{
    public static byte[] ToBytes(string input)
    {
        // Length × 5 / 8, rounded down: 8 characters give 5 bytes, and leftover bits are dropped.
        int byteCount = input.Length * 5 / 8;
        byte[] returnArray = new byte[byteCount];

        input = input.ToUpper();

        if (input.Length < 3)
        {
            returnArray[0] = (byte)(Base32Characters.IndexOf(input[0])
                | (Base32Characters.IndexOf(input[1]) << 5));
            return returnArray;
        }


        // Characters fill the buffer from the low end; for example, indices 1 and 2 give 1 | 2<<5
        // = 65. Each pass emits the low byte, then refills with 5-bit groups until at least 8 bits
        // are waiting.
        int buffer = Base32Characters.IndexOf(input[0])
            | (Base32Characters.IndexOf(input[1]) << 5);
        int bitsLeft = 10;
        int nextCharIndex = 2;

        for (int i = 0; i < returnArray.Length; i++)
        {
            returnArray[i] = (byte)buffer;
            buffer >>= 8;
            bitsLeft -= 8;

            while (bitsLeft < 8 && nextCharIndex < input.Length)
            {
                buffer |= Base32Characters.IndexOf(input[nextCharIndex++]) << bitsLeft;
                bitsLeft += 5;
            }
        }

        return returnArray;
    }

    public static string ToText(byte[] input)
    {
        StringBuilder sb = new StringBuilder();
        byte indice;
        // hi marks one past the top bit of the next 5-bit group, counted within the current byte.
        // Above 8 the group spans into the next byte; at exactly 8 it ends on the byte boundary.
        int hi = 5;
        int index = 0;

        while (index < input.Length)
        {
            if (hi > 8)
            {
                indice = (byte)(input[index++] >> (hi - 5));
                if (index != input.Length)
                {
                    indice = (byte)(((byte)(input[index] << (16 - hi)) >> 3) | indice);
                }
                hi -= 3;
            }
            else if (hi == 8)
            {
                indice = (byte)(input[index++] >> 3);
                hi -= 3;
            }
            else
            {
                indice = (byte)((byte)(input[index] << (8 - hi)) >> 3);
                hi += 5;
            }
            // Now select the appropriate character
            sb.Append(Base32Characters[indice]);
        }
        return sb.ToString();
    }

    static string Base32Characters = ResourceStrings.GetString(1721500917);
}
