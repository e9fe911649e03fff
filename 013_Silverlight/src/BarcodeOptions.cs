/*
 * Stores the options for one barcode, checks its data and turns them into a bar layout.
 * BuildBarcode first calls LoadFontResources, then picks an encoder class by Symbology and copies
 * the options into it, converting lengths with Utilities.ConvertBarcodeUnit and Unit(). It then
 * runs the encoder's BuildBarcode and keeps the resulting layout in Drawing and its display text
 * in encodedText. ValidateData checks Data() against rules for each symbology without building
 * anything, and the static helpers compute check digits and reshape ISBN, ISSN, ISMN and EAN
 * Velocity values into EAN bodies. A new encoder is created on every build and reads only the
 * values stored at that moment, so options must be set before BuildBarcode is called.
 * renderedWidth, isEanUpc and bearerBarApplied are extra outputs of each build.
 */
using Neodynamic.Silverlight;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// Holds every user option for one barcode and turns them into a drawable layout. Most setters that
/// change what gets encoded return early when the value is unchanged, and otherwise set Enabled
/// back to true. Setters for colours, fonts and scale only store the value.
/// </summary>
internal sealed class BarcodeOptions
{
  /// <summary>
  /// Starts empty. Besides WatermarkText, only LoadFontResources changes it, on the trial path,
  /// with text taken from ResourceKeys.TrialMarkerBytes.
  /// </summary>
  private string watermarkText;
  /// <summary>
  /// The value to encode. Depending on the symbology, BuildBarcode passes it to the encoder
  /// unchanged, reshaped (ISBN, ISSN, ISMN, EAN Velocity) or with a computed digit appended
  /// (SSCC-18, SCC-14). ValidateData reads the same value.
  /// </summary>
  private string data;
  private Brush background;
  private Brush foreground;
  /// <summary>
  /// Set to black by the constructor. LoadFontResources replaces it with a new brush built from
  /// foregroundColor whenever it takes the trial path.
  /// </summary>
  private Brush textBrush;
  /// <summary>
  /// Stored apart from the foreground brush, so changing one does not change the other.
  /// LoadFontResources reads this colour when it rebuilds textBrush.
  /// </summary>
  private Color foregroundColor;
  /// <summary>
  /// For most linear symbologies BuildBarcode converts this value and passes it to the encoder's
  /// BarHeight, plus any bearer height. The encoder's narrow width comes from resolution.
  /// </summary>
  private double moduleWidth;
  /// <summary>
  /// Converted and passed as the encoder's ModuleWidth. That is the narrow unit in which every 'n',
  /// 'w' and digit element of a pattern is measured.
  /// </summary>
  private double resolution;
  /// <summary>
  /// Passed to WideRatio without unit conversion, since it is a ratio and not a length. With narrow
  /// width m and the default 2, a 'w' element is 2m wide.
  /// </summary>
  private double elementSpacing;
  /// <summary>
  /// BuildBarcode adds Left and Right into renderedWidth. Only Code16k receives all four sides,
  /// each converted on its own, as its quiet zone.
  /// </summary>
  private Thickness margin;
  /// <summary>
  /// Passed to the encoder's DisplayCode after the switch. DisplayCode decides whether the build
  /// sets human-readable text.
  /// </summary>
  private bool showData;
  private bool includeChecksum;
  private double horizontalScale;
  private double verticalScale;
  /// <summary>
  /// Read only by the Postnet and Planet branch, where it sets the height of the full bars. The
  /// other linear types take their bar height from moduleWidth.
  /// </summary>
  private double barHeight;
  /// <summary>
  /// Short-bar height for Postnet and Planet. With the defaults 0.2 and 0.1, AppendPattern puts a
  /// short bar at top 0.2 - 0.1 = 0.1, so it ends at the same bottom as a full bar (values before
  /// conversion).
  /// </summary>
  private double guardSpacing;
  /// <summary>
  /// Passed to the encoder's ExtendedGuards after the switch. Turning it on through ShowText also
  /// changes textAlignment.
  /// </summary>
  private bool showText;
  /// <summary>
  /// Converted and passed as LongBarHeight. That height replaces the normal bar height for dark
  /// bars while the encoder has LongBars switched on.
  /// </summary>
  private double textGap;
  private bool inverted;
  /// <summary>
  /// Passed to the encoder's DisplayChecksum after the switch. No margin or quiet-zone size in this
  /// class reads it.
  /// </summary>
  private bool showQuietZone;
  /// <summary>
  /// Written by ActualTextAlignment and by SwapAlignment. SwapAlignment sets it together with
  /// textAlignment, so the two are changed as a pair.
  /// </summary>
  private Alignment actualTextAlignment;
  private Alignment textAlignment;
  /// <summary>
  /// Passed to the four-state encoders as TrackerBarHeight. In AppendSymbol a full bar is three
  /// times this height and an ascender or descender is twice it.
  /// </summary>
  private double shortBarLength;
  /// <summary>
  /// Passed to the four-state encoders as TrackerBarWidth, the drawn width of each four-state bar.
  /// </summary>
  private double longBarLength;
  /// <summary>
  /// Passed as BarsSpacing, the gap AppendSymbol adds after each four-state bar. With the defaults
  /// each bar moves the cursor 0.0208 + 0.0313 = 0.0521 before conversion.
  /// </summary>
  private double strokeWidth;
  /// <summary>
  /// None switches bearer handling off. Frame also adds one bearer width to renderedWidth. Any
  /// other style only adds bearer height to the bars.
  /// </summary>
  private BearerBarStyle bearerBarStyle;
  /// <summary>
  /// Added twice to the bar height when a bearer applies, and once to renderedWidth for Frame. The
  /// composite GS1-128 branch sets it to 0 through its setter.
  /// </summary>
  private double bearerBarWidth;
  /// <summary>
  /// Every ConvertBarcodeUnit call in BuildBarcode reads it. It starts at the enum's zero value.
  /// </summary>
  private BarcodeUnit unit;
  /// <summary>
  /// Converted and passed as BarWidthAdjustment. With a narrow width of 0.01 and an adjustment of
  /// 0.002 (encoder units), a narrow dark bar is drawn 0.012 wide and the next narrow gap moves
  /// only 0.008, so the pair still spans 0.02.
  /// </summary>
  private double minimumBarWidth;
  /// <summary>
  /// Holds the layout of the last build. BuildBarcode replaces it with the encoder's layout when
  /// the build succeeds and with an empty layout when it fails.
  /// </summary>
  private BarLayout drawing;
  /// <summary>
  /// The Codabar start and stop characters, read only by the Codabar branch.
  /// </summary>
  private CodabarStartStopChar codabarStartChar;
  private CodabarStartStopChar codabarStopChar;
  /// <summary>
  /// Passed to the generic Code 128, Isbt128 and both HIBC 128 encoders. For Code128 it also
  /// chooses the character range that ValidateData accepts.
  /// </summary>
  private Code128 code128Subset;
  private Code16k code16kMode;
  private DataMatrixFormat dataMatrixFormat;
  private DataMatrixEncoding dataMatrixEncoding;
  /// <summary>
  /// Decides how supplementData is padded or cut, and is passed to the EAN-13, EAN-8, UPC-A and
  /// UPC-E encoders.
  /// </summary>
  private Supplement supplementMode;
  private UpcE upcEMode;
  /// <summary>
  /// Rows and columns both start at 0 and are passed to the PDF417 encoder unchanged.
  /// </summary>
  private int pdf417Rows;
  private int pdf417Columns;
  private Pdf417CompactionType pdf417Compaction;
  private bool pdf417Truncated;
  private bool subsetFixed;
  private QRCodeEncoding qrCodeEncoding;
  private QRCodeVersion qrCodeSize;
  private MicroQRCodeVersion microQrCodeSize;
  private FIM fimType;
  private TelepenEncoding telepenEncoding;
  private AztecCodeFormat aztecFormat;
  /// <summary>
  /// Segment index and count go to MacroPdf417 only when that symbology is chosen, but they always
  /// go to MicroPdf417.
  /// </summary>
  private int macroSegmentIndex;
  private int macroSegmentCount;
  /// <summary>
  /// Passed to SetRowHeight without unit conversion, unlike the other lengths in BuildBarcode.
  /// </summary>
  private double pdf417RowHeight;
  private MicroPdf417Version microPdf417Size;
  private Isbt128DataStructure isbt128Structure;
  private bool compositeEnabled;
  /// <summary>
  /// BuildBarcode passes this only to the DataMatrix encoder's SetUseEscapes.
  /// </summary>
  private bool forceRectangular;
  private MsiChecksum msiChecksum;
  private bool maxiCodeStructuredAppend;
  private double micrSpacing;
  /// <summary>
  /// Passed only to the Aztec encoder's SetExtraFlag.
  /// </summary>
  private bool extraFlag;
  /// <summary>
  /// Passed to SetEscapesEnabled for QR Code and Micro QR Code.
  /// </summary>
  private bool extendedMode;
  /// <summary>
  /// Output of each build. The default margins give 0.15625 + 0.15625 = 0.3125, converted as one
  /// value. Frame style then adds the default bearer width 0.05, converted separately.
  /// </summary>
  internal double renderedWidth;
  /// <summary>
  /// Set to true only by the EAN-13, EAN-8, UPC-A and UPC-E branches, after their data is set. Each
  /// build first resets it to false, so a build that throws before that point leaves it false.
  /// </summary>
  internal bool isEanUpc;
  /// <summary>
  /// True when a branch added bearer height to the bars, and reset at the start of each build. The
  /// composite GS1-128 types never set it, because their branch first sets BearerBarWidth to zero.
  /// </summary>
  internal bool bearerBarApplied;
  /// <summary>
  /// Passed as the stop argument of LoadFontResources. While it is true, that call leaves fonts,
  /// brush and watermark as they are and reports rendered as false.
  /// </summary>
  internal bool forceRefresh;
  /// <summary>
  /// These initialisers run before the constructor body, so the constructor only overrides fields
  /// that have no initialiser here.
  /// </summary>
  private bool useStandardFormat = true;
  /// <summary>
  /// Read only through Enabled(). Setters that change encoded output call Enabled(true), and no
  /// call in this class passes false.
  /// </summary>
  private bool enabled = true;
  /// <summary>
  /// The default symbology. Setting a new one does not undo changes made by earlier builds, such as
  /// a BearerBarWidth set to zero.
  /// </summary>
  private Symbology symbology = Neodynamic.Silverlight.Symbology.Code39;
  /// <summary>
  /// Passed to every encoder as UseStartStop after the switch, whatever the symbology.
  /// </summary>
  private bool useCodabarStartStop = true;
  /// <summary>
  /// Used as Code 39's SetFullAsciiMode and Code 93's SetExtendedMode. It also chooses the Code
  /// 39/Code 93 pattern in ValidateData.
  /// </summary>
  private bool fullAsciiMode = true;
  /// <summary>
  /// Converted and passed as CharSpacing to the EAN and UPC encoders. supplementSpacing below
  /// becomes their GapWidth.
  /// </summary>
  private double eanSpacing = 0.15625;
  private double supplementSpacing = 0.15625;
  /// <summary>
  /// The constructor does not run this through NormalizeSupplement, so the three-character default
  /// stays until SupplementData or SupplementMode is called. After that it becomes "97" under
  /// Digits2 or "00978" under Digits5.
  /// </summary>
  private string supplementData = "978";
  /// <summary>
  /// Passed only to the PDF417 encoder. The QR level below is shared by QR Code and Micro QR Code.
  /// </summary>
  private Pdf417ErrorCorrection pdf417ErrorLevel = Pdf417ErrorCorrection.Level2;
  private QRCodeErrorCorrectionLevel qrCodeErrorLevel = QRCodeErrorCorrectionLevel.M;
  /// <summary>
  /// Passed to the horizontal-bars encoder's Overshoot. It is the only data-like input that branch
  /// uses.
  /// </summary>
  private int horizontalBarCount = 10;
  /// <summary>
  /// Converted and used as ModuleSpacing for QR Code and Micro QR Code.
  /// </summary>
  private double scaleFactor = 0.0417;
  /// <summary>
  /// Converted and used as the module size for DataMatrix, Semacode and GS1 DataMatrix.
  /// </summary>
  private double bottomBorderWidth = 0.0417;
  /// <summary>
  /// Converted and used as the Aztec module size.
  /// </summary>
  private double topBorderWidth = 0.0417;
  /// <summary>
  /// The three Pharmacode lengths are converted in BuildBarcode. pharmacodeBarHeight goes to the
  /// encoder's GapWidth, not to a height.
  /// </summary>
  private double pharmacodeNarrowBar = 0.0208;
  private double pharmacodeWideBar = 0.0625;
  private double pharmacodeBarHeight = 0.0417;
  /// <summary>
  /// Passed to the Aztec encoder's SetLayers without change.
  /// </summary>
  private int aztecLayers = 23;
  /// <summary>
  /// -1 is passed on to the Aztec encoder unchanged as the default symbol size; nothing in this
  /// class treats it as a special value.
  /// </summary>
  private int aztecSymbolSize = -1;
  /// <summary>
  /// Passed to SetFileId for MacroPdf417 and MicroPdf417.
  /// </summary>
  private string macroFileId = string.Empty;
  /// <summary>
  /// Passed to the EscapeOutput property of all four HIBC encoders.
  /// </summary>
  private bool hibcCheckDigit = true;
  private Size renderSize = new Size(0, 0);
  private FontFamily textFont = new FontFamily("Arial");
  private double textFontSize = 8;
  private FontStretch textFontStretch = FontStretches.Normal;
  private FontStyle textFontStyle = FontStyles.Normal;
  private FontWeight textFontWeight = FontWeights.Normal;
  private FontUnit textFontUnit = FontUnit.Point;
  private FontFamily captionFontFamily = new FontFamily("Arial");
  private double captionFontSize = 8;
  private FontStretch captionFontStretch = FontStretches.Normal;
  private FontStyle captionFontStyle = FontStyles.Normal;
  private FontWeight captionFontWeight = FontWeights.Normal;
  private FontUnit captionFontUnit = FontUnit.Point;
  private string extraText = string.Empty;
  /// <summary>
  /// Its setter keeps it an even number from 2 to 22. BuildBarcode passes it to SetSegments after
  /// the data is set.
  /// </summary>
  private int dataBarExpandedStackedSegments = 4;
  /// <summary>
  /// BuildBarcode reads this field directly and passes its integer value to the MaxiCode
  /// constructor.
  /// </summary>
  private MaxiCodeModes maxiCodeMode = MaxiCodeModes.Mode4;
  /// <summary>
  /// Passed to SetPosition and SetCount when structured append is configured for MaxiCode.
  /// </summary>
  private int maxiCodePosition = 1;
  private int maxiCodeCount = 1;
  /// <summary>
  /// For GS1 DataMatrix, the row count is passed to SetSymbolIndex and the column count below to
  /// SetSymbolCount.
  /// </summary>
  private int dataMatrixRowCount = 1;
  private int dataMatrixColumnCount = 1;
  /// <summary>
  /// Passed to the GS1 DataMatrix encoder's SetAppendId.
  /// </summary>
  private string gs1DataMatrixIdentifier = string.Empty;
  /// <summary>
  /// A comma-separated list. BuildBarcode parses each entry with the invariant culture and converts
  /// it with Unit() before calling SetWidths.
  /// </summary>
  private string micrWidths = string.Empty;
  /// <summary>
  /// Handled like micrWidths, and the ratios are unit-converted too before SetRatios.
  /// </summary>
  private string micrRatios = string.Empty;
  /// <summary>
  /// Filled by BuildBarcode from the encoder after a successful build. It keeps its previous value
  /// when a build throws.
  /// </summary>
  internal string encodedText = string.Empty;
  /// <summary>
  /// Output flag of LoadFontResources, reassigned on every BuildBarcode call.
  /// </summary>
  internal bool rendered = true;
  /// <summary>
  /// Both statics are shared by every instance. LoadFontResources reads them to decide whether
  /// output is marked as trial.
  /// </summary>
  internal static string licenseKey = string.Empty;
  internal static string licenseCode = string.Empty;

  /// <summary>
  /// The setters are called here instead of assigning fields directly. Any logic they gain later
  /// will therefore apply to the defaults too.
  /// </summary>
  public BarcodeOptions()
  {
    // Each instance gets its own SolidColorBrush objects, so changing one barcode's brush does not
    // affect another.
    Foreground(new SolidColorBrush(Colors.Black));
    TextBrush(new SolidColorBrush(Colors.Black));
    // The foreground colour is stored separately from the foreground brush; both start black.
    ForegroundColor(Colors.Black);
    // The fields from here on are assigned directly, so no setter logic runs for them and Enabled
    // keeps the true from its initialiser.
    moduleWidth = 0.2;
    barHeight = 0.2;
    guardSpacing = 0.1;
    // The default resolution comes from the screen via Utilities, not from Unit. BuildBarcode
    // converts it with ConvertBarcodeUnit like every other length.
    resolution = Utilities.InchesPerPixel();
    // A ratio of 2 makes each wide element twice the narrow width.
    elementSpacing = 2;
    // This nine-digit default passes ValidateData for the default Code39 in both of its character
    // modes.
    data = "123456789";
    // Only left and right have a default quiet margin. BuildBarcode sums those two into
    // renderedWidth.
    margin = new Thickness(0.15625, 0, 0.15625, 0);
    showData = true;
    // actualTextAlignment keeps its enum default; only ActualTextAlignment and SwapAlignment ever
    // set it.
    textAlignment = Alignment.BelowCenter;
    // While this is on, ValidateData accepts EAN and UPC values that are shorter than full length.
    includeChecksum = true;
    horizontalScale = 1;
    verticalScale = 1;
    // Set through the setter, like the foreground brushes above.
    Background(new SolidColorBrush(Colors.White));
    showText = true;
    textGap = 0.25;
    inverted = false;
    showQuietZone = true;
    // Becomes BarsSpacing for USPS Intelligent Mail, Royal Mail, KIX, Singapore Post and Australia
    // Post.
    strokeWidth = 0.0313;
    shortBarLength = 0.08;
    // The defaults make longBarLength smaller than shortBarLength. Both values go to the
    // four-state encoders as given.
    longBarLength = 0.0208;
    // While the style is None, bearerBarWidth is stored but has no effect on any branch.
    bearerBarStyle = Neodynamic.Silverlight.BearerBarStyle.None;
    bearerBarWidth = 0.05;
    // Stays empty unless it is set, or overwritten by LoadFontResources.
    watermarkText = string.Empty;
  }

  /// <summary>
  /// Creates the layout lazily, so callers never get null before the first build.
  /// </summary>
  internal BarLayout Drawing()
  {
    if (drawing == null)
      drawing = new BarLayout();
    return drawing;
  }

  /// <summary>
  /// Null is accepted here. The next Drawing() call then creates a fresh, empty layout.
  /// </summary>
  internal void Drawing(BarLayout val)
  {
    drawing = val;
  }

  public bool Enabled()
  {
    return enabled;
  }

  public void Enabled(bool val)
  {
    enabled = val;
  }

  public BarcodeUnit Unit()
  {
    return unit;
  }

  /// <summary>
  /// This setter does not set Enabled, although BuildBarcode converts every length through Unit().
  /// A unit change alone therefore leaves the flag as it is.
  /// </summary>
  public void Unit(BarcodeUnit val)
  {
    unit = val;
  }

  public double MinimumBarWidth()
  {
    return minimumBarWidth;
  }

  /// <summary>
  /// The early return on an equal value keeps a repeated assignment from setting Enabled again.
  /// </summary>
  public void MinimumBarWidth(double val)
  {
    // The doubles are compared exactly, so a value that differs only in its last bits still counts
    // as a change and sets Enabled.
    if (minimumBarWidth == val)
      return;
    minimumBarWidth = val;
    Enabled(true);
  }

  public MsiChecksum MsiChecksumMode()
  {
    return msiChecksum;
  }

  /// <summary>
  /// The MSI encoder receives this through SetChecksum, which BuildBarcode calls after Code.
  /// </summary>
  public void MsiChecksumMode(MsiChecksum val)
  {
    if (msiChecksum == val)
      return;
    msiChecksum = val;
    Enabled(true);
  }

  public string Data()
  {
    return data;
  }

  public void Data(string val)
  {
    // String equality compares contents, so an equal string held in another object does not set
    // Enabled. Null is stored as given.
    if (data == val)
      return;
    data = val;
    Enabled(true);
  }

  public Brush Foreground()
  {
    return foreground;
  }

  public void Foreground(Brush val)
  {
    foreground = val;
  }

  public Brush Background()
  {
    return background;
  }

  public void Background(Brush val)
  {
    background = val;
  }

  public Color ForegroundColor()
  {
    return foregroundColor;
  }

  public void ForegroundColor(Color val)
  {
    foregroundColor = val;
  }

  public FontFamily TextFont()
  {
    return textFont;
  }

  public void TextFont(FontFamily val)
  {
    textFont = val;
  }

  public double TextFontSize()
  {
    return textFontSize;
  }

  public void TextFontSize(double val)
  {
    textFontSize = val;
  }

  public FontStretch TextFontStretch()
  {
    return textFontStretch;
  }

  public void TextFontStretch(FontStretch val)
  {
    textFontStretch = val;
  }

  public FontStyle TextFontStyle()
  {
    return textFontStyle;
  }

  public void TextFontStyle(FontStyle val)
  {
    textFontStyle = val;
  }

  public FontWeight TextFontWeight()
  {
    return textFontWeight;
  }

  public void TextFontWeight(FontWeight val)
  {
    textFontWeight = val;
  }

  public double ModuleWidth()
  {
    return moduleWidth;
  }

  public void ModuleWidth(double val)
  {
    if (moduleWidth == val)
      return;
    moduleWidth = val;
    Enabled(true);
  }

  public double Resolution()
  {
    return resolution;
  }

  public void Resolution(double val)
  {
    if (resolution == val)
      return;
    resolution = val;
    Enabled(true);
  }

  public double ElementSpacing()
  {
    return elementSpacing;
  }

  public void ElementSpacing(double val)
  {
    if (elementSpacing == val)
      return;
    elementSpacing = val;
    Enabled(true);
  }

  public Thickness Margin()
  {
    return margin;
  }

  /// <summary>
  /// No equality check here, unlike most setters, so every call sets Enabled to true even for the
  /// same margin.
  /// </summary>
  public void Margin(Thickness val)
  {
    margin = val;
    Enabled(true);
  }

  public bool ShowData()
  {
    return showData;
  }

  /// <summary>
  /// This setter does not set Enabled. The value reaches the encoder's DisplayCode at the next
  /// BuildBarcode.
  /// </summary>
  public void ShowData(bool val)
  {
    showData = val;
  }

  public Alignment TextAlignment()
  {
    return textAlignment;
  }

  public void TextAlignment(Alignment val)
  {
    // Stored without setting Enabled. ActualTextAlignment compares its argument with this value
    // before deciding whether to mirror it.
    textAlignment = val;
  }

  public bool IncludeChecksum()
  {
    return includeChecksum;
  }

  public void IncludeChecksum(bool val)
  {
    // Besides the encoders' AddChecksum, this decides ValidateData for EAN, UPC and several GS1
    // values that are not full length.
    if (includeChecksum == val)
      return;
    includeChecksum = val;
    Enabled(true);
  }

  public double HorizontalScale()
  {
    return horizontalScale;
  }

  public void HorizontalScale(double val)
  {
    horizontalScale = val;
  }

  public double VerticalScale()
  {
    return verticalScale;
  }

  public void VerticalScale(double val)
  {
    verticalScale = val;
  }

  public double BarHeight()
  {
    return barHeight;
  }

  public void BarHeight(double val)
  {
    // Only the Postnet and Planet branch reads this option.
    if (barHeight == val)
      return;
    barHeight = val;
    Enabled(true);
  }

  public double GuardSpacing()
  {
    return guardSpacing;
  }

  public void GuardSpacing(double val)
  {
    // Only Postnet and Planet read this option, as the height of their short bars.
    if (guardSpacing == val)
      return;
    guardSpacing = val;
    Enabled(true);
  }

  public bool ShowText()
  {
    return showText;
  }

  /// <summary>
  /// Turning text on always resets TextAlignment to BelowCenter and discards a previous alignment.
  /// Turning it off leaves the alignment as it was.
  /// </summary>
  public void ShowText(bool val)
  {
    if (showText == val)
      return;
    showText = val;
    if (val)
      TextAlignment(Alignment.BelowCenter);
    Enabled(true);
  }

  public double TextGap()
  {
    return textGap;
  }

  public void TextGap(double val)
  {
    if (textGap == val)
      return;
    textGap = val;
    Enabled(true);
  }

  public bool Inverted()
  {
    return inverted;
  }

  public void Inverted(bool val)
  {
    inverted = val;
  }

  public bool ShowQuietZone()
  {
    return showQuietZone;
  }

  public void ShowQuietZone(bool val)
  {
    if (showQuietZone == val)
      return;
    showQuietZone = val;
    Enabled(true);
  }

  public BearerBarStyle BearerBarStyle()
  {
    return bearerBarStyle;
  }

  public void BearerBarStyle(BearerBarStyle val)
  {
    // Only the Code 128, Code 39, Code 93, Industrial, Matrix, Interleaved and IATA 2 of 5, and
    // GS1-128 branches test this style. The other branches ignore it.
    if (bearerBarStyle == val)
      return;
    bearerBarStyle = val;
    Enabled(true);
  }

  public double BearerBarWidth()
  {
    return bearerBarWidth;
  }

  public void BearerBarWidth(double val)
  {
    // BuildBarcode itself calls this setter with 0 for the composite GS1-128 types, so a build can
    // change the stored width and set Enabled.
    if (bearerBarWidth == val)
      return;
    bearerBarWidth = val;
    Enabled(true);
  }

  public bool CompositeEnabled()
  {
    return compositeEnabled;
  }

  public void CompositeEnabled(bool val)
  {
    compositeEnabled = val;
  }

  public CodabarStartStopChar CodabarStartChar()
  {
    return codabarStartChar;
  }

  public void CodabarStartChar(CodabarStartStopChar val)
  {
    // Read only by the Codabar branch, as is the stop character below.
    if (codabarStartChar == val)
      return;
    codabarStartChar = val;
    Enabled(true);
  }

  public CodabarStartStopChar CodabarStopChar()
  {
    return codabarStopChar;
  }

  public void CodabarStopChar(CodabarStartStopChar val)
  {
    if (codabarStopChar == val)
      return;
    codabarStopChar = val;
    Enabled(true);
  }

  public bool UseCodabarStartStop()
  {
    return useCodabarStartStop;
  }

  public void UseCodabarStartStop(bool val)
  {
    // Passed to every encoder's UseStartStop, not only to Codabar.
    if (useCodabarStartStop == val)
      return;
    useCodabarStartStop = val;
    Enabled(true);
  }

  public Code128 Code128Subset()
  {
    return code128Subset;
  }

  public void Code128Subset(Code128 val)
  {
    // For the Code128 symbology this also chooses which character range ValidateData accepts.
    if (code128Subset == val)
      return;
    code128Subset = val;
    Enabled(true);
  }

  public Symbology Symbology()
  {
    return symbology;
  }

  public void Symbology(Symbology val)
  {
    // ValidateData and IsCompositeSymbology both switch on the stored value, so set it before
    // calling either of them.
    if (symbology == val)
      return;
    symbology = val;
    Enabled(true);
  }

  public Code16k Code16kMode()
  {
    return code16kMode;
  }

  public void Code16kMode(Code16k val)
  {
    // Chooses both the Code16k encoder mode and the ValidateData pattern. A mode other than the
    // three tested there makes ValidateData return false.
    if (code16kMode == val)
      return;
    code16kMode = val;
    Enabled(true);
  }

  public bool FullAsciiMode()
  {
    return fullAsciiMode;
  }

  public void FullAsciiMode(bool val)
  {
    if (fullAsciiMode == val)
      return;
    fullAsciiMode = val;
    Enabled(true);
  }

  public double TopBorderWidth()
  {
    return topBorderWidth;
  }

  public void TopBorderWidth(double val)
  {
    if (topBorderWidth == val)
      return;
    topBorderWidth = val;
    Enabled(true);
  }

  public double BottomBorderWidth()
  {
    return bottomBorderWidth;
  }

  public void BottomBorderWidth(double val)
  {
    if (bottomBorderWidth == val)
      return;
    bottomBorderWidth = val;
    Enabled(true);
  }

  public double ScaleFactor()
  {
    return scaleFactor;
  }

  public void ScaleFactor(double val)
  {
    if (scaleFactor == val)
      return;
    scaleFactor = val;
    Enabled(true);
  }

  public bool ForceRectangular()
  {
    return forceRectangular;
  }

  public void ForceRectangular(bool val)
  {
    if (forceRectangular == val)
      return;
    forceRectangular = val;
    Enabled(true);
  }

  public DataMatrixFormat DataMatrixFormat()
  {
    return dataMatrixFormat;
  }

  public void DataMatrixFormat(DataMatrixFormat val)
  {
    // Shared by DataMatrix, Semacode and GS1 DataMatrix.
    if (dataMatrixFormat == val)
      return;
    dataMatrixFormat = val;
    Enabled(true);
  }

  public DataMatrixEncoding DataMatrixEncodingMode()
  {
    return dataMatrixEncoding;
  }

  public void DataMatrixEncodingMode(DataMatrixEncoding val)
  {
    // Semacode ignores this value and always encodes as Text.
    if (dataMatrixEncoding == val)
      return;
    dataMatrixEncoding = val;
    Enabled(true);
  }

  public Supplement SupplementMode()
  {
    return supplementMode;
  }

  /// <summary>
  /// The mode is stored before NormalizeSupplement runs, because that method reads
  /// SupplementMode(). The reverse order would pad or trim the data for the old mode. Example: "12"
  /// becomes "00012" when switching to Digits5.
  /// </summary>
  public void SupplementMode(Supplement val)
  {
    if (supplementMode == val)
      return;
    supplementMode = val;
    supplementData = NormalizeSupplement(supplementData);
    Enabled(true);
  }

  public double SupplementSpacing()
  {
    return supplementSpacing;
  }

  public void SupplementSpacing(double val)
  {
    if (supplementSpacing == val)
      return;
    supplementSpacing = val;
    Enabled(true);
  }

  public double EanSpacing()
  {
    return eanSpacing;
  }

  public void EanSpacing(double val)
  {
    if (eanSpacing == val)
      return;
    eanSpacing = val;
    Enabled(true);
  }

  public string SupplementData()
  {
    return supplementData;
  }

  /// <summary>
  /// Incoming data is padded or cut to the length of the current mode. With Digits2, "978" is
  /// stored as "97".
  /// </summary>
  public void SupplementData(string val)
  {
    if (supplementData == val)
      return;
    // The equality test compares the raw argument with the stored value, which is already
    // normalised. Example: with Digits2 and "97" stored, passing "978" counts as a change,
    // normalises back to "97" and sets Enabled.
    supplementData = NormalizeSupplement(val);
    Enabled(true);
  }

  public UpcE UpcEMode()
  {
    return upcEMode;
  }

  public void UpcEMode(UpcE val)
  {
    // Passed to the UPC-E encoder's NumberSystem.
    if (upcEMode == val)
      return;
    upcEMode = val;
    Enabled(true);
  }

  public int Pdf417Columns()
  {
    return pdf417Columns;
  }

  public void Pdf417Columns(int val)
  {
    if (pdf417Columns == val)
      return;
    pdf417Columns = val;
    Enabled(true);
  }

  public int Pdf417Rows()
  {
    return pdf417Rows;
  }

  public void Pdf417Rows(int val)
  {
    if (pdf417Rows == val)
      return;
    pdf417Rows = val;
    Enabled(true);
  }

  public Pdf417ErrorCorrection Pdf417ErrorLevel()
  {
    return pdf417ErrorLevel;
  }

  public void Pdf417ErrorLevel(Pdf417ErrorCorrection val)
  {
    if (pdf417ErrorLevel == val)
      return;
    pdf417ErrorLevel = val;
    Enabled(true);
  }

  public Pdf417CompactionType Pdf417Compaction()
  {
    return pdf417Compaction;
  }

  public void Pdf417Compaction(Pdf417CompactionType val)
  {
    // Also drives ValidateData: Auto and Binary accept anything, Numeric accepts only digits and
    // any other type accepts 7-bit ASCII.
    if (pdf417Compaction == val)
      return;
    pdf417Compaction = val;
    Enabled(true);
  }

  public bool Pdf417Truncated()
  {
    return pdf417Truncated;
  }

  public void Pdf417Truncated(bool val)
  {
    // CompactPdf417 overrides this with true at build time.
    if (pdf417Truncated == val)
      return;
    pdf417Truncated = val;
    Enabled(true);
  }

  public double ShortBarLength()
  {
    return shortBarLength;
  }

  public void ShortBarLength(double val)
  {
    if (shortBarLength == val)
      return;
    shortBarLength = val;
    Enabled(true);
  }

  public double LongBarLength()
  {
    return longBarLength;
  }

  public void LongBarLength(double val)
  {
    // The same value sets the bar width for all five four-state symbologies.
    if (longBarLength == val)
      return;
    longBarLength = val;
    Enabled(true);
  }

  public double StrokeWidth()
  {
    return strokeWidth;
  }

  public void StrokeWidth(double val)
  {
    if (strokeWidth == val)
      return;
    strokeWidth = val;
    Enabled(true);
  }

  public bool UseStandardFormat()
  {
    return useStandardFormat;
  }

  public void UseStandardFormat(bool val)
  {
    // Only the RoyalMail and SingaporePost branches read this, as WithStartStop. KIX forces start
    // and stop off.
    if (useStandardFormat == val)
      return;
    useStandardFormat = val;
    Enabled(true);
  }

  public bool SubsetFixed()
  {
    return subsetFixed;
  }

  /// <summary>
  /// This setter never sets Enabled. BuildBarcode forwards the value to the EAN/UPC encoders'
  /// ShowText.
  /// </summary>
  public void SubsetFixed(bool val)
  {
    if (subsetFixed == val)
      return;
    subsetFixed = val;
  }

  public QRCodeEncoding QrCodeEncodingMode()
  {
    return qrCodeEncoding;
  }

  public void QrCodeEncodingMode(QRCodeEncoding val)
  {
    // Shared by QR Code and Micro QR Code.
    if (qrCodeEncoding == val)
      return;
    qrCodeEncoding = val;
    Enabled(true);
  }

  public QRCodeErrorCorrectionLevel QrCodeErrorLevel()
  {
    return qrCodeErrorLevel;
  }

  public void QrCodeErrorLevel(QRCodeErrorCorrectionLevel val)
  {
    if (qrCodeErrorLevel == val)
      return;
    qrCodeErrorLevel = val;
    Enabled(true);
  }

  public QRCodeVersion QrCodeSize()
  {
    return qrCodeSize;
  }

  public void QrCodeSize(QRCodeVersion val)
  {
    // Read only by QR Code. Micro QR Code takes its size from MicroQrCodeSize.
    if (qrCodeSize == val)
      return;
    qrCodeSize = val;
    Enabled(true);
  }

  public FIM FimType()
  {
    return fimType;
  }

  public void FimType(FIM val)
  {
    // Only the FIM branch reads this, and that branch sets no data.
    if (fimType == val)
      return;
    fimType = val;
    Enabled(true);
  }

  public int HorizontalBarCount()
  {
    return horizontalBarCount;
  }

  public void HorizontalBarCount(int val)
  {
    if (horizontalBarCount == val)
      return;
    horizontalBarCount = val;
    Enabled(true);
  }

  public TelepenEncoding TelepenEncodingMode()
  {
    return telepenEncoding;
  }

  public void TelepenEncodingMode(TelepenEncoding val)
  {
    // Also chooses the Telepen validation pattern. Ascii gets the class shared with full-ASCII
    // Code 39.
    if (telepenEncoding == val)
      return;
    telepenEncoding = val;
    Enabled(true);
  }

  public double PharmacodeNarrowBar()
  {
    return pharmacodeNarrowBar;
  }

  public void PharmacodeNarrowBar(double val)
  {
    if (pharmacodeNarrowBar == val)
      return;
    pharmacodeNarrowBar = val;
    Enabled(true);
  }

  public double PharmacodeWideBar()
  {
    return pharmacodeWideBar;
  }

  public void PharmacodeWideBar(double val)
  {
    if (pharmacodeWideBar == val)
      return;
    pharmacodeWideBar = val;
    Enabled(true);
  }

  public double PharmacodeBarHeight()
  {
    return pharmacodeBarHeight;
  }

  public void PharmacodeBarHeight(double val)
  {
    if (pharmacodeBarHeight == val)
      return;
    pharmacodeBarHeight = val;
    Enabled(true);
  }

  public AztecCodeFormat AztecFormat()
  {
    return aztecFormat;
  }

  public void AztecFormat(AztecCodeFormat val)
  {
    // Format, layers, symbol size and extra flag are read only by the Aztec branch.
    if (aztecFormat == val)
      return;
    aztecFormat = val;
    Enabled(true);
  }

  public int AztecLayers()
  {
    return aztecLayers;
  }

  public void AztecLayers(int val)
  {
    if (aztecLayers == val)
      return;
    aztecLayers = val;
    Enabled(true);
  }

  public int AztecSymbolSize()
  {
    return aztecSymbolSize;
  }

  public void AztecSymbolSize(int val)
  {
    if (aztecSymbolSize == val)
      return;
    aztecSymbolSize = val;
    Enabled(true);
  }

  public int MacroSegmentIndex()
  {
    return macroSegmentIndex;
  }

  public void MacroSegmentIndex(int val)
  {
    // MacroPdf417 and MicroPdf417 both read the macro segment settings.
    if (macroSegmentIndex == val)
      return;
    macroSegmentIndex = val;
    Enabled(true);
  }

  public int MacroSegmentCount()
  {
    return macroSegmentCount;
  }

  public void MacroSegmentCount(int val)
  {
    if (macroSegmentCount == val)
      return;
    macroSegmentCount = val;
    Enabled(true);
  }

  public string MacroFileId()
  {
    return macroFileId;
  }

  public void MacroFileId(string val)
  {
    if (macroFileId == val)
      return;
    macroFileId = val;
    Enabled(true);
  }

  public double Pdf417RowHeight()
  {
    return pdf417RowHeight;
  }

  public void Pdf417RowHeight(double val)
  {
    if (pdf417RowHeight == val)
      return;
    pdf417RowHeight = val;
    Enabled(true);
  }

  public MicroPdf417Version MicroPdf417Size()
  {
    return microPdf417Size;
  }

  public void MicroPdf417Size(MicroPdf417Version val)
  {
    if (microPdf417Size == val)
      return;
    microPdf417Size = val;
    Enabled(true);
  }

  public Isbt128DataStructure Isbt128Structure()
  {
    return isbt128Structure;
  }

  public void Isbt128Structure(Isbt128DataStructure val)
  {
    // ValidateData uses this enum's integer value as an index into
    // Isbt128Barcode.validationPatterns.
    if (isbt128Structure == val)
      return;
    isbt128Structure = val;
    Enabled(true);
  }

  public bool HibcCheckDigit()
  {
    return hibcCheckDigit;
  }

  public void HibcCheckDigit(bool val)
  {
    if (hibcCheckDigit == val)
      return;
    hibcCheckDigit = val;
    Enabled(true);
  }

  public string ExtraText()
  {
    return extraText;
  }

  public void ExtraText(string val)
  {
    extraText = val;
  }

  public int DataBarExpandedStackedSegments()
  {
    return dataBarExpandedStackedSegments;
  }

  /// <summary>
  /// Only even counts from 2 to 22 are kept. Any other value silently becomes 4: 5 gives 4, 24
  /// gives 4.
  /// </summary>
  public void DataBarExpandedStackedSegments(int val)
  {
    if (dataBarExpandedStackedSegments == val)
      return;
    // The range test runs after the equality test. Passing an invalid value while 4 is stored
    // still sets Enabled.
    if (val >= 2 && val <= 22 && val % 2 == 0)
      dataBarExpandedStackedSegments = val;
    else
      dataBarExpandedStackedSegments = 4;
    Enabled(true);
  }

  public MaxiCodeModes MaxiCodeMode()
  {
    return maxiCodeMode;
  }

  public void MaxiCodeMode(MaxiCodeModes val)
  {
    if (maxiCodeMode == val)
      return;
    maxiCodeMode = val;
    Enabled(true);
  }

  public bool MaxiCodeStructuredAppend()
  {
    return maxiCodeStructuredAppend;
  }

  public void MaxiCodeStructuredAppend(bool val)
  {
    if (maxiCodeStructuredAppend == val)
      return;
    maxiCodeStructuredAppend = val;
    Enabled(true);
  }

  public int MaxiCodePosition()
  {
    return maxiCodePosition;
  }

  public void MaxiCodePosition(int val)
  {
    if (maxiCodePosition == val)
      return;
    maxiCodePosition = val;
    Enabled(true);
  }

  public int MaxiCodeCount()
  {
    return maxiCodeCount;
  }

  public void MaxiCodeCount(int val)
  {
    if (maxiCodeCount == val)
      return;
    maxiCodeCount = val;
    Enabled(true);
  }

  public MicroQRCodeVersion MicroQrCodeSize()
  {
    return microQrCodeSize;
  }

  public void MicroQrCodeSize(MicroQRCodeVersion val)
  {
    if (microQrCodeSize == val)
      return;
    microQrCodeSize = val;
    Enabled(true);
  }

  public Size RenderSize()
  {
    return renderSize;
  }

  public void RenderSize(Size val)
  {
    renderSize = val;
  }

  public FontUnit TextFontUnit()
  {
    return textFontUnit;
  }

  public void TextFontUnit(FontUnit val)
  {
    textFontUnit = val;
  }

  public string WatermarkText()
  {
    return watermarkText;
  }

  public void WatermarkText(string val)
  {
    // LoadFontResources overwrites whatever is stored here when it takes the trial path.
    watermarkText = val;
  }

  public Alignment ActualTextAlignment()
  {
    return actualTextAlignment;
  }

  /// <summary>
  /// When the requested alignment equals the stored text alignment, SwapAlignment mirrors it.
  /// Example: with textAlignment BelowCenter, setting BelowCenter here makes textAlignment
  /// AboveCenter while actualTextAlignment stays BelowCenter.
  /// </summary>
  public void ActualTextAlignment(Alignment val)
  {
    if (val.Equals(textAlignment))
      SwapAlignment(val, "below");
    // SwapAlignment already stores val here when it runs with "below", so this assignment gives
    // the same result either way.
    actualTextAlignment = val;
  }

  public FontFamily CaptionFontFamily()
  {
    return captionFontFamily;
  }

  public void CaptionFontFamily(FontFamily val)
  {
    captionFontFamily = val;
  }

  public double CaptionFontSize()
  {
    return captionFontSize;
  }

  public void CaptionFontSize(double val)
  {
    // LoadFontResources may reset this size, together with the caption unit, when the caption is
    // below its minimum.
    captionFontSize = val;
  }

  public FontStretch CaptionFontStretch()
  {
    return captionFontStretch;
  }

  public void CaptionFontStretch(FontStretch val)
  {
    captionFontStretch = val;
  }

  public FontStyle CaptionFontStyle()
  {
    return captionFontStyle;
  }

  public void CaptionFontStyle(FontStyle val)
  {
    captionFontStyle = val;
  }

  public FontWeight CaptionFontWeight()
  {
    return captionFontWeight;
  }

  public void CaptionFontWeight(FontWeight val)
  {
    captionFontWeight = val;
  }

  public Brush TextBrush()
  {
    return textBrush;
  }

  public void TextBrush(Brush val)
  {
    // LoadFontResources replaces any brush set here with one built from foregroundColor.
    textBrush = val;
  }

  public FontUnit CaptionFontUnit()
  {
    return captionFontUnit;
  }

  public void CaptionFontUnit(FontUnit val)
  {
    // LoadFontResources may force this unit to Point.
    captionFontUnit = val;
  }

  public bool ExtendedMode()
  {
    return extendedMode;
  }

  public void ExtendedMode(bool val)
  {
    if (extendedMode == val)
      return;
    extendedMode = val;
    Enabled(true);
  }

  public bool ExtraFlag()
  {
    return extraFlag;
  }

  public void ExtraFlag(bool val)
  {
    if (extraFlag == val)
      return;
    extraFlag = val;
    Enabled(true);
  }

  public int DataMatrixRowCount()
  {
    return dataMatrixRowCount;
  }

  public void DataMatrixRowCount(int val)
  {
    if (dataMatrixRowCount == val)
      return;
    dataMatrixRowCount = val;
    Enabled(true);
  }

  public int DataMatrixColumnCount()
  {
    return dataMatrixColumnCount;
  }

  public void DataMatrixColumnCount(int val)
  {
    if (dataMatrixColumnCount == val)
      return;
    dataMatrixColumnCount = val;
    Enabled(true);
  }

  public string Gs1DataMatrixIdentifier()
  {
    return gs1DataMatrixIdentifier;
  }

  public void Gs1DataMatrixIdentifier(string val)
  {
    if (gs1DataMatrixIdentifier == val)
      return;
    gs1DataMatrixIdentifier = val;
    Enabled(true);
  }

  public string MicrWidths()
  {
    return micrWidths;
  }

  public void MicrWidths(string val)
  {
    if (micrWidths == val)
      return;
    micrWidths = val;
    Enabled(true);
  }

  public double MicrSpacing()
  {
    return micrSpacing;
  }

  public void MicrSpacing(double val)
  {
    // Converted and used as the MICR encoder's BarHeight.
    if (micrSpacing == val)
      return;
    micrSpacing = val;
    Enabled(true);
  }

  public string MicrRatios()
  {
    return micrRatios;
  }

  public void MicrRatios(string val)
  {
    if (micrRatios == val)
      return;
    micrRatios = val;
    Enabled(true);
  }

  /// <summary>
  /// Maps each Above* value to its Below* partner and back. An origin of "below" writes the
  /// mirrored value into textAlignment; any other origin writes it into actualTextAlignment. A
  /// value outside the eight cases maps to AboveCenter.
  /// </summary>
  private void SwapAlignment(Alignment val, string origin)
  {
    // A value outside the eight cases keeps this starting value, AboveCenter.
    Alignment alignment = Alignment.AboveCenter;
    switch (val)
    {
      case Alignment.AboveCenter:
        alignment = Alignment.BelowCenter;
        break;
      case Alignment.AboveLeft:
        alignment = Alignment.BelowLeft;
        break;
      case Alignment.AboveRight:
        alignment = Alignment.BelowRight;
        break;
      case Alignment.AboveJustify:
        alignment = Alignment.BelowJustify;
        break;
      case Alignment.BelowCenter:
        alignment = Alignment.AboveCenter;
        break;
      case Alignment.BelowLeft:
        alignment = Alignment.AboveLeft;
        break;
      case Alignment.BelowRight:
        alignment = Alignment.AboveRight;
        break;
      case Alignment.BelowJustify:
        alignment = Alignment.AboveJustify;
        break;
    }
    if (origin == "below")
    {
      // Example: val AboveLeft with origin "below" stores BelowLeft in textAlignment and AboveLeft
      // in actualTextAlignment.
      textAlignment = alignment;
      actualTextAlignment = val;
    }
    else
    {
      actualTextAlignment = alignment;
      textAlignment = val;
    }
  }

  /// <summary>
  /// Mod-10 check digit with weight 3 on every second digit counted from the right, starting at the
  /// rightmost. Example: "12345" gives 5*3+4+3*3+2+1*3 = 33; 33 % 10 = 3, so the result is 7.
  /// </summary>
  public static int ComputeEan13CheckDigit(string data)
  {
    if (data != null && data.Length > 0)
    {
      // val1_2 collects the digits weighted 3 (rightmost, third from the right, and so on) and
      // val1_1 the rest. flag starts true because the scan begins at the rightmost digit.
      int val1_1 = 0;
      int val1_2 = 0;
      bool flag = true;
      for (int index = data.Length - 1; index >= 0; --index)
      {
        // The rightmost digit always gets weight 3, whatever the length. The same input therefore
        // works for EAN-13, EAN-8 and SSCC bodies.
        if (flag)
          val1_2 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        else
          val1_1 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        flag = !flag;
      }
      // Example "400638133393": the digits weighted 3 sum to 23 and the others to 20. 69 + 20 =
      // 89, remainder 9, result 1.
      int num = val1_2 * 3 + val1_1;
      int val2 = num % 10;
      // A remainder of 0 stays 0 instead of becoming 10, so the result is always a single digit.
      if (val2 != 0)
        val2 = 10 - val2;
      return val2;
    }
    // Null or empty input throws. A non-digit character makes int.Parse throw FormatException.
    throw new Exception();
  }

  /// <summary>
  /// Weights from the left: 4 on even indexes, 9 on odd indexes. Example: "12" gives 1*4 + 2*9 =
  /// 22, so the result is 10 - 2 = 8.
  /// </summary>
  public static int ComputeWeightedCheckDigit(string data)
  {
    if (data != null && data.Length > 0)
    {
      // val1_1 collects the even indexes (weight 4) and val1_2 the odd indexes (weight 9). flag
      // starts false, so index 0 goes into val1_1.
      int val1_1 = 0;
      int val1_2 = 0;
      bool flag = false;
      for (int index = 0; index < data.Length; ++index)
      {
        if (flag)
          val1_2 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        else
          val1_1 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        flag = !flag;
      }
      // Example "123": indexes 0 and 2 give (1 + 3) * 4 = 16 and index 1 gives 2 * 9 = 18. The
      // total is 34, remainder 4, result 6.
      int num = val1_2 * 9 + val1_1 * 4;
      int val2 = num % 10;
      if (val2 != 0)
        val2 = 10 - val2;
      return val2;
    }
    throw new Exception();
  }

  /// <summary>
  /// Luhn-style digit. Even indexes from the left are doubled, and a two-digit product is reduced
  /// to the sum of its digits. Example: "7" doubles to 14, which adds 1+4 = 5, so the result is 5.
  /// "12" gives 2 + 2 = 4, so the result is 6.
  /// </summary>
  public static int ComputeLuhnCheckDigit(string data)
  {
    if (data != null && data.Length > 0)
    {
      // num1 sums the doubled digits after reduction, num3 sums the digits that are not doubled,
      // and num5 holds one doubled digit at a time.
      int num1 = 0;
      int num3 = 0;
      // With flag false, index 0 is the first doubled digit. Positions are counted from the left,
      // so adding a leading digit changes which digits are doubled.
      bool flag = false;
      int num5 = 0;
      for (int index = 0; index < data.Length; ++index)
      {
        if (flag)
        {
          num3 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
        else
        {
          num5 = int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * 2;
          // A doubled digit is at most 18, so the two-character split always applies when the
          // product is over 9.
          if (num5 > 9)
            num1 += int.Parse(num5.ToString().Substring(0, 1)) + int.Parse(num5.ToString().Substring(1, 1));
          else
            num1 += num5;
        }
        flag = !flag;
      }
      // Example "79": 7 doubles to 14, which adds 5, and 9 is added as it is. The total is 14,
      // remainder 4, result 6.
      int num6 = num3 + num1;
      int val2 = num6 % 10;
      if (val2 != 0)
        val2 = 10 - val2;
      return val2;
    }
    throw new Exception();
  }

  /// <summary>
  /// Weights from the left: 1 on even indexes, 3 on odd indexes. Example: "12" gives 1 + 2*3 = 7,
  /// so the result is 3. This is mirrored against ComputeEan13CheckDigit, which anchors the weights
  /// on the right.
  /// </summary>
  public static int ComputeVicsCheckDigit(string data)
  {
    if (data != null && data.Length > 0)
    {
      // val1_1 sums the even indexes (weight 1) and val1_2 the odd indexes (weight 3).
      int val1_1 = 0;
      int val1_2 = 0;
      bool flag = false;
      for (int index = 0; index < data.Length; ++index)
      {
        if (flag)
          val1_2 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        else
          val1_1 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        flag = !flag;
      }
      // For even-length input the odd indexes are the same digits ComputeEan13CheckDigit weights
      // 3, so both give the same result: "1234" gives 1 + 6 + 3 + 12 = 22 and result 8 in each.
      // For odd length they differ: "123" gives 0 here and 6 there.
      int num2 = val1_2 * 3 + val1_1;
      int val2 = num2 % 10;
      if (val2 != 0)
        val2 = 10 - val2;
      return val2;
    }
    throw new Exception();
  }

  /// <summary>
  /// Odd indexes are weighted 11 and even indexes 1. The decimal digits of the total are then
  /// summed and taken mod 10, with no 10-minus step. Example: "12" gives 1 + 22 = 23, then 2+3 = 5,
  /// so the result is 5.
  /// </summary>
  public static int ComputeMod11CheckDigit(string data)
  {
    if (data != null && data.Length > 0)
    {
      // val1_1 sums the even indexes (weight 1) and val1_2 the odd indexes (weight 11).
      int val1_1 = 0;
      int val1_2 = 0;
      bool flag = false;
      for (int index = 0; index < data.Length; ++index)
      {
        if (flag)
          val1_2 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        else
          val1_1 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        flag = !flag;
      }
      // Example "123": index 1 gives 2 * 11 = 22 and indexes 0 and 2 give 4. The total is 26, its
      // digit sum is 8, result 8.
      int num1 = val1_2 * 11 + val1_1;
      string str = num1.ToString();
      int num2 = 0;
      // The digit sum runs over the decimal text of the total. "1234" gives 4 + 6 * 11 = 70, digit
      // sum 7, result 7.
      for (int startIndex = 0; startIndex < str.Length; ++startIndex)
        num2 += int.Parse(str.Substring(startIndex, 1));
      return num2 % 10;
    }
    throw new Exception();
  }

  /// <summary>
  /// Passes its arguments to Regex.IsMatch in the order (expr, val). Callers in this file pass the
  /// data first and the pattern second.
  /// </summary>
  public static bool IsMatch(string expr, string val)
  {
    return Regex.IsMatch(expr, val);
  }

  /// <summary>
  /// Any exception, including from null or input shorter than 2 characters, is swallowed and
  /// reported as false.
  /// </summary>
  public static bool HasJanPrefix(string val)
  {
    try
    {
      string str = val.Substring(0, 2);
      return str == "45" || str == "49";
    }
    catch
    {
    }
    return false;
  }

  public static bool HasEan99Prefix(string val)
  {
    try
    {
      // Uses the same guard as HasJanPrefix: null or one-character input ends in the catch and
      // returns false. "99123" returns true.
      string str = val.Substring(0, 2);
      return str == "99";
    }
    catch
    {
    }
    return false;
  }

  /// <summary>
  /// Empty input becomes seven zeros. Six or more characters become "0" plus the first six, the
  /// 7-digit EAN-8 body. Shorter input is left-padded with zeros to 7: "42" gives "0000042".
  /// </summary>
  public static string FormatEanVelocity(string val)
  {
    if (val == null || val.Length == 0)
      return "0000000";
    // Example: "1234567" becomes "0123456", so the seventh character is dropped.
    if (val.Length >= 6)
      return "0" + val.Substring(0, 6);
    return val.PadLeft(7, '0');
  }

  /// <summary>
  /// Hyphens and spaces are removed. A 10-character ISBN becomes "978" plus its first nine
  /// characters, 12 digits in all; the old check character is dropped so the EAN encoder can append
  /// its own. Any other length passes through unchanged.
  /// </summary>
  public static string FormatIsbn(string val)
  {
    if (val == null || val.Length == 0)
      return string.Empty;
    // Example: "0-306-40615-2" is cleaned to "0306406152" and returned as "978030640615".
    string str = val.Replace("-", string.Empty).Replace(" ", string.Empty);
    if (str.Length == 10)
      return "978" + str.Substring(0, 9);
    return str;
  }

  /// <summary>
  /// An 8-character ISSN becomes "977" plus its first seven digits plus "00", 12 digits in all. The
  /// ISSN check character is dropped.
  /// </summary>
  public static string FormatIssn(string val)
  {
    if (val == null || val.Length == 0)
      return string.Empty;
    // Example: "0317-8471" is cleaned to "03178471" and returned as "977031784700".
    string str = val.Replace("-", string.Empty).Replace(" ", string.Empty);
    if (str.Length == 8)
      return "977" + str.Substring(0, 7) + "00";
    return str;
  }

  /// <summary>
  /// A 10-character ISMN becomes "979" plus characters 1 to 8. The leading character and the last
  /// are dropped, giving 11 characters.
  /// </summary>
  public static string FormatIsmn(string val)
  {
    if (val == null || val.Length == 0)
      return string.Empty;
    // Example: "A123456789" becomes "979" plus "12345678", giving "97912345678".
    string str = val.Replace("-", string.Empty).Replace(" ", string.Empty);
    if (str.Length == 10)
      return "979" + str.Substring(1, 8);
    return str;
  }

  /// <summary>
  /// Hyphens and spaces are removed before matching. A 10-character value is checked with the
  /// mod-11 ISBN rule. Any other matching value is checked as EAN-13 on its first 12 digits, so it
  /// needs at least 13 characters or the index throws.
  /// </summary>
  public static bool IsValidIsbn(string val)
  {
    if (val == null || val.Length == 0)
      return false;
    string str = val.Replace("-", string.Empty).Replace(" ", string.Empty);
    // The pattern is anchored only at the end. Any cleaned value whose last ten characters fit it
    // passes this step, including a 13-digit EAN form.
    bool flag = Regex.IsMatch(str, "([0-9]{9}[0-9|X|x]){1}$");
    if (flag)
    {
      // Example: "0306406152" has weighted sum 130 over its first nine digits. 130 % 11 = 9, the
      // check is '2', and that equals character 9.
      if (str.Length == 10)
        flag = ComputeIsbnCheckChar(str.Substring(0, 9)) == str[9];
      else
        flag = BarcodeEncoder2.ComputeCheckDigit(str.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)[0] == str[12];
    }
    return flag;
  }

  /// <summary>
  /// Mod-11 with weights 10 down to 2 over exactly nine digits. Example: "123456789" gives 210; 210
  /// % 11 = 1, so the result is 'X'. A remainder of 0 gives '0'. Any other remainder r gives the
  /// single digit 11 - r.
  /// </summary>
  public static char ComputeIsbnCheckChar(string data)
  {
    if (data != null && data.Length == 9)
    {
      int val1 = 0;
      for (int index = 0; index < data.Length; ++index)
        val1 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture)) * (10 - index);
      int num = val1 % 11;
      if (num == 0)
        return '0';
      if (num == 1)
        return 'X';
      // Example: remainder 9 gives 11 - 9 = 2, returned as the character '2'.
      int val2 = 11 - num;
      return val2.ToString(CultureInfo.InvariantCulture)[0];
    }
    // Any length other than 9, null included, throws ArgumentNullException.
    throw new ArgumentNullException();
  }

  public static bool IsValidIssn(string val)
  {
    if (val == null || val.Length == 0)
      return false;
    string str = val.Replace("-", string.Empty).Replace(" ", string.Empty);
    // Like the ISBN pattern, this one is anchored only at the end. A match needs at least eleven
    // characters ending in "977", five digits, two class characters and one digit.
    bool flag = Regex.IsMatch(str, "((977)[0-9]{5}[0-9|X|x]{2}){1}[0-9]{1}$");
    if (flag)
      flag = ComputeIssnCheckChar(str.Substring(0, 7)) == str[7];
    return flag;
  }

  /// <summary>
  /// Same scheme as ISBN, with weights 8 down to 2 over seven digits. Example: "0317847" gives 120;
  /// 120 % 11 = 10, so the result is '1'.
  /// </summary>
  public static char ComputeIssnCheckChar(string data)
  {
    if (data != null && data.Length == 7)
    {
      int val1 = 0;
      for (int index = 0; index < data.Length; ++index)
        val1 += int.Parse(data[index].ToString(CultureInfo.InvariantCulture)) * (8 - index);
      int num = val1 % 11;
      if (num == 0)
        return '0';
      if (num == 1)
        return 'X';
      int val2 = 11 - num;
      return val2.ToString(CultureInfo.InvariantCulture)[0];
    }
    throw new ArgumentNullException();
  }

  /// <summary>
  /// Always returns exactly 2 or 5 characters. Empty input becomes zeros. Longer input is cut from
  /// the left end, so "12345" becomes "12" in Digits2. Any mode other than Digits5 falls back to
  /// the two-digit form.
  /// </summary>
  private string NormalizeSupplement(string val)
  {
    if (val == null || val.Length == 0)
    {
      // Empty input gives "00" both under Digits2 and under any mode that is neither Digits2 nor
      // Digits5. Only Digits5 gives five zeros.
      if (SupplementMode() == Supplement.Digits2)
        return "00";
      if (SupplementMode() == Supplement.Digits5)
        return "00000";
      return "00";
    }
    if (SupplementMode() == Supplement.Digits2)
    {
      if (val.Length >= 2)
        return val.Substring(0, 2);
      // Example: "7" becomes "07".
      return val.PadLeft(2, '0');
    }
    if (SupplementMode() == Supplement.Digits5)
    {
      if (val.Length >= 5)
        return val.Substring(0, 5);
      return val.PadLeft(5, '0');
    }
    return "00";
  }

  /// <summary>
  /// The check digit is computed as EAN-13 over "0" plus characters 1 to 8, which is nine digits.
  /// It is compared with character 9.
  /// </summary>
  public static bool IsValidIsmn(string val)
  {
    if (val == null || val.Length == 0)
      return false;
    string str = val.Replace("-", string.Empty).Replace(" ", string.Empty);
    // The pattern needs at least twelve digits at the end of the cleaned value.
    bool flag = Regex.IsMatch(str, "([0-9]{12}){1}$");
    if (flag)
      flag = ComputeEan13CheckDigit("0" + str.Substring(1, 8)).ToString(CultureInfo.InvariantCulture)[0] == str[9];
    return flag;
  }

  /// <summary>
  /// Builds a fresh encoder from the current options and stores its layout in Drawing. Any
  /// exception, whether validation, parse or encoder, is swallowed and leaves an empty BarLayout,
  /// so callers see a blank barcode rather than an error.
  /// </summary>
  public void BuildBarcode()
  {
    try
    {
      // Runs first, so the trial font, brush and watermark are in place before any encoder reads
      // them.
      LoadFontResources(forceRefresh, out rendered);
      // If the stored symbology matches no case, this CheckedBarcodeBase is built with only the
      // options applied after the switch, and no data is set.
      BarcodeBase barcode = new CheckedBarcodeBase();
      // Starts as the converted left plus right margin. Only the Frame bearer style later adds the
      // bearer width to it.
      renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right);
      // Reset on every build so a previous symbology's values do not leak.
      isEanUpc = false;
      bearerBarApplied = false;
      // Most branches follow one order: create the encoder, set its own options, set BarHeight,
      // WideRatio and ModuleWidth, check the data, then set Code. A throw at any step jumps
      // straight to the catch.
      switch (Symbology())
      {
        case Neodynamic.Silverlight.Symbology.Codabar:
          // Start and stop characters are set through casts because only the Codabar encoder has
          // them.
          barcode = new CodabarBarcode();
          ((CodabarBarcode) barcode).StartChar(CodabarStartChar());
          ((CodabarBarcode) barcode).StopChar(CodabarStopChar());
          barcode.AddChecksum(IncludeChecksum());
          // In this branch and most linear ones, the converted ModuleWidth option becomes the
          // encoder's BarHeight and the converted Resolution becomes its ModuleWidth.
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Code11:
          // Code 11 uses the plain linear settings and nothing else.
          barcode = new Code11Barcode();
          barcode.AddChecksum(IncludeChecksum());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Code128:
        case Neodynamic.Silverlight.Symbology.SwissPostParcel:
        case Neodynamic.Silverlight.Symbology.Isbt128:
        case Neodynamic.Silverlight.Symbology.HibcLic128:
        case Neodynamic.Silverlight.Symbology.HibcPas128:
        case Neodynamic.Silverlight.Symbology.UspsPicCode128:
        case Neodynamic.Silverlight.Symbology.AustraliaPostDomesticEParcelBarcode:
          // The Code 128 family shares one path. Each variant swaps in its own encoder. Only the
          // generic Code 128 case sets the checksum and subset, in the final else.
          barcode = new ChecksumBarcodeBase();
          // At most one of these conditions can match, because each compares the same stored
          // symbology.
          if (Symbology() == Neodynamic.Silverlight.Symbology.SwissPostParcel)
            barcode = new GroupedCode128();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UspsPicCode128)
            barcode = new SscCode128();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.Isbt128)
          {
            // For Isbt128, the checksum and subset are set here and not in the final else.
            barcode = new Isbt128Barcode();
            ((Isbt128Barcode) barcode).DataStructure = Isbt128Structure();
            barcode.AddChecksum(IncludeChecksum());
            ((Isbt128Barcode) barcode).SetSubset(Code128Subset());
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.HibcLic128)
          {
            // The HIBC 128 encoders get the subset but no AddChecksum call. HibcCheckDigit goes to
            // EscapeOutput.
            barcode = new PrefixedCodeA();
            ((PrefixedCodeA) barcode).EscapeOutput = HibcCheckDigit();
            ((PrefixedCodeA) barcode).SetSubset(Code128Subset());
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.HibcPas128)
          {
            barcode = new SimpleCodeA();
            ((SimpleCodeA) barcode).EscapeOutput = HibcCheckDigit();
            ((SimpleCodeA) barcode).SetSubset(Code128Subset());
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.AustraliaPostDomesticEParcelBarcode)
            barcode = new AustraliaPostDomesticEParcelBarcode2();
          else
          {
            barcode.AddChecksum(IncludeChecksum());
            ((ChecksumBarcodeBase) barcode).SetSubset(Code128Subset());
          }
          // With a bearer bar, twice the bearer width is added to the module width passed to the
          // encoder. Example: module 0.2 with bearer 0.05 gives 0.3 before unit conversion.
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          // From here on, every Code 128 variant gets the same width settings.
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          if (Symbology() == Neodynamic.Silverlight.Symbology.SwissPostParcel)
          {
            // The pattern needs "99" first and then one or more characters from its class, such as
            // letters and digits. It runs after the encoder is configured but before Code is set.
            if (!IsMatch(Data(), "^(99)[0-9{19}0-9|A-Za-z]+$"))
              throw new Exception("SwissPostParcel barcode requires data to start with \"99\" and should be up to 21 alphanumeric characters.");
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UspsPicCode128 && !IsMatch(Data(), "^((94)|(95))[a-zA-Z0-9/\\-]+$"))
            throw new Exception("Pictographs[PIC] Code128 barcode requires data to start with \"94\" or \"95\" and consist only of number, uppercase, slash and dash characters.");
          // Frame style also widens renderedWidth by one bearer width on top of the margins.
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          // Code is set last, after the checks, so data that fails a check never reaches the
          // encoder.
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Code16k:
          // Code16k has no bearer-style test. The converted bearer width is passed to the encoder
          // whatever the style.
          barcode = new Code16kBarcode();
          ((Code16kBarcode) barcode).SetMode(Code16kMode());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          ((Code16kBarcode) barcode).SetBearerBarWidth(Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth()));
          ((Code16kBarcode) barcode).SetQuietZone(new Thickness(Utilities.ConvertBarcodeUnit(Unit(), Margin().Left), Utilities.ConvertBarcodeUnit(Unit(), Margin().Top), Utilities.ConvertBarcodeUnit(Unit(), Margin().Right), Utilities.ConvertBarcodeUnit(Unit(), Margin().Bottom)));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Code39:
        case Neodynamic.Silverlight.Symbology.HibcLic39:
        case Neodynamic.Silverlight.Symbology.HibcPas39:
        case Neodynamic.Silverlight.Symbology.DanishPostal39:
        case Neodynamic.Silverlight.Symbology.FrenchPostal39AR:
          // The variants below replace the generic Code 39 encoder. Only the generic encoder
          // follows IncludeChecksum and FullAsciiMode.
          barcode = new CheckedBarcodeBase();
          if (Symbology() == Neodynamic.Silverlight.Symbology.HibcLic39)
          {
            barcode = new PrefixedCodeB();
            ((PrefixedCodeB) barcode).EscapeOutput = HibcCheckDigit();
            // Both HIBC variants force the checksum off and full ASCII on, whatever
            // IncludeChecksum and FullAsciiMode say.
            barcode.AddChecksum(false);
            ((PrefixedCodeB) barcode).SetFullAsciiMode(true);
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.HibcPas39)
          {
            barcode = new SimpleCodeB();
            ((SimpleCodeB) barcode).EscapeOutput = HibcCheckDigit();
            barcode.AddChecksum(false);
            ((SimpleCodeB) barcode).SetFullAsciiMode(true);
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.DanishPostal39)
            barcode = new Mod11CheckedBarcode();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.FrenchPostal39AR)
            barcode = new FrenchPostal39ARBarcode();
          else
          {
            barcode.AddChecksum(IncludeChecksum());
            ((CheckedBarcodeBase) barcode).SetFullAsciiMode(FullAsciiMode());
          }
          // DanishPostal39 and FrenchPostal39AR get no AddChecksum call above, so their encoders
          // keep whatever checksum setting they start with.
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          // Here Code is set before the Frame width test. Neither step reads what the other
          // writes, so their order does not change the result.
          barcode.Code(Data());
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          break;
        case Neodynamic.Silverlight.Symbology.Code93:
          // Code 93 takes its extended mode from FullAsciiMode, the same option Code 39 uses.
          barcode = new Code93Barcode();
          barcode.AddChecksum(IncludeChecksum());
          ((Code93Barcode) barcode).SetExtendedMode(FullAsciiMode());
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          break;
        case Neodynamic.Silverlight.Symbology.DataMatrix:
        case Neodynamic.Silverlight.Symbology.Semacode:
          // DataMatrix gets no BarHeight, WideRatio or ModuleWidth. Its cell size comes from
          // BottomBorderWidth.
          barcode = new DataMatrixSymbol();
          ((DataMatrixSymbol) barcode).SetEncoding(Symbology() == Neodynamic.Silverlight.Symbology.Semacode ? DataMatrixEncoding.Text : DataMatrixEncodingMode());
          ((DataMatrixSymbol) barcode).SetFormat(DataMatrixFormat());
          ((DataMatrixSymbol) barcode).SetModuleSize(Utilities.ConvertBarcodeUnit(Unit(), BottomBorderWidth()));
          ((DataMatrixSymbol) barcode).SetUseEscapes(ForceRectangular());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Ean13:
        case Neodynamic.Silverlight.Symbology.Isbn:
        case Neodynamic.Silverlight.Symbology.Jan13:
        case Neodynamic.Silverlight.Symbology.Ean99:
        case Neodynamic.Silverlight.Symbology.Issn:
        case Neodynamic.Silverlight.Symbology.Ismn:
        case Neodynamic.Silverlight.Symbology.Ean13CCA:
        case Neodynamic.Silverlight.Symbology.Ean13CCB:
          // EAN-13, JAN-13, EAN-99, ISBN, ISSN, ISMN and both EAN-13 composites share this
          // encoder.
          barcode = new Ean13Barcode();
          barcode.AddChecksum(IncludeChecksum());
          ((Ean13Barcode) barcode).SupplementMode(SupplementMode());
          ((Ean13Barcode) barcode).CharSpacing(Utilities.ConvertBarcodeUnit(Unit(), EanSpacing()));
          ((Ean13Barcode) barcode).GapWidth(Utilities.ConvertBarcodeUnit(Unit(), SupplementSpacing()));
          ((Ean13Barcode) barcode).Label(SupplementData());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          // The prefix checks run before SetData, so a wrong prefix throws and the catch below
          // leaves an empty layout.
          if (Symbology() == Neodynamic.Silverlight.Symbology.Jan13 && !HasJanPrefix(Data()))
            throw new Exception("Jan13 barcode requires data to start with 45 or 49");
          // HasEan99Prefix returns false for null or one-character data, so such data throws here
          // as well.
          if (Symbology() == Neodynamic.Silverlight.Symbology.Ean99 && !HasEan99Prefix(Data()))
            throw new Exception("Ean99 barcode requires data to start with 99");
          // ISBN, ISSN and ISMN data is reshaped into its EAN-13 body before encoding. The raw
          // value is never encoded.
          if (Symbology() == Neodynamic.Silverlight.Symbology.Isbn)
            barcode.Code(FormatIsbn(Data()));
          else if (Symbology() == Neodynamic.Silverlight.Symbology.Issn)
            barcode.Code(FormatIssn(Data()));
          else if (Symbology() == Neodynamic.Silverlight.Symbology.Ismn)
            barcode.Code(FormatIsmn(Data()));
          else
            barcode.Code(Data());
          ((Ean13Barcode) barcode).ShowText(SubsetFixed());
          // The composite variants set compositeMode to 1 for CCA or 2 for CCB. Plain EAN-13
          // leaves the encoder's starting value.
          if (Symbology() == Neodynamic.Silverlight.Symbology.Ean13CCA)
            ((Ean13Barcode) barcode).compositeMode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.Ean13CCB)
            ((Ean13Barcode) barcode).compositeMode = 2;
          // Reached only when every step above succeeded. The reset at the start means a build
          // that throws leaves this false.
          isEanUpc = true;
          break;
        case Neodynamic.Silverlight.Symbology.Ean8:
        case Neodynamic.Silverlight.Symbology.EanVelocity:
        case Neodynamic.Silverlight.Symbology.Jan8:
        case Neodynamic.Silverlight.Symbology.Ean8CCA:
        case Neodynamic.Silverlight.Symbology.Ean8CCB:
          // EAN-8, EAN Velocity, JAN-8 and both EAN-8 composites share this encoder.
          barcode = new Ean8Barcode();
          barcode.AddChecksum(IncludeChecksum());
          ((Ean8Barcode) barcode).SupplementMode(SupplementMode());
          ((Ean8Barcode) barcode).CharSpacing(Utilities.ConvertBarcodeUnit(Unit(), EanSpacing()));
          ((Ean8Barcode) barcode).GapWidth(Utilities.ConvertBarcodeUnit(Unit(), SupplementSpacing()));
          ((Ean8Barcode) barcode).Label(SupplementData());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          // JAN-8 uses the same 45/49 prefix test as JAN-13.
          if (Symbology() == Neodynamic.Silverlight.Symbology.Jan8 && !HasJanPrefix(Data()))
            throw new Exception("Jan13 barcode requires data to start with 45 or 49");
          // Example: EAN Velocity data "1234567" is passed to the encoder as "0123456".
          if (Symbology() == Neodynamic.Silverlight.Symbology.EanVelocity)
            barcode.Code(FormatEanVelocity(Data()));
          else
            barcode.Code(Data());
          ((Ean8Barcode) barcode).ShowText(SubsetFixed());
          // On EAN-8 the composite level goes into fallbackMode instead of compositeMode.
          if (Symbology() == Neodynamic.Silverlight.Symbology.Ean8CCA)
            ((Ean8Barcode) barcode).fallbackMode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.Ean8CCB)
            ((Ean8Barcode) barcode).fallbackMode = 2;
          isEanUpc = true;
          break;
        case Neodynamic.Silverlight.Symbology.Industrial2of5:
          // Industrial 2 of 5 applies the Frame width before setting Code, the other way round
          // from Code 39.
          barcode = new DigitPatternBarcode();
          barcode.AddChecksum(IncludeChecksum());
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Matrix2of5:
          // Matrix 2 of 5 repeats the Industrial 2 of 5 steps with its own encoder.
          barcode = new DigitPatternWriter();
          barcode.AddChecksum(IncludeChecksum());
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Interleaved2of5:
        case Neodynamic.Silverlight.Symbology.DeutschePostLeitcode:
        case Neodynamic.Silverlight.Symbology.DeutschePostIdentcode:
        case Neodynamic.Silverlight.Symbology.UspsTrayLabel:
        case Neodynamic.Silverlight.Symbology.UspsSackLabel:
        case Neodynamic.Silverlight.Symbology.Opc:
        case Neodynamic.Silverlight.Symbology.Itf14:
        case Neodynamic.Silverlight.Symbology.ItalianPost25:
          // PatternWriter stays for Interleaved 2 of 5 and the USPS tray and sack labels. The ifs
          // below replace it for the other five types.
          barcode = new PatternWriter();
          if (Symbology() == Neodynamic.Silverlight.Symbology.DeutschePostIdentcode)
            barcode = new Interleaved2Of5Barcode();
          if (Symbology() == Neodynamic.Silverlight.Symbology.DeutschePostLeitcode)
            barcode = new Interleaved2Of5WideBarcode();
          if (Symbology() == Neodynamic.Silverlight.Symbology.Itf14)
            barcode = new PatternRenderer();
          if (Symbology() == Neodynamic.Silverlight.Symbology.Opc)
            barcode = new PostalBarcode();
          if (Symbology() == Neodynamic.Silverlight.Symbology.ItalianPost25)
            barcode = new PairedDigitBarcode();
          // Sack and tray labels always encode without a checksum. Identcode, Leitcode and ITF-14
          // always encode with one. The other types follow IncludeChecksum.
          if (Symbology() == Neodynamic.Silverlight.Symbology.UspsSackLabel || Symbology() == Neodynamic.Silverlight.Symbology.UspsTrayLabel)
            barcode.AddChecksum(false);
          else if (Symbology() == Neodynamic.Silverlight.Symbology.DeutschePostIdentcode || Symbology() == Neodynamic.Silverlight.Symbology.DeutschePostLeitcode || Symbology() == Neodynamic.Silverlight.Symbology.Itf14)
            barcode.AddChecksum(true);
          else
            barcode.AddChecksum(IncludeChecksum());
          // Bearer handling here is the same as in the Code 128 and Code 39 branches.
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          // Example: "12345", "12345-6789" and "42012345" pass. "1234" fails and throws.
          if (Symbology() == Neodynamic.Silverlight.Symbology.UspsSackLabel && !IsMatch(Data(), "^(420)?[0-9]{5}(-[0-9]{4})?$"))
            throw new Exception("UspsSackLabel data requiere a valid ZIP Code");
          // Example: "92020" followed by 20 digits, 25 characters in all, passes. A prefix other
          // than the four listed throws.
          if (Symbology() == Neodynamic.Silverlight.Symbology.UspsTrayLabel && !IsMatch(Data(), "^(92020|914319|915557|926123)[0-9]{20,21}$"))
            throw new Exception("UspsTrayLabel data requiere 25-26 digits starting with 92020, 914319, 915557, or 926123");
          // Each fixed-length check below runs after the encoder is configured but before Code is
          // set. A failure discards the encoder through the catch.
          if (Symbology() == Neodynamic.Silverlight.Symbology.DeutschePostIdentcode && !IsMatch(Data(), "^[0-9]{12}$"))
            throw new Exception("DeutschePostIdentcode barcode requires exactly 12 digits");
          if (Symbology() == Neodynamic.Silverlight.Symbology.DeutschePostLeitcode && !IsMatch(Data(), "^[0-9]{13}$"))
            throw new Exception("DeutschePostLeitcode barcode requires exactly 13 digits");
          if (Symbology() == Neodynamic.Silverlight.Symbology.Itf14 && !IsMatch(Data(), "^[0-9]{13}$"))
            throw new Exception("Itf14 barcode requires exactly 13 digits");
          if (Symbology() == Neodynamic.Silverlight.Symbology.Opc && !IsMatch(Data(), "^[0-9]{12}$"))
            throw new Exception("Opc barcode requires exactly 12 digits");
          if (Symbology() == Neodynamic.Silverlight.Symbology.ItalianPost25 && !IsMatch(Data(), "^[0-9]{12}$"))
            throw new Exception("ItalianPost25 barcode requires exactly 12 digits");
          // Reached only when the check for the current type passed, or when the type has no check
          // here.
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Msi:
          // MSI uses the plain linear settings plus its checksum mode.
          barcode = new ChecksumEncoder();
          barcode.AddChecksum(IncludeChecksum());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          // The checksum mode is applied after the data is set.
          barcode.Code(Data());
          ((ChecksumEncoder) barcode).SetChecksum(MsiChecksumMode());
          break;
        case Neodynamic.Silverlight.Symbology.Pdf417:
        case Neodynamic.Silverlight.Symbology.CompactPdf417:
        case Neodynamic.Silverlight.Symbology.MacroPdf417:
          // Pdf417Barcode serves PDF417, CompactPdf417 and MacroPdf417. Row and column counts are
          // passed unchanged.
          barcode = new Pdf417Barcode();
          ((Pdf417Barcode) barcode).SetCompaction(Pdf417Compaction());
          ((Pdf417Barcode) barcode).SetErrorLevel(Pdf417ErrorLevel());
          ((Pdf417Barcode) barcode).SetColumns(Pdf417Columns());
          ((Pdf417Barcode) barcode).SetRows(Pdf417Rows());
          ((Pdf417Barcode) barcode).SetTruncated(Pdf417Truncated());
          // CompactPdf417 forces truncation regardless of the Pdf417Truncated option.
          if (Symbology() == Neodynamic.Silverlight.Symbology.CompactPdf417)
            ((Pdf417Barcode) barcode).SetTruncated(true);
          // Only MacroPdf417 receives segment count, index and file id.
          if (Symbology() == Neodynamic.Silverlight.Symbology.MacroPdf417)
          {
            ((Pdf417Barcode) barcode).SetSegmentCount(MacroSegmentCount());
            ((Pdf417Barcode) barcode).SetSegmentIndex(MacroSegmentIndex());
            ((Pdf417Barcode) barcode).SetFileId(MacroFileId());
          }
          ((Pdf417Barcode) barcode).SetRowHeight(Pdf417RowHeight());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.MicroPdf417:
          // MicroPdf417 always receives the macro segment settings, even when they are still the
          // defaults 0, 0 and empty.
          barcode = new MicroPdf417Barcode();
          ((MicroPdf417Barcode) barcode).SetVersion(MicroPdf417Size());
          ((MicroPdf417Barcode) barcode).SetCompaction(Pdf417Compaction());
          ((MicroPdf417Barcode) barcode).SetSegmentCount(MacroSegmentCount());
          ((MicroPdf417Barcode) barcode).SetSegmentIndex(MacroSegmentIndex());
          ((MicroPdf417Barcode) barcode).SetFileId(MacroFileId());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Planet:
        case Neodynamic.Silverlight.Symbology.Postnet:
          // Postnet and Planet take their heights from BarHeight and GuardSpacing, not from
          // ModuleWidth.
          barcode = new NumericBarcode();
          if (Symbology() == Neodynamic.Silverlight.Symbology.Planet)
            barcode = new AlternateNumericBarcode();
          barcode.AddChecksum(IncludeChecksum());
          ((NumericBarcode) barcode).BarHeight(Utilities.ConvertBarcodeUnit(Unit(), BarHeight()));
          ((NumericBarcode) barcode).ShortBarHeight(Utilities.ConvertBarcodeUnit(Unit(), GuardSpacing()));
          // Each Postnet or Planet digit then moves the cursor by ModuleWidth plus ModuleWidth
          // times WideRatio, which is three narrow widths with the default ratio of 2.
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.UpcA:
        case Neodynamic.Silverlight.Symbology.UpcACCA:
        case Neodynamic.Silverlight.Symbology.UpcACCB:
          // UPC-A composites set SupplementMode2 to 1 for CCA or 2 for CCB.
          barcode = new UpcABarcode();
          barcode.AddChecksum(IncludeChecksum());
          ((UpcABarcode) barcode).SupplementMode(SupplementMode());
          ((UpcABarcode) barcode).CharSpacing(Utilities.ConvertBarcodeUnit(Unit(), EanSpacing()));
          ((UpcABarcode) barcode).GapWidth(Utilities.ConvertBarcodeUnit(Unit(), SupplementSpacing()));
          ((UpcABarcode) barcode).Label(SupplementData());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          ((UpcABarcode) barcode).ShowText(SubsetFixed());
          if (Symbology() == Neodynamic.Silverlight.Symbology.UpcACCA)
            ((UpcABarcode) barcode).SupplementMode2 = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UpcACCB)
            ((UpcABarcode) barcode).SupplementMode2 = 2;
          isEanUpc = true;
          break;
        case Neodynamic.Silverlight.Symbology.UpcE:
        case Neodynamic.Silverlight.Symbology.UpcECCA:
        case Neodynamic.Silverlight.Symbology.UpcECCB:
          // UPC-E also takes UpcEMode as its NumberSystem. The composite level goes into
          // SupplementMode3.
          barcode = new UpcEBarcode();
          barcode.AddChecksum(IncludeChecksum());
          ((UpcEBarcode) barcode).SupplementMode(SupplementMode());
          ((UpcEBarcode) barcode).CharSpacing(Utilities.ConvertBarcodeUnit(Unit(), EanSpacing()));
          ((UpcEBarcode) barcode).GapWidth(Utilities.ConvertBarcodeUnit(Unit(), SupplementSpacing()));
          ((UpcEBarcode) barcode).Label(SupplementData());
          ((UpcEBarcode) barcode).NumberSystem(UpcEMode());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          ((UpcEBarcode) barcode).ShowText(SubsetFixed());
          if (Symbology() == Neodynamic.Silverlight.Symbology.UpcECCA)
            ((UpcEBarcode) barcode).SupplementMode3 = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UpcECCB)
            ((UpcEBarcode) barcode).SupplementMode3 = 2;
          isEanUpc = true;
          break;
        case Neodynamic.Silverlight.Symbology.UccEan128:
        case Neodynamic.Silverlight.Symbology.Sscc18:
        case Neodynamic.Silverlight.Symbology.Scc14:
        case Neodynamic.Silverlight.Symbology.UspsPicUccEan128:
        case Neodynamic.Silverlight.Symbology.FedExGround96:
        case Neodynamic.Silverlight.Symbology.VicsBol:
        case Neodynamic.Silverlight.Symbology.VicsScacPro:
        case Neodynamic.Silverlight.Symbology.GS1128:
        case Neodynamic.Silverlight.Symbology.UspsIntelligentMailContainerBarcode:
        case Neodynamic.Silverlight.Symbology.UccEan128CCA:
        case Neodynamic.Silverlight.Symbology.UccEan128CCB:
        case Neodynamic.Silverlight.Symbology.UccEan128CCC:
        case Neodynamic.Silverlight.Symbology.GS1128CCA:
        case Neodynamic.Silverlight.Symbology.GS1128CCB:
        case Neodynamic.Silverlight.Symbology.GS1128CCC:
          // GS1128Barcode is kept for UCC/EAN-128, GS1-128 and their composites. The chain below
          // swaps in the encoder for each special type.
          barcode = new GS1128Barcode();
          if (Symbology() == Neodynamic.Silverlight.Symbology.FedExGround96)
            barcode = new FedExGround96Barcode();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UspsPicUccEan128)
            barcode = new DateCode();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.VicsBol)
            barcode = new CheckDigitCode();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.VicsScacPro)
            barcode = new VicsScacProBarcode();
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UspsIntelligentMailContainerBarcode)
            barcode = new ValidatedCode();
          // Every type in this family follows IncludeChecksum; none forces the checksum on or off.
          barcode.AddChecksum(IncludeChecksum());
          // For the composite GS1-128 variants this permanently sets the stored BearerBarWidth to
          // 0, so the test below never applies a bearer. The zero stays after switching to another
          // symbology.
          if (Symbology() == Neodynamic.Silverlight.Symbology.UccEan128CCA || Symbology() == Neodynamic.Silverlight.Symbology.UccEan128CCB || Symbology() == Neodynamic.Silverlight.Symbology.UccEan128CCC || Symbology() == Neodynamic.Silverlight.Symbology.GS1128CCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1128CCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1128CCC)
            BearerBarWidth(0.0);
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          if (Symbology() == Neodynamic.Silverlight.Symbology.Sscc18)
          {
            // Example: "12345678901234567" has even-index digits summing to 41 and odd-index
            // digits to 32. 123 + 32 = 155 gives check 5, so "123456789012345675" is encoded.
            if (!IsMatch(Data(), "^[0-9]{17}$"))
              throw new Exception("SSCC18 barcode requires exactly 17 digits\r\n");
            // SSCC-18 appends its own check digit: the 17 given digits become 18.
            barcode.Code(Data() + ComputeEan13CheckDigit(Data()).ToString());
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.Scc14)
          {
            // Example: for "0123456789012" the digit is computed from "23456789012": 66 + 25 = 91,
            // check 9. The value encoded is "01234567890129".
            if (!IsMatch(Data(), "^[0-2]{1}[0-9]{12}$"))
              throw new Exception("SCC14 barcode requires exactly 13 digits and the first digit should be 0,1 or 2");
            // The SCC-14 check digit is computed from the digits after the first two. It is
            // appended to all 13 given digits, giving 14.
            barcode.Code(Data() + ComputeEan13CheckDigit(Data().Substring(2)).ToString());
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.FedExGround96)
          {
            // The pattern fixes the length at 23 characters: "92" or "9Y", then "55", then "01",
            // then 17 digits.
            if (!IsMatch(Data(), "^(92|9Y){1}(55){1}(01){1}[0-9]{17}$"))
              throw new Exception("FedEx Ground 96 barcode does not match the required format\r\n");
            barcode.Code(Data());
          }
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UspsPicUccEan128)
          {
            // This is the same pattern ValidateData uses for this type.
            if (!IsMatch(Data(), "^(94|95){1}[a-zA-Z0-9/\\-]+$"))
              throw new Exception("Pictographs[PIC] UCCEAN128 barcode requires data to start with \"94\" or \"95\" and consist only of number, uppercase, slash and dash characters.");
            barcode.Code(Data());
          }
          else
            barcode.Code(Data());
          // The composite level is set after Code. Plain UCC/EAN-128 and GS1-128 keep the
          // encoder's starting level.
          if (Symbology() == Neodynamic.Silverlight.Symbology.UccEan128CCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1128CCA)
            ((GS1128Barcode) barcode).level = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UccEan128CCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1128CCB)
            ((GS1128Barcode) barcode).level = 2;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.UccEan128CCC || Symbology() == Neodynamic.Silverlight.Symbology.GS1128CCC)
            ((GS1128Barcode) barcode).level = 3;
          break;
        case Neodynamic.Silverlight.Symbology.UspsOneCode4CB:
        case Neodynamic.Silverlight.Symbology.UspsIntelligentMail:
          // USPS Intelligent Mail gets no AddChecksum, BarHeight or ModuleWidth. Its bars are
          // sized only by the spacing, tracker height and tracker width set here.
          barcode = new SerialBarcode();
          ((SerialBarcode) barcode).BarsSpacing(Utilities.ConvertBarcodeUnit(Unit(), StrokeWidth()));
          ((SerialBarcode) barcode).TrackerBarHeight(Utilities.ConvertBarcodeUnit(Unit(), ShortBarLength()));
          ((SerialBarcode) barcode).TrackerBarWidth(Utilities.ConvertBarcodeUnit(Unit(), LongBarLength()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.RoyalMail:
        case Neodynamic.Silverlight.Symbology.RoyalTpgPostKix:
        case Neodynamic.Silverlight.Symbology.SingaporePost:
          // Royal Mail, KIX and Singapore Post share AlphanumericBarcode.
          barcode = new AlphanumericBarcode();
          ((AlphanumericBarcode) barcode).BarsSpacing(Utilities.ConvertBarcodeUnit(Unit(), StrokeWidth()));
          ((AlphanumericBarcode) barcode).TrackerBarHeight(Utilities.ConvertBarcodeUnit(Unit(), ShortBarLength()));
          ((AlphanumericBarcode) barcode).TrackerBarWidth(Utilities.ConvertBarcodeUnit(Unit(), LongBarLength()));
          // KIX forces both start/stop and checksum off, whatever UseStandardFormat and
          // IncludeChecksum say.
          if (Symbology() == Neodynamic.Silverlight.Symbology.RoyalTpgPostKix)
          {
            ((AlphanumericBarcode) barcode).WithStartStop(false);
            barcode.AddChecksum(false);
          }
          else
          {
            ((AlphanumericBarcode) barcode).WithStartStop(UseStandardFormat());
            barcode.AddChecksum(IncludeChecksum());
          }
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.AustraliaPost:
          // Australia Post is sized like the other four-state types and makes no checksum call.
          barcode = new AustraliaPostBarcode();
          ((AustraliaPostBarcode) barcode).BarsSpacing(Utilities.ConvertBarcodeUnit(Unit(), StrokeWidth()));
          ((AustraliaPostBarcode) barcode).TrackerBarHeight(Utilities.ConvertBarcodeUnit(Unit(), ShortBarLength()));
          ((AustraliaPostBarcode) barcode).TrackerBarWidth(Utilities.ConvertBarcodeUnit(Unit(), LongBarLength()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Pzn:
          // PZN uses the plain linear settings.
          barcode = new PznBarcode();
          barcode.AddChecksum(IncludeChecksum());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.NumlyNumber:
          // Numly Number sets only the narrow width and turns full ASCII off. Its bar height and
          // wide ratio stay at the encoder's values.
          barcode = new GroupedCode();
          ((GroupedCode) barcode).SetFullAsciiMode(false);
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.QRCode:
          // QR Code sets no linear sizes. The converted ScaleFactor becomes its module spacing.
          barcode = new QrCodeBarcode();
          ((QrCodeBarcode) barcode).SetEncodingMode(QrCodeEncodingMode());
          ((QrCodeBarcode) barcode).SetVersion(QrCodeSize());
          ((QrCodeBarcode) barcode).SetErrorCorrection(QrCodeErrorLevel());
          ((QrCodeBarcode) barcode).ModuleSpacing(Utilities.ConvertBarcodeUnit(Unit(), ScaleFactor()));
          ((QrCodeBarcode) barcode).SetEscapesEnabled(ExtendedMode());
          barcode.Code(Data());
          break;
        // No data is set: the FIM type alone selects the pattern.
        case Neodynamic.Silverlight.Symbology.UspsFim:
          barcode = new UspsFimBarcode();
          ((UspsFimBarcode) barcode).SetFimType(FimType());
          // FIM is sized like a linear code even though no data is set.
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          break;
        // No data is set: only the bar count drives the output.
        case Neodynamic.Silverlight.Symbology.UspsHorizontalBars:
          barcode = new BarRow();
          ((BarRow) barcode).Overshoot(HorizontalBarCount());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          break;
        case Neodynamic.Silverlight.Symbology.Telepen:
          // Telepen's encoding mode comes from TelepenEncodingMode.
          barcode = new TelepenBarcode();
          barcode.AddChecksum(IncludeChecksum());
          ((TelepenBarcode) barcode).EncodingMode(TelepenEncodingMode());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Pharmacode:
          // Pharmacode takes BarHeight and WideRatio from the common options and uses its own
          // three converted lengths for bars and gaps.
          barcode = new PharmacodeBarcode();
          barcode.AddChecksum(IncludeChecksum());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          ((PharmacodeBarcode) barcode).WideBarWidth(Utilities.ConvertBarcodeUnit(Unit(), PharmacodeWideBar()));
          ((PharmacodeBarcode) barcode).NarrowBarWidth(Utilities.ConvertBarcodeUnit(Unit(), PharmacodeNarrowBar()));
          ((PharmacodeBarcode) barcode).GapWidth(Utilities.ConvertBarcodeUnit(Unit(), PharmacodeBarHeight()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.Code32:
          // Code 32 gets no AddChecksum call, so its encoder keeps its own checksum setting.
          barcode = new NumericCheckedBarcode();
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.AztecCode:
          // Aztec sets no linear sizes. TopBorderWidth, converted, sets its module size.
          barcode = new AztecCodeBarcode();
          ((AztecCodeBarcode) barcode).SetFormat(AztecFormat());
          ((AztecCodeBarcode) barcode).SetLayers(AztecLayers());
          ((AztecCodeBarcode) barcode).SetSymbolSize(AztecSymbolSize());
          ((AztecCodeBarcode) barcode).SetModuleSize(Utilities.ConvertBarcodeUnit(Unit(), TopBorderWidth()));
          ((AztecCodeBarcode) barcode).SetExtraFlag(ExtraFlag());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.EanUpcAddOn2:
        case Neodynamic.Silverlight.Symbology.EanUpcAddOn5:
          // Add-on 2 encodes 2 digits; add-on 5 encodes 5.
          int supplementDigits = Symbology() == Neodynamic.Silverlight.Symbology.EanUpcAddOn2 ? 2 : 5;
          // BuildBarcode does not check the digit count here. ValidateData requires exactly 2 or 5
          // digits.
          barcode = new SupplementBarcode(supplementDigits);
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectional:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14:
        case Neodynamic.Silverlight.Symbology.Rss14:
        case Neodynamic.Silverlight.Symbology.GS1DataBarTruncated:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14Truncated:
        case Neodynamic.Silverlight.Symbology.Rss14Truncated:
        case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14CCA:
        case Neodynamic.Silverlight.Symbology.Rss14CCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCB:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14CCB:
        case Neodynamic.Silverlight.Symbology.Rss14CCB:
        case Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCA:
        case Neodynamic.Silverlight.Symbology.Rss14TruncatedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCB:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCB:
        case Neodynamic.Silverlight.Symbology.Rss14TruncatedCCB:
          // The omnidirectional and truncated DataBar types share PostalEncoder. Its mode is set
          // after Code.
          barcode = new PostalEncoder();
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          // mode 1 marks the CCA variants and 2 the CCB variants. The plain types keep the
          // encoder's starting mode.
          if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14CCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCA || Symbology() == Neodynamic.Silverlight.Symbology.Rss14CCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCA || Symbology() == Neodynamic.Silverlight.Symbology.Rss14TruncatedCCA)
            ((PostalEncoder) barcode).mode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14CCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCB || Symbology() == Neodynamic.Silverlight.Symbology.Rss14CCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCB || Symbology() == Neodynamic.Silverlight.Symbology.Rss14TruncatedCCB)
            ((PostalEncoder) barcode).mode = 2;
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataBarStacked:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14Stacked:
        case Neodynamic.Silverlight.Symbology.Rss14Stacked:
        case Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCA:
        case Neodynamic.Silverlight.Symbology.Rss14StackedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCB:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCB:
        case Neodynamic.Silverlight.Symbology.Rss14StackedCCB:
          // DataBar Stacked sets no BarHeight, unlike the omnidirectional branch above.
          barcode = new BarcodeRenderer();
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCA || Symbology() == Neodynamic.Silverlight.Symbology.Rss14StackedCCA)
            ((BarcodeRenderer) barcode).mode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCB || Symbology() == Neodynamic.Silverlight.Symbology.Rss14StackedCCB)
            ((BarcodeRenderer) barcode).mode = 2;
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectional:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectional:
        case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectional:
        case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
        case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCB:
        case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
        case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCB:
          // Stacked Omnidirectional uses the same settings as the omnidirectional branch, with its
          // own encoder.
          barcode = new FourStateBarcode();
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCA || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCA || Symbology() == Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCA)
            ((FourStateBarcode) barcode).mode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCB || Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCB || Symbology() == Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCB)
            ((FourStateBarcode) barcode).mode = 2;
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataBarLimited:
        case Neodynamic.Silverlight.Symbology.RssLimited:
        case Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCA:
        case Neodynamic.Silverlight.Symbology.RssLimitedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCB:
        case Neodynamic.Silverlight.Symbology.RssLimitedCCB:
          // DataBar Limited marks its composite variants with mode 1 or 2, like the other DataBar
          // branches.
          barcode = new BarcodeEncoder();
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCA || Symbology() == Neodynamic.Silverlight.Symbology.RssLimitedCCA)
            ((BarcodeEncoder) barcode).mode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCB || Symbology() == Neodynamic.Silverlight.Symbology.RssLimitedCCB)
            ((BarcodeEncoder) barcode).mode = 2;
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataBarExpanded:
        case Neodynamic.Silverlight.Symbology.RssExpanded:
        case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCA:
        case Neodynamic.Silverlight.Symbology.RssExpandedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCB:
        case Neodynamic.Silverlight.Symbology.RssExpandedCCB:
          // DataBar Expanded marks its composite variants with mode 1 or 2 after the data is set.
          barcode = new GS1DataBarExpandedBarcode();
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCA || Symbology() == Neodynamic.Silverlight.Symbology.RssExpandedCCA)
            ((GS1DataBarExpandedBarcode) barcode).mode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCB || Symbology() == Neodynamic.Silverlight.Symbology.RssExpandedCCB)
            ((GS1DataBarExpandedBarcode) barcode).mode = 2;
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStacked:
        case Neodynamic.Silverlight.Symbology.RssExpandedStacked:
        case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCA:
        case Neodynamic.Silverlight.Symbology.RssExpandedStackedCCA:
        case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCB:
        case Neodynamic.Silverlight.Symbology.RssExpandedStackedCCB:
          // Expanded Stacked also sets its segment count after the data.
          barcode = new GS1DataBarExpandedStackedBarcode();
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          barcode.WideRatio(ElementSpacing());
          barcode.Code(Data());
          ((GS1DataBarExpandedStackedBarcode) barcode).SetSegments(DataBarExpandedStackedSegments());
          if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCA || Symbology() == Neodynamic.Silverlight.Symbology.RssExpandedStackedCCA)
            ((GS1DataBarExpandedStackedBarcode) barcode).mode = 1;
          else if (Symbology() == Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCB || Symbology() == Neodynamic.Silverlight.Symbology.RssExpandedStackedCCB)
            ((GS1DataBarExpandedStackedBarcode) barcode).mode = 2;
          break;
        case Neodynamic.Silverlight.Symbology.MaxiCode:
          // The mode enum is passed through as its integer value.
          barcode = new MaxiCodeBarcode((int) maxiCodeMode);
          // MaxiCode sets its data before the structured-append settings.
          barcode.Code(Data());
          ((MaxiCodeBarcode) barcode).SetStructuredAppend(MaxiCodeStructuredAppend());
          ((MaxiCodeBarcode) barcode).SetCount(MaxiCodeCount());
          ((MaxiCodeBarcode) barcode).SetPosition(MaxiCodePosition());
          break;
        case Neodynamic.Silverlight.Symbology.MicroQRCode:
          // Micro QR shares encoding, error level, spacing and escapes with QR Code but takes its
          // size from MicroQrCodeSize.
          barcode = new MicroQrCodeBarcode();
          ((MicroQrCodeBarcode) barcode).SetEncodingMode(QrCodeEncodingMode());
          ((MicroQrCodeBarcode) barcode).SetVersion(MicroQrCodeSize());
          ((MicroQrCodeBarcode) barcode).SetErrorCorrection(QrCodeErrorLevel());
          ((MicroQrCodeBarcode) barcode).ModuleSpacing(Utilities.ConvertBarcodeUnit(Unit(), ScaleFactor()));
          ((MicroQrCodeBarcode) barcode).SetEscapesEnabled(ExtendedMode());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.IATA2of5:
          // IATA 2 of 5 repeats the Industrial 2 of 5 steps with its own encoder.
          barcode = new Iata2of5Barcode();
          barcode.AddChecksum(IncludeChecksum());
          if (BearerBarStyle() != Neodynamic.Silverlight.BearerBarStyle.None && BearerBarWidth() > 0)
          {
            bearerBarApplied = true;
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()) + Utilities.ConvertBarcodeUnit(Unit(), 2 * BearerBarWidth()));
          }
          else
            barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          if (BearerBarStyle() == Neodynamic.Silverlight.BearerBarStyle.Frame && BearerBarWidth() > 0)
            renderedWidth = Utilities.ConvertBarcodeUnit(Unit(), Margin().Left + Margin().Right) + Utilities.ConvertBarcodeUnit(Unit(), BearerBarWidth());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.KodakPatchCode:
          // The Kodak patch code sets its data before the size options.
          barcode = new OrdinalLabelRenderer();
          barcode.Code(Data());
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), ModuleWidth()));
          barcode.WideRatio(ElementSpacing());
          barcode.ModuleWidth(Utilities.ConvertBarcodeUnit(Unit(), Resolution()));
          break;
        case Neodynamic.Silverlight.Symbology.GS1DataMatrix:
          // For GS1 DataMatrix, DataMatrixColumnCount goes to SetSymbolCount and
          // DataMatrixRowCount to SetSymbolIndex.
          barcode = new PrefixedValue();
          ((PrefixedValue) barcode).SetEncoding(DataMatrixEncodingMode());
          ((PrefixedValue) barcode).SetFormat(DataMatrixFormat());
          ((PrefixedValue) barcode).SetModuleSize(Utilities.ConvertBarcodeUnit(Unit(), BottomBorderWidth()));
          ((PrefixedValue) barcode).SetSymbolCount(DataMatrixColumnCount());
          ((PrefixedValue) barcode).SetSymbolIndex(DataMatrixRowCount());
          ((PrefixedValue) barcode).SetAppendId(Gs1DataMatrixIdentifier());
          barcode.Code(Data());
          break;
        case Neodynamic.Silverlight.Symbology.MICRE13B:
          barcode = new MicrE13BBarcode();
          // An empty or unparsable width list is ignored, and the encoder keeps its own widths.
          // Values are parsed with the invariant culture, so "0.5" is read the same on every
          // locale.
          try
          {
            string[] strArray1 = micrWidths.Split(',');
            List<double> widths = new List<double>();
            for (int index = 0; index < strArray1.Length; ++index)
              widths.Add(Utilities.ConvertBarcodeUnit(Unit(), Convert.ToDouble(strArray1[index], CultureInfo.InvariantCulture)));
            ((MicrE13BBarcode) barcode).SetWidths(widths.ToArray());
          }
          catch
          {
          }
          try
          {
            // A bad entry anywhere in the list discards the whole ratio list, not only that entry.
            string[] strArray2 = micrRatios.Split(',');
            List<double> ratios = new List<double>();
            for (int index = 0; index < strArray2.Length; ++index)
              ratios.Add(Utilities.ConvertBarcodeUnit(Unit(), Convert.ToDouble(strArray2[index], CultureInfo.InvariantCulture)));
            ((MicrE13BBarcode) barcode).SetRatios(ratios.ToArray());
          }
          catch
          {
          }
          // For MICR the module width comes from MicrSpacing, not ModuleWidth.
          barcode.BarHeight(Utilities.ConvertBarcodeUnit(Unit(), MicrSpacing()));
          // The MICR data is set after widths, ratios and height.
          barcode.Code(Data());
          break;
      }
      // These options are applied after the switch, so they override anything a branch set. The
      // Codabar start/stop flag is passed to every encoder, not only Codabar.
      barcode.DisplayCode(ShowData());
      barcode.DisplayChecksum(ShowQuietZone());
      barcode.UseStartStop(UseCodabarStartStop());
      barcode.ExtendedGuards(ShowText());
      // Example: with the defaults TextGap 0.25 and ModuleWidth 0.2, bars drawn under LongBars are
      // 0.05 taller than the others before conversion.
      barcode.LongBarHeight(Utilities.ConvertBarcodeUnit(Unit(), TextGap()));
      // The default of zero leaves every bar and gap at its nominal width.
      barcode.BarWidthAdjustment(Utilities.ConvertBarcodeUnit(Unit(), MinimumBarWidth()));
      // Must run after every setter. Layout and GetDisplayText read the built result.
      barcode.BuildBarcode();
      // Drawing now refers to the encoder's own layout object.
      Drawing(barcode.Layout());
      // encodedText changes only here, after a build that did not throw.
      encodedText = barcode.GetDisplayText();
    }
    catch
    {
      // Only the layout is reset. renderedWidth, isEanUpc, bearerBarApplied and rendered keep what
      // was set before the throw, and encodedText keeps the previous build's text.
      Drawing(new BarLayout());
    }
  }

  /// <summary>
  /// When stop is true, nothing changes and shown is false. Otherwise the key arrays are picked by
  /// symbology and key content. When the key or code is empty, or Validate returns true, the output
  /// is switched to trial presentation and shown is true.
  /// </summary>
  internal void LoadFontResources(bool stop, out bool shown)
  {
    if (!stop)
    {
      // The three arrays chosen below are passed together to LicenseValidator.Validate. Their
      // contents are not read in this class.
      byte[] numArray1 = null;
      byte[] numArray2 = null;
      byte[] numArray3 = null;
      // An empty key or code alone is enough to select the trial path. Validate is not called in
      // that case.
      bool flag = licenseKey == null || licenseKey.Length == 0 || (licenseCode == null || licenseCode.Length == 0);
      // Every symbology listed by IsCompositeSymbology uses the second set of arrays.
      if (IsCompositeSymbology())
      {
        numArray1 = LicenseValidator.KeyPart4;
        numArray2 = LicenseValidator.KeyPart5;
        numArray3 = LicenseValidator.KeyPart6;
      }
      else if (licenseKey != null && licenseKey.IndexOf(ResourceKeys.TrialTitleKey) != -1)
      {
        // A key containing ResourceKeys.TrialTitleKey also chooses the second set. A null key
        // skips the IndexOf call because of the null test.
        numArray1 = LicenseValidator.KeyPart4;
        numArray2 = LicenseValidator.KeyPart5;
        numArray3 = LicenseValidator.KeyPart6;
      }
      else
      {
        // Every other case uses the first set.
        numArray1 = LicenseValidator.KeyPart1;
        numArray2 = LicenseValidator.KeyPart2;
        numArray3 = LicenseValidator.KeyPart3;
      }
      // When this condition holds, the presentation changes below run. Otherwise only shown is
      // set, to false.
      if (flag || LicenseValidator.Validate(licenseKey, licenseCode, numArray1, numArray2, numArray3))
      {
        // A caption below 5 points, pixels or millimetres, or below 0.2 inch, is reset to points
        // at the size from ResourceKeys.
        if ((captionFontUnit == FontUnit.Point || captionFontUnit == FontUnit.Pixel || captionFontUnit == FontUnit.Millimeter) && captionFontSize < 5.0 || captionFontUnit == FontUnit.Inch && captionFontSize < 0.2)
        {
          // The unit is changed together with the size, so the new size is read as points.
          captionFontUnit = FontUnit.Point;
          captionFontSize = ResourceKeys.TrialDurationDays;
        }
        // The text brush is rebuilt from foregroundColor, which replaces any brush set through
        // TextBrush.
        textBrush = new SolidColorBrush(foregroundColor);
        // The watermark text and the caption font family are built from byte arrays in
        // ResourceKeys. They replace any values set through WatermarkText or CaptionFontFamily.
        watermarkText = Encoding.UTF8.GetString(ResourceKeys.TrialMarkerBytes, 0, ResourceKeys.TrialMarkerBytes.Length);
        captionFontFamily = new FontFamily(Encoding.UTF8.GetString(ResourceKeys.TrialNameBytes, 0, ResourceKeys.TrialNameBytes.Length));
        // BuildBarcode receives this as rendered.
        shown = true;
      }
      else
        shown = false;
    }
    else
      shown = false;
  }

  internal bool IsValid()
  {
    // Returns exactly what ValidateData returns.
    return ValidateData();
  }

  /// <summary>
  /// Checks Data() against the rules for the current symbology without building anything.
  /// Symbologies with no case return false. Several cases accept anything.
  /// </summary>
  internal bool ValidateData()
  {
    // Read once here. Only the HIBC cases replace input, with the check character inserted.
    string input = Data();
    // Starts false, so a symbology with no case below returns false.
    bool flag = false;
    string[] parts;
    int number;
    switch (Symbology())
    {
      case Neodynamic.Silverlight.Symbology.AustraliaPost:
        // Accepts one or more letters, digits, spaces, ASCII punctuation marks and the escaped
        // characters listed in the class.
        flag = Regex.IsMatch(input, "^[-A-Za-z0-9- !\"#$%&'()*+,-./:;<=>?\\@\\[\\\\\\]\\^_`{|}~\\xD8\\x84\\x94\\xA8\\x81]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Codabar:
        // Codabar accepts only digits and - $ : / . +. "A123B" fails because the start and stop
        // letters are not in the class.
        flag = Regex.IsMatch(input, "^[0-9\\+$:\\-/\\.]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Code11:
        // Digits and hyphens only: "123-45" passes.
        flag = Regex.IsMatch(input, "^[0-9-]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Code128:
        // Only the Code128 symbology itself reaches this switch. The other Code 128 family types
        // have cases of their own.
        switch (Code128Subset())
        {
          case Code128.Auto:
            // Auto accepts any 7-bit character, 0x00 to 0x7F.
            flag = Regex.IsMatch(input, "^[\\x00-\\x7F]+$");
            break;
          case Code128.A:
            // Subset A stops at 0x5F, so "ABC" passes and "abc" fails.
            flag = Regex.IsMatch(input, "^[\\x00-\\x5F]+$");
            break;
          case Code128.B:
            // Subset B starts at space, so control characters fail.
            flag = Regex.IsMatch(input, "^[\\x20-\\x7F]+$");
            break;
          case Code128.C:
            // Subset C accepts only digits. A subset value other than these four leaves the result
            // false.
            flag = Regex.IsMatch(input, "^[0-9]+$");
            break;
        }
        break;
      case Neodynamic.Silverlight.Symbology.Code16k:
        // Each Code16k mode has its own pattern. A mode other than these three leaves the result
        // false.
        switch (Code16kMode())
        {
          case Code16k.Mode0:
            flag = Regex.IsMatch(input, "^[\\\\t,\\\\n,0-9]+$");
            break;
          case Code16k.Mode1:
            flag = Regex.IsMatch(input, "^[\\\\t,\\\\n,0-9a-zA-Z+&\\-%\\/.Qpul, ,\\$,\\:,.]+$");
            break;
          case Code16k.Mode2:
            flag = Regex.IsMatch(input, "^[0-9]+$");
            break;
        }
        break;
      case Neodynamic.Silverlight.Symbology.Code39:
      case Neodynamic.Silverlight.Symbology.Code93:
        // Code 39 and Code 93 both use FullAsciiMode to choose between a class that includes
        // lowercase letters and the uppercase-only class.
        if (FullAsciiMode())
          flag = Regex.IsMatch(input, "^[a-zA-Z0-9,.-.+,.\\-,.$,.,.,.,./,.,,., .%,\\/]+$");
        else
          flag = Regex.IsMatch(input, "^[A-Z0-9\\.\\- \\$\\/\\+\\%]+$");
        break;
      case Neodynamic.Silverlight.Symbology.DataMatrix:
      case Neodynamic.Silverlight.Symbology.Semacode:
      case Neodynamic.Silverlight.Symbology.AztecCode:
        // These 2D types accept any data here and leave limits to their encoders.
        flag = true;
        break;
      case Neodynamic.Silverlight.Symbology.DeutschePostIdentcode:
        // Identcode needs exactly 12 digits and Leitcode exactly 13.
        flag = Regex.IsMatch(input, "^[0-9]{12}$");
        break;
      case Neodynamic.Silverlight.Symbology.DeutschePostLeitcode:
        flag = Regex.IsMatch(input, "^[0-9]{13}$");
        break;
      case Neodynamic.Silverlight.Symbology.Ean13:
        // Example: in "4006381333931" the character at index 12 is compared with the computed
        // digit. "400638133393" is accepted only while IncludeChecksum is on.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          // A full-length value must carry a correct check digit. A shorter value is accepted only
          // when the encoder will append the checksum.
          if (input.Length == 13)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 12));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[12];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.Ean8:
        // EAN-8 follows the same rule at length 8, checking the first seven digits against index
        // 7.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 8)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 7));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[7];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.Ean99:
        // The "99" prefix is not checked here; only BuildBarcode checks it.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 13)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 12));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[12];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.EanVelocity:
        // Any run of digits passes. BuildBarcode pads or cuts it with FormatEanVelocity.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Industrial2of5:
      case Neodynamic.Silverlight.Symbology.Interleaved2of5:
      case Neodynamic.Silverlight.Symbology.Msi:
      case Neodynamic.Silverlight.Symbology.Planet:
      case Neodynamic.Silverlight.Symbology.Postnet:
      case Neodynamic.Silverlight.Symbology.Matrix2of5:
      case Neodynamic.Silverlight.Symbology.IATA2of5:
        // These seven types accept digits only, of any length.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Isbn:
        // ISBN, ISSN and ISMN use the static checks, which remove hyphens and spaces first.
        flag = IsValidIsbn(input);
        break;
      case Neodynamic.Silverlight.Symbology.Issn:
        flag = IsValidIssn(input);
        break;
      case Neodynamic.Silverlight.Symbology.Ismn:
        flag = IsValidIsmn(input);
        break;
      case Neodynamic.Silverlight.Symbology.Itf14:
        // ITF-14 needs exactly 13 digits. BuildBarcode always turns the checksum on for it.
        flag = Regex.IsMatch(input, "^[0-9]{13}$");
        break;
      case Neodynamic.Silverlight.Symbology.Jan13:
        // JAN-13 is checked like EAN-13. The 45/49 prefix is checked only in BuildBarcode.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 13)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 12));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[12];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.Jan8:
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 8)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 7));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[7];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.NumlyNumber:
        // Numly Number accepts digits only.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Opc:
        // The pattern fixes the length at 12, so a matching value is then decided by
        // IncludeChecksum().
        flag = Regex.IsMatch(input, "^[0-9]{12}$");
        if (flag)
        {
          if (input.Length == 10)
          {
            int num = ComputeLuhnCheckDigit(input.Substring(0, 9));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[9];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.Pdf417:
      case Neodynamic.Silverlight.Symbology.CompactPdf417:
      case Neodynamic.Silverlight.Symbology.MacroPdf417:
      case Neodynamic.Silverlight.Symbology.MicroPdf417:
        // The PDF417 family is checked by compaction type only, not by size.
        if (Pdf417Compaction() == Pdf417CompactionType.Auto || Pdf417Compaction() == Pdf417CompactionType.Binary)
          flag = true;
        else if (Pdf417Compaction() == Pdf417CompactionType.Numeric)
          flag = Regex.IsMatch(input, "^[0-9]+$");
        else
          flag = Regex.IsMatch(input, "^[\\x00-\\x7F]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Pzn:
        // PZN accepts digits of any length.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        break;
      case Neodynamic.Silverlight.Symbology.RoyalMail:
      case Neodynamic.Silverlight.Symbology.RoyalTpgPostKix:
      case Neodynamic.Silverlight.Symbology.SingaporePost:
        // Lowercase letters pass here for Royal Mail, KIX and Singapore Post.
        flag = Regex.IsMatch(input, "^[a-zA-Z0-9]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Scc14:
        // SCC-14 needs a first digit of 0, 1 or 2 followed by twelve digits, 13 in all.
        flag = Regex.IsMatch(input, "^[0-2]{1}[0-9]{12}$");
        break;
      case Neodynamic.Silverlight.Symbology.Sscc18:
        // SSCC-18 needs exactly 17 digits. BuildBarcode appends the eighteenth.
        flag = Regex.IsMatch(input, "^[0-9]{17}$");
        break;
      case Neodynamic.Silverlight.Symbology.SwissPostParcel:
        // This is the same pattern BuildBarcode checks for Swiss Post parcels.
        flag = Regex.IsMatch(input, "^(99)[0-9{19}0-9|A-Za-z]+$");
        break;
      case Neodynamic.Silverlight.Symbology.UccEan128:
      case Neodynamic.Silverlight.Symbology.GS1128:
        // The text before '|' is the linear part and the text after it is the composite part. Both
        // must pass the GS1 check, and anything after a second '|' is not checked.
        parts = input.Split('|');
        flag = GS1128Barcode.IsValid(parts[0]);
        if (flag && parts.Length > 1)
          flag = GS1128Barcode.IsValid(parts[1]);
        break;
      case Neodynamic.Silverlight.Symbology.GS1DataMatrix:
        // GS1 DataMatrix checks the whole value at once, with no '|' split.
        flag = GS1128Barcode.IsValid(input);
        break;
      case Neodynamic.Silverlight.Symbology.UpcA:
      case Neodynamic.Silverlight.Symbology.UpcE:
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          // Twelve digits need a correct check digit. Six digits are accepted as they stand, as
          // UPC-E input. Other lengths depend on IncludeChecksum.
          if (input.Length == 12)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 11));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[11];
          }
          else if (input.Length == 6)
            flag = true;
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.UspsOneCode4CB:
      case Neodynamic.Silverlight.Symbology.UspsIntelligentMail:
        // Both USPS Intelligent Mail types accept digits of any length.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        break;
      case Neodynamic.Silverlight.Symbology.UspsSackLabel:
        // This is the same ZIP pattern BuildBarcode checks.
        flag = Regex.IsMatch(input, "^(420)?[0-9]{5}(-[0-9]{4})?$");
        break;
      case Neodynamic.Silverlight.Symbology.UspsTrayLabel:
        flag = Regex.IsMatch(input, "^(92020|914319|915557|926123)[0-9]{20,21}$");
        break;
      case Neodynamic.Silverlight.Symbology.QRCode:
      case Neodynamic.Silverlight.Symbology.UspsFim:
      case Neodynamic.Silverlight.Symbology.UspsHorizontalBars:
      case Neodynamic.Silverlight.Symbology.MicroQRCode:
        // These types accept any data.
        flag = true;
        break;
      case Neodynamic.Silverlight.Symbology.Telepen:
        // Ascii mode uses the full-ASCII Code 39 class. Other modes accept letters, digits and * +
        // - . / space $.
        if (TelepenEncodingMode() == TelepenEncoding.Ascii)
          flag = Regex.IsMatch(input, "^[a-zA-Z0-9,.-.+,.\\-,.$,.,.,.,./,.,,., .%,\\/]+$");
        else
          flag = Regex.IsMatch(input, "^[a-zA-Z0-9*+-./ $]+$");
        break;
      case Neodynamic.Silverlight.Symbology.Pharmacode:
        try
        {
          // Accepted values run from 3 to 131070. Values listed in PharmacodeBarcode.ValidValues are
          // rejected, and non-numeric input is rejected through the catch.
          number = int.Parse(input);
          // Examples: "2" and "131071" fail the range, and "abc" fails in int.Parse and lands in
          // the catch. The list lookup compares the raw text, so "0100" is looked up as written.
          if (number < 3 || number > 131070)
            flag = false;
          else if (BarcodeBase.IndexOf(PharmacodeBarcode.ValidValues, input) > -1)
            flag = false;
          else
            flag = true;
        }
        catch
        {
          flag = false;
        }
        break;
      case Neodynamic.Silverlight.Symbology.Code32:
        // The pattern uses '*', so an empty string passes.
        flag = Regex.IsMatch(input, "^[aeBCDFGHJKLMNPQRSTUVWXYZabcdfghjklmnpqrstuvwxyz0-9-]*$");
        break;
      case Neodynamic.Silverlight.Symbology.UspsPicUccEan128:
        // The value must start with "94" or "95" and contain only letters, digits, '/' and '-'.
        flag = Regex.IsMatch(input, "^(94|95){1}[a-zA-Z0-9/\\-]+$");
        if (flag)
        {
          if (input.StartsWith("420"))
          {
            if (input.Length == 22)
            {
              int num = ComputeEan13CheckDigit(input.Substring(0, 21));
              flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[21];
            }
            else
              flag = IncludeChecksum();
          }
          else if (input.Length == 30)
          {
            // For a 30-character value, the check covers characters 8 to 28 and is compared with
            // character 29.
            int num = ComputeEan13CheckDigit(input.Substring(8, 21));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[29];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.FedExGround96:
        // This is the same FedEx Ground 96 pattern BuildBarcode checks.
        flag = Regex.IsMatch(input, "^(92|9Y){1}(55){1}(01){1}[0-9]{17}$");
        if (flag)
        {
          if (input.Length == 22)
          {
            int num = ComputeEan13CheckDigit(input.Substring(7, 14));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[21];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.VicsBol:
        // VICS BOL accepts digits. Full length is 17.
        flag = Regex.IsMatch(input, "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 17)
          {
            // A 17-digit value is checked over its first 16 digits and compared as text with the
            // last one. Since 16 is even, this digit matches what ComputeEan13CheckDigit would
            // give.
            int num = ComputeVicsCheckDigit(input.Substring(0, 16));
            flag = num.ToString() == input.Substring(16, 1);
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.VicsScacPro:
        // SCAC PRO needs ten characters: four letters or digits 1 to 8, then six letters or
        // digits.
        flag = Regex.IsMatch(input, "^[1-8A-Za-z]{4}[0-9A-Za-z]{6}$");
        break;
      case Neodynamic.Silverlight.Symbology.ItalianPost25:
        flag = Regex.IsMatch(input, "^[0-9]{12}$");
        break;
      case Neodynamic.Silverlight.Symbology.Isbt128:
        // The structure enum's integer value is used directly as the index into
        // validationPatterns.
        flag = Regex.IsMatch(input, Isbt128Barcode.validationPatterns[(int) Isbt128Structure()]);
        break;
      case Neodynamic.Silverlight.Symbology.HibcLic39:
      case Neodynamic.Silverlight.Symbology.HibcLic128:
        // The HIBC check character is inserted before matching, so the patterns see the data as it
        // will be encoded.
        input = CheckCharacterHelper.InsertCheckChar(input, "HIBC");
        // There are three alternative patterns, and a match on any one accepts the value. Each
        // allows an optional '*' at either end.
        flag = Regex.IsMatch(input, "^(\\*)?((/?\\$[0-9]{4}\\$[0-9]{4}[a-zA-Z\\-\\.%/ $\\+0-9]{0,29})|(/?[A-Za-z][0-9]{3}[a-zA-Z\\-\\.%/ $\\+0-9]{0,29}(/[a-zA-Z\\-\\.% \\+0-9$]{1}([a-zA-Z\\-\\.%/ $\\+0-9]{0,29})?)?))(\\*)?$") || Regex.IsMatch(input, "^(\\*)?([0-9]{2}[a-zA-Z\\-\\.%/ $\\+0-9]{0,29}(/[a-zA-Z\\-\\.% \\+0-9$]{0,1}([a-zA-Z\\-\\.%/ $\\+0-9]{0,29})?)?)(\\*)?$") || Regex.IsMatch(input, "^(\\*)?(((\\$U201\\$-)|([q,Q][a-pA-P]))(((/?\\$[0-9]{4}\\$[0-9]{4}[a-zA-Z\\-\\.%/ $\\+0-9]{0,29})|(/?[A-Za-z][0-9]{3}[a-zA-Z\\-\\.%/ $\\+0-9]{0,29}(/[a-zA-Z\\-\\.% \\+0-9$]{1}([a-zA-Z\\-\\.%/ $\\+0-9]{0,29})?)?))(\\*)?))?$");
        break;
      case Neodynamic.Silverlight.Symbology.HibcPas39:
      case Neodynamic.Silverlight.Symbology.HibcPas128:
        // HIBC PAS has four alternative patterns, each allowing an optional '*' at either end.
        input = CheckCharacterHelper.InsertCheckChar(input, "HIBC PAS");
        flag = Regex.IsMatch(input, "^(\\*)?[0-9]{13}-(/[a-zA-Z\\-\\.% \\+0-9$]{1}([a-zA-Z\\-\\.% \\+0-9$\\/]*)?(\\*)?)?$") || Regex.IsMatch(input, "^(\\*)?[0-9]{5}-[0-9]{4}-[0-9]{2}-[0-9]{2}-[0-9]{2}(/[a-zA-Z\\-\\.% \\+0-9$]{1}([a-zA-Z\\-\\.% \\+0-9$\\/]*)?(\\*)?)?$") || Regex.IsMatch(input, "^(\\*)?\\+[0-9]{6}-[0-9]{4}-[0-9]{2}-[0-9]{2}(/[a-zA-Z\\-\\.% \\+0-9$/]( [a-zA-Z\\-\\.% \\+0-9$\\/]*)?(\\*)?)?$") || Regex.IsMatch(input, "^(\\*)?\\/{2}(([0-9]{0,5}-)?[0-9]{4}-[0-9]{14})(\\+[a-zA-Z\\-\\.% \\+0-9/]{1}([a-zA-Z\\-\\.% \\+0-9$\\/]*)?(\\*)?)?$");
        break;
      case Neodynamic.Silverlight.Symbology.EanUpcAddOn2:
        // Add-on 2 needs exactly two digits and add-on 5 exactly five.
        flag = Regex.IsMatch(input, "^[0-9]{2}$");
        break;
      case Neodynamic.Silverlight.Symbology.EanUpcAddOn5:
        flag = Regex.IsMatch(input, "^[0-9]{5}$");
        break;
      case Neodynamic.Silverlight.Symbology.UspsPicCode128:
        // A 20-character value is checked over its first 19 characters and compared with character
        // 19.
        flag = Regex.IsMatch(input, "^((94)|(95))[a-zA-Z0-9/\\-]+$");
        if (flag)
        {
          if (input.Length == 20)
          {
            int num = ComputeEan13CheckDigit(input.Substring(0, 19));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[19];
          }
          else
            flag = IncludeChecksum();
        }
        break;
      case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectional:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14:
      case Neodynamic.Silverlight.Symbology.Rss14:
      case Neodynamic.Silverlight.Symbology.GS1DataBarTruncated:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14Truncated:
      case Neodynamic.Silverlight.Symbology.Rss14Truncated:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStacked:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14Stacked:
      case Neodynamic.Silverlight.Symbology.Rss14Stacked:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectional:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectional:
      case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectional:
      case Neodynamic.Silverlight.Symbology.GS1DataBarLimited:
      case Neodynamic.Silverlight.Symbology.RssLimited:
      case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14CCA:
      case Neodynamic.Silverlight.Symbology.Rss14CCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14CCB:
      case Neodynamic.Silverlight.Symbology.Rss14CCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCA:
      case Neodynamic.Silverlight.Symbology.Rss14TruncatedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCB:
      case Neodynamic.Silverlight.Symbology.Rss14TruncatedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCA:
      case Neodynamic.Silverlight.Symbology.RssLimitedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCB:
      case Neodynamic.Silverlight.Symbology.RssLimitedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCA:
      case Neodynamic.Silverlight.Symbology.Rss14StackedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCB:
      case Neodynamic.Silverlight.Symbology.Rss14StackedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCB:
        parts = input.Split('|');
        // The linear part of a DataBar value must be exactly 22 or 25 digits.
        flag = Regex.IsMatch(parts[0], "^(\\d{22}|\\d{25})$");
        // The composite part after '|' goes through GS1128Barcode.IsValid, as it does for GS1-128.
        if (flag && parts.Length > 1)
          flag = GS1128Barcode.IsValid(parts[1]);
        break;
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpanded:
      case Neodynamic.Silverlight.Symbology.RssExpanded:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStacked:
      case Neodynamic.Silverlight.Symbology.RssExpandedStacked:
      case Neodynamic.Silverlight.Symbology.UccEan128CCA:
      case Neodynamic.Silverlight.Symbology.UccEan128CCB:
      case Neodynamic.Silverlight.Symbology.UccEan128CCC:
      case Neodynamic.Silverlight.Symbology.GS1128CCA:
      case Neodynamic.Silverlight.Symbology.GS1128CCB:
      case Neodynamic.Silverlight.Symbology.GS1128CCC:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCA:
      case Neodynamic.Silverlight.Symbology.RssExpandedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCB:
      case Neodynamic.Silverlight.Symbology.RssExpandedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCA:
      case Neodynamic.Silverlight.Symbology.RssExpandedStackedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCB:
      case Neodynamic.Silverlight.Symbology.RssExpandedStackedCCB:
        // With no '|' in the value, only parts[0] is checked.
        parts = input.Split('|');
        flag = GS1128Barcode.IsValid(parts[0]);
        if (flag && parts.Length > 1)
          flag = GS1128Barcode.IsValid(parts[1]);
        break;
      case Neodynamic.Silverlight.Symbology.MaxiCode:
        // MaxiCode here accepts one to nine digits.
        flag = Regex.IsMatch(input, "^[0-9]{1,9}$");
        break;
      case Neodynamic.Silverlight.Symbology.DanishPostal39:
        // Danish Postal 39 needs 20 characters in fixed groups. The tenth may be a hyphen and the
        // last three may be asterisks.
        flag = Regex.IsMatch(input, "^[1-5]{1}[0-9]{5}[1-8]{1}[0-4]{1}(\\d\\d|\\d\\x2d){1}\\d{7}[0-9\\x2a]{3}$");
        break;
      case Neodynamic.Silverlight.Symbology.FrenchPostal39AR:
        // French Postal 39 AR needs 14 characters: 0 or 5 to 9, four uppercase letters or digits,
        // seven digits, then two characters that are each '9', an uppercase letter or a space.
        flag = Regex.IsMatch(input, "^(0|5|6|7|8|9){1}[A-Z0-9]{4}[0-9]{7}(9|[A-Z ]{1}){2}$");
        break;
      case Neodynamic.Silverlight.Symbology.AustraliaPostDomesticEParcelBarcode:
        // The patterns for these three types come from their encoder classes.
        flag = Regex.IsMatch(input, AustraliaPostDomesticEParcelBarcode2.ValidPattern);
        break;
      case Neodynamic.Silverlight.Symbology.UspsIntelligentMailContainerBarcode:
        flag = Regex.IsMatch(input, ValidatedCode.ValidPattern);
        break;
      case Neodynamic.Silverlight.Symbology.KodakPatchCode:
        flag = Regex.IsMatch(input, OrdinalLabelRenderer.ValidPattern);
        break;
      case Neodynamic.Silverlight.Symbology.Ean13CCA:
      case Neodynamic.Silverlight.Symbology.Ean13CCB:
        parts = input.Split('|');
        // Example: "4006381333931|" followed by a composite part is longer than 13, so the linear
        // part is accepted only while IncludeChecksum is on. The composite part is checked after
        // that.
        flag = Regex.IsMatch(parts[0], "^[0-9]+$");
        if (flag)
        {
          // The length test uses the whole input, including any '|' part, not just parts[0].
          if (input.Length == 13)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 12));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[12];
          }
          else
            flag = IncludeChecksum();
          if (flag && parts.Length > 1)
            flag = GS1128Barcode.IsValid(parts[1]);
        }
        break;
      case Neodynamic.Silverlight.Symbology.Ean8CCA:
      case Neodynamic.Silverlight.Symbology.Ean8CCB:
        // EAN-8 composites follow the same rule at length 8, also measured on the whole input.
        parts = input.Split('|');
        flag = Regex.IsMatch(parts[0], "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 8)
          {
            int num = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 7));
            flag = num.ToString(CultureInfo.InvariantCulture)[0] == input[7];
          }
          else
            flag = IncludeChecksum();
          if (flag && parts.Length > 1)
            flag = GS1128Barcode.IsValid(parts[1]);
        }
        break;
      case Neodynamic.Silverlight.Symbology.UpcACCA:
      case Neodynamic.Silverlight.Symbology.UpcACCB:
      case Neodynamic.Silverlight.Symbology.UpcECCA:
      case Neodynamic.Silverlight.Symbology.UpcECCB:
        parts = input.Split('|');
        // UPC-A and UPC-E composites use the 12 and 6 lengths of the plain UPC case, measured on
        // the whole input.
        flag = Regex.IsMatch(parts[0], "^[0-9]+$");
        if (flag)
        {
          if (input.Length == 12)
            flag = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)[0] == input[11];
          else if (input.Length == 6)
            flag = true;
          else
            flag = IncludeChecksum();
          if (flag && parts.Length > 1)
            flag = GS1128Barcode.IsValid(parts[1]);
        }
        break;
      case Neodynamic.Silverlight.Symbology.MICRE13B:
        // The MICR pattern comes from the encoder class.
        flag = Regex.IsMatch(input, MicrE13BBarcode.ValidPattern);
        break;
    }
    // Still false when the symbology matched no case.
    return flag;
  }

  /// <summary>
  /// Lists the 2D symbologies, all composite variants and MICR E-13B. LoadFontResources uses this
  /// to pick the second set of key arrays.
  /// </summary>
  internal bool IsCompositeSymbology()
  {
    // Starts false, so every symbology not listed, including all plain linear types, returns
    // false.
    bool flag = false;
    switch (Symbology())
    {
      // The first twelve entries are the 2D and stacked types. The rest are composite variants and
      // MICR.
      case Neodynamic.Silverlight.Symbology.Code16k:
      case Neodynamic.Silverlight.Symbology.DataMatrix:
      case Neodynamic.Silverlight.Symbology.Pdf417:
      case Neodynamic.Silverlight.Symbology.QRCode:
      case Neodynamic.Silverlight.Symbology.Semacode:
      case Neodynamic.Silverlight.Symbology.AztecCode:
      case Neodynamic.Silverlight.Symbology.CompactPdf417:
      case Neodynamic.Silverlight.Symbology.MacroPdf417:
      case Neodynamic.Silverlight.Symbology.MicroPdf417:
      case Neodynamic.Silverlight.Symbology.MaxiCode:
      case Neodynamic.Silverlight.Symbology.MicroQRCode:
      case Neodynamic.Silverlight.Symbology.GS1DataMatrix:
      case Neodynamic.Silverlight.Symbology.Ean13CCA:
      case Neodynamic.Silverlight.Symbology.Ean13CCB:
      case Neodynamic.Silverlight.Symbology.Ean8CCA:
      case Neodynamic.Silverlight.Symbology.Ean8CCB:
      case Neodynamic.Silverlight.Symbology.UpcACCA:
      case Neodynamic.Silverlight.Symbology.UpcACCB:
      case Neodynamic.Silverlight.Symbology.UpcECCA:
      case Neodynamic.Silverlight.Symbology.UpcECCB:
      case Neodynamic.Silverlight.Symbology.UccEan128CCA:
      case Neodynamic.Silverlight.Symbology.UccEan128CCB:
      case Neodynamic.Silverlight.Symbology.UccEan128CCC:
      case Neodynamic.Silverlight.Symbology.GS1128CCA:
      case Neodynamic.Silverlight.Symbology.GS1128CCB:
      case Neodynamic.Silverlight.Symbology.GS1128CCC:
      case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14CCA:
      case Neodynamic.Silverlight.Symbology.Rss14CCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14CCB:
      case Neodynamic.Silverlight.Symbology.Rss14CCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCA:
      case Neodynamic.Silverlight.Symbology.Rss14TruncatedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarTruncatedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14TruncatedCCB:
      case Neodynamic.Silverlight.Symbology.Rss14TruncatedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCA:
      case Neodynamic.Silverlight.Symbology.RssLimitedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarLimitedCCB:
      case Neodynamic.Silverlight.Symbology.RssLimitedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCA:
      case Neodynamic.Silverlight.Symbology.Rss14StackedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedCCB:
      case Neodynamic.Silverlight.Symbology.Rss14StackedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarStackedOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.Rss14StackedOmnidirectionalCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCA:
      case Neodynamic.Silverlight.Symbology.RssExpandedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedCCB:
      case Neodynamic.Silverlight.Symbology.RssExpandedCCB:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCA:
      case Neodynamic.Silverlight.Symbology.RssExpandedStackedCCA:
      case Neodynamic.Silverlight.Symbology.GS1DataBarExpandedStackedCCB:
      case Neodynamic.Silverlight.Symbology.RssExpandedStackedCCB:
      // MICR E-13B is listed as well, so it uses the same key arrays as the composite types.
      case Neodynamic.Silverlight.Symbology.MICRE13B:
        flag = true;
        break;
    }
    // LoadFontResources calls this on every non-stopped build, so the current Symbology() decides
    // the key arrays.
    return flag;
  }
}
