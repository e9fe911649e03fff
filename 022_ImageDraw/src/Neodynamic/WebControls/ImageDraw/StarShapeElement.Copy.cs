using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw {
    public class StarShapeElement : ClosedShapeElement, IElement, IStateManager {

        /// <summary>
        /// Integer keys for view-state Pairs. SaveViewState writes the member's int into Pair.First
        /// and LoadViewState switches on the same ints, so renumbering a member makes state saved
        /// earlier load into the wrong property, or be ignored.
        /// </summary>
        private enum ViewStateLoad {
            TextMultiStrokeWidths = -103,
            TextMultiStrokeColors = -102,
            RightToLeft = -101,
            StrokeAntialias = -100,
            Visible = -6,
            Dpi = -5,
            Height = -4,
            Width = -3,
            Name = -2,
            Actions = -1,
            X = 1,
            Y = 2,
            Text = 3,
            TextForeColor = 4,
            TextStrokeColor = 5,
            TextStrokeWidth = 6,
            Font = 7,
            TextAlignment = 8,
            TextQuality = 9,
            TextPadding = 10,
            StrokeDashStyle = 11,
            StrokeFill = 12,
            StrokeWidth = 13,
            StrokeLineJoinStyle = 14,
            Roundness = 15,
            DataTextField = 16,
            DataTextFormatString = 17,
            NullDisplayText = 18,
            ConvertEmptyStringToNull = 19,
            Fill = 20,
            Points = 21,
            InnerRadiusPercentage = 22
        }

        /// <summary>
        /// Backing field for Points, which the setter keeps at 3 or more.
        /// </summary>
        private int _points;
        /// <summary>
        /// Backing field for InnerRadiusPercentage, which its setter keeps between 1 and 100.
        /// </summary>
        private int _startingRadiusPercentage;

        /// <summary>
        /// The default star is a 100 by 100 box at the origin with five points.
        /// </summary>
        public StarShapeElement()
            : this(0, 0, 100, 100, 5)
            {
        }


        /// <summary>
        /// Uses the same 100 by 100 box at the origin with the given point count, which the Points
        /// setter rejects below 3.
        /// </summary>
        public StarShapeElement(int points)
            : this(0,0,100,100,points)
            {

            }

        /// <summary>
        /// The field defaults are set first, so the star has 5 points and a 50 percent inner radius
        /// before the setters run. X and Y go straight into the fields, while Width, Height and
        /// Points go through their setters, so a point count under 3 throws here.
        /// </summary>
        internal StarShapeElement(int locX,
                     int locY,
                     int w,
                     int h,
                     int points) {

            this._points = 5;
            this._startingRadiusPercentage = 50;

            
            this._x = locX;
            this._y = locY;
            this.Width = w;
            this.Height = h;
            this.Points = points;
        }


        #region Public Properties
		
		[Description("Gets or sets the number of points of the star shape."), 
		 DefaultValue(5),
         CategoryAttribute("Appearance"),
		 DesignProperty]
        public int Points {
            get { return _points; }
            set { 
		// Values below 3 throw, so 2 is rejected and 3 is the smallest accepted count.
		if (value < 3)
                    throw new ArgumentOutOfRangeException(StringTable.Get(749740732), StringTable.Get(749756315));
		this._points = value;
            }
        }

        [Category("Appearance"), DefaultValue(50), Description("Gets or sets the inner radius percentage of the star shape."), 
         DesignProperty]
        public int InnerRadiusPercentage
        {
            get { return _startingRadiusPercentage; }
            // Accepts 1 to 100 inclusive, so 0 or 101 throws. The value is passed unchanged to
            // CreateStar during Render.
            set { if (value < 1 || value > 100)
                    throw new ArgumentOutOfRangeException(StringTable.Get(749740732), StringTable.Get(749746531));
		this._startingRadiusPercentage = value;
            }
        }
	#endregion

        #region Hidden Members
        
        /// <summary>
        /// Returns a new bitmap the size of the (possibly Dpi-scaled) Width by Height, or null when
        /// either dimension is 0 or any step throws, because the catch swallows every exception.
        /// The caller owns the returned bitmap.
        /// </summary>
        Bitmap IElement.Render() {
	
        try {

        // A zero dimension returns null before any scaling, so no property is modified.
        if (Width == 0 || Height == 0) 
        return null;

        StarShapeElement originalStarShape = null;

        //here we scale the element in case is the aplication Dpi is different from 96.
        if (this.Dpi != 96) {

        // The clone is the only record of the values before scaling. The restore block near the
        // end reads each scaled property back from it, so a property scaled here must also be
        // restored there, or it stays scaled on this element after rendering.
        originalStarShape = this.Clone() as StarShapeElement;
        // Each size-related property is overwritten in place with its Dpi-scaled value. At Dpi 96
        // this whole block is skipped and nothing is changed.
        this.StrokeWidth = Util.DrawingHelper.ScaleSize(this.StrokeWidth, this.Dpi) ;
        this.TextPadding.Bottom = Util.DrawingHelper.ScaleSize(this.TextPadding.Bottom, this.Dpi) ;
        this.TextPadding.Left = Util.DrawingHelper.ScaleSize(this.TextPadding.Left, this.Dpi) ;
        this.TextPadding.Right = Util.DrawingHelper.ScaleSize(this.TextPadding.Right, this.Dpi) ;
        this.TextPadding.Top = Util.DrawingHelper.ScaleSize(this.TextPadding.Top, this.Dpi) ;
        this.TextStrokeWidth = Util.DrawingHelper.ScaleSize(this.TextStrokeWidth, this.Dpi);
        // Outlined text is drawn as a path, which the bitmap's resolution does not scale.
        if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
            this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

        // Width and Height are scaled too, so the rectangle, the star bitmap and the text area
        // below all use the scaled pixel size.
        this.Height = Util.DrawingHelper.ScaleSize(this.Height, this.Dpi) ;
        this.Width = Util.DrawingHelper.ScaleSize(this.Width, this.Dpi) ;

        this.Roundness = Util.DrawingHelper.ScaleSize(this.Roundness, this.Dpi);

        // The multi-stroke widths are held as a string, so they need ScaleMultiSize rather than
        // the integer ScaleSize used above.
        this.TextMultiStrokeWidths = Util.DrawingHelper.ScaleMultiSize(this.TextMultiStrokeWidths, this.Dpi);
        }
		
        // The rectangle covers the star's whole box from the origin and only serves as the bounds
        // for building the stroke brush.
        Rectangle r = new Rectangle(0,0,Width, Height);
        Pen pen = null;
        Brush strokeBrush = null;
		
		//here we create the gfx and the pen for drawing the star shape borders
        if (StrokeWidth > 0) {
		// When StrokeFill can build a brush sized to r, the pen uses it. When GetMakeBrush returns
		// null, the pen falls back to the fill's BackgroundColor. No pen is made when StrokeWidth
		// is 0, so CreateStar then receives null.
		strokeBrush = StrokeFill.GetMakeBrush(r);
            if (strokeBrush != null)
            pen = new Pen(strokeBrush, StrokeWidth);
            else
            pen = new Pen(StrokeFill.BackgroundColor, StrokeWidth );
            // The line join and dash style are applied to whichever pen was built.
            pen.LineJoin = StrokeLineJoinStyle;
            pen.DashStyle = StrokeDashStyle;
            }

			//here we draw the new Star shape 
			Bitmap imgStarShape = Util.VectorToControl.CreateStar(Width,
                                                                  Height,
                                                                  Points,
                                                                  InnerRadiusPercentage,
                                                                  Roundness,
                                                                  0F,
                                                                  pen,
                                                                  Fill,
                                                                  StrokeAntialias);
        
            // The text area is the box minus the padding. For example, Width 100 with Left 5 and
            // Right 5 gives X 5 and Width 90, and Height 60 with Top 10 and Bottom 10 gives Y 10
            // and Height 40.
            Rectangle rText = new Rectangle();
            rText.X = this.TextPadding.Left;
            rText.Y = this.TextPadding.Top;
            rText.Width = Width - (TextPadding.Left + TextPadding.Right);
            rText.Height = Height - (TextPadding.Top + TextPadding.Bottom);
            
            //create the TextElement to draw the whole text that maybe it exists for this star shape element.    
            Bitmap tmpbmp = new Bitmap(imgStarShape.Width, imgStarShape.Height);
            // The output copy takes the element's Dpi as its resolution, while the star is copied
            // into it pixel for pixel at the same size.
            tmpbmp.SetResolution(this.Dpi, this.Dpi);
            using (Graphics gfx = Graphics.FromImage(tmpbmp))
            {
                // Clearing to transparent keeps the areas outside the star see-through before the
                // star image is drawn in.
                gfx.Clear(Color.Transparent);
                gfx.SmoothingMode = SmoothingMode.HighQuality;
                gfx.DrawImage(imgStarShape, new Rectangle(0, 0, tmpbmp.Width, tmpbmp.Height), 0, 0, imgStarShape.Width, imgStarShape.Height, GraphicsUnit.Pixel);

                // Text is drawn only when it is non-empty; a null or empty Text leaves just the
                // star.
                if (Text != null && Text.Length > 0)
                {
                    TextElement te = new TextElement();
                    // The TextElement's own Font takes this element's font settings through the
                    // base64 form. Font.Size at this point already carries any Dpi scaling done
                    // above.
                    te.Font.SetFontFromBase64String(this.Font.ToBase64String());
                    // With AutoSize off, the explicit Width and Height from rText keep the text
                    // inside the padded area.
                    te.AutoSize = false;
                    te.Multiline = true;
                    te.ForeColor = this.TextForeColor;
                    te.Height = rText.Height;
                    te.StrokeColor = this.TextStrokeColor;
                    te.StrokeWidth = this.TextStrokeWidth;
                    te.Text = this.Text;
                    te.TextAlignment = this.TextAlignment;
                    te.TextQuality = this.TextQuality;
                    te.Width = rText.Width;
                    te.ConvertEmptyStringToNull = ConvertEmptyStringToNull;
                    te.NullDisplayText = NullDisplayText;
                    te.RightToLeft = RightToLeft;
                    te.MultiStrokeColors = this.TextMultiStrokeColors;
                    te.MultiStrokeWidths = this.TextMultiStrokeWidths;
                    //Lets draw the text on the star shape
                    te.Render(gfx, rText.X, rText.Y);
                }
            }

            //We need to dispose the pen, strokeBrush, imgStarShape Bitmap  that has been used here.
            if (pen != null)
                pen.Dispose();

            // The stroke brush is disposed on its own, apart from the pen built on it.
            if (strokeBrush != null)
                strokeBrush.Dispose();

            // The star has already been copied into tmpbmp, so only tmpbmp is kept and returned.
            if (imgStarShape != null)
                imgStarShape.Dispose();

            //Here we draw the copyright stamp when it is required and a data text field is set.
            if (CopyrightPolicy.IsEnabled() &&
                !string.IsNullOrEmpty(DataTextField)) {
            // A new Graphics is opened because the one used for the text was disposed when its
            // using block ended.
            using (Graphics gfx = Graphics.FromImage(tmpbmp)) {
                Size sCopy = CopyrightStamp.GetImage().Size;
                // The stamp is placed so that its bottom-right corner meets the output's
                // bottom-right corner. For example, a 40 by 10 stamp on a 100 by 100 image lands
                // at (60, 90).
                Point pCopy = new Point(tmpbmp.Width - sCopy.Width, tmpbmp.Height - sCopy.Height);
                ElementHooks.DrawCopyRight(CopyrightStamp.GetImage(), gfx, pCopy);
                }                
			}
			
			//this resets the element to the Original size if it was originally scaled.
            if (this.Dpi != 96 && originalStarShape != null) {
            //here we revert back to the original star shape
            this.Font.Size = originalStarShape.Font.Size;
            // This block runs only when scaling happened. Together with the Font.Size line above,
            // it writes back every value changed in the scaling block, and it restores Font.Size
            // even when the font was not scaled.
            this.StrokeWidth = originalStarShape.StrokeWidth;
            this.TextPadding.Bottom = originalStarShape.TextPadding.Bottom;
            this.TextPadding.Left = originalStarShape.TextPadding.Left;
            this.TextPadding.Right = originalStarShape.TextPadding.Right;
            this.TextPadding.Top = originalStarShape.TextPadding.Top;
            this.TextStrokeWidth = originalStarShape.TextStrokeWidth;
            this.Height = originalStarShape.Height;
            this.Width = originalStarShape.Width;
            this.Roundness = originalStarShape.Roundness;
            this.TextMultiStrokeWidths = originalStarShape.TextMultiStrokeWidths;

            }

            //that's all!
			return tmpbmp;

            }
			
			//an error occurred
        catch {
        // Any exception thrown while scaling, drawing or stamping returns null instead of reaching
        // the caller.
        return null;
        }

        }//end IElement.Render

        /// <summary>
        /// Builds an ArrayList of (key, value) Pairs and skips properties at their defaults. For
        /// example, a star with Points 5 and InnerRadiusPercentage 50 writes no pair for either,
        /// and LoadViewState then leaves whatever the target already holds. TextPadding,
        /// StrokeFill, Font, Actions and Fill are always written, as serialized strings or nested
        /// state.
        /// </summary>
        internal override object SaveViewState() {
        ArrayList o = new ArrayList();

        if (Name != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.Name, Name));
        if (X != 0)
            o.Add(new Pair((int)ViewStateLoad.X, X));
        if (Y != 0)
            o.Add(new Pair((int)ViewStateLoad.Y, Y));
        if (Width != 0)
            o.Add(new Pair((int)ViewStateLoad.Width, Width));
        if (Height != 0)
            o.Add(new Pair((int)ViewStateLoad.Height,Height));
        if (Text != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.Text, Text));
        // Color's != compares the whole struct, so a black built with FromArgb does not equal the
        // named Color.Black and is still saved.
        if (TextForeColor != Color.Black)
            o.Add(new Pair((int)ViewStateLoad.TextForeColor, TextForeColor));
        if (TextStrokeColor != Color.Black)
            o.Add(new Pair((int)ViewStateLoad.TextStrokeColor, TextStrokeColor));
        if (TextStrokeWidth != 0)
            o.Add(new Pair((int)ViewStateLoad.TextStrokeWidth, TextStrokeWidth));
        if (TextAlignment != ContentAlignment.MiddleCenter)
            o.Add(new Pair((int)ViewStateLoad.TextAlignment, TextAlignment));
        if (TextQuality != TextRenderingHint.AntiAlias)
            o.Add(new Pair((int)ViewStateLoad.TextQuality, TextQuality));
        if (Roundness != 0)
            o.Add(new Pair((int)ViewStateLoad.Roundness, Roundness));
        if (StrokeDashStyle != DashStyle.Solid)
            o.Add(new Pair((int)ViewStateLoad.StrokeDashStyle, StrokeDashStyle));
        if (StrokeLineJoinStyle != LineJoin.Miter)
            o.Add(new Pair((int)ViewStateLoad.StrokeLineJoinStyle, StrokeLineJoinStyle));
        // StrokeWidth's skipped default is 1, while TextStrokeWidth and Roundness are skipped at
        // 0.
        if (StrokeWidth != 1)
            o.Add(new Pair((int)ViewStateLoad.StrokeWidth, StrokeWidth));

	//always save TextPadding and StrokeFill params.
	o.Add(new Pair((int)ViewStateLoad.TextPadding, TextPadding.ToSerializedString()));
	o.Add(new Pair((int)ViewStateLoad.StrokeFill, StrokeFill.ToBase64String()));
	
	
	//always save Font param
        o.Add(new Pair((int)ViewStateLoad.Font, Font.ToBase64String()));
	
	//always save Actions param
	o.Add(new Pair((int)ViewStateLoad.Actions, Actions.SaveViewState()));
	
	//always save Fill param
        o.Add(new Pair((int)ViewStateLoad.Fill, Fill.ToBase64String()));

        // The skipped defaults of 5 and 50 match the constructor's field defaults, so leaving them
        // out still restores the same values into a new element.
        if (Points != 5)
            o.Add(new Pair((int)ViewStateLoad.Points, Points));
        if (InnerRadiusPercentage != 50)
            o.Add(new Pair((int)ViewStateLoad.InnerRadiusPercentage, InnerRadiusPercentage));

        if (DataTextField != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.DataTextField, DataTextField));

        if (DataTextFormatString != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.DataTextFormatString, DataTextFormatString));

        if (NullDisplayText != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.NullDisplayText, NullDisplayText));

        // Booleans are saved only when they differ from their defaults: true for
        // ConvertEmptyStringToNull, StrokeAntialias and Visible, and false for RightToLeft.
        if (ConvertEmptyStringToNull != true)
            o.Add(new Pair((int)ViewStateLoad.ConvertEmptyStringToNull, ConvertEmptyStringToNull));

        if (StrokeAntialias != true)
            o.Add(new Pair((int)ViewStateLoad.StrokeAntialias, StrokeAntialias));

        // Dpi is saved only when it is not 96, the value at which Render does no scaling.
        if (Dpi != 96)
            o.Add(new Pair((int)ViewStateLoad.Dpi, Dpi));

        if (RightToLeft != false)
            o.Add(new Pair((int)ViewStateLoad.RightToLeft, RightToLeft));

        if (Visible != true)
            o.Add(new Pair((int)ViewStateLoad.Visible, Visible));

        // Multi-stroke strings equal to string.Empty are not written.
        if (TextMultiStrokeColors != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.TextMultiStrokeColors, TextMultiStrokeColors));

        if (TextMultiStrokeWidths != string.Empty)
            o.Add(new Pair((int)ViewStateLoad.TextMultiStrokeWidths, TextMultiStrokeWidths));

        return o;
        }
        /// <summary>
        /// Applies each Pair whose First matches a ViewStateLoad key. State that is not an
        /// ArrayList, items that are not Pairs and unknown keys are ignored. Properties missing
        /// from the list keep their current values, so loading into a fresh element gives the
        /// defaults that the save step skipped. Values go through the property setters, so a saved
        /// Points below 3, or an InnerRadiusPercentage outside 1 to 100, throws here.
        /// </summary>
        internal override void LoadViewState(object savedState) {
        if (savedState == null)
            return;

        ArrayList t = savedState as ArrayList;
        if (t != null) {
            Pair pair;
            for (int i = 0; i < t.Count; i++) {
                pair = t[i] as Pair;
                if (pair != null) {
                    switch ((int)pair.First) {
                        case (int)ViewStateLoad.Actions:
			// The Actions state is handed to the collection's own LoadViewState.
			Actions.LoadViewState(pair.Second);
                        break;
                        case (int)ViewStateLoad.Font:
                        // Font, StrokeFill and Fill are restored in place from the base64 strings
                        // SaveViewState wrote, and TextPadding from its serialized string.
                        Font.SetFontFromBase64String((string)pair.Second);
                        break;
                        case (int)ViewStateLoad.Name:
                        Name = (string)pair.Second;
                        break;
                        case (int)ViewStateLoad.X:
                        X = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.Y:
                        Y = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.Width:
                        Width = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.Height:
                        Height = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.Text:
                        Text = (string)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextForeColor:
                        TextForeColor = (Color)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextStrokeColor:
                        TextStrokeColor = (Color)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextStrokeWidth:
                        TextStrokeWidth = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextAlignment:
                        TextAlignment = (ContentAlignment)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextQuality:
                        TextQuality = (TextRenderingHint)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextPadding:
                        TextPadding.FromString((string)pair.Second);
                        break;
                        case (int)ViewStateLoad.StrokeFill:
                        StrokeFill.SetFromBase64String((string)pair.Second);
                        break;
                        case (int)ViewStateLoad.StrokeWidth:
                        StrokeWidth = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.StrokeDashStyle:
                        StrokeDashStyle = (DashStyle)pair.Second;
                        break;
                        case (int)ViewStateLoad.StrokeLineJoinStyle:
                        StrokeLineJoinStyle = (LineJoin)pair.Second;
                        break;
                        case (int)ViewStateLoad.Roundness:
                        Roundness = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.Fill:
                        Fill.SetFromBase64String((string)pair.Second);
                        break;
                        case (int)ViewStateLoad.Points:
                        Points = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.InnerRadiusPercentage:
                        InnerRadiusPercentage = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.DataTextField:
                        DataTextField = (string)pair.Second;
                        break;
                        case (int)ViewStateLoad.DataTextFormatString:
                        DataTextFormatString = (string)pair.Second;
                        break;
                        case (int)ViewStateLoad.NullDisplayText:
                        NullDisplayText = (string)pair.Second;
                        break;
                        case (int)ViewStateLoad.ConvertEmptyStringToNull:
                        ConvertEmptyStringToNull = (bool)pair.Second;
                        break;
                        case (int)ViewStateLoad.StrokeAntialias:
                        StrokeAntialias = (bool)pair.Second;
                        break;
                        case (int)ViewStateLoad.Dpi:
                        // The restored Dpi decides whether and how the next Render scales the
                        // element.
                        Dpi = (int)pair.Second;
                        break;
                        case (int)ViewStateLoad.RightToLeft:
                        RightToLeft = (bool)pair.Second;
                        break;
                        case (int)ViewStateLoad.Visible:
                        Visible = (bool)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextMultiStrokeColors:
                        TextMultiStrokeColors = (string)pair.Second;
                        break;
                        case (int)ViewStateLoad.TextMultiStrokeWidths:
                        TextMultiStrokeWidths = (string)pair.Second;
                        break;
                        }//end switch
                    }//end if pair != null
                }//end for
            }//end if t != null
        }//end LoadViewState

    #endregion Hidden Members

        /// <summary>
        /// Builds a fresh element through the default constructor and overwrites its position, size
        /// and star settings. CopyClosedShapeMembers carries over the inherited shape members, and
        /// each action is cloned one by one instead of sharing the same Action objects. Render
        /// relies on this clone to hold the values it restores after scaling.
        /// </summary>
        public override Element Clone() {
            var elemClone = new StarShapeElement() {
                Name = this.Name,
                X = this.X,
                Y = this.Y,
                Width = this.Width,
                Height = this.Height,
                Points = this.Points,
                InnerRadiusPercentage = this.InnerRadiusPercentage
            };

            //assign closed shape members
            this.CopyClosedShapeMembers(elemClone);

            for (int i = 0; i < this.Actions.Count; i++) {
                elemClone.Actions.Add(this.Actions[i].Clone());
            }

            return elemClone;
        
        }

        /// <summary>
        /// Builds the element in a new XmlDocument of its own and returns it unattached, so a
        /// caller placing it in another document must import it, as is done here for each action's
        /// element. The attribute names come from StringTable and must match the ones LoadXmlNode
        /// reads.
        /// </summary>
        internal override XmlElement ToXmlElement() {
        XmlElement eElem;

        var doc = new XmlDocument();

        //start
        eElem = doc.CreateElement(StringTable.Get(749747554));

        eElem.SetAttribute(StringTable.Get(749743033), this.Name.ToString());
        eElem.SetAttribute(StringTable.Get(749743052), this.X.ToString());
        eElem.SetAttribute(StringTable.Get(749743060), this.Y.ToString());
        eElem.SetAttribute(StringTable.Get(749743068), this.Width.ToString());
        eElem.SetAttribute(StringTable.Get(749743072), this.Height.ToString());
        
        eElem.SetAttribute(StringTable.Get(749742639), this.Font.ToString());

        // The bool TypeConverter writes "True" or "False", and LoadXmlNode reads them back with
        // the same converter.
        var tc = TypeDescriptor.GetConverter(typeof(bool));
        eElem.SetAttribute(StringTable.Get(749742642), tc.ConvertToString(this.StrokeAntialias) );
        eElem.SetAttribute(StringTable.Get(749742664), StrokeDashStyle.ToString());
        eElem.SetAttribute(StringTable.Get(749742694), StrokeFill.ToString());
        eElem.SetAttribute(StringTable.Get(749742711), StrokeLineJoinStyle.ToString());
        eElem.SetAttribute(StringTable.Get(749742729), StrokeWidth.ToString());

        eElem.SetAttribute(StringTable.Get(749742747), this.Text);
        eElem.SetAttribute(StringTable.Get(749742766), TextAlignment.ToString());
        // Colors are written as signed ARGB integers. Opaque black, for example, is -16777216,
        // which Color.FromArgb turns back into that color in LoadXmlNode.
        eElem.SetAttribute(StringTable.Get(749742778), TextForeColor.ToArgb().ToString());
        eElem.SetAttribute(StringTable.Get(749742806), TextPadding.ToSerializedString());
        eElem.SetAttribute(StringTable.Get(749742816), TextQuality.ToString());
        eElem.SetAttribute(StringTable.Get(749742834), TextStrokeColor.ToArgb().ToString());
        eElem.SetAttribute(StringTable.Get(749742344), TextStrokeWidth.ToString());
        eElem.SetAttribute(StringTable.Get(749742374), this.Roundness.ToString());
        eElem.SetAttribute(StringTable.Get(749742390), this.Fill.ToString());

        //unique props for StarShape element 
        eElem.SetAttribute(StringTable.Get(749756400), this.Points.ToString() );
        eElem.SetAttribute(StringTable.Get(749755909), this.InnerRadiusPercentage.ToString() );

        // Dpi, RightToLeft, Visible and the multi-stroke strings are written only when they are
        // not at their defaults, and LoadXmlNode treats each of them as optional.
        if (Dpi != 96)
            eElem.SetAttribute(StringTable.Get(749742393), Dpi.ToString());

        if (RightToLeft)
            eElem.SetAttribute(StringTable.Get(749742403), tc.ConvertToString(RightToLeft));

        if (!Visible)
            eElem.SetAttribute(StringTable.Get(749742429), Visible.ToString());

        if (TextMultiStrokeWidths != string.Empty)
            eElem.SetAttribute(StringTable.Get(749742435), TextMultiStrokeWidths);

        if (TextMultiStrokeColors != string.Empty)
            eElem.SetAttribute(StringTable.Get(749742471), TextMultiStrokeColors);
		
        XmlElement actions;
        // The actions container is added only when there are actions. It becomes the element's
        // first and only child, which is where LoadXmlNode looks for it.
        if (Actions.Count > 0) {
            actions = doc.CreateElement(StringTable.Get(749742491));

            //Actions
            Action act = null;
            for (int i = 0; i < this.Actions.Count; i++) {
                act = this.Actions[i];
                actions.AppendChild(
                                   doc.ImportNode(act.ToXmlElement(), true)
                                   );
                }
            eElem.AppendChild(actions);
            }
    
        return eElem;
        
        }

        /// <summary>
        /// The node's name must match the star tag, or an exception is thrown. A required attribute
        /// missing from the node makes the indexer return null, and reading .Value then throws.
        /// Values go through the setters, so the ranges for Points and InnerRadiusPercentage are
        /// enforced.
        /// </summary>
        internal override void LoadXmlNode(XmlNode node) {
        try {
        if (node.Name == StringTable.Get(749747554)) {
        Name = node.Attributes[StringTable.Get(749743033)].Value;
        X = int.Parse(node.Attributes[StringTable.Get(749743052)].Value);
        Y = int.Parse(node.Attributes[StringTable.Get(749743060)].Value);
        Height = int.Parse(node.Attributes[StringTable.Get(749743072)].Value);
        Width = int.Parse(node.Attributes[StringTable.Get(749743068)].Value);
        
        Font.SetFontFromBase64String(node.Attributes[StringTable.Get(749742639)].Value);

        var tc = TypeDescriptor.GetConverter(typeof(bool));
        // StrokeAntialias is optional on read, even though ToXmlElement always writes it.
        if (node.Attributes[StringTable.Get(749742642)] != null) {
            StrokeAntialias = (bool)tc.ConvertFromString(node.Attributes[StringTable.Get(749742642)].Value);
        }
        StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.Attributes[StringTable.Get(749742664)].Value);
        StrokeFill.SetFromBase64String(node.Attributes[StringTable.Get(749742694)].Value);
        StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), node.Attributes[StringTable.Get(749742711)].Value);
        StrokeWidth = int.Parse(node.Attributes[StringTable.Get(749742729)].Value);
        Text = node.Attributes[StringTable.Get(749742747)].Value;
        TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), node.Attributes[StringTable.Get(749742766)].Value);
        // Parses the saved ARGB integer, so "-16777216" gives opaque black.
        TextForeColor = Color.FromArgb(int.Parse(node.Attributes[StringTable.Get(749742778)].Value));
        TextPadding.FromString(node.Attributes[StringTable.Get(749742806)].Value);
        TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), node.Attributes[StringTable.Get(749742816)].Value);
        TextStrokeColor = Color.FromArgb(int.Parse(node.Attributes[StringTable.Get(749742834)].Value));
        TextStrokeWidth = int.Parse(node.Attributes[StringTable.Get(749742344)].Value);
        Roundness = int.Parse(node.Attributes[StringTable.Get(749742374)].Value);
        Fill.SetFromBase64String(node.Attributes[StringTable.Get(749742390)].Value);

        //unique props for StarShape element 
        Points = int.Parse(node.Attributes[StringTable.Get(749756400)].Value);
        InnerRadiusPercentage = int.Parse(node.Attributes[StringTable.Get(749755909)].Value);

        // When an optional attribute is absent, the current value of that property is left
        // unchanged.
        if (node.Attributes[StringTable.Get(749742393)] != null)
            Dpi = int.Parse(node.Attributes[StringTable.Get(749742393)].Value);

        if (node.Attributes[StringTable.Get(749742403)] != null)
            RightToLeft = (bool)tc.ConvertFromString(node.Attributes[StringTable.Get(749742403)].Value);

        if (node.Attributes[StringTable.Get(749742429)] != null)
            Visible = (bool)tc.ConvertFromString(node.Attributes[StringTable.Get(749742429)].Value);
            
        if (node.Attributes[StringTable.Get(749742471)] != null)
            TextMultiStrokeColors = node.Attributes[StringTable.Get(749742471)].Value;

        if (node.Attributes[StringTable.Get(749742435)] != null)
            TextMultiStrokeWidths = node.Attributes[StringTable.Get(749742435)].Value;

        //now load actions 
        if (node.HasChildNodes) {
            // Only the first child is checked for the actions container; any other children are
            // ignored.
            var actionsNode = node.ChildNodes[0];
            if (actionsNode.Name == StringTable.Get(749742491)) {
                XmlNode actionNode = null;
                Action action = null;
                for (int i = 0; i < actionsNode.ChildNodes.Count; i++) {
                    actionNode = actionsNode.ChildNodes[i];
                    // ActionFromName maps the child's element name to a new action. A name it does
                    // not recognize returns null and that child is skipped. Loaded actions are
                    // appended to any already in the collection.
                    action = Action.ActionFromName(actionNode.Name);
                    if (action != null) {
                        action.LoadXmlNode(actionNode);
                        this.Actions.Add(action);
                        }
                    }//end for i
                }//end if is Actions
            }//end if for has childnodes
        }//end if is StarShapeElement
       	else
	    throw new Exception(StringTable.Get(749755929));
	    
        } 
        catch (Exception ex) {
        // Any failure, including the name mismatch above, is passed on to the caller.
        throw ex;
        }
        }//end LoadXmlNode

    }//end StarShapeElement
}
