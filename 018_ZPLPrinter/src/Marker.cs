/// <summary>
/// Static constants: two fixed byte sequences, a maximum length of 10, and a banner string from the
/// string table.
/// </summary>
internal sealed class Marker
{
    public static readonly byte[] BracketedLabel = new byte[] { 91, 84, 82, 73, 65, 76, 93 };

    public static readonly byte[] Label = new byte[] { 65, 114, 105, 97, 108 };

    public static readonly int MaxLength = 10;

    internal static readonly string Banner = StringTable.buo(-1373900883);
}
