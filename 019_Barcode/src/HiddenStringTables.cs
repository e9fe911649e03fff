// Hidden-string lookup (see README). EmbeddedResourceStrings.cs decodes a string table from an
// embedded resource that is not in the sources, with runtime helpers that are not either; nothing
// is decoded, so this lookup stands in for it and throws NotSupportedException
// naming the missing table.

internal static class EmbeddedResourceStrings
{
	/// <summary>Part 019's string table (ids about 821.03M-821.08M).</summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'EmbeddedResourceStrings' (part 019) is not in the sources; id " + id);
	}
}

internal static class ResourceStrings
{
	/// <summary>
	/// Part 001's string table (ids about -1988.6M), read by the code ported from part 001
	/// (DataEncoder, MicrGlyphRenderer and the encoders named in README.md).
	/// </summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 001) is not in the sources; id " + id);
	}
}

internal static class StringTable
{
	/// <summary>
	/// Part 024's string table (ids about -809.5M), read by the code ported from part 024
	/// (BarcodeRenderBase and the encoders named in README.md).
	/// </summary>
	internal static string GetCachedString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'StringTable' (part 024) is not in the sources; id " + id);
	}
}
