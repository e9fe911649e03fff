/// <summary>
/// Stores a double as a fixed-point number with five decimals in a four-byte record and restores it
/// from such a record.
/// </summary>
internal sealed class TimeEntry : ValueKey
{
    public static readonly string KeyName = StringTable.buo(-1373901318);

    private double number;

    public TimeEntry(ReaderContext context) : base(KeyName, context)
    {
    }

    public override SerializableItem.ItemKind GetKind()
    {
        return SerializableItem.ItemKind.Number;
    }

    public override DataBuffer GetRecord()
    {
        DataBuffer buffer = ToRecord(4, true);
        // Adding 0.5 before the truncating cast rounds positive values: 1.234567 becomes 123457,
        // which reads back as 1.23457, while -1.5 becomes -149999. Values that exceed int range
        // after scaling do not round-trip.
        BinaryCodec.WriteInt32((int)(number * 100000d + 0.5), buffer.Data, 0);
        return buffer;
    }

    public override void LoadRecord(DataBuffer buffer)
    {
        if (buffer.Length != 4)
            throw new DataException(StringTable.Get(-1373902213) + (buffer == null ? null : buffer.ToString()));

        int scaled = BinaryCodec.ReadInt32(buffer.Data, 0);
        number = scaled / 100000d;
    }

    public override void CopyFrom(SerializableItem item)
    {
        number = ((TimeEntry)item).number;
    }

    public double GetNumber()
    {
        return number;
    }

    public void SetNumber(double value)
    {
        number = value;
    }
}
