using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.ComponentModel;

namespace Neodynamic.WebControls.BarcodeProfessional
{
    /// <summary>
    /// Represents a web control to display barcode images on web pages.
    /// </summary>
    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
    {
        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public override Unit BorderWidth
        {
            get { return base.BorderWidth; }
            set
            {
                // Empty is allowed so the width can be cleared back to unset. Any unit type other
                // than Pixel, Cm, Inch or Mm throws, including Point, Pica, Em and Ex as well as
                // Percentage.
                if (value.IsEmpty || value.Type == UnitType.Pixel || value.Type == UnitType.Cm || value.Type == UnitType.Inch || value.Type == UnitType.Mm)
                    base.BorderWidth = value;
                else
                    throw new ArgumentException("BorderWidth value cannot be type of Percentage.", "BorderWidth");
            }
        }

        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public override BorderStyle BorderStyle { get { return base.BorderStyle; } }

        /// <summary>
        /// Gets or sets the height of barcode image.
        /// </summary>
        public override Unit Height
        {
            get { return base.Height; }
            set
            {
                // Same unit rule as BorderWidth: empty or an absolute unit is stored, and every
                // other unit type throws before base.Height changes.
                if (value.IsEmpty || value.Type == UnitType.Pixel || value.Type == UnitType.Cm || value.Type == UnitType.Inch || value.Type == UnitType.Mm)
                    base.Height = value;
                else
                    throw new ArgumentException("Height value cannot be type of Percentage.", "Height");
            }
        }
        /// <summary>
        /// Gets or sets the width of barcode image.
        /// </summary>
        public override Unit Width
        {
            get { return base.Width; }
            set
            {
                // Same unit rule as Height. Width and Height share it, so a size that passes one
                // check passes the other.
                if (value.IsEmpty || value.Type == UnitType.Pixel || value.Type == UnitType.Cm || value.Type == UnitType.Inch || value.Type == UnitType.Mm)
                    base.Width = value;
                else
                    throw new ArgumentException("Width value cannot be type of Percentage.", "Width");
            }
        }

        /// <summary>
        /// Gets or sets the additional text to show in the barcode image e.g.: Product ID. 
        /// Note: This is not the value to encode nor the Human Readable Text.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true),
        Description("Gets or sets the additional text to show in the barcode image e.g.: Product ID. Note: This is not the value to encode nor the Human Readable Text.")]
        public string Text
        {
            // A missing key gives the default. The view state keys identify saved settings, so
            // renaming one drops the values already held in pages' view state. This applies to
            // every key in this class, including unusual spellings such as "_DisplayStarStopChar".
            get { return ViewState["_Text"] == null ? string.Empty : ViewState["_Text"].ToString(); }
            // Leading and trailing whitespace is dropped, so "  A1 " reads back as "A1". A null
            // value throws NullReferenceException from Trim before anything is stored.
            set { ViewState["_Text"] = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the color of bars of the barcode.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Gets or sets the bars' color of the barcode.")]
        public Color BarColor
        {
            // Color is a struct, so the boxed value is unboxed here. A value stored under this key
            // by anything other than this setter would have to be a Color or the cast throws.
            get { return ViewState["_BarColor"] == null ? Color.Black : (Color)ViewState["_BarColor"]; }
            set { ViewState["_BarColor"] = value; }
        }

        /// <summary>
        /// Gets or sets the bar height of the barcode.
        /// </summary>
        [Category("Barcode"), DefaultValue(0.4), Description("Gets or sets the bars' height of the barcode. The unit of measure must be specified to BarcodeUnit property.")]
        public Double BarHeight
        {
            // The fallback must match the DefaultValue attribute (0.4). A mismatch makes the
            // designer write or omit the property wrongly. The unit comes from BarcodeUnit, not
            // from this value.
            get { return ViewState["_BarHeight"] == null ? 0.4 : (Double)ViewState["_BarHeight"]; }
            set
            {
                // Zero and negatives throw, and the stored value is left unchanged.
                if (value <= 0)
                    throw new ArgumentException("BarHeight value must be greater than Zero.");
                ViewState["_BarHeight"] = value;
            }
            
        }
        /// <summary>
        /// Gets or sets the bar width (also known as 'X') of the barcode.
        /// </summary>
        [Category("Barcode"), DefaultValue(0.01042), Description("Gets or sets the narrow bars' width of the barcode. In barcode terminology this is X value. The unit of measure must be specified to BarcodeUnit property.")]
        public Double BarWidth
        {
            // The fallback matches the DefaultValue attribute (0.01042), in BarcodeUnit units. The
            // cast to Double relies on the setter having boxed a double.
            get { return ViewState["_BarWidth"] == null ? 0.01042 : (Double)ViewState["_BarWidth"]; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("BarWidth value must be greater than Zero.");
                ViewState["_BarWidth"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Bar Width Adjustment.
        /// </summary>
        [Category("Barcode"), DefaultValue(0), Description("Gets or sets the Bar Width Adjustment.")]
        public Double BarWidthAdjustment
        {
            // No range check: zero and negative adjustments are stored as given.
            get { return ViewState["_BarWidthAdj"] == null ? 0.0 : (Double)ViewState["_BarWidthAdj"]; }
            set{ ViewState["_BarWidthAdj"] = value; }
        }

        /// <summary>
        /// Gets or sets the bar ratio greater than 0 (also known as 'N') of the barcode. 
        /// Barcode symbologies can employ bars of two different widths: the narrow bars (X) and the wide bars which equals X * Ratio.
        /// </summary>
        [Category("Barcode"), DefaultValue(2), Description("Gets or sets the wide bars' width compared to the narrow bars' width. In barcode terminology this is N value.")]
        public Double BarRatio
        {
            // The fallback 2 is converted to Double by the conditional expression. Wide bars are
            // BarWidth * BarRatio, for example 0.01042 * 2 = 0.02084 with the defaults.
            get { return ViewState["_BarRatio"] == null ? 2 : (Double)ViewState["_BarRatio"]; }
            set
            {
                // Written as !(value > 0) so that NaN is rejected along with zero and negatives.
                if (!(value > 0))
                    throw new ArgumentException("BarRatio value must be greater than Zero.");
                
                ViewState["_BarRatio"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the rendering method.
        /// </summary>
        /// <remarks>
        /// To enhance performance in the barcode generation set this property to HttpHandler. IMPORTANT: if this property is set to HttpHandler you must add 
        /// the following entry in the Web.Config file under system.web node:
        /// &lt;httpHandlers&gt;&lt;add verb="*" path="BarcodeProfessional.aspx" type="Neodynamic.WebControls.BarcodeProfessional.BarcodeProfessional, Neodynamic.WebControls.BarcodeProfessional"/&gt;&lt;/httpHandlers&gt;
        /// </remarks>
        [Category("Caching And Rendering"), TypeConverter(typeof(RenderingMethod)), DefaultValue(typeof(RenderingMethod), "Default"), Description("Gets or sets the barcode rendering mechanism to be used. To enhance performance in the barcode generation set this property to HttpHandler. IMPORTANT: if this property is set to HttpHandler you must add the following entry in the Web.Config file under system.web node: <httpHandlers><add verb=\"*\" path=\"BarcodeProfessional.aspx\" type=\"Neodynamic.WebControls.BarcodeProfessional.BarcodeProfessional, Neodynamic.WebControls.BarcodeProfessional\"/></httpHandlers>")]
        public RenderingMethod RenderingMethod
        {
            // Unset means RenderingMethod.Default. Choosing HttpHandler needs the handler
            // registration described in the remarks.
            get { return ViewState["_RenderingMethod"] == null ? RenderingMethod.Default : (RenderingMethod)ViewState["_RenderingMethod"]; }
            set { ViewState["_RenderingMethod"] = value; }
        }

        /// <summary>
        /// Gets or sets the rotation angle to apply on the barcode image.
        /// </summary>
        [Category("Appearance"), TypeConverter(typeof(Rotate)), DefaultValue(typeof(Rotate), "None"), Description("Gets or sets the rotation angle to apply on the barcode image.")]
        public Rotate Rotate
        {
            get { return ViewState["_Rotation"] == null ? Rotate.None : (Rotate)ViewState["_Rotation"]; }
            set { ViewState["_Rotation"] = value; }
        }

        /// <summary>
        /// Gets or sets the number of segments per row to be used in GS1 DataBar Expanded Stacked or RSS Expanded Stacked symbologies.
        /// </summary>
        /// <remarks>
        /// It must be an even number ranging from 2 up to 22.
        /// </remarks>
        [Category("Symbology - GS1 DataBar Expanded Stacked"), DefaultValue(4), Description("Gets or sets the number of segments per row to be used in GS1 DataBar Expanded Stacked or RSS Expanded Stacked symbologies. It must be an even number ranging from 2 up to 22. Default is 4.")]
        public int SegmentsPerRow
        {
            // The fallback 4 matches the DefaultValue attribute. The setter stores the value as
            // given.
            get { return ViewState["_SegmentsPerRow"] == null ? 4 : (int)ViewState["_SegmentsPerRow"]; }
            set{ ViewState["_SegmentsPerRow"] = value; }
        }

        /// <summary>
        /// Gets or sets the start character for Codabar symbology.
        /// </summary>
        [Category("Symbology - Codabar"), TypeConverter(typeof(CodabarStartStopChar)), DefaultValue(typeof(CodabarStartStopChar), "A"), Description("Gets or sets the start character for Codabar symbology. Possible values are: A, B, C or D.")]
        public CodabarStartStopChar CodabarStartChar
        {
            // The fallbacks are A for start and B for stop, matching their DefaultValue
            // attributes.
            get { return ViewState["_CodaStartChar"] == null ? CodabarStartStopChar.A : (CodabarStartStopChar)ViewState["_CodaStartChar"]; }
            set { ViewState["_CodaStartChar"] = value; }
        }

        /// <summary>
        /// Gets or sets the stop character for Codabar symbology.
        /// </summary>
        [Category("Symbology - Codabar"), TypeConverter(typeof(CodabarStartStopChar)), DefaultValue(typeof(CodabarStartStopChar), "B"), Description("Gets or sets the stop character for Codabar symbology. Possible values are: A, B, C or D.")]
        public CodabarStartStopChar CodabarStopChar
        {
            get { return ViewState["_CodaStopChar"] == null ? CodabarStartStopChar.B : (CodabarStartStopChar)ViewState["_CodaStopChar"]; }
            set { ViewState["_CodaStopChar"] = value; }
        }

        /// <summary>
        /// Gets or sets whether start and stop characters must be displayed in the barcode image.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), Description("Gets or sets whether start and stop characters must be displayed in the barcode image.")]
        public Boolean DisplayStartStopChar
        {
            get { return ViewState["_DisplayStarStopChar"] == null ? true : (Boolean)ViewState["_DisplayStarStopChar"]; }
            set { ViewState["_DisplayStarStopChar"] = value; }
        }

        /// <summary>
        /// Gets or sets the value to encode.
        /// </summary>
        [Bindable(true), DefaultValue(""), Category("Barcode"), Description("Gets or sets the value to encode.")]
        public string Code
        {
            get { return ViewState["_Value"] == null ? string.Empty : ViewState["_Value"].ToString(); }
            // Unlike Text and HumanReadableText, the value is stored untrimmed, so leading and
            // trailing spaces are part of what is encoded.
            set { ViewState["_Value"] = value; }
        }

        /// <summary>
        /// Gets or sets whether guard bars must be drawn.
        /// </summary>
        [Category("Symbology - EAN And UPC"), DefaultValue(true), Description("Gets or sets whether guard bars must be drawn.")]
        public Boolean GuardBar
        {
            // Unset means guard bars are drawn; only an explicit false turns them off.
            get { return ViewState["_Guardbar"] == null ? true : (Boolean)ViewState["_Guardbar"]; }
            set { ViewState["_Guardbar"] = value; }
        }

        /// <summary>
        /// Gets or sets the height of guard bars.
        /// </summary>
        [Category("Symbology - EAN And UPC"), DefaultValue(0.5), Description("Gets or sets the guard bars' height. The unit of measure must be specified to BarcodeUnit property.")]
        public Double GuardBarHeight
        {
            // The fallback 0.5 matches DefaultValue and is in BarcodeUnit units. The setter stores
            // the value as given.
            get { return ViewState["_GuardbarHeight"] == null ? 0.5 : (Double)ViewState["_GuardbarHeight"]; }
            set { ViewState["_GuardbarHeight"] = value; }
        }

        /// <summary>
        /// Gets or sets the Human Readable Text.
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(""), Description("Gets or sets the Human Readable Text to be displayed instead of the value to encode specified in the Code property.")]
        public string HumanReadableText
        {
            get { return ViewState["_HText"] == null ? string.Empty : ViewState["_HText"].ToString(); }
            // Trimmed like Text. A null value throws before storing, so the previous text stays.
            set { ViewState["_HText"] = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the char set to use in the Code 128 symbology.
        /// </summary>
        [Category("Symbology - Code 128"), TypeConverter(typeof(Code128)), DefaultValue(typeof(Code128), "Auto"), Description("Gets or sets the characters set to use in the Code 128 symbology. Possible values are: Auto, A, B or C.")]
        public Code128 Code128CharSet
        {
            get { return ViewState["_Code128CharSet"] == null ? Code128.Auto : (Code128)ViewState["_Code128CharSet"]; }
            set { ViewState["_Code128CharSet"] = value; }
        }
	
        /// <summary>
        /// Gets or sets the tall bar height of Planet symbology.
        /// </summary>
        [Category("Symbology - Planet"), DefaultValue(0.135), Description("Gets or sets the tall bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        public Double PlanetHeightTallBar
        {
            // The fallbacks are 0.135 for the tall bar and 0.06 for the short bar, matching their
            // attributes. The setters reject zero and negatives but do not compare tall with
            // short.
            get { return ViewState["_PlanetHeightTallBar"] == null ? 0.135 : (Double)ViewState["_PlanetHeightTallBar"]; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Tall Bar height value must be greater than Zero.");

                ViewState["_PlanetHeightTallBar"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the short bar height of Planet symbology.
        /// </summary>
        [Category("Symbology - Planet"), DefaultValue(0.06), Description("Gets or sets the short bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        public Double PlanetHeightShortBar
        {
            get { return ViewState["_PlanetHeightShortBar"] == null ? 0.06 : (Double)ViewState["_PlanetHeightShortBar"]; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Short Bar height value must be greater than Zero.");
                
                ViewState["_PlanetHeightShortBar"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the taller bar height of Postnet symbology.
        /// </summary>
        [Category("Symbology - Postnet"), DefaultValue(0.135), Description("Gets or sets the tall bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        public Double PostnetHeightTallBar
        {
            // Same defaults and checks as the Planet heights, kept under separate keys so the two
            // symbologies can differ.
            get { return ViewState["_PostnetHeightTallBar"] == null ? 0.135 : (Double)ViewState["_PostnetHeightTallBar"]; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Tall Bar height value must be greater than Zero.");
                
                ViewState["_PostnetHeightTallBar"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the short bar height of Postnet symbology.
        /// </summary>
        [Category("Symbology - Postnet"), DefaultValue(0.06), Description("Gets or sets the short bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.")]
        public Double PostnetHeightShortBar
        {
            get { return ViewState["_PostnetHeightShortBar"] == null ? 0.06 : (Double)ViewState["_PostnetHeightShortBar"]; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Short Bar height value must be greater than Zero.");
                
                ViewState["_PostnetHeightShortBar"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the symbology of the barcode.
        /// </summary>
        [Category("Barcode"), TypeConverter(typeof(Symbology)), DefaultValue(typeof(Symbology), "Code39"),
        Editor("Neodynamic.WebControls.Design.SymbologyEditor, Neodynamic.WebControls.Design.BarcodeProfessional, Version=7.0.2000.0, Culture=neutral, PublicKeyToken=c6b33c3093a0d4cd", typeof(System.Drawing.Design.UITypeEditor)),
        Description("Gets or sets the barcode symbology to generate.")]
        public Symbology Symbology
        {
            // Unset means Code39, matching the DefaultValue attribute.
            get { return ViewState["_Symbology"] == null ? Symbology.Code39 : (Symbology)ViewState["_Symbology"]; }
            set { ViewState["_Symbology"] = value; }
        }

        /// <summary>
        /// Gets or sets the quiet zone's width.
        /// </summary>
        [Category("Barcode"), DefaultValue(0.15), Description("Gets or sets the quiet zone's width. The unit of measure must be specified to BarcodeUnit property.")]
        public Double QuietZoneWidth
        {
            get { return ViewState["_QuietZoneWidth"] == null ? 0.15 : (Double)ViewState["_QuietZoneWidth"]; }
            set
            {
                // Zero is accepted and means no quiet zone; only negative widths throw.
                if (value < 0)
                    throw new ArgumentException("QuietZone width value must be greater or equal to Zero.");
                ViewState["_QuietZoneWidth"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the image format.
        /// </summary>
        [Category("Appearance"), TypeConverter(typeof(BarcodeImageFormat)), DefaultValue(typeof(BarcodeImageFormat), "Gif"), Description("Gets or sets the barcode image format to render.")]
        public BarcodeImageFormat ImageFormat
        {
            // Unset means Gif. The BackColor adjustment happens only in the setter, so the default
            // Gif never changes BackColor.
            get { return (ViewState["_ImageFormat"] == null ? BarcodeImageFormat.Gif : (BarcodeImageFormat)ViewState["_ImageFormat"]); }
            set { 
                // JPEG has no alpha channel, so a fully transparent background is replaced with
                // opaque white before the format is stored. TIFF gets the same treatment.
                if(value == BarcodeImageFormat.Jpeg || value == BarcodeImageFormat.Tiff)
                {
                    // Only alpha 0 is replaced; a partly transparent BackColor is kept. The change
                    // is one-way: switching back to Gif later leaves BackColor white, and setting
                    // BackColor transparent afterwards is not blocked here.
                    if (BackColor.A <= 0)
                        BackColor = Color.White;
                }
                ViewState["_ImageFormat"] = value; 
            }
        }

        /// <summary>
        /// Gets or sets whether the value to encode must be displayed in the barcode image.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), Description("Gets or sets whether the value to encode must be displayed in the barcode image.")]
        public Boolean DisplayCode
        {
            // Unset means the encoded value is shown; only an explicit false hides it.
            get { return ViewState["_DisplayCode"] == null ? true : (Boolean)ViewState["_DisplayCode"]; }
            set { ViewState["_DisplayCode"] = value; }
        }

        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        [Category("Appearance"), TypeConverter(typeof(Alignment)), DefaultValue(typeof(Alignment), "AboveCenter"), Description("Gets or sets the text alignment for Text property.")]
        public Alignment TextAlignment
        {
            get { return ViewState["_TextAlign"] == null ? Alignment.AboveCenter : (Alignment)ViewState["_TextAlign"]; }
            set
            {
                // The new value is stored before the comparison, so TextAlignment reads the new
                // value even if the CodeAlignment setter runs. CodeAlignment moves only when the
                // two would be equal; an already different CodeAlignment is left as it is.
                ViewState["_TextAlign"] = value;
                //text alignment is for text, so barcode alignment has to be the opposite
                if (value.Equals(this.CodeAlignment))
                    this.CodeAlignment = GetOppositeAlignment(value);
            }
        }
    }
}
