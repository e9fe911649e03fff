/*
 * Wraps an immutable BigInteger so that numbers built from unsigned big-endian bytes or ints
 * combine through operators, each returning a new instance, and raise to a power modulo another
 * value.
 */
using System.Numerics;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The arbitrary-precision integer that SignatureVerifier computes with; the arithmetic is
/// System.Numerics. Byte arrays are read as unsigned big-endian numbers; ama is the modular power.
/// </summary>
internal sealed class z
{
    private readonly BigInteger value;

    private z(BigInteger value)
    {
        this.value = value;
    }

    public z(byte[] bigEndian)
    {
        // BigInteger reads bytes as little-endian two's complement, so the bytes are reversed and
        // a zero byte is appended to keep the top bit from making the value negative: {0xFF}
        // becomes {0xFF, 0x00}, which is 255 rather than -1, and an empty array gives zero.
        byte[] littleEndian = new byte[bigEndian.Length + 1];
        for (int i = 0; i < bigEndian.Length; i++)
        {
            littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
        }
        this.value = new BigInteger(littleEndian);
    }

    public z ama(z exponent, z modulus)
    {
        return new z(BigInteger.ModPow(this.value, exponent.value, modulus.value));
    }

    public static explicit operator z(int value) { return new z(new BigInteger(value)); }
    public static z operator *(z a, z b) { return new z(a.value * b.value); }
    public static z operator +(z a, z b) { return new z(a.value + b.value); }
    public static z operator %(z a, z b) { return new z(a.value % b.value); }
    public static bool operator <(z a, z b) { return a.value < b.value; }
    public static bool operator >(z a, z b) { return a.value > b.value; }
    /// <summary>
    /// Two nulls compare equal and a single null compares unequal, so the value of a null operand
    /// is never read.
    /// </summary>
    public static bool operator ==(z a, z b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.value == b.value); }
    public static bool operator !=(z a, z b) { return !(a == b); }
    public override bool Equals(object obj) { return obj is z && ((z)obj).value == this.value; }
    public override int GetHashCode() { return this.value.GetHashCode(); }
}
