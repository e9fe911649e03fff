using System;

/// <summary>
/// Draws one of four fixed facing identification marks as a row of equal-width bars from the
/// binary form of a table value. Ported from the twin in part 014 (FimBarcode).
/// </summary>
internal sealed class UspsFimBarcode : BarcodeBase
{
    static int[] sizeTable = { 82181, 70737, 83013, 86293 };

    FIM fimType;

    public void SetFimType(FIM value)
    {
        fimType = value;
    }

    string DecToBinStr(FIM fim)
    {
        //get the decimal number from the rule
        int num = sizeTable[(int)fim];
        //convert it to binary to find the pattern
        return System.Convert.ToString(num, 2);
    }

    internal override void BuildBarcode()
    {
        base.BuildBarcode();
        // The binary string has no leading zeros, so the first drawn element is always a dark bar.
        string binStr = DecToBinStr(fimType);

        for (int i = 0; i < binStr.Length; i++)
        {
            this.AddBar(binStr[i] == '1', this.ModuleWidth());
        }
    }
}
