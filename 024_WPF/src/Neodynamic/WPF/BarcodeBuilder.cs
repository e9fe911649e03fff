/*
 * Wraps one BarcodeSettings object behind the property names the WPF control uses and turns it
 * into WPF drawings. Nearly every property is a direct pass-through to a getter and setter pair on
 * the settings, so the builder keeps no copy of its own; only the licence strings and the EAN/UPC
 * magnification factor live outside it. Drawing goes through GetBarcodeVisual, which first writes
 * magnified EAN/UPC sizes into the settings when the factor is above 0 and then asks a new
 * BarcodeRenderer for the visual. IsCodeValid and OutputSettings read back from the same settings,
 * and the Pharmacode 2D colours are packed to and from ARGB integers on the way.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;

namespace Neodynamic.WPF
{
    /// <summary>
    /// The facade the control (BarcodeProfessional) and the designer's previews talk to: each
    /// property reads and writes one setting of the engine (BarcodeSettings), under the control's
    /// property names; the drawing is made by BarcodeRenderer. Some engine setting names do not
    /// tell their use (OptionA..D, ScaleX/ScaleY, TextColor...); each is joined here to the
    /// property that the renderer and the encoders read it as.
    /// </summary>
    internal sealed class BarcodeBuilder
    {
        /// <summary>Licence owner and key, read by BarcodeSettings.Build.</summary>
        internal static string eaf = string.Empty;
        /// <summary>
        /// Backing field of LicenseKey, as eaf is of LicenseOwner.
        /// </summary>
        internal static string eag = string.Empty;

        /// <summary>
        /// Static, so a licence set once applies to every BarcodeBuilder in the process.
        /// </summary>
        public static string LicenseOwner { get { return eaf; } set { eaf = value; } }
        public static string LicenseKey { get { return eag; } set { eag = value; } }

        /// <summary>
        /// The single settings object every property forwards to; it is created with the builder
        /// and never replaced, so values persist from one drawing to the next.
        /// </summary>
        private BarcodeSettings settings = new BarcodeSettings();
        /// <summary>
        /// Kept on the builder rather than in the settings; 0 by default, which leaves the EAN/UPC
        /// sizes as the caller set them.
        /// </summary>
        private float eanUpcMagnificationFactor;

        public Symbology Symbology { get { return settings.GetSymbology(); } set { settings.SetSymbology(value); } }
        public string Code { get { return settings.GetCode(); } set { settings.SetCode(value); } }
        public bool AddChecksum { get { return settings.GetAddChecksum(); } set { settings.SetAddChecksum(value); } }
        /// <summary>
        /// AntiAlias is stored as the engine's OptionA flag.
        /// </summary>
        public bool AntiAlias { get { return settings.GetOptionA(); } set { settings.SetOptionA(value); } }
        public Brush Background { get { return settings.GetBackground(); } set { settings.SetBackground(value); } }
        public BarcodeUnit BarcodeUnit { get { return settings.GetBarcodeUnit(); } set { settings.SetBarcodeUnit(value); } }
        /// <summary>
        /// BarColor is a Color stored in the engine's TextColor setting, while the Brush of
        /// Foreground goes to its BarColor setting.
        /// </summary>
        public Color BarColor { get { return settings.GetTextColor(); } set { settings.SetTextColor(value); } }
        /// <summary>
        /// BarWidth, BarHeight, GuardBarHeight, the left and right QuietZone and (with DisplayCode
        /// on) FontSize are overwritten before each drawing while EanUpcMagnificationFactor is
        /// above 0, so values set through them then do not show.
        /// </summary>
        public double BarHeight { get { return settings.GetBarHeight(); } set { settings.SetBarHeight(value); } }
        public double BarRatio { get { return settings.GetBarRatio(); } set { settings.SetBarRatio(value); } }
        public double BarWidth { get { return settings.GetBarWidth(); } set { settings.SetBarWidth(value); } }
        public BearerBarStyle BearerBarStyle { get { return settings.GetBearerBarStyle(); } set { settings.SetBearerBarStyle(value); } }
        public double BearerBarWidth { get { return settings.GetBearerBarWidth(); } set { settings.SetBearerBarWidth(value); } }
        public CodabarStartStopChar CodabarStartChar { get { return settings.GetCodabarStartChar(); } set { settings.SetCodabarStartChar(value); } }
        public CodabarStartStopChar CodabarStopChar { get { return settings.GetCodabarStopChar(); } set { settings.SetCodabarStopChar(value); } }
        public Code128 Code128CharSet { get { return settings.GetCode128CharSet(); } set { settings.SetCode128CharSet(value); } }
        public Code16k Code16kMode { get { return settings.GetCode16kMode(); } set { settings.SetCode16kMode(value); } }
        public Alignment CodeAlignment { get { return settings.GetCodeAlignment(); } set { settings.SetCodeAlignment(value); } }
        public DataMatrixEncoding DataMatrixEncoding { get { return settings.GetDataMatrixEncoding(); } set { settings.SetDataMatrixEncoding(value); } }
        public DataMatrixFormat DataMatrixFormat { get { return settings.GetDataMatrixFormat(); } set { settings.SetDataMatrixFormat(value); } }
        public double DataMatrixModuleSize { get { return settings.GetDataMatrixModuleSize(); } set { settings.SetDataMatrixModuleSize(value); } }
        public bool DataMatrixProcessTilde { get { return settings.GetDataMatrixProcessTilde(); } set { settings.SetDataMatrixProcessTilde(value); } }
        public bool DisplayChecksum { get { return settings.GetDisplayChecksum(); } set { settings.SetDisplayChecksum(value); } }
        public bool DisplayCode { get { return settings.GetDisplayCode(); } set { settings.SetDisplayCode(value); } }
        /// <summary>
        /// The light margin indicator flag is stored as the supplement's show-text setting.
        /// </summary>
        public bool DisplayLightMarginIndicator { get { return settings.GetSupplementShowText(); } set { settings.SetSupplementShowText(value); } }
        public bool DisplayStartStopChar { get { return settings.GetDisplayStartStopChar(); } set { settings.SetDisplayStartStopChar(value); } }
        public Supplement EanUpcSupplement { get { return settings.GetSupplement(); } set { settings.SetSupplement(value); } }
        public string EanUpcSupplementCode { get { return settings.GetSupplementCode(); } set { settings.SetSupplementCode(value); } }
        public double EanUpcSupplementSeparation { get { return settings.GetSupplementSeparation(); } set { settings.SetSupplementSeparation(value); } }
        public double EanUpcSupplementTopMargin { get { return settings.GetSupplementTopMargin(); } set { settings.SetSupplementTopMargin(value); } }
        public bool Extended { get { return settings.GetExtendedCode(); } set { settings.SetExtendedCode(value); } }
        /// <summary>
        /// FitBarcodeToSize is the engine's Size setting.
        /// </summary>
        public Size FitBarcodeToSize { get { return settings.GetSize(); } set { settings.SetSize(value); } }
        public FontFamily FontFamily { get { return settings.GetFont(); } set { settings.SetFont(value); } }
        public double FontSize { get { return settings.GetFontSize(); } set { settings.SetFontSize(value); } }
        public FontStretch FontStretch { get { return settings.GetFontStretch(); } set { settings.SetFontStretch(value); } }
        public FontStyle FontStyle { get { return settings.GetFontStyle(); } set { settings.SetFontStyle(value); } }
        public FontUnit FontUnit { get { return settings.GetFontUnit(); } set { settings.SetFontUnit(value); } }
        public FontWeight FontWeight { get { return settings.GetFontWeight(); } set { settings.SetFontWeight(value); } }
        public Brush Foreground { get { return settings.GetBarColor(); } set { settings.SetBarColor(value); } }
        /// <summary>
        /// GuardBar is stored as the DisplayGuardBars flag.
        /// </summary>
        public bool GuardBar { get { return settings.GetDisplayGuardBars(); } set { settings.SetDisplayGuardBars(value); } }
        public double GuardBarHeight { get { return settings.GetGuardBarHeight(); } set { settings.SetGuardBarHeight(value); } }
        public int Pdf417Columns { get { return settings.GetPdf417Columns(); } set { settings.SetPdf417Columns(value); } }
        public Pdf417CompactionType Pdf417CompactionType { get { return settings.GetPdf417CompactionType(); } set { settings.SetPdf417CompactionType(value); } }
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel { get { return settings.GetPdf417ErrorCorrection(); } set { settings.SetPdf417ErrorCorrection(value); } }
        public int Pdf417Rows { get { return settings.GetPdf417Rows(); } set { settings.SetPdf417Rows(value); } }
        public bool Pdf417Truncated { get { return settings.GetPdf417Truncated(); } set { settings.SetPdf417Truncated(value); } }
        public string Pdf417ByteEncodingName { get { return settings.GetPdf417EncodingName(); } set { settings.SetPdf417EncodingName(value); } }
        /// <summary>
        /// The three Pharmacode values go, in order, to the space width, the wide bar width and the
        /// narrow bar width settings.
        /// </summary>
        public double PharmacodeBarsSpacing { get { return settings.GetPharmacodeSpaceWidth(); } set { settings.SetPharmacodeSpaceWidth(value); } }
        public double PharmacodeThickBarWidth { get { return settings.GetPharmacodeWideBarWidth(); } set { settings.SetPharmacodeWideBarWidth(value); } }
        public double PharmacodeThinBarWidth { get { return settings.GetPharmacodeNarrowBarWidth(); } set { settings.SetPharmacodeNarrowBarWidth(value); } }
        /// <summary>
        /// Planet and Postnet heights share the same two postal settings, so setting
        /// PlanetHeightShortBar also changes PostnetHeightShortBar, and likewise for the tall bars.
        /// </summary>
        public double PlanetHeightShortBar { get { return settings.GetPostalShortBarHeight(); } set { settings.SetPostalShortBarHeight(value); } }
        public double PlanetHeightTallBar { get { return settings.GetPostalTallBarHeight(); } set { settings.SetPostalTallBarHeight(value); } }
        public double PostnetHeightShortBar { get { return settings.GetPostalShortBarHeight(); } set { settings.SetPostalShortBarHeight(value); } }
        public double PostnetHeightTallBar { get { return settings.GetPostalTallBarHeight(); } set { settings.SetPostalTallBarHeight(value); } }
        /// <summary>
        /// Adding Postal 4-State start and stop characters is stored as the RoyalMailChecksum flag.
        /// </summary>
        public bool Postal4StateAddStartStopChar { get { return settings.GetRoyalMailChecksum(); } set { settings.SetRoyalMailChecksum(value); } }
        /// <summary>
        /// Postal 4-State spacing, tracker height and tracker width go to the general postal bar
        /// spacing, height and bar width settings.
        /// </summary>
        public double Postal4StateBarsSpacing { get { return settings.GetPostalBarSpacing(); } set { settings.SetPostalBarSpacing(value); } }
        public double Postal4StateTrackerBarHeight { get { return settings.GetPostalHeight(); } set { settings.SetPostalHeight(value); } }
        public double Postal4StateTrackerBarWidth { get { return settings.GetPostalBarWidth(); } set { settings.SetPostalBarWidth(value); } }
        public QRCodeEncoding QRCodeEncoding { get { return settings.GetQrCodeEncoding(); } set { settings.SetQrCodeEncoding(value); } }
        public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel { get { return settings.GetQrCodeErrorCorrectionLevel(); } set { settings.SetQrCodeErrorCorrectionLevel(value); } }
        public double QRCodeModuleSize { get { return settings.GetQrCodeModuleSize(); } set { settings.SetQrCodeModuleSize(value); } }
        public QRCodeVersion QRCodeVersion { get { return settings.GetQrCodeVersion(); } set { settings.SetQrCodeVersion(value); } }
        public QRCodeMask QRCodeMask { get { return settings.GetQrCodeMask(); } set { settings.SetQrCodeMask(value); } }
        public bool QRCodeProcessTilde { get { return settings.GetQrCodeProcessTilde(); } set { settings.SetQrCodeProcessTilde(value); } }
        public string QRCodeByteEncodingName { get { return settings.GetQrCodeEncodingName(); } set { settings.SetQrCodeEncodingName(value); } }
        public Thickness QuietZone { get { return settings.GetQuietZone(); } set { settings.SetQuietZone(value); } }
        public Rotate Rotate { get { return settings.GetRotation(); } set { settings.SetRotation(value); } }
        public TelepenEncoding TelepenEncoding { get { return settings.GetTelepenEncoding(); } set { settings.SetTelepenEncoding(value); } }
        public string Text { get { return settings.GetText(); } set { settings.SetText(value); } }
        public Alignment TextAlignment { get { return settings.GetTextAlignment(); } set { settings.SetTextAlignment(value); } }
        public UpcE UpcESystem { get { return settings.GetUpcESystem(); } set { settings.SetUpcESystem(value); } }
        public FIM UspsFimPattern { get { return settings.GetFim(); } set { settings.SetFim(value); } }
        /// <summary>
        /// The horizontal bars count is an int stored in the HorizontalBarsSpacing setting.
        /// </summary>
        public int UspsHorizontalBarsCount { get { return settings.GetHorizontalBarsSpacing(); } set { settings.SetHorizontalBarsSpacing(value); } }
        public int AztecCodeErrorCorrection { get { return settings.GetAztecErrorCorrection(); } set { settings.SetAztecErrorCorrection(value); } }
        public AztecCodeFormat AztecCodeFormat { get { return settings.GetAztecCodeFormat(); } set { settings.SetAztecCodeFormat(value); } }
        public double AztecCodeModuleSize { get { return settings.GetAztecModuleSize(); } set { settings.SetAztecModuleSize(value); } }
        /// <summary>
        /// The Aztec rune is kept as the user codeword setting, and Aztec tilde processing two
        /// lines below as the Fnc1 flag.
        /// </summary>
        public int AztecCodeRune { get { return settings.GetAztecUserCodeword(); } set { settings.SetAztecUserCodeword(value); } }
        public string AztecCodeByteEncodingName { get { return settings.GetAztecEncodingName(); } set { settings.SetAztecEncodingName(value); } }
        public bool AztecCodeProcessTilde { get { return settings.GetAztecFnc1(); } set { settings.SetAztecFnc1(value); } }
        /// <summary>
        /// The three Pdf417 segment properties are stored as the macro PDF417 segment count,
        /// segment index and file id.
        /// </summary>
        public int Pdf417SegmentCount { get { return settings.GetMacroPdf417SegmentCount(); } set { settings.SetMacroPdf417SegmentCount(value); } }
        public int Pdf417SegmentIndex { get { return settings.GetMacroPdf417SegmentIndex(); } set { settings.SetMacroPdf417SegmentIndex(value); } }
        public string Pdf417FileId { get { return settings.GetMacroPdf417FileId(); } set { settings.SetMacroPdf417FileId(value); } }
        public double Pdf417AspectRatio { get { return settings.GetPdf417AspectRatio(); } set { settings.SetPdf417AspectRatio(value); } }
        public MicroPdf417Version MicroPdf417Version { get { return settings.GetMicroPdf417Version(); } set { settings.SetMicroPdf417Version(value); } }
        public Isbt128DataStructure Isbt128DataStructure { get { return settings.GetIsbt128DataStructure(); } set { settings.SetIsbt128DataStructure(value); } }
        public bool HibcFormatHumanReadableText { get { return settings.GetHibcFormatText(); } set { settings.SetHibcFormatText(value); } }
        /// <summary>
        /// UseQuietZoneForText is OptionB; BarWidthAdjustment below is the BarGap setting and
        /// HumanReadableText is CustomText.
        /// </summary>
        public bool UseQuietZoneForText { get { return settings.GetOptionB(); } set { settings.SetOptionB(value); } }
        public double BarWidthAdjustment { get { return settings.GetBarGap(); } set { settings.SetBarGap(value); } }
        public string HumanReadableText { get { return settings.GetCustomText(); } set { settings.SetCustomText(value); } }
        public MicroQRCodeVersion MicroQRCodeVersion { get { return settings.GetMicroQrCodeVersion(); } set { settings.SetMicroQrCodeVersion(value); } }
        public MsiChecksum MsiChecksum { get { return settings.GetMsiChecksum(); } set { settings.SetMsiChecksum(value); } }
        /// <summary>
        /// SegmentsPerRow goes to the expanded stacked segments setting.
        /// </summary>
        public int SegmentsPerRow { get { return settings.GetExpandedStackedSegments(); } set { settings.SetExpandedStackedSegments(value); } }
        public FontFamily TextFontFamily { get { return settings.GetTextFont(); } set { settings.SetTextFont(value); } }
        public double TextFontSize { get { return settings.GetTextFontSize(); } set { settings.SetTextFontSize(value); } }
        public FontStretch TextFontStretch { get { return settings.GetTextFontStretch(); } set { settings.SetTextFontStretch(value); } }
        public FontStyle TextFontStyle { get { return settings.GetTextFontStyle(); } set { settings.SetTextFontStyle(value); } }
        public FontUnit TextFontUnit { get { return settings.GetTextFontUnit(); } set { settings.SetTextFontUnit(value); } }
        public FontWeight TextFontWeight { get { return settings.GetTextFontWeight(); } set { settings.SetTextFontWeight(value); } }
        public Brush TextForeground { get { return settings.GetTextForeground(); } set { settings.SetTextForeground(value); } }
        public MaxiCodeModes MaxiCodeMode { get { return settings.GetMaxiCodeMode(); } set { settings.SetMaxiCodeMode(value); } }
        public bool MaxiCodeProcessTilde { get { return settings.GetMaxiCodeProcessTilde(); } set { settings.SetMaxiCodeProcessTilde(value); } }
        public int MaxiCodeSymbolCount { get { return settings.GetMaxiCodeSymbolCount(); } set { settings.SetMaxiCodeSymbolCount(value); } }
        public int MaxiCodeSymbolIndex { get { return settings.GetMaxiCodeSymbolIndex(); } set { settings.SetMaxiCodeSymbolIndex(value); } }
        /// <summary>
        /// Drawing a pixel-based MaxiCode symbol is the OptionC flag.
        /// </summary>
        public bool MaxiCodeDrawPixelBasedSymbol { get { return settings.GetOptionC(); } set { settings.SetOptionC(value); } }
        public string DataMatrixByteEncodingName { get { return settings.GetDataMatrixEncodingName(); } set { settings.SetDataMatrixEncodingName(value); } }
        public string DataMatrixFileId { get { return settings.GetDataMatrixFileId(); } set { settings.SetDataMatrixFileId(value); } }
        public int DataMatrixSymbolCount { get { return settings.GetDataMatrixSymbolCount(); } set { settings.SetDataMatrixSymbolCount(value); } }
        public int DataMatrixSymbolIndex { get { return settings.GetDataMatrixSymbolIndex(); } set { settings.SetDataMatrixSymbolIndex(value); } }
        /// <summary>
        /// Including rectangular formats in auto mode is stored as the UseDmre flag.
        /// </summary>
        public bool DataMatrixIncludeRectFormatsInAutoMode { get { return settings.GetDataMatrixUseDmre(); } set { settings.SetDataMatrixUseDmre(value); } }
        /// <summary>
        /// MICR character height, widths and spacing map to the MICR bar height and the primary and
        /// secondary width strings.
        /// </summary>
        public double MICRCharHeight { get { return settings.GetMicrBarHeight(); } set { settings.SetMicrBarHeight(value); } }
        public string MICRCharWidths { get { return settings.GetMicrPrimaryWidths(); } set { settings.SetMicrPrimaryWidths(value); } }
        public string MICRCharSpacing { get { return settings.GetMicrSecondaryWidths(); } set { settings.SetMicrSecondaryWidths(value); } }
        public string CodeFormatPattern { get { return settings.GetCodeFormatPattern(); } set { settings.SetCodeFormatPattern(value); } }
        public string TextFormatPattern { get { return settings.GetTextFormatPattern(); } set { settings.SetTextFormatPattern(value); } }
        /// <summary>
        /// ISO/IEC 15434 encoding for HIBC is stored as the HibcExtended flag.
        /// </summary>
        public bool HibcUseIsoIec15434Encoding { get { return settings.GetHibcExtended(); } set { settings.SetHibcExtended(value); } }
        public string HanXinCodeByteEncodingName { get { return settings.GetHanXinEncodingName(); } set { settings.SetHanXinEncodingName(value); } }
        public HanXinCodeEncoding HanXinCodeEncoding { get { return settings.GetHanXinEncoding(); } set { settings.SetHanXinEncoding(value); } }
        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel { get { return settings.GetHanXinErrorCorrectionLevel(); } set { settings.SetHanXinErrorCorrectionLevel(value); } }
        public double HanXinCodeModuleSize { get { return settings.GetHanXinModuleSize(); } set { settings.SetHanXinModuleSize(value); } }
        public HanXinCodeVersion HanXinCodeVersion { get { return settings.GetHanXinVersion(); } set { settings.SetHanXinVersion(value); } }
        public bool HanXinCodeProcessTilde { get { return settings.GetHanXinProcessTilde(); } set { settings.SetHanXinProcessTilde(value); } }
        /// <summary>
        /// The left and right H marks are the ITF-14 start and stop marks.
        /// </summary>
        public ItfHmark Itf14LeftHMark { get { return settings.GetItf14StartHmark(); } set { settings.SetItf14StartHmark(value); } }
        public ItfHmark Itf14RightHMark { get { return settings.GetItf14StopHmark(); } set { settings.SetItf14StopHmark(value); } }
        public ErrorBehavior ErrorBehavior { get { return settings.GetErrorBehavior(); } set { settings.SetErrorBehavior(value); } }
        /// <summary>
        /// Strict GS1 validation is stored as the Gs1Mode flag.
        /// </summary>
        public bool GS1DataStrictValidation { get { return settings.GetGs1Mode(); } set { settings.SetGs1Mode(value); } }
        /// <summary>
        /// The DotCode aspect ratio string is stored in the DotCodeEncodingName setting.
        /// </summary>
        public string DotCodeAspectRatio { get { return settings.GetDotCodeEncodingName(); } set { settings.SetDotCodeEncodingName(value); } }
        public int DotCodeColumns { get { return settings.GetDotCodeColumns(); } set { settings.SetDotCodeColumns(value); } }
        public DotCodeModuleShape DotCodeModuleShape { get { return settings.GetDotCodeModuleShape(); } set { settings.SetDotCodeModuleShape(value); } }
        public double DotCodeModuleSize { get { return settings.GetDotCodeModuleSize(); } set { settings.SetDotCodeModuleSize(value); } }
        public bool DotCodeProcessTilde { get { return settings.GetDotCodeProcessTilde(); } set { settings.SetDotCodeProcessTilde(value); } }
        public int DotCodeRows { get { return settings.GetDotCodeRows(); } set { settings.SetDotCodeRows(value); } }
        /// <summary>
        /// FitProportinal is OptionD, and Width and Height are the ScaleX and ScaleY settings.
        /// </summary>
        public bool FitProportinal { get { return settings.GetOptionD(); } set { settings.SetOptionD(value); } }
        public double Width { get { return settings.GetScaleX(); } set { settings.SetScaleX(value); } }
        public double Height { get { return settings.GetScaleY(); } set { settings.SetScaleY(value); } }
        public Pharmacode2DColorFields Pharmacode2DColorFields { get { return settings.GetPharmacode2DColorFields(); } set { settings.SetPharmacode2DColorFields(value); } }
        public Pharmacode2DTriggerMark Pharmacode2DTriggerMark { get { return settings.GetPharmacode2DTriggerMark(); } set { settings.SetPharmacode2DTriggerMark(value); } }
        /// <summary>
        /// Colour fields 1 to 8 are stored as packed ARGB integers and converted with ToArgb and
        /// ToColor on every access; the conversion keeps all four channels exactly.
        /// </summary>
        public Color Pharmacode2DColorField1 { get { return ToColor(settings.GetPharmacode2DColor1()); } set { settings.SetPharmacode2DColor1(ToArgb(value)); } }
        public Color Pharmacode2DColorField2 { get { return ToColor(settings.GetPharmacode2DColor2()); } set { settings.SetPharmacode2DColor2(ToArgb(value)); } }
        public Color Pharmacode2DColorField3 { get { return ToColor(settings.GetPharmacode2DColor3()); } set { settings.SetPharmacode2DColor3(ToArgb(value)); } }
        public Color Pharmacode2DColorField4 { get { return ToColor(settings.GetPharmacode2DColor4()); } set { settings.SetPharmacode2DColor4(ToArgb(value)); } }
        public Color Pharmacode2DColorField5 { get { return ToColor(settings.GetPharmacode2DColor5()); } set { settings.SetPharmacode2DColor5(ToArgb(value)); } }
        public Color Pharmacode2DColorField6 { get { return ToColor(settings.GetPharmacode2DColor6()); } set { settings.SetPharmacode2DColor6(ToArgb(value)); } }
        public Color Pharmacode2DColorField7 { get { return ToColor(settings.GetPharmacode2DColor7()); } set { settings.SetPharmacode2DColor7(ToArgb(value)); } }
        public Color Pharmacode2DColorField8 { get { return ToColor(settings.GetPharmacode2DColor8()); } set { settings.SetPharmacode2DColor8(ToArgb(value)); } }
        /// <summary>
        /// ChannelCode is stored as the Channel Code channel count.
        /// </summary>
        public int ChannelCode { get { return settings.GetChannelCodeChannels(); } set { settings.SetChannelCodeChannels(value); } }
        public int JABCodeColors { get { return settings.GetJabCodeColorCount(); } set { settings.SetJabCodeColorCount(value); } }
        public double JABCodeModuleSize { get { return settings.GetJabCodeModuleSize(); } set { settings.SetJabCodeModuleSize(value); } }
        public int JABCodeSymbolCount { get { return settings.GetJabCodeSymbolCount(); } set { settings.SetJabCodeSymbolCount(value); } }
        /// <summary>
        /// The JAB options are numbered by setting: option 1 holds the ECC levels, option 2 the
        /// positions and option 3 the versions, which is not the property order.
        /// </summary>
        public string JABCodeSymbolEccLevel { get { return settings.GetJabCodeOption1(); } set { settings.SetJabCodeOption1(value); } }
        public string JABCodeSymbolPosition { get { return settings.GetJabCodeOption2(); } set { settings.SetJabCodeOption2(value); } }
        public string JABCodeSymbolVersion { get { return settings.GetJabCodeOption3(); } set { settings.SetJabCodeOption3(value); } }
        public bool Code11TwoDigitsChecksum { get { return settings.GetCode11CheckDigit(); } set { settings.SetCode11CheckDigit(value); } }
        /// <summary>
        /// The TLC39 MicroPDF417 bar width and row bar height are the Tlc39 module width and bar
        /// height settings.
        /// </summary>
        public double Tlc39MicroPdf417BarWidth { get { return settings.GetTlc39ModuleWidth(); } set { settings.SetTlc39ModuleWidth(value); } }
        public double Tlc39MicroPdf417RowBarHeight { get { return settings.GetTlc39BarHeight(); } set { settings.SetTlc39BarHeight(value); } }
        public RectMicroQRCodeVersion RectMicroQRCodeVersion { get { return settings.GetRectMicroQrCodeVersion(); } set { settings.SetRectMicroQrCodeVersion(value); } }
        public UltracodeErrorCorrection UltracodeErrorCorrection { get { return settings.GetUltracodeErrorCorrection(); } set { settings.SetUltracodeErrorCorrection(value); } }
        public double UltracodeModuleSize { get { return settings.GetUltracodeModuleSize(); } set { settings.SetUltracodeModuleSize(value); } }
        public ArtModuleShape ArtModuleShape { get { return settings.GetArtModuleShape(); } set { settings.SetArtModuleShape(value); } }
        public ArtFinderShape ArtFinderShape { get { return settings.GetArtFinderShape(); } set { settings.SetArtFinderShape(value); } }

        /// <summary>Disabled at 0; above 0 it sets the EAN/UPC sizes before each drawing.</summary>
        public float EanUpcMagnificationFactor { get { return eanUpcMagnificationFactor; } set { eanUpcMagnificationFactor = value; } }

        /// <summary>The settings (rows, columns, version...) of the last symbol built.</summary>
        public Hashtable OutputSettings { get { return settings.GetProperties(); } }

        /// <summary>Builds the symbol with exceptions on: false when the code cannot be encoded.</summary>
        public bool IsCodeValid { get { return settings.TryBuild(); } }

        /// <summary>
        /// Renders anew on each call (with any magnification applied first) and returns the
        /// visual's drawing group.
        /// </summary>
        public DrawingGroup GetBarcodeDrawing()
        {
            return GetBarcodeVisual().Drawing;
        }

        internal DrawingVisual GetBarcodeVisual()
        {
            // The factor is applied before every drawing. ApplyMagnification derives each size
            // from fixed millimetre constants rather than from the current values, so repeated
            // drawings do not compound it.
            if (eanUpcMagnificationFactor > 0f)
                ApplyMagnification();
            // A new renderer per call reads the settings as they stand at this moment.
            return new BarcodeRenderer(settings).RenderVisual();
        }

        /// <summary>
        /// EAN/UPC sizes for the magnification factor (as the other products of the family do):
        /// bar width 0.33 mm, bar height 25.91 mm (21.3 mm for the EAN-8 family), guard bars 5
        /// modules taller, 11-module quiet zones and an 8 pt font, each times the factor.
        /// </summary>
        private void ApplyMagnification()
        {
            Symbology symbology = Symbology;
            double heightInMm = 25.91;
            // The EAN-8 family (EAN-8, its CC-A and CC-B composites and JAN-8) and EanVelocity get
            // the shorter 21.3 mm height.
            if (symbology == Symbology.Ean8 || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB || symbology == Symbology.Jan8 || symbology == Symbology.EanVelocity)
                heightInMm = 21.3;

            // Both millimetre constants are converted into the builder's current BarcodeUnit
            // before scaling, so the results follow whatever unit is set at drawing time.
            double module = UnitConverter.ConvertUnit(BarcodeUnit.Millimeter, 0.33, BarcodeUnit);
            double barHeight = UnitConverter.ConvertUnit(BarcodeUnit.Millimeter, heightInMm, BarcodeUnit);
            // Worked in millimetres with factor 2: quiet zone 0.33 × 11 × 2 = 7.26, bar width
            // 0.66, bar height 51.82, guard bars (25.91 + 1.65) × 2 = 55.12.
            double quietZone = module * 11.0 * eanUpcMagnificationFactor;

            BarWidth = module * eanUpcMagnificationFactor;
            BarHeight = barHeight * eanUpcMagnificationFactor;
            GuardBarHeight = (barHeight + 5.0 * module) * eanUpcMagnificationFactor;
            // Only the left and right quiet zones change; top and bottom keep their current
            // values.
            QuietZone = new Thickness(quietZone, QuietZone.Top, quietZone, QuietZone.Bottom);
            // The font size is left untouched when the code text is hidden.
            if (DisplayCode)
                FontSize = 8 * eanUpcMagnificationFactor;
        }

        /// <summary>
        /// Takes one byte per channel from the packed value, so 0xFF336699 gives A 255, R 0x33, G
        /// 0x66, B 0x99; the byte casts drop the higher bits even when the int is negative.
        /// </summary>
        private static Color ToColor(int argb)
        {
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        private static int ToArgb(Color color)
        {
            // Packs A into the top byte, so an alpha of 128 or more makes the int negative, which
            // ToColor reads back unchanged.
            return (color.A << 24) | (color.R << 16) | (color.G << 8) | color.B;
        }
    }
}
