/*
 * Backs every designer property of the barcode report item with one dictionary keyed by the
 * property's own name, which CallerMemberName supplies to Get and Set. A setter boxes its value
 * into that dictionary, turns it into text with Format, and hands the text to Store. Store applies
 * the text to the shared BarcodeGenerator2 engine through BarcodeProperties.Apply, writes it to
 * the item's CustomProperties under the same name and repaints. A getter reads only the
 * dictionary, so a property that was never set returns its type's default. Two setters also push
 * the new value straight to the engine after storing it, and FitBarsAreaToSize splits its value
 * into two stored properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Microsoft.ReportDesigner;
using Microsoft.ReportingServices.RdlObjectModel;

namespace Neodynamic.ReportingServices
{
    /// <summary>
    /// The designer's state: the barcode engine it draws with and the report item's settings.
    /// Each setting is kept in the item's CustomProperties (as the report stores it, which
    /// LoadValues reads back) and applied to the engine through BarcodeProperties, as the report
    /// server item applies it; setting one repaints the item.
    /// </summary>
    public partial class BarcodeDesigner : CustomReportItemDesigner
    {
        /// <summary>
        /// One engine per designer, created before the constructor body runs. Store, the change
        /// hooks and BuildStyleRule all act on this same instance, so each setting is applied on
        /// top of the ones applied before it rather than to a fresh engine.
        /// </summary>
        private BarcodeGenerator2 generator = new BarcodeGenerator2();
        private GraphicStyle styleRule = new GraphicStyle();
        /// <summary>
        /// Boxed property values keyed by property name, with the default case-sensitive string
        /// comparison. Get unboxes with a direct cast, so each key must only hold the type its
        /// property declares. That holds as long as each key is written only by its own property's
        /// setter, or by the literal key in FitBarsAreaToSize.
        /// </summary>
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // Shared by the blocks of LoadValues, which assigns each before reading it.
        private bool parsedBool;
        private int parsedInt;
        private double parsedDouble;
        private float parsedFloat;
        private string propertyValue;

        /// <summary>True once the saved settings were read (or a new item got its defaults).</summary>
        private bool valuesLoaded;

        /// <summary>
        /// The mark drawn at the item's corner when a value is an expression. The product's own
        /// image is not in the sources: this is a plain square.
        /// </summary>
        private Image expressionMarker;

        /// <summary>
        /// Builds the expression marker once per designer, as an 8 by 8 bitmap filled with a single
        /// colour.
        /// </summary>
        public BarcodeDesigner()
        {
            // The bitmap is not disposed here: it lives as long as the designer and is owned by
            // expressionMarker.
            Bitmap marker = new Bitmap(8, 8);
            // The Graphics is disposed when the using statement ends, before the bitmap is stored,
            // so nothing keeps drawing on the marker afterwards.
            using (Graphics graphics = Graphics.FromImage(marker))
                graphics.Clear(Color.SteelBlue);
            // Assigned only after Clear has run, so the field never holds an unpainted bitmap.
            expressionMarker = marker;
        }

        /// <summary>
        /// Looks up the value stored under the calling property's name. When the property was never
        /// set, it returns default(T): for example false for AntiAlias, 0 for Pdf417Columns and
        /// null for LicenseOwner.
        /// </summary>
        private T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            // The cast unboxes, so it needs the exact stored type; reading a key that was written
            // with another type would throw InvalidCastException.
            return values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Records the value for Get and pushes its text form through Store. Called from a setter,
        /// name is that property's name, e.g. "BarRatio". That name also becomes the custom
        /// property name saved with the report, so renaming a property changes both what is saved
        /// and what is looked up.
        /// </summary>
        private void Set(object value, [CallerMemberName] string name = null)
        {
            // The dictionary is written first, so the hooks that run after Set
            // (OnSymbologyChanged, OnAntiAliasChanged) read the new value back through the getter.
            values[name] = value;
            Store(name, Format(value));
        }

        /// <summary>
        /// Takes text rather than the typed value, so the engine and the report's custom properties
        /// receive the same string for each setting.
        /// </summary>
        private void Store(string name, string text)
        {
            // The engine gets the text before the custom property is written and before the
            // repaint, so the Invalidate below draws with the new setting already applied.
            BarcodeProperties.Apply(generator, name, text);
            // Kept under the same name the engine was given, so the saved setting and the applied
            // one stay keyed alike.
            this.CustomProperties[name] = text;
            // Requests a repaint on every Store call. FitBarsAreaToSize calls Store twice and so
            // requests two repaints.
            Invalidate();
        }

        /// <summary>
        /// Converts a boxed setting to the text that is saved and applied. Colours are handled
        /// separately; everything else relies on ToString. A bool gives "True" or "False", an enum
        /// gives its member name, and a double or float uses the current culture's formatting, e.g.
        /// 0.5 becomes "0,5" under a culture with a decimal comma.
        /// </summary>
        private static string Format(object value)
        {
            // A colour that is an expression is saved as the expression text. A fixed colour is
            // turned into text by ReportHelpers.ColorToString from its System.Drawing.Color.
            if (value is ReportExpression<ReportColor>)
            {
                ReportExpression<ReportColor> color = (ReportExpression<ReportColor>)value;
                return color.IsExpression ? color.Expression : ReportHelpers.ColorToString(color.Value.Color);
            }
            // Null, as for a string property cleared to null, is saved as an empty string rather
            // than skipped, so the custom property entry is still written.
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Sends the symbology, read back through the getter, to the engine's SetBarcodeType, in
        /// addition to the BarcodeProperties.Apply call that Set has already made with its text.
        /// </summary>
        private void OnSymbologyChanged()
        {
            generator.SetBarcodeType(Symbology);
        }

        /// <summary>
        /// Passes the AntiAlias value to the engine's SetShadow. It runs right after Set stored the
        /// value, so the getter already returns the new one.
        /// </summary>
        private void OnAntiAliasChanged()
        {
            generator.SetShadow(AntiAlias);
        }

        /// <summary>
        /// Passes the current FitProportional value to the engine's SetFitToSize. It reads the
        /// dictionary, so it reflects whatever was last set through the property.
        /// </summary>
        private void UpdateFitProportional()
        {
            generator.SetFitToSize(FitProportional);
        }

        /// <summary>The engine that LoadValues applies the item style's colours to.</summary>
        private BarcodeGenerator2 BuildStyleRule()
        {
            return generator;
        }

        /// <summary>
        /// Besides the common path, its setter calls OnAntiAliasChanged after Set, so the engine
        /// receives this value through Apply and again through SetShadow.
        /// </summary>
        public bool AntiAlias
        {
            get { return Get<bool>(); }
            set { Set(value); OnAntiAliasChanged(); }
        }

        public bool AutoSize
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Saved through Format's colour branch: the expression text when IsExpression is true,
        /// otherwise the colour converted by ReportHelpers.ColorToString.
        /// </summary>
        public ReportExpression<ReportColor> BarColor
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public bool AddChecksum
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// ReportSize values are saved as their ToString text. One that was never set reads as
        /// default(ReportSize), and nothing is written to CustomProperties until the setter runs.
        /// </summary>
        public ReportSize BarHeight
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public double BarRatio
        {
            get { return Get<double>(); }
            set { Set(value); }
        }

        public ReportSize BarWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize BottomMargin
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public CodabarStartStopChar CodabarStartChar
        {
            get { return Get<CodabarStartStopChar>(); }
            set { Set(value); }
        }

        public CodabarStartStopChar CodabarStopChar
        {
            get { return Get<CodabarStartStopChar>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A ReportExpression, saved as whatever its ToString returns.
        /// </summary>
        public ReportExpression Code
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public Code128 Code128CharSet
        {
            get { return Get<Code128>(); }
            set { Set(value); }
        }

        public Code16k Code16kMode
        {
            get { return Get<Code16k>(); }
            set { Set(value); }
        }

        public ReportExpression<TextAlignments> CodeAlign
        {
            get { return Get<ReportExpression<TextAlignments>>(); }
            set { Set(value); }
        }

        public ReportExpression<VerticalAlignments> CodeVerticalAlign
        {
            get { return Get<ReportExpression<VerticalAlignments>>(); }
            set { Set(value); }
        }

        public DataMatrixEncoding DataMatrixEncoding
        {
            get { return Get<DataMatrixEncoding>(); }
            set { Set(value); }
        }

        public DataMatrixFormat DataMatrixFormat
        {
            get { return Get<DataMatrixFormat>(); }
            set { Set(value); }
        }

        public ReportSize DataMatrixModuleSize
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public bool DataMatrixProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Like every bool here, it is saved as "True" or "False" and reads false until set.
        /// </summary>
        public bool DisplayChecksum
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool DisplayCode
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool DisplayStartStopChar
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public Supplement EanUpcSupplement
        {
            get { return Get<Supplement>(); }
            set { Set(value); }
        }

        public ReportExpression EanUpcSupplementCode
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public ReportSize EanUpcSupplementSeparation
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize EanUpcSupplementTopMargin
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public bool Extended
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool GuardBar
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ReportSize GuardBarHeight
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public BarcodeImageFormat ImageFormat
        {
            get { return Get<BarcodeImageFormat>(); }
            set { Set(value); }
        }

        /// <summary>
        /// An int saved with ToString; it reads 0 until set, since Get falls back to default(int).
        /// </summary>
        public int Pdf417Columns
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int Pdf417Rows
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public Pdf417CompactionType Pdf417CompactionType
        {
            get { return Get<Pdf417CompactionType>(); }
            set { Set(value); }
        }

        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel
        {
            get { return Get<Pdf417ErrorCorrection>(); }
            set { Set(value); }
        }

        public bool Pdf417Truncated
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ReportSize PlanetHeightShortBar
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize PlanetHeightTallBar
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize PostnetHeightShortBar
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize PostnetHeightTallBar
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize QuietZoneWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public Rotate Rotate
        {
            get { return Get<Rotate>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Apart from AntiAlias, the only setter that follows Set with a hook. OnSymbologyChanged
        /// hands the new value to SetBarcodeType, so the engine's barcode type is updated before
        /// any later property is applied.
        /// </summary>
        public Symbology Symbology
        {
            get { return Get<Symbology>(); }
            set { Set(value); OnSymbologyChanged(); }
        }

        public ReportExpression Text
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public ReportSize TopMargin
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public UpcE UpcESystem
        {
            get { return Get<UpcE>(); }
            set { Set(value); }
        }

        public BearerBarStyle BearerBarStyle
        {
            get { return Get<BearerBarStyle>(); }
            set { Set(value); }
        }

        public ReportSize BearerBarWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public bool DisplayLightMarginIndicator
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A float, so Format saves it with the current culture's decimal separator; it reads 0
        /// until set.
        /// </summary>
        public float Dpi
        {
            get { return Get<float>(); }
            set { Set(value); }
        }

        public bool Monochrome
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool Postal4StateAddStartStopChar
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ReportSize Postal4StateBarsSpacing
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize Postal4StateTrackerBarHeight
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize Postal4StateTrackerBarWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize QRCodeModuleSize
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public QRCodeEncoding QRCodeEncoding
        {
            get { return Get<QRCodeEncoding>(); }
            set { Set(value); }
        }

        public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel
        {
            get { return Get<QRCodeErrorCorrectionLevel>(); }
            set { Set(value); }
        }

        public QRCodeVersion QRCodeVersion
        {
            get { return Get<QRCodeVersion>(); }
            set { Set(value); }
        }

        public FIM UspsFimPattern
        {
            get { return Get<FIM>(); }
            set { Set(value); }
        }

        public int UspsHorizontalBarsCount
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public TelepenEncoding TelepenEncoding
        {
            get { return Get<TelepenEncoding>(); }
            set { Set(value); }
        }

        public ReportSize PharmacodeThinBarWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize PharmacodeThickBarWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize PharmacodeBarsSpacing
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public int AztecCodeErrorCorrection
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public AztecCodeFormat AztecCodeFormat
        {
            get { return Get<AztecCodeFormat>(); }
            set { Set(value); }
        }

        public ReportSize AztecCodeModuleSize
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public int AztecCodeRune
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public bool HibcFormatHumanReadableText
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public Isbt128DataStructure Isbt128DataStructure
        {
            get { return Get<Isbt128DataStructure>(); }
            set { Set(value); }
        }

        public MicroPdf417Version MicroPdf417Version
        {
            get { return Get<MicroPdf417Version>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A double, saved with current-culture formatting like the other floating-point settings.
        /// </summary>
        public double Pdf417AspectRatio
        {
            get { return Get<double>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A string property: null reads back as null from Get but is saved as empty text by
        /// Format.
        /// </summary>
        public string Pdf417FileId
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public int Pdf417SegmentCount
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int Pdf417SegmentIndex
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public bool UseQuietZoneForText
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public BarcodeAlignment BarcodeAlignment
        {
            get { return Get<BarcodeAlignment>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Unlike the other properties, its value is kept whole in the dictionary but saved as two
        /// custom properties, one for each dimension.
        /// </summary>
        public ItemSize FitBarsAreaToSize
        {
            get { return Get<ItemSize>(); }
            set
            {
                // The key is written out by hand rather than coming from CallerMemberName, so it
                // must match the property name for the getter's Get lookup to find it.
                values["FitBarsAreaToSize"] = value;
                // Each Store call applies and repaints on its own, so after this line the engine
                // briefly holds the new width with the previous height.
                Store("FitBarsAreaToSizeWidth", value.Width.ToString());
                // The height is stored last. No custom property named FitBarsAreaToSize itself is
                // ever written; only the Width and Height entries are.
                Store("FitBarsAreaToSizeHeight", value.Height.ToString());
            }
        }

        public double BarWidthAdjustment
        {
            get { return Get<double>(); }
            set { Set(value); }
        }

        public ReportExpression HumanReadableText
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public MaxiCodeModes MaxiCodeMode
        {
            get { return Get<MaxiCodeModes>(); }
            set { Set(value); }
        }

        public bool MaxiCodeProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public int MaxiCodeSymbolCount
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int MaxiCodeSymbolIndex
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public MicroQRCodeVersion MicroQRCodeVersion
        {
            get { return Get<MicroQRCodeVersion>(); }
            set { Set(value); }
        }

        public MsiChecksum MsiChecksum
        {
            get { return Get<MsiChecksum>(); }
            set { Set(value); }
        }

        public string QRCodeByteEncodingName
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public int SegmentsPerRow
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public string Pdf417ByteEncodingName
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string AztecCodeByteEncodingName
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public bool AztecCodeProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool QRCodeProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public string DataMatrixByteEncodingName
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string DataMatrixFileId
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public int DataMatrixSymbolCount
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int DataMatrixSymbolIndex
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public ReportSize MICRCharHeight
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Saved as given, without any parsing in this class; null is saved as empty text.
        /// </summary>
        public string MICRCharWidths
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string MICRCharSpacing
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Separate from Symbology: this setter has no hook, so it reaches the engine only through
        /// BarcodeProperties.Apply.
        /// </summary>
        public ReportExpression SymbologyExpression
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public bool EanUpcAutoBWAfor1278DigitsEnabled
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A float, formatted with the current culture when saved.
        /// </summary>
        public float EanUpcMagnificationFactor
        {
            get { return Get<float>(); }
            set { Set(value); }
        }

        public bool HibcUseIsoIec15434Encoding
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ReportExpression CodeFormatPattern
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public ReportExpression TextFormatPattern
        {
            get { return Get<ReportExpression>(); }
            set { Set(value); }
        }

        public bool SnapsToDevicePixels
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public string HanXinCodeByteEncodingName
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public HanXinCodeEncoding HanXinCodeEncoding
        {
            get { return Get<HanXinCodeEncoding>(); }
            set { Set(value); }
        }

        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
        {
            get { return Get<HanXinCodeErrorCorrectionLevel>(); }
            set { Set(value); }
        }

        public HanXinCodeVersion HanXinCodeVersion
        {
            get { return Get<HanXinCodeVersion>(); }
            set { Set(value); }
        }

        public ReportSize HanXinCodeModuleSize
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public bool HanXinCodeProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ItfHmark Itf14LeftHMark
        {
            get { return Get<ItfHmark>(); }
            set { Set(value); }
        }

        public ItfHmark Itf14RightHMark
        {
            get { return Get<ItfHmark>(); }
            set { Set(value); }
        }

        public string ArtBarImagePattern
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string ArtLogoImage
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public LogoPosition ArtLogoImagePosition
        {
            get { return Get<LogoPosition>(); }
            set { Set(value); }
        }

        public int ArtLogoImagePercentage
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int ArtLogoImageOpacity
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public ErrorBehavior ErrorBehavior
        {
            get { return Get<ErrorBehavior>(); }
            set { Set(value); }
        }

        public bool MaxiCodeDrawPixelBasedSymbol
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool GS1DataStrictValidation
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Goes through the plain Set path only; UpdateFitProportional is the method that passes
        /// this value to SetFitToSize.
        /// </summary>
        public bool FitProportional
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public DotCodeModuleShape DotCodeModuleShape
        {
            get { return Get<DotCodeModuleShape>(); }
            set { Set(value); }
        }

        public int DotCodeColumns
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int DotCodeRows
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public bool DotCodeProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public string DotCodeAspectRatio
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public bool DataMatrixIncludeRectFormatsInAutoMode
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public Pharmacode2DTriggerMark Pharmacode2DTriggerMark
        {
            get { return Get<Pharmacode2DTriggerMark>(); }
            set { Set(value); }
        }

        public Pharmacode2DColorFields Pharmacode2DColorFields
        {
            get { return Get<Pharmacode2DColorFields>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Each of the eight colour fields takes the same colour branch of Format as BarColor,
        /// under its own property name.
        /// </summary>
        public ReportExpression<ReportColor> Pharmacode2DColorField1
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField2
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField3
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField4
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField5
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField6
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField7
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public ReportExpression<ReportColor> Pharmacode2DColorField8
        {
            get { return Get<ReportExpression<ReportColor>>(); }
            set { Set(value); }
        }

        public int ChannelCode
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int JABCodeColors
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public ReportSize JABCodeModuleSize
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public int JABCodeSymbolCount
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public string JABCodeSymbolEccLevel
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string JABCodeSymbolPosition
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string JABCodeSymbolVersion
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public ReportSize Tlc39MicroPdf417BarWidth
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public ReportSize Tlc39MicroPdf417RowBarHeight
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public bool Code11TwoDigitsChecksum
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public RectMicroQRCodeVersion RectMicroQRCodeVersion
        {
            get { return Get<RectMicroQRCodeVersion>(); }
            set { Set(value); }
        }

        public ReportSize UltracodeModuleSize
        {
            get { return Get<ReportSize>(); }
            set { Set(value); }
        }

        public UltracodeErrorCorrection UltracodeErrorCorrection
        {
            get { return Get<UltracodeErrorCorrection>(); }
            set { Set(value); }
        }

        /// <summary>
        /// An enum, saved as its member name.
        /// </summary>
        public QRCodeMask QRCodeMask
        {
            get { return Get<QRCodeMask>(); }
            set { Set(value); }
        }

        public ArtModuleShape ArtModuleShape
        {
            get { return Get<ArtModuleShape>(); }
            set { Set(value); }
        }

        public ArtFinderShape ArtFinderShape
        {
            get { return Get<ArtFinderShape>(); }
            set { Set(value); }
        }

        public bool Pdf417ProcessTilde
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public CodeEncoding CodeEncoding
        {
            get { return Get<CodeEncoding>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Saved like any other setting: as text under its property name in CustomProperties, and
        /// passed to the engine through Apply.
        /// </summary>
        public string LicenseOwner
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Null, the value before it is set, is saved as empty text by Format.
        /// </summary>
        public string LicenseKey
        {
            get { return Get<string>(); }
            set { Set(value); }
        }
    }
}
