/*
 * Decides whether the editor's license owner and key fail validation, returning true on failure.
 * IsEditorLicensed reads the owner and key from ThermalLabelWebEditor, picks one of two sets of
 * three key arrays, and passes them to ValidateLicense. ValidateLicense checks the key as a
 * signature over the owner's UTF-16 bytes through SignatureVerifier. When the owner contains a
 * marker string, the number read after it is treated as a tick count, and the license fails if
 * that count lies more than 30 days before the class was initialized.
 */
using System;
using System.Text;
using Neodynamic.Web.ThermalLabelEditor;

internal sealed class LicenseChecker
{
    /// <summary>
    /// Set once in the static constructor, so every age is measured from first use of the class.
    /// </summary>
    private static long startTicks;

    /// <summary>
    /// The static constructor gives each of the six arrays 16 bytes; IsEditorLicensed passes either
    /// the three License arrays or the three Check arrays.
    /// </summary>
    internal static byte[] PrimaryLicenseKey;
    internal static byte[] SecondaryLicenseKey;
    internal static byte[] TertiaryLicenseKey;
    internal static byte[] PrimaryCheckKey;
    internal static byte[] SecondaryCheckKey;
    internal static byte[] TertiaryCheckKey;

    static LicenseChecker()
    {
        PrimaryLicenseKey = new byte[16];
        SecondaryLicenseKey = new byte[16];
        TertiaryLicenseKey = new byte[16];
        PrimaryCheckKey = new byte[16];
        SecondaryCheckKey = new byte[16];
        TertiaryCheckKey = new byte[16];

        startTicks = DateTime.UtcNow.Ticks;
    }

    /// <summary>
    /// Counts whole days from ticks up to startTicks, truncated toward zero: 45.5 days earlier
    /// gives 45, and a later value gives a negative count.
    /// </summary>
    internal static int GetDaysElapsed(long ticks)
    {
        return (int)((startTicks - ticks) / TimeSpan.TicksPerDay);
    }

    /// <summary>
    /// Joins every digit from startIndex onward and skips other characters, so "x 12-34" gives
    /// 1234, and no digits gives 0; too many digits make long.Parse throw.
    /// </summary>
    private static long ExtractNumber(string text, int startIndex)
    {
        long result = 0L;
        StringBuilder digits = new StringBuilder();

        for (int i = startIndex; i < text.Length; i++)
        {
            byte ch = (byte)text[i];
            if (ch >= 48 && ch <= 57)
            {
                digits.Append(text[i]);
            }
        }

        if (digits.Length > 0)
        {
            return long.Parse(digits.ToString());
        }

        return result;
    }

    /// <summary>
    /// Returns true when the license is rejected: null or blank input, a failed signature, an
    /// expired date, or any exception.
    /// </summary>
    internal static bool ValidateLicense(string owner, string key, byte[] modulus, byte[] generator, byte[] publicKey)
    {
        string licenseOwner = owner;
        string licenseKey = key;

        if (licenseOwner == null || licenseKey == null)
        {
            return true;
        }

        licenseOwner = licenseOwner.Trim();
        licenseKey = licenseKey.Trim();

        if (licenseOwner.Length == 0 || licenseKey.Length == 0)
        {
            return true;
        }

        try
        {
            SignatureVerifier verifier = new SignatureVerifier(modulus, generator, publicKey);
            bool invalid = !verifier.Verify(Encoding.Unicode.GetBytes(licenseOwner), LicenseKeyConverter.FromKeyString(licenseKey));

            if (!invalid)
            {
                // The number is read from 8 characters past the marker; a marker that is absent or
                // at position 0 skips the age check.
                int markerIndex = licenseOwner.IndexOf(MarkerConstants.LookupKeyOne);
                if (markerIndex > 0)
                {
                    try
                    {
                        // A missing number yields 0, which counts as days since tick zero and so
                        // always exceeds 30.
                        if (GetDaysElapsed(ExtractNumber(licenseOwner, markerIndex + 8)) > 30)
                        {
                            invalid = true;
                        }
                    }
                    catch
                    {
                        invalid = true;
                    }
                }
            }

            return invalid;
        }
        catch
        {
            return true;
        }
    }

    internal static bool IsEditorLicensed()
    {
        string owner = ThermalLabelWebEditor.LicenseOwnerForEditor;
        string key = ThermalLabelWebEditor.LicenseKeyForEditor;

        // The owner text alone decides which key set verifies the signature.
        bool useCheckKeys = owner.Contains(ResourceStringCache.LookupString(-450607658));

        byte[] modulus = useCheckKeys ? PrimaryCheckKey : PrimaryLicenseKey;
        byte[] generator = useCheckKeys ? SecondaryCheckKey : SecondaryLicenseKey;
        byte[] publicKey = useCheckKeys ? TertiaryCheckKey : TertiaryLicenseKey;

        return ValidateLicense(owner, key, modulus, generator, publicKey);
    }
}
