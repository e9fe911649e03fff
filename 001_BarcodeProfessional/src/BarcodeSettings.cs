/*
 * Holds the options for one barcode as private fields behind paired getter and Set methods, and
 * turns them into an encoder and its layout in Generate. Generate first runs ValidateLicense, then
 * applies the optional format patterns to the code and display text. It then switches on the
 * stored symbology to build one BarcodeBase encoder, feeding it lengths converted to inches
 * through Inches and the shared Apply helpers. After the switch it applies the common text and
 * quiet-zone options and stores the encoder's shapes, label and property table back on this
 * object. Most setters that change a layout value also raise the showHumanReadableText flag, and
 * static helpers compute check digits and reshape or validate EAN, ISBN, ISSN, ISMN and SSCC
 * input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;
using SymbologyKind = Neodynamic.WinControls.BarcodeProfessional.Symbology;
using BearerBarStyleKind = Neodynamic.WinControls.BarcodeProfessional.BearerBarStyle;
using Pdf417ErrorLevel = Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection;

internal sealed partial class BarcodeSettings
{

    /// <summary>
    /// Sets the starting options. Field initializers further down run before this body, so a field
    /// given a value in both places would end with the value set here; each field below is set in
    /// only one of the two places.
    /// </summary>
    public BarcodeSettings()
    {
        displayText = String.Empty;
        // Colors go through their setters rather than straight to the fields. Only SetForeColor
        // among them raises the showHumanReadableText flag, and that flag's initializer has
        // already made it true, so constructing an object leaves it true either way.
        SetTextColor(Color.Black);
        SetBorderColor(Color.Black);
        barHeight = 8d;
        // narrowBarWidth and the other length defaults are plain numbers in the unit held by
        // barcodeUnit, not inches. Generate converts each one through Inches when it hands it to
        // an encoder, and this particular value ends up as the encoder's bar height through
        // ApplyDimensions or ApplyBearerBars.
        narrowBarWidth = 0.2;
        postalTallBarHeight = 0.2;
        postalShortBarHeight = 0.1;
        barWidth = 0.010416666666666666;
        textMargin = 2d;
        rotation = Rotate.None;
        // The default code text and, further down, the default font name are read from resources
        // by numeric id.
        code = ResourceStrings.GetString(-1988575501);
        // quietZoneWidth seeds frameOffset at the start of every Generate run, after conversion to
        // inches.
        quietZoneWidth = 0.1;
        fontBold = false;
        fontItalic = false;
        fontUnderline = false;
        fontStrikeout = false;
        fontName = ResourceStrings.GetString(-1988575513);
        showText = true;
        // Text starts above and code below, so the two begin on different positions;
        // SetTextAlignment and SetCodeAlignment keep them apart afterwards through SwapAlignment.
        textAlignment = Alignment.AboveCenter;
        codeAlignment = Alignment.BelowCenter;
        textSpacing = 0d;
        SetForeColor(Color.Black);
        showChecksum = true;
        horizontalOffset = 0d;
        verticalOffset = 0d;
        horizontalScale = 1d;
        verticalScale = 1d;
        SetBackColor(Color.White);
        showCode = true;
        // checksumMargin is converted with Inches and passed to the encoder's SetHalfBarHeight
        // after Generate's switch.
        checksumMargin = 0.25;
        autoSize = false;
        displayChecksum = true;
        postalCharSpacing = 0.0313;
        postalLargeBarHeight = 0.08;
        postalSpacerWidth = 0.0208;
        // With style None, ApplyBearerBars leaves the bar height as the plain converted
        // narrowBarWidth and never sets hasBearerBars, whatever bearerBarWidth holds.
        bearerBarStyle = BearerBarStyleKind.None;
        bearerBarWidth = 0.05;
    }

    /// <summary>
    /// Creates an empty BarLayer on first use, so callers never receive null from here. After
    /// SetLayoutSettings(null) the next call builds a fresh one, and each successful Generate run
    /// replaces it with the encoder's shapes.
    /// </summary>
    internal BarLayer GetLayoutSettings()
    {
        if (layoutSettings == null)
            layoutSettings = new BarLayer();
        return layoutSettings;
    }

    internal void SetLayoutSettings(BarLayer value)
    {
        this.layoutSettings = value;
    }

    /// <summary>
    /// Flag raised by most layout setters in this class. Those setters only ever pass true, most of
    /// them only when the stored value actually changes, so the flag stays true until something
    /// else sets it back.
    /// </summary>
    public bool ShowHumanReadableText()
    {
        return this.showHumanReadableText;
    }

    public void SetShowHumanReadableText(bool value)
    {
        this.showHumanReadableText = value;
    }

    /// <summary>
    /// Unit in which every stored length is kept. Inches hands it to BarcodeHelpers.ToInches for
    /// each length Generate passes to an encoder, so changing the unit reinterprets all stored
    /// lengths without rescaling them: a stored 0.1 afterwards means 0.1 of the new unit.
    /// </summary>
    public BarcodeUnit BarcodeUnit()
    {
        return this.barcodeUnit;
    }

    public void SetBarcodeUnit(BarcodeUnit value)
    {
        barcodeUnit = value;
    }

    public Margin Margin()
    {
        return this.margin;
    }

    /// <summary>
    /// Raises the flag on every call, even when an equal margin is set again, unlike the guarded
    /// setters that compare first.
    /// </summary>
    public void SetMargin(Margin value)
    {
        this.margin = value;
        SetShowHumanReadableText(true);
    }

    public double ModuleWidth()
    {
        return moduleWidth;
    }

    /// <summary>
    /// Guarded setter: the flag is raised only when the new value differs by exact double
    /// comparison, so 0.1 replaced by 0.1000001 counts as a change. Generate converts this value
    /// with Inches and passes it to the encoder's SetQuietZone after the switch.
    /// </summary>
    public void SetModuleWidth(double value)
    {
        if (moduleWidth != value)
        {
            moduleWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public string ExtraText()
    {
        return this.extraText;
    }

    /// <summary>
    /// Generate passes this string, unconverted, to SetCharsetName on the Aztec-based encoders
    /// through ApplyAztecSettings.
    /// </summary>
    public void SetExtraText(string value)
    {
        if (extraText != value)
        {
            extraText = value;
            SetShowHumanReadableText(true);
        }
    }

    public MsiChecksum MsiChecksumType()
    {
        return this.msiChecksumType;
    }

    /// <summary>
    /// Read only by the MSI branch, which applies it after setting the content.
    /// </summary>
    public void SetMsiChecksumType(MsiChecksum value)
    {
        if (msiChecksumType != value)
        {
            msiChecksumType = value;
            SetShowHumanReadableText(true);
        }
    }

    public string DisplayText()
    {
        return this.displayText;
    }

    /// <summary>
    /// No flag here. ValidateLicense can overwrite this field with evaluation text or clear it, and
    /// Generate replaces it with the formatted result whenever textFormatPattern is not empty.
    /// </summary>
    public void SetDisplayText(string value)
    {
        displayText = value;
    }

    public string Code()
    {
        return this.code;
    }

    /// <summary>
    /// Every encoder in Generate reads its content from this value. After a run with
    /// codeFormatPattern set, the field holds the formatted result; storing a different value here
    /// makes the next run format the new value instead of the earlier raw one.
    /// </summary>
    public void SetCode(string value)
    {
        if (code != value)
        {
            code = value;
            SetShowHumanReadableText(true);
        }
    }

    public Color TextColor()
    {
        return this.textColor;
    }

    public void SetTextColor(Color value)
    {
        textColor = value;
    }

    public Color BackColor()
    {
        return this.backColor;
    }

    public void SetBackColor(Color value)
    {
        backColor = value;
    }

    public Color BorderColor()
    {
        return this.borderColor;
    }

    public void SetBorderColor(Color value)
    {
        borderColor = value;
    }

    public double BarHeight()
    {
        return this.barHeight;
    }

    public void SetBarHeight(double value)
    {
        barHeight = value;
    }

    public double NarrowBarWidth()
    {
        return this.narrowBarWidth;
    }

    /// <summary>
    /// Generate converts this with Inches and uses it as the encoder's bar height, through
    /// ApplyDimensions and ApplyBearerBars and directly in the UspsHorizontalBars, Pharmacode and
    /// KoreaPost branches.
    /// </summary>
    public void SetNarrowBarWidth(double value)
    {
        if (narrowBarWidth != value)
        {
            narrowBarWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public double BarWidth()
    {
        return this.barWidth;
    }

    /// <summary>
    /// Converted with Inches and passed as the encoder's module width by ApplyDimensions and
    /// ApplyBearerBars, and directly by the Planet, Postnet, NumlyNumber, stacked DataBar,
    /// UspsHorizontalBars and KoreaPost branches.
    /// </summary>
    public void SetBarWidth(double value)
    {
        if (barWidth != value)
        {
            barWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public double TextMargin()
    {
        return this.textMargin;
    }

    /// <summary>
    /// Passed without any Inches call to SetWideRatio, by ApplyDimensions, ApplyBearerBars and the
    /// Planet, Postnet, Pharmacode and stacked DataBar branches, so it is not affected by
    /// barcodeUnit.
    /// </summary>
    public void SetTextMargin(double value)
    {
        if (textMargin != value)
        {
            textMargin = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool FontBold()
    {
        return this.fontBold;
    }

    public void SetFontBold(bool value)
    {
        fontBold = value;
    }

    public bool FontItalic()
    {
        return this.fontItalic;
    }

    public void SetFontItalic(bool value)
    {
        fontItalic = value;
    }

    public bool FontUnderline()
    {
        return this.fontUnderline;
    }

    public void SetFontUnderline(bool value)
    {
        fontUnderline = value;
    }

    public bool FontStrikeout()
    {
        return this.fontStrikeout;
    }

    public void SetFontStrikeout(bool value)
    {
        fontStrikeout = value;
    }

    public string FontName()
    {
        return this.fontName;
    }

    public void SetFontName(string value)
    {
        fontName = value;
    }

    public Rotate Rotation()
    {
        return this.rotation;
    }

    public void SetRotation(Rotate value)
    {
        rotation = value;
    }

    public double QuietZoneWidth()
    {
        return quietZoneWidth;
    }

    /// <summary>
    /// Raises the flag unconditionally. Generate starts frameOffset at this value in inches, and
    /// ApplyFrameOffset adds the converted bearer bar width to it for the Frame style.
    /// </summary>
    public void SetQuietZoneWidth(double value)
    {
        quietZoneWidth = value;
        SetShowHumanReadableText(true);
    }

    public bool ShowText()
    {
        return this.showText;
    }

    /// <summary>
    /// Generate passes this flag to SetShowGuards on the finished encoder, whatever the symbology.
    /// </summary>
    public void SetShowText(bool value)
    {
        showText = value;
    }

    public Alignment TextAlignment()
    {
        return this.textAlignment;
    }

    /// <summary>
    /// Text and code alignment are kept apart: when the new text alignment equals the current code
    /// alignment, SwapAlignment is called with the same resource id it tests against, so the code
    /// is the one moved to the mirrored side. With code at BelowLeft, asking for BelowLeft text
    /// leaves text BelowLeft and code AboveLeft. Neither alignment setter raises the flag.
    /// </summary>
    public void SetTextAlignment(Alignment value)
    {
        if (value.Equals(codeAlignment))
            SwapAlignment(value, ResourceStrings.GetString(-1988575616));
        textAlignment = value;
    }

    public Alignment CodeAlignment()
    {
        return this.codeAlignment;
    }

    /// <summary>
    /// Calls SwapAlignment with its own resource target before storing the value when the new code
    /// alignment clashes with the text alignment; SwapAlignment decides which side moves by
    /// comparing that target.
    /// </summary>
    public void SetCodeAlignment(Alignment value)
    {
        if (value.Equals(textAlignment))
            SwapAlignment(value, ResourceStrings.GetString(-1988575601));
        codeAlignment = value;
    }

    public double TextSpacing()
    {
        return this.textSpacing;
    }

    /// <summary>
    /// Raises the flag unconditionally, like SetQuietZoneWidth, SetForeColor and the two scale
    /// setters.
    /// </summary>
    public void SetTextSpacing(double value)
    {
        textSpacing = value;
        SetShowHumanReadableText(true);
    }

    public Color ForeColor()
    {
        return this.foreColor;
    }

    /// <summary>
    /// Raises the flag on every call, including the one made from the constructor.
    /// </summary>
    public void SetForeColor(Color value)
    {
        foreColor = value;
        SetShowHumanReadableText(true);
    }

    public bool ShowChecksum()
    {
        return this.showChecksum;
    }

    /// <summary>
    /// Generate passes this flag to SetInverted on most linear encoders, among them Codabar,
    /// Code11, Code39, Code93, Code128, the EAN and UPC kinds, MSI, Telepen and the postal kinds.
    /// Some branches ignore it and force SetInverted to a fixed value: false for VIN and HIBC
    /// Code39, USPS sack and tray labels and KIX, true for Deutsche Post Identcode and Leitcode,
    /// ITF-14 and DHL AWB.
    /// </summary>
    public void SetShowChecksum(bool value)
    {
        if (showChecksum != value)
        {
            showChecksum = value;
            SetShowHumanReadableText(true);
        }
    }

    public double HorizontalOffset()
    {
        return this.horizontalOffset;
    }

    public void SetHorizontalOffset(double value)
    {
        horizontalOffset = value;
    }

    public double VerticalOffset()
    {
        return this.verticalOffset;
    }

    public void SetVerticalOffset(double value)
    {
        verticalOffset = value;
    }

    public double HorizontalScale()
    {
        return horizontalScale;
    }

    /// <summary>
    /// Both scale setters raise the flag on every call, even for an unchanged value.
    /// </summary>
    public void SetHorizontalScale(double value)
    {
        horizontalScale = value;
        SetShowHumanReadableText(true);
    }

    public double VerticalScale()
    {
        return this.verticalScale;
    }

    public void SetVerticalScale(double value)
    {
        verticalScale = value;
        SetShowHumanReadableText(true);
    }

    public double PostalTallBarHeight()
    {
        return this.postalTallBarHeight;
    }

    /// <summary>
    /// For Planet and Postnet, Generate converts this value to inches and passes it to
    /// SetSymbolHeight, while PostalShortBarHeight goes to SetThinBarWidth.
    /// </summary>
    public void SetPostalTallBarHeight(double value)
    {
        if (postalTallBarHeight != value)
        {
            postalTallBarHeight = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PostalShortBarHeight()
    {
        return this.postalShortBarHeight;
    }

    public void SetPostalShortBarHeight(double value)
    {
        if (postalShortBarHeight != value)
        {
            postalShortBarHeight = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool ShowCode()
    {
        return this.showCode;
    }

    /// <summary>
    /// Turning code display on also resets the code alignment to BelowCenter through
    /// SetCodeAlignment, which can in turn move a BelowCenter text alignment to AboveCenter.
    /// Turning it off leaves both alignments as they were. Generate passes the flag to
    /// SetShowValue.
    /// </summary>
    public void SetShowCode(bool value)
    {
        if (showCode != value)
        {
            showCode = value;
            if (value)
                SetCodeAlignment(Alignment.BelowCenter);
            SetShowHumanReadableText(true);
        }
    }

    public double ChecksumMargin()
    {
        return this.checksumMargin;
    }

    /// <summary>
    /// Converted with Inches and passed to SetHalfBarHeight on every encoder after Generate's
    /// switch.
    /// </summary>
    public void SetChecksumMargin(double value)
    {
        if (checksumMargin != value)
        {
            checksumMargin = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool AutoSize()
    {
        return this.autoSize;
    }

    public void SetAutoSize(bool value)
    {
        autoSize = value;
    }

    public bool DisplayChecksum()
    {
        return this.displayChecksum;
    }

    /// <summary>
    /// Generate passes this to SetShowChecksum on every encoder; it is separate from ShowChecksum,
    /// which feeds SetInverted.
    /// </summary>
    public void SetDisplayChecksum(bool value)
    {
        if (displayChecksum != value)
        {
            displayChecksum = value;
            SetShowHumanReadableText(true);
        }
    }

    public BearerBarStyle BearerBarStyle()
    {
        return this.bearerBarStyle;
    }

    /// <summary>
    /// Only the Frame style changes frameOffset, in ApplyFrameOffset. Any style other than None,
    /// combined with a positive width, makes ApplyBearerBars set hasBearerBars and add two widths
    /// to the bar height.
    /// </summary>
    public void SetBearerBarStyle(BearerBarStyle value)
    {
        if (bearerBarStyle != value)
        {
            bearerBarStyle = value;
            SetShowHumanReadableText(true);
        }
    }

    public double BearerBarWidth()
    {
        return this.bearerBarWidth;
    }

    /// <summary>
    /// Generate itself calls this with 0 for the composite UccEan128 and GS1128 kinds, so after
    /// such a run the stored width stays 0 for later runs of any symbology, and the flag is raised
    /// if it had been nonzero.
    /// </summary>
    public void SetBearerBarWidth(double value)
    {
        if (bearerBarWidth != value)
        {
            bearerBarWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool AutoRefresh()
    {
        return this.autoRefresh;
    }

    public void SetAutoRefresh(bool value)
    {
        autoRefresh = value;
    }

    public CodabarStartStopChar CodabarStartChar()
    {
        return this.codabarStartChar;
    }

    /// <summary>
    /// Start and stop characters go to the Codabar encoder as given; neither setter checks them
    /// against each other.
    /// </summary>
    public void SetCodabarStartChar(CodabarStartStopChar value)
    {
        if (codabarStartChar != value)
        {
            codabarStartChar = value;
            SetShowHumanReadableText(true);
        }
    }

    public CodabarStartStopChar CodabarStopChar()
    {
        return this.codabarStopChar;
    }

    public void SetCodabarStopChar(CodabarStartStopChar value)
    {
        if (codabarStopChar != value)
        {
            codabarStopChar = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool DisplayStartStop()
    {
        return this.displayStartStop;
    }

    /// <summary>
    /// Generate copies this into a local showStartStop and passes that to the encoder's
    /// SetShowText. The VIN Code39 branch turns off only the local copy, so the stored value
    /// survives for later runs.
    /// </summary>
    public void SetDisplayStartStop(bool value)
    {
        if (displayStartStop != value)
        {
            displayStartStop = value;
            SetShowHumanReadableText(true);
        }
    }

    public Code128 Code128Settings()
    {
        return this.code128Settings;
    }

    /// <summary>
    /// Passed to Subset on the ISBT 128, HIBC LIC 128, HIBC PAS 128, DPD and plain Code128
    /// encoders; the other Code128-family kinds do not read it.
    /// </summary>
    public void SetCode128Settings(Code128 value)
    {
        if (code128Settings != value)
        {
            code128Settings = value;
            SetShowHumanReadableText(true);
        }
    }

    public Symbology Symbology()
    {
        return this.symbology;
    }

    /// <summary>
    /// Selects the branch Generate takes and also, through IsLicensedSymbology, which key set
    /// ValidateLicense passes to the validator.
    /// </summary>
    public void SetSymbology(Symbology value)
    {
        if (symbology != value)
        {
            symbology = value;
            SetShowHumanReadableText(true);
        }
    }

    public Code16k Code16kMode()
    {
        return this.code16kMode;
    }

    public void SetCode16kMode(Code16k value)
    {
        if (code16kMode != value)
        {
            code16kMode = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool ShowChecksumDigit()
    {
        return this.showChecksumDigit;
    }

    /// <summary>
    /// Passed to SetUseTable for plain Code39 and to SetSymbolTableEnabled for Code93.
    /// </summary>
    public void SetShowChecksumDigit(bool value)
    {
        if (showChecksumDigit != value)
        {
            showChecksumDigit = value;
            SetShowHumanReadableText(true);
        }
    }

    public double AztecModuleSize()
    {
        return this.aztecModuleSize;
    }

    /// <summary>
    /// Module sizes are lengths: ApplyAztecSettings, ApplyDataMatrixSettings and
    /// ApplyQRCodeSettings convert them with Inches before handing them on.
    /// </summary>
    public void SetAztecModuleSize(double value)
    {
        if (aztecModuleSize != value)
        {
            aztecModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public double DataMatrixModuleSize()
    {
        return this.dataMatrixModuleSize;
    }

    /// <summary>
    /// Also read directly by the MailmarkCMDM and DINSpecDataMatrix branches, which set the module
    /// size themselves instead of calling ApplyDataMatrixSettings.
    /// </summary>
    public void SetDataMatrixModuleSize(double value)
    {
        if (dataMatrixModuleSize != value)
        {
            dataMatrixModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public double QRCodeModuleSize()
    {
        return this.qrCodeModuleSize;
    }

    public void SetQRCodeModuleSize(double value)
    {
        if (qrCodeModuleSize != value)
        {
            qrCodeModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool DataMatrixProcessTilde()
    {
        return this.dataMatrixProcessTilde;
    }

    /// <summary>
    /// Besides the Data Matrix encoders, Generate passes this flag to SetEscapeEnabled on the HIBC
    /// LIC and HIBC PAS QR Code encoders, which do not read QRCodeProcessTilde.
    /// </summary>
    public void SetDataMatrixProcessTilde(bool value)
    {
        if (dataMatrixProcessTilde != value)
        {
            dataMatrixProcessTilde = value;
            SetShowHumanReadableText(true);
        }
    }

    public DataMatrixFormat DataMatrixSymbolFormat()
    {
        return this.dataMatrixSymbolFormat;
    }

    public void SetDataMatrixSymbolFormat(DataMatrixFormat value)
    {
        if (dataMatrixSymbolFormat != value)
        {
            dataMatrixSymbolFormat = value;
            SetShowHumanReadableText(true);
        }
    }

    public DataMatrixEncoding DataMatrixEncodingMode()
    {
        return this.dataMatrixEncodingMode;
    }

    /// <summary>
    /// The Semacode kind ignores this value and always encodes with DataMatrixEncoding.Text.
    /// </summary>
    public void SetDataMatrixEncodingMode(DataMatrixEncoding value)
    {
        if (dataMatrixEncodingMode != value)
        {
            dataMatrixEncodingMode = value;
            SetShowHumanReadableText(true);
        }
    }

    public Supplement SupplementType()
    {
        return this.supplementType;
    }

    public void SetSupplementType(Supplement value)
    {
        if (supplementType != value)
        {
            supplementType = value;
            SetShowHumanReadableText(true);
        }
    }

    public double SupplementGap()
    {
        return this.supplementGap;
    }

    /// <summary>
    /// ApplyEanSettings converts the gap with Inches and passes it to SetSupplementGap.
    /// </summary>
    public void SetSupplementGap(double value)
    {
        if (supplementGap != value)
        {
            supplementGap = value;
            SetShowHumanReadableText(true);
        }
    }

    public double EanQuietZoneLeft()
    {
        return this.eanQuietZoneLeft;
    }

    /// <summary>
    /// ApplyEanSettings converts this with Inches and passes it to SetQuietZone2; the later
    /// SetQuietZone call in Generate uses ModuleWidth instead, so the two quiet-zone values are
    /// independent.
    /// </summary>
    public void SetEanQuietZoneLeft(double value)
    {
        if (eanQuietZoneLeft != value)
        {
            eanQuietZoneLeft = value;
            SetShowHumanReadableText(true);
        }
    }

    public string EanSupplementText()
    {
        return this.eanSupplementText;
    }

    /// <summary>
    /// Passed unchanged as the supplement value by ApplyEanSettings for the EAN-13, EAN-8, UPC-A
    /// and UPC-E branches.
    /// </summary>
    public void SetEanSupplementText(string value)
    {
        if (eanSupplementText != value)
        {
            eanSupplementText = value;
            SetShowHumanReadableText(true);
        }
    }

    public UpcE UpcEOptions()
    {
        return this.upcEOptions;
    }

    /// <summary>
    /// The UPC-E branch passes this to SetNumberSystem before setting the content.
    /// </summary>
    public void SetUpcEOptions(UpcE value)
    {
        if (upcEOptions != value)
        {
            upcEOptions = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pdf417Rows()
    {
        return this.pdf417Rows;
    }

    /// <summary>
    /// Rows and columns are passed unchanged to the PDF417 encoder; MicroPdf417 reads neither.
    /// </summary>
    public void SetPdf417Rows(int value)
    {
        if (pdf417Rows != value)
        {
            pdf417Rows = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pdf417Columns()
    {
        return this.pdf417Columns;
    }

    public void SetPdf417Columns(int value)
    {
        if (pdf417Columns != value)
        {
            pdf417Columns = value;
            SetShowHumanReadableText(true);
        }
    }

    public Pdf417ErrorCorrection Pdf417ErrorCorrection()
    {
        return this.pdf417ErrorCorrection;
    }

    public void SetPdf417ErrorCorrection(Pdf417ErrorCorrection value)
    {
        if (pdf417ErrorCorrection != value)
        {
            pdf417ErrorCorrection = value;
            SetShowHumanReadableText(true);
        }
    }

    public Pdf417CompactionType Pdf417Compaction()
    {
        return this.pdf417Compaction;
    }

    public void SetPdf417Compaction(Pdf417CompactionType value)
    {
        if (pdf417Compaction != value)
        {
            pdf417Compaction = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool Pdf417Truncated()
    {
        return this.pdf417Truncated;
    }

    /// <summary>
    /// CompactPdf417 turns truncation on regardless of this value, because its branch calls
    /// SetTruncated(true) after applying the stored flag.
    /// </summary>
    public void SetPdf417Truncated(bool value)
    {
        if (pdf417Truncated != value)
        {
            pdf417Truncated = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PostalLargeBarHeight()
    {
        return postalLargeBarHeight;
    }

    /// <summary>
    /// ApplyPostalSettings converts character spacing, large bar height and spacer width to inches
    /// for the IntelligentMail, Royal Mail family, Australia Post, Japan Post, DAFT and Mailmark
    /// 4-state encoders.
    /// </summary>
    public void SetPostalLargeBarHeight(double value)
    {
        if (postalLargeBarHeight != value)
        {
            postalLargeBarHeight = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PostalSpacerWidth()
    {
        return postalSpacerWidth;
    }

    public void SetPostalSpacerWidth(double value)
    {
        if (postalSpacerWidth != value)
        {
            postalSpacerWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PostalCharSpacing()
    {
        return this.postalCharSpacing;
    }

    public void SetPostalCharSpacing(double value)
    {
        if (postalCharSpacing != value)
        {
            postalCharSpacing = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool RoyalMailStartStop()
    {
        return this.royalMailStartStop;
    }

    /// <summary>
    /// Ignored for RoyalTpgPostKix, whose branch always disables start and stop characters.
    /// </summary>
    public void SetRoyalMailStartStop(bool value)
    {
        if (royalMailStartStop != value)
        {
            royalMailStartStop = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool EanHumanReadable()
    {
        return this.eanHumanReadable;
    }

    /// <summary>
    /// Unlike the guarded setters around it, a change here does not raise the flag. The EAN and UPC
    /// branches pass the value to SetIsHumanReadable.
    /// </summary>
    public void SetEanHumanReadable(bool value)
    {
        if (eanHumanReadable != value)
        {
            eanHumanReadable = value;
        }
    }

    public QRCodeEncoding QRCodeEncodingMode()
    {
        return this.qrCodeEncodingMode;
    }

    public void SetQRCodeEncodingMode(QRCodeEncoding value)
    {
        if (qrCodeEncodingMode != value)
        {
            qrCodeEncodingMode = value;
            SetShowHumanReadableText(true);
        }
    }

    public QRCodeErrorCorrectionLevel QRCodeErrorLevel()
    {
        return this.qrCodeErrorLevel;
    }

    public void SetQRCodeErrorLevel(QRCodeErrorCorrectionLevel value)
    {
        if (qrCodeErrorLevel != value)
        {
            qrCodeErrorLevel = value;
            SetShowHumanReadableText(true);
        }
    }

    public QRCodeVersion QRCodeVersion()
    {
        return this.qrCodeVersion;
    }

    public void SetQRCodeVersion(QRCodeVersion value)
    {
        if (qrCodeVersion != value)
        {
            qrCodeVersion = value;
            SetShowHumanReadableText(true);
        }
    }

    public string QRCodeText()
    {
        return this.qrCodeText;
    }

    /// <summary>
    /// ApplyQRCodeSettings passes this string to SetEncodingName, not as the symbol content; QR
    /// content always comes from Code().
    /// </summary>
    public void SetQRCodeText(string value)
    {
        if (qrCodeText != value)
        {
            qrCodeText = value;
            SetShowHumanReadableText(true);
        }
    }

    public FIM FimPattern()
    {
        return this.fimPattern;
    }

    /// <summary>
    /// The UspsFim branch sets no content; the encoder gets only this pattern and the dimensions
    /// from ApplyDimensions.
    /// </summary>
    public void SetFimPattern(FIM value)
    {
        if (fimPattern != value)
        {
            fimPattern = value;
            SetShowHumanReadableText(true);
        }
    }

    public int MaxSize()
    {
        return this.maxSize;
    }

    /// <summary>
    /// Passed unconverted, as an integer, to SetBarWidth of the UspsHorizontalBars encoder, which
    /// also gets no content.
    /// </summary>
    public void SetMaxSize(int value)
    {
        if (maxSize != value)
        {
            maxSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public TelepenEncoding TelepenEncoding()
    {
        return this.telepenEncoding;
    }

    public void SetTelepenEncoding(TelepenEncoding value)
    {
        if (telepenEncoding != value)
        {
            telepenEncoding = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PharmacodeNarrowBarWidth()
    {
        return pharmacodeNarrowBarWidth;
    }

    /// <summary>
    /// The three Pharmacode widths are converted with Inches and passed to the Pharmacode encoder's
    /// narrow, medium and wide width setters.
    /// </summary>
    public void SetPharmacodeNarrowBarWidth(double value)
    {
        if (pharmacodeNarrowBarWidth != value)
        {
            pharmacodeNarrowBarWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PharmacodeWideBarWidth()
    {
        return this.pharmacodeWideBarWidth;
    }

    public void SetPharmacodeWideBarWidth(double value)
    {
        if (pharmacodeWideBarWidth != value)
        {
            pharmacodeWideBarWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public double PharmacodeMediumBarWidth()
    {
        return pharmacodeMediumBarWidth;
    }

    public void SetPharmacodeMediumBarWidth(double value)
    {
        if (pharmacodeMediumBarWidth != value)
        {
            pharmacodeMediumBarWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public AztecCodeFormat AztecFormat()
    {
        return this.aztecFormat;
    }

    public void SetAztecFormat(AztecCodeFormat value)
    {
        if (aztecFormat != value)
        {
            aztecFormat = value;
            SetShowHumanReadableText(true);
        }
    }

    public int AztecLayers()
    {
        return this.aztecLayers;
    }

    /// <summary>
    /// ApplyAztecSettings passes this integer to SetErrorCorrectionPercent; its default is 23.
    /// </summary>
    public void SetAztecLayers(int value)
    {
        if (aztecLayers != value)
        {
            aztecLayers = value;
            SetShowHumanReadableText(true);
        }
    }

    public int AztecFixedByte()
    {
        return this.aztecFixedByte;
    }

    /// <summary>
    /// Read only by the plain AztecCode branch, which passes it to SetFixedByte; the default is -1.
    /// </summary>
    public void SetAztecFixedByte(int value)
    {
        if (aztecFixedByte != value)
        {
            aztecFixedByte = value;
            SetShowHumanReadableText(true);
        }
    }

    public int MacroSegmentIndex()
    {
        return this.macroSegmentIndex;
    }

    /// <summary>
    /// MacroPdf417 and MicroPdf417 use the segment index, count and text; plain and compact PDF417
    /// do not.
    /// </summary>
    public void SetMacroSegmentIndex(int value)
    {
        if (macroSegmentIndex != value)
        {
            macroSegmentIndex = value;
            SetShowHumanReadableText(true);
        }
    }

    public int MacroSegmentCount()
    {
        return this.macroSegmentCount;
    }

    public void SetMacroSegmentCount(int value)
    {
        if (macroSegmentCount != value)
        {
            macroSegmentCount = value;
            SetShowHumanReadableText(true);
        }
    }

    public string MacroText()
    {
        return this.macroText;
    }

    public void SetMacroText(string value)
    {
        if (macroText != value)
        {
            macroText = value;
            SetShowHumanReadableText(true);
        }
    }

    public double Pdf417AspectRatio()
    {
        return this.pdf417AspectRatio;
    }

    /// <summary>
    /// Passed unchanged to the PDF417 encoder's SetAspectRatio.
    /// </summary>
    public void SetPdf417AspectRatio(double value)
    {
        if (pdf417AspectRatio != value)
        {
            pdf417AspectRatio = value;
            SetShowHumanReadableText(true);
        }
    }

    public MicroPdf417Version MicroPdf417SymbolVersion()
    {
        return this.microPdf417SymbolVersion;
    }

    public void SetMicroPdf417SymbolVersion(MicroPdf417Version value)
    {
        if (microPdf417SymbolVersion != value)
        {
            microPdf417SymbolVersion = value;
            SetShowHumanReadableText(true);
        }
    }

    public Isbt128DataStructure Isbt128Structure()
    {
        return this.isbt128Structure;
    }

    /// <summary>
    /// Read by the ISBT 128 and ISBT 128 Data Matrix branches.
    /// </summary>
    public void SetIsbt128Structure(Isbt128DataStructure value)
    {
        if (isbt128Structure != value)
        {
            isbt128Structure = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool HibcFormatText()
    {
        return this.hibcFormatText;
    }

    /// <summary>
    /// Each HIBC branch hands this flag to a differently named encoder method, such as
    /// SetShowText2, MaskOutput, SetApplyChecksum or SetTransformEnabled; the HIBC Data Matrix, QR
    /// Code and Aztec branches also read HibcIsoFormat.
    /// </summary>
    public void SetHibcFormatText(bool value)
    {
        if (hibcFormatText != value)
        {
            hibcFormatText = value;
            SetShowHumanReadableText(true);
        }
    }

    public Color CaptionColor()
    {
        return this.captionColor;
    }

    /// <summary>
    /// Caption options raise no flag. ValidateLicense can overwrite caption color, font name and
    /// font size when its check returns true.
    /// </summary>
    public void SetCaptionColor(Color value)
    {
        captionColor = value;
    }

    public bool CaptionFontBold()
    {
        return this.captionFontBold;
    }

    public void SetCaptionFontBold(bool value)
    {
        captionFontBold = value;
    }

    public bool CaptionFontItalic()
    {
        return this.captionFontItalic;
    }

    public void SetCaptionFontItalic(bool value)
    {
        captionFontItalic = value;
    }

    public bool CaptionFontUnderline()
    {
        return this.captionFontUnderline;
    }

    public void SetCaptionFontUnderline(bool value)
    {
        captionFontUnderline = value;
    }

    public bool CaptionFontStrikeout()
    {
        return this.captionFontStrikeout;
    }

    public void SetCaptionFontStrikeout(bool value)
    {
        captionFontStrikeout = value;
    }

    public string CaptionFontName()
    {
        return this.captionFontName;
    }

    public void SetCaptionFontName(string value)
    {
        captionFontName = value;
    }

    public double CaptionFontSize()
    {
        return captionFontSize;
    }

    /// <summary>
    /// ValidateLicense raises any size below 8 to Constants.MinimumCaptionFontSize when its check
    /// returns true.
    /// </summary>
    public void SetCaptionFontSize(double value)
    {
        captionFontSize = value;
    }

    public string TrailingText()
    {
        return this.trailingText;
    }

    public void SetTrailingText(string value)
    {
        trailingText = value;
    }

    public int DigitCount()
    {
        return this.digitCount;
    }

    /// <summary>
    /// Accepts only even counts from 2 to 22 and stores 4 for anything else. The comparison runs
    /// before that rule, so with 4 stored, asking for 7 stores 4 again yet still raises the flag,
    /// while asking for 10 stores 10. Generate passes the result to SetColumnCount for the expanded
    /// stacked DataBar kinds.
    /// </summary>
    public void SetDigitCount(int value)
    {
        if (digitCount != value)
        {
            if (value >= 2 && value <= 22 && (value % 2 == 0))
                digitCount = value;
            else
                digitCount = 4;
            SetShowHumanReadableText(true);
        }
    }

    public MaxiCodeModes MaxiCodeMode()
    {
        return this.maxiCodeMode;
    }

    /// <summary>
    /// Generate passes the integer value of maxiCodeMode to the MaxiCode encoder's constructor.
    /// </summary>
    public void SetMaxiCodeMode(MaxiCodeModes value)
    {
        if (maxiCodeMode != value)
        {
            maxiCodeMode = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool MaxiCodeProcessTilde()
    {
        return this.maxiCodeProcessTilde;
    }

    public void SetMaxiCodeProcessTilde(bool value)
    {
        if (maxiCodeProcessTilde != value)
        {
            maxiCodeProcessTilde = value;
            SetShowHumanReadableText(true);
        }
    }

    public int MaxiCodeColumns()
    {
        return this.maxiCodeColumns;
    }

    public void SetMaxiCodeColumns(int value)
    {
        if (maxiCodeColumns != value)
        {
            maxiCodeColumns = value;
            SetShowHumanReadableText(true);
        }
    }

    public int MaxiCodeRows()
    {
        return this.maxiCodeRows;
    }

    public void SetMaxiCodeRows(int value)
    {
        if (maxiCodeRows != value)
        {
            maxiCodeRows = value;
            SetShowHumanReadableText(true);
        }
    }

    public MicroQRCodeVersion MicroQRCodeSymbolVersion()
    {
        return this.microQRCodeSymbolVersion;
    }

    public void SetMicroQRCodeSymbolVersion(MicroQRCodeVersion value)
    {
        if (microQRCodeSymbolVersion != value)
        {
            microQRCodeSymbolVersion = value;
            SetShowHumanReadableText(true);
        }
    }

    public string Pdf417EncodingName()
    {
        return this.pdf417EncodingName;
    }

    /// <summary>
    /// Used as the encoding name by both the PDF417 and MicroPdf417 branches.
    /// </summary>
    public void SetPdf417EncodingName(string value)
    {
        if (pdf417EncodingName != value)
        {
            pdf417EncodingName = value;
            SetShowHumanReadableText(true);
        }
    }

    public int DataMatrixAppendIndex()
    {
        return this.dataMatrixAppendIndex;
    }

    /// <summary>
    /// ApplyDataMatrixSettings passes append total, index and id to the structured-append setters
    /// of every encoder it serves.
    /// </summary>
    public void SetDataMatrixAppendIndex(int value)
    {
        if (dataMatrixAppendIndex != value)
        {
            dataMatrixAppendIndex = value;
            SetShowHumanReadableText(true);
        }
    }

    public int DataMatrixAppendTotal()
    {
        return this.dataMatrixAppendTotal;
    }

    public void SetDataMatrixAppendTotal(int value)
    {
        if (dataMatrixAppendTotal != value)
        {
            dataMatrixAppendTotal = value;
            SetShowHumanReadableText(true);
        }
    }

    public string DataMatrixAppendId()
    {
        return this.dataMatrixAppendId;
    }

    public void SetDataMatrixAppendId(string value)
    {
        if (dataMatrixAppendId != value)
        {
            dataMatrixAppendId = value;
            SetShowHumanReadableText(true);
        }
    }

    public string MicrBarWidths()
    {
        return this.micrBarWidths;
    }

    /// <summary>
    /// A comma-separated list of numbers in barcodeUnit, read with the invariant culture, so
    /// "0.01,0.02" gives two widths and a decimal comma is read as a separator. If any entry fails
    /// to parse, including the empty default, Generate leaves the encoder's bar widths unset
    /// instead of failing.
    /// </summary>
    public void SetMicrBarWidths(string value)
    {
        if (micrBarWidths != value)
        {
            micrBarWidths = value;
            SetShowHumanReadableText(true);
        }
    }

    public double MicrBarHeight()
    {
        return micrBarHeight;
    }

    public void SetMicrBarHeight(double value)
    {
        if (micrBarHeight != value)
        {
            micrBarHeight = value;
            SetShowHumanReadableText(true);
        }
    }

    public string MicrSpaceWidths()
    {
        return this.micrSpaceWidths;
    }

    /// <summary>
    /// Same format and failure rule as MicrBarWidths, applied to the MICR space widths.
    /// </summary>
    public void SetMicrSpaceWidths(string value)
    {
        if (micrSpaceWidths != value)
        {
            micrSpaceWidths = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool QRCodeProcessTilde()
    {
        return this.qrCodeProcessTilde;
    }

    /// <summary>
    /// Read by the QR Code, Micro QR, EPC QR, DIN Spec QR and rectangular Micro QR branches; the
    /// HIBC QR branches use DataMatrixProcessTilde instead.
    /// </summary>
    public void SetQRCodeProcessTilde(bool value)
    {
        if (qrCodeProcessTilde != value)
        {
            qrCodeProcessTilde = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool AztecProcessTilde()
    {
        return this.aztecProcessTilde;
    }

    public void SetAztecProcessTilde(bool value)
    {
        if (aztecProcessTilde != value)
        {
            aztecProcessTilde = value;
            SetShowHumanReadableText(true);
        }
    }

    public string DataMatrixEncodingName()
    {
        return this.dataMatrixEncodingName;
    }

    public void SetDataMatrixEncodingName(string value)
    {
        if (dataMatrixEncodingName != value)
        {
            dataMatrixEncodingName = value;
            SetShowHumanReadableText(true);
        }
    }

    public System.Drawing.Text.TextRenderingHint TextRenderingHint()
    {
        return this.textRenderingHint;
    }

    public void SetTextRenderingHint(System.Drawing.Text.TextRenderingHint value)
    {
        textRenderingHint = value;
    }

    public bool EanInverted()
    {
        return this.eanInverted;
    }

    /// <summary>
    /// ApplyEanSettings passes this to SetIsInverted, and the add-on branches pass it directly; no
    /// flag is raised.
    /// </summary>
    public void SetEanInverted(bool value)
    {
        eanInverted = value;
    }

    public string CodeFormatPattern()
    {
        return this.codeFormatPattern;
    }

    /// <summary>
    /// A composite format string that Generate applies with string.Format and one argument; a
    /// pattern naming {1} or with unbalanced braces makes Generate throw FormatException. The empty
    /// default turns formatting off.
    /// </summary>
    public void SetCodeFormatPattern(string value)
    {
        codeFormatPattern = value;
    }

    public string TextFormatPattern()
    {
        return this.textFormatPattern;
    }

    /// <summary>
    /// Same rules as CodeFormatPattern, applied to the display text.
    /// </summary>
    public void SetTextFormatPattern(string value)
    {
        textFormatPattern = value;
    }

    public bool HibcIsoFormat()
    {
        return this.hibcIsoFormat;
    }

    /// <summary>
    /// Read by the HIBC Data Matrix, QR Code and Aztec branches, each through its own encoder
    /// method.
    /// </summary>
    public void SetHibcIsoFormat(bool value)
    {
        if (hibcIsoFormat != value)
        {
            hibcIsoFormat = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool HanXinProcessTilde()
    {
        return this.hanXinProcessTilde;
    }

    public void SetHanXinProcessTilde(bool value)
    {
        if (hanXinProcessTilde != value)
        {
            hanXinProcessTilde = value;
            SetShowHumanReadableText(true);
        }
    }

    public HanXinCodeEncoding HanXinEncoding()
    {
        return this.hanXinEncoding;
    }

    public void SetHanXinEncoding(HanXinCodeEncoding value)
    {
        if (hanXinEncoding != value)
        {
            hanXinEncoding = value;
            SetShowHumanReadableText(true);
        }
    }

    public HanXinCodeErrorCorrectionLevel HanXinErrorLevel()
    {
        return this.hanXinErrorLevel;
    }

    public void SetHanXinErrorLevel(HanXinCodeErrorCorrectionLevel value)
    {
        if (hanXinErrorLevel != value)
        {
            hanXinErrorLevel = value;
            SetShowHumanReadableText(true);
        }
    }

    public HanXinCodeVersion HanXinVersion()
    {
        return this.hanXinVersion;
    }

    public void SetHanXinVersion(HanXinCodeVersion value)
    {
        if (hanXinVersion != value)
        {
            hanXinVersion = value;
            SetShowHumanReadableText(true);
        }
    }

    public string HanXinEncodingName()
    {
        return this.hanXinEncodingName;
    }

    public void SetHanXinEncodingName(string value)
    {
        if (hanXinEncodingName != value)
        {
            hanXinEncodingName = value;
            SetShowHumanReadableText(true);
        }
    }

    public double HanXinModuleSize()
    {
        return this.hanXinModuleSize;
    }

    /// <summary>
    /// Converted with Inches before the Han Xin encoder receives it.
    /// </summary>
    public void SetHanXinModuleSize(double value)
    {
        if (hanXinModuleSize != value)
        {
            hanXinModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public ItfHmark ItfStartHmark()
    {
        return this.itfStartHmark;
    }

    /// <summary>
    /// Start and stop marks are read only by the Itf14 and Dun14Itf branches.
    /// </summary>
    public void SetItfStartHmark(ItfHmark value)
    {
        if (itfStartHmark != value)
        {
            itfStartHmark = value;
            SetShowHumanReadableText(true);
        }
    }

    public ItfHmark ItfStopHmark()
    {
        return this.itfStopHmark;
    }

    public void SetItfStopHmark(ItfHmark value)
    {
        if (itfStopHmark != value)
        {
            itfStopHmark = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool ShowLogo()
    {
        return this.showLogo;
    }

    public void SetShowLogo(bool value)
    {
        showLogo = value;
    }

    /// <summary>
    /// Returns null after a Generate call that threw, because Generate clears the table before
    /// building and stores the encoder's table only at the end.
    /// </summary>
    public Hashtable GetProperties()
    {
        return this.properties;
    }

    public void SetProperties(Hashtable value)
    {
        properties = value;
    }

    public string LogoImagePath()
    {
        return this.logoImagePath;
    }

    public void SetLogoImagePath(string value)
    {
        logoImagePath = value;
    }

    public string LogoImageData()
    {
        return this.logoImageData;
    }

    public void SetLogoImageData(string value)
    {
        logoImageData = value;
    }

    public LogoPosition LogoPlacement()
    {
        return this.logoPlacement;
    }

    public void SetLogoPlacement(LogoPosition value)
    {
        logoPlacement = value;
    }

    public int LogoTransparency()
    {
        return this.logoTransparency;
    }

    public void SetLogoTransparency(int value)
    {
        logoTransparency = value;
    }

    public int LogoSize()
    {
        return this.logoSize;
    }

    public void SetLogoSize(int value)
    {
        logoSize = value;
    }

    public bool ProportionalSize()
    {
        return this.proportionalSize;
    }

    public void SetProportionalSize(bool value)
    {
        if (proportionalSize != value)
        {
            proportionalSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool ShowHumanText()
    {
        return this.showHumanText;
    }

    /// <summary>
    /// Generate gives this flag a different role per branch: SetIsAddOnOnly for EAN and UPC,
    /// SetRawInput for GS1-128 and DotCode, SetFlag for the DataBar kinds, SetForceEncode for GS1
    /// Data Matrix, SetBinaryMode for GS1 QR Code, SetPreprocessEnabled for GS1 Aztec and
    /// SetAppendSeparator for GS1 rectangular Micro QR.
    /// </summary>
    public void SetShowHumanText(bool value)
    {
        if (showHumanText != value)
        {
            showHumanText = value;
            SetShowHumanReadableText(true);
        }
    }

    public int DotCodeAspectHeight()
    {
        return this.dotCodeAspectHeight;
    }

    /// <summary>
    /// Aspect height and width are passed as integers; DotCodeUseAspectRatio is passed alongside
    /// them to the DotCode encoder.
    /// </summary>
    public void SetDotCodeAspectHeight(int value)
    {
        if (dotCodeAspectHeight != value)
        {
            dotCodeAspectHeight = value;
            SetShowHumanReadableText(true);
        }
    }

    public int DotCodeAspectWidth()
    {
        return this.dotCodeAspectWidth;
    }

    public void SetDotCodeAspectWidth(int value)
    {
        if (dotCodeAspectWidth != value)
        {
            dotCodeAspectWidth = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool DotCodeUseAspectRatio()
    {
        return this.dotCodeUseAspectRatio;
    }

    public void SetDotCodeUseAspectRatio(bool value)
    {
        if (dotCodeUseAspectRatio != value)
        {
            dotCodeUseAspectRatio = value;
            SetShowHumanReadableText(true);
        }
    }

    public double DotCodeModuleSize()
    {
        return this.dotCodeModuleSize;
    }

    public void SetDotCodeModuleSize(double value)
    {
        if (dotCodeModuleSize != value)
        {
            dotCodeModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public string DotCodeEncodingName()
    {
        return this.dotCodeEncodingName;
    }

    public void SetDotCodeEncodingName(string value)
    {
        if (dotCodeEncodingName != value)
        {
            dotCodeEncodingName = value;
            SetShowHumanReadableText(true);
        }
    }

    public DotCodeModuleShape DotCodeDotShape()
    {
        return this.dotCodeDotShape;
    }

    public void SetDotCodeDotShape(DotCodeModuleShape value)
    {
        if (dotCodeDotShape != value)
        {
            dotCodeDotShape = value;
            SetShowHumanReadableText(true);
        }
    }

    public double DotCodeDotSizeRatio()
    {
        return this.dotCodeDotSizeRatio;
    }

    public void SetDotCodeDotSizeRatio(double value)
    {
        if (dotCodeDotSizeRatio != value)
        {
            dotCodeDotSizeRatio = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool DataMatrixAllowRectangular()
    {
        return this.dataMatrixAllowRectangular;
    }

    public void SetDataMatrixAllowRectangular(bool value)
    {
        if (dataMatrixAllowRectangular != value)
        {
            dataMatrixAllowRectangular = value;
            SetShowHumanReadableText(true);
        }
    }

    public Pharmacode2DTriggerMark Pharmacode2DTrigger()
    {
        return this.pharmacode2DTrigger;
    }

    public void SetPharmacode2DTrigger(Pharmacode2DTriggerMark value)
    {
        if (pharmacode2DTrigger != value)
        {
            pharmacode2DTrigger = value;
            SetShowHumanReadableText(true);
        }
    }

    public Pharmacode2DColorFields Pharmacode2DFields()
    {
        return this.pharmacode2DFields;
    }

    public void SetPharmacode2DFields(Pharmacode2DColorFields value)
    {
        if (pharmacode2DFields != value)
        {
            pharmacode2DFields = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DGreen()
    {
        return this.pharmacode2DGreen;
    }

    /// <summary>
    /// The eight Pharmacode2D color values are copied into ColorIndexes slots 0 to 7 in the order
    /// green, brown, black, white, blue, red, orange, yellow.
    /// </summary>
    public void SetPharmacode2DGreen(int value)
    {
        if (pharmacode2DGreen != value)
        {
            pharmacode2DGreen = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DBrown()
    {
        return this.pharmacode2DBrown;
    }

    public void SetPharmacode2DBrown(int value)
    {
        if (pharmacode2DBrown != value)
        {
            pharmacode2DBrown = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DBlack()
    {
        return this.pharmacode2DBlack;
    }

    public void SetPharmacode2DBlack(int value)
    {
        if (pharmacode2DBlack != value)
        {
            pharmacode2DBlack = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DWhite()
    {
        return this.pharmacode2DWhite;
    }

    public void SetPharmacode2DWhite(int value)
    {
        if (pharmacode2DWhite != value)
        {
            pharmacode2DWhite = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DBlue()
    {
        return this.pharmacode2DBlue;
    }

    public void SetPharmacode2DBlue(int value)
    {
        if (pharmacode2DBlue != value)
        {
            pharmacode2DBlue = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DRed()
    {
        return this.pharmacode2DRed;
    }

    public void SetPharmacode2DRed(int value)
    {
        if (pharmacode2DRed != value)
        {
            pharmacode2DRed = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DOrange()
    {
        return this.pharmacode2DOrange;
    }

    public void SetPharmacode2DOrange(int value)
    {
        if (pharmacode2DOrange != value)
        {
            pharmacode2DOrange = value;
            SetShowHumanReadableText(true);
        }
    }

    public int Pharmacode2DYellow()
    {
        return this.pharmacode2DYellow;
    }

    public void SetPharmacode2DYellow(int value)
    {
        if (pharmacode2DYellow != value)
        {
            pharmacode2DYellow = value;
            SetShowHumanReadableText(true);
        }
    }

    public int ChannelCodeElementCount()
    {
        return this.channelCodeElementCount;
    }

    /// <summary>
    /// Passed to the Channel Code encoder's ElementCount before its dimensions and content.
    /// </summary>
    public void SetChannelCodeElementCount(int value)
    {
        if (channelCodeElementCount != value)
        {
            channelCodeElementCount = value;
            SetShowHumanReadableText(true);
        }
    }

    public double JabCodeModuleSize()
    {
        return this.jabCodeModuleSize;
    }

    public void SetJabCodeModuleSize(double value)
    {
        if (jabCodeModuleSize != value)
        {
            jabCodeModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public int JabCodeColorCount()
    {
        return this.jabCodeColorCount;
    }

    /// <summary>
    /// The JAB Code counts and the three string options below are passed as they are; nothing here
    /// parses the strings.
    /// </summary>
    public void SetJabCodeColorCount(int value)
    {
        if (jabCodeColorCount != value)
        {
            jabCodeColorCount = value;
            SetShowHumanReadableText(true);
        }
    }

    public int JabCodeSymbolCount()
    {
        return this.jabCodeSymbolCount;
    }

    public void SetJabCodeSymbolCount(int value)
    {
        if (jabCodeSymbolCount != value)
        {
            jabCodeSymbolCount = value;
            SetShowHumanReadableText(true);
        }
    }

    public string JabCodeSymbolVersions()
    {
        return this.jabCodeSymbolVersions;
    }

    public void SetJabCodeSymbolVersions(string value)
    {
        if (jabCodeSymbolVersions != value)
        {
            jabCodeSymbolVersions = value;
            SetShowHumanReadableText(true);
        }
    }

    public string JabCodeErrorCorrectionLevels()
    {
        return this.jabCodeErrorCorrectionLevels;
    }

    public void SetJabCodeErrorCorrectionLevels(string value)
    {
        if (jabCodeErrorCorrectionLevels != value)
        {
            jabCodeErrorCorrectionLevels = value;
            SetShowHumanReadableText(true);
        }
    }

    public string JabCodeSymbolPositions()
    {
        return this.jabCodeSymbolPositions;
    }

    public void SetJabCodeSymbolPositions(string value)
    {
        if (jabCodeSymbolPositions != value)
        {
            jabCodeSymbolPositions = value;
            SetShowHumanReadableText(true);
        }
    }

    public bool Code11TwoCheckDigits()
    {
        return this.code11TwoCheckDigits;
    }

    /// <summary>
    /// No flag here. The Code11 branch copies the value into UseSecondCheckDigit.
    /// </summary>
    public void SetCode11TwoCheckDigits(bool value)
    {
        code11TwoCheckDigits = value;
    }

    public double Tlc39BarWidth()
    {
        return this.tlc39BarWidth;
    }

    /// <summary>
    /// Both TLC39 setters raise the flag unconditionally; Generate converts the values with Inches
    /// for SetBarWidth and SetBarHeight3 before ApplyDimensions adds the shared sizes.
    /// </summary>
    public void SetTlc39BarWidth(double value)
    {
        tlc39BarWidth = value;
        SetShowHumanReadableText(true);
    }

    public double Tlc39BarHeight()
    {
        return this.tlc39BarHeight;
    }

    public void SetTlc39BarHeight(double value)
    {
        tlc39BarHeight = value;
        SetShowHumanReadableText(true);
    }

    public RectMicroQRCodeVersion RectMicroQRCodeSymbolVersion()
    {
        return this.rectMicroQRCodeSymbolVersion;
    }

    public void SetRectMicroQRCodeSymbolVersion(RectMicroQRCodeVersion value)
    {
        if (rectMicroQRCodeSymbolVersion != value)
        {
            rectMicroQRCodeSymbolVersion = value;
            SetShowHumanReadableText(true);
        }
    }

    public double UltracodeModuleSize()
    {
        return this.ultracodeModuleSize;
    }

    public void SetUltracodeModuleSize(double value)
    {
        if (ultracodeModuleSize != value)
        {
            ultracodeModuleSize = value;
            SetShowHumanReadableText(true);
        }
    }

    public UltracodeErrorCorrection UltracodeErrorLevel()
    {
        return this.ultracodeErrorLevel;
    }

    /// <summary>
    /// Generate passes the enum's integer value plus one, so a value whose integer is 0 reaches the
    /// Ultracode encoder as 1.
    /// </summary>
    public void SetUltracodeErrorLevel(UltracodeErrorCorrection value)
    {
        if (ultracodeErrorLevel != value)
        {
            ultracodeErrorLevel = value;
            SetShowHumanReadableText(true);
        }
    }

    public QRCodeMask QRCodeMaskPattern()
    {
        return this.qrCodeMaskPattern;
    }

    /// <summary>
    /// Passed to SetMask by every QR branch that takes a version, including the GS1, HIBC, EPC and
    /// DIN Spec variants.
    /// </summary>
    public void SetQRCodeMaskPattern(QRCodeMask value)
    {
        if (qrCodeMaskPattern != value)
        {
            qrCodeMaskPattern = value;
            SetShowHumanReadableText(true);
        }
    }

    public ArtModuleShape ModuleShape()
    {
        return this.moduleShape;
    }

    public void SetModuleShape(ArtModuleShape value)
    {
        if (moduleShape != value)
        {
            moduleShape = value;
            SetShowHumanReadableText(true);
        }
    }

    public ArtFinderShape FinderShape()
    {
        return this.finderShape;
    }

    public void SetFinderShape(ArtFinderShape value)
    {
        if (finderShape != value)
        {
            finderShape = value;
            SetShowHumanReadableText(true);
        }
    }

    /// <summary>
    /// Maps an alignment to its vertical mirror while keeping the horizontal part, so AboveRight
    /// becomes BelowRight and BelowJustify becomes AboveJustify. A value outside the eight listed
    /// ones leaves the mirror at its starting AboveCenter.
    /// </summary>
    private void SwapAlignment(Alignment alignment, string target)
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
            default:
                break;
        }
        // When target equals the string SetTextAlignment passes, the code alignment takes the
        // mirror and text takes the requested value; any other target does the reverse. The
        // calling setter then stores the requested value again, which leaves the same result.
        if (target == ResourceStrings.GetString(-1988575616))
        {
            codeAlignment = opposite;
            textAlignment = alignment;
        }
        else
        {
            textAlignment = opposite;
            codeAlignment = alignment;
        }
    }

    /// <summary>
    /// Parses one character as a digit with the invariant culture; a non-digit such as 'A' makes
    /// int.Parse throw FormatException, which every check-digit helper lets propagate.
    /// </summary>
    private static int DigitValue(char digit)
    {
        return int.Parse(digit.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Removes every occurrence of two separator strings held in resources. A null value would
    /// throw from Replace, so each caller checks for null or empty first.
    /// </summary>
    private static string StripSeparators(string value)
    {
        return value.Replace(ResourceStrings.GetString(-1988565981), string.Empty).Replace(ResourceStrings.GetString(-1988563893), string.Empty);
    }

    /// <summary>
    /// Walks from the rightmost digit, weighting it and every second digit to its left by 3 and the
    /// others by 1, then returns the amount that brings the sum up to a multiple of 10. For "123":
    /// odd sum 3+1=4, even sum 2, 4*3+2=14, 14 mod 10=4, result 6. Null or empty input throws a
    /// plain Exception.
    /// </summary>
    public static int Mod10CheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = true;
            for (int i = value.Length - 1; i >= 0; i--)
            {
                if (odd)
                    oddSum += DigitValue(value[i]);
                else
                    evenSum += DigitValue(value[i]);
                odd = !odd;
            }
            int check = (oddSum * 3 + evenSum) % 10;
            if (check != 0)
                check = 10 - check;
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Walks from the left: the first digit and every second one after it weigh 4, the others weigh
    /// 9. For "12": 2*9+1*4=22, 22 mod 10=2, result 8. A sum that is already a multiple of 10 gives
    /// 0.
    /// </summary>
    public static int Mod10WeightedCheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (odd)
                    oddSum += DigitValue(value[i]);
                else
                    evenSum += DigitValue(value[i]);
                odd = !odd;
            }
            int check = (oddSum * 9 + evenSum * 4) % 10;
            if (check != 0)
                check = 10 - check;
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// The leftmost digit and every second one after it are doubled, whatever the length, and a
    /// doubled value above 9 contributes the sum of its two digits. For "79": 7 doubles to 14,
    /// giving 1+4=5; plus 9 makes 14; 14 mod 10=4, result 6.
    /// </summary>
    public static int LuhnCheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int doubledSum = 0;
            int plainSum = 0;
            bool plain = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (plain)
                {
                    plainSum += DigitValue(value[i]);
                }
                else
                {
                    int doubled = DigitValue(value[i]) * 2;
                    if (doubled > 9)
                        doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
                    else
                        doubledSum += doubled;
                }
                plain = !plain;
            }
            int check = (plainSum + doubledSum) % 10;
            if (check != 0)
                check = 10 - check;
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Same weights as Mod10CheckDigit, but counted from the left, so the first digit weighs 1 and
    /// the second 3. Even-length input gives the same result as Mod10CheckDigit ("12" gives 3 in
    /// both), while odd-length input differs ("123" gives 0 here and 6 there).
    /// </summary>
    public static int Mod10CheckDigitAlt(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (odd)
                    oddSum += DigitValue(value[i]);
                else
                    evenSum += DigitValue(value[i]);
                odd = !odd;
            }
            int check = (oddSum * 3 + evenSum) % 10;
            if (check != 0)
                check = 10 - check;
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Weights digits alternately 1 and 11 from the left, then sums the decimal digits of the total
    /// and takes that sum mod 10, with no complement step. For "12": 2*11+1=23, 2+3=5, result 5;
    /// for "99": 9*11+9=108, 1+0+8=9, result 9.
    /// </summary>
    public static int Mod11CheckDigit(string value)
    {
        if (value != null && value.Length > 0)
        {
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            for (int i = 0; i < value.Length; i++)
            {
                if (odd)
                    oddSum += DigitValue(value[i]);
                else
                    evenSum += DigitValue(value[i]);
                odd = !odd;
            }
            string total = (oddSum * 11 + evenSum).ToString();
            int sum = 0;
            for (int i = 0; i < total.Length; i++)
                sum += int.Parse(total.Substring(i, 1));
            return sum % 10;
        }
        throw new Exception();
    }

    /// <summary>
    /// Regex.IsMatch succeeds on a match anywhere in the value unless the pattern is anchored, and
    /// throws ArgumentNullException for a null value or pattern.
    /// </summary>
    public static bool MatchesPattern(string value, string pattern)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(value, pattern);
    }

    /// <summary>
    /// Compares the first two characters with two resource strings. A null or one-character value
    /// makes Substring throw, and the empty catch turns that into false. Both the JAN-13 and JAN-8
    /// branches use this test.
    /// </summary>
    public static bool IsJan13Prefix(string value)
    {
        try
        {
            string prefix = value.Substring(0, 2);
            return prefix == ResourceStrings.GetString(-1988575590) || prefix == ResourceStrings.GetString(-1988575581);
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Same shape as IsJan13Prefix with a single resource prefix; short or null input returns
    /// false.
    /// </summary>
    public static bool IsEan99Prefix(string value)
    {
        try
        {
            return value.Substring(0, 2) == ResourceStrings.GetString(-1988575576);
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Null or empty input yields a fixed resource string. Shorter than six characters is
    /// zero-padded on the left to seven, so "123" becomes "0000123". Six or more characters keep
    /// only the first six, behind a resource prefix.
    /// </summary>
    public static string EanVelocityData(string value)
    {
        if (value == null || value.Length == 0)
            return ResourceStrings.GetString(-1988575567);
        if (value.Length < 6)
            return value.PadLeft(7, '0');
        return ResourceStrings.GetString(-1988559624) + value.Substring(0, 6);
    }

    /// <summary>
    /// After separators are removed, a ten-character value loses its last character and gains a
    /// resource prefix before the EAN-13 encoder receives it. Any other length, such as thirteen,
    /// passes through unchanged.
    /// </summary>
    public static string IsbnData(string value)
    {
        if (value == null || value.Length == 0)
            return string.Empty;
        string digits = StripSeparators(value);
        if (digits.Length == 10)
            return ResourceStrings.GetString(-1988575677) + digits.Substring(0, 9);
        return digits;
    }

    /// <summary>
    /// An eight-character value keeps its first seven characters between a resource prefix and a
    /// resource suffix, so the eighth is dropped. Other lengths pass through.
    /// </summary>
    public static string IssnData(string value)
    {
        if (value == null || value.Length == 0)
            return string.Empty;
        string digits = StripSeparators(value);
        if (digits.Length == 8)
            return ResourceStrings.GetString(-1988575671) + digits.Substring(0, 7) + ResourceStrings.GetString(-1988574796);
        return digits;
    }

    /// <summary>
    /// A ten-character value keeps characters two to nine behind a resource prefix, so both the
    /// first and the last are dropped. Other lengths pass through.
    /// </summary>
    public static string IsmnData(string value)
    {
        if (value == null || value.Length == 0)
            return string.Empty;
        string digits = StripSeparators(value);
        if (digits.Length == 10)
            return ResourceStrings.GetString(-1988575657) + digits.Substring(1, 8);
        return digits;
    }

    /// <summary>
    /// After the resource regex passes, a ten-character value is checked with Isbn10CheckDigit
    /// against its tenth character, case-sensitively for 'X'; any other length is checked with
    /// EanBarcodeBase.CalculateCheckDigit over the first twelve against the thirteenth.
    /// </summary>
    public static bool IsValidEan13(string value)
    {
        if (value == null || value.Length == 0)
            return false;
        string digits = StripSeparators(value);
        bool valid = System.Text.RegularExpressions.Regex.IsMatch(digits, ResourceStrings.GetString(-1988575646));
        if (valid)
        {
            if (digits.Length == 10)
                valid = char.Parse(Isbn10CheckDigit(digits.Substring(0, 9)).ToString(CultureInfo.InvariantCulture)) == digits[9];
            else
                valid = char.Parse(EanBarcodeBase.CalculateCheckDigit(digits.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == digits[12];
        }
        return valid;
    }

    /// <summary>
    /// Weights the nine digits 10 down to 2 and reduces the sum mod 11: remainder 0 gives '0',
    /// remainder 1 gives 'X', otherwise 11 minus the remainder. For "030640615" the sum is 130, 130
    /// mod 11=9, result '2'. Any length other than nine, not only null, throws
    /// ArgumentNullException.
    /// </summary>
    public static char Isbn10CheckDigit(string value)
    {
        if (value != null && value.Length == 9)
        {
            int sum = 0;
            for (int i = 0; i < value.Length; i++)
                sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (10 - i);
            int remainder = sum % 11;
            if (remainder == 0)
                return '0';
            if (remainder == 1)
                return 'X';
            remainder = 11 - remainder;
            return char.Parse(remainder.ToString(CultureInfo.InvariantCulture));
        }
        throw new ArgumentNullException();
    }

    /// <summary>
    /// After the resource regex passes, the first seven characters go through Ean8CheckDigit and
    /// the result must equal the eighth.
    /// </summary>
    public static bool IsValidEan8(string value)
    {
        if (value == null || value.Length == 0)
            return false;
        string digits = StripSeparators(value);
        bool valid = System.Text.RegularExpressions.Regex.IsMatch(digits, ResourceStrings.GetString(-1988575738));
        if (valid)
            valid = char.Parse(Ean8CheckDigit(digits.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == digits[7];
        return valid;
    }

    /// <summary>
    /// Same mod-11 scheme as Isbn10CheckDigit with weights 8 down to 2 over exactly seven digits.
    /// For "1234567" the sum is 8+14+18+20+20+18+14=112, 112 mod 11=2, result '9'.
    /// </summary>
    public static char Ean8CheckDigit(string value)
    {
        if (value != null && value.Length == 7)
        {
            int sum = 0;
            for (int i = 0; i < value.Length; i++)
                sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (8 - i);
            int remainder = sum % 11;
            if (remainder == 0)
                return '0';
            if (remainder == 1)
                return 'X';
            remainder = 11 - remainder;
            return char.Parse(remainder.ToString(CultureInfo.InvariantCulture));
        }
        throw new ArgumentNullException();
    }

    /// <summary>
    /// After the resource regex passes, recomputes Mod10CheckDigit over a resource prefix plus
    /// characters two to nine and compares it with the tenth character.
    /// </summary>
    public static bool IsValidSscc18(string value)
    {
        if (value == null || value.Length == 0)
            return false;
        string digits = StripSeparators(value);
        bool valid = System.Text.RegularExpressions.Regex.IsMatch(digits, ResourceStrings.GetString(-1988575718));
        if (valid)
            valid = char.Parse(Mod10CheckDigit(ResourceStrings.GetString(-1988563901) + digits.Substring(1, 8)).ToString(CultureInfo.InvariantCulture)) == digits[9];
        return valid;
    }

    /// <summary>
    /// Converts one stored length from barcodeUnit to inches; every length Generate hands to an
    /// encoder goes through here.
    /// </summary>
    private double Inches(double value)
    {
        return BarcodeHelpers.ToInches(BarcodeUnit(), value);
    }

    /// <summary>
    /// Sets three sizes shared by many branches: bar height from NarrowBarWidth, wide ratio from
    /// TextMargin and module width from BarWidth. Branches that support bearer bars call
    /// ApplyBearerBars instead, which sets the same three but can enlarge the height.
    /// </summary>
    private void ApplyDimensions(BarcodeBase barcode)
    {
        barcode.SetBarHeight(Inches(NarrowBarWidth()));
        barcode.SetWideRatio(TextMargin());
        barcode.SetModuleWidth(Inches(BarWidth()));
    }

    /// <summary>
    /// With bearer bars on, two bar widths are added to the height. If the stored values are
    /// already in inches, the defaults 0.2 and 0.05 give 0.2 + 0.1 = 0.3. hasBearerBars is only
    /// ever set to true here; Generate resets it at the start of each run.
    /// </summary>
    private void ApplyBearerBars(BarcodeBase barcode)
    {
        if (BearerBarStyle() != BearerBarStyleKind.None && BearerBarWidth() > 0d)
        {
            hasBearerBars = true;
            barcode.SetBarHeight(Inches(NarrowBarWidth()) + Inches(2d * BearerBarWidth()));
        }
        else
        {
            barcode.SetBarHeight(Inches(NarrowBarWidth()));
        }
        barcode.SetWideRatio(TextMargin());
        barcode.SetModuleWidth(Inches(BarWidth()));
    }

    /// <summary>
    /// Overrides the frameOffset set at the start of Generate only for the Frame style with a
    /// positive width; with inches and the defaults, 0.1 + 0.05 gives 0.15. It must run after that
    /// reset, or it would be overwritten.
    /// </summary>
    private void ApplyFrameOffset()
    {
        if (BearerBarStyle() == BearerBarStyleKind.Frame && BearerBarWidth() > 0d)
            frameOffset = Inches(QuietZoneWidth()) + Inches(BearerBarWidth());
    }

    /// <summary>
    /// Used by the EAN-13, EAN-8, UPC-A and UPC-E branches; the add-on-only flag comes from
    /// ShowHumanText.
    /// </summary>
    private void ApplyEanSettings(EanBarcodeBase ean)
    {
        ean.SetSupplementType(SupplementType());
        ean.SetQuietZone2(Inches(EanQuietZoneLeft()));
        ean.SetSupplementGap(Inches(SupplementGap()));
        ean.SetSupplementValue(EanSupplementText());
        ean.SetIsInverted(EanInverted());
        ean.SetIsAddOnOnly(ShowHumanText());
    }

    /// <summary>
    /// Shared by the Data Matrix family; MailmarkCMDM and DINSpecDataMatrix set a subset of these
    /// values themselves instead.
    /// </summary>
    private void ApplyDataMatrixSettings(DataMatrixBarcode dataMatrix)
    {
        dataMatrix.SetSymbolFormat(DataMatrixSymbolFormat());
        dataMatrix.SetModuleSize(Inches(DataMatrixModuleSize()));
        dataMatrix.SetStructuredAppendTotal(DataMatrixAppendTotal());
        dataMatrix.SetStructuredAppendIndex(DataMatrixAppendIndex());
        dataMatrix.SetStructuredAppendId(DataMatrixAppendId());
        dataMatrix.SetEncodingName(DataMatrixEncodingName());
    }

    /// <summary>
    /// The encoding name comes from QRCodeText and the module size is converted with Inches; each
    /// QR branch adds its own version, escape and mask settings afterwards.
    /// </summary>
    private void ApplyQRCodeSettings(QrCodeEncoderBase qrCode)
    {
        qrCode.SetEncodingMode(QRCodeEncodingMode());
        qrCode.SetErrorCorrection(QRCodeErrorLevel());
        qrCode.SetModuleSize(Inches(QRCodeModuleSize()));
        qrCode.SetEncodingName(QRCodeText());
    }

    /// <summary>
    /// Shared by plain, GS1 and HIBC Aztec branches; the charset name comes from ExtraText.
    /// </summary>
    private void ApplyAztecSettings(AztecCodeGenerator aztec)
    {
        aztec.SetFormat(AztecFormat());
        aztec.SetErrorCorrectionPercent(AztecLayers());
        aztec.SetModuleSize(Inches(AztecModuleSize()));
        aztec.SetCharsetName(ExtraText());
    }

    /// <summary>
    /// Converts the three postal spacing and height values to inches for the four-state postal
    /// encoders.
    /// </summary>
    private void ApplyPostalSettings(BarcodeBase barcode)
    {
        barcode.SetCharSpacing(Inches(PostalCharSpacing()));
        barcode.SetLargeBarHeight(Inches(PostalLargeBarHeight()));
        barcode.SetSpacerWidth(Inches(PostalSpacerWidth()));
    }

    /// <summary>
    /// Builds a fresh encoder from the current options and stores its layout, label and property
    /// table on this object. Any exception, including a BarcodeException for invalid input, leaves
    /// layoutSettings and label from the previous run but properties null.
    /// </summary>
    public void Generate()
    {
        // Cleared first so that a run that throws leaves GetProperties returning null instead of
        // the previous run's table.
        SetProperties(null);
        try
        {
            // Runs before anything reads the options, because a true result from the check
            // rewrites displayText, captionColor, captionFontName and possibly captionFontSize;
            // evaluationMode receives the result through the out parameter.
            ValidateLicense(skipLicenseCheck, out evaluationMode);
            // Fallback encoder: a symbology with no case below keeps this Code39 encoder, which
            // gets no content or dimensions but still receives the common settings after the
            // switch.
            BarcodeBase barcode = new Code39Barcode();
            // Reset on every run, so a frame offset from an earlier symbology never carries over;
            // ApplyFrameOffset may enlarge it below.
            frameOffset = Inches(QuietZoneWidth());
            // Both flags are reset per run and set again only by the branches that need them.
            isEanUpc = false;
            hasBearerBars = false;
            // The formatted result replaces the stored code. While the field still holds the last
            // result, a later call formats the original value again, so "A{0}" keeps "1" as "A1".
            if (!string.IsNullOrEmpty(codeFormatPattern))
            {
                if (code != formattedCode) rawCode = code;
                code = formattedCode = string.Format(codeFormatPattern, rawCode);
            }
            if (!string.IsNullOrEmpty(textFormatPattern))
            {
                // Same scheme as the code above, with its own raw and last-formatted fields for
                // the display text.
                if (displayText != formattedDisplayText) rawDisplayText = displayText;
                displayText = formattedDisplayText = string.Format(textFormatPattern, rawDisplayText);
            }
            // Local copy so a branch can switch start/stop display off for this run without
            // changing the stored option.
            bool showStartStop = DisplayStartStop();

            SymbologyKind kind = Symbology();
            switch (kind)
            {
                case SymbologyKind.Codabar:
                {
                    CodabarBarcode codabar = new CodabarBarcode();
                    codabar.SetStartChar(CodabarStartChar());
                    codabar.SetStopChar(CodabarStopChar());
                    codabar.SetInverted(ShowChecksum());
                    ApplyDimensions(codabar);
                    codabar.SetContent(Code());
                    barcode = codabar;
                    break;
                }
                case SymbologyKind.Code11:
                {
                    Code11Barcode code11 = new Code11Barcode();
                    code11.SetInverted(ShowChecksum());
                    code11.UseSecondCheckDigit = Code11TwoCheckDigits();
                    ApplyDimensions(code11);
                    code11.SetContent(Code());
                    barcode = code11;
                    break;
                }
                case SymbologyKind.Code128:
                case SymbologyKind.SwissPostParcel:
                case SymbologyKind.Isbt128:
                case SymbologyKind.HibcLic128:
                case SymbologyKind.HibcPas128:
                case SymbologyKind.UspsPicCode128:
                case SymbologyKind.AustraliaPostDomesticEParcelBarcode:
                case SymbologyKind.DeutschePostBzl:
                case SymbologyKind.DPDCode:
                {
                    // Each kind picks its encoder here; all of them then share bearer bars, frame
                    // offset and content below.
                    if (kind == SymbologyKind.SwissPostParcel)
                    {
                        barcode = new SwissPostParcelBarcode();
                    }
                    else if (kind == SymbologyKind.UspsPicCode128)
                    {
                        barcode = new UspsPicCode128Barcode();
                    }
                    else if (kind == SymbologyKind.Isbt128)
                    {
                        Isbt128Encoder isbt = new Isbt128Encoder();
                        isbt.SetDataStructure(Isbt128Structure());
                        isbt.SetInverted(ShowChecksum());
                        isbt.Subset(Code128Settings());
                        barcode = isbt;
                    }
                    else if (kind == SymbologyKind.HibcLic128)
                    {
                        CompositeTextBarcode hibc = new CompositeTextBarcode();
                        hibc.SetShowText2(HibcFormatText());
                        hibc.Subset(Code128Settings());
                        barcode = hibc;
                    }
                    else if (kind == SymbologyKind.HibcPas128)
                    {
                        ValidatedCode128Encoder hibc = new ValidatedCode128Encoder();
                        hibc.MaskOutput(HibcFormatText());
                        hibc.Subset(Code128Settings());
                        barcode = hibc;
                    }
                    else if (kind == SymbologyKind.AustraliaPostDomesticEParcelBarcode)
                    {
                        barcode = new ShippingCodeBarcode();
                    }
                    else if (kind == SymbologyKind.DeutschePostBzl)
                    {
                        barcode = new DeutschePostBzlBarcode();
                    }
                    else if (kind == SymbologyKind.DPDCode)
                    {
                        Code128Barcode dpd = new Code128Barcode();
                        dpd.Subset(Code128Settings());
                        barcode = dpd;
                    }
                    else
                    {
                        Code128Encoder code128 = new Code128Encoder();
                        code128.SetInverted(ShowChecksum());
                        code128.Subset(Code128Settings());
                        barcode = code128;
                    }
                    // ApplyBearerBars runs after the encoder is chosen, so every Code128-family
                    // encoder gets the same height rule.
                    ApplyBearerBars(barcode);
                    ApplyFrameOffset();
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Code16k:
                {
                    Code16kBarcode code16k = new Code16kBarcode();
                    code16k.SetMode(Code16kMode());
                    ApplyDimensions(code16k);
                    code16k.SetContent(Code());
                    barcode = code16k;
                    break;
                }
                case SymbologyKind.Code39:
                case SymbologyKind.HibcLic39:
                case SymbologyKind.HibcPas39:
                case SymbologyKind.DanishPostal39:
                case SymbologyKind.FrenchPostal39AR:
                case SymbologyKind.VINCode39:
                {
                    Code39Barcode code39 = new Code39Barcode();
                    barcode = code39;
                    if (kind == SymbologyKind.HibcLic39)
                    {
                        ExtendedCodeBarcode hibc = new ExtendedCodeBarcode();
                        hibc.SetApplyChecksum(HibcFormatText());
                        hibc.SetInverted(false);
                        hibc.SetUseTable(true);
                        barcode = hibc;
                    }
                    else if (kind == SymbologyKind.HibcPas39)
                    {
                        PlainBarcode hibc = new PlainBarcode();
                        hibc.SetHumanTextVisible(HibcFormatText());
                        hibc.SetInverted(false);
                        hibc.SetUseTable(true);
                        barcode = hibc;
                    }
                    else if (kind == SymbologyKind.DanishPostal39)
                    {
                        barcode = new DanishPostal39Barcode();
                    }
                    else if (kind == SymbologyKind.FrenchPostal39AR)
                    {
                        barcode = new CheckSumBarcode();
                    }
                    else if (kind == SymbologyKind.VINCode39)
                    {
                        // The VIN check runs before the content is set; any exception it raises
                        // ends the run without building the barcode.
                        BarcodeUtils.VinChecksumValidation(Code());
                        code39.SetInverted(false);
                        code39.SetUseTable(false);
                        // Off for this build only; the stored DisplayStartStop is kept.
                        showStartStop = false;
                    }
                    else
                    {
                        code39.SetInverted(ShowChecksum());
                        code39.SetUseTable(ShowChecksumDigit());
                    }
                    ApplyBearerBars(barcode);
                    barcode.SetContent(Code());
                    ApplyFrameOffset();
                    break;
                }
                case SymbologyKind.Code93:
                {
                    Code93Barcode code93 = new Code93Barcode();
                    code93.SetInverted(ShowChecksum());
                    code93.SetSymbolTableEnabled(ShowChecksumDigit());
                    ApplyBearerBars(code93);
                    code93.SetContent(Code());
                    ApplyFrameOffset();
                    barcode = code93;
                    break;
                }
                case SymbologyKind.DataMatrix:
                case SymbologyKind.Semacode:
                case SymbologyKind.VINDataMatrix:
                {
                    DataMatrixBarcode dataMatrix = new DataMatrixBarcode();
                    // Semacode always encodes as Text, regardless of the stored Data Matrix
                    // encoding mode.
                    dataMatrix.SetEncodingMode(kind == SymbologyKind.Semacode ? DataMatrixEncoding.Text : DataMatrixEncodingMode());
                    dataMatrix.SetEscapesEnabled(DataMatrixProcessTilde());
                    ApplyDataMatrixSettings(dataMatrix);
                    dataMatrix.AllowRectangular = DataMatrixAllowRectangular();
                    if (kind == SymbologyKind.VINDataMatrix)
                        BarcodeUtils.VinChecksumValidation(Code());
                    dataMatrix.SetContent(Code());
                    barcode = dataMatrix;
                    break;
                }
                case SymbologyKind.Ean13:
                case SymbologyKind.Isbn:
                case SymbologyKind.Jan13:
                case SymbologyKind.Ean99:
                case SymbologyKind.Issn:
                case SymbologyKind.Ismn:
                case SymbologyKind.Ean13CCA:
                case SymbologyKind.Ean13CCB:
                {
                    Ean13Barcode ean13 = new Ean13Barcode();
                    barcode = ean13;
                    ean13.SetInverted(ShowChecksum());
                    ApplyEanSettings(ean13);
                    ApplyDimensions(ean13);
                    // Prefix checks run before any content is set, so an invalid JAN-13 or EAN-99
                    // code stops the run with a BarcodeException.
                    if (kind == SymbologyKind.Jan13 && !IsJan13Prefix(Code()))
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    if (kind == SymbologyKind.Ean99 && !IsEan99Prefix(Code()))
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    // ISBN, ISSN and ISMN input is reshaped into EAN-13 data by the static
                    // helpers; other kinds pass Code() unchanged.
                    if (kind == SymbologyKind.Isbn)
                        ean13.SetContent(IsbnData(Code()));
                    else if (kind == SymbologyKind.Issn)
                        ean13.SetContent(IssnData(Code()));
                    else if (kind == SymbologyKind.Ismn)
                        ean13.SetContent(IsmnData(Code()));
                    else
                        ean13.SetContent(Code());
                    ean13.SetIsHumanReadable(EanHumanReadable());
                    // Composite variants set SupplementMode 1 for CCA and 2 for CCB; other kinds
                    // leave it as the encoder set it.
                    if (kind == SymbologyKind.Ean13CCA)
                        ean13.SupplementMode = 1;
                    else if (kind == SymbologyKind.Ean13CCB)
                        ean13.SupplementMode = 2;
                    // isEanUpc is set only in the EAN-13, EAN-8, UPC-A and UPC-E branches.
                    isEanUpc = true;
                    break;
                }
                case SymbologyKind.Ean8:
                case SymbologyKind.EanVelocity:
                case SymbologyKind.Jan8:
                case SymbologyKind.Ean8CCA:
                case SymbologyKind.Ean8CCB:
                {
                    UpcEEncoder ean8 = new UpcEEncoder();
                    barcode = ean8;
                    ean8.SetInverted(ShowChecksum());
                    ApplyEanSettings(ean8);
                    ApplyDimensions(ean8);
                    // JAN-8 reuses the JAN-13 prefix test on the first two characters.
                    if (kind == SymbologyKind.Jan8 && !IsJan13Prefix(Code()))
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    if (kind == SymbologyKind.EanVelocity)
                        ean8.SetContent(EanVelocityData(Code()));
                    else
                        ean8.SetContent(Code());
                    ean8.SetIsHumanReadable(EanHumanReadable());
                    if (kind == SymbologyKind.Ean8CCA)
                        ean8.CompositeMode = 1;
                    else if (kind == SymbologyKind.Ean8CCB)
                        ean8.CompositeMode = 2;
                    isEanUpc = true;
                    break;
                }
                case SymbologyKind.Industrial2of5:
                {
                    barcode = new LuhnChecksumEncoder();
                    barcode.SetInverted(ShowChecksum());
                    ApplyBearerBars(barcode);
                    ApplyFrameOffset();
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Matrix2of5:
                {
                    barcode = new CharMapBarcode();
                    barcode.SetInverted(ShowChecksum());
                    ApplyBearerBars(barcode);
                    ApplyFrameOffset();
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Interleaved2of5:
                case SymbologyKind.DeutschePostLeitcode:
                case SymbologyKind.DeutschePostIdentcode:
                case SymbologyKind.UspsTrayLabel:
                case SymbologyKind.UspsSackLabel:
                case SymbologyKind.Opc:
                case SymbologyKind.Itf14:
                case SymbologyKind.ItalianPost25:
                case SymbologyKind.Dun14Itf:
                {
                    if (kind == SymbologyKind.DeutschePostIdentcode)
                    {
                        barcode = new Interleaved2Of5Barcode();
                    }
                    else if (kind == SymbologyKind.DeutschePostLeitcode)
                    {
                        barcode = new CheckedBarEncoder();
                    }
                    else if (kind == SymbologyKind.Itf14 || kind == SymbologyKind.Dun14Itf)
                    {
                        HmarkBarcode itf14 = new HmarkBarcode();
                        itf14.SetStartHmark(ItfStartHmark());
                        itf14.SetStopHmark(ItfStopHmark());
                        barcode = itf14;
                    }
                    else if (kind == SymbologyKind.Opc)
                    {
                        barcode = new OpcBarcode();
                    }
                    else if (kind == SymbologyKind.ItalianPost25)
                    {
                        barcode = new Interleaved2Of5Encoder();
                    }
                    else
                    {
                        barcode = new BarcodeRenderer();
                    }
                    // Inversion is forced off for USPS sack and tray labels, forced on for the
                    // Deutsche Post and ITF-14 kinds, and taken from ShowChecksum for the rest,
                    // including Dun14Itf.
                    if (kind == SymbologyKind.UspsSackLabel || kind == SymbologyKind.UspsTrayLabel)
                        barcode.SetInverted(false);
                    else if (kind == SymbologyKind.DeutschePostIdentcode || kind == SymbologyKind.DeutschePostLeitcode || kind == SymbologyKind.Itf14)
                        barcode.SetInverted(true);
                    else
                        barcode.SetInverted(ShowChecksum());
                    ApplyBearerBars(barcode);
                    ApplyFrameOffset();
                    // Pattern checks run after dimensions are applied and before content is set,
                    // so a mismatch throws before the encoder sees the code.
                    if (kind == SymbologyKind.UspsSackLabel && !MatchesPattern(Code(), ResourceStrings.GetString(-1988575707)))
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    if (kind == SymbologyKind.UspsTrayLabel && !MatchesPattern(Code(), ResourceStrings.GetString(-1988570692)))
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Msi:
                {
                    MsiChecksumBarcode msi = new MsiChecksumBarcode();
                    msi.SetInverted(ShowChecksum());
                    ApplyDimensions(msi);
                    msi.SetContent(Code());
                    msi.SetChecksumType(MsiChecksumType());
                    barcode = msi;
                    break;
                }
                case SymbologyKind.Pdf417:
                case SymbologyKind.CompactPdf417:
                case SymbologyKind.MacroPdf417:
                {
                    Pdf417Encoder2 pdf417 = new Pdf417Encoder2();
                    pdf417.SetCompaction(Pdf417Compaction());
                    pdf417.SetErrorCorrection(Pdf417ErrorCorrection());
                    pdf417.SetRows(Pdf417Rows());
                    pdf417.SetColumns(Pdf417Columns());
                    pdf417.SetTruncated(Pdf417Truncated());
                    // Compact PDF417 forces truncation after the stored flag has been applied.
                    if (kind == SymbologyKind.CompactPdf417)
                        pdf417.SetTruncated(true);
                    if (kind == SymbologyKind.MacroPdf417)
                    {
                        pdf417.SetMacroSegmentCount(MacroSegmentCount());
                        pdf417.SetMacroSegmentIndex(MacroSegmentIndex());
                        pdf417.SetMacroOptionalData(MacroText());
                    }
                    pdf417.SetAspectRatio(Pdf417AspectRatio());
                    pdf417.SetEncodingName(Pdf417EncodingName());
                    ApplyDimensions(pdf417);
                    pdf417.SetContent(Code());
                    barcode = pdf417;
                    break;
                }
                case SymbologyKind.MicroPdf417:
                {
                    MicroPdf417Symbol microPdf417 = new MicroPdf417Symbol();
                    microPdf417.SetSelectedVersion(MicroPdf417SymbolVersion());
                    microPdf417.SetCompaction(Pdf417Compaction());
                    microPdf417.SetMacroSegmentCount(MacroSegmentCount());
                    microPdf417.SetMacroSegmentIndex(MacroSegmentIndex());
                    microPdf417.SetMacroOptionalData(MacroText());
                    microPdf417.SetEncodingName(Pdf417EncodingName());
                    ApplyDimensions(microPdf417);
                    microPdf417.SetContent(Code());
                    barcode = microPdf417;
                    break;
                }
                case SymbologyKind.Planet:
                case SymbologyKind.Postnet:
                {
                    // Planet and Postnet share one branch and differ only in the encoder class
                    // created here.
                    CheckDigitBarcode postal = kind == SymbologyKind.Planet ? new DigitMap() : new CheckDigitBarcode();
                    postal.SetInverted(ShowChecksum());
                    postal.SetSymbolHeight(Inches(PostalTallBarHeight()));
                    postal.SetThinBarWidth(Inches(PostalShortBarHeight()));
                    postal.SetModuleWidth(Inches(BarWidth()));
                    postal.SetWideRatio(TextMargin());
                    postal.SetContent(Code());
                    barcode = postal;
                    break;
                }
                case SymbologyKind.UpcA:
                case SymbologyKind.UpcACCA:
                case SymbologyKind.UpcACCB:
                {
                    EanUpcBarcode upcA = new EanUpcBarcode();
                    barcode = upcA;
                    upcA.SetInverted(ShowChecksum());
                    ApplyEanSettings(upcA);
                    ApplyDimensions(upcA);
                    upcA.SetContent(Code());
                    upcA.SetIsHumanReadable(EanHumanReadable());
                    if (kind == SymbologyKind.UpcACCA)
                        upcA.SupplementMode = 1;
                    else if (kind == SymbologyKind.UpcACCB)
                        upcA.SupplementMode = 2;
                    isEanUpc = true;
                    break;
                }
                case SymbologyKind.UpcE:
                case SymbologyKind.UpcECCA:
                case SymbologyKind.UpcECCB:
                {
                    UpcEBarcode upcE = new UpcEBarcode();
                    barcode = upcE;
                    upcE.SetInverted(ShowChecksum());
                    ApplyEanSettings(upcE);
                    upcE.SetNumberSystem(UpcEOptions());
                    ApplyDimensions(upcE);
                    upcE.SetContent(Code());
                    upcE.SetIsHumanReadable(EanHumanReadable());
                    if (kind == SymbologyKind.UpcECCA)
                        upcE.supplementMode = 1;
                    else if (kind == SymbologyKind.UpcECCB)
                        upcE.supplementMode = 2;
                    isEanUpc = true;
                    break;
                }
                case SymbologyKind.UccEan128:
                case SymbologyKind.Sscc18:
                case SymbologyKind.Scc14:
                case SymbologyKind.UspsPicUccEan128:
                case SymbologyKind.FedExGround96:
                case SymbologyKind.VicsBol:
                case SymbologyKind.VicsScacPro:
                case SymbologyKind.GS1128:
                case SymbologyKind.UspsIntelligentMailContainerBarcode:
                case SymbologyKind.UccEan128CCA:
                case SymbologyKind.UccEan128CCB:
                case SymbologyKind.UccEan128CCC:
                case SymbologyKind.GS1128CCA:
                case SymbologyKind.GS1128CCB:
                case SymbologyKind.GS1128CCC:
                case SymbologyKind.Ean14:
                case SymbologyKind.Dun14Ean:
                case SymbologyKind.UspsIntelligentMailPackageBarcode:
                {
                    Gs1128Barcode gs1128;
                    if (kind == SymbologyKind.FedExGround96)
                        gs1128 = new FedExGround96Barcode();
                    else if (kind == SymbologyKind.UspsPicUccEan128 || kind == SymbologyKind.UspsIntelligentMailPackageBarcode)
                        gs1128 = new Gs1Barcode();
                    else if (kind == SymbologyKind.VicsBol)
                        gs1128 = new ValidatedNumericBarcode();
                    else if (kind == SymbologyKind.VicsScacPro)
                        gs1128 = new SsccEncoder();
                    else if (kind == SymbologyKind.UspsIntelligentMailContainerBarcode)
                        gs1128 = new LeadingCharBarcode();
                    else
                        gs1128 = new Gs1128Barcode();
                    barcode = gs1128;
                    gs1128.SetInverted(ShowChecksum());
                    // The composite GS1-128 variants zero the stored bearer bar width before
                    // ApplyBearerBars, so they never get bearer bars and later runs see 0 too.
                    if (kind == SymbologyKind.UccEan128CCA || kind == SymbologyKind.UccEan128CCB || kind == SymbologyKind.UccEan128CCC || kind == SymbologyKind.GS1128CCA || kind == SymbologyKind.GS1128CCB || kind == SymbologyKind.GS1128CCC)
                        SetBearerBarWidth(0d);
                    ApplyBearerBars(gs1128);
                    ApplyFrameOffset();
                    // The check digit is computed over the whole entered code and appended, so the
                    // stored code never contains it.
                    if (kind == SymbologyKind.Sscc18)
                    {
                        if (!MatchesPattern(Code(), ResourceStrings.GetString(-1988575689)))
                            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                        gs1128.SetContent(Code() + Mod10CheckDigit(Code()).ToString());
                    }
                    else if (kind == SymbologyKind.Scc14 || kind == SymbologyKind.Ean14 || kind == SymbologyKind.Dun14Ean)
                    {
                        // The check digit is computed from the code without its first two
                        // characters, but appended to the full code.
                        if (!MatchesPattern(Code(), ResourceStrings.GetString(-1988575804)))
                            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                        gs1128.SetContent(Code() + Mod10CheckDigit(Code().Substring(2)).ToString());
                    }
                    else
                    {
                        gs1128.SetContent(Code());
                    }
                    // Composite variants set EncodingMode 1 for CCA, 2 for CCB and 3 for CCC.
                    if (kind == SymbologyKind.UccEan128CCA || kind == SymbologyKind.GS1128CCA)
                        gs1128.EncodingMode = 1;
                    else if (kind == SymbologyKind.UccEan128CCB || kind == SymbologyKind.GS1128CCB)
                        gs1128.EncodingMode = 2;
                    else if (kind == SymbologyKind.UccEan128CCC || kind == SymbologyKind.GS1128CCC)
                        gs1128.EncodingMode = 3;
                    gs1128.SetRawInput(ShowHumanText());
                    break;
                }
                case SymbologyKind.UspsOneCode4CB:
                case SymbologyKind.UspsIntelligentMail:
                {
                    barcode = new PostalBarcodeEncoder();
                    ApplyPostalSettings(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.RoyalMail:
                case SymbologyKind.RoyalTpgPostKix:
                case SymbologyKind.SingaporePost:
                {
                    AlphanumericPatternEncoder royalMail = new AlphanumericPatternEncoder();
                    ApplyPostalSettings(royalMail);
                    // KIX turns start/stop and inversion off whatever the stored options say.
                    if (kind == SymbologyKind.RoyalTpgPostKix)
                    {
                        royalMail.SetStartStopEnabled(false);
                        royalMail.SetInverted(false);
                    }
                    else
                    {
                        royalMail.SetStartStopEnabled(RoyalMailStartStop());
                        royalMail.SetInverted(ShowChecksum());
                    }
                    royalMail.SetContent(Code());
                    barcode = royalMail;
                    break;
                }
                case SymbologyKind.AustraliaPost:
                {
                    barcode = new AustraliaPostBarcode();
                    ApplyPostalSettings(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Pzn:
                {
                    barcode = new PznBarcode();
                    barcode.SetInverted(ShowChecksum());
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.NumlyNumber:
                {
                    // NumlyNumber sets only the module width, not the full ApplyDimensions set.
                    NumlyNumberBarcode numly = new NumlyNumberBarcode();
                    numly.SetUseTable(false);
                    numly.SetModuleWidth(Inches(BarWidth()));
                    numly.SetContent(Code());
                    barcode = numly;
                    break;
                }
                case SymbologyKind.QRCode:
                case SymbologyKind.SwissQRCode:
                case SymbologyKind.VINQRCode:
                {
                    QRCodeSymbol qrCode = new QRCodeSymbol();
                    ApplyQRCodeSettings(qrCode);
                    qrCode.SetVersion(QRCodeVersion());
                    qrCode.SetEscapeEnabled(QRCodeProcessTilde());
                    qrCode.SetMask(QRCodeMaskPattern());
                    if (kind == SymbologyKind.VINQRCode)
                        BarcodeUtils.VinChecksumValidation(Code());
                    qrCode.SetContent(Code());
                    barcode = qrCode;
                    break;
                }
                case SymbologyKind.UspsFim:
                {
                    FimEncoder fim = new FimEncoder();
                    fim.SetFim(FimPattern());
                    ApplyDimensions(fim);
                    barcode = fim;
                    break;
                }
                case SymbologyKind.UspsHorizontalBars:
                {
                    // No content is set: the encoder gets only the unconverted MaxSize count and
                    // two sizes.
                    BarSequenceBarcode bars = new BarSequenceBarcode();
                    bars.SetBarWidth(MaxSize());
                    bars.SetBarHeight(Inches(NarrowBarWidth()));
                    bars.SetModuleWidth(Inches(BarWidth()));
                    barcode = bars;
                    break;
                }
                case SymbologyKind.Telepen:
                {
                    TelepenEncoder telepen = new TelepenEncoder();
                    telepen.SetInverted(ShowChecksum());
                    telepen.SetEncoding(TelepenEncoding());
                    ApplyDimensions(telepen);
                    telepen.SetContent(Code());
                    barcode = telepen;
                    break;
                }
                case SymbologyKind.Pharmacode:
                {
                    PharmacodeBarcode pharmacode = new PharmacodeBarcode();
                    pharmacode.SetInverted(ShowChecksum());
                    pharmacode.SetBarHeight(Inches(NarrowBarWidth()));
                    pharmacode.SetWideRatio(TextMargin());
                    pharmacode.SetWideBarWidth(Inches(PharmacodeWideBarWidth()));
                    pharmacode.SetNarrowBarWidth(Inches(PharmacodeNarrowBarWidth()));
                    pharmacode.SetMediumBarWidth(Inches(PharmacodeMediumBarWidth()));
                    pharmacode.SetContent(Code());
                    barcode = pharmacode;
                    break;
                }
                case SymbologyKind.Code32:
                {
                    barcode = new ShortNumericBarcode();
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.AztecCode:
                {
                    AztecCodeGenerator aztec = new AztecCodeGenerator();
                    ApplyAztecSettings(aztec);
                    aztec.SetFixedByte(AztecFixedByte());
                    aztec.SetUseEscapes(AztecProcessTilde());
                    aztec.SetContent(Code());
                    barcode = aztec;
                    break;
                }
                case SymbologyKind.EanUpcAddOn2:
                case SymbologyKind.EanUpcAddOn5:
                {
                    // The constructor argument is 2 for AddOn2 and 5 for every other kind reaching
                    // this branch.
                    SupplementEncoder addOn = new SupplementEncoder(kind == SymbologyKind.EanUpcAddOn2 ? 2 : 5);
                    addOn.SetIsInverted(EanInverted());
                    ApplyDimensions(addOn);
                    addOn.SetContent(Code());
                    barcode = addOn;
                    break;
                }
                case SymbologyKind.GS1DataBarOmnidirectional:
                case SymbologyKind.GS1DataBar14:
                case SymbologyKind.Rss14:
                case SymbologyKind.GS1DataBarTruncated:
                case SymbologyKind.GS1DataBar14Truncated:
                case SymbologyKind.Rss14Truncated:
                case SymbologyKind.GS1DataBarOmnidirectionalCCA:
                case SymbologyKind.GS1DataBar14CCA:
                case SymbologyKind.Rss14CCA:
                case SymbologyKind.GS1DataBarOmnidirectionalCCB:
                case SymbologyKind.GS1DataBar14CCB:
                case SymbologyKind.Rss14CCB:
                case SymbologyKind.GS1DataBarTruncatedCCA:
                case SymbologyKind.GS1DataBar14TruncatedCCA:
                case SymbologyKind.Rss14TruncatedCCA:
                case SymbologyKind.GS1DataBarTruncatedCCB:
                case SymbologyKind.GS1DataBar14TruncatedCCB:
                case SymbologyKind.Rss14TruncatedCCB:
                {
                    FourStateBarcodeBase dataBar = new FourStateBarcodeBase();
                    ApplyDimensions(dataBar);
                    dataBar.SetContent(Code());
                    // CCA kinds set encoderKind 1 and CCB kinds set 2; plain kinds leave it as the
                    // encoder set it.
                    if (kind == SymbologyKind.GS1DataBar14CCA || kind == SymbologyKind.GS1DataBarOmnidirectionalCCA || kind == SymbologyKind.Rss14CCA || kind == SymbologyKind.GS1DataBarTruncatedCCA || kind == SymbologyKind.GS1DataBar14TruncatedCCA || kind == SymbologyKind.Rss14TruncatedCCA)
                        dataBar.encoderKind = 1;
                    else if (kind == SymbologyKind.GS1DataBar14CCB || kind == SymbologyKind.GS1DataBarOmnidirectionalCCB || kind == SymbologyKind.Rss14CCB || kind == SymbologyKind.GS1DataBarTruncatedCCB || kind == SymbologyKind.GS1DataBar14TruncatedCCB || kind == SymbologyKind.Rss14TruncatedCCB)
                        dataBar.encoderKind = 2;
                    dataBar.SetFlag(ShowHumanText());
                    barcode = dataBar;
                    break;
                }
                case SymbologyKind.GS1DataBarStacked:
                case SymbologyKind.GS1DataBar14Stacked:
                case SymbologyKind.Rss14Stacked:
                case SymbologyKind.GS1DataBarStackedCCA:
                case SymbologyKind.GS1DataBar14StackedCCA:
                case SymbologyKind.Rss14StackedCCA:
                case SymbologyKind.GS1DataBarStackedCCB:
                case SymbologyKind.GS1DataBar14StackedCCB:
                case SymbologyKind.Rss14StackedCCB:
                {
                    PostalTwoPartBarcode stacked = new PostalTwoPartBarcode();
                    stacked.SetModuleWidth(Inches(BarWidth()));
                    stacked.SetWideRatio(TextMargin());
                    stacked.SetContent(Code());
                    if (kind == SymbologyKind.GS1DataBarStackedCCA || kind == SymbologyKind.GS1DataBar14StackedCCA || kind == SymbologyKind.Rss14StackedCCA)
                        stacked.encoderKind = 1;
                    else if (kind == SymbologyKind.GS1DataBarStackedCCB || kind == SymbologyKind.GS1DataBar14StackedCCB || kind == SymbologyKind.Rss14StackedCCB)
                        stacked.encoderKind = 2;
                    stacked.SetFlag(ShowHumanText());
                    barcode = stacked;
                    break;
                }
                case SymbologyKind.GS1DataBarStackedOmnidirectional:
                case SymbologyKind.GS1DataBar14StackedOmnidirectional:
                case SymbologyKind.Rss14StackedOmnidirectional:
                case SymbologyKind.GS1DataBarStackedOmnidirectionalCCA:
                case SymbologyKind.GS1DataBar14StackedOmnidirectionalCCA:
                case SymbologyKind.Rss14StackedOmnidirectionalCCA:
                case SymbologyKind.GS1DataBarStackedOmnidirectionalCCB:
                case SymbologyKind.GS1DataBar14StackedOmnidirectionalCCB:
                case SymbologyKind.Rss14StackedOmnidirectionalCCB:
                {
                    Ean13CompositeEncoder stackedOmni = new Ean13CompositeEncoder();
                    ApplyDimensions(stackedOmni);
                    stackedOmni.SetContent(Code());
                    if (kind == SymbologyKind.GS1DataBarStackedOmnidirectionalCCA || kind == SymbologyKind.GS1DataBar14StackedOmnidirectionalCCA || kind == SymbologyKind.Rss14StackedOmnidirectionalCCA)
                        stackedOmni.encoderKind = 1;
                    else if (kind == SymbologyKind.GS1DataBarStackedOmnidirectionalCCB || kind == SymbologyKind.GS1DataBar14StackedOmnidirectionalCCB || kind == SymbologyKind.Rss14StackedOmnidirectionalCCB)
                        stackedOmni.encoderKind = 2;
                    stackedOmni.SetFlag(ShowHumanText());
                    barcode = stackedOmni;
                    break;
                }
                case SymbologyKind.GS1DataBarLimited:
                case SymbologyKind.RssLimited:
                case SymbologyKind.GS1DataBarLimitedCCA:
                case SymbologyKind.RssLimitedCCA:
                case SymbologyKind.GS1DataBarLimitedCCB:
                case SymbologyKind.RssLimitedCCB:
                {
                    DataBarEncoder limited = new DataBarEncoder();
                    ApplyDimensions(limited);
                    limited.SetContent(Code());
                    if (kind == SymbologyKind.GS1DataBarLimitedCCA || kind == SymbologyKind.RssLimitedCCA)
                        limited.encoderKind = 1;
                    else if (kind == SymbologyKind.GS1DataBarLimitedCCB || kind == SymbologyKind.RssLimitedCCB)
                        limited.encoderKind = 2;
                    limited.SetFlag(ShowHumanText());
                    barcode = limited;
                    break;
                }
                case SymbologyKind.GS1DataBarExpanded:
                case SymbologyKind.RssExpanded:
                case SymbologyKind.GS1DataBarExpandedCCA:
                case SymbologyKind.RssExpandedCCA:
                case SymbologyKind.GS1DataBarExpandedCCB:
                case SymbologyKind.RssExpandedCCB:
                {
                    ExpandedStackedBarcode expanded = new ExpandedStackedBarcode();
                    ApplyDimensions(expanded);
                    expanded.SetContent(Code());
                    if (kind == SymbologyKind.GS1DataBarExpandedCCA || kind == SymbologyKind.RssExpandedCCA)
                        expanded.encoderKind = 1;
                    else if (kind == SymbologyKind.GS1DataBarExpandedCCB || kind == SymbologyKind.RssExpandedCCB)
                        expanded.encoderKind = 2;
                    expanded.SetFlag(ShowHumanText());
                    barcode = expanded;
                    break;
                }
                case SymbologyKind.GS1DataBarExpandedStacked:
                case SymbologyKind.RssExpandedStacked:
                case SymbologyKind.GS1DataBarExpandedStackedCCA:
                case SymbologyKind.RssExpandedStackedCCA:
                case SymbologyKind.GS1DataBarExpandedStackedCCB:
                case SymbologyKind.RssExpandedStackedCCB:
                {
                    DataBarExpandedStackedBarcode expandedStacked = new DataBarExpandedStackedBarcode();
                    ApplyDimensions(expandedStacked);
                    expandedStacked.SetContent(Code());
                    // The column count comes from DigitCount, which SetDigitCount keeps even and
                    // between 2 and 22.
                    expandedStacked.SetColumnCount(DigitCount());
                    if (kind == SymbologyKind.GS1DataBarExpandedStackedCCA || kind == SymbologyKind.RssExpandedStackedCCA)
                        expandedStacked.encoderKind = 1;
                    else if (kind == SymbologyKind.GS1DataBarExpandedStackedCCB || kind == SymbologyKind.RssExpandedStackedCCB)
                        expandedStacked.encoderKind = 2;
                    expandedStacked.SetFlag(ShowHumanText());
                    barcode = expandedStacked;
                    break;
                }
                case SymbologyKind.MaxiCode:
                {
                    // The mode is passed to the constructor as its integer value before content
                    // and other options.
                    MicroPdf417Barcode maxiCode = new MicroPdf417Barcode((int)maxiCodeMode);
                    maxiCode.SetContent(Code());
                    maxiCode.SetDecodeEscapes(MaxiCodeProcessTilde());
                    maxiCode.SetRows(MaxiCodeRows());
                    maxiCode.SetColumns(MaxiCodeColumns());
                    barcode = maxiCode;
                    break;
                }
                case SymbologyKind.MicroQRCode:
                {
                    MicroQRCodeBarcode microQR = new MicroQRCodeBarcode();
                    ApplyQRCodeSettings(microQR);
                    microQR.SetMicroVersion(MicroQRCodeSymbolVersion());
                    microQR.SetEscapeEnabled(QRCodeProcessTilde());
                    microQR.SetContent(Code());
                    barcode = microQR;
                    break;
                }
                case SymbologyKind.IATA2of5:
                {
                    barcode = new CharacterSetBarcode();
                    barcode.SetInverted(ShowChecksum());
                    ApplyBearerBars(barcode);
                    ApplyFrameOffset();
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.KodakPatchCode:
                {
                    barcode = new IndexedBarcode();
                    barcode.SetContent(Code());
                    ApplyDimensions(barcode);
                    break;
                }
                case SymbologyKind.GS1DataMatrix:
                {
                    ImageEncodedBarcode gs1DataMatrix = new ImageEncodedBarcode();
                    gs1DataMatrix.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(gs1DataMatrix);
                    gs1DataMatrix.SetForceEncode(ShowHumanText());
                    gs1DataMatrix.AllowRectangular = DataMatrixAllowRectangular();
                    gs1DataMatrix.SetContent(Code());
                    barcode = gs1DataMatrix;
                    break;
                }
                case SymbologyKind.MICRE13B:
                {
                    WidthBarcode micr = new WidthBarcode();
                    // Each list is parsed on its own; a failure in either catch leaves only that
                    // list unset and the run continues.
                    try
                    {
                        string[] widths = micrBarWidths.Split(new char[] { ',' });
                        List<double> values = new List<double>();
                        for (int i = 0; i < widths.Length; i++)
                            values.Add(Inches(Convert.ToDouble(widths[i], CultureInfo.InvariantCulture)));
                        micr.SetBarWidths(values.ToArray());
                    }
                    catch
                    {
                    }
                    try
                    {
                        string[] spaces = micrSpaceWidths.Split(new char[] { ',' });
                        List<double> values = new List<double>();
                        for (int i = 0; i < spaces.Length; i++)
                            values.Add(Inches(Convert.ToDouble(spaces[i], CultureInfo.InvariantCulture)));
                        micr.SetSpaceWidths(values.ToArray());
                    }
                    catch
                    {
                    }
                    micr.SetBarHeight(Inches(MicrBarHeight()));
                    micr.SetContent(Code());
                    barcode = micr;
                    break;
                }
                case SymbologyKind.GS1QRCode:
                {
                    BinaryImageBarcode gs1QR = new BinaryImageBarcode();
                    ApplyQRCodeSettings(gs1QR);
                    gs1QR.SetVersion(QRCodeVersion());
                    gs1QR.SetBinaryMode(ShowHumanText());
                    gs1QR.SetMask(QRCodeMaskPattern());
                    gs1QR.SetContent(Code());
                    barcode = gs1QR;
                    break;
                }
                case SymbologyKind.Ppn:
                case SymbologyKind.IFAsecurPharm:
                {
                    PpnBarcode ppn = new PpnBarcode();
                    ppn.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(ppn);
                    ppn.AllowRectangular = DataMatrixAllowRectangular();
                    ppn.SetContent(Code());
                    barcode = ppn;
                    break;
                }
                case SymbologyKind.DhlAwb:
                {
                    barcode = new RegexValidatedEncoder();
                    barcode.SetInverted(true);
                    ApplyBearerBars(barcode);
                    barcode.SetContent(Code());
                    ApplyFrameOffset();
                    break;
                }
                case SymbologyKind.HibcLicDataMatrix:
                {
                    HibcLicDataMatrixBarcode hibc = new HibcLicDataMatrixBarcode();
                    hibc.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(hibc);
                    hibc.SetEscapesEnabled(DataMatrixProcessTilde());
                    hibc.SetCompositeMode(HibcIsoFormat());
                    hibc.SetShowText3(HibcFormatText());
                    hibc.AllowRectangular = DataMatrixAllowRectangular();
                    hibc.SetContent(Code());
                    barcode = hibc;
                    break;
                }
                case SymbologyKind.HibcLicQRCode:
                {
                    HibcLicQRCodeBarcode hibc = new HibcLicQRCodeBarcode();
                    ApplyQRCodeSettings(hibc);
                    hibc.SetVersion(QRCodeVersion());
                    hibc.SetEscapeEnabled(DataMatrixProcessTilde());
                    hibc.SetGs1Mode(HibcIsoFormat());
                    hibc.SetHumanReadableShown(HibcFormatText());
                    hibc.SetMask(QRCodeMaskPattern());
                    hibc.SetContent(Code());
                    barcode = hibc;
                    break;
                }
                case SymbologyKind.HibcLicAztecCode:
                {
                    Gs1ApplicationBarcode hibc = new Gs1ApplicationBarcode();
                    ApplyAztecSettings(hibc);
                    hibc.SetUseEscapes(AztecProcessTilde());
                    hibc.SetGs1Mode(HibcIsoFormat());
                    hibc.SetWrapOutput(HibcFormatText());
                    hibc.SetContent(Code());
                    barcode = hibc;
                    break;
                }
                case SymbologyKind.HibcPasDataMatrix:
                {
                    PostalAddonBarcode hibc = new PostalAddonBarcode();
                    hibc.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(hibc);
                    hibc.SetEscapesEnabled(DataMatrixProcessTilde());
                    hibc.SetAppendSeparator(HibcIsoFormat());
                    hibc.SetIncludeLabel(HibcFormatText());
                    hibc.AllowRectangular = DataMatrixAllowRectangular();
                    hibc.SetContent(Code());
                    barcode = hibc;
                    break;
                }
                case SymbologyKind.HibcPasQRCode:
                {
                    CompositeBarcode hibc = new CompositeBarcode();
                    ApplyQRCodeSettings(hibc);
                    hibc.SetVersion(QRCodeVersion());
                    hibc.SetEscapeEnabled(DataMatrixProcessTilde());
                    hibc.SetHasAddOn(HibcIsoFormat());
                    hibc.SetShowHumanText(HibcFormatText());
                    hibc.SetMask(QRCodeMaskPattern());
                    hibc.SetContent(Code());
                    barcode = hibc;
                    break;
                }
                case SymbologyKind.HibcPasAztecCode:
                {
                    HibcPasAztecBarcode hibc = new HibcPasAztecBarcode();
                    ApplyAztecSettings(hibc);
                    hibc.SetUseEscapes(AztecProcessTilde());
                    hibc.SetAddOnEnabled(HibcIsoFormat());
                    hibc.SetHumanReadableEnabled(HibcFormatText());
                    hibc.SetContent(Code());
                    barcode = hibc;
                    break;
                }
                case SymbologyKind.Isbt128DataMatrix:
                {
                    Isbt128Barcode isbt = new Isbt128Barcode();
                    isbt.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(isbt);
                    isbt.SetEscapesEnabled(DataMatrixProcessTilde());
                    isbt.SetDataStructure(Isbt128Structure());
                    isbt.AllowRectangular = DataMatrixAllowRectangular();
                    isbt.SetContent(Code());
                    barcode = isbt;
                    break;
                }
                case SymbologyKind.DeutschePostResponsePlusPostMatrix:
                {
                    ExpandedStackedPaddedBarcode postMatrix = new ExpandedStackedPaddedBarcode();
                    postMatrix.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(postMatrix);
                    postMatrix.SetEscapesEnabled(DataMatrixProcessTilde());
                    postMatrix.AllowRectangular = DataMatrixAllowRectangular();
                    postMatrix.SetContent(Code());
                    barcode = postMatrix;
                    break;
                }
                case SymbologyKind.HanXinCode:
                {
                    HanXinCodeWriter hanXin = new HanXinCodeWriter();
                    hanXin.SetDataEncoding(HanXinEncoding());
                    hanXin.SetVersion(HanXinVersion());
                    hanXin.SetErrorCorrectionLevel(HanXinErrorLevel());
                    hanXin.SetModuleSize(Inches(HanXinModuleSize()));
                    hanXin.SetEncodingName(HanXinEncodingName());
                    hanXin.SetUseEscapes(HanXinProcessTilde());
                    hanXin.SetContent(Code());
                    barcode = hanXin;
                    break;
                }
                case SymbologyKind.JapanPost:
                {
                    barcode = new Mod19Encoder();
                    ApplyPostalSettings(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.KoreaPost:
                {
                    barcode = new MsiEncoder();
                    barcode.SetBarHeight(Inches(NarrowBarWidth()));
                    barcode.SetModuleWidth(Inches(BarWidth()));
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.DataLogic2of5:
                {
                    barcode = new LinearBarcodeWriter();
                    ApplyBearerBars(barcode);
                    ApplyFrameOffset();
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.MailmarkCMDM:
                {
                    DataMatrixC40Encoder mailmark = new DataMatrixC40Encoder();
                    mailmark.SetSymbolFormat(DataMatrixSymbolFormat());
                    mailmark.SetModuleSize(Inches(DataMatrixModuleSize()));
                    mailmark.AllowRectangular = DataMatrixAllowRectangular();
                    mailmark.SetContent(Code());
                    barcode = mailmark;
                    break;
                }
                case SymbologyKind.Mailmark4StateC:
                case SymbologyKind.Mailmark4StateL:
                {
                    FourStatePostalBarcode mailmark = new FourStatePostalBarcode();
                    ApplyPostalSettings(mailmark);
                    mailmark.SetLongFormat(kind == SymbologyKind.Mailmark4StateL);
                    mailmark.SetContent(Code());
                    barcode = mailmark;
                    break;
                }
                case SymbologyKind.DotCode:
                {
                    DotCodeBarcode dotCode = new DotCodeBarcode();
                    dotCode.SetModuleSize(Inches(DotCodeModuleSize()));
                    dotCode.SetUseAspectRatio(DotCodeUseAspectRatio());
                    dotCode.SetAspectWidth(DotCodeAspectWidth());
                    dotCode.SetAspectHeight(DotCodeAspectHeight());
                    dotCode.SetEncodingName(DotCodeEncodingName());
                    dotCode.SetRawInput(ShowHumanText());
                    dotCode.SetContent(Code());
                    barcode = dotCode;
                    break;
                }
                case SymbologyKind.GS1AztecCode:
                {
                    Code93Checked gs1Aztec = new Code93Checked();
                    ApplyAztecSettings(gs1Aztec);
                    gs1Aztec.SetPreprocessEnabled(ShowHumanText());
                    gs1Aztec.SetContent(Code());
                    barcode = gs1Aztec;
                    break;
                }
                case SymbologyKind.Pharmacode2D:
                {
                    Pharmacode2DTriggerRenderer pharmacode2D = new Pharmacode2DTriggerRenderer();
                    pharmacode2D.SetEncodingMode(DataMatrixEncodingMode());
                    ApplyDataMatrixSettings(pharmacode2D);
                    pharmacode2D.SetEscapesEnabled(DataMatrixProcessTilde());
                    pharmacode2D.AllowRectangular = DataMatrixAllowRectangular();
                    pharmacode2D.TriggerMark = Pharmacode2DTrigger();
                    pharmacode2D.ColorFields = Pharmacode2DFields();
                    // Slot order is fixed: green, brown, black, white, blue, red, orange, yellow.
                    pharmacode2D.ColorIndexes[0] = Pharmacode2DGreen();
                    pharmacode2D.ColorIndexes[1] = Pharmacode2DBrown();
                    pharmacode2D.ColorIndexes[2] = Pharmacode2DBlack();
                    pharmacode2D.ColorIndexes[3] = Pharmacode2DWhite();
                    pharmacode2D.ColorIndexes[4] = Pharmacode2DBlue();
                    pharmacode2D.ColorIndexes[5] = Pharmacode2DRed();
                    pharmacode2D.ColorIndexes[6] = Pharmacode2DOrange();
                    pharmacode2D.ColorIndexes[7] = Pharmacode2DYellow();
                    pharmacode2D.SetContent(Code());
                    barcode = pharmacode2D;
                    break;
                }
                case SymbologyKind.ChannelCode:
                {
                    CombinatorialBarcode channel = new CombinatorialBarcode();
                    channel.ElementCount = ChannelCodeElementCount();
                    ApplyDimensions(channel);
                    channel.SetContent(Code());
                    barcode = channel;
                    break;
                }
                case SymbologyKind.JABCode:
                {
                    JabCodeBarcode jabCode = new JabCodeBarcode();
                    jabCode.SetModuleSize(Inches(JabCodeModuleSize()));
                    jabCode.SetColorCount(JabCodeColorCount());
                    jabCode.SetSymbolCount(JabCodeSymbolCount());
                    jabCode.SetSymbolVersions(JabCodeSymbolVersions());
                    jabCode.SetSymbolPositions(JabCodeSymbolPositions());
                    jabCode.SetErrorCorrectionLevels(JabCodeErrorCorrectionLevels());
                    jabCode.SetContent(Code());
                    barcode = jabCode;
                    break;
                }
                case SymbologyKind.Plessey:
                {
                    barcode = new AlphanumericEncoder();
                    barcode.SetInverted(ShowChecksum());
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.EPCQRCode:
                {
                    RecordSeparatedBarcode epc = new RecordSeparatedBarcode();
                    ApplyQRCodeSettings(epc);
                    epc.SetVersion(QRCodeVersion());
                    epc.SetEscapeEnabled(QRCodeProcessTilde());
                    epc.SetMask(QRCodeMaskPattern());
                    epc.SetContent(Code());
                    barcode = epc;
                    break;
                }
                case SymbologyKind.Code49:
                {
                    barcode = new Code49Barcode();
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.CodablockF:
                case SymbologyKind.HibcLicCodablockF:
                case SymbologyKind.HibcPasCodablockF:
                {
                    if (kind == SymbologyKind.HibcLicCodablockF)
                    {
                        HibcLicCodablockFBarcode hibc = new HibcLicCodablockFBarcode();
                        hibc.SetTransformEnabled(HibcFormatText());
                        barcode = hibc;
                    }
                    else if (kind == SymbologyKind.HibcPasCodablockF)
                    {
                        ChecksumBarcode hibc = new ChecksumBarcode();
                        hibc.SetTransformEnabled(HibcFormatText());
                        barcode = hibc;
                    }
                    else
                    {
                        barcode = new CodablockFBarcode();
                    }
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Tlc39:
                {
                    Tlc39Barcode tlc39 = new Tlc39Barcode();
                    tlc39.SetBarWidth(Inches(Tlc39BarWidth()));
                    tlc39.SetBarHeight3(Inches(Tlc39BarHeight()));
                    ApplyDimensions(tlc39);
                    tlc39.SetContent(Code());
                    barcode = tlc39;
                    break;
                }
                case SymbologyKind.TriOptic:
                {
                    barcode = new DollarFramedBarcode();
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.DINSpecQRCode:
                {
                    BarShiftLayout dinSpec = new BarShiftLayout();
                    ApplyQRCodeSettings(dinSpec);
                    dinSpec.SetVersion(QRCodeVersion());
                    dinSpec.SetEscapeEnabled(QRCodeProcessTilde());
                    dinSpec.SetMask(QRCodeMaskPattern());
                    dinSpec.SetContent(Code());
                    barcode = dinSpec;
                    break;
                }
                case SymbologyKind.DINSpecDataMatrix:
                {
                    RowOffsetLayout dinSpec = new RowOffsetLayout();
                    dinSpec.SetEncodingMode(DataMatrixEncodingMode());
                    dinSpec.SetSymbolFormat(DataMatrixSymbolFormat());
                    dinSpec.SetModuleSize(Inches(DataMatrixModuleSize()));
                    dinSpec.SetEscapesEnabled(DataMatrixProcessTilde());
                    dinSpec.AllowRectangular = DataMatrixAllowRectangular();
                    dinSpec.SetContent(Code());
                    barcode = dinSpec;
                    break;
                }
                case SymbologyKind.RectMicroQRCode:
                {
                    RectMicroQRCodeGenerator rectMicroQR = new RectMicroQRCodeGenerator();
                    ApplyQRCodeSettings(rectMicroQR);
                    rectMicroQR.SetVersion(RectMicroQRCodeSymbolVersion());
                    rectMicroQR.SetEscapeEnabled(QRCodeProcessTilde());
                    rectMicroQR.SetContent(Code());
                    barcode = rectMicroQR;
                    break;
                }
                case SymbologyKind.GS1RectMicroQRCode:
                {
                    Gs1128Encoder gs1RectMicroQR = new Gs1128Encoder();
                    ApplyQRCodeSettings(gs1RectMicroQR);
                    gs1RectMicroQR.SetVersion(RectMicroQRCodeSymbolVersion());
                    gs1RectMicroQR.SetAppendSeparator(ShowHumanText());
                    gs1RectMicroQR.SetContent(Code());
                    barcode = gs1RectMicroQR;
                    break;
                }
                case SymbologyKind.DAFT:
                {
                    barcode = new UpperCaseEncoder();
                    ApplyPostalSettings(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.PharmacodeTwoTrack:
                {
                    barcode = new RunEncoder();
                    ApplyDimensions(barcode);
                    barcode.SetContent(Code());
                    break;
                }
                case SymbologyKind.Ultracode:
                {
                    UltracodeBarcode ultracode = new UltracodeBarcode();
                    ultracode.SetModuleSize(Inches(UltracodeModuleSize()));
                    // The stored level is shifted up by one on its way to the encoder.
                    ultracode.ErrorCorrectionLevel = (int)UltracodeErrorLevel() + 1;
                    ultracode.SetContent(Code());
                    barcode = ultracode;
                    break;
                }
                // Unhandled symbologies fall through with the fallback Code39 encoder created
                // before the switch.
                default:
                    break;
            }

            // These common settings run for every branch, including the fallback, and overwrite
            // anything a branch set for the same values.
            barcode.SetShowGuards(ShowText());
            barcode.SetShowChecksum(DisplayChecksum());
            barcode.SetShowText(showStartStop);
            barcode.SetShowValue(ShowCode());
            barcode.SetHalfBarHeight(Inches(ChecksumMargin()));
            barcode.SetQuietZone(Inches(ModuleWidth()));
            // The shapes are reset and then read, and the resulting BarLayer replaces
            // layoutSettings; label and the property table are taken from the same encoder.
            barcode.ResetShapes();
            SetLayoutSettings(barcode.GetShapes());
            label = barcode.GetLabel();
            SetProperties(barcode.GetProperties());
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Chooses a key set by symbology, checks the owner and key against it and, when IsValidCode
    /// returns true, turns on evaluation output by rewriting caption and display options. When skip
    /// is true or the check returns false, it only clears a display text that still holds the
    /// evaluation text.
    /// </summary>
    internal void ValidateLicense(bool skip, out bool evaluation)
    {
        if (!skip)
        {
            byte[] keyPart1 = null;
            byte[] keyPart2 = null;
            byte[] keyPart3 = null;
            // Owner and key are read from application settings only while no owner has been
            // stored, so an owner set on this object takes precedence.
            if (licenseOwner == null || licenseOwner.Length == 0)
            {
                licenseOwner = ConfigurationSettings.AppSettings[Constants.LicenseOwnerSettingKey];
                licenseKey = ConfigurationSettings.AppSettings[Constants.LicenseKeySettingKey];
            }
            // Symbologies listed in IsLicensedSymbology, and owners that contain the unlimited
            // marker, use the first key triple; all others use the second.
            if (IsLicensedSymbology(Symbology()))
            {
                keyPart1 = LicenseValidator.keyPrimeQ;
                keyPart2 = LicenseValidator.keyCoefficient;
                keyPart3 = LicenseValidator.keyPrivate;
            }
            else if (licenseOwner != null && licenseOwner.IndexOf(Constants.UnlimitedLicenseMarker) != -1)
            {
                keyPart1 = LicenseValidator.keyPrimeQ;
                keyPart2 = LicenseValidator.keyCoefficient;
                keyPart3 = LicenseValidator.keyPrivate;
            }
            else
            {
                keyPart1 = LicenseValidator.keyModulus;
                keyPart2 = LicenseValidator.keyExponent;
                keyPart3 = LicenseValidator.keyPrimeP;
            }
            // On a true result the caption color is copied from the border color and the display
            // text and caption font are replaced with strings decoded as UTF-8 from Constants.
            if (LicenseValidator.IsValidCode(licenseOwner, licenseKey, keyPart1, keyPart2, keyPart3))
            {
                if (captionFontSize < 8d)
                    captionFontSize = Constants.MinimumCaptionFontSize;
                captionColor = borderColor;
                displayText = System.Text.Encoding.UTF8.GetString(Constants.EvaluationTextBytes);
                captionFontName = System.Text.Encoding.UTF8.GetString(Constants.EvaluationFontNameBytes);
                evaluation = true;
                return;
            }
            // A display text left over from an earlier run is removed here, since it stays stored
            // in the field otherwise.
            evaluation = false;
            if (displayText == System.Text.Encoding.UTF8.GetString(Constants.EvaluationTextBytes))
                displayText = string.Empty;
        }
        else
        {
            evaluation = false;
            if (displayText == System.Text.Encoding.UTF8.GetString(Constants.EvaluationTextBytes))
                displayText = string.Empty;
        }
    }

    /// <summary>
    /// Returns true only for the kinds listed below; Code39, Code128, EAN-13 and every other
    /// unlisted kind return false.
    /// </summary>
    internal static bool IsLicensedSymbology(Symbology symbology)
    {
        bool licensed = false;
        switch (symbology)
        {
            case SymbologyKind.Code16k:
            case SymbologyKind.DataMatrix:
            case SymbologyKind.Pdf417:
            case SymbologyKind.QRCode:
            case SymbologyKind.Semacode:
            case SymbologyKind.AztecCode:
            case SymbologyKind.CompactPdf417:
            case SymbologyKind.MacroPdf417:
            case SymbologyKind.MicroPdf417:
            case SymbologyKind.GS1DataBarTruncated:
            case SymbologyKind.GS1DataBar14Truncated:
            case SymbologyKind.Rss14Truncated:
            case SymbologyKind.GS1DataBarStacked:
            case SymbologyKind.GS1DataBar14Stacked:
            case SymbologyKind.Rss14Stacked:
            case SymbologyKind.GS1DataBarStackedOmnidirectional:
            case SymbologyKind.GS1DataBar14StackedOmnidirectional:
            case SymbologyKind.Rss14StackedOmnidirectional:
            case SymbologyKind.GS1DataBarLimited:
            case SymbologyKind.RssLimited:
            case SymbologyKind.GS1DataBarExpanded:
            case SymbologyKind.RssExpanded:
            case SymbologyKind.GS1DataBarExpandedStacked:
            case SymbologyKind.RssExpandedStacked:
            case SymbologyKind.MaxiCode:
            case SymbologyKind.MicroQRCode:
            case SymbologyKind.GS1DataMatrix:
            case SymbologyKind.Ean13CCA:
            case SymbologyKind.Ean13CCB:
            case SymbologyKind.Ean8CCA:
            case SymbologyKind.Ean8CCB:
            case SymbologyKind.UpcACCA:
            case SymbologyKind.UpcACCB:
            case SymbologyKind.UpcECCA:
            case SymbologyKind.UpcECCB:
            case SymbologyKind.UccEan128CCA:
            case SymbologyKind.UccEan128CCB:
            case SymbologyKind.UccEan128CCC:
            case SymbologyKind.GS1128CCA:
            case SymbologyKind.GS1128CCB:
            case SymbologyKind.GS1128CCC:
            case SymbologyKind.GS1DataBarOmnidirectionalCCA:
            case SymbologyKind.GS1DataBar14CCA:
            case SymbologyKind.Rss14CCA:
            case SymbologyKind.GS1DataBarOmnidirectionalCCB:
            case SymbologyKind.GS1DataBar14CCB:
            case SymbologyKind.Rss14CCB:
            case SymbologyKind.GS1DataBarTruncatedCCA:
            case SymbologyKind.GS1DataBar14TruncatedCCA:
            case SymbologyKind.Rss14TruncatedCCA:
            case SymbologyKind.GS1DataBarTruncatedCCB:
            case SymbologyKind.GS1DataBar14TruncatedCCB:
            case SymbologyKind.Rss14TruncatedCCB:
            case SymbologyKind.GS1DataBarLimitedCCA:
            case SymbologyKind.RssLimitedCCA:
            case SymbologyKind.GS1DataBarLimitedCCB:
            case SymbologyKind.RssLimitedCCB:
            case SymbologyKind.GS1DataBarStackedCCA:
            case SymbologyKind.GS1DataBar14StackedCCA:
            case SymbologyKind.Rss14StackedCCA:
            case SymbologyKind.GS1DataBarStackedCCB:
            case SymbologyKind.GS1DataBar14StackedCCB:
            case SymbologyKind.Rss14StackedCCB:
            case SymbologyKind.GS1DataBarStackedOmnidirectionalCCA:
            case SymbologyKind.GS1DataBar14StackedOmnidirectionalCCA:
            case SymbologyKind.Rss14StackedOmnidirectionalCCA:
            case SymbologyKind.GS1DataBarStackedOmnidirectionalCCB:
            case SymbologyKind.GS1DataBar14StackedOmnidirectionalCCB:
            case SymbologyKind.Rss14StackedOmnidirectionalCCB:
            case SymbologyKind.GS1DataBarExpandedCCA:
            case SymbologyKind.RssExpandedCCA:
            case SymbologyKind.GS1DataBarExpandedCCB:
            case SymbologyKind.RssExpandedCCB:
            case SymbologyKind.GS1DataBarExpandedStackedCCA:
            case SymbologyKind.RssExpandedStackedCCA:
            case SymbologyKind.GS1DataBarExpandedStackedCCB:
            case SymbologyKind.RssExpandedStackedCCB:
            case SymbologyKind.MICRE13B:
            case SymbologyKind.GS1QRCode:
            case SymbologyKind.Ppn:
            case SymbologyKind.IFAsecurPharm:
            case SymbologyKind.HibcLicDataMatrix:
            case SymbologyKind.HibcLicQRCode:
            case SymbologyKind.HibcLicAztecCode:
            case SymbologyKind.HibcPasDataMatrix:
            case SymbologyKind.HibcPasQRCode:
            case SymbologyKind.HibcPasAztecCode:
            case SymbologyKind.Isbt128DataMatrix:
            case SymbologyKind.DeutschePostResponsePlusPostMatrix:
            case SymbologyKind.HanXinCode:
            case SymbologyKind.MailmarkCMDM:
            case SymbologyKind.DotCode:
            case SymbologyKind.GS1AztecCode:
            case SymbologyKind.SwissQRCode:
            case SymbologyKind.Pharmacode2D:
            case SymbologyKind.JABCode:
            case SymbologyKind.EPCQRCode:
            case SymbologyKind.Code49:
            case SymbologyKind.CodablockF:
            case SymbologyKind.Tlc39:
            case SymbologyKind.HibcLicCodablockF:
            case SymbologyKind.HibcPasCodablockF:
            case SymbologyKind.DINSpecQRCode:
            case SymbologyKind.DINSpecDataMatrix:
            case SymbologyKind.RectMicroQRCode:
            case SymbologyKind.GS1RectMicroQRCode:
            case SymbologyKind.VINQRCode:
            case SymbologyKind.VINDataMatrix:
            case SymbologyKind.Ultracode:
                licensed = true;
                break;
        }
        return licensed;
    }

    /// <summary>
    /// Rewritten by ValidateLicense and by Generate when textFormatPattern is set.
    /// </summary>
    private string displayText;
    /// <summary>
    /// After a formatted run this holds the formatted value; rawCode keeps the value it was built
    /// from.
    /// </summary>
    private string code;
    private Color backColor;
    private Color textColor;
    private bool fontBold;
    private bool fontItalic;
    private bool fontUnderline;
    private bool fontStrikeout;
    private string fontName;
    private Color borderColor;
    private double barHeight;
    private double narrowBarWidth;
    private double barWidth;
    private double textMargin;
    private Rotate rotation;
    private double quietZoneWidth;
    private bool showText;
    private Alignment textAlignment;
    private Alignment codeAlignment;
    private double textSpacing;
    private Color foreColor;
    private bool showChecksum;
    private double horizontalOffset;
    private double verticalOffset;
    private double horizontalScale;
    private double verticalScale;
    private double postalTallBarHeight;
    private double postalShortBarHeight;
    private bool showCode;
    private double checksumMargin;
    private bool autoSize;
    private bool displayChecksum;
    private double postalLargeBarHeight;
    private double postalSpacerWidth;
    private double postalCharSpacing;
    private BearerBarStyle bearerBarStyle;
    private double bearerBarWidth;
    /// <summary>
    /// Starts at the enum's default value; Inches reads it for every conversion.
    /// </summary>
    private BarcodeUnit barcodeUnit;
    private double moduleWidth;
    private bool autoRefresh;
    private bool dataMatrixProcessTilde;
    private MsiChecksum msiChecksumType;
    private double micrBarHeight;
    /// <summary>
    /// Encoding name defaults are read from resources.
    /// </summary>
    private string dataMatrixEncodingName = ResourceStrings.GetString(-1988564014);
    private System.Drawing.Text.TextRenderingHint textRenderingHint;
    private bool hibcIsoFormat;
    private bool hanXinProcessTilde;

    /// <summary>
    /// Passed to ValidateLicense as its skip argument on every Generate run.
    /// </summary>
    internal bool skipLicenseCheck;
    /// <summary>
    /// Frame offset in inches, recomputed on every Generate run.
    /// </summary>
    internal double frameOffset;
    /// <summary>
    /// Starts true and is rewritten by every Generate run through ValidateLicense's out parameter.
    /// </summary>
    internal bool evaluationMode = true;
    /// <summary>
    /// True after a run built an EAN or UPC encoder; reset at the start of each run.
    /// </summary>
    internal bool isEanUpc;
    /// <summary>
    /// True after a run in which ApplyBearerBars enlarged the bar height; reset at the start of
    /// each run.
    /// </summary>
    internal bool hasBearerBars;
    /// <summary>
    /// Label taken from the encoder at the end of each successful run.
    /// </summary>
    internal string label = string.Empty;

    private bool royalMailStartStop = true;
    /// <summary>
    /// Starts true, and the setters only ever set it to true.
    /// </summary>
    private bool showHumanReadableText = true;
    /// <summary>
    /// Created lazily by GetLayoutSettings and replaced on each successful Generate run.
    /// </summary>
    private BarLayer layoutSettings;
    /// <summary>
    /// An empty owner makes ValidateLicense read owner and key from application settings.
    /// </summary>
    internal string licenseOwner = String.Empty;
    internal string licenseKey = String.Empty;
    /// <summary>
    /// Code39 by default, which is also the fallback encoder class Generate uses.
    /// </summary>
    private Symbology symbology = SymbologyKind.Code39;
    private CodabarStartStopChar codabarStartChar;
    private CodabarStartStopChar codabarStopChar;
    /// <summary>
    /// Starts true; Generate copies it into a local before a branch can override it.
    /// </summary>
    private bool displayStartStop = true;
    private Code128 code128Settings;
    private Code16k code16kMode;
    private bool showChecksumDigit = true;
    private DataMatrixFormat dataMatrixSymbolFormat;
    private DataMatrixEncoding dataMatrixEncodingMode;
    private Supplement supplementType;
    private double eanQuietZoneLeft = 0.15;
    private double supplementGap = 0.15;
    private string eanSupplementText = ResourceStrings.GetString(-1988559624);
    private UpcE upcEOptions;
    private int pdf417Columns;
    private int pdf417Rows;
    private Pdf417ErrorCorrection pdf417ErrorCorrection = Pdf417ErrorLevel.Level2;
    private Pdf417CompactionType pdf417Compaction;
    private bool pdf417Truncated;
    private bool eanHumanReadable;
    private QRCodeEncoding qrCodeEncodingMode;
    private QRCodeErrorCorrectionLevel qrCodeErrorLevel = QRCodeErrorCorrectionLevel.M;
    private string qrCodeText = ResourceStrings.GetString(-1988564014);
    private QRCodeVersion qrCodeVersion;
    private FIM fimPattern;
    /// <summary>
    /// Passed unconverted to the UspsHorizontalBars encoder.
    /// </summary>
    private int maxSize = 10;
    private TelepenEncoding telepenEncoding;
    private double qrCodeModuleSize = 0.0417;
    private double dataMatrixModuleSize = 0.0417;
    private double aztecModuleSize = 0.0417;
    private double pharmacodeNarrowBarWidth = 0.0208;
    private double pharmacodeWideBarWidth = 0.0625;
    private double pharmacodeMediumBarWidth = 0.0417;
    private AztecCodeFormat aztecFormat;
    /// <summary>
    /// Handed to SetErrorCorrectionPercent by ApplyAztecSettings.
    /// </summary>
    private int aztecLayers = 23;
    /// <summary>
    /// Passed to SetFixedByte by the AztecCode branch.
    /// </summary>
    private int aztecFixedByte = -1;
    private int macroSegmentIndex;
    private int macroSegmentCount;
    private string macroText = ResourceStrings.GetString(-1988563164);
    private double pdf417AspectRatio;
    private MicroPdf417Version microPdf417SymbolVersion;
    private string pdf417EncodingName = ResourceStrings.GetString(-1988564014);
    private Isbt128DataStructure isbt128Structure;
    private bool hibcFormatText = true;
    /// <summary>
    /// All four sides start at zero.
    /// </summary>
    private Margin margin = new Margin(0d, 0d, 0d, 0d);
    private Color captionColor = Color.Black;
    private bool captionFontBold;
    private bool captionFontItalic;
    private bool captionFontUnderline;
    private bool captionFontStrikeout;
    private string captionFontName = ResourceStrings.GetString(-1988575513);
    /// <summary>
    /// Equal to the threshold ValidateLicense compares against with less-than, so the default is
    /// never raised.
    /// </summary>
    private double captionFontSize = 8d;
    private string trailingText = String.Empty;
    /// <summary>
    /// Matches the fallback SetDigitCount stores for rejected values.
    /// </summary>
    private int digitCount = 4;
    private MaxiCodeModes maxiCodeMode = MaxiCodeModes.Mode4;
    private bool maxiCodeProcessTilde;
    private bool aztecProcessTilde;
    private string micrSpaceWidths = String.Empty;
    /// <summary>
    /// MaxiCode columns and rows both start at 1.
    /// </summary>
    private int maxiCodeColumns = 1;
    private int maxiCodeRows = 1;
    private MicroQRCodeVersion microQRCodeSymbolVersion;
    private string extraText = ResourceStrings.GetString(-1988564014);
    /// <summary>
    /// Append index and total both start at 1.
    /// </summary>
    private int dataMatrixAppendIndex = 1;
    private int dataMatrixAppendTotal = 1;
    private string dataMatrixAppendId = ResourceStrings.GetString(-1988571386);
    private string micrBarWidths = String.Empty;
    private bool qrCodeProcessTilde;
    private bool eanInverted;
    private string codeFormatPattern = String.Empty;
    private string textFormatPattern = String.Empty;
    /// <summary>
    /// rawCode and formattedCode let Generate tell whether the code was changed since the last
    /// formatted run.
    /// </summary>
    private string rawCode;
    private string formattedCode;
    private string rawDisplayText;
    private string formattedDisplayText;
    private string hanXinEncodingName = ResourceStrings.GetString(-1988564014);
    private HanXinCodeEncoding hanXinEncoding;
    private HanXinCodeErrorCorrectionLevel hanXinErrorLevel;
    private HanXinCodeVersion hanXinVersion;
    private double hanXinModuleSize = 0.0417;
    private ItfHmark itfStartHmark;
    private ItfHmark itfStopHmark;
    private bool showLogo;
    /// <summary>
    /// Starts as an empty table, but Generate sets it to null before each run and replaces it on
    /// success.
    /// </summary>
    private Hashtable properties = new Hashtable();
    private string logoImagePath = String.Empty;
    private string logoImageData = String.Empty;
    private LogoPosition logoPlacement;
    /// <summary>
    /// Logo transparency and size raise no flag when set.
    /// </summary>
    private int logoTransparency = 20;
    private int logoSize = 100;
    private bool proportionalSize = true;
    private bool showHumanText;
    private int dotCodeAspectHeight;
    private int dotCodeAspectWidth;
    private bool dotCodeUseAspectRatio;

    private double dotCodeModuleSize = 0.0417;
    private string dotCodeEncodingName = string.Empty;
    private Pharmacode2DTriggerMark pharmacode2DTrigger = Pharmacode2DTriggerMark.Left;
    private Pharmacode2DColorFields pharmacode2DFields = Pharmacode2DColorFields.Standard;
    /// <summary>
    /// Copied unchanged into ColorIndexes by the Pharmacode2D branch.
    /// </summary>
    private int pharmacode2DGreen = -10576834;
    private int pharmacode2DBrown = -4702169;
    private int pharmacode2DBlack = -11961661;
    private int pharmacode2DWhite = -988412;
    private int pharmacode2DBlue = -14146700;
    private int pharmacode2DRed = -6765919;
    private int pharmacode2DOrange = -3440612;
    private int pharmacode2DYellow = -8769928;
    /// <summary>
    /// Channel Code element count, passed unchanged to ElementCount.
    /// </summary>
    private int channelCodeElementCount = 8;
    private double jabCodeModuleSize = 0.0417;
    private int jabCodeColorCount = 8;
    private int jabCodeSymbolCount = 1;
    private string jabCodeSymbolVersions = string.Empty;
    private string jabCodeErrorCorrectionLevels = string.Empty;
    private string jabCodeSymbolPositions = string.Empty;
    private bool code11TwoCheckDigits;

    /// <summary>
    /// Same default as barWidth; converted with Inches before use.
    /// </summary>
    private double tlc39BarWidth = 0.010416666666666666;
    private double tlc39BarHeight = 0.03125;
    private RectMicroQRCodeVersion rectMicroQRCodeSymbolVersion;
    private double ultracodeModuleSize = 0.0417;
    /// <summary>
    /// Stored as Level2 and shifted up by one by Generate before the encoder receives it.
    /// </summary>
    private UltracodeErrorCorrection ultracodeErrorLevel = UltracodeErrorCorrection.Level2;
    private DotCodeModuleShape dotCodeDotShape;
    private double dotCodeDotSizeRatio;
    private bool dataMatrixAllowRectangular;
    private QRCodeMask qrCodeMaskPattern;
    private ArtModuleShape moduleShape;
    private ArtFinderShape finderShape;
}
