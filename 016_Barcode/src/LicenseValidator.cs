using System;
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Checks a licence owner and key against one of two key sets (standard, or advanced for the 2D,
/// stacked and composite symbologies); the sibling products check the same way (part 013's
/// LicenseValidator). The key parts are the verifier's modulus, generator and public key. They
/// are not in the sources and stay empty, so every key fails and the barcode draws the trial
/// notice. Check returns true when the licence is NOT valid.
/// </summary>
internal sealed class LicenseValidator
{
    internal static byte[] StandardKeyPart1 = new byte[16];
    internal static byte[] StandardKeyPart2 = new byte[16];
    internal static byte[] StandardKeyPart3 = new byte[16];
    internal static byte[] AdvancedKeyPart1 = new byte[16];
    internal static byte[] AdvancedKeyPart2 = new byte[16];
    internal static byte[] AdvancedKeyPart3 = new byte[16];

    internal static bool Check(string licenseOwner, string licenseKey, byte[] prime, byte[] generator, byte[] publicKey)
    {
        string text = licenseOwner;
        string key = licenseKey;
        if (text == null || key == null) return true;
        text = text.Trim();
        key = key.Trim();
        if (text.Length == 0 || key.Length == 0) return true;
        try
        {
            SignatureVerifier verifier = new SignatureVerifier(prime, generator, publicKey);
            return !verifier.Verify(Encoding.Unicode.GetBytes(text), Base32Codec.DecodeText(key));
        }
        catch
        {
            return true;
        }
    }
}
