/*
 * Validates and stores barcode text, then rebuilds the Aztec data at draw time. SetBarcodeData
 * keeps its own copy with a check character inserted, and rejects text that matches none of four
 * patterns. DrawSymbol builds the final data from that copy and can wrap it for extended mode. It
 * then draws through the base class and, when checksums are used, sets the caption.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class BarcodeText2 : AztecBarcode
{
	/// <summary>
	/// Off by default; when set, DrawSymbol wraps the data and turns on escape sequences.
	/// </summary>
	private bool extendedMode;
	/// <summary>
	/// Decides whether the checksum caption goes through ToDisplayText or shows the raw data.
	/// </summary>
	private bool encodeOutput = true;
	private string barcodeText = string.Empty;
	public BarcodeText2()
	{
	}
	public bool GetEncodeOutput()
	{
		return this.encodeOutput;
	}
	public void SetEncodeOutput(bool a)
	{
		this.encodeOutput = a;
	}
	public bool GetExtendedMode()
	{
		return this.extendedMode;
	}
	public void SetExtendedMode(bool a)
	{
		this.extendedMode = a;
	}
	[SpecialName]
	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}
	[SpecialName]
	public override void SetBarcodeData(string a)
	{
		this.barcodeText = Code39Utilities.InsertCheckChar(a, ResourceStrings2.GetString(1460785981));
		if (BarcodeSymbology2.IsMatchPattern(this.barcodeText, ResourceStrings2.GetString(1460785922)) || (BarcodeSymbology2.IsMatchPattern(this.barcodeText, ResourceStrings2.GetString(1460785850)) || BarcodeSymbology2.IsMatchPattern(this.barcodeText, ResourceStrings2.GetString(1460785745)) || BarcodeSymbology2.IsMatchPattern(this.barcodeText, ResourceStrings2.GetString(1460785653))))
		{
			base.SetBarcodeData(this.barcodeText);
			return;
		}
		// The base data is not updated here, although barcodeText already holds the rejected text.
		throw new BarcodeException(11000);
	}
	protected override void DrawSymbol()
	{
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings2.GetString(1460785981));
		stringBuilder.Append(this.barcodeText);
		stringBuilder.Append(Code39Utilities.ComputeCheckChar(stringBuilder.ToString()));
		base.SetBarcodeData(stringBuilder.ToString());
		if (this.GetExtendedMode())
		{
			string text = ResourceStrings2.GetString(1460786042);
			string text2 = ResourceStrings2.GetString(1460786002);
			base.SetBarcodeData(ResourceStrings2.GetString(1460785958) + text + ResourceStrings2.GetString(1460785964) + ResourceStrings2.GetString(1460785998) + this.GetBarcodeData() + text + text2);
			this.SetEscapeSequencesEnabled(true);
		}
		// Drawing runs before the checksum branch, so the data rewritten below affects the
		// caption, not this draw.
		base.DrawSymbol();
		if (this.GetUseChecksum())
		{
			base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + this.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
			if (this.encodeOutput)
			{
				this.SetCaption(Code39Utilities.ToDisplayText(this.GetBarcodeData()));
				return;
			}
			this.SetCaption(this.GetBarcodeData());
		}
	}
}
