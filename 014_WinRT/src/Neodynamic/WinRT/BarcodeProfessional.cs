/*
 * Provides a XAML canvas control that draws a barcode from a large set of DependencyProperty
 * settings. Each property's change callback calls UpdateBarcode. UpdateBarcode clears the inner
 * canvas and copies the settings into the BarcodeRenderer engine through UpdateEngine. When the
 * engine reports a valid setup, BarcodeRenderer2 draws into the inner canvas, and the size it
 * returns becomes the Width and Height of both canvases. Lengths are given in BarcodeUnit and pass
 * through ConvertFromBarcodeUnitToBarcodeEngineUnits, which can snap them to whole pixels. The
 * CodeAlignment and TextAlignment setters keep the two alignments on opposite vertical sides.
 */
using System;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Neodynamic.WinRT
{
	/// <summary>
	/// A Canvas that owns one child canvas, _bc, as its drawing surface. UpdateBarcode clears and
	/// refills only that child, so other elements a caller adds to this control's Children are not
	/// removed by a redraw.
	/// </summary>
	public sealed class BarcodeProfessional: Canvas
	{
        /// <summary>
        /// Public character constants that callers can concatenate into Code. Nothing in this class
        /// reads them; any special treatment they get is decided by the engine that receives the
        /// code string.
        /// </summary>
        public const char FNC1 = '\u00c8';
        public const char AI2 = '\u00ca';
        public const char AI3 = '\u00cb';
        public const char AI4 = '\u00cc';
        public const char AI5 = '\u00cd';
        /// <summary>
        /// GS, RS and EOT are the ASCII group separator, record separator and end-of-transmission
        /// control characters.
        /// </summary>
        public const char GS = '\u001d';
        public const char RS = '\u001e';
        public const char EOT = '\u0004';
        /// <summary>
        /// These four values lie above U+00FF, so none of them can equal a single-byte Latin-1
        /// character that appears in Code.
        /// </summary>
        public const char CODE128_FNC1 = '\u012c';
        public const char CODE128_FNC2 = '\u012d';
        public const char CODE128_FNC3 = '\u012e';
        public const char CODE128_FNC4 = '\u012f';

		/// <summary>
		/// The only surface the renderer draws into. UpdateBarcode does nothing while it is null.
		/// The constructor assigns it, so it is set before any caller can change a property.
		/// </summary>
		private Canvas _bc = null;
		
		/// <summary>
		/// One engine per control, reused across every redraw. UpdateEngine overwrites its settings
		/// each time, and its dirty flag decides in UpdateUseLayoutRounding whether it runs its own
		/// Render pass.
		/// </summary>
		private BarcodeRenderer _barcodeEngine = new BarcodeRenderer();
		
        /// <summary>
        /// Nothing is drawn here. Registered default values raise no change callbacks, so the
        /// barcode first appears when some property is set to a value different from its current
        /// one.
        /// </summary>
        public BarcodeProfessional() {
            _bc = new Canvas();
            // Adding _bc as a child puts the drawn shapes into this control's visual tree.
            // UpdateBarcode later gives this child and the control the same rendered size.
            this.Children.Add(_bc);

        }

        /* Control's public properties */

        public static DependencyProperty CodeProperty = DependencyProperty.Register("Code", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata("Barcode Sample", new PropertyChangedCallback(OnCodePropertyChanged)));
		/// <summary>
		/// The default "Barcode Sample" is only the registered default and shows after the first
		/// redraw. UpdateEngine passes Code to SetCode as is, without filtering empty or null
		/// strings, so whether anything draws depends on _barcodeEngine.IsValid() in UpdateBarcode.
		/// </summary>
		public String Code {
			get { return (String)GetValue(CodeProperty); }
			set { SetValue(CodeProperty, value); }
		}

        /// <summary>
        /// Stored as a Windows.UI.Color value, not a Brush. Only assigning a different color raises
        /// the change callback and redraws.
        /// </summary>
        public static DependencyProperty BarColorProperty = DependencyProperty.Register("BarColor", typeof(Windows.UI.Color), typeof(BarcodeProfessional), new PropertyMetadata(Windows.UI.Colors.Black, new PropertyChangedCallback(OnBarColorPropertyChanged)));
		public Windows.UI.Color BarColor {
			get { return (Windows.UI.Color)GetValue(BarColorProperty); }
			set { SetValue(BarColorProperty, value); }
		}

		/// <summary>
		/// Lengths like this default of 0.4 are read in the current BarcodeUnit, which defaults to
		/// Inch. UpdateEngine converts them with ConvertFromBarcodeUnitToBarcodeEngineUnits before
		/// handing them to the engine, so with UseLayoutRounding on, the engine may receive a
		/// pixel-snapped value.
		/// </summary>
		public static DependencyProperty BarHeightProperty = DependencyProperty.Register("BarHeight", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.4, new PropertyChangedCallback(OnBarHeightPropertyChanged)));
		public Double BarHeight {
			get { return (Double)GetValue(BarHeightProperty); }
			set { SetValue(BarHeightProperty, value); }
		}

		/// <summary>
		/// The default is 0.01042 in the default Inch unit. With UseLayoutRounding on, the
		/// converter snaps it to whole pixels. A width that converts to half a pixel or less rounds
		/// to 0 pixels and reaches the engine as 0.
		/// </summary>
		public static DependencyProperty BarWidthProperty = DependencyProperty.Register("BarWidth", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.01042, new PropertyChangedCallback(OnBarWidthPropertyChanged)));
		public Double BarWidth {
			get { return (Double)GetValue(BarWidthProperty); }
			set { SetValue(BarWidthProperty, value); }
		}

		/// <summary>
		/// A plain ratio with a default of 2. It has no length, so UpdateEngine sends it to
		/// SetBarRatio without unit conversion or rounding.
		/// </summary>
		public static DependencyProperty BarRatioProperty = DependencyProperty.Register("BarRatio", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(2d, new PropertyChangedCallback(OnBarRatioPropertyChanged)));
		public Double BarRatio {
			get { return (Double)GetValue(BarRatioProperty); }
			set { SetValue(BarRatioProperty, value); }
		}

		/// <summary>
		/// The start character defaults to A and the stop character below defaults to B. Both are
		/// forwarded as set, and this class does not check them against the chosen Symbology.
		/// </summary>
		public static DependencyProperty CodabarStartCharProperty = DependencyProperty.Register("CodabarStartChar", typeof(CodabarStartStopChar), typeof(BarcodeProfessional), new PropertyMetadata(CodabarStartStopChar.A, new PropertyChangedCallback(OnCodabarStartCharPropertyChanged)));
		public CodabarStartStopChar CodabarStartChar {
			get { return (CodabarStartStopChar)GetValue(CodabarStartCharProperty); }
			set { SetValue(CodabarStartCharProperty, value); }
		}

		public static DependencyProperty CodabarStopCharProperty = DependencyProperty.Register("CodabarStopChar", typeof(CodabarStartStopChar), typeof(BarcodeProfessional), new PropertyMetadata(CodabarStartStopChar.B, new PropertyChangedCallback(OnCodabarStopCharPropertyChanged)));
		public CodabarStartStopChar CodabarStopChar {
			get { return (CodabarStartStopChar)GetValue(CodabarStopCharProperty); }
			set { SetValue(CodabarStopCharProperty, value); }
		}

		/// <summary>
		/// Boolean settings like this one are forwarded unchanged in UpdateEngine. Until a caller
		/// changes them, their registered defaults are what the engine receives on every redraw.
		/// </summary>
		public static DependencyProperty DisplayStartStopCharProperty = DependencyProperty.Register("DisplayStartStopChar", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnDisplayStartStopCharPropertyChanged)));
		public Boolean DisplayStartStopChar {
			get { return (Boolean)GetValue(DisplayStartStopCharProperty); }
			set { SetValue(DisplayStartStopCharProperty, value); }
		}

		/// <summary>
		/// Defaults to true. UpdateEngine sends it to the engine right after Symbology and Code.
		/// </summary>
		public static DependencyProperty AddChecksumProperty = DependencyProperty.Register("AddChecksum", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnAddChecksumPropertyChanged)));
		public Boolean AddChecksum {
			get { return (Boolean)GetValue(AddChecksumProperty); }
			set { SetValue(AddChecksumProperty, value); }
		}

		public static DependencyProperty GuardBarProperty = DependencyProperty.Register("GuardBar", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnGuardBarPropertyChanged)));
		public Boolean GuardBar {
			get { return (Boolean)GetValue(GuardBarProperty); }
			set { SetValue(GuardBarProperty, value); }
		}

		/// <summary>
		/// A length in BarcodeUnit with a default of 0.5. It is converted the same way as BarHeight
		/// before it reaches the engine.
		/// </summary>
		public static DependencyProperty GuardBarHeightProperty = DependencyProperty.Register("GuardBarHeight", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.5, new PropertyChangedCallback(OnGuardBarHeightPropertyChanged)));
		public Double GuardBarHeight {
			get { return (Double)GetValue(GuardBarHeightProperty); }
			set { SetValue(GuardBarHeightProperty, value); }
		}

		/// <summary>
		/// The Auto default leaves the choice of character set to the engine. This class only
		/// forwards the enum value.
		/// </summary>
		public static DependencyProperty Code128CharSetProperty = DependencyProperty.Register("Code128CharSet", typeof(Code128), typeof(BarcodeProfessional), new PropertyMetadata(Code128.Auto, new PropertyChangedCallback(OnCode128CharSetPropertyChanged)));
		public Code128 Code128CharSet {
			get { return (Code128)GetValue(Code128CharSetProperty); }
			set { SetValue(Code128CharSetProperty, value); }
		}

		/// <summary>
		/// The Planet pair of heights is sent only when the engine's symbology is Planet, and the
		/// Postnet pair only when it is Postnet. For any other symbology, UpdateEngine calls
		/// neither postal height setter.
		/// </summary>
		public static DependencyProperty PlanetHeightTallBarProperty = DependencyProperty.Register("PlanetHeightTallBar", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.135, new PropertyChangedCallback(OnPlanetHeightTallBarPropertyChanged)));
		public Double PlanetHeightTallBar {
			get { return (Double)GetValue(PlanetHeightTallBarProperty); }
			set { SetValue(PlanetHeightTallBarProperty, value); }
		}

		public static DependencyProperty PlanetHeightShortBarProperty = DependencyProperty.Register("PlanetHeightShortBar", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.06, new PropertyChangedCallback(OnPlanetHeightShortBarPropertyChanged)));
		public Double PlanetHeightShortBar {
			get { return (Double)GetValue(PlanetHeightShortBarProperty); }
			set { SetValue(PlanetHeightShortBarProperty, value); }
		}

		/// <summary>
		/// Same defaults as the Planet pair (0.135 tall, 0.06 short) but stored separately, so each
		/// symbology keeps its own heights.
		/// </summary>
		public static DependencyProperty PostnetHeightTallBarProperty = DependencyProperty.Register("PostnetHeightTallBar", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.135, new PropertyChangedCallback(OnPostnetHeightTallBarPropertyChanged)));
		public Double PostnetHeightTallBar {
			get { return (Double)GetValue(PostnetHeightTallBarProperty); }
			set { SetValue(PostnetHeightTallBarProperty, value); }
		}

		public static DependencyProperty PostnetHeightShortBarProperty = DependencyProperty.Register("PostnetHeightShortBar", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.06, new PropertyChangedCallback(OnPostnetHeightShortBarPropertyChanged)));
		public Double PostnetHeightShortBar {
			get { return (Double)GetValue(PostnetHeightShortBarProperty); }
			set { SetValue(PostnetHeightShortBarProperty, value); }
		}

		/// <summary>
		/// Defaults to Code39. UpdateEngine sends this value first, and its postal-height branch
		/// reads the symbology back from the engine rather than from this property.
		/// </summary>
		public static DependencyProperty SymbologyProperty = DependencyProperty.Register("Symbology", typeof(Symbology), typeof(BarcodeProfessional), new PropertyMetadata(Symbology.Code39, new PropertyChangedCallback(OnSymbologyPropertyChanged)));
		public Symbology Symbology {
			get { return (Symbology)GetValue(SymbologyProperty); }
			set { SetValue(SymbologyProperty, value); }
		}

        /// <summary>
        /// The default margins are 0.15625 on the left and right and 0 on the top and bottom,
        /// because the Thickness constructor takes left, top, right, bottom. UpdateEngine converts
        /// each side separately.
        /// </summary>
        public static DependencyProperty QuietZoneProperty = DependencyProperty.Register("QuietZone", typeof(Thickness), typeof(BarcodeProfessional), new PropertyMetadata(new Thickness(0.15625, 0, 0.15625, 0), new PropertyChangedCallback(OnQuietZonePropertyChanged)));
		public Thickness QuietZone {
			get { return (Thickness)GetValue(QuietZoneProperty); }
			set { SetValue(QuietZoneProperty, value); }
		}

		/// <summary>
		/// Defaults to true, like most display flags here. It is forwarded as a plain Boolean on
		/// every redraw.
		/// </summary>
		public static DependencyProperty DisplayChecksumProperty = DependencyProperty.Register("DisplayChecksum", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnDisplayChecksumPropertyChanged)));
		public Boolean DisplayChecksum {
			get { return (Boolean)GetValue(DisplayChecksumProperty); }
			set { SetValue(DisplayChecksumProperty, value); }
		}

        public static DependencyProperty DisplayCodeProperty = DependencyProperty.Register("DisplayCode", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnDisplayCodePropertyChanged)));
		public Boolean DisplayCode {
			get { return (Boolean)GetValue(DisplayCodeProperty); }
			set { SetValue(DisplayCodeProperty, value); }
		}

		/// <summary>
		/// Defaults to Mode0 and is forwarded to the engine without interpretation here.
		/// </summary>
		public static DependencyProperty Code16kModeProperty = DependencyProperty.Register("Code16kMode", typeof(Code16k), typeof(BarcodeProfessional), new PropertyMetadata(Code16k.Mode0, new PropertyChangedCallback(OnCode16kModePropertyChanged)));
		public Code16k Code16kMode {
			get { return (Code16k)GetValue(Code16kModeProperty); }
			set { SetValue(Code16kModeProperty, value); }
		}

		public static DependencyProperty ExtendedProperty = DependencyProperty.Register("Extended", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnExtendedPropertyChanged)));
		public Boolean Extended {
			get { return (Boolean)GetValue(ExtendedProperty); }
			set { SetValue(ExtendedProperty, value); }
		}

		/// <summary>
		/// The module sizes for Data Matrix, QR Code and Aztec Code all default to 0.0417 in
		/// BarcodeUnit. All three are converted and may be pixel-snapped like other lengths.
		/// </summary>
		public static DependencyProperty DataMatrixModuleSizeProperty = DependencyProperty.Register("DataMatrixModuleSize", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0417, new PropertyChangedCallback(OnDataMatrixModuleSizePropertyChanged)));
		public Double DataMatrixModuleSize {
			get { return (Double)GetValue(DataMatrixModuleSizeProperty); }
			set { SetValue(DataMatrixModuleSizeProperty, value); }
		}

		public static DependencyProperty DataMatrixProcessTildeProperty = DependencyProperty.Register("DataMatrixProcessTilde", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnDataMatrixProcessTildePropertyChanged)));
		public Boolean DataMatrixProcessTilde {
			get { return (Boolean)GetValue(DataMatrixProcessTildeProperty); }
			set { SetValue(DataMatrixProcessTildeProperty, value); }
		}

		/// <summary>
		/// Format and encoding both default to Auto, which leaves the choice to the engine.
		/// </summary>
		public static DependencyProperty DataMatrixFormatProperty = DependencyProperty.Register("DataMatrixFormat", typeof(DataMatrixFormat), typeof(BarcodeProfessional), new PropertyMetadata(DataMatrixFormat.Auto, new PropertyChangedCallback(OnDataMatrixFormatPropertyChanged)));
		public DataMatrixFormat DataMatrixFormat {
			get { return (DataMatrixFormat)GetValue(DataMatrixFormatProperty); }
			set { SetValue(DataMatrixFormatProperty, value); }
		}

		public static DependencyProperty DataMatrixEncodingProperty = DependencyProperty.Register("DataMatrixEncoding", typeof(DataMatrixEncoding), typeof(BarcodeProfessional), new PropertyMetadata(DataMatrixEncoding.Auto, new PropertyChangedCallback(OnDataMatrixEncodingPropertyChanged)));
		public DataMatrixEncoding DataMatrixEncoding {
			get { return (DataMatrixEncoding)GetValue(DataMatrixEncodingProperty); }
			set { SetValue(DataMatrixEncodingProperty, value); }
		}

		/// <summary>
		/// Defaults to None. The supplement code, margin and separation below are still sent to the
		/// engine on every redraw, whatever this value is.
		/// </summary>
		public static DependencyProperty EanUpcSupplementProperty = DependencyProperty.Register("EanUpcSupplement", typeof(Supplement), typeof(BarcodeProfessional), new PropertyMetadata(Supplement.None, new PropertyChangedCallback(OnEanUpcSupplementPropertyChanged)));
		public Supplement EanUpcSupplement {
			get { return (Supplement)GetValue(EanUpcSupplementProperty); }
			set { SetValue(EanUpcSupplementProperty, value); }
		}

		/// <summary>
		/// The top margin and the separation below are both lengths with a default of 0.15. Each
		/// passes through unit conversion on its own.
		/// </summary>
		public static DependencyProperty EanUpcSupplementTopMarginProperty = DependencyProperty.Register("EanUpcSupplementTopMargin", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.15, new PropertyChangedCallback(OnEanUpcSupplementTopMarginPropertyChanged)));
		public Double EanUpcSupplementTopMargin {
			get { return (Double)GetValue(EanUpcSupplementTopMarginProperty); }
			set { SetValue(EanUpcSupplementTopMarginProperty, value); }
		}

		public static DependencyProperty EanUpcSupplementSeparationProperty = DependencyProperty.Register("EanUpcSupplementSeparation", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.15, new PropertyChangedCallback(OnEanUpcSupplementSeparationPropertyChanged)));
		public Double EanUpcSupplementSeparation {
			get { return (Double)GetValue(EanUpcSupplementSeparationProperty); }
			set { SetValue(EanUpcSupplementSeparationProperty, value); }
		}

		/// <summary>
		/// Starts as an empty string rather than null. UpdateEngine passes it through unchanged.
		/// </summary>
		public static DependencyProperty EanUpcSupplementCodeProperty = DependencyProperty.Register("EanUpcSupplementCode", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata(String.Empty, new PropertyChangedCallback(OnEanUpcSupplementCodePropertyChanged)));
		public String EanUpcSupplementCode {
			get { return (String)GetValue(EanUpcSupplementCodeProperty); }
			set { SetValue(EanUpcSupplementCodeProperty, value); }
		}

		public static DependencyProperty UpcESystemProperty = DependencyProperty.Register("UpcESystem", typeof(UpcE), typeof(BarcodeProfessional), new PropertyMetadata(UpcE.System0, new PropertyChangedCallback(OnUpcESystemPropertyChanged)));
		public UpcE UpcESystem {
			get { return (UpcE)GetValue(UpcESystemProperty); }
			set { SetValue(UpcESystemProperty, value); }
		}

		/// <summary>
		/// Rows and Columns default to 0 and reach the engine as plain integers without conversion.
		/// Whatever 0 means to the engine is decided there.
		/// </summary>
		public static DependencyProperty Pdf417RowsProperty = DependencyProperty.Register("Pdf417Rows", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(0, new PropertyChangedCallback(OnPdf417RowsPropertyChanged)));
		public int Pdf417Rows {
			get { return (int)GetValue(Pdf417RowsProperty); }
			set { SetValue(Pdf417RowsProperty, value); }
		}

		public static DependencyProperty Pdf417ColumnsProperty = DependencyProperty.Register("Pdf417Columns", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(0, new PropertyChangedCallback(OnPdf417ColumnsPropertyChanged)));
		public int Pdf417Columns {
			get { return (int)GetValue(Pdf417ColumnsProperty); }
			set { SetValue(Pdf417ColumnsProperty, value); }
		}

		/// <summary>
		/// Defaults to Level2. The value is an enum and is forwarded as is.
		/// </summary>
		public static DependencyProperty Pdf417ErrorCorrectionLevelProperty = DependencyProperty.Register("Pdf417ErrorCorrectionLevel", typeof(Pdf417ErrorCorrection), typeof(BarcodeProfessional), new PropertyMetadata(Pdf417ErrorCorrection.Level2, new PropertyChangedCallback(OnPdf417ErrorCorrectionLevelPropertyChanged)));
		public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel {
			get { return (Pdf417ErrorCorrection)GetValue(Pdf417ErrorCorrectionLevelProperty); }
			set { SetValue(Pdf417ErrorCorrectionLevelProperty, value); }
		}

		public static DependencyProperty Pdf417CompactionTypeProperty = DependencyProperty.Register("Pdf417CompactionType", typeof(Pdf417CompactionType), typeof(BarcodeProfessional), new PropertyMetadata(Pdf417CompactionType.Binary, new PropertyChangedCallback(OnPdf417CompactionTypePropertyChanged)));
		public Pdf417CompactionType Pdf417CompactionType {
			get { return (Pdf417CompactionType)GetValue(Pdf417CompactionTypeProperty); }
			set { SetValue(Pdf417CompactionTypeProperty, value); }
		}

		public static DependencyProperty Pdf417TruncatedProperty = DependencyProperty.Register("Pdf417Truncated", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnPdf417TruncatedPropertyChanged)));
		public Boolean Pdf417Truncated {
			get { return (Boolean)GetValue(Pdf417TruncatedProperty); }
			set { SetValue(Pdf417TruncatedProperty, value); }
		}

		/// <summary>
		/// The tracker bar height, tracker bar width and bar spacing are lengths with defaults of
		/// 0.08, 0.0208 and 0.0313 in the default Inch unit. Each is converted separately in
		/// UpdateEngine.
		/// </summary>
		public static DependencyProperty Postal4StateTrackerBarHeightProperty = DependencyProperty.Register("Postal4StateTrackerBarHeight", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.08, new PropertyChangedCallback(OnPostal4StateTrackerBarHeightPropertyChanged)));
		public Double Postal4StateTrackerBarHeight {
			get { return (Double)GetValue(Postal4StateTrackerBarHeightProperty); }
			set { SetValue(Postal4StateTrackerBarHeightProperty, value); }
		}

		public static DependencyProperty Postal4StateTrackerBarWidthProperty = DependencyProperty.Register("Postal4StateTrackerBarWidth", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0208, new PropertyChangedCallback(OnPostal4StateTrackerBarWidthPropertyChanged)));
		public Double Postal4StateTrackerBarWidth {
			get { return (Double)GetValue(Postal4StateTrackerBarWidthProperty); }
			set { SetValue(Postal4StateTrackerBarWidthProperty, value); }
		}

		public static DependencyProperty Postal4StateBarsSpacingProperty = DependencyProperty.Register("Postal4StateBarsSpacing", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0313, new PropertyChangedCallback(OnPostal4StateBarsSpacingPropertyChanged)));
		public Double Postal4StateBarsSpacing {
			get { return (Double)GetValue(Postal4StateBarsSpacingProperty); }
			set { SetValue(Postal4StateBarsSpacingProperty, value); }
		}

		public static DependencyProperty Postal4StateAddStartStopCharProperty = DependencyProperty.Register("Postal4StateAddStartStopChar", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnPostal4StateAddStartStopCharPropertyChanged)));
		public Boolean Postal4StateAddStartStopChar {
			get { return (Boolean)GetValue(Postal4StateAddStartStopCharProperty); }
			set { SetValue(Postal4StateAddStartStopCharProperty, value); }
		}

		/// <summary>
		/// Defaults to None. The bearer bar width below, with a default of 0.05, is converted as a
		/// length and sent even when the style is None.
		/// </summary>
		public static DependencyProperty BearerBarStyleProperty = DependencyProperty.Register("BearerBarStyle", typeof(BearerBarStyle), typeof(BarcodeProfessional), new PropertyMetadata(BearerBarStyle.None, new PropertyChangedCallback(OnBearerBarStylePropertyChanged)));
		public BearerBarStyle BearerBarStyle {
			get { return (BearerBarStyle)GetValue(BearerBarStyleProperty); }
			set { SetValue(BearerBarStyleProperty, value); }
		}

		public static DependencyProperty BearerBarWidthProperty = DependencyProperty.Register("BearerBarWidth", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.05, new PropertyChangedCallback(OnBearerBarWidthPropertyChanged)));
		public Double BearerBarWidth {
			get { return (Double)GetValue(BearerBarWidthProperty); }
			set { SetValue(BearerBarWidthProperty, value); }
		}

		public static DependencyProperty DisplayLightMarginIndicatorProperty = DependencyProperty.Register("DisplayLightMarginIndicator", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnDisplayLightMarginIndicatorPropertyChanged)));
		public Boolean DisplayLightMarginIndicator {
			get { return (Boolean)GetValue(DisplayLightMarginIndicatorProperty); }
			set { SetValue(DisplayLightMarginIndicatorProperty, value); }
		}

		/// <summary>
		/// Converted like the other module sizes. It is the only QR Code setting that passes
		/// through the unit converter.
		/// </summary>
		public static DependencyProperty QRCodeModuleSizeProperty = DependencyProperty.Register("QRCodeModuleSize", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0417, new PropertyChangedCallback(OnQRCodeModuleSizePropertyChanged)));
		public Double QRCodeModuleSize {
			get { return (Double)GetValue(QRCodeModuleSizeProperty); }
			set { SetValue(QRCodeModuleSizeProperty, value); }
		}

        public static DependencyProperty QRCodeEncodingProperty = DependencyProperty.Register("QRCodeEncoding", typeof(QRCodeEncoding), typeof(BarcodeProfessional), new PropertyMetadata(QRCodeEncoding.Auto, new PropertyChangedCallback(OnQRCodeEncodingPropertyChanged)));
		public QRCodeEncoding QRCodeEncoding {
			get { return (QRCodeEncoding)GetValue(QRCodeEncodingProperty); }
			set { SetValue(QRCodeEncodingProperty, value); }
		}

		public static DependencyProperty QRCodeErrorCorrectionLevelProperty = DependencyProperty.Register("QRCodeErrorCorrectionLevel", typeof(QRCodeErrorCorrectionLevel), typeof(BarcodeProfessional), new PropertyMetadata(QRCodeErrorCorrectionLevel.M, new PropertyChangedCallback(OnQRCodeErrorCorrectionLevelPropertyChanged)));
		public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel {
			get { return (QRCodeErrorCorrectionLevel)GetValue(QRCodeErrorCorrectionLevelProperty); }
			set { SetValue(QRCodeErrorCorrectionLevelProperty, value); }
		}

		public static DependencyProperty QRCodeVersionProperty = DependencyProperty.Register("QRCodeVersion", typeof(QRCodeVersion), typeof(BarcodeProfessional), new PropertyMetadata(QRCodeVersion.Auto, new PropertyChangedCallback(OnQRCodeVersionPropertyChanged)));
		public QRCodeVersion QRCodeVersion {
			get { return (QRCodeVersion)GetValue(QRCodeVersionProperty); }
			set { SetValue(QRCodeVersionProperty, value); }
		}

		/// <summary>
		/// Defaults to FIM.A. The bar count below is an integer with a default of 10 and is sent
		/// without conversion.
		/// </summary>
		public static DependencyProperty UspsFimPatternProperty = DependencyProperty.Register("UspsFimPattern", typeof(FIM), typeof(BarcodeProfessional), new PropertyMetadata(FIM.A, new PropertyChangedCallback(OnUspsFimPatternPropertyChanged)));
		public FIM UspsFimPattern {
			get { return (FIM)GetValue(UspsFimPatternProperty); }
			set { SetValue(UspsFimPatternProperty, value); }
		}

		public static DependencyProperty UspsHorizontalBarsCountProperty = DependencyProperty.Register("UspsHorizontalBarsCount", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(10, new PropertyChangedCallback(OnUspsHorizontalBarsCountPropertyChanged)));
		public int UspsHorizontalBarsCount {
			get { return (int)GetValue(UspsHorizontalBarsCountProperty); }
			set { SetValue(UspsHorizontalBarsCountProperty, value); }
		}

		/// <summary>
		/// Defaults to Ascii and is forwarded as an enum.
		/// </summary>
		public static DependencyProperty TelepenEncodingProperty = DependencyProperty.Register("TelepenEncoding", typeof(TelepenEncoding), typeof(BarcodeProfessional), new PropertyMetadata(TelepenEncoding.Ascii, new PropertyChangedCallback(OnTelepenEncodingPropertyChanged)));
		public TelepenEncoding TelepenEncoding {
			get { return (TelepenEncoding)GetValue(TelepenEncodingProperty); }
			set { SetValue(TelepenEncodingProperty, value); }
		}

		/// <summary>
		/// The thin bar width, thick bar width and spacing default to 0.0208, 0.0625 and 0.0417.
		/// All three are lengths converted in UpdateEngine, so with rounding on each snaps to whole
		/// pixels independently.
		/// </summary>
		public static DependencyProperty PharmacodeThinBarWidthProperty = DependencyProperty.Register("PharmacodeThinBarWidth", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0208, new PropertyChangedCallback(OnPharmacodeThinBarWidthPropertyChanged)));
		public Double PharmacodeThinBarWidth {
			get { return (Double)GetValue(PharmacodeThinBarWidthProperty); }
			set { SetValue(PharmacodeThinBarWidthProperty, value); }
		}

		public static DependencyProperty PharmacodeThickBarWidthProperty = DependencyProperty.Register("PharmacodeThickBarWidth", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0625, new PropertyChangedCallback(OnPharmacodeThickBarWidthPropertyChanged)));
		public Double PharmacodeThickBarWidth {
			get { return (Double)GetValue(PharmacodeThickBarWidthProperty); }
			set { SetValue(PharmacodeThickBarWidthProperty, value); }
		}

		public static DependencyProperty PharmacodeBarsSpacingProperty = DependencyProperty.Register("PharmacodeBarsSpacing", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0417, new PropertyChangedCallback(OnPharmacodeBarsSpacingPropertyChanged)));
		public Double PharmacodeBarsSpacing {
			get { return (Double)GetValue(PharmacodeBarsSpacingProperty); }
			set { SetValue(PharmacodeBarsSpacingProperty, value); }
		}

		/// <summary>
		/// The unit for every length property in this class. Changing it redraws, but stored
		/// lengths keep their numbers, so a BarWidth of 0.01042 is read in the new unit instead of
		/// being converted from inches.
		/// </summary>
		public static DependencyProperty BarcodeUnitProperty = DependencyProperty.Register("BarcodeUnit", typeof(BarcodeUnit), typeof(BarcodeProfessional), new PropertyMetadata(BarcodeUnit.Inch, new PropertyChangedCallback(OnBarcodeUnitPropertyChanged)));
		public BarcodeUnit BarcodeUnit {
			get { return (BarcodeUnit)GetValue(BarcodeUnitProperty); }
			set { SetValue(BarcodeUnitProperty, value); }
		}

		public static DependencyProperty AztecCodeModuleSizeProperty = DependencyProperty.Register("AztecCodeModuleSize", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(0.0417, new PropertyChangedCallback(OnAztecCodeModuleSizePropertyChanged)));
		public Double AztecCodeModuleSize {
			get { return (Double)GetValue(AztecCodeModuleSizeProperty); }
			set { SetValue(AztecCodeModuleSizeProperty, value); }
		}

		public static DependencyProperty AztecCodeFormatProperty = DependencyProperty.Register("AztecCodeFormat", typeof(AztecCodeFormat), typeof(BarcodeProfessional), new PropertyMetadata(AztecCodeFormat.Auto, new PropertyChangedCallback(OnAztecCodeFormatPropertyChanged)));
		public AztecCodeFormat AztecCodeFormat {
			get { return (AztecCodeFormat)GetValue(AztecCodeFormatProperty); }
			set { SetValue(AztecCodeFormatProperty, value); }
		}

		/// <summary>
		/// An integer with a default of 23, sent to the engine as is without any range check here.
		/// </summary>
		public static DependencyProperty AztecCodeErrorCorrectionProperty = DependencyProperty.Register("AztecCodeErrorCorrection", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(23, new PropertyChangedCallback(OnAztecCodeErrorCorrectionPropertyChanged)));
		public int AztecCodeErrorCorrection {
			get { return (int)GetValue(AztecCodeErrorCorrectionProperty); }
			set { SetValue(AztecCodeErrorCorrectionProperty, value); }
		}

		/// <summary>
		/// Defaults to -1 and is passed to the engine unconverted.
		/// </summary>
		public static DependencyProperty AztecCodeRuneProperty = DependencyProperty.Register("AztecCodeRune", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(-1, new PropertyChangedCallback(OnAztecCodeRunePropertyChanged)));
		public int AztecCodeRune {
			get { return (int)GetValue(AztecCodeRuneProperty); }
			set { SetValue(AztecCodeRuneProperty, value); }
		}

		/// <summary>
		/// Segment index and count both default to 0 and are sent as plain integers.
		/// </summary>
		public static DependencyProperty Pdf417SegmentIndexProperty = DependencyProperty.Register("Pdf417SegmentIndex", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(0, new PropertyChangedCallback(OnPdf417SegmentIndexPropertyChanged)));
		public int Pdf417SegmentIndex {
			get { return (int)GetValue(Pdf417SegmentIndexProperty); }
			set { SetValue(Pdf417SegmentIndexProperty, value); }
		}

		public static DependencyProperty Pdf417SegmentCountProperty = DependencyProperty.Register("Pdf417SegmentCount", typeof(int), typeof(BarcodeProfessional), new PropertyMetadata(0, new PropertyChangedCallback(OnPdf417SegmentCountPropertyChanged)));
		public int Pdf417SegmentCount {
			get { return (int)GetValue(Pdf417SegmentCountProperty); }
			set { SetValue(Pdf417SegmentCountProperty, value); }
		}

		/// <summary>
		/// The file id is a string with a default of "0" and is not parsed or validated in this
		/// class.
		/// </summary>
		public static DependencyProperty Pdf417FileIdProperty = DependencyProperty.Register("Pdf417FileId", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata("0", new PropertyChangedCallback(OnPdf417FileIdPropertyChanged)));
		public String Pdf417FileId {
			get { return (String)GetValue(Pdf417FileIdProperty); }
			set { SetValue(Pdf417FileIdProperty, value); }
		}

		/// <summary>
		/// The literal is cast to Double so the boxed default has the same type as the registered
		/// Double property. A plain 0 would box as an int.
		/// </summary>
		public static DependencyProperty Pdf417AspectRatioProperty = DependencyProperty.Register("Pdf417AspectRatio", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata((Double)0, new PropertyChangedCallback(OnPdf417AspectRatioPropertyChanged)));
		public Double Pdf417AspectRatio {
			get { return (Double)GetValue(Pdf417AspectRatioProperty); }
			set { SetValue(Pdf417AspectRatioProperty, value); }
		}

		public static DependencyProperty MicroPdf417VersionProperty = DependencyProperty.Register("MicroPdf417Version", typeof(MicroPdf417Version), typeof(BarcodeProfessional), new PropertyMetadata(MicroPdf417Version.Auto, new PropertyChangedCallback(OnMicroPdf417VersionPropertyChanged)));
		public MicroPdf417Version MicroPdf417Version {
			get { return (MicroPdf417Version)GetValue(MicroPdf417VersionProperty); }
			set { SetValue(MicroPdf417VersionProperty, value); }
		}

		/// <summary>
		/// Defaults to DS001 and is forwarded as an enum.
		/// </summary>
		public static DependencyProperty Isbt128DataStructureProperty = DependencyProperty.Register("Isbt128DataStructure", typeof(Isbt128DataStructure), typeof(BarcodeProfessional), new PropertyMetadata(Isbt128DataStructure.DS001, new PropertyChangedCallback(OnIsbt128DataStructurePropertyChanged)));
		public Isbt128DataStructure Isbt128DataStructure {
			get { return (Isbt128DataStructure)GetValue(Isbt128DataStructureProperty); }
			set { SetValue(Isbt128DataStructureProperty, value); }
		}

		public static DependencyProperty HibcFormatHumanReadableTextProperty = DependencyProperty.Register("HibcFormatHumanReadableText", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnHibcFormatHumanReadableTextPropertyChanged)));
		public Boolean HibcFormatHumanReadableText {
			get { return (Boolean)GetValue(HibcFormatHumanReadableTextProperty); }
			set { SetValue(HibcFormatHumanReadableTextProperty, value); }
		}


		/// <summary>
		/// Defaults to false and is sent as a plain flag.
		/// </summary>
		public static DependencyProperty UseQuietZoneForTextProperty = DependencyProperty.Register("UseQuietZoneForText", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnUseQuietZoneForTextPropertyChanged)));
		public Boolean UseQuietZoneForText {
			get { return (Boolean)GetValue(UseQuietZoneForTextProperty); }
			set { SetValue(UseQuietZoneForTextProperty, value); }
		}

		/// <summary>
		/// Defaults to 0. Unlike the other lengths, it reaches the engine without
		/// ConvertFromBarcodeUnitToBarcodeEngineUnits, so layout rounding never changes it.
		/// </summary>
		public static DependencyProperty BarWidthAdjustmentProperty = DependencyProperty.Register("BarWidthAdjustment", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata((Double)0, new PropertyChangedCallback(OnBarWidthAdjustmentPropertyChanged)));
		public Double BarWidthAdjustment {
			get { return (Double)GetValue(BarWidthAdjustmentProperty); }
			set { SetValue(BarWidthAdjustmentProperty, value); }
		}

		/// <summary>
		/// Starts as an empty string and is passed to the engine unchanged.
		/// </summary>
		public static DependencyProperty HumanReadableTextProperty = DependencyProperty.Register("HumanReadableText", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata(String.Empty, new PropertyChangedCallback(OnHumanReadableTextPropertyChanged)));
		public String HumanReadableText {
			get { return (String)GetValue(HumanReadableTextProperty); }
			set { SetValue(HumanReadableTextProperty, value); }
		}

        public static DependencyProperty MicroQRCodeVersionProperty = DependencyProperty.Register("MicroQRCodeVersion", typeof(MicroQRCodeVersion), typeof(BarcodeProfessional), new PropertyMetadata(MicroQRCodeVersion.Auto, new PropertyChangedCallback(OnMicroQRCodeVersionPropertyChanged)));
		public MicroQRCodeVersion MicroQRCodeVersion {
			get { return (MicroQRCodeVersion)GetValue(MicroQRCodeVersionProperty); }
			set { SetValue(MicroQRCodeVersionProperty, value); }
		}

		/// <summary>
		/// Defaults to OneMod10 and is forwarded as an enum.
		/// </summary>
		public static DependencyProperty MsiChecksumProperty = DependencyProperty.Register("MsiChecksum", typeof(MsiChecksum), typeof(BarcodeProfessional), new PropertyMetadata(MsiChecksum.OneMod10, new PropertyChangedCallback(OnMsiChecksumPropertyChanged)));
		public MsiChecksum MsiChecksum {
			get { return (MsiChecksum)GetValue(MsiChecksumProperty); }
			set { SetValue(MsiChecksumProperty, value); }
		}

		/// <summary>
		/// An integer with a default of 4, sent without conversion.
		/// </summary>
		public static DependencyProperty SegmentsPerRowProperty = DependencyProperty.Register("SegmentsPerRow", typeof(Int32), typeof(BarcodeProfessional), new PropertyMetadata((Int32)4, new PropertyChangedCallback(OnSegmentsPerRowPropertyChanged)));
				public Int32 SegmentsPerRow {
			get { return (Int32)GetValue(SegmentsPerRowProperty); }
			set { SetValue(SegmentsPerRowProperty, value); }
		}
		
		/// <summary>
		/// The mode defaults to Mode4. The symbol index and symbol count below both default to 1
		/// and are sent as plain integers.
		/// </summary>
		public static DependencyProperty MaxiCodeModeProperty = DependencyProperty.Register("MaxiCodeMode", typeof(MaxiCodeModes), typeof(BarcodeProfessional), new PropertyMetadata(MaxiCodeModes.Mode4, new PropertyChangedCallback(OnMaxiCodeModePropertyChanged)));
		public MaxiCodeModes MaxiCodeMode {
			get { return (MaxiCodeModes)GetValue(MaxiCodeModeProperty); }
			set { SetValue(MaxiCodeModeProperty, value); }
		}
		
		
		public static DependencyProperty MaxiCodeProcessTildeProperty = DependencyProperty.Register("MaxiCodeProcessTilde", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnMaxiCodeProcessTildePropertyChanged)));
		public Boolean MaxiCodeProcessTilde {
			get { return (Boolean)GetValue(MaxiCodeProcessTildeProperty); }
			set { SetValue(MaxiCodeProcessTildeProperty, value); }
		}
		
		
		public static DependencyProperty MaxiCodeSymbolIndexProperty = DependencyProperty.Register("MaxiCodeSymbolIndex", typeof(Int32), typeof(BarcodeProfessional), new PropertyMetadata((Int32)1, new PropertyChangedCallback(OnMaxiCodeSymbolIndexPropertyChanged)));
		public Int32 MaxiCodeSymbolIndex {
			get { return (Int32)GetValue(MaxiCodeSymbolIndexProperty); }
			set { SetValue(MaxiCodeSymbolIndexProperty, value); }
		}
		
		
		public static DependencyProperty MaxiCodeSymbolCountProperty = DependencyProperty.Register("MaxiCodeSymbolCount", typeof(Int32), typeof(BarcodeProfessional), new PropertyMetadata((Int32)1, new PropertyChangedCallback(OnMaxiCodeSymbolCountPropertyChanged)));
		public Int32 MaxiCodeSymbolCount {
			get { return (Int32)GetValue(MaxiCodeSymbolCountProperty); }
			set { SetValue(MaxiCodeSymbolCountProperty, value); }
		}
		
		
		/// <summary>
		/// Font sizes are sent as plain numbers with their unit sent separately, so the FontUnit
		/// default of Point applies to FontSize and no pixel rounding touches it.
		/// </summary>
		public static DependencyProperty FontUnitProperty = DependencyProperty.Register("FontUnit", typeof(FontUnit), typeof(BarcodeProfessional), new PropertyMetadata(FontUnit.Point, new PropertyChangedCallback(OnFontUnitPropertyChanged)));
		public FontUnit FontUnit {
			get { return (FontUnit)GetValue(FontUnitProperty); }
			set { SetValue(FontUnitProperty, value); }
		}
		
		
		/// <summary>
		/// The default BelowCenter is already the opposite of the TextAlignment default
		/// AboveCenter, so the pairing rule in the setters holds from the start.
		/// </summary>
		public static DependencyProperty CodeAlignmentProperty = DependencyProperty.Register("CodeAlignment", typeof(Alignment), typeof(BarcodeProfessional), new PropertyMetadata(Alignment.BelowCenter, new PropertyChangedCallback(OnCodeAlignmentPropertyChanged)));
		public Alignment CodeAlignment
		{
			get { return (Alignment)GetValue(CodeAlignmentProperty); }
			// Only this CLR setter pairs the two alignments. A binding or a direct
			// SetValue(CodeAlignmentProperty, ...) stores the value without moving TextAlignment.
			set
			{
				// Assigning the current value again stores nothing and causes no redraw.
				if (this.CodeAlignment != value)
				{
					// The new value is stored before the check below. When TextAlignment's setter
					// then runs, it compares against the updated CodeAlignment, so the pair
					// settles after one hop. For example, setting AboveCenter while TextAlignment
					// is AboveCenter stores it, flips TextAlignment to BelowCenter, and that
					// setter finds no clash and stops.
					SetValue(CodeAlignmentProperty, value);
					//change alignment of text to the opposite of alignment of code
					if (value == this.TextAlignment)
						this.TextAlignment = GetOppositeVertAlign(value);
				}
			}
		}
		
		
		/// <summary>
		/// Defaults to an empty string and is forwarded unchanged on each redraw.
		/// </summary>
		public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata(String.Empty, new PropertyChangedCallback(OnTextPropertyChanged)));
		public String Text {
			get { return (String)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		
		
		/// <summary>
		/// The default AboveCenter is the opposite of the CodeAlignment default.
		/// </summary>
		public static DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(Alignment), typeof(BarcodeProfessional), new PropertyMetadata(Alignment.AboveCenter, new PropertyChangedCallback(OnTextAlignmentPropertyChanged)));
		public Alignment TextAlignment
		{
			get { return (Alignment)GetValue(TextAlignmentProperty); }
			set
			{
				// Mirrors the CodeAlignment setter. Each change made through either setter raises
				// its own change callback, so a clash that moves both alignments causes two
				// redraws.
				if (this.TextAlignment != value)
				{
					SetValue(TextAlignmentProperty, value);
					//change alignment of code to the opposite of alignment of text
					if (value == this.CodeAlignment)
						this.CodeAlignment = GetOppositeVertAlign(value);
				}
			}
		}
		
		
        /// <summary>
        /// The caption text has its own font settings (family, size 8.0, stretch, style, weight,
        /// brush and unit), separate from the FontFamily group further down. UpdateEngine sends
        /// this group through the SetCaption... calls.
        /// </summary>
        public static DependencyProperty TextFontFamilyProperty = DependencyProperty.Register("TextFontFamily", typeof(FontFamily), typeof(BarcodeProfessional), new PropertyMetadata((FontFamily)(new FontFamily("Arial")), new PropertyChangedCallback(OnTextFontFamilyPropertyChanged)));
		public FontFamily TextFontFamily {
			get { return (FontFamily)GetValue(TextFontFamilyProperty); }
			set { SetValue(TextFontFamilyProperty, value); }
		}
		
		
		/// <summary>
		/// A plain number in the unit given by TextFontUnit. It is never pixel-rounded.
		/// </summary>
		public static DependencyProperty TextFontSizeProperty = DependencyProperty.Register("TextFontSize", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(8.0, new PropertyChangedCallback(OnTextFontSizePropertyChanged)));
		public Double TextFontSize {
			get { return (Double)GetValue(TextFontSizeProperty); }
			set { SetValue(TextFontSizeProperty, value); }
		}
		
		
		public static DependencyProperty TextFontStretchProperty = DependencyProperty.Register("TextFontStretch", typeof(FontStretch), typeof(BarcodeProfessional), new PropertyMetadata(FontStretch.Normal, new PropertyChangedCallback(OnTextFontStretchPropertyChanged)));
		public FontStretch TextFontStretch {
			get { return (FontStretch)GetValue(TextFontStretchProperty); }
			set { SetValue(TextFontStretchProperty, value); }
		}
		
		
		public static DependencyProperty TextFontStyleProperty = DependencyProperty.Register("TextFontStyle", typeof(FontStyle), typeof(BarcodeProfessional), new PropertyMetadata(FontStyle.Normal, new PropertyChangedCallback(OnTextFontStylePropertyChanged)));
		public FontStyle TextFontStyle {
			get { return (FontStyle)GetValue(TextFontStyleProperty); }
			set { SetValue(TextFontStyleProperty, value); }
		}
		
		
		public static DependencyProperty TextFontWeightProperty = DependencyProperty.Register("TextFontWeight", typeof(FontWeight), typeof(BarcodeProfessional), new PropertyMetadata(FontWeights.Normal, new PropertyChangedCallback(OnTextFontWeightPropertyChanged)));
		public FontWeight TextFontWeight {
			get { return (FontWeight)GetValue(TextFontWeightProperty); }
			set { SetValue(TextFontWeightProperty, value); }
		}
		
		
		/// <summary>
		/// This brush object is created once when the property is registered and is the default for
		/// every instance. Changing its Color in place would affect every control still using the
		/// default.
		/// </summary>
		public static DependencyProperty TextForegroundProperty = DependencyProperty.Register("TextForeground", typeof(Brush), typeof(BarcodeProfessional), new PropertyMetadata(new SolidColorBrush(Windows.UI.Colors.Black), new PropertyChangedCallback(OnTextForegroundPropertyChanged)));
		public Brush TextForeground {
			get { return (Brush)GetValue(TextForegroundProperty); }
			set { SetValue(TextForegroundProperty, value); }
		}
		
		
		public static DependencyProperty TextFontUnitProperty = DependencyProperty.Register("TextFontUnit", typeof(FontUnit), typeof(BarcodeProfessional), new PropertyMetadata(FontUnit.Point, new PropertyChangedCallback(OnTextFontUnitPropertyChanged)));
		public FontUnit TextFontUnit {
			get { return (FontUnit)GetValue(TextFontUnitProperty); }
			set { SetValue(TextFontUnitProperty, value); }
		}
		
		
        /// <summary>
        /// Defaults to true. In this class it is read only by
        /// ConvertFromBarcodeUnitToBarcodeEngineUnits, where it decides whether lengths are snapped
        /// to whole pixels.
        /// </summary>
        public static DependencyProperty UseLayoutRoundingProperty = DependencyProperty.Register("UseLayoutRounding", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(true, new PropertyChangedCallback(OnUseLayoutRoundingPropertyChanged)));
		public Boolean UseLayoutRounding {
			get { return (Boolean)GetValue(UseLayoutRoundingProperty); }
			set { SetValue(UseLayoutRoundingProperty, value); }
		}
		
		
		public static DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata(8.0, new PropertyChangedCallback(OnFontSizePropertyChanged)));
		public Double FontSize {
			get { return (Double)GetValue(FontSizeProperty); }
			set { SetValue(FontSizeProperty, value); }
		}
		
		
        /// <summary>
        /// Like TextFontFamily, the default FontFamily object is created once at registration and
        /// shared by all instances that keep the default.
        /// </summary>
        public static DependencyProperty FontFamilyProperty = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(BarcodeProfessional), new PropertyMetadata((FontFamily)(new FontFamily("Arial")), new PropertyChangedCallback(OnFontFamilyPropertyChanged)));
		public FontFamily FontFamily {
			get { return (FontFamily)GetValue(FontFamilyProperty); }
			set { SetValue(FontFamilyProperty, value); }
		}
		
		
		public static DependencyProperty FontStretchProperty = DependencyProperty.Register("FontStretch", typeof(FontStretch), typeof(BarcodeProfessional), new PropertyMetadata(FontStretch.Normal, new PropertyChangedCallback(OnFontStretchPropertyChanged)));
		public FontStretch FontStretch {
			get { return (FontStretch)GetValue(FontStretchProperty); }
			set { SetValue(FontStretchProperty, value); }
		}
		
		
		public static DependencyProperty FontStyleProperty = DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(BarcodeProfessional), new PropertyMetadata(FontStyle.Normal, new PropertyChangedCallback(OnFontStylePropertyChanged)));
		public FontStyle FontStyle {
			get { return (FontStyle)GetValue(FontStyleProperty); }
			set { SetValue(FontStyleProperty, value); }
		}
		
		
		public static DependencyProperty FontWeightProperty = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(BarcodeProfessional), new PropertyMetadata(FontWeights.Normal, new PropertyChangedCallback(OnFontWeightPropertyChanged)));
		public FontWeight FontWeight {
			get { return (FontWeight)GetValue(FontWeightProperty); }
			set { SetValue(FontWeightProperty, value); }
		}
		
		
		/// <summary>
		/// The default SolidColorBrush is a single shared object, as with TextForeground. Only
		/// assigning a different Brush triggers a redraw.
		/// </summary>
		public static DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(BarcodeProfessional), new PropertyMetadata(new SolidColorBrush(Windows.UI.Colors.Black), new PropertyChangedCallback(OnForegroundPropertyChanged)));
		public Brush Foreground {
			get { return (Brush)GetValue(ForegroundProperty); }
			set { SetValue(ForegroundProperty, value); }
		}
		
		
		/// <summary>
		/// The tilde flags for Aztec Code and QR Code both default to false and are forwarded as
		/// plain Booleans.
		/// </summary>
		public static DependencyProperty AztecCodeProcessTildeProperty = DependencyProperty.Register("AztecCodeProcessTilde", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnAztecCodeProcessTildePropertyChanged)));
		public Boolean AztecCodeProcessTilde {
			get { return (Boolean)GetValue(AztecCodeProcessTildeProperty); }
			set { SetValue(AztecCodeProcessTildeProperty, value); }
		}
		
		
		public static DependencyProperty QRCodeProcessTildeProperty = DependencyProperty.Register("QRCodeProcessTilde", typeof(Boolean), typeof(BarcodeProfessional), new PropertyMetadata(false, new PropertyChangedCallback(OnQRCodeProcessTildePropertyChanged)));
		public Boolean QRCodeProcessTilde {
			get { return (Boolean)GetValue(QRCodeProcessTildeProperty); }
			set { SetValue(QRCodeProcessTildeProperty, value); }
		}		
		
		/// <summary>
		/// Symbol index and count default to 1, and the file id below defaults to "0". All three
		/// are sent without conversion.
		/// </summary>
		public static DependencyProperty DataMatrixSymbolIndexProperty = DependencyProperty.Register("DataMatrixSymbolIndex", typeof(Int32), typeof(BarcodeProfessional), new PropertyMetadata((Int32)1, new PropertyChangedCallback(OnDataMatrixSymbolIndexPropertyChanged)));
		public Int32 DataMatrixSymbolIndex {
			get { return (Int32)GetValue(DataMatrixSymbolIndexProperty); }
			set { SetValue(DataMatrixSymbolIndexProperty, value); }
		}		
		
		public static DependencyProperty DataMatrixSymbolCountProperty = DependencyProperty.Register("DataMatrixSymbolCount", typeof(Int32), typeof(BarcodeProfessional), new PropertyMetadata((Int32)1, new PropertyChangedCallback(OnDataMatrixSymbolCountPropertyChanged)));
		public Int32 DataMatrixSymbolCount {
			get { return (Int32)GetValue(DataMatrixSymbolCountProperty); }
			set { SetValue(DataMatrixSymbolCountProperty, value); }
		}		
		
		public static DependencyProperty DataMatrixFileIdProperty = DependencyProperty.Register("DataMatrixFileId", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata("0", new PropertyChangedCallback(OnDataMatrixFileIdPropertyChanged)));
		public String DataMatrixFileId {
			get { return (String)GetValue(DataMatrixFileIdProperty); }
			set { SetValue(DataMatrixFileIdProperty, value); }
		}		
		
		/// <summary>
		/// Defaults to 0 and is converted as a length. The two MICR strings below are passed
		/// through as text, without parsing here.
		/// </summary>
		public static DependencyProperty MICRCharHeightProperty = DependencyProperty.Register("MICRCharHeight", typeof(Double), typeof(BarcodeProfessional), new PropertyMetadata((Double)0, new PropertyChangedCallback(OnMICRCharHeightPropertyChanged)));
		public Double MICRCharHeight {
			get { return (Double)GetValue(MICRCharHeightProperty); }
			set { SetValue(MICRCharHeightProperty, value); }
		}		
		
		public static DependencyProperty MICRCharWidthsProperty = DependencyProperty.Register("MICRCharWidths", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata(String.Empty, new PropertyChangedCallback(OnMICRCharWidthsPropertyChanged)));
		public String MICRCharWidths {
			get { return (String)GetValue(MICRCharWidthsProperty); }
			set { SetValue(MICRCharWidthsProperty, value); }
		}		
		
		public static DependencyProperty MICRCharSpacingProperty = DependencyProperty.Register("MICRCharSpacing", typeof(String), typeof(BarcodeProfessional), new PropertyMetadata(String.Empty, new PropertyChangedCallback(OnMICRCharSpacingPropertyChanged)));
		public String MICRCharSpacing {
			get { return (String)GetValue(MICRCharSpacingProperty); }
			set { SetValue(MICRCharSpacingProperty, value); }
		}		
		
        /// <summary>
        /// Every change callback in this class has this shape. The property system raises it only
        /// when the stored value changes. d is cast with as, so an owner that is not a
        /// BarcodeProfessional is ignored. The old and new values in e are never read, and the
        /// whole barcode is rebuilt from all current properties.
        /// </summary>
        private static void OnCodePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;
			
			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBarColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBarHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBarWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBarRatioPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnCodabarStartCharPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnCodabarStopCharPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDisplayStartStopCharPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnAddChecksumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnGuardBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnGuardBarHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnCode128CharSetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPlanetHeightTallBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPlanetHeightShortBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPostnetHeightTallBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPostnetHeightShortBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        /// <summary>
        /// A symbology change redraws with every other setting as it stands. Settings that belong
        /// to other symbologies are still sent to the engine, and only the postal heights depend on
        /// the new choice.
        /// </summary>
        private static void OnSymbologyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        /// <summary>
        /// Thickness is a struct and the getter returns a copy. Editing a side of the returned
        /// value changes nothing, so only assigning a new Thickness reaches this callback.
        /// </summary>
        private static void OnQuietZonePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDisplayChecksumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDisplayCodePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnCode16kModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnExtendedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDataMatrixModuleSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDataMatrixProcessTildePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDataMatrixFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDataMatrixEncodingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnEanUpcSupplementPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnEanUpcSupplementTopMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnEanUpcSupplementSeparationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnEanUpcSupplementCodePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnUpcESystemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        /// <summary>
        /// Rows and Columns each raise their own callback. Setting both in turn produces an
        /// intermediate redraw in which only the first one has changed.
        /// </summary>
        private static void OnPdf417RowsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417ColumnsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417ErrorCorrectionLevelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417CompactionTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417TruncatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPostal4StateTrackerBarHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPostal4StateTrackerBarWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPostal4StateBarsSpacingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPostal4StateAddStartStopCharPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBearerBarStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBearerBarWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnDisplayLightMarginIndicatorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnQRCodeModuleSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnQRCodeEncodingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnQRCodeErrorCorrectionLevelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnQRCodeVersionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnUspsFimPatternPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnUspsHorizontalBarsCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnTelepenEncodingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPharmacodeThinBarWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPharmacodeThickBarWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPharmacodeBarsSpacingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        /// <summary>
        /// On the redraw that follows a unit change, UpdateEngine calls SetUnit before sending any
        /// converted length. That way, the rounding branch of the converter targets the unit just
        /// chosen.
        /// </summary>
        private static void OnBarcodeUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnAztecCodeModuleSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnAztecCodeFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnAztecCodeErrorCorrectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnAztecCodeRunePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417SegmentIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417SegmentCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417FileIdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;
			
			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnPdf417AspectRatioPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;
			
			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnMicroPdf417VersionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnIsbt128DataStructurePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnHibcFormatHumanReadableTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnUseQuietZoneForTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnBarWidthAdjustmentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnHumanReadableTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;
			
			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnMicroQRCodeVersionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}

        private static void OnMsiChecksumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		

        private static void OnSegmentsPerRowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
        private static void OnMaxiCodeModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnMaxiCodeProcessTildePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnMaxiCodeSymbolIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnMaxiCodeSymbolCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnFontUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        /// <summary>
        /// When the setters re-pair the alignments, this callback and the TextAlignment one each
        /// fire once, so the barcode is rebuilt twice.
        /// </summary>
        private static void OnCodeAlignmentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextAlignmentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextFontFamilyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextFontSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;
			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextFontStretchPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextFontStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextFontWeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        /// <summary>
        /// Fires only when a different Brush object is assigned. Changing a property of the current
        /// brush does not come through here.
        /// </summary>
        private static void OnTextForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnTextFontUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        /// <summary>
        /// Turning rounding off and on redraws from the stored, unrounded values, so switching it
        /// off restores the exact sizes the caller set.
        /// </summary>
        private static void OnUseLayoutRoundingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnFontSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnFontFamilyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnFontStretchPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnFontStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnFontWeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnAztecCodeProcessTildePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnQRCodeProcessTildePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnDataMatrixSymbolIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnDataMatrixSymbolCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnDataMatrixFileIdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnMICRCharHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
        private static void OnMICRCharWidthsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BarcodeProfessional c = d as BarcodeProfessional;
			
			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
		
        private static void OnMICRCharSpacingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BarcodeProfessional c = d as BarcodeProfessional;

			if (c != null)
			{
				c.UpdateBarcode();
			}
		}
		
		
			
		/* static (shared-common) members */

		public static String LicenseOwner
		{
			// A static pass-through to a field on BarcodeRenderer. The value is shared by every
			// control and engine instance, and setting it does not redraw any existing control.
			get { return BarcodeRenderer.licenseKey;	}
            set { BarcodeRenderer.licenseKey = value; }
		}
		
		public static String LicenseKey
		{
			// Also static and shared through BarcodeRenderer. A change here likewise leaves
			// existing drawings as they are until something else triggers a redraw.
			get { return BarcodeRenderer.licenseName; }
            set { BarcodeRenderer.licenseName = value; }
		}
		
		internal void UpdateBarcode()
		{
            // If the drawing canvas is absent, the whole rebuild is skipped, including pushing
            // settings into the engine.
            if (this._bc != null)
            {
                // Old shapes are removed before validity is known. An invalid configuration
                // therefore leaves an empty canvas, while Width and Height keep the last rendered
                // size because they are set only in the valid branch.
                this._bc.Children.Clear();
                //update barcode's engine
                UpdateEngine();

                //render barcode
                if (this._barcodeEngine.IsValid())
                {
                    // Runs after UpdateEngine has applied the current settings and before
                    // BarcodeRenderer2 is built. Any pending engine render therefore uses those
                    // settings.
                    UpdateUseLayoutRounding();
                    // Both arguments are passed by ref, so the constructor receives the fields
                    // themselves and may read or replace them.
                    BarcodeRenderer2 b = new BarcodeRenderer2(ref this._barcodeEngine, ref _bc);
                    // The returned size is the total extent of the drawing and drives the sizing
                    // below.
                    Windows.Foundation.Size finalSize = b.Render();

                    // A Canvas does not size itself to its children. Giving the inner canvas and
                    // this control (through FrameworkElement's Width and Height) the rendered size
                    // lets layout reserve exactly the barcode's area.
                    this._bc.Width = finalSize.Width;
                    base.Width = finalSize.Width;
                    this._bc.Height = finalSize.Height;
                    base.Height = finalSize.Height;

                }
            }
		}
		
        private bool DesignMode
        {
            get
            {
                // Asks UnitConverter on every read; nothing is cached in this control.
                return UnitConverter.IsDesignMode();
            }
        }

        /// <summary>
        /// The design-mode flag is set before IsDirty() is called, so that check sees the current mode.
        /// </summary>
        private void UpdateUseLayoutRounding()
        {
            _barcodeEngine.flagC = DesignMode;
            // The engine renders here only while it reports being dirty. Clearing the flag
            // afterwards means a later call renders again only if something marks the engine dirty
            // once more.
            if (_barcodeEngine.IsDirty())
            {
                _barcodeEngine.Render();
                _barcodeEngine.SetDirty(false);
            }
        }

		/// <summary>
		/// Symbology must be set first. The Planet and Postnet branch below reads it back through
		/// GetSymbology() to choose which pair of bar heights to send.
		/// </summary>
		private void UpdateEngine()
		{
			_barcodeEngine.SetSymbology(this.Symbology);
			// Code is passed as is, with no trimming or null check in this method.
			_barcodeEngine.SetCode(this.Code);
			_barcodeEngine.SetAddChecksum(this.AddChecksum);
			// Background is the Panel property inherited by this control. This class registers no
			// change callback for it, so a new Background shows up only on the next redraw caused
			// by some other property.
			_barcodeEngine.SetBackBrush(this.Background);
			// The rounding branch of ConvertFromBarcodeUnitToBarcodeEngineUnits converts into
			// _barcodeEngine.GetUnit(). For that reason, the unit is set here, before the first
			// converted length below.
			_barcodeEngine.SetUnit(this.BarcodeUnit);
			_barcodeEngine.SetNoticeColor(this.BarColor);
			// Lengths are converted one at a time and each may be snapped to a whole pixel
			// independently. For example, BarHeight and BarWidth round separately, and their
			// rounding errors do not offset each other.
			_barcodeEngine.SetBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.BarHeight));
			// The ratio is dimensionless, so it bypasses the converter.
			_barcodeEngine.SetBarRatio(this.BarRatio);
			_barcodeEngine.SetBarWidth(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.BarWidth));
			_barcodeEngine.SetBearerStyle(this.BearerBarStyle);
			_barcodeEngine.SetBearerWidth(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.BearerBarWidth));
			_barcodeEngine.SetCodabarStartChar(this.CodabarStartChar);
			_barcodeEngine.SetCodabarStopChar(this.CodabarStopChar);
			_barcodeEngine.SetCode128Charset(this.Code128CharSet);
			_barcodeEngine.SetCode16kMode(this.Code16kMode);
			_barcodeEngine.SetCodeAlignment(this.CodeAlignment);
			_barcodeEngine.SetDataMatrixEncoding(this.DataMatrixEncoding);
			_barcodeEngine.SetDataMatrixFormat(this.DataMatrixFormat);
			_barcodeEngine.SetDataMatrixModuleSize(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.DataMatrixModuleSize));
			_barcodeEngine.SetDataMatrixShowText(this.DataMatrixProcessTilde);
			_barcodeEngine.SetShowDigits(this.DisplayChecksum);
			_barcodeEngine.SetGuardBars(this.DisplayCode);
			_barcodeEngine.SetAddOnTextVisible(this.DisplayLightMarginIndicator);
			_barcodeEngine.SetShowText(this.DisplayStartStopChar);
			_barcodeEngine.SetSupplement(this.EanUpcSupplement);
			_barcodeEngine.SetSupplementCode(this.EanUpcSupplementCode);
			_barcodeEngine.SetSupplementSpacing(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.EanUpcSupplementSeparation));
			_barcodeEngine.SetSupplementHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.EanUpcSupplementTopMargin));
			_barcodeEngine.SetStandardCharset(this.Extended);
			// The font group is sent as raw values, with FontUnit sent separately. None of these
			// go through pixel rounding.
			_barcodeEngine.SetFontFamily(this.FontFamily);
			_barcodeEngine.SetFontSize(this.FontSize);
			_barcodeEngine.SetFontStretch(this.FontStretch);
			_barcodeEngine.SetFontStyle(this.FontStyle);
			_barcodeEngine.SetFontUnit(this.FontUnit);
			_barcodeEngine.SetFontWeight(this.FontWeight);
			_barcodeEngine.SetBarBrush(this.Foreground);
			_barcodeEngine.SetCentered(this.GuardBar);
			_barcodeEngine.SetTallBarWidth(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.GuardBarHeight));
			// The PDF417 rows, columns, compaction, error correction and truncation settings are
			// all sent without conversion, because none of them is a length.
			_barcodeEngine.SetPdf417Columns(this.Pdf417Columns);
			_barcodeEngine.SetPdf417Compaction(this.Pdf417CompactionType);
			_barcodeEngine.SetPdf417ErrorCorrection(this.Pdf417ErrorCorrectionLevel);
			_barcodeEngine.SetPdf417Rows(this.Pdf417Rows);
			_barcodeEngine.SetPdf417Truncated(this.Pdf417Truncated);
			// The three Pharmacode sizes are converted before sending, so with rounding on they
			// can each end up on a different whole-pixel boundary.
			_barcodeEngine.SetPharmaBarSpacing(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PharmacodeBarsSpacing));
			_barcodeEngine.SetPharmaThickBarWidth(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PharmacodeThickBarWidth));
			_barcodeEngine.SetPharmaThinBarWidth(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PharmacodeThinBarWidth));
			
			if (_barcodeEngine.GetSymbology() == Symbology.Planet)
			{
				// Reached only when the engine already holds Symbology.Planet from the first line
				// of this method.
				_barcodeEngine.SetPostalShortBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PlanetHeightShortBar));
				_barcodeEngine.SetPostalTallBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PlanetHeightTallBar));
			}
			else if (_barcodeEngine.GetSymbology() == Symbology.Postnet)
			{
				_barcodeEngine.SetPostalShortBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PostnetHeightShortBar));
				_barcodeEngine.SetPostalTallBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.PostnetHeightTallBar));
			}
			// The four-state settings are always sent, whatever the symbology. Only the postal
			// heights above are conditional.
			_barcodeEngine.SetFourStateChecksum(this.Postal4StateAddStartStopChar);
			_barcodeEngine.SetStateBarGap(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.Postal4StateBarsSpacing));
			_barcodeEngine.SetStateBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.Postal4StateTrackerBarHeight));
			_barcodeEngine.SetStateBarWidth(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.Postal4StateTrackerBarWidth));
			_barcodeEngine.SetQrEncoding(this.QRCodeEncoding);
			_barcodeEngine.SetQrErrorCorrection(this.QRCodeErrorCorrectionLevel);
			_barcodeEngine.SetQrModuleSize(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.QRCodeModuleSize));
			_barcodeEngine.SetQrVersion(this.QRCodeVersion);
			// Each side is converted on its own. The default left and right margins of 0.15625 may
			// round, while a top and bottom of 0 stay 0 because 0 pixels is already whole.
			_barcodeEngine.SetQuietZone(new Thickness(
				this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.QuietZone.Left), 
				this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.QuietZone.Top), 
				this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.QuietZone.Right), 
				this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.QuietZone.Bottom)));
			_barcodeEngine.SetTelepenEncoding(this.TelepenEncoding);
			_barcodeEngine.SetNoticeText(this.Text);
			_barcodeEngine.SetCaptionAlignment(this.TextAlignment);
			_barcodeEngine.SetUpcENumberSystem(this.UpcESystem);
			_barcodeEngine.SetFim(this.UspsFimPattern);
			_barcodeEngine.SetHorizontalBarCount(this.UspsHorizontalBarsCount);
			// The Aztec error correction and compact message values are integers and go to the
			// engine unconverted. Only the Aztec module size below is a length.
			_barcodeEngine.SetAztecErrorCorrection(this.AztecCodeErrorCorrection);
			_barcodeEngine.SetAztecFormat(this.AztecCodeFormat);
			_barcodeEngine.SetAztecModuleSize(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.AztecCodeModuleSize));
			_barcodeEngine.SetAztecCompactMessage(this.AztecCodeRune);
			// Segment count, segment index and file id are sent without conversion, as counts and
			// an identifier string.
			_barcodeEngine.SetMacroSegmentCount(this.Pdf417SegmentCount);
			_barcodeEngine.SetMacroSegmentIndex(this.Pdf417SegmentIndex);
			_barcodeEngine.SetMacroFileId(this.Pdf417FileId);
			_barcodeEngine.SetPdf417AspectRatio(this.Pdf417AspectRatio);
			_barcodeEngine.SetMicroPdf417Version(this.MicroPdf417Version);
			_barcodeEngine.SetIsbt128Structure(this.Isbt128DataStructure);
			_barcodeEngine.SetHibcFormat(this.HibcFormatHumanReadableText);
			_barcodeEngine.SetExtraFlag(this.UseQuietZoneForText);
			// BarWidthAdjustment is sent as given, without unit conversion or rounding.
			_barcodeEngine.SetMargin(this.BarWidthAdjustment);
			_barcodeEngine.SetExtraText(this.HumanReadableText);
			_barcodeEngine.SetMicroQrVersion(this.MicroQRCodeVersion);
            _barcodeEngine.SetMsiChecksum(this.MsiChecksum);
            _barcodeEngine.SetExpandedSegments(this.SegmentsPerRow);
            
            
            // The caption font group is sent last among the text settings. Like the main font
            // group, its size is a raw number paired with its own unit.
            _barcodeEngine.SetCaptionFontFamily(this.TextFontFamily);
            _barcodeEngine.SetCaptionFontSize(this.TextFontSize);
            _barcodeEngine.SetCaptionFontStretch(this.TextFontStretch);
            _barcodeEngine.SetCaptionFontStyle(this.TextFontStyle);
			_barcodeEngine.SetCaptionFontUnit(this.TextFontUnit);
			_barcodeEngine.SetCaptionFontWeight(this.TextFontWeight);
			_barcodeEngine.SetNoticeBrush(this.TextForeground);

			// The MaxiCode mode, tilde option, symbol count and symbol index are all forwarded
			// without conversion.
			_barcodeEngine.SetMaxiCodeMode(this.MaxiCodeMode);
			_barcodeEngine.SetMaxiCodeOption(this.MaxiCodeProcessTilde);
			_barcodeEngine.SetMaxiCodeSymbolCount(this.MaxiCodeSymbolCount);
			_barcodeEngine.SetMaxiCodeSymbolNumber(this.MaxiCodeSymbolIndex);
			_barcodeEngine.SetAztecShowText(this.AztecCodeProcessTilde);
			_barcodeEngine.SetQrShowText(this.QRCodeProcessTilde);
			// The file id, symbol count and symbol index are forwarded as plain values.
			_barcodeEngine.SetGs1MatrixFileId(this.DataMatrixFileId);
			_barcodeEngine.SetGs1MatrixCount(this.DataMatrixSymbolCount);
			_barcodeEngine.SetGs1MatrixIndex(this.DataMatrixSymbolIndex);
			// MICR height is the only MICR setting converted as a length. The two MICR strings
			// that follow are passed through as text.
			_barcodeEngine.SetMicrBarHeight(this.ConvertFromBarcodeUnitToBarcodeEngineUnits(this.MICRCharHeight));
			_barcodeEngine.SetMicrWidths(this.MICRCharSpacing);
			_barcodeEngine.SetMicrHeights(this.MICRCharWidths);
		}

		private Alignment GetOppositeVertAlign(Alignment vertAlign)
		{
            // AboveCenter is the fallback for any value not listed in the switch.
            Alignment oppositeVertAlign = Alignment.AboveCenter;
			
			// Each Above value maps to the Below value with the same horizontal placement, and
			// each Below value maps back. For the eight listed values, applying the method twice
			// returns the input.
			switch(vertAlign)
			{
                    case Alignment.AboveCenter:
                        oppositeVertAlign = Alignment.BelowCenter;
						break;

                    case Alignment.AboveLeft:
                        oppositeVertAlign = Alignment.BelowLeft;
						break;

                    case Alignment.AboveRight:
                        oppositeVertAlign = Alignment.BelowRight;
						break;

                    case Alignment.AboveJustify:
                        oppositeVertAlign = Alignment.BelowJustify;
						break;

                    case Alignment.BelowCenter:
                        oppositeVertAlign = Alignment.AboveCenter;
						break;

                    case Alignment.BelowLeft:
                        oppositeVertAlign = Alignment.AboveLeft;
						break;

                    case Alignment.BelowRight:
                        oppositeVertAlign = Alignment.AboveRight;
						break;

                    case Alignment.BelowJustify:
                        oppositeVertAlign = Alignment.AboveJustify;
						break;
			}
			return oppositeVertAlign;
		}
		
		private double ConvertFromBarcodeUnitToBarcodeEngineUnits(double value)
		{
			// Without rounding, the value is returned exactly as given, still in BarcodeUnit.
			if (this.UseLayoutRounding)
			{
				// Example with made-up figures: a value that comes to 2.4 pixels rounds to 2.
				// Those 2 pixels are turned into inches through InchesPerPixel and then into the
				// engine's unit.
				double valueInPixels = UnitConverter.BarcodeUnitToPixels(this.BarcodeUnit, value);
				// Math.Round rounds halves to even by default, so 2.5 pixels becomes 2 and 3.5
				// becomes 4. Any value of half a pixel or less becomes 0.
				double roundedPixels = System.Math.Round(valueInPixels);
				// A value that already falls on a whole pixel is returned unchanged, skipping the
				// round trip through inches.
				if (roundedPixels != valueInPixels)
				{
					double valueInInches = roundedPixels * UnitConverter.InchesPerPixel();
					// This result is in the unit GetUnit() reports, while the unrounded branches
					// return BarcodeUnit values. UpdateEngine calls SetUnit(this.BarcodeUnit)
					// before its first conversion.
					return UnitConverter.ConvertBarcodeUnits(BarcodeUnit.Inch, valueInInches, this._barcodeEngine.GetUnit());
				}
				else 
					return value;
			}
			else
				return value;
		}

		private void CreateChildCanvas()
		{
            // A new canvas is created only when _bc is null, and this control's Background is
            // copied to it at that moment. Later Background changes are not copied here.
            if (this._bc == null)
            {
                this._bc = new Canvas();
                _bc.Background = this.Background;
            }

			// Redraws whether or not a canvas was just created.
			this.UpdateBarcode();
		}
	}
}
