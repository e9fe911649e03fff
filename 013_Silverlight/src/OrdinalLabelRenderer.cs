using System;

/// <summary>
/// Kodak patch code: one of six fixed patterns chosen by the digit 1 to 6. Ported from the twin
/// in part 014 (ParityBarcode).
/// </summary>
internal sealed class OrdinalLabelRenderer : BarcodeBase
{
	private string[] patterns = { ResourceStrings.GetString(1721530605), ResourceStrings.GetString(1721530523), ResourceStrings.GetString(1721530505), ResourceStrings.GetString(1721530503), ResourceStrings.GetString(1721530549), ResourceStrings.GetString(1721530531) };
	private string digit = string.Empty;

	public OrdinalLabelRenderer() { }

	protected static string Prefix = ResourceStrings.GetString(1721519652);
	internal static string ValidPattern = ResourceStrings.GetString(1721532241);

	public override string Code()
	{
		return base.Code();
	}

	public override void Code(string value)
	{
		// The value is kept only in a local field and never passed to the base class.
		digit = value;
		if (!BarcodeBase.IsMatch(digit, ValidPattern))
		{
			throw new Exception(ResourceStrings.GetString(1721532224));
		}
	}

	internal override void BuildBarcode()
	{
		base.BuildBarcode();

		// The value must be 1 to 6 to index the six patterns; anything outside throws when the
		// symbol is built.
		int index = Int32.Parse(digit) - 1;
		AddPattern(patterns[index], Prefix);
	}
}
