/*
 * Keeps every barcode option in one BarcodeGenerator and draws it with a BarcodeRenderer onto a
 * Graphics surface, a Bitmap, encoded bytes or a stream. Most get/set pairs forward to the
 * generator, some with range checks, and several store values in generator members of other names.
 * Every output path runs PrepareLayout, which copies the static key and code in, reapplies
 * magnification, rescales the symbol when fit-to-size is on and auto-size off, and rebuilds it.
 * The output box is then sized from the measured symbol or from TopPadding and RightPadding taken
 * as width and height. Unit changes, pixel snapping and cloning reuse the validating setters.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

/// <summary>
/// Wraps the barcode settings and renders the barcode to images, streams or graphics surfaces.
/// </summary>
internal sealed class BarcodeGenerator2 : IDisposable, ICloneable
{
	/// <summary>
	/// Shared by every instance because the field is static. PrepareLayout copies it into the
	/// generator's LicenseKey before each layout. PrimaryCaptionValue and SetPrimaryCaptionValue
	/// read and write it, so setting it through one instance changes what all others use at their
	/// next render.
	/// </summary>
	private static string s_licenseKey = "";
	/// <summary>
	/// Static like s_licenseKey and copied into the generator's LicenseCode in PrepareLayout.
	/// CreateCopy has no need to copy either value because neither belongs to an instance.
	/// </summary>
	private static string s_licenseCode = "";
	/// <summary>
	/// Font object returned by the renderer after ApplyFont has written the caller's font settings
	/// into the generator. ReleaseFonts disposes it. Fit-to-size layout measures the caption with
	/// it, and ApplyMagnification rebuilds it from its own family when Bordered is set.
	/// </summary>
	private Font m_font;
	/// <summary>
	/// Second font, built by CreateSecondaryFont after ApplyAlternateFont. PrepareLayout measures
	/// the decoded text with it when fitting to size. ReleaseFonts disposes it.
	/// </summary>
	private Font m_alternateFont;
	/// <summary>
	/// Read and written only by ExtendedMode, SetExtendedMode and CreateCopy; no layout or drawing
	/// code in this class reads it.
	/// </summary>
	private bool m_extendedMode;
	/// <summary>
	/// Zero means off. A positive factor makes ApplyMagnification overwrite height, X dimension,
	/// thickness and clear area, and possibly border width and font, both when it is set and before
	/// every layout.
	/// </summary>
	private float m_magnification;
	/// <summary>
	/// Honoured only while m_autoSize is false. PrepareLayout then scales the symbol into a box of
	/// TopPadding by RightPadding, and the drawing code centres it in that box without adding the
	/// border around it.
	/// </summary>
	private bool m_fitToSize;
	/// <summary>
	/// Holds nearly all options and builds the symbol. GetSettings hands out this same instance,
	/// and PrepareLayout writes its scaled sizes straight into it, so those values persist after a
	/// render.
	/// </summary>
	private BarcodeGenerator m_generator = new BarcodeGenerator();
	/// <summary>
	/// Measures and draws the generator's symbol and creates the two font objects from the
	/// generator's font settings.
	/// </summary>
	private BarcodeRenderer m_renderer = new BarcodeRenderer();
	/// <summary>
	/// True by default, so the output box is the measured symbol plus the border on each side.
	/// While it is true, the fit-to-size scaling in PrepareLayout is skipped even if m_fitToSize is
	/// set.
	/// </summary>
	private bool m_autoSize = true;
	/// <summary>
	/// Stored and returned only by ViewMode and SetViewMode; the layout and drawing code here does
	/// not read it, and CreateCopy does not copy it.
	/// </summary>
	private DisplayMode m_displayMode = DisplayMode.Normal;
	/// <summary>
	/// Last size reported by MeasureBarcode, in inches, X as width and Y as height of the unrotated
	/// symbol. Both drawing paths overwrite it on each call and use it to size the auto box and to
	/// centre the symbol.
	/// </summary>
	private Point2D m_symbolSize = new Point2D(0d, 0d);
	/// <summary>
	/// Resolution that PrepareLayout treats as one pixel, that is 1/m_dpi inch, when fitting and
	/// when checking minimum sizes. The GetImage and SaveImage overloads that take a DPI set it
	/// from the X value; DrawBarcode and the overloads without DPI leave it, so they use whatever
	/// the last such call stored, or 96.
	/// </summary>
	private float m_dpi = 96f;

	/// <summary>
	/// Goes through the setters rather than the fields so the default font's settings pass through
	/// ApplyFont into the generator and both font objects are created by the renderer. The checksum
	/// option starts switched on.
	/// </summary>
	public BarcodeGenerator2()
	{
		//Set Default parameters
		SetFont(SystemFonts.DefaultFont);
		SetAlternateFont(SystemFonts.DefaultFont);
		SetUseChecksum(true);
	}

	/// <summary>
	/// Returns the live generator, not a copy. Changes made through it skip the range checks that
	/// this class's setters apply.
	/// </summary>
	internal BarcodeGenerator GetSettings()
	{
		return m_generator;
	}

	/// <summary>
	/// Reads the static s_licenseKey, so every instance returns the same value.
	/// </summary>
	public static string PrimaryCaptionValue()
	{
		return s_licenseKey;
	}

	public static void SetPrimaryCaptionValue(string value)
	{
		s_licenseKey = value;
	}

	public static string LicenseCode()
	{
		return s_licenseCode;
	}

	public static void SetLicenseCode(string value)
	{
		s_licenseCode = value;
	}

	/// <summary>
	/// Backed by the generator's ShowBorder flag; the name of this pair and the generator member
	/// differ, so search for both when tracing it.
	/// </summary>
	public bool HasQuietZone()
	{
		return m_generator.GetShowBorder();
	}

	public void SetHasQuietZone(bool value)
	{
		m_generator.SetShowBorder(value);
	}

	public bool Shadow()
	{
		return m_generator.GetShadow();
	}

	public void SetShadow(bool value)
	{
		m_generator.SetShadow(value);
	}

	/// <summary>
	/// Gets whether the output size is calculated from the symbol size.
	/// </summary>
	public bool AutoSize()
	{
		return m_autoSize;
	}

	public void SetAutoSize(bool value)
	{
		if (m_autoSize != value)
			m_autoSize = value;
	}

	/// <summary>
	/// Backed by the generator's Aztec layers value; the integer is passed through without a range
	/// check.
	/// </summary>
	public int ModuleWidth()
	{
		return m_generator.GetAztecLayers();
	}

	public void SetModuleWidth(int value)
	{
		m_generator.SetAztecLayers(value);
	}

	public AztecCodeFormat AztecFormat()
	{
		return m_generator.GetAztecFormat();
	}

	public void SetAztecFormat(AztecCodeFormat format)
	{
		m_generator.SetAztecFormat(format);
	}

	public double DataMatrixQuiet()
	{
		return m_generator.GetDataMatrixQuiet();
	}

	/// <summary>
	/// Zero and negative values throw ArgumentException. Most length setters below share this rule,
	/// and because ConvertUnits, SnapToPixels and CreateCopy write lengths back through these
	/// setters, a zero reaching any of them throws there as well.
	/// </summary>
	public void SetDataMatrixQuiet(double value)
	{
		if (value > 0d)
			m_generator.SetDataMatrixQuiet(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public int AztecCorrection()
	{
		return m_generator.GetAztecCorrection();
	}

	public void SetAztecCorrection(int value)
	{
		m_generator.SetAztecCorrection(value);
	}

	public Color BackgroundColor()
	{
		return m_generator.GetBackColor();
	}

	public void SetBackgroundColor(Color color)
	{
		m_generator.SetBackColor(color);
	}

	/// <summary>
	/// Returns the generator's canvas margins. Their four margins are taken off the available width
	/// and height when PrepareLayout fits the symbol to a size, and ConvertUnits, SnapToPixels and
	/// CreateCopy rewrite them through this getter.
	/// </summary>
	public PageMargins QuietZoneSettings()
	{
		return m_generator.GetCanvas();
	}

	public void SetQuietZoneSettings(PageMargins margins)
	{
		m_generator.SetCanvas(margins);
	}

	public BarcodeUnit Unit()
	{
		return m_generator.GetUnit();
	}

	/// <summary>
	/// Sets the unit and converts all dimensions to it.
	/// </summary>
	public void SetUnit(BarcodeUnit unit)
	{
		// ConvertUnits receives both the old and the new unit explicitly and rescales every stored
		// length; only then is the new unit recorded. If a setter inside ConvertUnits throws, the
		// lengths converted up to that point keep their converted values and the unit stays the
		// old one.
		ConvertUnits(m_generator.GetUnit(), unit);
		m_generator.SetUnit(unit);
	}

	public Color TextColor()
	{
		return m_generator.GetTextColor();
	}

	public void SetTextColor(Color color)
	{
		m_generator.SetTextColor(color);
	}

	public double XDimension()
	{
		return m_generator.GetXDimension();
	}

	public void SetXDimension(double value)
	{
		if (value > 0d)
			m_generator.SetXDimension(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double Offset()
	{
		return m_generator.GetOffset();
	}

	/// <summary>
	/// For the PDF417 types a fit-to-size layout overwrites Offset with the row height expressed as
	/// a multiple of Height.
	/// </summary>
	public void SetOffset(double value)
	{
		if (value > 0d)
			m_generator.SetOffset(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	/// <summary>
	/// PrepareLayout treats Height as its base length: it resets it to one pixel when fitting,
	/// scales it, and rejects a layout whose Height ends up below one pixel at m_dpi.
	/// </summary>
	public double Height()
	{
		return m_generator.GetHeight();
	}

	public void SetHeight(double value)
	{
		if (value > 0d)
			m_generator.SetHeight(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double ModuleSize()
	{
		return m_generator.GetModuleWidth();
	}

	public void SetModuleSize(double value)
	{
		m_generator.SetModuleWidth(value);
	}

	public BearerBarStyle BearerBar()
	{
		return m_generator.GetBearerBar();
	}

	public void SetBearerBar(BearerBarStyle bearerBar)
	{
		m_generator.SetBearerBar(bearerBar);
	}

	public double BearerBarWidth()
	{
		return m_generator.GetBearerBarWidth();
	}

	public void SetBearerBarWidth(double width)
	{
		if (width <= 0d)
			throw new ArgumentException("You must specify a number greater than zero.");
		m_generator.SetBearerBarWidth(width);
	}

	public Font Font()
	{
		return m_font;
	}

	/// <summary>
	/// ApplyFont runs first because it writes the font's name, size and style flags into the
	/// generator, and CreateTextFont is then given the updated generator. A null font skips
	/// ApplyFont, so the new m_font is built from the settings already stored.
	/// </summary>
	public void SetFont(Font font)
	{
		ApplyFont(font);
		m_font = m_renderer.CreateTextFont(ref m_generator);
	}

	public Color ForeColor()
	{
		return m_generator.GetForeColor();
	}

	public void SetForeColor(Color color)
	{
		m_generator.SetForeColor(color);
	}

	public Font AlternateFont()
	{
		return m_alternateFont;
	}

	/// <summary>
	/// Same order as SetFont: the second font's settings are written by ApplyAlternateFont before
	/// CreateSecondaryFont is given the generator. A null font leaves those settings unchanged.
	/// </summary>
	public void SetAlternateFont(Font font)
	{
		ApplyAlternateFont(font);
		m_alternateFont = m_renderer.CreateSecondaryFont(ref m_generator);
	}

	public Color CachedColor()
	{
		return m_generator.GetCachedColor();
	}

	public void SetCachedColor(Color color)
	{
		m_generator.SetCachedColor(color);
	}

	public Color BorderColor()
	{
		return m_generator.GetBorderColor();
	}

	public void SetBorderColor(Color color)
	{
		m_generator.SetBorderColor(color);
	}

	public double BarWidth()
	{
		// Backed by the generator's padding. The drawing code turns it into the border thickness
		// in inches, adds it on every side of the box in auto and fixed modes, and draws the
		// outline only when it is positive and BorderColor is not transparent. Fit-to-size
		// subtracts it twice from both budgets.
		return m_generator.GetPadding();
	}

	public void SetBarWidth(double value)
	{
		m_generator.SetPadding(value);
	}

	public double LeftPadding()
	{
		return m_generator.GetLeftPadding();
	}

	public void SetLeftPadding(double value)
	{
		m_generator.SetLeftPadding(value);
	}

	public CodabarStartStopChar CodabarStart()
	{
		return m_generator.GetCodabarStart();
	}

	public void SetCodabarStart(CodabarStartStopChar value)
	{
		m_generator.SetCodabarStart(value);
	}

	public CodabarStartStopChar CodabarStop()
	{
		return m_generator.GetCodabarStop();
	}

	public void SetCodabarStop(CodabarStartStopChar value)
	{
		m_generator.SetCodabarStop(value);
	}

	/// <summary>
	/// Gets the barcode's data.
	/// </summary>
	public string Value()
	{
		return m_generator.GetValue();
	}

	/// <summary>
	/// Sets the barcode's data.
	/// </summary>
	public void SetValue(string value)
	{
		m_generator.SetValue(value);
	}

	public Code128 Code128Variant()
	{
		return m_generator.GetCode128Variant();
	}

	public void SetCode128Variant(Code128 value)
	{
		m_generator.SetCode128Variant(value);
	}

	public Code16k Code16kVariant()
	{
		return m_generator.GetCode16kVariant();
	}

	public void SetCode16kVariant(Code16k value)
	{
		m_generator.SetCode16kVariant(value);
	}

	public Alignment LabelAlignment()
	{
		return m_generator.GetLabelAlignment();
	}

	public void SetLabelAlignment(Alignment value)
	{
		m_generator.SetLabelAlignment(value);
	}

	public DataMatrixEncoding DmEncoding()
	{
		return m_generator.GetDmEncoding();
	}

	public void SetDmEncoding(DataMatrixEncoding value)
	{
		m_generator.SetDmEncoding(value);
	}

	public DataMatrixFormat DmFormat()
	{
		return m_generator.GetDmFormat();
	}

	public void SetDmFormat(DataMatrixFormat value)
	{
		m_generator.SetDmFormat(value);
	}

	public double DataMatrixSize()
	{
		return m_generator.GetDataMatrixSize();
	}

	public void SetDataMatrixSize(double value)
	{
		if (value > 0d)
			m_generator.SetDataMatrixSize(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public bool GuardBars()
	{
		return m_generator.GetGuardBars();
	}

	public void SetGuardBars(bool value)
	{
		m_generator.SetGuardBars(value);
	}

	public bool Outline()
	{
		return m_generator.GetOutline();
	}

	public void SetOutline(bool value)
	{
		m_generator.SetOutline(value);
	}

	public bool Bordered()
	{
		return m_generator.GetBordered();
	}

	/// <summary>
	/// When true, PrepareLayout reserves caption height in fit-to-size layouts, and
	/// ApplyMagnification rebuilds the main font at a size tied to the factor.
	/// </summary>
	public void SetBordered(bool value)
	{
		m_generator.SetBordered(value);
	}

	public bool Compact()
	{
		return m_generator.GetCompact();
	}

	public void SetCompact(bool value)
	{
		m_generator.SetCompact(value);
	}

	public bool AddChecksum()
	{
		return m_generator.GetAddChecksum();
	}

	public void SetAddChecksum(bool value)
	{
		m_generator.SetAddChecksum(value);
	}

	public Supplement SupplementKind()
	{
		return m_generator.GetSupplemental();
	}

	public void SetSupplementKind(Supplement value)
	{
		m_generator.SetSupplemental(value);
	}

	public string SupplementText()
	{
		return m_generator.GetSupplementText();
	}

	/// <summary>
	/// Null or empty text is replaced by "0" and then formatted, giving "00" for two digits or
	/// "00000" for five. Other input must be digits only. Because FormatSupplementCode reads the
	/// current SupplementKind, set the kind before the text; with any other kind the stored text is
	/// empty.
	/// </summary>
	public void SetSupplementText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			m_generator.SetSupplementText(FormatSupplementCode("0"));
			return;
		}
		// One or more digits from start to end. In .NET the \d class also accepts Unicode decimal
		// digits, not just 0 to 9.
		if (!Regex.IsMatch(text, "^\\d{1,}$"))
			throw new ArgumentException("The Supplement Code must be a numeric value.");
		m_generator.SetSupplementText(FormatSupplementCode(text));
	}

	public double SupplementHeight()
	{
		return m_generator.GetSupplementHeight();
	}

	public void SetSupplementHeight(double value)
	{
		m_generator.SetSupplementHeight(value);
	}

	public double SupplementGap()
	{
		return m_generator.GetSupplementGap();
	}

	public void SetSupplementGap(double value)
	{
		m_generator.SetSupplementGap(value);
	}

	public bool UseChecksum()
	{
		return m_generator.GetUseChecksum();
	}

	public void SetUseChecksum(bool value)
	{
		m_generator.SetUseChecksum(value);
	}

	public bool TextBelow()
	{
		return m_generator.GetTextBelow();
	}

	public void SetTextBelow(bool value)
	{
		m_generator.SetTextBelow(value);
	}

	public double Thickness()
	{
		return m_generator.GetThickness();
	}

	public void SetThickness(double value)
	{
		m_generator.SetThickness(value);
	}

	public double RightPadding()
	{
		return m_generator.GetRightPadding();
	}

	/// <summary>
	/// Zero or negative input is ignored without an error, unlike most setters here. The drawing
	/// code uses RightPadding as the box height for None and Degree180, and PrepareLayout uses it
	/// as the available height when fitting.
	/// </summary>
	public void SetRightPadding(double value)
	{
		if (value > 0d)
			m_generator.SetRightPadding(value);
	}

	public bool HibcMode()
	{
		return m_generator.GetHibcMode();
	}

	public void SetHibcMode(bool value)
	{
		m_generator.SetHibcMode(value);
	}

	public string EncodedDisplay()
	{
		return m_generator.GetEncodedDisplay();
	}

	/// <summary>
	/// A non-blank value replaces ResultData as the caption that fit-to-size layouts measure when
	/// Bordered is set.
	/// </summary>
	public void SetEncodedDisplay(string value)
	{
		m_generator.SetEncodedDisplay(value);
	}

	public Isbt128DataStructure IsbtStructure()
	{
		return m_generator.GetIsbtStructure();
	}

	public void SetIsbtStructure(Isbt128DataStructure value)
	{
		m_generator.SetIsbtStructure(value);
	}

	public MaxiCodeModes MaxiMode()
	{
		return m_generator.GetMaxiMode();
	}

	public void SetMaxiMode(MaxiCodeModes value)
	{
		m_generator.SetMaxiMode(value);
	}

	public bool MaxiCodeFullSymbol()
	{
		return m_generator.GetMaxiCodeFullSymbol();
	}

	public void SetMaxiCodeFullSymbol(bool value)
	{
		m_generator.SetMaxiCodeFullSymbol(value);
	}

	public bool ShowLogo()
	{
		return m_generator.GetShowLogo();
	}

	public void SetShowLogo(bool value)
	{
		m_generator.SetShowLogo(value);
	}

	public int MaxiCodeSecurity()
	{
		return m_generator.GetMaxiCodeSecurity();
	}

	public void SetMaxiCodeSecurity(int value)
	{
		m_generator.SetMaxiCodeSecurity(value);
	}

	public int MaxiCodeStructure()
	{
		return m_generator.GetMaxiCodeStructure();
	}

	public void SetMaxiCodeStructure(int value)
	{
		m_generator.SetMaxiCodeStructure(value);
	}

	public MicroPdf417Version MicroPdfVersion()
	{
		return m_generator.GetMicroPdfVersion();
	}

	public void SetMicroPdfVersion(MicroPdf417Version value)
	{
		m_generator.SetMicroPdfVersion(value);
	}

	public MicroQRCodeVersion MicroQrVersion()
	{
		return m_generator.GetMicroQrVersion();
	}

	public void SetMicroQrVersion(MicroQRCodeVersion value)
	{
		m_generator.SetMicroQrVersion(value);
	}

	public bool ExtendedMode()
	{
		return m_extendedMode;
	}

	public void SetExtendedMode(bool value)
	{
		m_extendedMode = value;
	}

	public MsiChecksum ChecksumMode()
	{
		return m_generator.GetChecksumMode();
	}

	public void SetChecksumMode(MsiChecksum value)
	{
		m_generator.SetChecksumMode(value);
	}

	public double Pdf417Ratio()
	{
		return m_generator.GetPdf417Ratio();
	}

	/// <summary>
	/// Both ends are inclusive: 0 and 1 are accepted, anything outside throws.
	/// </summary>
	public void SetPdf417Ratio(double ratio)
	{
		if (ratio < 0d || ratio > 1d)
			throw new ArgumentException("The PDF417 Aspect Ratio must be a value between 0 and 1.");
		m_generator.SetPdf417Ratio(ratio);
	}

	public int PdfColumns()
	{
		return m_generator.GetPdfColumns();
	}

	/// <summary>
	/// Accepts 0 to 30 inclusive. When rows and columns are both 0 and fit-to-size is active,
	/// PrepareLayout sets the columns to 3 before building.
	/// </summary>
	public void SetPdfColumns(int columns)
	{
		if (columns > 30 || columns < 0)
			throw new ArgumentException("The number of columns must be a value between 0 and 30.");
		m_generator.SetPdfColumns(columns);
	}

	public Pdf417CompactionType PdfCompaction()
	{
		return m_generator.GetPdfCompaction();
	}

	public void SetPdfCompaction(Pdf417CompactionType value)
	{
		m_generator.SetPdfCompaction(value);
	}

	public Pdf417ErrorCorrection PdfErrorCorrection()
	{
		return m_generator.GetPdfErrorCorrection();
	}

	public void SetPdfErrorCorrection(Pdf417ErrorCorrection value)
	{
		m_generator.SetPdfErrorCorrection(value);
	}

	public string MacroFileName()
	{
		return m_generator.GetMacroFileName();
	}

	/// <summary>
	/// Checked against Pdf417Barcode.ValidationPattern. A null ID makes Regex.IsMatch throw
	/// ArgumentNullException before the pattern is applied.
	/// </summary>
	public void SetMacroFileName(string fileId)
	{
		if (!Regex.IsMatch(fileId, Pdf417Barcode.ValidationPattern))
			throw new ArgumentException("The File ID of the Macro PDF417 symbol must be a sequence of codeword. Each codeword value must be a number between 000 and 899. Example: \"123\", \"001002\", \"800700600\", etc.");
		m_generator.SetMacroFileName(fileId);
	}

	public int PdfRows()
	{
		return m_generator.GetPdfRows();
	}

	/// <summary>
	/// Zero is allowed as its own case; any other value must lie in 3 to 90, so 2 and 91 throw
	/// while 3 and 90 pass.
	/// </summary>
	public void SetPdfRows(int rows)
	{
		if (rows != 0 && (rows > 90 || rows < 3))
			throw new ArgumentException("The number of rows must be a value between 3 and 90. Set zero (0) so that Barcode Professional specifies it automatically.");
		m_generator.SetPdfRows(rows);
	}

	/// <summary>
	/// The count lives in the generator's MacroSegmentIndex member, and the index below lives in
	/// MacroFileId; the names are used as they stand.
	/// </summary>
	public int MacroSegmentCount()
	{
		return m_generator.GetMacroSegmentIndex();
	}

	/// <summary>
	/// Only the upper bound is checked: 99999 passes, 100000 throws.
	/// </summary>
	public void SetMacroSegmentCount(int count)
	{
		if (count > 99999)
			throw new ArgumentException("The Macro PDF417 Segment Count must be a value less than 99999.");
		m_generator.SetMacroSegmentIndex(count);
	}

	public int MacroSegmentIndex()
	{
		return m_generator.GetMacroFileId();
	}

	/// <summary>
	/// With a positive count the index must be below it: a count of 5 accepts 0 to 4 and rejects 5.
	/// A count of 0 skips that check and leaves only the 0 to 99998 range. The count is read at
	/// call time, so set it first.
	/// </summary>
	public void SetMacroSegmentIndex(int index)
	{
		if (MacroSegmentCount() > 0 && index >= MacroSegmentCount())
			throw new ArgumentException("The Macro PDF417 Segment Index must be a value less than Segment Count.");
		if (index < 0 || index > 99998)
			throw new ArgumentException("The Macro PDF417 Segment Index must be a value between 0 and 99998.");
		m_generator.SetMacroFileId(index);
	}

	public bool PdfCompact()
	{
		return m_generator.GetPdfCompact();
	}

	public void SetPdfCompact(bool value)
	{
		m_generator.SetPdfCompact(value);
	}

	public double ThirdGap()
	{
		return m_generator.GetThirdGap();
	}

	public void SetThirdGap(double value)
	{
		if (value > 0d)
			m_generator.SetThirdGap(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double SecondGap()
	{
		return m_generator.GetSecondGap();
	}

	public void SetSecondGap(double value)
	{
		if (value > 0d)
			m_generator.SetSecondGap(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double FirstGap()
	{
		return m_generator.GetFirstGap();
	}

	public void SetFirstGap(double value)
	{
		if (value > 0d)
			m_generator.SetFirstGap(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double PlanetGap()
	{
		return m_generator.GetGap();
	}

	public void SetPlanetGap(double value)
	{
		if (value > 0d)
			m_generator.SetGap(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double PlanetBottomPadding()
	{
		return m_generator.GetBottomPadding();
	}

	public void SetPlanetBottomPadding(double value)
	{
		if (value > 0d)
			m_generator.SetBottomPadding(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double Gap()
	{
		return m_generator.GetGap();
	}

	public void SetGap(double value)
	{
		if (value > 0d)
			m_generator.SetGap(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double BottomPadding()
	{
		return m_generator.GetBottomPadding();
	}

	public void SetBottomPadding(double value)
	{
		if (value > 0d)
			m_generator.SetBottomPadding(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double BarWidthA()
	{
		return m_generator.GetBarWidthA();
	}

	public void SetBarWidthA(double value)
	{
		if (value > 0d)
			m_generator.SetBarWidthA(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double BarWidthB()
	{
		return m_generator.GetBarWidthB();
	}

	public void SetBarWidthB(double value)
	{
		if (value > 0d)
			m_generator.SetBarWidthB(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public double BarWidthC()
	{
		return m_generator.GetBarWidthC();
	}

	public void SetBarWidthC(double value)
	{
		if (value > 0d)
			m_generator.SetBarWidthC(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public bool Shortened()
	{
		return m_generator.GetShortened();
	}

	public void SetShortened(bool value)
	{
		m_generator.SetShortened(value);
	}

	public string QrCharset()
	{
		return m_generator.GetQrCharset();
	}

	public void SetQrCharset(string value)
	{
		m_generator.SetQrCharset(value);
	}

	public QRCodeEncoding QrEncoding()
	{
		return m_generator.GetQrEncoding();
	}

	public void SetQrEncoding(QRCodeEncoding value)
	{
		m_generator.SetQrEncoding(value);
	}

	public QRCodeErrorCorrectionLevel QrErrorCorrection()
	{
		return m_generator.GetQrErrorCorrection();
	}

	public void SetQrErrorCorrection(QRCodeErrorCorrectionLevel value)
	{
		m_generator.SetQrErrorCorrection(value);
	}

	public QRCodeVersion QrVersion()
	{
		return m_generator.GetQrVersion();
	}

	public void SetQrVersion(QRCodeVersion value)
	{
		m_generator.SetQrVersion(value);
	}

	public double QuietZone()
	{
		return m_generator.GetQuietZone();
	}

	public void SetQuietZone(double value)
	{
		if (value > 0d)
			m_generator.SetQuietZone(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public bool HasLinearCheck()
	{
		return m_generator.GetHasLinearCheck();
	}

	public void SetHasLinearCheck(bool value)
	{
		m_generator.SetHasLinearCheck(value);
	}

	public double ClearArea()
	{
		return m_generator.GetClearArea();
	}

	/// <summary>
	/// Zero is accepted here, unlike most lengths. The drawing code takes twice this value off the
	/// view port width, and fit-to-size takes it twice off the available width.
	/// </summary>
	public void SetClearArea(double value)
	{
		if (value >= 0d)
			m_generator.SetClearArea(value);
		else
			throw new ArgumentException("You must specify a number equal or greater than zero.");
	}

	public Rotate Rotation()
	{
		return m_generator.GetRotation();
	}

	/// <summary>
	/// Sets the rotation; switching between horizontal and vertical swaps the right and top paddings.
	/// </summary>
	public void SetRotation(Rotate rotation)
	{
		// Only a change of rotation does anything. Moving between the horizontal pair (None,
		// Degree180) and the vertical pair (Degree90, Degree270) swaps RightPadding and
		// TopPadding; staying within a pair only stores the rotation. Example: None to Degree90
		// with RightPadding 1 and TopPadding 2 ends with RightPadding 2 and TopPadding 1.
		if (rotation != m_generator.GetRotation())
		{
			// Captured before SetRightPadding overwrites it, so the old right value can be moved
			// to TopPadding.
			double rightPadding = RightPadding();
			if (rotation == Rotate.None || rotation == Rotate.Degree180)
			{
				if (m_generator.GetRotation() == Rotate.Degree90 || m_generator.GetRotation() == Rotate.Degree270)
				{
					m_generator.SetRotation(rotation);
					// Both padding setters ignore values of zero or below, so a zero on one side
					// is not carried across and the side it would have replaced keeps its previous
					// value.
					SetRightPadding(TopPadding());
					SetTopPadding(rightPadding);
					return;
				}
				m_generator.SetRotation(rotation);
				return;
			}
			if (rotation == Rotate.Degree90 || rotation == Rotate.Degree270)
			{
				if (m_generator.GetRotation() == Rotate.None || m_generator.GetRotation() == Rotate.Degree180)
				{
					m_generator.SetRotation(rotation);
					SetRightPadding(TopPadding());
					SetTopPadding(rightPadding);
					return;
				}
				m_generator.SetRotation(rotation);
			}
		}
	}

	public int MaxiCodeSize()
	{
		return m_generator.GetMaxiCodeSize();
	}

	public void SetMaxiCodeSize(int value)
	{
		m_generator.SetMaxiCodeSize(value);
	}

	public Symbology BarcodeType()
	{
		return m_generator.GetBarcodeType();
	}

	/// <summary>
	/// The type decides which scaling branch PrepareLayout takes, which minimum-size checks it
	/// applies, and which gap pair ConvertUnits and SnapToPixels rewrite.
	/// </summary>
	public void SetBarcodeType(Symbology value)
	{
		m_generator.SetBarcodeType(value);
	}

	public TelepenEncoding TelepenMode()
	{
		return m_generator.GetTelepenMode();
	}

	public void SetTelepenMode(TelepenEncoding value)
	{
		m_generator.SetTelepenMode(value);
	}

	public string DecodedText()
	{
		return m_generator.GetDecodedText();
	}

	/// <summary>
	/// Non-empty decoded text reserves its measured height, taken with the alternate font, in
	/// fit-to-size layouts.
	/// </summary>
	public void SetDecodedText(string value)
	{
		m_generator.SetDecodedText(value);
	}

	public Alignment TextAlignment()
	{
		return m_generator.GetTextAlignment();
	}

	public void SetTextAlignment(Alignment value)
	{
		m_generator.SetTextAlignment(value);
	}

	public DisplayMode ViewMode()
	{
		return m_displayMode;
	}

	public void SetViewMode(DisplayMode value)
	{
		m_displayMode = value;
	}

	public double Spacing()
	{
		return m_generator.GetSpacing();
	}

	/// <summary>
	/// No range check; PrepareLayout subtracts the spacing from the available height when fitting.
	/// </summary>
	public void SetSpacing(double value)
	{
		m_generator.SetSpacing(value);
	}

	public UpcE UpcEVariant()
	{
		return m_generator.GetUpcEVariant();
	}

	public void SetUpcEVariant(UpcE value)
	{
		m_generator.SetUpcEVariant(value);
	}

	public bool ShowHumanReadable()
	{
		return m_generator.GetShowHumanReadable();
	}

	public void SetShowHumanReadable(bool value)
	{
		m_generator.SetShowHumanReadable(value);
	}

	public FIM FimType()
	{
		return m_generator.GetFimType();
	}

	public void SetFimType(FIM value)
	{
		m_generator.SetFimType(value);
	}

	public int HorizontalBarsCount()
	{
		return m_generator.GetHorizontalBarsCount();
	}

	public void SetHorizontalBarsCount(int count)
	{
		if (count <= 0)
			throw new ArgumentException("You must specify an integer number greater than zero.");
		m_generator.SetHorizontalBarsCount(count);
	}

	public double TopPadding()
	{
		return m_generator.GetTopPadding();
	}

	/// <summary>
	/// Like SetRightPadding, zero or negative input is ignored. TopPadding is the box width for
	/// None and Degree180 in the drawing code and the available width when fitting.
	/// </summary>
	public void SetTopPadding(double value)
	{
		if (value > 0d)
			m_generator.SetTopPadding(value);
	}

	public string Pdf417Segment()
	{
		return m_generator.GetPdf417Segment();
	}

	public void SetPdf417Segment(string value)
	{
		m_generator.SetPdf417Segment(value);
	}

	public string Header()
	{
		return m_generator.GetHeader();
	}

	public void SetHeader(string value)
	{
		m_generator.SetHeader(value);
	}

	public int DataMatrixSegmentCount()
	{
		return m_generator.GetDataMatrixRows();
	}

	/// <summary>
	/// Accepts 1 to 16 inclusive. The count is stored in the generator's DataMatrixRows member.
	/// </summary>
	public void SetDataMatrixSegmentCount(int count)
	{
		if (count < 1 || count > 16)
			throw new ArgumentException("The Data Matrix Segment Count must be a value less than 16.");
		m_generator.SetDataMatrixRows(count);
	}

	public int DataMatrixSegmentIndex()
	{
		return m_generator.GetDataMatrixColumns();
	}

	/// <summary>
	/// The index may equal the count: with a count of 4, index 4 passes and 5 throws. The range
	/// check that follows accepts 0 to 16. The index is stored in the generator's DataMatrixColumns
	/// member.
	/// </summary>
	public void SetDataMatrixSegmentIndex(int index)
	{
		if (DataMatrixSegmentCount() > 0 && index > DataMatrixSegmentCount())
			throw new ArgumentException("The Data Matrix Symbol Index must be a value less than or equal to Segment Count.");
		if (index < 0 || index > 16)
			throw new ArgumentException("The Data Matrix Symbol Index must be a value between 1 and 16.");
		m_generator.SetDataMatrixColumns(index);
	}

	public string DataMatrixFileId()
	{
		return m_generator.GetDataMatrixRegion();
	}

	/// <summary>
	/// Validation is delegated to DataMatrixBarcode.IsValidFileId. The ID is stored in the
	/// generator's DataMatrixRegion member, which DataMatrixFileId reads back.
	/// </summary>
	public void SetDataMatrixFileId(string fileId)
	{
		if (!DataMatrixBarcode.IsValidFileId(fileId))
			throw new ArgumentException("The File ID of the Data Matrix symbol must be a sequence of codeword. Each codeword value must be a number between 001 and 254. Example: \"001001\"");
		m_generator.SetDataMatrixRegion(fileId);
	}

	public double ClearBand()
	{
		return m_generator.GetClearBand();
	}

	public void SetClearBand(double value)
	{
		m_generator.SetClearBand(value);
	}

	public string CharacterWidths()
	{
		return m_generator.GetCharacterWidths();
	}

	public void SetCharacterWidths(string value)
	{
		m_generator.SetCharacterWidths(value);
	}

	public string SpacingList()
	{
		return m_generator.GetSpacingList();
	}

	public void SetSpacingList(string value)
	{
		m_generator.SetSpacingList(value);
	}

	public bool AztecCompact()
	{
		return m_generator.GetAztecCompact();
	}

	public void SetAztecCompact(bool value)
	{
		m_generator.SetAztecCompact(value);
	}

	public string EncodingName()
	{
		return m_generator.GetMacroFileExtension();
	}

	/// <summary>
	/// Sets the text encoding by name or code page.
	/// </summary>
	public void SetEncoding(string encoding)
	{
		// The string is first tried as an encoding name; if that throws, it is parsed as an
		// integer code page and tried again, so a code page number written as digits passes on the
		// second attempt. Only when both fail is ArgumentException thrown. The string as given is
		// stored in the generator's MacroFileExtension member, which EncodingName reads.
		try
		{
			System.Text.Encoding.GetEncoding(encoding);
		}
		catch
		{
			try
			{
				System.Text.Encoding.GetEncoding(int.Parse(encoding));
			}
			catch
			{
				throw new ArgumentException("Invalid encoding name or code page.");
			}
		}
		m_generator.SetMacroFileExtension(encoding);
	}

	/// <summary>
	/// Gets whether the current settings build a valid symbol.
	/// </summary>
	public bool IsValid()
	{
		// Runs a full BuildSymbology on the current settings. Any exception means false and is
		// discarded, so the reason is not reported to the caller.
		return TryBuild();
	}

	public TextRenderingHint TextHint()
	{
		return m_generator.GetTextHint();
	}

	public void SetTextHint(TextRenderingHint value)
	{
		m_generator.SetTextHint(value);
	}

	public bool DigitsFlag()
	{
		return m_generator.GetDigitsFlag();
	}

	public void SetDigitsFlag(bool value)
	{
		m_generator.SetDigitsFlag(value);
	}

	public float Magnification()
	{
		return m_magnification;
	}

	/// <summary>
	/// Negative factors throw. Zero is stored and switches magnification off, so ApplyMagnification
	/// then leaves all sizes alone. A positive factor is applied at once and again before every
	/// layout.
	/// </summary>
	public void SetMagnification(float magnification)
	{
		if (magnification < 0f)
			throw new ArgumentException("The Magnification factor must be a number greater than or equals to zero.");
		m_magnification = magnification;
		ApplyMagnification();
	}

	/// <summary>
	/// Derives every size from base lengths given in millimetres, converted to the current unit,
	/// then multiplied by the factor. It runs nothing when the factor is zero.
	/// </summary>
	private void ApplyMagnification()
	{
		if (m_magnification > 0f)
		{
			// Width base of 25.91 mm by default, 21.3 mm for the five types listed in the
			// condition below.
			double symbolWidth = 25.91;
			if (BarcodeType() == Symbology.Ean8 || BarcodeType() == Symbology.Ean8CCA || BarcodeType() == Symbology.Ean8CCB || BarcodeType() == Symbology.Jan8 || BarcodeType() == Symbology.EanVelocity)
			{
				symbolWidth = 21.3;
			}
			// Worked example in millimetres with factor 2: base 0.33 and width 25.91 give
			// thickness 25.91 + 5 × 0.33 = 27.56 and clear area 11 × 0.33 = 3.63. After scaling,
			// Height is 0.66, XDimension 51.82, Thickness 55.12 and ClearArea 7.26.
			double module = UnitConversion.ConvertUnit(BarcodeUnit.Millimeter, 0.33, Unit());
			double width = UnitConversion.ConvertUnit(BarcodeUnit.Millimeter, symbolWidth, Unit());
			double thickness = width + 5d * module;
			double clearArea = module * 11d;
			// The border is a tenth of an inch per unit of factor, so factor 2 gives 0.2 inch
			// converted to the current unit. It is written only when the border width is already
			// positive, so magnification never turns a border on.
			double border = UnitConversion.ConvertUnit(BarcodeUnit.Inch, m_magnification / 10f, Unit());
			SetHeight(module * m_magnification);
			SetXDimension(width * m_magnification);
			SetThickness(thickness * m_magnification);
			SetClearArea(clearArea * m_magnification);
			if (BarWidth() > 0d)
			{
				SetBarWidth(border);
			}
			// With Bordered set, the main font is rebuilt from the current font's family at 8
			// points times the factor, for example 16 points at factor 2.
			if (Bordered())
			{
				SetFont(new Font(Font().FontFamily, 8f * m_magnification));
			}
		}
	}

	public bool HibcFormat()
	{
		return m_generator.GetHibcFormat();
	}

	public void SetHibcFormat(bool value)
	{
		m_generator.SetHibcFormat(value);
	}

	public string DataFormat()
	{
		return m_generator.GetDataFormat();
	}

	public void SetDataFormat(string value)
	{
		m_generator.SetDataFormat(value);
	}

	public string CaptionFormat()
	{
		return m_generator.GetCaptionFormat();
	}

	public void SetCaptionFormat(string value)
	{
		m_generator.SetCaptionFormat(value);
	}

	/// <summary>
	/// Gets whether dimensions are rounded to whole device pixels before drawing.
	/// </summary>
	public bool RoundToPixels()
	{
		// Backed by the generator's ItfBearer member. When true, SnapToPixels and the location and
		// size rounding in the drawing paths run before each layout.
		return m_generator.GetItfBearer();
	}

	public void SetRoundToPixels(bool value)
	{
		m_generator.SetItfBearer(value);
	}

	public string HanXinText()
	{
		return m_generator.GetHanXinText();
	}

	public void SetHanXinText(string value)
	{
		m_generator.SetHanXinText(value);
	}

	public HanXinCodeEncoding HanXinEncoding()
	{
		return m_generator.GetHanXinEncoding();
	}

	public void SetHanXinEncoding(HanXinCodeEncoding value)
	{
		m_generator.SetHanXinEncoding(value);
	}

	public HanXinCodeErrorCorrectionLevel HanXinErrorLevel()
	{
		return m_generator.GetHanXinErrorLevel();
	}

	public void SetHanXinErrorLevel(HanXinCodeErrorCorrectionLevel value)
	{
		m_generator.SetHanXinErrorLevel(value);
	}

	public HanXinCodeVersion HanXinVersion()
	{
		return m_generator.GetHanXinVersion();
	}

	public void SetHanXinVersion(HanXinCodeVersion value)
	{
		m_generator.SetHanXinVersion(value);
	}

	public double HanXinSize()
	{
		return m_generator.GetHanXinSize();
	}

	public void SetHanXinSize(double value)
	{
		if (value > 0d)
			m_generator.SetHanXinSize(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public bool HanXinCompliant()
	{
		return m_generator.GetHanXinCompliant();
	}

	public void SetHanXinCompliant(bool value)
	{
		m_generator.SetHanXinCompliant(value);
	}

	public ItfHmark ItfStartMark()
	{
		return m_generator.GetItfStartMark();
	}

	public void SetItfStartMark(ItfHmark value)
	{
		m_generator.SetItfStartMark(value);
	}

	public ItfHmark ItfStopMark()
	{
		return m_generator.GetItfStopMark();
	}

	public void SetItfStopMark(ItfHmark value)
	{
		m_generator.SetItfStopMark(value);
	}

	/// <summary>
	/// Returns the generator's table itself. PrepareLayout reads row counts such as Pdf417Rows,
	/// Code16kRows, Code49Rows, CodablockFRows and DataBarStackedRows from it and casts them to
	/// int.
	/// </summary>
	public Hashtable ExtraParameters()
	{
		return m_generator.GetExtraParameters();
	}

	public string AdditionalData()
	{
		return m_generator.GetAdditionalData();
	}

	/// <summary>
	/// Sets an image given as a file path or as Base64 content.
	/// </summary>
	public void SetAdditionalData(string image)
	{
		// ToImageData turns a file path into Base64 PNG content or checks that the text already
		// decodes as Base64, so the generator always receives a Base64 string.
		m_generator.SetAdditionalData(ToImageData(image));
	}

	public string SecondaryData()
	{
		return m_generator.GetSecondaryData();
	}

	/// <summary>
	/// Sets an image given as a file path or as Base64 content.
	/// </summary>
	public void SetSecondaryData(string image)
	{
		m_generator.SetSecondaryData(ToImageData(image));
	}

	public LogoPosition LogoPlacement()
	{
		return m_generator.GetLogoPlacement();
	}

	public void SetLogoPlacement(LogoPosition value)
	{
		m_generator.SetLogoPlacement(value);
	}

	public int LogoWidth()
	{
		return m_generator.GetLogoWidth();
	}

	public void SetLogoWidth(int value)
	{
		m_generator.SetLogoWidth(value);
	}

	public int LogoOpacity()
	{
		return m_generator.GetLogoHeight();
	}

	/// <summary>
	/// Accepts 1 to 100 inclusive; other values throw ArgumentOutOfRangeException. The opacity is
	/// stored in the generator's LogoHeight member, which LogoOpacity reads back.
	/// </summary>
	public void SetLogoOpacity(int opacity)
	{
		if (opacity < 1 || opacity > 100)
			throw new ArgumentOutOfRangeException("ArtLogoImageOpacity must be a value from 1 to 100 (fully opaque).");
		m_generator.SetLogoHeight(opacity);
	}

	public bool ShowAddOn()
	{
		return m_generator.GetShowAddOn();
	}

	public void SetShowAddOn(bool value)
	{
		m_generator.SetShowAddOn(value);
	}

	public double DotWidth()
	{
		return m_generator.GetDotWidth();
	}

	public void SetDotWidth(double value)
	{
		if (value > 0d)
			m_generator.SetDotWidth(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public bool DotInvert()
	{
		return m_generator.GetDotInvert();
	}

	public void SetDotInvert(bool value)
	{
		m_generator.SetDotInvert(value);
	}

	public int DotRows()
	{
		return m_generator.GetDotRows();
	}

	/// <summary>
	/// Zero or any value above 5 is accepted: 5 throws and 6 passes. No upper limit is checked
	/// here.
	/// </summary>
	public void SetDotRows(int value)
	{
		if (value != 0 && value <= 5)
			throw new ArgumentException("The number of columns must be zero or a value between 5 and 200.");
		m_generator.SetDotRows(value);
	}

	public int DotColumns()
	{
		return m_generator.GetDotColumns();
	}

	/// <summary>
	/// Same rule as SetDotRows: zero, or a value above 5.
	/// </summary>
	public void SetDotColumns(int value)
	{
		if (value != 0 && value <= 5)
			throw new ArgumentException("The number of rows must be zero or a value between 5 and 200.");
		m_generator.SetDotColumns(value);
	}

	public string DotText()
	{
		return m_generator.GetDotText();
	}

	public void SetDotText(string value)
	{
		m_generator.SetDotText(value);
	}

	public DotCodeModuleShape DotShape()
	{
		return m_generator.GetDotShape();
	}

	public void SetDotShape(DotCodeModuleShape value)
	{
		m_generator.SetDotShape(value);
	}

	/// <summary>
	/// Gets whether the symbol is scaled to fill the given size.
	/// </summary>
	public bool FitToSize()
	{
		return m_fitToSize;
	}

	/// <summary>
	/// Also sets the generator's visible flag to true, whichever value is given.
	/// </summary>
	public void SetFitToSize(bool value)
	{
		m_fitToSize = value;
		m_generator.SetVisible(true);
	}

	/// <summary>
	/// Backed by the generator's DotRatio member. The drawing code passes it as the corner radius
	/// of the border path, and ConvertUnits and SnapToPixels treat it as a length.
	/// </summary>
	public double CornerRadius()
	{
		return m_generator.GetDotRatio();
	}

	public void SetCornerRadius(double value)
	{
		m_generator.SetDotRatio(value);
	}

	public bool DotCheck()
	{
		return m_generator.GetDotCheck();
	}

	public void SetDotCheck(bool value)
	{
		m_generator.SetDotCheck(value);
	}

	public Pharmacode2DTriggerMark PharmaTrigger()
	{
		return m_generator.GetPharmaTrigger();
	}

	public void SetPharmaTrigger(Pharmacode2DTriggerMark value)
	{
		m_generator.SetPharmaTrigger(value);
	}

	public Pharmacode2DColorFields PharmaColors()
	{
		return m_generator.GetPharmaColors();
	}

	public void SetPharmaColors(Pharmacode2DColorFields value)
	{
		m_generator.SetPharmaColors(value);
	}

	/// <summary>
	/// The eight cell colours are kept as 32-bit ARGB integers. Color.FromArgb builds an unnamed
	/// colour, so comparing the result with a named colour such as Color.Red using == gives false
	/// even when the ARGB values match; compare ToArgb values when testing them.
	/// </summary>
	public Color PharmaCell0()
	{
		return Color.FromArgb(m_generator.GetPharmaCell0());
	}

	public void SetPharmaCell0(Color color)
	{
		m_generator.SetPharmaCell0(color.ToArgb());
	}

	public Color PharmaCell1()
	{
		return Color.FromArgb(m_generator.GetPharmaCell1());
	}

	public void SetPharmaCell1(Color color)
	{
		m_generator.SetPharmaCell1(color.ToArgb());
	}

	public Color PharmaCell2()
	{
		return Color.FromArgb(m_generator.GetPharmaCell2());
	}

	public void SetPharmaCell2(Color color)
	{
		m_generator.SetPharmaCell2(color.ToArgb());
	}

	public Color PharmaCell3()
	{
		return Color.FromArgb(m_generator.GetPharmaCell3());
	}

	public void SetPharmaCell3(Color color)
	{
		m_generator.SetPharmaCell3(color.ToArgb());
	}

	public Color PharmaCell4()
	{
		return Color.FromArgb(m_generator.GetPharmaCell4());
	}

	public void SetPharmaCell4(Color color)
	{
		m_generator.SetPharmaCell4(color.ToArgb());
	}

	public Color PharmaCell5()
	{
		return Color.FromArgb(m_generator.GetPharmaCell5());
	}

	public void SetPharmaCell5(Color color)
	{
		m_generator.SetPharmaCell5(color.ToArgb());
	}

	public Color PharmaCell6()
	{
		return Color.FromArgb(m_generator.GetPharmaCell6());
	}

	public void SetPharmaCell6(Color color)
	{
		m_generator.SetPharmaCell6(color.ToArgb());
	}

	public Color PharmaCell7()
	{
		return Color.FromArgb(m_generator.GetPharmaCell7());
	}

	public void SetPharmaCell7(Color color)
	{
		m_generator.SetPharmaCell7(color.ToArgb());
	}

	public int ChannelPattern()
	{
		return m_generator.GetChannelPattern();
	}

	/// <summary>
	/// Accepts 3 to 8 inclusive.
	/// </summary>
	public void SetChannelPattern(int value)
	{
		if (value < 3 || value > 8)
			throw new ArgumentException("The Channel Code must be an integer value between 3 and 8.");
		m_generator.SetChannelPattern(value);
	}

	public double JabHeight()
	{
		return m_generator.GetJabHeight();
	}

	public void SetJabHeight(double value)
	{
		if (value > 0d)
			m_generator.SetJabHeight(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public int JabColumns()
	{
		return m_generator.GetJabColumns();
	}

	public void SetJabColumns(int value)
	{
		m_generator.SetJabColumns(value);
	}

	public int JabRows()
	{
		return m_generator.GetJabRows();
	}

	public void SetJabRows(int value)
	{
		m_generator.SetJabRows(value);
	}

	public string JabStart()
	{
		return m_generator.GetJabStart();
	}

	public void SetJabStart(string value)
	{
		m_generator.SetJabStart(value);
	}

	public string JabEnd()
	{
		return m_generator.GetJabEnd();
	}

	public void SetJabEnd(string value)
	{
		m_generator.SetJabEnd(value);
	}

	public string JabPalette()
	{
		return m_generator.GetJabPalette();
	}

	public void SetJabPalette(string value)
	{
		m_generator.SetJabPalette(value);
	}

	public bool Code11Bit()
	{
		return m_generator.GetCode11Bit();
	}

	public void SetCode11Bit(bool value)
	{
		m_generator.SetCode11Bit(value);
	}

	public double Tlc39Height()
	{
		return m_generator.GetTlc39Height();
	}

	public void SetTlc39Height(double value)
	{
		m_generator.SetTlc39Height(value);
	}

	public double Tlc39Gap()
	{
		return m_generator.GetTlc39Gap();
	}

	public void SetTlc39Gap(double value)
	{
		m_generator.SetTlc39Gap(value);
	}

	public RectMicroQRCodeVersion RectMicroVersion()
	{
		return m_generator.GetRectMicroVersion();
	}

	public void SetRectMicroVersion(RectMicroQRCodeVersion value)
	{
		m_generator.SetRectMicroVersion(value);
	}

	public double UltracodeDensity()
	{
		return m_generator.GetUltracodeDensity();
	}

	public void SetUltracodeDensity(double value)
	{
		if (value > 0d)
			m_generator.SetUltracodeDensity(value);
		else
			throw new ArgumentException("You must specify a number greater than zero.");
	}

	public UltracodeErrorCorrection UltracodeEcc()
	{
		return m_generator.GetUltracodeEcc();
	}

	public void SetUltracodeEcc(UltracodeErrorCorrection value)
	{
		m_generator.SetUltracodeEcc(value);
	}

	public QRCodeMask QrMask()
	{
		return m_generator.GetQrMask();
	}

	public void SetQrMask(QRCodeMask value)
	{
		m_generator.SetQrMask(value);
	}

	public ArtModuleShape ArtModule()
	{
		return m_generator.GetArtModule();
	}

	public void SetArtModule(ArtModuleShape value)
	{
		m_generator.SetArtModule(value);
	}

	public ArtFinderShape ArtFinder()
	{
		return m_generator.GetArtFinder();
	}

	public void SetArtFinder(ArtFinderShape value)
	{
		m_generator.SetArtFinder(value);
	}

	public bool ArtShaded()
	{
		return m_generator.GetArtShaded();
	}

	public void SetArtShaded(bool value)
	{
		m_generator.SetArtShaded(value);
	}

	public CodeEncoding CharacterEncoding()
	{
		return m_generator.GetEncoding();
	}

	public void SetCharacterEncoding(CodeEncoding value)
	{
		m_generator.SetEncoding(value);
	}

	/// <summary>
	/// An existing file is loaded, re-encoded as PNG in memory and returned as Base64, so any
	/// format Image.FromFile reads ends up as PNG. Any other string must decode as Base64 and is
	/// returned unchanged; every decode failure, including the ArgumentNullException for null,
	/// becomes one ArgumentException.
	/// </summary>
	private string ToImageData(string source)
	{
		if (File.Exists(source))
		{
			// The image and the stream are both disposed on return, so Image.FromFile does not
			// leave the file locked.
			using (Image image = Image.FromFile(source))
			{
				using (MemoryStream stream = new MemoryStream())
				{
					image.Save(stream, ImageFormat.Png);
					return Convert.ToBase64String(stream.ToArray());
				}
			}
		}
		//try to convert content to Base64
		try
		{
			Convert.FromBase64String(source);
		}
		catch
		{
			throw new ArgumentException("Invalid image file path or Base64 image content.");
		}
		return source;
	}

	/// <summary>
	/// Same output as GetImage(): a 96 DPI bitmap in the auto, fit or fixed size, with m_dpi left
	/// as it was. The caller owns the returned image and disposes it.
	/// </summary>
	public Image GetPreviewImage()
	{
		return RenderBitmap(ImageFormat.Bmp, 96f, SizeF.Empty);
	}

	/// <summary>
	/// Digits2 keeps the first two characters or pads on the left with zeros: "7" becomes "07" and
	/// "123" becomes "12". Digits5 works the same way at five: "42" becomes "00042". Null, empty or
	/// any other supplement kind returns an empty string.
	/// </summary>
	private string FormatSupplementCode(string code)
	{
		if (code == null || code.Length == 0)
		{
			return "";
		}
		if (SupplementKind() == Supplement.Digits2)
		{
			if (code.Length >= 2)
				return code.Substring(0, 2);
			return code.PadLeft(2, '0');
		}
		if (SupplementKind() == Supplement.Digits5)
		{
			if (code.Length >= 5)
				return code.Substring(0, 5);
			return code.PadLeft(5, '0');
		}
		return "";
	}

	/// <summary>
	/// Writes Name, SizeInPoints, Bold, Underline, Strikeout and Italic into the generator members
	/// FontName, LeftMargin, ShowText, Transparent, Italic and ShowCheckDigit, in that order of
	/// pairing. A null font leaves them all unchanged.
	/// </summary>
	private void ApplyFont(Font font)
	{
		if (font != null)
		{
			m_generator.SetFontName(font.Name);
			m_generator.SetLeftMargin(font.SizeInPoints);
			m_generator.SetShowText(font.Bold);
			m_generator.SetTransparent(font.Underline);
			m_generator.SetItalic(font.Strikeout);
			m_generator.SetShowCheckDigit(font.Italic);
		}
	}

	/// <summary>
	/// Same pattern for the second font, using the generator members EncodedData, MinimumWidth,
	/// Preview, Ready, Rendered and Flattened.
	/// </summary>
	private void ApplyAlternateFont(Font font)
	{
		if (font != null)
		{
			m_generator.SetEncodedData(font.Name);
			m_generator.SetMinimumWidth(font.SizeInPoints);
			m_generator.SetPreview(font.Bold);
			m_generator.SetReady(font.Underline);
			m_generator.SetRendered(font.Strikeout);
			m_generator.SetFlattened(font.Italic);
		}
	}

	/// <summary>
	/// Gets the image as a Bitmap at 96 DPI.
	/// </summary>
	public Image GetImage()
	{
		// Leaves m_dpi alone, so a fit-to-size layout here still uses the DPI stored by the last
		// call that set it. The caller owns the returned image.
		return RenderBitmap(ImageFormat.Bmp, 96f, SizeF.Empty);
	}

	/// <summary>
	/// Gets the image as a Bitmap, specifing a DPI resolution.
	/// </summary>
	public Image GetImage(float dpi)
	{
		// Stored before rendering because PrepareLayout, called inside RenderBitmap, reads it as
		// the size of one pixel.
		m_dpi = dpi;
		return RenderBitmap(ImageFormat.Bmp, dpi, SizeF.Empty);
	}

	public Image GetImage(float dpiX, float dpiY)
	{
		// Only the horizontal resolution is stored; PrepareLayout uses that single DPI for its
		// one-pixel sizes and checks in both directions.
		m_dpi = dpiX;
		return RenderBitmap(ImageFormat.Bmp, dpiX, dpiY, SizeF.Empty);
	}

	public Image GetImage(float dpi, SizeF size)
	{
		m_dpi = dpi;
		return GetImage(dpi, dpi, size);
	}

	/// <summary>
	/// Gets the image as a Bitmap, specifing a DPI resolution and a size.
	/// </summary>
	public Image GetImage(float dpiX, float dpiY, SizeF size)
	{
		// The size is given in the current unit and converted to inches because RenderBitmap works
		// in inches throughout.
		m_dpi = dpiX;
		SizeF sizeInInches = new SizeF((float)UnitConversion.ToInches(Unit(), size.Width), (float)UnitConversion.ToInches(Unit(), size.Height));
		return RenderBitmap(ImageFormat.Bmp, dpiX, dpiY, sizeInInches);
	}

	/// <summary>
	/// Gets the image as a byte array
	/// </summary>
	public byte[] GetImage(ImageFormat imageFormat, float dpi)
	{
		m_dpi = dpi;
		return GetImage(imageFormat, dpi, dpi);
	}

	/// <summary>
	/// Gets the image as a byte array
	/// </summary>
	public byte[] GetImage(ImageFormat imageFormat, float dpiX, float dpiY)
	{
		m_dpi = dpiX;
		// The bitmap and the stream are disposed here; only the encoded bytes in the requested
		// format leave the method.
		using (Image image = RenderBitmap(imageFormat, dpiX, dpiY, SizeF.Empty))
		{
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, imageFormat);
				return stream.ToArray();
			}
		}
	}

	/// <summary>
	/// Gets the image as a byte array with a specific size
	/// </summary>
	public byte[] GetImage(ImageFormat imageFormat, float dpi, SizeF size)
	{
		m_dpi = dpi;
		return GetImage(imageFormat, dpi, dpi, size);
	}

	/// <summary>
	/// Gets the image as a byte array with a specific size
	/// </summary>
	public byte[] GetImage(ImageFormat imageFormat, float dpiX, float dpiY, SizeF size)
	{
		m_dpi = dpiX;
		// Converted to inches as in the Bitmap overload; the bytes are produced in the same way as
		// the overload without a size.
		SizeF sizeInInches = new SizeF((float)UnitConversion.ToInches(Unit(), size.Width), (float)UnitConversion.ToInches(Unit(), size.Height));
		using (Image image = RenderBitmap(imageFormat, dpiX, dpiY, sizeInInches))
		{
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, imageFormat);
				return stream.ToArray();
			}
		}
	}

	/// <summary>
	/// Paints the barcode over a Graphics object.
	/// </summary>
	public void DrawBarcode(Graphics graphics, PointF location, SizeF size)
	{
		// Location and size are in the current unit. DrawWithBackground converts them to inches,
		// fills the background, draws the symbol and the border, and restores the Graphics state.
		// An empty size means no view port is passed to the renderer.
		DrawWithBackground(graphics, location, size);
	}

	public void DrawBarcode(Graphics graphics, PointF location)
	{
		DrawBarcode(graphics, location, SizeF.Empty);
	}

	public void DrawBarcode(Graphics graphics)
	{
		// PointF.Empty is the origin (0, 0), so the barcode is drawn at the surface's top left.
		DrawBarcode(graphics, PointF.Empty);
	}

	/// <summary>
	/// Paints the barcode over a Graphics object with a specific DPI resolution.
	/// </summary>
	public void DrawBarcode(Graphics graphics, PointF location, SizeF size, float dpi)
	{
		// The existing page scale is read before BeginContainer and multiplied, so a scale the
		// caller already set is kept. Example: dpi 300 on a 96 DPI surface gives a scale of 3.125,
		// and a location of (6.25, 3.125) is passed on as (2, 1).
		float pageScale = graphics.PageScale;
		GraphicsContainer container = graphics.BeginContainer();
		// Page coordinates are scaled by dpi relative to the surface DPI, so the location is
		// divided by that ratio to keep it in place on the surface. The container restores the
		// original scale afterwards.
		float scale = dpi / graphics.DpiX;
		graphics.PageScale = pageScale * scale;
		DrawBarcode(graphics, new PointF(location.X / scale, location.Y / scale), size);
		graphics.EndContainer(container);
	}

	public void DrawBarcode(Graphics graphics, PointF location, float dpi)
	{
		DrawBarcode(graphics, location, SizeF.Empty, dpi);
	}

	private void DrawSymbol(Graphics graphics, PointF location, SizeF size)
	{
		// With pixel rounding on, every stored length is snapped to the surface's horizontal DPI,
		// and the location and size to each axis's DPI, before the layout. PrepareLayout then
		// rebuilds the symbol, so the renderer draws from settings built just now.
		PointF destPoint = location;
		SizeF destSize = size;
		if (RoundToPixels())
		{
			SnapToPixels(graphics.DpiX);
			destPoint = new PointF((float)UnitConversion.RoundToGrid(destPoint.X, Unit(), graphics.DpiX), (float)UnitConversion.RoundToGrid(destPoint.Y, Unit(), graphics.DpiY));
			destSize = new SizeF((float)UnitConversion.RoundToGrid(destSize.Width, Unit(), graphics.DpiX), (float)UnitConversion.RoundToGrid(destSize.Height, Unit(), graphics.DpiY));
		}
		PrepareLayout();
		m_renderer.DrawBarcode(m_generator, graphics, destPoint, destSize);
	}

	/// <summary>
	/// Rebuilds the symbol and, when fitting to a fixed size, scales its dimensions to the available area.
	/// </summary>
	private void PrepareLayout()
	{
		// A local name for the generator, not a copy: every value changed below stays in this
		// instance after the render, including the scaled sizes.
		BarcodeGenerator settings = m_generator;
		// The static key and code are copied in on every layout, so a change to them reaches every
		// instance at its next render.
		settings.LicenseKey = s_licenseKey;
		settings.LicenseCode = s_licenseCode;
		settings.SetVisible(true);
		if (settings.GetVisible())
		{
			// Magnification is applied again here, so its sizes replace any values the setters
			// stored since the last layout.
			if (Magnification() > 0f)
			{
				ApplyMagnification();
			}
			// Fit-to-size runs only with auto-size off; otherwise the symbol is built at its
			// configured sizes.
			if (m_fitToSize && !m_autoSize)
			{
				// A 1 by 1 bitmap supplies a Graphics set to inches for measuring text; nothing is
				// drawn on it.
				using (Bitmap bitmap = new Bitmap(1, 1))
				{
					using (Graphics graphics = Graphics.FromImage(bitmap))
					{
						graphics.PageUnit = GraphicsUnit.Inch;
						if (settings.GetBarcodeType() == Symbology.Pdf417 || settings.GetBarcodeType() == Symbology.CompactPdf417 || settings.GetBarcodeType() == Symbology.MacroPdf417 || settings.GetBarcodeType() == Symbology.MicroPdf417)
						{
							// With neither rows nor columns fixed, three columns are set before
							// the measuring build.
							if (settings.GetPdfColumns() == 0 && settings.GetPdfRows() == 0)
							{
								settings.SetPdfColumns(3);
							}
						}
						// Start from one device pixel: at 96 DPI in inch units the height becomes
						// 1/96, about 0.0104 inch, and the module sizes below take the same value,
						// so the first build is measured in pixel-sized modules and then scaled
						// up.
						settings.SetHeight(UnitConversion.ConvertUnit(BarcodeUnit.Inch, 1d / m_dpi, settings.GetUnit()));
						double pixel = settings.GetHeight();
						settings.SetBarWidthB(pixel);
						settings.SetQuietZone(pixel);
						settings.SetHanXinSize(pixel);
						settings.SetDataMatrixSize(pixel);
						settings.SetDataMatrixQuiet(pixel);
						settings.SetDotWidth(pixel);
						settings.SetJabHeight(pixel);
						settings.SetUltracodeDensity(pixel);
						// Keeps the ratio of the second gap to the first while the first is reset
						// to one pixel: gaps of 0.02 and 0.06 give a ratio of 3, so the second gap
						// becomes three pixels.
						double gapRatio = settings.GetSecondGap() / settings.GetFirstGap();
						settings.SetFirstGap(settings.GetHeight());
						settings.SetSecondGap(settings.GetFirstGap() * gapRatio);
						settings.BuildSymbology();
						// Bounds of the pixel-sized build in inches, X across and Y down, used as
						// the denominators of both scales.
						Point2D symbolSize = settings.GetRenderOptions().ComputeBounds();
						double frameWidth = 0d;
						// Bearer bars are taken off the measured height, and the Frame style also
						// reserves their width twice in the horizontal budget.
						if (settings.HasBearerBar)
						{
							symbolSize.SetY(symbolSize.GetY() - UnitConversion.ToInches(settings.GetUnit(), settings.GetBearerBarWidth() * 2d));
							if (BearerBar() == BearerBarStyle.Frame)
							{
								frameWidth = settings.GetBearerBarWidth() * 2d;
							}
						}
						// Horizontal scale is available width divided by measured width. Available
						// width is TopPadding less twice the clear area, the frame, both side
						// canvas margins and twice the border padding. Example in inches:
						// TopPadding 2, clear area 0.1, other terms 0, measured width 0.9 gives (2
						// - 0.2) / 0.9 = 2. A result of zero or below throws BarcodeException
						// 17000.
						double scaleX = UnitConversion.ToInches(settings.GetUnit(), settings.GetTopPadding() - settings.GetClearArea() * 2d - frameWidth - settings.GetCanvas().GetLeftMargin() - settings.GetCanvas().GetRightMargin() - settings.GetPadding() * 2d) / symbolSize.GetX();
						if (scaleX <= 0d)
						{
							throw new BarcodeException(17000, "Barcode Symbol Width too small!");
						}
						// These five lengths are multiplied by scaleX.
						settings.SetBarWidthB(settings.GetBarWidthB() * scaleX);
						settings.SetBarWidthC(settings.GetBarWidthC() * scaleX);
						settings.SetThirdGap(settings.GetThirdGap() * scaleX);
						settings.SetFirstGap(settings.GetFirstGap() * scaleX);
						settings.SetSecondGap(settings.GetSecondGap() * scaleX);

						double textHeight = 0d;
						// Decoded text is measured with the alternate font and the caption with
						// the main font; both heights are converted from inches to the current
						// unit and taken off the vertical budget.
						if (settings.GetDecodedText() != null && settings.GetDecodedText().Length > 0)
						{
							SizeF textSize = m_renderer.MeasureText(settings.GetDecodedText(), graphics, AlternateFont(), SizeF.Empty);
							textHeight = textSize.Height;
						}
						textHeight = UnitConversion.ConvertUnit(BarcodeUnit.Inch, textHeight, settings.GetUnit());

						double captionHeight = 0d;
						if (settings.GetBordered())
						{
							string caption;
							// A non-blank EncodedDisplay replaces ResultData as the caption; only
							// Bordered symbols reserve caption height.
							if (settings.GetEncodedDisplay() != null && settings.GetEncodedDisplay().Trim() != "")
							{
								caption = settings.GetEncodedDisplay();
							}
							else
							{
								caption = settings.ResultData;
							}
							if (caption != null && caption.Length > 0)
							{
								if (settings.GetBarcodeType() == Symbology.Isbt128 && string.IsNullOrEmpty(settings.GetEncodedDisplay()))
								{
									SizeF captionSize = m_renderer.MeasureText(caption, graphics, Font(), SizeF.Empty);
									captionHeight = captionSize.Height;
								}
								else
								{
									captionHeight = m_renderer.MeasureText(caption, graphics, Font(), SizeF.Empty).Height;
								}
							}
						}
						captionHeight = UnitConversion.ConvertUnit(BarcodeUnit.Inch, captionHeight, settings.GetUnit());

						// Vertical scale uses RightPadding less spacing, left padding, text and
						// caption heights, top and bottom canvas margins and twice the border
						// padding, divided by the measured height. Example: RightPadding 1 with
						// all other terms 0 and a measured height of 0.25 gives 4.
						double scaleY = UnitConversion.ToInches(settings.GetUnit(), settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / symbolSize.GetY();
						// Thickness minus XDimension is saved before XDimension changes, so the
						// linear branch can keep that difference with SetThickness.
						double heightDelta = settings.GetThickness() - settings.GetXDimension();
						if (scaleY <= 0d)
						{
							throw new BarcodeException(17000, "Barcode Symbol Height too small!");
						}
						settings.SetBottomPadding(settings.GetBottomPadding() * scaleY);
						settings.SetGap(settings.GetGap() * scaleY);
						settings.SetBarWidthA(settings.GetBarWidthA() * scaleY);
						// These sizes take the smaller of the two scales so the symbol fits both
						// ways: scaleX 2 and scaleY 1.5 give a one-pixel QuietZone times 1.5.
						double moduleSize = settings.GetQuietZone() * (scaleX <= scaleY ? scaleX : scaleY);
						settings.SetQuietZone(moduleSize);
						settings.SetHanXinSize(moduleSize);
						settings.SetDataMatrixSize(moduleSize);
						settings.SetDataMatrixQuiet(moduleSize);
						settings.SetDotWidth(moduleSize);
						settings.SetJabHeight(moduleSize);
						settings.SetUltracodeDensity(moduleSize);

						// Branch order: an exact UspsHorizontalBars match, then any type whose
						// enum name contains "Stacked", then all others. The name checks here and
						// below depend on Symbology member names, so renaming a member changes
						// which branch it takes.
						if (settings.GetBarcodeType() == Symbology.UspsHorizontalBars)
						{
							settings.SetHeight(settings.GetHeight() * scaleY);
							settings.SetXDimension(settings.GetXDimension() * scaleX);
						}
						else if (settings.GetBarcodeType().ToString().IndexOf("Stacked") > -1)
						{
							settings.SetHeight(settings.GetHeight() * scaleX);
							// With a stacked row count present, the rows plus three Height units
							// between each pair must fit the budget: 3 rows at XDimension 0.1 and
							// Height 0.01 need 0.3 + 0.06 = 0.36.
							if (settings.GetExtraParameters()["DataBarStackedRows"] != null)
							{
								double stackedRows = (int)settings.GetExtraParameters()["DataBarStackedRows"];
								if (settings.GetXDimension() * stackedRows + settings.GetHeight() * 3d * (stackedRows - 1d) > settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
							}
							else if (settings.GetBarcodeType().ToString().IndexOf("Omnidirectional") > -1)
							{
								// Without a stacked row count, types named Omnidirectional take
								// the budget less three Height units and halve it into XDimension,
								// which must be at least Height.
								settings.SetXDimension((settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - settings.GetHeight() * 3d - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / 2d);
								if (settings.GetXDimension() < settings.GetHeight())
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
								// Composite variants also take off one Height separator and the 2D
								// part, Height × Offset × rows, before halving.
								if (settings.GetBarcodeType().ToString().IndexOf("CC") > -1 && settings.GetExtraParameters()["Pdf417Rows"] != null)
								{
									double rows = (int)settings.GetExtraParameters()["Pdf417Rows"];
									double separator = settings.GetHeight();
									settings.SetXDimension((settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - settings.GetHeight() * 3d - separator - settings.GetHeight() * settings.GetOffset() * rows - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / 2d);
								}
								if (settings.GetXDimension() <= 0d)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
							}
							else
							{
								// Other stacked types scale XDimension by scaleY and require
								// fourteen Height units to fit the budget, composite types after
								// the 2D part is taken off.
								if (settings.GetBarcodeType().ToString().IndexOf("CC") > -1 && settings.GetExtraParameters()["Pdf417Rows"] != null)
								{
									double rows = (int)settings.GetExtraParameters()["Pdf417Rows"];
									double separator = settings.GetHeight();
									settings.SetXDimension(settings.GetXDimension() * scaleY);
									if (settings.GetHeight() * 14d > settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - settings.GetHeight() - separator - settings.GetHeight() * settings.GetOffset() * rows - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d)
									{
										throw new BarcodeException(17000, "Barcode Symbol Height too small!");
									}
								}
								else
								{
									settings.SetXDimension(settings.GetXDimension() * scaleY);
									if (settings.GetHeight() * 14d > settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d)
									{
										throw new BarcodeException(17000, "Barcode Symbol Height too small!");
									}
								}
								if (settings.GetXDimension() <= 0d)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
							}
						}
						else
						{
							// Linear symbols: Height is scaled by scaleX and XDimension by scaleY,
							// then the bearer bars come off XDimension and Thickness follows it
							// with the saved difference.
							settings.SetHeight(settings.GetHeight() * scaleX);
							settings.SetXDimension(settings.GetXDimension() * scaleY);
							if (settings.HasBearerBar)
							{
								settings.SetXDimension(settings.GetXDimension() - settings.GetBearerBarWidth() * 2d);
							}
							settings.SetThickness(settings.GetXDimension() + heightDelta);
							// Composite types give the linear part the whole budget left after a
							// separator and the 2D rows. Names containing Ean or Upc reserve 6 ×
							// Height, names containing 128 reserve one Height, others none.
							// Example: budget 1.0, Height 0.01, Offset 3, 10 rows, an Ean name
							// gives 1.0 - 0.06 - 0.3 = 0.64.
							if (settings.GetBarcodeType().ToString().IndexOf("CC") > -1 && settings.GetExtraParameters()["Pdf417Rows"] != null)
							{
								double rows = (int)settings.GetExtraParameters()["Pdf417Rows"];
								double separator = 0d;
								if (settings.GetBarcodeType().ToString().IndexOf("Ean") > -1 || settings.GetBarcodeType().ToString().IndexOf("Upc") > -1)
								{
									separator = settings.GetHeight() * 6d;
								}
								else if (settings.GetBarcodeType().ToString().IndexOf("128") > -1)
								{
									separator = settings.GetHeight();
								}
								settings.SetXDimension(settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - separator - settings.GetHeight() * settings.GetOffset() * rows - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d);
								// the thickness depends on the height left by the 2D component
								settings.SetThickness(settings.GetXDimension() + heightDelta);
								// The linear height must still be at least one pixel at m_dpi, and
								// then positive.
								if (UnitConversion.ToInches(settings.GetUnit(), settings.GetXDimension()) < 1d / m_dpi)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
								if (settings.GetXDimension() <= 0d)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
							}
							else if (settings.GetBarcodeType() == Symbology.Code16k || settings.GetBarcodeType() == Symbology.Code49 || settings.GetBarcodeType() == Symbology.CodablockF || settings.GetBarcodeType() == Symbology.HibcLicCodablockF || settings.GetBarcodeType() == Symbology.HibcPasCodablockF)
							{
								// Multi-row types: the budget less (rows + 1) separators, divided
								// by rows. Code16k uses the bearer bar width as separator, the
								// others Height. Example: budget 1.0, 4 rows, separator 0.02 gives
								// (1.0 - 0.1) / 4 = 0.225. The row count is cast directly from
								// ExtraParameters, so the entry must exist.
								double rowCount = 1d;
								if (settings.GetBarcodeType() == Symbology.Code16k)
								{
									rowCount = (int)settings.GetExtraParameters()["Code16kRows"];
									settings.SetXDimension((settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - settings.GetBearerBarWidth() * (rowCount + 1d) - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / rowCount);
								}
								else if (settings.GetBarcodeType() == Symbology.Code49)
								{
									rowCount = (int)settings.GetExtraParameters()["Code49Rows"];
									settings.SetXDimension((settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - settings.GetHeight() * (rowCount + 1d) - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / rowCount);
								}
								else if (settings.GetBarcodeType() == Symbology.CodablockF || settings.GetBarcodeType() == Symbology.HibcLicCodablockF || settings.GetBarcodeType() == Symbology.HibcPasCodablockF)
								{
									rowCount = (int)settings.GetExtraParameters()["CodablockFRows"];
									settings.SetXDimension((settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - settings.GetHeight() * (rowCount + 1d) - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / rowCount);
								}
								if (UnitConversion.ToInches(settings.GetUnit(), settings.GetXDimension()) < 1d / m_dpi)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
								if (settings.GetXDimension() <= 0d)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
							}
							else if (settings.GetBarcodeType() == Symbology.Tlc39 && settings.GetExtraParameters()["Pdf417Rows"] != null)
							{
								// Tlc39 with a 2D part follows the composite rule with one Height
								// as separator.
								double rows = (int)settings.GetExtraParameters()["Pdf417Rows"];
								double separator = settings.GetHeight();
								settings.SetXDimension(settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - separator - settings.GetHeight() * settings.GetOffset() * rows - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d);
								// the thickness depends on the height left by the 2D component
								settings.SetThickness(settings.GetXDimension() + heightDelta);
								if (UnitConversion.ToInches(settings.GetUnit(), settings.GetXDimension()) < 1d / m_dpi)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
								if (settings.GetXDimension() <= 0d)
								{
									throw new BarcodeException(17000, "Barcode Symbol Height too small!");
								}
							}
						}

						if (settings.GetBarcodeType() == Symbology.Pdf417 || settings.GetBarcodeType() == Symbology.CompactPdf417 || settings.GetBarcodeType() == Symbology.MacroPdf417 || settings.GetBarcodeType() == Symbology.MicroPdf417)
						{
							// The row height is stored in Offset as a multiple of Height: budget
							// 1.0, 10 rows and Height 0.01 give 10, and anything below 2 throws.
							// The rows entry is cast without a null check, so it must be present.
							double rows = (int)settings.GetExtraParameters()["Pdf417Rows"];
							settings.SetOffset((settings.GetRightPadding() - settings.GetSpacing() - settings.GetLeftPadding() - textHeight - captionHeight - settings.GetCanvas().GetTopMargin() - settings.GetCanvas().GetBottomMargin() - settings.GetPadding() * 2d) / rows / settings.GetHeight());
							if (settings.GetOffset() < 2d)
							{
								throw new BarcodeException(17000, "Barcode Symbol size too small!");
							}
						}
						else if (settings.GetBarcodeType() == Symbology.MaxiCode)
						{
							// MaxiCode is not rescaled here; the box only has to cover the
							// pixel-sized bounds in both directions.
							if (UnitConversion.ToInches(settings.GetUnit(), settings.GetTopPadding()) < symbolSize.GetX() || UnitConversion.ToInches(settings.GetUnit(), settings.GetRightPadding()) < symbolSize.GetY())
							{
								throw new BarcodeException(17000, "Barcode Container size too small!");
							}
						}
						else if (settings.GetBarcodeType() == Symbology.Postnet || settings.GetBarcodeType() == Symbology.Planet)
						{
							// Postnet and Planet need a Gap of at least one pixel; the postal
							// types in the next branch need BarWidthA of at least one pixel.
							if (UnitConversion.ToInches(settings.GetUnit(), settings.GetGap()) < 1d / m_dpi)
							{
								throw new BarcodeException(17000, "Barcode Container size too small!");
							}
						}
						else if (settings.GetBarcodeType() == Symbology.AustraliaPost || settings.GetBarcodeType() == Symbology.JapanPost || settings.GetBarcodeType() == Symbology.RoyalMail || settings.GetBarcodeType() == Symbology.RoyalTpgPostKix || settings.GetBarcodeType() == Symbology.SingaporePost || settings.GetBarcodeType() == Symbology.UspsIntelligentMail || settings.GetBarcodeType() == Symbology.UspsOneCode4CB)
						{
							if (UnitConversion.ToInches(settings.GetUnit(), settings.GetBarWidthA()) < 1d / m_dpi)
							{
								throw new BarcodeException(17000, "Barcode Container size too small!");
							}
						}
						// Applies to every type: a Height below one pixel at m_dpi throws.
						if (UnitConversion.ToInches(settings.GetUnit(), settings.GetHeight()) < 1d / m_dpi)
						{
							throw new BarcodeException(17000, "Barcode Container size too small!");
						}
					}
				}
			}
			// Final build with the settled values, after which the visible flag is cleared; the
			// next layout sets it again at its start.
			settings.BuildSymbology();
			settings.SetVisible(false);
		}
	}

	private void DrawWithBackground(Graphics graphics, PointF location, SizeF size)
	{
		// The clear area counts twice, once per side, and is taken only off the view port width.
		float clearArea = (float)UnitConversion.ToInches(m_generator.GetUnit(), m_generator.GetClearArea()) * 2f;
		SizeF viewPort = SizeF.Empty;
		// An empty size leaves the view port empty; otherwise both dimensions are converted to
		// inches.
		if (size != SizeF.Empty)
		{
			viewPort = new SizeF((float)UnitConversion.ToInches(m_generator.GetUnit(), size.Width) - clearArea, (float)UnitConversion.ToInches(m_generator.GetUnit(), size.Height));
		}
		// Border thickness in inches, taken from BarWidth. Auto and fixed modes grow the box by it
		// on every side; fit-to-size does not, so its box is exactly TopPadding by RightPadding.
		float borderWidth = (float)UnitConversion.ToInches(Unit(), BarWidth());
		// Rounding happens before PrepareLayout so the layout and the measurement below are built
		// from the snapped values.
		if (RoundToPixels())
		{
			viewPort = new SizeF((float)UnitConversion.RoundToGrid(viewPort.Width, Unit(), graphics.DpiX), (float)UnitConversion.RoundToGrid(viewPort.Height, Unit(), graphics.DpiX));
			borderWidth = (float)UnitConversion.RoundToGrid(borderWidth, Unit(), graphics.DpiX);
			SnapToPixels(graphics.DpiX);
		}
		PrepareLayout();
		// The measured size drives both the auto-size box and the centring below.
		m_symbolSize = m_renderer.MeasureBarcode(m_generator, 1f, viewPort);
		float width = 0f;
		float height = 0f;
		// Vertical rotations swap roles: the measured X, or TopPadding, becomes the height and Y,
		// or RightPadding, the width. Example: auto-size with a 1.5 by 0.5 inch symbol and a 0.05
		// border at Degree90 gives a box 0.6 wide and 1.6 high.
		if (m_autoSize)
		{
			if (m_generator.GetRotation() == Rotate.None || m_generator.GetRotation() == Rotate.Degree180)
			{
				width = (float)m_symbolSize.GetX() + borderWidth * 2f;
				height = (float)m_symbolSize.GetY() + borderWidth * 2f;
			}
			else
			{
				height = (float)m_symbolSize.GetX() + borderWidth * 2f;
				width = (float)m_symbolSize.GetY() + borderWidth * 2f;
			}
		}
		else if (m_fitToSize)
		{
			if (m_generator.GetRotation() == Rotate.None || m_generator.GetRotation() == Rotate.Degree180)
			{
				width = (float)UnitConversion.ToInches(Unit(), TopPadding());
				height = (float)UnitConversion.ToInches(Unit(), RightPadding());
			}
			else
			{
				height = (float)UnitConversion.ToInches(Unit(), TopPadding());
				width = (float)UnitConversion.ToInches(Unit(), RightPadding());
			}
		}
		else if (m_generator.GetRotation() == Rotate.None || m_generator.GetRotation() == Rotate.Degree180)
		{
			width = (float)UnitConversion.ToInches(Unit(), TopPadding()) + borderWidth * 2f;
			height = (float)UnitConversion.ToInches(Unit(), RightPadding()) + borderWidth * 2f;
		}
		else
		{
			height = (float)UnitConversion.ToInches(Unit(), TopPadding()) + borderWidth * 2f;
			width = (float)UnitConversion.ToInches(Unit(), RightPadding()) + borderWidth * 2f;
		}

		// The container keeps the inch page unit local to this call; the page scale read before it
		// is reapplied so an outer scale, such as the one set by the DPI overload, still applies.
		float pageScale = graphics.PageScale;
		GraphicsContainer container = graphics.BeginContainer();
		graphics.PageUnit = GraphicsUnit.Inch;
		graphics.PageScale = pageScale;
		// The location is converted from the current unit to inches to match the page unit.
		PointF origin = new PointF((float)UnitConversion.ToInches(Unit(), location.X), (float)UnitConversion.ToInches(Unit(), location.Y));
		using (SolidBrush brush = new SolidBrush(BackgroundColor()))
		{
			graphics.FillRectangle(brush, new RectangleF(origin.X, origin.Y, width, height));
		}
		// Auto-size puts the symbol just inside the border; the other modes centre it in the box.
		PointF symbolLocation = new PointF(origin.X + borderWidth, origin.Y + borderWidth);
		if (!m_autoSize)
		{
			if (m_fitToSize)
			{
				// Fit-to-size centres within TopPadding by RightPadding: a box 2 wide and a symbol
				// 1.6 wide give X = origin + 0.2.
				if (m_generator.GetRotation() == Rotate.None || m_generator.GetRotation() == Rotate.Degree180)
				{
					symbolLocation.X = origin.X + ((float)UnitConversion.ToInches(Unit(), TopPadding()) - (float)m_symbolSize.GetX()) / 2f;
					symbolLocation.Y = origin.Y + ((float)UnitConversion.ToInches(Unit(), RightPadding()) - (float)m_symbolSize.GetY()) / 2f;
				}
				else
				{
					symbolLocation.Y = origin.Y + ((float)UnitConversion.ToInches(Unit(), TopPadding()) - (float)m_symbolSize.GetX()) / 2f;
					symbolLocation.X = origin.X + ((float)UnitConversion.ToInches(Unit(), RightPadding()) - (float)m_symbolSize.GetY()) / 2f;
				}
			}
			else if (m_generator.GetRotation() == Rotate.None || m_generator.GetRotation() == Rotate.Degree180)
			{
				// Fixed size adds the border to the box first: TopPadding 2, border 0.05 and a
				// symbol 1.5 wide give X = origin + (2 + 0.1 - 1.5) / 2 = origin + 0.3.
				symbolLocation.X = origin.X + ((float)UnitConversion.ToInches(Unit(), TopPadding()) + borderWidth * 2f - (float)m_symbolSize.GetX()) / 2f;
				symbolLocation.Y = origin.Y + ((float)UnitConversion.ToInches(Unit(), RightPadding()) + borderWidth * 2f - (float)m_symbolSize.GetY()) / 2f;
			}
			else
			{
				symbolLocation.Y = origin.Y + ((float)UnitConversion.ToInches(Unit(), TopPadding()) + borderWidth * 2f - (float)m_symbolSize.GetX()) / 2f;
				symbolLocation.X = origin.X + ((float)UnitConversion.ToInches(Unit(), RightPadding()) + borderWidth * 2f - (float)m_symbolSize.GetY()) / 2f;
			}
		}
		DrawSymbol(graphics, symbolLocation, viewPort);
		// Drawn after the symbol with an inset pen, so the stroke stays inside the box over the
		// edge of the background; a zero width or a transparent colour skips it.
		if (BarWidth() > 0d && BorderColor() != Color.Transparent)
		{
			using (Pen pen = new Pen(BorderColor(), borderWidth))
			{
				pen.Alignment = PenAlignment.Inset;
				graphics.DrawPath(pen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(origin.X, origin.Y, width, height), (float)CornerRadius()));
			}
		}
		graphics.EndContainer(container);
	}

	private Bitmap RenderBitmap(ImageFormat imageFormat, float dpi, SizeF size)
	{
		return RenderBitmap(imageFormat, dpi, dpi, size);
	}

	private Bitmap RenderBitmap(ImageFormat imageFormat, float dpiX, float dpiY, SizeF size)
	{
		// Unlike DrawWithBackground, the size arrives already in inches, so only the clear area is
		// taken off.
		float clearArea = (float)UnitConversion.ToInches(m_generator.GetUnit(), m_generator.GetClearArea()) * 2f;
		SizeF viewPort = SizeF.Empty;
		if (size != SizeF.Empty)
		{
			viewPort = new SizeF(size.Width - clearArea, size.Height);
		}
		Bitmap bitmap = null;
		// The layout always runs unrotated; the saved rotation is restored afterwards and applied
		// to the finished bitmap with RotateFlip, which also swaps its pixel width and height for
		// 90 and 270 degrees.
		Rotate rotation = m_generator.GetRotation();
		m_generator.SetRotation(Rotate.None);
		float borderWidth = (float)UnitConversion.ToInches(Unit(), BarWidth());
		if (RoundToPixels())
		{
			viewPort = new SizeF((float)UnitConversion.RoundToGrid(viewPort.Width, Unit(), dpiX), (float)UnitConversion.RoundToGrid(viewPort.Height, Unit(), dpiY));
			borderWidth = (float)UnitConversion.RoundToGrid(borderWidth, Unit(), dpiX);
			SnapToPixels(dpiX);
		}
		PrepareLayout();
		m_symbolSize = m_renderer.MeasureBarcode(m_generator, 1f, viewPort);
		float width = 0f;
		float height = 0f;
		// Same three sizing modes as DrawWithBackground, without the rotation swap because the
		// rotation is None at this point.
		if (m_autoSize)
		{
			width = (float)m_symbolSize.GetX() + borderWidth * 2f;
			height = (float)m_symbolSize.GetY() + borderWidth * 2f;
		}
		else if (m_fitToSize)
		{
			width = (float)UnitConversion.ToInches(Unit(), TopPadding());
			height = (float)UnitConversion.ToInches(Unit(), RightPadding());
		}
		else
		{
			width = (float)UnitConversion.ToInches(Unit(), TopPadding()) + borderWidth * 2f;
			height = (float)UnitConversion.ToInches(Unit(), RightPadding()) + borderWidth * 2f;
		}
		// Pixel counts come from the inch extent and the resolution; for example 1.5 inch at 96
		// DPI is 144 pixels.
		int pixelWidth = UnitConversion.CeilingProduct(width, dpiX);
		int pixelHeight = UnitConversion.CeilingProduct(height, dpiY);
		bitmap = new Bitmap(pixelWidth, pixelHeight);
		// Setting the resolution makes the inch page unit map to the requested DPI while drawing.
		bitmap.SetResolution(dpiX, dpiY);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			graphics.PageUnit = GraphicsUnit.Inch;
			// Both the clear and the fill use the background colour; the fill covers the box area
			// in inches.
			graphics.Clear(BackgroundColor());
			using (SolidBrush brush = new SolidBrush(BackgroundColor()))
			{
				graphics.FillRectangle(brush, new RectangleF(0f, 0f, width, height));
			}
			PointF symbolLocation = new PointF(borderWidth, borderWidth);
			if (!m_autoSize)
			{
				if (m_fitToSize)
				{
					symbolLocation.X = ((float)UnitConversion.ToInches(Unit(), TopPadding()) - (float)m_symbolSize.GetX()) / 2f;
					symbolLocation.Y = ((float)UnitConversion.ToInches(Unit(), RightPadding()) - (float)m_symbolSize.GetY()) / 2f;
				}
				else
				{
					symbolLocation.X = ((float)UnitConversion.ToInches(Unit(), TopPadding()) + borderWidth * 2f - (float)m_symbolSize.GetX()) / 2f;
					symbolLocation.Y = ((float)UnitConversion.ToInches(Unit(), RightPadding()) + borderWidth * 2f - (float)m_symbolSize.GetY()) / 2f;
				}
			}
			DrawSymbol(graphics, symbolLocation, viewPort);
			if (BarWidth() > 0d && BorderColor() != Color.Transparent)
			{
				using (Pen pen = new Pen(BorderColor(), borderWidth))
				{
					pen.Alignment = PenAlignment.Inset;
					graphics.DrawPath(pen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(0f, 0f, width, height), (float)CornerRadius()));
				}
			}
		}
		// The rotation is restored before the bitmap is turned, so the settings report the
		// caller's value afterwards.
		m_generator.SetRotation(rotation);
		if (rotation == Rotate.Degree90)
		{
			bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
		}
		else if (rotation == Rotate.Degree270)
		{
			bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
		}
		else if (rotation == Rotate.Degree180)
		{
			bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
		}
		if (bitmap != null)
		{
			// For PNG only, a transparent background colour is turned into real alpha by
			// MakeTransparent; other formats keep the cleared colour.
			if (BackgroundColor() == Color.Transparent && imageFormat == ImageFormat.Png)
			{
				bitmap.MakeTransparent(BackgroundColor());
			}
			return bitmap;
		}
		return null;
	}

	/// <summary>
	/// Writes the image to a stream.
	/// </summary>
	public void SaveImage(Stream stream, ImageFormat imageFormat)
	{
		// Renders at 96 DPI without changing m_dpi. The stream is written but neither closed nor
		// rewound.
		WriteImage(stream, imageFormat, SizeF.Empty);
	}

	public void SaveImage(Stream stream, ImageFormat imageFormat, float dpi)
	{
		m_dpi = dpi;
		WriteImage(stream, imageFormat, dpi, dpi, SizeF.Empty);
	}

	public void SaveImage(Stream stream, ImageFormat imageFormat, float dpi, SizeF size)
	{
		m_dpi = dpi;
		// The size is converted from the current unit to inches before rendering.
		SizeF sizeInInches = new SizeF((float)UnitConversion.ToInches(Unit(), size.Width), (float)UnitConversion.ToInches(Unit(), size.Height));
		WriteImage(stream, imageFormat, dpi, dpi, sizeInInches);
	}

	public void SaveImage(Stream stream, ImageFormat imageFormat, float dpiX, float dpiY)
	{
		m_dpi = dpiX;
		WriteImage(stream, imageFormat, dpiX, dpiY, SizeF.Empty);
	}

	private void WriteImage(Stream stream, ImageFormat imageFormat, float dpiX, float dpiY, SizeF size)
	{
		// The bitmap is disposed after encoding; the stream stays open for the caller.
		using (Bitmap bitmap = RenderBitmap(imageFormat, dpiX, dpiY, size))
		{
			bitmap.Save(stream, imageFormat);
		}
	}

	private void WriteImage(Stream stream, ImageFormat imageFormat, SizeF size)
	{
		WriteImage(stream, imageFormat, 96f, 96f, size);
	}

	/// <summary>
	/// Cleans up
	/// </summary>
	public void Dispose()
	{
		// Only the two font objects are released. A second call does nothing more because each
		// field is set to null after disposal, and afterwards Font() and AlternateFont() return
		// null.
		ReleaseFonts();
	}

	private void ReleaseFonts()
	{
		if (m_font != null)
		{
			m_font.Dispose();
			m_font = null;
		}
		if (m_alternateFont != null)
		{
			m_alternateFont.Dispose();
			m_alternateFont = null;
		}
	}

	private void ConvertUnits(BarcodeUnit from, BarcodeUnit to)
	{
		// Each length goes through its public setter, so the same checks apply: RightPadding and
		// TopPadding skip values of zero or below, while most others throw on them.
		SetDataMatrixQuiet(UnitConversion.ConvertUnit(from, DataMatrixQuiet(), to));
		QuietZoneSettings().SetBottomMargin(UnitConversion.ConvertUnit(from, QuietZoneSettings().GetBottomMargin(), to));
		QuietZoneSettings().SetLeftMargin(UnitConversion.ConvertUnit(from, QuietZoneSettings().GetLeftMargin(), to));
		QuietZoneSettings().SetRightMargin(UnitConversion.ConvertUnit(from, QuietZoneSettings().GetRightMargin(), to));
		QuietZoneSettings().SetTopMargin(UnitConversion.ConvertUnit(from, QuietZoneSettings().GetTopMargin(), to));
		SetXDimension(UnitConversion.ConvertUnit(from, XDimension(), to));
		SetHeight(UnitConversion.ConvertUnit(from, Height(), to));
		SetBearerBarWidth(UnitConversion.ConvertUnit(from, BearerBarWidth(), to));
		SetBarWidth(UnitConversion.ConvertUnit(from, BarWidth(), to));
		SetLeftPadding(UnitConversion.ConvertUnit(from, LeftPadding(), to));
		SetDataMatrixSize(UnitConversion.ConvertUnit(from, DataMatrixSize(), to));
		SetSupplementHeight(UnitConversion.ConvertUnit(from, SupplementHeight(), to));
		SetSupplementGap(UnitConversion.ConvertUnit(from, SupplementGap(), to));
		SetThickness(UnitConversion.ConvertUnit(from, Thickness(), to));
		SetRightPadding(UnitConversion.ConvertUnit(from, RightPadding(), to));
		SetThirdGap(UnitConversion.ConvertUnit(from, ThirdGap(), to));
		SetSecondGap(UnitConversion.ConvertUnit(from, SecondGap(), to));
		SetFirstGap(UnitConversion.ConvertUnit(from, FirstGap(), to));
		// PlanetGap and Gap read the same generator value, as do PlanetBottomPadding and
		// BottomPadding, so only one pair is converted; converting both would apply the factor
		// twice.
		if (BarcodeType() == Symbology.Planet)
		{
			SetPlanetGap(UnitConversion.ConvertUnit(from, PlanetGap(), to));
			SetPlanetBottomPadding(UnitConversion.ConvertUnit(from, PlanetBottomPadding(), to));
		}
		else
		{
			SetGap(UnitConversion.ConvertUnit(from, Gap(), to));
			SetBottomPadding(UnitConversion.ConvertUnit(from, BottomPadding(), to));
		}
		SetBarWidthC(UnitConversion.ConvertUnit(from, BarWidthC(), to));
		SetBarWidthA(UnitConversion.ConvertUnit(from, BarWidthA(), to));
		SetBarWidthB(UnitConversion.ConvertUnit(from, BarWidthB(), to));
		SetQuietZone(UnitConversion.ConvertUnit(from, QuietZone(), to));
		SetClearArea(UnitConversion.ConvertUnit(from, ClearArea(), to));
		SetSpacing(UnitConversion.ConvertUnit(from, Spacing(), to));
		SetTopPadding(UnitConversion.ConvertUnit(from, TopPadding(), to));
		SetClearBand(UnitConversion.ConvertUnit(from, ClearBand(), to));
		SetHanXinSize(UnitConversion.ConvertUnit(from, HanXinSize(), to));
		SetDotWidth(UnitConversion.ConvertUnit(from, DotWidth(), to));
		SetCornerRadius(UnitConversion.ConvertUnit(from, CornerRadius(), to));
		SetJabHeight(UnitConversion.ConvertUnit(from, JabHeight(), to));
		SetUltracodeDensity(UnitConversion.ConvertUnit(from, UltracodeDensity(), to));
		SetTlc39Height(UnitConversion.ConvertUnit(from, Tlc39Height(), to));
		SetTlc39Gap(UnitConversion.ConvertUnit(from, Tlc39Gap(), to));
	}

	private void SnapToPixels(double dpi)
	{
		// Rounds the same list of lengths as ConvertUnits to the pixel grid of the given DPI in
		// the current unit. The stored settings stay rounded after the render, not just for one
		// call.
		SetDataMatrixQuiet(UnitConversion.RoundToGrid(DataMatrixQuiet(), Unit(), dpi));
		QuietZoneSettings().SetBottomMargin(UnitConversion.RoundToGrid(QuietZoneSettings().GetBottomMargin(), Unit(), dpi));
		QuietZoneSettings().SetLeftMargin(UnitConversion.RoundToGrid(QuietZoneSettings().GetLeftMargin(), Unit(), dpi));
		QuietZoneSettings().SetRightMargin(UnitConversion.RoundToGrid(QuietZoneSettings().GetRightMargin(), Unit(), dpi));
		QuietZoneSettings().SetTopMargin(UnitConversion.RoundToGrid(QuietZoneSettings().GetTopMargin(), Unit(), dpi));
		SetXDimension(UnitConversion.RoundToGrid(XDimension(), Unit(), dpi));
		SetHeight(UnitConversion.RoundToGrid(Height(), Unit(), dpi));
		SetBearerBarWidth(UnitConversion.RoundToGrid(BearerBarWidth(), Unit(), dpi));
		SetBarWidth(UnitConversion.RoundToGrid(BarWidth(), Unit(), dpi));
		SetLeftPadding(UnitConversion.RoundToGrid(LeftPadding(), Unit(), dpi));
		SetDataMatrixSize(UnitConversion.RoundToGrid(DataMatrixSize(), Unit(), dpi));
		SetSupplementHeight(UnitConversion.RoundToGrid(SupplementHeight(), Unit(), dpi));
		SetSupplementGap(UnitConversion.RoundToGrid(SupplementGap(), Unit(), dpi));
		SetThickness(UnitConversion.RoundToGrid(Thickness(), Unit(), dpi));
		SetRightPadding(UnitConversion.RoundToGrid(RightPadding(), Unit(), dpi));
		SetThirdGap(UnitConversion.RoundToGrid(ThirdGap(), Unit(), dpi));
		SetSecondGap(UnitConversion.RoundToGrid(SecondGap(), Unit(), dpi));
		SetFirstGap(UnitConversion.RoundToGrid(FirstGap(), Unit(), dpi));
		// Only one gap pair is rounded because both pairs read the same generator values, as in
		// ConvertUnits.
		if (BarcodeType() == Symbology.Planet)
		{
			SetPlanetGap(UnitConversion.RoundToGrid(PlanetGap(), Unit(), dpi));
			SetPlanetBottomPadding(UnitConversion.RoundToGrid(PlanetBottomPadding(), Unit(), dpi));
		}
		else
		{
			SetGap(UnitConversion.RoundToGrid(Gap(), Unit(), dpi));
			SetBottomPadding(UnitConversion.RoundToGrid(BottomPadding(), Unit(), dpi));
		}
		SetBarWidthC(UnitConversion.RoundToGrid(BarWidthC(), Unit(), dpi));
		SetBarWidthA(UnitConversion.RoundToGrid(BarWidthA(), Unit(), dpi));
		SetBarWidthB(UnitConversion.RoundToGrid(BarWidthB(), Unit(), dpi));
		SetQuietZone(UnitConversion.RoundToGrid(QuietZone(), Unit(), dpi));
		SetClearArea(UnitConversion.RoundToGrid(ClearArea(), Unit(), dpi));
		SetSpacing(UnitConversion.RoundToGrid(Spacing(), Unit(), dpi));
		SetTopPadding(UnitConversion.RoundToGrid(TopPadding(), Unit(), dpi));
		SetClearBand(UnitConversion.RoundToGrid(ClearBand(), Unit(), dpi));
		SetHanXinSize(UnitConversion.RoundToGrid(HanXinSize(), Unit(), dpi));
		SetDotWidth(UnitConversion.RoundToGrid(DotWidth(), Unit(), dpi));
		SetCornerRadius(UnitConversion.RoundToGrid(CornerRadius(), Unit(), dpi));
		SetJabHeight(UnitConversion.RoundToGrid(JabHeight(), Unit(), dpi));
		SetUltracodeDensity(UnitConversion.RoundToGrid(UltracodeDensity(), Unit(), dpi));
		SetTlc39Height(UnitConversion.RoundToGrid(Tlc39Height(), Unit(), dpi));
		SetTlc39Gap(UnitConversion.RoundToGrid(Tlc39Gap(), Unit(), dpi));
	}

	private bool TryBuild()
	{
		bool result = true;
		try
		{
			m_generator.BuildSymbology();
		}
		catch
		{
			result = false;
		}
		return result;
	}

	#region ICloneable Members

	/// <summary>
	/// Returns a new instance built through the setters rather than a memberwise copy; the caller
	/// disposes it separately.
	/// </summary>
	public object Clone()
	{
		return CreateCopy();
	}

	/// <summary>
	/// Returns a copy of the barcode settings.
	/// </summary>
	private BarcodeGenerator2 CreateCopy()
	{
		// The copy starts from constructor defaults, so each option is written explicitly below.
		BarcodeGenerator2 copy = new BarcodeGenerator2();
		// The unit goes first: SetUnit converts the copy's default lengths, and the setters below
		// then overwrite them with this instance's values, which are already in that unit. Setting
		// it later would rescale the copied values.
		copy.SetUnit(Unit());
		copy.SetHasQuietZone(HasQuietZone());
		copy.SetShadow(Shadow());
		copy.SetAutoSize(AutoSize());
		copy.SetModuleWidth(ModuleWidth());
		copy.SetAztecFormat(AztecFormat());
		// Because the public setters run again, a value a setter rejects throws here too, and
		// RightPadding or TopPadding values of zero or below leave the copy's defaults in place.
		copy.SetDataMatrixQuiet(DataMatrixQuiet());
		copy.SetAztecCorrection(AztecCorrection());
		copy.SetHeader(Header());
		copy.SetBackgroundColor(BackgroundColor());
		copy.QuietZoneSettings().SetBottomMargin(QuietZoneSettings().GetBottomMargin());
		copy.QuietZoneSettings().SetLeftMargin(QuietZoneSettings().GetLeftMargin());
		copy.QuietZoneSettings().SetRightMargin(QuietZoneSettings().GetRightMargin());
		copy.QuietZoneSettings().SetTopMargin(QuietZoneSettings().GetTopMargin());
		copy.SetTextColor(TextColor());
		copy.SetXDimension(XDimension());
		copy.SetOffset(Offset());
		copy.SetHeight(Height());
		copy.SetModuleSize(ModuleSize());
		copy.SetBearerBar(BearerBar());
		copy.SetBearerBarWidth(BearerBarWidth());
		copy.SetBorderColor(BorderColor());
		copy.SetBarWidth(BarWidth());
		copy.SetLeftPadding(LeftPadding());
		copy.SetCodabarStart(CodabarStart());
		copy.SetCodabarStop(CodabarStop());
		copy.SetValue(Value());
		copy.SetCode128Variant(Code128Variant());
		copy.SetCode16kVariant(Code16kVariant());
		copy.SetLabelAlignment(LabelAlignment());
		copy.SetDmEncoding(DmEncoding());
		copy.SetDmFormat(DmFormat());
		copy.SetDataMatrixSize(DataMatrixSize());
		copy.SetGuardBars(GuardBars());
		copy.SetOutline(Outline());
		copy.SetBordered(Bordered());
		copy.SetAddChecksum(AddChecksum());
		copy.SetCompact(Compact());
		copy.SetSupplementKind(SupplementKind());
		copy.SetSupplementText(SupplementText());
		copy.SetSupplementHeight(SupplementHeight());
		copy.SetSupplementGap(SupplementGap());
		copy.SetUseChecksum(UseChecksum());
		// Passing Font() runs ApplyFont on the copy, so its generator receives the same font
		// settings and its renderer builds its own m_font from them.
		copy.SetFont(Font());
		copy.SetForeColor(ForeColor());
		copy.SetTextBelow(TextBelow());
		copy.SetThickness(Thickness());
		copy.SetRightPadding(RightPadding());
		copy.SetHibcMode(HibcMode());
		copy.SetEncodedDisplay(EncodedDisplay());
		copy.SetIsbtStructure(IsbtStructure());
		copy.SetMaxiMode(MaxiMode());
		copy.SetMaxiCodeFullSymbol(MaxiCodeFullSymbol());
		copy.SetMaxiCodeStructure(MaxiCodeStructure());
		copy.SetMaxiCodeSecurity(MaxiCodeSecurity());
		copy.SetMicroPdfVersion(MicroPdfVersion());
		copy.SetMicroQrVersion(MicroQrVersion());
		copy.SetExtendedMode(ExtendedMode());
		copy.SetChecksumMode(ChecksumMode());
		copy.SetPdf417Ratio(Pdf417Ratio());
		copy.SetMacroFileName(MacroFileName());
		// The count is copied before the index so SetMacroSegmentIndex checks the index against
		// the copied count.
		copy.SetMacroSegmentCount(MacroSegmentCount());
		copy.SetMacroSegmentIndex(MacroSegmentIndex());
		copy.SetPdfColumns(PdfColumns());
		copy.SetPdfCompaction(PdfCompaction());
		copy.SetPdfErrorCorrection(PdfErrorCorrection());
		copy.SetPdfRows(PdfRows());
		copy.SetPdfCompact(PdfCompact());
		copy.SetPdf417Segment(Pdf417Segment());
		copy.SetThirdGap(ThirdGap());
		copy.SetSecondGap(SecondGap());
		copy.SetFirstGap(FirstGap());
		// PlanetGap and Gap share one generator value, so these four calls write the same two
		// numbers twice.
		copy.SetPlanetGap(PlanetGap());
		copy.SetPlanetBottomPadding(PlanetBottomPadding());
		copy.SetShortened(Shortened());
		copy.SetBarWidthC(BarWidthC());
		copy.SetBarWidthA(BarWidthA());
		copy.SetBarWidthB(BarWidthB());
		copy.SetGap(Gap());
		copy.SetBottomPadding(BottomPadding());
		copy.SetQrCharset(QrCharset());
		copy.SetQrEncoding(QrEncoding());
		copy.SetQrErrorCorrection(QrErrorCorrection());
		copy.SetQuietZone(QuietZone());
		copy.SetQrVersion(QrVersion());
		copy.SetHasLinearCheck(HasLinearCheck());
		copy.SetClearArea(ClearArea());
		// The rotation is set before the target sizes are copied again below. The padding swap in
		// SetRotation is therefore overwritten by SetRightPadding and SetTopPadding.
		copy.SetRotation(Rotation());
		copy.SetRightPadding(RightPadding());
		copy.SetBarcodeType(BarcodeType());
		copy.SetTelepenMode(TelepenMode());
		copy.SetDecodedText(DecodedText());
		copy.SetTextAlignment(TextAlignment());
		copy.SetAlternateFont(AlternateFont());
		copy.SetCachedColor(CachedColor());
		copy.SetSpacing(Spacing());
		copy.SetUpcEVariant(UpcEVariant());
		copy.SetShowHumanReadable(ShowHumanReadable());
		copy.SetFimType(FimType());
		copy.SetHorizontalBarsCount(HorizontalBarsCount());
		copy.SetTopPadding(TopPadding());
		copy.SetDataMatrixFileId(DataMatrixFileId());
		// Count before index for the same reason as the Macro PDF417 pair.
		copy.SetDataMatrixSegmentCount(DataMatrixSegmentCount());
		copy.SetDataMatrixSegmentIndex(DataMatrixSegmentIndex());
		copy.SetClearBand(ClearBand());
		copy.SetCharacterWidths(CharacterWidths());
		copy.SetSpacingList(SpacingList());
		copy.SetAztecCompact(AztecCompact());
		copy.SetEncoding(EncodingName());
		copy.SetTextHint(TextHint());
		copy.SetDigitsFlag(DigitsFlag());
		// A positive magnification makes ApplyMagnification replace the height, X dimension,
		// thickness and clear area copied above.
		copy.SetMagnification(Magnification());
		copy.SetHibcFormat(HibcFormat());
		// m_displayMode, m_dpi and the last measured symbol size are not copied; the copy keeps
		// its own defaults for those.
		copy.SetRoundToPixels(RoundToPixels());
		copy.SetHanXinText(HanXinText());
		copy.SetHanXinEncoding(HanXinEncoding());
		copy.SetHanXinErrorLevel(HanXinErrorLevel());
		copy.SetHanXinSize(HanXinSize());
		copy.SetHanXinVersion(HanXinVersion());
		copy.SetHanXinCompliant(HanXinCompliant());
		copy.SetItfStartMark(ItfStartMark());
		copy.SetItfStopMark(ItfStopMark());
		copy.SetAdditionalData(AdditionalData());
		copy.SetSecondaryData(SecondaryData());
		copy.SetLogoOpacity(LogoOpacity());
		copy.SetLogoWidth(LogoWidth());
		copy.SetLogoPlacement(LogoPlacement());
		copy.SetShowLogo(ShowLogo());
		copy.SetShowAddOn(ShowAddOn());
		copy.SetDotRows(DotRows());
		copy.SetDotWidth(DotWidth());
		copy.SetDotInvert(DotInvert());
		copy.SetDotColumns(DotColumns());
		copy.SetDotText(DotText());
		copy.SetDotShape(DotShape());
		// Set after the sizes; SetFitToSize also turns the copy's visible flag on.
		copy.SetFitToSize(FitToSize());
		copy.SetCornerRadius(CornerRadius());
		copy.SetPharmaColors(PharmaColors());
		copy.SetPharmaTrigger(PharmaTrigger());
		copy.SetPharmaCell0(PharmaCell0());
		copy.SetPharmaCell1(PharmaCell1());
		copy.SetPharmaCell2(PharmaCell2());
		copy.SetPharmaCell3(PharmaCell3());
		copy.SetPharmaCell4(PharmaCell4());
		copy.SetPharmaCell5(PharmaCell5());
		copy.SetPharmaCell6(PharmaCell6());
		copy.SetPharmaCell7(PharmaCell7());
		copy.SetChannelPattern(ChannelPattern());
		copy.SetJabColumns(JabColumns());
		copy.SetJabHeight(JabHeight());
		copy.SetJabRows(JabRows());
		copy.SetJabStart(JabStart());
		copy.SetJabPalette(JabPalette());
		copy.SetJabEnd(JabEnd());
		copy.SetCode11Bit(Code11Bit());
		copy.SetTlc39Height(Tlc39Height());
		copy.SetTlc39Gap(Tlc39Gap());
		copy.SetRectMicroVersion(RectMicroVersion());
		copy.SetUltracodeEcc(UltracodeEcc());
		copy.SetUltracodeDensity(UltracodeDensity());
		copy.SetQrMask(QrMask());
		copy.SetArtModule(ArtModule());
		copy.SetArtFinder(ArtFinder());
		copy.SetArtShaded(ArtShaded());
		copy.SetCharacterEncoding(CharacterEncoding());
		return copy;
	}

	#endregion
}
