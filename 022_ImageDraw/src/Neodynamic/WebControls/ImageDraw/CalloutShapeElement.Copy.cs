/*
 * Draws a callout into a transparent bitmap with fill, stroke and wrapped text, and saves its
 * settings as view state and XML. The callout is a rectangle, optionally with rounded corners, or
 * an ellipse, with an arrow running out to a tip point. RenderImage calls GetPath, which picks the
 * rectangle or oval builder; the builder returns the outline and stores the stroked bounds and the
 * text area in two fields that RenderImage reads next. At a Dpi other than 96, measurements are
 * scaled in place for drawing and copied back from a clone afterwards. SaveViewState and
 * LoadViewState share integer keys, and ToXmlElement and LoadFromXml share attribute names.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Web.UI.Design;


namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Adds callout geometry to the styling inherited from ClosedShapeElement. IImageRenderer is
    /// implemented explicitly, so RenderImage is reached only through that interface.
    /// </summary>
    public class CalloutShapeElement : ClosedShapeElement, IImageRenderer, IStateManager
    {
        //Shape properties
        int _calloutArrowX = 0, _calloutArrowY = 0;
        /// <summary>
        /// Chooses the outline builder in GetPath: Rectangle uses GetPathRectangle and every other
        /// value uses GetPathOval.
        /// </summary>
        CalloutType _calloutType = CalloutType.Rectangle;
        /// <summary>
        /// Both are written by the path builders on each GetPath call and read by RenderImage right
        /// after. shapeBounds is the path extent including the stroke and gives the bitmap size and
        /// origin. textRect is the area text is wrapped into before padding is taken off. Both stay
        /// empty until GetPath first runs.
        /// </summary>
        RectangleF shapeBounds, textRect;


        /// <summary>
        /// Default element: 100 by 100 at the origin, with the arrow tip at (0, 0).
        /// </summary>
        public CalloutShapeElement()
            : this(0, 0, 100, 100, 0, 0)
        {
        }


        public CalloutShapeElement(int width, int height, int calloutPointX, int calloutPointY)
            : this(0, 0, width, height, calloutPointX, calloutPointY)
        {
        }


        /// <summary>
        /// Location goes straight into the locationX and locationY fields, while size and tip go
        /// through their properties. The two cached rectangles start empty and are filled only when
        /// GetPath runs.
        /// </summary>
        internal CalloutShapeElement(int x, int y, int width, int height, int calloutPointX, int calloutPointY)
        {
            this.shapeBounds = RectangleF.Empty;
            this.textRect = RectangleF.Empty;
            this.locationX = x;
            this.locationY = y;
            this.Width = width;
            this.Height = height;
            this.CalloutArrowX = calloutPointX;
            this.CalloutArrowY = calloutPointY;
        }



        /// <summary>
        /// The getter reports the inherited value, but the setter discards whatever is assigned and
        /// stores LineJoin.Round. So loading another join style from view state or XML still yields
        /// Round.
        /// </summary>
        public override LineJoin StrokeLineJoinStyle
        {
            get
            {
                return base.StrokeLineJoinStyle;
            }
            set
            {
                //the Callout shape is always rendered with round line joins
                base.StrokeLineJoinStyle = LineJoin.Round;
            }
        }



        /// <summary>
        /// Shape's CalloutArrowX property; x-coordinate of the arrow tip
        /// </summary>
        [RefreshPropertiesAttribute(RefreshProperties.Repaint), DefaultValueAttribute(0),
        Category("Layout"), DescriptionAttribute("Gets or sets the x-coordinate of the arrow tip. NOTE: The coordinate is relative to the callout boundary being x = 0, y = 0 the upper-left corner and x = Width, y = Height the bottom-lower corner."),
        UpdateShapeAttribute()]
        public int CalloutArrowX
        {
            // Stored as given with no range check. A tip within the drawn body produces no arrow,
            // and any point outside it makes the builders draw an arrow toward it.
            get { return this._calloutArrowX; }
            set { this._calloutArrowX = value; }
        }



        /// <summary>
        /// Shape's CalloutArrowY property; y-coordinate of the arrow tip
        /// </summary>
        [RefreshPropertiesAttribute(RefreshProperties.Repaint), DefaultValueAttribute(0),
        Category("Layout"), DescriptionAttribute("Gets or sets the y-coordinate of the arrow tip. NOTE: The coordinate is relative to the callout boundary being x = 0, y = 0 the upper-left corner and x = Width, y = Height the bottom-lower corner."),
        UpdateShapeAttribute()]
        public int CalloutArrowY
        {
            get { return this._calloutArrowY; }
            set { this._calloutArrowY = value; }
        }



        /// <summary>
        /// Shape's CalloutType property; gets or sets the type of the Callout shape
        /// </summary>
        [DefaultValueAttribute(typeof(CalloutType), "Rectangle"), Category("Appearance"), DescriptionAttribute("Gets or sets the callout shape."),
       UpdateShapeAttribute()]
        public CalloutType CalloutType
        {
            get { return this._calloutType; }
            set { this._calloutType = value; }
        }



        /// <summary>
        /// Returns a bitmap just large enough for the stroked outline, drawing fill, stroke and
        /// text in that order on a transparent background. Returns null when Width or Height is
        /// zero, or when any step throws, because the outer catch ends every exception in null.
        /// </summary>
        Bitmap IImageRenderer.RenderImage()
        {
            #region method implementation
            try
            {
                // A zero dimension yields no image. Returning here also comes before any DPI
                // scaling, so nothing needs to be restored.
                if (this.Width == 0 || this.Height == 0)
                    return null;

                CalloutShapeElement cloned = null;
                // At 96 DPI design units are used as pixels. At any other value the measurements
                // are converted in place on this element, and the clone keeps the original values
                // for the restore block further down.
                if (this.Dpi != 96)
                {
                    // The clone has to be taken before the first scaling line, because the restore
                    // block copies every scaled value back from it.
                    cloned = this.Clone() as CalloutShapeElement;

                    // Stroke width and padding are scaled along with the geometry, so they keep
                    // the same proportion to the shape in the larger pixel bitmap.
                    this.StrokeWidth = DpiUtils.Scale(this.StrokeWidth, this.Dpi);
                    this.TextPadding.Bottom = DpiUtils.Scale(this.TextPadding.Bottom, this.Dpi);
                    this.TextPadding.Left = DpiUtils.Scale(this.TextPadding.Left, this.Dpi);
                    this.TextPadding.Right = DpiUtils.Scale(this.TextPadding.Right, this.Dpi);
                    this.TextPadding.Top = DpiUtils.Scale(this.TextPadding.Top, this.Dpi);
                    // TextStrokeWidth is scaled first, because its scaled value decides on the
                    // next line whether the font size is scaled too.
                    this.TextStrokeWidth = DpiUtils.Scale(this.TextStrokeWidth, this.Dpi);
                    // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                    if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
                        this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

                    // X and Y are scaled as well because the builders place the outline at X and
                    // Y, and shapeBounds, and with it the bitmap origin, follows from that.
                    this.Height = DpiUtils.Scale(this.Height, this.Dpi);
                    this.Width = DpiUtils.Scale(this.Width, this.Dpi);
                    // The tip is scaled with the size so it keeps the same position relative to
                    // the body.
                    this.CalloutArrowX = DpiUtils.Scale(this.CalloutArrowX, this.Dpi);
                    this.CalloutArrowY = DpiUtils.Scale(this.CalloutArrowY, this.Dpi);
                    this.X = DpiUtils.Scale(this.X, this.Dpi);
                    this.Y = DpiUtils.Scale(this.Y, this.Dpi);
                    this.Roundness = DpiUtils.Scale(this.Roundness, this.Dpi);
                    this.TextMultiStrokeWidths = DpiUtils.ScaleList(this.TextMultiStrokeWidths, this.Dpi);
                }


                // GetPath must run before the bitmap is created. Besides returning the outline, it
                // refreshes shapeBounds and textRect from the current, possibly scaled, values.
                // The using block disposes the path when rendering ends.
                using (GraphicsPath gp = this.GetPath())
                {
                    Bitmap OutImage = null;

                    Graphics graphic = null;
                    try
                    {
                        //Graphics for the shape
                        Rectangle shapeRect = Rectangle.Round(this.shapeBounds);
                        // Rectangle.Round of the stroked bounds gives the pixel size. For example,
                        // bounds of (0, 0, 99.4, 99.6) give a 99 by 100 bitmap.
                        OutImage = new Bitmap(shapeRect.Width, shapeRect.Height);
                        // SetResolution only records the resolution in the image; the pixel size
                        // was already fixed by the scaled geometry.
                        OutImage.SetResolution(this.Dpi, this.Dpi);
                        graphic = Graphics.FromImage(OutImage);

                        // Clearing to transparent keeps everything outside the outline
                        // see-through, such as the corners around an ellipse.
                        graphic.Clear(System.Drawing.Color.Transparent);


                        // HighQuality smoothing antialiases the fill, and the stroke too unless
                        // StrokeAntialias switches it off below.
                        graphic.SmoothingMode = SmoothingMode.HighQuality;

                        // The path is in element coordinates, which start near X and Y, while the
                        // bitmap starts at 0. Shifting by minus the bounds' origin maps the
                        // bounds' top-left corner to pixel (0, 0). For bounds starting at (10.5,
                        // 20.5), every point moves 10.5 left and 20.5 up.
                        graphic.TranslateTransform(shapeBounds.X * -1, shapeBounds.Y * -1);

                        // The fill brush is given the rounded bitmap rectangle and the outline
                        // points, so the fill is laid out over the shape. The brush is disposed as
                        // soon as the path is filled.
                        using (Brush br = this.Fill.CreateBrush(shapeRect, gp.PathPoints, 0, false))
                        {
                            graphic.FillPath(br, gp);
                        }


                        // A zero stroke width skips the outline entirely; the fill is still drawn.
                        if (this.StrokeWidth > 0)
                        {
                            // Smoothing is switched off only after the fill is done, so the fill
                            // keeps HighQuality and only the stroke and anything drawn later lose
                            // it.
                            if (!this.StrokeAntialias)
                            {
                                graphic.SmoothingMode = SmoothingMode.None;
                            }

                            // The stroke brush is built over the same rounded bitmap rectangle as
                            // the fill.
                            using (Brush brStroke = this.StrokeFill.CreateBrush(shapeRect))
                            {
                                // When StrokeFill yields no brush, a solid pen in its
                                // BackgroundColor is used instead.
                                using (Pen pen = brStroke == null
                                   ? new Pen(this.StrokeFill.BackgroundColor, this.StrokeWidth)
                                   : new Pen(brStroke, this.StrokeWidth))
                                {
                                    if (pen != null)
                                    {
                                        // The join comes from the property, so a style set through
                                        // the overriding setter is Round.
                                        pen.LineJoin = StrokeLineJoinStyle;
                                        pen.DashStyle = this.StrokeDashStyle;

                                        graphic.DrawPath(pen, gp);
                                        pen.Dispose();
                                    }
                                }
                            }
                        }

                        // The text box is textRect shrunk by the padding on each side, with
                        // fractions dropped by the int casts. With textRect (1, 1, 97, 97) and
                        // padding 5 all round it becomes (6, 6, 87, 87). The graphics is already
                        // translated, so these element coordinates land on the right pixels.
                        Rectangle tRect = new Rectangle();
                        tRect.X = this.TextPadding.Left + (int)this.textRect.X;
                        tRect.Y = this.TextPadding.Top + (int)this.textRect.Y;
                        tRect.Width = (int)this.textRect.Width - (this.TextPadding.Left + this.TextPadding.Right);
                        tRect.Height = (int)this.textRect.Height - (this.TextPadding.Top + this.TextPadding.Bottom);



                        // Null or empty text skips drawing altogether, so NullDisplayText is never
                        // handed on in that case.
                        if (this.Text != null && this.Text.Length > 0)
                        {
                            // A temporary TextElement does the wrapping and outlining. It gets a
                            // fixed size equal to the padded box, multiline on, and this shape's
                            // text settings, and is drawn straight onto the shape's graphics at
                            // the box's corner.
                            TextElement telem = new TextElement();
                            // The font reaches the TextElement by saving it to a string and
                            // loading that string, so the Font object itself is not assigned.
                            telem.Font.LoadFromString(this.Font.SaveToString());
                            telem.AutoSize = false;
                            telem.Multiline = true;
                            telem.ForeColor = this.TextForeColor;
                            telem.Height = tRect.Height;
                            telem.StrokeColor = this.TextStrokeColor;
                            telem.StrokeWidth = this.TextStrokeWidth;
                            telem.Text = this.Text;
                            telem.TextAlignment = this.TextAlignment;
                            telem.TextQuality = this.TextQuality;
                            telem.Width = tRect.Width;
                            telem.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
                            telem.NullDisplayText = this.NullDisplayText;
                            telem.RightToLeft = this.RightToLeft;
                            telem.MultiStrokeColors = this.TextMultiStrokeColors;
                            telem.MultiStrokeWidths = this.TextMultiStrokeWidths;

                            telem.DrawElement(graphic, (float)tRect.X, (float)tRect.Y);
                        }
                    }
                    finally
                    {
                        // Only the Graphics is disposed; the bitmap goes to the caller, who then
                        // owns it.
                        if (graphic != null)
                            graphic.Dispose();
                    }

                    ////..Data Text
                    if (HostInfo.IsRunningOnWebServer() && !string.IsNullOrEmpty(this.DataTextField))
                    {
                        // Runs only on a web server with a DataTextField set: a resource image is
                        // stamped into the bottom-right corner of the finished bitmap through a
                        // new Graphics. For a 200 by 100 bitmap and a 50 by 10 image, it goes at
                        // (150, 90).
                        using (Graphics gImage = Graphics.FromImage(OutImage))
                        {
                            Size dataTextSize = DataTextResources.GetImage().Size;
                            Point dataTextPos = new Point(OutImage.Width - dataTextSize.Width, OutImage.Height - dataTextSize.Height);

                            DrawingHelper.DrawImage(DataTextResources.GetImage(), gImage, dataTextPos);
                        }
                    }

                    // This restores the design-unit values saved in the clone so that repeated
                    // renders do not compound the scaling.
                    if (this.Dpi != 96 && cloned != null)
                    {
                        // Each property scaled in the block above needs a matching line here.
                        // Without one, every render at a Dpi other than 96 would scale that
                        // property again.
                        this.Font.Size = cloned.Font.Size;
                        this.StrokeWidth = cloned.StrokeWidth;
                        this.TextPadding.Bottom = cloned.TextPadding.Bottom;
                        this.TextPadding.Left = cloned.TextPadding.Left;
                        this.TextPadding.Right = cloned.TextPadding.Right;
                        this.TextPadding.Top = cloned.TextPadding.Top;
                        this.TextStrokeWidth = cloned.TextStrokeWidth;

                        this.Height = cloned.Height;
                        this.Width = cloned.Width;
                        this.CalloutArrowX = cloned.CalloutArrowX;
                        this.CalloutArrowY = cloned.CalloutArrowY;
                        this.X = cloned.X;
                        this.Y = cloned.Y;
                        this.Roundness = cloned.Roundness;
                        this.TextMultiStrokeWidths = cloned.TextMultiStrokeWidths;
                    }

                    return OutImage;
                }
            }
            catch
            {
                // Any exception from the steps above ends here and yields null instead of
                // propagating.
                return null;
            }
            #endregion
        }



        /// <summary>
        /// The caller owns and disposes the returned path. Both builders refresh shapeBounds and
        /// textRect as a side effect.
        /// </summary>
        GraphicsPath GetPath()
        {

            if (this.CalloutType == CalloutType.Rectangle)
                return this.GetPathRectangle();
            else
                return this.GetPathOval();
        }




        /// <summary>
        /// Builds a rectangle, rounded when Roundness is positive. When the tip lies outside it, a
        /// triangular arrow is spliced into one of eight edge halves. rect itself becomes textRect,
        /// so the text area is the whole body whether or not there is an arrow.
        /// </summary>
        GraphicsPath GetPathRectangle()
        {
            #region method implementation

            // rect is inset by half the stroke, since the stroke is centred on the path, and one
            // more pixel comes off the size. With X = 0, StrokeWidth 2 and Width 100, rect starts
            // at x = 1 and is 97 wide.
            RectangleF rect = new RectangleF(this.StrokeWidth / 2f + this.X, this.StrokeWidth / 2f + this.Y, (this.Width - this.StrokeWidth - 1), (this.Height - this.StrokeWidth - 1));

            this.textRect = rect;

            GraphicsPath gp = new GraphicsPath();
            float roundness = this.Roundness;

            // The tip is used exactly as stored and compared with rect, which sits at X and Y plus
            // half the stroke.
            PointF arrowPoint = new PointF(this.CalloutArrowX, this.CalloutArrowY);

            // The corner radius is capped at a fifth of the shorter side. For a 97 by 57 rect the
            // cap is 11.4, so a Roundness of 20 is drawn as 11.4.
            float maxRoundness = (float)Math.Min(rect.Width, rect.Height) / 5;

            // A tip within the body means no arrow: the plain or rounded rectangle is drawn.
            if (rect.Contains(arrowPoint))
            {
                if (roundness > 0)
                {
                    if (roundness > maxRoundness)
                        roundness = maxRoundness;

                    // The rounded outline runs clockwise from the top edge, each straight run
                    // followed by a 90-degree arc of twice the radius in the next corner.
                    // CloseFigure then joins the last arc back to the start.
                    gp.AddLine(rect.X + roundness, rect.Y, rect.X + rect.Width - roundness * 2, rect.Y);
                    gp.AddArc(rect.X + rect.Width - roundness * 2, rect.Y, roundness * 2, roundness * 2, 270, 90);

                    gp.AddLine(rect.X + rect.Width, rect.Y + roundness, rect.X + rect.Width, (rect.Y + rect.Height) - roundness * 2);
                    gp.AddArc(rect.X + rect.Width - roundness * 2, (rect.Y + rect.Height) - roundness * 2, roundness * 2, roundness * 2, 0, 90);

                    gp.AddLine(rect.X + rect.Width - roundness * 2, rect.Y + rect.Height, rect.X + roundness, rect.Y + rect.Height);
                    gp.AddArc(rect.X, (rect.Y + rect.Height) - roundness * 2, roundness * 2, roundness * 2, 90, 90);

                    gp.AddLine(rect.X, (rect.Y + rect.Height) - roundness * 2, rect.X, rect.Y + roundness);
                    gp.AddArc(rect.X, rect.Y, roundness * 2, roundness * 2, 180, 90);
                    gp.CloseFigure();
                }
                else
                {
                    // Without rounding, the whole body is a single rectangle figure.
                    gp.AddRectangle(rect);
                }

            }
            else
            {
                // sin 30 degrees is 0.5. In the corner regions the arrow therefore goes to the top
                // or bottom edge when the vertical distance to rect is at least half the
                // horizontal distance, and to a side edge otherwise.
                float sinOf30 = (float)Math.Sin(Math.PI / 6);

                // Edge halves are numbered clockwise from the upper half of the left edge: 0
                // left-upper, 1 top-left, 2 top-right, 3 right-upper, 4 right-lower, 5
                // bottom-right, 6 bottom-left, 7 left-lower.
                int side = 1;

                // A tip directly above or below the body picks the top or bottom edge, split at
                // the horizontal centre. A tip exactly on the centre line counts as the left half.
                if (arrowPoint.X >= rect.X && arrowPoint.X <= rect.X + rect.Width)
                {
                    if (arrowPoint.X <= rect.X + (rect.Width / 2))
                    {
                        if (arrowPoint.Y < rect.Y)
                            side = 1;
                        else
                            side = 6;
                    }
                    else
                    {
                        if (arrowPoint.Y < rect.Y)
                            side = 2;
                        else
                            side = 5;
                    }

                }
                else if (arrowPoint.Y >= rect.Y && arrowPoint.Y <= rect.Y + rect.Height)
                {
                    // A tip level with the body picks the left or right edge, split at the
                    // vertical centre. The exact centre counts as the upper half.
                    if (arrowPoint.Y <= rect.Y + (rect.Height / 2))
                    {
                        if (arrowPoint.X < rect.X)
                            side = 0;
                        else
                            side = 3;
                    }
                    else
                    {
                        if (arrowPoint.X < rect.X)
                            side = 7;
                        else
                            side = 4;
                    }
                }
                else if (arrowPoint.X < rect.X)
                {
                    // For the corners left of the body, the tip's vertical overshoot is compared
                    // with half its horizontal overshoot. At (rect.X - 40, rect.Y - 25), 25 is at
                    // least 20, so the top edge (1) is used. At (rect.X - 40, rect.Y - 15) it is
                    // the left edge (0).
                    if (arrowPoint.Y < rect.Y)
                    {
                        if (rect.Y - arrowPoint.Y >= (rect.X - arrowPoint.X) * sinOf30)
                            side = 1;
                        else
                            side = 0;
                    }
                    else
                    {
                        if (arrowPoint.Y - rect.Y - rect.Height >= (rect.X - arrowPoint.X) * sinOf30)
                            side = 6;
                        else
                            side = 7;
                    }
                }
                else
                {
                    // The same test for the corners right of the body: top (2) or right (3) above
                    // it, bottom (5) or right (4) below it.
                    if (arrowPoint.Y < rect.Y)
                    {
                        if (rect.Y - arrowPoint.Y >= (arrowPoint.X - rect.X - rect.Width) * sinOf30)
                            side = 2;
                        else
                            side = 3;
                    }
                    else
                    {
                        if (arrowPoint.Y - rect.Y - rect.Height >= (arrowPoint.X - rect.X - rect.Width) * sinOf30)
                            side = 5;
                        else
                            side = 4;
                    }
                }

                // The arrow base is one fifth of the edge it sits on, and its place on that edge
                // is counted in fifths. For a 100-wide rect, side 1 uses rect.X + 20 to rect.X +
                // 40, and side 2 uses rect.X + 60 to rect.X + 80.
                float arrowSpace = 0;

                if (side == 1 || side == 2 || side == 5 || side == 6)
                {
                    arrowSpace = rect.Width / 5;
                }
                else
                {
                    arrowSpace = rect.Height / 5;
                }

                // The corner radius is capped exactly as in the no-arrow case.
                float rn = roundness;
                if (rn > maxRoundness)
                    rn = maxRoundness;

                // Top-left half: the top edge runs to the first fifth, goes out to the tip, comes
                // back in at the second fifth, and then continues round the other edges. Without
                // rounding, arrowSpace times 5 is the full width.
                if (side == 1)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + arrowSpace, rect.Y));
                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + arrowSpace, rect.Y));
                    }

                    gp.AddLine(new PointF(rect.X + arrowSpace, rect.Y), arrowPoint);
                    gp.AddLine(arrowPoint, new PointF(rect.X + arrowSpace * 2, rect.Y));

                    if (rn > 0)
                    {
                        gp.AddLine(rect.X + arrowSpace * 2, rect.Y, rect.X + rect.Width - rn * 2, rect.Y);
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);
                        gp.AddLine(rect.X + rect.Width, rect.Y + rn, rect.X + rect.Width, (rect.Y + rect.Height) - rn * 2);
                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                        gp.AddLine(rect.X + rect.Width - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);
                        gp.AddLine(rect.X, (rect.Y + rect.Height) - rn * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(new PointF(rect.X + arrowSpace * 2, rect.Y), new PointF(rect.X + arrowSpace * 5, rect.Y));
                        gp.AddLine(new PointF(rect.X + arrowSpace * 5, rect.Y), new PointF(rect.X + arrowSpace * 5, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X + arrowSpace * 5, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
                    }

                    gp.CloseFigure();
                }

                // Top-right half: the base spans three to four fifths of the top edge, and the
                // path then goes on to the top-right corner.
                if (side == 2)
                {
                    if (rn > 0)
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + arrowSpace * 3, rect.Y));
                    else
                        gp.AddLine(rect.Location, new PointF(rect.X + arrowSpace * 3, rect.Y));

                    gp.AddLine(new PointF(rect.X + arrowSpace * 3, rect.Y), arrowPoint);
                    gp.AddLine(arrowPoint, new PointF(rect.X + arrowSpace * 4, rect.Y));

                    if (rn > 0)
                    {
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);

                        gp.AddLine(rect.X + rect.Width, rect.Y + rn, rect.X + rect.Width, (rect.Y + rect.Height) - rn * 2);
                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                        gp.AddLine(rect.X + rect.Width - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);
                        gp.AddLine(rect.X, (rect.Y + rect.Height) - rn * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(new PointF(rect.X + arrowSpace * 4, rect.Y), new PointF(rect.X + arrowSpace * 5, rect.Y));
                        gp.AddLine(new PointF(rect.X + arrowSpace * 5, rect.Y), new PointF(rect.X + arrowSpace * 5, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X + arrowSpace * 5, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
                    }

                    gp.CloseFigure();
                }

                // Right-upper half: the top edge and top-right corner come first, then the arrow
                // leaves the right edge between one and two fifths of the height below rect.Y.
                if (side == 3)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + rect.Width - rn * 2, rect.Y));
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);
                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + rect.Width, rect.Y));
                    }

                    gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + arrowSpace), arrowPoint);
                    gp.AddLine(arrowPoint, new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 2));


                    if (rn > 0)
                    {
                        gp.AddLine(rect.X + rect.Width, rect.Y + arrowSpace * 2, rect.X + rect.Width, (rect.Y + rect.Height) - rn * 2);
                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                        gp.AddLine(rect.X + rect.Width - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);
                        gp.AddLine(rect.X, (rect.Y + rect.Height) - rn * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 2), new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 5));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 5), new PointF(rect.X, rect.Y + rect.Height));
                    }

                    gp.CloseFigure();
                }

                // Right-lower half: as side 3, but the base lies between three and four fifths of
                // the height, e.g. rect.Y + 30 to rect.Y + 40 for a 50-high rect.
                if (side == 4)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + rect.Width - rn * 2, rect.Y));
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);
                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + rect.Width, rect.Y));
                    }

                    gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 3), arrowPoint);
                    gp.AddLine(arrowPoint, new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 4));


                    if (rn > 0)
                    {
                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                        gp.AddLine(rect.X + rect.Width - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);
                        gp.AddLine(rect.X, (rect.Y + rect.Height) - rn * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 4), new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 5));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + arrowSpace * 5), new PointF(rect.X, rect.Y + rect.Height));
                    }

                    gp.CloseFigure();
                }

                // Bottom-right half: the outline runs clockwise along the top and right, then
                // leftward along the bottom. So the base is entered at four fifths of the width
                // and left at three fifths.
                if (side == 5)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + (rect.Width - rn * 2), rect.Y));
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);

                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + rect.Width, rect.Y));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y), new PointF(rect.X + rect.Width, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + rect.Height), new PointF(rect.X + arrowSpace * 4, rect.Y + rect.Height));

                    }

                    gp.AddLine(new PointF(rect.X + (arrowSpace * 4), rect.Y + rect.Height), arrowPoint);
                    gp.AddLine(arrowPoint, new PointF(rect.X + (arrowSpace * 3), rect.Y + rect.Height));

                    if (rn > 0)
                    {
                        gp.AddLine(rect.X + arrowSpace * 3 - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);

                        gp.AddLine(rect.X, (rect.Y + rect.Height) - rn * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);



                    }
                    else
                    {
                        gp.AddLine(new PointF(rect.X + arrowSpace * 3, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
                    }

                    gp.CloseFigure();
                }

                // Bottom-left half: as side 5, but the base runs from two fifths back to one fifth
                // of the width.
                if (side == 6)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + (rect.Width - rn * 2), rect.Y));
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);

                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + rect.Width, rect.Y));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y), new PointF(rect.X + rect.Width, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + rect.Height), new PointF(rect.X + (arrowSpace * 2), rect.Y + rect.Height));

                    }

                    gp.AddLine(new PointF(rect.X + arrowSpace * 2, rect.Y + rect.Height), arrowPoint);
                    gp.AddLine(arrowPoint, new PointF(rect.X + arrowSpace, rect.Y + rect.Height));

                    if (rn > 0)
                    {
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);

                        gp.AddLine(rect.X, (rect.Y + rect.Height) - rn * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(new PointF(rect.X + arrowSpace, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
                    }

                    gp.CloseFigure();
                }

                // Left-lower half: the outline comes up the left edge from the bottom. So the base
                // runs from one arrowSpace to two above the bottom, e.g. rect.Y + 40 to rect.Y +
                // 30 for a 50-high rect.
                if (side == 7)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + rect.Width - rn * 2, rect.Y));
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);

                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                        gp.AddLine(rect.X + rect.Width - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);

                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + rect.Width, rect.Y));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y), new PointF(rect.X + rect.Width, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height - arrowSpace));

                    }

                    gp.AddLine(new PointF(rect.X, rect.Y + rect.Height - arrowSpace), arrowPoint);

                    if (rn > 0)
                    {
                        gp.AddLine(rect.X, (rect.Y + rect.Height) - arrowSpace * 2, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(arrowPoint, new PointF(rect.X, rect.Y + rect.Height - arrowSpace * 2));
                    }
                    gp.CloseFigure();
                }



                // Left-upper half: as side 7, but the base lies three to four arrowSpace above the
                // bottom, e.g. rect.Y + 20 to rect.Y + 10 for a 50-high rect.
                if (side == 0)
                {
                    if (rn > 0)
                    {
                        gp.AddLine(new PointF(rect.X + rn, rect.Y), new PointF(rect.X + rect.Width - rn * 2, rect.Y));
                        gp.AddArc(rect.X + rect.Width - rn * 2, rect.Y, rn * 2, rn * 2, 270, 90);

                        gp.AddArc(rect.X + rect.Width - rn * 2, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 0, 90);
                        gp.AddLine(rect.X + rect.Width - rn * 2, rect.Y + rect.Height, rect.X + rn, rect.Y + rect.Height);
                        gp.AddArc(rect.X, (rect.Y + rect.Height) - rn * 2, rn * 2, rn * 2, 90, 90);

                    }
                    else
                    {
                        gp.AddLine(rect.Location, new PointF(rect.X + rect.Width, rect.Y));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y), new PointF(rect.X + rect.Width, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X + rect.Width, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
                        gp.AddLine(new PointF(rect.X, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height - arrowSpace * 3));

                    }

                    gp.AddLine(new PointF(rect.X, rect.Y + rect.Height - arrowSpace * 3), arrowPoint);

                    if (rn > 0)
                    {
                        gp.AddLine(rect.X, (rect.Y + rect.Height) - arrowSpace * 4, rect.X, rect.Y + rn);
                        gp.AddArc(rect.X, rect.Y, rn * 2, rn * 2, 180, 90);
                    }
                    else
                    {
                        gp.AddLine(arrowPoint, new PointF(rect.X, rect.Y + rect.Height - arrowSpace * 4));
                    }
                    gp.CloseFigure();
                }



            }

            // The bounds are measured with a pen of the stroke width and join style. So
            // shapeBounds includes the half stroke outside the path and any join sticking out past
            // the arrow tip, and RenderImage sizes the bitmap from it.
            Pen shapePen = new Pen(Color.Black, StrokeWidth);
            try
            {
                shapePen.LineJoin = this.StrokeLineJoinStyle;
                shapeBounds = gp.GetBounds(new Matrix(), shapePen);
            }
            finally
            {
                shapePen.Dispose();
            }

            return gp;
            #endregion
        }



        /// <summary>
        /// Builds an ellipse in the same inset rect as the rectangle builder. When the tip is
        /// outside it, the ellipse is replaced by an arc with a 10-degree gap facing the tip,
        /// joined to the tip by two straight lines. textRect is set to a rectangle inscribed along
        /// the ellipse's diagonal.
        /// </summary>
        GraphicsPath GetPathOval()
        {
            #region method implementation

            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(this.StrokeWidth / 2f + this.X, this.StrokeWidth / 2f + this.Y, Width - this.StrokeWidth - 1, (this.Height - this.StrokeWidth - 1));
            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(rect);

            // alfa is the angle of the bounding-box diagonal, so m is just Height / Width. Walking
            // along that slope keeps the text rectangle in the same proportions as the ellipse.
            float alfa = (float)Math.Atan(((rect.Height / 2) / (rect.Width / 2)));

            float m = (float)Math.Tan(alfa);


            //find the text bounds inside the shape
            PointF pInShape = PointF.Empty;

            // Steps inward one unit at a time from the bounding box's top-right corner along the
            // diagonal, stopping at the first point inside the ellipse. For a 100 by 100 rect,
            // offset 36 gives 2592, above 2500, so it is outside; offset 35 gives 2450, inside, so
            // textRect is 70 by 70 round the centre. If no point qualifies, textRect keeps its
            // previous value.
            for (int i = 1; i < rect.Width / 2; i++)
            {
                pInShape.X = rect.Width / 2 - i;
                pInShape.Y = m * pInShape.X;

                // The offset becomes an absolute point. y is subtracted because screen y grows
                // downward, which puts the point above the centre.
                pInShape.X += rect.X + rect.Width / 2;
                pInShape.Y = rect.Y + rect.Height / 2 - pInShape.Y;

                if (gp.IsVisible(pInShape))
                {
                    RectangleF textBounds = new RectangleF();
                    // textBounds is centred on the ellipse centre: its left edge mirrors the found
                    // point across the centre, and its top is the found point's y.
                    textBounds.X = rect.X + rect.Width / 2 - (pInShape.X - (rect.X + rect.Width / 2));
                    textBounds.Y = pInShape.Y;
                    textBounds.Width = (pInShape.X - (rect.X + rect.Width / 2)) * 2;
                    textBounds.Height = (rect.Y + rect.Height / 2 - pInShape.Y) * 2;
                    this.textRect = textBounds;
                    break;
                }
            }

            // The tip is tested against the full ellipse, before any arrow is added, to decide
            // whether an arrow is needed at all.
            PointF pOutShape = new PointF(this.CalloutArrowX, this.CalloutArrowY);

            if (!gp.IsVisible(pOutShape))
            {
                // The ellipse is dropped and rebuilt as an open arc, because the outline must
                // break where the arrow leaves it.
                gp.Reset();

                PointF pointInShape = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

                // This is the dot product of the centre-to-tip vector with a horizontal vector of
                // half-width length. Dividing by both lengths below leaves dx / distance, the
                // cosine of the tip's angle from the positive x axis.
                float cosineOfAngle = (rect.Width / 2) * (pOutShape.X - pointInShape.X);

                float dPtA2OutShape = (float)Math.Sqrt(Math.Pow(pOutShape.X - pointInShape.X, 2) + Math.Pow(pOutShape.Y - pointInShape.Y, 2));
                // The square root of a square, which is simply half the width.
                float dPtA2Ellipse = (float)Math.Sqrt(Math.Pow((rect.Width / 2), 2));

                // Acos returns 0 to pi, which separates only left from right. A tip at the exact
                // centre cannot reach this line, because the centre lies inside the ellipse.
                float angle = (float)Math.Acos((double)(cosineOfAngle / (dPtA2OutShape * dPtA2Ellipse)));

                // Radians to degrees (180 / pi).
                angle = angle * 57.29577951f;

                // A tip above the centre (smaller y) is mirrored to 360 minus the angle, to match
                // GDI+ arc angles, which turn clockwise from the x axis on a y-down surface. For a
                // tip straight above the centre, acos gives 90 and this makes it 270.
                if (pOutShape.Y - pointInShape.Y < 0)
                    angle = 180 + (180 - angle);

                // The arc starts 5 degrees past the tip direction and sweeps 350 degrees, leaving
                // a 10-degree gap centred on the tip. For a tip at 270 degrees the arc runs from
                // 275 round to 265.
                float arcAngle = 5;
                gp.AddArc(rect, angle + arcAngle, 360 - arcAngle * 2);

                // A line from the arc's last point to the tip, plus CloseFigure from the tip back
                // to the arc's first point, forms the two sides of the arrow.
                gp.AddLine(gp.PathPoints[gp.PathPoints.Length - 1], pOutShape);
                gp.CloseFigure();
            }


            // As in the rectangle builder, the stroked bounds cover the stroke and the arrow tip
            // and become the bitmap size and origin.
            Pen shapePen = new Pen(Color.Black, StrokeWidth);
            try
            {
                shapePen.LineJoin = this.StrokeLineJoinStyle;
                shapeBounds = gp.GetBounds(new Matrix(), shapePen);
            }
            finally
            {
                shapePen.Dispose();
            }

            return gp;
            #endregion
        }


        /// <summary>
        /// Returns an ArrayList of Pair(key, value) entries. Most properties are written only when
        /// they differ from their default, but TextPadding, StrokeFill, Font, Actions and Fill are
        /// always written. The integer keys are a contract with LoadViewState, so a key must not be
        /// renumbered or reused.
        /// </summary>
        internal override object SaveViewState()
        {
            #region method implementation
            ArrayList savedState = new ArrayList();

            // Save the base state from each style property if it has been overridden. 
            if (this.Name != string.Empty)
                savedState.Add(new Pair(-2, this.Name));

            if (this.X != 0)
                savedState.Add(new Pair(1, this.X));

            if (this.Y != 0)
                savedState.Add(new Pair(2, this.Y));

            if (this.Width != 0)
                savedState.Add(new Pair(-3, this.Width));

            if (this.Height != 0)
                savedState.Add(new Pair(-4, this.Height));

            if (this.Text != string.Empty)
                savedState.Add(new Pair(3, this.Text));

            if (this.TextForeColor != Color.Black)
                savedState.Add(new Pair(4, this.TextForeColor));

            if (this.TextStrokeColor != Color.Black)
                savedState.Add(new Pair(5, this.TextStrokeColor));

            if (this.TextStrokeWidth != 0)
                savedState.Add(new Pair(6, this.TextStrokeWidth));

            if (this.TextAlignment != ContentAlignment.MiddleCenter)
                savedState.Add(new Pair(8, this.TextAlignment));

            if (this.TextQuality != TextRenderingHint.AntiAlias)
                savedState.Add(new Pair(9, base.TextQuality));

            if (this.Roundness != 0)
                savedState.Add(new Pair(15, this.Roundness));

            if (this.StrokeDashStyle != DashStyle.Solid)
                savedState.Add(new Pair(11, this.StrokeDashStyle));

            // Saved only when it is not Miter. On load it passes through the overriding setter,
            // which stores Round.
            if (this.StrokeLineJoinStyle != LineJoin.Miter)
                savedState.Add(new Pair(14, base.StrokeLineJoinStyle));

            if (this.StrokeWidth != 1)
                savedState.Add(new Pair(13, this.StrokeWidth));

            // These composite values are saved whatever their contents, so a loaded object
            // receives them even at their defaults.
            savedState.Add(new Pair(10, this.TextPadding.SaveToString()));

            savedState.Add(new Pair(12, this.StrokeFill.SaveToString()));

            savedState.Add(new Pair(7, this.Font.SaveToString()));

            savedState.Add(new Pair(-1, this.Actions.SaveState()));

            savedState.Add(new Pair(20, this.Fill.SaveToString()));

            if (this.DataTextField != string.Empty)
                savedState.Add(new Pair(16, this.DataTextField));

            if (this.DataTextFormatString != string.Empty)
                savedState.Add(new Pair(17, this.DataTextFormatString));

            if (this.NullDisplayText != string.Empty)
                savedState.Add(new Pair(18, this.NullDisplayText));

            if (!this.ConvertEmptyStringToNull)
                savedState.Add(new Pair(19, this.ConvertEmptyStringToNull));

            if (!this.StrokeAntialias)
                savedState.Add(new Pair(-100, this.StrokeAntialias));

            // Saved only when it is not 96, the value RenderImage treats as unscaled.
            if (this.Dpi != 96)
                savedState.Add(new Pair(-5, this.Dpi));


            if (this.CalloutArrowX != 0)
                savedState.Add(new Pair(21, this.CalloutArrowX));

            if (this.CalloutArrowY != 0)
                savedState.Add(new Pair(22, this.CalloutArrowY));

            // Stored by name and parsed back with Enum.Parse in LoadViewState.
            if (this.CalloutType != CalloutType.Rectangle)
                savedState.Add(new Pair(23, this.CalloutType.ToString()));

            if (this.RightToLeft)
                savedState.Add(new Pair(-101, this.RightToLeft));

            if (!this.Visible)
                savedState.Add(new Pair(-6, this.Visible));

            if (this.TextMultiStrokeColors != string.Empty)
                savedState.Add(new Pair(-102, this.TextMultiStrokeColors));

            if (this.TextMultiStrokeWidths != string.Empty)
                savedState.Add(new Pair(-103, this.TextMultiStrokeWidths));



            return savedState;
            #endregion
        }

        /// <summary>
        /// Applies each pair in list order according to its key. A null or non-list state, an entry
        /// that is not a Pair, and an unknown key are all ignored. Properties with no pair keep
        /// their current values rather than being reset.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            #region method implementation
            if (state != null)
            {
                ArrayList savedState = state as ArrayList;
                if (savedState != null)
                {
                    for (int i = 0; i < savedState.Count; i++)
                    {
                        Pair p = savedState[i] as Pair;

                        if (p != null)
                        {
                            // Each cast assumes the value has the type SaveViewState stored under
                            // that key; a mismatch throws InvalidCastException.
                            switch ((int)p.First)
                            {
                                // SaveViewState never writes key 0; it is accepted as a no-op.
                                case 0:
                                    break;

                                case -2:
                                    this.Name = (string)p.Second;
                                    break;

                                case 1:
                                    this.X = (int)p.Second;
                                    break;

                                case 2:
                                    this.Y = (int)p.Second;
                                    break;

                                case -3:
                                    this.Width = (int)p.Second;
                                    break;

                                case -4:
                                    this.Height = (int)p.Second;
                                    break;

                                case 3:
                                    this.Text = (string)p.Second;
                                    break;

                                case 4:
                                    this.TextForeColor = (Color)p.Second;
                                    break;

                                case 5:
                                    this.TextStrokeColor = (Color)p.Second;
                                    break;

                                case 6:
                                    this.TextStrokeWidth = (int)p.Second;
                                    break;

                                case 8:
                                    this.TextAlignment = (ContentAlignment)p.Second;
                                    break;

                                case 9:
                                    base.TextQuality = (TextRenderingHint)p.Second;
                                    break;

                                case 10:
                                    this.TextPadding.LoadFromString((string)p.Second);
                                    break;

                                case 7:
                                    this.Font.LoadFromString((string)p.Second);
                                    break;

                                case -1:
                                    this.Actions.LoadState(p.Second);
                                    break;

                                case 15:
                                    this.Roundness = (int)p.Second;
                                    break;

                                case 11:
                                    this.StrokeDashStyle = (DashStyle)p.Second;
                                    break;

                                case 14:
                                    // Goes through the overriding setter, so the stored style
                                    // becomes Round.
                                    this.StrokeLineJoinStyle = (LineJoin)p.Second;
                                    break;

                                case 13:
                                    this.StrokeWidth = (int)p.Second;
                                    break;

                                case 12:
                                    this.StrokeFill.LoadFromString((string)p.Second);
                                    break;

                                case 20:
                                    this.Fill.LoadFromString((string)p.Second);
                                    break;

                                case 16:
                                    this.DataTextField = (string)p.Second;
                                    break;

                                case 17:
                                    this.DataTextFormatString = (string)p.Second;
                                    break;

                                case 18:
                                    this.NullDisplayText = (string)p.Second;
                                    break;

                                case 19:
                                    this.ConvertEmptyStringToNull = (bool)p.Second;
                                    break;

                                case -100:
                                    this.StrokeAntialias = (bool)p.Second;
                                    break;

                                case -5:
                                    this.Dpi = (int)p.Second;
                                    break;

                                case 21:
                                    this.CalloutArrowX = (int)p.Second;
                                    break;

                                case 22:
                                    this.CalloutArrowY = (int)p.Second;
                                    break;

                                case 23:
                                    // Parsed from the name SaveViewState wrote; a name that is not
                                    // a CalloutType member makes Enum.Parse throw.
                                    this.CalloutType = (CalloutType)Enum.Parse(typeof(CalloutType), p.Second.ToString());
                                    break;

                                case -101:
                                    this.RightToLeft = (bool)p.Second;
                                    break;

                                case -6:
                                    this.Visible = (bool)p.Second;
                                    break;

                                case -102:
                                    this.TextMultiStrokeColors = (string)p.Second;
                                    break;

                                case -103:
                                    this.TextMultiStrokeWidths = (string)p.Second;
                                    break;
                            }
                        }
                    }
                }
            }
            #endregion
        }




        /// <summary>
        /// Creates a default element, then copies name, geometry and callout settings, then the
        /// closed-shape properties through CopyShapeProperties, then every action. RenderImage
        /// relies on this copy to restore design-unit values after DPI scaling. shapeBounds and
        /// textRect are not copied; the clone fills its own on its first GetPath call.
        /// </summary>
        public override Element Clone()
        {
            #region method implementation
            CalloutShapeElement myClone = new CalloutShapeElement();

            myClone.Name = this.Name;
            myClone.X = this.X;
            myClone.Y = this.Y;
            myClone.Width = this.Width;
            myClone.Height = this.Height;

            myClone.CalloutArrowX = this.CalloutArrowX;
            myClone.CalloutArrowY = this.CalloutArrowY;
            myClone.CalloutType = this.CalloutType;


            //..Closed Shape props
            this.CopyShapeProperties(myClone);

            for (int i = 0; i < this.Actions.Count; i++)
            {
                // Actions are added one by one as their own clones, so the two elements do not
                // share one list.
                myClone.Actions.Add(this.Actions[i].Clone());
            }

            return myClone;

            #endregion
        }



        /// <summary>
        /// Builds the element in a new XmlDocument of its own. A caller must import it before
        /// appending it to another document, as this method does for each action below. Element and
        /// attribute names come from Strings.Get lookups, and LoadFromXml must use the same ones.
        /// </summary>
        internal override XmlElement ToXmlElement()
        {
            #region method implementation
            XmlDocument doc = new XmlDocument();
            XmlElement xmlElem = doc.CreateElement(Strings.Get(749743015));

            // Geometry, callout and core style attributes are always written. Font, StrokeFill and
            // Fill are written in their ToString form, while TextPadding uses SaveToString.
            xmlElem.SetAttribute(Strings.Get(749743033), this.Name.ToString());
            xmlElem.SetAttribute(Strings.Get(749743052), this.X.ToString());
            xmlElem.SetAttribute(Strings.Get(749743060), this.Y.ToString());
            xmlElem.SetAttribute(Strings.Get(749743068), this.Width.ToString());
            xmlElem.SetAttribute(Strings.Get(749743072), this.Height.ToString());
            xmlElem.SetAttribute(Strings.Get(749743093), this.CalloutArrowX.ToString());
            xmlElem.SetAttribute(Strings.Get(749742593), this.CalloutArrowY.ToString());
            xmlElem.SetAttribute(Strings.Get(749742621), this.CalloutType.ToString());

            xmlElem.SetAttribute(Strings.Get(749742639), this.Font.ToString());
            // Booleans go through the bool TypeConverter, which LoadFromXml uses again to read
            // them back.
            TypeConverter obj = TypeDescriptor.GetConverter(typeof(bool));
            xmlElem.SetAttribute(Strings.Get(749742642), obj.ConvertToString(this.StrokeAntialias));

            xmlElem.SetAttribute(Strings.Get(749742664), this.StrokeDashStyle.ToString());
            xmlElem.SetAttribute(Strings.Get(749742694), this.StrokeFill.ToString());
            xmlElem.SetAttribute(Strings.Get(749742711), this.StrokeLineJoinStyle.ToString());
            xmlElem.SetAttribute(Strings.Get(749742729), this.StrokeWidth.ToString());
            xmlElem.SetAttribute(Strings.Get(749742747), this.Text);
            xmlElem.SetAttribute(Strings.Get(749742766), this.TextAlignment.ToString());
            // Colors are written as signed ARGB integers and read back with Color.FromArgb; opaque
            // black, for example, is -16777216.
            xmlElem.SetAttribute(Strings.Get(749742778), this.TextForeColor.ToArgb().ToString());
            xmlElem.SetAttribute(Strings.Get(749742806), this.TextPadding.SaveToString());
            xmlElem.SetAttribute(Strings.Get(749742816), base.TextQuality.ToString());
            xmlElem.SetAttribute(Strings.Get(749742834), this.TextStrokeColor.ToArgb().ToString());
            xmlElem.SetAttribute(Strings.Get(749742344), this.TextStrokeWidth.ToString());
            xmlElem.SetAttribute(Strings.Get(749742374), this.Roundness.ToString());
            xmlElem.SetAttribute(Strings.Get(749742390), this.Fill.ToString());

            // From here on, attributes are written only when they differ from their defaults, and
            // LoadFromXml treats them as optional.
            if (this.Dpi != 96)
                xmlElem.SetAttribute(Strings.Get(749742393), this.Dpi.ToString());

            if (this.RightToLeft)
                xmlElem.SetAttribute(Strings.Get(749742403), obj.ConvertToString(this.RightToLeft));

            // Visible uses bool.ToString rather than the converter; the converter still parses
            // that text on load.
            if (!this.Visible)
                xmlElem.SetAttribute(Strings.Get(749742429), this.Visible.ToString());

            if (this.TextMultiStrokeWidths != string.Empty)
                xmlElem.SetAttribute(Strings.Get(749742435), this.TextMultiStrokeWidths);

            if (this.TextMultiStrokeColors != string.Empty)
                xmlElem.SetAttribute(Strings.Get(749742471), this.TextMultiStrokeColors);



            // Actions go into one child element, and each action's own XML is deep-imported into
            // this document before being appended.
            if (this.Actions.Count > 0)
            {
                XmlElement xActions = doc.CreateElement(Strings.Get(749742491));
                IXmlPersistable a = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    a = this.Actions[i];
                    xActions.AppendChild(doc.ImportNode(a.ToXmlElement(), true));
                }
                xmlElem.AppendChild(xActions);
            }

            return xmlElem;
            #endregion
        }



        /// <summary>
        /// Reads an element written by ToXmlElement and throws unless the element name matches.
        /// Required attributes are read directly, so a missing one makes the attribute indexer
        /// return null and the .Value access throw. Optional attributes are checked for null and
        /// leave their property as it was when absent.
        /// </summary>
        internal override void LoadFromXml(XmlNode e)
        {
            #region method implementation
            try
            {
                if (e.Name == Strings.Get(749743015))
                {
                    this.Name = e.Attributes[Strings.Get(749743033)].Value;
                    this.X = Int32.Parse(e.Attributes[Strings.Get(749743052)].Value);
                    this.Y = Int32.Parse(e.Attributes[Strings.Get(749743060)].Value);
                    this.Height = Int32.Parse(e.Attributes[Strings.Get(749743072)].Value);
                    this.Width = Int32.Parse(e.Attributes[Strings.Get(749743068)].Value);
                    this.CalloutArrowX = Int32.Parse(e.Attributes[Strings.Get(749743093)].Value);
                    this.CalloutArrowY = Int32.Parse(e.Attributes[Strings.Get(749742593)].Value);
                    // Enum values are parsed by name, matching the ToString output ToXmlElement
                    // wrote.
                    this.CalloutType = (CalloutType)Enum.Parse(typeof(CalloutType), e.Attributes[Strings.Get(749742621)].Value);
                    this.Font.LoadFromString(e.Attributes[Strings.Get(749742639)].Value);
                    TypeConverter obj = TypeDescriptor.GetConverter(typeof(bool));
                    // StrokeAntialias is optional here even though ToXmlElement always writes it,
                    // so an element without it keeps the current value.
                    if (e.Attributes[Strings.Get(749742642)] != null)
                    {
                        this.StrokeAntialias = (bool)obj.ConvertFromString(e.Attributes[Strings.Get(749742642)].Value);
                    }
                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), e.Attributes[Strings.Get(749742664)].Value);
                    this.StrokeFill.LoadFromString(e.Attributes[Strings.Get(749742694)].Value);
                    // Goes through the overriding setter, so any stored join style becomes Round.
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), e.Attributes[Strings.Get(749742711)].Value);
                    this.StrokeWidth = Int32.Parse(e.Attributes[Strings.Get(749742729)].Value);
                    this.Text = e.Attributes[Strings.Get(749742747)].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), e.Attributes[Strings.Get(749742766)].Value);
                    // The ARGB integer is parsed back into a color; text that is not a number
                    // throws FormatException.
                    this.TextForeColor = Color.FromArgb(Int32.Parse(e.Attributes[Strings.Get(749742778)].Value));
                    this.TextPadding.LoadFromString(e.Attributes[Strings.Get(749742806)].Value);
                    base.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), e.Attributes[Strings.Get(749742816)].Value);
                    this.TextStrokeColor = Color.FromArgb(Int32.Parse(e.Attributes[Strings.Get(749742834)].Value));
                    this.TextStrokeWidth = Int32.Parse(e.Attributes[Strings.Get(749742344)].Value);
                    this.Roundness = Int32.Parse(e.Attributes[Strings.Get(749742374)].Value);
                    this.Fill.LoadFromString(e.Attributes[Strings.Get(749742390)].Value);

                    if (e.Attributes[Strings.Get(749742393)] != null)
                        this.Dpi = Int32.Parse(e.Attributes[Strings.Get(749742393)].Value);

                    if (e.Attributes[Strings.Get(749742403)] != null)
                        this.RightToLeft = (bool)obj.ConvertFromString(e.Attributes[Strings.Get(749742403)].Value);

                    if (e.Attributes[Strings.Get(749742429)] != null)
                        this.Visible = (bool)obj.ConvertFromString(e.Attributes[Strings.Get(749742429)].Value);

                    if (e.Attributes[Strings.Get(749742471)] != null)
                        this.TextMultiStrokeColors = e.Attributes[Strings.Get(749742471)].Value;

                    if (e.Attributes[Strings.Get(749742435)] != null)
                        this.TextMultiStrokeWidths = e.Attributes[Strings.Get(749742435)].Value;




                    // Only the first child node is checked for the actions container. Each of its
                    // children becomes an action by name, and a name that CreateAction returns
                    // null for is skipped. Loaded actions are appended to the existing Actions
                    // list.
                    if (e.HasChildNodes)
                    {
                        XmlNode nodes = e.ChildNodes[0];
                        if (nodes.Name == Strings.Get(749742491))
                        {
                            XmlNode xActions = null;
                            Action a = null;

                            for (int i = 0; i < nodes.ChildNodes.Count; i++)
                            {
                                xActions = nodes.ChildNodes[i];
                                a = Action.CreateAction(xActions.Name);
                                if (a != null)
                                {
                                    ((IXmlPersistable)a).LoadFromXml(xActions);

                                    this.Actions.Add(a);
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Any other element name is rejected with a message taken from Strings.Get.
                    throw new Exception(Strings.Get(749742505));
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the one above and any parse failure, reach the caller. The
                // element may be left partly loaded.
                throw ex;
            }
            #endregion
        }
    }


}
