/*
 * Draws an FIM pattern: the selected FIM value indexes biLengths, and each binary digit of the
 * number found there becomes one module.
 */
using System;
using Neodynamic.ReportingServices;

internal sealed class FimBarcode : BarcodeEncoder
{
    private static int[] biLengths;

    private FIM fim;

    public FIM GetFimType()
    {
        return this.fim;
    }

    public void SetFimType(FIM fim)
    {
        this.fim = fim;
    }

    private string CodewordToBinary(FIM fim)
    {
        int decoded = biLengths[(int)fim];
        // Convert.ToString drops leading zeros, so the pattern starts at the first '1'.
        return System.Convert.ToString(decoded, 2);
    }

    internal override void Initialize()
    {
        base.Initialize();

        string binary = this.CodewordToBinary(this.GetFimType());

        for (int i = 0; i < binary.Length; i++)
        {
            this.AddModule(binary[i] == '1', this.GetModuleWidth());
        }
    }     
}
