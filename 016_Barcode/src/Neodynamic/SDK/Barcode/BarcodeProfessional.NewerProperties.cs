using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Drawing;

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Allows you to quickly and easily add barcodes into any .NET applications
    /// </summary>
    public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, ICloneable
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether EANUPCAdd-on 12/78 digits are to be automatcally formatted with a bar-width adjustment and group separators to give a more defined visual grouping after digit 8 (or digit 13 in the case of two-dimensional composite)
        /// </summary>
        public bool EanUpcAutoBWAfor1278DigitsEnabled
        {
            get
            {
                return engine.GetCompositeFlag();
            }
            set
            {
                // This is a plain pass-through to the engine with no validation. Any value is
                // accepted.
                engine.SetCompositeFlag(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the barcode magnification factor
        /// </summary>
        /// <value>The eanupc magnification factor.</value>
        /// <returns>
        /// A <see cref="System.Single">Single</see>.
        /// </returns>
        public float EanUpcMagnificationFactor
        {
            get
            {
                return magnificationFactor;
            }
            set
            {
                // Zero is accepted and stored, but ApplyMagnification does nothing at zero, so the
                // sizes already in place are kept. Only negative values throw.
                if (value < 0)
                {
                    throw new ArgumentException("Minimum value is 0.0");
                }

                magnificationFactor = value;
                // Each call recomputes every size from fixed base values times the current factor,
                // so repeated assignments do not compound. It also overwrites any BarWidth,
                // BarHeight, GuardBarHeight, QuietZoneWidth, BorderWidth or Font set earlier by
                // hand.
                ApplyMagnification();
            }
        }

        /// <summary>
        /// Derives EAN/UPC dimensions from the stored factor. It reads Symbology, BarcodeUnit,
        /// BorderWidth and DisplayCode only when it runs, so their values at that moment decide the
        /// result. Example at factor 1 with BarcodeUnit in millimetres: BarWidth 0.33, BarHeight
        /// 25.91, GuardBarHeight 25.91 + 5 × 0.33 = 27.56, QuietZoneWidth 11 × 0.33 = 3.63, border
        /// 0.1 in = 2.54, font size 8. At factor 2 every one of these doubles: 0.66, 51.82, 55.12,
        /// 7.26, 5.08 and 16.
        /// </summary>
        private void ApplyMagnification()
        {
            // The guard keeps a zero factor from producing zero-sized bars and a zero-sized Font.
            if (magnificationFactor > 0)
            {

                double eanupc_height_in_mm = 25.91;

                // The EAN-8 family (Ean8, its CCA and CCB composites, Jan8 and EanVelocity) uses
                // the shorter base height. Every other symbology, including ones that are not
                // EAN/UPC, gets 25.91.
                if (Symbology == Symbology.Ean8 || Symbology == Symbology.Ean8CCA || Symbology == Symbology.Ean8CCB || Symbology == Symbology.Jan8 || Symbology == Symbology.EanVelocity)
                {
                    eanupc_height_in_mm = 21.3;
                }

                const double eanupc_numquietmodules_padding = 11.0;
                const double eanupc_numguidemodules_padding = 5.0;

                // This holds 0.33 mm expressed in the current BarcodeUnit and becomes the base
                // BarWidth, despite its name. All later sums are in that unit, so adding it to
                // barheight is consistent.
                double barheight_in_mm = BarcodeUtils2.ConvertUnits(BarcodeUnit.Millimeter, 0.33, BarcodeUnit);
                double barheight = BarcodeUtils2.ConvertUnits(BarcodeUnit.Millimeter, eanupc_height_in_mm, BarcodeUnit);

                // The guard bars extend 5 modules past the normal bar height. This is computed
                // before scaling, so the extra length grows with the factor as well.
                double guidebarheight = (barheight + eanupc_numguidemodules_padding * barheight_in_mm);
                double quietZoneWidth = (barheight_in_mm * eanupc_numquietmodules_padding);

                // The border is 1/10 inch per unit of magnification, converted to the current
                // unit. For example, factor 1.5 gives 0.15 in.
                double border = BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, magnificationFactor / 10f, BarcodeUnit);

                // These are the only four sizes scaled unconditionally. Border and font depend on
                // the checks below.
                BarWidth = barheight_in_mm * magnificationFactor;
                BarHeight = barheight * magnificationFactor;
                GuardBarHeight = guidebarheight * magnificationFactor;
                QuietZoneWidth = quietZoneWidth * magnificationFactor;

                // The border is rescaled only when one is already drawn. A zero BorderWidth stays
                // zero, so magnification never switches a border on.
                if (BorderWidth > 0)
                {
                    BorderWidth = border;
                }
                // When the code text is hidden, the font is left at whatever size it had.
                if (DisplayCode == true)
                {
                    // The new Font keeps only the family. The System.Drawing constructor used here
                    // gives the regular style and a size in points, so any bold or italic setting
                    // is dropped. The size is 8 pt per unit of factor.
                    Font = new Font(Font.FontFamily, 8 * magnificationFactor);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a value indicating whether to use ISO/IEC 15434 Enconding for HIBCPDFModules                 
        /// </summary>
        /// <value><c>true</c> if [hibc use iso iec15434 encoding]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool HibcUseIsoIec15434Encoding
        {
            get
            {
                return engine.GetHibcAddChecksum();
            }
            set
            {
                engine.SetHibcAddChecksum(value);
            }
        }

        /// <summary>
        /// Gets or sets the code format pattern used by certain symbologies such as HIBCPDFModules
        /// </summary>
        /// <value>The code format.</value>
        /// <returns>
        /// A <see cref="System.String">String</see>.
        /// </returns>
        public string CodeFormatPattern
        {
            get
            {
                return engine.GetCodeFormat();
            }
            set
            {
                // The pattern is stored without checks. An invalid pattern is not rejected at
                // assignment time.
                engine.SetCodeFormat(value);
            }
        }

        /// <summary>
        /// Gets or sets the human readable text format pattern used by certain symbologies such as HIBCPDFModules
        /// </summary>
        /// <value>The text format.</value>
        /// <returns>
        /// A <see cref="System.String">String</see>.
        /// </returns>
        public string TextFormatPattern
        {
            get
            {
                return engine.GetTextFormat();
            }
            set
            {
                engine.SetTextFormat(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the barcode should snap to device pixels
        /// </summary>
        /// <value><c>true</c> if [snaps to device pixels]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool SnapsToDevicePixels
        {
            get
            {
                return engine.GetSnapsToDevicePixels();
            }
            set
            {
                engine.SetSnapsToDevicePixels(value);
            }
        }
        /// <summary>
        /// Gets or Set the name of an IANA registered character set encoding to process as byte input text of Han Xin Code
        /// </summary>
        /// <value>The name of the han xin code byte encoding.</value>
        /// <returns>
        /// A <see cref="System.String">String</see>.
        /// </returns>
        public string HanXinCodeByteEncodingName
        {
            get
            {
                return engine.GetHanXinEncodingName();
            }
            set
            {
                engine.SetHanXinEncodingName(value);
            }
        }


        /// <summary>
        /// Gets or Sets the encoding mode of Han Xin Code
        /// </summary>
        /// <value>The han xin code encoding.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.HanXinCodeEncoding">HanXinCodeEncoding</see>.
        /// </returns>
        public HanXinCodeEncoding HanXinCodeEncoding
        {
            get
            {
                return engine.GetHanXinEncoding();
            }
            set
            {
                engine.SetHanXinEncoding(value);
            }
        }

        /// <summary>
        /// Gets or Sets the Error Correction Level of Han Xin Code
        /// </summary>
        /// <value>The han xin code error correction level.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.HanXinCodeErrorCorrectionLevel">HanXinCodeErrorCorrectionLevel</see>.
        /// </returns>
        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
        {
            get
            {
                return engine.GetHanXinErrorCorrection();
            }
            set
            {
                engine.SetHanXinErrorCorrection(value);
            }
        }

        /// <summary>
        /// Gets or Sets the version (aka size) of Han Xin Code
        /// </summary>
        /// <value>The han xin code version.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.HanXinCodeVersion">HanXinCodeVersion</see>.
        /// </returns>
        public HanXinCodeVersion HanXinCodeVersion
        {
            get
            {
                return engine.GetHanXinVersion();
            }
            set
            {
                engine.SetHanXinVersion(value);
            }
        }

        /// <summary>
        /// Gets or Sets the module size of Han Xin Code. Size specified is in unit of pixel
        /// </summary>
        /// <value>The size of the han xin code module.</value>
        /// <returns>
        /// A <see cref="System.Double">Double</see>.
        /// </returns>
        public double HanXinCodeModuleSize
        {
            get
            {
                return engine.GetHanXinModuleSize();
            }
            set
            {
                // Zero and negative module sizes throw before reaching the engine. Any positive
                // value, however small, is passed on unchanged.
                if (value <= 0)
                {
                    throw new ArgumentException(ArgumentExceptionMessages.Invalid_moduleSize);
                }
                engine.SetHanXinModuleSize(value);
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating if the text data should be analyzed for ECI char sets markups or single-shift ECI escapes
        /// </summary>
        /// <value><c>true</c> if [han xin code process tilde]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool HanXinCodeProcessTilde
        {
            get
            {
                return engine.GetHanXinProcessTilde();
            }
            set
            {
                engine.SetHanXinProcessTilde(value);
            }
        }
        #endregion

        /// <summary>
        /// Gets or Sets whether and how the segment number is to be marked up in the centre-left conterminous corner for unsequenced symbols
        /// </summary>
        /// <value>The itf14 left H mark.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.ItfHmark">ItfHmark</see>.
        /// </returns>
        public ItfHmark Itf14LeftHMark
        {
            get
            {
                return engine.GetItfLeftHmark();
            }
            set
            {
                engine.SetItfLeftHmark(value);
            }
        }

        /// <summary>
        /// Gets or Sets whether and how the segement range is to be marked up in the centre-right corterminous corner
        /// </summary>
        /// <value>The itf14 right H mark.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.ItfHmark">ItfHmark</see>.
        /// </returns>
        public ItfHmark Itf14RightHMark
        {
            get
            {
                return engine.GetItfRightHmark();
            }
            set
            {
                engine.SetItfRightHmark(value);
            }
        }


        #region Output properties

        /// <summary>
        /// Gets the output settings used by Image Streaming methods to generate the barcode image in the specified format 
        /// </summary>
        /// <value>The output settings.</value>
        /// <returns>
        /// A <see cref="System.Collections.Hashtable">Hashtable</see>.
        /// </returns>
        public System.Collections.Hashtable OutputSettings
        {
            get
            {
                // There is no setter, so this table is the engine's own instance and cannot be
                // replaced through this property.
                return engine.GetRenderInfo();
            }
        }

        /// <summary>
        /// Gets or Sets the patterns used to identify image data in the barcode text for creating the Art Barcode
        /// </summary>
        /// <value>The art bar image pattern.</value>
        /// <returns>
        /// A <see cref="System.String">String</see>.
        /// </returns>
        public string ArtBarImagePattern
        {
            get
            {
                return engine.GetLogoFormat();
            }
            set
            {
                // The value goes through ResolveImageData before it is stored. The getter returns
                // the stored result, which need not equal the string that was assigned.
                engine.SetLogoFormat(ResolveImageData(value));
            }
        }


        /// <summary>
        /// Gets or Sets the file name of the image to be added on top of bars as a logo 
        /// </summary>
        /// <value>The art logo image.</value>
        /// <returns>
        /// A <see cref="System.String">String</see>.
        /// </returns>
        public string ArtLogoImage
        {
            get
            {
                return engine.GetLogoSource();
            }
            set
            {
                // The file name is resolved the same way as ArtBarImagePattern. Reading the
                // property back may give the resolved form rather than the input.
                engine.SetLogoSource(ResolveImageData(value));
            }
        }


        /// <summary>
        /// Gets or Sets the position of the logo imaged to be added on top of bars
        /// </summary>
        /// <value>The art logo image position.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.LogoPosition">LogoPosition</see>.
        /// </returns>
        public LogoPosition ArtLogoImagePosition
        {
            get
            {
                return engine.GetLogoPosition();
            }
            set
            {
                engine.SetLogoPosition(value);
            }
        }

        /// <summary>
        /// Gets or Sets the logo image percentage. Size specified is in percent (% of the barcode image)
        /// </summary>
        /// <value>The art logo image percentage.</value>
        /// <returns>
        /// A <see cref="System.Int32">Int32</see>.
        /// </returns>
        public int ArtLogoImagePercentage
        {
            get
            {
                return engine.GetLogoSize();
            }
            set
            {
                engine.SetLogoSize(value);
            }
        }


        /// <summary>
        /// Gets or Sets the logo image opacity. Opacity is in percentage 1% (max transparency) to 100% (min transparency)
        /// </summary>
        /// <value>The art logo image opacity.</value>
        /// <returns>
        /// A <see cref="System.Int32">Int32</see>.
        /// </returns>
        public int ArtLogoImageOpacity
        {
            get
            {
                return engine.GetLogoTransparency();
            }
            set
            {
                // Both ends are inclusive: 1 and 100 are accepted. Zero is rejected, so a logo
                // cannot be set to be fully hidden through this property.
                if (value < 1 || value > 100)
                {
                    throw new ArgumentOutOfRangeException(ArgumentExceptionMessages.Opacity_outofRange);
                }
                engine.SetLogoTransparency(value);
            }
        }

        #endregion

        #region GS1 DataMatrix and DataBarExpanded properties

        /// <summary>
        /// Gets or Sets a value indicating whether fail encoding if HRI text input does not conform to GS1 syntax rules (when HRI text input is in bracketed AI Element Strings format)
        /// </summary>
        /// <value><c>true</c> if [GS1 data strict validation]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool GS1DataStrictValidation
        {
            get
            {
                return engine.GetGs1Enabled();
            }
            set
            {
                engine.SetGs1Enabled(value);
            }
        }
        #endregion


        #region DotCode properties


        /// <summary>
        /// Gets or Sets the module size of DotCode. Size specified is in unit of pixel
        /// </summary>
        /// <value>The size of the dot code module.</value>
        /// <returns>
        /// A <see cref="System.Double">Double</see>.
        /// </returns>
        public double DotCodeModuleSize
        {
            get
            {
                return engine.GetDotCodeModuleSize();
            }
            set
            {
                // Zero and negative sizes are rejected. No upper limit is checked here.
                if (value <= 0)
                {
                    throw new ArgumentException(ArgumentExceptionMessages.Invalid_moduleSize);
                }
                engine.SetDotCodeModuleSize(value);
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating if the text data should be analyzed for encodation optimization markups or Macro 05 and 06 symbols
        /// </summary>
        /// <value><c>true</c> if [dot code process tilde]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool DotCodeProcessTilde
        {
            get
            {
                return engine.GetProcessTilde();
            }
            set
            {
                engine.SetProcessTilde(value);
            }
        }


        /// <summary>
        /// Gets or Sets the number of columns desired
        /// </summary>
        /// <value>The dot code columns.</value>
        /// <returns>
        /// A <see cref="System.Int32">Int32</see>.
        /// </returns>
        public int DotCodeColumns
        {
            get
            {
                return engine.GetDotCodeColumns();
            }
            set
            {
                // The only accepted values are 0 or 6 and above. Negative numbers also fail this
                // test and throw, because they are non-zero and at most 5.
                if (value != 0 && value <= 5)
                {
                    throw new ArgumentException(ArgumentExceptionMessages.DotCode_Columns);
                }

                engine.SetDotCodeColumns(value);
            }
        }

        /// <summary>
        /// Gets or Sets the number of rows desired
        /// </summary>
        /// <value>The dot code rows.</value>
        /// <returns>
        /// A <see cref="System.Int32">Int32</see>.
        /// </returns>
        public int DotCodeRows
        {
            get
            {
                return engine.GetDotCodeRows();
            }
            set
            {
                // Same rule as DotCodeColumns: 0 or at least 6. Any other value, including a
                // negative one, throws.
                if (value != 0 && value <= 5)
                {
                    throw new ArgumentException(ArgumentExceptionMessages.DotCode_Rows);
                }

                engine.SetDotCodeRows(value);
            }
        }

        /// <summary>
        /// Gets or Sets the width to height ratio of DotCode
        /// </summary>
        /// <value>The dot code aspect ratio.</value>
        /// <returns>
        /// A <see cref="System.String">String</see>.
        /// </returns>
        public string DotCodeAspectRatio
        {
            get
            {
                return engine.GetDotCodeEncodingName();
            }
            set
            {
                engine.SetDotCodeEncodingName(value);
            }
        }

        /// <summary>
        /// Gets or Sets the module shape of DotCode
        /// </summary>
        /// <value>The dot code module shape.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.DotCodeModuleShape">DotCodeModuleShape</see>.
        /// </returns>
        public DotCodeModuleShape DotCodeModuleShape
        {
            get
            {
                return engine.GetDotCodeModuleShape();
            }
            set
            {
                engine.SetDotCodeModuleShape(value);
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating if when drawing the barcode fits into the destination rectangle preserving aspect ratio
        /// </summary>
        /// <value><c>true</c> if [fit proportional]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool FitProportional
        {
            get
            {
                return fitProportional;
            }
            set
            {
                // This flag lives on this object, not on the engine, unlike most settings in this
                // file. The comparison only skips redundant writes and has no other effect.
                if (fitProportional != value)
                {
                    fitProportional = value;
                }
            }
        }


        /// <summary>
        /// Gets or Sets the BorderRadius
        /// </summary>
        /// <value>The radius of the border.</value>
        /// <returns>
        /// A <see cref="System.Double">Double</see>.
        /// </returns>
        public double BorderRadius
        {
            get
            {
                return engine.GetBorderRadius();
            }
            set
            {
                engine.SetBorderRadius(value);
            }
        }
        #endregion

        #region Data Matrix properties

        /// <summary>
        /// Gets or Sets whether or not mixed rectangular and square formats should be considered during automatic encoding mode
        /// </summary>
        /// <value><c>true</c> if [data matrix include rect formats in auto mode]; otherwise, <c>false</c>.</value>
        /// <returns>
        /// A <see cref="System.Boolean">Boolean</see>.
        /// </returns>
        public bool DataMatrixIncludeRectFormatsInAutoMode
        {
            get
            {
                return engine.GetUseDotModules();
            }
            set
            {
                engine.SetUseDotModules(value);
            }
        }

        #endregion

        #region Pharmacode 2D properties

        /// <summary>
        /// Gets or Sets how the trigger mark is to be processed. Affects input data containing 'latent mark'
        /// </summary>
        /// <value>The pharmacode2 D trigger mark.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.Pharmacode2DTriggerMark">Pharmacode2DTriggerMark</see>.
        /// </returns>
        public Pharmacode2DTriggerMark Pharmacode2DTriggerMark
        {
            get
            {
                return engine.GetPharmacode2DTriggerMark();
            }
            set
            {
                engine.SetPharmacode2DTriggerMark(value);
            }
        }

        /// <summary>
        /// Gets or Sets which Pharmacode 2-Track symbol Color Fields to display
        /// </summary>
        /// <value>The pharmacode2 D color fields.</value>
        /// <returns>
        /// A <see cref="Neodynamic.SDK.Barcode.Pharmacode2DColorFields">Pharmacode2DColorFields</see>.
        /// </returns>
        public Pharmacode2DColorFields Pharmacode2DColorFields
        {
            get
            {
                return engine.GetPharmacode2DColorFields();
            }
            set
            {
                engine.SetPharmacode2DColorFields(value);
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 1
        /// </summary>
        /// <value>The color of the pharmacode2 D field1.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField1
        {
            get
            {
                // The engine stores a packed ARGB integer, so the getter returns a Color without a
                // name. A value set as Color.Red reads back with the same ARGB value, but
                // System.Drawing's Color equality against Color.Red is false. Compare with
                // ToArgb() instead.
                return Color.FromArgb(engine.GetPharmacode2DColor1());
            }
            set
            {
                // Only the ARGB value survives the round trip; the colour name and its
                // known-colour status are lost.
                engine.SetPharmacode2DColor1(value.ToArgb());
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 2
        /// </summary>
        /// <value>The color of the pharmacode2 D field2.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField2
        {
            get
            {
                // The same ARGB round trip as field 1 applies: compare the read-back value by
                // ToArgb(), not by Color equality with a named colour.
                return Color.FromArgb(engine.GetPharmacode2DColor2());
            }
            set
            {
                engine.SetPharmacode2DColor2(value.ToArgb());
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 3
        /// </summary>
        /// <value>The color of the pharmacode2 D field3.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField3
        {
            get
            {
                // The stored value is a packed ARGB integer. Named-colour identity is lost, as
                // with the other colour fields.
                return Color.FromArgb(engine.GetPharmacode2DColor3());
            }
            set
            {
                engine.SetPharmacode2DColor3(value.ToArgb());
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 4
        /// </summary>
        /// <value>The color of the pharmacode2 D field4.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField4
        {
            get
            {
                // ARGB round trip. The returned Color carries no name even if a named colour was
                // assigned.
                return Color.FromArgb(engine.GetPharmacode2DColor4());
            }
            set
            {
                engine.SetPharmacode2DColor4(value.ToArgb());
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 5
        /// </summary>
        /// <value>The color of the pharmacode2 D field5.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField5
        {
            get
            {
                // ARGB round trip. Equality checks against named colours should use ToArgb().
                return Color.FromArgb(engine.GetPharmacode2DColor5());
            }
            set
            {
                engine.SetPharmacode2DColor5(value.ToArgb());
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 6
        /// </summary>
        /// <value>The color of the pharmacode2 D field6.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField6
        {
            get
            {
                // ARGB round trip, as with the other Pharmacode 2D colour fields.
                return Color.FromArgb(engine.GetPharmacode2DColor6());
            }
            set
            {
                engine.SetPharmacode2DColor6(value.ToArgb());
            }
        }


        /// <summary>
        /// Gets or Sets the Color Field 7
        /// </summary>
        /// <value>The color of the pharmacode2 D field7.</value>
        /// <returns>
        /// A <see cref="System.Drawing.Color">Color</see>.
        /// </returns>
        public Color Pharmacode2DColorField7
        {
            get
            {
                // ARGB round trip. The alpha channel is kept, so a transparent colour stays
                // transparent.
                return Color.FromArgb(engine.GetPharmacode2DColor7());
            }
            set
            {
                engine.SetPharmacode2DColor7(value.ToArgb());
            }
        }


        #endregion
    }
}
