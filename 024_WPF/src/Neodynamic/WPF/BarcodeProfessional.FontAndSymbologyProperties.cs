using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Neodynamic.WPF
{
    /// <summary>
    /// Represents a an Control that generates Barcodes
    /// </summary>
    public partial class BarcodeProfessional : FrameworkElement
    {

        /// <summary>
        /// Gets or set the bearer bars' type that must be drawn with the barcode image. Bearer bar is only available for 2 of 5, Code 128 and UCC.EAN 128 barcodes.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(BearerBarStyle), "None")]
        [Description("Gets or set the bearer bars' type that must be drawn with the barcode image. Bearer bar is only available for 2 of 5, Code 128 and UCC.EAN 128 barcodes.")]
        public BearerBarStyle BearerBarStyle
        {
            // This wrapper only forwards to the dependency property. XAML, data binding, styles
            // and animations write the value through SetValue directly and never call this setter.
            // Any check or side effect added here would therefore be skipped on those paths; it
            // belongs in the property's metadata callbacks instead.
            get { return (BearerBarStyle)base.GetValue(BearerBarStyleProperty); }
            set { base.SetValue(BearerBarStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the bearer bars' width. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0.05)]
        [Description("Gets or sets the bearer bars' width. The unit of measure must be specified to BarcodeUnit property.")]
        public double BearerBarWidth
        {
            // The unboxing cast requires the dependency property to be registered with exactly
            // this type. If the registered default were boxed as an int (0 rather than 0.0), the
            // first read would throw InvalidCastException.
            get { return (double)base.GetValue(BearerBarWidthProperty); }
            set { base.SetValue(BearerBarWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether light margin indicators must be displayed in the barcode image. Only available for EAN/UPC Symbologies.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Gets or sets whether light margin indicators must be displayed in the barcode image. Only available for EAN/UPC Symbologies.")]
        public bool DisplayLightMarginIndicator
        {
            // The DefaultValue attribute is read only by designers and serializers, which use it
            // to decide whether to persist the value or offer a reset. The value the control
            // actually starts with comes from the dependency property's registered metadata, so
            // the two have to be changed together.
            get { return (bool)base.GetValue(DisplayLightMarginIndicatorProperty); }
            set { base.SetValue(DisplayLightMarginIndicatorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Barcode - QR Code")]
        [DefaultValue(0.0417)]
        [Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        public double QRCodeModuleSize
        {
            // As with the other sizes on this control, the number is read in the unit set by
            // BarcodeUnit. The same number gives a different physical module size under a
            // different unit.
            get { return (double)base.GetValue(QRCodeModuleSizeProperty); }
            set { base.SetValue(QRCodeModuleSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the QR Code Encoding to use on that symbology.
        /// </summary>
        [Category("Barcode - QR Code")]
        [DefaultValue(typeof(QRCodeEncoding), "Auto")]
        [Description("Gets or sets the QR Code Encoding to use on that symbology.")]
        public QRCodeEncoding QRCodeEncoding
        {
            get { return (QRCodeEncoding)base.GetValue(QRCodeEncodingProperty); }
            set { base.SetValue(QRCodeEncodingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Error Correction Level to apply for QR Code symbology.
        /// </summary>
        [Category("Barcode - QR Code")]
        [DefaultValue(typeof(QRCodeErrorCorrectionLevel), "M")]
        [Description("Gets or sets the Error Correction Level to apply for QR Code symbology.")]
        public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel
        {
            get { return (QRCodeErrorCorrectionLevel)base.GetValue(QRCodeErrorCorrectionLevelProperty); }
            set { base.SetValue(QRCodeErrorCorrectionLevelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the QR Code Version to use on that symbology.
        /// </summary>
        [Category("Barcode - QR Code")]
        [DefaultValue(typeof(QRCodeVersion), "Auto")]
        [Description("Gets or sets the QR Code Version to use on that symbology.")]
        public QRCodeVersion QRCodeVersion
        {
            get { return (QRCodeVersion)base.GetValue(QRCodeVersionProperty); }
            set { base.SetValue(QRCodeVersionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the USPS FIM pattern to use on that symbology.
        /// </summary>
        [Category("Barcode - USPS FIM")]
        [DefaultValue(typeof(FIM), "A")]
        [Description("Gets or sets the USPS FIM pattern to use on that symbology.")]
        public FIM UspsFimPattern
        {
            get { return (FIM)base.GetValue(UspsFimPatternProperty); }
            set { base.SetValue(UspsFimPatternProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of horizontal bars to be drawn.
        /// </summary>
        [Category("Barcode - USPS Horizontal Bars")]
        [DefaultValue(10)]
        [Description("Gets or sets the number of horizontal bars to be drawn.")]
        public int UspsHorizontalBarsCount
        {
            // This is the number of horizontal bars to draw for the USPS Horizontal Bars
            // symbology. It has no effect on other symbologies.
            get { return (int)base.GetValue(UspsHorizontalBarsCountProperty); }
            set { base.SetValue(UspsHorizontalBarsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Telepen Encoding to use on that symbology.
        /// </summary>
        [Category("Barcode - Telepen")]
        [DefaultValue(typeof(TelepenEncoding), "Ascii")]
        [Description("Gets or sets the Telepen Encoding to use on that symbology.")]
        public TelepenEncoding TelepenEncoding
        {
            // Like the other symbology-specific settings in this class, this value matters only
            // when Telepen is the symbology in use.
            get { return (TelepenEncoding)base.GetValue(TelepenEncodingProperty); }
            set { base.SetValue(TelepenEncodingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of Pharmacode Thin Bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Barcode - Pharmacode")]
        [DefaultValue(0.0208)]
        [Description("Gets or sets the width of Pharmacode Thin Bars. The unit of measure must be specified to BarcodeUnit property.")]
        public double PharmacodeThinBarWidth
        {
            // The thin bar, thick bar and spacing widths are all read in BarcodeUnit, so they
            // scale together when that unit changes.
            get { return (double)base.GetValue(PharmacodeThinBarWidthProperty); }
            set { base.SetValue(PharmacodeThinBarWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of Pharmacode Thick Bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Barcode - Pharmacode")]
        [DefaultValue(0.0625)]
        [Description("Gets or sets the width of Pharmacode Thick Bars. The unit of measure must be specified to BarcodeUnit property.")]
        public double PharmacodeThickBarWidth
        {
            get { return (double)base.GetValue(PharmacodeThickBarWidthProperty); }
            set { base.SetValue(PharmacodeThickBarWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gap between Pharmacode bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Barcode - Pharmacode")]
        [DefaultValue(0.0417)]
        [Description("Gets or sets the gap between Pharmacode bars. The unit of measure must be specified to BarcodeUnit property.")]
        public double PharmacodeBarsSpacing
        {
            get { return (double)base.GetValue(PharmacodeBarsSpacingProperty); }
            set { base.SetValue(PharmacodeBarsSpacingProperty, value); }
        }

        /// <summary>
        /// Gets a <see cref="ImageSettings"/> object that determines how the barcode image is generated.
        /// </summary>
        [Browsable(false)]
        public ImageSettings ImageSettings
        {
            // This returns the field itself, so changes made through it alter this control's own
            // settings object. There is no setter, so the instance cannot be replaced from
            // outside.
            get { return imageSettings; }
        }

        /// <summary>
        /// Gets or sets a brush that describes the background of the barcode.
        /// </summary>
        [Category("Brushes")]
        [Description("Gets or sets a brush that describes the background of the barcode.")]
        public Brush Background
        {
            // This is read through GetValue like the other properties, so it can be set from a
            // style or a binding as well as from code.
            get { return (Brush)base.GetValue(BackgroundProperty); }
            set { base.SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the specified font.
        /// </summary>
        [Category("Text")]
        [Description("Gets or sets the name of the specified font.")]
        public FontFamily FontFamily
        {
            get { return (FontFamily)base.GetValue(FontFamilyProperty); }
            set { base.SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size. The unit of measure must be specified to FontUnit property.
        /// </summary>
        [Category("Text")]
        [TypeConverter(typeof(System.Windows.FontSizeConverter))]
        [Description("Gets or sets the font size. The unit of measure must be specified to FontUnit property.")]
        public double FontSize
        {
            // FontSizeConverter lets XAML and the property grid supply this as a string. The unit
            // in which the number is read for drawing is the one given by FontUnit.
            get { return (double)base.GetValue(FontSizeProperty); }
            set { base.SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the degree to which a font is condensed or expanded.
        /// </summary>
        [Category("Text")]
        [Description("Gets or sets the degree to which a font is condensed or expanded.")]
        public FontStretch FontStretch
        {
            get { return (FontStretch)base.GetValue(FontStretchProperty); }
            set { base.SetValue(FontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        [Category("Text")]
        [Description("Gets or sets the font style.")]
        public FontStyle FontStyle
        {
            get { return (FontStyle)base.GetValue(FontStyleProperty); }
            set { base.SetValue(FontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the weight or thickness of the specified font.
        /// </summary>
        [Category("Text")]
        [Description("Gets or sets the weight or thickness of the specified font.")]
        public FontWeight FontWeight
        {
            get { return (FontWeight)base.GetValue(FontWeightProperty); }
            set { base.SetValue(FontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets a brush that describes the foreground color.
        /// </summary>
        [Category("Brushes")]
        [Description("Gets or sets a brush that describes the foreground color.")]
        public System.Windows.Media.Brush Foreground
        {
            get { return (System.Windows.Media.Brush)base.GetValue(ForegroundProperty); }
            set { base.SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the unit of measure for the font object.
        /// </summary>
        [Category("Text")]
        [Description("Gets or sets the unit of measure for the font object.")]
        public FontUnit FontUnit
        {
            get { return (FontUnit)base.GetValue(FontUnitProperty); }
            set { base.SetValue(FontUnitProperty, value); }
        }

        /// <summary>
        /// Gets or sets the unit of measure for the barcode.
        /// </summary>
        [Category("Barcode")]
        [Description("Gets or sets the unit of measure for the barcode.")]
        public BarcodeUnit BarcodeUnit
        {
            get { return (BarcodeUnit)base.GetValue(BarcodeUnitProperty); }
            set { base.SetValue(BarcodeUnitProperty, value); }
        }

        /// <summary>
        /// Gets or sets the area that the whole barcode must fit in. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the area that the whole barcode must fit in. The unit of measure must be specified to BarcodeUnit property.")]
        public Size FitBarcodeToSize
        {
            // Width and height are read in BarcodeUnit, not in device-independent pixels. Changing
            // BarcodeUnit therefore changes the physical size this area represents.
            get { return (Size)base.GetValue(FitBarcodeToSizeProperty); }
            set { base.SetValue(FitBarcodeToSizeProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the value to encode specified in the Code property is valid based on the Barcode Symbology specified in the Symbology property.
        /// </summary>
        [Browsable(false)]
        [Description("Gets a value indicating whether the value to encode specified in the Code property is valid based on the Barcode Symbology specified in the Symbology property.")]
        public bool IsCodeValid
        {
            // This is computed afresh on every read by running HasValidCode, not stored. When it
            // is needed repeatedly, read it once and keep the result.
            get { return HasValidCode(); }
        }

        /// <summary>
        /// Gets or sets the Aztec Code module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Category("Barcode - Aztec Code")]
        [DefaultValue(0.0417)]
        [Description("Gets or sets the Aztec Code module size. The unit of measure must be specified to BarcodeUnit property.")]
        public double AztecCodeModuleSize
        {
            // The module size is read in BarcodeUnit, like QRCodeModuleSize. Keep both in the same
            // unit when switching symbologies so the output stays comparable.
            get { return (double)base.GetValue(AztecCodeModuleSizeProperty); }
            set { base.SetValue(AztecCodeModuleSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Aztec Code Format to use on that symbology.
        /// </summary>
        [Category("Barcode - Aztec Code")]
        [DefaultValue(typeof(DataMatrixFormat), "Auto")]
        [Description("Gets or sets the Aztec Code Format to use on that symbology.")]
        public AztecCodeFormat AztecCodeFormat
        {
            get { return (AztecCodeFormat)base.GetValue(AztecCodeFormatProperty); }
            set { base.SetValue(AztecCodeFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Error Correction Percentage to apply for Aztec Code symbology. Default is 23.
        /// </summary>
        [Category("Barcode - Aztec Code")]
        [DefaultValue(23)]
        [Description("Gets or sets the Error Correction Percentage to apply for Aztec Code symbology. Default is 23.")]
        public int AztecCodeErrorCorrection
        {
            get { return (int)base.GetValue(AztecCodeErrorCorrectionProperty); }
            set { base.SetValue(AztecCodeErrorCorrectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Aztec Code Rune value. It must be a value from 0 to 255 and is available for Aztec Code Compact Format only.
        /// </summary>
        [Category("Barcode - Aztec Code")]
        [DefaultValue(-1)]
        [Description("Gets or sets the Aztec Code Rune value. It must be a value from 0 to 255 and is available for Aztec Code Compact Format only.")]
        public int AztecCodeRune
        {
            // The documented range of 0 to 255 applies only to the compact format; other formats
            // do not use this value.
            get { return (int)base.GetValue(AztecCodeRuneProperty); }
            set { base.SetValue(AztecCodeRuneProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for Aztec Code symbology. Default it ISO-8859-1.
        /// </summary>
        [Category("Barcode - Aztec Code")]
        [DefaultValue("iso-8859-1")]
        [Description("Gets or sets the Encoding Name (Code Page) to be used for Aztec Code symbology. Default it ISO-8859-1.")]
        public string AztecCodeByteEncodingName
        {
            // The name is kept as plain text here. Whether it names a usable code page is not
            // decided by this property.
            get { return (string)base.GetValue(AztecCodeByteEncodingNameProperty); }
            set { base.SetValue(AztecCodeByteEncodingNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Segment Index for a Macro PDF417 symbol. Its value must be 0 (zero) up to 99998 and must be less than the value in Pdf417SegmentCount property.
        /// </summary>
        [Category("Barcode - PDF417")]
        [DefaultValue(0)]
        [Description("Gets or sets the Segment Index for a Macro PDF417 symbol. Its value must be 0 (zero) up to 99998 and must be less than the value in Pdf417SegmentCount property.")]
        public int Pdf417SegmentIndex
        {
            // The index is zero-based and must stay below Pdf417SegmentCount. For example, with a
            // count of 3 the valid indices are 0, 1 and 2. This is why the upper limit here is
            // 99998 while the count may reach 99999.
            get { return (int)base.GetValue(Pdf417SegmentIndexProperty); }
            set { base.SetValue(Pdf417SegmentIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of Macro PDF417 symbols. Its value must be less than or equal to 99999.
        /// </summary>
        [Category("Barcode - PDF417")]
        [DefaultValue(0)]
        [Description("Gets or sets the number of Macro PDF417 symbols. Its value must be less than or equal to 99999.")]
        public int Pdf417SegmentCount
        {
            // Together with Pdf417SegmentIndex and Pdf417FileId, this describes one symbol within
            // a Macro PDF417 set. Every symbol of the same set must carry the same count.
            get { return (int)base.GetValue(Pdf417SegmentCountProperty); }
            set { base.SetValue(Pdf417SegmentCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the File ID of the Macro PDF417 symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 000 and 899) and must be the same for all data segments.
        /// </summary>
        [Category("Barcode - PDF417")]
        [DefaultValue("000")]
        [Description("Gets or sets the File ID of the Macro PDF417 symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 000 and 899) and must be the same for all data segments.")]
        public string Pdf417FileId
        {
            get { return (string)base.GetValue(Pdf417FileIdProperty); }
            set { base.SetValue(Pdf417FileIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ratio of the height to the overall width of the PDF417 symbol. Its value must be 0 (zero) up to 1 (one).
        /// </summary>
        [Category("Barcode - PDF417")]
        [DefaultValue(0)]
        [Description("Gets or sets the ratio of the height to the overall width of the PDF417 symbol. Its value must be 0 (zero) up to 1 (one).")]
        public double Pdf417AspectRatio
        {
            // This is height divided by width. For example, 0.5 asks for a symbol half as tall as
            // it is wide, and 1 asks for a square outline.
            get { return (double)base.GetValue(Pdf417AspectRatioProperty); }
            set { base.SetValue(Pdf417AspectRatioProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MicroPDF417 version (a predefined combinations of numbers of columns and rows) to be generated.
        /// </summary>
        [Category("Barcode - PDF417")]
        [DefaultValue(typeof(MicroPdf417Version), "Auto")]
        [Description("Gets or sets the MicroPDF417 version (a predefined combinations of numbers of columns and rows) to be generated.")]
        public MicroPdf417Version MicroPdf417Version
        {
            get { return (MicroPdf417Version)base.GetValue(MicroPdf417VersionProperty); }
            set { base.SetValue(MicroPdf417VersionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ISBT 128 Data Structure to be generated.
        /// </summary>
        [Category("Barcode - ISBT 128")]
        [DefaultValue(typeof(Isbt128DataStructure), "DS001")]
        [Description("Gets or sets the ISBT 128 Data Structure to be generated.")]
        public Isbt128DataStructure Isbt128DataStructure
        {
            // This value matters only for ISBT 128 barcodes and selects which data structure is
            // generated.
            get { return (Isbt128DataStructure)base.GetValue(Isbt128DataStructureProperty); }
            set { base.SetValue(Isbt128DataStructureProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the Human Readable Text is formatted as specified by HIBC Standards i.e. Zeros are displayed as Slashed-Zeros and the Space character is displayed as an Underscore.
        /// </summary>
        [Category("Barcode - HIBC")]
        [DefaultValue(true)]
        [Description("Gets or sets whether the Human Readable Text is formatted as specified by HIBC Standards i.e. Zeros are displayed as Slashed-Zeros and the Space character is displayed as an Underscore.")]
        public bool HibcFormatHumanReadableText
        {
            // This formatting applies only to the displayed text. The data encoded in the bars is
            // unchanged.
            get { return (bool)base.GetValue(HibcFormatHumanReadableTextProperty); }
            set { base.SetValue(HibcFormatHumanReadableTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether quiet zones are used for drawing Text, Code and HumanReadableText properties.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Gets or sets whether quiet zones are used for drawing Text, Code and HumanReadableText properties.")]
        public bool UseQuietZoneForText
        {
            get { return (bool)base.GetValue(UseQuietZoneForTextProperty); }
            set { base.SetValue(UseQuietZoneForTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Bar Width Adjustment.
        /// </summary>
        [Category("Barcode")]
        [DefaultValue(0.0)]
        [Description("Gets or sets the Bar Width Adjustment.")]
        public double BarWidthAdjustment
        {
            get { return (double)base.GetValue(BarWidthAdjustmentProperty); }
            set { base.SetValue(BarWidthAdjustmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Human Readable Text to be displayed instead of the value to encode specified in the Code property.
        /// </summary>
        [Category("Common")]
        [Bindable(true)]
        [DefaultValue("")]
        [Description("Gets or sets the Human Readable Text to be displayed instead of the value to encode specified in the Code property.")]
        public string HumanReadableText
        {
            // This changes only what is displayed beneath the bars. The encoded value still comes
            // from the Code property, so the two can differ. Binding works because this is a
            // dependency property; the Bindable attribute is only a hint for designers.
            get { return (string)base.GetValue(HumanReadableTextProperty); }
            set { base.SetValue(HumanReadableTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for QR Code Byte Compaction mode. Default it ISO-8859-1.
        /// </summary>
        [Category("Barcode - QR Code")]
        [DefaultValue("iso-8859-1")]
        [Description("Gets or sets the Encoding Name (Code Page) to be used for QR Code Byte Compaction mode. Default it ISO-8859-1.")]
        public string QRCodeByteEncodingName
        {
            // As with AztecCodeByteEncodingName, this property only stores the name of the code
            // page. It applies to QR Code Byte Compaction mode only.
            get { return (string)base.GetValue(QRCodeByteEncodingNameProperty); }
            set { base.SetValue(QRCodeByteEncodingNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Micro QR Code Version to use on that symbology.
        /// </summary>
        [Category("Barcode - QR Code")]
        [DefaultValue(typeof(MicroQRCodeVersion), "Auto")]
        [Description("Gets or sets the Micro QR Code Version to use on that symbology.")]
        public MicroQRCodeVersion MicroQRCodeVersion
        {
            get { return (MicroQRCodeVersion)base.GetValue(MicroQRCodeVersionProperty); }
            set { base.SetValue(MicroQRCodeVersionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the checksum mode to be used on MSI symbology.
        /// </summary>
        [Category("Barcode - MSI")]
        [DefaultValue(typeof(MsiChecksum), "OneMod10")]
        [Description("Gets or sets the checksum mode to be used on MSI symbology.")]
        public MsiChecksum MsiChecksum
        {
            // This value matters only for MSI barcodes. It chooses which checksum mode is used, as
            // listed in MsiChecksum.
            get { return (MsiChecksum)base.GetValue(MsiChecksumProperty); }
            set { base.SetValue(MsiChecksumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of segments per row to be used in GS1 DataBar Expanded Stacked or RSS Expanded Stacked symbologies. It must be an even number ranging from 2 up to 22. Default is 4.
        /// </summary>
        [Category("Barcode - GS1 DataBar Expanded Stacked")]
        [DefaultValue(4)]
        [Description("Gets or sets the number of segments per row to be used in GS1 DataBar Expanded Stacked or RSS Expanded Stacked symbologies. It must be an even number ranging from 2 up to 22. Default is 4.")]
        public int SegmentsPerRow
        {
            // Only even values from 2 to 22 are allowed, which gives eleven possible settings (2,
            // 4, 6, ... 22). An odd value such as 5 falls outside that rule.
            get { return (int)base.GetValue(SegmentsPerRowProperty); }
            set { base.SetValue(SegmentsPerRowProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the specified font for Text property.
        /// </summary>
        [Description("Gets or sets the name of the specified font for Text property.")]
        [Category("Text")]
        public FontFamily TextFontFamily
        {
            // The Text* font properties form a separate set used only for the Text property.
            // Changing FontFamily, FontSize, FontStretch, FontStyle or FontWeight does not affect
            // how Text is drawn, and the reverse also holds.
            get { return (FontFamily)base.GetValue(TextFontFamilyProperty); }
            set { base.SetValue(TextFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size for Text property. The unit of measure must be specified to TextFontUnit property.
        /// </summary>
        [Description("Gets or sets the font size for Text property. The unit of measure must be specified to TextFontUnit property.")]
        [Category("Text")]
        [TypeConverter(typeof(System.Windows.FontSizeConverter))]
        public double TextFontSize
        {
            get { return (double)base.GetValue(TextFontSizeProperty); }
            set { base.SetValue(TextFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the degree to which a font for Text property is condensed or expanded.
        /// </summary>
        [Description("Gets or sets the degree to which a font for Text property is condensed or expanded.")]
        [Category("Text")]
        public FontStretch TextFontStretch
        {
            get { return (FontStretch)base.GetValue(TextFontStretchProperty); }
            set { base.SetValue(TextFontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style for Text property.
        /// </summary>
        [Description("Gets or sets the font style for Text property.")]
        [Category("Text")]
        public FontStyle TextFontStyle
        {
            get { return (FontStyle)base.GetValue(TextFontStyleProperty); }
            set { base.SetValue(TextFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the weight or thickness of the specified font for Text property.
        /// </summary>
        [Description("Gets or sets the weight or thickness of the specified font for Text property.")]
        [Category("Text")]
        public FontWeight TextFontWeight
        {
            get { return (FontWeight)base.GetValue(TextFontWeightProperty); }
            set { base.SetValue(TextFontWeightProperty, value); }
        }
    }
}
