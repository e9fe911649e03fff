using System;

// Encoders that BarcodeSettings.Build creates and that cannot be built from the sources (as in
// the printing library, part 007): DotCode's, JAB Code's and Ultracode's encoders are in no part;
// Han Xin stands in parts 001 (HanXinCodeWriter) and 020 (HanXinCode2), but its capacity, block
// and alignment tables are declared there and filled in none. Each stand-in keeps the settings
// Build passes to it; building the symbol stops with NotSupportedException naming what is missing.

internal static class MissingEncoder
{
    internal static NotSupportedException Fail(string symbology)
    {
        return new NotSupportedException("The " + symbology + " is not in the sources.");
    }
}

/// <summary>Han Xin Code.</summary>
internal sealed class HanXinCodeBarcode : BarcodeSymbology
{
    private HanXinCodeEncoding encoding;
    private HanXinCodeVersion version;
    private HanXinCodeErrorCorrectionLevel errorCorrectionLevel;
    private double moduleSize;
    private string encodingName;
    private bool processTilde;
    public void SetEncoding(HanXinCodeEncoding value) { encoding = value; }
    public void SetVersion(HanXinCodeVersion value) { version = value; }
    public void SetErrorCorrectionLevel(HanXinCodeErrorCorrectionLevel value) { errorCorrectionLevel = value; }
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetEncodingName(string value) { encodingName = value; }
    public void SetProcessTilde(bool value) { processTilde = value; }
    internal override void ResetElements() { throw MissingEncoder.Fail("Han Xin Code encoder's version and block tables"); }
}

/// <summary>DotCode.</summary>
internal sealed class DotCodeBarcode : BarcodeSymbology
{
    private double moduleSize;
    private bool processTilde;
    private int rows;
    private int columns;
    private string aspectRatio;
    private bool gs1Mode;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetProcessTilde(bool value) { processTilde = value; }
    public void SetRows(int value) { rows = value; }
    public void SetColumns(int value) { columns = value; }
    public void SetAspectRatio(string value) { aspectRatio = value; }
    public void SetGs1Mode(bool value) { gs1Mode = value; }
    internal override void ResetElements() { throw MissingEncoder.Fail("DotCode encoder"); }
}

/// <summary>JAB Code.</summary>
internal sealed class JabCodeBarcode : BarcodeSymbology
{
    private double moduleSize;
    private int colorCount;
    private int symbolCount;
    private string symbolEccLevels;
    private string symbolVersions;
    private string symbolPositions;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetColorCount(int value) { colorCount = value; }
    public void SetSymbolCount(int value) { symbolCount = value; }
    public void SetSymbolEccLevels(string value) { symbolEccLevels = value; }
    public void SetSymbolVersions(string value) { symbolVersions = value; }
    public void SetSymbolPositions(string value) { symbolPositions = value; }
    internal override void ResetElements() { throw MissingEncoder.Fail("JAB Code encoder"); }
}

/// <summary>Ultracode.</summary>
internal sealed class UltracodeBarcode : BarcodeSymbology
{
    private double moduleSize;
    internal int ErrorCorrectionLevel;
    public void SetModuleSize(double value) { moduleSize = value; }
    internal override void ResetElements() { throw MissingEncoder.Fail("Ultracode encoder"); }
}
