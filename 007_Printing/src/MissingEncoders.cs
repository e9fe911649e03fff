using System;
using Neodynamic.SDK.Printing;

// Encoders that BarcodeBuilder creates and that cannot be built from the sources. DotCode's encoder
// is in no part. Han Xin (001 HanXinCodeWriter, 020 HanXinCode2), MaxiCode (001 and 016
// MaxiCodeEncoder, 015 MaxiCodeSymbol) and Code 49 (001, 015 Code49Barcode) stand in other parts,
// but the data tables they run on are declared there and filled in none: Han Xin's capacities,
// block structures and alignment table; MaxiCode's code sets and module map; Code 49's character
// encodings, check weights, row parity and word patterns. Each stand-in keeps the settings
// BarcodeBuilder passes to it; building the symbol stops with NotSupportedException naming what
// is missing. Japan Post is written here.

internal static class MissingEncoder
{
    internal static NotSupportedException Fail(string symbology)
    {
        return new NotSupportedException("The " + symbology + " is not in the sources.");
    }
}

/// <summary>DotCode.</summary>
internal sealed class DotCodeBarcode : BarcodeSymbology2
{
    private double moduleSize;
    private bool hollow;
    private int cellColumns;
    private int cellRows;
    private string prefixLabel;
    private bool enhanced;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetHollow(bool value) { hollow = value; }
    public void SetCellColumns(int value) { cellColumns = value; }
    public void SetCellRows(int value) { cellRows = value; }
    public void SetPrefixLabel(string value) { prefixLabel = value; }
    public void SetEnhanced(bool value) { enhanced = value; }
    internal override void InitializeLayout() { throw MissingEncoder.Fail("DotCode encoder"); }
}

/// <summary>Han Xin Code.</summary>
internal sealed class HanXinCode2 : BarcodeSymbology2
{
    private HanXinCodeEncoding encodingMode;
    private HanXinCodeVersion version;
    private HanXinCodeErrorCorrectionLevel errorCorrection;
    private double moduleSize;
    private string encoding;
    private bool escapeSequences;
    public void SetEncodingMode(HanXinCodeEncoding value) { encodingMode = value; }
    public void SetVersion(HanXinCodeVersion value) { version = value; }
    public void SetErrorCorrection(HanXinCodeErrorCorrectionLevel value) { errorCorrection = value; }
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetEncoding(string value) { encoding = value; }
    public void SetEscapeSequences(bool value) { escapeSequences = value; }
    internal override void InitializeLayout() { throw MissingEncoder.Fail("Han Xin Code encoder's version and block tables"); }
}

/// <summary>MaxiCode symbol (the module layout; MaxiCodeEncoder builds printer data only).</summary>
internal sealed class MaxiCodeBarcode : BarcodeSymbology2
{
    private readonly int mode;
    private bool hasEci;
    private int secondaryCount;
    private int primaryCount;
    internal float symbolOffset;
    public MaxiCodeBarcode(int mode) { this.mode = mode; }
    public void SetHasEci(bool value) { hasEci = value; }
    public void SetSecondaryCount(int value) { secondaryCount = value; }
    public void SetPrimaryCount(int value) { primaryCount = value; }
    internal override void InitializeLayout() { throw MissingEncoder.Fail("MaxiCode encoder's code set table and module map"); }
}

/// <summary>Code 49.</summary>
internal sealed class Pdf417Barcode2 : BarcodeSymbology2
{
    internal override void InitializeLayout() { throw MissingEncoder.Fail("Code 49 encoder's pattern and weight tables"); }
}

/// <summary>
/// Japan Post four-state customer barcode: 20 symbol characters (digits, '-', and letters written
/// as control character CC1..CC3 plus a digit, padded with CC4), a modulo 19 check character, and
/// the start and stop bars. Each character is three bars: 1 full, 2 ascender, 3 descender,
/// 4 tracker.
/// </summary>
internal sealed class PrefixedBarcode2 : BarcodeSymbology2
{
    // Bars of "1234567890-" and the control characters CC1..CC8 (written a..h).
    private const string Characters = "1234567890-abcdefgh";
    private const string CheckValues = "0123456789-abcdefgh";
    private static readonly string[] Bars = {
        "114", "132", "312", "123", "141", "321", "213", "231", "411", "144",
        "414", "324", "342", "234", "432", "243", "423", "441", "111"
    };

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        string symbols = GetSymbolCharacters(GetBarcodeData());
        base.InitializeLayout();
        string bars = "13";
        foreach (char c in symbols)
        {
            bars += Bars[Characters.IndexOf(c)];
        }
        bars += "31";
        foreach (char bar in bars)
        {
            // Pattern codes: F full, A ascender, D descender, T tracker.
            AddPatternCode("FADT"[bar - '1']);
        }
        SetCaption(GetBarcodeData());
    }

    /// <summary>
    /// The 20 data characters followed by the check character, whose value is 19 minus the sum
    /// of the values modulo 19 (digits 0..9, '-' 10, CC1..CC8 11..18).
    /// </summary>
    internal static string GetSymbolCharacters(string data)
    {
        System.Text.StringBuilder symbols = new System.Text.StringBuilder();
        foreach (char c in data.ToUpperInvariant())
        {
            if ((c >= '0' && c <= '9') || c == '-')
            {
                symbols.Append(c);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                int index = c - 'A';
                symbols.Append((char)('a' + index / 10)).Append((char)('0' + index % 10));
            }
            else
            {
                throw new BarcodeException(11000);
            }
        }
        if (symbols.Length > 20)
        {
            throw new BarcodeException(11000);
        }
        symbols.Append('d', 20 - symbols.Length);
        int sum = 0;
        foreach (char c in symbols.ToString())
        {
            sum += CheckValues.IndexOf(c);
        }
        int check = 19 - sum % 19;
        return symbols.Append(CheckValues[check == 19 ? 0 : check]).ToString();
    }
}
