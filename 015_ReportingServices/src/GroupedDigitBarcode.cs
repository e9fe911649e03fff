/*
 * Interleaved 2-of-5 variant that accepts exactly eleven digits. When the reversed flag is set, it
 * appends a weighted-9 check digit, then draws the bars and formats the result with dots and
 * spaces.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;

internal sealed class GroupedDigitBarcode : Interleaved2Of5Barcode
{
    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // \d also matches non-ASCII Unicode digits; anything else throws CODE_NOT_VALID.
        if (Regex.IsMatch(value, @"^\d{11}$"))
            base.SetText(value);
        else
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
    }

    protected override void RenderBars()
    {
        string data = GetText().Replace(".", "");

        if (GetIsReversed())
        {
            try
            {
                data = data + BarcodeEncoder.CalcWeighted9Checksum(data).ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        AddPattern("nnnn", "bwbw");

        for (int i = 0; i < data.Length; i += 2)
        {
            // The first digit's five widths are drawn as bars and the second digit's as the spaces
            // in between, element by element.
            string firstBarSpaceValues = (string)BarPatterns[data[i]];
            string secondBarSpaceValues = (string)BarPatterns[data[i + 1]];
            int j;

            for (j = 0; j < 5; j++)
            {
                AddPattern(firstBarSpaceValues[j].ToString(CultureInfo.InvariantCulture), "b");
                AddPattern(secondBarSpaceValues[j].ToString(CultureInfo.InvariantCulture), "w");
            }
        }

        AddPattern("wnn", "bwb");

        if (GetShowCheck())
        {
            // With a check digit c, "12345678901" reads "12.345 678.901 c".
            SetResult(data.Substring(0, 2) + "."
                        + data.Substring(2, 3) + " "
                        + data.Substring(5, 3) + "."
                        + data.Substring(8, 3) + " "
                        + data.Substring(11));
        }
    }
}
