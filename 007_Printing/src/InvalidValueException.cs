/*
 * Exception that carries the rejected value and the name of the property it was meant for, plus a
 * numeric code passed to CodedException. Both strings appear in the formatted message and survive
 * serialization: GetObjectData writes them under two keys, and the protected constructor reads the
 * same keys back.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class InvalidValueException : CodedException
{
    public InvalidValueException(string value, string propertyName, int code)
        : base(string.Format(ResourceStrings2.GetString(1460770506), value, propertyName), code)
    {
        SetPropertyName(propertyName);
        SetPropertyValue(value);
    }

    protected InvalidValueException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // These keys must match the ones GetObjectData writes, because GetString throws when a key
        // is absent.
        SetPropertyName(info.GetString(ResourceStrings2.GetString(1460770436)));
        SetPropertyValue(info.GetString(ResourceStrings2.GetString(1460770449)));
    }
    public string PropertyName()
    {
        return propertyName;
    }
    private void SetPropertyName(string val)
    {
        propertyName = val;
    }
    public string PropertyValue()
    {
        return propertyValue;
    }
    private void SetPropertyValue(string val)
    {
        propertyValue = val;
    }
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(ResourceStrings2.GetString(1460770449), PropertyValue());
        info.AddValue(ResourceStrings2.GetString(1460770436), PropertyName());
        base.GetObjectData(info, context);
    }

    private string propertyName;
    private string propertyValue;
}
