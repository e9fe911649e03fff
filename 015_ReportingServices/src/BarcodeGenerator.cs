internal sealed partial class BarcodeGenerator
{
	/// <summary>
	/// Caption text. When a license verification succeeds, CheckLicenseState overwrites it. During
	/// BuildSymbology a non-empty captionFormat replaces it with the formatted caption.
	/// </summary>
	private string decodedText;

	/// <summary>
	/// Holds the data that GetValue hands to every encoder. BuildSymbology can rewrite it in place,
	/// by decoding it from Base64 or hex, formatting it with dataFormat, or reordering MaxiCode
	/// fields. The rewritten text stays in the field for later builds.
	/// </summary>
	private string barcodeValue;

	private System.Drawing.Color backColor;

	private System.Drawing.Color foreColor;

	private bool showText;

	private bool showCheckDigit;

	private bool transparent;

	private bool italic;

	private string fontName;

	private System.Drawing.Color textColor;

	private double leftMargin;

	/// <summary>
	/// Converted to inches and passed to SetBarWidth by most linear cases. When bearer bars are
	/// active, twice the bearer width is added to it first.
	/// </summary>
	private double xDimension;

	/// <summary>
	/// Converted to inches and passed to the encoder's SetModuleWidth, in almost every case that
	/// sets sizes.
	/// </summary>
	private double height;

	/// <summary>
	/// Passed to SetWideRatio without unit conversion, so it acts as a plain ratio and not as a
	/// length in the current unit.
	/// </summary>
	private double offset;

	private Neodynamic.ReportingServices.Rotate rotation;

	/// <summary>
	/// Converted to inches into BarcodeSpan at the start of each build. A Frame bearer bar then
	/// adds one bearer width to that span.
	/// </summary>
	private double clearArea;

	/// <summary>
	/// Despite the name, the shared steps after the symbology switch pass it to every encoder's
	/// SetShowCheck.
	/// </summary>
	private bool bordered;

	/// <summary>
	/// Text and label alignment are kept on opposite sides. Whenever a setter would give both the
	/// same value, SwapAlignment moves the other field to the mirrored position.
	/// </summary>
	private Neodynamic.ReportingServices.Alignment textAlignment;

	private Neodynamic.ReportingServices.Alignment labelAlignment;

	private double padding;

	private System.Drawing.Color borderColor;

	/// <summary>
	/// Despite the name, BuildSymbology passes it to SetIsReversed for many linear types. Some
	/// types ignore it and force that flag to true or false.
	/// </summary>
	private bool showBorder;

	private double spacing;

	private double leftPadding;

	private double topPadding;

	private double rightPadding;

	/// <summary>
	/// Read only by the Planet and Postnet case, which converts it to inches and uses it as the
	/// narrow bar width.
	/// </summary>
	private double bottomPadding;

	/// <summary>
	/// Read only by the Planet and Postnet case, which converts it to inches and uses it as the
	/// spacing width between bars.
	/// </summary>
	private double gap;

	/// <summary>
	/// Passed to SetShowLabel for every encoder. Setting it to true also moves the label alignment
	/// to BelowCenter through SetLabelAlignment.
	/// </summary>
	private bool textBelow;

	/// <summary>
	/// Converted to inches and passed to SetAltBarWidth in the shared steps that follow every case.
	/// </summary>
	private double thickness;

	private bool shadow;

	/// <summary>
	/// Passed to SetShowFull in the shared steps that follow every case.
	/// </summary>
	private bool outline;

	/// <summary>
	/// The four-state cases convert this to inches and pass it to SetBarHeight, so it sets the full
	/// bar height.
	/// </summary>
	private double barWidthA;

	/// <summary>
	/// The four-state cases convert this to inches and pass it to SetShortBarHeight.
	/// </summary>
	private double barWidthB;

	/// <summary>
	/// The four-state cases convert this to inches and pass it to SetInterCharGap.
	/// </summary>
	private double barWidthC;

	/// <summary>
	/// Read only by the Code32Barcode cases, as their start/stop switch, and ignored by the one
	/// type in that group that forces start/stop off.
	/// </summary>
	private bool shortened;

	/// <summary>
	/// None turns bearer bars off. Any other style with a positive width widens the bar width, and
	/// the Frame style also widens BarcodeSpan.
	/// </summary>
	private Neodynamic.ReportingServices.BearerBarStyle bearerBar;

	/// <summary>
	/// Must be above zero for bearer bars to take effect, in every case that supports them. The
	/// composite GS1-128 variants set it to zero through SetBearerBarWidth, and that zero persists
	/// after the build.
	/// </summary>
	private double bearerBarWidth;

	/// <summary>
	/// Unit in which every stored length is held. Each length goes through UnitConversion.ToInches
	/// with this unit before it reaches an encoder.
	/// </summary>
	private Neodynamic.ReportingServices.BarcodeUnit unit;

	/// <summary>
	/// Despite the name, this is converted to inches and passed to SetTrailingGap in the shared
	/// steps, not to SetModuleWidth.
	/// </summary>
	private double moduleWidth;

	/// <summary>
	/// Set to true by SetCanvas, SetClearArea and the two TLC39 setters on every call, and by most
	/// other setters only when their value changes. Only SetVisible can clear it.
	/// </summary>
	private bool visible;

	/// <summary>
	/// Bars produced by the last successful build. GetRenderOptions creates an empty ElementLayout
	/// here if no build has stored one.
	/// </summary>
	private ElementLayout renderOptions;

	/// <summary>
	/// Selects the case in the BuildSymbology switch. CheckLicenseState also uses it to choose
	/// between the extended and standard key sets.
	/// </summary>
	private Neodynamic.ReportingServices.Symbology barcodeType;

	/// <summary>
	/// Start character for the Codabar case, paired with codabarStop for the stop character.
	/// </summary>
	private Neodynamic.ReportingServices.CodabarStartStopChar codabarStart;

	private Neodynamic.ReportingServices.CodabarStartStopChar codabarStop;

	/// <summary>
	/// Read into a local at the start of each build, and that local goes to SetShowDigits after the
	/// switch.
	/// </summary>
	private bool addChecksum;

	/// <summary>
	/// Passed to SetSymbology by the plain Code 128, ISBT 128, HIBC 128 and DPDCode encoders.
	/// </summary>
	private Neodynamic.ReportingServices.Code128 code128Variant;

	/// <summary>
	/// Passed to SetMode of the Code 16K encoder.
	/// </summary>
	private Neodynamic.ReportingServices.Code16k code16kVariant;

	/// <summary>
	/// Despite the name, passed to SetExtendedMode for plain Code 39 and to SetExtended for Code
	/// 93.
	/// </summary>
	private bool useChecksum;

	private Neodynamic.ReportingServices.DataMatrixFormat dmFormat;

	/// <summary>
	/// Data Matrix encoding for the Data Matrix family. The Semacode type ignores it and always
	/// uses Text.
	/// </summary>
	private Neodynamic.ReportingServices.DataMatrixEncoding dmEncoding;

	private Neodynamic.ReportingServices.Supplement supplemental;

	/// <summary>
	/// Converted to inches and passed to set_WideRatio on the EAN-13, EAN-8, UPC-A and UPC-E
	/// encoders.
	/// </summary>
	private double supplementHeight;

	/// <summary>
	/// Converted to inches and passed to set_BarWidth on the EAN-13, EAN-8, UPC-A and UPC-E
	/// encoders.
	/// </summary>
	private double supplementGap;

	/// <summary>
	/// Passed to set_Text on the EAN and UPC encoders, separately from the main value that SetText
	/// receives.
	/// </summary>
	private string supplementText;

	/// <summary>
	/// Passed to SetVariant, only by the UPC-E cases.
	/// </summary>
	private Neodynamic.ReportingServices.UpcE upcEVariant;

	private int pdfColumns;

	private int pdfRows;

	/// <summary>
	/// Compaction type shared by the PDF417 and MicroPDF417 cases.
	/// </summary>
	private Neodynamic.ReportingServices.Pdf417CompactionType pdfCompaction;

	/// <summary>
	/// Error correction level for the PDF417 case only. MicroPDF417 does not receive it.
	/// </summary>
	private Neodynamic.ReportingServices.Pdf417ErrorCorrection pdfErrorCorrection;

	/// <summary>
	/// Passed to SetTruncated. The compact PDF417 type then forces truncation on whatever this
	/// holds.
	/// </summary>
	private bool pdfCompact;

	/// <summary>
	/// Passed to set_ShowText by the EAN-13, EAN-8, UPC-A and UPC-E cases. Its setter never sets
	/// visible.
	/// </summary>
	private bool compact;

	/// <summary>
	/// Encoding mode shared by every QR-family case, including the Micro QR and rectangular Micro
	/// QR types.
	/// </summary>
	private Neodynamic.ReportingServices.QRCodeEncoding qrEncoding;

	private Neodynamic.ReportingServices.QRCodeErrorCorrectionLevel qrErrorCorrection;

	/// <summary>
	/// Version for the square QR-family cases. Micro QR uses microQrVersion instead, and the
	/// rectangular types use rectMicroVersion.
	/// </summary>
	private Neodynamic.ReportingServices.QRCodeVersion qrVersion;

	/// <summary>
	/// Passed as the encoding name to every QR-family case.
	/// </summary>
	private string qrCharset;

	private Neodynamic.ReportingServices.MicroQRCodeVersion microQrVersion;

	private Neodynamic.ReportingServices.FIM fimType;

	private int horizontalBarsCount;

	private Neodynamic.ReportingServices.TelepenEncoding telepenMode;

	/// <summary>
	/// Converted to inches and passed as the margin ratio to every QR-family case.
	/// </summary>
	private double quietZone;

	/// <summary>
	/// Converted to inches and used as the module size by the Data Matrix based cases.
	/// </summary>
	private double dataMatrixSize;

	/// <summary>
	/// Despite the name, the Aztec-family cases convert it to inches and use it as their module
	/// size.
	/// </summary>
	private double dataMatrixQuiet;

	/// <summary>
	/// For the pharmacode case, converted to inches as the narrow bar width.
	/// </summary>
	private double firstGap;

	/// <summary>
	/// For the pharmacode case, converted to inches as the wide bar width.
	/// </summary>
	private double secondGap;

	/// <summary>
	/// For the pharmacode case, converted to inches as the space width.
	/// </summary>
	private double thirdGap;

	/// <summary>
	/// Code format shared by the plain, HIBC and GS1 Aztec cases.
	/// </summary>
	private Neodynamic.ReportingServices.AztecCodeFormat aztecFormat;

	/// <summary>
	/// Despite the name, passed to SetErrorCorrectionPercent by the Aztec-family cases.
	/// </summary>
	private int aztecLayers;

	/// <summary>
	/// Passed to SetEciValue, only by the plain Aztec Code case.
	/// </summary>
	private int aztecCorrection;

	/// <summary>
	/// Passed as the segment index to the Macro PDF417 and MicroPDF417 encoders.
	/// </summary>
	private int macroFileId;

	/// <summary>
	/// Passed as the segment count to the Macro PDF417 and MicroPDF417 encoders.
	/// </summary>
	private int macroSegmentIndex;

	/// <summary>
	/// Passed to SetFileId by the Macro PDF417 and MicroPDF417 encoders.
	/// </summary>
	private string macroFileName;

	/// <summary>
	/// Aspect ratio for the PDF417 family, passed without unit conversion.
	/// </summary>
	private double pdf417Ratio;

	/// <summary>
	/// Passed as the encoding name to the PDF417 and MicroPDF417 encoders.
	/// </summary>
	private string pdf417Segment;

	private Neodynamic.ReportingServices.MicroPdf417Version microPdfVersion;

	/// <summary>
	/// Data structure for the ISBT 128 and ISBT 128 Data Matrix cases.
	/// </summary>
	private Neodynamic.ReportingServices.Isbt128DataStructure isbtStructure;

	/// <summary>
	/// Feeds a different switch in each HIBC case: adding a check digit, showing text, escaping
	/// text or decorating the output, depending on the encoder class.
	/// </summary>
	private bool hibcMode;

	private bool showHumanReadable;

	/// <summary>
	/// Despite the name, passed to SetProcessTilde by the Data Matrix based cases and to
	/// SetEscapeSequences by the HIBC QR cases.
	/// </summary>
	private bool guardBars;

	/// <summary>
	/// MSI checksum mode. The MSI case sets it after SetText.
	/// </summary>
	private Neodynamic.ReportingServices.MsiChecksum checksumMode;

	/// <summary>
	/// Starts as zero margins. SetCanvas replaces the whole instance and sets visible.
	/// </summary>
	private PageMargins canvas = new PageMargins(0, 0, 0, 0);

	/// <summary>
	/// CheckLicenseState copies textColor here when verification returns true.
	/// </summary>
	private System.Drawing.Color cachedColor;

	private bool preview;

	private bool flattened;

	private bool ready;

	private bool rendered;

	/// <summary>
	/// Overwritten by CheckLicenseState when verification returns true.
	/// </summary>
	private string encodedData;

	/// <summary>
	/// CheckLicenseState raises any value below 8.0 to LicenseConstants.NoticeWidth when
	/// verification returns true.
	/// </summary>
	private double minimumWidth;

	private string encodedDisplay;

	/// <summary>
	/// Its setter keeps it to an even number from 2 to 22. Despite the name, the expanded stacked
	/// DataBar case passes it as the number of segments per row.
	/// </summary>
	private int maxiCodeSize;

	/// <summary>
	/// For MaxiCode, BuildSymbology overwrites it with Mode2 or Mode3 when the value matches one of
	/// the structured layouts. Otherwise the stored mode goes to the encoder constructor.
	/// </summary>
	private Neodynamic.ReportingServices.MaxiCodeModes maxiMode;

	/// <summary>
	/// Passed to SetEscapeFlag of the MaxiCode encoder.
	/// </summary>
	private bool maxiCodeFullSymbol;

	/// <summary>
	/// Passed to SetServiceClass of the MaxiCode encoder.
	/// </summary>
	private int maxiCodeSecurity;

	/// <summary>
	/// Passed to SetSecondaryLevel of the MaxiCode encoder.
	/// </summary>
	private int maxiCodeStructure;

	/// <summary>
	/// Despite the name, the Aztec-family cases pass it as their encoding name.
	/// </summary>
	private string header;

	/// <summary>
	/// Columns, rows and region go together to most Data Matrix cases. The cases that pass only
	/// format and module size skip them.
	/// </summary>
	private int dataMatrixColumns;

	private int dataMatrixRows;

	private string dataMatrixRegion;

	/// <summary>
	/// Comma-separated numbers in the current unit. The MICR E-13B case parses them with the
	/// invariant culture into bar widths.
	/// </summary>
	private string characterWidths;

	/// <summary>
	/// Converted to inches and passed to SetBarWidth, only by the MICR E-13B case.
	/// </summary>
	private double clearBand;

	/// <summary>
	/// Comma-separated space widths for the MICR E-13B case, parsed the same way as
	/// characterWidths.
	/// </summary>
	private string spacingList;

	/// <summary>
	/// Passed to SetEnableEscapes by the plain and HIBC Aztec cases.
	/// </summary>
	private bool aztecCompact;

	/// <summary>
	/// Clear area in inches, recomputed at each build. A Frame bearer bar adds one bearer width to
	/// it.
	/// </summary>
	internal double BarcodeSpan;

	/// <summary>
	/// Text returned by the encoder's GetResult at the end of a successful build. A failed build
	/// leaves the previous text.
	/// </summary>
	internal string ResultData;

	/// <summary>
	/// Reset to false at every build. Only the EAN-13, EAN-8, UPC-A and UPC-E groups set it to
	/// true.
	/// </summary>
	internal bool HasTextRow;

	/// <summary>
	/// Reset to false at every build. It becomes true only when a case widens the bar width for an
	/// active bearer bar.
	/// </summary>
	internal bool HasBearerBar;

	/// <summary>
	/// Filled through ReportHelpers.ReadLicense when it is empty at license-check time. If it
	/// contains LicenseConstants.ExtendedMarker, the extended key set is chosen.
	/// </summary>
	internal string LicenseKey;

	internal string LicenseCode;

	/// <summary>
	/// When true, CheckLicenseState reports false and changes nothing.
	/// </summary>
	internal bool SkipPrecheck;

	/// <summary>
	/// Despite the name, passed to SetEscapeSequences by the plain, Micro, rectangular and DIN spec
	/// QR cases, among others.
	/// </summary>
	private bool hasLinearCheck;

	/// <summary>
	/// Passed to SetMacroExtension by the Data Matrix based cases.
	/// </summary>
	private string macroFileExtension;

	private System.Drawing.Text.TextRenderingHint textHint;

	/// <summary>
	/// Passed to set_AddCheck on the EAN, UPC and add-on encoders.
	/// </summary>
	private bool digitsFlag;

	/// <summary>
	/// Composite format string applied to the value at each build, with the value as argument {0}.
	/// Null or empty skips formatting.
	/// </summary>
	private string dataFormat;

	/// <summary>
	/// Composite format string applied to decodedText at each build, with the caption as argument
	/// {0}.
	/// </summary>
	private string captionFormat;

	/// <summary>
	/// Last unformatted value. Repeated builds format this again, not the previous formatted
	/// result.
	/// </summary>
	private string rawValue;

	/// <summary>
	/// Last formatted value. Comparing it with barcodeValue shows whether the value was set again
	/// since the last build.
	/// </summary>
	private string formattedValue;

	/// <summary>
	/// Last unformatted caption, used the same way as rawValue.
	/// </summary>
	private string rawText;

	/// <summary>
	/// Last formatted caption, compared with decodedText the same way formattedValue is compared
	/// with the value.
	/// </summary>
	private string formattedText;

	/// <summary>
	/// Passed under a different setter name by each HIBC Data Matrix, QR and Aztec case, for
	/// example SetExtendedMode, SetParenthesized or SetFormatHeader.
	/// </summary>
	private bool hibcFormat;

	private bool hanXinCompliant;

	private Neodynamic.ReportingServices.HanXinCodeEncoding hanXinEncoding;

	private Neodynamic.ReportingServices.HanXinCodeErrorCorrectionLevel hanXinErrorLevel;

	private Neodynamic.ReportingServices.HanXinCodeVersion hanXinVersion;

	/// <summary>
	/// Passed to SetCharset of the Han Xin encoder.
	/// </summary>
	private string hanXinText;

	/// <summary>
	/// Converted to inches as the Han Xin module size.
	/// </summary>
	private double hanXinSize;

	/// <summary>
	/// Start mark read only by the ITF-14 and DUN-14 ITF types. The stop mark follows in
	/// itfStopMark.
	/// </summary>
	private Neodynamic.ReportingServices.ItfHmark itfStartMark;

	private Neodynamic.ReportingServices.ItfHmark itfStopMark;

	private bool itfBearer;

	/// <summary>
	/// Cleared at the start of every build and set from the encoder's cache at the end. It
	/// therefore stays null after a build that throws.
	/// </summary>
	private System.Collections.Hashtable extraParameters;

	private string additionalData;

	private string secondaryData;

	private Neodynamic.ReportingServices.LogoPosition logoPlacement;

	private int logoWidth;

	private int logoHeight;

	private bool showLogo;

	/// <summary>
	/// Despite the name, many cases pass it on. It becomes show-check on EAN and UPC, the AI mode
	/// on the GS1-128 group, the link flag on DataBar, DotCode and the GS1 rectangular QR, and
	/// other switches on further 2D types.
	/// </summary>
	private bool showAddOn;

	/// <summary>
	/// Column count for the DotCode case. dotRows holds the row count.
	/// </summary>
	private int dotColumns;

	private int dotRows;

	/// <summary>
	/// Passed to SetInvert of the DotCode encoder.
	/// </summary>
	private bool dotInvert;

	private double dotWidth;

	/// <summary>
	/// Passed to SetDotText of the DotCode encoder.
	/// </summary>
	private string dotText;

	private Neodynamic.ReportingServices.DotCodeModuleShape dotShape;

	private double dotRatio;

	/// <summary>
	/// Despite the name, passed as AllowRectangular by the Data Matrix based cases. The DotCode
	/// case does not read it.
	/// </summary>
	private bool dotCheck;

	/// <summary>
	/// Trigger mark for the two-dimensional pharmacode case.
	/// </summary>
	private Neodynamic.ReportingServices.Pharmacode2DTriggerMark pharmaTrigger;

	/// <summary>
	/// Color fields for the two-dimensional pharmacode case.
	/// </summary>
	private Neodynamic.ReportingServices.Pharmacode2DColorFields pharmaColors;

	/// <summary>
	/// pharmaCell0 to pharmaCell7 fill ColorIndexes 0 to 7 of the two-dimensional pharmacode
	/// encoder, in order.
	/// </summary>
	private int pharmaCell0;

	private int pharmaCell1;

	private int pharmaCell2;

	private int pharmaCell3;

	private int pharmaCell4;

	private int pharmaCell5;

	private int pharmaCell6;

	private int pharmaCell7;

	/// <summary>
	/// Passed as Columns of the Channel Code encoder.
	/// </summary>
	private int channelPattern;

	/// <summary>
	/// Converted to inches as the JAB Code module size.
	/// </summary>
	private double jabHeight;

	/// <summary>
	/// Column count for JAB Code. jabRows holds the row count.
	/// </summary>
	private int jabColumns;

	private int jabRows;

	/// <summary>
	/// JAB Code start pattern. jabEnd and jabPalette go to the same encoder.
	/// </summary>
	private string jabStart;

	private string jabEnd;

	private string jabPalette;

	/// <summary>
	/// Passed as IncludeCheckDigit for Code 11. Its setter never sets visible.
	/// </summary>
	private bool code11Bit;

	/// <summary>
	/// Converted to inches and passed to SetModuleWidth3 of the TLC39 encoder.
	/// </summary>
	private double tlc39Height;

	/// <summary>
	/// Converted to inches and passed to SetRowHeight of the TLC39 encoder.
	/// </summary>
	private double tlc39Gap;

	/// <summary>
	/// Version for both rectangular Micro QR types.
	/// </summary>
	private Neodynamic.ReportingServices.RectMicroQRCodeVersion rectMicroVersion;

	/// <summary>
	/// Converted to inches and passed as the Ultracode density.
	/// </summary>
	private double ultracodeDensity;

	/// <summary>
	/// Cast to int and raised by one before it becomes the Ultracode ErrorCorrectionLevel.
	/// </summary>
	private Neodynamic.ReportingServices.UltracodeErrorCorrection ultracodeEcc;

	/// <summary>
	/// Mask for the square QR-family cases. The Micro QR and rectangular types do not receive it.
	/// </summary>
	private Neodynamic.ReportingServices.QRCodeMask qrMask;

	private Neodynamic.ReportingServices.ArtModuleShape artModule;

	private Neodynamic.ReportingServices.ArtFinderShape artFinder;

	/// <summary>
	/// Despite the name, passed to SetEnableEscapeSequences by the PDF417 and MicroPDF417 cases.
	/// </summary>
	private bool artShaded;

	/// <summary>
	/// Any value other than None makes BuildSymbology decode the value as Base64 or hex before
	/// every other step.
	/// </summary>
	private Neodynamic.ReportingServices.CodeEncoding encoding;

	/// <summary>
	/// Receives the license-check outcome at the start of every build.
	/// </summary>
	internal bool Succeeded;

	/// <summary>
	/// Creates an empty layout on first use, so callers never get null. A later build replaces it
	/// through SetRenderOptions.
	/// </summary>
	internal ElementLayout GetRenderOptions()
	{
		if (renderOptions == null)
		{
			renderOptions = new ElementLayout();
		}
		return renderOptions;
	}

	internal void SetRenderOptions(ElementLayout value)
	{
		renderOptions = value;
	}

	public bool GetVisible()
	{
		BarcodeGenerator self = this;
		return self.visible;
	}

	public void SetVisible(bool value)
	{
		// The only setter that can clear visible. Every other setter here only ever sets it to
		// true.
		visible = value;
	}

	public Neodynamic.ReportingServices.BarcodeUnit GetUnit()
	{
		BarcodeGenerator self = this;
		return self.unit;
	}

	public void SetUnit(Neodynamic.ReportingServices.BarcodeUnit value)
	{
		unit = value;
	}

	public PageMargins GetCanvas()
	{
		BarcodeGenerator self = this;
		return self.canvas;
	}

	/// <summary>
	/// Sets visible on every call, even when the same instance is passed again.
	/// </summary>
	public void SetCanvas(PageMargins value)
	{
		canvas = value;
		SetVisible(true);
	}

	public double GetModuleWidth()
	{
		BarcodeGenerator self = this;
		return self.moduleWidth;
	}

	/// <summary>
	/// Like most setters below, this sets visible only when the new value differs. Doubles are
	/// compared exactly, so passing NaN always counts as a change.
	/// </summary>
	public void SetModuleWidth(double value)
	{
		if (moduleWidth != value)
		{
			moduleWidth = value;
			SetVisible(true);
		}
	}

	public string GetHeader()
	{
		BarcodeGenerator self = this;
		return self.header;
	}

	public void SetHeader(string value)
	{
		if (header != value)
		{
			header = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.MsiChecksum GetChecksumMode()
	{
		BarcodeGenerator self = this;
		return self.checksumMode;
	}

	public void SetChecksumMode(Neodynamic.ReportingServices.MsiChecksum value)
	{
		if (checksumMode != value)
		{
			checksumMode = value;
			SetVisible(true);
		}
	}

	public string GetDecodedText()
	{
		BarcodeGenerator self = this;
		return self.decodedText;
	}

	public void SetDecodedText(string value)
	{
		decodedText = value;
	}

	public string GetValue()
	{
		BarcodeGenerator self = this;
		return self.barcodeValue;
	}

	/// <summary>
	/// String inequality compares content, so passing the same text again leaves visible untouched.
	/// </summary>
	public void SetValue(string value)
	{
		if (barcodeValue != value)
		{
			barcodeValue = value;
			SetVisible(true);
		}
	}

	public System.Drawing.Color GetForeColor()
	{
		BarcodeGenerator self = this;
		return self.foreColor;
	}

	public void SetForeColor(System.Drawing.Color value)
	{
		foreColor = value;
	}

	public System.Drawing.Color GetBackColor()
	{
		BarcodeGenerator self = this;
		return self.backColor;
	}

	public void SetBackColor(System.Drawing.Color value)
	{
		backColor = value;
	}

	public System.Drawing.Color GetTextColor()
	{
		BarcodeGenerator self = this;
		return self.textColor;
	}

	public void SetTextColor(System.Drawing.Color value)
	{
		textColor = value;
	}

	public double GetLeftMargin()
	{
		BarcodeGenerator self = this;
		return self.leftMargin;
	}

	public void SetLeftMargin(double value)
	{
		leftMargin = value;
	}

	public double GetXDimension()
	{
		BarcodeGenerator self = this;
		return self.xDimension;
	}

	public void SetXDimension(double value)
	{
		if (xDimension != value)
		{
			xDimension = value;
			SetVisible(true);
		}
	}

	public double GetHeight()
	{
		BarcodeGenerator self = this;
		return self.height;
	}

	public void SetHeight(double value)
	{
		if (height != value)
		{
			height = value;
			SetVisible(true);
		}
	}

	public double GetOffset()
	{
		BarcodeGenerator self = this;
		return self.offset;
	}

	public void SetOffset(double value)
	{
		if (offset != value)
		{
			offset = value;
			SetVisible(true);
		}
	}

	public bool GetShowText()
	{
		BarcodeGenerator self = this;
		return self.showText;
	}

	public void SetShowText(bool value)
	{
		showText = value;
	}

	public bool GetShowCheckDigit()
	{
		BarcodeGenerator self = this;
		return self.showCheckDigit;
	}

	public void SetShowCheckDigit(bool value)
	{
		showCheckDigit = value;
	}

	public bool GetTransparent()
	{
		BarcodeGenerator self = this;
		return self.transparent;
	}

	public void SetTransparent(bool value)
	{
		transparent = value;
	}

	public bool GetItalic()
	{
		BarcodeGenerator self = this;
		return self.italic;
	}

	public void SetItalic(bool value)
	{
		italic = value;
	}

	public string GetFontName()
	{
		BarcodeGenerator self = this;
		return self.fontName;
	}

	public void SetFontName(string value)
	{
		fontName = value;
	}

	public Neodynamic.ReportingServices.Rotate GetRotation()
	{
		BarcodeGenerator self = this;
		return self.rotation;
	}

	public void SetRotation(Neodynamic.ReportingServices.Rotate value)
	{
		rotation = value;
	}

	public double GetClearArea()
	{
		BarcodeGenerator self = this;
		return self.clearArea;
	}

	/// <summary>
	/// Sets visible on every call, without comparing values.
	/// </summary>
	public void SetClearArea(double value)
	{
		clearArea = value;
		SetVisible(true);
	}

	public bool GetBordered()
	{
		BarcodeGenerator self = this;
		return self.bordered;
	}

	public void SetBordered(bool value)
	{
		bordered = value;
	}

	public Neodynamic.ReportingServices.Alignment GetTextAlignment()
	{
		BarcodeGenerator self = this;
		return self.textAlignment;
	}

	/// <summary>
	/// When the new text alignment equals the label alignment, SwapAlignment first moves the label
	/// to the mirrored side. For example, with the label at BelowLeft, setting the text to
	/// BelowLeft moves the label to AboveLeft.
	/// </summary>
	public void SetTextAlignment(Neodynamic.ReportingServices.Alignment value)
	{
		if (value.Equals(labelAlignment))
		{
			SwapAlignment(value, "Code");
		}
		textAlignment = value;
	}

	public Neodynamic.ReportingServices.Alignment GetLabelAlignment()
	{
		BarcodeGenerator self = this;
		return self.labelAlignment;
	}

	/// <summary>
	/// Mirror of SetTextAlignment. With the text at AboveCenter, setting the label to AboveCenter
	/// moves the text to BelowCenter.
	/// </summary>
	public void SetLabelAlignment(Neodynamic.ReportingServices.Alignment value)
	{
		if (value.Equals(textAlignment))
		{
			SwapAlignment(value, "Text");
		}
		labelAlignment = value;
	}

	public double GetPadding()
	{
		BarcodeGenerator self = this;
		return self.padding;
	}

	public void SetPadding(double value)
	{
		padding = value;
	}

	public System.Drawing.Color GetBorderColor()
	{
		BarcodeGenerator self = this;
		return self.borderColor;
	}

	public void SetBorderColor(System.Drawing.Color value)
	{
		borderColor = value;
	}

	public bool GetShowBorder()
	{
		BarcodeGenerator self = this;
		return self.showBorder;
	}

	public void SetShowBorder(bool value)
	{
		if (showBorder != value)
		{
			showBorder = value;
			SetVisible(true);
		}
	}

	public double GetSpacing()
	{
		BarcodeGenerator self = this;
		return self.spacing;
	}

	public void SetSpacing(double value)
	{
		spacing = value;
	}

	public double GetLeftPadding()
	{
		BarcodeGenerator self = this;
		return self.leftPadding;
	}

	public void SetLeftPadding(double value)
	{
		leftPadding = value;
	}

	public double GetTopPadding()
	{
		BarcodeGenerator self = this;
		return self.topPadding;
	}

	public void SetTopPadding(double value)
	{
		topPadding = value;
	}

	public double GetRightPadding()
	{
		BarcodeGenerator self = this;
		return self.rightPadding;
	}

	public void SetRightPadding(double value)
	{
		rightPadding = value;
	}

	public double GetBottomPadding()
	{
		BarcodeGenerator self = this;
		return self.bottomPadding;
	}

	public void SetBottomPadding(double value)
	{
		if (bottomPadding != value)
		{
			bottomPadding = value;
			SetVisible(true);
		}
	}

	public double GetGap()
	{
		BarcodeGenerator self = this;
		return self.gap;
	}

	public void SetGap(double value)
	{
		if (gap != value)
		{
			gap = value;
			SetVisible(true);
		}
	}

	public bool GetTextBelow()
	{
		BarcodeGenerator self = this;
		return self.textBelow;
	}

	/// <summary>
	/// Turning it on goes through SetLabelAlignment, so text already at BelowCenter moves to
	/// AboveCenter. Turning it off leaves both alignments as they are.
	/// </summary>
	public void SetTextBelow(bool value)
	{
		if (textBelow != value)
		{
			textBelow = value;
			if (value)
			{
				SetLabelAlignment(Neodynamic.ReportingServices.Alignment.BelowCenter);
			}
			SetVisible(true);
		}
	}

	public double GetThickness()
	{
		BarcodeGenerator self = this;
		return self.thickness;
	}

	public void SetThickness(double value)
	{
		if (thickness != value)
		{
			thickness = value;
			SetVisible(true);
		}
	}

	public bool GetShadow()
	{
		BarcodeGenerator self = this;
		return self.shadow;
	}

	public void SetShadow(bool value)
	{
		shadow = value;
	}

	public bool GetOutline()
	{
		BarcodeGenerator self = this;
		return self.outline;
	}

	public void SetOutline(bool value)
	{
		if (outline != value)
		{
			outline = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.BearerBarStyle GetBearerBar()
	{
		BarcodeGenerator self = this;
		return self.bearerBar;
	}

	public void SetBearerBar(Neodynamic.ReportingServices.BearerBarStyle value)
	{
		if (bearerBar != value)
		{
			bearerBar = value;
			SetVisible(true);
		}
	}

	public double GetBearerBarWidth()
	{
		BarcodeGenerator self = this;
		return self.bearerBarWidth;
	}

	/// <summary>
	/// BuildSymbology calls this with 0.0 for the composite GS1-128 variants, which also sets
	/// visible when the width was non-zero.
	/// </summary>
	public void SetBearerBarWidth(double value)
	{
		if (bearerBarWidth != value)
		{
			bearerBarWidth = value;
			SetVisible(true);
		}
	}

	public bool GetShowHumanReadable()
	{
		BarcodeGenerator self = this;
		return self.showHumanReadable;
	}

	public void SetShowHumanReadable(bool value)
	{
		showHumanReadable = value;
	}

	public Neodynamic.ReportingServices.CodabarStartStopChar GetCodabarStart()
	{
		BarcodeGenerator self = this;
		return self.codabarStart;
	}

	public void SetCodabarStart(Neodynamic.ReportingServices.CodabarStartStopChar value)
	{
		if (codabarStart != value)
		{
			codabarStart = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.CodabarStartStopChar GetCodabarStop()
	{
		BarcodeGenerator self = this;
		return self.codabarStop;
	}

	public void SetCodabarStop(Neodynamic.ReportingServices.CodabarStartStopChar value)
	{
		if (codabarStop != value)
		{
			codabarStop = value;
			SetVisible(true);
		}
	}

	public bool GetAddChecksum()
	{
		BarcodeGenerator self = this;
		return self.addChecksum;
	}

	public void SetAddChecksum(bool value)
	{
		if (addChecksum != value)
		{
			addChecksum = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Code128 GetCode128Variant()
	{
		BarcodeGenerator self = this;
		return self.code128Variant;
	}

	public void SetCode128Variant(Neodynamic.ReportingServices.Code128 value)
	{
		if (code128Variant != value)
		{
			code128Variant = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Symbology GetBarcodeType()
	{
		BarcodeGenerator self = this;
		return self.barcodeType;
	}

	public void SetBarcodeType(Neodynamic.ReportingServices.Symbology value)
	{
		if (barcodeType != value)
		{
			barcodeType = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Code16k GetCode16kVariant()
	{
		BarcodeGenerator self = this;
		return self.code16kVariant;
	}

	public void SetCode16kVariant(Neodynamic.ReportingServices.Code16k value)
	{
		if (code16kVariant != value)
		{
			code16kVariant = value;
			SetVisible(true);
		}
	}

	public bool GetUseChecksum()
	{
		BarcodeGenerator self = this;
		return self.useChecksum;
	}

	public void SetUseChecksum(bool value)
	{
		if (useChecksum != value)
		{
			useChecksum = value;
			SetVisible(true);
		}
	}

	public double GetDataMatrixQuiet()
	{
		BarcodeGenerator self = this;
		return self.dataMatrixQuiet;
	}

	public void SetDataMatrixQuiet(double value)
	{
		if (dataMatrixQuiet != value)
		{
			dataMatrixQuiet = value;
			SetVisible(true);
		}
	}

	public double GetDataMatrixSize()
	{
		BarcodeGenerator self = this;
		return self.dataMatrixSize;
	}

	public void SetDataMatrixSize(double value)
	{
		if (dataMatrixSize != value)
		{
			dataMatrixSize = value;
			SetVisible(true);
		}
	}

	public double GetQuietZone()
	{
		BarcodeGenerator self = this;
		return self.quietZone;
	}

	public void SetQuietZone(double value)
	{
		if (quietZone != value)
		{
			quietZone = value;
			SetVisible(true);
		}
	}

	public bool GetGuardBars()
	{
		BarcodeGenerator self = this;
		return self.guardBars;
	}

	public void SetGuardBars(bool value)
	{
		if (guardBars != value)
		{
			guardBars = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.DataMatrixFormat GetDmFormat()
	{
		BarcodeGenerator self = this;
		return self.dmFormat;
	}

	public void SetDmFormat(Neodynamic.ReportingServices.DataMatrixFormat value)
	{
		if (dmFormat != value)
		{
			dmFormat = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.DataMatrixEncoding GetDmEncoding()
	{
		BarcodeGenerator self = this;
		return self.dmEncoding;
	}

	public void SetDmEncoding(Neodynamic.ReportingServices.DataMatrixEncoding value)
	{
		if (dmEncoding != value)
		{
			dmEncoding = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Supplement GetSupplemental()
	{
		BarcodeGenerator self = this;
		return self.supplemental;
	}

	public void SetSupplemental(Neodynamic.ReportingServices.Supplement value)
	{
		if (supplemental != value)
		{
			supplemental = value;
			SetVisible(true);
		}
	}

	public double GetSupplementGap()
	{
		BarcodeGenerator self = this;
		return self.supplementGap;
	}

	public void SetSupplementGap(double value)
	{
		if (supplementGap != value)
		{
			supplementGap = value;
			SetVisible(true);
		}
	}

	public double GetSupplementHeight()
	{
		BarcodeGenerator self = this;
		return self.supplementHeight;
	}

	public void SetSupplementHeight(double value)
	{
		if (supplementHeight != value)
		{
			supplementHeight = value;
			SetVisible(true);
		}
	}

	public string GetSupplementText()
	{
		BarcodeGenerator self = this;
		return self.supplementText;
	}

	public void SetSupplementText(string value)
	{
		if (supplementText != value)
		{
			supplementText = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.UpcE GetUpcEVariant()
	{
		BarcodeGenerator self = this;
		return self.upcEVariant;
	}

	public void SetUpcEVariant(Neodynamic.ReportingServices.UpcE value)
	{
		if (upcEVariant != value)
		{
			upcEVariant = value;
			SetVisible(true);
		}
	}

	public int GetPdfRows()
	{
		BarcodeGenerator self = this;
		return self.pdfRows;
	}

	public void SetPdfRows(int value)
	{
		if (pdfRows != value)
		{
			pdfRows = value;
			SetVisible(true);
		}
	}

	public int GetPdfColumns()
	{
		BarcodeGenerator self = this;
		return self.pdfColumns;
	}

	public void SetPdfColumns(int value)
	{
		if (pdfColumns != value)
		{
			pdfColumns = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Pdf417ErrorCorrection GetPdfErrorCorrection()
	{
		BarcodeGenerator self = this;
		return self.pdfErrorCorrection;
	}

	public void SetPdfErrorCorrection(Neodynamic.ReportingServices.Pdf417ErrorCorrection value)
	{
		if (pdfErrorCorrection != value)
		{
			pdfErrorCorrection = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Pdf417CompactionType GetPdfCompaction()
	{
		BarcodeGenerator self = this;
		return self.pdfCompaction;
	}

	public void SetPdfCompaction(Neodynamic.ReportingServices.Pdf417CompactionType value)
	{
		if (pdfCompaction != value)
		{
			pdfCompaction = value;
			SetVisible(true);
		}
	}

	public bool GetPdfCompact()
	{
		BarcodeGenerator self = this;
		return self.pdfCompact;
	}

	public void SetPdfCompact(bool value)
	{
		if (pdfCompact != value)
		{
			pdfCompact = value;
			SetVisible(true);
		}
	}

	public double GetBarWidthA()
	{
		BarcodeGenerator self = this;
		return self.barWidthA;
	}

	public void SetBarWidthA(double value)
	{
		if (barWidthA != value)
		{
			barWidthA = value;
			SetVisible(true);
		}
	}

	public double GetBarWidthB()
	{
		BarcodeGenerator self = this;
		return self.barWidthB;
	}

	public void SetBarWidthB(double value)
	{
		if (barWidthB != value)
		{
			barWidthB = value;
			SetVisible(true);
		}
	}

	public double GetBarWidthC()
	{
		BarcodeGenerator self = this;
		return self.barWidthC;
	}

	public void SetBarWidthC(double value)
	{
		if (barWidthC != value)
		{
			barWidthC = value;
			SetVisible(true);
		}
	}

	public bool GetShortened()
	{
		BarcodeGenerator self = this;
		return self.shortened;
	}

	public void SetShortened(bool value)
	{
		if (shortened != value)
		{
			shortened = value;
			SetVisible(true);
		}
	}

	public bool GetCompact()
	{
		BarcodeGenerator self = this;
		return self.compact;
	}

	/// <summary>
	/// Compares before storing, like its neighbours, but never sets visible.
	/// </summary>
	public void SetCompact(bool value)
	{
		if (compact != value)
		{
			compact = value;
		}
	}

	public Neodynamic.ReportingServices.QRCodeEncoding GetQrEncoding()
	{
		BarcodeGenerator self = this;
		return self.qrEncoding;
	}

	public void SetQrEncoding(Neodynamic.ReportingServices.QRCodeEncoding value)
	{
		if (qrEncoding != value)
		{
			qrEncoding = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.QRCodeErrorCorrectionLevel GetQrErrorCorrection()
	{
		BarcodeGenerator self = this;
		return self.qrErrorCorrection;
	}

	public void SetQrErrorCorrection(Neodynamic.ReportingServices.QRCodeErrorCorrectionLevel value)
	{
		if (qrErrorCorrection != value)
		{
			qrErrorCorrection = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.QRCodeVersion GetQrVersion()
	{
		BarcodeGenerator self = this;
		return self.qrVersion;
	}

	public void SetQrVersion(Neodynamic.ReportingServices.QRCodeVersion value)
	{
		if (qrVersion != value)
		{
			qrVersion = value;
			SetVisible(true);
		}
	}

	public string GetQrCharset()
	{
		BarcodeGenerator self = this;
		return self.qrCharset;
	}

	public void SetQrCharset(string value)
	{
		if (qrCharset != value)
		{
			qrCharset = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.FIM GetFimType()
	{
		BarcodeGenerator self = this;
		return self.fimType;
	}

	public void SetFimType(Neodynamic.ReportingServices.FIM value)
	{
		if (fimType != value)
		{
			fimType = value;
			SetVisible(true);
		}
	}

	public int GetHorizontalBarsCount()
	{
		BarcodeGenerator self = this;
		return self.horizontalBarsCount;
	}

	public void SetHorizontalBarsCount(int value)
	{
		if (horizontalBarsCount != value)
		{
			horizontalBarsCount = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.TelepenEncoding GetTelepenMode()
	{
		BarcodeGenerator self = this;
		return self.telepenMode;
	}

	public void SetTelepenMode(Neodynamic.ReportingServices.TelepenEncoding value)
	{
		if (telepenMode != value)
		{
			telepenMode = value;
			SetVisible(true);
		}
	}

	public double GetFirstGap()
	{
		BarcodeGenerator self = this;
		return self.firstGap;
	}

	public void SetFirstGap(double value)
	{
		if (firstGap != value)
		{
			firstGap = value;
			SetVisible(true);
		}
	}

	public double GetSecondGap()
	{
		BarcodeGenerator self = this;
		return self.secondGap;
	}

	public void SetSecondGap(double value)
	{
		if (secondGap != value)
		{
			secondGap = value;
			SetVisible(true);
		}
	}

	public double GetThirdGap()
	{
		BarcodeGenerator self = this;
		return self.thirdGap;
	}

	public void SetThirdGap(double value)
	{
		if (thirdGap != value)
		{
			thirdGap = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.AztecCodeFormat GetAztecFormat()
	{
		BarcodeGenerator self = this;
		return self.aztecFormat;
	}

	public void SetAztecFormat(Neodynamic.ReportingServices.AztecCodeFormat value)
	{
		if (aztecFormat != value)
		{
			aztecFormat = value;
			SetVisible(true);
		}
	}

	public int GetAztecLayers()
	{
		BarcodeGenerator self = this;
		return self.aztecLayers;
	}

	public void SetAztecLayers(int value)
	{
		if (aztecLayers != value)
		{
			aztecLayers = value;
			SetVisible(true);
		}
	}

	public int GetAztecCorrection()
	{
		BarcodeGenerator self = this;
		return self.aztecCorrection;
	}

	public void SetAztecCorrection(int value)
	{
		if (aztecCorrection != value)
		{
			aztecCorrection = value;
			SetVisible(true);
		}
	}

	public int GetMacroFileId()
	{
		BarcodeGenerator self = this;
		return self.macroFileId;
	}

	public void SetMacroFileId(int value)
	{
		if (macroFileId != value)
		{
			macroFileId = value;
			SetVisible(true);
		}
	}

	public int GetMacroSegmentIndex()
	{
		BarcodeGenerator self = this;
		return self.macroSegmentIndex;
	}

	public void SetMacroSegmentIndex(int value)
	{
		if (macroSegmentIndex != value)
		{
			macroSegmentIndex = value;
			SetVisible(true);
		}
	}

	public string GetMacroFileName()
	{
		BarcodeGenerator self = this;
		return self.macroFileName;
	}

	public void SetMacroFileName(string value)
	{
		if (macroFileName != value)
		{
			macroFileName = value;
			SetVisible(true);
		}
	}

	public double GetPdf417Ratio()
	{
		BarcodeGenerator self = this;
		return self.pdf417Ratio;
	}

	public void SetPdf417Ratio(double value)
	{
		if (pdf417Ratio != value)
		{
			pdf417Ratio = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.MicroPdf417Version GetMicroPdfVersion()
	{
		BarcodeGenerator self = this;
		return self.microPdfVersion;
	}

	public void SetMicroPdfVersion(Neodynamic.ReportingServices.MicroPdf417Version value)
	{
		if (microPdfVersion != value)
		{
			microPdfVersion = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Isbt128DataStructure GetIsbtStructure()
	{
		BarcodeGenerator self = this;
		return self.isbtStructure;
	}

	public void SetIsbtStructure(Neodynamic.ReportingServices.Isbt128DataStructure value)
	{
		if (isbtStructure != value)
		{
			isbtStructure = value;
			SetVisible(true);
		}
	}

	public bool GetHibcMode()
	{
		BarcodeGenerator self = this;
		return self.hibcMode;
	}

	public void SetHibcMode(bool value)
	{
		if (hibcMode != value)
		{
			hibcMode = value;
			SetVisible(true);
		}
	}

	public System.Drawing.Color GetCachedColor()
	{
		BarcodeGenerator self = this;
		return self.cachedColor;
	}

	public void SetCachedColor(System.Drawing.Color value)
	{
		cachedColor = value;
	}

	public bool GetPreview()
	{
		BarcodeGenerator self = this;
		return self.preview;
	}

	public void SetPreview(bool value)
	{
		preview = value;
	}

	public bool GetFlattened()
	{
		BarcodeGenerator self = this;
		return self.flattened;
	}

	public void SetFlattened(bool value)
	{
		flattened = value;
	}

	public bool GetReady()
	{
		BarcodeGenerator self = this;
		return self.ready;
	}

	public void SetReady(bool value)
	{
		ready = value;
	}

	public bool GetRendered()
	{
		BarcodeGenerator self = this;
		return self.rendered;
	}

	public void SetRendered(bool value)
	{
		rendered = value;
	}

	public string GetEncodedData()
	{
		BarcodeGenerator self = this;
		return self.encodedData;
	}

	public void SetEncodedData(string value)
	{
		encodedData = value;
	}

	public double GetMinimumWidth()
	{
		BarcodeGenerator self = this;
		return self.minimumWidth;
	}

	public void SetMinimumWidth(double value)
	{
		minimumWidth = value;
	}

	public string GetEncodedDisplay()
	{
		BarcodeGenerator self = this;
		return self.encodedDisplay;
	}

	public void SetEncodedDisplay(string value)
	{
		encodedDisplay = value;
	}

	public int GetMaxiCodeSize()
	{
		BarcodeGenerator self = this;
		return self.maxiCodeSize;
	}

	/// <summary>
	/// Only even values from 2 to 22 are kept. Anything else, such as 7 or 24, is stored as 4. The
	/// change check compares the raw argument, so passing 7 while 4 is stored still sets visible.
	/// </summary>
	public void SetMaxiCodeSize(int value)
	{
		if (maxiCodeSize != value)
		{
			if (value >= 2 && value <= 22 && value % 2 == 0)
			{
				maxiCodeSize = value;
			}
			else
			{
				maxiCodeSize = 4;
			}
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.MaxiCodeModes GetMaxiMode()
	{
		BarcodeGenerator self = this;
		return self.maxiMode;
	}

	public void SetMaxiMode(Neodynamic.ReportingServices.MaxiCodeModes value)
	{
		if (maxiMode != value)
		{
			maxiMode = value;
			SetVisible(true);
		}
	}

	public bool GetMaxiCodeFullSymbol()
	{
		BarcodeGenerator self = this;
		return self.maxiCodeFullSymbol;
	}

	public void SetMaxiCodeFullSymbol(bool value)
	{
		if (maxiCodeFullSymbol != value)
		{
			maxiCodeFullSymbol = value;
			SetVisible(true);
		}
	}

	public int GetMaxiCodeSecurity()
	{
		BarcodeGenerator self = this;
		return self.maxiCodeSecurity;
	}

	public void SetMaxiCodeSecurity(int value)
	{
		if (maxiCodeSecurity != value)
		{
			maxiCodeSecurity = value;
			SetVisible(true);
		}
	}

	public int GetMaxiCodeStructure()
	{
		BarcodeGenerator self = this;
		return self.maxiCodeStructure;
	}

	public void SetMaxiCodeStructure(int value)
	{
		if (maxiCodeStructure != value)
		{
			maxiCodeStructure = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.MicroQRCodeVersion GetMicroQrVersion()
	{
		BarcodeGenerator self = this;
		return self.microQrVersion;
	}

	public void SetMicroQrVersion(Neodynamic.ReportingServices.MicroQRCodeVersion value)
	{
		if (microQrVersion != value)
		{
			microQrVersion = value;
			SetVisible(true);
		}
	}

	public string GetPdf417Segment()
	{
		BarcodeGenerator self = this;
		return self.pdf417Segment;
	}

	public void SetPdf417Segment(string value)
	{
		if (pdf417Segment != value)
		{
			pdf417Segment = value;
			SetVisible(true);
		}
	}

	public int GetDataMatrixColumns()
	{
		BarcodeGenerator self = this;
		return self.dataMatrixColumns;
	}

	public void SetDataMatrixColumns(int value)
	{
		if (dataMatrixColumns != value)
		{
			dataMatrixColumns = value;
			SetVisible(true);
		}
	}

	public int GetDataMatrixRows()
	{
		BarcodeGenerator self = this;
		return self.dataMatrixRows;
	}

	public void SetDataMatrixRows(int value)
	{
		if (dataMatrixRows != value)
		{
			dataMatrixRows = value;
			SetVisible(true);
		}
	}

	public string GetDataMatrixRegion()
	{
		BarcodeGenerator self = this;
		return self.dataMatrixRegion;
	}

	public void SetDataMatrixRegion(string value)
	{
		if (dataMatrixRegion != value)
		{
			dataMatrixRegion = value;
			SetVisible(true);
		}
	}

	public string GetCharacterWidths()
	{
		BarcodeGenerator self = this;
		return self.characterWidths;
	}

	public void SetCharacterWidths(string value)
	{
		if (characterWidths != value)
		{
			characterWidths = value;
			SetVisible(true);
		}
	}

	public double GetClearBand()
	{
		BarcodeGenerator self = this;
		return self.clearBand;
	}

	public void SetClearBand(double value)
	{
		if (clearBand != value)
		{
			clearBand = value;
			SetVisible(true);
		}
	}

	public string GetSpacingList()
	{
		BarcodeGenerator self = this;
		return self.spacingList;
	}

	public void SetSpacingList(string value)
	{
		if (spacingList != value)
		{
			spacingList = value;
			SetVisible(true);
		}
	}

	public bool GetHasLinearCheck()
	{
		BarcodeGenerator self = this;
		return self.hasLinearCheck;
	}

	public void SetHasLinearCheck(bool value)
	{
		if (hasLinearCheck != value)
		{
			hasLinearCheck = value;
			SetVisible(true);
		}
	}

	public bool GetAztecCompact()
	{
		BarcodeGenerator self = this;
		return self.aztecCompact;
	}

	public void SetAztecCompact(bool value)
	{
		if (aztecCompact != value)
		{
			aztecCompact = value;
			SetVisible(true);
		}
	}

	public string GetMacroFileExtension()
	{
		BarcodeGenerator self = this;
		return self.macroFileExtension;
	}

	public void SetMacroFileExtension(string value)
	{
		if (macroFileExtension != value)
		{
			macroFileExtension = value;
			SetVisible(true);
		}
	}

	public System.Drawing.Text.TextRenderingHint GetTextHint()
	{
		BarcodeGenerator self = this;
		return self.textHint;
	}

	public void SetTextHint(System.Drawing.Text.TextRenderingHint value)
	{
		textHint = value;
	}

	public bool GetDigitsFlag()
	{
		BarcodeGenerator self = this;
		return self.digitsFlag;
	}

	public void SetDigitsFlag(bool value)
	{
		digitsFlag = value;
	}

	public string GetDataFormat()
	{
		BarcodeGenerator self = this;
		return self.dataFormat;
	}

	public void SetDataFormat(string value)
	{
		dataFormat = value;
	}

	public string GetCaptionFormat()
	{
		BarcodeGenerator self = this;
		return self.captionFormat;
	}

	public void SetCaptionFormat(string value)
	{
		captionFormat = value;
	}

	public bool GetHibcFormat()
	{
		BarcodeGenerator self = this;
		return self.hibcFormat;
	}

	public void SetHibcFormat(bool value)
	{
		if (hibcFormat != value)
		{
			hibcFormat = value;
			SetVisible(true);
		}
	}

	public bool GetHanXinCompliant()
	{
		BarcodeGenerator self = this;
		return self.hanXinCompliant;
	}

	public void SetHanXinCompliant(bool value)
	{
		if (hanXinCompliant != value)
		{
			hanXinCompliant = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.HanXinCodeEncoding GetHanXinEncoding()
	{
		BarcodeGenerator self = this;
		return self.hanXinEncoding;
	}

	public void SetHanXinEncoding(Neodynamic.ReportingServices.HanXinCodeEncoding value)
	{
		if (hanXinEncoding != value)
		{
			hanXinEncoding = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.HanXinCodeErrorCorrectionLevel GetHanXinErrorLevel()
	{
		BarcodeGenerator self = this;
		return self.hanXinErrorLevel;
	}

	public void SetHanXinErrorLevel(Neodynamic.ReportingServices.HanXinCodeErrorCorrectionLevel value)
	{
		if (hanXinErrorLevel != value)
		{
			hanXinErrorLevel = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.HanXinCodeVersion GetHanXinVersion()
	{
		BarcodeGenerator self = this;
		return self.hanXinVersion;
	}

	public void SetHanXinVersion(Neodynamic.ReportingServices.HanXinCodeVersion value)
	{
		if (hanXinVersion != value)
		{
			hanXinVersion = value;
			SetVisible(true);
		}
	}

	public string GetHanXinText()
	{
		BarcodeGenerator self = this;
		return self.hanXinText;
	}

	public void SetHanXinText(string value)
	{
		if (hanXinText != value)
		{
			hanXinText = value;
			SetVisible(true);
		}
	}

	public double GetHanXinSize()
	{
		BarcodeGenerator self = this;
		return self.hanXinSize;
	}

	public void SetHanXinSize(double value)
	{
		if (hanXinSize != value)
		{
			hanXinSize = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.ItfHmark GetItfStartMark()
	{
		BarcodeGenerator self = this;
		return self.itfStartMark;
	}

	public void SetItfStartMark(Neodynamic.ReportingServices.ItfHmark value)
	{
		if (itfStartMark != value)
		{
			itfStartMark = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.ItfHmark GetItfStopMark()
	{
		BarcodeGenerator self = this;
		return self.itfStopMark;
	}

	public void SetItfStopMark(Neodynamic.ReportingServices.ItfHmark value)
	{
		if (itfStopMark != value)
		{
			itfStopMark = value;
			SetVisible(true);
		}
	}

	public bool GetItfBearer()
	{
		BarcodeGenerator self = this;
		return self.itfBearer;
	}

	public void SetItfBearer(bool value)
	{
		itfBearer = value;
	}

	public System.Collections.Hashtable GetExtraParameters()
	{
		BarcodeGenerator self = this;
		return self.extraParameters;
	}

	public void SetExtraParameters(System.Collections.Hashtable value)
	{
		extraParameters = value;
	}

	public string GetAdditionalData()
	{
		BarcodeGenerator self = this;
		return self.additionalData;
	}

	public void SetAdditionalData(string value)
	{
		additionalData = value;
	}

	public string GetSecondaryData()
	{
		BarcodeGenerator self = this;
		return self.secondaryData;
	}

	public void SetSecondaryData(string value)
	{
		secondaryData = value;
	}

	public Neodynamic.ReportingServices.LogoPosition GetLogoPlacement()
	{
		BarcodeGenerator self = this;
		return self.logoPlacement;
	}

	public void SetLogoPlacement(Neodynamic.ReportingServices.LogoPosition value)
	{
		logoPlacement = value;
	}

	public int GetLogoWidth()
	{
		BarcodeGenerator self = this;
		return self.logoWidth;
	}

	public void SetLogoWidth(int value)
	{
		logoWidth = value;
	}

	public int GetLogoHeight()
	{
		BarcodeGenerator self = this;
		return self.logoHeight;
	}

	public void SetLogoHeight(int value)
	{
		logoHeight = value;
	}

	public bool GetShowLogo()
	{
		BarcodeGenerator self = this;
		return self.showLogo;
	}

	public void SetShowLogo(bool value)
	{
		if (showLogo != value)
		{
			showLogo = value;
			SetVisible(true);
		}
	}

	public bool GetShowAddOn()
	{
		BarcodeGenerator self = this;
		return self.showAddOn;
	}

	public void SetShowAddOn(bool value)
	{
		if (showAddOn != value)
		{
			showAddOn = value;
			SetVisible(true);
		}
	}

	public int GetDotColumns()
	{
		BarcodeGenerator self = this;
		return self.dotColumns;
	}

	public void SetDotColumns(int value)
	{
		if (dotColumns != value)
		{
			dotColumns = value;
			SetVisible(true);
		}
	}

	public int GetDotRows()
	{
		BarcodeGenerator self = this;
		return self.dotRows;
	}

	public void SetDotRows(int value)
	{
		if (dotRows != value)
		{
			dotRows = value;
			SetVisible(true);
		}
	}

	public bool GetDotInvert()
	{
		BarcodeGenerator self = this;
		return self.dotInvert;
	}

	public void SetDotInvert(bool value)
	{
		if (dotInvert != value)
		{
			dotInvert = value;
			SetVisible(true);
		}
	}

	public double GetDotWidth()
	{
		BarcodeGenerator self = this;
		return self.dotWidth;
	}

	public void SetDotWidth(double value)
	{
		if (dotWidth != value)
		{
			dotWidth = value;
			SetVisible(true);
		}
	}

	public string GetDotText()
	{
		BarcodeGenerator self = this;
		return self.dotText;
	}

	public void SetDotText(string value)
	{
		if (dotText != value)
		{
			dotText = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.DotCodeModuleShape GetDotShape()
	{
		BarcodeGenerator self = this;
		return self.dotShape;
	}

	public void SetDotShape(Neodynamic.ReportingServices.DotCodeModuleShape value)
	{
		if (dotShape != value)
		{
			dotShape = value;
			SetVisible(true);
		}
	}

	public double GetDotRatio()
	{
		BarcodeGenerator self = this;
		return self.dotRatio;
	}

	public void SetDotRatio(double value)
	{
		if (dotRatio != value)
		{
			dotRatio = value;
			SetVisible(true);
		}
	}

	public bool GetDotCheck()
	{
		BarcodeGenerator self = this;
		return self.dotCheck;
	}

	public void SetDotCheck(bool value)
	{
		if (dotCheck != value)
		{
			dotCheck = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Pharmacode2DTriggerMark GetPharmaTrigger()
	{
		BarcodeGenerator self = this;
		return self.pharmaTrigger;
	}

	public void SetPharmaTrigger(Neodynamic.ReportingServices.Pharmacode2DTriggerMark value)
	{
		if (pharmaTrigger != value)
		{
			pharmaTrigger = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.Pharmacode2DColorFields GetPharmaColors()
	{
		BarcodeGenerator self = this;
		return self.pharmaColors;
	}

	public void SetPharmaColors(Neodynamic.ReportingServices.Pharmacode2DColorFields value)
	{
		if (pharmaColors != value)
		{
			pharmaColors = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell0()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell0;
	}

	public void SetPharmaCell0(int value)
	{
		if (pharmaCell0 != value)
		{
			pharmaCell0 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell1()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell1;
	}

	public void SetPharmaCell1(int value)
	{
		if (pharmaCell1 != value)
		{
			pharmaCell1 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell2()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell2;
	}

	public void SetPharmaCell2(int value)
	{
		if (pharmaCell2 != value)
		{
			pharmaCell2 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell3()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell3;
	}

	public void SetPharmaCell3(int value)
	{
		if (pharmaCell3 != value)
		{
			pharmaCell3 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell4()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell4;
	}

	public void SetPharmaCell4(int value)
	{
		if (pharmaCell4 != value)
		{
			pharmaCell4 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell5()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell5;
	}

	public void SetPharmaCell5(int value)
	{
		if (pharmaCell5 != value)
		{
			pharmaCell5 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell6()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell6;
	}

	public void SetPharmaCell6(int value)
	{
		if (pharmaCell6 != value)
		{
			pharmaCell6 = value;
			SetVisible(true);
		}
	}

	public int GetPharmaCell7()
	{
		BarcodeGenerator self = this;
		return self.pharmaCell7;
	}

	public void SetPharmaCell7(int value)
	{
		if (pharmaCell7 != value)
		{
			pharmaCell7 = value;
			SetVisible(true);
		}
	}

	public int GetChannelPattern()
	{
		BarcodeGenerator self = this;
		return self.channelPattern;
	}

	public void SetChannelPattern(int value)
	{
		if (channelPattern != value)
		{
			channelPattern = value;
			SetVisible(true);
		}
	}

	public double GetJabHeight()
	{
		BarcodeGenerator self = this;
		return self.jabHeight;
	}

	public void SetJabHeight(double value)
	{
		if (jabHeight != value)
		{
			jabHeight = value;
			SetVisible(true);
		}
	}

	public int GetJabColumns()
	{
		BarcodeGenerator self = this;
		return self.jabColumns;
	}

	public void SetJabColumns(int value)
	{
		if (jabColumns != value)
		{
			jabColumns = value;
			SetVisible(true);
		}
	}

	public int GetJabRows()
	{
		BarcodeGenerator self = this;
		return self.jabRows;
	}

	public void SetJabRows(int value)
	{
		if (jabRows != value)
		{
			jabRows = value;
			SetVisible(true);
		}
	}

	public string GetJabStart()
	{
		BarcodeGenerator self = this;
		return self.jabStart;
	}

	public void SetJabStart(string value)
	{
		if (jabStart != value)
		{
			jabStart = value;
			SetVisible(true);
		}
	}

	public string GetJabEnd()
	{
		BarcodeGenerator self = this;
		return self.jabEnd;
	}

	public void SetJabEnd(string value)
	{
		if (jabEnd != value)
		{
			jabEnd = value;
			SetVisible(true);
		}
	}

	public string GetJabPalette()
	{
		BarcodeGenerator self = this;
		return self.jabPalette;
	}

	public void SetJabPalette(string value)
	{
		if (jabPalette != value)
		{
			jabPalette = value;
			SetVisible(true);
		}
	}

	public bool GetCode11Bit()
	{
		BarcodeGenerator self = this;
		return self.code11Bit;
	}

	public void SetCode11Bit(bool value)
	{
		code11Bit = value;
	}

	public double GetTlc39Height()
	{
		BarcodeGenerator self = this;
		return self.tlc39Height;
	}

	/// <summary>
	/// Sets visible on every call, and so does SetTlc39Gap.
	/// </summary>
	public void SetTlc39Height(double value)
	{
		tlc39Height = value;
		SetVisible(true);
	}

	public double GetTlc39Gap()
	{
		BarcodeGenerator self = this;
		return self.tlc39Gap;
	}

	public void SetTlc39Gap(double value)
	{
		tlc39Gap = value;
		SetVisible(true);
	}

	public Neodynamic.ReportingServices.RectMicroQRCodeVersion GetRectMicroVersion()
	{
		BarcodeGenerator self = this;
		return self.rectMicroVersion;
	}

	public void SetRectMicroVersion(Neodynamic.ReportingServices.RectMicroQRCodeVersion value)
	{
		if (rectMicroVersion != value)
		{
			rectMicroVersion = value;
			SetVisible(true);
		}
	}

	public double GetUltracodeDensity()
	{
		BarcodeGenerator self = this;
		return self.ultracodeDensity;
	}

	public void SetUltracodeDensity(double value)
	{
		if (ultracodeDensity != value)
		{
			ultracodeDensity = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.UltracodeErrorCorrection GetUltracodeEcc()
	{
		BarcodeGenerator self = this;
		return self.ultracodeEcc;
	}

	public void SetUltracodeEcc(Neodynamic.ReportingServices.UltracodeErrorCorrection value)
	{
		if (ultracodeEcc != value)
		{
			ultracodeEcc = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.QRCodeMask GetQrMask()
	{
		BarcodeGenerator self = this;
		return self.qrMask;
	}

	public void SetQrMask(Neodynamic.ReportingServices.QRCodeMask value)
	{
		if (qrMask != value)
		{
			qrMask = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.ArtModuleShape GetArtModule()
	{
		BarcodeGenerator self = this;
		return self.artModule;
	}

	public void SetArtModule(Neodynamic.ReportingServices.ArtModuleShape value)
	{
		if (artModule != value)
		{
			artModule = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.ArtFinderShape GetArtFinder()
	{
		BarcodeGenerator self = this;
		return self.artFinder;
	}

	public void SetArtFinder(Neodynamic.ReportingServices.ArtFinderShape value)
	{
		if (artFinder != value)
		{
			artFinder = value;
			SetVisible(true);
		}
	}

	public bool GetArtShaded()
	{
		BarcodeGenerator self = this;
		return self.artShaded;
	}

	public void SetArtShaded(bool value)
	{
		if (artShaded != value)
		{
			artShaded = value;
			SetVisible(true);
		}
	}

	public Neodynamic.ReportingServices.CodeEncoding GetEncoding()
	{
		BarcodeGenerator self = this;
		return self.encoding;
	}

	public void SetEncoding(Neodynamic.ReportingServices.CodeEncoding value)
	{
		if (encoding != value)
		{
			encoding = value;
			SetVisible(true);
		}
	}

	/// <summary>
	/// Maps each above or below alignment to the same horizontal position on the other side. A
	/// value that no case lists leaves the opposite at AboveCenter. The source argument decides
	/// which field keeps the given value: "Code" keeps the text alignment and moves the label, and
	/// any other string keeps the label and moves the text.
	/// </summary>
	private void SwapAlignment(Neodynamic.ReportingServices.Alignment alignment, string source)
	{
		Neodynamic.ReportingServices.Alignment opposite = Neodynamic.ReportingServices.Alignment.AboveCenter;
		Neodynamic.ReportingServices.Alignment current = alignment;
		switch (current)
		{
		default:
			break;
		case Neodynamic.ReportingServices.Alignment.AboveCenter:
			opposite = Neodynamic.ReportingServices.Alignment.BelowCenter;
			break;
		case Neodynamic.ReportingServices.Alignment.AboveLeft:
			opposite = Neodynamic.ReportingServices.Alignment.BelowLeft;
			break;
		case Neodynamic.ReportingServices.Alignment.AboveRight:
			opposite = Neodynamic.ReportingServices.Alignment.BelowRight;
			break;
		case Neodynamic.ReportingServices.Alignment.AboveJustify:
			opposite = Neodynamic.ReportingServices.Alignment.BelowJustify;
			break;
		case Neodynamic.ReportingServices.Alignment.BelowCenter:
			opposite = Neodynamic.ReportingServices.Alignment.AboveCenter;
			break;
		case Neodynamic.ReportingServices.Alignment.BelowLeft:
			opposite = Neodynamic.ReportingServices.Alignment.AboveLeft;
			break;
		case Neodynamic.ReportingServices.Alignment.BelowRight:
			opposite = Neodynamic.ReportingServices.Alignment.AboveRight;
			break;
		case Neodynamic.ReportingServices.Alignment.BelowJustify:
			opposite = Neodynamic.ReportingServices.Alignment.AboveJustify;
			break;
		}
		if (source == "Code")
		{
			labelAlignment = opposite;
			textAlignment = alignment;
		}
		else
		{
			textAlignment = opposite;
			labelAlignment = alignment;
		}
	}

	/// <summary>
	/// Weighs digits from the right. The rightmost digit, and every second one moving left, counts
	/// three times, the rest once, and the result brings the total up to a multiple of ten. For
	/// "12345" the digits 5, 3 and 1 give 27 and 4 and 2 give 6, a total of 33, so the result is 7.
	/// Null or empty input throws System.Exception, and a non-digit character throws from
	/// Convert.ToInt32.
	/// </summary>
	public static int ComputeGtinCheckDigit(string digits)
	{
		if (digits != null && digits.Length > 0)
		{
			int index = 0;
			int checkDigit = 0;
			int evenSum = 0;
			int oddSum = 0;
			bool odd = true;
			int total = 0;
			// Walking from the last character ties the weighting to the right end, so leading
			// zeros do not change the result.
			for (index = digits.Length - 1; index >= 0; index--)
			{
				if (odd)
				{
					oddSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					evenSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				odd = !odd;
			}
			total = oddSum * 3 + evenSum;
			// A remainder of zero stays zero. Any other remainder becomes ten minus itself, so the
			// result is always a digit from 0 to 9.
			checkDigit = total % 10;
			if (checkDigit != 0)
			{
				checkDigit = 10 - checkDigit;
			}
			return checkDigit;
		}
		throw new System.Exception();
	}

	/// <summary>
	/// Weighs digits from the left. The first, third and every other odd position count four times,
	/// the second, fourth and so on nine times, and the result is the complement of the total's
	/// last digit. For "12" the total is 1*4 + 2*9 = 22, so the result is 10 - 2 = 8. Null or empty
	/// input throws.
	/// </summary>
	public static int ComputeUpcWeightedCheckDigit(string digits)
	{
		if (digits != null && digits.Length > 0)
		{
			int index = 0;
			int checkDigit = 0;
			int firstSum = 0;
			int secondSum = 0;
			bool second = false;
			int total = 0;
			for (index = 0; index < digits.Length; index++)
			{
				if (second)
				{
					secondSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					firstSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				second = !second;
			}
			total = secondSum * 9 + firstSum * 4;
			checkDigit = total % 10;
			if (checkDigit != 0)
			{
				checkDigit = 10 - checkDigit;
			}
			return checkDigit;
		}
		throw new System.Exception();
	}

	/// <summary>
	/// Doubles the first character and every second one after it, counting from the left, and adds
	/// the other digits as they are. A doubled value above 9 contributes the sum of its two digits.
	/// For "5" the doubled 10 adds 1 + 0, a total of 1, so the result is 9. For "12" the total is 2
	/// + 2 = 4, so the result is 6. Null or empty input throws.
	/// </summary>
	public static int ComputeLuhnCheckDigit(string digits)
	{
		if (digits != null && digits.Length > 0)
		{
			int doubledSum = 0;
			int index = 0;
			int checkDigit = 0;
			int plainSum = 0;
			bool plain = false;
			int doubled = 0;
			int total = 0;
			doubled = 0;
			for (index = 0; index < digits.Length; index++)
			{
				if (plain)
				{
					plainSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					doubled = System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 2;
					if (doubled > 9)
					{
						// Splitting a product from 10 to 18 into its two digits, such as 14 into 1
						// and 4, gives the same sum as subtracting 9.
						doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
					}
					else
					{
						doubledSum += doubled;
					}
				}
				plain = !plain;
			}
			total = plainSum + doubledSum;
			checkDigit = total % 10;
			if (checkDigit != 0)
			{
				checkDigit = 10 - checkDigit;
			}
			return checkDigit;
		}
		throw new System.Exception();
	}

	/// <summary>
	/// Weighs from the left: digits at even indexes count once and those at odd indexes three
	/// times. For "400638133393" the once-weighted digits sum to 20 and the others to 23, a total
	/// of 69 + 20 = 89, so the result is 1. Because the weighting is tied to the left end, this
	/// agrees with ComputeGtinCheckDigit only for an even number of digits.
	/// </summary>
	public static int ComputeEan13CheckDigit(string digits)
	{
		if (digits != null && digits.Length > 0)
		{
			int index = 0;
			int checkDigit = 0;
			int oddSum = 0;
			int evenSum = 0;
			bool even = false;
			int total = 0;
			for (index = 0; index < digits.Length; index++)
			{
				if (even)
				{
					evenSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					oddSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				even = !even;
			}
			total = evenSum * 3 + oddSum;
			checkDigit = total % 10;
			if (checkDigit != 0)
			{
				checkDigit = 10 - checkDigit;
			}
			return checkDigit;
		}
		throw new System.Exception();
	}

	/// <summary>
	/// Adds digits at even indexes once and those at odd indexes eleven times, then sums the
	/// decimal digits of that total and keeps the last digit. For "12" the total is 1 + 2*11 = 23,
	/// whose digit sum is 5, so the result is 5. Unlike the other check-digit helpers, it takes no
	/// complement. Null or empty input throws.
	/// </summary>
	public static int ComputeDigitSumCheckDigit(string digits)
	{
		if (digits != null && digits.Length > 0)
		{
			int total = 0;
			int index = 0;
			int digitIndex = 0;
			int oddSum = 0;
			int evenSum = 0;
			bool even = false;
			total = 0;
			for (index = 0; index < digits.Length; index++)
			{
				if (even)
				{
					evenSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					oddSum += System.Convert.ToInt32(digits[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				}
				even = !even;
			}
			total = evenSum * 11 + oddSum;
			// The total is never negative, so its string holds only digit characters for the
			// second loop.
			string totalText = total.ToString();
			total = 0;
			for (digitIndex = 0; digitIndex < totalText.Length; digitIndex++)
			{
				total += int.Parse(totalText.Substring(digitIndex, 1));
			}
			return total % 10;
		}
		throw new System.Exception();
	}

	/// <summary>
	/// Thin wrapper over Regex.IsMatch. A null text or pattern throws ArgumentNullException instead
	/// of returning false. BuildSymbology uses it for its fixed-length numeric checks.
	/// </summary>
	public static bool MatchesPattern(string text, string pattern)
	{
		string input = text;
		string expression = pattern;
		return System.Text.RegularExpressions.Regex.IsMatch(input, expression);
	}

	/// <summary>
	/// True when the code starts with 45 or 49. A null code, or one shorter than two characters,
	/// throws inside the try and yields false. BuildSymbology uses this test for both the JAN-13
	/// and JAN-8 types.
	/// </summary>
	public static bool IsJan13Prefix(string code)
	{
		string prefix;
		bool result;
		try
		{
			string firstTwo = code.Substring(0, 2);
			prefix = firstTwo;
			bool matches = prefix == "45" || prefix == "49";
			result = matches;
		}
		catch
		{
			return false;
		}
		return result;
	}

	/// <summary>
	/// True only when the first two characters are 99. Null or too-short input yields false through
	/// the catch.
	/// </summary>
	public static bool IsEan99Prefix(string code)
	{
		string prefix;
		bool result;
		try
		{
			string firstTwo = code.Substring(0, 2);
			prefix = firstTwo;
			bool matches = prefix == "99";
			result = matches;
		}
		catch
		{
			return false;
		}
		return result;
	}

	/// <summary>
	/// Always produces seven characters. Null or empty input gives seven zeros. A code under six
	/// characters is left-padded with zeros, so "123" gives "0000123". A longer code keeps its
	/// first six characters behind one zero, so "1234567" gives "0123456".
	/// </summary>
	public static string PrepareEanVelocity(string code)
	{
		if (code == null || code.Length == 0)
		{
			return "0000000";
		}
		if (code.Length < 6)
		{
			return code.PadLeft(7, '0');
		}
		return "0" + code.Substring(0, 6);
	}

	/// <summary>
	/// Strips hyphens and spaces first. A ten-character result becomes 978 plus its first nine
	/// characters, dropping the old check character, so "0-306-40615-2" gives "978030640615". Any
	/// other length passes through cleaned, and null or empty gives an empty string.
	/// </summary>
	public static string ToIsbn13(string code)
	{
		if (code == null || code.Length == 0)
		{
			return "";
		}
		string cleaned = code.Replace("-", "").Replace(" ", "");
		if (cleaned.Length == 10)
		{
			return "978" + cleaned.Substring(0, 9);
		}
		return cleaned;
	}

	/// <summary>
	/// An eight-character ISSN becomes 977, its first seven characters, and 00, twelve characters
	/// in all. For example "0378-5955" gives "977037859500". Other lengths pass through cleaned.
	/// </summary>
	public static string ToIssn13(string code)
	{
		if (code == null || code.Length == 0)
		{
			return "";
		}
		string cleaned = code.Replace("-", "").Replace(" ", "");
		if (cleaned.Length == 8)
		{
			return "977" + cleaned.Substring(0, 7) + "00";
		}
		return cleaned;
	}

	/// <summary>
	/// A ten-character ISMN loses its first and last characters and gets the 9790 prefix, so
	/// "M230671187" gives "979023067118". Other lengths pass through cleaned.
	/// </summary>
	public static string ToIsmn13(string code)
	{
		if (code == null || code.Length == 0)
		{
			return "";
		}
		string cleaned = code.Replace("-", "").Replace(" ", "");
		if (cleaned.Length == 10)
		{
			return "9790" + cleaned.Substring(1, 8);
		}
		return cleaned;
	}

	/// <summary>
	/// After removing hyphens and spaces, accepts either ten characters or thirteen digits starting
	/// with 978. The ten-character form is checked with ComputeIsbnCheckDigit over the first nine
	/// characters, and the thirteen-digit form with UpcEanBarcode.ComputeCheckDigit over the first
	/// twelve. Each result is compared as one character with the last position. Null or empty input
	/// gives false.
	/// </summary>
	public static bool IsValidIsbn(string code)
	{
		if (code == null || code.Length == 0)
		{
			return false;
		}
		string cleaned = code.Replace("-", "").Replace(" ", "");
		bool valid = System.Text.RegularExpressions.Regex.IsMatch(cleaned, "(^\\d{9}[\\d|X]$)|(^978\\d{10}$)");
		if (valid)
		{
			if (cleaned.Length == 10)
			{
				// Converting through a string yields the check character itself, so an X only
				// matches when the input has an uppercase X.
				valid = System.Convert.ToChar(ComputeIsbnCheckDigit(cleaned.Substring(0, 9)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == cleaned[9];
			}
			else
			{
				valid = System.Convert.ToChar(UpcEanBarcode.ComputeCheckDigit(cleaned.Substring(0, 12)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == cleaned[12];
			}
		}
		return valid;
	}

	/// <summary>
	/// Weighs the nine digits from 10 down to 2 and returns the character that makes the weighted
	/// sum a multiple of 11, with X standing for ten. For "030640615" the sum is 130, 130 mod 11 is
	/// 9, and the result is '2'. Input that is null or not exactly nine characters throws
	/// ArgumentNullException.
	/// </summary>
	public static char ComputeIsbnCheckDigit(string digits)
	{
		char current = '\0';
		if (digits != null && digits.Length == 9)
		{
			int sum = 0;
			int position = 0;
			while (position < digits.Length)
			{
				int previous = sum;
				char digit = digits[position];
				current = digit;
				sum = previous + System.Convert.ToInt32(current.ToString(System.Globalization.CultureInfo.InvariantCulture)) * (10 - position);
				position++;
			}
			int remainder = sum % 11;
			// A remainder of 0 needs check value 0, and a remainder of 1 needs 10, written as X.
			// The remaining cases give 11 minus the remainder, from 2 to 9.
			if (remainder == 0)
			{
				return '0';
			}
			if (remainder == 1)
			{
				return 'X';
			}
			remainder = 11 - remainder;
			return System.Convert.ToChar(remainder.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		throw new System.ArgumentNullException();
	}

	/// <summary>
	/// After removing hyphens and spaces, requires seven digits and a final character. That
	/// character is compared with ComputeIssnCheckChar of the first seven digits.
	/// </summary>
	public static bool IsValidIssn(string code)
	{
		if (code == null || code.Length == 0)
		{
			return false;
		}
		string cleaned = code.Replace("-", "").Replace(" ", "");
		bool valid = System.Text.RegularExpressions.Regex.IsMatch(cleaned, "^\\d{7}[\\d|X]$");
		if (valid)
		{
			valid = System.Convert.ToChar(ComputeIssnCheckChar(cleaned.Substring(0, 7)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == cleaned[7];
		}
		return valid;
	}

	/// <summary>
	/// Same scheme as ComputeIsbnCheckDigit, with weights 8 down to 2 over seven digits. For
	/// "0378595" the sum is 160, 160 mod 11 is 6, and the result is '5'. Any input other than
	/// exactly seven characters throws ArgumentNullException.
	/// </summary>
	public static char ComputeIssnCheckChar(string digits)
	{
		char current = '\0';
		if (digits != null && digits.Length == 7)
		{
			int sum = 0;
			int position = 0;
			while (position < digits.Length)
			{
				int previous = sum;
				char digit = digits[position];
				current = digit;
				sum = previous + System.Convert.ToInt32(current.ToString(System.Globalization.CultureInfo.InvariantCulture)) * (8 - position);
				position++;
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
			return System.Convert.ToChar(remainder.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		throw new System.ArgumentNullException();
	}

	/// <summary>
	/// Requires an M followed by nine digits. The check digit is a GTIN check over 3 followed by
	/// the eight digits after the M, compared with the last digit. For "M230671187" the string
	/// 323067118 gives 7, which matches.
	/// </summary>
	public static bool IsValidIsmn(string code)
	{
		if (code == null || code.Length == 0)
		{
			return false;
		}
		string cleaned = code.Replace("-", "").Replace(" ", "");
		bool valid = System.Text.RegularExpressions.Regex.IsMatch(cleaned, "^M\\d{9}$");
		if (valid)
		{
			valid = System.Convert.ToChar(ComputeGtinCheckDigit("3" + cleaned.Substring(1, 8)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == cleaned[9];
		}
		return valid;
	}

	/// <summary>
	/// Turns the stored settings into a configured encoder and runs it. In order, it clears
	/// extraParameters, runs the license check, decodes and formats the value and caption, then
	/// picks and configures an encoder for barcodeType. It then applies the shared display
	/// settings, initializes the encoder, and reads its bars, result and cache back into this
	/// object. Several steps write into fields, such as barcodeValue, maxiMode and bearerBarWidth,
	/// so the next build starts from the changed values.
	/// </summary>
	public void BuildSymbology()
	{
		BarcodeEncoder encoder = default(BarcodeEncoder);
		Neodynamic.ReportingServices.Symbology symbology = default(Neodynamic.ReportingServices.Symbology);
		// Cleared first, so a build that throws leaves no cache from an earlier build.
		SetExtraParameters(null);
		try
		{
			BarcodeGenerator licenseOwner = this;
			bool skipPrecheck = SkipPrecheck;
			// The outcome goes to the public Succeeded field. A successful verification can also
			// overwrite decodedText, encodedData, cachedColor and minimumWidth before the
			// formatting below reads them.
			licenseOwner.CheckLicenseState(skipPrecheck, out Succeeded);
			// The decoded text replaces the stored value, so every later step, including
			// dataFormat, sees the decoded form. A failed decode leaves the value unchanged.
			if (GetEncoding() != Neodynamic.ReportingServices.CodeEncoding.None)
			{
				BarcodeGenerator valueOwner = this;
				string decodedValue = DecodeValue(GetValue(), GetEncoding());
				valueOwner.barcodeValue = decodedValue;
			}
			// Code39Barcode is the fallback for any symbology that no case in the switch lists.
			// Such a value still gets the shared steps after the switch.
			Code39Barcode defaultEncoder = new Code39Barcode();
			encoder = defaultEncoder;
			BarcodeGenerator spanOwner = this;
			// Recomputed at every build from the clear area alone. Only the Frame bearer-bar
			// branches below add to it.
			double span = UnitConversion.ToInches(GetUnit(), GetClearArea());
			spanOwner.BarcodeSpan = span;
			BarcodeGenerator textRowOwner = this;
			// Both layout flags start false on each build, and only specific cases below set them.
			bool hasTextRow = false;
			textRowOwner.HasTextRow = hasTextRow;
			BarcodeGenerator bearerOwner = this;
			bool hasBearerBar = false;
			bearerOwner.HasBearerBar = hasBearerBar;
			if (!string.IsNullOrEmpty(dataFormat))
			{
				BarcodeGenerator formatOwner = this;
				// The value is passed to string.Format as argument {0}. A format string with a
				// brace that does not match throws FormatException here. While the field still
				// holds the last result, a later build formats the original value again.
				if (barcodeValue != formattedValue) rawValue = barcodeValue;
				formattedValue = string.Format(dataFormat, rawValue);
				formatOwner.barcodeValue = formattedValue;
			}
			if (!string.IsNullOrEmpty(captionFormat))
			{
				BarcodeGenerator captionOwner = this;
				// The caption follows the same raw-versus-formatted scheme as the value above.
				if (decodedText != formattedText) rawText = decodedText;
				formattedText = string.Format(captionFormat, rawText);
				captionOwner.decodedText = formattedText;
			}
			// Read once into a local that reaches SetShowDigits after the switch.
			bool addChecksumForBuild = GetAddChecksum();
			Neodynamic.ReportingServices.Symbology selected = GetBarcodeType();
			symbology = selected;
			switch (symbology)
			{
			default:
				break;
			// Lengths go through UnitConversion.ToInches, while offset is passed as is because it
			// is a ratio. The pattern of X dimension to SetBarWidth and height to SetModuleWidth
			// recurs in most linear cases below.
			case Neodynamic.ReportingServices.Symbology.Codabar:
				encoder = new CodabarBarcode();
				CodabarBarcode codabar = (CodabarBarcode)encoder;
				codabar.SetStartChar(GetCodabarStart());
				codabar.SetStopChar(GetCodabarStop());
				codabar.SetIsReversed(GetShowBorder());
				codabar.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				codabar.SetWideRatio(GetOffset());
				codabar.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				codabar.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Code11:
				encoder = new CheckedDigitBarcode();
				encoder.SetIsReversed(GetShowBorder());
				((CheckedDigitBarcode)encoder).IncludeCheckDigit = GetCode11Bit();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			// Nine types share this case. Each special type swaps Code128Barcode for its own
			// encoder. Only the plain Code 128 and ISBT 128 branches set the reverse flag, and the
			// other special types leave it at the encoder's own value.
			case Neodynamic.ReportingServices.Symbology.Code128:
			case Neodynamic.ReportingServices.Symbology.SwissPostParcel:
			case Neodynamic.ReportingServices.Symbology.Isbt128:
			case Neodynamic.ReportingServices.Symbology.HibcLic128:
			case Neodynamic.ReportingServices.Symbology.HibcPas128:
			case Neodynamic.ReportingServices.Symbology.UspsPicCode128:
			case Neodynamic.ReportingServices.Symbology.AustraliaPostDomesticEParcelBarcode:
			case Neodynamic.ReportingServices.Symbology.DeutschePostBzl:
			case Neodynamic.ReportingServices.Symbology.DPDCode:
				encoder = new Code128Barcode();
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.SwissPostParcel)
				{
					encoder = new SsccBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsPicCode128)
				{
					encoder = new SerialNumberBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Isbt128)
				{
					encoder = new Isbt128Barcode();
					Isbt128Barcode isbt = (Isbt128Barcode)encoder;
					isbt.SetDataStructure(GetIsbtStructure());
					encoder.SetIsReversed(GetShowBorder());
					isbt.SetSymbology(GetCode128Variant());
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.HibcLic128)
				{
					encoder = new SupplementedBarcode();
					SupplementedBarcode hibcLic = (SupplementedBarcode)encoder;
					hibcLic.SetUseEscapedText(GetHibcMode());
					hibcLic.SetSymbology(GetCode128Variant());
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.HibcPas128)
				{
					encoder = new PostalBarcode();
					PostalBarcode hibcPas = (PostalBarcode)encoder;
					hibcPas.SetShowHumanText(GetHibcMode());
					hibcPas.SetSymbology(GetCode128Variant());
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.AustraliaPostDomesticEParcelBarcode)
				{
					encoder = new ArticleIdBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DeutschePostBzl)
				{
					encoder = new MailItemCode128();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DPDCode)
				{
					encoder = new DpdCodeBarcode();
					((DpdCodeBarcode)encoder).SetSymbology(GetCode128Variant());
				}
				else
				{
					encoder.SetIsReversed(GetShowBorder());
					((Code128Barcode)encoder).SetSymbology(GetCode128Variant());
				}
				// Bearer bars need a style other than None and a positive width. When they are
				// active, twice the bearer width is added to the X dimension, so once converted to
				// inches an X dimension of 0.01 with a bearer of 0.02 gives a bar width of 0.05.
				// The same block repeats in the other linear cases that support bearer bars.
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				// Only the Frame style grows BarcodeSpan, by one bearer width on top of the clear
				// area. The other styles leave the span at the clear area.
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Code16k:
				encoder = new Code16kBarcode();
				((Code16kBarcode)encoder).SetMode(GetCode16kVariant());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			// The two HIBC types use their own encoders, with extended mode always on and reverse
			// always off, and hibcMode as a type-specific switch. The VIN type keeps plain Code 39
			// with extended mode off.
			case Neodynamic.ReportingServices.Symbology.Code39:
			case Neodynamic.ReportingServices.Symbology.HibcLic39:
			case Neodynamic.ReportingServices.Symbology.HibcPas39:
			case Neodynamic.ReportingServices.Symbology.DanishPostal39:
			case Neodynamic.ReportingServices.Symbology.FrenchPostal39AR:
			case Neodynamic.ReportingServices.Symbology.VINCode39:
				encoder = new Code39Barcode();
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.HibcLic39)
				{
					encoder = new ShippingLabelBarcode();
					((ShippingLabelBarcode)encoder).SetAddCheckDigit(GetHibcMode());
					encoder.SetIsReversed(false);
					((ShippingLabelBarcode)encoder).SetExtendedMode(true);
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.HibcPas39)
				{
					encoder = new CarrierRouteBarcode();
					((CarrierRouteBarcode)encoder).SetShowText(GetHibcMode());
					encoder.SetIsReversed(false);
					((CarrierRouteBarcode)encoder).SetExtendedMode(true);
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DanishPostal39)
				{
					encoder = new SuffixedBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.FrenchPostal39AR)
				{
					encoder = new ChecksumSuffixBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.VINCode39)
				{
					// The VIN check runs before SetText. An invalid VIN throws before the encoder
					// is used. The add-checksum setting is then off for this build only.
					ValidateVin(GetValue());
					encoder.SetIsReversed(false);
					((Code39Barcode)encoder).SetExtendedMode(false);
					addChecksumForBuild = false;
				}
				else
				{
					encoder.SetIsReversed(GetShowBorder());
					((Code39Barcode)encoder).SetExtendedMode(GetUseChecksum());
				}
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				break;
			case Neodynamic.ReportingServices.Symbology.Code93:
				encoder = new Code93Barcode();
				// useChecksum selects the extended mode here as well.
				encoder.SetIsReversed(GetShowBorder());
				((Code93Barcode)encoder).SetExtended(GetUseChecksum());
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				break;
			// Three types share the Data Matrix encoder. The Semacode type forces Text encoding,
			// and only the VIN type validates the value before SetText.
			case Neodynamic.ReportingServices.Symbology.DataMatrix:
			case Neodynamic.ReportingServices.Symbology.Semacode:
			case Neodynamic.ReportingServices.Symbology.VINDataMatrix:
				encoder = new DataMatrixBarcode();
				DataMatrixBarcode dataMatrix = (DataMatrixBarcode)encoder;
				dataMatrix.SetEncoding((GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Semacode) ? Neodynamic.ReportingServices.DataMatrixEncoding.Text : GetDmEncoding());
				dataMatrix.SetFormat(GetDmFormat());
				dataMatrix.SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				dataMatrix.SetProcessTilde(GetGuardBars());
				dataMatrix.SetRows(GetDataMatrixRows());
				dataMatrix.SetColumns(GetDataMatrixColumns());
				dataMatrix.SetRegion(GetDataMatrixRegion());
				dataMatrix.SetMacroExtension(GetMacroFileExtension());
				dataMatrix.AllowRectangular = GetDotCheck();
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.VINDataMatrix)
				{
					ValidateVin(GetValue());
				}
				encoder.SetText(GetValue());
				break;
			// Eight types share the EAN-13 encoder. Supplement settings are applied before the
			// main text. JAN-13 and EAN-99 throw CODE_NOT_VALID on a wrong prefix before SetText.
			// The ISBN, ISSN and ISMN values go through ToIsbn13, ToIssn13 and ToIsmn13, which
			// shorten them to twelve characters when they have the older length.
			case Neodynamic.ReportingServices.Symbology.Ean13:
			case Neodynamic.ReportingServices.Symbology.Isbn:
			case Neodynamic.ReportingServices.Symbology.Jan13:
			case Neodynamic.ReportingServices.Symbology.Ean99:
			case Neodynamic.ReportingServices.Symbology.Issn:
			case Neodynamic.ReportingServices.Symbology.Ismn:
			case Neodynamic.ReportingServices.Symbology.Ean13CCA:
			case Neodynamic.ReportingServices.Symbology.Ean13CCB:
				encoder = new Ean13Barcode();
				encoder.SetIsReversed(GetShowBorder());
				((Ean13Barcode)encoder).set_Supplement(GetSupplemental());
				((Ean13Barcode)encoder).set_WideRatio(UnitConversion.ToInches(GetUnit(), GetSupplementHeight()));
				((Ean13Barcode)encoder).set_BarWidth(UnitConversion.ToInches(GetUnit(), GetSupplementGap()));
				((Ean13Barcode)encoder).set_Text(GetSupplementText());
				((Ean13Barcode)encoder).set_AddCheck(GetDigitsFlag());
				((Ean13Barcode)encoder).set_ShowCheck(GetShowAddOn());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				// A value shorter than two characters also fails here, because IsJan13Prefix
				// returns false for it.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Jan13 && !IsJan13Prefix(GetValue()))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ean99 && !IsEan99Prefix(GetValue()))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Isbn)
				{
					encoder.SetText(ToIsbn13(GetValue()));
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Issn)
				{
					encoder.SetText(ToIssn13(GetValue()));
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ismn)
				{
					encoder.SetText(ToIsmn13(GetValue()));
				}
				else
				{
					encoder.SetText(GetValue());
				}
				((Ean13Barcode)encoder).set_ShowText(GetCompact());
				// The CCA and CCB variants set AddOnType to 1 and 2. The plain types leave the
				// encoder's default.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ean13CCA)
				{
					((Ean13Barcode)encoder).AddOnType = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ean13CCB)
				{
					((Ean13Barcode)encoder).AddOnType = 2;
				}
				// HasTextRow is set only here and in the EAN-8, UPC-A and UPC-E cases.
				HasTextRow = true;
				break;
			// JAN-8 reuses the JAN-13 prefix test, so it also needs 45 or 49. The velocity type
			// passes its value through PrepareEanVelocity, which pads or cuts it to seven
			// characters.
			case Neodynamic.ReportingServices.Symbology.Ean8:
			case Neodynamic.ReportingServices.Symbology.EanVelocity:
			case Neodynamic.ReportingServices.Symbology.Jan8:
			case Neodynamic.ReportingServices.Symbology.Ean8CCA:
			case Neodynamic.ReportingServices.Symbology.Ean8CCB:
				encoder = new BarPatternBarcode();
				encoder.SetIsReversed(GetShowBorder());
				((BarPatternBarcode)encoder).set_Supplement(GetSupplemental());
				((BarPatternBarcode)encoder).set_WideRatio(UnitConversion.ToInches(GetUnit(), GetSupplementHeight()));
				((BarPatternBarcode)encoder).set_BarWidth(UnitConversion.ToInches(GetUnit(), GetSupplementGap()));
				((BarPatternBarcode)encoder).set_Text(GetSupplementText());
				((BarPatternBarcode)encoder).set_AddCheck(GetDigitsFlag());
				((BarPatternBarcode)encoder).set_ShowCheck(GetShowAddOn());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Jan8 && !IsJan13Prefix(GetValue()))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.EanVelocity)
				{
					encoder.SetText(PrepareEanVelocity(GetValue()));
				}
				else
				{
					encoder.SetText(GetValue());
				}
				((BarPatternBarcode)encoder).set_ShowText(GetCompact());
				// The CCA and CCB variants set RenderMode to 1 and 2. The plain types keep the
				// default.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ean8CCA)
				{
					((BarPatternBarcode)encoder).RenderMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ean8CCB)
				{
					((BarPatternBarcode)encoder).RenderMode = 2;
				}
				HasTextRow = true;
				break;
			case Neodynamic.ReportingServices.Symbology.Industrial2of5:
				encoder = new PostnetEncoder();
				// Industrial 2 of 5 follows showBorder for reversing and uses the shared
				// bearer-bar block.
				encoder.SetIsReversed(GetShowBorder());
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Matrix2of5:
				encoder = new PatternBarcode();
				encoder.SetIsReversed(GetShowBorder());
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				encoder.SetText(GetValue());
				break;
			// Nine types start from Interleaved2Of5Barcode, and several swap in their own encoder.
			// The checks are separate ifs rather than else-ifs, but each tests a different type,
			// so at most one replacement applies.
			case Neodynamic.ReportingServices.Symbology.Interleaved2of5:
			case Neodynamic.ReportingServices.Symbology.DeutschePostLeitcode:
			case Neodynamic.ReportingServices.Symbology.DeutschePostIdentcode:
			case Neodynamic.ReportingServices.Symbology.UspsTrayLabel:
			case Neodynamic.ReportingServices.Symbology.UspsSackLabel:
			case Neodynamic.ReportingServices.Symbology.Opc:
			case Neodynamic.ReportingServices.Symbology.Itf14:
			case Neodynamic.ReportingServices.Symbology.ItalianPost25:
			case Neodynamic.ReportingServices.Symbology.Dun14Itf:
				encoder = new Interleaved2Of5Barcode();
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DeutschePostIdentcode)
				{
					encoder = new GroupedDigitBarcode();
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DeutschePostLeitcode)
				{
					encoder = new DeutschePostLeitcodeBarcode();
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Itf14 || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Dun14Itf)
				{
					// Only the ITF-14 and DUN-14 ITF types read the start and stop mark settings.
					encoder = new Itf13Barcode();
					Itf13Barcode itf = (Itf13Barcode)encoder;
					itf.SetStartHmark(GetItfStartMark());
					itf.SetEndHmark(GetItfStopMark());
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Opc)
				{
					encoder = new PostalCodeBarcode();
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.ItalianPost25)
				{
					encoder = new ElevenDigitBarcode();
				}
				// The reverse flag is forced off for the sack and tray label types, and forced on
				// for the Identcode, Leitcode and ITF-14 types. The rest, including DUN-14 ITF,
				// follow showBorder.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsSackLabel || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsTrayLabel)
				{
					encoder.SetIsReversed(false);
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DeutschePostIdentcode || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.DeutschePostLeitcode || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Itf14)
				{
					encoder.SetIsReversed(true);
				}
				else
				{
					encoder.SetIsReversed(GetShowBorder());
				}
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				// The sack label must be exactly eight digits and the tray label exactly ten. Both
				// checks run before SetText, and a null value throws from Regex.IsMatch instead of
				// giving CODE_NOT_VALID.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsSackLabel && !MatchesPattern(GetValue(), "^\\d{8}$"))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsTrayLabel && !MatchesPattern(GetValue(), "^\\d{10}$"))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Msi:
				encoder = new MsiBarcode();
				encoder.SetIsReversed(GetShowBorder());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				((MsiBarcode)encoder).SetChecksum(GetChecksumMode());
				break;
			// Three types share the PDF417 encoder. The compact type forces truncation on after
			// pdfCompact has been applied. Only the macro type passes the segment count, segment
			// index and file id.
			case Neodynamic.ReportingServices.Symbology.Pdf417:
			case Neodynamic.ReportingServices.Symbology.CompactPdf417:
			case Neodynamic.ReportingServices.Symbology.MacroPdf417:
				encoder = new Pdf417Barcode();
				((Pdf417Barcode)encoder).SetCompactionType(GetPdfCompaction());
				((Pdf417Barcode)encoder).SetErrorCorrectionLevel(GetPdfErrorCorrection());
				((Pdf417Barcode)encoder).SetRows(GetPdfRows());
				((Pdf417Barcode)encoder).SetColumns(GetPdfColumns());
				((Pdf417Barcode)encoder).SetTruncated(GetPdfCompact());
				((Pdf417Barcode)encoder).SetEnableEscapeSequences(GetArtShaded());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.CompactPdf417)
				{
					((Pdf417Barcode)encoder).SetTruncated(true);
				}
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.MacroPdf417)
				{
					((Pdf417Barcode)encoder).SetSegmentCount(GetMacroSegmentIndex());
					((Pdf417Barcode)encoder).SetSegmentIndex(GetMacroFileId());
					((Pdf417Barcode)encoder).SetFileId(GetMacroFileName());
				}
				((Pdf417Barcode)encoder).SetAspectRatio(GetPdf417Ratio());
				((Pdf417Barcode)encoder).SetEncodingName(GetPdf417Segment());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			// Unlike the PDF417 case, this passes the macro segment settings unconditionally and
			// has no error-correction or row and column settings.
			case Neodynamic.ReportingServices.Symbology.MicroPdf417:
				encoder = new MicroPdf417Encoder();
				((MicroPdf417Encoder)encoder).SetVersion(GetMicroPdfVersion());
				((MicroPdf417Encoder)encoder).SetCompactionType(GetPdfCompaction());
				((MicroPdf417Encoder)encoder).SetSegmentCount(GetMacroSegmentIndex());
				((MicroPdf417Encoder)encoder).SetSegmentIndex(GetMacroFileId());
				((MicroPdf417Encoder)encoder).SetFileId(GetMacroFileName());
				((MicroPdf417Encoder)encoder).SetEncodingName(GetPdf417Segment());
				((MicroPdf417Encoder)encoder).SetEnableEscapeSequences(GetArtShaded());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Planet:
			case Neodynamic.ReportingServices.Symbology.Postnet:
				// Planet swaps in DigitPatternTable, but the lines below still cast to
				// PostnetBarcode, so that cast succeeds only if DigitPatternTable is a
				// PostnetBarcode. No bar width is set in this case.
				encoder = new PostnetBarcode();
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Planet)
				{
					encoder = new DigitPatternTable();
				}
				encoder.SetIsReversed(GetShowBorder());
				((PostnetBarcode)encoder).SetNarrowWidth(UnitConversion.ToInches(GetUnit(), GetBottomPadding()));
				((PostnetBarcode)encoder).SetSpacingWidth(UnitConversion.ToInches(GetUnit(), GetGap()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				break;
			// Same supplement setup as the EAN-13 case. The CCA and CCB variants set
			// supplementType to 1 and 2.
			case Neodynamic.ReportingServices.Symbology.UpcA:
			case Neodynamic.ReportingServices.Symbology.UpcACCA:
			case Neodynamic.ReportingServices.Symbology.UpcACCB:
				encoder = new UpcABarcode();
				encoder.SetIsReversed(GetShowBorder());
				((UpcABarcode)encoder).set_Supplement(GetSupplemental());
				((UpcABarcode)encoder).set_WideRatio(UnitConversion.ToInches(GetUnit(), GetSupplementHeight()));
				((UpcABarcode)encoder).set_BarWidth(UnitConversion.ToInches(GetUnit(), GetSupplementGap()));
				((UpcABarcode)encoder).set_Text(GetSupplementText());
				((UpcABarcode)encoder).set_AddCheck(GetDigitsFlag());
				((UpcABarcode)encoder).set_ShowCheck(GetShowAddOn());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				((UpcABarcode)encoder).set_ShowText(GetCompact());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UpcACCA)
				{
					((UpcABarcode)encoder).supplementType = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UpcACCB)
				{
					((UpcABarcode)encoder).supplementType = 2;
				}
				HasTextRow = true;
				break;
			// Same supplement setup as UPC-A, plus SetVariant. The CCA and CCB variants set
			// FallbackLevel to 1 and 2.
			case Neodynamic.ReportingServices.Symbology.UpcE:
			case Neodynamic.ReportingServices.Symbology.UpcECCA:
			case Neodynamic.ReportingServices.Symbology.UpcECCB:
				encoder = new UpcEBarcode();
				encoder.SetIsReversed(GetShowBorder());
				((UpcEBarcode)encoder).set_Supplement(GetSupplemental());
				((UpcEBarcode)encoder).set_WideRatio(UnitConversion.ToInches(GetUnit(), GetSupplementHeight()));
				((UpcEBarcode)encoder).set_BarWidth(UnitConversion.ToInches(GetUnit(), GetSupplementGap()));
				((UpcEBarcode)encoder).set_Text(GetSupplementText());
				((UpcEBarcode)encoder).SetVariant(GetUpcEVariant());
				((UpcEBarcode)encoder).set_AddCheck(GetDigitsFlag());
				((UpcEBarcode)encoder).set_ShowCheck(GetShowAddOn());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				((UpcEBarcode)encoder).set_ShowText(GetCompact());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UpcECCA)
				{
					((UpcEBarcode)encoder).FallbackLevel = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UpcECCB)
				{
					((UpcEBarcode)encoder).FallbackLevel = 2;
				}
				HasTextRow = true;
				break;
			// Many types share this path, and some swap in their own encoder class. Every one of
			// them is cast to Gs1BarcodeEncoder for the AI mode at the end of the case, so each
			// swapped class must be a Gs1BarcodeEncoder for that cast to succeed.
			case Neodynamic.ReportingServices.Symbology.UccEan128:
			case Neodynamic.ReportingServices.Symbology.Sscc18:
			case Neodynamic.ReportingServices.Symbology.Scc14:
			case Neodynamic.ReportingServices.Symbology.UspsPicUccEan128:
			case Neodynamic.ReportingServices.Symbology.FedExGround96:
			case Neodynamic.ReportingServices.Symbology.VicsBol:
			case Neodynamic.ReportingServices.Symbology.VicsScacPro:
			case Neodynamic.ReportingServices.Symbology.GS1128:
			case Neodynamic.ReportingServices.Symbology.UspsIntelligentMailContainerBarcode:
			case Neodynamic.ReportingServices.Symbology.UccEan128CCA:
			case Neodynamic.ReportingServices.Symbology.UccEan128CCB:
			case Neodynamic.ReportingServices.Symbology.UccEan128CCC:
			case Neodynamic.ReportingServices.Symbology.GS1128CCA:
			case Neodynamic.ReportingServices.Symbology.GS1128CCB:
			case Neodynamic.ReportingServices.Symbology.GS1128CCC:
			case Neodynamic.ReportingServices.Symbology.Ean14:
			case Neodynamic.ReportingServices.Symbology.Dun14Ean:
			case Neodynamic.ReportingServices.Symbology.UspsIntelligentMailPackageBarcode:
				encoder = new Gs1BarcodeEncoder();
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.FedExGround96)
				{
					encoder = new ExtendedCodeBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsPicUccEan128 || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsIntelligentMailPackageBarcode)
				{
					encoder = new PostalRouteBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.VicsBol)
				{
					encoder = new ShipperIdBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.VicsScacPro)
				{
					encoder = new AlphaCodeBarcode();
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UspsIntelligentMailContainerBarcode)
				{
					encoder = new RestrictedCodeBarcode();
				}
				encoder.SetIsReversed(GetShowBorder());
				// The composite variants zero the stored bearer width through the setter. Bearer
				// bars therefore never apply to them, and the setting stays at zero after the
				// build.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UccEan128CCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UccEan128CCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UccEan128CCC || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1128CCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1128CCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1128CCC)
				{
					SetBearerBarWidth(0.0);
				}
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				// SSCC-18 needs 00 followed by seventeen digits, 19 characters in all. The GTIN
				// check digit of the whole value is appended, which the leading zeros do not
				// affect, giving 20 characters.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Sscc18)
				{
					if (!MatchesPattern(GetValue(), "^00\\d{17}$"))
					{
						throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
					}
					encoder.SetText(GetValue() + ComputeGtinCheckDigit(GetValue()));
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Scc14 || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Ean14 || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Dun14Ean)
				{
					if (!MatchesPattern(GetValue(), "^01\\d{13}$"))
					{
						throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
					}
					encoder.SetText(GetValue() + ComputeGtinCheckDigit(GetValue().Substring(2)));
				}
				else
				{
					encoder.SetText(GetValue());
				}
				// The CCA, CCB and CCC variants set EncodingMode to 1, 2 and 3. Only these
				// plain-encoder types reach the cast, because the swapped types are not composite
				// variants.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UccEan128CCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1128CCA)
				{
					((Gs1BarcodeEncoder)encoder).EncodingMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UccEan128CCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1128CCB)
				{
					((Gs1BarcodeEncoder)encoder).EncodingMode = 2;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.UccEan128CCC || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1128CCC)
				{
					((Gs1BarcodeEncoder)encoder).EncodingMode = 3;
				}
				((Gs1BarcodeEncoder)encoder).SetApplicationIdentifierMode(GetShowAddOn());
				break;
			// The four-state types take their bar geometry from barWidthA, barWidthB and barWidthC
			// rather than from the X dimension and height, and they set no ratio.
			case Neodynamic.ReportingServices.Symbology.UspsOneCode4CB:
			case Neodynamic.ReportingServices.Symbology.UspsIntelligentMail:
				encoder = new SpacedNumericBarcode();
				((SpacedNumericBarcode)encoder).SetInterCharGap(UnitConversion.ToInches(GetUnit(), GetBarWidthC()));
				((SpacedNumericBarcode)encoder).SetBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthA()));
				((SpacedNumericBarcode)encoder).SetShortBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthB()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.RoyalMail:
			case Neodynamic.ReportingServices.Symbology.RoyalTpgPostKix:
			case Neodynamic.ReportingServices.Symbology.SingaporePost:
				encoder = new Code32Barcode();
				((Code32Barcode)encoder).SetInterCharGap(UnitConversion.ToInches(GetUnit(), GetBarWidthC()));
				((Code32Barcode)encoder).SetBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthA()));
				((Code32Barcode)encoder).SetShortBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthB()));
				// One of the three types forces start/stop and the reverse flag off. The other two
				// follow shortened and showBorder.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RoyalTpgPostKix)
				{
					((Code32Barcode)encoder).SetUseStartStop(false);
					encoder.SetIsReversed(false);
				}
				else
				{
					((Code32Barcode)encoder).SetUseStartStop(GetShortened());
					encoder.SetIsReversed(GetShowBorder());
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.AustraliaPost:
				encoder = new ReferenceNumberBarcode();
				((ReferenceNumberBarcode)encoder).SetInterCharGap(UnitConversion.ToInches(GetUnit(), GetBarWidthC()));
				((ReferenceNumberBarcode)encoder).SetBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthA()));
				((ReferenceNumberBarcode)encoder).SetShortBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthB()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Pzn:
				encoder = new Neodynamic.ReportingServices.PznBarcode();
				encoder.SetIsReversed(GetShowBorder());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.NumlyNumber:
				// Extended mode is forced off, and only the height reaches the encoder as a size.
				encoder = new EsnBarcode();
				((EsnBarcode)encoder).SetExtendedMode(false);
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			// Three types share this encoder. Only the VIN variant validates the value before
			// SetText, and the others pass it unchecked.
			case Neodynamic.ReportingServices.Symbology.QRCode:
			case Neodynamic.ReportingServices.Symbology.SwissQRCode:
			case Neodynamic.ReportingServices.Symbology.VINQRCode:
				encoder = new BarcodeLayoutBase();
				((BarcodeLayoutBase)encoder).SetEncodingMode(GetQrEncoding());
				((BarcodeLayoutBase)encoder).SetVersion(GetQrVersion());
				((BarcodeLayoutBase)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((BarcodeLayoutBase)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((BarcodeLayoutBase)encoder).SetEncodingName(GetQrCharset());
				((BarcodeLayoutBase)encoder).SetEscapeSequences(GetHasLinearCheck());
				((BarcodeLayoutBase)encoder).SetMask(GetQrMask());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.VINQRCode)
				{
					ValidateVin(GetValue());
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.UspsFim:
				// No text is set here, only the FIM type and the sizes.
				encoder = new FimBarcode();
				((FimBarcode)encoder).SetFimType(GetFimType());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				break;
			case Neodynamic.ReportingServices.Symbology.UspsHorizontalBars:
				// No text is set here, only the number of horizontal bars and two sizes.
				encoder = new UspsBarcode();
				((UspsBarcode)encoder).SetHorizontalBars(GetHorizontalBarsCount());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				break;
			case Neodynamic.ReportingServices.Symbology.Telepen:
				encoder = new TelepenBarcode();
				encoder.SetIsReversed(GetShowBorder());
				((TelepenBarcode)encoder).SetEncodingMode(GetTelepenMode());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Pharmacode:
				// Besides the shared bar width and ratio, firstGap, secondGap and thirdGap set the
				// narrow bar, wide bar and space widths. No height is passed.
				encoder = new PharmacodeBarcode();
				encoder.SetIsReversed(GetShowBorder());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				((PharmacodeBarcode)encoder).SetWideBarWidth(UnitConversion.ToInches(GetUnit(), GetSecondGap()));
				((PharmacodeBarcode)encoder).SetNarrowBarWidth(UnitConversion.ToInches(GetUnit(), GetFirstGap()));
				((PharmacodeBarcode)encoder).SetSpaceWidth(UnitConversion.ToInches(GetUnit(), GetThirdGap()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Code32:
				encoder = new DigitBarcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.AztecCode:
				encoder = new AztecCodeBarcode();
				((AztecCodeBarcode)encoder).SetCodeFormat(GetAztecFormat());
				((AztecCodeBarcode)encoder).SetErrorCorrectionPercent(GetAztecLayers());
				((AztecCodeBarcode)encoder).SetEciValue(GetAztecCorrection());
				((AztecCodeBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixQuiet()));
				((AztecCodeBarcode)encoder).SetEncodingName(GetHeader());
				((AztecCodeBarcode)encoder).SetEnableEscapes(GetAztecCompact());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.EanUpcAddOn2:
			case Neodynamic.ReportingServices.Symbology.EanUpcAddOn5:
			{
				// The two add-on types share one case, and the digit count of 2 or 5 goes to the
				// EanSupplement constructor.
				int addOnDigits = (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.EanUpcAddOn2) ? 2 : 5;
				encoder = new EanSupplement(addOnDigits);
				((EanSupplement)encoder).set_AddCheck(GetDigitsFlag());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			}
			case Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectional:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14:
			case Neodynamic.ReportingServices.Symbology.Rss14:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarTruncated:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14Truncated:
			case Neodynamic.ReportingServices.Symbology.Rss14Truncated:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectionalCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14CCA:
			case Neodynamic.ReportingServices.Symbology.Rss14CCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectionalCCB:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14CCB:
			case Neodynamic.ReportingServices.Symbology.Rss14CCB:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarTruncatedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14TruncatedCCA:
			case Neodynamic.ReportingServices.Symbology.Rss14TruncatedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarTruncatedCCB:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14TruncatedCCB:
			case Neodynamic.ReportingServices.Symbology.Rss14TruncatedCCB:
				// Many enum names map to one encoder. The CCA names set CompositeMode to 1, the
				// CCB names to 2, and the others keep the default. The composite mode is set after
				// SetText.
				encoder = new Rss14Barcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14CCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectionalCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14CCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarTruncatedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14TruncatedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14TruncatedCCA)
				{
					((Rss14Barcode)encoder).CompositeMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14CCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectionalCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14CCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarTruncatedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14TruncatedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14TruncatedCCB)
				{
					((Rss14Barcode)encoder).CompositeMode = 2;
				}
				((Rss14Barcode)encoder).SetLinkEnabled(GetShowAddOn());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1DataBarStacked:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14Stacked:
			case Neodynamic.ReportingServices.Symbology.Rss14Stacked:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedCCA:
			case Neodynamic.ReportingServices.Symbology.Rss14StackedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedCCB:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedCCB:
			case Neodynamic.ReportingServices.Symbology.Rss14StackedCCB:
				// The stacked types pass no bar width, only height and ratio, and set
				// CompositeMode the same way as the other DataBar cases.
				encoder = new PostalBarcodeEncoder();
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarStackedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14StackedCCA)
				{
					((PostalBarcodeEncoder)encoder).CompositeMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarStackedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14StackedCCB)
				{
					((PostalBarcodeEncoder)encoder).CompositeMode = 2;
				}
				((PostalBarcodeEncoder)encoder).SetLinkEnabled(GetShowAddOn());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectional:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectional:
			case Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectional:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectionalCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
			case Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectionalCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectionalCCB:
			case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
			case Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectionalCCB:
				// The stacked omnidirectional types follow the same CCA and CCB scheme with their
				// own encoder.
				encoder = new OneCodeBarcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectionalCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectionalCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectionalCCA)
				{
					((OneCodeBarcode)encoder).CompositeMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectionalCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectionalCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectionalCCB)
				{
					((OneCodeBarcode)encoder).CompositeMode = 2;
				}
				((OneCodeBarcode)encoder).SetLinkEnabled(GetShowAddOn());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1DataBarLimited:
			case Neodynamic.ReportingServices.Symbology.RssLimited:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarLimitedCCA:
			case Neodynamic.ReportingServices.Symbology.RssLimitedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarLimitedCCB:
			case Neodynamic.ReportingServices.Symbology.RssLimitedCCB:
				// The Limited types follow the same CCA and CCB scheme with their own encoder.
				encoder = new IntelligentMail();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarLimitedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RssLimitedCCA)
				{
					((IntelligentMail)encoder).CompositeMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarLimitedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RssLimitedCCB)
				{
					((IntelligentMail)encoder).CompositeMode = 2;
				}
				((IntelligentMail)encoder).SetLinkEnabled(GetShowAddOn());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1DataBarExpanded:
			case Neodynamic.ReportingServices.Symbology.RssExpanded:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedCCA:
			case Neodynamic.ReportingServices.Symbology.RssExpandedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedCCB:
			case Neodynamic.ReportingServices.Symbology.RssExpandedCCB:
				// The Expanded types follow the same CCA and CCB scheme with their own encoder.
				encoder = new DataBarBase();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RssExpandedCCA)
				{
					((DataBarBase)encoder).CompositeMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RssExpandedCCB)
				{
					((DataBarBase)encoder).CompositeMode = 2;
				}
				((DataBarBase)encoder).SetLinkEnabled(GetShowAddOn());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStacked:
			case Neodynamic.ReportingServices.Symbology.RssExpandedStacked:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStackedCCA:
			case Neodynamic.ReportingServices.Symbology.RssExpandedStackedCCA:
			case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStackedCCB:
			case Neodynamic.ReportingServices.Symbology.RssExpandedStackedCCB:
				// maxiCodeSize, kept even from 2 to 22 by its setter, becomes the segments per row
				// for these types.
				encoder = new DataBarStackedBarcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				((DataBarStackedBarcode)encoder).SetSegmentsPerRow(GetMaxiCodeSize());
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStackedCCA || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RssExpandedStackedCCA)
				{
					((DataBarStackedBarcode)encoder).CompositeMode = 1;
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStackedCCB || GetBarcodeType() == Neodynamic.ReportingServices.Symbology.RssExpandedStackedCCB)
				{
					((DataBarStackedBarcode)encoder).CompositeMode = 2;
				}
				((DataBarStackedBarcode)encoder).SetLinkEnabled(GetShowAddOn());
				break;
			case Neodynamic.ReportingServices.Symbology.MaxiCode:
				{
					// Underscore escapes carrying two hex digits are decoded first, and the result
					// is tested against two layouts. Fifteen digits followed by [ selects Mode2
					// with a nine-digit postal code. Six digits, then six uppercase letters,
					// digits or spaces, then [ selects Mode3 with a six-character postal code.
					// Either way the fields are rebuilt in a new order, joined by group
					// separators, and stored back into barcodeValue.
					string firstField = "";
					string secondField = "";
					string postalCode = "";
					string fourthField = "";
					string fifthField = "";
					string remainder = "";
					// The unescaped text is used only for matching and slicing. When neither
					// pattern matches, barcodeValue keeps its escaped form.
					string unescaped = DecodeEscapedHex(GetValue(), '_', false);
					string mode3Pattern = "^[0-9]{6}[A-Z0-9 ]{6}\\[.{1,}$";
					if (System.Text.RegularExpressions.Regex.IsMatch(unescaped, "^[0-9]{15}\\[.{1,}$"))
					{
						try
						{
							// The mode is set before the slices are taken. A matching value from
							// 17 to 23 characters long is too short for the fixed slices, so the
							// mode still switches while the catch keeps the old value.
							maxiMode = Neodynamic.ReportingServices.MaxiCodeModes.Mode2;
							firstField = unescaped.Substring(0, 3);
							secondField = unescaped.Substring(3, 3);
							postalCode = unescaped.Substring(6, 9);
							// The fourth field starts at the [ that follows the fixed part, so it
							// holds [ and the next three characters. For
							// "111222333333333[ABCDEFGHIJ" the fields are 111, 222, 333333333,
							// [ABC, DEFGH and IJ, and the rebuilt value is "[ABCDEFGH333333333", a
							// separator, "222", a separator, "111", a separator, then "IJ".
							fourthField = unescaped.Substring(firstField.Length + secondField.Length + postalCode.Length, 4);
							fifthField = unescaped.Substring(firstField.Length + secondField.Length + postalCode.Length + fourthField.Length, 5);
							remainder = unescaped.Substring(firstField.Length + secondField.Length + postalCode.Length + fourthField.Length + fifthField.Length);
							string[] mode2Parts = new string[9];
							mode2Parts[0] = fourthField;
							mode2Parts[1] = fifthField;
							mode2Parts[2] = postalCode;
							mode2Parts[3] = "\u001d";
							mode2Parts[4] = secondField;
							mode2Parts[5] = "\u001d";
							mode2Parts[6] = firstField;
							mode2Parts[7] = "\u001d";
							mode2Parts[8] = remainder;
							barcodeValue = string.Concat(mode2Parts);
						}
						catch
						{
						}
					}
					else if (System.Text.RegularExpressions.Regex.IsMatch(unescaped, mode3Pattern))
					{
						try
						{
							maxiMode = Neodynamic.ReportingServices.MaxiCodeModes.Mode3;
							firstField = unescaped.Substring(0, 3);
							secondField = unescaped.Substring(3, 3);
							postalCode = unescaped.Substring(6, 6);
							fourthField = unescaped.Substring(firstField.Length + secondField.Length + postalCode.Length, 4);
							fifthField = unescaped.Substring(firstField.Length + secondField.Length + postalCode.Length + fourthField.Length, 5);
							remainder = unescaped.Substring(firstField.Length + secondField.Length + postalCode.Length + fourthField.Length + fifthField.Length);
							string[] mode3Parts = new string[9];
							mode3Parts[0] = fourthField;
							mode3Parts[1] = fifthField;
							mode3Parts[2] = postalCode;
							mode3Parts[3] = "\u001d";
							mode3Parts[4] = secondField;
							mode3Parts[5] = "\u001d";
							mode3Parts[6] = firstField;
							mode3Parts[7] = "\u001d";
							mode3Parts[8] = remainder;
							barcodeValue = string.Concat(mode3Parts);
						}
						catch
						{
						}
					}
					// The mode, set above or taken from the stored field, goes to the constructor
					// as an int. SetText then reads barcodeValue after any rebuild.
					encoder = new MaxiCodeSymbol((int)maxiMode);
					encoder.SetText(GetValue());
					((MaxiCodeSymbol)encoder).SetEscapeFlag(GetMaxiCodeFullSymbol());
					((MaxiCodeSymbol)encoder).SetSecondaryLevel(GetMaxiCodeStructure());
					((MaxiCodeSymbol)encoder).SetServiceClass(GetMaxiCodeSecurity());
					break;
				}
			case Neodynamic.ReportingServices.Symbology.MicroQRCode:
				encoder = new MicroQrCodeEncoder();
				((MicroQrCodeEncoder)encoder).SetEncodingMode(GetQrEncoding());
				((MicroQrCodeEncoder)encoder).SetRequestedVersion(GetMicroQrVersion());
				((MicroQrCodeEncoder)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((MicroQrCodeEncoder)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((MicroQrCodeEncoder)encoder).SetEncodingName(GetQrCharset());
				((MicroQrCodeEncoder)encoder).SetEscapeSequences(GetHasLinearCheck());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.IATA2of5:
				encoder = new NarrowWideEncoder();
				encoder.SetIsReversed(GetShowBorder());
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.KodakPatchCode:
				encoder = new SingleDigitBarcode();
				encoder.SetText(GetValue());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				break;
			case Neodynamic.ReportingServices.Symbology.GS1DataMatrix:
				encoder = new TextChecksumBarcode();
				((TextChecksumBarcode)encoder).SetEncoding(GetDmEncoding());
				((TextChecksumBarcode)encoder).SetFormat(GetDmFormat());
				((TextChecksumBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((TextChecksumBarcode)encoder).SetRows(GetDataMatrixRows());
				((TextChecksumBarcode)encoder).SetColumns(GetDataMatrixColumns());
				((TextChecksumBarcode)encoder).SetRegion(GetDataMatrixRegion());
				((TextChecksumBarcode)encoder).SetMacroExtension(GetMacroFileExtension());
				((TextChecksumBarcode)encoder).SetUseChecksum(GetShowAddOn());
				((TextChecksumBarcode)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			// Each comma-separated entry of characterWidths and spacingList is parsed with the
			// invariant culture, so the decimal separator is always a dot, and converted to
			// inches. If a list is null or any entry fails to parse, the catch skips that setter
			// completely, so partial lists are never passed.
			case Neodynamic.ReportingServices.Symbology.MICRE13B:
				encoder = new MicrE13BBarcode();
				try
				{
					string[] barWidthParts = characterWidths.Split(new char[1]
					{
						','
					});
					System.Collections.Generic.List<double> barWidths = new System.Collections.Generic.List<double>();
					for (int barIndex = 0; barIndex < barWidthParts.Length; barIndex++)
					{
						barWidths.Add(UnitConversion.ToInches(GetUnit(), System.Convert.ToDouble(barWidthParts[barIndex], System.Globalization.CultureInfo.InvariantCulture)));
					}
					((MicrE13BBarcode)encoder).SetBarWidths(barWidths.ToArray());
				}
				catch
				{
				}
				try
				{
					string[] spaceWidthParts = spacingList.Split(new char[1]
					{
						','
					});
					System.Collections.Generic.List<double> spaceWidths = new System.Collections.Generic.List<double>();
					for (int spaceIndex = 0; spaceIndex < spaceWidthParts.Length; spaceIndex++)
					{
						spaceWidths.Add(UnitConversion.ToInches(GetUnit(), System.Convert.ToDouble(spaceWidthParts[spaceIndex], System.Globalization.CultureInfo.InvariantCulture)));
					}
					((MicrE13BBarcode)encoder).SetSpaceWidths(spaceWidths.ToArray());
				}
				catch
				{
				}
				// clearBand, converted to inches, is the only bar width this case passes.
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetClearBand()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1QRCode:
				encoder = new PrefixedTextField();
				((PrefixedTextField)encoder).SetEncodingMode(GetQrEncoding());
				((PrefixedTextField)encoder).SetVersion(GetQrVersion());
				((PrefixedTextField)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((PrefixedTextField)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((PrefixedTextField)encoder).SetEncodingName(GetQrCharset());
				((PrefixedTextField)encoder).SetEnabled(GetShowAddOn());
				((PrefixedTextField)encoder).SetMask(GetQrMask());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Ppn:
			case Neodynamic.ReportingServices.Symbology.IFAsecurPharm:
				encoder = new ElementStringEncoder();
				((ElementStringEncoder)encoder).SetEncoding(GetDmEncoding());
				((ElementStringEncoder)encoder).SetFormat(GetDmFormat());
				((ElementStringEncoder)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((ElementStringEncoder)encoder).SetRows(GetDataMatrixRows());
				((ElementStringEncoder)encoder).SetColumns(GetDataMatrixColumns());
				((ElementStringEncoder)encoder).SetRegion(GetDataMatrixRegion());
				((ElementStringEncoder)encoder).SetMacroExtension(GetMacroFileExtension());
				((ElementStringEncoder)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DhlAwb:
				encoder = new NineDigitCodeRules();
				// Reverse is forced on, and bearer bars work as in the other linear cases.
				encoder.SetIsReversed(true);
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				break;
			// The HIBC 2D cases pass hibcFormat and hibcMode to two switches whose names differ
			// per encoder class. The Data Matrix based ones also get the full shared Data Matrix
			// settings.
			case Neodynamic.ReportingServices.Symbology.HibcLicDataMatrix:
				encoder = new ExtendedAlphanumericBarcode();
				((ExtendedAlphanumericBarcode)encoder).SetEncoding(GetDmEncoding());
				((ExtendedAlphanumericBarcode)encoder).SetFormat(GetDmFormat());
				((ExtendedAlphanumericBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((ExtendedAlphanumericBarcode)encoder).SetRows(GetDataMatrixRows());
				((ExtendedAlphanumericBarcode)encoder).SetColumns(GetDataMatrixColumns());
				((ExtendedAlphanumericBarcode)encoder).SetRegion(GetDataMatrixRegion());
				((ExtendedAlphanumericBarcode)encoder).SetMacroExtension(GetMacroFileExtension());
				((ExtendedAlphanumericBarcode)encoder).SetProcessTilde(GetGuardBars());
				((ExtendedAlphanumericBarcode)encoder).SetExtendedMode(GetHibcFormat());
				((ExtendedAlphanumericBarcode)encoder).SetUseHumanText(GetHibcMode());
				((ExtendedAlphanumericBarcode)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.HibcLicQRCode:
				encoder = new Gs1Barcode();
				((Gs1Barcode)encoder).SetEncodingMode(GetQrEncoding());
				((Gs1Barcode)encoder).SetVersion(GetQrVersion());
				((Gs1Barcode)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((Gs1Barcode)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((Gs1Barcode)encoder).SetEncodingName(GetQrCharset());
				((Gs1Barcode)encoder).SetEscapeSequences(GetGuardBars());
				((Gs1Barcode)encoder).SetParenthesized(GetHibcFormat());
				((Gs1Barcode)encoder).SetShowHumanText(GetHibcMode());
				((Gs1Barcode)encoder).SetMask(GetQrMask());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.HibcLicAztecCode:
				encoder = new MailPieceBarcode();
				((MailPieceBarcode)encoder).SetCodeFormat(GetAztecFormat());
				((MailPieceBarcode)encoder).SetErrorCorrectionPercent(GetAztecLayers());
				((MailPieceBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixQuiet()));
				((MailPieceBarcode)encoder).SetEncodingName(GetHeader());
				((MailPieceBarcode)encoder).SetEnableEscapes(GetAztecCompact());
				((MailPieceBarcode)encoder).SetCompositeMode(GetHibcFormat());
				((MailPieceBarcode)encoder).SetShowText(GetHibcMode());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.HibcPasDataMatrix:
				encoder = new Iso15434Encoder();
				((Iso15434Encoder)encoder).SetEncoding(GetDmEncoding());
				((Iso15434Encoder)encoder).SetFormat(GetDmFormat());
				((Iso15434Encoder)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((Iso15434Encoder)encoder).SetRows(GetDataMatrixRows());
				((Iso15434Encoder)encoder).SetColumns(GetDataMatrixColumns());
				((Iso15434Encoder)encoder).SetRegion(GetDataMatrixRegion());
				((Iso15434Encoder)encoder).SetMacroExtension(GetMacroFileExtension());
				((Iso15434Encoder)encoder).SetProcessTilde(GetGuardBars());
				((Iso15434Encoder)encoder).SetFormatHeader(GetHibcFormat());
				((Iso15434Encoder)encoder).SetEscapeOutput(GetHibcMode());
				((Iso15434Encoder)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.HibcPasQRCode:
				encoder = new HibcPasQRCodeBarcode();
				((HibcPasQRCodeBarcode)encoder).SetEncodingMode(GetQrEncoding());
				((HibcPasQRCodeBarcode)encoder).SetVersion(GetQrVersion());
				((HibcPasQRCodeBarcode)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((HibcPasQRCodeBarcode)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((HibcPasQRCodeBarcode)encoder).SetEncodingName(GetQrCharset());
				((HibcPasQRCodeBarcode)encoder).SetEscapeSequences(GetGuardBars());
				((HibcPasQRCodeBarcode)encoder).SetUseHeader(GetHibcFormat());
				((HibcPasQRCodeBarcode)encoder).SetUseHumanText(GetHibcMode());
				((HibcPasQRCodeBarcode)encoder).SetMask(GetQrMask());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.HibcPasAztecCode:
				encoder = new CompositeCarrierBarcode();
				((CompositeCarrierBarcode)encoder).SetCodeFormat(GetAztecFormat());
				((CompositeCarrierBarcode)encoder).SetErrorCorrectionPercent(GetAztecLayers());
				((CompositeCarrierBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixQuiet()));
				((CompositeCarrierBarcode)encoder).SetEncodingName(GetHeader());
				((CompositeCarrierBarcode)encoder).SetEnableEscapes(GetAztecCompact());
				((CompositeCarrierBarcode)encoder).SetCompositeMode(GetHibcFormat());
				((CompositeCarrierBarcode)encoder).SetShowText(GetHibcMode());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Isbt128DataMatrix:
				encoder = new Isbt128DataMatrixBarcode();
				((Isbt128DataMatrixBarcode)encoder).SetEncoding(GetDmEncoding());
				((Isbt128DataMatrixBarcode)encoder).SetFormat(GetDmFormat());
				((Isbt128DataMatrixBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((Isbt128DataMatrixBarcode)encoder).SetRows(GetDataMatrixRows());
				((Isbt128DataMatrixBarcode)encoder).SetColumns(GetDataMatrixColumns());
				((Isbt128DataMatrixBarcode)encoder).SetRegion(GetDataMatrixRegion());
				((Isbt128DataMatrixBarcode)encoder).SetMacroExtension(GetMacroFileExtension());
				((Isbt128DataMatrixBarcode)encoder).SetProcessTilde(GetGuardBars());
				((Isbt128DataMatrixBarcode)encoder).SetDataStructure(GetIsbtStructure());
				((Isbt128DataMatrixBarcode)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DeutschePostResponsePlusPostMatrix:
				encoder = new ScaledLayout();
				((ScaledLayout)encoder).SetEncoding(GetDmEncoding());
				((ScaledLayout)encoder).SetFormat(GetDmFormat());
				((ScaledLayout)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((ScaledLayout)encoder).SetRows(GetDataMatrixRows());
				((ScaledLayout)encoder).SetColumns(GetDataMatrixColumns());
				((ScaledLayout)encoder).SetRegion(GetDataMatrixRegion());
				((ScaledLayout)encoder).SetMacroExtension(GetMacroFileExtension());
				((ScaledLayout)encoder).SetProcessTilde(GetGuardBars());
				((ScaledLayout)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.HanXinCode:
				encoder = new HanXinCodeBarcode();
				((HanXinCodeBarcode)encoder).SetEncoding(GetHanXinEncoding());
				((HanXinCodeBarcode)encoder).SetVersion(GetHanXinVersion());
				((HanXinCodeBarcode)encoder).SetErrorCorrectionLevel(GetHanXinErrorLevel());
				((HanXinCodeBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetHanXinSize()));
				((HanXinCodeBarcode)encoder).SetCharset(GetHanXinText());
				((HanXinCodeBarcode)encoder).SetCompliant(GetHanXinCompliant());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.JapanPost:
				encoder = new IdentifierBarcode();
				((IdentifierBarcode)encoder).SetInterCharGap(UnitConversion.ToInches(GetUnit(), GetBarWidthC()));
				((IdentifierBarcode)encoder).SetBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthA()));
				((IdentifierBarcode)encoder).SetShortBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthB()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.KoreaPost:
				encoder = new KoreaPostBarcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DataLogic2of5:
				encoder = new DataLogic2of5Barcode();
				if (GetBearerBar() != Neodynamic.ReportingServices.BearerBarStyle.None && GetBearerBarWidth() > 0.0)
				{
					HasBearerBar = true;
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()) + UnitConversion.ToInches(GetUnit(), 2.0 * GetBearerBarWidth()));
				}
				else
				{
					encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				}
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				if (GetBearerBar() == Neodynamic.ReportingServices.BearerBarStyle.Frame && GetBearerBarWidth() > 0.0)
				{
					BarcodeSpan = UnitConversion.ToInches(GetUnit(), GetClearArea()) + UnitConversion.ToInches(GetUnit(), GetBearerBarWidth());
				}
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.MailmarkCMDM:
				encoder = new MailmarkCmdmBarcode();
				((MailmarkCmdmBarcode)encoder).SetFormat(GetDmFormat());
				((MailmarkCmdmBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((MailmarkCmdmBarcode)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Mailmark4StateC:
			case Neodynamic.ReportingServices.Symbology.Mailmark4StateL:
				// Two types share this encoder, and only the L variant passes true to
				// SetSixDigitChain.
				encoder = new Mailmark();
				((Mailmark)encoder).SetInterCharGap(UnitConversion.ToInches(GetUnit(), GetBarWidthC()));
				((Mailmark)encoder).SetBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthA()));
				((Mailmark)encoder).SetShortBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthB()));
				((Mailmark)encoder).SetSixDigitChain(GetBarcodeType() == Neodynamic.ReportingServices.Symbology.Mailmark4StateL);
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DotCode:
				encoder = new DotCodeBarcode();
				((DotCodeBarcode)encoder).SetDotWidth(UnitConversion.ToInches(GetUnit(), GetDotWidth()));
				((DotCodeBarcode)encoder).SetInvert(GetDotInvert());
				((DotCodeBarcode)encoder).SetRows(GetDotRows());
				((DotCodeBarcode)encoder).SetColumns(GetDotColumns());
				((DotCodeBarcode)encoder).SetDotText(GetDotText());
				((DotCodeBarcode)encoder).SetLinkEnabled(GetShowAddOn());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1AztecCode:
				encoder = new EscapedTextBarcode();
				((EscapedTextBarcode)encoder).SetCodeFormat(GetAztecFormat());
				((EscapedTextBarcode)encoder).SetErrorCorrectionPercent(GetAztecLayers());
				((EscapedTextBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixQuiet()));
				((EscapedTextBarcode)encoder).SetEncodingName(GetHeader());
				((EscapedTextBarcode)encoder).SetEscapeEnabled(GetShowAddOn());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Pharmacode2D:
				// Takes the full Data Matrix setup, plus the trigger mark, the color fields and
				// the eight pharmaCell values as ColorIndexes 0 to 7. ColorIndexes must already
				// hold at least eight entries.
				encoder = new Pharmacode2DBarLayout();
				((Pharmacode2DBarLayout)encoder).SetEncoding(GetDmEncoding());
				((Pharmacode2DBarLayout)encoder).SetFormat(GetDmFormat());
				((Pharmacode2DBarLayout)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((Pharmacode2DBarLayout)encoder).SetRows(GetDataMatrixRows());
				((Pharmacode2DBarLayout)encoder).SetColumns(GetDataMatrixColumns());
				((Pharmacode2DBarLayout)encoder).SetRegion(GetDataMatrixRegion());
				((Pharmacode2DBarLayout)encoder).SetMacroExtension(GetMacroFileExtension());
				((Pharmacode2DBarLayout)encoder).SetProcessTilde(GetGuardBars());
				((Pharmacode2DBarLayout)encoder).AllowRectangular = GetDotCheck();
				((Pharmacode2DBarLayout)encoder).TriggerMark = GetPharmaTrigger();
				((Pharmacode2DBarLayout)encoder).ColorFields = GetPharmaColors();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[0] = GetPharmaCell0();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[1] = GetPharmaCell1();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[2] = GetPharmaCell2();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[3] = GetPharmaCell3();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[4] = GetPharmaCell4();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[5] = GetPharmaCell5();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[6] = GetPharmaCell6();
				((Pharmacode2DBarLayout)encoder).ColorIndexes[7] = GetPharmaCell7();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.ChannelCode:
				encoder = new ChannelCodeBarcode();
				((ChannelCodeBarcode)encoder).Columns = GetChannelPattern();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.JABCode:
				encoder = new JabCodeBarcode();
				((JabCodeBarcode)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetJabHeight()));
				((JabCodeBarcode)encoder).SetColumns(GetJabColumns());
				((JabCodeBarcode)encoder).SetRows(GetJabRows());
				((JabCodeBarcode)encoder).SetStartPattern(GetJabStart());
				((JabCodeBarcode)encoder).SetPalette(GetJabPalette());
				((JabCodeBarcode)encoder).SetEndPattern(GetJabEnd());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Plessey:
				encoder = new HexadecimalBarcode();
				encoder.SetIsReversed(GetShowBorder());
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.EPCQRCode:
				encoder = new GiroCode();
				((GiroCode)encoder).SetEncodingMode(GetQrEncoding());
				((GiroCode)encoder).SetVersion(GetQrVersion());
				((GiroCode)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((GiroCode)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((GiroCode)encoder).SetEncodingName(GetQrCharset());
				((GiroCode)encoder).SetEscapeSequences(GetHasLinearCheck());
				((GiroCode)encoder).SetMask(GetQrMask());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Code49:
				encoder = new Code49Barcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.CodablockF:
			case Neodynamic.ReportingServices.Symbology.HibcLicCodablockF:
			case Neodynamic.ReportingServices.Symbology.HibcPasCodablockF:
				// The HIBC LIC and PAS variants swap in their own encoders, each with hibcMode as
				// a display switch. All three then share the same sizes.
				if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.HibcLicCodablockF)
				{
					encoder = new Neodynamic.ReportingServices.Barcode.SpecialTextBarcode();
					((Neodynamic.ReportingServices.Barcode.SpecialTextBarcode)encoder).SetHumanReadable(GetHibcMode());
				}
				else if (GetBarcodeType() == Neodynamic.ReportingServices.Symbology.HibcPasCodablockF)
				{
					encoder = new RoutedBarcode();
					((RoutedBarcode)encoder).SetDecorated(GetHibcMode());
				}
				else
				{
					encoder = new CodablockFEncoder();
				}
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Tlc39:
				encoder = new CompositeBarcode();
				((CompositeBarcode)encoder).SetModuleWidth3(UnitConversion.ToInches(GetUnit(), GetTlc39Height()));
				((CompositeBarcode)encoder).SetRowHeight(UnitConversion.ToInches(GetUnit(), GetTlc39Gap()));
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.TriOptic:
				encoder = new DollarPaddedBarcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DINSpecQRCode:
				encoder = new GuardedBarcode();
				((GuardedBarcode)encoder).SetEncodingMode(GetQrEncoding());
				((GuardedBarcode)encoder).SetVersion(GetQrVersion());
				((GuardedBarcode)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((GuardedBarcode)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((GuardedBarcode)encoder).SetEncodingName(GetQrCharset());
				((GuardedBarcode)encoder).SetEscapeSequences(GetHasLinearCheck());
				((GuardedBarcode)encoder).SetMask(GetQrMask());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DINSpecDataMatrix:
				encoder = new FrameLayoutEncoder();
				((FrameLayoutEncoder)encoder).SetEncoding(GetDmEncoding());
				((FrameLayoutEncoder)encoder).SetFormat(GetDmFormat());
				((FrameLayoutEncoder)encoder).SetModuleSize(UnitConversion.ToInches(GetUnit(), GetDataMatrixSize()));
				((FrameLayoutEncoder)encoder).SetProcessTilde(GetGuardBars());
				((FrameLayoutEncoder)encoder).AllowRectangular = GetDotCheck();
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.RectMicroQRCode:
				encoder = new RectMicroQrCodeBarcode();
				((RectMicroQrCodeBarcode)encoder).SetEncodingMode(GetQrEncoding());
				((RectMicroQrCodeBarcode)encoder).SetVersion(GetRectMicroVersion());
				((RectMicroQrCodeBarcode)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((RectMicroQrCodeBarcode)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((RectMicroQrCodeBarcode)encoder).SetEncodingName(GetQrCharset());
				((RectMicroQrCodeBarcode)encoder).SetEscapeSequences(GetHasLinearCheck());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.GS1RectMicroQRCode:
				encoder = new Gs1128Barcode();
				((Gs1128Barcode)encoder).SetEncodingMode(GetQrEncoding());
				((Gs1128Barcode)encoder).SetVersion(GetRectMicroVersion());
				((Gs1128Barcode)encoder).SetErrorCorrectionLevel(GetQrErrorCorrection());
				((Gs1128Barcode)encoder).SetMarginRatio(UnitConversion.ToInches(GetUnit(), GetQuietZone()));
				((Gs1128Barcode)encoder).SetEncodingName(GetQrCharset());
				((Gs1128Barcode)encoder).SetLinkEnabled(GetShowAddOn());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.DAFT:
				encoder = new FourStateBarcode();
				((FourStateBarcode)encoder).SetInterCharGap(UnitConversion.ToInches(GetUnit(), GetBarWidthC()));
				((FourStateBarcode)encoder).SetBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthA()));
				((FourStateBarcode)encoder).SetShortBarHeight(UnitConversion.ToInches(GetUnit(), GetBarWidthB()));
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.PharmacodeTwoTrack:
				encoder = new NumericTriStateBarcode();
				encoder.SetBarWidth(UnitConversion.ToInches(GetUnit(), GetXDimension()));
				encoder.SetModuleWidth(UnitConversion.ToInches(GetUnit(), GetHeight()));
				encoder.SetWideRatio(GetOffset());
				encoder.SetText(GetValue());
				break;
			case Neodynamic.ReportingServices.Symbology.Ultracode:
				encoder = new UltracodeBarcode();
				((UltracodeBarcode)encoder).SetDensity(UnitConversion.ToInches(GetUnit(), GetUltracodeDensity()));
				((UltracodeBarcode)encoder).ErrorCorrectionLevel = (int)GetUltracodeEcc() + 1;
				encoder.SetText(GetValue());
				break;
			}
			// Shared steps for every case, including the Code 39 fallback. They run after each
			// case has already called SetText.
			encoder.SetShowCheck(GetBordered());
			encoder.SetShowFull(GetOutline());
			encoder.SetShowDigits(addChecksumForBuild);
			encoder.SetShowLabel(GetTextBelow());
			encoder.SetAltBarWidth(UnitConversion.ToInches(GetUnit(), GetThickness()));
			encoder.SetTrailingGap(UnitConversion.ToInches(GetUnit(), GetModuleWidth()));
			// Initialize runs only after every setting is in place. The bars, result text and
			// cache are read only after it.
			encoder.Initialize();
			// The new layout replaces renderOptions, so GetRenderOptions afterwards returns this
			// build's bars.
			SetRenderOptions(encoder.GetOrCreateBars());
			ResultData = encoder.GetResult();
			SetExtraParameters(encoder.GetCache());
		}
		catch (System.Exception ex)
		{
			// Every failure leaves through here, including CODE_NOT_VALID, VIN validation and
			// format errors. Fields changed before the failure keep their new values, and
			// extraParameters stays null.
			throw ex;
		}
	}

	/// <summary>
	/// Reports false at once when skip is true, and changes nothing. Otherwise it reads the key and
	/// code through ReportHelpers.ReadLicense if the key is empty, then picks a key set and asks
	/// LicenseKeyStore.Verify. Only a true result changes state: minimumWidth is raised, textColor
	/// is copied to cachedColor, and decodedText and encodedData are replaced with UTF-8 text from
	/// LicenseConstants.
	/// </summary>
	internal void CheckLicenseState(bool skip, out bool result)
	{
		if (!skip)
		{
			byte[] firstKey = null;
			byte[] secondKey = null;
			byte[] thirdKey = null;
			if (LicenseKey == null || LicenseKey.Length == 0)
			{
				ReportHelpers.ReadLicense(out LicenseKey, out LicenseCode);
			}
			// The symbology is tested first. A listed symbology uses the extended set whatever the
			// key contains, and only the others fall through to the key-content test.
			if (IsCompositeCapable(GetBarcodeType()))
			{
				firstKey = LicenseKeyStore.ExtendedKey1;
				secondKey = LicenseKeyStore.ExtendedKey2;
				thirdKey = LicenseKeyStore.ExtendedKey3;
			}
			else if (LicenseKey != null && LicenseKey.IndexOf(LicenseConstants.ExtendedMarker) != -1)
			{
				firstKey = LicenseKeyStore.ExtendedKey1;
				secondKey = LicenseKeyStore.ExtendedKey2;
				thirdKey = LicenseKeyStore.ExtendedKey3;
			}
			else
			{
				firstKey = LicenseKeyStore.StandardKey1;
				secondKey = LicenseKeyStore.StandardKey2;
				thirdKey = LicenseKeyStore.StandardKey3;
			}
			if (LicenseKeyStore.Verify(LicenseKey, LicenseCode, firstKey, secondKey, thirdKey))
			{
				// Widths of 8.0 or more are kept as they are.
				if (minimumWidth < 8.0)
				{
					minimumWidth = LicenseConstants.NoticeWidth;
				}
				cachedColor = textColor;
				decodedText = System.Text.Encoding.UTF8.GetString(LicenseConstants.NoticeText);
				encodedData = System.Text.Encoding.UTF8.GetString(LicenseConstants.NoticeData);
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
	/// True for each listed Symbology value and false for all others. CheckLicenseState uses it to
	/// choose the extended key set. A symbology added to the BuildSymbology switch but not to this
	/// list falls through to the key-content test.
	/// </summary>
	internal static bool IsCompositeCapable(Neodynamic.ReportingServices.Symbology symbology)
	{
		bool capable = false;
		Neodynamic.ReportingServices.Symbology current = symbology;
		switch (current)
		{
		case Neodynamic.ReportingServices.Symbology.Code16k:
		case Neodynamic.ReportingServices.Symbology.DataMatrix:
		case Neodynamic.ReportingServices.Symbology.Pdf417:
		case Neodynamic.ReportingServices.Symbology.QRCode:
		case Neodynamic.ReportingServices.Symbology.Semacode:
		case Neodynamic.ReportingServices.Symbology.AztecCode:
		case Neodynamic.ReportingServices.Symbology.CompactPdf417:
		case Neodynamic.ReportingServices.Symbology.MacroPdf417:
		case Neodynamic.ReportingServices.Symbology.MicroPdf417:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarTruncated:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14Truncated:
		case Neodynamic.ReportingServices.Symbology.Rss14Truncated:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarStacked:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14Stacked:
		case Neodynamic.ReportingServices.Symbology.Rss14Stacked:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectional:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectional:
		case Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectional:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarLimited:
		case Neodynamic.ReportingServices.Symbology.RssLimited:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarExpanded:
		case Neodynamic.ReportingServices.Symbology.RssExpanded:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStacked:
		case Neodynamic.ReportingServices.Symbology.RssExpandedStacked:
		case Neodynamic.ReportingServices.Symbology.MaxiCode:
		case Neodynamic.ReportingServices.Symbology.MicroQRCode:
		case Neodynamic.ReportingServices.Symbology.GS1DataMatrix:
		case Neodynamic.ReportingServices.Symbology.Ean13CCA:
		case Neodynamic.ReportingServices.Symbology.Ean13CCB:
		case Neodynamic.ReportingServices.Symbology.Ean8CCA:
		case Neodynamic.ReportingServices.Symbology.Ean8CCB:
		case Neodynamic.ReportingServices.Symbology.UpcACCA:
		case Neodynamic.ReportingServices.Symbology.UpcACCB:
		case Neodynamic.ReportingServices.Symbology.UpcECCA:
		case Neodynamic.ReportingServices.Symbology.UpcECCB:
		case Neodynamic.ReportingServices.Symbology.UccEan128CCA:
		case Neodynamic.ReportingServices.Symbology.UccEan128CCB:
		case Neodynamic.ReportingServices.Symbology.UccEan128CCC:
		case Neodynamic.ReportingServices.Symbology.GS1128CCA:
		case Neodynamic.ReportingServices.Symbology.GS1128CCB:
		case Neodynamic.ReportingServices.Symbology.GS1128CCC:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectionalCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14CCA:
		case Neodynamic.ReportingServices.Symbology.Rss14CCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarOmnidirectionalCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14CCB:
		case Neodynamic.ReportingServices.Symbology.Rss14CCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarTruncatedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14TruncatedCCA:
		case Neodynamic.ReportingServices.Symbology.Rss14TruncatedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarTruncatedCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14TruncatedCCB:
		case Neodynamic.ReportingServices.Symbology.Rss14TruncatedCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarLimitedCCA:
		case Neodynamic.ReportingServices.Symbology.RssLimitedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarLimitedCCB:
		case Neodynamic.ReportingServices.Symbology.RssLimitedCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedCCA:
		case Neodynamic.ReportingServices.Symbology.Rss14StackedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedCCB:
		case Neodynamic.ReportingServices.Symbology.Rss14StackedCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectionalCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectionalCCA:
		case Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectionalCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarStackedOmnidirectionalCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBar14StackedOmnidirectionalCCB:
		case Neodynamic.ReportingServices.Symbology.Rss14StackedOmnidirectionalCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedCCA:
		case Neodynamic.ReportingServices.Symbology.RssExpandedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedCCB:
		case Neodynamic.ReportingServices.Symbology.RssExpandedCCB:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStackedCCA:
		case Neodynamic.ReportingServices.Symbology.RssExpandedStackedCCA:
		case Neodynamic.ReportingServices.Symbology.GS1DataBarExpandedStackedCCB:
		case Neodynamic.ReportingServices.Symbology.RssExpandedStackedCCB:
		case Neodynamic.ReportingServices.Symbology.MICRE13B:
		case Neodynamic.ReportingServices.Symbology.GS1QRCode:
		case Neodynamic.ReportingServices.Symbology.Ppn:
		case Neodynamic.ReportingServices.Symbology.IFAsecurPharm:
		case Neodynamic.ReportingServices.Symbology.HibcLicDataMatrix:
		case Neodynamic.ReportingServices.Symbology.HibcLicQRCode:
		case Neodynamic.ReportingServices.Symbology.HibcLicAztecCode:
		case Neodynamic.ReportingServices.Symbology.HibcPasDataMatrix:
		case Neodynamic.ReportingServices.Symbology.HibcPasQRCode:
		case Neodynamic.ReportingServices.Symbology.HibcPasAztecCode:
		case Neodynamic.ReportingServices.Symbology.Isbt128DataMatrix:
		case Neodynamic.ReportingServices.Symbology.DeutschePostResponsePlusPostMatrix:
		case Neodynamic.ReportingServices.Symbology.HanXinCode:
		case Neodynamic.ReportingServices.Symbology.MailmarkCMDM:
		case Neodynamic.ReportingServices.Symbology.DotCode:
		case Neodynamic.ReportingServices.Symbology.GS1AztecCode:
		case Neodynamic.ReportingServices.Symbology.SwissQRCode:
		case Neodynamic.ReportingServices.Symbology.Pharmacode2D:
		case Neodynamic.ReportingServices.Symbology.JABCode:
		case Neodynamic.ReportingServices.Symbology.EPCQRCode:
		case Neodynamic.ReportingServices.Symbology.Code49:
		case Neodynamic.ReportingServices.Symbology.CodablockF:
		case Neodynamic.ReportingServices.Symbology.Tlc39:
		case Neodynamic.ReportingServices.Symbology.HibcLicCodablockF:
		case Neodynamic.ReportingServices.Symbology.HibcPasCodablockF:
		case Neodynamic.ReportingServices.Symbology.DINSpecQRCode:
		case Neodynamic.ReportingServices.Symbology.DINSpecDataMatrix:
		case Neodynamic.ReportingServices.Symbology.RectMicroQRCode:
		case Neodynamic.ReportingServices.Symbology.GS1RectMicroQRCode:
		case Neodynamic.ReportingServices.Symbology.VINQRCode:
		case Neodynamic.ReportingServices.Symbology.VINDataMatrix:
		case Neodynamic.ReportingServices.Symbology.Ultracode:
			capable = true;
			break;
		}
		return capable;
	}

	/// <summary>
	/// Replaces each escape character followed by two hex digits, in either case, with the byte
	/// they spell. With keepEscaped false, those bytes and the UTF-8 bytes of every other character
	/// are collected and decoded as UTF-8 at the end, so "A_41B" gives "AAB" and "_C3_A9" gives é.
	/// With keepEscaped true, the pair becomes ~h plus the uppercase digits, so "_4a" gives "~h4A".
	/// A null text throws.
	/// </summary>
	private string DecodeEscapedHex(string text, char escape, bool keepEscaped)
	{
		string hexDigits = default(string);
		System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
		System.Text.StringBuilder builder = keepEscaped ? new System.Text.StringBuilder() : null;
		System.Text.StringBuilder output;
		output = builder;
		hexDigits = "0123456789ABCDEFabcdef";
		int index = 0;
		int length = text.Length;
		while (index < length)
		{
			// The index + 2 < length test makes sure both hex digits exist before they are read.
			// An escape character without two hex digits after it is kept as an ordinary
			// character.
			if (text[index] == escape && index + 2 < length && hexDigits.IndexOf(text[index + 1]) >= 0 && hexDigits.IndexOf(text[index + 2]) >= 0)
			{
				if (keepEscaped)
				{
					output.Append("~h" + text.Substring(index + 1, 2).ToUpper());
				}
				else
				{
					bytes.Add(System.Convert.ToByte(text.Substring(index + 1, 2), 16));
				}
				index += 3;
			}
			else
			{
				if (keepEscaped)
				{
					output.Append(text, index, 1);
				}
				else
				{
					bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(text.Substring(index, 1)));
				}
				index++;
			}
		}
		if (keepEscaped)
		{
			return output.ToString();
		}
		// Byte runs that are not valid UTF-8 come out as replacement characters, not as an
		// exception.
		return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
	}

	/// <summary>
	/// Base64 or hex input is decoded to bytes and read as UTF-8. If decoding throws, or the
	/// encoding is neither of these, the text comes back unchanged. For example, hex "414243" gives
	/// "ABC", and text that is not valid Base64 is returned as given.
	/// </summary>
	private string DecodeValue(string text, Neodynamic.ReportingServices.CodeEncoding codeEncoding)
	{
		string decoded = default(string);
		if (codeEncoding == Neodynamic.ReportingServices.CodeEncoding.Base64)
		{
			try
			{
				string fromBase64 = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(text));
				decoded = fromBase64;
				return decoded;
			}
			catch
			{
			}
		}
		else if (codeEncoding == Neodynamic.ReportingServices.CodeEncoding.Hex)
		{
			try
			{
				string fromHex = System.Text.Encoding.UTF8.GetString(HexToBytes(text));
				decoded = fromHex;
				return decoded;
			}
			catch
			{
			}
		}
		return text;
	}

	/// <summary>
	/// Reads two characters per byte in base 16, accepting either case. An odd length makes the
	/// last Substring throw, which DecodeValue catches, so "414" leaves the value undecoded.
	/// </summary>
	private byte[] HexToBytes(string hex)
	{
		int length = hex.Length;
		byte[] bytes = new byte[length / 2];
		for (int index = 0; index < length; index += 2)
		{
			bytes[index / 2] = System.Convert.ToByte(hex.Substring(index, 2), 16);
		}
		return bytes;
	}
}
