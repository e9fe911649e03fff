/// <summary>
/// Holds a fixed number of equally sized codeword buffers, either int or byte arrays depending on
/// the block mode, placed at evenly spaced positions from a start offset. The constructor fixes
/// mode, compactness and buffer size once. The position helpers convert between absolute positions
/// and block indexes using offset and stride. CreateBlock wraps the buffer stored for an index in a
/// DataBlock set to that index's position.
/// </summary>
internal sealed class ErrorCorrectionBlocks
{
    private ReaderContext spec;
    private DataBlock.BlockMode mode;
    private bool compact;
    private int startOffset;
    private int count;
    private int stride;
    internal readonly int Columns;
    internal readonly int Rows;
    internal readonly int CodewordsPerBlock;
    private int[][] intBlocks;
    private byte[][] byteBlocks;

    public ErrorCorrectionBlocks(ReaderContext context, DataBlock.BlockMode blockMode, bool isCompact, int offset, int blockCount, int blockStride)
    {
        SetSpec(context);
        Columns = context.Columns;
        Rows = context.Rows;
        SetMode(blockMode);
        // Compact sizing is forced whenever the context lacks full-block support, so
        // CodewordsPerBlock below takes CompactCodewords in that case even when isCompact is
        // false.
        SetCompact(isCompact || !context.SupportsFullBlocks);
        SetStartOffset(offset);
        SetCount(blockCount);
        SetStride(blockStride);
        CodewordsPerBlock = IsCompact() ? context.CompactCodewords : context.FullCodewords;

        // Only one of the two buffer sets is allocated and the other is set to null; any mode
        // other than Integer or Byte throws.
        if (blockMode == DataBlock.BlockMode.Integer)
        {
            SetIntBlocks(new int[blockCount][]);
            for (int i = 0; i < blockCount; i++)
                GetIntBlocks()[i] = new int[CodewordsPerBlock];
            SetByteBlocks(null);
            return;
        }

        if (blockMode == DataBlock.BlockMode.Byte)
        {
            SetByteBlocks(new byte[blockCount][]);
            for (int i = 0; i < blockCount; i++)
                GetByteBlocks()[i] = new byte[CodewordsPerBlock];
            SetIntBlocks(null);
            return;
        }

        throw new ConfigurationException(StringTable.Get(-1373960496));
    }

    public ReaderContext GetSpec()
    {
        return spec;
    }

    private void SetSpec(ReaderContext value)
    {
        spec = value;
    }

    public DataBlock.BlockMode GetMode()
    {
        return mode;
    }

    private void SetMode(DataBlock.BlockMode value)
    {
        mode = value;
    }

    public bool IsCompact()
    {
        return compact;
    }

    private void SetCompact(bool value)
    {
        compact = value;
    }

    public int GetStartOffset()
    {
        return startOffset;
    }

    private void SetStartOffset(int value)
    {
        startOffset = value;
    }

    public int GetCount()
    {
        return count;
    }

    private void SetCount(int value)
    {
        count = value;
    }

    public int GetStride()
    {
        return stride;
    }

    private void SetStride(int value)
    {
        stride = value;
    }

    public int[][] GetIntBlocks()
    {
        return intBlocks;
    }

    private void SetIntBlocks(int[][] value)
    {
        intBlocks = value;
    }

    public byte[][] GetByteBlocks()
    {
        return byteBlocks;
    }

    private void SetByteBlocks(byte[][] value)
    {
        byteBlocks = value;
    }

    public int ClampedBlockIndex(int position)
    {
        // Integer division truncates toward zero. With offset 10, stride 4 and count 3, position
        // 17 gives 1, position 5 gives -1 and is clamped to 0, and position 100 gives 22 and is
        // clamped to 2. A zero stride throws DivideByZeroException.
        int index = (position - GetStartOffset()) / GetStride();
        if (index < 0)
            return 0;
        if (index >= GetCount())
            return GetCount() - 1;
        return index;
    }

    public int IndexOfPosition(int position)
    {
        position -= GetStartOffset();
        // Only exact stride multiples at or after the offset map to a block. With offset 10 and
        // stride 4, position 18 gives 2 while 17 gives -1; with count 3, position 22 gives 3 and
        // is rejected below.
        int index = position >= 0 && position % GetStride() == 0 ? position / GetStride() : -1;
        if (index >= GetCount())
            return -1;
        return index;
    }

    public int PositionOf(int index)
    {
        return index * GetStride() + GetStartOffset();
    }

    public DataBlock CreateBlock(int index)
    {
        if (index < 0 || index >= GetCount())
            throw new DataException(StringTable.Get(-1373960572) + index.ToString() + StringTable.Get(-1373960521) + GetCount().ToString());

        DataBlock block = GetMode() == DataBlock.BlockMode.Integer
            ? new DataBlock(GetSpec(), GetMode(), IsCompact(), GetIntBlocks()[index], null)
            : new DataBlock(GetSpec(), GetMode(), IsCompact(), null, GetByteBlocks()[index]);
        block.SetPosition(PositionOf(index));
        return block;
    }
}
