/// <summary>
/// Tests whether non-blank text begins with a cached resource string.
/// </summary>
internal static class PrefixChecker
{
    public static bool HasKnownPrefix(string s)
    {
        return !string.IsNullOrWhiteSpace(s) && s.StartsWith(ResourceStringCache.LookupString(-450607833));
    }
}
