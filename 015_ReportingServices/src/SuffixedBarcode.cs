/*
 * Rejects null, empty or non-matching text and runs the base initialisation. It then appends the
 * computed check character and the suffix "DK" to the text before building bars, so the drawn bars
 * include both.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class SuffixedBarcode : Code39Barcode
{
    private string allowedPattern;

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);

        if (!BarcodeEncoder.IsMatchPattern(GetText(), allowedPattern))
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);

        base.Initialize();
        base.SetText(base.GetText() + ComputeCheckChar() + "DK");
        BuildBars();
    }
}
