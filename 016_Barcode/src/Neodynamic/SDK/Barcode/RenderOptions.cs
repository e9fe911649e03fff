/*
 * Holds every option for one barcode as private fields behind Get/Set method pairs and turns them
 * into a concrete encoder when Build runs. Build clears the render info, runs TryLoadLicense,
 * applies the optional code and text format strings, and then switches on the symbology to create
 * one BarcodeBase subclass. Each case copies only the options that symbology reads, converting
 * lengths to inches with the current unit. Shared display settings follow the switch, Encode runs,
 * and the encoder's render state, result string and render info are copied back here. Static
 * helpers compute check digits, test prefixes and patterns, and reshape ISBN, ISSN and ISMN input
 * before encoding.
 */
#pragma warning disable 0219
#pragma warning disable 0162

namespace Neodynamic.SDK.Barcode {
internal sealed partial class RenderOptions
{
    /// <summary>
    /// Caption text. When the license check in TryLoadLicense passes it is replaced by decoded
    /// notice bytes, and Build may then rewrite it through textFormat. Build does not pass it to
    /// the encoder.
    /// </summary>
    private string text;
    /// <summary>
    /// Data to encode. Build hands it to nearly every encoder through SetText, and when codeFormat
    /// is set it overwrites this field with the formatted result.
    /// </summary>
    private string code;
    private global::System.Drawing.Color backColor;
    private global::System.Drawing.Color foreColor;
    private bool fontBold;
    private bool fontItalic;
    private bool fontUnderline;
    private bool fontStrikeout;
    private string fontName;
    private global::System.Drawing.Color textForeColor;
    private double fontSize;
    private double barHeight;
    private double barWidth;
    private double barRatio;
    private global::Neodynamic.SDK.Barcode.Rotate rotate;
    /// <summary>
    /// Besides spacing text, this seeds BearerFrameOffset: Build converts it to inches on every
    /// run, and the Frame bearer cases add one bearer bar width to it.
    /// </summary>
    private double textSpacing;
    private bool displayStartStopChar;
    /// <summary>
    /// Top and bottom alignment are kept from being equal by SetTopAlignment and
    /// SetBottomAlignment, which move the other side to the mirrored value through SwapAlignment.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.Alignment topAlignment;
    private global::Neodynamic.SDK.Barcode.Alignment bottomAlignment;
    private double textOffset;
    private global::System.Drawing.Color borderColor;
    /// <summary>
    /// Passed to many encoders, but several cases ignore it and force a fixed value: HIBC and VIN
    /// Code 39, the USPS tray and sack labels and KIX hide text, while Identcode, Leitcode, ITF-14
    /// and DHL AWB always show it.
    /// </summary>
    private bool showText;
    private double offsetX;
    private double offsetY;
    private double scaleX;
    private double scaleY;
    /// <summary>
    /// Tall and short bar heights are read only by the Planet and Postnet case, after conversion to
    /// inches; the other four-state postal cases use the postal* fields instead.
    /// </summary>
    private double tallBarHeight;
    private double shortBarHeight;
    /// <summary>
    /// Applied to every encoder after the symbology switch. Turning it on through its setter also
    /// forces the bottom alignment to BelowCenter.
    /// </summary>
    private bool extendedGuardBars;
    /// <summary>
    /// A length in the current unit; Build converts it to inches and applies it to every encoder
    /// after the switch.
    /// </summary>
    private double guardBarHeight;
    private bool autoFit;
    private bool displayChecksum;
    /// <summary>
    /// Postal bar sizes feed the four-state cases (Intelligent Mail, the Royal Mail group,
    /// Australia Post, Japan Post, Mailmark four-state and DAFT) in place of barHeight and
    /// barWidth.
    /// </summary>
    private double postalTallBarHeight;
    private double postalShortBarHeight;
    private double postalBarWidth;
    /// <summary>
    /// Starts true. Royal Mail and Singapore Post pass it to their encoder, while the KIX symbology
    /// hides the check character regardless of this value.
    /// </summary>
    private bool showCheckChar = true;
    /// <summary>
    /// A nonzero style together with a positive bearerBarWidth makes Build add twice the width to
    /// the bar height and set HasBearerBars; the Frame style also moves BearerFrameOffset.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.BearerBarStyle bearerBarStyle;
    private double bearerBarWidth;
    /// <summary>
    /// Starts true and is set back to true by many setters when their value changes; within this
    /// class only SetEnabled(true) calls reach it, so it goes false only when a caller passes
    /// false.
    /// </summary>
    private bool enabled = true;
    /// <summary>
    /// Unit for every user length. Build turns each length into inches with
    /// BarcodeUtils2.ToInches(unit, value) before handing it to an encoder; ratios, counts and
    /// enums are passed unconverted.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.BarcodeUnit unit;
    /// <summary>
    /// Converted to inches and applied to every encoder after the symbology switch.
    /// </summary>
    private double extraSpacing;
    /// <summary>
    /// Chooses the case in Build and, through UsesSpecialLicense, the key set used in
    /// TryLoadLicense. Defaults to Code39.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.Symbology symbology = global::Neodynamic.SDK.Barcode.Symbology.Code39;
    /// <summary>
    /// Build copies this into a local and sends the local through SetDisplayCode, which lets the
    /// VIN Code 39 case switch it off for one build without touching this field.
    /// </summary>
    private bool addChecksum = true;
    /// <summary>
    /// Bar list from the last successful Encode. GetRenderState creates an empty one on demand, so
    /// it is null only before the first read or after SetRenderState(null).
    /// </summary>
    private global::Neodynamic.SDK.Barcode.BarCollection renderState;
    private global::Neodynamic.SDK.Barcode.CodabarStartStopChar codabarStartChar;
    private global::Neodynamic.SDK.Barcode.CodabarStartStopChar codabarStopChar;
    /// <summary>
    /// Starts true. Read by the plain Code39 branch and by Code93; HIBC Code 39 forces full ASCII
    /// on and VIN Code 39 forces it off whatever this holds.
    /// </summary>
    private bool code39FullAsciiMode = true;
    private global::Neodynamic.SDK.Barcode.Code128 code128CharSet;
    private global::Neodynamic.SDK.Barcode.Code16k code16kMode;
    /// <summary>
    /// Supplement margins and code are shared by the EAN-13, EAN-8, UPC-A and UPC-E cases; the two
    /// margins go through ToInches, the code string is passed unchanged.
    /// </summary>
    private double supplementTopMargin = 0.15;
    private double supplementSeparation = 0.15;
    private string supplementCode = "0";
    private global::Neodynamic.SDK.Barcode.DataMatrixFormat dataMatrixFormat;
    private global::Neodynamic.SDK.Barcode.DataMatrixEncoding dataMatrixEncoding;
    private global::Neodynamic.SDK.Barcode.Supplement supplement;
    private global::Neodynamic.SDK.Barcode.UpcE upcESystem;
    /// <summary>
    /// Rows and columns are passed unchanged to the encoder for Pdf417, CompactPdf417 and
    /// MacroPdf417; the MicroPdf417 case does not receive them.
    /// </summary>
    private int pdf417Columns;
    private int pdf417Rows;
    /// <summary>
    /// Starting error correction level for the PDF417 group; MicroPdf417 does not receive it.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.Pdf417ErrorCorrection pdf417ErrorCorrection = global::Neodynamic.SDK.Barcode.Pdf417ErrorCorrection.Level2;
    private global::Neodynamic.SDK.Barcode.Pdf417CompactionType pdf417CompactionType;
    private bool pdf417SimpleLayout;
    /// <summary>
    /// Passed to the EAN-13, EAN-8, UPC-A and UPC-E encoders together with their CompositeMode.
    /// </summary>
    private bool compositeFlag;
    private global::Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel qrErrorCorrection = global::Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel.M;
    private global::Neodynamic.SDK.Barcode.QRCodeEncoding qrEncoding;
    private global::Neodynamic.SDK.Barcode.QRCodeVersion qrVersion;
    /// <summary>
    /// Starts from an entry of the resource string table and is passed as the encoding name to the
    /// QR-style cases.
    /// </summary>
    private string qrEncodingName = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709359776);
    private global::Neodynamic.SDK.Barcode.MicroQRCodeVersion microQRVersion;
    private global::Neodynamic.SDK.Barcode.FIM fim;
    /// <summary>
    /// Segment count for the UspsHorizontalBars case; starts at 10.
    /// </summary>
    private int horizontalBarsCount = 10;
    private global::Neodynamic.SDK.Barcode.TelepenEncoding telepenEncoding;
    /// <summary>
    /// Module sizes are in the current unit and go through ToInches; each family reads its own
    /// field, so changing the QR size leaves Data Matrix and Aztec sizes alone.
    /// </summary>
    private double qrModuleSize = 0.0417;
    private double dataMatrixModuleSize = 0.0417;
    private double aztecModuleSize = 0.0417;
    /// <summary>
    /// Narrow, wide and gap widths are read only by the Pharmacode case, which uses them instead of
    /// barWidth.
    /// </summary>
    private double pharmacodeNarrowBarWidth = 0.0208;
    private double pharmacodeWideBarWidth = 0.0625;
    private double pharmacodeGapWidth = 0.0417;
    private global::Neodynamic.SDK.Barcode.AztecCodeFormat aztecFormat;
    /// <summary>
    /// Passed unchanged to all four Aztec cases (plain, HIBC LIC, HIBC PAS and GS1); starts at 23.
    /// </summary>
    private int aztecErrorCorrection = 23;
    /// <summary>
    /// Starts at -1 and is passed only to the plain AztecCode encoder; the HIBC and GS1 Aztec cases
    /// do not receive a layer count.
    /// </summary>
    private int aztecLayers = -1;
    /// <summary>
    /// File id, segment index and segment data reach the encoder only for MacroPdf417 and
    /// MicroPdf417.
    /// </summary>
    private int pdf417FileId;
    private int pdf417SegmentIndex;
    private string pdf417SegmentData = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360746);
    private double pdf417ErrorCorrectionRatio;
    private global::Neodynamic.SDK.Barcode.MicroPdf417Version microPdf417Version;
    /// <summary>
    /// Read by the Isbt128 linear case and the Isbt128DataMatrix case.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.Isbt128DataStructure isbt128DataStructure;
    private string pdf417EncodingName = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709359776);
    /// <summary>
    /// Starts true. Passed to the HIBC encoders of every family: Code 128, Code 39, Data Matrix, QR
    /// Code, Aztec and Codablock F, in some of them as their ShowText setting.
    /// </summary>
    private bool hibcHumanReadable = true;
    private bool textAntiAlias;
    /// <summary>
    /// Read by the Data Matrix style cases (plain, Semacode, VIN, HIBC, ISBT, PostMatrix,
    /// Pharmacode2D, DIN Spec) and used as the escape sequence flag for the HIBC QR cases.
    /// </summary>
    private bool processTilde;
    private global::Neodynamic.SDK.Barcode.MsiChecksum msiChecksum;
    /// <summary>
    /// Starts as a zero Margin; SetQuietzone replaces it and marks the options enabled even for an
    /// equal value.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.Margin quietzone = new global::Neodynamic.SDK.Barcode.Margin(0d);
    private global::System.Drawing.Color noticeColor = global::System.Drawing.Color.Black;
    private bool noticeFontBold;
    private bool noticeFontItalic;
    private bool noticeFontUnderline;
    private bool noticeFontStrikeout;
    /// <summary>
    /// Notice settings are not read by Build; TryLoadLicense overwrites noticeText and noticeColor
    /// and raises a small noticeFontSize when the license check passes.
    /// </summary>
    private string noticeText = "";
    private double noticeFontSize = 8d;
    private string noticeFontName = string.Empty;
    /// <summary>
    /// Read by the GS1 DataBar Expanded Stacked case. Starts at 4, and SetSegmentsPerRow keeps it
    /// an even number from 2 to 22.
    /// </summary>
    private int segmentsPerRow = 4;
    /// <summary>
    /// MaxiCode mode, symbol index and symbol count reach the MaxiCode encoder only; the mode is
    /// read straight from this field, not through its getter.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.MaxiCodeModes maxiCodeMode = global::Neodynamic.SDK.Barcode.MaxiCodeModes.Mode4;
    private bool maxiCodeStructuredAppend;
    private int maxiCodeSymbolIndex = 1;
    private int maxiCodeSymbolCount = 1;
    private string aztecMessageId = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709359776);
    /// <summary>
    /// Structured append index, count and file id are passed to the Data Matrix style encoders; the
    /// DIN Spec and Mailmark Data Matrix cases do not receive them.
    /// </summary>
    private int structuredAppendIndex = 1;
    private int structuredAppendCount = 1;
    private string structuredAppendFileId = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709368908);
    /// <summary>
    /// MICR bar and space widths are comma-separated numbers in the current unit, parsed with the
    /// invariant culture by the MICRE13B case. The empty default fails to parse, so that case then
    /// sets no widths.
    /// </summary>
    private string micrBarWidths = string.Empty;
    private double micrBarHeight;
    private string micrSpaceWidths = string.Empty;
    private bool aztecReaderInitialization;
    /// <summary>
    /// Distance in inches between the bars and the text: textSpacing, plus one bearer bar width
    /// when a Frame bearer is drawn. Build recomputes it on every run.
    /// </summary>
    internal double BearerFrameOffset;
    /// <summary>
    /// Set by Build for the EAN-13, EAN-8, UPC-A and UPC-E groups and cleared at the start of every
    /// build.
    /// </summary>
    internal bool IsEanUpc;
    /// <summary>
    /// True after a build whose case added bearer bars to the bar height; cleared at the start of
    /// every build.
    /// </summary>
    internal bool HasBearerBars;
    /// <summary>
    /// Copied from the encoder's GetResult after Encode; a build that throws leaves the previous
    /// value.
    /// </summary>
    internal string Result = string.Empty;
    internal float ScaleFactor = -1f;
    /// <summary>
    /// Owner and key checked in TryLoadLicense. Both are read from the application settings only
    /// when the owner is null or empty, so values set in code win.
    /// </summary>
    internal string LicenseOwner = string.Empty;
    internal string LicenseKey = string.Empty;
    private bool qrEscapeSequences;
    private global::System.Drawing.Text.TextRenderingHint textRenderingHint;
    /// <summary>
    /// Passed to the EAN-13, EAN-8, UPC-A, UPC-E and add-on encoders.
    /// </summary>
    private bool quietZoneMark;
    private string dataMatrixExtraData = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709359776);
    /// <summary>
    /// Composite format string applied to the code in Build with the raw code as argument {0}.
    /// unformattedCode keeps the raw input and formattedCode the last output, so a second build
    /// without a new code formats the raw value again instead of the formatted one.
    /// </summary>
    private string codeFormat = string.Empty;
    private string unformattedCode;
    private string formattedCode;
    /// <summary>
    /// Same scheme as codeFormat, applied to the caption text: unformattedText keeps the raw text
    /// and formattedText the last output of string.Format.
    /// </summary>
    private string textFormat = string.Empty;
    private string unformattedText;
    private string formattedText;
    /// <summary>
    /// Passed to the HIBC Data Matrix, QR Code and Aztec encoders; for HIBC LIC QR Code it goes to
    /// SetLinkedMode.
    /// </summary>
    private bool hibcAddChecksum;
    /// <summary>
    /// Han Xin has its own tilde flag; processTilde is not read by the Han Xin case.
    /// </summary>
    private bool hanXinProcessTilde;
    private global::Neodynamic.SDK.Barcode.HanXinCodeEncoding hanXinEncoding;
    private global::Neodynamic.SDK.Barcode.HanXinCodeErrorCorrectionLevel hanXinErrorCorrection;
    private global::Neodynamic.SDK.Barcode.HanXinCodeVersion hanXinVersion;
    private string hanXinEncodingName = global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709359776);
    private double hanXinModuleSize = 0.0417;
    private global::Neodynamic.SDK.Barcode.ItfHmark itfLeftHmark;
    private global::Neodynamic.SDK.Barcode.ItfHmark itfRightHmark;
    private bool logoEnabled;
    /// <summary>
    /// Table from the encoder's GetRenderInfo. Build sets it to null before doing anything else, so
    /// after a failed build it stays null.
    /// </summary>
    private global::System.Collections.Hashtable renderInfo = new global::System.Collections.Hashtable();
    private string logoSource = string.Empty;
    private string logoFormat = string.Empty;
    private global::Neodynamic.SDK.Barcode.LogoPosition logoPosition;
    private int logoSize = 20;
    private int logoTransparency = 100;
    private bool dotCodeAutoSize = true;
    /// <summary>
    /// Passed to the EAN/UPC, GS1-128, GS1 DataBar, GS1 Data Matrix, GS1 QR, DotCode, GS1 Aztec and
    /// GS1 rectangular Micro QR encoders, under several setter names.
    /// </summary>
    private bool gs1Enabled;
    private int dotCodeColumns;
    private int dotCodeRows;
    private bool dotCodeMirror;
    private double dotCodeModuleSize = 0.0417;
    private string dotCodeEncodingName = string.Empty;
    private global::Neodynamic.SDK.Barcode.DotCodeModuleShape dotCodeModuleShape;
    private double dotCodeDotSize;
    /// <summary>
    /// Passed as UseDotModules to every Data Matrix style encoder, including the Mailmark and DIN
    /// Spec ones.
    /// </summary>
    private bool useDotModules;
    private global::Neodynamic.SDK.Barcode.Pharmacode2DTriggerMark pharmacode2DTriggerMark = global::Neodynamic.SDK.Barcode.Pharmacode2DTriggerMark.Left;
    private global::Neodynamic.SDK.Barcode.Pharmacode2DColorFields pharmacode2DColorFields = global::Neodynamic.SDK.Barcode.Pharmacode2DColorFields.Standard;
    /// <summary>
    /// Eight color values copied into ColorIndexes[0] to [7] of the Pharmacode2D encoder, in order,
    /// without change.
    /// </summary>
    private int pharmacode2DColor1 = -10576834;
    private int pharmacode2DColor2 = -4702169;
    private int pharmacode2DColor3 = -11961661;
    private int pharmacode2DColor4 = -988412;
    private int pharmacode2DColor5 = -14146700;
    private int pharmacode2DColor6 = -6765919;
    private int pharmacode2DColor7 = -3440612;
    private int pharmacode2DColor8 = -8769928;
    /// <summary>
    /// Sent as Dimension to the ChannelCode encoder; starts at 8.
    /// </summary>
    private int channelCodeChannels = 8;
    private double jabModuleSize = 0.0417;
    /// <summary>
    /// JAB Code color count, symbol count and the three per-symbol strings go to the JABCode
    /// encoder as stored.
    /// </summary>
    private int jabColorCount = 8;
    private int jabSymbolCount = 1;
    private string jabSymbolPositions = string.Empty;
    private string jabSymbolEccLevels = string.Empty;
    private string jabSymbolVersions = string.Empty;
    /// <summary>
    /// Read only by the Code11 case, which copies it into UseTwoCheckDigits.
    /// </summary>
    private bool code11TwoCheckDigits;
    /// <summary>
    /// Width and height for the Tlc39 case, in the current unit; both go through ToInches.
    /// </summary>
    private double tlc39Width = 0.010416666666666666;
    private double tlc39Height = 0.03125;
    private global::Neodynamic.SDK.Barcode.RectMicroQRCodeVersion rectMicroQRVersion;
    private double ultracodeModuleSize = 0.0417;
    /// <summary>
    /// Build passes its numeric enum value plus one to the Ultracode encoder as
    /// ErrorCorrectionLevel.
    /// </summary>
    private global::Neodynamic.SDK.Barcode.UltracodeErrorCorrection ultracodeErrorCorrection = global::Neodynamic.SDK.Barcode.UltracodeErrorCorrection.Level2;
    private global::Neodynamic.SDK.Barcode.QRCodeMask qrMask;
    private global::Neodynamic.SDK.Barcode.ArtModuleShape artModuleShape;
    private global::Neodynamic.SDK.Barcode.ArtFinderShape artFinderShape;
    /// <summary>
    /// Receives the out result of TryLoadLicense at the start of every build.
    /// </summary>
    internal bool IsValid = true;

    /// <summary>
    /// Sets the defaults the field initializers leave out. Lengths here are plain numbers that
    /// Build later reads in whatever unit is current, and colors go through their setters.
    /// </summary>
    public RenderOptions()
    {
        this.text = string.Empty;
        this.SetForeColor(global::System.Drawing.Color.Black);
        this.SetTextForeColor(global::System.Drawing.Color.Black);
        this.fontSize = 8;
        this.barHeight = 0.2;
        this.tallBarHeight = 0.2;
        this.shortBarHeight = 0.1;
        this.barWidth = 0.010416666666666666;
        this.barRatio = 2;
        this.rotate = global::Neodynamic.SDK.Barcode.Rotate.None;
        this.code = "";
        this.textSpacing = 0.1;
        this.fontBold = false;
        this.fontItalic = false;
        this.fontUnderline = false;
        this.fontStrikeout = false;
        this.fontName = "";
        this.displayStartStopChar = true;
        // Assigned to the fields directly, so the SwapAlignment logic in the alignment setters
        // does not run here.
        this.topAlignment = global::Neodynamic.SDK.Barcode.Alignment.AboveCenter;
        this.bottomAlignment = global::Neodynamic.SDK.Barcode.Alignment.BelowCenter;
        this.textOffset = 0;
        this.SetBorderColor(global::System.Drawing.Color.Black);
        this.showText = true;
        this.offsetX = 0;
        this.offsetY = 0;
        this.scaleX = 1;
        this.scaleY = 1;
        this.SetBackColor(global::System.Drawing.Color.White);
        this.extendedGuardBars = true;
        this.guardBarHeight = 0.25;
        this.autoFit = false;
        this.displayChecksum = true;
        this.postalBarWidth = 0.0313;
        this.postalTallBarHeight = 0.08;
        this.postalShortBarHeight = 0.0208;
        this.bearerBarStyle = global::Neodynamic.SDK.Barcode.BearerBarStyle.None;
        this.bearerBarWidth = 0.05;
    }

    /// <summary>
    /// Never returns null: a null field, from a new object or a SetRenderState(null), is replaced
    /// by a new empty collection that is then kept and returned.
    /// </summary>
    internal global::Neodynamic.SDK.Barcode.BarCollection GetRenderState()
    {
        if (this.renderState == null)
        {
            this.renderState = new global::Neodynamic.SDK.Barcode.BarCollection();
        }
        return this.renderState;
    }

    /// <summary>
    /// Build stores the encoder's collection here after Encode; nothing is checked, so null is
    /// accepted.
    /// </summary>
    internal void SetRenderState(global::Neodynamic.SDK.Barcode.BarCollection value)
    {
        this.renderState = value;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    /// <summary>
    /// Many setters call this with true when their value changes; callers may pass false to clear
    /// it.
    /// </summary>
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public global::Neodynamic.SDK.Barcode.BarcodeUnit GetUnit()
    {
        return this.unit;
    }

    public void SetUnit(global::Neodynamic.SDK.Barcode.BarcodeUnit value)
    {
        this.unit = value;
    }

    public global::Neodynamic.SDK.Barcode.Margin GetQuietzone()
    {
        return this.quietzone;
    }

    /// <summary>
    /// Unlike the guarded setters, this marks the options enabled even when the new margin equals
    /// the old one.
    /// </summary>
    public void SetQuietzone(global::Neodynamic.SDK.Barcode.Margin value)
    {
        this.quietzone = value;
        this.SetEnabled(true);
    }

    public double GetExtraSpacing()
    {
        return this.extraSpacing;
    }

    /// <summary>
    /// Exact double comparison: a value that differs only by rounding counts as a change, and NaN
    /// always does because NaN is unequal to itself.
    /// </summary>
    public void SetExtraSpacing(double value)
    {
        if (this.extraSpacing != value)
        {
            this.extraSpacing = value;
            this.SetEnabled(true);
        }
    }

    public string GetAztecMessageId()
    {
        return this.aztecMessageId;
    }

    /// <summary>
    /// The string comparison is by value, so an equal string does not mark enabled; null and a
    /// non-null string count as different.
    /// </summary>
    public void SetAztecMessageId(string value)
    {
        if (this.aztecMessageId != value)
        {
            this.aztecMessageId = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.MsiChecksum GetMsiChecksum()
    {
        return this.msiChecksum;
    }

    /// <summary>
    /// Build hands this to the MSI encoder through SetChecksumMode after the encoder's text has
    /// been set.
    /// </summary>
    public void SetMsiChecksum(global::Neodynamic.SDK.Barcode.MsiChecksum value)
    {
        if (this.msiChecksum != value)
        {
            this.msiChecksum = value;
            this.SetEnabled(true);
        }
    }

    public string GetText()
    {
        return this.text;
    }

    /// <summary>
    /// Stores the caption without marking enabled. If textFormat is set, Build treats any value
    /// that differs from the last formatted text as new raw input.
    /// </summary>
    public void SetText(string value)
    {
        this.text = value;
    }

    public string GetCode()
    {
        return this.code;
    }

    /// <summary>
    /// When codeFormat is in use, a value that differs from formattedCode becomes the raw input for
    /// the next Build; the formatted output itself is recognised and not formatted twice.
    /// </summary>
    public void SetCode(string value)
    {
        if (this.code != value)
        {
            this.code = value;
            this.SetEnabled(true);
        }
    }

    public global::System.Drawing.Color GetForeColor()
    {
        return this.foreColor;
    }

    /// <summary>
    /// Color setters only store the value; the constructor routes its default colors through them.
    /// </summary>
    public void SetForeColor(global::System.Drawing.Color value)
    {
        this.foreColor = value;
    }

    public global::System.Drawing.Color GetBackColor()
    {
        return this.backColor;
    }

    public void SetBackColor(global::System.Drawing.Color value)
    {
        this.backColor = value;
    }

    public global::System.Drawing.Color GetTextForeColor()
    {
        return this.textForeColor;
    }

    public void SetTextForeColor(global::System.Drawing.Color value)
    {
        this.textForeColor = value;
    }

    public double GetFontSize()
    {
        return this.fontSize;
    }

    public void SetFontSize(double value)
    {
        this.fontSize = value;
    }

    public double GetBarHeight()
    {
        return this.barHeight;
    }

    /// <summary>
    /// The most widely read length in Build. Cases with bearer bars pass this height plus twice the
    /// bearer bar width, both converted to inches; with inch units, 0.2 + 2 × 0.05 gives 0.3.
    /// </summary>
    public void SetBarHeight(double value)
    {
        if (this.barHeight != value)
        {
            this.barHeight = value;
            this.SetEnabled(true);
        }
    }

    public double GetBarWidth()
    {
        return this.barWidth;
    }

    /// <summary>
    /// Converted to inches and sent to most linear encoders; matrix symbologies, postal four-state
    /// cases and Pharmacode use their own size fields instead.
    /// </summary>
    public void SetBarWidth(double value)
    {
        if (this.barWidth != value)
        {
            this.barWidth = value;
            this.SetEnabled(true);
        }
    }

    public double GetBarRatio()
    {
        return this.barRatio;
    }

    /// <summary>
    /// Passed to encoders without ToInches, since it is a ratio and not a length.
    /// </summary>
    public void SetBarRatio(double value)
    {
        if (this.barRatio != value)
        {
            this.barRatio = value;
            this.SetEnabled(true);
        }
    }

    public bool GetFontBold()
    {
        return this.fontBold;
    }

    public void SetFontBold(bool value)
    {
        this.fontBold = value;
    }

    public bool GetFontItalic()
    {
        return this.fontItalic;
    }

    public void SetFontItalic(bool value)
    {
        this.fontItalic = value;
    }

    public bool GetFontUnderline()
    {
        return this.fontUnderline;
    }

    public void SetFontUnderline(bool value)
    {
        this.fontUnderline = value;
    }

    public bool GetFontStrikeout()
    {
        return this.fontStrikeout;
    }

    public void SetFontStrikeout(bool value)
    {
        this.fontStrikeout = value;
    }

    public string GetFontName()
    {
        return this.fontName;
    }

    public void SetFontName(string value)
    {
        this.fontName = value;
    }

    public global::Neodynamic.SDK.Barcode.Rotate GetRotate()
    {
        return this.rotate;
    }

    public void SetRotate(global::Neodynamic.SDK.Barcode.Rotate value)
    {
        this.rotate = value;
    }

    public double GetTextSpacing()
    {
        return this.textSpacing;
    }

    /// <summary>
    /// Always marks the options enabled, even for an equal value. Build converts the spacing to
    /// inches to seed BearerFrameOffset.
    /// </summary>
    public void SetTextSpacing(double value)
    {
        this.textSpacing = value;
        this.SetEnabled(true);
    }

    public bool GetDisplayStartStopChar()
    {
        return this.displayStartStopChar;
    }

    public void SetDisplayStartStopChar(bool value)
    {
        this.displayStartStopChar = value;
    }

    public global::Neodynamic.SDK.Barcode.Alignment GetTopAlignment()
    {
        return this.topAlignment;
    }

    /// <summary>
    /// If the new top value equals the current bottom, SwapAlignment moves the bottom to the
    /// mirrored value first. Example: top AboveCenter, bottom BelowCenter, then
    /// SetTopAlignment(BelowCenter) leaves top BelowCenter and bottom AboveCenter.
    /// </summary>
    public void SetTopAlignment(global::Neodynamic.SDK.Barcode.Alignment value)
    {
        if (value.Equals((object)this.bottomAlignment))
        {
            this.SwapAlignment(value, "PharmaCodeVerticalOrientationAlignment");
        }
        this.topAlignment = value;
    }

    public global::Neodynamic.SDK.Barcode.Alignment GetBottomAlignment()
    {
        return this.bottomAlignment;
    }

    /// <summary>
    /// Mirror of SetTopAlignment: if the new bottom value equals the current top, the top moves to
    /// the mirrored value. Example: top AboveCenter, SetBottomAlignment(AboveCenter) gives top
    /// BelowCenter and bottom AboveCenter.
    /// </summary>
    public void SetBottomAlignment(global::Neodynamic.SDK.Barcode.Alignment value)
    {
        if (value.Equals((object)this.topAlignment))
        {
            this.SwapAlignment(value, "TextAlignment");
        }
        this.bottomAlignment = value;
    }

    public double GetTextOffset()
    {
        return this.textOffset;
    }

    public void SetTextOffset(double value)
    {
        this.textOffset = value;
    }

    public global::System.Drawing.Color GetBorderColor()
    {
        return this.borderColor;
    }

    public void SetBorderColor(global::System.Drawing.Color value)
    {
        this.borderColor = value;
    }

    public bool GetShowText()
    {
        return this.showText;
    }

    /// <summary>
    /// Only a changed value is stored and marks enabled; cases that force their own text visibility
    /// ignore this.
    /// </summary>
    public void SetShowText(bool value)
    {
        if (this.showText != value)
        {
            this.showText = value;
            this.SetEnabled(true);
        }
    }

    public double GetOffsetX()
    {
        return this.offsetX;
    }

    public void SetOffsetX(double value)
    {
        this.offsetX = value;
    }

    public double GetOffsetY()
    {
        return this.offsetY;
    }

    public void SetOffsetY(double value)
    {
        this.offsetY = value;
    }

    public double GetScaleX()
    {
        return this.scaleX;
    }

    public void SetScaleX(double value)
    {
        this.scaleX = value;
    }

    public double GetScaleY()
    {
        return this.scaleY;
    }

    public void SetScaleY(double value)
    {
        this.scaleY = value;
    }

    public double GetTallBarHeight()
    {
        return this.tallBarHeight;
    }

    /// <summary>
    /// Read only by the Planet and Postnet case, converted to inches.
    /// </summary>
    public void SetTallBarHeight(double value)
    {
        if (this.tallBarHeight != value)
        {
            this.tallBarHeight = value;
            this.SetEnabled(true);
        }
    }

    public double GetShortBarHeight()
    {
        return this.shortBarHeight;
    }

    public void SetShortBarHeight(double value)
    {
        if (this.shortBarHeight != value)
        {
            this.shortBarHeight = value;
            this.SetEnabled(true);
        }
    }

    public bool GetExtendedGuardBars()
    {
        return this.extendedGuardBars;
    }

    /// <summary>
    /// Only a change acts. Turning it on calls SetBottomAlignment(BelowCenter), which moves the top
    /// to AboveCenter if it was BelowCenter; turning it off leaves both alignments as they are.
    /// </summary>
    public void SetExtendedGuardBars(bool value)
    {
        if (this.extendedGuardBars != value)
        {
            this.extendedGuardBars = value;
            if (value) this.SetBottomAlignment(global::Neodynamic.SDK.Barcode.Alignment.BelowCenter);
            this.SetEnabled(true);
        }
    }

    public double GetGuardBarHeight()
    {
        return this.guardBarHeight;
    }

    /// <summary>
    /// A length in the current unit, converted to inches and applied to every encoder after the
    /// switch.
    /// </summary>
    public void SetGuardBarHeight(double value)
    {
        if (this.guardBarHeight != value)
        {
            this.guardBarHeight = value;
            this.SetEnabled(true);
        }
    }

    public bool GetAutoFit()
    {
        return this.autoFit;
    }

    public void SetAutoFit(bool value)
    {
        this.autoFit = value;
    }

    public bool GetDisplayChecksum()
    {
        return this.displayChecksum;
    }

    /// <summary>
    /// Applied to every encoder after the symbology switch through SetDisplayChecksum.
    /// </summary>
    public void SetDisplayChecksum(bool value)
    {
        if (this.displayChecksum != value)
        {
            this.displayChecksum = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.BearerBarStyle GetBearerBarStyle()
    {
        return this.bearerBarStyle;
    }

    /// <summary>
    /// The style matters to Build only together with a positive bearerBarWidth; a zero width
    /// disables bearer bars whatever the style.
    /// </summary>
    public void SetBearerBarStyle(global::Neodynamic.SDK.Barcode.BearerBarStyle value)
    {
        if (this.bearerBarStyle != value)
        {
            this.bearerBarStyle = value;
            this.SetEnabled(true);
        }
    }

    public double GetBearerBarWidth()
    {
        return this.bearerBarWidth;
    }

    /// <summary>
    /// Build itself calls this with 0 for the composite GS1-128 and UCC/EAN-128 symbologies, so
    /// after such a build the stored width stays 0 until a caller sets it again.
    /// </summary>
    public void SetBearerBarWidth(double value)
    {
        if (this.bearerBarWidth != value)
        {
            this.bearerBarWidth = value;
            this.SetEnabled(true);
        }
    }

    public bool GetTextAntiAlias()
    {
        return this.textAntiAlias;
    }

    public void SetTextAntiAlias(bool value)
    {
        this.textAntiAlias = value;
    }

    public global::Neodynamic.SDK.Barcode.CodabarStartStopChar GetCodabarStartChar()
    {
        return this.codabarStartChar;
    }

    /// <summary>
    /// Read only by the Codabar case, which also sets the stop character from codabarStopChar.
    /// </summary>
    public void SetCodabarStartChar(global::Neodynamic.SDK.Barcode.CodabarStartStopChar value)
    {
        if (this.codabarStartChar != value)
        {
            this.codabarStartChar = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.CodabarStartStopChar GetCodabarStopChar()
    {
        return this.codabarStopChar;
    }

    public void SetCodabarStopChar(global::Neodynamic.SDK.Barcode.CodabarStartStopChar value)
    {
        if (this.codabarStopChar != value)
        {
            this.codabarStopChar = value;
            this.SetEnabled(true);
        }
    }

    public bool GetAddChecksum()
    {
        return this.addChecksum;
    }

    /// <summary>
    /// Build sends a local copy of this value to every encoder through SetDisplayCode.
    /// </summary>
    public void SetAddChecksum(bool value)
    {
        if (this.addChecksum != value)
        {
            this.addChecksum = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Code128 GetCode128CharSet()
    {
        return this.code128CharSet;
    }

    /// <summary>
    /// Passed as the code set to the plain Code 128, ISBT 128, HIBC 128 and DPD encoders.
    /// </summary>
    public void SetCode128CharSet(global::Neodynamic.SDK.Barcode.Code128 value)
    {
        if (this.code128CharSet != value)
        {
            this.code128CharSet = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Symbology GetSymbology()
    {
        return this.symbology;
    }

    /// <summary>
    /// A change here selects a different case on the next Build and can switch TryLoadLicense to
    /// the other key set.
    /// </summary>
    public void SetSymbology(global::Neodynamic.SDK.Barcode.Symbology value)
    {
        if (this.symbology != value)
        {
            this.symbology = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Code16k GetCode16kMode()
    {
        return this.code16kMode;
    }

    /// <summary>
    /// Read only by the Code16k case.
    /// </summary>
    public void SetCode16kMode(global::Neodynamic.SDK.Barcode.Code16k value)
    {
        if (this.code16kMode != value)
        {
            this.code16kMode = value;
            this.SetEnabled(true);
        }
    }

    public bool GetCode39FullAsciiMode()
    {
        return this.code39FullAsciiMode;
    }

    /// <summary>
    /// Read by plain Code39 and by Code93; the HIBC, VIN, Danish and French Code 39 variants do not
    /// use it.
    /// </summary>
    public void SetCode39FullAsciiMode(bool value)
    {
        if (this.code39FullAsciiMode != value)
        {
            this.code39FullAsciiMode = value;
            this.SetEnabled(true);
        }
    }

    public double GetAztecModuleSize()
    {
        return this.aztecModuleSize;
    }

    /// <summary>
    /// Read by all four Aztec cases and converted to inches.
    /// </summary>
    public void SetAztecModuleSize(double value)
    {
        if (this.aztecModuleSize != value)
        {
            this.aztecModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public double GetDataMatrixModuleSize()
    {
        return this.dataMatrixModuleSize;
    }

    /// <summary>
    /// Read by every Data Matrix style case, converted to inches.
    /// </summary>
    public void SetDataMatrixModuleSize(double value)
    {
        if (this.dataMatrixModuleSize != value)
        {
            this.dataMatrixModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public double GetQRCodeModuleSize()
    {
        return this.qrModuleSize;
    }

    /// <summary>
    /// Read by every QR-style case, including Micro QR and rectangular Micro QR, converted to
    /// inches.
    /// </summary>
    public void SetQRCodeModuleSize(double value)
    {
        if (this.qrModuleSize != value)
        {
            this.qrModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public bool GetProcessTilde()
    {
        return this.processTilde;
    }

    /// <summary>
    /// For the HIBC QR cases Build passes this as the escape sequence flag instead of
    /// qrEscapeSequences.
    /// </summary>
    public void SetProcessTilde(bool value)
    {
        if (this.processTilde != value)
        {
            this.processTilde = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.DataMatrixFormat GetDataMatrixFormat()
    {
        return this.dataMatrixFormat;
    }

    /// <summary>
    /// Read by every Data Matrix style case, including Mailmark CMDM.
    /// </summary>
    public void SetDataMatrixFormat(global::Neodynamic.SDK.Barcode.DataMatrixFormat value)
    {
        if (this.dataMatrixFormat != value)
        {
            this.dataMatrixFormat = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.DataMatrixEncoding GetDataMatrixEncoding()
    {
        return this.dataMatrixEncoding;
    }

    /// <summary>
    /// Semacode ignores this and always gets Text encoding; the Mailmark CMDM case does not receive
    /// an encoding.
    /// </summary>
    public void SetDataMatrixEncoding(global::Neodynamic.SDK.Barcode.DataMatrixEncoding value)
    {
        if (this.dataMatrixEncoding != value)
        {
            this.dataMatrixEncoding = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Supplement GetSupplement()
    {
        return this.supplement;
    }

    /// <summary>
    /// Shared by the EAN-13, EAN-8, UPC-A and UPC-E cases.
    /// </summary>
    public void SetSupplement(global::Neodynamic.SDK.Barcode.Supplement value)
    {
        if (this.supplement != value)
        {
            this.supplement = value;
            this.SetEnabled(true);
        }
    }

    public double GetSupplementSeparation()
    {
        return this.supplementSeparation;
    }

    public void SetSupplementSeparation(double value)
    {
        if (this.supplementSeparation != value)
        {
            this.supplementSeparation = value;
            this.SetEnabled(true);
        }
    }

    public double GetSupplementTopMargin()
    {
        return this.supplementTopMargin;
    }

    public void SetSupplementTopMargin(double value)
    {
        if (this.supplementTopMargin != value)
        {
            this.supplementTopMargin = value;
            this.SetEnabled(true);
        }
    }

    public string GetSupplementCode()
    {
        return this.supplementCode;
    }

    /// <summary>
    /// Starts as "0"; passed as is to the EAN/UPC encoders together with the supplement setting.
    /// </summary>
    public void SetSupplementCode(string value)
    {
        if (this.supplementCode != value)
        {
            this.supplementCode = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.UpcE GetUpcESystem()
    {
        return this.upcESystem;
    }

    /// <summary>
    /// Only the UPC-E group passes this, as the encoder's number system.
    /// </summary>
    public void SetUpcESystem(global::Neodynamic.SDK.Barcode.UpcE value)
    {
        if (this.upcESystem != value)
        {
            this.upcESystem = value;
            this.SetEnabled(true);
        }
    }

    public int GetPdf417Rows()
    {
        return this.pdf417Rows;
    }

    /// <summary>
    /// Passed unchanged to the PDF417 group; MicroPdf417 ignores it.
    /// </summary>
    public void SetPdf417Rows(int value)
    {
        if (this.pdf417Rows != value)
        {
            this.pdf417Rows = value;
            this.SetEnabled(true);
        }
    }

    public int GetPdf417Columns()
    {
        return this.pdf417Columns;
    }

    public void SetPdf417Columns(int value)
    {
        if (this.pdf417Columns != value)
        {
            this.pdf417Columns = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Pdf417ErrorCorrection GetPdf417ErrorCorrection()
    {
        return this.pdf417ErrorCorrection;
    }

    /// <summary>
    /// Read by Pdf417, CompactPdf417 and MacroPdf417 only.
    /// </summary>
    public void SetPdf417ErrorCorrection(global::Neodynamic.SDK.Barcode.Pdf417ErrorCorrection value)
    {
        if (this.pdf417ErrorCorrection != value)
        {
            this.pdf417ErrorCorrection = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Pdf417CompactionType GetPdf417CompactionType()
    {
        return this.pdf417CompactionType;
    }

    /// <summary>
    /// Unlike rows and columns, the compaction type also reaches MicroPdf417.
    /// </summary>
    public void SetPdf417CompactionType(global::Neodynamic.SDK.Barcode.Pdf417CompactionType value)
    {
        if (this.pdf417CompactionType != value)
        {
            this.pdf417CompactionType = value;
            this.SetEnabled(true);
        }
    }

    public bool GetPdf417SimpleLayout()
    {
        return this.pdf417SimpleLayout;
    }

    /// <summary>
    /// CompactPdf417 sets the encoder's simple layout flag to true after this value is copied, so
    /// the stored value matters only for Pdf417 and MacroPdf417.
    /// </summary>
    public void SetPdf417SimpleLayout(bool value)
    {
        if (this.pdf417SimpleLayout != value)
        {
            this.pdf417SimpleLayout = value;
            this.SetEnabled(true);
        }
    }

    public double GetPostalTallBarHeight()
    {
        return this.postalTallBarHeight;
    }

    /// <summary>
    /// Read by the four-state postal cases, converted to inches.
    /// </summary>
    public void SetPostalTallBarHeight(double value)
    {
        if (this.postalTallBarHeight != value)
        {
            this.postalTallBarHeight = value;
            this.SetEnabled(true);
        }
    }

    public double GetPostalShortBarHeight()
    {
        return this.postalShortBarHeight;
    }

    public void SetPostalShortBarHeight(double value)
    {
        if (this.postalShortBarHeight != value)
        {
            this.postalShortBarHeight = value;
            this.SetEnabled(true);
        }
    }

    public double GetPostalBarWidth()
    {
        return this.postalBarWidth;
    }

    public void SetPostalBarWidth(double value)
    {
        if (this.postalBarWidth != value)
        {
            this.postalBarWidth = value;
            this.SetEnabled(true);
        }
    }

    public bool GetShowCheckChar()
    {
        return this.showCheckChar;
    }

    /// <summary>
    /// Read by the Royal Mail and Singapore Post cases; KIX forces the check character off.
    /// </summary>
    public void SetShowCheckChar(bool value)
    {
        if (this.showCheckChar != value)
        {
            this.showCheckChar = value;
            this.SetEnabled(true);
        }
    }

    public bool GetCompositeFlag()
    {
        return this.compositeFlag;
    }

    /// <summary>
    /// Unlike the other guarded setters, a change here does not call SetEnabled.
    /// </summary>
    public void SetCompositeFlag(bool value)
    {
        if (this.compositeFlag != value)
        {
            this.compositeFlag = value;
        }
    }

    public global::Neodynamic.SDK.Barcode.QRCodeEncoding GetQRCodeEncoding()
    {
        return this.qrEncoding;
    }

    /// <summary>
    /// Read by every QR-style case, including Micro QR, the HIBC ones and the rectangular Micro QR
    /// ones.
    /// </summary>
    public void SetQRCodeEncoding(global::Neodynamic.SDK.Barcode.QRCodeEncoding value)
    {
        if (this.qrEncoding != value)
        {
            this.qrEncoding = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel GetQRCodeErrorCorrection()
    {
        return this.qrErrorCorrection;
    }

    /// <summary>
    /// Read by every QR-style case, Micro QR and rectangular Micro QR included.
    /// </summary>
    public void SetQRCodeErrorCorrection(global::Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel value)
    {
        if (this.qrErrorCorrection != value)
        {
            this.qrErrorCorrection = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.QRCodeVersion GetQRCodeVersion()
    {
        return this.qrVersion;
    }

    /// <summary>
    /// Read by the full-size QR cases; Micro QR uses microQRVersion and the rectangular ones
    /// rectMicroQRVersion.
    /// </summary>
    public void SetQRCodeVersion(global::Neodynamic.SDK.Barcode.QRCodeVersion value)
    {
        if (this.qrVersion != value)
        {
            this.qrVersion = value;
            this.SetEnabled(true);
        }
    }

    public string GetQRCodeEncodingName()
    {
        return this.qrEncodingName;
    }

    /// <summary>
    /// Passed as the encoding name to every QR-style case.
    /// </summary>
    public void SetQRCodeEncodingName(string value)
    {
        if (this.qrEncodingName != value)
        {
            this.qrEncodingName = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.FIM GetFim()
    {
        return this.fim;
    }

    /// <summary>
    /// The UspsFim case sets this pattern and no text on its encoder.
    /// </summary>
    public void SetFim(global::Neodynamic.SDK.Barcode.FIM value)
    {
        if (this.fim != value)
        {
            this.fim = value;
            this.SetEnabled(true);
        }
    }

    public int GetHorizontalBarsCount()
    {
        return this.horizontalBarsCount;
    }

    /// <summary>
    /// Read only by the UspsHorizontalBars case.
    /// </summary>
    public void SetHorizontalBarsCount(int value)
    {
        if (this.horizontalBarsCount != value)
        {
            this.horizontalBarsCount = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.TelepenEncoding GetTelepenEncoding()
    {
        return this.telepenEncoding;
    }

    /// <summary>
    /// Read only by the Telepen case.
    /// </summary>
    public void SetTelepenEncoding(global::Neodynamic.SDK.Barcode.TelepenEncoding value)
    {
        if (this.telepenEncoding != value)
        {
            this.telepenEncoding = value;
            this.SetEnabled(true);
        }
    }

    public double GetPharmacodeNarrowBarWidth()
    {
        return this.pharmacodeNarrowBarWidth;
    }

    /// <summary>
    /// Read by the Pharmacode case with the wide bar and gap widths, each converted to inches.
    /// </summary>
    public void SetPharmacodeNarrowBarWidth(double value)
    {
        if (this.pharmacodeNarrowBarWidth != value)
        {
            this.pharmacodeNarrowBarWidth = value;
            this.SetEnabled(true);
        }
    }

    public double GetPharmacodeWideBarWidth()
    {
        return this.pharmacodeWideBarWidth;
    }

    public void SetPharmacodeWideBarWidth(double value)
    {
        if (this.pharmacodeWideBarWidth != value)
        {
            this.pharmacodeWideBarWidth = value;
            this.SetEnabled(true);
        }
    }

    public double GetPharmacodeGapWidth()
    {
        return this.pharmacodeGapWidth;
    }

    public void SetPharmacodeGapWidth(double value)
    {
        if (this.pharmacodeGapWidth != value)
        {
            this.pharmacodeGapWidth = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.AztecCodeFormat GetAztecFormat()
    {
        return this.aztecFormat;
    }

    /// <summary>
    /// Read by all four Aztec cases.
    /// </summary>
    public void SetAztecFormat(global::Neodynamic.SDK.Barcode.AztecCodeFormat value)
    {
        if (this.aztecFormat != value)
        {
            this.aztecFormat = value;
            this.SetEnabled(true);
        }
    }

    public int GetAztecErrorCorrection()
    {
        return this.aztecErrorCorrection;
    }

    /// <summary>
    /// Passed unchanged to all four Aztec cases.
    /// </summary>
    public void SetAztecErrorCorrection(int value)
    {
        if (this.aztecErrorCorrection != value)
        {
            this.aztecErrorCorrection = value;
            this.SetEnabled(true);
        }
    }

    public int GetAztecLayers()
    {
        return this.aztecLayers;
    }

    /// <summary>
    /// Passed only to the plain AztecCode encoder.
    /// </summary>
    public void SetAztecLayers(int value)
    {
        if (this.aztecLayers != value)
        {
            this.aztecLayers = value;
            this.SetEnabled(true);
        }
    }

    public int GetPdf417FileId()
    {
        return this.pdf417FileId;
    }

    /// <summary>
    /// Read by MacroPdf417 and MicroPdf417 only.
    /// </summary>
    public void SetPdf417FileId(int value)
    {
        if (this.pdf417FileId != value)
        {
            this.pdf417FileId = value;
            this.SetEnabled(true);
        }
    }

    public int GetPdf417SegmentIndex()
    {
        return this.pdf417SegmentIndex;
    }

    public void SetPdf417SegmentIndex(int value)
    {
        if (this.pdf417SegmentIndex != value)
        {
            this.pdf417SegmentIndex = value;
            this.SetEnabled(true);
        }
    }

    public string GetPdf417SegmentData()
    {
        return this.pdf417SegmentData;
    }

    public void SetPdf417SegmentData(string value)
    {
        if (this.pdf417SegmentData != value)
        {
            this.pdf417SegmentData = value;
            this.SetEnabled(true);
        }
    }

    public double GetPdf417ErrorCorrectionRatio()
    {
        return this.pdf417ErrorCorrectionRatio;
    }

    /// <summary>
    /// Passed to the Pdf417, CompactPdf417 and MacroPdf417 encoders; MicroPdf417 does not receive
    /// it.
    /// </summary>
    public void SetPdf417ErrorCorrectionRatio(double value)
    {
        if (this.pdf417ErrorCorrectionRatio != value)
        {
            this.pdf417ErrorCorrectionRatio = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.MicroPdf417Version GetMicroPdf417Version()
    {
        return this.microPdf417Version;
    }

    /// <summary>
    /// Read only by the MicroPdf417 case.
    /// </summary>
    public void SetMicroPdf417Version(global::Neodynamic.SDK.Barcode.MicroPdf417Version value)
    {
        if (this.microPdf417Version != value)
        {
            this.microPdf417Version = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Isbt128DataStructure GetIsbt128DataStructure()
    {
        return this.isbt128DataStructure;
    }

    /// <summary>
    /// Read by Isbt128 and Isbt128DataMatrix.
    /// </summary>
    public void SetIsbt128DataStructure(global::Neodynamic.SDK.Barcode.Isbt128DataStructure value)
    {
        if (this.isbt128DataStructure != value)
        {
            this.isbt128DataStructure = value;
            this.SetEnabled(true);
        }
    }

    public bool GetHibcHumanReadable()
    {
        return this.hibcHumanReadable;
    }

    /// <summary>
    /// Passed to every HIBC encoder; for the HIBC PAS Codablock F case it is sent through
    /// SetUseChecksum.
    /// </summary>
    public void SetHibcHumanReadable(bool value)
    {
        if (this.hibcHumanReadable != value)
        {
            this.hibcHumanReadable = value;
            this.SetEnabled(true);
        }
    }

    public global::System.Drawing.Color GetNoticeColor()
    {
        return this.noticeColor;
    }

    /// <summary>
    /// TryLoadLicense overwrites this with textForeColor when the license check passes.
    /// </summary>
    public void SetNoticeColor(global::System.Drawing.Color value)
    {
        this.noticeColor = value;
    }

    public bool GetNoticeFontBold()
    {
        return this.noticeFontBold;
    }

    public void SetNoticeFontBold(bool value)
    {
        this.noticeFontBold = value;
    }

    public bool GetNoticeFontItalic()
    {
        return this.noticeFontItalic;
    }

    public void SetNoticeFontItalic(bool value)
    {
        this.noticeFontItalic = value;
    }

    public bool GetNoticeFontUnderline()
    {
        return this.noticeFontUnderline;
    }

    public void SetNoticeFontUnderline(bool value)
    {
        this.noticeFontUnderline = value;
    }

    public bool GetNoticeFontStrikeout()
    {
        return this.noticeFontStrikeout;
    }

    public void SetNoticeFontStrikeout(bool value)
    {
        this.noticeFontStrikeout = value;
    }

    public string GetNoticeText()
    {
        return this.noticeText;
    }

    /// <summary>
    /// TryLoadLicense overwrites this with decoded notice bytes when the license check passes.
    /// </summary>
    public void SetNoticeText(string value)
    {
        this.noticeText = value;
    }

    public double GetNoticeFontSize()
    {
        return this.noticeFontSize;
    }

    /// <summary>
    /// TryLoadLicense raises any value below 8 to LicenseConstants.NoticeFontSize after a passing
    /// license check.
    /// </summary>
    public void SetNoticeFontSize(double value)
    {
        this.noticeFontSize = value;
    }

    public string GetNoticeFontName()
    {
        return this.noticeFontName;
    }

    public void SetNoticeFontName(string value)
    {
        this.noticeFontName = value;
    }

    public int GetSegmentsPerRow()
    {
        return this.segmentsPerRow;
    }

    /// <summary>
    /// Only a change acts, and an invalid value is stored as 4. Examples: 22 is kept, 5 or 24
    /// become 4, and 0 becomes 4. A call that changes nothing, such as 4 when 4 is stored, does not
    /// mark enabled.
    /// </summary>
    public void SetSegmentsPerRow(int value)
    {
        if (this.segmentsPerRow != value)
        {
            if (value >= 2 && value <= 22 && value % 2 == 0)
            {
                this.segmentsPerRow = value;
            }
            else
            {
                this.segmentsPerRow = 4;
            }
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.MaxiCodeModes GetMaxiCodeMode()
    {
        return this.maxiCodeMode;
    }

    /// <summary>
    /// The MaxiCode case reads the field directly and passes its numeric enum value to the encoder
    /// constructor.
    /// </summary>
    public void SetMaxiCodeMode(global::Neodynamic.SDK.Barcode.MaxiCodeModes value)
    {
        if (this.maxiCodeMode != value)
        {
            this.maxiCodeMode = value;
            this.SetEnabled(true);
        }
    }

    public bool GetMaxiCodeStructuredAppend()
    {
        return this.maxiCodeStructuredAppend;
    }

    /// <summary>
    /// Read with the symbol index and count by the MaxiCode case, after the encoder's text is set.
    /// </summary>
    public void SetMaxiCodeStructuredAppend(bool value)
    {
        if (this.maxiCodeStructuredAppend != value)
        {
            this.maxiCodeStructuredAppend = value;
            this.SetEnabled(true);
        }
    }

    public int GetMaxiCodeSymbolIndex()
    {
        return this.maxiCodeSymbolIndex;
    }

    public void SetMaxiCodeSymbolIndex(int value)
    {
        if (this.maxiCodeSymbolIndex != value)
        {
            this.maxiCodeSymbolIndex = value;
            this.SetEnabled(true);
        }
    }

    public int GetMaxiCodeSymbolCount()
    {
        return this.maxiCodeSymbolCount;
    }

    public void SetMaxiCodeSymbolCount(int value)
    {
        if (this.maxiCodeSymbolCount != value)
        {
            this.maxiCodeSymbolCount = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.MicroQRCodeVersion GetMicroQRCodeVersion()
    {
        return this.microQRVersion;
    }

    /// <summary>
    /// Read only by the MicroQRCode case.
    /// </summary>
    public void SetMicroQRCodeVersion(global::Neodynamic.SDK.Barcode.MicroQRCodeVersion value)
    {
        if (this.microQRVersion != value)
        {
            this.microQRVersion = value;
            this.SetEnabled(true);
        }
    }

    public string GetPdf417EncodingName()
    {
        return this.pdf417EncodingName;
    }

    /// <summary>
    /// Passed to the PDF417 group and to MicroPdf417.
    /// </summary>
    public void SetPdf417EncodingName(string value)
    {
        if (this.pdf417EncodingName != value)
        {
            this.pdf417EncodingName = value;
            this.SetEnabled(true);
        }
    }

    public int GetStructuredAppendIndex()
    {
        return this.structuredAppendIndex;
    }

    /// <summary>
    /// Read by the Data Matrix style cases that support structured append.
    /// </summary>
    public void SetStructuredAppendIndex(int value)
    {
        if (this.structuredAppendIndex != value)
        {
            this.structuredAppendIndex = value;
            this.SetEnabled(true);
        }
    }

    public int GetStructuredAppendCount()
    {
        return this.structuredAppendCount;
    }

    public void SetStructuredAppendCount(int value)
    {
        if (this.structuredAppendCount != value)
        {
            this.structuredAppendCount = value;
            this.SetEnabled(true);
        }
    }

    public string GetStructuredAppendFileId()
    {
        return this.structuredAppendFileId;
    }

    public void SetStructuredAppendFileId(string value)
    {
        if (this.structuredAppendFileId != value)
        {
            this.structuredAppendFileId = value;
            this.SetEnabled(true);
        }
    }

    public string GetMicrBarWidths()
    {
        return this.micrBarWidths;
    }

    /// <summary>
    /// Split on commas and each part parsed with the invariant culture, then converted to inches;
    /// any part that fails to parse leaves the encoder without bar widths.
    /// </summary>
    public void SetMicrBarWidths(string value)
    {
        if (this.micrBarWidths != value)
        {
            this.micrBarWidths = value;
            this.SetEnabled(true);
        }
    }

    public double GetMicrBarHeight()
    {
        return this.micrBarHeight;
    }

    /// <summary>
    /// The MICRE13B case uses this, converted to inches, instead of barHeight.
    /// </summary>
    public void SetMicrBarHeight(double value)
    {
        if (this.micrBarHeight != value)
        {
            this.micrBarHeight = value;
            this.SetEnabled(true);
        }
    }

    public string GetMicrSpaceWidths()
    {
        return this.micrSpaceWidths;
    }

    public void SetMicrSpaceWidths(string value)
    {
        if (this.micrSpaceWidths != value)
        {
            this.micrSpaceWidths = value;
            this.SetEnabled(true);
        }
    }

    public bool GetQRCodeEscapeSequences()
    {
        return this.qrEscapeSequences;
    }

    /// <summary>
    /// Read by the QR, Micro QR, EPC QR, DIN Spec QR and rectangular Micro QR cases; the HIBC QR
    /// cases use processTilde instead.
    /// </summary>
    public void SetQRCodeEscapeSequences(bool value)
    {
        if (this.qrEscapeSequences != value)
        {
            this.qrEscapeSequences = value;
            this.SetEnabled(true);
        }
    }

    public bool GetAztecReaderInitialization()
    {
        return this.aztecReaderInitialization;
    }

    /// <summary>
    /// Read by the plain and HIBC Aztec cases; GS1 Aztec does not receive it.
    /// </summary>
    public void SetAztecReaderInitialization(bool value)
    {
        if (this.aztecReaderInitialization != value)
        {
            this.aztecReaderInitialization = value;
            this.SetEnabled(true);
        }
    }

    public string GetDataMatrixExtraData()
    {
        return this.dataMatrixExtraData;
    }

    /// <summary>
    /// Passed to the Data Matrix style encoders that also take structured append settings.
    /// </summary>
    public void SetDataMatrixExtraData(string value)
    {
        if (this.dataMatrixExtraData != value)
        {
            this.dataMatrixExtraData = value;
            this.SetEnabled(true);
        }
    }

    public global::System.Drawing.Text.TextRenderingHint GetTextRenderingHint()
    {
        return this.textRenderingHint;
    }

    public void SetTextRenderingHint(global::System.Drawing.Text.TextRenderingHint value)
    {
        this.textRenderingHint = value;
    }

    public bool GetQuietZoneMark()
    {
        return this.quietZoneMark;
    }

    /// <summary>
    /// Read by the EAN-13, EAN-8, UPC-A, UPC-E and add-on cases.
    /// </summary>
    public void SetQuietZoneMark(bool value)
    {
        this.quietZoneMark = value;
    }

    public string GetCodeFormat()
    {
        return this.codeFormat;
    }

    /// <summary>
    /// Stored without marking enabled. Build calls string.Format with it and the raw code as {0}; a
    /// format that string.Format rejects makes Build throw.
    /// </summary>
    public void SetCodeFormat(string value)
    {
        this.codeFormat = value;
    }

    public string GetTextFormat()
    {
        return this.textFormat;
    }

    /// <summary>
    /// Stored without marking enabled; applied to the caption text in Build the same way codeFormat
    /// is applied to the code.
    /// </summary>
    public void SetTextFormat(string value)
    {
        this.textFormat = value;
    }

    public bool GetHibcAddChecksum()
    {
        return this.hibcAddChecksum;
    }

    /// <summary>
    /// For HIBC LIC QR Code Build passes this to SetLinkedMode; the other HIBC matrix encoders
    /// receive it through SetAddChecksum.
    /// </summary>
    public void SetHibcAddChecksum(bool value)
    {
        if (this.hibcAddChecksum != value)
        {
            this.hibcAddChecksum = value;
            this.SetEnabled(true);
        }
    }

    public bool GetHanXinProcessTilde()
    {
        return this.hanXinProcessTilde;
    }

    /// <summary>
    /// Read only by the HanXinCode case.
    /// </summary>
    public void SetHanXinProcessTilde(bool value)
    {
        if (this.hanXinProcessTilde != value)
        {
            this.hanXinProcessTilde = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.HanXinCodeEncoding GetHanXinEncoding()
    {
        return this.hanXinEncoding;
    }

    public void SetHanXinEncoding(global::Neodynamic.SDK.Barcode.HanXinCodeEncoding value)
    {
        if (this.hanXinEncoding != value)
        {
            this.hanXinEncoding = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.HanXinCodeErrorCorrectionLevel GetHanXinErrorCorrection()
    {
        return this.hanXinErrorCorrection;
    }

    public void SetHanXinErrorCorrection(global::Neodynamic.SDK.Barcode.HanXinCodeErrorCorrectionLevel value)
    {
        if (this.hanXinErrorCorrection != value)
        {
            this.hanXinErrorCorrection = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.HanXinCodeVersion GetHanXinVersion()
    {
        return this.hanXinVersion;
    }

    public void SetHanXinVersion(global::Neodynamic.SDK.Barcode.HanXinCodeVersion value)
    {
        if (this.hanXinVersion != value)
        {
            this.hanXinVersion = value;
            this.SetEnabled(true);
        }
    }

    public string GetHanXinEncodingName()
    {
        return this.hanXinEncodingName;
    }

    public void SetHanXinEncodingName(string value)
    {
        if (this.hanXinEncodingName != value)
        {
            this.hanXinEncodingName = value;
            this.SetEnabled(true);
        }
    }

    public double GetHanXinModuleSize()
    {
        return this.hanXinModuleSize;
    }

    /// <summary>
    /// Read only by the HanXinCode case, converted to inches.
    /// </summary>
    public void SetHanXinModuleSize(double value)
    {
        if (this.hanXinModuleSize != value)
        {
            this.hanXinModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.ItfHmark GetItfLeftHmark()
    {
        return this.itfLeftHmark;
    }

    /// <summary>
    /// Read by the Itf14 and Dun14Itf cases only, together with the right H mark.
    /// </summary>
    public void SetItfLeftHmark(global::Neodynamic.SDK.Barcode.ItfHmark value)
    {
        if (this.itfLeftHmark != value)
        {
            this.itfLeftHmark = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.ItfHmark GetItfRightHmark()
    {
        return this.itfRightHmark;
    }

    public void SetItfRightHmark(global::Neodynamic.SDK.Barcode.ItfHmark value)
    {
        if (this.itfRightHmark != value)
        {
            this.itfRightHmark = value;
            this.SetEnabled(true);
        }
    }

    public bool GetLogoEnabled()
    {
        return this.logoEnabled;
    }

    public void SetLogoEnabled(bool value)
    {
        this.logoEnabled = value;
    }

    public global::System.Collections.Hashtable GetRenderInfo()
    {
        return this.renderInfo;
    }

    /// <summary>
    /// Build calls this with null before encoding and with the encoder's table afterwards.
    /// </summary>
    public void SetRenderInfo(global::System.Collections.Hashtable value)
    {
        this.renderInfo = value;
    }

    public string GetLogoSource()
    {
        return this.logoSource;
    }

    public void SetLogoSource(string value)
    {
        this.logoSource = value;
    }

    public string GetLogoFormat()
    {
        return this.logoFormat;
    }

    public void SetLogoFormat(string value)
    {
        this.logoFormat = value;
    }

    public global::Neodynamic.SDK.Barcode.LogoPosition GetLogoPosition()
    {
        return this.logoPosition;
    }

    public void SetLogoPosition(global::Neodynamic.SDK.Barcode.LogoPosition value)
    {
        this.logoPosition = value;
    }

    public int GetLogoSize()
    {
        return this.logoSize;
    }

    public void SetLogoSize(int value)
    {
        this.logoSize = value;
    }

    public int GetLogoTransparency()
    {
        return this.logoTransparency;
    }

    public void SetLogoTransparency(int value)
    {
        this.logoTransparency = value;
    }

    public bool GetDotCodeAutoSize()
    {
        return this.dotCodeAutoSize;
    }

    public void SetDotCodeAutoSize(bool value)
    {
        if (this.dotCodeAutoSize != value)
        {
            this.dotCodeAutoSize = value;
            this.SetEnabled(true);
        }
    }

    public bool GetGs1Enabled()
    {
        return this.gs1Enabled;
    }

    /// <summary>
    /// Sent to the GS1 capable encoders under several names: SetGs1Enabled, SetLinkEnabled,
    /// SetEnabled and SetLocked.
    /// </summary>
    public void SetGs1Enabled(bool value)
    {
        if (this.gs1Enabled != value)
        {
            this.gs1Enabled = value;
            this.SetEnabled(true);
        }
    }

    public int GetDotCodeColumns()
    {
        return this.dotCodeColumns;
    }

    /// <summary>
    /// Columns and rows go unchanged to the DotCode encoder.
    /// </summary>
    public void SetDotCodeColumns(int value)
    {
        if (this.dotCodeColumns != value)
        {
            this.dotCodeColumns = value;
            this.SetEnabled(true);
        }
    }

    public int GetDotCodeRows()
    {
        return this.dotCodeRows;
    }

    public void SetDotCodeRows(int value)
    {
        if (this.dotCodeRows != value)
        {
            this.dotCodeRows = value;
            this.SetEnabled(true);
        }
    }

    public bool GetDotCodeMirror()
    {
        return this.dotCodeMirror;
    }

    public void SetDotCodeMirror(bool value)
    {
        if (this.dotCodeMirror != value)
        {
            this.dotCodeMirror = value;
            this.SetEnabled(true);
        }
    }

    public double GetDotCodeModuleSize()
    {
        return this.dotCodeModuleSize;
    }

    public void SetDotCodeModuleSize(double value)
    {
        if (this.dotCodeModuleSize != value)
        {
            this.dotCodeModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public string GetDotCodeEncodingName()
    {
        return this.dotCodeEncodingName;
    }

    public void SetDotCodeEncodingName(string value)
    {
        if (this.dotCodeEncodingName != value)
        {
            this.dotCodeEncodingName = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.DotCodeModuleShape GetDotCodeModuleShape()
    {
        return this.dotCodeModuleShape;
    }

    public void SetDotCodeModuleShape(global::Neodynamic.SDK.Barcode.DotCodeModuleShape value)
    {
        if (this.dotCodeModuleShape != value)
        {
            this.dotCodeModuleShape = value;
            this.SetEnabled(true);
        }
    }

    public double GetDotCodeDotSize()
    {
        return this.dotCodeDotSize;
    }

    public void SetDotCodeDotSize(double value)
    {
        if (this.dotCodeDotSize != value)
        {
            this.dotCodeDotSize = value;
            this.SetEnabled(true);
        }
    }

    public bool GetUseDotModules()
    {
        return this.useDotModules;
    }

    /// <summary>
    /// Read by every Data Matrix style case, Mailmark CMDM and DIN Spec included.
    /// </summary>
    public void SetUseDotModules(bool value)
    {
        if (this.useDotModules != value)
        {
            this.useDotModules = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Pharmacode2DTriggerMark GetPharmacode2DTriggerMark()
    {
        return this.pharmacode2DTriggerMark;
    }

    /// <summary>
    /// Read only by the Pharmacode2D case, with the color fields setting and the eight colors.
    /// </summary>
    public void SetPharmacode2DTriggerMark(global::Neodynamic.SDK.Barcode.Pharmacode2DTriggerMark value)
    {
        if (this.pharmacode2DTriggerMark != value)
        {
            this.pharmacode2DTriggerMark = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.Pharmacode2DColorFields GetPharmacode2DColorFields()
    {
        return this.pharmacode2DColorFields;
    }

    public void SetPharmacode2DColorFields(global::Neodynamic.SDK.Barcode.Pharmacode2DColorFields value)
    {
        if (this.pharmacode2DColorFields != value)
        {
            this.pharmacode2DColorFields = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor1()
    {
        return this.pharmacode2DColor1;
    }

    /// <summary>
    /// The first of eight colors copied in order into the Pharmacode2D encoder's ColorIndexes.
    /// </summary>
    public void SetPharmacode2DColor1(int value)
    {
        if (this.pharmacode2DColor1 != value)
        {
            this.pharmacode2DColor1 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor2()
    {
        return this.pharmacode2DColor2;
    }

    public void SetPharmacode2DColor2(int value)
    {
        if (this.pharmacode2DColor2 != value)
        {
            this.pharmacode2DColor2 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor3()
    {
        return this.pharmacode2DColor3;
    }

    public void SetPharmacode2DColor3(int value)
    {
        if (this.pharmacode2DColor3 != value)
        {
            this.pharmacode2DColor3 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor4()
    {
        return this.pharmacode2DColor4;
    }

    public void SetPharmacode2DColor4(int value)
    {
        if (this.pharmacode2DColor4 != value)
        {
            this.pharmacode2DColor4 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor5()
    {
        return this.pharmacode2DColor5;
    }

    public void SetPharmacode2DColor5(int value)
    {
        if (this.pharmacode2DColor5 != value)
        {
            this.pharmacode2DColor5 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor6()
    {
        return this.pharmacode2DColor6;
    }

    public void SetPharmacode2DColor6(int value)
    {
        if (this.pharmacode2DColor6 != value)
        {
            this.pharmacode2DColor6 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor7()
    {
        return this.pharmacode2DColor7;
    }

    public void SetPharmacode2DColor7(int value)
    {
        if (this.pharmacode2DColor7 != value)
        {
            this.pharmacode2DColor7 = value;
            this.SetEnabled(true);
        }
    }

    public int GetPharmacode2DColor8()
    {
        return this.pharmacode2DColor8;
    }

    public void SetPharmacode2DColor8(int value)
    {
        if (this.pharmacode2DColor8 != value)
        {
            this.pharmacode2DColor8 = value;
            this.SetEnabled(true);
        }
    }

    public int GetChannelCodeChannels()
    {
        return this.channelCodeChannels;
    }

    /// <summary>
    /// Read only by the ChannelCode case, as the encoder's Dimension.
    /// </summary>
    public void SetChannelCodeChannels(int value)
    {
        if (this.channelCodeChannels != value)
        {
            this.channelCodeChannels = value;
            this.SetEnabled(true);
        }
    }

    public double GetJabModuleSize()
    {
        return this.jabModuleSize;
    }

    /// <summary>
    /// Read only by the JABCode case, converted to inches.
    /// </summary>
    public void SetJabModuleSize(double value)
    {
        if (this.jabModuleSize != value)
        {
            this.jabModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public int GetJabColorCount()
    {
        return this.jabColorCount;
    }

    /// <summary>
    /// Passed unchanged to the JABCode encoder with the symbol count.
    /// </summary>
    public void SetJabColorCount(int value)
    {
        if (this.jabColorCount != value)
        {
            this.jabColorCount = value;
            this.SetEnabled(true);
        }
    }

    public int GetJabSymbolCount()
    {
        return this.jabSymbolCount;
    }

    public void SetJabSymbolCount(int value)
    {
        if (this.jabSymbolCount != value)
        {
            this.jabSymbolCount = value;
            this.SetEnabled(true);
        }
    }

    public string GetJabSymbolPositions()
    {
        return this.jabSymbolPositions;
    }

    /// <summary>
    /// Passed to the JABCode encoder as the raw string, together with the version and ECC level
    /// strings.
    /// </summary>
    public void SetJabSymbolPositions(string value)
    {
        if (this.jabSymbolPositions != value)
        {
            this.jabSymbolPositions = value;
            this.SetEnabled(true);
        }
    }

    public string GetJabSymbolEccLevels()
    {
        return this.jabSymbolEccLevels;
    }

    public void SetJabSymbolEccLevels(string value)
    {
        if (this.jabSymbolEccLevels != value)
        {
            this.jabSymbolEccLevels = value;
            this.SetEnabled(true);
        }
    }

    public string GetJabSymbolVersions()
    {
        return this.jabSymbolVersions;
    }

    public void SetJabSymbolVersions(string value)
    {
        if (this.jabSymbolVersions != value)
        {
            this.jabSymbolVersions = value;
            this.SetEnabled(true);
        }
    }

    public bool GetCode11TwoCheckDigits()
    {
        return this.code11TwoCheckDigits;
    }

    /// <summary>
    /// Stored without marking enabled, unlike the guarded encoding setters; read only by the Code11
    /// case.
    /// </summary>
    public void SetCode11TwoCheckDigits(bool value)
    {
        this.code11TwoCheckDigits = value;
    }

    public double GetTlc39Width()
    {
        return this.tlc39Width;
    }

    /// <summary>
    /// Always marks the options enabled, even for an equal value; read only by the Tlc39 case.
    /// </summary>
    public void SetTlc39Width(double value)
    {
        this.tlc39Width = value;
        this.SetEnabled(true);
    }

    public double GetTlc39Height()
    {
        return this.tlc39Height;
    }

    public void SetTlc39Height(double value)
    {
        this.tlc39Height = value;
        this.SetEnabled(true);
    }

    public global::Neodynamic.SDK.Barcode.RectMicroQRCodeVersion GetRectMicroQRCodeVersion()
    {
        return this.rectMicroQRVersion;
    }

    /// <summary>
    /// Read by the RectMicroQRCode and GS1RectMicroQRCode cases.
    /// </summary>
    public void SetRectMicroQRCodeVersion(global::Neodynamic.SDK.Barcode.RectMicroQRCodeVersion value)
    {
        if (this.rectMicroQRVersion != value)
        {
            this.rectMicroQRVersion = value;
            this.SetEnabled(true);
        }
    }

    public double GetUltracodeModuleSize()
    {
        return this.ultracodeModuleSize;
    }

    /// <summary>
    /// Read only by the Ultracode case, converted to inches.
    /// </summary>
    public void SetUltracodeModuleSize(double value)
    {
        if (this.ultracodeModuleSize != value)
        {
            this.ultracodeModuleSize = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.UltracodeErrorCorrection GetUltracodeErrorCorrection()
    {
        return this.ultracodeErrorCorrection;
    }

    /// <summary>
    /// Build adds one to the numeric enum value before handing it to the Ultracode encoder.
    /// </summary>
    public void SetUltracodeErrorCorrection(global::Neodynamic.SDK.Barcode.UltracodeErrorCorrection value)
    {
        if (this.ultracodeErrorCorrection != value)
        {
            this.ultracodeErrorCorrection = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.QRCodeMask GetQRCodeMask()
    {
        return this.qrMask;
    }

    /// <summary>
    /// Read by the full-size QR cases; Micro QR and the rectangular Micro QR cases do not receive a
    /// mask.
    /// </summary>
    public void SetQRCodeMask(global::Neodynamic.SDK.Barcode.QRCodeMask value)
    {
        if (this.qrMask != value)
        {
            this.qrMask = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.ArtModuleShape GetArtModuleShape()
    {
        return this.artModuleShape;
    }

    public void SetArtModuleShape(global::Neodynamic.SDK.Barcode.ArtModuleShape value)
    {
        if (this.artModuleShape != value)
        {
            this.artModuleShape = value;
            this.SetEnabled(true);
        }
    }

    public global::Neodynamic.SDK.Barcode.ArtFinderShape GetArtFinderShape()
    {
        return this.artFinderShape;
    }

    public void SetArtFinderShape(global::Neodynamic.SDK.Barcode.ArtFinderShape value)
    {
        if (this.artFinderShape != value)
        {
            this.artFinderShape = value;
            this.SetEnabled(true);
        }
    }

    /// <summary>
    /// Maps an alignment to its mirror across the bars, keeping the horizontal placement (AboveLeft
    /// to BelowLeft and back, and so on), then writes the pair. A value outside the eight cases
    /// keeps AboveCenter as its mirror.
    /// </summary>
    private void SwapAlignment(global::Neodynamic.SDK.Barcode.Alignment alignment, string source)
    {
        global::Neodynamic.SDK.Barcode.Alignment opposite = global::Neodynamic.SDK.Barcode.Alignment.AboveCenter;
        switch (alignment)
        {
            case global::Neodynamic.SDK.Barcode.Alignment.AboveCenter:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.BelowCenter;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.AboveLeft:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.BelowLeft;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.AboveRight:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.BelowRight;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.AboveJustify:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.BelowJustify;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.BelowCenter:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.AboveCenter;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.BelowLeft:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.AboveLeft;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.BelowRight:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.AboveRight;
                break;
            case global::Neodynamic.SDK.Barcode.Alignment.BelowJustify:
                opposite = global::Neodynamic.SDK.Barcode.Alignment.AboveJustify;
                break;
        }
        // The tag is compared by value. With the top setter's tag the given value stays on top and
        // its mirror goes to the bottom; with any other tag the value goes to the bottom and its
        // mirror to the top.
        if (source == "PharmaCodeVerticalOrientationAlignment")
        {
            this.bottomAlignment = opposite;
            this.topAlignment = alignment;
        }
        else
        {
            this.topAlignment = opposite;
            this.bottomAlignment = alignment;
        }
    }

    /// <summary>
    /// Weights digits 3, 1, 3, … starting from the rightmost and returns the amount that brings the
    /// total to a multiple of 10. Example "123": 3 and 1 are weighted (4), 2 is not; (4 × 3 + 2)
    /// mod 10 = 4, so the result is 6. Null or empty input throws a plain Exception, and a
    /// non-digit makes int.Parse throw.
    /// </summary>
    public static int ComputeMod10Checksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int i, check;
            int otherSum = 0;
            int weightedSum = 0;
            bool weighted = true;
            // Walking right to left gives the rightmost digit weight 3 whatever the length, which
            // is why Build can call this on 13 and 17 digit codes alike.
            for (i = data.Length - 1; i >= 0; i--)
            {
                if (weighted)
                {
                    weightedSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    otherSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                weighted = !weighted;
            }
            check = ((weightedSum * 3) + otherSum) % 10;
            // A zero remainder stays 0 instead of becoming 10, so the result is always a single
            // digit 0 to 9.
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        else
        {
            throw new global::System.Exception();
        }
    }

    /// <summary>
    /// Works from the left: index 0 and every other even index go to evenSum, the rest to oddSum,
    /// and the result is (oddSum × 9 + evenSum × 4) mod 10 taken from 10. Example "1234567":
    /// evenSum 16, oddSum 12, 108 + 64 = 172, remainder 2, result 8. Null or empty input throws.
    /// </summary>
    public static int ComputeEan8Checksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int i, check;
            int evenSum = 0;
            int oddSum = 0;
            // Starts false, so the first character lands in evenSum.
            bool odd = false;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            check = ((oddSum * 9) + (evenSum * 4)) % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        else
        {
            throw new global::System.Exception();
        }
    }

    /// <summary>
    /// Doubles the digits at even indexes (0, 2, …) and adds the digit sum of each product, adds
    /// the odd-index digits plainly, and returns the complement to 10. Example "123": 2 + 6
    /// doubled, 2 plain, total 10, result 0. Null or empty input throws.
    /// </summary>
    public static int ComputeUpcChecksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int doubledSum = 0;
            int i, check;
            int oddSum = 0;
            bool odd = false;
            int doubled = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    doubled = int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture) * 2;
                    // A doubled value above 9 contributes the sum of its two digits. Example: 7
                    // doubles to 14, adding 1 + 4 = 5; a single "7" therefore gives 5.
                    if (doubled > 9)
                    {
                        doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
                    }
                    else
                    {
                        doubledSum = doubledSum + doubled;
                    }
                }
                odd = !odd;
            }
            check = (oddSum + doubledSum) % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        else
        {
            throw new global::System.Exception();
        }
    }

    /// <summary>
    /// Weights even-index digits by 1 and odd-index digits by 3, counting from the left, and
    /// returns the complement to 10. Example "123456789012": evenSum 26, oddSum 22, 66 + 26 = 92,
    /// remainder 2, result 8. Null or empty input throws.
    /// </summary>
    public static int ComputeEan13Checksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int i, check;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            check = ((oddSum * 3) + evenSum) % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        else
        {
            throw new global::System.Exception();
        }
    }

    /// <summary>
    /// Adds even-index digits plainly and odd-index digits times 11, then returns the digit sum of
    /// that total mod 10. Example "12": 2 × 11 + 1 = 23, digits 2 + 3 = 5, result 5. Null or empty
    /// input throws.
    /// </summary>
    public static int ComputeMod11PairChecksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int total, i, k;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            total = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = ((oddSum * 11) + evenSum);
            // The digit sum is taken once, not repeated until one digit remains; the final mod 10
            // keeps the result to a single digit.
            string digits = total.ToString();
            total = 0;
            for (k = 0; k < digits.Length; k++)
            {
                total += int.Parse(digits.Substring(k, 1));
            }
            return total % 10;
        }
        else
        {
            throw new global::System.Exception();
        }
    }

    /// <summary>
    /// Thin wrapper over Regex.IsMatch; a null input or pattern throws ArgumentNullException and an
    /// invalid pattern throws ArgumentException. Build passes anchored patterns, so the whole code
    /// must match.
    /// </summary>
    public static bool IsMatchingPattern(string input, string pattern)
    {
        return global::System.Text.RegularExpressions.Regex.IsMatch(input, pattern);
    }

    /// <summary>
    /// This is true only when the first two characters are "45" or "49". Null or one-character
    /// input lands in the catch and gives false.
    /// </summary>
    public static bool IsJanPrefix(string value)
    {
        string prefix;
        bool result;
        try
        {
            prefix = value.Substring(0, 2);
            result = (prefix == "45") || (prefix == "49");
        }
        catch
        {
            return false;
        }
        return result;
    }

    /// <summary>
    /// This is true only when the first two characters are "99". Null or too-short input gives
    /// false instead of throwing.
    /// </summary>
    public static bool IsEan99Prefix(string value)
    {
        bool result;
        try
        {
            result = value.Substring(0, 2) == "99";
        }
        catch
        {
            return false;
        }
        return result;
    }

    /// <summary>
    /// Null or empty gives "00000000". A value shorter than 6 is zero-padded to 6 and prefixed with
    /// one more 0, so "123" becomes "0000123". A 6-character value becomes 7 by padding, and 7 or
    /// more characters pass through unchanged.
    /// </summary>
    public static string PadEanVelocity(string value)
    {
        if (value == null || value.Length == 0)
        {
            return "00000000";
        }
        if (value.Length < 6)
        {
            return "0" + value.PadLeft(6, '0');
        }
        return value.PadLeft(7, '0');
    }

    /// <summary>
    /// After cleaning, a 10-character value loses its last character and gets "978" in front, so a
    /// cleaned "0306406152" becomes "978030640615". Any other cleaned length is returned unchanged,
    /// and null or empty gives an empty string.
    /// </summary>
    public static string FormatIsbn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        // Hyphens and a second separator taken from the resource string table are removed before
        // the length is measured.
        var cleaned = value.Replace("-", string.Empty).Replace(global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360391), string.Empty);
        if (cleaned.Length == 10)
        {
            return "978" + cleaned.Substring(0, 9);
        }
        return cleaned;
    }

    /// <summary>
    /// After cleaning, an 8-character value keeps its first 7 characters between "977" and "00", so
    /// a cleaned "03178471" becomes "977031784700". Other lengths pass through cleaned, and null or
    /// empty gives an empty string.
    /// </summary>
    public static string FormatIssn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        var cleaned = value.Replace("-", string.Empty).Replace(global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360391), string.Empty);
        if (cleaned.Length == 8)
        {
            return "977" + cleaned.Substring(0, 7) + "00";
        }
        return cleaned;
    }

    /// <summary>
    /// After cleaning, a 10-character value drops its first and last characters and gets "979" in
    /// front, so a cleaned "M230671187" becomes "97923067118". Other lengths pass through cleaned,
    /// and null or empty gives an empty string.
    /// </summary>
    public static string FormatIsmn(string value)
    {
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }
        var cleaned = value.Replace("-", string.Empty).Replace(global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360391), string.Empty);
        if (cleaned.Length == 10)
        {
            return "979" + cleaned.Substring(1, 8);
        }
        return cleaned;
    }

    /// <summary>
    /// Cleans the value like the Format helpers, tests it against a 12 or 13 character pattern
    /// starting with 979, and for a match compares the check digit computed by
    /// EanUpcBase.ComputeCheckDigit over the first 12 characters with the character at index 12.
    /// Null or empty gives false.
    /// </summary>
    public static bool IsValidEan13Code(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        var cleaned = value.Replace("-", string.Empty).Replace(global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360391), string.Empty);
        bool isValid = System.Text.RegularExpressions.Regex.IsMatch(cleaned, "^9790[\\d]{8}$|^979[\\d]{10}$");
        if (isValid)
        {
            if (cleaned.Length == 10)
            {
                isValid = char.Parse(ComputeIsbn10CheckDigit(cleaned.Substring(0, 9)).ToString(global::System.Globalization.CultureInfo.InvariantCulture)) == cleaned[9];
            }
            else
            {
                isValid = char.Parse(global::Neodynamic.SDK.Barcode.EanUpcBase.ComputeCheckDigit(cleaned.Substring(0, 12)).ToString(global::System.Globalization.CultureInfo.InvariantCulture)) == cleaned[12];
            }
        }
        return isValid;
    }

    /// <summary>
    /// Weights the 9 digits 10 down to 2, takes the sum mod 11, and maps remainder 0 to '0', 1 to
    /// 'X' and any other r to 11 − r. Example "030640615": sum 130, remainder 9, result '2'. Any
    /// length other than 9, or null, throws ArgumentNullException.
    /// </summary>
    public static char ComputeIsbn10CheckDigit(string value)
    {
        if (value != null && value.Length == 9)
        {
            var sum = 0;
            for (var i = 0; i < value.Length; i++)
            {
                var digit = value[i];
                sum = sum + int.Parse(digit.ToString(global::System.Globalization.CultureInfo.InvariantCulture)) * (10 - i);
            }
            var remainder = sum % 11;
            if (remainder == 0)
            {
                return '0';
            }
            if (remainder == 1)
            {
                return 'X';
            }
            remainder = 11 - remainder;
            return char.Parse(remainder.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
        }
        throw new global::System.ArgumentNullException();
    }

    /// <summary>
    /// Accepts only a cleaned 13-digit value starting with 977, then compares the ISSN check digit
    /// of its first 7 characters with the character at index 7. Null or empty gives false.
    /// </summary>
    public static bool IsValidIssnCode(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        var cleaned = value.Replace("-", string.Empty).Replace(global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360391), string.Empty);
        bool isValid = System.Text.RegularExpressions.Regex.IsMatch(cleaned, "^977[\\d]{10}$");
        if (isValid)
        {
            isValid = char.Parse(ComputeIssnCheckDigit(cleaned.Substring(0, 7)).ToString(global::System.Globalization.CultureInfo.InvariantCulture)) == cleaned[7];
        }
        return isValid;
    }

    /// <summary>
    /// Weights the 7 digits 8 down to 2, takes the sum mod 11 and maps remainder 0 to '0', 1 to 'X'
    /// and other r to 11 − r. Example "0317847": sum 120, remainder 10, result '1'. Any length
    /// other than 7, or null, throws ArgumentNullException.
    /// </summary>
    public static char ComputeIssnCheckDigit(string value)
    {
        if (value != null && value.Length == 7)
        {
            var sum = 0;
            for (var i = 0; i < value.Length; i++)
            {
                var digit = value[i];
                sum = sum + int.Parse(digit.ToString(global::System.Globalization.CultureInfo.InvariantCulture)) * (8 - i);
            }
            var remainder = sum % 11;
            if (remainder == 0)
            {
                return '0';
            }
            if (remainder == 1)
            {
                return 'X';
            }
            remainder = 11 - remainder;
            return char.Parse(remainder.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
        }
        throw new global::System.ArgumentNullException();
    }

    /// <summary>
    /// Accepts only a cleaned 13-digit value starting with 977, then compares ComputeMod10Checksum
    /// of "977" plus characters 1 to 8 with the character at index 9. Null or empty gives false.
    /// </summary>
    public static bool IsValidIsmnCode(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        var cleaned = value.Replace("-", string.Empty).Replace(global::Neodynamic.SDK.Barcode.ResourceStrings.GetString(-1709360391), string.Empty);
        bool isValid = System.Text.RegularExpressions.Regex.IsMatch(cleaned, "^977[\\d]{10}$");
        if (isValid)
        {
            isValid = char.Parse(ComputeMod10Checksum("977" + cleaned.Substring(1, 8)).ToString(global::System.Globalization.CultureInfo.InvariantCulture)) == cleaned[9];
        }
        return isValid;
    }

    /// <summary>
    /// Any exception from the license step, formatting, validation or encoding propagates. Because
    /// renderInfo is cleared first and the other outputs are written only after Encode, a failed
    /// build leaves renderInfo null while renderState and Result keep the previous build's values.
    /// </summary>
    public void Build()
    {
        // Cleared first so a failure cannot leave an earlier build's table in place.
        this.SetRenderInfo(null);
        try
        {
            // Runs before the format step, so caption text replaced by a passing license check is
            // what textFormat then formats.
            this.TryLoadLicense(false, out this.IsValid);
            // Fallback encoder. A symbology with no case below keeps it, receiving only the shared
            // settings applied after the switch and no text.
            global::Neodynamic.SDK.Barcode.BarcodeBase ab = new global::Neodynamic.SDK.Barcode.Code39Barcode();
            // Recomputed on every build; only the Frame bearer cases below add the bearer width to
            // it.
            this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing());
            // Both flags are reset each time so an earlier symbology's values do not carry over.
            this.IsEanUpc = false;
            this.HasBearerBars = false;
            if (!string.IsNullOrEmpty(this.codeFormat))
            {
                // A code equal to the last formatted output is treated as already formatted.
                // Example with format "{0}-X": code "12" becomes "12-X"; a second build sees
                // "12-X", keeps raw "12" and yields "12-X" again; setting "34" yields "34-X".
                if (this.code != this.formattedCode) this.unformattedCode = this.code;
                this.code = string.Format(this.codeFormat, (object)this.unformattedCode);
                this.formattedCode = this.code;
            }
            if (!string.IsNullOrEmpty(this.textFormat))
            {
                // Same rule for the caption: text equal to the last formatted text keeps its
                // stored raw value, any other text becomes the new raw value.
                if (this.text != this.formattedText) this.unformattedText = this.text;
                this.text = string.Format(this.textFormat, (object)this.unformattedText);
                this.formattedText = this.text;
            }
            // SetDisplayCode after the switch receives this local rather than GetAddChecksum().
            bool addChecksumForBuild = this.GetAddChecksum();
            // Each case creates one encoder and copies only the options that symbology reads,
            // converting lengths with ToInches and the current unit; the casts need each created
            // encoder to be of the cast type.
            switch (this.GetSymbology())
            {
                case global::Neodynamic.SDK.Barcode.Symbology.Codabar:
                    {
                        // Start and stop characters are set through casts because they belong to
                        // the Codabar encoder type only.
                        ab = new global::Neodynamic.SDK.Barcode.CodabarBarcode();
                        ((global::Neodynamic.SDK.Barcode.CodabarBarcode)ab).SetStartChar(this.GetCodabarStartChar());
                        ((global::Neodynamic.SDK.Barcode.CodabarBarcode)ab).SetStopChar(this.GetCodabarStopChar());
                        ab.SetShowText(this.GetShowText());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code11:
                    {
                        // Code 11 gets its two-check-digit flag as a field rather than through a
                        // setter.
                        ab = new global::Neodynamic.SDK.Barcode.Code11Symbol();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.Code11Symbol)ab).UseTwoCheckDigits = this.GetCode11TwoCheckDigits();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code128:
                case global::Neodynamic.SDK.Barcode.Symbology.SwissPostParcel:
                case global::Neodynamic.SDK.Barcode.Symbology.Isbt128:
                case global::Neodynamic.SDK.Barcode.Symbology.HibcLic128:
                case global::Neodynamic.SDK.Barcode.Symbology.HibcPas128:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsPicCode128:
                case global::Neodynamic.SDK.Barcode.Symbology.AustraliaPostDomesticEParcelBarcode:
                case global::Neodynamic.SDK.Barcode.Symbology.DeutschePostBzl:
                case global::Neodynamic.SDK.Barcode.Symbology.DPDCode:
                    {
                        // Plain Code 128 encoder first; the chain below replaces it for each
                        // variant symbology.
                        ab = new global::Neodynamic.SDK.Barcode.Code128Encoder();
                        // Only plain Code 128 and ISBT 128 receive a SetShowText call in this
                        // group; the other variants get none here.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.SwissPostParcel) ab = new global::Neodynamic.SDK.Barcode.Code128FormattedBarcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsPicCode128) ab = new global::Neodynamic.SDK.Barcode.UspsPicCode128Barcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Isbt128)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.Isbt128Tables();
                            ((global::Neodynamic.SDK.Barcode.Isbt128Tables)ab).SetDataStructure(this.GetIsbt128DataStructure());
                            ab.SetShowText(this.GetShowText());
                            ((global::Neodynamic.SDK.Barcode.Isbt128Tables)ab).SetCodeSet(this.GetCode128CharSet());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.HibcLic128)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.Gs1Code39Barcode();
                            ((global::Neodynamic.SDK.Barcode.Gs1Code39Barcode)ab).SetHumanReadable(this.GetHibcHumanReadable());
                            ((global::Neodynamic.SDK.Barcode.Gs1Code39Barcode)ab).SetCodeSet(this.GetCode128CharSet());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.HibcPas128)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.HibcPas128Barcode();
                            ((global::Neodynamic.SDK.Barcode.HibcPas128Barcode)ab).SetHumanReadable(this.GetHibcHumanReadable());
                            ((global::Neodynamic.SDK.Barcode.HibcPas128Barcode)ab).SetCodeSet(this.GetCode128CharSet());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.AustraliaPostDomesticEParcelBarcode)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.Code128Barcode();
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DeutschePostBzl)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.Gs1Code128Barcode();
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DPDCode)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.SpacedChecksumBarcode();
                            ((global::Neodynamic.SDK.Barcode.SpacedChecksumBarcode)ab).SetCodeSet(this.GetCode128CharSet());
                        }
                        else
                        {
                            ab.SetShowText(this.GetShowText());
                            ((global::Neodynamic.SDK.Barcode.Code128Encoder)ab).SetCodeSet(this.GetCode128CharSet());
                        }
                        // Bearer bars need a nonzero style and a positive width; the bar height
                        // then includes the top and bottom bars. With inch units, 0.2 + 2 × 0.05 =
                        // 0.3.
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        // For the Frame style the text must also clear the frame, so the offset
                        // becomes textSpacing plus one bearer width; with the defaults, 0.1 + 0.05
                        // = 0.15.
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code16k:
                    {
                        // Code 16K receives its mode and the common bar sizes only.
                        ab = new global::Neodynamic.SDK.Barcode.Code16kBarcode();
                        ((global::Neodynamic.SDK.Barcode.Code16kBarcode)ab).SetMode(this.GetCode16kMode());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code39:
                case global::Neodynamic.SDK.Barcode.Symbology.HibcLic39:
                case global::Neodynamic.SDK.Barcode.Symbology.HibcPas39:
                case global::Neodynamic.SDK.Barcode.Symbology.DanishPostal39:
                case global::Neodynamic.SDK.Barcode.Symbology.FrenchPostal39AR:
                case global::Neodynamic.SDK.Barcode.Symbology.VINCode39:
                    {
                        // Plain Code 39 encoder first; HIBC, Danish, French and VIN variants
                        // replace or adjust it below.
                        ab = new global::Neodynamic.SDK.Barcode.Code39Barcode();
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.HibcLic39)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.HibcLic39Barcode();
                            ((global::Neodynamic.SDK.Barcode.HibcLic39Barcode)ab).SetHumanReadable(this.GetHibcHumanReadable());
                            // HIBC Code 39 hides the encoder's own text and forces full ASCII on,
                            // passing hibcHumanReadable separately.
                            ab.SetShowText(false);
                            ((global::Neodynamic.SDK.Barcode.HibcLic39Barcode)ab).SetFullAsciiMode(true);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.HibcPas39)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.HibcPas39Barcode();
                            ((global::Neodynamic.SDK.Barcode.HibcPas39Barcode)ab).SetHumanReadable(this.GetHibcHumanReadable());
                            ab.SetShowText(false);
                            ((global::Neodynamic.SDK.Barcode.HibcPas39Barcode)ab).SetFullAsciiMode(true);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DanishPostal39) ab = new global::Neodynamic.SDK.Barcode.ChecksumBarcodeEncoder();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.FrenchPostal39AR) ab = new global::Neodynamic.SDK.Barcode.Code39Mod43Barcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.VINCode39)
                        {
                            // Validation runs before any other setting; if it throws, Build stops
                            // and rethrows.
                            global::Neodynamic.SDK.Barcode.BarcodeUtils.VinChecksumValidation(this.GetCode());
                            ab.SetShowText(false);
                            ((global::Neodynamic.SDK.Barcode.Code39Barcode)ab).SetFullAsciiMode(false);
                            // Off for this Build only; the stored AddChecksum is kept. The shared
                            // SetDisplayCode call after the switch passes false to the encoder.
                            addChecksumForBuild = false;
                        }
                        else
                        {
                            // Only plain Code39 reaches this branch; DanishPostal39 and
                            // FrenchPostal39AR get neither a ShowText nor a full ASCII call.
                            ab.SetShowText(this.GetShowText());
                            ((global::Neodynamic.SDK.Barcode.Code39Barcode)ab).SetFullAsciiMode(this.GetCode39FullAsciiMode());
                        }
                        // Same bearer rule as the Code 128 group. Here the Frame offset is written
                        // after SetText, which does not matter since it only sets a field of this
                        // object.
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code93:
                    {
                        // Code 93 reuses the Code 39 full ASCII option and the common bearer bar
                        // rule.
                        ab = new global::Neodynamic.SDK.Barcode.Code93Barcode();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.Code93Barcode)ab).SetFullAsciiMode(this.GetCode39FullAsciiMode());
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DataMatrix:
                case global::Neodynamic.SDK.Barcode.Symbology.Semacode:
                case global::Neodynamic.SDK.Barcode.Symbology.VINDataMatrix:
                    {
                        // One encoder type serves DataMatrix, Semacode and VIN Data Matrix;
                        // Semacode gets Text encoding whatever dataMatrixEncoding holds.
                        ab = new global::Neodynamic.SDK.Barcode.BarcodeRendererBase();
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetEncoding(this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Semacode ? global::Neodynamic.SDK.Barcode.DataMatrixEncoding.Text : this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.BarcodeRendererBase)ab).UseDotModules = this.GetUseDotModules();
                        // VIN Data Matrix runs the VIN check before the text is set.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.VINDataMatrix)
                        {
                            global::Neodynamic.SDK.Barcode.BarcodeUtils.VinChecksumValidation(this.GetCode());
                        }
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Ean13:
                case global::Neodynamic.SDK.Barcode.Symbology.Isbn:
                case global::Neodynamic.SDK.Barcode.Symbology.Jan13:
                case global::Neodynamic.SDK.Barcode.Symbology.Ean99:
                case global::Neodynamic.SDK.Barcode.Symbology.Issn:
                case global::Neodynamic.SDK.Barcode.Symbology.Ismn:
                case global::Neodynamic.SDK.Barcode.Symbology.Ean13CCA:
                case global::Neodynamic.SDK.Barcode.Symbology.Ean13CCB:
                    {
                        // One EAN-13 encoder covers plain EAN-13, ISBN, JAN-13, EAN-99, ISSN, ISMN
                        // and the two composite forms.
                        ab = new global::Neodynamic.SDK.Barcode.Ean13Barcode();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetSupplement(this.GetSupplement());
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetSupplementTopMargin(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementTopMargin()));
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetSupplementSeparation(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementSeparation()));
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetSupplementCode(this.GetSupplementCode());
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetQuietZoneMark(this.GetQuietZoneMark());
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        // JAN-13 codes must start with 45 or 49 and EAN-99 codes with 99;
                        // otherwise BarcodeException 11000 is thrown before any text is set.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Jan13 && !global::Neodynamic.SDK.Barcode.RenderOptions.IsJanPrefix(this.GetCode()))
                        {
                            throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                        }
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ean99 && !global::Neodynamic.SDK.Barcode.RenderOptions.IsEan99Prefix(this.GetCode()))
                        {
                            throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                        }
                        // ISBN, ISSN and ISMN input is reshaped by the Format helpers before
                        // encoding; every other symbology in this group passes the code unchanged.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Isbn)
                        {
                            ab.SetText(global::Neodynamic.SDK.Barcode.RenderOptions.FormatIsbn(this.GetCode()));
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Issn)
                        {
                            ab.SetText(global::Neodynamic.SDK.Barcode.RenderOptions.FormatIssn(this.GetCode()));
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ismn)
                        {
                            ab.SetText(global::Neodynamic.SDK.Barcode.RenderOptions.FormatIsmn(this.GetCode()));
                        }
                        else ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).SetCompositeFlag(this.GetCompositeFlag());
                        // CompositeMode 1 marks the CC-A form and 2 the CC-B form; the plain
                        // symbologies leave the encoder's own value.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ean13CCA) ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).CompositeMode = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ean13CCB) ((global::Neodynamic.SDK.Barcode.Ean13Barcode)ab).CompositeMode = 2;
                        // Set only after every check in this case has passed, since a throw above
                        // ends Build first.
                        this.IsEanUpc = true;
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Ean8:
                case global::Neodynamic.SDK.Barcode.Symbology.EanVelocity:
                case global::Neodynamic.SDK.Barcode.Symbology.Jan8:
                case global::Neodynamic.SDK.Barcode.Symbology.Ean8CCA:
                case global::Neodynamic.SDK.Barcode.Symbology.Ean8CCB:
                    {
                        // One EAN-8 encoder covers EAN-8, EAN Velocity, JAN-8 and the two
                        // composite forms.
                        ab = new global::Neodynamic.SDK.Barcode.Ean8Barcode();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetSupplement(this.GetSupplement());
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetSupplementTopMargin(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementTopMargin()));
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetSupplementSeparation(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementSeparation()));
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetSupplementCode(this.GetSupplementCode());
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetQuietZoneMark(this.GetQuietZoneMark());
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Jan8 && !global::Neodynamic.SDK.Barcode.RenderOptions.IsJanPrefix(this.GetCode()))
                        {
                            throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                        }
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.EanVelocity)
                        {
                            // EAN Velocity codes are padded first, so "123" is encoded as
                            // "0000123".
                            ab.SetText(global::Neodynamic.SDK.Barcode.RenderOptions.PadEanVelocity(this.GetCode()));
                        }
                        else ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).SetCompositeFlag(this.GetCompositeFlag());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ean8CCA) ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).CompositeMode = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ean8CCB) ((global::Neodynamic.SDK.Barcode.Ean8Barcode)ab).CompositeMode = 2;
                        this.IsEanUpc = true;
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Industrial2of5:
                    {
                        // Industrial 2 of 5 follows the common bearer bar and frame offset rules.
                        ab = new global::Neodynamic.SDK.Barcode.DigitPatternBarcode();
                        ab.SetShowText(this.GetShowText());
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Matrix2of5:
                    {
                        // Matrix 2 of 5 follows the common bearer bar and frame offset rules.
                        ab = new global::Neodynamic.SDK.Barcode.NumberWordWriter();
                        ab.SetShowText(this.GetShowText());
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Interleaved2of5:
                case global::Neodynamic.SDK.Barcode.Symbology.DeutschePostLeitcode:
                case global::Neodynamic.SDK.Barcode.Symbology.DeutschePostIdentcode:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsTrayLabel:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsSackLabel:
                case global::Neodynamic.SDK.Barcode.Symbology.Opc:
                case global::Neodynamic.SDK.Barcode.Symbology.Itf14:
                case global::Neodynamic.SDK.Barcode.Symbology.ItalianPost25:
                case global::Neodynamic.SDK.Barcode.Symbology.Dun14Itf:
                    {
                        // Plain Interleaved 2 of 5 first; the independent ifs below replace it for
                        // the variants, and each variant matches at most one of them.
                        ab = new global::Neodynamic.SDK.Barcode.Interleaved2of5Barcode();
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DeutschePostIdentcode) ab = new global::Neodynamic.SDK.Barcode.IdentcodeBarcode();
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DeutschePostLeitcode) ab = new global::Neodynamic.SDK.Barcode.LeitcodeBarcode();
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Itf14 || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Dun14Itf)
                        {
                            // ITF-14 and DUN-14 ITF share one encoder type and both get the left
                            // and right H marks.
                            ab = new global::Neodynamic.SDK.Barcode.Itf14Barcode();
                            ((global::Neodynamic.SDK.Barcode.Itf14Barcode)ab).SetLeftHmark(this.GetItfLeftHmark());
                            ((global::Neodynamic.SDK.Barcode.Itf14Barcode)ab).SetRightHmark(this.GetItfRightHmark());
                        }
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Opc) ab = new global::Neodynamic.SDK.Barcode.OpcBarcode();
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.ItalianPost25) ab = new global::Neodynamic.SDK.Barcode.ItalianPost25Barcode();
                        // Tray and sack labels hide text, Identcode, Leitcode and ITF-14 always
                        // show it, and the rest, DUN-14 ITF included, follow showText.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsSackLabel || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsTrayLabel)
                        {
                            ab.SetShowText(false);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DeutschePostIdentcode || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.DeutschePostLeitcode || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Itf14)
                        {
                            ab.SetShowText(true);
                        }
                        else ab.SetShowText(this.GetShowText());
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        // A sack label must be 3 digits, 4 whitespace characters and 20 digits; a
                        // tray label 4 digits, 2 whitespace, 4 digits, 2 whitespace and 13 digits.
                        // A mismatch throws BarcodeException 11000 before SetText.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsSackLabel && !global::Neodynamic.SDK.Barcode.RenderOptions.IsMatchingPattern(this.GetCode(), "^[\\d]{3}[\\s]{4}[\\d]{20}$"))
                        {
                            throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                        }
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsTrayLabel && !global::Neodynamic.SDK.Barcode.RenderOptions.IsMatchingPattern(this.GetCode(), "^[\\d]{4}[\\s]{2}[\\d]{4}[\\s]{2}[\\d]{13}$"))
                        {
                            throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                        }
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Msi:
                    {
                        // MSI sets its checksum mode after the text.
                        ab = new global::Neodynamic.SDK.Barcode.MsiBarcode();
                        ab.SetShowText(this.GetShowText());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.MsiBarcode)ab).SetChecksumMode(this.GetMsiChecksum());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Pdf417:
                case global::Neodynamic.SDK.Barcode.Symbology.CompactPdf417:
                case global::Neodynamic.SDK.Barcode.Symbology.MacroPdf417:
                    {
                        // The PDF417 group copies rows, columns, error correction, compaction and
                        // layout before the variant-specific settings.
                        ab = new global::Neodynamic.SDK.Barcode.Pdf417Barcode();
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetCompactionType(this.GetPdf417CompactionType());
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetErrorCorrection(this.GetPdf417ErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetRowCount(this.GetPdf417Rows());
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetColumnCount(this.GetPdf417Columns());
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetSimpleLayoutFlag(this.GetPdf417SimpleLayout());
                        // CompactPdf417 overrides the simple layout flag to true after the stored
                        // value was copied; MacroPdf417 adds the segment fields.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.CompactPdf417)
                        {
                            ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetSimpleLayoutFlag(true);
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.MacroPdf417)
                        {
                            ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetSegmentIndex(this.GetPdf417SegmentIndex());
                            ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetFileId(this.GetPdf417FileId());
                            ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetSegmentData(this.GetPdf417SegmentData());
                        }
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetErrorCorrectionRatio(this.GetPdf417ErrorCorrectionRatio());
                        ((global::Neodynamic.SDK.Barcode.Pdf417Barcode)ab).SetEncodingName(this.GetPdf417EncodingName());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.MicroPdf417:
                    {
                        // MicroPdf417 receives version, compaction, segment fields and encoding
                        // name, but not rows, columns or error correction.
                        ab = new global::Neodynamic.SDK.Barcode.MicroPdf417Base();
                        ((global::Neodynamic.SDK.Barcode.MicroPdf417Base)ab).SetVersion(this.GetMicroPdf417Version());
                        ((global::Neodynamic.SDK.Barcode.MicroPdf417Base)ab).SetCompactionType(this.GetPdf417CompactionType());
                        ((global::Neodynamic.SDK.Barcode.MicroPdf417Base)ab).SetSegmentIndex(this.GetPdf417SegmentIndex());
                        ((global::Neodynamic.SDK.Barcode.MicroPdf417Base)ab).SetFileId(this.GetPdf417FileId());
                        ((global::Neodynamic.SDK.Barcode.MicroPdf417Base)ab).SetSegmentData(this.GetPdf417SegmentData());
                        ((global::Neodynamic.SDK.Barcode.MicroPdf417Base)ab).SetEncodingName(this.GetPdf417EncodingName());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Planet:
                case global::Neodynamic.SDK.Barcode.Symbology.Postnet:
                    {
                        ab = new global::Neodynamic.SDK.Barcode.MappedDigitBarcode();
                        // Planet swaps in another encoder type, and the casts below to
                        // MappedDigitBarcode have to succeed for it as well.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Planet) ab = new global::Neodynamic.SDK.Barcode.DigitWordTable();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.MappedDigitBarcode)ab).SetTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.MappedDigitBarcode)ab).SetShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetShortBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.UpcA:
                case global::Neodynamic.SDK.Barcode.Symbology.UpcACCA:
                case global::Neodynamic.SDK.Barcode.Symbology.UpcACCB:
                    {
                        // UPC-A and its composite forms share one encoder and the EAN/UPC
                        // supplement settings.
                        ab = new global::Neodynamic.SDK.Barcode.UpcEanBarcode();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetSupplement(this.GetSupplement());
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetSupplementTopMargin(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementTopMargin()));
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetSupplementSeparation(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementSeparation()));
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetSupplementCode(this.GetSupplementCode());
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetQuietZoneMark(this.GetQuietZoneMark());
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).SetCompositeFlag(this.GetCompositeFlag());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UpcACCA) ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).CompositeMode = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UpcACCB) ((global::Neodynamic.SDK.Barcode.UpcEanBarcode)ab).CompositeMode = 2;
                        this.IsEanUpc = true;
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.UpcE:
                case global::Neodynamic.SDK.Barcode.Symbology.UpcECCA:
                case global::Neodynamic.SDK.Barcode.Symbology.UpcECCB:
                    {
                        // Only the UPC-E group passes upcESystem, as the encoder's number system.
                        ab = new global::Neodynamic.SDK.Barcode.DigitExpander();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetSupplement(this.GetSupplement());
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetSupplementTopMargin(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementTopMargin()));
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetSupplementSeparation(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetSupplementSeparation()));
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetSupplementCode(this.GetSupplementCode());
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetNumberSystem(this.GetUpcESystem());
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetQuietZoneMark(this.GetQuietZoneMark());
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).SetCompositeFlag(this.GetCompositeFlag());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UpcECCA) ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).CompositeMode = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UpcECCB) ((global::Neodynamic.SDK.Barcode.DigitExpander)ab).CompositeMode = 2;
                        this.IsEanUpc = true;
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.UccEan128:
                case global::Neodynamic.SDK.Barcode.Symbology.Sscc18:
                case global::Neodynamic.SDK.Barcode.Symbology.Scc14:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsPicUccEan128:
                case global::Neodynamic.SDK.Barcode.Symbology.FedExGround96:
                case global::Neodynamic.SDK.Barcode.Symbology.VicsBol:
                case global::Neodynamic.SDK.Barcode.Symbology.VicsScacPro:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1128:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsIntelligentMailContainerBarcode:
                case global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCA:
                case global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCB:
                case global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCC:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1128CCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1128CCB:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1128CCC:
                case global::Neodynamic.SDK.Barcode.Symbology.Ean14:
                case global::Neodynamic.SDK.Barcode.Symbology.Dun14Ean:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsIntelligentMailPackageBarcode:
                    {
                        // Base encoder for the GS1-128 group; the chain replaces it for the FedEx,
                        // USPS, VICS and container variants, and the later casts to AddOnValidator
                        // need each of them to be one.
                        ab = new global::Neodynamic.SDK.Barcode.AddOnValidator();
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.FedExGround96) ab = new global::Neodynamic.SDK.Barcode.FedExGround96Barcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsPicUccEan128 || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsIntelligentMailPackageBarcode) ab = new global::Neodynamic.SDK.Barcode.UspsPicBarcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.VicsBol) ab = new global::Neodynamic.SDK.Barcode.VicsBolBarcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.VicsScacPro) ab = new global::Neodynamic.SDK.Barcode.VicsScacProBarcode();
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UspsIntelligentMailContainerBarcode) ab = new global::Neodynamic.SDK.Barcode.UspsContainerBarcode();
                        ab.SetShowText(this.GetShowText());
                        // Composite variants set the stored bearer bar width to 0 through its
                        // setter, so bearers are off for this build and stay off until a caller
                        // sets the width again.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCC || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1128CCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1128CCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1128CCC)
                        {
                            this.SetBearerBarWidth(0);
                        }
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        // SSCC-18 needs exactly 17 digits and gets its check digit appended.
                        // Example "12345678901234567": weighted sum 41, plain sum 32, 123 + 32 =
                        // 155, check 5, text "123456789012345675".
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Sscc18)
                        {
                            if (!global::Neodynamic.SDK.Barcode.RenderOptions.IsMatchingPattern(this.GetCode(), "^[\\d]{17}$"))
                            {
                                throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                            }
                            ab.SetText(this.GetCode() + global::Neodynamic.SDK.Barcode.RenderOptions.ComputeMod10Checksum(this.GetCode()).ToString());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Scc14 || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Ean14 || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Dun14Ean)
                        {
                            // SCC-14, EAN-14 and DUN-14 need 13 digits. The check digit is
                            // computed from all 13 input characters, which are kept in front of
                            // it.
                            if (!global::Neodynamic.SDK.Barcode.RenderOptions.IsMatchingPattern(this.GetCode(), "^[\\d]{13}$"))
                            {
                                throw new global::Neodynamic.SDK.Barcode.BarcodeException(11000);
                            }
                            // Appends the computed digit after the 13 input digits, giving 14
                            // characters.
                            ab.SetText(this.GetCode() + global::Neodynamic.SDK.Barcode.RenderOptions.ComputeMod10Checksum(this.GetCode()).ToString());
                        }
                        else ab.SetText(this.GetCode());
                        // CompositeMode 1, 2 and 3 mark the CC-A, CC-B and CC-C forms; GS1 and
                        // UCC/EAN names map the same way.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1128CCA) ((global::Neodynamic.SDK.Barcode.AddOnValidator)ab).CompositeMode = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1128CCB) ((global::Neodynamic.SDK.Barcode.AddOnValidator)ab).CompositeMode = 2;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCC || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1128CCC) ((global::Neodynamic.SDK.Barcode.AddOnValidator)ab).CompositeMode = 3;
                        ((global::Neodynamic.SDK.Barcode.AddOnValidator)ab).SetGs1Enabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.UspsOneCode4CB:
                case global::Neodynamic.SDK.Barcode.Symbology.UspsIntelligentMail:
                    {
                        // Postal sizes replace barHeight and barWidth for the USPS Intelligent
                        // Mail symbologies; no showText is passed.
                        ab = new global::Neodynamic.SDK.Barcode.IntelligentMailBarcode();
                        ((global::Neodynamic.SDK.Barcode.IntelligentMailBarcode)ab).SetPostalBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.IntelligentMailBarcode)ab).SetPostalTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.IntelligentMailBarcode)ab).SetPostalShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalShortBarHeight()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.RoyalMail:
                case global::Neodynamic.SDK.Barcode.Symbology.RoyalTpgPostKix:
                case global::Neodynamic.SDK.Barcode.Symbology.SingaporePost:
                    {
                        // Royal Mail, KIX and Singapore Post share one four-state encoder and the
                        // postal size fields.
                        ab = new global::Neodynamic.SDK.Barcode.RoyalMailBarcode();
                        ((global::Neodynamic.SDK.Barcode.RoyalMailBarcode)ab).SetPostalBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.RoyalMailBarcode)ab).SetPostalTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.RoyalMailBarcode)ab).SetPostalShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalShortBarHeight()));
                        // KIX hides both the check character and the text; the other two follow
                        // showCheckChar and showText.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RoyalTpgPostKix)
                        {
                            ((global::Neodynamic.SDK.Barcode.RoyalMailBarcode)ab).SetShowCheckChar(false);
                            ab.SetShowText(false);
                        }
                        else
                        {
                            ((global::Neodynamic.SDK.Barcode.RoyalMailBarcode)ab).SetShowCheckChar(this.GetShowCheckChar());
                            ab.SetShowText(this.GetShowText());
                        }
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.AustraliaPost:
                    {
                        // Australia Post takes only the postal sizes and the code.
                        ab = new global::Neodynamic.SDK.Barcode.CheckedIdBarcode();
                        ((global::Neodynamic.SDK.Barcode.CheckedIdBarcode)ab).SetPostalBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.CheckedIdBarcode)ab).SetPostalTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.CheckedIdBarcode)ab).SetPostalShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalShortBarHeight()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Pzn:
                    {
                        // PZN uses the common bar sizes and showText.
                        ab = new global::Neodynamic.SDK.Barcode.Code11Barcode();
                        ab.SetShowText(this.GetShowText());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.NumlyNumber:
                    {
                        // Full ASCII is forced off and only barWidth is passed; no bar height or
                        // ratio is set here.
                        ab = new global::Neodynamic.SDK.Barcode.GroupedDigitsBarcode();
                        ((global::Neodynamic.SDK.Barcode.GroupedDigitsBarcode)ab).SetFullAsciiMode(false);
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.QRCode:
                case global::Neodynamic.SDK.Barcode.Symbology.SwissQRCode:
                case global::Neodynamic.SDK.Barcode.Symbology.VINQRCode:
                    {
                        // QRCode, SwissQRCode and VINQRCode share one encoder type; only VIN adds
                        // a validation step.
                        ab = new global::Neodynamic.SDK.Barcode.InputProcessorBase();
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetVersion(this.GetQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetEscapeSequences(this.GetQRCodeEscapeSequences());
                        ((global::Neodynamic.SDK.Barcode.InputProcessorBase)ab).SetMask(this.GetQRCodeMask());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.VINQRCode)
                        {
                            global::Neodynamic.SDK.Barcode.BarcodeUtils.VinChecksumValidation(this.GetCode());
                        }
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.UspsFim:
                    {
                        // No text is set; the FIM pattern enum chooses the bars.
                        ab = new global::Neodynamic.SDK.Barcode.BitPatternWriter();
                        ((global::Neodynamic.SDK.Barcode.BitPatternWriter)ab).SetPattern(this.GetFim());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.UspsHorizontalBars:
                    {
                        // No text is set; the segment count and bar sizes define the symbol.
                        ab = new global::Neodynamic.SDK.Barcode.SegmentLayout();
                        ((global::Neodynamic.SDK.Barcode.SegmentLayout)ab).SetSegmentCount(this.GetHorizontalBarsCount());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Telepen:
                    {
                        // Telepen receives its encoding mode and the common bar sizes.
                        ab = new global::Neodynamic.SDK.Barcode.TelepenBarcode();
                        ab.SetShowText(this.GetShowText());
                        ((global::Neodynamic.SDK.Barcode.TelepenBarcode)ab).SetEncoding(this.GetTelepenEncoding());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Pharmacode:
                    {
                        // Bar widths come from the three pharmacode fields instead of barWidth.
                        ab = new global::Neodynamic.SDK.Barcode.PharmacodeBarcode();
                        ab.SetShowText(this.GetShowText());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ((global::Neodynamic.SDK.Barcode.PharmacodeBarcode)ab).SetWideBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPharmacodeWideBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.PharmacodeBarcode)ab).SetNarrowBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPharmacodeNarrowBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.PharmacodeBarcode)ab).SetGapWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPharmacodeGapWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code32:
                    {
                        // Code 32 receives the common bar sizes only.
                        ab = new global::Neodynamic.SDK.Barcode.Code32Barcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.AztecCode:
                    {
                        // Only this Aztec case passes the layer count.
                        ab = new global::Neodynamic.SDK.Barcode.AztecCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.AztecCodeBarcode)ab).SetFormat(this.GetAztecFormat());
                        ((global::Neodynamic.SDK.Barcode.AztecCodeBarcode)ab).SetErrorCorrection(this.GetAztecErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.AztecCodeBarcode)ab).SetLayers(this.GetAztecLayers());
                        ((global::Neodynamic.SDK.Barcode.AztecCodeBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetAztecModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.AztecCodeBarcode)ab).SetMessageId(this.GetAztecMessageId());
                        ((global::Neodynamic.SDK.Barcode.AztecCodeBarcode)ab).SetReaderInitialization(this.GetAztecReaderInitialization());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.EanUpcAddOn2:
                case global::Neodynamic.SDK.Barcode.Symbology.EanUpcAddOn5:
                    {
                        // The constructor digit count is 2 for EanUpcAddOn2 and 5 for
                        // EanUpcAddOn5.
                        ab = new global::Neodynamic.SDK.Barcode.EanUpcAddOnBarcode(this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.EanUpcAddOn2 ? 2 : 5);
                        ((global::Neodynamic.SDK.Barcode.EanUpcAddOnBarcode)ab).SetQuietZoneMark(this.GetQuietZoneMark());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectional:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncated:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14Truncated:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14Truncated:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectionalCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14CCA:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14CCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectionalCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14CCB:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14CCB:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncatedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14TruncatedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14TruncatedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncatedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14TruncatedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14TruncatedCCB:
                    {
                        // LinkageType 1 marks the CC-A names and 2 the CC-B names; gs1Enabled goes
                        // to SetLinkEnabled.
                        ab = new global::Neodynamic.SDK.Barcode.Rss14Barcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14CCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectionalCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14CCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncatedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14TruncatedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14TruncatedCCA) ((global::Neodynamic.SDK.Barcode.Rss14Barcode)ab).LinkageType = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14CCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectionalCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14CCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncatedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14TruncatedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14TruncatedCCB) ((global::Neodynamic.SDK.Barcode.Rss14Barcode)ab).LinkageType = 2;
                        ((global::Neodynamic.SDK.Barcode.Rss14Barcode)ab).SetLinkEnabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStacked:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14Stacked:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14Stacked:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedCCB:
                    {
                        // Stacked DataBar receives no bar height here, only width and ratio.
                        ab = new global::Neodynamic.SDK.Barcode.Rss14StackedBarcode();
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedCCA) ((global::Neodynamic.SDK.Barcode.Rss14StackedBarcode)ab).LinkageType = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedCCB) ((global::Neodynamic.SDK.Barcode.Rss14StackedBarcode)ab).LinkageType = 2;
                        ((global::Neodynamic.SDK.Barcode.Rss14StackedBarcode)ab).SetLinkEnabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectional:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectional:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectional:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectionalCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectionalCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectionalCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectionalCCB:
                    {
                        // Stacked omnidirectional DataBar maps CC-A and CC-B names to LinkageType
                        // 1 and 2 like the other DataBar cases.
                        ab = new global::Neodynamic.SDK.Barcode.Rss14StackedOmniBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectionalCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectionalCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectionalCCA) ((global::Neodynamic.SDK.Barcode.Rss14StackedOmniBarcode)ab).LinkageType = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectionalCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectionalCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectionalCCB) ((global::Neodynamic.SDK.Barcode.Rss14StackedOmniBarcode)ab).LinkageType = 2;
                        ((global::Neodynamic.SDK.Barcode.Rss14StackedOmniBarcode)ab).SetLinkEnabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimited:
                case global::Neodynamic.SDK.Barcode.Symbology.RssLimited:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimitedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.RssLimitedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimitedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.RssLimitedCCB:
                    {
                        // DataBar Limited maps its CC-A and CC-B names to LinkageType 1 and 2.
                        ab = new global::Neodynamic.SDK.Barcode.RssLimitedBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimitedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RssLimitedCCA) ((global::Neodynamic.SDK.Barcode.RssLimitedBarcode)ab).LinkageType = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimitedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RssLimitedCCB) ((global::Neodynamic.SDK.Barcode.RssLimitedBarcode)ab).LinkageType = 2;
                        ((global::Neodynamic.SDK.Barcode.RssLimitedBarcode)ab).SetLinkEnabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpanded:
                case global::Neodynamic.SDK.Barcode.Symbology.RssExpanded:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedCCB:
                    {
                        // DataBar Expanded maps its CC-A and CC-B names to LinkageType 1 and 2.
                        ab = new global::Neodynamic.SDK.Barcode.RssExpandedBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RssExpandedCCA) ((global::Neodynamic.SDK.Barcode.RssExpandedBarcode)ab).LinkageType = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RssExpandedCCB) ((global::Neodynamic.SDK.Barcode.RssExpandedBarcode)ab).LinkageType = 2;
                        ((global::Neodynamic.SDK.Barcode.RssExpandedBarcode)ab).SetLinkEnabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStacked:
                case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStacked:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStackedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStackedCCA:
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStackedCCB:
                case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStackedCCB:
                    {
                        // Expanded Stacked is the only case that reads segmentsPerRow.
                        ab = new global::Neodynamic.SDK.Barcode.RssExpandedStackedBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.RssExpandedStackedBarcode)ab).SetSegmentsPerRow(this.GetSegmentsPerRow());
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStackedCCA || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStackedCCA) ((global::Neodynamic.SDK.Barcode.RssExpandedStackedBarcode)ab).LinkageType = 1;
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStackedCCB || this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStackedCCB) ((global::Neodynamic.SDK.Barcode.RssExpandedStackedBarcode)ab).LinkageType = 2;
                        ((global::Neodynamic.SDK.Barcode.RssExpandedStackedBarcode)ab).SetLinkEnabled(this.GetGs1Enabled());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.MaxiCode:
                    {
                        // Text is set before the structured append settings here.
                        ab = new global::Neodynamic.SDK.Barcode.MaxiCodeBarcode((int)this.maxiCodeMode);
                        ab.SetText(this.GetCode());
                        ((global::Neodynamic.SDK.Barcode.MaxiCodeBarcode)ab).SetStructuredAppend(this.GetMaxiCodeStructuredAppend());
                        ((global::Neodynamic.SDK.Barcode.MaxiCodeBarcode)ab).SetSymbolCount(this.GetMaxiCodeSymbolCount());
                        ((global::Neodynamic.SDK.Barcode.MaxiCodeBarcode)ab).SetSymbolIndex(this.GetMaxiCodeSymbolIndex());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.MicroQRCode:
                    {
                        // Micro QR takes its own version field and receives no mask.
                        ab = new global::Neodynamic.SDK.Barcode.MicroQrRenderer();
                        ((global::Neodynamic.SDK.Barcode.MicroQrRenderer)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.MicroQrRenderer)ab).SetMicroVersion(this.GetMicroQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.MicroQrRenderer)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.MicroQrRenderer)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.MicroQrRenderer)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.MicroQrRenderer)ab).SetEscapeSequences(this.GetQRCodeEscapeSequences());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.IATA2of5:
                    {
                        // IATA 2 of 5 follows the common bearer bar and frame offset rules.
                        ab = new global::Neodynamic.SDK.Barcode.Iata2of5Barcode();
                        ab.SetShowText(this.GetShowText());
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.KodakPatchCode:
                    {
                        // Text is set before the bar sizes here.
                        ab = new global::Neodynamic.SDK.Barcode.PatchCodeBarcode();
                        ab.SetText(this.GetCode());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1DataMatrix:
                    {
                        // gs1Enabled reaches this encoder through the encoder's own SetEnabled
                        // method, not this class's.
                        ab = new global::Neodynamic.SDK.Barcode.FlaggedBarcode();
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).SetEnabled(this.GetGs1Enabled());
                        ((global::Neodynamic.SDK.Barcode.FlaggedBarcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.MICRE13B:
                    {
                        // Bar and space widths are parsed in separate try blocks, so a bad space
                        // list does not discard a good bar list; a failed list leaves that setter
                        // uncalled.
                        ab = new global::Neodynamic.SDK.Barcode.PatternBarcode();
                        try
                        {
                            // Example in inch units: "0.01,0.02" gives two widths, 0.01 and 0.02,
                            // each passed through ToInches.
                            string[] values = this.micrBarWidths.Split(',');
                            System.Collections.Generic.List<double> widths = new System.Collections.Generic.List<double>();
                            for (int i = 0; i < values.Length; i++)
                            {
                                widths.Add(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), System.Convert.ToDouble(values[i], global::System.Globalization.CultureInfo.InvariantCulture)));
                            }
                            ((global::Neodynamic.SDK.Barcode.PatternBarcode)ab).SetBarWidths(widths.ToArray());
                        }
                        catch { }
                        try
                        {
                            string[] values = this.micrSpaceWidths.Split(',');
                            System.Collections.Generic.List<double> widths = new System.Collections.Generic.List<double>();
                            for (int i = 0; i < values.Length; i++)
                            {
                                widths.Add(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), System.Convert.ToDouble(values[i], global::System.Globalization.CultureInfo.InvariantCulture)));
                            }
                            ((global::Neodynamic.SDK.Barcode.PatternBarcode)ab).SetSpaceWidths(widths.ToArray());
                        }
                        catch { }
                        // MICR uses micrBarHeight instead of barHeight.
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetMicrBarHeight()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1QRCode:
                    {
                        // GS1 QR passes gs1Enabled to SetLocked and receives no escape sequence
                        // flag.
                        ab = new global::Neodynamic.SDK.Barcode.LockableTextHandler();
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetVersion(this.GetQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetLocked(this.GetGs1Enabled());
                        ((global::Neodynamic.SDK.Barcode.LockableTextHandler)ab).SetMask(this.GetQRCodeMask());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Ppn:
                case global::Neodynamic.SDK.Barcode.Symbology.IFAsecurPharm:
                    {
                        // PPN and IFA secur Pharm receive no process tilde and no GS1 flag here.
                        ab = new global::Neodynamic.SDK.Barcode.Gs1DataMatrix();
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.Gs1DataMatrix)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DhlAwb:
                    {
                        // DHL AWB always shows text and follows the common bearer bar rules.
                        ab = new global::Neodynamic.SDK.Barcode.DhlAwbBarcode();
                        ab.SetShowText(true);
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HibcLicDataMatrix:
                    {
                        // hibcHumanReadable becomes the encoder's ShowText and hibcAddChecksum its
                        // SetAddChecksum.
                        ab = new global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode();
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetAddChecksum(this.GetHibcAddChecksum());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).SetShowText(this.GetHibcHumanReadable());
                        ((global::Neodynamic.SDK.Barcode.HibcLicDataMatrixBarcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HibcLicQRCode:
                    {
                        // processTilde, not qrEscapeSequences, feeds the escape sequences, and
                        // hibcAddChecksum goes to SetLinkedMode.
                        ab = new global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetVersion(this.GetQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetEscapeSequences(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetLinkedMode(this.GetHibcAddChecksum());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetShowText(this.GetHibcHumanReadable());
                        ((global::Neodynamic.SDK.Barcode.HibcLicQRCodeBarcode)ab).SetMask(this.GetQRCodeMask());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HibcLicAztecCode:
                    {
                        // HIBC LIC Aztec receives no layer count.
                        ab = new global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode();
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetFormat(this.GetAztecFormat());
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetErrorCorrection(this.GetAztecErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetAztecModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetMessageId(this.GetAztecMessageId());
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetReaderInitialization(this.GetAztecReaderInitialization());
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetAddChecksum(this.GetHibcAddChecksum());
                        ((global::Neodynamic.SDK.Barcode.HibcLicAztecBarcode)ab).SetShowText(this.GetHibcHumanReadable());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HibcPasDataMatrix:
                    {
                        // Same option set as the HIBC LIC Data Matrix case.
                        ab = new global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode();
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetAddChecksum(this.GetHibcAddChecksum());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).SetShowText(this.GetHibcHumanReadable());
                        ((global::Neodynamic.SDK.Barcode.HibcPasDataMatrixBarcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HibcPasQRCode:
                    {
                        // processTilde feeds the escape sequences and hibcAddChecksum goes to
                        // SetAddChecksum.
                        ab = new global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetVersion(this.GetQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetEscapeSequences(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetAddChecksum(this.GetHibcAddChecksum());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetShowText(this.GetHibcHumanReadable());
                        ((global::Neodynamic.SDK.Barcode.HibcPasQRCodeBarcode)ab).SetMask(this.GetQRCodeMask());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HibcPasAztecCode:
                    {
                        // HIBC PAS Aztec receives no layer count.
                        ab = new global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode();
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetFormat(this.GetAztecFormat());
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetErrorCorrection(this.GetAztecErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetAztecModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetMessageId(this.GetAztecMessageId());
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetReaderInitialization(this.GetAztecReaderInitialization());
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetAddChecksum(this.GetHibcAddChecksum());
                        ((global::Neodynamic.SDK.Barcode.HibcPasAztecBarcode)ab).SetShowText(this.GetHibcHumanReadable());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Isbt128DataMatrix:
                    {
                        // ISBT 128 Data Matrix adds the ISBT data structure to the Data Matrix
                        // settings.
                        ab = new global::Neodynamic.SDK.Barcode.Isbt128Barcode();
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).SetDataStructure(this.GetIsbt128DataStructure());
                        ((global::Neodynamic.SDK.Barcode.Isbt128Barcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DeutschePostResponsePlusPostMatrix:
                    {
                        // PostMatrix takes the Data Matrix settings including structured append
                        // and extra data.
                        ab = new global::Neodynamic.SDK.Barcode.PostMatrixBarcode();
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.PostMatrixBarcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.HanXinCode:
                    {
                        // Han Xin reads only its own option fields.
                        ab = new global::Neodynamic.SDK.Barcode.HanXinBarcode();
                        ((global::Neodynamic.SDK.Barcode.HanXinBarcode)ab).SetEncoding(this.GetHanXinEncoding());
                        ((global::Neodynamic.SDK.Barcode.HanXinBarcode)ab).SetVersion(this.GetHanXinVersion());
                        ((global::Neodynamic.SDK.Barcode.HanXinBarcode)ab).SetErrorCorrection(this.GetHanXinErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.HanXinBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetHanXinModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.HanXinBarcode)ab).SetEncodingName(this.GetHanXinEncodingName());
                        ((global::Neodynamic.SDK.Barcode.HanXinBarcode)ab).SetProcessTilde(this.GetHanXinProcessTilde());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.JapanPost:
                    {
                        // Japan Post takes only the postal sizes and the code.
                        ab = new global::Neodynamic.SDK.Barcode.JapanPostBarcode();
                        ((global::Neodynamic.SDK.Barcode.JapanPostBarcode)ab).SetPostalBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.JapanPostBarcode)ab).SetPostalTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.JapanPostBarcode)ab).SetPostalShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalShortBarHeight()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.KoreaPost:
                    {
                        // Korea Post receives bar height and width only, with no ratio and no
                        // showText.
                        ab = new global::Neodynamic.SDK.Barcode.CheckDigitBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DataLogic2of5:
                    {
                        // DataLogic 2 of 5 follows the common bearer bar rules but gets no
                        // SetShowText call.
                        ab = new global::Neodynamic.SDK.Barcode.DataLogic2of5Barcode();
                        if (this.GetBearerBarStyle() != 0 && this.GetBearerBarWidth() > 0)
                        {
                            this.HasBearerBars = true;
                            ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), 2 * this.GetBearerBarWidth()));
                        }
                        else ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        if (this.GetBearerBarStyle() == global::Neodynamic.SDK.Barcode.BearerBarStyle.Frame && this.GetBearerBarWidth() > 0) this.BearerFrameOffset = global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTextSpacing()) + global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBearerBarWidth());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.MailmarkCMDM:
                    {
                        // Mailmark CMDM receives format, module size and dot modules only; no
                        // encoding, tilde or structured append.
                        ab = new global::Neodynamic.SDK.Barcode.MailmarkCmdmBarcode();
                        ((global::Neodynamic.SDK.Barcode.MailmarkCmdmBarcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.MailmarkCmdmBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.MailmarkCmdmBarcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Mailmark4StateC:
                case global::Neodynamic.SDK.Barcode.Symbology.Mailmark4StateL:
                    {
                        // The long format is chosen when the symbology is Mailmark4StateL.
                        ab = new global::Neodynamic.SDK.Barcode.Mailmark4StateBarcode();
                        ((global::Neodynamic.SDK.Barcode.Mailmark4StateBarcode)ab).SetPostalBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.Mailmark4StateBarcode)ab).SetPostalTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.Mailmark4StateBarcode)ab).SetPostalShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalShortBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.Mailmark4StateBarcode)ab).SetLongFormat(this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.Mailmark4StateL);
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DotCode:
                    {
                        // DotCode receives module size, mirror, rows, columns, encoding name and
                        // the GS1 flag.
                        ab = new global::Neodynamic.SDK.Barcode.DotCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.DotCodeBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDotCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.DotCodeBarcode)ab).SetMirror(this.GetDotCodeMirror());
                        ((global::Neodynamic.SDK.Barcode.DotCodeBarcode)ab).SetRows(this.GetDotCodeRows());
                        ((global::Neodynamic.SDK.Barcode.DotCodeBarcode)ab).SetColumns(this.GetDotCodeColumns());
                        ((global::Neodynamic.SDK.Barcode.DotCodeBarcode)ab).SetEncodingName(this.GetDotCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.DotCodeBarcode)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1AztecCode:
                    {
                        // GS1 Aztec receives no layer count and no reader initialization flag.
                        ab = new global::Neodynamic.SDK.Barcode.Gs1AztecBarcode();
                        ((global::Neodynamic.SDK.Barcode.Gs1AztecBarcode)ab).SetFormat(this.GetAztecFormat());
                        ((global::Neodynamic.SDK.Barcode.Gs1AztecBarcode)ab).SetErrorCorrection(this.GetAztecErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.Gs1AztecBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetAztecModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.Gs1AztecBarcode)ab).SetMessageId(this.GetAztecMessageId());
                        ((global::Neodynamic.SDK.Barcode.Gs1AztecBarcode)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Pharmacode2D:
                    {
                        // Pharmacode2D copies the Data Matrix settings plus its trigger mark,
                        // color fields and eight colors.
                        ab = new global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetStructuredAppendCount(this.GetStructuredAppendCount());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetStructuredAppendIndex(this.GetStructuredAppendIndex());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetStructuredAppendFileId(this.GetStructuredAppendFileId());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetExtraData(this.GetDataMatrixExtraData());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).UseDotModules = this.GetUseDotModules();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).TriggerMark = this.GetPharmacode2DTriggerMark();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorFields = this.GetPharmacode2DColorFields();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[0] = this.GetPharmacode2DColor1();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[1] = this.GetPharmacode2DColor2();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[2] = this.GetPharmacode2DColor3();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[3] = this.GetPharmacode2DColor4();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[4] = this.GetPharmacode2DColor5();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[5] = this.GetPharmacode2DColor6();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[6] = this.GetPharmacode2DColor7();
                        ((global::Neodynamic.SDK.Barcode.Pharmacode2DRenderer)ab).ColorIndexes[7] = this.GetPharmacode2DColor8();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.ChannelCode:
                    {
                        // Channel Code count goes to Dimension before the bar sizes.
                        ab = new global::Neodynamic.SDK.Barcode.CombinatorialBarcode();
                        ((global::Neodynamic.SDK.Barcode.CombinatorialBarcode)ab).Dimension = this.GetChannelCodeChannels();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.JABCode:
                    {
                        // JAB Code receives module size, color count, symbol count and the three
                        // per-symbol strings.
                        ab = new global::Neodynamic.SDK.Barcode.JabCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.JabCodeBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetJabModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.JabCodeBarcode)ab).SetColorCount(this.GetJabColorCount());
                        ((global::Neodynamic.SDK.Barcode.JabCodeBarcode)ab).SetSymbolCount(this.GetJabSymbolCount());
                        ((global::Neodynamic.SDK.Barcode.JabCodeBarcode)ab).SetSymbolPositions(this.GetJabSymbolPositions());
                        ((global::Neodynamic.SDK.Barcode.JabCodeBarcode)ab).SetSymbolVersions(this.GetJabSymbolVersions());
                        ((global::Neodynamic.SDK.Barcode.JabCodeBarcode)ab).SetSymbolEccLevels(this.GetJabSymbolEccLevels());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Plessey:
                    {
                        // Plessey uses the common bar sizes and showText.
                        ab = new global::Neodynamic.SDK.Barcode.SpacedCodeBarcode();
                        ab.SetShowText(this.GetShowText());
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.EPCQRCode:
                    {
                        // EPC QR takes the full QR option set, escape sequences and mask included.
                        ab = new global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetVersion(this.GetQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetEscapeSequences(this.GetQRCodeEscapeSequences());
                        ((global::Neodynamic.SDK.Barcode.EpcQRCodeBarcode)ab).SetMask(this.GetQRCodeMask());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Code49:
                    {
                        // Code 49 receives the common bar sizes only.
                        ab = new global::Neodynamic.SDK.Barcode.Code49Barcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.CodablockF:
                case global::Neodynamic.SDK.Barcode.Symbology.HibcLicCodablockF:
                case global::Neodynamic.SDK.Barcode.Symbology.HibcPasCodablockF:
                    {
                        // Each of the three Codablock F forms gets its own encoder type; only the
                        // HIBC forms receive hibcHumanReadable.
                        if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.HibcLicCodablockF)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.HibcLicCodablockFBarcode();
                            ((global::Neodynamic.SDK.Barcode.HibcLicCodablockFBarcode)ab).SetHumanReadable(this.GetHibcHumanReadable());
                        }
                        else if (this.GetSymbology() == global::Neodynamic.SDK.Barcode.Symbology.HibcPasCodablockF)
                        {
                            ab = new global::Neodynamic.SDK.Barcode.ChecksumBarcode();
                            ((global::Neodynamic.SDK.Barcode.ChecksumBarcode)ab).SetUseChecksum(this.GetHibcHumanReadable());
                        }
                        else ab = new global::Neodynamic.SDK.Barcode.LinearBarcodeBase();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Tlc39:
                    {
                        // TLC39 width and height are converted like the other lengths.
                        ab = new global::Neodynamic.SDK.Barcode.CompositeBarcode();
                        ((global::Neodynamic.SDK.Barcode.CompositeBarcode)ab).SetWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTlc39Width()));
                        ((global::Neodynamic.SDK.Barcode.CompositeBarcode)ab).SetHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetTlc39Height()));
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.TriOptic:
                    {
                        // TriOptic receives the common bar sizes only.
                        ab = new global::Neodynamic.SDK.Barcode.TriOpticBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DINSpecQRCode:
                    {
                        // DIN Spec QR takes the full QR option set.
                        ab = new global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetVersion(this.GetQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetEscapeSequences(this.GetQRCodeEscapeSequences());
                        ((global::Neodynamic.SDK.Barcode.DinSpecQRCodeBarcode)ab).SetMask(this.GetQRCodeMask());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DINSpecDataMatrix:
                    {
                        // DIN Spec Data Matrix receives no structured append or extra data.
                        ab = new global::Neodynamic.SDK.Barcode.DinSpecDataMatrixBarcode();
                        ((global::Neodynamic.SDK.Barcode.DinSpecDataMatrixBarcode)ab).SetEncoding(this.GetDataMatrixEncoding());
                        ((global::Neodynamic.SDK.Barcode.DinSpecDataMatrixBarcode)ab).SetFormat(this.GetDataMatrixFormat());
                        ((global::Neodynamic.SDK.Barcode.DinSpecDataMatrixBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetDataMatrixModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.DinSpecDataMatrixBarcode)ab).SetProcessTilde(this.GetProcessTilde());
                        ((global::Neodynamic.SDK.Barcode.DinSpecDataMatrixBarcode)ab).UseDotModules = this.GetUseDotModules();
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.RectMicroQRCode:
                    {
                        // Rectangular Micro QR takes its own version field and no mask.
                        ab = new global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode)ab).SetRectVersion(this.GetRectMicroQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.RectMicroQRCodeBarcode)ab).SetEscapeSequences(this.GetQRCodeEscapeSequences());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.GS1RectMicroQRCode:
                    {
                        // GS1 rectangular Micro QR receives the GS1 flag and no escape sequence
                        // flag.
                        ab = new global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode)ab).SetEncodingMode(this.GetQRCodeEncoding());
                        ((global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode)ab).SetRectVersion(this.GetRectMicroQRCodeVersion());
                        ((global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode)ab).SetErrorCorrection(this.GetQRCodeErrorCorrection());
                        ((global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode)ab).SetModuleWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetQRCodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode)ab).SetEncodingName(this.GetQRCodeEncodingName());
                        ((global::Neodynamic.SDK.Barcode.Gs1RectMicroQRCodeBarcode)ab).SetGs1Enabled(this.GetGs1Enabled());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.DAFT:
                    {
                        // DAFT takes only the postal sizes and the code.
                        ab = new global::Neodynamic.SDK.Barcode.DaftBarcode();
                        ((global::Neodynamic.SDK.Barcode.DaftBarcode)ab).SetPostalBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalBarWidth()));
                        ((global::Neodynamic.SDK.Barcode.DaftBarcode)ab).SetPostalTallBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalTallBarHeight()));
                        ((global::Neodynamic.SDK.Barcode.DaftBarcode)ab).SetPostalShortBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetPostalShortBarHeight()));
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.PharmacodeTwoTrack:
                    {
                        // Two-track Pharmacode uses the common bar sizes, not the pharmacode width
                        // fields.
                        ab = new global::Neodynamic.SDK.Barcode.PharmacodeTwoTrackBarcode();
                        ab.SetBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarHeight()));
                        ab.SetBarWidth(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetBarWidth()));
                        ab.SetBarRatio(this.GetBarRatio());
                        ab.SetText(this.GetCode());
                        break;
                    }
                case global::Neodynamic.SDK.Barcode.Symbology.Ultracode:
                    {
                        // The level is the enum's numeric value plus one, so an underlying value
                        // of 0 becomes level 1.
                        ab = new global::Neodynamic.SDK.Barcode.UltracodeBarcode();
                        ((global::Neodynamic.SDK.Barcode.UltracodeBarcode)ab).SetModuleSize(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetUltracodeModuleSize()));
                        ((global::Neodynamic.SDK.Barcode.UltracodeBarcode)ab).ErrorCorrectionLevel = (int)this.GetUltracodeErrorCorrection() + 1;
                        ab.SetText(this.GetCode());
                        break;
                    }
            }
            // These shared settings are applied to every encoder after the switch. That is why VIN
            // Code 39 turns addChecksumForBuild off instead of setting the encoder.
            ab.SetDisplayStartStopChar(this.GetDisplayStartStopChar());
            ab.SetDisplayChecksum(this.GetDisplayChecksum());
            ab.SetDisplayCode(addChecksumForBuild);
            ab.SetExtendedGuardBars(this.GetExtendedGuardBars());
            // Guard bar height and extra spacing are lengths, so they are converted like the
            // per-case sizes.
            ab.SetGuardBarHeight(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetGuardBarHeight()));
            ab.SetExtraSpacing(global::Neodynamic.SDK.Barcode.BarcodeUtils2.ToInches(this.GetUnit(), this.GetExtraSpacing()));
            // Encode runs after every setting; the three copies below happen only if it returns
            // normally.
            ab.Encode();
            // Callers read the bars through GetRenderState after a successful build.
            this.SetRenderState(ab.GetRenderState());
            // Result and render info come from the same encoder instance, so they always belong to
            // this build.
            this.Result = ab.GetResult();
            this.SetRenderInfo(ab.GetRenderInfo());
        }
        catch (System.Exception e)
        {
            // Rethrows the same exception object, so callers see the original exception type.
            throw e;
        }
    }

    /// <summary>
    /// Picks a key set from the symbology and owner string, checks the stored owner and key, and on
    /// success swaps the caption and notice fields for fixed decoded text. The out result is true
    /// only when the check passes, and is false when skip is true.
    /// </summary>
    internal void TryLoadLicense(bool skip, out bool result)
    {
        if (!skip)
        {
            byte[] keyPart1 = null;
            byte[] keyPart2 = null;
            byte[] keyPart3 = null;

            // Owner and key come from the application settings only when no owner is set, and both
            // are replaced together.
            if (this.LicenseOwner == null || this.LicenseOwner.Length == 0)
            {
                this.LicenseOwner = System.Configuration.ConfigurationSettings.AppSettings[global::Neodynamic.SDK.Barcode.LicenseConstants.OwnerSettingName];
                this.LicenseKey = System.Configuration.ConfigurationSettings.AppSettings[global::Neodynamic.SDK.Barcode.LicenseConstants.KeySettingName];
            }

            // Symbologies listed in UsesSpecialLicense always use the advanced key set.
            if (global::Neodynamic.SDK.Barcode.RenderOptions.UsesSpecialLicense(this.GetSymbology()))
            {
                keyPart1 = global::Neodynamic.SDK.Barcode.LicenseValidator.AdvancedKeyPart1;
                keyPart2 = global::Neodynamic.SDK.Barcode.LicenseValidator.AdvancedKeyPart2;
                keyPart3 = global::Neodynamic.SDK.Barcode.LicenseValidator.AdvancedKeyPart3;
            }
            else if (this.LicenseOwner != null && this.LicenseOwner.IndexOf(global::Neodynamic.SDK.Barcode.LicenseConstants.AdvancedMarker) != -1)
            {
                keyPart1 = global::Neodynamic.SDK.Barcode.LicenseValidator.AdvancedKeyPart1;
                keyPart2 = global::Neodynamic.SDK.Barcode.LicenseValidator.AdvancedKeyPart2;
                keyPart3 = global::Neodynamic.SDK.Barcode.LicenseValidator.AdvancedKeyPart3;
            }
            else
            {
                keyPart1 = global::Neodynamic.SDK.Barcode.LicenseValidator.StandardKeyPart1;
                keyPart2 = global::Neodynamic.SDK.Barcode.LicenseValidator.StandardKeyPart2;
                keyPart3 = global::Neodynamic.SDK.Barcode.LicenseValidator.StandardKeyPart3;
            }

            // All five values go to LicenseValidator.Check; what happens after depends only on its
            // bool result.
            if (global::Neodynamic.SDK.Barcode.LicenseValidator.Check(this.LicenseOwner, this.LicenseKey, keyPart1, keyPart2, keyPart3))
            {
                // A notice font below 8 is raised to the library constant; larger sizes are kept.
                if (this.noticeFontSize < 8)
                {
                    this.noticeFontSize = global::Neodynamic.SDK.Barcode.LicenseConstants.NoticeFontSize;
                }
                // The notice color follows the caption color, and both the caption text and the
                // notice text are replaced by UTF-8 decoded constant bytes.
                this.noticeColor = this.textForeColor;
                this.text = System.Text.Encoding.UTF8.GetString(global::Neodynamic.SDK.Barcode.LicenseConstants.NoticeText);
                this.noticeText = System.Text.Encoding.UTF8.GetString(global::Neodynamic.SDK.Barcode.LicenseConstants.NoticeCaption);
                result = true;
            }
            else
            {
                result = false;
            }
        }
        else
        {
            result = false;
        }
    }

    /// <summary>
    /// True for the symbologies listed in the switch, false for every other value. Plain GS1
    /// DataBar omnidirectional without a composite part is not listed, while its truncated and
    /// stacked forms are.
    /// </summary>
    internal static bool UsesSpecialLicense(global::Neodynamic.SDK.Barcode.Symbology symbology)
    {
        bool result = false;
        switch (symbology)
        {
            case global::Neodynamic.SDK.Barcode.Symbology.Code16k:
            case global::Neodynamic.SDK.Barcode.Symbology.DataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.Pdf417:
            case global::Neodynamic.SDK.Barcode.Symbology.QRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.Semacode:
            case global::Neodynamic.SDK.Barcode.Symbology.AztecCode:
            case global::Neodynamic.SDK.Barcode.Symbology.CompactPdf417:
            case global::Neodynamic.SDK.Barcode.Symbology.MacroPdf417:
            case global::Neodynamic.SDK.Barcode.Symbology.MicroPdf417:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncated:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14Truncated:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14Truncated:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStacked:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14Stacked:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14Stacked:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectional:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectional:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectional:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimited:
            case global::Neodynamic.SDK.Barcode.Symbology.RssLimited:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpanded:
            case global::Neodynamic.SDK.Barcode.Symbology.RssExpanded:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStacked:
            case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStacked:
            case global::Neodynamic.SDK.Barcode.Symbology.MaxiCode:
            case global::Neodynamic.SDK.Barcode.Symbology.MicroQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.Ean13CCA:
            case global::Neodynamic.SDK.Barcode.Symbology.Ean13CCB:
            case global::Neodynamic.SDK.Barcode.Symbology.Ean8CCA:
            case global::Neodynamic.SDK.Barcode.Symbology.Ean8CCB:
            case global::Neodynamic.SDK.Barcode.Symbology.UpcACCA:
            case global::Neodynamic.SDK.Barcode.Symbology.UpcACCB:
            case global::Neodynamic.SDK.Barcode.Symbology.UpcECCA:
            case global::Neodynamic.SDK.Barcode.Symbology.UpcECCB:
            case global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCA:
            case global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCB:
            case global::Neodynamic.SDK.Barcode.Symbology.UccEan128CCC:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1128CCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1128CCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1128CCC:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectionalCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14CCA:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14CCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarOmnidirectionalCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14CCB:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14CCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncatedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14TruncatedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14TruncatedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarTruncatedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14TruncatedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14TruncatedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimitedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.RssLimitedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarLimitedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.RssLimitedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectionalCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectionalCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarStackedOmnidirectionalCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.Rss14StackedOmnidirectionalCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStackedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStackedCCA:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1DataBarExpandedStackedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.RssExpandedStackedCCB:
            case global::Neodynamic.SDK.Barcode.Symbology.MICRE13B:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1QRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.Ppn:
            case global::Neodynamic.SDK.Barcode.Symbology.IFAsecurPharm:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcLicDataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcLicQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcLicAztecCode:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcPasDataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcPasQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcPasAztecCode:
            case global::Neodynamic.SDK.Barcode.Symbology.Isbt128DataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.DeutschePostResponsePlusPostMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.HanXinCode:
            case global::Neodynamic.SDK.Barcode.Symbology.MailmarkCMDM:
            case global::Neodynamic.SDK.Barcode.Symbology.DotCode:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1AztecCode:
            case global::Neodynamic.SDK.Barcode.Symbology.SwissQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.Pharmacode2D:
            case global::Neodynamic.SDK.Barcode.Symbology.JABCode:
            case global::Neodynamic.SDK.Barcode.Symbology.EPCQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.Code49:
            case global::Neodynamic.SDK.Barcode.Symbology.CodablockF:
            case global::Neodynamic.SDK.Barcode.Symbology.Tlc39:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcLicCodablockF:
            case global::Neodynamic.SDK.Barcode.Symbology.HibcPasCodablockF:
            case global::Neodynamic.SDK.Barcode.Symbology.DINSpecQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.DINSpecDataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.RectMicroQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.GS1RectMicroQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.VINQRCode:
            case global::Neodynamic.SDK.Barcode.Symbology.VINDataMatrix:
            case global::Neodynamic.SDK.Barcode.Symbology.Ultracode:
                result = true;
                break;
        }
        return result;
    }
}
}
