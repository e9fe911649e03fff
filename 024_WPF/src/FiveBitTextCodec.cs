/*
 * Packs text into bytes at five bits per character, each character stored as its index in alphabet
 * with the first character in the lowest bits; Encode reads the bytes back in the same bit order.
 */
using System;
using System.Text;

	internal sealed class FiveBitTextCodec
	{
        private static string alphabet = StringTable.GetCachedString(-809562767);

        public static byte[] Decode(string text)
        {
            int bitCount;
            // The byte count floors text.Length * 5 / 8, so bits that do not fill a whole byte are
            // dropped: 8 characters give 5 bytes, 3 characters give 1.
            byte[] result = new byte[text.Length * 5 / 8];
            text = text.ToUpper();

            if (text.Length < 3)
            {
                // With two characters the result has one byte, which keeps the low eight of the
                // ten bits.
                result[0] = (byte)(alphabet.IndexOf(text[0]) | (alphabet.IndexOf(text[1]) << 5));
                return result;
            }

            int buffer = alphabet.IndexOf(text[0]) | (alphabet.IndexOf(text[1]) << 5);
            bitCount = 10;
            int charIndex = 2;

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (byte)buffer;
                buffer >>= 8;
                bitCount -= 8;

                for (; bitCount < 8 && charIndex < text.Length; bitCount += 5)
                {
                    buffer |= alphabet.IndexOf(text[charIndex++]) << bitCount;
                }
            }

            return result;
        }

        public static string Encode(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            byte value;
            // shift marks the bit just past the next 5-bit group in the current byte: starting at
            // 5 the first group is bits 0-4, then shift 10 joins bits 5-7 with bits 0-1 of the
            // next byte, leaving shift 7.
            int shift = 5;
            int i = 0;

            while (i < data.Length)
            {
                if (shift > 8)
                {
                    value = (byte)(data[i++] >> (shift - 5));
                    if (i != data.Length)
                        value = (byte)((((byte)(data[i] << (16 - shift))) >> 3) | value);
                    shift -= 3;
                }
                else if (shift == 8)
                {
                    value = (byte)(data[i++] >> 3);
                    shift -= 3;
                }
                else
                {
                    value = (byte)(((byte)(data[i] << (8 - shift))) >> 3);
                    shift += 5;
                }

                sb.Append(alphabet[(int)value]);
            }

            return sb.ToString();
        }
	}
