// Reed-Solomon error correction over a Galois field given by its primitive polynomial: part 001's
// ReedSolomonEncoder, which the Mailmark and Micro QR Code encoders call (the latter under the
// names it calls the members by, after them).
using System.Linq;
namespace Neodynamic.SDK.Barcode;

    /// <summary>
    /// Builds Reed-Solomon check symbols for a chosen field and code length, by way of three calls
    /// made in order: InitField, then BuildGenerator, then ComputeRemainder.
    /// </summary>
    internal sealed class ReedSolomonEncoder
    {
        private int fieldSize;
        private int[] logTable;
        private int[] expTable;
        private int[] generator;
        private int eccLength;

        /// <summary>
        /// The loop leaves mask one bit above the polynomial's top bit, so the two decrements give
        /// its degree and top bit; e.g. 19 (binary 10011) gives degree 4, mask 16 and fieldSize 15.
        /// </summary>
        internal void InitField(int polynomial)
        {
            int bitCount;
            int mask = 1;
            bitCount = 0;
            while (mask <= polynomial)
            {
                bitCount++;
                mask <<= 1;
            }

            mask >>= 1;
            bitCount--;
            fieldSize = (1 << bitCount) - 1;
            logTable = new int[fieldSize + 1];
            expTable = new int[fieldSize];
            int value = 1;
            // Each step multiplies by 2; when the top bit gets set, XOR with the polynomial
            // reduces the value back into the field. logTable[0] is never set, so the callers test
            // for zero before taking a log.
            for (int i = 0; i < fieldSize; i++)
            {
                expTable[i] = value;
                logTable[value] = i;
                value <<= 1;
                if ((value & mask) != 0)
                {
                    value ^= polynomial;
                }
            }
        }

        /// <summary>
        /// Needs InitField's tables; multiplies in one factor x + 2^firstIndex per round, with
        /// firstIndex rising each time, and stores the coefficients lowest degree first. For count
        /// 1 and firstIndex 0 the result is {1, 1}.
        /// </summary>
        internal void BuildGenerator(int count, int firstIndex)
        {
            eccLength = count;
            generator = new int[eccLength + 1];
            generator[0] = 1;
            for (int i = 1; i <= eccLength; i++)
            {
                generator[i] = 1;
                for (int j = i - 1; j > 0; j--)
                {
                    if (generator[j] != 0)
                    {
                        generator[j] = expTable[(logTable[generator[j]] + firstIndex) % fieldSize];
                    }

                    generator[j] ^= generator[j - 1];
                }

                generator[0] = expTable[(logTable[generator[0]] + firstIndex) % fieldSize];
                firstIndex++;
            }
        }

        /// <summary>
        /// Divides the first length symbols, highest degree first, by the generator in a shift
        /// register, then writes the eccLength remainder symbols into data starting at index
        /// length, so data must hold length + eccLength entries.
        /// </summary>
        internal void ComputeRemainder(ref int[] data, int length)
        {
            int[] remainder = new int[eccLength];
            {
                int feedback;
                int i = 0;
                for (; i < length; i++)
                {
                    feedback = remainder[eccLength - 1] ^ data[i];
                    for (int j = eccLength - 1; j > 0; j--)
                    {
                        if (feedback != 0 && generator[j] != 0)
                        {
                            remainder[j] = remainder[j - 1] ^ expTable[(logTable[feedback] + logTable[generator[j]]) % fieldSize];
                        }
                        else
                        {
                            remainder[j] = remainder[j - 1];
                        }
                    }

                    if (feedback != 0 && generator[0] != 0)
                    {
                        remainder[0] = expTable[(logTable[feedback] + logTable[generator[0]]) % fieldSize];
                    }
                    else
                    {
                        remainder[0] = 0;
                    }
                }
            }

            // The register keeps its highest degree at the top index; reversing it puts that
            // symbol first, matching the data order.
            System.Array.Reverse(remainder);
            System.Array.Copy(remainder, 0, data, length, eccLength);
        }

        // the names the Micro QR Code encoder calls them by
        internal void Init_Micro_GenPoly(int polynomial) { InitField(polynomial); }
        internal void jApply_Encode(int count, int firstIndex) { BuildGenerator(count, firstIndex); }
        internal void jApply_ECE_Encode(ref int[] data, int length) { ComputeRemainder(ref data, length); }
}
