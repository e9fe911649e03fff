using System.Text;
using Neodynamic.SDK.Printing;

/// <summary>
/// ISBT 128 data structure in a Data Matrix symbol: the structure's prefix and the data are
/// encoded; the check character (ISO 7064 mod 37-2) is only shown in the caption. The prefixes,
/// content patterns and check rules are those of the linear ISBT 128 symbology.
/// </summary>
internal sealed class Isbt128Barcode : DataMatrixBarcode
{
	private Isbt128DataStructure structure;

	private string checkDigit = string.Empty;

	private string codeText = string.Empty;

	public void SetStructure(Isbt128DataStructure value)
	{
		structure = value;
	}

	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string value)
	{
		// The linear symbology checks the data against the structure and strips its prefix.
		Isbt128Symbology linear = new Isbt128Symbology();
		linear.SetDataStructure(structure);
		linear.SetBarcodeData(value);
		codeText = linear.GetBarcodeData();
		base.SetBarcodeData(codeText);
	}

	protected override void BuildModules()
	{
		int index = (int)structure;
		if (Isbt128Symbology.CheckDigitRequired[index])
		{
			// For structure 0 the last two characters are left out of the check character.
			checkDigit = Isbt128Symbology.ComputeCheckDigit(index == 0 ? codeText.Substring(0, codeText.Length - 2) : codeText);
		}
		// Structure 22 carries its own delimiters, so no prefix is added.
		base.SetBarcodeData(index == 22 ? codeText : Isbt128Symbology.Prefixes[index] + codeText);
		base.BuildModules();
		if (GetUseChecksum())
		{
			string text = codeText + checkDigit;
			// Structure 0 is shown in groups of 5, 2, 6, 2 and 1 characters.
			if (index == 0)
			{
				SetCaption(string.Format("{0} {1} {2} {3}  {4}", text.Substring(0, 5), text.Substring(5, 2), text.Substring(7, 6), text.Substring(13, 2), text.Substring(15, 1)));
			}
			else if (Isbt128Symbology.CheckDigitRequired[index])
			{
				SetCaption(codeText + "  " + checkDigit);
			}
			else
			{
				SetCaption(text);
			}
		}
	}
}
