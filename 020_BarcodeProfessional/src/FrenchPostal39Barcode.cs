using System;
using System.Text;
using System.Globalization;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class FrenchPostal39Barcode : DelimitedBarcodeBase
{
    private string allowedPattern = ResourceStrings.GetString(-1988574710);
    public FrenchPostal39Barcode()
    {
        SetIsDrawn(false);
    }
    internal override void ResetBarCollection()
    {
        char newCd;
        if (GetValueText() == null || GetValueText().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!BarcodeSymbology.IsMatchPattern(GetValueText(), allowedPattern))
        {
            throw new BarcodeException(11000);
        }
        // The check character is computed from content after base.ResetBarCollection. The suffix is
        // appended afterwards, so it is not part of the checksum.
        base.ResetBarCollection();
        string d = base.GetValueText();
        char T = CheckCharacter();
        newCd = T;
        string newStr = d + newCd + ResourceStrings.GetString(-1988574689);
        base.SetValueText(newStr);
        // The bars are rebuilt because the content changed after base.ResetBarCollection ran.
        PrepareSymbol();
    }
}
