// QR Code segment modes: the mode indicator and the width of the character count field by
// version (the Ext modes are the Micro QR ones, whose indicator is short). Ported from part 007.

internal sealed class SegmentMode
{
    /// <summary>
    /// Returned by GetModeBits as the mode indicator; GetCharCountBits also compares it to tell the
    /// short-indicator modes apart.
    /// </summary>
    private uint _Width;
    private int[] _ModuleData;
    /// <summary>
    /// Chooses the path in GetCharCountBits: a direct lookup in the 32-entry static tables by
    /// one-based index, or the three-bucket table.
    /// </summary>
    internal bool HasShortIndicator;

    /// <summary>
    /// The array is stored as given, so ExtMode1 to ExtMode4 hold the same static table arrays that
    /// GetCharCountBits reads.
    /// </summary>
    private SegmentMode(bool use256, uint width, params int[] data)
    {
        this._Width = width;
        this._ModuleData = data;
        this.HasShortIndicator = use256;
    }

    internal static readonly SegmentMode Numeric;
    internal static readonly SegmentMode Alphanumeric;
    internal static readonly SegmentMode Byte;
    internal static readonly SegmentMode Kanji;
    internal static readonly SegmentMode Eci;
    internal static readonly SegmentMode Terminator;
    internal static readonly SegmentMode ExtMode1;
    internal static readonly SegmentMode ExtMode2;
    internal static readonly SegmentMode ExtMode3;
    internal static readonly SegmentMode ExtMode4;
    internal static readonly SegmentMode ExtMode7;
    internal static readonly SegmentMode ExtMode5;

    private static int[] DataMatrixSizesModuleData = new int[]
    {
        4, 5, 6, 7, 7,
        5, 6, 7, 7, 8,
        5, 6, 7, 7, 8,
        8, 5, 7, 7, 8,
        8, 8, 7, 7, 8,
        8, 9, 7, 8, 8,
        8, 9
    };

    private static int[] DataMatrixWidths = new int[]
    {
        3, 5, 5, 6, 6,
        5, 5, 6, 6, 7,
        4, 5, 6, 6, 7,
        7, 5, 6, 6, 7,
        7, 8, 6, 7, 7,
        7, 8, 6, 7, 7,
        8, 8
    };

    private static int[] DataMatrixHeights = new int[]
    {
        3, 4, 5, 5, 6,
        4, 5, 5, 6, 6,
        3, 5, 5, 6, 6,
        7, 4, 5, 6, 6,
        7, 7, 6, 6, 7,
        7, 7, 6, 6, 7,
        7, 8
    };

    private static int[] DataMatrixMargins = new int[]
    {
        2, 3, 4, 5, 5,
        3, 4, 5, 5, 6,
        2, 4, 5, 5, 6,
        6, 3, 5, 5, 6,
        6, 7, 5, 5, 6,
        6, 7, 5, 6, 6,
        6, 7
    };

    /// <summary>
    /// Static field initializers run before this body, so the four tables already exist when
    /// ExtMode1 to ExtMode4 receive them.
    /// </summary>
    static SegmentMode()
    {
        Numeric = new SegmentMode(false, 1, new int[] { 10, 12, 14 });
        Alphanumeric = new SegmentMode(false, 2, new int[] { 9, 11, 13 });
        Byte = new SegmentMode(false, 4, new int[] { 8, 16, 16 });
        Kanji = new SegmentMode(false, 8, new int[] { 8, 10, 12 });
        // All-zero tables, so these two modes always report zero character count bits.
        Eci = new SegmentMode(false, 7, new int[3] { 0, 0, 0 });
        Terminator = new SegmentMode(false, 5, new int[3] { 0, 0, 0 });

        ExtMode1 = new SegmentMode(true, 1, SegmentMode.DataMatrixSizesModuleData);
        ExtMode2 = new SegmentMode(true, 2, SegmentMode.DataMatrixWidths);
        ExtMode3 = new SegmentMode(true, 3, SegmentMode.DataMatrixHeights);
        ExtMode4 = new SegmentMode(true, 4, SegmentMode.DataMatrixMargins);

        // These two get zero-filled arrays sized like the other tables, so GetCharCountTable has the
        // same length for every alternate spec.
        ExtMode7 = new SegmentMode(true, 7, new int[SegmentMode.DataMatrixSizesModuleData.Length]);
        ExtMode5 = new SegmentMode(true, 5, new int[SegmentMode.DataMatrixSizesModuleData.Length]);
    }

    internal uint GetModeBits()
    {
        return this._Width;
    }

    internal int[] GetCharCountTable()
    {
        return this._ModuleData;
    }

    /// <summary>
    /// The index is one-based for short-indicator modes: index 1 reads element 0, so valid indices
    /// are 1 to 32. Matching is by mode bits value, so ExtMode5 and ExtMode7 (bits 5 and 7) match
    /// no table and get 0.
    /// </summary>
    internal int GetCharCountBits(int index)
    {
        if (this.HasShortIndicator)
        {
            if (this.GetModeBits() == SegmentMode.ExtMode1.GetModeBits())
                return SegmentMode.DataMatrixSizesModuleData[index - 1];
            else if (this.GetModeBits() == SegmentMode.ExtMode2.GetModeBits())
                return SegmentMode.DataMatrixWidths[index - 1];
            else if (this.GetModeBits() == SegmentMode.ExtMode3.GetModeBits())
                return SegmentMode.DataMatrixHeights[index - 1];
            else if (this.GetModeBits() == SegmentMode.ExtMode4.GetModeBits())
                return SegmentMode.DataMatrixMargins[index - 1];

            return 0;
        }

        // (index + 7) / 17 buckets the index into three ranges: 1 to 9 gives entry 0, 10 to 26
        // gives entry 1, and 27 to 43 gives entry 2. For example, Byte at index 10 computes 17 /
        // 17 = 1 and returns 16.
        return this.GetCharCountTable()[(index + 7) / 17];
    }
}
