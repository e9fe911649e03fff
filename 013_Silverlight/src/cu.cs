using System;
using System.Numerics;

/// <summary>
/// Arbitrary-precision integer used by SignatureVerifier (copied from part 019's BigNumber under the
/// name the verifier uses; auo is its modular power); the arithmetic is System.Numerics. Byte
/// arrays are read as unsigned big-endian numbers.
/// </summary>
internal sealed class cu
{
    private readonly BigInteger value;

    private cu(BigInteger value)
    {
        this.value = value;
    }

    public cu(int value)
    {
        this.value = new BigInteger(value);
    }

    public cu(byte[] bigEndian)
    {
        byte[] littleEndian = new byte[bigEndian.Length + 1];
        for (int i = 0; i < bigEndian.Length; i++)
        {
            littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
        }
        this.value = new BigInteger(littleEndian);
    }

    public cu auo(cu exponent, cu modulus)
    {
        return new cu(BigInteger.ModPow(this.value, exponent.value, modulus.value));
    }

    public static cu operator *(cu a, cu b) { return new cu(a.value * b.value); }
    public static cu operator +(cu a, cu b) { return new cu(a.value + b.value); }
    public static cu operator %(cu a, cu b) { return new cu(a.value % b.value); }
    public static bool operator <(cu a, cu b) { return a.value < b.value; }
    public static bool operator >(cu a, cu b) { return a.value > b.value; }
    public static bool operator ==(cu a, cu b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.value == b.value); }
    public static bool operator !=(cu a, cu b) { return !(a == b); }

    public override bool Equals(object obj) { return obj is cu && ((cu)obj).value == this.value; }
    public override int GetHashCode() { return this.value.GetHashCode(); }
}
