/*
 * Holds every option for one barcode symbol and turns those options into a collection of bars.
 * Property setters store values, and those that affect the symbol's geometry or content also set
 * LayoutPending. Nothing in this class reads LayoutPending or clears it. Render runs RenderLicense
 * first and resets its per-render outputs. It then applies CaptionFormat and DataTextFormat, and
 * builds and configures one encoder object chosen by Symbology, converting each length from Unit
 * to inches with BarcodeHelpers.ToInches. Settings shared by all symbologies are applied to that
 * encoder last. Its bars, custom text and property table are then copied back into Bars,
 * customText and Extras, next to the internal outputs marginInches, isEanUpc and drawBearerBars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WebControls.BarcodeProfessional;

/// <summary>
/// One instance holds the settings of one symbol plus the results of its most recent Render. Render
/// and RenderLicense write instance fields with no synchronisation, so an instance should not be
/// rendered from two threads at once.
/// </summary>
internal sealed class BarcodeSettings
{
    #region Members

    /// <summary>
    /// Secondary text. Within this class it is never handed to an encoder. During Render it can be
    /// overwritten twice: first by RenderLicense when the license is valid, then by DataTextFormat.
    /// </summary>
    string dataText;
    /// <summary>
    /// Backs the Code property. Render rewrites it in place when CaptionFormat is non-empty, so
    /// after a render it can hold the formatted text rather than what was assigned.
    /// </summary>
    string captionText;
    Color backColor;
    Color foreColor;
    bool showCheckDigit;
    bool fontItalic;
    bool fontStrikeout;
    bool fontUnderline;
    string fontName;
    Color textColor;
    double moduleWidth;
    /// <summary>
    /// In Unit. Most linear branches of Render convert it to inches and pass it to SetNarrowBar.
    /// When bearer bars are on, those branches first add twice BearerBarWidth to it.
    /// </summary>
    double barHeight;
    /// <summary>
    /// In Unit. Most linear branches convert it to inches and pass it to SetModuleWidth.
    /// Pharmacode, the postal four-state codes and the 2D matrix codes use their own width or
    /// module-size fields instead.
    /// </summary>
    double narrowBarWidth;
    /// <summary>
    /// Passed to SetWideRatio without unit conversion, so unlike the length fields its meaning does
    /// not change when Unit changes. Default 2 is set in the constructor.
    /// </summary>
    double resolutionDpi;
    Rotate rotation;
    /// <summary>
    /// Margin in Unit. Render converts it into marginInches, adding BearerBarWidth when a Frame
    /// bearer style is active.
    /// </summary>
    double margin;
    /// <summary>
    /// Passed to SetShowChecksum for whichever encoder Render builds, regardless of symbology.
    /// </summary>
    bool showChecksum;
    /// <summary>
    /// Together with belowAlignment, kept on opposite sides of the symbol. Each of the two setters
    /// calls SwapAlignments when the new value would equal the other side's current value.
    /// </summary>
    Alignment aboveAlignment;
    Alignment belowAlignment;
    double textOffset;
    Color borderColor;
    bool showBorder;
    double left;
    double top;
    double scaleX;
    double scaleY;
    /// <summary>
    /// Used only by the Planet and Postnet branches, which take tall and short heights instead of
    /// BarHeight.
    /// </summary>
    double postnetTallBarHeight;
    double postnetShortBarHeight;
    bool showText;
    /// <summary>
    /// Overall symbol height in Unit. Passed to SetBarHeight for every symbology after the switch,
    /// independently of BarHeight.
    /// </summary>
    double barcodeHeight;
    bool autoFit;
    bool autoSize;
    /// <summary>
    /// The four-state postal branches pass three fields in the same way: PostalBarWidth to
    /// SetGapWidth, PostalAscenderHeight to SetGuardHeight and PostalTrackerHeight to SetQuietZone.
    /// Those branches covered are USPS Intelligent Mail, Royal Mail, Australia Post, Japan Post,
    /// Mailmark and DAFT.
    /// </summary>
    double postalAscenderHeight;
    double postalTrackerHeight;
    double postalBarWidth;
    /// <summary>
    /// Bearer bars are drawn only when this style is not None and bearerBarWidth is greater than
    /// zero. The Frame style additionally widens marginInches.
    /// </summary>
    BearerBarStyle bearerBarStyle;
    double bearerBarWidth;
    /// <summary>
    /// Selects the unit that every length property is given in. Each length is converted with
    /// BarcodeHelpers.ToInches just before the encoder call that uses it. Counts, ResolutionDpi,
    /// percentages and enum values are passed as they are.
    /// </summary>
    BarcodeUnit unit;
    /// <summary>
    /// Backs Scale2. After the switch it is converted to inches and passed to SetBarSpacing.
    /// </summary>
    double scale;
    /// <summary>
    /// Created lazily by the Bars getter. Render replaces it with the collection returned by the
    /// encoder.
    /// </summary>
    BarCollection bars;
    CodabarStartStopChar codabarStartChar;
    CodabarStartStopChar codabarStopChar;
    Code128 code128CharSet;
    Code16k code16kMode;
    DataMatrixFormat dataMatrixFormat;
    DataMatrixEncoding dataMatrixEncoding;
    Supplement supplement;
    UpcE upcESystem;
    int pdf417Columns;
    int pdf417Rows;
    Pdf417CompactionType pdf417CompactionType;
    bool pdf417Truncated;
    bool showLightMargin;
    QRCodeEncoding qrCodeEncoding;
    QRCodeVersion qrCodeVersion;
    MicroQRCodeVersion microQRCodeVersion;
    FIM fim;
    TelepenEncoding telepenEncoding;
    AztecCodeFormat aztecCodeFormat;
    /// <summary>
    /// The MicroPdf417 branch always passes segmentIndex and segmentCount on. Among the other
    /// PDF417 symbologies, only MacroPdf417 does; plain and Compact PDF417 leave them out.
    /// </summary>
    int segmentIndex;
    int segmentCount;
    double aspectRatio;
    MicroPdf417Version microPdf417Version;
    Isbt128DataStructure isbt128DataStructure;
    bool addChecksum;
    bool processTilde;
    MsiChecksum msiChecksum;
    bool noticeBold;
    bool noticeItalic;
    bool noticeStrikeout;
    bool noticeUnderline;
    bool maxiCodeProcessTilde;
    /// <summary>
    /// In Unit. The MICR E-13B branch passes it to SetNarrowBar in the place where other branches
    /// pass BarHeight.
    /// </summary>
    double micrQuietZone;
    bool aztecProcessTilde;
    /// <summary>
    /// Output of Render, in inches. It is Margin converted, plus BearerBarWidth when a branch that
    /// supports bearer bars sees the Frame style with a positive width.
    /// </summary>
    internal double marginInches;
    /// <summary>
    /// Output of Render. It is reset to false on every call and set to true only by the EAN-13,
    /// EAN-8, UPC-A and UPC-E family branches.
    /// </summary>
    internal bool isEanUpc;
    /// <summary>
    /// Output of Render. It is reset to false on every call and set to true only in branches that
    /// handle bearer bars, when the style is not None and the width is above zero.
    /// </summary>
    internal bool drawBearerBars;
    bool qrCodeProcessTilde;
    TextRenderingHint textRenderingHint;
    /// <summary>
    /// Read only by the EAN/UPC family branches and the EAN/UPC add-on branch, which pass it to
    /// SetAllowCorrection.
    /// </summary>
    bool allowCorrection;
    /// <summary>
    /// Passed by the HIBC LIC/PAS QR, Aztec and LIC Data Matrix branches to SetStructured. The HIBC
    /// PAS Data Matrix branch passes it to SetShowAddOn instead.
    /// </summary>
    bool hibcStructured;
    bool hanXinProcessTilde;
    HanXinCodeEncoding hanXinCodeEncoding;
    HanXinCodeErrorCorrectionLevel hanXinCodeErrorCorrectionLevel;
    HanXinCodeVersion hanXinCodeVersion;
    ItfHmark itf14LeftHMark;
    ItfHmark itf14RightHMark;
    bool alternateMode;
    LogoPosition logoPosition;
    /// <summary>
    /// Each encoder receives this through a different setter. EAN/UPC use SetForceCheck and GS1-128
    /// uses SetAutoValidate. DataBar, DotCode and GS1 Aztec use SetProcessGs1. GS1 Data Matrix uses
    /// SetEnabled, GS1 QR uses SetStrictValidation and GS1 rectangular Micro QR uses SetShowHeader.
    /// </summary>
    bool gs1Escapes;
    int dotCodeColumns;
    int dotCodeRows;
    bool dotCodeMirror;
    DotCodeModuleShape dotCodeModuleShape;
    double dotCodeModuleRatio;
    bool mirrorImage;
    bool invertColors;
    bool dataMatrixReverse;
    bool code11TwoCheckDigits;
    RectMicroQRCodeVersion rectMicroQRCodeVersion;
    QRCodeMask qrCodeMask;
    ArtModuleShape artModuleShape;
    ArtFinderShape artFinderShape;
    bool antiAlias;
    Color barColor;
    double borderWidth;
    double borderRadius;
    double topMargin;
    double bottomMargin;
    double width;
    double height;
    /// <summary>
    /// Passed to SetShowLabel for every symbology after the switch.
    /// </summary>
    bool displayStartStopChar;
    bool maxiCodeDrawPixelBasedSymbol;
    bool snapsToDevicePixels;
    bool useQuietZoneForText;
    /// <summary>
    /// When true, RenderLicense reports false through its out parameter and changes no other field.
    /// </summary>
    internal bool skipLicenseCheck;
    /// <summary>
    /// Starts true. The Royal Mail and Singapore Post branches pass it to SetIncludeChecksum. The
    /// KIX branch always passes false instead.
    /// </summary>
    bool postalChecksum = true;
    /// <summary>
    /// Starts true. Setters in this class only ever assign true. Render neither reads nor resets
    /// it, so it stays true until some caller assigns false.
    /// </summary>
    bool layoutPending = true;
    /// <summary>
    /// Default symbology. No constructor step changes it, so a fresh instance renders with the Code
    /// 39 branch.
    /// </summary>
    Symbology symbology = Symbology.Code39;
    /// <summary>
    /// Render copies this into a local before the switch. The VIN Code 39 branch turns only that
    /// local copy off, leaving this stored value as the user set it.
    /// </summary>
    bool displayChecksum = true;
    bool extendedEncoding = true;
    double eanUpcSpacing = 0.15;
    double supplementSeparation = 0.15;
    /// <summary>
    /// Passed to SetText by the EAN-13, EAN-8, UPC-A and UPC-E branches. It is initialised from the
    /// same resource id that ToEanVelocity uses as its prefix.
    /// </summary>
    string supplementCode = ResourceStrings.GetString(2108218394);
    Pdf417ErrorCorrection pdf417ErrorCorrection = Pdf417ErrorCorrection.Level2;
    QRCodeErrorCorrectionLevel qrCodeErrorCorrection = QRCodeErrorCorrectionLevel.M;
    string qrCodeEncodingName = ResourceStrings.GetString(2108214064);
    int horizontalBarsCount = 10;
    double qrCodeModuleSize = 0.0417;
    double dataMatrixModuleSize = 0.0417;
    double aztecModuleSize = 0.0417;
    double pharmacodeThinBarWidth = 0.0208;
    double pharmacodeThickBarWidth = 0.0625;
    double pharmacodeBarSpacing = 0.0417;
    /// <summary>
    /// The AztecCode branch passes aztecErrorCorrection and aztecCodeSize unchanged to
    /// SetErrorCorrection and SetSize. The HIBC and GS1 Aztec branches pass the error correction
    /// but never call SetSize, so the size value is ignored for them.
    /// </summary>
    int aztecErrorCorrection = 23;
    int aztecCodeSize = -1;
    string fileId = ResourceStrings.GetString(2108215238);
    string pdf417EncodingName = ResourceStrings.GetString(2108214064);
    bool hibcAddCheckChar = true;
    Margin quietZone = new Margin(0d);
    /// <summary>
    /// RenderLicense writes noticeColor, noticeFontName and, when it is below 8, noticeFontSize
    /// directly, bypassing the property setters.
    /// </summary>
    Color noticeColor = Color.Black;
    string noticeFontName = ResourceStrings.GetString(2108200526);
    double noticeFontSize = 8d;
    string noticeText = string.Empty;
    /// <summary>
    /// Kept even and between 2 and 22 by its setter. It is used only by the GS1 DataBar Expanded
    /// Stacked branch.
    /// </summary>
    int segmentsPerRow = 4;
    /// <summary>
    /// The MaxiCode branch passes the numeric value of maxiCodeMode to the encoder constructor, and
    /// maxiCodeColumns and maxiCodeRows to SetColumns and SetRows.
    /// </summary>
    MaxiCodeModes maxiCodeMode = MaxiCodeModes.Mode4;
    int maxiCodeColumns = 1;
    int maxiCodeRows = 1;
    string aztecEncodingName = ResourceStrings.GetString(2108214064);
    /// <summary>
    /// The three structured-append fields are passed together to SetSymbolCount, SetSymbolIndex and
    /// SetFileId by most Data Matrix based branches. DIN SPEC and Mailmark Data Matrix do not pass
    /// them.
    /// </summary>
    int structuredAppendIndex = 1;
    int structuredAppendCount = 1;
    string structuredAppendFileId = ResourceStrings.GetString(2108223460);
    /// <summary>
    /// Comma-separated numbers in Unit. The MICR branch parses each item with the invariant culture
    /// and converts it to inches.
    /// </summary>
    string micrBarWidths = string.Empty;
    string micrSpaceWidths = string.Empty;
    /// <summary>
    /// Output of Render: whatever the chosen encoder returns from GetCustomText.
    /// </summary>
    internal string customText = string.Empty;
    /// <summary>
    /// If licenseOwner is empty when RenderLicense runs, licenseOwner and licenseKey are both
    /// loaded from application settings.
    /// </summary>
    internal string licenseOwner = string.Empty;
    internal string licenseKey = string.Empty;
    string dataMatrixEncodingName = ResourceStrings.GetString(2108214064);
    string captionFormat = string.Empty;
    string dataTextFormat = string.Empty;
    /// <summary>
    /// These remember, for the caption and for the data text, the text before formatting and the
    /// result of the last formatting. Render compares against them to tell whether Code or DataText
    /// was changed since it last formatted them.
    /// </summary>
    string unformattedCaption, formattedCaption, unformattedDataText, formattedDataText;
    string hanXinEncodingName = ResourceStrings.GetString(2108214064);
    double hanXinModuleSize = 0.0417;
    /// <summary>
    /// Replaced on each Render. It is set to null on entry and to the encoder's GetProperties
    /// result only when rendering succeeds.
    /// </summary>
    Hashtable extras = new Hashtable();
    string logoSource = string.Empty;
    string logoAlternateText = string.Empty;
    int logoSizePercent = 20;
    int logoOpacity = 100;
    bool logoVisible = true;
    double dotCodeModuleSize = 0.0417;
    string dotCodeEncodingName = string.Empty;
    Pharmacode2DTriggerMark pharmacode2DTriggerMark = Pharmacode2DTriggerMark.Left;
    Pharmacode2DColorFields pharmacode2DColorFields = Pharmacode2DColorFields.Standard;
    /// <summary>
    /// The Pharmacode2D branch copies these eight values in order into CellColorIndexes slots 0 to
    /// 7.
    /// </summary>
    int pharmacode2DColor1 = -10576834;
    int pharmacode2DColor2 = -4702169;
    int pharmacode2DColor3 = -11961661;
    int pharmacode2DColor4 = -988412;
    int pharmacode2DColor5 = -14146700;
    int pharmacode2DColor6 = -6765919;
    int pharmacode2DColor7 = -3440612;
    int pharmacode2DColor8 = -8769928;
    /// <summary>
    /// The ChannelCode branch assigns this to the encoder's ModuleCount.
    /// </summary>
    int channelCodeChannels = 8;
    double jabCodeModuleSize = 0.0417;
    /// <summary>
    /// The JABCode branch passes jabCodeColors to SetColorCount and jabCodeSymbolCount to
    /// SetSymbolCount. The three JAB strings go to SetEncodingName, SetSymbolVersions and
    /// SetSymbolPositions.
    /// </summary>
    int jabCodeColors = 8;
    int jabCodeSymbolCount = 1;
    string jabCodeEncodingName = string.Empty;
    string jabCodeSymbolPositions = string.Empty;
    string jabCodeSymbolVersions = string.Empty;
    /// <summary>
    /// The TLC39 branch passes tlc39NarrowBarWidth to SetNarrowWidth and tlc39BarHeight to
    /// SetWideWidth, each converted to inches.
    /// </summary>
    double tlc39NarrowBarWidth = 0.010416666666666666;
    double tlc39BarHeight = 0.03125;
    double ultracodeModuleSize = 0.0417;
    /// <summary>
    /// The Ultracode branch passes the numeric value of this enum plus one, not the enum itself.
    /// </summary>
    UltracodeErrorCorrection ultracodeErrorCorrection = UltracodeErrorCorrection.Level2;
    /// <summary>
    /// Render writes it through RenderLicense's out parameter. It is true only until the first
    /// Render, because every later call overwrites it.
    /// </summary>
    internal bool licenseResult = true;

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Sets the defaults that the field initialisers leave out. Colors go through properties whose
    /// setters only store. Unit is left at default(BarcodeUnit), so the numeric defaults here are
    /// read in that unit. No assignment here sets LayoutPending, which is already true from its
    /// initialiser.
    /// </summary>
    public BarcodeSettings()
    {
        this.dataText = string.Empty;
        this.ForeColor = Color.Black;
        this.TextColor = Color.Black;
        // This is not the width that Render passes to SetModuleWidth; that width comes from
        // narrowBarWidth.
        this.moduleWidth = 8d;
        this.barHeight = 0.2;
        this.postnetTallBarHeight = 0.2;
        this.postnetShortBarHeight = 0.1;
        this.narrowBarWidth = 0.010416666666666666;
        // Passed to SetWideRatio as a plain ratio; it is not a length.
        this.resolutionDpi = 2d;
        this.rotation = Rotate.None;
        // Code reads this field. It is the text most branches encode.
        this.captionText = ResourceStrings.GetString(2108200538);
        this.margin = 0.1;
        this.showCheckDigit = false;
        this.fontItalic = false;
        this.fontStrikeout = false;
        this.fontUnderline = false;
        // Uses the same resource id as the noticeFontName initialiser.
        this.fontName = ResourceStrings.GetString(2108200526);
        this.showChecksum = true;
        this.aboveAlignment = Alignment.AboveCenter;
        this.belowAlignment = Alignment.BelowCenter;
        this.textOffset = 0d;
        this.BorderColor = Color.Black;
        // Many branches pass ShowBorder2 to SetIsDrawn, so this default decides drawing for them
        // unless a branch forces true or false.
        this.showBorder = true;
        this.left = 0d;
        this.top = 0d;
        this.scaleX = 1d;
        this.scaleY = 1d;
        this.BackColor = Color.White;
        this.showText = true;
        this.barcodeHeight = 0.25;
        this.autoFit = false;
        // Stored default; Render itself does not read autoSize.
        this.autoSize = true;
        this.postalBarWidth = 0.0313;
        this.postalAscenderHeight = 0.08;
        this.postalTrackerHeight = 0.0208;
        this.bearerBarStyle = BearerBarStyle.None;
        this.bearerBarWidth = 0.05;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The getter never returns null. It creates an empty collection on first access, and again
    /// after null has been assigned, including when an encoder's GetBarCollection returns null.
    /// </summary>
    internal BarCollection Bars
    {
        get
        {
            if (this.bars == null)
                this.bars = new BarCollection();
            return this.bars;
        }
        set { this.bars = value; }
    }

    /// <summary>
    /// Setters throughout the class set this whenever a layout-relevant value changes. Nothing in
    /// the class reads it or sets it back to false.
    /// </summary>
    public bool LayoutPending
    {
        get { return this.layoutPending; }
        set { this.layoutPending = value; }
    }

    /// <summary>
    /// Changing Unit does not set LayoutPending, although Render converts every length with it on
    /// the next call.
    /// </summary>
    public BarcodeUnit Unit
    {
        get { return this.unit; }
        set { this.unit = value; }
    }

    /// <summary>
    /// Not guarded by an equality check, so assigning the same value again still sets
    /// LayoutPending.
    /// </summary>
    public Margin QuietZone
    {
        get { return this.quietZone; }
        set { this.quietZone = value; this.LayoutPending = true; }
    }

    /// <summary>
    /// Stored in the scale field. After the switch it is converted to inches and passed to
    /// SetBarSpacing.
    /// </summary>
    public double Scale2
    {
        get { return this.scale; }
        // The equality guard means assigning the same value does not raise LayoutPending.
        set { if (this.scale != value) { this.scale = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetEncodingName by the AztecCode, HIBC LIC Aztec, HIBC PAS Aztec and GS1 Aztec
    /// branches.
    /// </summary>
    public string AztecEncodingName
    {
        get { return this.aztecEncodingName; }
        set { if (this.aztecEncodingName != value) { this.aztecEncodingName = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Read only by the MSI branch, which sets it on the encoder after SetValueText.
    /// </summary>
    public MsiChecksum MsiChecksum
    {
        get { return this.msiChecksum; }
        set { if (this.msiChecksum != value) { this.msiChecksum = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// No LayoutPending here. Render may also overwrite dataText, first with license text from
    /// RenderLicense and then with the DataTextFormat result.
    /// </summary>
    public string DataText
    {
        get { return this.dataText; }
        set { this.dataText = value; }
    }

    /// <summary>
    /// The value most branches give to SetValueText. String inequality compares contents, so
    /// changing from null to an empty string counts as a change and sets LayoutPending.
    /// </summary>
    public string Code
    {
        get { return this.captionText; }
        set { if (this.captionText != value) { this.captionText = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// None of the color setters set LayoutPending; they only store the value.
    /// </summary>
    public Color ForeColor
    {
        get { return this.foreColor; }
        set { this.foreColor = value; }
    }

    public Color BackColor
    {
        get { return this.backColor; }
        set { this.backColor = value; }
    }

    public Color TextColor
    {
        get { return this.textColor; }
        set { this.textColor = value; }
    }

    public double ModuleWidth
    {
        get { return this.moduleWidth; }
        set { this.moduleWidth = value; }
    }

    /// <summary>
    /// Used in most linear branches as the value for SetNarrowBar, with twice BearerBarWidth added
    /// when bearer bars are active.
    /// </summary>
    public double BarHeight
    {
        get { return this.barHeight; }
        set { if (this.barHeight != value) { this.barHeight = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleWidth by most linear branches.
    /// </summary>
    public double NarrowBarWidth
    {
        get { return this.narrowBarWidth; }
        set { if (this.narrowBarWidth != value) { this.narrowBarWidth = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Render hands this to SetWideRatio without converting it from Unit.
    /// </summary>
    public double ResolutionDpi
    {
        get { return this.resolutionDpi; }
        set { if (this.resolutionDpi != value) { this.resolutionDpi = value; this.LayoutPending = true; } }
    }

    public bool ShowCheckDigit
    {
        get { return this.showCheckDigit; }
        set { this.showCheckDigit = value; }
    }

    public bool FontItalic
    {
        get { return this.fontItalic; }
        set { this.fontItalic = value; }
    }

    public bool FontStrikeout
    {
        get { return this.fontStrikeout; }
        set { this.fontStrikeout = value; }
    }

    public bool FontUnderline
    {
        get { return this.fontUnderline; }
        set { this.fontUnderline = value; }
    }

    public string FontName
    {
        get { return this.fontName; }
        set { this.fontName = value; }
    }

    public Rotate Rotation
    {
        get { return this.rotation; }
        set { this.rotation = value; }
    }

    /// <summary>
    /// No equality guard, so every assignment sets LayoutPending. Render turns it into
    /// marginInches.
    /// </summary>
    public double Margin
    {
        get { return this.margin; }
        set { this.margin = value; this.LayoutPending = true; }
    }

    /// <summary>
    /// Render reads this for every symbology, but setting it does not set LayoutPending.
    /// </summary>
    public bool ShowChecksum
    {
        get { return this.showChecksum; }
        set { this.showChecksum = value; }
    }

    /// <summary>
    /// If the new value equals the current below alignment, SwapAlignments moves the below side to
    /// the mirror of the new value first. Example: with below at BelowLeft, setting above to
    /// BelowLeft leaves below as AboveLeft and above as BelowLeft.
    /// </summary>
    public Alignment AboveAlignment
    {
        get { return this.aboveAlignment; }
        set
        {
            // The resource key tells SwapAlignments that the above side is the one being set.
            if (value == this.belowAlignment)
                this.SwapAlignments(value, ResourceStrings.GetString(2108200619));
            // On the swap path this repeats what SwapAlignments already stored. Otherwise it is
            // the only store. No branch sets LayoutPending.
            this.aboveAlignment = value;
        }
    }

    /// <summary>
    /// Mirror of AboveAlignment. Example: with above at AboveCenter, setting below to AboveCenter
    /// leaves above as BelowCenter and below as AboveCenter.
    /// </summary>
    public Alignment BelowAlignment
    {
        get { return this.belowAlignment; }
        set
        {
            // The resource key differs from the one AboveAlignment uses, which sends
            // SwapAlignments to its below-side branch.
            if (value == this.aboveAlignment)
                this.SwapAlignments(value, ResourceStrings.GetString(2108200630));
            this.belowAlignment = value;
        }
    }

    public double TextOffset
    {
        get { return this.textOffset; }
        set { this.textOffset = value; }
    }

    public Color BorderColor
    {
        get { return this.borderColor; }
        set { this.borderColor = value; }
    }

    /// <summary>
    /// Most linear branches pass this to SetIsDrawn. Several branches override it: HIBC 39, VIN
    /// Code 39, the USPS labels, KIX, Identcode, Leitcode, ITF-14 and DHL AWB force true or false.
    /// </summary>
    public bool ShowBorder2
    {
        get { return this.showBorder; }
        set { if (this.showBorder != value) { this.showBorder = value; this.LayoutPending = true; } }
    }

    public double Left
    {
        get { return this.left; }
        set { this.left = value; }
    }

    public double Top
    {
        get { return this.top; }
        set { this.top = value; }
    }

    public double ScaleX
    {
        get { return this.scaleX; }
        set { this.scaleX = value; }
    }

    public double ScaleY
    {
        get { return this.scaleY; }
        set { this.scaleY = value; }
    }

    /// <summary>
    /// Planet and Postnet convert this to inches and pass it to SetWideAndNarrowBars.
    /// </summary>
    public double PostnetTallBarHeight
    {
        get { return this.postnetTallBarHeight; }
        set { if (this.postnetTallBarHeight != value) { this.postnetTallBarHeight = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Planet and Postnet convert this to inches and pass it to SetMinorBarWidth.
    /// </summary>
    public double PostnetShortBarHeight
    {
        get { return this.postnetShortBarHeight; }
        set { if (this.postnetShortBarHeight != value) { this.postnetShortBarHeight = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Turning text on also forces BelowAlignment to BelowCenter. That can swap AboveAlignment to
    /// AboveCenter if it was BelowCenter. Render passes this flag to SetFitToWidth.
    /// </summary>
    public bool ShowText2
    {
        get { return this.showText; }
        set
        {
            if (this.showText != value)
            {
                this.showText = value;
                // This only happens on a change from false to true; turning text off leaves both
                // alignments as they are.
                if (value)
                    this.BelowAlignment = Alignment.BelowCenter;
                this.LayoutPending = true;
            }
        }
    }

    /// <summary>
    /// Passed as inches to SetBarHeight for every symbology, separately from the BarHeight value
    /// most linear branches give to SetNarrowBar.
    /// </summary>
    public double BarcodeHeight
    {
        get { return this.barcodeHeight; }
        set { if (this.barcodeHeight != value) { this.barcodeHeight = value; this.LayoutPending = true; } }
    }

    public bool AutoFit
    {
        get { return this.autoFit; }
        set { this.autoFit = value; }
    }

    public bool AutoSize
    {
        get { return this.autoSize; }
        set { if (this.autoSize != value) { this.autoSize = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// None turns bearer bars off everywhere. Frame also adds BearerBarWidth to marginInches in the
    /// branches that handle bearer bars.
    /// </summary>
    public BearerBarStyle BearerBarStyle
    {
        get { return this.bearerBarStyle; }
        set { if (this.bearerBarStyle != value) { this.bearerBarStyle = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Bearer bars need a value above zero. Render itself assigns 0 through this property for the
    /// GS1-128 composite symbologies, and that value stays after the render.
    /// </summary>
    public double BearerBarWidth
    {
        get { return this.bearerBarWidth; }
        set { if (this.bearerBarWidth != value) { this.bearerBarWidth = value; this.LayoutPending = true; } }
    }

    public bool AddChecksum
    {
        get { return this.addChecksum; }
        set { this.addChecksum = value; }
    }

    /// <summary>
    /// Codabar only; CodabarStartChar is passed to the encoder's SetStartChar.
    /// </summary>
    public CodabarStartStopChar CodabarStartChar
    {
        get { return this.codabarStartChar; }
        set { if (this.codabarStartChar != value) { this.codabarStartChar = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Codabar only; CodabarStopChar is passed to the encoder's SetStopChar.
    /// </summary>
    public CodabarStartStopChar CodabarStopChar
    {
        get { return this.codabarStopChar; }
        set { if (this.codabarStopChar != value) { this.codabarStopChar = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Render never changes the stored value. The VIN Code 39 branch overrides only a local copy
    /// for that one render.
    /// </summary>
    public bool DisplayChecksum
    {
        get { return this.displayChecksum; }
        set { if (this.displayChecksum != value) { this.displayChecksum = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetCodeSet by the plain Code 128, ISBT 128, HIBC LIC/PAS 128 and DPD branches.
    /// Swiss Post Parcel, USPS PIC Code 128, the Australia Post eParcel symbology and Deutsche Post
    /// BZL never receive it.
    /// </summary>
    public Code128 Code128CharSet
    {
        get { return this.code128CharSet; }
        set { if (this.code128CharSet != value) { this.code128CharSet = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Chooses the switch case in Render. In RenderLicense it also decides, through
    /// IsLicensedSymbology, which set of pattern tables is used.
    /// </summary>
    public Symbology Symbology
    {
        get { return this.symbology; }
        set { if (this.symbology != value) { this.symbology = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Code 16K only.
    /// </summary>
    public Code16k Code16kMode
    {
        get { return this.code16kMode; }
        set { if (this.code16kMode != value) { this.code16kMode = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used by plain Code 39 and by Code 93. HIBC 39 forces extended mode on, VIN Code 39 forces it
    /// off, and the Danish and French postal variants never set it.
    /// </summary>
    public bool ExtendedEncoding
    {
        get { return this.extendedEncoding; }
        set { if (this.extendedEncoding != value) { this.extendedEncoding = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleSize by every Aztec based branch.
    /// </summary>
    public double AztecModuleSize
    {
        get { return this.aztecModuleSize; }
        set { if (this.aztecModuleSize != value) { this.aztecModuleSize = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleSize by the Data Matrix based branches.
    /// </summary>
    public double DataMatrixModuleSize
    {
        get { return this.dataMatrixModuleSize; }
        set { if (this.dataMatrixModuleSize != value) { this.dataMatrixModuleSize = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleSize by all QR and Micro QR variants, including
    /// the HIBC, GS1, EPC and DIN SPEC ones.
    /// </summary>
    public double QRCodeModuleSize
    {
        get { return this.qrCodeModuleSize; }
        set { if (this.qrCodeModuleSize != value) { this.qrCodeModuleSize = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used by the Data Matrix family and the HIBC/ISBT/DIN Data Matrix variants. The HIBC QR
    /// branches also take this, not QRCodeProcessTilde, for SetProcessEscapes.
    /// </summary>
    public bool ProcessTilde
    {
        get { return this.processTilde; }
        set { if (this.processTilde != value) { this.processTilde = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetFormat by every Data Matrix based branch, including Mailmark CMDM.
    /// </summary>
    public DataMatrixFormat DataMatrixFormat
    {
        get { return this.dataMatrixFormat; }
        set { if (this.dataMatrixFormat != value) { this.dataMatrixFormat = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Semacode ignores this and always passes DataMatrixEncoding.Text. Mailmark CMDM does not call
    /// SetEncoding.
    /// </summary>
    public DataMatrixEncoding DataMatrixEncoding
    {
        get { return this.dataMatrixEncoding; }
        set { if (this.dataMatrixEncoding != value) { this.dataMatrixEncoding = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// EAN/UPC family only, through SetSupplement.
    /// </summary>
    public Supplement Supplement
    {
        get { return this.supplement; }
        set { if (this.supplement != value) { this.supplement = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetSupplementGap by the EAN/UPC family branches.
    /// </summary>
    public double SupplementSeparation
    {
        get { return this.supplementSeparation; }
        set { if (this.supplementSeparation != value) { this.supplementSeparation = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleSpacing by the EAN/UPC family branches.
    /// </summary>
    public double EanUpcSpacing
    {
        get { return this.eanUpcSpacing; }
        set { if (this.eanUpcSpacing != value) { this.eanUpcSpacing = value; this.LayoutPending = true; } }
    }

    public string SupplementCode
    {
        get { return this.supplementCode; }
        set { if (this.supplementCode != value) { this.supplementCode = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// UPC-E branch only.
    /// </summary>
    public UpcE UpcESystem
    {
        get { return this.upcESystem; }
        set { if (this.upcESystem != value) { this.upcESystem = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetRows for PDF417, Compact PDF417 and Macro PDF417; Micro PDF417 does not use it.
    /// </summary>
    public int Pdf417Rows
    {
        get { return this.pdf417Rows; }
        set { if (this.pdf417Rows != value) { this.pdf417Rows = value; this.LayoutPending = true; } }
    }

    public int Pdf417Columns
    {
        get { return this.pdf417Columns; }
        set { if (this.pdf417Columns != value) { this.pdf417Columns = value; this.LayoutPending = true; } }
    }

    public Pdf417ErrorCorrection Pdf417ErrorCorrection
    {
        get { return this.pdf417ErrorCorrection; }
        set { if (this.pdf417ErrorCorrection != value) { this.pdf417ErrorCorrection = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetCompactionType by both the PDF417 branch and the Micro PDF417 branch.
    /// </summary>
    public Pdf417CompactionType Pdf417CompactionType
    {
        get { return this.pdf417CompactionType; }
        set { if (this.pdf417CompactionType != value) { this.pdf417CompactionType = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The PDF417 branch passes this to SetReverseColors, then overrides it with true for Compact
    /// PDF417.
    /// </summary>
    public bool Pdf417Truncated
    {
        get { return this.pdf417Truncated; }
        set { if (this.pdf417Truncated != value) { this.pdf417Truncated = value; this.LayoutPending = true; } }
    }

    public double PostalAscenderHeight
    {
        get { return this.postalAscenderHeight; }
        set { if (this.postalAscenderHeight != value) { this.postalAscenderHeight = value; this.LayoutPending = true; } }
    }

    public double PostalTrackerHeight
    {
        get { return this.postalTrackerHeight; }
        set { if (this.postalTrackerHeight != value) { this.postalTrackerHeight = value; this.LayoutPending = true; } }
    }

    public double PostalBarWidth
    {
        get { return this.postalBarWidth; }
        set { if (this.postalBarWidth != value) { this.postalBarWidth = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Royal Mail and Singapore Post pass it on; the KIX variant always passes false.
    /// </summary>
    public bool PostalChecksum
    {
        get { return this.postalChecksum; }
        set { if (this.postalChecksum != value) { this.postalChecksum = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Guarded, but it never sets LayoutPending. The EAN/UPC family branches pass it to
    /// SetShowHumanText after the value text is set.
    /// </summary>
    public bool ShowLightMargin
    {
        get { return this.showLightMargin; }
        set { if (this.showLightMargin != value) { this.showLightMargin = value; } }
    }

    /// <summary>
    /// Shared by the QR, Micro QR, rectangular Micro QR, GS1, HIBC, EPC and DIN SPEC QR branches
    /// through SetEncodingMode.
    /// </summary>
    public QRCodeEncoding QRCodeEncoding
    {
        get { return this.qrCodeEncoding; }
        set { if (this.qrCodeEncoding != value) { this.qrCodeEncoding = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Shared by all QR and Micro QR variants through SetErrorCorrectionLevel.
    /// </summary>
    public QRCodeErrorCorrectionLevel QRCodeErrorCorrection
    {
        get { return this.qrCodeErrorCorrection; }
        set { if (this.qrCodeErrorCorrection != value) { this.qrCodeErrorCorrection = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used by the full-size QR variants. Micro QR uses MicroQRCodeVersion and the rectangular
    /// variants use RectMicroQRCodeVersion instead.
    /// </summary>
    public QRCodeVersion QRCodeVersion
    {
        get { return this.qrCodeVersion; }
        set { if (this.qrCodeVersion != value) { this.qrCodeVersion = value; this.LayoutPending = true; } }
    }

    public string QRCodeEncodingName
    {
        get { return this.qrCodeEncodingName; }
        set { if (this.qrCodeEncodingName != value) { this.qrCodeEncodingName = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Read only by the USPS FIM branch. That branch never calls SetValueText, so Code has no
    /// effect on a FIM symbol.
    /// </summary>
    public FIM Fim
    {
        get { return this.fim; }
        set { if (this.fim != value) { this.fim = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Read only by the USPS horizontal bars branch, which also never calls SetValueText.
    /// </summary>
    public int HorizontalBarsCount
    {
        get { return this.horizontalBarsCount; }
        set { if (this.horizontalBarsCount != value) { this.horizontalBarsCount = value; this.LayoutPending = true; } }
    }

    public TelepenEncoding TelepenEncoding
    {
        get { return this.telepenEncoding; }
        set { if (this.telepenEncoding != value) { this.telepenEncoding = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The Pharmacode branch passes its thick width, thin width and bar spacing (converted to
    /// inches) in place of NarrowBarWidth, and does not call SetModuleWidth.
    /// </summary>
    public double PharmacodeThinBarWidth
    {
        get { return this.pharmacodeThinBarWidth; }
        set { if (this.pharmacodeThinBarWidth != value) { this.pharmacodeThinBarWidth = value; this.LayoutPending = true; } }
    }

    public double PharmacodeThickBarWidth
    {
        get { return this.pharmacodeThickBarWidth; }
        set { if (this.pharmacodeThickBarWidth != value) { this.pharmacodeThickBarWidth = value; this.LayoutPending = true; } }
    }

    public double PharmacodeBarSpacing
    {
        get { return this.pharmacodeBarSpacing; }
        set { if (this.pharmacodeBarSpacing != value) { this.pharmacodeBarSpacing = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetFormat by every Aztec based branch.
    /// </summary>
    public AztecCodeFormat AztecCodeFormat
    {
        get { return this.aztecCodeFormat; }
        set { if (this.aztecCodeFormat != value) { this.aztecCodeFormat = value; this.LayoutPending = true; } }
    }

    public int AztecErrorCorrection
    {
        get { return this.aztecErrorCorrection; }
        set { if (this.aztecErrorCorrection != value) { this.aztecErrorCorrection = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Reaches an encoder only in the plain AztecCode branch, through SetSize.
    /// </summary>
    public int AztecCodeSize
    {
        get { return this.aztecCodeSize; }
        set { if (this.aztecCodeSize != value) { this.aztecCodeSize = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used only by Macro PDF417 and Micro PDF417, through SetSegmentIndex.
    /// </summary>
    public int SegmentIndex
    {
        get { return this.segmentIndex; }
        set { if (this.segmentIndex != value) { this.segmentIndex = value; this.LayoutPending = true; } }
    }

    public int SegmentCount
    {
        get { return this.segmentCount; }
        set { if (this.segmentCount != value) { this.segmentCount = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Macro PDF417 and Micro PDF417 pass it to SetFileIdentifier.
    /// </summary>
    public string FileId
    {
        get { return this.fileId; }
        set { if (this.fileId != value) { this.fileId = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Read only by the PDF417, Compact PDF417 and Macro PDF417 branch.
    /// </summary>
    public double AspectRatio
    {
        get { return this.aspectRatio; }
        set { if (this.aspectRatio != value) { this.aspectRatio = value; this.LayoutPending = true; } }
    }

    public MicroPdf417Version MicroPdf417Version
    {
        get { return this.microPdf417Version; }
        set { if (this.microPdf417Version != value) { this.microPdf417Version = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetDataStructure by the ISBT 128 and ISBT 128 Data Matrix branches.
    /// </summary>
    public Isbt128DataStructure Isbt128DataStructure
    {
        get { return this.isbt128DataStructure; }
        set { if (this.isbt128DataStructure != value) { this.isbt128DataStructure = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Each HIBC branch passes this through its own setter. Examples: SetUseCheckCharacter for LIC
    /// 128, SetAddCheckDigit for PAS 128, SetAppendCheckCharacter for LIC 39, SetIsEncoded for PAS
    /// 39 and SetShowText for PAS Data Matrix.
    /// </summary>
    public bool HibcAddCheckChar
    {
        get { return this.hibcAddCheckChar; }
        set { if (this.hibcAddCheckChar != value) { this.hibcAddCheckChar = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The notice properties are not read by Render. RenderLicense writes the color and font name
    /// straight into the fields, so values set here can be replaced during Render.
    /// </summary>
    public Color NoticeColor
    {
        get { return this.noticeColor; }
        set { this.noticeColor = value; }
    }

    public bool NoticeBold
    {
        get { return this.noticeBold; }
        set { this.noticeBold = value; }
    }

    public bool NoticeItalic
    {
        get { return this.noticeItalic; }
        set { this.noticeItalic = value; }
    }

    public bool NoticeStrikeout
    {
        get { return this.noticeStrikeout; }
        set { this.noticeStrikeout = value; }
    }

    public bool NoticeUnderline
    {
        get { return this.noticeUnderline; }
        set { this.noticeUnderline = value; }
    }

    public string NoticeFontName
    {
        get { return this.noticeFontName; }
        set { this.noticeFontName = value; }
    }

    public double NoticeFontSize
    {
        get { return this.noticeFontSize; }
        set { this.noticeFontSize = value; }
    }

    public string NoticeText
    {
        get { return this.noticeText; }
        set { this.noticeText = value; }
    }

    /// <summary>
    /// Values that are not even or fall outside 2 to 22 are stored as 4. Example: 6 is stored as 6,
    /// while 5, 0 or 24 all store 4.
    /// </summary>
    public int SegmentsPerRow
    {
        get { return this.segmentsPerRow; }
        set
        {
            if (this.segmentsPerRow != value)
            {
                // The fallback still raises LayoutPending, because the stored value may have
                // changed.
                if (value >= 2 && value <= 22 && value % 2 == 0)
                    this.segmentsPerRow = value;
                else
                    this.segmentsPerRow = 4;
                this.LayoutPending = true;
            }
        }
    }

    /// <summary>
    /// Only the MaxiCode branch uses it, giving its numeric value to the encoder's constructor.
    /// </summary>
    public MaxiCodeModes MaxiCodeMode
    {
        get { return this.maxiCodeMode; }
        set { if (this.maxiCodeMode != value) { this.maxiCodeMode = value; this.LayoutPending = true; } }
    }

    public bool MaxiCodeProcessTilde
    {
        get { return this.maxiCodeProcessTilde; }
        set { if (this.maxiCodeProcessTilde != value) { this.maxiCodeProcessTilde = value; this.LayoutPending = true; } }
    }

    public int MaxiCodeColumns
    {
        get { return this.maxiCodeColumns; }
        set { if (this.maxiCodeColumns != value) { this.maxiCodeColumns = value; this.LayoutPending = true; } }
    }

    public int MaxiCodeRows
    {
        get { return this.maxiCodeRows; }
        set { if (this.maxiCodeRows != value) { this.maxiCodeRows = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used only by the Micro QR branch.
    /// </summary>
    public MicroQRCodeVersion MicroQRCodeVersion
    {
        get { return this.microQRCodeVersion; }
        set { if (this.microQRCodeVersion != value) { this.microQRCodeVersion = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Shared by the PDF417 and Micro PDF417 branches through SetEncodingName.
    /// </summary>
    public string Pdf417EncodingName
    {
        get { return this.pdf417EncodingName; }
        set { if (this.pdf417EncodingName != value) { this.pdf417EncodingName = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Data Matrix based branches pass it to SetSymbolIndex. The QR and Aztec branches have no
    /// structured-append settings here.
    /// </summary>
    public int StructuredAppendIndex
    {
        get { return this.structuredAppendIndex; }
        set { if (this.structuredAppendIndex != value) { this.structuredAppendIndex = value; this.LayoutPending = true; } }
    }

    public int StructuredAppendCount
    {
        get { return this.structuredAppendCount; }
        set { if (this.structuredAppendCount != value) { this.structuredAppendCount = value; this.LayoutPending = true; } }
    }

    public string StructuredAppendFileId
    {
        get { return this.structuredAppendFileId; }
        set { if (this.structuredAppendFileId != value) { this.structuredAppendFileId = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Comma-separated widths; see the MICR branch of Render for how they are parsed.
    /// </summary>
    public string MicrBarWidths
    {
        get { return this.micrBarWidths; }
        set { if (this.micrBarWidths != value) { this.micrBarWidths = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Given to the MICR encoder through SetNarrowBar.
    /// </summary>
    public double MicrQuietZone
    {
        get { return this.micrQuietZone; }
        set { if (this.micrQuietZone != value) { this.micrQuietZone = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Comma-separated widths for the space list, parsed like MicrBarWidths.
    /// </summary>
    public string MicrSpaceWidths
    {
        get { return this.micrSpaceWidths; }
        set { if (this.micrSpaceWidths != value) { this.micrSpaceWidths = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetProcessEscapes by the QR, Micro QR, rectangular Micro QR, EPC and DIN SPEC QR
    /// branches. GS1 QR and the HIBC QR branches do not use it.
    /// </summary>
    public bool QRCodeProcessTilde
    {
        get { return this.qrCodeProcessTilde; }
        set { if (this.qrCodeProcessTilde != value) { this.qrCodeProcessTilde = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used by plain AztecCode and the HIBC Aztec branches. GS1 Aztec does not use it.
    /// </summary>
    public bool AztecProcessTilde
    {
        get { return this.aztecProcessTilde; }
        set { if (this.aztecProcessTilde != value) { this.aztecProcessTilde = value; this.LayoutPending = true; } }
    }

    public string DataMatrixEncodingName
    {
        get { return this.dataMatrixEncodingName; }
        set { if (this.dataMatrixEncodingName != value) { this.dataMatrixEncodingName = value; this.LayoutPending = true; } }
    }

    public TextRenderingHint TextRenderingHint
    {
        get { return this.textRenderingHint; }
        set { this.textRenderingHint = value; }
    }

    /// <summary>
    /// Read by the EAN/UPC family and add-on branches, but setting it does not set LayoutPending.
    /// </summary>
    public bool AllowCorrection
    {
        get { return this.allowCorrection; }
        set { this.allowCorrection = value; }
    }

    /// <summary>
    /// A composite format string applied to the caption with one argument, {0}, during Render, not
    /// at assignment. Clearing it turns formatting off, but captionText keeps the last formatted
    /// text.
    /// </summary>
    public string CaptionFormat
    {
        get { return this.captionFormat; }
        set { this.captionFormat = value; }
    }

    /// <summary>
    /// Applied to DataText in the same way as CaptionFormat, after RenderLicense has run.
    /// </summary>
    public string DataTextFormat
    {
        get { return this.dataTextFormat; }
        set { this.dataTextFormat = value; }
    }

    public bool HibcStructured
    {
        get { return this.hibcStructured; }
        set { if (this.hibcStructured != value) { this.hibcStructured = value; this.LayoutPending = true; } }
    }

    public bool HanXinProcessTilde
    {
        get { return this.hanXinProcessTilde; }
        set { if (this.hanXinProcessTilde != value) { this.hanXinProcessTilde = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetEncodingMode by the Han Xin branch.
    /// </summary>
    public HanXinCodeEncoding HanXinCodeEncoding
    {
        get { return this.hanXinCodeEncoding; }
        set { if (this.hanXinCodeEncoding != value) { this.hanXinCodeEncoding = value; this.LayoutPending = true; } }
    }

    public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
    {
        get { return this.hanXinCodeErrorCorrectionLevel; }
        set { if (this.hanXinCodeErrorCorrectionLevel != value) { this.hanXinCodeErrorCorrectionLevel = value; this.LayoutPending = true; } }
    }

    public HanXinCodeVersion HanXinCodeVersion
    {
        get { return this.hanXinCodeVersion; }
        set { if (this.hanXinCodeVersion != value) { this.hanXinCodeVersion = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The Han Xin branch passes this to SetText, not to a method named for encodings.
    /// </summary>
    public string HanXinEncodingName
    {
        get { return this.hanXinEncodingName; }
        set { if (this.hanXinEncodingName != value) { this.hanXinEncodingName = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleSize by the Han Xin branch.
    /// </summary>
    public double HanXinModuleSize
    {
        get { return this.hanXinModuleSize; }
        set { if (this.hanXinModuleSize != value) { this.hanXinModuleSize = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Used by both the ITF-14 and the DUN-14 ITF branches through SetLeftHMark.
    /// </summary>
    public ItfHmark Itf14LeftHMark
    {
        get { return this.itf14LeftHMark; }
        set { if (this.itf14LeftHMark != value) { this.itf14LeftHMark = value; this.LayoutPending = true; } }
    }

    public ItfHmark Itf14RightHMark
    {
        get { return this.itf14RightHMark; }
        set { if (this.itf14RightHMark != value) { this.itf14RightHMark = value; this.LayoutPending = true; } }
    }

    public bool AlternateMode
    {
        get { return this.alternateMode; }
        set { this.alternateMode = value; }
    }

    /// <summary>
    /// Render sets it to null first and fills it only after the encoder succeeds, so it is null
    /// after any Render that throws.
    /// </summary>
    public Hashtable Extras
    {
        get { return this.extras; }
        set { this.extras = value; }
    }

    public string LogoSource
    {
        get { return this.logoSource; }
        set { this.logoSource = value; }
    }

    public string LogoAlternateText
    {
        get { return this.logoAlternateText; }
        set { this.logoAlternateText = value; }
    }

    public LogoPosition LogoPosition
    {
        get { return this.logoPosition; }
        set { this.logoPosition = value; }
    }

    public int LogoSizePercent
    {
        get { return this.logoSizePercent; }
        set { this.logoSizePercent = value; }
    }

    public int LogoOpacity
    {
        get { return this.logoOpacity; }
        set { this.logoOpacity = value; }
    }

    /// <summary>
    /// The only logo setting that sets LayoutPending; Render reads none of them.
    /// </summary>
    public bool LogoVisible
    {
        get { return this.logoVisible; }
        set { if (this.logoVisible != value) { this.logoVisible = value; this.LayoutPending = true; } }
    }

    public bool Gs1Escapes
    {
        get { return this.gs1Escapes; }
        set { if (this.gs1Escapes != value) { this.gs1Escapes = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The DotCode branch passes DotCodeColumns, DotCodeRows, DotCodeMirror, DotCodeModuleSize and
    /// DotCodeEncodingName to the encoder.
    /// </summary>
    public int DotCodeColumns
    {
        get { return this.dotCodeColumns; }
        set { if (this.dotCodeColumns != value) { this.dotCodeColumns = value; this.LayoutPending = true; } }
    }

    public int DotCodeRows
    {
        get { return this.dotCodeRows; }
        set { if (this.dotCodeRows != value) { this.dotCodeRows = value; this.LayoutPending = true; } }
    }

    public bool DotCodeMirror
    {
        get { return this.dotCodeMirror; }
        set { if (this.dotCodeMirror != value) { this.dotCodeMirror = value; this.LayoutPending = true; } }
    }

    public double DotCodeModuleSize
    {
        get { return this.dotCodeModuleSize; }
        set { if (this.dotCodeModuleSize != value) { this.dotCodeModuleSize = value; this.LayoutPending = true; } }
    }

    public string DotCodeEncodingName
    {
        get { return this.dotCodeEncodingName; }
        set { if (this.dotCodeEncodingName != value) { this.dotCodeEncodingName = value; this.LayoutPending = true; } }
    }

    public DotCodeModuleShape DotCodeModuleShape
    {
        get { return this.dotCodeModuleShape; }
        set { if (this.dotCodeModuleShape != value) { this.dotCodeModuleShape = value; this.LayoutPending = true; } }
    }

    public double DotCodeModuleRatio
    {
        get { return this.dotCodeModuleRatio; }
        set { if (this.dotCodeModuleRatio != value) { this.dotCodeModuleRatio = value; this.LayoutPending = true; } }
    }

    public bool MirrorImage
    {
        get { return this.mirrorImage; }
        set { if (this.mirrorImage != value) { this.mirrorImage = value; this.LayoutPending = true; } }
    }

    public bool InvertColors
    {
        get { return this.invertColors; }
        set { if (this.invertColors != value) { this.invertColors = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Assigned to IsReversed by the Data Matrix based branches, including Mailmark CMDM,
    /// Pharmacode2D and DIN SPEC.
    /// </summary>
    public bool DataMatrixReverse
    {
        get { return this.dataMatrixReverse; }
        set { if (this.dataMatrixReverse != value) { this.dataMatrixReverse = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Pharmacode2D only, assigned to the encoder's TriggerMark.
    /// </summary>
    public Pharmacode2DTriggerMark Pharmacode2DTriggerMark
    {
        get { return this.pharmacode2DTriggerMark; }
        set { if (this.pharmacode2DTriggerMark != value) { this.pharmacode2DTriggerMark = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Pharmacode2D only, assigned to the encoder's ColorFields.
    /// </summary>
    public Pharmacode2DColorFields Pharmacode2DColorFields
    {
        get { return this.pharmacode2DColorFields; }
        set { if (this.pharmacode2DColorFields != value) { this.pharmacode2DColorFields = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor1
    {
        get { return this.pharmacode2DColor1; }
        set { if (this.pharmacode2DColor1 != value) { this.pharmacode2DColor1 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor2
    {
        get { return this.pharmacode2DColor2; }
        set { if (this.pharmacode2DColor2 != value) { this.pharmacode2DColor2 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor3
    {
        get { return this.pharmacode2DColor3; }
        set { if (this.pharmacode2DColor3 != value) { this.pharmacode2DColor3 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor4
    {
        get { return this.pharmacode2DColor4; }
        set { if (this.pharmacode2DColor4 != value) { this.pharmacode2DColor4 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor5
    {
        get { return this.pharmacode2DColor5; }
        set { if (this.pharmacode2DColor5 != value) { this.pharmacode2DColor5 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor6
    {
        get { return this.pharmacode2DColor6; }
        set { if (this.pharmacode2DColor6 != value) { this.pharmacode2DColor6 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor7
    {
        get { return this.pharmacode2DColor7; }
        set { if (this.pharmacode2DColor7 != value) { this.pharmacode2DColor7 = value; this.LayoutPending = true; } }
    }

    public int Pharmacode2DColor8
    {
        get { return this.pharmacode2DColor8; }
        set { if (this.pharmacode2DColor8 != value) { this.pharmacode2DColor8 = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The ChannelCode branch assigns it to ModuleCount.
    /// </summary>
    public int ChannelCodeChannels
    {
        get { return this.channelCodeChannels; }
        set { if (this.channelCodeChannels != value) { this.channelCodeChannels = value; this.LayoutPending = true; } }
    }

    public double JabCodeModuleSize
    {
        get { return this.jabCodeModuleSize; }
        set { if (this.jabCodeModuleSize != value) { this.jabCodeModuleSize = value; this.LayoutPending = true; } }
    }

    public int JabCodeColors
    {
        get { return this.jabCodeColors; }
        set { if (this.jabCodeColors != value) { this.jabCodeColors = value; this.LayoutPending = true; } }
    }

    public int JabCodeSymbolCount
    {
        get { return this.jabCodeSymbolCount; }
        set { if (this.jabCodeSymbolCount != value) { this.jabCodeSymbolCount = value; this.LayoutPending = true; } }
    }

    public string JabCodeEncodingName
    {
        get { return this.jabCodeEncodingName; }
        set { if (this.jabCodeEncodingName != value) { this.jabCodeEncodingName = value; this.LayoutPending = true; } }
    }

    public string JabCodeSymbolPositions
    {
        get { return this.jabCodeSymbolPositions; }
        set { if (this.jabCodeSymbolPositions != value) { this.jabCodeSymbolPositions = value; this.LayoutPending = true; } }
    }

    public string JabCodeSymbolVersions
    {
        get { return this.jabCodeSymbolVersions; }
        set { if (this.jabCodeSymbolVersions != value) { this.jabCodeSymbolVersions = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// The Code 11 branch passes it to AddCheckDigits, but setting it does not set LayoutPending.
    /// </summary>
    public bool Code11TwoCheckDigits
    {
        get { return this.code11TwoCheckDigits; }
        set { this.code11TwoCheckDigits = value; }
    }

    public double Tlc39NarrowBarWidth
    {
        get { return this.tlc39NarrowBarWidth; }
        // Not guarded by an equality check, so every assignment raises LayoutPending.
        set { this.tlc39NarrowBarWidth = value; this.LayoutPending = true; }
    }

    /// <summary>
    /// Like Tlc39NarrowBarWidth, not guarded, so every assignment sets LayoutPending.
    /// </summary>
    public double Tlc39BarHeight
    {
        get { return this.tlc39BarHeight; }
        set { this.tlc39BarHeight = value; this.LayoutPending = true; }
    }

    /// <summary>
    /// Used by the rectangular Micro QR and GS1 rectangular Micro QR branches.
    /// </summary>
    public RectMicroQRCodeVersion RectMicroQRCodeVersion
    {
        get { return this.rectMicroQRCodeVersion; }
        set { if (this.rectMicroQRCodeVersion != value) { this.rectMicroQRCodeVersion = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Converted to inches and passed to SetModuleSize by the Ultracode branch.
    /// </summary>
    public double UltracodeModuleSize
    {
        get { return this.ultracodeModuleSize; }
        set { if (this.ultracodeModuleSize != value) { this.ultracodeModuleSize = value; this.LayoutPending = true; } }
    }

    public UltracodeErrorCorrection UltracodeErrorCorrection
    {
        get { return this.ultracodeErrorCorrection; }
        set { if (this.ultracodeErrorCorrection != value) { this.ultracodeErrorCorrection = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetMask by the QR, GS1 QR, HIBC QR, EPC QR and DIN SPEC QR branches; the Micro QR
    /// variants do not take it.
    /// </summary>
    public QRCodeMask QRCodeMask
    {
        get { return this.qrCodeMask; }
        set { if (this.qrCodeMask != value) { this.qrCodeMask = value; this.LayoutPending = true; } }
    }

    public ArtModuleShape ArtModuleShape
    {
        get { return this.artModuleShape; }
        set { if (this.artModuleShape != value) { this.artModuleShape = value; this.LayoutPending = true; } }
    }

    public ArtFinderShape ArtFinderShape
    {
        get { return this.artFinderShape; }
        set { if (this.artFinderShape != value) { this.artFinderShape = value; this.LayoutPending = true; } }
    }

    // Settings the control hands on (CreateOptions) and the layout and renderer read.

    public bool AntiAlias
    {
        get { return this.antiAlias; }
        set { this.antiAlias = value; }
    }

    public Color BarColor
    {
        get { return this.barColor; }
        set { this.barColor = value; }
    }

    public double BorderWidth
    {
        get { return this.borderWidth; }
        set { if (this.borderWidth != value) { this.borderWidth = value; this.LayoutPending = true; } }
    }

    public double BorderRadius
    {
        get { return this.borderRadius; }
        set { if (this.borderRadius != value) { this.borderRadius = value; this.LayoutPending = true; } }
    }

    public double TopMargin
    {
        get { return this.topMargin; }
        set { if (this.topMargin != value) { this.topMargin = value; this.LayoutPending = true; } }
    }

    public double BottomMargin
    {
        get { return this.bottomMargin; }
        set { if (this.bottomMargin != value) { this.bottomMargin = value; this.LayoutPending = true; } }
    }

    public double Width
    {
        get { return this.width; }
        set { if (this.width != value) { this.width = value; this.LayoutPending = true; } }
    }

    public double Height
    {
        get { return this.height; }
        set { if (this.height != value) { this.height = value; this.LayoutPending = true; } }
    }

    /// <summary>
    /// Passed to SetShowLabel for every symbology after the switch.
    /// </summary>
    public bool DisplayStartStopChar
    {
        get { return this.displayStartStopChar; }
        set { if (this.displayStartStopChar != value) { this.displayStartStopChar = value; this.LayoutPending = true; } }
    }

    public bool MaxiCodeDrawPixelBasedSymbol
    {
        get { return this.maxiCodeDrawPixelBasedSymbol; }
        set { if (this.maxiCodeDrawPixelBasedSymbol != value) { this.maxiCodeDrawPixelBasedSymbol = value; this.LayoutPending = true; } }
    }

    public bool SnapsToDevicePixels
    {
        get { return this.snapsToDevicePixels; }
        set { if (this.snapsToDevicePixels != value) { this.snapsToDevicePixels = value; this.LayoutPending = true; } }
    }

    public bool UseQuietZoneForText
    {
        get { return this.useQuietZoneForText; }
        set { if (this.useQuietZoneForText != value) { this.useQuietZoneForText = value; this.LayoutPending = true; } }
    }

    #endregion

    /// <summary>
    /// Finds the mirror of the alignment, which keeps the left/center/right/justify position but
    /// moves to the other side. It stores the alignment on the side named by key and the mirror on
    /// the other. A value outside the eight listed leaves the mirror at AboveCenter.
    /// </summary>
    private void SwapAlignments(Alignment alignment, string key)
    {
        Alignment opposite = Alignment.AboveCenter;
        switch (alignment)
        {
            case Alignment.AboveCenter:
                opposite = Alignment.BelowCenter;
                break;
            case Alignment.AboveLeft:
                opposite = Alignment.BelowLeft;
                break;
            case Alignment.AboveRight:
                opposite = Alignment.BelowRight;
                break;
            case Alignment.AboveJustify:
                opposite = Alignment.BelowJustify;
                break;
            case Alignment.BelowCenter:
                opposite = Alignment.AboveCenter;
                break;
            case Alignment.BelowLeft:
                opposite = Alignment.AboveLeft;
                break;
            case Alignment.BelowRight:
                opposite = Alignment.AboveRight;
                break;
            case Alignment.BelowJustify:
                opposite = Alignment.AboveJustify;
                break;
        }

        // A key equal to the above-side resource string means AboveAlignment is being set. Any
        // other key is handled as the below side.
        if (key == ResourceStrings.GetString(2108200619))
        {
            this.belowAlignment = opposite;
            this.aboveAlignment = alignment;
            return;
        }

        // Below side being set: the above alignment moves to the mirror so the two stay apart.
        this.aboveAlignment = opposite;
        this.belowAlignment = alignment;
    }

    #region "public functions"

    /// <summary>
    /// Check digit with weights 3 and 1, counted from the rightmost digit. Example "12345": digits
    /// 5, 3 and 1 sum to 9 with weight 3, and 4 and 2 sum to 6. So 27 + 6 = 33, remainder 3, and
    /// the result is 7.
    /// </summary>
    public static int Mod10Checksum(string s)
    {
        // Null or empty input throws a plain Exception. Any non-digit character makes int.Parse
        // throw FormatException.
        if (s != null && s.Length > 0)
        {
            int J, sum1 = 0;
            bool e = true;
            int i = 0;
            // Because the walk starts at the right end, the last digit always takes weight 3
            // whatever the length.
            for (J = s.Length - 1; J >= 0; J--)
            {
                if (e)
                    i += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    sum1 += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                e = !e;
            }
            // The result is how much the weighted sum lacks to reach the next multiple of ten, or
            // 0 when it already is one.
            J = (i * 3 + sum1) % 10;
            if (J != 0)
                J = 10 - J;

            return J;
        }
        else
            throw new Exception();
    }

    /// <summary>
    /// Check digit counted from the left. Characters at even indexes sum with weight 4 and those at
    /// odd indexes with weight 9. Example "12": 1×4 + 2×9 = 22, remainder 2, result 8.
    /// </summary>
    public static int Gs1Mod10Checksum(string s)
    {
        if (s != null && s.Length > 0)
        {
            int J, sum1 = 0;
            bool e = false;
            int i = 0;
            for (J = 0; J < s.Length; J++)
            {
                if (e)
                    i += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    sum1 += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                e = !e;
            }
            // Null or empty input throws like Mod10Checksum; non-digit characters throw
            // FormatException from int.Parse.
            J = (i * 9 + sum1 * 4) % 10;
            if (J != 0)
                J = 10 - J;

            return J;
        }
        else
            throw new Exception();
    }

    /// <summary>
    /// Doubling scheme counted from the left. Characters at even indexes are doubled, with
    /// two-digit products replaced by their digit sum, and odd indexes are added as they are.
    /// Example "79": 7×2 = 14 becomes 5, plus 9 gives 14, result 6.
    /// </summary>
    public static int UpcMod10Checksum(string s)
    {
        if (s != null && s.Length > 0)
        {
            int J, sum1 = 0;
            bool e = false;
            int i = 0;
            int x = 0;
            for (J = 0; J < s.Length; J++)
            {
                if (e)
                    i += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                {
                    x = (int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * 2);
                    // A doubled digit is at most 18, so it splits into exactly two characters.
                    // Example: 8×2 = 16 adds 1 + 6 = 7.
                    if (x > 9)
                        sum1 += (int.Parse(x.ToString().Substring(0, 1)) + int.Parse(x.ToString().Substring(1, 1)));
                    else
                        sum1 += x;
                }
                e = !e;
            }
            J = (i + sum1) % 10;
            if (J != 0)
                J = 10 - J;

            return J;
        }
        else
            throw new Exception();
    }

    /// <summary>
    /// Same weights 1 and 3 as Mod10Checksum, but counted from the left. Results match for even
    /// lengths and can differ for odd ones. Example "123": 1 + 3 = 4 plus 3×2 = 10 gives 0 here,
    /// while Mod10Checksum gives 6.
    /// </summary>
    public static int Mod10Checksum3(string s)
    {
        if (s != null && s.Length > 0)
        {
            int J, sum1 = 0;
            bool e = false;
            int i = 0;
            for (J = 0; J < s.Length; J++)
            {
                if (e)
                    i += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    sum1 += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                e = !e;
            }
            J = (i * 3 + sum1) % 10;
            if (J != 0)
                J = 10 - J;

            return J;
        }
        else
            throw new Exception();
    }

    /// <summary>
    /// Sums odd-index digits times 11 plus even-index digits, then adds the decimal digits of that
    /// total and returns the last digit. There is no complement to ten. Example "123": 2×11 + 4 =
    /// 26, then 2 + 6 = 8, result 8.
    /// </summary>
    public static int Mod10Weighted(string s)
    {
        if (s != null && s.Length > 0)
        {
            int J, sum1 = 0, sum2 = 0;
            bool e = false;
            int i = 0;
            for (J = 0; J < s.Length; J++)
            {
                if (e)
                    i += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    sum1 += int.Parse(s[J].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

                e = !e;
            }
            sum2 = i * 11 + sum1;
            // The total is never negative for digit input, so every character of the string is a
            // digit.
            string ss = sum2.ToString();
            sum2 = 0;
            for (J = 0; J < ss.Length; J++)
                sum2 += int.Parse(ss.Substring(J, 1));
            return sum2 % 10;
        }
        else
            throw new Exception();
    }

    /// <summary>
    /// Thin wrapper over Regex.IsMatch. The pattern matches anywhere in the string unless it is
    /// anchored, and a null input throws ArgumentNullException.
    /// </summary>
    public static bool MatchesPattern(string s, string pattern)
    {
        bool b = Regex.IsMatch(s, pattern);

        return b;
    }

    /// <summary>
    /// Accepts a string whose first two characters equal either of two resource strings. Render
    /// uses it for both JAN-13 and JAN-8.
    /// </summary>
    public static bool IsJan13Valid(string s)
    {
        string f;
        bool t;
        try
        {
            // Null input or fewer than two characters throws here; the catch turns that into
            // false.
            f = s.Substring(0, 2);
            if (f == ResourceStrings.GetString(2108200577))
                t = true;
            else
                t = f == ResourceStrings.GetString(2108200586);
        }
        catch { return false; }

        return t;
    }

    /// <summary>
    /// Checks the first two characters against one resource string; null or shorter input gives
    /// false through the catch.
    /// </summary>
    public static bool IsEan99Valid(string s)
    {
        bool b;

        try
        {
            b = s.Substring(0, 2) == ResourceStrings.GetString(2108200595);
        }
        catch { return false; }

        return b;
    }

    /// <summary>
    /// Null or empty input returns a fixed resource string.
    /// </summary>
    public static string ToEanVelocity(string s)
    {
        if (s == null || s.Length == 0)
            return ResourceStrings.GetString(2108200604);

        // Fewer than six characters are zero-padded to seven. Example: "123" becomes "0000123".
        if (s.Length < 6)
            return s.PadLeft(7, '0');

        // Six or more characters keep only the first six after a resource prefix. Example:
        // "1234567" keeps "123456".
        return ResourceStrings.GetString(2108218394) + s.Substring(0, 6);
    }

    /// <summary>
    /// Null or empty input returns an empty string. Otherwise two resource-defined substrings are
    /// stripped before the length is checked.
    /// </summary>
    public static string ToIsbn(string s)
    {
        if (s == null || s.Length == 0)
            return string.Empty;

        s = s.Replace(ResourceStrings.GetString(2108212417), string.Empty).Replace(ResourceStrings.GetString(2108214441), string.Empty);

        // Exactly ten characters: resource prefix plus the first nine, so the tenth (the ISBN-10
        // check character) is dropped. Any other length is returned stripped but otherwise
        // unchanged.
        if (s.Length == 10)
            return ResourceStrings.GetString(2108200682) + s.Substring(0, 9);
        else
            return s;
    }

    public static string ToIssn(string s)
    {
        if (s == null || s.Length == 0)
            return string.Empty;

        s = s.Replace(ResourceStrings.GetString(2108212417), string.Empty).Replace(ResourceStrings.GetString(2108214441), string.Empty);

        // Exactly eight characters: prefix, the first seven, then a resource suffix; the eighth is
        // dropped. Other lengths pass through.
        if (s.Length == 8)
            return ResourceStrings.GetString(2108200692) + s.Substring(0, 7) + ResourceStrings.GetString(2108219734);
        else
            return s;
    }

    public static string ToIsmn(string s)
    {
        if (s == null || s.Length == 0)
            return string.Empty;

        s = s.Replace(ResourceStrings.GetString(2108212417), string.Empty).Replace(ResourceStrings.GetString(2108214441), string.Empty);

        // Exactly ten characters: prefix plus characters 1 to 8, dropping both the first and the
        // last. Other lengths pass through.
        if (s.Length == 10)
            return ResourceStrings.GetString(2108200702) + s.Substring(1, 8);
        else
            return s;
    }

    /// <summary>
    /// After stripping the same two substrings as the converters, the text must match a resource
    /// pattern before any check digit is compared. Null or empty input gives false.
    /// </summary>
    public static bool IsIsbnValid(string s)
    {
        if (s == null || s.Length == 0)
            return false;

        s = s.Replace(ResourceStrings.GetString(2108212417), string.Empty).Replace(ResourceStrings.GetString(2108214441), string.Empty);

        bool b = Regex.IsMatch(s, ResourceStrings.GetString(2108200649));

        if (b)
        {
            // A ten-character match is checked with Mod11CheckDigit over the first nine. Any other
            // matching length is treated as the 13-character form, with
            // EanUpcBarcode.ComputeCheckDigit over the first twelve compared to index 12.
            if (s.Length == 10)
                b = char.Parse(Mod11CheckDigit(s.Substring(0, 9)).ToString(CultureInfo.InvariantCulture)) == s[9];
            else
                b = char.Parse(EanUpcBarcode.ComputeCheckDigit(s.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == s[12];
        }

        return b;
    }

    /// <summary>
    /// ISBN-10 style check character with weights 10 down to 2. Example "030640615": the weighted
    /// sum is 130, 130 mod 11 is 9, and 11 − 9 gives '2'.
    /// </summary>
    public static char Mod11CheckDigit(string s)
    {
        // Null input, or any length other than nine, throws; non-digit characters throw
        // FormatException from int.Parse.
        if (s != null && s.Length == 9)
        {
            int csum = 0;
            char c = default(char);

            for (int J = 0; J < s.Length; J++)
            {
                c = s[J];
                csum += int.Parse(c.ToString(CultureInfo.InvariantCulture)) * (10 - J);
            }
            int i = csum % 11;

            // A remainder of 0 gives '0' and a remainder of 1 gives 'X' (11 − 1 = 10 does not fit
            // one digit). Otherwise the character is 11 minus the remainder.
            if (i == 0)
                return '0';
            else if (i == 1)
                return 'X';
            else
            {
                i = 11 - i;
                return char.Parse(i.ToString(CultureInfo.InvariantCulture));
            }
        }
        else
            throw new ArgumentNullException();
    }

    /// <summary>
    /// Strips the two resource substrings, requires a resource pattern match, then compares the
    /// recomputed check character with index 7.
    /// </summary>
    public static bool IsIssnValid(string s)
    {
        if (s == null || s.Length == 0)
            return false;

        s = s.Replace(ResourceStrings.GetString(2108212417), string.Empty).Replace(ResourceStrings.GetString(2108214441), string.Empty);

        bool b = Regex.IsMatch(s, ResourceStrings.GetString(2108200237));

        if (b)
            b = char.Parse(IssnCheckDigit(s.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == s[7];

        return b;
    }

    /// <summary>
    /// ISSN style check character with weights 8 down to 2. Example "0317847": the weighted sum is
    /// 120, 120 mod 11 is 10, and 11 − 10 gives '1'.
    /// </summary>
    public static char IssnCheckDigit(string s)
    {
        if (s != null && s.Length == 7)
        {
            int csum = 0;
            char c = default(char);

            for (int J = 0; J < s.Length; J++)
            {
                c = s[J];
                csum += int.Parse(c.ToString(CultureInfo.InvariantCulture)) * (8 - J);
            }
            // Same mapping as Mod11CheckDigit: 0 gives '0', 1 gives 'X', any other remainder r
            // gives 11 − r.
            int i = csum % 11;

            if (i == 0)
                return '0';
            else if (i == 1)
                return 'X';
            else
            {
                i = 11 - i;
                return char.Parse(i.ToString(CultureInfo.InvariantCulture));
            }
        }
        else
            throw new ArgumentNullException();
    }

    /// <summary>
    /// Strips the two resource substrings and requires a resource pattern match before checking the
    /// digit.
    /// </summary>
    public static bool EanIsbnCheckValid(string s)
    {
        if (s == null || s.Length == 0)
            return false;

        s = s.Replace(ResourceStrings.GetString(2108212417), string.Empty).Replace(ResourceStrings.GetString(2108214441), string.Empty);

        bool b = Regex.IsMatch(s, ResourceStrings.GetString(2108200193));

        if (b)
            b = char.Parse(Mod10Checksum(ResourceStrings.GetString(2108214433) + s.Substring(1, 8)).ToString(CultureInfo.InvariantCulture)) == s[9];

        return b;
    }

    /// <summary>
    /// Builds the bar layout. The steps are: license check, reset of per-render state, applying the
    /// format strings, choosing and configuring the encoder for Symbology, then shared settings
    /// and bar generation.
    /// </summary>
    public void Render()
    {
        // The encoder that every branch configures and that the shared settings after the switch
        // are applied to.
        BarcodeSymbology symbol = null;
        // Cleared before anything can throw, so a failing Render leaves Extras null instead of the
        // previous render's table.
        this.Extras = null;

        try
        {
            // Runs first. A valid license can replace dataText, noticeColor and noticeFontName
            // before the format strings below are applied. The result is stored in licenseResult;
            // Render itself does not branch on it.
            this.RenderLicense(this.skipLicenseCheck, out this.licenseResult);

            // Default encoder. It is kept only if Symbology matches no case below.
            symbol = new DelimitedBarcodeBase();

            // Plain converted margin. Only branches that see a Frame bearer style with a positive
            // width widen it later.
            this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin);
            // Both flags are reset so values from an earlier render with another symbology do not
            // carry over.
            this.isEanUpc = false;
            this.drawBearerBars = false;

            // The format is applied to the text as it was before the last Render formatted it, so
            // calling Render again still gives "[x]" for "[{0}]".
            if (!string.IsNullOrEmpty(this.captionFormat))
            {
                // If Code was set to exactly the last formatted text, it counts as unchanged and
                // the old unformatted text is formatted again. The result goes straight into
                // captionText, so formatting never sets LayoutPending.
                if (this.captionText != this.formattedCaption) this.unformattedCaption = this.captionText;
                this.captionText = this.formattedCaption = string.Format(this.captionFormat, this.unformattedCaption);
            }

            if (!string.IsNullOrEmpty(this.dataTextFormat))
            {
                // Runs after RenderLicense. Text that RenderLicense wrote into dataText differs
                // from formattedDataText, so it becomes the new unformatted data text.
                if (this.dataText != this.formattedDataText) this.unformattedDataText = this.dataText;
                this.dataText = this.formattedDataText = string.Format(this.dataTextFormat, this.unformattedDataText);
            }

            // A local copy lets one branch switch checksum display off for this render only.
            bool displayChecksumForRender = this.DisplayChecksum;
            // Each case builds one encoder, sets its symbology-specific options and, in most
            // cases, ends with SetValueText. If a validation throws, Bars and customText keep
            // their previous values, because they are assigned only after the switch.
            switch (this.Symbology)
            {
                case Symbology.Codabar:
                    CodabarEncoder codabar = new CodabarEncoder();
                    symbol = codabar;
                    codabar.SetStartChar(this.CodabarStartChar);
                    codabar.SetStopChar(this.CodabarStopChar);
                    symbol.SetIsDrawn(this.ShowBorder2);
                    // A pattern repeated across the linear branches: BarHeight goes to
                    // SetNarrowBar, ResolutionDpi to SetWideRatio and NarrowBarWidth to
                    // SetModuleWidth. Lengths are converted to inches first.
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Code11:
                    Code11Barcode code11 = new Code11Barcode();
                    symbol = code11;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    // Code 11 also reads Code11TwoCheckDigits here; bearer bars are not handled in
                    // this branch.
                    code11.AddCheckDigits = this.Code11TwoCheckDigits;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Code128:
                case Symbology.SwissPostParcel:
                case Symbology.Isbt128:
                case Symbology.HibcLic128:
                case Symbology.HibcPas128:
                case Symbology.UspsPicCode128:
                case Symbology.AustraliaPostDomesticEParcelBarcode:
                case Symbology.DeutschePostBzl:
                case Symbology.DPDCode:
                    // Created as the plain Code 128 encoder. The branches below replace symbol for
                    // the other symbologies in this case, so c_code128 is configured only when
                    // Symbology is Code128 itself.
                    Code128Barcode c_code128 = new Code128Barcode();
                    symbol = c_code128;

                    if (this.Symbology == Symbology.SwissPostParcel)
                        symbol = new SwissPostParcelBarcode();
                    else if (this.Symbology == Symbology.UspsPicCode128)
                        symbol = new GroupedCode128Barcode();
                    else if (this.Symbology == Symbology.Isbt128)
                    {
                        // ISBT 128 gets its data structure, ShowBorder2 and the character set;
                        // SetIsDrawn is called before SetCodeSet as in the plain branch.
                        Isbt128Barcode c_isbt128 = new Isbt128Barcode();
                        symbol = c_isbt128;
                        c_isbt128.SetDataStructure(this.Isbt128DataStructure);
                        symbol.SetIsDrawn(this.ShowBorder2);
                        c_isbt128.SetCodeSet(this.Code128CharSet);
                    }
                    else if (this.Symbology == Symbology.HibcLic128)
                    {
                        HibcLic128Barcode c_hibcLic128 = new HibcLic128Barcode();
                        symbol = c_hibcLic128;
                        c_hibcLic128.SetUseCheckCharacter(this.HibcAddCheckChar);
                        c_hibcLic128.SetCodeSet(this.Code128CharSet);
                    }
                    else if (this.Symbology == Symbology.HibcPas128)
                    {
                        CheckedTextBarcode c_hibcPas128 = new CheckedTextBarcode();
                        symbol = c_hibcPas128;
                        c_hibcPas128.SetAddCheckDigit(this.HibcAddCheckChar);
                        c_hibcPas128.SetCodeSet(this.Code128CharSet);
                    }
                    else if (this.Symbology == Symbology.AustraliaPostDomesticEParcelBarcode)
                        symbol = new Gs1Code128Barcode();
                    else if (this.Symbology == Symbology.DeutschePostBzl)
                        symbol = new DeutschePostBzlBarcode();
                    else if (this.Symbology == Symbology.DPDCode)
                    {
                        DpdCodeBarcode c_dpd = new DpdCodeBarcode();
                        symbol = c_dpd;
                        c_dpd.SetCodeSet(this.Code128CharSet);
                    }
                    else
                    {
                        // Only plain Code 128 and ISBT 128 get ShowBorder2 in this case; the other
                        // subtypes never have SetIsDrawn called here.
                        symbol.SetIsDrawn(this.ShowBorder2);
                        c_code128.SetCodeSet(this.Code128CharSet);
                    }

                    // Example with Unit in inches, BarHeight 0.2 and BearerBarWidth 0.05:
                    // SetNarrowBar receives 0.2 + 0.1 = 0.3. A width of 0 skips this even when a
                    // style is chosen.
                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    // Example: Margin 0.1 with a Frame of width 0.05 gives marginInches 0.15.
                    // Other bearer styles keep the plain margin.
                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Code16k:
                    // Code 16K has no SetIsDrawn call and no bearer bar handling.
                    Code16kSymbol c_code16k = new Code16kSymbol();
                    symbol = c_code16k;
                    c_code16k.SetMode(this.Code16kMode);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Code39:
                case Symbology.HibcLic39:
                case Symbology.HibcPas39:
                case Symbology.DanishPostal39:
                case Symbology.FrenchPostal39AR:
                case Symbology.VINCode39:
                    // Created as the plain Code 39 encoder. It stays the encoder for Code39 and
                    // VINCode39; HIBC and the two postal variants replace it.
                    DelimitedBarcodeBase c_code39 = new DelimitedBarcodeBase();
                    symbol = c_code39;

                    if (this.Symbology == Symbology.HibcLic39)
                    {
                        // HIBC LIC 39 forces extended mode on and drawing off, ignoring
                        // ExtendedEncoding and ShowBorder2.
                        Gs1128Barcode c_hibcLic39 = new Gs1128Barcode();
                        symbol = c_hibcLic39;
                        c_hibcLic39.SetAppendCheckCharacter(this.HibcAddCheckChar);
                        symbol.SetIsDrawn(false);
                        c_hibcLic39.SetExtendedMode(true);
                    }
                    else if (this.Symbology == Symbology.HibcPas39)
                    {
                        // HIBC PAS 39 takes the same forced settings as HIBC LIC 39, with the
                        // check character flag passed to SetIsEncoded.
                        ValidatedTextSymbology c_hibcPas39 = new ValidatedTextSymbology();
                        symbol = c_hibcPas39;
                        c_hibcPas39.SetIsEncoded(this.HibcAddCheckChar);
                        symbol.SetIsDrawn(false);
                        c_hibcPas39.SetExtendedMode(true);
                    }
                    else if (this.Symbology == Symbology.DanishPostal39)
                        symbol = new DanishPostal39Barcode();
                    else if (this.Symbology == Symbology.FrenchPostal39AR)
                        symbol = new FrenchPostal39Barcode();
                    else if (this.Symbology == Symbology.VINCode39)
                    {
                        // VIN validation runs before any encoder setter. Any exception it raises
                        // leaves the previous bars in place.
                        BarcodeUtils.VinChecksumValidation(this.Code);

                        // VIN keeps c_code39 as the encoder, so these calls reach the object in
                        // symbol; extended mode is forced off.
                        symbol.SetIsDrawn(false);
                        c_code39.SetExtendedMode(false);
                        // Off for this render only; the stored DisplayChecksum is kept.
                        displayChecksumForRender = false;
                    }
                    else
                    {
                        symbol.SetIsDrawn(this.ShowBorder2);
                        c_code39.SetExtendedMode(this.ExtendedEncoding);
                    }

                    // Danish and French postal 39 reach this step without any SetIsDrawn or
                    // extended-mode call, but still get bearer bars and sizes.
                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);
                    break;

                case Symbology.Code93:
                    // Code 93 follows the plain Code 39 path: ShowBorder2, ExtendedEncoding and
                    // bearer bars.
                    Code93Barcode c_code93 = new Code93Barcode();
                    symbol = c_code93;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    c_code93.SetExtendedMode(this.ExtendedEncoding);

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);
                    break;

                case Symbology.DataMatrix:
                case Symbology.Semacode:
                case Symbology.VINDataMatrix:
                    // Shared by Data Matrix, Semacode and VIN Data Matrix; none of them reads bar
                    // height or bearer settings.
                    BarcodeBase c_dm = new BarcodeBase();
                    symbol = c_dm;
                    // Semacode always encodes as Text, whatever DataMatrixEncoding holds.
                    c_dm.SetEncoding((this.Symbology == Symbology.Semacode) ? DataMatrixEncoding.Text : this.DataMatrixEncoding);
                    c_dm.SetFormat(this.DataMatrixFormat);
                    c_dm.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_dm.SetProcessTilde(this.ProcessTilde);
                    c_dm.SetSymbolCount(this.StructuredAppendCount);
                    c_dm.SetSymbolIndex(this.StructuredAppendIndex);
                    c_dm.SetFileId(this.StructuredAppendFileId);
                    c_dm.SetEncodingName(this.DataMatrixEncodingName);
                    c_dm.IsReversed = this.DataMatrixReverse;

                    // The VIN check runs after the encoder options are set but before the value
                    // text, so a failure leaves the encoder without text.
                    if (this.Symbology == Symbology.VINDataMatrix)
                        BarcodeUtils.VinChecksumValidation(this.Code);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Ean13:
                case Symbology.Isbn:
                case Symbology.Jan13:
                case Symbology.Ean99:
                case Symbology.Issn:
                case Symbology.Ismn:
                case Symbology.Ean13CCA:
                case Symbology.Ean13CCB:
                    // One encoder type serves eight symbologies; they differ only in prefix
                    // checks, text conversion and composite type.
                    Ean13Barcode c_ean13 = new Ean13Barcode();
                    symbol = c_ean13;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    c_ean13.SetSupplement(this.Supplement);
                    c_ean13.SetModuleSpacing(BarcodeHelpers.ToInches(this.Unit, this.EanUpcSpacing));
                    c_ean13.SetSupplementGap(BarcodeHelpers.ToInches(this.Unit, this.SupplementSeparation));
                    c_ean13.SetText(this.SupplementCode);
                    c_ean13.SetAllowCorrection(this.AllowCorrection);
                    c_ean13.SetForceCheck(this.Gs1Escapes);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    // Both prefix failures throw BarcodeException 11000 before any text reaches
                    // the encoder. The same code is used for the USPS, SSCC and SCC checks further
                    // down.
                    if (this.Symbology == Symbology.Jan13 && !IsJan13Valid(this.Code))
                        throw new BarcodeException(11000);

                    if (this.Symbology == Symbology.Ean99 && !IsEan99Valid(this.Code))
                        throw new BarcodeException(11000);

                    // ISBN, ISSN and ISMN input is converted with ToIsbn, ToIssn or ToIsmn first.
                    // The other EAN-13 variants pass Code unchanged.
                    if (this.Symbology == Symbology.Isbn)
                        symbol.SetValueText(ToIsbn(this.Code));
                    else if (this.Symbology == Symbology.Issn)
                        symbol.SetValueText(ToIssn(this.Code));
                    else if (this.Symbology == Symbology.Ismn)
                        symbol.SetValueText(ToIsmn(this.Code));
                    else
                        symbol.SetValueText(this.Code);

                    c_ean13.SetShowHumanText(this.ShowLightMargin);

                    // CompositeType 1 marks the CCA composite and 2 the CCB composite. Plain
                    // EAN-13 leaves it unset.
                    if (this.Symbology == Symbology.Ean13CCA)
                        c_ean13.CompositeType = 1;
                    else if (this.Symbology == Symbology.Ean13CCB)
                        c_ean13.CompositeType = 2;

                    // Tells code reading isEanUpc that this render used an EAN/UPC layout.
                    this.isEanUpc = true;
                    break;

                case Symbology.Ean8:
                case Symbology.EanVelocity:
                case Symbology.Jan8:
                case Symbology.Ean8CCA:
                case Symbology.Ean8CCB:
                    Ean8Barcode c_ean8 = new Ean8Barcode();
                    symbol = c_ean8;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    c_ean8.SetSupplement(this.Supplement);
                    c_ean8.SetModuleSpacing(BarcodeHelpers.ToInches(this.Unit, this.EanUpcSpacing));
                    c_ean8.SetSupplementGap(BarcodeHelpers.ToInches(this.Unit, this.SupplementSeparation));
                    c_ean8.SetText(this.SupplementCode);
                    c_ean8.SetAllowCorrection(this.AllowCorrection);
                    c_ean8.SetForceCheck(this.Gs1Escapes);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    // JAN-8 reuses the JAN-13 two-character prefix test.
                    if (this.Symbology == Symbology.Jan8 && !IsJan13Valid(this.Code))
                        throw new BarcodeException(11000);

                    // EAN Velocity input is reshaped by ToEanVelocity; for example, "123" is sent
                    // as "0000123".
                    if (this.Symbology == Symbology.EanVelocity)
                        symbol.SetValueText(ToEanVelocity(this.Code));
                    else
                        symbol.SetValueText(this.Code);

                    c_ean8.SetShowHumanText(this.ShowLightMargin);

                    // EAN-8 sets fallbackLevel, not CompositeType, with the same 1 for CCA and 2
                    // for CCB.
                    if (this.Symbology == Symbology.Ean8CCA)
                        c_ean8.fallbackLevel = 1;
                    else if (this.Symbology == Symbology.Ean8CCB)
                        c_ean8.fallbackLevel = 2;

                    this.isEanUpc = true;
                    break;

                case Symbology.Industrial2of5:
                    // Industrial 2 of 5 follows the common linear path with ShowBorder2 and bearer
                    // bars.
                    symbol = new BarcodeWriterBase();
                    symbol.SetIsDrawn(this.ShowBorder2);

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Matrix2of5:
                    // Matrix 2 of 5 follows the same path as Industrial 2 of 5 with its own
                    // encoder.
                    symbol = new Matrix2of5Barcode();
                    symbol.SetIsDrawn(this.ShowBorder2);

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Interleaved2of5:
                case Symbology.DeutschePostLeitcode:
                case Symbology.DeutschePostIdentcode:
                case Symbology.UspsTrayLabel:
                case Symbology.UspsSackLabel:
                case Symbology.Opc:
                case Symbology.Itf14:
                case Symbology.ItalianPost25:
                case Symbology.Dun14Itf:
                    // The plain Interleaved 2 of 5 encoder stays in symbol only for
                    // Interleaved2of5 and the two USPS label types. The if statements below
                    // replace it for the other six symbologies.
                    symbol = new Interleaved2of5Barcode();

                    if (this.Symbology == Symbology.DeutschePostIdentcode)
                        symbol = new IdentcodeBarcode();

                    if (this.Symbology == Symbology.DeutschePostLeitcode)
                        symbol = new LeitcodeBarcode();

                    // ITF-14 and DUN-14 ITF share one encoder type and both receive the H-mark
                    // settings.
                    if (this.Symbology == Symbology.Itf14 || this.Symbology == Symbology.Dun14Itf)
                    {
                        Itf14Barcode c_itf14 = new Itf14Barcode();
                        symbol = c_itf14;
                        c_itf14.SetLeftHMark(this.Itf14LeftHMark);
                        c_itf14.SetRightHMark(this.Itf14RightHMark);
                    }

                    if (this.Symbology == Symbology.Opc)
                        symbol = new OpcBarcode();

                    if (this.Symbology == Symbology.ItalianPost25)
                        symbol = new ItalianPost25Barcode();

                    // USPS sack and tray labels are never drawn; Identcode, Leitcode and ITF-14
                    // always are. DUN-14 ITF, OPC, Italian Post and plain Interleaved 2 of 5
                    // follow ShowBorder2.
                    if (this.Symbology == Symbology.UspsSackLabel || this.Symbology == Symbology.UspsTrayLabel)
                        symbol.SetIsDrawn(false);
                    else if (this.Symbology == Symbology.DeutschePostIdentcode || this.Symbology == Symbology.DeutschePostLeitcode ||
                              this.Symbology == Symbology.Itf14)
                        symbol.SetIsDrawn(true);
                    else
                        symbol.SetIsDrawn(this.ShowBorder2);

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    // Pattern checks run after the sizes are set but before SetValueText. A
                    // non-matching code throws BarcodeException 11000 with the bars unchanged.
                    if (this.Symbology == Symbology.UspsSackLabel && !MatchesPattern(this.Code, ResourceStrings.GetString(2108200208)))
                        throw new BarcodeException(11000);

                    if (this.Symbology == Symbology.UspsTrayLabel && !MatchesPattern(this.Code, ResourceStrings.GetString(2108197351)))
                        throw new BarcodeException(11000);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Msi:
                    // MSI has no bearer bars; its checksum mode is set after the value text.
                    MsiBarcode c_msi = new MsiBarcode();
                    symbol = c_msi;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    c_msi.SetChecksumMode(this.MsiChecksum);
                    break;

                case Symbology.Pdf417:
                case Symbology.CompactPdf417:
                case Symbology.MacroPdf417:
                    // Plain, Compact and Macro PDF417 share this encoder. Only Macro PDF417 adds
                    // segment and file settings.
                    Pdf417Encoder c_pdf417 = new Pdf417Encoder();
                    symbol = c_pdf417;
                    c_pdf417.SetCompactionType(this.Pdf417CompactionType);
                    c_pdf417.SetErrorCorrectionLevel(this.Pdf417ErrorCorrection);
                    c_pdf417.SetRows(this.Pdf417Rows);
                    c_pdf417.SetColumns(this.Pdf417Columns);
                    // For Compact PDF417 this value is overwritten with true right after.
                    c_pdf417.SetReverseColors(this.Pdf417Truncated);

                    if (this.Symbology == Symbology.CompactPdf417)
                        c_pdf417.SetReverseColors(true);

                    if (this.Symbology == Symbology.MacroPdf417)
                    {
                        c_pdf417.SetSegmentCount(this.SegmentCount);
                        c_pdf417.SetSegmentIndex(this.SegmentIndex);
                        c_pdf417.SetFileIdentifier(this.FileId);
                    }

                    // Aspect ratio and encoding name apply to all three PDF417 variants.
                    c_pdf417.SetAspectRatio(this.AspectRatio);
                    c_pdf417.SetEncodingName(this.Pdf417EncodingName);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.MicroPdf417:
                    // Micro PDF417 always passes segment count, index and file id, unlike plain
                    // PDF417.
                    MicroPdf417Encoder2 c_mpdf417 = new MicroPdf417Encoder2();
                    symbol = c_mpdf417;
                    c_mpdf417.SetCurrentVersion(this.MicroPdf417Version);
                    c_mpdf417.SetCompactionType(this.Pdf417CompactionType);
                    c_mpdf417.SetSegmentCount(this.SegmentCount);
                    c_mpdf417.SetSegmentIndex(this.SegmentIndex);
                    c_mpdf417.SetFileIdentifier(this.FileId);
                    c_mpdf417.SetEncodingName(this.Pdf417EncodingName);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Planet:
                case Symbology.Postnet:
                    // Postnet keeps the TextBarcodeBase encoder; Planet replaces it.
                    symbol = new TextBarcodeBase();

                    if (this.Symbology == Symbology.Planet)
                        symbol = new PlanetBarcode();

                    symbol.SetIsDrawn(this.ShowBorder2);
                    // Tall height goes to SetWideAndNarrowBars and short height to
                    // SetMinorBarWidth. BarHeight and bearer bars are not used by these two
                    // symbologies.
                    symbol.SetWideAndNarrowBars(BarcodeHelpers.ToInches(this.Unit, this.PostnetTallBarHeight));
                    symbol.SetMinorBarWidth(BarcodeHelpers.ToInches(this.Unit, this.PostnetShortBarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.UpcA:
                case Symbology.UpcACCA:
                case Symbology.UpcACCB:
                    // UPC-A follows the EAN-13 pattern without prefix checks or text conversion.
                    UpcABarcode c_upca = new UpcABarcode();
                    symbol = c_upca;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    c_upca.SetSupplement(this.Supplement);
                    c_upca.SetModuleSpacing(BarcodeHelpers.ToInches(this.Unit, this.EanUpcSpacing));
                    c_upca.SetSupplementGap(BarcodeHelpers.ToInches(this.Unit, this.SupplementSeparation));
                    c_upca.SetText(this.SupplementCode);
                    c_upca.SetAllowCorrection(this.AllowCorrection);
                    c_upca.SetForceCheck(this.Gs1Escapes);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    c_upca.SetShowHumanText(this.ShowLightMargin);

                    // CompositeType 1 for the CCA variant and 2 for CCB.
                    if (this.Symbology == Symbology.UpcACCA)
                        c_upca.CompositeType = 1;
                    else if (this.Symbology == Symbology.UpcACCB)
                        c_upca.CompositeType = 2;

                    this.isEanUpc = true;
                    break;

                case Symbology.UpcE:
                case Symbology.UpcECCA:
                case Symbology.UpcECCB:
                    // UPC-E adds the number-system setting to the EAN-13 style configuration.
                    UpcEBarcode c_upce = new UpcEBarcode();
                    symbol = c_upce;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    c_upce.SetSupplement(this.Supplement);
                    c_upce.SetModuleSpacing(BarcodeHelpers.ToInches(this.Unit, this.EanUpcSpacing));
                    c_upce.SetSupplementGap(BarcodeHelpers.ToInches(this.Unit, this.SupplementSeparation));
                    c_upce.SetText(this.SupplementCode);
                    c_upce.SetUpcESystem(this.UpcESystem);
                    c_upce.SetAllowCorrection(this.AllowCorrection);
                    c_upce.SetForceCheck(this.Gs1Escapes);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    c_upce.SetShowHumanText(this.ShowLightMargin);

                    if (this.Symbology == Symbology.UpcECCA)
                        c_upce.CompositeType = 1;
                    else if (this.Symbology == Symbology.UpcECCB)
                        c_upce.CompositeType = 2;

                    this.isEanUpc = true;
                    break;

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
                case Symbology.Ean14:
                case Symbology.Dun14Ean:
                case Symbology.UspsIntelligentMailPackageBarcode:
                    // Starts as Code128Barcode2. FedEx Ground 96, the two USPS package
                    // symbologies, VICS BOL, VICS SCAC PRO and the USPS container code get other
                    // encoders.
                    symbol = new Code128Barcode2();
                    if (this.Symbology == Symbology.FedExGround96)
                        symbol = new SplitFormatEncoder();
                    else if (this.Symbology == Symbology.UspsPicUccEan128 || this.Symbology == Symbology.UspsIntelligentMailPackageBarcode)
                        symbol = new Gs1ApplicationBarcode();
                    else if (this.Symbology == Symbology.VicsBol)
                        symbol = new VicsBolBarcode();
                    else if (this.Symbology == Symbology.VicsScacPro)
                        symbol = new VicsScacProBarcode();
                    else if (this.Symbology == Symbology.UspsIntelligentMailContainerBarcode)
                        symbol = new ImContainerBarcode();

                    // Every encoder in this case follows ShowBorder2.
                    symbol.SetIsDrawn(this.ShowBorder2);

                    // The composite variants write 0 through the BearerBarWidth property. That
                    // change stays after Render, sets LayoutPending if the width was non-zero, and
                    // skips bearer bars and the frame margin below.
                    if (this.Symbology == Symbology.UccEan128CCA || this.Symbology == Symbology.UccEan128CCB ||
                        this.Symbology == Symbology.UccEan128CCC || this.Symbology == Symbology.GS1128CCA ||
                        this.Symbology == Symbology.GS1128CCB || this.Symbology == Symbology.GS1128CCC)
                    {
                        this.BearerBarWidth = 0d;
                    }

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    // SSCC-18 must match a resource pattern. The check digit from Mod10Checksum
                    // over the whole code is then appended; for a code "12345", 7 would be
                    // appended.
                    if (this.Symbology == Symbology.Sscc18)
                    {
                        if (!MatchesPattern(this.Code, ResourceStrings.GetString(2108200222)))
                            throw new BarcodeException(11000);
                        symbol.SetValueText(this.Code + Mod10Checksum(this.Code).ToString());
                    }
                    else if (this.Symbology == Symbology.Scc14 || this.Symbology == Symbology.Ean14 || this.Symbology == Symbology.Dun14Ean)
                    {
                        if (!MatchesPattern(this.Code, ResourceStrings.GetString(2108200303)))
                            throw new BarcodeException(11000);
                        // SCC-14, EAN-14 and DUN-14 EAN leave the first two characters out of the
                        // checksum but keep them in the text. Example: "0112345" is checked over
                        // "12345", giving 7, so "01123457" is encoded.
                        symbol.SetValueText(this.Code + Mod10Checksum(this.Code.Substring(2)).ToString());
                    }
                    else
                        symbol.SetValueText(this.Code);

                    // checksumLevel 1, 2 and 3 mark the CCA, CCB and CCC composites.
                    if (this.Symbology == Symbology.UccEan128CCA || this.Symbology == Symbology.GS1128CCA)
                        ((Code128Barcode2)symbol).checksumLevel = 1;
                    else if (this.Symbology == Symbology.UccEan128CCB || this.Symbology == Symbology.GS1128CCB)
                        ((Code128Barcode2)symbol).checksumLevel = 2;
                    else if (this.Symbology == Symbology.UccEan128CCC || this.Symbology == Symbology.GS1128CCC)
                        ((Code128Barcode2)symbol).checksumLevel = 3;

                    ((Code128Barcode2)symbol).SetAutoValidate(this.Gs1Escapes);
                    break;

                case Symbology.UspsOneCode4CB:
                case Symbology.UspsIntelligentMail:
                    // USPS 4-state codes use the postal width and heights; they have no
                    // SetIsDrawn, BarHeight or bearer settings.
                    symbol = new Gs1Barcode();
                    symbol.SetGapWidth(BarcodeHelpers.ToInches(this.Unit, this.PostalBarWidth));
                    symbol.SetGuardHeight(BarcodeHelpers.ToInches(this.Unit, this.PostalAscenderHeight));
                    symbol.SetQuietZone(BarcodeHelpers.ToInches(this.Unit, this.PostalTrackerHeight));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.RoyalMail:
                case Symbology.RoyalTpgPostKix:
                case Symbology.SingaporePost:
                    // Royal Mail, KIX and Singapore Post share this encoder; they differ only in
                    // the checksum and drawing flags below.
                    RoyalMailBarcode c_royalMail = new RoyalMailBarcode();
                    symbol = c_royalMail;
                    symbol.SetGapWidth(BarcodeHelpers.ToInches(this.Unit, this.PostalBarWidth));
                    symbol.SetGuardHeight(BarcodeHelpers.ToInches(this.Unit, this.PostalAscenderHeight));
                    symbol.SetQuietZone(BarcodeHelpers.ToInches(this.Unit, this.PostalTrackerHeight));

                    // KIX always omits the checksum and is never drawn, whatever PostalChecksum
                    // and ShowBorder2 say.
                    if (this.Symbology == Symbology.RoyalTpgPostKix)
                    {
                        c_royalMail.SetIncludeChecksum(false);
                        symbol.SetIsDrawn(false);
                    }
                    else
                    {
                        c_royalMail.SetIncludeChecksum(this.PostalChecksum);
                        symbol.SetIsDrawn(this.ShowBorder2);
                    }
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.AustraliaPost:
                    // Australia Post uses the postal dimensions only.
                    symbol = new ValidatedNumericBarcode();
                    symbol.SetGapWidth(BarcodeHelpers.ToInches(this.Unit, this.PostalBarWidth));
                    symbol.SetGuardHeight(BarcodeHelpers.ToInches(this.Unit, this.PostalAscenderHeight));
                    symbol.SetQuietZone(BarcodeHelpers.ToInches(this.Unit, this.PostalTrackerHeight));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Pzn:
                    // PZN follows the simple linear path without bearer bars.
                    symbol = new PznBarcode();
                    symbol.SetIsDrawn(this.ShowBorder2);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.NumlyNumber:
                    // Numly Number forces extended mode off and sets only the module width and the
                    // text.
                    GroupedCodeSymbology c_nn = new GroupedCodeSymbology();
                    symbol = c_nn;
                    c_nn.SetExtendedMode(false);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.QRCode:
                case Symbology.SwissQRCode:
                case Symbology.VINQRCode:
                    // QR, Swiss QR and VIN QR share this encoder; only VIN QR adds a check of the
                    // code first.
                    QRCodeEncoder c_qr = new QRCodeEncoder();
                    symbol = c_qr;
                    c_qr.SetEncodingMode(this.QRCodeEncoding);
                    c_qr.SetVersion(this.QRCodeVersion);
                    c_qr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_qr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_qr.SetEncodingName(this.QRCodeEncodingName);
                    c_qr.SetProcessEscapes(this.QRCodeProcessTilde);
                    c_qr.SetMask(this.QRCodeMask);

                    // The VIN check runs after all QR options are set and before the text.
                    if (this.Symbology == Symbology.VINQRCode)
                        BarcodeUtils.VinChecksumValidation(this.Code);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.UspsFim:
                    // FIM takes its pattern from Fim alone; no SetValueText call, so Code is not
                    // encoded.
                    PatternEncoder c_uspsfim = new PatternEncoder();
                    symbol = c_uspsfim;
                    c_uspsfim.SetFim(this.Fim);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    break;

                case Symbology.UspsHorizontalBars:
                    // Horizontal bars take a count and two sizes; like FIM, no value text is set.
                    HorizontalBarsBarcode c_uspshb = new HorizontalBarsBarcode();
                    symbol = c_uspshb;
                    c_uspshb.SetBarCount(this.HorizontalBarsCount);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    break;

                case Symbology.Telepen:
                    // Telepen passes its encoding mode alongside the common linear settings.
                    TelepenBarcode c_telepen = new TelepenBarcode();
                    symbol = c_telepen;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    c_telepen.SetEncoding(this.TelepenEncoding);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Pharmacode:
                    // Pharmacode passes the thick and thin widths and spacing in place of
                    // SetModuleWidth.
                    PharmacodeBarcode c_pharmacode = new PharmacodeBarcode();
                    symbol = c_pharmacode;
                    symbol.SetIsDrawn(this.ShowBorder2);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    c_pharmacode.SetThickBarWidth(BarcodeHelpers.ToInches(this.Unit, this.PharmacodeThickBarWidth));
                    c_pharmacode.SetThinBarWidth(BarcodeHelpers.ToInches(this.Unit, this.PharmacodeThinBarWidth));
                    c_pharmacode.SetSpaceWidth(BarcodeHelpers.ToInches(this.Unit, this.PharmacodeBarSpacing));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Code32:
                    // Code 32 follows the simple linear path without drawing or bearer settings.
                    symbol = new Binary30Symbology();
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.AztecCode:
                    // Plain Aztec is the only Aztec variant that passes AztecCodeSize.
                    AztecCodeEncoder c_aztec = new AztecCodeEncoder();
                    symbol = c_aztec;
                    c_aztec.SetFormat(this.AztecCodeFormat);
                    c_aztec.SetErrorCorrection(this.AztecErrorCorrection);
                    c_aztec.SetSize(this.AztecCodeSize);
                    c_aztec.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.AztecModuleSize));
                    c_aztec.SetEncodingName(this.AztecEncodingName);
                    c_aztec.SetProcessTilde(this.AztecProcessTilde);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.EanUpcAddOn2:
                case Symbology.EanUpcAddOn5:
                    // The add-on length is 2 for EanUpcAddOn2 and 5 otherwise, chosen by the
                    // symbology.
                    SupplementBarcode c_ean_addon = new SupplementBarcode((this.Symbology == Symbology.EanUpcAddOn2) ? 2 : 5);
                    symbol = c_ean_addon;
                    c_ean_addon.SetAllowCorrection(this.AllowCorrection);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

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
                    // All GS1 DataBar omnidirectional and truncated names, new and old, share this
                    // encoder; the composite type comes from the name suffix.
                    SymbolBase c_gs1databar = new SymbolBase();
                    symbol = c_gs1databar;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    // CCA variants get CompositeType 1 and CCB variants get 2; non-composite names
                    // leave it unset.
                    if (this.Symbology == Symbology.GS1DataBar14CCA || this.Symbology == Symbology.GS1DataBarOmnidirectionalCCA ||
                        this.Symbology == Symbology.Rss14CCA || this.Symbology == Symbology.GS1DataBarTruncatedCCA || this.Symbology == Symbology.GS1DataBar14TruncatedCCA
                        || this.Symbology == Symbology.Rss14TruncatedCCA)
                        c_gs1databar.CompositeType = 1;
                    else if (this.Symbology == Symbology.GS1DataBar14CCB || this.Symbology == Symbology.GS1DataBarOmnidirectionalCCB ||
                        this.Symbology == Symbology.Rss14CCB || this.Symbology == Symbology.GS1DataBarTruncatedCCB || this.Symbology == Symbology.GS1DataBar14TruncatedCCB || this.Symbology == Symbology.Rss14TruncatedCCB)
                        c_gs1databar.CompositeType = 2;
                    c_gs1databar.SetProcessGs1(this.Gs1Escapes);
                    break;

                case Symbology.GS1DataBarStacked:
                case Symbology.GS1DataBar14Stacked:
                case Symbology.Rss14Stacked:
                case Symbology.GS1DataBarStackedCCA:
                case Symbology.GS1DataBar14StackedCCA:
                case Symbology.Rss14StackedCCA:
                case Symbology.GS1DataBarStackedCCB:
                case Symbology.GS1DataBar14StackedCCB:
                case Symbology.Rss14StackedCCB:
                    // Stacked DataBar never calls SetNarrowBar, so BarHeight does not reach it.
                    DataBarStackedBarcode c_gs1databarstacked = new DataBarStackedBarcode();
                    symbol = c_gs1databarstacked;
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    if (this.Symbology == Symbology.GS1DataBarStackedCCA || this.Symbology == Symbology.GS1DataBar14StackedCCA || this.Symbology == Symbology.Rss14StackedCCA)
                        c_gs1databarstacked.CompositeType = 1;
                    else if (this.Symbology == Symbology.GS1DataBarStackedCCB || this.Symbology == Symbology.GS1DataBar14StackedCCB || this.Symbology == Symbology.Rss14StackedCCB)
                        c_gs1databarstacked.CompositeType = 2;
                    c_gs1databarstacked.SetProcessGs1(this.Gs1Escapes);
                    break;

                case Symbology.GS1DataBarStackedOmnidirectional:
                case Symbology.GS1DataBar14StackedOmnidirectional:
                case Symbology.Rss14StackedOmnidirectional:
                case Symbology.GS1DataBarStackedOmnidirectionalCCA:
                case Symbology.GS1DataBar14StackedOmnidirectionalCCA:
                case Symbology.Rss14StackedOmnidirectionalCCA:
                case Symbology.GS1DataBarStackedOmnidirectionalCCB:
                case Symbology.GS1DataBar14StackedOmnidirectionalCCB:
                case Symbology.Rss14StackedOmnidirectionalCCB:
                    // Stacked omnidirectional DataBar does take BarHeight, unlike plain stacked.
                    DataBarStackedOmniBarcode c_gs1databarstackedomni = new DataBarStackedOmniBarcode();
                    symbol = c_gs1databarstackedomni;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    if (this.Symbology == Symbology.GS1DataBarStackedOmnidirectionalCCA || this.Symbology == Symbology.GS1DataBar14StackedOmnidirectionalCCA || this.Symbology == Symbology.Rss14StackedOmnidirectionalCCA)
                        c_gs1databarstackedomni.CompositeType = 1;
                    else if (this.Symbology == Symbology.GS1DataBarStackedOmnidirectionalCCB || this.Symbology == Symbology.GS1DataBar14StackedOmnidirectionalCCB || this.Symbology == Symbology.Rss14StackedOmnidirectionalCCB)
                        c_gs1databarstackedomni.CompositeType = 2;
                    c_gs1databarstackedomni.SetProcessGs1(this.Gs1Escapes);
                    break;

                case Symbology.GS1DataBarLimited:
                case Symbology.RssLimited:
                case Symbology.GS1DataBarLimitedCCA:
                case Symbology.RssLimitedCCA:
                case Symbology.GS1DataBarLimitedCCB:
                case Symbology.RssLimitedCCB:
                    // DataBar Limited follows the same shape: sizes, text, composite type, then
                    // the GS1 escape flag.
                    DataBarEncoder c_gs1databarlimited = new DataBarEncoder();
                    symbol = c_gs1databarlimited;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    if (this.Symbology == Symbology.GS1DataBarLimitedCCA || this.Symbology == Symbology.RssLimitedCCA)
                        c_gs1databarlimited.CompositeType = 1;
                    else if (this.Symbology == Symbology.GS1DataBarLimitedCCB || this.Symbology == Symbology.RssLimitedCCB)
                        c_gs1databarlimited.CompositeType = 2;
                    c_gs1databarlimited.SetProcessGs1(this.Gs1Escapes);
                    break;

                case Symbology.GS1DataBarExpanded:
                case Symbology.RssExpanded:
                case Symbology.GS1DataBarExpandedCCA:
                case Symbology.RssExpandedCCA:
                case Symbology.GS1DataBarExpandedCCB:
                case Symbology.RssExpandedCCB:
                    // DataBar Expanded follows the same shape as Limited.
                    DataBarExpandedSymbol c_gs1databarExp = new DataBarExpandedSymbol();
                    symbol = c_gs1databarExp;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    if (this.Symbology == Symbology.GS1DataBarExpandedCCA || this.Symbology == Symbology.RssExpandedCCA)
                        c_gs1databarExp.CompositeType = 1;
                    else if (this.Symbology == Symbology.GS1DataBarExpandedCCB || this.Symbology == Symbology.RssExpandedCCB)
                        c_gs1databarExp.CompositeType = 2;
                    c_gs1databarExp.SetProcessGs1(this.Gs1Escapes);
                    break;

                case Symbology.GS1DataBarExpandedStacked:
                case Symbology.RssExpandedStacked:
                case Symbology.GS1DataBarExpandedStackedCCA:
                case Symbology.RssExpandedStackedCCA:
                case Symbology.GS1DataBarExpandedStackedCCB:
                case Symbology.RssExpandedStackedCCB:
                    DataBarExpandedStackedBarcode c_gs1databarExpStacked = new DataBarExpandedStackedBarcode();
                    symbol = c_gs1databarExpStacked;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    // Segments per row is set after the value text; the setter keeps it even and
                    // between 2 and 22.
                    c_gs1databarExpStacked.SetSegmentsPerRow(this.SegmentsPerRow);
                    if (this.Symbology == Symbology.GS1DataBarExpandedStackedCCA || this.Symbology == Symbology.RssExpandedStackedCCA)
                        c_gs1databarExpStacked.CompositeType = 1;
                    else if (this.Symbology == Symbology.GS1DataBarExpandedStackedCCB || this.Symbology == Symbology.RssExpandedStackedCCB)
                        c_gs1databarExpStacked.CompositeType = 2;
                    c_gs1databarExpStacked.SetProcessGs1(this.Gs1Escapes);
                    break;

                case Symbology.MaxiCode:
                    // The mode's numeric value is given to the constructor. The value text is set
                    // before the escape, row and column settings.
                    DataBarExpandedBarcode c_mcode = new DataBarExpandedBarcode((int)this.maxiCodeMode);
                    symbol = c_mcode;
                    symbol.SetValueText(this.Code);
                    c_mcode.SetEscapeSequences(this.MaxiCodeProcessTilde);
                    c_mcode.SetRows(this.MaxiCodeRows);
                    c_mcode.SetColumns(this.MaxiCodeColumns);
                    break;

                case Symbology.MicroQRCode:
                    // Micro QR shares QR encoding, error correction, module size, encoding name
                    // and escape settings but uses MicroQRCodeVersion and no mask.
                    MicroQRCodeSymbol c_mqr = new MicroQRCodeSymbol();
                    symbol = c_mqr;
                    c_mqr.SetEncodingMode(this.QRCodeEncoding);
                    c_mqr.SetVersion(this.MicroQRCodeVersion);
                    c_mqr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_mqr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_mqr.SetEncodingName(this.QRCodeEncodingName);
                    c_mqr.SetProcessEscapes(this.QRCodeProcessTilde);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.IATA2of5:
                    // IATA 2 of 5 follows the common linear path with bearer bars.
                    symbol = new TableDumper();
                    symbol.SetIsDrawn(this.ShowBorder2);

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.KodakPatchCode:
                    // Kodak patch code sets its text before the sizes.
                    symbol = new PatchCodeBarcode();
                    symbol.SetValueText(this.Code);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    break;

                case Symbology.GS1DataMatrix:
                    // GS1 Data Matrix uses the Data Matrix settings without ProcessTilde; the GS1
                    // flag goes to SetEnabled.
                    ChecksumFormatter c_gs1dm = new ChecksumFormatter();
                    symbol = c_gs1dm;
                    c_gs1dm.SetEncoding(this.DataMatrixEncoding);
                    c_gs1dm.SetFormat(this.DataMatrixFormat);
                    c_gs1dm.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_gs1dm.SetSymbolCount(this.StructuredAppendCount);
                    c_gs1dm.SetSymbolIndex(this.StructuredAppendIndex);
                    c_gs1dm.SetFileId(this.StructuredAppendFileId);
                    c_gs1dm.SetEncodingName(this.DataMatrixEncodingName);
                    c_gs1dm.SetEnabled(this.Gs1Escapes);
                    c_gs1dm.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.MICRE13B:
                    // MICR E-13B takes explicit bar and space width lists in place of a module
                    // width.
                    VariableWidthBarcode c_micre13b = new VariableWidthBarcode();
                    symbol = c_micre13b;
                    string[] bon;
                    List<double> bol;

                    try
                    {
                        // Each comma-separated item is parsed with the invariant culture and
                        // converted from Unit. Example in inches: "1.5,2" becomes [1.5, 2].
                        bon = this.micrBarWidths.Split(',');
                        bol = new List<double>();

                        for (int J = 0; J < bon.Length; J++)
                            bol.Add(BarcodeHelpers.ToInches(this.Unit, Convert.ToDouble(bon[J], CultureInfo.InvariantCulture)));

                        // Any failing item makes the empty catch skip SetBarWidths for the whole
                        // list. An empty string also fails, because it splits into one empty item.
                        c_micre13b.SetBarWidths(bol.ToArray());
                    }
                    catch { }

                    try
                    {
                        // Parsed and skipped on failure exactly like the bar widths, independently
                        // of them.
                        bon = this.micrSpaceWidths.Split(',');
                        bol = new List<double>();

                        for (int J = 0; J < bon.Length; J++)
                            bol.Add(BarcodeHelpers.ToInches(this.Unit, Convert.ToDouble(bon[J], CultureInfo.InvariantCulture)));

                        c_micre13b.SetSpaceWidths(bol.ToArray());
                    }
                    catch { }

                    // The MICR quiet zone goes to SetNarrowBar; BarHeight is not used.
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.MicrQuietZone));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.GS1QRCode:
                    // GS1 QR has no ProcessTilde setting; the GS1 flag goes to
                    // SetStrictValidation.
                    Gs1QRCodeBarcode c_gs1qr = new Gs1QRCodeBarcode();
                    symbol = c_gs1qr;
                    c_gs1qr.SetEncodingMode(this.QRCodeEncoding);
                    c_gs1qr.SetVersion(this.QRCodeVersion);
                    c_gs1qr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_gs1qr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_gs1qr.SetEncodingName(this.QRCodeEncodingName);
                    c_gs1qr.SetStrictValidation(this.Gs1Escapes);
                    c_gs1qr.SetMask(this.QRCodeMask);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Ppn:
                case Symbology.IFAsecurPharm:
                    // PPN and IFA securPharm share a Data Matrix style encoder without
                    // ProcessTilde.
                    Gs1CompositeEncoder c_pharmap = new Gs1CompositeEncoder();
                    symbol = c_pharmap;
                    c_pharmap.SetEncoding(this.DataMatrixEncoding);
                    c_pharmap.SetFormat(this.DataMatrixFormat);
                    c_pharmap.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_pharmap.SetSymbolCount(this.StructuredAppendCount);
                    c_pharmap.SetSymbolIndex(this.StructuredAppendIndex);
                    c_pharmap.SetFileId(this.StructuredAppendFileId);
                    c_pharmap.SetEncodingName(this.DataMatrixEncodingName);
                    c_pharmap.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DhlAwb:
                    // DHL AWB is always drawn, whatever ShowBorder2 says, and supports bearer
                    // bars.
                    symbol = new AlphanumericEncoder();
                    symbol.SetIsDrawn(true);

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);
                    break;

                case Symbology.HibcLicDataMatrix:
                    // HIBC LIC Data Matrix adds structured and check character flags to the Data
                    // Matrix settings.
                    HibcLicDataMatrixBarcode c_hibcLicm = new HibcLicDataMatrixBarcode();
                    symbol = c_hibcLicm;
                    c_hibcLicm.SetEncoding(this.DataMatrixEncoding);
                    c_hibcLicm.SetFormat(this.DataMatrixFormat);
                    c_hibcLicm.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_hibcLicm.SetSymbolCount(this.StructuredAppendCount);
                    c_hibcLicm.SetSymbolIndex(this.StructuredAppendIndex);
                    c_hibcLicm.SetFileId(this.StructuredAppendFileId);
                    c_hibcLicm.SetEncodingName(this.DataMatrixEncodingName);
                    c_hibcLicm.SetProcessTilde(this.ProcessTilde);
                    c_hibcLicm.SetStructured(this.HibcStructured);
                    c_hibcLicm.SetAddCheckChar(this.HibcAddCheckChar);
                    c_hibcLicm.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.HibcLicQRCode:
                    HibcLicQRCodeBarcode c_hibcLicqr = new HibcLicQRCodeBarcode();
                    symbol = c_hibcLicqr;
                    c_hibcLicqr.SetEncodingMode(this.QRCodeEncoding);
                    c_hibcLicqr.SetVersion(this.QRCodeVersion);
                    c_hibcLicqr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_hibcLicqr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_hibcLicqr.SetEncodingName(this.QRCodeEncodingName);
                    // HIBC QR takes ProcessTilde, not QRCodeProcessTilde.
                    c_hibcLicqr.SetProcessEscapes(this.ProcessTilde);
                    c_hibcLicqr.SetStructured(this.HibcStructured);
                    c_hibcLicqr.SetAddCheckChar(this.HibcAddCheckChar);
                    c_hibcLicqr.SetMask(this.QRCodeMask);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.HibcLicAztecCode:
                    // HIBC LIC Aztec does not call SetSize or read AztecCodeSize.
                    HibcLicAztecBarcode c_hibcLicaztec = new HibcLicAztecBarcode();
                    symbol = c_hibcLicaztec;
                    c_hibcLicaztec.SetFormat(this.AztecCodeFormat);
                    c_hibcLicaztec.SetErrorCorrection(this.AztecErrorCorrection);
                    c_hibcLicaztec.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.AztecModuleSize));
                    c_hibcLicaztec.SetEncodingName(this.AztecEncodingName);
                    c_hibcLicaztec.SetProcessTilde(this.AztecProcessTilde);
                    c_hibcLicaztec.SetStructured(this.HibcStructured);
                    c_hibcLicaztec.SetAddCheckChar(this.HibcAddCheckChar);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.HibcPasDataMatrix:
                    AddOnBarcode c_hibcPasm = new AddOnBarcode();
                    symbol = c_hibcPasm;
                    c_hibcPasm.SetEncoding(this.DataMatrixEncoding);
                    c_hibcPasm.SetFormat(this.DataMatrixFormat);
                    c_hibcPasm.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_hibcPasm.SetSymbolCount(this.StructuredAppendCount);
                    c_hibcPasm.SetSymbolIndex(this.StructuredAppendIndex);
                    c_hibcPasm.SetFileId(this.StructuredAppendFileId);
                    c_hibcPasm.SetEncodingName(this.DataMatrixEncodingName);
                    c_hibcPasm.SetProcessTilde(this.ProcessTilde);
                    // In this branch HibcStructured goes to SetShowAddOn and HibcAddCheckChar goes
                    // to SetShowText.
                    c_hibcPasm.SetShowAddOn(this.HibcStructured);
                    c_hibcPasm.SetShowText(this.HibcAddCheckChar);
                    c_hibcPasm.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.HibcPasQRCode:
                    // HIBC PAS QR mirrors the HIBC LIC QR branch with its own encoder.
                    HibcPasQRCodeBarcode c_hibcPasqr = new HibcPasQRCodeBarcode();
                    symbol = c_hibcPasqr;
                    c_hibcPasqr.SetEncodingMode(this.QRCodeEncoding);
                    c_hibcPasqr.SetVersion(this.QRCodeVersion);
                    c_hibcPasqr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_hibcPasqr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_hibcPasqr.SetEncodingName(this.QRCodeEncodingName);
                    c_hibcPasqr.SetProcessEscapes(this.ProcessTilde);
                    c_hibcPasqr.SetStructured(this.HibcStructured);
                    c_hibcPasqr.SetAddCheckChar(this.HibcAddCheckChar);
                    c_hibcPasqr.SetMask(this.QRCodeMask);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.HibcPasAztecCode:
                    // HIBC PAS Aztec mirrors the HIBC LIC Aztec branch, also without SetSize.
                    HibcPasAztecBarcode c_hibcPasaztec = new HibcPasAztecBarcode();
                    symbol = c_hibcPasaztec;
                    c_hibcPasaztec.SetFormat(this.AztecCodeFormat);
                    c_hibcPasaztec.SetErrorCorrection(this.AztecErrorCorrection);
                    c_hibcPasaztec.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.AztecModuleSize));
                    c_hibcPasaztec.SetEncodingName(this.AztecEncodingName);
                    c_hibcPasaztec.SetProcessTilde(this.AztecProcessTilde);
                    c_hibcPasaztec.SetStructured(this.HibcStructured);
                    c_hibcPasaztec.SetAddCheckChar(this.HibcAddCheckChar);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Isbt128DataMatrix:
                    // ISBT 128 Data Matrix adds the data structure to the Data Matrix settings.
                    Isbt128DataMatrixBarcode c_isbt128dm = new Isbt128DataMatrixBarcode();
                    symbol = c_isbt128dm;
                    c_isbt128dm.SetEncoding(this.DataMatrixEncoding);
                    c_isbt128dm.SetFormat(this.DataMatrixFormat);
                    c_isbt128dm.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_isbt128dm.SetSymbolCount(this.StructuredAppendCount);
                    c_isbt128dm.SetSymbolIndex(this.StructuredAppendIndex);
                    c_isbt128dm.SetFileId(this.StructuredAppendFileId);
                    c_isbt128dm.SetEncodingName(this.DataMatrixEncodingName);
                    c_isbt128dm.SetProcessTilde(this.ProcessTilde);
                    c_isbt128dm.SetDataStructure(this.Isbt128DataStructure);
                    c_isbt128dm.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DeutschePostResponsePlusPostMatrix:
                    // Response Plus uses the Data Matrix settings including structured append and
                    // ProcessTilde.
                    ResponsePlusBarcode c_responsePlus = new ResponsePlusBarcode();
                    symbol = c_responsePlus;
                    c_responsePlus.SetEncoding(this.DataMatrixEncoding);
                    c_responsePlus.SetFormat(this.DataMatrixFormat);
                    c_responsePlus.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_responsePlus.SetSymbolCount(this.StructuredAppendCount);
                    c_responsePlus.SetSymbolIndex(this.StructuredAppendIndex);
                    c_responsePlus.SetFileId(this.StructuredAppendFileId);
                    c_responsePlus.SetEncodingName(this.DataMatrixEncodingName);
                    c_responsePlus.SetProcessTilde(this.ProcessTilde);
                    c_responsePlus.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.HanXinCode:
                    HanXinCodeBarcode hxcode = new HanXinCodeBarcode();
                    symbol = hxcode;
                    hxcode.SetEncodingMode(this.HanXinCodeEncoding);
                    hxcode.SetVersion(this.HanXinCodeVersion);
                    hxcode.SetErrorCorrectionLevel(this.HanXinCodeErrorCorrectionLevel);
                    hxcode.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.HanXinModuleSize));
                    // The Han Xin encoding name is passed to SetText.
                    hxcode.SetText(this.HanXinEncodingName);
                    hxcode.SetEscapeEnabled(this.HanXinProcessTilde);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.JapanPost:
                    // Japan Post uses the postal dimensions only.
                    symbol = new FourStateCode();
                    symbol.SetGapWidth(BarcodeHelpers.ToInches(this.Unit, this.PostalBarWidth));
                    symbol.SetGuardHeight(BarcodeHelpers.ToInches(this.Unit, this.PostalAscenderHeight));
                    symbol.SetQuietZone(BarcodeHelpers.ToInches(this.Unit, this.PostalTrackerHeight));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.KoreaPost:
                    // Korea Post takes only BarHeight, NarrowBarWidth and the text; no wide ratio.
                    symbol = new PostnetBarcode();
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DataLogic2of5:
                    // DataLogic 2 of 5 supports bearer bars but never calls SetIsDrawn.
                    symbol = new Code39Writer();

                    if (this.BearerBarStyle != BearerBarStyle.None && this.BearerBarWidth > 0d)
                    {
                        this.drawBearerBars = true;
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight) + BarcodeHelpers.ToInches(this.Unit, 2d * this.BearerBarWidth));
                    }
                    else
                        symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));

                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));

                    if (this.BearerBarStyle == BearerBarStyle.Frame && this.BearerBarWidth > 0d)
                        this.marginInches = BarcodeHelpers.ToInches(this.Unit, this.Margin) + BarcodeHelpers.ToInches(this.Unit, this.BearerBarWidth);

                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.MailmarkCMDM:
                    // Mailmark CMDM sets only format, module size and reversal from the Data
                    // Matrix settings.
                    DataMatrixCoder c_mailmarkCMDM = new DataMatrixCoder();
                    symbol = c_mailmarkCMDM;
                    c_mailmarkCMDM.SetFormat(this.DataMatrixFormat);
                    c_mailmarkCMDM.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_mailmarkCMDM.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Mailmark4StateC:
                case Symbology.Mailmark4StateL:
                    PostalBarcode c_mailmark = new PostalBarcode();
                    symbol = c_mailmark;
                    symbol.SetGapWidth(BarcodeHelpers.ToInches(this.Unit, this.PostalBarWidth));
                    symbol.SetGuardHeight(BarcodeHelpers.ToInches(this.Unit, this.PostalAscenderHeight));
                    symbol.SetQuietZone(BarcodeHelpers.ToInches(this.Unit, this.PostalTrackerHeight));
                    // True only for the L variant; the C variant passes false.
                    c_mailmark.SetLongFormat(this.Symbology == Symbology.Mailmark4StateL);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DotCode:
                    // DotCode passes rows, columns, mirror, module size, encoding name and the GS1
                    // flag.
                    DotCodeEncoder c_dotCode = new DotCodeEncoder();
                    symbol = c_dotCode;
                    c_dotCode.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DotCodeModuleSize));
                    c_dotCode.SetMirror(this.DotCodeMirror);
                    c_dotCode.SetRows(this.DotCodeRows);
                    c_dotCode.SetColumns(this.DotCodeColumns);
                    c_dotCode.SetEncodingName(this.DotCodeEncodingName);
                    c_dotCode.SetProcessGs1(this.Gs1Escapes);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.GS1AztecCode:
                    // GS1 Aztec has no ProcessTilde or size setting; the GS1 flag goes to
                    // SetProcessGs1.
                    Gs1AztecCodeBarcode c_gs1AztecCode = new Gs1AztecCodeBarcode();
                    symbol = c_gs1AztecCode;
                    c_gs1AztecCode.SetFormat(this.AztecCodeFormat);
                    c_gs1AztecCode.SetErrorCorrection(this.AztecErrorCorrection);
                    c_gs1AztecCode.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.AztecModuleSize));
                    c_gs1AztecCode.SetEncodingName(this.AztecEncodingName);
                    c_gs1AztecCode.SetProcessGs1(this.Gs1Escapes);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Pharmacode2D:
                    // Pharmacode2D combines the Data Matrix settings with trigger mark, color
                    // field mode and eight color slots.
                    Pharmacode2DLayout c_pharmaCode2D = new Pharmacode2DLayout();
                    symbol = c_pharmaCode2D;
                    c_pharmaCode2D.SetEncoding(this.DataMatrixEncoding);
                    c_pharmaCode2D.SetFormat(this.DataMatrixFormat);
                    c_pharmaCode2D.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_pharmaCode2D.SetSymbolCount(this.StructuredAppendCount);
                    c_pharmaCode2D.SetSymbolIndex(this.StructuredAppendIndex);
                    c_pharmaCode2D.SetFileId(this.StructuredAppendFileId);
                    c_pharmaCode2D.SetEncodingName(this.DataMatrixEncodingName);
                    c_pharmaCode2D.SetProcessTilde(this.ProcessTilde);
                    c_pharmaCode2D.IsReversed = this.DataMatrixReverse;
                    c_pharmaCode2D.TriggerMark = this.Pharmacode2DTriggerMark;
                    c_pharmaCode2D.ColorFields = this.Pharmacode2DColorFields;
                    // CellColorIndexes is written at indexes 0 to 7, one per color property.
                    c_pharmaCode2D.CellColorIndexes[0] = this.Pharmacode2DColor1;
                    c_pharmaCode2D.CellColorIndexes[1] = this.Pharmacode2DColor2;
                    c_pharmaCode2D.CellColorIndexes[2] = this.Pharmacode2DColor3;
                    c_pharmaCode2D.CellColorIndexes[3] = this.Pharmacode2DColor4;
                    c_pharmaCode2D.CellColorIndexes[4] = this.Pharmacode2DColor5;
                    c_pharmaCode2D.CellColorIndexes[5] = this.Pharmacode2DColor6;
                    c_pharmaCode2D.CellColorIndexes[6] = this.Pharmacode2DColor7;
                    c_pharmaCode2D.CellColorIndexes[7] = this.Pharmacode2DColor8;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.ChannelCode:
                    // Channel Code sets its channel count as ModuleCount alongside the common
                    // linear sizes.
                    CombinationEncoder c_channelCode = new CombinationEncoder();
                    symbol = c_channelCode;
                    c_channelCode.ModuleCount = this.ChannelCodeChannels;
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.JABCode:
                    // JABCode passes module size, color count, symbol count, encoding name,
                    // versions and positions, then the text.
                    JabCodeEncoder c_jab = new JabCodeEncoder();
                    symbol = c_jab;
                    c_jab.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.JabCodeModuleSize));
                    c_jab.SetColorCount(this.JabCodeColors);
                    c_jab.SetSymbolCount(this.JabCodeSymbolCount);
                    c_jab.SetEncodingName(this.JabCodeEncodingName);
                    c_jab.SetSymbolVersions(this.JabCodeSymbolVersions);
                    c_jab.SetSymbolPositions(this.JabCodeSymbolPositions);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Plessey:
                    // Plessey follows the simple linear path with ShowBorder2.
                    symbol = new LimitedLengthBarcode();
                    symbol.SetIsDrawn(this.ShowBorder2);
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.EPCQRCode:
                    // EPC QR takes the full QR option set, including mask and QRCodeProcessTilde.
                    Pdf417Segmenter c_epcqr = new Pdf417Segmenter();
                    symbol = c_epcqr;
                    c_epcqr.SetEncodingMode(this.QRCodeEncoding);
                    c_epcqr.SetVersion(this.QRCodeVersion);
                    c_epcqr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_epcqr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_epcqr.SetEncodingName(this.QRCodeEncodingName);
                    c_epcqr.SetProcessEscapes(this.QRCodeProcessTilde);
                    c_epcqr.SetMask(this.QRCodeMask);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Code49:
                    // Code 49 follows the simple linear path.
                    symbol = new Code49Barcode();
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.CodablockF:
                case Symbology.HibcLicCodablockF:
                case Symbology.HibcPasCodablockF:
                    // The two HIBC Codablock F variants get the check character flag; plain
                    // Codablock F has no extra settings.
                    if (this.Symbology == Symbology.HibcLicCodablockF)
                    {
                        HibcLicCodablockFBarcode c_hibclicCodaBlockF = new HibcLicCodablockFBarcode();
                        symbol = c_hibclicCodaBlockF;
                        c_hibclicCodaBlockF.SetAddCheckChar(this.HibcAddCheckChar);
                    }
                    else if (this.Symbology == Symbology.HibcPasCodablockF)
                    {
                        HibcPasCodablockFBarcode c_hibcPasCodaBlockF = new HibcPasCodablockFBarcode();
                        symbol = c_hibcPasCodaBlockF;
                        c_hibcPasCodaBlockF.SetAddCheckChar(this.HibcAddCheckChar);
                    }
                    else
                    {
                        symbol = new CodablockFBarcode();
                    }

                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Tlc39:
                    CompositeSymbol c_Tlc39 = new CompositeSymbol();
                    symbol = c_Tlc39;
                    // TLC39 passes both of its own widths before the common linear sizes.
                    c_Tlc39.SetNarrowWidth(BarcodeHelpers.ToInches(this.Unit, this.Tlc39NarrowBarWidth));
                    c_Tlc39.SetWideWidth(BarcodeHelpers.ToInches(this.Unit, this.Tlc39BarHeight));
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.TriOptic:
                    // TriOptic follows the simple linear path.
                    symbol = new DelimitedBarcode();
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DINSpecQRCode:
                    // DIN SPEC QR takes the full QR option set like EPC QR.
                    DinSpecQRCodeBarcode c_DINSpecqr = new DinSpecQRCodeBarcode();
                    symbol = c_DINSpecqr;
                    c_DINSpecqr.SetEncodingMode(this.QRCodeEncoding);
                    c_DINSpecqr.SetVersion(this.QRCodeVersion);
                    c_DINSpecqr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_DINSpecqr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_DINSpecqr.SetEncodingName(this.QRCodeEncodingName);
                    c_DINSpecqr.SetProcessEscapes(this.QRCodeProcessTilde);
                    c_DINSpecqr.SetMask(this.QRCodeMask);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DINSpecDataMatrix:
                    // DIN SPEC Data Matrix has no structured append settings.
                    DinSpecDataMatrixBarcode c_dinSpecdm = new DinSpecDataMatrixBarcode();
                    symbol = c_dinSpecdm;
                    c_dinSpecdm.SetEncoding(this.DataMatrixEncoding);
                    c_dinSpecdm.SetFormat(this.DataMatrixFormat);
                    c_dinSpecdm.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.DataMatrixModuleSize));
                    c_dinSpecdm.SetProcessTilde(this.ProcessTilde);
                    c_dinSpecdm.IsReversed = this.DataMatrixReverse;
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.RectMicroQRCode:
                    // Rectangular Micro QR uses RectMicroQRCodeVersion and no mask.
                    MicroQrCodeEncoder c_rectmqr = new MicroQrCodeEncoder();
                    symbol = c_rectmqr;
                    c_rectmqr.SetEncodingMode(this.QRCodeEncoding);
                    c_rectmqr.SetVersion(this.RectMicroQRCodeVersion);
                    c_rectmqr.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_rectmqr.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_rectmqr.SetEncodingName(this.QRCodeEncodingName);
                    c_rectmqr.SetProcessEscapes(this.QRCodeProcessTilde);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.GS1RectMicroQRCode:
                    CheckedTextSymbology c_gs1qrect = new CheckedTextSymbology();
                    symbol = c_gs1qrect;
                    c_gs1qrect.SetEncodingMode(this.QRCodeEncoding);
                    c_gs1qrect.SetVersion(this.RectMicroQRCodeVersion);
                    c_gs1qrect.SetErrorCorrectionLevel(this.QRCodeErrorCorrection);
                    c_gs1qrect.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.QRCodeModuleSize));
                    c_gs1qrect.SetEncodingName(this.QRCodeEncodingName);
                    // The GS1 flag goes to SetShowHeader in this branch.
                    c_gs1qrect.SetShowHeader(this.Gs1Escapes);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.DAFT:
                    // DAFT uses the postal dimensions only.
                    symbol = new DaftBarcode();
                    symbol.SetGapWidth(BarcodeHelpers.ToInches(this.Unit, this.PostalBarWidth));
                    symbol.SetGuardHeight(BarcodeHelpers.ToInches(this.Unit, this.PostalAscenderHeight));
                    symbol.SetQuietZone(BarcodeHelpers.ToInches(this.Unit, this.PostalTrackerHeight));
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.PharmacodeTwoTrack:
                    // Two-track Pharmacode follows the simple linear path, not the Pharmacode
                    // width settings.
                    symbol = new PharmacodeTwoTrackBarcode();
                    symbol.SetNarrowBar(BarcodeHelpers.ToInches(this.Unit, this.BarHeight));
                    symbol.SetModuleWidth(BarcodeHelpers.ToInches(this.Unit, this.NarrowBarWidth));
                    symbol.SetWideRatio(this.ResolutionDpi);
                    symbol.SetValueText(this.Code);
                    break;

                case Symbology.Ultracode:
                    UltracodeEncoder c_ultracode = new UltracodeEncoder();
                    symbol = c_ultracode;
                    c_ultracode.SetModuleSize(BarcodeHelpers.ToInches(this.Unit, this.UltracodeModuleSize));
                    // The enum's numeric value plus one. For example, a member whose value is 0
                    // becomes level 1.
                    c_ultracode.ErrorCorrectionLevel = (int)this.UltracodeErrorCorrection + 1;
                    symbol.SetValueText(this.Code);
                    break;
            }

            // These shared settings reach whichever encoder was chosen. If Symbology matched no
            // case, that is the default encoder, which then has no value text.
            symbol.SetShowChecksum(this.ShowChecksum);
            // SetAutoSize receives the per-render checksum display flag, which VIN Code 39 has
            // forced off.
            symbol.SetAutoSize(displayChecksumForRender);
            symbol.SetShowLabel(this.DisplayStartStopChar);
            // The text visibility flag goes to SetFitToWidth.
            symbol.SetFitToWidth(this.ShowText2);
            // BarcodeHeight, converted to inches, applies to every symbology here.
            symbol.SetBarHeight(BarcodeHelpers.ToInches(this.Unit, this.BarcodeHeight));
            // Scale2, converted to inches, goes to SetBarSpacing.
            symbol.SetBarSpacing(BarcodeHelpers.ToInches(this.Unit, this.Scale2));
            // Runs after every setter and before the collection is read back.
            symbol.ResetBarCollection();

            // Replaces Bars as a whole. A null result is turned into an empty collection the next
            // time the Bars getter runs.
            this.Bars = symbol.GetBarCollection();
            this.customText = symbol.GetCustomText();
            // Filled only on success; on any earlier throw Extras stays null from the start of
            // Render.
            this.Extras = symbol.GetProperties();
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Reports through isavail whether the license check passed. On success it also replaces the
    /// data text, the notice font name and color, and a too-small notice font size.
    /// </summary>
    internal void RenderLicense(bool skipCheck, out bool isavail)
    {
        // When skipCheck is true, isavail is false and no other field changes.
        if (!skipCheck)
        {
            byte[] o = null;
            byte[] m = null;
            byte[] n = null;

            // The owner and the key are loaded together from application settings only when the
            // owner is null or empty. A stored key with an empty owner is replaced too.
            if (this.licenseOwner == null || this.licenseOwner.Length == 0)
            {
                this.licenseOwner = ConfigurationSettings.AppSettings[ConstantTables.TextValueB];
                this.licenseKey = ConfigurationSettings.AppSettings[ConstantTables.TextValueC];
            }

            // Symbologies listed by IsLicensedSymbology, and owners whose text contains
            // ConstantTables.TextValueA, use pattern tables D, E and F. All other cases use A, B
            // and C.
            if (IsLicensedSymbology(this.Symbology))
            {
                o = ExpiryValidator.patternTableD;
                m = ExpiryValidator.patternTableE;
                n = ExpiryValidator.patternTableF;
            }
            else if (this.licenseOwner != null && this.licenseOwner.IndexOf(ConstantTables.TextValueA) != -1)
            {
                o = ExpiryValidator.patternTableD;
                m = ExpiryValidator.patternTableE;
                n = ExpiryValidator.patternTableF;
            }
            else
            {
                o = ExpiryValidator.patternTableA;
                m = ExpiryValidator.patternTableB;
                n = ExpiryValidator.patternTableC;
            }

            // The owner, the key and the chosen three tables go to ExpiryValidator.IsLicenseValid,
            // which decides the outcome.
            if (ExpiryValidator.IsLicenseValid(this.licenseOwner, this.licenseKey, o, m, n))
            {
                // A notice font size below 8 is raised to ConstantTables.TableSize. Sizes of 8 or
                // more are kept.
                if (this.noticeFontSize < 8d)
                    this.noticeFontSize = ConstantTables.TableSize;

                // The notice takes the current text color, replacing any NoticeColor value.
                this.noticeColor = this.textColor;

                // dataText and noticeFontName are replaced with UTF-8 text from byte tables.
                // DataTextFormat is applied to this dataText later in Render.
                this.dataText = Encoding.UTF8.GetString(ConstantTables.ByteTableA);
                this.noticeFontName = Encoding.UTF8.GetString(ConstantTables.ByteTableB);

                isavail = true;
            }
            else
                isavail = false;
        }
        else
            isavail = false;
    }

    /// <summary>
    /// Returns true only for the symbologies listed in the switch. Every other value, including the
    /// default Code39, returns false.
    /// </summary>
    internal static bool IsLicensedSymbology(Symbology s)
    {
        bool b = false;

        // Only the table selection in RenderLicense depends on this result.
        switch (s)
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
            case Symbology.GS1DataBarTruncated:
            case Symbology.GS1DataBar14Truncated:
            case Symbology.Rss14Truncated:
            case Symbology.GS1DataBarStacked:
            case Symbology.GS1DataBar14Stacked:
            case Symbology.Rss14Stacked:
            case Symbology.GS1DataBarStackedOmnidirectional:
            case Symbology.GS1DataBar14StackedOmnidirectional:
            case Symbology.Rss14StackedOmnidirectional:
            case Symbology.GS1DataBarLimited:
            case Symbology.RssLimited:
            case Symbology.GS1DataBarExpanded:
            case Symbology.RssExpanded:
            case Symbology.GS1DataBarExpandedStacked:
            case Symbology.RssExpandedStacked:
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
            case Symbology.GS1QRCode:
            case Symbology.Ppn:
            case Symbology.IFAsecurPharm:
            case Symbology.HibcLicDataMatrix:
            case Symbology.HibcLicQRCode:
            case Symbology.HibcLicAztecCode:
            case Symbology.HibcPasDataMatrix:
            case Symbology.HibcPasQRCode:
            case Symbology.HibcPasAztecCode:
            case Symbology.Isbt128DataMatrix:
            case Symbology.DeutschePostResponsePlusPostMatrix:
            case Symbology.HanXinCode:
            case Symbology.MailmarkCMDM:
            case Symbology.DotCode:
            case Symbology.GS1AztecCode:
            case Symbology.SwissQRCode:
            case Symbology.Pharmacode2D:
            case Symbology.JABCode:
            case Symbology.EPCQRCode:
            case Symbology.Code49:
            case Symbology.CodablockF:
            case Symbology.Tlc39:
            case Symbology.HibcLicCodablockF:
            case Symbology.HibcPasCodablockF:
            case Symbology.DINSpecQRCode:
            case Symbology.DINSpecDataMatrix:
            case Symbology.RectMicroQRCode:
            case Symbology.GS1RectMicroQRCode:
            case Symbology.VINQRCode:
            case Symbology.VINDataMatrix:
            case Symbology.Ultracode:
                b = true;
                break;
        }
        return b;
    }

    #endregion
}
