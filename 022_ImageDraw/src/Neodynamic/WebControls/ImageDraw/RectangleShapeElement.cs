/*
 * Renders a rectangle, rounded rectangle or ellipse, with optional stroke and text, into a
 * transparent bitmap, and saves and restores the element through ASP.NET view state and XML. The
 * internal field typeInfo picks the shape kind, and GetBitmap, ToXml and LoadXml all branch on it
 * through GetShapeKind. GetBitmap scales pixel-sized properties in place for non-96 DPI and copies
 * them back from a Clone snapshot before returning. SaveViewState and LoadViewState exchange a
 * list of (property index, value) Pairs in which most default values are left out. ToXml and
 * LoadXml use the element name "rectangle" or "ellipseshape" to carry the shape kind across a
 * round trip.
 */
namespace Neodynamic.WebControls.ImageDraw {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Web.UI;
    using System.Xml;

    ///<summary>
    ///Represents an rectangle or ellipse, depending on the CornersType, shape to be rendered inside an ImageBox.
    ///</summary>

    public partial class RectangleShapeElement : ClosedShapeElement, IBitmapRenderer, System.Web.UI.IStateManager {

        ///<summary>
        ///Initializes a new instance of RectangleShapeElement class.
        ///</summary>
        public RectangleShapeElement()
            : this(0, 0, 100, 100) {
        }

        ///<summary>
        ///Initializes a new instance of RectangleShapeElement class.
        ///</summary>
        /// <param name="width">The width of the shape. Default value is 100.</param>
        /// <param name="height">The height of the shape. Default value is 100.</param>
        public RectangleShapeElement(int width, int height)
            : this(0, 0, width, height) {
        }

        /// <summary>
        /// All public constructors end here, so every new instance starts as a rectangle; in this
        /// file typeInfo becomes EllipseShape through LoadXml reading an "ellipseshape" node or
        /// through Clone copying it.
        /// </summary>
        internal RectangleShapeElement(int x, int y, int width, int height) {
            this.typeInfo = ShapeKind.RectangleShape;

            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Virtual so a derived type can report its own kind; GetBitmap, ToXml and LoadXml use the
        /// result to choose ellipse or rectangle drawing and the XML element name.
        /// </summary>
        internal virtual RectangleShapeElement.ShapeKind GetShapeKind() {
            return this.typeInfo;
        }

        #region RRectangleShape API implementation

        /// <summary>
        /// Gets or sets what corners should be rounded.
        /// </summary>
        [DefaultValue(typeof(Corners), "All")]
        [ImageDrawProperty()]
        [Category("Appearance")]
        [Description("Gets or sets what corners should be rounded.")]
        public Corners Corners {
            get { 
                return corners; 
            }
            set { 
                // The value is read only on the rectangle path of GetBitmap, and only when
                // Roundness is above zero, so ellipses and square-cornered rectangles ignore it.
                corners = value;
            }
        }

        #endregion

        //---------- BEGIN IBitmapRenderer Members ----------------

        Bitmap IBitmapRenderer.GetBitmap() {
            TextElement te;
            Graphics g;
            // Holds a copy taken before any DPI scaling, so the original sizes can be written back
            // after drawing.
            RectangleShapeElement Clone = null;
            Pen pen;
            Brush brush = null;
            Brush strokeBrush = null;
            GraphicsPath gp;
            Rectangle destRect;

            Bitmap bmp;
            RectangleF rect;
            bool useRoundedCorners;
            RoundedRectangle roundedRect = default(RoundedRectangle);

            try {
                // A Bitmap cannot be created with zero width or height, so an empty size returns
                // null before anything else is done.
                if (this.Width == 0 || this.Height == 0)
                    return null;

                // Pixel-sized values are scaled on this element itself rather than on a copy, so
                // every later step, including the bitmap size, works in device pixels; the restore
                // block near the end must undo each assignment made here.
                if (this.Dpi != 96) {
                    Clone = this.Clone() as RectangleShapeElement;
                    this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
                    this.TextPadding.Bottom = ImageLoader.DpiToPixels(this.TextPadding.Bottom, this.Dpi);
                    this.TextPadding.Left = ImageLoader.DpiToPixels(this.TextPadding.Left, this.Dpi);
                    this.TextPadding.Right = ImageLoader.DpiToPixels(this.TextPadding.Right, this.Dpi);
                    this.TextPadding.Top = ImageLoader.DpiToPixels(this.TextPadding.Top, this.Dpi);
                    this.TextStrokeWidth = ImageLoader.DpiToPixels(this.TextStrokeWidth, this.Dpi);
                    // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                    if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
                        this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);
                    this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
                    this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);
                    this.Roundness = ImageLoader.DpiToPixels(this.Roundness, this.Dpi);
                    this.TextMultiStrokeWidths = ImageLoader.MultiplyCsvInts(this.TextMultiStrokeWidths, this.Dpi);
                }

                // The full bitmap area, used as the bounds for the fill and stroke brushes so
                // gradients span the whole element rather than only the shape outline.
                destRect = new Rectangle(0, 0, this.Width, this.Height);

                pen = null;
                strokeBrush = null;
                // A StrokeWidth of zero leaves pen null, and every draw call below is skipped for
                // a null pen, so only the fill is painted.
                if (this.StrokeWidth > 0) {
                    strokeBrush = this.StrokeFill.CreateBrush(destRect);
                    // When StrokeFill yields no brush, the pen falls back to a solid pen in
                    // StrokeFill.BackgroundColor with the same width.
                    if (strokeBrush != null) {
                        pen = new Pen(strokeBrush, (float)this.StrokeWidth);
                    }
                    else {
                        pen = new Pen(this.StrokeFill.BackgroundColor, (float)this.StrokeWidth);
                    }

                    pen.LineJoin = this.StrokeLineJoinStyle;
                    pen.DashStyle = this.StrokeDashStyle;
                }

                // The text box is the element size less the padding; for example Width 100 with
                // Left 5 and Right 5 gives X 5 and Width 90.
                Rectangle textRect = new Rectangle();
                textRect.X = this.TextPadding.Left;
                textRect.Y = this.TextPadding.Top;
                textRect.Width = this.Width - (this.TextPadding.Left + this.TextPadding.Right);
                textRect.Height = this.Height - (this.TextPadding.Top + this.TextPadding.Bottom);

                brush = null;

                // The bitmap is sized in pixels, already scaled for DPI, and SetResolution only
                // tags it with the DPI so the pixel count is not changed.
                bmp = new Bitmap(this.Width, this.Height);
                bmp.SetResolution(this.Dpi, this.Dpi);

                g = Graphics.FromImage(bmp);
                try {
                    // Cleared to transparent so the corners outside an ellipse or rounded
                    // rectangle stay see-through.
                    g.Clear(Color.Transparent);
                    g.SmoothingMode = SmoothingMode.HighQuality;

                    // The shape is inset by half the stroke so a pen centred on the outline stays
                    // inside the bitmap; Width 100 with StrokeWidth 4 gives a rect at (2, 2) sized
                    // 95 by 95.
                    rect = new RectangleF(this.StrokeWidth / 2.0F,
                        this.StrokeWidth / 2.0F,
                        (float)(this.Width - this.StrokeWidth - 1),
                        (float)(this.Height - this.StrokeWidth - 1));

                    // Rounded corners apply to the rectangle kind alone and need Roundness above
                    // zero; RoundedRectangle gets the inset rect so its path matches the stroke
                    // position.
                    useRoundedCorners = false;
                    if (GetShapeKind() == ShapeKind.RectangleShape && this.Roundness > 0) {
                        useRoundedCorners = true;
                        roundedRect = new RoundedRectangle(rect.Location, rect.Size, this.Roundness);
                        roundedRect.SetCorners(this.Corners);
                    }

                    // The fill is painted before the outline so the stroke is drawn over the fill
                    // edge.
                    if (GetShapeKind() == ShapeKind.EllipseShape) {
                        brush = this.Fill.CreateBrush(destRect, true);

                        if (brush != null)
                            g.FillEllipse(brush, rect);

                        if (pen != null) {
                            // Antialiasing is turned off after the fill, so with StrokeAntialias
                            // false only the outline is drawn without smoothing.
                            if (!this.StrokeAntialias) {
                                g.SmoothingMode = SmoothingMode.None;
                            }

                            g.DrawEllipse(pen, rect);
                        }
                    }
                    else {
                        if (GetShapeKind() == ShapeKind.RectangleShape) {
                            if (useRoundedCorners) {
                                // The path is built once and used both for the brush points and
                                // for filling and stroking; the finally releases it even if a draw
                                // call throws.
                                gp = roundedRect.GetPath();
                                try {
                                    // The path points let the fill brush follow the rounded
                                    // outline instead of the plain rectangle.
                                    brush = this.Fill.CreateBrush(destRect, gp.PathPoints, 0.0F, false);
                                    if (brush != null)
                                        g.FillPath(brush, gp);

                                    if (pen != null) {
                                        if (!this.StrokeAntialias) {
                                            g.SmoothingMode = SmoothingMode.None;
                                        }

                                        g.DrawPath(pen, gp);
                                    }
                                }
                                finally {
                                    if (gp != null) gp.Dispose();
                                }
                            }
                            else {
                                // Sharp rectangles are drawn with smoothing off so edges land on
                                // whole pixels; with StrokeWidth 1 on a 100 by 100 element the
                                // rect (0.5, 0.5, 98, 98) moves to (0, 0) and grows to 99 by 99,
                                // so the one-pixel outline covers columns 0 through 99.
                                g.SmoothingMode = SmoothingMode.None;
                                if (this.StrokeWidth == 1) {
                                    rect.X = 0;
                                    rect.Y = 0;
                                }
                                rect.Width = rect.Width + 1;
                                rect.Height = rect.Height + 1;

                                // Unlike the ellipse and rounded cases, this brush is created with
                                // destRect alone.
                                brush = this.Fill.CreateBrush(destRect);
                                if (brush != null)
                                    g.FillRectangle(brush, rect);

                                if (pen != null)
                                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                            }

                        }
                    }

                    // Text is drawn last so it sits on top of the fill and the stroke; a null or
                    // empty Text skips it.
                    if (!(this.Text == null || this.Text.Length == 0)) {

                        // A separate TextElement does the text layout; its Font is loaded from
                        // this element's font string, so the two do not share one Font object.
                        te = new TextElement();
                        te.Font.LoadFromString(this.Font.ToInvariantString());
                        // AutoSize off and the fixed width and height make the text wrap and align
                        // inside the padded box instead of resizing it.
                        te.AutoSize = false;
                        te.Multiline = true;
                        te.ForeColor = this.TextForeColor;
                        te.Height = textRect.Height;
                        te.StrokeColor = this.TextStrokeColor;
                        te.StrokeWidth = this.TextStrokeWidth;
                        te.Text = this.Text;
                        te.TextAlignment = this.TextAlignment;
                        te.TextQuality = this.TextQuality;
                        te.Width = textRect.Width;
                        te.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
                        te.NullDisplayText = this.NullDisplayText;
                        te.RightToLeft = this.RightToLeft;
                        te.MultiStrokeColors = this.TextMultiStrokeColors;
                        te.MultiStrokeWidths = this.TextMultiStrokeWidths;
                        // Drawn onto the same Graphics at the padded origin, so the text's own
                        // alignment is measured within textRect.
                        te.DrawText(g, textRect.X, textRect.Y);
                    }
                }
                finally {
                    // The Graphics must be released before the bitmap is handed back to the
                    // caller.
                    if (g != null) g.Dispose();
                }

                // Pen and brushes are released only after all drawing is done, since the pen may
                // wrap strokeBrush.
                if (pen != null) pen.Dispose();
                if (strokeBrush != null) strokeBrush.Dispose();
                if (brush != null) brush.Dispose();

                //restore all element's properties to original state
                if (this.Dpi != 96 && Clone != null) {
                    // The font size is restored as well.
                    this.Font.Size = Clone.Font.Size;
                    // Each value scaled at the start is copied back from the snapshot, so a second
                    // call at the same Dpi starts from the unscaled sizes instead of scaling them
                    // twice.
                    this.StrokeWidth = Clone.StrokeWidth;
                    this.TextPadding.Bottom = Clone.TextPadding.Bottom;
                    this.TextPadding.Left = Clone.TextPadding.Left;
                    this.TextPadding.Right = Clone.TextPadding.Right;
                    this.TextPadding.Top = Clone.TextPadding.Top;
                    this.TextStrokeWidth = Clone.TextStrokeWidth;
                    this.Height = Clone.Height;
                    this.Width = Clone.Width;
                    this.Roundness = Clone.Roundness;
                    this.TextMultiStrokeWidths = Clone.TextMultiStrokeWidths;

                }


            }
            catch {
                // Any exception while drawing yields null, the same result as a zero size.
                return null;
            }

            // The caller receives a new bitmap on each call.
            return bmp;
        }

        //---------- END IBitmapRenderer Members ----------------

        internal override object SaveViewState() {
            // State is a list of Pairs keyed by ElementSerializationPropIndex, so LoadViewState
            // can apply them in any order and skip keys it does not know.
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            // Most properties are stored only when they differ from their default, which keeps
            // view state small; on load, an absent key leaves the current value as it is.
            if (this.Name != String.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.Name, this.Name));

            if (this.X != 0)
                al.Add(new Pair((int)ElementSerializationPropIndex.X, this.X));

            if (this.Y != 0)
                al.Add(new Pair((int)ElementSerializationPropIndex.Y, this.Y));

            if (this.Width != 0)
                al.Add(new Pair((int)ElementSerializationPropIndex.Width, this.Width));

            if (this.Height != 0)
                al.Add(new Pair((int)ElementSerializationPropIndex.Height, this.Height));

            if (this.Text != String.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.Text, this.Text));

            if (this.TextForeColor != Color.Black)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextForeColor, this.TextForeColor));

            if (this.TextStrokeColor != Color.Black)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextStrokeColor, this.TextStrokeColor));

            if (this.TextStrokeWidth != 0)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextStrokeWidth, this.TextStrokeWidth));

            if (this.TextAlignment != ContentAlignment.MiddleCenter)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextAlignment, this.TextAlignment));

            if (this.TextQuality != TextRenderingHint.AntiAlias)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextQuality, this.TextQuality));

            if (this.Roundness != 0)
                al.Add(new Pair((int)ElementSerializationPropIndex.Roundness, this.Roundness));

            if (this.StrokeDashStyle != DashStyle.Solid)
                al.Add(new Pair((int)ElementSerializationPropIndex.StrokeDashStyle, this.StrokeDashStyle));

            if (this.StrokeLineJoinStyle != LineJoin.Miter)
                al.Add(new Pair((int)ElementSerializationPropIndex.StrokeLineJoinStyle, this.StrokeLineJoinStyle));
            
            // The stroke default is 1, not 0, so a StrokeWidth of 0 is saved and an outline of
            // width 1 is not.
            if (this.StrokeWidth != 1)
                al.Add(new Pair((int)ElementSerializationPropIndex.StrokeWidth, this.StrokeWidth));
            
            // These four composite values and the action list are always written, as invariant
            // strings or nested state, because they have no single default value to compare
            // against.
            al.Add(new Pair((int)ElementSerializationPropIndex.TextPadding, this.TextPadding.ToInvariantString()));
            al.Add(new Pair((int)ElementSerializationPropIndex.StrokeFill, this.StrokeFill.ToInvariantString()));
            al.Add(new Pair((int)ElementSerializationPropIndex.Font, this.Font.ToInvariantString()));
            // Actions produce their own nested state, which LoadViewState passes back to
            // Actions.LoadViewState unchanged.
            al.Add(new Pair((int)ElementSerializationPropIndex.Actions, Actions.SaveViewState()));

            al.Add(new Pair((int)ElementSerializationPropIndex.Fill, this.Fill.ToInvariantString()));

            if (this.DataTextField != String.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.DataTextField, this.DataTextField));

            if (this.DataTextFormatString != String.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.DataTextFormatString, this.DataTextFormatString));

            if (this.NullDisplayText != String.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.NullDisplayText, this.NullDisplayText));

            if (!this.ConvertEmptyStringToNull)
                al.Add(new Pair((int)ElementSerializationPropIndex.ConvertEmptyStringToNull, this.ConvertEmptyStringToNull));

            // Corners are skipped when All, the property's declared default.
            // A value of All therefore leaves the current Corners unchanged when this state is
            // loaded.
            if (this.Corners != Corners.All)
                al.Add(new Pair((int)ElementSerializationPropIndex.Corners, this.Corners));

            if (!this.StrokeAntialias)
                al.Add(new Pair((int)ElementSerializationPropIndex.StrokeAntialias, this.StrokeAntialias));

            // 96 is the DPI at which GetBitmap does no scaling, so only other values are stored.
            if (this.Dpi != 96)
                al.Add(new Pair((int)ElementSerializationPropIndex.Dpi, this.Dpi));

            if (this.RightToLeft)
                al.Add(new Pair((int)ElementSerializationPropIndex.RightToLeft, this.RightToLeft));

            if (!this.Visible)
                al.Add(new Pair((int)ElementSerializationPropIndex.Visible, this.Visible));
                       
            if (this.TextMultiStrokeColors != string.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextMultiStrokeColors, this.TextMultiStrokeColors));

            if (this.TextMultiStrokeWidths != string.Empty)
                al.Add(new Pair((int)ElementSerializationPropIndex.TextMultiStrokeWidths, this.TextMultiStrokeWidths));

            return al;
        }

        /// <summary>
        /// Null or non-list state is ignored, leaving the element as it is.
        /// </summary>
        internal override void LoadViewState(object savedState) {
            if (savedState == null)
                return;

            System.Collections.ArrayList elements = savedState as System.Collections.ArrayList;

            if (elements == null)
                return;

            Pair pair;
            // Entries that are not Pairs are skipped; if a key appears twice, the later entry wins
            // because each one simply overwrites the property.
            for (int i = 0; i < elements.Count; i++) {
                pair = elements[i] as Pair;
                if (pair == null)
                    continue;

                // Each Second is cast to the type that SaveViewState stored under the same key, so
                // the two methods must use matching keys and types.
                switch ((int)pair.First) {
                    case ((int)ElementSerializationPropIndex.Name):
                        this.Name = (string)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.X):
                        this.X = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.Y):
                        this.Y = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.Width):
                        this.Width = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.Height):
                        this.Height = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.Text):
                        this.Text = (string)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextForeColor):
                        this.TextForeColor = (Color)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextStrokeColor):
                        this.TextStrokeColor = (Color)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextStrokeWidth):
                        this.TextStrokeWidth = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextAlignment):
                        this.TextAlignment = (ContentAlignment)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextQuality):
                        this.TextQuality = (TextRenderingHint)pair.Second;
                        break;

                    // Composite values are parsed into the existing TextPadding, Font, StrokeFill
                    // and Fill objects rather than replacing them.
                    case ((int)ElementSerializationPropIndex.TextPadding):
                        this.TextPadding.ParseFromString((string)pair.Second);
                        break;

                    case ((int)ElementSerializationPropIndex.Font):
                        this.Font.LoadFromString((string)pair.Second);
                        break;

                    case ((int)ElementSerializationPropIndex.Actions):
                        Actions.LoadViewState(pair.Second);
                        break;

                    case ((int)ElementSerializationPropIndex.Roundness):
                        this.Roundness = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.StrokeDashStyle):
                        this.StrokeDashStyle = (DashStyle)pair.Second;
                        break;

                     case ((int)ElementSerializationPropIndex.StrokeLineJoinStyle):
                        this.StrokeLineJoinStyle = (LineJoin)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.StrokeWidth):
                        this.StrokeWidth = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.StrokeFill):
                        this.StrokeFill.AssignFromString((string)pair.Second);
                        break;

                    case ((int)ElementSerializationPropIndex.Fill):
                        this.Fill.AssignFromString((string)pair.Second);
                        break;

                    case ((int)ElementSerializationPropIndex.DataTextField):
                        this.DataTextField = (string)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.DataTextFormatString):
                        this.DataTextFormatString = (string)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.NullDisplayText):
                        this.NullDisplayText = (string)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.ConvertEmptyStringToNull):
                        this.ConvertEmptyStringToNull = (bool)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.Corners):
                        this.Corners = (Corners)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.StrokeAntialias):
                        this.StrokeAntialias = (bool)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.Dpi):
                        this.Dpi = (int)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.RightToLeft):
                        this.RightToLeft = (bool)pair.Second;
                        break;
                        
                    case ((int)ElementSerializationPropIndex.Visible):
                        this.Visible = (bool)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextMultiStrokeColors):
                        this.TextMultiStrokeColors = (string)pair.Second;
                        break;

                    case ((int)ElementSerializationPropIndex.TextMultiStrokeWidths):
                        this.TextMultiStrokeWidths = (string)pair.Second;
                        break;

                    // Unknown keys are ignored, so state holding extra entries still loads.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a new RectangleShapeElement that is a copy of the current RectangleShapeElement.
        /// </summary>
        /// <returns>A new RectangleShapeElement that is a copy of this RectangleShapeElement.</returns>
        public override Element Clone() {
            // The clone starts from the public constructor and takes this element's shape kind,
            // so an element loaded as an ellipse stays an ellipse.
            RectangleShapeElement clone = new RectangleShapeElement();
            clone.typeInfo = this.typeInfo;

            // Position, size, name and Corners are set directly here.
            clone.Name = this.Name;
            clone.X = this.X;
            clone.Y = this.Y;
            clone.Width = this.Width;
            clone.Height = this.Height;
            clone.Corners = this.Corners;

            // Members not assigned above are handled by CopyTo.
            CopyTo(clone);

            //Actions
            for (int i = 0; i < this.Actions.Count; i++) {
                // Each action is cloned, so the copy gets its own action objects rather than
                // references to this element's actions.
                clone.Actions.Add(this.Actions[i].Clone());
            }

            return clone;
        }

        /// <summary>
        /// The element is created in a new XmlDocument, so a caller placing it in another document
        /// has to import it there.
        /// </summary>
        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();

            // The element name carries the shape kind, and LoadXml reads it back to restore
            // typeInfo.
            string typeName = "rectangle";
            if (this.GetShapeKind() == ShapeKind.EllipseShape) {
                typeName = "ellipseshape";
            }

            XmlElement el = doc.CreateElement(typeName);
            el.SetAttribute("name", this.Name.ToString());
            el.SetAttribute("x", this.X.ToString());
            el.SetAttribute("y", this.Y.ToString());
            el.SetAttribute("width", this.Width.ToString());
            el.SetAttribute("height", this.Height.ToString());
            el.SetAttribute("font", this.Font.ToString());

            // The Boolean TypeConverter writes the flag text that LoadXml later parses with the
            // same converter.
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(Boolean));
            el.SetAttribute("strokeantialias", tc.ConvertToString(this.StrokeAntialias));

            el.SetAttribute("strokedashstyle", ((DashStyle)this.StrokeDashStyle).ToString());
            el.SetAttribute("strokefill", this.StrokeFill.ToString());
            el.SetAttribute("strokelinejoinstyle", ((LineJoin)this.StrokeLineJoinStyle).ToString());
            el.SetAttribute("strokewidth", this.StrokeWidth.ToString());
            el.SetAttribute("text", this.Text);
            el.SetAttribute("textalignment", ((ContentAlignment)this.TextAlignment).ToString());
            // Colors are written as ARGB integers, which LoadXml turns back with Color.FromArgb,
            // keeping the alpha channel.
            el.SetAttribute("textforecolor", this.TextForeColor.ToArgb().ToString());
            el.SetAttribute("textpadding", this.TextPadding.ToInvariantString());
            el.SetAttribute("textquality", ((TextRenderingHint)this.TextQuality).ToString());
            el.SetAttribute("textstrokecolor", this.TextStrokeColor.ToArgb().ToString());
            el.SetAttribute("textstrokewidth", this.TextStrokeWidth.ToString());
            el.SetAttribute("roundness", this.Roundness.ToString());

            // Corners is written for rectangles only, since ellipses never use it.
            if (this.GetShapeKind() == ShapeKind.RectangleShape) {
                el.SetAttribute("corners", ((Corners) this.Corners).ToString());
            }

            el.SetAttribute("fill", this.Fill.ToString());
            // Dpi, RightToLeft, Visible and the multi-stroke lists are written only when they
            // differ from their defaults; LoadXml treats each as optional and keeps the current
            // value when it is missing.
            if (this.Dpi != 96) {
                el.SetAttribute("dpi", this.Dpi.ToString());
            }

            if (this.RightToLeft) {
                el.SetAttribute("righttoleft", tc.ConvertToString(this.RightToLeft));
            }

            if (!this.Visible) {
                el.SetAttribute("visible", this.Visible.ToString());
            }

            if (this.TextMultiStrokeWidths != string.Empty) {
                el.SetAttribute("textmultistrokewidths", this.TextMultiStrokeWidths);
            }

            if (this.TextMultiStrokeColors != string.Empty) {
                el.SetAttribute("textmultistrokecolors", this.TextMultiStrokeColors);
            }

            // The actions block is added only when at least one action exists.
            if (this.Actions.Count > 0) {
                XmlElement el_Actions = doc.CreateElement("actions");

                Action action = null;
                for (int i = 0; i < this.Actions.Count; i++) {
                    action = this.Actions[i];

                    // Each action builds its element in its own XmlDocument, so it has to be
                    // imported before it can be appended here.
                    el_Actions.AppendChild(doc.ImportNode(action.ToXml(),true));
                }

                el.AppendChild(el_Actions);
            }

            // The result holds the values as they are set now, not the DPI-scaled values used
            // while drawing.
            return el;
        }

        internal override void LoadXml(XmlNode node) {
            try {
                // Any other element name is rejected with the exception below.
                if (node.Name == "rectangle" || node.Name == "ellipseshape") {
                    if (node.Name == "ellipseshape") {
                        // An "ellipseshape" node switches the kind to ellipse; a "rectangle" node
                        // leaves typeInfo as it already is.
                        this.typeInfo = ShapeKind.EllipseShape;
                    }

                    // These attributes are read without null checks, so a node missing any of them
                    // throws instead of loading partly.
                    this.Name = node.Attributes["name"].Value;
                    this.X = int.Parse(node.Attributes["x"].Value);
                    this.Y = int.Parse(node.Attributes["y"].Value);
                    this.Height = int.Parse(node.Attributes["height"].Value);
                    this.Width = int.Parse(node.Attributes["width"].Value);
                    this.Font.LoadFromString(node.Attributes["font"].Value);

                    
                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(Boolean));
                    // strokeantialias is optional here, so XML without it keeps the current
                    // StrokeAntialias value.
                    if (node.Attributes["strokeantialias"] != null) {
                        this.StrokeAntialias = (bool)conv.ConvertFromString(node.Attributes["strokeantialias"].Value);
                    }

                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.Attributes["strokedashstyle"].Value);
                    this.StrokeFill.AssignFromString(node.Attributes["strokefill"].Value);
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), node.Attributes["strokelinejoinstyle"].Value);
                    this.StrokeWidth = int.Parse(node.Attributes["strokewidth"].Value);
                    this.Text = node.Attributes["text"].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), node.Attributes["textalignment"].Value);
                    this.TextForeColor = Color.FromArgb(int.Parse(node.Attributes["textforecolor"].Value));
                    this.TextPadding.ParseFromString(node.Attributes["textpadding"].Value);
                    this.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), node.Attributes["textquality"].Value);
                    this.TextStrokeColor = Color.FromArgb(int.Parse(node.Attributes["textstrokecolor"].Value));
                    this.TextStrokeWidth = int.Parse(node.Attributes["textstrokewidth"].Value);
                    this.Roundness = int.Parse(node.Attributes["roundness"].Value);

                    // Corners is applied only when the kind is rectangle and the attribute is
                    // present, which matches what ToXml writes.
                    if (this.typeInfo == ShapeKind.RectangleShape && node.Attributes["corners"] != null)
                        this.Corners = (Corners)Enum.Parse(typeof(Corners), node.Attributes["corners"].Value);

                    this.Fill.AssignFromString(node.Attributes["fill"].Value);

                    if (node.Attributes["dpi"] != null) {
                        this.Dpi = int.Parse(node.Attributes["dpi"].Value);
                    }

                    if (node.Attributes["righttoleft"] != null) {
                        this.RightToLeft = (bool)conv.ConvertFromString(node.Attributes["righttoleft"].Value);
                    }

                    if (node.Attributes["visible"] != null) {
                        this.Visible = (bool)conv.ConvertFromString(node.Attributes["visible"].Value);
                    }

                    if (node.Attributes["textmultistrokecolors"] != null) {
                        this.TextMultiStrokeColors = node.Attributes["textmultistrokecolors"].Value;
                    }

                    if (node.Attributes["textmultistrokewidths"] != null) {
                        this.TextMultiStrokeWidths = node.Attributes["textmultistrokewidths"].Value;
                    }
				
                    // Only the first child node is checked for an actions block, which is where
                    // ToXml places it.
                    if (node.HasChildNodes) {
                        XmlNode cNode = node.ChildNodes[0];
                        if (cNode.Name == "actions") {
                            XmlNode n = null;
                            Action action = null;
                            for (int i = 0; i < cNode.ChildNodes.Count; i++) {
                                n = cNode.ChildNodes[i];
                                // Child names that CreateByName does not map to an action give
                                // null and are skipped; recognised actions are added after any
                                // that Actions already holds.
                                action = Action.CreateByName(n.Name);

                                if (action != null) {
                                    action.FromXml(n);
                                    this.Actions.Add(action);
                                }
                            }
                        }
                    }

                }
                else {
                    // The outer catch passes this and any parsing error on to the caller.
                    throw new Exception("Invalid XmlNode");
                }
            }
            catch (Exception err) {
                throw err;
            }
        }
    }
}
