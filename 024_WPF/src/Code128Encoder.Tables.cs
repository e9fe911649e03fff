// The other half of the Code 128 encoder (Code128Encoder.cs): its pattern and code set tables.
internal partial class Code128Encoder
{
    /// <summary>
    /// The symbol patterns are the Code 128 patterns the Codablock F encoder holds. Each code set
    /// table gives, for each symbol value, the character it encodes: in set A values 0 to 63 are
    /// characters 32 to 95 and 64 to 95 the control characters 0 to 31, in set B values 0 to 95
    /// are characters 32 to 127, in set C the value is the digit pair; FNC1 to FNC4 are the
    /// characters 300 to 303. Values that stand for no character hold their own negative, so a
    /// check value looked up in a table and back keeps its value.
    /// </summary>
    private void LoadTables()
    {
        modulePatterns = new Code128Barcode().GetBarPatterns();
        codeSetATable = new int[107];
        codeSetBTable = new int[107];
        codeSetCTable = new int[107];
        for (int value = 0; value < 107; value++)
        {
            codeSetATable[value] = value < 64 ? value + 32 : (value < 96 ? value - 64 : -value - 1);
            codeSetBTable[value] = value < 96 ? value + 32 : -value - 1;
            codeSetCTable[value] = value < 100 ? value : -value - 1;
        }

        codeSetATable[96] = codeSetBTable[96] = 302;
        codeSetATable[97] = codeSetBTable[97] = 301;
        codeSetATable[101] = 303;
        codeSetBTable[100] = 303;
        codeSetATable[102] = codeSetBTable[102] = codeSetCTable[102] = 300;
    }
}
