using System;

/// <summary>
/// Lookup of the editor's hidden string table (numeric id to text). The table's data is not in
/// the sources, so this lookup is missing: every call throws NotSupportedException naming the
/// table. Nothing here decodes or stands in for the text.
/// </summary>
internal static class EmbeddedStringLoader
{
    internal static string GetString(int id)
    {
        throw new NotSupportedException("The editor's embedded string table (EmbeddedStringLoader) is not available; string id " + id + " cannot be read.");
    }
}
