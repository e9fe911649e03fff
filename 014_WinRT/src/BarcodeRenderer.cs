/*
 * Holds the settings for one barcode symbol, turns them into a configured encoder object and a bar
 * layout, and checks the text to encode against the chosen symbology. Setters store values in
 * private fields, and most layout setters raise a shared dirty flag only when the value really
 * changes. Render runs CheckLicense first, which can rewrite caption and notice settings. It then
 * reads every setting through its getter, converts lengths from the selected BarcodeUnit to
 * pixels, and builds one BarcodeBase subclass per symbology. It stores the resulting BarLayout,
 * caption text and width and flag extras back on this object. ValidateCode, and IsValid which
 * wraps it, are not called by Render and must be run separately, because Render swallows every
 * failure and leaves an empty layout. The static check-digit and number-conversion helpers serve
 * both paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Neodynamic.WinRT;
using Neodynamic.WinRT.Barcode;
using Windows.Foundation;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

/// <summary>
/// Instances are mutable, and Render writes bars, maxWidth, renderedText, hasCheckDigit and
/// hasBearerBar back into the same object, so a caller reads those results from the instance it
/// configured, after Render returns. Only licenseKey and licenseName are static, so they are shared
/// by every instance.
/// </summary>
internal sealed class BarcodeRenderer
{
    /// <summary>
    /// Passed to RoyalMailSymbol.WithStartStop for RoyalMail and SingaporePost. RoyalTpgPostKix
    /// ignores it and always passes false. It starts true, and its setter raises the dirty flag on
    /// change.
    /// </summary>
    bool fourStateChecksum = true;

    /// <summary>
    /// Empty after construction and filled only by CheckLicense when the key is missing or
    /// mismatched; SetNoticeText can also write it.
    /// </summary>
    private String noticeText;
    /// <summary>
    /// The text to encode, stored as given. Render passes it to Content, sometimes after a
    /// conversion, and ValidateCode runs its checks on it. Neither method changes the stored value.
    /// </summary>
    private String code;
    private Brush backBrush;
    private Brush barBrush;
    private Brush noticeBrush;
    /// <summary>
    /// CheckLicense uses this color to build a fresh notice brush on its limited path, which
    /// replaces whatever SetNoticeBrush stored.
    /// </summary>
    private Windows.UI.Color noticeColor;
    /// <summary>
    /// Every length in this block is stored as a plain number in the current BarcodeUnit and
    /// converted to pixels only inside Render. Changing the unit therefore reinterprets each stored
    /// number rather than converting it: a bar height of 0.2 yields a different pixel height in
    /// another unit.
    /// </summary>
    private double barHeight;
    private double barWidth;
    /// <summary>
    /// A ratio rather than a length. Render passes it to WideRatio without unit conversion, and it
    /// defaults to 2.
    /// </summary>
    private double barRatio;
    /// <summary>
    /// Left and Right feed maxWidth for every symbology. Top and Bottom reach an encoder only for
    /// Code16k, which receives all four sides converted to pixels.
    /// </summary>
    private Thickness quietZone;
    /// <summary>
    /// Sent to ShowGuard for every symbology after the switch in Render.
    /// </summary>
    private bool guardBars;
    /// <summary>
    /// Has two roles. It is passed to Inverted by most linear encoders in Render. In ValidateCode
    /// it decides whether numeric data that lacks its check digit is still accepted.
    /// </summary>
    private bool addChecksum;
    private double horizontalScale;
    private double verticalScale;
    /// <summary>
    /// Tall and short bar heights used only by Planet and Postnet, in place of barHeight. Render
    /// sends them to Thickness and ShortBarHeight.
    /// </summary>
    private double postalTallBarHeight;
    private double postalShortBarHeight;
    /// <summary>
    /// Passed to Centered for every symbology. Turning it on through SetCentered also forces
    /// codeAlignment to BelowCenter.
    /// </summary>
    private bool centered;
    /// <summary>
    /// Converted to pixels and handed to TallBarWidth after the switch, for every symbology.
    /// </summary>
    private double tallBarWidth;
    private bool extraOption;
    /// <summary>
    /// Sent to ShowDigits for every symbology after the switch.
    /// </summary>
    private bool showDigits;

    /// <summary>
    /// Caption and code text positions. SetCaptionAlignment keeps them on opposite sides: when the
    /// requested caption position equals the code position, the code position is flipped to its
    /// mirror.
    /// </summary>
    private Alignment captionAlignment;
    private Alignment codeAlignment;

    /// <summary>
    /// Four-state bar dimensions shared by the Intelligent Mail, Royal Mail family and Australia
    /// Post branches of Render. None of those branches reads barHeight or barWidth.
    /// </summary>
    private double stateBarHeight;
    private double stateBarWidth;
    private double stateBarGap;

    /// <summary>
    /// Field initializers have already run when this body starts, among them isDirty = true,
    /// symbology Code39, and the font, PDF417 and QR defaults. The body fills in the remaining
    /// layout defaults. Brushes are set through their setters, which never touch the dirty flag, so
    /// the flag is still true afterwards.
    /// </summary>
    public BarcodeRenderer()
    {
        this.SetBarBrush(new SolidColorBrush(Windows.UI.Colors.Black));
        this.SetNoticeBrush(new SolidColorBrush(Windows.UI.Colors.Black));
        this.SetNoticeColor(Windows.UI.Colors.Black);

        barHeight = 0.2;
        postalTallBarHeight = 0.2;
        postalShortBarHeight = 0.1;
        // The default narrow bar width is whatever UnitConverter.InchesPerPixel returns, stored as
        // a number in the current unit like every other length.
        barWidth = UnitConverter.InchesPerPixel();
        barRatio = 2;
        // The default sample text comes from the resource table. It is not checked against the
        // default Code39 symbology here.
        code = ResourceStrings.GetString(1721532101);

        // Left and right quiet zones of 0.15625 each make Render's starting maxWidth the pixel
        // value of 0.3125 units. Top and bottom start at zero and only matter for Code16k.
        quietZone = new Thickness(0.15625, 0, 0.15625, 0);
        guardBars = true;
        this.codeAlignment = Alignment.BelowCenter;
        addChecksum = true;
        horizontalScale = 1;
        verticalScale = 1;
        this.SetBackBrush(new SolidColorBrush(Windows.UI.Colors.White));
        centered = true;
        tallBarWidth = 0.25;
        extraOption = false;
        showDigits = true;
        // Default four-state sizes: gap 0.0313, bar height 0.08 and bar width 0.0208, all in the
        // current unit.
        stateBarGap = 0.0313;
        stateBarHeight = 0.08;
        stateBarWidth = 0.0208;
        // Bearer bars start off. The 0.05 width only matters once a style other than None is
        // chosen, and only in the Render branches that test the bearer style.
        this.bearerStyle = BearerBarStyle.None;
        this.bearerWidth = 0.05;

        // Empty, so a renderer with a valid license carries no notice text.
        noticeText = String.Empty;
    }

    /// <summary>
    /// Starts true, so a fresh instance counts as needing its first render. Render neither reads
    /// nor clears this flag; callers reset it through SetDirty(false) once they have redrawn.
    /// </summary>
    private bool isDirty = true;
    private BearerBarStyle bearerStyle;
    private double bearerWidth;
    /// <summary>
    /// Left at the enum's default value until SetUnit changes it. Every length passed through
    /// UnitConverter in Render is read in this unit.
    /// </summary>
    private BarcodeUnit unit;
    /// <summary>
    /// Converted to pixels and passed to Margin after the switch, for every symbology.
    /// </summary>
    private double margin;
    /// <summary>
    /// Code39 by default. Render also falls back to a Code39Barcode for any symbology that has no
    /// case in its switch.
    /// </summary>
    private global::Neodynamic.WinRT.Symbology symbology = global::Neodynamic.WinRT.Symbology.Code39;
    /// <summary>
    /// The layout from the last Render. It stays null until first set, and GetBars then replaces
    /// null with an empty BarLayout.
    /// </summary>
    private BarLayout bars;
    /// <summary>
    /// Sent to ShowText through the BarcodeBase reference after the switch, for every symbology.
    /// </summary>
    private bool showText = true;
    private CodabarStartStopChar codabarStartChar;
    private CodabarStartStopChar codabarStopChar;
    /// <summary>
    /// The charset chosen for Code128. It selects the validation pattern in ValidateCode and goes
    /// to SetCodeSet for Code128, ISBT 128 and both HIBC 128 variants.
    /// </summary>
    private global::Neodynamic.WinRT.Code128 code128Charset;
    private global::Neodynamic.WinRT.Code16k code16kMode;
    /// <summary>
    /// For Code39 and Code93, picks one of two validation patterns and is passed to their own
    /// ShowText member in Render.
    /// </summary>
    private bool standardCharset = true;
    /// <summary>
    /// Spacing and height of the EAN/UPC add-on, both 0.15625 by default. They reach Increment and
    /// the encoder's Height before the main bar height is applied.
    /// </summary>
    private double supplementSpacing = 0.15625;
    private double supplementHeight = 0.15625;
    private global::Neodynamic.WinRT.DataMatrixFormat dataMatrixFormat;
    private global::Neodynamic.WinRT.DataMatrixEncoding dataMatrixEncoding;
    /// <summary>
    /// The default add-on text comes from the resource table. SetSupplement and SetSupplementCode
    /// store it only after NormalizeSupplement has cut or padded it.
    /// </summary>
    private string supplementCode = ResourceStrings.GetString(1721524079);
    private global::Neodynamic.WinRT.Supplement supplement;
    private global::Neodynamic.WinRT.UpcE upcENumberSystem;
    /// <summary>
    /// Rows and columns are zero by default and are passed unchanged to the PDF417 encoder's row
    /// and column counts.
    /// </summary>
    private int pdf417Rows;
    private int pdf417Columns;
    private Pdf417ErrorCorrection pdf417ErrorCorrection = Pdf417ErrorCorrection.Level2;
    private Pdf417CompactionType pdf417Compaction;
    private bool pdf417Truncated;
    /// <summary>
    /// Controls ShowText on the EAN-13, EAN-8, UPC-A and UPC-E encoders in Render, separately from
    /// the general showText flag.
    /// </summary>
    private bool addOnTextVisible;
    private QRCodeErrorCorrectionLevel qrErrorCorrection = QRCodeErrorCorrectionLevel.M;
    private QRCodeEncoding qrEncoding;
    private QRCodeVersion qrVersion;
    private MicroQRCodeVersion microQrVersion;
    private FIM fim;
    /// <summary>
    /// Bar count handed to PatternSequence.SetCount for UspsHorizontalBars. Defaults to 10.
    /// </summary>
    private int horizontalBarCount = 10;
    /// <summary>
    /// Module sizes for QR and MicroQR, for Data Matrix in both its plain and GS1 forms, and for
    /// Aztec. Each is converted to pixels and passed to the encoder's Height. All three default to
    /// 0.0417.
    /// </summary>
    private double qrModuleSize = 0.0417;
    private double dataMatrixModuleSize = 0.0417;
    private double aztecModuleSize = 0.0417;
    /// <summary>
    /// Pharmacode widths. The thick width goes to WideBarWidth, the thin width to NarrowBarWidth
    /// and the spacing to GapWidth, each converted to pixels.
    /// </summary>
    private double pharmaThinBarWidth = 0.0208;
    private double pharmaThickBarWidth = 0.0625;
    private double pharmaBarSpacing = 0.0417;
    private TelepenEncoding telepenEncoding;
    private AztecCodeFormat aztecFormat;
    /// <summary>
    /// Passed unchanged to SetErrorCorrectionPercent for Aztec. Defaults to 23.
    /// </summary>
    private int aztecErrorCorrection = 23;
    /// <summary>
    /// Passed unchanged to SetCompactMessage for Aztec. The default is -1.
    /// </summary>
    private int aztecCompactMessage = -1;
    /// <summary>
    /// Macro segment values shared by MacroPdf417 and MicroPdf417. MicroPdf417 always receives
    /// them; PDF417 receives them only when the symbology is MacroPdf417.
    /// </summary>
    private int macroSegmentIndex = 0;
    private int macroSegmentCount = 0;
    private string macroFileId = ResourceStrings.GetString(1721518656);
    /// <summary>
    /// Passed to the PDF417 encoder's SetErrorCorrectionRatio. Defaults to 4.
    /// </summary>
    private double pdf417AspectRatio = 4;
    private MicroPdf417Version microPdf417Version;
    /// <summary>
    /// Selects the ISBT 128 encoder's structure and, as an index into
    /// Isbt128Barcode.ValidationPatterns, the pattern ValidateCode uses.
    /// </summary>
    private Isbt128DataStructure isbt128Structure;
    /// <summary>
    /// Passed to a different member in each HIBC variant: SetEncodedOutput for LIC 128,
    /// SetAddOnEnabled for PAS 128, and ShowText for both Code39-based variants.
    /// </summary>
    private bool hibcFormat = true;
    bool extraFlag;
    /// <summary>
    /// Reaches ShowText only for DataMatrix and Semacode; the GS1 Data Matrix branch does not read
    /// it.
    /// </summary>
    private bool dataMatrixShowText;
    /// <summary>
    /// Passed to MsiBarcode.SetChecksumMode after the content has been set.
    /// </summary>
    private MsiChecksum msiChecksum;
    private Size barcodeSize = new Size(0, 0);
    /// <summary>
    /// Default font families come from the resource table. The caption family below is replaced by
    /// CheckLicense on its limited path.
    /// </summary>
    private FontFamily fontFamily = new FontFamily(ResourceStrings.GetString(1721532105));
    private double fontSize = 8;
    private FontStretch fontStretch = FontStretch.Normal;
    private FontStyle fontStyle;
    private FontWeight fontWeight = FontWeights.Normal;
    private FontUnit fontUnit = FontUnit.Point;
    private FontFamily captionFontFamily = new FontFamily(ResourceStrings.GetString(1721532105));
    /// <summary>
    /// CheckLicense resets the caption size and unit together when the size is below its threshold
    /// for the current unit.
    /// </summary>
    private double captionFontSize = 8;
    private FontStretch captionFontStretch = FontStretch.Normal;
    private FontStyle captionFontStyle;
    private FontWeight captionFontWeight = FontWeights.Normal;
    private FontUnit captionFontUnit = FontUnit.Point;
    private string extraText = string.Empty;
    /// <summary>
    /// Segments per row for stacked expanded DataBar. SetExpandedSegments keeps it an even number
    /// from 2 to 22.
    /// </summary>
    private int expandedSegments = 4;
    /// <summary>
    /// Render casts the mode to int for the MaxiCodeSymbol constructor. The option, symbol count
    /// and symbol number go to SetEscapeFlag, SetSecondaryLevel and SetServiceClass respectively.
    /// </summary>
    private MaxiCodeModes maxiCodeMode = MaxiCodeModes.Mode4;
    private bool maxiCodeOption;
    private int maxiCodeSymbolNumber = 1;
    private int maxiCodeSymbolCount = 1;
    /// <summary>
    /// Structured-append values for GS1 Data Matrix: count and index go to SetStructuredCount and
    /// SetStructuredIndex, and the file id goes to Caption.
    /// </summary>
    private int gs1MatrixIndex = 1;
    private int gs1MatrixCount = 1;
    private string gs1MatrixFileId = ResourceStrings.GetString(1721521774);
    /// <summary>
    /// Comma-separated lists of decimal numbers, parsed with the invariant culture only in Render's
    /// MICRE13B branch. The empty default makes that parse fail, so the encoder keeps its own
    /// heights and widths.
    /// </summary>
    private string micrHeights = String.Empty;
    private string micrWidths = String.Empty;
    private double micrBarHeight;
    private bool aztecShowText;
    private bool qrShowText;
    /// <summary>
    /// Extra horizontal pixels beyond the symbol, recomputed on each Render. It is the left plus
    /// right quiet zone, plus one bearer width when the Frame style applies in a branch that checks
    /// it.
    /// </summary>
    internal double maxWidth;
    /// <summary>
    /// Caption text read from the encoder after Build. A failed Render leaves the previous value in
    /// place, because this is assigned only on success.
    /// </summary>
    internal string renderedText = string.Empty;
    /// <summary>
    /// Cleared at the start of each Render and set true only by the EAN-13, EAN-8, UPC-A and UPC-E
    /// branches.
    /// </summary>
    internal bool hasCheckDigit;
    /// <summary>
    /// Cleared at the start of each Render and set true when a branch adds bearer height, meaning a
    /// style other than None with a positive width.
    /// </summary>
    internal bool hasBearerBar;
    /// <summary>
    /// Static, so one key and name pair applies to every instance. Both start empty, which
    /// CheckLicense treats as missing.
    /// </summary>
    internal static string licenseKey = string.Empty, licenseName = string.Empty;
    /// <summary>
    /// Stores the reference without copying. Render calls this either with the encoder's bars or
    /// with a fresh empty layout after a failure.
    /// </summary>
    internal void SetBars(BarLayout value)
    {
        bars = value;
    }
    /// <summary>
    /// Never returns null: a missing layout is replaced by an empty BarLayout, which is also kept
    /// for later calls.
    /// </summary>
    internal BarLayout GetBars()
    {
        if (bars == null)
        {
            bars = new BarLayout();
        }
        return bars;
    }
    /// <summary>
    /// flagC is passed as the skip argument of CheckLicense, and flagD receives the limited result
    /// on every Render. With flagC false, the check runs on each call.
    /// </summary>
    internal bool flagC = false;
    internal bool flagD = true;

    /// <summary>
    /// Reports the flag raised by layout setters. Only SetDirty and the field initializer write it.
    /// </summary>
    public bool IsDirty()
    {
        return isDirty;
    }

    public void SetDirty(bool value)
    {
        isDirty = value;
    }

    public BarcodeUnit GetUnit()
    {
        return unit;
    }

    /// <summary>
    /// Marks the instance dirty because every stored length is reinterpreted in the new unit.
    /// </summary>
    public void SetUnit(BarcodeUnit value)
    {
        if (unit != value)
        {
            unit = value;
            this.SetDirty(true);
        }
    }

    public double GetMargin()
    {
        return margin;
    }

    /// <summary>
    /// The margin is stored in the current unit; Render converts it to pixels for Margin on every
    /// symbology.
    /// </summary>
    public void SetMargin(double value)
    {
        if (margin != value)
        {
            margin = value;
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.MsiChecksum GetMsiChecksum()
    {
        return msiChecksum;
    }

    /// <summary>
    /// The MSI checksum mode only reaches the encoder in the MSI branch of Render.
    /// </summary>
    public void SetMsiChecksum(Neodynamic.WinRT.MsiChecksum value)
    {
        if (msiChecksum != value)
        {
            msiChecksum = value;
            this.SetDirty(true);
        }
    }

    public string GetCode()
    {
        return code;
    }

    /// <summary>
    /// Stores the text without checking it. Call IsValid before Render, because Render swallows the
    /// exceptions its own format checks throw and then shows an empty symbol.
    /// </summary>
    public void SetCode(string value)
    {
        if (code != value)
        {
            code = value;
            this.SetDirty(true);
        }
    }

    public Brush GetBarBrush()
    {
        return barBrush;
    }

    /// <summary>
    /// Brush and color setters leave the dirty flag alone. Render builds geometry only and reads
    /// none of them.
    /// </summary>
    public void SetBarBrush(Brush value)
    {
        barBrush = value;
    }

    public Brush GetBackBrush()
    {
        return backBrush;
    }

    public void SetBackBrush(Brush value)
    {
        backBrush = value;
    }

    public Windows.UI.Color GetNoticeColor()
    {
        return noticeColor;
    }

    public void SetNoticeColor(Windows.UI.Color value)
    {
        noticeColor = value;
    }

    public FontFamily GetFontFamily()
    {
        return fontFamily;
    }

    /// <summary>
    /// Font setters only store the value and leave the dirty flag untouched.
    /// </summary>
    public void SetFontFamily(FontFamily value)
    {
        fontFamily = value;
    }

    public double GetFontSize()
    {
        return fontSize;
    }

    public void SetFontSize(double value)
    {
        fontSize = value;
    }

    public FontStretch GetFontStretch()
    {
        return fontStretch;
    }

    public void SetFontStretch(FontStretch value)
    {
        fontStretch = value;
    }

    public FontStyle GetFontStyle()
    {
        return fontStyle;
    }

    public void SetFontStyle(FontStyle value)
    {
        fontStyle = value;
    }

    public FontWeight GetFontWeight()
    {
        return fontWeight;
    }

    public void SetFontWeight(FontWeight value)
    {
        fontWeight = value;
    }

    public double GetBarHeight()
    {
        return barHeight;
    }

    /// <summary>
    /// Like most layout setters, this compares before storing, so setting the same value twice
    /// leaves the dirty flag as it was. The bar height is the main height for most linear branches;
    /// bearer bars add to it.
    /// </summary>
    public void SetBarHeight(double value)
    {
        if (barHeight != value)
        {
            barHeight = value;
            this.SetDirty(true);
        }
    }

    public double GetBarWidth()
    {
        return barWidth;
    }

    /// <summary>
    /// The narrow element width in the current unit. Render converts it to pixels for NarrowWidth
    /// in every linear branch.
    /// </summary>
    public void SetBarWidth(double value)
    {
        if (barWidth != value)
        {
            barWidth = value;
            this.SetDirty(true);
        }
    }

    public double GetBarRatio()
    {
        return barRatio;
    }

    /// <summary>
    /// The ratio goes to WideRatio as a plain number, with no unit conversion.
    /// </summary>
    public void SetBarRatio(double value)
    {
        if (barRatio != value)
        {
            barRatio = value;
            this.SetDirty(true);
        }
    }

    public Thickness GetQuietZone()
    {
        return quietZone;
    }

    /// <summary>
    /// Unlike the other layout setters, this raises the dirty flag even when the new thickness
    /// equals the old one.
    /// </summary>
    public void SetQuietZone(Thickness value)
    {
        quietZone = value;
        this.SetDirty(true);
    }

    public bool GetGuardBars()
    {
        return guardBars;
    }

    /// <summary>
    /// Does not raise the dirty flag. The value reaches the encoder through ShowGuard on the next
    /// Render.
    /// </summary>
    public void SetGuardBars(bool value)
    {
        guardBars = value;
    }

    public Alignment GetCodeAlignment()
    {
        return codeAlignment;
    }

    /// <summary>
    /// Sets the code text position directly, without the mirroring that SetCaptionAlignment
    /// applies. Setting the caption first and the code second can therefore leave both equal.
    /// </summary>
    public void SetCodeAlignment(Alignment value)
    {
        codeAlignment = value;
    }

    public bool GetAddChecksum()
    {
        return addChecksum;
    }

    /// <summary>
    /// Also governs ValidateCode. For example, a 12-digit EAN-13 passes only while this is true,
    /// because the check digit will then be added.
    /// </summary>
    public void SetAddChecksum(bool value)
    {
        if (addChecksum != value)
        {
            addChecksum = value;
            this.SetDirty(true);
        }
    }

    public double GetHorizontalScale()
    {
        return horizontalScale;
    }

    public void SetHorizontalScale(double value)
    {
        horizontalScale = value;
    }

    public double GetVerticalScale()
    {
        return verticalScale;
    }

    public void SetVerticalScale(double value)
    {
        verticalScale = value;
    }

    public double GetPostalTallBarHeight()
    {
        return postalTallBarHeight;
    }

    /// <summary>
    /// The tall and short postal heights apply only to Planet and Postnet, which use them instead
    /// of barHeight.
    /// </summary>
    public void SetPostalTallBarHeight(double value)
    {
        if (postalTallBarHeight != value)
        {
            postalTallBarHeight = value;
            this.SetDirty(true);
        }
    }

    public double GetPostalShortBarHeight()
    {
        return postalShortBarHeight;
    }

    public void SetPostalShortBarHeight(double value)
    {
        if (postalShortBarHeight != value)
        {
            postalShortBarHeight = value;
            this.SetDirty(true);
        }
    }

    public bool GetCentered()
    {
        return centered;
    }

    /// <summary>
    /// Turning centering on resets codeAlignment to BelowCenter; turning it off leaves the
    /// alignment as it was. The dirty flag is raised in both directions.
    /// </summary>
    public void SetCentered(bool value)
    {
        if (centered != value)
        {
            centered = value;
            if (value)
            {
                this.SetCodeAlignment(global::Neodynamic.WinRT.Alignment.BelowCenter);
            }
            this.SetDirty(true);
        }
    }

    public double GetTallBarWidth()
    {
        return tallBarWidth;
    }

    /// <summary>
    /// The tall bar width is passed to every encoder after conversion to pixels.
    /// </summary>
    public void SetTallBarWidth(double value)
    {
        if (tallBarWidth != value)
        {
            tallBarWidth = value;
            this.SetDirty(true);
        }
    }

    public bool GetExtraOption()
    {
        return extraOption;
    }

    public void SetExtraOption(bool value)
    {
        extraOption = value;
    }

    public bool GetShowDigits()
    {
        return showDigits;
    }

    /// <summary>
    /// ShowDigits receives this for every symbology on the next Render.
    /// </summary>
    public void SetShowDigits(bool value)
    {
        if (showDigits != value)
        {
            showDigits = value;
            this.SetDirty(true);
        }
    }

    public BearerBarStyle GetBearerStyle()
    {
        return bearerStyle;
    }

    /// <summary>
    /// Render tells three cases apart. None adds nothing. Any other style adds two bearer widths to
    /// the bar height. Frame also adds one bearer width to maxWidth.
    /// </summary>
    public void SetBearerStyle(Neodynamic.WinRT.BearerBarStyle value)
    {
        if (bearerStyle != value)
        {
            bearerStyle = value;
            this.SetDirty(true);
        }
    }

    public double GetBearerWidth()
    {
        return bearerWidth;
    }

    /// <summary>
    /// Render itself calls this with 0 for the GS1-128 composite symbologies, so a width set here
    /// is lost after such a render.
    /// </summary>
    public void SetBearerWidth(double value)
    {
        if (bearerWidth != value)
        {
            bearerWidth = value;
            this.SetDirty(true);
        }
    }

    public bool GetExtraFlag()
    {
        return extraFlag;
    }

    public void SetExtraFlag(bool value)
    {
        extraFlag = value;
    }

    public CodabarStartStopChar GetCodabarStartChar()
    {
        return codabarStartChar;
    }

    /// <summary>
    /// The Codabar start and stop characters go to CodabarBarcode.SetStartChar and SetStopChar
    /// only.
    /// </summary>
    public void SetCodabarStartChar(Neodynamic.WinRT.CodabarStartStopChar value)
    {
        if (codabarStartChar != value)
        {
            codabarStartChar = value;
            this.SetDirty(true);
        }
    }

    public CodabarStartStopChar GetCodabarStopChar()
    {
        return codabarStopChar;
    }

    public void SetCodabarStopChar(Neodynamic.WinRT.CodabarStartStopChar value)
    {
        if (codabarStopChar != value)
        {
            codabarStopChar = value;
            this.SetDirty(true);
        }
    }

    public bool GetShowText()
    {
        return showText;
    }

    /// <summary>
    /// Applies to every symbology through ShowText on the BarcodeBase reference, after any
    /// branch-specific ShowText call.
    /// </summary>
    public void SetShowText(bool value)
    {
        if (showText != value)
        {
            showText = value;
            this.SetDirty(true);
        }
    }

    public global::Neodynamic.WinRT.Code128 GetCode128Charset()
    {
        return code128Charset;
    }

    /// <summary>
    /// Picks one of four validation patterns for Code128 and is passed to SetCodeSet for the
    /// Code128, ISBT 128 and HIBC 128 encoders.
    /// </summary>
    public void SetCode128Charset(Neodynamic.WinRT.Code128 value)
    {
        if (code128Charset != value)
        {
            code128Charset = value;
            this.SetDirty(true);
        }
    }

    public global::Neodynamic.WinRT.Symbology GetSymbology()
    {
        return symbology;
    }

    /// <summary>
    /// Switching symbology leaves every other setting in place. Render reads only the settings its
    /// chosen branch uses.
    /// </summary>
    public void SetSymbology(Neodynamic.WinRT.Symbology value)
    {
        if (symbology != value)
        {
            symbology = value;
            this.SetDirty(true);
        }
    }

    public global::Neodynamic.WinRT.Code16k GetCode16kMode()
    {
        return code16kMode;
    }

    /// <summary>
    /// Goes to Code16kBarcode.SetMode and selects one of three validation patterns. Mode2 uses the
    /// same pattern entry as Code128 charset C.
    /// </summary>
    public void SetCode16kMode(Neodynamic.WinRT.Code16k value)
    {
        if (code16kMode != value)
        {
            code16kMode = value;
            this.SetDirty(true);
        }
    }

    public bool GetStandardCharset()
    {
        return standardCharset;
    }

    /// <summary>
    /// Code39 and Code93 pass this to their own ShowText member. ValidateCode uses it to choose
    /// between two patterns.
    /// </summary>
    public void SetStandardCharset(bool value)
    {
        if (standardCharset != value)
        {
            standardCharset = value;
            this.SetDirty(true);
        }
    }

    public double GetAztecModuleSize()
    {
        return aztecModuleSize;
    }

    /// <summary>
    /// The Aztec module size is passed to Height after conversion, not to NarrowWidth.
    /// </summary>
    public void SetAztecModuleSize(double value)
    {
        if (aztecModuleSize != value)
        {
            aztecModuleSize = value;
            this.SetDirty(true);
        }
    }

    public double GetDataMatrixModuleSize()
    {
        return dataMatrixModuleSize;
    }

    /// <summary>
    /// Shared by DataMatrix, Semacode and GS1DataMatrix, each of which passes it to Height.
    /// </summary>
    public void SetDataMatrixModuleSize(double value)
    {
        if (dataMatrixModuleSize != value)
        {
            dataMatrixModuleSize = value;
            this.SetDirty(true);
        }
    }

    public double GetQrModuleSize()
    {
        return qrModuleSize;
    }

    /// <summary>
    /// Shared by QRCode and MicroQRCode.
    /// </summary>
    public void SetQrModuleSize(double value)
    {
        if (qrModuleSize != value)
        {
            qrModuleSize = value;
            this.SetDirty(true);
        }
    }

    public bool GetDataMatrixShowText()
    {
        return dataMatrixShowText;
    }

    /// <summary>
    /// Read only in the DataMatrix and Semacode branch.
    /// </summary>
    public void SetDataMatrixShowText(bool value)
    {
        if (dataMatrixShowText != value)
        {
            dataMatrixShowText = value;
            this.SetDirty(true);
        }
    }

    public global::Neodynamic.WinRT.DataMatrixFormat GetDataMatrixFormat()
    {
        return dataMatrixFormat;
    }

    /// <summary>
    /// The format is passed to SetFormat for DataMatrix, Semacode and GS1DataMatrix.
    /// </summary>
    public void SetDataMatrixFormat(Neodynamic.WinRT.DataMatrixFormat value)
    {
        if (dataMatrixFormat != value)
        {
            dataMatrixFormat = value;
            this.SetDirty(true);
        }
    }

    public global::Neodynamic.WinRT.DataMatrixEncoding GetDataMatrixEncoding()
    {
        return dataMatrixEncoding;
    }

    /// <summary>
    /// The encoding is used by DataMatrix and GS1DataMatrix. Semacode always forces Text.
    /// </summary>
    public void SetDataMatrixEncoding(Neodynamic.WinRT.DataMatrixEncoding value)
    {
        if (dataMatrixEncoding != value)
        {
            dataMatrixEncoding = value;
            this.SetDirty(true);
        }
    }

    public global::Neodynamic.WinRT.Supplement GetSupplement()
    {
        return supplement;
    }

    /// <summary>
    /// The mode is assigned before the stored add-on text is normalized, so NormalizeSupplement
    /// sees the new mode. For example, "12345" becomes "12" on switching to Digits2, and that "12"
    /// becomes "00012" on switching back to Digits5.
    /// </summary>
    public void SetSupplement(Neodynamic.WinRT.Supplement value)
    {
        if (supplement != value)
        {
            supplement = value;
            this.supplementCode = NormalizeSupplement(supplementCode);
            this.SetDirty(true);
        }
    }

    public double GetSupplementHeight()
    {
        return supplementHeight;
    }

    /// <summary>
    /// The add-on height goes to the EAN/UPC encoder's Height ahead of the main bar height.
    /// </summary>
    public void SetSupplementHeight(double value)
    {
        if (supplementHeight != value)
        {
            supplementHeight = value;
            this.SetDirty(true);
        }
    }

    public double GetSupplementSpacing()
    {
        return supplementSpacing;
    }

    /// <summary>
    /// Converted to pixels and passed to Increment in every EAN and UPC branch.
    /// </summary>
    public void SetSupplementSpacing(double value)
    {
        if (supplementSpacing != value)
        {
            supplementSpacing = value;
            this.SetDirty(true);
        }
    }

    public string GetSupplementCode()
    {
        return supplementCode;
    }

    /// <summary>
    /// The change test compares the raw value while the stored one is normalized. In Digits5 mode,
    /// passing "1234567" stores "12345" and raises the dirty flag even when "12345" was already
    /// stored.
    /// </summary>
    public void SetSupplementCode(string value)
    {
        if (supplementCode != value)
        {
            supplementCode = NormalizeSupplement(value);
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.UpcE GetUpcENumberSystem()
    {
        return upcENumberSystem;
    }

    /// <summary>
    /// Only UPC-E reads the number system, through SetNumberSystem.
    /// </summary>
    public void SetUpcENumberSystem(Neodynamic.WinRT.UpcE value)
    {
        if (upcENumberSystem != value)
        {
            upcENumberSystem = value;
            this.SetDirty(true);
        }
    }

    public int GetPdf417Columns()
    {
        return pdf417Columns;
    }

    /// <summary>
    /// Columns and rows are read only in the PDF417, CompactPdf417 and MacroPdf417 branch.
    /// </summary>
    public void SetPdf417Columns(int value)
    {
        if (pdf417Columns != value)
        {
            pdf417Columns = value;
            this.SetDirty(true);
        }
    }

    public int GetPdf417Rows()
    {
        return pdf417Rows;
    }

    public void SetPdf417Rows(int value)
    {
        if (pdf417Rows != value)
        {
            pdf417Rows = value;
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.Pdf417ErrorCorrection GetPdf417ErrorCorrection()
    {
        return pdf417ErrorCorrection;
    }

    /// <summary>
    /// The error-correction level reaches the PDF417 branch only.
    /// </summary>
    public void SetPdf417ErrorCorrection(Neodynamic.WinRT.Pdf417ErrorCorrection value)
    {
        if (pdf417ErrorCorrection != value)
        {
            pdf417ErrorCorrection = value;
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.Pdf417CompactionType GetPdf417Compaction()
    {
        return pdf417Compaction;
    }

    /// <summary>
    /// Compaction reaches PDF417 and MicroPdf417 and also decides validation. Auto and Binary
    /// accept any text, Numeric uses one pattern, and every other mode uses another.
    /// </summary>
    public void SetPdf417Compaction(Neodynamic.WinRT.Pdf417CompactionType value)
    {
        if (pdf417Compaction != value)
        {
            pdf417Compaction = value;
            this.SetDirty(true);
        }
    }

    public bool GetPdf417Truncated()
    {
        return pdf417Truncated;
    }

    /// <summary>
    /// CompactPdf417 ignores this and always passes true to SetSimpleLayoutFlag.
    /// </summary>
    public void SetPdf417Truncated(bool value)
    {
        if (pdf417Truncated != value)
        {
            pdf417Truncated = value;
            this.SetDirty(true);
        }
    }

    public double GetStateBarHeight()
    {
        return stateBarHeight;
    }

    /// <summary>
    /// Converted to pixels and passed to ModuleWidth by the four-state branches.
    /// </summary>
    public void SetStateBarHeight(double value)
    {
        if (stateBarHeight != value)
        {
            stateBarHeight = value;
            this.SetDirty(true);
        }
    }

    public double GetStateBarWidth()
    {
        return stateBarWidth;
    }

    /// <summary>
    /// Converted to pixels and passed to GapWidth by the four-state branches.
    /// </summary>
    public void SetStateBarWidth(double value)
    {
        if (stateBarWidth != value)
        {
            stateBarWidth = value;
            this.SetDirty(true);
        }
    }

    public double GetStateBarGap()
    {
        return stateBarGap;
    }

    /// <summary>
    /// Converted to pixels and passed to SpaceWidth by the four-state branches.
    /// </summary>
    public void SetStateBarGap(double value)
    {
        if (stateBarGap != value)
        {
            stateBarGap = value;
            this.SetDirty(true);
        }
    }

    public bool GetFourStateChecksum()
    {
        return fourStateChecksum;
    }

    /// <summary>
    /// Matters for RoyalMail and SingaporePost only.
    /// </summary>
    public void SetFourStateChecksum(bool value)
    {
        if (fourStateChecksum != value)
        {
            fourStateChecksum = value;
            this.SetDirty(true);
        }
    }

    public bool GetAddOnTextVisible()
    {
        return addOnTextVisible;
    }

    /// <summary>
    /// Stores the value without raising the dirty flag. Render still passes it to the ShowText of
    /// the EAN and UPC encoders.
    /// </summary>
    public void SetAddOnTextVisible(bool value)
    {
        if (addOnTextVisible != value)
        {
            addOnTextVisible = value;
        }
    }

    public Neodynamic.WinRT.QRCodeEncoding GetQrEncoding()
    {
        return qrEncoding;
    }

    /// <summary>
    /// The encoding mode is shared by QRCode and MicroQRCode.
    /// </summary>
    public void SetQrEncoding(Neodynamic.WinRT.QRCodeEncoding value)
    {
        if (qrEncoding != value)
        {
            qrEncoding = value;
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.QRCodeErrorCorrectionLevel GetQrErrorCorrection()
    {
        return qrErrorCorrection;
    }

    /// <summary>
    /// The error-correction level is shared by QRCode and MicroQRCode.
    /// </summary>
    public void SetQrErrorCorrection(Neodynamic.WinRT.QRCodeErrorCorrectionLevel value)
    {
        if (qrErrorCorrection != value)
        {
            qrErrorCorrection = value;
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.QRCodeVersion GetQrVersion()
    {
        return qrVersion;
    }

    /// <summary>
    /// Only QRCode reads this; MicroQRCode uses microQrVersion instead.
    /// </summary>
    public void SetQrVersion(Neodynamic.WinRT.QRCodeVersion value)
    {
        if (qrVersion != value)
        {
            qrVersion = value;
            this.SetDirty(true);
        }
    }

    public Neodynamic.WinRT.FIM GetFim()
    {
        return fim;
    }

    /// <summary>
    /// Assigned to FimBarcode.FimCode. The FIM branch passes no Content, so this setting alone
    /// decides the pattern.
    /// </summary>
    public void SetFim(Neodynamic.WinRT.FIM value)
    {
        if (fim != value)
        {
            fim = value;
            this.SetDirty(true);
        }
    }

    public int GetHorizontalBarCount()
    {
        return horizontalBarCount;
    }

    /// <summary>
    /// The count goes to PatternSequence.SetCount. The horizontal bars branch passes no Content
    /// either.
    /// </summary>
    public void SetHorizontalBarCount(int value)
    {
        if (horizontalBarCount != value)
        {
            horizontalBarCount = value;
            this.SetDirty(true);
        }
    }

    public TelepenEncoding GetTelepenEncoding()
    {
        return telepenEncoding;
    }

    /// <summary>
    /// Goes to TelepenBarcode.SetEncoding and picks the Telepen validation pattern.
    /// </summary>
    public void SetTelepenEncoding(Neodynamic.WinRT.TelepenEncoding value)
    {
        if (telepenEncoding != value)
        {
            telepenEncoding = value;
            this.SetDirty(true);
        }
    }

    public double GetPharmaThinBarWidth()
    {
        return pharmaThinBarWidth;
    }

    /// <summary>
    /// The Pharmacode thin, thick and spacing widths are used only by PharmacodeSymbol and replace
    /// the narrow bar width there.
    /// </summary>
    public void SetPharmaThinBarWidth(double value)
    {
        if (pharmaThinBarWidth != value)
        {
            pharmaThinBarWidth = value;
            this.SetDirty(true);
        }
    }

    public double GetPharmaThickBarWidth()
    {
        return pharmaThickBarWidth;
    }

    public void SetPharmaThickBarWidth(double value)
    {
        if (pharmaThickBarWidth != value)
        {
            pharmaThickBarWidth = value;
            this.SetDirty(true);
        }
    }

    public double GetPharmaBarSpacing()
    {
        return pharmaBarSpacing;
    }

    public void SetPharmaBarSpacing(double value)
    {
        if (pharmaBarSpacing != value)
        {
            pharmaBarSpacing = value;
            this.SetDirty(true);
        }
    }

    public AztecCodeFormat GetAztecFormat()
    {
        return aztecFormat;
    }

    /// <summary>
    /// The format is passed to AztecCodeBarcode.SetFormat.
    /// </summary>
    public void SetAztecFormat(Neodynamic.WinRT.AztecCodeFormat value)
    {
        if (aztecFormat != value)
        {
            aztecFormat = value;
            this.SetDirty(true);
        }
    }

    public int GetAztecErrorCorrection()
    {
        return aztecErrorCorrection;
    }

    /// <summary>
    /// Passed as a plain integer percentage, with no range check here.
    /// </summary>
    public void SetAztecErrorCorrection(int value)
    {
        if (aztecErrorCorrection != value)
        {
            aztecErrorCorrection = value;
            this.SetDirty(true);
        }
    }

    public int GetAztecCompactMessage()
    {
        return aztecCompactMessage;
    }

    public void SetAztecCompactMessage(int value)
    {
        if (aztecCompactMessage != value)
        {
            aztecCompactMessage = value;
            this.SetDirty(true);
        }
    }

    public int GetMacroSegmentIndex()
    {
        return macroSegmentIndex;
    }

    /// <summary>
    /// The macro index, count and file id take effect only for MacroPdf417 and MicroPdf417.
    /// </summary>
    public void SetMacroSegmentIndex(int value)
    {
        if (macroSegmentIndex != value)
        {
            macroSegmentIndex = value;
            this.SetDirty(true);
        }
    }

    public int GetMacroSegmentCount()
    {
        return macroSegmentCount;
    }

    public void SetMacroSegmentCount(int value)
    {
        if (macroSegmentCount != value)
        {
            macroSegmentCount = value;
            this.SetDirty(true);
        }
    }

    public string GetMacroFileId()
    {
        return macroFileId;
    }

    public void SetMacroFileId(string value)
    {
        if (macroFileId != value)
        {
            macroFileId = value;
            this.SetDirty(true);
        }
    }

    public double GetPdf417AspectRatio()
    {
        return pdf417AspectRatio;
    }

    public void SetPdf417AspectRatio(double value)
    {
        if (pdf417AspectRatio != value)
        {
            pdf417AspectRatio = value;
            this.SetDirty(true);
        }
    }

    public MicroPdf417Version GetMicroPdf417Version()
    {
        return microPdf417Version;
    }

    /// <summary>
    /// The version goes to MicroPdf417Base.SetVersion.
    /// </summary>
    public void SetMicroPdf417Version(Neodynamic.WinRT.MicroPdf417Version value)
    {
        if (microPdf417Version != value)
        {
            microPdf417Version = value;
            this.SetDirty(true);
        }
    }

    public Isbt128DataStructure GetIsbt128Structure()
    {
        return isbt128Structure;
    }

    /// <summary>
    /// Changes both the ISBT 128 encoder structure and which entry of ValidationPatterns
    /// ValidateCode applies.
    /// </summary>
    public void SetIsbt128Structure(Neodynamic.WinRT.Isbt128DataStructure value)
    {
        if (isbt128Structure != value)
        {
            isbt128Structure = value;
            this.SetDirty(true);
        }
    }

    public bool GetHibcFormat()
    {
        return hibcFormat;
    }

    public void SetHibcFormat(bool value)
    {
        if (hibcFormat != value)
        {
            hibcFormat = value;

            this.SetDirty(true);
        }
    }

    public string GetExtraText()
    {
        return extraText;
    }

    public void SetExtraText(string value)
    {
        extraText = value;
    }

    public int GetExpandedSegments()
    {
        return expandedSegments;
    }

    /// <summary>
    /// Values outside the even range 2 to 22 fall back to 4: 3, 23 and 0 all store 4, while 22
    /// stays 22. The change test runs on the raw value, so setting 7 while 4 is stored still raises
    /// the dirty flag even though 4 stays.
    /// </summary>
    public void SetExpandedSegments(int value)
    {
        if (expandedSegments != value)
        {
            if (value >= 2 && value <= 22 && value % 2 == 0)
            {
                expandedSegments = value;
            }
            else
            {
                expandedSegments = 4;
            }
            this.SetDirty(true);
        }
    }

    public MaxiCodeModes GetMaxiCodeMode()
    {
        return maxiCodeMode;
    }

    /// <summary>
    /// The mode is cast to int when Render builds MaxiCodeSymbol.
    /// </summary>
    public void SetMaxiCodeMode(MaxiCodeModes value)
    {
        if (maxiCodeMode != value)
        {
            maxiCodeMode = value;
            this.SetDirty(true);
        }
    }

    public bool GetMaxiCodeOption()
    {
        return maxiCodeOption;
    }

    public void SetMaxiCodeOption(bool value)
    {
        if (maxiCodeOption != value)
        {
            maxiCodeOption = value;
            this.SetDirty(true);
        }
    }

    public int GetMaxiCodeSymbolNumber()
    {
        return maxiCodeSymbolNumber;
    }

    /// <summary>
    /// The symbol number goes to SetServiceClass and the symbol count to SetSecondaryLevel.
    /// </summary>
    public void SetMaxiCodeSymbolNumber(int value)
    {
        if (maxiCodeSymbolNumber != value)
        {
            maxiCodeSymbolNumber = value;
            this.SetDirty(true);
        }
    }

    public int GetMaxiCodeSymbolCount()
    {
        return maxiCodeSymbolCount;
    }

    public void SetMaxiCodeSymbolCount(int value)
    {
        if (maxiCodeSymbolCount != value)
        {
            maxiCodeSymbolCount = value;
            this.SetDirty(true);
        }
    }

    public MicroQRCodeVersion GetMicroQrVersion()
    {
        return microQrVersion;
    }

    /// <summary>
    /// The version goes to MicroQRCodeSymbol.SetMicroVersion.
    /// </summary>
    public void SetMicroQrVersion(MicroQRCodeVersion value)
    {
        if (microQrVersion != value)
        {
            microQrVersion = value;
            this.SetDirty(true);
        }
    }

    public Size GetBarcodeSize()
    {
        return barcodeSize;
    }

    public void SetBarcodeSize(Size value)
    {
        barcodeSize = value;
    }

    public FontUnit GetFontUnit()
    {
        return fontUnit;
    }

    public void SetFontUnit(FontUnit value)
    {
        fontUnit = value;
    }

    public string GetNoticeText()
    {
        return noticeText;
    }

    /// <summary>
    /// A value set here is replaced whenever CheckLicense takes its limited path.
    /// </summary>
    public void SetNoticeText(string value)
    {
        noticeText = value;
    }

    public Alignment GetCaptionAlignment()
    {
        return captionAlignment;
    }

    /// <summary>
    /// When the caption would sit where the code text already is, the code text is moved to the
    /// mirrored side first. With code BelowCenter, setting caption BelowCenter leaves caption
    /// BelowCenter and code AboveCenter. The dirty flag is not touched.
    /// </summary>
    public void SetCaptionAlignment(Alignment value)
    {
        if (value.Equals(codeAlignment))
        {
            // The second argument is the same resource string SetAlignmentPair compares against,
            // so this call always takes its first branch: code gets the mirrored position and
            // caption gets value.
            this.SetAlignmentPair(value, ResourceStrings.GetString(1721532148));
        }
        captionAlignment = value;
    }

    public FontFamily GetCaptionFontFamily()
    {
        return captionFontFamily;
    }

    /// <summary>
    /// Caption font family, size and unit may be overwritten by CheckLicense on its limited path,
    /// so a value set here does not always survive Render.
    /// </summary>
    public void SetCaptionFontFamily(FontFamily value)
    {
        captionFontFamily = value;
    }

    public double GetCaptionFontSize()
    {
        return captionFontSize;
    }

    public void SetCaptionFontSize(double value)
    {
        captionFontSize = value;
    }

    public FontStretch GetCaptionFontStretch()
    {
        return captionFontStretch;
    }

    public void SetCaptionFontStretch(FontStretch value)
    {
        captionFontStretch = value;
    }

    public FontStyle GetCaptionFontStyle()
    {
        return captionFontStyle;
    }

    public void SetCaptionFontStyle(FontStyle value)
    {
        captionFontStyle = value;
    }

    public FontWeight GetCaptionFontWeight()
    {
        return captionFontWeight;
    }

    public void SetCaptionFontWeight(FontWeight value)
    {
        captionFontWeight = value;
    }

    public Brush GetNoticeBrush()
    {
        return noticeBrush;
    }

    /// <summary>
    /// Replaced by a new brush built from noticeColor whenever CheckLicense takes its limited path.
    /// </summary>
    public void SetNoticeBrush(Brush value)
    {
        noticeBrush = value;
    }

    public FontUnit GetCaptionFontUnit()
    {
        return captionFontUnit;
    }

    public void SetCaptionFontUnit(FontUnit value)
    {
        captionFontUnit = value;
    }

    public bool GetQrShowText()
    {
        return qrShowText;
    }

    /// <summary>
    /// Reaches ShowText on both QRCodeSymbol and MicroQRCodeSymbol.
    /// </summary>
    public void SetQrShowText(bool value)
    {
        if (qrShowText != value)
        {
            qrShowText = value;
            this.SetDirty(true);
        }
    }

    public bool GetAztecShowText()
    {
        return aztecShowText;
    }

    /// <summary>
    /// Reaches ShowText on AztecCodeBarcode only.
    /// </summary>
    public void SetAztecShowText(bool value)
    {
        if (aztecShowText != value)
        {
            aztecShowText = value;
            this.SetDirty(true);
        }
    }

    public int GetGs1MatrixIndex()
    {
        return gs1MatrixIndex;
    }

    /// <summary>
    /// GS1 Data Matrix structured-append index. It is passed to SetStructuredIndex and starts at 1.
    /// </summary>
    public void SetGs1MatrixIndex(int value)
    {
        if (gs1MatrixIndex != value)
        {
            gs1MatrixIndex = value;
            this.SetDirty(true);
        }
    }

    public int GetGs1MatrixCount()
    {
        return gs1MatrixCount;
    }

    public void SetGs1MatrixCount(int value)
    {
        if (gs1MatrixCount != value)
        {
            gs1MatrixCount = value;
            this.SetDirty(true);
        }
    }

    public string GetGs1MatrixFileId()
    {
        return gs1MatrixFileId;
    }

    /// <summary>
    /// The GS1 Data Matrix file id is handed to the encoder's Caption, not to its Content.
    /// </summary>
    public void SetGs1MatrixFileId(string value)
    {
        if (gs1MatrixFileId != value)
        {
            gs1MatrixFileId = value;
            this.SetDirty(true);
        }
    }

    public string GetMicrHeights()
    {
        return micrHeights;
    }

    /// <summary>
    /// Heights must be a comma-separated list of invariant-culture decimals in the current unit,
    /// such as "0.1,0.2". One bad entry discards the whole list during Render.
    /// </summary>
    public void SetMicrHeights(string value)
    {
        if (micrHeights != value)
        {
            micrHeights = value;
            this.SetDirty(true);
        }
    }

    public double GetMicrBarHeight()
    {
        return micrBarHeight;
    }

    /// <summary>
    /// This height replaces barHeight in the MICRE13B branch.
    /// </summary>
    public void SetMicrBarHeight(double value)
    {
        if (micrBarHeight != value)
        {
            micrBarHeight = value;
            this.SetDirty(true);
        }
    }

    public string GetMicrWidths()
    {
        return micrWidths;
    }

    public void SetMicrWidths(string value)
    {
        if (micrWidths != value)
        {
            micrWidths = value;
            this.SetDirty(true);
        }
    }

    /// <summary>
    /// Computes the mirror of alignment by swapping Above and Below while keeping Left, Center,
    /// Right or Justify. It then gives one side alignment and the other side its mirror, chosen by
    /// comparing target with a resource string.
    /// </summary>
    private void SetAlignmentPair(Alignment alignment, string target)
    {
        // Any alignment value not listed in the switch keeps this AboveCenter as its mirror.
        Alignment mirrored = Alignment.AboveCenter;
        switch (alignment)
        {
            case Alignment.AboveCenter:
                mirrored = Alignment.BelowCenter;
                break;
            case Alignment.AboveLeft:
                mirrored = Alignment.BelowLeft;
                break;
            case Alignment.AboveRight:
                mirrored = Alignment.BelowRight;
                break;
            case Alignment.AboveJustify:
                mirrored = Alignment.BelowJustify;
                break;
            case Alignment.BelowCenter:
                mirrored = Alignment.AboveCenter;
                break;
            case Alignment.BelowLeft:
                mirrored = Alignment.AboveLeft;
                break;
            case Alignment.BelowRight:
                mirrored = Alignment.AboveRight;
                break;
            case Alignment.BelowJustify:
                mirrored = Alignment.AboveJustify;
                break;
        }
        // A target equal to this resource string makes alignment the caption position; any other
        // target makes it the code position.
        if (target == ResourceStrings.GetString(1721532148))
        {
            codeAlignment = mirrored;
            captionAlignment = alignment;
            return;
        }
        captionAlignment = mirrored;
        codeAlignment = alignment;
    }

    /// <summary>
    /// Builds the bar layout from the current settings. It runs the license check, picks and
    /// configures one encoder per symbology, applies the shared display settings, calls Build, and
    /// stores the encoder's bars and caption. Any exception, including the format checks thrown
    /// inside the switch, ends in the catch, which stores an empty layout, so callers see an empty
    /// symbol rather than an error.
    /// </summary>
    public void Render()
    {
        try
        {
            // Runs before any encoder is built, so the caption font and notice changes it may make
            // are already in place. flagD receives whether the output is limited.
            this.CheckLicense(flagC, out flagD);

            // Fallback encoder. A symbology with no case below keeps this Code39Barcode and
            // receives only the shared settings after the switch, with no content.
            BarcodeBase barcode = new Code39Barcode();

            // The starting extra width is the left plus right quiet zone in pixels. With the
            // default 0.15625 on each side, that is the pixel value of 0.3125 units.
            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right);
            // Both flags are cleared on every run, so values from a previous symbology do not
            // carry over.
            hasCheckDigit = false;
            hasBearerBar = false;

            switch (GetSymbology())
            {
                case Symbology.Codabar:
                    {
                        // The start and stop characters are set on the Codabar-typed reference
                        // before the shared bar settings are applied through BarcodeBase.
                        barcode = new CodabarBarcode();
                        CodabarBarcode codabar = ((CodabarBarcode)(barcode));
                        codabar.SetStartChar(this.GetCodabarStartChar());
                        codabar.SetStopChar(this.GetCodabarStopChar());

                        // Passes the add-checksum setting to Inverted, as most linear branches
                        // below do.
                        barcode.Inverted(GetAddChecksum());
                        // Bar height and narrow width are converted from the current unit to
                        // pixels; the wide ratio is passed as a plain number.
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Code11:
                    {
                        barcode = new Code11CheckedBarcode();
                        barcode.Inverted(GetAddChecksum());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                // Seven symbologies share this branch. The object starts as a plain
                // TextBarcodeBase and is replaced by a more specific encoder for every symbology
                // here except Code128 itself.
                case Symbology.Code128:
                case Symbology.SwissPostParcel:
                case Symbology.Isbt128:
                case Symbology.HibcLic128:
                case Symbology.HibcPas128:
                case Symbology.UspsPicCode128:
                case Symbology.AustraliaPostDomesticEParcelBarcode:
                    {
                        barcode = new TextBarcodeBase();
                        if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.SwissPostParcel)
                        {
                            barcode = new Code128CBarcode();
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.UspsPicCode128)
                        {
                            barcode = new QuadGroupBarcode();
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Isbt128)
                        {
                            // ISBT 128 takes its structure, the add-checksum setting and the
                            // charset here, before the shared height and width calls.
                            Isbt128Barcode isbt = new Isbt128Barcode();
                            barcode = isbt;
                            isbt.Structure(this.GetIsbt128Structure());
                            barcode.Inverted(GetAddChecksum());
                            isbt.SetCodeSet(this.GetCode128Charset());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.HibcLic128)
                        {
                            // HIBC LIC 128 gets the HIBC format flag as its encoded-output switch
                            // plus the charset, but no Inverted call.
                            PrefixedBarcode hibcLic = new PrefixedBarcode();
                            barcode = hibcLic;
                            hibcLic.SetEncodedOutput(GetHibcFormat());
                            hibcLic.SetCodeSet(GetCode128Charset());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.HibcPas128)
                        {
                            // HIBC PAS 128 gets the HIBC format flag through SetAddOnEnabled plus
                            // the charset, but no Inverted call.
                            CheckedBarcode hibcPas = new CheckedBarcode();
                            barcode = hibcPas;
                            hibcPas.SetAddOnEnabled(GetHibcFormat());
                            hibcPas.SetCodeSet(GetCode128Charset());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.AustraliaPostDomesticEParcelBarcode)
                        {
                            barcode = new Gs1Code128Barcode();
                        }
                        else
                        {
                            // Only plain Code128 reaches this branch. Of the other variants, ISBT
                            // 128 also sets Inverted and SetCodeSet in its own branch, both HIBC
                            // variants set only SetCodeSet, and the remaining ones set neither.
                            barcode.Inverted(GetAddChecksum());
                            ((TextBarcodeBase)(barcode)).SetCodeSet(GetCode128Charset());
                        }
                        // With a bearer style other than None and a positive width, the height
                        // grows by two bearer widths. A 0.2 bar height with 0.05 bearers sends the
                        // pixel value of 0.2 plus that of 0.1, each converted separately.
                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        // Format checks run after the encoder is configured. The thrown exception
                        // is caught at the end of Render, which leaves an empty layout and drops
                        // the message.
                        if (this.GetSymbology() == Symbology.SwissPostParcel && !Matches(this.GetCode(), ResourceStrings.GetString(1721531058)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531678));
                        }
                        else if (this.GetSymbology() == Symbology.UspsPicCode128)
                        {
                            if (!Matches(this.GetCode(), ResourceStrings.GetString(1721531700)))
                            {
                                throw new Exception(ResourceStrings.GetString(1721531868));
                            }
                        }

                        // A Frame bearer also widens maxWidth by one bearer width on top of the
                        // quiet zones. Other styles leave maxWidth at the quiet-zone sum computed
                        // at the start.
                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }
                        barcode.Content(this.GetCode());
                        break;
                    }

                // Code16k is the only branch that hands the quiet zone and bearer width to the
                // encoder directly. All four quiet-zone sides are converted to pixels, and the
                // bearer width is passed whatever the bearer style is.
                case Symbology.Code16k:
                    {
                        barcode = new Code16kBarcode();
                        ((Code16kBarcode)(barcode)).SetMode(GetCode16kMode());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        ((Code16kBarcode)(barcode)).SetBearerBarWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth()));

                        ((Code16kBarcode)(barcode)).QuietZone(new Thickness(UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left), UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Top), UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Right), UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Bottom)));
                        barcode.Content(this.GetCode());
                        break;
                    }

                // Five symbologies share the Code39 branch. The HIBC and postal variants swap in
                // their own encoder, and only plain Code39 receives the add-checksum and
                // standard-charset settings.
                case Symbology.Code39:
                case Symbology.HibcLic39:
                case Symbology.HibcPas39:
                case Symbology.DanishPostal39:
                case Symbology.FrenchPostal39AR:
                    {
                        barcode = new Code39Barcode();
                        // Each HIBC variant passes the HIBC format flag to ShowText, forces
                        // Inverted off, and then calls ShowText with true through a Code39Barcode
                        // reference. The shared code after the switch calls ShowText once more
                        // through BarcodeBase.
                        if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.HibcLic39)
                        {
                            DirectPrefixedBarcode hibcLic = (new DirectPrefixedBarcode());
                            barcode = hibcLic;
                            hibcLic.ShowText(GetHibcFormat());
                            barcode.Inverted(false);
                            ((Code39Barcode)(hibcLic)).ShowText(true);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.HibcPas39)
                        {
                            PlainBarcode hibcPas = (new PlainBarcode());
                            barcode = hibcPas;
                            hibcPas.ShowText(GetHibcFormat());
                            barcode.Inverted(false);
                            ((Code39Barcode)(hibcPas)).ShowText(true);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.DanishPostal39)
                        {
                            // DanishPostal39 and FrenchPostal39AR get no Inverted call, unlike
                            // plain Code39.
                            barcode = new Mod11CheckedBarcode();
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.FrenchPostal39AR)
                        {
                            barcode = new Mod11Barcode();
                        }
                        else
                        {
                            // Plain Code39 only: the add-checksum setting goes to Inverted and the
                            // standard-charset flag goes to Code39Barcode's ShowText.
                            barcode.Inverted(GetAddChecksum());
                            ((Code39Barcode)(barcode)).ShowText(GetStandardCharset());
                        }
                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        // In this branch the content is set before the Frame width adjustment;
                        // that adjustment reads only settings, not the content.
                        barcode.Content(this.GetCode());

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }
                        break;
                    }

                case Symbology.Code93:
                    {
                        // Code93 mirrors plain Code39: the add-checksum setting goes to Inverted
                        // and the standard-charset flag to its own ShowText, and then the same
                        // bearer rules apply.
                        barcode = new Code93Barcode();
                        barcode.Inverted(GetAddChecksum());
                        ((Code93Barcode)(barcode)).ShowText(GetStandardCharset());

                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }
                        break;
                    }

                // Semacode is Data Matrix with Text encoding forced. The module size goes to
                // Height, and no bar width, ratio or bearer setting is applied.
                case Symbology.DataMatrix:
                case Symbology.Semacode:
                    {
                        DataMatrixBarcode dataMatrix = new DataMatrixBarcode();
                        barcode = dataMatrix;
                        dataMatrix.SetEncoding(this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Semacode ? DataMatrixEncoding.Text : GetDataMatrixEncoding());
                        dataMatrix.SetFormat(this.GetDataMatrixFormat());
                        dataMatrix.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetDataMatrixModuleSize()));
                        dataMatrix.ShowText(GetDataMatrixShowText());
                        barcode.Content(this.GetCode());
                        break;
                    }

                // The EAN-13 family shares one encoder. The add-on mode, spacing, height and text
                // are set before the main bar height. The content is rewritten for ISBN, ISSN and
                // ISMN before being passed in.
                case Symbology.Ean13:
                case Symbology.Isbn:
                case Symbology.Jan13:
                case Symbology.Ean99:
                case Symbology.Issn:
                case Symbology.Ismn:
                case Symbology.Ean13CCA:
                case Symbology.Ean13CCB:
                    {
                        barcode = new Ean13Barcode2();
                        barcode.Inverted(GetAddChecksum());
                        ((Ean13Encoder)(barcode)).SupplementMode(GetSupplement());
                        ((Ean13Barcode2)(barcode)).Increment(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementSpacing()));
                        ((Ean13Barcode2)(barcode)).Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementHeight()));

                        ((Ean13Encoder)(barcode)).Caption(GetSupplementCode());
                        // Height is called here through BarcodeBase with the bar height, after the
                        // add-on height was passed through the Ean13Barcode2 reference just above.
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        // JAN-13 must start with one of two resource-defined prefixes and EAN-99
                        // with its own prefix. Otherwise the thrown exception is swallowed by the
                        // catch at the end of Render.
                        if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Jan13 && !HasJanPrefix(this.GetCode()))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531890));
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Ean99 && !HasEan99Prefix(this.GetCode()))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531802));
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Isbn)
                        {
                            // ISBN text is converted by IsbnToEan first. A 10-character ISBN loses
                            // its final check character and gains a prefix; other lengths pass
                            // through unchanged.
                            barcode.Content(IsbnToEan(this.GetCode()));
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Issn)
                        {
                            barcode.Content(IssnToEan(this.GetCode()));
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Ismn)
                        {
                            barcode.Content(IsmnToEan(this.GetCode()));
                        }
                        else
                        {
                            barcode.Content(this.GetCode());
                        }

                        Ean13Barcode2 ean13 = ((Ean13Barcode2)(barcode));
                        // The add-on text flag, not the general show-text setting, drives ShowText
                        // on this encoder reference.
                        ean13.ShowText(GetAddOnTextVisible());
                        if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Ean13CCA)
                        {
                            // Composite variants set SupplementKind to 1 for CCA and 2 for CCB;
                            // plain EAN-13 and its aliases keep the encoder's default.
                            ean13.SupplementKind = (1);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.Ean13CCB)
                        {
                            ean13.SupplementKind = (2);
                        }
                        // Marks the symbol as carrying a check digit for callers that read
                        // hasCheckDigit after Render.
                        hasCheckDigit = true;
                        break;
                    }

                // The EAN-8 family follows the same order as EAN-13: add-on settings first, then
                // bar sizes, then content, then the add-on text flag and the composite kind.
                case Symbology.Ean8:
                case Symbology.EanVelocity:
                case Symbology.Jan8:
                case Symbology.Ean8CCA:
                case Symbology.Ean8CCB:
                    {
                        barcode = new Ean8Barcode();
                        barcode.Inverted(GetAddChecksum());
                        ((Ean13Encoder)(barcode)).SupplementMode(GetSupplement());
                        ((Ean8Barcode)(barcode)).Increment(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementSpacing()));
                        ((Ean8Barcode)(barcode)).Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementHeight()));

                        ((Ean13Encoder)(barcode)).Caption(GetSupplementCode());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        if (this.GetSymbology() == Symbology.Jan8 && !HasJanPrefix(this.GetCode()))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531890));
                        }
                        else if (this.GetSymbology() == Symbology.EanVelocity)
                        {
                            // EAN Velocity content passes through ToVelocityCode first, so "12345"
                            // becomes "0012345".
                            barcode.Content(ToVelocityCode(this.GetCode()));
                        }
                        else
                        {
                            barcode.Content(this.GetCode());
                        }

                        Ean8Barcode ean8 = ((Ean8Barcode)(barcode));
                        ean8.ShowText(GetAddOnTextVisible());
                        if (this.GetSymbology() == Symbology.Ean8CCA)
                        {
                            // encodingMode is 1 for the CCA form and 2 for the CCB form.
                            ean8.encodingMode = 1;
                        }
                        else if (this.GetSymbology() == Symbology.Ean8CCB)
                        {
                            ean8.encodingMode = 2;
                        }
                        hasCheckDigit = true;
                        break;
                    }

                case Symbology.Industrial2of5:
                    {
                        // Industrial 2 of 5 uses DigitBarcodeBase with the usual add-checksum,
                        // bearer height and Frame width rules.
                        barcode = new DigitBarcodeBase();
                        barcode.Inverted(GetAddChecksum());
                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }

                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Matrix2of5:
                    {
                        // Matrix 2 of 5 uses CheckDigitBarcode with the same bearer handling as
                        // Industrial 2 of 5.
                        barcode = new CheckDigitBarcode();
                        barcode.Inverted(GetAddChecksum());
                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }
                        barcode.Content(this.GetCode());
                        break;
                    }

                // Eight symbologies share this branch. PostalBarcode is the default encoder,
                // replaced for Identcode, Leitcode, ITF-14, OPC and Italian Post 2 of 5.
                case Symbology.Interleaved2of5:
                case Symbology.DeutschePostLeitcode:
                case Symbology.DeutschePostIdentcode:
                case Symbology.UspsTrayLabel:
                case Symbology.UspsSackLabel:
                case Symbology.Opc:
                case Symbology.Itf14:
                case Symbology.ItalianPost25:
                    {
                        barcode = new PostalBarcode();
                        // This test is separate from the chain below. Identcode matches none of
                        // the later conditions, so it keeps ProductKeyBuilder.
                        if (this.GetSymbology() == Symbology.DeutschePostIdentcode)
                        {
                            barcode = new ProductKeyBuilder();
                        }
                        if (this.GetSymbology() == Symbology.DeutschePostLeitcode)
                        {
                            barcode = new LicenseKeyFormatter();
                        }
                        else if (this.GetSymbology() == Symbology.Itf14)
                        {
                            barcode = new PatternRenderer();
                        }
                        else if (this.GetSymbology() == Symbology.Opc)
                        {
                            barcode = new OpcBarcode();
                        }
                        else if (this.GetSymbology() == Symbology.ItalianPost25)
                        {
                            barcode = new Interleaved2Of5Barcode();
                        }
                        // USPS sack and tray labels always get Inverted(false), the Deutsche Post
                        // codes and ITF-14 always get Inverted(true), and the rest follow the
                        // add-checksum setting.
                        if (this.GetSymbology() == Symbology.UspsSackLabel || this.GetSymbology() == Symbology.UspsTrayLabel)
                        {
                            barcode.Inverted(false);
                        }
                        else if (this.GetSymbology() == Symbology.DeutschePostIdentcode || this.GetSymbology() == Symbology.DeutschePostLeitcode || this.GetSymbology() == Symbology.Itf14)
                        {
                            barcode.Inverted(true);
                        }
                        else
                        {
                            barcode.Inverted(GetAddChecksum());
                        }
                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }

                        // Each symbology here is checked against its own pattern. Leitcode and
                        // ITF-14 read the same pattern entry, as do Identcode and Italian Post 2
                        // of 5, while their error messages differ.
                        if (this.GetSymbology() == Symbology.UspsSackLabel && !Matches(this.GetCode(), ResourceStrings.GetString(1721531783)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531829));
                        }
                        else if (this.GetSymbology() == Symbology.UspsTrayLabel && !Matches(this.GetCode(), ResourceStrings.GetString(1721531025)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531465));
                        }
                        else if (this.GetSymbology() == Symbology.DeutschePostIdentcode && !Matches(this.GetCode(), ResourceStrings.GetString(1721526948)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721526613));
                        }
                        else if (this.GetSymbology() == Symbology.DeutschePostLeitcode && !Matches(this.GetCode(), ResourceStrings.GetString(1721526537)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721526534));
                        }
                        else if (this.GetSymbology() == Symbology.Itf14 && !Matches(this.GetCode(), ResourceStrings.GetString(1721526537)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721530560));
                        }
                        else if (this.GetSymbology() == Symbology.Opc && !Matches(this.GetCode(), ResourceStrings.GetString(1721531501)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721531414));
                        }
                        else if (this.GetSymbology() == Symbology.ItalianPost25 && !Matches(this.GetCode(), ResourceStrings.GetString(1721526948)))
                        {
                            throw new Exception(ResourceStrings.GetString(1721530412));
                        }
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Msi:
                    {
                        // In the MSI branch, SetChecksumMode runs after Content, whereas the other
                        // branches apply their mode and charset settings before it.
                        barcode = new MsiBarcode();
                        barcode.Inverted(GetAddChecksum());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        ((MsiBarcode)(barcode)).SetChecksumMode(GetMsiChecksum());
                        break;
                    }

                case Symbology.Pdf417:
                case Symbology.CompactPdf417:
                case Symbology.MacroPdf417:
                    {
                        // Regular, compact and macro PDF417 share the FrameTables encoder.
                        // Compaction, error correction, and column and row counts are set first.
                        FrameTables pdf417 = new FrameTables();
                        barcode = pdf417;
                        pdf417.SetCompactionType(GetPdf417Compaction());
                        pdf417.SetErrorCorrection(GetPdf417ErrorCorrection());
                        pdf417.SetColumnCount(GetPdf417Columns());
                        pdf417.SetRowCount(GetPdf417Rows());
                        // The truncated flag goes to SetSimpleLayoutFlag, and CompactPdf417 then
                        // overrides it with true whatever the setting.
                        pdf417.SetSimpleLayoutFlag(GetPdf417Truncated());
                        if (this.GetSymbology() == Neodynamic.WinRT.Symbology.CompactPdf417)
                        {
                            pdf417.SetSimpleLayoutFlag(true);
                        }
                        // Only MacroPdf417 receives the segment settings: the segment count goes
                        // to SetFileId, the segment index to SetSegmentIndex and the file id
                        // string to SetSegmentData.
                        if (this.GetSymbology() == Neodynamic.WinRT.Symbology.MacroPdf417)
                        {
                            pdf417.SetFileId(GetMacroSegmentCount());
                            pdf417.SetSegmentIndex(GetMacroSegmentIndex());
                            pdf417.SetSegmentData(GetMacroFileId());
                        }

                        // The PDF417 aspect ratio is handed to SetErrorCorrectionRatio unchanged.
                        pdf417.SetErrorCorrectionRatio(GetPdf417AspectRatio());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }


                case Symbology.MicroPdf417:
                    {
                        // MicroPdf417 gets its version and compaction plus the same three macro
                        // values on every render, with no symbology test.
                        MicroPdf417Base microPdf = new MicroPdf417Base();
                        barcode = microPdf;
                        microPdf.SetVersion(GetMicroPdf417Version());
                        microPdf.SetCompactionType(GetPdf417Compaction());
                        microPdf.SetFileId(GetMacroSegmentCount());
                        microPdf.SetSegmentIndex(GetMacroSegmentIndex());
                        microPdf.SetSegmentData(GetMacroFileId());

                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Planet:
                case Symbology.Postnet:
                    {
                        // Postnet uses ChecksumBarcode and Planet swaps in AlternateDigitBarcode,
                        // which the casts below also treat as a ChecksumBarcode. Heights come from
                        // the two postal settings instead of barHeight.
                        barcode = new ChecksumBarcode();
                        if (this.GetSymbology() == Symbology.Planet)
                        {
                            barcode = new AlternateDigitBarcode();
                        }
                        barcode.Inverted(GetAddChecksum());
                        ((ChecksumBarcode)(barcode)).Thickness(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetPostalTallBarHeight()));
                        ((ChecksumBarcode)(barcode)).ShortBarHeight(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetPostalShortBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.UpcA:
                case Symbology.UpcACCA:
                case Symbology.UpcACCB:
                    {
                        // UPC-A uses PostnetBarcode, which is also reached through Ean13Encoder
                        // for the add-on mode and caption, following the same order as the EAN
                        // branches.
                        barcode = new PostnetBarcode();
                        barcode.Inverted(GetAddChecksum());
                        ((Ean13Encoder)(barcode)).SupplementMode(GetSupplement());
                        ((PostnetBarcode)(barcode)).Increment(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementSpacing()));
                        ((PostnetBarcode)(barcode)).Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementHeight()));

                        ((Ean13Encoder)(barcode)).Caption(GetSupplementCode());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        barcode.Content(this.GetCode());

                        PostnetBarcode upcA = ((PostnetBarcode)(barcode));
                        upcA.ShowText(GetAddOnTextVisible());
                        if (this.GetSymbology() == Symbology.UpcACCA)
                        {
                            // fallbackLevel is 1 for UpcACCA and 2 for UpcACCB; plain UPC-A keeps
                            // the encoder's default.
                            upcA.fallbackLevel = (1);
                        }
                        else if (this.GetSymbology() == Symbology.UpcACCB)
                        {
                            upcA.fallbackLevel = (2);
                        }

                        hasCheckDigit = true;
                        break;
                    }

                case Symbology.UpcE:
                case Symbology.UpcECCA:
                case Symbology.UpcECCB:
                    {
                        // UPC-E adds SetNumberSystem after the add-on settings. In this branch the
                        // add-on height goes through an Ean13Encoder reference.
                        barcode = new UpcEBarcode();
                        barcode.Inverted(GetAddChecksum());
                        ((Ean13Encoder)(barcode)).SupplementMode(GetSupplement());
                        ((UpcEBarcode)(barcode)).Increment(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementSpacing()));
                        ((Ean13Encoder)(barcode)).Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetSupplementHeight()));

                        ((Ean13Encoder)(barcode)).Caption(GetSupplementCode());
                        ((UpcEBarcode)(barcode)).SetNumberSystem(this.GetUpcENumberSystem());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        barcode.Content(this.GetCode());

                        UpcEBarcode upcE = ((UpcEBarcode)(barcode));
                        upcE.ShowText(GetAddOnTextVisible());
                        if (this.GetSymbology() == Symbology.UpcECCA)
                        {
                            // ExtensionType is 1 for UpcECCA and 2 for UpcECCB.
                            upcE.ExtensionType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.UpcECCB)
                        {
                            upcE.ExtensionType = (2);
                        }

                        hasCheckDigit = true;
                        break;
                    }

                // Fifteen symbologies share this branch. Code128Barcode is the default encoder,
                // replaced for FedEx Ground 96, USPS PIC UCC/EAN-128, VICS BOL, VICS SCAC PRO and
                // the USPS Intelligent Mail container barcode.
                case Symbology.UccEan128:
                case Symbology.Sscc18:
                case Symbology.Scc14:
                case Symbology.UspsPicUccEan128:
                case Symbology.FedExGround96:
                case Symbology.VicsBol:
                case Symbology.VicsScacPro:
                case Symbology.GS1128:
                case Symbology.UspsIntelligentMailContainerBarcode:
                case Symbology.UccEan128CCA:
                case Symbology.UccEan128CCB:
                case Symbology.UccEan128CCC:
                case Symbology.GS1128CCA:
                case Symbology.GS1128CCB:
                case Symbology.GS1128CCC:
                    {
                        barcode = new Code128Barcode();
                        if (this.GetSymbology() == Symbology.FedExGround96)
                        {
                            barcode = new FedExGround96Barcode();
                        }
                        else if (this.GetSymbology() == Symbology.UspsPicUccEan128)
                        {
                            barcode = new Gs1Barcode();
                        }
                        else if (this.GetSymbology() == Symbology.VicsBol)
                        {
                            barcode = new CheckedCodeBarcode();
                        }
                        else if (this.GetSymbology() == Symbology.VicsScacPro)
                        {
                            barcode = new ValidatedCodeBarcode();
                        }
                        else if (this.GetSymbology() == Symbology.UspsIntelligentMailContainerBarcode)
                        {
                            barcode = new ValidatedBarcode();
                        }
                        barcode.Inverted(GetAddChecksum());
                        // Composite GS1-128 variants zero the bearer width through the public
                        // setter. The stored setting stays 0 after this Render, the dirty flag is
                        // raised if it was not already 0, and the bearer tests below then skip the
                        // bearer.
                        if (this.GetSymbology() == Symbology.UccEan128CCA || this.GetSymbology() == Symbology.UccEan128CCB || this.GetSymbology() == Symbology.UccEan128CCC || this.GetSymbology() == Symbology.GS1128CCA || this.GetSymbology() == Symbology.GS1128CCB || this.GetSymbology() == Symbology.GS1128CCC)
                        {
                            this.SetBearerWidth(0);
                        }

                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }

                        // SSCC-18 and SCC-14 get their GS1 check digit appended here: SSCC-18 over
                        // the whole text, SCC-14 over the text after its first two characters. For
                        // example, 10614141123456789 gets 7 appended.
                        if (this.GetSymbology() == Symbology.Sscc18)
                        {
                            if (!Matches(this.GetCode(), ResourceStrings.GetString(1721531454)))
                            {
                                throw new Exception(ResourceStrings.GetString(1721531425));
                            }
                            else
                            {
                                barcode.Content(this.GetCode() + Convert.ToString(Gs1CheckDigit(this.GetCode())));
                            }
                        }
                        else if (this.GetSymbology() == Symbology.Scc14)
                        {
                            if (!Matches(this.GetCode(), ResourceStrings.GetString(1721531597)))
                            {
                                throw new Exception(ResourceStrings.GetString(1721531644));
                            }
                            else
                            {
                                barcode.Content(this.GetCode() + Convert.ToString(Gs1CheckDigit(this.GetCode().Substring(2))));
                            }
                        }
                        else if (this.GetSymbology() == Symbology.FedExGround96)
                        {
                            // FedEx Ground 96 and USPS PIC UCC/EAN-128 are only pattern-checked
                            // here; their content is passed as given, without an appended digit.
                            if (!Matches(this.GetCode(), ResourceStrings.GetString(1721527030)))
                            {
                                throw new Exception(ResourceStrings.GetString(1721531545));
                            }
                            else
                            {
                                barcode.Content(this.GetCode());
                            }
                        }
                        else if (this.GetSymbology() == Symbology.UspsPicUccEan128)
                        {
                            if (!Matches(this.GetCode(), ResourceStrings.GetString(1721531581)))
                            {
                                throw new Exception(ResourceStrings.GetString(1721529123));
                            }
                            else
                            {
                                barcode.Content(this.GetCode());
                            }
                        }
                        else
                        {
                            barcode.Content(this.GetCode());
                        }

                        // The cast applies to every encoder chosen above. Variant is set to 1, 2
                        // or 3 for the CCA, CCB and CCC forms, and all other symbologies in this
                        // branch keep the encoder's default.
                        Code128Barcode gs1128 = ((Code128Barcode)(barcode));

                        if (this.GetSymbology() == Symbology.UccEan128CCA || this.GetSymbology() == Symbology.GS1128CCA)
                        {
                            gs1128.Variant = (1);
                        }
                        else if (this.GetSymbology() == Symbology.UccEan128CCB || this.GetSymbology() == Symbology.GS1128CCB)
                        {
                            gs1128.Variant = (2);
                        }
                        else if (this.GetSymbology() == Symbology.UccEan128CCC || this.GetSymbology() == Symbology.GS1128CCC)
                        {
                            gs1128.Variant = (3);
                        }

                        break;
                    }

                case Symbology.UspsOneCode4CB:
                case Symbology.UspsIntelligentMail:
                    {
                        // The gap goes to SpaceWidth, the state bar height to ModuleWidth and the
                        // state bar width to GapWidth, each converted to pixels. Neither barHeight
                        // nor barWidth is used.
                        SerialGroupBarcode intelligentMail = new SerialGroupBarcode();
                        barcode = intelligentMail;
                        intelligentMail.SpaceWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarGap()));
                        intelligentMail.ModuleWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarHeight()));
                        intelligentMail.GapWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.RoyalMail:
                case Symbology.RoyalTpgPostKix:
                case Symbology.SingaporePost:
                    {
                        // Royal Mail, KIX and Singapore Post share RoyalMailSymbol with the same
                        // three four-state mappings as Intelligent Mail.
                        RoyalMailSymbol royalMail = new RoyalMailSymbol();
                        barcode = royalMail;
                        royalMail.SpaceWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarGap()));
                        royalMail.ModuleWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarHeight()));
                        royalMail.GapWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarWidth()));
                        // KIX always turns WithStartStop and Inverted off. The other two follow
                        // the four-state checksum and add-checksum settings.
                        if (this.GetSymbology() == global::Neodynamic.WinRT.Symbology.RoyalTpgPostKix)
                        {
                            royalMail.WithStartStop(false);
                            barcode.Inverted(false);
                        }
                        else
                        {
                            royalMail.WithStartStop(GetFourStateChecksum());
                            barcode.Inverted(GetAddChecksum());
                        }
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.AustraliaPost:
                    {
                        // Australia Post uses EncodedBarcode with the same gap, height and width
                        // mapping as the other four-state codes.
                        barcode = new EncodedBarcode();
                        ((EncodedBarcode)(barcode)).SpaceWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarGap()));
                        ((EncodedBarcode)(barcode)).ModuleWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarHeight()));
                        ((EncodedBarcode)(barcode)).GapWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetStateBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Pzn:
                    {
                        // PZN uses Code11Barcode, while the Code11 symbology itself uses
                        // Code11CheckedBarcode.
                        barcode = new Code11Barcode();
                        barcode.Inverted(GetAddChecksum());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.NumlyNumber:
                    {
                        // ShowText(false) here is followed by the shared ShowText(GetShowText())
                        // call after the switch.
                        barcode = new ActivationKeyFormatter();
                        ((ActivationKeyFormatter)(barcode)).ShowText(false);
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.QRCode:
                    {
                        // Version, encoding mode and error correction are set before the module
                        // size and content.
                        QRCodeSymbol qrCode = new QRCodeSymbol();
                        barcode = qrCode;
                        qrCode.SetEncodingMode(GetQrEncoding());
                        qrCode.SetVersion(GetQrVersion());
                        qrCode.SetErrorCorrection(GetQrErrorCorrection());
                        qrCode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetQrModuleSize()));
                        qrCode.ShowText(GetQrShowText());
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.UspsFim:
                    {
                        // FIM and horizontal bars take no Content. The FIM pattern comes from the
                        // fim setting and the bar count from horizontalBarCount.
                        FimBarcode fimBarcode = new FimBarcode();
                        barcode = fimBarcode;
                        fimBarcode.FimCode = GetFim();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        break;
                    }

                case Symbology.UspsHorizontalBars:
                    {
                        PatternSequence horizontalBars = new PatternSequence();
                        barcode = horizontalBars;
                        horizontalBars.SetCount(GetHorizontalBarCount());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        break;
                    }

                case Symbology.Telepen:
                    {
                        // The Telepen encoding is set after Inverted and before the sizes and
                        // content.
                        TelepenBarcode telepen = new TelepenBarcode();
                        barcode = telepen;
                        barcode.Inverted(GetAddChecksum());
                        telepen.SetEncoding(GetTelepenEncoding());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Pharmacode:
                    {
                        // Pharmacode sets WideRatio and also its own thick, thin and spacing
                        // widths, but calls no NarrowWidth.
                        PharmacodeSymbol pharmacode = new PharmacodeSymbol();
                        barcode = pharmacode;
                        barcode.Inverted(GetAddChecksum());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        pharmacode.WideBarWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetPharmaThickBarWidth()));
                        pharmacode.NarrowBarWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetPharmaThinBarWidth()));
                        pharmacode.GapWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetPharmaBarSpacing()));
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.Code32:
                    {
                        // Code32 uses LuhnBarcode and sets width before ratio, without bearer
                        // handling.
                        barcode = new LuhnBarcode();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.AztecCode:
                    {
                        // Aztec gets its format, error-correction percentage and compact message
                        // value before the module size and content.
                        AztecCodeBarcode aztec = new AztecCodeBarcode();
                        barcode = aztec;
                        aztec.SetFormat(GetAztecFormat());
                        aztec.SetErrorCorrectionPercent(GetAztecErrorCorrection());
                        aztec.SetCompactMessage(GetAztecCompactMessage());
                        aztec.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetAztecModuleSize()));
                        aztec.ShowText(GetAztecShowText());
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.EanUpcAddOn2:
                case Symbology.EanUpcAddOn5:
                    {
                        // Two or five digits is fixed by the symbology and passed to the
                        // UpcEanRenderer constructor.
                        int digitCount = this.GetSymbology() == Symbology.EanUpcAddOn2 ? 2 : 5;
                        barcode = new UpcEanRenderer(digitCount);
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.GS1DataBarOmnidirectional:
                case Symbology.GS1DataBar14:
                case Symbology.Rss14:
                case Symbology.GS1DataBarTruncated:
                case Symbology.GS1DataBar14Truncated:
                case Symbology.Rss14Truncated:
                case Symbology.GS1DataBarOmnidirectionalCCA:
                case Symbology.GS1DataBar14CCA:
                case Symbology.Rss14CCA:
                case Symbology.GS1DataBarOmnidirectionalCCB:
                case Symbology.GS1DataBar14CCB:
                case Symbology.Rss14CCB:
                case Symbology.GS1DataBarTruncatedCCA:
                case Symbology.GS1DataBar14TruncatedCCA:
                case Symbology.Rss14TruncatedCCA:
                case Symbology.GS1DataBarTruncatedCCB:
                case Symbology.GS1DataBar14TruncatedCCB:
                case Symbology.Rss14TruncatedCCB:
                    {
                        // Each group of equivalent GS1 DataBar and RSS names maps to one encoder.
                        // The CCA forms set compositeType to 1 and the CCB forms to 2; the plain
                        // forms keep the default.
                        barcode = new DataBarBase();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());

                        if (this.GetSymbology() == Symbology.GS1DataBar14CCA ||
                            this.GetSymbology() == Symbology.GS1DataBarOmnidirectionalCCA ||
                            this.GetSymbology() == Symbology.Rss14CCA ||
                            this.GetSymbology() == Symbology.GS1DataBarTruncatedCCA ||
                            this.GetSymbology() == Symbology.GS1DataBar14TruncatedCCA ||
                            this.GetSymbology() == Symbology.Rss14TruncatedCCA)
                        {
                            ((DataBarBase)(barcode)).compositeType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.GS1DataBar14CCB ||
                                 this.GetSymbology() == Symbology.GS1DataBarOmnidirectionalCCB ||
                                 this.GetSymbology() == Symbology.Rss14CCB ||
                                 this.GetSymbology() == Symbology.GS1DataBarTruncatedCCB ||
                                 this.GetSymbology() == Symbology.GS1DataBar14TruncatedCCB ||
                                 this.GetSymbology() == Symbology.Rss14TruncatedCCB)
                        {
                            ((DataBarBase)(barcode)).compositeType = (2);
                        }
                        break;
                    }

                case Symbology.GS1DataBarStacked:
                case Symbology.GS1DataBar14Stacked:
                case Symbology.Rss14Stacked:
                case Symbology.GS1DataBarStackedCCA:
                case Symbology.GS1DataBar14StackedCCA:
                case Symbology.Rss14StackedCCA:
                case Symbology.GS1DataBarStackedCCB:
                case Symbology.GS1DataBar14StackedCCB:
                case Symbology.Rss14StackedCCB:
                    {
                        // Stacked DataBar gets no Height call, only width, ratio and content.
                        barcode = new Ean13Barcode();
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());

                        if (this.GetSymbology() == Symbology.GS1DataBarStackedCCA ||
                            this.GetSymbology() == Symbology.GS1DataBar14StackedCCA ||
                            this.GetSymbology() == Symbology.Rss14StackedCCA)
                        {
                            ((Ean13Barcode)(barcode)).compositeType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.GS1DataBarStackedCCB ||
                                 this.GetSymbology() == Symbology.GS1DataBar14StackedCCB ||
                                 this.GetSymbology() == Symbology.Rss14StackedCCB)
                        {
                            ((Ean13Barcode)(barcode)).compositeType = (2);
                        }
                        break;
                    }

                case Symbology.GS1DataBarStackedOmnidirectional:
                case Symbology.GS1DataBar14StackedOmnidirectional:
                case Symbology.Rss14StackedOmnidirectional:
                case Symbology.GS1DataBarStackedOmnidirectionalCCA:
                case Symbology.GS1DataBar14StackedOmnidirectionalCCA:
                case Symbology.Rss14StackedOmnidirectionalCCA:
                case Symbology.GS1DataBarStackedOmnidirectionalCCB:
                case Symbology.GS1DataBar14StackedOmnidirectionalCCB:
                case Symbology.Rss14StackedOmnidirectionalCCB:
                    {
                        // The stacked omnidirectional forms set height, width and ratio, then
                        // compositeType 1 or 2 for their CCA or CCB forms.
                        barcode = new Ean13ExtendedBarcode();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());

                        if (this.GetSymbology() == Symbology.GS1DataBarStackedOmnidirectionalCCA ||
                            this.GetSymbology() == Symbology.GS1DataBar14StackedOmnidirectionalCCA ||
                            this.GetSymbology() == Symbology.Rss14StackedOmnidirectionalCCA)
                        {
                            ((Ean13ExtendedBarcode)(barcode)).compositeType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.GS1DataBarStackedOmnidirectionalCCB ||
                                 this.GetSymbology() == Symbology.GS1DataBar14StackedOmnidirectionalCCB ||
                                 this.GetSymbology() == Symbology.Rss14StackedOmnidirectionalCCB)
                        {
                            ((Ean13ExtendedBarcode)(barcode)).compositeType = (2);
                        }
                        break;
                    }

                case Symbology.GS1DataBarLimited:
                case Symbology.RssLimited:
                case Symbology.GS1DataBarLimitedCCA:
                case Symbology.RssLimitedCCA:
                case Symbology.GS1DataBarLimitedCCB:
                case Symbology.RssLimitedCCB:
                    {
                        // DataBar Limited follows the same pattern, with compositeType 1 for CCA
                        // and 2 for CCB.
                        barcode = new DataBarEncoder();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());

                        if (this.GetSymbology() == Symbology.GS1DataBarLimitedCCA ||
                            this.GetSymbology() == Symbology.RssLimitedCCA)
                        {
                            ((DataBarEncoder)(barcode)).compositeType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.GS1DataBarLimitedCCB ||
                                 this.GetSymbology() == Symbology.RssLimitedCCB)
                        {
                            ((DataBarEncoder)(barcode)).compositeType = (2);
                        }
                        break;
                    }

                case Symbology.GS1DataBarExpanded:
                case Symbology.RssExpanded:
                case Symbology.GS1DataBarExpandedCCA:
                case Symbology.RssExpandedCCA:
                case Symbology.GS1DataBarExpandedCCB:
                case Symbology.RssExpandedCCB:
                    {
                        // The expanded forms set compositeType the same way through
                        // BarcodeSymbology.
                        barcode = new BarcodeSymbology();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());
                        if (this.GetSymbology() == Symbology.GS1DataBarExpandedCCA ||
                            this.GetSymbology() == Symbology.RssExpandedCCA)
                        {
                            ((BarcodeSymbology)(barcode)).compositeType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.GS1DataBarExpandedCCB ||
                                 this.GetSymbology() == Symbology.RssExpandedCCB)
                        {
                            ((BarcodeSymbology)(barcode)).compositeType = (2);
                        }
                        break;
                    }

                case Symbology.GS1DataBarExpandedStacked:
                case Symbology.RssExpandedStacked:
                case Symbology.GS1DataBarExpandedStackedCCA:
                case Symbology.RssExpandedStackedCCA:
                case Symbology.GS1DataBarExpandedStackedCCB:
                case Symbology.RssExpandedStackedCCB:
                    {
                        // Stacked expanded DataBar passes the segment count after the content,
                        // then the composite type.
                        barcode = new Pdf417Renderer();
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.Content(this.GetCode());
                        ((Pdf417Renderer)(barcode)).SetBarCount(this.GetExpandedSegments());
                        if (this.GetSymbology() == Symbology.GS1DataBarExpandedStackedCCA ||
                            this.GetSymbology() == Symbology.RssExpandedStackedCCA)
                        {
                            ((Pdf417Renderer)(barcode)).compositeType = (1);
                        }
                        else if (this.GetSymbology() == Symbology.GS1DataBarExpandedStackedCCB ||
                                 this.GetSymbology() == Symbology.RssExpandedStackedCCB)
                        {
                            ((Pdf417Renderer)(barcode)).compositeType = (2);
                        }
                        break;
                    }

                case Symbology.MaxiCode:
                    {
                        // The mode is read from the field directly and cast to int for the
                        // constructor. The other three MaxiCode settings are applied after
                        // Content.
                        barcode = new MaxiCodeSymbol((int)this.maxiCodeMode);
                        barcode.Content(this.GetCode());
                        ((MaxiCodeSymbol)(barcode)).SetEscapeFlag(this.GetMaxiCodeOption());
                        ((MaxiCodeSymbol)(barcode)).SetSecondaryLevel(this.GetMaxiCodeSymbolCount());
                        ((MaxiCodeSymbol)(barcode)).SetServiceClass(this.GetMaxiCodeSymbolNumber());
                        break;
                    }

                case Symbology.MicroQRCode:
                    {
                        // MicroQR shares the QR encoding, error-correction, module-size and
                        // show-text settings but takes its own version.
                        MicroQRCodeSymbol microQr = new MicroQRCodeSymbol();
                        barcode = microQr;
                        microQr.SetEncodingMode(GetQrEncoding());
                        microQr.SetMicroVersion(GetMicroQrVersion());
                        microQr.SetErrorCorrection(GetQrErrorCorrection());
                        microQr.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetQrModuleSize()));
                        microQr.ShowText(GetQrShowText());
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.IATA2of5:
                    {
                        // IATA 2 of 5 follows the Industrial 2 of 5 pattern: add-checksum, bearer
                        // height, Frame width, then content.
                        barcode = new PatternBarcode();
                        barcode.Inverted(GetAddChecksum());
                        if (this.GetBearerStyle() != BearerBarStyle.None && this.GetBearerWidth() > 0)
                        {
                            hasBearerBar = true;
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()) + UnitConverter.BarcodeUnitToPixels(GetUnit(), 2 * this.GetBearerWidth()));
                        }
                        else
                        {
                            barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        }
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));

                        if (this.GetBearerStyle() == BearerBarStyle.Frame && this.GetBearerWidth() > 0)
                        {
                            maxWidth = UnitConverter.BarcodeUnitToPixels(GetUnit(), GetQuietZone().Left + GetQuietZone().Right) + UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBearerWidth());
                        }

                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.KodakPatchCode:
                    {
                        // Kodak Patch Code sets content before the sizes and gets no Inverted
                        // call.
                        barcode = new ParityBarcode();
                        barcode.Content(this.GetCode());
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetBarHeight()));
                        barcode.WideRatio(this.GetBarRatio());
                        barcode.NarrowWidth(UnitConverter.BarcodeUnitToPixels(this.GetUnit(), this.GetBarWidth()));
                        break;
                    }

                case Symbology.GS1DataMatrix:
                    {
                        // GS1 Data Matrix takes the Data Matrix encoding, format and module size
                        // plus the structured-append count, index and file id, with the file id
                        // going to Caption.
                        GS1DataMatrixSymbol gs1Matrix = new GS1DataMatrixSymbol();
                        barcode = gs1Matrix;
                        gs1Matrix.SetEncoding(GetDataMatrixEncoding());
                        gs1Matrix.SetFormat(GetDataMatrixFormat());
                        gs1Matrix.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetDataMatrixModuleSize()));
                        gs1Matrix.SetStructuredCount(GetGs1MatrixCount());
                        gs1Matrix.SetStructuredIndex(GetGs1MatrixIndex());
                        gs1Matrix.Caption(GetGs1MatrixFileId());
                        barcode.Content(this.GetCode());
                        break;
                    }

                case Symbology.MICRE13B:
                    {
                        // MICR E-13B reads its bar heights and widths from the two comma-separated
                        // settings, each parse guarded separately.
                        NumericBarcode micr = new NumericBarcode();
                        barcode = micr;
                        try
                        {
                            // Heights are parsed as invariant-culture decimals and converted to
                            // pixels, so "0.1,0.2" yields two pixel values. Any bad entry,
                            // including the empty default, throws inside this try and leaves
                            // Heights unassigned with no error.
                            string[] heightParts = micrHeights.Split(',');
                            List<double> values = new List<double>();
                            for (int index = 0; index < heightParts.Length; index++)
                            {
                                values.Add(UnitConverter.BarcodeUnitToPixels(GetUnit(), Convert.ToDouble(heightParts[index], CultureInfo.InvariantCulture)));
                            }
                            micr.Heights = values.ToArray();
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Widths follow the same rule independently, so a bad width list does
                            // not stop valid heights from being applied.
                            string[] widthParts = micrWidths.Split(',');
                            List<double> values = new List<double>();
                            for (int index = 0; index < widthParts.Length; index++)
                            {
                                values.Add(UnitConverter.BarcodeUnitToPixels(GetUnit(), Convert.ToDouble(widthParts[index], CultureInfo.InvariantCulture)));
                            }
                            micr.Widths = values.ToArray();
                        }
                        catch
                        {
                        }
                        // The height here comes from micrBarHeight, not barHeight.
                        barcode.Height(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetMicrBarHeight()));
                        barcode.Content(this.GetCode());
                        break;
                    }
            }

            // These shared calls run after every branch, including the fallback Code39 encoder,
            // and before Build.
            barcode.ShowGuard(this.GetGuardBars());
            barcode.ShowDigits(this.GetShowDigits());
            barcode.ShowText(this.GetShowText());
            barcode.Centered(this.GetCentered());
            // TallBarWidth and Margin are converted from the current unit like every other length.
            barcode.TallBarWidth(UnitConverter.BarcodeUnitToPixels(GetUnit(), this.GetTallBarWidth()));

            barcode.Margin(UnitConverter.BarcodeUnitToPixels(GetUnit(), GetMargin()));

            // Build runs only once every setting is applied. Its bars replace the stored layout
            // only when nothing threw before this point.
            barcode.Build();
            this.SetBars(barcode.GetBars());

            // renderedText is updated only on success.
            renderedText = barcode.Caption();
        }

        catch
        {
            // Every failure, from format checks to encoder errors, ends with an empty layout.
            // maxWidth and the two flags keep whatever this run had set, and renderedText keeps
            // its previous value.
            this.SetBars(new BarLayout());
        }

    }
    /// <summary>
    /// Compares the static key and name against one of two groups of key parts. When they are
    /// missing or do not match, it switches the caption to a notice: it may reset a caption size
    /// below a threshold, rebuilds the notice brush, fills noticeText and replaces the caption font
    /// family. limited reports whether that happened; when skip is true, limited is false and
    /// nothing else changes.
    /// </summary>
    internal void CheckLicense(bool skip, out bool limited)
    {
        if (!skip)
        {
            byte[] partA = null;
            byte[] partB = null;
            byte[] partC = null;
            // A null or empty key or name counts as missing, and because of the short-circuit ||
            // below, IsMismatch is then not called.
            bool missing = licenseKey == null || licenseKey.Length == 0 || licenseName == null || licenseName.Length == 0;
            // 2D and composite symbologies, and keys containing the marker held in
            // TextResources.d, compare against parts four to six; all others use parts one to
            // three.
            if (Is2DOrComposite())
            {
                partA = LicenseKeyParts.KeyPartFour;
                partB = LicenseKeyParts.KeyPartFive;
                partC = LicenseKeyParts.KeyPartSix;
            }
            else if (licenseKey != null && licenseKey.IndexOf(TextResources.d) != -1)
            {
                partA = LicenseKeyParts.KeyPartFour;
                partB = LicenseKeyParts.KeyPartFive;
                partC = LicenseKeyParts.KeyPartSix;
            }
            else
            {
                partA = LicenseKeyParts.KeyPartOne;
                partB = LicenseKeyParts.KeyPartTwo;
                partC = LicenseKeyParts.KeyPartThree;
            }
            if (missing || LicenseKeyParts.IsMismatch(licenseKey, licenseName, partA, partB, partC))
            {
                // && binds tighter than ||, so this reads as: Point, Pixel or Millimeter below 5,
                // or Inch below 0.2. A 4 Point caption is reset, while a 6 Point or 0.25 Inch
                // caption is kept. No other unit is ever reset.
                if ((captionFontUnit == FontUnit.Point || captionFontUnit == FontUnit.Pixel || captionFontUnit == FontUnit.Millimeter) && captionFontSize < 5 || captionFontUnit == Neodynamic.WinRT.FontUnit.Inch && captionFontSize < 0.2)
                {
                    // The reset writes the caption font fields directly, so the change persists
                    // after Render returns.
                    captionFontUnit = Neodynamic.WinRT.FontUnit.Point;
                    captionFontSize = TextResources.c;
                }
                noticeBrush = new SolidColorBrush(noticeColor);
                // The notice text and caption font family are decoded as UTF-8 from byte arrays
                // held in TextResources.
                noticeText = System.Text.Encoding.UTF8.GetString(TextResources.a, 0, TextResources.a.Length);
                captionFontFamily = new FontFamily(System.Text.Encoding.UTF8.GetString(TextResources.b, 0, TextResources.b.Length));
                limited = true;
            }
            else
                limited = false;
        }
        else
            limited = false;
    }

    /// <summary>
    /// Validation is separate from Render, so call this before rendering if a caller needs a yes or
    /// no rather than an empty symbol.
    /// </summary>
    internal bool IsValid()
    {
        return this.ValidateCode();
    }

    /// <summary>
    /// GS1 mod-10 check digit. Starting from the rightmost digit, that digit and every second digit
    /// to its left weigh 3 and the rest weigh 1. The result is the amount that brings the total up
    /// to a multiple of 10.
    /// </summary>
    public static int Gs1CheckDigit(string digits)
    {
        if (digits != null && digits.Length > 0)
        {
            int index;
            int checkDigit;
            int otherSum = 0;
            int weightedSum = 0;
            bool weighted = true;
            int total = 0;
            for (index = digits.Length - 1; index >= 0; index += -1)
            {
                if (weighted)
                {
                    // int.Parse throws on any non-digit character, so the input must contain
                    // digits only.
                    weightedSum = weightedSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    otherSum = otherSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                weighted = !weighted;
            }
            // For 10614141123456789 the weighted sum is 40 and the other sum 23, giving 143. The
            // remainder is 3, so the check digit is 7; a remainder of 0 stays 0.
            total = weightedSum * 3 + otherSum;
            checkDigit = total % 10;
            if (checkDigit != 0)
            {
                checkDigit = 10 - checkDigit;
            }
            return checkDigit;
        }
        else
        {
            // Null or empty input throws a plain Exception rather than returning a digit.
            throw new Exception();
        }
    }
    /// <summary>
    /// Counting the leftmost digit as position 0, even positions weigh 4 and odd positions 9, and
    /// the check digit completes the total to a multiple of 10. For "12": 1×4 + 2×9 = 22, so the
    /// result is 8.
    /// </summary>
    public static int Weighted94CheckDigit(string digits)
    {
        if (digits != null && digits.Length > 0)
        {
            int index;
            int checkDigit;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            int total = 0;
            for (index = 0; index < digits.Length; index++)
            {
                if (odd)
                {
                    oddSum = oddSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum = evenSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = oddSum * 9 + evenSum * 4;
            checkDigit = total % 10;
            if (checkDigit != 0)
            {
                checkDigit = 10 - checkDigit;
            }
            return checkDigit;
        }
        else
        {
            throw new Exception();
        }
    }
    /// <summary>
    /// Luhn-style digit. Digits at even positions from the left (0, 2, ...) are doubled, and a
    /// two-digit product counts as the sum of its digits. The other digits are added unchanged and
    /// the total is completed to a multiple of 10. For "79": 7 doubles to 14, which counts as 5;
    /// adding 9 gives 14, so the result is 6. ValidateCode applies it to OPC.
    /// </summary>
    public static int LuhnCheckDigit(string digits)
    {
        if (digits != null && digits.Length > 0)
        {
            int doubledSum = 0;
            int index;
            int checkDigit;
            int plainSum = 0;
            bool odd = false;
            int doubled;
            int total = 0;
            doubled = 0;
            for (index = 0; index < digits.Length; index++)
            {
                if (odd)
                {
                    plainSum = plainSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    doubled = int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture) * 2;
                    if (doubled > 9)
                    {
                        // A doubled digit is at most 18, so adding the two characters of its text
                        // sums its digits; 16 counts as 7.
                        doubledSum = doubledSum + int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
                    }
                    else
                    {
                        doubledSum = doubledSum + doubled;
                    }
                }
                odd = !odd;
            }
            total = plainSum + doubledSum;
            checkDigit = total % 10;
            if (checkDigit != 0)
            {
                checkDigit = 10 - checkDigit;
            }
            return checkDigit;
        }
        else
        {
            throw new Exception();
        }
    }
    /// <summary>
    /// From the left, position 0 and every second digit weigh 1 and the others weigh 3. For "1234":
    /// (1+3) + (2+4)×3 = 22, so the result is 8. ValidateCode uses it for the VICS BOL check digit.
    /// </summary>
    public static int Mod10LeftCheckDigit(string digits)
    {
        if (digits != null && digits.Length > 0)
        {
            int index;
            int checkDigit;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            int total = 0;
            for (index = 0; index < digits.Length; index++)
            {
                if (odd)
                {
                    oddSum = oddSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum = evenSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = oddSum * 3 + evenSum;
            checkDigit = total % 10;
            if (checkDigit != 0)
            {
                checkDigit = 10 - checkDigit;
            }
            return checkDigit;
        }
        else
        {
            throw new Exception();
        }
    }
    /// <summary>
    /// Even positions from the left count once and odd positions count 11 times. The digits of that
    /// total are summed, and the last digit of that sum is returned with no complement to 10. For
    /// "12": 1 + 2×11 = 23, digit sum 5, result 5. For "99": 9 + 99 = 108, digit sum 9, result 9.
    /// </summary>
    public static int Weighted11CheckDigit(string digits)
    {
        if (digits != null && digits.Length > 0)
        {
            int total;
            int index;
            int position;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            total = 0;
            for (index = 0; index < digits.Length; index++)
            {
                if (odd)
                {
                    oddSum = oddSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum = evenSum + int.Parse(digits[index].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = (oddSum * 11) + evenSum;
            var totalText = total.ToString();
            total = 0;
            for (position = 0; position < totalText.Length; position++)
            {
                total = total + int.Parse(totalText.Substring(position, 1));
            }
            int checkDigit = total % 10;
            return checkDigit;
        }
        else
        {
            throw new Exception();
        }
    }
    /// <summary>
    /// Thin wrapper over Regex.IsMatch. A null input throws ArgumentNullException, which inside
    /// Render lands in its catch.
    /// </summary>
    public static bool Matches(string input, string pattern)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(input, pattern);
    }
    /// <summary>
    /// Compares the first two characters with two resource-defined prefixes. Null or text shorter
    /// than two characters throws inside the try and yields false. The | operator evaluates both
    /// comparisons.
    /// </summary>
    public static bool HasJanPrefix(string value)
    {
        try
        {
            var prefix = value.Substring(0, 2);
            return prefix == ResourceStrings.GetString(1721532129) | prefix == ResourceStrings.GetString(1721532056);
        }
        catch (Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Same shape as HasJanPrefix with a single resource-defined prefix. Short or null text gives
    /// false.
    /// </summary>
    public static bool HasEan99Prefix(string value)
    {
        try
        {
            var prefix = value.Substring(0, 2);
            return prefix == ResourceStrings.GetString(1721532051);
        }
        catch (Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Null or empty input gives a fixed resource string. Six or more characters keep only the
    /// first six behind a resource-defined prefix. Shorter text is left-padded with zeros to seven
    /// characters, so "12345" becomes "0012345".
    /// </summary>
    public static string ToVelocityCode(string value)
    {
        if (value == null || value.Length == 0)
        {
            return ResourceStrings.GetString(1721532042);
        }
        else if (value.Length >= 6)
        {
            return ResourceStrings.GetString(1721524079) + value.Substring(0, 6);
        }
        else
        {
            return value.PadLeft(7, '0');
        }
    }
    /// <summary>
    /// Removes two resource-defined substrings. For exactly 10 remaining characters it drops the
    /// last one, the ISBN-10 check character, and prepends a resource prefix, so 0306406152 keeps
    /// 030640615. Other lengths pass through unchanged, and null or empty input gives an empty
    /// string.
    /// </summary>
    public static string IsbnToEan(string value)
    {
        if (value == null || value.Length == 0) return string.Empty;
        string clean = value.Replace(ResourceStrings.GetString(1721519150), string.Empty).Replace(ResourceStrings.GetString(1721519969), string.Empty);
        if (clean.Length == 10)
        {
            return ResourceStrings.GetString(1721532088) + clean.Substring(0, 9);
        }
        else
        {
            return clean;
        }
    }
    /// <summary>
    /// After the same removal, exactly 8 characters keep their first 7 between a resource prefix
    /// and a resource suffix, and the eighth, the check character, is dropped. Other lengths pass
    /// through unchanged.
    /// </summary>
    public static string IssnToEan(string value)
    {
        if (value == null || value.Length == 0) return string.Empty;
        string clean = value.Replace(ResourceStrings.GetString(1721519150), string.Empty).Replace(ResourceStrings.GetString(1721519969), string.Empty);
        if (clean.Length == 8)
        {
            return ResourceStrings.GetString(1721532082) + clean.Substring(0, 7) + ResourceStrings.GetString(1721526348);
        }
        else
        {
            return clean;
        }
    }
    /// <summary>
    /// Exactly 10 characters keep characters 1 through 8, dropping the first and the last, behind a
    /// resource prefix. Other lengths pass through unchanged.
    /// </summary>
    public static string IsmnToEan(string value)
    {
        if (value == null || value.Length == 0) return string.Empty;
        string clean = value.Replace(ResourceStrings.GetString(1721519150), string.Empty).Replace(ResourceStrings.GetString(1721519969), string.Empty);
        if (clean.Length == 10)
        {
            return ResourceStrings.GetString(1721532076) + clean.Substring(1, 8);
        }
        else
        {
            return clean;
        }
    }
    /// <summary>
    /// After the pattern check, 10-character text is verified with IsbnCheckChar over the first
    /// nine characters. Any other length takes the 13-digit path, comparing the EAN check digit of
    /// the first twelve with the thirteenth.
    /// </summary>
    public static bool IsValidIsbn(string value)
    {
        if (value == null || value.Length == 0) return false;
        string clean = value.Replace(ResourceStrings.GetString(1721519150), string.Empty).Replace(ResourceStrings.GetString(1721519969), string.Empty);
        bool valid = System.Text.RegularExpressions.Regex.IsMatch(clean, ResourceStrings.GetString(1721531737));
        if (valid)
        {
            if (clean.Length == 10)
            {
                valid = IsbnCheckChar(clean.Substring(0, 9)) == clean[9];
            }
            else
            {
                valid = Ean13Encoder.CalculateCheckDigit(clean.Substring(0, 12)).ToString()[0] == clean[12];
            }
        }
        return valid;
    }
    /// <summary>
    /// Weights the nine digits 10 down to 2 and returns the character that completes the sum to a
    /// multiple of 11, with 'X' standing for 10. For 030640615 the sum is 130 and the remainder 9,
    /// so the result is '2'.
    /// </summary>
    public static char IsbnCheckChar(string digits)
    {
        if (digits != null && digits.Length == 9)
        {
            int sum = 0;
            int index;
            for (index = 0; index < digits.Length; index++)
            {
                sum = sum + int.Parse(digits[index].ToString()) * (10 - index);
            }
            int remainder = sum % 11;
            if (remainder == 0)
            {
                return '0';
            }
            else if (remainder == 1)
            {
                return 'X';
            }
            else
            {
                remainder = 11 - remainder;
                return remainder.ToString()[0];
            }
        }
        // Any length other than 9, not only null, throws ArgumentNullException.
        throw new System.ArgumentNullException();
    }
    /// <summary>
    /// Cleans the text the same way as the ISBN check, then compares IssnCheckChar of the first
    /// seven characters with the eighth.
    /// </summary>
    public static bool IsValidIssn(string value)
    {
        if (value == null || value.Length == 0) return false;
        string clean = value.Replace(ResourceStrings.GetString(1721519150), string.Empty).Replace(ResourceStrings.GetString(1721519969), string.Empty);
        bool valid = System.Text.RegularExpressions.Regex.IsMatch(clean, ResourceStrings.GetString(1721531773));
        if (valid)
        {
            valid = IssnCheckChar(clean.Substring(0, 7)) == clean[7];
        }
        return valid;
    }
    /// <summary>
    /// Weights the seven digits 8 down to 2, returning '0' for remainder 0 and 'X' for remainder 1.
    /// For 0378595 the sum is 160 and the remainder 6, so the result is '5'. Any length other than
    /// 7 throws.
    /// </summary>
    public static char IssnCheckChar(string digits)
    {
        if (digits != null && digits.Length == 7)
        {
            int sum = 0;
            int index;
            for (index = 0; index < digits.Length; index++)
            {
                sum = sum + int.Parse(digits[index].ToString()) * (8 - index);
            }
            int remainder = sum % 11;
            if (remainder == 0)
            {
                return '0';
            }
            else if (remainder == 1)
            {
                return 'X';
            }
            else
            {
                remainder = 11 - remainder;
                return remainder.ToString()[0];
            }
        }
        else
        {
            throw new System.ArgumentNullException();
        }
    }
    /// <summary>
    /// Fits add-on text to the current supplement mode. Digits2 keeps the first two characters or
    /// left-pads with zeros, and Digits5 does the same to five, so "7" becomes "00007". Empty text,
    /// and any text when the mode is neither, yields a fixed resource string. It reads the
    /// supplement field, so the mode must be set first.
    /// </summary>
    private string NormalizeSupplement(string value)
    {
        if (value == null || value.Length == 0)
        {
            if (GetSupplement() == Neodynamic.WinRT.Supplement.Digits2)
            {
                return ResourceStrings.GetString(1721526348);
            }
            else if (GetSupplement() == Neodynamic.WinRT.Supplement.Digits5)
            {
                return ResourceStrings.GetString(1721519685);
            }
            else
            {
                return ResourceStrings.GetString(1721526348);
            }
        }
        else
        {
            if (GetSupplement() == Neodynamic.WinRT.Supplement.Digits2)
            {
                if (value.Length >= 2)
                {
                    return value.Substring(0, 2);
                }
                else
                {
                    return value.PadLeft(2, '0');
                }
            }
            else if (GetSupplement() == Neodynamic.WinRT.Supplement.Digits5)
            {
                if (value.Length >= 5)
                {
                    return value.Substring(0, 5);
                }
                else
                {
                    return value.PadLeft(5, '0');
                }
            }
            else
            {
                return ResourceStrings.GetString(1721526348);
            }
        }
    }
    /// <summary>
    /// Rebuilds the 13-digit form from a resource prefix plus characters 1 to 8 and compares its
    /// GS1 check digit with the tenth character.
    /// </summary>
    public static bool IsValidIsmn(string value)
    {
        if (value == null || value.Length == 0) return false;
        string clean = value.Replace(ResourceStrings.GetString(1721519150), string.Empty).Replace(ResourceStrings.GetString(1721519969), string.Empty);

        bool valid = System.Text.RegularExpressions.Regex.IsMatch(clean, ResourceStrings.GetString(1721531745));
        if (valid)
        {
            valid = Gs1CheckDigit(ResourceStrings.GetString(1721519874) + clean.Substring(1, 8)).ToString()[0] == clean[9];
        }
        return valid;
    }
    /// <summary>
    /// Checks the current code against the current symbology without building anything. Most cases
    /// match a resource-defined pattern, and fixed-length numeric forms also compare a check digit.
    /// Symbologies without a case return false. A null code throws from Regex or Split in the cases
    /// that use them, instead of returning false.
    /// </summary>
    internal bool ValidateCode()
    {
        bool valid;
        string text = this.GetCode();
        valid = false;
        switch (this.GetSymbology())
        {
            case Neodynamic.WinRT.Symbology.AustraliaPost:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721518941));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Codabar:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529294));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Code11:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721519167));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Code128:
                {
                    // The charset picks the pattern. A charset value without a case leaves valid
                    // false.
                    switch (this.GetCode128Charset())
                    {
                        case Neodynamic.WinRT.Code128.Auto:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721516995));
                                break;
                            }

                        case Neodynamic.WinRT.Code128.A:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721516913));
                                break;
                            }

                        case Neodynamic.WinRT.Code128.B:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721516812));
                                break;
                            }

                        case Neodynamic.WinRT.Code128.C:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517019));
                                break;
                            }
                    }

                    break;
                }

            case Neodynamic.WinRT.Symbology.Code16k:
                {
                    // Each Code16k mode has its own pattern; Mode2 reuses the Code128 charset C
                    // entry.
                    switch (this.GetCode16kMode())
                    {
                        case Neodynamic.WinRT.Code16k.Mode0:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517337));
                                break;
                            }

                        case Neodynamic.WinRT.Code16k.Mode1:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517324));
                                break;
                            }

                        case Neodynamic.WinRT.Code16k.Mode2:
                            {
                                valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517019));
                                break;
                            }
                    }

                    break;
                }

            case Neodynamic.WinRT.Symbology.Code39:
            case Neodynamic.WinRT.Symbology.Code93:
                {
                    // The standard-charset flag picks between two patterns, the first also reused
                    // for ASCII Telepen below.
                    if (this.GetStandardCharset())
                    {
                        valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517267));
                    }
                    else
                    {
                        valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517109));
                    }
                    break;
                }

            // These 2D codes accept any text here; only the encoder can reject the content during
            // Render.
            case Neodynamic.WinRT.Symbology.DataMatrix:
            case Neodynamic.WinRT.Symbology.Semacode:
            case Neodynamic.WinRT.Symbology.AztecCode:
                {
                    valid = true;
                    break;
                }

            case Neodynamic.WinRT.Symbology.DeutschePostIdentcode:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721526948));
                    break;
                }

            case Neodynamic.WinRT.Symbology.DeutschePostLeitcode:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721526537));
                    break;
                }

            // A full 13-digit code must carry the right check digit, so 6291041500213 passes only
            // if CalculateCheckDigit of its first twelve digits yields 3. Any shorter text the
            // pattern allows passes only while AddChecksum is on.
            case Neodynamic.WinRT.Symbology.Ean13:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529335));
                    if (valid)
                    {
                        if (text.Length == 13)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(text.Substring(0, 12));
                            valid = Convert.ToString(digit)[0] == text[12];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            // EAN-8 applies the same rule with 8 and 7 characters.
            case Neodynamic.WinRT.Symbology.Ean8:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529235));
                    if (valid)
                    {
                        if (text.Length == 8)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(text.Substring(0, 7));
                            valid = Convert.ToString(digit)[0] == text[7];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            // EAN-99 repeats the EAN-13 rule with its own pattern; the prefix itself is only
            // enforced later, inside Render.
            case Neodynamic.WinRT.Symbology.Ean99:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529277));
                    if (valid)
                    {
                        if (text.Length == 13)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(text.Substring(0, 12));
                            valid = Convert.ToString(digit)[0] == text[12];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.EanVelocity:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531107));
                    break;
                }

            // These numeric symbologies share one pattern and have no check-digit comparison here.
            case Neodynamic.WinRT.Symbology.Industrial2of5:
            case Neodynamic.WinRT.Symbology.Interleaved2of5:
            case Neodynamic.WinRT.Symbology.Msi:
            case Neodynamic.WinRT.Symbology.Planet:
            case Neodynamic.WinRT.Symbology.Postnet:
            case Neodynamic.WinRT.Symbology.Matrix2of5:
            case Neodynamic.WinRT.Symbology.IATA2of5:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721521519));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Isbn:
                {
                    valid = IsValidIsbn(text);
                    break;
                }

            case Neodynamic.WinRT.Symbology.Issn:
                {
                    valid = IsValidIssn(text);
                    break;
                }

            case Neodynamic.WinRT.Symbology.Ismn:
                {
                    valid = IsValidIsmn(text);
                    break;
                }

            case Neodynamic.WinRT.Symbology.Itf14:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721526537));
                    break;
                }

            // JAN-13 and JAN-8 use their own patterns and then apply the same check-digit rule as
            // EAN.
            case Neodynamic.WinRT.Symbology.Jan13:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528925));
                    if (valid)
                    {
                        if (text.Length == 13)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(text.Substring(0, 12));
                            valid = Convert.ToString(digit)[0] == text[12];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.Jan8:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528935));
                    if (valid)
                    {
                        if (text.Length == 8)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(text.Substring(0, 7));
                            valid = Convert.ToString(digit)[0] == text[7];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.NumlyNumber:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721532005));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Opc:
                {
                    // A 10-digit OPC must end with the Luhn digit of its first nine digits;
                    // shorter text the pattern allows depends on AddChecksum.
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531501));
                    if (valid)
                    {
                        if (text.Length == 10)
                        {
                            int digit = LuhnCheckDigit(text.Substring(0, 9));
                            valid = Convert.ToString(digit)[0] == text[9];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.Pdf417:
            case Neodynamic.WinRT.Symbology.CompactPdf417:
            case Neodynamic.WinRT.Symbology.MacroPdf417:
            case Neodynamic.WinRT.Symbology.MicroPdf417:
                {
                    // Auto and Binary compaction accept any text, Numeric has its own pattern, and
                    // every other compaction mode shares a second pattern.
                    if (this.GetPdf417Compaction() == Neodynamic.WinRT.Pdf417CompactionType.Auto || this.GetPdf417Compaction() == Neodynamic.WinRT.Pdf417CompactionType.Binary)
                    {
                        valid = true;
                    }
                    else if (this.GetPdf417Compaction() == Neodynamic.WinRT.Pdf417CompactionType.Numeric)
                    {
                        valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528877));
                    }
                    else
                    {
                        valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529050));
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.Pzn:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529085));
                    break;
                }

            case Neodynamic.WinRT.Symbology.RoyalMail:
            case Neodynamic.WinRT.Symbology.RoyalTpgPostKix:
            case Neodynamic.WinRT.Symbology.SingaporePost:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529059));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Scc14:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531597));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Sscc18:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531454));
                    break;
                }

            case Neodynamic.WinRT.Symbology.SwissPostParcel:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531058));
                    break;
                }

            case Neodynamic.WinRT.Symbology.UccEan128:
            case Neodynamic.WinRT.Symbology.GS1128:
                {
                    // Text is split on '|'. The first part, and the second when present, must pass
                    // CheckCharset; parts after the second are ignored.
                    var parts = text.Split('|');
                    valid = Code128Barcode.CheckCharset(parts[0]);
                    if (valid && parts.Length > 1)
                    {
                        valid = Code128Barcode.CheckCharset(parts[1]);
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.GS1DataMatrix:
                {
                    valid = Code128Barcode.CheckCharset(text);
                    break;
                }

            case Neodynamic.WinRT.Symbology.UpcA:
            case Neodynamic.WinRT.Symbology.UpcE:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528983));
                    if (valid)
                    {
                        // A 12-digit UPC must carry its check digit, a 6-digit value is accepted
                        // outright, and other lengths the pattern allows depend on AddChecksum.
                        if (text.Length == 12)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(text.Substring(0, 11));
                            valid = Convert.ToString(digit)[0] == text[11];
                        }
                        else if (text.Length == 6)
                        {
                            //case: 123456
                            valid = true;
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.UspsOneCode4CB:
            case Neodynamic.WinRT.Symbology.UspsIntelligentMail:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721529005));
                    break;
                }

            case Neodynamic.WinRT.Symbology.UspsSackLabel:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531783));
                    break;
                }

            case Neodynamic.WinRT.Symbology.UspsTrayLabel:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531025));
                    break;
                }

            case Neodynamic.WinRT.Symbology.QRCode:
            case Neodynamic.WinRT.Symbology.UspsFim:
            case Neodynamic.WinRT.Symbology.UspsHorizontalBars:
            case Neodynamic.WinRT.Symbology.MicroQRCode:
                {
                    valid = true;
                    break;
                }

            case Neodynamic.WinRT.Symbology.Telepen:
                {
                    // ASCII encoding uses the same pattern as standard Code 39. The other encoding
                    // uses its own.
                    if (this.GetTelepenEncoding() == Neodynamic.WinRT.TelepenEncoding.Ascii)
                    {
                        valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721517267));
                    }
                    else
                    {
                        valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528599));
                    }
                    break;
                }

            // Returns directly instead of breaking. The text must parse as an int from 3 to
            // 131070, and it is rejected when IndexOf2 finds it in PharmacodeSymbol.ValidValues.
            // Any parse failure gives false.
            case Neodynamic.WinRT.Symbology.Pharmacode:
                {
                    try
                    {
                        int number = int.Parse(text);
                        if (number < 3 || number > 131070) return false;
                        int index = BarcodeBase.IndexOf2(PharmacodeSymbol.ValidValues, text);
                        if (index > -1) return false;
                        else return true;
                    }
                    catch
                    {
                        return false;
                    }
                }

            case Neodynamic.WinRT.Symbology.Code32:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528582));
                    break;
                }

            case Neodynamic.WinRT.Symbology.UspsPicUccEan128:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531581));
                    if (valid)
                    {
                        // Text starting with the resource prefix is checked as 22 characters, with
                        // a GS1 digit over the first 21. Otherwise a 30-character form checks
                        // characters 8 to 28 against the last one. Other lengths depend on
                        // AddChecksum.
                        if (text.StartsWith(ResourceStrings.GetString(1721528771)))
                        {
                            if (text.Length == 22)
                            {
                                int digit = Gs1CheckDigit(text.Substring(0, 21));
                                valid = Convert.ToString(digit)[0] == text[21];
                            }
                            else
                            {
                                valid = this.GetAddChecksum();
                            }
                        }
                        else
                        {
                            if (text.Length == 30)
                            {
                                int digit = Gs1CheckDigit(text.Substring(8, 21));
                                valid = Convert.ToString(digit)[0] == text[29];
                            }
                            else
                            {
                                valid = this.GetAddChecksum();
                            }
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.FedExGround96:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721527030));
                    if (valid)
                    {
                        // A 22-character code compares the GS1 digit of characters 7 to 20 with
                        // the last character; shorter text depends on AddChecksum.
                        if (text.Length == 22)
                        {
                            int digit = Gs1CheckDigit(text.Substring(7, 14));
                            valid = Convert.ToString(digit)[0] == text[21];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.VicsBol:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528826));
                    if (valid)
                    {
                        // A 17-character code compares the Mod10LeftCheckDigit of its first 16
                        // characters with the last.
                        if (text.Length == 17)
                        {
                            int digit = Mod10LeftCheckDigit(text.Substring(0, 16));
                            valid = Convert.ToString(digit) == text.Substring(16, 1);
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.VicsScacPro:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528806));
                    break;
                }

            case Neodynamic.WinRT.Symbology.ItalianPost25:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721526948));
                    break;
                }

            case Neodynamic.WinRT.Symbology.Isbt128:
                {
                    // The structure enum is cast to an index into
                    // Isbt128Barcode.ValidationPatterns.
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, Isbt128Barcode.ValidationPatterns[(int)(this.GetIsbt128Structure())]);
                    break;
                }

            case Neodynamic.WinRT.Symbology.HibcLic39:
            case Neodynamic.WinRT.Symbology.HibcLic128:
                {
                    // The text is first run through EmbedCheckChar with a resource argument and
                    // then must match one of three patterns. Only the local copy changes, not the
                    // stored code.
                    text = CheckCharCalculator2.EmbedCheckChar(text, ResourceStrings.GetString(1721520723));
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721526187)) || System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721525885)) || System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721525915));
                    break;
                }

            case Neodynamic.WinRT.Symbology.HibcPas39:
            case Neodynamic.WinRT.Symbology.HibcPas128:
                {
                    // HIBC PAS works the same way with its own argument and four alternative
                    // patterns.
                    text = CheckCharCalculator2.EmbedCheckChar(text, ResourceStrings.GetString(1721525539));
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721525722)) || System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721525666)) || System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721525263)) || System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721525483));
                    break;
                }

            case Neodynamic.WinRT.Symbology.EanUpcAddOn2:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528706));
                    break;
                }

            case Neodynamic.WinRT.Symbology.EanUpcAddOn5:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721528754));
                    break;
                }

            case Neodynamic.WinRT.Symbology.UspsPicCode128:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721531700));
                    if (valid)
                    {
                        // A 20-character code compares the GS1 digit of its first 19 characters
                        // with the last; shorter text depends on AddChecksum.
                        if (text.Length == 20)
                        {
                            int digit = Gs1CheckDigit(text.Substring(0, 19));
                            valid = Convert.ToString(digit)[0] == text[19];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.GS1DataBarOmnidirectional:
            case Neodynamic.WinRT.Symbology.GS1DataBar14:
            case Neodynamic.WinRT.Symbology.Rss14:
            case Neodynamic.WinRT.Symbology.GS1DataBarTruncated:
            case Neodynamic.WinRT.Symbology.GS1DataBar14Truncated:
            case Neodynamic.WinRT.Symbology.Rss14Truncated:
            case Neodynamic.WinRT.Symbology.GS1DataBarStacked:
            case Neodynamic.WinRT.Symbology.GS1DataBar14Stacked:
            case Neodynamic.WinRT.Symbology.Rss14Stacked:
            case Neodynamic.WinRT.Symbology.GS1DataBarStackedOmnidirectional:
            case Neodynamic.WinRT.Symbology.GS1DataBar14StackedOmnidirectional:
            case Neodynamic.WinRT.Symbology.Rss14StackedOmnidirectional:
            case Neodynamic.WinRT.Symbology.GS1DataBarLimited:
            case Neodynamic.WinRT.Symbology.RssLimited:
            case Neodynamic.WinRT.Symbology.GS1DataBarOmnidirectionalCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBar14CCA:
            case Neodynamic.WinRT.Symbology.Rss14CCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarOmnidirectionalCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBar14CCB:
            case Neodynamic.WinRT.Symbology.Rss14CCB:
            case Neodynamic.WinRT.Symbology.GS1DataBarTruncatedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBar14TruncatedCCA:
            case Neodynamic.WinRT.Symbology.Rss14TruncatedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarTruncatedCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBar14TruncatedCCB:
            case Neodynamic.WinRT.Symbology.Rss14TruncatedCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBarLimitedCCA:
            case Neodynamic.WinRT.Symbology.RssLimitedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarLimitedCCB:
            case Neodynamic.WinRT.Symbology.RssLimitedCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBarStackedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBar14StackedCCA:
            case Neodynamic.WinRT.Symbology.Rss14StackedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarStackedCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBar14StackedCCB:
            case Neodynamic.WinRT.Symbology.Rss14StackedCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBarStackedOmnidirectionalCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
            case Neodynamic.WinRT.Symbology.Rss14StackedOmnidirectionalCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarStackedOmnidirectionalCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
            case Neodynamic.WinRT.Symbology.Rss14StackedOmnidirectionalCCB:
                {
                    // The part before '|' is the linear data and must match the pattern. An
                    // optional part after it is the composite message, checked by CheckCharset;
                    // parts past the second are ignored.
                    var parts = text.Split('|');
                    valid = System.Text.RegularExpressions.Regex.IsMatch(parts[0], ResourceStrings.GetString(1721526696));
                    if (valid)
                    {
                        if (parts.Length > 1)
                        {
                            valid = Code128Barcode.CheckCharset(parts[1]);
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.GS1DataBarExpanded:
            case Neodynamic.WinRT.Symbology.RssExpanded:
            case Neodynamic.WinRT.Symbology.GS1DataBarExpandedStacked:
            case Neodynamic.WinRT.Symbology.RssExpandedStacked:
            case Neodynamic.WinRT.Symbology.UccEan128CCA:
            case Neodynamic.WinRT.Symbology.UccEan128CCB:
            case Neodynamic.WinRT.Symbology.UccEan128CCC:
            case Neodynamic.WinRT.Symbology.GS1128CCA:
            case Neodynamic.WinRT.Symbology.GS1128CCB:
            case Neodynamic.WinRT.Symbology.GS1128CCC:
            case Neodynamic.WinRT.Symbology.GS1DataBarExpandedCCA:
            case Neodynamic.WinRT.Symbology.RssExpandedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarExpandedCCB:
            case Neodynamic.WinRT.Symbology.RssExpandedCCB:
            case Neodynamic.WinRT.Symbology.GS1DataBarExpandedStackedCCA:
            case Neodynamic.WinRT.Symbology.RssExpandedStackedCCA:
            case Neodynamic.WinRT.Symbology.GS1DataBarExpandedStackedCCB:
            case Neodynamic.WinRT.Symbology.RssExpandedStackedCCB:
                {
                    // Expanded DataBar and the GS1-128 composites check both parts with
                    // CheckCharset only.
                    var parts = text.Split('|');
                    valid = Code128Barcode.CheckCharset(parts[0]);
                    if (valid && parts.Length > 1)
                    {
                        valid = Code128Barcode.CheckCharset(parts[1]);
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.MaxiCode:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721532256));
                    break;
                }

            case Neodynamic.WinRT.Symbology.DanishPostal39:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721521759));
                    break;
                }

            case Neodynamic.WinRT.Symbology.FrenchPostal39AR:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ResourceStrings.GetString(1721526918));
                    break;
                }

            case Neodynamic.WinRT.Symbology.AustraliaPostDomesticEParcelBarcode:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, Gs1Code128Barcode.ValidCharacters);
                    break;
                }

            case Neodynamic.WinRT.Symbology.UspsIntelligentMailContainerBarcode:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ValidatedBarcode.ValidPattern);
                    break;
                }

            case Neodynamic.WinRT.Symbology.KodakPatchCode:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, ParityBarcode.AllowedChars);
                    break;
                }

            case Neodynamic.WinRT.Symbology.Ean13CCA:
            case Neodynamic.WinRT.Symbology.Ean13CCB:
                {
                    // Composite EAN-13 applies the EAN-13 rule to the part before '|' and
                    // CheckCharset to the composite part, which is checked only if the first part
                    // passed.
                    var parts = text.Split('|');
                    valid = System.Text.RegularExpressions.Regex.IsMatch(parts[0], ResourceStrings.GetString(1721529335));
                    if (valid)
                    {
                        if (parts[0].Length == 13)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(parts[0].Substring(0, 12));
                            valid = Convert.ToString(digit)[0] == parts[0][12];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }

                        if (valid && parts.Length > 1)
                        {
                            valid = Code128Barcode.CheckCharset(parts[1]);
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.Ean8CCA:
            case Neodynamic.WinRT.Symbology.Ean8CCB:
                {
                    var parts = text.Split('|');
                    valid = System.Text.RegularExpressions.Regex.IsMatch(parts[0], ResourceStrings.GetString(1721529235));
                    if (valid)
                    {
                        if (parts[0].Length == 8)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(parts[0].Substring(0, 7));
                            valid = Convert.ToString(digit)[0] == parts[0][7];
                        }
                        else
                        {
                            valid = this.GetAddChecksum();
                        }

                        if (valid && parts.Length > 1)
                        {
                            valid = Code128Barcode.CheckCharset(parts[1]);
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.UpcACCA:
            case Neodynamic.WinRT.Symbology.UpcACCB:
            case Neodynamic.WinRT.Symbology.UpcECCA:
            case Neodynamic.WinRT.Symbology.UpcECCB:
                {
                    var parts = text.Split('|');
                    valid = System.Text.RegularExpressions.Regex.IsMatch(parts[0], ResourceStrings.GetString(1721528983));
                    if (valid)
                    {
                        if (parts[0].Length == 12)
                        {
                            int digit = Ean13Encoder.CalculateCheckDigit(parts[0].Substring(0, 11));
                            valid = Convert.ToString(digit)[0] == parts[0][11];
                        }
                        else
                        {
                            // As in plain UPC, a 6-digit linear part is accepted without a
                            // check-digit comparison.
                            if (parts[0].Length == 6)
                            {
                                //case: 123456
                                valid = true;
                            }
                            else
                            {
                                valid = this.GetAddChecksum();
                            }
                        }

                        if (valid && parts.Length > 1)
                        {
                            valid = Code128Barcode.CheckCharset(parts[1]);
                        }
                    }
                    break;
                }

            case Neodynamic.WinRT.Symbology.MICRE13B:
                {
                    valid = System.Text.RegularExpressions.Regex.IsMatch(text, NumericBarcode.validationPattern);
                    break;
                }
        }

        return valid;
    }

    /// <summary>
    /// Lists Code16k, the matrix and PDF417 families, MaxiCode, MICRE13B and every composite CC
    /// variant. CheckLicense uses the result to decide which group of key parts to compare.
    /// </summary>
    internal bool Is2DOrComposite()
    {
        bool result = false;
        switch (GetSymbology())
        {
            case Symbology.Code16k:
            case Symbology.DataMatrix:
            case Symbology.Pdf417:
            case Symbology.QRCode:
            case Symbology.Semacode:
            case Symbology.AztecCode:
            case Symbology.CompactPdf417:
            case Symbology.MacroPdf417:
            case Symbology.MicroPdf417:
            case Symbology.MaxiCode:
            case Symbology.MicroQRCode:
            case Symbology.GS1DataMatrix:
            case Symbology.Ean13CCA:
            case Symbology.Ean13CCB:
            case Symbology.Ean8CCA:
            case Symbology.Ean8CCB:
            case Symbology.UpcACCA:
            case Symbology.UpcACCB:
            case Symbology.UpcECCA:
            case Symbology.UpcECCB:
            case Symbology.UccEan128CCA:
            case Symbology.UccEan128CCB:
            case Symbology.UccEan128CCC:
            case Symbology.GS1128CCA:
            case Symbology.GS1128CCB:
            case Symbology.GS1128CCC:
            case Symbology.GS1DataBarOmnidirectionalCCA:
            case Symbology.GS1DataBar14CCA:
            case Symbology.Rss14CCA:
            case Symbology.GS1DataBarOmnidirectionalCCB:
            case Symbology.GS1DataBar14CCB:
            case Symbology.Rss14CCB:
            case Symbology.GS1DataBarTruncatedCCA:
            case Symbology.GS1DataBar14TruncatedCCA:
            case Symbology.Rss14TruncatedCCA:
            case Symbology.GS1DataBarTruncatedCCB:
            case Symbology.GS1DataBar14TruncatedCCB:
            case Symbology.Rss14TruncatedCCB:
            case Symbology.GS1DataBarLimitedCCA:
            case Symbology.RssLimitedCCA:
            case Symbology.GS1DataBarLimitedCCB:
            case Symbology.RssLimitedCCB:
            case Symbology.GS1DataBarStackedCCA:
            case Symbology.GS1DataBar14StackedCCA:
            case Symbology.Rss14StackedCCA:
            case Symbology.GS1DataBarStackedCCB:
            case Symbology.GS1DataBar14StackedCCB:
            case Symbology.Rss14StackedCCB:
            case Symbology.GS1DataBarStackedOmnidirectionalCCA:
            case Symbology.GS1DataBar14StackedOmnidirectionalCCA:
            case Symbology.Rss14StackedOmnidirectionalCCA:
            case Symbology.GS1DataBarStackedOmnidirectionalCCB:
            case Symbology.GS1DataBar14StackedOmnidirectionalCCB:
            case Symbology.Rss14StackedOmnidirectionalCCB:
            case Symbology.GS1DataBarExpandedCCA:
            case Symbology.RssExpandedCCA:
            case Symbology.GS1DataBarExpandedCCB:
            case Symbology.RssExpandedCCB:
            case Symbology.GS1DataBarExpandedStackedCCA:
            case Symbology.RssExpandedStackedCCA:
            case Symbology.GS1DataBarExpandedStackedCCB:
            case Symbology.RssExpandedStackedCCB:
            case Symbology.MICRE13B:
                result = true;
                break;
        }
        return result;
    }
}
