using System;

/// <summary>
/// Lookup of the web editor's hidden string table (numeric id to text): it holds the request mode
/// names, parameter names, content types and messages. The table's data is not in the sources, so
/// this lookup is missing: every call throws NotSupportedException naming the table. Nothing here
/// decodes or stands in for the text.
/// </summary>
internal static class ResourceStringCache
{
    internal static string LookupString(int id)
    {
        throw new NotSupportedException("The web editor's string table (ResourceStringCache) is not available; string id " + id + " cannot be read.");
    }
}
