/*
 * Draws a Facing Identification Mark as a single row of bars. The selected FIM value picks an
 * integer from a static table, that integer is written in binary, and each digit becomes one
 * module-wide element, dark for '1' and light for '0'.
 */
using System;
using Neodynamic.WPF;

/// <summary>
/// Encodes Facing Identification Mark (FIM) barcodes
/// </summary>
internal sealed class FimBarcode : BarcodeSymbology {
    private static int[] fimPatterns;

    private FIM fim;



    public FIM GetFim() {
        return fim;
    }

    public void SetFim(FIM value) {
        fim = value;
    }


    private string GetPatternBits(FIM c) {
        // Convert.ToString with base 2 writes no leading zeros, so the pattern starts at the
        // highest set bit; for example, an entry of 5 yields "101".
        return Convert.ToString(fimPatterns[(int)c], 2);

    }

    internal override void ResetElements() {

        base.ResetElements();

        string _FPBin = GetPatternBits(GetFim());
        for (int k = 0; k < _FPBin.Length; k++) {
            AddBar(_FPBin[k] == '1', GetModuleWidth());
        }

    }
}
