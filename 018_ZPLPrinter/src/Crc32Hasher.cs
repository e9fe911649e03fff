using System;
using System.Collections.Generic;
using System.Security.Cryptography;

///<summary>
/// Represents a CRC as a .Net Hash Algorithm
///</summary>
internal sealed class Crc32Hasher : HashAlgorithm
{
    /// <summary>
    /// Shared table for polynomial 0xEDB88320 only, filled on first use. Access is unsynchronized,
    /// but racing threads would build identical contents.
    /// </summary>
    private static uint[] crc32Table;
    private readonly uint DefaultSeed = 0xffffffff;

    private uint crcRegister;
    private readonly uint[] crc;

    /// <summary>
    /// Create an instance of the CRC class using the specified seed value.
    /// </summary>
    /// <param name="polynomial">Polynomial number</param>
    /// <param name="seed">Seed number</param>
    /// <summary>
    /// The standard CRC-32 (polynomial 0xEDB88320, seed 0xFFFFFFFF), as PNG chunks use.
    /// </summary>
    public Crc32Hasher() : this(0xEDB88320, 0xffffffff)
    {
    }

    public Crc32Hasher(uint polynomial, uint seed)
    {
        // The seed is both the starting register and the value Initialize restores, so one
        // instance can hash several inputs in turn.
        this.crc = GetCrcT(polynomial);
        this.crcRegister = seed;
        this.DefaultSeed = seed;
    }

    /// <summary>
    /// Begin computing a new hash value
    /// </summary>
    public override void Initialize()
    {
        crcRegister = DefaultSeed;
    }

    protected override void HashCore(byte[] array, int start, int length)
    {
        // The register is kept without the final inversion, so successive HashCore calls chain
        // over input that arrives in pieces.
        crcRegister = CrcV(this.crc, crcRegister, array, start, length);
    }

    protected override byte[] HashFinal()
    {
        // Inverts once at the end. The bytes come out most significant first on any platform, so
        // 0xCBF43926 gives CB F4 39 26.
        var hashBuffer = ComputeHashForward(~crcRegister);
        HashValue = hashBuffer;
        return hashBuffer;
    }

    /// <summary>
    /// Indicates the number of bits available for the hash.
    /// </summary>
    public override int HashSize
    {
        get { return 256 / 8; }
    }

    /// <summary>
    /// Compute CRC from input buffer
    /// </summary>
    /// <param name="input">The input buffer for computing CRC</param>
    /// <returns>CRC output</returns>
    public static uint Compute(byte[] input)
    {
        // Seed 0xffffffff with the reflected polynomial gives standard CRC-32. For example, the
        // ASCII bytes of "123456789" yield 0xCBF43926.
        return Compute(0xffffffff, input);
    }

    /// <summary>
    /// Compute CRC32 from input buffer with a user-defined seed.
    /// </summary>
    /// <param name="seed">A user-defined seed value.</param>
    /// <param name="buffer">The buffer of data to be checksummed.</param>
    /// <returns>The computed CRC32.</returns>
    public static uint Compute(uint seed, byte[] buffer)
    {
        return Compute(0xEDB88320, seed, buffer);
    }

    /// <summary>
    /// Compute CRC32 from input buffer with a user-defined seed.
    /// </summary>
    /// <param name="polynomial">The polynomial to use to map the value</param>
    /// <param name="seed">A user-defined seed value.</param>
    /// <param name="buffer">The buffer of data to be checksummed.</param>
    /// <returns>The computed CRC32.</returns>
    public static uint Compute(uint polynomial, uint seed, byte[] buffer)
    {
        // Any polynomial other than 0xEDB88320 rebuilds a 256-entry table on every call.
        var crcT = GetCrcT(polynomial);

        var crcReg = seed;
        crcReg = CrcV(crcT, crcReg, buffer, 0, buffer.Length);
        // Final inversion. An empty buffer returns ~seed, which is 0 for the default seed.
        return ~crcReg;


    }

    /// <summary>
    /// Define Cyclic Redundancy Check Table as per RFC document
    /// </summary>
    private static uint[] GetCrcT(uint polynomial)
    {
        if (crc32Table != null && polynomial == 0xEDB88320)
        {
            return crc32Table;
        }

        var table = new uint[256];

        // Each entry is the register after shifting byte value i through eight reflected steps.
        // With 0xEDB88320, entry 1 is 0x77073096.
        for (var i = 0; i < 256; i++)
        {
            var crc = (uint)i;
            for (var j = 8; j > 0; j--)
            {
                if ((crc & 1) == 1)
                {
                    crc = (crc >> 1) ^ polynomial;
                }
                else
                {
                    crc >>= 1;
                }
            }
            table[i] = crc;
        }

        if (polynomial == 0xEDB88320)
        {
            crc32Table = table;
        }

        return table;
    }



    /// <summary>
    /// From RFC 1952:
    /// <![CDATA[
    /// A 32-bit Cyclic Redundancy Check (CRC) using the generator
    /// polynomial:
    /// 
    ///    x^32 + x^26 + x^23 + x^22 + x^16 + x^12 + x^11
    ///    + x^10 + x^8 + x^7 + x^5 + x^4 + x^2 + x + 1
    /// (see CRC-32, below).
    /// ]]>
    /// </summary>  
    private static uint CrcV(uint[] tem, uint tsr, IList<byte> buf, int tsp, int tlen)
    {
        var crc = tsr;

        // Reads buf from tsp through tsp + tlen - 1, so the caller must keep that range inside
        // buf.
        for (var p = tsp; p < tsp + tlen; p++)
        {
            // The low register byte XORed with the input byte picks the table entry, while the
            // other 24 bits shift down by 8.
            var i = (buf[p] ^ (int)crc) & 0xFF;
            crc = (crc >> 8) ^ tem[i];
        }

        return crc;
    }

    /// <summary>
    /// Function to compute hash value
    /// </summary>
    /// <param name="hash">Hash value</param>
    /// <returns>Byte array of hashvalue</returns>

    private static byte[] ComputeHashForward(uint hash)
    {
        var hashBytes = BitConverter.GetBytes(hash);

        // Reversing on little-endian platforms makes the byte order the same everywhere.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(hashBytes);
        }

        return hashBytes;
    }
}
