using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;

/// <summary>
/// Table-driven reflected CRC-32; the result is inverted at the end and returned as big-endian
/// bytes.
/// </summary>
internal sealed class Crc32Hash : HashAlgorithm
{
    #region Fields
    private static uint[] cachedTable;
    #endregion

    #region Properties

    //
    // Summary:
    //     When overridden in a derived class, gets the size, in bits, of the computed
    //     hash code.
    //
    // Returns:
    //     The size, in bits, of the computed hash code.
    public override int HashSize
    {
        get { return 32; }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the Crc32Hash class.
    /// </summary>
    public Crc32Hash(uint rounds, uint seed)
    {
        // The instance seed is used as given; the caller supplies the usual all-ones start value
        // if wanted.
        lookupTable = tableRounds(rounds);
        seedValue = seed;
        currentHash = seed;
    }
    #endregion

    public override void Initialize()
    {
        // Resets to the constructor seed so the same instance can hash another message.
        currentHash = seedValue;
    }

    protected override void HashCore(byte[] array, int start, int size)
    {
        currentHash = CalculateHash(lookupTable, currentHash, array, start, size);
    }

    protected override byte[] HashFinal()
    {
        // Final inversion matches the static Compute, so both give the same value for the same
        // seed and polynomial.
        byte[] hashBuffer = UInt32ToBigEndianBytes(~currentHash);
        HashValue = hashBuffer;
        return hashBuffer;
    }

    /// <summary>
    /// Computes the Crc32 checksum using the default polynomial and seed.
    /// </summary>
    /// <param name="buffer">The array that contains the data.</param>
    /// <returns>The Crc32 checksum.</returns>
    public static uint Compute(byte[] buffer)
    {
        // Standard CRC-32: all-ones seed and reflected polynomial 0xEDB88320; "123456789" gives
        // 0xCBF43926.
        return Compute(0xFFFFFFFF, buffer);
    }

    /// <summary>
    /// Computes the Crc32 checksum using the default polynomial and the given seed.
    /// </summary>
    /// <param name="seed">The seed to use.</param>
    /// <param name="buffer">The array that contains the data.</param>
    /// <returns>The Crc32 checksum.</returns>
    public static uint Compute(uint seed, byte[] buffer)
    {
        return Compute(0xEDB88320, seed, buffer);
    }

    /// <summary>
    /// Computes the Crc32 checksum using the following polynomial and the given seed.
    /// </summary>
    /// <param name="rounds">The reversed polynomial to use.</param>
    /// <param name="seed">The seed to use.</param>
    /// <param name="buffer">The array that contains the data.</param>
    /// <returns>The Crc32 checksum.</returns>
    public static uint Compute(uint rounds, uint seed, byte[] buffer)
    {
        // The seed goes in uninverted and only the output is inverted, so chaining needs the
        // previous result inverted again.
        return ~CalculateHash(tableRounds(rounds), seed, buffer, 0, buffer.Length);
    }
    #region Private Static Functions
    /// <summary>
    /// Regenerates the cache tables or gets it from the cache.
    /// </summary>
    /// <param name="rounds">The rounds.</param>
    /// <returns></returns>
    private static uint[] tableRounds(uint rounds)
    {
        // Only the default polynomial's table is cached; any other polynomial rebuilds 256 entries
        // on each call.
        if (rounds == 0xedb88320 && cachedTable != null)
            return cachedTable;

        uint[] createTable = new uint[256];
        for (int i = 0; i < 256; ++i)
        {
            var entry = (uint)i;
            // Eight shift steps per byte value, XORing in the reflected polynomial whenever the
            // low bit is set.
            for (int j = 0; j < 8; ++j)
            {
                if ((entry & 1) == 1)
                    entry = (entry >> 1) ^ rounds;
                else
                    entry >>= 1;
            }

            createTable[i] = entry;
        }

        if (rounds == 0xedb88320)
            cachedTable = createTable;

        return createTable;
    }

    /// <summary>
    /// Calculates the Crc32 checksum.
    /// </summary>
    /// <param name="crcLookupTable">The crc lookup table to use.</param>
    /// <param name="seed">The seed.</param>
    /// <param name="buffer">The buffer that contains the data.</param>
    /// <param name="start">The index to start calculation.</param>
    /// <param name="length">The length of bytes to process.</param>
    /// <returns>The Crc32 checksum.</returns>
    private static uint CalculateHash(uint[] crcLookupTable, uint seed, System.Collections.Generic.IList<byte> buffer, int start, int length)
    {
        uint crc = seed;
        // Processes one byte per step: the low byte of the CRC XOR the data byte picks the table
        // entry.
        for (int i = start; i < (start + length); ++i)
            crc = (crc >> 8) ^ crcLookupTable[buffer[i] ^ (crc & 0xff)];
        return crc;
    }

    /// <summary>
    /// Converts the specified UInt32 to the big endian bytes.
    /// </summary>
    /// <param name="data">The UInt32 data to convert.</param>
    /// <returns>The big endian bytes.</returns>
    private static Byte[] UInt32ToBigEndianBytes(uint data)
    {
        // BitConverter follows machine byte order, so the bytes are reversed on little-endian
        // hosts to get a fixed big-endian result.
        byte[] result = BitConverter.GetBytes(data);

        if (BitConverter.IsLittleEndian)
            Array.Reverse(result);

        return result;
    }
    #endregion

    #region Fields

    /// <summary>
    /// The start value.
    /// </summary>
    private readonly uint seedValue;

    /// <summary>
    /// The lookup table.
    /// </summary>
    private readonly uint[] lookupTable;

    /// <summary>
    /// The current hash state.
    /// </summary>
    private uint currentHash;

    #endregion
}
