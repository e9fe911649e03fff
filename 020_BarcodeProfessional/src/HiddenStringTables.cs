// Hidden-string lookup (see README). The decoder in ResourceStrings.cs reads an embedded string
// table that is not in the sources, keyed on the signed assembly and on a token check
// (LicenseGuard) that no part holds. Nothing is decoded: the lookup throws
// NotSupportedException naming its missing table, and ResourceStrings.cs stays out of the build.

internal static class ResourceStrings
{
    /// <summary>Part 020's string table (ids about 2108.19M-2108.22M).</summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 020) is not in the sources; id " + id);
    }
}
