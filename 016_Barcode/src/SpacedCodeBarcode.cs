/*
 * Validation runs before encoding: empty text and text over 65 characters both throw 10000, and
 * text not matching _PatternData throws 11000. Only after these checks do base validation and
 * EncodeBars run. The constructor turns on showing the text, and Icodes is a fixed 16-entry table
 * of strings.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;


internal sealed partial class SpacedCodeBarcode : BarcodeBase
{
    string[] Icodes = { ResourceStrings.bqj(-1709347040), ResourceStrings.bqj(-1709347025), ResourceStrings.bqj(-1709347042), ResourceStrings.bqj(-1709347059),
                          ResourceStrings.bqj(-1709346820), ResourceStrings.bqj(-1709346837), ResourceStrings.bqj(-1709346854), ResourceStrings.bqj(-1709346871),
                          ResourceStrings.bqj(-1709346888), ResourceStrings.bqj(-1709346905), ResourceStrings.bqj(-1709346922), ResourceStrings.bqj(-1709346939),
                          ResourceStrings.bqj(-1709347212), ResourceStrings.bqj(-1709347229), ResourceStrings.bqj(-1709347246), ResourceStrings.bqj(-1709347263) };

    public SpacedCodeBarcode()
    {
        SetShowText(true);
    }

    static string _BarStyle = ResourceStrings.bqj(-1709359645);
    static string _PatternData = ResourceStrings.bqj(-1709347280);
    
    internal override void Validate()
    {
        if (GetText() == null || GetText().Length == 0)
	        throw new BarcodeException(10000);

        if (!BarcodeBase.IsMatchPattern(GetText(), _PatternData))
	        throw new BarcodeException(11000);

        // The length limit is checked after the pattern, so text that is too long and also fails
        // the pattern reports 11000, not 10000.
        if (GetText().Length > 65)
            throw new BarcodeException(10000);

        base.Validate();
        EncodeBars();
    }

}
