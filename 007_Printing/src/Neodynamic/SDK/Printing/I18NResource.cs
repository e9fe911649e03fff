/*
 * Holds the printing library's message and label texts as one string property per message. Each
 * property starts with a default text fetched from ResourceStrings2 by a numeric id whenever an
 * instance is built. Beside each property sits a public constant whose value is exactly that
 * property's name, so other code can refer to a message by a key instead of a typed literal.
 * ToJson turns the whole set into one text: a fetched prefix, the two-letter culture code, a
 * fetched suffix, and then the serializer's output for this same instance. Every property is
 * virtual and publicly settable, so a derived class or a single caller can replace any text before
 * it is serialized.
 */
using System.Text;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// The class has no state beyond its string properties. The property initializers run on every
    /// construction, before the empty constructor body, so each new instance fetches its own
    /// defaults and can then be changed independently of other instances.
    /// </summary>
    public class I18NResource
    {
        /// <summary>
        /// Left empty because the property initializers already run as part of construction. Any
        /// setup placed here would run after the defaults are assigned and would overwrite them.
        /// </summary>
        public I18NResource()
        {
        }

        /// <summary>
        /// Builds the output in one StringBuilder, so the header and the serialized body share one
        /// buffer. The instance itself is what gets written, so the result reflects the property
        /// values at the moment of the call, including any set after construction.
        /// </summary>
        public string ToJson()
        {
            // A serializer is created per call from a fresh parser. Nothing is kept between ToJson
            // calls, and two calls never share a serializer object.
            JsonSerializer serializer = new JsonSerializer(new JsonParser());
            StringBuilder sb = new StringBuilder();
            // The header is written before the body: a fetched text, then the culture code, then a
            // second fetched text. For example, with the culture set to "de", the buffer holds
            // prefix + "de" + suffix and nothing else yet. If the culture is null, C# string
            // concatenation treats it as empty, so the prefix and suffix end up side by side and
            // no exception is thrown.
            sb.Append(ResourceStrings2.GetString(1460783651) + this.CultureTwoLetterISOLanguageName + ResourceStrings2.GetString(1461125342));
            // Appends to the same buffer after the header, so moving this line above the Append
            // would put the culture header after the body. The culture property carries
            // JsonIgnore, so a serializer that honors that attribute leaves it out here, and the
            // header above is the only place it appears.
            serializer.WriteObject(this, sb);
            string result;
            // Materializes the buffer once. Because .NET strings are immutable, later changes to
            // the properties do not alter the returned text.
            result = sb.ToString();
            return result;
        }

        /// <summary>
        /// Each Key constant in this class holds the exact name of the property declared right
        /// after it, here ErrorBarcodeItemBarRatio. These are literals, not nameof expressions, so
        /// renaming a property means changing its constant too, or the key and the property name
        /// will no longer agree.
        /// </summary>
        public const string ErrorBarcodeItemBarRatioKey = "ErrorBarcodeItemBarRatio";

        /// <summary>
        /// This property carries JsonIgnore, and ToJson writes it into the header instead of the
        /// body. Unlike the message properties around it, it has no Key constant, though its
        /// default is also fetched from ResourceStrings2.
        /// </summary>
        [JsonIgnore]
        public virtual string CultureTwoLetterISOLanguageName { get; set; } = ResourceStrings2.GetString(1461130195);

        /// <summary>
        /// Replacing this text on one instance changes only that instance, for example by setting a
        /// translated text before calling ToJson. Each auto-property has its own backing field per
        /// object, so other instances keep their fetched defaults.
        /// </summary>
        public virtual string ErrorBarcodeItemBarRatio { get; set; } = ResourceStrings2.GetString(1461130200);

        public const string ErrorItemRotationAngleKey = "ErrorItemRotationAngle";

        public virtual string ErrorItemRotationAngle { get; set; } = ResourceStrings2.GetString(1461130082);

        public const string ErrorBarcodeItemPdf417SegmentIndex1Key = "ErrorBarcodeItemPdf417SegmentIndex1";

        /// <summary>
        /// Index1 and Index2 are two separate messages with separate keys and separately fetched
        /// defaults. The numeric suffix only tells them apart, so each needs its own text when
        /// overriding.
        /// </summary>
        public virtual string ErrorBarcodeItemPdf417SegmentIndex1 { get; set; } = ResourceStrings2.GetString(1460791518);

        public const string ErrorBarcodeItemPdf417SegmentIndex2Key = "ErrorBarcodeItemPdf417SegmentIndex2";

        public virtual string ErrorBarcodeItemPdf417SegmentIndex2 { get; set; } = ResourceStrings2.GetString(1460791392);

        public const string ErrorBarcodeItemPdf417SegmentCountKey = "ErrorBarcodeItemPdf417SegmentCount";

        public virtual string ErrorBarcodeItemPdf417SegmentCount { get; set; } = ResourceStrings2.GetString(1460791572);

        public const string ErrorBarcodeItemPdf417FileIdKey = "ErrorBarcodeItemPdf417FileId";

        public virtual string ErrorBarcodeItemPdf417FileId { get; set; } = ResourceStrings2.GetString(1460791896);

        public const string ErrorBarcodeItemPdf417AspectRatioKey = "ErrorBarcodeItemPdf417AspectRatio";

        public virtual string ErrorBarcodeItemPdf417AspectRatio { get; set; } = ResourceStrings2.GetString(1460791975);

        public const string ErrorBarcodeItemDataMatrixSymbolCountKey = "ErrorBarcodeItemDataMatrixSymbolCount";

        /// <summary>
        /// The DataMatrix symbol count, index and file id entries use the same pattern as the
        /// PDF417 segment group above. Each has its own constant, its own property and its own
        /// fetched id.
        /// </summary>
        public virtual string ErrorBarcodeItemDataMatrixSymbolCount { get; set; } = ResourceStrings2.GetString(1460737966);

        public const string ErrorBarcodeItemDataMatrixSymbolIndex1Key = "ErrorBarcodeItemDataMatrixSymbolIndex1";

        public virtual string ErrorBarcodeItemDataMatrixSymbolIndex1 { get; set; } = ResourceStrings2.GetString(1460737900);

        public const string ErrorBarcodeItemDataMatrixSymbolIndex2Key = "ErrorBarcodeItemDataMatrixSymbolIndex2";

        public virtual string ErrorBarcodeItemDataMatrixSymbolIndex2 { get; set; } = ResourceStrings2.GetString(1460737796);

        public const string ErrorBarcodeItemDataMatrixFileIdKey = "ErrorBarcodeItemDataMatrixFileId";

        public virtual string ErrorBarcodeItemDataMatrixFileId { get; set; } = ResourceStrings2.GetString(1460737729);

        public const string ErrorItemMaskKey = "ErrorItemMask";

        /// <summary>
        /// ErrorItemMask and ErrorItemMaskIncrement are distinct entries despite the shared prefix.
        /// Changing one text leaves the other untouched, since every property has its own storage.
        /// </summary>
        public virtual string ErrorItemMask { get; set; } = ResourceStrings2.GetString(1461130065);

        public const string ErrorItemMaskIncrementKey = "ErrorItemMaskIncrement";

        public virtual string ErrorItemMaskIncrement { get; set; } = ResourceStrings2.GetString(1461130004);

        public const string ErrorBarcodeItemEanUpcMagnificationFactorKey = "ErrorBarcodeItemEanUpcMagnificationFactor";

        public virtual string ErrorBarcodeItemEanUpcMagnificationFactor { get; set; } = ResourceStrings2.GetString(1460737625);

        public const string ErrorBarcodeItemDotCodeColumnsKey = "ErrorBarcodeItemDotCodeColumns";

        public virtual string ErrorBarcodeItemDotCodeColumns { get; set; } = ResourceStrings2.GetString(1460737513);

        public const string ErrorBarcodeItemDotCodeRowsKey = "ErrorBarcodeItemDotCodeRows";

        public virtual string ErrorBarcodeItemDotCodeRows { get; set; } = ResourceStrings2.GetString(1460737456);

        public const string ErrorBarcodeItemPrintAsResident1Key = "ErrorBarcodeItemPrintAsResident1";

        /// <summary>
        /// There are sixteen PrintAsResident entries, numbered 1 to 16, and each has its own
        /// default and key. Adding another one needs both a new constant and a new property that
        /// follow this numbering.
        /// </summary>
        public virtual string ErrorBarcodeItemPrintAsResident1 { get; set; } = ResourceStrings2.GetString(1461129921);

        public const string ErrorBarcodeItemPrintAsResident2Key = "ErrorBarcodeItemPrintAsResident2";

        public virtual string ErrorBarcodeItemPrintAsResident2 { get; set; } = ResourceStrings2.GetString(1461129860);

        public const string ErrorBarcodeItemPrintAsResident3Key = "ErrorBarcodeItemPrintAsResident3";

        public virtual string ErrorBarcodeItemPrintAsResident3 { get; set; } = ResourceStrings2.GetString(1461129821);

        public const string ErrorBarcodeItemPrintAsResident4Key = "ErrorBarcodeItemPrintAsResident4";

        public virtual string ErrorBarcodeItemPrintAsResident4 { get; set; } = ResourceStrings2.GetString(1461129714);

        public const string ErrorBarcodeItemPrintAsResident5Key = "ErrorBarcodeItemPrintAsResident5";

        public virtual string ErrorBarcodeItemPrintAsResident5 { get; set; } = ResourceStrings2.GetString(1461129611);

        public const string ErrorBarcodeItemPrintAsResident6Key = "ErrorBarcodeItemPrintAsResident6";

        public virtual string ErrorBarcodeItemPrintAsResident6 { get; set; } = ResourceStrings2.GetString(1461129504);

        public const string ErrorBarcodeItemPrintAsResident7Key = "ErrorBarcodeItemPrintAsResident7";

        public virtual string ErrorBarcodeItemPrintAsResident7 { get; set; } = ResourceStrings2.GetString(1461129497);

        public const string ErrorBarcodeItemPrintAsResident8Key = "ErrorBarcodeItemPrintAsResident8";

        public virtual string ErrorBarcodeItemPrintAsResident8 { get; set; } = ResourceStrings2.GetString(1461129439);

        public const string ErrorBarcodeItemPrintAsResident9Key = "ErrorBarcodeItemPrintAsResident9";

        public virtual string ErrorBarcodeItemPrintAsResident9 { get; set; } = ResourceStrings2.GetString(1461129365);

        public const string ErrorBarcodeItemPrintAsResident10Key = "ErrorBarcodeItemPrintAsResident10";

        public virtual string ErrorBarcodeItemPrintAsResident10 { get; set; } = ResourceStrings2.GetString(1461129305);

        public const string ErrorBarcodeItemPrintAsResident11Key = "ErrorBarcodeItemPrintAsResident11";

        public virtual string ErrorBarcodeItemPrintAsResident11 { get; set; } = ResourceStrings2.GetString(1461133286);

        public const string ErrorBarcodeItemPrintAsResident12Key = "ErrorBarcodeItemPrintAsResident12";

        public virtual string ErrorBarcodeItemPrintAsResident12 { get; set; } = ResourceStrings2.GetString(1461133266);

        public const string ErrorBarcodeItemPrintAsResident13Key = "ErrorBarcodeItemPrintAsResident13";

        public virtual string ErrorBarcodeItemPrintAsResident13 { get; set; } = ResourceStrings2.GetString(1461133194);

        public const string ErrorBarcodeItemPrintAsResident14Key = "ErrorBarcodeItemPrintAsResident14";

        public virtual string ErrorBarcodeItemPrintAsResident14 { get; set; } = ResourceStrings2.GetString(1461133135);

        public const string ErrorBarcodeItemPrintAsResident15Key = "ErrorBarcodeItemPrintAsResident15";

        public virtual string ErrorBarcodeItemPrintAsResident15 { get; set; } = ResourceStrings2.GetString(1461133086);

        public const string ErrorBarcodeItemPrintAsResident16Key = "ErrorBarcodeItemPrintAsResident16";

        public virtual string ErrorBarcodeItemPrintAsResident16 { get; set; } = ResourceStrings2.GetString(1461133018);

        public const string ErrorItemUpdateFromKey = "ErrorItemUpdateFrom";

        /// <summary>
        /// The item render messages from here on are split into separate entries for width, height
        /// and border thickness. Each is its own key and property, so overriding one does not
        /// affect the others.
        /// </summary>
        public virtual string ErrorItemUpdateFrom { get; set; } = ResourceStrings2.GetString(1461132866);

        public const string ErrorItemRenderKey = "ErrorItemRender";

        public virtual string ErrorItemRender { get; set; } = ResourceStrings2.GetString(1461132840);

        public const string ErrorItemRenderWidthKey = "ErrorItemRenderWidth";

        public virtual string ErrorItemRenderWidth { get; set; } = ResourceStrings2.GetString(1461132814);

        public const string ErrorItemRenderHeightKey = "ErrorItemRenderHeight";

        public virtual string ErrorItemRenderHeight { get; set; } = ResourceStrings2.GetString(1461132793);

        public const string ErrorItemRenderBorderThicknessKey = "ErrorItemRenderBorderThickness";

        public virtual string ErrorItemRenderBorderThickness { get; set; } = ResourceStrings2.GetString(1461132721);

        public const string ErrorBarcodeItemRenderWidthKey = "ErrorBarcodeItemRenderWidth";

        public virtual string ErrorBarcodeItemRenderWidth { get; set; } = ResourceStrings2.GetString(1461132582);

        public const string ErrorBarcodeItemRenderHeightKey = "ErrorBarcodeItemRenderHeight";

        public virtual string ErrorBarcodeItemRenderHeight { get; set; } = ResourceStrings2.GetString(1461132559);

        public const string ErrorBarcodeItemCodeEmptyKey = "ErrorBarcodeItemCodeEmpty";

        public virtual string ErrorBarcodeItemCodeEmpty { get; set; } = ResourceStrings2.GetString(1461132533);

        public const string ErrorItemFromXmlKey = "ErrorItemFromXml";

        public virtual string ErrorItemFromXml { get; set; } = ResourceStrings2.GetString(1461132452);

        public const string ErrorImageItemSourceEmptyKey = "ErrorImageItemSourceEmpty";

        public virtual string ErrorImageItemSourceEmpty { get; set; } = ResourceStrings2.GetString(1461132417);

        public const string ErrorImageSettingsJpgQualityKey = "ErrorImageSettingsJpgQuality";

        public virtual string ErrorImageSettingsJpgQuality { get; set; } = ResourceStrings2.GetString(1461132394);

        public const string ErrorImageSettingsScaleXKey = "ErrorImageSettingsScaleX";

        public virtual string ErrorImageSettingsScaleX { get; set; } = ResourceStrings2.GetString(1461132323);

        public const string ErrorImageSettingsScaleYKey = "ErrorImageSettingsScaleY";

        public virtual string ErrorImageSettingsScaleY { get; set; } = ResourceStrings2.GetString(1461132316);

        public const string ErrorItemNameKey = "ErrorItemName";

        public virtual string ErrorItemName { get; set; } = ResourceStrings2.GetString(1461132233);

        public const string ErrorItemNullKey = "ErrorItemNull";

        /// <summary>
        /// ErrorItemNull starts from a fetched default like every other text. If a caller sets it
        /// to null, ToJson still passes the instance to the serializer, and the serializer alone
        /// decides how that null is written.
        /// </summary>
        public virtual string ErrorItemNull { get; set; } = ResourceStrings2.GetString(1461132089);

        public const string ErrorConverterInvalidObjectKey = "ErrorConverterInvalidObject";

        public virtual string ErrorConverterInvalidObject { get; set; } = ResourceStrings2.GetString(1461132053);

        public const string ErrorItemStrokeThicknessKey = "ErrorItemStrokeThickness";

        public virtual string ErrorItemStrokeThickness { get; set; } = ResourceStrings2.GetString(1461132012);

        public const string ErrorItemValidationRegexKey = "ErrorItemValidationRegex";

        public virtual string ErrorItemValidationRegex { get; set; } = ResourceStrings2.GetString(1461131954);

        public const string ErrorTextItemArcOverflowKey = "ErrorTextItemArcOverflow";

        public virtual string ErrorTextItemArcOverflow { get; set; } = ResourceStrings2.GetString(1461131901);

        public const string ErrorTextItemHeightTooShortKey = "ErrorTextItemHeightTooShort";

        public virtual string ErrorTextItemHeightTooShort { get; set; } = ResourceStrings2.GetString(1461131819);

        public const string ErrorDataSourceInvalidKey = "ErrorDataSourceInvalid";

        public virtual string ErrorDataSourceInvalid { get; set; } = ResourceStrings2.GetString(1461131748);

        public const string ErrorFontSizeKey = "ErrorFontSize";

        public virtual string ErrorFontSize { get; set; } = ResourceStrings2.GetString(1461131568);

        public const string ErrorThresholdKey = "ErrorThreshold";

        public virtual string ErrorThreshold { get; set; } = ResourceStrings2.GetString(1461131459);

        public const string ErrorFontCacheKey = "ErrorFontCache";

        public virtual string ErrorFontCache { get; set; } = ResourceStrings2.GetString(1461131440);

        public const string ErrorFontSourceKey = "ErrorFontSource";

        public virtual string ErrorFontSource { get; set; } = ResourceStrings2.GetString(1461131368);

        public const string ErrorCopiesKey = "ErrorCopies";

        public virtual string ErrorCopies { get; set; } = ResourceStrings2.GetString(1461131343);

        public const string ErrorDpiKey = "ErrorDpi";

        public virtual string ErrorDpi { get; set; } = ResourceStrings2.GetString(1461131285);

        public const string ErrorThermalLabelNullKey = "ErrorThermalLabelNull";

        /// <summary>
        /// The thermal label, printer settings and print job content entries are independent of one
        /// another. Nothing in this class checks their values, so an empty or null replacement text
        /// is stored exactly as given.
        /// </summary>
        public virtual string ErrorThermalLabelNull { get; set; } = ResourceStrings2.GetString(1461127109);

        public const string ErrorSheetOfLabelsNotSupportedKey = "ErrorSheetOfLabelsNotSupported";

        public virtual string ErrorSheetOfLabelsNotSupported { get; set; } = ResourceStrings2.GetString(1461127098);

        public const string ErrorTTFMissingKey = "ErrorTTFMissing";

        public virtual string ErrorTTFMissing { get; set; } = ResourceStrings2.GetString(1461127015);

        public const string ErrorTTFBufferMissingKey = "ErrorTTFBufferMissing";

        public virtual string ErrorTTFBufferMissing { get; set; } = ResourceStrings2.GetString(1461126944);

        public const string ErrorPrinterFontNameKey = "ErrorPrinterFontName";

        public virtual string ErrorPrinterFontName { get; set; } = ResourceStrings2.GetString(1461126890);

        public const string ErrorPrinterCommandNotSupportedKey = "ErrorPrinterCommandNotSupported";

        public virtual string ErrorPrinterCommandNotSupported { get; set; } = ResourceStrings2.GetString(1461126766);

        public const string ErrorPrinterSettingsNullKey = "ErrorPrinterSettingsNull";

        public virtual string ErrorPrinterSettingsNull { get; set; } = ResourceStrings2.GetString(1461126736);

        public const string ErrorPrintJobContentNullKey = "ErrorPrintJobContentNull";

        public virtual string ErrorPrintJobContentNull { get; set; } = ResourceStrings2.GetString(1461126679);

        public const string ErrorMarginNegativeKey = "ErrorMarginNegative";

        public virtual string ErrorMarginNegative { get; set; } = ResourceStrings2.GetString(1461126649);

        public const string ErrorMarginOverflowKey = "ErrorMarginOverflow";

        public virtual string ErrorMarginOverflow { get; set; } = ResourceStrings2.GetString(1461126566);

        /// <summary>
        /// From here the names carry a VisualEditor prefix instead of Error, but the
        /// constant-and-virtual-property pattern is unchanged. Code that reads these texts by key
        /// needs no special case for them.
        /// </summary>
        public const string VisualEditorDuplexFrontSideKey = "VisualEditorDuplexFrontSide";

        public virtual string VisualEditorDuplexFrontSide { get; set; } = ResourceStrings2.GetString(1461126546);

        public const string VisualEditorDuplexBackSideKey = "VisualEditorDuplexBackSide";

        public virtual string VisualEditorDuplexBackSide { get; set; } = ResourceStrings2.GetString(1461126499);

        public const string VisualEditorDuplexFlipPageKey = "VisualEditorDuplexFlipPage";

        public virtual string VisualEditorDuplexFlipPage { get; set; } = ResourceStrings2.GetString(1461126515);

        public const string VisualEditorItemTooltipReadOnlyKey = "VisualEditorItemTooltipReadOnly";

        public virtual string VisualEditorItemTooltipReadOnly { get; set; } = ResourceStrings2.GetString(1461126472);

        public const string VisualEditorItemTooltipNotVisibleKey = "VisualEditorItemTooltipNotVisible";

        public virtual string VisualEditorItemTooltipNotVisible { get; set; } = ResourceStrings2.GetString(1461126488);

        public const string VisualEditorItemTooltipNotEditableKey = "VisualEditorItemTooltipNotEditable";

        public virtual string VisualEditorItemTooltipNotEditable { get; set; } = ResourceStrings2.GetString(1461126463);

        public const string VisualEditorItemTooltipLockedKey = "VisualEditorItemTooltipLocked";

        public virtual string VisualEditorItemTooltipLocked { get; set; } = ResourceStrings2.GetString(1460796188);

        public const string VisualEditorItemTooltipPrintAsResidentKey = "VisualEditorItemTooltipPrintAsResident";

        public virtual string VisualEditorItemTooltipPrintAsResident { get; set; } = ResourceStrings2.GetString(1461126410);

        /// <summary>
        /// The VisualEditorItemType entries hold one text per name in the key, each fetched by its
        /// own id. Adding a new one means adding both the constant and the property.
        /// </summary>
        public const string VisualEditorItemTypeTextKey = "VisualEditorItemTypeText";

        public virtual string VisualEditorItemTypeText { get; set; } = ResourceStrings2.GetString(1460788405);

        public const string VisualEditorItemTypeBarcodeKey = "VisualEditorItemTypeBarcode";

        public virtual string VisualEditorItemTypeBarcode { get; set; } = ResourceStrings2.GetString(1461126378);

        public const string VisualEditorItemTypeImageKey = "VisualEditorItemTypeImage";

        public virtual string VisualEditorItemTypeImage { get; set; } = ResourceStrings2.GetString(1461126396);

        public const string VisualEditorItemTypeLineKey = "VisualEditorItemTypeLine";

        public virtual string VisualEditorItemTypeLine { get; set; } = ResourceStrings2.GetString(1461126336);

        public const string VisualEditorItemTypeRectangleKey = "VisualEditorItemTypeRectangle";

        public virtual string VisualEditorItemTypeRectangle { get; set; } = ResourceStrings2.GetString(1461126359);

        public const string VisualEditorItemTypeEllipseKey = "VisualEditorItemTypeEllipse";

        public virtual string VisualEditorItemTypeEllipse { get; set; } = ResourceStrings2.GetString(1461126311);

        public const string VisualEditorItemTypeCircleKey = "VisualEditorItemTypeCircle";

        public virtual string VisualEditorItemTypeCircle { get; set; } = ResourceStrings2.GetString(1461126313);

        public const string VisualEditorItemTypeTableKey = "VisualEditorItemTypeTable";

        public virtual string VisualEditorItemTypeTable { get; set; } = ResourceStrings2.GetString(1461126330);

        public const string VisualEditorItemTypeLiteralKey = "VisualEditorItemTypeLiteral";

        public virtual string VisualEditorItemTypeLiteral { get; set; } = ResourceStrings2.GetString(1461126286);

        public const string VisualEditorItemTypeRFIDTagKey = "VisualEditorItemTypeRFIDTag";

        public virtual string VisualEditorItemTypeRFIDTag { get; set; } = ResourceStrings2.GetString(1461126288);

        public const string VisualEditorItemTypeRepeaterKey = "VisualEditorItemTypeRepeater";

        public virtual string VisualEditorItemTypeRepeater { get; set; } = ResourceStrings2.GetString(1461126242);

        /// <summary>
        /// The USB and printer entries that follow are paired exactly like the ones above: a
        /// constant holding the property name, then the property with its fetched default.
        /// </summary>
        public const string USBNoPrintersFoundKey = "USBNoPrintersFound";

        public virtual string USBNoPrintersFound { get; set; } = ResourceStrings2.GetString(1461126261);

        public const string USBWriteFailedKey = "USBWriteFailed";

        public virtual string USBWriteFailed { get; set; } = ResourceStrings2.GetString(1461126227);

        public const string USBOpenFailedKey = "USBOpenFailed";

        public virtual string USBOpenFailed { get; set; } = ResourceStrings2.GetString(1461126156);

        public const string PrinterIsNotUSBKey = "PrinterIsNotUSB";

        public virtual string PrinterIsNotUSB { get; set; } = ResourceStrings2.GetString(1461126080);

        public const string PrinterDriverPrintFailedKey = "PrinterDriverPrintFailed";

        public virtual string PrinterDriverPrintFailed { get; set; } = ResourceStrings2.GetString(1461126069);

        public const string PrinterParallelNotFoundKey = "PrinterParallelNotFound";

        public virtual string PrinterParallelNotFound { get; set; } = ResourceStrings2.GetString(1461125993);

        /// <summary>
        /// The BIDI entries are not named uniformly; compare BIDIWriteChannelInvalidPort with
        /// BIDIUsbReadChannelInvalidPort. Some include Usb and some do not, so a key must be copied
        /// exactly as declared rather than built from a pattern.
        /// </summary>
        public const string BIDIUsbDeviceNotSpecifiedKey = "BIDIUsbDeviceNotSpecified";

        public virtual string BIDIUsbDeviceNotSpecified { get; set; } = ResourceStrings2.GetString(1461125924);

        public const string BIDIUsbWriteChannelCouldNotOpenPortKey = "BIDIUsbWriteChannelCouldNotOpenPort";

        public virtual string BIDIUsbWriteChannelCouldNotOpenPort { get; set; } = ResourceStrings2.GetString(1461125901);

        public const string BIDIWriteChannelInvalidPortKey = "BIDIWriteChannelInvalidPort";

        public virtual string BIDIWriteChannelInvalidPort { get; set; } = ResourceStrings2.GetString(1461125833);

        public const string BIDIUsbReadChannelCouldNotOpenPortKey = "BIDIUsbReadChannelCouldNotOpenPort";

        public virtual string BIDIUsbReadChannelCouldNotOpenPort { get; set; } = ResourceStrings2.GetString(1461125780);

        public const string BIDIUsbReadChannelInvalidPortKey = "BIDIUsbReadChannelInvalidPort";

        public virtual string BIDIUsbReadChannelInvalidPort { get; set; } = ResourceStrings2.GetString(1461125715);

        public const string BIDIReadChannelErrorKey = "BIDIReadChannelError";

        /// <summary>
        /// BIDIReadChannelError and BIDIWriteChannelError have no Usb part, while the open-failure
        /// entries nearby do include it. They remain separate keys with separate defaults.
        /// </summary>
        public virtual string BIDIReadChannelError { get; set; } = ResourceStrings2.GetString(1461125649);

        public const string BIDIWriteChannelCallOpenKey = "BIDIWriteChannelCallOpen";

        public virtual string BIDIWriteChannelCallOpen { get; set; } = ResourceStrings2.GetString(1461125619);

        public const string BIDIUsbReadChannelIsClosedKey = "BIDIUsbReadChannelIsClosed";

        public virtual string BIDIUsbReadChannelIsClosed { get; set; } = ResourceStrings2.GetString(1461125549);

        public const string BIDIWriteChannelErrorKey = "BIDIWriteChannelError";

        public virtual string BIDIWriteChannelError { get; set; } = ResourceStrings2.GetString(1461125519);

        /// <summary>
        /// The serial port entries cover the not-specified, could-not-open and closed cases, each
        /// as its own key and property with its own fetched id.
        /// </summary>
        public const string BIDISerialPortNotSpecifiedKey = "BIDISerialPortNotSpecified";

        public virtual string BIDISerialPortNotSpecified { get; set; } = ResourceStrings2.GetString(1461125486);

        public const string BIDISerialCouldNotOpenPortKey = "BIDISerialCouldNotOpenPort";

        public virtual string BIDISerialCouldNotOpenPort { get; set; } = ResourceStrings2.GetString(1461125451);

        public const string BIDISerialPortIsClosedKey = "BIDISerialPortIsClosed";

        public virtual string BIDISerialPortIsClosed { get; set; } = ResourceStrings2.GetString(1461125436);

        /// <summary>
        /// This is the last entry. A new message added after it needs the same pair: a constant
        /// holding the exact property name, and a virtual property whose initializer fetches its
        /// default from ResourceStrings2.
        /// </summary>
        public const string BIDIIpPortNotSpecifiedKey = "BIDIIpPortNotSpecified";

        public virtual string BIDIIpPortNotSpecified { get; set; } = ResourceStrings2.GetString(1461125352);
    }
}
