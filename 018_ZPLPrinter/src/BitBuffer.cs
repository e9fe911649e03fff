/// <summary>
/// Computes Reed–Solomon style parity over GF(2^m). InitTables builds exponent and log tables from
/// a reducing polynomial, BuildGenerator multiplies together (x + α^r) for count consecutive roots
/// starting at firstRoot, and ComputeParity divides the data by that generator like a shift
/// register. Calls must follow that order, because each step reads what the previous one built. For
/// polynomial 285 the loop ends with highBit 512, so highBit becomes 256, bitCount 8 and modulus
/// 255. Zero has no logarithm, so every multiply checks its operands for zero first.
/// </summary>
internal sealed class BitBuffer
{
    private int modulus;

    private int[] logTable;

    private int[] expTable;

    private int[] generator;

    private int parityCount;

    internal void InitTables(int polynomial)
    {
        int bitCount;
        int highBit = 1;
        bitCount = 0;
        while (highBit <= polynomial)
        {
            bitCount++;
            highBit <<= 1;
        }

        highBit >>= 1;
        bitCount--;
        modulus = (1 << bitCount) - 1;
        logTable = new int[modulus + 1];
        expTable = new int[modulus];
        int value = 1;
        for (int i = 0; i < modulus; i++)
        {
            expTable[i] = value;
            logTable[value] = i;
            value <<= 1;
            if ((value & highBit) != 0)
            {
                value ^= polynomial;
            }
        }
    }

    internal void BuildGenerator(int count, int firstRoot)
    {
        parityCount = count;
        generator = new int[parityCount + 1];
        generator[0] = 1;
        for (int i = 1; i <= parityCount; i++)
        {
            generator[i] = 1;
            for (int j = i - 1; j > 0; j--)
            {
                if (generator[j] != 0)
                {
                    generator[j] = expTable[(logTable[generator[j]] + firstRoot) % modulus];
                }

                generator[j] ^= generator[j - 1];
            }

            generator[0] = expTable[(logTable[generator[0]] + firstRoot) % modulus];
            firstRoot++;
        }
    }

    internal void ComputeParity(ref int[] data, int dataLength)
    {
        int[] parity = new int[parityCount];
        for (int i = 0; i < dataLength; i++)
        {
            int feedback = parity[parityCount - 1] ^ data[i];
            for (int j = parityCount - 1; j > 0; j--)
            {
                if (feedback != 0 && generator[j] != 0)
                {
                    parity[j] = parity[j - 1] ^ expTable[(logTable[feedback] + logTable[generator[j]]) % modulus];
                }
                else
                {
                    parity[j] = parity[j - 1];
                }
            }

            if (feedback != 0 && generator[0] != 0)
            {
                parity[0] = expTable[(logTable[feedback] + logTable[generator[0]]) % modulus];
            }
            else
            {
                parity[0] = 0;
            }
        }

        // The register holds the highest-degree term last, so it is reversed; data must have room
        // for dataLength + parityCount entries, since the parity is copied straight after the
        // data.
        System.Array.Reverse(parity);
        System.Array.Copy(parity, 0, data, dataLength, parityCount);
    }
}
