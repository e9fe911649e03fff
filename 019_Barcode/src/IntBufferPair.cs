internal sealed partial class IntBufferPair
{
    /// <summary>
    /// Static, so one array is shared by every instance; null until assigned.
    /// </summary>
    private static int[] firstBuffer;
    /// <summary>
    /// Independent of the first array, with the same sharing and default.
    /// </summary>
    private static int[] secondBuffer;
}
