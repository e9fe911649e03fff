// Licence check of the ZPL printer emulator. The key verification it ran is not in the sources
// and no key table is declared, so no owner/key pair is ever accepted. Its callers (ZplRenderer,
// ZPLPrinter.GetGraphic) read a true result as "unlicensed: draw the trial pattern".

internal static class LicenseValidator
{
    internal static bool IsValidLicense(string licenseOwner, string licenseKey)
    {
        return true;
    }
}
