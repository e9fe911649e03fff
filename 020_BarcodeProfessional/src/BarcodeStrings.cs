/// <summary>
/// Label texts used by the symbologies.
/// </summary>
internal sealed class BarcodeStrings
{
	/// <summary>
	/// Each label is fetched once by ResourceStrings.GetString when the type is first initialized.
	/// The integer keys are used as they stand, and every read after that returns the stored value.
	/// </summary>
	internal static readonly string LabelText01 = ResourceStrings.GetString(2108197388);
	internal static readonly string LabelText02 = ResourceStrings.GetString(2108192043);
	internal static readonly string LabelText03 = ResourceStrings.GetString(2108192051);
	internal static readonly string LabelText04 = ResourceStrings.GetString(2108192000);
	internal static readonly string LabelText05 = ResourceStrings.GetString(2108192014);
	internal static readonly string LabelText06 = ResourceStrings.GetString(2108192028);
	internal static readonly string LabelText07 = ResourceStrings.GetString(2108192114);
	internal static readonly string LabelText08 = ResourceStrings.GetString(2108192127);
	internal static readonly string LabelText09 = ResourceStrings.GetString(2108192094);
	internal static readonly string LabelText10 = ResourceStrings.GetString(2108192179);
	internal static readonly string LabelText11 = ResourceStrings.GetString(2108192130);
	internal static readonly string LabelText12 = ResourceStrings.GetString(2108191660);
}
