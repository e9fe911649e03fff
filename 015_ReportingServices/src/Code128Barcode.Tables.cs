/// <summary>
/// The Code 128 tables the encoder reads (InitTables is called by the constructor): the bar and
/// space widths of symbol values 0..106 (as in part 007's Code128Barcode3), and, for code sets A,
/// B and C, the character each symbol value stands for (-1 for the set's own function values).
/// FNC1..FNC4 are the characters 300..303.
/// </summary>
internal partial class Code128Barcode
{
    /// <summary>The bar and space widths of symbol values 0..106 (Code 16K reads them too).</summary>
    internal string[] GetPatternTable()
    {
        return _code128Table;
    }

    private void InitTables()
    {
        _code128Table = new string[] {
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

        _Code128Atable = new int[106];
        _Code128Btable = new int[106];
        _Code128Ctable = new int[106];
        for (int value = 0; value < 106; value++)
        {
            _Code128Atable[value] = value < 64 ? value + 32 : (value < 96 ? value - 64 : -1);
            _Code128Btable[value] = value < 96 ? value + 32 : -1;
            _Code128Ctable[value] = -1;
        }
        _Code128Atable[96] = 302;
        _Code128Atable[97] = 301;
        _Code128Atable[101] = 303;
        _Code128Atable[102] = 300;
        _Code128Btable[96] = 302;
        _Code128Btable[97] = 301;
        _Code128Btable[100] = 303;
        _Code128Btable[102] = 300;
        _Code128Ctable[102] = 300;
    }
}
