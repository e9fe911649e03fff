/*
 * Renders a regular polygon shape element to a bitmap, with optional stroke and text, and stores
 * its settings both as ASP.NET view state and as XML. Paint scales the pixel-sized settings to the
 * element's Dpi in place, draws the polygon through ImageUtils, and draws text on top through a
 * TextElement. It then copies back the values from a clone taken before scaling. SaveViewState and
 * LoadViewState exchange a list of property-id and value pairs, while ToXmlElement and
 * FromXmlElement write and read the same settings as attributes, plus an optional child element
 * that holds the actions. Clone copies geometry and the side count itself and leaves the remaining
 * shared settings to AssignCommonProps.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Xml;
using System.Web.UI;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// A closed shape whose outline is a regular polygon with Sides sides, fitted inside a Width by
    /// Height box; the Sides setter keeps the side count at 3 or more.
    /// </summary>
    public class PolygonShapeElement : ClosedShapeElement, IShape, IStateManager
    {
        /// <summary>
        /// Defaults to a 100 by 100 triangle at the origin.
        /// </summary>
        public PolygonShapeElement() : this(0, 0, 100, 100, 3) { }
        /// <summary>
        /// Uses the same 100 by 100 box at the origin with a side count chosen by the caller; a
        /// count below 3 throws from the Sides setter.
        /// </summary>
        public PolygonShapeElement(int sides) : this(0, 0, 100, 100, sides) { }
        internal PolygonShapeElement(int x, int y, int width, int height, int sides) : base()
        {
            // The field is set to 3 first so it already holds a valid count. The assignment to
            // Sides below then goes through the setter's check, so a sides argument below 3 makes
            // the constructor throw ArgumentOutOfRangeException.
            this._sides = 3;
            this._x = x;
            this._y = y;
            this.Width = width;
            this.Height = height;
            this.Sides = sides;
        }

        /// <summary>
        /// The DefaultValue of 3 matches the constructor default and the value that SaveViewState
        /// leaves out of the stored state.
        /// </summary>
        [DefaultValue(3), Category("Appearance"), Description("Gets or sets the number of sides of the polygon shape.")]
        [ElementProperty]
        public int Sides
        {
            get { return _sides; }
            set
            {
                // Accepts 3 and up. A value of 2 throws and leaves the previous count in place, so
                // the field never drops below 3.
                if (value >= 3)
                    _sides = value;
                else
                    throw new ArgumentOutOfRangeException("Sides", "Must be greater or equal to 3 sides");
            }
        }

        #region Protected/Internal Methods

        /// <summary>
        /// Produces the element's image, or null when the width or height is zero or when any step
        /// throws, because the catch swallows the exception. The returned bitmap belongs to the
        /// caller; the intermediate polygon bitmap, pen and brush are disposed here.
        /// </summary>
        Bitmap IShape.Paint()
        {
            try
            {
                // A zero-sized side leaves nothing to draw, so null is returned before any scaling
                // or allocation.
                if (Width == 0 | Height == 0)
                    return null;

                // sh holds the unscaled settings. It stays null at 96 DPI, where no conversion
                // happens and nothing needs restoring.
                PolygonShapeElement sh = null;
                if (this.Dpi != 96)
                {
                    // The clone is taken before any value changes, so it keeps the original sizes
                    // that the block near the end copies back. Without it, each Paint at a DPI
                    // other than 96 would scale values that were already scaled.
                    sh = this.Clone() as PolygonShapeElement;
                    // From here until the restore block, the element's own properties hold
                    // DPI-scaled values, so everything read during Paint sees device-pixel sizes.
                    this.StrokeWidth = ImageUtils.ConvertDpi(this.StrokeWidth, this.Dpi);
                    this.TextPadding.Bottom = ImageUtils.ConvertDpi(this.TextPadding.Bottom, this.Dpi);
                    this.TextPadding.Left = ImageUtils.ConvertDpi(this.TextPadding.Left, this.Dpi);
                    this.TextPadding.Right = ImageUtils.ConvertDpi(this.TextPadding.Right, this.Dpi);
                    this.TextPadding.Top = ImageUtils.ConvertDpi(this.TextPadding.Top, this.Dpi);
                    this.TextStrokeWidth = ImageUtils.ConvertDpi(this.TextStrokeWidth, this.Dpi);
                    // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                    if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
                        this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);
                    // Width and Height are scaled as well, so the polygon bitmap, the stroke brush
                    // area and the text bounds below are all sized in pixels for the target DPI.
                    this.Height = ImageUtils.ConvertDpi(this.Height, this.Dpi);
                    this.Width = ImageUtils.ConvertDpi(this.Width, this.Dpi);
                    this.Roundness = ImageUtils.ConvertDpi(this.Roundness, this.Dpi);
                    this.TextMultiStrokeWidths = ImageUtils.ConvertDpi(this.TextMultiStrokeWidths, this.Dpi);
                }

                // The area the stroke brush is built for, covering the whole scaled shape box.
                Rectangle fillRect = new Rectangle(0, 0, Width, Height);
                Pen p = null;
                System.Drawing.Brush strokeBrush = null;
                // With a stroke width of zero, no pen is made and p stays null when it is passed
                // to the polygon routine.
                if (StrokeWidth > 0)
                {
                    // A brush from StrokeFill is preferred. When it returns null, the pen falls
                    // back to a solid color taken from StrokeFill.BackgroundColor.
                    strokeBrush = StrokeFill.GetBrush(fillRect);
                    if (strokeBrush != null)
                        p = new Pen(strokeBrush, StrokeWidth);
                    else
                        p = new Pen(StrokeFill.BackgroundColor, StrokeWidth);
                    p.LineJoin = StrokeLineJoinStyle;
                    p.DashStyle = StrokeDashStyle;
                }

                // Rotation in degrees for the polygon routine. It is 180 divided by Sides only for
                // even counts above 5: 30 for 6 sides, or 22.5 for 8 sides. Every odd count and
                // every count from 3 to 5 keeps 0.
                float rotation = 0;
                if (Sides > 5)
                    if (Sides % 2 == 0)
                        rotation = ((float)180 / Sides);
                    else
                        rotation = 0;

                // The polygon bitmap is drawn at the scaled size with the stroke pen, the Fill,
                // the Roundness and the stroke antialias flag.
                Bitmap bmp = ImageUtils.GetRegularPolygon(Width, Height, Sides, -1, Roundness, rotation, p, this.Fill, this.StrokeAntialias);

                // Text is laid out inside the shape box minus the padding on each side. For
                // example, a box 100 wide with Left 5 and Right 10 gives a text area that starts
                // at X 5 and is 85 wide.
                Rectangle textBounds = new Rectangle();
                textBounds.X = TextPadding.Left;
                textBounds.Y = TextPadding.Top;
                textBounds.Width = Width - (TextPadding.Left + TextPadding.Right);
                textBounds.Height = Height - (TextPadding.Top + TextPadding.Bottom);

                // A second bitmap of the same size is made so it can carry the element's Dpi as
                // its resolution. The polygon image is copied onto it pixel for pixel, and the
                // text is drawn on top.
                Bitmap drawBmp = new Bitmap(bmp.Width, bmp.Height);
                drawBmp.SetResolution(Dpi, Dpi);

                using (Graphics gDraw = Graphics.FromImage(drawBmp))
                {
                    // Cleared to transparent so the area outside the polygon stays see-through.
                    gDraw.Clear(Color.Transparent);
                    gDraw.SmoothingMode = SmoothingMode.HighQuality;

                    gDraw.DrawImage(bmp, new Rectangle(0, 0, drawBmp.Width, drawBmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);

                    // Text is drawn only when it is non-empty. A TextElement with AutoSize off and
                    // Multiline on is filled from this shape's text settings and sized to the
                    // padded bounds.
                    if (this.Text != null && this.Text.Length > 0)
                    {

                        TextElement textElement = new TextElement();
                        // The font settings are copied through their string form, so the text uses
                        // this shape's current font, including a size scaled above.
                        textElement.Font.SetFromString(this.Font.SaveToString());
                        textElement.AutoSize = false;
                        textElement.Multiline = true;
                        textElement.ForeColor = TextForeColor;
                        textElement.Height = textBounds.Height;
                        textElement.StrokeColor = TextStrokeColor;
                        textElement.StrokeWidth = TextStrokeWidth;
                        textElement.Text = Text;
                        textElement.TextAlignment = TextAlignment;
                        textElement.TextQuality = TextQuality;
                        textElement.Width = textBounds.Width;
                        textElement.ConvertEmptyStringToNull = ConvertEmptyStringToNull;
                        textElement.NullDisplayText = NullDisplayText;
                        textElement.RightToLeft = RightToLeft;
                        textElement.MultiStrokeColors = TextMultiStrokeColors;
                        textElement.MultiStrokeWidths = TextMultiStrokeWidths;

                        // The text is drawn at the padded offset onto the same Graphics, over the
                        // polygon.
                        textElement.DrawToGraphics(gDraw, textBounds.X, textBounds.Y);
                    }
                }
                // These are disposed after the Graphics block, once bmp has been copied into
                // drawBmp; the pen, stroke brush and polygon bitmap are no longer used.
                if (p != null) p.Dispose();
                if (strokeBrush != null) strokeBrush.Dispose();
                if (bmp != null) bmp.Dispose();

                // When the designer sensor should be drawn, a data-bound shape (one with a
                // DataTextField) gets the action sensor glyph in its bottom-right corner. For a
                // 100 by 100 bitmap and a 16 by 16 sensor, the glyph starts at (84, 84).
                if (ElementEvents.ShouldDrawDesignerSensor() && (!string.IsNullOrEmpty(DataTextField)))
                {
                    using (Graphics gDraw = Graphics.FromImage(drawBmp))
                    {
                        Size ActionSensorSize = ActionSensor.GetActionSensorInfo().Size;
                        Point p2 = new Point(drawBmp.Width - ActionSensorSize.Width, drawBmp.Height - ActionSensorSize.Height);
                        ActionSensorRenderer.DrawActionSensor(ActionSensor.GetActionSensorInfo(), gDraw, p2);
                    }
                }

                // Copies the values saved in the clone back, so the element leaves Paint with its
                // unscaled settings. The font size is restored whether or not it was scaled.
                if (Dpi != 96 && sh != null)
                {
                    // Font size is restored from the pre-paint clone.
                    this.Font.Size = sh.Font.Size;
                    this.StrokeWidth = sh.StrokeWidth;
                    this.TextPadding.Bottom = sh.TextPadding.Bottom;
                    this.TextPadding.Left = sh.TextPadding.Left;
                    this.TextPadding.Right = sh.TextPadding.Right;
                    this.TextPadding.Top = sh.TextPadding.Top;
                    this.TextStrokeWidth = sh.TextStrokeWidth;
                    this.Height = sh.Height;
                    this.Width = sh.Width;
                    this.Roundness = sh.Roundness;
                    this.TextMultiStrokeWidths = sh.TextMultiStrokeWidths;
                }

                // drawBmp is not disposed here; the caller receives it.
                return drawBmp;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds an ArrayList of Pair entries, each holding a ShapeProperties id cast to int and
        /// the value. Most settings are added only when they differ from the default in their test,
        /// such as Sides 3, StrokeWidth 1, Dpi 96 or black text colors. LoadViewState then leaves
        /// an omitted property at whatever value the element already has.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList state = new ArrayList();
            if (this.Name != string.Empty) state.Add(new Pair((int)ShapeProperties.NAME, this.Name));
            if (this.X != 0) state.Add(new Pair((int)ShapeProperties.X, this.X));
            if (this.Y != 0) state.Add(new Pair((int)ShapeProperties.Y, this.Y));
            if (this.Width != 0) state.Add(new Pair((int)ShapeProperties.WIDTH, this.Width));
            if (this.Height != 0) state.Add(new Pair((int)ShapeProperties.HEIGHT, this.Height));
            if (this.Text != string.Empty) state.Add(new Pair((int)ShapeProperties.TEXT, this.Text));
            if (this.TextForeColor != Color.Black) state.Add(new Pair((int)ShapeProperties.TEXT_FORECOLOR, this.TextForeColor));
            if (this.TextStrokeColor != Color.Black) state.Add(new Pair((int)ShapeProperties.TEXT_STROKECOLOR, this.TextStrokeColor));
            if (this.TextStrokeWidth != 0) state.Add(new Pair((int)ShapeProperties.TEXT_STROKEWIDTH, this.TextStrokeWidth));
            if (this.TextAlignment != System.Drawing.ContentAlignment.MiddleCenter) state.Add(new Pair((int)ShapeProperties.TEXT_ALIGNMENT, this.TextAlignment));
            if (this.TextQuality != TextRenderingHint.AntiAlias) state.Add(new Pair((int)ShapeProperties.TEXT_RENDERQ, this.TextQuality));
            if (this.Roundness != 0) state.Add(new Pair((int)ShapeProperties.ROUNDNESS, this.Roundness));
            if (this.StrokeDashStyle != DashStyle.Solid) state.Add(new Pair((int)ShapeProperties.STROKE_DASHSTYLE, this.StrokeDashStyle));
            if (this.StrokeLineJoinStyle != LineJoin.Miter) state.Add(new Pair((int)ShapeProperties.STROKE_LINEJOIN_STYLE, this.StrokeLineJoinStyle));
            if (this.StrokeWidth != 1) state.Add(new Pair((int)ShapeProperties.STROKE_WIDTH, this.StrokeWidth));
            // Padding, stroke fill, font, actions and fill are always stored, in their string or
            // nested-state forms, with no default test.
            state.Add(new Pair((int)ShapeProperties.TEXT_PADDING, this.TextPadding.SaveToString()));
            state.Add(new Pair((int)ShapeProperties.STROKE_FILLERPROPS, this.StrokeFill.SaveToString()));
            state.Add(new Pair((int)ShapeProperties.FONT, this.Font.SaveToString()));
            state.Add(new Pair((int)ShapeProperties.ACTIONS, this.Actions.SaveViewState()));
            state.Add(new Pair((int)ShapeProperties.FILL, this.Fill.SaveToString()));
            if (this.Sides != 3) state.Add(new Pair((int)ShapeProperties.SIDES, this.Sides));
            if (this.DataTextField != string.Empty) state.Add(new Pair((int)ShapeProperties.DATATEXTFIELD, this.DataTextField));
            if (this.DataTextFormatString != string.Empty) state.Add(new Pair((int)ShapeProperties.DATATEXTFORMATSTRING, this.DataTextFormatString));
            if (this.NullDisplayText != string.Empty) state.Add(new Pair((int)ShapeProperties.NULL_DISPLAY_TEXT, this.NullDisplayText));
            // ConvertEmptyStringToNull is stored only when false, so a missing entry means true.
            if (!this.ConvertEmptyStringToNull) state.Add(new Pair((int)ShapeProperties.CONVERT_EMPTY_STRING_TO_NULL, this.ConvertEmptyStringToNull));
            if (this.StrokeAntialias != true) state.Add(new Pair((int)ShapeProperties.STROKE_ANTIALIAS, this.StrokeAntialias));
            if (this.Dpi != 96) state.Add(new Pair((int)ShapeProperties.DPI, this.Dpi));
            if (this.RightToLeft) state.Add(new Pair((int)ShapeProperties.RIGHT_TO_LEFT, this.RightToLeft));
            if (this.Visible != true) state.Add(new Pair((int)ShapeProperties.VISIBLE, this.Visible));
            if (this.TextMultiStrokeColors != string.Empty) state.Add(new Pair((int)ShapeProperties.TEXT_MULTI_STROKE_COLORS, this.TextMultiStrokeColors));
            if (this.TextMultiStrokeWidths != string.Empty) state.Add(new Pair((int)ShapeProperties.TEXT_MULTI_STROKE_WIDTHS, this.TextMultiStrokeWidths));
            return state;
        }

        /// <summary>
        /// Restores settings from the list that SaveViewState returns. A null state, a state that
        /// is not an ArrayList, entries that are not a Pair, and ids that match no case are all
        /// skipped. Each value goes through its property setter, so a stored Sides below 3 throws.
        /// Values are cast to the type SaveViewState stored, so an entry of another type throws
        /// InvalidCastException.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                ArrayList states = state as ArrayList;
                if (states != null)
                {
                    for (int i = 0; i < states.Count; i++)
                    {
                        Pair p = states[i] as Pair;
                        if (p != null)
                        {
                            // The id is read back as an int, matching the cast that SaveViewState
                            // applies to each ShapeProperties value.
                            switch ((int)p.First)
                            {
                                case (int)ShapeProperties.NAME:
                                    this.Name = (string)p.Second;
                                    break;
                                case (int)ShapeProperties.X:
                                    this.X = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.Y:
                                    this.Y = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.WIDTH:
                                    this.Width = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.HEIGHT:
                                    this.Height = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT:
                                    this.Text = (string)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_FORECOLOR:
                                    this.TextForeColor = (Color)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_STROKECOLOR:
                                    this.TextStrokeColor = (Color)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_STROKEWIDTH:
                                    this.TextStrokeWidth = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_ALIGNMENT:
                                    this.TextAlignment = (ContentAlignment)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_RENDERQ:
                                    this.TextQuality = (TextRenderingHint)p.Second;
                                    break;
                                // Composite settings are loaded into the existing padding, font,
                                // actions, stroke fill and fill objects instead of replacing those
                                // objects.
                                case (int)ShapeProperties.TEXT_PADDING:
                                    this.TextPadding.LoadFromString((string)p.Second);
                                    break;
                                case (int)ShapeProperties.FONT:
                                    this.Font.SetFromString((string)p.Second);
                                    break;
                                case (int)ShapeProperties.ACTIONS:
                                    this.Actions.LoadViewState(p.Second);
                                    break;
                                case (int)ShapeProperties.ROUNDNESS:
                                    this.Roundness = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.STROKE_DASHSTYLE:
                                    this.StrokeDashStyle = (DashStyle)p.Second;
                                    break;
                                case (int)ShapeProperties.STROKE_LINEJOIN_STYLE:
                                    this.StrokeLineJoinStyle = (LineJoin)p.Second;
                                    break;
                                case (int)ShapeProperties.STROKE_WIDTH:
                                    this.StrokeWidth = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.STROKE_FILLERPROPS:
                                    this.StrokeFill.SetFromString((string)p.Second);
                                    break;
                                case (int)ShapeProperties.FILL:
                                    this.Fill.SetFromString((string)p.Second);
                                    break;
                                case (int)ShapeProperties.SIDES:
                                    this.Sides = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.DATATEXTFIELD:
                                    this.DataTextField = (string)p.Second;
                                    break;
                                case (int)ShapeProperties.DATATEXTFORMATSTRING:
                                    this.DataTextFormatString = (string)p.Second;
                                    break;
                                case (int)ShapeProperties.NULL_DISPLAY_TEXT:
                                    this.NullDisplayText = (string)p.Second;
                                    break;
                                case (int)ShapeProperties.CONVERT_EMPTY_STRING_TO_NULL:
                                    this.ConvertEmptyStringToNull = (bool)p.Second;
                                    break;
                                case (int)ShapeProperties.STROKE_ANTIALIAS:
                                    this.StrokeAntialias = (bool)p.Second;
                                    break;
                                case (int)ShapeProperties.DPI:
                                    this.Dpi = (int)p.Second;
                                    break;
                                case (int)ShapeProperties.RIGHT_TO_LEFT:
                                    this.RightToLeft = (bool)p.Second;
                                    break;
                                case (int)ShapeProperties.VISIBLE:
                                    this.Visible = (bool)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_MULTI_STROKE_COLORS:
                                    this.TextMultiStrokeColors = (string)p.Second;
                                    break;
                                case (int)ShapeProperties.TEXT_MULTI_STROKE_WIDTHS:
                                    this.TextMultiStrokeWidths = (string)p.Second;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new default polygon and copies the name, position, size and side count
        /// directly; AssignCommonProps copies the rest of the shared settings. Each action is
        /// cloned one at a time, so the copy holds its own action objects.
        /// </summary>
        public override Element Clone()
        {
            PolygonShapeElement _clone = new PolygonShapeElement();
            _clone.Name = Name;
            _clone.X = X;
            _clone.Y = Y;
            _clone.Width = Width;
            _clone.Height = Height;
            // Sides goes through its setter, but this element's count is already 3 or more, so the
            // check cannot fail.
            _clone.Sides = Sides;
            this.AssignCommonProps(_clone);
            for (int i = 0; i < Actions.Count; i++)
                _clone.Actions.Add(Actions[i].Clone());

            return _clone;
        }

        /// <summary>
        /// Serializes the element as one XML element created in a new XmlDocument. Core attributes
        /// are always written, with colors as signed ARGB integers and enums by name. Dpi,
        /// RightToLeft, Visible and the two multi-stroke strings are written only when they are not
        /// at their default, and FromXmlElement treats them as optional.
        /// </summary>
        internal override System.Xml.XmlElement ToXmlElement()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement el = doc.CreateElement(NCommon.PolygonShapeElementName);

            el.SetAttribute(NCommon.NameAttName, this.Name.ToString());
            el.SetAttribute(NCommon.XAttName, this.X.ToString());
            el.SetAttribute(NCommon.YAttName, this.Y.ToString());
            el.SetAttribute(NCommon.WidthAttName, this.Width.ToString());
            el.SetAttribute(NCommon.HeightAttName, this.Height.ToString());
            el.SetAttribute(NCommon.FontAttName, this.Font.ToString());

            TypeConverter toString;
            // The Boolean TypeConverter produces the True or False text that FromXmlElement parses
            // back with the same converter.
            toString = TypeDescriptor.GetConverter(typeof(Boolean));
            el.SetAttribute(NCommon.StrokeAntiAliasAttName, toString.ConvertToString(this.StrokeAntialias));

            el.SetAttribute(NCommon.StrokeDashStyleAttName, this.StrokeDashStyle.ToString());

            el.SetAttribute(NCommon.StrokeFillAccAttName, this.StrokeFill.ToString());

            el.SetAttribute(NCommon.StrokeJoinStyleAttName, this.StrokeLineJoinStyle.ToString());

            el.SetAttribute(NCommon.StrokeWidthAttName, this.StrokeWidth.ToString());

            el.SetAttribute(NCommon.TextAttName, this.Text);

            el.SetAttribute(NCommon.TextAlignmentAttName, this.TextAlignment.ToString());

            // ToArgb returns a signed int, so an opaque color is written as a negative number; for
            // example, opaque black becomes -16777216. FromXmlElement reads it back with int.Parse
            // and Color.FromArgb.
            el.SetAttribute(NCommon.TextForeColorAttName, this.TextForeColor.ToArgb().ToString());

            el.SetAttribute(NCommon.TextPaddingAttName, this.TextPadding.SaveToString());

            el.SetAttribute(NCommon.TextQualityAttName, this.TextQuality.ToString());

            el.SetAttribute(NCommon.TextStrokeColorAttName, this.TextStrokeColor.ToArgb().ToString());

            el.SetAttribute(NCommon.TextStrokeWidthAttName, this.TextStrokeWidth.ToString());

            el.SetAttribute(NCommon.RoundnessAttName, this.Roundness.ToString());

            el.SetAttribute(NCommon.FillAttName, this.Fill.ToString());

            el.SetAttribute(NCommon.SidesAttName, this.Sides.ToString());

            if (this.Dpi != 96)
                el.SetAttribute(NCommon.DpiAttName, this.Dpi.ToString());

            if (this.RightToLeft)
                el.SetAttribute(NCommon.RightToLeftAttName, toString.ConvertToString(this.RightToLeft));

            // Visible is written with bool.ToString instead of the converter. Both give the same
            // text, and the reader parses it with the converter.
            if (this.Visible != true)
                el.SetAttribute(NCommon.VisibleAttName, this.Visible.ToString());

            if (this.TextMultiStrokeWidths != string.Empty)
                el.SetAttribute(NCommon.TextMultiStrokeWidths, this.TextMultiStrokeWidths);

            if (this.TextMultiStrokeColors != string.Empty)
                el.SetAttribute(NCommon.TextMultiStrokeColors, this.TextMultiStrokeColors);


            // Actions are written only when there is at least one, as a single child element with
            // one child per action. ImportNode copies each action's element into doc, because
            // AppendChild accepts only nodes that belong to the same document.
            if (this.Actions.Count > 0)
            {
                XmlElement actionsEl = doc.CreateElement(NCommon.ActionsElementName);
                ImageActionBase a = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    a = this.Actions[i];
                    actionsEl.AppendChild(doc.ImportNode(a.ToXmlElement(), true));
                }

                el.AppendChild(actionsEl);
            }

            return el;
        }

        /// <summary>
        /// Reads an element written by ToXmlElement into this instance. Required attributes are
        /// read directly, so a missing one throws NullReferenceException, and a malformed number or
        /// enum name throws from its parser. Optional attributes are checked for null first. Every
        /// exception, including the one for a node with the wrong name, reaches the caller.
        /// </summary>
        internal override void FromXmlElement(System.Xml.XmlNode node)
        {
            try
            {
                // Only an element with the polygon element name is accepted; any other name
                // reaches the else branch and throws.
                if (node.Name == NCommon.PolygonShapeElementName)
                {
                    this.Name = node.Attributes[NCommon.NameAttName].Value;
                    this.X = int.Parse(node.Attributes[NCommon.XAttName].Value);
                    this.Y = int.Parse(node.Attributes[NCommon.YAttName].Value);
                    // Height is set before Width here, the reverse of the write order. This has no
                    // effect because attributes are looked up by name.
                    this.Height = int.Parse(node.Attributes[NCommon.HeightAttName].Value);
                    this.Width = int.Parse(node.Attributes[NCommon.WidthAttName].Value);
                    this.Font.SetFromString(node.Attributes[NCommon.FontAttName].Value);

                    TypeConverter toString;
                    toString = TypeDescriptor.GetConverter(typeof(Boolean));
                    if (node.Attributes[NCommon.StrokeAntiAliasAttName] != null)
                        this.StrokeAntialias = (Boolean)toString.ConvertFromString(node.Attributes[NCommon.StrokeAntiAliasAttName].Value);

                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.Attributes[NCommon.StrokeDashStyleAttName].Value);

                    this.StrokeFill.SetFromString(node.Attributes[NCommon.StrokeFillAccAttName].Value);

                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), node.Attributes[NCommon.StrokeJoinStyleAttName].Value);

                    this.StrokeWidth = int.Parse(node.Attributes[NCommon.StrokeWidthAttName].Value);

                    this.Text = node.Attributes[NCommon.TextAttName].Value;

                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), node.Attributes[NCommon.TextAlignmentAttName].Value);

                    this.TextForeColor = Color.FromArgb(int.Parse(node.Attributes[NCommon.TextForeColorAttName].Value));

                    this.TextPadding.LoadFromString(node.Attributes[NCommon.TextPaddingAttName].Value);

                    this.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), node.Attributes[NCommon.TextQualityAttName].Value);

                    this.TextStrokeColor = Color.FromArgb(int.Parse(node.Attributes[NCommon.TextStrokeColorAttName].Value));

                    this.TextStrokeWidth = int.Parse(node.Attributes[NCommon.TextStrokeWidthAttName].Value);

                    this.Roundness = int.Parse(node.Attributes[NCommon.RoundnessAttName].Value);

                    this.Fill.SetFromString(node.Attributes[NCommon.FillAttName].Value);

                    // Sides is parsed and passed through its setter, so a stored count below 3
                    // throws ArgumentOutOfRangeException.
                    this.Sides = int.Parse(node.Attributes[NCommon.SidesAttName].Value);

                    if (node.Attributes[NCommon.DpiAttName] != null)
                        this.Dpi = int.Parse(node.Attributes[NCommon.DpiAttName].Value);

                    if (node.Attributes[NCommon.RightToLeftAttName] != null)
                        this.RightToLeft = (bool)toString.ConvertFromString(node.Attributes[NCommon.RightToLeftAttName].Value);

                    if (node.Attributes[NCommon.VisibleAttName] != null)
                        this.Visible = (bool)toString.ConvertFromString(node.Attributes[NCommon.VisibleAttName].Value);

                    if (node.Attributes[NCommon.TextMultiStrokeColors] != null)
                        this.TextMultiStrokeColors = node.Attributes[NCommon.TextMultiStrokeColors].Value;

                    if (node.Attributes[NCommon.TextMultiStrokeWidths] != null)
                        this.TextMultiStrokeWidths = node.Attributes[NCommon.TextMultiStrokeWidths].Value;

                    //Actions
                    if (node.HasChildNodes)
                    {
                        // Only the first child node is examined, and only when it has the actions
                        // element name; ToXmlElement writes at most this one child.
                        XmlNode actionsNode = node.ChildNodes[0];
                        if (actionsNode.Name == NCommon.ActionsElementName)
                        {
                            XmlNode n = null;
                            Action a = null;

                            for (int i = 0; i < actionsNode.ChildNodes.Count; i++)
                            {
                                n = actionsNode.ChildNodes[i];
                                // Action.Create picks the action type from the child element's
                                // name. When it returns null, that child is skipped.
                                a = Action.Create(n.Name);

                                if (a != null)
                                {
                                    ((ImageActionBase)a).FromXmlElement(n);
                                    // Loaded actions are added to the existing Actions list, which
                                    // is not cleared first, so reading into an element that
                                    // already has actions keeps those actions.
                                    this.Actions.Add(a);
                                }
                            }
                        }
                    }
                }
                else
                    throw new Exception("Node can't be converted to this element object");
            }
            catch (Exception ex)
            {
                // The caught exception is thrown again to the caller.
                throw ex;
            }
        }


        #endregion
    }
}
