/*
 * Holds seven integer header values and converts them to and from a fixed 13-byte record. Unit and
 * flags are written as 4-byte integers through BinaryCodec, followed by channel, rate, depth,
 * offset and size as one byte each. LoadRecord reads the fields in the same order that GetRecord
 * writes them.
 */
using System.IO;

internal sealed class NumberEntry : ValueKey
{
    public static readonly string KeyName = StringTable.buo(-1373958375);

    public NumberEntry(ReaderContext context) : base(KeyName, context)
    {
    }

    private int unit;
    private int flags;
    private int channel;
    private int rate;
    private int depth;
    private int offset;
    private int size;

    public int GetUnit()
    {
        return unit;
    }

    public void SetUnit(int value)
    {
        unit = value;
    }

    public int GetFlags()
    {
        return flags;
    }

    public void SetFlags(int value)
    {
        flags = value;
    }

    public int GetChannel()
    {
        return channel;
    }

    public void SetChannel(int value)
    {
        channel = value;
    }

    public int GetRate()
    {
        return rate;
    }

    public void SetRate(int value)
    {
        rate = value;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int value)
    {
        depth = value;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetSize()
    {
        return size;
    }

    public void SetSize(int value)
    {
        size = value;
    }

    public override SerializableItem.ItemKind GetKind()
    {
        return SerializableItem.ItemKind.Header;
    }

    public override DataBuffer GetRecord()
    {
        // Each byte field keeps only its low 8 bits, so 300 is stored as 44 and -1 as 255.
        DataBuffer buffer = new DataBuffer(13, KeyName, true);
        int position = 0;
        BinaryCodec.WriteInt32(GetUnit(), buffer.Data, position);
        position += 4;
        BinaryCodec.WriteInt32(GetFlags(), buffer.Data, position);
        position += 4;
        buffer.Data[position++] = (byte)GetChannel();
        buffer.Data[position++] = (byte)GetRate();
        buffer.Data[position++] = (byte)GetDepth();
        buffer.Data[position++] = (byte)GetOffset();
        buffer.Data[position++] = (byte)GetSize();
        return buffer;
    }

    /// <summary>
    /// Any buffer length other than 13 is rejected before reading; single-byte fields come back
    /// unsigned, from 0 to 255.
    /// </summary>
    public override void LoadRecord(DataBuffer buffer)
    {
        if (buffer.Length != 13)
        {
            throw new DataException(StringTable.Get(-1373901886) + buffer.Length.ToString());
        }
        MemoryStream stream = buffer.ToMemoryStream();
        SetUnit(BinaryCodec.ReadInt32(stream));
        SetFlags(BinaryCodec.ReadInt32(stream));
        SetChannel(BinaryCodec.ReadUnsignedByte(stream));
        SetRate(BinaryCodec.ReadUnsignedByte(stream));
        SetDepth(BinaryCodec.ReadUnsignedByte(stream));
        SetOffset(BinaryCodec.ReadUnsignedByte(stream));
        SetSize(BinaryCodec.ReadUnsignedByte(stream));
    }

    /// <summary>
    /// Copies all seven fields; an item of another type makes the cast throw InvalidCastException.
    /// </summary>
    public override void CopyFrom(SerializableItem item)
    {
        NumberEntry other = (NumberEntry)item;
        SetUnit(other.GetUnit());
        SetFlags(other.GetFlags());
        SetChannel(other.GetChannel());
        SetRate(other.GetRate());
        SetDepth(other.GetDepth());
        SetOffset(other.GetOffset());
        SetSize(other.GetSize());
    }
}
