using System;

// Hidden-string lookups of the ImageDraw controls (see README). The code reads its XML element and
// attribute names, query-string and appSettings keys, MIME types, file extensions and messages
// through numeric-id lookups and obfuscated key holders whose data is not in the sources. Nothing
// is decoded: each lookup throws NotSupportedException naming its missing table.

internal static class StringTable
{
    internal static string GetString(int id)
    {
        throw new NotSupportedException("Hidden string table 'StringTable' (part 022) is not in the sources; id " + id);
    }

    internal static string Get(int id)
    {
        throw new NotSupportedException("Hidden string table 'StringTable' (part 022) is not in the sources; id " + id);
    }
}

internal static class ResourceStrings
{
    internal static string GetString(int id)
    {
        throw new NotSupportedException("Hidden string table 'ResourceStrings' (part 022) is not in the sources; id " + id);
    }
}

/// <summary>The design-time converters' string table (separators and messages).</summary>
internal static class QQ
{
    internal static string H(Type owner, int id)
    {
        throw new NotSupportedException("Hidden string table 'QQ' (part 022) is not in the sources; id " + id);
    }
}

/// <summary>
/// Key holder of the appSettings names (the licence owner and key among them), query-string parts
/// and content strings. The members' values are not in the sources.
/// </summary>
internal static class AppSettingKeys
{
    static string Missing(string member)
    {
        throw new NotSupportedException("Hidden key holder 'AppSettingKeys." + member + "' (part 022) is not in the sources");
    }

    internal static string LicenseOwner { get { return Missing("LicenseOwner"); } }
    internal static string LicenseKey { get { return Missing("LicenseKey"); } }

    internal static string ol { get { return Missing("ol"); } }
    internal static string om { get { return Missing("om"); } }
    internal static string oo { get { return Missing("oo"); } }
    internal static string op { get { return Missing("op"); } }
    internal static string oq { get { return Missing("oq"); } }
    internal static string os { get { return Missing("os"); } }
    internal static string ou { get { return Missing("ou"); } }
    internal static string ow { get { return Missing("ow"); } }
    internal static string ox { get { return Missing("ox"); } }
    internal static string oy { get { return Missing("oy"); } }
    internal static string oz { get { return Missing("oz"); } }
    internal static string pa { get { return Missing("pa"); } }

    internal static string pe(string url)
    {
        return Missing("pe");
    }
}

/// <summary>Part 019's string table, read by its colour quantizer (built here) in error messages.</summary>
internal static class EmbeddedResourceStrings
{
    internal static string GetString(int id)
    {
        throw new NotSupportedException("Hidden string table 'EmbeddedResourceStrings' (part 019) is not in the sources; id " + id);
    }
}
