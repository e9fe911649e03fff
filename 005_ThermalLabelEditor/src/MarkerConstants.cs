/// <summary>
/// Holds a fixed byte sequence and two strings fetched from ResourceStringCache at type
/// initialization.
/// </summary>
internal static class MarkerConstants
{
    internal static readonly byte[] TrialBytes = new byte[] { 84, 82, 73, 65, 76 };
    internal static readonly string LookupKeyOne = ResourceStringCache.LookupString(-450607669);
    internal static readonly string LookupKeyTwo = ResourceStringCache.LookupString(-450607623);
}
