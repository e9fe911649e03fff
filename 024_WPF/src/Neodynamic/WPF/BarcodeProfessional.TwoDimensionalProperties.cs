using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Text;
using System.Collections;


namespace Neodynamic.WPF
{
	public partial class BarcodeProfessional: FrameworkElement
	{
        /// <summary>
        /// Gets or sets a brush that describes the foreground color for Text property.
        /// </summary>
        [Category("Brushes")]
        [Description("Gets or sets a brush that describes the foreground color for Text property.")]
        public Brush TextForeground
        {
            // Brush is a reference type, so a null stored value passes through this cast unchanged
            // instead of throwing.
            get { return (Brush)GetValue(TextForegroundProperty); }
            // Bindings, styles, animations and XAML set TextForegroundProperty directly and skip
            // this CLR setter. Any logic added here would then run only for code that calls the
            // property. Put such logic in the property's metadata callbacks instead.
            set { SetValue(TextForegroundProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the unit of measure for the font object for Text property.
        /// </summary>
        [Category("Text")]
        [Description("Gets or sets the unit of measure for the font object for Text property.")]
        public FontUnit TextFontUnit
        {
            // GetValue returns object, and this is an unboxing cast. The stored value must be
            // exactly a FontUnit, or the read throws InvalidCastException.
            get { return (FontUnit)GetValue(TextFontUnitProperty); }
            set { SetValue(TextFontUnitProperty, value); }
        }


        /// <summary>
        /// Gets or sets the MaxiCode mode.
        /// </summary>
        [Category("Barcode - MaxiCode")]
        [DefaultValue(typeof(MaxiCodeModes), "Mode4")]
        [Description("Gets or sets the MaxiCode mode.")]
        public MaxiCodeModes MaxiCodeMode
        {
            // The DefaultValue attribute only informs designers and serializers. The value
            // actually returned before anything is set comes from the metadata registered for
            // MaxiCodeModeProperty, and the two are not tied together.
            get { return (MaxiCodeModes)GetValue(MaxiCodeModeProperty); }
            set { SetValue(MaxiCodeModeProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether tilde character should be processed when MaxiCode code is being generated.
        /// </summary>
        [DefaultValue(false)]
        [Category("Barcode - MaxiCode")]
        [Description("Gets or sets whether tilde character should be processed when MaxiCode code is being generated.")]
        public bool MaxiCodeProcessTilde
        {
            get { return (bool)GetValue(MaxiCodeProcessTildeProperty); }
            set { SetValue(MaxiCodeProcessTildeProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Symbol Index for a Structured Appended MaxiCode. Its value must be 1 up to 8 and must be less than the value in MaxiCodeSymbolCount property.
        /// </summary>
        [DefaultValue(1)]
        [Category("Barcode - MaxiCode")]
        [Description("Gets or sets the Symbol Index for a Structured Appended MaxiCode. Its value must be 1 up to 8 and must be less than the value in MaxiCodeSymbolCount property.")]
        public int MaxiCodeSymbolIndex
        {
            // This wrapper checks neither the 1 to 8 range nor the relation to
            // MaxiCodeSymbolCount. Index and count are set one at a time, so a pair such as index
            // 3 with count 3 passes through a state where only one of them has changed.
            get { return (int)GetValue(MaxiCodeSymbolIndexProperty); }
            set { SetValue(MaxiCodeSymbolIndexProperty, value); }
        }


        /// <summary>
        /// Gets or sets the number of MaxiCode symbols in a Structured Appended format. Its value must be less than or equal to 8.
        /// </summary>
        [DefaultValue(1)]
        [Category("Barcode - MaxiCode")]
        [Description("Gets or sets the number of MaxiCode symbols in a Structured Appended format. Its value must be less than or equal to 8.")]
        public int MaxiCodeSymbolCount
        {
            // An unboxing cast to int, so the stored value must be a boxed int. The attribute's 1
            // is an int literal and matches it.
            get { return (int)GetValue(MaxiCodeSymbolCountProperty); }
            set { SetValue(MaxiCodeSymbolCountProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether tilde character should be processed when Aztec Code is being generated.
        /// </summary>
        [DefaultValue(false)]
        [Category("Barcode - Aztec Code")]
        [Description("Gets or sets whether tilde character should be processed when Aztec Code is being generated.")]
        public bool AztecCodeProcessTilde
        {
            get { return (bool)GetValue(AztecCodeProcessTildeProperty); }
            set { SetValue(AztecCodeProcessTildeProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether tilde character should be processed when QR Code is being generated.
        /// </summary>
        [DefaultValue(false)]
        [Category("Barcode - QR Code")]
        [Description("Gets or sets whether tilde character should be processed when QR Code is being generated.")]
        public bool QRCodeProcessTilde
        {
            get { return (bool)GetValue(QRCodeProcessTildeProperty); }
            set { SetValue(QRCodeProcessTildeProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for DataMatrix symbology. Default it ISO-8859-1. 
        /// </summary>
        [DefaultValue("iso-8859-1")]
        [Category("Barcode - DataMatrix")]
        [Description("Gets or sets the Encoding Name (Code Page) to be used for DataMatrix symbology. Default it ISO-8859-1.")]
        public string DataMatrixByteEncodingName
        {
            // The code page is kept as a plain string, and null is stored as given. This attribute
            // spells the default in lower case, while the Han Xin default below uses upper case.
            get { return (string)GetValue(DataMatrixByteEncodingNameProperty); }
            set { SetValue(DataMatrixByteEncodingNameProperty, value); }
        }      


        /// <summary>
        /// Gets or sets the Index for a Data Matrix symbol. Its value must be 1 up to 16 and must be less than or equal to the value in DataMatrixSegmentCount property.
        /// </summary>
        [DefaultValue(1)]
        [Category("Barcode - DataMatrix")]
        [Description("Gets or sets the Index for a Data Matrix symbol. Its value must be 1 up to 16 and must be less than or equal to the value in DataMatrixSegmentCount property.")]
        public int DataMatrixSymbolIndex
        {
            // Like the MaxiCode index, this wrapper does no range check and no comparison with the
            // DataMatrix count property.
            get { return (int)GetValue(DataMatrixSymbolIndexProperty); }
            set { SetValue(DataMatrixSymbolIndexProperty, value); }
        }


        /// <summary>
        /// Gets or sets the number of Data Matrix symbols. Its value must be less than or equal to 16.
        /// </summary>
        [DefaultValue(1)]
        [Category("Barcode - DataMatrix")]
        [Description("Gets or sets the number of Data Matrix symbols. Its value must be less than or equal to 16.")]
        public int DataMatrixSymbolCount
        {
            get { return (int)GetValue(DataMatrixSymbolCountProperty); }
            set { SetValue(DataMatrixSymbolCountProperty, value); }
        }


        /// <summary>
        /// Gets or sets the File ID of the Data Matrix symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 001 and 254) and must be the same for all data segments.
        /// </summary>
        [DefaultValue("001001")]
        [Category("Barcode - DataMatrix")]
        [Description("Gets or sets the File ID of the Data Matrix symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 001 and 254) and must be the same for all data segments.")]
        public string DataMatrixFileId
        {
            // The File ID is a string of digits, not a number, so leading zeros such as the
            // default "001001" are kept.
            get { return (string)GetValue(DataMatrixFileIdProperty); }
            set { SetValue(DataMatrixFileIdProperty, value); }
        }


        /// <summary>
        /// Gets or sets the height of the MICR characters. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [DefaultValue(0.0)]
        [Category("Barcode - MICR")]
        [Description("Gets or sets the height of the MICR characters. The unit of measure must be specified to BarcodeUnit property.")]
        public double MICRCharHeight
        {
            // The attribute uses 0.0, a double literal, which matches the double unboxing cast. An
            // int 0 stored here would throw on read.
            get { return (double)GetValue(MICRCharHeightProperty); }
            set { SetValue(MICRCharHeightProperty, value); }
        }


        /// <summary>
        /// Gets or sets the widths of each MICR character specified in the Code property. It must be a comma separated list of float point numbers (in InvariantCulture) specifying the desired width of each MICR char. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [DefaultValue("")]
        [Category("Barcode - MICR")]
        [Description("Gets or sets the widths of each MICR character specified in the Code property. It must be a comma separated list of float point numbers (in InvariantCulture) specifying the desired width of each MICR char. The unit of measure must be specified to BarcodeUnit property.")]
        public string MICRCharWidths
        {
            // The list is kept as raw text, and no parsing happens in this wrapper. An empty
            // string is the attribute's default.
            get { return (string)GetValue(MICRCharWidthsProperty); }
            set { SetValue(MICRCharWidthsProperty, value); }
        }


        /// <summary>
        /// Gets or sets the gap spacing between each MICR character specified in the Code property. It must be a comma separated list of float point numbers (in InvariantCulture) specifying the desired spacing between each MICR char. The unit of measure must be specified to BarcodeUnit property IMPORTANT: Spacing is the distance between the right average edge of adjacent characters.
        /// </summary>
        [DefaultValue("")]
        [Category("Barcode - MICR")]
        [Description("Gets or sets the gap spacing between each MICR character specified in the Code property. It must be a comma separated list of float point numbers (in InvariantCulture) specifying the desired spacing between each MICR char. The unit of measure must be specified to BarcodeUnit property IMPORTANT: Spacing is the distance between the right average edge of adjacent characters.")]
        public string MICRCharSpacing
        {
            get { return (string)GetValue(MICRCharSpacingProperty); }
            set { SetValue(MICRCharSpacingProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether the recommended Bar Width Adjustment for digits 1, 2, 7 and 8 by GS1 spec is enabled. Default is False.
        /// </summary>
        [DefaultValue(false)]
        [Category("Symbology - EAN And UPC")]
        [Description("Gets or sets whether the recommended Bar Width Adjustment for digits 1, 2, 7 and 8 by GS1 spec is enabled. Default is False.")]
        public bool EanUpcAutoBWAfor1278DigitsEnabled
        {
            // A plain bool. Enabling it changes only this flag here, and no bar width is computed
            // in this part.
            get { return (bool)GetValue(EanUpcAutoBWAfor1278DigitsEnabledProperty); }
            set { SetValue(EanUpcAutoBWAfor1278DigitsEnabledProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Magnification Factor for EAN/UPC barcodes. Default is 0 (Zero/Disabled).
        /// </summary>
        [DefaultValue(0f)]
        [Category("Symbology - EAN And UPC")]
        [Description("Gets or sets the Magnification Factor for EAN/UPC barcodes. Default is 0 (Zero/Disabled).")]
        public float EanUpcMagnificationFactor
        {
            // This is the only float-typed setting in this part, and unboxing requires an exact
            // type match. A boxed double stored here, for example a metadata default written as
            // 0.0 instead of 0f, makes every read throw InvalidCastException.
            get { return (float)GetValue(EanUpcMagnificationFactorProperty); }
            set { SetValue(EanUpcMagnificationFactorProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether the ISO/IEC 15434 Protocol is used to encode the HIBC LIC or PAS Data Structures in 2D symbols.
        /// </summary>
        [DefaultValue(true)]
        [Category("Symbology - HIBC")]
        [Description("Gets or sets whether the ISO/IEC 15434 Protocol is used to encode the HIBC LIC or PAS Data Structures in 2D symbols. Default is False.")]
        public bool HibcUseIsoIec15434Encoding
        {
            // The DefaultValue attribute here is true. Serializers that honour it treat true as
            // the value not to write, so only false is persisted.
            get { return (bool)GetValue(HibcUseIsoIec15434EncodingProperty); }
            set { SetValue(HibcUseIsoIec15434EncodingProperty, value); }
        }


        /// <summary>
        /// Gets or sets the string pattern to format the Code property. The result of the format process is the one which will be encoded! Based on String.Format(). Default value is empty (Disabled).
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Gets or sets the string pattern to format the Code property. The result of the format process is the one which will be encoded! Based on String.Format(). Default value is empty (Disabled).")]
        public string CodeFormatPattern
        {
            // An empty string is the attribute's default. This wrapper stores the pattern only and
            // formats nothing.
            get { return (string)GetValue(CodeFormatPatternProperty); }
            set { SetValue(CodeFormatPatternProperty, value); }
        }


        /// <summary>
        /// Gets or sets the string pattern to format the Text property. Based on String.Format(). Default value is empty (Disabled).
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Gets or sets the string pattern to format the Text property. Based on String.Format(). Default value is empty (Disabled).")]
        public string TextFormatPattern
        {
            get { return (string)GetValue(TextFormatPatternProperty); }
            set { SetValue(TextFormatPatternProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for Han Xin Code Binary Byte Encoding mode. Default it ISO-8859-1.
        /// </summary>
        [DefaultValue("ISO-8859-1")]
        [Category("Symbology - Han Xin Code")]
        [Description("Gets or sets the Encoding Name (Code Page) to be used for Han Xin Code Binary Byte Encoding mode. Default it ISO-8859-1.")]
        public string HanXinCodeByteEncodingName
        {
            // This stores the code page by name only. Whether the name is recognised is not
            // checked when it is set.
            get { return (string)GetValue(HanXinCodeByteEncodingNameProperty); }
            set { SetValue(HanXinCodeByteEncodingNameProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Han Xin Code Encoding to use on that symbology. Default is Auto.
        /// </summary>
        [DefaultValue(typeof(HanXinCodeEncoding), "Auto")]
        [Category("Symbology - Han Xin Code")]
        [Description("Gets or sets the Han Xin Code Encoding to use on that symbology. Default is Auto.")]
        public HanXinCodeEncoding HanXinCodeEncoding
        {
            get { return (HanXinCodeEncoding)GetValue(HanXinCodeEncodingProperty); }
            set { SetValue(HanXinCodeEncodingProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Error Correction Level to apply for Han Xin Code symbology. Default is L1.
        /// </summary>
        [DefaultValue(typeof(HanXinCodeErrorCorrectionLevel), "L1")]
        [Category("Symbology - Han Xin Code")]
        [Description("Gets or sets the Error Correction Level to apply for Han Xin Code symbology. Default is L1.")]
        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
        {
            get { return (HanXinCodeErrorCorrectionLevel)GetValue(HanXinCodeErrorCorrectionLevelProperty); }
            set { SetValue(HanXinCodeErrorCorrectionLevelProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Han Xin Code Version to use on that symbology. Default is Auto.
        /// </summary>
        [DefaultValue(typeof(HanXinCodeVersion), "Auto")]
        [Category("Symbology - Han Xin Code")]
        [Description("Gets or sets the Han Xin Code Version to use on that symbology. Default is Auto.")]
        public HanXinCodeVersion HanXinCodeVersion
        {
            get { return (HanXinCodeVersion)GetValue(HanXinCodeVersionProperty); }
            set { SetValue(HanXinCodeVersionProperty, value); }
        }


        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [DefaultValue(0.0417)]
        [Category("Symbology - Han Xin Code")]
        [Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        public double HanXinCodeModuleSize
        {
            // The value is a bare number with no unit attached. 0.0417 means whatever BarcodeUnit
            // currently specifies, so changing BarcodeUnit alone changes the physical module size.
            get { return (double)GetValue(HanXinCodeModuleSizeProperty); }
            set { SetValue(HanXinCodeModuleSizeProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether tilde character should be processed when Han Xin Code is being generated. Default is False.
        /// </summary>
        [DefaultValue(false)]
        [Category("Symbology - Han Xin Code")]
        [Description("Gets or sets whether tilde character should be processed when Han Xin Code is being generated. Default is False.")]
        public bool HanXinCodeProcessTilde
        {
            get { return (bool)GetValue(HanXinCodeProcessTildeProperty); }
            set { SetValue(HanXinCodeProcessTildeProperty, value); }
        }


        /// <summary>
        /// Gets or sets the H mark type for the left side of ITF-14 barcode symbol. Default is None.
        /// </summary>
        [DefaultValue(typeof(ItfHmark), "None")]
        [Category("Symbology - ITF-14")]
        [Description("Gets or sets the H mark type for the left side of ITF-14 barcode symbol. Default is None.")]
        public ItfHmark Itf14LeftHMark
        {
            // Left and right H marks are independent properties, so either side can be set without
            // the other.
            get { return (ItfHmark)GetValue(Itf14LeftHMarkProperty); }
            set { SetValue(Itf14LeftHMarkProperty, value); }
        }


        /// <summary>
        /// Gets or sets the H mark type for the right side of ITF-14 barcode symbol. Default is None.
        /// </summary>
        [DefaultValue(typeof(ItfHmark), "None")]
        [Category("Symbology - ITF-14")]
        [Description("Gets or sets the H mark type for the right side of ITF-14 barcode symbol. Default is None.")]
        public ItfHmark Itf14RightHMark
        {
            get { return (ItfHmark)GetValue(Itf14RightHMarkProperty); }
            set { SetValue(Itf14RightHMarkProperty, value); }
        }


        /// <summary>
        /// Gets or sets what output type Barcode Professional will generate if an error occurs during barcode rendering. Default is BlankImage.
        /// </summary>
        [DefaultValue(typeof(ErrorBehavior), "BlankImage")]
        [Category("Barcode")]
        [Description("Gets or sets what output type Barcode Professional will generate if an error occurs during barcode rendering. Default is BlankImage.")]
        public ErrorBehavior ErrorBehavior
        {
            // The enum value chooses the output on a rendering error. The wrapper itself neither
            // raises nor catches anything.
            get { return (ErrorBehavior)GetValue(ErrorBehaviorProperty); }
            set { SetValue(ErrorBehaviorProperty, value); }
        }


        /// <summary>
        /// Gets a list of settings that were used to generate the selected symbology.
        /// </summary>
        [Browsable(false)]
        [Description("Gets a list of settings that were used to generate the selected symbology.")]
        public Hashtable OutputSettings
        {
            // This is not a dependency property and raises no change notification, so a binding to
            // it does not refresh when a new symbol is built. Each read goes through
            // barcodeBuilder at the time of the call. Hashtable values are typed as object, so
            // callers must cast them.
            get { return this.barcodeBuilder.OutputSettings; }
        }


        /// <summary>
        /// Gets or sets whether to strictly validate the specified GS1 Element Strings i.e. Application Identifier plus Data Field based on GS1 General Specifications rules. Default is false.
        /// </summary>
        [DefaultValue(false)]
        [Category("Symbology - GS1")]
        [Description("Gets or sets whether to strictly validate the specified GS1 Element Strings i.e. Application Identifier plus Data Field based on GS1 General Specifications rules. Default is false.")]
        public bool GS1DataStrictValidation
        {
            // A plain bool flag. No validation runs when it is set.
            get { return (bool)GetValue(GS1DataStrictValidationProperty); }
            set { SetValue(GS1DataStrictValidationProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether the MaxiCode symbol is drawn by using a Pixel Based method; otherwise, a Vector based method is used.
        /// </summary>
        [DefaultValue(true)]
        [Category("Symbology - MaxiCode")]
        [Description("Gets or sets whether the MaxiCode symbol is drawn by using a Pixel Based method; otherwise, a Vector based method is used.")]
        public bool MaxiCodeDrawPixelBasedSymbol
        {
            // The attribute's default is true, so the pixel-based path is the default unless the
            // registered metadata says otherwise.
            get { return (bool)GetValue(MaxiCodeDrawPixelBasedSymbolProperty); }
            set { SetValue(MaxiCodeDrawPixelBasedSymbolProperty, value); }
        }


        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [DefaultValue(0.0417)]
        [Category("Symbology - DotCode")]
        [Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        public double DotCodeModuleSize
        {
            // Same unit rule as the Han Xin module size: the 0.0417 is read in whatever
            // BarcodeUnit specifies.
            get { return (double)GetValue(DotCodeModuleSizeProperty); }
            set { SetValue(DotCodeModuleSizeProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether tilde character should be processed when DotCode is being generated.
        /// </summary>
        [DefaultValue(false)]
        [Category("Barcode - DotCode")]
        [Description("Gets or sets whether tilde character should be processed when DotCode is being generated.")]
        public bool DotCodeProcessTilde
        {
            get { return (bool)GetValue(DotCodeProcessTildeProperty); }
            set { SetValue(DotCodeProcessTildeProperty, value); }
        }


        /// <summary>
        /// Gets or sets the number of columns to use for DotCode symbology. Default is zero i.e. auto. 
        /// </summary>
        [DefaultValue(0)]
        [Category("Barcode - DotCode")]
        [Description("Gets or sets the number of columns to use for DotCode symbology. Default is zero i.e. auto.")]
        public int DotCodeColumns
        {
            // Columns and rows are separate properties with 0 meaning auto, so setting only one
            // leaves the other on auto.
            get { return (int)GetValue(DotCodeColumnsProperty); }
            set { SetValue(DotCodeColumnsProperty, value); }
        }


        /// <summary>
        /// Gets or sets the number of rows to use for DotCode symbology. Default is zero i.e. auto. 
        /// </summary>
        [DefaultValue(0)]
        [Category("Barcode - DotCode")]
        [Description("Gets or sets the number of rows to use for DotCode symbology. Default is zero i.e. auto.")]
        public int DotCodeRows
        {
            get { return (int)GetValue(DotCodeRowsProperty); }
            set { SetValue(DotCodeRowsProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Columns (width) to Rows (height) Aspect Ratio for DotCode symbology. Aspect Ratio must be specified as C:R where C and R are integers e.g. 3:2
        /// </summary>
        [DefaultValue("")]
        [Category("Barcode - DotCode")]
        [Description("Gets or sets the Columns (width) to Rows (height) Aspect Ratio for DotCode symbology. Aspect Ratio must be specified as C:R where C and R are integers e.g. 3:2")]
        public string DotCodeAspectRatio
        {
            // The ratio is stored as unparsed text such as "3:2". An empty string is the
            // attribute's default.
            get { return (string)GetValue(DotCodeAspectRatioProperty); }
            set { SetValue(DotCodeAspectRatioProperty, value); }
        }


        /// <summary>
        /// Gets or sets the shape of the modules that make the DotCode barcode symbol. Default is Circle.
        /// </summary>
        [DefaultValue(typeof(DotCodeModuleShape), "Circle")]
        [Category("Barcode - DotCode")]
        [Description("Gets or sets the shape of the modules that make the DotCode barcode symbol. Default is Circle.")]
        public DotCodeModuleShape DotCodeModuleShape
        {
            get { return (DotCodeModuleShape)GetValue(DotCodeModuleShapeProperty); }
            set { SetValue(DotCodeModuleShapeProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether the barcode symbol is created by automatically calculating the bars or modules sizes so it fits the available area (Width - Height) proportinaly. Default is false.
        /// </summary>
        [DefaultValue(false)]
        [Category("Barcode - Sizing")]
        [Description("Gets or sets whether the barcode symbol is created by automatically calculating the bars or modules sizes so it fits the available area (Width - Height) proportinaly. Default is false.")]
        public bool FitProportional
        {
            // A plain bool. The wrapper does not read Width or Height.
            get { return (bool)GetValue(FitProportionalProperty); }
            set { SetValue(FitProportionalProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether to consider Rectangular DataMatrix Formats when DataMatrixFormat is set to Auto. Default is false.
        /// </summary>
        [DefaultValue(false)]
        [Category("Barcode - DataMatrix")]
        [Description("Gets or sets whether to consider Rectangular DataMatrix Formats when DataMatrixFormat is set to Auto. Default is false.")]
        public bool DataMatrixIncludeRectFormatsInAutoMode
        {
            // This flag is described as applying only while DataMatrixFormat is Auto. It is stored
            // regardless of that format.
            get { return (bool)GetValue(DataMatrixIncludeRectFormatsInAutoModeProperty); }
            set { SetValue(DataMatrixIncludeRectFormatsInAutoModeProperty, value); }
        }


        /// <summary>
        /// Gets or sets whether to display the 2D-Pharmacode Trigger Mark and its location. Default is Left.
        /// </summary>
        [DefaultValue(typeof(Pharmacode2DTriggerMark), "Left")]
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets whether to display the 2D-Pharmacode Trigger Mark and its location. Default is Left.")]
        public Pharmacode2DTriggerMark Pharmacode2DTriggerMark
        {
            // The enum both switches the trigger mark on or off and picks its side, so there is no
            // separate visibility flag.
            get { return (Pharmacode2DTriggerMark)GetValue(Pharmacode2DTriggerMarkProperty); }
            set { SetValue(Pharmacode2DTriggerMarkProperty, value); }
        }


        /// <summary>
        /// Gets or sets the 2D-Pharmacode Color Fields type. Default is Standard.
        /// </summary>
        [DefaultValue(typeof(Pharmacode2DColorFields), "Standard")]
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the 2D-Pharmacode Color Fields type. Default is Standard.")]
        public Pharmacode2DColorFields Pharmacode2DColorFields
        {
            get { return (Pharmacode2DColorFields)GetValue(Pharmacode2DColorFieldsProperty); }
            set { SetValue(Pharmacode2DColorFieldsProperty, value); }
        }


        /// <summary>
        /// Gets or sets the Pharmacode 2D Color Field 1. Default is RGB 94, 156, 62.
        /// </summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 1. Default is RGB 94, 156, 62.")]
        public Color Pharmacode2DColorField1
        {
            // Color is a struct, so this unboxing cast returns a copy. Changing channels on the
            // returned value does not change the stored colour; assign a new Color through the
            // setter instead. No DefaultValue attribute is given for the three colour fields.
            get { return (Color)GetValue(Pharmacode2DColorField1Property); }
            set { SetValue(Pharmacode2DColorField1Property, value); }
        }


        /// <summary>
        /// Gets or sets the Pharmacode 2D Color Field 2. Default is RGB 184, 64, 39.
        /// </summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 2. Default is RGB 184, 64, 39.")]
        public Color Pharmacode2DColorField2
        {
            get { return (Color)GetValue(Pharmacode2DColorField2Property); }
            set { SetValue(Pharmacode2DColorField2Property, value); }
        }


        /// <summary>
        /// Gets or sets the Pharmacode 2D Color Field 3. Default is RGB 73, 122, 195.
        /// </summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 3. Default is RGB 73, 122, 195.")]
        public Color Pharmacode2DColorField3
        {
            get { return (Color)GetValue(Pharmacode2DColorField3Property); }
            set { SetValue(Pharmacode2DColorField3Property, value); }
        }
	}
}
