/*
 * A line shape is drawn into a transparent bitmap, its non-default settings are saved to and
 * restored from ASP.NET view state, and it is written to and read from XML. GetBitmap first scales
 * its size-related properties in place when Dpi is not 96. It then works out the line's end point
 * from Orientation and the cap sizes, has LineRenderer draw the line, centers that on a
 * Width×Height canvas, and draws any Text over it through a TextElement. Last, it restores the
 * unscaled values from a Clone snapshot. SaveViewState emits key/value Pairs that LoadViewState
 * applies by key, and ToXml and LoadXml do the same job with attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Xml;
using System.Web.UI;
using System.Collections;

using System.Drawing.Design;

namespace Neodynamic.WebControls.ImageDraw
{
    public partial class LineShapeElement : ShapeElement, IBitmapRenderer, IStateManager
    {

        /// <summary>
        /// The cap widths are set through the fields, which skips the setters' minimum-of-2 check.
        /// They start at 2, the same value that the DefaultValue attributes state and that
        /// SaveViewState leaves out. Roundness starts at 10, but SaveViewState only skips a
        /// Roundness of zero, so this default is always written to view state.
        /// </summary>
        public LineShapeElement()
        {
            this.startLineCapWidth = 2;
            this.endLineCapWidth = 2;

            this.X = 0;
            this.Y = 0;
            this.Width = 100;
            this.Height = 100;

            this.Roundness = 10;
        }

        /// <summary>
        /// Gets or sets the line orientation.
        /// </summary>
        [	
        ImageDrawProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        DefaultValue(typeof(LineOrientation), "Horizontal"),
        Description("Gets or sets the line orientation.")
        ]
        public LineOrientation Orientation
        {
            // The setter accepts any LineOrientation. GetBitmap handles Horizontal, Vertical,
            // DiagonalDown and DiagonalUp. Any other value leaves both end-point coordinates at 0,
            // and GetBitmap then returns null.
            get { return orientation; }
            set
            {
                orientation = value;

            }
        }

        /// <summary>
        /// Gets or sets the cap style used to start a line element.
        /// </summary>
        [	
        ImageDrawProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        DefaultValue(typeof(LineCapStyle), "Flat"),
        Description("Gets or sets the cap style used to start a line element.")
        ]
        public LineCapStyle StartLineCap
        {
            // Passed straight to LineRenderer.RenderLine as the start cap. It is saved to view
            // state only when it is not Flat.
            get { return startLineCap; }
            set
            {
                startLineCap = value;

            }
        }

        /// <summary>
        /// Gets or sets the cap style used to end a line element.
        /// </summary>
        [	
        ImageDrawProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        DefaultValue(typeof(LineCapStyle), "Flat"),
        Description("Gets or sets the cap style used to end a line element.")
        ]
        public LineCapStyle EndLineCap
        {
            // Passed to LineRenderer.RenderLine as the end cap. Like StartLineCap, view state
            // stores it only when it is not Flat.
            get { return endLineCap; }
            set
            {
                endLineCap = value;

            }
        }

        /// <summary>
        /// Gets or sets the width of the cap style used to start a line element.
        /// </summary>
        [	
        ImageDrawProperty,
        Category("Appearance"),
        DefaultValue(2),
        Description("Gets or sets the width of the cap style used to start a line element.")
        ]
        public int StartLineCapWidth
        {
            // This value feeds capSize in GetBitmap, so a larger value shortens the drawn line
            // inside the same Width or Height.
            get { return startLineCapWidth; }
            set
            {
                // Values below 2 are rejected, and this applies to every path that goes through
                // the property: LoadViewState, LoadXml, Clone and the DPI scaling in GetBitmap.
                if (value < 2)
                {
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684605955));
                }

                startLineCapWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the cap style used to end a line element.
        /// </summary>
        [	
        ImageDrawProperty,
        Category("Appearance"),
        DefaultValue(2),
        Description("Gets or sets the width of the cap style used to end a line element.")
        ]
        public int EndLineCapWidth
        {
            // Used with StartLineCapWidth to reserve room for both caps inside the element's box.
            get { return endLineCapWidth; }
            set
            {
                // The same minimum of 2 as StartLineCapWidth. Only the message string passed to
                // the exception differs.
                if (value < 2)
                {
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684606391));
                }

                endLineCapWidth = value;
            }
        }

        /// <summary>
        /// Returns null, not an empty bitmap, in three cases: StrokeWidth, Width or Height is not
        /// positive; the computed end point is (0,0); or any exception is thrown inside the try. On
        /// success the caller receives a new Bitmap of Width×Height pixels and owns it.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            try
            {
                // All three values must be positive. Otherwise the method skips all drawing and
                // falls through to the final return null.
                if (this.StrokeWidth > 0 && this.Width > 0 && this.Height > 0)
                {
                    LineShapeElement clonedShape = null;

                    //scale to the output resolution, keeping a copy of the original values
                    if (this.Dpi != 96)
                    {
                        // The snapshot is taken before any property is scaled, so it holds the
                        // values in 96-DPI units. Between here and the restore blocks, this
                        // element's properties hold pixel values for the target resolution.
                        clonedShape = this.Clone() as LineShapeElement;

                        // Each size-related property is converted with DpiToPixels through its own
                        // setter, so the cap widths still go through the minimum-of-2 check.
                        this.EndLineCapWidth = ImageLoader.DpiToPixels(this.EndLineCapWidth, this.Dpi);
                        this.StartLineCapWidth = ImageLoader.DpiToPixels(this.StartLineCapWidth, this.Dpi);
                        this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
                        this.TextPadding.Bottom = ImageLoader.DpiToPixels(this.TextPadding.Bottom, this.Dpi);
                        this.TextPadding.Left = ImageLoader.DpiToPixels(this.TextPadding.Left, this.Dpi);
                        this.TextPadding.Right = ImageLoader.DpiToPixels(this.TextPadding.Right, this.Dpi);
                        this.TextPadding.Top = ImageLoader.DpiToPixels(this.TextPadding.Top, this.Dpi);
                        this.TextStrokeWidth = ImageLoader.DpiToPixels(this.TextStrokeWidth, this.Dpi);
                        // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
                        if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
                            this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

                        // Width and Height are scaled as well, so the output bitmap created below
                        // has pixel dimensions that match the requested Dpi.
                        this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
                        this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);

                        // Roundness is scaled along with the other sizes, although the line
                        // drawing code here does not read it.
                        this.Roundness = ImageLoader.DpiToPixels(this.Roundness, this.Dpi);
                        // TextMultiStrokeWidths is a comma-separated list of integers. Each of its
                        // entries is scaled by Dpi.
                        this.TextMultiStrokeWidths = ImageLoader.MultiplyCsvInts(this.TextMultiStrokeWidths, this.Dpi);
                    }

                    Bitmap tmpBitmap = null;

                    int newPointY = 0;
                    int newPointX = 0;
                    int capSize;

                    // Each cap reserves capWidth*StrokeWidth/2+1 pixels, using integer arithmetic
                    // evaluated left to right. For example, cap widths of 2 with StrokeWidth 3
                    // give 2*3/2+1 = 4 per cap, so 8 in total. With StrokeWidth 1, each cap takes
                    // 2, so 4 in total.
                    capSize = (this.StartLineCapWidth * this.StrokeWidth / 2 + 1) + (this.EndLineCapWidth * this.StrokeWidth / 2 + 1);

                    // newPointY is passed below as the X of the end Point, and newPointX as its Y.
                    // A horizontal line therefore runs along X. For example, Width 100 with
                    // capSize 8 gives the end point (92,0).
                    if (this.Orientation == LineOrientation.Horizontal)
                    {
                        newPointY = this.Width - capSize;

                        // When the caps need more room than the Width, the length is clamped to 0.
                        // With no vertical component, the method then returns null.
                        if (newPointY < 0)
                            newPointY = 0;

                        newPointX = 0;

                    }
                    else if (this.Orientation == LineOrientation.Vertical)
                    {
                        // A vertical line runs along Y. For example, Height 100 with capSize 8
                        // gives the end point (0,92).
                        newPointX = this.Height - capSize;

                        if (newPointX < 0)
                            newPointX = 0;

                        newPointY = 0;

                    }
                    else if (this.Orientation == LineOrientation.DiagonalDown || this.Orientation == LineOrientation.DiagonalUp)
                    {
                        // A diagonal uses both extents, each reduced by capSize and clamped at 0
                        // on its own. For example, Width 100, Height 50 and capSize 8 give (92,42)
                        // for DiagonalDown.
                        newPointY = this.Width - capSize;

                        if (newPointY < 0)
                            newPointY = 0;

                        newPointX = this.Height - capSize;

                        if (newPointX < 0)
                            newPointX = 0;

                        // DiagonalUp negates the vertical component, so the same example gives
                        // (92,-42). The line rises from its start point.
                        if (this.Orientation == LineOrientation.DiagonalUp)
                            newPointX *= -1;
                    }

                    // A zero-length line is not drawn, and the caller receives null instead of an
                    // empty bitmap. When this return is taken with Dpi not 96, the original values
                    // are restored first.
                    if (newPointY == 0 && newPointX == 0)
                    {
                        // These are the same restore steps as at the end of the method. They must
                        // run here too, because this early return would otherwise leave the
                        // element holding pixel-scaled values.
                        if (this.Dpi != 96 && clonedShape != null)
                        {
                            this.EndLineCapWidth = clonedShape.EndLineCapWidth;
                            this.StartLineCapWidth = clonedShape.StartLineCapWidth;
                            this.Font.Size = clonedShape.Font.Size;
                            this.StrokeWidth = clonedShape.StrokeWidth;
                            this.TextPadding.Bottom = clonedShape.TextPadding.Bottom;
                            this.TextPadding.Left = clonedShape.TextPadding.Left;
                            this.TextPadding.Right = clonedShape.TextPadding.Right;
                            this.TextPadding.Top = clonedShape.TextPadding.Top;
                            this.TextStrokeWidth = clonedShape.TextStrokeWidth;

                            this.Height = clonedShape.Height;
                            this.Width = clonedShape.Width;

                            this.Roundness = clonedShape.Roundness;
                            this.TextMultiStrokeWidths = clonedShape.TextMultiStrokeWidths;
                        }
                        return null;
                    }

                    // The pen color comes from StrokeFill.BackgroundColor. The fill itself is also
                    // passed to the renderer. The join and dash styles are set before the pen
                    // reaches the renderer.
                    Pen strokePen = new Pen(this.StrokeFill.BackgroundColor, (float)this.StrokeWidth);
                    strokePen.LineJoin = this.StrokeLineJoinStyle;
                    strokePen.DashStyle = this.StrokeDashStyle;

                    // The end point is relative to the line's origin. LineRenderer chooses the
                    // size of the bitmap it returns, and that bitmap is centered on the canvas
                    // below.
                    tmpBitmap = LineRenderer.RenderLine(new Point(newPointY, newPointX), strokePen, this.StrokeFill,
                        this.StartLineCap, this.EndLineCap, this.StartLineCapWidth, this.EndLineCapWidth, this.StrokeAntialias);


                    int posX;
                    int posY;

                    // The text area is the element box minus TextPadding. For example, Width 100
                    // with Left 5 and Right 10 gives an X of 5 and a width of 85. No clamping is
                    // applied.
                    Rectangle textArea = new Rectangle();
                    textArea.X = this.TextPadding.Left;
                    textArea.Y = this.TextPadding.Top;
                    textArea.Width = this.Width - (this.TextPadding.Left + this.TextPadding.Right);
                    textArea.Height = this.Height - (this.TextPadding.Top + this.TextPadding.Bottom);

                    // The pixel size comes from Width and Height, which are already scaled when
                    // Dpi is not 96. SetResolution only records the DPI in the image metadata.
                    Bitmap retVal = new Bitmap(this.Width, this.Height);
                    retVal.SetResolution(this.Dpi, this.Dpi);

                    // The Graphics is disposed in the finally block below, whether or not drawing
                    // throws.
                    Graphics g = Graphics.FromImage(retVal);

                    try
                    {
                        //clear background
                        g.Clear(Color.Transparent);

                        //for best quality
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                        // Centers the rendered line on the canvas. For example, a canvas 100 wide
                        // with a line bitmap 96 wide gives posX 2. A line bitmap larger than the
                        // canvas gives a negative offset, so it overflows evenly on both sides.
                        posX = (this.Width - tmpBitmap.Width) / 2;
                        posY = (this.Height - tmpBitmap.Height) / 2;

                        // The source and destination rectangles are the same size, so the line is
                        // copied at 1:1 with no resampling.
                        g.DrawImage(tmpBitmap, new Rectangle(posX, posY, tmpBitmap.Width, tmpBitmap.Height), 0, 0, tmpBitmap.Width, tmpBitmap.Height, GraphicsUnit.Pixel);

                        // Text is drawn only when it is non-null and non-empty, and it is drawn
                        // after the line so that it sits on top.
                        if (this.Text != null && this.Text.Length > 0)
                        {
                            // The TextElement's Font is loaded from the invariant string form of
                            // this element's Font, so its size already reflects any DPI scaling
                            // applied above.
                            TextElement tElement = new TextElement();
                            tElement.Font.LoadFromString(this.Font.ToInvariantString());
                            // AutoSize is off and the size comes from the text area, so Multiline
                            // text wraps within the padded box.
                            tElement.AutoSize = false;
                            tElement.Multiline = true;
                            tElement.ForeColor = this.TextForeColor;
                            tElement.Height = textArea.Height;
                            tElement.StrokeColor = this.TextStrokeColor;
                            tElement.StrokeWidth = this.TextStrokeWidth;
                            tElement.Text = this.Text;
                            tElement.TextAlignment = this.TextAlignment;
                            tElement.TextQuality = this.TextQuality;
                            tElement.Width = textArea.Width;
                            tElement.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
                            tElement.NullDisplayText = this.NullDisplayText;
                            tElement.RightToLeft = this.RightToLeft;
                            tElement.MultiStrokeColors = this.TextMultiStrokeColors;
                            tElement.MultiStrokeWidths = this.TextMultiStrokeWidths;

                            // The text is drawn at the padding offset, on the same Graphics that
                            // holds the line.
                            tElement.DrawText(g, textArea.X, textArea.Y);
                        }

                    }
                    finally
                    {
                        // The finally block disposes the Graphics object even when an exception is
                        // thrown while drawing.
                        if (g != null)
                            g.Dispose();
                    }

                    // The pen and the intermediate line bitmap are only needed until the line has
                    // been copied onto the canvas, so they are released here.
                    if (strokePen != null)
                        strokePen.Dispose();

                    // The intermediate bitmap from LineRenderer is disposed here, after its pixels
                    // have been drawn onto retVal.
                    if (tmpBitmap != null)
                        tmpBitmap.Dispose();


                    //restore the original values
                    if (this.Dpi != 96 && clonedShape != null)
                    {
                        // Copies every scaled property back from the snapshot, including
                        // Font.Size, even when the font was not scaled, so the element again holds
                        // its 96-DPI values.
                        this.EndLineCapWidth = clonedShape.EndLineCapWidth;
                        this.StartLineCapWidth = clonedShape.StartLineCapWidth;
                        this.Font.Size = clonedShape.Font.Size;
                        this.StrokeWidth = clonedShape.StrokeWidth;
                        this.TextPadding.Bottom = clonedShape.TextPadding.Bottom;
                        this.TextPadding.Left = clonedShape.TextPadding.Left;
                        this.TextPadding.Right = clonedShape.TextPadding.Right;
                        this.TextPadding.Top = clonedShape.TextPadding.Top;
                        this.TextStrokeWidth = clonedShape.TextStrokeWidth;

                        this.Height = clonedShape.Height;
                        this.Width = clonedShape.Width;

                        this.Roundness = clonedShape.Roundness;
                        this.TextMultiStrokeWidths = clonedShape.TextMultiStrokeWidths;

                    }


                    // retVal is not disposed here, because ownership passes to the caller.
                    return retVal;


                }
            }
            catch (Exception)
            {
                //do nothing
            }

            // This is reached when the size guard fails or when an exception is swallowed by the
            // catch above.
            return null;
        }

        /// <summary>
        /// Builds an ArrayList of Pair(key, value), where the key is a LineShapeElementPropertyKeys
        /// value cast to int. Most properties are added only when they differ from the default
        /// value that this method compares against, which keeps view state small. TextPadding,
        /// StrokeFill and Font are always stored as their invariant strings, and Actions is always
        /// stored as the collection's own nested state.
        /// </summary>
        internal override object SaveViewState()
        {

            ArrayList viewStateArray = new ArrayList();

            // Strings are compared with string.Empty, so only an empty string is treated as the
            // default and skipped.
            if (this.Name != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Name, this.Name));

            if (this.X != 0)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.X, this.X));

            if (this.Y != 0)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Y, this.Y));

            if (this.Width != 0)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Width, this.Width));

            if (this.Height != 0)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Height, this.Height));

            if (this.Text != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Text, this.Text));


            // Colors are stored as Color values, and LoadViewState unboxes them with a (Color)
            // cast.
            if (this.TextForeColor != Color.Black)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextForeColor, this.TextForeColor));

            if (this.TextStrokeColor != Color.Black)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextStrokeColor, this.TextStrokeColor));

            if (this.TextStrokeWidth != 0)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextStrokeWidth, this.TextStrokeWidth));

            if (this.TextAlignment != ContentAlignment.MiddleCenter)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextAlignment, this.TextAlignment));


            if (this.TextQuality != System.Drawing.Text.TextRenderingHint.AntiAlias)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextQuality, this.TextQuality));

            if (this.Roundness != 0)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Roundness, this.Roundness));

            if (this.StrokeDashStyle != DashStyle.Solid)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StrokeDashStyle, this.StrokeDashStyle));

            if (this.StrokeLineJoinStyle != LineJoin.Miter)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StrokeLineJoinStyle, this.StrokeLineJoinStyle));

            // A StrokeWidth of 1 is treated as the default and left out.
            if (this.StrokeWidth != 1)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StrokeWidth, this.StrokeWidth));


            // These four entries are written on every save, whatever their values, as strings or
            // nested state that LoadViewState parses back into the existing objects.
            viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextPadding, this.TextPadding.ToInvariantString()));
            viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StrokeFill, this.StrokeFill.ToInvariantString()));
            viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Font, this.Font.ToInvariantString()));
            // The actions collection serializes itself, and its result is stored as a single
            // entry.
            viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Actions, this.Actions.SaveViewState()));

            if (Orientation != LineOrientation.Horizontal)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Orientation, this.Orientation));

            if (this.StartLineCap != LineCapStyle.Flat)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StartLineCap, this.StartLineCap));

            if (this.EndLineCap != LineCapStyle.Flat)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.EndLineCap, this.EndLineCap));

            // 2 is the constructor's default and the smallest value the setter allows, so only
            // larger widths are stored.
            if (this.StartLineCapWidth != 2)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StartLineCapWidth, this.StartLineCapWidth));

            if (this.EndLineCapWidth != 2)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.EndLineCapWidth, this.EndLineCapWidth));


            if (this.DataTextField != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.DataTextField, this.DataTextField));

            if (this.DataTextFormatString != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.DataTextFormatString, this.DataTextFormatString));

            if (this.NullDisplayText != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.NullDisplayText, this.NullDisplayText));

            if (this.ConvertEmptyStringToNull != true)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.ConvertEmptyStringToNull, this.ConvertEmptyStringToNull));

            if (this.StrokeAntialias != true)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.StrokeAntialias, this.StrokeAntialias));

            // A Dpi of 96 is the value at which GetBitmap does no scaling, so only other values
            // are stored.
            if (this.Dpi != 96)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Dpi, this.Dpi));

            if (this.RightToLeft != false)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.RightToLeft, this.RightToLeft));

            if (this.Visible != true)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.Visible, this.Visible));

            if (this.TextMultiStrokeColors != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextMultiStrokeColors, this.TextMultiStrokeColors));

            if (this.TextMultiStrokeWidths != string.Empty)
                viewStateArray.Add(new Pair((int)LineShapeElementPropertyKeys.TextMultiStrokeWidths, this.TextMultiStrokeWidths));

            // The caller receives the list. Its entry order is the order in which LoadViewState
            // applies the values back.
            return viewStateArray;

        }

        /// <summary>
        /// Does nothing when savedState is null or is not an ArrayList. Entries that are not a Pair
        /// are skipped. Each value is unboxed with a direct cast, so it must have the type
        /// SaveViewState stored for that key; a mismatch throws InvalidCastException. Properties
        /// that have no entry keep their current values.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ArrayList viewState = savedState as ArrayList;

                if (viewState != null)
                {
                    for (int i = 0; i < viewState.Count; i++)
                    {
                        Pair p = viewState[i] as Pair;
                        if (p != null)
                        {
                            // The int key is cast back to the enum. Keys not handled below reach
                            // the default case and are ignored.
                            switch ((LineShapeElementPropertyKeys)p.First)
                            {
                                case LineShapeElementPropertyKeys.Name:
                                    this.Name = (string)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.X:
                                    this.X = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.Y:
                                    this.Y = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.Width:
                                    this.Width = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.Height:
                                    this.Height = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.Text:
                                    this.Text = (string)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.TextForeColor:
                                    this.TextForeColor = (Color)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.TextStrokeColor:
                                    this.TextStrokeColor = (Color)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.TextStrokeWidth:
                                    this.TextStrokeWidth = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.TextAlignment:
                                    this.TextAlignment = (ContentAlignment)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.TextQuality:
                                    this.TextQuality = (System.Drawing.Text.TextRenderingHint)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.TextPadding:
                                    // TextPadding, Font and StrokeFill are parsed into their
                                    // existing objects rather than replaced.
                                    this.TextPadding.ParseFromString((string)p.Second);
                                    break;

                                case LineShapeElementPropertyKeys.Font:
                                    this.Font.LoadFromString((string)p.Second);
                                    break;

                                case LineShapeElementPropertyKeys.Actions:
                                    // The nested state is handed back to the actions collection,
                                    // which restores itself.
                                    this.Actions.LoadViewState(p.Second);
                                    break;

                                case LineShapeElementPropertyKeys.Roundness:
                                    this.Roundness = (int)p.Second;
                                    break;


                                case LineShapeElementPropertyKeys.StrokeDashStyle:
                                    this.StrokeDashStyle = (DashStyle)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.StrokeLineJoinStyle:
                                    this.StrokeLineJoinStyle = (LineJoin)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.StrokeWidth:
                                    // StrokeWidth is restored before GetBitmap can use it. A
                                    // stored 0 makes GetBitmap return null.
                                    this.StrokeWidth = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.StrokeFill:
                                    this.StrokeFill.AssignFromString((string)p.Second);
                                    break;



                                case LineShapeElementPropertyKeys.Orientation:
                                    this.Orientation = (LineOrientation)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.StartLineCap:
                                    this.StartLineCap = (LineCapStyle)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.EndLineCap:
                                    this.EndLineCap = (LineCapStyle)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.StartLineCapWidth:
                                    // Goes through the setter, so a stored value below 2 throws
                                    // ArgumentOutOfRangeException.
                                    this.StartLineCapWidth = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.EndLineCapWidth:
                                    this.EndLineCapWidth = (int)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.DataTextField:
                                    this.DataTextField = (string)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.DataTextFormatString:
                                    this.DataTextFormatString = (string)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.NullDisplayText:
                                    this.NullDisplayText = (string)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.ConvertEmptyStringToNull:
                                    this.ConvertEmptyStringToNull = (bool)p.Second;
                                    break;

                                case LineShapeElementPropertyKeys.StrokeAntialias:
                                    this.StrokeAntialias = (bool)p.Second;
                                    break;
                                case LineShapeElementPropertyKeys.Dpi:
                                    // Restoring Dpi here controls whether GetBitmap scales the
                                    // element's sizes at render time.
                                    this.Dpi = (int)p.Second;
                                    break;
                                case LineShapeElementPropertyKeys.RightToLeft:
                                    this.RightToLeft = (bool)p.Second;
                                    break;
                                case LineShapeElementPropertyKeys.Visible:
                                    this.Visible = (bool)p.Second;
                                    break;
                                case LineShapeElementPropertyKeys.TextMultiStrokeColors:
                                    this.TextMultiStrokeColors = (string)p.Second;
                                    break;
                                case LineShapeElementPropertyKeys.TextMultiStrokeWidths:
                                    this.TextMultiStrokeWidths = (string)p.Second;
                                    break;
                                // Unknown keys are skipped silently, so any key left out of this
                                // switch is not restored.
                                default:
                                    break;
                            }

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Clone this element
        /// </summary>
        /// <returns>New cloned element</returns>
        public override Element Clone()
        {
            // Starts from a new element with constructor defaults. The line-specific properties
            // are copied first, then CopyTo copies the rest. Each action is cloned with its own
            // Clone method rather than shared between the two elements. GetBitmap relies on this
            // method for its pre-scaling snapshot.
            LineShapeElement clonedElement = new LineShapeElement();

            clonedElement.Name = this.Name;
            clonedElement.X = this.X;
            clonedElement.Y = this.Y;
            clonedElement.Width = this.Width;
            clonedElement.Height = this.Height;

            clonedElement.Orientation = this.Orientation;
            clonedElement.StartLineCap = this.StartLineCap;
            // The cap widths go through the setters, so a source value below 2 would throw here.
            clonedElement.StartLineCapWidth = this.StartLineCapWidth;
            clonedElement.EndLineCap = this.EndLineCap;
            clonedElement.EndLineCapWidth = this.EndLineCapWidth;

            // CopyTo is called after the line-specific properties are set and before the actions
            // are cloned.
            CopyTo(clonedElement);

            //copy actions
            for (int i = 0; i < this.Actions.Count; i++)
            {
                // Each Action is cloned, so later changes to an action on the copy do not touch
                // the source element's actions.
                clonedElement.Actions.Add(this.Actions[i].Clone());
            }

            return clonedElement;
        }

        #region XML Serialization

        /// <summary>
        /// Creates the element in a new XmlDocument, so a caller must import it before appending it
        /// to another document. Attribute and element names come from StringTable. Colors are
        /// written as ARGB integers, booleans through the bool TypeConverter and enums by name.
        /// RightToLeft, Visible and the two multi-stroke lists are written only when they are not
        /// at their defaults.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();

            // LoadXml checks the node's name against this same StringTable entry before reading
            // anything.
            XmlElement elementNode = doc.CreateElement(StringTable.GetString(-684613951));

            elementNode.SetAttribute(StringTable.GetString(-684621200), this.Name.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621301), this.X.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621309), this.Y.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621285), this.Width.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621289), this.Height.ToString());

            // The font is written with ToString, and LoadXml reads it back with
            // Font.LoadFromString.
            elementNode.SetAttribute(StringTable.GetString(-684621074), this.Font.ToString());
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(bool));
            elementNode.SetAttribute(StringTable.GetString(-684621063), tc.ConvertToString(this.StrokeAntialias));
            elementNode.SetAttribute(StringTable.GetString(-684621169), this.StrokeDashStyle.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621163), this.StrokeFill.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621146), this.StrokeLineJoinStyle.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684620480), this.StrokeWidth.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684620462), this.Text);
            elementNode.SetAttribute(StringTable.GetString(-684620435), this.TextAlignment.ToString());
            // Storing the color as ToArgb keeps the alpha channel, and LoadXml rebuilds it with
            // Color.FromArgb.
            elementNode.SetAttribute(StringTable.GetString(-684620431), this.TextForeColor.ToArgb().ToString());
            elementNode.SetAttribute(StringTable.GetString(-684620539), this.TextPadding.ToInvariantString());
            elementNode.SetAttribute(StringTable.GetString(-684620521), this.TextQuality.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684620487), this.TextStrokeColor.ToArgb().ToString());
            elementNode.SetAttribute(StringTable.GetString(-684620337), this.TextStrokeWidth.ToString());

            elementNode.SetAttribute(StringTable.GetString(-684620331), this.Roundness.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684610770), this.Orientation.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684606461), this.StartLineCap.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684606442), this.StartLineCapWidth.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684606402), this.EndLineCap.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684606257), this.EndLineCapWidth.ToString());

            if (this.RightToLeft != false)
                elementNode.SetAttribute(StringTable.GetString(-684620406), tc.ConvertToString(this.RightToLeft));

            // Visible is written with bool.ToString, which the bool TypeConverter in LoadXml can
            // parse.
            if (this.Visible != true)
                elementNode.SetAttribute(StringTable.GetString(-684620388), this.Visible.ToString());

            if (this.TextMultiStrokeWidths != string.Empty)
                elementNode.SetAttribute(StringTable.GetString(-684620374), this.TextMultiStrokeWidths);

            if (this.TextMultiStrokeColors != string.Empty)
                elementNode.SetAttribute(StringTable.GetString(-684620362), this.TextMultiStrokeColors);

            // The actions child element is created only when there is at least one action.
            if (this.Actions.Count > 0)
            {
                XmlElement actionsNode = doc.CreateElement(StringTable.GetString(-684620718));
                IXmlHolder tmpAction = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    tmpAction = (IXmlHolder)this.Actions[i];
                    // ImportNode with deep set to true copies each action's node and its
                    // descendants into doc, so the copy can be appended whichever document created
                    // the original.
                    actionsNode.AppendChild(doc.ImportNode(tmpAction.GetXml(), true));
                }

                elementNode.AppendChild(actionsNode);
            }

            return elementNode;
        }

        /// <summary>
        /// Reads an element written by ToXml. When the node's name does not match, it throws.
        /// Required attributes are read directly, so a missing one raises NullReferenceException,
        /// and bad numbers or enum names raise parse errors. Optional attributes are checked for
        /// null and otherwise keep their current values. Every exception is rethrown to the caller.
        /// </summary>
        internal override void LoadXml(XmlNode element)
        {
            try
            {
                if (element.Name == StringTable.GetString(-684613951))
                {
                    this.Name = element.Attributes[StringTable.GetString(-684621200)].Value;
                    this.X = Int32.Parse(element.Attributes[StringTable.GetString(-684621301)].Value);
                    this.Y = Int32.Parse(element.Attributes[StringTable.GetString(-684621309)].Value);
                    // Height is assigned before Width here, the reverse of ToXml's order. Each
                    // value is parsed on its own, so the order does not change the result.
                    this.Height = Int32.Parse(element.Attributes[StringTable.GetString(-684621289)].Value);
                    this.Width = Int32.Parse(element.Attributes[StringTable.GetString(-684621285)].Value);

                    this.Font.LoadFromString(element.Attributes[StringTable.GetString(-684621074)].Value);

                    TypeConverter tc = TypeDescriptor.GetConverter(typeof(bool));

                    // StrokeAntialias is optional on read, though ToXml always writes it.
                    if (element.Attributes[StringTable.GetString(-684621063)] != null)
                        this.StrokeAntialias = (bool)tc.ConvertFromString(element.Attributes[StringTable.GetString(-684621063)].Value);

                    this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), element.Attributes[StringTable.GetString(-684621169)].Value);
                    this.StrokeFill.AssignFromString(element.Attributes[StringTable.GetString(-684621163)].Value);
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), element.Attributes[StringTable.GetString(-684621146)].Value);
                    this.StrokeWidth = Int32.Parse(element.Attributes[StringTable.GetString(-684620480)].Value);
                    this.Text = element.Attributes[StringTable.GetString(-684620462)].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), element.Attributes[StringTable.GetString(-684620435)].Value);
                    // Parses the ARGB integer that ToXml wrote back into a Color, including alpha.
                    this.TextForeColor = Color.FromArgb(Int32.Parse(element.Attributes[StringTable.GetString(-684620431)].Value));
                    this.TextPadding.ParseFromString(element.Attributes[StringTable.GetString(-684620539)].Value);
                    this.TextQuality = (System.Drawing.Text.TextRenderingHint)Enum.Parse(typeof(System.Drawing.Text.TextRenderingHint), element.Attributes[StringTable.GetString(-684620521)].Value);
                    this.TextStrokeColor = Color.FromArgb(Int32.Parse(element.Attributes[StringTable.GetString(-684620487)].Value));
                    this.TextStrokeWidth = Int32.Parse(element.Attributes[StringTable.GetString(-684620337)].Value);

                    this.Roundness = Int32.Parse(element.Attributes[StringTable.GetString(-684620331)].Value);
                    this.Orientation = (LineOrientation)Enum.Parse(typeof(LineOrientation), element.Attributes[StringTable.GetString(-684610770)].Value);
                    this.StartLineCap = (LineCapStyle)Enum.Parse(typeof(LineCapStyle), element.Attributes[StringTable.GetString(-684606461)].Value);
                    // Parsed widths go through the setter, so a value below 2 in the XML throws
                    // and the exception is passed on.
                    this.StartLineCapWidth = Int32.Parse(element.Attributes[StringTable.GetString(-684606442)].Value);
                    this.EndLineCap = (LineCapStyle)Enum.Parse(typeof(LineCapStyle), element.Attributes[StringTable.GetString(-684606402)].Value);
                    this.EndLineCapWidth = Int32.Parse(element.Attributes[StringTable.GetString(-684606257)].Value);


                    if (element.Attributes[StringTable.GetString(-684620406)] != null)
                        this.RightToLeft = (bool)tc.ConvertFromString(element.Attributes[StringTable.GetString(-684620406)].Value);

                    if (element.Attributes[StringTable.GetString(-684620388)] != null)
                        this.Visible = (bool)tc.ConvertFromString(element.Attributes[StringTable.GetString(-684620388)].Value);

                    if (element.Attributes[StringTable.GetString(-684620362)] != null)
                        this.TextMultiStrokeColors = element.Attributes[StringTable.GetString(-684620362)].Value;

                    if (element.Attributes[StringTable.GetString(-684620374)] != null)
                        this.TextMultiStrokeWidths = element.Attributes[StringTable.GetString(-684620374)].Value;

                    //load actions if any
                    if (element.HasChildNodes)
                    {
                        // Only the first child node is checked for the actions element, which is
                        // the single child ToXml writes.
                        XmlNode action = element.ChildNodes[0];
                        if (action.Name == StringTable.GetString(-684620718))
                        {
                            //nodes of current element <actions>
                            XmlNode actionNode = null;
                            Action actionInstance = null;
                            for (int i = 0; i < action.ChildNodes.Count; i++)
                            {
                                actionNode = action.ChildNodes[i];
                                // Resolves each child by its node name. A name Action.CreateByName
                                // does not recognize returns null, and that child is skipped.
                                actionInstance = Action.CreateByName(actionNode.Name);
                                if (actionInstance != null)
                                {
                                    ((IXmlHolder)actionInstance).SetXml(actionNode);
                                    // Actions are appended to the existing collection, which is
                                    // not cleared first.
                                    this.Actions.Add(actionInstance);
                                }
                            }
                        }
                    }
                }
                else
                    throw (new Exception(StringTable.GetString(-684606251)));
            }
            catch (Exception ex)
            {
                // Rethrows every failure to the caller: a wrong element name, a missing attribute,
                // a parse error or a rejected cap width.
                throw ex;
            }
        }

        #endregion


    }
}
