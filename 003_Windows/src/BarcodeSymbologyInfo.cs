using Neodynamic.SDK.Printing;

/// <summary>
/// Per-symbology facts the editor needs. The sample code comes from the printing library, which
/// knows what each symbology accepts.
/// </summary>
internal static class BarcodeSymbologyInfo
{
    internal static string ToSampleCodeString(BarcodeSymbology symbology)
    {
        return Neodynamic.SDK.Printing.BarcodeItemUtils.GenerateSampleCode(symbology);
    }
}
