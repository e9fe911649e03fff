/// <summary>
/// Barcode font families that printers can hold as resident fonts and that the editor sizes with
/// their own standard point sizes (FontUtils.GetStandardFontSize). Name is the font family name
/// a label's Font.Name holds.
/// </summary>
internal static class BarcodeFonts
{
    internal sealed class BarcodeFont
    {
        internal BarcodeFont(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }

    internal static readonly BarcodeFont IDAutomationHC39M = new BarcodeFont("IDAutomationHC39M");
    internal static readonly BarcodeFont IDAutomationHC39M_Free = new BarcodeFont("IDAutomationHC39M Free Version");
    internal static readonly BarcodeFont IDAutomationHC128M_Free = new BarcodeFont("IDAutomationHC128M Free Version");
}
