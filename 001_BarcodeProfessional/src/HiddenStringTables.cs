// Hidden-string lookup (see README). Part 001's decoder (ResourceStrings.cs.cs) reads an embedded
// string table that is not in the sources; nothing is decoded and the decoder
// stays out of the build: the lookup throws NotSupportedException naming its missing table.
internal static class ResourceStrings
{
    /// <summary>Part 001's string table (ids about -1988.6M).</summary>
    internal static string GetString(int id)
    {
        throw new System.NotSupportedException("Hidden string table 'ResourceStrings.GetString' (part 001) is not in the sources; id " + id);
    }

    /// <summary>
    /// The FedEx Ground 96 validation pattern and caption format (FedExGround96Barcode): the twins
    /// in parts 019, 020 and 024 read them from their hidden tables.
    /// </summary>
    internal static string FedExGround96Pattern
    {
        get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 001) is not in the sources; FedEx Ground 96 pattern"); }
    }

    internal static string FedExGround96CaptionFormat
    {
        get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 001) is not in the sources; FedEx Ground 96 caption format"); }
    }
}
