/*
 * Renders a barcode held in a BarcodeSettings object as WPF output, either as a DrawingVisual
 * (RenderVisual, DrawBarcode) or as a colorless Geometry (CreateGeometry). Both paths build the
 * settings and turn the layout's module rectangles into shapes, raw, merged into runs, or drawn in
 * art shapes. They then place the top text, the code caption or EAN/UPC digit groups, supplement
 * digits, guard labels, bearer bars, ITF-14 marks and the Swiss cross around the symbol, using the
 * quiet-zone margins. In fitting mode DrawBarcode first rescales bar and module sizes so the
 * output fills GetScaleX by GetScaleY, writes them back into the shared settings and rebuilds.
 * Drawing the fallback rectangle sets defaultContentDrawn, and after that the renderer skips all
 * later text placement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using System.Windows;
using Neodynamic.WPF;

/// <summary>
/// Holds one BarcodeSettings object and renders it. Several methods write into that settings object
/// (caption alignments, bar widths and heights, module sizes), so the settings' values after a draw
/// can differ from the values the caller set.
/// </summary>
internal sealed class BarcodeRenderer
{
    /// <summary>
    /// Settings being rendered. Every helper reads them, DrawBarcode and CreateCompositeGeometry
    /// write them, and the MaxiCode and DIN corner builders receive the field by ref.
    /// </summary>
    private BarcodeSettings barcode;
    /// <summary>
    /// When true, Box-shaped advanced symbologies other than MaxiCode, DotCode, Pharmacode2D,
    /// JABCode and Ultracode are drawn from modules merged in both directions. The order that
    /// yields fewer rectangles is kept.
    /// </summary>
    internal bool useSplitLayout = false;
    /// <summary>
    /// Set by DrawDefaultContent and never cleared in this class. Once the fallback rectangle has
    /// been drawn, DrawBarcode and CreateCompositeGeometry on this instance skip every text,
    /// supplement and guard-label placement step.
    /// </summary>
    private bool defaultContentDrawn = false;
    public BarcodeRenderer(BarcodeSettings barcode)
    {
        this.barcode = barcode;
    }

    Typeface CreateTypeface(FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        return new Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
    }

    /// <summary>
    /// Every text helper gets its FormattedText here. Culture and flow direction come from the
    /// current culture, so right-to-left cultures lay out right to left. The font size is converted
    /// from the given FontUnit to pixels by UnitConverter.ToPixels before WPF sees it.
    /// </summary>
    FormattedText CreateFormattedText(string text, Brush foreBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        var direction = culture.TextInfo.IsRightToLeft == true ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

        return new FormattedText(
                        text,
                        culture,
                        direction,
                        CreateTypeface(fontFamily, fontStyle, fontWeight, fontStretch),
                        UnitConverter.ToPixels(ordinalFontUnit, fontSize),
                        foreBrush);
    }


    /// <summary>
    /// Draws one string at the origin. It is used for single characters and for the fixed EAN/UPC
    /// leading and trailing digits. If the text equals the first cached string, a second cached
    /// string is drawn instead with bkBrush. Callers pass the barcode background as bkBrush, so
    /// that slot takes up glyph width but has the background color.
    /// </summary>
    DrawingVisual CreateTextVisual(string text, Brush foreBrush, Brush bkBrush, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {

        Brush brush = foreBrush;
        string s = text;

        if (text == StringTable.GetCachedString(-809522966))
        {
            brush = bkBrush;
            s = StringTable.GetCachedString(-809520413);
        }

        FormattedText ft = CreateFormattedText(s, brush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

        DrawingVisual wc = new DrawingVisual();

        // Disposing the context closes it, and that commits the drawing into the visual's Drawing
        // and ContentBounds. Callers read both immediately, so nothing may be drawn after this
        // block.
        using (DrawingContext dc = wc.RenderOpen())
        {
            dc.DrawText(ft, new Point(0, 0));
        }

        return wc;
    }

    /// <summary>
    ///     Initializes a DrawingVisual class which is used as visual representation of the barcode text
    /// </summary>
    /// <returns>An instance of a DrawingVisual, used as visual representation of the barcode text</returns>
    internal DrawingVisual CreateSpacedTextVisual(string text, double availableWidth, Brush foreBrush, Brush bkBrush, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        // Null or empty text returns an empty visual, not null, so callers can still read its
        // ContentBounds. Other text is split into lines on the cached separator and on
        // Environment.NewLine with StringSplitOptions.None, so empty lines are kept and still
        // advance y by one line height.
        if (string.IsNullOrEmpty(text))
            return new DrawingVisual();

        //split barcode text into lines
        string[] tokens = text.Split(new string[] { StringTable.GetCachedString(-809532908), System.Environment.NewLine }, StringSplitOptions.None);

        // The longest line sets the width of the character matrices. Shorter lines leave null
        // cells, and the drawing loop skips them.
        int maxItemsCount = 0;

        //obtain a 2D matrix with all characters
        for (int i = 0; i <= tokens.Length - 1; i++)
        {
            maxItemsCount = Math.Max(maxItemsCount, tokens[i].Length);
        }

        string[,] strMatrix = new string[tokens.Length, maxItemsCount];
        Size[,] sizeMatrix = new Size[tokens.Length, maxItemsCount];
        DrawingVisual[,] dvMatrix = new DrawingVisual[tokens.Length, maxItemsCount];
        // One spacing value per line: the gap added after each character so that the line's glyph
        // widths plus its gaps span availableWidth.
        double[] justifyFactor = new double[tokens.Length];

        double linewidth = 0;
        double extraSpace = 0;

        //Fill the matrix with the characters, widths and DrawingVisuals for each character
        for (int tokenIndex = 0; tokenIndex <= tokens.Length - 1; tokenIndex++)
        {
            // Each character gets its own visual so its ContentBounds width, the inked width
            // without side bearings, can be measured separately.
            List<DrawingVisual> dvList = CreateCharVisuals(tokens[tokenIndex], foreBrush, bkBrush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

            for (int j = 0; j <= dvList.Count - 1; j++)
            {
                string currChar = tokens[tokenIndex].Substring(j, 1);
                Size charSize = dvList[j].ContentBounds.Size;
                linewidth += charSize.Width; 
                strMatrix[tokenIndex, j] = currChar;
                sizeMatrix[tokenIndex, j] = charSize;
                dvMatrix[tokenIndex, j] = dvList[j];
            }
            // Worked example: availableWidth 100 and four characters 10 wide give linewidth 40,
            // extraSpace 60 and factor 60 / 3 = 20. Characters then start at 0, 30, 60 and 90, and
            // the last one ends at 100. A one-character line uses extraSpace / 2 and is centered.
            // An empty line also takes that branch but draws nothing. Characters wider in total
            // than availableWidth give a negative factor, and they overlap.
            extraSpace = availableWidth - linewidth;
            if (tokens[tokenIndex].Length > 1)
                justifyFactor[tokenIndex] = extraSpace / (tokens[tokenIndex].Length - 1);
            else
                justifyFactor[tokenIndex] = extraSpace / 2;
            //reset linewidth
            linewidth = 0;
        }

        // x and y track where the next character goes. The line height h is measured once from a
        // cached sample string in the same font, not from each line's glyphs, so every line
        // advances by the same amount.
        double x = 0;
        double y = 0;

        //The following is used to calculate height of characters.
        double h = CreateFormattedText(StringTable.GetCachedString(-809532900), foreBrush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch).Height;

        TranslateTransform tt = new TranslateTransform();

        DrawingVisual dvr = new DrawingVisual();


        //Lastly Set the position for each drawingvisual
        using (DrawingContext dc = dvr.RenderOpen())
        {
            // for each line 
            for (int i = 0; i < tokens.Length; i++)
            {
                //if there's only one character, align at center
                if (tokens[i].Length == 1)
                {
                    x = x + justifyFactor[i];
                }

                // The loop runs to the longest line length. Null cells past this line's end are
                // skipped, so x only advances for real characters.
                for (int j = 0; j < strMatrix.GetLength(1); j++)
                {
                    DrawingVisual thisDV = dvMatrix[i, j];
                    if (thisDV != null)
                    {
                        tt = new TranslateTransform();
                        tt.X = x;
                        tt.Y = y;
                        // Pushing the translation and drawing the character's Drawing copies it
                        // into this visual at (x, y). Pop removes the translation before the next
                        // character.
                        dc.PushTransform(tt);
                        dc.DrawDrawing(thisDV.Drawing);
                        dc.Pop();
                        // Advances x by the measured glyph width plus the line's spacing. In the
                        // one-character case x already began at justifyFactor, so the glyph ends
                        // up in the middle of availableWidth.
                        x = x + sizeMatrix[i, j].Width + justifyFactor[i];
                    }
                }
                //move x back to 0
                x = 0;
                y = y + h;
            }
        }

        return dvr;
    }


    /// <summary>
    /// Returns one visual per character of s, in order, so index j in the callers' matrices matches
    /// s[j]. An empty string gives an empty list.
    /// </summary>
    List<DrawingVisual> CreateCharVisuals(string s, Brush foreBrush, Brush bkBrush, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {

        char c = default(char);

        List<DrawingVisual> dvList = new List<DrawingVisual>();

        for (int i = 0; i <= s.Length - 1; i++)
        {
            c = s[i];
            dvList.Add(CreateTextVisual(c.ToString(), foreBrush, bkBrush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch));
        }
        return dvList;
    }


    /// <summary>
    /// Maps the eight above/below alignment values to a horizontal TextAlignment and ignores
    /// whether the text is above or below. Any other value falls back to Center.
    /// </summary>
    TextAlignment ToTextAlignment(Alignment po)
    {
        if (po == Alignment.AboveCenter || po == Alignment.BelowCenter)
            return TextAlignment.Center;

        if (po == Alignment.AboveLeft || po == Alignment.BelowLeft)
            return TextAlignment.Left;

        if (po == Alignment.AboveRight || po == Alignment.BelowRight)
            return TextAlignment.Right;

        // Justify only reaches FormattedText for strings of at most one character.
        // CreateTextVisual and CreateTextGeometry send longer justified strings to the
        // per-character spacing layout instead.
        if (po == Alignment.AboveJustify || po == Alignment.BelowJustify)
            return TextAlignment.Justify;
        //center is default
        return TextAlignment.Center;
    }

    /// <summary>
    /// Builds the top text or caption block. A justified alignment with two or more characters goes
    /// through CreateSpacedTextVisual, which spreads the glyphs across maxTextWidth. Everything
    /// else becomes one FormattedText, wrapped and aligned inside maxTextWidth and drawn at the
    /// origin.
    /// </summary>
    DrawingVisual CreateTextVisual(string t, Alignment po, double maxTextWidth, Brush foreBrush, Brush bkBrush, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        if ((po == Alignment.AboveJustify || po == Alignment.BelowJustify)
            && t.Length > 1)
        {
            return CreateSpacedTextVisual(t, maxTextWidth, foreBrush, bkBrush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
        }
        else
        {
            FormattedText fd = CreateFormattedText(t, foreBrush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

            // MaxTextWidth both wraps long text and gives TextAlignment a box to align within.
            // Center and Right therefore already shift the ink inside the visual, which is why
            // callers later remove ContentBounds.Left before realigning.
            fd.MaxTextWidth = maxTextWidth;
            fd.TextAlignment = ToTextAlignment(po);

            DrawingVisual s1 = new DrawingVisual();

            using (DrawingContext dc = s1.RenderOpen())
            {
                dc.DrawText(fd, new Point(0, 0));
            }

            return s1;
        }
    }

    /// <summary>
    /// Draws one of two cached strings, the first when hrt is true, left-aligned at the origin.
    /// DrawBarcode places these labels at the left and right edges of EAN/UPC output.
    /// </summary>
    DrawingVisual CreateGuardLabelVisual(bool hrt, Brush foreBrush, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        string t = (hrt == true) ? StringTable.GetCachedString(-809532734) : StringTable.GetCachedString(-809532678);

        FormattedText ft = CreateFormattedText(t, foreBrush, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

        ft.TextAlignment = TextAlignment.Left;

        DrawingVisual dv = new DrawingVisual();

        using (DrawingContext dc = dv.RenderOpen())
        {
            dc.DrawText(ft, new Point(0, 0));
        }

        return dv;
    }

    /// <summary>
    /// Fills the whole output area with the background brush. DrawBarcode draws it first, so
    /// everything drawn later covers it.
    /// </summary>
    private DrawingVisual CreateBackgroundVisual(Size csg, Brush bkBrush)
    {
        DrawingVisual s1 = new DrawingVisual();
        using (DrawingContext dc = s1.RenderOpen())
        {
            // Both dimensions are rounded up, so a total of 220.3 by 155.2 becomes a 221 by 156
            // fill that covers the last fractional column and row.
            Size roundedSize = new Size(Math.Ceiling(csg.Width), Math.Ceiling(csg.Height));

            dc.DrawRectangle(bkBrush, null, new Rect(new Point(0, 0), roundedSize));
        }

        return s1;
    }

    /// <summary>
    /// Returns the full output size. Width is the symbol plus the left and right margins. Height is
    /// the symbol plus the top and bottom margins plus the band above and the band below. Example:
    /// a 200 by 100 symbol, margins of 10 on each side, top text 20 high above and code text 15
    /// high below give 220 by 100 + 20 + 20 + 15 = 155.
    /// </summary>
    Size CalculateTotalSize(Size totalMinSize, Size hrtSize, Size hriSize, Thickness objectMargin)
    {
        double resultHeight;
        double width = totalMinSize.Width;
        double height = totalMinSize.Height;

        double totalWidth = width + (objectMargin.Left + objectMargin.Right);
        double totalHeight = height + (objectMargin.Top + objectMargin.Bottom);
        resultHeight = totalHeight;

        resultHeight += GetTopTextHeight(hrtSize, hriSize);
        resultHeight += GetBottomTextHeight(hrtSize, hriSize);

        return new Size(totalWidth, resultHeight);

    }

    /// <summary>
    /// Height reserved above the symbol. When both the top text and the caption are above, they
    /// share one band, so the taller one sets its height rather than the sum.
    /// </summary>
    double GetTopTextHeight(Size hrtSize, Size hriSize)
    {
        double hrtHei = 0;
        double hriHei = 0;

        //HRT
        if (IsTextAbove())
        {
            // Size.Empty reports negative infinity for Height. Without this check, an absent text
            // could make the band height negative infinity when the other text is absent too.
            if (!hrtSize.IsEmpty)
                hrtHei = hrtSize.Height;
        }

        //HRI
        if (IsCodeAbove())
        {
            if (!hriSize.IsEmpty)
                hriHei = hriSize.Height;
        }

        return Math.Max(hrtHei, hriHei);
    }

    /// <summary>
    /// Same rule as GetTopTextHeight, applied to the band below the symbol.
    /// </summary>
    double GetBottomTextHeight(Size hrtSize, Size hriSize)
    {
        double hrtHei = 0;
        double hriHei = 0;

        //HRT
        if (IsTextBelow())
        {
            if (!hrtSize.IsEmpty)
                hrtHei = hrtSize.Height;
        }

        //HRI
        if (IsCodeBelow())
        {
            if (!hriSize.IsEmpty)
                hriHei = hriSize.Height;
        }

        return Math.Max(hrtHei, hriHei);
    }

    /// <summary>
    /// True when the top text is non-empty and one of the four Above alignments is set. For split
    /// EAN/UPC captions, DrawBarcode may already have overwritten this alignment with AboveCenter
    /// before this is asked.
    /// </summary>
    bool IsTextAbove()
    {
        //The HRT is drawn above barcode Image
        if (this.barcode.GetText() != null && this.barcode.GetText().Length > 0 && (this.barcode.GetTextAlignment() == Alignment.AboveCenter
            || this.barcode.GetTextAlignment() == Alignment.AboveLeft
            || this.barcode.GetTextAlignment() == Alignment.AboveRight
            || this.barcode.GetTextAlignment() == Alignment.AboveJustify))
            return true;
        return false;
    }

    /// <summary>
    /// Same test for the caption, but it checks GetCode, the encoded value, not the caption
    /// actually drawn. A custom caption therefore does not change the answer.
    /// </summary>
    bool IsCodeAbove()
    {
        //The HRI is drawn above barcode Image
        if (this.barcode.GetCode() != null && this.barcode.GetCode().Length > 0 && (this.barcode.GetCodeAlignment() == Alignment.AboveCenter
            || this.barcode.GetCodeAlignment() == Alignment.AboveLeft
            || this.barcode.GetCodeAlignment() == Alignment.AboveRight
            || this.barcode.GetCodeAlignment() == Alignment.AboveJustify))
            return true;
        return false;
    }

    /// <summary>
    /// Below counterpart of IsTextAbove. An alignment outside the eight listed values makes both
    /// IsTextAbove and IsTextBelow false, so that text reserves no band.
    /// </summary>
    bool IsTextBelow()
    {
        //The HRT is drawn below barcode Image
        if (this.barcode.GetText() != null && this.barcode.GetText().Length > 0 && (this.barcode.GetTextAlignment() == Alignment.BelowCenter
            || this.barcode.GetTextAlignment() == Alignment.BelowLeft
            || this.barcode.GetTextAlignment() == Alignment.BelowRight
            || this.barcode.GetTextAlignment() == Alignment.BelowJustify))
            return true;
        return false;
    }

    /// <summary>
    /// Below counterpart of IsCodeAbove, again keyed on GetCode being non-empty.
    /// </summary>
    bool IsCodeBelow()
    {
        //The HRI is drawn below barcode Image
        if (this.barcode.GetCode() != null && this.barcode.GetCode().Length > 0 && (this.barcode.GetCodeAlignment() == Alignment.BelowCenter
            || this.barcode.GetCodeAlignment() == Alignment.BelowLeft
            || this.barcode.GetCodeAlignment() == Alignment.BelowRight
            || this.barcode.GetCodeAlignment() == Alignment.BelowJustify))
            return true;
        return false;
    }

    /// <summary>
    /// Draws bearer bars sized to drawingVisualSize, which callers set to the symbol plus both side
    /// margins. Frame draws all four edges and HorizontalRules only top and bottom. Returns null
    /// for BearerBarStyle.None or if drawing the frame throws. Any other style returns an empty
    /// visual. Example: size 300 by 120 with width 5 gives top (0,0,300,5), bottom (0,115,300,5),
    /// left (0,0,5,120) and right (295,0,5,120).
    /// </summary>
    internal DrawingVisual CreateBearerBarVisual(Size drawingVisualSize)
    {
        DrawingVisual s = new DrawingVisual();
        using (DrawingContext dc = s.RenderOpen())
        {
            // Returning from inside the using block still disposes the context.
            if (barcode.GetBearerBarStyle() == BearerBarStyle.None)
                return null;

            // Bar thickness is the settings' bearer bar width passed through ToInchFromUnit. The
            // same value is used for both horizontal and vertical bars.
            double pxWidth = UnitConverter.ToInchFromUnit(barcode.GetBarcodeUnit(), this.barcode.GetBearerBarWidth());

            Rect topBkBar = new Rect(0, 0, drawingVisualSize.Width, pxWidth);
            Rect bottomBkBar = new Rect(0, drawingVisualSize.Height - pxWidth, drawingVisualSize.Width, pxWidth);
            Rect leftBkBar = new Rect(0, 0, pxWidth, drawingVisualSize.Height);
            Rect rightBkBar = new Rect(drawingVisualSize.Width - pxWidth, 0, pxWidth, drawingVisualSize.Height);

            // Guidelines are pushed only when GetOptionA is false. WPF snaps the listed x and y
            // values to device pixels for every rectangle drawn after the push, which keeps bar
            // edges sharp.
            if (!this.barcode.GetOptionA())
            {
                //Create guidelines
                GuidelineSet gl = new GuidelineSet();

                gl.GuidelinesX.Add(topBkBar.X);
                gl.GuidelinesX.Add(topBkBar.Width);
                gl.GuidelinesY.Add(topBkBar.Y);
                gl.GuidelinesY.Add(topBkBar.Height);

                gl.GuidelinesX.Add(bottomBkBar.X);
                gl.GuidelinesX.Add(bottomBkBar.Width);
                gl.GuidelinesY.Add(bottomBkBar.Y);
                gl.GuidelinesY.Add(bottomBkBar.Bottom);

                if (barcode.GetBearerBarStyle() == BearerBarStyle.Frame)
                {
                    gl.GuidelinesX.Add(leftBkBar.X);
                    gl.GuidelinesX.Add(leftBkBar.Width);
                    gl.GuidelinesY.Add(leftBkBar.Y);
                    gl.GuidelinesY.Add(leftBkBar.Height);

                    gl.GuidelinesX.Add(rightBkBar.X);
                    gl.GuidelinesX.Add(rightBkBar.Width);
                    gl.GuidelinesY.Add(rightBkBar.Y);
                    gl.GuidelinesY.Add(rightBkBar.Height);
                }

                // A frozen GuidelineSet can no longer change, so it can be pushed without change
                // tracking.
                gl.Freeze();

                dc.PushGuidelineSet(gl);
            }

            // Bearer bars are filled with GetTextColor, the same color CreateSymbolVisual uses for
            // the modules.
            SolidColorBrush p = new SolidColorBrush(barcode.GetTextColor());

            if (barcode.GetBearerBarStyle() == BearerBarStyle.Frame)
            {
                try
                {
                    //Draw frame border
                    dc.DrawRectangle(p, null, topBkBar);
                    dc.DrawRectangle(p, null, bottomBkBar);
                    dc.DrawRectangle(p, null, leftBkBar);
                    dc.DrawRectangle(p, null, rightBkBar);
                }
                catch
                {
                    return null;
                }
            }
            else if (barcode.GetBearerBarStyle() == BearerBarStyle.HorizontalRules)
            {
                //Draw horizontal rules only
                dc.DrawRectangle(p, null, topBkBar);
                dc.DrawRectangle(p, null, bottomBkBar);
            }

        }
        return s;
    }

    /// <summary>
    /// Builds one ITF-14 mark from three rectangles side by side: a tall left post, a short bar
    /// centered vertically, and a tall right post. The bar length bdx comes from the enum's integer
    /// value divided by 10 and by 25.4, so 50 gives about 0.197 before conversion. ItfHmark.None
    /// returns null.
    /// </summary>
    private DrawingVisual CreateHMarkVisual(ItfHmark itfHmark, Size drawingVisualSize)
    {
        if (itfHmark != ItfHmark.None)
        {
            double hmdx = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.031496063f); //0.8mm
            double hmdy = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.393700790f); //10mm
            double gdx = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.039370079f);  //1mm
            double bdx = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, (int)itfHmark / 10.0f / 25.4f);

            DrawingVisual wc = new DrawingVisual();

            Rect leftRect = new Rect(0, 0, hmdx, hmdy);
            // The middle bar starts where the left post ends. Its top is (hmdy - gdx) / 2, which
            // centers it on the posts' height.
            Rect centerRect = new Rect(hmdx, (hmdy - gdx) / 2, bdx, gdx);
            // The right post begins right after the middle bar, so the whole mark is 2 * hmdx +
            // bdx wide.
            Rect rightRect = new Rect(hmdx + bdx, 0, hmdx, hmdy);

            using (DrawingContext dc = wc.RenderOpen())
            {
                if (!this.barcode.GetOptionA())
                {
                    //Create guidelines
                    GuidelineSet gl = new GuidelineSet();

                    gl.GuidelinesX.Add(leftRect.X);
                    gl.GuidelinesX.Add(leftRect.Width);
                    gl.GuidelinesY.Add(leftRect.Y);
                    gl.GuidelinesY.Add(leftRect.Height);

                    gl.GuidelinesX.Add(centerRect.X);
                    gl.GuidelinesX.Add(centerRect.Width);
                    gl.GuidelinesY.Add(centerRect.Y);
                    gl.GuidelinesY.Add(centerRect.Bottom);

                    gl.GuidelinesX.Add(rightRect.X);
                    gl.GuidelinesX.Add(rightRect.Width);
                    gl.GuidelinesY.Add(rightRect.Y);
                    gl.GuidelinesY.Add(rightRect.Height);

                    gl.Freeze();

                    dc.PushGuidelineSet(gl);
                }
                SolidColorBrush p = new SolidColorBrush(barcode.GetTextColor());

                dc.DrawRectangle(p, null, leftRect);
                dc.DrawRectangle(p, null, centerRect);
                dc.DrawRectangle(p, null, rightRect);
            }

            return wc;
        }

        return null;
    }

    /// <summary>
    /// Builds the cross overlay: a white square, a square inset in the text color, then two white
    /// rectangles, one tall and one wide, crossing in the middle. All sizes are fixed values passed
    /// through UnitConverter.ToInch, so the cross does not scale with the symbol.
    /// </summary>
    private DrawingVisual CreateSwissCrossVisual()
    {
        double pxWidth = UnitConverter.ToInch(0.27559056878089905d);  //7 mm

        DrawingVisual wc = new DrawingVisual();

        Rect outWhiteRect = new Rect(0, 0, pxWidth, pxWidth);
        Rect blackRect = new Rect(UnitConverter.ToInch(0.019999999552965164d), UnitConverter.ToInch(0.019999999552965164d), pxWidth - UnitConverter.ToInch(0.03999999910593033), pxWidth - UnitConverter.ToInch(0.03999999910593033));
        Rect innerWhiteRect1 = new Rect(UnitConverter.ToInch(0.11333300173282623d), UnitConverter.ToInch(0.056666698306798935d), UnitConverter.ToInch(0.05000000074505806d), UnitConverter.ToInch(0.15333299338817596d));
        Rect innerWhiteRect2 = new Rect(UnitConverter.ToInch(0.05999999865889549d), UnitConverter.ToInch(0.10999999940395355d), UnitConverter.ToInch(0.15666669607162476d), UnitConverter.ToInch(0.0466667003929615d));

        using (DrawingContext dc = wc.RenderOpen())
        {
            //Create guidelines
            if (!this.barcode.GetOptionA())
            {
                GuidelineSet gl = new GuidelineSet();

                gl.GuidelinesX.Add(outWhiteRect.X);
                gl.GuidelinesX.Add(outWhiteRect.Width);
                gl.GuidelinesY.Add(outWhiteRect.Y);
                gl.GuidelinesY.Add(outWhiteRect.Height);

                gl.GuidelinesX.Add(blackRect.X);
                gl.GuidelinesX.Add(blackRect.Width);
                gl.GuidelinesY.Add(blackRect.Y);
                gl.GuidelinesY.Add(blackRect.Bottom);

                gl.GuidelinesX.Add(innerWhiteRect1.X);
                gl.GuidelinesX.Add(innerWhiteRect1.Width);
                gl.GuidelinesY.Add(innerWhiteRect1.Y);
                gl.GuidelinesY.Add(innerWhiteRect1.Height);

                gl.GuidelinesX.Add(innerWhiteRect2.X);
                gl.GuidelinesX.Add(innerWhiteRect2.Width);
                gl.GuidelinesY.Add(innerWhiteRect2.Y);
                gl.GuidelinesY.Add(innerWhiteRect2.Height);

                gl.Freeze();

                dc.PushGuidelineSet(gl);
            }

            // Paint order matters here. Each later rectangle covers the earlier ones, and that is
            // how the white bars appear on top of the colored square.
            SolidColorBrush p = new SolidColorBrush(barcode.GetTextColor());

            dc.DrawRectangle(Brushes.White, null, outWhiteRect);
            dc.DrawRectangle(p, null, blackRect);
            dc.DrawRectangle(Brushes.White, null, innerWhiteRect1);
            dc.DrawRectangle(Brushes.White, null, innerWhiteRect2);
        }

        return wc;
    }

    /// <summary>
    /// Fallback output: a 50 by 5 rectangle in the background brush, so the visual is never left
    /// empty. Setting defaultContentDrawn here affects every later call on this renderer.
    /// </summary>
    void DrawDefaultContent(DrawingContext dc)
    {
        dc.DrawRectangle(barcode.GetBackground(), null, new Rect(0, 0, 50, 5));
        defaultContentDrawn = true;
    }

    /// <summary>
    /// Public entry for visual output. The barcode is drawn only when TryBuild succeeds and the
    /// layout has at least one module. A failed build, an empty layout, or any exception while
    /// drawing draws the fallback instead; DrawBarcode throws when the fitted sizes are too small.
    /// Anything drawn before an exception stays in the visual, and the fallback is drawn after it.
    /// </summary>
    public DrawingVisual RenderVisual()
    {
        DrawingVisual baseVisual = new DrawingVisual();

        using (DrawingContext dc = baseVisual.RenderOpen())
        {
            //if drawing the barcode fails, the default content is drawn instead
            try
            {
                if (this.barcode.TryBuild() && this.barcode.GetLayout().GetItems().Count > 0)
                {
                    DrawBarcode(dc);
                }
                else
                {
                    DrawDefaultContent(dc);
                }
            }
            catch
            {
                DrawDefaultContent(dc);
            }
        }
        return baseVisual;
    }

    /// <summary>
    /// Draws only the symbol, in layout coordinates, using the text color. It first picks the
    /// rectangles to draw: raw items, runs merged in one direction for Zebra shapes, or runs merged
    /// both ways when useSplitLayout applies. It then draws MaxiCode hexagons with the bullseye,
    /// MICR glyphs, or per-module shapes, followed by DIN corners and QR art finders. A failed
    /// build or any exception draws the fallback instead.
    /// </summary>
    private DrawingVisual CreateSymbolVisual()
    {
        bool isFinder;
        bool mergeModules = false;
        DrawingVisual dv = new DrawingVisual();
        using (DrawingContext dc = dv.RenderOpen())
        {
            try
            {
                // Zebra shapes merge modules into runs, but only for advanced symbologies.
                // Direction 1 joins vertically adjacent modules (ZebraVertical) and direction 2
                // joins horizontally adjacent ones (ZebraHorizontal).
                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                {
                    if (this.barcode.IsAdvancedSymbology() == true)
                        mergeModules = true;
                }
                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraVertical)
                {
                    if (this.barcode.IsAdvancedSymbology() == true)
                        mergeModules = true;
                }

                // The default of 1 is only read when mergeModules is true.
                byte mergeDirection = 1;

                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraVertical)
                    mergeDirection = 1;

                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                    mergeDirection = 2;

                // The first layout item's width and height serve as the module size for finder
                // detection and finder drawing. It comes from the unmerged layout, so merging does
                // not change it.
                Rect2 maxMod = this.barcode.GetLayout().GetItems().Count > 0 ? this.barcode.GetLayout().GetItems()[0] : default(Rect2);
                // Overall symbol extent from the layout. Its x coordinate is the width and its y
                // coordinate is the height in the finder tests below.
                Point2D symbolSize = this.barcode.GetLayout().ComputeBounds();

                bool finderFound = false;

                //each module
                List<Rect2> modules = null;

                if (mergeModules == true)
                {
                    modules = MergeModules(this.barcode.GetLayout().GetItems(), mergeDirection);
                }
                else if (this.useSplitLayout && this.barcode.IsAdvancedSymbology() == true && this.barcode.GetArtModuleShape() == ArtModuleShape.Box && this.barcode.GetArtFinderShape() == ArtFinderShape.Box && (this.barcode.GetSymbology() != Symbology.MaxiCode && this.barcode.GetSymbology() != Symbology.DotCode && this.barcode.GetSymbology() != Symbology.Pharmacode2D && this.barcode.GetSymbology() != Symbology.JABCode && this.barcode.GetSymbology() != Symbology.Ultracode))
                {
                    // MergeModules is greedy, so merging vertically then horizontally can give a
                    // different number of rectangles than the reverse order. The shorter list is
                    // drawn.
                    List<Rect2> m5 = MergeModules(MergeModules(this.barcode.GetLayout().GetItems(), 1), 2);

                    List<Rect2> rt7 = MergeModules(MergeModules(this.barcode.GetLayout().GetItems(), 2), 1);

                    modules = m5.Count < rt7.Count ? m5 : rt7;
                }
                else
                {
                    modules = this.barcode.GetLayout().GetItems();
                }

                // The guideline set receives y 0, the bar height, and both x edges and both y
                // edges of every module to be drawn, so each module edge snaps to a device pixel.
                if (this.barcode.GetOptionA() == false)
                {
                    //Create guidelines
                    GuidelineSet gl = new GuidelineSet();

                    gl.GuidelinesY.Add(0);
                    gl.GuidelinesY.Add(this.barcode.GetBarHeight());

                    for (int kw = 0; kw < modules.Count; kw++)
                    {
                        Rect2 mc = modules[kw];
                        if (this.barcode.GetOptionA() == false)
                        {
                            gl.GuidelinesX.Add(mc.GetX());
                            gl.GuidelinesX.Add(mc.GetX() + mc.GetWidth());
                            gl.GuidelinesY.Add(mc.GetY());
                            gl.GuidelinesY.Add(mc.GetY() + mc.GetHeight());
                        }
                    }

                    gl.Freeze();
                    dc.PushGuidelineSet(gl);
                }

                // TryBuild runs again here. If it fails or there are no modules, the fallback
                // rectangle is drawn in place of the symbol.
                if (this.barcode.TryBuild() && modules.Count > 0)
                {
                    SolidColorBrush p = new SolidColorBrush(this.barcode.GetTextColor());
                    // Freezing the brush once lets every module drawn below share it.
                    p.Freeze();

                    if (this.barcode.GetSymbology() == Symbology.MaxiCode)
                    {
                        // MaxiCode modules become one EvenOdd hexagon geometry, in which only
                        // items with their flag set produce a shape. The bullseye circles are
                        // stroked on top afterwards.
                        dc.DrawGeometry(p, null, CreateMaxiCodeGeometry(modules, ref this.barcode));

                        //Draw circles in the center
                        DrawMaxiCodeBullseye(dc, p);
                    }
                    else if (this.barcode.GetSymbology() == Symbology.MICRE13B)
                    {
                        // MICR draws one glyph per module from the code text, so character i of
                        // GetCode is paired with module i.
                        dc.DrawGeometry(p, null, CreateMicrGeometry(modules, this.barcode.GetCode()));
                    }
                    else
                    {
                        for (int kw = 0; kw < modules.Count; kw++)
                        {
                            Rect2 mc = modules[kw];
                            // Art shapes apply only to QRCode. For every other symbology this
                            // block is passed, and the module falls through to the DotCode,
                            // colored or plain rectangle drawing below.
                            if (this.barcode.GetArtModuleShape() != ArtModuleShape.Box || this.barcode.GetArtFinderShape() != ArtFinderShape.Box)
                            {
                                if (this.barcode.GetSymbology() == Symbology.QRCode)
                                {
                                    //identify finder patterns to draw them in a different shape
                                    isFinder = false;
                                    // A module belongs to a finder when it lies within 8 module
                                    // widths of the top-left, top-right or bottom-left corner.
                                    // Example: with module size 2, a module at x 10, y 4 of size 2
                                    // ends at 12 and 6, both under 16, so it is in the top-left
                                    // finder. Finder modules are not drawn one by one; each finder
                                    // is drawn whole after the loop.
                                    if (mc.GetX() + mc.GetWidth() < 8 * maxMod.GetWidth() && mc.GetY() + mc.GetHeight() < 8 * maxMod.GetHeight())
                                    {
                                        isFinder = true; //left top finder
                                    }
                                    else if (mc.GetX() > symbolSize.GetCoordX() - 8 * maxMod.GetWidth() && mc.GetY() + mc.GetHeight() < 8 * maxMod.GetHeight())
                                    {
                                        isFinder = true; //right top finder
                                    }
                                    else if (mc.GetX() + mc.GetWidth() < 8 * maxMod.GetWidth() && mc.GetY() + mc.GetHeight() > symbolSize.GetCoordY() - 8 * maxMod.GetHeight())
                                    {
                                        isFinder = true; // left bottom finder
                                    }

                                    if (isFinder == false)
                                    {
                                        // Non-finder modules take the chosen art shape. Each
                                        // branch ends with continue, so exactly one shape is drawn
                                        // per module and a plain rectangle is the last resort.
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.Circle)
                                        {
                                            dc.DrawEllipse(p, null, new Point(mc.GetX() + mc.GetWidth() / 2, mc.GetY() + mc.GetHeight() / 2), mc.GetWidth() / 2, mc.GetHeight() / 2);
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.Dot)
                                        {
                                            // Dot is a circle at 80 percent of the module's
                                            // radius, which leaves a gap between neighboring dots.
                                            dc.DrawEllipse(p, null, new Point(mc.GetX() + mc.GetWidth() / 2, mc.GetY() + mc.GetHeight() / 2), mc.GetWidth() / 2 * 0.8, mc.GetHeight() / 2 * 0.8);
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.RoundRect)
                                        {
                                            // Corner radii are 20 percent of the module's width
                                            // and height.
                                            dc.DrawRoundedRectangle(p, null, new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()), mc.GetWidth() * 0.2, mc.GetHeight() * 0.2);
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.Diamond)
                                        {
                                            dc.DrawGeometry(p, null, CreateDiamondGeometry(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()));
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraVertical || this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                                        {
                                            Rect rect = new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight());
                                            // Zebra modules, which are merged runs when
                                            // mergeModules was set, shrink by 5 percent of their
                                            // size on each side. The corner radius is half the
                                            // shorter side, so a run ends in semicircles.
                                            rect.Inflate(-mc.GetWidth() * 0.05, -mc.GetHeight() * 0.05);

                                            dc.DrawRoundedRectangle(p, null, rect, Math.Min(mc.GetWidth(), mc.GetHeight()) / 2, Math.Min(mc.GetWidth(), mc.GetHeight()) / 2);
                                            continue;
                                        }
                                        dc.DrawRectangle(p, null, new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()));
                                        continue;
                                    }

                                    // Records that finder rings must be drawn after the loop. The
                                    // module itself is left undrawn.
                                    finderFound = true;
                                    continue;
                                }
                            }
                            // DotCode draws circles only when its own DotCode module shape is
                            // Circle; otherwise it takes the rectangle branches below.
                            if (this.barcode.GetSymbology() == Symbology.DotCode && this.barcode.GetDotCodeModuleShape() == DotCodeModuleShape.Circle)
                            {
                                dc.DrawEllipse(p, null, new Point(mc.GetX() + mc.GetWidth() / 2, mc.GetY() + mc.GetHeight() / 2), mc.GetWidth() / 2, mc.GetHeight() / 2);
                            }
                            else if ((this.barcode.GetSymbology() == Symbology.Pharmacode2D && mc.GetIndex() != 0) || this.barcode.GetSymbology() == Symbology.JABCode || this.barcode.GetSymbology() == Symbology.Ultracode)
                            {
                                // Pharmacode2D modules with a non-zero index, and all JABCode and
                                // Ultracode modules, take their color from the module's index via
                                // Utilities.ColorFromArgb. Pharmacode2D modules with index 0 use
                                // the text color.
                                SolidColorBrush p2 = new SolidColorBrush(Utilities.ColorFromArgb(mc.GetIndex()));
                                p2.Freeze();
                                dc.DrawRectangle(p2, null, new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()));
                            }
                            else
                            {
                                dc.DrawRectangle(p, null, new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()));
                            }

                        }
                        // DIN Spec symbologies get a filled triangle in the bottom-right corner,
                        // built by CreateDinSpecCornerGeometry.
                        if (this.barcode.GetSymbology() == Symbology.DINSpecQRCode || this.barcode.GetSymbology() == Symbology.DINSpecDataMatrix)
                        {
                            dc.DrawGeometry(p, null, CreateDinSpecCornerGeometry(ref this.barcode));
                        }
                        if (finderFound == true)
                        {
                            // The pen is one module wide, and its stroke is centered on a 6-module
                            // square set half a module in, so the ring covers the finder's outer 7
                            // modules. Example: module 2 gives a rectangle from 1 to 13 whose
                            // stroke spans 0 to 14.
                            Pen g = new Pen(p, maxMod.GetWidth());
                            g.Freeze();
                            Rect c1Rect = new Rect(maxMod.GetWidth() / 2, maxMod.GetWidth() / 2, maxMod.GetWidth() * 6, maxMod.GetWidth() * 6);

                            if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                            {
                                dc.DrawRectangle(null, g, c1Rect);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                            {
                                dc.DrawEllipse(null, g, new Point(c1Rect.X + c1Rect.Width / 2, c1Rect.Y + c1Rect.Height / 2), c1Rect.Width / 2, c1Rect.Height / 2);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                            {
                                dc.DrawRoundedRectangle(null, g, c1Rect, c1Rect.Width * 0.2, c1Rect.Height * 0.2);
                            }

                            // The top-right finder starts 6.5 modules left of the symbol's right
                            // edge, so its stroke reaches exactly to that edge.
                            c1Rect = new Rect(symbolSize.GetCoordX() - maxMod.GetWidth() * 6.5, maxMod.GetWidth() / 2, maxMod.GetWidth() * 6, maxMod.GetWidth() * 6);

                            if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                            {
                                dc.DrawRectangle(null, g, c1Rect);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                            {
                                dc.DrawEllipse(null, g, new Point(c1Rect.X + c1Rect.Width / 2, c1Rect.Y + c1Rect.Height / 2), c1Rect.Width / 2, c1Rect.Height / 2);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                            {
                                dc.DrawRoundedRectangle(null, g, c1Rect, c1Rect.Width * 0.2, c1Rect.Height * 0.2);
                            }

                            // The bottom-left finder mirrors the top-right one vertically,
                            // measured from the symbol's bottom edge.
                            c1Rect = new Rect(maxMod.GetWidth() / 2, symbolSize.GetCoordY() - maxMod.GetWidth() * 6.5, maxMod.GetWidth() * 6, maxMod.GetWidth() * 6);

                            if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                            {
                                dc.DrawRectangle(null, g, c1Rect);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                            {
                                dc.DrawEllipse(null, g, new Point(c1Rect.X + c1Rect.Width / 2, c1Rect.Y + c1Rect.Height / 2), c1Rect.Width / 2, c1Rect.Height / 2);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                            {
                                dc.DrawRoundedRectangle(null, g, c1Rect, c1Rect.Width * 0.2, c1Rect.Height * 0.2);
                            }


                            //center pattern filled
                            c1Rect = new Rect(maxMod.GetWidth() * 2, maxMod.GetWidth() * 2, maxMod.GetWidth() * 3, maxMod.GetWidth() * 3);
                            // The 3-module centers are filled and sit 2 modules inside each
                            // finder. For finder shape values other than Box, Circle and
                            // RoundRect, neither the rings nor the centers are drawn.
                            if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                            {
                                dc.DrawRectangle(p, null, c1Rect);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                            {
                                dc.DrawEllipse(p, null, new Point(c1Rect.X + c1Rect.Width / 2, c1Rect.Y + c1Rect.Height / 2), c1Rect.Width / 2, c1Rect.Height / 2);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                            {
                                dc.DrawRoundedRectangle(p, null, c1Rect, c1Rect.Width * 0.2, c1Rect.Height * 0.2);
                            }

                            // The top-right center starts 5 modules in from the right edge, which
                            // mirrors the 2-module inset from the left.
                            c1Rect = new Rect(symbolSize.GetCoordX() - maxMod.GetWidth() * 5, maxMod.GetWidth() * 2, maxMod.GetWidth() * 3, maxMod.GetWidth() * 3);
                            if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                            {
                                dc.DrawRectangle(p, null, c1Rect);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                            {
                                dc.DrawEllipse(p, null, new Point(c1Rect.X + c1Rect.Width / 2, c1Rect.Y + c1Rect.Height / 2), c1Rect.Width / 2, c1Rect.Height / 2);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                            {
                                dc.DrawRoundedRectangle(p, null, c1Rect, c1Rect.Width * 0.2, c1Rect.Height * 0.2);
                            }

                            c1Rect = new Rect(maxMod.GetWidth() * 2, symbolSize.GetCoordY() - maxMod.GetWidth() * 5, maxMod.GetWidth() * 3, maxMod.GetWidth() * 3);
                            if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                            {
                                dc.DrawRectangle(p, null, c1Rect);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                            {
                                dc.DrawEllipse(p, null, new Point(c1Rect.X + c1Rect.Width / 2, c1Rect.Y + c1Rect.Height / 2), c1Rect.Width / 2, c1Rect.Height / 2);
                            }
                            else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                            {
                                dc.DrawRoundedRectangle(p, null, c1Rect, c1Rect.Width * 0.2, c1Rect.Height * 0.2);
                            }
                        }
                    }
                }
                else
                {
                    DrawDefaultContent(dc);
                }
            }
            catch
            {
                DrawDefaultContent(dc);
            }
        }
        return dv;
    }

    /// <summary>
    /// Frozen variant. The visual path and CreateSymbolGeometry use it because they only add the
    /// result to a drawing or a group and never give it a Transform.
    /// </summary>
    StreamGeometry CreateMaxiCodeGeometry(List<Rect2> md, ref BarcodeSettings barcode)
    {
        return CreateMaxiCodeGeometry(md, ref barcode, true);
    }


    /// <summary>
    /// Builds one hexagon per module whose flag is set, all in one EvenOdd StreamGeometry. Each
    /// hexagon is h wide and w tall, with points at the top and bottom. sideOffset is h / 2 * sin
    /// 30°, which is h / 4, and sideLength is w - 2 * sideOffset. GetOptionC switches to smaller
    /// cells with small x and y offsets.
    /// </summary>
    StreamGeometry CreateMaxiCodeGeometry(List<Rect2> md, ref BarcodeSettings barcode, bool freeze)
    {
        double offsetX, offsetY, h = UnitConverter.ToInch(0.0346456693), w = UnitConverter.ToInch(0.0401574803);
        offsetX = 0;
        offsetY = 0;

        double sideOffset, sideLength;

        if (barcode.GetOptionC())
        {
            h = UnitConverter.ToInch(0.029515748843550682);
            w = UnitConverter.ToInch(0.03280840069055557);
            offsetX = UnitConverter.ToInch(0.003279527649283409);
            offsetY = UnitConverter.ToInch(0.0032808398827910423);
        }

        // Example: h 4 and w 5 give sideOffset 1 and sideLength 3. The vertices then run (2,0),
        // (4,1), (4,4), (2,5), (0,4), (0,1) relative to the module.
        sideOffset = h / 2 * Math.Sin(Math.PI / 6);
        sideLength = w - 2 * sideOffset;

        StreamGeometry pmaxi = new StreamGeometry();
        pmaxi.FillRule = FillRule.EvenOdd;

        using (StreamGeometryContext ctx = pmaxi.Open())
        {
            for (int i = 0; i <= md.Count - 1; i++)
            {
                Rect2 dot = md[i];
                if (md[i].GetFlag() == true)
                {
                    // Figures are filled and closed, so the last LineTo connects back to this top
                    // apex. Segments are not stroked because the geometry is only filled.
                    ctx.BeginFigure(new Point((dot.GetX()) + offsetX + h / 2, dot.GetY()), true, true);

                    ctx.LineTo(new Point((dot.GetX()) + offsetX + h, dot.GetY() + offsetY + sideOffset), false, false);
                    ctx.LineTo(new Point((dot.GetX()) + offsetX + h, dot.GetY() + offsetY + sideLength + sideOffset), false, false);
                    ctx.LineTo(new Point((dot.GetX()) + offsetX + h / 2, dot.GetY() + offsetY + sideLength + 2 * sideOffset), false, false);
                    ctx.LineTo(new Point((dot.GetX()) + offsetX, dot.GetY() + offsetY + sideLength + sideOffset), false, false);
                    ctx.LineTo(new Point((dot.GetX()) + offsetX, dot.GetY() + offsetY + sideOffset), false, false);
                }
            }
        }
        // Callers that set a Transform later pass false, because a frozen geometry cannot be
        // changed afterwards.
        if (freeze == true)
        {
            pmaxi.Freeze();
        }

        return pmaxi;
    }

    /// <summary>
    /// Strokes three concentric circles at a fixed center, x = 14.5 * h and y = 8.5 * w + 8 *
    /// sideLength. These use the default hexagon constants of CreateMaxiCodeGeometry, not its
    /// GetOptionC ones. Radii and pen width are fixed values passed through UnitConverter.ToInch.
    /// </summary>
    void DrawMaxiCodeBullseye(DrawingContext dc, Brush brush)
    {
        double x = UnitConverter.ToInch(0.0346456693); 
        double wx = UnitConverter.ToInch(0.0401574803);
        double kx = x / 2 * Math.Sin(Math.PI / 6);
        double all = wx - 2 * kx;
        double rw, rh;

        rh = 8.5 * wx + 8 * all;
        rw = 14.5 * x;

        Pen p = new Pen(brush, UnitConverter.ToInch(0.026377953588962555));
        p.Freeze();

        double r = UnitConverter.ToInch(0.139173224568367);
        dc.DrawEllipse(null, p, new Point(rw, rh), r, r);

        r = UnitConverter.ToInch(0.0864173173904419);
        dc.DrawEllipse(null, p, new Point(rw, rh), r, r);

        r = UnitConverter.ToInch(0.03326771780848503);
        dc.DrawEllipse(null, p, new Point(rw, rh), r, r);
    }

    /// <summary>
    /// Frozen, bottom-right form, used by CreateSymbolVisual.
    /// </summary>
    StreamGeometry CreateDinSpecCornerGeometry(ref BarcodeSettings barcode) 
    {
        return CreateDinSpecCornerGeometry(ref barcode, true, false);
    }

    /// <summary>
    /// Builds the DIN Spec triangle. mw is the first layout item's height, so the layout must
    /// contain at least one item. The bottom-right form has vertices (X - 7mw, Y - mw), (X - mw, Y
    /// - mw) and (X - mw, Y - 7mw), where X and Y are the layout bounds. Example: mw 2 and bounds
    /// 50 give (36,48), (48,48) and (48,36).
    /// </summary>
    StreamGeometry CreateDinSpecCornerGeometry(ref BarcodeSettings barcode, bool freeze, bool leftTopCorner) // DinQRCode and DinDataMatrix only
    {
        double mw = barcode.GetLayout().GetItems()[0].GetHeight();
        Point2D size = barcode.GetLayout().ComputeBounds();

        StreamGeometry corner = new StreamGeometry();
        corner.FillRule = FillRule.EvenOdd;

        using (StreamGeometryContext ctx = corner.Open())
        {

            if (leftTopCorner)
            {
                //LeftTop
                ctx.BeginFigure(new Point(0, mw * 6), true, true);
                // The left-top form (0, 6mw), (6mw, 0), (6mw, 6mw) is the same triangle placed at
                // the origin. CreateCompositeGeometry moves it by (X - 7mw, Y - 7mw), which lands
                // it on the bottom-right vertices.
                ctx.LineTo(new Point(mw * 6, 0), false, false);
                ctx.LineTo(new Point(mw * 6, mw * 6), false, false);
            }
            else
            {
                //right bottom
                ctx.BeginFigure(new Point(size.GetCoordX() - (mw * 7), size.GetCoordY() - mw), true, true);
                ctx.LineTo(new Point(size.GetCoordX() - mw, size.GetCoordY() - mw), false, false);
                ctx.LineTo(new Point(size.GetCoordX() - mw, size.GetCoordY() - mw * 7), false, false);
            }
        }
        if (freeze == true)
        {
            corner.Freeze();
        }

        return corner;
    }

    /// <summary>
    /// Symbologies whose caption can be split into digit groups, including the CCA and CCB
    /// composite variants; they also get supplement text.
    /// </summary>
    private static bool IsEanUpcSymbology(Symbology symbology)
    {
        return symbology == Symbology.Ean13 || symbology == Symbology.Ean8 || symbology == Symbology.Ean99 || symbology == Symbology.EanVelocity
            || symbology == Symbology.Isbn || symbology == Symbology.Ismn || symbology == Symbology.Issn || symbology == Symbology.Jan13
            || symbology == Symbology.Jan8 || symbology == Symbology.UpcA || symbology == Symbology.UpcE || symbology == Symbology.Ean13CCA
            || symbology == Symbology.Ean13CCB || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB || symbology == Symbology.UpcACCA
            || symbology == Symbology.UpcACCB || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// UPC-E variants. Their right part is placed past the end guard instead of being justified as
    /// a second group.
    /// </summary>
    private static bool IsUpcESymbology(Symbology symbology)
    {
        return symbology == Symbology.UpcE || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// PDF417 variants. In fitting mode they get 3 columns when neither columns nor rows are set,
    /// and their bar ratio is derived from the free height.
    /// </summary>
    private static bool IsPdf417Symbology(Symbology symbology)
    {
        return symbology == Symbology.Pdf417 || symbology == Symbology.CompactPdf417 || symbology == Symbology.MacroPdf417 || symbology == Symbology.MicroPdf417;
    }

    /// <summary>
    /// Symbologies whose fitted text width uses the smaller of GetScaleX and GetScaleY rather than
    /// GetScaleX alone.
    /// </summary>
    private static bool IsSquareMatrixSymbology(Symbology symbology)
    {
        return symbology == Symbology.AztecCode || symbology == Symbology.DataMatrix || symbology == Symbology.DeutschePostResponsePlusPostMatrix
            || symbology == Symbology.GS1DataMatrix || symbology == Symbology.GS1QRCode || symbology == Symbology.HanXinCode
            || symbology == Symbology.HibcLicAztecCode || symbology == Symbology.HibcLicDataMatrix || symbology == Symbology.HibcLicQRCode
            || symbology == Symbology.HibcPasAztecCode || symbology == Symbology.HibcPasDataMatrix || symbology == Symbology.HibcPasQRCode
            || symbology == Symbology.IFAsecurPharm || symbology == Symbology.Isbt128DataMatrix || symbology == Symbology.MicroQRCode
            || symbology == Symbology.QRCode || symbology == Symbology.Semacode || symbology == Symbology.MailmarkCMDM
            || symbology == Symbology.DotCode || symbology == Symbology.GS1AztecCode || symbology == Symbology.Pharmacode2D
            || symbology == Symbology.JABCode || symbology == Symbology.SwissQRCode || symbology == Symbology.DINSpecDataMatrix
            || symbology == Symbology.DINSpecQRCode || symbology == Symbology.Ultracode;
    }

    /// <summary>
    /// Draws the full barcode into dc in four stages. First comes optional fitting of sizes to
    /// GetScaleX by GetScaleY (GetOptionD). Next the symbol and text visuals are built, then the
    /// total size is measured and rotation applied. Last, the background, symbol, extras and text
    /// are drawn at computed offsets. The rotation transforms pushed here are still on dc when the
    /// method returns. It throws when fitted sizes are too small.
    /// </summary>
    public void DrawBarcode(DrawingContext dc)
    {
        bool splitText = false;
        // When the caption is shown and there is no custom text, EAN/UPC captions are split into
        // digit groups. The alignments are overwritten in the settings object and stay changed
        // after this call.
        if (this.barcode.GetDisplayCode())
        {
            if (string.IsNullOrEmpty(this.barcode.GetCustomText()))
            {
                if (IsEanUpcSymbology(this.barcode.GetSymbology()))
                {
                    this.barcode.SetCodeAlignment(Alignment.BelowCenter);
                    this.barcode.SetTextAlignment(Alignment.AboveCenter);
                    splitText = true;
                }
            }
        }

        // Fitting mode starts from one common base module and builds once to measure the unscaled
        // symbol. It then derives horizontal and vertical factors from the requested box and
        // writes the scaled sizes back into the settings. The Build at the end of this block
        // applies them.
        if (this.barcode.GetOptionD())
        {
            if (IsPdf417Symbology(this.barcode.GetSymbology()))
            {
                // PDF417 with neither columns nor rows set gets 3 columns, so the measuring build
                // has a defined shape.
                if (this.barcode.GetPdf417Columns() == 0 && this.barcode.GetPdf417Rows() == 0)
                    this.barcode.SetPdf417Columns(3);
            }
            // Every module size starts from ToUnitless(unit, 1), so the scale factors computed
            // below all multiply the same base value.
            this.barcode.SetBarWidth(UnitConverter.ToUnitless(this.barcode.GetBarcodeUnit(), 1d));

            double baseModule = this.barcode.GetBarWidth();
            this.barcode.SetPostalBarWidth(baseModule);
            this.barcode.SetQrCodeModuleSize(baseModule);
            this.barcode.SetHanXinModuleSize(baseModule);
            this.barcode.SetDataMatrixModuleSize(baseModule);
            this.barcode.SetAztecModuleSize(baseModule);
            this.barcode.SetJabCodeModuleSize(baseModule);
            this.barcode.SetUltracodeModuleSize(baseModule);

            // The wide-to-narrow ratio is read before the narrow width is reset, then reapplied.
            // Wide 3 and narrow 1 give aspect 3, so once narrow becomes the base width b, wide
            // becomes 3b.
            double aspect = this.barcode.GetPharmacodeWideBarWidth() / this.barcode.GetPharmacodeNarrowBarWidth();
            this.barcode.SetPharmacodeNarrowBarWidth(this.barcode.GetBarWidth());
            this.barcode.SetPharmacodeWideBarWidth(this.barcode.GetPharmacodeNarrowBarWidth() * aspect);
            this.barcode.Build();

            // When bearer bars are on, twice their converted width comes off the measured height,
            // so scaleY is computed against the symbol without them. The linear branch below also
            // removes two bearer widths from the bar height.
            Point2D symbolExtent = this.barcode.GetLayout().ComputeBounds();
            if (this.barcode.hasBearerBars)
                symbolExtent.SetCoordY(symbolExtent.GetCoordY() - UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBearerBarWidth() * 2d));

            Thickness margins = this.barcode.GetQuietZone();
            // scaleX is the room left between the quiet-zone margins divided by the unscaled
            // width. Example: GetScaleX 2.0 with margins of 0.1 and 0.1 leaves 1.8. If that
            // converts to 180 and the symbol measured 90, scaleX is 2 and every horizontal size
            // below doubles.
            double scaleX = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetScaleX() - margins.Left - margins.Right) / symbolExtent.GetCoordX();
            this.barcode.SetPostalBarWidth(this.barcode.GetPostalBarWidth() * scaleX);
            this.barcode.SetPostalBarSpacing(this.barcode.GetPostalBarSpacing() * scaleX);
            this.barcode.SetPharmacodeSpaceWidth(this.barcode.GetPharmacodeSpaceWidth() * scaleX);
            this.barcode.SetPharmacodeNarrowBarWidth(this.barcode.GetPharmacodeNarrowBarWidth() * scaleX);
            this.barcode.SetPharmacodeWideBarWidth(this.barcode.GetPharmacodeWideBarWidth() * scaleX);

            // For square 2D symbols the text width follows the smaller side, matching their square
            // modules. GetOptionB keeps the margins inside the text width instead of subtracting
            // them.
            double availableSize = this.barcode.GetScaleX();
            if (IsSquareMatrixSymbology(this.barcode.GetSymbology()))
                availableSize = Math.Min(this.barcode.GetScaleX(), this.barcode.GetScaleY());

            double textWidth = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), availableSize);
            if (!this.barcode.GetOptionB())
                textWidth -= UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), margins.Left + margins.Right);

            // The top text and the caption are rendered here only to measure their heights. The
            // heights are converted with ToUnitless so they can be subtracted from GetScaleY.
            double topTextHeight = 0d;
            if (this.barcode.GetText() != null && this.barcode.GetText().Length > 0)
            {
                topTextHeight = CreateTextVisual(this.barcode.GetText(), this.barcode.GetTextAlignment(), textWidth, this.barcode.GetTextForeground(), this.barcode.GetBackground(), this.barcode.GetTextFontUnit(), this.barcode.GetTextFontSize(), this.barcode.GetTextFont(), this.barcode.GetTextFontStyle(), this.barcode.GetTextFontWeight(), this.barcode.GetTextFontStretch()).ContentBounds.Height;
            }
            topTextHeight = UnitConverter.ToUnitless(this.barcode.GetBarcodeUnit(), topTextHeight);

            double codeTextHeight = 0d;
            if (this.barcode.GetDisplayChecksum())
            {
                string measuredText;
                // A custom caption that is not blank wins; otherwise the generated codeCaption is
                // measured. The drawing stage makes the same choice.
                if (this.barcode.GetCustomText() != null && this.barcode.GetCustomText().Trim() != string.Empty)
                    measuredText = this.barcode.GetCustomText();
                else
                    measuredText = this.barcode.codeCaption;

                if (measuredText != null && measuredText.Length > 0)
                {
                    // ISBT 128 without custom text is measured with its boxed layout, because that
                    // layout's height can differ from a plain text line.
                    if (this.barcode.GetSymbology() == Symbology.Isbt128 && string.IsNullOrEmpty(this.barcode.GetCustomText()))
                        codeTextHeight = CreateIsbt128TextVisual(measuredText, this.barcode.GetCodeAlignment(), textWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch()).ContentBounds.Height;
                    else
                        codeTextHeight = CreateTextVisual(measuredText, this.barcode.GetCodeAlignment(), textWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch()).ContentBounds.Height;
                }
            }
            codeTextHeight = UnitConverter.ToUnitless(this.barcode.GetBarcodeUnit(), codeTextHeight);

            // freeHeight is what remains of GetScaleY after both margins and both text heights,
            // and scaleY is that room over the unscaled height. Example: ScaleY 1.5, margins 0.1
            // and 0.1, and texts 0.2 and 0.1 leave 1.0.
            double freeHeight = this.barcode.GetScaleY() - margins.Top - margins.Bottom - topTextHeight - codeTextHeight;
            double scaleY = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), freeHeight) / symbolExtent.GetCoordY();
            // The guard bar extension is saved before the bar height changes, so guard bars keep
            // the same extra length unscaled. Example: bar 50 and guard 55 give delta 5, so a bar
            // scaled to 80 gets a guard of 85.
            double barHeightDelta = this.barcode.GetGuardBarHeight() - this.barcode.GetBarHeight();
            this.barcode.SetPostalTallBarHeight(this.barcode.GetPostalTallBarHeight() * scaleY);
            this.barcode.SetPostalShortBarHeight(this.barcode.GetPostalShortBarHeight() * scaleY);
            this.barcode.SetPostalHeight(this.barcode.GetPostalHeight() * scaleY);

            // 2D module sizes use the smaller factor, so modules stay square and the symbol fits
            // in both directions. Example: scaleX 2 and scaleY 1.5 give 1.5 times the base size.
            double scaledValue = this.barcode.GetQrCodeModuleSize() * (scaleX <= scaleY ? scaleX : scaleY);
            this.barcode.SetQrCodeModuleSize(scaledValue);
            this.barcode.SetHanXinModuleSize(scaledValue);
            this.barcode.SetDataMatrixModuleSize(scaledValue);
            this.barcode.SetAztecModuleSize(scaledValue);
            this.barcode.SetJabCodeModuleSize(scaledValue);

            string rowsKey = StringTable.GetCachedString(-809524650);
            string tooSmallMessage = StringTable.GetCachedString(-809532749);

            // Horizontal-bar USPS swaps the factors, because its bar width runs vertically and its
            // bar height horizontally.
            if (this.barcode.GetSymbology() == Symbology.UspsHorizontalBars)
            {
                this.barcode.SetBarWidth(this.barcode.GetBarWidth() * scaleY);
                this.barcode.SetBarHeight(this.barcode.GetBarHeight() * scaleX);
            }
            else if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809532726)) > -1)
            {
                // Symbologies whose enum name contains the first cached substring are stacked.
                // Their bar width scales with x, and their bar height is derived from the row
                // count so that the stack fits freeHeight.
                this.barcode.SetBarWidth(this.barcode.GetBarWidth() * scaleX);
                if (this.barcode.GetProperties()[StringTable.GetCachedString(-809532716)] != null)
                {
                    double rows = (int)this.barcode.GetProperties()[StringTable.GetCachedString(-809532716)];
                    // All rows plus separators of three bar widths between rows must fit in
                    // freeHeight. Example: bar height 10, 4 rows and bar width 1 need 40 + 3 * 3 =
                    // 49.
                    if (this.barcode.GetBarHeight() * rows + this.barcode.GetBarWidth() * 3d * (rows - 1d) > freeHeight)
                        throw new Exception(tooSmallMessage);
                }
                else if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809532780)) > -1)
                {
                    // The remaining height is split into two equal rows after removing three bar
                    // widths of separator. A row thinner than one bar width means the requested
                    // box is too small.
                    this.barcode.SetBarHeight((this.barcode.GetScaleY() - margins.Top - margins.Bottom - this.barcode.GetBarWidth() * 3d - topTextHeight - codeTextHeight) / 2d);
                    if (this.barcode.GetBarHeight() < this.barcode.GetBarWidth())
                        throw new Exception(tooSmallMessage);

                    if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809533074)) > -1 && this.barcode.GetProperties()[rowsKey] != null)
                    {
                        // With a rows property, the separator and the composite rows (bar width
                        // times bar ratio times rowCount) are also removed before halving.
                        double rowCount = (int)this.barcode.GetProperties()[rowsKey];
                        double separator = this.barcode.GetBarWidth();
                        this.barcode.SetBarHeight((this.barcode.GetScaleY() - margins.Bottom - margins.Top - this.barcode.GetBarWidth() * 3d - separator - this.barcode.GetBarWidth() * this.barcode.GetBarRatio() * rowCount - topTextHeight - codeTextHeight) / 2d);
                    }
                }
                else if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809533074)) > -1 && this.barcode.GetProperties()[rowsKey] != null)
                {
                    double rowCount = (int)this.barcode.GetProperties()[rowsKey];
                    double separator = this.barcode.GetBarWidth();
                    this.barcode.SetBarHeight(this.barcode.GetBarHeight() * scaleY);
                    // At least fourteen bar widths of height must remain after the separator and
                    // composite rows, and the scaled bar height must stay positive.
                    if (this.barcode.GetBarWidth() * 14d > this.barcode.GetScaleY() - margins.Top - margins.Bottom - this.barcode.GetBarWidth() - separator - this.barcode.GetBarWidth() * this.barcode.GetBarRatio() * rowCount - topTextHeight - codeTextHeight)
                        throw new Exception(tooSmallMessage);
                    if (this.barcode.GetBarHeight() <= 0d)
                        throw new BarcodeException(17000, tooSmallMessage);
                }
                else
                {
                    // Without a rows property, the bar height simply scales by scaleY. The symbol
                    // must still have room for fourteen bar widths of height.
                    this.barcode.SetBarHeight(this.barcode.GetBarHeight() * scaleY);
                    if (this.barcode.GetBarWidth() * 14d > freeHeight)
                        throw new Exception(tooSmallMessage);
                    if (this.barcode.GetBarHeight() <= 0d)
                        throw new BarcodeException(17000, tooSmallMessage);
                }
            }
            else
            {
                // Linear symbologies scale width by scaleX and height by scaleY. Bearer bars then
                // take two bearer widths off the bar height, and the guard bar is restored to the
                // bar height plus the saved delta.
                this.barcode.SetBarWidth(this.barcode.GetBarWidth() * scaleX);
                this.barcode.SetBarHeight(this.barcode.GetBarHeight() * scaleY);
                if (this.barcode.hasBearerBars)
                    this.barcode.SetBarHeight(this.barcode.GetBarHeight() - this.barcode.GetBearerBarWidth() * 2d);
                this.barcode.SetGuardBarHeight(this.barcode.GetBarHeight() + barHeightDelta);

                // Composite variants with a rows property take the whole free height after the
                // composite rows and an extra gap chosen by enum name: six bar widths, one bar
                // width, or none.
                if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809533074)) > -1 && this.barcode.GetProperties()[rowsKey] != null)
                {
                    double rowCount = (int)this.barcode.GetProperties()[rowsKey];
                    double extraSpace = 0d;
                    if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809533067)) > -1 || this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809533117)) > -1)
                        extraSpace = this.barcode.GetBarWidth() * 6d;
                    else if (this.barcode.GetSymbology().ToString().IndexOf(StringTable.GetCachedString(-809533111)) > -1)
                        extraSpace = this.barcode.GetBarWidth();

                    this.barcode.SetBarHeight(this.barcode.GetScaleY() - margins.Bottom - margins.Top - extraSpace - this.barcode.GetBarWidth() * this.barcode.GetBarRatio() * rowCount - topTextHeight - codeTextHeight);
                    this.barcode.SetGuardBarHeight(this.barcode.GetBarHeight() + barHeightDelta);
                    // A converted bar height below 0.5 is rejected as too small. A zero or
                    // negative height raises BarcodeException 17000.
                    if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarHeight()) < 0.5)
                        throw new Exception(tooSmallMessage);
                    if (this.barcode.GetBarHeight() <= 0d)
                        throw new BarcodeException(17000, tooSmallMessage);
                }
                else if (this.barcode.GetSymbology() == Symbology.Code16k || this.barcode.GetSymbology() == Symbology.Code49 || this.barcode.GetSymbology() == Symbology.CodablockF || this.barcode.GetSymbology() == Symbology.HibcLicCodablockF || this.barcode.GetSymbology() == Symbology.HibcPasCodablockF)
                {
                    // Stacked linear codes divide what remains after rows + 1 separators by the
                    // row count. Example: ScaleY 100, margins 5 and 5, 4 rows and separator 2 give
                    // (100 - 10 - 10) / 4 = 20. Code16k uses the bearer bar width as separator and
                    // the others use the bar width. The row count comes from a property under a
                    // cached key, and a missing entry makes the (int) unboxing throw.
                    double rows = 1d;
                    if (this.barcode.GetSymbology() == Symbology.Code16k)
                    {
                        rows = (int)this.barcode.GetProperties()[StringTable.GetCachedString(-809518709)];
                        this.barcode.SetBarHeight((this.barcode.GetScaleY() - margins.Bottom - margins.Top - this.barcode.GetBearerBarWidth() * (rows + 1d) - topTextHeight - codeTextHeight) / rows);
                    }
                    else if (this.barcode.GetSymbology() == Symbology.Code49)
                    {
                        rows = (int)this.barcode.GetProperties()[StringTable.GetCachedString(-809519679)];
                        this.barcode.SetBarHeight((this.barcode.GetScaleY() - margins.Bottom - margins.Top - this.barcode.GetBarWidth() * (rows + 1d) - topTextHeight - codeTextHeight) / rows);
                    }
                    else if (this.barcode.GetSymbology() == Symbology.CodablockF || this.barcode.GetSymbology() == Symbology.HibcLicCodablockF || this.barcode.GetSymbology() == Symbology.HibcPasCodablockF)
                    {
                        rows = (int)this.barcode.GetProperties()[StringTable.GetCachedString(-809518312)];
                        this.barcode.SetBarHeight((this.barcode.GetScaleY() - margins.Bottom - margins.Top - this.barcode.GetBarWidth() * (rows + 1d) - topTextHeight - codeTextHeight) / rows);
                    }
                    if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarHeight()) < 0.5)
                        throw new BarcodeException(17000, tooSmallMessage);
                    if (this.barcode.GetBarHeight() <= 0d)
                        throw new BarcodeException(17000, tooSmallMessage);
                }
                else if (this.barcode.GetSymbology() == Symbology.Tlc39 && this.barcode.GetProperties()[rowsKey] != null)
                {
                    // Tlc39 with rows works like the composite case with a single separator, but
                    // requires a converted height of at least 2.
                    double rowCount = (int)this.barcode.GetProperties()[rowsKey];
                    double separator = this.barcode.GetBarWidth();
                    this.barcode.SetBarHeight(this.barcode.GetScaleY() - margins.Bottom - margins.Top - separator - this.barcode.GetBarWidth() * this.barcode.GetBarRatio() * rowCount - topTextHeight - codeTextHeight);
                    this.barcode.SetGuardBarHeight(this.barcode.GetBarHeight() + barHeightDelta);
                    if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarHeight()) < 2d)
                        throw new BarcodeException(17000, tooSmallMessage);
                    if (this.barcode.GetBarHeight() <= 0d)
                        throw new BarcodeException(17000, tooSmallMessage);
                }
            }

            string sizeMessage = StringTable.GetCachedString(-809533126);
            // The PDF417 bar ratio is set so the rows fill freeHeight: ratio = freeHeight / rows /
            // bar width. Example: 60 / 10 / 1 gives 6, and anything under 2 throws. The row-count
            // property must exist at this point.
            if (IsPdf417Symbology(this.barcode.GetSymbology()))
            {
                double rowCount = (int)this.barcode.GetProperties()[rowsKey];
                this.barcode.SetBarRatio(freeHeight / rowCount / this.barcode.GetBarWidth());
                if (this.barcode.GetBarRatio() < 2d)
                    throw new Exception(StringTable.GetCachedString(-809533097));
            }
            else if (this.barcode.GetSymbology() == Symbology.MaxiCode)
            {
                // MaxiCode has a fixed size, so the requested box must be at least the measured
                // extent in both directions.
                if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetScaleX()) < symbolExtent.GetCoordX() || UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetScaleY()) < symbolExtent.GetCoordY())
                    throw new Exception(sizeMessage);
            }
            else if (this.barcode.GetSymbology() == Symbology.Postnet || this.barcode.GetSymbology() == Symbology.Planet)
            {
                // Postnet and Planet are checked on their scaled short bar height. The other
                // postal symbologies listed next are checked on their overall postal height.
                if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetPostalShortBarHeight()) < 0.5)
                    throw new Exception(sizeMessage);
            }
            else if (this.barcode.GetSymbology() == Symbology.AustraliaPost || this.barcode.GetSymbology() == Symbology.JapanPost || this.barcode.GetSymbology() == Symbology.RoyalMail || this.barcode.GetSymbology() == Symbology.RoyalTpgPostKix || this.barcode.GetSymbology() == Symbology.SingaporePost || this.barcode.GetSymbology() == Symbology.UspsIntelligentMail || this.barcode.GetSymbology() == Symbology.UspsOneCode4CB)
            {
                if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetPostalHeight()) < 0.5)
                    throw new Exception(sizeMessage);
            }
            // This check applies to every symbology: the scaled bar width must convert to at least
            // 0.5 before Build runs with the new sizes.
            if (UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarWidth()) < 0.5)
                throw new Exception(sizeMessage);
            this.barcode.Build();
        }

        // Fitted and unfitted output share the drawing code from here on.
        DrawingVisual symbolVisual = CreateSymbolVisual();
        DrawingVisual topText = null;
        DrawingVisual codeText = null;
        DrawingVisual background = null;
        DrawingVisual firstDigit = null;
        DrawingVisual leftGroup = null;
        DrawingVisual rightGroup = null;
        DrawingVisual lastDigit = null;
        DrawingVisual supplementText = null;
        DrawingVisual leftGuard = null;
        DrawingVisual rightGuard = null;
        // Symbol bounds come from the drawn content, so they measure the inked area rather than
        // the layout extent.
        Rect symbolBounds = symbolVisual.ContentBounds;
        double textAreaWidth = symbolBounds.Width;
        // guardGap is two bar widths. It comes off each digit-group width so that the justified
        // digits stay inside the space between guard bars.
        double guardGap = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarWidth()) * 2d;
        ScaleTransform scaleTransform = null;
        Size targetSize = this.barcode.GetSize();
        // A positive GetSize on both axes stretches the symbol to that size. The factors are
        // target over drawn size, so a target converting to 300 against a 150-wide symbol gives
        // resizeX 2. symbolBounds is transformed so that text widths use the stretched size.
        bool isResized = targetSize.Width > 0d && targetSize.Height > 0d;
        double resizeX = 0d;
        double resizeY = 0d;
        if (isResized)
        {
            resizeX = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), targetSize.Width) / symbolBounds.Width;
            resizeY = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), targetSize.Height) / symbolBounds.Height;
            scaleTransform = new ScaleTransform(resizeX, resizeY);
            symbolBounds.Transform(scaleTransform.Value);
            textAreaWidth = symbolBounds.Width;
        }
        // Placement margins come from quietZoneInches, while fitting used GetQuietZone in barcode
        // units.
        Thickness objectMargin = this.barcode.quietZoneInches;
        // With GetOptionB, text areas span both margins as well as the symbol. Placement later
        // subtracts margin.Left, so those texts start at x 0.
        textAreaWidth += this.barcode.GetOptionB() ? objectMargin.Left + objectMargin.Right : 0d;
        var layout = this.barcode.GetLayout();

        if (this.barcode.GetText() != null && this.barcode.GetText().Length > 0)
        {
            // The top text is laid out across the full text area; its vertical place is decided
            // later from IsTextAbove and IsTextBelow.
            topText = CreateTextVisual(this.barcode.GetText(), this.barcode.GetTextAlignment(), textAreaWidth, this.barcode.GetTextForeground(), this.barcode.GetBackground(), this.barcode.GetTextFontUnit(), this.barcode.GetTextFontSize(), this.barcode.GetTextFont(), this.barcode.GetTextFontStyle(), this.barcode.GetTextFontWeight(), this.barcode.GetTextFontStretch());
        }
        if (this.barcode.GetDisplayChecksum())
        {
            string displayText;
            if (this.barcode.GetCustomText() != null && this.barcode.GetCustomText().Trim() != string.Empty)
                displayText = this.barcode.GetCustomText();
            else
                displayText = this.barcode.codeCaption;

            if (this.barcode.GetSymbology() == Symbology.Isbt128 && string.IsNullOrEmpty(this.barcode.GetCustomText()))
            {
                // ISBT 128 with its generated caption gets the boxed layout of
                // CreateIsbt128TextVisual.
                codeText = CreateIsbt128TextVisual(displayText, this.barcode.GetCodeAlignment(), textAreaWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
            }
            else if (splitText)
            {
                // Group widths come from layout positions, each minus guardGap. The left group
                // spans GetRightMargin to GetBottomMargin, the right group GetGuardLeft to
                // GetGuardRight, and the UPC-E group GetRightMargin to GetGuardRight. All three
                // are stretched by resizeX when the symbol is resized.
                double leftGroupWidth = layout.GetBottomMargin() - layout.GetRightMargin() - guardGap;
                double rightGroupWidth = layout.GetGuardRight() - layout.GetGuardLeft() - guardGap;
                double upcEGroupWidth = layout.GetGuardRight() - layout.GetRightMargin() - guardGap;
                if (isResized)
                {
                    leftGroupWidth *= resizeX;
                    rightGroupWidth *= resizeX;
                    upcEGroupWidth *= resizeX;
                }

                // The digit split depends on the symbology family, which also sets the minimum
                // caption length. EAN-8: 4 + rest. UPC-A: 1 + 5 + 5 + rest, so at least 12
                // characters. UPC-E: 1 + 6 + rest, with the rest not justified. Others: 1 + 6 +
                // rest. Example, 1234567890128: first 1, left 234567, right 890128. A shorter
                // caption makes Substring throw.
                if (this.barcode.GetSymbology() == Symbology.Ean8 || this.barcode.GetSymbology() == Symbology.Jan8 || this.barcode.GetSymbology() == Symbology.Ean8CCA || this.barcode.GetSymbology() == Symbology.Ean8CCB)
                {
                    leftGroup = CreateTextVisual(displayText.Substring(0, 4), Alignment.BelowJustify, leftGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    rightGroup = CreateTextVisual(displayText.Substring(4), Alignment.BelowJustify, rightGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
                else if (this.barcode.GetSymbology() == Symbology.UpcA || this.barcode.GetSymbology() == Symbology.UpcACCA || this.barcode.GetSymbology() == Symbology.UpcACCB)
                {
                    // Digits outside the groups use the plain per-character visual, so they are
                    // neither aligned nor wrapped.
                    firstDigit = CreateTextVisual(displayText.Substring(0, 1), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    leftGroup = CreateTextVisual(displayText.Substring(1, 5), Alignment.BelowJustify, leftGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    rightGroup = CreateTextVisual(displayText.Substring(6, 5), Alignment.BelowJustify, rightGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    lastDigit = CreateTextVisual(displayText.Substring(11), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
                else if (IsUpcESymbology(this.barcode.GetSymbology()))
                {
                    firstDigit = CreateTextVisual(displayText.Substring(0, 1), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    leftGroup = CreateTextVisual(displayText.Substring(1, 6), Alignment.BelowJustify, upcEGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    rightGroup = CreateTextVisual(displayText.Substring(7), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
                else
                {
                    firstDigit = CreateTextVisual(displayText.Substring(0, 1), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    leftGroup = CreateTextVisual(displayText.Substring(1, 6), Alignment.BelowJustify, leftGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    rightGroup = CreateTextVisual(displayText.Substring(7), Alignment.BelowJustify, rightGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
            }
            else
            {
                // Non-split captions become one aligned block across the whole text area.
                codeText = CreateTextVisual(displayText, this.barcode.GetCodeAlignment(), textAreaWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
            }
        }
        // Supplement digits are justified across the supplement area, from GetLeftMargin to
        // GetTopMargin less four guard gaps. They appear only when the caption is shown and a
        // supplement code exists.
        if (IsEanUpcSymbology(this.barcode.GetSymbology()))
        {
            if (this.barcode.GetDisplayChecksum() && this.barcode.GetSupplement() != Supplement.None && this.barcode.GetSupplementCode() != null && this.barcode.GetSupplementCode().Length > 0)
            {
                supplementText = CreateTextVisual(this.barcode.GetSupplementCode(), Alignment.AboveJustify, layout.GetTopMargin() - layout.GetLeftMargin() - guardGap * 4d, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
            }
        }
        // Guard labels: the EAN-8 family and EanVelocity get both labels, the EAN-13 family always
        // gets the right one, and UPC-A/UPC-E get the right one only when a supplement is set.
        if (this.barcode.GetSupplementShowText())
        {
            if (this.barcode.GetSymbology() == Symbology.Ean8 || this.barcode.GetSymbology() == Symbology.Jan8 || this.barcode.GetSymbology() == Symbology.Ean8CCA || this.barcode.GetSymbology() == Symbology.Ean8CCB || this.barcode.GetSymbology() == Symbology.EanVelocity)
            {
                leftGuard = CreateGuardLabelVisual(false, this.barcode.GetBarColor(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                rightGuard = CreateGuardLabelVisual(true, this.barcode.GetBarColor(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
            }
            if (this.barcode.GetSymbology() == Symbology.Ean13 || this.barcode.GetSymbology() == Symbology.Isbn || this.barcode.GetSymbology() == Symbology.Ismn || this.barcode.GetSymbology() == Symbology.Issn || this.barcode.GetSymbology() == Symbology.Jan13 || this.barcode.GetSymbology() == Symbology.Ean99 || this.barcode.GetSymbology() == Symbology.Ean13CCA || this.barcode.GetSymbology() == Symbology.Ean13CCB
                || ((this.barcode.GetSymbology() == Symbology.UpcE || this.barcode.GetSymbology() == Symbology.UpcA || this.barcode.GetSymbology() == Symbology.UpcECCA || this.barcode.GetSymbology() == Symbology.UpcECCB || this.barcode.GetSymbology() == Symbology.UpcACCA || this.barcode.GetSymbology() == Symbology.UpcACCB) && this.barcode.GetSupplement() != Supplement.None))
            {
                rightGuard = CreateGuardLabelVisual(true, this.barcode.GetBarColor(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
            }
        }

        // When the caption is split, the left group's size is used for the band height of the
        // caption.
        Size topTextSize = Size.Empty;
        if (topText != null)
            topTextSize = topText.ContentBounds.Size;
        Size codeTextSize = Size.Empty;
        if (codeText != null)
            codeTextSize = codeText.ContentBounds.Size;
        else if (leftGroup != null)
            codeTextSize = leftGroup.ContentBounds.Size;

        // The total output size comes from the symbol, the margins and the two bands. It sizes the
        // background and anchors the rotation translations.
        Size totalSize = CalculateTotalSize(symbolBounds.Size, topTextSize, codeTextSize, objectMargin);
        background = CreateBackgroundVisual(totalSize, this.barcode.GetBackground());

        // Each rotation pushes a translation and then a rotation, so points are rotated first and
        // then shifted back into positive coordinates. For 90 degrees, (x, y) becomes (-y, x): y
        // from 0 to H lands on -H to 0, and the shift by H brings it back to 0 to H. These two
        // transforms are never popped here.
        if (this.barcode.GetRotation() == Rotate.Degree90)
        {
            dc.PushTransform(new TranslateTransform(totalSize.Height, 0d));
            dc.PushTransform(new RotateTransform(90d));
        }
        else if (this.barcode.GetRotation() == Rotate.Degree180)
        {
            dc.PushTransform(new TranslateTransform(totalSize.Width, totalSize.Height));
            dc.PushTransform(new RotateTransform(180d));
        }
        else if (this.barcode.GetRotation() == Rotate.Degree270)
        {
            dc.PushTransform(new TranslateTransform(0d, totalSize.Width));
            dc.PushTransform(new RotateTransform(270d));
        }
        // The background is drawn under every other part and inside the rotation.
        dc.DrawDrawing(background.Drawing);

        // symbolTop adds the above band to the top margin, so the symbol starts below any text
        // placed above it.
        Size symbolSize = symbolVisual.ContentBounds.Size;
        double symbolTop = objectMargin.Top;
        symbolTop += GetTopTextHeight(topTextSize, codeTextSize);
        dc.PushTransform(new TranslateTransform(objectMargin.Left, symbolTop));
        // The scale is pushed after the translation, so the symbol is scaled in its own
        // coordinates and then moved; the margins themselves are not scaled.
        if (isResized)
            dc.PushTransform(scaleTransform);
        dc.DrawDrawing(symbolVisual.Drawing);
        // When evaluationMode is on, text from a lookup table is drawn in a random color, sized to
        // a third of the symbol's shorter side and centered on it. It is drawn inside the symbol
        // transforms, so it is stretched with the symbol.
        if (this.barcode.evaluationMode)
        {
            DrawingVisual watermark = CreateTextVisual(Encoding.UTF8.GetString(LookupTables.EncodingTableOne), new SolidColorBrush(Utilities.RandomColor()), Brushes.Transparent, FontUnit.Pixel, Math.Min(symbolSize.Width, symbolSize.Height) / 3d, new FontFamily(Encoding.UTF8.GetString(LookupTables.EncodingTableTwo)), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
            dc.PushTransform(new TranslateTransform((symbolSize.Width - watermark.ContentBounds.Width) / 2d, (symbolSize.Height - watermark.ContentBounds.Height) / 2d));
            dc.DrawDrawing(watermark.Drawing);
            dc.Pop();
        }
        // Pops the scale if it was pushed, then the symbol translation, leaving only any rotation
        // on the stack.
        if (isResized)
            dc.Pop();
        dc.Pop();

        if (this.barcode.hasBearerBars)
        {
            // Bearer bars span both margins and the symbol, start at x 0, and take the symbol's
            // height. A Frame's side bars therefore sit at the outer edges of the quiet zones.
            Size bearerSize = new Size(objectMargin.Left + objectMargin.Right + symbolBounds.Width, symbolBounds.Height);
            DrawingVisual bearerBar = CreateBearerBarVisual(bearerSize);
            if (bearerBar != null)
            {
                dc.PushTransform(new TranslateTransform(0d, symbolTop));
                dc.DrawDrawing(bearerBar.Drawing);
                dc.Pop();
            }
        }
        // ITF-14 marks are centered vertically on the symbol band and placed markOffset in from
        // the left and right edges of the margin-plus-symbol area.
        if (this.barcode.GetSymbology() == Symbology.Itf14)
        {
            Size markArea = new Size(objectMargin.Left + objectMargin.Right + symbolBounds.Width, symbolBounds.Height);
            double markOffset = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.11811023950576782);
            if (this.barcode.GetItf14StartHmark() != ItfHmark.None)
            {
                DrawingVisual leftMark = CreateHMarkVisual(this.barcode.GetItf14StartHmark(), markArea);
                if (leftMark != null)
                {
                    dc.PushTransform(new TranslateTransform(markOffset, symbolTop + (markArea.Height - leftMark.ContentBounds.Height) / 2d));
                    dc.DrawDrawing(leftMark.Drawing);
                    dc.Pop();
                }
            }
            if (this.barcode.GetItf14StopHmark() != ItfHmark.None)
            {
                DrawingVisual rightMark = CreateHMarkVisual(this.barcode.GetItf14StopHmark(), markArea);
                if (rightMark != null)
                {
                    dc.PushTransform(new TranslateTransform(markArea.Width - rightMark.ContentBounds.Width - markOffset, symbolTop + (markArea.Height - rightMark.ContentBounds.Height) / 2d));
                    dc.DrawDrawing(rightMark.Drawing);
                    dc.Pop();
                }
            }
        }
        // The cross is centered horizontally in the margin-plus-symbol area and vertically on the
        // symbol band. It is not scaled by the resize factors.
        if (this.barcode.GetSymbology() == Symbology.SwissQRCode)
        {
            DrawingVisual swissCross = CreateSwissCrossVisual();
            if (swissCross != null)
            {
                Size crossArea = new Size(objectMargin.Left + objectMargin.Right + symbolBounds.Width, symbolBounds.Height);
                dc.PushTransform(new TranslateTransform((crossArea.Width - swissCross.ContentBounds.Width) / 2d, symbolTop + (crossArea.Height - swissCross.ContentBounds.Height) / 2d));
                dc.DrawDrawing(swissCross.Drawing);
                dc.Pop();
            }
        }

        // All text placement below is skipped once the fallback has been drawn on this renderer.
        if (!defaultContentDrawn)
        {
            double offsetX = 0d;
            double offsetY = 0d;
            double leftGuardY = 0d;
            double rightGuardY = 0d;
            double leftGuardX = 0d;
            // The right guard label is anchored one unit inside the background's right edge and
            // moved left by its own width when drawn.
            double rightGuardX = background.ContentBounds.Width - 1d;
            double moduleWidth = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarWidth());
            double posX = 0d;
            double posY = 0d;
            if (this.barcode.GetDisplayChecksum())
            {
                if (splitText)
                {
                    // When top text is above, the digit groups move down by the above band, less
                    // the left group's top bearing, so their ink starts where the band ends.
                    if (IsTextAbove())
                        offsetY = GetTopTextHeight(topTextSize, codeTextSize) - leftGroup.ContentBounds.Top;

                    // Digits sit below the normal bars, beside the longer guard bars. posY is the
                    // symbol height minus the guard extension, plus the top and bottom margins.
                    // Example: margins 5 and 5, a symbol 100 high and guards 5 longer give 105. A
                    // negative difference counts as 0.
                    double barHeightDiff = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetGuardBarHeight() - this.barcode.GetBarHeight());
                    if (barHeightDiff < 0d)
                        barHeightDiff = 0d;

                    posY = objectMargin.Top + objectMargin.Bottom;
                    if (isResized)
                        posY += (symbolSize.Height - barHeightDiff) * resizeY;
                    else
                        posY += symbolSize.Height - barHeightDiff;

                    if (firstDigit != null)
                    {
                        // The leading digit goes left of the symbol, one module plus its own width
                        // left of margin.Left, with its left bearing removed. With guard labels
                        // shown, posX keeps its initial 0 and the digit is drawn at the left edge.
                        if (!this.barcode.GetSupplementShowText())
                            posX = objectMargin.Left - firstDigit.ContentBounds.Width - firstDigit.ContentBounds.X - moduleWidth;
                        dc.PushTransform(new TranslateTransform(posX, posY + offsetY));
                        dc.DrawDrawing(firstDigit.Drawing);
                        dc.Pop();
                    }

                    // The left group starts at the symbol offset plus GetRightMargin plus one
                    // module, moved left by half of (span minus two modules minus the group's
                    // drawn width). Unscaled example: margin 10, GetRightMargin 3, module 1,
                    // GetBottomMargin 45 and group width 38 give 10 + 3 + 1 - (40 - 38) / 2 = 13.
                    // When resized, resizeX applies to the layout positions and modules but not to
                    // the group width.
                    if (isResized)
                    {
                        if (IsUpcESymbology(this.barcode.GetSymbology()))
                            posX = objectMargin.Left + (layout.GetRightMargin() + moduleWidth) * resizeX - ((layout.GetGuardRight() - layout.GetRightMargin() - moduleWidth * 2d) * resizeX - leftGroup.ContentBounds.Width) / 2d;
                        else
                            posX = objectMargin.Left + (layout.GetRightMargin() + moduleWidth) * resizeX - ((layout.GetBottomMargin() - layout.GetRightMargin() - moduleWidth * 2d) * resizeX - leftGroup.ContentBounds.Width) / 2d;
                    }
                    else if (IsUpcESymbology(this.barcode.GetSymbology()))
                        posX = objectMargin.Left + layout.GetRightMargin() + moduleWidth - ((layout.GetGuardRight() - layout.GetRightMargin() - moduleWidth * 2d) - leftGroup.ContentBounds.Width) / 2d;
                    else
                        posX = objectMargin.Left + layout.GetRightMargin() + moduleWidth - ((layout.GetBottomMargin() - layout.GetRightMargin() - moduleWidth * 2d) - leftGroup.ContentBounds.Width) / 2d;

                    dc.PushTransform(new TranslateTransform(posX, posY + offsetY));
                    dc.DrawDrawing(leftGroup.Drawing);
                    dc.Pop();

                    // The right group uses the same formula between GetGuardLeft and
                    // GetGuardRight. UPC-E instead puts its remaining digits one module past
                    // GetGuardTop, shifted by the right margin less their own width when labels
                    // are shown without a supplement.
                    if (isResized)
                    {
                        if (IsUpcESymbology(this.barcode.GetSymbology()))
                        {
                            posX = objectMargin.Left + (layout.GetGuardTop() + moduleWidth) * resizeX;
                            if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                posX += objectMargin.Right - rightGroup.ContentBounds.Width - rightGroup.ContentBounds.X - moduleWidth * resizeX;
                        }
                        else
                            posX = objectMargin.Left + layout.GetGuardLeft() * resizeX - ((layout.GetGuardRight() - layout.GetGuardLeft() - moduleWidth * 2d) * resizeX - rightGroup.ContentBounds.Width) / 2d;
                    }
                    else if (IsUpcESymbology(this.barcode.GetSymbology()))
                    {
                        posX = objectMargin.Left + layout.GetGuardTop() + moduleWidth;
                        if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                            posX += objectMargin.Right - rightGroup.ContentBounds.Width - rightGroup.ContentBounds.X - moduleWidth;
                    }
                    else
                        posX = objectMargin.Left + layout.GetGuardLeft() - ((layout.GetGuardRight() - layout.GetGuardLeft() - moduleWidth * 2d) - rightGroup.ContentBounds.Width) / 2d;

                    dc.PushTransform(new TranslateTransform(posX, posY + offsetY));
                    dc.DrawDrawing(rightGroup.Drawing);
                    dc.Pop();

                    // The UPC-A trailing digit is placed like the UPC-E right part, one module
                    // past GetGuardTop.
                    if (lastDigit != null)
                    {
                        if (isResized)
                        {
                            posX = objectMargin.Left + (layout.GetGuardTop() + moduleWidth) * resizeX;
                            if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                posX += objectMargin.Right - lastDigit.ContentBounds.Width - lastDigit.ContentBounds.X - moduleWidth * resizeX;
                        }
                        else
                        {
                            posX = objectMargin.Left + layout.GetGuardTop() + moduleWidth;
                            if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                posX += objectMargin.Right - lastDigit.ContentBounds.Width - lastDigit.ContentBounds.X - moduleWidth;
                        }
                        dc.PushTransform(new TranslateTransform(posX, posY + offsetY));
                        dc.DrawDrawing(lastDigit.Drawing);
                        dc.Pop();
                    }
                    // Both guard labels share the digit row's y unless a supplement moves the
                    // right one.
                    leftGuardY = posY + offsetY;
                    rightGuardY = posY + offsetY;
                }
                else
                {
                    // For a non-split caption, the ink's own left and top are removed so the text
                    // starts exactly at the computed point. It is then aligned inside
                    // textAreaWidth by how the alignment's enum name ends: by half the spare width
                    // for the first suffix, or by all of it for the second.
                    offsetY -= codeText.ContentBounds.Top;
                    offsetX -= codeText.ContentBounds.Left;
                    if (this.barcode.GetCodeAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532958)))
                        offsetX += (textAreaWidth - codeText.ContentBounds.Width) / 2d;
                    else if (this.barcode.GetCodeAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532947)))
                        offsetX += textAreaWidth - codeText.ContentBounds.Width;

                    if (this.barcode.GetOptionB())
                        offsetX -= objectMargin.Left;

                    // A caption below goes under the symbol and both margins, plus the above band
                    // when the top text is above. A caption above goes at the top of the output
                    // inside the above band.
                    if (IsCodeBelow())
                    {
                        if (IsTextAbove())
                            offsetY += GetTopTextHeight(topTextSize, codeTextSize);
                        dc.PushTransform(new TranslateTransform(objectMargin.Left + offsetX, objectMargin.Top + symbolBounds.Height + objectMargin.Bottom + offsetY));
                        rightGuardY = objectMargin.Top + symbolBounds.Height + objectMargin.Bottom + offsetY;
                        leftGuardY = rightGuardY;
                    }
                    else
                    {
                        dc.PushTransform(new TranslateTransform(objectMargin.Left + offsetX, offsetY));
                        rightGuardY = offsetY;
                        leftGuardY = rightGuardY;
                    }
                    dc.DrawDrawing(codeText.Drawing);
                    dc.Pop();
                }
            }
            // Supplement digits sit above the supplement bars. Their bottom is the symbol height
            // less delta, the bar or guard height minus the supplement top margin, and they are
            // lifted by the text's height, its top bearing and 1 more. Example: top 5, symbol 100,
            // delta 80, text 10 high with top 2 give 5 + 20 - 10 - 2 - 1 = 12.
            if (supplementText != null)
            {
                double supplementDelta = 0d;
                if (splitText)
                    supplementDelta = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetGuardBarHeight() - this.barcode.GetSupplementTopMargin());
                else
                    supplementDelta = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarHeight() - this.barcode.GetSupplementTopMargin());

                if (isResized)
                {
                    posX = objectMargin.Left + layout.GetLeftMargin() * resizeX + ((layout.GetTopMargin() - layout.GetLeftMargin()) * resizeX - supplementText.ContentBounds.Width) / 2d;
                    posY = objectMargin.Top + (symbolSize.Height - supplementDelta) * resizeY - supplementText.ContentBounds.Height - supplementText.ContentBounds.Top - 1d;
                }
                else
                {
                    posX = objectMargin.Left + layout.GetLeftMargin() + ((layout.GetTopMargin() - layout.GetLeftMargin()) - supplementText.ContentBounds.Width) / 2d;
                    posY = objectMargin.Top + (symbolSize.Height - supplementDelta) - supplementText.ContentBounds.Height - supplementText.ContentBounds.Top - 1d;
                }
                if (IsTextAbove())
                    posY += GetTopTextHeight(topTextSize, codeTextSize);
                dc.PushTransform(new TranslateTransform(posX, posY));
                dc.DrawDrawing(supplementText.Drawing);
                dc.Pop();
                // When a supplement is drawn, the right guard label moves to its row.
                rightGuardY = posY;
            }
            // Guard labels are drawn only for EAN/UPC symbologies: the left label at (0,
            // leftGuardY) and the right label flush with the right edge.
            if (this.barcode.GetSupplementShowText())
            {
                if (IsEanUpcSymbology(this.barcode.GetSymbology()))
                {
                    if (leftGuard != null)
                    {
                        dc.PushTransform(new TranslateTransform(leftGuardX, leftGuardY));
                        dc.DrawDrawing(leftGuard.Drawing);
                        dc.Pop();
                    }
                    if (rightGuard != null)
                    {
                        rightGuardX -= rightGuard.ContentBounds.Width;
                        dc.PushTransform(new TranslateTransform(rightGuardX, rightGuardY));
                        dc.DrawDrawing(rightGuard.Drawing);
                        dc.Pop();
                    }
                }
            }
            // The top text uses the same alignment steps as the caption. When it goes below while
            // the caption is above, it is pushed down by the above band.
            if (topText != null)
            {
                offsetY = -topText.ContentBounds.Top;
                offsetX = -topText.ContentBounds.Left;
                if (this.barcode.GetTextAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532958)))
                    offsetX += (textAreaWidth - topText.ContentBounds.Width) / 2d;
                else if (this.barcode.GetTextAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532947)))
                    offsetX += textAreaWidth - topText.ContentBounds.Width;

                if (this.barcode.GetOptionB())
                    offsetX -= objectMargin.Left;

                if (IsTextBelow())
                {
                    if (IsCodeAbove())
                        offsetY += GetTopTextHeight(topTextSize, codeTextSize);
                    dc.PushTransform(new TranslateTransform(objectMargin.Left + offsetX, objectMargin.Top + symbolBounds.Height + objectMargin.Bottom + offsetY));
                }
                else
                {
                    dc.PushTransform(new TranslateTransform(objectMargin.Left + offsetX, offsetY));
                }
                dc.DrawDrawing(topText.Drawing);
                dc.Pop();
            }
        }
    }

    /// <summary>
    /// Boxed ISBT 128 caption, used when the data structure is DS001 or flagged in
    /// Isbt128Barcode2.requiresCheck. The row is: left part, a gap one cached string wide, for
    /// DS001 a two-character middle rotated 90 degrees and scaled plus another gap, then the last
    /// character in a frame. Other structures fall back to ordinary aligned text.
    /// </summary>
    private DrawingVisual CreateIsbt128TextVisual(string text, Alignment alignment, double maxTextWidth, Brush foreBrush, Brush bkBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        int structureIndex = (int)this.barcode.GetIsbt128DataStructure();
        if (this.barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001 || Isbt128Barcode2.requiresCheck[structureIndex])
        {
            DrawingVisual result = new DrawingVisual();
            using (DrawingContext dc = result.RenderOpen())
            {
                DrawingVisual setA = CreateTextVisual(StringTable.GetCachedString(-809520413), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                DrawingVisual left;
                DrawingVisual middle = null;
                double oneCharScaleY = 1d;

                if (this.barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                {
                    // DS001 needs at least 18 characters. The left part takes indexes 0 to 14 and
                    // the middle 16 and 17, the last character is framed, and the character at
                    // index 15 is not drawn.
                    left = CreateTextVisual(text.Substring(0, 15), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                    string subC = text.Substring(16, 2);
                    middle = CreateTextVisual(subC, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                    // The scale makes the middle's width, which becomes its height after rotation,
                    // equal to the left part's height. Example: left 20 high and middle 10 wide
                    // give 2.
                    oneCharScaleY = left.ContentBounds.Height / middle.ContentBounds.Width;
                }
                else
                {
                    // Other structures draw all but the last two characters on the left. Because
                    // only the last character is framed, the second-to-last character does not
                    // appear.
                    left = CreateTextVisual(text.Substring(0, text.Length - 2), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                }

                string subtext = text.Substring(text.Length - 1, 1);

                DrawingVisual right = new DrawingVisual();
                using (DrawingContext rightContext = right.RenderOpen())
                {
                    DrawingVisual lastChar = CreateTextVisual(subtext, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                    rightContext.DrawDrawing(lastChar.Drawing);
                    Rect frame = lastChar.ContentBounds;
                    // The frame is the last character's ink bounds grown by 2 on each side and
                    // stroked with a 1-unit pen.
                    frame.Inflate(2d, 2d);
                    if (!this.barcode.GetOptionA())
                    {
                        GuidelineSet gl = new GuidelineSet();
                        gl.GuidelinesX.Add(frame.Left);
                        gl.GuidelinesX.Add(frame.Left + frame.Width);
                        gl.GuidelinesY.Add(frame.Top);
                        gl.GuidelinesY.Add(frame.Bottom);
                        dc.PushGuidelineSet(gl);
                    }
                    Pen framePen = new Pen(foreBrush, 1d);
                    framePen.Freeze();
                    rightContext.DrawRectangle(null, framePen, frame);
                }

                double offset = 0d;
                // Left alignments start at 0. Right alignments start at maxTextWidth minus the
                // row's total width, and center and justify start at half that.
                if (alignment != Alignment.AboveLeft && alignment != Alignment.BelowLeft)
                {
                    double totalWidth;
                    if (this.barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                        totalWidth = left.ContentBounds.Width + setA.ContentBounds.Width * oneCharScaleY + middle.ContentBounds.Width * oneCharScaleY + setA.ContentBounds.Width;
                    else
                        totalWidth = left.ContentBounds.Width + setA.ContentBounds.Width;
                    totalWidth += right.ContentBounds.Width;

                    if (alignment == Alignment.AboveRight || alignment == Alignment.BelowRight)
                        offset = maxTextWidth - totalWidth;
                    else if (alignment == Alignment.AboveCenter || alignment == Alignment.AboveJustify || alignment == Alignment.BelowCenter || alignment == Alignment.BelowJustify)
                        offset = (maxTextWidth - totalWidth) / 2d;
                }

                dc.PushTransform(new TranslateTransform(offset, 0d));
                if (this.barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                {
                    dc.DrawDrawing(left.Drawing);
                    // The middle is moved past the left part and the scaled gap, scaled, and
                    // rotated about its own center. The three pops undo these before the
                    // translation for the framed part is pushed.
                    dc.PushTransform(new TranslateTransform(left.ContentBounds.Width + setA.ContentBounds.Width * oneCharScaleY, left.ContentBounds.Top));
                    dc.PushTransform(new ScaleTransform(oneCharScaleY, oneCharScaleY));
                    dc.PushTransform(new RotateTransform(90d, middle.ContentBounds.Width / 2d, middle.ContentBounds.Height / 2d));
                    dc.DrawDrawing(middle.Drawing);
                    dc.Pop();
                    dc.Pop();
                    dc.Pop();
                    dc.PushTransform(new TranslateTransform(left.ContentBounds.Width + setA.ContentBounds.Width * oneCharScaleY + middle.ContentBounds.Width * oneCharScaleY + setA.ContentBounds.Width, 0d));
                }
                else
                {
                    dc.DrawDrawing(left.Drawing);
                    dc.PushTransform(new TranslateTransform(left.ContentBounds.Width + setA.ContentBounds.Width, 0d));
                }
                dc.DrawDrawing(right.Drawing);
            }
            return result;
        }
        return CreateTextVisual(text, alignment, maxTextWidth, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
    }

    private StreamGeometry CreateMicrGeometry(List<Rect2> modules, string text)
    {
        return CreateMicrGeometry(modules, text, true);
    }

    /// <summary>
    /// One glyph per module: GlyphGeometryRenderer draws character i of text into module i's
    /// rectangle, so text needs at least as many characters as there are modules.
    /// </summary>
    private StreamGeometry CreateMicrGeometry(List<Rect2> modules, string text, bool freeze)
    {
        StreamGeometry micr = new StreamGeometry();
        micr.FillRule = FillRule.EvenOdd;
        using (StreamGeometryContext ctx = micr.Open())
        {
            for (int i = 0; i < modules.Count; i++)
            {
                Rect2 mc = modules[i];
                GlyphGeometryRenderer.DrawSymbolGlyph(ctx, text[i], new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()));
            }
        }
        if (freeze)
        {
            micr.Freeze();
        }
        return micr;
    }

    /// <summary>
    /// Geometry counterpart of RenderVisual. It returns null, with no fallback shape, when the
    /// build fails or the layout has no modules; otherwise it returns the composite group.
    /// </summary>
    public Geometry CreateGeometry()
    {
        Geometry geometry = null;
        if (this.barcode.TryBuild())
        {
            if (this.barcode.GetLayout().GetItems().Count > 0)
            {
                geometry = CreateCompositeGeometry();
            }
        }
        return geometry;
    }

    /// <summary>
    /// Builds the same arrangement as DrawBarcode as a GeometryGroup, each part positioned by its
    /// own Transform. There is no fitting step, background or rotation, and no colors, since
    /// geometries hold only shapes. The DIN corner is added here rather than inside the symbol.
    /// Returns an empty group when the symbol geometry is null.
    /// </summary>
    private Geometry CreateCompositeGeometry()
    {
        GeometryGroup gg = new GeometryGroup();
        bool splitText = false;
        // As in DrawBarcode, split EAN/UPC captions overwrite the alignments in the settings
        // object.
        if (this.barcode.GetDisplayCode())
        {
            if (string.IsNullOrEmpty(this.barcode.GetCustomText()))
            {
                if (IsEanUpcSymbology(this.barcode.GetSymbology()))
                {
                    this.barcode.SetCodeAlignment(Alignment.BelowCenter);
                    this.barcode.SetTextAlignment(Alignment.AboveCenter);
                    splitText = true;
                }
            }
        }

        Geometry symbolGeometry = CreateSymbolGeometry();
        if (symbolGeometry != null)
        {
            Geometry topText = null;
            Geometry codeText = null;
            Geometry firstDigit = null;
            Geometry leftGroup = null;
            Geometry rightGroup = null;
            Geometry lastDigit = null;
            Geometry supplementText = null;
            Geometry leftGuard = null;
            Geometry rightGuard = null;

            // A geometry's Bounds include its Transform. symbolGeometry has none yet, so these are
            // untransformed layout bounds.
            Rect symbolBounds = symbolGeometry.Bounds;
            double textAreaWidth = symbolBounds.Width;
            double guardGap = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarWidth()) * 2d;
            ScaleTransform scaleTransform = null;
            Size targetSize = this.barcode.GetSize();
            bool isResized = targetSize.Width > 0d && targetSize.Height > 0d;
            double resizeX = 0d;
            double resizeY = 0d;
            if (isResized)
            {
                resizeX = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), targetSize.Width) / symbolBounds.Width;
                resizeY = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), targetSize.Height) / symbolBounds.Height;
                scaleTransform = new ScaleTransform(resizeX, resizeY);
                symbolBounds.Transform(scaleTransform.Value);
                textAreaWidth = symbolBounds.Width;
            }
            Thickness objectMargin = this.barcode.quietZoneInches;
            textAreaWidth += this.barcode.GetOptionB() ? objectMargin.Left + objectMargin.Right : 0d;
            var layout = this.barcode.GetLayout();

            if (this.barcode.GetText() != null && this.barcode.GetText().Length > 0)
            {
                topText = CreateTextGeometry(this.barcode.GetText(), this.barcode.GetTextAlignment(), textAreaWidth, this.barcode.GetTextForeground(), this.barcode.GetBackground(), this.barcode.GetTextFontUnit(), this.barcode.GetTextFontSize(), this.barcode.GetTextFont(), this.barcode.GetTextFontStyle(), this.barcode.GetTextFontWeight(), this.barcode.GetTextFontStretch());
            }
            // Starts empty so the non-split caption branch below can skip when the caption is
            // hidden or blank.
            string displayText = string.Empty;
            if (this.barcode.GetDisplayChecksum())
            {
                if (this.barcode.GetCustomText() != null && this.barcode.GetCustomText().Trim() != string.Empty)
                    displayText = this.barcode.GetCustomText();
                else
                    displayText = this.barcode.codeCaption;

                if (this.barcode.GetSymbology() == Symbology.Isbt128 && string.IsNullOrEmpty(this.barcode.GetCustomText()))
                {
                    codeText = CreateIsbt128TextGeometry(displayText, this.barcode.GetCodeAlignment(), textAreaWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
                else if (splitText)
                {
                    double leftGroupWidth = layout.GetBottomMargin() - layout.GetRightMargin() - guardGap;
                    double rightGroupWidth = layout.GetGuardRight() - layout.GetGuardLeft() - guardGap;
                    double upcEGroupWidth = layout.GetGuardRight() - layout.GetRightMargin() - guardGap;
                    if (isResized)
                    {
                        leftGroupWidth *= resizeX;
                        rightGroupWidth *= resizeX;
                        upcEGroupWidth *= resizeX;
                    }

                    if (this.barcode.GetSymbology() == Symbology.Ean8 || this.barcode.GetSymbology() == Symbology.Jan8 || this.barcode.GetSymbology() == Symbology.Ean8CCA || this.barcode.GetSymbology() == Symbology.Ean8CCB)
                    {
                        leftGroup = CreateTextGeometry(displayText.Substring(0, 4), Alignment.BelowJustify, leftGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        rightGroup = CreateTextGeometry(displayText.Substring(4), Alignment.BelowJustify, rightGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    }
                    else if (this.barcode.GetSymbology() == Symbology.UpcA || this.barcode.GetSymbology() == Symbology.UpcACCA || this.barcode.GetSymbology() == Symbology.UpcACCB)
                    {
                        firstDigit = CreateTextGeometry(displayText.Substring(0, 1), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        leftGroup = CreateTextGeometry(displayText.Substring(1, 5), Alignment.BelowJustify, leftGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        rightGroup = CreateTextGeometry(displayText.Substring(6, 5), Alignment.BelowJustify, rightGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        lastDigit = CreateTextGeometry(displayText.Substring(11), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    }
                    else if (IsUpcESymbology(this.barcode.GetSymbology()))
                    {
                        firstDigit = CreateTextGeometry(displayText.Substring(0, 1), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        leftGroup = CreateTextGeometry(displayText.Substring(1, 6), Alignment.BelowJustify, upcEGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        rightGroup = CreateTextGeometry(displayText.Substring(7), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    }
                    else
                    {
                        firstDigit = CreateTextGeometry(displayText.Substring(0, 1), this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        leftGroup = CreateTextGeometry(displayText.Substring(1, 6), Alignment.BelowJustify, leftGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                        rightGroup = CreateTextGeometry(displayText.Substring(7), Alignment.BelowJustify, rightGroupWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    }
                }
                else
                {
                    codeText = CreateTextGeometry(displayText, this.barcode.GetCodeAlignment(), textAreaWidth, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
            }
            if (IsEanUpcSymbology(this.barcode.GetSymbology()))
            {
                if (this.barcode.GetDisplayChecksum() && this.barcode.GetSupplement() != Supplement.None && this.barcode.GetSupplementCode() != null && this.barcode.GetSupplementCode().Length > 0)
                {
                    supplementText = CreateTextGeometry(this.barcode.GetSupplementCode(), Alignment.AboveJustify, layout.GetTopMargin() - layout.GetLeftMargin() - guardGap * 4d, this.barcode.GetBarColor(), this.barcode.GetBackground(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
            }
            if (this.barcode.GetSupplementShowText())
            {
                if (this.barcode.GetSymbology() == Symbology.Ean8 || this.barcode.GetSymbology() == Symbology.Jan8 || this.barcode.GetSymbology() == Symbology.Ean8CCA || this.barcode.GetSymbology() == Symbology.Ean8CCB || this.barcode.GetSymbology() == Symbology.EanVelocity)
                {
                    leftGuard = CreateGuardLabelGeometry(false, this.barcode.GetBarColor(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                    rightGuard = CreateGuardLabelGeometry(true, this.barcode.GetBarColor(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
                if (this.barcode.GetSymbology() == Symbology.Ean13 || this.barcode.GetSymbology() == Symbology.Isbn || this.barcode.GetSymbology() == Symbology.Ismn || this.barcode.GetSymbology() == Symbology.Issn || this.barcode.GetSymbology() == Symbology.Jan13 || this.barcode.GetSymbology() == Symbology.Ean99 || this.barcode.GetSymbology() == Symbology.Ean13CCA || this.barcode.GetSymbology() == Symbology.Ean13CCB
                    || ((this.barcode.GetSymbology() == Symbology.UpcE || this.barcode.GetSymbology() == Symbology.UpcA || this.barcode.GetSymbology() == Symbology.UpcECCA || this.barcode.GetSymbology() == Symbology.UpcECCB || this.barcode.GetSymbology() == Symbology.UpcACCA || this.barcode.GetSymbology() == Symbology.UpcACCB) && this.barcode.GetSupplement() != Supplement.None))
                {
                    rightGuard = CreateGuardLabelGeometry(true, this.barcode.GetBarColor(), this.barcode.GetFontUnit(), this.barcode.GetFontSize(), this.barcode.GetFont(), this.barcode.GetFontStyle(), this.barcode.GetFontWeight(), this.barcode.GetFontStretch());
                }
            }

            Size topTextSize = Size.Empty;
            if (topText != null)
                topTextSize = topText.Bounds.Size;
            Size codeTextSize = Size.Empty;
            if (codeText != null)
                codeTextSize = codeText.Bounds.Size;
            else if (leftGroup != null)
                codeTextSize = leftGroup.Bounds.Size;

            // The total size is used here only for the right guard label's anchor, since no
            // background is produced.
            Size totalSize = CalculateTotalSize(symbolBounds.Size, topTextSize, codeTextSize, objectMargin);
            Size symbolSize = symbolGeometry.Bounds.Size;
            double symbolTop = objectMargin.Top;
            symbolTop += GetTopTextHeight(topTextSize, codeTextSize);

            TransformGroup symbolTransform = new TransformGroup();
            symbolTransform.Children.Add(new TranslateTransform(objectMargin.Left, symbolTop));
            if (isResized)
                symbolTransform.Children.Add(scaleTransform);
            // Setting Transform requires an unfrozen geometry, which is why the MICR symbol is
            // built with freeze false. A TransformGroup applies its children in list order: the
            // margin translation first, then the scale if resized.
            symbolGeometry.Transform = symbolTransform;
            gg.Children.Add(symbolGeometry);

            if (this.barcode.evaluationMode)
            {
                // The watermark takes its font family from a cached string here, where the visual
                // path decodes a lookup table.
                Geometry watermark = CreateTextGeometry(Encoding.UTF8.GetString(LookupTables.EncodingTableOne), new SolidColorBrush(Utilities.RandomColor()), Brushes.Transparent, FontUnit.Pixel, Math.Min(symbolSize.Width, symbolSize.Height) / 3d, new FontFamily(StringTable.GetCachedString(-809532935)), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
                watermark.Transform = new TranslateTransform((symbolSize.Width - watermark.Bounds.Width) / 2d, (symbolSize.Height - watermark.Bounds.Height) / 2d);
                gg.Children.Add(watermark);
            }
            if (this.barcode.hasBearerBars)
            {
                Size bearerSize = new Size(objectMargin.Left + objectMargin.Right + symbolBounds.Width, symbolBounds.Height);
                Geometry bearerBar = CreateBearerBarGeometry(bearerSize);
                if (bearerBar != null)
                {
                    bearerBar.Transform = new TranslateTransform(0d, symbolTop);
                    gg.Children.Add(bearerBar);
                }
            }
            if (this.barcode.GetSymbology() == Symbology.Itf14)
            {
                Size markArea = new Size(objectMargin.Left + objectMargin.Right + symbolBounds.Width, symbolBounds.Height);
                double markOffset = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.11811023950576782);
                if (this.barcode.GetItf14StartHmark() != ItfHmark.None)
                {
                    Geometry leftMark = CreateHMarkGeometry(this.barcode.GetItf14StartHmark(), markArea);
                    if (leftMark != null)
                    {
                        leftMark.Transform = new TranslateTransform(markOffset, symbolTop + (markArea.Height - leftMark.Bounds.Height) / 2d);
                        gg.Children.Add(leftMark);
                    }
                }
                if (this.barcode.GetItf14StopHmark() != ItfHmark.None)
                {
                    Geometry rightMark = CreateHMarkGeometry(this.barcode.GetItf14StopHmark(), markArea);
                    if (rightMark != null)
                    {
                        rightMark.Transform = new TranslateTransform(markArea.Width - rightMark.Bounds.Width - markOffset, symbolTop + (markArea.Height - rightMark.Bounds.Height) / 2d);
                        gg.Children.Add(rightMark);
                    }
                }
            }
            if (this.barcode.GetSymbology() == Symbology.SwissQRCode)
            {
                Geometry swissCross = CreateSwissCrossGeometry();
                if (swissCross != null)
                {
                    Size crossArea = new Size(objectMargin.Left + objectMargin.Right + symbolBounds.Width, symbolBounds.Height);
                    swissCross.Transform = new TranslateTransform((crossArea.Width - swissCross.Bounds.Width) / 2d, symbolTop + (crossArea.Height - swissCross.Bounds.Height) / 2d);
                    gg.Children.Add(swissCross);
                }
            }
            if (this.barcode.GetSymbology() == Symbology.DINSpecQRCode || this.barcode.GetSymbology() == Symbology.DINSpecDataMatrix)
            {
                // The left-top triangle is moved to the bottom-right corner by (X - 7mw, Y - 7mw),
                // then scaled and offset like the symbol. It is built unfrozen because its
                // Transform is set here.
                Geometry corner = CreateDinSpecCornerGeometry(ref this.barcode, false, true);
                if (corner != null)
                {
                    double moduleHeight = this.barcode.GetLayout().GetItems()[0].GetHeight();
                    Point2D cornerArea = this.barcode.GetLayout().ComputeBounds();
                    TransformGroup cornerTransform = new TransformGroup();
                    cornerTransform.Children.Add(new TranslateTransform(cornerArea.GetCoordX() - moduleHeight * 7d, cornerArea.GetCoordY() - moduleHeight * 7d));
                    if (isResized)
                        cornerTransform.Children.Add(new ScaleTransform(resizeX, resizeY));
                    cornerTransform.Children.Add(new TranslateTransform(objectMargin.Left, symbolTop));
                    corner.Transform = cornerTransform;
                    gg.Children.Add(corner);
                }
            }

            if (!defaultContentDrawn)
            {
                double offsetX = 0d;
                double offsetY = 0d;
                double leftGuardY = 0d;
                double rightGuardY = 0d;
                double leftGuardX = 0d;
                // The right guard anchor comes from the total width, because there is no
                // background visual to measure.
                double rightGuardX = totalSize.Width - 1d;
                double moduleWidth = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarWidth());
                double posX = 0d;
                double posY = 0d;
                if (this.barcode.GetDisplayChecksum())
                {
                    if (splitText)
                    {
                        if (IsTextAbove())
                            offsetY = GetTopTextHeight(topTextSize, codeTextSize) - leftGroup.Bounds.Top;

                        double barHeightDiff = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetGuardBarHeight() - this.barcode.GetBarHeight());
                        if (barHeightDiff < 0d)
                            barHeightDiff = 0d;

                        posY = objectMargin.Top + objectMargin.Bottom;
                        if (isResized)
                            posY += (symbolSize.Height - barHeightDiff) * resizeY;
                        else
                            posY += symbolSize.Height - barHeightDiff;

                        if (firstDigit != null)
                        {
                            if (!this.barcode.GetSupplementShowText())
                                posX = objectMargin.Left - firstDigit.Bounds.Width - firstDigit.Bounds.X - moduleWidth;
                            firstDigit.Transform = new TranslateTransform(posX, posY + offsetY);
                            gg.Children.Add(firstDigit);
                        }

                        if (isResized)
                        {
                            if (IsUpcESymbology(this.barcode.GetSymbology()))
                                posX = objectMargin.Left + (layout.GetRightMargin() + moduleWidth) * resizeX - ((layout.GetGuardRight() - layout.GetRightMargin() - moduleWidth * 2d) * resizeX - leftGroup.Bounds.Width) / 2d;
                            else
                                posX = objectMargin.Left + (layout.GetRightMargin() + moduleWidth) * resizeX - ((layout.GetBottomMargin() - layout.GetRightMargin() - moduleWidth * 2d) * resizeX - leftGroup.Bounds.Width) / 2d;
                        }
                        else if (IsUpcESymbology(this.barcode.GetSymbology()))
                            posX = objectMargin.Left + layout.GetRightMargin() + moduleWidth - ((layout.GetGuardRight() - layout.GetRightMargin() - moduleWidth * 2d) - leftGroup.Bounds.Width) / 2d;
                        else
                            posX = objectMargin.Left + layout.GetRightMargin() + moduleWidth - ((layout.GetBottomMargin() - layout.GetRightMargin() - moduleWidth * 2d) - leftGroup.Bounds.Width) / 2d;

                        leftGroup.Transform = new TranslateTransform(posX, posY + offsetY);
                        gg.Children.Add(leftGroup);

                        if (isResized)
                        {
                            if (IsUpcESymbology(this.barcode.GetSymbology()))
                            {
                                posX = objectMargin.Left + (layout.GetGuardTop() + moduleWidth) * resizeX;
                                if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                    posX += objectMargin.Right - rightGroup.Bounds.Width - rightGroup.Bounds.X - moduleWidth * resizeX;
                            }
                            else
                                posX = objectMargin.Left + layout.GetGuardLeft() * resizeX - ((layout.GetGuardRight() - layout.GetGuardLeft() - moduleWidth * 2d) * resizeX - rightGroup.Bounds.Width) / 2d;
                        }
                        else if (IsUpcESymbology(this.barcode.GetSymbology()))
                        {
                            posX = objectMargin.Left + layout.GetGuardTop() + moduleWidth;
                            if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                posX += objectMargin.Right - rightGroup.Bounds.Width - rightGroup.Bounds.X - moduleWidth;
                        }
                        else
                            posX = objectMargin.Left + layout.GetGuardLeft() - ((layout.GetGuardRight() - layout.GetGuardLeft() - moduleWidth * 2d) - rightGroup.Bounds.Width) / 2d;

                        rightGroup.Transform = new TranslateTransform(posX, posY + offsetY);
                        gg.Children.Add(rightGroup);

                        if (lastDigit != null)
                        {
                            if (isResized)
                            {
                                posX = objectMargin.Left + (layout.GetGuardTop() + moduleWidth) * resizeX;
                                if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                    posX += objectMargin.Right - lastDigit.Bounds.Width - lastDigit.Bounds.X - moduleWidth * resizeX;
                            }
                            else
                            {
                                posX = objectMargin.Left + layout.GetGuardTop() + moduleWidth;
                                if (this.barcode.GetSupplementShowText() && this.barcode.GetSupplement() == Supplement.None)
                                    posX += objectMargin.Right - lastDigit.Bounds.Width - lastDigit.Bounds.X - moduleWidth;
                            }
                            lastDigit.Transform = new TranslateTransform(posX, posY + offsetY);
                            gg.Children.Add(lastDigit);
                        }
                        leftGuardY = posY + offsetY;
                        rightGuardY = posY + offsetY;
                    }
                    else if (!string.IsNullOrEmpty(displayText))
                    {
                        // Unlike DrawBarcode, this branch runs only when the caption text is
                        // non-empty, so a blank caption adds nothing to the group.
                        offsetY -= codeText.Bounds.Top;
                        offsetX -= codeText.Bounds.Left;
                        if (this.barcode.GetCodeAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532958)))
                            offsetX += (textAreaWidth - codeText.Bounds.Width) / 2d;
                        else if (this.barcode.GetCodeAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532947)))
                            offsetX += textAreaWidth - codeText.Bounds.Width;

                        if (this.barcode.GetOptionB())
                            offsetX -= objectMargin.Left;

                        if (IsCodeBelow())
                        {
                            if (IsTextAbove())
                                offsetY += GetTopTextHeight(topTextSize, codeTextSize);
                            codeText.Transform = new TranslateTransform(objectMargin.Left + offsetX, objectMargin.Top + symbolBounds.Height + objectMargin.Bottom + offsetY);
                            rightGuardY = objectMargin.Top + symbolBounds.Height + objectMargin.Bottom + offsetY;
                            leftGuardY = rightGuardY;
                        }
                        else
                        {
                            codeText.Transform = new TranslateTransform(objectMargin.Left + offsetX, offsetY);
                            rightGuardY = offsetY;
                            leftGuardY = rightGuardY;
                        }
                        gg.Children.Add(codeText);
                    }
                }
                if (supplementText != null)
                {
                    double supplementDelta = 0d;
                    if (splitText)
                        supplementDelta = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetGuardBarHeight() - this.barcode.GetSupplementTopMargin());
                    else
                        supplementDelta = UnitConverter.ToInchFromUnit(this.barcode.GetBarcodeUnit(), this.barcode.GetBarHeight() - this.barcode.GetSupplementTopMargin());

                    if (isResized)
                    {
                        posX = objectMargin.Left + layout.GetLeftMargin() * resizeX + ((layout.GetTopMargin() - layout.GetLeftMargin()) * resizeX - supplementText.Bounds.Width) / 2d;
                        posY = objectMargin.Top + (symbolSize.Height - supplementDelta) * resizeY - supplementText.Bounds.Height - supplementText.Bounds.Top - 1d;
                    }
                    else
                    {
                        posX = objectMargin.Left + layout.GetLeftMargin() + ((layout.GetTopMargin() - layout.GetLeftMargin()) - supplementText.Bounds.Width) / 2d;
                        posY = objectMargin.Top + (symbolSize.Height - supplementDelta) - supplementText.Bounds.Height - supplementText.Bounds.Top - 1d;
                    }
                    if (IsTextAbove())
                        posY += GetTopTextHeight(topTextSize, codeTextSize);
                    supplementText.Transform = new TranslateTransform(posX, posY);
                    gg.Children.Add(supplementText);
                    rightGuardY = posY;
                }
                if (this.barcode.GetSupplementShowText())
                {
                    if (IsEanUpcSymbology(this.barcode.GetSymbology()))
                    {
                        if (leftGuard != null)
                        {
                            leftGuard.Transform = new TranslateTransform(leftGuardX, leftGuardY);
                            gg.Children.Add(leftGuard);
                        }
                        if (rightGuard != null)
                        {
                            rightGuardX -= rightGuard.Bounds.Width;
                            rightGuard.Transform = new TranslateTransform(rightGuardX, rightGuardY);
                            gg.Children.Add(rightGuard);
                        }
                    }
                }
                if (topText != null)
                {
                    offsetY = -topText.Bounds.Top;
                    offsetX = -topText.Bounds.Left;
                    if (this.barcode.GetTextAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532958)))
                        offsetX += (textAreaWidth - topText.Bounds.Width) / 2d;
                    else if (this.barcode.GetTextAlignment().ToString().EndsWith(StringTable.GetCachedString(-809532947)))
                        offsetX += textAreaWidth - topText.Bounds.Width;

                    if (this.barcode.GetOptionB())
                        offsetX -= objectMargin.Left;

                    if (IsTextBelow())
                    {
                        if (IsCodeAbove())
                            offsetY += GetTopTextHeight(topTextSize, codeTextSize);
                        topText.Transform = new TranslateTransform(objectMargin.Left + offsetX, objectMargin.Top + symbolBounds.Height + objectMargin.Bottom + offsetY);
                    }
                    else
                    {
                        topText.Transform = new TranslateTransform(objectMargin.Left + offsetX, offsetY);
                    }
                    gg.Children.Add(topText);
                }
            }
        }
        return gg;
    }

    /// <summary>
    /// Builds the symbol as one colorless Geometry. Depending on the symbology this is MaxiCode
    /// hexagons plus bullseye rings, MICR glyphs, DotCode circles, or one EvenOdd StreamGeometry of
    /// rectangles and QR art shapes. Returns null when the build fails or there are no modules.
    /// None of the results is frozen at the top level, so callers can assign a Transform.
    /// </summary>
    private Geometry CreateSymbolGeometry()
    {
        Geometry geometry = null;
        if (this.barcode.TryBuild())
        {
            if (this.barcode.GetLayout().GetItems().Count > 0)
            {
                bool mergeModules = false;
                byte mergeDirection = 1;
                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal || this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraVertical)
                {
                    if (this.barcode.IsAdvancedSymbology())
                        mergeModules = true;
                }
                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraVertical)
                    mergeDirection = 1;
                if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                    mergeDirection = 2;

                // The first layout item is the module size for finder detection and finder
                // drawing, as in CreateSymbolVisual.
                Rect2 maxMod = this.barcode.GetLayout().GetItems().Count > 0 ? this.barcode.GetLayout().GetItems()[0] : default(Rect2);
                Point2D symbolSize = this.barcode.GetLayout().ComputeBounds();
                bool finderFound = false;
                List<Rect2> modules = null;

                if (mergeModules)
                {
                    modules = MergeModules(this.barcode.GetLayout().GetItems(), mergeDirection);
                }
                else if (this.useSplitLayout && this.barcode.IsAdvancedSymbology() && this.barcode.GetArtModuleShape() == ArtModuleShape.Box && this.barcode.GetArtFinderShape() == ArtFinderShape.Box && this.barcode.GetSymbology() != Symbology.MaxiCode && this.barcode.GetSymbology() != Symbology.DotCode && this.barcode.GetSymbology() != Symbology.Pharmacode2D && this.barcode.GetSymbology() != Symbology.JABCode && this.barcode.GetSymbology() != Symbology.Ultracode)
                {
                    // Both merge orders are tried and the one with fewer rectangles is kept,
                    // exactly as in the visual path.
                    List<Rect2> m5 = MergeModules(MergeModules(this.barcode.GetLayout().GetItems(), 1), 2);
                    List<Rect2> rt7 = MergeModules(MergeModules(this.barcode.GetLayout().GetItems(), 2), 1);
                    modules = m5.Count < rt7.Count ? m5 : rt7;
                }
                else
                {
                    modules = this.barcode.GetLayout().GetItems();
                }

                if (this.barcode.GetSymbology() == Symbology.MaxiCode)
                {
                    GeometryGroup maxi = new GeometryGroup();
                    maxi.Children.Add(CreateMaxiCodeGeometry(modules, ref this.barcode));
                    maxi.Children.Add(CreateMaxiCodeBullseyeGeometry());
                    geometry = maxi;
                }
                else if (this.barcode.GetSymbology() == Symbology.MICRE13B)
                {
                    // Built unfrozen because CreateCompositeGeometry assigns a Transform to the
                    // symbol geometry.
                    geometry = CreateMicrGeometry(modules, this.barcode.GetCode(), false);
                }
                else if (this.barcode.GetSymbology() == Symbology.DotCode && this.barcode.GetDotCodeModuleShape() == DotCodeModuleShape.Circle)
                {
                    GeometryGroup dots = new GeometryGroup();
                    for (int kw = 0; kw < modules.Count; kw++)
                    {
                        Rect2 mc = modules[kw];
                        dots.Children.Add(new EllipseGeometry(new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight())));
                    }
                    geometry = dots;
                }
                else
                {
                    // All shapes go into one StreamGeometry with EvenOdd fill, and the nested
                    // finder figures below rely on that rule.
                    StreamGeometry path = new StreamGeometry();
                    path.FillRule = FillRule.EvenOdd;

                    using (StreamGeometryContext ctx = path.Open())
                    {
                        for (int kw = 0; kw < modules.Count; kw++)
                        {
                            Rect2 mc = modules[kw];
                            if (this.barcode.GetArtModuleShape() != ArtModuleShape.Box || this.barcode.GetArtFinderShape() != ArtFinderShape.Box)
                            {
                                if (this.barcode.GetSymbology() == Symbology.QRCode)
                                {
                                    bool isFinder = false;
                                    // The finder test is the same 8-module corner test used in
                                    // CreateSymbolVisual.
                                    if (mc.GetX() + mc.GetWidth() < 8 * maxMod.GetWidth() && mc.GetY() + mc.GetHeight() < 8 * maxMod.GetHeight())
                                        isFinder = true; //left top finder
                                    else if (mc.GetX() > symbolSize.GetCoordX() - 8 * maxMod.GetWidth() && mc.GetY() + mc.GetHeight() < 8 * maxMod.GetHeight())
                                        isFinder = true; //right top finder
                                    else if (mc.GetX() + mc.GetWidth() < 8 * maxMod.GetWidth() && mc.GetY() + mc.GetHeight() > symbolSize.GetCoordY() - 8 * maxMod.GetHeight())
                                        isFinder = true; // left bottom finder

                                    if (!isFinder)
                                    {
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.Circle)
                                        {
                                            PathGeometryExtensions.AppendGeometry(ctx, new EllipseGeometry(new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight())));
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.Dot)
                                        {
                                            Rect dotRect = new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight());
                                            // Dot here shrinks the rectangle by 10 percent of the
                                            // first module's width on each side before taking the
                                            // ellipse.
                                            dotRect.Inflate(-maxMod.GetWidth() * 0.1, -maxMod.GetWidth() * 0.1);
                                            PathGeometryExtensions.AppendGeometry(ctx, new EllipseGeometry(dotRect));
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.RoundRect)
                                        {
                                            PathGeometryExtensions.AppendGeometry(ctx, new RectangleGeometry(new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()), mc.GetWidth() * 0.2, mc.GetHeight() * 0.2));
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.Diamond)
                                        {
                                            PathGeometryExtensions.AppendGeometry(ctx, CreateDiamondGeometry(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight()));
                                            continue;
                                        }
                                        if (this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraVertical || this.barcode.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                                        {
                                            Rect rect = new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight());
                                            rect.Inflate(-mc.GetWidth() * 0.05, -mc.GetHeight() * 0.05);
                                            PathGeometryExtensions.AppendGeometry(ctx, new RectangleGeometry(rect, Math.Min(mc.GetWidth(), mc.GetHeight()) / 2, Math.Min(mc.GetWidth(), mc.GetHeight()) / 2));
                                            continue;
                                        }
                                        PathGeometryExtensions.AppendGeometry(ctx, new RectangleGeometry(new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight())));
                                        continue;
                                    }
                                    finderFound = true;
                                    continue;
                                }
                            }
                            // Modules of other symbologies, and all modules when both shapes are
                            // Box, are appended as plain rectangles.
                            PathGeometryExtensions.AppendGeometry(ctx, new RectangleGeometry(new Rect(mc.GetX(), mc.GetY(), mc.GetWidth(), mc.GetHeight())));
                        }

                        if (finderFound)
                        {
                            // Each QR finder becomes three nested figures of 7, 5 and 3 modules,
                            // each level shrinking by one module per side. Under EvenOdd, the band
                            // from 7 to 5 is filled, the band from 5 to 3 is empty and the
                            // 3-module center is filled. Example: module 2 gives squares of 14, 10
                            // and 6.
                            Rect[] finderRects = new Rect[]
                            {
                                new Rect(0d, 0d, maxMod.GetWidth() * 7d, maxMod.GetWidth() * 7d),
                                new Rect(symbolSize.GetCoordX() - maxMod.GetWidth() * 7d, 0d, maxMod.GetWidth() * 7d, maxMod.GetWidth() * 7d),
                                new Rect(0d, symbolSize.GetCoordY() - maxMod.GetWidth() * 7d, maxMod.GetWidth() * 7d, maxMod.GetWidth() * 7d)
                            };
                            foreach (Rect finderRect in finderRects)
                            {
                                //outer ring, inner ring and center of each finder pattern
                                Rect ring = finderRect;
                                for (int level = 0; level < 3; level++)
                                {
                                    if (level > 0)
                                        ring.Inflate(-maxMod.GetWidth(), -maxMod.GetWidth());

                                    if (this.barcode.GetArtFinderShape() == ArtFinderShape.Box)
                                        PathGeometryExtensions.AppendGeometry(ctx, new RectangleGeometry(ring));
                                    else if (this.barcode.GetArtFinderShape() == ArtFinderShape.Circle)
                                        PathGeometryExtensions.AppendGeometry(ctx, new EllipseGeometry(ring));
                                    else if (this.barcode.GetArtFinderShape() == ArtFinderShape.RoundRect)
                                        PathGeometryExtensions.AppendGeometry(ctx, new RectangleGeometry(ring, ring.Width * 0.2, ring.Height * 0.2));
                                }
                            }
                        }
                    }
                    geometry = path;
                }
            }
        }
        return geometry;
    }

    /// <summary>
    /// Adds six concentric circles to a GeometryGroup, whose default fill rule is EvenOdd. The
    /// bands between the first and second, third and fourth, and fifth and sixth circles are
    /// filled, and the center is empty, giving three rings. The center uses the same constants as
    /// DrawMaxiCodeBullseye.
    /// </summary>
    private Geometry CreateMaxiCodeBullseyeGeometry()
    {
        double x = UnitConverter.ToInch(0.0346456693);
        double wx = UnitConverter.ToInch(0.0401574803);
        double kx = x / 2 * Math.Sin(Math.PI / 6);
        double all = wx - 2 * kx;
        double rh = 8.5 * wx + 8 * all;
        double rw = 14.5 * x;

        GeometryGroup bullseye = new GeometryGroup();
        double[] radii = new double[] { 0.15236219763755798, 0.12598425149917603, 0.09960629791021347, 0.07322834432125092, 0.04645669460296631, 0.020078741014003754 };
        foreach (double radius in radii)
        {
            double r = UnitConverter.ToInch(radius);
            EllipseGeometry circle = new EllipseGeometry();
            circle.Center = new Point(rw, rh);
            circle.RadiusY = r;
            circle.RadiusX = r;
            bullseye.Children.Add(circle);
        }
        return bullseye;
    }

    /// <summary>
    /// Geometry counterpart of the aligned CreateTextVisual. Justified text of two or more
    /// characters is spread by CreateSpacedTextGeometry; anything else becomes the outline of one
    /// FormattedText at the origin.
    /// </summary>
    Geometry CreateTextGeometry(string text, Alignment alignment, double maxTextWidth, Brush foreBrush, Brush bkBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        if ((alignment == Alignment.AboveJustify
            || alignment == Alignment.BelowJustify)
            && text.Length > 1)
            return CreateSpacedTextGeometry(text, maxTextWidth, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

        FormattedText d = CreateFormattedText(text, foreBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
        d.MaxTextWidth = maxTextWidth;
        d.TextAlignment = ToTextAlignment(alignment);
        return d.BuildGeometry(new Point(0, 0));
    }

    /// <summary>
    /// Geometry counterpart of the single-string CreateTextVisual, with the same cached-string
    /// substitution. The brush reaches FormattedText but is not part of the returned outline.
    /// </summary>
    Geometry CreateTextGeometry(string t, Brush foreBrush, Brush bkBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        Brush fore = foreBrush;
        string s = t;

        if (t == StringTable.GetCachedString(-809522966))
        {
            fore = bkBrush;
            s = StringTable.GetCachedString(-809520413);
        }

        FormattedText ft = CreateFormattedText(s, fore, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

        return ft.BuildGeometry(new Point(0, 0));
    }

    /// <summary>
    /// Uses the same line splitting and spacing arithmetic as CreateSpacedTextVisual, but gives
    /// each character geometry its own TranslateTransform and collects them in a GeometryGroup.
    /// Empty text returns null, so callers must handle a null geometry.
    /// </summary>
    internal Geometry CreateSpacedTextGeometry(string text, double availableWidth, Brush foreBrush, Brush bkBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        //split barcode text into lines
        string[] tokens = text.Split(new string[] { StringTable.GetCachedString(-809532908), System.Environment.NewLine }, StringSplitOptions.None);

        int maxItemsCount = 0;

        //obtain a 2D matrix with all characters
        for (int i = 0; i <= tokens.Length - 1; i++)
        {
            maxItemsCount = Math.Max(maxItemsCount, tokens[i].Length);
        }

        string[,] strMatrix = new string[tokens.Length, maxItemsCount];
        Size[,] sizeMatrix = new Size[tokens.Length, maxItemsCount];
        Geometry[,] dvMatrix = new Geometry[tokens.Length, maxItemsCount];
        double[] justifyFactor = new double[tokens.Length];

        double linewidth = 0;
        double extraSpace = 0;

        //Fill the matrix with the characters, widths and geometries for each character
        for (int tokenIndex = 0; tokenIndex <= tokens.Length - 1; tokenIndex++)
        {
            List<Geometry> dvList = CreateCharGeometries(tokens[tokenIndex], foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

            for (int j = 0; j <= dvList.Count - 1; j++)
            {
                string currChar = tokens[tokenIndex].Substring(j, 1);
                Size charSize = dvList[j].Bounds.Size;
                linewidth += charSize.Width;

                strMatrix[tokenIndex, j] = currChar;
                sizeMatrix[tokenIndex, j] = charSize;
                dvMatrix[tokenIndex, j] = dvList[j];
            }

            // Example as in the visual path: width 100 and four glyphs of 10 give a gap of 20
            // between glyphs; one glyph gets half the spare width on each side.
            extraSpace = availableWidth - linewidth;
            if (tokens[tokenIndex].Length > 1)
                justifyFactor[tokenIndex] = extraSpace / (tokens[tokenIndex].Length - 1);
            else
                justifyFactor[tokenIndex] = extraSpace / 2;

            //reset linewidth
            linewidth = 0;

        }

        double x = 0;
        double y = 0;

        //The following is used to calculate height of characters.
        var h = CreateFormattedText(StringTable.GetCachedString(-809532900), foreBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch).Height;

        TranslateTransform tt = new TranslateTransform();
        GeometryGroup gg = new GeometryGroup();

        //Lastly Set the position for each geometry
        for (int i = 0; i < tokens.Length; i++)
        {
            if (tokens[i].Length == 1)
            {
                //if there's only one character, align at center
                x = x + justifyFactor[i];
            };

            for (int j = 0; j < strMatrix.GetLength(1); j++)
            {
                Geometry thisGeom = dvMatrix[i, j];

                if (thisGeom != null)
                {
                    tt = new TranslateTransform();
                    tt.X = x;
                    tt.Y = y;

                    // Each character geometry is newly built for this call, so setting its
                    // Transform affects only this layout.
                    thisGeom.Transform = tt;

                    gg.Children.Add(thisGeom);
                    x = x + sizeMatrix[i, j].Width + justifyFactor[i];

                }
            }
            //move x back to 0
            x = 0;
            y = y + h;
        }
        return gg;
    }

    /// <summary>
    /// Returns one geometry per character, in order, matching the indexes used by the spacing
    /// layout.
    /// </summary>
    List<Geometry> CreateCharGeometries(string s, Brush foreBrush, Brush bkBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        char c = default(char);

        List<Geometry> dvList = new List<Geometry>();

        for (int i = 0; i <= s.Length - 1; i++)
        {
            c = s[i];
            dvList.Add(CreateTextGeometry(c.ToString(), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch));
        }

        return dvList;
    }

    /// <summary>
    /// Geometry form of CreateIsbt128TextVisual, with the same segment and alignment rules and the
    /// same minimum lengths.
    /// </summary>
    Geometry CreateIsbt128TextGeometry(string text, Alignment alignment, double maxTextWidth, Brush foreBrush, Brush bkBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        if (barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001 || Isbt128Barcode2.requiresCheck[(int)barcode.GetIsbt128DataStructure()])
        {
            GeometryGroup cont = new GeometryGroup();

            Geometry left;
            Geometry middle = null;
            double oneCharScaleY = 1;

            Geometry setA = CreateTextGeometry(StringTable.GetCachedString(-809520413), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

            if (barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
            {
                left = CreateTextGeometry(text.Substring(0, 15), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                String subC = text.Substring(16, 2);

                middle = CreateTextGeometry(subC, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                Rect leftRect = left.Bounds;
                var middleRect = middle.Bounds;

                // Same scale as the visual path: the left part's height over the middle's width.
                oneCharScaleY = leftRect.Height / middleRect.Width;
            }
            else
            {
                left = CreateTextGeometry(text.Substring(0, text.Length - 2), foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
            }

            string subtext = text.Substring(text.Length - 1, 1);

            GeometryGroup right = new GeometryGroup();

            Geometry dispRight = CreateTextGeometry(subtext, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
            var dispRightRect = dispRight.Bounds;
            dispRightRect.Inflate(2, 2);

            // The frame is two rectangles grown by 2 and by 1 around the last character. Under the
            // group's EvenOdd rule, the area inside both is empty and the band between them stays
            // filled, leaving a 1-unit frame. The character inside is covered three times and
            // stays filled.
            RectangleGeometry dispRight2 = new RectangleGeometry(dispRightRect);
            right.Children.Add(dispRight2);

            dispRightRect.Inflate(-(1), -(1));

            RectangleGeometry dispRight3 = new RectangleGeometry(dispRightRect);
            right.Children.Add(dispRight3);

            right.Children.Add(dispRight);

            double offset = 0;

            if (alignment != Alignment.AboveLeft && alignment != Alignment.BelowLeft)
            {
                double totalWidth;
                if (barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                    totalWidth = left.Bounds.Width + setA.Bounds.Width * oneCharScaleY + middle.Bounds.Width * oneCharScaleY + setA.Bounds.Width;
                else
                    totalWidth = left.Bounds.Width + setA.Bounds.Width;

                totalWidth = totalWidth + right.Bounds.Width;

                if (alignment == Alignment.AboveRight || alignment == Alignment.BelowRight)
                    offset = maxTextWidth - totalWidth;
                else if (alignment == Alignment.AboveCenter || alignment == Alignment.AboveJustify || alignment == Alignment.BelowCenter || alignment == Alignment.BelowJustify)
                    offset = (maxTextWidth - totalWidth) / 2;
            }

            left.Transform = new TranslateTransform(offset, 0);
            cont.Children.Add(left);

            TranslateTransform tt = null;

            if (barcode.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
            {
                // The middle's transforms apply in list order: translate, then scale, then rotate
                // about the center measured before this Transform is set.
                TransformGroup tg1 = new TransformGroup();

                tg1.Children.Add(new TranslateTransform(left.Bounds.Width + (setA.Bounds.Width * oneCharScaleY), left.Bounds.Top));
                tg1.Children.Add(new ScaleTransform(oneCharScaleY, oneCharScaleY));
                tg1.Children.Add(new RotateTransform(90, middle.Bounds.Width / 2, middle.Bounds.Height / 2));
                middle.Transform = tg1;

                cont.Children.Add(middle);

                tt = new TranslateTransform(left.Bounds.Width + (setA.Bounds.Width * oneCharScaleY) + (middle.Bounds.Width * oneCharScaleY) + setA.Bounds.Width, 0);
            }
            else
            {
                tt = new TranslateTransform(left.Bounds.Width + setA.Bounds.Width, 0);
            }

            right.Transform = tt;
            cont.Children.Add(right);

            return cont;
        }
        else
        {
            return CreateTextGeometry(text, alignment, maxTextWidth, foreBrush, bkBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
        }
    }

    /// <summary>
    /// Geometry form of CreateGuardLabelVisual: one of the two cached strings as a left-aligned
    /// outline at the origin.
    /// </summary>
    Geometry CreateGuardLabelGeometry(bool hrt, Brush foreBrush, FontUnit ordinalFontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
    {
        string t = hrt == true ? StringTable.GetCachedString(-809532734) : StringTable.GetCachedString(-809532678);

        FormattedText ft = CreateFormattedText(t, foreBrush, ordinalFontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);

        ft.TextAlignment = TextAlignment.Left;

        return ft.BuildGeometry(new Point(0, 0));
    }

    /// <summary>
    /// Geometry form of CreateBearerBarVisual, with the same rectangles. None returns null, and any
    /// unmatched style returns an empty group.
    /// </summary>
    internal Geometry CreateBearerBarGeometry(Size sourceGeometrySize)
    {
        GeometryGroup gg = new GeometryGroup();

        if (barcode.GetBearerBarStyle() == BearerBarStyle.None)
            return null;

        double pxWidth = UnitConverter.ToInchFromUnit(barcode.GetBarcodeUnit(), this.barcode.GetBearerBarWidth());

        Rect topBkBar = new Rect(0, 0, sourceGeometrySize.Width, pxWidth);
        Rect bottomBkBar = new Rect(0, sourceGeometrySize.Height - pxWidth, sourceGeometrySize.Width, pxWidth);
        Rect leftBkBar = new Rect(0, 0, pxWidth, sourceGeometrySize.Height);
        Rect rightBkBar = new Rect(sourceGeometrySize.Width - pxWidth, 0, pxWidth, sourceGeometrySize.Height);

        if (barcode.GetBearerBarStyle() == BearerBarStyle.Frame)
        {
            try
            {
                //Draw frame border
                gg.Children.Add(new RectangleGeometry(topBkBar));
                gg.Children.Add(new RectangleGeometry(bottomBkBar));
                gg.Children.Add(new RectangleGeometry(leftBkBar));
                gg.Children.Add(new RectangleGeometry(rightBkBar));
            }
            catch
            {
                return null;
            }
        }
        else if (barcode.GetBearerBarStyle() == BearerBarStyle.HorizontalRules)
        {
            //Draw horizontal rules only
            gg.Children.Add(new RectangleGeometry(topBkBar));
            gg.Children.Add(new RectangleGeometry(bottomBkBar));
        }

        return gg;
    }

    /// <summary>
    /// Geometry form of CreateHMarkVisual. The three rectangles only touch at their edges, so the
    /// group's EvenOdd rule fills all three.
    /// </summary>
    private Geometry CreateHMarkGeometry(ItfHmark itfHmark, Size sourceGeometrySize)
    {
        if (itfHmark != ItfHmark.None)
        {
            double hmdx = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.031496063f);   //0.8mm
            double hmdy = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.393700790f);   //10mm
            double gdx = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, 0.039370079f);    //1mm
            double bdx = UnitConverter.ToInchFromUnit(BarcodeUnit.Inch, (int)itfHmark / 10f / 25.4f);

            Rect hmlr = new Rect(0, 0, hmdx, hmdy);
            Rect hmgr = new Rect(hmdx, (hmdy - gdx) / 2, bdx, gdx);
            Rect hmrr = new Rect(hmdx + bdx, 0, hmdx, hmdy);

            GeometryGroup hm = new GeometryGroup();
            hm.Children.Add(new RectangleGeometry(hmlr));
            hm.Children.Add(new RectangleGeometry(hmgr));
            hm.Children.Add(new RectangleGeometry(hmrr));

            return hm;
        }
        return null;
    }

    /// <summary>
    /// Geometry form of the cross, where the GeometryGroup's EvenOdd rule does the layering. The
    /// full square and the square-minus-inset frame overlap on the frame, leaving it empty, while
    /// the inset stays filled. Each cross bar overlaps the inset once and comes out empty; the
    /// second has the first cut out so they do not overlap. The result is a filled square with a
    /// cross-shaped hole.
    /// </summary>
    private Geometry CreateSwissCrossGeometry()
    {
        double pxWidth = UnitConverter.ToInch(0.27559056878089905d);  //7 mm

        Rect outWhiteRect = new Rect(0, 0, pxWidth, pxWidth);
        Rect blackRect = new Rect(UnitConverter.ToInch(0.019999999552965164d), UnitConverter.ToInch(0.019999999552965164d), pxWidth - UnitConverter.ToInch(0.03999999910593033), pxWidth - UnitConverter.ToInch(0.03999999910593033));
        Rect innerWhiteRect1 = new Rect(UnitConverter.ToInch(0.11333300173282623d), UnitConverter.ToInch(0.056666698306798935d), UnitConverter.ToInch(0.05000000074505806d), UnitConverter.ToInch(0.15333299338817596d));
        Rect innerWhiteRect2 = new Rect(UnitConverter.ToInch(0.05999999865889549d), UnitConverter.ToInch(0.10999999940395355d), UnitConverter.ToInch(0.15666669607162476d), UnitConverter.ToInch(0.0466667003929615d));

        GeometryGroup gg = new GeometryGroup();

        gg.Children.Add(new RectangleGeometry(outWhiteRect));
        gg.Children.Add(new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(outWhiteRect), new RectangleGeometry(blackRect)));
        gg.Children.Add(new RectangleGeometry(innerWhiteRect1));
        gg.Children.Add(new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(innerWhiteRect2), new RectangleGeometry(innerWhiteRect1)));

        return gg;

    }

    /// <summary>
    /// Diamond through the midpoints of the module's sides. For x 0, y 0 and a 4 by 4 module, the
    /// points are (2,0), (4,2), (2,4) and (0,2). The figure is filled, closed and frozen; callers
    /// only append it, never transform it.
    /// </summary>
    private StreamGeometry CreateDiamondGeometry(double x, double y, double width, double height)
    {
        StreamGeometry diamond = new StreamGeometry();
        diamond.FillRule = FillRule.EvenOdd;
        using (StreamGeometryContext ctx = diamond.Open())
        {
            ctx.BeginFigure(new Point(x + width / 2, y), true, true);
            ctx.LineTo(new Point(x + width, y + height / 2), false, true);
            ctx.LineTo(new Point(x + width / 2, y + height), false, true);
            ctx.LineTo(new Point(x, y + height / 2), false, true);
        }
        diamond.Freeze();
        return diamond;
    }

    /// <summary>
    /// Joins touching modules into longer rectangles. Each module is compared with the runs built
    /// so far and extends the first run it continues; otherwise it starts a new run. Direction 1
    /// joins when left and width match and the module's top equals the run's top plus height.
    /// Direction 2 joins when top and height match and left equals the run's left plus width. Any
    /// other direction merges nothing.
    /// </summary>
    private List<Rect2> MergeModules(List<Rect2> modules, byte direction)
    {
        // Values are converted to DecimalMargins and compared with ==, so only exactly matching
        // edges join. The code treats the third and fourth values as width and height.
        List<DecimalMargins> source = new List<DecimalMargins>();
        foreach (Rect2 module in modules)
        {
            source.Add(DecimalMargins.FromDoubleMargins(module));
        }

        List<DecimalMargins> merged = new List<DecimalMargins>();
        int sourceCount = source.Count;
        for (int i = 0; i < sourceCount; i++)
        {
            DecimalMargins current = source[i];
            bool wasMerged = false;
            int mergedCount = merged.Count;
            for (int j = 0; j < mergedCount; j++)
            {
                DecimalMargins existing = merged[j];
                // Example for direction 1: run (2, 0, 1, 1) and module (2, 1, 1, 1) share left and
                // width, and 0 + 1 = 1, so the run becomes (2, 0, 1, 2). A module can only extend
                // a run's far end, so modules listed bottom-up or out of order stay separate.
                if (direction == 1)
                {
                    //join vertically adjacent modules of the same column
                    if (!(current.GetLeft() == existing.GetLeft()) || !(current.GetRight() == existing.GetRight()) || !(existing.GetTop() + existing.GetBottom() == current.GetTop()))
                        continue;
                    merged[j] = new DecimalMargins(existing.GetLeft(), existing.GetTop(), existing.GetRight(), existing.GetBottom() + current.GetBottom());
                    wasMerged = true;
                    break;
                }
                if (direction == 2 && current.GetTop() == existing.GetTop() && current.GetBottom() == existing.GetBottom() && existing.GetLeft() + existing.GetRight() == current.GetLeft())
                {
                    //join horizontally adjacent modules of the same row
                    merged[j] = new DecimalMargins(existing.GetLeft(), existing.GetTop(), existing.GetRight() + current.GetRight(), existing.GetBottom());
                    wasMerged = true;
                    break;
                }
            }
            if (!wasMerged)
            {
                merged.Add(new DecimalMargins(current.GetLeft(), current.GetTop(), current.GetRight(), current.GetBottom()));
            }
        }

        // Runs are converted back to Rect2 in the order they were started, so callers get fewer,
        // larger items covering the same area.
        List<Rect2> result = new List<Rect2>();
        foreach (DecimalMargins item in merged)
        {
            result.Add(DecimalMargins.ToDoubleMargins(item));
        }
        return result;
    }
}
