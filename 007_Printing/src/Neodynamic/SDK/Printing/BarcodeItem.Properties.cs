/*
 * Declares the barcode item's settings as auto-properties whose initializers are the item's
 * defaults, together with the members that measure, copy and emit the item. GetAutoSize renders
 * the item once at a chosen resolution and converts the bitmap's pixel size into the item's unit.
 * It can also write that size back to Width and Height. PrintAsResidentElementIsSupported decides
 * from Symbology alone whether the printer can draw the code natively. Clone and UpdateFrom
 * delegate to ItemXml, and the printer-command overrides delegate to ItemCommands.
 * BarcodeGenerator supplies the shared string defaults for encoding names, file IDs and the
 * supplement code.
 */
using System;
using System.ComponentModel;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Property declarations of the barcode item (its XML, render and command code sit in
    /// BarcodeItem.cs/.XmlReading.cs/.Rendering.cs). Defaults are the values WriteToXml leaves out.
    /// </summary>
    public partial class BarcodeItem
    {
        /// <summary>
        /// Leaves every property at its initializer, e.g. Width 1, Height 0.5 and Code empty;
        /// Symbology has no initializer, so it starts at the enum's zero value.
        /// </summary>
        public BarcodeItem() { }

        /// <summary>
        /// Backing store of Code; it starts empty, and the Code setter turns null into an empty
        /// string before storing it.
        /// </summary>
        internal string __code = "";
        /// <summary>Runtime code an expression gives the item in place of Code (empty when unused).</summary>
        internal string RuntimeCode = "";

        /// <summary>Content size (in the item's unit) measured for auto sizing, before the border is added.</summary>
        internal double contentWidth, contentHeight;

        /// <summary>
        /// Read-only alias that returns Symbology; changes have to go through Symbology itself.
        /// </summary>
        internal BarcodeSymbology barcodeSymbology { get { return Symbology; } }

        /// <summary>
        /// Size the barcode needs at the dpi (in the item's unit); with applyToItem the item takes it.
        /// </summary>
        public Tuple<double, double> GetAutoSize(double dpi, bool applyToItem)
        {
            // The item's Dpi is saved because rendering reads it; the measurement runs at the
            // requested resolution, and the old value is put back afterwards.
            double oldDpi = Dpi;
            // A dpi of zero or below keeps the current Dpi, e.g. GetAutoSize(0, false) measures at
            // whatever Dpi the item already has.
            if (dpi > 0) Dpi = dpi;
            Tuple<double, double> size;
            // The bitmap is needed only for its pixel dimensions, so the using block disposes it
            // as soon as they are read; a null result means rendering failed, and its reason is
            // raised as a plain Exception.
            using (SkiaSharp.SKBitmap b = BarcodeItemRenderer.Render(this, null))
            {
                if (b == null) throw new Exception(BarcodeItemRenderer.LastErrorMessage);
                // Both pixel sizes are converted while Dpi still holds the rendering resolution,
                // so the units match the bitmap; a bitmap rendered at 300 dpi is converted at 300,
                // not at the value restored below.
                size = Tuple.Create(UnitConversion.DotsToUnit(b.Width, UnitType, Dpi), UnitConversion.DotsToUnit(b.Height, UnitType, Dpi));
            }
            // The restore must come after the conversion above.
            Dpi = oldDpi;
            // With applyToItem false, Width and Height stay as they were; the measured pair is
            // returned in both cases.
            if (applyToItem) { Width = size.Item1; Height = size.Item2; }
            return size;
        }

        /// <summary>Whether the printer can draw the symbology itself (resident barcode command); reason says why not.</summary>
        public bool PrintAsResidentElementIsSupported(out string reason)
        {
            // Cleared first so that the true path returns an empty reason.
            reason = string.Empty;
            // Depends on Symbology only, so PrintAsResidentElement and the other settings are not
            // read. Exactly the twelve symbologies listed return true, e.g. QRCode gives true with
            // an empty reason.
            switch (Symbology)
            {
                case BarcodeSymbology.Code128: case BarcodeSymbology.Code39: case BarcodeSymbology.Code93: case BarcodeSymbology.Ean13:
                case BarcodeSymbology.Ean8: case BarcodeSymbology.UpcA: case BarcodeSymbology.UpcE: case BarcodeSymbology.Interleaved2of5:
                case BarcodeSymbology.QRCode: case BarcodeSymbology.DataMatrix: case BarcodeSymbology.Pdf417: case BarcodeSymbology.Codabar:
                    return true;
            }
            // Every other symbology returns false, with the reason set to its enum name.
            reason = Symbology.ToString();
            return false;
        }

        /// <summary>Element name of the item in XML templates.</summary>
        internal string XmlNodeName { get { return XmlElementName(); } }

        /// <summary>
        /// The Category attributes group these properties under one heading in property-grid
        /// editors; Font and TextFont each get their own new Font with the same name and size.
        /// </summary>
        [Category("Barcode Settings")] public Font Font { get; set; } = new Font("NativePrinterFontA", 10);
        [Category("Barcode Settings")] public Font TextFont { get; set; } = new Font("NativePrinterFontA", 10);
        [Category("Barcode Settings")] public FrameThickness BarcodePadding { get; set; } = new FrameThickness();
        [Category("Barcode Settings")] public FrameThickness BorderThickness { get; set; } = new FrameThickness();
        /// <summary>
        /// QuietZone is the only frame whose default is not the parameterless FrameThickness that
        /// BarcodePadding and BorderThickness start from.
        /// </summary>
        [Category("Barcode Settings")] public FrameThickness QuietZone { get; set; } = new FrameThickness(0.1, 0, 0.1, 0.02);
        [Category("Barcode Settings")] public RectangleCornerRadius CornerRadius { get; set; } = new RectangleCornerRadius();

        /// <summary>
        /// The new item is filled by ItemXml.Copy, and RuntimeCode is assigned afterwards so the
        /// clone also carries the current runtime code.
        /// </summary>
        public override Item Clone() { BarcodeItem b = new BarcodeItem(); ItemXml.Copy(this, b); b.RuntimeCode = RuntimeCode; return b; }

        /// <summary>
        /// Copies from the given item into this one; unlike Clone, it does not set RuntimeCode.
        /// </summary>
        public override void UpdateFrom(Item item) { ItemXml.Copy(item, this); }

        /// <summary>
        /// The ZPL, EPL and Fingerprint outputs each come from the matching ItemCommands builder,
        /// which is given this item.
        /// </summary>
        internal override byte[] GetZplCommands() { return ItemCommands.GraphicZpl(this); }

        internal override byte[] GetEplCommands() { return ItemCommands.GraphicEpl(this); }

        internal override byte[] FingerPrintCommandBytes() { return ItemCommands.GraphicFingerprint(this); }

        /// <summary>
        /// Code is assigned last through its setter, so a null code becomes empty and the change
        /// notification fires after position, size and Symbology are already set.
        /// </summary>
        public BarcodeItem(double x, double y, double width, double height, BarcodeSymbology symbology, string code)
        {
            X = x; Y = y; Width = width; Height = height; Symbology = symbology; Code = code;
        }

        [Category("Barcode Settings")] public bool AddChecksum { get; set; }
        [Category("Barcode Settings")] public string ArtBarImagePattern { get; set; } = "";
        [Category("Barcode Settings")] public ArtFinderShape ArtFinderShape { get; set; } = ArtFinderShape.Default;
        [Category("Barcode Settings")] public int ArtLogoImageOpacity { get; set; } = 100;
        [Category("Barcode Settings")] public int ArtLogoImagePercentage { get; set; } = 20;
        [Category("Barcode Settings")] public LogoPosition ArtLogoImagePosition { get; set; } = LogoPosition.Default;
        [Category("Barcode Settings")] public string ArtLogoImage { get; set; } = "";
        [Category("Barcode Settings")] public ArtModuleShape ArtModuleShape { get; set; } = ArtModuleShape.Default;
        /// <summary>
        /// The five byte-encoding names (Aztec Code, Data Matrix, Han Xin Code, PDF417, QR Code)
        /// all start from the same BarcodeGenerator constant, so changing that constant changes all
        /// five defaults.
        /// </summary>
        [Category("Barcode Settings")] public string AztecCodeByteEncodingName { get; set; } = BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME;
        [Category("Barcode Settings")] public int AztecCodeErrorCorrection { get; set; } = 23;
        [Category("Barcode Settings")] public AztecCodeFormat AztecCodeFormat { get; set; } = AztecCodeFormat.Auto;
        [Category("Barcode Settings")] public double AztecCodeModuleSize { get; set; } = 0.0417;
        [Category("Barcode Settings")] public bool AztecCodeProcessTilde { get; set; }
        [Category("Barcode Settings")] public int AztecCodeRune { get; set; } = -1;
        /// <summary>
        /// Each color and its hex string are separate auto-properties, so setting BackColor leaves
        /// BackColorHex as it was, and the same holds for the other color pairs.
        /// </summary>
        [Category("Barcode Settings")] public string BackColorHex { get; set; } = "";
        [Category("Barcode Settings")] public Color BackColor { get; set; } = Color.White;
        [Category("Barcode Settings")] public string BarColorHex { get; set; } = "";
        [Category("Barcode Settings")] public Color BarColor { get; set; } = Color.Black;
        [Category("Barcode Settings")] public double BarHeight { get; set; } = 0.5;
        [Category("Barcode Settings")] public double BarRatio { get; set; } = 2d;
        [Category("Barcode Settings")] public double BarWidthAdjustment { get; set; }
        [Category("Barcode Settings")] public double BarWidth { get; set; } = 0.0104;
        [Category("Barcode Settings")] public BarcodeAlignment BarcodeAlignment { get; set; } = BarcodeAlignment.TopLeft;
        [Category("Barcode Settings")] public BearerBarStyle BearerBarStyle { get; set; } = BearerBarStyle.None;
        [Category("Barcode Settings")] public double BearerBarThickness { get; set; } = 0.05;
        [Category("Barcode Settings")] public string BorderColorHex { get; set; } = "";
        [Category("Barcode Settings")] public Color BorderColor { get; set; } = Color.Black;
        [Category("Barcode Settings")] public CodabarStartStopChar CodabarStartChar { get; set; } = CodabarStartStopChar.A;
        [Category("Barcode Settings")] public CodabarStartStopChar CodabarStopChar { get; set; } = CodabarStartStopChar.A;
        [Category("Barcode Settings")] public bool Code11TwoDigitsChecksum { get; set; }
        [Category("Barcode Settings")] public Code128 Code128CharSet { get; set; } = Code128.Auto;
        [Category("Barcode Settings")] public Code16k Code16kMode { get; set; } = Code16k.Mode1;
        [Category("Barcode Settings")] public bool Code39FullAsciiMode { get; set; } = true;
        [Category("Barcode Settings")] public bool Code93FullAsciiMode { get; set; } = true;
        [Category("Barcode Settings")] public BarcodeTextAlignment CodeAlignment { get; set; } = BarcodeTextAlignment.BelowCenter;
        [Category("Barcode Settings")] public CodeEncoding CodeEncoding { get; set; } = CodeEncoding.Auto;
        [Category("Barcode Settings")] public string CodeFormatPattern { get; set; } = "";
        /// <summary>
        /// The only property here that normalizes its value and raises OnPropertyChanged; the
        /// notification fires on every assignment, even when the value is unchanged, and null is
        /// stored as an empty string.
        /// </summary>
        [Category("Barcode Settings")] public string Code { get { return __code; } set { __code = value ?? ""; OnPropertyChanged(this, "Code"); } }
        [Category("Barcode Settings")] public int CounterStep { get; set; }
        [Category("Barcode Settings")] public bool CounterUseLeadingZeros { get; set; }
        [Category("Barcode Settings")] public string DataMatrixByteEncodingName { get; set; } = BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME;
        [Category("Barcode Settings")] public DataMatrixEncoding DataMatrixEncoding { get; set; } = DataMatrixEncoding.Automatic;
        [Category("Barcode Settings")] public string DataMatrixFileId { get; set; } = BarcodeGenerator.DEFAULT_FILEID;
        [Category("Barcode Settings")] public DataMatrixFormat DataMatrixFormat { get; set; } = DataMatrixFormat.Automatic;
        [Category("Barcode Settings")] public bool DataMatrixIncludeRectFormatsInAutoMode { get; set; }
        [Category("Barcode Settings")] public double DataMatrixModuleSize { get; set; } = 0.0417;
        [Category("Barcode Settings")] public bool DataMatrixProcessTilde { get; set; }
        /// <summary>
        /// DataMatrixSymbolCount and DataMatrixSymbolIndex both start at 1, as do
        /// MaxiCodeSymbolCount and MaxiCodeSymbolIndex.
        /// </summary>
        [Category("Barcode Settings")] public int DataMatrixSymbolCount { get; set; } = 1;
        [Category("Barcode Settings")] public int DataMatrixSymbolIndex { get; set; } = 1;
        [Category("Barcode Settings")] public bool DisplayChecksum { get; set; } = true;
        [Category("Barcode Settings")] public bool DisplayCode { get; set; } = true;
        [Category("Barcode Settings")] public bool DisplayStartStopChar { get; set; } = true;
        [Category("Barcode Settings")] public string DotCodeAspectRatio { get; set; } = "";
        [Category("Barcode Settings")] public int DotCodeColumns { get; set; }
        [Category("Barcode Settings")] public DotCodeModuleShape DotCodeModuleShape { get; set; } = DotCodeModuleShape.BlackModules;
        [Category("Barcode Settings")] public double DotCodeModuleSize { get; set; } = 0.0417;
        [Category("Barcode Settings")] public bool DotCodeProcessTilde { get; set; }
        [Category("Barcode Settings")] public int DotCodeRows { get; set; }
        [Category("Barcode Settings")] public bool EanUpcDisplayLightMarginIndicator { get; set; }
        [Category("Barcode Settings")] public double EanUpcGuardBarHeight { get; set; } = 0.55;
        [Category("Barcode Settings")] public bool EanUpcGuardBar { get; set; } = true;
        /// <summary>
        /// A float with no initializer, so it starts at 0, unlike the double sizes around it.
        /// </summary>
        [Category("Barcode Settings")] public float EanUpcMagnificationFactor { get; set; }
        [Category("Barcode Settings")] public string EanUpcSupplementCode { get; set; } = BarcodeGenerator.DEFAULT_EXTENSION_CODE;
        [Category("Barcode Settings")] public double EanUpcSupplementSeparation { get; set; } = 0.15;
        [Category("Barcode Settings")] public double EanUpcSupplementTopMargin { get; set; } = 0.15;
        [Category("Barcode Settings")] public Supplement EanUpcSupplement { get; set; } = Supplement.None;
        [Category("Barcode Settings")] public BarcodeErrorBehavior ErrorBehavior { get; set; } = BarcodeErrorBehavior.RenderError;
        [Category("Barcode Settings")] public string ForeColorHex { get; set; } = "";
        [Category("Barcode Settings")] public Color ForeColor { get; set; } = Color.Black;
        [Category("Barcode Settings")] public bool GS1DataStrictValidation { get; set; }
        [Category("Barcode Settings")] public string HanXinCodeByteEncodingName { get; set; } = BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME;
        [Category("Barcode Settings")] public HanXinCodeEncoding HanXinCodeEncoding { get; set; } = HanXinCodeEncoding.Automatic;
        [Category("Barcode Settings")] public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel { get; set; } = HanXinCodeErrorCorrectionLevel.Level1;
        [Category("Barcode Settings")] public double HanXinCodeModuleSize { get; set; } = 0.0417;
        [Category("Barcode Settings")] public bool HanXinCodeProcessTilde { get; set; }
        [Category("Barcode Settings")] public HanXinCodeVersion HanXinCodeVersion { get; set; } = HanXinCodeVersion.Automatic;
        [Category("Barcode Settings")] public double Height { get; set; } = 0.5;
        [Category("Barcode Settings")] public bool HibcFormatHumanReadableText { get; set; } = true;
        [Category("Barcode Settings")] public bool HibcUseIsoIec15434Encoding { get; set; }
        [Category("Barcode Settings")] public bool HideIfEmpty { get; set; }
        [Category("Barcode Settings")] public string HumanReadableText { get; set; } = "";
        [Category("Barcode Settings")] public Isbt128DataStructure Isbt128DataStructure { get; set; } = Isbt128DataStructure.None;
        [Category("Barcode Settings")] public ItfHmark Itf14LeftHMark { get; set; } = ItfHmark.Portrait;
        [Category("Barcode Settings")] public ItfHmark Itf14RightHMark { get; set; } = ItfHmark.Portrait;
        [Category("Barcode Settings")] public string MaskIncrement { get; set; } = "";
        [Category("Barcode Settings")] public string Mask { get; set; } = "";
        [Category("Barcode Settings")] public bool MaxiCodeDrawPixelBasedSymbol { get; set; }
        [Category("Barcode Settings")] public MaxiCodeModes MaxiCodeMode { get; set; } = MaxiCodeModes.Mode4;
        [Category("Barcode Settings")] public bool MaxiCodeProcessTilde { get; set; }
        [Category("Barcode Settings")] public int MaxiCodeSymbolCount { get; set; } = 1;
        [Category("Barcode Settings")] public int MaxiCodeSymbolIndex { get; set; } = 1;
        [Category("Barcode Settings")] public MicroPdf417Version MicroPdf417Version { get; set; } = MicroPdf417Version.Auto;
        [Category("Barcode Settings")] public MicroQRCodeVersion MicroQRCodeVersion { get; set; } = MicroQRCodeVersion.Auto;
        [Category("Barcode Settings")] public MsiChecksum MsiChecksum { get; set; } = MsiChecksum.Mod10;
        [Category("Barcode Settings")] public double Pdf417AspectRatio { get; set; }
        [Category("Barcode Settings")] public string Pdf417ByteEncodingName { get; set; } = BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME;
        [Category("Barcode Settings")] public int Pdf417Columns { get; set; }
        [Category("Barcode Settings")] public Pdf417CompactionType Pdf417CompactionType { get; set; } = Pdf417CompactionType.Automatic;
        [Category("Barcode Settings")] public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel { get; set; } = Pdf417ErrorCorrection.Level2;
        [Category("Barcode Settings")] public string Pdf417FileId { get; set; } = BarcodeGenerator.DEFAULT_FILEID;
        [Category("Barcode Settings")] public bool Pdf417ProcessTilde { get; set; }
        [Category("Barcode Settings")] public int Pdf417Rows { get; set; }
        /// <summary>
        /// Pdf417SegmentCount and Pdf417SegmentIndex start at 0, unlike the Data Matrix and
        /// MaxiCode count and index pairs, which start at 1.
        /// </summary>
        [Category("Barcode Settings")] public int Pdf417SegmentCount { get; set; }
        [Category("Barcode Settings")] public int Pdf417SegmentIndex { get; set; }
        [Category("Barcode Settings")] public bool Pdf417Truncated { get; set; }
        [Category("Barcode Settings")] public double PharmacodeBarsSpacing { get; set; } = 0.0417;
        [Category("Barcode Settings")] public double PharmacodeThickBarWidth { get; set; } = 0.0625;
        [Category("Barcode Settings")] public double PharmacodeThinBarWidth { get; set; } = 0.0208;
        [Category("Barcode Settings")] public double PlanetHeightShortBar { get; set; } = 0.1;
        [Category("Barcode Settings")] public double PlanetHeightTallBar { get; set; } = 0.2;
        [Category("Barcode Settings")] public bool Postal4StateAddStartStopChar { get; set; } = true;
        [Category("Barcode Settings")] public double Postal4StateBarsSpacing { get; set; } = 0.0313;
        [Category("Barcode Settings")] public double Postal4StateTrackerBarHeight { get; set; } = 0.08;
        [Category("Barcode Settings")] public double Postal4StateTrackerBarWidth { get; set; } = 0.0208;
        [Category("Barcode Settings")] public double PostnetHeightShortBar { get; set; } = 0.1;
        [Category("Barcode Settings")] public double PostnetHeightTallBar { get; set; } = 0.2;
        /// <summary>
        /// PrintAsResidentElementIsSupported does not read this flag, so setting it to true does
        /// not change that method's answer.
        /// </summary>
        [Category("Barcode Settings")] public bool PrintAsResidentElement { get; set; }
        [Category("Barcode Settings")] public string QRCodeByteEncodingName { get; set; } = BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME;
        [Category("Barcode Settings")] public QRCodeEncoding QRCodeEncoding { get; set; } = QRCodeEncoding.Automatic;
        [Category("Barcode Settings")] public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel { get; set; } = QRCodeErrorCorrectionLevel.M;
        [Category("Barcode Settings")] public QRCodeMask QRCodeMask { get; set; } = QRCodeMask.Auto;
        [Category("Barcode Settings")] public double QRCodeModuleSize { get; set; } = 0.0417;
        [Category("Barcode Settings")] public bool QRCodeProcessTilde { get; set; }
        [Category("Barcode Settings")] public QRCodeVersion QRCodeVersion { get; set; } = QRCodeVersion.Automatic;
        [Category("Barcode Settings")] public RectMicroQRCodeVersion RectMicroQRCodeVersion { get; set; } = RectMicroQRCodeVersion.Auto;
        [Category("Barcode Settings")] public bool RightToLeft { get; set; }
        /// <summary>
        /// Overrides the base item's rotation with an auto-property, which has its own backing
        /// field and starts at 0.
        /// </summary>
        [Category("Barcode Settings")] public override int RotationAngle { get; set; }
        [Category("Barcode Settings")] public int SegmentsPerRow { get; set; } = 4;
        [Category("Barcode Settings")] public BarcodeSizing Sizing { get; set; } = BarcodeSizing.FitSmallSide;
        /// <summary>
        /// With no initializer, a new item starts at the enum's zero value, and that value alone
        /// decides PrintAsResidentElementIsSupported.
        /// </summary>
        [Category("Barcode Settings")] public BarcodeSymbology Symbology { get; set; }
        [Category("Barcode Settings")] public TelepenEncoding TelepenEncoding { get; set; } = TelepenEncoding.Ascii;
        [Category("Barcode Settings")] public BarcodeTextAlignment TextAlignment { get; set; } = BarcodeTextAlignment.Left;
        [Category("Barcode Settings")] public string TextForeColorHex { get; set; } = "";
        [Category("Barcode Settings")] public Color TextForeColor { get; set; } = Color.Black;
        [Category("Barcode Settings")] public string TextFormatPattern { get; set; } = "";
        [Category("Barcode Settings")] public string Text { get; set; } = "";
        /// <summary>
        /// Written at full precision, so it differs slightly from BarWidth's rounded default of
        /// 0.0104.
        /// </summary>
        [Category("Barcode Settings")] public double Tlc39MicroPdf417BarWidth { get; set; } = 0.010416666666666666;
        [Category("Barcode Settings")] public double Tlc39MicroPdf417RowBarHeight { get; set; } = 0.03125;
        [Category("Barcode Settings")] public UpcE UpcESystem { get; set; } = UpcE.System0;
        [Category("Barcode Settings")] public bool UseQuietZoneForText { get; set; }
        [Category("Barcode Settings")] public FIM UspsFimPattern { get; set; } = FIM.A;
        [Category("Barcode Settings")] public int UspsHorizontalBarsCount { get; set; } = 10;
        /// <summary>
        /// Width and Height are the pair that GetAutoSize overwrites when applyToItem is true.
        /// </summary>
        [Category("Barcode Settings")] public double Width { get; set; } = 1d;
    }

    /// <summary>Default values the barcode item's XML writer compares against.</summary>
    internal static class BarcodeGenerator
    {
        /// <summary>
        /// ISO-8859-1 is a standard single-byte character encoding name; this constant initializes
        /// the five byte-encoding name properties above.
        /// </summary>
        internal const string DEFAULT_BYTE_ENCODING_NAME = "ISO-8859-1";
        /// <summary>
        /// Initial value of both DataMatrixFileId and Pdf417FileId.
        /// </summary>
        internal const string DEFAULT_FILEID = "000";
        /// <summary>
        /// Initial value of EanUpcSupplementCode, even though EanUpcSupplement starts as None.
        /// </summary>
        internal const string DEFAULT_EXTENSION_CODE = "0";
    }
}
