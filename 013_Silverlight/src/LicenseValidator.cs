/*
 * Decides whether a license text and its key fail a signature check, so true means failure, not
 * success. Both strings are trimmed, and missing or blank input fails at once. Otherwise the text
 * is encoded as UTF-16 little-endian bytes, the key is decoded, and SignatureVerifier compares
 * them using the caller's prime, generator and public key.
 */
using System;
using System.Text;

internal sealed class LicenseValidator
{
    public LicenseValidator() { }
    /// <summary>
    /// Sixteen bytes each, like the five arrays below; being static and not readonly, each is one
    /// shared, replaceable array.
    /// </summary>
    internal static byte[] KeyPart1 = {
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00
                  };
    internal static byte[] KeyPart2 = {
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00
                  };
    internal static byte[] KeyPart3 = {
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00
                  };
    internal static byte[] KeyPart4 = {
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00
                  };
    internal static byte[] KeyPart5 = {
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00
                  };
    internal static byte[] KeyPart6 = {
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00,
                      0x00, 0x00, 0x00, 0x00
                  };
    internal static bool Validate(string licenseText, string licenseKey, byte[] prime, byte[] generator, byte[] publicKey)
    {
        string text = licenseText;
        string key = licenseKey;
        // A null text or key is reported as invalid without attempting verification.
        if (text == null || key == null) return true;
        text = text.Trim();
        key = key.Trim();
        // Trimming first means whitespace-only input such as "  " also fails here.
        if (text.Length == 0 || key.Length == 0) return true;
        try
        {
            SignatureVerifier verifier = new SignatureVerifier(prime, generator, publicKey);
            // Verify answers true on a match, so negating it makes true mean the signature did not
            // match.
            bool invalid = !verifier.Verify(Encoding.Unicode.GetBytes(text), Base32Codec.DecodeText(key));
            return invalid;
        }
        catch
        {
            // Any exception from building the verifier, decoding the key or checking is reported
            // as invalid instead of propagating.
            return true;
        }
    }
}
