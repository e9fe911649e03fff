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
}
