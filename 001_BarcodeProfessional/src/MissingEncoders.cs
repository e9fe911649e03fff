// Encoders that BarcodeSettings.Generate creates, or that other encoders derive from, and that
// no file of part 001 holds. Ported from the twins in part 015 (plain pattern tables) onto 001's
// BarcodeBase, or written from their callers; those out of reach (DotCode, JAB Code, Ultracode)
// throw NotSupportedException.
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Industrial 2 of 5, and the digit patterns and check digit its 2 of 5 subclasses (ITF, Matrix
/// 2 of 5, …) share (015's PostnetEncoder).
/// </summary>
internal class LuhnChecksumEncoder : BarcodeBase
{
    /// <summary>Each digit's five-element 'w'/'n' pattern.</summary>
    protected Hashtable CharPatterns;

    public LuhnChecksumEncoder()
    {
        CharPatterns = new Hashtable();
        CharPatterns.Add('0', "nnwwn");
        CharPatterns.Add('1', "wnnnw");
        CharPatterns.Add('2', "nwnnw");
        CharPatterns.Add('3', "wwnnn");
        CharPatterns.Add('4', "nnwnw");
        CharPatterns.Add('5', "wnwnn");
        CharPatterns.Add('6', "nwwnn");
        CharPatterns.Add('7', "nnnww");
        CharPatterns.Add('8', "wnnwn");
        CharPatterns.Add('9', "nwnwn");
    }

    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        if (!IsMatchPattern(GetContent(), "^\\d{1,}$"))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        base.ResetShapes();
        DrawBars();
    }

    /// <summary>
    /// Weights digits from the rightmost: positions 1, 3, 5 counting from the right get 3, the rest
    /// get 1; the check digit brings the sum to a multiple of 10.
    /// </summary>
    public int ComputeCheckDigit()
    {
        if (GetContent() == null || GetContent().Length == 0)
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
        int odd = 0, even = 0;
        bool weighted = true;
        for (int m = GetContent().Length - 1; m >= 0; m--)
        {
            if (weighted)
                odd += int.Parse(GetContent()[m].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            else
                even += int.Parse(GetContent()[m].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            weighted = !weighted;
        }
        int t = (odd * 3 + even) % 10;
        return t != 0 ? 10 - t : 0;
    }

    /// <summary>Start, each digit as bars with narrow spaces, optional check digit, stop.</summary>
    protected virtual void DrawBars()
    {
        AddPattern("wnwnnn", "bwbwbw");
        for (int j = 0; j < GetContent().Length; j++)
            AddDigit((string)CharPatterns[GetContent()[j]]);
        if (GetInverted())
        {
            char n = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
            AddDigit((string)CharPatterns[n]);
            SetTag(n);
        }
        AddPattern("wnnnw", "bwbwb");
        if (GetShowGuards())
        {
            if (GetInverted() && GetShowChecksum())
                SetLabel(GetContent() + GetTag().ToString());
            else
                SetLabel(GetContent());
        }
    }

    private void AddDigit(string s)
    {
        for (int i = 0; i < s.Length; i++)
        {
            AddPattern(s[i].ToString(CultureInfo.InvariantCulture), "b");
            AddPattern("n", "w");
        }
    }
}

// DotCode, JAB Code and Ultracode are in no part and no served package encodes them: each stand-in
// keeps the settings BarcodeSettings passes to it and stops with NotSupportedException.

/// <summary>DotCode (stand-in: the encoder is in no part).</summary>
internal sealed class DotCodeBarcode : BarcodeBase
{
    private double moduleSize;
    private bool useAspectRatio;
    private int aspectWidth;
    private int aspectHeight;
    private string encodingName;
    private bool rawInput;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetUseAspectRatio(bool value) { useAspectRatio = value; }
    public void SetAspectWidth(int value) { aspectWidth = value; }
    public void SetAspectHeight(int value) { aspectHeight = value; }
    public void SetEncodingName(string value) { encodingName = value; }
    public void SetRawInput(bool value) { rawInput = value; }
    internal override void ResetShapes() { throw new NotSupportedException("The DotCode encoder is not in the sources."); }
}

/// <summary>JAB Code (stand-in: the encoder is in no part).</summary>
internal sealed class JabCodeBarcode : BarcodeBase
{
    private double moduleSize;
    private int colorCount;
    private int symbolCount;
    private string symbolVersions;
    private string symbolPositions;
    private string errorCorrectionLevels;
    public void SetModuleSize(double value) { moduleSize = value; }
    public void SetColorCount(int value) { colorCount = value; }
    public void SetSymbolCount(int value) { symbolCount = value; }
    public void SetSymbolVersions(string value) { symbolVersions = value; }
    public void SetSymbolPositions(string value) { symbolPositions = value; }
    public void SetErrorCorrectionLevels(string value) { errorCorrectionLevels = value; }
    internal override void ResetShapes() { throw new NotSupportedException("The JAB Code encoder is not in the sources."); }
}

/// <summary>Ultracode (stand-in: the encoder is in no part).</summary>
internal sealed class UltracodeBarcode : BarcodeBase
{
    private double moduleSize;
    internal int ErrorCorrectionLevel;
    public void SetModuleSize(double value) { moduleSize = value; }
    internal override void ResetShapes() { throw new NotSupportedException("The Ultracode encoder is not in the sources."); }
}
