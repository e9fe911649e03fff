/*
 * Wraps a label error with an integer code that is folded into the message text through a shared
 * format string and carried through runtime serialization under one resource-string key.
 */
using Neodynamic.SDK.Printing;
[System.Serializable]
class CodedException : LabelException {
    int errorCode;
    /// <summary>
    /// Leaves errorCode at 0.
    /// </summary>
    public CodedException () {
    }
    public CodedException (string message, int code) : base(string.Format(StringTable.EncodedText16, message, code)) {
        SetErrorCode(code);
    }
    protected CodedException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        // The key must match the one GetObjectData writes; GetInt32 throws SerializationException
        // when the stored data lacks it.
        SetErrorCode(info.GetInt32(ResourceStrings2.GetString(1460770414)));
    }
    public int ErrorCode () {
        return errorCode;
    }
    void SetErrorCode (int code) {
        errorCode = code;
    }
[System.Security.Permissions.SecurityPermission (System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
         public override void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        info.AddValue(ResourceStrings2.GetString(1460770414), ErrorCode());
        base.GetObjectData(info, context);
    }
}
