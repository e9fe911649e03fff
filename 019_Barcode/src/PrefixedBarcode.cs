/*
 * Code 39 variant for digits and hyphens. After the base setup it appends the computed check
 * character and a '+' to the data, then encodes.
 */
using Neodynamic.Web.MVC.Barcode;

internal sealed  class PrefixedBarcode : Code39Barcode
{
	string m_validChars =   @"(0|1|2|3|4|5|6|7|8|9|-)+";
	public PrefixedBarcode(): base()
	{
		SetIncludeChecksum(false);
	}

	internal override void BuildGeometry()
	{	
		char checkDigitK=' ';

		if (GetData() == null || GetData().Length == 0)
			throw new BarcodeException(10000);
		else if (!BarcodeBase.MatchesPattern(GetData(), m_validChars))
			throw new BarcodeException(11000);

		base.BuildGeometry();

		string iData=base.GetData();
		
		// Called before SetData, while the data still lacks the check character and the '+'.
		checkDigitK=ComputeChecksum();

		string data=iData + checkDigitK.ToString() + '+';

		base.SetData(data);

		Encode();
	}
}
