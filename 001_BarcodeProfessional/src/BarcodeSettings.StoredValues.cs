// Members of BarcodeSettings that the control, its layout fitting and the renderer call and
// BarcodeSettings.cs lacks: each a stored value with its getter and setter, in that file's style.
using System.Drawing;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>Where EAN/UPC light margin indicators go; Automatic follows the text.</summary>
internal enum QuietZonePosition
{
    Automatic
}

/// <summary>Where ISBT 128 Data Matrix extra text goes; Undefined draws none.</summary>
internal enum Isbt128DataMatrixExtraTextLocation
{
    Undefined
}

internal sealed partial class BarcodeSettings
{
    /// <summary>Set by the control before Generate: true while hosted by a designer.</summary>
    internal bool IsDesignMode;

    /// <summary>Control width in BarcodeUnit, set by ComputeLayout before fitting.</summary>
    public double Width()
    {
        return this.width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    /// <summary>Control height in BarcodeUnit, set by ComputeLayout before fitting.</summary>
    public double Height()
    {
        return this.height;
    }

    public void SetHeight(double value)
    {
        height = value;
    }

    /// <summary>Width of a frame drawn around the symbol, in BarcodeUnit.</summary>
    public double FrameWidth()
    {
        return this.frameWidth;
    }

    public void SetFrameWidth(double value)
    {
        frameWidth = value;
    }

    /// <summary>Height above the bars taken by add-ons or composite parts.</summary>
    public double TopExtraHeight()
    {
        return this.topExtraHeight;
    }

    public void SetTopExtraHeight(double value)
    {
        topExtraHeight = value;
    }

    /// <summary>Height below the bars taken by add-ons or composite parts.</summary>
    public double BottomExtraHeight()
    {
        return this.bottomExtraHeight;
    }

    public void SetBottomExtraHeight(double value)
    {
        bottomExtraHeight = value;
    }

    /// <summary>Module width of stacked and matrix symbols that the fitting scales.</summary>
    public double MatrixModuleWidth()
    {
        return this.matrixModuleWidth;
    }

    public void SetMatrixModuleWidth(double value)
    {
        matrixModuleWidth = value;
    }

    /// <summary>Module height of stacked and matrix symbols that the fitting scales.</summary>
    public double MatrixModuleHeight()
    {
        return this.matrixModuleHeight;
    }

    public void SetMatrixModuleHeight(double value)
    {
        matrixModuleHeight = value;
    }

    /// <summary>Bar width of the extended (composite) part that the fitting scales.</summary>
    public double ExtendedBarWidth()
    {
        return this.extendedBarWidth;
    }

    public void SetExtendedBarWidth(double value)
    {
        extendedBarWidth = value;
    }

    /// <summary>Gap width that the fitting scales.</summary>
    public double GapWidth()
    {
        return this.gapWidth;
    }

    public void SetGapWidth(double value)
    {
        gapWidth = value;
    }

    /// <summary>Separator width that the fitting scales.</summary>
    public double SeparatorWidth()
    {
        return this.separatorWidth;
    }

    public void SetSeparatorWidth(double value)
    {
        separatorWidth = value;
    }

    /// <summary>Module size that the fitting scales for every 2D symbology.</summary>
    public double ModuleSize()
    {
        return this.moduleSize;
    }

    public void SetModuleSize(double value)
    {
        moduleSize = value;
    }

    /// <summary>Space between the top text and the bars.</summary>
    public double TopMargin()
    {
        return this.topMargin;
    }

    public void SetTopMargin(double value)
    {
        topMargin = value;
    }

    /// <summary>Space between the bars and the bottom text.</summary>
    public double BottomMargin()
    {
        return this.bottomMargin;
    }

    public void SetBottomMargin(double value)
    {
        bottomMargin = value;
    }

    /// <summary>Border width (EPS output draws it).</summary>
    public double BorderWidth()
    {
        return this.borderWidth;
    }

    public void SetBorderWidth(double value)
    {
        borderWidth = value;
    }

    /// <summary>Corner radius of the border.</summary>
    public double BorderRadius()
    {
        return this.borderRadius;
    }

    public void SetBorderRadius(double value)
    {
        borderRadius = value;
    }

    /// <summary>Whether text is drawn antialiased.</summary>
    public bool AntiAlias()
    {
        return this.antiAlias;
    }

    public void SetAntiAlias(bool value)
    {
        antiAlias = value;
    }

    /// <summary>Whether the text may extend over the quiet zones.</summary>
    public bool UseQuietZoneForText()
    {
        return this.useQuietZoneForText;
    }

    public void SetUseQuietZoneForText(bool value)
    {
        useQuietZoneForText = value;
    }

    /// <summary>Whether EAN/UPC light margin indicators are drawn.</summary>
    public bool ShowLightMarginIndicator()
    {
        return this.showLightMarginIndicator;
    }

    public void SetShowLightMarginIndicator(bool value)
    {
        showLightMarginIndicator = value;
    }

    /// <summary>Whether sizes are rounded to whole device pixels.</summary>
    public bool SnapsToDevicePixels()
    {
        return this.snapsToDevicePixels;
    }

    public void SetSnapsToDevicePixels(bool value)
    {
        snapsToDevicePixels = value;
    }

    /// <summary>Whether the bar widths of EAN/UPC digits 1, 2, 7 and 8 are adjusted.</summary>
    public bool EanUpcAutoBWAfor1278DigitsEnabled()
    {
        return this.eanUpcAutoBWAfor1278DigitsEnabled;
    }

    public void SetEanUpcAutoBWAfor1278DigitsEnabled(bool value)
    {
        eanUpcAutoBWAfor1278DigitsEnabled = value;
    }

    /// <summary>Whether MaxiCode hexagons take the compact, pixel-based size.</summary>
    public bool MaxiCodeDrawPixelBasedSymbol()
    {
        return this.maxiCodeDrawPixelBasedSymbol;
    }

    public void SetMaxiCodeDrawPixelBasedSymbol(bool value)
    {
        maxiCodeDrawPixelBasedSymbol = value;
    }

    /// <summary>Whether DotCode processes the tilde character.</summary>
    public bool DotCodeProcessTilde()
    {
        return this.dotCodeProcessTilde;
    }

    public void SetDotCodeProcessTilde(bool value)
    {
        dotCodeProcessTilde = value;
    }

    /// <summary>DotCode aspect ratio as "columns:rows".</summary>
    public string DotCodeAspectRatio()
    {
        return this.dotCodeAspectRatio;
    }

    public void SetDotCodeAspectRatio(string value)
    {
        dotCodeAspectRatio = value;
    }

    /// <summary>Where the light margin indicators are placed.</summary>
    public QuietZonePosition LightMarginPosition()
    {
        return this.lightMarginPosition;
    }

    public void SetLightMarginPosition(QuietZonePosition value)
    {
        lightMarginPosition = value;
    }

    /// <summary>Where ISBT 128 Data Matrix extra text goes.</summary>
    public Isbt128DataMatrixExtraTextLocation Isbt128ExtraTextLocation()
    {
        return this.isbt128ExtraTextLocation;
    }

    public void SetIsbt128ExtraTextLocation(Isbt128DataMatrixExtraTextLocation value)
    {
        isbt128ExtraTextLocation = value;
    }

    private double width;
    private double height;
    private double frameWidth;
    private double topExtraHeight;
    private double bottomExtraHeight;
    private double matrixModuleWidth;
    private double matrixModuleHeight;
    private double extendedBarWidth;
    private double gapWidth;
    private double separatorWidth;
    private double moduleSize;
    private double topMargin;
    private double bottomMargin;
    private double borderWidth;
    private double borderRadius;
    private bool antiAlias = true;
    private bool useQuietZoneForText;
    private bool showLightMarginIndicator;
    private bool snapsToDevicePixels;
    private bool eanUpcAutoBWAfor1278DigitsEnabled;
    private bool maxiCodeDrawPixelBasedSymbol;
    private bool dotCodeProcessTilde;
    private string dotCodeAspectRatio = string.Empty;
    private QuietZonePosition lightMarginPosition = QuietZonePosition.Automatic;
    private Isbt128DataMatrixExtraTextLocation isbt128ExtraTextLocation = Isbt128DataMatrixExtraTextLocation.Undefined;
}
