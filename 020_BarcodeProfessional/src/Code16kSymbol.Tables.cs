/// <summary>
/// The other half of the Code 16K encoder: its tables (EN 12323). The symbol characters are the
/// Code 128 ones (values 0 to 106); mode 0 reads characters as in Code 128 set A, mode 1 as in
/// set B and mode 2 as digit pairs; each of the 16 rows starts and stops with one of eight
/// row patterns.
/// </summary>
internal sealed partial class Code16kSymbol
{
    private void InitializeTables()
    {
        this.symbolPatterns = Code128Barcode.Code128Patterns;
        this.mode0Values = new int[96];
        this.mode1Values = new int[96];
        this.mode2Values = new int[100];
        for (int value = 0; value < 100; value++)
        {
            if (value < 96)
            {
                this.mode0Values[value] = value < 64 ? value + 32 : value - 64;
                this.mode1Values[value] = value + 32;
            }
            this.mode2Values[value] = value;
        }
        string[] rowPatterns = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };
        int[] stopIndex = { 0, 1, 2, 3, 4, 5, 6, 7, 4, 5, 6, 7, 0, 1, 2, 3 };
        this.startPatterns = new string[16];
        this.stopPatterns = new string[16];
        for (int row = 0; row < 16; row++)
        {
            this.startPatterns[row] = rowPatterns[row % 8];
            this.stopPatterns[row] = rowPatterns[stopIndex[row]];
        }
    }
}
