// The other half of the Code 16K encoder (Code16kBarcode.cs): its tables, as the printing
// library's twin (part 007) writes them.
internal sealed partial class Code16kBarcode
{
    /// <summary>
    /// Symbol characters are the Code 128 patterns. Mode 0 takes characters 0 to 95 (values 0 to
    /// 63 are 32 to 95, 64 to 95 are 0 to 31), mode 1 characters 32 to 127, mode 2 digit pairs;
    /// values for no character hold -1. Row n (from 0) starts with start/stop pattern n mod 8 and
    /// stops with pattern n for the first eight rows, (n + 4) mod 8 for the others.
    /// </summary>
    private void InitCode16kBarcode()
    {
        string[] startStopPatterns = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };
        int[] rowStarts = { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 };
        int[] rowStops = { 0, 1, 2, 3, 4, 5, 6, 7, 4, 5, 6, 7, 0, 1, 2, 3 };

        _barcodeValues = new Code128Barcode().GetBarPatterns();
        _code0Set = new int[103];
        _code1Set = new int[103];
        _code2Set = new int[103];
        for (int value = 0; value < 103; value++)
        {
            _code0Set[value] = value < 64 ? value + 32 : (value < 96 ? value - 64 : -1);
            _code1Set[value] = value < 96 ? value + 32 : -1;
            _code2Set[value] = value < 100 ? value : -1;
        }

        _checkSums = new string[16];
        _secDivs = new string[16];
        for (int row = 0; row < 16; row++)
        {
            _checkSums[row] = startStopPatterns[rowStarts[row]];
            _secDivs[row] = startStopPatterns[rowStops[row]];
        }
    }
}
