/*
 * Holds every option a barcode can be drawn with and turns them into a finished layout in one
 * call. Callers set a symbology and its options through the get/set pairs, then call BuildBarcode.
 * BuildBarcode picks a symbology-specific encoder object and copies the relevant stored values
 * onto it, often from fields whose names differ from the encoder setting they feed. It then runs
 * the encoder's layout and stores the resulting BarLayout, caption text and attribute table back
 * on the builder. Most setters raise a shared modified flag when a value changes. Static helpers
 * compute several check-digit schemes, normalise and validate ISBN, ISSN and ISMN input, and
 * classify symbologies as two-dimensional or not.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Mutable options holder reused across builds: it keeps state between calls to BuildBarcode,
    /// such as the remembered unformatted label, the last layout report, the last error message and
    /// the bearer-bar flags that other code in the assembly reads.
    /// </summary>
    sealed class BarcodeBuilder
    {
        /// <summary>
        /// Passed through dataFormat at the start of BuildBarcode whenever a data format string is
        /// set.
        /// </summary>
        string data;
        /// <summary>
        /// The text that BuildBarcode hands to the chosen encoder as barcode data in every case
        /// that assigns data. textFormat is applied to it first when a format is set. The
        /// constructor seeds it from the resource table.
        /// </summary>
        string label;
        SKColor backColor;
        SKColor foreColor;
        SKColor textColor;
        float fontSize;
        /// <summary>
        /// BuildBarcode converts this to inches and passes it to the encoders as bar height, not as
        /// a margin. For bearer-bar cases it is increased by twice the bearer thickness first.
        /// </summary>
        double leftMargin;
        /// <summary>
        /// BuildBarcode converts this to inches and passes it to the encoders as module width. The
        /// constructor default is 1/96 in the configured unit.
        /// </summary>
        double topMargin;
        /// <summary>
        /// Passed unconverted to the encoders as the wide ratio. The constructor sets it to 2.0.
        /// </summary>
        double bottomMargin;
        Rotate rotation;
        /// <summary>
        /// Base of bearerBarFrameWidth. BuildBarcode converts it to inches at the start of every
        /// build. For frame-style bearer bars it also adds the converted bearer thickness, so with
        /// defaults 0.1 and 0.05 the frame width comes from 0.15 in the configured unit.
        /// </summary>
        double barWidth;
        /// <summary>
        /// Forwarded to every encoder through SetUseChecksum after the symbology switch, whatever
        /// symbology is chosen.
        /// </summary>
        bool showText;
        /// <summary>
        /// The two alignments are kept from being equal by their setters, which trade them through
        /// SwapTextAlignment when a new value would collide with the other one.
        /// </summary>
        BarcodeTextAlignment textAlignment;
        BarcodeTextAlignment secondaryTextAlignment;
        double spacing;
        SKColor barColor;
        /// <summary>
        /// Drives SetShowLabel on most linear encoders in BuildBarcode. A few cases ignore it and
        /// force the label on or off instead.
        /// </summary>
        bool showCheckDigit;
        double paddingLeft;
        double paddingRight;
        double paddingTop;
        double paddingBottom;
        /// <summary>
        /// Used by BuildBarcode only as the full bar height for the two height-modulated postal
        /// cases that use NumericBarcode. It is converted to inches first.
        /// </summary>
        double textSpacing;
        /// <summary>
        /// Used by BuildBarcode only as the short bar height for the NumericBarcode postal cases.
        /// It is converted to inches first.
        /// </summary>
        double guardHeight;
        /// <summary>
        /// Forwarded to every encoder as SetInvertBars. Turning it on also moves the secondary text
        /// alignment to BelowCenter through its setter.
        /// </summary>
        bool textBelow;
        /// <summary>
        /// Converted to inches and passed to every encoder as SetTallHeight. The constructor sets
        /// 2/8, which is 0.25 in the configured unit.
        /// </summary>
        double quietZone;
        bool inverted;
        /// <summary>
        /// Forwarded to every encoder through SetEnabled after the symbology switch.
        /// </summary>
        bool showGuards;
        /// <summary>
        /// Used by the four-state postal cases, not as a scale factor: it is converted to inches
        /// and passed as guard height.
        /// </summary>
        double magnification;
        /// <summary>
        /// Used by the four-state postal cases as quiet space, after conversion to inches.
        /// </summary>
        double rowHeight;
        /// <summary>
        /// Used by the four-state postal cases as gap width, after conversion to inches.
        /// </summary>
        double rowMargin;
        /// <summary>
        /// A style other than None only takes effect when bearerBarThickness is also above zero. In
        /// that case the linear cases add twice the thickness to the bar height and set
        /// hasBearerBars.
        /// </summary>
        BearerBarStyle bearerBarStyle;
        double bearerBarThickness;
        /// <summary>
        /// Converted to inches and passed to every encoder as SetTrailingSpace.
        /// </summary>
        double xDimension;
        /// <summary>
        /// Layout from the most recent build. GetReport creates an empty one on first read.
        /// BuildBarcode replaces it on success, and with a fresh empty BarLayout on failure only
        /// when the error behavior is BlankImage.
        /// </summary>
        BarLayout report;
        CodabarStartStopChar codabarStart;
        CodabarStartStopChar codabarStop;
        /// <summary>
        /// Handed to the Code 128 encoders that accept options: plain Code 128, the ISBT and HIBC
        /// variants, and the Code32Barcode case.
        /// </summary>
        Code128 code128Options;
        Code16k code16kOptions;
        DataMatrixFormat dataMatrixFormat;
        DataMatrixEncoding dataMatrixEncoding;
        Supplement supplement;
        /// <summary>
        /// Passed to the UPC-E encoder as its number system.
        /// </summary>
        UpcE upcEType;
        /// <summary>
        /// Column count handed to the PDF417 encoder. minRows goes to the same encoder as its
        /// minimum row count.
        /// </summary>
        int columns;
        int minRows;
        Pdf417CompactionType pdf417Compaction;
        /// <summary>
        /// Compact flag for PDF417. The CompactPdf417 symbology sets compact mode on after this
        /// value is applied, so for that case it has no effect.
        /// </summary>
        bool compactMode;
        /// <summary>
        /// Passed to the EAN/UPC encoders as SetShowCaption. Its setter never raises modified, even
        /// when the value changes.
        /// </summary>
        bool showSupplementText;
        QRCodeEncoding qrEncoding;
        QRCodeVersion qrVersion;
        MicroQRCodeVersion microQrVersion;
        FIM fimCode;
        TelepenEncoding telepenEncoding;
        AztecCodeFormat aztecFormat;
        /// <summary>
        /// Segment count and segment index for macro PDF417 and for MicroPDF417, which always
        /// receives them.
        /// </summary>
        int segments;
        int segment;
        /// <summary>
        /// Passed to the PDF417 encoder through SetRatio. The default is 0.
        /// </summary>
        double ratio;
        MicroPdf417Version microPdf417Version;
        Isbt128DataStructure isbt128Structure;
        bool autoSize;
        /// <summary>
        /// Reused by several 2D cases. It is the extended-mode flag for the Data Matrix style
        /// encoders and the escape-processing flag for the HIBC QR encoders.
        /// </summary>
        bool useShortSymbol;
        /// <summary>
        /// Applied to the MSI encoder after its data has been assigned.
        /// </summary>
        MsiChecksum msiChecksum;
        /// <summary>
        /// Passed to the MaxiCode encoder as its ECI flag.
        /// </summary>
        bool hasEci;
        double margin;
        /// <summary>
        /// Enables escape sequences on the Aztec-family encoders, whatever its name suggests.
        /// </summary>
        bool showEdge;
        /// <summary>
        /// Reset at the start of every BuildBarcode call to the converted barWidth. Widened by the
        /// converted bearer thickness only when frame-style bearer bars apply. It is internal so
        /// layout code elsewhere in the assembly can read it.
        /// </summary>
        internal double bearerBarFrameWidth;
        /// <summary>
        /// Cleared at the start of each build and set true only by the EAN-13, EAN-8, UPC-A and
        /// UPC-E families, which take supplements.
        /// </summary>
        internal bool hasAddOn;
        /// <summary>
        /// Cleared at the start of each build and set true only by the cases that enlarge the bar
        /// height for bearer bars.
        /// </summary>
        internal bool hasBearerBars;
        /// <summary>
        /// Read only in BuildBarcode's catch block. BlankImage turns a failure into an empty
        /// layout; any other value rethrows the exception.
        /// </summary>
        BarcodeErrorBehavior errorBehavior;
        /// <summary>
        /// Used as the escape-processing flag for the plain QR, Micro QR, EPC, DIN and rectangular
        /// Micro QR encoders, not for any stacking decision.
        /// </summary>
        bool isStacked;
        /// <summary>
        /// Passed as the guard-digit adjustment to the EAN/UPC families and to the add-on-only
        /// encoder.
        /// </summary>
        bool composite;
        /// <summary>
        /// Feeds a different option on each HIBC 2D encoder: SetIsExtended, SetStrictInput,
        /// SetShowChecksum or SetExtendedMode, depending on the case.
        /// </summary>
        bool showQuietZone;
        /// <summary>
        /// Passed to the Han Xin encoder as its escape-sequence switch.
        /// </summary>
        bool hyperlink;
        HanXinCodeEncoding hanXinEncoding;
        HanXinCodeErrorCorrectionLevel hanXinErrorCorrection;
        HanXinCodeVersion hanXinVersion;
        /// <summary>
        /// Start and stop marks for the ITF-14 style encoder. bottomMark supplies the stop mark.
        /// </summary>
        ItfHmark topMark;
        ItfHmark bottomMark;
        bool compositeBar;
        /// <summary>
        /// Shared flag read by many cases. It sets SetInverted on the EAN/UPC encoders, composite
        /// or linkage on the GS1 linear encoders, and the extended or checksum options on several
        /// GS1 and DotCode encoders.
        /// </summary>
        bool enhanced;
        /// <summary>
        /// Row and column counts handed to the DotCode encoder.
        /// </summary>
        int cellRows;
        int cellColumns;
        bool hollow;
        DotCodeModuleShape dotCodeShape;
        double dotSpacing;
        /// <summary>
        /// Copied into allowRectangular on every Data Matrix style encoder.
        /// </summary>
        bool extended;
        bool showCorners;
        bool rounded;
        bool hexagonal;
        bool grid;
        /// <summary>
        /// BuildBarcode reads this only to set the Code 11 encoder's useExtendedCheck flag.
        /// </summary>
        bool diagonal;
        bool hasLogo;
        double logoWidth;
        double logoHeight;
        RectMicroQRCodeVersion rectMicroQrVersion;
        QRCodeMask qrMask;
        /// <summary>
        /// Passed to the PDF417 and MicroPDF417 encoders through SetLogoEnabled.
        /// </summary>
        bool logoEnabled;
        LogoPosition logoPosition;
        ArtModuleShape artModuleShape;
        ArtFinderShape artFinderShape;
        /// <summary>
        /// Copied into the MaxiCode encoder only when flat is true.
        /// </summary>
        internal float symbolOffset;
        /// <summary>
        /// Typeface looked up by family name through SkiaSharp when the builder is created. The
        /// family name comes from the resource table.
        /// </summary>
        SKTypeface fontFace = SKTypeface.FromFamilyName(ResourceStrings2.GetString(1460785552));
        /// <summary>
        /// Checksum switch for the four-state postal encoder used by three postal cases. One of
        /// those cases always turns the checksum off and ignores this value.
        /// </summary>
        bool fourState = true;
        /// <summary>
        /// Unit from which every length is converted to inches by BarcodeMath.ConvertToInches when
        /// BuildBarcode copies it to an encoder. Its setter does not raise modified.
        /// </summary>
        UnitType unitOfMeasure = UnitType.Inch;
        /// <summary>
        /// Starts true so a new builder reads as changed. Setters raise it; nothing in this class
        /// lowers it, including BuildBarcode.
        /// </summary>
        bool modified = true;
        /// <summary>
        /// Picks the branch of BuildBarcode's switch. The default selects the Code 39 case.
        /// </summary>
        BarcodeSymbology symbology = BarcodeSymbology.Code39;
        /// <summary>
        /// Forwarded to every encoder through SetVisible after the symbology switch.
        /// </summary>
        bool showStartStopText = true;
        /// <summary>
        /// Used as the element-table flag for plain Code 39 and as the extended-mode flag for Code
        /// 93.
        /// </summary>
        bool showCheckDigitText = true;
        /// <summary>
        /// Converted to inches and passed as the supplement spacing of the EAN/UPC encoders.
        /// supplementGap is passed as their supplement offset.
        /// </summary>
        double supplementPitch = 0.150;
        double supplementGap = 0.150;
        /// <summary>
        /// Passed to the EAN/UPC encoders through SetCaption2. FormatEanVelocity prepends the value
        /// of the same resource entry.
        /// </summary>
        string prefix = ResourceStrings2.GetString(1460767125);
        Pdf417ErrorCorrection pdf417ErrorCorrection = Pdf417ErrorCorrection.Level2;
        QRCodeErrorCorrectionLevel qrErrorCorrection = QRCodeErrorCorrectionLevel.M;
        /// <summary>
        /// Passed to all QR-style encoders through SetCharset.
        /// </summary>
        string qrMode = ResourceStrings2.GetString(1460770994);
        int rows = 10;
        /// <summary>
        /// Converted to inches and used as the margin of the QR-style encoders, not as a bar width.
        /// </summary>
        double moduleWidth = 0.0417;
        /// <summary>
        /// Converted to inches and used as the module size of every Data Matrix style encoder.
        /// </summary>
        double wideBarWidth = 0.0417;
        /// <summary>
        /// Converted to inches and used as the module size of every Aztec-family encoder.
        /// </summary>
        double narrowBarWidth = 0.0417;
        /// <summary>
        /// Pharmacode ratios, each converted to inches. zoneHeight is the narrow bar ratio,
        /// lowerBarRatio the wide bar ratio and upperBarRatio the space ratio.
        /// </summary>
        double zoneHeight = 0.0208;
        double lowerBarRatio = 0.0625;
        double upperBarRatio = 0.0417;
        /// <summary>
        /// Passed to the Aztec-family encoders through SetErrorCorrection.
        /// </summary>
        int aztecLayers = 23;
        /// <summary>
        /// Passed to the plain Aztec encoder through SetEciCode. The default is -1.
        /// </summary>
        int maskPattern = -1;
        /// <summary>
        /// Macro file identifier for macro PDF417 and for MicroPDF417.
        /// </summary>
        string macroFileId = ResourceStrings2.GetString(1460771788);
        /// <summary>
        /// Extra text for the PDF417 and MicroPDF417 encoders.
        /// </summary>
        string extraText = ResourceStrings2.GetString(1460770994);
        /// <summary>
        /// Drives the check-digit or human-readable option of the HIBC encoders.
        /// </summary>
        bool showHumanText = true;
        /// <summary>
        /// Only stored. Its setter raises modified even when the value is unchanged.
        /// </summary>
        Margins moduleMargin = new Margins(0.0, 0.0, 0.0, 0.0);
        SKColor symbolColor = SKColors.Black;
        SKTypeface textFont = SKTypeface.FromFamilyName(ResourceStrings2.GetString(1460785552));
        float textSize = 8.0f;
        string extra = string.Empty;
        /// <summary>
        /// Column count for the expanded stacked DataBar encoder. The setter keeps it an even
        /// number from 2 to 22 and otherwise falls back to 4.
        /// </summary>
        int matrixSize = 4;
        /// <summary>
        /// Cast to int and passed to the MaxiCode encoder's constructor.
        /// </summary>
        MaxiCodeModes maxiCodeMode = MaxiCodeModes.Mode4;
        /// <summary>
        /// Primary and secondary counts for the MaxiCode encoder.
        /// </summary>
        int primaryCount = 1;
        int secondaryCount = 1;
        /// <summary>
        /// Encoding name for the Aztec-family encoders.
        /// </summary>
        string format = ResourceStrings2.GetString(1460770994);
        /// <summary>
        /// Data Matrix macro settings. xdim becomes the macro row, cols the macro column and tag
        /// the macro file id.
        /// </summary>
        int xdim = 1;
        int cols = 1;
        string tag = ResourceStrings2.GetString(1460780062);
        string additionalText = String.Empty;
        string bottomText = String.Empty;
        /// <summary>
        /// Caption read back from the encoder after a successful layout. A failed build leaves the
        /// previous value in place.
        /// </summary>
        internal string encodedData = string.Empty;
        internal string displayData = string.Empty;
        internal string humanText = string.Empty;
        /// <summary>
        /// Used as the text-encoding name of the Data Matrix style encoders.
        /// </summary>
        string supplementalData = ResourceStrings2.GetString(1460770994);
        /// <summary>
        /// Composite format string applied to label by BuildBarcode, with the raw label as argument
        /// {0}.
        /// </summary>
        string textFormat = string.Empty;
        /// <summary>
        /// These two fields keep textFormat from being applied to its own output across repeated
        /// builds. formattedLabel holds the last formatted result, and unformattedLabel holds the
        /// raw label it came from.
        /// </summary>
        string unformattedLabel;
        string formattedLabel;
        /// <summary>
        /// Composite format string applied to data on each BuildBarcode call when set.
        /// </summary>
        string dataFormat = string.Empty;
        /// <summary>
        /// Passed to the Han Xin encoder through SetEncoding.
        /// </summary>
        string compositePrefix = ResourceStrings2.GetString(1460770994);
        /// <summary>
        /// Converted to inches and used as the Han Xin module size.
        /// </summary>
        double pixelSize = 0.0417;
        /// <summary>
        /// Attribute table taken from the encoder. It is set to null at the start of every
        /// BuildBarcode call and refilled only when the build succeeds.
        /// </summary>
        Hashtable parameters = new Hashtable();
        string titleText = string.Empty;
        string subTitle = string.Empty;
        int minSize = 20;
        int maxSize = 100;
        bool flat = true;
        /// <summary>
        /// Converted to inches and used as the DotCode module size. prefixLabel goes to the same
        /// encoder.
        /// </summary>
        double moduleSize = 0.0417;
        string prefixLabel = String.Empty;
        /// <summary>
        /// TLC39 sizes. topPadding becomes its secondary module width and bottomPadding its wide
        /// bar width, both converted to inches.
        /// </summary>
        double topPadding = 1.0 / 96.0d;
        double bottomPadding = 3.0 / 96.0d;

        #region "Properties"
        Placement textPlacement = Placement.Top;

        internal bool autoLayout = true; 
        /// <summary>
        /// Message of the exception from the last failed build. A successful build does not clear
        /// it.
        /// </summary>
        internal string errorMessage = string.Empty;

        #endregion // Properties

        #region "Constructors"

        /// <summary>
        /// Sets the defaults that the field initializers don't cover. Colours go through their
        /// setters, and none of those setters touches modified.
        /// </summary>
        public BarcodeBuilder()
        {
            data = string.Empty;
            SetForeColor(SKColors.Black);
            SetTextColor(SKColors.Black);
            fontSize = 8.0f;


            // leftMargin, topMargin and bottomMargin end up as bar height, module width and wide
            // ratio in BuildBarcode. The defaults therefore give a symbol 0.2 tall with modules
            // 1/96 wide and wide elements 2.0 times the narrow ones, in the configured unit before
            // conversion.
            leftMargin = 0.2; 
            // Full and short bar heights for the NumericBarcode postal cases: 0.2 and 0.1 in the
            // configured unit.
            textSpacing = 0.200; 
            guardHeight = 0.100;

            topMargin = 1.0d / 96; 
            bottomMargin = 2.0d;

            rotation = Rotate.None;

            // The initial barcode text comes from the resource table.
            label = ResourceStrings2.GetString(1460788438);
            barWidth = 0.1;
            showText = true;
            textAlignment = BarcodeTextAlignment.AboveCenter;
            secondaryTextAlignment = BarcodeTextAlignment.BelowCenter;
            spacing = 0.0;
            SetBarColor(SKColors.Black);
            showCheckDigit = true;

            paddingLeft = 0.0;
            paddingRight = 0.0;
            paddingTop = 1.0;
            paddingBottom = 1.0;
            SetBackColor(SKColors.White);

            textBelow = true;
            // 2/8 = 0.25, forwarded to every encoder as the tall height.
            quietZone = 2.0d / 8;
            inverted = false;
            showGuards = true;
            // Four-state postal defaults: a gap width of 0.0313, a guard height of 0.08 and a
            // quiet space of 0.0208, all in the configured unit.
            rowMargin = 0.0313; 
            magnification = 0.08;
            rowHeight = 0.0208;

            // Bearer bars start off, but a thickness is ready so that choosing a style alone
            // enables them.
            bearerBarStyle = BearerBarStyle.None;
            bearerBarThickness = 0.05;
        }
        #endregion // Constructors

        #region "Getter & Setter Methods"

        public BarcodeErrorBehavior GetErrorBehavior() { return errorBehavior; }
        
        public void SetErrorBehavior(BarcodeErrorBehavior value) { errorBehavior = value; }         
        
        /// <summary>
        /// Never returns null. When no build has stored a layout yet, it creates an empty BarLayout
        /// and keeps it.
        /// </summary>
        internal BarLayout GetReport() { if (report == null) { report = new BarLayout(); } return report; }
        
        
        /// <summary>
        /// BuildBarcode uses this to store either the encoder's layout or, on a tolerated failure,
        /// an empty one.
        /// </summary>
        internal void SetReport(BarLayout value) { report = value; }
        
        public bool GetModified() { return modified; }
        
        public void SetModified(bool value) { modified = value; }
        
        public UnitType GetUnitOfMeasure() { return unitOfMeasure; }
        
        public void SetUnitOfMeasure(UnitType value) { unitOfMeasure = value; }
        
        public Margins GetModuleMargin() { return moduleMargin; }

        /// <summary>
        /// Unlike most setters, raises modified even when the new margins equal the current ones.
        /// </summary>
        public void SetModuleMargin(Margins value) { moduleMargin = value; SetModified(true); }
        
        public double GetXDimension() { return xDimension; }
        
        /// <summary>
        /// Usual setter pattern: assign and raise modified only when the value differs. Setters for
        /// colours, fonts, padding, text size and some display options skip the flag entirely.
        /// </summary>
        public void SetXDimension(double value) { if (xDimension != value) { xDimension = value; SetModified(true); } }
        
        public string GetFormat() { return format; }
        
        public void SetFormat(string value) { if (format != value) { format = value; SetModified(true); } }
        
        public MsiChecksum GetMsiChecksum() { return msiChecksum; }
        
        public void SetMsiChecksum(MsiChecksum value) { if (msiChecksum != value) { msiChecksum = value; SetModified(true); } }
        
        public string GetData() { return data; }
        
        /// <summary>
        /// Unlike SetLabel, this never raises modified.
        /// </summary>
        public void SetData(string value) { data = value; }
        
        public string GetLabel() { return label; }
        
        /// <summary>
        /// BuildBarcode assigns the label field directly when it applies textFormat, so that
        /// rewrite doesn't go through here and doesn't raise modified.
        /// </summary>
        public void SetLabel(string value) { if (label != value) { label = value; SetModified(true); } }
        
        public SKColor GetForeColor() { return foreColor; }
        
        public void SetForeColor(SKColor value) { foreColor = value; }
        
        public SKColor GetBackColor() { return backColor; }
        
        public void SetBackColor(SKColor value) { backColor = value; }
        
        public SKColor GetTextColor() { return textColor; }
        
        public void SetTextColor(SKColor value) { textColor = value; }
        
        public float GetFontSize() { return fontSize; }
        
        public void SetFontSize(float value) { fontSize = value; }
        
        public double GetLeftMargin() { return leftMargin; }
        
        public void SetLeftMargin(double value) { if (leftMargin != value) { leftMargin = value; SetModified(true); } }
        
        public double GetTopMargin() { return topMargin; }
        
        public void SetTopMargin(double value) { if (topMargin != value) { topMargin = value; SetModified(true); } }
        
        public double GetBottomMargin() { return bottomMargin; }
        
        public void SetBottomMargin(double value) { if (bottomMargin != value) { bottomMargin = value; SetModified(true); } }
        
        public SKTypeface GetFontFace() { return fontFace; }
        
        public void SetFontFace(SKTypeface value) { fontFace = value; }
        
        public double GetBarWidth() { return barWidth; }
        
        /// <summary>
        /// Raises modified on every call, even when the value is unchanged.
        /// </summary>
        public void SetBarWidth(double value) { barWidth = value; SetModified(true); }
        
        public bool GetShowText() { return showText; }
        
        public void SetShowText(bool value) { showText = value; }
        
        public BarcodeTextAlignment GetTextAlignment() { return textAlignment; }
        
        /// <summary>
        /// When the new primary value equals the secondary one, the two are traded. For example,
        /// with AboveCenter and BelowCenter, setting BelowCenter makes the secondary AboveCenter
        /// and the primary BelowCenter.
        /// </summary>
        public void SetTextAlignment(BarcodeTextAlignment value) { if (value.Equals(secondaryTextAlignment)) { SwapTextAlignment(value, ResourceStrings2.GetString(1460788150)); } textAlignment = value; }
        
        public BarcodeTextAlignment GetSecondaryTextAlignment() { return secondaryTextAlignment; }
        
        /// <summary>
        /// Mirror of SetTextAlignment. For example, with primary AboveLeft, setting the secondary
        /// to AboveLeft moves the primary to BelowLeft.
        /// </summary>
        public void SetSecondaryTextAlignment(BarcodeTextAlignment value) { if (value.Equals(textAlignment)) { SwapTextAlignment(value, ResourceStrings2.GetString(1460788405)); } secondaryTextAlignment = value; }
        
        public double GetSpacing() { return spacing; }
        
        public void SetSpacing(double value) { spacing = value; }
        
        public SKColor GetBarColor() { return barColor; }
        
        public void SetBarColor(SKColor value) { barColor = value; }
        
        public bool GetShowCheckDigit() { return showCheckDigit; }
        
        public void SetShowCheckDigit(bool value) { if (showCheckDigit != value) { showCheckDigit = value; SetModified(true); } }
        
        public double GetPaddingLeft() { return paddingLeft; }
        
        public void SetPaddingLeft(double value) { paddingLeft = value; }
        
        public double GetPaddingRight() { return paddingRight; }
        
        public void SetPaddingRight(double value) { paddingRight = value; }
        
        public double GetPaddingTop() { return paddingTop; }
        
        public void SetPaddingTop(double value) { paddingTop = value; }
        
        public double GetPaddingBottom() { return paddingBottom; }
        
        public void SetPaddingBottom(double value) { paddingBottom = value; }
        
        public double GetTextSpacing() { return textSpacing; }
        
        public void SetTextSpacing(double value) { if (textSpacing != value) { textSpacing = value; SetModified(true); } }
        
        public double GetGuardHeight() { return guardHeight; }
        
        public void SetGuardHeight(double value) { if (guardHeight != value) { guardHeight = value; SetModified(true); } }
        
        public bool GetTextBelow() { return textBelow; }
        
        /// <summary>
        /// Only a change raises modified. Turning it on calls
        /// SetSecondaryTextAlignment(BelowCenter), which moves the primary to AboveCenter when it
        /// was BelowCenter. Turning it off leaves both alignments as they are.
        /// </summary>
        public void SetTextBelow(bool value) { if (textBelow != value) { textBelow = value; if (value == true) { SetSecondaryTextAlignment(BarcodeTextAlignment.BelowCenter); } SetModified(true); } }
        
        public double GetQuietZone() { return quietZone; }
        
        public void SetQuietZone(double value) { if (quietZone != value) { quietZone = value; SetModified(true); } }

        public bool GetInverted() { return inverted; }

        public void SetInverted(bool value) { inverted = value; }

        public bool GetShowGuards() { return showGuards; }
        
        public void SetShowGuards(bool value) { if (showGuards != value) { showGuards = value; SetModified(true); } }
        
        public BearerBarStyle GetBearerBarStyle() { return bearerBarStyle; }
        
        public void SetBearerBarStyle(BearerBarStyle value) { if (bearerBarStyle != value) { bearerBarStyle = value; SetModified(true); } }
        
        public double GetBearerBarThickness() { return bearerBarThickness; }
        
        public void SetBearerBarThickness(double value) { if (bearerBarThickness != value) { bearerBarThickness = value; SetModified(true); } }
        
        public bool GetAutoSize() { return autoSize; }
        
        public void SetAutoSize(bool value) { autoSize = value; }
        
        public CodabarStartStopChar GetCodabarStart() { return codabarStart; }
        
        public void SetCodabarStart(CodabarStartStopChar value) { if (codabarStart != value) { codabarStart = value; SetModified(true); } }
        
        public CodabarStartStopChar GetCodabarStop() { return codabarStop; }
        
        public void SetCodabarStop(CodabarStartStopChar value) { if (codabarStop != value) { codabarStop = value; SetModified(true); } }
        
        public bool GetShowStartStopText() { return showStartStopText; }
        
        public void SetShowStartStopText(bool value) { if (showStartStopText != value) { showStartStopText = value; SetModified(true); } }
        
        public Code128 GetCode128Options() { return code128Options; }
        
        public void SetCode128Options(Code128 value) { if (code128Options != value) { code128Options = value; SetModified(true); } }
        
        public BarcodeSymbology GetSymbology() { return symbology; }
        
        /// <summary>
        /// Only records the choice. BuildBarcode reads it on every call to pick the encoder.
        /// </summary>
        public void SetSymbology(BarcodeSymbology value) { if (symbology != value) { symbology = value; SetModified(true); } }
        
        public Code16k GetCode16kOptions() { return code16kOptions; }
        
        public void SetCode16kOptions(Code16k value) { if (code16kOptions != value) { code16kOptions = value; SetModified(true); } }
        
        public bool GetShowCheckDigitText() { return showCheckDigitText; }
        
        public void SetShowCheckDigitText(bool value) { if (showCheckDigitText != value) { showCheckDigitText = value; SetModified(true); } }
        
        public double GetNarrowBarWidth() { return narrowBarWidth; }
        
        public void SetNarrowBarWidth(double value) { if (narrowBarWidth != value) { narrowBarWidth = value; SetModified(true); } }
        
        public double GetWideBarWidth() { return wideBarWidth; }
        
        public void SetWideBarWidth(double value) { if (wideBarWidth != value) { wideBarWidth = value; SetModified(true); } }
        
        public double GetModuleWidth() { return moduleWidth; }
        
        public void SetModuleWidth(double value) { if (moduleWidth != value) { moduleWidth = value; SetModified(true); } }
        
        public bool GetUseShortSymbol() { return useShortSymbol; }
        
        public void SetUseShortSymbol(bool value) { if (useShortSymbol != value) { useShortSymbol = value; SetModified(true); } }
        
        public DataMatrixFormat GetDataMatrixFormat() { return dataMatrixFormat; }
        
        public void SetDataMatrixFormat(DataMatrixFormat value) { if (dataMatrixFormat != value) { dataMatrixFormat = value; SetModified(true); } }
        
        public DataMatrixEncoding GetDataMatrixEncoding() { return dataMatrixEncoding; }
        
        public void SetDataMatrixEncoding(DataMatrixEncoding value) { if (dataMatrixEncoding != value) { dataMatrixEncoding = value; SetModified(true); } }
        
        public Supplement GetSupplement() { return supplement; }
        
        public void SetSupplement(Supplement value) { if (supplement != value) { supplement = value; SetModified(true); } }
        
        public double GetSupplementGap() { return supplementGap; }
        
        public void SetSupplementGap(double value) { if (supplementGap != value) { supplementGap = value; SetModified(true); } }
        
        public double GetSupplementPitch() { return supplementPitch; }
        
        public void SetSupplementPitch(double value) { if (supplementPitch != value) { supplementPitch = value; SetModified(true); } }
        
        public string GetPrefix() { return prefix; }
        
        public void SetPrefix(string value) { if (prefix != value) { prefix = value; SetModified(true); } }
        
        public UpcE GetUpcEType() { return upcEType; }
        
        public void SetUpcEType(UpcE value) { if (upcEType != value) { upcEType = value; SetModified(true); } }
        
        public int GetMinRows() { return minRows; }
        
        public void SetMinRows(int value) { if (minRows != value) { minRows = value; SetModified(true); } }
        
        public int GetColumns() { return columns; }
        
        public void SetColumns(int value) { if (columns != value) { columns = value; SetModified(true); } }
        
        public Pdf417ErrorCorrection GetPdf417ErrorCorrection() { return pdf417ErrorCorrection; }
        
        public void SetPdf417ErrorCorrection(Pdf417ErrorCorrection value) { if (pdf417ErrorCorrection != value) { pdf417ErrorCorrection = value; SetModified(true); } }
        
        public Pdf417CompactionType GetPdf417Compaction() { return pdf417Compaction; }
        
        public void SetPdf417Compaction(Pdf417CompactionType value) { if (pdf417Compaction != value) { pdf417Compaction = value; SetModified(true); } }
        
        public bool GetCompactMode() { return compactMode; }
        
        public void SetCompactMode(bool value) { if (compactMode != value) { compactMode = value; SetModified(true); } }
        
        public double GetMagnification() { return magnification; }
        
        public void SetMagnification(double value) { if (magnification != value) { magnification = value; SetModified(true); } }
        
        public double GetRowHeight() { return rowHeight; }
        
        public void SetRowHeight(double value) { if (rowHeight != value) { rowHeight = value; SetModified(true); } }
        
        public double GetRowMargin() { return rowMargin; }
        
        public void SetRowMargin(double value) { if (rowMargin != value) { rowMargin = value; SetModified(true); } }
        
        public bool GetFourState() { return fourState; }
        
        public void SetFourState(bool value) { if (fourState != value) { fourState = value; SetModified(true); } }
        
        public bool GetShowSupplementText() { return showSupplementText; }
        
        /// <summary>
        /// Never raises modified, so toggling supplement text doesn't mark the builder changed.
        /// </summary>
        public void SetShowSupplementText(bool value) { if (showSupplementText != value) { showSupplementText = value; } }
        
        public QRCodeEncoding GetQrEncoding() { return qrEncoding; }
        
        public void SetQrEncoding(QRCodeEncoding value) { if (qrEncoding != value) { qrEncoding = value; SetModified(true); } }
        
        public QRCodeErrorCorrectionLevel GetQrErrorCorrection() { return qrErrorCorrection; }
        
        public void SetQrErrorCorrection(QRCodeErrorCorrectionLevel value) { if (qrErrorCorrection != value) { qrErrorCorrection = value; SetModified(true); } }
        
        public QRCodeVersion GetQrVersion() { return qrVersion; }
		
        public void SetQrVersion(QRCodeVersion value) { if (qrVersion != value) { qrVersion = value; SetModified(true); } }
        
        public string GetQrMode() { return qrMode; }
        
        public void SetQrMode(string value) { if (qrMode != value) { qrMode = value; SetModified(true); } }
        
        public FIM GetFimCode() { return fimCode; }
        
        public void SetFimCode(FIM value) { if (fimCode != value) { fimCode = value; SetModified(true); } }
        
        public int GetRows() { return rows; }
        
        public void SetRows(int value) { if (rows != value) { rows = value; SetModified(true); } }
        
        public TelepenEncoding GetTelepenEncoding() { return telepenEncoding; }
        
        public void SetTelepenEncoding(TelepenEncoding value) { if (telepenEncoding != value) { telepenEncoding = value; SetModified(true); } }
        
        public double GetZoneHeight() { return zoneHeight; }
        
        public void SetZoneHeight(double value) { if (zoneHeight != value) { zoneHeight = value; SetModified(true); } }
        
        public double GetLowerBarRatio() { return lowerBarRatio; }
        
        public void SetLowerBarRatio(double value) { if (lowerBarRatio != value) { lowerBarRatio = value; SetModified(true); } }
        
        public double GetUpperBarRatio() { return upperBarRatio; }
        
        public void SetUpperBarRatio(double value) { if (upperBarRatio != value) { upperBarRatio = value; SetModified(true); } }
        
        public AztecCodeFormat GetAztecFormat() { return aztecFormat; }

        public void SetAztecFormat(AztecCodeFormat value) { if (aztecFormat != value) { aztecFormat = value; SetModified(true); } }

        public int GetAztecLayers() { return aztecLayers; }
        
        public void SetAztecLayers(int value) { if (aztecLayers != value) { aztecLayers = value; SetModified(true); } }
        
        public int GetMaskPattern() { return maskPattern; }
        
        public void SetMaskPattern(int value) { if (maskPattern != value) { maskPattern = value; SetModified(true); } }
        
        public int GetSegments() { return segments; }
        
        public void SetSegments(int value) { if (segments != value) { segments = value; SetModified(true); } }
        
        public int GetSegment() { return segment; }
        
        public void SetSegment(int value) { if (segment != value) { segment = value; SetModified(true); } }
        
        public string GetMacroFileId() { return macroFileId; }
        
        public void SetMacroFileId(string value) { if (macroFileId != value) { macroFileId = value; SetModified(true); } }
        
        public double GetRatio() { return ratio; }
        
        public void SetRatio(double value) { if (ratio != value) { ratio = value; SetModified(true); } }
        
        public MicroPdf417Version GetMicroPdf417Version() { return microPdf417Version; }
        
        public void SetMicroPdf417Version(MicroPdf417Version value) { if (microPdf417Version != value) { microPdf417Version = value; SetModified(true); } }
        
        public Isbt128DataStructure GetIsbt128Structure()=> isbt128Structure;

        public void SetIsbt128Structure(Isbt128DataStructure value) { if (isbt128Structure != value) { isbt128Structure = value; SetModified(true); } }
        
        public bool GetShowHumanText() { return showHumanText; }
        
        public void SetShowHumanText(bool value) { if (showHumanText != value) { showHumanText = value; SetModified(true); } }
        
        public SKColor GetSymbolColor() { return symbolColor; }
        
        public void SetSymbolColor(SKColor value) { symbolColor = value; }
        
        public SKTypeface GetTextFont() { return textFont; }
        
        public void SetTextFont(SKTypeface value) { textFont = value; }
        
        public float GetTextSize() { return textSize; }
        
        public void SetTextSize(float value) { textSize = value; }
        
        public string GetExtra() { return extra; }
        
        public void SetExtra(string value) { extra = value; }
        
        public int GetMatrixSize() { return matrixSize; }

        /// <summary>
        /// Rejects odd values and values outside 2 to 22 by storing 4. For example, 6 is kept, 7 or
        /// 24 becomes 4. An invalid value still raises modified, even when 4 was already stored.
        /// </summary>
        public void SetMatrixSize(int value) { if (matrixSize != value) { if (value >= 2 && value <= 22 && value % 2 == 0) matrixSize = value; else matrixSize = 4; SetModified(true); } }
        
        public MaxiCodeModes GetMaxiCodeMode() { return maxiCodeMode; }
        
        public void SetMaxiCodeMode(MaxiCodeModes value) { if (maxiCodeMode != value) { maxiCodeMode = value; SetModified(true); } }
        
        public bool GetHasEci() { return hasEci; }
        
        public void SetHasEci(bool value) { if (hasEci != value) { hasEci = value; SetModified(true); } }
        
        public int GetPrimaryCount() { return primaryCount; }
        
        public void SetPrimaryCount(int value) { if (primaryCount != value) { primaryCount = value; SetModified(true); } }
        
        public int GetSecondaryCount() { return secondaryCount; }
        
        public void SetSecondaryCount(int value) { if (secondaryCount != value) { secondaryCount = value; SetModified(true); } }
        
        public MicroQRCodeVersion GetMicroQrVersion() { return microQrVersion; }
        
        public void SetMicroQrVersion(MicroQRCodeVersion value) { if (microQrVersion != value) { microQrVersion = value; SetModified(true); } }
        
        public string GetExtraText() { return extraText; }
        
        public void SetExtraText(string value) { if (extraText != value) { extraText = value; SetModified(true); } }
        
        public int GetXdim() { return xdim; }
        
        public void SetXdim(int value) { if (xdim != value) { xdim = value; SetModified(true); } }
        
        public int GetCols() { return cols; }
        
        public void SetCols(int value) { if (cols != value) { cols = value; SetModified(true); } }
        
        public string GetTag() { return tag; }
        
        public void SetTag(string value) { if (tag != value) { tag = value; SetModified(true); } }
        
        public string GetAdditionalText() { return additionalText; }
        
        public void SetAdditionalText(string value) { if (additionalText != value) { additionalText = value; SetModified(true); } }
        
        public double GetMargin() { return margin; }
        
        public void SetMargin(double value) { if (margin != value) { margin = value; SetModified(true); } }
        
        public string GetBottomText() { return bottomText; }
        
        public void SetBottomText(string value) { if (bottomText != value) { bottomText = value; SetModified(true); } }
        
        public bool GetIsStacked() { return isStacked; }
        
        public void SetIsStacked(bool value) { if (isStacked != value) { isStacked = value; SetModified(true); } }
        
        public bool GetShowEdge() { return showEdge; }
        
        public void SetShowEdge(bool value) { if (showEdge != value) { showEdge = value; SetModified(true); } }
        
        public string GetSupplementalData() { return supplementalData; }
        
        public void SetSupplementalData(string value) { if (supplementalData != value) { supplementalData = value; SetModified(true); } }
        
        public bool GetComposite() { return composite; }
        
        public void SetComposite(bool value) { composite = value; }

        public string GetTextFormat() { return textFormat; }
        
        public void SetTextFormat(string value) { textFormat = value; }
        
        public string GetDataFormat() { return dataFormat; }
        
        public void SetDataFormat(string value) { dataFormat = value; }
        
        public bool GetShowQuietZone() { return showQuietZone; }
        
        public void SetShowQuietZone(bool value) { if (showQuietZone != value) { showQuietZone = value; SetModified(true); } }
        
        public bool GetHyperlink() { return hyperlink; }
        
        public void SetHyperlink(bool value) { if (hyperlink != value) { hyperlink = value; SetModified(true); } }
        
        public HanXinCodeEncoding GetHanXinEncoding() { return hanXinEncoding; }
        
        public void SetHanXinEncoding(HanXinCodeEncoding value) { if (hanXinEncoding != value) { hanXinEncoding = value; SetModified(true); } }
        
        public HanXinCodeErrorCorrectionLevel GetHanXinErrorCorrection() { return hanXinErrorCorrection; }
        
        public void SetHanXinErrorCorrection(HanXinCodeErrorCorrectionLevel value) { if (hanXinErrorCorrection != value) { hanXinErrorCorrection = value; SetModified(true); } }
        
        public HanXinCodeVersion GetHanXinVersion() { return hanXinVersion; }
        
        public void SetHanXinVersion(HanXinCodeVersion value) { if (hanXinVersion != value) { hanXinVersion = value; SetModified(true); } }
        
        public string GetCompositePrefix() { return compositePrefix; }
        
        public void SetCompositePrefix(string value) { if (compositePrefix != value) { compositePrefix = value; SetModified(true); } }
        
        public double GetPixelSize() { return pixelSize; }
        
        public void SetPixelSize(double value) { if (pixelSize != value) { pixelSize = value; SetModified(true); } }
        
        public ItfHmark GetTopMark() { return topMark; }

        public void SetTopMark(ItfHmark value) { if (topMark != value) { topMark = value; SetModified(true); } }
        
        public ItfHmark GetBottomMark() { return bottomMark; }
        
        public void SetBottomMark(ItfHmark value) { if (bottomMark != value) { bottomMark = value; SetModified(true); } }
        
        public bool GetCompositeBar() { return compositeBar; }
        
        public void SetCompositeBar(bool value) { compositeBar = value; }
        
        /// <summary>
        /// Can return null after a failed build, because BuildBarcode clears it before building and
        /// only refills it on success.
        /// </summary>
        public Hashtable GetParameters() { return parameters; }
        
        public void SetParameters(Hashtable value) { parameters = value; }
        
        public string GetTitleText() { return titleText; }
        
        public void SetTitleText(string value) { titleText = value; }
        
        public string GetSubTitle() { return subTitle; }
        
        public void SetSubTitle(string value) { subTitle = value; }
        
        public int GetMinSize() => minSize;
        
        public void SetMinSize(int value) { minSize = value; }
        
        public int GetMaxSize() => maxSize;
        
        public void SetMaxSize(int value) => maxSize = value;
        
        public bool GetFlat() => flat;

        /// <summary>
        /// Controls whether the MaxiCode encoder receives symbolOffset.
        /// </summary>
        public void SetFlat(bool value) { if (flat != value) { flat = value; SetModified(true); } }
        
        public bool GetEnhanced() { return enhanced; }
        
        public void SetEnhanced(bool value) { if (enhanced != value) { enhanced = value; SetModified(true); } }

        public int GetCellRows() { return cellRows; }
        
        public void SetCellRows(int value) { if (cellRows != value) { cellRows = value; SetModified(true); } }
        
        public int GetCellColumns() { return cellColumns; }
        
        public void SetCellColumns(int value) { if (cellColumns != value) { cellColumns = value; SetModified(true); } }
        
        public bool GetHollow() { return hollow; }
        
        public void SetHollow(bool value) { if (hollow != value) { hollow = value; SetModified(true); } }
        
        public double GetModuleSize() { return moduleSize; }
        
        public void SetModuleSize(double value) { if (moduleSize != value) { moduleSize = value; SetModified(true); } }
        
        public string GetPrefixLabel() { return prefixLabel; }
        
        public void SetPrefixLabel(string value) { if (prefixLabel != value) { prefixLabel = value; SetModified(true); } }
        
        public DotCodeModuleShape GetDotCodeShape() { return dotCodeShape; }
        
        public void SetDotCodeShape(DotCodeModuleShape value) { if (dotCodeShape != value) { dotCodeShape = value; SetModified(true); } }
        
        public double GetDotSpacing() { return dotSpacing; }
        
        public void SetDotSpacing(double value) { if (dotSpacing != value) { dotSpacing = value; SetModified(true); } }
        
        public bool GetExtended() { return extended; }
        
        public void SetExtended(bool value) { if (extended != value) { extended = value; SetModified(true); } }
        
        public bool GetShowCorners() { return showCorners; }
		
        public void SetShowCorners(bool value) { showCorners = value; }
        
        public bool GetRounded() { return rounded; }
        
        public void SetRounded(bool value) { rounded = value; }
        
        public bool GetHexagonal() => hexagonal;
        
        public void SetHexagonal(bool value) { hexagonal = value; }
        
        public bool GetGrid() => grid;
        
        public void SetGrid(bool value) { grid = value; }
        
        public bool GetDiagonal() => diagonal;
        
        public void SetDiagonal(bool value) { diagonal = value; }
        
        public double GetTopPadding() { return topPadding; }
        
        /// <summary>
        /// Raises modified on every call. SetBottomPadding below does the same.
        /// </summary>
        public void SetTopPadding(double value) { topPadding = value; SetModified(true); }
        
        public double GetBottomPadding() { return bottomPadding; }
        
        public void SetBottomPadding(double value) { bottomPadding = value; SetModified(true); }
        
        public bool GetHasLogo() { return hasLogo; }
        
        public void SetHasLogo(bool value) { hasLogo = value; }
        
        public Placement GetTextPlacement() { return textPlacement; }
        
        public void SetTextPlacement(Placement value) { textPlacement = value; }
        
        public double GetLogoWidth() { return logoWidth; }
        
        public void SetLogoWidth(double value) { logoWidth = value; }
        
        public double GetLogoHeight() { return logoHeight; }
        
        public void SetLogoHeight(double value) { logoHeight = value; }
        
        public RectMicroQRCodeVersion GetRectMicroQrVersion() { return rectMicroQrVersion; }
        
        public void SetRectMicroQrVersion(RectMicroQRCodeVersion value) { if (rectMicroQrVersion != value) { rectMicroQrVersion = value; SetModified(true); } }
        
        public QRCodeMask GetQrMask() { return qrMask; }
        
        public void SetQrMask(QRCodeMask value) { if (qrMask != value) { qrMask = value; SetModified(true); } }
        
        public bool GetLogoEnabled() { return logoEnabled; }
        
        public void SetLogoEnabled(bool value) { if (logoEnabled != value) { logoEnabled = value; SetModified(true); } }
        
        public LogoPosition GetLogoPosition() { return logoPosition; }
        
        public void SetLogoPosition(LogoPosition value) { logoPosition = value; }
        
        public ArtModuleShape GetArtModuleShape() { return artModuleShape; }
        
        public void SetArtModuleShape(ArtModuleShape value) { if (artModuleShape != value) { artModuleShape = value; SetModified(true); } }
        
        public ArtFinderShape GetArtFinderShape() { return artFinderShape; }
        
        public void SetArtFinderShape(ArtFinderShape value) { if (artFinderShape != value) { artFinderShape = value; SetModified(true); } }
        #endregion

        /// <summary>
        /// Finds the mirror of an alignment by swapping above and below while keeping the
        /// horizontal part. It then writes the requested value and its mirror into the two fields.
        /// The source string decides which field receives the requested value.
        /// </summary>
        private void SwapTextAlignment(BarcodeTextAlignment alignment, string source)
        {
            BarcodeTextAlignment opposite = BarcodeTextAlignment.AboveCenter;
            switch (alignment)
            {
                // Alignments outside the eight listed leave the mirror at the AboveCenter preset.
                default:
                    break;
                case BarcodeTextAlignment.AboveCenter:
                    opposite = BarcodeTextAlignment.BelowCenter;
                    break;
                case BarcodeTextAlignment.AboveLeft:
                    opposite = BarcodeTextAlignment.BelowLeft;
                    break;
                case BarcodeTextAlignment.AboveRight:
                    opposite = BarcodeTextAlignment.BelowRight;
                    break;
                case BarcodeTextAlignment.AboveJustify:
                    opposite = BarcodeTextAlignment.BelowJustify;
                    break;
                case BarcodeTextAlignment.BelowCenter:
                    opposite = BarcodeTextAlignment.AboveCenter;
                    break;
                case BarcodeTextAlignment.BelowLeft:
                    opposite = BarcodeTextAlignment.AboveLeft;
                    break;
                case BarcodeTextAlignment.BelowRight:
                    opposite = BarcodeTextAlignment.AboveRight;
                    break;
                case BarcodeTextAlignment.BelowJustify:
                    opposite = BarcodeTextAlignment.AboveJustify;
                    break;
            }
            // Compared by string value against the same resource entry that SetTextAlignment
            // passes. Any other source, including SetSecondaryTextAlignment's, takes the else
            // branch.
            if (source == ResourceStrings2.GetString(1460788150))
            {
                secondaryTextAlignment = opposite;
                textAlignment = alignment;
            }
            else
            {
                textAlignment = opposite;
                secondaryTextAlignment = alignment;
            }
        }
        /// <summary>
        /// Weights digits from the right. The last digit and every second digit leftward count
        /// three times, the rest once, and the result is the amount needed to reach the next
        /// multiple of ten. Null or empty input throws a plain Exception; a non-digit character
        /// makes int.Parse throw.
        /// </summary>
        public static int ComputeGtinCheckDigit(string digits)
        {
            if (digits != null && digits.Length > 0)
            {
                int index, checkDigit;
                int evenSum, oddSum;
                bool isOdd;

                oddSum = 0;
                evenSum = 0;
                isOdd = true;
                // Walks from the last character so the weights line up no matter how long the
                // input is. For "12345", the 3-weighted digits 5, 3, 1 sum to 9 and the 1-weighted
                // digits 4, 2 sum to 6.
                for (index = digits.Length - 1; index >= 0; index--)
                {
                    if (isOdd)
                        oddSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    else
                        evenSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    isOdd = !isOdd;
                }

                // With the example, 9 × 3 + 6 = 33 and 33 mod 10 = 3, so the result is 10 - 3 = 7.
                // A sum ending in 0 keeps 0, so the result is always between 0 and 9.
                checkDigit = (oddSum * 3 + evenSum) % 10;
                if (checkDigit != 0)
                    checkDigit = 10 - checkDigit;

                return checkDigit;
            }
            else
            {
                throw (new System.Exception());
            }
        }
        /// <summary>
        /// Scans left to right. The first character and every second one after it are weighted 4,
        /// the others 9, and the last digit of the total is complemented to ten. Null or empty
        /// input throws a plain Exception.
        /// </summary>
        public static int ComputeWeightedCheckDigit(string digits)
        {
            if (digits != null && digits.Length > 0)
            {
                int index, checkDigit;
                int evenSum, oddSum;
                bool isOdd;

                evenSum = 0;
                oddSum = 0;
                isOdd = false;
                // isOdd starts false, so index 0 goes to evenSum. For "123", evenSum = 1 + 3 = 4
                // and oddSum = 2.
                for (index = 0; index < digits.Length; index++)
                {
                    if (isOdd)
                        oddSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    else
                        evenSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    isOdd = !isOdd;
                }

                // With the example, 2 × 9 + 4 × 4 = 34, which gives 4, so the result is 10 - 4 =
                // 6.
                checkDigit = (oddSum * 9 + evenSum * 4) % 10;
                if (checkDigit != 0)
                    checkDigit = 10 - checkDigit;

                return checkDigit;
            }
            else
            {
                throw (new System.Exception());
            }
        }
        /// <summary>
        /// Doubles the first character and every second one after it, counting from the left, and
        /// adds the others as they are. It then complements the last digit of the total to ten.
        /// Because doubling is tied to the leftmost character, which digits get doubled depends on
        /// the string's length.
        /// </summary>
        public static int ComputeLuhnCheckDigit(string digits)
        {
            if (digits != null && digits.Length > 0)
            {
                int doubledSum = 0, doubled = 0;
                int index, checkDigit;
                int plainSum;
                bool isOdd;

                plainSum = 0;
                isOdd = false;
                // Example "76": 7 doubled is 14, counted as 1 + 4 = 5, and 6 is added plain. The
                // total is 11, so the result is 10 - 1 = 9.
                for (index = 0; index < digits.Length; index++)
                {
                    if (isOdd)
                        plainSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    else
                    {
                        doubled = int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture) * 2;
                        // A doubled digit is at most 18, so splitting its text into two
                        // one-character substrings covers every case above 9.
                        if (doubled > 9)
                            doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + 
                                int.Parse(doubled.ToString().Substring(1, 1));
                        else
                            doubledSum += doubled;
                    }
                    isOdd = !isOdd;
                }
                checkDigit = (plainSum + doubledSum) % 10;
                if (checkDigit != 0)
                    checkDigit = 10 - checkDigit;

                return checkDigit;
            }
            else
            {
                throw (new System.Exception());
            }
        }
        /// <summary>
        /// Scans left to right. Even positions (0, 2, 4 …) weigh 1 and odd positions weigh 3, then
        /// the last digit is complemented to ten. For even-length input this matches
        /// ComputeGtinCheckDigit; for odd lengths it doesn't: "123" gives 0 here but 6 there.
        /// </summary>
        public static int ComputeEanCheckDigit(string digits)
        {
            if (digits != null && digits.Length > 0)
            {
                int index, checkDigit;
                int evenSum, oddSum;
                bool isOdd;

                evenSum = 0;
                oddSum = 0;
                isOdd = false;
                for (index = 0; index < digits.Length; index++)
                {
                    if (isOdd)
                        oddSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    else
                        evenSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    isOdd = !isOdd;
                }

                // Example "1234": the even positions give 1 + 3 = 4 and the odd positions give 2 +
                // 4 = 6, so 6 × 3 + 4 = 22. The result is 10 - 2 = 8.
                checkDigit = (oddSum * 3 + evenSum) % 10;
                if (checkDigit != 0)
                    checkDigit = 10 - checkDigit;

                return checkDigit;
            }
            else
            {
                throw (new System.Exception());
            }
        }
        /// <summary>
        /// Weights odd positions (1, 3 …) by 11 and even positions by 1. It then adds up the
        /// decimal digits of that total and returns the last digit of the digit sum, with no
        /// complement step. Null or empty input throws a plain Exception.
        /// </summary>
        public static int ComputeMsiCheckDigit(string digits)
        {
            if (digits != null && digits.Length > 0)
            {
                int total, index, position;
                int evenSum, oddSum;
                bool isOdd;

                evenSum = 0;
                oddSum = 0;
                isOdd = false;
                total = 0;
                for (index = 0; index < digits.Length; index++)
                {
                    if (isOdd)
                        oddSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    else
                        evenSum += int.Parse(digits[index].ToString(CultureInfo.InvariantCulture), 
                            CultureInfo.InvariantCulture);
                    isOdd = !isOdd;
                }
                // Example "1234": the even positions give 4 and the odd positions give 6, so the
                // total is 6 × 11 + 4 = 70.
                total = oddSum * 11 + evenSum;
                string totalText = total.ToString();
                total = 0;
                // Adds the total's decimal digits one by one. For 70 that is 7 + 0 = 7, and 7 mod
                // 10 returns 7.
                for (position = 0; position < totalText.Length; position++)
                {
                    total += int.Parse(totalText.Substring(position, 1));
                }
                total = total % 10;

                return total;
            }
            else
            {
                throw (new System.Exception());
            }
        }
        /// <summary>
        /// Thin wrapper over Regex.IsMatch. A match anywhere in the input counts unless the pattern
        /// is anchored, and a null input or pattern throws ArgumentNullException.
        /// </summary>
        public static bool MatchesPattern(string input, string pattern)
        {
            string text;
            string expression;

            text = input;
            expression = pattern;

            return Regex.IsMatch(text, expression);
        }
        /// <summary>
        /// True only when the first two characters equal one of two resource-table prefixes.
        /// </summary>
        public static bool HasJanPrefix(string code)
        {
            string prefix; bool result;

            // A null code or one shorter than two characters throws inside the try, and the catch
            // turns that into false.
            try
            {
                prefix = code.Substring(0, 2);

                if (prefix != ResourceStrings2.GetString(1460789649) && prefix != ResourceStrings2.GetString(1460789606))
                    result = false;
                else
                    result = true;
            }
            catch
            {
                return false;
            }

            return result;
        }
        /// <summary>
        /// Same idea as HasJanPrefix with a single resource prefix. Any exception from a null or
        /// too-short code is swallowed and leaves the result false.
        /// </summary>
        public static bool HasEan99Prefix(string code)
        {
            bool result = false;
            try
            {
                result = code.Substring(0, 2) == ResourceStrings2.GetString(1460789615);
            }
            catch
            {
            }

            return result;
        }
        /// <summary>
        /// Null or empty input returns a fixed resource string. Input shorter than 6 characters is
        /// left-padded with zeros to 7, so "123" becomes "0000123". Longer input keeps its first 6
        /// characters after a resource prefix, so anything past the sixth character is dropped.
        /// </summary>
        public static string FormatEanVelocity(string code)
        {
            if (code == null)
            {
                return ResourceStrings2.GetString(1460789620);
            }
            
            if (code.Length == 0)
            {
                return ResourceStrings2.GetString(1460789620);
            }
            else if (code.Length < 6)
            {
                //add padding to left
                return code.PadLeft(7, '0');
            }
            else
            {
                return ResourceStrings2.GetString(1460767125) + code.Substring(0, 6);
            }
        }
        /// <summary>
        /// Removes two resource-defined substrings from the input. A 10-character result becomes a
        /// resource prefix followed by its first nine characters, with the tenth dropped. Any other
        /// length comes back stripped but otherwise unchanged, and null or empty input gives an
        /// empty string.
        /// </summary>
        public static string FormatIsbn(string code)
        {
            if (!string.IsNullOrEmpty(code)) {
                string cleaned = code.Replace(ResourceStrings2.GetString(1460769947), string.Empty).Replace(ResourceStrings2.GetString(1460771115), string.Empty);
                if (cleaned.Length == 10)
                {
                    //Convert Isbn-10 into Isbn-13
                    return ResourceStrings2.GetString(1460789574) + cleaned.Substring(0, 9);
                }
                else
                {
                    return cleaned;
                }
            }

            return String.Empty;
        }
        /// <summary>
        /// Strips the same two substrings as FormatIsbn. An 8-character result becomes a resource
        /// prefix, its first seven characters and a resource suffix, with the eighth dropped. Other
        /// lengths come back stripped.
        /// </summary>
        public static string FormatIssn(string code)
        {
            if (!string.IsNullOrEmpty(code)) {
                string cleaned = code.Replace(ResourceStrings2.GetString(1460769947), string.Empty).Replace(ResourceStrings2.GetString(1460771115), string.Empty);
                if (cleaned.Length == 8)
                {
                    //Convert Issn into 13 digits
                    return ResourceStrings2.GetString(1460789580) + cleaned.Substring(0, 7) + ResourceStrings2.GetString(1460772964);
                }
                else
                {
                    return cleaned;
                }
            }

            return String.Empty;
        }
        /// <summary>
        /// Strips the same two substrings. A 10-character result keeps only characters two to nine,
        /// behind a resource prefix, so both the first and the last characters are dropped.
        /// </summary>
        public static string FormatIsmn(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                string cleaned = code.Replace(ResourceStrings2.GetString(1460769947), string.Empty)
                    .Replace(ResourceStrings2.GetString(1460771115), string.Empty);
                if (cleaned.Length == 10)
                {
                    //Convert Ismn into 13 digits
                    return ResourceStrings2.GetString(1460789586) + cleaned.Substring(1, 8);
                }
                else
                {
                    return cleaned;
                }
            }

            return String.Empty;
        }
        /// <summary>
        /// Cleans the input like FormatIsbn and checks it against a resource pattern. It then
        /// recomputes the check character: with the ISBN rule for 10 characters, otherwise with the
        /// EAN rule on the first 12. Null or empty input returns false.
        /// </summary>
        public static bool IsValidIsbn(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                string cleaned = code.Replace(ResourceStrings2.GetString(1460769947), string.Empty)
                    .Replace(ResourceStrings2.GetString(1460771115), string.Empty);

                bool valid = Regex.IsMatch(cleaned, ResourceStrings2.GetString(1460789593));
                if (valid)
                {
                    if (cleaned.Length == 10)
                    {
                        // The computed char is compared with the tenth character, so a lowercase
                        // 'x' there doesn't match the 'X' the calculation produces.
                        valid = char.Parse(ComputeIsbnCheckDigit(cleaned.Substring(0, 9))
                            .ToString(CultureInfo.InvariantCulture))
                            .Equals(cleaned[9]);
                    }
                    //13 digits?
                    else
                    {
                        // Any match that isn't 10 characters long is treated as 13: the check
                        // digit of the first 12 is turned into a single character and compared
                        // with the thirteenth.
                        valid = char.Parse(UpcEanRenderer.ComputeCheckDigit(cleaned.Substring(0, 12))
                            .ToString(CultureInfo.InvariantCulture))
                            .Equals(cleaned[12]);
                    }
                }
                return valid;
            }

            return false;
        }
        /// <summary>
        /// Accepts exactly nine digits, weighted 10 down to 2. Null or any other length throws
        /// ArgumentNullException, and a non-digit makes int.Parse throw.
        /// </summary>
        public static char ComputeIsbnCheckDigit(string digits)
        {
            char digit = '\0';
            if (digits != null && digits.Length == 9)
            {
                int sum = 0;
                int remainder;
                int i;

                for (i = 0; i < digits.Length; i++)
                {
                    digit = digits[i];
                    sum += int.Parse(digit.ToString(CultureInfo.InvariantCulture)) * (10 - i);
                }

                // Example "030640615": the weighted sum is 130 and 130 mod 11 is 9, so the check
                // is 11 - 9 = 2. A remainder of 1 would give 10, written 'X'; a remainder of 0
                // gives '0'.
                remainder = sum % 11;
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

            throw (new ArgumentNullException());
        }
        /// <summary>
        /// Cleans the input the same way, checks it against a resource pattern, and compares the
        /// computed check character with the eighth character. Null or empty input returns false.
        /// </summary>
        public static bool IsValidIssn(string code)
        {
            if (!String.IsNullOrEmpty(code))
            {
                string cleaned;
                cleaned = code.Replace(ResourceStrings2.GetString(1460769947), String.Empty).Replace(ResourceStrings2.GetString(1460771115), String.Empty);
                bool valid = Regex.IsMatch(cleaned, ResourceStrings2.GetString(1460789509));
                if (valid)
                {
                    //8 digits
                    valid = char.Parse(ComputeIssnCheckDigit(cleaned.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)).Equals(cleaned[7]);
                }
                return valid;
            }

            return false;
        }
        /// <summary>
        /// Accepts exactly seven digits, weighted 8 down to 2, with the same mod-11 rule and the
        /// same exceptions as ComputeIsbnCheckDigit.
        /// </summary>
        public static char ComputeIssnCheckDigit(string digits)
        {
            char digit = '\0';
            if (digits != null && digits.Length == 7)
            {
                int sum = 0;
                int remainder;
                int i;

                for (i = 0; i < digits.Length; i++)
                {
                    digit = digits[i];
                    sum += int.Parse(digit.ToString(CultureInfo.InvariantCulture)) * (8 - i);
                }

                // Example "0317847": the weighted sum is 120 and 120 mod 11 is 10, so the check is
                // 11 - 10 = 1.
                remainder = sum % 11;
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

            throw (new ArgumentNullException());
        }
        /// <summary>
        /// After the pattern check, it builds a digit string from a resource prefix plus characters
        /// two to nine and compares its GTIN check digit with the tenth character. This prefix
        /// comes from a different resource entry than the one FormatIsmn prepends.
        /// </summary>
        public static bool IsValidIsmn(String code)
        {
            if (!String.IsNullOrEmpty(code))
            {
                string cleaned = code.Replace(ResourceStrings2.GetString(1460769947), string.Empty)
                    .Replace(ResourceStrings2.GetString(1460771115), string.Empty);

                bool valid = Regex.IsMatch(cleaned, ResourceStrings2.GetString(1460789521));
                if (valid)
                {
                    valid = Char.Parse(ComputeGtinCheckDigit(ResourceStrings2.GetString(1460771107) + cleaned.Substring(1, 8))
                        .ToString(CultureInfo.InvariantCulture)).Equals(cleaned[9]);
                }
                return valid;
            }

            return false;
        }
        /// <summary>
        /// Runs one build. It applies the label and data formats, creates the encoder for the
        /// current symbology, and copies settings onto it. It then lays it out and stores the
        /// layout, caption and attributes. Any exception is either turned into an empty layout or
        /// rethrown, depending on errorBehavior.
        /// </summary>
        public void BuildBarcode()
        {
            BarcodeSymbology2 barcode = default(BarcodeSymbology2);
            
            // Cleared first so a failed build leaves no stale attributes; it is refilled only on
            // success.
            SetParameters(null);

            try
            {
                // Fallback when no case matches. Such a symbology gets only the shared settings
                // after the switch and never receives data.
                barcode = new Code39Encoder();
                // Reset on every call so a frame width from an earlier bearer-bar build doesn't
                // carry over.
                this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth());
                this.hasAddOn = false;
                this.hasBearerBars = false;
                
                // Example with textFormat "{0}-X": label "ABC" is saved as unformatted and becomes
                // "ABC-X". On the next build the label still equals formattedLabel, so "ABC" is
                // formatted again instead of "ABC-X". A new SetLabel value differs and becomes the
                // new raw label.
                if (!(String.IsNullOrEmpty(textFormat)))
                {
                    if (label != formattedLabel) { unformattedLabel = label; }
                    this.label = String.Format(textFormat, unformattedLabel);
                    formattedLabel = this.label;
                }
                // A format string that doesn't fit String.Format throws FormatException here,
                // which the catch below handles like any build failure.
                if (!(String.IsNullOrEmpty(dataFormat)))
                {
                    this.data = String.Format(dataFormat, data);
                }

                // Each case creates its encoder, copies the options it needs and assigns the label
                // as data. Many options are taken from builder fields with unrelated names, so
                // check the mapping in the case before renaming or reusing a field.
                switch (GetSymbology())
                {
                    // Start and stop characters are set before the shared size settings. The label
                    // is shown according to showCheckDigit.
                    case BarcodeSymbology.Codabar:
                        barcode = new CodabarBarcode();
                        ((CodabarBarcode)barcode).SetStartChar(this.GetCodabarStart());
                        ((CodabarBarcode)barcode).SetStopChar(this.GetCodabarStop());
                        barcode.SetShowLabel(this.GetShowCheckDigit());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(this.GetLabel());
                        break;
                    // The Code 11 encoder's extended check comes from the diagonal flag.
                    case BarcodeSymbology.Code11:
                        barcode = new Code11Barcode();
                        barcode.SetShowLabel(this.GetShowCheckDigit());
                        ((Code11Barcode)barcode).useExtendedCheck = GetDiagonal();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(this.GetLabel());
                        break;

                    // Several Code 128 based symbologies share this case. Each picks its own
                    // encoder below, then shares the bearer-bar height logic and the size
                    // settings.
                    case BarcodeSymbology.Code128:
                    case BarcodeSymbology.SwissPostParcel:
                    case BarcodeSymbology.Isbt128:
                    case BarcodeSymbology.HibcLic128:
                    case BarcodeSymbology.HibcPas128:
                    case BarcodeSymbology.UspsPicCode128:
                    case BarcodeSymbology.AustraliaPostDomesticEParcelBarcode:
                    case BarcodeSymbology.DeutschePostBzl:
                    case BarcodeSymbology.DPDCode:
                        // Placeholder that is kept only for plain Code 128; every other label in
                        // this group replaces it.
                        barcode = new BarcodeBase();
                        if (this.GetSymbology() == BarcodeSymbology.SwissPostParcel)                        
                        {
                            barcode = new Code128Barcode2();
                        }

                        else if (this.GetSymbology() == BarcodeSymbology.UspsPicCode128)
                        {
                            barcode = new Code128Barcode();
                        }   
                        else if (this.GetSymbology() == BarcodeSymbology.Isbt128)
                        {
                            barcode = new Isbt128Symbology();
                            ((Isbt128Symbology)barcode).SetDataStructure(GetIsbt128Structure());
                            barcode.SetShowLabel(this.GetShowCheckDigit());
                            ((Isbt128Symbology)barcode).SetCode128Options(GetCode128Options());
                        }   
                        else if (this.GetSymbology() == BarcodeSymbology.HibcLic128)
                        {
                            barcode = new AddOnBarcodeEncoder();
                            ((AddOnBarcodeEncoder)barcode).SetCheckDigitFlag(GetShowHumanText());
                            ((AddOnBarcodeEncoder)barcode).SetCode128Options(GetCode128Options());
                        }

                        else if (this.GetSymbology() == BarcodeSymbology.HibcPas128)
                        {
                            barcode = new TextBarcode();
                            ((TextBarcode)barcode).SetShowValue(GetShowHumanText());
                            ((TextBarcode)barcode).SetCode128Options(GetCode128Options());
                        }

                        else if (this.GetSymbology() == BarcodeSymbology.AustraliaPostDomesticEParcelBarcode)
                        {
                            barcode = new Neodynamic.SDK.Printing.AustraliaPostDomesticBarcode();
                        }

                        else if (this.GetSymbology() == BarcodeSymbology.DeutschePostBzl)
                        {
                            barcode = new DeutschePostBzlBarcode();
                        }

                        else if (this.GetSymbology() == BarcodeSymbology.DPDCode)
                        {
                            barcode = new Code32Barcode();
                            ((Code32Barcode)barcode).SetCode128Options(this.GetCode128Options());
                        }
        
                        else
                        {
                            // Only plain Code 128 reaches this branch. The other encoders in the
                            // group that set neither option keep their own defaults for label
                            // visibility and Code 128 options.
                            barcode.SetShowLabel(GetShowCheckDigit());
                            ((BarcodeBase)barcode).SetCode128Options(GetCode128Options());
                        }

                        // Bearer bars need both a style and a positive thickness. The bar height
                        // then grows by twice the thickness, for example 0.5 + 2 × 0.05 in the
                        // configured unit, each part converted to inches.
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }

                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        // Only the Frame style widens bearerBarFrameWidth, to barWidth plus
                        // thickness. Other styles keep the value set at the top of the method.
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        // Data is assigned last in this case, after all size options are set.
                        barcode.SetBarcodeData(this.GetLabel());
                        break;
                    // Code 16K takes its options object plus the shared size settings; it has no
                    // bearer-bar handling.
                    case BarcodeSymbology.Code16k:
                        barcode = new Code16kBarcode();
                        ((Code16kBarcode)barcode).SetCode16kOptions(GetCode16kOptions());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(this.GetLabel());
                        break;
                    // Code 39 family. The HIBC variants hide the label and use the element table,
                    // with the check digit controlled by showHumanText. Plain Code 39 follows
                    // showCheckDigit and showCheckDigitText.
                    case BarcodeSymbology.Code39:
                    case BarcodeSymbology.HibcLic39:
                    case BarcodeSymbology.HibcPas39:
                    case BarcodeSymbology.DanishPostal39:
                    case BarcodeSymbology.FrenchPostal39AR:
                        barcode = new Code39Encoder();
                        if (this.GetSymbology() == BarcodeSymbology.HibcLic39)
                        {
                            barcode = new EncodedBarcode();
                            ((EncodedBarcode)barcode).SetUseCheckDigit(GetShowHumanText());
                            barcode.SetShowLabel(false);
                            ((EncodedBarcode)barcode).SetUsingElementTable(true);
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.HibcPas39)
                        {
                            barcode = new ChecksumBarcode2();
                            ((ChecksumBarcode2)barcode).SetChecksumEnabled(GetShowHumanText());
                            barcode.SetShowLabel(false);
                            ((ChecksumBarcode2)barcode).SetUsingElementTable(true);
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.DanishPostal39)
                        {
                            barcode = new DanishPostal39Barcode();
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.FrenchPostal39AR)
                        {
                            barcode = new ModulusElevenBarcode();
                        }
                        else
                        {
                            barcode.SetShowLabel(GetShowCheckDigit());
                            ((Code39Encoder)barcode).SetUsingElementTable(GetShowCheckDigitText());
                        }

                        // Same bearer-bar rule as the Code 128 group: a style and a positive
                        // thickness add twice the thickness to the bar height.
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(this.GetLabel());
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        break;
                        
                    // Code 93's extended mode comes from showCheckDigitText. The bearer-bar rule
                    // here matches the Code 128 group.
                    case BarcodeSymbology.Code93:
                        barcode = new Code93Barcode();
                        barcode.SetShowLabel(this.GetShowCheckDigit());
                        ((Code93Barcode)barcode).SetExtendedMode(GetShowCheckDigitText());
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(this.GetLabel());
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        break;
                    // Both cases use the Data Matrix encoder. One of them always uses Text
                    // encoding and ignores dataMatrixEncoding. Module size, macro fields, text
                    // encoding name and the rectangular option come from wideBarWidth, cols, xdim,
                    // tag, supplementalData and extended.
                    case BarcodeSymbology.DataMatrix:
                    case BarcodeSymbology.Semacode:
                        barcode = new DataMatrixBarcode();
                        ((DataMatrixBarcode)barcode).SetEncoding(this.GetSymbology() == BarcodeSymbology.Semacode ? DataMatrixEncoding.Text : this.GetDataMatrixEncoding());
                        ((DataMatrixBarcode)barcode).SetFormat(GetDataMatrixFormat());
                        ((DataMatrixBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((DataMatrixBarcode)barcode).SetExtendedMode(GetUseShortSymbol());
                        ((DataMatrixBarcode)barcode).SetMacroColumn(GetCols());
                        ((DataMatrixBarcode)barcode).SetMacroRow(GetXdim());
                        ((DataMatrixBarcode)barcode).SetMacroFileId(GetTag());
                        ((DataMatrixBarcode)barcode).SetTextEncodingName(GetSupplementalData());
                        ((DataMatrixBarcode)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // EAN-13 family, including ISBN, ISSN, ISMN and composite variants.
                    // Supplement, caption and size options are set before the prefix checks, so
                    // those checks run with a fully configured encoder.
                    case BarcodeSymbology.Ean13:
                    case BarcodeSymbology.Isbn:
                    case BarcodeSymbology.Jan13:
                    case BarcodeSymbology.Ean99:
                    case BarcodeSymbology.Issn:
                    case BarcodeSymbology.Ismn:
                    case BarcodeSymbology.Ean13CCA:
                    case BarcodeSymbology.Ean13CCB:
                        barcode = new Neodynamic.SDK.Printing.Ean13Barcode2();
                        barcode.SetShowLabel(this.GetShowCheckDigit());
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetSupplement(GetSupplement());                        
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetSpacing(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementPitch()));
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetOffset(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementGap()));
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetCaption2(GetPrefix());
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetGuardDigitAdjust(GetComposite());
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetInverted(GetEnhanced());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));

                        // A missing prefix throws before any data is assigned, and the catch below
                        // applies errorBehavior.
                        if (this.GetSymbology() == BarcodeSymbology.Jan13 && !HasJanPrefix(GetLabel()))
                        {
                            throw (new BarcodeException(11000));
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.Ean99 && !HasEan99Prefix(GetLabel()))
                        {
                            throw (new BarcodeException(11000));
                        }

                        // Book and serial numbers are rewritten to EAN-13 form by the Format
                        // helpers before encoding. Other members of the family receive the label
                        // unchanged.
                        if (this.GetSymbology() == BarcodeSymbology.Isbn)
                        {
                            barcode.SetBarcodeData(FormatIsbn(GetLabel()));
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.Issn)
                        {
                            barcode.SetBarcodeData(FormatIssn(GetLabel()));
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.Ismn)
                        {
                            barcode.SetBarcodeData(FormatIsmn(GetLabel()));
                        }
                        else
                        {
                            barcode.SetBarcodeData(GetLabel());
                        }
                        ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).SetShowCaption(GetShowSupplementText());
                        // Composite variants select fallback level 1 or 2 on the encoder; the
                        // plain variants leave it at the encoder's default.
                        if (this.GetSymbology() == BarcodeSymbology.Ean13CCA)
                        {
                            ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).FallbackLevel = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.Ean13CCB)
                        {
                            ((Neodynamic.SDK.Printing.Ean13Barcode2)barcode).FallbackLevel = 2;
                        }
                        // Marks that this family can carry a supplement, for use by code that
                        // reads hasAddOn.
                        this.hasAddOn = true;
                        break;
                    // EAN-8 family. The JAN-8 prefix check throws before data is assigned, and the
                    // velocity variant is reformatted through FormatEanVelocity.
                    case BarcodeSymbology.Ean8:
                    case BarcodeSymbology.EanVelocity:
                    case BarcodeSymbology.Jan8:
                    case BarcodeSymbology.Ean8CCA:
                    case BarcodeSymbology.Ean8CCB:
                        barcode = new Ean8Barcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        ((Ean8Barcode)barcode).SetSupplement(GetSupplement());
                        ((Ean8Barcode)barcode).SetSpacing(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementPitch()));
                        ((Ean8Barcode)barcode).SetOffset(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementGap()));
                        ((Ean8Barcode)barcode).SetCaption2(GetPrefix());
                        ((Ean8Barcode)barcode).SetGuardDigitAdjust(GetComposite());
                        ((Ean8Barcode)barcode).SetInverted(GetEnhanced());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));

                        if (this.GetSymbology() == BarcodeSymbology.Jan8 && !HasJanPrefix(GetLabel()))
                        {
                            throw (new BarcodeException(11000));
                        }

                        if (this.GetSymbology() == BarcodeSymbology.EanVelocity)
                        {
                            barcode.SetBarcodeData(FormatEanVelocity(GetLabel()));
                        }
                        else
                        {
                            barcode.SetBarcodeData(GetLabel());
                        }
                        ((Ean8Barcode)barcode).SetShowCaption(GetShowSupplementText());

                        // Composite variants set addOnMode 1 or 2; the plain ones leave the
                        // encoder's default.
                        if (this.GetSymbology() == BarcodeSymbology.Ean8CCA)
                        {
                            ((Ean8Barcode)barcode).addOnMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.Ean8CCB)
                        {
                            ((Ean8Barcode)barcode).addOnMode = 2;
                        }
                        this.hasAddOn = true;
                        break;
                    // Industrial 2 of 5 uses the shared bearer-bar height and frame logic. Its
                    // data is assigned after the frame width is computed.
                    case BarcodeSymbology.Industrial2of5:
                        barcode = new EncodedBarcodeBase();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Matrix 2 of 5 follows the same pattern as Industrial 2 of 5.
                    case BarcodeSymbology.Matrix2of5:
                        barcode = new Code39CheckBarcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Interleaved 2 of 5 family. The separate if blocks below are exclusive
                    // because the symbology has exactly one value, so at most one of them replaces
                    // the default encoder.
                    case BarcodeSymbology.Interleaved2of5:
                    case BarcodeSymbology.DeutschePostLeitcode:
                    case BarcodeSymbology.DeutschePostIdentcode:
                    case BarcodeSymbology.UspsTrayLabel:
                    case BarcodeSymbology.UspsSackLabel:
                    case BarcodeSymbology.Opc:
                    case BarcodeSymbology.Itf14:
                    case BarcodeSymbology.ItalianPost25:
                    case BarcodeSymbology.Dun14Itf:
                        barcode = new Neodynamic.SDK.Printing.Interleaved2Of5Barcode2();
                        if (this.GetSymbology() == BarcodeSymbology.DeutschePostIdentcode)
                        {
                            barcode = new PostalCodeBarcode();
                        }
                        if (this.GetSymbology() == BarcodeSymbology.DeutschePostLeitcode)
                        {
                            barcode = new DeutschePostLeitcodeBarcode();
                        }
                        if (this.GetSymbology() == BarcodeSymbology.Itf14 || this.GetSymbology() == BarcodeSymbology.Dun14Itf)
                        {
                            barcode = new Itf14Barcode();
                            ((Itf14Barcode)barcode).SetStartMark(this.GetTopMark());
                            ((Itf14Barcode)barcode).SetStopMark(this.GetBottomMark());
                        }
                        if (this.GetSymbology() == BarcodeSymbology.Opc)
                        {
                            barcode = new Interleaved2Of5Barcode();
                        }
                        if (this.GetSymbology() == BarcodeSymbology.ItalianPost25)
                        {
                            barcode = new PatternBarcode();
                        }
                        // Label visibility is fixed for some members of the family. The sack and
                        // tray labels never show it, three others always do, and the rest follow
                        // showCheckDigit.
                        if (this.GetSymbology() == BarcodeSymbology.UspsSackLabel ||
                            this.GetSymbology() == BarcodeSymbology.UspsTrayLabel)
                        {
                            barcode.SetShowLabel(false);
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.DeutschePostIdentcode || 
                            this.GetSymbology() == BarcodeSymbology.DeutschePostLeitcode ||
                            this.GetSymbology() == BarcodeSymbology.Itf14)
                        {
                            barcode.SetShowLabel(true);
                        }
                        else
                        {
                            barcode.SetShowLabel(GetShowCheckDigit());
                        }
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        // Sack and tray labels must match their resource patterns. A mismatch
                        // throws after the sizes are set but before data is assigned.
                        if (this.GetSymbology() == BarcodeSymbology.UspsSackLabel && !MatchesPattern(GetLabel(), ResourceStrings2.GetString(1460789472)))
                        {
                            throw (new BarcodeException(11000));
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UspsTrayLabel && !MatchesPattern(GetLabel(), ResourceStrings2.GetString(1460789192)))
                        {
                            throw (new BarcodeException(11000));
                        }
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // MSI's checksum option is applied after SetBarcodeData; that order is kept
                    // here.
                    case BarcodeSymbology.Msi:
                        barcode = new MsiBarcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        ((MsiBarcode)barcode).SetChecksum(GetMsiChecksum());
                        break;
                    // PDF417 family. Compaction, error correction, rows, columns and compact mode
                    // are set first, then the symbology-specific overrides.
                    case BarcodeSymbology.Pdf417:
                    case BarcodeSymbology.CompactPdf417:
                    case BarcodeSymbology.MacroPdf417:
                        barcode = new Pdf417Barcode();
                        ((Pdf417Barcode)barcode).SetCompaction(GetPdf417Compaction());
                        ((Pdf417Barcode)barcode).SetErrorCorrection(GetPdf417ErrorCorrection());
                        ((Pdf417Barcode)barcode).SetMinRows(GetMinRows());
                        ((Pdf417Barcode)barcode).SetColumns(GetColumns());
                        ((Pdf417Barcode)barcode).SetCompactMode(GetCompactMode());
                        // Forces compact mode on after compactMode was applied, so the stored flag
                        // can't turn it off for this symbology.
                        if (this.GetSymbology() == BarcodeSymbology.CompactPdf417)
                        {
                            ((Pdf417Barcode)barcode).SetCompactMode(true);
                        }
                        // Only macro PDF417 gets segment index, segment count and file id here;
                        // plain and compact PDF417 skip them.
                        if (this.GetSymbology() == BarcodeSymbology.MacroPdf417)
                        {
                            ((Pdf417Barcode)barcode).SetSegmentIndex(GetSegment());
                            ((Pdf417Barcode)barcode).SetSegmentCount(GetSegments());
                            ((Pdf417Barcode)barcode).SetMacroFileId(GetMacroFileId());
                        }
                        ((Pdf417Barcode)barcode).SetRatio(GetRatio());
                        ((Pdf417Barcode)barcode).SetExtraText(GetExtraText());
                        ((Pdf417Barcode)barcode).SetLogoEnabled(GetLogoEnabled());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // MicroPDF417 always receives the segment settings, unlike plain PDF417.
                    case BarcodeSymbology.MicroPdf417:
                        barcode = new BarcodeEncoderBase();
                        ((BarcodeEncoderBase)barcode).SetMicroVersion(GetMicroPdf417Version());
                        ((BarcodeEncoderBase)barcode).SetCompaction(GetPdf417Compaction());
                        ((BarcodeEncoderBase)barcode).SetSegmentIndex(GetSegment());
                        ((BarcodeEncoderBase)barcode).SetSegmentCount(GetSegments());
                        ((BarcodeEncoderBase)barcode).SetMacroFileId(GetMacroFileId());
                        ((BarcodeEncoderBase)barcode).SetExtraText(GetExtraText());
                        ((BarcodeEncoderBase)barcode).SetLogoEnabled(GetLogoEnabled());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Height-modulated postal codes. Full and short bar heights come from
                    // textSpacing and guardHeight, and no bar height is set from leftMargin.
                    case BarcodeSymbology.Planet:
                    case BarcodeSymbology.Postnet:
                        barcode = new NumericBarcode();
                        if (this.GetSymbology() == BarcodeSymbology.Planet)
                        {
                            barcode = new DigitNameTable();
                        }
                        barcode.SetShowLabel(GetShowCheckDigit());
                        ((NumericBarcode)barcode).SetFullHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTextSpacing()));
                        ((NumericBarcode)barcode).SetShortHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetGuardHeight()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // UPC-A is built with the EAN-13 encoder class. Composite variants set
                    // supplementMode 1 or 2 after data is assigned.
                    case BarcodeSymbology.UpcA:
                    case BarcodeSymbology.UpcACCA:
                    case BarcodeSymbology.UpcACCB:
                        barcode = new Ean13Barcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        ((Ean13Barcode)barcode).SetSupplement(GetSupplement());
                        ((Ean13Barcode)barcode).SetSpacing(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementPitch()));
                        ((Ean13Barcode)barcode).SetOffset(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementGap()));
                        ((Ean13Barcode)barcode).SetCaption2(GetPrefix());
                        ((Ean13Barcode)barcode).SetGuardDigitAdjust(GetComposite());
                        ((Ean13Barcode)barcode).SetInverted(GetEnhanced());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        ((Ean13Barcode)barcode).SetShowCaption(GetShowSupplementText());
                        if (this.GetSymbology() == BarcodeSymbology.UpcACCA)
                        {
                            ((Ean13Barcode)barcode).supplementMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UpcACCB)
                        {
                            ((Ean13Barcode)barcode).supplementMode = 2;
                        }
                        this.hasAddOn = true;
                        break;
                    // UPC-E additionally takes the number system from upcEType. Composite variants
                    // set fallback level 1 or 2.
                    case BarcodeSymbology.UpcE:
                    case BarcodeSymbology.UpcECCA:
                    case BarcodeSymbology.UpcECCB:
                        barcode = new Neodynamic.SDK.Printing.UpcEBarcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetSupplement(GetSupplement());
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetSpacing(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementPitch()));
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetOffset(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetSupplementGap()));
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetCaption2(GetPrefix());
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetNumberSystem(GetUpcEType());
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetGuardDigitAdjust(GetComposite());
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetInverted(GetEnhanced());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).SetShowCaption(GetShowSupplementText());
                        if (this.GetSymbology() == BarcodeSymbology.UpcECCA)
                        {
                            ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).FallbackLevel = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UpcECCB)
                        {
                            ((Neodynamic.SDK.Printing.UpcEBarcode)barcode).FallbackLevel = 2;
                        }
                        this.hasAddOn = true;
                        break;
                    // GS1-128 family and its carrier variants. Some labels swap in their own
                    // encoder below; the rest keep AddOnCodeHelper.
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
                        barcode = new AddOnCodeHelper();
                        if (this.GetSymbology() == BarcodeSymbology.FedExGround96)
                        {
                            barcode = new LicenseKeyFormatter();
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UspsPicUccEan128 || this.GetSymbology() == BarcodeSymbology.UspsIntelligentMailPackageBarcode)
                        {
                            barcode = new PrefixedIdentifierBarcode();
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.VicsBol)
                        {
                            barcode = new VicsBolBarcode();
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.VicsScacPro)
                        {
                            barcode = new CodeFormatter();
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UspsIntelligentMailContainerBarcode)
                        {
                            barcode = new PrefixedBarcode();
                        }
                        barcode.SetShowLabel(GetShowCheckDigit());
                        // Composite variants call the public setter, so the builder's stored
                        // bearer thickness becomes 0 and stays 0 for later builds. It also raises
                        // modified if the value was not already 0.
                        if (this.GetSymbology() == BarcodeSymbology.UccEan128CCA || this.GetSymbology() == BarcodeSymbology.UccEan128CCB || this.GetSymbology() == BarcodeSymbology.UccEan128CCC ||
                            this.GetSymbology() == BarcodeSymbology.GS1128CCA || this.GetSymbology() == BarcodeSymbology.GS1128CCB || this.GetSymbology() == BarcodeSymbology.GS1128CCC)
                        {
                            SetBearerBarThickness(0);
                        }
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        // The label must match a resource pattern. Its GTIN check digit is then
                        // appended, so digits 12345 would be encoded as 123457 if the pattern
                        // accepted them.
                        if (this.GetSymbology() == BarcodeSymbology.Sscc18)
                        {
                            if (!(MatchesPattern(GetLabel(), ResourceStrings2.GetString(1460789490))))
                            {
                                throw (new BarcodeException(11000));
                            }
                            barcode.SetBarcodeData(GetLabel() + ComputeGtinCheckDigit(GetLabel()).ToString());
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.Scc14 || 
                            this.GetSymbology() == BarcodeSymbology.Ean14 ||
                            this.GetSymbology() == BarcodeSymbology.Dun14Ean)
                        {
                            // For these three, the check digit is computed over the label without
                            // its first two characters but appended to the full label. For
                            // example, "0112345" gives check 7 over "12345" and is encoded as
                            // "01123457".
                            if (!(MatchesPattern(GetLabel(), ResourceStrings2.GetString(1460789443))))
                            {
                                throw (new BarcodeException(11000));
                            }
                            barcode.SetBarcodeData(GetLabel() + ComputeGtinCheckDigit(GetLabel().Substring(2)).ToString());
                        }
                        else
                        {
                            barcode.SetBarcodeData(GetLabel());
                        }
                        // Composite levels 1 to 3 map to the CCA, CCB and CCC variants. The
                        // composite flag itself comes from enhanced. Both are set through
                        // AddOnCodeHelper casts, so every encoder chosen in this group must be
                        // usable as one.
                        if (this.GetSymbology() == BarcodeSymbology.UccEan128CCA || 
                            this.GetSymbology() == BarcodeSymbology.GS1128CCA)
                        {
                            ((AddOnCodeHelper)barcode).CompositeLevel = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UccEan128CCB ||
                            this.GetSymbology() == BarcodeSymbology.GS1128CCB)
                        {
                            ((AddOnCodeHelper)barcode).CompositeLevel = 2;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.UccEan128CCC ||
                            this.GetSymbology() == BarcodeSymbology.GS1128CCC)
                        {
                            ((AddOnCodeHelper)barcode).CompositeLevel = 3;
                        }
                        ((AddOnCodeHelper)barcode).SetComposite(GetEnhanced());
                        break;
                        
                    // Four-state postal case. Gap width, guard height and quiet space come from
                    // rowMargin, magnification and rowHeight; there are no bar height or wide
                    // ratio settings.
                    case BarcodeSymbology.UspsOneCode4CB:
                    case BarcodeSymbology.UspsIntelligentMail:
                        barcode = new SegmentedBarcode();
                        ((SegmentedBarcode)barcode).SetGapWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowMargin()));
                        ((SegmentedBarcode)barcode).SetGuardHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetMagnification()));
                        ((SegmentedBarcode)barcode).SetQuietSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowHeight()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    case BarcodeSymbology.RoyalMail:
                    case BarcodeSymbology.RoyalTpgPostKix:
                    case BarcodeSymbology.SingaporePost:
                        barcode = new WeightedChecksumBarcode();
                        ((WeightedChecksumBarcode)barcode).SetGapWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowMargin()));
                        ((WeightedChecksumBarcode)barcode).SetGuardHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetMagnification()));
                        ((WeightedChecksumBarcode)barcode).SetQuietSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowHeight()));
                        // This case always hides the label and turns the checksum off. The other
                        // two follow fourState and showCheckDigit.
                        if (this.GetSymbology() == BarcodeSymbology.RoyalTpgPostKix)
                        {
                            ((WeightedChecksumBarcode)barcode).SetChecksumEnabled(false);
                            barcode.SetShowLabel(false);
                        }
                        else
                        {
                            ((WeightedChecksumBarcode)barcode).SetChecksumEnabled(GetFourState());
                            barcode.SetShowLabel(GetShowCheckDigit());
                        }
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Same four-state size mapping as above, with no label or checksum options.
                    case BarcodeSymbology.AustraliaPost:
                        barcode = new BarcodeEncoder();
                        ((BarcodeEncoder)barcode).SetGapWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowMargin()));
                        ((BarcodeEncoder)barcode).SetGuardHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetMagnification()));
                        ((BarcodeEncoder)barcode).SetQuietSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowHeight()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // PZN uses the shared linear size settings and showCheckDigit for its label.
                    case BarcodeSymbology.Pzn:
                        barcode = new Code39Barcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // This case gets only a module width and data; no bar height or wide ratio is
                    // set here.
                    case BarcodeSymbology.NumlyNumber:
                        barcode = new GroupedCodeBarcode();
                        ((GroupedCodeBarcode)barcode).SetUsingElementTable(false);
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // QR and Swiss QR share one encoder. The margin comes from moduleWidth, the
                    // charset from qrMode, escape processing from isStacked, and the mask from
                    // qrMask.
                    case BarcodeSymbology.QRCode:
                    case BarcodeSymbology.SwissQRCode:
                        barcode = new TextBarcodeBase();
                        ((TextBarcodeBase)barcode).SetEncoding(GetQrEncoding());
                        ((TextBarcodeBase)barcode).SetVersion(GetQrVersion());
                        ((TextBarcodeBase)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((TextBarcodeBase)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((TextBarcodeBase)barcode).SetCharset(GetQrMode());
                        ((TextBarcodeBase)barcode).SetProcessEscapes(GetIsStacked());
                        ((TextBarcodeBase)barcode).SetMask(GetQrMask());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // No data is assigned in this case. The encoder is configured only from the
                    // FIM selection and the sizes.
                    case BarcodeSymbology.UspsFim:
                        barcode = new Neodynamic.SDK.Printing.FimBarcode();
                        ((Neodynamic.SDK.Printing.FimBarcode)barcode).SetFimCode(GetFimCode());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        break;
                    // Marker width comes from rows (default 10), and no data is assigned.
                    case BarcodeSymbology.UspsHorizontalBars:
                        barcode = new MarkerLayout();
                        ((MarkerLayout)barcode).SetMarkerWidth(GetRows());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        break;
                    // Telepen takes its encoding from telepenEncoding plus the shared linear
                    // sizes.
                    case BarcodeSymbology.Telepen:
                        barcode = new Neodynamic.SDK.Printing.TelepenBarcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        ((Neodynamic.SDK.Printing.TelepenBarcode)barcode).SetEncoding(GetTelepenEncoding());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Pharmacode bar and space ratios come from lowerBarRatio, zoneHeight and
                    // upperBarRatio, each converted to inches.
                    case BarcodeSymbology.Pharmacode:
                        barcode = new PharmacodeBarcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        ((PharmacodeBarcode)barcode).SetWideBarRatio(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLowerBarRatio()));
                        ((PharmacodeBarcode)barcode).SetNarrowBarRatio(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetZoneHeight()));
                        ((PharmacodeBarcode)barcode).SetSpaceRatio(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetUpperBarRatio()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Code 32 uses only the shared sizes; label visibility is not set here.
                    case BarcodeSymbology.Code32:
                        barcode = new ValidatedBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Aztec error correction comes from aztecLayers and the ECI code from
                    // maskPattern. The module size is narrowBarWidth and escape sequences follow
                    // showEdge.
                    case BarcodeSymbology.AztecCode:
                        barcode = new AztecBarcode();
                        ((AztecBarcode)barcode).SetFormat(GetAztecFormat());
                        ((AztecBarcode)barcode).SetErrorCorrection(GetAztecLayers());
                        ((AztecBarcode)barcode).SetEciCode(GetMaskPattern());
                        ((AztecBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetNarrowBarWidth()));
                        ((AztecBarcode)barcode).SetEncodingName(GetFormat());
                        ((AztecBarcode)barcode).SetEscapeSequencesEnabled(GetShowEdge());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Add-on only symbols. The digit count passed to the constructor is 2 for the
                    // two-digit symbology and 5 otherwise.
                    case BarcodeSymbology.EanUpcAddOn2:
                    case BarcodeSymbology.EanUpcAddOn5:
                        barcode = new SupplementBarcode(this.GetSymbology() == BarcodeSymbology.EanUpcAddOn2 ? 2 : 5);
                        ((SupplementBarcode)barcode).SetGuardDigitAdjust(GetComposite());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Omnidirectional and truncated DataBar. Composite variants set compositeMode
                    // 1 (CCA) or 2 (CCB), and linkage follows enhanced.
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
                        barcode = new FourStateBarcodeBase();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        if (this.GetSymbology() == BarcodeSymbology.GS1DataBar14CCA || 
                            this.GetSymbology() == BarcodeSymbology.GS1DataBarOmnidirectionalCCA ||
                            this.GetSymbology() == BarcodeSymbology.Rss14CCA ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBarTruncatedCCA || 
                            this.GetSymbology() == BarcodeSymbology.GS1DataBar14TruncatedCCA ||
                            this.GetSymbology() == BarcodeSymbology.Rss14TruncatedCCA
                            )
                        {
                            ((FourStateBarcodeBase)barcode).compositeMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.GS1DataBar14CCB ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBarOmnidirectionalCCB ||
                            this.GetSymbology() == BarcodeSymbology.Rss14CCB ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBarTruncatedCCB ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBar14TruncatedCCB ||
                            this.GetSymbology() == BarcodeSymbology.Rss14TruncatedCCB
                            )
                        {
                            ((FourStateBarcodeBase)barcode).compositeMode = 2;
                        }
                        ((FourStateBarcodeBase)barcode).SetLinkageEnabled(GetEnhanced());
                        break;
                    // Stacked DataBar gets no bar height from leftMargin, only module width and
                    // ratio.
                    case BarcodeSymbology.GS1DataBarStacked:
                    case BarcodeSymbology.GS1DataBar14Stacked:
                    case BarcodeSymbology.Rss14Stacked:
                    case BarcodeSymbology.GS1DataBarStackedCCA:
                    case BarcodeSymbology.GS1DataBar14StackedCCA:
                    case BarcodeSymbology.Rss14StackedCCA:
                    case BarcodeSymbology.GS1DataBarStackedCCB:
                    case BarcodeSymbology.GS1DataBar14StackedCCB:
                    case BarcodeSymbology.Rss14StackedCCB:
                        barcode = new FourStateBarcode();
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        if (this.GetSymbology() == BarcodeSymbology.GS1DataBarStackedCCA ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBar14StackedCCA ||
                            this.GetSymbology() == BarcodeSymbology.Rss14StackedCCA)
                        {
                            ((FourStateBarcode)barcode).compositeMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.GS1DataBarStackedCCB ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBar14StackedCCB ||
                            this.GetSymbology() == BarcodeSymbology.Rss14StackedCCB)
                        {
                            ((FourStateBarcode)barcode).compositeMode = 2;
                        }
                        ((FourStateBarcode)barcode).SetLinkageEnabled(GetEnhanced());
                        break;
                    // Stacked omnidirectional DataBar, with the same composite-mode mapping.
                    case BarcodeSymbology.GS1DataBarStackedOmnidirectional:
                    case BarcodeSymbology.GS1DataBar14StackedOmnidirectional:
                    case BarcodeSymbology.Rss14StackedOmnidirectional:
                    case BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCA:
                    case BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCA:
                    case BarcodeSymbology.Rss14StackedOmnidirectionalCCA:
                    case BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCB:
                    case BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCB:
                    case BarcodeSymbology.Rss14StackedOmnidirectionalCCB:
                        barcode = new ThirteenDigitBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        if (this.GetSymbology() == BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCA ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCA ||
                            this.GetSymbology() == BarcodeSymbology.Rss14StackedOmnidirectionalCCA)
                        {
                            ((ThirteenDigitBarcode)barcode).compositeMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCB ||
                            this.GetSymbology() == BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCB ||
                            this.GetSymbology() == BarcodeSymbology.Rss14StackedOmnidirectionalCCB)
                        {
                            ((ThirteenDigitBarcode)barcode).compositeMode = 2;
                        }
                        ((ThirteenDigitBarcode)barcode).SetLinkageEnabled(GetEnhanced());
                        break;
                    // DataBar Limited, with the same composite-mode mapping.
                    case BarcodeSymbology.GS1DataBarLimited:
                    case BarcodeSymbology.RssLimited:
                    case BarcodeSymbology.GS1DataBarLimitedCCA:
                    case BarcodeSymbology.RssLimitedCCA:
                    case BarcodeSymbology.GS1DataBarLimitedCCB:
                    case BarcodeSymbology.RssLimitedCCB:
                        barcode = new GS1DataBarLimitedBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        if (this.GetSymbology() == BarcodeSymbology.GS1DataBarLimitedCCA ||
                            this.GetSymbology() == BarcodeSymbology.RssLimitedCCA)
                        {
                            ((GS1DataBarLimitedBarcode)barcode).compositeMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.GS1DataBarLimitedCCB ||
                            this.GetSymbology() == BarcodeSymbology.RssLimitedCCB)
                        {
                            ((GS1DataBarLimitedBarcode)barcode).compositeMode = 2;
                        }
                        ((GS1DataBarLimitedBarcode)barcode).SetLinkageEnabled(GetEnhanced());
                        break;
                    // DataBar Expanded, with the same composite-mode mapping.
                    case BarcodeSymbology.GS1DataBarExpanded:
                    case BarcodeSymbology.RssExpanded:
                    case BarcodeSymbology.GS1DataBarExpandedCCA:
                    case BarcodeSymbology.RssExpandedCCA:
                    case BarcodeSymbology.GS1DataBarExpandedCCB:
                    case BarcodeSymbology.RssExpandedCCB:
                        barcode = new GS1DataBarExpandedBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        if (this.GetSymbology() == BarcodeSymbology.GS1DataBarExpandedCCA ||
                            this.GetSymbology() == BarcodeSymbology.RssExpandedCCA)
                        {
                            ((GS1DataBarExpandedBarcode)barcode).compositeMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.GS1DataBarExpandedCCB ||
                            this.GetSymbology() == BarcodeSymbology.RssExpandedCCB)
                        {
                            ((GS1DataBarExpandedBarcode)barcode).compositeMode = 2;
                        }
                        ((GS1DataBarExpandedBarcode)barcode).SetLinkageEnabled(GetEnhanced());
                        break;
                    // Expanded stacked DataBar also takes its column count from matrixSize, which
                    // the setter keeps even and between 2 and 22.
                    case BarcodeSymbology.GS1DataBarExpandedStacked:
                    case BarcodeSymbology.RssExpandedStacked:
                    case BarcodeSymbology.GS1DataBarExpandedStackedCCA:
                    case BarcodeSymbology.RssExpandedStackedCCA:
                    case BarcodeSymbology.GS1DataBarExpandedStackedCCB:
                    case BarcodeSymbology.RssExpandedStackedCCB:
                        barcode = new GS1DataBarExpandedStackedBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetBarcodeData(GetLabel());
                        ((GS1DataBarExpandedStackedBarcode)barcode).SetColumnCount(GetMatrixSize());
                        if (this.GetSymbology() == BarcodeSymbology.GS1DataBarExpandedStackedCCA ||
                            this.GetSymbology() == BarcodeSymbology.RssExpandedStackedCCA)
                        {
                            ((GS1DataBarExpandedStackedBarcode)barcode).compositeMode = 1;
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.GS1DataBarExpandedStackedCCB ||
                            this.GetSymbology() == BarcodeSymbology.RssExpandedStackedCCB)
                        {
                            ((GS1DataBarExpandedStackedBarcode)barcode).compositeMode = 2;
                        }
                        ((GS1DataBarExpandedStackedBarcode)barcode).SetLinkageEnabled(GetEnhanced());
                        break;
                    // The mode is fixed at construction. Data is assigned before the ECI and count
                    // options.
                    case BarcodeSymbology.MaxiCode:
                        barcode = new MaxiCodeBarcode((int)this.maxiCodeMode);
                        barcode.SetBarcodeData(GetLabel());
                        ((MaxiCodeBarcode)barcode).SetHasEci(GetHasEci());
                        ((MaxiCodeBarcode)barcode).SetSecondaryCount(GetSecondaryCount());
                        ((MaxiCodeBarcode)barcode).SetPrimaryCount(GetPrimaryCount());
                        // symbolOffset is copied only when flat is true, the default; otherwise
                        // the encoder keeps its own offset.
                        if (GetFlat())
                        {
                            ((MaxiCodeBarcode)barcode).symbolOffset = this.symbolOffset;
                        }
                        break;
                    // Micro QR uses microQrVersion instead of qrVersion and has no mask option.
                    case BarcodeSymbology.MicroQRCode:
                        barcode = new MicroQrCodeBarcode();
                        ((MicroQrCodeBarcode)barcode).SetEncoding(GetQrEncoding());
                        ((MicroQrCodeBarcode)barcode).SetMicroVersion(GetMicroQrVersion());
                        ((MicroQrCodeBarcode)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((MicroQrCodeBarcode)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((MicroQrCodeBarcode)barcode).SetCharset(GetQrMode());
                        ((MicroQrCodeBarcode)barcode).SetProcessEscapes(GetIsStacked());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // IATA 2 of 5 follows the shared bearer-bar and frame pattern.
                    case BarcodeSymbology.IATA2of5:
                        barcode = new Neodynamic.SDK.Printing.Iata2of5Barcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Patch code assigns data before the size settings.
                    case BarcodeSymbology.KodakPatchCode:
                        barcode = new Neodynamic.SDK.Printing.PatchCodeBarcode();
                        barcode.SetBarcodeData(GetLabel());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        break;
                    // GS1 Data Matrix adds the enhanced flag through SetExtendedMode2 to the usual
                    // Data Matrix settings.
                    case BarcodeSymbology.GS1DataMatrix:
                        barcode = new ExtendedBarcode();
                        ((ExtendedBarcode)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((ExtendedBarcode)barcode).SetFormat(GetDataMatrixFormat());
                        ((ExtendedBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((ExtendedBarcode)barcode).SetMacroColumn(GetCols());
                        ((ExtendedBarcode)barcode).SetMacroRow(GetXdim());
                        ((ExtendedBarcode)barcode).SetMacroFileId(GetTag());
                        ((ExtendedBarcode)barcode).SetTextEncodingName(GetSupplementalData());
                        ((ExtendedBarcode)barcode).SetExtendedMode2(GetEnhanced());
                        ((ExtendedBarcode)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // GS1 QR uses the QR settings, but its extended mode comes from enhanced and
                    // it has no escape-processing flag.
                    case BarcodeSymbology.GS1QRCode:
                        barcode = new Gs1Barcode();
                        ((Gs1Barcode)barcode).SetEncoding(GetQrEncoding());
                        ((Gs1Barcode)barcode).SetVersion(GetQrVersion());
                        ((Gs1Barcode)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((Gs1Barcode)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((Gs1Barcode)barcode).SetCharset(GetQrMode());
                        ((Gs1Barcode)barcode).SetExtendedMode(GetEnhanced());
                        ((Gs1Barcode)barcode).SetMask(GetQrMask());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // These two share a Data Matrix based encoder with the standard Data Matrix
                    // settings, without extended mode.
                    case BarcodeSymbology.Ppn:
                    case BarcodeSymbology.IFAsecurPharm:
                        barcode = new DataMatrixGs1Builder();
                        ((DataMatrixGs1Builder)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((DataMatrixGs1Builder)barcode).SetFormat(GetDataMatrixFormat());
                        ((DataMatrixGs1Builder)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((DataMatrixGs1Builder)barcode).SetMacroColumn(GetCols());
                        ((DataMatrixGs1Builder)barcode).SetMacroRow(GetXdim());
                        ((DataMatrixGs1Builder)barcode).SetMacroFileId(GetTag());
                        ((DataMatrixGs1Builder)barcode).SetTextEncodingName(GetSupplementalData());
                        ((DataMatrixGs1Builder)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // The label is always shown here. Data is assigned before the frame width is
                    // computed.
                    case BarcodeSymbology.DhlAwb:
                        barcode = new DhlAwbBarcode();
                        barcode.SetShowLabel(true);
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        break;
                    // HIBC LIC Data Matrix: showQuietZone feeds SetIsExtended and showHumanText
                    // controls the shown text.
                    case BarcodeSymbology.HibcLicDataMatrix:
                        barcode = new HibcLicDataMatrixBarcode();
                        ((HibcLicDataMatrixBarcode)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((HibcLicDataMatrixBarcode)barcode).SetFormat(GetDataMatrixFormat());
                        ((HibcLicDataMatrixBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((HibcLicDataMatrixBarcode)barcode).SetMacroColumn(GetCols());
                        ((HibcLicDataMatrixBarcode)barcode).SetMacroRow(GetXdim());
                        ((HibcLicDataMatrixBarcode)barcode).SetMacroFileId(GetTag());
                        ((HibcLicDataMatrixBarcode)barcode).SetTextEncodingName(GetSupplementalData());
                        ((HibcLicDataMatrixBarcode)barcode).SetExtendedMode(GetUseShortSymbol());
                        ((HibcLicDataMatrixBarcode)barcode).SetIsExtended(GetShowQuietZone());
                        ((HibcLicDataMatrixBarcode)barcode).SetShowText(GetShowHumanText());
                        ((HibcLicDataMatrixBarcode)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // HIBC LIC QR: escape processing comes from useShortSymbol rather than
                    // isStacked.
                    case BarcodeSymbology.HibcLicQRCode:
                        barcode = new EncodedBarcode2();
                        ((EncodedBarcode2)barcode).SetEncoding(GetQrEncoding());
                        ((EncodedBarcode2)barcode).SetVersion(GetQrVersion());
                        ((EncodedBarcode2)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((EncodedBarcode2)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((EncodedBarcode2)barcode).SetCharset(GetQrMode());
                        ((EncodedBarcode2)barcode).SetProcessEscapes(GetUseShortSymbol());
                        ((EncodedBarcode2)barcode).SetIsExtended(GetShowQuietZone());
                        ((EncodedBarcode2)barcode).SetShowText(GetShowHumanText());
                        ((EncodedBarcode2)barcode).SetMask(GetQrMask());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // HIBC LIC Aztec: strict input follows showQuietZone, shown text follows
                    // showHumanText.
                    case BarcodeSymbology.HibcLicAztecCode:
                        barcode = new Code39ExtendedBarcode();
                        ((Code39ExtendedBarcode)barcode).SetFormat(GetAztecFormat());
                        ((Code39ExtendedBarcode)barcode).SetErrorCorrection(GetAztecLayers());
                        ((Code39ExtendedBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetNarrowBarWidth()));
                        ((Code39ExtendedBarcode)barcode).SetEncodingName(GetFormat());
                        ((Code39ExtendedBarcode)barcode).SetEscapeSequencesEnabled(GetShowEdge());
                        ((Code39ExtendedBarcode)barcode).SetStrictInput(GetShowQuietZone());
                        ((Code39ExtendedBarcode)barcode).SetShowText(GetShowHumanText());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // HIBC PAS Data Matrix: showQuietZone controls the checksum display and
                    // showHumanText the human-readable text.
                    case BarcodeSymbology.HibcPasDataMatrix:
                        barcode = new ChecksumBarcode();
                        ((ChecksumBarcode)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((ChecksumBarcode)barcode).SetFormat(GetDataMatrixFormat());
                        ((ChecksumBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((ChecksumBarcode)barcode).SetMacroColumn(GetCols());
                        ((ChecksumBarcode)barcode).SetMacroRow(GetXdim());
                        ((ChecksumBarcode)barcode).SetMacroFileId(GetTag());
                        ((ChecksumBarcode)barcode).SetTextEncodingName(GetSupplementalData());
                        ((ChecksumBarcode)barcode).SetExtendedMode(GetUseShortSymbol());
                        ((ChecksumBarcode)barcode).SetShowChecksum(GetShowQuietZone());
                        ((ChecksumBarcode)barcode).SetHumanReadable(GetShowHumanText());
                        ((ChecksumBarcode)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // HIBC PAS QR mirrors the LIC QR case, with strict input from showQuietZone.
                    case BarcodeSymbology.HibcPasQRCode:
                        barcode = new Code39Barcode2();
                        ((Code39Barcode2)barcode).SetEncoding(GetQrEncoding());
                        ((Code39Barcode2)barcode).SetVersion(GetQrVersion());
                        ((Code39Barcode2)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((Code39Barcode2)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((Code39Barcode2)barcode).SetCharset(GetQrMode());
                        ((Code39Barcode2)barcode).SetProcessEscapes(GetUseShortSymbol());
                        ((Code39Barcode2)barcode).SetStrictInput(GetShowQuietZone());
                        ((Code39Barcode2)barcode).SetShowText(GetShowHumanText());
                        ((Code39Barcode2)barcode).SetMask(GetQrMask());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // HIBC PAS Aztec: extended mode from showQuietZone, encoded output from
                    // showHumanText.
                    case BarcodeSymbology.HibcPasAztecCode:
                        barcode = new BarcodeText2();
                        ((BarcodeText2)barcode).SetFormat(GetAztecFormat());
                        ((BarcodeText2)barcode).SetErrorCorrection(GetAztecLayers());
                        ((BarcodeText2)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetNarrowBarWidth()));
                        ((BarcodeText2)barcode).SetEncodingName(GetFormat());
                        ((BarcodeText2)barcode).SetEscapeSequencesEnabled(GetShowEdge());
                        ((BarcodeText2)barcode).SetExtendedMode(GetShowQuietZone());
                        ((BarcodeText2)barcode).SetEncodeOutput(GetShowHumanText());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // ISBT 128 Data Matrix adds the data structure from isbt128Structure.
                    case BarcodeSymbology.Isbt128DataMatrix:
                        barcode = new Isbt128Barcode();
                        ((Isbt128Barcode)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((Isbt128Barcode)barcode).SetFormat(GetDataMatrixFormat());
                        ((Isbt128Barcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((Isbt128Barcode)barcode).SetMacroColumn(GetCols());
                        ((Isbt128Barcode)barcode).SetMacroRow(GetXdim());
                        ((Isbt128Barcode)barcode).SetMacroFileId(GetTag());
                        ((Isbt128Barcode)barcode).SetTextEncodingName(GetSupplementalData());
                        ((Isbt128Barcode)barcode).SetExtendedMode(GetUseShortSymbol());
                        ((Isbt128Barcode)barcode).SetStructure(GetIsbt128Structure());
                        ((Isbt128Barcode)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // This matrix case uses the standard Data Matrix settings with extended mode
                    // from useShortSymbol.
                    case BarcodeSymbology.DeutschePostResponsePlusPostMatrix:
                        barcode = new ShiftedBarLayout();
                        ((ShiftedBarLayout)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((ShiftedBarLayout)barcode).SetFormat(GetDataMatrixFormat());
                        ((ShiftedBarLayout)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((ShiftedBarLayout)barcode).SetMacroColumn(GetCols());
                        ((ShiftedBarLayout)barcode).SetMacroRow(GetXdim());
                        ((ShiftedBarLayout)barcode).SetMacroFileId(GetTag());
                        ((ShiftedBarLayout)barcode).SetTextEncodingName(GetSupplementalData());
                        ((ShiftedBarLayout)barcode).SetExtendedMode(GetUseShortSymbol());
                        ((ShiftedBarLayout)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Han Xin: module size from pixelSize, text encoding from compositePrefix,
                    // escape sequences from hyperlink.
                    case BarcodeSymbology.HanXinCode:
                        barcode = new HanXinCode2();
                        ((HanXinCode2)barcode).SetEncodingMode(GetHanXinEncoding());
                        ((HanXinCode2)barcode).SetVersion(GetHanXinVersion());
                        ((HanXinCode2)barcode).SetErrorCorrection(GetHanXinErrorCorrection());
                        ((HanXinCode2)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetPixelSize()));
                        ((HanXinCode2)barcode).SetEncoding(GetCompositePrefix());
                        ((HanXinCode2)barcode).SetEscapeSequences(GetHyperlink());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Four-state postal case with the same gap, guard and quiet-space mapping as
                    // the others.
                    case BarcodeSymbology.JapanPost:
                        barcode = new PrefixedBarcode2();
                        ((PrefixedBarcode2)barcode).SetGapWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowMargin()));
                        ((PrefixedBarcode2)barcode).SetGuardHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetMagnification()));
                        ((PrefixedBarcode2)barcode).SetQuietSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowHeight()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // This case sets only bar height, module width and data, with no wide ratio.
                    case BarcodeSymbology.KoreaPost:
                        barcode = new CheckedDigitBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // DataLogic 2 of 5 follows the shared bearer-bar and frame pattern.
                    case BarcodeSymbology.DataLogic2of5:
                        barcode = new PlainCode39Barcode();
                        if (this.GetBearerBarStyle() != BearerBarStyle.None && this.GetBearerBarThickness() > 0.0)
                        {
                            this.hasBearerBars = true;
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), 2.0 * GetBearerBarThickness()));
                        }
                        else
                        {
                            barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        }
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        if (this.GetBearerBarStyle() == BearerBarStyle.Frame && this.GetBearerBarThickness() > 0.0)
                        {
                            this.bearerBarFrameWidth = BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBarWidth()) + BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBearerBarThickness());
                        }
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // This Data Matrix case takes only format, module size and the rectangular
                    // option.
                    case BarcodeSymbology.MailmarkCMDM:
                        barcode = new DataMatrixSymbology();
                        ((DataMatrixSymbology)barcode).SetFormat(GetDataMatrixFormat());
                        ((DataMatrixSymbology)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((DataMatrixSymbology)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Two four-state variants share one encoder; the extended flag is true only
                    // for the L variant.
                    case BarcodeSymbology.Mailmark4StateC:
                    case BarcodeSymbology.Mailmark4StateL:
                        barcode = new ExpandedBarcodeEncoder();
                        ((ExpandedBarcodeEncoder)barcode).SetGapWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowMargin()));
                        ((ExpandedBarcodeEncoder)barcode).SetGuardHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetMagnification()));
                        ((ExpandedBarcodeEncoder)barcode).SetQuietSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowHeight()));
                        ((ExpandedBarcodeEncoder)barcode).SetExtended(this.GetSymbology() == BarcodeSymbology.Mailmark4StateL);
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // DotCode takes its module size from moduleSize, and its shape options from
                    // hollow, cellColumns, cellRows, prefixLabel and enhanced.
                    case BarcodeSymbology.DotCode:
                        barcode = new DotCodeBarcode();
                        ((DotCodeBarcode)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleSize()));
                        ((DotCodeBarcode)barcode).SetHollow(GetHollow());
                        ((DotCodeBarcode)barcode).SetCellColumns(GetCellColumns());
                        ((DotCodeBarcode)barcode).SetCellRows(GetCellRows());
                        ((DotCodeBarcode)barcode).SetPrefixLabel(GetPrefixLabel());
                        ((DotCodeBarcode)barcode).SetEnhanced(GetEnhanced());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // GS1 Aztec uses the Aztec settings without ECI or escapes, and enhanced feeds
                    // SetEnabled3.
                    case BarcodeSymbology.GS1AztecCode:
                        barcode = new Gs1BarcodeBuilder();
                        ((Gs1BarcodeBuilder)barcode).SetFormat(GetAztecFormat());
                        ((Gs1BarcodeBuilder)barcode).SetErrorCorrection(GetAztecLayers());
                        ((Gs1BarcodeBuilder)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetNarrowBarWidth()));
                        ((Gs1BarcodeBuilder)barcode).SetEncodingName(GetFormat());
                        ((Gs1BarcodeBuilder)barcode).SetEnabled3(GetEnhanced());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Plessey uses the shared linear sizes and showCheckDigit for its label.
                    case BarcodeSymbology.Plessey:
                        barcode = new PlesseyBarcode();
                        barcode.SetShowLabel(GetShowCheckDigit());
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // EPC QR uses the plain QR settings unchanged.
                    case BarcodeSymbology.EPCQRCode:
                        barcode = new CompositeBarcode();
                        ((CompositeBarcode)barcode).SetEncoding(GetQrEncoding());
                        ((CompositeBarcode)barcode).SetVersion(GetQrVersion());
                        ((CompositeBarcode)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((CompositeBarcode)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((CompositeBarcode)barcode).SetCharset(GetQrMode());
                        ((CompositeBarcode)barcode).SetProcessEscapes(GetIsStacked());
                        ((CompositeBarcode)barcode).SetMask(GetQrMask());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Code 49 uses only the shared linear sizes.
                    case BarcodeSymbology.Code49:
                        barcode = new Pdf417Barcode2();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Codablock F picks one of three encoders by HIBC variant. showHumanText
                    // drives a different option on each HIBC encoder.
                    case BarcodeSymbology.CodablockF:
                    case BarcodeSymbology.HibcLicCodablockF:
                    case BarcodeSymbology.HibcPasCodablockF:
                        if (this.GetSymbology() == BarcodeSymbology.HibcLicCodablockF)
                        {
                            barcode = new BarcodeText();
                            ((BarcodeText)barcode).SetEnabled2(GetShowHumanText());
                        }
                        else if (this.GetSymbology() == BarcodeSymbology.HibcPasCodablockF)
                        {
                            barcode = new HibcPasCodablockFBarcode();
                            ((HibcPasCodablockFBarcode)barcode).SetInvertOutput(GetShowHumanText());
                        }
                        else
                        {
                            barcode = new Code128Barcode3();
                        }
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // TLC39 takes two extra widths from topPadding and bottomPadding before the
                    // shared sizes.
                    case BarcodeSymbology.Tlc39:
                        barcode = new Tlc39Barcode();
                        ((Tlc39Barcode)barcode).SetModuleWidth2(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopPadding()));
                        ((Tlc39Barcode)barcode).SetWideBarWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetBottomPadding()));
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // This case uses only the shared linear sizes.
                    case BarcodeSymbology.TriOptic:
                        barcode = new DollarDelimitedBarcode();
                        barcode.SetBarHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetLeftMargin()));
                        barcode.SetWideRatio(GetBottomMargin());
                        barcode.SetModuleWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetTopMargin()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // DIN QR uses the plain QR settings unchanged.
                    case BarcodeSymbology.DINSpecQRCode:
                        barcode = new OutlineBuilder();
                        ((OutlineBuilder)barcode).SetEncoding(GetQrEncoding());
                        ((OutlineBuilder)barcode).SetVersion(GetQrVersion());
                        ((OutlineBuilder)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((OutlineBuilder)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((OutlineBuilder)barcode).SetCharset(GetQrMode());
                        ((OutlineBuilder)barcode).SetProcessEscapes(GetIsStacked());
                        ((OutlineBuilder)barcode).SetMask(GetQrMask());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // DIN Data Matrix takes only encoding, format, module size, extended mode and
                    // the rectangular option.
                    case BarcodeSymbology.DINSpecDataMatrix:
                        barcode = new FrameElementsBuilder();
                        ((FrameElementsBuilder)barcode).SetEncoding(GetDataMatrixEncoding());
                        ((FrameElementsBuilder)barcode).SetFormat(GetDataMatrixFormat());
                        ((FrameElementsBuilder)barcode).SetModuleSize(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetWideBarWidth()));
                        ((FrameElementsBuilder)barcode).SetExtendedMode(GetUseShortSymbol());
                        ((FrameElementsBuilder)barcode).allowRectangular = GetExtended();
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Rectangular Micro QR uses rectMicroQrVersion and has no mask option.
                    case BarcodeSymbology.RectMicroQRCode:
                        barcode = new RectMicroQRCodeSymbol();
                        ((RectMicroQRCodeSymbol)barcode).SetEncoding(GetQrEncoding());
                        ((RectMicroQRCodeSymbol)barcode).SetVersion(GetRectMicroQrVersion());
                        ((RectMicroQRCodeSymbol)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((RectMicroQRCodeSymbol)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((RectMicroQRCodeSymbol)barcode).SetCharset(GetQrMode());
                        ((RectMicroQRCodeSymbol)barcode).SetProcessEscapes(GetIsStacked());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // GS1 rectangular Micro QR takes its checksum option from enhanced and has no
                    // escape processing.
                    case BarcodeSymbology.GS1RectMicroQRCode:
                        barcode = new GS1RectMicroQrCodeBarcode();
                        ((GS1RectMicroQrCodeBarcode)barcode).SetEncoding(GetQrEncoding());
                        ((GS1RectMicroQrCodeBarcode)barcode).SetVersion(GetRectMicroQrVersion());
                        ((GS1RectMicroQrCodeBarcode)barcode).SetErrorCorrection(GetQrErrorCorrection());
                        ((GS1RectMicroQrCodeBarcode)barcode).SetMargin(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetModuleWidth()));
                        ((GS1RectMicroQrCodeBarcode)barcode).SetCharset(GetQrMode());
                        ((GS1RectMicroQrCodeBarcode)barcode).SetIncludeChecksum(GetEnhanced());
                        barcode.SetBarcodeData(GetLabel());
                        break;
                    // Four-state postal case with the same gap, guard and quiet-space mapping.
                    case BarcodeSymbology.DAFT:
                        barcode = new UpperCaseBarcode();
                        ((UpperCaseBarcode)barcode).SetGapWidth(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowMargin()));
                        ((UpperCaseBarcode)barcode).SetGuardHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetMagnification()));
                        ((UpperCaseBarcode)barcode).SetQuietSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetRowHeight()));
                        barcode.SetBarcodeData(GetLabel());
                        break;
                }


                // These shared settings apply to whichever encoder the switch left in place,
                // including the fallback one. They come after the case-specific settings, so they
                // override any matching option set there.
                barcode.SetUseChecksum(this.GetShowText());
                barcode.SetEnabled(this.GetShowGuards());
                
                barcode.SetVisible(this.GetShowStartStopText());
                barcode.SetInvertBars(this.GetTextBelow());
                // quietZone is converted to inches and used as the tall height. xDimension becomes
                // the trailing space on the next line.
                barcode.SetTallHeight(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetQuietZone()));
                barcode.SetTrailingSpace(BarcodeMath.ConvertToInches(GetUnitOfMeasure(), GetXDimension()));
                
                // Layout must run before the report, caption and attributes are read, because
                // those come from the laid-out encoder.
                barcode.InitializeLayout();
                // Replaces the previous report only after layout succeeds.
                SetReport(barcode.GetLayoutOrCreate());
                this.encodedData = barcode.GetCaption();
                // Restores the attribute table that was cleared at the top of the method.
                SetParameters(barcode.GetAttributes());

            }
            catch (System.Exception ex)
            {
                // Any exception from formatting, validation, encoder setup or layout ends up here.
                // The message is always stored.
                this.errorMessage = ex.Message;
                // BlankImage swaps in an empty layout and returns normally. encodedData and
                // parameters then keep the values this failed build left: the old caption and
                // null.
                if (this.GetErrorBehavior() == BarcodeErrorBehavior.BlankImage)
                {
                    SetReport(new BarLayout());
                }
                else
                {
                    // Any other behavior rethrows, leaving the previous report in place.
                    throw ex;
                }
            }
        }
        /// <summary>
        /// True for the matrix codes, for stacked codes such as Code 16K, Code 49, Codablock F and
        /// TLC39, and for every CCA, CCB or CCC composite variant of a linear code. Everything else
        /// returns false, including the plain stacked DataBar forms without a composite suffix.
        /// </summary>
        internal static bool IsTwoDimensional(BarcodeSymbology symbologyToCheck)
        {
            bool result = false;
            switch (symbologyToCheck)
            {
                case BarcodeSymbology.Code16k:
                case BarcodeSymbology.DataMatrix:
                case BarcodeSymbology.Pdf417:
                case BarcodeSymbology.QRCode:
                case BarcodeSymbology.Semacode:
                case BarcodeSymbology.AztecCode:
                case BarcodeSymbology.CompactPdf417:
                case BarcodeSymbology.MacroPdf417:
                case BarcodeSymbology.MicroPdf417:
                case BarcodeSymbology.MaxiCode:
                case BarcodeSymbology.MicroQRCode:
                case BarcodeSymbology.GS1DataMatrix:
                case BarcodeSymbology.Ean13CCA:
                case BarcodeSymbology.Ean13CCB:
                case BarcodeSymbology.Ean8CCA:
                case BarcodeSymbology.Ean8CCB:
                case BarcodeSymbology.UpcACCA:
                case BarcodeSymbology.UpcACCB:
                case BarcodeSymbology.UpcECCA:
                case BarcodeSymbology.UpcECCB:
                case BarcodeSymbology.UccEan128CCA:
                case BarcodeSymbology.UccEan128CCB:
                case BarcodeSymbology.UccEan128CCC:
                case BarcodeSymbology.GS1128CCA:
                case BarcodeSymbology.GS1128CCB:
                case BarcodeSymbology.GS1128CCC:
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
                case BarcodeSymbology.GS1DataBarLimitedCCA:
                case BarcodeSymbology.RssLimitedCCA:
                case BarcodeSymbology.GS1DataBarLimitedCCB:
                case BarcodeSymbology.RssLimitedCCB:
                case BarcodeSymbology.GS1DataBarStackedCCA:
                case BarcodeSymbology.GS1DataBar14StackedCCA:
                case BarcodeSymbology.Rss14StackedCCA:
                case BarcodeSymbology.GS1DataBarStackedCCB:
                case BarcodeSymbology.GS1DataBar14StackedCCB:
                case BarcodeSymbology.Rss14StackedCCB:
                case BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCA:
                case BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCA:
                case BarcodeSymbology.Rss14StackedOmnidirectionalCCA:
                case BarcodeSymbology.GS1DataBarStackedOmnidirectionalCCB:
                case BarcodeSymbology.GS1DataBar14StackedOmnidirectionalCCB:
                case BarcodeSymbology.Rss14StackedOmnidirectionalCCB:
                case BarcodeSymbology.GS1DataBarExpandedCCA:
                case BarcodeSymbology.RssExpandedCCA:
                case BarcodeSymbology.GS1DataBarExpandedCCB:
                case BarcodeSymbology.RssExpandedCCB:
                case BarcodeSymbology.GS1DataBarExpandedStackedCCA:
                case BarcodeSymbology.RssExpandedStackedCCA:
                case BarcodeSymbology.GS1DataBarExpandedStackedCCB:
                case BarcodeSymbology.RssExpandedStackedCCB:
                case BarcodeSymbology.GS1QRCode:
                case BarcodeSymbology.Ppn:
                case BarcodeSymbology.IFAsecurPharm:
                case BarcodeSymbology.HibcLicDataMatrix:
                case BarcodeSymbology.HibcLicQRCode:
                case BarcodeSymbology.HibcLicAztecCode:
                case BarcodeSymbology.HibcPasDataMatrix:
                case BarcodeSymbology.HibcPasQRCode:
                case BarcodeSymbology.HibcPasAztecCode:
                case BarcodeSymbology.Isbt128DataMatrix:
                case BarcodeSymbology.DeutschePostResponsePlusPostMatrix:
                case BarcodeSymbology.HanXinCode:
                case BarcodeSymbology.MailmarkCMDM:
                case BarcodeSymbology.DotCode:
                case BarcodeSymbology.GS1AztecCode:
                case BarcodeSymbology.SwissQRCode:
                case BarcodeSymbology.EPCQRCode:
                case BarcodeSymbology.Code49:
                case BarcodeSymbology.CodablockF:
                case BarcodeSymbology.Tlc39:
                case BarcodeSymbology.HibcLicCodablockF:
                case BarcodeSymbology.HibcPasCodablockF:
                case BarcodeSymbology.DINSpecQRCode:
                case BarcodeSymbology.DINSpecDataMatrix:
                case BarcodeSymbology.RectMicroQRCode:
                case BarcodeSymbology.GS1RectMicroQRCode:
                    result = true;
                    break;
                default:
                    break;
            }

            return result;
        }
    }
}
