using System;
using System.Reflection;

/// <summary>
/// The PDF417 symbol characters (ISO/IEC 15438): bar/space widths of the codewords 0..928 in the
/// clusters 0, 3 and 6, as Pdf417Barcode.ClusterTables holds them (copied from part 007). Every
/// part declares this table and none fills it; ZXing.Net holds it as the list of all symbol
/// characters (17 modules each, in PDF417Common) and the codeword of each, and it is read from
/// there.
/// </summary>
internal static class Pdf417SymbolTable
{
    internal static int[][] Create()
    {
        Type common = typeof(ZXing.BarcodeFormat).Assembly.GetType("ZXing.PDF417.PDF417Common", true);
        int[] symbols = (int[])common.GetField("SYMBOL_TABLE").GetValue(null);
        MethodInfo getCodeword = common.GetMethod("getCodeword");
        int[][] clusters = { new int[929], new int[929], new int[929] };
        foreach (int symbol in symbols)
        {
            // Modules from the first (bit 16, a bar) on; a change of colour starts the next element.
            int[] widths = new int[8];
            int element = 0;
            for (int bit = 16; bit >= 0; bit--)
            {
                if (bit < 16 && ((symbol >> bit) & 1) != ((symbol >> (bit + 1)) & 1))
                {
                    element++;
                }
                widths[element]++;
            }
            int pattern = 0;
            foreach (int width in widths)
            {
                pattern = pattern * 10 + width;
            }
            // The cluster number is (b1 - b2 + b3 - b4 + 9) mod 9 over the bar widths: 0, 3 or 6.
            int cluster = (widths[0] - widths[2] + widths[4] - widths[6] + 9) % 9;
            clusters[cluster / 3][(int)getCodeword.Invoke(null, new object[] { (long)symbol })] = pattern;
        }
        return clusters;
    }
}
