// Datalogic 2 of 5: part 001's LinearBarcodeWriter (the class its engine builds for this symbology), ported onto
// this part's DigitPatternBarcode under the name RenderOptions.Build calls it by.
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Draws a start pattern, then each character's pattern followed by a separator, then a stop
/// pattern.
/// </summary>
internal sealed class DataLogic2of5Barcode : DigitPatternBarcode
{
    
    protected override void RenderDigits()
    {
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));

        int n = 0;
        while (n < GetText().Length)
        {
            // A character that has no entry in DigitPatterns gives a null pattern.
            AddPattern((string)DigitPatterns[(object)GetText()[n]], ResourceStrings.GetString(-1988566080));
            AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
            n += 1;
        }

        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));

        // The label is set only when guards are shown.
        if (this.GetDisplayCode())
        {
            SetResult(GetText());
        }
    }
}
