/*
 * Represents a text item on the ImageDraw canvas and turns it into pixels, either as a standalone
 * transparent 32-bit bitmap (IBitmapRenderer.GetBitmap) or drawn straight onto a caller's Graphics
 * at a given point (DrawText). Both paths work out the displayed string from Text, NullDisplayText
 * and ConvertEmptyStringToNull. When Dpi is not 96 they temporarily rescale font size, stroke
 * widths and the box, then build a StringFormat from the wrap, direction and alignment settings.
 * They measure the text through ImageEffects, hand it to the scaled or the styled drawing routine,
 * and restore the rescaled properties afterwards. The same property set is persisted three ways:
 * keyed Pairs for ASP.NET view state, XML attributes plus an Actions child, and a member-by-member
 * Clone, which the DPI code also uses as its snapshot of the unscaled values. A new property
 * therefore needs matching changes in all three and, if it affects size, in the DPI
 * save-and-restore blocks.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing.Design;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// This class represents a text in the canvas.
    /// Provide properties to set text, font, colors, alignment, among others. 
    /// </summary>
    /// <example>The following code adds a text to ImageDraw programmatically.
    /// <code>
    /// TextElement text1 = new TextElement("testing", 
    ///                                     new Font("Arial", 28), 
    ///                                     Color.Black, Color.Silver, 1);
    ///	text1.Name = "Text1";
    ///
    /// ImageDraw1.Elements.Add(text1);
    /// </code>
    /// </example>
    public class TextElement : Element, IBitmapRenderer, IStateManager
    {
        #region fields
        /// <summary>
        /// Raw text; it may be null through the Text setter, in which case rendering falls back to
        /// NullDisplayText.
        /// </summary>
        private string _text = string.Empty;
        private Color _foreColor = Color.Black;
        private Color _strokeColor = Color.Black;
        /// <summary>
        /// Outline width in pixels at 96 dpi; 0 means no single outline, and any value above 0 wins
        /// over MultiStrokeWidths when the measuring margins are chosen.
        /// </summary>
        private int _strokeWidth;
        /// <summary>
        /// Default true: the bitmap is sized from the measured text and then cropped instead of
        /// using Width and Height, and while it is true GetStringFormat applies no alignment or
        /// trimming.
        /// </summary>
        private bool _autoSize = true;
        /// <summary>
        /// When false, the StringFormat gets NoWrap, so the text stays on one line.
        /// </summary>
        private bool _multiline;
        private ContentAlignment _textAlignment = ContentAlignment.TopLeft;
        private TextRenderingHint _textQuality = TextRenderingHint.AntiAlias;
        /// <summary>
        /// May be null until the Font getter first creates an Arial 20 instance; Clone,
        /// LoadViewState and LoadXml write into this object rather than replacing it.
        /// </summary>
        private Font _font;
        private string _dataTextField = string.Empty;
        private string _dataTextFormatString = string.Empty;
        /// <summary>
        /// Substituted for a null Text, and for an empty Text while _convertEmptyStringToNull is
        /// true.
        /// </summary>
        private string _nullDisplayText = string.Empty;
        private bool _convertEmptyStringToNull = true;
        private bool _rightToLeft;
        /// <summary>
        /// Comma-separated outline colors, passed unchanged to ImageEffects together with the width
        /// list.
        /// </summary>
        private string _multiStrokeColors = string.Empty;
        /// <summary>
        /// Comma-separated integer outline widths; used as measuring margins only when _strokeWidth
        /// is 0 and IsValidMultiStrokeWidths accepts the list.
        /// </summary>
        private string _multiStrokeWidths = string.Empty;
        /// <summary>
        /// Starts at the enum's default value; anything other than TextSizing.None makes rendering
        /// scale the glyphs into Width and Height instead of using AutoSize.
        /// </summary>
        private TextSizing _sizing;
        #endregion

        #region ctors
        /// <summary>
        /// Returns a new instance of <see cref="TextElement"/>
        /// </summary>
        public TextElement() : this(0, 0, string.Empty, new Font("Arial", 20f), Color.Black, Color.Black, 0)
        {
        }

        /// <summary>
        /// Returns a new instance of <see cref="TextElement"/> given the text, font, fill and border settings
        /// </summary>
        /// <param name="text">string that contains the text</param>
        /// <param name="font">Font</param>
        /// <param name="foreColor">Fill-color</param>
        /// <param name="strokeColor">Border-color</param>
        /// <param name="strokeWidth">Border-width in pixels</param>
        public TextElement(string text, 
                            Font font,
                            Color foreColor,
                            Color strokeColor, 
                            int strokeWidth) : this(0, 0, text, font, foreColor, strokeColor, strokeWidth)
        {            
        }

        /// <summary>
        /// Every public constructor chains here. StrokeWidth goes through its property while the
        /// other values are stored straight into fields, and the font argument is stored as given
        /// rather than copied member by member.
        /// </summary>
        internal TextElement(int x, 
                            int y, 
                            string text, 
                            Font font,
                            Color foreColor,
                            Color strokeColor, 
                            int strokeWidth)
        {
            X = x;
            Y = y;
            _text = text;
            _font = font;
            _foreColor = foreColor;
            _strokeColor = strokeColor;
            this.StrokeWidth = strokeWidth;
        }

        #endregion
        
        #region interface properties

        /// <summary>
        /// Gets or sets the text
        /// </summary>
        [ImageDrawProperty]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", 
                typeof(System.Drawing.Design.UITypeEditor))]            
        [Description("Gets or sets the text")]
        [Category("Appearance")]
        public string Text
        {
            get { return _text; }
            // Null is accepted here; GetBitmap and DrawText then substitute NullDisplayText before
            // deciding whether anything is drawn.
            set { _text = value; }
        }

        #region data-binding properties 

        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind 
        /// to the TextElement's Text property.
        /// </summary>
        [Category("Data")]
        [DefaultValue("")]
        [ImageDrawProperty]
        [Description("Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a TextElement object.")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string DataTextField
        {
            get { return _dataTextField; }
            // Stored, cloned and kept in view state; nothing in this class reads it while
            // rendering.
            set { _dataTextField = value; }
        }

        /// <summary>
        /// Gets or sets the string that specifies the format in which the text is displayed.
        /// </summary>
        [Description("Gets or sets the string that specifies the format in which the text for each TextElement object is rendered.")]
        [Category("Data")]
        [DefaultValue("")]
        [ImageDrawProperty]
        public string DataTextFormatString
        {
            get { return _dataTextFormatString; }
            set { _dataTextFormatString = value; }
        }

        /// <summary>
        /// Gets or sets the text displayed for a field when the field's value is null.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("")]
        [ImageDrawProperty]
        [Description("Gets or sets the text displayed for a field when the field's value is null.")]            
        public string NullDisplayText
        {
            get { return _nullDisplayText; }
            set { _nullDisplayText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether empty string values ("") are automatically converted to null values when the data field is updated in the data source.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [ImageDrawProperty]
        [Description("Gets or sets a value indicating whether empty string values (\"\") are automatically converted to null values when the data field is updated in the data source.")]            
        public bool ConvertEmptyStringToNull
        {
            get { return _convertEmptyStringToNull; }
            // Only affects rendering here: when true, an empty Text is replaced by NullDisplayText
            // before the empty check that skips drawing.
            set { _convertEmptyStringToNull = value; }
        }


        #endregion

        /// <summary>
        /// Gets the font of the text
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Gets the font of the text")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(null)]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Font Font
        {
            get 
            {
                // Lazily creates an Arial 20 font, so callers never get null. There is no setter,
                // so changes go through the returned object's members, as Clone and LoadViewState
                // do.
                if (_font == null)
                    _font = new Font("Arial", 20);

                return _font; 
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the text
        /// </summary>
        [Description("Gets or sets the foreground color of the text")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue(typeof(Color), "Black")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the border along the outline of the text
        /// </summary>
        [Description("Gets or sets the color of the border along the outline of the text")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue(typeof(Color), "Black")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color StrokeColor
        {
            get { return _strokeColor; }
            set { _strokeColor = value; }
        }


        /// <summary>
        /// Gets or sets the width of the border along the outline of the text
        /// </summary>
        [Description("Gets or sets the width of the border along the outline of the text")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int StrokeWidth
        {
            get { return _strokeWidth; }
            // Besides enabling the outline, a value above 0 also makes the DPI code scale
            // Font.Size even when AutoSize is on.
            set { _strokeWidth = value; }
        }

        /// <summary>
        /// Gets or sets whether this TextElement is automatically resized to display its entire contents.
        /// </summary>
        [Description("Gets or sets whether this TextElement object is automatically resized to display its entire contents.")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool AutoSize
        {
            get { return _autoSize; }
            // In GetBitmap, AutoSize only matters while Sizing is None; it also turns off
            // alignment and trimming in GetStringFormat and decides whether the bitmap gets the
            // Dpi resolution and cropping.
            set { _autoSize = value; }
        }

        /// <summary>
        /// Gets or sets whether the text can span more than one line.
        /// </summary>
        [Description("Gets or sets whether the text can span more than one line.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Multiline
        {
            get { return _multiline; }
            // With AutoSize on and a nonzero Width, true makes measuring wrap at Width and passes
            // Width to DrawStyledText as the alignment width.
            set { _multiline = value; }
        }

        /// <summary>
        /// Gets or sets the quality of the text.
        /// </summary>
        [Description("Gets or sets the quality of the text.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(typeof(TextRenderingHint), "AntiAlias")]
        public TextRenderingHint TextQuality
        {
            get { return _textQuality; }
            // Handed to ImageEffects as the text rendering hint for drawing.
            set { _textQuality = value; }
        }

        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        [Description("Gets or sets the alignment of the text.")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue(typeof(ContentAlignment), "TopLeft")]            
        public ContentAlignment TextAlignment
        {
            get { return _textAlignment; }
            // Mapped to horizontal and vertical StringAlignment by GetAlignment and
            // GetLineAlignment, but only when AutoSize is false.
            set { _textAlignment = value; }
        }

        /// <summary>
        /// Gets or sets whether the text should draw right-to-left for RTL languages.
        /// </summary>
        [Description("Gets or sets whether the text should draw right-to-left for RTL languages.")]
        [Category("Behavior")]            
        [ImageDrawProperty]
        [DefaultValue(false)]
        public bool RightToLeft
        {
            get { return _rightToLeft; }
            // Adds DirectionRightToLeft to the StringFormat flags in GetStringFormat.
            set { _rightToLeft = value; }
        }

        /// <summary>
        /// Gets or sets the serie of colors of the borders along the outline of the text. 
        /// The colors must be specified in hexadecimal (hex) notation for the combination of Red, Green, and Blue channel values (RGB). Colors must be also separated by commas.
        /// </summary>
        [Description("Gets or sets the serie of colors of the borders along the outline of the text. The colors must be specified in hexadecimal (hex) notation for the combination of Red, Green, and Blue channel values (RGB). Colors must be also separated by commas.")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string MultiStrokeColors
        {
            get { return _multiStrokeColors; }
            // Not parsed in this class; handed as is to DrawScaledText and DrawStyledText.
            set { _multiStrokeColors = value; }
        }


        /// <summary>
        /// Gets or sets the widths of the borders along the outline of the text. 
        /// The widths of the borders must be specified as integer numbers and separated by commas.
        /// </summary>
        [Description("Gets or sets the widths of the borders along the outline of the text. The widths of the borders must be specified as integer numbers and separated by commas.")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string MultiStrokeWidths
        {
            get { return _multiStrokeWidths; }
            // Rewritten by ResetMultiStrokeWidths for the duration of a non-96-dpi render and
            // restored from the clone afterwards.
            set { _multiStrokeWidths = value; }
        }		

        /// <summary>
        /// Gets or sets the text sizing.
        /// </summary>
        [Description("Gets or sets the text sizing.")]
        [Category("Appearance")]            
        [ImageDrawProperty]
        [DefaultValue(TextSizing.None)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TextSizing Sizing
        {
            get { return _sizing; }
            // Takes precedence over AutoSize in both GetBitmap and DrawText.
            set { _sizing = value; }
        }
        #endregion

        #region BitmapGDI implementation
        /// <summary>
        /// Returns a new transparent 32bpp bitmap of the text, or null when the resolved text is
        /// empty or any step throws; the caller owns the result. Sizing decides the bitmap size
        /// first, then AutoSize; otherwise Width by Height is used. Both auto cases are cropped to
        /// the drawn content at the end.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            System.Drawing.Font f;

            // Resolve the displayed string. A null Text uses NullDisplayText; an empty Text uses
            // it only when ConvertEmptyStringToNull is set. Example: Text "" with NullDisplayText
            // "n/a" draws "n/a", while with ConvertEmptyStringToNull false nothing is drawn.
            string inText = this.Text;

            if (inText == null)
            {
                if (this.NullDisplayText != null)
                    inText = this.NullDisplayText;

            }
            else if (inText.Length == 0 && this.ConvertEmptyStringToNull && this.NullDisplayText != null)
                inText = this.NullDisplayText;

            // Nothing to draw, so no bitmap; callers get null and must handle it.
            if (inText == null || inText.Length == 0)
                return null;


            //check if Dpi different than default 96 dpi.
            //make a clone of TextElement only to get actual size when drawing at higher or less dpi
            TextElement txt = null;
            // The clone keeps the unscaled values so the finally block can put them back. The
            // element itself is changed in place for the whole render, so any code reading it
            // during the call sees the scaled values.
            if (this.Dpi != 96)
            {
                txt = this.Clone() as TextElement;

                // Font size is scaled except when AutoSize is on without an outline; that case
                // passes Dpi to the measuring calls below instead.
                if ((this.AutoSize && this.StrokeWidth > 0) || !this.AutoSize)
                    this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

                // Stroke width and box are converted with ImageLoader.DpiToPixels so they stay in
                // proportion with the scaled font.
                this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
                this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
                this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);


                //Reset MultiStrokeWidths given this.Dpi is different than default 96dpi
                this.MultiStrokeWidths = ResetMultiStrokeWidths(this.MultiStrokeWidths);

            }


            // f is set to null before the try so the finally can tell whether a font was created.
            f = null;
            try
            {
                // The private collection lives only for this render; ToSystemFontWithCollection
                // loads into it when a custom font file is set.
                using (PrivateFontCollection fc = new PrivateFontCollection())
                {
                    // A custom font file selects the collection-based conversion; otherwise the
                    // font is converted from its own settings by ToSystemFont.
                    if (this.Font.CustomFontFile == null || this.Font.CustomFontFile.Length == 0)
                    {
                        f = this.Font.ToSystemFont();
                    }
                    else if (this.Font.CustomFontFile != null && this.Font.CustomFontFile.Length > 0)
                    {
                        f = this.Font.ToSystemFontWithCollection(fc);
                    }
                    else if (this.Font.Name != null && this.Font.Name.Length > 0)
                    {
                        f = this.Font.ToSystemFont();
                    }
                    else
                    {
                        f = SystemFonts.DefaultFont;
                    }

                    // The StringFormat depends on Multiline, RightToLeft, AutoSize and
                    // TextAlignment; it is disposed when this block ends.
                    using (StringFormat sf = GetStringFormat())
                    {
                        RectangleF txtBounds = RectangleF.Empty;
                        RectangleF drawingRect = RectangleF.Empty;
                        Size DrawingSize = Size.Empty;

                        // Stays true except in the AutoSize branch without outlines, where plain
                        // string measuring replaces outline bounds.
                        bool fixLocationInGraphics = true;
                        // Holds either the single StrokeWidth as text or the MultiStrokeWidths
                        // list; it stays null when there is no outline.
                        string margins = null;
                        // Horizontal and vertical scale factors, left at 1 unless Sizing applies.
                        float sW = 1, sH = 1;

                        // Sizing mode: measure the text with the current font, then derive the
                        // scale factors from the target box.
                        if (this.Sizing != TextSizing.None)
                        {
                            if (this.StrokeWidth > 0 || IsValidMultiStrokeWidths(this.MultiStrokeWidths))
                            {
                                //always indivudual stroke spacing
                                margins = (this.StrokeWidth > 0) ? this.StrokeWidth.ToString() : this.MultiStrokeWidths;

                                // Outline bounds include the stroke margins, so the scale factors
                                // below fit the outlined shape, not just the glyphs, into the box.
                                txtBounds = ImageEffects.MeasureOutlinedTextBounds(inText, f, PointF.Empty, sf, margins);
                            }
                            else
                            {
                                txtBounds = ImageEffects.MeasureTextBounds(inText, f, PointF.Empty, sf);
                            }

                            // Stretch uses independent factors. Example: a 300x60 box and measured
                            // bounds of 150x40 give sW 2 and sH 1.5, and the bitmap is exactly
                            // 300x60.
                            if (this.Sizing == TextSizing.Stretch)
                            {
                                sW = (float)this.Width / txtBounds.Width;
                                sH = (float)this.Height / txtBounds.Height;
                                DrawingSize.Width = this.Width;
                                DrawingSize.Height = this.Height;
                            }
                            else if (this.Sizing == TextSizing.FitToWidth)
                            {
                                // FitToWidth keeps the aspect ratio. Bounds of 150x40 in a
                                // 300-wide box give sW = sH = 2 and a bitmap 300 wide by
                                // round(40*2) = 80 high; Height is ignored.
                                sW = (float)this.Width / txtBounds.Width;
                                sH = sW;
                                DrawingSize.Width = this.Width;
                                DrawingSize.Height = (int)Math.Round(txtBounds.Height * sH);
                            }
                            else //FitToHeight
                            {
                                // Any other Sizing value is treated as FitToHeight. Bounds of
                                // 150x40 with Height 60 give sH = sW = 1.5 and a width of
                                // round(150*1.5) = 225.
                                sH = (float)this.Height / txtBounds.Height;
                                sW = sH;
                                DrawingSize.Height = this.Height;
                                DrawingSize.Width = (int)Math.Round(txtBounds.Width * sW);
                            }
                        }
                        else if (this.AutoSize)
                        {
                            // AutoSize: the bitmap is made as large as the measured text, and
                            // outlined text again uses outline bounds with margins.
                            if (this.StrokeWidth > 0 || IsValidMultiStrokeWidths(this.MultiStrokeWidths))
                            {
                                //always indivudual stroke spacing
                                margins = (this.StrokeWidth > 0) ? this.StrokeWidth.ToString() : this.MultiStrokeWidths;

                                txtBounds = ImageEffects.MeasureOutlinedTextBounds(inText, f, PointF.Empty, sf, margins);
                            }
                            else
                            {
                                // Plain text is measured at the target Dpi rather than with a
                                // scaled font size. It wraps at Width only when Multiline is on
                                // and Width is nonzero; otherwise it is measured as one unwrapped
                                // run.
                                fixLocationInGraphics = false;
                                if (!this.Multiline || this.Width == 0)
                                    txtBounds.Size = ImageEffects.MeasureStringAtResolution(inText, f, sf, this.Dpi);
                                else
                                    txtBounds.Size = ImageEffects.MeasureStringWrapped(inText, f, this.Width, sf, this.Dpi);
                            }

                            // Bounds are rounded to whole pixels, so 120.4 x 31.6 becomes 120 x
                            // 32. A zero size makes the Bitmap constructor throw, which the catch
                            // turns into null.
                            DrawingSize.Width = (int)Math.Round(txtBounds.Width);
                            DrawingSize.Height = (int)Math.Round(txtBounds.Height);
                        }
                        else
                        {
                            // Fixed box: text is drawn into a rectangle at the origin of a Width
                            // by Height bitmap, with the StringFormat's alignment and ellipsis
                            // trimming in effect.
                            drawingRect = new RectangleF(0, 0, this.Width, this.Height);

                            DrawingSize.Width = this.Width;
                            DrawingSize.Height = this.Height;
                        }

                        // Format32bppArgb keeps an alpha channel, so the cleared background stays
                        // transparent.
                        Bitmap b = new Bitmap(DrawingSize.Width, DrawingSize.Height, PixelFormat.Format32bppArgb);

                        // Only the auto-sized and scaled bitmaps carry the Dpi resolution; a fixed
                        // box keeps the Bitmap default.
                        if (this.AutoSize || this.Sizing != TextSizing.None)
                            b.SetResolution(this.Dpi, this.Dpi);


                        using (Graphics g = Graphics.FromImage(b))
                        {
                            g.Clear(Color.Transparent);

                            // Sizing draws through DrawScaledText with the measured bounds and
                            // scale factors; the single StrokeColor is not passed on this path,
                            // only the margins and MultiStrokeColors.
                            if (this.Sizing != TextSizing.None)
                            {
                                ImageEffects.DrawScaledText(g,
                                                    inText,
                                                    f,
                                                    this.ForeColor,
                                                    sf,
                                                    this.TextQuality,
                                                    margins,
                                                    this.MultiStrokeColors,
                                                    sW,
                                                    sH,
                                                    txtBounds);
                            }
                            else
                            {
                                //if autosize and multiline need to pass the proper width of the textelement given text alignment, needs to make a correction here.
                                //otherwise when aligning without a proper textelment's width constraint, the text alignment will use the width of the bitmap which is 
                                //determined by autosize. 
                                int newWidth = 0;
                                if (this.AutoSize && this.Multiline)
                                    newWidth = this.Width;

                                // Styled path: fill and outline are drawn in drawingRect, which is
                                // empty for AutoSize and the full box otherwise.
                                ImageEffects.DrawStyledText(g,
                                                    inText,
                                                    f,
                                                    this.ForeColor,
                                                    this.StrokeColor,
                                                    this.StrokeWidth,
                                                    sf,
                                                    this.TextQuality,
                                                    drawingRect,
                                                    fixLocationInGraphics,
                                                    newWidth,
                                                    this.Dpi,
                                                    this.MultiStrokeWidths,
                                                    this.MultiStrokeColors);
                            }

                        }

                        // Auto-sized and scaled bitmaps are trimmed to their drawn pixels and the
                        // uncropped bitmap is disposed, so only the cropped copy leaves this
                        // method.
                        if (this.AutoSize || this.Sizing != TextSizing.None)
                        {
                            Bitmap cropped = ImageEffects.CropToContent(b);
                            // Resolution is set again on the cropped copy because it is a separate
                            // bitmap.
                            cropped.SetResolution(this.Dpi, this.Dpi);

                            b.Dispose();
                            b = null;

                            return cropped;
                        }
                        else
                            return b;

                    }
                }
            }
            catch
            {
                // Any failure, such as a zero-sized bitmap or a font that cannot be created,
                // yields null instead of an exception; the finally block still runs first.
                return null;
            }
            finally
            {
                // The converted System.Drawing font is disposed in every case, after drawing has
                // finished with it.
                if (f != null)
                {
                    f.Dispose();
                    f = null;
                }


                // Put back the values saved in the clone, under the same font-size condition used
                // when scaling, so the element looks unchanged after the call even when it failed.
                if (this.Dpi != 96 && txt != null)
                {
                    //restore values if Dpi different from default when finishing drawing this.

                    if ((this.AutoSize && this.StrokeWidth > 0) || !this.AutoSize)
                        this.Font.Size = txt.Font.Size;

                    this.StrokeWidth = txt.StrokeWidth;
                    this.Height = txt.Height;
                    this.Width = txt.Width;
                    this.MultiStrokeWidths = txt.MultiStrokeWidths;
                }

            }
        }

        #endregion

        /// <summary>
        /// Draws the text directly on the caller's Graphics at (x, y) instead of making a bitmap;
        /// the caller keeps ownership of g. It follows GetBitmap's text resolution, DPI scaling and
        /// font choice but has no AutoSize measuring or cropping. Without Sizing, the text goes
        /// into the Width by Height box placed at (x, y). Errors end the call silently.
        /// </summary>
        internal void DrawText(Graphics g, float x, float y)
        {
            System.Drawing.Font f;

            // Same null and empty substitution as GetBitmap; an empty result draws nothing.
            string inText = this.Text;

            if (inText == null)
            {
                if (this.NullDisplayText != null)
                    inText = this.NullDisplayText;

            }
            else if (inText.Length == 0 && this.ConvertEmptyStringToNull && this.NullDisplayText != null)
                inText = this.NullDisplayText;

            if (inText == null || inText.Length == 0)
                return;


            //check if Dpi different than default 96 dpi.
            //make a clone of TextElement only to get actual size when drawing at higher or less dpi
            TextElement txt = null;
            // Same temporary DPI rescaling as GetBitmap, undone in the finally block.
            if (this.Dpi != 96)
            {
                txt = this.Clone() as TextElement;

                if ((this.AutoSize && this.StrokeWidth > 0) || !this.AutoSize)
                    this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

                this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
                this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
                this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);


                //Reset MultiStrokeWidths given this.Dpi is different than default 96dpi
                this.MultiStrokeWidths = ResetMultiStrokeWidths(this.MultiStrokeWidths);

            }


            f = null;
            try
            {
                using (PrivateFontCollection fc = new PrivateFontCollection())
                {
                    if (this.Font.CustomFontFile == null || this.Font.CustomFontFile.Length == 0)
                    {
                        f = this.Font.ToSystemFont();
                    }
                    else if (this.Font.CustomFontFile != null && this.Font.CustomFontFile.Length > 0)
                    {
                        f = this.Font.ToSystemFontWithCollection(fc);
                    }
                    else if (this.Font.Name != null && this.Font.Name.Length > 0)
                    {
                        f = this.Font.ToSystemFont();
                    }
                    else
                    {
                        f = SystemFonts.DefaultFont;
                    }

                    using (StringFormat sf = GetStringFormat())
                    {
                        RectangleF txtBounds = RectangleF.Empty;
                        // Holds the target rectangle at (x, y) for the styled path; it stays empty
                        // when Sizing applies.
                        RectangleF DrawingSize = RectangleF.Empty;
                        string margins = null;
                        // Never cleared in this method, since it has no AutoSize measuring branch.
                        bool fixLocationInGraphics = true;

                        float sW = 1, sH = 1;

                        // Scale factors are computed as in GetBitmap; no bitmap size is needed
                        // because the caller's surface is used.
                        if (this.Sizing != TextSizing.None)
                        {
                            if (this.StrokeWidth > 0 || IsValidMultiStrokeWidths(this.MultiStrokeWidths))
                            {
                                //always indivudual stroke spacing
                                margins = (this.StrokeWidth > 0) ? this.StrokeWidth.ToString() : this.MultiStrokeWidths;

                                txtBounds = ImageEffects.MeasureOutlinedTextBounds(inText, f, PointF.Empty, sf, margins);
                            }
                            else
                            {
                                txtBounds = ImageEffects.MeasureTextBounds(inText, f, PointF.Empty, sf);
                            }


                            if (this.Sizing == TextSizing.Stretch)
                            {
                                sW = (float)this.Width / txtBounds.Width;
                                sH = (float)this.Height / txtBounds.Height;
                            }
                            else if (this.Sizing == TextSizing.FitToWidth)
                            {
                                sW = (float)this.Width / txtBounds.Width;
                                sH = sW;
                            }
                            else //FitToHeight
                            {
                                sH = (float)this.Height / txtBounds.Height;
                                sW = sH;
                            }

                        }
                        else
                        {
                            DrawingSize = new RectangleF(x, y, this.Width, this.Height);
                        }


                        if (this.Sizing != TextSizing.None)
                        {
                            //shift x, y from the image, for this draw only: the caller's
                            //graphics state is restored afterwards
                            System.Drawing.Drawing2D.GraphicsState gState = g.Save();
                            g.TranslateTransform(x, y);

                            ImageEffects.DrawScaledText(g,
                                                inText,
                                                f,
                                                this.ForeColor,
                                                sf,
                                                this.TextQuality,
                                                margins,
                                                this.MultiStrokeColors,
                                                sW,
                                                sH,
                                                txtBounds);
                            // Restoring the saved state right after drawing leaves the caller's
                            // transform as it was for later drawing.
                            g.Restore(gState);
                        }
                        else
                        {
                            // Unlike GetBitmap, the alignment width is always 0 and
                            // fixLocationInGraphics stays true.
                            ImageEffects.DrawStyledText(g,
                                                inText,
                                                f,
                                                this.ForeColor,
                                                this.StrokeColor,
                                                this.StrokeWidth,
                                                sf,
                                                this.TextQuality,
                                                DrawingSize,
                                                fixLocationInGraphics,
                                                0,
                                                this.Dpi,
                                                this.MultiStrokeWidths,
                                                this.MultiStrokeColors);
                        }

                    }
                }
            }
            catch
            {
                // Failures are swallowed; the finally block still disposes the font and restores
                // the DPI-scaled values.
                return;
            }
            finally
            {
                if (f != null)
                {
                    f.Dispose();
                    f = null;
                }

                if (this.Dpi != 96 && txt != null)
                {
                    //restore values if Dpi different from default when finishing drawing this.
                    if ((this.AutoSize && this.StrokeWidth > 0) || !this.AutoSize)
                        this.Font.Size = txt.Font.Size;
                    this.StrokeWidth = txt.StrokeWidth;
                    this.Height = txt.Height;
                    this.Width = txt.Width;
                    this.MultiStrokeWidths = txt.MultiStrokeWidths;
                }

            }

        }


        /// <summary>
        /// Rescales each comma-separated width by Dpi/96 and joins the results with commas. Empty
        /// entries are dropped by the split, and any entry int.Parse rejects becomes 0. Example at
        /// Dpi 192: "2,,3,x" yields "4,6,0". At 96 dpi, or for null or empty input, the value is
        /// returned unchanged.
        /// </summary>
        private string ResetMultiStrokeWidths(string multiStrokeWidths)
        {
            if (Dpi == 96)
                return multiStrokeWidths;
            
            if (string.IsNullOrEmpty(multiStrokeWidths))
                return multiStrokeWidths;

            string modMultiStrokeWidths = multiStrokeWidths;

            string[] ws = modMultiStrokeWidths.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            string resetValue = multiStrokeWidths;

            // If every entry was empty, as in ",,", the input string is returned as is.
            if (ws.Length > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                for (int i = 0; i < ws.Length; i++)
                {
                    try
                    {
                        sb.Append(int.Parse(ws[i]) * Dpi / 96);
                    }
                    catch
                    {
                        sb.Append('0');
                    }

                    // A comma goes between entries only, never after the last one.
                    if (i < ws.Length - 1)
                        sb.Append(',');
                }
                resetValue = sb.ToString();

            }

            return resetValue;

        }

        

        /// <summary>
        /// True only when the string is non-empty and every non-empty comma-separated entry parses
        /// as Int32. Examples: "2,,4" is valid because the empty entry is dropped, "2,a" is not,
        /// and "," has no entries and is not.
        /// </summary>
        private static bool IsValidMultiStrokeWidths(string multiStrokeWidths)
        {
            bool res = false;

            if (string.IsNullOrEmpty(multiStrokeWidths))
                return res;

            string modMultiStrokeWidths = multiStrokeWidths;

            string[] ws = modMultiStrokeWidths.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (ws.Length > 0)
            {
                foreach (string w in ws)
                {
                    try
                    {
                        Int32.Parse(w);
                    }
                    catch
                    {
                        return false;
                    }
                }

                res = true;
            }

            return res;

        }


        #region IStateManager

        /// <summary>
        /// Packs state as an ArrayList of Pair(key, value), and the keys must stay in step with
        /// LoadViewState's switch. Most properties are written only when they differ from their
        /// defaults. Font (key 7, as an invariant string) and Actions (key -1) are written every
        /// time.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList state = new ArrayList();

            //only save if has been set to minimize viewstate footprint
            if (this.Name != String.Empty)
                state.Add(new Pair(-2, this.Name));

            if (this.X != 0)
                state.Add(new Pair(1, this.X));

            if (this.Y != 0)
                state.Add(new Pair(2, this.Y));

            if (this.Width != 0)
                state.Add(new Pair(-3, this.Width));

            if (this.Height != 0)
                state.Add(new Pair(-4, this.Height));


            // Empty Text is skipped; a null Text is not equal to string.Empty, so it is stored as
            // null and comes back as null through the string cast.
            if (this.Text != string.Empty)
                state.Add(new Pair(3, this.Text));

            if (this.ForeColor != Color.Black)
                state.Add(new Pair(4, this.ForeColor));

            if (this.StrokeColor != Color.Black)
                state.Add(new Pair(5, this.StrokeColor));

            if (this.StrokeWidth != 0)
                state.Add(new Pair(6, this.StrokeWidth));

            state.Add(new Pair(7, this.Font.ToInvariantString()));

            //save actions
            state.Add(new Pair(-1, this.Actions.SaveViewState()));

            //its property default is true, need to save only if false.
            if (this.AutoSize != true)
                state.Add(new Pair(8, this.AutoSize));

            //its property default is false, need to save only if true
            if (this.Multiline != false)
                state.Add(new Pair(9, this.Multiline));

            if (this.TextAlignment != ContentAlignment.TopLeft)
                state.Add(new Pair(10, this.TextAlignment));

            if (this.TextQuality != TextRenderingHint.AntiAlias)
                state.Add(new Pair(11, this.TextQuality));

            if (this.DataTextField != string.Empty)
                state.Add(new Pair(12, this.DataTextField));

            if (this.DataTextFormatString != string.Empty)
                state.Add(new Pair(13, this.DataTextFormatString));

            if (this.NullDisplayText != string.Empty)
                state.Add(new Pair(14, this.NullDisplayText));

            if (this.ConvertEmptyStringToNull != true)
                state.Add(new Pair(15, this.ConvertEmptyStringToNull));

            if (this.Dpi != 96)
                state.Add(new Pair(-5, this.Dpi));

            if (this.RightToLeft == true)
                state.Add(new Pair(16, this.RightToLeft));

            if (this.Visible == false)
                state.Add(new Pair(-6, this.Visible));

            if (this.MultiStrokeColors != string.Empty)
                state.Add(new Pair(17, this.MultiStrokeColors));

            if (this.MultiStrokeWidths != string.Empty)
                state.Add(new Pair(18, this.MultiStrokeWidths));

            if (this.Sizing != TextSizing.None)
                state.Add(new Pair(19, this.Sizing));


            return state;
        }

        /// <summary>
        /// Applies each Pair in list order by its key. Unknown keys and non-Pair items are skipped,
        /// and properties absent from the list keep their current values. A null or non-ArrayList
        /// state does nothing. Each value is cast to the type SaveViewState wrote, so a mismatched
        /// value throws InvalidCastException.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                ArrayList savedState = state as ArrayList;

                if (savedState != null)
                {
                    Pair pair;

                    for (int i = 0; i < savedState.Count; i++)
                    {
                        pair = savedState[i] as Pair;

                        if (pair != null)
                        {
                            // A new property needs an unused key here and the same key in
                            // SaveViewState.
                            switch ((int)pair.First)
                            {
                                case -2:
                                    this.Name = (string)pair.Second;
                                    break;
                                case 1:
                                    this.X = (int)pair.Second;
                                    break;
                                case 2:
                                    this.Y = (int)pair.Second;
                                    break;
                                case -3:
                                    this.Width = (int)pair.Second;
                                    break;
                                case -4:
                                    this.Height = (int)pair.Second;
                                    break;
                                case 3:
                                    this.Text = (string)pair.Second;
                                    break;
                                case 4:
                                    this.ForeColor = (Color)pair.Second;
                                    break;
                                case 5:
                                    this.StrokeColor = (Color)pair.Second;
                                    break;
                                case 6:
                                    this.StrokeWidth = (int)pair.Second;
                                    break;
                                case 7:
                                    // Overwrites the existing font object from its string form
                                    // rather than replacing it.
                                    this.Font.LoadFromString((string)pair.Second);
                                    break;
                                case -1:
                                    // Hands the nested state back to the Actions collection to
                                    // restore.
                                    this.Actions.LoadViewState(pair.Second);
                                    break;
                                case 8:
                                    this.AutoSize = (bool)pair.Second;
                                    break;
                                case 9:
                                    this.Multiline = (bool)pair.Second;
                                    break;
                                case 10:
                                    this.TextAlignment = (ContentAlignment)pair.Second;
                                    break;
                                case 11:
                                    this.TextQuality = (TextRenderingHint)pair.Second;
                                    break;
                                case 12:
                                    this.DataTextField = (string)pair.Second;
                                    break;
                                case 13:
                                    this.DataTextFormatString = (string)pair.Second;
                                    break;
                                case 14:
                                    this.NullDisplayText = (string)pair.Second;
                                    break;
                                case 15:
                                    this.ConvertEmptyStringToNull = (bool)pair.Second;
                                    break;
                                case -5:
                                    this.Dpi = (int)pair.Second;
                                    break;
                                case 16:
                                    this.RightToLeft = (bool)pair.Second;
                                    break;
                                case -6:
                                    this.Visible = (bool)pair.Second;
                                    break;
                                case 17:
                                    this.MultiStrokeColors = (string)pair.Second;
                                    break;
                                case 18:
                                    this.MultiStrokeWidths = (string)pair.Second;
                                    break;
                                case 19:
                                    this.Sizing = (TextSizing)pair.Second;
                                    break;
                            }
                        }
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Builds a detached copy through the parameterless constructor and copies each property
        /// one by one, including a clone of each action. GetBitmap and DrawText take their restore
        /// values for Font.Size, StrokeWidth, Height, Width and MultiStrokeWidths from this copy.
        /// </summary>
        public override Element Clone()
        {
            // The parameterless constructor gives el its own fresh Arial 20 font, which the font
            // members below overwrite.
            TextElement el = new TextElement();

            el.Name = this.Name;
            el.X = this.X;
            el.Y = this.Y;
            el.Width = this.Width;
            el.Height = this.Height;

            el.Text = this.Text;

            el.StrokeWidth = this.StrokeWidth;
            el.StrokeColor = this.StrokeColor;

            el.ForeColor = this.ForeColor;

            // Font members are copied one by one into el's own font, so the two elements do not
            // share a font object.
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
            el.TextQuality = this.TextQuality;

            el.DataTextField = this.DataTextField;
            el.DataTextFormatString = this.DataTextFormatString;
            el.NullDisplayText = this.NullDisplayText;
            el.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
            el.Dpi = this.Dpi;
            el.RightToLeft = this.RightToLeft;
            el.Visible = this.Visible;
            el.MultiStrokeColors = this.MultiStrokeColors;
            el.MultiStrokeWidths = this.MultiStrokeWidths;
            el.Sizing = this.Sizing;

            // Each action's own Clone result is added, so the copy does not hold this element's
            // action objects.
            for (int i = 0; i < this.Actions.Count; i++)
                el.Actions.Add(this.Actions[i].Clone());


            return el;
        }

        /// <summary>
        /// Builds a new StringFormat the caller must dispose. Without Multiline, FormatFlags is set
        /// to NoWrap, and RightToLeft then ORs in DirectionRightToLeft. Alignment, line alignment
        /// and EllipsisWord trimming are applied only for a fixed box (AutoSize off); with AutoSize
        /// the format keeps its defaults.
        /// </summary>
        private StringFormat GetStringFormat()
        {
            StringFormat sf = new StringFormat();

            if (!this.Multiline)
                sf.FormatFlags = StringFormatFlags.NoWrap;

            if (this.RightToLeft)
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            if (!this.AutoSize)
            {
                // Example: MiddleRight maps to Alignment Far and LineAlignment Center.
                sf.Alignment = GetAlignment(this.TextAlignment);
                sf.LineAlignment = GetLineAlignment(this.TextAlignment);
                sf.Trimming = StringTrimming.EllipsisWord;
            }

            return sf;
        }

        /// <summary>
        /// Horizontal part of a ContentAlignment: the center column gives Center, the right column
        /// Far, and the left column or any other value Near.
        /// </summary>
        private StringAlignment GetAlignment(ContentAlignment alignment)
        {
            if (alignment == ContentAlignment.BottomCenter ||
                alignment == ContentAlignment.MiddleCenter ||
                alignment == ContentAlignment.TopCenter)
                return StringAlignment.Center;
            else if (alignment == ContentAlignment.BottomRight ||
                alignment == ContentAlignment.MiddleRight ||
                alignment == ContentAlignment.TopRight)
                return StringAlignment.Far;
            else
                return StringAlignment.Near;
        }

        /// <summary>
        /// Vertical part: the bottom row gives Far, the middle row Center, and the top row or any
        /// other value Near.
        /// </summary>
        private StringAlignment GetLineAlignment(ContentAlignment alignment)
        {
            if (alignment == ContentAlignment.BottomCenter ||
                alignment == ContentAlignment.BottomLeft ||
                alignment == ContentAlignment.BottomRight)
                return StringAlignment.Far;
            else if (alignment == ContentAlignment.MiddleCenter ||
                alignment == ContentAlignment.MiddleRight ||
                alignment == ContentAlignment.MiddleLeft)
                return StringAlignment.Center;
            else
                return StringAlignment.Near;
        }

        #region D I Y S E R I A L I Z A T I O N 

        /// <summary>
        /// Serializes the element to a TextElement XML element created in its own new XmlDocument,
        /// so a caller must import it before adding it elsewhere. Geometry, AutoSize, Multiline,
        /// Font, colors, StrokeWidth, Text, TextAlignment and TextQuality are always written. Dpi,
        /// RightToLeft, Visible, the stroke lists and Sizing are written only when they differ from
        /// their defaults, matching the null checks in LoadXml. The data-binding properties are not
        /// written.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();

            XmlElement txtElement = doc.CreateElement("TextElement");

            txtElement.SetAttribute("Name", Name.ToString());
            txtElement.SetAttribute("X", X.ToString());
            txtElement.SetAttribute("Y", Y.ToString());
            txtElement.SetAttribute("Width", this.Width.ToString());
            txtElement.SetAttribute("Height", this.Height.ToString());

            // The bool converter writes "True" or "False", which LoadXml reads back with the same
            // converter.
            TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));

            txtElement.SetAttribute("AutoSize", boolConverter.ConvertToString(this.AutoSize));
            txtElement.SetAttribute("Multiline", boolConverter.ConvertToString(this.Multiline));
            txtElement.SetAttribute("Font", this.Font.ToString());

            // Colors go out as signed ARGB integers, so opaque black is -16777216, and come back
            // through Color.FromArgb.
            txtElement.SetAttribute("ForeColor", this.ForeColor.ToArgb().ToString());
            txtElement.SetAttribute("StrokeColor", this.StrokeColor.ToArgb().ToString());
            txtElement.SetAttribute("StrokeWidth", this.StrokeWidth.ToString());
            txtElement.SetAttribute("Text", this.Text);

            txtElement.SetAttribute("TextAlignment", TextAlignment.ToString());
            txtElement.SetAttribute("TextQuality", TextQuality.ToString());
            
            if (Dpi != 96)
                txtElement.SetAttribute("Dpi", Dpi.ToString());

            if (this.RightToLeft)
                txtElement.SetAttribute("RightToLeft", boolConverter.ConvertToString(RightToLeft));

            // Written with bool.ToString rather than the converter; both produce text the
            // converter parses.
            if (!this.Visible)
                txtElement.SetAttribute("Visible", Visible.ToString());

            if (this.MultiStrokeWidths != string.Empty)
                txtElement.SetAttribute("MultiStrokeWidths", this.MultiStrokeWidths);

            if (this.MultiStrokeColors != string.Empty)
                txtElement.SetAttribute("MultiStrokeColors", this.MultiStrokeColors);

            if (this.Sizing != TextSizing.None)
                txtElement.SetAttribute("Sizing", this.Sizing.ToString());
            

            // Each action supplies its own XML, which is imported into this document before being
            // appended under a single Actions child.
            if (this.Actions.Count > 0)
            {
                XmlElement actions = doc.CreateElement("Actions");
                IXmlHolder actn = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    actn = this.Actions[i];

                    actions.AppendChild(doc.ImportNode(actn.GetXml(), true));

                }

                txtElement.AppendChild(actions);
            }


            return txtElement;
        }

        /// <summary>
        /// Reads the attributes ToXml writes into this element. Each always-written attribute is
        /// required: a missing one makes the Attributes lookup null and the access throw. Optional
        /// ones are applied only when present, so absent ones keep their current values. A node
        /// with another name raises an exception, and all exceptions propagate to the caller.
        /// </summary>
        internal override void LoadXml(XmlNode element)
        {
            try
            {
                if (element.Name == "TextElement")
                {
                    this.Name = element.Attributes["Name"].Value;
                    this.X = int.Parse(element.Attributes["X"].Value);
                    this.Y = int.Parse(element.Attributes["Y"].Value);
                    this.Height = int.Parse(element.Attributes["Height"].Value);
                    this.Width = int.Parse(element.Attributes["Width"].Value);

                    TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));

                    this.AutoSize = (bool)boolConverter.ConvertFromString(element.Attributes["AutoSize"].Value);
                    this.Multiline = (bool)boolConverter.ConvertFromString(element.Attributes["Multiline"].Value);
                    // The font string updates the existing font object in place.
                    this.Font.LoadFromString(element.Attributes["Font"].Value);
                    
                    this.ForeColor = Color.FromArgb(int.Parse(element.Attributes["ForeColor"].Value));
                    this.StrokeColor = Color.FromArgb(int.Parse(element.Attributes["StrokeColor"].Value));
                    this.StrokeWidth = int.Parse(element.Attributes["StrokeWidth"].Value);
                    this.Text = element.Attributes["Text"].Value;

                    // Enum.Parse needs the member name as ToString wrote it, such as
                    // "MiddleCenter"; an unknown name throws.
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), element.Attributes["TextAlignment"].Value);
                    this.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), element.Attributes["TextQuality"].Value);

                    // Optional attribute: when it is absent, the element keeps its current Dpi.
                    if (element.Attributes["Dpi"] != null)
                        this.Dpi = int.Parse(element.Attributes["Dpi"].Value);

                    if (element.Attributes["RightToLeft"] != null)
                        this.RightToLeft = (bool)boolConverter.ConvertFromString(element.Attributes["RightToLeft"].Value);

                    if (element.Attributes["Visible"] != null)
                        this.Visible = (bool)boolConverter.ConvertFromString(element.Attributes["Visible"].Value);

                    if (element.Attributes["MultiStrokeColors"] != null)
                        this.MultiStrokeColors = element.Attributes["MultiStrokeColors"].Value;

                    if (element.Attributes["MultiStrokeWidths"] != null)
                        this.MultiStrokeWidths = element.Attributes["MultiStrokeWidths"].Value;

                    if (element.Attributes["Sizing"] != null)
                        this.Sizing = (TextSizing)Enum.Parse(typeof(TextSizing), element.Attributes["Sizing"].Value);


                    // Only the first child node is checked, and it must be named Actions. Each of
                    // its children is turned into an action by element name, and names for which
                    // CreateByName returns null are skipped. Loaded actions are added to whatever
                    // the collection already holds.
                    if (element.HasChildNodes)
                    {
                        XmlNode xn = element.ChildNodes[0];
                        if (xn.Name == "Actions")
                        {
                            XmlNode actionxn = null;
                            Action action = null;

                            for (int i = 0; i < xn.ChildNodes.Count; i++)
                            {
                                actionxn = xn.ChildNodes[i];

                                action = Action.CreateByName(actionxn.Name);

                                if (action != null)
                                {
                                    ((IXmlHolder)action).SetXml(actionxn);
                                    this.Actions.Add(action);
                                }

                            }
                        }
                    }
                }
                else
                    throw new Exception("Invalid TextElement Xml element.");
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

    }
        
}
