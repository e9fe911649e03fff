internal abstract partial class PageElement
{
    /// <summary>
    /// The owner that hands out object numbers and keeps the records.
    /// </summary>
    internal TraceWriter Printer;
    protected int objectNumber;
    private byte[] _data;

    internal PageElement(byte[] data, int number)
    {
        _data = data;
        objectNumber = number;
    }

    internal int GetObjectNumber()
    {
        return objectNumber;
    }

    internal void SetObjectNumber(int number)
    {
        objectNumber = number;
    }

    internal string GetReference()
    {
        return objectNumber.ToString() + StringResolver.GetString(207418718);
    }

    /// <summary>
    /// PageTable looks records up by this same number-plus-suffix text.
    /// </summary>
    internal string GetObjectHeader()
    {
        return objectNumber.ToString() + StringResolver.GetString(207417821);
    }

    /// <summary>
    /// The base writes nothing and reports zero bytes.
    /// </summary>
    internal virtual int WriteContent(System.IO.Stream output)
    {
        return 0;
    }

    /// <summary>
    /// Fields are copied as they are, so the copy shares Printer and the data array.
    /// </summary>
    internal PageElement ShallowCopy()
    {
        return MemberwiseClone() as PageElement;
    }
}
