// Hidden-string lookup (see README). Part 023 reads its texts through its own string table
// (ids about -1963.4M), whose class and data are not in the sources; nothing
// is decoded: the lookup throws NotSupportedException naming its missing table.
internal static class ResourceStrings
{
    /// <summary>Part 023's string table.</summary>
    internal static string LookupString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings.LookupString' (part 023) is not in the sources; id " + id);
    }
}

// The symbology drop-down's font names are read through a third table (ids about -894.95M), also
// not in the sources.
internal static class Strings
{
    internal static string Decode(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'Strings.Decode' (part 023) is not in the sources; id " + id);
    }
}
