/*
 * Renders a callout (a plain rectangle, a rounded rectangle or an ellipse, with a wedge running
 * out to a tip point) into a transparent bitmap, and saves and restores its settings through view
 * state, cloning and XML. GetBitmap calls GetCalloutPath, which picks the oval or rectangular
 * builder. That builder returns the outline and also writes calloutBounds and textBounds, which
 * GetBitmap then reads to size the bitmap, offset the drawing and place the text. At any Dpi other
 * than 96, GetBitmap scales the geometry in place and afterwards restores it from a Clone
 * snapshot.
 */
namespace Neodynamic.WebControls.ImageDraw
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using System.Web;
	using System.Web.UI;

    /// <summary>
    /// Class that models a Callout shape
    /// </summary>
    public class CalloutShapeElement : ClosedShapeElement, IBitmapRenderer, IStateManager
    {
        //calloutBounds holds the bounding rectangle of the callout in absolute coordinates
        internal RectangleF calloutBounds = RectangleF.Empty;
        //textBounds holds the bounding rectangle of the text area in absolute coordinates
        RectangleF textBounds = RectangleF.Empty;

        /// <summary>
        /// Tip coordinates are compared directly against calloutRect, which already includes the X
        /// and Y offset, so the builders treat the tip as lying in the same space as X and Y. A tip
        /// inside the body produces no wedge at all.
        /// </summary>
        int calloutPointX;
        int calloutPointY;
        /// <summary>
        /// Stored without any check; view state and XML persist it by member name and read it back
        /// with Enum.Parse.
        /// </summary>
        CalloutType calloutType;

        //view state keys of the callout's own properties
        enum PropKey
        {
            /// <summary>
            /// Keys for the callout's own view-state entries. LoadViewState uses them as constant
            /// case labels in the same switch as the base SProperties keys, so a value equal to any
            /// base key would not compile.
            /// </summary>
            CalloutArrowX = 21,
            CalloutArrowY = 22,
            CalloutType = 23
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public CalloutShapeElement()
            : this(0, 0, 100, 100, 0, 0)
        {
            // NOP
        }


        /// <summary>
        /// Class overloaded constructor
        /// </summary>
        /// <param name="width">int: specifies the width in pixels of the callout.</param>
        /// <param name="height">int: specifies the height in pixels of the callout.</param>
        /// <param name="calloutPointX">int: specifies the x coordinate of the arrow tip.</param>
        /// <param name="calloutPointY">int: specifies the y coordinate of the arrow tip.</param>
        /// <returns>CalloutShapeElement: a new instance of the CalloutShapeElement class.</returns>
        public CalloutShapeElement(int width, int height, int calloutPointX, int calloutPointY)
            : this(0, 0, width, height, calloutPointX, calloutPointY)
        {
            // NOP
        }


        /// <summary>
        /// Sets every geometric value through its property. The public constructors route here; the
        /// parameterless one gives a 100 by 100 body at the origin with the tip at 0,0, and Clone
        /// also starts from that instance before overwriting its values.
        /// </summary>
        internal CalloutShapeElement(int x, int y, int width, int height, int calloutPointX, int calloutPointY)
            : base()
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.CalloutArrowX = calloutPointX;
            this.CalloutArrowY = calloutPointY;
        }

        /// <summary>
        /// Gets or sets the type of Line join applied to the stroke.
        /// Note: class forces Round linejoin for optimal rendering.
        /// </summary>
        /// <remarks>
        /// Note: class forces Round linejoin for optimal rendering.
        /// </remarks>
        public override LineJoin StrokeLineJoinStyle
        {
            get
            {
                return base.StrokeLineJoinStyle;
            }
            // Whatever value is assigned, including from LoadViewState and LoadXml, the base
            // receives Round. Both builders copy this join onto the pen that measures
            // calloutBounds, and GetBitmap copies it onto the stroke pen, so the measured and the
            // drawn outlines use the same corners.
            set
            {
                base.StrokeLineJoinStyle = LineJoin.Round;
            }
        }

        /// <summary>
        /// Gets or sets the x coordinate of the arrow tip.
        /// Note: The arrow tip location is relative to the callout boundary 
        /// being x=0, y=0 the upper-left corner and 
        /// x=Width, y=Height the bottom-lower corner.
        /// </summary>
        [Category("Layout")]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [ImageDrawProperty]
        [Description("Gets or sets the x-coordinate of the arrow tip. NOTE: The coordinate is relative to the callout boundary being x = 0, y = 0 the upper-left corner and x = Width, y = Height the bottom-lower corner.")]
        public int CalloutArrowX
        {
            get
            {
                return this.calloutPointX;
            }
            set
            {
                this.calloutPointX = value;
            }
        }

        /// <summary>
        /// Gets or sets the y coordinate of the arrow tip.
        /// Note: The arrow tip location is relative to the callout boundary 
        /// being x=0, y=0 the upper-left corner and 
        /// x=Width, y=Height the bottom-lower corner.
        /// </summary>
        [Category("Layout")]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [ImageDrawProperty]
        [Description("Gets or sets the y-coordinate of the arrow tip. NOTE: The coordinate is relative to the callout boundary being x = 0, y = 0 the upper-left corner and x = Width, y = Height the bottom-lower corner.")]
        public int CalloutArrowY
        {
            get
            {
                return this.calloutPointY;
            }
            set
            {
                this.calloutPointY = value;
            }
        }

        /// <summary>
        /// Gets or sets the callout shape.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(CalloutType.Rectangle)]
        [ImageDrawProperty]
        [Description("Gets or sets the callout shape.")]
        public CalloutType CalloutType
        {
            get
            {
                return this.calloutType;
            }
            set
            {
                this.calloutType = value;
            }
        }

        #region RenderImage

        //Note: Inherited.
        Bitmap IBitmapRenderer.GetBitmap()
        {
            // Any exception raised while rendering, including during the DPI scaling, makes the
            // method return null instead of propagating. A zero Width or Height also returns null,
            // so callers cannot tell the two cases apart by the result.
            try
            {
                //validate required conditions before proceding
                if (this.Width == 0 || this.Height == 0)
                    return null;

                // c is the snapshot taken before scaling. It stays null at 96 DPI, and the restore
                // block below checks both the DPI and c before copying anything back.
                CalloutShapeElement c = null;
                // At any other DPI, every length that the builders and the text drawing use is
                // converted in place with ImageLoader.DpiToPixels, so the path is built in device
                // pixels. The bitmap is tagged with the same Dpi further down.
                if (this.Dpi != 96)
                {
                    //clone current instance to restore params after rendering
                    c = this.Clone() as CalloutShapeElement;

                    //modify internal params so it can be rendered accordingly
                    StrokeWidth = ImageLoader.DpiToPixels(StrokeWidth, Dpi);
                    // Padding is scaled on each side separately because the text area below
                    // subtracts each side from textBounds on its own.
                    TextPadding.Bottom = ImageLoader.DpiToPixels(TextPadding.Bottom, Dpi);
                    TextPadding.Left = ImageLoader.DpiToPixels(TextPadding.Left, Dpi);
                    TextPadding.Right = ImageLoader.DpiToPixels(TextPadding.Right, Dpi);
                    TextPadding.Top = ImageLoader.DpiToPixels(TextPadding.Top, Dpi);
                    TextStrokeWidth = ImageLoader.DpiToPixels(TextStrokeWidth, Dpi);
                    // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                    if (TextStrokeWidth > 0 || !string.IsNullOrEmpty(TextMultiStrokeWidths))
                        Font.Size = ImageLoader.DpiScale(Font.Size, Dpi);

                    // The tip is scaled together with the body. If only one of them were scaled,
                    // the tip would shift relative to the body, and the rectangular builder could
                    // pick a different edge or decide that the tip lies inside.
                    Height = ImageLoader.DpiToPixels(Height, Dpi);
                    Width = ImageLoader.DpiToPixels(Width, Dpi);
                    CalloutArrowX = ImageLoader.DpiToPixels(CalloutArrowX, Dpi);
                    CalloutArrowY = ImageLoader.DpiToPixels(CalloutArrowY, Dpi);
                    X = ImageLoader.DpiToPixels(X, Dpi);
                    Y = ImageLoader.DpiToPixels(Y, Dpi);
                    Roundness = ImageLoader.DpiToPixels(Roundness, Dpi);
                    // The multi-stroke width list goes through ImageLoader.MultiplyCsvInts with
                    // the same Dpi, so outlined text keeps the same proportions as the single
                    // TextStrokeWidth.
                    TextMultiStrokeWidths = ImageLoader.MultiplyCsvInts(TextMultiStrokeWidths, Dpi);
                }

                // This call must come before the two bounds reads below. The builder sets
                // calloutBounds and textBounds as side effects, and without the call, the values
                // left over from an earlier render (or Empty) would size the bitmap and place the
                // text.
                GraphicsPath path = GetCalloutPath();

                // calloutBounds was measured with a pen of the stroke width, so it already covers
                // the outer half of the outline and the whole wedge. Rounding gives the integer
                // pixel size of the bitmap and the bounds that are passed to the brushes.
                Rectangle pathBounds = Rectangle.Round(this.calloutBounds);

                // A zero or negative size makes the Bitmap constructor throw an ArgumentException.
                // That exception is caught by the handler at the end, and the method returns null.
                Bitmap vBitmap = new Bitmap(pathBounds.Width, pathBounds.Height);
                // This sets only the resolution metadata. The pixel sizes were already computed
                // for Dpi above, so consumers that honour the resolution map the pixels back to
                // the physical size that the unscaled values describe.
                vBitmap.SetResolution(Dpi, Dpi);

                using (Graphics vGraphic = Graphics.FromImage(vBitmap))
                {
                    // Clearing to Transparent leaves every pixel outside the outline fully
                    // transparent, so only the callout shows when the bitmap is placed over other
                    // content.
                    vGraphic.Clear(Color.Transparent);

                    vGraphic.SmoothingMode = SmoothingMode.HighQuality;

                    //Note: chart path coordinates are in relation to its own coordinate space
                    //need to translate the graphics to work with image's space.
                    vGraphic.TranslateTransform(this.calloutBounds.X * -1, this.calloutBounds.Y * -1);

                    // The fill brush is built from the integer bitmap bounds and the outline's own
                    // points and is disposed right after filling. The path is filled before it is
                    // stroked, so the outline is drawn over the fill's edge.
                    using (Brush fillBrush = this.Fill.CreateBrush(pathBounds, path.PathPoints, 0, false))
                    {
                        vGraphic.FillPath(fillBrush, path);
                    }

                    // A StrokeWidth of zero or less skips the outline completely, leaving only the
                    // fill and the text.
                    if (this.StrokeWidth > 0)
                    {
                        // With antialiasing turned off, the outline is drawn with
                        // SmoothingMode.None, and the Graphics keeps that mode for the rest of
                        // this using block.
                        if (!StrokeAntialias) 
                            vGraphic.SmoothingMode = SmoothingMode.None;

                        using (Brush brush = StrokeFill.CreateBrush(pathBounds))
                        {
                            Pen vPen;
                            // When StrokeFill yields no brush, a solid pen of its BackgroundColor
                            // is used instead. In both cases the pen width is StrokeWidth
                            // truncated to an integer.
                            if (brush == null)
                                vPen = new Pen(StrokeFill.BackgroundColor, (int)StrokeWidth);
                            else
                                vPen = new Pen(brush, (int)StrokeWidth);

                            if (vPen != null)
                            {
                                // The pen takes the property's join, which the setter keeps at
                                // Round, and the dash style. The join matches the pen the builder
                                // used for calloutBounds, so the drawn stroke fits the bitmap that
                                // was sized from those bounds.
                                vPen.LineJoin = this.StrokeLineJoinStyle;
                                vPen.DashStyle = this.StrokeDashStyle;
                                vGraphic.DrawPath(vPen, path);
                                vPen.Dispose();
                            }
                        }
                    }

                    // The text rectangle is textBounds inset by TextPadding on each side, in the
                    // same translated coordinates as the path. Example: textBounds 10,10,80,60
                    // with padding 5 on every side gives 15,15,70,50. The textBounds values are
                    // truncated to int before the padding is subtracted.
                    Rectangle vTextArea = new Rectangle();
                    vTextArea.X = this.TextPadding.Left + (int)this.textBounds.X;
                    vTextArea.Y = this.TextPadding.Top + (int)this.textBounds.Y;
                    vTextArea.Width = (int)this.textBounds.Width - (this.TextPadding.Left + this.TextPadding.Right);
                    vTextArea.Height = (int)this.textBounds.Height - (this.TextPadding.Top + this.TextPadding.Bottom);

                    // Null or empty Text skips creating the text element completely, so the bitmap
                    // then holds only the shape.
                    if (Text != null && Text.Length > 0)
                    {
                        // A new TextElement is configured from the callout's text properties on
                        // every render. The font is copied by loading the callout font's invariant
                        // string into the element's own Font.
                        TextElement vTextElement = new TextElement();
                        vTextElement.Font.LoadFromString(this.Font.ToInvariantString());
                        // AutoSize is switched off, and Width and Height are assigned from
                        // vTextArea, so the padded text area sets the element's size.
                        vTextElement.AutoSize = false;
                        vTextElement.Multiline = true;
                        vTextElement.ForeColor = this.TextForeColor;
                        vTextElement.Height = vTextArea.Height;
                        vTextElement.StrokeColor = this.TextStrokeColor;
                        vTextElement.StrokeWidth = this.TextStrokeWidth;
                        vTextElement.Text = this.Text;
                        vTextElement.TextAlignment = this.TextAlignment;
                        vTextElement.TextQuality = this.TextQuality;
                        vTextElement.Width = vTextArea.Width;
                        vTextElement.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
                        vTextElement.NullDisplayText = this.NullDisplayText;
                        vTextElement.RightToLeft = RightToLeft;
                        vTextElement.MultiStrokeColors = this.TextMultiStrokeColors;
                        vTextElement.MultiStrokeWidths = this.TextMultiStrokeWidths;

                        // Drawing at vTextArea's origin on the translated Graphics puts the text
                        // in the same coordinate space as the path, so the padding is measured
                        // from textBounds.
                        vTextElement.DrawText(vGraphic, vTextArea.X, vTextArea.Y);
                    }
                }

                // Copies every scaled property back from the snapshot, so the element's visible
                // state after rendering matches its state before. Font.Size is copied back even
                // when it was not scaled, which leaves it at the value it already had.
                if (this.Dpi != 96 && c != null)
                {
                    //restore properties 
                    this.Font.Size = c.Font.Size;
                    StrokeWidth = c.StrokeWidth;
                    TextPadding.Bottom = c.TextPadding.Bottom;
                    TextPadding.Left = c.TextPadding.Left;
                    TextPadding.Right = c.TextPadding.Right;
                    TextPadding.Top = c.TextPadding.Top;
                    TextStrokeWidth = c.TextStrokeWidth;

                    Height = c.Height;
                    Width = c.Width;
                    CalloutArrowX = c.CalloutArrowX;
                    CalloutArrowY = c.CalloutArrowY;
                    X = c.X;
                    Y = c.Y;
                    Roundness = c.Roundness;
                    TextMultiStrokeWidths = c.TextMultiStrokeWidths;
                }

                // The returned bitmap belongs to the caller. The Graphics used to draw it was
                // disposed when the using block ended.
                return vBitmap;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Any CalloutType other than Oval, Rectangle included, goes to the rectangular builder.
        /// Each builder returns a new path and rewrites calloutBounds, which GetBitmap reads next;
        /// the oval builder also rewrites textBounds when it finds a point inside the ellipse, and
        /// the rectangular builder always does.
        /// </summary>
        GraphicsPath GetCalloutPath()
        {
            if (this.CalloutType == CalloutType.Oval)
                return GetOvaledCalloutPath();
            else
                return GetRectangularCalloutPath();

        }

        /// <summary>
        /// Builds an ellipse inscribed in the stroke-inset body. When the tip lies outside the
        /// ellipse, the builder replaces it with a 350-degree arc plus a wedge to the tip.
        /// calloutRect is inset by half the stroke and reduced by one more pixel, so a centred
        /// stroke stays inside Width by Height. Example: X 0, Width 100, StrokeWidth 4 gives left 2
        /// and width 95.
        /// </summary>
        GraphicsPath GetOvaledCalloutPath()
        {
            //the rectangle that embebs the shape...
            RectangleF calloutRect = new RectangleF(StrokeWidth / 2f + this.X, StrokeWidth / 2f + this.Y, this.Width - StrokeWidth - 1, this.Height - StrokeWidth - 1);

            //#1 the core shape gets drawn...

            GraphicsPath gp = new GraphicsPath();

            //an ellipse path added is used to find the area where the 
            //imaginary box may be
            gp.AddEllipse(calloutRect);

            // ang is the angle of calloutRect's diagonal, so its tangent is again Height divided
            // by Width. That slope is used to walk from the centre toward the upper-right corner.
            // Example: a 200 by 100 rectangle gives a tangent of 0.5.
            float ang = (float)System.Math.Atan((calloutRect.Height / 2) / (calloutRect.Width / 2));
            float tan = (float)System.Math.Tan(ang);

            PointF P = PointF.Empty;
            // Steps the horizontal offset from the centre downward one pixel at a time, starting
            // at half the width minus one. The first point on the diagonal that lies inside the
            // ellipse becomes the upper-right corner of textBounds. Example: for 200 by 100,
            // offsets 99 to 71 fall outside, and offset 70 with rise 35 is inside (0.49 + 0.49 <
            // 1), giving roughly a 140 by 70 text box.
            for (int i = 1; i < calloutRect.Width / 2; i++)
            {
                P.X = (calloutRect.Width / 2) - i;
                P.Y = (tan * P.X);

                // Converts the offsets to absolute coordinates. X is added to the centre, and Y is
                // subtracted from the centre because screen Y grows downward, which places the
                // point in the upper-right quarter.
                P.X += (calloutRect.X + (calloutRect.Width / 2));
                P.Y = calloutRect.Y + (calloutRect.Height / 2) - P.Y;

                if (gp.IsVisible(P))
                {
                    // Mirrors the found corner across the centre, so the text box stays centred.
                    // Its left edge is the centre minus the offset, and its width and height are
                    // twice the horizontal and vertical offsets.
                    textBounds.X = (calloutRect.X + calloutRect.Width / 2) - (P.X - (calloutRect.X + calloutRect.Width / 2));
                    textBounds.Y = P.Y;
                    textBounds.Width = (P.X - (calloutRect.X + calloutRect.Width / 2)) * 2;
                    textBounds.Height = ((calloutRect.Y + calloutRect.Height / 2) - P.Y) * 2;
                    break;
                }
            }

            // The tip is tested against the ellipse itself rather than its bounding box. A tip in
            // a corner of calloutRect but outside the curve therefore still gets a wedge.
            PointF Pc = new PointF(this.calloutPointX, this.calloutPointY);

            if (!gp.IsVisible(Pc))
            {
                // Reset removes the ellipse figure, so only the arc-and-wedge outline remains. The
                // textBounds found above is kept because it depends only on calloutRect.
                gp.Reset();

                PointF centerP = new PointF(calloutRect.X + calloutRect.Width / 2, calloutRect.Y + calloutRect.Height / 2);

                // r1 divided by r2 times r3 reduces to the horizontal distance over the tip's
                // distance from the centre. That is the cosine of the angle to the tip, so Acos
                // yields 0 to 180 degrees, and the next step converts the radians to degrees for
                // AddArc.
                float r1 = (calloutRect.Width / 2) * (Pc.X - centerP.X);
                float r2 = (float)System.Math.Sqrt(System.Math.Pow(Pc.X - centerP.X, 2d) + System.Math.Pow(Pc.Y - centerP.Y, 2d));
                float r3 = (float)System.Math.Sqrt(System.Math.Pow(calloutRect.Width / 2, 2d));
                float ang2 = (float)System.Math.Acos(r1 / (r2 * r3));
                ang2 = ang2 * 57.2957795f;
                // Acos cannot tell above from below. Tips above the centre (negative dy, since Y
                // grows downward) therefore become 360 minus the angle, matching GDI+ angles that
                // run clockwise from the positive X axis. Example: a tip straight above gives 90,
                // which is remapped to 270.
                if (Pc.Y - centerP.Y < 0) ang2 = 180 + (180 - ang2);

                // The arc starts s degrees past the tip direction and sweeps 360 minus 2s, which
                // leaves a 10-degree gap facing the tip. The line to the tip and CloseFigure back
                // to the arc's start form the two sides of the wedge. Example: a tip straight to
                // the right gives an arc from 5 to 355 degrees.
                float s = 5;
                gp.AddArc(calloutRect, ang2 + s, (360 - s * 2));
                // PathPoints is read right after AddArc, so its last entry is the arc's end point,
                // where the first side of the wedge starts.
                gp.AddLine(gp.PathPoints[gp.PathPoints.Length - 1], Pc);
                gp.CloseFigure();
            }

            //include stroke width to get an accurate rectangle of the path's area...
            Pen p = new Pen(Color.Black, this.StrokeWidth);

            // The bounds are measured with a pen of the stroke width and join, so the rectangle
            // also covers the outer half of the outline. With the identity Matrix, no transform is
            // applied, and GetBitmap uses the result both as the bitmap size and as the drawing
            // offset.
            p.LineJoin = this.StrokeLineJoinStyle;

            this.calloutBounds = gp.GetBounds(new System.Drawing.Drawing2D.Matrix(), p);

            p.Dispose();
            
            return gp;
        }

        /// <summary>
        /// Builds a plain or rounded rectangle and, when the tip lies outside it, inserts a wedge
        /// into one of eight edge segments chosen by where the tip lies. textBounds is the whole
        /// inset body. Outlines run clockwise from the top-left. GraphicsPath joins consecutive
        /// segments of one figure with straight lines, so any gap between one segment's end and the
        /// next segment's start becomes an edge.
        /// </summary>
        GraphicsPath GetRectangularCalloutPath()
        {
            float dia;

            //the rectangle that embebs the shape...
            RectangleF calloutRect = new RectangleF(StrokeWidth / 2f + this.X, StrokeWidth / 2f + this.Y, this.Width - StrokeWidth - 1, this.Height - StrokeWidth - 1);
            this.textBounds = calloutRect;

            //#1 the core shape gets drawn...

            GraphicsPath gp = new GraphicsPath();

            float rndm = this.Roundness;
            PointF Pc = new PointF(this.calloutPointX, this.calloutPointY);
            // Caps the corner radius at one fifth of the shorter side, so each corner arc takes at
            // most two fifths of that side. Example: a calloutRect of 100 by 60 with Roundness 20
            // is capped at 12, which gives 24-pixel arc boxes.
            float rndmMaxForDia = System.Math.Min(calloutRect.Width, calloutRect.Height) / 5.0f;

            // A tip inside the body means no wedge, only a plain or rounded rectangle.
            // RectangleF.Contains includes the left and top edges but excludes the right and
            // bottom ones, so a tip lying exactly on the bottom edge counts as outside.
            if (calloutRect.Contains(Pc))
            {
                //Point within the rectangle...

                //rountness of corners?
                if (rndm > 0)
                {
                    // Only the local radius is clamped. The Roundness property keeps its value,
                    // and the outside case below applies the same cap again on its own.
                    if (rndm > rndmMaxForDia)
                        rndm = rndmMaxForDia;

                    //
                    //            -------
                    //   3      |       |       2
                    //  ______\ \|       |/ /_____
                    //          /|       |\ \
                    //         / |_______| \
                    //              4           1

                    //3-2
                    gp.AddLine(calloutRect.X + rndm, calloutRect.Y, calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y);
                    //upper-roundness (between 2 and 1)
                    gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                    //2-1
                    gp.AddLine(calloutRect.X + calloutRect.Width, calloutRect.Y + rndm, calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height - (rndm * 2));
                    //bottom-roundness (between 1 and 4)
                    gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                    //4-3
                    gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                    //left-roundness (between 3 and 2)
                    gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);
                    //2-3
                    gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                    //left-roundness (between 3 and 2)
                    gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);

                    // CloseFigure adds the final join from the end of the top-left arc back to the
                    // start of the first top line.
                    gp.CloseFigure();
                }
                else
                {
                    //3 ---------------- 2
                    //|                  |
                    //|                  |
                    //|                  |
                    //|                  |
                    //|                  |
                    //4 ---------------- 1
                    gp.AddRectangle(calloutRect);
                }
            }
            else
            {
                // m is sin 30 degrees, which is 0.5, and it splits the diagonal corner regions. A
                // tip beyond a corner goes to the top or bottom edge when its vertical distance is
                // at least half its horizontal distance; otherwise it goes to the side edge.
                float m = (float)System.Math.Sin(30d * System.Math.PI / 180d);
                // o selects the wedge segment: 1 and 2 are the left and right parts of the top
                // edge, 3 and 4 the upper and lower parts of the right edge, 5 and 6 the right and
                // left parts of the bottom edge, and 7 and 0 the lower and upper parts of the left
                // edge. Every branch below assigns o.
                int o = 1;
                // A tip directly above or below the body picks the top or bottom edge, and the
                // horizontal half it falls in picks the segment. Example: for a body 0 to 100
                // wide, a tip at X 30 above gives 1, and a tip at X 70 below gives 5. A tip
                // exactly on the centre line counts as the left half.
                if (Pc.X >= calloutRect.X && Pc.X <= calloutRect.X + calloutRect.Width)
                {
                    if (Pc.X <= calloutRect.X + (calloutRect.Width / 2.0f))
                    {
                        if (Pc.Y < calloutRect.Y) o = 1; else o = 6;
                    }
                    else
                    {
                        if (Pc.Y < calloutRect.Y) o = 2; else o = 5;
                    }
                }
                else if (Pc.Y >= calloutRect.Y && Pc.Y <= calloutRect.Y + calloutRect.Height)
                {
                    // A tip directly left or right of the body picks a side edge, and the vertical
                    // half it falls in picks the segment. A tip exactly on the horizontal centre
                    // line counts as the upper half.
                    if (Pc.Y <= calloutRect.Y + (calloutRect.Height / 2.0f))
                    {
                        if (Pc.X < calloutRect.X) o = 0; else o = 3;
                    }
                    else
                    {
                        if (Pc.X < calloutRect.X) o = 7; else o = 4;
                    }
                }
                else
                {
                    // A tip beyond a corner. Example: for a body at 0,0 of 100 by 60, a tip at
                    // -40,-30 has a vertical distance of 30, which is at least 40 times 0.5 = 20,
                    // so o is 1. A tip at -40,-10 gives 10, which is less than 20, so o is 0.
                    if (Pc.X < calloutRect.X)
                    {
                        if (Pc.Y < calloutRect.Y)
                        {
                            if (calloutRect.Y - Pc.Y >= (calloutRect.X - Pc.X) * m) o = 1; else o = 0;
                        }
                        else
                        {
                            if (Pc.Y - calloutRect.Y - calloutRect.Height >= (calloutRect.X - Pc.X) * m) o = 6; else o = 7;
                        }
                    }
                    else
                    {
                        if (Pc.Y < calloutRect.Y)
                        {
                            if (calloutRect.Y - Pc.Y >= (Pc.X - calloutRect.X - calloutRect.Width) * m) o = 2; else o = 3;
                        }
                        else
                        {
                            if (Pc.Y - calloutRect.Y - calloutRect.Height >= (Pc.X - calloutRect.X - calloutRect.Width) * m) o = 5; else o = 4;
                        }
                    }
                }

                // dia is one fifth of the edge that carries the wedge: the width for top and
                // bottom positions, the height for side positions. The wedge base spans one such
                // fifth, starting one, two, three or four fifths along the edge. Example: a width
                // of 100 gives dia 20, so case 1 places the base from X+20 to X+40.
                dia = 0;
                if (o == 1 || o == 2 || o == 5 || o == 6)
                {
                    //sides...
                    dia = calloutRect.Width / 5;
                }
                else
                {
                    //above or below...
                    dia = calloutRect.Height / 5;
                }

                // Applies the same cap as the inside case, written as a conditional. A zero or
                // negative Roundness gives a radius that fails every rndm > 0 test, so square
                // corners are drawn.
                rndm = rndmMaxForDia < this.Roundness ? rndmMaxForDia : this.Roundness;

                // Top edge, left part. The square variant reaches the right edge with dia times 5,
                // which equals the full width, while the rounded variant uses the width directly.
                // CloseFigure closes the left side from the bottom-left corner back to the start.
                if (o == 1)
                {
                    //1 ------------------------№   
                    //^                            |
                    //|                            |
                    //|         3                  |
                    //|                            |
                    //|                            |
                    //|                            |
                    //|                            |   6
                    //|                            |   
                    //|                            |
                    //|                            |
                    //|                            |
                    //№ ---------------------------

                    //1-2                    
                    if (rndm > 0)
                    {
                        // With rounding, the top edge starts where the top-left arc ends. That arc
                        // is added last in this branch, so CloseFigure meets this starting point.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + dia, calloutRect.Y));
                    }
                    else
                    {
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + dia, calloutRect.Y));
                    }

                    //2-3    
                    gp.AddLine(new PointF(calloutRect.X + dia, calloutRect.Y), Pc);
                    //3-2
                    gp.AddLine(Pc, new PointF(calloutRect.X + dia * 2.0f, calloutRect.Y));
                    //2-3
                    if (rndm > 0)
                    {
                        //2-3
                        gp.AddLine(calloutRect.X + dia * 2.0f, calloutRect.Y, calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y);
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);

                        //2-1
                        gp.AddLine(calloutRect.X + calloutRect.Width, calloutRect.Y + rndm, calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height - (rndm * 2));
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                        //4-3
                        gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);

                        //2-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //2-3                        
                        gp.AddLine(new PointF(calloutRect.X + (dia * 2), calloutRect.Y), new PointF(calloutRect.X + (dia * 5), calloutRect.Y));
                        //3-4
                        gp.AddLine(new PointF(calloutRect.X + (dia * 5), calloutRect.Y), new PointF(calloutRect.X + (dia * 5), calloutRect.Y + calloutRect.Height));
                        //4-5
                        gp.AddLine(new PointF(calloutRect.X + (dia * 5), calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                    }

                    gp.CloseFigure();
                }
                else if (o == 2)
                {
                    //1 ------------------------№   
                    //^                            |
                    //|                            |
                    //|              3             |
                    //|                            |
                    //|                            |
                    //|                            |
                    //|                            |   6
                    //|                            |   
                    //|                            |
                    //|                            |
                    //|                            |
                    //№ ---------------------------

                    //1-2
                    if (rndm > 0)
                    {
                        // Top edge, right part, with the base from three to four fifths of the
                        // width. The rounded variant adds no line between the wedge's return point
                        // and the top-right arc; the automatic join draws that stretch of the top
                        // edge.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + dia * 3, calloutRect.Y));
                    }
                    else
                    {
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + dia * 3, calloutRect.Y));
                    }
                    //2-3    
                    gp.AddLine(new PointF(calloutRect.X + dia * 3, calloutRect.Y), Pc);
                    //3-4    
                    gp.AddLine(Pc, new PointF(calloutRect.X + dia * 4, calloutRect.Y));
                    //4-5

                    if (rndm > 0)
                    {
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                        //2-1
                        gp.AddLine(calloutRect.X + calloutRect.Width, calloutRect.Y + rndm, calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height - (rndm * 2));
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                        //4-3
                        gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);

                        //2-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //4-5
                        gp.AddLine(new PointF(calloutRect.X + dia * 4, calloutRect.Y), new PointF(calloutRect.X + (dia * 5), calloutRect.Y));
                        //5-6
                        gp.AddLine(new PointF(calloutRect.X + (dia * 5), calloutRect.Y), new PointF(calloutRect.X + (dia * 5), calloutRect.Y + calloutRect.Height));
                        //6-7
                        gp.AddLine(new PointF(calloutRect.X + (dia * 5), calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));

                    }

                    gp.CloseFigure();
                }
                else if (o == 3)
                {
                    //1 ------------------------№   
                    //^                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |   
                    //|                           |   3-6
                    //|                           |   
                    //|                           |
                    //|                           |
                    //№ ---------------------------

                    //1-2
                    if (rndm > 0)
                    {
                        // Right edge, upper part. The top edge and top-right corner come first,
                        // then the base runs from one to two fifths down the right side. The first
                        // wedge line starts at Y plus dia, so the automatic join draws the right
                        // edge down to it from the corner.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + (calloutRect.Width - rndm * 2), calloutRect.Y));
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                    }
                    else
                    {
                        // In the square variant, the top edge ends exactly at the top-right
                        // corner. The automatic join then runs straight down the right side to the
                        // wedge's start.
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y));
                    }
                    //2-3    
                    gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia), Pc);
                    //3-4    
                    gp.AddLine(Pc, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 2));
                    //4-5
                    if (rndm > 0)
                    {
                        //2-3
                        gp.AddLine(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 2, calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height - (rndm * 2));
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                        //4-3
                        gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);

                        //2-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //2-3                        
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 2), new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 5));
                        //3-4
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 5), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                    }

                    // In the square variant, Y plus dia times 5 equals the bottom, so the last
                    // line added before this is the bottom edge. CloseFigure adds the left side.
                    gp.CloseFigure();
                }
                else if (o == 4)
                {
                    //1 ------------------------№   
                    //^                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |   
                    //|                           |   3
                    //|                           |   
                    //|                           |
                    //|                           |
                    //№ ---------------------------

                    //1-2
                    if (rndm > 0)
                    {
                        // Right edge, lower part, with the base from three to four fifths of the
                        // height. The rest mirrors the upper-right case, with the bottom-right
                        // corner following the wedge.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + (calloutRect.Width - rndm * 2), calloutRect.Y));
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                    }
                    else
                    {
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y));
                    }
                    //2-3    
                    gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 3), Pc);
                    //3-4    
                    gp.AddLine(Pc, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 4));
                    //4-5
                    if (rndm > 0)
                    {
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                        //4-3
                        gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);

                        //2-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //3-4
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 4), new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 5));
                        //4-5
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + dia * 5), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                    }
                    // In the rounded variant, the automatic join from the wedge's return point
                    // reaches the bottom-right arc, which covers the remaining right side.
                    gp.CloseFigure();
                }
                else if (o == 5)
                {
                    //1 ------------------------№   
                    //^                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |   
                    //|                           |   
                    //|                           |   
                    //|                           |
                    //|                           |
                    //№                           |
                    // .2-----.-4-5---.-----3      |
                    // .      .         .            |
                    // .      .         .            6
                    //4-------------------5

                    //1-2
                    if (rndm > 0)
                    {
                        // Bottom edge, right part, traced from right to left. The wedge leaves at
                        // four fifths of the width and returns at three fifths. In the rounded
                        // variant, the right side between the two arcs and the stretch to the
                        // wedge come from automatic joins.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + (calloutRect.Width - rndm * 2), calloutRect.Y));
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                    }
                    else
                    {
                        // The square variant draws the top edge, the right edge and the bottom
                        // edge up to the wedge's start as explicit lines.
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y), new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X + dia * 4, calloutRect.Y + calloutRect.Height));
                    }

                    //1-6    
                    gp.AddLine(new PointF(calloutRect.X + dia * 4, calloutRect.Y + calloutRect.Height), Pc);
                    //7-5    
                    gp.AddLine(Pc, new PointF(calloutRect.X + dia * 3, calloutRect.Y + calloutRect.Height));

                    //5-3-2-4
                    if (rndm > 0)
                    {
                        //5-4-
                        gp.AddLine(calloutRect.X + dia * 3 - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);

                        //top-left-roundness (between 2 and 3)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);
                        //2-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //5-3            
                        gp.AddLine(new PointF(calloutRect.X + dia * 3, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                    }

                    // CloseFigure draws the left side from the bottom-left corner back up to the
                    // start.
                    gp.CloseFigure();
                }
                else if (o == 6)
                {
                    //1 ------------------------№   
                    //^                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |     
                    //|                           |     
                    //|                           |     
                    //|                           |
                    //|                           |
                    //№                           |
                    // .1-----.-2  .   3-------6  №
                    // .      .    .                 |
                    // .      .    .                 |
                    //4-------------------------5

                    //1-2
                    if (rndm > 0)
                    {
                        // Bottom edge, left part, traced from right to left. The wedge leaves at
                        // two fifths of the width and returns at one fifth. In the rounded
                        // variant, the automatic join runs the bottom edge from the bottom-right
                        // arc to the wedge.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + (calloutRect.Width - rndm * 2), calloutRect.Y));
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                    }
                    else
                    {
                        // As in case 5, the square variant draws the top, right and part of the
                        // bottom edges as explicit lines before the wedge.
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y), new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X + dia * 2, calloutRect.Y + calloutRect.Height));
                    }

                    //1-6    
                    gp.AddLine(new PointF(calloutRect.X + dia * 2, calloutRect.Y + calloutRect.Height), Pc);
                    //7-5    
                    gp.AddLine(Pc, new PointF(calloutRect.X + dia, calloutRect.Y + calloutRect.Height));

                    //5-3-2-4
                    if (rndm > 0)
                    {
                        // bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);
                        //2-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //5-3            
                        gp.AddLine(new PointF(calloutRect.X + dia, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                    }

                    // CloseFigure draws the left side from the bottom-left corner back up to the
                    // start.
                    gp.CloseFigure();

                }
                else if (o == 7)
                {
                    //1 ------------------------№   
                    //^                            |
                    //|                            |
                    //|                            |
                    //|                            |
                    //|                            |
                    //|                            |
                    //|                            |     
                    //|                            |     
                    //|                            |     
                    //|                            |
                    //|                            |
                    //№                            |
                    //| 3-----6   . 5-------4      |
                    //|            .                 |
                    //|            .                 |
                    //2 -----------                |

                    //1-2
                    if (rndm > 0)
                    {
                        // Left edge, lower part, traced upward. The wedge leaves one fifth above
                        // the bottom and returns two fifths above it. The rounded variant draws
                        // three corners and the bottom edge before the wedge.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + (calloutRect.Width - rndm * 2), calloutRect.Y));
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                        //3-4
                        gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                        //bottom-left-roundness (between 3 and 4)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);
                    }
                    else
                    {
                        // The square variant draws the top, right and bottom edges, then climbs
                        // one fifth up the left side to the wedge's start.
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y), new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                        //3-4
                        gp.AddLine(new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height - dia));
                    }

                    //4-6    
                    gp.AddLine(new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height - dia), Pc);

                    // The rounded variant adds no explicit return line from the tip. The next
                    // segment starts two fifths above the bottom, and the automatic join from the
                    // tip draws that side of the wedge.
                    if (rndm > 0)
                    {
                        //6-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - dia * 2, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //6-3            
                        gp.AddLine(Pc, new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height - dia * 2));
                    }

                    gp.CloseFigure();
                }
                else if (o == 0)
                {
                    //1 ------------------------№   
                    //^                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |
                    //|                           |     
                    //|                           |     
                    //|                           |     
                    //|                           |
                    //|                           |
                    //№ 2-------6                   |
                    //| \                          |
                    //|  3
                    //|   \                        |
                    //|    \                       |
                    //|     \                      |
                    //4-\----------------\ -------5

                    //1-2
                    if (rndm > 0)
                    {
                        // Left edge, upper part. The wedge leaves three fifths above the bottom
                        // and returns four fifths above it, which is one fifth below the top.
                        gp.AddLine(new PointF(calloutRect.X + rndm, calloutRect.Y), new PointF(calloutRect.X + (calloutRect.Width - rndm * 2), calloutRect.Y));
                        //upper-roundness (between 2 and 1)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y, rndm * 2, rndm * 2, 270, 90);
                        //bottom-roundness (between 1 and 4)
                        gp.AddArc(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 0, 90);
                        //4-5
                        gp.AddLine(calloutRect.X + calloutRect.Width - rndm * 2, calloutRect.Y + calloutRect.Height, calloutRect.X + rndm, calloutRect.Y + calloutRect.Height);
                        //bottom-left-roundness (between 3 and 4)
                        gp.AddArc(calloutRect.X, calloutRect.Y + calloutRect.Height - rndm * 2, rndm * 2, rndm * 2, 90, 90);
                    }
                    else
                    {
                        // The square variant draws the top, right and bottom edges, then climbs
                        // three fifths up the left side to the wedge's start.
                        gp.AddLine(calloutRect.Location, new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y), new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height));
                        gp.AddLine(new PointF(calloutRect.X + calloutRect.Width, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height));
                        //5-3
                        gp.AddLine(new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height), new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height - dia * 3));
                    }

                    //3-6    
                    gp.AddLine(new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height - dia * 3), Pc);

                    // As in case 7, the rounded variant relies on the automatic join from the tip
                    // to draw the wedge's return side before the line continues up the left edge.
                    if (rndm > 0)
                    {
                        //6-3
                        gp.AddLine(calloutRect.X, calloutRect.Y + calloutRect.Height - dia * 4, calloutRect.X, calloutRect.Y + rndm);
                        //left-roundness (between 3 and 2)
                        gp.AddArc(calloutRect.X, calloutRect.Y, rndm * 2, rndm * 2, 180, 90);
                    }
                    else
                    {
                        //6-5            
                        gp.AddLine(Pc, new PointF(calloutRect.X, calloutRect.Y + calloutRect.Height - dia * 4));
                    }
                    gp.CloseFigure();
                }
            }

            //include stroke width to get an accurate rectangle of the path's area...
            Pen p = new Pen(Color.Black, this.StrokeWidth);

            p.LineJoin = this.StrokeLineJoinStyle;

            // Measured after the wedge is added, so a tip far outside the body enlarges
            // calloutBounds, and with it the bitmap, to include the whole wedge and its stroke.
            this.calloutBounds = gp.GetBounds(new System.Drawing.Drawing2D.Matrix(), p);
            p.Dispose();

            return gp;
        }

        #endregion

        #region StateManagement

        /// <summary>
        /// Encodes state as an ArrayList of Pairs holding a key and a value. Most entries are
        /// written only when they differ from the values compared against here; padding, stroke
        /// fill, font, actions and fill are always written. LoadViewState leaves absent entries
        /// untouched, so they keep whatever the loading instance already holds.
        /// </summary>
        internal override object SaveViewState()
        {								
            //Gets your custom Shape state  
            ArrayList sVS = new ArrayList();

            //Add all parent states:
            if (Name != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Name, Name));

            if (X != 0)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.X, X));
            
            if (Y != 0)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Y, Y));
            
            if (Width != 0)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Width, Width));
            
            if (Height != 0)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Height, Height));
            
            if (Text != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Text, Text));
            
            if (TextForeColor != Color.Black)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextForeColor, TextForeColor));
            
            if (TextStrokeColor != Color.Black)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextStrokeColor, TextStrokeColor));
            
            if (TextStrokeWidth != 0)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextStrokeWidth, TextStrokeWidth));
            
            if (TextAlignment != ContentAlignment.MiddleCenter)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextAlignment, TextAlignment));
            
            if (TextQuality != System.Drawing.Text.TextRenderingHint.AntiAlias)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextQuality, TextQuality));

            if (Roundness != 0)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Roundness, Roundness));
            
            if (StrokeDashStyle != DashStyle.Solid)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.StrokeDashStyle, StrokeDashStyle));
            
            if (StrokeLineJoinStyle != LineJoin.Miter)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.StrokeLineJoinStyle, StrokeLineJoinStyle));
            
            if (StrokeWidth != 1)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.StrokeWidth, StrokeWidth));

            // These are written unconditionally as invariant strings, whatever their value, and
            // LoadViewState parses them back into the existing objects.
            sVS.Add(new Pair(ClosedShapeElement.SProperties.TextPadding, TextPadding.ToInvariantString()));
            sVS.Add(new Pair(ClosedShapeElement.SProperties.StrokeFill, StrokeFill.ToInvariantString()));
            sVS.Add(new Pair(ClosedShapeElement.SProperties.Font, Font.ToInvariantString()));

            // Actions contributes its own nested view-state object. LoadViewState passes that
            // object back to Actions.LoadViewState unchanged.
            sVS.Add(new Pair(ClosedShapeElement.SProperties.Actions, Actions.SaveViewState()));

            sVS.Add(new Pair(ClosedShapeElement.SProperties.Fill, Fill.ToInvariantString()));

            if (DataTextField != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.DataTextField, DataTextField));
            if (DataTextFormatString != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.DataTextFormatString, DataTextFormatString));
            if (NullDisplayText != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.NullDisplayText, NullDisplayText));
            // These flags are saved only when false, unlike RightToLeft, which is saved only when
            // true. An absent entry therefore leaves the loading instance's current flag in place.
            if (ConvertEmptyStringToNull == false)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.ConvertEmptyStringToNull, this.ConvertEmptyStringToNull));

            if (StrokeAntialias == false)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.StrokeAntialias, StrokeAntialias));

            //add element's dpi
            if (Dpi != 96)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Dpi, Dpi));

            // Callout-specific entries use PropKey keys. The type is stored by member name, and
            // Enum.Parse on load throws for a name that CalloutType no longer has.
            if (CalloutArrowX != 0)
                sVS.Add(new Pair(PropKey.CalloutArrowX, CalloutArrowX));

            if (CalloutArrowY != 0)
                sVS.Add(new Pair(PropKey.CalloutArrowY, CalloutArrowY));

            if (this.CalloutType != CalloutType.Rectangle)
                sVS.Add(new Pair(PropKey.CalloutType, this.CalloutType.ToString()));

            if (RightToLeft == true)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.RightToLeft, RightToLeft));

            if (Visible == false)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.Visible, Visible));

            if (TextMultiStrokeColors != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextMultiStrokeColors, TextMultiStrokeColors));

            if (TextMultiStrokeWidths != String.Empty)
                sVS.Add(new Pair(ClosedShapeElement.SProperties.TextMultiStrokeWidths, TextMultiStrokeWidths));

            return sVS;
        }

        /// <summary>
        /// Walks the saved list in order and assigns each recognised key to its property. Entries
        /// that are not Pairs are skipped, and keys that match no case are ignored. Values are cast
        /// to the types SaveViewState wrote, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            // Null means nothing was saved, so every property keeps its current value.
            if (savedState == null)
                return;

            // A saved state of any type other than ArrayList becomes null here, and the method
            // then returns without changing anything.
            ArrayList sVS = savedState as ArrayList;
            if (sVS != null)
            {
                Pair p;
                for (int i = 0; i < sVS.Count; i++)
                {
                    p = sVS[i] as Pair;

                    if (p == null)
                        continue;

                    switch ((int)p.First)
                    {
                        case (int)ClosedShapeElement.SProperties.Name:
                            Name = (string)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.X:
                            X = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.Y:
                            Y = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.Width:
                            Width = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.Height:
                            Height = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.Text:
                            Text = (string)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextForeColor:
                            TextForeColor = (Color)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextStrokeColor:
                            TextStrokeColor = (Color)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextStrokeWidth:
                            TextStrokeWidth = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextAlignment:
                            TextAlignment = (ContentAlignment)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextQuality:
                            TextQuality = (System.Drawing.Text.TextRenderingHint)p.Second;
                            break;

                        // Composite values are parsed into the existing padding, font and fill
                        // objects rather than replacing them.
                        case (int)ClosedShapeElement.SProperties.TextPadding:
                            TextPadding.ParseFromString((string)p.Second);
                            break;

                        case (int)ClosedShapeElement.SProperties.Font:
                            Font.LoadFromString((string)p.Second);
                            break;

                        case (int)ClosedShapeElement.SProperties.Actions:
                            Actions.LoadViewState(p.Second);
                            break;

                        case (int)ClosedShapeElement.SProperties.Roundness:
                            Roundness = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.StrokeDashStyle:
                            StrokeDashStyle = (DashStyle)p.Second;
                            break;

                        // Going through the overridden setter means any saved join style becomes
                        // Round again.
                        case (int)ClosedShapeElement.SProperties.StrokeLineJoinStyle:
                            StrokeLineJoinStyle = (LineJoin)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.StrokeWidth:
                            StrokeWidth = (int)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.StrokeFill:
                            StrokeFill.AssignFromString((string)p.Second);
                            break;

                        case (int)ClosedShapeElement.SProperties.Fill:
                            Fill.AssignFromString((string)p.Second);
                            break;

                        case (int)ClosedShapeElement.SProperties.DataTextField:
                            DataTextField = (string)p.Second;
                            break;
                        case (int)ClosedShapeElement.SProperties.DataTextFormatString:
                            DataTextFormatString = (string)p.Second;
                            break;
                        case (int)ClosedShapeElement.SProperties.NullDisplayText:
                            NullDisplayText = (string)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.ConvertEmptyStringToNull:
                            ConvertEmptyStringToNull = (bool)p.Second;
                            break;
                        case (int)ClosedShapeElement.SProperties.StrokeAntialias:
                            StrokeAntialias = (bool)p.Second;
                            break;


                        case (int)ClosedShapeElement.SProperties.Dpi:
                            Dpi = (int)p.Second;
                            break;
                            	
                        case (int)PropKey.CalloutArrowX:
                            CalloutArrowX = (int)p.Second;
                            break;

                        case (int)PropKey.CalloutArrowY:
                            CalloutArrowY = (int)p.Second;
                            break;

                        // Enum.Parse throws for a stored name that is not a CalloutType member,
                        // which stops the loop with the remaining entries unapplied.
                        case (int)PropKey.CalloutType:
                            this.CalloutType = (CalloutType)Enum.Parse(typeof(CalloutType), (string)p.Second);
                            break;

                            
                        case (int)ClosedShapeElement.SProperties.RightToLeft:
                            RightToLeft = (bool)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.Visible:
                            Visible = (bool)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextMultiStrokeColors:
                            TextMultiStrokeColors = (string)p.Second;
                            break;

                        case (int)ClosedShapeElement.SProperties.TextMultiStrokeWidths:
                            TextMultiStrokeWidths = (string)p.Second;
                            break;

                        }
                    }
                }
            }
        
        #endregion

        #region Clone

        //Note: Inherited ever if in a future could vary
        public override Element Clone()
        {
            // The default constructor's 100 by 100 size is overwritten straight away by the copied
            // Width and Height. CopyTo handles the base properties, and each action is added as a
            // clone of this element's action. GetBitmap reads this copy to restore every property
            // it scales.
            CalloutShapeElement e = new CalloutShapeElement();

            e.Name = this.Name;
            e.X = this.X;
            e.Y = this.Y;
            e.Width = this.Width;
            e.Height = this.Height;

            e.CalloutArrowX = this.CalloutArrowX;
            e.CalloutArrowY = this.CalloutArrowY;
            e.CalloutType = this.CalloutType;


            //copy base props
            this.CopyTo(e);

            for (int i = 0; i < this.Actions.Count; i++)
            {
                e.Actions.Add(this.Actions[i].Clone());
            }

            return e;
        }

        #endregion

        #region  Serialize/Deserialize to/from XmlNode

        /// <summary>
        /// Writes every core property as an attribute of a new element created in a local
        /// XmlDocument. The names come from StringTable ids shared with LoadXml, so both methods
        /// must use the same ids. Colours are stored as ARGB integers, enums by name, and composite
        /// values as invariant strings.
        /// </summary>
        internal override System.Xml.XmlElement ToXml () {	
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            System.Xml.XmlElement xCalloutShape = xDoc.CreateElement(StringTable.GetString(-684621226));

            //save Callout properties:
            xCalloutShape.SetAttribute(StringTable.GetString(-684621200), this.Name.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621301), this.X.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621309), this.Y.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621285), this.Width.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621289), this.Height.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621276), this.CalloutArrowX.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621112), this.CalloutArrowY.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621092), this.CalloutType.ToString());
            
            xCalloutShape.SetAttribute(StringTable.GetString(-684621074), this.Font.ToInvariantString());
            // The Boolean TypeConverter writes StrokeAntialias and RightToLeft, and LoadXml reads
            // them back with the same converter. Visible is written with ToString and read with
            // the converter.
            TypeConverter _booleanTypeConverter = TypeDescriptor.GetConverter(typeof(Boolean));
            xCalloutShape.SetAttribute(StringTable.GetString(-684621063), 
                                    _booleanTypeConverter.ConvertToString(this.StrokeAntialias));
            
            xCalloutShape.SetAttribute(StringTable.GetString(-684621169), this.StrokeDashStyle.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621163), this.StrokeFill.ToInvariantString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684621146), this.StrokeLineJoinStyle.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620480), this.StrokeWidth.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620462), this.Text);
            xCalloutShape.SetAttribute(StringTable.GetString(-684620435), this.TextAlignment.ToString());
            // ToArgb packs alpha, red, green and blue into one signed int. LoadXml rebuilds the
            // colour with Color.FromArgb from that number, so only the ARGB value is restored.
            xCalloutShape.SetAttribute(StringTable.GetString(-684620431), this.TextForeColor.ToArgb().ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620539), this.TextPadding.ToInvariantString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620521), this.TextQuality.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620487), this.TextStrokeColor.ToArgb().ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620337), this.TextStrokeWidth.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620331), this.Roundness.ToString());
            xCalloutShape.SetAttribute(StringTable.GetString(-684620315), this.Fill.ToInvariantString());

            // Optional attributes are written only when they differ from their usual value.
            // LoadXml applies them only when present, so documents without them still load.
            if (Dpi != 96)
                xCalloutShape.SetAttribute(StringTable.GetString(-684620304), Dpi.ToString());

            if (RightToLeft == true)
                xCalloutShape.SetAttribute(StringTable.GetString(-684620406), _booleanTypeConverter.ConvertToString(RightToLeft));

            if (Visible == false)
                xCalloutShape.SetAttribute(StringTable.GetString(-684620388), Visible.ToString());

            if (TextMultiStrokeWidths != string.Empty)
                xCalloutShape.SetAttribute(StringTable.GetString(-684620374), TextMultiStrokeWidths);

            if (TextMultiStrokeColors != string.Empty)
                xCalloutShape.SetAttribute(StringTable.GetString(-684620362), TextMultiStrokeColors);
            

            //actions
            if (this.Actions.Count > 0)
            {
                // The actions container is written only when there is at least one action, so
                // LoadXml finds either no children or this one.
                System.Xml.XmlElement xActions = xDoc.CreateElement(StringTable.GetString(-684620718));
                IXmlHolder ae = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    ae = this.Actions[i];
                    // ImportNode with deep set copies each action's node and its subtree into
                    // xDoc, so the copy can be appended to this element.
                    xActions.AppendChild(xDoc.ImportNode(ae.GetXml(), true));
                }

                xCalloutShape.AppendChild ( xActions );
            }

            return xCalloutShape;
        }

        /// <summary>
        /// Reads an element produced by ToXml back into this instance. Required attributes are read
        /// without checks, so a missing one fails on .Value, and a malformed number or enum name
        /// makes Parse throw. Each exception is rethrown to the caller. Optional attributes are
        /// applied only when present.
        /// </summary>
        internal override void LoadXml (System.Xml.XmlNode CalloutElement) {
            try
            {
                // An element with any other name is rejected with an exception whose message comes
                // from StringTable.
                if (CalloutElement.Name == StringTable.GetString(-684621226))
                {
                    //get Callout properties:
                    // and set to new Callout instance:	
                    this.Name = CalloutElement.Attributes[StringTable.GetString(-684621200)].Value;
                    this.X = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684621301)].Value);
                    this.Y = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684621309)].Value);
                    this.Height = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684621289)].Value);
                    this.Width = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684621285)].Value);
                    this.CalloutArrowX = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684621276)].Value);
                    this.CalloutArrowY = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684621112)].Value);
                    this.CalloutType = (CalloutType)Enum.Parse(typeof(CalloutType), CalloutElement.Attributes[StringTable.GetString(-684621092)].Value);
                    
                    this.Font.LoadFromString(CalloutElement.Attributes[StringTable.GetString(-684621074)].Value);

                    //we use this step because StrokeAntialias is a new attribute of the xml. 
                    //Instead of using try/catch it's better to check it's existence first before setting it's value.
                    TypeConverter _booleanTypeConverter = TypeDescriptor.GetConverter(typeof(Boolean));
                    if (CalloutElement.Attributes[StringTable.GetString(-684621063)] != null)
                        this.StrokeAntialias = (bool)_booleanTypeConverter.ConvertFromString(CalloutElement.Attributes[StringTable.GetString(-684621063)].Value);

                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), CalloutElement.Attributes[StringTable.GetString(-684621169)].Value);
                    this.StrokeFill.AssignFromString(CalloutElement.Attributes[StringTable.GetString(-684621163)].Value);
                    // Going through the overridden setter means the stored join style becomes
                    // Round regardless of the attribute's value.
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), CalloutElement.Attributes[StringTable.GetString(-684621146)].Value);
                    this.StrokeWidth = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684620480)].Value);
                    this.Text = CalloutElement.Attributes[StringTable.GetString(-684620462)].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), CalloutElement.Attributes[StringTable.GetString(-684620435)].Value);
                    // Parses the signed ARGB integer written by ToXml back into a Color.
                    this.TextForeColor = Color.FromArgb(Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684620431)].Value));
                    this.TextPadding.ParseFromString(CalloutElement.Attributes[StringTable.GetString(-684620539)].Value);
                    this.TextQuality = (System.Drawing.Text.TextRenderingHint)Enum.Parse(typeof(System.Drawing.Text.TextRenderingHint), CalloutElement.Attributes[StringTable.GetString(-684620521)].Value);
                    this.TextStrokeColor = Color.FromArgb(Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684620487)].Value));
                    this.TextStrokeWidth = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684620337)].Value);
                    this.Roundness = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684620331)].Value);
                    this.Fill.AssignFromString(CalloutElement.Attributes[StringTable.GetString(-684620315)].Value);

                    //we use this step because Dpi is a new attribute of the xml. 
                    //Instead of using try/catch it's better to check it's existence first before setting it's value.
                    if (CalloutElement.Attributes[StringTable.GetString(-684620304)] != null)
                        Dpi = Int32.Parse(CalloutElement.Attributes[StringTable.GetString(-684620304)].Value);
                    if (CalloutElement.Attributes[StringTable.GetString(-684620406)] != null)
                        RightToLeft = (bool)_booleanTypeConverter.ConvertFromString(CalloutElement.Attributes[StringTable.GetString(-684620406)].Value);

                    if (CalloutElement.Attributes[StringTable.GetString(-684620388)] != null)
                        Visible = (bool)_booleanTypeConverter.ConvertFromString(CalloutElement.Attributes[StringTable.GetString(-684620388)].Value);

                    if (CalloutElement.Attributes[StringTable.GetString(-684620362)] != null)
                        TextMultiStrokeColors = CalloutElement.Attributes[StringTable.GetString(-684620362)].Value;

                    if (CalloutElement.Attributes[StringTable.GetString(-684620374)] != null)
                        TextMultiStrokeWidths = CalloutElement.Attributes[StringTable.GetString(-684620374)].Value;


                    //GetActions
                    if (CalloutElement.HasChildNodes)
                    {
                        // Only the first child node is examined as the actions container. Loaded
                        // actions are added to the current Actions collection, which is not
                        // cleared first, so loading twice adds them twice.
                        System.Xml.XmlNode xActions = CalloutElement.ChildNodes[0];
                        if (xActions.Name == StringTable.GetString(-684620718))
                        {
                            System.Xml.XmlNode xActionNode = null;

                            Action actionEl = null;
                            for (int i = 0; i < xActions.ChildNodes.Count; i++)
                            {
                                xActionNode = xActions.ChildNodes[i];
                                // When CreateByName returns null for a node name, that node is
                                // skipped and the remaining action nodes are still read.
                                actionEl = Action.CreateByName(xActionNode.Name);

                                if (actionEl != null)
                                {
                                    ((IXmlHolder)actionEl).SetXml(xActionNode);
                                    this.Actions.Add(actionEl);
                                }
                            }
                        }
                    }
                }
                else
                    throw new Exception(StringTable.GetString(-684620704));
            }
            catch (Exception ex)
            {
                // Every failure, including the name-mismatch exception above, reaches the caller
                // through this rethrow, with no partial rollback of the properties already
                // assigned.
                throw ex;
            }
        }

        #endregion
    }
}
