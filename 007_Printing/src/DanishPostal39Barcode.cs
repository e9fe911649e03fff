/*
 * Appends a weighted modulo 11 check digit and a fixed resource suffix to the data, then lays out
 * the result with the Code39Encoder base. InitializeLayout checks the data against a resource
 * regex and runs the base layout once. It then rewrites the data with the digit from
 * ComputeChecksum and resets the layout so that the symbol is rebuilt from the new data. The label
 * is off by default.
 */
using System;
using Neodynamic.SDK.Printing;

/// <summary>
/// Encodes barcodes with a weighted modulo 11 check digit.
/// </summary>
internal sealed class DanishPostal39Barcode : Code39Encoder
{
    private string validPattern = ResourceStrings2.GetString(1460780147);

    public DanishPostal39Barcode()
    {
        SetShowLabel(false);
    }

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validPattern))
            throw new BarcodeException(11000);

        base.InitializeLayout();
        string data = base.GetBarcodeData();
        // The check digit must be computed before SetBarcodeData, while the data still lacks the
        // appended digit.
        char checkDigit = ComputeChecksum();
        base.SetBarcodeData(string.Concat(data, checkDigit.ToString(), ResourceStrings2.GetString(1460780123)));
        // The base layout already drew the data without the check digit; start over.
        SetLayout(new BarLayout());
        SetXPosition(0);
        InitTechFist();
    }

    protected internal override char ComputeChecksum()
    {
        // only computed over 10 digits
        if (!String.IsNullOrEmpty(GetBarcodeData()) && GetBarcodeData().Length > 0)
        {
            int sum = 0;

            int[] weightedValue = new int[] { 9, 7, 8, 6, 4, 2, 3, 5, 9, 7 }; // 10 digits

            // Only the first ten characters are read, each multiplied by its position's weight;
            // non-digits among them add nothing. For 1234567890, the sum is 245, 245 % 11 = 3, and
            // the check digit is 11 − 3 = 8.
            for (int i = 0; i < 10; i++)
            {
                if (BarcodeMath.IsDigitChar(GetBarcodeData()[i]))
                    sum += Int32.Parse(GetBarcodeData().Substring(i, 1)) * weightedValue[i];
            }
            int mod = sum % 11;
            // Remainder 0 gives '5' and remainder 1 gives '0', so the result is always a single
            // digit. Remainders 2 to 10 give 9 down to 1.
            if (mod == 0)
                return '5';
            else if (11 - mod == 10)
                return '0';
            else
                return (11 - mod).ToString()[0];
        }
        else
            throw new BarcodeException(13000);
    }
}
