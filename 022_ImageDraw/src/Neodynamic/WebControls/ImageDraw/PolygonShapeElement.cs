/*
 * Renders a regular polygon, with optional stroke, fill and inner text, into a bitmap, and saves
 * and restores its settings through ASP.NET view state and XML. The element's size and text
 * settings live on the object itself. For a Dpi other than 96, GetBitmap rewrites the size-related
 * ones to pixels in place and writes them back from a clone afterwards, so other code reading the
 * element during that call sees the scaled values. SaveViewState and LoadViewState exchange a list
 * of key/value Pairs keyed by ViewStateKey. ToXml and LoadXml exchange a PolygonShapeElement XML
 * element whose optional attributes and Actions child are written only when they differ from
 * defaults. Clone builds a new element and copies geometry, side count, the inherited settings and
 * each action.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents a closed shape element in the form of a polygon
    /// </summary>
    public class PolygonShapeElement : ClosedShapeElement, IBitmapRenderer, IStateManager
    {
        /// <summary>
        /// Integer keys stored as the First half of each view-state Pair. Every value here is
        /// distinct, so LoadViewState's switch maps a key back to exactly one property. Keys are
        /// persisted with the state, so renumbering one would make state saved earlier load into a
        /// different property or be ignored.
        /// </summary>
        private static class ViewStateKey
        {
            public const int None = 0;
            public const int Actions = -1;
            public const int Name = -2;
            public const int Width = -3;
            public const int Height = -4;
            public const int Dpi = -5;
            public const int Visible = -6;
            public const int X = 1;
            public const int Y = 2;
            public const int Text = 3;
            public const int TextForeColor = 4;
            public const int TextStrokeColor = 5;
            public const int TextStrokeWidth = 6;
            public const int Font = 7;
            public const int TextAlignment = 8;
            public const int TextQuality = 9;
            public const int TextPadding = 10;
            public const int StrokeDashStyle = 11;
            public const int StrokeFill = 12;
            public const int StrokeWidth = 13;
            public const int StrokeLineJoinStyle = 14;
            public const int Roundness = 15;
            public const int DataTextField = 16;
            public const int DataTextFormatString = 17;
            public const int NullDisplayText = 18;
            public const int ConvertEmptyStringToNull = 19;
            public const int Fill = 20;
            public const int Sides = 21;
            public const int StrokeAntialias = -100;
            public const int RightToLeft = -101;
            public const int TextMultiStrokeColors = -102;
            public const int TextMultiStrokeWidths = -103;
        }

        /// <summary>
        /// Backing store for Sides; the setter keeps it at 3 or more.
        /// </summary>
        private int pSides;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PolygonShapeElement() : this(0, 0, 100, 100, 3)
        {

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sides">The number of sides of the polygon</param>
        public PolygonShapeElement(int sides) : this(0, 0, 100, 100, sides)
        {

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="x">The X coordenate</param>
        /// <param name="y">The Y coordenate</param>
        /// <param name="width">The width of the shape</param>
        /// <param name="height">The height of the shape</param>
        /// <param name="sides">The number of sides of the polygon</param>
        internal PolygonShapeElement(int x, int y, int width, int height, int sides)
        {
            // Starts the field at the same value as DefaultValue(3) before the checked assignment
            // below.
            this.pSides = 3;

            // Position and size are stored in the element's own units; GetBitmap converts them to
            // pixels only while drawing.
            this.X = x; this.Y = y;
            this.Width = width; this.Height = height;
            // Goes through the setter, so a sides value below 3 makes the constructor throw
            // ArgumentOutOfRangeException; for example, new PolygonShapeElement(2) fails.
            this.Sides = sides;            
        }
      
        /// <summary>
        /// Gets or sets the number of sides of the polygon shape.
        /// </summary>
        [Description("Gets or sets the number of sides of the polygon shape.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(3)]
        public int Sides
        {
            get
            {
                return this.pSides;
            }
            set
            {
                // Fewer than three sides cannot form a closed polygon, so such values are rejected
                // and the previous value is kept.
                if (value < 3)
                {
                    throw new ArgumentOutOfRangeException("Sides", "The number of sides must be 3 or greater.");
                }
                this.pSides = value;
            }
        }
               
        #region IBitmapRenderer Interface Implementation

        /// <summary>
        /// Returns a new bitmap that the caller owns and must dispose. It returns null when the
        /// element has no area, or when any step throws, because the outer catch turns every
        /// exception into null.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            try
            {
                // A zero width or height yields no image at all rather than a zero-sized bitmap.
                if (this.Width == 0 || this.Height == 0)
                    return null;

                PolygonShapeElement srcElementClone = null;

                // At any resolution other than 96, the sizes stored on the element are converted
                // to pixels in place, so the drawing code below works purely in pixels. The clone
                // keeps the original values so they can be written back at the end.
                if (this.Dpi != 96)
                {
                    // Snapshot taken before any property is touched; the restore block near the
                    // end reads every original value from it.
                    srcElementClone = this.Clone() as PolygonShapeElement;
                    this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
                    // Each padding side is converted separately, because the text box below is
                    // inset by all four.
                    this.TextPadding.Bottom = ImageLoader.DpiToPixels(this.TextPadding.Bottom, this.Dpi);
                    this.TextPadding.Left = ImageLoader.DpiToPixels(this.TextPadding.Left, this.Dpi);
                    this.TextPadding.Right = ImageLoader.DpiToPixels(this.TextPadding.Right, this.Dpi);
                    this.TextPadding.Top = ImageLoader.DpiToPixels(this.TextPadding.Top, this.Dpi);
                    this.TextStrokeWidth = ImageLoader.DpiToPixels(this.TextStrokeWidth, this.Dpi);
                    // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                    if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
                        this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);
                    // Height and Width are scaled as well, so the shape bitmap and the text box
                    // are both laid out in pixels for the requested resolution.
                    this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
                    this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);
                    this.Roundness = ImageLoader.DpiToPixels(this.Roundness, this.Dpi);                    
                    // The comma-separated per-stroke widths are scaled here too, so they match the
                    // text stroke width converted above.
                    this.TextMultiStrokeWidths = ImageLoader.MultiplyCsvInts(this.TextMultiStrokeWidths, this.Dpi);
                }

                // Whole-image bounds, used as the area the stroke brush is built for.
                Rectangle rectParent = new Rectangle(0, 0, this.Width, this.Height);

                Pen pen = null;
                Brush strokeBrush = null;

                // With a zero or negative stroke width no pen is made, and the null pen is passed
                // to PolygonRenderer.Draw.
                if (this.StrokeWidth > 0)
                {
                    // If the stroke fill yields no brush, the pen falls back to a solid colour
                    // taken from the fill's BackgroundColor. A brush, when made, is kept so it can
                    // be disposed after drawing.
                    strokeBrush = this.StrokeFill.CreateBrush(rectParent);
                    if (strokeBrush != null)
                        pen = new Pen(strokeBrush, (float)this.StrokeWidth);
                    else
                        pen = new Pen(this.StrokeFill.BackgroundColor, (float)this.StrokeWidth);

                    // Join and dash styles apply only when a pen exists, since they are properties
                    // of the pen.
                    pen.LineJoin = this.StrokeLineJoinStyle;
                    pen.DashStyle = this.StrokeDashStyle;
                }

                // Default start angle, used for 3, 4 and 5 sides and for any odd side count.
                float startAngle = 0;
                // For an even side count above five, the start is shifted by half of 360/Sides,
                // the angle between neighbouring vertices: 6 sides gives 30, 8 gives 22.5, 10
                // gives 18. Four sides is even but not shifted.
                if (this.Sides > 5 && this.Sides % 2 == 0)
                    startAngle = 180f / this.Sides;

                // Draw builds the shape bitmap from the possibly scaled size, side count,
                // roundness, start angle, pen, fill and antialias setting.
                Bitmap imgPolygon = PolygonRenderer.Draw(this.Width, this.Height, this.Sides, -1, this.Roundness, startAngle, pen, this.Fill, this.StrokeAntialias);

                // Text box inset by the padding. For example, Width 100 with Left 5 and Right 10
                // gives X 5 and width 85; Top and Bottom set the Y and height the same way.
                Rectangle rectChild = new Rectangle(this.TextPadding.Left, this.TextPadding.Top, this.Width - (this.TextPadding.Left + this.TextPadding.Right), this.Height - (this.TextPadding.Top + this.TextPadding.Bottom));

                // The output is a separate bitmap the size of the shape image, so text can be
                // drawn over a copy while the shape image itself is disposed below.
                Bitmap imgFinal = new Bitmap(imgPolygon.Width, imgPolygon.Height);
                // Records Dpi as the bitmap's resolution, matching the pixel sizes produced by the
                // scaling block.
                imgFinal.SetResolution(this.Dpi, this.Dpi);

                Graphics gFinal = Graphics.FromImage(imgFinal);
                try
                {
                    // Starts fully transparent, so only the shape and the text show in the result.
                    gFinal.Clear(Color.Transparent);
                    gFinal.SmoothingMode = SmoothingMode.HighQuality;

                    // Source and destination rectangles are the same size, so the shape is copied
                    // pixel for pixel without stretching.
                    gFinal.DrawImage(imgPolygon, new Rectangle(0, 0, imgFinal.Width, imgFinal.Height), 0, 0, imgPolygon.Width, imgPolygon.Height, GraphicsUnit.Pixel);

                    // Null or empty text skips the text pass, and only the shape is returned.
                    if (this.Text != null && this.Text.Length > 0)
                    {
                        // A temporary TextElement does the text drawing. This element's font
                        // settings are loaded into the text element's own font through their
                        // invariant string form.
                        TextElement textElem = new TextElement();
                        textElem.Font.LoadFromString(this.Font.ToInvariantString());
                        // AutoSize is off, so the Width and Height taken from rectChild are kept
                        // as the text box size.
                        textElem.AutoSize = false;
                        textElem.Multiline = true;
                        textElem.ForeColor = this.TextForeColor;
                        textElem.Height = rectChild.Height;
                        textElem.StrokeColor = this.TextStrokeColor;
                        textElem.StrokeWidth = this.TextStrokeWidth;
                        textElem.Text = this.Text;
                        textElem.TextAlignment = this.TextAlignment;
                        textElem.TextQuality = this.TextQuality;
                        textElem.Width = rectChild.Width;
                        textElem.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
                        textElem.NullDisplayText = this.NullDisplayText;
                        textElem.RightToLeft = this.RightToLeft;
                        textElem.MultiStrokeColors = this.TextMultiStrokeColors;
                        // When Dpi is not 96, these widths were already scaled in the block above.
                        textElem.MultiStrokeWidths = this.TextMultiStrokeWidths;

                        // Drawn at the padded origin of rectChild, inside the box sized from it.
                        textElem.DrawText(gFinal, (float)rectChild.X, (float)rectChild.Y);
                    }
                }
                finally
                {
                    // The Graphics is released even if text drawing throws; the exception then
                    // reaches the outer catch, and the method returns null.
                    if (gFinal != null)
                        gFinal.Dispose();
                }

                // Pen, brush and shape bitmap are needed only while drawing and are released here;
                // imgFinal is handed to the caller.
                if (pen != null)
                    pen.Dispose();

                if (strokeBrush != null)
                    strokeBrush.Dispose();

                if (imgPolygon != null)
                    imgPolygon.Dispose();

                // Writes back each value the scaling block changed, reading it from the clone
                // taken before scaling. Font.Size is written back whether or not it was scaled.
                if (this.Dpi != 96 && srcElementClone != null)
                {
                    this.Font.Size = srcElementClone.Font.Size;
                    this.StrokeWidth = srcElementClone.StrokeWidth;
                    this.TextPadding.Bottom = srcElementClone.TextPadding.Bottom;
                    this.TextPadding.Left = srcElementClone.TextPadding.Left;
                    this.TextPadding.Right = srcElementClone.TextPadding.Right;
                    this.TextPadding.Top = srcElementClone.TextPadding.Top;
                    this.TextStrokeWidth = srcElementClone.TextStrokeWidth;
                    this.Height = srcElementClone.Height;
                    this.Width = srcElementClone.Width;
                    this.Roundness = srcElementClone.Roundness;                    
                    this.TextMultiStrokeWidths = srcElementClone.TextMultiStrokeWidths;
                }

                return imgFinal;
            }
            catch
            {
                // Any exception gives the same null result as the zero-size case.
                return null;
            }
        }

        #endregion

        #region IStateManager Interface Implementation

        /// <summary>
        /// Builds an ArrayList of Pair(key, value). Most scalar properties are added only when they
        /// differ from a fixed value, such as Sides 3, StrokeWidth 1, Dpi 96 or TextAlignment
        /// MiddleCenter, so a default element saves few entries. Padding, stroke fill, font,
        /// actions and fill are always written, the composite ones as invariant strings. A property
        /// left out keeps its current value on load, so loading into an element that already
        /// differs from these values does not reset it.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList states = new ArrayList();

            if (this.Name != string.Empty)
                states.Add(new Pair(ViewStateKey.Name, this.Name));

            if (this.X != 0)
                states.Add(new Pair(ViewStateKey.X, this.X));

            if (this.Y != 0)
                states.Add(new Pair(ViewStateKey.Y, this.Y));

            if (this.Width != 0)
                states.Add(new Pair(ViewStateKey.Width, this.Width));

            if (this.Height != 0)
                states.Add(new Pair(ViewStateKey.Height, this.Height));

            if (this.Text != string.Empty)
                states.Add(new Pair(ViewStateKey.Text, this.Text));

            if (this.TextForeColor != Color.Black)
                states.Add(new Pair(ViewStateKey.TextForeColor, this.TextForeColor));

            if (this.TextStrokeColor != Color.Black)
                states.Add(new Pair(ViewStateKey.TextStrokeColor, this.TextStrokeColor));

            if (this.TextStrokeWidth != 0)
                states.Add(new Pair(ViewStateKey.TextStrokeWidth, this.TextStrokeWidth));

            if (this.TextAlignment != ContentAlignment.MiddleCenter)
                states.Add(new Pair(ViewStateKey.TextAlignment, this.TextAlignment));

            if (this.TextQuality != TextRenderingHint.AntiAlias)
                states.Add(new Pair(ViewStateKey.TextQuality, this.TextQuality));

            if (this.Roundness != 0)
                states.Add(new Pair(ViewStateKey.Roundness, this.Roundness));            

            if (this.StrokeDashStyle != DashStyle.Solid)
                states.Add(new Pair(ViewStateKey.StrokeDashStyle, this.StrokeDashStyle));

            if (this.StrokeLineJoinStyle != LineJoin.Miter)
                states.Add(new Pair(ViewStateKey.StrokeLineJoinStyle, this.StrokeLineJoinStyle));

            // The value treated as default here is 1, unlike the text stroke width, whose default
            // is 0.
            if (this.StrokeWidth != 1)
                states.Add(new Pair(ViewStateKey.StrokeWidth, this.StrokeWidth));

            // Always stored, even at default, as an invariant string that ParseFromString reads
            // back.
            states.Add(new Pair(ViewStateKey.TextPadding, this.TextPadding.ToInvariantString()));

            states.Add(new Pair(ViewStateKey.StrokeFill, this.StrokeFill.ToInvariantString()));
            states.Add(new Pair(ViewStateKey.Font, this.Font.ToInvariantString()));

            // Actions produce their own nested state, which is stored as a single entry.
            states.Add(new Pair(ViewStateKey.Actions, Actions.SaveViewState()));

            states.Add(new Pair(ViewStateKey.Fill, this.Fill.ToInvariantString()));

            // Saved only when it is not 3, the DefaultValue; a missing entry leaves Sides
            // unchanged on load.
            if (this.Sides != 3)
                states.Add(new Pair(ViewStateKey.Sides, this.Sides));

            if (this.DataTextField != string.Empty)
                states.Add(new Pair(ViewStateKey.DataTextField, this.DataTextField));
            if (this.DataTextFormatString != string.Empty)
                states.Add(new Pair(ViewStateKey.DataTextFormatString, this.DataTextFormatString));
            if (this.NullDisplayText != string.Empty)
                states.Add(new Pair(ViewStateKey.NullDisplayText, this.NullDisplayText));
            // ConvertEmptyStringToNull and StrokeAntialias are stored only when false, and
            // RightToLeft only when true; these are the opposite of the values treated as default
            // here.
            if (this.ConvertEmptyStringToNull == false)
                states.Add(new Pair(ViewStateKey.ConvertEmptyStringToNull, this.ConvertEmptyStringToNull));
            
            if (this.StrokeAntialias == false)
                states.Add(new Pair(ViewStateKey.StrokeAntialias, this.StrokeAntialias));
            // 96 is the resolution at which GetBitmap does no scaling, so only other values are
            // stored.
            if (this.Dpi != 96)
                states.Add(new Pair(ViewStateKey.Dpi, this.Dpi));
            if (this.RightToLeft == true)
                states.Add(new Pair(ViewStateKey.RightToLeft, this.RightToLeft));
            if (this.Visible == false)
                states.Add(new Pair(ViewStateKey.Visible, this.Visible));
            
            if (this.TextMultiStrokeColors != string.Empty)
                states.Add(new Pair(ViewStateKey.TextMultiStrokeColors, this.TextMultiStrokeColors));
            if (this.TextMultiStrokeWidths != string.Empty)
                states.Add(new Pair(ViewStateKey.TextMultiStrokeWidths, this.TextMultiStrokeWidths));

            return states;
        }

        /// <summary>
        /// Accepts only an ArrayList; null or any other object leaves the element unchanged.
        /// Entries that are not Pairs are skipped. Each Pair's First must be an int key, and Second
        /// is cast to the type its property takes, so a value of the wrong type throws
        /// InvalidCastException. Entries are applied in list order, so a later entry for the same
        /// key wins.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ArrayList states = savedState as ArrayList;

                if (states != null)
                {
                    Pair state;
                    for (int i = 0; i < states.Count; i++)
                    {
                        state = states[i] as Pair;
                        if (state != null)
                        {
                            switch ((int)state.First)
                            {
                                // A None key is skipped explicitly.
                                case ViewStateKey.None:
                                    continue;
                                case ViewStateKey.Name:
                                    this.Name = (string)state.Second;
                                    continue;
                                case ViewStateKey.X:
                                    this.X = (int)state.Second;
                                    continue;
                                case ViewStateKey.Y:
                                    this.Y = (int)state.Second;
                                    continue;
                                case ViewStateKey.Width:
                                    this.Width = (int)state.Second;
                                    continue;
                                case ViewStateKey.Height:
                                    this.Height = (int)state.Second;
                                    continue;
                                case ViewStateKey.Text:
                                    this.Text = (string)state.Second;
                                    continue;
                                case ViewStateKey.TextForeColor:
                                    this.TextForeColor = (Color)state.Second;
                                    continue;
                                case ViewStateKey.TextStrokeColor:
                                    this.TextStrokeColor = (Color)state.Second;
                                    continue;
                                case ViewStateKey.TextStrokeWidth:
                                    this.TextStrokeWidth = (int)state.Second;
                                    continue;
                                case ViewStateKey.TextAlignment:
                                    this.TextAlignment = (ContentAlignment)state.Second;
                                    continue;
                                case ViewStateKey.TextQuality:
                                    this.TextQuality = (TextRenderingHint)state.Second;
                                    continue;
                                case ViewStateKey.TextPadding:
                                    // Composite values are parsed into the existing padding, font,
                                    // stroke fill and fill objects rather than replacing them.
                                    this.TextPadding.ParseFromString((string)state.Second);
                                    continue;
                                case ViewStateKey.Font:
                                    this.Font.LoadFromString((string)state.Second);
                                    continue;
                                case ViewStateKey.Actions:
                                    // The action collection decodes its own nested state from this
                                    // single entry.
                                    Actions.LoadViewState(state.Second);
                                    continue;
                                case ViewStateKey.Roundness:
                                    this.Roundness = (int)state.Second;
                                    continue;                                
                                case ViewStateKey.StrokeDashStyle:
                                    this.StrokeDashStyle = (DashStyle)state.Second;
                                    continue;
                                case ViewStateKey.StrokeLineJoinStyle:
                                    this.StrokeLineJoinStyle = (LineJoin)state.Second;
                                    continue;
                                case ViewStateKey.StrokeWidth:
                                    this.StrokeWidth = (int)state.Second;
                                    continue;
                                case ViewStateKey.StrokeFill:
                                    this.StrokeFill.AssignFromString((string)state.Second);
                                    continue;
                                case ViewStateKey.Fill:
                                    this.Fill.AssignFromString((string)state.Second);
                                    continue;
                                case ViewStateKey.Sides:
                                    // Uses the checked setter, so a stored side count below 3
                                    // throws.
                                    this.Sides = (int)state.Second;
                                    continue;
                                case ViewStateKey.DataTextField:
                                    this.DataTextField = (string)state.Second;
                                    continue;
                                case ViewStateKey.DataTextFormatString:
                                    this.DataTextFormatString = (string)state.Second;
                                    continue;
                                case ViewStateKey.NullDisplayText:
                                    this.NullDisplayText = (string)state.Second;
                                    continue;
                                case ViewStateKey.ConvertEmptyStringToNull:
                                    this.ConvertEmptyStringToNull = (bool)state.Second;
                                    continue;
                                case ViewStateKey.StrokeAntialias:
                                    this.StrokeAntialias = (bool)state.Second;
                                    continue;
                                case ViewStateKey.Dpi:
                                    this.Dpi = (int)state.Second;
                                    continue;
                                case ViewStateKey.RightToLeft:
                                    this.RightToLeft = (bool)state.Second;
                                    continue;
                                case ViewStateKey.Visible:
                                    this.Visible = (bool)state.Second;
                                    continue;
                                case ViewStateKey.TextMultiStrokeColors:
                                    this.TextMultiStrokeColors = (string)state.Second;
                                    continue;
                                case ViewStateKey.TextMultiStrokeWidths:
                                    this.TextMultiStrokeWidths = (string)state.Second;
                                    continue;
                                // Keys this switch does not handle are ignored.
                                default:
                                    continue;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a default element, then copies name, position, size and side count. CopyTo then
        /// copies the inherited settings, and a clone of each action is added in order. GetBitmap
        /// relies on this copy to hold the original values while it scales this element.
        /// </summary>
        public override Element Clone()
        {
            PolygonShapeElement shape = new PolygonShapeElement();
            shape.Name = this.Name;
            shape.X = this.X;
            shape.Y = this.Y;
            shape.Width = this.Width;
            shape.Height = this.Height;
            shape.Sides = this.Sides;
            
            this.CopyTo(shape);
            
            //clone actions
            for (int i = 0; i < this.Actions.Count; i++)
            {
                shape.Actions.Add( this.Actions[i].Clone() );
            }

            return shape;
        }

        #region XML State Persistence

        /// <summary>
        /// Writes the main settings as attributes of a new PolygonShapeElement element. Dpi,
        /// RightToLeft, Visible and the two multi-stroke strings are written only when they differ
        /// from their defaults, and an Actions child only when there is at least one action. The
        /// returned element belongs to a new XmlDocument, so a caller placing it in another
        /// document has to import it first.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlElement stateXml;
            int j;
            XmlDocument doc = new XmlDocument();

            stateXml = doc.CreateElement("PolygonShapeElement");

            stateXml.SetAttribute("Name", this.Name.ToString());
            stateXml.SetAttribute("X", this.X.ToString());
            stateXml.SetAttribute("Y", this.Y.ToString());
            stateXml.SetAttribute("Width", this.Width.ToString());
            stateXml.SetAttribute("Height", this.Height.ToString());
            stateXml.SetAttribute("Font", this.Font.ToString());

            // Booleans go through the bool TypeConverter, which LoadXml also uses to read them
            // back.
            TypeConverter conv = TypeDescriptor.GetConverter(typeof(bool));
            stateXml.SetAttribute("StrokeAntialias", conv.ConvertToString(this.StrokeAntialias));

            stateXml.SetAttribute("StrokeDashStyle", this.StrokeDashStyle.ToString());
            stateXml.SetAttribute("StrokeFill", this.StrokeFill.ToString());
            stateXml.SetAttribute("StrokeLineJoinStyle", this.StrokeLineJoinStyle.ToString());
            stateXml.SetAttribute("StrokeWidth", this.StrokeWidth.ToString());

            stateXml.SetAttribute("Text", this.Text);
            stateXml.SetAttribute("TextAlignment", this.TextAlignment.ToString());
            // Colours are stored as signed ARGB integers and rebuilt with Color.FromArgb; for
            // example, opaque black is written as -16777216.
            stateXml.SetAttribute("TextForeColor", this.TextForeColor.ToArgb().ToString());
            stateXml.SetAttribute("TextPadding", this.TextPadding.ToInvariantString());
            stateXml.SetAttribute("TextQuality", this.TextQuality.ToString());
            stateXml.SetAttribute("TextStrokeColor", this.TextStrokeColor.ToArgb().ToString());
            stateXml.SetAttribute("TextStrokeWidth", this.TextStrokeWidth.ToString());

            stateXml.SetAttribute("Roundness", this.Roundness.ToString());
            stateXml.SetAttribute("Fill", this.Fill.ToString());
            stateXml.SetAttribute("Sides", this.Sides.ToString());
            if (this.Dpi != 96)
                stateXml.SetAttribute("Dpi", this.Dpi.ToString());
            if (this.RightToLeft)
                stateXml.SetAttribute("RightToLeft", conv.ConvertToString(this.RightToLeft));
            if (!this.Visible)
                stateXml.SetAttribute("Visible", this.Visible.ToString());
            if (this.TextMultiStrokeWidths != string.Empty)
                stateXml.SetAttribute("TextMultiStrokeWidths", this.TextMultiStrokeWidths);
            if (this.TextMultiStrokeColors != string.Empty)
                stateXml.SetAttribute("TextMultiStrokeColors", this.TextMultiStrokeColors);
            
            if (Actions.Count > 0)
            {
                XmlElement actionsXml = doc.CreateElement("Actions");
                IXmlHolder action = null;
                for (j = 0; j < Actions.Count; j++)
                {
                    action = Actions[j];
                    // ImportNode copies each action's XML into this element's document, which
                    // AppendChild requires for a node owned by a different document.
                    actionsXml.AppendChild(doc.ImportNode( action.GetXml(), true));
                }
                stateXml.AppendChild(actionsXml);
            }
            
            return stateXml;
        }

        /// <summary>
        /// Rejects any node not named PolygonShapeElement. Attributes that ToXml always writes are
        /// read unconditionally, so a missing one throws when its Value is read. Optional
        /// attributes are read only when present; otherwise the element keeps its current values.
        /// Any exception goes back to the caller, and properties set before the failure stay
        /// changed.
        /// </summary>
        internal override void LoadXml(XmlNode stateXml)
        {
            try
            {
                if (stateXml.Name == "PolygonShapeElement")
                {
                    this.Name = stateXml.Attributes["Name"].Value;
                    this.X = Int32.Parse(stateXml.Attributes["X"].Value);
                    this.Y = Int32.Parse(stateXml.Attributes["Y"].Value);
                    this.Height = Int32.Parse(stateXml.Attributes["Height"].Value);
                    this.Width = Int32.Parse(stateXml.Attributes["Width"].Value);
                    this.Font.LoadFromString(stateXml.Attributes["Font"].Value);

                    // The same bool converter ToXml used parses the boolean attributes.
                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(bool));
                    if (stateXml.Attributes["StrokeAntialias"] != null)
                        this.StrokeAntialias = (bool)conv.ConvertFromString(stateXml.Attributes["StrokeAntialias"].Value);

                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), stateXml.Attributes["StrokeDashStyle"].Value);
                    this.StrokeFill.AssignFromString(stateXml.Attributes["StrokeFill"].Value);
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), stateXml.Attributes["StrokeLineJoinStyle"].Value);
                    this.StrokeWidth = Int32.Parse(stateXml.Attributes["StrokeWidth"].Value);

                    this.Text = stateXml.Attributes["Text"].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), stateXml.Attributes["TextAlignment"].Value);
                    // Colours are rebuilt from the signed ARGB integers ToXml wrote.
                    this.TextForeColor = Color.FromArgb(Int32.Parse(stateXml.Attributes["TextForeColor"].Value));
                    this.TextPadding.ParseFromString(stateXml.Attributes["TextPadding"].Value);
                    this.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), stateXml.Attributes["TextQuality"].Value);
                    this.TextStrokeColor = Color.FromArgb(Int32.Parse(stateXml.Attributes["TextStrokeColor"].Value));
                    this.TextStrokeWidth = Int32.Parse(stateXml.Attributes["TextStrokeWidth"].Value);

                    this.Roundness = Int32.Parse(stateXml.Attributes["Roundness"].Value);                    
                    this.Fill.AssignFromString(stateXml.Attributes["Fill"].Value);
                    // The checked setter rejects a side count below 3.
                    this.Sides = Int32.Parse(stateXml.Attributes["Sides"].Value);
                    if (stateXml.Attributes["Dpi"] != null)
                        this.Dpi = Int32.Parse(stateXml.Attributes["Dpi"].Value);
                    if (stateXml.Attributes["RightToLeft"] != null)
                        this.RightToLeft = (bool)conv.ConvertFromString(stateXml.Attributes["RightToLeft"].Value);
                    if (stateXml.Attributes["Visible"] != null)
                        this.Visible = (bool)conv.ConvertFromString(stateXml.Attributes["Visible"].Value);
                    if (stateXml.Attributes["TextMultiStrokeColors"] != null)
                        this.TextMultiStrokeColors = stateXml.Attributes["TextMultiStrokeColors"].Value;
                    if (stateXml.Attributes["TextMultiStrokeWidths"] != null)
                        this.TextMultiStrokeWidths = stateXml.Attributes["TextMultiStrokeWidths"].Value;
                    
                    //process all xml subnodes
                    if (stateXml.HasChildNodes)
                    {
                        // Only the first child node is checked for an Actions element, which is
                        // where ToXml places it.
                        XmlNode actionsXml = stateXml.ChildNodes[0];
                        if (actionsXml.Name == "Actions")
                        {
                            XmlNode nodeXml = null;
                            Action tmp = null; 
                            for (int j = 0; j < actionsXml.ChildNodes.Count; j++)
                            {
                                nodeXml = actionsXml.ChildNodes[j];
                                // Each child's element name selects the action type; children for
                                // which CreateByName returns null are skipped. Loaded actions are
                                // appended to the existing list rather than replacing it.
                                tmp = Action.CreateByName(nodeXml.Name);
                                if (tmp != null)
                                {
                                    (tmp as IXmlHolder).SetXml(nodeXml);
                                    Actions.Add(tmp);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Wrong element name; caught below and passed on to the caller.
                    throw new Exception("Invalid XML element name. State could not be loaded.");
                }
            }
            catch (Exception ex)
            {
                // Every failure propagates to the caller, including parse errors and missing
                // attributes; nothing is swallowed here.
                throw ex;
            }
        }

        #endregion

     }
}
