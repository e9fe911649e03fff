/*
 * Exposes extra barcode settings of the web control, each held in ViewState so that a value set
 * during one request is stored with the page's view state and read back on postback. Every getter
 * returns a fixed fallback while its key is absent and otherwise unboxes the stored object, so
 * each key must only ever hold its property's type. The key strings match the property names, so
 * renaming a key makes previously saved state read as the fallback. ResolveBase64ImageData turns
 * either an image file path or Base64 text into Base64 image data.
 */
using System;

namespace Neodynamic.WebControls.BarcodeProfessional
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    // Properties that the control's own files read and write (CreateOptions, Clone, the settings
    // codec, the image tag) and that no piece of the class declared. Each keeps its value in
    // ViewState under its own name, like TiffCompression. ResolveBase64ImageData comes from the
    // WinForms edition (part 001).
    public partial class BarcodeProfessional : WebControl
    {
        [Category("Barcode"), Description("Gets or sets what output type Barcode Professional will generate if an error occurs during barcode rendering. Default is BlankImage."), DefaultValue(typeof(ErrorBehavior), "BlankImage")]
        public ErrorBehavior ErrorBehavior
        {
            get
            {
                object o = ViewState["ErrorBehavior"];
                // A null lookup means the property was never set on this control, so BlankImage
                // applies. Once a value is set, the stored value wins even when it equals
                // BlankImage.
                return o == null ? ErrorBehavior.BlankImage : (ErrorBehavior)o;
            }
            set { ViewState["ErrorBehavior"] = value; }
        }

        [Category("Behavior"), Description("Gets or sets whether the barcode image is embedded in the img tag as Base64 data instead of being requested by URL. Default is false."), DefaultValue(false)]
        public bool EmbedAsBase64Image
        {
            get
            {
                object o = ViewState["EmbedAsBase64Image"];
                // Unboxing needs an exact bool; anything else stored under this key makes the cast
                // throw InvalidCastException.
                return o == null ? false : (bool)o;
            }
            set { ViewState["EmbedAsBase64Image"] = value; }
        }

        [Category("Barcode"), Description("Gets or sets whether to strictly validate the specified GS1 Element Strings i.e. Application Identifier plus Data Field based on GS1 General Specifications rules. Default is false."), DefaultValue(false)]
        public bool GS1DataStrictValidation
        {
            get
            {
                object o = ViewState["GS1DataStrictValidation"];
                return o == null ? false : (bool)o;
            }
            set { ViewState["GS1DataStrictValidation"] = value; }
        }

        /// <summary>
        /// When changing a default, change both the getter's fallback and the DefaultValue
        /// attribute. The two are independent, and only the getter decides the runtime value.
        /// </summary>
        [Category("Layout"), Description("Gets or sets whether the barcode symbol is created by automatically calculating the bars or modules sizes so it fits the available area (Width - Height) proportinaly. Default is false."), DefaultValue(false)]
        public bool FitProportional
        {
            get
            {
                object o = ViewState["FitProportional"];
                return o == null ? false : (bool)o;
            }
            set { ViewState["FitProportional"] = value; }
        }

        /// <summary>
        /// The setter's parameter is a double, so assigning through the property always stores a
        /// double, which is what the getter's unboxing cast requires.
        /// </summary>
        [Category("Appearance"), Description("Gets or sets the barcode border's radius. The unit of measure must be specified to BarcodeUnit property."), DefaultValue(0.0)]
        public double BorderRadius
        {
            get
            {
                object o = ViewState["BorderRadius"];
                return o == null ? 0.0 : (double)o;
            }
            set { ViewState["BorderRadius"] = value; }
        }

        [Category("Artistic Settings"), Description("Gets or sets the percentage used to resize the logo image based on the barcode symbol size. Default is 20."), DefaultValue(20)]
        public int ArtLogoImagePercentage
        {
            get
            {
                object o = ViewState["ArtLogoImagePercentage"];
                // 20 is used only while nothing is stored; the setter accepts any int, including
                // zero or negative values, without checking.
                return o == null ? 20 : (int)o;
            }
            set { ViewState["ArtLogoImagePercentage"] = value; }
        }

        [Category("Artistic Settings"), Description("Gets or sets the opacity [from 1 to 100 (fully opaque)] of the image logo file. Default is 100."), DefaultValue(100)]
        public int ArtLogoImageOpacity
        {
            get
            {
                object o = ViewState["ArtLogoImageOpacity"];
                // Falls back to 100; the 1 to 100 range in the description is not checked by this
                // setter, so out-of-range values are stored as given.
                return o == null ? 100 : (int)o;
            }
            set { ViewState["ArtLogoImageOpacity"] = value; }
        }

        [Category("Symbology - MaxiCode"), Description("Gets or sets whether the MaxiCode symbol is drawn by using a Pixel Based method; otherwise, a Vector based method is used."), DefaultValue(false)]
        public bool MaxiCodeDrawPixelBasedSymbol
        {
            get
            {
                object o = ViewState["MaxiCodeDrawPixelBasedSymbol"];
                return o == null ? false : (bool)o;
            }
            set { ViewState["MaxiCodeDrawPixelBasedSymbol"] = value; }
        }

        [Category("Symbology - DataMatrix"), Description("Gets or sets whether to consider Rectangular DataMatrix Formats when DataMatrixFormat is set to Auto. Default is false."), DefaultValue(false)]
        public bool DataMatrixIncludeRectFormatsInAutoMode
        {
            get
            {
                object o = ViewState["DataMatrixIncludeRectFormatsInAutoMode"];
                return o == null ? false : (bool)o;
            }
            set { ViewState["DataMatrixIncludeRectFormatsInAutoMode"] = value; }
        }

        /// <summary>
        /// 0.0417 is both the getter fallback and the attribute default; the unit it is measured in
        /// comes from BarcodeUnit, not from this property.
        /// </summary>
        [Category("Symbology - DotCode"), Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property."), DefaultValue(0.0417)]
        public double DotCodeModuleSize
        {
            get
            {
                object o = ViewState["DotCodeModuleSize"];
                return o == null ? 0.0417 : (double)o;
            }
            set { ViewState["DotCodeModuleSize"] = value; }
        }

        [Category("Symbology - DotCode"), Description("Gets or sets whether tilde character should be processed when DotCode is being generated."), DefaultValue(false)]
        public bool DotCodeProcessTilde
        {
            get
            {
                object o = ViewState["DotCodeProcessTilde"];
                return o == null ? false : (bool)o;
            }
            set { ViewState["DotCodeProcessTilde"] = value; }
        }

        [Category("Symbology - DotCode"), Description("Gets or sets the number of columns to use for DotCode symbology. Default is zero i.e. auto."), DefaultValue(0)]
        public int DotCodeColumns
        {
            get
            {
                object o = ViewState["DotCodeColumns"];
                // Zero is the automatic column count. With no range check here, a negative value
                // is stored and returned unchanged.
                return o == null ? 0 : (int)o;
            }
            set { ViewState["DotCodeColumns"] = value; }
        }

        [Category("Symbology - DotCode"), Description("Gets or sets the number of rows to use for DotCode symbology. Default is zero i.e. auto."), DefaultValue(0)]
        public int DotCodeRows
        {
            get
            {
                object o = ViewState["DotCodeRows"];
                // Zero likewise means an automatic row count.
                return o == null ? 0 : (int)o;
            }
            set { ViewState["DotCodeRows"] = value; }
        }

        [Category("Symbology - DotCode"), Description("Gets or sets the Columns (width) to Rows (height) Aspect Ratio for DotCode symbology. Aspect Ratio must be specified as C:R where C and R are integers e.g. 3:2"), DefaultValue("")]
        public string DotCodeAspectRatio
        {
            get
            {
                object o = ViewState["DotCodeAspectRatio"];
                // Unset returns string.Empty rather than null. The C:R text is not parsed or
                // validated here, so a value such as 3:2 is stored exactly as written.
                return o == null ? string.Empty : (string)o;
            }
            set { ViewState["DotCodeAspectRatio"] = value; }
        }

        [Category("Symbology - DotCode"), Description("Gets or sets the shape of the modules that make the DotCode barcode symbol. Default is Circle."), DefaultValue(typeof(DotCodeModuleShape), "Circle")]
        public DotCodeModuleShape DotCodeModuleShape
        {
            get
            {
                object o = ViewState["DotCodeModuleShape"];
                // Circle when unset; the enum value is stored boxed and unboxed back by the cast.
                return o == null ? DotCodeModuleShape.Circle : (DotCodeModuleShape)o;
            }
            set { ViewState["DotCodeModuleShape"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the position of the Pharmacode 2D trigger mark. Default is Left."), DefaultValue(typeof(Pharmacode2DTriggerMark), "Left")]
        public Pharmacode2DTriggerMark Pharmacode2DTriggerMark
        {
            get
            {
                object o = ViewState["Pharmacode2DTriggerMark"];
                return o == null ? Pharmacode2DTriggerMark.Left : (Pharmacode2DTriggerMark)o;
            }
            set { ViewState["Pharmacode2DTriggerMark"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets which Pharmacode 2D color fields are drawn. Default is Standard."), DefaultValue(typeof(Pharmacode2DColorFields), "Standard")]
        public Pharmacode2DColorFields Pharmacode2DColorFields
        {
            get
            {
                object o = ViewState["Pharmacode2DColorFields"];
                return o == null ? Pharmacode2DColorFields.Standard : (Pharmacode2DColorFields)o;
            }
            set { ViewState["Pharmacode2DColorFields"] = value; }
        }

        /// <summary>
        /// Each of the eight color fields has its own key and a fixed default built by
        /// Color.FromArgb(int) when unset. Unlike the other properties, these declare no
        /// DefaultValue attribute.
        /// </summary>
        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 1.")]
        public Color Pharmacode2DColorField1
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField1"];
                return o == null ? Color.FromArgb(-10576834) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField1"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 2.")]
        public Color Pharmacode2DColorField2
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField2"];
                return o == null ? Color.FromArgb(-4702169) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField2"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 3.")]
        public Color Pharmacode2DColorField3
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField3"];
                return o == null ? Color.FromArgb(-11961661) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField3"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 4.")]
        public Color Pharmacode2DColorField4
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField4"];
                return o == null ? Color.FromArgb(-988412) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField4"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 5.")]
        public Color Pharmacode2DColorField5
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField5"];
                return o == null ? Color.FromArgb(-14146700) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField5"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 6.")]
        public Color Pharmacode2DColorField6
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField6"];
                return o == null ? Color.FromArgb(-6765919) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField6"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 7.")]
        public Color Pharmacode2DColorField7
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField7"];
                return o == null ? Color.FromArgb(-3440612) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField7"] = value; }
        }

        [Category("Symbology - Pharmacode2D"), Description("Gets or sets the color of the Pharmacode 2D color field 8.")]
        public Color Pharmacode2DColorField8
        {
            get
            {
                object o = ViewState["Pharmacode2DColorField8"];
                return o == null ? Color.FromArgb(-8769928) : (Color)o;
            }
            set { ViewState["Pharmacode2DColorField8"] = value; }
        }

        [Category("Symbology - Channel Code"), Description("Gets or sets the number of channels (3 to 8) of the Channel Code symbol. Default is 8."), DefaultValue(8)]
        public int ChannelCode
        {
            get
            {
                object o = ViewState["ChannelCode"];
                // Eight channels when unset; the 3 to 8 range appears only in the description, and
                // the setter stores any int.
                return o == null ? 8 : (int)o;
            }
            set { ViewState["ChannelCode"] = value; }
        }

        /// <summary>
        /// JAB Code has its own module size key, separate from DotCodeModuleSize, so changing one
        /// never affects the other even though both fall back to 0.0417.
        /// </summary>
        [Category("Symbology - JAB Code"), Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property."), DefaultValue(0.0417)]
        public double JABCodeModuleSize
        {
            get
            {
                object o = ViewState["JABCodeModuleSize"];
                return o == null ? 0.0417 : (double)o;
            }
            set { ViewState["JABCodeModuleSize"] = value; }
        }

        [Category("Symbology - JAB Code"), Description("Gets or sets the number of colors of the JAB Code symbol. Default is 8."), DefaultValue(8)]
        public int JABCodeColors
        {
            get
            {
                object o = ViewState["JABCodeColors"];
                // Eight colors when unset; the value is stored as given.
                return o == null ? 8 : (int)o;
            }
            set { ViewState["JABCodeColors"] = value; }
        }

        /// <summary>
        /// A path to an existing image file gives that image as Base64 PNG; any other text must
        /// already be Base64 and is kept as given.
        /// </summary>
        private string ResolveBase64ImageData(string value)
        {
            // File.Exists returns false for null, empty, malformed or inaccessible paths, so such
            // values fall through to the Base64 check.
            if (System.IO.File.Exists(value))
            {
                // The image and the stream are both disposed before returning; Image.FromFile
                // keeps the file locked until the image is disposed.
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(value))
                {
                    using (System.IO.MemoryStream imageStream = new System.IO.MemoryStream())
                    {
                        // Re-encoding as PNG yields one format whatever the source was, so a JPEG
                        // path gives Base64 of PNG bytes.
                        img.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                        return Convert.ToBase64String(imageStream.ToArray());
                    }
                    
                }
            }
            else
            {
                try
                {
                    // Decoded only to validate it: the decoded bytes are discarded and the
                    // caller's string is returned unchanged.
                    Convert.FromBase64String(value);
                    return value;
                }
                catch
                {
                    // The bare catch turns any decoding failure, including the
                    // ArgumentNullException for a null value, into an ArgumentException carrying a
                    // resource message.
                    throw new System.ArgumentException(ResourceStrings.GetString(-1988578632));
                }
            }

        }
    }
}
