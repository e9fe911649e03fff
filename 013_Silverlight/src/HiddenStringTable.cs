// Hidden-string lookup (see README). Part 013 reads its texts, validation patterns and bar pattern
// tables through StringTable.Get, StringTable.GetString and StringTable.abv by numeric id; the
// table and its decoder are not in the sources, and nothing is decoded, so these
// members throw NotSupportedException naming the missing table.

internal static class StringTable
{
	/// <summary>Part 013's string table (ids about 1554.87M-1554.91M).</summary>
	internal static string Get(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'StringTable' (part 013) is not in the sources; id " + id);
	}

	internal static string GetString(int id)
	{
		return Get(id);
	}

	internal static string abv(int id)
	{
		return Get(id);
	}
}

internal static class ResourceStrings
{
	/// <summary>
	/// Part 014's string table (ids about 1721.5M), part 020's (ids about 2108.2M) and part 001's
	/// (ids about -1988.6M), read by the encoders ported from those parts (named in README.md).
	/// </summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part " + (id < 0 ? "001" : id < 2000000000 ? "014" : "020") + ") is not in the sources; id " + id);
	}
}

internal static class EmbeddedResourceStrings
{
	/// <summary>
	/// Part 019's string table (ids about 821.03M-821.08M), read by the encoders ported from part
	/// 019 (named in README.md).
	/// </summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'EmbeddedResourceStrings' (part 019) is not in the sources; id " + id);
	}
}

internal static class ResourceStrings2
{
	/// <summary>
	/// Part 007's string table (ids about 1460.7M), read by the encoders ported from part 007
	/// (named in README.md).
	/// </summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'ResourceStrings2' (part 007) is not in the sources; id " + id);
	}
}
