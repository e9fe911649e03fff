/*
 * Turns the RichText markup into a transparent 32-bit bitmap of styled text runs, and saves,
 * restores, clones and serializes the element's settings. GetBitmap escapes the inner text of each
 * run, parses the runs with GetTextSpans and splits them into line pieces and line-break markers.
 * It then measures every piece on a throwaway 1x1 surface to get widths, line heights and the
 * largest ascent per line. Those figures size the bitmap and place every piece, so that runs in
 * different fonts on one line share a baseline. SaveViewState/LoadViewState and ToXml/LoadXml are
 * matched pairs: each reader expects exactly the keys or attribute names its writer emits.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Web.UI;
using System.Text;
using Drawing = System.Drawing;

namespace Neodynamic.WebControls.ImageDraw
{
    public partial class RichTextElement : Element, IBitmapRenderer, IStateManager
    {
        /// <summary>
        /// Returns null when there is no text to draw, or when any step throws. The caller owns the
        /// returned bitmap. Work happens in four passes: escape and parse the markup, split runs
        /// into line pieces, measure every piece, then draw each line at its aligned start
        /// position.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            // Declared outside the try block so the catch block can dispose a half-built bitmap.
            Bitmap img = null;

            try
            {
                // Stays null when RichText is null or empty, so the NullDisplayText fallback below
                // can take over.
                string _text = null;
                
                //prevents XmlDataments throw an exception when the passed string is invalid
                if (!string.IsNullOrEmpty(RichText))
                {
                    //replace inner '<' and '>' so parsing Xml is not considered invalid
                    StringBuilder sb = new StringBuilder();
                    // Walks the start/end marker pairs found with StringTable strings. The text
                    // between each pair goes through TextEncoder.Escape, so markup characters
                    // inside a run cannot break the XML parse. Everything outside the pairs is
                    // copied unchanged.
                    int startHelper = 0;
                    startHelper = RichText.IndexOf(StringTable.GetString(-684601949));
                    // The search for the closing marker starts past the start marker, which
                    // TS_START_TAG_LENGTH counts as 6 characters.
                    int startSearch = startHelper + TS_START_TAG_LENGTH;
                    int endHelper = RichText.IndexOf(StringTable.GetString(-684607437), startSearch);

                    // Copies everything up to and including the first start marker as it is.
                    sb.Append(RichText.Substring(0, startHelper + TS_START_TAG_LENGTH));

                    // Each pass escapes one run body, then either copies the gap up to and
                    // including the next start marker, or copies the tail and ends the loop.
                    while (startHelper != -1)
                    {
                        sb.Append(TextEncoder.Escape(RichText.Substring(startHelper + TS_START_TAG_LENGTH, endHelper - startHelper - TS_START_TAG_LENGTH)));               
                        // Searching from endHelper makes each run's closing marker come before the
                        // next start marker.
                        startHelper = RichText.IndexOf(StringTable.GetString(-684601949), endHelper);
                        if (startHelper != -1)
                        {
                            // Copies the closing marker, anything between runs, and the next start
                            // marker, all unescaped.
                            sb.Append(RichText.Substring(endHelper, startHelper - endHelper + TS_START_TAG_LENGTH));
                            endHelper = RichText.IndexOf(StringTable.GetString(-684607437), startHelper + TS_START_TAG_LENGTH);
                        }
                        else
                        {
                            // Copies the last closing marker and whatever follows it.
                            sb.Append(RichText.Substring(endHelper));
                        }
                    }

                    // After escaping, one more StringTable sequence is turned into a real line
                    // break, which the splitting pass below then treats like any other newline.
                    _text = sb.ToString().Replace(StringTable.GetString(-684601936), Environment.NewLine);
                }

                // NullDisplayText replaces missing text. It replaces empty text only when
                // ConvertEmptyStringToNull is true.
                if (_text == null)
                {
                    if (NullDisplayText != null)
                    {
                        _text = NullDisplayText;
                    }
                }
                else if (_text.Length == 0 && ConvertEmptyStringToNull == true && NullDisplayText != null)
                {
                    _text = NullDisplayText;
                }

                // Nothing to render: the caller gets null rather than an empty bitmap.
                if (_text == null || _text.Length == 0)
                {
                    return null;
                }

                // A malformed document makes LoadXml throw here, and the catch block turns that
                // into a null result.
                var richText = GetTextSpans(_text);

                if (richText == null || richText.Count == 0)
                {
                    return null;
                }
                else
                {
                    // Flattened sequence in which each entry is either a drawable piece or a break
                    // marker. A break marker is a span with IsVisible set to true. Every later
                    // pass treats such a span as an end of line and never draws it.
                    List<TextSpan> _richTextLines = new List<TextSpan>();

                    int count = richText.Count;
                    int pos = 0;
                    
                    for (pos = 0; pos < count; pos++)
                    {
                        // Only runs that contain a separator are split; every other run is cloned
                        // whole, so the source spans are never modified.
                        if (richText[pos].Text.LastIndexOf(StringTable.GetString(-684602302)) > -1 || richText[pos].Text.LastIndexOf(Environment.NewLine) > -1)
                        {
                            // Splits on both the StringTable separator and Environment.NewLine.
                            // StringSplitOptions.None keeps empty pieces, so consecutive
                            // separators give empty lines.
                            string[] lines = richText[pos].Text.Split(new string[] { StringTable.GetString(-684602302), Environment.NewLine }, StringSplitOptions.None);

                            if (lines.Length > 1)
                            {
                                for (int i = 0; i < lines.Length; i++)
                                {
                                    // Drops only a trailing empty piece. For example, "ab"
                                    // followed by a newline splits into "ab" and "": this yields
                                    // the piece "ab" and one break marker, not an extra empty
                                    // piece.
                                    if (!(i == (lines.Length - 1) && string.IsNullOrEmpty(lines[i])))
                                    {
                                        // Each piece is a clone, so it keeps the run's font,
                                        // colours, kerning and baseline offset.
                                        TextSpan tsLine = richText[pos].Clone() as TextSpan;
                                        tsLine.Text = lines[i];
                                        _richTextLines.Add(tsLine);

                                        if (i < (lines.Length - 1))
                                        {
                                            // A fresh span with only IsVisible set marks the line
                                            // break that sat between two pieces.
                                            TextSpan tsNewLine = new TextSpan();
                                            tsNewLine.IsVisible = true;
                                            _richTextLines.Add(tsNewLine);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                _richTextLines.Add(richText[pos].Clone() as TextSpan);
                            }
                        }
                        else
                        {
                            _richTextLines.Add(richText[pos].Clone() as TextSpan);
                        }
                    }

                    // From here on, count refers to the flattened pieces, not the parsed runs.
                    count = _richTextLines.Count;

                    // Receives one entry per line: the largest ascent on that line, in 96-dpi
                    // pixels. It later becomes the baseline offset from the top of each line.
                    List<float> allMaxHeights = new List<float>();
                    float maxHeight = 0;
                    Drawing.Font font;

                    SizeF autoSizeText = SizeF.Empty;

                    // A 1x1 surface gives a Graphics object for measurement only; it is disposed
                    // as soon as measuring ends.
                    using (Bitmap tmpImg = CreateNewClearBitmap())
                    {
                        using (Graphics gTmp = Graphics.FromImage(tmpImg))
                        {
                            // Measuring with the same rendering hint that drawing uses keeps the
                            // measured widths consistent with the drawn text.
                            gTmp.TextRenderingHint = TextQuality;

                            for (pos = 0; pos < count; pos++)
                            {
                                // Each piece gets its own font collection and font, and both are
                                // disposed after that piece is measured.
                                using (System.Drawing.Text.PrivateFontCollection pdcLine = _richTextLines[pos].CreatePrivateFontCollection())
                                {
                                    using (font = _richTextLines[pos].CreateFont(pdcLine))
                                    {

                                        // The ascent in pixels is kept in the piece's Scale and
                                        // feeds the running maximum for the current line.
                                        if (!_richTextLines[pos].IsVisible)
                                        {
                                            _richTextLines[pos].Scale = GetPostScriptLineHeight(gTmp, font) * 1.00f;
                                            maxHeight = Math.Max(maxHeight, _richTextLines[pos].Scale);
                                        }

                                        // A break marker closes the line: the line's largest
                                        // ascent is stored and the running maximum resets.
                                        if (_richTextLines[pos].IsVisible)
                                        {
                                            allMaxHeights.Add(maxHeight);
                                            maxHeight = 0;
                                        }
                                        else
                                        {
                                            // Sizes are rounded up to whole pixels so that summing
                                            // the pieces never under-allocates the bitmap width.
                                            autoSizeText = MeasureText(gTmp, _richTextLines[pos].Text, font, 1.0f, 1.0f, _richTextLines[pos].Kerning);
                                            _richTextLines[pos].Width = (int)Math.Ceiling(autoSizeText.Width);
                                            _richTextLines[pos].Height = (int)Math.Ceiling(autoSizeText.Height);
                                        }
                                    }
                                }
                                // The last piece always closes the final line, whether or not a
                                // break marker follows it.
                                if (pos == (count - 1))
                                {
                                    allMaxHeights.Add(maxHeight);
                                    maxHeight = 0;
                                }

                            }

                            // With no pieces at all, the list still gets one entry, so later
                            // indexing by line has something to read.
                            if (allMaxHeights.Count == 0)
                            {
                                allMaxHeights.Add(maxHeight);
                            }
                        }
                    }

                    // Layout is measured at 96 dpi and scaled to the target resolution; for
                    // example, Dpi 192 gives a factor of 2.
                    float tmpDpiFactor = (float)Dpi/96.0f;
                    // Margins are in 96-dpi units too, and are rounded up after scaling.
                    int tmpTotalMarginWidth = (int)Math.Ceiling((TextMargin.Left + TextMargin.Right) * tmpDpiFactor);
                    int tmpTotalMarginHeight = (int)Math.Ceiling((TextMargin.Top + TextMargin.Bottom) * tmpDpiFactor);


                    int totalHeight = 0;
                    int totalWidth = 0;
                    int lineMaxHeight = 0;

                    List<int> allLineHeights = new List<int>();
                    List<int> allMaxWidths = new List<int>();

                    // Groups the pieces into lines again: for each line it records the tallest
                    // piece and the summed piece widths.
                    for (int i = 0; i < count; i++)
                    {
                        lineMaxHeight = Math.Max(lineMaxHeight, _richTextLines[i].Height);

                        // A break marker or the last piece closes the line. The marker's own
                        // Height also takes part in the maximum.
                        if (_richTextLines[i].IsVisible || i == (count - 1))
                        {
                            allLineHeights.Add(lineMaxHeight);
                            lineMaxHeight = 0;
                        }

                        // The marker's Width is added as well, before the line's width is
                        // recorded.
                        totalWidth += _richTextLines[i].Width;

                        if (_richTextLines[i].IsVisible || i == (count - 1))
                        {
                            allMaxWidths.Add(totalWidth);
                            
                            // The width sum resets only at a real break, not at the final piece.
                            if (_richTextLines[i].IsVisible)
                            {
                                totalWidth = 0;
                            }
                        }

                    }

                    // Keeps at least one line entry even when count is zero.
                    if (allLineHeights.Count == 0)
                    {
                        allLineHeights.Add(lineMaxHeight);
                    }

                    totalHeight = 0;

                    for (int i = 0; i < allLineHeights.Count; i++)
                    {
                        totalHeight += allLineHeights[i];
                    }

                    // Spacing sits only between lines; for example, line heights 20 and 30 with
                    // LineSpacing 4 give 54.
                    totalHeight += LineSpacing * (allLineHeights.Count - 1);

                    totalWidth = 0;

                    for (int i = 0; i < allMaxWidths.Count; i++)
                    {
                        totalWidth = Math.Max(totalWidth, allMaxWidths[i]);
                    }

                    // A zero size is raised to 1 so the Bitmap constructor and the Stretch ratios
                    // below never get zero.
                    if (totalHeight == 0)
                    {
                        totalHeight = 1;
                    }

                    if (totalWidth == 0)
                    {
                        totalWidth = 1;
                    }

                    // Converts the layout size to target-resolution pixels; for example, 54 at Dpi
                    // 192 becomes 108.
                    totalWidth = (int)Math.Ceiling(totalWidth * tmpDpiFactor);
                    totalHeight = (int)Math.Ceiling(totalHeight * tmpDpiFactor);

                    float scaleX = 1;
                    float scaleY = 1;

                    // With Stretch on, the bitmap takes the element's own size, and the text is
                    // scaled to fill it instead of the bitmap fitting the text.
                    if (this.Stretch)
                    {
                        int elementWidth = (int)Math.Ceiling(Width * tmpDpiFactor);
                        int elementHeight = (int)Math.Ceiling(Height * tmpDpiFactor);

                        // Margins are added outside the stretched area, so they are not scaled by
                        // scaleX/scaleY.
                        img = new Bitmap(elementWidth + tmpTotalMarginWidth, elementHeight + tmpTotalMarginHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb); 
                        // For example, an element 200 wide holding text 100 wide gives scaleX 2.
                        // Width and height are scaled independently, so the aspect ratio can
                        // change.
                        scaleX = elementWidth / (float)totalWidth;
                        scaleY = elementHeight / (float)totalHeight;

                    }
                    else
                    {
                        // Without Stretch, the bitmap is exactly the text's size plus the margins.
                        img = new Bitmap(totalWidth + tmpTotalMarginWidth, totalHeight + tmpTotalMarginHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    }

                    // Stamping the resolution keeps the image's physical size consistent with the
                    // dpi factor used for layout.
                    img.SetResolution(this.Dpi, this.Dpi);

                    using (Graphics g = Graphics.FromImage(img))
                    {

                        // Clearing to transparent first means a partly transparent Background
                        // blends over nothing.
                        g.Clear(Color.Transparent);
                        g.PageUnit = GraphicsUnit.Pixel;

                        //draw the fill color first
                        Rectangle fillRect = new Rectangle(0, 0, img.Width, img.Height);
                        // The background covers the whole bitmap, including the margin band.
                        using (Brush tmpFillBrush = Background.CreateBrush(fillRect))
                        {
                            g.FillRectangle(tmpFillBrush, fillRect);
                        }


                        // The origin moves inside the margins, so every text coordinate below
                        // starts at the top-left of the text area.
                        g.TranslateTransform((float)(TextMargin.Left * tmpDpiFactor), (float)(TextMargin.Top * tmpDpiFactor));
                        // Applied after the translation, so the stretch scales the text but not
                        // the margin offset.
                        g.ScaleTransform(scaleX, scaleY);
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.TextRenderingHint = TextQuality;

                        float startX = 0;
                        float baseX = 0;

                        int i = 0;
                        int j = 0;

                        // Recomputes the per-line widths, in the same way as allMaxWidths above,
                        // for use in alignment.
                        List<int> allMaxWidthsInt =  new List<int>();

                        int lineWidth = 0;

                        for (j = 0; j < count; j++)
                        {
                            lineWidth += _richTextLines[j].Width;

                            if (_richTextLines[j].IsVisible || j == (count - 1))
                            {
                                allMaxWidthsInt.Add(lineWidth);

                                if (_richTextLines[j].IsVisible)
                                {
                                    lineWidth = 0;
                                }
                            }

                        }

                        // i walks the pieces across all lines; each line's loop resumes where the
                        // previous line stopped.
                        i = 0;

                        // One pass per line: choose the start X from the alignment, then draw the
                        // pieces until the next break marker.
                        for (j = 0; j < allLineHeights.Count; j++)
                        {
                            // The enum's zero value, which is also the field's value before any
                            // assignment, places every line at the left edge.
                            if (TextAlignment == 0)
                            {
                                startX = 0;
                            }
                            else if (TextAlignment == HorizontalAlignment.Right)
                            {
                                startX = totalWidth - (allMaxWidthsInt[j] * tmpDpiFactor);
                            }
                            else if (TextAlignment == HorizontalAlignment.Center)
                            {
                                // Centering splits the leftover space; the same 300/200 example
                                // starts at 50.
                                startX = (totalWidth - (allMaxWidthsInt[j] * tmpDpiFactor)) / 2;
                            }

                            // Offsetting by the line's largest ascent puts the baseline at the
                            // same height for every piece on the line.
                            float lineOffsetY = allMaxHeights[j] * tmpDpiFactor;


                            // Drawing continues from the current i until a break marker or the end
                            // of the pieces.
                            for (; i < count; i++)
                            {
                                //draw only if not is new line 
                                if (!_richTextLines[i].IsVisible)
                                {

                                    // The foreground brush, font collection and font are created
                                    // per piece and disposed immediately.
                                    using (SolidBrush foreBrush = new SolidBrush(_richTextLines[i].ForeColor))
                                    {
                                        using (System.Drawing.Text.PrivateFontCollection curStyledLinePdc = _richTextLines[i].CreatePrivateFontCollection())
                                        {
                                            using (Drawing.Font curStyledLineFont = _richTextLines[i].CreateFont(curStyledLinePdc))
                                            {
                                                // A run background is painted only when its
                                                // BackColor is not fully transparent.
                                                if (_richTextLines[i].BackColor != Color.Transparent)
                                                {
                                                    using (SolidBrush lineBackBrush = new SolidBrush(_richTextLines[i].BackColor))
                                                    {
                                                        PrintPostScriptText(_richTextLines[i].Text, g, curStyledLineFont, foreBrush, new PointF((float)(startX), baseX + lineOffsetY), 1.0f, 1.0f, _richTextLines[i].BaselineOffset, _richTextLines[i].Kerning, lineBackBrush);
                                                    }
                                                }
                                                else
                                                {
                                                    PrintPostScriptText(_richTextLines[i].Text, g, curStyledLineFont, foreBrush, new PointF((float)(startX), baseX + lineOffsetY), 1.0f, 1.0f, _richTextLines[i].BaselineOffset, _richTextLines[i].Kerning, null);
                                                }
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Skips past the marker so the next line starts with the piece
                                    // after it. LineSpacing is added here, and the line height is
                                    // added after the loop.
                                    i++;
                                    baseX += LineSpacing * tmpDpiFactor;
                                    break;
                                }

                                // Each piece starts where the previous one ended, converted to
                                // target-resolution pixels.
                                startX += _richTextLines[i].Width * tmpDpiFactor;
                            }

                            // Moves down by this line's height; the marker branch has already
                            // added the spacing, so line spacing is applied once per break.
                            baseX += (allLineHeights[j] * tmpDpiFactor);
                        }
                    }

                    return img;
                }
            }
            catch
            {
                // Any failure while building or drawing releases the partly built bitmap before
                // returning null.
                if (img != null)
                {
                    img.Dispose();
                    img = null;
                }

                return null;
            }
        }

        /// <summary>
        /// Wraps the escaped markup in root tags from StringTable so that several sibling runs form
        /// one well-formed XML document. Each matching element then becomes a TextSpan built from
        /// its own outer XML.
        /// </summary>
        private List<TextSpan> GetTextSpans(string tsXmlDocument)
        {
            List<TextSpan> l = new List<TextSpan>();


            //Get TextSpan nodes from XML
            XmlDocument t = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while parsing.
            t.XmlResolver = null;
            // A parse error throws an XmlException; GetBitmap's catch block turns that into a null
            // bitmap.
            t.LoadXml(StringTable.GetString(-684602278) + tsXmlDocument + StringTable.GetString(-684602281));

            // GetElementsByTagName searches at every depth, so nested matching elements would also
            // become separate spans, in document order.
            XmlNodeList xmlList = t.GetElementsByTagName(StringTable.GetString(-684602267));

            if (xmlList != null && xmlList.Count > 0)
            {
                for (int i = 0; i < xmlList.Count; i++)
                {
                    XmlNode node = xmlList[i];
                    TextSpan textSpan = new TextSpan();
                    // Each span parses its own element text, so its attributes decide its font,
                    // colours and other settings.
                    textSpan.LoadFromString(node.OuterXml);
                    l.Add(textSpan);
                }
            }

            // An empty list means no runs; GetBitmap then returns null.
            return l;
        }

        /// <summary>
        /// Gives GetBitmap a surface to measure with; the caller disposes it.
        /// </summary>
        private Bitmap CreateNewClearBitmap()
        {
            Bitmap b = new Bitmap(1, 1);
            return b;
        }

        /// <summary>
        /// Returns the typographic size of text in pixels, multiplied by the given scales. A
        /// non-zero letterSpacingAsPercentage adds spacing for each character gap plus half a gap.
        /// </summary>
        private SizeF MeasureText(Graphics graphics, string text, Drawing.Font measureFont, float scaleX, float scaleY, float letterSpacingAsPercentage)
        {

            using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                
                // Without this flag, GDI+ ignores trailing spaces, and runs ending in a space
                // would be measured too short, so the next run would overlap them.
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

                // A layout width of Int32.MaxValue stops any wrapping, so the result is a
                // single-line size.
                SizeF sizef = graphics.MeasureString(text, measureFont, Int32.MaxValue, format);
                
                sizef.Height *= scaleY;
                sizef.Width *= scaleX;
               
                // Spacing adds (length - 1 + 0.5) gaps: for "abc" with spacing 2, that is 2 × 2.5
                // = 5 more pixels of width.
                if (letterSpacingAsPercentage != 0)
                    sizef.Width += letterSpacingAsPercentage * ((text.Length - 1) + 0.5f);

                return sizef;
            }
        }

        /// <summary>
        /// Draws with no scaling, baseline shift, spacing or background.
        /// </summary>
        private void PrintPostScriptText(string text, Graphics graphics, Drawing.Font strFont, Brush strBrush, PointF location)
        {
            PrintPostScriptText(text, graphics, strFont, strBrush, location, 1.0f, 1.0f, 0, 0, null);
        }

        /// <summary>
        /// location.Y is the baseline. The text is drawn one ascent higher, so runs in different
        /// fonts sharing a Y line up on the baseline.
        /// </summary>
        private void PrintPostScriptText(string text, Graphics graphics, Drawing.Font strFont, Brush strBrush, PointF location,
       float scaleX, float scaleY, float baseOffset, float letterSpacingAsPercentage, Brush backBrush)
        {
            //Value (referred as baseOffset) is empirically adjusted so the baseline 
            //of the glyphs matches the baseline of 'GenericTypographic' string format ( which is 
            //widely used in GDI+ to draw simple strings (with no custom Textformat)) so static and dynamic
            //texts play nice.
            float baseOffsetY = GetPostScriptLineHeight(graphics, strFont) + baseOffset;

            // Holds the run-background rectangle, which each branch below sets up in its own way.
            RectangleF tmpRect;
            
            //When (0 == letterSpacing) we can use the DrawString overload which takes a string.
            //This will reduce the number of calls as the entire string can be rendered at once.
            if (letterSpacingAsPercentage == 0F)
            {
                // Without scaling, the text is drawn directly in the current coordinates.
                if (scaleX == 1 && scaleY == 1)
                {
                    //draw using 'GenericTypographic' which 'baseOffsetY' makes rendering behave like normal text
                    if (backBrush != null)
                    {
                        tmpRect = new RectangleF(
                                            new PointF(location.X, (float)(location.Y - ((float)baseOffsetY))),
                                            MeasureText(graphics, text, strFont, 1.0f, 1.0f, 0.0f));
                        graphics.FillRectangle(backBrush, tmpRect);
                    }

                    graphics.DrawString(text, strFont, strBrush,
                            new PointF(location.X, (float)(location.Y - ((float)baseOffsetY))),
                            StringFormat.GenericTypographic);
                }
                else
                {
                    //Create a new 'state' view so transformations don't effect other text drawing

                    GraphicsContainer gContainer = graphics.BeginContainer();
                    // The container limits this extra scale to this call; EndContainer restores
                    // the transform that GetBitmap set up.
                    graphics.ScaleTransform(scaleX, scaleY);
                    
                    //draw using 'GenericTypographic' which 'baseOffsetY' makes rendering behave like normal text

                    if(backBrush != null)
                    {
                        // Dividing by the scale cancels the container's transform, so the run
                        // still lands at the unscaled location.
                        tmpRect = new RectangleF(
                                            new PointF((float)(location.X / scaleX), (float)((location.Y / scaleY) - ((float)(baseOffsetY)))),
                                            MeasureText(graphics, text, strFont, 1.0f, 1.0f, 0.0f));
                        graphics.FillRectangle(backBrush, tmpRect);
                    }


                    graphics.DrawString(text, strFont, strBrush,
                            new PointF((float)(location.X / scaleX), (float)((location.Y / scaleY) - ((float)(baseOffsetY)))),
                            StringFormat.GenericTypographic);

                    // Must pair with BeginContainer; otherwise the extra scale would also apply to
                    // later runs.
                    graphics.EndContainer(gContainer);
                }
            }
            else
            {
                //We need to draw each letter individually
                SizeF letterRenderSize = SizeF.Empty;
                // Letter spacing is applied by drawing one character at a time, advancing currentX
                // after each one.
                Int32 strLength = text.Length;
                float currentX = location.X;

                for (Int32 i = 0; i < strLength; i++)
                {

                    // Unscaled per-character drawing uses the same baseline rule as the
                    // whole-string path.
                    if (scaleX == 1 && scaleY == 1)
                    {
                        //draw using 'GenericTypographic' which 'baseOffsetY' makes rendering behave like normal text

                        if (backBrush != null)
                        {
                            // The character's cell is widened by the spacing in device pixels, so
                            // run backgrounds stay continuous across the gaps.
                            tmpRect = new RectangleF(
                                                new PointF(currentX, (float)(location.Y - ((float)baseOffsetY))),
                                                MeasureText(graphics, text.Substring(i, 1), strFont, 1.0f, 1.0f, letterSpacingAsPercentage));
                            if (i < strLength)
                            {
                                tmpRect.Width += letterSpacingAsPercentage * graphics.DpiX / 96.0f;
                            }
                            graphics.FillRectangle(backBrush, tmpRect);
                        }


                        // The character is drawn half a spacing to the right, which centers it in
                        // its widened cell.
                        graphics.DrawString(text.Substring(i, 1), strFont, strBrush,
                               new PointF((float)(currentX + (letterSpacingAsPercentage / 2.0f)),
                                   (float)(location.Y - ((float)baseOffsetY))), StringFormat.GenericTypographic);

                    }
                    else
                    {

                        //Create a new 'state' view so transformations don't effect other text drawing

                        GraphicsContainer gContainer = graphics.BeginContainer();
                        // Each character gets its own container, so the scale never builds up from
                        // one character to the next.
                        graphics.ScaleTransform(scaleX, scaleY);

                        //draw using 'GenericTypographic' which 'baseOffsetY' makes rendering behave like normal text
                        
                        if (backBrush != null)
                        {
                            tmpRect = new RectangleF(
                                                new PointF((float)(currentX / scaleX), (float)((location.Y / scaleY) - ((float)(baseOffsetY)))),
                                                MeasureText(graphics, text.Substring(i, 1), strFont, 1.0f, 1.0f, 0.0f));
                            if (i < strLength)
                            { 
                                tmpRect.Width += letterSpacingAsPercentage * graphics.DpiX / 96.0f;
                            }
                            graphics.FillRectangle(backBrush, tmpRect);
                        }


                        graphics.DrawString(text.Substring(i, 1), strFont, strBrush,
                            new PointF((float)((currentX + (letterSpacingAsPercentage / 2.0f)) / scaleX),
                                (float)((location.Y / scaleY) - ((float)(baseOffsetY)))), StringFormat.GenericTypographic);

                        graphics.EndContainer(gContainer);
                    }

                    // The advance uses the scaled character width.
                    letterRenderSize = MeasureText(graphics, text.Substring(i, 1), strFont, scaleX, scaleY, 0.0f);
                    // Spacing is converted with the surface's horizontal dpi; for example, spacing
                    // 2 at 192 dpi adds 4 pixels.
                    currentX += letterRenderSize.Width + letterSpacingAsPercentage * graphics.DpiX / 96.0f;

                }
            }
        }

        /// <summary>
        /// Returns the font's ascent in pixels, which the code uses as the baseline position. For
        /// example, a 12 pt font with em height 2048 and cell ascent 1854 gives about 10.86 pt,
        /// which is about 14.5 px at 96 dpi.
        /// </summary>
        private float GetPostScriptLineHeight(Graphics graphics, Drawing.Font measureFont)
        {
            //Use the following formula to get the line height:
            //  LineHeight_In_Points = FontSize_In_Points / UnitsPerEm * Ascent
            float lineHeight = measureFont.SizeInPoints / measureFont.FontFamily.GetEmHeight(measureFont.Style) 
                * measureFont.FontFamily.GetCellAscent(measureFont.Style);

            //Converts LineHeight_In_Points to pixels (as required by DrawString)
            return ((lineHeight * (graphics.DpiY / 72)));
        }

        #region IStateManager
        /// <summary>
        /// Stores settings as (key, value) pairs, adding most of them only when they differ from
        /// their defaults to keep the state small. The keys must match the cases in LoadViewState.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList viewState = new ArrayList();

            // Values left at their defaults are not stored, so a restore keeps whatever the
            // receiving instance already has.
            if (Name != string.Empty)
            {
                viewState.Add(new Pair(-2, Name));
            }

            if (X != 0)
            {
                viewState.Add(new Pair(1, X));
            }

            if (Y != 0)
            {
                viewState.Add(new Pair(2, Y));
            }

            if (Width != 0)
            {
                viewState.Add(new Pair(-3, Width));
            }

            if (Height != 0)
            {
                viewState.Add(new Pair(-4, Height));
            }

            if (this.RichText != string.Empty)
            {
                viewState.Add(new Pair(3, RichText));
            }

            if (this.LineSpacing != 0)
            {
                viewState.Add(new Pair(9, LineSpacing));
            }

            // Background, Actions and TextMargin are always stored, whatever their values.
            viewState.Add(new Pair(4, Background.ToString()));

            // The nested action state is stored as a single value and handed back to
            // Actions.LoadViewState.
            viewState.Add(new Pair(-1, this.Actions.SaveViewState()));

            // The invariant-culture form parses back the same way on any server culture.
            viewState.Add(new Pair(8, TextMargin.ToInvariantString()));
            
            if (this.Stretch)
            {
                viewState.Add(new Pair(5, this.Stretch));
            }

            if (this.TextAlignment != 0)
            {
                viewState.Add(new Pair(6, TextAlignment));
            }
            // AntiAlias is the constructor default, so only other hints are stored.
            if (this.TextQuality != TextRenderingHint.AntiAlias)
            {
                viewState.Add(new Pair(7, TextQuality));
            }

            if (this.DataTextField != string.Empty)
            {
                viewState.Add(new Pair(11, DataTextField));
            }

            if (this.DataTextFormatString != string.Empty)
            {
                viewState.Add(new Pair(12, DataTextFormatString));
            }

            if (this.NullDisplayText != string.Empty)
            {
                viewState.Add(new Pair(13, NullDisplayText));
            }

            // Stored only when it is false, since true is the constructor default.
            if (this.ConvertEmptyStringToNull != true)
            {
                viewState.Add(new Pair(14, ConvertEmptyStringToNull));
            }

            // 96 is treated as the baseline resolution, so only other values are stored.
            if (Dpi != 96)
            {
                viewState.Add(new Pair(-5, Dpi));
            }

            if (Visible == false)
            {
                viewState.Add(new Pair(-6, Visible));
            }


            // The caller owns the returned list.
            return viewState;
        }

        /// <summary>
        /// Applies each stored pair to the matching property. Unknown keys, entries that are not
        /// Pairs, and state that is not an ArrayList are ignored. A value of the wrong type makes
        /// the cast throw.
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
                            // Pairs can come in any order, since each key sets exactly one
                            // property.
                            switch ((int)p.First)
                            {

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
                                    this.RichText = (string)p.Second;
                                    break;

                                case 9:
                                    this.LineSpacing = (int)p.Second;
                                    break;

                                case 4:
                                    // Parses the string that SaveViewState produced into the
                                    // existing Fill object.
                                    this.Background.AssignFromString((string)p.Second);
                                    break;

                                case -1:
                                    // Restores the nested action state that SaveViewState stored
                                    // under this key.
                                    this.Actions.LoadViewState((object)p.Second);
                                    break;

                                case 8:
                                    // Parses the margin string into the existing TextMargin
                                    // object.
                                    this.TextMargin.ParseFromString((string)p.Second);
                                    break;

                                case 5:
                                    this.Stretch = (bool)p.Second;
                                    break;


                                case 6:
                                    this.TextAlignment = (HorizontalAlignment)p.Second;
                                    break;

                                case 7:
                                    this.TextQuality = (TextRenderingHint)p.Second;
                                    break;

                                case 11:
                                    this.DataTextField = (string)p.Second;
                                    break;

                                case 12:
                                    this.DataTextFormatString = (string)p.Second;
                                    break;

                                case 13:
                                    this.NullDisplayText = (string)p.Second;
                                    break;

                                case 14:
                                    this.ConvertEmptyStringToNull = (bool)p.Second;
                                    break;

                                case -5:
                                    this.Dpi = (int)p.Second;
                                    break;

                                case -6:
                                    this.Visible = (bool)p.Second;
                                    break;

                            }
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Creates a new Element object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this Element.</returns>
        public override Element Clone()
        {
            // Copies settings into a fresh instance, so the two share no Background, TextMargin or
            // Actions objects.
            RichTextElement e = new RichTextElement();

            e.Name = this.Name;
            e.X = this.X;
            e.Y = this.Y;
            e.Width = this.Width;
            e.Height = this.Height;
            e.TextAlignment = this.TextAlignment;
            e.TextQuality = this.TextQuality;
            e.DataTextField = this.DataTextField;
            e.DataTextFormatString = this.DataTextFormatString;
            e.NullDisplayText = this.NullDisplayText;
            e.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
            e.Dpi = this.Dpi;

            // A round trip through the string form copies the fill into the clone's own Fill
            // object.
            e.Background.AssignFromString(this.Background.ToString());
            e.LineSpacing = this.LineSpacing;
            e.RichText = this.RichText ;
            e.Stretch = this.Stretch;

            // TextMargin cannot be assigned, so its four sides are copied one by one.
            e.TextMargin.Bottom = TextMargin.Bottom;
            e.TextMargin.Left = TextMargin.Left;
            e.TextMargin.Right = TextMargin.Right;
            e.TextMargin.Top = TextMargin.Top;

            e.Visible = this.Visible;

            // Each action is cloned, not shared, so editing the clone's actions leaves the source
            // unchanged.
            for (int i = 0; i < this.Actions.Count; i++)
            {
                e.Actions.Add(this.Actions[i].Clone());
            }

            return e;
        }


        #region Serialization
        /// <summary>
        /// Writes every setting as a string attribute, and writes the actions as one child element.
        /// The returned element belongs to its own document, so a caller must import it before
        /// appending it anywhere.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();

            // The element and attribute names come from StringTable and must match those read by
            // LoadXml.
            XmlElement elementNode = doc.CreateElement(StringTable.GetString(-684617391));
            elementNode.SetAttribute(StringTable.GetString(-684621200), this.Name.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621301), this.X.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621309), this.Y.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621285), this.Width.ToString());
            elementNode.SetAttribute(StringTable.GetString(-684621289), this.Height.ToString());

            //Note: all properties values must be treated as strings considering they will be loaded
            //by someone who doesn't know what type they rely to
            TypeConverter boolTC = TypeDescriptor.GetConverter(typeof(bool));
            // The bool TypeConverter writes a form that ConvertFromString in LoadXml can read
            // back.
            elementNode.SetAttribute(StringTable.GetString(-684619176), boolTC.ConvertToString(this.Stretch));

            elementNode.SetAttribute(StringTable.GetString(-684610787), this.Background.ToInvariantString());
            elementNode.SetAttribute(StringTable.GetString(-684602252), this.LineSpacing.ToString());
            // Escaping keeps markup characters in RichText as attribute text; LoadXml reverses
            // this with TextEncoder.Unescape.
            elementNode.SetAttribute(StringTable.GetString(-684602362), TextEncoder.Escape(RichText));
            
            //NOTE: this is kind of tricky be because HorizontalAlignment will be treated as a string considered it is an enum type
            //the .ToString() will always return the Enum name not the number so parsing is simplified.
            elementNode.SetAttribute(StringTable.GetString(-684620435), this.TextAlignment.ToString());

            elementNode.SetAttribute(StringTable.GetString(-684620521), this.TextQuality.ToString());

            elementNode.SetAttribute(StringTable.GetString(-684602347), TextMargin.ToInvariantString());
        
            // Dpi and Visible are written only when they differ from their defaults; LoadXml
            // treats both as optional.
            if (this.Dpi != 96)
            {
                elementNode.SetAttribute(StringTable.GetString(-684620304), this.Dpi.ToString());
            }

            if (this.Visible != true)
            {
                elementNode.SetAttribute(StringTable.GetString(-684620388), this.Visible.ToString());
            }

            #region Add Actions
            // The actions element is written only when there are actions, which is why LoadXml
            // checks for child nodes.
            if (this.Actions.Count > 0)
            {
                XmlElement actionsNode = doc.CreateElement(StringTable.GetString(-684620718));
                IXmlHolder a = null;
                for (int i = 0; i < this.Actions.Count; i++)
                {
                    a = Actions[i];
                    // ImportNode is needed because each action's XML belongs to a different
                    // document.
                    actionsNode.AppendChild(doc.ImportNode(a.GetXml(), true));
                }
                elementNode.AppendChild(actionsNode);
            }
            #endregion


            return elementNode;
        }

        /// <summary>
        /// Restores the settings written by ToXml. Any other element name throws. A missing
        /// required attribute makes the indexer return null, and reading Value on it throws.
        /// </summary>
        internal override void LoadXml(XmlNode node)
        {
            try
            {
                // The element name must match the one ToXml writes.
                if (node.Name == StringTable.GetString(-684617391))
                {
                    // Name, X, Y, Height, Width, Stretch, TextMargin, Background, LineSpacing,
                    // RichText, TextAlignment and TextQuality are all required. int.Parse and
                    // Enum.Parse throw on text they cannot read.
                    this.Name = node.Attributes[StringTable.GetString(-684621200)].Value;
                    this.X = int.Parse(node.Attributes[StringTable.GetString(-684621301)].Value);
                    this.Y = int.Parse(node.Attributes[StringTable.GetString(-684621309)].Value);
                    this.Height = int.Parse(node.Attributes[StringTable.GetString(-684621289)].Value);
                    this.Width = int.Parse(node.Attributes[StringTable.GetString(-684621285)].Value);

                    //Note: all properties values must be treated as strings considering they must be created issuing LOD
                    TypeConverter boolTC = TypeDescriptor.GetConverter(typeof(bool));
                    // Uses the same bool converter as ToXml, so the written form parses back.
                    this.Stretch = (bool)boolTC.ConvertFromString(node.Attributes[StringTable.GetString(-684619176)].Value);
                    this.TextMargin.ParseFromString(node.Attributes[StringTable.GetString(-684602347)].Value);
                    
                    this.Background.AssignFromString(node.Attributes[StringTable.GetString(-684610787)].Value);
                    this.LineSpacing = int.Parse(node.Attributes[StringTable.GetString(-684602252)].Value);
                    RichText = TextEncoder.Unescape(node.Attributes[StringTable.GetString(-684602362)].Value);
                    
                    //NOTE: this is kind of tricky be because HorizontalAlignment will be treated as a string considered it is an enum type
                    //the .ToString() will always return the Enum name not the number so parsing is simplified.
                    this.TextAlignment = (HorizontalAlignment)System.Enum.Parse(typeof(HorizontalAlignment), node.Attributes[StringTable.GetString(-684620435)].Value);
                    this.TextQuality = (TextRenderingHint)System.Enum.Parse(typeof(TextRenderingHint), node.Attributes[StringTable.GetString(-684620521)].Value);

                    // When the Dpi attribute is missing, the current Dpi is kept rather than reset
                    // to 96.
                    if (node.Attributes[StringTable.GetString(-684620304)] != null)
                    {
                        this.Dpi = int.Parse(node.Attributes[StringTable.GetString(-684620304)].Value);
                    }

                    if (node.Attributes[StringTable.GetString(-684620388)] != null)
                    {
                        this.Visible = (bool)boolTC.ConvertFromString(node.Attributes[StringTable.GetString(-684620388)].Value);
                    }

                    //check if there are Action in XML input
                    if (node.HasChildNodes)
                    {
                        // Only the first child node is checked for the actions element.
                        XmlNode nodeactions = node.ChildNodes[0];
                        if (nodeactions.Name == StringTable.GetString(-684620718))
                        {
                            XmlNode nodea = null;
                            Action a = null;
                            for (int i = 0; i < nodeactions.ChildNodes.Count; i++)
                            {
                                nodea = nodeactions.ChildNodes[i];
                                // Children whose names CreateByName does not recognise are
                                // skipped. Recognised actions are added after any that are already
                                // in Actions, not instead of them.
                                a = Action.CreateByName(nodea.Name);
                                if (a != null)
                                {
                                    ((IXmlHolder)a).SetXml(nodea);
                                    this.Actions.Add(a);
                                }
                            }

                        }
                    }


                }
                else
                {
                    // Reached when the node is not the element that ToXml writes.
                    throw new Exception(StringTable.GetString(-684602330));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Private Const

        /// <summary>
        /// Counted as the length of the start marker used by the escaping loop in GetBitmap.
        /// </summary>
        private const int TS_START_TAG_LENGTH = 6;

        #endregion


    }
}
