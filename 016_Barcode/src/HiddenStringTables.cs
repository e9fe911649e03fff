// Hidden-string lookups (see README). Part 016 reads its texts (messages, XML and
// serialization names, EPS and SVG markup) through numeric ids whose string tables are
// not in the sources. Per the build plan nothing is decoded: each lookup throws
// NotSupportedException naming its missing table.
namespace Neodynamic.SDK.Barcode;

internal static class ResourceStrings
{
	/// <summary>Part 016's string table (ids about -1709.3M), read as GetString, Get and bqj.</summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; id " + id);
	}

	internal static string Get(int id)
	{
		return GetString(id);
	}

	internal static string bqj(int id)
	{
		return GetString(id);
	}
}

internal static class LocalizedText
{
	/// <summary>Part 016's message and serialization-name table (ids about -1709.3M).</summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'LocalizedText' (part 016) is not in the sources; id " + id);
	}

	internal static string bqj(int id)
	{
		return GetString(id);
	}
}
