// Hidden-string lookups (see README). Part 016 reads its texts (messages, XML and
// serialization names, EPS and SVG markup) through numeric ids whose string tables are
// not in the sources. Nothing is decoded: each lookup throws
// NotSupportedException naming its missing table.
namespace Neodynamic.SDK.Barcode;

internal static class ResourceStrings
{
	/// <summary>
	/// Part 016's string table (ids about -1709.3M), read as GetString, Get and bqj; the encoders
	/// ported from part 001 read the same kind of table under that part's ids (about -1988.5M).
	/// </summary>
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

	/// <summary>
	/// The Deutsche Post modulo-11 weights that BarcodeBase.CalculateMod11Checksum (ported from
	/// part 001, where they are read from that part's table) reads.
	/// </summary>
	/// <summary>
	/// The PostScript colour, line-width and stroke operators of the EPS elements written for this
	/// part (EpsColorOperator, EpsBullseye): the part reads all its operators from this table, and
	/// the ids of these are not known.
	/// </summary>
	internal static string EpsOperators
	{
		get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; EPS colour and stroke operators"); }
	}

	/// <summary>
	/// The pattern that Data Matrix data must match (BarcodeRendererBase.validPattern): part 001
	/// declares it and sets it nowhere, and the twins in parts 007, 014 and 018 read it from their
	/// hidden tables.
	/// </summary>
	internal static string DataMatrixPattern
	{
		get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; Data Matrix data pattern"); }
	}

	/// <summary>
	/// The pattern that Telepen ASCII data must match (TelepenBarcode.pattern2): the twin in part
	/// 014 reads it from its hidden table.
	/// </summary>
	internal static string TelepenAsciiPattern
	{
		get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; Telepen ASCII pattern"); }
	}

	/// <summary>
	/// The FedEx Ground 96 validation pattern and caption format (FedExGround96Barcode): the twins
	/// in parts 019, 020 and 024 read them from their hidden tables.
	/// </summary>
	internal static string FedExGround96Pattern
	{
		get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; FedEx Ground 96 pattern"); }
	}

	internal static string FedExGround96CaptionFormat
	{
		get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; FedEx Ground 96 caption format"); }
	}

	internal static string Mod11Weights
	{
		get { throw new System.NotSupportedException("Hidden string table 'ResourceStrings' (part 016) is not in the sources; Modulus 11 weights"); }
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

/// <summary>
/// The licence data that RenderOptions.TryLoadLicense and the key decoder read: the app-settings
/// names of owner and key, the advanced-licence marker, the trial notice (its text, caption and
/// least font size) and the key alphabet. None of it is in the sources.
/// </summary>
internal static class LicenseConstants
{
	internal static string OwnerSettingName { get { throw Missing("OwnerSettingName"); } }
	internal static string KeySettingName { get { throw Missing("KeySettingName"); } }
	internal static string AdvancedMarker { get { throw Missing("AdvancedMarker"); } }
	internal static double NoticeFontSize { get { throw Missing("NoticeFontSize"); } }
	internal static byte[] NoticeText { get { throw Missing("NoticeText"); } }
	internal static byte[] NoticeCaption { get { throw Missing("NoticeCaption"); } }
	internal static string KeyAlphabet { get { throw Missing("KeyAlphabet"); } }

	private static System.NotSupportedException Missing(string name)
	{
		return new System.NotSupportedException("Licence data 'LicenseConstants." + name + "' (part 016) is not in the sources");
	}
}
