/*
 * Declares two private static integer arrays, which stay null until assigned.
 */
using SkiaSharp;

internal sealed partial class NumberTables
{
    private static int[] firstTable;

    private static int[] secondTable;
}
