///<summary>
/// Represents brightness, opacity and color channel values
///</summary>
internal sealed class FloatEntry : ValueKey
{
    public static readonly string KeyName = StringTable.buo(-1373901384);

    public FloatEntry(ReaderContext context) : base(KeyName, context)
    {
    }

    private int brightness;

    private int opacity;

    private int red;

    private int green;

    private int blue;

    public override SerializableItem.ItemKind GetKind()
    {
        return SerializableItem.ItemKind.Float;
    }

    /// <summary>
    /// Expects the exact layout that GetRecordLength predicts. Grayscale puts brightness at byte 0
    /// and opacity at byte 1. Color puts red, green and blue at bytes 0 to 2 and opacity at byte 3.
    /// Opacity is only read when the context has alpha.
    /// </summary>
    public override void LoadRecord(DataBuffer mp)
    {
        // A record of the wrong size is rejected before any field changes, so a 3-byte color
        // record fails when alpha is expected.
        if (mp.Length != GetRecordLength())
        {

            throw new DataException(StringTable.buo(-1373901953) + mp);
        }

        if (Context.IsGrayscale)
        {
            SetBrightness(BinaryCodec.ReadInt1(mp.Data, 0));
            if (Context.HasAlpha)
            {
                SetOpacity(BinaryCodec.ReadInt1(mp.Data, 1));
            }
        }
        else
        {
            SetRed(BinaryCodec.ReadInt1(mp.Data, 0));
            SetGreen(BinaryCodec.ReadInt1(mp.Data, 1));
            SetBlue(BinaryCodec.ReadInt1(mp.Data, 2));
            if (Context.HasAlpha)
            {
                SetOpacity(BinaryCodec.ReadInt1(mp.Data, 3));
            }
        }
    }

    /// <summary>
    /// Writes the same layout that LoadRecord reads. Each value is cast to byte and keeps only its
    /// low 8 bits, so 300 is written as 44.
    /// </summary>
    public override DataBuffer GetRecord()
    {
        DataBuffer msgbytes = null;

        msgbytes = ToRecord(GetRecordLength(), true);

        if (Context.IsGrayscale)
        {
            msgbytes.Data[0] = (byte)GetBrightness();
            if (Context.HasAlpha)
            {
                msgbytes.Data[1] = (byte)GetOpacity();
            }
        }
        else
        {
            msgbytes.Data[0] = (byte)GetRed();
            msgbytes.Data[1] = (byte)GetGreen();
            msgbytes.Data[2] = (byte)GetBlue();
            if (Context.HasAlpha)
            {
                msgbytes.Data[3] = (byte)GetOpacity();
            }
        }

        return msgbytes;
    }

    /// <summary>
    /// All five fields are copied whatever the context mode, so values unused by the current layout
    /// carry over too. An item that is not a FloatEntry makes the cast throw.
    /// </summary>
    public override void CopyFrom(SerializableItem item)
    {
        FloatEntry source = (FloatEntry)item;
        SetBrightness(source.GetBrightness());
        SetRed(source.GetRed());
        SetGreen(source.GetGreen());
        SetBlue(source.GetBlue());

        SetOpacity(source.GetOpacity());
    }

    public int GetBrightness()
    {
        return brightness;
    }

    public void SetBrightness(int value)
    {
        brightness = value;
    }

    public int GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(int value)
    {
        opacity = value;
    }

    public int GetRed()
    {
        return red;
    }

    public void SetRed(int value)
    {
        red = value;
    }

    public int GetGreen()
    {
        return green;
    }

    public void SetGreen(int value)
    {
        green = value;
    }

    public int GetBlue()
    {
        return blue;
    }

    public void SetBlue(int value)
    {
        blue = value;
    }

    /// <summary>
    /// Gives 1 byte for grayscale or 3 for color, plus 1 for alpha, so the result is between 1 and
    /// 4; grayscale with alpha gives 2.
    /// </summary>
    private int GetRecordLength()
    {
        int headerLength = Context.IsGrayscale ? 1 : 3;
        if (Context.HasAlpha)
        {
            headerLength += 1;
        }

        return headerLength;
    }
}
