/*
 * Renders a curve built from a string of point pairs into a transparent bitmap cropped to the
 * curve's bounds. It can optionally close and fill the curve, stroke it, and lay padded text over
 * it. GetBitmap converts size, stroke and padding measurements to the element's Dpi on the live
 * object, draws, and then copies the original values back from a clone taken before the
 * conversion. The same settings persist in two ways: as a list of key/value pairs for ASP.NET view
 * state, keyed by the private eIndex constants, and as an XML element. Each load method reads what
 * its save counterpart writes. mPathF keeps the bounds from the most recent render.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.UI;
using ImageDraw = Neodynamic.WebControls.ImageDraw;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents a custom path shape element.
    /// </summary>
    public class PathShapeElement : ClosedShapeElement, IBitmapRenderer, IStateManager
    {
        /// <summary>
        /// Raw point-pair text. It is parsed by GeometryHelper.ParsePoints only at render time, so
        /// a malformed value is stored without complaint and only makes GetBitmap return null.
        /// </summary>
        private string mPathPoints;
        /// <summary>
        /// When true and there are more than two points, the curve is joined back to its first
        /// point and filled. Otherwise it is drawn open and never filled.
        /// </summary>
        private bool mClosedPath;
        /// <summary>
        /// Bounds of the last rendered path, widened for the pen when there is a stroke, in
        /// Dpi-scaled pixels. It stays Empty until GetBitmap reaches the bounds step.
        /// </summary>
        internal RectangleF mPathF;

        /// <summary>
        /// PathShapeElement constructor.  
        /// </summary>
        public PathShapeElement()
            :
            this(string.Empty)
        { }

        /// <summary>
        /// PathShapeElement constructor where specified is the path points.
        /// </summary>
        /// <param name="pathPoints">String capturing pairs of point descriptig the path.</param>
        public PathShapeElement(string pathPoints)
            :
            base()
        {
            this.mPathPoints = string.Empty;
            this.mPathF = RectangleF.Empty;
            this.mPathPoints = pathPoints;
        }

        #region Properties

        /// <summary>
        /// Gets or sets a string containing pairs of point describing the path.
        /// </summary>
        [DefaultValue("")]
        [Category("Layout")]
        [ImageDrawProperty]
        [Description("Gets or sets a string containing pairs of point describing the path.")]
        public string PathPoints
        {
            get
            {
                return mPathPoints;
            }
            set
            {
                mPathPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the path must be closed. The start and end points are connected using a line.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets whether the path must be closed.")]
        [ImageDrawProperty]
        [DefaultValue(false)]
        public bool ClosedPath
        {
            get
            {
                return mClosedPath;
            }
            set
            {
                mClosedPath = value;
            }
        }

        #endregion

        #region IBitmapRenderer Members

        /// <summary>
        /// The returned bitmap is sized to the rounded path bounds, and the path is shifted so
        /// those bounds start at the bitmap's origin. Any exception inside the outer try yields
        /// null rather than reaching the caller. On success, ownership of the new Bitmap passes to
        /// the caller.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            try
            {
                // Null or empty point text means there is nothing to draw. Returning before the
                // Dpi block leaves every property untouched.
                if (string.IsNullOrEmpty(this.PathPoints))
                    return null;

                // Snapshot of the unconverted settings. It is only filled when Dpi differs from
                // 96, and is used near the end to copy the original values back.
                PathShapeElement cp = null;

                // 96 is treated as the base resolution, where every measurement is used as is. At
                // any other Dpi the measurements below are converted in place on this instance, so
                // the drawing code can read them directly.
                if (this.Dpi != 96)
                {
                    // Taken before any conversion, so it holds the values that are copied back
                    // after drawing.
                    cp = this.Clone() as PathShapeElement;

                    // Stroke width and the four paddings are converted with DpiToPixels. The path
                    // points are converted separately further down, directly by Dpi/96.
                    this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
                    this.TextPadding.Bottom = ImageLoader.DpiToPixels(this.TextPadding.Bottom, this.Dpi);
                    this.TextPadding.Left = ImageLoader.DpiToPixels(this.TextPadding.Left, this.Dpi);
                    this.TextPadding.Right = ImageLoader.DpiToPixels(this.TextPadding.Right, this.Dpi);
                    this.TextPadding.Top = ImageLoader.DpiToPixels(this.TextPadding.Top, this.Dpi);
                    this.TextStrokeWidth = ImageLoader.DpiToPixels(this.TextStrokeWidth, this.Dpi);
                    // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                    if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
                        this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);
                    // Width and Height are converted along with the other measurements, though the
                    // bitmap size below comes from the path bounds.
                    this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
                    this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);
                    this.Roundness = ImageLoader.DpiToPixels(this.Roundness, this.Dpi);
                    // The comma-separated stroke widths are converted as a list by
                    // MultiplyCsvInts, alongside TextStrokeWidth above.
                    this.TextMultiStrokeWidths = ImageLoader.MultiplyCsvInts(this.TextMultiStrokeWidths, this.Dpi);
                }

                // Roundness is an int percentage turned into the curve tension. The float cast
                // happens before the division, so Roundness 50 gives 0.5f instead of the integer
                // result 0. When Dpi is not 96, this uses the value already converted above.
                float roundness = (float)Roundness / 100;
                Point[] pathPoints = null;

                try
                {
                    // Any exception from parsing is swallowed here and reported as a null bitmap,
                    // the same outcome as a drawing failure further down.
                    pathPoints = GeometryHelper.ParsePoints(this.PathPoints);
                }
                catch
                {
                    return null; //wrong format... just return null
                }
                
                // Stays Empty while the stroke brush is created. The real bounds depend on the pen
                // and can only be measured once the pen exists.
                Rectangle d = Rectangle.Empty;
                
                //create gp
                GraphicsPath gp = new GraphicsPath();

                try
                {
                    //convert points according to dpi...
                    for (int k = 0; k < pathPoints.Length; k++)
                    {
                        // Coordinates are scaled by Dpi/96 in integer arithmetic, multiplying
                        // first. At Dpi 192 a point at (50, 30) becomes (100, 60). At Dpi 150, X =
                        // 5 gives 750 / 96 = 7, truncated.
                        pathPoints[k].X = pathPoints[k].X * this.Dpi / 96;
                        pathPoints[k].Y = pathPoints[k].Y * this.Dpi / 96;
                    }

                    // A closed curve needs at least three points. With two or fewer, the path
                    // becomes an open curve even when ClosedPath is set.
                    if (this.ClosedPath && pathPoints.Length > 2)
                    {
                        gp.AddClosedCurve(pathPoints, (float)roundness);
                    }
                    else
                    {
                        // The open curve passes through every parsed point, using the same tension
                        // as the closed case.
                        gp.AddCurve(pathPoints, (float)roundness);
                    }

                    Pen p = null;
                    Brush pf = null;

                    // With StrokeWidth 0 or less no pen is created, so the outline is skipped and
                    // the bounds below cover only the bare curve.
                    if (this.StrokeWidth > 0)
                    {
                        // The stroke fill may produce a brush. When it returns null, the pen uses
                        // the fill's BackgroundColor as a solid color instead.
                        pf = this.StrokeFill.CreateBrush(d);
                        if (pf != null) 
                            p = new Pen(pf, (float)this.StrokeWidth);
                        else
                            p = new Pen(this.StrokeFill.BackgroundColor, (float)this.StrokeWidth);
                         
                        //always... just round
                        p.StartCap = LineCap.Round;
                        // Both ends of an open curve get round caps whatever the other stroke
                        // settings are.
                        p.EndCap = LineCap.Round;

                        p.LineJoin = this.StrokeLineJoinStyle;
                        p.DashStyle = this.StrokeDashStyle;
                    }
                    // Passing the pen lets GDI+ widen the bounds to include the stroke, so a thick
                    // outline fits inside the bitmap. With no pen these are the bounds of the
                    // curve alone.
                    mPathF = gp.GetBounds(null, p);
                    
                    // Rectangle.Round rounds each coordinate and size to the nearest integer. This
                    // rectangle sizes the bitmap, the fill brush and the text area.
                    d = Rectangle.Round(mPathF);

                    Brush bs = null;

                    if (this.ClosedPath && pathPoints.Length > 2)
                    {
                        // Only closed paths are filled. The brush is built from the rounded
                        // bounds, the path's point array and the same tension used for the curve.
                        bs = this.Fill.CreateBrush(d, gp.PathPoints, roundness, false);
                    }

                    Rectangle tr;
                    tr = new Rectangle();

                    tr.X = this.TextPadding.Left;
                    tr.Y = this.TextPadding.Top;
                    // The text area starts at the padding offset inside the bitmap and shrinks by
                    // the padding on both sides. For example, bounds 200 wide with Left 10 and
                    // Right 15 give a text width of 175.
                    tr.Width = d.Width - (this.TextPadding.Left + this.TextPadding.Right);
                    tr.Height = d.Height - (this.TextPadding.Top + this.TextPadding.Bottom);


                    Bitmap b;
                    Graphics g;

                    // The Bitmap constructor throws for a zero width or height, such as a path
                    // whose bounds round to nothing. The outer handler catches that exception and
                    // the method returns null.
                    b = new Bitmap(d.Width, d.Height);
                    // Stamps the Dpi on the image, matching the resolution the pixel measurements
                    // were converted for.
                    b.SetResolution(this.Dpi, this.Dpi);

                    g = Graphics.FromImage(b);

                    try
                    {
                        // Starts fully transparent so only the path and the text are visible in
                        // the result.
                        g.Clear(Color.Transparent);

                        // This smoothing setting affects the path fill and outline. Text quality
                        // is passed separately through TextQuality on the TextElement.
                        if (StrokeAntialias)
                            g.SmoothingMode = SmoothingMode.HighQuality;
                    
                        //first I translate back the path to its original location.
                        g.TranslateTransform(-mPathF.X , -mPathF.Y );

                        // Fill is drawn before the outline so the stroke sits on top of the filled
                        // interior.
                        if (bs != null)
                        {
                            g.FillPath(bs, gp);
                        }

                        // The outline is drawn in the same shifted coordinates as the fill.
                        if (p != null)
                            g.DrawPath(p, gp);

                        //rollback the changes made to the graphics object...
                        g.ResetTransform();

                        // The text rectangle is in plain bitmap coordinates, which is why the
                        // transform must already be reset here. Otherwise the text would be
                        // shifted by the path origin.
                        if (this.Text != null && this.Text.Length > 0)
                        {
                            TextElement te = new TextElement();

                            // Loads the element's font settings into the TextElement's own font
                            // through its invariant text form.
                            te.Font.LoadFromString(this.Font.ToInvariantString());
                        
                            te.AutoSize = false;
                            te.Multiline = true;
                            te.ForeColor = this.TextForeColor;                        
                            // Height and Width come from the padded text area, which is in
                            // converted pixels when Dpi is not 96.
                            te.Height = tr.Height;
                            te.StrokeColor = this.TextStrokeColor;
                            te.StrokeWidth = this.TextStrokeWidth;
                            te.Text = this.Text;
                            te.TextAlignment = this.TextAlignment;
                            te.TextQuality = this.TextQuality;
                            te.Width = tr.Width;                        
                            te.ConvertEmptyStringToNull = ConvertEmptyStringToNull;
                            te.NullDisplayText = this.NullDisplayText;
                            te.RightToLeft = this.RightToLeft;
                            te.MultiStrokeColors = TextMultiStrokeColors;
                            te.MultiStrokeWidths = TextMultiStrokeWidths;                        
                        
                            // Drawn at the top-left of the padded area on the same Graphics, after
                            // the path, so the text appears over the fill and outline.
                            te.DrawText(g, (float)tr.X, (float)tr.Y);
                        }
                        //end draw the text
                    }
                    finally
                    {
                        g.Dispose();
                    }

                    //remove/dispose the gdi+ object

                    if (p != null)
                        p.Dispose();

                    if (pf != null)
                        pf.Dispose();

                    if (bs != null)
                        bs.Dispose();

                    // Restores the measurements that were scaled above.
                    if (this.Dpi != 96 && cp != null)
                    {
                        // Copies each pre-conversion value back from the clone, so the next render
                        // starts from the unconverted settings instead of converting them again.
                        // Font size is copied back here even when it was not scaled above.
                        this.Font.Size = cp.Font.Size;
                        this.StrokeWidth = cp.StrokeWidth;
                        this.TextPadding.Bottom = cp.TextPadding.Bottom;
                        this.TextPadding.Left = cp.TextPadding.Left;
                        this.TextPadding.Right = cp.TextPadding.Right;
                        this.TextPadding.Top = cp.TextPadding.Top;
                        this.TextStrokeWidth = cp.TextStrokeWidth;
                        this.Height = cp.Height;
                        this.Width = cp.Width;
                        this.Roundness = cp.Roundness;
                        this.TextMultiStrokeWidths = cp.TextMultiStrokeWidths;
                    }

                    // The bitmap goes to the caller, while gp is still disposed by the finally
                    // below.
                    return b;
                }
                finally
                {
                    gp.Dispose();
                }
            }
            catch
            {
                //If there was a problem, just return null bitmap image
            }

            // Reached only after an exception was caught above.
            return null;
        }
        #endregion

        #region methods and properties to make this control compatible with ASP.NET designer

        /// <summary>
        /// View-state keys: each persisted property is stored as a Pair whose first item is one of
        /// these constants. The values only need to be distinct from each other and unchanged
        /// between save and load. Their sign and size carry no meaning in this code. Changing one
        /// makes previously saved state load into the wrong property or be skipped.
        /// </summary>
        private static class eIndex
        {
            /// <summary>
            /// Zero is never written by SaveViewState, and LoadViewState skips pairs that carry it.
            /// </summary>
            public const int IndexNone = 0;
            public const int IndexName = -2;
            public const int IndexX = 1;
            public const int IndexY = 2;
            public const int IndexWidth = -3;
            public const int IndexHeight = -4;
            public const int IndexText = 3;
            public const int IndexTextForeColor = 4;
            public const int IndexTextStrokeColor = 5;
            public const int IndexTextStrokeWidth = 6;
            public const int IndexFont = 7;
            public const int IndexTextAlignment = 8;
            public const int IndexTextQuality = 9;
            public const int IndexTextPadding = 10;
            public const int IndexStrokeDashStyle = 11;
            public const int IndexStrokeFill = 12;
            public const int IndexStrokeWidth = 13;
            public const int IndexStrokeLineJoinStyle = 14;
            public const int IndexRoundness = 15;
            public const int IndexDataTextField = 16;
            public const int IndexDataTextFormatString = 17;
            public const int IndexNullDisplayText = 18;
            public const int IndexConvertEmptyStringToNull = 19;
            public const int IndexFill = 20;
            public const int IndexPathPoints = 21;
            public const int IndexClosedPath = 22;
            public const int IndexActions = -1;
            public const int IndexDpi = -5;
            public const int IndexVisible = -6;
            public const int IndexStrokeAntialias = -100;
            public const int IndexRightToLeft = -101;
            public const int IndexTextMultiStrokeColors = -102;
            public const int IndexTextMultiStrokeWidths = -103;
        }

        /// <summary>
        /// Method used to support ASP.NET designer.
        /// For internal use only...
        /// </summary>
        internal override object SaveViewState()
        {
            // Builds an ArrayList of (key, value) Pairs, recording most properties only when they
            // differ from their defaults, so a fresh element saves little. Those compared defaults
            // must match what a new instance starts with, because LoadViewState leaves any
            // property without a pair unchanged.
            ArrayList vState = new ArrayList();

            // Each comparison value below is the default being tested: empty Name, zero position
            // and size, black text colors, MiddleCenter alignment, AntiAlias text, Solid dashes,
            // Miter joins and StrokeWidth 1.
            if (this.Name != string.Empty) vState.Add(new Pair(eIndex.IndexName, this.Name));
            if (this.X != 0) vState.Add(new Pair(eIndex.IndexX, this.X));
            if (this.Y != 0) vState.Add(new Pair(eIndex.IndexY, this.Y));
            if (this.Width != 0) vState.Add(new Pair(eIndex.IndexWidth, this.Width));
            if (this.Height != 0) vState.Add(new Pair(eIndex.IndexHeight, this.Height));
            if (this.Text != string.Empty) vState.Add(new Pair(eIndex.IndexText, this.Text));
            if (this.TextForeColor != Color.Black) vState.Add(new Pair(eIndex.IndexTextForeColor, this.TextForeColor));
            if (this.TextStrokeColor != Color.Black) vState.Add(new Pair(eIndex.IndexTextStrokeColor, this.TextStrokeColor));
            if (this.TextStrokeWidth != 0) vState.Add(new Pair(eIndex.IndexTextStrokeWidth, this.TextStrokeWidth));
            if (this.TextAlignment != ContentAlignment.MiddleCenter) vState.Add(new Pair(eIndex.IndexTextAlignment, this.TextAlignment));
            if (this.TextQuality != System.Drawing.Text.TextRenderingHint.AntiAlias) vState.Add(new Pair(eIndex.IndexTextQuality, this.TextQuality));
            if (this.Roundness != 0) vState.Add(new Pair(eIndex.IndexRoundness, this.Roundness));
            if (this.StrokeDashStyle != DashStyle.Solid) vState.Add(new Pair(eIndex.IndexStrokeDashStyle, this.StrokeDashStyle));
            if (this.StrokeLineJoinStyle != LineJoin.Miter) vState.Add(new Pair(eIndex.IndexStrokeLineJoinStyle, this.StrokeLineJoinStyle));
            if (this.StrokeWidth != 1) vState.Add(new Pair(eIndex.IndexStrokeWidth, this.StrokeWidth));

            // These five are written every time: padding, stroke fill, font and fill as invariant
            // strings, and actions as their own nested view state.
            vState.Add(new Pair(eIndex.IndexTextPadding, this.TextPadding.ToInvariantString()));
            vState.Add(new Pair(eIndex.IndexStrokeFill, this.StrokeFill.ToInvariantString()));
            vState.Add(new Pair(eIndex.IndexFont, this.Font.ToInvariantString()));
            vState.Add(new Pair(eIndex.IndexActions, this.Actions.SaveViewState()));
            vState.Add(new Pair(eIndex.IndexFill, this.Fill.ToInvariantString()));
            // Path settings follow the default rule too, so empty point text and an open path are
            // left out.
            if (this.PathPoints != string.Empty) vState.Add(new Pair(eIndex.IndexPathPoints, this.PathPoints));
            if (this.ClosedPath) vState.Add(new Pair(eIndex.IndexClosedPath, this.ClosedPath));

            if (this.DataTextField != string.Empty) vState.Add(new Pair(eIndex.IndexDataTextField, this.DataTextField));
            if (this.DataTextFormatString != string.Empty) vState.Add(new Pair(eIndex.IndexDataTextFormatString, this.DataTextFormatString));
            if (this.NullDisplayText != string.Empty) vState.Add(new Pair(eIndex.IndexNullDisplayText, this.NullDisplayText));
            // Flags that default to true are saved only when false, and RightToLeft only when
            // true. Dpi is saved only when it is not 96.
            if (this.ConvertEmptyStringToNull != true) vState.Add(new Pair(eIndex.IndexConvertEmptyStringToNull, this.ConvertEmptyStringToNull));
            if (this.StrokeAntialias != true) vState.Add(new Pair(eIndex.IndexStrokeAntialias, this.StrokeAntialias));
            if (this.Dpi != 96) vState.Add(new Pair(eIndex.IndexDpi, this.Dpi));
            if (this.RightToLeft) vState.Add(new Pair(eIndex.IndexRightToLeft, this.RightToLeft));
            if (!this.Visible) vState.Add(new Pair(eIndex.IndexVisible, this.Visible));
            if (this.TextMultiStrokeColors != string.Empty) vState.Add(new Pair(eIndex.IndexTextMultiStrokeColors, this.TextMultiStrokeColors));
            if (this.TextMultiStrokeWidths != string.Empty) vState.Add(new Pair(eIndex.IndexTextMultiStrokeWidths, this.TextMultiStrokeWidths));
            
            // The list order has no meaning to LoadViewState, which applies each pair by its key.
            return vState;
        }

        /// <summary>
        /// Method used to support ASP.NET designer.
        /// For internal use only...
        /// </summary>
        internal override void LoadViewState(object vState)
        {
            // Anything other than a non-null ArrayList is ignored without error, and items in it
            // that are not Pairs are skipped.
            if (vState != null)
            {
                ArrayList iState = vState as ArrayList;
                if (iState != null)
                {
                    for (int i = 0; i < iState.Count; i++)
                    {
                        Pair vPair = iState[i] as Pair;
                        if (vPair != null)
                        {
                            // Each key selects one property. Values are unboxed with direct casts,
                            // so a value of the wrong type throws InvalidCastException. If a key
                            // appears twice, the later pair wins.
                            switch ((int)vPair.First)
                            {
                                case eIndex.IndexNone:
                                    continue;
                                case eIndex.IndexName:
                                    this.Name = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexX:
                                    this.X = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexY:
                                    this.Y = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexWidth:
                                    this.Width = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexHeight:
                                    this.Height = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexText:
                                    this.Text = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexTextForeColor:
                                    this.TextForeColor = (Color)vPair.Second;
                                    continue;
                                case eIndex.IndexTextStrokeColor:
                                    this.TextStrokeColor = (Color)vPair.Second;
                                    continue;
                                case eIndex.IndexTextStrokeWidth:
                                    this.TextStrokeWidth = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexTextAlignment:
                                    this.TextAlignment = (ContentAlignment)vPair.Second;
                                    continue;
                                case eIndex.IndexTextQuality:
                                    this.TextQuality = (System.Drawing.Text.TextRenderingHint)vPair.Second;
                                    continue;
                                // Padding, font, fills and actions are updated through their own
                                // parse or load methods on the existing objects rather than being
                                // replaced.
                                case eIndex.IndexTextPadding:
                                    this.TextPadding.ParseFromString((string)vPair.Second);
                                    continue;
                                case eIndex.IndexFont:
                                    this.Font.LoadFromString((string)vPair.Second);
                                    continue;
                                case eIndex.IndexActions:
                                    Actions.LoadViewState(vPair.Second);
                                    continue;
                                case eIndex.IndexRoundness:
                                    this.Roundness = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexStrokeDashStyle:
                                    this.StrokeDashStyle = (DashStyle)vPair.Second;
                                    continue;
                                case eIndex.IndexStrokeLineJoinStyle:
                                    this.StrokeLineJoinStyle = (LineJoin)vPair.Second;
                                    continue;
                                case eIndex.IndexStrokeWidth:
                                    this.StrokeWidth = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexStrokeFill:
                                    this.StrokeFill.AssignFromString((string)vPair.Second);
                                    continue;
                                case eIndex.IndexFill:
                                    this.Fill.AssignFromString((string)vPair.Second);
                                    continue;
                                case eIndex.IndexPathPoints:
                                    this.PathPoints = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexClosedPath:
                                    this.ClosedPath = (bool)vPair.Second;
                                    continue;
                                case eIndex.IndexDataTextField:
                                    this.DataTextField = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexDataTextFormatString:
                                    this.DataTextFormatString = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexNullDisplayText:
                                    this.NullDisplayText = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexConvertEmptyStringToNull:
                                    this.ConvertEmptyStringToNull = (bool)vPair.Second;
                                    continue;
                                case eIndex.IndexStrokeAntialias:
                                    this.StrokeAntialias = (bool)vPair.Second;
                                    continue;
                                case eIndex.IndexDpi:
                                    this.Dpi = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexRightToLeft:
                                    this.RightToLeft = (bool)vPair.Second;
                                    continue;
                                case eIndex.IndexVisible:
                                    this.Visible = (bool)vPair.Second;
                                    continue;
                                case eIndex.IndexTextMultiStrokeColors:
                                    this.TextMultiStrokeColors = (string)vPair.Second;
                                    continue;
                                case eIndex.IndexTextMultiStrokeWidths:
                                    this.TextMultiStrokeWidths = (string)vPair.Second;
                                    continue;
                                // Unknown keys are skipped, so state carrying extra entries still
                                // loads.
                                default:
                                    continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to clone this object. It returns an exact copy of an instance of PathShapeElement.
        /// </summary>        
        /// <returns>PathShapeElement object.</returns>
        public override Neodynamic.WebControls.ImageDraw.Element Clone()
        {
            // Copies position, size and the path settings directly and leaves the remaining shared
            // properties to CopyTo. It then clones each action, so the copy's action list holds no
            // Action instances shared with this one.
            PathShapeElement c = new PathShapeElement();
            c.Name = this.Name;
            c.X = this.X;
            c.Y = this.Y;
            c.Width = this.Width;
            c.Height = this.Height;

            c.PathPoints = this.PathPoints;
            c.ClosedPath = this.ClosedPath;
            
            this.CopyTo(c);

            Action a;
            for (int i = 0; i < this.Actions.Count; i++)
            {
                a = this.Actions[i].Clone();
                c.Actions.Add(a);
            }

            return c;
        }

        /// <summary>
        /// Method that creates the xml tag representing a PathShapeElement object.
        /// </summary>
        internal override System.Xml.XmlElement ToXml()
        {
            System.Xml.XmlElement xmlE;
            // Each call creates its own XmlDocument. Callers that insert the element into another
            // document must import it, as this method does below with each action's XML.
            System.Xml.XmlDocument mXml = new System.Xml.XmlDocument();

            // Element and attribute names are looked up from StringTable by numeric key. LoadXml
            // uses the same keys, which is what makes the round trip work.
            xmlE = mXml.CreateElement(StringTable.GetString(-684617369));

            xmlE.SetAttribute(StringTable.GetString(-684621200),
                this.Name.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621301),
                this.X.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621309),
                this.Y.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621285),
                this.Width.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621289),
                this.Height.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621074),
                this.Font.ToString());

            //need it to generate en-US and regardless of current culture
            TypeConverter cvt = TypeDescriptor.GetConverter(typeof(bool));
            xmlE.SetAttribute(StringTable.GetString(-684621063),
                cvt.ConvertToString(this.StrokeAntialias));

            xmlE.SetAttribute(StringTable.GetString(-684621169),
                this.StrokeDashStyle.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621163),
                this.StrokeFill.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621146),
                this.StrokeLineJoinStyle.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684620480),
                this.StrokeWidth.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684620462),
                this.Text);

            xmlE.SetAttribute(StringTable.GetString(-684620435),
                this.TextAlignment.ToString());
            // Colors are stored as their signed 32-bit ARGB integer, which LoadXml turns back with
            // Color.FromArgb. Named colors therefore come back as plain ARGB values.
            xmlE.SetAttribute(StringTable.GetString(-684620431),
                this.TextForeColor.ToArgb().ToString());
            xmlE.SetAttribute(StringTable.GetString(-684620539),
                this.TextPadding.ToInvariantString());
            xmlE.SetAttribute(StringTable.GetString(-684620521),
                this.TextQuality.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684620487),
                this.TextStrokeColor.ToArgb().ToString());
            xmlE.SetAttribute(StringTable.GetString(-684620337),
                this.TextStrokeWidth.ToString());

            xmlE.SetAttribute(StringTable.GetString(-684620331),
                this.Roundness.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684620315),
                this.Fill.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684614727),
                this.PathPoints);
            xmlE.SetAttribute(StringTable.GetString(-684608242),
                cvt.ConvertToString(this.ClosedPath));

            //do it only if value is different from default one
            if (this.Dpi != 96)
            {
                // The attributes from here on are written only for non-default values. LoadXml
                // treats each as optional and keeps the current value when one is absent.
                xmlE.SetAttribute(StringTable.GetString(-684620304), this.Dpi.ToString());
            }
            //do it only if value is different from default one
            if (this.RightToLeft != false)
            {
                xmlE.SetAttribute(StringTable.GetString(-684620406), cvt.ConvertToString(this.RightToLeft));
            }
            //do it only if value is different from default one
            if (this.Visible != true)
            {
                xmlE.SetAttribute(StringTable.GetString(-684620388), this.Visible.ToString());
            }
            //do it only if value is different from default one
            if (this.TextMultiStrokeWidths != string.Empty)
            {
                xmlE.SetAttribute(StringTable.GetString(-684620374), this.TextMultiStrokeWidths);
            }
            //do it only if value is different from default one
            if (this.TextMultiStrokeColors != string.Empty)
            {
                xmlE.SetAttribute(StringTable.GetString(-684620362), this.TextMultiStrokeColors);
            }
                        
            // Actions are nested in one child element, written only when there is at least one
            // action. LoadXml looks for this element as the first child.
            if (this.Actions.Count > 0)
            {
                System.Xml.XmlElement xmlEActions = mXml.CreateElement(StringTable.GetString(-684620718));

                Action v = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    v = this.Actions[i];
                    // Each action builds its element in its own XmlDocument, so it is imported
                    // into this one before being appended.
                    xmlEActions.AppendChild(mXml.ImportNode(v.ToXml(), true));
                }

                xmlE.AppendChild(xmlEActions);

            }
            return xmlE;
        }

        /// <summary>
        /// Method that loads data from a xml tag representing a PathShapeElement object.
        /// </summary>
        /// <param name="xmlNode"></param>
        internal override void LoadXml(System.Xml.XmlNode xmlNode)
        {
            try
            {
                // The node must carry the element name that ToXml writes; any other name raises an
                // exception.
                if (xmlNode.Name == StringTable.GetString(-684617369))
                {
                    // These attributes are required. Indexing a missing attribute gives null, so
                    // the .Value access throws, and that exception reaches the caller through the
                    // catch below.
                    this.Name = xmlNode.Attributes[StringTable.GetString(-684621200)].Value;
                    this.X = int.Parse(xmlNode.Attributes[StringTable.GetString(-684621301)].Value);
                    this.Y = int.Parse(xmlNode.Attributes[StringTable.GetString(-684621309)].Value);
                    this.Height = int.Parse(xmlNode.Attributes[StringTable.GetString(-684621289)].Value);
                    this.Width = int.Parse(xmlNode.Attributes[StringTable.GetString(-684621285)].Value);
                    this.Font.LoadFromString(xmlNode.Attributes[StringTable.GetString(-684621074)].Value);

                    System.ComponentModel.TypeConverter cvt = TypeDescriptor.GetConverter(typeof(bool));

                    // StrokeAntialias is read only if present, even though ToXml always writes it.
                    // XML without the attribute keeps the current value.
                    if (xmlNode.Attributes[StringTable.GetString(-684621063)] != null)
                    {
                        this.StrokeAntialias = (bool)cvt.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684621063)].Value);
                    }

                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle),
                        xmlNode.Attributes[StringTable.GetString(-684621169)].Value);
                    this.StrokeFill.AssignFromString(
                        xmlNode.Attributes[StringTable.GetString(-684621163)].Value);
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin),
                        xmlNode.Attributes[StringTable.GetString(-684621146)].Value);
                    this.StrokeWidth = int.Parse(xmlNode.Attributes[StringTable.GetString(-684620480)].Value);
                    this.Text = xmlNode.Attributes[StringTable.GetString(-684620462)].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment),
                        xmlNode.Attributes[StringTable.GetString(-684620435)].Value);
                    // Reverses the ARGB integer encoding from ToXml. int.Parse accepts the
                    // negative numbers that colors with high alpha produce; opaque black, for
                    // example, is -16777216.
                    this.TextForeColor = Color.FromArgb(int.Parse(
                        xmlNode.Attributes[StringTable.GetString(-684620431)].Value));
                    this.TextPadding.ParseFromString(
                        xmlNode.Attributes[StringTable.GetString(-684620539)].Value);
                    this.TextQuality = (System.Drawing.Text.TextRenderingHint)Enum.Parse(typeof(System.Drawing.Text.TextRenderingHint), 
                        xmlNode.Attributes[StringTable.GetString(-684620521)].Value);
                    this.TextStrokeColor = Color.FromArgb(int.Parse(
                        xmlNode.Attributes[StringTable.GetString(-684620487)].Value));
                    this.TextStrokeWidth = int.Parse(
                        xmlNode.Attributes[StringTable.GetString(-684620337)].Value);
                    this.Roundness = int.Parse(xmlNode.Attributes[StringTable.GetString(-684620331)].Value);
                    this.Fill.AssignFromString(
                        xmlNode.Attributes[StringTable.GetString(-684620315)].Value);
                    this.PathPoints = xmlNode.Attributes[StringTable.GetString(-684614727)].Value;
                    // The closed flag is required and is parsed with the same boolean converter
                    // that ToXml used.
                    this.ClosedPath = (bool)cvt.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684608242)].Value);
                    
                    //set its value only if exists...
                    if (xmlNode.Attributes[StringTable.GetString(-684620304)] != null)
                    {
                        // When this attribute is missing, Dpi keeps whatever value it already had;
                        // the same holds for the optional attributes that follow.
                        this.Dpi = int.Parse(xmlNode.Attributes[StringTable.GetString(-684620304)].Value);
                    }
                    
                    //set its value only if exists...
                    if (xmlNode.Attributes[StringTable.GetString(-684620406)] != null)
                    {
                        this.RightToLeft = (bool)cvt.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684620406)].Value);
                    }
                    
                    //set its value only if exists...
                    if (xmlNode.Attributes[StringTable.GetString(-684620388)] != null)
                    {
                        this.Visible = (bool)cvt.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684620388)].Value);
                    }

                    //set its value only if exists...
                    if (xmlNode.Attributes[StringTable.GetString(-684620362)] != null)
                    {
                        this.TextMultiStrokeColors = xmlNode.Attributes[StringTable.GetString(-684620362)].Value;
                    }

                    //set its value only if exists...
                    if (xmlNode.Attributes[StringTable.GetString(-684620374)] != null)
                    {
                        this.TextMultiStrokeWidths = xmlNode.Attributes[StringTable.GetString(-684620374)].Value;
                    }

                    // Only the first child node is checked for the actions container; any other
                    // children are ignored.
                    if (xmlNode.HasChildNodes)
                    {
                        //check for any actions...
                        System.Xml.XmlNode iChild = xmlNode.ChildNodes[0];

                        if (iChild.Name == StringTable.GetString(-684620718))
                        {
                            System.Xml.XmlNode vChild = null;
                            Action nAction = null;
                            for (int i = 0; i < iChild.ChildNodes.Count; i++)
                            {
                                vChild = iChild.ChildNodes[i];
                                // Action.CreateByName maps the child element name to an action
                                // instance. Names it does not recognize yield null and are
                                // skipped.
                                nAction = Action.CreateByName(vChild.Name);
                                if (nAction != null)
                                {
                                    nAction.FromXml(vChild);
                                    // Loaded actions are appended to the existing Actions list,
                                    // which is not cleared first.
                                    this.Actions.Add(nAction);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Rejects a node of the wrong element type.
                    throw new System.Exception(StringTable.GetString(-684608225));
                }
            }
            catch (System.Exception ex)
            {
                // Passes any failure, including parse errors and missing attributes, on to the
                // caller.
                throw ex;
            }
        }

        #endregion
    }

}
