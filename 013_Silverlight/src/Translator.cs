/// <summary>
/// Interleaved 2 of 5 pad character, start/stop patterns and element colours that PatternWriter
/// reads. They are hidden strings of this part that no file holds (README): each member throws
/// NotSupportedException naming the missing table, like the StringTable lookups.
/// </summary>
internal static class Translator
{
    static string Missing(string member)
    {
        throw new System.NotSupportedException("Hidden string table 'Translator' (part 013) is not in the sources; member " + member);
    }

    internal static string InterleavedPadChar { get { return Missing("InterleavedPadChar"); } }

    internal static string InterleavedTwoOfFiveBarcodeStartDelimiter { get { return Missing("InterleavedTwoOfFiveBarcodeStartDelimiter"); } }

    internal static string InterleavedTwoOfFiveBarcodeStopDelimiter { get { return Missing("InterleavedTwoOfFiveBarcodeStopDelimiter"); } }

    internal static string IgnoreCharInCaption { get { return Missing("IgnoreCharInCaption"); } }

    internal static string BarCharInCaption { get { return Missing("BarCharInCaption"); } }

    internal static string SpaceCharInCaption { get { return Missing("SpaceCharInCaption"); } }
}
