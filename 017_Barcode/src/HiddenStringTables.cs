// Hidden-string lookup (see README). Part 017 reads its UI texts through numeric ids whose string
// table is not in the sources. Nothing is decoded: the lookup throws
// NotSupportedException naming its missing table.
namespace Neodynamic.SDK.Barcode;

internal static class ResourceLookup
{
	/// <summary>Part 017's UI text table (ids about 1844.4M), read as GetString and rq.</summary>
	internal static string GetString(int id)
	{
		throw new System.NotSupportedException("Hidden string table 'ResourceLookup' (part 017) is not in the sources; id " + id);
	}

	internal static string rq(int id)
	{
		return GetString(id);
	}
}
