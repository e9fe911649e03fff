/// <summary>
/// The other half of the Code 128 encoder: its tables. code128_charSet holds the bar/space widths
/// of symbol values 0 to 105 and the stop pattern (the same table as part 007's stacked Code 128);
/// the set tables give, for each symbol value, the character it stands for in that set (A: ASCII
/// 32-95 then 0-31, B: ASCII 32-127, C: the pairs 00-99), with FNC1 as character 200.
/// </summary>
internal partial class Code128Barcode
{
    /// <summary>The 107 symbol patterns (bar and space widths); Code 16K draws them too.</summary>
    internal static readonly string[] Code128Patterns = new string[] {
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

    private void InitializeTables()
    {
        code128_charSet = Code128Patterns;
        code128_tableA = new int[103];
        code128_tableB = new int[103];
        code128_tableC = new int[103];
        for (int value = 0; value < 103; value++)
        {
            code128_tableA[value] = value < 64 ? value + 32 : (value < 96 ? value - 64 : -1);
            code128_tableB[value] = value < 96 ? value + 32 : -1;
            code128_tableC[value] = value < 100 ? value : -1;
        }
        code128_tableA[102] = code128_tableB[102] = code128_tableC[102] = 200;
    }
}
