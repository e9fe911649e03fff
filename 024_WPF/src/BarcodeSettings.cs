/*
 * Holds every setting for one barcode image and turns them into a drawable layout. Setters store
 * values; many of those that change the encoded data or the geometry also raise a dirty flag, but
 * only when the value differs. Text, colour, font, scale and rotation setters just store. Build
 * reads the settings through the getters, picks an encoder for the chosen symbology, converts
 * lengths from the current unit to inches, and passes in the code and options. It then keeps the
 * encoder's layout, caption and properties; TryBuild runs the same path and reports failure as
 * false. Static helpers compute check digits and convert or validate ISBN, ISSN, ISMN and
 * EAN-velocity data for the EAN cases of Build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using Neodynamic.WPF;

/// <summary>
/// Build writes to code, text, layout, properties and the internal fields below, so a build changes
/// the instance it runs on as well as producing a result.
/// </summary>
internal sealed class BarcodeSettings {
  private string text;
  private string code;
  private Brush background;
  private Brush barColor;
  private Brush textForeground;
  private Color textColor;
  private double barHeight;
  private double barWidth;
  private double barRatio;
  private Rotate rotation;
  private Thickness quietZone;
  private bool displayChecksum;
  private Alignment textAlignment;
  private Alignment codeAlignment;
  private bool addChecksum;
  private double scaleX;
  private double scaleY;
  private double postalTallBarHeight;
  private double postalShortBarHeight;
  private bool displayCode;
  private double guardBarHeight;
  private bool optionA;
  private bool displayGuardBars;
  private double postalHeight;
  private double postalBarWidth;
  private double postalBarSpacing;
  private BearerBarStyle bearerBarStyle;
  private double bearerBarWidth;
  private BarcodeUnit barcodeUnit;
  private double barGap;
  private BarcodeLayout layout;
  private CodabarStartStopChar codabarStartChar;
  private CodabarStartStopChar codabarStopChar;
  private Code128 code128CharSet;
  private Code16k code16kMode;
  private DataMatrixFormat dataMatrixFormat;
  private DataMatrixEncoding dataMatrixEncoding;
  private Supplement supplement;
  private UpcE upcESystem;
  private int pdf417Columns;
  private int pdf417Rows;
  private Pdf417CompactionType pdf417CompactionType;
  private bool pdf417Truncated;
  private bool supplementShowText;
  private QRCodeEncoding qrCodeEncoding;
  private QRCodeVersion qrCodeVersion;
  private MicroQRCodeVersion microQrCodeVersion;
  private FIM fim;
  private TelepenEncoding telepenEncoding;
  private AztecCodeFormat aztecCodeFormat;
  private int macroPdf417SegmentIndex;
  private int macroPdf417SegmentCount;
  private double pdf417AspectRatio;
  private MicroPdf417Version microPdf417Version;
  private Isbt128DataStructure isbt128DataStructure;
  private bool optionB;
  private bool dataMatrixProcessTilde;
  private MsiChecksum msiChecksum;
  private bool maxiCodeProcessTilde;
  private double micrBarHeight;
  private bool aztecFnc1;
  private bool qrCodeProcessTilde;
  /// <summary>
  /// Total horizontal quiet zone in inches after the last Build. It is left plus right, plus one
  /// bearer bar width when the Frame style is active and UpdateFrameWidth ran for the chosen
  /// symbology.
  /// </summary>
  internal double quietZoneWidth;
  /// <summary>
  /// Build sets this to true only for the EAN-13, EAN-8, UPC-A and UPC-E families, and resets it to
  /// false before every switch.
  /// </summary>
  internal bool isEanUpc;
  /// <summary>
  /// Becomes true only when SetBarHeightWithBearerBars saw a style other than None and a positive
  /// width. It is reset to false at the start of each build.
  /// </summary>
  internal bool hasBearerBars;
  private bool alternateParity;
  private bool hibcExtended;
  private bool hanXinProcessTilde;
  private HanXinCodeEncoding hanXinEncoding;
  private HanXinCodeErrorCorrectionLevel hanXinErrorCorrectionLevel;
  private HanXinCodeVersion hanXinVersion;
  private ItfHmark itf14StartHmark;
  private ItfHmark itf14StopHmark;
  private ErrorBehavior errorBehavior;
  private bool gs1Mode;
  private int dotCodeColumns;
  private int dotCodeRows;
  private bool dotCodeProcessTilde;
  private DotCodeModuleShape dotCodeModuleShape;
  private bool optionD;
  private bool dataMatrixUseDmre;
  private bool code11CheckDigit;
  private RectMicroQRCodeVersion rectMicroQrCodeVersion;
  private QRCodeMask qrCodeMask;
  private ArtModuleShape artModuleShape;
  private ArtFinderShape artFinderShape;
  /// <summary>
  /// The quiet zone converted to inches at the start of Build. The Code16k case passes it to its
  /// encoder unchanged.
  /// </summary>
  internal Thickness quietZoneInches;
  /// <summary>
  /// Build passes this to CheckLicense; when it is true the check is skipped and evaluationMode
  /// ends up false.
  /// </summary>
  internal bool skipLicenseCheck;
  private bool royalMailChecksum = true;
  /// <summary>
  /// Starts true, so a new instance counts as changed before its first build. No code in this class
  /// sets it back to false; only a call to SetDirty(false) does.
  /// </summary>
  private bool dirty = true;
  private Symbology symbology = Symbology.Code39;
  private bool displayStartStopChar = true;
  private bool extendedCode = true;
  private double supplementSeparation = 0.15;
  private double supplementTopMargin = 0.15;
  /// <summary>
  /// The default is a cached string. NormalizeSupplementCode returns the string from the same table
  /// id for empty input and unsupported supplement types.
  /// </summary>
  private string supplementCode = StringTable.GetCachedString(-809520134);
  private Pdf417ErrorCorrection pdf417ErrorCorrection = Pdf417ErrorCorrection.Level2;
  private string pdf417EncodingName = StringTable.GetCachedString(-809521293);
  private QRCodeErrorCorrectionLevel qrCodeErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
  private string qrCodeEncodingName = StringTable.GetCachedString(-809521293);
  /// <summary>
  /// An int, unlike the other sizes. Build passes it to BarSpacer as is, without unit conversion.
  /// </summary>
  private int horizontalBarsSpacing = 10;
  private double qrCodeModuleSize = 0.0417;
  private double dataMatrixModuleSize = 0.0417;
  private double aztecModuleSize = 0.0417;
  private double pharmacodeNarrowBarWidth = 0.0208;
  private double pharmacodeWideBarWidth = 0.0625;
  private double pharmacodeSpaceWidth = 0.0417;
  private int aztecErrorCorrection = 23;
  /// <summary>
  /// Stored and passed to AztecEncoder unchanged, including the initial -1.
  /// </summary>
  private int aztecUserCodeword = -1;
  private string macroPdf417FileId = StringTable.GetCachedString(-809522299);
  private bool hibcFormatText = true;
  /// <summary>
  /// Only stored and returned; Build does not read it.
  /// </summary>
  private Size size = new Size(0d, 0d);
  private FontFamily font = SystemFonts.MessageFontFamily;
  private double fontSize = 8d;
  private FontStretch fontStretch = FontStretches.Normal;
  private FontStyle fontStyle = SystemFonts.MessageFontStyle;
  private FontWeight fontWeight = SystemFonts.MessageFontWeight;
  private FontUnit fontUnit = FontUnit.Point;
  private FontFamily textFont = SystemFonts.MessageFontFamily;
  private double textFontSize = 8d;
  private FontStretch textFontStretch = FontStretches.Normal;
  private FontStyle textFontStyle = SystemFonts.MessageFontStyle;
  private FontWeight textFontWeight = SystemFonts.MessageFontWeight;
  private FontUnit textFontUnit = FontUnit.Point;
  private string customText = string.Empty;
  private int expandedStackedSegments = 4;
  private MaxiCodeModes maxiCodeMode = MaxiCodeModes.Mode4;
  private int maxiCodeSymbolIndex = 1;
  private int maxiCodeSymbolCount = 1;
  private string aztecEncodingName = StringTable.GetCachedString(-809521293);
  private string dataMatrixEncodingName = StringTable.GetCachedString(-809521293);
  private int dataMatrixSymbolIndex = 1;
  private int dataMatrixSymbolCount = 1;
  private string dataMatrixFileId = StringTable.GetCachedString(-809530048);
  private string micrPrimaryWidths = string.Empty;
  private string micrSecondaryWidths = string.Empty;
  /// <summary>
  /// Replaced with the encoder's caption after a successful build. A failed build leaves the
  /// previous caption in place.
  /// </summary>
  internal string codeCaption = string.Empty;
  /// <summary>
  /// Build overwrites the owner and key from BarcodeBuilder on every run. CheckLicense reads both
  /// from application settings only when the owner is still null or empty.
  /// </summary>
  internal string licenseOwner = string.Empty;
  internal string licenseKey = string.Empty;
  private string codeFormatPattern = string.Empty;
  private string textFormatPattern = string.Empty;
  // The last results of the format patterns and the values they were formatted from.
  private string formattedCode, unformattedCode, formattedText, unformattedText;
  private string hanXinEncodingName = StringTable.GetCachedString(-809521293);
  private double hanXinModuleSize = 0.0417;
  /// <summary>
  /// Build sets this to null before trying, and sets it to the encoder's properties only on
  /// success. After a failed build, GetProperties returns null.
  /// </summary>
  private Hashtable properties = new Hashtable();
  private bool optionC = true;
  private double dotCodeModuleSize = 0.0417;
  private string dotCodeEncodingName = string.Empty;
  private Pharmacode2DTriggerMark pharmacode2DTriggerMark = Pharmacode2DTriggerMark.Left;
  private Pharmacode2DColorFields pharmacode2DColorFields = Pharmacode2DColorFields.Standard;
  /// <summary>
  /// These eight values are copied, in order, into ColorIndexes 0 to 7 of the Pharmacode2D encoder.
  /// No other code here reads them.
  /// </summary>
  private int pharmacode2DColor1 = -10576834;
  private int pharmacode2DColor2 = -4702169;
  private int pharmacode2DColor3 = -11961661;
  private int pharmacode2DColor4 = -988412;
  private int pharmacode2DColor5 = -14146700;
  private int pharmacode2DColor6 = -6765919;
  private int pharmacode2DColor7 = -3440612;
  private int pharmacode2DColor8 = -8769928;
  private int channelCodeChannels = 8;
  private double jabCodeModuleSize = 0.0417;
  private int jabCodeColorCount = 8;
  private int jabCodeSymbolCount = 1;
  private string jabCodeOption1 = string.Empty;
  private string jabCodeOption2 = string.Empty;
  private string jabCodeOption3 = string.Empty;
  private double tlc39ModuleWidth = 0.010416666666666666;
  private double tlc39BarHeight = 0.03125;
  private double ultracodeModuleSize = 0.0417;
  private UltracodeErrorCorrection ultracodeErrorCorrection = UltracodeErrorCorrection.Level2;
  /// <summary>
  /// Overwritten with the out value of CheckLicense on every Build. It stays true only until the
  /// first build runs.
  /// </summary>
  internal bool evaluationMode = true;

  /// <summary>
  /// Sets the remaining defaults. The colour setters used here do not touch the dirty flag, so the
  /// flag keeps its initial true.
  /// </summary>
  public BarcodeSettings() {
    text = string.Empty;
    SetBarColor(Brushes.Black);
    SetTextForeground(Brushes.Black);
    SetTextColor(Colors.Black);
    barHeight = 0.2;
    postalTallBarHeight = 0.2;
    postalShortBarHeight = 0.1;
    barWidth = 0.0104;
    barRatio = 2d;
    rotation = Rotate.None;
    code = StringTable.GetCachedString(-809500779);
    // Left and right margins of 0.1 and no vertical margin, read in whatever BarcodeUnit is
    // current when Build converts them.
    quietZone = new Thickness(0.1, 0d, 0.1, 0d);
    displayChecksum = true;
    textAlignment = Alignment.AboveCenter;
    codeAlignment = Alignment.BelowCenter;
    addChecksum = true;
    scaleX = 1d;
    scaleY = 1d;
    SetBackground(Brushes.White);
    displayCode = true;
    guardBarHeight = 0.25;
    optionA = false;
    displayGuardBars = true;
    postalBarSpacing = 0.0313;
    postalHeight = 0.08;
    postalBarWidth = 0.0208;
    bearerBarStyle = BearerBarStyle.None;
    bearerBarWidth = 0.05;
  }

  /// <summary>
  /// Creates an empty layout when none exists. As a result this getter does not return null, even
  /// after SetLayout(null).
  /// </summary>
  internal BarcodeLayout GetLayout() {
    if(layout == null) {
      layout = new BarcodeLayout();
    }
    return layout;
  }

  internal void SetLayout(BarcodeLayout value) {
    layout = value;
  }

  /// <summary>
  /// Reports the flag raised by the setters. Clearing it after a redraw is up to the caller.
  /// </summary>
  public bool IsDirty() {
    return dirty;
  }

  public void SetDirty(bool value) {
    dirty = value;
  }

  public BarcodeUnit GetBarcodeUnit() {
    return barcodeUnit;
  }

  /// <summary>
  /// Stores the unit without raising the dirty flag. Every length that Build converts through
  /// ToInch is read in this unit, so changing it changes the output size.
  /// </summary>
  public void SetBarcodeUnit(BarcodeUnit value) {
    barcodeUnit = value;
  }

  public double GetBarGap() {
    return barGap;
  }

  /// <summary>
  /// The common setter pattern: assign and raise the dirty flag only when the new value differs.
  /// Repeating the same value leaves the flag as it was. A NaN argument always counts as different,
  /// because NaN != NaN.
  /// </summary>
  public void SetBarGap(double value) {
    if(barGap != value) {
      barGap = value;
      SetDirty(true);
    }
  }

  public MsiChecksum GetMsiChecksum() {
    return msiChecksum;
  }

  /// <summary>
  /// Build hands this value to the MSI encoder after its text has been set.
  /// </summary>
  public void SetMsiChecksum(MsiChecksum value) {
    if(msiChecksum != value) {
      msiChecksum = value;
      SetDirty(true);
    }
  }

  public string GetText() {
    return text;
  }

  /// <summary>
  /// Stores without raising the dirty flag. During Build, CheckLicense and the text format pattern
  /// may both replace this value.
  /// </summary>
  public void SetText(string value) {
    text = value;
  }

  public string GetCode() {
    return code;
  }

  /// <summary>
  /// The string != operator compares by content, so assigning an equal string in a new instance
  /// does not mark the settings dirty. Build passes the stored value to the encoder after any code
  /// format pattern has been applied.
  /// </summary>
  public void SetCode(string value) {
    if(code != value) {
      code = value;
      SetDirty(true);
    }
  }

  public Brush GetBarColor() {
    return barColor;
  }

  /// <summary>
  /// Brush and colour setters store the reference they are given and do not raise the dirty flag.
  /// </summary>
  public void SetBarColor(Brush value) {
    barColor = value;
  }

  public Brush GetTextForeground() {
    return textForeground;
  }

  public void SetTextForeground(Brush value) {
    textForeground = value;
  }

  public Brush GetBackground() {
    return background;
  }

  public void SetBackground(Brush value) {
    background = value;
  }

  public Color GetTextColor() {
    return textColor;
  }

  public void SetTextColor(Color value) {
    textColor = value;
  }

  public FontFamily GetFont() {
    return font;
  }

  /// <summary>
  /// The font setters for both the code and the caption text store without raising the dirty flag.
  /// </summary>
  public void SetFont(FontFamily value) {
    font = value;
  }

  public double GetFontSize() {
    return fontSize;
  }

  public void SetFontSize(double value) {
    fontSize = value;
  }

  public FontStretch GetFontStretch() {
    return fontStretch;
  }

  public void SetFontStretch(FontStretch value) {
    fontStretch = value;
  }

  public FontStyle GetFontStyle() {
    return fontStyle;
  }

  public void SetFontStyle(FontStyle value) {
    fontStyle = value;
  }

  public FontWeight GetFontWeight() {
    return fontWeight;
  }

  public void SetFontWeight(FontWeight value) {
    fontWeight = value;
  }

  public FontFamily GetTextFont() {
    return textFont;
  }

  public void SetTextFont(FontFamily value) {
    textFont = value;
  }

  public double GetTextFontSize() {
    return textFontSize;
  }

  /// <summary>
  /// CheckLicense may raise a small size to LookupTables.ScaleFactor in points during Build, so the
  /// value read back after a build can differ from the one set.
  /// </summary>
  public void SetTextFontSize(double value) {
    textFontSize = value;
  }

  public FontStretch GetTextFontStretch() {
    return textFontStretch;
  }

  public void SetTextFontStretch(FontStretch value) {
    textFontStretch = value;
  }

  public FontStyle GetTextFontStyle() {
    return textFontStyle;
  }

  public void SetTextFontStyle(FontStyle value) {
    textFontStyle = value;
  }

  public FontWeight GetTextFontWeight() {
    return textFontWeight;
  }

  public void SetTextFontWeight(FontWeight value) {
    textFontWeight = value;
  }

  public double GetBarHeight() {
    return barHeight;
  }

  /// <summary>
  /// Most linear cases of Build read this. The Code128, Code39, Code93, 2-of-5 and GS1-128 families
  /// add two bearer bar widths to it through SetBarHeightWithBearerBars.
  /// </summary>
  public void SetBarHeight(double value) {
    if(barHeight != value) {
      barHeight = value;
      SetDirty(true);
    }
  }

  public double GetBarWidth() {
    return barWidth;
  }

  /// <summary>
  /// Build converts this through ToInch and passes it to the encoder's SetModuleWidth in most
  /// cases.
  /// </summary>
  public void SetBarWidth(double value) {
    if(barWidth != value) {
      barWidth = value;
      SetDirty(true);
    }
  }

  public double GetBarRatio() {
    return barRatio;
  }

  /// <summary>
  /// Passed to SetWideRatio without unit conversion, because it is a ratio rather than a length.
  /// </summary>
  public void SetBarRatio(double value) {
    if(barRatio != value) {
      barRatio = value;
      SetDirty(true);
    }
  }

  public Rotate GetRotation() {
    return rotation;
  }

  /// <summary>
  /// Only stored; Build does not read it.
  /// </summary>
  public void SetRotation(Rotate value) {
    rotation = value;
  }

  public Thickness GetQuietZone() {
    return quietZone;
  }

  /// <summary>
  /// Unlike the comparing setters, this one raises the dirty flag on every call, even when the
  /// Thickness equals the stored one.
  /// </summary>
  public void SetQuietZone(Thickness value) {
    quietZone = value;
    SetDirty(true);
  }

  public bool GetDisplayChecksum() {
    return displayChecksum;
  }

  /// <summary>
  /// Build passes this to the encoder's SetRightAligned after the symbology switch. It does not
  /// raise the dirty flag.
  /// </summary>
  public void SetDisplayChecksum(bool value) {
    displayChecksum = value;
  }

  public Alignment GetTextAlignment() {
    return textAlignment;
  }

  /// <summary>
  /// Keeps text and code from sharing a position. Example: code is BelowCenter and text is set to
  /// BelowCenter; SwapAlignments moves the code to AboveCenter and the text keeps BelowCenter.
  /// </summary>
  public void SetTextAlignment(Alignment value) {
    if(value.Equals(codeAlignment)) {
      // The string is looked up with the same table id that SwapAlignments compares against, so
      // this call takes the branch that moves the code alignment.
      SwapAlignments(value, StringTable.GetCachedString(-809501084));
    }
    textAlignment = value;
  }

  public Alignment GetCodeAlignment() {
    return codeAlignment;
  }

  /// <summary>
  /// Mirror of SetTextAlignment. When the new code alignment equals the text alignment, the text
  /// moves to the opposite side.
  /// </summary>
  public void SetCodeAlignment(Alignment value) {
    if(value.Equals(textAlignment)) {
      // This id differs from the one SwapAlignments tests, so unless both ids resolve to the same
      // string, the branch that moves the text alignment runs.
      SwapAlignments(value, StringTable.GetCachedString(-809501071));
    }
    codeAlignment = value;
  }

  public bool GetAddChecksum() {
    return addChecksum;
  }

  /// <summary>
  /// Many cases of Build hand this to SetInverted. Several symbologies ignore it and force true or
  /// false instead.
  /// </summary>
  public void SetAddChecksum(bool value) {
    if(addChecksum != value) {
      addChecksum = value;
      SetDirty(true);
    }
  }

  public double GetScaleX() {
    return scaleX;
  }

  /// <summary>
  /// Scale values are only stored; Build does not read them.
  /// </summary>
  public void SetScaleX(double value) {
    scaleX = value;
  }

  public double GetScaleY() {
    return scaleY;
  }

  public void SetScaleY(double value) {
    scaleY = value;
  }

  public double GetPostalTallBarHeight() {
    return postalTallBarHeight;
  }

  /// <summary>
  /// The tall and short postal heights are used only by the Planet and Postnet cases.
  /// </summary>
  public void SetPostalTallBarHeight(double value) {
    if(postalTallBarHeight != value) {
      postalTallBarHeight = value;
      SetDirty(true);
    }
  }

  public double GetPostalShortBarHeight() {
    return postalShortBarHeight;
  }

  public void SetPostalShortBarHeight(double value) {
    if(postalShortBarHeight != value) {
      postalShortBarHeight = value;
      SetDirty(true);
    }
  }

  public bool GetDisplayCode() {
    return displayCode;
  }

  /// <summary>
  /// Turning the code display on also resets the code alignment to BelowCenter. Through
  /// SetCodeAlignment, a text that was at BelowCenter moves to AboveCenter. Turning it off leaves
  /// both alignments alone.
  /// </summary>
  public void SetDisplayCode(bool value) {
    if(displayCode != value) {
      displayCode = value;
      if(value) {
        SetCodeAlignment(Alignment.BelowCenter);
      }
      SetDirty(true);
    }
  }

  public double GetGuardBarHeight() {
    return guardBarHeight;
  }

  /// <summary>
  /// Build converts this to inches and passes it to SetAltBarHeight for every symbology.
  /// </summary>
  public void SetGuardBarHeight(double value) {
    if(guardBarHeight != value) {
      guardBarHeight = value;
      SetDirty(true);
    }
  }

  public bool GetOptionA() {
    return optionA;
  }

  /// <summary>
  /// Only stored; no code in this class reads it.
  /// </summary>
  public void SetOptionA(bool value) {
    optionA = value;
  }

  public bool GetDisplayGuardBars() {
    return displayGuardBars;
  }

  public void SetDisplayGuardBars(bool value) {
    if(displayGuardBars != value) {
      displayGuardBars = value;
      SetDirty(true);
    }
  }

  public BearerBarStyle GetBearerBarStyle() {
    return bearerBarStyle;
  }

  /// <summary>
  /// Read by SetBarHeightWithBearerBars and UpdateFrameWidth. The style has an effect only when the
  /// bearer bar width is above zero.
  /// </summary>
  public void SetBearerBarStyle(BearerBarStyle value) {
    if(bearerBarStyle != value) {
      bearerBarStyle = value;
      SetDirty(true);
    }
  }

  public double GetBearerBarWidth() {
    return bearerBarWidth;
  }

  /// <summary>
  /// The composite GS1-128 cases of Build call this with 0. That zero stays in the settings after
  /// the build and raises the dirty flag if the width was non-zero.
  /// </summary>
  public void SetBearerBarWidth(double value) {
    if(bearerBarWidth != value) {
      bearerBarWidth = value;
      SetDirty(true);
    }
  }

  public bool GetOptionB() {
    return optionB;
  }

  /// <summary>
  /// Only stored; no code in this class reads it.
  /// </summary>
  public void SetOptionB(bool value) {
    optionB = value;
  }

  public CodabarStartStopChar GetCodabarStartChar() {
    return codabarStartChar;
  }

  /// <summary>
  /// The Codabar start and stop characters are used only by the Codabar case of Build.
  /// </summary>
  public void SetCodabarStartChar(CodabarStartStopChar value) {
    if(codabarStartChar != value) {
      codabarStartChar = value;
      SetDirty(true);
    }
  }

  public CodabarStartStopChar GetCodabarStopChar() {
    return codabarStopChar;
  }

  public void SetCodabarStopChar(CodabarStartStopChar value) {
    if(codabarStopChar != value) {
      codabarStopChar = value;
      SetDirty(true);
    }
  }

  public bool GetDisplayStartStopChar() {
    return displayStartStopChar;
  }

  /// <summary>
  /// Build copies this into a local first, so the VIN Code 39 case can turn the start/stop display
  /// off for one build without changing the stored value.
  /// </summary>
  public void SetDisplayStartStopChar(bool value) {
    if(displayStartStopChar != value) {
      displayStartStopChar = value;
      SetDirty(true);
    }
  }

  public Code128 GetCode128CharSet() {
    return code128CharSet;
  }

  public void SetCode128CharSet(Code128 value) {
    if(code128CharSet != value) {
      code128CharSet = value;
      SetDirty(true);
    }
  }

  public Symbology GetSymbology() {
    return symbology;
  }

  /// <summary>
  /// Selects the Build case and decides whether IsAdvancedSymbology is true. That in turn picks the
  /// table set CheckLicense verifies against.
  /// </summary>
  public void SetSymbology(Symbology value) {
    if(symbology != value) {
      symbology = value;
      SetDirty(true);
    }
  }

  public Code16k GetCode16kMode() {
    return code16kMode;
  }

  public void SetCode16kMode(Code16k value) {
    if(code16kMode != value) {
      code16kMode = value;
      SetDirty(true);
    }
  }

  public bool GetExtendedCode() {
    return extendedCode;
  }

  /// <summary>
  /// Build reads this for Code39 and as the full-ASCII mode of Code93.
  /// </summary>
  public void SetExtendedCode(bool value) {
    if(extendedCode != value) {
      extendedCode = value;
      SetDirty(true);
    }
  }

  public double GetAztecModuleSize() {
    return aztecModuleSize;
  }

  /// <summary>
  /// The module sizes are lengths in the current unit and are converted through ToInch before
  /// reaching the 2D encoders.
  /// </summary>
  public void SetAztecModuleSize(double value) {
    if(aztecModuleSize != value) {
      aztecModuleSize = value;
      SetDirty(true);
    }
  }

  public double GetDataMatrixModuleSize() {
    return dataMatrixModuleSize;
  }

  public void SetDataMatrixModuleSize(double value) {
    if(dataMatrixModuleSize != value) {
      dataMatrixModuleSize = value;
      SetDirty(true);
    }
  }

  public double GetQrCodeModuleSize() {
    return qrCodeModuleSize;
  }

  public void SetQrCodeModuleSize(double value) {
    if(qrCodeModuleSize != value) {
      qrCodeModuleSize = value;
      SetDirty(true);
    }
  }

  public bool GetDataMatrixProcessTilde() {
    return dataMatrixProcessTilde;
  }

  public void SetDataMatrixProcessTilde(bool value) {
    if(dataMatrixProcessTilde != value) {
      dataMatrixProcessTilde = value;
      SetDirty(true);
    }
  }

  public DataMatrixFormat GetDataMatrixFormat() {
    return dataMatrixFormat;
  }

  public void SetDataMatrixFormat(DataMatrixFormat value) {
    if(dataMatrixFormat != value) {
      dataMatrixFormat = value;
      SetDirty(true);
    }
  }

  public DataMatrixEncoding GetDataMatrixEncoding() {
    return dataMatrixEncoding;
  }

  public void SetDataMatrixEncoding(DataMatrixEncoding value) {
    if(dataMatrixEncoding != value) {
      dataMatrixEncoding = value;
      SetDirty(true);
    }
  }

  public Supplement GetSupplement() {
    return supplement;
  }

  /// <summary>
  /// Set the supplement type before the supplement code. NormalizeSupplementCode reads the type at
  /// the time the code is set, and changing the type later does not re-normalize the stored code.
  /// </summary>
  public void SetSupplement(Supplement value) {
    if(supplement != value) {
      supplement = value;
      SetDirty(true);
    }
  }

  public double GetSupplementTopMargin() {
    return supplementTopMargin;
  }

  public void SetSupplementTopMargin(double value) {
    if(supplementTopMargin != value) {
      supplementTopMargin = value;
      SetDirty(true);
    }
  }

  public double GetSupplementSeparation() {
    return supplementSeparation;
  }

  public void SetSupplementSeparation(double value) {
    if(supplementSeparation != value) {
      supplementSeparation = value;
      SetDirty(true);
    }
  }

  public string GetSupplementCode() {
    return supplementCode;
  }

  /// <summary>
  /// The raw argument is compared with the normalized stored value. Setting "123" twice under
  /// Digits5 stores "00123" both times and raises the dirty flag both times, because "123" never
  /// equals "00123".
  /// </summary>
  public void SetSupplementCode(string value) {
    if(supplementCode != value) {
      supplementCode = NormalizeSupplementCode(value);
      SetDirty(true);
    }
  }

  public UpcE GetUpcESystem() {
    return upcESystem;
  }

  public void SetUpcESystem(UpcE value) {
    if(upcESystem != value) {
      upcESystem = value;
      SetDirty(true);
    }
  }

  public int GetPdf417Rows() {
    return pdf417Rows;
  }

  /// <summary>
  /// Rows and columns go to the PDF417 encoder unchanged; their meaning for zero is left to that
  /// encoder.
  /// </summary>
  public void SetPdf417Rows(int value) {
    if(pdf417Rows != value) {
      pdf417Rows = value;
      SetDirty(true);
    }
  }

  public int GetPdf417Columns() {
    return pdf417Columns;
  }

  public void SetPdf417Columns(int value) {
    if(pdf417Columns != value) {
      pdf417Columns = value;
      SetDirty(true);
    }
  }

  public Pdf417ErrorCorrection GetPdf417ErrorCorrection() {
    return pdf417ErrorCorrection;
  }

  public void SetPdf417ErrorCorrection(Pdf417ErrorCorrection value) {
    if(pdf417ErrorCorrection != value) {
      pdf417ErrorCorrection = value;
      SetDirty(true);
    }
  }

  public Pdf417CompactionType GetPdf417CompactionType() {
    return pdf417CompactionType;
  }

  public void SetPdf417CompactionType(Pdf417CompactionType value) {
    if(pdf417CompactionType != value) {
      pdf417CompactionType = value;
      SetDirty(true);
    }
  }

  public bool GetPdf417Truncated() {
    return pdf417Truncated;
  }

  /// <summary>
  /// The CompactPdf417 case of Build forces truncation on regardless of this setting.
  /// </summary>
  public void SetPdf417Truncated(bool value) {
    if(pdf417Truncated != value) {
      pdf417Truncated = value;
      SetDirty(true);
    }
  }

  public double GetPostalHeight() {
    return postalHeight;
  }

  public void SetPostalHeight(double value) {
    if(postalHeight != value) {
      postalHeight = value;
      SetDirty(true);
    }
  }

  public double GetPostalBarWidth() {
    return postalBarWidth;
  }

  public void SetPostalBarWidth(double value) {
    if(postalBarWidth != value) {
      postalBarWidth = value;
      SetDirty(true);
    }
  }

  public double GetPostalBarSpacing() {
    return postalBarSpacing;
  }

  public void SetPostalBarSpacing(double value) {
    if(postalBarSpacing != value) {
      postalBarSpacing = value;
      SetDirty(true);
    }
  }

  public bool GetRoyalMailChecksum() {
    return royalMailChecksum;
  }

  public void SetRoyalMailChecksum(bool value) {
    if(royalMailChecksum != value) {
      royalMailChecksum = value;
      SetDirty(true);
    }
  }

  public bool GetSupplementShowText() {
    return supplementShowText;
  }

  /// <summary>
  /// Compares before assigning but never raises the dirty flag.
  /// </summary>
  public void SetSupplementShowText(bool value) {
    if(supplementShowText != value) {
      supplementShowText = value;
    }
  }

  public QRCodeEncoding GetQrCodeEncoding() {
    return qrCodeEncoding;
  }

  public void SetQrCodeEncoding(QRCodeEncoding value) {
    if(qrCodeEncoding != value) {
      qrCodeEncoding = value;
      SetDirty(true);
    }
  }

  public QRCodeErrorCorrectionLevel GetQrCodeErrorCorrectionLevel() {
    return qrCodeErrorCorrectionLevel;
  }

  public void SetQrCodeErrorCorrectionLevel(QRCodeErrorCorrectionLevel value) {
    if(qrCodeErrorCorrectionLevel != value) {
      qrCodeErrorCorrectionLevel = value;
      SetDirty(true);
    }
  }

  public QRCodeVersion GetQrCodeVersion() {
    return qrCodeVersion;
  }

  public void SetQrCodeVersion(QRCodeVersion value) {
    if(qrCodeVersion != value) {
      qrCodeVersion = value;
      SetDirty(true);
    }
  }

  public string GetQrCodeEncodingName() {
    return qrCodeEncodingName;
  }

  /// <summary>
  /// The encoding name strings are passed to the encoders unchanged. QR, Micro QR and the QR-based
  /// HIBC and GS1 cases share this one.
  /// </summary>
  public void SetQrCodeEncodingName(string value) {
    if(qrCodeEncodingName != value) {
      qrCodeEncodingName = value;
      SetDirty(true);
    }
  }

  public string GetPdf417EncodingName() {
    return pdf417EncodingName;
  }

  public void SetPdf417EncodingName(string value) {
    if(pdf417EncodingName != value) {
      pdf417EncodingName = value;
      SetDirty(true);
    }
  }

  public FIM GetFim() {
    return fim;
  }

  public void SetFim(FIM value) {
    if(fim != value) {
      fim = value;
      SetDirty(true);
    }
  }

  public int GetHorizontalBarsSpacing() {
    return horizontalBarsSpacing;
  }

  /// <summary>
  /// Raises the dirty flag on change. The value is a plain int passed to BarSpacer without unit
  /// conversion.
  /// </summary>
  public void SetHorizontalBarsSpacing(int value) {
    if(horizontalBarsSpacing != value) {
      horizontalBarsSpacing = value;
      SetDirty(true);
    }
  }

  public TelepenEncoding GetTelepenEncoding() {
    return telepenEncoding;
  }

  public void SetTelepenEncoding(TelepenEncoding value) {
    if(telepenEncoding != value) {
      telepenEncoding = value;
      SetDirty(true);
    }
  }

  public double GetPharmacodeNarrowBarWidth() {
    return pharmacodeNarrowBarWidth;
  }

  public void SetPharmacodeNarrowBarWidth(double value) {
    if(pharmacodeNarrowBarWidth != value) {
      pharmacodeNarrowBarWidth = value;
      SetDirty(true);
    }
  }

  public double GetPharmacodeWideBarWidth() {
    return pharmacodeWideBarWidth;
  }

  public void SetPharmacodeWideBarWidth(double value) {
    if(pharmacodeWideBarWidth != value) {
      pharmacodeWideBarWidth = value;
      SetDirty(true);
    }
  }

  public double GetPharmacodeSpaceWidth() {
    return pharmacodeSpaceWidth;
  }

  public void SetPharmacodeSpaceWidth(double value) {
    if(pharmacodeSpaceWidth != value) {
      pharmacodeSpaceWidth = value;
      SetDirty(true);
    }
  }

  public AztecCodeFormat GetAztecCodeFormat() {
    return aztecCodeFormat;
  }

  public void SetAztecCodeFormat(AztecCodeFormat value) {
    if(aztecCodeFormat != value) {
      aztecCodeFormat = value;
      SetDirty(true);
    }
  }

  public int GetAztecErrorCorrection() {
    return aztecErrorCorrection;
  }

  /// <summary>
  /// An int passed as a percentage to the Aztec encoders, unchecked here.
  /// </summary>
  public void SetAztecErrorCorrection(int value) {
    if(aztecErrorCorrection != value) {
      aztecErrorCorrection = value;
      SetDirty(true);
    }
  }

  public int GetAztecUserCodeword() {
    return aztecUserCodeword;
  }

  public void SetAztecUserCodeword(int value) {
    if(aztecUserCodeword != value) {
      aztecUserCodeword = value;
      SetDirty(true);
    }
  }

  public string GetAztecEncodingName() {
    return aztecEncodingName;
  }

  public void SetAztecEncodingName(string value) {
    if(aztecEncodingName != value) {
      aztecEncodingName = value;
      SetDirty(true);
    }
  }

  public int GetMacroPdf417SegmentIndex() {
    return macroPdf417SegmentIndex;
  }

  /// <summary>
  /// The Macro PDF417 segment settings are also passed by the MicroPdf417 case, not only by
  /// MacroPdf417.
  /// </summary>
  public void SetMacroPdf417SegmentIndex(int value) {
    if(macroPdf417SegmentIndex != value) {
      macroPdf417SegmentIndex = value;
      SetDirty(true);
    }
  }

  public int GetMacroPdf417SegmentCount() {
    return macroPdf417SegmentCount;
  }

  public void SetMacroPdf417SegmentCount(int value) {
    if(macroPdf417SegmentCount != value) {
      macroPdf417SegmentCount = value;
      SetDirty(true);
    }
  }

  public string GetMacroPdf417FileId() {
    return macroPdf417FileId;
  }

  public void SetMacroPdf417FileId(string value) {
    if(macroPdf417FileId != value) {
      macroPdf417FileId = value;
      SetDirty(true);
    }
  }

  public double GetPdf417AspectRatio() {
    return pdf417AspectRatio;
  }

  public void SetPdf417AspectRatio(double value) {
    if(pdf417AspectRatio != value) {
      pdf417AspectRatio = value;
      SetDirty(true);
    }
  }

  public MicroPdf417Version GetMicroPdf417Version() {
    return microPdf417Version;
  }

  public void SetMicroPdf417Version(MicroPdf417Version value) {
    if(microPdf417Version != value) {
      microPdf417Version = value;
      SetDirty(true);
    }
  }

  public Isbt128DataStructure GetIsbt128DataStructure() {
    return isbt128DataStructure;
  }

  public void SetIsbt128DataStructure(Isbt128DataStructure value) {
    if(isbt128DataStructure != value) {
      isbt128DataStructure = value;
      SetDirty(true);
    }
  }

  public bool GetHibcFormatText() {
    return hibcFormatText;
  }

  /// <summary>
  /// Several HIBC cases pass this to differently named encoder methods, so one flag controls a
  /// different option depending on the symbology.
  /// </summary>
  public void SetHibcFormatText(bool value) {
    if(hibcFormatText != value) {
      hibcFormatText = value;
      SetDirty(true);
    }
  }

  public string GetCustomText() {
    return customText;
  }

  /// <summary>
  /// Only stored; Build does not read it.
  /// </summary>
  public void SetCustomText(string value) {
    customText = value;
  }

  public int GetExpandedStackedSegments() {
    return expandedStackedSegments;
  }

  /// <summary>
  /// Accepts only even counts from 2 to 22 and falls back to 4 otherwise. Examples: 6 is stored as
  /// 6, while 7, 24 and 0 become 4. The dirty flag is raised whenever the argument differs from the
  /// stored value, even if the fallback leaves 4 in place.
  /// </summary>
  public void SetExpandedStackedSegments(int value) {
    if(expandedStackedSegments != value) {
      if(value >= 2 && value <= 22 && value % 2 == 0) {
        expandedStackedSegments = value;
      } else {
        expandedStackedSegments = 4;
      }
      SetDirty(true);
    }
  }

  public MaxiCodeModes GetMaxiCodeMode() {
    return maxiCodeMode;
  }

  public void SetMaxiCodeMode(MaxiCodeModes value) {
    if(maxiCodeMode != value) {
      maxiCodeMode = value;
      SetDirty(true);
    }
  }

  public bool GetMaxiCodeProcessTilde() {
    return maxiCodeProcessTilde;
  }

  public void SetMaxiCodeProcessTilde(bool value) {
    if(maxiCodeProcessTilde != value) {
      maxiCodeProcessTilde = value;
      SetDirty(true);
    }
  }

  public int GetMaxiCodeSymbolIndex() {
    return maxiCodeSymbolIndex;
  }

  /// <summary>
  /// MaxiCode symbol index and count are passed to differently named encoder methods; see the
  /// MaxiCode case of Build.
  /// </summary>
  public void SetMaxiCodeSymbolIndex(int value) {
    if(maxiCodeSymbolIndex != value) {
      maxiCodeSymbolIndex = value;
      SetDirty(true);
    }
  }

  public int GetMaxiCodeSymbolCount() {
    return maxiCodeSymbolCount;
  }

  public void SetMaxiCodeSymbolCount(int value) {
    if(maxiCodeSymbolCount != value) {
      maxiCodeSymbolCount = value;
      SetDirty(true);
    }
  }

  public MicroQRCodeVersion GetMicroQrCodeVersion() {
    return microQrCodeVersion;
  }

  public void SetMicroQrCodeVersion(MicroQRCodeVersion value) {
    if(microQrCodeVersion != value) {
      microQrCodeVersion = value;
      SetDirty(true);
    }
  }

  public Size GetSize() {
    return size;
  }

  /// <summary>
  /// Only stored; Build does not read it.
  /// </summary>
  public void SetSize(Size value) {
    size = value;
  }

  public FontUnit GetFontUnit() {
    return fontUnit;
  }

  /// <summary>
  /// The caption font unit is read by CheckLicense when it decides whether to raise a small text
  /// size.
  /// </summary>
  public void SetFontUnit(FontUnit value) {
    fontUnit = value;
  }

  public FontUnit GetTextFontUnit() {
    return textFontUnit;
  }

  public void SetTextFontUnit(FontUnit value) {
    textFontUnit = value;
  }

  public bool GetQrCodeProcessTilde() {
    return qrCodeProcessTilde;
  }

  public void SetQrCodeProcessTilde(bool value) {
    if(qrCodeProcessTilde != value) {
      qrCodeProcessTilde = value;
      SetDirty(true);
    }
  }

  public bool GetAztecFnc1() {
    return aztecFnc1;
  }

  public void SetAztecFnc1(bool value) {
    if(aztecFnc1 != value) {
      aztecFnc1 = value;
      SetDirty(true);
    }
  }

  public string GetDataMatrixEncodingName() {
    return dataMatrixEncodingName;
  }

  public void SetDataMatrixEncodingName(string value) {
    if(dataMatrixEncodingName != value) {
      dataMatrixEncodingName = value;
      SetDirty(true);
    }
  }

  public int GetDataMatrixSymbolIndex() {
    return dataMatrixSymbolIndex;
  }

  public void SetDataMatrixSymbolIndex(int value) {
    if(dataMatrixSymbolIndex != value) {
      dataMatrixSymbolIndex = value;
      SetDirty(true);
    }
  }

  public int GetDataMatrixSymbolCount() {
    return dataMatrixSymbolCount;
  }

  public void SetDataMatrixSymbolCount(int value) {
    if(dataMatrixSymbolCount != value) {
      dataMatrixSymbolCount = value;
      SetDirty(true);
    }
  }

  public string GetDataMatrixFileId() {
    return dataMatrixFileId;
  }

  public void SetDataMatrixFileId(string value) {
    if(dataMatrixFileId != value) {
      dataMatrixFileId = value;
      SetDirty(true);
    }
  }

  public string GetMicrPrimaryWidths() {
    return micrPrimaryWidths;
  }

  /// <summary>
  /// Expected as comma-separated numbers in invariant culture, each a width in the current unit.
  /// The MICRE13B case of Build parses them and silently skips the whole list if any entry fails.
  /// </summary>
  public void SetMicrPrimaryWidths(string value) {
    if(micrPrimaryWidths != value) {
      micrPrimaryWidths = value;
      SetDirty(true);
    }
  }

  public double GetMicrBarHeight() {
    return micrBarHeight;
  }

  public void SetMicrBarHeight(double value) {
    if(micrBarHeight != value) {
      micrBarHeight = value;
      SetDirty(true);
    }
  }

  public string GetMicrSecondaryWidths() {
    return micrSecondaryWidths;
  }

  public void SetMicrSecondaryWidths(string value) {
    if(micrSecondaryWidths != value) {
      micrSecondaryWidths = value;
      SetDirty(true);
    }
  }

  public bool GetAlternateParity() {
    return alternateParity;
  }

  public void SetAlternateParity(bool value) {
    alternateParity = value;
  }

  public string GetCodeFormatPattern() {
    return codeFormatPattern;
  }

  /// <summary>
  /// A composite format string applied with string.Format to the code at each Build, with the
  /// unformatted code as argument {0}. An invalid pattern makes Build throw a FormatException,
  /// which is then handled by ErrorBehavior.
  /// </summary>
  public void SetCodeFormatPattern(string value) {
    codeFormatPattern = value;
  }

  public string GetTextFormatPattern() {
    return textFormatPattern;
  }

  public void SetTextFormatPattern(string value) {
    textFormatPattern = value;
  }

  public bool GetHibcExtended() {
    return hibcExtended;
  }

  public void SetHibcExtended(bool value) {
    if(hibcExtended != value) {
      hibcExtended = value;
      SetDirty(true);
    }
  }

  public bool GetHanXinProcessTilde() {
    return hanXinProcessTilde;
  }

  public void SetHanXinProcessTilde(bool value) {
    if(hanXinProcessTilde != value) {
      hanXinProcessTilde = value;
      SetDirty(true);
    }
  }

  public HanXinCodeEncoding GetHanXinEncoding() {
    return hanXinEncoding;
  }

  public void SetHanXinEncoding(HanXinCodeEncoding value) {
    if(hanXinEncoding != value) {
      hanXinEncoding = value;
      SetDirty(true);
    }
  }

  public HanXinCodeErrorCorrectionLevel GetHanXinErrorCorrectionLevel() {
    return hanXinErrorCorrectionLevel;
  }

  public void SetHanXinErrorCorrectionLevel(HanXinCodeErrorCorrectionLevel value) {
    if(hanXinErrorCorrectionLevel != value) {
      hanXinErrorCorrectionLevel = value;
      SetDirty(true);
    }
  }

  public HanXinCodeVersion GetHanXinVersion() {
    return hanXinVersion;
  }

  public void SetHanXinVersion(HanXinCodeVersion value) {
    if(hanXinVersion != value) {
      hanXinVersion = value;
      SetDirty(true);
    }
  }

  public string GetHanXinEncodingName() {
    return hanXinEncodingName;
  }

  public void SetHanXinEncodingName(string value) {
    if(hanXinEncodingName != value) {
      hanXinEncodingName = value;
      SetDirty(true);
    }
  }

  public double GetHanXinModuleSize() {
    return hanXinModuleSize;
  }

  public void SetHanXinModuleSize(double value) {
    if(hanXinModuleSize != value) {
      hanXinModuleSize = value;
      SetDirty(true);
    }
  }

  public ItfHmark GetItf14StartHmark() {
    return itf14StartHmark;
  }

  public void SetItf14StartHmark(ItfHmark value) {
    if(itf14StartHmark != value) {
      itf14StartHmark = value;
      SetDirty(true);
    }
  }

  public ItfHmark GetItf14StopHmark() {
    return itf14StopHmark;
  }

  public void SetItf14StopHmark(ItfHmark value) {
    if(itf14StopHmark != value) {
      itf14StopHmark = value;
      SetDirty(true);
    }
  }

  public ErrorBehavior GetErrorBehavior() {
    return errorBehavior;
  }

  /// <summary>
  /// Decides in Build's catch block whether a failure yields an empty layout or is rethrown.
  /// TryBuild switches it temporarily.
  /// </summary>
  public void SetErrorBehavior(ErrorBehavior value) {
    errorBehavior = value;
  }

  public Hashtable GetProperties() {
    return properties;
  }

  /// <summary>
  /// Build overwrites whatever is set here, first with null and then with the encoder's properties.
  /// </summary>
  public void SetProperties(Hashtable value) {
    properties = value;
  }

  public bool GetOptionC() {
    return optionC;
  }

  public void SetOptionC(bool value) {
    if(optionC != value) {
      optionC = value;
      SetDirty(true);
    }
  }

  public bool GetGs1Mode() {
    return gs1Mode;
  }

  /// <summary>
  /// GS1 mode reaches many encoders under different method names, such as Inverted, SetExtended,
  /// SetCompositeLinked and SetEnabled, depending on the symbology.
  /// </summary>
  public void SetGs1Mode(bool value) {
    if(gs1Mode != value) {
      gs1Mode = value;
      SetDirty(true);
    }
  }

  public int GetDotCodeColumns() {
    return dotCodeColumns;
  }

  public void SetDotCodeColumns(int value) {
    if(dotCodeColumns != value) {
      dotCodeColumns = value;
      SetDirty(true);
    }
  }

  public int GetDotCodeRows() {
    return dotCodeRows;
  }

  public void SetDotCodeRows(int value) {
    if(dotCodeRows != value) {
      dotCodeRows = value;
      SetDirty(true);
    }
  }

  public bool GetDotCodeProcessTilde() {
    return dotCodeProcessTilde;
  }

  public void SetDotCodeProcessTilde(bool value) {
    if(dotCodeProcessTilde != value) {
      dotCodeProcessTilde = value;
      SetDirty(true);
    }
  }

  public double GetDotCodeModuleSize() {
    return dotCodeModuleSize;
  }

  public void SetDotCodeModuleSize(double value) {
    if(dotCodeModuleSize != value) {
      dotCodeModuleSize = value;
      SetDirty(true);
    }
  }

  public string GetDotCodeEncodingName() {
    return dotCodeEncodingName;
  }

  /// <summary>
  /// The DotCode case passes this string to the encoder's SetAspectRatio.
  /// </summary>
  public void SetDotCodeEncodingName(string value) {
    if(dotCodeEncodingName != value) {
      dotCodeEncodingName = value;
      SetDirty(true);
    }
  }

  public DotCodeModuleShape GetDotCodeModuleShape() {
    return dotCodeModuleShape;
  }

  public void SetDotCodeModuleShape(DotCodeModuleShape value) {
    if(dotCodeModuleShape != value) {
      dotCodeModuleShape = value;
      SetDirty(true);
    }
  }

  public bool GetOptionD() {
    return optionD;
  }

  /// <summary>
  /// Only stored; no code in this class reads it.
  /// </summary>
  public void SetOptionD(bool value) {
    optionD = value;
  }

  public bool GetDataMatrixUseDmre() {
    return dataMatrixUseDmre;
  }

  public void SetDataMatrixUseDmre(bool value) {
    if(dataMatrixUseDmre != value) {
      dataMatrixUseDmre = value;
      SetDirty(true);
    }
  }

  public Pharmacode2DTriggerMark GetPharmacode2DTriggerMark() {
    return pharmacode2DTriggerMark;
  }

  public void SetPharmacode2DTriggerMark(Pharmacode2DTriggerMark value) {
    if(pharmacode2DTriggerMark != value) {
      pharmacode2DTriggerMark = value;
      SetDirty(true);
    }
  }

  public Pharmacode2DColorFields GetPharmacode2DColorFields() {
    return pharmacode2DColorFields;
  }

  public void SetPharmacode2DColorFields(Pharmacode2DColorFields value) {
    if(pharmacode2DColorFields != value) {
      pharmacode2DColorFields = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor1() {
    return pharmacode2DColor1;
  }

  /// <summary>
  /// The eight Pharmacode 2D colour setters follow the common pattern. Their values go to
  /// ColorIndexes 0 to 7 in the Pharmacode2D case.
  /// </summary>
  public void SetPharmacode2DColor1(int value) {
    if(pharmacode2DColor1 != value) {
      pharmacode2DColor1 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor2() {
    return pharmacode2DColor2;
  }

  public void SetPharmacode2DColor2(int value) {
    if(pharmacode2DColor2 != value) {
      pharmacode2DColor2 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor3() {
    return pharmacode2DColor3;
  }

  public void SetPharmacode2DColor3(int value) {
    if(pharmacode2DColor3 != value) {
      pharmacode2DColor3 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor4() {
    return pharmacode2DColor4;
  }

  public void SetPharmacode2DColor4(int value) {
    if(pharmacode2DColor4 != value) {
      pharmacode2DColor4 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor5() {
    return pharmacode2DColor5;
  }

  public void SetPharmacode2DColor5(int value) {
    if(pharmacode2DColor5 != value) {
      pharmacode2DColor5 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor6() {
    return pharmacode2DColor6;
  }

  public void SetPharmacode2DColor6(int value) {
    if(pharmacode2DColor6 != value) {
      pharmacode2DColor6 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor7() {
    return pharmacode2DColor7;
  }

  public void SetPharmacode2DColor7(int value) {
    if(pharmacode2DColor7 != value) {
      pharmacode2DColor7 = value;
      SetDirty(true);
    }
  }

  public int GetPharmacode2DColor8() {
    return pharmacode2DColor8;
  }

  public void SetPharmacode2DColor8(int value) {
    if(pharmacode2DColor8 != value) {
      pharmacode2DColor8 = value;
      SetDirty(true);
    }
  }

  public int GetChannelCodeChannels() {
    return channelCodeChannels;
  }

  public void SetChannelCodeChannels(int value) {
    if(channelCodeChannels != value) {
      channelCodeChannels = value;
      SetDirty(true);
    }
  }

  public double GetJabCodeModuleSize() {
    return jabCodeModuleSize;
  }

  public void SetJabCodeModuleSize(double value) {
    if(jabCodeModuleSize != value) {
      jabCodeModuleSize = value;
      SetDirty(true);
    }
  }

  public int GetJabCodeColorCount() {
    return jabCodeColorCount;
  }

  public void SetJabCodeColorCount(int value) {
    if(jabCodeColorCount != value) {
      jabCodeColorCount = value;
      SetDirty(true);
    }
  }

  public int GetJabCodeSymbolCount() {
    return jabCodeSymbolCount;
  }

  public void SetJabCodeSymbolCount(int value) {
    if(jabCodeSymbolCount != value) {
      jabCodeSymbolCount = value;
      SetDirty(true);
    }
  }

  public string GetJabCodeOption1() {
    return jabCodeOption1;
  }

  /// <summary>
  /// In the JABCode case, option 1 becomes the symbol ECC levels, option 2 the symbol positions and
  /// option 3 the symbol versions.
  /// </summary>
  public void SetJabCodeOption1(string value) {
    if(jabCodeOption1 != value) {
      jabCodeOption1 = value;
      SetDirty(true);
    }
  }

  public string GetJabCodeOption2() {
    return jabCodeOption2;
  }

  public void SetJabCodeOption2(string value) {
    if(jabCodeOption2 != value) {
      jabCodeOption2 = value;
      SetDirty(true);
    }
  }

  public string GetJabCodeOption3() {
    return jabCodeOption3;
  }

  public void SetJabCodeOption3(string value) {
    if(jabCodeOption3 != value) {
      jabCodeOption3 = value;
      SetDirty(true);
    }
  }

  public bool GetCode11CheckDigit() {
    return code11CheckDigit;
  }

  /// <summary>
  /// Raises the dirty flag on every call, without comparing with the stored value.
  /// </summary>
  public void SetCode11CheckDigit(bool value) {
    code11CheckDigit = value;
    SetDirty(true);
  }

  public double GetTlc39ModuleWidth() {
    return tlc39ModuleWidth;
  }

  /// <summary>
  /// Both TLC39 setters raise the dirty flag on every call. Build converts these values through
  /// ToInch for the Tlc39 encoder only.
  /// </summary>
  public void SetTlc39ModuleWidth(double value) {
    tlc39ModuleWidth = value;
    SetDirty(true);
  }

  public double GetTlc39BarHeight() {
    return tlc39BarHeight;
  }

  public void SetTlc39BarHeight(double value) {
    tlc39BarHeight = value;
    SetDirty(true);
  }

  public RectMicroQRCodeVersion GetRectMicroQrCodeVersion() {
    return rectMicroQrCodeVersion;
  }

  public void SetRectMicroQrCodeVersion(RectMicroQRCodeVersion value) {
    if(rectMicroQrCodeVersion != value) {
      rectMicroQrCodeVersion = value;
      SetDirty(true);
    }
  }

  public double GetUltracodeModuleSize() {
    return ultracodeModuleSize;
  }

  public void SetUltracodeModuleSize(double value) {
    if(ultracodeModuleSize != value) {
      ultracodeModuleSize = value;
      SetDirty(true);
    }
  }

  public UltracodeErrorCorrection GetUltracodeErrorCorrection() {
    return ultracodeErrorCorrection;
  }

  public void SetUltracodeErrorCorrection(UltracodeErrorCorrection value) {
    if(ultracodeErrorCorrection != value) {
      ultracodeErrorCorrection = value;
      SetDirty(true);
    }
  }

  public QRCodeMask GetQrCodeMask() {
    return qrCodeMask;
  }

  public void SetQrCodeMask(QRCodeMask value) {
    if(qrCodeMask != value) {
      qrCodeMask = value;
      SetDirty(true);
    }
  }

  public ArtModuleShape GetArtModuleShape() {
    return artModuleShape;
  }

  public void SetArtModuleShape(ArtModuleShape value) {
    if(artModuleShape != value) {
      artModuleShape = value;
      SetDirty(true);
    }
  }

  public ArtFinderShape GetArtFinderShape() {
    return artFinderShape;
  }

  public void SetArtFinderShape(ArtFinderShape value) {
    if(artFinderShape != value) {
      artFinderShape = value;
      SetDirty(true);
    }
  }

  /// <summary>
  /// Sets both alignments at once. The one named by target keeps the requested value, and the other
  /// gets its mirror above or below with the same horizontal placement.
  /// </summary>
  private void SwapAlignments(Alignment alignment, string target) {
    // A value not covered by the switch leaves the opposite at AboveCenter.
    Alignment opposite = Alignment.AboveCenter;
    switch(alignment) {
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
    // Compared with the string SetTextAlignment passes. A match moves the code; any other target
    // moves the text.
    if(target == StringTable.GetCachedString(-809501084)) {
      codeAlignment = opposite;
      textAlignment = alignment;
      return;
    }
    textAlignment = opposite;
    codeAlignment = alignment;
  }

  /// <summary>
  /// Converts one character through its string form. A character that is not an invariant-culture
  /// digit makes int.Parse throw a FormatException, so all check-digit helpers below fail on
  /// non-digit input.
  /// </summary>
  private static int ParseDigit(char digit) {
    return int.Parse(digit.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// Standard modulo-10 weighting counted from the right: the rightmost digit and every second one
  /// leftwards weigh 3, the rest weigh 1. Example "123": weighted 3+1=4, plain 2; (4*3+2)%10=4, so
  /// the result is 10-4=6.
  /// </summary>
  public static int CalculateMod10CheckDigit(string value) {
    if(value != null && value.Length > 0) {
      int oddSum = 0;
      int evenSum = 0;
      bool weighted = true;
      for(int i = value.Length - 1; i >= 0; i--) {
        if(weighted) {
          evenSum += ParseDigit(value[i]);
        } else {
          oddSum += ParseDigit(value[i]);
        }
        weighted = !weighted;
      }
      int result = (evenSum * 3 + oddSum) % 10;
      if(result != 0) {
        result = 10 - result;
      }
      return result;
    }
    // Null or empty input throws a plain Exception rather than returning a digit.
    throw new Exception();
  }

  /// <summary>
  /// Counted from the left: even positions weigh 4 and odd positions weigh 9. Example "12":
  /// (2*9+1*4)%10=2, so the result is 8. A zero remainder returns 0 instead of 10.
  /// </summary>
  public static int CalculateWeight94CheckDigit(string value) {
    if(value != null && value.Length > 0) {
      int evenSum = 0;
      int oddSum = 0;
      bool odd = false;
      for(int i = 0; i < value.Length; i++) {
        if(odd) {
          oddSum += ParseDigit(value[i]);
        } else {
          evenSum += ParseDigit(value[i]);
        }
        odd = !odd;
      }
      int result = (oddSum * 9 + evenSum * 4) % 10;
      if(result != 0) {
        result = 10 - result;
      }
      return result;
    }
    throw new Exception();
  }

  /// <summary>
  /// Even positions from the left are doubled and odd positions added as they are. Example "79":
  /// 7*2=14 contributes 1+4=5, and 9 is added plain; 14%10=4, so the result is 6.
  /// </summary>
  public static int CalculateLuhnCheckDigit(string value) {
    if(value != null && value.Length > 0) {
      int doubledSum = 0;
      int plainSum = 0;
      bool odd = false;
      int doubled = 0;
      for(int i = 0; i < value.Length; i++) {
        if(odd) {
          plainSum += ParseDigit(value[i]);
        } else {
          doubled = ParseDigit(value[i]) * 2;
          if(doubled > 9) {
            // A doubled digit ranges from 10 to 18 here, so it always has exactly two decimal
            // digits, and their sum is taken.
            doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
          } else {
            doubledSum += doubled;
          }
        }
        odd = !odd;
      }
      int result = (plainSum + doubledSum) % 10;
      if(result != 0) {
        result = 10 - result;
      }
      return result;
    }
    throw new Exception();
  }

  /// <summary>
  /// Like CalculateMod10CheckDigit but weighted from the left: odd positions weigh 3 and even ones
  /// 1. Example "12": 2*3+1=7, so the result is 3.
  /// </summary>
  public static int CalculateMod10CheckDigitFromLeft(string value) {
    if(value != null && value.Length > 0) {
      int evenSum = 0;
      int oddSum = 0;
      bool odd = false;
      for(int i = 0; i < value.Length; i++) {
        if(odd) {
          oddSum += ParseDigit(value[i]);
        } else {
          evenSum += ParseDigit(value[i]);
        }
        odd = !odd;
      }
      int result = (oddSum * 3 + evenSum) % 10;
      if(result != 0) {
        result = 10 - result;
      }
      return result;
    }
    throw new Exception();
  }

  /// <summary>
  /// Weights odd positions by 11, then sums the decimal digits of the total and returns that sum
  /// modulo 10, without the 10-minus step of the other helpers. Example "99": 9*11+9=108, 1+0+8=9,
  /// result 9.
  /// </summary>
  public static int CalculateDigitSumCheckDigit(string value) {
    if(value != null && value.Length > 0) {
      int evenSum = 0;
      int oddSum = 0;
      bool odd = false;
      for(int i = 0; i < value.Length; i++) {
        if(odd) {
          oddSum += ParseDigit(value[i]);
        } else {
          evenSum += ParseDigit(value[i]);
        }
        odd = !odd;
      }
      int total = oddSum * 11 + evenSum;
      string digits = total.ToString();
      total = 0;
      for(int i = 0; i < digits.Length; i++) {
        total += int.Parse(digits.Substring(i, 1));
      }
      return total % 10;
    }
    throw new Exception();
  }

  /// <summary>
  /// Regex.IsMatch throws an ArgumentNullException for a null value or pattern; callers pass the
  /// code unchecked.
  /// </summary>
  public static bool IsMatch(string value, string pattern) {
    return Regex.IsMatch(value, pattern);
  }

  /// <summary>
  /// Compares the first two characters with two cached prefixes. Null or one-character input makes
  /// Substring throw, which is caught and reported as false.
  /// </summary>
  public static bool IsJanPrefix(string value) {
    try {
      string prefix = value.Substring(0, 2);
      return prefix == StringTable.GetCachedString(-809501058) || prefix == StringTable.GetCachedString(-809501115);
    } catch {
    }
    return false;
  }

  /// <summary>
  /// Same approach as IsJanPrefix, with a single cached prefix. Short or null input returns false.
  /// </summary>
  public static bool IsEan99Prefix(string value) {
    try {
      return value.Substring(0, 2) == StringTable.GetCachedString(-809501108);
    } catch {
    }
    return false;
  }

  /// <summary>
  /// Turns the entered code into the text the EAN-8 encoder gets. Empty input yields a cached
  /// string. Fewer than six characters are left-padded with zeros to seven, so "123" becomes
  /// "0000123". Six or more characters give a cached prefix plus the first six.
  /// </summary>
  public static string ConvertEanVelocity(string value) {
    if(value == null || value.Length == 0) {
      return StringTable.GetCachedString(-809501093);
    }
    if(value.Length < 6) {
      return value.PadLeft(7, '0');
    }
    return StringTable.GetCachedString(-809520134) + value.Substring(0, 6);
  }

  /// <summary>
  /// Removes every occurrence of two cached separator strings, so grouped input such as a
  /// hyphenated number reaches the length checks as one block.
  /// </summary>
  private static string StripSeparators(string value) {
    return value.Replace(StringTable.GetCachedString(-809518142), string.Empty).Replace(StringTable.GetCachedString(-809522966), string.Empty);
  }

  /// <summary>
  /// A 10-character stripped value becomes a cached prefix plus its first nine characters; its
  /// tenth, the old check character, is dropped. Any other length is returned stripped but
  /// otherwise unchanged.
  /// </summary>
  public static string ConvertIsbn(string value) {
    if(value == null || value.Length == 0) {
      return string.Empty;
    }
    string data = StripSeparators(value);
    if(data.Length == 10) {
      return StringTable.GetCachedString(-809501147) + data.Substring(0, 9);
    }
    return data;
  }

  /// <summary>
  /// An 8-character stripped value becomes a cached prefix, its first seven characters and a cached
  /// suffix, so the eighth character is dropped. Other lengths pass through stripped.
  /// </summary>
  public static string ConvertIssn(string value) {
    if(value == null || value.Length == 0) {
      return string.Empty;
    }
    string data = StripSeparators(value);
    if(data.Length == 8) {
      return StringTable.GetCachedString(-809501133) + data.Substring(0, 7) + StringTable.GetCachedString(-809526981);
    }
    return data;
  }

  /// <summary>
  /// A 10-character stripped value keeps only characters 1 to 8 behind a cached prefix, dropping
  /// the first and the last. Other lengths pass through stripped.
  /// </summary>
  public static string ConvertIsmn(string value) {
    if(value == null || value.Length == 0) {
      return string.Empty;
    }
    string data = StripSeparators(value);
    if(data.Length == 10) {
      return StringTable.GetCachedString(-809501127) + data.Substring(1, 8);
    }
    return data;
  }

  /// <summary>
  /// Length 10 is checked with the ISBN-10 weighting; every other length that passes the pattern
  /// takes the 13-digit branch. That branch reads positions 0 to 12, so the pattern must reject
  /// anything shorter, or Substring throws.
  /// </summary>
  public static bool IsValidIsbn(string value) {
    if(value == null || value.Length == 0) {
      return false;
    }
    string data = StripSeparators(value);
    bool valid = Regex.IsMatch(data, StringTable.GetCachedString(-809501178));
    if(valid) {
      if(data.Length == 10) {
        valid = char.Parse(CalculateIsbnCheckChar(data.Substring(0, 9)).ToString(CultureInfo.InvariantCulture)) == data[9];
      } else {
        valid = char.Parse(SupplementRenderer.ComputeCheckDigit(data.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == data[12];
      }
    }
    return valid;
  }

  /// <summary>
  /// Weights the nine digits from 10 down to 2 and works modulo 11. Example "030640615": sum 130,
  /// 130%11=9, 11-9=2, returns '2'. A remainder of 1 gives 'X' and a remainder of 0 gives '0'. Null
  /// or any length other than 9 throws ArgumentNullException.
  /// </summary>
  public static char CalculateIsbnCheckChar(string value) {
    if(value != null && value.Length == 9) {
      int sum = 0;
      for(int i = 0; i < value.Length; i++) {
        sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (10 - i);
      }
      int remainder = sum % 11;
      if(remainder == 0) {
        return '0';
      }
      if(remainder == 1) {
        return 'X';
      }
      remainder = 11 - remainder;
      return char.Parse(remainder.ToString(CultureInfo.InvariantCulture));
    }
    throw new ArgumentNullException();
  }

  /// <summary>
  /// Matches the cleaned value against a cached pattern, then compares the computed check character
  /// with the eighth character. The pattern must guarantee at least eight characters for the
  /// indexing to succeed.
  /// </summary>
  public static bool IsValidIssn(string value) {
    if(value == null || value.Length == 0) {
      return false;
    }
    string data = StripSeparators(value);
    bool valid = Regex.IsMatch(data, StringTable.GetCachedString(-809500950));
    if(valid) {
      valid = char.Parse(CalculateIssnCheckChar(data.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == data[7];
    }
    return valid;
  }

  /// <summary>
  /// Same scheme as the ISBN check with weights 8 down to 2. Example "0317847": sum 120, 120%11=10,
  /// 11-10=1, returns '1'. Null or any length other than 7 throws ArgumentNullException.
  /// </summary>
  public static char CalculateIssnCheckChar(string value) {
    if(value != null && value.Length == 7) {
      int sum = 0;
      for(int i = 0; i < value.Length; i++) {
        sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture)) * (8 - i);
      }
      int remainder = sum % 11;
      if(remainder == 0) {
        return '0';
      }
      if(remainder == 1) {
        return 'X';
      }
      remainder = 11 - remainder;
      return char.Parse(remainder.ToString(CultureInfo.InvariantCulture));
    }
    throw new ArgumentNullException();
  }

  /// <summary>
  /// Depends on the current supplement type. Digits2 keeps the first two characters or left-pads
  /// with zeros, so "7" becomes "07". Digits5 does the same to five, so "123" becomes "00123" and
  /// "1234567" becomes "12345". Empty input and other types get the cached default.
  /// </summary>
  private string NormalizeSupplementCode(string value) {
    if(value == null || value.Length == 0) {
      return StringTable.GetCachedString(-809520134);
    }
    if(GetSupplement() == Supplement.Digits2) {
      if(value.Length >= 2) {
        return value.Substring(0, 2);
      }
      return value.PadLeft(2, '0');
    }
    if(GetSupplement() == Supplement.Digits5) {
      if(value.Length >= 5) {
        return value.Substring(0, 5);
      }
      return value.PadLeft(5, '0');
    }
    return StringTable.GetCachedString(-809520134);
  }

  /// <summary>
  /// The check digit is CalculateMod10CheckDigit over a cached prefix plus characters 1 to 8,
  /// compared with character 9. The pattern must ensure ten characters.
  /// </summary>
  public static bool IsValidIsmn(string value) {
    if(value == null || value.Length == 0) {
      return false;
    }
    string data = StripSeparators(value);
    bool valid = Regex.IsMatch(data, StringTable.GetCachedString(-809500930));
    if(valid) {
      valid = char.Parse(CalculateMod10CheckDigit(StringTable.GetCachedString(-809522974) + data.Substring(1, 8)).ToString(CultureInfo.InvariantCulture)) == data[9];
    }
    return valid;
  }

  /// <summary>
  /// Every length Build hands to an encoder goes through this, so all encoder sizes are in inches
  /// whatever unit the settings use.
  /// </summary>
  private double ToInch(double value) {
    return UnitConverter.ToInchFromUnit(GetBarcodeUnit(), value);
  }

  /// <summary>
  /// With bearer bars active the encoder height grows by two bar widths, one above and one below.
  /// Example in inches: bar height 0.2 and width 0.05 give 0.3. With style None or a width of zero,
  /// only the plain height is set.
  /// </summary>
  private void SetBarHeightWithBearerBars(BarcodeSymbology symbol) {
    if(GetBearerBarStyle() != BearerBarStyle.None && GetBearerBarWidth() > 0d) {
      hasBearerBars = true;
      symbol.SetBarHeight(ToInch(GetBarHeight()) + ToInch(2d * GetBearerBarWidth()));
    } else {
      symbol.SetBarHeight(ToInch(GetBarHeight()));
    }
  }

  /// <summary>
  /// Only the Frame style widens the quiet zone, and only by a single bearer width. Example in
  /// inches: margins 0.1 and 0.1 with width 0.05 give 0.25. For other styles the value reset
  /// earlier in Build stays.
  /// </summary>
  private void UpdateFrameWidth() {
    if(GetBearerBarStyle() == BearerBarStyle.Frame && GetBearerBarWidth() > 0d) {
      Thickness zone = GetQuietZone();
      quietZoneWidth = ToInch(zone.Left + zone.Right) + ToInch(GetBearerBarWidth());
    }
  }

  /// <summary>
  /// Runs in a fixed order: reset outputs, copy licence values, run CheckLicense, apply format
  /// patterns, configure one encoder per symbology, then apply the settings shared by all encoders
  /// and read back layout, caption and properties. Any exception in these steps goes to the catch
  /// at the end.
  /// </summary>
  public void Build() {
    BarcodeSymbology symbol = null;
    // Cleared before anything can fail, so a failed build leaves no properties from an earlier
    // successful one.
    SetProperties(null);
    try {
      Thickness zone = GetQuietZone();
      quietZoneInches = new Thickness(ToInch(zone.Left), ToInch(zone.Top), ToInch(zone.Right), ToInch(zone.Bottom));
      // Copied on every build, so values written straight into licenseOwner or licenseKey are
      // replaced before CheckLicense reads them.
      licenseOwner = BarcodeBuilder.eaf;
      licenseKey = BarcodeBuilder.eag;
      // Runs before the format patterns. When verification succeeds it replaces the text, and a
      // text format pattern then formats that replaced text.
      CheckLicense(skipLicenseCheck, out evaluationMode);
      // A fallback encoder so that the shared calls after the switch have an object even if no
      // case matches. It gets no text in that situation.
      symbol = new Code39Encoder();
      // Reset here because only some cases call UpdateFrameWidth. Cases that do not call it keep
      // the plain left plus right width.
      quietZoneWidth = quietZoneInches.Left + quietZoneInches.Right;
      isEanUpc = false;
      hasBearerBars = false;
      // The formatted result replaces the stored code or text. A value that is still the last
      // result is formatted again from the value it came from, not from itself.
      if(!string.IsNullOrEmpty(codeFormatPattern)) {
        // Example: pattern "{0}-X" and code "12" give "12-X". On the next build the code is still
        // "12-X", equal to formattedCode, so it is formatted from "12" again rather than becoming
        // "12-X-X".
        if(code != formattedCode) unformattedCode = code;
        code = formattedCode = string.Format(codeFormatPattern, unformattedCode);
      }
      if(!string.IsNullOrEmpty(textFormatPattern)) {
        if(text != formattedText) unformattedText = text;
        text = formattedText = string.Format(textFormatPattern, unformattedText);
      }
      // A local copy, so per-build overrides such as the VIN case do not alter the stored setting.
      bool startStopForBuild = GetDisplayStartStopChar();

      switch(GetSymbology()) {
        // Codabar also reads the start and stop characters. Like most linear cases, it converts
        // height and module width to inches and passes the ratio as it is.
        case Symbology.Codabar:
          symbol = new CodabarBarcode();
          ((CodabarBarcode)symbol).StartChar(GetCodabarStartChar());
          ((CodabarBarcode)symbol).StopChar(GetCodabarStopChar());
          symbol.SetInverted(GetAddChecksum());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.Code11:
          symbol = new Code11Barcode();
          symbol.SetInverted(GetAddChecksum());
          ((Code11Barcode)symbol).ShowCheckDigit = GetCode11CheckDigit();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        // Every member of this group starts from Code128Encoder and is then replaced by a more
        // specific encoder where a branch matches. Only Code128 itself and Isbt128 receive the
        // add-checksum setting through SetInverted. All of them get bearer bar height and frame
        // width.
        case Symbology.Code128:
        case Symbology.SwissPostParcel:
        case Symbology.Isbt128:
        case Symbology.HibcLic128:
        case Symbology.HibcPas128:
        case Symbology.UspsPicCode128:
        case Symbology.AustraliaPostDomesticEParcelBarcode:
        case Symbology.DeutschePostBzl:
        case Symbology.DPDCode:
          symbol = new Code128Encoder();
          if(GetSymbology() == Symbology.SwissPostParcel) {
            symbol = new SwissPostParcelBarcode();
          } else if(GetSymbology() == Symbology.UspsPicCode128) {
            symbol = new UspsPicCode128Barcode();
          } else if(GetSymbology() == Symbology.Isbt128) {
            symbol = new Isbt128Barcode2();
            ((Isbt128Barcode2)symbol).SetDataStructure(GetIsbt128DataStructure());
            symbol.SetInverted(GetAddChecksum());
            ((Isbt128Barcode2)symbol).SetCodeSet(GetCode128CharSet());
          } else if(GetSymbology() == Symbology.HibcLic128) {
            symbol = new CompositeSymbology();
            ((CompositeSymbology)symbol).SetEnabled(GetHibcFormatText());
            ((CompositeSymbology)symbol).SetCodeSet(GetCode128CharSet());
          } else if(GetSymbology() == Symbology.HibcPas128) {
            symbol = new TextBarcode();
            ((TextBarcode)symbol).SetShowText4(GetHibcFormatText());
            ((TextBarcode)symbol).SetCodeSet(GetCode128CharSet());
          } else if(GetSymbology() == Symbology.AustraliaPostDomesticEParcelBarcode) {
            symbol = new Code128Numeric();
          } else if(GetSymbology() == Symbology.DeutschePostBzl) {
            symbol = new Gs1128Barcode();
          } else if(GetSymbology() == Symbology.DPDCode) {
            symbol = new CheckedSymbolBarcode();
            ((CheckedSymbolBarcode)symbol).SetCodeSet(GetCode128CharSet());
          } else {
            // Reached only for plain Code128, because every other member of the group has its own
            // branch above.
            symbol.SetInverted(GetAddChecksum());
            ((Code128Encoder)symbol).SetCodeSet(GetCode128CharSet());
          }
          // Height is set after the encoder choice so the bearer bar addition applies to whichever
          // encoder the branches produced.
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          symbol.SetText(GetCode());
          break;
        case Symbology.Code16k:
          symbol = new Code16kBarcode();
          ((Code16kBarcode)symbol).SetMode(GetCode16kMode());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          ((Code16kBarcode)symbol).SetBearerBarWidth(ToInch(GetBearerBarWidth()));
          ((Code16kBarcode)symbol).SetQuietZone(quietZoneInches);
          symbol.SetText(GetCode());
          break;
        case Symbology.Code39:
        case Symbology.HibcLic39:
        case Symbology.HibcPas39:
        case Symbology.DanishPostal39:
        case Symbology.FrenchPostal39AR:
        case Symbology.VINCode39:
          // Code39, DanishPostal39 and FrenchPostal39AR use the generic path. The two HIBC
          // variants force extended mode on and SetInverted off; VIN forces both off.
          symbol = new Code39Encoder();
          if(GetSymbology() == Symbology.HibcLic39) {
            symbol = new HibcEncoder();
            ((HibcEncoder)symbol).SetIncludeChecksum(GetHibcFormatText());
            symbol.SetInverted(false);
            ((HibcEncoder)symbol).SetExtendedMode(true);
          } else if(GetSymbology() == Symbology.HibcPas39) {
            symbol = new CompositeEncodedBarcode();
            ((CompositeEncodedBarcode)symbol).SetEnabled(GetHibcFormatText());
            symbol.SetInverted(false);
            ((CompositeEncodedBarcode)symbol).SetExtendedMode(true);
          } else if(GetSymbology() == Symbology.DanishPostal39) {
            symbol = new DanishPostal39Barcode();
          } else if(GetSymbology() == Symbology.FrenchPostal39AR) {
            symbol = new FrenchPostal39ARBarcode();
          } else if(GetSymbology() == Symbology.VINCode39) {
            // The returned value, if any, is not used, so this call can only stop the build by
            // throwing. It runs before the encoder gets the text.
            BarcodeUtils.VinChecksumValidation(GetCode());
            symbol.SetInverted(false);
            ((Code39Encoder)symbol).SetExtendedMode(false);
            // Off for this build only; the stored setting is kept.
            startStopForBuild = false;
          } else {
            symbol.SetInverted(GetAddChecksum());
            ((Code39Encoder)symbol).SetExtendedMode(GetExtendedCode());
          }
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          UpdateFrameWidth();
          break;
        case Symbology.Code93:
          symbol = new Code93Barcode();
          symbol.SetInverted(GetAddChecksum());
          ((Code93Barcode)symbol).SetFullAsciiMode(GetExtendedCode());
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          UpdateFrameWidth();
          break;
        case Symbology.DataMatrix:
        case Symbology.Semacode:
        case Symbology.VINDataMatrix:
          // Semacode always uses Text encoding whatever DataMatrixEncoding is set to. DataMatrix
          // and VINDataMatrix use the stored encoding.
          symbol = new DataMatrixBarcode2();
          ((DataMatrixBarcode2)symbol).SetEncodingMode(GetSymbology() == Symbology.Semacode ? DataMatrixEncoding.Text : GetDataMatrixEncoding());
          ((DataMatrixBarcode2)symbol).SetFormat(GetDataMatrixFormat());
          ((DataMatrixBarcode2)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((DataMatrixBarcode2)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((DataMatrixBarcode2)symbol).UseDmre = GetDataMatrixUseDmre();
          if(GetSymbology() == Symbology.VINDataMatrix) {
            BarcodeUtils.VinChecksumValidation(GetCode());
          }
          symbol.SetText(GetCode());
          break;
        case Symbology.Ean13:
        case Symbology.Isbn:
        case Symbology.Jan13:
        case Symbology.Ean99:
        case Symbology.Issn:
        case Symbology.Ismn:
        case Symbology.Ean13CCA:
        case Symbology.Ean13CCB:
          // All eight members share one encoder. They differ in prefix checks, in how ISBN, ISSN
          // and ISMN input is converted before SetText, and in the composite mode set at the end.
          symbol = new Ean13Barcode();
          symbol.SetInverted(GetAddChecksum());
          ((Ean13Barcode)symbol).SupplementType(GetSupplement());
          ((Ean13Barcode)symbol).CharacterGap(ToInch(GetSupplementSeparation()));
          ((Ean13Barcode)symbol).LeadingMargin(ToInch(GetSupplementTopMargin()));
          ((Ean13Barcode)symbol).Value(GetSupplementCode());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          ((Ean13Barcode)symbol).UseAlternateParity(GetAlternateParity());
          ((Ean13Barcode)symbol).Inverted(GetGs1Mode());
          // A JAN-13 or EAN-99 code whose first two characters do not match the expected prefix
          // throws BarcodeException(11000). The throw happens after the encoder is configured but
          // before it gets any text.
          if(GetSymbology() == Symbology.Jan13 && !IsJanPrefix(GetCode())) {
            throw new BarcodeException(11000);
          }
          if(GetSymbology() == Symbology.Ean99 && !IsEan99Prefix(GetCode())) {
            throw new BarcodeException(11000);
          }
          // ISBN, ISSN and ISMN codes are rewritten by the static converters. The encoder receives
          // the converted string, while the stored code keeps what the caller entered.
          if(GetSymbology() == Symbology.Isbn) {
            symbol.SetText(ConvertIsbn(GetCode()));
          } else if(GetSymbology() == Symbology.Issn) {
            symbol.SetText(ConvertIssn(GetCode()));
          } else if(GetSymbology() == Symbology.Ismn) {
            symbol.SetText(ConvertIsmn(GetCode()));
          } else {
            symbol.SetText(GetCode());
          }
          ((Ean13Barcode)symbol).ShowText(GetSupplementShowText());
          // CCA and CCB set SupplementMode to 1 and 2. Plain EAN-13 and the converted variants
          // leave the encoder's default.
          if(GetSymbology() == Symbology.Ean13CCA) {
            ((Ean13Barcode)symbol).SupplementMode = 1;
          } else if(GetSymbology() == Symbology.Ean13CCB) {
            ((Ean13Barcode)symbol).SupplementMode = 2;
          }
          isEanUpc = true;
          break;
        case Symbology.Ean8:
        case Symbology.EanVelocity:
        case Symbology.Jan8:
        case Symbology.Ean8CCA:
        case Symbology.Ean8CCB:
          // Same structure as the EAN-13 group. JAN-8 gets a prefix check and EAN Velocity is
          // converted by ConvertEanVelocity; CCA and CCB set ComponentMode to 1 and 2.
          symbol = new Ean8Barcode();
          symbol.SetInverted(GetAddChecksum());
          ((Ean8Barcode)symbol).SupplementType(GetSupplement());
          ((Ean8Barcode)symbol).CharacterGap(ToInch(GetSupplementSeparation()));
          ((Ean8Barcode)symbol).LeadingMargin(ToInch(GetSupplementTopMargin()));
          ((Ean8Barcode)symbol).Value(GetSupplementCode());
          ((Ean8Barcode)symbol).UseAlternateParity(GetAlternateParity());
          ((Ean8Barcode)symbol).Inverted(GetGs1Mode());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          if(GetSymbology() == Symbology.Jan8 && !IsJanPrefix(GetCode())) {
            throw new BarcodeException(11000);
          }
          if(GetSymbology() == Symbology.EanVelocity) {
            symbol.SetText(ConvertEanVelocity(GetCode()));
          } else {
            symbol.SetText(GetCode());
          }
          ((Ean8Barcode)symbol).ShowText(GetSupplementShowText());
          if(GetSymbology() == Symbology.Ean8CCA) {
            ((Ean8Barcode)symbol).ComponentMode = 1;
          } else if(GetSymbology() == Symbology.Ean8CCB) {
            ((Ean8Barcode)symbol).ComponentMode = 2;
          }
          isEanUpc = true;
          break;
        case Symbology.Industrial2of5:
          symbol = new TableBarcode();
          symbol.SetInverted(GetAddChecksum());
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          symbol.SetText(GetCode());
          break;
        case Symbology.Matrix2of5:
          symbol = new Code93ExtendedBarcode();
          symbol.SetInverted(GetAddChecksum());
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          symbol.SetText(GetCode());
          break;
        case Symbology.Interleaved2of5:
        case Symbology.DeutschePostLeitcode:
        case Symbology.DeutschePostIdentcode:
        case Symbology.UspsTrayLabel:
        case Symbology.UspsSackLabel:
        case Symbology.Opc:
        case Symbology.Itf14:
        case Symbology.ItalianPost25:
        case Symbology.Dun14Itf:
          // Plain Interleaved2of5 and the two USPS label types keep this base encoder. The
          // sequential ifs below replace it for the other members, and at most one of them can
          // match.
          symbol = new EanUpcBarcodeBase();
          if(GetSymbology() == Symbology.DeutschePostIdentcode) {
            symbol = new SpacedDigitBarcode();
          }
          if(GetSymbology() == Symbology.DeutschePostLeitcode) {
            symbol = new DeutschePostLeitcodeBarcode();
          }
          if(GetSymbology() == Symbology.Itf14 || GetSymbology() == Symbology.Dun14Itf) {
            symbol = new ItfBarcode();
            ((ItfBarcode)symbol).StartHmark(GetItf14StartHmark());
            ((ItfBarcode)symbol).StopHmark(GetItf14StopHmark());
          }
          if(GetSymbology() == Symbology.Opc) {
            symbol = new Interleaved2Of5Barcode();
          }
          if(GetSymbology() == Symbology.ItalianPost25) {
            symbol = new EncodedBarcode();
          }
          // USPS labels force SetInverted off, and Deutsche Post Identcode, Leitcode and ITF-14
          // force it on. The rest, including Dun14Itf and Opc, follow the add-checksum setting.
          if(GetSymbology() == Symbology.UspsSackLabel || GetSymbology() == Symbology.UspsTrayLabel) {
            symbol.SetInverted(false);
          } else if(GetSymbology() == Symbology.DeutschePostIdentcode
              || GetSymbology() == Symbology.DeutschePostLeitcode
              || GetSymbology() == Symbology.Itf14) {
            symbol.SetInverted(true);
          } else {
            symbol.SetInverted(GetAddChecksum());
          }
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          // USPS sack and tray labels are checked against cached patterns and throw
          // BarcodeException(11000) before SetText when they do not match.
          if(GetSymbology() == Symbology.UspsSackLabel && !IsMatch(GetCode(), StringTable.GetCachedString(-809500977))) {
            throw new BarcodeException(11000);
          }
          if(GetSymbology() == Symbology.UspsTrayLabel && !IsMatch(GetCode(), StringTable.GetCachedString(-809506516))) {
            throw new BarcodeException(11000);
          }
          symbol.SetText(GetCode());
          break;
        case Symbology.Msi:
          // The MSI checksum type is set after the text, the only case here that configures its
          // encoder after SetText.
          symbol = new ChecksumBarcode();
          symbol.SetInverted(GetAddChecksum());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          ((ChecksumBarcode)symbol).SetChecksum(GetMsiChecksum());
          break;
        case Symbology.Pdf417:
        case Symbology.CompactPdf417:
        case Symbology.MacroPdf417:
          // Shared PDF417 encoder. The rows, columns, compaction, error level and encoding name
          // come from the PDF417 settings for all three variants.
          symbol = new Pdf417Encoder();
          ((Pdf417Encoder)symbol).SetCompactionMode(GetPdf417CompactionType());
          ((Pdf417Encoder)symbol).SetErrorLevel(GetPdf417ErrorCorrection());
          ((Pdf417Encoder)symbol).SetRows(GetPdf417Rows());
          ((Pdf417Encoder)symbol).SetColumns(GetPdf417Columns());
          ((Pdf417Encoder)symbol).SetTruncated(GetPdf417Truncated());
          ((Pdf417Encoder)symbol).SetEncodingName(GetPdf417EncodingName());
          // Set after the user's truncation flag, so CompactPdf417 is truncated even when that
          // flag is false.
          if(GetSymbology() == Symbology.CompactPdf417) {
            ((Pdf417Encoder)symbol).SetTruncated(true);
          }
          if(GetSymbology() == Symbology.MacroPdf417) {
            ((Pdf417Encoder)symbol).SetSegmentCount(GetMacroPdf417SegmentCount());
            ((Pdf417Encoder)symbol).SetSegmentIndex(GetMacroPdf417SegmentIndex());
            ((Pdf417Encoder)symbol).SetFileId(GetMacroPdf417FileId());
          }
          ((Pdf417Encoder)symbol).SetAspectRatio(GetPdf417AspectRatio());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.MicroPdf417:
          symbol = new MicroPdf417Barcode2();
          ((MicroPdf417Barcode2)symbol).SetVersion(GetMicroPdf417Version());
          ((MicroPdf417Barcode2)symbol).SetCompactionMode(GetPdf417CompactionType());
          ((MicroPdf417Barcode2)symbol).SetSegmentCount(GetMacroPdf417SegmentCount());
          ((MicroPdf417Barcode2)symbol).SetSegmentIndex(GetMacroPdf417SegmentIndex());
          ((MicroPdf417Barcode2)symbol).SetFileId(GetMacroPdf417FileId());
          ((MicroPdf417Barcode2)symbol).SetEncodingName(GetPdf417EncodingName());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.Planet:
        case Symbology.Postnet:
          // Planet swaps in its own encoder, then both use the tall and short postal heights
          // instead of the plain bar height.
          symbol = new Modulo10Barcode();
          if(GetSymbology() == Symbology.Planet) {
            symbol = new AlternateDigitBarcode();
          }
          symbol.SetInverted(GetAddChecksum());
          ((Modulo10Barcode)symbol).SetTallBarHeight(ToInch(GetPostalTallBarHeight()));
          ((Modulo10Barcode)symbol).SetShortBarHeight(ToInch(GetPostalShortBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          break;
        case Symbology.UpcA:
        case Symbology.UpcACCA:
        case Symbology.UpcACCB:
          // UPC-A follows the EAN pattern without prefix checks. CCA and CCB set FallbackMode to 1
          // and 2.
          symbol = new BarcodeEncoderWithAddOn();
          symbol.SetInverted(GetAddChecksum());
          ((BarcodeEncoderWithAddOn)symbol).SupplementType(GetSupplement());
          ((BarcodeEncoderWithAddOn)symbol).CharacterGap(ToInch(GetSupplementSeparation()));
          ((BarcodeEncoderWithAddOn)symbol).LeadingMargin(ToInch(GetSupplementTopMargin()));
          ((BarcodeEncoderWithAddOn)symbol).Value(GetSupplementCode());
          ((BarcodeEncoderWithAddOn)symbol).UseAlternateParity(GetAlternateParity());
          ((BarcodeEncoderWithAddOn)symbol).Inverted(GetGs1Mode());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          ((BarcodeEncoderWithAddOn)symbol).ShowText(GetSupplementShowText());
          if(GetSymbology() == Symbology.UpcACCA) {
            ((BarcodeEncoderWithAddOn)symbol).FallbackMode = 1;
          } else if(GetSymbology() == Symbology.UpcACCB) {
            ((BarcodeEncoderWithAddOn)symbol).FallbackMode = 2;
          }
          isEanUpc = true;
          break;
        case Symbology.UpcE:
        case Symbology.UpcECCA:
        case Symbology.UpcECCB:
          // UPC-E adds the number-system setting through SetFormat. CCA and CCB set addOnMode to 1
          // and 2.
          symbol = new UpcEBarcode();
          symbol.SetInverted(GetAddChecksum());
          ((UpcEBarcode)symbol).SupplementType(GetSupplement());
          ((UpcEBarcode)symbol).CharacterGap(ToInch(GetSupplementSeparation()));
          ((UpcEBarcode)symbol).LeadingMargin(ToInch(GetSupplementTopMargin()));
          ((UpcEBarcode)symbol).Value(GetSupplementCode());
          ((UpcEBarcode)symbol).SetFormat(GetUpcESystem());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          ((UpcEBarcode)symbol).ShowText(GetSupplementShowText());
          ((UpcEBarcode)symbol).UseAlternateParity(GetAlternateParity());
          ((UpcEBarcode)symbol).Inverted(GetGs1Mode());
          if(GetSymbology() == Symbology.UpcECCA) {
            ((UpcEBarcode)symbol).addOnMode = 1;
          } else if(GetSymbology() == Symbology.UpcECCB) {
            ((UpcEBarcode)symbol).addOnMode = 2;
          }
          isEanUpc = true;
          break;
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
          // Every member starts as Gs1Barcode128. FedExGround96, the USPS package and PIC types,
          // VICS BOL, VICS SCAC PRO and the USPS container type replace it with their own
          // encoders.
          symbol = new Gs1Barcode128();
          if(GetSymbology() == Symbology.FedExGround96) {
            symbol = new Ean128Grouped();
          } else if(GetSymbology() == Symbology.UspsPicUccEan128
              || GetSymbology() == Symbology.UspsIntelligentMailPackageBarcode) {
            symbol = new UspsIntelligentMailPackageBarcode();
          } else if(GetSymbology() == Symbology.VicsBol) {
            symbol = new CheckedBarcode();
          } else if(GetSymbology() == Symbology.VicsScacPro) {
            symbol = new GroupedBarcode();
          } else if(GetSymbology() == Symbology.UspsIntelligentMailContainerBarcode) {
            symbol = new UspsIntelligentMailContainerBarcode();
          }
          symbol.SetInverted(GetAddChecksum());
          if(GetSymbology() == Symbology.UccEan128CCA
              || GetSymbology() == Symbology.UccEan128CCB
              || GetSymbology() == Symbology.UccEan128CCC
              || GetSymbology() == Symbology.GS1128CCA
              || GetSymbology() == Symbology.GS1128CCB
              || GetSymbology() == Symbology.GS1128CCC) {
            // Zeroes the stored bearer width through the setter, so composite GS1-128 builds get
            // no bearer bars and the zero stays for later builds and symbologies.
            SetBearerBarWidth(0d);
          }
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          // SSCC-18 is checked against a cached pattern, then the mod-10 digit of the whole code
          // is appended. The encoder receives the code plus one more digit.
          if(GetSymbology() == Symbology.Sscc18) {
            if(!IsMatch(GetCode(), StringTable.GetCachedString(-809500967))) {
              throw new BarcodeException(11000);
            }
            symbol.SetText(GetCode() + CalculateMod10CheckDigit(GetCode()).ToString());
          } else if(GetSymbology() == Symbology.Scc14
              || GetSymbology() == Symbology.Ean14
              || GetSymbology() == Symbology.Dun14Ean) {
            if(!IsMatch(GetCode(), StringTable.GetCachedString(-809501016))) {
              throw new BarcodeException(11000);
            }
            // For SCC-14, EAN-14 and DUN-14 the check digit is computed from the code without its
            // first two characters but appended to the full code. Substring(2) runs only after the
            // pattern test has passed.
            symbol.SetText(GetCode() + CalculateMod10CheckDigit(GetCode().Substring(2)).ToString());
          } else {
            symbol.SetText(GetCode());
          }
          // CCA, CCB and CCC map to EncodingLevel 1, 2 and 3. The cast assumes the encoder is
          // still a Gs1Barcode128 or derives from it.
          if(GetSymbology() == Symbology.UccEan128CCA || GetSymbology() == Symbology.GS1128CCA) {
            ((Gs1Barcode128)symbol).EncodingLevel = 1;
          } else if(GetSymbology() == Symbology.UccEan128CCB || GetSymbology() == Symbology.GS1128CCB) {
            ((Gs1Barcode128)symbol).EncodingLevel = 2;
          } else if(GetSymbology() == Symbology.UccEan128CCC || GetSymbology() == Symbology.GS1128CCC) {
            ((Gs1Barcode128)symbol).EncodingLevel = 3;
          }
          ((Gs1Barcode128)symbol).SetExtended(GetGs1Mode());
          break;
        case Symbology.UspsOneCode4CB:
        case Symbology.UspsIntelligentMail:
          // The four-state postal cases use the postal spacing, height and bar width instead of
          // bar height and module width.
          symbol = new GroupedNumericBarcode();
          ((GroupedNumericBarcode)symbol).SetFragmentGap(ToInch(GetPostalBarSpacing()));
          ((GroupedNumericBarcode)symbol).SetSymbolHeight(ToInch(GetPostalHeight()));
          ((GroupedNumericBarcode)symbol).SetFragmentWidth(ToInch(GetPostalBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.RoyalMail:
        case Symbology.RoyalTpgPostKix:
        case Symbology.SingaporePost:
          symbol = new AlphaNumericBarcode();
          ((AlphaNumericBarcode)symbol).SetFragmentGap(ToInch(GetPostalBarSpacing()));
          ((AlphaNumericBarcode)symbol).SetSymbolHeight(ToInch(GetPostalHeight()));
          ((AlphaNumericBarcode)symbol).SetFragmentWidth(ToInch(GetPostalBarWidth()));
          // KIX turns off both the guards flag and SetInverted. Royal Mail and Singapore Post use
          // the Royal Mail checksum flag and the add-checksum setting.
          if(GetSymbology() == Symbology.RoyalTpgPostKix) {
            ((AlphaNumericBarcode)symbol).SetGuardsEnabled(false);
            symbol.SetInverted(false);
          } else {
            ((AlphaNumericBarcode)symbol).SetGuardsEnabled(GetRoyalMailChecksum());
            symbol.SetInverted(GetAddChecksum());
          }
          symbol.SetText(GetCode());
          break;
        case Symbology.AustraliaPost:
          symbol = new CheckDigitBarcode();
          ((CheckDigitBarcode)symbol).SetFragmentGap(ToInch(GetPostalBarSpacing()));
          ((CheckDigitBarcode)symbol).SetSymbolHeight(ToInch(GetPostalHeight()));
          ((CheckDigitBarcode)symbol).SetFragmentWidth(ToInch(GetPostalBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.Pzn:
          symbol = new PznBarcode();
          symbol.SetInverted(GetAddChecksum());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.NumlyNumber:
          symbol = new GroupedNumberBarcode();
          ((GroupedNumberBarcode)symbol).SetExtendedMode(false);
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.QRCode:
        case Symbology.SwissQRCode:
        case Symbology.VINQRCode:
          symbol = new QrCodeBarcode();
          ((QrCodeBarcode)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((QrCodeBarcode)symbol).SetVersion(GetQrCodeVersion());
          ((QrCodeBarcode)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((QrCodeBarcode)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((QrCodeBarcode)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((QrCodeBarcode)symbol).SetEscapeEnabled(GetQrCodeProcessTilde());
          ((QrCodeBarcode)symbol).SetMask(GetQrCodeMask());
          if(GetSymbology() == Symbology.VINQRCode) {
            BarcodeUtils.VinChecksumValidation(GetCode());
          }
          symbol.SetText(GetCode());
          break;
        // FIM gets a FIM choice and bar sizes but no text, so the stored code has no effect on
        // this symbology.
        case Symbology.UspsFim:
          symbol = new FimBarcode();
          ((FimBarcode)symbol).SetFim(GetFim());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          break;
        case Symbology.UspsHorizontalBars:
          // Horizontal bars also get no text. The spacing is passed as an int without unit
          // conversion.
          symbol = new BarSpacer();
          ((BarSpacer)symbol).SetSpacing(GetHorizontalBarsSpacing());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          break;
        case Symbology.Telepen:
          symbol = new TelepenBarcode();
          symbol.SetInverted(GetAddChecksum());
          ((TelepenBarcode)symbol).SetEncoding(GetTelepenEncoding());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.Pharmacode:
          symbol = new PharmacodeBarcode();
          symbol.SetInverted(GetAddChecksum());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          ((PharmacodeBarcode)symbol).SetWideBarWidth(ToInch(GetPharmacodeWideBarWidth()));
          ((PharmacodeBarcode)symbol).SetNarrowBarWidth(ToInch(GetPharmacodeNarrowBarWidth()));
          ((PharmacodeBarcode)symbol).SetSpaceWidth(ToInch(GetPharmacodeSpaceWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.Code32:
          symbol = new Code();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          break;
        case Symbology.AztecCode:
          symbol = new AztecEncoder();
          ((AztecEncoder)symbol).SetFormat(GetAztecCodeFormat());
          ((AztecEncoder)symbol).SetErrorCorrectionPercent(GetAztecErrorCorrection());
          ((AztecEncoder)symbol).SetUserCodeword(GetAztecUserCodeword());
          ((AztecEncoder)symbol).SetModuleSize(ToInch(GetAztecModuleSize()));
          ((AztecEncoder)symbol).SetEncodingName(GetAztecEncodingName());
          ((AztecEncoder)symbol).SetFnc1Enabled(GetAztecFnc1());
          symbol.SetText(GetCode());
          break;
        case Symbology.EanUpcAddOn2:
        case Symbology.EanUpcAddOn5:
          // One encoder class serves both add-on types; the constructor receives 2 or 5 as the
          // digit count.
          symbol = new EanSupplementBarcode(GetSymbology() == Symbology.EanUpcAddOn2 ? 2 : 5);
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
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
          // All DataBar omnidirectional and truncated variants share one encoder. The CCA variants
          // set CompositeType 1, the CCB variants set 2, and the rest keep the default.
          symbol = new Rss14Barcode();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          if(GetSymbology() == Symbology.GS1DataBar14CCA
              || GetSymbology() == Symbology.GS1DataBarOmnidirectionalCCA
              || GetSymbology() == Symbology.Rss14CCA
              || GetSymbology() == Symbology.GS1DataBarTruncatedCCA
              || GetSymbology() == Symbology.GS1DataBar14TruncatedCCA
              || GetSymbology() == Symbology.Rss14TruncatedCCA) {
            ((Rss14Barcode)symbol).CompositeType = 1;
          } else if(GetSymbology() == Symbology.GS1DataBar14CCB
              || GetSymbology() == Symbology.GS1DataBarOmnidirectionalCCB
              || GetSymbology() == Symbology.Rss14CCB
              || GetSymbology() == Symbology.GS1DataBarTruncatedCCB
              || GetSymbology() == Symbology.GS1DataBar14TruncatedCCB
              || GetSymbology() == Symbology.Rss14TruncatedCCB) {
            ((Rss14Barcode)symbol).CompositeType = 2;
          }
          ((Rss14Barcode)symbol).SetCompositeLinked(GetGs1Mode());
          break;
        case Symbology.GS1DataBarStacked:
        case Symbology.GS1DataBar14Stacked:
        case Symbology.Rss14Stacked:
        case Symbology.GS1DataBarStackedCCA:
        case Symbology.GS1DataBar14StackedCCA:
        case Symbology.Rss14StackedCCA:
        case Symbology.GS1DataBarStackedCCB:
        case Symbology.GS1DataBar14StackedCCB:
        case Symbology.Rss14StackedCCB:
          // Stacked DataBar gets no bar height from the settings, unlike the other DataBar groups.
          symbol = new UpcBarcode();
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          if(GetSymbology() == Symbology.GS1DataBarStackedCCA
              || GetSymbology() == Symbology.GS1DataBar14StackedCCA
              || GetSymbology() == Symbology.Rss14StackedCCA) {
            ((UpcBarcode)symbol).CompositeType = 1;
          } else if(GetSymbology() == Symbology.GS1DataBarStackedCCB
              || GetSymbology() == Symbology.GS1DataBar14StackedCCB
              || GetSymbology() == Symbology.Rss14StackedCCB) {
            ((UpcBarcode)symbol).CompositeType = 2;
          }
          ((UpcBarcode)symbol).SetCompositeLinked(GetGs1Mode());
          break;
        case Symbology.GS1DataBarStackedOmnidirectional:
        case Symbology.GS1DataBar14StackedOmnidirectional:
        case Symbology.Rss14StackedOmnidirectional:
        case Symbology.GS1DataBarStackedOmnidirectionalCCA:
        case Symbology.GS1DataBar14StackedOmnidirectionalCCA:
        case Symbology.Rss14StackedOmnidirectionalCCA:
        case Symbology.GS1DataBarStackedOmnidirectionalCCB:
        case Symbology.GS1DataBar14StackedOmnidirectionalCCB:
        case Symbology.Rss14StackedOmnidirectionalCCB:
          symbol = new GS1DataBarStackedOmnidirectionalBarcode();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          if(GetSymbology() == Symbology.GS1DataBarStackedOmnidirectionalCCA
              || GetSymbology() == Symbology.GS1DataBar14StackedOmnidirectionalCCA
              || GetSymbology() == Symbology.Rss14StackedOmnidirectionalCCA) {
            ((GS1DataBarStackedOmnidirectionalBarcode)symbol).CompositeType = 1;
          } else if(GetSymbology() == Symbology.GS1DataBarStackedOmnidirectionalCCB
              || GetSymbology() == Symbology.GS1DataBar14StackedOmnidirectionalCCB
              || GetSymbology() == Symbology.Rss14StackedOmnidirectionalCCB) {
            ((GS1DataBarStackedOmnidirectionalBarcode)symbol).CompositeType = 2;
          }
          ((GS1DataBarStackedOmnidirectionalBarcode)symbol).SetCompositeLinked(GetGs1Mode());
          break;
        case Symbology.GS1DataBarLimited:
        case Symbology.RssLimited:
        case Symbology.GS1DataBarLimitedCCA:
        case Symbology.RssLimitedCCA:
        case Symbology.GS1DataBarLimitedCCB:
        case Symbology.RssLimitedCCB:
          symbol = new TableBarcodeEncoder();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          if(GetSymbology() == Symbology.GS1DataBarLimitedCCA || GetSymbology() == Symbology.RssLimitedCCA) {
            ((TableBarcodeEncoder)symbol).CompositeType = 1;
          } else if(GetSymbology() == Symbology.GS1DataBarLimitedCCB || GetSymbology() == Symbology.RssLimitedCCB) {
            ((TableBarcodeEncoder)symbol).CompositeType = 2;
          }
          ((TableBarcodeEncoder)symbol).SetCompositeLinked(GetGs1Mode());
          break;
        case Symbology.GS1DataBarExpanded:
        case Symbology.RssExpanded:
        case Symbology.GS1DataBarExpandedCCA:
        case Symbology.RssExpandedCCA:
        case Symbology.GS1DataBarExpandedCCB:
        case Symbology.RssExpandedCCB:
          symbol = new DataBarEncoder();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          if(GetSymbology() == Symbology.GS1DataBarExpandedCCA || GetSymbology() == Symbology.RssExpandedCCA) {
            ((DataBarEncoder)symbol).CompositeType = 1;
          } else if(GetSymbology() == Symbology.GS1DataBarExpandedCCB || GetSymbology() == Symbology.RssExpandedCCB) {
            ((DataBarEncoder)symbol).CompositeType = 2;
          }
          ((DataBarEncoder)symbol).SetCompositeLinked(GetGs1Mode());
          break;
        case Symbology.GS1DataBarExpandedStacked:
        case Symbology.RssExpandedStacked:
        case Symbology.GS1DataBarExpandedStackedCCA:
        case Symbology.RssExpandedStackedCCA:
        case Symbology.GS1DataBarExpandedStackedCCB:
        case Symbology.RssExpandedStackedCCB:
          symbol = new GS1DataBarExpandedStackedBarcode();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          ((GS1DataBarExpandedStackedBarcode)symbol).SetDataColumns(GetExpandedStackedSegments());
          if(GetSymbology() == Symbology.GS1DataBarExpandedStackedCCA || GetSymbology() == Symbology.RssExpandedStackedCCA) {
            ((GS1DataBarExpandedStackedBarcode)symbol).CompositeType = 1;
          } else if(GetSymbology() == Symbology.GS1DataBarExpandedStackedCCB || GetSymbology() == Symbology.RssExpandedStackedCCB) {
            ((GS1DataBarExpandedStackedBarcode)symbol).CompositeType = 2;
          }
          ((GS1DataBarExpandedStackedBarcode)symbol).SetCompositeLinked(GetGs1Mode());
          break;
        case Symbology.MaxiCode:
          // The MaxiCode mode enum is cast to int for the constructor. The symbol count goes to
          // SetRatio and the symbol index to SetMagnification.
          symbol = new Pdf417Barcode((int)maxiCodeMode);
          symbol.SetText(GetCode());
          ((Pdf417Barcode)symbol).SetEscapeEnabled(GetMaxiCodeProcessTilde());
          ((Pdf417Barcode)symbol).SetRatio(GetMaxiCodeSymbolCount());
          ((Pdf417Barcode)symbol).SetMagnification(GetMaxiCodeSymbolIndex());
          break;
        case Symbology.MicroQRCode:
          symbol = new MicroQrMatrixEncoder();
          ((MicroQrMatrixEncoder)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((MicroQrMatrixEncoder)symbol).SetVersion(GetMicroQrCodeVersion());
          ((MicroQrMatrixEncoder)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((MicroQrMatrixEncoder)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((MicroQrMatrixEncoder)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((MicroQrMatrixEncoder)symbol).SetEscapeEnabled(GetQrCodeProcessTilde());
          symbol.SetText(GetCode());
          break;
        case Symbology.IATA2of5:
          symbol = new Iata2of5Barcode();
          symbol.SetInverted(GetAddChecksum());
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          symbol.SetText(GetCode());
          break;
        case Symbology.KodakPatchCode:
          symbol = new SelectableModeBarcode();
          symbol.SetText(GetCode());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          break;
        case Symbology.GS1DataMatrix:
          symbol = new EncodedTextBarcode();
          ((EncodedTextBarcode)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((EncodedTextBarcode)symbol).SetFormat(GetDataMatrixFormat());
          ((EncodedTextBarcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((EncodedTextBarcode)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((EncodedTextBarcode)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((EncodedTextBarcode)symbol).SetFileId(GetDataMatrixFileId());
          ((EncodedTextBarcode)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((EncodedTextBarcode)symbol).SetEnabled(GetGs1Mode());
          ((EncodedTextBarcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.MICRE13B:
          symbol = new VariableWidthBarcode();
          // Any unparsable width, including the single empty entry produced by splitting an empty
          // string, throws inside the try. The catch then skips the whole list, so the encoder
          // keeps its own widths.
          try {
            string[] parts = micrPrimaryWidths.Split(new char[] { ',' });
            List<double> widths = new List<double>();
            for(int i = 0; i < parts.Length; i++) {
              widths.Add(ToInch(Convert.ToDouble(parts[i], CultureInfo.InvariantCulture)));
            }
            ((VariableWidthBarcode)symbol).SetPrimaryWidths(widths.ToArray());
          } catch {
          }
          try {
            string[] parts = micrSecondaryWidths.Split(new char[] { ',' });
            List<double> widths = new List<double>();
            for(int i = 0; i < parts.Length; i++) {
              widths.Add(ToInch(Convert.ToDouble(parts[i], CultureInfo.InvariantCulture)));
            }
            ((VariableWidthBarcode)symbol).SetSecondaryWidths(widths.ToArray());
          } catch {
          }
          // MICR uses its own bar height setting instead of the shared one.
          symbol.SetBarHeight(ToInch(GetMicrBarHeight()));
          symbol.SetText(GetCode());
          break;
        case Symbology.GS1QRCode:
          symbol = new FlaggedTextBarcode();
          ((FlaggedTextBarcode)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((FlaggedTextBarcode)symbol).SetVersion(GetQrCodeVersion());
          ((FlaggedTextBarcode)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((FlaggedTextBarcode)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((FlaggedTextBarcode)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((FlaggedTextBarcode)symbol).SetEnabledFlag(GetGs1Mode());
          ((FlaggedTextBarcode)symbol).SetMask(GetQrCodeMask());
          symbol.SetText(GetCode());
          break;
        case Symbology.Ppn:
        case Symbology.IFAsecurPharm:
          symbol = new PpnBarcode();
          ((PpnBarcode)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((PpnBarcode)symbol).SetFormat(GetDataMatrixFormat());
          ((PpnBarcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((PpnBarcode)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((PpnBarcode)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((PpnBarcode)symbol).SetFileId(GetDataMatrixFileId());
          ((PpnBarcode)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((PpnBarcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.DhlAwb:
          symbol = new PatternValidator();
          symbol.SetInverted(true);
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          UpdateFrameWidth();
          break;
        case Symbology.HibcLicDataMatrix:
          symbol = new GS1CompositeBarcode();
          ((GS1CompositeBarcode)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((GS1CompositeBarcode)symbol).SetFormat(GetDataMatrixFormat());
          ((GS1CompositeBarcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((GS1CompositeBarcode)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((GS1CompositeBarcode)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((GS1CompositeBarcode)symbol).SetFileId(GetDataMatrixFileId());
          ((GS1CompositeBarcode)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((GS1CompositeBarcode)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((GS1CompositeBarcode)symbol).SetGs1Mode(GetHibcExtended());
          ((GS1CompositeBarcode)symbol).SetShowHumanText(GetHibcFormatText());
          ((GS1CompositeBarcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.HibcLicQRCode:
          symbol = new ExtendedBarcode();
          ((ExtendedBarcode)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((ExtendedBarcode)symbol).SetVersion(GetQrCodeVersion());
          ((ExtendedBarcode)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((ExtendedBarcode)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((ExtendedBarcode)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((ExtendedBarcode)symbol).SetEscapeEnabled(GetDataMatrixProcessTilde());
          ((ExtendedBarcode)symbol).SetExtendedMode(GetHibcExtended());
          ((ExtendedBarcode)symbol).SetHumanReadable(GetHibcFormatText());
          ((ExtendedBarcode)symbol).SetMask(GetQrCodeMask());
          symbol.SetText(GetCode());
          break;
        case Symbology.HibcLicAztecCode:
          symbol = new HibcAztecBarcode();
          ((HibcAztecBarcode)symbol).SetFormat(GetAztecCodeFormat());
          ((HibcAztecBarcode)symbol).SetErrorCorrectionPercent(GetAztecErrorCorrection());
          ((HibcAztecBarcode)symbol).SetModuleSize(ToInch(GetAztecModuleSize()));
          ((HibcAztecBarcode)symbol).SetEncodingName(GetAztecEncodingName());
          ((HibcAztecBarcode)symbol).SetFnc1Enabled(GetAztecFnc1());
          ((HibcAztecBarcode)symbol).SetIsoFormat(GetHibcExtended());
          ((HibcAztecBarcode)symbol).SetFormatCaption(GetHibcFormatText());
          symbol.SetText(GetCode());
          break;
        case Symbology.HibcPasDataMatrix:
          symbol = new HumanReadableBarcode();
          ((HumanReadableBarcode)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((HumanReadableBarcode)symbol).SetFormat(GetDataMatrixFormat());
          ((HumanReadableBarcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((HumanReadableBarcode)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((HumanReadableBarcode)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((HumanReadableBarcode)symbol).SetFileId(GetDataMatrixFileId());
          ((HumanReadableBarcode)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((HumanReadableBarcode)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((HumanReadableBarcode)symbol).SetIncludeExtra(GetHibcExtended());
          ((HumanReadableBarcode)symbol).SetShowText3(GetHibcFormatText());
          ((HumanReadableBarcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.HibcPasQRCode:
          symbol = new HibcPasQRCodeBarcode();
          ((HibcPasQRCodeBarcode)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((HibcPasQRCodeBarcode)symbol).SetVersion(GetQrCodeVersion());
          ((HibcPasQRCodeBarcode)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((HibcPasQRCodeBarcode)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((HibcPasQRCodeBarcode)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((HibcPasQRCodeBarcode)symbol).SetEscapeEnabled(GetDataMatrixProcessTilde());
          ((HibcPasQRCodeBarcode)symbol).SetAddChecksum(GetHibcExtended());
          ((HibcPasQRCodeBarcode)symbol).SetHumanReadable(GetHibcFormatText());
          ((HibcPasQRCodeBarcode)symbol).SetMask(GetQrCodeMask());
          symbol.SetText(GetCode());
          break;
        case Symbology.HibcPasAztecCode:
          symbol = new HibcPasAztecBarcode();
          ((HibcPasAztecBarcode)symbol).SetFormat(GetAztecCodeFormat());
          ((HibcPasAztecBarcode)symbol).SetErrorCorrectionPercent(GetAztecErrorCorrection());
          ((HibcPasAztecBarcode)symbol).SetModuleSize(ToInch(GetAztecModuleSize()));
          ((HibcPasAztecBarcode)symbol).SetEncodingName(GetAztecEncodingName());
          ((HibcPasAztecBarcode)symbol).SetFnc1Enabled(GetAztecFnc1());
          ((HibcPasAztecBarcode)symbol).SetShowAddOn(GetHibcExtended());
          ((HibcPasAztecBarcode)symbol).SetEncodeText(GetHibcFormatText());
          symbol.SetText(GetCode());
          break;
        case Symbology.Isbt128DataMatrix:
          symbol = new Isbt128Barcode();
          ((Isbt128Barcode)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((Isbt128Barcode)symbol).SetFormat(GetDataMatrixFormat());
          ((Isbt128Barcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((Isbt128Barcode)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((Isbt128Barcode)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((Isbt128Barcode)symbol).SetFileId(GetDataMatrixFileId());
          ((Isbt128Barcode)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((Isbt128Barcode)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((Isbt128Barcode)symbol).SetSymbology(GetIsbt128DataStructure());
          ((Isbt128Barcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.DeutschePostResponsePlusPostMatrix:
          symbol = new LayoutDecoratedBarcode();
          ((LayoutDecoratedBarcode)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((LayoutDecoratedBarcode)symbol).SetFormat(GetDataMatrixFormat());
          ((LayoutDecoratedBarcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((LayoutDecoratedBarcode)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((LayoutDecoratedBarcode)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((LayoutDecoratedBarcode)symbol).SetFileId(GetDataMatrixFileId());
          ((LayoutDecoratedBarcode)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((LayoutDecoratedBarcode)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((LayoutDecoratedBarcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.HanXinCode:
          symbol = new HanXinCodeBarcode();
          ((HanXinCodeBarcode)symbol).SetEncoding(GetHanXinEncoding());
          ((HanXinCodeBarcode)symbol).SetVersion(GetHanXinVersion());
          ((HanXinCodeBarcode)symbol).SetErrorCorrectionLevel(GetHanXinErrorCorrectionLevel());
          ((HanXinCodeBarcode)symbol).SetModuleSize(ToInch(GetHanXinModuleSize()));
          ((HanXinCodeBarcode)symbol).SetEncodingName(GetHanXinEncodingName());
          ((HanXinCodeBarcode)symbol).SetProcessTilde(GetHanXinProcessTilde());
          symbol.SetText(GetCode());
          break;
        case Symbology.JapanPost:
          symbol = new Code19Barcode();
          ((Code19Barcode)symbol).SetFragmentGap(ToInch(GetPostalBarSpacing()));
          ((Code19Barcode)symbol).SetSymbolHeight(ToInch(GetPostalHeight()));
          ((Code19Barcode)symbol).SetFragmentWidth(ToInch(GetPostalBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.KoreaPost:
          symbol = new MsiPlessey();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.DataLogic2of5:
          symbol = new Code39Barcode();
          SetBarHeightWithBearerBars(symbol);
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          UpdateFrameWidth();
          symbol.SetText(GetCode());
          break;
        case Symbology.MailmarkCMDM:
          symbol = new DataMatrixBarcode();
          ((DataMatrixBarcode)symbol).SetFormat(GetDataMatrixFormat());
          ((DataMatrixBarcode)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((DataMatrixBarcode)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.Mailmark4StateC:
        case Symbology.Mailmark4StateL:
          symbol = new GS1DataBar14Encoder();
          ((GS1DataBar14Encoder)symbol).SetFragmentGap(ToInch(GetPostalBarSpacing()));
          ((GS1DataBar14Encoder)symbol).SetSymbolHeight(ToInch(GetPostalHeight()));
          ((GS1DataBar14Encoder)symbol).SetFragmentWidth(ToInch(GetPostalBarWidth()));
          ((GS1DataBar14Encoder)symbol).SetExtended(GetSymbology() == Symbology.Mailmark4StateL);
          symbol.SetText(GetCode());
          break;
        case Symbology.DotCode:
          symbol = new DotCodeBarcode();
          ((DotCodeBarcode)symbol).SetModuleSize(ToInch(GetDotCodeModuleSize()));
          ((DotCodeBarcode)symbol).SetProcessTilde(GetDotCodeProcessTilde());
          ((DotCodeBarcode)symbol).SetRows(GetDotCodeRows());
          ((DotCodeBarcode)symbol).SetColumns(GetDotCodeColumns());
          ((DotCodeBarcode)symbol).SetAspectRatio(GetDotCodeEncodingName());
          ((DotCodeBarcode)symbol).SetGs1Mode(GetGs1Mode());
          symbol.SetText(GetCode());
          break;
        case Symbology.GS1AztecCode:
          symbol = new GS1AztecCodeBarcode();
          ((GS1AztecCodeBarcode)symbol).SetFormat(GetAztecCodeFormat());
          ((GS1AztecCodeBarcode)symbol).SetErrorCorrectionPercent(GetAztecErrorCorrection());
          ((GS1AztecCodeBarcode)symbol).SetModuleSize(ToInch(GetAztecModuleSize()));
          ((GS1AztecCodeBarcode)symbol).SetEncodingName(GetAztecEncodingName());
          ((GS1AztecCodeBarcode)symbol).SetShowLabel(GetGs1Mode());
          symbol.SetText(GetCode());
          break;
        case Symbology.Pharmacode2D:
          symbol = new Pharmacode2DPainter();
          ((Pharmacode2DPainter)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((Pharmacode2DPainter)symbol).SetFormat(GetDataMatrixFormat());
          ((Pharmacode2DPainter)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((Pharmacode2DPainter)symbol).SetAppendTotal(GetDataMatrixSymbolCount());
          ((Pharmacode2DPainter)symbol).SetAppendIndex(GetDataMatrixSymbolIndex());
          ((Pharmacode2DPainter)symbol).SetFileId(GetDataMatrixFileId());
          ((Pharmacode2DPainter)symbol).SetEncodingName(GetDataMatrixEncodingName());
          ((Pharmacode2DPainter)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((Pharmacode2DPainter)symbol).UseDmre = GetDataMatrixUseDmre();
          ((Pharmacode2DPainter)symbol).TriggerMark = GetPharmacode2DTriggerMark();
          ((Pharmacode2DPainter)symbol).ColorFields = GetPharmacode2DColorFields();
          ((Pharmacode2DPainter)symbol).ColorIndexes[0] = GetPharmacode2DColor1();
          ((Pharmacode2DPainter)symbol).ColorIndexes[1] = GetPharmacode2DColor2();
          ((Pharmacode2DPainter)symbol).ColorIndexes[2] = GetPharmacode2DColor3();
          ((Pharmacode2DPainter)symbol).ColorIndexes[3] = GetPharmacode2DColor4();
          ((Pharmacode2DPainter)symbol).ColorIndexes[4] = GetPharmacode2DColor5();
          ((Pharmacode2DPainter)symbol).ColorIndexes[5] = GetPharmacode2DColor6();
          ((Pharmacode2DPainter)symbol).ColorIndexes[6] = GetPharmacode2DColor7();
          ((Pharmacode2DPainter)symbol).ColorIndexes[7] = GetPharmacode2DColor8();
          symbol.SetText(GetCode());
          break;
        case Symbology.ChannelCode:
          symbol = new CombinatorialPatternBarcode();
          ((CombinatorialPatternBarcode)symbol).SegmentCount = GetChannelCodeChannels();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.JABCode:
          symbol = new JabCodeBarcode();
          ((JabCodeBarcode)symbol).SetModuleSize(ToInch(GetJabCodeModuleSize()));
          ((JabCodeBarcode)symbol).SetColorCount(GetJabCodeColorCount());
          ((JabCodeBarcode)symbol).SetSymbolCount(GetJabCodeSymbolCount());
          ((JabCodeBarcode)symbol).SetSymbolEccLevels(GetJabCodeOption1());
          ((JabCodeBarcode)symbol).SetSymbolVersions(GetJabCodeOption3());
          ((JabCodeBarcode)symbol).SetSymbolPositions(GetJabCodeOption2());
          symbol.SetText(GetCode());
          break;
        case Symbology.Plessey:
          symbol = new CharsetEncoder();
          symbol.SetInverted(GetAddChecksum());
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.EPCQRCode:
          symbol = new TextBarcodeBase();
          ((TextBarcodeBase)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((TextBarcodeBase)symbol).SetVersion(GetQrCodeVersion());
          ((TextBarcodeBase)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((TextBarcodeBase)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((TextBarcodeBase)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((TextBarcodeBase)symbol).SetEscapeEnabled(GetQrCodeProcessTilde());
          ((TextBarcodeBase)symbol).SetMask(GetQrCodeMask());
          symbol.SetText(GetCode());
          break;
        case Symbology.Code49:
          symbol = new Code49Barcode();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.CodablockF:
        case Symbology.HibcLicCodablockF:
        case Symbology.HibcPasCodablockF:
          // The plain, HIBC LIC and HIBC PAS variants each get their own encoder. Only the HIBC
          // ones read the HIBC format text flag.
          if(GetSymbology() == Symbology.HibcLicCodablockF) {
            symbol = new HibcLicCodablockFBarcode();
            ((HibcLicCodablockFBarcode)symbol).SetAddChecksum(GetHibcFormatText());
          } else if(GetSymbology() == Symbology.HibcPasCodablockF) {
            symbol = new UpcABarcode();
            ((UpcABarcode)symbol).SetShowText2(GetHibcFormatText());
          } else {
            symbol = new Code128Barcode();
          }
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.Tlc39:
          symbol = new CompositeBarcode();
          ((CompositeBarcode)symbol).SetModuleWidth3(ToInch(GetTlc39ModuleWidth()));
          ((CompositeBarcode)symbol).SetBarHeight2(ToInch(GetTlc39BarHeight()));
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.TriOptic:
          symbol = new StartStopBarcode();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.DINSpecQRCode:
          symbol = new FramedBarcode();
          ((FramedBarcode)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((FramedBarcode)symbol).SetVersion(GetQrCodeVersion());
          ((FramedBarcode)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((FramedBarcode)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((FramedBarcode)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((FramedBarcode)symbol).SetEscapeEnabled(GetQrCodeProcessTilde());
          ((FramedBarcode)symbol).SetMask(GetQrCodeMask());
          symbol.SetText(GetCode());
          break;
        case Symbology.DINSpecDataMatrix:
          symbol = new GuardBarsLayout();
          ((GuardBarsLayout)symbol).SetEncodingMode(GetDataMatrixEncoding());
          ((GuardBarsLayout)symbol).SetFormat(GetDataMatrixFormat());
          ((GuardBarsLayout)symbol).SetModuleSize(ToInch(GetDataMatrixModuleSize()));
          ((GuardBarsLayout)symbol).SetExtendedMode(GetDataMatrixProcessTilde());
          ((GuardBarsLayout)symbol).UseDmre = GetDataMatrixUseDmre();
          symbol.SetText(GetCode());
          break;
        case Symbology.RectMicroQRCode:
          symbol = new RectMicroQrCodeEncoder();
          ((RectMicroQrCodeEncoder)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((RectMicroQrCodeEncoder)symbol).SetVersion(GetRectMicroQrCodeVersion());
          ((RectMicroQrCodeEncoder)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((RectMicroQrCodeEncoder)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((RectMicroQrCodeEncoder)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((RectMicroQrCodeEncoder)symbol).SetEscapeEnabled(GetQrCodeProcessTilde());
          symbol.SetText(GetCode());
          break;
        case Symbology.GS1RectMicroQRCode:
          symbol = new PageCache();
          ((PageCache)symbol).SetEncodingMode(GetQrCodeEncoding());
          ((PageCache)symbol).SetVersion(GetRectMicroQrCodeVersion());
          ((PageCache)symbol).SetErrorCorrectionLevel(GetQrCodeErrorCorrectionLevel());
          ((PageCache)symbol).SetRatio(ToInch(GetQrCodeModuleSize()));
          ((PageCache)symbol).SetEncodingName(GetQrCodeEncodingName());
          ((PageCache)symbol).SetEnabled(GetGs1Mode());
          symbol.SetText(GetCode());
          break;
        case Symbology.DAFT:
          symbol = new ValidatedBarcode();
          ((ValidatedBarcode)symbol).SetFragmentGap(ToInch(GetPostalBarSpacing()));
          ((ValidatedBarcode)symbol).SetSymbolHeight(ToInch(GetPostalHeight()));
          ((ValidatedBarcode)symbol).SetFragmentWidth(ToInch(GetPostalBarWidth()));
          symbol.SetText(GetCode());
          break;
        case Symbology.PharmacodeTwoTrack:
          symbol = new TriangularBarcode();
          symbol.SetBarHeight(ToInch(GetBarHeight()));
          symbol.SetModuleWidth(ToInch(GetBarWidth()));
          symbol.SetWideRatio(GetBarRatio());
          symbol.SetText(GetCode());
          break;
        case Symbology.Ultracode:
          symbol = new UltracodeBarcode();
          ((UltracodeBarcode)symbol).SetModuleSize(ToInch(GetUltracodeModuleSize()));
          ((UltracodeBarcode)symbol).ErrorCorrectionLevel = (int)GetUltracodeErrorCorrection() + 1;
          symbol.SetText(GetCode());
          break;
      }

      // These shared settings are applied after the switch to whatever encoder was built,
      // overriding nothing set per case. The start/stop value here is the local copy, possibly
      // switched off by the VIN case.
      symbol.SetRightAligned(GetDisplayChecksum());
      symbol.SetShowGuards(GetDisplayGuardBars());
      symbol.SetShowText(startStopForBuild);
      symbol.SetShowBorder(GetDisplayCode());
      symbol.SetAltBarHeight(ToInch(GetGuardBarHeight()));
      symbol.SetBarGap(ToInch(GetBarGap()));
      // The element list is reset right before EnsureElements, whose result becomes the layout
      // that GetLayout returns.
      symbol.ResetElements();
      SetLayout(symbol.EnsureElements());
      // Caption and properties are read only after the layout exists. An exception before this
      // point leaves the previous caption and null properties.
      codeCaption = symbol.GetCaption();
      SetProperties(symbol.GetProperties());
    } catch(Exception ex) {
      // With BlankImage the failure is replaced by an empty layout and Build returns normally.
      // With any other behavior the exception is rethrown to the caller.
      if(GetErrorBehavior() == ErrorBehavior.BlankImage) {
        SetLayout(new BarcodeLayout());
      } else {
        throw ex;
      }
    }
  }

  /// <summary>
  /// Picks one of two table sets, verifies owner and key against it, and reports the outcome
  /// through result. When the check is skipped, result is false without any lookup.
  /// </summary>
  internal void CheckLicense(bool skip, out bool result) {
    if(!skip) {
      byte[] firstTable = null;
      byte[] secondTable = null;
      byte[] thirdTable = null;

      // Falls back to two application setting keys only when no owner is present. A missing key
      // gives null, which is passed to VerifyCode as it is.
      if(licenseOwner == null || licenseOwner.Length == 0) {
        licenseOwner = ConfigurationManager.AppSettings[LookupTables.LabelSuffix];
        licenseKey = ConfigurationManager.AppSettings[LookupTables.DefaultLabel];
      }

      // Advanced symbologies, and owners containing LookupTables.LabelPrefix, use the fourth to
      // sixth tables. Everything else, including a null owner, uses the first to third.
      if(IsAdvancedSymbology()) {
        firstTable = LicenseChecker.FourthTable;
        secondTable = LicenseChecker.FifthTable;
        thirdTable = LicenseChecker.SixthTable;
      } else if(licenseOwner != null && licenseOwner.IndexOf(LookupTables.LabelPrefix) != -1) {
        firstTable = LicenseChecker.FourthTable;
        secondTable = LicenseChecker.FifthTable;
        thirdTable = LicenseChecker.SixthTable;
      } else {
        firstTable = LicenseChecker.FirstTable;
        secondTable = LicenseChecker.SecondTable;
        thirdTable = LicenseChecker.ThirdTable;
      }

      if(LicenseChecker.VerifyCode(licenseOwner, licenseKey, firstTable, secondTable, thirdTable)) {
        // && binds tighter than ||, so the test is (point, pixel or millimetre below 5) or (inch
        // below 0.2). Matching sizes are reset to points at LookupTables.ScaleFactor, and other
        // units are left alone.
        if((textFontUnit == FontUnit.Point || textFontUnit == FontUnit.Pixel || textFontUnit == FontUnit.Millimeter)
                && textFontSize < 5d
            || textFontUnit == FontUnit.Inch && textFontSize < 0.2) {
          textFontUnit = FontUnit.Point;
          textFontSize = LookupTables.ScaleFactor;
        }
        // On success the caption brush is rebuilt from textColor, and the caption text and font
        // are replaced with strings decoded from LookupTables. The caller's text and font are
        // overwritten on every such build.
        textForeground = new SolidColorBrush(textColor);
        text = Encoding.UTF8.GetString(LookupTables.EncodingTableOne);
        textFont = new FontFamily(Encoding.UTF8.GetString(LookupTables.EncodingTableTwo));
        result = true;
        return;
      }
      result = false;
      return;
    }
    // Reached only when skip is true.
    result = false;
  }

  /// <summary>
  /// Same as TryBuild; it exists only as a second name for that call.
  /// </summary>
  internal bool CanBuild() {
    return TryBuild();
  }

  /// <summary>
  /// Runs a full Build with exceptions forced on and reports whether it threw. Every side effect of
  /// Build stays, including the format pattern results, layout, caption and licence state.
  /// </summary>
  internal bool TryBuild() {
    bool succeeded = true;
    ErrorBehavior previous = GetErrorBehavior();
    try {
      SetErrorBehavior(ErrorBehavior.ThrowException);
      Build();
    } catch {
      succeeded = false;
    }
    // Restored after the catch, so the caller's error behavior comes back whether Build succeeded
    // or threw.
    SetErrorBehavior(previous);
    return succeeded;
  }

  /// <summary>
  /// Lists the symbologies that CheckLicense verifies with the fourth to sixth tables. Any
  /// symbology not named here counts as not advanced.
  /// </summary>
  internal bool IsAdvancedSymbology() {
    bool advanced = false;
    switch(GetSymbology()) {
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
        advanced = true;
        break;
    }
    return advanced;
  }
}
