namespace Neodynamic.WPF
{
    #region namespaces

    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Markup;
    #endregion

    public partial class BarcodeProfessional : FrameworkElement
    {

        /// <summary>
        /// Gets or sets the Barcode Professional license owner (end-user company name).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static string LicenseOwner
        {
            get
            {
                // The value lives on BarcodeBuilder, not on this control, so every
                // BarcodeProfessional in the process reads the same owner.
                return BarcodeBuilder.LicenseOwner; 
            }

            set
            {
                // Being static, this affects all instances at once. It is hidden from the property
                // grid and not serialized by the designer, so it has to be assigned from code.
                BarcodeBuilder.LicenseOwner = value;
            }
        }


        /// <summary>
        /// Gets or sets the Barcode Professional license key provided upon the purchase.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static string LicenseKey
        {
            get
            {
                // Shared process-wide through BarcodeBuilder, like LicenseOwner.
                return BarcodeBuilder.LicenseKey;
            }

            set
            {
                // Hidden from the designer and not serialized, so the key must be set from code;
                // setting it once applies to every instance.
                BarcodeBuilder.LicenseKey = value;
            }
        }

     

        /// <summary>
        /// Gets or sets the additional text to show in the barcode image e.g. 'Product ID'. Note: This is not the value to encode.
        /// </summary> 
        [Description("Gets or sets the additional text to show in the barcode image e.g. 'Product ID'. Note: This is not the value to encode.")]
        [Category("Common")]
        [DefaultValue("")]
        [Bindable(true)]
        public string Text
        {
            get
            {
                // Caption only: this string is drawn with the barcode but is not encoded. The
                // encoded data is Code, and the two are placed by TextAlignment and CodeAlignment
                // respectively.
                return (string)GetValue(TextProperty);
            }

            set
            {
                SetValue(TextProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets whether AntiAlias effect must be applied to the barcode.
        /// </summary>
        [Description("Gets or sets whether AntiAlias effect must be applied to the barcode.")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool AntiAlias
        {
            get
            {
                return (bool)GetValue(AntiAliasProperty);
            }

            set
            {
                SetValue(AntiAliasProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the bars' color of the barcode.
        /// </summary>
        [Description("Gets or sets the bars' color of the barcode.")]
        [Category("Brushes")]
        [DefaultValue(typeof(Color), "Black")]
        public Color BarColor
        {
            get
            {
                // Color is a struct, so this returns a copy. To change the bar colour, assign a
                // whole new Color.
                return (Color)GetValue(BarColorProperty);
            }

            set
            {
                SetValue(BarColorProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the bars' height of the barcode. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the bars' height of the barcode. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode")]
        [DefaultValue(0.4)]
        public double BarHeight
        {
            get
            {
                return (double)GetValue(BarHeightProperty);
            }

            set
            {
                // Given in BarcodeUnit units; the number alone carries no unit.
                SetValue(BarHeightProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the narrow bars' width of the barcode. In barcode terminology this is X value. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the narrow bars' width of the barcode. In barcode terminology this is X value. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode")]
        [DefaultValue(0.0104)]
        public double BarWidth
        {
            get
            {
                return (double)GetValue(BarWidthProperty);
            }

            set
            {
                // This is the narrow bar (X) that BarRatio scales to get the wide bar, so changing
                // it also changes every wide bar.
                SetValue(BarWidthProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the wide bars' width compared to the narrow bars' width. In barcode terminology this is N value.
        /// </summary>
        [Description("Gets or sets the wide bars' width compared to the narrow bars' width. In barcode terminology this is N value.")]
        [Category("Barcode")]
        [DefaultValue(2)]
        public double BarRatio
        {
            get
            {
                // (double)GetValue unboxes, so BarRatioProperty must hold a double. A boxed int
                // such as 2 stored in its metadata or passed to SetValue would throw
                // InvalidCastException here.
                return (double)GetValue(BarRatioProperty);
            }

            // The wide bar width is BarWidth multiplied by this ratio. With the defaults, 0.0104 ×
            // 2 = 0.0208, in the unit set by BarcodeUnit.
            set
            {
                SetValue(BarRatioProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the rotation angle to apply on the barcode.
        /// </summary>
        [Description("Gets or sets the rotation angle to apply on the barcode.")]
        [Category("Layout")]
        [DefaultValue(typeof(Rotate), "None")]
        public Rotate Rotate
        {
            get
            {
                return (Rotate)GetValue(RotateProperty);
            }

            set
            {
                SetValue(RotateProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the start character for Codabar symbology. Possible values are: A, B, C or D.
        /// </summary>
        [Description("Gets or sets the start character for Codabar symbology. Possible values are: A, B, C or D.")]
        [Category("Barcode - Codabar")]
        [DefaultValue(typeof(CodabarStartStopChar), "A")]
        public CodabarStartStopChar CodabarStartChar
        {
            get
            {
                // Start and stop characters are set independently. The designer defaults are A for
                // start and B for stop, so they need not match.
                return (CodabarStartStopChar)GetValue(CodabarStartCharProperty);
            }

            set
            {
                SetValue(CodabarStartCharProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the stop character for Codabar symbology. Possible values are: A, B, C or D.
        /// </summary>
        [Description("Gets or sets the stop character for Codabar symbology. Possible values are: A, B, C or D.")]
        [Category("Barcode - Codabar")]
        [DefaultValue(typeof(CodabarStartStopChar), "B")]
        public CodabarStartStopChar CodabarStopChar
        {
            get
            {
                return (CodabarStartStopChar)GetValue(CodabarStopCharProperty);
            }

            set
            {
                SetValue(CodabarStopCharProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets whether start and stop characters must be displayed on the barcode.
        /// </summary>
        [Description("Gets or sets whether start and stop characters must be displayed on the barcode.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool DisplayStartStopChar
        {
            get
            {
                return (bool)GetValue(DisplayStartStopCharProperty);
            }

            set
            {
                SetValue(DisplayStartStopCharProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the value to encode.
        /// </summary>
        [Description("Gets or sets the value to encode.")]
        [Category("Barcode")]
        [DefaultValue("123456789")]
        [Bindable(true)]
        public string Code
        {
            // The DefaultValue attribute only tells designers which value to leave out of
            // serialization. The value the control really starts with comes from CodeProperty's
            // metadata, so the two must be changed together.
            get
            {
                // The data that is encoded. Whether it is also shown as text is governed by
                // DisplayCode, and its position by CodeAlignment.
                return (string)GetValue(CodeProperty);
            }

            set
            {
                SetValue(CodeProperty, value);
            }
        }




        /// <summary>
        /// Gets or sets whether checksum must be calculated and attached to the value to encode.
        /// </summary>
        [Description("Gets or sets whether checksum must be calculated and attached to the value to encode.")]
        [Category("Barcode")]
        [DefaultValue(true)]
        public bool AddChecksum
        {
            get
            {
                return (bool)GetValue(AddChecksumProperty);
            }

            set
            {
                SetValue(AddChecksumProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets whether guard bars must be drawn for EAN and UPC symbologies.
        /// </summary>
        [Description("Gets or sets whether guard bars must be drawn for EAN and UPC symbologies.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue(true)]
        public bool GuardBar
        {
            get
            {
                return (bool)GetValue(GuardBarProperty);
            }

            set
            {
                SetValue(GuardBarProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the guard bars' height. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the guard bars' height. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue(0.5)]
        public double GuardBarHeight
        {
            get
            {
                // Given in BarcodeUnit units, like BarHeight, and set separately from it.
                return (double)GetValue(GuardBarHeightProperty);
            }

            set
            {
                SetValue(GuardBarHeightProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the characters set to use in the Code 128 symbology. Possible values are: Auto, A, B or C.
        /// </summary>
        [Description("Gets or sets the characters set to use in the Code 128 symbology. Possible values are: Auto, A, B or C.")]
        [Category("Barcode - Code 128")]
        [DefaultValue(typeof(Code128), "Auto")]
        public Code128 Code128CharSet
        {
            get
            {
                return (Code128)GetValue(Code128CharSetProperty);
            }

            set
            {
                SetValue(Code128CharSetProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the tall bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the tall bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Planet")]
        [DefaultValue(0.135)]
        public double PlanetHeightTallBar
        {
            get
            {
                return (double)GetValue(PlanetHeightTallBarProperty);
            }

            set
            {
                SetValue(PlanetHeightTallBarProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the short bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the short bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Planet")]
        [DefaultValue(0.06)]
        public double PlanetHeightShortBar
        {
            get
            {
                return (double)GetValue(PlanetHeightShortBarProperty);
            }

            set
            {
                SetValue(PlanetHeightShortBarProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the tall bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the tall bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Postnet")]
        [DefaultValue(0.135)]
        public double PostnetHeightTallBar
        {
            get
            {
                return (double)GetValue(PostnetHeightTallBarProperty);
            }

            set
            {
                SetValue(PostnetHeightTallBarProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the short bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the short bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Postnet")]
        [DefaultValue(0.06)]
        public double PostnetHeightShortBar
        {
            get
            {
                return (double)GetValue(PostnetHeightShortBarProperty);
            }

            set
            {
                SetValue(PostnetHeightShortBarProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the barcode symbology/standard to generate.
        /// </summary>
        [Description("Gets or sets the barcode symbology/standard to generate.")]
        [Category("Barcode")]
        [DefaultValue(typeof(Symbology), "Code39")]
        public Symbology Symbology
        {
            get
            {
                // Many other properties belong to one family only, as their categories show
                // (Codabar, EAN and UPC, PDF417, DataMatrix, Postal 4-State and so on). Which of
                // them take effect depends on this value.
                return (Symbology)GetValue(SymbologyProperty);
            }

            set
            {
                SetValue(SymbologyProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets a Stretch enumeration value that describes how the barcode fills its allocated space. 
        /// </summary>
        [Description("Gets or sets a Stretch enumeration value that describes how the barcode fills its allocated space. ")]
        [Category("Layout")]
        [DefaultValue(true)]
        public Stretch Stretch
        {
            get
            {
                return (Stretch)GetValue(StretchProperty);
            }

            set
            {
                SetValue(StretchProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the quiet zones. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the quiet zones. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode")]
        public Thickness QuietZone
        {
            get
            {
                // Thickness is a struct, so the getter returns a copy. To change one side, build a
                // new Thickness and assign it back. Each side is in BarcodeUnit units.
                return (Thickness)GetValue(QuietZoneProperty);
            }

            set
            {
                SetValue(QuietZoneProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets whether checksum value must be displayed after the value to encode on the barcode.
        /// </summary>
        [Description("Gets or sets whether checksum value must be displayed after the value to encode on the barcode.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool DisplayChecksum
        {
            get
            {
                return (bool)GetValue(DisplayChecksumProperty);
            }

            set
            {
                SetValue(DisplayChecksumProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets whether the value to encode must be displayed on the barcode.
        /// </summary>
        [Description("Gets or sets whether the value to encode must be displayed on the barcode.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool DisplayCode
        {
            get
            {
                return (bool)GetValue(DisplayCodeProperty);
            }

            set
            {
                SetValue(DisplayCodeProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the text alignment for Text property.
        /// </summary>
        [Description("Gets or sets the text alignment for Text property.")]
        [Category("Text")]
        [DefaultValue(typeof(Alignment), "AboveCenter")]
        public Alignment TextAlignment
        {
            get
            {
                return (Alignment)GetValue(TextAlignmentProperty);
            }

            // XAML, styles and bindings write TextAlignmentProperty through SetValue without
            // running this setter, so the swap below happens only when TextAlignment is assigned
            // from code.
            set
            {
                // Assigning the value already held returns at once, so no swap is tried and a
                // repeated assignment changes nothing.
                if (TextAlignment != value)
                {
                    // The new value is stored before the check below. When CodeAlignment's setter
                    // then runs, it compares against this new TextAlignment, not the old one, so
                    // it calls back into this setter only if GetOppositeAlignment returns its own
                    // argument.
                    SetValue(TextAlignmentProperty, value);

                    // Text and Code are kept on different alignments. If the caption would land
                    // where the code already sits, the code moves to the opposite alignment. For
                    // example, with Text at AboveCenter and Code at BelowCenter, setting
                    // TextAlignment to BelowCenter moves CodeAlignment to
                    // GetOppositeAlignment(BelowCenter).
                    if (value == CodeAlignment)
                        CodeAlignment = GetOppositeAlignment(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text alignment for Code property.
        /// </summary>
        [Description("Gets or sets the text alignment for Code property.")]
        [Category("Text")]
        [DefaultValue(typeof(Alignment), "BelowCenter")]
        public Alignment CodeAlignment
        {
            get
            {
                return (Alignment)GetValue(CodeAlignmentProperty);
            }

            // As with TextAlignment, only assignments from code run this setter; bindings and XAML
            // set CodeAlignmentProperty directly and skip the swap.
            set
            {
                if (CodeAlignment != value)
                {
                    // Stored first so that the nested TextAlignment setter sees this new
                    // CodeAlignment when it makes its own comparison.
                    SetValue(CodeAlignmentProperty, value);
                    // Mirror of the rule in TextAlignment: the caption is pushed to the opposite
                    // alignment rather than sharing a position with the code.
                    if (value == TextAlignment)
                        TextAlignment = GetOppositeAlignment(value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the barcode alignment.
        /// </summary>
        [Description("Gets or sets the barcode alignment.")]
        [Category("Layout")]
        [DefaultValue(typeof(BarcodeAlignment), "Center")]
        public BarcodeAlignment BarcodeAlignment
        {
            get
            {
                return (BarcodeAlignment)GetValue(BarcodeAlignmentProperty);
            }

            set
            {
                SetValue(BarcodeAlignmentProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the mode to use for Code16k symbology. Modes supported are: Mode 0, 1, and 2.
        /// </summary>
        [Description("Gets or sets the mode to use for Code16k symbology. Modes supported are: Mode 0, 1, and 2.")]
        [Category("Barcode - Code 16k")]
        [DefaultValue(typeof(Code16k), "Mode0")]
        public Code16k Code16kMode
        {
            get
            {
                return (Code16k)GetValue(Code16kModeProperty);
            }

            set
            {
                SetValue(Code16kModeProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets whether the extended versions for Code 39 and/or Code 93 symbologies must be used.
        /// </summary>
        [Description("Gets or sets whether the extended versions for Code 39 and/or Code 93 symbologies must be used.")]
        [Category("Barcode - Code 39 And Code 93")]
        [DefaultValue(true)]
        public bool Extended
        {
            get
            {
                return (bool)GetValue(ExtendedProperty);
            }

            set
            {
                SetValue(ExtendedProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - DataMatrix")]
        [DefaultValue(0.0417)]
        public double DataMatrixModuleSize
        {
            get
            {
                return (double)GetValue(DataMatrixModuleSizeProperty);
            }

            set
            {
                SetValue(DataMatrixModuleSizeProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets whether tilde character should be processed when DataMatrix code is being generated.
        /// </summary>
        [Description("Gets or sets whether tilde character should be processed when DataMatrix code is being generated.")]
        [Category("Barcode - DataMatrix")]
        [DefaultValue(false)]
        public bool DataMatrixProcessTilde
        {
            get
            {
                return (bool)GetValue(DataMatrixProcessTildeProperty);
            }

            set
            {
                SetValue(DataMatrixProcessTildeProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the DataMatrix Format to use on that symbology.
        /// </summary>
        [Description("Gets or sets the DataMatrix Format to use on that symbology.")]
        [Category("Barcode - DataMatrix")]
        [DefaultValue(typeof(DataMatrixFormat), "Auto")]
        public DataMatrixFormat DataMatrixFormat
        {
            get
            {
                return (DataMatrixFormat)GetValue(DataMatrixFormatProperty);
            }

            set
            {
                SetValue(DataMatrixFormatProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the DataMatrix Encoding to use on that symbology.
        /// </summary>
        [Description("Gets or sets the DataMatrix Encoding to use on that symbology.")]
        [Category("Barcode - DataMatrix")]
        [DefaultValue(typeof(DataMatrixEncoding), "Auto")]
        public DataMatrixEncoding DataMatrixEncoding
        {
            get
            {
                return (DataMatrixEncoding)GetValue(DataMatrixEncodingProperty);
            }

            set
            {
                SetValue(DataMatrixEncodingProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the supplement type to use with EAN and UPC symbologies.
        /// </summary>
        [Description("Gets or sets the supplement type to use with EAN and UPC symbologies.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue(typeof(Supplement), "None")]
        public Supplement EanUpcSupplement
        {
            get
            {
                return (Supplement)GetValue(EanUpcSupplementProperty);
            }

            set
            {
                SetValue(EanUpcSupplementProperty, value);
            }
        }



        /// <summary>
        /// Gets or sets the height of the margin above the EAN/UPC supplement bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the height of the margin above the EAN/UPC supplement bars. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue(0.15)]
        public double EanUpcSupplementTopMargin
        {
            get
            {
                return (double)GetValue(EanUpcSupplementTopMarginProperty);
            }

            set
            {
                SetValue(EanUpcSupplementTopMarginProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the gap separation between the barcode and its supplement. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the gap separation between the barcode and its supplement. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue(0.15)]
        public double EanUpcSupplementSeparation
        {
            get
            {
                return (double)GetValue(EanUpcSupplementSeparationProperty);
            }

            set
            {
                SetValue(EanUpcSupplementSeparationProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the supplement value for EAN and UPC symbologies.
        /// </summary>
        [Description("Gets or sets the supplement value for EAN and UPC symbologies.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue("0")]
        public string EanUpcSupplementCode
        {
            get
            {
                // Stored as a string, so leading zeros in the supplement value are kept as
                // entered.
                return (string)GetValue(EanUpcSupplementCodeProperty);
            }

            set
            {
                SetValue(EanUpcSupplementCodeProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the number system to use for UPC-E symbology.
        /// </summary>
        [Description("Gets or sets the number system to use for UPC-E symbology.")]
        [Category("Barcode - EAN And UPC")]
        [DefaultValue(typeof(UpcE), "System0")]
        public UpcE UpcESystem
        {
            get
            {
                return (UpcE)GetValue(UpcESystemProperty);
            }

            set
            {
                SetValue(UpcESystemProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the number of rows to use for PDF417 symbology.
        /// </summary>
        [Description("Gets or sets the number of rows to use for PDF417 symbology.")]
        [Category("Barcode - PDF417")]
        [DefaultValue(0)]
        public int Pdf417Rows
        {
            get
            {
                // (int)GetValue unboxes, so Pdf417RowsProperty must hold an int, not a long or a
                // double.
                return (int)GetValue(Pdf417RowsProperty);
            }

            set
            {
                SetValue(Pdf417RowsProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the number of columns to use for PDF417 symbology.
        /// </summary>
        [Description("Gets or sets the number of columns to use for PDF417 symbology.")]
        [Category("Barcode - PDF417")]
        [DefaultValue(5)]
        public int Pdf417Columns
        {
            get
            {
                return (int)GetValue(Pdf417ColumnsProperty);
            }

            set
            {
                SetValue(Pdf417ColumnsProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the Error Correction Level to apply for PDF417 symbology.
        /// </summary>
        [Description("Gets or sets the Error Correction Level to apply for PDF417 symbology.")]
        [Category("Barcode - PDF417")]
        [DefaultValue(typeof(Pdf417ErrorCorrection), "Level2")]
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel
        {
            get
            {
                return (Pdf417ErrorCorrection)GetValue(Pdf417ErrorCorrectionLevelProperty);
            }

            set
            {
                SetValue(Pdf417ErrorCorrectionLevelProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the Compaction Type to apply for PDF417 symbology.
        /// </summary>
        [Description("Gets or sets the Compaction Type to apply for PDF417 symbology.")]
        [Category("Barcode - PDF417")]
        [DefaultValue(typeof(Pdf417CompactionType), "Binary")]
        public Pdf417CompactionType Pdf417CompactionType
        {
            get
            {
                return (Pdf417CompactionType)GetValue(Pdf417CompactionTypeProperty);
            }

            set
            {
                SetValue(Pdf417CompactionTypeProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets whether the right side of PDF417 barcode is truncated (removed).
        /// </summary>
        [Description("Gets or sets whether the right side of PDF417 barcode is truncated (removed).")]
        [Category("Barcode - PDF417")]
        [DefaultValue(false)]
        public bool Pdf417Truncated
        {
            get
            {
                return (bool)GetValue(Pdf417TruncatedProperty);
            }

            set
            {
                SetValue(Pdf417TruncatedProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for PDF417 Byte Compaction mode. Default it ISO-8859-1.
        /// </summary>
        [Description("Gets or sets the Encoding Name (Code Page) to be used for PDF417 Byte Compaction mode. Default it ISO-8859-1.")]
        [Category("Barcode - PDF417")]
        [DefaultValue("iso-8859-1")]
        public string Pdf417ByteEncodingName
        {
            get
            {
                return (string)GetValue(Pdf417ByteEncodingNameProperty);
            }

            set
            {
                SetValue(Pdf417ByteEncodingNameProperty, value);
            }
        }




        /// <summary>
        /// Gets or sets the tracker bar's height. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the tracker bar's height. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Postal 4-State")]
        [DefaultValue(0.08)]
        public double Postal4StateTrackerBarHeight
        {
            get
            {
                return (double)GetValue(Postal4StateTrackerBarHeightProperty);
            }

            set
            {
                SetValue(Postal4StateTrackerBarHeightProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the tracker bar's width. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the tracker bar's width. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Postal 4-State")]
        [DefaultValue(0.0208)]
        public double Postal4StateTrackerBarWidth
        {
            get
            {
                return (double)GetValue(Postal4StateTrackerBarWidthProperty);
            }

            set
            {
                SetValue(Postal4StateTrackerBarWidthProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the gap spacing between bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [Description("Gets or sets the gap spacing between bars. The unit of measure must be specified to BarcodeUnit property.")]
        [Category("Barcode - Postal 4-State")]
        [DefaultValue(0.0313)]
        public double Postal4StateBarsSpacing
        {
            get
            {
                return (double)GetValue(Postal4StateBarsSpacingProperty);
            }

            set
            {
                SetValue(Postal4StateBarsSpacingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether start and stop characters must be added and drawn on the barcode.
        /// </summary>
        [Description("Gets or sets whether start and stop characters must be added and drawn on the barcode.")]
        [Category("Barcode - Postal 4-State")]
        [DefaultValue(true)]
        public bool Postal4StateAddStartStopChar
        {
            get
            {
                return (bool)GetValue(Postal4StateAddStartStopCharProperty);
            }

            set
            {
                SetValue(Postal4StateAddStartStopCharProperty, value);
            }
        }

    }
}
