/// <summary>
/// Sealed holder of static read-only values: two byte tables, a scale factor and several label
/// strings, fixed once the type is initialized.
/// </summary>
internal sealed class LookupTables
{
    public static readonly byte[] EncodingTableOne;
    public static readonly byte[] EncodingTableTwo;
    public static readonly double ScaleFactor;
    public static readonly string LabelPrefix;
    public static readonly string LabelSuffix;
    public static readonly string DefaultLabel;
    internal static readonly string HeaderText;
}
