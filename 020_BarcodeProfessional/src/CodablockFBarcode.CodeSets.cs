/// <summary>
/// The other half of the Codablock F encoder: the Code 128 sets a row can be in and the classes
/// of input characters that decide between them.
/// </summary>
internal partial class CodablockFBarcode
{
    private enum CodeSet
    {
        A,
        B,
        C
    }

    private enum CharClass
    {
        Common,
        ControlChar,
        Digit,
        LowerCase
    }
}
