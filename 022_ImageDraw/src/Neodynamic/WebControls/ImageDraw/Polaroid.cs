/*
 * Applies a framed panel effect to a bitmap: the source image is placed inside a sized, padded,
 * optionally rounded frame with a background fill, borders and a line of text. The public
 * properties hold the settings, and ApplyEffect converts the sizes with ImageLoader.DpiToPixels
 * and passes them all to ImageEffects.DrawTextPanel. The same settings are carried between
 * requests by SaveViewState and LoadViewState, which use the numeric keys of SaveAtts. ToXml and
 * FromXml write and read them as attributes of a "PolaroidData" element. Background, ImagePadding
 * and Font are created on first access, so their getters never return null.
 */
using System;
using System.Drawing;
using System.Web.UI;
using System.Xml;
using System.ComponentModel;
using System.Text;
using System.Drawing.Design;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Effect action with an editable set of frame, border and text settings, plus copy, view-state
    /// and XML round trips that must all be kept in step when a property is added.
    /// </summary>
    public sealed class Polaroid : Action
    {
        /// <summary>
        /// Numeric keys written as the first item of each view-state Pair; LoadViewState switches
        /// on these numbers, so changing a value makes state saved under the old number load into
        /// the wrong property or be ignored.
        /// </summary>
        private enum SaveAtts
        {
            Width = 1,
            Height = 2,
            ImageBorderColor = 3,
            BorderColor = 4,
            ForeColor = 5,
            Roundness = 6,
            Text = 7,
            TextAlignment = 8,
            TextQuality = 9,
            ImagePadding = 10,
            Background = 11,
            Font = 12,
            Corners = 13,
            ImageCorners = 14,
            BorderWidth = 15,
            ImageBorderWidth = 16
        }

        private int _width = 200;
        private int _height = 200;
        private Color _ImageBorderColor = Color.White;
        private Color _borderColor = Color.Black;
        private Color _foreColor = Color.Black;
        private int _roundness = 10;
        private string _text = String.Empty;
        private StringAlignment _textAlignment = StringAlignment.Center;
        private System.Drawing.Text.TextRenderingHint _textQuality = System.Drawing.Text.TextRenderingHint.AntiAlias;
        /// <summary>
        /// These three may stay null until first read; the Background, ImagePadding and Font
        /// getters create a default instance then.
        /// </summary>
        private Fill _background;
        private Padding _imagePadding;
        private Font _font;
        private int _borderWidth = 1;
        private int _imageBorderWidth = 1;
        /// <summary>
        /// Not assigned by either constructor, so both start at the enum's zero value until set.
        /// </summary>
        private Corners _corners;
        private Corners _imageCorners;

        /// <summary>
        /// Chains to the full constructor with the same defaults used by the field initializers and
        /// by the comparisons in SaveViewState.
        /// </summary>
        public Polaroid() : this(200, 200, new Padding(10, 10, 10, 30), Color.White, new Fill(), Color.Black, 10, new Font("Arial", 8F), Color.Black, String.Empty, System.Drawing.Text.TextRenderingHint.AntiAlias, StringAlignment.Center)
        {
        }

        /// <summary>
        /// Assigns the fields directly, so the range checks in the Width, Height and Roundness
        /// setters do not run for these arguments; null padding, background or font are replaced
        /// lazily by their getters.
        /// </summary>
        public Polaroid(int width, int height, Padding imagePadding, Color imageBorderColor, Fill background, Color borderColor, int roundness, Font font, Color foreColor, string text, System.Drawing.Text.TextRenderingHint textQuality, StringAlignment textAlignment)
        {
            _width = width;
            _height = height;
            _ImageBorderColor = imageBorderColor;
            _borderColor = borderColor;
            _foreColor = foreColor;
            _roundness = roundness;
            _text = text;
            _textAlignment = textAlignment;
            _textQuality = textQuality;
             _imagePadding = imagePadding;
            _background = background;
            _font = font;
        }

        [DefaultValue(200), Category("Layout"), Description("Gets or sets the polaroid width"), DesignerProperty]
        public int Width
        {
            get { return _width; }
            set
            {
                // Zero and negative sizes are rejected; the same check guards every later
                // assignment, including those made by Clone, LoadViewState and FromXml.
                if (value < 1) throw new ArgumentOutOfRangeException("Width", "Value must be greater than 0."); //do not localize.
                _width = value;
            }
        }

        [DefaultValue(200), Category("Layout"), Description("Gets or sets the polaroid height"), DesignerProperty]
        public int Height
        {
            get { return _height; }
            set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("Height", "Value must be greater than 0."); //do not localize.
                _height = value;
            }
        }

        [DefaultValue(typeof(Fill), null), Category("Appearance"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets the polaroid background"), DesignerProperty]
        public Fill Background
        {
            get
            {
                // Lazy creation means callers such as Clone and LoadViewState can set members on
                // the returned object without a null check.
                if (_background == null) _background = new Fill();
                return _background;
            }
        }
         
        [DefaultValue(typeof(Padding), null), NotifyParentProperty(true), Category("Layout"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets the amount of space to insert between the image and its margin in the polaroid."), DesignerProperty]
        public Padding ImagePadding
        {
            get
            {
                // Default padding is 10 on the left, top and right and 30 at the bottom, matching
                // the parameterless constructor.
                if (_imagePadding == null) _imagePadding = new Padding(10, 10, 10, 30);
                return _imagePadding;
            }
        }

        [DefaultValue(typeof(Color), "White"), Category("Appearance"), Description("Gets or sets the border color around the image"), DesignerProperty]
        public Color ImageBorderColor
        {
            get { return _ImageBorderColor; }
            set { _ImageBorderColor = value; }
        }

        [DefaultValue(1), Category("Layout"), Description("Gets or sets the width of the border around the image"), DesignerProperty]
        public int ImageBorderWidth
        {
            get { return _imageBorderWidth; }
            // A width below 1 throws, so a border drawn around the image is always at least one
            // unit wide.
            set { if (value < 1) throw new ArgumentOutOfRangeException("ImageBorderWidth", "Value must be greater than 0."); //do not localize.
            _imageBorderWidth = value; }
        }
     
        [DefaultValue(typeof(Corners), "All"), Category("Appearance"), Description("Gets or sets what image corners will be rounded."), DesignerProperty]
        public Corners ImageCorners
        {
            get { return _imageCorners; }
            set { _imageCorners = value; }
        }

        [DefaultValue(typeof(Color), "Black"), Category("Appearance"), Description("Gets or sets the polaroid border color"), DesignerProperty]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        [DefaultValue(1), Category("Layout"), Description("Gets or sets the width of the polaroid border"), DesignerProperty]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set { if (value < 1) throw new ArgumentOutOfRangeException("BorderWidth", "Value must be greater than 0."); //do not localize.
            _borderWidth = value; }
        }

        [DefaultValue(typeof(Corners), "All"), Category("Appearance"), Description("Gets or sets what polaroid corners will be rounded."), DesignerProperty]
        public Corners Corners
        {
            get { return _corners; }
            set { _corners = value; }
        }

        [DefaultValue(10), Category("Appearance"), Description("Gets or sets the corner roundness"), DesignerProperty]
        public int Roundness
        {
            get { return _roundness; }
            set
            {
                // Unlike the sizes, 0 is accepted here; only negative values throw.
                if (value < 0) throw new ArgumentOutOfRangeException("Roundness", "Value must be greater than or equal to 0.");//do not localize.
                _roundness = value;
            }
        }

        [DefaultValue(typeof(Color), "Black"), Category("Appearance"), Description("Gets or sets the color of the text"), DesignerProperty]
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        [DefaultValue(""), Category("Appearance"), Description("Gets or sets the polaroid text or caption"), DesignerProperty]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        [DefaultValue(typeof(System.Drawing.Text.TextRenderingHint), "AntiAlias"), Category("Appearance"), Description("Gets or sets the quality of the text"), DesignerProperty]
        public System.Drawing.Text.TextRenderingHint TextQuality
        {
            get { return _textQuality; }
            set { _textQuality = value; }
        }

        [DefaultValue(typeof(StringAlignment), "Center"), Category("Appearance"), Description("Gets or sets the alignment of the text"), DesignerProperty]
        public StringAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; }
        }

        [DefaultValue(typeof(Font), null), NotifyParentProperty(true), Description("Gets the font of the text"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance"), DesignerProperty]
        public Font Font
        {
            get
            {
                // Created as 8-point Arial when nothing has been assigned, matching the default
                // passed by the parameterless constructor.
                if (_font == null) _font = new Font("Arial", 8F);
                return _font;
            }
        }

        /// <summary>
        /// Returns a new bitmap built by ImageEffects.DrawTextPanel, or the unchanged input if
        /// drawing throws. Font conversion happens before the try block, so an exception there
        /// reaches the caller instead of falling back to the source image.
        /// </summary>
        internal override Bitmap ApplyEffect(Bitmap imageDraw)
        {
            GraphicsUnit pixelUnit = GraphicsUnit.Pixel;
            // Bounds are read in pixel units and rounded to whole pixels; they are used only to
            // size the background brush.
            Rectangle bounds = Rectangle.Round(imageDraw.GetBounds(ref pixelUnit));
            Bitmap result;
            using (StringFormat textFormat = new StringFormat())
            {
                textFormat.Alignment = this.TextAlignment;
                System.Drawing.Font drawFont = null;
                System.Drawing.Text.PrivateFontCollection privateFonts = null;
                // Without a custom font file the font is converted directly; with one, a private
                // font collection is created to hold the loaded family and must outlive the
                // drawing call.
                if (string.IsNullOrEmpty(this.Font.CustomFontFile))
                {
                    drawFont = this.Font.ToSystemFont();
                }
                else
                {
                    // Disposed in the finally block below, which runs after the using block has
                    // already disposed drawFont.
                    privateFonts = new System.Drawing.Text.PrivateFontCollection();
                    drawFont = this.Font.ToSystemFontWithCollection(privateFonts);
                }
                // Any exception from brush creation, unit conversion or drawing is swallowed here
                // and the input bitmap is returned as the result.
                try
                {
                    using (drawFont)
                    {
                        // Width, height, roundness, each padding side and both border widths go
                        // through DpiToPixels with the current Dpi before drawing; the border
                        // widths are then cast to float. For example, Width 200 becomes whatever
                        // pixel count DpiToPixels yields for 200 at that Dpi.
                        result = ImageEffects.DrawTextPanel(imageDraw, ImageLoader.DpiToPixels(this.Width, Dpi), ImageLoader.DpiToPixels(this.Height, Dpi), ImageLoader.DpiToPixels(this.Roundness, Dpi),
                            new Padding(ImageLoader.DpiToPixels(ImagePadding.Left, Dpi), ImageLoader.DpiToPixels(ImagePadding.Top, Dpi), ImageLoader.DpiToPixels(ImagePadding.Right, Dpi), ImageLoader.DpiToPixels(ImagePadding.Bottom, Dpi)),
                            this.ImageBorderColor, this.Background.CreateBrush(bounds), this.BorderColor, drawFont, ForeColor, Text,
                            TextQuality, textFormat, (float)ImageLoader.DpiToPixels(this.BorderWidth, Dpi), (float)ImageLoader.DpiToPixels(this.ImageBorderWidth, Dpi),
                            this.Corners, this.ImageCorners);
                    }
                }
                catch
                {
                    //error. return the source image.
                    result = imageDraw;
                }
                finally
                {
                    // Runs on both success and failure, so the private collection is released even
                    // when the source image is returned.
                    if (privateFonts != null) privateFonts.Dispose();
                }
            }
            return result;
        }

        public override Action Clone()
        {
            // Starts from a default instance so that the lazily created Font, ImagePadding and
            // Background exist and can receive copied values.
            Polaroid cloned = new Polaroid();
            cloned.BorderColor = this.BorderColor;
            // Font is copied member by member into the clone's own Font object, so later edits to
            // either font do not affect the other.
            cloned.Font.Bold = this.Font.Bold;
            cloned.Font.Italic = this.Font.Italic;
            cloned.Font.Name = this.Font.Name;
            cloned.Font.Size = this.Font.Size;
            cloned.Font.Strikeout = this.Font.Strikeout;
            cloned.Font.Underline = this.Font.Underline;
            cloned.Font.CustomFontFile = this.Font.CustomFontFile;
            cloned.Font.CustomFontFileFamilyIndex = this.Font.CustomFontFileFamilyIndex;
            cloned.Font.Unit = this.Font.Unit;
            cloned.ForeColor = this.ForeColor;
            cloned.Height = this.Height;
            cloned.ImageBorderColor = this.ImageBorderColor;
            // Padding sides are copied one by one into the clone's own Padding instance instead of
            // sharing the reference.
            cloned.ImagePadding.Left = this.ImagePadding.Left;
            cloned.ImagePadding.Top = this.ImagePadding.Top;
            cloned.ImagePadding.Right = this.ImagePadding.Right;
            cloned.ImagePadding.Bottom = this.ImagePadding.Bottom;
            cloned.Roundness = this.Roundness;
            cloned.Text = this.Text;
            cloned.TextAlignment = this.TextAlignment;
            cloned.TextQuality = this.TextQuality;
            cloned.Width = this.Width;
            // Background is copied through its string form, giving the clone a separate Fill that
            // is rebuilt from the same settings.
            cloned.Background.AssignFromString(this.Background.ToString());
            cloned.Corners = this.Corners;
            cloned.ImageCorners = this.ImageCorners;
            cloned.BorderWidth = this.BorderWidth;
            cloned.ImageBorderWidth = this.ImageBorderWidth;
            return cloned;
        }

        /// <summary>
        /// Builds an ArrayList of Pair(key, value) entries in which simple properties appear only
        /// when they differ from their defaults. The three composite properties are always written
        /// as invariant strings. Example: with Width 300 and everything else at default, the list
        /// holds Pair(1, 300) followed by the ImagePadding, Background and Font entries, four
        /// entries in all.
        /// </summary>
        internal override object SaveViewState()
        {

            System.Collections.ArrayList attribs = new System.Collections.ArrayList();
            // These default values must match the field initializers and the parameterless
            // constructor; otherwise a property left at its default would be omitted and then load
            // back as a different value.
            if (this.Width != 200)
                attribs.Add(new Pair((int)SaveAtts.Width, this.Width));
            if (this.Height != 200)
                attribs.Add(new Pair((int)SaveAtts.Height, this.Height));
            if (this.ImageBorderColor != Color.White)
                attribs.Add(new Pair((int)SaveAtts.ImageBorderColor, this.ImageBorderColor));
            if (this.BorderColor != Color.Black)
                attribs.Add(new Pair((int)SaveAtts.BorderColor, this.BorderColor));
            if (this.ForeColor != Color.Black)
                attribs.Add(new Pair((int)SaveAtts.ForeColor, this.ForeColor));
            if (this.Roundness !=10)
                attribs.Add(new Pair((int)SaveAtts.Roundness, this.Roundness));
            if (this.Text !=String.Empty)
                attribs.Add(new Pair((int)SaveAtts.Text, this.Text));
            if (this.TextAlignment !=StringAlignment.Center)
                attribs.Add(new Pair((int)SaveAtts.TextAlignment, this.TextAlignment));
            if (this.TextQuality !=System.Drawing.Text.TextRenderingHint.AntiAlias)
                attribs.Add(new Pair((int)SaveAtts.TextQuality, this.TextQuality));
            // Corners and ImageCorners are saved only when they differ from Corners.All.
            if (this.Corners !=Corners.All)
                attribs.Add(new Pair((int)SaveAtts.Corners, this.Corners));
            if (this.ImageCorners !=Corners.All)
                attribs.Add(new Pair((int)SaveAtts.ImageCorners, this.ImageCorners));
            if (this.BorderWidth !=1)
                attribs.Add(new Pair((int)SaveAtts.BorderWidth, this.BorderWidth));
            if (this.ImageBorderWidth !=1)
                attribs.Add(new Pair((int)SaveAtts.ImageBorderWidth, this.ImageBorderWidth));
            

            // Always written, because these are objects whose contents can change without the
            // property itself being reassigned, and no default comparison is made for them.
            attribs.Add(new Pair((int)SaveAtts.ImagePadding, this.ImagePadding.ToInvariantString()));
            attribs.Add(new Pair((int)SaveAtts.Background, this.Background.ToInvariantString()));
            attribs.Add(new Pair((int)SaveAtts.Font, this.Font.ToInvariantString()));
            
            return attribs;

        }

        /// <summary>
        /// Applies each saved Pair through the public setters, so the same range checks run again.
        /// A null or non-ArrayList state is ignored, and any property without an entry keeps its
        /// current value.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            if (savedState == null)
                return;
            System.Collections.ArrayList attribs = savedState as System.Collections.ArrayList;

            if (attribs == null)
                return;

            // Entries are applied in list order; an entry that is not a Pair is skipped.
            for (int i = 0; i < attribs.Count; i++)
            {

                Pair p = attribs[i] as Pair;

                if (p != null)
                {

                    // The first item is unboxed as int, matching how SaveViewState stores the
                    // keys; a key with no case is ignored.
                    switch ((int)p.First)
                    {

                        case (int)SaveAtts.Width:
                            // The second item is unboxed to the exact type that was saved, so a
                            // value of another type stored under this key would throw
                            // InvalidCastException.
                            this.Width = (int)p.Second;
                            break;

                        case (int)SaveAtts.Height:
                            this.Height = (int)p.Second;
                            break;

                        case (int)SaveAtts.ImageBorderColor:
                            this.ImageBorderColor = (Color)p.Second;
                            break;

                        
                        case (int)SaveAtts.BorderColor:
                            this.BorderColor = (Color)p.Second;
                            break;

                        
                        case (int)SaveAtts.ForeColor:
                            this.ForeColor =(Color)p.Second;
                            break;

                        

                        case (int)SaveAtts.Roundness:
                            Roundness = (int)p.Second;
                            break;

                        case (int)SaveAtts.Text:
                            this.Text = (string)p.Second;
                            break;

                        
                        case (int)SaveAtts.TextAlignment:
                            this.TextAlignment = (StringAlignment)p.Second;
                            break;

                        case (int)SaveAtts.TextQuality:
                            this.TextQuality = (System.Drawing.Text.TextRenderingHint)p.Second;
                            break;

                        case (int)SaveAtts.Background:
                            // Composite values are restored by parsing into the existing lazily
                            // created objects, not by replacing them.
                            this.Background.AssignFromString((string) p.Second);
                            break;

                        case (int)SaveAtts.ImagePadding:
                            this.ImagePadding.ParseFromString((string) p.Second);
                            break;

                        case (int)SaveAtts.Font:
                            this.Font.LoadFromString((string) p.Second);
                            break;

                        case (int)SaveAtts.Corners:
                            this.Corners = (Corners)p.Second;
                            break;

                        case (int)SaveAtts.ImageCorners :
                            this.ImageCorners = (Corners)p.Second;
                            break;

                        case (int)SaveAtts.BorderWidth:
                            this.BorderWidth = (int)p.Second;
                            break;

                        case (int)SaveAtts.ImageBorderWidth:
                            this.ImageBorderWidth = (int)p.Second;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every setting as a string attribute on a new detached element. Colors are stored
        /// as the integer from ToArgb and enums by name, and FromXml reads back the same attribute
        /// names.
        /// </summary>
        internal override XmlElement ToXml()
        {

            XmlDocument xmlDoc;
            xmlDoc = new XmlDocument();
            XmlElement xmlData;
            xmlData = xmlDoc.CreateElement("PolaroidData");
            // Background, Font and ImagePadding use their ToString form here, while view state
            // uses ToInvariantString; FromXml parses these ToString forms.
            xmlData.SetAttribute("background", this.Background.ToString());
            xmlData.SetAttribute("borderColor", this.BorderColor.ToArgb().ToString());
            xmlData.SetAttribute("font", this.Font.ToString());
            xmlData.SetAttribute("foreColor", this.ForeColor.ToArgb().ToString());
            xmlData.SetAttribute("height", this.Height.ToString());
            xmlData.SetAttribute("imageBorderColor", this.ImageBorderColor.ToArgb().ToString());
            xmlData.SetAttribute("imagePadding", this.ImagePadding.ToString());
            xmlData.SetAttribute("roundness", this.Roundness.ToString());
            xmlData.SetAttribute("text", this.Text);
            xmlData.SetAttribute("textAlignment", this.TextAlignment.ToString());
            xmlData.SetAttribute("textQuality", this.TextQuality.ToString());
            xmlData.SetAttribute("width", this.Width.ToString());
            xmlData.SetAttribute("corners", this.Corners.ToString());
            xmlData.SetAttribute("imageCorners", ImageCorners.ToString());
            xmlData.SetAttribute("borderWidth", this.BorderWidth.ToString());
            xmlData.SetAttribute("imageBorderWidth", this.ImageBorderWidth.ToString());
            return xmlData;
        }

        /// <summary>
        /// Reads the attributes written by ToXml into this instance through the property setters.
        /// The element must be named "PolaroidData"; any other name throws.
        /// </summary>
        internal override void FromXml(XmlNode xmlData)
        {
            try
            {

                // Attributes up to textQuality are required: a missing one makes the indexer
                // return null, and reading its Value throws before the remaining properties are
                // set.
                if (xmlData.Name == "PolaroidData")
                {

                    // Assignments happen one at a time, so a failure partway leaves the earlier
                    // properties already changed.
                    this.Background.AssignFromString(xmlData.Attributes["background"].Value);
                    this.BorderColor = Color.FromArgb(int.Parse(xmlData.Attributes["borderColor"].Value));
                    this.Font.LoadFromString(xmlData.Attributes["font"].Value);
                    this.ForeColor = Color.FromArgb(int.Parse(xmlData.Attributes["foreColor"].Value));
                    // Parsed values go through the setters, so a stored width or height below 1
                    // throws ArgumentOutOfRangeException.
                    this.Height = int.Parse(xmlData.Attributes["height"].Value);
                    this.Width = int.Parse(xmlData.Attributes["width"].Value);
                    this.ImageBorderColor = Color.FromArgb(int.Parse(xmlData.Attributes["imageBorderColor"].Value));
                    this.ImagePadding.ParseFromString(xmlData.Attributes["imagePadding"].Value);
                    this.Roundness = int.Parse(xmlData.Attributes["roundness"].Value);
                    this.Text = xmlData.Attributes["text"].Value;
                    // Enum.Parse accepts the member names written by ToXml, such as "Center" or
                    // "AntiAlias".
                    this.TextAlignment = (StringAlignment)Enum.Parse(typeof(StringAlignment), xmlData.Attributes["textAlignment"].Value);
                    this.TextQuality = (System.Drawing.Text.TextRenderingHint)Enum.Parse(typeof(System.Drawing.Text.TextRenderingHint), xmlData.Attributes["textQuality"].Value);

                    // These four attributes are optional; when one is absent the matching property
                    // keeps its current value.
                    if (xmlData.Attributes["corners"] !=null)
                        this.Corners = (Corners) Enum.Parse(typeof(Corners), xmlData.Attributes["corners"].Value);

                    if (xmlData.Attributes["imageCorners"] != null)
                        this.ImageCorners = (Corners)Enum.Parse(typeof(Corners), xmlData.Attributes["imageCorners"].Value);

                    if (xmlData.Attributes["borderWidth"] != null)
                        this.BorderWidth = int.Parse(xmlData.Attributes["borderWidth"].Value);

                    if (xmlData.Attributes["imageBorderWidth"] != null)
                        this.ImageBorderWidth = int.Parse(xmlData.Attributes["imageBorderWidth"].Value);

                }
                else
                {
                    // Raised for an element with any other name, with the message taken from the
                    // resource strings.
                    throw new Exception(ResourceStrings.GetString(-684603318));
                }

            }
            catch (Exception err)
            {
                // Every exception from this method, including parse, range and missing-attribute
                // errors, is passed on to the caller; nothing is swallowed.
                throw err;
            }
        }
    }
}
