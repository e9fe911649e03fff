/*
 * Exposes a set of designer-visible settings for this barcode web control, covering layout,
 * DataMatrix, MICR, EAN/UPC, Han Xin Code, ITF-14 and artwork options. Each property keeps its
 * value in the control's ViewState under a key that ResourceStrings supplies. A getter returns a
 * fixed or resource-supplied default when its key has never been written. Some setters validate
 * their input and throw ArgumentException before anything is stored, so a rejected value leaves
 * the earlier one in place. Setting the EAN/UPC magnification factor rewrites several sizing
 * properties at once through ApplyEanUpcMagnification.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.ComponentModel;
using Neodynamic.WebControls.BarcodeProfessional;
using System.IO;

namespace Neodynamic.WebControls.BarcodeProfessional
{	    
    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
    {
        /// <summary>
        /// Every property below uses the same storage rule: a missing ViewState entry produces the
        /// declared default without writing it back, so ViewState only holds keys whose setter has
        /// actually run. For this property, the never-set value is an empty (0,0) size.
        /// </summary>
        [Category("Layout"), Description("Gets or sets the desired area size that the barcode bars/modules must fit in. The unit of measure must be specified to BarcodeUnit property."), DefaultValue(typeof(SizeF), "0,0")]
        public SizeF FitBarsAreaToSize
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203870)];
                // The cast unboxes the SizeF that the setter stored. Any other type under this key
                // would throw InvalidCastException here.
                return o == null ? new SizeF(0, 0) : (SizeF) o;
            }
            set {
                ViewState[ResourceStrings.GetString(2108203870)] = value;
            }
        }

        /// <summary>
        /// This is a plain flag with no validation, so both true and false are stored as given.
        /// </summary>
        [Category("Symbology - QR Code"), Description("Gets or sets whether tilde character should be processed when QR Code is being generated."), DefaultValue(false)]
        public bool QRCodeProcessTilde
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203958)];
                return o == null ? false : (Boolean)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203958)] = value;
            }
        }

        [Category("Symbology - Aztec Code"), Description("Gets or sets whether tilde character should be processed when Aztec Code is being generated."), DefaultValue(false)]
        public bool AztecCodeProcessTilde
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203919)];
                return o == null ? false : (Boolean)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203919)] = value;
            }
        }

        /// <summary>
        /// The File ID is checked by BarcodeBase.IsValidValue. When that check fails, the exception
        /// is raised before the ViewState write, so the earlier File ID survives.
        /// </summary>
        [Category("Symbology - DataMatrix"), Description("Gets or sets the File ID of the Data Matrix symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 001 and 254) and must be the same for all data segments."), DefaultValue("001001")]
        public string DataMatrixFileId
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108204011)];
                // The default comes from a resource entry rather than a literal, so it matches
                // whatever that entry holds.
                return o == null ? ResourceStrings.GetString(2108223460) : (string)o;
            }
            set
            {
                if (!BarcodeBase.IsValidValue(value))
                    throw new ArgumentException(ResourceStrings.GetString(2108203970));

                ViewState[ResourceStrings.GetString(2108204011)] = value;
            }
        }

        [Category("Symbology - DataMatrix"), Description("Gets or sets the number of Data Matrix symbols. Its value must be less than or equal to 16."), DefaultValue(1)]
        public int DataMatrixSymbolCount
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203610)];
                return o == null ? 1 : (int)o;
            }
            set
            {
                // Only 1 through 16 are accepted. For example, 0 or 17 throws, while 16 is stored.
                if (value < 1 || value > 16){
                    throw new ArgumentException(ResourceStrings.GetString(2108203702));
                }

                ViewState[ResourceStrings.GetString(2108203610)] = value;
            }
        }

        [Category("Symbology - DataMatrix"), Description("Gets or sets the Index for a Data Matrix symbol. Its value must be 1 up to 16 and must be less than or equal to the value in DataMatrixSegmentCount property."), DefaultValue(1)]
        public int DataMatrixSymbolIndex
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203768)];
                return o == null ? 1 : (int)o;
            }
            set
            {
                // The check reads the current DataMatrixSymbolCount, so the count must be set
                // before the index. With the default count of 1, setting the index to 3 throws
                // until the count is raised to 3 or more.
                if (DataMatrixSymbolCount > 0 && value > DataMatrixSymbolCount)
                    throw new ArgumentException(ResourceStrings.GetString(2108203732));

                // This second bounds check runs only after the comparison against the symbol count
                // has passed.
                if (value < 0 || value > 16)
                    throw new ArgumentException(ResourceStrings.GetString(2108203372));

                ViewState[ResourceStrings.GetString(2108203768)] = value;
            }
        }

        
        /// <summary>
        /// The height is stored without any range check, unlike HanXinCodeModuleSize. It is read in
        /// BarcodeUnit, and 0.117 is returned when it is unset.
        /// </summary>
        [Category("Symbology - MICR"), Description("Gets or sets the height of the MICR characters. The unit of measure must be specified to BarcodeUnit property."), DefaultValue(0.117)]
        public double MICRCharHeight
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203441)];
                return o == null ? 0.117 : (double)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203441)] = value;
            }
        }

        [Category("Symbology - MICR"), Description("Gets or sets the widths of each MICR character specified in the Code property. It must be a comma separated list of float point numbers (in InvariantCulture) specifying the desired width of each MICR char. The unit of measure must be specified to BarcodeUnit property."), DefaultValue("0.091")]
        public string MICRCharWidths
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203398)];
                // The default list comes from a resource entry. This setter does not parse or
                // validate the comma-separated widths; the string is stored verbatim.
                return o == null ? ResourceStrings.GetString(2108203419) : (string)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203398)] = value;
            }
        }

        [Category("Symbology - MICR"), Description("Gets or sets the gap spacing between each MICR character specified in the Code property. It must be a comma separated list of float point numbers (in InvariantCulture) specifying the desired spacing between each MICR char. The unit of measure must be specified to BarcodeUnit property IMPORTANT: Spacing is the distance between the right average edge of adjacent characters."), DefaultValue("0.125")]
        public string MICRCharSpacing
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203495)];
                // As with MICRCharWidths, the spacing list is kept as an unparsed string, and its
                // default comes from a resource entry.
                return o == null ? ResourceStrings.GetString(2108203517) : (string)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203495)] = value;
            }
        }

        
        [Category("Symbology - DataMatrix"), Description("Gets or sets the Encoding Name (Code Page) to be used for DataMatrix Byte Compaction mode. Default it ISO-8859-1."), DefaultValue("ISO-8859-1")]
        public string DataMatrixByteEncodingName
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203465)];
                // The value is stored as the caller's original text, either a name or a numeric
                // code page, not as a resolved Encoding object. ToString is used, so the getter
                // returns that text.
                return o == null ? ResourceStrings.GetString(2108214064) : o.ToString();
            }
            set
            {
                // Validation works by trying a lookup and discarding the result. The first attempt
                // treats the value as an encoding name such as "ISO-8859-1".
                try
                {
                    Encoding.GetEncoding(value);
                }
                catch
                {
                    try{
                        // If the name lookup fails, the value is retried as a numeric code page.
                        // For example, "1252" parses to 1252 and is looked up as a code page.
                        Encoding.GetEncoding(int.Parse(value));                
                    }
                    catch{
                        // Both kinds of failure end up as this ArgumentException. That covers an
                        // unknown name, a non-numeric string (int.Parse throws), an unknown code
                        // page, and null. Nothing is stored in any of these cases.
                        throw new ArgumentException(ResourceStrings.GetString(2108206978));                
                    }
                }
                ViewState[ResourceStrings.GetString(2108203465)] = value;
            }
        }

        private bool IsBarcodeRenderable()
        {
            // Returns the EnvironmentHelper result unchanged; no other condition is added here.
            return EnvironmentHelper.IsTargetProcess();
        }

        [Category("Symbology - EAN And UPC"), Description("Gets or sets whether the recommended Bar Width Adjustment for digits 1, 2, 7 and 8 by GS1 spec is enabled. Default is False."), DefaultValue(false)]
        public bool EanUpcAutoBWAfor1278DigitsEnabled
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203050)];
                return o == null ? false : (Boolean)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203050)] = value;
            }
        }

        /// <summary>
        /// Negative factors are rejected. Zero is accepted and means the feature is off, which is
        /// also the unset default.
        /// </summary>
        [Category("Symbology - EAN And UPC"), Description("Gets or sets the Magnification Factor for EAN/UPC barcodes. Default is 0 (Zero/Disabled)."), DefaultValue(0f)]
        public float EanUpcMagnificationFactor{
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203026)];
                return o == null ? 0 : (float)o;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentException(ResourceStrings.GetString(2108203122));

                ViewState[ResourceStrings.GetString(2108203026)] = value;
                // The factor is written to ViewState first because ApplyEanUpcMagnification reads
                // it back from there rather than taking it as a parameter. Reversing these two
                // lines would make it apply the previous factor.
                ApplyEanUpcMagnification();
            }
        }

        /// <summary>
        /// Scales the GS1 nominal EAN/UPC dimensions by the factor and writes them into BarWidth,
        /// BarHeight, GuardBarHeight and QuietZoneWidth. It also adjusts an existing border and,
        /// when DisplayCode is on, the font size. The values are computed once, from the Symbology
        /// current at that moment, so changing Symbology afterwards does not recompute them here.
        /// </summary>
        private void ApplyEanUpcMagnification()
        {
            float magFactor = 0;

            // An unset factor stays 0, so the method makes no changes at all.
            if (ViewState[ResourceStrings.GetString(2108203026)] != null)
                magFactor = (float)ViewState[ResourceStrings.GetString(2108203026)];

            // With a factor of 0, nothing is touched. Sizes produced by an earlier non-zero factor
            // are not restored to their previous values.
            if (magFactor > 0)
            {
                /*
                 * 
                 * U.P.C./EAN/JAN Symbol Specification:
                 * 
                 * Parameter                A      B      C      D      E      F       G      I       S
                 * Standard Dimensions      0.33   25.93  21.59  21.59  5      2.28    2.28   11      12
                 * 
                 * Dimension: A
                 *  Module width. See Note A.
                 * 
                 * Dimension: B                    
                 * Linear distance between the end of the left quiet zone and the beginning of the right quiet zone, inclusive of any optional supplements.
                 * Extended Differential in EAN-8 allows dimensions of C or F.
                 * 
                 * Dimension: C
                 * Height of the guard bars at the beginning and end of symbol, inclusive of the optional height for extended symbol characters (Extended Differential,
                 * Color Difference). Also includes height for 2 and 5 digit Add-On symbols, when part of the same symbol. Extended Differential in EAN-8, digits 5, 6, 8
                 * and 9 allows height of F. See Note C.
                 * 
                 * Dimension: D
                 *  Height of normal symbol characters. Also includes height for 2 and 5 digit Add-On symbols, when part of the same symbol. Extended
                 *  Differential in EAN-8, digits 5, 6, 8 and 9 allows height of F.
                 * 
                 * Dimension: F
                 * To be used only for EAN-8 symbol with Extended Differential; height of guard bars and height of normal characters for digits 5, 6, 8 and 9 in Extended
                 *  Differential. See Note 1 and 2.
                 * 
                 * Dimension: G
                 * To be used only for EAN-8 symbol with Extended Differential; height of normal symbol characters for digits 0-4 and 7 in Extended Differential
                 * 
                 * Dimension: I
                 * Left quiet zone. See Note A. 
                 */


                double normalModuleDim = 25.91;                
                
                //EAN-8 and other similar symbols (Ean8, Ean8CCA, Ean8CCB, Jan8 and EanVelocity)
                if ((Symbology == Symbology.Ean8) || (Symbology == Symbology.Ean8CCA || Symbology == Symbology.Ean8CCB || Symbology == Symbology.Jan8 || Symbology == Symbology.EanVelocity) )
                    normalModuleDim = 21.30; //following the GS1 Specs for EAN-8

                // The nominal module width of 0.33 mm is converted into the control's BarcodeUnit.
                // All derived sizes below are therefore in that unit before scaling.
                double barWidth = BarcodeHelpers.Convert(BarcodeUnit.Millimeter, 0.330, BarcodeUnit);                
                // The bar height is 25.91 mm, or 21.30 mm for the EAN-8 family selected just
                // above, converted to BarcodeUnit.
                double barHeight = BarcodeHelpers.Convert(BarcodeUnit.Millimeter, normalModuleDim, BarcodeUnit);                
                // Guard bars extend five module widths beyond the normal bars. For a non-EAN-8
                // symbol that is 25.91 + 5 × 0.33 = 27.56 mm.
                double guardBarHeight = barHeight + (5 * barWidth);                    
                // The quiet zone is 11 modules wide, which is 11 × 0.33 = 3.63 mm.
                double quietZoneWidth = barWidth * 11;                

                //border in inches
                double borderWidth = BarcodeHelpers.Convert(BarcodeUnit.Inch, (double)(magFactor / 10), BarcodeUnit);
                
                // These assignments replace whatever bar and quiet-zone sizes were set before. For
                // example, with a factor of 2 on EAN-13, the values become 0.66 mm width, 51.82 mm
                // height, 55.12 mm guard height and 7.26 mm quiet zone, each expressed in
                // BarcodeUnit.
                this.BarWidth = barWidth * magFactor;
                this.BarHeight = barHeight * magFactor;
                this.GuardBarHeight = guardBarHeight * magFactor;
                this.QuietZoneWidth = quietZoneWidth * magFactor;
                
                //border support(validate whether is greater than 0)
                if (this.BorderWidth.Value > 0)
                    this.BorderWidth = new Unit(borderWidth, BarcodeHelpers.ToUnitType(BarcodeUnit));

                //set Font size if DisplayCode is true
                if (this.DisplayCode)
                {
                    // FontUnit built from a double is a point size, so the text grows with the
                    // factor. For example, a factor of 1.5 gives 12 pt.
                    this.Font.Size = new FontUnit((double)(8*magFactor));
                }
            }
        }

        /// <summary>
        /// This is a plain flag with no validation, stored and returned as given.
        /// </summary>
        [Category("Symbology - HIBC"), Description("Gets or sets whether the recommended Bar Width Adjustment for digits 1, 2, 7 and 8 by GS1 spec is enabled. Default is False."), DefaultValue(false)]
        public bool HibcUseIsoIec15434Encoding
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203138)];
                return o == null ? false : (Boolean)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203138)] = value;
            }
        }

        /// <summary>
        /// An empty string is the unset default. The pattern is stored without validation, so its
        /// validity is not checked when the property is set.
        /// </summary>
        [Category("Appearance"), Description("Gets or sets the string pattern to format the Code property. The result of the format process is the one which will be encoded! Based on String.Format(). Default value is empty (Disabled)."), DefaultValue("")]
        public string CodeFormatPattern
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203235)];
                return o == null ? string.Empty : o.ToString();
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203235)] = value;
            }
        }

        /// <summary>
        /// This works the same way as CodeFormatPattern but for the Text property. Empty is the
        /// unset default, and no validation is done on set.
        /// </summary>
        [Category("Appearance"), Description("Gets or sets the string pattern to format the Text property. Based on String.Format(). Default value is empty (Disabled)."), DefaultValue("")]
        public string TextFormatPattern
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203259)];
                return o == null ? string.Empty : o.ToString();
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203259)] = value;
            }
        }


        /// <summary>
        /// This is a plain rendering flag, false when unset.
        /// </summary>
        [Category("Appearance"), Description("Gets or sets a value that determines whether barcode drawing should use device-specific pixel settings during rendering. Default value is false."), DefaultValue(false)]
        public bool SnapsToDevicePixels
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108203219)];
                return o == null ? false : (Boolean)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108203219)] = value;
            }
        }


        [Category("Symbology - Han Xin Code"), Description("Gets or sets the Encoding Name (Code Page) to be used for Han Xin Code Byte Encoding mode. Default it ISO-8859-1."), DefaultValue("ISO-8859-1")]
        public string HanXinCodeByteEncodingName
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108210989)];
                // The default uses the same resource entry as DataMatrixByteEncodingName, so both
                // properties start from the same encoding name.
                return o == null ? ResourceStrings.GetString(2108214064) : o.ToString();
            }
            set
            {
                // The validation matches DataMatrixByteEncodingName. The value is tried as an
                // encoding name, then as a numeric code page, and any failure becomes an
                // ArgumentException with nothing stored.
                try
                {
                    Encoding.GetEncoding(value);
                }
                catch
                {
                    try
                    {
                        Encoding.GetEncoding(int.Parse(value));
                    }
                    catch
                    {
                        throw new ArgumentException(ResourceStrings.GetString(2108206978));
                    }
                }
                ViewState[ResourceStrings.GetString(2108210989)] = value;
            }
        }

        [Category("Symbology - Han Xin Code"), Description("Gets or sets the Han Xin Code Encoding to use on that symbology."), DefaultValue(typeof(HanXinCodeEncoding), "Auto"), TypeConverter(typeof(HanXinCodeEncoding))]
        public HanXinCodeEncoding HanXinCodeEncoding
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108210958)];
                // An unset value falls back to HanXinCodeEncoding.Auto. Any enum value is stored
                // without checking.
                return o == null ? HanXinCodeEncoding.Auto : (HanXinCodeEncoding)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108210958)] = value;
            }

        }

        [Category("Symbology - Han Xin Code"), Description("Gets or sets the Error Correction Level to apply for Han Xin Code symbology."), DefaultValue(typeof(HanXinCodeErrorCorrectionLevel), "L1"), TypeConverter(typeof(HanXinCodeErrorCorrectionLevel))]
        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211047)];
                // An unset value falls back to level L1. The setter accepts any value of the enum.
                return o == null ? HanXinCodeErrorCorrectionLevel.L1 : (HanXinCodeErrorCorrectionLevel)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108211047)] = value;
            }

        }

        [Category("Symbology - Han Xin Code"), Description("Gets or sets the Han Xin Code Version to use on that symbology."), DefaultValue(typeof(HanXinCodeVersion), "Auto"), TypeConverter(typeof(HanXinCodeVersion))]
        public HanXinCodeVersion HanXinCodeVersion
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108225086)];
                // An unset value falls back to Auto. No check ties the version to the chosen error
                // correction level or the data length.
                return o == null ? HanXinCodeVersion.Auto : (HanXinCodeVersion)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108225086)] = value;
            }

        }
        
        [Category("Symbology - Han Xin Code"), Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property."), DefaultValue(0.0417)]
        public double HanXinCodeModuleSize
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211020)];
                return o == null ? 0.0417 : (double)o;
            }
            set
            {
                // Zero and negative sizes throw before anything is stored. The default of 0.0417
                // is measured in BarcodeUnit, like the value set here.
                if (value <= 0)
                    throw new ArgumentException(ResourceStrings.GetString(2108206504));
                else
                    ViewState[ResourceStrings.GetString(2108211020)] = value;
            }
        }

        [Category("Symbology - Han Xin Code"), Description("Gets or sets whether tilde character should be processed when Han Xin Code is being generated."), DefaultValue(false)]
        public bool HanXinCodeProcessTilde
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211111)];
                return o == null ? false : (Boolean)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108211111)] = value;
            }
        }

        [Category("Symbology - ITF"), Description("Gets or sets the H mark type for the left side of ITF-14 barcode symbol. Default is None."), DefaultValue(typeof(ItfHmark), "None"), TypeConverter(typeof(ItfHmark))]
        public ItfHmark Itf14LeftHMark
        {
            get
            {
                // Each side's H mark is stored independently. An unset side reads as
                // ItfHmark.None.
                object o = ViewState[ResourceStrings.GetString(2108211076)];                
                return o == null ? ItfHmark.None : (ItfHmark)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108211076)] = value;
            }
        }

        [Category("Symbology - ITF"), Description("Gets or sets the H mark type for the right side of ITF-14 barcode symbol. Default is None."), DefaultValue(typeof(ItfHmark), "None"), TypeConverter(typeof(ItfHmark))]
        public ItfHmark Itf14RightHMark
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211097)];
                return o == null ? ItfHmark.None : (ItfHmark)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108211097)] = value;
            }
        }

                

        [Category("Artwork"), Description("Gets or sets the image file (path or Base64 string) that will be used as a pattern to fill all the bars that compose the barcode symbol. Note: this feature is not available when exporting the barcode symbol to EPS format."), DefaultValue("")]
        public string ArtBarImagePattern
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211183)];
                return o == null ? string.Empty : o.ToString();
            }
            set
            {
                // What is stored is the output of ResolveBase64ImageData, not the raw argument, so
                // the getter returns the resolved form. An empty default means no pattern fill.
                ViewState[ResourceStrings.GetString(2108211183)] = ResolveBase64ImageData(value);
            }
        }

        [Category("Artwork"), Description("Gets or sets the logo image file (path or Base64 string) that will be used to stamp it on top or bottom of the barcode symbol. Note: this feature is not available when exporting the barcode symbol to EPS format."), DefaultValue("")]
        public string ArtLogoImage
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211144)];
                return o == null ? string.Empty : o.ToString();
            }
            set
            {
                // As with ArtBarImagePattern, the value passes through ResolveBase64ImageData
                // before storage, and the getter returns that stored result.
                ViewState[ResourceStrings.GetString(2108211144)] = ResolveBase64ImageData(value);
            }
        }

        [Category("Artwork"), Description("Gets or sets the position of the logo image file on the barcode symbol. Default is Top."), DefaultValue(typeof(LogoPosition), "Top"), TypeConverter(typeof(LogoPosition))]
        public LogoPosition ArtLogoImagePosition
        {
            get
            {
                object o = ViewState[ResourceStrings.GetString(2108211163)];
                // An unset position reads as Top. The value only matters when ArtLogoImage is
                // non-empty.
                return o == null ? LogoPosition.Top : (LogoPosition)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108211163)] = value;
            }
        }
    }
}
