using System;
using System.Text;

// Small types that part 014 uses and holds nowhere, written from their callers (twins: part 013's
// SizeD, LicenseValidator and ResourceKeys).

/// <summary>
/// Width and height of a bar layout's bounding box (BarLayout.GetBounds).
/// </summary>
internal struct BarcodeBounds
{
    private double width;
    private double height;

    public BarcodeBounds(double width, double height)
    {
        this.width = width;
        this.height = height;
    }

    public double Width()
    {
        return this.width;
    }

    public double Height()
    {
        return this.height;
    }
}

internal sealed partial class BarcodeEntry
{
    /// <summary>
    /// The kind of path segment an entry describes (PathGeometryBuilder).
    /// </summary>
    internal enum EntryType
    {
        Line,
        Arc
    }
}

/// <summary>
/// Licence verification tables and check (twin of part 013's LicenseValidator). The key tables are
/// declared and never filled, so every key fails and the control stays in trial mode.
/// </summary>
internal sealed class LicenseKeyParts
{
    internal static byte[] KeyPartOne = new byte[16];
    internal static byte[] KeyPartTwo = new byte[16];
    internal static byte[] KeyPartThree = new byte[16];
    internal static byte[] KeyPartFour = new byte[16];
    internal static byte[] KeyPartFive = new byte[16];
    internal static byte[] KeyPartSix = new byte[16];

    /// <summary>
    /// True when the licence owner text and key do not verify against the given key parts; a
    /// blank value or any failure counts as a mismatch.
    /// </summary>
    internal static bool IsMismatch(string licenseText, string licenseKey, byte[] prime, byte[] generator, byte[] publicKey)
    {
        string text = licenseText;
        string key = licenseKey;
        if (text == null || key == null) return true;
        text = text.Trim();
        key = key.Trim();
        if (text.Length == 0 || key.Length == 0) return true;
        try
        {
            SignatureVerifier verifier = new SignatureVerifier(prime, generator, publicKey);
            return !verifier.Verify(Encoding.Unicode.GetBytes(text), Base32Codec.ToBytes(key));
        }
        catch
        {
            return true;
        }
    }
}

/// <summary>
/// Trial-notice data read by the licence check and the trial watermark: the notice text (a), its
/// font name (b), its point size (c) and the owner marker that selects the second key set (d).
/// Hidden data that is not in the sources: none is filled in, each throws NotSupportedException
/// (see README).
/// </summary>
internal static class TextResources
{
    internal static byte[] a { get { throw Missing("a"); } }
    internal static byte[] b { get { throw Missing("b"); } }
    internal static double c { get { throw Missing("c"); } }
    internal static string d { get { throw Missing("d"); } }

    private static NotSupportedException Missing(string member)
    {
        return new NotSupportedException("Hidden licence data 'TextResources." + member + "' (part 014) is not in the sources");
    }
}
