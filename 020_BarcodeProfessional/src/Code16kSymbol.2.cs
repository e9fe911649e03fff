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
        this.symbolPatterns = new string[] {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };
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
