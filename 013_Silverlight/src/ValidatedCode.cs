using System;

internal sealed class ValidatedCode : GS1128Barcode
{
	public ValidatedCode()
	{
	}

	public override string Code()
	{
		return base.Code();
	}

	public override void Code(string value)
	{
		if (!BarcodeBase.IsMatch(value, ValidatedCode.ValidPattern))
		{
			throw new Exception(StringTable.abv(1554898965));
		}
		this.rawText = value;
		base.Code(value);
	}

	protected override void Encode()
	{
		this.AddChecksum(true);
		// rawText holds the value without the prefix, so resetting from it after base.Encode
		// leaves Code() returning what the caller set.
		base.Code('\u00d3' + this.rawText);
		base.Encode();
		base.Code(this.rawText);
		if (this.DisplayCode())
		{
			this.SetDisplayText(this.rawText);
		}
	}

	private string rawText = string.Empty;
	internal static string ValidPattern = StringTable.abv(1554899167);
}
