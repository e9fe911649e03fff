/// <summary>
/// Holds one byte under a fixed key and turns it into a one-byte record and back: GetRecord asks
/// the base ToRecord for a length-one buffer and writes the byte at index zero, and LoadRecord
/// throws unless the record length is exactly one. CopyFrom casts its argument, so it needs another
/// ByteSerializer.
/// </summary>
internal sealed class ByteSerializer : ValueKey
{
	public static readonly string KeyName = StringTable.buo(-1373901453);

	private byte value;

	public ByteSerializer(ReaderContext context) : base(KeyName, context)
	{
	}

	public byte GetValue()
	{
		return this.value;
	}

	public void SetValue(byte e)
	{
		this.value = e;
	}

	public override SerializableItem.ItemKind GetKind()
	{
		return SerializableItem.ItemKind.Byte;
	}

	public override DataBuffer GetRecord()
	{
		DataBuffer buffer = this.ToRecord(1, true);
		buffer.Data[0] = this.GetValue();
		return buffer;
	}

	public override void LoadRecord(DataBuffer e)
	{
		if (e.Length != 1)
		{
			throw new DataException(StringTable.buo(-1373901953) + e);
		}
		this.SetValue(e.Data[0]);
	}

	public override void CopyFrom(SerializableItem e)
	{
		ByteSerializer other = (ByteSerializer)e;
		this.SetValue(other.GetValue());
	}
}
