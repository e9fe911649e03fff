/*
 * Decides whether a licence owner and key pair is invalid, returning true on failure. If either
 * argument is null or empty, both are read from app settings. The trimmed values must be
 * non-empty, and the owner's UTF-16 bytes are checked against the decoded key by
 * SignatureVerifier. Any exception counts as invalid.
 */
using System.Configuration;
using System.Text;

internal sealed class KeyValidator {
    public KeyValidator() {
    }
    private static byte[] prime = new byte[16]; // key placeholder
    private static byte[] generator = new byte[16]; // key placeholder
    private static byte[] publicKey = new byte[16]; // key placeholder
    internal static bool IsKeyInvalid(string licenseOwner, string licenseKey) {
        string x = licenseOwner;
        string y = licenseKey;
        // Both values are replaced together, so a supplied argument is never paired with a
        // configured one.
        if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y)) {
            x = ConfigurationManager.AppSettings[AppSettingKeys.LicenseOwner];
            y = ConfigurationManager.AppSettings[AppSettingKeys.LicenseKey];
        }
        if (x != null && y != null) {
            x = x.Trim();
            y = y.Trim();
            if (x.Length == 0 || y.Length == 0) {
                return true;
            }
            try {
                SignatureVerifier verifier = new SignatureVerifier(prime, generator, publicKey);
                return !(verifier.Verify(Encoding.Unicode.GetBytes(x), LicenseKeyConverter.FromKeyString(y)));
            } catch {
                return true;
            }
        } else {
            return true;
        }
    }
}
