/*
 * An exception that keeps the reason it was built with, formats that reason into its message, and
 * carries it through serialization, so GetKey returns the same value after a round trip.
 */
using System;

[Serializable]
internal sealed class KeyedException : CodedException
{
    private string errorCause;

    public KeyedException(string reason, int errorCode) : base(string.Format(ResourceStrings2.GetString(1460770627), reason), errorCode)
    {
        this.setErrorCause(reason);
    }

    private KeyedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
        // Reads the reason under the same looked-up name that GetObjectData writes; if the two
        // names differ, GetString throws because the entry is missing.
        this.setErrorCause(info.GetString(ResourceStrings2.GetString(1460770615)));
    }

    public string GetKey()
    {
        return this.errorCause;
    }

    private void setErrorCause(string reason)
    {
        this.errorCause = reason;
    }

    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(ResourceStrings2.GetString(1460770615), this.GetKey());
        base.GetObjectData(info, context);
    }
}
