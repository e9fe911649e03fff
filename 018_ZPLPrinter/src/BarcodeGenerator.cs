/*
 * Holds every setting for one barcode and turns them into a rendered symbol. Callers change
 * options through paired Get/Set methods, and most setters raise needsRedraw only when the value
 * actually changes. BuildSymbology picks a symbol class from the selected symbology and copies the
 * relevant settings into it, converting lengths through ToBase and the outputOptions unit. It then
 * validates the symbol and keeps its canvas, encoded output and attributes. The caption, not the
 * data field, is the text every symbol receives. Static helpers compute check digits, reshape
 * book-number formats and test prefixes and patterns for the symbologies that need them.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using SkiaSharp;

/// <summary>
/// Instance methods change only this object's fields. The static helpers read only their arguments
/// and the string table.
/// </summary>
internal sealed class BarcodeGenerator
{
    /// <summary>
    /// Raw data text. Only GetData reads it, applying dataFormat on the way out. BuildSymbology
    /// never reads it, and SetData does not raise needsRedraw.
    /// </summary>
    private string data;
    /// <summary>
    /// Text passed to the symbol's SetValue in every symbology branch of BuildSymbology. During a
    /// build it is replaced by its formatted form and put back afterwards. It starts as a
    /// string-table entry assigned in the constructor.
    /// </summary>
    private string caption;
    private SKColor backColor;
    private SKColor barColor;
    private SKColor spaceColor;
    /// <summary>
    /// Stored and returned only; its setter never raises needsRedraw.
    /// </summary>
    private float textPointSize;
    /// <summary>
    /// Kept in outputOptions units. ApplyLinearSize and ApplyBarredSize convert it with ToBase
    /// before handing it to the symbol, and ApplyBarredSize may widen it by twice the bearer width.
    /// </summary>
    private double barWidthRatio;
    /// <summary>
    /// Converted with ToBase by both size helpers, and directly in the Postnet/Planet and stacked
    /// DataBar branches.
    /// </summary>
    private double moduleWidth;
    /// <summary>
    /// Passed to symbols as is, without ToBase, unlike the length settings around it.
    /// </summary>
    private double magnification;
    /// <summary>
    /// BuildSymbology seeds ExtendedWidth from the converted bar height, and ApplyBearerHeight may
    /// add the bearer width to it.
    /// </summary>
    private double barHeight;
    private bool showCaption;
    /// <summary>
    /// captionPosition and captionBelowPosition are kept different. Whichever setter would make
    /// them equal calls AdjustCaptionPositions, which moves the other one to the mirrored
    /// placement.
    /// </summary>
    private CaptionPlacement captionPosition;
    private CaptionPlacement captionBelowPosition;
    private double xOffset;
    private SKColor borderColor;
    private bool showBorder;
    private double leftMargin;
    private double topMargin;
    private double rightMargin;
    private double bottomMargin;
    private double spacingAbove;
    private double spacingBelow;
    private bool showCaptionBelow;
    private double captionOffset;
    private bool useCustomPattern;
    private bool inverted;
    private double gapWidth;
    private double thickness;
    private double quietZone;
    /// <summary>
    /// Selects bearer handling. Any value other than None lets ApplyBarredSize widen the bar ratio,
    /// and Frame additionally lets ApplyBearerHeight extend ExtendedWidth.
    /// </summary>
    private BorderStyle checksumOption;
    /// <summary>
    /// Both bearer adjustments require this to be greater than zero. The composite GS1-128 branches
    /// set it to zero through SetBearerBarWidth, and that zero stays after the build.
    /// </summary>
    private double bearerBarWidth;
    /// <summary>
    /// Unit handed to UnitConverter.ToBaseValue by ToBase for every length setting. Its setter does
    /// not raise needsRedraw.
    /// </summary>
    private LengthUnit outputOptions;
    private double scale;
    /// <summary>
    /// Last rendered bar group. GetCanvas creates an empty one on first use, and BuildSymbology
    /// replaces it only when the build finishes without an exception.
    /// </summary>
    private BarGroup canvas;
    private Mode primaryText;
    private Mode secondaryText;
    private SymbolMetrics symbolOptions;
    private ErrorCorrectionOption errorCorrection;
    private MatrixDimensions dataMatrixShape;
    private MatrixSizeOption size;
    private SupplementMode supplement;
    private BarcodeFormat format;
    private int height;
    private int width;
    private OrientationMode orientation;
    private bool useCompactMode;
    private bool suppressTerminator;
    private QrVersion qrVersion;
    private QrMode qrMode;
    private VariantKind variant;
    private CodeSetKind codeSet;
    private DimensionSet dimensions;
    private AztecOptions aztecOptions;
    private int layerCount;
    private int macroIndex;
    private double separation;
    private ModuleShape moduleShape;
    private FormatKind textAlignment;
    private bool checkDigitVisible;
    private bool isLinked;
    private CharsetKind extendedCharset;
    private bool useExtension;
    private double compactMargin;
    private bool useTruncation;
    /// <summary>
    /// Every BuildSymbology call sets this to the converted bar height. The converted bearer width
    /// is added when ApplyBearerHeight applies.
    /// </summary>
    internal double ExtendedWidth;
    /// <summary>
    /// Reset to false at the start of each build. It is set true only by the EAN-13, EAN-8, UPC-A
    /// and UPC-E family branches.
    /// </summary>
    internal bool IsLinearSymbol;
    /// <summary>
    /// Reset at the start of each build. ApplyBarredSize sets it when it widened the bar ratio for
    /// bearers.
    /// </summary>
    internal bool HasAddOnSpacing;
    private bool showBearerBar;
    private bool autoCheckDigit;
    private bool autoColumns;
    private bool enableAddOn;
    private AddOnLayout addOnLayout;
    private MatrixStyle matrixStyle;
    private PatchStyle patchStyle;
    private BarcodeComponent primaryBarcode;
    private BarcodeComponent secondaryBarcode;
    private bool isComposite;
    private ImagePlacement compression;
    private bool useMatrixMode;
    private int extraWidth;
    private int extraHeight;
    private bool useRowHeight;
    private FrameStyle frameStyle;
    private double gap;
    private bool isGs1Encoded;
    private bool forceChecksum;
    private bool useSeparator;
    private bool useWhitespace;
    private bool useBorderLine;
    private bool showLabel;
    /// <summary>
    /// Copied to the MaxiCode symbol during a build, and only while useBearerBars is true.
    /// </summary>
    internal float BearerScale;
    private ModuleSet module;
    /// <summary>
    /// Looked up by a family name from the string table; the caption typeface uses the same entry.
    /// </summary>
    private SKTypeface typeface = SKTypeface.FromFamilyName(StringTable.Get(-1373942381));
    private bool useAutoSize = true;
    /// <summary>
    /// Starts true, so a new generator counts as needing a render. Nothing in this class sets it
    /// back to false; every internal call passes true.
    /// </summary>
    private bool needsRedraw = true;
    /// <summary>
    /// Default symbology; it selects the Code39 branch of BuildSymbology.
    /// </summary>
    private BarcodeSymbology symbology = BarcodeSymbology.Code39;
    private bool useGuardBars = true;
    private bool useFullAscii = true;
    private double edgeWidth = 0.15;
    private double extraSpacing = 0.15;
    private string supplementText = StringTable.Get(-1373932764);
    private SecurityLevel securityLevel = SecurityLevel.Level2;
    private EccLevel eccLevel = EccLevel.M;
    private string prefixCode = StringTable.Get(-1373929770);
    private int symbolSize = 10;
    private double cellWidth = 0.0417;
    private double cellHeight = 0.0417;
    private double moduleGap = 0.0417;
    private double fineBarWidth = 0.0208;
    private double coarseBarWidth = 0.0625;
    private double spacing = 0.0417;
    /// <summary>
    /// columnCount and rowCount go to the Aztec symbol's SetEccPercent and SetFixedByte unchanged,
    /// so the -1 default reaches the symbol as is. GS1 Aztec receives only columnCount.
    /// </summary>
    private int columnCount = 23;
    private int rowCount = -1;
    private string macroSegmentId = StringTable.Get(-1373936708);
    private string prefix = StringTable.Get(-1373929770);
    private bool showHumanText = true;
    private Margins margin = new Margins(0d);
    private SKColor textColor = SKColors.Black;
    private SKTypeface captionTypeface = SKTypeface.FromFamilyName(StringTable.Get(-1373942381));
    private float captionPointSize = 8f;
    private string customText = string.Empty;
    /// <summary>
    /// SetEncodedColumns keeps this to even values from 2 to 22. The expanded-stacked DataBar
    /// branch passes it to SetBarWidth.
    /// </summary>
    private int encodedColumns = 4;
    /// <summary>
    /// Cast to int and passed to the MaxiCode constructor.
    /// </summary>
    private MaxiCodeMode maxiCodeMode = MaxiCodeMode.Mode4;
    private int startRow = 1;
    private int endRow = 1;
    private string additionalText = StringTable.Get(-1373929770);
    private int minimumWidth = 1;
    private int minimumHeight = 1;
    private string postalCode = StringTable.Get(-1373936539);
    private string addOnText = string.Empty;
    private string tertiaryText = string.Empty;
    /// <summary>
    /// Copied from the symbol after Validate. A build that throws leaves the previous value in
    /// place.
    /// </summary>
    internal string EncodedOutput = string.Empty;
    internal string RawData = string.Empty;
    internal string ExtendedData = string.Empty;
    private string extendedText = StringTable.Get(-1373929770);
    private string captionFormat = string.Empty;
    private string dataFormat = string.Empty;
    private string linkedText = StringTable.Get(-1373929770);
    private double captionSpacing = 0.0417;
    /// <summary>
    /// Cleared to null at the start of each build and refilled from the symbol only when the build
    /// completes. A failed build therefore leaves it null.
    /// </summary>
    private Hashtable attributes = new Hashtable();
    private string hint = string.Empty;
    private string header = string.Empty;
    private int paddingWidth = 20;
    private int maxDimension = 100;
    private bool useBearerBars = true;
    private double addonGap = 0.0417;
    private string bodyText = string.Empty;
    private EncodingKind encodingMode = EncodingKind.Auto;
    private TableKind tableType = TableKind.Standard;
    /// <summary>
    /// The ARGB values are only stored and returned by their accessors here. Their setters raise
    /// needsRedraw on change.
    /// </summary>
    private uint barArgb = 4284390462u;
    private uint spaceArgb = 4290265127u;
    private uint textArgb = 4283005635u;
    private uint borderArgb = 4293978884u;
    private uint shadeArgb = 4280820596u;
    private uint highlightArgb = 4288201377u;
    private uint gridArgb = 4291526684u;
    private uint frameArgb = 4286197368u;
    private int errorBits = 8;
    private double labelSpacing = 0.0417;
    private int rowLimit = 8;
    private int columnLimit = 1;
    private string extraPrefix = string.Empty;
    private string extraSuffix = string.Empty;
    private string extraCode = string.Empty;
    private double textCellHeight = 0.010416666666666666;
    private double textCellWidth = 0.03125;
    /// <summary>
    /// BuildSymbology overwrites this through CheckValid's out parameter before it creates any
    /// symbol.
    /// </summary>
    internal bool IsReady = true;

    /// <summary>
    /// Sets the defaults that have no field initialiser. The colours go through their setters,
    /// which only assign, so construction leaves needsRedraw at its initial true. Bar and space
    /// colours both start black and the back colour white.
    /// </summary>
    public BarcodeGenerator()
    {
        data = string.Empty;
        SetBarColor(SKColors.Black);
        SetSpaceColor(SKColors.Black);
        textPointSize = 8f;
        barWidthRatio = 0.2;
        spacingAbove = 0.2;
        spacingBelow = 0.1;
        moduleWidth = 0.010416666666666666;
        magnification = 2d;
        caption = StringTable.Get(-1373942369);
        barHeight = 0.1;
        showCaption = true;
        captionPosition = CaptionPlacement.AboveCenter;
        captionBelowPosition = CaptionPlacement.BelowCenter;
        xOffset = 0d;
        SetBorderColor(SKColors.Black);
        showBorder = true;
        leftMargin = 0d;
        topMargin = 0d;
        // Right and bottom margins start at 1, while left and top start at 0. None of these four
        // margin setters raises needsRedraw.
        rightMargin = 1d;
        bottomMargin = 1d;
        SetBackColor(SKColors.White);
        showCaptionBelow = true;
        captionOffset = 0.25;
        useCustomPattern = false;
        // Starts true. The value is copied to every symbol through SetInverted at the end of
        // BuildSymbology.
        inverted = true;
        quietZone = 0.0313;
        gapWidth = 0.08;
        thickness = 0.0208;
        checksumOption = BorderStyle.None;
        bearerBarWidth = 0.05;
    }

    /// <summary>
    /// Creates an empty BarGroup lazily, so callers get a non-null canvas before any build. After a
    /// successful build it returns the symbol's canvas.
    /// </summary>
    internal BarGroup GetCanvas()
    {
        if (canvas == null)
        {
            canvas = new BarGroup();
        }
        return canvas;
    }

    /// <summary>
    /// Replaces the canvas without raising needsRedraw. A null stored here is replaced by a new
    /// empty group on the next GetCanvas.
    /// </summary>
    internal void SetCanvas(BarGroup value)
    {
        canvas = value;
    }

    /// <summary>
    /// BuildSymbology neither reads nor clears this flag.
    /// </summary>
    public bool GetNeedsRedraw() => needsRedraw;

    public void SetNeedsRedraw(bool value)
    {
        needsRedraw = value;
    }

    public LengthUnit GetOutputOptions() => outputOptions;

    public void SetOutputOptions(LengthUnit value)
    {
        outputOptions = value;
    }

    public Margins GetMargin() => margin;

    /// <summary>
    /// Always raises needsRedraw, even when an equal Margins value is set again.
    /// </summary>
    public void SetMargin(Margins value)
    {
        margin = value;
        SetNeedsRedraw(true);
    }

    public double GetScale() => scale;

    /// <summary>
    /// Raises needsRedraw only on a change, and the exact double comparison treats any bit
    /// difference as a change. BuildSymbology converts the scale with ToBase and applies it to
    /// every symbol after the symbology switch.
    /// </summary>
    public void SetScale(double value)
    {
        if (scale != value)
        {
            scale = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetAdditionalText() => additionalText;

    /// <summary>
    /// During a build this text becomes the encoding name of the Aztec and GS1 Aztec symbols.
    /// </summary>
    public void SetAdditionalText(string value)
    {
        if (additionalText != value)
        {
            additionalText = value;
            SetNeedsRedraw(true);
        }
    }

    public CharsetKind GetExtendedCharset() => extendedCharset;

    /// <summary>
    /// Applied to the MSI symbol through SetCheckMode, after SetValue in that branch.
    /// </summary>
    public void SetExtendedCharset(CharsetKind value)
    {
        if (extendedCharset != value)
        {
            extendedCharset = value;
            SetNeedsRedraw(true);
        }
    }

    /// <summary>
    /// With a non-empty dataFormat, the data fills placeholder {0}: a format of "ID-{0}" with data
    /// "42" gives "ID-42". An invalid format string makes string.Format throw FormatException.
    /// </summary>
    public string GetData() => string.IsNullOrEmpty(dataFormat) ? data : string.Format(dataFormat, data);

    /// <summary>
    /// Assigns without comparing and without raising needsRedraw. A null is stored as is: GetData
    /// returns null when no format is set, and string.Format renders a null argument as empty text.
    /// </summary>
    public void SetData(string value)
    {
        data = value;
    }

    public string GetCaption() => caption;

    /// <summary>
    /// Raises needsRedraw only when the text differs. String inequality is ordinal here, so a
    /// change of case counts as a change.
    /// </summary>
    public void SetCaption(string value)
    {
        if (caption != value)
        {
            caption = value;
            SetNeedsRedraw(true);
        }
    }

    public SKColor GetBarColor() => barColor;

    /// <summary>
    /// The colour setters only assign and never raise needsRedraw.
    /// </summary>
    public void SetBarColor(SKColor value)
    {
        barColor = value;
    }

    public SKColor GetBackColor() => backColor;

    public void SetBackColor(SKColor value)
    {
        backColor = value;
    }

    public SKColor GetSpaceColor() => spaceColor;

    public void SetSpaceColor(SKColor value)
    {
        spaceColor = value;
    }

    public float GetTextPointSize() => textPointSize;

    public void SetTextPointSize(float value)
    {
        textPointSize = value;
    }

    public double GetBarWidthRatio() => barWidthRatio;

    public void SetBarWidthRatio(double value)
    {
        if (barWidthRatio != value)
        {
            barWidthRatio = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetModuleWidth() => moduleWidth;

    public void SetModuleWidth(double value)
    {
        if (moduleWidth != value)
        {
            moduleWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetMagnification() => magnification;

    public void SetMagnification(double value)
    {
        if (magnification != value)
        {
            magnification = value;
            SetNeedsRedraw(true);
        }
    }

    public SKTypeface GetTypeface() => typeface;

    public void SetTypeface(SKTypeface value)
    {
        typeface = value;
    }

    public double GetBarHeight() => barHeight;

    /// <summary>
    /// Unlike most numeric setters, this one raises needsRedraw even when the value is unchanged.
    /// </summary>
    public void SetBarHeight(double value)
    {
        barHeight = value;
        SetNeedsRedraw(true);
    }

    public bool GetShowCaption() => showCaption;

    public void SetShowCaption(bool value)
    {
        showCaption = value;
    }

    public CaptionPlacement GetCaptionPosition() => captionPosition;

    /// <summary>
    /// If the new above placement equals the current below placement, AdjustCaptionPositions first
    /// flips the below placement to its mirror. The assignment that follows then repeats the
    /// placement it already set. Neither caption setter raises needsRedraw.
    /// </summary>
    public void SetCaptionPosition(CaptionPlacement value)
    {
        if (value.Equals(captionBelowPosition))
        {
            AdjustCaptionPositions(value, StringTable.Get(-1373942388));
        }
        captionPosition = value;
    }

    public CaptionPlacement GetCaptionBelowPosition() => captionBelowPosition;

    /// <summary>
    /// Mirror of SetCaptionPosition: a collision flips the above placement instead. For example,
    /// with captionPosition at BelowLeft, setting BelowLeft here moves captionPosition to AboveLeft
    /// and keeps BelowLeft below.
    /// </summary>
    public void SetCaptionBelowPosition(CaptionPlacement value)
    {
        if (value.Equals(captionPosition))
        {
            AdjustCaptionPositions(value, StringTable.Get(-1373942341));
        }
        captionBelowPosition = value;
    }

    public double GetXOffset() => xOffset;

    public void SetXOffset(double value)
    {
        xOffset = value;
    }

    public SKColor GetBorderColor() => borderColor;

    public void SetBorderColor(SKColor value)
    {
        borderColor = value;
    }

    public bool GetShowBorder() => showBorder;

    public void SetShowBorder(bool value)
    {
        if (showBorder != value)
        {
            showBorder = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetLeftMargin() => leftMargin;

    public void SetLeftMargin(double value)
    {
        leftMargin = value;
    }

    public double GetTopMargin() => topMargin;

    public void SetTopMargin(double value)
    {
        topMargin = value;
    }

    public double GetRightMargin() => rightMargin;

    public void SetRightMargin(double value)
    {
        rightMargin = value;
    }

    public double GetBottomMargin() => bottomMargin;

    public void SetBottomMargin(double value)
    {
        bottomMargin = value;
    }

    public double GetSpacingAbove() => spacingAbove;

    public void SetSpacingAbove(double value)
    {
        if (spacingAbove != value)
        {
            spacingAbove = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetSpacingBelow() => spacingBelow;

    public void SetSpacingBelow(double value)
    {
        if (spacingBelow != value)
        {
            spacingBelow = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetShowCaptionBelow() => showCaptionBelow;

    /// <summary>
    /// Turning the below caption on forces its placement back to BelowCenter through
    /// SetCaptionBelowPosition. If the above placement was BelowCenter, that moves it to
    /// AboveCenter. Turning the caption off leaves both placements as they were.
    /// </summary>
    public void SetShowCaptionBelow(bool value)
    {
        if (showCaptionBelow != value)
        {
            showCaptionBelow = value;
            if (value)
            {
                SetCaptionBelowPosition(CaptionPlacement.BelowCenter);
            }
            SetNeedsRedraw(true);
        }
    }

    public double GetCaptionOffset() => captionOffset;

    public void SetCaptionOffset(double value)
    {
        if (captionOffset != value)
        {
            captionOffset = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseCustomPattern() => useCustomPattern;

    public void SetUseCustomPattern(bool value)
    {
        useCustomPattern = value;
    }

    public bool GetInverted() => inverted;

    public void SetInverted(bool value)
    {
        if (inverted != value)
        {
            inverted = value;
            SetNeedsRedraw(true);
        }
    }

    public BorderStyle GetChecksumOption() => checksumOption;

    public void SetChecksumOption(BorderStyle value)
    {
        if (checksumOption != value)
        {
            checksumOption = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetBearerBarWidth() => bearerBarWidth;

    public void SetBearerBarWidth(double value)
    {
        if (bearerBarWidth != value)
        {
            bearerBarWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetCheckDigitVisible() => checkDigitVisible;

    public void SetCheckDigitVisible(bool value)
    {
        checkDigitVisible = value;
    }

    public Mode GetPrimaryText() => primaryText;

    public void SetPrimaryText(Mode value)
    {
        if (primaryText != value)
        {
            primaryText = value;
            SetNeedsRedraw(true);
        }
    }

    public Mode GetSecondaryText() => secondaryText;

    public void SetSecondaryText(Mode value)
    {
        if (secondaryText != value)
        {
            secondaryText = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseGuardBars() => useGuardBars;

    public void SetUseGuardBars(bool value)
    {
        if (useGuardBars != value)
        {
            useGuardBars = value;
            SetNeedsRedraw(true);
        }
    }

    public SymbolMetrics GetSymbolOptions() => symbolOptions;

    public void SetSymbolOptions(SymbolMetrics value)
    {
        if (symbolOptions != value)
        {
            symbolOptions = value;
            SetNeedsRedraw(true);
        }
    }

    public BarcodeSymbology GetSymbology() => symbology;

    public void SetSymbology(BarcodeSymbology value)
    {
        if (symbology != value)
        {
            symbology = value;
            SetNeedsRedraw(true);
        }
    }

    public ErrorCorrectionOption GetErrorCorrection() => errorCorrection;

    public void SetErrorCorrection(ErrorCorrectionOption value)
    {
        if (errorCorrection != value)
        {
            errorCorrection = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseFullAscii() => useFullAscii;

    public void SetUseFullAscii(bool value)
    {
        if (useFullAscii != value)
        {
            useFullAscii = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetModuleGap() => moduleGap;

    public void SetModuleGap(double value)
    {
        if (moduleGap != value)
        {
            moduleGap = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetCellHeight() => cellHeight;

    public void SetCellHeight(double value)
    {
        if (cellHeight != value)
        {
            cellHeight = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetCellWidth() => cellWidth;

    public void SetCellWidth(double value)
    {
        if (cellWidth != value)
        {
            cellWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetIsLinked() => isLinked;

    public void SetIsLinked(bool value)
    {
        if (isLinked != value)
        {
            isLinked = value;
            SetNeedsRedraw(true);
        }
    }

    public MatrixDimensions GetDataMatrixShape() => dataMatrixShape;

    public void SetDataMatrixShape(MatrixDimensions value)
    {
        if (dataMatrixShape != value)
        {
            dataMatrixShape = value;
            SetNeedsRedraw(true);
        }
    }

    public MatrixSizeOption GetSize() => size;

    public void SetSize(MatrixSizeOption value)
    {
        if (size != value)
        {
            size = value;
            SetNeedsRedraw(true);
        }
    }

    public SupplementMode GetSupplement() => supplement;

    public void SetSupplement(SupplementMode value)
    {
        if (supplement != value)
        {
            supplement = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetExtraSpacing() => extraSpacing;

    public void SetExtraSpacing(double value)
    {
        if (extraSpacing != value)
        {
            extraSpacing = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetEdgeWidth() => edgeWidth;

    public void SetEdgeWidth(double value)
    {
        if (edgeWidth != value)
        {
            edgeWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetSupplementText() => supplementText;

    public void SetSupplementText(string value)
    {
        if (supplementText != value)
        {
            supplementText = value;
            SetNeedsRedraw(true);
        }
    }

    public BarcodeFormat GetFormat() => format;

    public void SetFormat(BarcodeFormat value)
    {
        if (format != value)
        {
            format = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetWidth() => width;

    public void SetWidth(int value)
    {
        if (width != value)
        {
            width = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetHeight() => height;

    public void SetHeight(int value)
    {
        if (height != value)
        {
            height = value;
            SetNeedsRedraw(true);
        }
    }

    public SecurityLevel GetSecurityLevel() => securityLevel;

    public void SetSecurityLevel(SecurityLevel value)
    {
        if (securityLevel != value)
        {
            securityLevel = value;
            SetNeedsRedraw(true);
        }
    }

    public OrientationMode GetOrientation() => orientation;

    public void SetOrientation(OrientationMode value)
    {
        if (orientation != value)
        {
            orientation = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseCompactMode() => useCompactMode;

    public void SetUseCompactMode(bool value)
    {
        if (useCompactMode != value)
        {
            useCompactMode = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetGapWidth() => gapWidth;

    public void SetGapWidth(double value)
    {
        if (gapWidth != value)
        {
            gapWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetThickness() => thickness;

    public void SetThickness(double value)
    {
        if (thickness != value)
        {
            thickness = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetQuietZone() => quietZone;

    public void SetQuietZone(double value)
    {
        if (quietZone != value)
        {
            quietZone = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseAutoSize() => useAutoSize;

    public void SetUseAutoSize(bool value)
    {
        if (useAutoSize != value)
        {
            useAutoSize = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetSuppressTerminator() => suppressTerminator;

    /// <summary>
    /// Assigns on change but, unlike its neighbours, never raises needsRedraw. The EAN and UPC
    /// branches pass the value to their symbols after SetValue.
    /// </summary>
    public void SetSuppressTerminator(bool value)
    {
        if (suppressTerminator != value)
        {
            suppressTerminator = value;
        }
    }

    public QrVersion GetQrVersion() => qrVersion;

    public void SetQrVersion(QrVersion value)
    {
        if (qrVersion != value)
        {
            qrVersion = value;
            SetNeedsRedraw(true);
        }
    }

    public EccLevel GetEccLevel() => eccLevel;

    public void SetEccLevel(EccLevel value)
    {
        if (eccLevel != value)
        {
            eccLevel = value;
            SetNeedsRedraw(true);
        }
    }

    public QrMode GetQrMode() => qrMode;

    public void SetQrMode(QrMode value)
    {
        if (qrMode != value)
        {
            qrMode = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetPrefixCode() => prefixCode;

    public void SetPrefixCode(string value)
    {
        if (prefixCode != value)
        {
            prefixCode = value;
            SetNeedsRedraw(true);
        }
    }

    public CodeSetKind GetCodeSet() => codeSet;

    public void SetCodeSet(CodeSetKind value)
    {
        if (codeSet != value)
        {
            codeSet = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetSymbolSize() => symbolSize;

    public void SetSymbolSize(int value)
    {
        if (symbolSize != value)
        {
            symbolSize = value;
            SetNeedsRedraw(true);
        }
    }

    public DimensionSet GetDimensions() => dimensions;

    public void SetDimensions(DimensionSet value)
    {
        if (dimensions != value)
        {
            dimensions = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetFineBarWidth() => fineBarWidth;

    public void SetFineBarWidth(double value)
    {
        if (fineBarWidth != value)
        {
            fineBarWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetCoarseBarWidth() => coarseBarWidth;

    public void SetCoarseBarWidth(double value)
    {
        if (coarseBarWidth != value)
        {
            coarseBarWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetSpacing() => spacing;

    public void SetSpacing(double value)
    {
        if (spacing != value)
        {
            spacing = value;
            SetNeedsRedraw(true);
        }
    }

    public AztecOptions GetAztecOptions() => aztecOptions;

    public void SetAztecOptions(AztecOptions value)
    {
        if (aztecOptions != value)
        {
            aztecOptions = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetColumnCount() => columnCount;

    public void SetColumnCount(int value)
    {
        if (columnCount != value)
        {
            columnCount = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetRowCount() => rowCount;

    public void SetRowCount(int value)
    {
        if (rowCount != value)
        {
            rowCount = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetLayerCount() => layerCount;

    public void SetLayerCount(int value)
    {
        if (layerCount != value)
        {
            layerCount = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetMacroIndex() => macroIndex;

    public void SetMacroIndex(int value)
    {
        if (macroIndex != value)
        {
            macroIndex = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetMacroSegmentId() => macroSegmentId;

    public void SetMacroSegmentId(string value)
    {
        if (macroSegmentId != value)
        {
            macroSegmentId = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetSeparation() => separation;

    public void SetSeparation(double value)
    {
        if (separation != value)
        {
            separation = value;
            SetNeedsRedraw(true);
        }
    }

    public ModuleShape GetModuleShape() => moduleShape;

    public void SetModuleShape(ModuleShape value)
    {
        if (moduleShape != value)
        {
            moduleShape = value;
            SetNeedsRedraw(true);
        }
    }

    public FormatKind GetTextAlignment() => textAlignment;

    /// <summary>
    /// The ISBT-128 branch uses this as its symbol's format, and the ISBT DataMatrix branch uses it
    /// as the symbol kind.
    /// </summary>
    public void SetTextAlignment(FormatKind value)
    {
        if (textAlignment != value)
        {
            textAlignment = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetShowHumanText() => showHumanText;

    public void SetShowHumanText(bool value)
    {
        if (showHumanText != value)
        {
            showHumanText = value;
            SetNeedsRedraw(true);
        }
    }

    public SKColor GetTextColor() => textColor;

    public void SetTextColor(SKColor value)
    {
        textColor = value;
    }

    public SKTypeface GetCaptionTypeface() => captionTypeface;

    public void SetCaptionTypeface(SKTypeface value)
    {
        captionTypeface = value;
    }

    public float GetCaptionPointSize() => captionPointSize;

    public void SetCaptionPointSize(float value)
    {
        captionPointSize = value;
    }

    public string GetCustomText() => customText;

    public void SetCustomText(string value)
    {
        customText = value;
    }

    public int GetEncodedColumns() => encodedColumns;

    /// <summary>
    /// The change test runs before the value is checked. Setting 7 while the field is 4 stores 4
    /// again but still raises needsRedraw. A value of 6 is stored as is, while 3 and 24 fall back
    /// to 4.
    /// </summary>
    public void SetEncodedColumns(int value)
    {
        if (encodedColumns != value)
        {
            if (value >= 2 && value <= 22 && value % 2 == 0)
            {
                encodedColumns = value;
            }
            else
            {
                encodedColumns = 4;
            }
            SetNeedsRedraw(true);
        }
    }

    public MaxiCodeMode GetMaxiCodeMode() => maxiCodeMode;

    public void SetMaxiCodeMode(MaxiCodeMode value)
    {
        if (maxiCodeMode != value)
        {
            maxiCodeMode = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseExtension() => useExtension;

    public void SetUseExtension(bool value)
    {
        if (useExtension != value)
        {
            useExtension = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetStartRow() => startRow;

    public void SetStartRow(int value)
    {
        if (startRow != value)
        {
            startRow = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetEndRow() => endRow;

    public void SetEndRow(int value)
    {
        if (endRow != value)
        {
            endRow = value;
            SetNeedsRedraw(true);
        }
    }

    public VariantKind GetVariant() => variant;

    public void SetVariant(VariantKind value)
    {
        if (variant != value)
        {
            variant = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetPrefix() => prefix;

    public void SetPrefix(string value)
    {
        if (prefix != value)
        {
            prefix = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetMinimumWidth() => minimumWidth;

    public void SetMinimumWidth(int value)
    {
        if (minimumWidth != value)
        {
            minimumWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetMinimumHeight() => minimumHeight;

    public void SetMinimumHeight(int value)
    {
        if (minimumHeight != value)
        {
            minimumHeight = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetPostalCode() => postalCode;

    public void SetPostalCode(string value)
    {
        if (postalCode != value)
        {
            postalCode = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetAddOnText() => addOnText;

    public void SetAddOnText(string value)
    {
        if (addOnText != value)
        {
            addOnText = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetCompactMargin() => compactMargin;

    public void SetCompactMargin(double value)
    {
        if (compactMargin != value)
        {
            compactMargin = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetTertiaryText() => tertiaryText;

    public void SetTertiaryText(string value)
    {
        if (tertiaryText != value)
        {
            tertiaryText = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetShowBearerBar() => showBearerBar;

    public void SetShowBearerBar(bool value)
    {
        if (showBearerBar != value)
        {
            showBearerBar = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseTruncation() => useTruncation;

    public void SetUseTruncation(bool value)
    {
        if (useTruncation != value)
        {
            useTruncation = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetExtendedText() => extendedText;

    public void SetExtendedText(string value)
    {
        if (extendedText != value)
        {
            extendedText = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetAutoCheckDigit() => autoCheckDigit;

    public void SetAutoCheckDigit(bool value)
    {
        autoCheckDigit = value;
    }

    public string GetCaptionFormat() => captionFormat;

    public void SetCaptionFormat(string value)
    {
        captionFormat = value;
    }

    public string GetDataFormat() => dataFormat;

    public void SetDataFormat(string value)
    {
        dataFormat = value;
    }

    public bool GetAutoColumns() => autoColumns;

    public void SetAutoColumns(bool value)
    {
        if (autoColumns != value)
        {
            autoColumns = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetEnableAddOn() => enableAddOn;

    public void SetEnableAddOn(bool value)
    {
        if (enableAddOn != value)
        {
            enableAddOn = value;
            SetNeedsRedraw(true);
        }
    }

    public AddOnLayout GetAddOnLayout() => addOnLayout;

    public void SetAddOnLayout(AddOnLayout value)
    {
        if (addOnLayout != value)
        {
            addOnLayout = value;
            SetNeedsRedraw(true);
        }
    }

    public MatrixStyle GetMatrixStyle() => matrixStyle;

    public void SetMatrixStyle(MatrixStyle value)
    {
        if (matrixStyle != value)
        {
            matrixStyle = value;
            SetNeedsRedraw(true);
        }
    }

    public PatchStyle GetPatchStyle() => patchStyle;

    public void SetPatchStyle(PatchStyle value)
    {
        if (patchStyle != value)
        {
            patchStyle = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetLinkedText() => linkedText;

    public void SetLinkedText(string value)
    {
        if (linkedText != value)
        {
            linkedText = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetCaptionSpacing() => captionSpacing;

    public void SetCaptionSpacing(double value)
    {
        if (captionSpacing != value)
        {
            captionSpacing = value;
            SetNeedsRedraw(true);
        }
    }

    public BarcodeComponent GetPrimaryBarcode() => primaryBarcode;

    /// <summary>
    /// Only the ITF-14 and DUN-14 ITF branches pass this component to their symbol, together with
    /// the secondary one.
    /// </summary>
    public void SetPrimaryBarcode(BarcodeComponent value)
    {
        if (primaryBarcode != value)
        {
            primaryBarcode = value;
            SetNeedsRedraw(true);
        }
    }

    public BarcodeComponent GetSecondaryBarcode() => secondaryBarcode;

    public void SetSecondaryBarcode(BarcodeComponent value)
    {
        if (secondaryBarcode != value)
        {
            secondaryBarcode = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetIsComposite() => isComposite;

    public void SetIsComposite(bool value)
    {
        isComposite = value;
    }

    public Hashtable GetAttributes() => attributes;

    /// <summary>
    /// Replaces the whole table, null included. BuildSymbology calls this with null before building
    /// and with the symbol's attributes afterwards.
    /// </summary>
    public void SetAttributes(Hashtable value)
    {
        attributes = value;
    }

    public string GetHint() => hint;

    public void SetHint(string value)
    {
        hint = value;
    }

    public string GetHeader() => header;

    public void SetHeader(string value)
    {
        header = value;
    }

    public ImagePlacement GetCompression() => compression;

    public void SetCompression(ImagePlacement value)
    {
        compression = value;
    }

    public int GetPaddingWidth() => paddingWidth;

    public void SetPaddingWidth(int value)
    {
        paddingWidth = value;
    }

    public int GetMaxDimension() => maxDimension;

    public void SetMaxDimension(int value)
    {
        maxDimension = value;
    }

    public bool GetUseBearerBars() => useBearerBars;

    public void SetUseBearerBars(bool value)
    {
        if (useBearerBars != value)
        {
            useBearerBars = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseMatrixMode() => useMatrixMode;

    public void SetUseMatrixMode(bool value)
    {
        if (useMatrixMode != value)
        {
            useMatrixMode = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetExtraWidth() => extraWidth;

    public void SetExtraWidth(int value)
    {
        if (extraWidth != value)
        {
            extraWidth = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetExtraHeight() => extraHeight;

    public void SetExtraHeight(int value)
    {
        if (extraHeight != value)
        {
            extraHeight = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetUseRowHeight() => useRowHeight;

    public void SetUseRowHeight(bool value)
    {
        if (useRowHeight != value)
        {
            useRowHeight = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetAddonGap() => addonGap;

    public void SetAddonGap(double value)
    {
        if (addonGap != value)
        {
            addonGap = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetBodyText() => bodyText;

    public void SetBodyText(string value)
    {
        if (bodyText != value)
        {
            bodyText = value;
            SetNeedsRedraw(true);
        }
    }

    public FrameStyle GetFrameStyle() => frameStyle;

    public void SetFrameStyle(FrameStyle value)
    {
        if (frameStyle != value)
        {
            frameStyle = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetGap() => gap;

    public void SetGap(double value)
    {
        if (gap != value)
        {
            gap = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetIsGs1Encoded() => isGs1Encoded;

    public void SetIsGs1Encoded(bool value)
    {
        if (isGs1Encoded != value)
        {
            isGs1Encoded = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetForceChecksum() => forceChecksum;

    public void SetForceChecksum(bool value)
    {
        forceChecksum = value;
    }

    public bool GetUseSeparator() => useSeparator;

    public void SetUseSeparator(bool value)
    {
        useSeparator = value;
    }

    public bool GetUseWhitespace() => useWhitespace;

    public void SetUseWhitespace(bool value)
    {
        useWhitespace = value;
    }

    public bool GetUseBorderLine() => useBorderLine;

    public void SetUseBorderLine(bool value)
    {
        useBorderLine = value;
    }

    public EncodingKind GetEncodingMode() => encodingMode;

    public void SetEncodingMode(EncodingKind value)
    {
        if (encodingMode != value)
        {
            encodingMode = value;
            SetNeedsRedraw(true);
        }
    }

    public TableKind GetTableType() => tableType;

    public void SetTableType(TableKind value)
    {
        if (tableType != value)
        {
            tableType = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetBarArgb() => barArgb;

    public void SetBarArgb(uint value)
    {
        if (barArgb != value)
        {
            barArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetSpaceArgb() => spaceArgb;

    public void SetSpaceArgb(uint value)
    {
        if (spaceArgb != value)
        {
            spaceArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetTextArgb() => textArgb;

    public void SetTextArgb(uint value)
    {
        if (textArgb != value)
        {
            textArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetBorderArgb() => borderArgb;

    public void SetBorderArgb(uint value)
    {
        if (borderArgb != value)
        {
            borderArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetShadeArgb() => shadeArgb;

    public void SetShadeArgb(uint value)
    {
        if (shadeArgb != value)
        {
            shadeArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetHighlightArgb() => highlightArgb;

    public void SetHighlightArgb(uint value)
    {
        if (highlightArgb != value)
        {
            highlightArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetGridArgb() => gridArgb;

    public void SetGridArgb(uint value)
    {
        if (gridArgb != value)
        {
            gridArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public uint GetFrameArgb() => frameArgb;

    public void SetFrameArgb(uint value)
    {
        if (frameArgb != value)
        {
            frameArgb = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetErrorBits() => errorBits;

    public void SetErrorBits(int value)
    {
        if (errorBits != value)
        {
            errorBits = value;
            SetNeedsRedraw(true);
        }
    }

    public double GetLabelSpacing() => labelSpacing;

    public void SetLabelSpacing(double value)
    {
        if (labelSpacing != value)
        {
            labelSpacing = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetRowLimit() => rowLimit;

    public void SetRowLimit(int value)
    {
        if (rowLimit != value)
        {
            rowLimit = value;
            SetNeedsRedraw(true);
        }
    }

    public int GetColumnLimit() => columnLimit;

    public void SetColumnLimit(int value)
    {
        if (columnLimit != value)
        {
            columnLimit = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetExtraPrefix() => extraPrefix;

    public void SetExtraPrefix(string value)
    {
        if (extraPrefix != value)
        {
            extraPrefix = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetExtraSuffix() => extraSuffix;

    public void SetExtraSuffix(string value)
    {
        if (extraSuffix != value)
        {
            extraSuffix = value;
            SetNeedsRedraw(true);
        }
    }

    public string GetExtraCode() => extraCode;

    public void SetExtraCode(string value)
    {
        if (extraCode != value)
        {
            extraCode = value;
            SetNeedsRedraw(true);
        }
    }

    public bool GetShowLabel() => showLabel;

    public void SetShowLabel(bool value)
    {
        showLabel = value;
    }

    public double GetTextCellHeight() => textCellHeight;

    /// <summary>
    /// Both text-cell setters raise needsRedraw unconditionally. Their values are converted with
    /// ToBase and read only by the TLC39 branch of BuildSymbology.
    /// </summary>
    public void SetTextCellHeight(double value)
    {
        textCellHeight = value;
        SetNeedsRedraw(true);
    }

    public double GetTextCellWidth() => textCellWidth;

    public void SetTextCellWidth(double value)
    {
        textCellWidth = value;
        SetNeedsRedraw(true);
    }

    public ModuleSet GetModule() => module;

    public void SetModule(ModuleSet value)
    {
        if (module != value)
        {
            module = value;
            SetNeedsRedraw(true);
        }
    }

    /// <summary>
    /// Maps a placement to the same alignment on the opposite side, such as AboveLeft to BelowLeft
    /// and back. A value outside the eight listed leaves the mirror at AboveCenter. The caller
    /// string decides which field keeps the requested placement and which gets the mirror.
    /// </summary>
    private void AdjustCaptionPositions(CaptionPlacement placement, string caller)
    {
        CaptionPlacement opposite = CaptionPlacement.AboveCenter;
        switch (placement)
        {
            case CaptionPlacement.AboveCenter:
                opposite = CaptionPlacement.BelowCenter;
                break;
            case CaptionPlacement.AboveLeft:
                opposite = CaptionPlacement.BelowLeft;
                break;
            case CaptionPlacement.AboveRight:
                opposite = CaptionPlacement.BelowRight;
                break;
            case CaptionPlacement.AboveJustify:
                opposite = CaptionPlacement.BelowJustify;
                break;
            case CaptionPlacement.BelowCenter:
                opposite = CaptionPlacement.AboveCenter;
                break;
            case CaptionPlacement.BelowLeft:
                opposite = CaptionPlacement.AboveLeft;
                break;
            case CaptionPlacement.BelowRight:
                opposite = CaptionPlacement.AboveRight;
                break;
            case CaptionPlacement.BelowJustify:
                opposite = CaptionPlacement.AboveJustify;
                break;
        }
        // Ordinal string equality against the same table entry that SetCaptionPosition sends: a
        // match gives the above field the request and the below field the mirror; any other caller
        // gets the reverse.
        if (caller == StringTable.Get(-1373942388))
        {
            captionBelowPosition = opposite;
            captionPosition = placement;
            return;
        }
        captionPosition = opposite;
        captionBelowPosition = placement;
    }

    /// <summary>
    /// Converts one character to its digit value with the invariant culture. Any non-digit
    /// character makes int.Parse throw FormatException, so the helpers that call this fail on
    /// letters, spaces or separators.
    /// </summary>
    private static int ParseDigit(char digit)
    {
        return int.Parse(digit.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Weights digits from the right: the last digit and every second one before it count three
    /// times, the rest once. The result is what the sum needs to reach the next multiple of ten.
    /// For "123", 3 and 1 tripled give 12, plus 2 is 14, remainder 4, check 6. A null or empty
    /// string throws a plain Exception.
    /// </summary>
    public static int ComputeGs1CheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = true;
            // Walking backwards makes the weighting independent of length, so the rightmost digit
            // is always weighted three.
            for (int i = value.Length - 1; i >= 0; i--)
            {
                if (odd)
                {
                    oddSum += ParseDigit(value[i]);
                }
                else
                {
                    evenSum += ParseDigit(value[i]);
                }
                odd = !odd;
            }
            int check = (oddSum * 3 + evenSum) % 10;
            // A zero remainder stays 0 instead of becoming 10, which keeps the result a single
            // digit. The other helpers below use the same step.
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Scans left to right, weighting digits at even indexes by 4 and those at odd indexes by 9. It
    /// returns the complement to ten of the sum's last digit. For "123", 1 and 3 give 16 and 2
    /// gives 18, total 34, check 6. Null or empty throws.
    /// </summary>
    public static int ComputeWeightedCheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (odd)
                {
                    oddSum += ParseDigit(value[i]);
                }
                else
                {
                    evenSum += ParseDigit(value[i]);
                }
                odd = !odd;
            }
            int check = (oddSum * 9 + evenSum * 4) % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Doubles digits at even indexes counting from the left, starting with index 0, and adds
    /// odd-index digits as they are. A doubled value above 9 contributes the sum of its two digits.
    /// For "79", 7 doubles to 14, giving 5; plus 9 is 14, so the check is 6. Null or empty throws.
    /// </summary>
    public static int ComputeLuhnCheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int doubledSum = 0;
            int plainSum = 0;
            bool plain = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (plain)
                {
                    plainSum += ParseDigit(value[i]);
                }
                else
                {
                    int doubled = ParseDigit(value[i]) * 2;
                    if (doubled > 9)
                    {
                        // A doubled digit is at most 18, so it has exactly two characters here.
                        // Adding them is the same as subtracting 9; for example 16 gives 1 + 6 =
                        // 7.
                        doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
                    }
                    else
                    {
                        doubledSum += doubled;
                    }
                }
                plain = !plain;
            }
            int check = (plainSum + doubledSum) % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Weights digits at even indexes by 1 and at odd indexes by 3, counting from the left, then
    /// takes the complement to ten. For "400638133393" the sums are 20 and 23, so 20 + 69 = 89 and
    /// the check is 1. For odd lengths the result differs from ComputeGs1CheckDigit, which counts
    /// from the right.
    /// </summary>
    public static int ComputeEan13CheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (odd)
                {
                    oddSum += ParseDigit(value[i]);
                }
                else
                {
                    evenSum += ParseDigit(value[i]);
                }
                odd = !odd;
            }
            int check = (oddSum * 3 + evenSum) % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Even-index digits count once and odd-index digits eleven times. The decimal digits of that
    /// total are added, and the last digit of that sum is returned with no complement to ten. For
    /// "12": 1 + 2 × 11 = 23, then 2 + 3 = 5, result 5.
    /// </summary>
    public static int ComputeDigitSumCheck(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (odd)
                {
                    oddSum += ParseDigit(value[i]);
                }
                else
                {
                    evenSum += ParseDigit(value[i]);
                }
                odd = !odd;
            }
            int total = oddSum * 11 + evenSum;
            // For a non-negative int, ToString yields plain digits, which the loop parses again
            // one at a time.
            string digits = total.ToString();
            total = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                total += int.Parse(digits.Substring(i, 1));
            }
            return total % 10;
        }
        throw new Exception();
    }

    /// <summary>
    /// Thin wrapper over Regex.IsMatch. A null value or pattern throws ArgumentNullException, and
    /// the match may occur anywhere in the value unless the pattern is anchored.
    /// </summary>
    public static bool MatchesPattern(string value, string pattern)
    {
        return Regex.IsMatch(value, pattern);
    }

    /// <summary>
    /// Compares the first two characters with two string-table entries. A null or one-character
    /// value throws inside Substring, and the catch turns that into false.
    /// </summary>
    public static bool HasBookPrefix(string value)
    {
        try
        {
            string start = value.Substring(0, 2);
            return start == StringTable.Get(-1373942362) || start == StringTable.Get(-1373942353);
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Same guarded two-character test against a single table entry; short or null input yields
    /// false.
    /// </summary>
    public static bool HasPrefix99(string value)
    {
        try
        {
            return value.Substring(0, 2) == StringTable.Get(-1373942444);
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Three outcomes. Null or empty gives a fixed table entry. Fewer than six characters are
    /// left-padded with zeros to seven, so "123" becomes "0000123". Six or more keep only the first
    /// six behind a table prefix, so "1234567" loses its seventh character.
    /// </summary>
    public static string FormatEanVelocity(string value)
    {
        if (value == null || value.Length == 0)
        {
            return StringTable.Get(-1373942435);
        }
        if (value.Length < 6)
        {
            return value.PadLeft(7, '0');
        }
        return StringTable.Get(-1373932764) + value.Substring(0, 6);
    }

    /// <summary>
    /// Removes every occurrence of two separator strings taken from the table. Callers check for
    /// null first, since Replace on a null string would throw.
    /// </summary>
    private static string StripSeparators(string value)
    {
        return value.Replace(StringTable.Get(-1373931247), string.Empty).Replace(StringTable.Get(-1373929785), string.Empty);
    }

    /// <summary>
    /// Ten characters after stripping: the tenth is dropped and a table prefix goes in front of the
    /// first nine. Any other length comes back stripped but otherwise unchanged. Null or empty
    /// gives an empty string.
    /// </summary>
    public static string NormalizeIsbn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        string digits = StripSeparators(value);
        if (digits.Length == 10)
        {
            return StringTable.Get(-1373942449) + digits.Substring(0, 9);
        }
        return digits;
    }

    /// <summary>
    /// Eight stripped characters keep only the first seven, wrapped in a table prefix and suffix,
    /// so the eighth is discarded. Other lengths pass through stripped.
    /// </summary>
    public static string NormalizeIssn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        string digits = StripSeparators(value);
        if (digits.Length == 8)
        {
            return StringTable.Get(-1373942411) + digits.Substring(0, 7) + StringTable.Get(-1373938205);
        }
        return digits;
    }

    /// <summary>
    /// Ten stripped characters keep positions 1 to 8 behind a table prefix, dropping both the first
    /// and the last. Other lengths pass through stripped.
    /// </summary>
    public static string NormalizeIsmn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        string digits = StripSeparators(value);
        if (digits.Length == 10)
        {
            return StringTable.Get(-1373942429) + digits.Substring(1, 8);
        }
        return digits;
    }

    /// <summary>
    /// After stripping, the value must match a table pattern. A ten-character value is then checked
    /// with ComputeIsbn10CheckChar on its first nine characters. Any other length is treated as
    /// thirteen digits: BarcodeBase.ComputeCheckDigit on the first twelve must match the
    /// thirteenth.
    /// </summary>
    public static bool IsValidEanOrIsbn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        string digits = StripSeparators(value);
        bool valid = Regex.IsMatch(digits, StringTable.Get(-1373942418));
        if (valid)
        {
            if (digits.Length == 10)
            {
                valid = ComputeIsbn10CheckChar(digits.Substring(0, 9)) == digits[9];
            }
            else
            {
                // char.Parse needs the check digit to format as a single character, and indexing
                // digits[12] needs at least thirteen characters.
                valid = char.Parse(BarcodeBase.ComputeCheckDigit(digits.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == digits[12];
            }
        }
        return valid;
    }

    /// <summary>
    /// Requires exactly nine characters, weighted 10 down to 2, with the sum taken modulo 11.
    /// Remainder 0 gives '0', remainder 1 gives 'X', and any other remainder gives 11 minus it. For
    /// "030640615" the sum is 130; 130 mod 11 is 9, so the result is '2'. A wrong length or null
    /// throws ArgumentNullException.
    /// </summary>
    public static char ComputeIsbn10CheckChar(string value)
    {
        if (value != null && value.Length == 9)
        {
            int sum = 0;
            for (int i = 0; i < value.Length; i++)
            {
                sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (10 - i);
            }
            int remainder = sum % 11;
            if (remainder == 0)
            {
                return '0';
            }
            if (remainder == 1)
            {
                return 'X';
            }
            // Only remainders 2 to 10 reach this line, so 11 minus the remainder is 1 to 9 and
            // always a single character for char.Parse.
            remainder = 11 - remainder;
            return char.Parse(remainder.ToString(CultureInfo.InvariantCulture));
        }
        throw new ArgumentNullException();
    }

    /// <summary>
    /// The stripped value must match a table pattern, and its eighth character must then equal
    /// ComputeEan8CheckChar of the first seven. Null or empty gives false.
    /// </summary>
    public static bool IsValidEan8(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        string digits = StripSeparators(value);
        bool valid = Regex.IsMatch(digits, StringTable.Get(-1373942478));
        if (valid)
        {
            valid = ComputeEan8CheckChar(digits.Substring(0, 7)) == digits[7];
        }
        return valid;
    }

    /// <summary>
    /// Same mod-11 scheme as ComputeIsbn10CheckChar, over seven characters weighted 8 down to 2.
    /// For "1234567": 8 + 14 + 18 + 20 + 20 + 18 + 14 = 112; 112 mod 11 = 2, so the result is '9'.
    /// Any length other than seven throws ArgumentNullException.
    /// </summary>
    public static char ComputeEan8CheckChar(string value)
    {
        if (value != null && value.Length == 7)
        {
            int sum = 0;
            for (int i = 0; i < value.Length; i++)
            {
                sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (8 - i);
            }
            int remainder = sum % 11;
            if (remainder == 0)
            {
                return '0';
            }
            if (remainder == 1)
            {
                return 'X';
            }
            remainder = 11 - remainder;
            return char.Parse(remainder.ToString(CultureInfo.InvariantCulture));
        }
        throw new ArgumentNullException();
    }

    /// <summary>
    /// After the pattern match, a table prefix goes in front of characters 1 through 8, skipping
    /// the first character. The GS1 check digit of that string, formatted as a character, must
    /// equal the tenth character.
    /// </summary>
    public static bool IsValidSscc18(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        string digits = StripSeparators(value);
        bool valid = Regex.IsMatch(digits, StringTable.Get(-1373942490));
        if (valid)
        {
            valid = char.Parse(ComputeGs1CheckDigit(StringTable.Get(-1373933356) + digits.Substring(1, 8)).ToString(CultureInfo.InvariantCulture)) == digits[9];
        }
        return valid;
    }

    /// <summary>
    /// Every length setting passes through here before reaching a symbol, converting from the
    /// outputOptions unit. Counts, flags, magnification and text are passed unconverted.
    /// </summary>
    private double ToBase(double value)
    {
        return UnitConverter.ToBaseValue(GetOutputOptions(), value);
    }

    /// <summary>
    /// Copies bar-width ratio, magnification and module width to the symbol, with no bearer
    /// adjustment.
    /// </summary>
    private void ApplyLinearSize(BarcodeBase3 symbol)
    {
        symbol.SetBarWidthRatio(ToBase(GetBarWidthRatio()));
        symbol.SetMagnification(GetMagnification());
        symbol.SetModuleWidth(ToBase(GetModuleWidth()));
    }

    /// <summary>
    /// Like ApplyLinearSize, but when a checksum option is set and the bearer width is positive,
    /// the ratio grows by twice the bearer width and HasAddOnSpacing is raised. If ToBase left
    /// values unchanged, a ratio of 0.2 with bearer 0.05 would give 0.3.
    /// </summary>
    private void ApplyBarredSize(BarcodeBase3 symbol)
    {
        if (GetChecksumOption() != BorderStyle.None && GetBearerBarWidth() > 0d)
        {
            HasAddOnSpacing = true;
            symbol.SetBarWidthRatio(ToBase(GetBarWidthRatio()) + ToBase(2d * GetBearerBarWidth()));
        }
        else
        {
            symbol.SetBarWidthRatio(ToBase(GetBarWidthRatio()));
        }
        symbol.SetMagnification(GetMagnification());
        symbol.SetModuleWidth(ToBase(GetModuleWidth()));
    }

    /// <summary>
    /// Only the Frame option extends ExtendedWidth, by one bearer width on top of the bar height.
    /// With bar height 0.1, bearer 0.05 and an unchanging ToBase, the result would be 0.15. Other
    /// options leave the value seeded at the start of the build.
    /// </summary>
    private void ApplyBearerHeight()
    {
        if (GetChecksumOption() == BorderStyle.Frame && GetBearerBarWidth() > 0d)
        {
            ExtendedWidth = ToBase(GetBarHeight()) + ToBase(GetBearerBarWidth());
        }
    }

    /// <summary>
    /// Builds one symbol from the current settings in a fixed order: reset outputs, create and
    /// configure the symbol for the chosen symbology, apply the settings common to all symbols,
    /// validate, then publish canvas, encoded output and attributes. Any exception, including
    /// BarcodeException 11000 from the prefix and pattern checks, leaves the previous canvas and
    /// EncodedOutput and null attributes, and the original caption is still put back.
    /// </summary>
    public void BuildSymbology()
    {
        SetAttributes(null);
        CheckValid(false, out IsReady);
        // Assigned before the switch so the shared code after it always has an object. An unlisted
        // symbology reaches Validate as this Code39Symbol with no value set in this method.
        BarcodeBase3 symbol = new Code39Symbol();
        // Seeded before the switch so each symbology starts from the plain bar height; only
        // ApplyBearerHeight adds to it.
        ExtendedWidth = ToBase(GetBarHeight());
        IsLinearSymbol = false;
        HasAddOnSpacing = false;
        // The formatted caption replaces the stored one only while this build runs; the stored
        // caption is put back when the build ends. The data format is applied when the data text
        // is read (GetData). A format string with braces that are not valid placeholders makes
        // string.Format throw.
        string storedCaption = caption;
        try
        {
        if (!string.IsNullOrEmpty(captionFormat))
        {
            caption = string.Format(captionFormat, caption);
        }

        BarcodeSymbology kind = GetSymbology();
        // Each branch creates a symbol type, copies only the settings that type takes, and passes
        // the formatted caption through SetValue.
        switch (kind)
        {
            case BarcodeSymbology.Codabar:
                // The two text modes are copied as primary and secondary levels before the size is
                // applied.
                symbol = new CheckCodeBuilder();
                ((CheckCodeBuilder)symbol).SetPrimaryLevel(GetPrimaryText());
                ((CheckCodeBuilder)symbol).SetSecondaryLevel(GetSecondaryText());
                symbol.SetShowBorder(GetShowBorder());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            // Code 11 also receives the label flag, written directly to a field of the symbol.
            case BarcodeSymbology.Code11:
                symbol = new Code11Symbol();
                symbol.SetShowBorder(GetShowBorder());
                ((Code11Symbol)symbol).ShowLabel = GetShowLabel();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Code128:
            case BarcodeSymbology.SwissPostParcel:
            case BarcodeSymbology.Isbt128:
            case BarcodeSymbology.HibcLic128:
            case BarcodeSymbology.HibcPas128:
            case BarcodeSymbology.UspsPicCode128:
            case BarcodeSymbology.AustraliaPostDomesticEParcelBarcode:
            case BarcodeSymbology.DeutschePostBzl:
                symbol = new Code128Symbol();
                // Two kinds replace the default Code128Symbol. The ISBT branch uses the text
                // alignment as its format and sets options on its own type, and every other kind
                // keeps Code128Symbol with its symbol options. The USPS PIC symbol receives
                // neither a border setting nor symbol options here.
                if (kind == BarcodeSymbology.UspsPicCode128)
                {
                    symbol = new UspsPicCode128Symbol();
                }
                else if (kind == BarcodeSymbology.Isbt128)
                {
                    symbol = new CheckDigitEntry();
                    ((CheckDigitEntry)symbol).SetFormat(GetTextAlignment());
                    symbol.SetShowBorder(GetShowBorder());
                    ((CheckDigitEntry)symbol).SetSymbolOptions(GetSymbolOptions());
                }
                else
                {
                    symbol.SetShowBorder(GetShowBorder());
                    ((Code128Symbol)symbol).SetSymbolOptions(GetSymbolOptions());
                }
                // Bearer sizing runs for every kind in this group, before the value is set.
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Code39:
            case BarcodeSymbology.HibcLic39:
            case BarcodeSymbology.HibcPas39:
            case BarcodeSymbology.DanishPostal39:
            case BarcodeSymbology.FrenchPostal39AR:
                // Full-ASCII mode comes from useFullAscii, which defaults to true.
                // ApplyBearerHeight runs after SetValue here, and it changes only this generator's
                // ExtendedWidth.
                symbol = new Code39Symbol();
                symbol.SetShowBorder(GetShowBorder());
                ((Code39Symbol)symbol).SetUseFullAscii(GetUseFullAscii());
                ApplyBarredSize(symbol);
                symbol.SetValue(GetCaption());
                ApplyBearerHeight();
                break;

            case BarcodeSymbology.Code93:
                symbol = new Code93Symbol();
                symbol.SetShowBorder(GetShowBorder());
                ((Code93Symbol)symbol).SetUseFullAscii(GetUseFullAscii());
                ApplyBarredSize(symbol);
                symbol.SetValue(GetCaption());
                ApplyBearerHeight();
                break;

            case BarcodeSymbology.DataMatrix:
            case BarcodeSymbology.Semacode:
                // Semacode always uses the square size option and ignores the size setting, while
                // DataMatrix uses the configured size. Cell height is the only converted length in
                // this branch.
                symbol = new DataMatrixSymbol();
                ((DataMatrixSymbol)symbol).SetSize(kind == BarcodeSymbology.Semacode ? MatrixSizeOption.Square : GetSize());
                ((DataMatrixSymbol)symbol).SetDataMatrixShape(GetDataMatrixShape());
                ((DataMatrixSymbol)symbol).SetCellHeight(ToBase(GetCellHeight()));
                ((DataMatrixSymbol)symbol).SetIsLinked(GetIsLinked());
                ((DataMatrixSymbol)symbol).SetMinimumHeight(GetMinimumHeight());
                ((DataMatrixSymbol)symbol).SetMinimumWidth(GetMinimumWidth());
                ((DataMatrixSymbol)symbol).SetPostalCode(GetPostalCode());
                ((DataMatrixSymbol)symbol).SetExtendedText(GetExtendedText());
                ((DataMatrixSymbol)symbol).IsGs1Encoded = GetIsGs1Encoded();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Ean13:
            case BarcodeSymbology.Isbn:
            case BarcodeSymbology.Jan13:
            case BarcodeSymbology.Ean99:
            case BarcodeSymbology.Issn:
            case BarcodeSymbology.Ismn:
            case BarcodeSymbology.Ean13CCA:
            case BarcodeSymbology.Ean13CCB:
                // The EAN-13 family shares one symbol type. Prefix checks and number reshaping
                // decide what reaches SetValue.
                symbol = new Ean13Symbol();
                symbol.SetShowBorder(GetShowBorder());
                ((Ean13Symbol)symbol).SetSupplement(GetSupplement());
                ((Ean13Symbol)symbol).SetEdgeWidth(ToBase(GetEdgeWidth()));
                ((Ean13Symbol)symbol).SetExtraSpacing(ToBase(GetExtraSpacing()));
                ((Ean13Symbol)symbol).SetSupplementText(GetSupplementText());
                ((Ean13Symbol)symbol).SetAutoCheckDigit(GetAutoCheckDigit());
                ((Ean13Symbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                ApplyLinearSize(symbol);
                // JAN-13 requires a prefix that HasBookPrefix accepts, and EAN-99 one that
                // HasPrefix99 accepts. Failing either check throws before any value is set.
                if (kind == BarcodeSymbology.Jan13 && !HasBookPrefix(GetCaption()))
                {
                    throw new BarcodeException(11000);
                }
                if (kind == BarcodeSymbology.Ean99 && !HasPrefix99(GetCaption()))
                {
                    throw new BarcodeException(11000);
                }
                // ISBN, ISSN and ISMN captions go through their Normalize helpers first. For
                // example, a ten-character ISBN loses its last character and gains a table prefix.
                if (kind == BarcodeSymbology.Isbn)
                {
                    symbol.SetValue(NormalizeIsbn(GetCaption()));
                }
                else if (kind == BarcodeSymbology.Issn)
                {
                    symbol.SetValue(NormalizeIssn(GetCaption()));
                }
                else if (kind == BarcodeSymbology.Ismn)
                {
                    symbol.SetValue(NormalizeIsmn(GetCaption()));
                }
                else
                {
                    symbol.SetValue(GetCaption());
                }
                ((Ean13Symbol)symbol).SetSuppressTerminator(GetSuppressTerminator());
                // The composite variants differ only by CompositeLevel, 1 for CCA and 2 for CCB.
                // Plain kinds leave it at the symbol's own value.
                if (kind == BarcodeSymbology.Ean13CCA)
                {
                    ((Ean13Symbol)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.Ean13CCB)
                {
                    ((Ean13Symbol)symbol).CompositeLevel = 2;
                }
                // Only the EAN and UPC family branches set this flag.
                IsLinearSymbol = true;
                break;

            case BarcodeSymbology.Ean8:
            case BarcodeSymbology.EanVelocity:
            case BarcodeSymbology.Jan8:
            case BarcodeSymbology.Ean8CCA:
            case BarcodeSymbology.Ean8CCB:
                // Mirrors the EAN-13 branch without the EAN-99 check. JAN-8 needs a prefix that
                // HasBookPrefix accepts, and EAN Velocity goes through FormatEanVelocity, so "123"
                // is encoded as "0000123".
                symbol = new Ean8Symbol();
                symbol.SetShowBorder(GetShowBorder());
                ((Ean8Symbol)symbol).SetSupplement(GetSupplement());
                ((Ean8Symbol)symbol).SetEdgeWidth(ToBase(GetEdgeWidth()));
                ((Ean8Symbol)symbol).SetExtraSpacing(ToBase(GetExtraSpacing()));
                ((Ean8Symbol)symbol).SetSupplementText(GetSupplementText());
                ((Ean8Symbol)symbol).SetAutoCheckDigit(GetAutoCheckDigit());
                ((Ean8Symbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                ApplyLinearSize(symbol);
                if (kind == BarcodeSymbology.Jan8 && !HasBookPrefix(GetCaption()))
                {
                    throw new BarcodeException(11000);
                }
                if (kind == BarcodeSymbology.EanVelocity)
                {
                    symbol.SetValue(FormatEanVelocity(GetCaption()));
                }
                else
                {
                    symbol.SetValue(GetCaption());
                }
                ((Ean8Symbol)symbol).SetSuppressTerminator(GetSuppressTerminator());
                if (kind == BarcodeSymbology.Ean8CCA)
                {
                    ((Ean8Symbol)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.Ean8CCB)
                {
                    ((Ean8Symbol)symbol).CompositeLevel = 2;
                }
                IsLinearSymbol = true;
                break;

            case BarcodeSymbology.Industrial2of5:
                symbol = new GlyphWriterBase();
                symbol.SetShowBorder(GetShowBorder());
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Matrix2of5:
                symbol = new Matrix2of5Symbol();
                symbol.SetShowBorder(GetShowBorder());
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Interleaved2of5:
            case BarcodeSymbology.DeutschePostLeitcode:
            case BarcodeSymbology.DeutschePostIdentcode:
            case BarcodeSymbology.UspsTrayLabel:
            case BarcodeSymbology.UspsSackLabel:
            case BarcodeSymbology.Opc:
            case BarcodeSymbology.Itf14:
            case BarcodeSymbology.ItalianPost25:
            case BarcodeSymbology.Dun14Itf:
                symbol = new Interleaved2of5Symbol();
                // ITF-14 and DUN-14 ITF swap in their own symbol and pass on the primary and
                // secondary barcode components.
                if (kind == BarcodeSymbology.Itf14 || kind == BarcodeSymbology.Dun14Itf)
                {
                    symbol = new Itf14Symbol();
                    ((Itf14Symbol)symbol).SetPrimaryBarcode(GetPrimaryBarcode());
                    ((Itf14Symbol)symbol).SetSecondaryBarcode(GetSecondaryBarcode());
                }
                // Border handling overrides the setting: sack and tray labels never get a border,
                // Identcode, Leitcode and ITF-14 always do, and DUN-14 ITF and the rest follow
                // showBorder.
                if (kind == BarcodeSymbology.UspsSackLabel || kind == BarcodeSymbology.UspsTrayLabel)
                {
                    symbol.SetShowBorder(false);
                }
                else if (kind == BarcodeSymbology.DeutschePostIdentcode || kind == BarcodeSymbology.DeutschePostLeitcode || kind == BarcodeSymbology.Itf14)
                {
                    symbol.SetShowBorder(true);
                }
                else
                {
                    symbol.SetShowBorder(GetShowBorder());
                }
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                // Sack and tray label captions must match their table patterns. The size helpers
                // have already run, so a failure here still leaves ExtendedWidth and
                // HasAddOnSpacing updated.
                if (kind == BarcodeSymbology.UspsSackLabel && !MatchesPattern(GetCaption(), StringTable.Get(-1373943087)))
                {
                    throw new BarcodeException(11000);
                }
                if (kind == BarcodeSymbology.UspsTrayLabel && !MatchesPattern(GetCaption(), StringTable.Get(-1373941262)))
                {
                    throw new BarcodeException(11000);
                }
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Msi:
                // The check mode is set after SetValue and comes from the extended charset
                // setting.
                symbol = new CheckDigitSymbology();
                symbol.SetShowBorder(GetShowBorder());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                ((CheckDigitSymbology)symbol).SetCheckMode(GetExtendedCharset());
                break;

            case BarcodeSymbology.Pdf417:
            case BarcodeSymbology.CompactPdf417:
            case BarcodeSymbology.MacroPdf417:
                // The PDF417 variants share one symbol. The compact flag comes from the setting
                // and is then forced on for CompactPdf417. Macro index, layer count and segment id
                // are copied only for MacroPdf417. Width and height are the integer settings, not
                // converted lengths.
                symbol = new Pdf417Symbol();
                ((Pdf417Symbol)symbol).SetOrientation(GetOrientation());
                ((Pdf417Symbol)symbol).SetSecurityLevel(GetSecurityLevel());
                ((Pdf417Symbol)symbol).SetWidth(GetWidth());
                ((Pdf417Symbol)symbol).SetHeight(GetHeight());
                ((Pdf417Symbol)symbol).SetUseCompactMode(GetUseCompactMode());
                if (kind == BarcodeSymbology.CompactPdf417)
                {
                    ((Pdf417Symbol)symbol).SetUseCompactMode(true);
                }
                if (kind == BarcodeSymbology.MacroPdf417)
                {
                    ((Pdf417Symbol)symbol).SetMacroIndex(GetMacroIndex());
                    ((Pdf417Symbol)symbol).SetLayerCount(GetLayerCount());
                    ((Pdf417Symbol)symbol).SetMacroSegmentId(GetMacroSegmentId());
                }
                ((Pdf417Symbol)symbol).SetSeparation(GetSeparation());
                ((Pdf417Symbol)symbol).SetPrefix(GetPrefix());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.MicroPdf417:
                // Unlike the PDF417 branch, MicroPDF417 copies the macro fields every time, and it
                // also takes the module shape.
                symbol = new CodecBase();
                ((CodecBase)symbol).SetModuleShape(GetModuleShape());
                ((CodecBase)symbol).SetOrientation(GetOrientation());
                ((CodecBase)symbol).SetMacroIndex(GetMacroIndex());
                ((CodecBase)symbol).SetLayerCount(GetLayerCount());
                ((CodecBase)symbol).SetMacroSegmentId(GetMacroSegmentId());
                ((CodecBase)symbol).SetPrefix(GetPrefix());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Planet:
            case BarcodeSymbology.Postnet:
                // Planet replaces the Postnet symbol before the shared setters below run on it.
                // Spacing above and below are converted lengths; module width and magnification
                // are set directly, and no bar-width ratio is passed.
                symbol = new PostnetSymbol();
                if (kind == BarcodeSymbology.Planet)
                {
                    symbol = new PlanetSymbol();
                }
                symbol.SetShowBorder(GetShowBorder());
                ((PostnetSymbol)symbol).SetSpacingAbove(ToBase(GetSpacingAbove()));
                ((PostnetSymbol)symbol).SetSpacingBelow(ToBase(GetSpacingBelow()));
                symbol.SetModuleWidth(ToBase(GetModuleWidth()));
                symbol.SetMagnification(GetMagnification());
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.UpcA:
            case BarcodeSymbology.UpcACCA:
            case BarcodeSymbology.UpcACCB:
                // Same pattern as the EAN branches but without prefix checks. The composite level
                // goes through the errorLevel field.
                symbol = new UpcEanBarcode();
                symbol.SetShowBorder(GetShowBorder());
                ((UpcEanBarcode)symbol).SetSupplement(GetSupplement());
                ((UpcEanBarcode)symbol).SetEdgeWidth(ToBase(GetEdgeWidth()));
                ((UpcEanBarcode)symbol).SetExtraSpacing(ToBase(GetExtraSpacing()));
                ((UpcEanBarcode)symbol).SetSupplementText(GetSupplementText());
                ((UpcEanBarcode)symbol).SetAutoCheckDigit(GetAutoCheckDigit());
                ((UpcEanBarcode)symbol).SetUseMatrixMode(GetUseMatrixMode());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                ((UpcEanBarcode)symbol).SetSuppressTerminator(GetSuppressTerminator());
                if (kind == BarcodeSymbology.UpcACCA)
                {
                    ((UpcEanBarcode)symbol).errorLevel = 1;
                }
                else if (kind == BarcodeSymbology.UpcACCB)
                {
                    ((UpcEanBarcode)symbol).errorLevel = 2;
                }
                IsLinearSymbol = true;
                break;

            case BarcodeSymbology.UpcE:
            case BarcodeSymbology.UpcECCA:
            case BarcodeSymbology.UpcECCB:
                // Also passes the format setting through SetMode. The composite level goes into
                // fallbackLevel.
                symbol = new PostnetRenderer();
                symbol.SetShowBorder(GetShowBorder());
                ((PostnetRenderer)symbol).SetSupplement(GetSupplement());
                ((PostnetRenderer)symbol).SetEdgeWidth(ToBase(GetEdgeWidth()));
                ((PostnetRenderer)symbol).SetExtraSpacing(ToBase(GetExtraSpacing()));
                ((PostnetRenderer)symbol).SetSupplementText(GetSupplementText());
                ((PostnetRenderer)symbol).SetMode(GetFormat());
                ((PostnetRenderer)symbol).SetAutoCheckDigit(GetAutoCheckDigit());
                ((PostnetRenderer)symbol).SetUseMatrixMode(GetUseMatrixMode());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                ((PostnetRenderer)symbol).SetSuppressTerminator(GetSuppressTerminator());
                if (kind == BarcodeSymbology.UpcECCA)
                {
                    ((PostnetRenderer)symbol).fallbackLevel = 1;
                }
                else if (kind == BarcodeSymbology.UpcECCB)
                {
                    ((PostnetRenderer)symbol).fallbackLevel = 2;
                }
                IsLinearSymbol = true;
                break;

            case BarcodeSymbology.UccEan128:
            case BarcodeSymbology.Sscc18:
            case BarcodeSymbology.Scc14:
            case BarcodeSymbology.UspsPicUccEan128:
            case BarcodeSymbology.FedExGround96:
            case BarcodeSymbology.VicsBol:
            case BarcodeSymbology.VicsScacPro:
            case BarcodeSymbology.GS1128:
            case BarcodeSymbology.UspsIntelligentMailContainerBarcode:
            case BarcodeSymbology.UccEan128CCA:
            case BarcodeSymbology.UccEan128CCB:
            case BarcodeSymbology.UccEan128CCC:
            case BarcodeSymbology.GS1128CCA:
            case BarcodeSymbology.GS1128CCB:
            case BarcodeSymbology.GS1128CCC:
            case BarcodeSymbology.Ean14:
            case BarcodeSymbology.Dun14Ean:
            case BarcodeSymbology.UspsIntelligentMailPackageBarcode:
                // The GS1-128 family defaults to Code128Encoder. It is replaced for the USPS PIC
                // and Intelligent Mail package kinds and for the container barcode.
                symbol = new Code128Encoder();
                if (kind == BarcodeSymbology.UspsPicUccEan128 || kind == BarcodeSymbology.UspsIntelligentMailPackageBarcode)
                {
                    symbol = new UspsPicUccSymbol();
                }
                else if (kind == BarcodeSymbology.UspsIntelligentMailContainerBarcode)
                {
                    symbol = new PrefixedBarcode();
                }
                symbol.SetShowBorder(GetShowBorder());
                if (kind == BarcodeSymbology.UccEan128CCA || kind == BarcodeSymbology.UccEan128CCB || kind == BarcodeSymbology.UccEan128CCC
                    || kind == BarcodeSymbology.GS1128CCA || kind == BarcodeSymbology.GS1128CCB || kind == BarcodeSymbology.GS1128CCC)
                {
                    // Composite GS1-128 kinds zero the stored bearer width through its setter,
                    // which raises needsRedraw and keeps the zero after this build.
                    // ApplyBarredSize and ApplyBearerHeight then add nothing.
                    SetBearerBarWidth(0d);
                }
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                // Once the caption matches the table pattern, SSCC-18 appends the GS1 check digit
                // computed over the whole caption.
                if (kind == BarcodeSymbology.Sscc18)
                {
                    if (!MatchesPattern(GetCaption(), StringTable.Get(-1373943101)))
                    {
                        throw new BarcodeException(11000);
                    }
                    symbol.SetValue(GetCaption() + ComputeGs1CheckDigit(GetCaption()).ToString());
                }
                else if (kind == BarcodeSymbology.Scc14 || kind == BarcodeSymbology.Ean14 || kind == BarcodeSymbology.Dun14Ean)
                {
                    // SCC-14, EAN-14 and DUN-14 EAN keep the whole caption but compute the check
                    // digit without its first two characters. For "01123" the check is computed on
                    // "123", giving 6, so "011236" is encoded.
                    if (!MatchesPattern(GetCaption(), StringTable.Get(-1373943056)))
                    {
                        throw new BarcodeException(11000);
                    }
                    symbol.SetValue(GetCaption() + ComputeGs1CheckDigit(GetCaption().Substring(2)).ToString());
                }
                else
                {
                    symbol.SetValue(GetCaption());
                }
                // CCA, CCB and CCC set SecurityLevel to 1, 2 and 3. Every kind in the group takes
                // the fallback flag from useMatrixMode.
                if (kind == BarcodeSymbology.UccEan128CCA || kind == BarcodeSymbology.GS1128CCA)
                {
                    ((Code128Encoder)symbol).SecurityLevel = 1;
                }
                else if (kind == BarcodeSymbology.UccEan128CCB || kind == BarcodeSymbology.GS1128CCB)
                {
                    ((Code128Encoder)symbol).SecurityLevel = 2;
                }
                else if (kind == BarcodeSymbology.UccEan128CCC || kind == BarcodeSymbology.GS1128CCC)
                {
                    ((Code128Encoder)symbol).SecurityLevel = 3;
                }
                ((Code128Encoder)symbol).SetFallbackEnabled(GetUseMatrixMode());
                break;

            case BarcodeSymbology.UspsOneCode4CB:
            case BarcodeSymbology.UspsIntelligentMail:
                // Intelligent Mail takes quiet zone, gap width and thickness as converted lengths
                // and uses neither shared size helper.
                symbol = new KeyValidator();
                ((KeyValidator)symbol).SetQuietZone(ToBase(GetQuietZone()));
                ((KeyValidator)symbol).SetGapWidth(ToBase(GetGapWidth()));
                ((KeyValidator)symbol).SetThickness(ToBase(GetThickness()));
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.QRCode:
            case BarcodeSymbology.SwissQRCode:
                // QR Code and Swiss QR share one symbol. The converted cell width goes to
                // SetTolerance, the prefix code becomes the encoding name, and showBearerBar goes
                // to SetEnabled.
                symbol = new QrCodeSymbol();
                ((QrCodeSymbol)symbol).SetSink(GetQrVersion());
                ((QrCodeSymbol)symbol).SetQrMode(GetQrMode());
                ((QrCodeSymbol)symbol).SetLevel(GetEccLevel());
                ((QrCodeSymbol)symbol).SetTolerance(ToBase(GetCellWidth()));
                ((QrCodeSymbol)symbol).SetEncodingName(GetPrefixCode());
                ((QrCodeSymbol)symbol).SetEnabled(GetShowBearerBar());
                ((QrCodeSymbol)symbol).SetModule(GetModule());
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.AztecCode:
                // The Aztec branch maps aztecOptions to SetVersion, columnCount to SetEccPercent,
                // rowCount to SetFixedByte, the converted module gap to SetModuleSize,
                // additionalText to the encoding name, and useTruncation to SetEscapeSequences.
                symbol = new QrCodeEncoder();
                ((QrCodeEncoder)symbol).SetVersion(GetAztecOptions());
                ((QrCodeEncoder)symbol).SetEccPercent(GetColumnCount());
                ((QrCodeEncoder)symbol).SetFixedByte(GetRowCount());
                ((QrCodeEncoder)symbol).SetModuleSize(ToBase(GetModuleGap()));
                ((QrCodeEncoder)symbol).SetEncodingName(GetAdditionalText());
                ((QrCodeEncoder)symbol).SetEscapeSequences(GetUseTruncation());
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.EanUpcAddOn2:
            case BarcodeSymbology.EanUpcAddOn5:
                // The add-on length, 2 or 5, follows from the symbology and is passed to the
                // constructor.
                symbol = new EanAddOnSymbol(kind == BarcodeSymbology.EanUpcAddOn2 ? 2 : 5);
                ((EanAddOnSymbol)symbol).SetAutoCheckDigit(GetAutoCheckDigit());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.GS1DataBarOmnidirectional:
            case BarcodeSymbology.GS1DataBar14:
            case BarcodeSymbology.Rss14:
            case BarcodeSymbology.GS1DataBarTruncated:
            case BarcodeSymbology.GS1DataBar14Truncated:
            case BarcodeSymbology.Rss14Truncated:
            case BarcodeSymbology.GS1DataBarOmnidirectionalCCA:
            case BarcodeSymbology.GS1DataBar14CCA:
            case BarcodeSymbology.Rss14CCA:
            case BarcodeSymbology.GS1DataBarOmnidirectionalCCB:
            case BarcodeSymbology.GS1DataBar14CCB:
            case BarcodeSymbology.Rss14CCB:
            case BarcodeSymbology.GS1DataBarTruncatedCCA:
            case BarcodeSymbology.GS1DataBar14TruncatedCCA:
            case BarcodeSymbology.Rss14TruncatedCCA:
            case BarcodeSymbology.GS1DataBarTruncatedCCB:
            case BarcodeSymbology.GS1DataBar14TruncatedCCB:
            case BarcodeSymbology.Rss14TruncatedCCB:
                // The DataBar branches set the value before the composite level and the matrix
                // flag, with CCA mapping to level 1 and CCB to level 2. Each listed kind has
                // GS1DataBar, GS1DataBar14 and RSS spellings that behave the same.
                symbol = new DataBarSymbol();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                if (kind == BarcodeSymbology.GS1DataBar14CCA || kind == BarcodeSymbology.GS1DataBarOmnidirectionalCCA || kind == BarcodeSymbology.Rss14CCA
                    || kind == BarcodeSymbology.GS1DataBarTruncatedCCA || kind == BarcodeSymbology.GS1DataBar14TruncatedCCA || kind == BarcodeSymbology.Rss14TruncatedCCA)
                {
                    ((DataBarSymbol)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.GS1DataBar14CCB || kind == BarcodeSymbology.GS1DataBarOmnidirectionalCCB || kind == BarcodeSymbology.Rss14CCB
                    || kind == BarcodeSymbology.GS1DataBarTruncatedCCB || kind == BarcodeSymbology.GS1DataBar14TruncatedCCB || kind == BarcodeSymbology.Rss14TruncatedCCB)
                {
                    ((DataBarSymbol)symbol).CompositeLevel = 2;
                }
                ((DataBarSymbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                break;

            case BarcodeSymbology.GS1DataBarStacked:
            case BarcodeSymbology.GS1DataBar14Stacked:
            case BarcodeSymbology.Rss14Stacked:
            case BarcodeSymbology.GS1DataBarStackedCCA:
            case BarcodeSymbology.GS1DataBar14StackedCCA:
            case BarcodeSymbology.Rss14StackedCCA:
            case BarcodeSymbology.GS1DataBarStackedCCB:
            case BarcodeSymbology.GS1DataBar14StackedCCB:
            case BarcodeSymbology.Rss14StackedCCB:
                // Stacked DataBar sets module width and magnification directly instead of using
                // ApplyLinearSize, so no bar-width ratio is passed.
                symbol = new Ean13Barcode();
                symbol.SetModuleWidth(ToBase(GetModuleWidth()));
                symbol.SetMagnification(GetMagnification());
                symbol.SetValue(GetCaption());
                if (kind == BarcodeSymbology.GS1DataBarStackedCCA || kind == BarcodeSymbology.GS1DataBar14StackedCCA || kind == BarcodeSymbology.Rss14StackedCCA)
                {
                    ((Ean13Barcode)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.GS1DataBarStackedCCB || kind == BarcodeSymbology.GS1DataBar14StackedCCB || kind == BarcodeSymbology.Rss14StackedCCB)
                {
                    ((Ean13Barcode)symbol).CompositeLevel = 2;
                }
                ((Ean13Barcode)symbol).SetUseMatrixMode(GetUseMatrixMode());
                break;

            case BarcodeSymbology.GS1DataBarStackedOmnidirectional:
            case BarcodeSymbology.GS1DataBar14StackedOmnidirectional:
            case BarcodeSymbology.Rss14StackedOmnidirectional:
            case BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCA:
            case BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCA:
            case BarcodeSymbology.Rss14StackedOmnidirectionalCCA:
            case BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCB:
            case BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCB:
            case BarcodeSymbology.Rss14StackedOmnidirectionalCCB:
                symbol = new DataBarStackedOmniSymbol();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                if (kind == BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCA || kind == BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCA || kind == BarcodeSymbology.Rss14StackedOmnidirectionalCCA)
                {
                    ((DataBarStackedOmniSymbol)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCB || kind == BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCB || kind == BarcodeSymbology.Rss14StackedOmnidirectionalCCB)
                {
                    ((DataBarStackedOmniSymbol)symbol).CompositeLevel = 2;
                }
                ((DataBarStackedOmniSymbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                break;

            case BarcodeSymbology.GS1DataBarLimited:
            case BarcodeSymbology.RssLimited:
            case BarcodeSymbology.GS1DataBarLimitedCCA:
            case BarcodeSymbology.RssLimitedCCA:
            case BarcodeSymbology.GS1DataBarLimitedCCB:
            case BarcodeSymbology.RssLimitedCCB:
                symbol = new CodeEncoder();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                if (kind == BarcodeSymbology.GS1DataBarLimitedCCA || kind == BarcodeSymbology.RssLimitedCCA)
                {
                    ((CodeEncoder)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.GS1DataBarLimitedCCB || kind == BarcodeSymbology.RssLimitedCCB)
                {
                    ((CodeEncoder)symbol).CompositeLevel = 2;
                }
                ((CodeEncoder)symbol).SetUseMatrixMode(GetUseMatrixMode());
                break;

            case BarcodeSymbology.GS1DataBarExpanded:
            case BarcodeSymbology.RssExpanded:
            case BarcodeSymbology.GS1DataBarExpandedCCA:
            case BarcodeSymbology.RssExpandedCCA:
            case BarcodeSymbology.GS1DataBarExpandedCCB:
            case BarcodeSymbology.RssExpandedCCB:
                symbol = new DataBarExpandedSymbol();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                if (kind == BarcodeSymbology.GS1DataBarExpandedCCA || kind == BarcodeSymbology.RssExpandedCCA)
                {
                    ((DataBarExpandedSymbol)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.GS1DataBarExpandedCCB || kind == BarcodeSymbology.RssExpandedCCB)
                {
                    ((DataBarExpandedSymbol)symbol).CompositeLevel = 2;
                }
                ((DataBarExpandedSymbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                break;

            case BarcodeSymbology.GS1DataBarExpandedStacked:
            case BarcodeSymbology.RssExpandedStacked:
            case BarcodeSymbology.GS1DataBarExpandedStackedCCA:
            case BarcodeSymbology.RssExpandedStackedCCA:
            case BarcodeSymbology.GS1DataBarExpandedStackedCCB:
            case BarcodeSymbology.RssExpandedStackedCCB:
                // Expanded stacked also passes encodedColumns, already limited to even values from
                // 2 to 22, through SetBarWidth.
                symbol = new DataBarExpandedStackedSymbol();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                ((DataBarExpandedStackedSymbol)symbol).SetBarWidth(GetEncodedColumns());
                if (kind == BarcodeSymbology.GS1DataBarExpandedStackedCCA || kind == BarcodeSymbology.RssExpandedStackedCCA)
                {
                    ((DataBarExpandedStackedSymbol)symbol).CompositeLevel = 1;
                }
                else if (kind == BarcodeSymbology.GS1DataBarExpandedStackedCCB || kind == BarcodeSymbology.RssExpandedStackedCCB)
                {
                    ((DataBarExpandedStackedSymbol)symbol).CompositeLevel = 2;
                }
                ((DataBarExpandedStackedSymbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                break;

            case BarcodeSymbology.MaxiCode:
                // The MaxiCode mode enum is cast to its integer value for the constructor. The
                // extension flag and the start and end rows are set after the value.
                symbol = new MaxiCodeSymbol((int)maxiCodeMode);
                symbol.SetValue(GetCaption());
                ((MaxiCodeSymbol)symbol).SetUseExtension(GetUseExtension());
                ((MaxiCodeSymbol)symbol).SetEndRow(GetEndRow());
                ((MaxiCodeSymbol)symbol).SetStartRow(GetStartRow());
                // BearerScale is copied only while useBearerBars is true; otherwise the symbol
                // keeps its own value.
                if (GetUseBearerBars())
                {
                    ((MaxiCodeSymbol)symbol).BearerScale = BearerScale;
                }
                break;

            case BarcodeSymbology.MicroQRCode:
                // Micro QR mirrors the QR branch but takes a variant instead of a QR mode.
                symbol = new MicroQrSymbol();
                ((MicroQrSymbol)symbol).SetSink(GetQrVersion());
                ((MicroQrSymbol)symbol).SetVariant(GetVariant());
                ((MicroQrSymbol)symbol).SetLevel(GetEccLevel());
                ((MicroQrSymbol)symbol).SetTolerance(ToBase(GetCellWidth()));
                ((MicroQrSymbol)symbol).SetEncodingName(GetPrefixCode());
                ((MicroQrSymbol)symbol).SetEnabled(GetShowBearerBar());
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.IATA2of5:
                symbol = new GlyphListWriter();
                symbol.SetShowBorder(GetShowBorder());
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.GS1DataMatrix:
                // GS1 DataMatrix uses the size setting unchanged and passes useMatrixMode to
                // SetLocked. Unlike plain DataMatrix, it does not copy isLinked.
                symbol = new GS1DataMatrixSymbol();
                ((GS1DataMatrixSymbol)symbol).SetSize(GetSize());
                ((GS1DataMatrixSymbol)symbol).SetDataMatrixShape(GetDataMatrixShape());
                ((GS1DataMatrixSymbol)symbol).SetCellHeight(ToBase(GetCellHeight()));
                ((GS1DataMatrixSymbol)symbol).SetMinimumHeight(GetMinimumHeight());
                ((GS1DataMatrixSymbol)symbol).SetMinimumWidth(GetMinimumWidth());
                ((GS1DataMatrixSymbol)symbol).SetPostalCode(GetPostalCode());
                ((GS1DataMatrixSymbol)symbol).SetExtendedText(GetExtendedText());
                ((GS1DataMatrixSymbol)symbol).SetLocked(GetUseMatrixMode());
                ((GS1DataMatrixSymbol)symbol).IsGs1Encoded = GetIsGs1Encoded();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.GS1QRCode:
                // GS1 QR passes useMatrixMode to SetUseMatrixMode and does not use showBearerBar.
                symbol = new GS1QrCodeSymbol();
                ((GS1QrCodeSymbol)symbol).SetSink(GetQrVersion());
                ((GS1QrCodeSymbol)symbol).SetQrMode(GetQrMode());
                ((GS1QrCodeSymbol)symbol).SetLevel(GetEccLevel());
                ((GS1QrCodeSymbol)symbol).SetTolerance(ToBase(GetCellWidth()));
                ((GS1QrCodeSymbol)symbol).SetEncodingName(GetPrefixCode());
                ((GS1QrCodeSymbol)symbol).SetUseMatrixMode(GetUseMatrixMode());
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Isbt128DataMatrix:
                // The ISBT DataMatrix branch also copies isLinked and passes the text alignment as
                // its kind.
                symbol = new Isbt128DataMatrixSymbol();
                ((Isbt128DataMatrixSymbol)symbol).SetSize(GetSize());
                ((Isbt128DataMatrixSymbol)symbol).SetDataMatrixShape(GetDataMatrixShape());
                ((Isbt128DataMatrixSymbol)symbol).SetCellHeight(ToBase(GetCellHeight()));
                ((Isbt128DataMatrixSymbol)symbol).SetMinimumHeight(GetMinimumHeight());
                ((Isbt128DataMatrixSymbol)symbol).SetMinimumWidth(GetMinimumWidth());
                ((Isbt128DataMatrixSymbol)symbol).SetPostalCode(GetPostalCode());
                ((Isbt128DataMatrixSymbol)symbol).SetExtendedText(GetExtendedText());
                ((Isbt128DataMatrixSymbol)symbol).SetIsLinked(GetIsLinked());
                ((Isbt128DataMatrixSymbol)symbol).SetKind(GetTextAlignment());
                ((Isbt128DataMatrixSymbol)symbol).IsGs1Encoded = GetIsGs1Encoded();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.DataLogic2of5:
                // DataLogic 2 of 5 gets bearer sizing but no border setting.
                symbol = new DataLogic2of5Symbol();
                ApplyBarredSize(symbol);
                ApplyBearerHeight();
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.GS1AztecCode:
                // GS1 Aztec copies the same settings as Aztec except rowCount and useTruncation,
                // and sends useMatrixMode to SetFlag.
                symbol = new GS1AztecSymbol();
                ((GS1AztecSymbol)symbol).SetVersion(GetAztecOptions());
                ((GS1AztecSymbol)symbol).SetEccPercent(GetColumnCount());
                ((GS1AztecSymbol)symbol).SetModuleSize(ToBase(GetModuleGap()));
                ((GS1AztecSymbol)symbol).SetEncodingName(GetAdditionalText());
                ((GS1AztecSymbol)symbol).SetFlag(GetUseMatrixMode());
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Plessey:
                symbol = new PlesseySymbol();
                symbol.SetShowBorder(GetShowBorder());
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Code49:
                symbol = new Code49Symbol();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.CodablockF:
                symbol = new CodablockFSymbol();
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            case BarcodeSymbology.Tlc39:
                // TLC39 is the only branch that uses the two text-cell sizes, both converted.
                symbol = new Tlc39Symbol();
                ((Tlc39Symbol)symbol).SetTextCellHeight(ToBase(GetTextCellHeight()));
                ((Tlc39Symbol)symbol).SetTextCellWidth(ToBase(GetTextCellWidth()));
                ApplyLinearSize(symbol);
                symbol.SetValue(GetCaption());
                break;

            default:
                break;
        }

        // These settings reach every symbol after its branch and before Validate is called. Scale
        // and caption offset are converted lengths.
        symbol.SetShowCaption(GetShowCaption());
        symbol.SetInverted(GetInverted());
        symbol.SetUseGuardBars(GetUseGuardBars());
        symbol.SetShowCaptionBelow(GetShowCaptionBelow());
        symbol.SetCaptionOffset(ToBase(GetCaptionOffset()));
        symbol.SetScale(ToBase(GetScale()));
        // Validate runs last on the symbol. If it throws, none of the three results below is
        // published.
        symbol.Validate();
        // The canvas replaces the generator's canvas without raising needsRedraw. EncodedOutput
        // and the attributes table come from the same symbol.
        SetCanvas(symbol.GetCanvas());
        EncodedOutput = symbol.GetEncodedOutput();
        SetAttributes(symbol.GetAttributes());
        }
        finally
        {
            caption = storedCaption;
        }
    }

    internal void CheckValid(bool value, out bool isValid)
    {
        isValid = false;
    }
}
