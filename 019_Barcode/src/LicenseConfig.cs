/// <summary>
/// Readonly fields are fixed at type initialization; Label and Suffix stay writable.
/// </summary>
internal sealed class LicenseConfig
{
	public static readonly byte[] KeyBytes;
	public static readonly byte[] IvBytes;
	public static readonly int BlockLength;
	public static readonly string Prefix;

	public static string Label;
	public static string Suffix;

	internal static readonly string Marker;

	// The members below are read by the licence check and the trial watermark but are not in the
	// sources (setting names, edition and trial markers, trial caption texts). They are hidden
	// data like the fields above: none is filled in, each throws NotSupportedException.
	internal static string LicenseKeySetting { get { throw Missing("LicenseKeySetting"); } }
	internal static string LicenseUserSetting { get { throw Missing("LicenseUserSetting"); } }
	internal static string EditionMarker { get { throw Missing("EditionMarker"); } }
	internal static string TrialMarker { get { throw Missing("TrialMarker"); } }
	internal static double MinimumWidth { get { throw Missing("MinimumWidth"); } }
	internal static byte[] CaptionData { get { throw Missing("CaptionData"); } }
	internal static byte[] LabelCaptionData { get { throw Missing("LabelCaptionData"); } }
	internal static byte[] cyp { get { throw Missing("cyp"); } }

	private static System.NotSupportedException Missing(string member)
	{
		return new System.NotSupportedException("Hidden licence data 'LicenseConfig." + member + "' (part 019) is not in the sources");
	}
}
