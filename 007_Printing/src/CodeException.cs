/*
 * Exception that carries a barcode type string: the message formats that string into a resource
 * template, the number goes to CodedException, and the type is kept as the detail. Serialization
 * writes the detail under a resource key, and the protected constructor reads it back from that
 * same key.
 */
using System.Runtime.Serialization;
using System.Security.Permissions;

[System.Serializable]
internal sealed class CodeException : CodedException
{
    public CodeException(string barcodeType, int num) : base(string.Format(ResourceStrings2.GetString(1460770335), barcodeType), num)
    {
        SetDetail(barcodeType);
    }

    protected CodeException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        SetDetail(info.GetString(ResourceStrings2.GetString(1460770557)));
    }

    public string GetDetail()
    {
        return detail;
    }

    private void SetDetail(string barcodeType)
    {
        detail = barcodeType;
    }

    private string detail;

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(ResourceStrings2.GetString(1460770557), GetDetail());
        base.GetObjectData(info, context);
    }
}
