/// <summary>
/// Lookup of this part's hidden string table (numeric id to text: messages, bar pattern tables,
/// validation patterns, setting keys). The table's data and decoder are not in the sources, so
/// this lookup is missing: every call throws NotSupportedException naming the table. Nothing here
/// decodes or stands in for the text.
/// </summary>
internal static class StringTable
{
    internal static string GetCachedString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringTable' (part 024) is not in the sources; id " + id);
    }
}
