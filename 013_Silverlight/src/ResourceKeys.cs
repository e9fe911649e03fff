/*
 * Holds static values set once by the static constructor: two five-byte arrays, a duration of 8
 * days and three strings from StringTable.
 */
using System.Windows.Controls;
using System.Windows;
using System.Text;

internal sealed class ResourceKeys
{

	public static readonly byte[] TrialMarkerBytes;
	public static readonly byte[] TrialNameBytes;

	// Fields
	public static readonly double TrialDurationDays;
	public static readonly string TrialTitleKey;
	public static readonly string TrialTextKey;
	public static readonly string TrialFooterKey;

	static ResourceKeys()
	{
		ResourceKeys.TrialMarkerBytes = new byte[5] { 84, 82, 73, 65, 76 };
		ResourceKeys.TrialNameBytes = new byte[5] { 65, 114, 105, 97, 108 };
		// The integer 8 is stored as a double.
		ResourceKeys.TrialDurationDays = 8;
		ResourceKeys.TrialTitleKey = StringTable.GetString(1554906761);
		ResourceKeys.TrialTextKey = StringTable.GetString(1554906784);
		ResourceKeys.TrialFooterKey = StringTable.GetString(1554906826);
	}
}
