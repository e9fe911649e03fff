/*
 * Turns RichText into a bitmap and saves and restores the element's settings. IRichElement.Draw
 * escapes the text found between marker pairs and parses it as XML into TextSpan runs. It splits
 * runs at line breaks into text runs plus break runs, measures each run on a scratch bitmap, and
 * sums heights and widths per row. It then sizes a bitmap to the content, or to Width and Height
 * when Stretch is set, and draws every run on its row's baseline. The same properties are written
 * to and read from view state pairs keyed by integer codes, to XML attributes, and copied by
 * Clone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Web.UI;
using System.Web.UI.Design;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
    public partial class RichTextElement: Element, IRichElement, IStateManager
    {
        #region Constructors
        /// <summary>
        /// The starting values match the DefaultValue attributes and the default checks in
        /// SaveViewState, which leaves out any property still holding its default.
        /// </summary>
        public RichTextElement()
        {
            _richText = "";
            _textQuality= TextRenderingHint.AntiAlias;
            _DataTextField = "";
            _DataTextFormatString = "";
            _NullDisplayText = "";
			_ConvertEmptyStringToNull = true;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Draw escapes the content between its marker pairs and turns another marker into line
        /// breaks. ParseRichText then wraps the result and parses it as one XML document, so the
        /// markup around that content must be well-formed.
        /// </summary>
        [ExcludeForEi, Category("Appearance")]
        [Description(@"Gets or sets the text")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint), Editor(typeof ( MultilineStringEditor ), typeof ( System.Drawing.Design.UITypeEditor ) )]
        public string RichText
        {
            get { return _richText; }
            set { _richText = value; }
        }

        
        /// <summary>
        /// Besides being persisted, a non-empty value matters in Draw only: together with
        /// LicenseHelper.IsEvalVersion it makes Draw stamp an embedded image in the bottom-right
        /// corner.
        /// </summary>
        [Description(@"Gets or sets the name of the field from the data source that contains the values to bind to the RichText property of a RichTextElement object.")]
        [DefaultValue("")]
        [ExcludeForEi, Category("Data"), TypeConverter(typeof(DataSourceViewSchemaConverter))]
        public string DataTextField
        {
            get { return _DataTextField; }
            set { _DataTextField = value; }
        }

        /// <summary>
        /// Kept in view state under key 12 and copied by Clone.
        /// </summary>
        [Description(@"Gets or sets the string that specifies the format in which the text for each RichTextElement object is rendered.")]
        [DefaultValue("")]
        [ExcludeForEi, Category("Data")]
        public string DataTextFormatString
        {
            get { return _DataTextFormatString; }
            set { _DataTextFormatString = value; }
        }

        /// <summary>
        /// Draw uses this when RichText is null or empty, and when the processed text comes out
        /// empty while ConvertEmptyStringToNull is true.
        /// </summary>
        [Description(@"Gets or sets the rich text displayed for a field when the field's value is null.")]
        [DefaultValue("")]
        [ExcludeForEi, Category("Behavior")]
        public string NullDisplayText
        {
            get { return _NullDisplayText; }
            set { _NullDisplayText = value; }
        }

        /// <summary>
        /// Only the false value is written to view state (key 14), because true is the
        /// constructor's value.
        /// </summary>
        [Description(@"Gets or sets a value indicating whether empty string values ("""") are automatically converted to null values when the data field is updated in the data source.")]
        [DefaultValue(true)]
        [ExcludeForEi, Category("Behavior")]
        public bool ConvertEmptyStringToNull
        {
            get { return _ConvertEmptyStringToNull; }
            set { _ConvertEmptyStringToNull = value; }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// When true, Draw makes the bitmap Width by Height, both scaled by Dpi/96, and stretches
        /// the content on each axis separately to fill it. Margins are added outside that area and
        /// are not stretched.
        /// </summary>
        [ExcludeForEi, Category("Appearance")]
        [Description(@"Gets or sets whether this TextElement object is automatically stretched to fit its size.")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Stretch
        {
            get { return _stretch;}
            set { _stretch = value;}
        }
        
        
        /// <summary>
        /// Set on both the measuring and the drawing Graphics, so measured widths match the drawn
        /// text.
        /// </summary>
        [Description(@"Gets or sets the quality of the text.")]
        [DefaultValue(typeof(TextRenderingHint), @"AntiAlias")]
        [ExcludeForEi, Category("Appearance")]
        public TextRenderingHint TextQuality
        {
            get { return _textQuality; }
            set { _textQuality = value; }
        }
        
        
        /// <summary>
        /// Draw positions each row inside the widest row only for Left, Right and Center.
        /// </summary>
        [Category("Appearance")]
        [Description(@"Gets or sets the alignment of the text.")]
        [ExcludeForEi]
        [DefaultValue(typeof ( HorizontalAlignment ), @"Left" )]
        public HorizontalAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; }
        }
        
        
        /// <summary>
        /// Created on first read and has no setter, so callers change the returned instance. Its
        /// values are in 96-dpi units and Draw scales them by Dpi/96.
        /// </summary>
        [Description(@"Gets the amount of space around text.")]
        [DefaultValue(typeof ( Padding ), null)]
        [ExcludeForEi, Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public Padding TextMargin
        {
            get
            {
                if (_textMargin == null) {
                    _textMargin = new Padding(0,0,0,0);
                }
                return _textMargin;            
            }
        }
        
        /// <summary>
        /// Extra space added once per gap between rows, so N rows add LineSpacing times (N-1) to
        /// the content height. Draw scales it by Dpi/96.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(0)]
        [Description(@"Gets or sets the space between lines of text.")]
        [Category("Appearance"), ExcludeForEi]
        public int LineSpacing
        {
            get { return _LineSpacing; }
            set { _LineSpacing = value; }
        }
        
        
        /// <summary>
        /// Created on first read as a transparent fill. Draw paints it over the whole bitmap,
        /// margins included.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(typeof ( Fill ), null)]
        [ExcludeForEi]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        [Description(@"Gets the background fill style.")]
        public Fill Background
        {
            get {
                if (_background == null) {
                    _background = new Fill(Color.Transparent);
                }
                return _background; }
        }

        #endregion

        #region draw
        /// <summary>
        /// Any exception inside the try ends with a null result. Callers therefore get the same
        /// null for a failure as for nothing to draw.
        /// </summary>
        Bitmap IRichElement.Draw()
        {
            List<TextSpan> runs = null;
            Bitmap bmp = null;
            List<float> rowWidths;
            int rowIndex, longestRowIndex;
            int rowHeight, longestRowHeight;
            int i;
            int a;
            float left;
            float top;
            try
            {
                string strDataText = null;
                
                // Null or empty RichText skips escaping and leaves strDataText null, so the
                // NullDisplayText handling below decides the text.
                if (!string.IsNullOrEmpty(RichText))
                {
                    StringBuilder sb = new StringBuilder();

                    // The +6 offsets treat the opening marker as six characters long. Text up to
                    // and including the marker is copied as is, and only the content up to the
                    // next closing marker goes through TextEncoding.Encode.
                    int sttIdx = RichText.IndexOf(StringResources.Get(749753329));
                    int endtIdx = RichText.IndexOf(StringResources.Get(749763920), sttIdx + 6);

                    sb.Append(RichText.Substring(0, sttIdx + 6));

                    // Each pass appends one encoded content block. It then copies verbatim the
                    // text from the closing marker through the next opening marker, or the whole
                    // rest of the string after the last pair.
                    while (sttIdx != -1)
                    {
                        string ss = RichText.Substring(sttIdx + 6, endtIdx - sttIdx - 6);
                        sb.Append(TextEncoding.Encode(ss));

                        sttIdx = RichText.IndexOf(StringResources.Get(749753329), endtIdx);
                        if (sttIdx != -1)
                        {
                            ss = RichText.Substring(endtIdx, sttIdx - endtIdx + 6);
                            sb.Append(ss);
                            endtIdx = RichText.IndexOf(StringResources.Get(749763920), sttIdx + 6);
                        }
                        else
                        {
                            ss = RichText.Substring(endtIdx);
                            sb.Append(ss);
                        }
                    }
                    // A marker string becomes Environment.NewLine here, and the run-splitting loop
                    // below later turns it into a row break.
                    strDataText = sb.ToString().Replace(StringResources.Get(749752838), Environment.NewLine);
                }


                //handle NullDisplayText
                if (strDataText == null)
                {
                    // strDataText can only be null here when RichText was null or empty, because
                    // the escaping branch always yields a string.
                    if (NullDisplayText != null) strDataText = NullDisplayText;
                }
                else if (strDataText.Length == 0 && ConvertEmptyStringToNull && NullDisplayText != null)
                {
                    //handle ConvertEmptyStringToNull
                    strDataText = NullDisplayText;
                }

                // With no text left, IsEvalVersion decides: it either builds two spans' ToString
                // output as the text or returns null before any bitmap exists.
                if (strDataText == null || strDataText.Length == 0)
                {
                    if (LicenseHelper.IsEvalVersion())
                    {
                        TextSpan prefixSpan = new TextSpan();
                        prefixSpan.FontName = StringResources.Get(749737247);
                        prefixSpan.FontSize = 12;
                        prefixSpan.FontBold = true;
                        prefixSpan.Text = StringResources.Get(749752848);

                        TextSpan run = new TextSpan();
                        run.FontName = StringResources.Get(749737247);
                        run.FontSize = 10;
                        run.Text = StringResources.Get(749742747);

                        strDataText = prefixSpan.ToString() + run.ToString();
                    }
                    else
                    {
                        return null;
                    }
                }

                // Malformed markup makes LoadXml throw, and the catch at the end turns that into a
                // null result.
                runs = ParseRichText(strDataText);
                
                if (runs == null || runs.Count == 0) 
                { 
                    return null; 
                }

                //make a copy of runs list creating new instance for each element
                //if a run has elements with \n, split it as one run by each \n element
                //in order to calculate properly at drawing
                List<TextSpan> realRuns = new List<TextSpan>();
                int count = runs.Count;
                TextSpan copyComponent;
                // Splits every run at line separators. Example: a run "ab\ncd\n" splits into "ab",
                // "cd", "". That gives clones "ab", break, "cd", break, and the trailing empty
                // piece is dropped. Each clone keeps the original run's formatting.
                for (int o = 0; o < count; o++)
                {
                    if (runs[o].Text.LastIndexOf(StringResources.Get(749752859)) > -1 || runs[o].Text.LastIndexOf(Environment.NewLine) > -1)
                    {
                        string s = runs[o].Text;
                        string[] lines = s.Split(new string[] { StringResources.Get(749752859), Environment.NewLine }, StringSplitOptions.None);
                        if (lines.Length > 1)
                        {
                            for (int k = 0; k < lines.Length; k++)
                            {
                                // Only a trailing empty piece is skipped. An empty piece between
                                // two breaks still becomes a run, so a blank line still gets its
                                // font's height.
                                if (k != lines.Length - 1 || !string.IsNullOrEmpty(lines[k]))
                                {
                                    copyComponent = runs[o].Clone() as TextSpan;
                                    copyComponent.Text = lines[k];
                                    realRuns.Add(copyComponent);
                                    if (k < lines.Length - 1)
                                    {
                                        // Break runs are fresh TextSpan instances with only
                                        // _isEqualToEnter set. They mark row ends for every later
                                        // loop.
                                        TextSpan newLine = new TextSpan();
                                        newLine._isEqualToEnter = true;
                                        realRuns.Add(newLine);
                                    }
                                }
                            }
                        }
                        else
                        {
                            realRuns.Add(runs[o].Clone() as TextSpan);
                        }
                    }
                    else
                    {
                        realRuns.Add(runs[o].Clone() as TextSpan);
                    }
                }
                
                count = realRuns.Count;
                rowWidths = new List<float>();
                left = 0f;

                SizeF size;

                // A 1x1 bitmap only provides a Graphics for measuring. Giving it TextQuality keeps
                // measured sizes consistent with the drawing pass.
                using (Bitmap bitmap = GetNullBitmap())
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.TextRenderingHint = TextQuality;

                        for (i = 0; i < count; i++)
                        {
                            using (PrivateFontCollection fontCollection = realRuns[i].GetPrivateFontCollection())
                            using (Font font = realRuns[i].GetFont(fontCollection))
                            {
                                if (!realRuns[i]._isEqualToEnter)
                                {
                                    // runLineHeightHandled is the font's ascent in pixels. The
                                    // reused variable left holds the largest ascent in the current
                                    // row, which becomes that row's baseline in rowWidths.
                                    realRuns[i].runLineHeightHandled = GetLineHeight(g, font);
                                    left = Math.Max(left, realRuns[i].runLineHeightHandled);
                                }
                                if (realRuns[i]._isEqualToEnter)
                                {
                                    // A break run closes the row by storing its largest ascent.
                                    // Break runs are never measured here, so their calculated
                                    // width and height are not set by this loop.
                                    rowWidths.Add(left);
                                    //reset for calculating next row height
                                    left = 0.0f;
                                }
                                else
                                {
                                    size = MeasureString(g, realRuns[i].Text, font, 1, 1, realRuns[i].Kerning);
                                    realRuns[i].calculatedSpanWidth = (int)Math.Ceiling(size.Width);
                                    realRuns[i].calculatedSpanHeight = (int)Math.Ceiling(size.Height);
                                }
                            }

                            //add residual height
                            if (i == count - 1)
                            {
                                // The last run also closes a row. If that run is a break, this
                                // adds a second entry with ascent 0, so rowWidths can hold one
                                // more entry than rowSpans; drawing reads only the first
                                // rowSpans.Count entries.
                                rowWidths.Add(left);
                                //reset for calculating next row height
                                left = 0.0f;
                            }
                        }

                        //if no row is added because "count" is 0, add one
                        if (rowWidths.Count == 0) 
                        {
                            rowWidths.Add(left);
                        }
                    }
                }
                
                // Measurements are treated as 96-dpi pixels and scaled to the output Dpi. For
                // example, Dpi 192 gives scale 2, so a 50-pixel row becomes 100.
                float bitmapScale = Dpi / 96.0f;
                
                // Margins are scaled and then rounded up. For example, Left 1 plus Right 2 at Dpi
                // 144 is 4.5, which rounds to 5.
                int textMarginH = (int)Math.Ceiling((TextMargin.Left + TextMargin.Right) * bitmapScale);
                int textMarginV = (int)Math.Ceiling((TextMargin.Top + TextMargin.Bottom) * bitmapScale);

                rowHeight = longestRowHeight = 0;

                /*
                 * begin handle more than one rows
                 * */
                List<int> rowSpans = new List<int>();

                List<int> spansWidthEveryRow = new List<int>();
                // rowHeight tracks the tallest run of the current row and longestRowHeight adds up
                // its widths, both closed by a break run or the last run. Example: runs 30x16 and
                // 20x18, a break, then 10x16 give rowSpans [18, 16] and widths [50, 10], plus any
                // width the break run carries.
                for (rowIndex = 0; rowIndex < count; rowIndex++)
                {

                    rowHeight = Math.Max(rowHeight, realRuns[rowIndex].calculatedSpanHeight);

                    if (realRuns[rowIndex]._isEqualToEnter || rowIndex == count - 1)
                    {
                        rowSpans.Add(rowHeight); rowHeight = 0;
                    }

                    longestRowHeight += realRuns[rowIndex].calculatedSpanWidth;

                    if (realRuns[rowIndex]._isEqualToEnter || rowIndex == count - 1)
                    {
                        spansWidthEveryRow.Add(longestRowHeight);
                        if (realRuns[rowIndex]._isEqualToEnter)
                            longestRowHeight = 0;
                    }
                }

                if (rowSpans.Count == 0) rowSpans.Add(rowHeight);
                rowHeight = 0;
                for (int p = 0; p < rowSpans.Count; p++)
                {
                    rowHeight += rowSpans[p];
                }
                // Total content height is the row heights plus the gaps. For example, rows [18,
                // 16] with LineSpacing 4 give 38.
                rowHeight += (LineSpacing) * (rowSpans.Count - 1);


                longestRowHeight = 0;

                for (longestRowIndex = 0; longestRowIndex < spansWidthEveryRow.Count; longestRowIndex++)
                {
                    // The widest row sets the content width; narrower rows are shifted by
                    // TextAlignment when drawn.
                    longestRowHeight = Math.Max(longestRowHeight, spansWidthEveryRow[longestRowIndex]);
                }


                // A minimum of 1 keeps the Bitmap size valid and stops the stretch factors from
                // dividing by zero.
                if (rowHeight == 0) rowHeight = 1;
                if (longestRowHeight == 0) longestRowHeight = 1;
                
                // Content size is converted to output pixels and rounded up. For example, width 50
                // at Dpi 144 becomes 75.
                longestRowHeight = (int)Math.Ceiling(longestRowHeight * bitmapScale);
                rowHeight = (int)Math.Ceiling(rowHeight * bitmapScale);
                
                float scaleX = 1;
                float scaleY = 1;

                if (this.Stretch)
                {
                    int W = (int)Math.Ceiling(Width * bitmapScale);
                    int H = (int)Math.Ceiling(Height * bitmapScale);
                    
                    bmp = new Bitmap(W + textMarginH, H + textMarginV, PixelFormat.Format32bppArgb);

                    // Maps the content onto the requested size. For example, content 75 wide into
                    // W 150 gives scaleX 2, and scaleY is worked out the same way from H.
                    scaleX = (float)W / (float)longestRowHeight;
                    scaleY = (float)H / (float)rowHeight;

                }
                else
                {
                    bmp = new Bitmap(longestRowHeight + textMarginH, rowHeight + textMarginV, PixelFormat.Format32bppArgb);
                }
                
                // Setting the resolution gives the drawing Graphics a DpiY equal to Dpi.
                // GetLineHeight and the drawn fonts then work at the same scale as the Dpi/96
                // factor applied to the measured sizes.
                bmp.SetResolution(Dpi, Dpi);

                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    g.PageUnit = GraphicsUnit.Pixel;

                    // The background covers the full bitmap, margins included, before any
                    // transform is applied.
                    using (Brush b = Background.GetBrush(new Rectangle(0, 0, bmp.Width, bmp.Height)))
                    {
                        g.FillRectangle(b, new Rectangle(0, 0, bmp.Width, bmp.Height));
                    }

                    // The scale is prepended after the translation, so Stretch scales only the
                    // content and the margin offset stays in unscaled pixels.
                    g.TranslateTransform(TextMargin.Left * bitmapScale, TextMargin.Top * bitmapScale);
                    g.ScaleTransform(scaleX, scaleY);

                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.TextRenderingHint = TextQuality;

                    List<int> spansWidth = new List<int>();

                    int r = 0;
                    // Rebuilds the per-row width sums, each including any width a closing break
                    // run carries, to position rows for alignment.
                    for (a = 0; a < count; a++)
                    {
                        r += realRuns[a].calculatedSpanWidth;
                        if (realRuns[a]._isEqualToEnter || a == count - 1)
                        {
                            spansWidth.Add(r);
                            if (realRuns[a]._isEqualToEnter)
                            {
                                r = 0;
                            }
                        }
                    }

                    left = 0f;
                    top = 0f;
                    int startRow = 0;
                    for (rowIndex = 0; rowIndex < rowSpans.Count; rowIndex++)
                    {
                        // longestRowHeight is already scaled while spansWidth is not, so only the
                        // row width is multiplied. Example: widest 75, row 20 at scale 1.5 (30)
                        // gives left 45 for Right and 22.5 for Center.
                        if (TextAlignment == HorizontalAlignment.Left)
                        {
                            left = 0.0f;
                        }
                        else if (TextAlignment == HorizontalAlignment.Right)
                        {
                            left = longestRowHeight - spansWidth[rowIndex] * bitmapScale;
                        }
                        else if (TextAlignment == HorizontalAlignment.Center)
                        {
                            left = (longestRowHeight - spansWidth[rowIndex] * bitmapScale) / 2.0f;
                        }

                        // The row baseline is its largest ascent. e_DrawString subtracts each
                        // run's own ascent, so runs of mixed sizes line up. For example, ascents
                        // 12 and 18 give baseline 18, and the smaller run's top sits at 6.
                        float baseline = rowWidths[rowIndex] * bitmapScale;

                        // Starts at the first run of the current row. A break run records where
                        // the next row starts, adds the line gap and stops, while the last row
                        // runs to the end of the list.
                        for (longestRowIndex = startRow; longestRowIndex < realRuns.Count; longestRowIndex++)
                        {
                            if (!realRuns[longestRowIndex]._isEqualToEnter)
                            {
                                // A new brush is made for each run and disposed after drawing.
                                Brush newBrush = new SolidBrush(realRuns[longestRowIndex].ForeColor);
                                using (PrivateFontCollection fontCollection = realRuns[longestRowIndex].GetPrivateFontCollection())
                                using (Font font = realRuns[longestRowIndex].GetFont(fontCollection))
                                {
                                    // A non-transparent BackColor is passed as a highlight brush,
                                    // which fills the run's measured box behind the text.
                                    if (realRuns[longestRowIndex].BackColor != Color.Transparent)
                                    {
                                        using (Brush bkGrdBrush = new SolidBrush(realRuns[longestRowIndex].BackColor))
                                        {
                                            e_DrawString(realRuns[longestRowIndex].Text, g, font, newBrush, new PointF(left, top + baseline), 1.0f, 1.0f, realRuns[longestRowIndex].BaselineOffset, realRuns[longestRowIndex].Kerning, bkGrdBrush);
                                        }
                                    }
                                    else
                                    {
                                        e_DrawString(realRuns[longestRowIndex].Text, g, font, newBrush, new PointF(left, top + baseline), 1.0f, 1.0f, realRuns[longestRowIndex].BaselineOffset, realRuns[longestRowIndex].Kerning, null);
                                    }
                                }
                                newBrush.Dispose();
                                // Advances by the measured width at output scale; kerning is
                                // already part of that measured width.
                                left += realRuns[longestRowIndex].calculatedSpanWidth * bitmapScale;
                            }
                            else
                            {
                                startRow = longestRowIndex + 1;
                                top += LineSpacing * bitmapScale;
                                break; 
                            }
                        }
                        // The row height is added after the row is drawn. The line gap was already
                        // added at the break, so no gap follows a row that has no break.
                        top += rowSpans[rowIndex] * bitmapScale;
                    }
                }

                // Drawn last so the stamp sits on top of the text, with its bottom-right corner on
                // the bitmap's bottom-right corner.
                if (LicenseHelper.IsEvalVersion() && !string.IsNullOrEmpty(DataTextField))
                {
                    using (Graphics gPrefix = Graphics.FromImage(bmp))
                    {
                        Size gsize = EmbeddedResourceHelper.GetEmbeddedResourceImage().Size;
                        Point gl = new Point(bmp.Width - gsize.Width, bmp.Height - gsize.Height);
                        EvalImageStamp.Draw(EmbeddedResourceHelper.GetEmbeddedResourceImage(), gPrefix, gl);
                    }
                }

                return bmp;
            }
            catch
            {
                // Disposes any half-built bitmap so a failure does not leak GDI resources.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                return null;
            }

        }
        #endregion
        #region ParseRichText
        /// <summary>
        /// Wraps the text in prefix and suffix strings so it parses as one XML document. Setting
        /// XmlResolver to null stops external resources from being fetched. Every element with the
        /// given tag name, nested ones included, becomes a TextSpan in document order. The result
        /// is an empty list when there are none, and LoadXml throws on malformed input.
        /// </summary>
        List<TextSpan> ParseRichText(string richText)
        {
            List<TextSpan> textSpans = new List<TextSpan>();

            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.LoadXml(StringResources.Get(749752867) + richText + StringResources.Get(749752880));
            XmlNodeList nodes = xdoc.GetElementsByTagName(StringResources.Get(749752902));
            if (nodes != null && nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes[i];
                    TextSpan ts = new TextSpan();
                    ts.LoadFromString(node.OuterXml);
                    textSpans.Add(ts);
                }
            }
            return textSpans;
        }
        #endregion
        #region helpers


        /// <summary>
        /// The caller owns and disposes this bitmap; it is only a target for measuring.
        /// </summary>
        Bitmap GetNullBitmap()
        {
            return new Bitmap(1, 1);
        }
        /// <summary>
        /// Uses typographic formatting with trailing spaces counted and no wrap width, so the
        /// result is the bare advance of the whole string. Kerning adds kerning times (length - 1 +
        /// 0.5). For example, "abc" with kerning 2 adds 5. An empty string subtracts half the
        /// kerning.
        /// </summary>
        SizeF MeasureString(Graphics graphics, string text, Font font, float emRatio, float spanRatio, float kerning)
        {
            using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

                SizeF size = graphics.MeasureString(text, font, int.MaxValue, format);

                size.Height = size.Height * spanRatio;
                size.Width = size.Width * emRatio;

                if (kerning != 0.0f)
                {
                    size.Width += kerning * (text.Length - 1 + 0.5f);
                }

                return size;
            }
        }
        /// <summary>
        /// Draws with no scaling, no baseline offset, no kerning and no highlight.
        /// </summary>
        void e_DrawString(string text, Graphics graphics, Font font, Brush brush, PointF point)
        {
            e_DrawString(text, graphics, font, brush, point, 1.0f, 1.0f, 0, 0, null);
        }
        /// <summary>
        /// point.Y is a baseline: text is drawn with its top at Y minus ascent minus
        /// baselineOffset, so a positive offset raises it. With no kerning the string is drawn in
        /// one call. Otherwise each character is drawn alone, shifted by kerning/2 and advanced by
        /// its width plus kerning*DpiX/96. For example, kerning 2 at DpiX 192 adds a gap of 4 per
        /// character.
        /// </summary>
        void e_DrawString(string text, Graphics graphics, Font font, Brush brush, PointF point, float emRatio, float spanRatio, float baselineOffset, float kerning, Brush highlightBrush)
        {
            int i;
            float baselineTranslateOffset = GetLineHeight(graphics, font) + baselineOffset;
            RectangleF highLightRectangle;

            if (kerning == 0.0f)
            {
                if (emRatio == 1.0f && spanRatio == 1.0f)
                {
                    if (highlightBrush != null)
                    {
                        highLightRectangle = new RectangleF(new PointF(point.X, point.Y - baselineTranslateOffset), MeasureString(graphics, text, font, 1, 1, 0));
                        graphics.FillRectangle(highlightBrush, highLightRectangle);
                    }

                    graphics.DrawString(text, font, brush, new PointF(point.X, point.Y - baselineTranslateOffset), StringFormat.GenericTypographic);
                }
                else
                {
                    // The container keeps the scale transform local to this call. Coordinates are
                    // divided by the ratios so the text lands at the same device point as in the
                    // unscaled branch.
                    GraphicsContainer container = graphics.BeginContainer();

                    graphics.ScaleTransform(emRatio, spanRatio);

                    if (highlightBrush != null)
                    {
                        highLightRectangle = new RectangleF(new PointF(point.X / emRatio, point.Y / spanRatio - baselineTranslateOffset), MeasureString(graphics, text, font, 1, 1, 0));
                        graphics.FillRectangle(highlightBrush, highLightRectangle);
                    }

                    graphics.DrawString(text, font, brush, new PointF(point.X / emRatio, point.Y / spanRatio - baselineTranslateOffset), StringFormat.GenericTypographic);

                    graphics.EndContainer(container);
                }
            }
            else
            {
                // left walks across the characters; each step re-measures one character without
                // kerning and then adds the kerning gap.
                SizeF prefixSize = SizeF.Empty;

                int textLength = text.Length;

                float left = point.X;

                for (i = 0; i < textLength; i++)
                {
                    if (emRatio == 1.0f && spanRatio == 1.0f)
                    {
                        if (highlightBrush != null)
                        {
                            // In the kerning branch the highlight box is one character's kerned
                            // width plus the kerning gap, so neighbouring boxes meet.
                            highLightRectangle = new RectangleF(new PointF(left, point.Y - baselineTranslateOffset), MeasureString(graphics, text.Substring(i, 1), font, 1, 1, kerning));
                            if (i < textLength)
                                highLightRectangle.Width += kerning * graphics.DpiX / 96;
                            graphics.FillRectangle(highlightBrush, highLightRectangle);
                        }

                        graphics.DrawString(text.Substring(i, 1), font, brush, new PointF(left + kerning / 2, point.Y - baselineTranslateOffset), StringFormat.GenericTypographic);
                    }
                    else
                    {
                        GraphicsContainer container = graphics.BeginContainer();
                        graphics.ScaleTransform(emRatio, spanRatio);

                        if (highlightBrush != null)
                        {
                            highLightRectangle = new RectangleF(new PointF(left / emRatio, point.Y / spanRatio - baselineTranslateOffset), MeasureString(graphics, text.Substring(i, 1), font, 1, 1, 0));
                            if (i < textLength)
                                highLightRectangle.Width += kerning * graphics.DpiX / 96;
                            graphics.FillRectangle(highlightBrush, highLightRectangle);
                        }

                        graphics.DrawString(text.Substring(i, 1), font, brush, new PointF((left + kerning / 2) / emRatio, point.Y / spanRatio - baselineTranslateOffset), StringFormat.GenericTypographic);
                        graphics.EndContainer(container);
                    }

                    // Measured with the ratios applied so the advance matches the scaled glyph
                    // drawn in the container branch.
                    prefixSize = MeasureString(graphics, text.Substring(i, 1), font, emRatio, spanRatio, 0);
                    left += prefixSize.Width + kerning * graphics.DpiX / 96;
                }
            }
        }

        /// <summary>
        /// Returns the font's ascent in pixels: points times cell ascent over em height gives the
        /// ascent in points, and DpiY/72 converts that to pixels. For example, 12 pt with em 2048
        /// and ascent 1854 is about 10.86 pt, or about 14.5 px at 96 dpi.
        /// </summary>
        float GetLineHeight(Graphics graphics, Font font)
        {
            float lineSpacingScale = font.SizeInPoints / font.FontFamily.GetEmHeight(font.Style) * font.FontFamily.GetCellAscent(font.Style);
            return ((graphics.DpiY / 72) * lineSpacingScale);
        }
        #endregion
        #region IStateManager Members

        /// <summary>
        /// Each entry is a Pair of an integer code and a value, and LoadViewState must use the same
        /// codes. Most properties are stored only when they differ from the constructor's defaults.
        /// Background, Actions and TextMargin are always stored.
        /// </summary>
        override internal object SaveViewState()
        {
            ArrayList vState = new ArrayList();

            if (Name != string.Empty)
            {
                vState.Add(new Pair(-2, Name));
            }

            if (X != 0)
            {
                vState.Add(new Pair(1, X));
            }

            if (Y != 0)
            {
                vState.Add(new Pair(2, Y));
            }

            if (Width != 0)
            {
                vState.Add(new Pair(-3, Width));
            }
            if (Height != 0)
            {
                vState.Add(new Pair(-4, Height));
            }
            if (RichText != string.Empty)
            {
                vState.Add(new Pair(3, RichText));
            }
            if (LineSpacing != 0)
            {
                vState.Add(new Pair(9, LineSpacing));
            }

            // Background round-trips through ToString here and Set in LoadViewState, so those two
            // formats must match.
            vState.Add(new Pair(4, Background.ToString()));

            vState.Add(new Pair(-1, Actions.GetViewState()));

            vState.Add(new Pair(8, TextMargin.GetProperties()));

            if (Stretch)
            {
                vState.Add(new Pair(5, Stretch));
            }
            if (TextAlignment != HorizontalAlignment.Left)
            {
                vState.Add(new Pair(6, TextAlignment));
            }
            if (TextQuality != TextRenderingHint.AntiAlias)
            {
                vState.Add(new Pair(7, TextQuality));
            }

            if (DataTextField != string.Empty)
            {
                vState.Add(new Pair(11, DataTextField));
            }
            if (DataTextFormatString != string.Empty)
            {
                vState.Add(new Pair(12, DataTextFormatString));
            }
            if (NullDisplayText != string.Empty)
            {
                vState.Add(new Pair(13, NullDisplayText));
            }
            if (!ConvertEmptyStringToNull)
            {
                vState.Add(new Pair(14, ConvertEmptyStringToNull));
            }


            if (Dpi != 96)
            {
                vState.Add(new Pair(-5, Dpi));
            }
            if (!Visible)
            {
                vState.Add(new Pair(-6, Visible));
            }

            return vState;
        }
        /// <summary>
        /// Null or non-ArrayList state is ignored, as are unknown codes. Properties absent from the
        /// list keep their current values. A value of the wrong type makes its cast throw.
        /// </summary>
        override internal void LoadViewState(object state)
        {
            if (state != null)
            {
                ArrayList vState = state as ArrayList;
                if (vState != null)
                {
                    Pair pair;
                    for (int o = 0; o < vState.Count; o++)
                    {
                        pair = vState[o] as Pair;
                        if (pair != null)
                        {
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
                                    this.RichText = (string)pair.Second;
                                    break;
                                case 9:
                                    this.LineSpacing = (int)pair.Second;
                                    break;
                                case 4:
                                    this.Background.Set((string)pair.Second);
                                    break;
                                case -1:
                                    this.Actions.SetViewState(pair.Second);
                                    break;
								case 5:
                                    this.Stretch = (bool)pair.Second;
                                    break;
                                case 8:
                                    this.TextMargin.SetProperties((string)pair.Second);
                                    break;
                                case 6:
                                    TextAlignment = (HorizontalAlignment)pair.Second;
                                    break;
                                case 7:
                                    this.TextQuality = (TextRenderingHint)pair.Second;
                                    break;

                                case 11:
                                    this.DataTextField = (string)pair.Second;
                                    break;
                                case 12:
                                    this.DataTextFormatString = (string)pair.Second;
                                    break;
                                case 13:
                                    this.NullDisplayText = (string)pair.Second;
                                    break;
                                case 14:
                                    this.ConvertEmptyStringToNull = (bool)pair.Second;
                                    break;
                                case -5:
                                    this.Dpi = (int)pair.Second;
                                    break;
                                case -6:
                                    this.Visible = (bool)pair.Second;
                                    break;
                            }
                        }
                    }

                }
            }

        }

        #endregion
        #region Clone
        /// <summary>
        /// Builds a new element with every property copied. Background goes through its string
        /// form, TextMargin is copied side by side, and each action is added as its own Clone
        /// result.
        /// </summary>
        public override Element Clone()
        {
            RichTextElement re = new RichTextElement();
            re.Name = this.Name;
            re.X = this.X;
            re.Y = this.Y;
            re.Width = this.Width;
            re.Height = this.Height;
            re.TextAlignment = this.TextAlignment;
            re.TextQuality = this.TextQuality;
            
            re.DataTextField = this.DataTextField;
            re.DataTextFormatString = this.DataTextFormatString;
            re.NullDisplayText = this.NullDisplayText;
            re.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;

            re.Dpi = this.Dpi;
            // Copied through the string form because Background has no setter.
            re.Background.Set(this.Background.ToString());
            re.LineSpacing = this.LineSpacing;
            re.RichText = this.RichText;
            re.Stretch = this.Stretch;
            re.TextMargin.Bottom = this.TextMargin.Bottom;
            re.TextMargin.Left = this.TextMargin.Left;
            re.TextMargin.Right = this.TextMargin.Right;
            re.TextMargin.Top = this.TextMargin.Top;
            re.Visible = this.Visible;

            for (int i = 0; i < this.Actions.Count; i++)
            {
                re.Actions.Add(this.Actions[i].Clone());
            }
            return re;
        }
        #endregion

        #region XML support

        /// <summary>
        /// The element belongs to a new XmlDocument, so callers must import it before appending it
        /// elsewhere, as this method does for each action. Dpi and Visible are written only when
        /// not default, matching the optional reads in SetXmlSettings.
        /// </summary>
        internal override XmlElement GetXmlSettings()
        {
            
            XmlDocument xDoc = new XmlDocument();
            XmlElement xSettings = xDoc.CreateElement("RichTextElement");

            xSettings.SetAttribute("Name", Name.ToString());
            xSettings.SetAttribute("X", X.ToString());
            xSettings.SetAttribute("Y", Y.ToString());
            xSettings.SetAttribute("Width", Width.ToString());
            xSettings.SetAttribute("Height", Height.ToString());

            System.ComponentModel.TypeConverter boolconverter =
                System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Boolean));
            xSettings.SetAttribute("Stretch", boolconverter.ConvertToString(this.Stretch));

            
            xSettings.SetAttribute("Background", Background.GetString());
            xSettings.SetAttribute("LineSpacing",  this.LineSpacing.ToString());
            // RichText is encoded here and decoded in SetXmlSettings, so attribute values never
            // carry its raw markup.
            xSettings.SetAttribute("RichText",  TextEncoding.Encode(this.RichText));
            xSettings.SetAttribute("TextAlignment", this.TextAlignment.ToString());
            xSettings.SetAttribute("TextQuality", this.TextQuality.ToString());
            xSettings.SetAttribute("TextMargin", TextMargin.GetProperties());
           
            if (Dpi != 96)
            {
                xSettings.SetAttribute("Dpi", Dpi.ToString());
            }
            if (!Visible)
            {
                xSettings.SetAttribute("Visible", Visible.ToString());
            }

            if (this.Actions.Count > 0)
            {
                XmlElement xActions = xDoc.CreateElement("actions");
                IXmlSettings act = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    act = this.Actions[i];
                    xActions.AppendChild(xDoc.ImportNode(act.GetXmlSettings(), true));
                }
                xSettings.AppendChild(xActions);
            }

            return xSettings;
        }

        /// <summary>
        /// Accepts only a node named RichTextElement; any other node throws. Every attribute except
        /// Dpi and Visible must be present, because a missing one throws when its Value is read.
        /// Properties set before a throw keep their new values.
        /// </summary>
        internal override void SetXmlSettings(XmlNode xNode)
        {
            try
            {
                if (xNode.Name == "RichTextElement")
                {
                    Name =  xNode.Attributes["Name"].Value;
                    X = int.Parse(xNode.Attributes["X"].Value);
                    Y = int.Parse(xNode.Attributes["Y"].Value);
                    Height = int.Parse(xNode.Attributes["Height"].Value);
                    Width = int.Parse(xNode.Attributes["Width"].Value);

                    System.ComponentModel.TypeConverter boolconverter =
                        System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Boolean));


                    // Uses the same Boolean converter as GetXmlSettings so the written text parses
                    // back.
                    this.Stretch = (bool)boolconverter.ConvertFromString(xNode.Attributes["Stretch"].Value);
                    this.TextMargin.SetProperties(xNode.Attributes["TextMargin"].Value);
                    this.Background.Set(xNode.Attributes["Background"].Value);
                    
                    this.LineSpacing =  int.Parse(xNode.Attributes["LineSpacing"].Value);
                    this.RichText = TextEncoding.Decode(xNode.Attributes["RichText"].Value);
                    // Enum.Parse accepts the names written by ToString in GetXmlSettings.
                    this.TextAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), xNode.Attributes["TextAlignment"].Value);
                    this.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), xNode.Attributes["TextQuality"].Value);
                    if (xNode.Attributes["Dpi"] != null)
                    {
                        Dpi = int.Parse(xNode.Attributes["Dpi"].Value);
                    }
                    if (xNode.Attributes["Visible"] != null)
                    {
                        Visible = (bool)boolconverter.ConvertFromString(xNode.Attributes["Visible"].Value);
                    }

                    if (xNode.HasChildNodes)
                    {
                        // Actions are read only when the first child is named actions. Names that
                        // Action.GetAction does not recognise are skipped, and loaded actions are
                        // appended to the existing list.
                        XmlNode xActions = xNode.ChildNodes[0];
                        if (xActions.Name == "actions")
                        {
                            XmlNode xAction = null;
                            Action act = null;
                            for (int i = 0; i < xActions.ChildNodes.Count; i++)
                            {
                                xAction = xActions.ChildNodes[i];
                                act = Action.GetAction(xAction.Name);
                                if (act != null)
                                {
                                    ((IXmlSettings)act).SetXmlSettings(xAction);
                                    this.Actions.Add(act);
                                }
                            }

                        }
                    }


                }
                else
                {
                    throw new Exception("XmlNode is not valid");
                }

            }
            catch (Exception err) { throw err; }
        }
        #endregion
    }
}
