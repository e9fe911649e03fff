using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Text.RegularExpressions;


namespace Neodynamic.WebControls.BarcodeProfessional
{
    #region BarcodeProfessional
    /// <summary>
    /// Barcode Professional WebControl. 
    /// </summary>
    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
    {
        /// <summary>
        /// Gets or sets whether tilde character should be processed when MaxiCode code is being generated.
        /// When setting true, the tilde hasn't to be escaped (e.g. ~n instead of ~~n).
        /// </summary>
        [
        Description("Gets or sets whether tilde character should be processed when MaxiCode code is being generated."),
        Category("Symbology - MaxiCode"),
        DefaultValue(false),
        ]
        public bool MaxiCodeProcessTilde
        {
            get
            {
                // Every property in this part follows the same pattern. A null ViewState entry
                // means the property was never set, so the getter returns a default that must
                // match the DefaultValue attribute. Otherwise the designer writes or omits markup
                // wrongly. The direct cast throws InvalidCastException if a value of another type
                // was ever stored under the same key, so each property needs its own
                // ResourceStrings id.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204866)];
                if (vs == null) return false;
                return (bool)vs;
            }

            set
            {
                // The value goes into ViewState so that it survives postbacks. Values set before
                // ViewState tracking starts are not saved with the page's view state.
                this.ViewState[ResourceStrings.GetString(2108204866)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Symbol Index for a Structured Appended MaxiCode. Its value must be 1 up to 8 and must be less than the value in MaxiCodeSymbolCount property. 
        /// </summary>
        [
        Description("Gets or sets the Symbol Index for a Structured Appended MaxiCode. Its value must be 1 up to 8 and must be less than the value in MaxiCodeSymbolCount property."),
        Category("Symbology - MaxiCode"),
        DefaultValue(1),
        ]
        public int MaxiCodeSymbolIndex
        {
            get
            {
                // Default is 1. The setter stores any integer without checking it against
                // MaxiCodeSymbolCount.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204893)];
                if (vs == null) return 1;
                return (int)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204893)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of MaxiCode symbols in a Structured Appended format. Its value must be less than or equal to 8.
        /// </summary>
        [
        Description("Gets or sets the number of MaxiCode symbols in a Structured Appended format. Its value must be less than or equal to 8."),
        Category("Symbology - MaxiCode"),
        DefaultValue(1),
        ]
        public int MaxiCodeSymbolCount
        {
            get
            {
                // Default is 1. As with the index, the setter stores the value without a range
                // check.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204983)];
                if (vs == null) return 1;
                return (int)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204983)] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the barcode image must be converted to monochrome a.k.a. Black and White 1 bit per pixel format. 
        /// </summary>
        [
        Description("Gets or sets a value indicating whether the barcode image must be converted to monochrome a.k.a. Black and White 1 bit per pixel format."),
        Category("Appearance"),
        DefaultValue(false),
        ]
        public bool Monochrome
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204945)];
                if (vs == null) return false;
                return (bool)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204945)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the checksum mode to be used on MSI symbology.
        /// </summary>
        [
        TypeConverter(typeof(MsiChecksum)),
        DefaultValue(MsiChecksum.OneMod10),
        Description("Gets or sets the checksum mode to be used on MSI symbology."),
        Category("Symbology - MSI")
        ]
        public MsiChecksum MsiChecksum
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108205026)];
                // ViewState holds the boxed enum, and the cast turns it back into the enum. The
                // fallback must match the DefaultValue attribute, OneMod10.
                if (vs == null) return MsiChecksum.OneMod10;
                return (MsiChecksum)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108205026)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - QR Code"),
        DefaultValue(0.0417),
        ]
        public double QRCodeModuleSize
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108205044)];
                // This fallback must equal the DefaultValue attribute, 0.0417. If it doesn't, a
                // control left at its default is reported as changed.
                if (vs == null) return 0.0417;
                return (double)vs;
            }

            set
            {
                // Zero and negative sizes are rejected. Any positive value is stored unchanged,
                // and its unit is the one set in BarcodeUnit, so 0.0417 means different physical
                // sizes under different units.
                if (value <= 0) throw new ArgumentException(ResourceStrings.GetString(2108206504));
                this.ViewState[ResourceStrings.GetString(2108205044)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for QR Code Byte Compaction mode. Default it ISO-8859-1.
        /// </summary>
        [
        DefaultValue("ISO-8859-1"),
        Category("Symbology - QR Code"),
        Description("Gets or sets the Encoding Name (Code Page) to be used for QR Code Byte Compaction mode. Default it ISO-8859-1."),
        ]
        public string QRCodeByteEncodingName
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108205003)];
                // When nothing has been set, the fallback comes from ResourceStrings and not from
                // a literal. Keep it in step with the DefaultValue attribute so that designer
                // reset and markup serialization agree with what the getter returns.
                if (vs == null) return ResourceStrings.GetString(2108214064);
                return vs.ToString();
            }

            set
            {
                //check if encoding code page is valid...
                try
                {
                    // A name is tried first. If that throws, the same text is parsed as an integer
                    // and tried as a code page number, so both an encoding name and a code page
                    // number written as text are accepted.
                    Encoding.GetEncoding(value);
                }
                catch
                {
                    // Int32.Parse throws on null and on non-numeric text, so a value that is
                    // neither a known encoding name nor a known code page ends in the
                    // ArgumentException below. The bare catches swallow every exception type from
                    // both attempts, so callers only ever see ArgumentException from this setter.
                    try
                    {
                        Encoding.GetEncoding(Int32.Parse(value));
                    }
                    catch
                    {
                        throw new ArgumentException(ResourceStrings.GetString(2108206978));
                    }
                }

                // The text is stored exactly as the caller gave it, not as the encoding's
                // canonical name, so the getter returns the same spelling that was set. Whatever
                // reads this value later must again accept either a name or a numeric code page.
                this.ViewState[ResourceStrings.GetString(2108205003)] = value;
            }
        }


        /// <summary>
        /// Gets or sets the QR Code Encoding to use on that symbology.
        /// </summary>
        [
        TypeConverter(typeof(QRCodeEncoding)),
        DefaultValue(QRCodeEncoding.Auto),
        Category("Symbology - QR Code"),
        Description("Gets or sets the QR Code Encoding to use on that symbology."),
        ]
        public QRCodeEncoding QRCodeEncoding
        {
            get
            {
                // The fallback is Auto, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204584)];
                if (vs == null) return QRCodeEncoding.Auto;
                return (QRCodeEncoding)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204584)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Error Correction Level to apply for QR Code symbology.
        /// </summary>
        [
        TypeConverter(typeof(QRCodeErrorCorrectionLevel)),
        DefaultValue(QRCodeErrorCorrectionLevel.M),
        Category("Symbology - QR Code"),
        Description("Gets or sets the Error Correction Level to apply for QR Code symbology."),
        ]
        public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel
        {
            get
            {
                // The fallback is M, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108200742)];
                if (vs == null) return QRCodeErrorCorrectionLevel.M;
                return (QRCodeErrorCorrectionLevel)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108200742)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the QR Code Version to use on that symbology.
        /// </summary>
        [
        TypeConverter(typeof(QRCodeVersion)),
        DefaultValue(QRCodeVersion.Auto),
        Category("Symbology - QR Code"),
        Description("Gets or sets the QR Code Version to use on that symbology."),
        ]
        public QRCodeVersion QRCodeVersion
        {
            get
            {
                // The fallback is Auto, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204605)];
                if (vs == null) return QRCodeVersion.Auto;
                return (QRCodeVersion)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204605)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the USPS FIM pattern to use on that symbology.
        /// </summary>
        [
        TypeConverter(typeof(FIM)),
        DefaultValue(FIM.A),
        Category("Symbology - USPS FIM"),
        Description("Gets or sets the USPS FIM pattern to use on that symbology."),
        ]
        public FIM UspsFimPattern
        {
            get
            {
                // The fallback is FIM.A, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204561)];
                if (vs == null) return FIM.A;
                return (FIM)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204561)] = value;
            }
        }


        /// <summary>
        /// Gets or sets the number of horizontal bars to be drawn.
        /// </summary>
        [
        Description("Gets or sets the number of horizontal bars to be drawn."),
        Category("Symbology - USPS Horizontal Bars"),
        DefaultValue(10),
        ]
        public int UspsHorizontalBarsCount
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204646)];
                // The fallback is 10, the same value the DefaultValue attribute declares.
                if (vs == null) return 10;
                return (int)vs;
            }

            set
            {
                // Zero and negative counts throw. The smallest accepted value is 1.
                if (value > 0) this.ViewState[ResourceStrings.GetString(2108204646)] = value;
                else throw new ArgumentException(ResourceStrings.GetString(2108206546));
            }
        }

        /// <summary>
        /// Gets or sets the Telepen Encoding to use on that symbology.
        /// </summary>
        [
        TypeConverter(typeof(TelepenEncoding)),
        Description("Gets or sets the Telepen Encoding to use on that symbology."),
        DefaultValue(TelepenEncoding.Ascii),
        Category("Symbology - Telepen"),
        ]
        public TelepenEncoding TelepenEncoding
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204612)];
                if (vs == null) return TelepenEncoding.Ascii;
                return (TelepenEncoding)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204612)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of Pharmacode Thin Bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Category("Symbology - Pharmacode"),
        Description("Gets or sets the width of Pharmacode Thin Bars. The unit of measure must be specified to BarcodeUnit property."),
        DefaultValue(0.0208)
        ]
        public double PharmacodeThinBarWidth
        {
            get
            {
                // Unlike the other properties, the Pharmacode width and spacing setters store any
                // double, including zero or negative values. Nothing here ties the thin width to
                // the thick width.
                object vs = this.ViewState[ResourceStrings.GetString(2108204634)];
                if (vs == null) return 0.0208;
                return (double)vs;

            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204634)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of Pharmacode Thick Bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the width of Pharmacode Thick Bars. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - Pharmacode"),
        DefaultValue(0.0625)
        ]
        public double PharmacodeThickBarWidth
        {
            get
            {
                object vs = this.ViewState[ResourceStrings.GetString(2108204727)];
                if (vs == null) return 0.0625;
                return (double)vs;

            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204727)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the gap between Pharmacode bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the gap between Pharmacode bars. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - Pharmacode"),
        DefaultValue(0.0417)
        ]
        public double PharmacodeBarsSpacing
        {
            get
            {
                object vs = this.ViewState[ResourceStrings.GetString(2108204693)];
                if (vs == null) return 0.0417;
                return (double)vs;

            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204693)] = value;
            }
        }


        /// <summary>
        /// Gets or sets the temporary storage for the barcode content when rendering
        /// the src attribute of the HTML Image Tag representing the barcode image. 
        /// </summary>
        [
        TypeConverter(typeof(TemporaryStorage)),
        Category("Caching And Rendering"),
        DefaultValue(TemporaryStorage.Default),
        Description("Gets or sets the temporary storage for the barcode content when rendering the src attribute of the HTML Image Tag representing the barcode image.")
        ]
        public TemporaryStorage TemporaryStorage
        {
            get
            {
                // The fallback is TemporaryStorage.Default, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204785)];
                if (vs == null) return TemporaryStorage.Default;
                return (TemporaryStorage)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204785)] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether imaging quantification process must be applied in order to obtain high quality barcodes in GIF format.
        /// </summary>
        [
        Description("Gets or sets whether imaging quantification process must be applied in order to obtain high quality barcodes in GIF format."),
        Category("Appearance"),
        DefaultValue(false)
        ]
        public bool HighQualityGif
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204744)];
                if (vs == null) return false;
                return (bool)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108204744)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Segment Index for a Macro PDF417 symbol. Its value must be 0 (zero) up to 99998 and must be less than the value in Pdf417SegmentCount property. 
        /// </summary>
        [
        Description("Gets or sets the Segment Index for a Macro PDF417 symbol. Its value must be 0 (zero) up to 99998 and must be less than the value in Pdf417SegmentCount property."),
        Category("Symbology - PDF417"),
        DefaultValue(0),
        ]
        public int Pdf417SegmentIndex
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204765)];
                // The fallback is 0, which is also the lowest index the setter accepts.
                if (vs == null) return 0;
                return (int)vs;
            }

            set
            {
                // The index is checked against the count as it stands when the index is set, and
                // the count setter never rechecks the index. So set Pdf417SegmentCount before
                // Pdf417SegmentIndex. With a count of 5, an index of 4 is stored and an index of 5
                // throws. A count of 0, the default, turns this check off.
                if (Pdf417SegmentCount > 0 && value >= Pdf417SegmentCount) throw new ArgumentException(ResourceStrings.GetString(2108204342));
                // This range check runs after the count check, so a value that fails both, such as
                // 100000 with a count of 10, gets the count message. The bounds are inclusive, so
                // 0 and 99998 are both stored.
                if (value < 0 || value > 99998) throw new ArgumentException(ResourceStrings.GetString(2108204356));
                this.ViewState[ResourceStrings.GetString(2108204765)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of Macro PDF417 symbols. Its value must be less than or equal to 99999.
        /// </summary>
        [
        Description("Gets or sets the number of Macro PDF417 symbols. Its value must be less than or equal to 99999."),
        Category("Symbology - PDF417"),
        DefaultValue(0),
        ]
        public int Pdf417SegmentCount
        {
            get
            {
                // The fallback is 0. That value disables the index-against-count check in
                // Pdf417SegmentIndex.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204430)];
                if (vs == null) return 0;
                return (int)vs;
            }

            set
            {
                // Only values above 99999 are rejected here. 99999 itself is stored. Changing the
                // count leaves a previously stored Pdf417SegmentIndex as it was.
                if (value > 99999) throw new ArgumentException(ResourceStrings.GetString(2108204519));
                this.ViewState[ResourceStrings.GetString(2108204430)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the File ID of the Macro PDF417 symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 000 and 899) and must be the same for all data segments. 
        /// </summary>
        [
        DefaultValue("000"),
        Description("Gets or sets the File ID of the Macro PDF417 symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 000 and 899) and must be the same for all data segments."),
        Category("Symbology - PDF417")
        ]
        public string Pdf417FileId
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108204077)];
                // The fallback comes from ResourceStrings. It is returned as is and is not run
                // through the pattern check used by the setter.
                if (vs == null) return ResourceStrings.GetString(2108215238);
                return (string)vs;
            }

            set
            {
                // Regex.IsMatch throws ArgumentNullException for a null value, so null fails with
                // that exception instead of the ArgumentException below. The pattern is defined by
                // Pdf417Encoder, so any change to what counts as a valid file ID belongs there.
                if (!Regex.IsMatch(value, Pdf417Encoder.FileIdentifierPattern)) throw new ArgumentException(ResourceStrings.GetString(2108204032));
                this.ViewState[ResourceStrings.GetString(2108204077)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ratio of the height to the overall width of the PDF417 symbol. Its value must be 0 (zero) up to 1 (one).
        /// </summary>
        [
        Description("Gets or sets the ratio of the height to the overall width of the PDF417 symbol. Its value must be 0 (zero) up to 1 (one)."),
        Category("Symbology - PDF417"),
        DefaultValue(0),
        ]
        public double Pdf417AspectRatio
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108199818)];
                // The fallback 0 is the lower bound of the range the setter accepts.
                if (vs == null) return 0;
                return (double)vs;
            }

            set
            {
                // Both bounds are inclusive, so 0 (the default) and 1 are stored, while -0.01 and
                // 1.01 throw.
                if (value < 0 || value > 1) throw new ArgumentException(ResourceStrings.GetString(2108204275));
                this.ViewState[ResourceStrings.GetString(2108199818)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the MicroPDF417 version (a predefined combinations of numbers of columns and rows) to be generated. 
        /// </summary>
        [
        Category("Symbology - PDF417"),
        Description("Gets or sets the MicroPDF417 version (a predefined combinations of numbers of columns and rows) to be generated."),
        DefaultValue(MicroPdf417Version.Auto),
        TypeConverter(typeof(MicroPdf417Version))
        ]
        public MicroPdf417Version MicroPdf417Version
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108201165)];
                // The fallback is Auto, matching the DefaultValue attribute.
                if (vs == null) return MicroPdf417Version.Auto;
                return (MicroPdf417Version)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108201165)] = value;
            }
        }


        /// <summary>
        /// Gets or sets the Micro QR Code Version to use on that symbology.
        /// </summary>
        [
        TypeConverter(typeof(MicroQRCodeVersion)),
        DefaultValue(MicroQRCodeVersion.Auto),
        Category("Symbology - QR Code"),
        Description("Gets or sets the Micro QR Code Version to use on that symbology."),
        ]
        public MicroQRCodeVersion MicroQRCodeVersion
        {
            get
            {
                // The fallback is Auto, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108200779)];
                if (vs == null) return MicroQRCodeVersion.Auto;
                return (MicroQRCodeVersion)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108200779)] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ISBT 128 Data Structure to be generated.
        /// </summary>
        [
        TypeConverter(typeof(Isbt128DataStructure)),
        DefaultValue(Isbt128DataStructure.DS001),
        Category("Symbology - ISBT 128"),
        Description("Gets or sets the ISBT 128 Data Structure to be generated."),
        ]
        public Isbt128DataStructure Isbt128DataStructure
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108203826)];
                // The fallback is DS001, matching the DefaultValue attribute.
                if (vs == null) return Isbt128DataStructure.DS001;
                return (Isbt128DataStructure)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108203826)] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the Human Readable Text is formatted as specified by HIBC Standards i.e. Zeros are displayed as Slashed-Zeros and the Space character is displayed as an Underscore.
        /// </summary>
        [
        DefaultValue(true),
        Category("Symbology - HIBC"),
        Description("Gets or sets whether the Human Readable Text is formatted as specified by HIBC Standards i.e. Zeros are displayed as Slashed-Zeros and the Space character is displayed as an Underscore."),
        ]
        public bool HibcFormatHumanReadableText
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108203789)];
                // This is the one flag in this part that defaults to true, so an unset entry means
                // the HIBC text formatting is on.
                if (vs == null) return true;
                return (bool)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108203789)] = value;
            }
        }


        /// <summary>
        /// Gets or sets whether quiet zones are used for drawing Text and/or Code properties.        
        /// </summary>
        [
        Description("Gets or sets whether quiet zones are used for drawing Text and/or Code properties."),
        Category("Appearance"),
        DefaultValue(false)
        ]
        public bool UseQuietZoneForText
        {
            get
            {
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108203887)];
                if (vs == null) return false;
                return (bool)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108203887)] = value;
            }
        }


        /// <summary>
        /// Gets or sets whether absolute full URL must be used when rendering the source attribute of the barcode image tag
        /// </summary>
        [
        DefaultValue(false),
        Bindable(true),
        Category("Caching And Rendering"),
        Description("Gets or sets whether absolute full URL must be used when rendering the source attribute of the barcode image tag.")
        ]
        public bool UseAbsoluteUrl
        {
            get
            {
                // The fallback is false, matching the DefaultValue attribute.
                object vs = (object)this.ViewState[ResourceStrings.GetString(2108203849)];
                if (vs == null) return false;
                return (bool)vs;
            }

            set
            {
                this.ViewState[ResourceStrings.GetString(2108203849)] = value;
            }
        }

    }//end-of-class
    #endregion

}//end-of-namespace
