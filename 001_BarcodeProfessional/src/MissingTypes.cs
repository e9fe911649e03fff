// Types that 001's code uses and no part holds, written from their callers.
using System.Numerics;

/// <summary>Colour model of an EPS colour entry (BarRectangle).</summary>
internal enum BarKind
{
    RGB,
    CMYK
}

/// <summary>Code 128 code sets (Codablock F rows).</summary>
internal enum CodeSet
{
    A,
    B,
    C
}

/// <summary>Character classes that decide the Codablock F code set.</summary>
internal enum CharClass
{
    Common,
    ControlChar,
    Digit,
    LowerCase
}

/// <summary>Channels that BitmapPixels reads and writes.</summary>
internal enum ColorChannel
{
    All,
    Red,
    Green,
    Blue,
    Alpha,
    Gray
}

/// <summary>
/// Unsigned big-endian integer of SignatureVerifier, on System.Numerics.BigInteger; cdb is the
/// modular power.
/// </summary>
internal sealed class BigNumber
{
    private readonly BigInteger value;

    public BigNumber(byte[] bigEndian)
    {
        byte[] little = new byte[bigEndian.Length + 1];
        for (int i = 0; i < bigEndian.Length; i++)
            little[i] = bigEndian[bigEndian.Length - 1 - i];
        value = new BigInteger(little);
    }

    private BigNumber(BigInteger value)
    {
        this.value = value;
    }

    public BigNumber cdb(BigNumber exponent, BigNumber modulus)
    {
        return new BigNumber(BigInteger.ModPow(value, exponent.value, modulus.value));
    }

    public static implicit operator BigNumber(long v) { return new BigNumber(new BigInteger(v)); }
    public static BigNumber operator %(BigNumber a, BigNumber b) { return new BigNumber(a.value % b.value); }
    public static BigNumber operator *(BigNumber a, BigNumber b) { return new BigNumber(a.value * b.value); }
    public static BigNumber operator +(BigNumber a, BigNumber b) { return new BigNumber(a.value + b.value); }
    public static bool operator <(BigNumber a, BigNumber b) { return a.value < b.value; }
    public static bool operator >(BigNumber a, BigNumber b) { return a.value > b.value; }
    public static bool operator ==(BigNumber a, BigNumber b) { return a.value == b.value; }
    public static bool operator !=(BigNumber a, BigNumber b) { return a.value != b.value; }
    public override bool Equals(object obj) { return obj is BigNumber && ((BigNumber)obj).value == value; }
    public override int GetHashCode() { return value.GetHashCode(); }
}

/// <summary>
/// Licence data of BarcodeSettings.ValidateLicense, the evaluation caption and the watermark. Its
/// text and byte tables are not in the sources: each member throws NotSupportedException naming
/// them (see README). No key is made: LicenseValidator's key tables stay empty, so every key fails.
/// </summary>
internal sealed class Constants
{
    /// <summary>ValidateLicense raises smaller caption fonts to 8 in evaluation mode.</summary>
    internal const double MinimumCaptionFontSize = 8d;

    internal static string LicenseOwnerSettingKey { get { throw Missing("LicenseOwnerSettingKey"); } }
    internal static string LicenseKeySettingKey { get { throw Missing("LicenseKeySettingKey"); } }
    internal static string UnlimitedLicenseMarker { get { throw Missing("UnlimitedLicenseMarker"); } }
    internal static byte[] EvaluationTextBytes { get { throw Missing("EvaluationTextBytes"); } }
    internal static byte[] EvaluationFontNameBytes { get { throw Missing("EvaluationFontNameBytes"); } }
    internal static byte[] nm { get { throw Missing("nm"); } }
    internal static string ns { get { throw Missing("ns"); } }

    private static System.NotSupportedException Missing(string member)
    {
        return new System.NotSupportedException("Licence data table 'Constants." + member + "' (part 001) is not in the sources");
    }
}
