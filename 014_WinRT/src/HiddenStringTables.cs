// Hidden-string lookup (see README). Part 014 reads its texts, validation patterns and bar
// pattern tables through ResourceStrings.GetString(id), whose decoder and data are not in the
// sources; nothing is decoded, so this lookup stands in for it and throws
// NotSupportedException naming the missing table.

internal static class ResourceStrings
{
    /// <summary>
    /// Part 014's string table (ids about 1721.50M-1721.53M); the code ported from part 001
    /// (TextBarcodeBase, Code16kBarcode) reads part 001's table (ids about -1988.6M) through it.
    /// </summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 014) is not in the sources; id " + id);
    }

    /// <summary>
    /// Part 016's string table (ids about -1709.3M), read by the code ported from part 016
    /// (FrameTables, MicroPdf417Base).
    /// </summary>
    internal static string bqj(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; id " + id);
    }
}

internal static class StringTable
{
    /// <summary>
    /// Part 013's string table (ids about 1554.87M-1554.91M), read by the code ported from part
    /// 013 (DigitBarcodeBase, DataBarBase, RoyalMailSymbol, PharmacodeSymbol, GS1DataMatrixSymbol).
    /// </summary>
    internal static string abv(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringTable' (part 013) is not in the sources; id " + id);
    }

    /// <summary>
    /// Part 024's string table (ids about -809.5M), read by the code ported from part 024 through
    /// part 019 (BarcodeSymbology, Pdf417Renderer's base).
    /// </summary>
    internal static string GetCachedString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringTable' (part 024) is not in the sources; id " + id);
    }

    /// <summary>The same table, read under this name by the code ported from part 013.</summary>
    internal static string Get(int id)
    {
        return abv(id);
    }
}

internal static class EmbeddedResourceStrings
{
    /// <summary>
    /// Part 019's string table (ids about 821.03M-821.08M), read by the code ported from part 019
    /// (FedExGround96Barcode).
    /// </summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'EmbeddedResourceStrings' (part 019) is not in the sources; id " + id);
    }
}
