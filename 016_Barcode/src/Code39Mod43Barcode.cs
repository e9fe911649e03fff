/*
 * Code 39 variant that appends its own mod-43 check character and a fixed suffix to the text
 * before encoding, with the inherited GetShowText check turned off.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;


sealed class Code39Mod43Barcode : Code39Barcode
{
	string _contentPattern = ResourceStrings.bqj(-1709370199);

	public Code39Mod43Barcode()
	{
		SetShowText(false);
	}

	internal override void Validate()
	{
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeExceptionType.UndefinedTextToEncode);
		}
		else if (!BarcodeBase.IsMatchPattern(GetContent(), _contentPattern))
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}

		base.Validate();

		string content = base.GetContent();
		// Computed from the content read before SetText replaces the text.
		char checkChar = ComputeCheckChar();

		base.SetText(string.Concat(content, checkChar.ToString(), ResourceStrings.bqj(-1709370210)));

		Encode();
	}

}
