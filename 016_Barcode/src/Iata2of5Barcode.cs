// IATA 2 of 5: part 001's CharacterSetBarcode (the class its engine builds for this symbology), ported onto
// this part's DigitPatternBarcode under the name RenderOptions.Build calls it by.
using System;
using System.Text;
using System.Globalization;
namespace Neodynamic.SDK.Barcode;

internal sealed class Iata2of5Barcode : DigitPatternBarcode
{
    protected override void RenderDigits()
    {
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        int i;
        for (i = 0; i <= GetText().Length - 1; i++)
        {
            // Every content character must be a key in DigitPatterns. The cast expects a string
            // pattern per character.
            string strCode = (string)DigitPatterns[GetText()[i]];
            int j;
            for (j = 0; j <= strCode.Length - 1; j++)
            {
                // Each symbol of a character's pattern is followed by a fixed separator element.
                AddPattern(strCode[j].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
            }
        }
        // A check character is encoded only when inverted. GetTag later depends on SetTag having
        // run here.
        if (GetShowText())
        {
            try
            {
                char chkCode = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                string checkSymbols = (string)DigitPatterns[chkCode];
                int k;
                for (k = 0; k <= checkSymbols.Length - 1; k++)
                {
                    AddPattern(checkSymbols[k].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                    AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
                }
                SetTag(chkCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        if (GetDisplayCode())
        {
            // The check character appears in the label only if it was encoded (inverted) and
            // display of it is requested.
            if (GetShowText() && GetDisplayChecksum())
            {
                SetResult(GetText() + GetTag().ToString());
            }
            else
            {
                SetResult(GetText());
            }
        }
    }
}
