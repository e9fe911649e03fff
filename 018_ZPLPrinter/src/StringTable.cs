// Hidden-string lookup of the ZPL printer emulator (see README). Its decoder and string table
// (ids about -1374.0M and -1373.9M) are not in the sources. Nothing is
// decoded: each lookup throws NotSupportedException naming the missing table.

internal static class StringTable
{
    internal static string Get(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringTable.Get' (part 018) is not in the sources; id " + id);
    }

    internal static string buo(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'StringTable.buo' (part 018) is not in the sources; id " + id);
    }
}

// The resident printer fonts that GraphicDataDecoder.ResolveFontBytes hands out are embedded
// payloads whose data is not in the sources (only CompressedPayload2's is). Each throws
// NotSupportedException naming the missing payload.
internal static class MissingPayload
{
    internal static System.NotSupportedException Fail(string name)
    {
        return new System.NotSupportedException("Hidden resource '" + name + "' (embedded printer font, part 018) is not in the sources");
    }
}

internal static class CompressedResource { internal static byte[] GetData() { throw MissingPayload.Fail("CompressedResource"); } }
internal static class PayloadDecoder5 { internal static byte[] GetPayload() { throw MissingPayload.Fail("PayloadDecoder5"); } }
internal static class MediumFontData { internal static byte[] GetData() { throw MissingPayload.Fail("MediumFontData"); } }
internal static class PayloadLoader { internal static byte[] GetPayload() { throw MissingPayload.Fail("PayloadLoader"); } }
internal static class PayloadDecoder { internal static byte[] GetData() { throw MissingPayload.Fail("PayloadDecoder"); } }
internal static class PayloadDecoder3 { internal static byte[] GetDecodedPayload() { throw MissingPayload.Fail("PayloadDecoder3"); } }
internal static class PayloadDecoder2 { internal static byte[] GetPayload() { throw MissingPayload.Fail("PayloadDecoder2"); } }
internal static class PayloadDecoder4 { internal static byte[] GetDecoded() { throw MissingPayload.Fail("PayloadDecoder4"); } }
internal static class FallbackFontData { internal static byte[] GetData() { throw MissingPayload.Fail("FallbackFontData"); } }

// The barcode encoders ported from part 007 (the label printing library holds the same engine)
// read their pattern strings from that part's hidden table, which is not in the sources either.
internal static class ResourceStrings2
{
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings2' (part 007, read by the encoders ported from it) is not in the sources; id " + id);
    }
}
