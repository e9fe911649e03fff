/*
 * Holds a list of integers stored as consecutive 2-byte fields, and only accepts or produces them
 * when the reader context is indexed. LoadRecord fills the list from a record's bytes, GetRecord
 * writes it back in the same layout, and CopyFrom gives this entry its own copy of another entry's
 * list.
 */
using System;


///<summary>
/// Represents a list of 16-bit values
///</summary>
internal sealed class ShortEntry : ValueKey
{

    public static readonly string KeyName = StringTable.buo(-1373901486);

    private int[] _values = new int[0];

    public ShortEntry(ReaderContext context) : base(KeyName, context)
    {
    }

    public override SerializableItem.ItemKind GetKind()
    {
        return SerializableItem.ItemKind.Short;
    }

    public override DataBuffer GetRecord()
    {
        DataBuffer msgbytes = null;

        // Writing, like loading, throws unless the context is indexed.
        if (!Context.IsIndexed)
        {
            throw new DataException(StringTable.buo(-1373902232));
        }

        // each value being 2 bytes
        msgbytes = ToRecord(_values.Length * 2, true);

        for (int i = 0; i < _values.Length; i++)
        {
            BinaryCodec.WriteInt2(_values[i], msgbytes.Data, i * 2);
        }

        return msgbytes;
    }

    public override void LoadRecord(DataBuffer mp)
    {
        if (!Context.IsIndexed)
        {
            throw new DataException(StringTable.buo(-1373902232));
        }

        // An odd trailing byte is ignored, so a 7-byte record yields 3 values.
        int valueCount = mp.Data.Length / 2;
        _values = new int[valueCount];

        for (int i = 0; i < _values.Length; i++)
        {
            _values[i] = BinaryCodec.ReadInt2(mp.Data, i * 2);
        }
    }
    /// <summary>
    /// Allocates a new array so the two entries never share storage.
    /// </summary>
    public override void CopyFrom(SerializableItem item)
    {
        ShortEntry source = (ShortEntry)item;
        _values = new int[source._values.Length];
        System.Array.Copy(source._values, 0, this._values, 0, source._values.Length);
    }

    public int[] GetValues()
    {
        return _values;
    }

    /// <summary>
    /// Keeps the caller's array itself, so later changes to it show up here; GetValues likewise
    /// hands out the internal array.
    /// </summary>
    public void SetValues(int[] value)
    {
        _values = value;
    }
}
