/*
 * Wraps System.Numerics.BigInteger in an immutable integer that can be built from an unsigned
 * big-endian byte array, raised to a modular power and combined with arithmetic and comparison
 * operators, each of which returns a new instance.
 */
using System;
using System.Numerics;

/// <summary>
/// Arbitrary-precision integer used by RsaVerifier (copied from part 007); the arithmetic is System.Numerics.
/// Byte arrays are read as unsigned big-endian numbers.
/// </summary>
internal sealed class BigNumber
{
    private readonly BigInteger value;

    private BigNumber(BigInteger value)
    {
        this.value = value;
    }

    public BigNumber(byte[] bigEndian)
    {
        // The array is one byte longer than the input, and that extra top byte stays zero so
        // BigInteger never reads the number as negative: {0x80} becomes {0x80, 0x00}, which is 128
        // rather than -128, and an empty input gives zero.
        byte[] littleEndian = new byte[bigEndian.Length + 1];
        // BigInteger's byte-array constructor reads least significant byte first, so the input is
        // reversed.
        for (int i = 0; i < bigEndian.Length; i++)
        {
            littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
        }
        this.value = new BigInteger(littleEndian);
    }

    public BigNumber ModPow(BigNumber exponent, BigNumber modulus)
    {
        return new BigNumber(BigInteger.ModPow(this.value, exponent.value, modulus.value));
    }

    public static explicit operator BigNumber(int value) { return new BigNumber(new BigInteger(value)); }
    public static BigNumber operator *(BigNumber a, BigNumber b) { return new BigNumber(a.value * b.value); }
    public static BigNumber operator +(BigNumber a, BigNumber b) { return new BigNumber(a.value + b.value); }
    public static BigNumber operator %(BigNumber a, BigNumber b) { return new BigNumber(a.value % b.value); }
    public static bool operator <(BigNumber a, BigNumber b) { return a.value < b.value; }
    public static bool operator >(BigNumber a, BigNumber b) { return a.value > b.value; }
    /// <summary>
    /// Two nulls compare equal, and a null never equals a non-null value, so neither side is
    /// dereferenced when null.
    /// </summary>
    public static bool operator ==(BigNumber a, BigNumber b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.value == b.value); }
    public static bool operator !=(BigNumber a, BigNumber b) { return !(a == b); }

    public override bool Equals(object obj) { return obj is BigNumber && ((BigNumber)obj).value == this.value; }
    public override int GetHashCode() { return this.value.GetHashCode(); }
    public override string ToString() { return this.value.ToString(); }
}
