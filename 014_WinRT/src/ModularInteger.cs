using System;
using System.Numerics;

/// <summary>
/// Arbitrary-precision integer used by SignatureVerifier (copied from part 007's BigNumber); the
/// arithmetic is System.Numerics.
/// Byte arrays are read as unsigned big-endian numbers.
/// </summary>
internal sealed class ModularInteger
{
    private readonly BigInteger value;

    private ModularInteger(BigInteger value)
    {
        this.value = value;
    }

    public ModularInteger(byte[] bigEndian)
    {
        // The extra byte stays zero and ends up most significant, so BigInteger reads the value as
        // non-negative. For example, {0xFF} becomes {0xFF, 0x00}, which is 255 and not -1. An
        // empty array gives 0.
        byte[] littleEndian = new byte[bigEndian.Length + 1];
        for (int i = 0; i < bigEndian.Length; i++)
        {
            littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
        }
        this.value = new BigInteger(littleEndian);
    }

    public ModularInteger ModPow(ModularInteger exponent, ModularInteger modulus)
    {
        // BigInteger.ModPow throws on a zero modulus or a negative exponent.
        return new ModularInteger(BigInteger.ModPow(this.value, exponent.value, modulus.value));
    }

    public static explicit operator ModularInteger(int value) { return new ModularInteger(new BigInteger(value)); }
    public static ModularInteger operator *(ModularInteger a, ModularInteger b) { return new ModularInteger(a.value * b.value); }
    public static ModularInteger operator +(ModularInteger a, ModularInteger b) { return new ModularInteger(a.value + b.value); }
    public static ModularInteger operator %(ModularInteger a, ModularInteger b) { return new ModularInteger(a.value % b.value); }
    public static bool operator <(ModularInteger a, ModularInteger b) { return a.value < b.value; }
    public static bool operator >(ModularInteger a, ModularInteger b) { return a.value > b.value; }
    /// <summary>
    /// Two nulls compare equal, and a null against a non-null compares unequal.
    /// </summary>
    public static bool operator ==(ModularInteger a, ModularInteger b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.value == b.value); }
    public static bool operator !=(ModularInteger a, ModularInteger b) { return !(a == b); }

    /// <summary>
    /// A null or a different type gives false.
    /// </summary>
    public override bool Equals(object obj) { return obj is ModularInteger && ((ModularInteger)obj).value == this.value; }
    public override int GetHashCode() { return this.value.GetHashCode(); }
    public override string ToString() { return this.value.ToString(); }
}
