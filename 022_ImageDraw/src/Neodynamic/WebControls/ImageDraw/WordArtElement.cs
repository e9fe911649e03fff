/*
 * Turns a text string into a stylized, optionally warped bitmap and keeps its settings across
 * postbacks and in XML. The properties hold the text, font, fills, stroke, alignment and shape;
 * the Font, ForeFill, StrokeFill and WordArtShape getters create their objects on first access, so
 * they never return null. GetBitmap first picks the text to draw, then scales size-related values
 * for a non-96 DPI and builds a StringFormat from Multiline, AutoSize and TextAlignment. It then
 * measures or takes a fixed canvas, draws through ImageEffects.DrawWordArt and crops when
 * auto-sizing, restoring the scaled values in its finally block. State leaves and returns through
 * two matched pairs of methods: SaveViewState/LoadViewState, which use keyed Pairs, and
 * ToXml/LoadXml, which use attributes; Clone copies every property by hand.
 */
using System;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw{
   
    /// <summary>
    /// A WordArtElement object is used to display text in a decorative and stylized form.     
    /// </summary>
    public class WordArtElement: Element, IBitmapRenderer, IStateManager {

        #region Fields

        /// <summary>
        /// Keys that tag each Pair in the view state list; LoadViewState switches on them, so every
        /// value must stay unique and unchanged between a save and the matching load. The negative
        /// keys belong to members this class uses but does not declare (Actions, Name, Width,
        /// Height, Dpi, Visible), and the positive ones to its own properties.
        /// </summary>
        private const int PropActions = -1;
        private const int PropName = -2;
        private const int PropWidth = -3;
        private const int PropHeight = -4;
        private const int PropDpi = -5;
        private const int PropVisible = -6;
        private const int PropX = 1;
        private const int PropY = 2;
        private const int PropTextVal = 3;
        private const int PropForeFill = 4;
        private const int PropStrokeFill = 5;
        private const int PropStrokeWidth = 6;
        private const int PropFont = 7;
        private const int PropAutoSize = 8;
        private const int PropMultiline = 9;
        private const int PropTextAlignment = 10;
        private const int PropDataTextField = 12;
        private const int PropDataTextFormatString = 13;
        private const int PropNullDisplayText = 14;
        private const int PropConvertEmptyStringToNull = 15;
        private const int PropWordArtShape = 16;

        /// <summary>
        /// Starts as an empty string, but the Text setter accepts null, and GetBitmap treats a null
        /// value as a case of its own.
        /// </summary>
        private string _TextVal;
        private Fill _ForeFill;
        private Fill _StrokeFill;
        private int _StrokeWidth;
        private bool _AutoSize;
        private bool _Multiline;
        private ContentAlignment _TextAlignment;
        /// <summary>
        /// Stays null until the Font getter first runs, which builds a default font at that point.
        /// </summary>
        private Font _FontOb;
        private string _DataTextField;
        private string _DataTextFormatString;
        private string _NullDisplayText;
        private bool _ConvertEmptyStringToNull;
        private WordArtShape _WordArtShape;

        #endregion

        #region Public

        /// <summary>
        /// Initializes a new instance of the WordArtElement class using default values.
        /// </summary>
        public WordArtElement() {
            // These defaults must match both the DefaultValue attributes and the skip tests in
            // SaveViewState: for example, AutoSize starts true and is saved only when false, and
            // ConvertEmptyStringToNull starts true and is saved only when false. Changing one
            // without the other makes a round trip lose values.
            _TextVal = string.Empty;
            
            _AutoSize = true;
            _TextAlignment = ContentAlignment.TopLeft;
            _DataTextField = string.Empty;
            _DataTextFormatString = string.Empty;
            _NullDisplayText = string.Empty;
            _ConvertEmptyStringToNull = true;
        }

        /// <summary>
        /// Gets or sets the Text
        /// </summary>
        [DescriptionAttribute("Gets or sets the text")]
        [DefaultValueAttribute("")]
        [CategoryAttribute("Appearance")]
        [EditorAttribute(typeof(MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        [ImageDrawProperty]
        public string Text {
            get { return _TextVal; }
            set { _TextVal = value; }
        }


        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a WordArtElement object.
        /// </summary>
        [Category("Data"),
         DefaultValue(""),
         ImageDrawProperty,
         Description("Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a WordArtElement object."),
         TypeConverter(typeof(DataSourceViewSchemaConverter))]
        public string DataTextField
        {
            get { return _DataTextField; }
            set { _DataTextField = value; }
        }

        /// <summary>
        /// Gets or sets the string that specifies the format in which the text for each WordArtElement object is rendered.
        /// </summary>
        [Category("Data"),
         DefaultValue(""),
         ImageDrawProperty,
         Description("Gets or sets the string that specifies the format in which the text for each WordArtElement object is rendered.")]
        public string DataTextFormatString
        {
            get { return _DataTextFormatString; }
            set { _DataTextFormatString = value; }
        }
        
        /// <summary>
        /// Gets or sets the text displayed for a field when the field's value is null.
        /// </summary>
        [Category("Behavior"), 
         DefaultValue(""),
         ImageDrawProperty, 
         Description("Gets or sets the text displayed for a field when the field's value is null.")]
        public string NullDisplayText
        {
            get { return _NullDisplayText; }
            set { _NullDisplayText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether empty string values ("") are automatically converted to null values when the data field is updated in the data source.
        /// </summary>
        [Category("Behavior"),
        DefaultValue(true),
        ImageDrawProperty,
        Description("Gets or sets a value indicating whether empty string values (\"\") are automatically converted to null values when the data field is updated in the data source.")]
        public bool ConvertEmptyStringToNull
        {
            get { return _ConvertEmptyStringToNull; }
            set { _ConvertEmptyStringToNull = value; }
        }



        /// <summary>
        /// Gets the font of the text
        /// </summary>
        [Description("Gets the font of the text")]
        [Category("Appearance")]
        [DefaultValueAttribute(typeof(Font), null)]
        [NotifyParentProperty(true)]
        [ImageDrawProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public Font Font {
            get {
                // The default font is created once at size 20, so later edits to its Size or Name
                // act on this single shared instance.
                if (_FontOb == null) {
                    _FontOb = new Font(StringTable.GetString(-684613310), (float)20.0);
                }
                return _FontOb;
            }
        }

        /// <summary>
        /// Gets the foreground fill of the text.
        /// </summary>
        [Description("Gets the foreground fill of the text.")]
        [Category("Appearance")]
        [DefaultValueAttribute(typeof(Fill), null)]
        [NotifyParentProperty(true)]
        [ImageDrawProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Fill ForeFill {
            get {
                if (_ForeFill == null) {
                    // Created lazily with a solid black fill; LoadViewState, LoadXml and Clone
                    // overwrite it in place through AssignFromString instead of replacing the
                    // object.
                    _ForeFill = new Fill(Color.Black);
                }
                return _ForeFill;
            }
        }


        /// <summary>
        ///  Gets the fill of the border along the outline of the text.
        /// </summary>
        [Description(" Gets the fill of the border along the outline of the text.")]
        [Category("Appearance")]
        [DefaultValueAttribute(typeof(Fill), null)]
        [NotifyParentProperty(true)]
        [ImageDrawProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Fill StrokeFill {
            get {
                if (_StrokeFill == null) {
                    // Also black by default; StrokeWidth starts at 0, which adds no padding around
                    // the text in GetBitmap.
                    _StrokeFill = new Fill(Color.Black);
                }
                return _StrokeFill;
            }
        }

        /// <summary>
        /// Gets or sets the width of the border along the outline of the text
        /// </summary>
        [DescriptionAttribute("Gets or sets the width of the border along the outline of the text")]
        [DefaultValueAttribute(0)]
        [CategoryAttribute("Appearance")]
        [ImageDrawProperty]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public int StrokeWidth {
            get { return _StrokeWidth; }
            set { _StrokeWidth = value; }
        }

        /// <summary>
        /// Gets or sets whether this WordArtElement object is automatically resized to display its entire contents.
        /// </summary>
        [DescriptionAttribute("Gets or sets whether this WordArtElement object is automatically resized to display its entire contents.")]
        [DefaultValueAttribute(true)]
        [CategoryAttribute("Appearance")]
        [ImageDrawProperty]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public bool AutoSize {
            get { return _AutoSize; }
            set { _AutoSize = value; }
        }

        /// <summary>
        /// Gets or sets whether the text can span more than one line.
        /// </summary>
        [DescriptionAttribute("Gets or sets whether the text can span more than one line.")]
        [DefaultValueAttribute(false)]
        [CategoryAttribute("Appearance")]
        [ImageDrawProperty]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public bool Multiline {
            get { return _Multiline; }
            set { _Multiline = value; }
        }
        
        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        [DescriptionAttribute("Gets or sets the alignment of the text.")]
        [DefaultValueAttribute(typeof(System.Drawing.ContentAlignment), "TopLeft")]
        [CategoryAttribute("Appearance")]
        [ImageDrawProperty]
        public System.Drawing.ContentAlignment TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }
        

        /// <summary>
        /// Gets the WordArt shape.
        /// </summary>
        [Description("Gets the WordArt shape.")]
        [Category("Appearance")]
        [DefaultValueAttribute(typeof(WordArtShape), null)]
        [NotifyParentProperty(true)]
        [ImageDrawProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WordArtShape WordArtShape
        {
            get
            {
                // Created on first access so that ApplyMarkup in LoadViewState, LoadXml and Clone
                // always has an instance to write into.
                if (_WordArtShape == null) {
                    _WordArtShape = new WordArtShape();
                }
                return _WordArtShape;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Explicit interface member, so it can be called only through IBitmapRenderer. It returns
        /// a new bitmap that the caller receives and must dispose, or null when there is no text to
        /// draw or when any step of measuring or drawing throws.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            
            //first, check if _TextVal is NULL. If thus, then NullDisplayText will be assigned _Text value for render...
            string textForRender;
            // Picks the text to draw. Example: Text is "" with ConvertEmptyStringToNull true and
            // NullDisplayText "n/a", so "n/a" is drawn. If ConvertEmptyStringToNull is false, ""
            // stays and the check below returns null. A null Text falls back to NullDisplayText
            // whatever ConvertEmptyStringToNull says.
            textForRender = this.Text;

            if (textForRender == null)
            {
                if (this.NullDisplayText != null)
                {
                    textForRender = this.NullDisplayText;
                }
            }
            else
            {
                if (textForRender.Length==0 && ConvertEmptyStringToNull && NullDisplayText != null)
                {
                    textForRender = this.NullDisplayText;
                }
            }

            // Nothing is drawn for empty text, which also prevents the zero-width bitmap that
            // auto-sizing would otherwise measure.
            if (textForRender == null || textForRender.Length == 0)
            {
                return null;
            }


            WordArtElement copyOfMe = null;

            // For a non-96 DPI the font size, stroke width, height and width are scaled in place
            // on this element through ImageLoader. The Clone call comes first so that copyOfMe
            // holds the unscaled values, and the finally block writes them back even when drawing
            // fails.
            if (this.Dpi != 96)
            {
                //make a copy of this element
                copyOfMe = this.Clone() as WordArtElement;

                //Now adjust wordart's properties to match DPI rate
                //1. change the font size to match DPI rate...
                this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

                //2. change the strokeWidth to match DPI rate...
                this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);

                //3 change the Height to match DPI rate...
                this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);

                //4. change the Width to match DPI rate...
                this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);
                
            }




            //1. First create a font ready to render...
            System.Drawing.Font font = null;

            // Holds the private collection that the custom font file is loaded into; it must
            // outlive the font made from it, so it is disposed last in the finally block.
            System.Drawing.Text.PrivateFontCollection _customFonts = null;

            // With no custom font file, the font is built from the Font settings; otherwise it is
            // built inside a fresh private font collection.
            if (this.Font.CustomFontFile == null || this.Font.CustomFontFile.Length==0)
            {
                font = this.Font.ToSystemFont();
            }
            else if (this.Font.CustomFontFile != null && this.Font.CustomFontFile.Length > 0)
            {
                _customFonts = new System.Drawing.Text.PrivateFontCollection();

                font = this.Font.ToSystemFontWithCollection(_customFonts);
            }
            else if (this.Font.Name !=null && this.Font.Name.Length>0)
            {
                font = this.Font.ToSystemFont();
            }
            else
            {
                font = SystemFonts.DefaultFont;
            }

           
            

            //2. Now measure the final bitmap size
            Bitmap imgTemp = null;
            StringFormat stFormat = null;

            try {
                // Any warp shape other than None turns auto-sizing off by writing the field
                // directly, so warped text is drawn into the fixed Width by Height canvas. The
                // change is not restored afterwards, so the element reports AutoSize false from
                // then on.
                if (this.WordArtShape.Shape != WarpShape.None)
                {
                    this._AutoSize = false;
                }

                // Built after the AutoSize override on purpose: getStringformat adds alignment and
                // word-ellipsis trimming only when AutoSize is false, so warped text gets them
                // too.
                stFormat = this.getStringformat();
               

                RectangleF redNoWrap = RectangleF.Empty;
                RectangleF redNoAutoSize = RectangleF.Empty;

                Size sizeOfloadedImg = Size.Empty;

                // Auto-size measures the text at the origin and rounds the bounds; a measured
                // 123.6 by 40.2 gives a 124 by 40 canvas before the stroke padding.
                if (this._AutoSize)
                {
                    redNoWrap = ImageEffects.MeasureTextBounds(textForRender, font, new PointF(), stFormat);
  
                    sizeOfloadedImg.Width = (int)Math.Round(redNoWrap.Width);
                    sizeOfloadedImg.Height = (int)Math.Round(redNoWrap.Height);
                   
                }
                else
                {
                    //in this case, we'll use the element's Width and Height ...
                    redNoAutoSize = new RectangleF(0, 0, this.Width, this.Height);
                   
                    sizeOfloadedImg.Width = this.Width;
                    sizeOfloadedImg.Height = this.Height;
                }

                // Pads the canvas by the stroke on each side. Example: width 124 and StrokeWidth 3
                // give 124 + 6 = 130, so the outline is not clipped at the edges.
                sizeOfloadedImg.Width += this.StrokeWidth * 2;
                sizeOfloadedImg.Height += this.StrokeWidth * 2;
               

                //Create an empty image large enough to fit the text using the desired fonts (3)...
                imgTemp = new Bitmap(sizeOfloadedImg.Width, sizeOfloadedImg.Height, PixelFormat.Format32bppArgb);

                // Gives the bitmap this element's DPI metadata, so that it matches the scaled font
                // and sizes.
                imgTemp.SetResolution(this.Dpi, this.Dpi);

                using (Graphics gTemp = Graphics.FromImage(imgTemp))
                {
                    // Starts from fully transparent pixels so that only the drawn text is opaque.
                    gTemp.Clear(Color.Transparent);

                    // A wrap width is passed only when auto-sizing multiline text, and it is the
                    // element's Width; in every other case 0 is passed. This reads the AutoSize
                    // property, which already reflects the warp-shape override above.
                    int _wrapSize = 0;
                    if (this.AutoSize && this.Multiline)
                    {
                        _wrapSize = this.Width;
                    }

                 

                    // In auto-size mode redNoAutoSize is still RectangleF.Empty, so the drawing
                    // routine gets an empty layout rectangle together with the measured canvas
                    // size.
                    ImageEffects.DrawWordArt(gTemp,
                        textForRender,
                        font,
                        this.ForeFill,
                        this.StrokeFill,
                        this.StrokeWidth,
                        stFormat,
                        redNoAutoSize,
                        _wrapSize,
                        this.WordArtShape,
                        sizeOfloadedImg);
                }

                Bitmap imgTarget;

                // Auto-size crops the padded canvas to the drawn pixels, copies the DPI onto the
                // result and disposes the larger temporary bitmap, so only the cropped image is
                // returned.
                if (this._AutoSize)
                {
                    //create a new bitmap with exact size
                    imgTarget = ImageEffects.CropToContent(imgTemp);
                    imgTarget.SetResolution(this.Dpi, this.Dpi);
                    
                    imgTemp.Dispose();
                    imgTemp = null;

                    return imgTarget;
                }
                else
                {
                    // In fixed mode the whole padded canvas is returned, including any transparent
                    // margin around the text.
                    return imgTemp;
                }
            }
            catch (Exception)
            {
                // Any failure while measuring, allocating or drawing yields null rather than an
                // exception; the finally block still runs the cleanup and the DPI restore.
                return null;
            }
            finally
            {
                // Disposes the string format and then the font made for this call, before the
                // private collection the font may have been loaded from.
                if (stFormat != null)
                {
                    stFormat.Dispose();
                }

                if (font != null)
                {
                    font.Dispose();
                }

                if (_customFonts != null)
                {
                    _customFonts.Dispose();
                }

                //restore font and other props to original values...
                if (this.Dpi != 96 && copyOfMe != null)
                {
                    this.Font.Size = copyOfMe.Font.Size;
                    this.StrokeWidth = copyOfMe.StrokeWidth;
                    this.Height = copyOfMe.Height;
                    this.Width = copyOfMe.Width;
                }
            }
           
        }
        #endregion

        #region Private
        /// <summary>
        /// Builds a new StringFormat that the caller owns and must dispose. NoWrap is set unless
        /// Multiline is on; alignment and EllipsisWord trimming are applied only when AutoSize is
        /// off, because a measured canvas has no spare room to align within.
        /// </summary>
        private StringFormat getStringformat()
        {
            StringFormat stFormat = new StringFormat();

            if (!this.Multiline)
            {
                stFormat.FormatFlags = StringFormatFlags.NoWrap;
            }

            if (!this.AutoSize)
            {
                stFormat.Alignment = this.alignmentToStringAlignment(_TextAlignment);
                stFormat.LineAlignment = this.alignmentToStringAlignmentVertical(_TextAlignment);
                stFormat.Trimming = StringTrimming.EllipsisWord;
            }
          
            
            return stFormat;
            
        }


        //converts a value of a ContentAlignment type to a StringAlignment type
        private StringAlignment alignmentToStringAlignment(ContentAlignment _alignment)
        {
            // Maps the column of a ContentAlignment to a horizontal StringAlignment: the Center
            // values give Center, the Right values give Far, and the Left values give Near.
            // Example: MiddleRight gives Far.
            if (_alignment == ContentAlignment.BottomCenter ||
                _alignment == ContentAlignment.MiddleCenter ||
                _alignment == ContentAlignment.TopCenter)
            {
                return StringAlignment.Center;
            }
            else if (_alignment == ContentAlignment.BottomRight ||
                    _alignment == ContentAlignment.MiddleRight ||
                    _alignment == ContentAlignment.TopRight)
            {
                return StringAlignment.Far;
            }
            else return StringAlignment.Near;
        }

        //converts a value of a ContentAlignment type to a vertical StringAlignment type
        private StringAlignment alignmentToStringAlignmentVertical(ContentAlignment _alignment)
        {
            // Maps the row of a ContentAlignment to a vertical StringAlignment: the Bottom values
            // give Far, the Middle values give Center, and the Top values give Near. Example:
            // MiddleRight gives Center, so together with the horizontal mapping the text sits at
            // the vertical middle of the right edge.
            if (_alignment == ContentAlignment.BottomCenter ||
                _alignment == ContentAlignment.BottomLeft ||
                _alignment == ContentAlignment.BottomRight)
            {
                return StringAlignment.Far;
            }
            else if (_alignment == ContentAlignment.MiddleCenter ||
                    _alignment == ContentAlignment.MiddleRight ||
                    _alignment == ContentAlignment.MiddleLeft)
            {
                return StringAlignment.Center;
            }
            else return StringAlignment.Near;
        }
        #endregion

        #region Views state

        /// <summary>
        /// Returns an ArrayList of Pairs, each tagged with a Prop key. Values equal to the
        /// constructor defaults are left out to keep the state small. Font, Actions, ForeFill,
        /// StrokeFill and WordArtShape are added on every call, because they are nested objects
        /// whose settings cannot be judged default by one comparison.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList allStates = new ArrayList();

            if (this.Name != string.Empty) {
                allStates.Add(new Pair(PropName, (string)this.Name));
            }

            if (this.X != 0) {
                allStates.Add(new Pair(PropX, (int)this.X));
            }

            if (this.Y != 0) {
                allStates.Add(new Pair(PropY, (int)this.Y));
            }

            if (this.Width != 0) {
                allStates.Add(new Pair(PropWidth, this.Width));
            }

            if (this.Height != 0) {
                allStates.Add(new Pair(PropHeight, this.Height));
            }

            if (this.Text != string.Empty)
            {
                allStates.Add(new Pair(PropTextVal, (string)this.Text));
            }

            if (this.StrokeWidth != 0) {
                allStates.Add(new Pair(PropStrokeWidth, (int)this.StrokeWidth));
            }

            //this state is required always!
            allStates.Add(new Pair(PropFont, (string)this.Font.ToInvariantString()));

            // The action list serializes itself, and its saved state is nested as the value of
            // this single pair.
            allStates.Add(new Pair(PropActions, this.Actions.SaveViewState()));


            //this state is required always!
            allStates.Add(new Pair(PropForeFill, (string)this.ForeFill.ToInvariantString()));

            //this state is required always!
            allStates.Add(new Pair(PropStrokeFill, (string)this.StrokeFill.ToInvariantString()));

            //AutoSize state
            if (this.AutoSize == false) {
                // Saved only when false, because the constructor's default is true.
                allStates.Add(new Pair(PropAutoSize, (bool)this.AutoSize));
            }

            //Multiline state
            if (this.Multiline) {
                allStates.Add(new Pair(PropMultiline, (bool)this.Multiline));
            }

            //TextAlignment state
            if (this.TextAlignment != ContentAlignment.TopLeft) {
                allStates.Add(new Pair(PropTextAlignment, (ContentAlignment)this.TextAlignment));
            }

            //DataTextField state
            if (this.DataTextField != string.Empty) {
                allStates.Add(new Pair(PropDataTextField, (string)this.DataTextField));
            }

            //DataTextFormatString state
            if (this.DataTextFormatString != string.Empty) {
                allStates.Add(new Pair(PropDataTextFormatString, (string)this.DataTextFormatString));
            }

            //NullDisplayText state
            if (this.NullDisplayText != string.Empty) {
                allStates.Add(new Pair(PropNullDisplayText, (string)this.NullDisplayText));
            }

            //ConvertEmptyStringToNull state
            if (this.ConvertEmptyStringToNull != true) {
                allStates.Add(new Pair(PropConvertEmptyStringToNull, (bool)this.ConvertEmptyStringToNull));
            }

            //Dpi state
            if (this.Dpi != 96) {
                // 96 is the DPI that GetBitmap treats as needing no scaling, so only other values
                // are stored.
                allStates.Add(new Pair(PropDpi, (int)this.Dpi));
            }

            //WordArtShape state
            allStates.Add(new Pair(PropWordArtShape, (string)this.WordArtShape.ToMarkup()));

            //Visible state
            if (this.Visible == false) {
                allStates.Add(new Pair(PropVisible, (bool)this.Visible));
            }

            return allStates;
        }
        

        /// <summary>
        /// Applies each Pair by its key, so their order in the list does not matter. Items that are
        /// not Pairs and keys with no matching case are skipped. Properties with no pair keep their
        /// current values, so a correct restore depends on this element still holding the
        /// constructor defaults that SaveViewState left out. A value of an unexpected type makes
        /// the cast throw.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ArrayList state = savedState as ArrayList;
                
                if (state != null)
                {
                    foreach (object item in state)
                    {
                        Pair p = item as Pair;

                        if (p != null)
                        {
                            switch ((int)p.First)
                            {
                                case PropName:
                                    {
                                        this.Name = (string)p.Second;
                                        break;
                                    }
                                case PropX:
                                    {
                                        this.X = (int)p.Second;
                                        break;
                                    }
                                case PropY:
                                    {
                                        this.Y = (int)p.Second;
                                        break;
                                    }
                                case PropWidth:
                                    {
                                        this.Width = (int)p.Second;
                                        break;
                                    }
                                case PropHeight:
                                    {
                                        this.Height = (int)p.Second;
                                        break;
                                    }
                                case PropTextVal:
                                    {
                                        this.Text = (string)p.Second;
                                        break;
                                    }
                                case PropForeFill:
                                    {
                                        // Writes into the existing fill object, which the getter
                                        // creates if needed, instead of replacing it.
                                        this.ForeFill.AssignFromString((string)p.Second);
                                        break;
                                    }
                                case PropStrokeFill:
                                    {
                                        this.StrokeFill.AssignFromString((string)p.Second);
                                        break;
                                    }
                                case PropStrokeWidth:
                                    {
                                        this.StrokeWidth = (int)p.Second;
                                        break;
                                    }
                                case PropFont:
                                    {
                                        // Loads the saved string form into the existing Font
                                        // object, so other references to that object see the
                                        // restored values.
                                        this.Font.LoadFromString((string)p.Second);
                                        break;
                                    }
                                case PropActions:
                                    {
                                        // Hands the nested state back to the action list, which
                                        // restores it.
                                        this.Actions.LoadViewState(p.Second);
                                        break;
                                    }
                                case PropAutoSize:
                                    {
                                        this.AutoSize = (bool)p.Second;
                                        break;
                                    }
                                case PropMultiline:
                                    {
                                        this.Multiline = (bool)p.Second;
                                        break;
                                    }
                                case PropTextAlignment:
                                    {
                                        this.TextAlignment = (ContentAlignment)p.Second;
                                        break;
                                    }
                                case PropDataTextField:
                                    {
                                        this.DataTextField = (string)p.Second;
                                        break;
                                    }
                                case PropDataTextFormatString:
                                    {
                                        this.DataTextFormatString = (string)p.Second;
                                        break;
                                    }
                                case PropNullDisplayText:
                                    {
                                        this.NullDisplayText = (string)p.Second;
                                        break;
                                    }
                                case PropConvertEmptyStringToNull:
                                    {
                                        this.ConvertEmptyStringToNull = (bool)p.Second;
                                        break;
                                    }
                                case PropDpi:
                                    {
                                        this.Dpi = (int)p.Second;
                                        break;
                                    }
                                case PropWordArtShape:
                                    {
                                        // Rebuilds the shape from the markup string that
                                        // SaveViewState produced with ToMarkup.
                                        this.WordArtShape.ApplyMarkup((string)p.Second);
                                        break;
                                    }
                                case PropVisible:
                                    {
                                        this.Visible = (bool)p.Second;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Element base abstract methods overriden

        
        /// <summary>
        /// Makes an independent copy: simple values are assigned, the fills and the shape are
        /// round-tripped through their string forms, the Font is copied field by field, and each
        /// action is cloned. GetBitmap relies on this copy to hold the unscaled Font.Size,
        /// StrokeWidth, Width and Height.
        /// </summary>
        public override Element Clone()
        {
            WordArtElement el = new WordArtElement();
            
            el.Name = this.Name;
            el.X = this.X;
            el.Y = this.Y;
            el.Width = this.Width;
            el.Height = this.Height;
            el.Text = this.Text;
            el.StrokeWidth = this.StrokeWidth;
            // Copying through a string gives the clone its own fill object, so later edits to one
            // element's fill do not affect the other.
            el.ForeFill.AssignFromString(this.ForeFill.ToString());
            el.StrokeFill.AssignFromString(this.StrokeFill.ToString());
            
            el.Font.Bold = this.Font.Bold;
            el.Font.CustomFontFile = this.Font.CustomFontFile;
            el.Font.CustomFontFileFamilyIndex = this.Font.CustomFontFileFamilyIndex;
            el.Font.Italic = this.Font.Italic;
            el.Font.Name = this.Font.Name;
            el.Font.Size = this.Font.Size;
            el.Font.Strikeout = this.Font.Strikeout;
            el.Font.Underline = this.Font.Underline;
            el.Font.Unit = this.Font.Unit;
            
            el.AutoSize = this.AutoSize;
            el.Multiline = this.Multiline;
            el.TextAlignment = this.TextAlignment;
            el.DataTextField = this.DataTextField;
            el.DataTextFormatString = this.DataTextFormatString;
            el.NullDisplayText = this.NullDisplayText;
            el.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
            el.Dpi = this.Dpi;
            // Rebuilds the clone's shape from this shape's string form rather than sharing the
            // object.
            el.WordArtShape.ApplyMarkup(this.WordArtShape.ToString());
            el.Visible = this.Visible;

            // Each action is cloned and added in order, so the clone applies the same effects in
            // the same sequence.
            for (int i = 0; i < this.Actions.Count; i++)
            {
                el.Actions.Add(this.Actions[i].Clone());
            }

            return el;
        }

        /// <summary>
        /// Builds a standalone element in a new XmlDocument; the attribute names come from
        /// StringTable and must be the same names that LoadXml looks up. Dpi and Visible are
        /// written only when they differ from 96 and true, and actions go into a single child
        /// element only when the list has entries.
        /// </summary>
        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();

            XmlElement root = doc.CreateElement(StringTable.GetString(-684617396));
            root.SetAttribute(StringTable.GetString(-684621200), this.Name.ToString());
            root.SetAttribute(StringTable.GetString(-684621301), this.X.ToString());
            root.SetAttribute(StringTable.GetString(-684621309), this.Y.ToString());
            root.SetAttribute(StringTable.GetString(-684621285), this.Width.ToString());
            root.SetAttribute(StringTable.GetString(-684621289), this.Height.ToString());

            // The Boolean TypeConverter writes "True" or "False", which LoadXml reads back with
            // the same converter.
            TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(System.Boolean));

            root.SetAttribute(StringTable.GetString(-684619902), boolConverter.ConvertToString(this.AutoSize));
            root.SetAttribute(StringTable.GetString(-684604838), boolConverter.ConvertToString(this.Multiline));
            root.SetAttribute(StringTable.GetString(-684621074), this.Font.ToString());
            root.SetAttribute(StringTable.GetString(-684603397), this.ForeFill.ToString());
            root.SetAttribute(StringTable.GetString(-684621163), this.StrokeFill.ToString());
            root.SetAttribute(StringTable.GetString(-684620480), this.StrokeWidth.ToString());
            root.SetAttribute(StringTable.GetString(-684620462), this.Text);
            // Writes the enum member name, which Enum.Parse in LoadXml turns back into the value.
            root.SetAttribute(StringTable.GetString(-684620435), this.TextAlignment.ToString());
            root.SetAttribute(StringTable.GetString(-684603510), this.WordArtShape.ToString());

            if (this.Dpi != 96) {
                root.SetAttribute(StringTable.GetString(-684620304), this.Dpi.ToString());
            }

            if (this.Visible == false) {
                root.SetAttribute(StringTable.GetString(-684620388), this.Visible.ToString());
            }

            if (this.Actions.Count>0) {
                XmlElement xActions = doc.CreateElement(StringTable.GetString(-684620718));

                IXmlHolder a = null;
                for (int i=0; i<this.Actions.Count; i++) {
                    a = this.Actions[i];
                    // Each action builds its XML in its own document, so ImportNode with deep set
                    // to true copies the whole subtree into this document before it can be
                    // appended.
                    xActions.AppendChild( doc.ImportNode( a.GetXml(), true));
                }

                root.AppendChild(xActions);
            }

            return root;
        }

        /// <summary>
        /// Accepts only a node whose name matches the element name written by ToXml; any other node
        /// raises an exception. Every attribute except Dpi and Visible is required: a missing one
        /// makes the Value access throw, and a non-numeric number makes Int32.Parse throw. Every
        /// exception is thrown on to the caller.
        /// </summary>
        internal override void LoadXml(XmlNode xmlNode) {
            
            try {
                //assign properties from XmlNode attributes' values...
                if (xmlNode.Name == StringTable.GetString(-684617396)) {
                    this.Name = xmlNode.Attributes[StringTable.GetString(-684621200)].Value;
                     this.X = Int32.Parse( xmlNode.Attributes[StringTable.GetString(-684621301)].Value);
                    this.Y = Int32.Parse(xmlNode.Attributes[StringTable.GetString(-684621309)].Value);
                    this.Height = Int32.Parse(xmlNode.Attributes[StringTable.GetString(-684621289)].Value);
                    this.Width = Int32.Parse(xmlNode.Attributes[StringTable.GetString(-684621285)].Value);
                    
                    TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(System.Boolean));

                    // Reads the "True" or "False" text written by ToXml through the same Boolean
                    // converter.
                    this.AutoSize = (bool)boolConverter.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684619902)].Value);
                    this.Multiline = (bool)boolConverter.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684604838)].Value);
                    this.Font.LoadFromString(xmlNode.Attributes[StringTable.GetString(-684621074)].Value);
                    this.ForeFill.AssignFromString(xmlNode.Attributes[StringTable.GetString(-684603397)].Value);
                    this.StrokeFill.AssignFromString(xmlNode.Attributes[StringTable.GetString(-684621163)].Value);
                    this.StrokeWidth =Int32.Parse(xmlNode.Attributes[StringTable.GetString(-684620480)].Value);
                    this.Text = xmlNode.Attributes[StringTable.GetString(-684620462)].Value;
                    this.TextAlignment = (ContentAlignment) Enum.Parse(typeof(ContentAlignment), xmlNode.Attributes[StringTable.GetString(-684620435)].Value);
                    this.WordArtShape.ApplyMarkup(xmlNode.Attributes[StringTable.GetString(-684603510)].Value);

                    // Dpi and Visible are optional because ToXml omits them at their defaults;
                    // when missing, the element keeps its current values.
                    if (xmlNode.Attributes[StringTable.GetString(-684620304)] != null) {
                        this.Dpi = Int32.Parse(xmlNode.Attributes[StringTable.GetString(-684620304)].Value);
                    }

                    if (xmlNode.Attributes[StringTable.GetString(-684620388)] != null) {
                        this.Visible = (bool)boolConverter.ConvertFromString(xmlNode.Attributes[StringTable.GetString(-684620388)].Value);
                    }

                    // Only the first child is checked for the actions element, which fits ToXml,
                    // since that element is the only child it ever writes.
                    if (xmlNode.HasChildNodes) {

                        XmlNode xActions = xmlNode.ChildNodes[0];

                        if (xActions.Name == StringTable.GetString(-684620718)) {
                            XmlNode xA = null;

                            Action a = null;
                            for (int i = 0; i < xActions.ChildNodes.Count; i++)
                            {
                                xA = xActions.ChildNodes[i];

                                // Action names with no matching type give null and are skipped.
                                // Loaded actions are added to the existing list, so loading into
                                // an element that already has actions keeps the old ones ahead of
                                // the new.
                                a = Action.CreateByName(xA.Name);

                                if (a != null) {
                                    ((IXmlHolder)a).SetXml(xA);
                                    this.Actions.Add(a);
                                }
                            }
                        }

                    }
                }
                else
                    throw new Exception(StringTable.GetString(-684603491));
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        #endregion
    }
}
