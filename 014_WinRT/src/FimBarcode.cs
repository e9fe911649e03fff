using System;
using System.Diagnostics.CodeAnalysis;
using Neodynamic.WinRT;

/// <summary>
/// Draws one of four fixed identification marks as a row of equal-width bars from the binary form
/// of a table value.
/// </summary>
internal sealed class FimBarcode : BarcodeBase
{
    static int[] sizeTable = {82181,70737,83013,86293};

    public FIM FimCode { get; set; }

    string DecToBinStr(FIM fim)
    {
        //get the decimal number from the rule
        int num = sizeTable[(int)fim];
        //convert it to binary to find the pattern
        return System.Convert.ToString(num, 2);
    }

    internal override void Build()
    {
        base.Build();
        // The binary string has no leading zeros, so the first drawn element is always a dark bar.
        string binStr = DecToBinStr(FimCode);

        for (int i = 0; i < binStr.Length; i++) 
        {
            this.AppendBar(binStr[i] == '1', this.NarrowWidth());
        }
    }
}
