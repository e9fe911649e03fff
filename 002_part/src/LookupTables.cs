/// <summary>
/// Holds static lookup data: two labels read from the string resource table during static
/// initialization, a byte marker, and fifteen integer weight tables. No logic sits here. Every
/// weight entry is a multiple of 6 from 0 to 30, and every table length is a multiple of 4 (8, 12,
/// 16, 20 or 28).
/// </summary>
internal sealed class LookupTables
{
    /// <summary>
    /// Resolved once when the class is first used; as readonly fields, later reads always return
    /// that same string.
    /// </summary>
    internal static readonly string FirstLabel = StringResources.GetString(-2121954815);

    internal static readonly string SecondLabel = StringResources.GetString(-2121954758);

    /// <summary>
    /// The seven ASCII bytes of the bracketed text "[TRIAL]", spelled out from char literals so
    /// they are held as a byte array rather than a string.
    /// </summary>
    public static readonly byte[] MarkerBytes = new byte[] { (byte)'[', (byte)'T', (byte)'R', (byte)'I', (byte)'A', (byte)'L', (byte)']' };

    internal static int[] Weights01 = new int[] { 6, 0, 12, 6, 0, 6, 6, 18, 18, 6, 6, 18, 6, 24, 12, 6 };

    internal static int[] Weights02 = new int[] { 0, 0, 12, 6, 6, 6, 6, 24 };

    internal static int[] Weights03 = new int[] { 0, 0, 18, 6, 18, 6, 6, 6, 6, 12, 12, 6, 0, 18, 6, 6, 0, 24, 24, 6 };

    internal static int[] Weights04 = new int[] { 0, 0, 18, 6, 18, 6, 6, 6, 6, 12, 12, 6, 18, 18, 6, 6, 0, 24, 18, 6 };

    internal static int[] Weights05 = new int[] { 12, 0, 6, 30, 6, 6, 6, 6, 0, 12, 6, 6, 0, 18, 24, 6 };

    internal static int[] Weights06 = new int[] { 0, 0, 24, 6, 0, 6, 6, 6, 0, 12, 18, 6, 18, 18, 6, 6, 0, 24, 18, 6 };

    internal static int[] Weights07 = new int[] { 6, 0, 12, 6, 0, 6, 6, 18, 6, 12, 12, 6, 18, 18, 6, 6, 6, 24, 12, 6 };

    internal static int[] Weights08 = new int[] { 0, 0, 24, 6, 18, 6, 6, 6, 12, 12, 6, 6, 6, 18, 6, 12 };

    /// <summary>
    /// Longest of the tables at 28 entries; the shortest tables hold 8.
    /// </summary>
    internal static int[] Weights09 = new int[] { 6, 0, 12, 6, 0, 6, 6, 6, 18, 6, 6, 6, 6, 12, 12, 6, 0, 18, 6, 6, 18, 18, 6, 6, 6, 24, 12, 6 };

    internal static int[] Weights10 = new int[] { 6, 0, 12, 6, 0, 6, 6, 6, 18, 6, 6, 18, 6, 12, 12, 6, 6, 24, 12, 6 };

    internal static int[] Weights11 = new int[] { 0, 0, 18, 6, 6, 6, 6, 24 };

    internal static int[] Weights12 = new int[] { 0, 0, 18, 6, 0, 6, 6, 24, 18, 6, 6, 12, 6, 18, 12, 6, 18, 24, 6, 6 };

    internal static int[] Weights13 = new int[] { 0, 0, 18, 6, 6, 6, 6, 18, 0, 24, 18, 6 };

    internal static int[] Weights14 = new int[] { 6, 0, 12, 6, 0, 6, 6, 24, 6, 18, 12, 6, 18, 6, 6, 24 };

    internal static int[] Weights15 = new int[] { 0, 0, 6, 30, 6, 24, 12, 6 };

}
