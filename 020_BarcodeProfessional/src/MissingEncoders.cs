using System;

// Encoder bodies that the settings create but that no part of the sources holds, under any name
// (each edition of the engine lacks them too). Each keeps the settings the settings pass to it;
// building the symbol stops with NotSupportedException naming what is missing.

internal static class MissingEncoder
{
    internal static NotSupportedException Fail(string what)
    {
        return new NotSupportedException("The " + what + " is not in the sources.");
    }
}

/// <summary>Plessey: the bar layout that follows the checks (the other half of the class).</summary>
internal sealed partial class LimitedLengthBarcode
{
    private void BuildBars()
    {
        throw MissingEncoder.Fail("Plessey bar layout");
    }
}

/// <summary>DotCode.</summary>
internal sealed class DotCodeEncoder : BarcodeSymbology
{
    private double moduleSize;
    private bool mirror;
    private int rows;
    private int columns;
    private string encodingName;
    private bool processGs1;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetMirror(bool value) { mirror = value; }
    public void SetRows(int value) { rows = value; }
    public void SetColumns(int value) { columns = value; }
    public void SetEncodingName(string value) { encodingName = value; }
    public void SetProcessGs1(bool value) { processGs1 = value; }
    internal override void ResetBarCollection() { throw MissingEncoder.Fail("DotCode encoder"); }
}

/// <summary>JAB Code.</summary>
internal sealed class JabCodeEncoder : BarcodeSymbology
{
    private double moduleSize;
    private int colorCount;
    private int symbolCount;
    private string encodingName;
    private string symbolPositions;
    private string symbolVersions;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetColorCount(int value) { colorCount = value; }
    public void SetSymbolCount(int value) { symbolCount = value; }
    public void SetEncodingName(string value) { encodingName = value; }
    public void SetSymbolPositions(string value) { symbolPositions = value; }
    public void SetSymbolVersions(string value) { symbolVersions = value; }
    internal override void ResetBarCollection() { throw MissingEncoder.Fail("JAB Code encoder"); }
}

/// <summary>Ultracode.</summary>
internal sealed class UltracodeEncoder : BarcodeSymbology
{
    private double moduleSize;
    public int ErrorCorrectionLevel;
    public void SetModuleSize(double value) { moduleSize = value; }
    internal override void ResetBarCollection() { throw MissingEncoder.Fail("Ultracode encoder"); }
}
