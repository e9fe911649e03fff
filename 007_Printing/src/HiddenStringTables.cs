// Hidden-string lookups (see README). The decoders of parts 004 (StringResolver), 006
// (StringResources) and 007 (ResourceStrings2) read string tables that are not in the sources,
// and part 008's LookupString and the embedded watermark font are missing. Nothing
// is decoded: each lookup throws NotSupportedException naming its missing table.

internal static class StringResolver
{
    /// <summary>Part 004's string table (ids about 207.41M).</summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringResolver' (part 004) is not in the sources; id " + id);
    }
}

internal static class StringResources
{
    /// <summary>Part 006's string table (ids about 1567.74M).</summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringResources.GetString' (part 006) is not in the sources; id " + id);
    }

    /// <summary>Part 008's string table (ids -1499.70M).</summary>
    internal static string LookupString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringResources.LookupString' (part 008) is not in the sources; id " + id);
    }
}

internal static class ResourceStrings2
{
    /// <summary>Part 007's string table (ids about 1460.6M-1461.16M).</summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings2' (part 007) is not in the sources; id " + id);
    }
}

internal static class ResourceStrings
{
    /// <summary>The embedded watermark font read by WatermarkRenderer (part 007).</summary>
    internal static byte[] GetObjectBytes()
    {
        throw new System.NotSupportedException("Hidden resource 'ResourceStrings.GetObjectBytes' (embedded watermark font, part 007) is not in the sources");
    }
}
