/*
 * Accepts 9- or 10-digit text and draws it as interleaved bars and spaces, appending the digit
 * from CalcLuhnChecksum at render time.
 */
#region Imports

using System;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

#endregion //Imports

internal sealed class PostalCodeBarcode : Interleaved2Of5Barcode
{

    #region Methods

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (Regex.IsMatch(value, @"(^\d{9}$)|(^\d{10}$)"))
        {
            base.SetText(value);
            return;
        }
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void RenderBars()
    {
        try
        {
            int checksumDigit = CalcLuhnChecksum(GetText());
            // this.SetText reapplies the 9-or-10-digit check. A 9-digit value passes as 10 digits,
            // while a 10-digit value grows to 11 and throws CODE_NOT_VALID.
            this.SetText(base.GetText() + checksumDigit.ToString());
        }
        catch (Exception ex)
        {
            throw ex;
        }

        //Start
        AddPattern("nnnn", "bwbw");

        //Barcode data
        for (int i = 0; i < GetText().Length; i += 2)
        {
            // Digits are consumed in pairs, so the text must have even length. The first digit of
            // each pair sets five bar widths, and the second sets the five spaces between them.
            string barPattern = (string)BarPatterns[GetText()[i]];
            string spacePattern = (string)BarPatterns[GetText()[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                AddPattern(barPattern[j].ToString(System.Globalization.CultureInfo.InvariantCulture), "b");
                AddPattern(spacePattern[j].ToString(System.Globalization.CultureInfo.InvariantCulture), "w");
            }
        }

        //Stop
        AddPattern("wnn", "bwb");

        if (GetShowCheck())
        {
            SetResult(GetText());
        }
    }

    #endregion //Methods
}
