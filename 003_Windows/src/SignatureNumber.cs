using System;
using System.Numerics;

/// <summary>
/// Non-negative whole number of any size used by SignatureVerifier (the type is named l where it
/// is used). Bytes are read as an unsigned big-endian value; the arithmetic is done by
/// System.Numerics.BigInteger.
/// </summary>
internal sealed class l
{
    private readonly BigInteger value;

    private l(BigInteger value)
    {
        this.value = value;
    }

    public l(byte[] bigEndianBytes)
    {
        byte[] little = new byte[bigEndianBytes.Length + 1];
        for (int i = 0; i < bigEndianBytes.Length; i++)
            little[i] = bigEndianBytes[bigEndianBytes.Length - 1 - i];
        // The extra zero byte keeps the value positive whatever the top bit.
        this.value = new BigInteger(little);
    }

    public static explicit operator l(long v) { return new l(new BigInteger(v)); }

    /// <summary>Modular power: this^exponent mod modulus.</summary>
    public l hg(l exponent, l modulus)
    {
        return new l(BigInteger.ModPow(value, exponent.value, modulus.value));
    }

    public static l operator +(l a, l b) { return new l(a.value + b.value); }
    public static l operator *(l a, l b) { return new l(a.value * b.value); }
    public static l operator %(l a, l b) { return new l(a.value % b.value); }
    public static bool operator <(l a, l b) { return a.value < b.value; }
    public static bool operator >(l a, l b) { return a.value > b.value; }
    public static bool operator ==(l a, l b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.value == b.value); }
    public static bool operator !=(l a, l b) { return !(a == b); }

    public override bool Equals(object obj) { return obj is l && ((l)obj).value == value; }
    public override int GetHashCode() { return value.GetHashCode(); }
}
