// Width tables of the QR encoder ported from part 019 (copied from part 019).
/// <summary>
/// A width table entry. Normal sets look up a width by grouping indexes into blocks of 17. Special
/// sets look up in one of four shared arrays by type code 1 to 4.
/// </summary>
internal sealed class RssTableSet {
    internal static readonly RssTableSet FirstTable;
    internal static readonly RssTableSet SecondTable;
    internal static readonly RssTableSet ThirdTable;
    internal static readonly RssTableSet FourthTable;
    internal static readonly RssTableSet FifthTable;
    internal static readonly RssTableSet SixthTable;
    private uint typeCode;
    private int[] widths;
    internal bool isSpecial;
    private static int[] firstValues;
    private static int[] secondValues;
    private static int[] thirdValues;
    private static int[] fourthValues;
    internal static readonly RssTableSet SeventhTable;
    internal static readonly RssTableSet EighthTable;
    internal static readonly RssTableSet NinthTable;
    internal static readonly RssTableSet TenthTable;
    internal static readonly RssTableSet EleventhTable;
    internal static readonly RssTableSet TwelfthTable;

    private RssTableSet(bool special, uint dimension, params int[] widthTable) {
        typeCode = dimension;
        widths = widthTable;
        isSpecial = special;
    }

    internal uint GetTypeCode() {
        return typeCode;
    }

    internal int[] GetWidths() {
        return widths;
    }

    /// <summary>
    /// For a normal set, indexes 0 to 9 map to slot 0 and indexes 10 to 26 map to slot 1. A special
    /// set uses a 1-based index. A special set with any other type code returns 0.
    /// </summary>
    internal int GetWidth(int index) {
        if (!isSpecial)
            return GetWidths()[(index + 7) / 17];

        if (GetTypeCode() == 1u)
            return firstValues[index - 1];
        if (GetTypeCode() == 2u)
            return secondValues[index - 1];
        if (GetTypeCode() == 3u)
            return thirdValues[index - 1];
        if (GetTypeCode() == 4u)
            return fourthValues[index - 1];

        return 0;
    }
}
