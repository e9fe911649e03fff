/*
 * Renders a 13-digit code as an interleaved two-of-five symbol. SetText accepts only exactly
 * thirteen digits. RenderBars may append a checksum digit, draws the start pattern, the digit
 * pairs and the stop pattern, and when GetShowCheck is true sets a dotted display text through
 * SetResult.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

internal sealed class DeutschePostLeitcodeBarcode : Interleaved2Of5Barcode
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetText()
    {
        return base.GetText();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetText(string value)
    {
        if (Regex.IsMatch(value, "^\\d{13}$"))
        {
            base.SetText(value);
            return;
        }
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void RenderBars()
    {
        string data = GetText().Replace(".", "");
        // Only when GetIsReversed is true is a checksum digit from
        // BarcodeEncoder.CalcWeighted9Checksum appended, giving 14 digits.
        if (GetIsReversed())
        {
            try
            {
                int checkDigit = BarcodeEncoder.CalcWeighted9Checksum(data);
                data = data + checkDigit.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        AddPattern("nnnn", "bwbw");
        string[] parts;
        // Digits are consumed in pairs, so an odd count gets a leading zero: the 13 digits without
        // a checksum become 14, while 14 with it need no padding.
        string pairData = data.Length % 2 == 0 ? data : "0" + data;
        for (int index = 0; index < pairData.Length; index += 2)
        {
            int position;
            // The first digit of each pair supplies the five bar elements and the second the five
            // space elements, drawn alternately bar, space, bar.
            string barPattern = (string)BarPatterns[pairData[index]];
            string spacePattern = (string)BarPatterns[pairData[index + 1]];
            for (position = 0; position < 5; position++)
            {
                AddPattern(barPattern[position].ToString(CultureInfo.InvariantCulture), "b");
                AddPattern(spacePattern[position].ToString(CultureInfo.InvariantCulture), "w");
            }
        }

        AddPattern("wnn", "bwb");
        if (GetShowCheck())
        {
            parts = new string[9];
            parts[0] = data.Substring(0, 5);
            parts[1] = ".";
            parts[2] = data.Substring(5, 3);
            parts[3] = ".";
            parts[4] = data.Substring(8, 3);
            parts[5] = ".";
            parts[6] = data.Substring(11, 2);
            parts[7] = " ";
            parts[8] = data.Substring(13);
            SetResult(string.Concat(parts));
        }
    }
}
