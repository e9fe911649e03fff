using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    public partial class BarcodeProfessional
    {
		#region HanXinCode Properties

        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for Han Xin Code Binary Byte Encoding mode. Default it ISO-8859-1.
        /// </summary>
        [System.ComponentModel.DefaultValue("ISO-8859-1")]
        [System.ComponentModel.Description("Gets or sets the Encoding Name (Code Page) to be used for Han Xin Code Binary Byte Encoding mode. Default it ISO-8859-1.")]
        [System.ComponentModel.Category("Symbology - Han Xin Code")]
        public string HanXinCodeByteEncodingName
        {
            // Every getter reads straight from settings, with no copy kept on the control, so the
            // property and the settings object cannot disagree.
            get { return this.settings.HanXinEncodingName(); }
            // Setters in this file follow one order: store the value, clear outputValid, then call
            // Refresh. Refresh repaints before it returns, so the flag must already read false by
            // then. The equality test skips all three steps when the current value is assigned
            // again, so reassigning costs no redraw.
            set { if (this.settings.HanXinEncodingName() != value)
                {
                    this.settings.SetHanXinEncodingName(value); this.outputValid = false; this.Refresh();
                } 
            }
        }

        /// <summary>
        /// Gets or sets the Han Xin Code Encoding to use on that symbology. Default is Auto.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(HanXinCodeEncoding))]
        [System.ComponentModel.DefaultValue(typeof(HanXinCodeEncoding), "Auto")]
        [System.ComponentModel.Description("Gets or sets the Han Xin Code Encoding to use on that symbology. Default is Auto.")]
        [System.ComponentModel.Category("Symbology - Han Xin Code")]
        public HanXinCodeEncoding HanXinCodeEncoding
        {
            get { return this.settings.HanXinEncoding(); }
            set { if (this.settings.HanXinEncoding() != value)
                {
                    this.settings.SetHanXinEncoding(value); this.outputValid = false; this.Refresh();
                } 
            }
        }
		
		/// <summary>
        /// Gets or sets the Error Correction Level to apply for Han Xin Code symbology. Default is L1.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(HanXinCodeErrorCorrectionLevel), "L1")]
        [System.ComponentModel.TypeConverter(typeof(HanXinCodeErrorCorrectionLevel))]
        [System.ComponentModel.Description("Gets or sets the Error Correction Level to apply for Han Xin Code symbology. Default is L1.")]
        [System.ComponentModel.Category("Symbology - Han Xin Code")]
        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
        {
            get { return this.settings.HanXinErrorLevel(); }
            set { if (this.settings.HanXinErrorLevel() != value)
                {
                    this.settings.SetHanXinErrorLevel(value); this.outputValid = false; this.Refresh();
                } 
            }
        }
		
		/// <summary>
        /// Gets or sets the Han Xin Code Version to use on that symbology. Default is Auto.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(HanXinCodeVersion))]
        [System.ComponentModel.DefaultValue(typeof(HanXinCodeVersion), "Auto")]
        [System.ComponentModel.Description("Gets or sets the Han Xin Code Version to use on that symbology. Default is Auto.")]
        [System.ComponentModel.Category("Symbology - Han Xin Code")]
        public HanXinCodeVersion HanXinCodeVersion
        {
            get { return this.settings.HanXinVersion(); }
            set { if (this.settings.HanXinVersion() != value)
                {
                    this.settings.SetHanXinVersion(value); this.outputValid = false; this.Refresh();
                } 
            }
        }
		
		/// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [System.ComponentModel.Category("Symbology - Han Xin Code")]
        [System.ComponentModel.DefaultValue(0.0417)]
        [System.ComponentModel.Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        public double HanXinCodeModuleSize
        {
            get { return this.settings.HanXinModuleSize(); }
            // Zero and negative sizes throw before the equality test and before anything is
            // stored. The size is read in BarcodeUnit units, so the default 0.0417 means 0.0417 of
            // whatever unit is currently set.
            set { if (value <= 0) throw new ArgumentException(ResourceStrings.GetString(-1988577258));
                if (this.settings.HanXinModuleSize() != value)
                {
                    this.settings.SetHanXinModuleSize(value); this.outputValid = false; this.Refresh();
                } 
            }
        }
		
		/// <summary>
        /// Gets or sets whether tilde character should be processed when Han Xin Code is being generated. Default is False.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets whether tilde character should be processed when Han Xin Code is being generated. Default is False.")]
        [System.ComponentModel.Category("Symbology - Han Xin Code")]
        [System.ComponentModel.DefaultValue(false)]
        public bool HanXinCodeProcessTilde
        {
            get { return this.settings.HanXinProcessTilde(); }
            set { if (this.settings.HanXinProcessTilde() != value)
                {
                    this.settings.SetHanXinProcessTilde(value); this.outputValid = false; this.Refresh();
                } 
            }
        }
		
		#endregion

        #region ITF-14 properties
        /// <summary>
        /// Gets or sets the H mark type for the left side of ITF-14 barcode symbol. Default is None.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(ItfHmark), "None")]
        [System.ComponentModel.Category("Symbology - ITF-14")]
        [System.ComponentModel.Description("Gets or sets the H mark type for the left side of ITF-14 barcode symbol. Default is None.")]
        [System.ComponentModel.TypeConverter(typeof(ItfHmark))]
        public ItfHmark Itf14LeftHMark
        {
            get { return this.settings.ItfStartHmark(); }
            // The same guard as the Han Xin setters applies: an unchanged mark causes no redraw.
            set { if (this.settings.ItfStartHmark() != value) { this.settings.SetItfStartHmark(value); this.outputValid = false; this.Refresh(); } }
        }
		
		/// <summary>
        /// Gets or sets the H mark type for the right side of ITF-14 barcode symbol. Default is None.
        /// </summary>
        [System.ComponentModel.Category("Symbology - ITF-14")]
        [System.ComponentModel.TypeConverter(typeof(ItfHmark))]
        [System.ComponentModel.DefaultValue(typeof(ItfHmark), "None")]
        [System.ComponentModel.Description("Gets or sets the H mark type for the right side of ITF-14 barcode symbol. Default is None.")]
        public ItfHmark Itf14RightHMark
        {
            get { return this.settings.ItfStopHmark(); }
            // An unchanged right mark is skipped in the same way, so only a real change clears the
            // output and redraws.
            set { if (this.settings.ItfStopHmark() != value) { this.settings.SetItfStopHmark(value); this.outputValid = false; this.Refresh(); } }
        }

        #endregion

        #region Output Properties

        /// <summary>
        /// Gets a list of settings that were used to generate the selected symbology. 
        /// </summary>
        [System.ComponentModel.Description("Gets a list of settings that were used to generate the selected symbology.")]
        [System.ComponentModel.Browsable(false)]
        public Hashtable OutputSettings
        {
            get { return this.settings.GetProperties(); }

        }

        #endregion

        #region Art properties

        /// <summary>
        /// The getter returns the Base64 text held in settings, never the file path that was
        /// assigned.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the image file (path or Base64 string) that will be used as a pattern to fill all the bars that compose the barcode symbol. Note: this feature is not available when exporting the barcode symbol to EPS format.")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Artistic Settings")]
        public string ArtBarImagePattern
        {
            get { return this.settings.LogoImagePath(); }
            set { 
                // Resolution runs before anything is stored, so a bad path or bad Base64 throws
                // and leaves the previous pattern, outputValid and the display as they were. There
                // is no equality check, so every assignment re-reads the file and redraws.
                this.settings.SetLogoImagePath(ResolveImageData(value));
                this.outputValid = false;
                this.Refresh();
            }
        }

        [System.ComponentModel.Description("Gets or sets the logo image file (path or Base64 string) that will be used to stamp it on top or bottom of the barcode symbol. Note: this feature is not available when exporting the barcode symbol to EPS format.")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Artistic Settings")]
        public string ArtLogoImage
        {
            get { return this.settings.LogoImageData(); }
            set
            {
                // As with the bar pattern, resolving first means a failing value throws before the
                // stored logo changes. Every assignment re-reads and re-encodes the source, even
                // when it is unchanged.
                this.settings.SetLogoImageData(ResolveImageData(value)); 
                this.outputValid = false; 
                this.Refresh();
            }
        }

        [System.ComponentModel.Description("Gets or sets the position of the logo image file on the barcode symbol. Default is Top.")]
        [System.ComponentModel.Category("Artistic Settings")]
        [System.ComponentModel.DefaultValue(typeof(LogoPosition), "Top")]
        [System.ComponentModel.TypeConverter(typeof(LogoPosition))]
        public LogoPosition ArtLogoImagePosition
        {
            get { return this.settings.LogoPlacement(); }
            // This setter has no equality guard, so assigning the current position still clears
            // the output and repaints.
            set { this.settings.SetLogoPlacement(value); this.outputValid = false; this.Refresh(); }
        }

        [System.ComponentModel.DefaultValue(20)]
        [System.ComponentModel.Category("Artistic Settings")]
        [System.ComponentModel.Description("Gets or sets the percentage used to resize the logo image based on the barcode symbol size. Default is 20.")]
        public int ArtLogoImagePercentage
        {
            get { return this.settings.LogoSize(); }
            set { this.settings.SetLogoSize(value); this.outputValid = false; this.Refresh(); }
        }

        [System.ComponentModel.DefaultValue(100)]
        [System.ComponentModel.Category("Artistic Settings")]
        [System.ComponentModel.Description("Gets or sets the opacity [from 1 to 100 (fully opaque)] of the image logo file. Default is 100.")]
        public int ArtLogoImageOpacity
        {
            get { return this.settings.LogoTransparency(); }
            set { 
                // The range is inclusive at both ends. 1 and 100 are stored, while 0 and 101 throw
                // ArgumentOutOfRangeException and keep the current opacity.
                if (value >= 1 && value <= 100)
                {
                    this.settings.SetLogoTransparency(value);
                    this.outputValid = false;
                    this.Refresh();
                }
                else
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988578576));
                }
        }
		
        //Valid image can be specified by a File Path (full physical path) or a Base64 String format  
        private string ResolveImageData(string value)
        {
            // An existing file takes precedence over the Base64 reading, so a string that is both
            // a valid file name and valid Base64 is loaded from disk. File.Exists returns false
            // rather than throwing for null or malformed paths, so those inputs fall through to
            // the Base64 branch.
            if (System.IO.File.Exists(value))
            {
                // Disposing the image releases the lock that Image.FromFile holds on the file, so
                // the caller can move or overwrite the file once the setter returns.
                using (Image img = Image.FromFile(value))
                {
                    using (System.IO.MemoryStream imageStream = new System.IO.MemoryStream())
                    {
                        // Whatever the source format, the image is re-encoded as PNG. The stored
                        // Base64 therefore differs from the bytes on disk, and the getter never
                        // returns the path that was assigned.
                        img.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                        return Convert.ToBase64String(imageStream.ToArray());
                    }
                    
                }
            }
            else
            {
                try
                {
                    // The decoded bytes are discarded. The call only proves the string is Base64,
                    // and the string is kept exactly as given; nothing here checks that the bytes
                    // form an image.
                    Convert.FromBase64String(value);
                    return value;
                }
                catch
                {
                    // Any decoding failure, including the exception FromBase64String throws for
                    // null, surfaces as an ArgumentException with the resource message in place of
                    // the original exception.
                    throw new ArgumentException(ResourceStrings.GetString(-1988578632));
                }
            }

        }

        #endregion

        #region Barcode properties

        [System.ComponentModel.Description("Gets or sets whether to strictly validate the specified GS1 Element Strings i.e. Application Identifier plus Data Field based on GS1 General Specifications rules. Default is false.")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Barcode")]
        public bool GS1DataStrictValidation
        {
            get { return this.settings.ShowHumanText(); }
            set { this.settings.SetShowHumanText(value); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region MaxiCode Symbology
        /// <summary>
        /// Gets or sets whether the MaxiCode symbol is drawn by using a Pixel Based method; otherwise, a Vector based method is used.   
        /// </summary>
        [System.ComponentModel.Category("Symbology - MaxiCode")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Gets or sets whether the MaxiCode symbol is drawn by using a Pixel Based method; otherwise, a Vector based method is used.")]
        public bool MaxiCodeDrawPixelBasedSymbol
        {
            get { return this.settings.MaxiCodeDrawPixelBasedSymbol(); }
            // There is no equality guard here, so each assignment forces regeneration even when
            // the drawing method is the same.
            set { this.settings.SetMaxiCodeDrawPixelBasedSymbol(value); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region DotCode Symbology

        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [System.ComponentModel.Category("Symbology - DotCode")]
        [System.ComponentModel.DefaultValue(0.0417)]
        [System.ComponentModel.Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        public double DotCodeModuleSize
        {
            get { return this.settings.DotCodeModuleSize(); }
            set
            {
                // Written as value > 0, the test rejects zero, negatives and NaN alike, and a
                // rejected value leaves the stored size unchanged.
                if (value > 0)
                {
                    this.settings.SetDotCodeModuleSize(value); this.outputValid = false; this.Refresh();
                }
                else
                    throw new ArgumentException(ResourceStrings.GetString(-1988577258));
            }
        }
        /// <summary>
        /// Gets or sets whether tilde character should be processed when DotCode is being generated.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets whether tilde character should be processed when DotCode is being generated.")]
        [System.ComponentModel.Category("Symbology - DotCode")]
        [System.ComponentModel.DefaultValue(false)]
        public bool DotCodeProcessTilde
        {
            get { return this.settings.DotCodeProcessTilde(); }
            set { this.settings.SetDotCodeProcessTilde(value); this.outputValid = false; this.Refresh(); }
        }
        /// <summary>
        /// Gets or sets the number of columns to use for DotCode symbology. Default is zero i.e. auto.
        /// </summary>
        [System.ComponentModel.Category("Symbology - DotCode")]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Description("Gets or sets the number of columns to use for DotCode symbology. Default is zero i.e. auto.")]
        public int DotCodeColumns
        {
            get { return this.settings.DotCodeAspectWidth(); }
            set
            {
                // Only 0, meaning automatic, or a count above 5 is accepted. Values 1 through 5
                // and all negatives throw and keep the old setting; for example, 6 is stored and 5
                // throws.
                if (value == 0 || value > 5)
                {
                    this.settings.SetDotCodeAspectWidth(value);
                    this.outputValid = false;
                    this.Refresh();
                }
                else
                    throw new ArgumentException(ResourceStrings.GetString(-1988578701));
            }
        }

        /// <summary>
        /// Gets or sets the number of rows to use for DotCode symbology. Default is zero i.e. auto.
        /// </summary>
        [System.ComponentModel.Category("Symbology - DotCode")]
        [System.ComponentModel.Description("Gets or sets the number of rows to use for DotCode symbology. Default is zero i.e. auto.")]
        [System.ComponentModel.DefaultValue(0)]
        public int DotCodeRows
        {
            get { return this.settings.DotCodeAspectHeight(); }
            set
            {
                // Rows follow the same rule as columns: 0 for automatic or more than 5, anything
                // else throws before storing.
                if (value == 0 || value > 5)
                {
                    this.settings.SetDotCodeAspectHeight(value);
                    this.outputValid = false;
                    this.Refresh();
                }
                else
                    throw new ArgumentException(ResourceStrings.GetString(-1988578758));
            }
        }
        /// <summary>
        /// Gets or sets the Columns (width) to Rows (height) Aspect Ratio for DotCode symbology. Aspect Ratio must be specified as C:R where C and R are integers e.g. 3:2
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the Columns (width) to Rows (height) Aspect Ratio for DotCode symbology. Aspect Ratio must be specified as C:R where C and R are integers e.g. 3:2")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Symbology - DotCode")]
        public string DotCodeAspectRatio
        {
            get { return this.settings.DotCodeAspectRatio(); }
            set
            {
                // The string is stored as given. Nothing here checks that it has the C:R form,
                // such as "3:2".
                this.settings.SetDotCodeAspectRatio(value); this.outputValid = false; this.Refresh();
            }
        }

		/// <summary>
        /// Gets or sets the shape of the modules that make the DotCode barcode symbol. Default is Circle.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(DotCodeModuleShape))]
        [System.ComponentModel.Description("Gets or sets the shape of the modules that make the DotCode barcode symbol. Default is Circle.")]
        [System.ComponentModel.Category("Symbology - DotCode")]
        [System.ComponentModel.DefaultValue(typeof(DotCodeModuleShape), "Circle")]
        public DotCodeModuleShape DotCodeModuleShape
        {
            get { return this.settings.DotCodeDotShape(); }
            set { this.settings.SetDotCodeDotShape(value); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region Layout Properties

        /// <summary>
        /// Gets or sets whether the barcode symbol is created by automatically calculating the bars or modules sizes so it fits the available area (Width - Height) proportinaly. Default is false.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Gets or sets whether the barcode symbol is created by automatically calculating the bars or modules sizes so it fits the available area (Width - Height) proportinaly. Default is false.")]
        [System.ComponentModel.Category("Layout")]
        public bool FitProportional
        {
            get { return this.SizeToControl; }
            // FitProportional is another name for SizeToControl, so changing either one changes
            // what both report. The guard skips the redraw when the mode is unchanged.
            set { if (this.SizeToControl != value) { this.SizeToControl = value; this.settings.SetShowHumanReadableText(true); this.outputValid = false; this.Refresh(); } }
        }

        #endregion

        #region Appearance Properties

        /// <summary>
        /// Gets or sets the barcode border's radius. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the barcode border's radius. The unit of measure must be specified to BarcodeUnit property.")]
        [System.ComponentModel.DefaultValue(0.0)]
        [System.ComponentModel.Category("Appearance")]
        public double BorderRadius
        {
            get { return this.settings.BorderRadius(); }
            set { this.settings.SetBorderRadius(value); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region DataMatrix

        /// <summary>
        /// Gets or sets whether to consider Rectangular DataMatrix Formats when DataMatrixFormat is set to Auto. Default is false.
        /// </summary>
        [System.ComponentModel.Category("Symbology - DataMatrix")]
        [System.ComponentModel.Description("Gets or sets whether to consider Rectangular DataMatrix Formats when DataMatrixFormat is set to Auto. Default is false.")]        
        [System.ComponentModel.DefaultValue(false)]
        public bool DataMatrixIncludeRectFormatsInAutoMode
        {
            get { return this.settings.DataMatrixAllowRectangular();  }
            // Assigning this flag always regenerates the symbol, even when the value is unchanged.
            set { this.settings.SetDataMatrixAllowRectangular(value); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region Pharmacode2D Properties

        /// <summary>
        /// Gets or sets the Trigger Mark color.
        /// </summary>
        public Pharmacode2DTriggerMark  Pharmacode2DTriggerMark
        {
            get { return this.settings.Pharmacode2DTrigger(); }
            set { this.settings.SetPharmacode2DTrigger(value); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets which TriggerMark color field must be used to draw the Trigger Mark.
        /// </summary>
        public Pharmacode2DColorFields Pharmacode2DColorFields
        {
            get { return this.settings.Pharmacode2DFields(); }
            set { this.settings.SetPharmacode2DFields(value); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the first color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField1
        {
            // Colours are held as 32-bit ARGB ints. The getter rebuilds an unnamed Color, so
            // assigning Color.Red (ARGB 0xFFFF0000, int -65536) reads back with the same channels
            // but does not compare equal to Color.Red, because Color equality also compares the
            // name state.
            get { return Color.FromArgb(this.settings.Pharmacode2DGreen()); }
            // ToArgb keeps the alpha byte, so a translucent colour stays translucent in the
            // palette.
            set { this.settings.SetPharmacode2DGreen(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the second color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField2
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DBrown()); }
            set { this.settings.SetPharmacode2DBrown(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the third color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField3
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DBlack()); }
            set { this.settings.SetPharmacode2DBlack(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the fourth color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField4
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DWhite()); }
            set { this.settings.SetPharmacode2DWhite(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the fifth color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField5
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DBlue()); }
            set { this.settings.SetPharmacode2DBlue(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the sixth color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField6
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DRed()); }
            set { this.settings.SetPharmacode2DRed(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the seventh color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField7
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DOrange()); }
            set { this.settings.SetPharmacode2DOrange(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        /// <summary>
        /// Gets or sets the eight color used in the 8 colors palette defined in Pharmacode2D symbol.
        /// </summary>
        public Color Pharmacode2DColorField8
        {
            get { return Color.FromArgb(this.settings.Pharmacode2DYellow()); }
            set { this.settings.SetPharmacode2DYellow(value.ToArgb()); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region JAB Color Code
        /// <summary>
        /// Gets or sets the Channel Code for JAB Color Code. Valid range = 3 to 8
        /// </summary>
        public int ChannelCode
        {
            get { return this.settings.ChannelCodeElementCount(); }
            // The check runs before storing, so only 3 through 8 inclusive reach settings. A value
            // of 2 or 9 throws and leaves the current channel code and the output unchanged.
            set { if (value < 3 || value > 8) throw new ArgumentException(ResourceStrings.GetString(-1988578818)); this.settings.SetChannelCodeElementCount(value); this.outputValid = false; this.Refresh(); }
        }
        #endregion

        #region JAB Code
        /// <summary>
        /// Gets or sets the Module Size for JAB Code.
        /// </summary>
        public double JABCodeModuleSize
        {
            get { return this.settings.JabCodeModuleSize(); }
            set
            {
                // The same positive-only rule applies here: zero, negatives and NaN throw before
                // anything is stored.
                if (value > 0)
                {
                    this.settings.SetJabCodeModuleSize(value); this.outputValid = false; this.Refresh();
                }
                else
                    throw new ArgumentException(ResourceStrings.GetString(-1988577258));
            }
        }
        /// <summary>
        /// Gets or sets Number of Colors for JAB Code.
        /// </summary>
        public int JABCodeColors
        {
            get { return this.settings.JabCodeColorCount(); }
            set
            {
                this.settings.SetJabCodeColorCount(value); this.outputValid = false; this.Refresh();
            }
        }
        /// <summary>
        /// Gets or sets Number of Symbols for JAB Code.
        /// </summary>
        public int JABCodeSymbolCount
        {
            get { return this.settings.JabCodeSymbolCount(); }
            set
            {
                this.settings.SetJabCodeSymbolCount(value); this.outputValid = false; this.Refresh();
            }
        }
        /// <summary>
        /// Gets or sets the ECC Level of the Symbol.
        /// </summary>
        public string JABCodeSymbolEccLevel
        {
            get { return this.settings.JabCodeErrorCorrectionLevels(); }
            set
            {
                this.settings.SetJabCodeErrorCorrectionLevels(value); this.outputValid = false; this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the Version of the Symbol for JAB Code.
        /// </summary>
        public string JABCodeSymbolVersion
        {
            get { return this.settings.JabCodeSymbolVersions(); }
            set
            {
                this.settings.SetJabCodeSymbolVersions(value); this.outputValid = false; this.Refresh();
            }
        }
        /// <summary>
        /// Gets or sets the Position of the symbol for JAB Code.
        /// </summary>
        public string JABCodeSymbolPosition
        {
            get { return this.settings.JabCodeSymbolPositions(); }
            set
            {
                this.settings.SetJabCodeSymbolPositions(value); this.outputValid = false; this.Refresh();
            }
        }
        #endregion

	    #region Code 11 Properties

        /// <summary>
        /// Gets or sets whether to force two check digts (C+K) into the barcode symbol, instead of the single check digit recommended by IEEE for Code 11.
        /// </summary>
        public bool Code11TwoDigitsChecksum
        {
            get { return this.settings.Code11TwoCheckDigits(); }
            set { this.settings.SetCode11TwoCheckDigits(value); this.outputValid = false; this.Refresh(); }
        }

        #endregion

        #region TLC39 - Micro PDF417 Properties

        /// <summary>
        /// Gets or sets the Bar Width for TLC39 Micro PDF417.
        /// </summary>
        public double Tlc39MicroPdf417BarWidth
        {
            get { return this.settings.Tlc39BarWidth(); }
            set { this.settings.SetTlc39BarWidth(value); this.outputValid = false; this.Refresh(); }
        }
        /// <summary>
        /// Gets or sets the Row Bar Height for TLC39 Micro PDF417.
        /// </summary>
        public double Tlc39MicroPdf417RowBarHeight
        {
            get { return this.settings.Tlc39BarHeight(); }
            set { this.settings.SetTlc39BarHeight(value); this.outputValid = false; this.Refresh(); }
        }
        #endregion

        #region Rectangular MicroQR Properties

        /// <summary>
        /// Gets or sets the Version and Error Correction Level for Rectangular MicroQR.
        /// </summary>
        public RectMicroQRCodeVersion RectMicroQRCodeVersion
        {
            get { return this.settings.RectMicroQRCodeSymbolVersion(); }
            set { this.settings.SetRectMicroQRCodeSymbolVersion(value); this.outputValid = false; this.Refresh(); }
        }
        #endregion

        #region Ultracode Properties

        /// <summary>
        /// Gets or sets the Module Size for Ultracode.
        /// </summary>
        public double UltracodeModuleSize
        {
            get { return this.settings.UltracodeModuleSize(); }
            set
            {
                // Only a value greater than zero reaches settings; zero, negatives and NaN throw.
                if (value > 0)
                {
                    this.settings.SetUltracodeModuleSize(value); this.outputValid = false; this.Refresh();
                }
                else
                    throw new ArgumentException(ResourceStrings.GetString(-1988577258));
            }
        }
        /// <summary>
        /// Gets or sets Error Correction Level for Ultracode.
        /// </summary>
        public UltracodeErrorCorrection UltracodeErrorCorrection
        {
            get { return this.settings.UltracodeErrorLevel(); }
            set { this.settings.SetUltracodeErrorLevel(value); this.outputValid = false; this.Refresh(); }
        }
        #endregion
    }
}
