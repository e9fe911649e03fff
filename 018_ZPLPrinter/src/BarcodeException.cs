/*
 * Defines an exception that carries an integer code and, when built from the code alone, takes its
 * message from a static table keyed by that code.
 */
using System.Collections.Generic;

internal sealed class BarcodeException : System.Exception
{
    private int code;

    /// <summary>
    /// Filled once by the static constructor and shared by every instance; GetErrorMessages returns
    /// this same dictionary, so callers can change it.
    /// </summary>
    private static Dictionary<int, string> errorMessages;

    /// <summary>
    /// The message is looked up before the code is stored; a code missing from the table makes the
    /// Dictionary indexer throw KeyNotFoundException instead of creating this exception.
    /// </summary>
    public BarcodeException(int code) : base(GetErrorMessages()[code])
    {
        this.code = code;
    }

    /// <summary>
    /// Skips the table, so any code, listed or not, can be paired with a custom message.
    /// </summary>
    public BarcodeException(int code, string message) : base(message)
    {
        this.code = code;
    }

    static BarcodeException()
    {
        errorMessages = new Dictionary<int, string>();
        errorMessages.Add(10000, StringTable.buo(-1373937498));
        errorMessages.Add(11000, StringTable.buo(-1373937550));
        errorMessages.Add(11001, StringTable.buo(-1373937632));
        errorMessages.Add(11002, StringTable.buo(-1373937180));
        errorMessages.Add(12000, StringTable.buo(-1373937237));
        errorMessages.Add(13000, StringTable.buo(-1373937311));
        errorMessages.Add(14000, StringTable.buo(-1373937397));
        errorMessages.Add(14001, StringTable.buo(-1373937964));
        errorMessages.Add(14002, StringTable.buo(-1373937973));
        errorMessages.Add(14003, StringTable.buo(-1373937999));
        errorMessages.Add(14004, StringTable.buo(-1373938051));
        errorMessages.Add(14005, StringTable.buo(-1373938117));
        errorMessages.Add(14006, StringTable.buo(-1373937724));
        errorMessages.Add(15000, StringTable.buo(-1373937729));
        errorMessages.Add(16000, StringTable.buo(-1373937813));
        errorMessages.Add(20000, StringTable.buo(-1373937912));
        errorMessages.Add(17000, StringTable.buo(-1373938508));
    }

    public int GetCode()
    {
        return code;
    }

    public void SetCode(int code)
    {
        this.code = code;
    }

    public static System.Collections.Generic.Dictionary<int, string> GetErrorMessages()
    {
        return errorMessages;
    }
}
