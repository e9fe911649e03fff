/*
 * Wraps System.Numerics.BigInteger as a number read from big-endian unsigned bytes. It offers
 * modular exponentiation, multiplication, remainder, addition, comparison with an int, and value
 * equality, all working on the wrapped value.
 */
using System;
using System.Numerics;

/// <summary>
/// An arbitrary-precision integer for RsaVerifier, read from big-endian unsigned bytes; the
/// arithmetic is System.Numerics.BigInteger's.
/// </summary>
internal sealed class BigNumber
{
    private readonly BigInteger value;

    private BigNumber(BigInteger value)
    {
        this.value = value;
    }

    public BigNumber(byte[] bigEndianBytes)
    {
        // The extra last byte stays zero, so after the bytes are reversed into BigInteger's
        // little-endian two's-complement order the top byte is 0 and the value is never negative.
        // For example, {0x80} becomes {0x80, 0x00}, which reads as 128 rather than -128; an empty
        // array gives zero.
        byte[] littleEndian = new byte[bigEndianBytes.Length + 1];
        for (int i = 0; i < bigEndianBytes.Length; i++)
            littleEndian[i] = bigEndianBytes[bigEndianBytes.Length - 1 - i];
        value = new BigInteger(littleEndian);
    }

    /// <summary>This number raised to exponent, modulo modulus.</summary>
    public BigNumber ri(BigNumber exponent, BigNumber modulus)
    {
        return new BigNumber(BigInteger.ModPow(value, exponent.value, modulus.value));
    }

    public static BigNumber operator *(BigNumber a, BigNumber b) { return new BigNumber(a.value * b.value); }
    public static BigNumber operator %(BigNumber a, BigNumber b) { return new BigNumber(a.value % b.value); }
    public static BigNumber operator +(BigNumber a, BigNumber b) { return new BigNumber(a.value + b.value); }
    public static bool operator <(BigNumber a, int b) { return a.value < b; }
    public static bool operator >(BigNumber a, int b) { return a.value > b; }
    /// <summary>
    /// Two nulls are equal and a null never equals an instance, so comparing with null does not
    /// throw; Equals and GetHashCode follow the same value equality.
    /// </summary>
    public static bool operator ==(BigNumber a, BigNumber b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.value == b.value); }
    public static bool operator !=(BigNumber a, BigNumber b) { return !(a == b); }
    public override bool Equals(object obj) { return obj is BigNumber && this == (BigNumber)obj; }
    public override int GetHashCode() { return value.GetHashCode(); }
}
