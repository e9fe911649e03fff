using System;
using System.IO;

// The chunk kinds that SerializableItem's registry names and no file holds. Each keeps its
// record's bytes, so a chunk read from one image is written to another unchanged; the palette
// (DateEntry) also gives its colours.

/// <summary>
/// A chunk kept as its bytes.
/// </summary>
internal abstract class RawEntry : ValueKey
{
    /// <summary>
    /// Starts empty, so a chunk that never loaded a record writes a zero-length record.
    /// </summary>
    private byte[] data = new byte[0];

    protected RawEntry(string name, ReaderContext context) : base(name, context)
    {
    }

    /// <summary>
    /// Returns the live array, not a copy, so changing it changes what GetRecord writes.
    /// </summary>
    internal byte[] GetData() { return data; }

    public override SerializableItem.ItemKind GetKind()
    {
        return SerializableItem.ItemKind.Tertiary;
    }

    public override DataBuffer GetRecord()
    {
        // The record is sized to the data and the bytes are copied in, so the record does not
        // share this chunk's array.
        DataBuffer record = ToRecord(data.Length, true);
        Array.Copy(data, record.Data, data.Length);
        return record;
    }

    public override void LoadRecord(DataBuffer record)
    {
        // Only the first record.Length bytes are kept, even if record.Data is longer.
        data = new byte[record.Length];
        Array.Copy(record.Data, data, record.Length);
    }

    public override void CopyFrom(SerializableItem item)
    {
        // Cloned so the two chunks never share one array; an item that is not a RawEntry throws
        // InvalidCastException.
        data = (byte[])((RawEntry)item).data.Clone();
    }
}

/// <summary>
/// A chunk of a kind not in the registry.
/// </summary>
internal sealed class FallbackEntry : RawEntry
{
    public FallbackEntry(string name, ReaderContext context) : base(name, context)
    {
    }

    /// <summary>
    /// Builds a chunk of an unknown kind straight from a record that has been read.
    /// </summary>
    internal FallbackEntry(string name, ReaderContext context, DataBuffer record) : base(name, context)
    {
        LoadRecord(record);
    }
}

/// <summary>
/// The palette: three bytes (red, green, blue) per entry.
/// </summary>
internal sealed class DateEntry : ValueKey
{
    public static readonly string KeyName = StringTable.buo(-1373958396);
    private int count;
    private int[] entries = new int[0];

    public DateEntry(ReaderContext context) : this(KeyName, context)
    {
    }

    private DateEntry(string name, ReaderContext context) : base(name, context)
    {
    }

    internal static DateEntry FromBytes(ReaderContext context, DataBuffer record)
    {
        // Keeps the record's own type name rather than KeyName, so the name that was read is the
        // one written back.
        DateEntry palette = new DateEntry(record.TypeName, context);
        palette.LoadRecord(record);
        return palette;
    }

    public void SetCount(int value)
    {
        // Replaces every entry with zero, so call this before SetEntry.
        count = value;
        entries = new int[value];
    }

    public int GetCount() { return count; }

    public void SetEntry(int index, int red, int green, int blue)
    {
        // Packed as 0xRRGGBB, so red 0x12, green 0x34, blue 0x56 gives 0x123456; a component above
        // 255 would spill into its neighbour.
        entries[index] = red << 16 | green << 8 | blue;
    }

    public int GetEntry(int index) { return entries[index]; }

    public override SerializableItem.ItemKind GetKind()
    {
        return SerializableItem.ItemKind.Primary;
    }

    public override DataBuffer GetRecord()
    {
        // Three bytes per entry; each cast to byte keeps only the low eight bits of the shifted
        // value.
        DataBuffer record = ToRecord(count * 3, true);
        for (int i = 0; i < count; i++)
        {
            record.Data[3 * i] = (byte)(entries[i] >> 16);
            record.Data[3 * i + 1] = (byte)(entries[i] >> 8);
            record.Data[3 * i + 2] = (byte)entries[i];
        }
        return record;
    }

    public override void LoadRecord(DataBuffer record)
    {
        // A length that is not a multiple of three drops the trailing bytes, so 10 bytes give 3
        // entries.
        SetCount(record.Length / 3);
        for (int i = 0; i < count; i++)
            SetEntry(i, record.Data[3 * i], record.Data[3 * i + 1], record.Data[3 * i + 2]);
    }

    public override void CopyFrom(SerializableItem item)
    {
        DateEntry other = (DateEntry)item;
        count = other.count;
        entries = (int[])other.entries.Clone();
    }
}

/// <summary>
/// A text chunk: keyword, a zero byte, then the text.
/// </summary>
internal abstract class LeafNode : RawEntry
{
    protected LeafNode(string name, ReaderContext context) : base(name, context)
    {
    }

    /// <summary>
    /// The keyword.
    /// </summary>
    internal string GetKey()
    {
        byte[] data = GetData();
        // If there is no zero byte, the whole data is taken as the keyword.
        int end = SourceComparer.IndexOfZero(data);
        return SourceComparer.ToText(data, 0, end < 0 ? data.Length : end);
    }
}

/// <summary>
/// A suggested palette: its name, a zero byte, then the entries.
/// </summary>
internal sealed class ByteEntry : RawEntry
{
    public ByteEntry(ReaderContext context) : base(StringTable.buo(-1373901479), context)
    {
    }

    internal string GetPaletteName()
    {
        byte[] data = GetData();
        // If there is no zero byte, the whole data is taken as the name.
        int end = SourceComparer.IndexOfZero(data);
        return SourceComparer.ToText(data, 0, end < 0 ? data.Length : end);
    }
}

internal sealed class TextEntry : RawEntry { public TextEntry(ReaderContext context) : base(StringTable.buo(-1373958349), context) { } }
internal sealed class BoolEntry : RawEntry { public BoolEntry(ReaderContext context) : base(StringTable.buo(-1373958338), context) { } }
internal sealed class ListEntry : LeafNode { public ListEntry(ReaderContext context) : base(StringTable.buo(-1373901778), context) { } }
internal sealed class MapEntry : LeafNode { public MapEntry(ReaderContext context) : base(StringTable.buo(-1373901355), context) { } }
internal sealed class BlobEntry : LeafNode { public BlobEntry(ReaderContext context) : base(StringTable.buo(-1373901376), context) { } }
internal sealed class StringEntry : RawEntry { public StringEntry(ReaderContext context) : base(StringTable.buo(-1373901361), context) { } }
internal sealed class GuidEntry : RawEntry { public GuidEntry(ReaderContext context) : base(StringTable.buo(-1373901343), context) { } }
internal sealed class RefEntry : RawEntry { public RefEntry(ReaderContext context) : base(StringTable.buo(-1373901332), context) { } }
internal sealed class DecimalEntry : RawEntry { public DecimalEntry(ReaderContext context) : base(StringTable.buo(-1373901413), context) { } }
internal sealed class ArrayEntry : RawEntry { public ArrayEntry(ReaderContext context) : base(StringTable.buo(-1373901434), context) { } }
internal sealed class ObjectEntry : RawEntry { public ObjectEntry(ReaderContext context) : base(StringTable.buo(-1373901427), context) { } }
internal sealed class IntEntry : RawEntry { public IntEntry(ReaderContext context) : base(StringTable.buo(-1373901401), context) { } }
internal sealed class LongEntry : RawEntry { public LongEntry(ReaderContext context) : base(StringTable.buo(-1373901500), context) { } }
