/*
 * Stores the settings for one barcode symbol in private fields with paired get and set methods,
 * and turns them into drawable geometry in BuildSymbol. Many setters that change the encoded
 * result also raise useDataFlag, which callers read through GetUseDataFlag. BuildSymbol runs the
 * licence check first, applies the optional format strings to the data and caption, and picks an
 * encoder object by the chosen symbology. It then feeds that object values read from these fields,
 * builds its geometry, and stores the resulting element collection, encoded text and lookup table
 * back on this instance. Static helpers compute or validate check digits and reshape ISBN, ISSN,
 * ISMN and EAN Velocity input for the EAN cases.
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
using Neodynamic.Web.MVC.Barcode;

/// <summary>
/// Holds the barcode settings and builds the symbol geometry from them.
/// </summary>
internal sealed class BarcodeOptions
{
	#region Fields

	/// <summary>
	/// Caption text. BuildSymbol replaces it with the formatted result when dataFormat is
	/// non-empty. A successful licence check replaces it with text decoded from
	/// LicenseConfig.CaptionData.
	/// </summary>
	private string caption;
	/// <summary>
	/// Text given to the encoder. BuildSymbol overwrites it with the captionFormat result when that
	/// format is set. The ISBN, ISSN, ISMN, EAN Velocity, SSCC-18 and 14-digit cases pass a derived
	/// string to SetData and leave this field unchanged.
	/// </summary>
	private string data;
	private Color backgroundColor;
	private Color barColor;
	private bool showBorder;
	private bool showTopText;
	private bool showBottomText;
	private bool showQuietZone;
	private string labelFormat;
	private Color textColor;
	/// <summary>
	/// Stored and returned only; no method in this class reads it while building, so changing it
	/// leaves useDataFlag alone.
	/// </summary>
	private double width;
	private double height;
	/// <summary>
	/// Narrow module width in the current unit. ToInches converts it before it reaches
	/// SetModuleWidth.
	/// </summary>
	private double moduleWidth;
	/// <summary>
	/// BuildSymbol passes this value to SetWideRatio for every case that receives a wide ratio. The
	/// constructor sets it to 2.
	/// </summary>
	private double dpi;
	private Rotate rotation;
	/// <summary>
	/// Starting value of bearerBarHeight on every build, after unit conversion. ApplyBearerFrame
	/// adds the bearer width to it when the Frame style is used.
	/// </summary>
	private double magnification;
	private bool showText;
	private Alignment topAlignment;
	private Alignment bottomAlignment;
	private double padding;
	private Color borderColor;
	/// <summary>
	/// Most linear, postal and EAN/UPC cases pass this flag to SetIncludeChecksum. Some cases
	/// override it with a fixed true or false.
	/// </summary>
	private bool useBorder;
	private double borderWidth;
	private double leftMargin;
	private double rightMargin;
	private double topMargin;
	/// <summary>
	/// Planet and Postnet take this value, converted to inches, as their full bar height.
	/// </summary>
	private double bottomMargin;
	/// <summary>
	/// Planet and Postnet take this value, converted to inches, as their bar inset.
	/// </summary>
	private double barSpacing;
	/// <summary>
	/// Passed to SetShowText on every symbol after the switch. Setting it to true also pins the
	/// bottom text alignment to BelowCenter.
	/// </summary>
	private bool centerText;
	/// <summary>
	/// Passed, converted to inches, to SetAltBarHeight on every symbol.
	/// </summary>
	private double textGap;
	private bool autoChecksum;
	/// <summary>
	/// Passed to SetIsChecksumRequired on every symbol after the switch.
	/// </summary>
	private bool showHumanReadable;
	/// <summary>
	/// Postal four-state style cases use this value, converted to inches, as their marker height.
	/// </summary>
	private double postalFontSize;
	/// <summary>
	/// Postal four-state style cases use this value, converted to inches, as their marker bar
	/// width.
	/// </summary>
	private double postalFontHeight;
	/// <summary>
	/// Postal four-state style cases use this value, converted to inches, as their gap width.
	/// </summary>
	private double postalBarHeight;
	private BearerBarStyle bearerBarStyle;
	private double bearerBarWidth;
	/// <summary>
	/// Unit in which every length field is stored. ToInches reads it on each conversion, so
	/// changing it reinterprets all stored lengths at once.
	/// </summary>
	private BarcodeUnit unit;
	/// <summary>
	/// Passed, converted to inches, to SetBarSpacing on every symbol.
	/// </summary>
	private double stretchFactor;
	/// <summary>
	/// Geometry produced by the last BuildSymbol. It stays null until the first build or the first
	/// GetRenderContext call.
	/// </summary>
	private ElementCollection renderContext;
	private CodabarStartStopChar codabarStartChar;
	private CodabarStartStopChar codabarStopChar;
	private Code128 code128Options;
	private Code16k code16kOptions;
	private DataMatrixFormat dataMatrixFormat;
	private DataMatrixEncoding dataMatrixEncoding;
	private Supplement supplement;
	private UpcE upcEOptions;
	private int pdfColumns;
	private int pdfRows;
	private Pdf417CompactionType pdfCompaction;
	private bool pdfSegmented;
	private bool showCheckDigit;
	private QRCodeEncoding qrEncoding;
	private QRCodeVersion qrVersion;
	private MicroQRCodeVersion microQrVersion;
	private FIM fimType;
	private TelepenEncoding telepenEncoding;
	private AztecCodeFormat aztecFormat;
	private int microPdfColumns;
	private int microPdfRows;
	private double microPdfWidth;
	private MicroPdf417Version microPdfVersion;
	private Isbt128DataStructure isbt128Structure;
	private bool isSegmented;
	/// <summary>
	/// Controls escape handling for the DataMatrix family, HIBC and ISBT DataMatrix, HIBC QR, Post
	/// Matrix and Pharmacode 2D cases.
	/// </summary>
	private bool useMicroQr;
	private MsiChecksum msiChecksum;
	private bool useTrueType;
	private bool useMaxiCode;
	private bool useRectMicroQr;
	private bool useDotCode;
	private bool maxiCodeSecure;
	/// <summary>
	/// MICR E-13B takes this value, converted to inches, as its bar height.
	/// </summary>
	private double barcodeScale;
	/// <summary>
	/// Aztec, HIBC Aztec and HIBC PAS Aztec cases use this flag to enable escapes.
	/// </summary>
	private bool useAntiAlias;
	/// <summary>
	/// Reset to the converted magnification at the start of each build. ApplyBearerFrame enlarges
	/// it for the Frame bearer style.
	/// </summary>
	internal double bearerBarHeight;
	/// <summary>
	/// Cleared at the start of each build. It is set only by the EAN-13, EAN-8, UPC-A and UPC-E
	/// families.
	/// </summary>
	internal bool hasEan;
	/// <summary>
	/// Cleared at the start of each build. ApplyBarHeightWithBearer sets it when a bearer style
	/// with positive width is in force.
	/// </summary>
	internal bool hasBearerBar;
	/// <summary>
	/// The QR, Micro QR, EPC QR, DIN Spec QR and rectangular Micro QR cases use this flag to enable
	/// escapes.
	/// </summary>
	private bool useTrueTypeFont;
	private TextRenderingHint textRenderingHint;
	/// <summary>
	/// The EAN/UPC families and the EAN/UPC add-on case pass this flag to SetExtendedMode.
	/// </summary>
	private bool embedFont;
	/// <summary>
	/// HIBC 2D cases forward this flag to their GS1 or header setting, under a different setter
	/// name in each case.
	/// </summary>
	private bool useDataHeader;
	private bool useUnicode;
	private HanXinCodeEncoding hanXinEncoding;
	private HanXinCodeErrorCorrectionLevel hanXinErrorCorrection;
	private HanXinCodeVersion hanXinVersion;
	private ItfHmark itfHmarkTop;
	private ItfHmark itfHmarkBottom;
	private bool useItfBearer;
	private LogoPosition logoPosition;
	/// <summary>
	/// Composite and GS1 2D cases forward this flag as their composite, separator or check-digit
	/// switch. The EAN/UPC families pass it to SetCompact.
	/// </summary>
	private bool useLogoBackground;
	/// <summary>
	/// DotCode takes this value as its column count.
	/// </summary>
	private int logoLeft;
	/// <summary>
	/// DotCode takes this value as its row count.
	/// </summary>
	private int logoTop;
	private bool useDotCodeShape;
	private DotCodeModuleShape dotCodeShape;
	private double dotCodeGap;
	private bool useDotCodeBorder;
	private bool useTlcBar;
	private RectMicroQRCodeVersion rectMicroQrVersion;
	private QRCodeMask qrMask;
	private ArtModuleShape artModuleShape;
	private ArtFinderShape artFinderShape;
	/// <summary>
	/// Royal Mail and Singapore Post pass this flag to SetIncludeStartStop. KIX always passes false
	/// instead.
	/// </summary>
	private bool showEanCheck = true;
	/// <summary>
	/// Starts true. Setters raise it when a setting that affects encoding changes, and nothing in
	/// this class lowers it.
	/// </summary>
	private bool useDataFlag = true;
	/// <summary>
	/// Symbology selected by default. BuildSymbol also starts from a Code39 object before its
	/// switch.
	/// </summary>
	private Symbology symbology = Symbology.Code39;
	/// <summary>
	/// Copied into a local at the start of each build and passed to SetIsPrintable at the end. The
	/// VIN Code 39 case clears only that local copy.
	/// </summary>
	private bool useStartStop = true;
	private bool useExtendedMode = true;
	/// <summary>
	/// EAN/UPC families pass this value, converted to inches, to SetSpacing.
	/// </summary>
	private double quietZoneSide = 0.15;
	/// <summary>
	/// EAN/UPC families pass this value, converted to inches, to SetQuietZone.
	/// </summary>
	private double quietZoneBottom = 0.15;
	/// <summary>
	/// Loaded from the embedded string table. EAN/UPC families pass it to SetData2, and
	/// PadEanVelocity uses the same string table entry as a prefix.
	/// </summary>
	private string sizeDefault = EmbeddedResourceStrings.GetString(821036732);
	private Pdf417ErrorCorrection pdfErrorCorrection = Pdf417ErrorCorrection.Level2;
	private QRCodeErrorCorrectionLevel qrErrorCorrection = QRCodeErrorCorrectionLevel.M;
	private string qrCharset = EmbeddedResourceStrings.GetString(821039510);
	/// <summary>
	/// UspsHorizontalBars takes this value as its repeat count.
	/// </summary>
	private int hanXinMode = 10;
	/// <summary>
	/// The QR family, Micro QR and rectangular Micro QR cases take this value, converted to inches,
	/// as their module ratio.
	/// </summary>
	private double quietZoneTop = 0.0417;
	/// <summary>
	/// The DataMatrix family and the other DataMatrix-based cases take this value, converted to
	/// inches, as their module size.
	/// </summary>
	private double quietZoneRight = 0.0417;
	/// <summary>
	/// Aztec, GS1 Aztec and HIBC Aztec cases take this value, converted to inches, as their module
	/// size.
	/// </summary>
	private double quietZoneLeft = 0.0417;
	/// <summary>
	/// Pharmacode takes this value, converted to inches, as its narrow bar width.
	/// </summary>
	private double pharmacodeBottom = 0.0208;
	/// <summary>
	/// Pharmacode takes this value, converted to inches, as its wide bar width.
	/// </summary>
	private double pharmacodeTop = 0.0625;
	/// <summary>
	/// Pharmacode takes this value, converted to inches, as its space width.
	/// </summary>
	private double pharmacodeMiddle = 0.0417;
	private int aztecLayers = 23;
	/// <summary>
	/// Aztec error correction value passed to SetErrorCorrection unchanged. The default is -1.
	/// </summary>
	private int aztecEcc = -1;
	/// <summary>
	/// Macro PDF417 and MicroPDF417 take this value as their macro file id.
	/// </summary>
	private string aztecHeaderLabel = EmbeddedResourceStrings.GetString(821040480);
	/// <summary>
	/// PDF417 and MicroPDF417 take this value as their encoding name.
	/// </summary>
	private string aztecText2 = EmbeddedResourceStrings.GetString(821039510);
	private bool showHumanText = true;
	private Margin margin = new Margin(0d);
	private Color foreground = Color.Black;
	private string labelCaption = EmbeddedResourceStrings.GetString(821054541);
	/// <summary>
	/// A successful licence check raises any value below 8 to LicenseConfig.MinimumWidth.
	/// </summary>
	private double minWidth = 8d;
	private string tagLabel = string.Empty;
	/// <summary>
	/// Kept even and between 2 and 22 by SetMaxiCodeMode. GS1 DataBar Expanded Stacked reads it as
	/// its segments per row.
	/// </summary>
	private int maxiCodeMode = 4;
	/// <summary>
	/// Cast to int and given to the MaxiCode encoder's constructor.
	/// </summary>
	private MaxiCodeModes maxiCodeModes = MaxiCodeModes.Mode4;
	/// <summary>
	/// MaxiCode passes this value to SetColumnCount.
	/// </summary>
	private int maxiCodeRows = 1;
	/// <summary>
	/// MaxiCode passes this value to SetRowCount.
	/// </summary>
	private int maxiCodeCols = 1;
	/// <summary>
	/// Aztec and its HIBC and GS1 variants take this value as their encoding name.
	/// </summary>
	private string aztecText = EmbeddedResourceStrings.GetString(821039510);
	/// <summary>
	/// The DataMatrix-based cases take this value as their row count.
	/// </summary>
	private int dotCodeRows = 1;
	/// <summary>
	/// The DataMatrix-based cases take this value as their column count.
	/// </summary>
	private int dotCodeCols = 1;
	/// <summary>
	/// The DataMatrix-based cases pass this value to SetFileId.
	/// </summary>
	private string hibcText = EmbeddedResourceStrings.GetString(821048642);
	/// <summary>
	/// Comma-separated numbers in invariant culture. MICR E-13B converts each one to inches and
	/// uses the list as its bar widths.
	/// </summary>
	private string micrAmounts = string.Empty;
	/// <summary>
	/// Comma-separated numbers in invariant culture. MICR E-13B converts each one to inches and
	/// uses the list as its bar spaces.
	/// </summary>
	private string micrWidths = string.Empty;
	/// <summary>
	/// Encoded text read back from the symbol at the end of each build.
	/// </summary>
	internal string encodedText = string.Empty;
	/// <summary>
	/// Loaded from application settings on the first check if it is still empty.
	/// </summary>
	internal string licenseKey = string.Empty;
	internal string licenseUser = string.Empty;
	/// <summary>
	/// The DataMatrix-based cases pass this value to SetFormatText.
	/// </summary>
	private string formatLabel = EmbeddedResourceStrings.GetString(821039510);
	/// <summary>
	/// When non-empty, BuildSymbol formats the data field with this string.
	/// </summary>
	private string captionFormat = string.Empty;
	/// <summary>
	/// When non-empty, BuildSymbol formats the caption field with this string.
	/// </summary>
	private string dataFormat = string.Empty;
	/// <summary>
	/// lastRawData and lastFormattedData remember the input and output of the last data formatting,
	/// so a repeat build can recover the unformatted value.
	/// </summary>
	private string lastRawData;
	private string lastFormattedData;
	/// <summary>
	/// Same pair as for the data, kept for the caption.
	/// </summary>
	private string lastRawCaption;
	private string lastFormattedCaption;
	/// <summary>
	/// Han Xin takes this value as its encoding name.
	/// </summary>
	private string captionTemplate = EmbeddedResourceStrings.GetString(821039510);
	/// <summary>
	/// Han Xin takes this value, converted to inches, as its module size.
	/// </summary>
	private double hanXinMargin = 0.0417;
	/// <summary>
	/// Cleared to null at the start of every build and replaced by the symbol's lookup table at the
	/// end. A build that throws leaves it null.
	/// </summary>
	private Hashtable customProperties = new Hashtable();
	private string leftText = string.Empty;
	private string rightText = string.Empty;
	private int logoWidth = 20;
	private int logoHeight = 100;
	private bool useLogo = true;
	private double dotCodeDotSize = 0.0417;
	private string dotCodeText = string.Empty;
	/// <summary>
	/// Copied into the Pharmacode 2D encoder's triggerMark field.
	/// </summary>
	private Pharmacode2DTriggerMark pharmacode2DTrigger = Pharmacode2DTriggerMark.Left;
	private Pharmacode2DColorFields pharmacode2DColors = Pharmacode2DColorFields.Standard;
	/// <summary>
	/// pharmacodeColor0 to pharmacodeColor7 are copied in order into colors[0] to colors[7] of the
	/// Pharmacode 2D encoder.
	/// </summary>
	private int pharmacodeColor0 = -10576834;
	private int pharmacodeColor1 = -4702169;
	private int pharmacodeColor2 = -11961661;
	private int pharmacodeColor3 = -988412;
	private int pharmacodeColor4 = -14146700;
	private int pharmacodeColor5 = -6765919;
	private int pharmacodeColor6 = -3440612;
	private int pharmacodeColor7 = -8769928;
	/// <summary>
	/// ChannelCode takes this value as its column count.
	/// </summary>
	private int pharmacodeBits = 8;
	/// <summary>
	/// JAB Code takes this value, converted to inches, as its module size.
	/// </summary>
	private double jabBarHeight = 0.0417;
	private int jabRows = 8;
	private int jabCols = 1;
	private string jabText1 = string.Empty;
	private string jabText2 = string.Empty;
	private string jabText3 = string.Empty;
	/// <summary>
	/// Tlc39 passes this value, converted to inches, to SetBarWidth.
	/// </summary>
	private double tlcRatio = 0.010416666666666666;
	/// <summary>
	/// Tlc39 passes this value, converted to inches, to SetBarHeight2.
	/// </summary>
	private double tlcMagnification = 0.03125;
	/// <summary>
	/// Ultracode takes this value, converted to inches, as its module size.
	/// </summary>
	private double rectMicroQrScale = 0.0417;
	/// <summary>
	/// Ultracode receives this enum's integer value plus one.
	/// </summary>
	private UltracodeErrorCorrection ultracodeEcc = UltracodeErrorCorrection.Level2;
	/// <summary>
	/// Overwritten by the licence check at the start of every BuildSymbol.
	/// </summary>
	internal bool isLicensed = true;

	#endregion

	/// <summary>
	/// Sets the defaults that have no field initialiser. The colours go through their setters, and
	/// the data comes from the embedded string table.
	/// </summary>
	public BarcodeOptions()
	{
		// The caption starts empty, so dataFormat has an empty string to format until a caption is
		// set.
		this.caption = string.Empty;
		SetBarColor(Color.Black);
		SetTextColor(Color.Black);
		this.width = 8d;
		this.height = 0.2;
		this.bottomMargin = 0.2;
		this.barSpacing = 0.1;
		this.moduleWidth = 0.010416666666666666;
		this.dpi = 2d;
		this.rotation = Rotate.None;
		// The initial data comes from the string table, so a build without SetData still encodes a
		// value.
		this.data = EmbeddedResourceStrings.GetString(821054545);
		this.magnification = 0.1;
		this.showBorder = false;
		this.showTopText = false;
		this.showBottomText = false;
		this.showQuietZone = false;
		this.labelFormat = EmbeddedResourceStrings.GetString(821054541);
		this.showText = true;
		this.topAlignment = Alignment.AboveCenter;
		this.bottomAlignment = Alignment.BelowCenter;
		this.padding = 0d;
		SetBorderColor(Color.Black);
		// useBorder starts true, so every case that reads it includes a checksum unless it is
		// turned off.
		this.useBorder = true;
		this.borderWidth = 0d;
		this.leftMargin = 0d;
		this.rightMargin = 1d;
		this.topMargin = 1d;
		SetBackgroundColor(Color.White);
		this.centerText = true;
		this.textGap = 0.25;
		this.autoChecksum = false;
		this.showHumanReadable = true;
		this.postalBarHeight = 0.0313;
		this.postalFontSize = 0.08;
		this.postalFontHeight = 0.0208;
		this.bearerBarStyle = BearerBarStyle.None;
		this.bearerBarWidth = 0.05;
	}

	#region Accessors

	/// <summary>
	/// Creates an empty collection on first access, so callers never receive null even before any
	/// build.
	/// </summary>
	internal ElementCollection GetRenderContext()
	{
		if (this.renderContext == null)
		{
			this.renderContext = new ElementCollection();
		}
		return this.renderContext;
	}

	/// <summary>
	/// Accepts null. The next GetRenderContext then creates a new empty collection.
	/// </summary>
	internal void SetRenderContext(ElementCollection value)
	{
		this.renderContext = value;
	}

	/// <summary>
	/// True whenever a setting that affects encoding has changed. It starts true.
	/// </summary>
	public bool GetUseDataFlag()
	{
		return this.useDataFlag;
	}

	public void SetUseDataFlag(bool value)
	{
		this.useDataFlag = value;
	}

	public BarcodeUnit GetUnit()
	{
		return this.unit;
	}

	public void SetUnit(BarcodeUnit value)
	{
		this.unit = value;
	}

	public Margin GetMargin()
	{
		return this.margin;
	}

	/// <summary>
	/// Raises useDataFlag on every call, even when the same margin is set again.
	/// </summary>
	public void SetMargin(Margin value)
	{
		this.margin = value;
		SetUseDataFlag(true);
	}

	public double GetStretchFactor()
	{
		return this.stretchFactor;
	}

	/// <summary>
	/// The usual setter pattern. A value equal to the current one changes nothing. A different
	/// value is stored and raises useDataFlag, so setting 1.5 twice raises it once.
	/// </summary>
	public void SetStretchFactor(double value)
	{
		if (this.stretchFactor != value)
		{
			this.stretchFactor = value;
			SetUseDataFlag(true);
		}
	}

	public string GetAztecText()
	{
		return this.aztecText;
	}

	public void SetAztecText(string value)
	{
		if (this.aztecText != value)
		{
			this.aztecText = value;
			SetUseDataFlag(true);
		}
	}

	public MsiChecksum GetMsiChecksum()
	{
		return this.msiChecksum;
	}

	public void SetMsiChecksum(MsiChecksum value)
	{
		if (this.msiChecksum != value)
		{
			this.msiChecksum = value;
			SetUseDataFlag(true);
		}
	}

	public string GetCaption()
	{
		return this.caption;
	}

	/// <summary>
	/// Stores the caption without raising useDataFlag. BuildSymbol may still replace it through
	/// dataFormat or the licence check.
	/// </summary>
	public void SetCaption(string value)
	{
		this.caption = value;
	}

	public string GetData()
	{
		return this.data;
	}

	/// <summary>
	/// Strings are compared by value, so assigning an equal string does not raise useDataFlag.
	/// </summary>
	public void SetData(string value)
	{
		if (this.data != value)
		{
			this.data = value;
			SetUseDataFlag(true);
		}
	}

	public Color GetBarColor()
	{
		return this.barColor;
	}

	/// <summary>
	/// Colour setters store the value and leave useDataFlag alone.
	/// </summary>
	public void SetBarColor(Color value)
	{
		this.barColor = value;
	}

	public Color GetBackgroundColor()
	{
		return this.backgroundColor;
	}

	public void SetBackgroundColor(Color value)
	{
		this.backgroundColor = value;
	}

	public Color GetTextColor()
	{
		return this.textColor;
	}

	public void SetTextColor(Color value)
	{
		this.textColor = value;
	}

	public double GetWidth()
	{
		return this.width;
	}

	/// <summary>
	/// Stored without raising useDataFlag; BuildSymbol does not read width.
	/// </summary>
	public void SetWidth(double value)
	{
		this.width = value;
	}

	public double GetHeight()
	{
		return this.height;
	}

	public void SetHeight(double value)
	{
		if (this.height != value)
		{
			this.height = value;
			SetUseDataFlag(true);
		}
	}

	public double GetModuleWidth()
	{
		return this.moduleWidth;
	}

	public void SetModuleWidth(double value)
	{
		if (this.moduleWidth != value)
		{
			this.moduleWidth = value;
			SetUseDataFlag(true);
		}
	}

	public double GetDpi()
	{
		return this.dpi;
	}

	public void SetDpi(double value)
	{
		if (this.dpi != value)
		{
			this.dpi = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetShowBorder()
	{
		return this.showBorder;
	}

	public void SetShowBorder(bool value)
	{
		this.showBorder = value;
	}

	public bool GetShowTopText()
	{
		return this.showTopText;
	}

	public void SetShowTopText(bool value)
	{
		this.showTopText = value;
	}

	public bool GetShowBottomText()
	{
		return this.showBottomText;
	}

	public void SetShowBottomText(bool value)
	{
		this.showBottomText = value;
	}

	public bool GetShowQuietZone()
	{
		return this.showQuietZone;
	}

	public void SetShowQuietZone(bool value)
	{
		this.showQuietZone = value;
	}

	public string GetLabelFormat()
	{
		return this.labelFormat;
	}

	public void SetLabelFormat(string value)
	{
		this.labelFormat = value;
	}

	public Rotate GetRotation()
	{
		return this.rotation;
	}

	public void SetRotation(Rotate value)
	{
		this.rotation = value;
	}

	public double GetMagnification()
	{
		return this.magnification;
	}

	/// <summary>
	/// Raises useDataFlag on every call. BuildSymbol converts this value into the starting
	/// bearerBarHeight.
	/// </summary>
	public void SetMagnification(double value)
	{
		this.magnification = value;
		SetUseDataFlag(true);
	}

	public bool GetShowText()
	{
		return this.showText;
	}

	public void SetShowText(bool value)
	{
		this.showText = value;
	}

	public Alignment GetTopAlignment()
	{
		return this.topAlignment;
	}

	/// <summary>
	/// If the new top alignment equals the current bottom one, ResolveAlignmentConflict moves the
	/// bottom to the mirrored side first. Top and bottom therefore never end up equal.
	/// </summary>
	public void SetTopAlignment(Alignment value)
	{
		if (value == this.bottomAlignment)
		{
			// The string passed here is the same string table entry that ResolveAlignmentConflict
			// compares against to recognise a top-side call.
			ResolveAlignmentConflict(value, EmbeddedResourceStrings.GetString(821054574));
		}
		this.topAlignment = value;
	}

	public Alignment GetBottomAlignment()
	{
		return this.bottomAlignment;
	}

	/// <summary>
	/// Mirror of SetTopAlignment. A clash with the top alignment moves the top to the opposite side
	/// before the bottom is stored.
	/// </summary>
	public void SetBottomAlignment(Alignment value)
	{
		if (value == this.topAlignment)
		{
			ResolveAlignmentConflict(value, EmbeddedResourceStrings.GetString(821054581));
		}
		this.bottomAlignment = value;
	}

	public double GetPadding()
	{
		return this.padding;
	}

	public void SetPadding(double value)
	{
		this.padding = value;
	}

	public Color GetBorderColor()
	{
		return this.borderColor;
	}

	public void SetBorderColor(Color value)
	{
		this.borderColor = value;
	}

	public bool GetUseBorder()
	{
		return this.useBorder;
	}

	public void SetUseBorder(bool value)
	{
		if (this.useBorder != value)
		{
			this.useBorder = value;
			SetUseDataFlag(true);
		}
	}

	public double GetBorderWidth()
	{
		return this.borderWidth;
	}

	public void SetBorderWidth(double value)
	{
		this.borderWidth = value;
	}

	public double GetLeftMargin()
	{
		return this.leftMargin;
	}

	public void SetLeftMargin(double value)
	{
		this.leftMargin = value;
	}

	public double GetRightMargin()
	{
		return this.rightMargin;
	}

	public void SetRightMargin(double value)
	{
		this.rightMargin = value;
	}

	public double GetTopMargin()
	{
		return this.topMargin;
	}

	public void SetTopMargin(double value)
	{
		this.topMargin = value;
	}

	public double GetBottomMargin()
	{
		return this.bottomMargin;
	}

	public void SetBottomMargin(double value)
	{
		if (this.bottomMargin != value)
		{
			this.bottomMargin = value;
			SetUseDataFlag(true);
		}
	}

	public double GetBarSpacing()
	{
		return this.barSpacing;
	}

	public void SetBarSpacing(double value)
	{
		if (this.barSpacing != value)
		{
			this.barSpacing = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetCenterText()
	{
		return this.centerText;
	}

	/// <summary>
	/// Turning the option on forces the bottom alignment to BelowCenter through SetBottomAlignment.
	/// That call can also move the top alignment. Example: if the top is BelowCenter, the top
	/// becomes AboveCenter.
	/// </summary>
	public void SetCenterText(bool value)
	{
		if (this.centerText != value)
		{
			this.centerText = value;
			if (value)
			{
				SetBottomAlignment(Alignment.BelowCenter);
			}
			// Raised whether the option is turned on or off, as long as the value changed.
			SetUseDataFlag(true);
		}
	}

	public double GetTextGap()
	{
		return this.textGap;
	}

	public void SetTextGap(double value)
	{
		if (this.textGap != value)
		{
			this.textGap = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetAutoChecksum()
	{
		return this.autoChecksum;
	}

	public void SetAutoChecksum(bool value)
	{
		this.autoChecksum = value;
	}

	public bool GetShowHumanReadable()
	{
		return this.showHumanReadable;
	}

	public void SetShowHumanReadable(bool value)
	{
		if (this.showHumanReadable != value)
		{
			this.showHumanReadable = value;
			SetUseDataFlag(true);
		}
	}

	public BearerBarStyle GetBearerBarStyle()
	{
		return this.bearerBarStyle;
	}

	public void SetBearerBarStyle(BearerBarStyle value)
	{
		if (this.bearerBarStyle != value)
		{
			this.bearerBarStyle = value;
			SetUseDataFlag(true);
		}
	}

	public double GetBearerBarWidth()
	{
		return this.bearerBarWidth;
	}

	public void SetBearerBarWidth(double value)
	{
		if (this.bearerBarWidth != value)
		{
			this.bearerBarWidth = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetIsSegmented()
	{
		return this.isSegmented;
	}

	public void SetIsSegmented(bool value)
	{
		this.isSegmented = value;
	}

	public CodabarStartStopChar GetCodabarStartChar()
	{
		return this.codabarStartChar;
	}

	public void SetCodabarStartChar(CodabarStartStopChar value)
	{
		if (this.codabarStartChar != value)
		{
			this.codabarStartChar = value;
			SetUseDataFlag(true);
		}
	}

	public CodabarStartStopChar GetCodabarStopChar()
	{
		return this.codabarStopChar;
	}

	public void SetCodabarStopChar(CodabarStartStopChar value)
	{
		if (this.codabarStopChar != value)
		{
			this.codabarStopChar = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseStartStop()
	{
		return this.useStartStop;
	}

	public void SetUseStartStop(bool value)
	{
		if (this.useStartStop != value)
		{
			this.useStartStop = value;
			SetUseDataFlag(true);
		}
	}

	public Code128 GetCode128Options()
	{
		return this.code128Options;
	}

	public void SetCode128Options(Code128 value)
	{
		if (this.code128Options != value)
		{
			this.code128Options = value;
			SetUseDataFlag(true);
		}
	}

	public Symbology GetSymbology()
	{
		return this.symbology;
	}

	public void SetSymbology(Symbology value)
	{
		if (this.symbology != value)
		{
			this.symbology = value;
			SetUseDataFlag(true);
		}
	}

	public Code16k GetCode16kOptions()
	{
		return this.code16kOptions;
	}

	public void SetCode16kOptions(Code16k value)
	{
		if (this.code16kOptions != value)
		{
			this.code16kOptions = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseExtendedMode()
	{
		return this.useExtendedMode;
	}

	public void SetUseExtendedMode(bool value)
	{
		if (this.useExtendedMode != value)
		{
			this.useExtendedMode = value;
			SetUseDataFlag(true);
		}
	}

	public double GetQuietZoneLeft()
	{
		return this.quietZoneLeft;
	}

	public void SetQuietZoneLeft(double value)
	{
		if (this.quietZoneLeft != value)
		{
			this.quietZoneLeft = value;
			SetUseDataFlag(true);
		}
	}

	public double GetQuietZoneRight()
	{
		return this.quietZoneRight;
	}

	public void SetQuietZoneRight(double value)
	{
		if (this.quietZoneRight != value)
		{
			this.quietZoneRight = value;
			SetUseDataFlag(true);
		}
	}

	public double GetQuietZoneTop()
	{
		return this.quietZoneTop;
	}

	public void SetQuietZoneTop(double value)
	{
		if (this.quietZoneTop != value)
		{
			this.quietZoneTop = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseMicroQr()
	{
		return this.useMicroQr;
	}

	public void SetUseMicroQr(bool value)
	{
		if (this.useMicroQr != value)
		{
			this.useMicroQr = value;
			SetUseDataFlag(true);
		}
	}

	public DataMatrixFormat GetDataMatrixFormat()
	{
		return this.dataMatrixFormat;
	}

	public void SetDataMatrixFormat(DataMatrixFormat value)
	{
		if (this.dataMatrixFormat != value)
		{
			this.dataMatrixFormat = value;
			SetUseDataFlag(true);
		}
	}

	public DataMatrixEncoding GetDataMatrixEncoding()
	{
		return this.dataMatrixEncoding;
	}

	public void SetDataMatrixEncoding(DataMatrixEncoding value)
	{
		if (this.dataMatrixEncoding != value)
		{
			this.dataMatrixEncoding = value;
			SetUseDataFlag(true);
		}
	}

	public Supplement GetSupplement()
	{
		return this.supplement;
	}

	public void SetSupplement(Supplement value)
	{
		if (this.supplement != value)
		{
			this.supplement = value;
			SetUseDataFlag(true);
		}
	}

	public double GetQuietZoneBottom()
	{
		return this.quietZoneBottom;
	}

	public void SetQuietZoneBottom(double value)
	{
		if (this.quietZoneBottom != value)
		{
			this.quietZoneBottom = value;
			SetUseDataFlag(true);
		}
	}

	public double GetQuietZoneSide()
	{
		return this.quietZoneSide;
	}

	public void SetQuietZoneSide(double value)
	{
		if (this.quietZoneSide != value)
		{
			this.quietZoneSide = value;
			SetUseDataFlag(true);
		}
	}

	public string GetSizeDefault()
	{
		return this.sizeDefault;
	}

	public void SetSizeDefault(string value)
	{
		if (this.sizeDefault != value)
		{
			this.sizeDefault = value;
			SetUseDataFlag(true);
		}
	}

	public UpcE GetUpcEOptions()
	{
		return this.upcEOptions;
	}

	public void SetUpcEOptions(UpcE value)
	{
		if (this.upcEOptions != value)
		{
			this.upcEOptions = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPdfRows()
	{
		return this.pdfRows;
	}

	public void SetPdfRows(int value)
	{
		if (this.pdfRows != value)
		{
			this.pdfRows = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPdfColumns()
	{
		return this.pdfColumns;
	}

	public void SetPdfColumns(int value)
	{
		if (this.pdfColumns != value)
		{
			this.pdfColumns = value;
			SetUseDataFlag(true);
		}
	}

	public Pdf417ErrorCorrection GetPdfErrorCorrection()
	{
		return this.pdfErrorCorrection;
	}

	public void SetPdfErrorCorrection(Pdf417ErrorCorrection value)
	{
		if (this.pdfErrorCorrection != value)
		{
			this.pdfErrorCorrection = value;
			SetUseDataFlag(true);
		}
	}

	public Pdf417CompactionType GetPdfCompaction()
	{
		return this.pdfCompaction;
	}

	public void SetPdfCompaction(Pdf417CompactionType value)
	{
		if (this.pdfCompaction != value)
		{
			this.pdfCompaction = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetPdfSegmented()
	{
		return this.pdfSegmented;
	}

	public void SetPdfSegmented(bool value)
	{
		if (this.pdfSegmented != value)
		{
			this.pdfSegmented = value;
			SetUseDataFlag(true);
		}
	}

	public double GetPostalFontSize()
	{
		return this.postalFontSize;
	}

	public void SetPostalFontSize(double value)
	{
		if (this.postalFontSize != value)
		{
			this.postalFontSize = value;
			SetUseDataFlag(true);
		}
	}

	public double GetPostalFontHeight()
	{
		return this.postalFontHeight;
	}

	public void SetPostalFontHeight(double value)
	{
		if (this.postalFontHeight != value)
		{
			this.postalFontHeight = value;
			SetUseDataFlag(true);
		}
	}

	public double GetPostalBarHeight()
	{
		return this.postalBarHeight;
	}

	public void SetPostalBarHeight(double value)
	{
		if (this.postalBarHeight != value)
		{
			this.postalBarHeight = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetShowEanCheck()
	{
		return this.showEanCheck;
	}

	public void SetShowEanCheck(bool value)
	{
		if (this.showEanCheck != value)
		{
			this.showEanCheck = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetShowCheckDigit()
	{
		return this.showCheckDigit;
	}

	public void SetShowCheckDigit(bool value)
	{
		if (this.showCheckDigit != value)
		{
			this.showCheckDigit = value;
		}
	}

	public QRCodeEncoding GetQrEncoding()
	{
		return this.qrEncoding;
	}

	public void SetQrEncoding(QRCodeEncoding value)
	{
		if (this.qrEncoding != value)
		{
			this.qrEncoding = value;
			SetUseDataFlag(true);
		}
	}

	public QRCodeErrorCorrectionLevel GetQrErrorCorrection()
	{
		return this.qrErrorCorrection;
	}

	public void SetQrErrorCorrection(QRCodeErrorCorrectionLevel value)
	{
		if (this.qrErrorCorrection != value)
		{
			this.qrErrorCorrection = value;
			SetUseDataFlag(true);
		}
	}

	public QRCodeVersion GetQrVersion()
	{
		return this.qrVersion;
	}

	public void SetQrVersion(QRCodeVersion value)
	{
		if (this.qrVersion != value)
		{
			this.qrVersion = value;
			SetUseDataFlag(true);
		}
	}

	public string GetQrCharset()
	{
		return this.qrCharset;
	}

	public void SetQrCharset(string value)
	{
		if (this.qrCharset != value)
		{
			this.qrCharset = value;
			SetUseDataFlag(true);
		}
	}

	public FIM GetFimType()
	{
		return this.fimType;
	}

	public void SetFimType(FIM value)
	{
		if (this.fimType != value)
		{
			this.fimType = value;
			SetUseDataFlag(true);
		}
	}

	public int GetHanXinMode()
	{
		return this.hanXinMode;
	}

	public void SetHanXinMode(int value)
	{
		if (this.hanXinMode != value)
		{
			this.hanXinMode = value;
			SetUseDataFlag(true);
		}
	}

	public TelepenEncoding GetTelepenEncoding()
	{
		return this.telepenEncoding;
	}

	public void SetTelepenEncoding(TelepenEncoding value)
	{
		if (this.telepenEncoding != value)
		{
			this.telepenEncoding = value;
			SetUseDataFlag(true);
		}
	}

	public double GetPharmacodeBottom()
	{
		return this.pharmacodeBottom;
	}

	public void SetPharmacodeBottom(double value)
	{
		if (this.pharmacodeBottom != value)
		{
			this.pharmacodeBottom = value;
			SetUseDataFlag(true);
		}
	}

	public double GetPharmacodeTop()
	{
		return this.pharmacodeTop;
	}

	public void SetPharmacodeTop(double value)
	{
		if (this.pharmacodeTop != value)
		{
			this.pharmacodeTop = value;
			SetUseDataFlag(true);
		}
	}

	public double GetPharmacodeMiddle()
	{
		return this.pharmacodeMiddle;
	}

	public void SetPharmacodeMiddle(double value)
	{
		if (this.pharmacodeMiddle != value)
		{
			this.pharmacodeMiddle = value;
			SetUseDataFlag(true);
		}
	}

	public AztecCodeFormat GetAztecFormat()
	{
		return this.aztecFormat;
	}

	public void SetAztecFormat(AztecCodeFormat value)
	{
		if (this.aztecFormat != value)
		{
			this.aztecFormat = value;
			SetUseDataFlag(true);
		}
	}

	public int GetAztecLayers()
	{
		return this.aztecLayers;
	}

	public void SetAztecLayers(int value)
	{
		if (this.aztecLayers != value)
		{
			this.aztecLayers = value;
			SetUseDataFlag(true);
		}
	}

	public int GetAztecEcc()
	{
		return this.aztecEcc;
	}

	public void SetAztecEcc(int value)
	{
		if (this.aztecEcc != value)
		{
			this.aztecEcc = value;
			SetUseDataFlag(true);
		}
	}

	public int GetMicroPdfColumns()
	{
		return this.microPdfColumns;
	}

	public void SetMicroPdfColumns(int value)
	{
		if (this.microPdfColumns != value)
		{
			this.microPdfColumns = value;
			SetUseDataFlag(true);
		}
	}

	public int GetMicroPdfRows()
	{
		return this.microPdfRows;
	}

	public void SetMicroPdfRows(int value)
	{
		if (this.microPdfRows != value)
		{
			this.microPdfRows = value;
			SetUseDataFlag(true);
		}
	}

	public string GetAztecHeaderLabel()
	{
		return this.aztecHeaderLabel;
	}

	public void SetAztecHeaderLabel(string value)
	{
		if (this.aztecHeaderLabel != value)
		{
			this.aztecHeaderLabel = value;
			SetUseDataFlag(true);
		}
	}

	public double GetMicroPdfWidth()
	{
		return this.microPdfWidth;
	}

	public void SetMicroPdfWidth(double value)
	{
		if (this.microPdfWidth != value)
		{
			this.microPdfWidth = value;
			SetUseDataFlag(true);
		}
	}

	public MicroPdf417Version GetMicroPdfVersion()
	{
		return this.microPdfVersion;
	}

	public void SetMicroPdfVersion(MicroPdf417Version value)
	{
		if (this.microPdfVersion != value)
		{
			this.microPdfVersion = value;
			SetUseDataFlag(true);
		}
	}

	public Isbt128DataStructure GetIsbt128Structure()
	{
		return this.isbt128Structure;
	}

	public void SetIsbt128Structure(Isbt128DataStructure value)
	{
		if (this.isbt128Structure != value)
		{
			this.isbt128Structure = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetShowHumanText()
	{
		return this.showHumanText;
	}

	public void SetShowHumanText(bool value)
	{
		if (this.showHumanText != value)
		{
			this.showHumanText = value;
			SetUseDataFlag(true);
		}
	}

	public Color GetForeground()
	{
		return this.foreground;
	}

	public void SetForeground(Color value)
	{
		this.foreground = value;
	}

	public bool GetUseTrueType()
	{
		return this.useTrueType;
	}

	public void SetUseTrueType(bool value)
	{
		this.useTrueType = value;
	}

	public bool GetUseMaxiCode()
	{
		return this.useMaxiCode;
	}

	public void SetUseMaxiCode(bool value)
	{
		this.useMaxiCode = value;
	}

	public bool GetUseRectMicroQr()
	{
		return this.useRectMicroQr;
	}

	public void SetUseRectMicroQr(bool value)
	{
		this.useRectMicroQr = value;
	}

	public bool GetUseDotCode()
	{
		return this.useDotCode;
	}

	public void SetUseDotCode(bool value)
	{
		this.useDotCode = value;
	}

	public string GetLabelCaption()
	{
		return this.labelCaption;
	}

	public void SetLabelCaption(string value)
	{
		this.labelCaption = value;
	}

	public double GetMinWidth()
	{
		return this.minWidth;
	}

	public void SetMinWidth(double value)
	{
		this.minWidth = value;
	}

	public string GetTagLabel()
	{
		return this.tagLabel;
	}

	public void SetTagLabel(string value)
	{
		this.tagLabel = value;
	}

	public int GetMaxiCodeMode()
	{
		return this.maxiCodeMode;
	}

	/// <summary>
	/// Accepts only even values from 2 to 22; any other value is replaced by 4. Example: 10 is
	/// stored as 10, and 7 or 24 become 4. A value equal to the current one returns before
	/// validation.
	/// </summary>
	public void SetMaxiCodeMode(int value)
	{
		if (this.maxiCodeMode != value)
		{
			// The modulo test rejects odd values, so 3 is replaced by 4 even though it lies within
			// the range.
			if (value >= 2 && value <= 22 && value % 2 == 0)
			{
				this.maxiCodeMode = value;
			}
			else
			{
				this.maxiCodeMode = 4;
			}
			SetUseDataFlag(true);
		}
	}

	public MaxiCodeModes GetMaxiCodeModes()
	{
		return this.maxiCodeModes;
	}

	public void SetMaxiCodeModes(MaxiCodeModes value)
	{
		if (this.maxiCodeModes != value)
		{
			this.maxiCodeModes = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetMaxiCodeSecure()
	{
		return this.maxiCodeSecure;
	}

	public void SetMaxiCodeSecure(bool value)
	{
		if (this.maxiCodeSecure != value)
		{
			this.maxiCodeSecure = value;
			SetUseDataFlag(true);
		}
	}

	public int GetMaxiCodeRows()
	{
		return this.maxiCodeRows;
	}

	public void SetMaxiCodeRows(int value)
	{
		if (this.maxiCodeRows != value)
		{
			this.maxiCodeRows = value;
			SetUseDataFlag(true);
		}
	}

	public int GetMaxiCodeCols()
	{
		return this.maxiCodeCols;
	}

	public void SetMaxiCodeCols(int value)
	{
		if (this.maxiCodeCols != value)
		{
			this.maxiCodeCols = value;
			SetUseDataFlag(true);
		}
	}

	public MicroQRCodeVersion GetMicroQrVersion()
	{
		return this.microQrVersion;
	}

	public void SetMicroQrVersion(MicroQRCodeVersion value)
	{
		if (this.microQrVersion != value)
		{
			this.microQrVersion = value;
			SetUseDataFlag(true);
		}
	}

	public string GetAztecText2()
	{
		return this.aztecText2;
	}

	public void SetAztecText2(string value)
	{
		if (this.aztecText2 != value)
		{
			this.aztecText2 = value;
			SetUseDataFlag(true);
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
			SetUseDataFlag(true);
		}
	}

	public int GetDotCodeCols()
	{
		return this.dotCodeCols;
	}

	public void SetDotCodeCols(int value)
	{
		if (this.dotCodeCols != value)
		{
			this.dotCodeCols = value;
			SetUseDataFlag(true);
		}
	}

	public string GetHibcText()
	{
		return this.hibcText;
	}

	public void SetHibcText(string value)
	{
		if (this.hibcText != value)
		{
			this.hibcText = value;
			SetUseDataFlag(true);
		}
	}

	public string GetMicrAmounts()
	{
		return this.micrAmounts;
	}

	public void SetMicrAmounts(string value)
	{
		if (this.micrAmounts != value)
		{
			this.micrAmounts = value;
			SetUseDataFlag(true);
		}
	}

	public double GetBarcodeScale()
	{
		return this.barcodeScale;
	}

	public void SetBarcodeScale(double value)
	{
		if (this.barcodeScale != value)
		{
			this.barcodeScale = value;
			SetUseDataFlag(true);
		}
	}

	public string GetMicrWidths()
	{
		return this.micrWidths;
	}

	public void SetMicrWidths(string value)
	{
		if (this.micrWidths != value)
		{
			this.micrWidths = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseTrueTypeFont()
	{
		return this.useTrueTypeFont;
	}

	public void SetUseTrueTypeFont(bool value)
	{
		if (this.useTrueTypeFont != value)
		{
			this.useTrueTypeFont = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseAntiAlias()
	{
		return this.useAntiAlias;
	}

	public void SetUseAntiAlias(bool value)
	{
		if (this.useAntiAlias != value)
		{
			this.useAntiAlias = value;
			SetUseDataFlag(true);
		}
	}

	public string GetFormatLabel()
	{
		return this.formatLabel;
	}

	public void SetFormatLabel(string value)
	{
		if (this.formatLabel != value)
		{
			this.formatLabel = value;
			SetUseDataFlag(true);
		}
	}

	public TextRenderingHint GetTextRenderingHint()
	{
		return this.textRenderingHint;
	}

	public void SetTextRenderingHint(TextRenderingHint value)
	{
		this.textRenderingHint = value;
	}

	public bool GetEmbedFont()
	{
		return this.embedFont;
	}

	public void SetEmbedFont(bool value)
	{
		this.embedFont = value;
	}

	public string GetCaptionFormat()
	{
		return this.captionFormat;
	}

	public void SetCaptionFormat(string value)
	{
		this.captionFormat = value;
	}

	public string GetDataFormat()
	{
		return this.dataFormat;
	}

	public void SetDataFormat(string value)
	{
		this.dataFormat = value;
	}

	public bool GetUseDataHeader()
	{
		return this.useDataHeader;
	}

	public void SetUseDataHeader(bool value)
	{
		if (this.useDataHeader != value)
		{
			this.useDataHeader = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseUnicode()
	{
		return this.useUnicode;
	}

	public void SetUseUnicode(bool value)
	{
		if (this.useUnicode != value)
		{
			this.useUnicode = value;
			SetUseDataFlag(true);
		}
	}

	public HanXinCodeEncoding GetHanXinEncoding()
	{
		return this.hanXinEncoding;
	}

	public void SetHanXinEncoding(HanXinCodeEncoding value)
	{
		if (this.hanXinEncoding != value)
		{
			this.hanXinEncoding = value;
			SetUseDataFlag(true);
		}
	}

	public HanXinCodeErrorCorrectionLevel GetHanXinErrorCorrection()
	{
		return this.hanXinErrorCorrection;
	}

	public void SetHanXinErrorCorrection(HanXinCodeErrorCorrectionLevel value)
	{
		if (this.hanXinErrorCorrection != value)
		{
			this.hanXinErrorCorrection = value;
			SetUseDataFlag(true);
		}
	}

	public HanXinCodeVersion GetHanXinVersion()
	{
		return this.hanXinVersion;
	}

	public void SetHanXinVersion(HanXinCodeVersion value)
	{
		if (this.hanXinVersion != value)
		{
			this.hanXinVersion = value;
			SetUseDataFlag(true);
		}
	}

	public string GetCaptionTemplate()
	{
		return this.captionTemplate;
	}

	public void SetCaptionTemplate(string value)
	{
		if (this.captionTemplate != value)
		{
			this.captionTemplate = value;
			SetUseDataFlag(true);
		}
	}

	public double GetHanXinMargin()
	{
		return this.hanXinMargin;
	}

	public void SetHanXinMargin(double value)
	{
		if (this.hanXinMargin != value)
		{
			this.hanXinMargin = value;
			SetUseDataFlag(true);
		}
	}

	public ItfHmark GetItfHmarkTop()
	{
		return this.itfHmarkTop;
	}

	public void SetItfHmarkTop(ItfHmark value)
	{
		if (this.itfHmarkTop != value)
		{
			this.itfHmarkTop = value;
			SetUseDataFlag(true);
		}
	}

	public ItfHmark GetItfHmarkBottom()
	{
		return this.itfHmarkBottom;
	}

	public void SetItfHmarkBottom(ItfHmark value)
	{
		if (this.itfHmarkBottom != value)
		{
			this.itfHmarkBottom = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseItfBearer()
	{
		return this.useItfBearer;
	}

	public void SetUseItfBearer(bool value)
	{
		this.useItfBearer = value;
	}

	public Hashtable GetCustomProperties()
	{
		return this.customProperties;
	}

	/// <summary>
	/// Replaces the table reference. BuildSymbol sets it to null first and then to the symbol's
	/// lookup table.
	/// </summary>
	public void SetCustomProperties(Hashtable value)
	{
		this.customProperties = value;
	}

	public string GetLeftText()
	{
		return this.leftText;
	}

	public void SetLeftText(string value)
	{
		this.leftText = value;
	}

	public string GetRightText()
	{
		return this.rightText;
	}

	public void SetRightText(string value)
	{
		this.rightText = value;
	}

	public LogoPosition GetLogoPosition()
	{
		return this.logoPosition;
	}

	public void SetLogoPosition(LogoPosition value)
	{
		this.logoPosition = value;
	}

	public int GetLogoWidth()
	{
		return this.logoWidth;
	}

	public void SetLogoWidth(int value)
	{
		this.logoWidth = value;
	}

	public int GetLogoHeight()
	{
		return this.logoHeight;
	}

	public void SetLogoHeight(int value)
	{
		this.logoHeight = value;
	}

	public bool GetUseLogo()
	{
		return this.useLogo;
	}

	public void SetUseLogo(bool value)
	{
		this.useLogo = value;
	}

	public bool GetUseLogoBackground()
	{
		return this.useLogoBackground;
	}

	public void SetUseLogoBackground(bool value)
	{
		this.useLogoBackground = value;
	}

	public int GetLogoLeft()
	{
		return this.logoLeft;
	}

	public void SetLogoLeft(int value)
	{
		if (this.logoLeft != value)
		{
			this.logoLeft = value;
			SetUseDataFlag(true);
		}
	}

	public int GetLogoTop()
	{
		return this.logoTop;
	}

	public void SetLogoTop(int value)
	{
		if (this.logoTop != value)
		{
			this.logoTop = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseDotCodeShape()
	{
		return this.useDotCodeShape;
	}

	public void SetUseDotCodeShape(bool value)
	{
		if (this.useDotCodeShape != value)
		{
			this.useDotCodeShape = value;
			SetUseDataFlag(true);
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
			SetUseDataFlag(true);
		}
	}

	public string GetDotCodeText()
	{
		return this.dotCodeText;
	}

	public void SetDotCodeText(string value)
	{
		if (this.dotCodeText != value)
		{
			this.dotCodeText = value;
			SetUseDataFlag(true);
		}
	}

	public DotCodeModuleShape GetDotCodeShape()
	{
		return this.dotCodeShape;
	}

	public void SetDotCodeShape(DotCodeModuleShape value)
	{
		if (this.dotCodeShape != value)
		{
			this.dotCodeShape = value;
			SetUseDataFlag(true);
		}
	}

	public double GetDotCodeGap()
	{
		return this.dotCodeGap;
	}

	public void SetDotCodeGap(double value)
	{
		if (this.dotCodeGap != value)
		{
			this.dotCodeGap = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseDotCodeBorder()
	{
		return this.useDotCodeBorder;
	}

	public void SetUseDotCodeBorder(bool value)
	{
		if (this.useDotCodeBorder != value)
		{
			this.useDotCodeBorder = value;
			SetUseDataFlag(true);
		}
	}

	public Pharmacode2DTriggerMark GetPharmacode2DTrigger()
	{
		return this.pharmacode2DTrigger;
	}

	public void SetPharmacode2DTrigger(Pharmacode2DTriggerMark value)
	{
		if (this.pharmacode2DTrigger != value)
		{
			this.pharmacode2DTrigger = value;
			SetUseDataFlag(true);
		}
	}

	public Pharmacode2DColorFields GetPharmacode2DColors()
	{
		return this.pharmacode2DColors;
	}

	public void SetPharmacode2DColors(Pharmacode2DColorFields value)
	{
		if (this.pharmacode2DColors != value)
		{
			this.pharmacode2DColors = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor0()
	{
		return this.pharmacodeColor0;
	}

	public void SetPharmacodeColor0(int value)
	{
		if (this.pharmacodeColor0 != value)
		{
			this.pharmacodeColor0 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor1()
	{
		return this.pharmacodeColor1;
	}

	public void SetPharmacodeColor1(int value)
	{
		if (this.pharmacodeColor1 != value)
		{
			this.pharmacodeColor1 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor2()
	{
		return this.pharmacodeColor2;
	}

	public void SetPharmacodeColor2(int value)
	{
		if (this.pharmacodeColor2 != value)
		{
			this.pharmacodeColor2 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor3()
	{
		return this.pharmacodeColor3;
	}

	public void SetPharmacodeColor3(int value)
	{
		if (this.pharmacodeColor3 != value)
		{
			this.pharmacodeColor3 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor4()
	{
		return this.pharmacodeColor4;
	}

	public void SetPharmacodeColor4(int value)
	{
		if (this.pharmacodeColor4 != value)
		{
			this.pharmacodeColor4 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor5()
	{
		return this.pharmacodeColor5;
	}

	public void SetPharmacodeColor5(int value)
	{
		if (this.pharmacodeColor5 != value)
		{
			this.pharmacodeColor5 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor6()
	{
		return this.pharmacodeColor6;
	}

	public void SetPharmacodeColor6(int value)
	{
		if (this.pharmacodeColor6 != value)
		{
			this.pharmacodeColor6 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeColor7()
	{
		return this.pharmacodeColor7;
	}

	public void SetPharmacodeColor7(int value)
	{
		if (this.pharmacodeColor7 != value)
		{
			this.pharmacodeColor7 = value;
			SetUseDataFlag(true);
		}
	}

	public int GetPharmacodeBits()
	{
		return this.pharmacodeBits;
	}

	public void SetPharmacodeBits(int value)
	{
		if (this.pharmacodeBits != value)
		{
			this.pharmacodeBits = value;
			SetUseDataFlag(true);
		}
	}

	public double GetJabBarHeight()
	{
		return this.jabBarHeight;
	}

	public void SetJabBarHeight(double value)
	{
		if (this.jabBarHeight != value)
		{
			this.jabBarHeight = value;
			SetUseDataFlag(true);
		}
	}

	public int GetJabRows()
	{
		return this.jabRows;
	}

	public void SetJabRows(int value)
	{
		if (this.jabRows != value)
		{
			this.jabRows = value;
			SetUseDataFlag(true);
		}
	}

	public int GetJabCols()
	{
		return this.jabCols;
	}

	public void SetJabCols(int value)
	{
		if (this.jabCols != value)
		{
			this.jabCols = value;
			SetUseDataFlag(true);
		}
	}

	public string GetJabText1()
	{
		return this.jabText1;
	}

	public void SetJabText1(string value)
	{
		if (this.jabText1 != value)
		{
			this.jabText1 = value;
			SetUseDataFlag(true);
		}
	}

	public string GetJabText2()
	{
		return this.jabText2;
	}

	public void SetJabText2(string value)
	{
		if (this.jabText2 != value)
		{
			this.jabText2 = value;
			SetUseDataFlag(true);
		}
	}

	public string GetJabText3()
	{
		return this.jabText3;
	}

	public void SetJabText3(string value)
	{
		if (this.jabText3 != value)
		{
			this.jabText3 = value;
			SetUseDataFlag(true);
		}
	}

	public bool GetUseTlcBar()
	{
		return this.useTlcBar;
	}

	public void SetUseTlcBar(bool value)
	{
		this.useTlcBar = value;
	}

	public double GetTlcRatio()
	{
		return this.tlcRatio;
	}

	/// <summary>
	/// Raises useDataFlag on every call, unlike the compare-first setters.
	/// </summary>
	public void SetTlcRatio(double value)
	{
		this.tlcRatio = value;
		SetUseDataFlag(true);
	}

	public double GetTlcMagnification()
	{
		return this.tlcMagnification;
	}

	/// <summary>
	/// Raises useDataFlag on every call, like SetTlcRatio.
	/// </summary>
	public void SetTlcMagnification(double value)
	{
		this.tlcMagnification = value;
		SetUseDataFlag(true);
	}

	public RectMicroQRCodeVersion GetRectMicroQrVersion()
	{
		return this.rectMicroQrVersion;
	}

	public void SetRectMicroQrVersion(RectMicroQRCodeVersion value)
	{
		if (this.rectMicroQrVersion != value)
		{
			this.rectMicroQrVersion = value;
			SetUseDataFlag(true);
		}
	}

	public double GetRectMicroQrScale()
	{
		return this.rectMicroQrScale;
	}

	public void SetRectMicroQrScale(double value)
	{
		if (this.rectMicroQrScale != value)
		{
			this.rectMicroQrScale = value;
			SetUseDataFlag(true);
		}
	}

	public UltracodeErrorCorrection GetUltracodeEcc()
	{
		return this.ultracodeEcc;
	}

	public void SetUltracodeEcc(UltracodeErrorCorrection value)
	{
		if (this.ultracodeEcc != value)
		{
			this.ultracodeEcc = value;
			SetUseDataFlag(true);
		}
	}

	public QRCodeMask GetQrMask()
	{
		return this.qrMask;
	}

	public void SetQrMask(QRCodeMask value)
	{
		if (this.qrMask != value)
		{
			this.qrMask = value;
			SetUseDataFlag(true);
		}
	}

	public ArtModuleShape GetArtModuleShape()
	{
		return this.artModuleShape;
	}

	public void SetArtModuleShape(ArtModuleShape value)
	{
		if (this.artModuleShape != value)
		{
			this.artModuleShape = value;
			SetUseDataFlag(true);
		}
	}

	public ArtFinderShape GetArtFinderShape()
	{
		return this.artFinderShape;
	}

	public void SetArtFinderShape(ArtFinderShape value)
	{
		if (this.artFinderShape != value)
		{
			this.artFinderShape = value;
			SetUseDataFlag(true);
		}
	}

	#endregion

	/// <summary>
	/// Sets one side to the requested alignment and the other side to its mirror. The side string
	/// decides which is which. Example: a call from SetTopAlignment with AboveLeft sets top to
	/// AboveLeft and bottom to BelowLeft.
	/// </summary>
	private void ResolveAlignmentConflict(Alignment alignment, string side)
	{
		// Any alignment not listed in the switch pairs with AboveCenter.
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
		// Only the top-side string from SetTopAlignment matches here. Any other string, including
		// the one SetBottomAlignment passes, takes the bottom branch.
		if (side == EmbeddedResourceStrings.GetString(821054574))
		{
			this.bottomAlignment = opposite;
			this.topAlignment = alignment;
			return;
		}
		this.topAlignment = opposite;
		this.bottomAlignment = alignment;
	}

	#region Check digits and validation

	/// <summary>
	/// Parses one character with the invariant culture. A non-digit character makes int.Parse throw
	/// FormatException, and every check-digit routine below relies on this.
	/// </summary>
	private static int ParseDigit(char c)
	{
		return int.Parse(c.ToString(), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Weights the digits from the right: the rightmost digit and every second one after it count
	/// three times, the others once. The sum modulo 10 is then complemented to 10 unless it is
	/// zero. Example for 12345: odd sum 5+3+1=9, even sum 4+2=6; 9×3+6=33, 33 mod 10 is 3, so the
	/// result is 7.
	/// </summary>
	public static int ComputeModulo10FromRight(string value)
	{
		if (value != null && value.Length > 0)
		{
			int evenSum = 0;
			int oddSum = 0;
			bool odd = true;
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
			if (check != 0)
			{
				check = 10 - check;
			}
			return check;
		}
		// Null or empty input throws a plain Exception instead of returning a digit.
		throw new Exception();
	}

	/// <summary>
	/// Weights from the left: index 0 and every even index count 4, odd indices count 9, and the
	/// total modulo 10 is complemented. Example for 123: even sum 1+3=4, odd sum 2; 2×9+4×4=34, 34
	/// mod 10 is 4, so the result is 6.
	/// </summary>
	public static int ComputeWeighted9And4CheckDigit(string value)
	{
		if (value != null && value.Length > 0)
		{
			int evenSum = 0;
			int oddSum = 0;
			// Starting with false puts index 0 into evenSum, which carries weight 4.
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
	/// Doubles the digits at even indices from the left and adds the digit sum of any product above
	/// 9. It adds the odd-index digits as they are, then complements the total modulo 10. Example
	/// for 1234: 2, then 2, then 6, then 4 give 14, 14 mod 10 is 4, so the result is 6.
	/// </summary>
	public static int ComputeUpcCheckDigit(string value)
	{
		if (value != null && value.Length > 0)
		{
			int doubledSum = 0;
			int plainSum = 0;
			bool odd = false;
			for (int i = 0; i < value.Length; i++)
			{
				if (odd)
				{
					plainSum += ParseDigit(value[i]);
				}
				else
				{
					int doubled = ParseDigit(value[i]) * 2;
					if (doubled > 9)
					{
						// Folding a two-digit product to its digit sum: a 7 doubles to 14 and adds
						// 1+4=5.
						doubledSum += doubled / 10 + doubled % 10;
					}
					else
					{
						doubledSum += doubled;
					}
				}
				odd = !odd;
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
	/// Counts digits at even indices from the left once and odd indices three times, then
	/// complements modulo 10. The weights start from the left, so odd-length input gets a different
	/// result than ComputeModulo10FromRight. Example for 123456789012: 26 + 22×3 = 92, 92 mod 10 is
	/// 2, so the result is 8.
	/// </summary>
	public static int ComputeEanCheckDigit(string value)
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
	/// Multiplies the odd-index digit sum by 11, adds the even-index sum, then returns the digit
	/// sum of that total modulo 10, with no complement. Example for 12: 2×11+1=23, and 2+3 gives 5.
	/// </summary>
	public static int ComputeModulo11Mod10CheckDigit(string value)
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
			// The total is turned into text so its decimal digits can be summed one by one; 123
			// sums to 6.
			string total = (oddSum * 11 + evenSum).ToString();
			int digitSum = 0;
			for (int i = 0; i < total.Length; i++)
			{
				digitSum += int.Parse(total.Substring(i, 1));
			}
			return digitSum % 10;
		}
		throw new Exception();
	}

	/// <summary>
	/// Wraps Regex.IsMatch. A null value or pattern makes it throw ArgumentNullException, and a bad
	/// pattern throws ArgumentException.
	/// </summary>
	public static bool MatchesPattern(string value, string pattern)
	{
		return Regex.IsMatch(value, pattern);
	}

	/// <summary>
	/// Compares the first two characters with two string table entries. Null or one-character input
	/// makes Substring throw; the catch turns that into false.
	/// </summary>
	public static bool IsJapaneseJanPrefix(string value)
	{
		try
		{
			string prefix = value.Substring(0, 2);
			return prefix == EmbeddedResourceStrings.GetString(821054584) || prefix == EmbeddedResourceStrings.GetString(821055361);
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Same shape as IsJapaneseJanPrefix, with a single string table entry. Short or null input
	/// returns false.
	/// </summary>
	public static bool IsEan99Prefix(string value)
	{
		try
		{
			return value.Substring(0, 2) == EmbeddedResourceStrings.GetString(821055382);
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Null or empty input returns a fixed string from the table. Input shorter than six characters
	/// is left-padded with zeros to seven, so 123 becomes 0000123. Anything six or longer gets a
	/// string table prefix followed by its first six characters, and the rest is dropped.
	/// </summary>
	public static string PadEanVelocity(string value)
	{
		if (value == null || value.Length == 0)
		{
			return EmbeddedResourceStrings.GetString(821055391);
		}
		// A value of exactly six characters does not pad; it takes the prefixed branch below.
		if (value.Length < 6)
		{
			return value.PadLeft(7, '0');
		}
		return EmbeddedResourceStrings.GetString(821036732) + value.Substring(0, 6);
	}

	/// <summary>
	/// Removes every occurrence of two separator strings from the table. Null input throws
	/// NullReferenceException, so callers check for null first.
	/// </summary>
	private static string StripSeparators(string value)
	{
		return value.Replace(EmbeddedResourceStrings.GetString(821042791), string.Empty).Replace(EmbeddedResourceStrings.GetString(821040655), string.Empty);
	}

	/// <summary>
	/// Empty or null input returns an empty string. A 10-character value after stripping gets a
	/// table prefix plus its first nine characters, dropping the tenth. Any other length is
	/// returned stripped but otherwise unchanged.
	/// </summary>
	public static string NormalizeIsbn(string value)
	{
		if (value == null || value.Length == 0)
		{
			return string.Empty;
		}
		string clean = StripSeparators(value);
		if (clean.Length == 10)
		{
			return EmbeddedResourceStrings.GetString(821055393) + clean.Substring(0, 9);
		}
		return clean;
	}

	/// <summary>
	/// An 8-character value after stripping becomes a table prefix, its first seven characters and
	/// a table suffix, so the eighth character is dropped. Other lengths are returned stripped.
	/// </summary>
	public static string NormalizeIssn(string value)
	{
		if (value == null || value.Length == 0)
		{
			return string.Empty;
		}
		string clean = StripSeparators(value);
		if (clean.Length == 8)
		{
			return EmbeddedResourceStrings.GetString(821055415) + clean.Substring(0, 7) + EmbeddedResourceStrings.GetString(821050352);
		}
		return clean;
	}

	/// <summary>
	/// A 10-character value after stripping keeps only characters 1 to 8 behind a table prefix,
	/// dropping both the first and the last character. Other lengths are returned stripped.
	/// </summary>
	public static string NormalizeIsmn(string value)
	{
		if (value == null || value.Length == 0)
		{
			return string.Empty;
		}
		string clean = StripSeparators(value);
		if (clean.Length == 10)
		{
			return EmbeddedResourceStrings.GetString(821055421) + clean.Substring(1, 8);
		}
		return clean;
	}

	/// <summary>
	/// Strips separators and tests the result against a pattern from the string table. Only on a
	/// match does it compare the check character. Null or empty input returns false without running
	/// the pattern.
	/// </summary>
	public static bool IsValidIsbn(string value)
	{
		if (value == null || value.Length == 0)
		{
			return false;
		}
		string clean = StripSeparators(value);
		bool valid = Regex.IsMatch(clean, EmbeddedResourceStrings.GetString(821055424));
		if (valid)
		{
			// The 10-character form is checked with the ISBN weights. Any other length that
			// matched the pattern is treated as 13 characters, since Substring(0, 12) and
			// clean[12] need at least that many.
			if (clean.Length == 10)
			{
				valid = ComputeIsbnCheckChar(clean.Substring(0, 9)) == clean[9];
			}
			else
			{
				// The EAN check digit is turned into its single character form with the invariant
				// culture and compared with the 13th character.
				valid = char.Parse(EanBarcode.ComputeCheckDigit(clean.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == clean[12];
			}
		}
		return valid;
	}

	/// <summary>
	/// Weights the nine digits 10 down to 2, takes the sum modulo 11 and returns 11 minus the
	/// remainder. A remainder of 0 gives '0' and a remainder of 1 gives 'X'. Example for 030640615:
	/// the sum is 130, 130 mod 11 is 9, so the result is '2'.
	/// </summary>
	public static char ComputeIsbnCheckChar(string value)
	{
		if (value != null && value.Length == 9)
		{
			int sum = 0;
			for (int i = 0; i < value.Length; i++)
			{
				sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (10 - i);
			}
			int check = sum % 11;
			if (check == 0)
			{
				return '0';
			}
			// A remainder of 1 would give 10, which does not fit in one digit, so 'X' is returned
			// instead.
			if (check == 1)
			{
				return 'X';
			}
			check = 11 - check;
			return char.Parse(check.ToString(CultureInfo.InvariantCulture));
		}
		// Any input that is not exactly nine characters throws ArgumentNullException, including
		// non-null input of the wrong length.
		throw new ArgumentNullException();
	}

	/// <summary>
	/// Strips separators, matches a pattern from the string table, then compares the eighth
	/// character with the computed check character.
	/// </summary>
	public static bool IsValidIssn(string value)
	{
		if (value == null || value.Length == 0)
		{
			return false;
		}
		string clean = StripSeparators(value);
		bool valid = Regex.IsMatch(clean, EmbeddedResourceStrings.GetString(821055468));
		if (valid)
		{
			valid = ComputeIssnCheckChar(clean.Substring(0, 7)) == clean[7];
		}
		return valid;
	}

	/// <summary>
	/// Weights the seven digits 8 down to 2 and complements the sum modulo 11, with '0' and 'X'
	/// special cases as in the ISBN routine. Example for 0378595: the sum is 160, 160 mod 11 is 6,
	/// so the result is '5'.
	/// </summary>
	public static char ComputeIssnCheckChar(string value)
	{
		if (value != null && value.Length == 7)
		{
			int sum = 0;
			for (int i = 0; i < value.Length; i++)
			{
				sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (8 - i);
			}
			int check = sum % 11;
			if (check == 0)
			{
				return '0';
			}
			if (check == 1)
			{
				return 'X';
			}
			check = 11 - check;
			return char.Parse(check.ToString(CultureInfo.InvariantCulture));
		}
		throw new ArgumentNullException();
	}

	/// <summary>
	/// After the pattern match, it builds a string from a table prefix and characters 1 to 8. It
	/// computes its right-weighted mod-10 digit and compares that with the tenth character.
	/// </summary>
	public static bool IsValidSscc(string value)
	{
		if (value == null || value.Length == 0)
		{
			return false;
		}
		string clean = StripSeparators(value);
		bool valid = Regex.IsMatch(clean, EmbeddedResourceStrings.GetString(821055480));
		if (valid)
		{
			valid = char.Parse(ComputeModulo10FromRight(EmbeddedResourceStrings.GetString(821040647) + clean.Substring(1, 8)).ToString(CultureInfo.InvariantCulture)) == clean[9];
		}
		return valid;
	}

	#endregion

	#region Symbol building

	/// <summary>
	/// Converts a length from the current unit to inches. Every geometry value BuildSymbol hands to
	/// an encoder passes through here.
	/// </summary>
	private double ToInches(double value)
	{
		return UnitHelpers.ToInches(GetUnit(), value);
	}

	/// <summary>
	/// Recovers the unformatted input when the value passed in is the last formatted output, so a
	/// repeated build does not format twice. Example with format A{0}: data 5 gives A5; the next
	/// build sees A5, reuses 5 and returns A5 again. New data 7 gives A7. A malformed format makes
	/// string.Format throw FormatException.
	/// </summary>
	private static string FormatFromRaw(string format, string value, ref string lastRaw, ref string lastFormatted)
	{
		// On the first call lastFormatted is null, so the value is always taken as raw input.
		string raw = (lastFormatted != null && value == lastFormatted) ? lastRaw : value;
		lastRaw = raw;
		lastFormatted = string.Format(format, raw);
		return lastFormatted;
	}

	/// <summary>
	/// With a bearer style other than None and a positive width, the bar height grows by twice the
	/// bearer width, one for each edge. With the defaults of 0.2 height and 0.05 width, that is
	/// ToInches(0.2) + ToInches(0.1). Otherwise it is the converted height alone.
	/// </summary>
	private void ApplyBarHeightWithBearer(BarcodeBase symbol)
	{
		if (GetBearerBarStyle() != BearerBarStyle.None && GetBearerBarWidth() > 0d)
		{
			this.hasBearerBar = true;
			symbol.SetBarHeight(ToInches(GetHeight()) + ToInches(2d * GetBearerBarWidth()));
		}
		else
		{
			symbol.SetBarHeight(ToInches(GetHeight()));
		}
	}

	/// <summary>
	/// Only the Frame style with a positive width changes bearerBarHeight, adding the converted
	/// width to the converted magnification. Any other style keeps the value set at the start of
	/// the build.
	/// </summary>
	private void ApplyBearerFrame()
	{
		if (GetBearerBarStyle() == BearerBarStyle.Frame && GetBearerBarWidth() > 0d)
		{
			this.bearerBarHeight = ToInches(GetMagnification()) + ToInches(GetBearerBarWidth());
		}
	}

	/// <summary>
	/// Shared sizing for cases without bearer bars: converted height and module width, with the dpi
	/// field used as the wide ratio.
	/// </summary>
	private void ApplyStandardSize(BarcodeBase symbol)
	{
		symbol.SetBarHeight(ToInches(GetHeight()));
		symbol.SetWideRatio(GetDpi());
		symbol.SetModuleWidth(ToInches(GetModuleWidth()));
	}

	/// <summary>
	/// Each call rebuilds from scratch. The licence is checked, the caption and data are formatted,
	/// and one encoder is chosen and configured by the switch. Common flags are applied, the
	/// geometry is built, and its outputs are stored on this instance. A symbology matched by no
	/// case keeps the unconfigured Code39 object created below, with no data set.
	/// </summary>
	public void BuildSymbol()
	{
		// Clearing the table first means a build that throws leaves customProperties null rather
		// than stale.
		SetCustomProperties(null);
		// The licence check can replace the caption, label caption, foreground and minimum width.
		// It runs before the format strings are applied, so dataFormat formats the replaced
		// caption.
		CheckLicenseKey(false, out this.isLicensed);
		BarcodeBase symbol = new Code39Barcode();
		// Every build resets the bearer height and both flags, so values from the previous
		// symbology do not carry over.
		this.bearerBarHeight = ToInches(GetMagnification());
		this.hasEan = false;
		this.hasBearerBar = false;
		if (!string.IsNullOrEmpty(this.captionFormat))
		{
			// The fields themselves are overwritten. A later build formats the original value
			// again while the field still holds the last formatted result.
			this.data = FormatFromRaw(this.captionFormat, this.data, ref this.lastRawData, ref this.lastFormattedData);
		}
		if (!string.IsNullOrEmpty(this.dataFormat))
		{
			this.caption = FormatFromRaw(this.dataFormat, this.caption, ref this.lastRawCaption, ref this.lastFormattedCaption);
		}

		// The symbology and start/stop option are read once. The switch and the final
		// SetIsPrintable work from these locals.
		Symbology current = GetSymbology();
		bool startStop = GetUseStartStop();
		switch (current)
		{
			// Codabar takes its start and stop characters from the two Codabar settings before
			// sizing and data.
			case Symbology.Codabar:
			{
				CodabarBarcode codabar = new CodabarBarcode();
				symbol = codabar;
				codabar.SetStartChar(GetCodabarStartChar());
				codabar.SetStopChar(GetCodabarStopChar());
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Code11:
			{
				// Code 11 stores the tlc bar flag in addCheckDigit, separately from the useBorder
				// checksum flag.
				Code11Encoder code11 = new Code11Encoder();
				symbol = code11;
				symbol.SetIncludeChecksum(GetUseBorder());
				code11.addCheckDigit = GetUseTlcBar();
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Code128:
			case Symbology.SwissPostParcel:
			case Symbology.Isbt128:
			case Symbology.HibcLic128:
			case Symbology.HibcPas128:
			case Symbology.UspsPicCode128:
			case Symbology.AustraliaPostDomesticEParcelBarcode:
			case Symbology.DeutschePostBzl:
			case Symbology.DPDCode:
			{
				// A Code128Symbol is created first. Most variants then replace it with their own
				// encoder, and only the plain branch configures it directly.
				Code128Symbol code128 = new Code128Symbol();
				symbol = code128;
				if (current == Symbology.SwissPostParcel)
				{
					symbol = new UccEan128Symbol();
				}
				else if (current == Symbology.UspsPicCode128)
				{
					symbol = new Code128Barcode();
				}
				else if (current == Symbology.Isbt128)
				{
					// ISBT 128 takes the data structure and the Code 128 option set along with the
					// checksum flag.
					SymbologyTables isbt = new SymbologyTables();
					symbol = isbt;
					isbt.SetDataStructure(GetIsbt128Structure());
					symbol.SetIncludeChecksum(GetUseBorder());
					isbt.CodeSet(GetCode128Options());
				}
				else if (current == Symbology.HibcLic128)
				{
					IntelligentMailSymbol hibcLic = new IntelligentMailSymbol();
					symbol = hibcLic;
					hibcLic.IncludeText(GetShowHumanText());
					hibcLic.CodeSet(GetCode128Options());
				}
				else if (current == Symbology.HibcPas128)
				{
					HibcPas128Barcode hibcPas = new HibcPas128Barcode();
					symbol = hibcPas;
					hibcPas.SetGroupDigits(GetShowHumanText());
					hibcPas.CodeSet(GetCode128Options());
				}
				else if (current == Symbology.AustraliaPostDomesticEParcelBarcode)
				{
					symbol = new Gs1128Barcode();
				}
				else if (current == Symbology.DeutschePostBzl)
				{
					symbol = new DeutschePostBzlBarcode();
				}
				else if (current == Symbology.DPDCode)
				{
					DpdCodeBarcode dpd = new DpdCodeBarcode();
					symbol = dpd;
					dpd.CodeSet(GetCode128Options());
				}
				else
				{
					symbol.SetIncludeChecksum(GetUseBorder());
					code128.CodeSet(GetCode128Options());
				}
				// Bearer height must be applied before ApplyBearerFrame, and all sizing happens
				// before SetData.
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Code16k:
			{
				Code16kBarcode code16k = new Code16kBarcode();
				symbol = code16k;
				code16k.CodeMode = GetCode16kOptions();
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Code39:
			case Symbology.HibcLic39:
			case Symbology.HibcPas39:
			case Symbology.DanishPostal39:
			case Symbology.FrenchPostal39AR:
			case Symbology.VINCode39:
			{
				// Like the Code 128 group, a Code39Barcode is created first and kept for plain
				// Code 39 and VIN. The HIBC and postal variants replace it.
				Code39Barcode code39 = new Code39Barcode();
				symbol = code39;
				if (current == Symbology.HibcLic39)
				{
					// HIBC LIC 39 always turns its checksum off and extended mode on, whatever the
					// user set.
					HibcLic39Barcode hibcLic = new HibcLic39Barcode();
					symbol = hibcLic;
					hibcLic.SetIncludeText(GetShowHumanText());
					symbol.SetIncludeChecksum(false);
					hibcLic.SetExtendedMode(true);
				}
				else if (current == Symbology.HibcPas39)
				{
					Gs1DataBarSymbology hibcPas = new Gs1DataBarSymbology();
					symbol = hibcPas;
					hibcPas.SetEncodedOutput(GetShowHumanText());
					symbol.SetIncludeChecksum(false);
					hibcPas.SetExtendedMode(true);
				}
				else if (current == Symbology.DanishPostal39)
				{
					symbol = new DanishPostal39Barcode();
				}
				else if (current == Symbology.FrenchPostal39AR)
				{
					symbol = new PrefixedBarcode();
				}
				else if (current == Symbology.VINCode39)
				{
					// The VIN value is passed to BarcodeUtils.VinChecksumValidation before the
					// symbol receives it. The checksum and extended mode are switched off for this
					// variant.
					BarcodeUtils.VinChecksumValidation(GetData());
					symbol.SetIncludeChecksum(false);
					code39.SetExtendedMode(false);
					// The start/stop option is turned off for this build only. It is applied at the
					// end of BuildSymbol.
					startStop = false;
				}
				else
				{
					// Plain Code 39 follows the user settings for checksum and extended mode.
					symbol.SetIncludeChecksum(GetUseBorder());
					code39.SetExtendedMode(GetUseExtendedMode());
				}
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				// In this group the data is set before ApplyBearerFrame; that method touches only
				// bearerBarHeight, so the order makes no difference to the symbol.
				symbol.SetData(GetData());
				ApplyBearerFrame();
				break;
			}
			case Symbology.Code93:
			{
				Code93Barcode code93 = new Code93Barcode();
				symbol = code93;
				symbol.SetIncludeChecksum(GetUseBorder());
				// Code 93 uses the extended mode setting as its full ASCII switch.
				code93.SetUseFullAscii(GetUseExtendedMode());
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetData(GetData());
				ApplyBearerFrame();
				break;
			}
			case Symbology.DataMatrix:
			case Symbology.Semacode:
			case Symbology.VINDataMatrix:
			{
				ChecksumBase dataMatrix = new ChecksumBase();
				symbol = dataMatrix;
				// Semacode always encodes as Text. The other two variants use the configured
				// DataMatrix encoding.
				dataMatrix.SetEncoding(current == Symbology.Semacode ? DataMatrixEncoding.Text : GetDataMatrixEncoding());
				dataMatrix.SetFormat(GetDataMatrixFormat());
				dataMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				dataMatrix.SetEnableEscapes(GetUseMicroQr());
				dataMatrix.SetColumns(GetDotCodeCols());
				dataMatrix.SetRows(GetDotCodeRows());
				dataMatrix.SetFileId(GetHibcText());
				dataMatrix.SetFormatText(GetFormatLabel());
				// useBorder on the encoder is a public field, set from the DotCode border setting.
				dataMatrix.useBorder = GetUseDotCodeBorder();
				if (current == Symbology.VINDataMatrix)
				{
					BarcodeUtils.VinChecksumValidation(GetData());
				}
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Ean13:
			case Symbology.Isbn:
			case Symbology.Jan13:
			case Symbology.Ean99:
			case Symbology.Issn:
			case Symbology.Ismn:
			case Symbology.Ean13CCA:
			case Symbology.Ean13CCB:
			{
				// The EAN-13 family shares one encoder. The prefix checks and ISBN/ISSN/ISMN
				// normalising below change only what is passed to SetData, never the data field.
				Ean13Barcode ean13 = new Ean13Barcode();
				symbol = ean13;
				symbol.SetIncludeChecksum(GetUseBorder());
				ean13.SetSupplement(GetSupplement());
				ean13.SetSpacing(ToInches(GetQuietZoneSide()));
				ean13.SetQuietZone(ToInches(GetQuietZoneBottom()));
				ean13.SetData2(GetSizeDefault());
				ean13.SetExtendedMode(GetEmbedFont());
				ean13.SetCompact(GetUseLogoBackground());
				ApplyStandardSize(symbol);
				// JAN-13 data whose first two characters fail the prefix test throws
				// BarcodeException 11000 before any data is set.
				if (current == Symbology.Jan13 && !IsJapaneseJanPrefix(GetData()))
				{
					throw new BarcodeException(11000);
				}
				// EAN-99 gets the same treatment, checked against its own prefix.
				if (current == Symbology.Ean99 && !IsEan99Prefix(GetData()))
				{
					throw new BarcodeException(11000);
				}
				if (current == Symbology.Isbn)
				{
					symbol.SetData(NormalizeIsbn(GetData()));
				}
				else if (current == Symbology.Issn)
				{
					symbol.SetData(NormalizeIssn(GetData()));
				}
				else if (current == Symbology.Ismn)
				{
					symbol.SetData(NormalizeIsmn(GetData()));
				}
				else
				{
					symbol.SetData(GetData());
				}
				// The check digit display flag is set after the data.
				ean13.SetShowText2(GetShowCheckDigit());
				// The CC-A and CC-B variants set FallbackLevel to 1 and 2. Plain EAN-13 keeps the
				// encoder's default.
				if (current == Symbology.Ean13CCA)
				{
					ean13.FallbackLevel = 1;
				}
				else if (current == Symbology.Ean13CCB)
				{
					ean13.FallbackLevel = 2;
				}
				// Marks the build as an EAN/UPC symbol for code that reads hasEan after
				// BuildSymbol.
				this.hasEan = true;
				break;
			}
			case Symbology.Ean8:
			case Symbology.EanVelocity:
			case Symbology.Jan8:
			case Symbology.Ean8CCA:
			case Symbology.Ean8CCB:
			{
				Ean8Barcode ean8 = new Ean8Barcode();
				symbol = ean8;
				symbol.SetIncludeChecksum(GetUseBorder());
				ean8.SetSupplement(GetSupplement());
				ean8.SetSpacing(ToInches(GetQuietZoneSide()));
				ean8.SetQuietZone(ToInches(GetQuietZoneBottom()));
				ean8.SetData2(GetSizeDefault());
				ean8.SetExtendedMode(GetEmbedFont());
				ean8.SetCompact(GetUseLogoBackground());
				ApplyStandardSize(symbol);
				if (current == Symbology.Jan8 && !IsJapaneseJanPrefix(GetData()))
				{
					throw new BarcodeException(11000);
				}
				// EAN Velocity data passes through PadEanVelocity; for example 123 is sent as
				// 0000123.
				if (current == Symbology.EanVelocity)
				{
					symbol.SetData(PadEanVelocity(GetData()));
				}
				else
				{
					symbol.SetData(GetData());
				}
				ean8.SetShowText2(GetShowCheckDigit());
				// The CC-A and CC-B variants set compositeMode to 1 and 2.
				if (current == Symbology.Ean8CCA)
				{
					ean8.compositeMode = 1;
				}
				else if (current == Symbology.Ean8CCB)
				{
					ean8.compositeMode = 2;
				}
				this.hasEan = true;
				break;
			}
			case Symbology.Industrial2of5:
			{
				symbol = new CheckDigitBarcode();
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Matrix2of5:
			{
				symbol = new Matrix2of5Barcode();
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Interleaved2of5:
			case Symbology.DeutschePostLeitcode:
			case Symbology.DeutschePostIdentcode:
			case Symbology.UspsTrayLabel:
			case Symbology.UspsSackLabel:
			case Symbology.Opc:
			case Symbology.Itf14:
			case Symbology.ItalianPost25:
			case Symbology.Dun14Itf:
			{
				// A plain interleaved 2 of 5 encoder is created first. The separate if statements
				// below can replace it, and only the matching one runs for a given symbology.
				symbol = new InterleavedTwoOfFiveBarcode();
				if (current == Symbology.DeutschePostIdentcode)
				{
					symbol = new DeutschePostIdentcodeBarcode();
				}
				if (current == Symbology.DeutschePostLeitcode)
				{
					symbol = new DeutschePostLeitcodeBarcode();
				}
				if (current == Symbology.Itf14 || current == Symbology.Dun14Itf)
				{
					// ITF-14 and DUN-14 ITF take their start and stop marks from the ITF Hmark
					// settings.
					ItfBarcode itf = new ItfBarcode();
					symbol = itf;
					itf.SetStartMark(GetItfHmarkTop());
					itf.SetStopMark(GetItfHmarkBottom());
				}
				if (current == Symbology.Opc)
				{
					symbol = new OpcBarcode();
				}
				if (current == Symbology.ItalianPost25)
				{
					symbol = new Interleaved2of5Barcode();
				}
				// USPS sack and tray labels never include a checksum. Deutsche Post Identcode,
				// Leitcode and ITF-14 always do. The rest follow the useBorder setting.
				if (current == Symbology.UspsSackLabel || current == Symbology.UspsTrayLabel)
				{
					symbol.SetIncludeChecksum(false);
				}
				else if (current == Symbology.DeutschePostIdentcode || current == Symbology.DeutschePostLeitcode || current == Symbology.Itf14)
				{
					symbol.SetIncludeChecksum(true);
				}
				else
				{
					symbol.SetIncludeChecksum(GetUseBorder());
				}
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				// Sack and tray label data must match patterns from the string table, otherwise
				// BarcodeException 11000 is thrown after sizing and before SetData.
				if (current == Symbology.UspsSackLabel && !MatchesPattern(GetData(), EmbeddedResourceStrings.GetString(821055243)))
				{
					throw new BarcodeException(11000);
				}
				if (current == Symbology.UspsTrayLabel && !MatchesPattern(GetData(), EmbeddedResourceStrings.GetString(821056162)))
				{
					throw new BarcodeException(11000);
				}
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Msi:
			{
				MsiBarcode msi = new MsiBarcode();
				symbol = msi;
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				// The MSI checksum mode is applied after SetData.
				msi.ChecksumMode = GetMsiChecksum();
				break;
			}
			case Symbology.Pdf417:
			case Symbology.CompactPdf417:
			case Symbology.MacroPdf417:
			{
				Pdf417Encoder pdf = new Pdf417Encoder();
				symbol = pdf;
				pdf.SetCompactionMode(GetPdfCompaction());
				pdf.SetErrorCorrection(GetPdfErrorCorrection());
				pdf.SetRowCount(GetPdfRows());
				pdf.SetColumnCount(GetPdfColumns());
				pdf.SetIsTruncated(GetPdfSegmented());
				// Compact PDF417 forces truncation on, overriding the segmented setting read just
				// above.
				if (current == Symbology.CompactPdf417)
				{
					pdf.SetIsTruncated(true);
				}
				// Macro PDF417 uses the MicroPDF417 row and column settings as its segment count
				// and segment index.
				if (current == Symbology.MacroPdf417)
				{
					pdf.SetSegmentCount(GetMicroPdfRows());
					pdf.SetSegmentIndex(GetMicroPdfColumns());
					pdf.SetMacroFileId(GetAztecHeaderLabel());
				}
				pdf.SetAspectRatio(GetMicroPdfWidth());
				pdf.SetEncodingName(GetAztecText2());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.MicroPdf417:
			{
				MicroPdf417Encoder microPdf = new MicroPdf417Encoder();
				symbol = microPdf;
				microPdf.SetVersion(GetMicroPdfVersion());
				microPdf.SetCompactionMode(GetPdfCompaction());
				microPdf.SetSegmentCount(GetMicroPdfRows());
				microPdf.SetSegmentIndex(GetMicroPdfColumns());
				microPdf.SetMacroFileId(GetAztecHeaderLabel());
				microPdf.SetEncodingName(GetAztecText2());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Planet:
			case Symbology.Postnet:
			{
				// Postnet uses the base digit encoder. Planet replaces it before any settings are
				// applied.
				symbol = new DigitEncoderBase();
				if (current == Symbology.Planet)
				{
					symbol = new DigitPatternTable();
				}
				symbol.SetIncludeChecksum(GetUseBorder());
				// Bar heights come from bottomMargin and barSpacing, not from height.
				symbol.SetFullBarHeight(ToInches(GetBottomMargin()));
				symbol.SetBarInset(ToInches(GetBarSpacing()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.UpcA:
			case Symbology.UpcACCA:
			case Symbology.UpcACCB:
			{
				UpcABarcode upcA = new UpcABarcode();
				symbol = upcA;
				symbol.SetIncludeChecksum(GetUseBorder());
				upcA.SetSupplement(GetSupplement());
				upcA.SetSpacing(ToInches(GetQuietZoneSide()));
				upcA.SetQuietZone(ToInches(GetQuietZoneBottom()));
				upcA.SetData2(GetSizeDefault());
				upcA.SetExtendedMode(GetEmbedFont());
				upcA.SetCompact(GetUseLogoBackground());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				upcA.SetShowText2(GetShowCheckDigit());
				// The CC-A and CC-B variants set addOnType to 1 and 2.
				if (current == Symbology.UpcACCA)
				{
					upcA.addOnType = 1;
				}
				else if (current == Symbology.UpcACCB)
				{
					upcA.addOnType = 2;
				}
				this.hasEan = true;
				break;
			}
			case Symbology.UpcE:
			case Symbology.UpcECCA:
			case Symbology.UpcECCB:
			{
				UpcBarcode upcE = new UpcBarcode();
				symbol = upcE;
				symbol.SetIncludeChecksum(GetUseBorder());
				upcE.SetSupplement(GetSupplement());
				upcE.SetSpacing(ToInches(GetQuietZoneSide()));
				upcE.SetQuietZone(ToInches(GetQuietZoneBottom()));
				upcE.SetData2(GetSizeDefault());
				// UPC-E also passes its UPC-E option set.
				upcE.SetUpcEType(GetUpcEOptions());
				upcE.SetExtendedMode(GetEmbedFont());
				upcE.SetCompact(GetUseLogoBackground());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				upcE.SetShowText2(GetShowCheckDigit());
				if (current == Symbology.UpcECCA)
				{
					upcE.addOnMode = 1;
				}
				else if (current == Symbology.UpcECCB)
				{
					upcE.addOnMode = 2;
				}
				this.hasEan = true;
				break;
			}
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
			{
				// A GS1 composite encoder is the default. FedEx Ground 96, the USPS variants, VICS
				// BOL, VICS SCAC PRO and the USPS container barcode replace it with their own
				// encoders.
				symbol = new Gs1CompositeBarcode();
				if (current == Symbology.FedExGround96)
				{
					symbol = new CodeFormatter();
				}
				else if (current == Symbology.UspsPicUccEan128 || current == Symbology.UspsIntelligentMailPackageBarcode)
				{
					symbol = new UspsUccEan128Barcode();
				}
				else if (current == Symbology.VicsBol)
				{
					symbol = new SsccBarcode();
				}
				else if (current == Symbology.VicsScacPro)
				{
					symbol = new ZipCodeField();
				}
				else if (current == Symbology.UspsIntelligentMailContainerBarcode)
				{
					symbol = new CheckedTextBarcode();
				}
				symbol.SetIncludeChecksum(GetUseBorder());
				// Composite CC variants call SetBearerBarWidth(0). This changes the stored option
				// itself, so it stays zero for later builds and raises useDataFlag if it was not
				// already zero.
				if (current == Symbology.UccEan128CCA || current == Symbology.UccEan128CCB || current == Symbology.UccEan128CCC || current == Symbology.GS1128CCA || current == Symbology.GS1128CCB || current == Symbology.GS1128CCC)
				{
					SetBearerBarWidth(0d);
				}
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				// SSCC-18 data must match a table pattern. The mod-10 digit computed from the
				// right over the whole data is appended before SetData.
				if (current == Symbology.Sscc18)
				{
					if (!MatchesPattern(GetData(), EmbeddedResourceStrings.GetString(821055261)))
					{
						throw new BarcodeException(11000);
					}
					symbol.SetData(GetData() + ComputeModulo10FromRight(GetData()).ToString());
				}
				else if (current == Symbology.Scc14 || current == Symbology.Ean14 || current == Symbology.Dun14Ean)
				{
					if (!MatchesPattern(GetData(), EmbeddedResourceStrings.GetString(821055274)))
					{
						throw new BarcodeException(11000);
					}
					symbol.SetData(GetData() + ComputeModulo10FromRight(GetData().Substring(2)).ToString());
				}
				else
				{
					symbol.SetData(GetData());
				}
				// The symbol is cast to Gs1CompositeBarcode to set the composite mode: 1 for CCA,
				// 2 for CCB, 3 for CCC. Other variants keep the encoder's own default.
				Gs1CompositeBarcode composite = (Gs1CompositeBarcode)symbol;
				if (current == Symbology.UccEan128CCA || current == Symbology.GS1128CCA)
				{
					composite.compositeMode = 1;
				}
				else if (current == Symbology.UccEan128CCB || current == Symbology.GS1128CCB)
				{
					composite.compositeMode = 2;
				}
				else if (current == Symbology.UccEan128CCC || current == Symbology.GS1128CCC)
				{
					composite.compositeMode = 3;
				}
				composite.SetCompositeEnabled(GetUseLogoBackground());
				break;
			}
			case Symbology.UspsOneCode4CB:
			case Symbology.UspsIntelligentMail:
			{
				// These four-state cases set only the postal gap, marker height and marker bar
				// width, then the data.
				symbol = new Gs1DataBarEncoder();
				symbol.SetGapWidth(ToInches(GetPostalBarHeight()));
				symbol.SetMarkerHeight(ToInches(GetPostalFontSize()));
				symbol.SetMarkerBarWidth(ToInches(GetPostalFontHeight()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.RoyalMail:
			case Symbology.RoyalTpgPostKix:
			case Symbology.SingaporePost:
			{
				AlphanumericBarcode royal = new AlphanumericBarcode();
				symbol = royal;
				symbol.SetGapWidth(ToInches(GetPostalBarHeight()));
				symbol.SetMarkerHeight(ToInches(GetPostalFontSize()));
				symbol.SetMarkerBarWidth(ToInches(GetPostalFontHeight()));
				// KIX never uses start/stop or a checksum. Royal Mail and Singapore Post take
				// those from showEanCheck and useBorder.
				if (current == Symbology.RoyalTpgPostKix)
				{
					royal.SetIncludeStartStop(false);
					symbol.SetIncludeChecksum(false);
				}
				else
				{
					royal.SetIncludeStartStop(GetShowEanCheck());
					symbol.SetIncludeChecksum(GetUseBorder());
				}
				symbol.SetData(GetData());
				break;
			}
			case Symbology.AustraliaPost:
			{
				symbol = new AustraliaPostBarcode();
				symbol.SetGapWidth(ToInches(GetPostalBarHeight()));
				symbol.SetMarkerHeight(ToInches(GetPostalFontSize()));
				symbol.SetMarkerBarWidth(ToInches(GetPostalFontHeight()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Pzn:
			{
				symbol = new PznBarcode();
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.NumlyNumber:
			{
				NumlyNumberBarcode numly = new NumlyNumberBarcode();
				symbol = numly;
				// Numly turns extended mode off and sets only the module width before the data.
				numly.SetExtendedMode(false);
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.QRCode:
			case Symbology.SwissQRCode:
			case Symbology.VINQRCode:
			{
				// QR, Swiss QR and VIN QR share this encoder. VIN QR also runs the VIN validation
				// before the data is set.
				QrCodeEncoder qr = new QrCodeEncoder();
				symbol = qr;
				qr.SetEncodingMode(GetQrEncoding());
				qr.QRCodeVersion = GetQrVersion();
				qr.SetErrorCorrection(GetQrErrorCorrection());
				qr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				qr.SetEncodingName(GetQrCharset());
				qr.SetEnableEscapes(GetUseTrueTypeFont());
				qr.QRCodeMask = GetQrMask();
				if (current == Symbology.VINQRCode)
				{
					BarcodeUtils.VinChecksumValidation(GetData());
				}
				symbol.SetData(GetData());
				break;
			}
			case Symbology.UspsFim:
			{
				// The FIM case sets no data; its output depends only on the FIM type and the
				// standard sizing.
				BitStringSymbol fim = new BitStringSymbol();
				symbol = fim;
				fim.SetEncodingMode(GetFimType());
				ApplyStandardSize(symbol);
				break;
			}
			case Symbology.UspsHorizontalBars:
			{
				// Horizontal bars take a repeat count and sizing but no data.
				RepeatingSegmentBarcode bars = new RepeatingSegmentBarcode();
				symbol = bars;
				bars.SetRepeatCount(GetHanXinMode());
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				break;
			}
			case Symbology.Telepen:
			{
				TelepenSymbol telepen = new TelepenSymbol();
				symbol = telepen;
				symbol.SetIncludeChecksum(GetUseBorder());
				telepen.Mode(GetTelepenEncoding());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Pharmacode:
			{
				// Pharmacode uses three separate width settings instead of the shared module
				// width.
				PharmacodeBarcode pharmacode = new PharmacodeBarcode();
				symbol = pharmacode;
				symbol.SetIncludeChecksum(GetUseBorder());
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetWideRatio(GetDpi());
				pharmacode.SetWideBarWidth(ToInches(GetPharmacodeTop()));
				pharmacode.SetNarrowBarWidth(ToInches(GetPharmacodeBottom()));
				pharmacode.SetSpaceWidth(ToInches(GetPharmacodeMiddle()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Code32:
			{
				symbol = new ChecksumBarcode();
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.AztecCode:
			{
				AztecCodeBarcode aztec = new AztecCodeBarcode();
				symbol = aztec;
				aztec.SetFormat(GetAztecFormat());
				aztec.SetLayers(GetAztecLayers());
				aztec.SetErrorCorrection(GetAztecEcc());
				aztec.SetModuleSize(ToInches(GetQuietZoneLeft()));
				aztec.SetEncodingName(GetAztecText());
				aztec.SetEnableEscapes(GetUseAntiAlias());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.EanUpcAddOn2:
			case Symbology.EanUpcAddOn5:
			{
				// The constructor argument is 2 for the two-digit add-on and 5 for the five-digit
				// one.
				UpcSupplementBarcode addOn = new UpcSupplementBarcode(current == Symbology.EanUpcAddOn2 ? 2 : 5);
				symbol = addOn;
				addOn.SetExtendedMode(GetEmbedFont());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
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
				BarcodeRenderBase dataBar = new BarcodeRenderBase();
				symbol = dataBar;
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				// The DataBar families set compositeMode 1 for their CCA variants and 2 for CCB.
				// Plain variants keep the encoder default. The useLogoBackground flag then turns
				// the composite part on or off.
				if (current == Symbology.GS1DataBar14CCA || current == Symbology.GS1DataBarOmnidirectionalCCA || current == Symbology.Rss14CCA || current == Symbology.GS1DataBarTruncatedCCA || current == Symbology.GS1DataBar14TruncatedCCA || current == Symbology.Rss14TruncatedCCA)
				{
					dataBar.compositeMode = 1;
				}
				else if (current == Symbology.GS1DataBar14CCB || current == Symbology.GS1DataBarOmnidirectionalCCB || current == Symbology.Rss14CCB || current == Symbology.GS1DataBarTruncatedCCB || current == Symbology.GS1DataBar14TruncatedCCB || current == Symbology.Rss14TruncatedCCB)
				{
					dataBar.compositeMode = 2;
				}
				dataBar.SetCompositeEnabled(GetUseLogoBackground());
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
				// The stacked DataBar group sets no bar height, only module width, wide ratio and
				// data.
				IntelligentMailBarcode stacked = new IntelligentMailBarcode();
				symbol = stacked;
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				if (current == Symbology.GS1DataBarStackedCCA || current == Symbology.GS1DataBar14StackedCCA || current == Symbology.Rss14StackedCCA)
				{
					stacked.compositeMode = 1;
				}
				else if (current == Symbology.GS1DataBarStackedCCB || current == Symbology.GS1DataBar14StackedCCB || current == Symbology.Rss14StackedCCB)
				{
					stacked.compositeMode = 2;
				}
				stacked.SetCompositeEnabled(GetUseLogoBackground());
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
				GS1DataBarStackedOmnidirectionalBarcode stackedOmni = new GS1DataBarStackedOmnidirectionalBarcode();
				symbol = stackedOmni;
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				if (current == Symbology.GS1DataBarStackedOmnidirectionalCCA || current == Symbology.GS1DataBar14StackedOmnidirectionalCCA || current == Symbology.Rss14StackedOmnidirectionalCCA)
				{
					stackedOmni.compositeMode = 1;
				}
				else if (current == Symbology.GS1DataBarStackedOmnidirectionalCCB || current == Symbology.GS1DataBar14StackedOmnidirectionalCCB || current == Symbology.Rss14StackedOmnidirectionalCCB)
				{
					stackedOmni.compositeMode = 2;
				}
				stackedOmni.SetCompositeEnabled(GetUseLogoBackground());
				break;
			}
			case Symbology.GS1DataBarLimited:
			case Symbology.RssLimited:
			case Symbology.GS1DataBarLimitedCCA:
			case Symbology.RssLimitedCCA:
			case Symbology.GS1DataBarLimitedCCB:
			case Symbology.RssLimitedCCB:
			{
				DataBarEncoder limited = new DataBarEncoder();
				symbol = limited;
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				if (current == Symbology.GS1DataBarLimitedCCA || current == Symbology.RssLimitedCCA)
				{
					limited.compositeMode = 1;
				}
				else if (current == Symbology.GS1DataBarLimitedCCB || current == Symbology.RssLimitedCCB)
				{
					limited.compositeMode = 2;
				}
				limited.SetCompositeEnabled(GetUseLogoBackground());
				break;
			}
			case Symbology.GS1DataBarExpanded:
			case Symbology.RssExpanded:
			case Symbology.GS1DataBarExpandedCCA:
			case Symbology.RssExpandedCCA:
			case Symbology.GS1DataBarExpandedCCB:
			case Symbology.RssExpandedCCB:
			{
				GS1DataBarExpandedBarcode expanded = new GS1DataBarExpandedBarcode();
				symbol = expanded;
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				if (current == Symbology.GS1DataBarExpandedCCA || current == Symbology.RssExpandedCCA)
				{
					expanded.compositeMode = 1;
				}
				else if (current == Symbology.GS1DataBarExpandedCCB || current == Symbology.RssExpandedCCB)
				{
					expanded.compositeMode = 2;
				}
				expanded.SetCompositeEnabled(GetUseLogoBackground());
				break;
			}
			case Symbology.GS1DataBarExpandedStacked:
			case Symbology.RssExpandedStacked:
			case Symbology.GS1DataBarExpandedStackedCCA:
			case Symbology.RssExpandedStackedCCA:
			case Symbology.GS1DataBarExpandedStackedCCB:
			case Symbology.RssExpandedStackedCCB:
			{
				GS1DataBarExpandedStackedBarcode expandedStacked = new GS1DataBarExpandedStackedBarcode();
				symbol = expandedStacked;
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				// Segments per row come from the MaxiCode mode value, which SetMaxiCodeMode keeps
				// even and between 2 and 22.
				expandedStacked.SetSegmentsPerRow(GetMaxiCodeMode());
				if (current == Symbology.GS1DataBarExpandedStackedCCA || current == Symbology.RssExpandedStackedCCA)
				{
					expandedStacked.compositeMode = 1;
				}
				else if (current == Symbology.GS1DataBarExpandedStackedCCB || current == Symbology.RssExpandedStackedCCB)
				{
					expandedStacked.compositeMode = 2;
				}
				expandedStacked.SetCompositeEnabled(GetUseLogoBackground());
				break;
			}
			case Symbology.MaxiCode:
			{
				// The MaxiCode mode enum is converted to its integer value for the constructor.
				MicroPdf417Barcode maxiCode = new MicroPdf417Barcode((int)this.maxiCodeModes);
				symbol = maxiCode;
				symbol.SetData(GetData());
				// Escaping follows the MaxiCode secure setting.
				maxiCode.SetEscapeEnabled(GetMaxiCodeSecure());
				maxiCode.SetRowCount(GetMaxiCodeCols());
				maxiCode.SetColumnCount(GetMaxiCodeRows());
				break;
			}
			case Symbology.MicroQRCode:
			{
				MicroQRCodeBarcode microQr = new MicroQRCodeBarcode();
				symbol = microQr;
				microQr.SetEncodingMode(GetQrEncoding());
				microQr.SetVersion(GetMicroQrVersion());
				microQr.SetErrorCorrection(GetQrErrorCorrection());
				microQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				microQr.SetEncodingName(GetQrCharset());
				microQr.SetEnableEscapes(GetUseTrueTypeFont());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.IATA2of5:
			{
				symbol = new Iata2of5Barcode();
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.KodakPatchCode:
			{
				symbol = new NumericPatternBarcode();
				symbol.SetData(GetData());
				ApplyStandardSize(symbol);
				break;
			}
			case Symbology.GS1DataMatrix:
			{
				FlaggedTextBarcode gs1DataMatrix = new FlaggedTextBarcode();
				symbol = gs1DataMatrix;
				gs1DataMatrix.SetEncoding(GetDataMatrixEncoding());
				gs1DataMatrix.SetFormat(GetDataMatrixFormat());
				gs1DataMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				gs1DataMatrix.SetColumns(GetDotCodeCols());
				gs1DataMatrix.SetRows(GetDotCodeRows());
				gs1DataMatrix.SetFileId(GetHibcText());
				gs1DataMatrix.SetFormatText(GetFormatLabel());
				gs1DataMatrix.SetEnabled(GetUseLogoBackground());
				gs1DataMatrix.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.MICRE13B:
			{
				BarWidthBarcode micr = new BarWidthBarcode();
				symbol = micr;
				// Each comma-separated entry is parsed with the invariant culture and converted to
				// inches. Any parse failure, including the empty default that splits into one
				// empty entry, is swallowed and SetBarWidths is not called.
				try
				{
					// Example: 0.01,0.02 gives two widths, each converted through ToInches.
					string[] amounts = this.micrAmounts.Split(new char[] { ',' });
					List<double> barWidths = new List<double>();
					for (int i = 0; i < amounts.Length; i++)
					{
						barWidths.Add(ToInches(Convert.ToDouble(amounts[i], CultureInfo.InvariantCulture)));
					}
					micr.SetBarWidths(barWidths.ToArray());
				}
				catch
				{
				}
				// Bar spaces are parsed the same way, and a failure here does not affect the bar
				// widths already set.
				try
				{
					string[] widths = this.micrWidths.Split(new char[] { ',' });
					List<double> barSpaces = new List<double>();
					for (int i = 0; i < widths.Length; i++)
					{
						barSpaces.Add(ToInches(Convert.ToDouble(widths[i], CultureInfo.InvariantCulture)));
					}
					micr.SetBarSpaces(barSpaces.ToArray());
				}
				catch
				{
				}
				// The MICR bar height comes from barcodeScale, converted to inches.
				symbol.SetBarHeight(ToInches(GetBarcodeScale()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.GS1QRCode:
			{
				// GS1 QR uses the shared QR settings and the useLogoBackground flag as its
				// separator switch.
				UccEan128Barcode gs1Qr = new UccEan128Barcode();
				symbol = gs1Qr;
				gs1Qr.SetEncodingMode(GetQrEncoding());
				gs1Qr.QRCodeVersion = GetQrVersion();
				gs1Qr.SetErrorCorrection(GetQrErrorCorrection());
				gs1Qr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				gs1Qr.SetEncodingName(GetQrCharset());
				gs1Qr.SetUseSeparator(GetUseLogoBackground());
				gs1Qr.QRCodeMask = GetQrMask();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Ppn:
			case Symbology.IFAsecurPharm:
			{
				PpnBarcode ppn = new PpnBarcode();
				symbol = ppn;
				ppn.SetEncoding(GetDataMatrixEncoding());
				ppn.SetFormat(GetDataMatrixFormat());
				ppn.SetModuleSize(ToInches(GetQuietZoneRight()));
				ppn.SetColumns(GetDotCodeCols());
				ppn.SetRows(GetDotCodeRows());
				ppn.SetFileId(GetHibcText());
				ppn.SetFormatText(GetFormatLabel());
				ppn.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DhlAwb:
			{
				symbol = new PatternCheckedSymbology();
				// DHL AWB always includes a checksum, whatever useBorder says.
				symbol.SetIncludeChecksum(true);
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetData(GetData());
				ApplyBearerFrame();
				break;
			}
			case Symbology.HibcLicDataMatrix:
			{
				Gs1TextSymbology hibcDataMatrix = new Gs1TextSymbology();
				symbol = hibcDataMatrix;
				hibcDataMatrix.SetEncoding(GetDataMatrixEncoding());
				hibcDataMatrix.SetFormat(GetDataMatrixFormat());
				hibcDataMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				hibcDataMatrix.SetColumns(GetDotCodeCols());
				hibcDataMatrix.SetRows(GetDotCodeRows());
				hibcDataMatrix.SetFileId(GetHibcText());
				hibcDataMatrix.SetFormatText(GetFormatLabel());
				hibcDataMatrix.SetEnableEscapes(GetUseMicroQr());
				// HIBC LIC DataMatrix forwards useDataHeader and showHumanText to its GS1 format
				// and encoded output setters.
				hibcDataMatrix.SetUseGs1Format(GetUseDataHeader());
				hibcDataMatrix.SetEncodedOutput(GetShowHumanText());
				hibcDataMatrix.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.HibcLicQRCode:
			{
				Gs128Encoder hibcQr = new Gs128Encoder();
				symbol = hibcQr;
				hibcQr.SetEncodingMode(GetQrEncoding());
				hibcQr.QRCodeVersion = GetQrVersion();
				hibcQr.SetErrorCorrection(GetQrErrorCorrection());
				hibcQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				hibcQr.SetEncodingName(GetQrCharset());
				hibcQr.SetEnableEscapes(GetUseMicroQr());
				// HIBC LIC QR forwards the same two flags to its GS1 mode and trim output setters.
				hibcQr.SetGs1Mode(GetUseDataHeader());
				hibcQr.SetTrimOutput(GetShowHumanText());
				hibcQr.QRCodeMask = GetQrMask();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.HibcLicAztecCode:
			{
				BarcodeTextBuilder hibcAztec = new BarcodeTextBuilder();
				symbol = hibcAztec;
				hibcAztec.SetFormat(GetAztecFormat());
				hibcAztec.SetLayers(GetAztecLayers());
				hibcAztec.SetModuleSize(ToInches(GetQuietZoneLeft()));
				hibcAztec.SetEncodingName(GetAztecText());
				hibcAztec.SetEnableEscapes(GetUseAntiAlias());
				// HIBC LIC Aztec forwards them to raw mode and encode output.
				hibcAztec.SetRawMode(GetUseDataHeader());
				hibcAztec.SetEncodeOutput(GetShowHumanText());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.HibcPasDataMatrix:
			{
				TextBarcode hibcPasDataMatrix = new TextBarcode();
				symbol = hibcPasDataMatrix;
				hibcPasDataMatrix.SetEncoding(GetDataMatrixEncoding());
				hibcPasDataMatrix.SetFormat(GetDataMatrixFormat());
				hibcPasDataMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				hibcPasDataMatrix.SetColumns(GetDotCodeCols());
				hibcPasDataMatrix.SetRows(GetDotCodeRows());
				hibcPasDataMatrix.SetFileId(GetHibcText());
				hibcPasDataMatrix.SetFormatText(GetFormatLabel());
				hibcPasDataMatrix.SetEnableEscapes(GetUseMicroQr());
				// HIBC PAS DataMatrix forwards them to label display and label encoding.
				hibcPasDataMatrix.SetShowLabel(GetUseDataHeader());
				hibcPasDataMatrix.SetEncodeLabel(GetShowHumanText());
				hibcPasDataMatrix.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.HibcPasQRCode:
			{
				Gs1Code128Symbology hibcPasQr = new Gs1Code128Symbology();
				symbol = hibcPasQr;
				hibcPasQr.SetEncodingMode(GetQrEncoding());
				hibcPasQr.QRCodeVersion = GetQrVersion();
				hibcPasQr.SetErrorCorrection(GetQrErrorCorrection());
				hibcPasQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				hibcPasQr.SetEncodingName(GetQrCharset());
				hibcPasQr.SetEnableEscapes(GetUseMicroQr());
				// HIBC PAS QR forwards them to its AI prefix and encoded output setters.
				hibcPasQr.SetHasAiPrefix(GetUseDataHeader());
				hibcPasQr.SetEncodedOutput(GetShowHumanText());
				hibcPasQr.QRCodeMask = GetQrMask();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.HibcPasAztecCode:
			{
				HibcPasAztecBarcode hibcPasAztec = new HibcPasAztecBarcode();
				symbol = hibcPasAztec;
				hibcPasAztec.SetFormat(GetAztecFormat());
				hibcPasAztec.SetLayers(GetAztecLayers());
				hibcPasAztec.SetModuleSize(ToInches(GetQuietZoneLeft()));
				hibcPasAztec.SetEncodingName(GetAztecText());
				hibcPasAztec.SetEnableEscapes(GetUseAntiAlias());
				// HIBC PAS Aztec forwards them to its checksum and start/stop switches.
				hibcPasAztec.SetChecksumEnabled(GetUseDataHeader());
				hibcPasAztec.SetStartStopEnabled(GetShowHumanText());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Isbt128DataMatrix:
			{
				Isbt128Symbology isbtDataMatrix = new Isbt128Symbology();
				symbol = isbtDataMatrix;
				isbtDataMatrix.SetEncoding(GetDataMatrixEncoding());
				isbtDataMatrix.SetFormat(GetDataMatrixFormat());
				isbtDataMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				isbtDataMatrix.SetColumns(GetDotCodeCols());
				isbtDataMatrix.SetRows(GetDotCodeRows());
				isbtDataMatrix.SetFileId(GetHibcText());
				isbtDataMatrix.SetFormatText(GetFormatLabel());
				isbtDataMatrix.SetEnableEscapes(GetUseMicroQr());
				// The ISBT 128 DataMatrix variant also receives the ISBT data structure.
				isbtDataMatrix.SetDataStructure(GetIsbt128Structure());
				isbtDataMatrix.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DeutschePostResponsePlusPostMatrix:
			{
				RepeatedLabelLayout postMatrix = new RepeatedLabelLayout();
				symbol = postMatrix;
				postMatrix.SetEncoding(GetDataMatrixEncoding());
				postMatrix.SetFormat(GetDataMatrixFormat());
				postMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				postMatrix.SetColumns(GetDotCodeCols());
				postMatrix.SetRows(GetDotCodeRows());
				postMatrix.SetFileId(GetHibcText());
				postMatrix.SetFormatText(GetFormatLabel());
				postMatrix.SetEnableEscapes(GetUseMicroQr());
				postMatrix.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.HanXinCode:
			{
				HanXinBarcodeEncoder hanXin = new HanXinBarcodeEncoder();
				symbol = hanXin;
				hanXin.SetEncoding(GetHanXinEncoding());
				hanXin.SetVersion(GetHanXinVersion());
				hanXin.SetErrorCorrection(GetHanXinErrorCorrection());
				hanXin.SetModuleSize(ToInches(GetHanXinMargin()));
				// Han Xin takes its encoding name from captionTemplate and its escape switch from
				// useUnicode.
				hanXin.SetEncodingName(GetCaptionTemplate());
				hanXin.SetEscapeEnabled(GetUseUnicode());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.JapanPost:
			{
				symbol = new JapanPostBarcode();
				symbol.SetGapWidth(ToInches(GetPostalBarHeight()));
				symbol.SetMarkerHeight(ToInches(GetPostalFontSize()));
				symbol.SetMarkerBarWidth(ToInches(GetPostalFontHeight()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.KoreaPost:
			{
				symbol = new PostalCodeBarcode();
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DataLogic2of5:
			{
				symbol = new ElementSpacedSymbol();
				ApplyBarHeightWithBearer(symbol);
				symbol.SetWideRatio(GetDpi());
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				ApplyBearerFrame();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.MailmarkCMDM:
			{
				DataMatrixSymbol mailmark = new DataMatrixSymbol();
				symbol = mailmark;
				mailmark.SetFormat(GetDataMatrixFormat());
				mailmark.SetModuleSize(ToInches(GetQuietZoneRight()));
				mailmark.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Mailmark4StateC:
			case Symbology.Mailmark4StateL:
			{
				FourStateBarcode fourState = new FourStateBarcode();
				symbol = fourState;
				symbol.SetGapWidth(ToInches(GetPostalBarHeight()));
				symbol.SetMarkerHeight(ToInches(GetPostalFontSize()));
				symbol.SetMarkerBarWidth(ToInches(GetPostalFontHeight()));
				// The L variant of Mailmark turns the extended format on. The C variant passes
				// false.
				fourState.SetExtendedFormat(current == Symbology.Mailmark4StateL);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DotCode:
			{
				DotCodeBarcode dotCode = new DotCodeBarcode();
				symbol = dotCode;
				dotCode.SetDotSize(ToInches(GetDotCodeDotSize()));
				dotCode.SetUseShape(GetUseDotCodeShape());
				// DotCode rows and columns come from logoTop and logoLeft.
				dotCode.SetRows(GetLogoTop());
				dotCode.SetColumns(GetLogoLeft());
				dotCode.SetText(GetDotCodeText());
				dotCode.SetGs1Mode(GetUseLogoBackground());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.GS1AztecCode:
			{
				OptionsBarcode gs1Aztec = new OptionsBarcode();
				symbol = gs1Aztec;
				gs1Aztec.SetFormat(GetAztecFormat());
				gs1Aztec.SetLayers(GetAztecLayers());
				gs1Aztec.SetModuleSize(ToInches(GetQuietZoneLeft()));
				gs1Aztec.SetEncodingName(GetAztecText());
				gs1Aztec.SetAppendCheckDigit(GetUseLogoBackground());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Pharmacode2D:
			{
				Pharmacode2DBarcode pharmacode2D = new Pharmacode2DBarcode();
				symbol = pharmacode2D;
				pharmacode2D.SetEncoding(GetDataMatrixEncoding());
				pharmacode2D.SetFormat(GetDataMatrixFormat());
				pharmacode2D.SetModuleSize(ToInches(GetQuietZoneRight()));
				pharmacode2D.SetColumns(GetDotCodeCols());
				pharmacode2D.SetRows(GetDotCodeRows());
				pharmacode2D.SetFileId(GetHibcText());
				pharmacode2D.SetFormatText(GetFormatLabel());
				pharmacode2D.SetEnableEscapes(GetUseMicroQr());
				pharmacode2D.useBorder = GetUseDotCodeBorder();
				pharmacode2D.triggerMark = GetPharmacode2DTrigger();
				pharmacode2D.colorFields = GetPharmacode2DColors();
				// The eight stored colour integers fill the encoder's colors array by index. The
				// array must hold at least eight entries.
				pharmacode2D.colors[0] = GetPharmacodeColor0();
				pharmacode2D.colors[1] = GetPharmacodeColor1();
				pharmacode2D.colors[2] = GetPharmacodeColor2();
				pharmacode2D.colors[3] = GetPharmacodeColor3();
				pharmacode2D.colors[4] = GetPharmacodeColor4();
				pharmacode2D.colors[5] = GetPharmacodeColor5();
				pharmacode2D.colors[6] = GetPharmacodeColor6();
				pharmacode2D.colors[7] = GetPharmacodeColor7();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.ChannelCode:
			{
				Rss14Symbology channel = new Rss14Symbology();
				symbol = channel;
				// ChannelCode reads its column count from pharmacodeBits.
				channel.columns = GetPharmacodeBits();
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.JABCode:
			{
				JabCodeBarcode jab = new JabCodeBarcode();
				symbol = jab;
				// JAB Code sets text 1, then text 3, then text 2, before the data.
				jab.SetModuleSize(ToInches(GetJabBarHeight()));
				jab.SetRows(GetJabRows());
				jab.SetColumns(GetJabCols());
				jab.SetText1(GetJabText1());
				jab.SetText3(GetJabText3());
				jab.SetText2(GetJabText2());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Plessey:
			{
				symbol = new PlesseyBarcode();
				symbol.SetIncludeChecksum(GetUseBorder());
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.EPCQRCode:
			{
				SegmentedBarcode epcQr = new SegmentedBarcode();
				symbol = epcQr;
				epcQr.SetEncodingMode(GetQrEncoding());
				epcQr.QRCodeVersion = GetQrVersion();
				epcQr.SetErrorCorrection(GetQrErrorCorrection());
				epcQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				epcQr.SetEncodingName(GetQrCharset());
				epcQr.SetEnableEscapes(GetUseTrueTypeFont());
				epcQr.QRCodeMask = GetQrMask();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Code49:
			{
				symbol = new Code49Barcode();
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.CodablockF:
			case Symbology.HibcLicCodablockF:
			case Symbology.HibcPasCodablockF:
			{
				// HIBC LIC and HIBC PAS Codablock F get their own encoders and take showHumanText.
				// Plain Codablock F uses the default encoder.
				if (current == Symbology.HibcLicCodablockF)
				{
					BarcodeTextEncoder hibcLic = new BarcodeTextEncoder();
					symbol = hibcLic;
					hibcLic.SetUseEncoding(GetShowHumanText());
				}
				else if (current == Symbology.HibcPasCodablockF)
				{
					HibcPasCodablockFBarcode hibcPas = new HibcPasCodablockFBarcode();
					symbol = hibcPas;
					hibcPas.SetIncludeText(GetShowHumanText());
				}
				else
				{
					symbol = new CodablockFBarcode();
				}
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Tlc39:
			{
				CompositeBarcode tlc = new CompositeBarcode();
				symbol = tlc;
				// Tlc39 sets its own bar width and second bar height before the standard sizing.
				tlc.SetBarWidth(ToInches(GetTlcRatio()));
				tlc.SetBarHeight2(ToInches(GetTlcMagnification()));
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.TriOptic:
			{
				symbol = new TriOpticBarcode();
				ApplyStandardSize(symbol);
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DINSpecQRCode:
			{
				DinSpecQRCodeBarcode dinQr = new DinSpecQRCodeBarcode();
				symbol = dinQr;
				dinQr.SetEncodingMode(GetQrEncoding());
				dinQr.QRCodeVersion = GetQrVersion();
				dinQr.SetErrorCorrection(GetQrErrorCorrection());
				dinQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				dinQr.SetEncodingName(GetQrCharset());
				dinQr.SetEnableEscapes(GetUseTrueTypeFont());
				dinQr.QRCodeMask = GetQrMask();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DINSpecDataMatrix:
			{
				DinSpecDataMatrixBarcode dinDataMatrix = new DinSpecDataMatrixBarcode();
				symbol = dinDataMatrix;
				dinDataMatrix.SetEncoding(GetDataMatrixEncoding());
				dinDataMatrix.SetFormat(GetDataMatrixFormat());
				dinDataMatrix.SetModuleSize(ToInches(GetQuietZoneRight()));
				dinDataMatrix.SetEnableEscapes(GetUseMicroQr());
				dinDataMatrix.useBorder = GetUseDotCodeBorder();
				symbol.SetData(GetData());
				break;
			}
			case Symbology.RectMicroQRCode:
			{
				RectMicroQRCodeBarcode rectMicroQr = new RectMicroQRCodeBarcode();
				symbol = rectMicroQr;
				rectMicroQr.SetEncodingMode(GetQrEncoding());
				rectMicroQr.SetVersion(GetRectMicroQrVersion());
				rectMicroQr.SetErrorCorrection(GetQrErrorCorrection());
				rectMicroQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				rectMicroQr.SetEncodingName(GetQrCharset());
				rectMicroQr.SetEnableEscapes(GetUseTrueTypeFont());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.GS1RectMicroQRCode:
			{
				BarcodeInputPreparer gs1RectMicroQr = new BarcodeInputPreparer();
				symbol = gs1RectMicroQr;
				gs1RectMicroQr.SetEncodingMode(GetQrEncoding());
				gs1RectMicroQr.SetVersion(GetRectMicroQrVersion());
				gs1RectMicroQr.SetErrorCorrection(GetQrErrorCorrection());
				gs1RectMicroQr.SetModuleRatio(ToInches(GetQuietZoneTop()));
				gs1RectMicroQr.SetEncodingName(GetQrCharset());
				// The GS1 rectangular Micro QR case forwards useLogoBackground to its add check
				// digit setting.
				gs1RectMicroQr.SetAddCheckDigit(GetUseLogoBackground());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.DAFT:
			{
				symbol = new UpperCaseBarcode();
				symbol.SetGapWidth(ToInches(GetPostalBarHeight()));
				symbol.SetMarkerHeight(ToInches(GetPostalFontSize()));
				symbol.SetMarkerBarWidth(ToInches(GetPostalFontHeight()));
				symbol.SetData(GetData());
				break;
			}
			case Symbology.PharmacodeTwoTrack:
			{
				symbol = new BarcodeValidatedBase();
				symbol.SetBarHeight(ToInches(GetHeight()));
				symbol.SetModuleWidth(ToInches(GetModuleWidth()));
				symbol.SetWideRatio(GetDpi());
				symbol.SetData(GetData());
				break;
			}
			case Symbology.Ultracode:
			{
				UltracodeBarcode ultracode = new UltracodeBarcode();
				symbol = ultracode;
				ultracode.SetModuleSize(ToInches(GetRectMicroQrScale()));
				// The enum's integer value is raised by one, so a member whose underlying value is
				// 0 becomes level 1.
				ultracode.errorCorrectionLevel = (int)GetUltracodeEcc() + 1;
				symbol.SetData(GetData());
				break;
			}
		}

		// These settings are applied to whichever encoder the switch chose and must precede
		// BuildGeometry. SetIsValidated takes showText and SetIsChecksumRequired takes
		// showHumanReadable.
		symbol.SetIsValidated(GetShowText());
		symbol.SetIsChecksumRequired(GetShowHumanReadable());
		// Uses the local start/stop value, so a VIN Code 39 build passes false without changing
		// the stored option.
		symbol.SetIsPrintable(startStop);
		symbol.SetShowText(GetCenterText());
		symbol.SetAltBarHeight(ToInches(GetTextGap()));
		symbol.SetBarSpacing(ToInches(GetStretchFactor()));
		// Geometry is built only after all settings and data are in place. The three reads below
		// depend on this call having run.
		symbol.BuildGeometry();
		// The built geometry replaces any earlier render context. If BuildGeometry throws, the
		// previous context stays.
		SetRenderContext(symbol.GetGeometry());
		this.encodedText = symbol.GetEncodedText();
		SetCustomProperties(symbol.GetLookupTable());
	}

	#endregion

	#region Licensing

	/// <summary>
	/// With skipCheck true the method reports unlicensed and touches nothing else. Otherwise it
	/// loads the key and user from application settings when no key is held. It then picks one of
	/// two key-part sets and validates. On success it updates display fields and reports licensed.
	/// </summary>
	internal void CheckLicenseKey(bool skipCheck, out bool licensed)
	{
		if (!skipCheck)
		{
			byte[] part1 = null;
			byte[] part2 = null;
			byte[] part3 = null;
			// Settings are read only while the key is null or empty. A key set in code is never
			// replaced by configuration.
			if (this.licenseKey == null || this.licenseKey.Length == 0)
			{
				this.licenseKey = ConfigurationSettings.AppSettings[LicenseConfig.LicenseKeySetting];
				this.licenseUser = ConfigurationSettings.AppSettings[LicenseConfig.LicenseUserSetting];
			}
			// Symbologies listed by IsTwoDimensionalSymbology, and keys containing the edition
			// marker, use parts 4 to 6. Everything else uses parts 1 to 3.
			if (IsTwoDimensionalSymbology(GetSymbology()))
			{
				part1 = TrialValidator.LicenseKeyPart4;
				part2 = TrialValidator.LicenseKeyPart5;
				part3 = TrialValidator.LicenseKeyPart6;
			}
			else if (this.licenseKey != null && this.licenseKey.IndexOf(LicenseConfig.EditionMarker) != -1)
			{
				part1 = TrialValidator.LicenseKeyPart4;
				part2 = TrialValidator.LicenseKeyPart5;
				part3 = TrialValidator.LicenseKeyPart6;
			}
			else
			{
				part1 = TrialValidator.LicenseKeyPart1;
				part2 = TrialValidator.LicenseKeyPart2;
				part3 = TrialValidator.LicenseKeyPart3;
			}
			if (TrialValidator.IsLicenseValid(this.licenseKey, this.licenseUser, part1, part2, part3))
			{
				// A minimum width below 8 is raised to the configured minimum. Larger values stay
				// unchanged.
				if (this.minWidth < 8d)
				{
					this.minWidth = LicenseConfig.MinimumWidth;
				}
				// The foreground colour is set to the text colour. Caption and label caption are
				// replaced by the configured text, discarding whatever the caller set before this
				// build.
				this.foreground = this.textColor;
				this.caption = Encoding.UTF8.GetString(LicenseConfig.CaptionData);
				this.labelCaption = Encoding.UTF8.GetString(LicenseConfig.LabelCaptionData);
				licensed = true;
				return;
			}
			// An invalid key leaves all display fields unchanged and only reports false.
			licensed = false;
			return;
		}
		licensed = false;
	}

	/// <summary>
	/// Returns true for the listed symbologies and false for all others. The set covers matrix and
	/// stacked codes, the composite CC variants, several GS1, HIBC and postal 2D codes, and also
	/// MICR E-13B, Code 49, Codablock F and Tlc39. Its only use here is choosing the licence key
	/// parts.
	/// </summary>
	internal static bool IsTwoDimensionalSymbology(Symbology value)
	{
		switch (value)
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
				// Every listed case falls through to this single return, so adding a symbology
				// needs only another case label above it.
				return true;
		}
		// Any symbology not listed, including plain EAN, UPC, Code 128 and Code 39, counts as
		// one-dimensional for licensing.
		return false;
	}

	#endregion
}
