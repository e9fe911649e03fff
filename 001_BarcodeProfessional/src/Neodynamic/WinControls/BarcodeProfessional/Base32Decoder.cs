/*
 * Unpacks a string of 5-bit symbols into bytes, least significant bits first. Each character's
 * position in the resource alphabet gives its 5-bit value. Values are OR-ed into an integer buffer
 * above the bits already held, and whole bytes are taken from the low end of the buffer.
 */
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class Base32Decoder
    {
        private static string alphabet = ResourceStrings.GetString(-1988606624);

        public static byte[] Decode(string text)
        {
            int bitCount;
            // The output holds only the whole bytes the input bits fill, and leftover bits are
            // dropped. For example, 8 characters give 40 bits and 5 bytes.
            byte[] result = new byte[text.Length * 5 / 8];
            text = text.ToUpper();
            // Inputs shorter than three characters yield a single byte built from the first two
            // symbols.
            if (text.Length < 3)
            {
                result[0] = (byte)(alphabet.IndexOf(text[0]) | alphabet.IndexOf(text[1]) << 5);
                return result;
            }

            int buffer = alphabet.IndexOf(text[0]) | alphabet.IndexOf(text[1]) << 5;
            bitCount = 10;
            int i;
            int index = 2;
            for (i = 0; i < result.Length; i++)
            {
                result[i] = (byte)buffer;
                buffer >>= 8;
                bitCount -= 8;
                // Refills the buffer 5 bits at a time until a full byte is available or the input
                // runs out. For example, after the first byte only 2 bits remain, so two more
                // symbols bring the count to 12.
                for (; bitCount < 8 && index < text.Length; bitCount += 5)
                {
                    buffer |= alphabet.IndexOf(text[index++]) << bitCount;
                }
            }

            return result;
        }
    }
}
