/*
 * Sizes a BarcodeBuilder's barcode and paints it onto a SkiaSharp canvas. MeasureBarcode returns
 * the pixel size a drawing needs. DrawBarcode draws the modules, the optional human-readable text,
 * bearer bars, marks, logo and symbology-specific decorations. Both methods make the same choices
 * about which text sits above or below the bars and which paddings apply, so the height
 * MeasureBarcode reserves is the height DrawBarcode fills. Geometry stays in inches and is
 * multiplied by the dpi argument only when drawing, while text is measured at a fixed 96 pixels
 * per inch; DrawBarcode stores its builder in the barcode field before calling the private helpers
 * that read it.
 */
using Neodynamic.SDK.Printing;
using SkiaSharp;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps one piece of state, the builder of the latest DrawBarcode call; every other value lives in
/// locals or parameters, so measuring needs no setup.
/// </summary>
internal sealed class BarcodeRenderer
{
  /// <summary>
  /// Assigned at the top of each DrawBarcode call, even when nothing is then drawn.
  /// CreateMaxiCodeHexagon, DrawEanUpcTextBelow, DrawEanUpcTextAbove, DrawIsbt128Text and
  /// DrawSwissCross read it, so they only work once DrawBarcode has set it. Until then it is null.
  /// </summary>
  private BarcodeBuilder barcode;

  /// <summary>
  /// Converts at 96 pixels per inch in both directions: maxWidth goes in as pixels and the measured
  /// size comes back in inches. Example: maxWidth 2 in becomes 192 px, and a 144 by 24 px result
  /// returns as 1.5 by 0.25 in. A maxWidth of 0 stays 0 and selects the single-line measurement.
  /// </summary>
  internal SKSize MeasureTextInches (
    string text,
    SKTypeface typeface,
    float fontSize,
    bool antialias,
    float maxWidth,
    bool rightToLeft)
  {
    // The wrap width must be in pixels because MeasureTextPixels sizes its paint in pixels.
    SKSize size = this.MeasureTextPixels (text, typeface, fontSize, antialias, maxWidth * 96f, rightToLeft);
    // Divide both axes by the same 96 that was used to scale the font and the wrap width, so the
    // result is in inches.
    size.Width = size.Width / 96f;
    size.Height = size.Height / 96f;
    return size;
  }

  /// <summary>
  /// Works in one of two modes. With a positive maxWidth the text is wrapped by a TextLayout: the
  /// width returned is maxWidth itself and the height is that of all wrapped lines. Otherwise one
  /// line is measured: the width comes from the glyph bounds and the height from the font's ascent
  /// plus descent. In single-line mode the height depends only on the font and size, not on which
  /// characters are present.
  /// </summary>
  internal SKSize MeasureTextPixels (
    string text,
    SKTypeface typeface,
    float fontSize,
    bool antialias,
    float maxWidth,
    bool rightToLeft)
  {
    using (SKPaint paint = new SKPaint ()) {
      // Font size is in points: divided by 72 to get inches, then multiplied by 96 to get pixels.
      // Example: 12 pt gives 0.1667 in, which gives 16 px.
      paint.TextSize = this.PointsToInches (fontSize) * 96f;
      paint.IsAntialias = antialias;
      paint.Color = SKColors.Black;
      paint.Typeface = typeface;
      // A zero or negative maxWidth skips wrapping entirely, so rightToLeft has no effect on the
      // single-line branch.
      if (maxWidth > 0f) {
        using (TextLayout layout = new TextLayout ()) {
          if (rightToLeft) {
            // Right-to-left text is put into visual order and encoded before layout, and the
            // layout is flagged right-to-left, so the measured wrap matches right-to-left drawing.
            text = TextEncoder.Encode (BidiConverter.ToVisualOrder (text));
            layout.SetRightToLeft (true);
          }
          // The layout holds a single run made of the whole string; MeasureWrappedText splits it
          // into lines.
          layout.GetRuns ().Add (new TextLine (text));
          // Line spacing and ascent/descent padding come from the same font metrics DrawText gives
          // its layout, so measured heights match drawn heights.
          layout.SetLineSpacing (paint.FontMetrics.Leading);
          layout.SetAscentPadding (Math.Abs (paint.FontMetrics.Ascent));
          layout.SetDescentPadding (Math.Abs (paint.FontMetrics.Descent));
          int lineCount = 0;
          // Returns the total pixel height of the text wrapped at maxWidth.
          float height = layout.MeasureWrappedText (paint, maxWidth, out lineCount);
          // Width is the wrap width, not the widest line, so wrapped text always reports the full
          // area.
          return new SKSize (maxWidth, height);
        }
      }
      SKRect bounds = new SKRect ();
      // Subpixel positioning is on, as in DrawText, so measured widths follow the same glyph
      // placement as drawing.
      paint.SubpixelText = true;
      paint.MeasureText (text, ref bounds);
      // Width is the glyph bounds width. Height uses ascent and descent instead of the bounds
      // height, so "ace" and "Agy" report the same height.
      return new SKSize (bounds.Width, Math.Abs (paint.FontMetrics.Ascent) + Math.Abs (paint.FontMetrics.Descent));
    }
  }

  /// <summary>
  /// 72 points make an inch, so 18 points give 0.25.
  /// </summary>
  private float PointsToInches (float points)
  {
    return points / 72f;
  }

  /// <summary>
  /// Returns the pixel size of a full drawing at dpi: bars plus twice the bearer frame width and
  /// the left and right module margins across; bars plus top and bottom module margins, text above,
  /// the gaps and text below down. It repeats DrawBarcode's choices step for step, so changes to
  /// the layout rules in one method need the same change in the other. targetSize, when not empty,
  /// replaces the natural bar size.
  /// </summary>
  public BarBounds MeasureBarcode (BarcodeBuilder builder, float dpi, SKSize targetSize)
  {
    // Starts from default(BarBounds) and is returned as is when there is no builder or no bars.
    BarBounds result = default(BarBounds);
    // A null builder or an empty bar list skips all measuring.
    if (builder != null && builder.GetReport ().GetBars ().Count > 0) {
      BarBounds bounds = builder.GetReport ().GetBounds ();
      float heightScale = 1f;
      // When a target size is given, the bar bounds take its width and height, and heightScale
      // records how far the height was stretched. Example: a natural height of 1 in with a target
      // of 0.5 in gives 0.5. That factor later scales the add-on text-bottom calculation.
      if (targetSize != SKSize.Empty) {
        // heightScale only matters for the add-on text case further down; width has no separate
        // factor here.
        heightScale = targetSize.Height / (float) bounds.GetHeight ();
        bounds.SetWidth (targetSize.Width);
        bounds.SetHeight (targetSize.Height);
      }
      // Width in inches is multiplied by dpi to get pixels. Example: bars 1.5 in, frame 0.1 in on
      // each side, margins totalling 0.1 in, at 300 dpi gives (1.5 + 0.2 + 0.1) × 300 = 540 px.
      result.SetWidth (result.GetWidth () + (bounds.GetWidth () + builder.bearerBarFrameWidth * 2d + BarcodeMath.ConvertToInches (builder.GetUnitOfMeasure (), builder.GetModuleMargin ().GetLeft () + builder.GetModuleMargin ().GetRight ())) * dpi);
      // The frame width is not added to height; only the top and bottom module margins are.
      result.SetHeight (result.GetHeight () + (bounds.GetHeight () + BarcodeMath.ConvertToInches (builder.GetUnitOfMeasure (), builder.GetModuleMargin ().GetTop () + builder.GetModuleMargin ().GetBottom ())) * dpi);
      SKSize textArea = SKSize.Empty;
      // The text area is as wide as the bars. With auto size it grows by one frame width, matching
      // the width DrawBarcode passes to DrawText, so text wraps at the same place in both methods.
      textArea.Width = (float) bounds.GetWidth ();
      if (builder.GetAutoSize ()) {
        textArea.Width += (float) builder.bearerBarFrameWidth;
      }
      SKSize dataTextSize = SKSize.Empty;
      SKSize codeTextSize = SKSize.Empty;
      if (builder.GetData () != null && builder.GetData ().Length > 0) {
        // The data text wraps to the text area width and is measured right-to-left when GetHasLogo
        // is true. The result is turned from inches into pixels for this method.
        dataTextSize = this.MeasureTextInches (builder.GetData (), builder.GetTextFont (), builder.GetTextSize (), builder.GetInverted (), textArea.Width, builder.GetHasLogo ());
        dataTextSize.Height *= dpi;
        dataTextSize.Width *= dpi;
      }
      string humanReadable;
      // Whitespace-only extra text counts as none, and the encoded data is shown instead.
      if (builder.GetExtra () != null && builder.GetExtra ().Trim () != string.Empty) {
        humanReadable = builder.GetExtra ();
      }
      else {
        humanReadable = builder.encodedData;
      }
      if (builder.GetShowText () && humanReadable != null && humanReadable.Length > 0) {
        // The human-readable line is measured as a single line. Its width is then forced to the
        // text area, because DrawText later trims this text to fit rather than wrapping it.
        codeTextSize = this.MeasureTextInches (humanReadable, builder.GetFontFace (), builder.GetFontSize (), builder.GetInverted (), 0f, false);
        codeTextSize.Width = textArea.Width;
        codeTextSize.Height *= dpi;
        codeTextSize.Width *= dpi;
      }
      // Finds the height of the one text block drawn above the bars. Alignments are compared by
      // the start of their enum name against resource string 1460779178; the same test picks
      // above-drawn text in DrawBarcode.
      float textHeight = 0f;
      BarcodeTextAlignment alignment;
      // Only data text present: its own alignment decides.
      if (dataTextSize != SKSize.Empty && codeTextSize == SKSize.Empty) {
        alignment = builder.GetTextAlignment ();
        if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
          textHeight += dataTextSize.Height;
        }
      }
      else if (dataTextSize == SKSize.Empty && codeTextSize != SKSize.Empty) {
        // Only human-readable text present: the secondary alignment decides.
        alignment = builder.GetSecondaryTextAlignment ();
        if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
          textHeight += codeTextSize.Height;
        }
      }
      else {
        // Both texts present, or neither: only the secondary alignment is checked. If it matches,
        // the human-readable height counts; otherwise the data text height counts without checking
        // the data text's own alignment. With neither text both heights are zero, so nothing is
        // added.
        alignment = builder.GetSecondaryTextAlignment ();
        if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
          textHeight += codeTextSize.Height;
        }
        else {
          textHeight += dataTextSize.Height;
        }
      }
      // Adds the above-text height, still in pixels.
      result.SetHeight (result.GetHeight () + textHeight);
      // The GetPaddingLeft gap between the text and the bars is added only when some text height
      // was counted above.
      if (textHeight > 0f) {
        result.SetHeight (result.GetHeight () + (float) BarcodeMath.ConvertToInches (builder.GetUnitOfMeasure (), builder.GetPaddingLeft ()) * dpi);
      }
      // If either text's alignment name starts with resource string 1460779198, a GetPaddingRight
      // gap below the bars is reserved. DrawBarcode adds the same gap before drawing that text.
      if ((dataTextSize != SKSize.Empty && builder.GetTextAlignment ().ToString ().StartsWith (ResourceStrings2.GetString (1460779198)))
        || (codeTextSize != SKSize.Empty && builder.GetSecondaryTextAlignment ().ToString ().StartsWith (ResourceStrings2.GetString (1460779198)))) {
        result.SetHeight (result.GetHeight () + (float) BarcodeMath.ConvertToInches (builder.GetUnitOfMeasure (), builder.GetPaddingRight ()) * dpi);
      }
      // Reused for the height of text below the bars.
      textHeight = 0f;
      // The data text height counts below when its alignment matches the second prefix.
      if (dataTextSize != SKSize.Empty) {
        alignment = builder.GetTextAlignment ();
        if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779198))) {
          textHeight = dataTextSize.Height;
        }
      }
      // The human-readable text below may combine with the data text: it takes the larger of the
      // two heights rather than their sum.
      if (codeTextSize != SKSize.Empty) {
        alignment = builder.GetSecondaryTextAlignment ();
        if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779198))) {
          // For an add-on symbology whose text is drawn below, and with no extra text, the digits
          // sit partly inside the bar area. Only the part that sticks out past the quiet zone adds
          // height.
          if (builder.GetTextBelow () && builder.hasAddOn && (builder.GetExtra () == null || builder.GetExtra ().Trim () == string.Empty)) {
            // Text bottom = left margin (scaled by heightScale) plus the height of the sample
            // string 1460767125, in pixels. Example at 100 dpi with heightScale 1: margin 0.1 in
            // and sample height 0.15 in give 25 px. Against a 0.2 in quiet zone (20 px) this adds
            // 5 px.
            double textBottom = (BarcodeMath.ConvertToInches (builder.GetUnitOfMeasure (), builder.GetLeftMargin ()) * heightScale + this.MeasureTextInches (ResourceStrings2.GetString (1460767125), builder.GetFontFace (), builder.GetFontSize (), builder.GetInverted (), 0f, false).Height) * dpi;
            double quietZone = BarcodeMath.ConvertToInches (builder.GetUnitOfMeasure (), builder.GetQuietZone ()) * heightScale * dpi;
            // When the text bottom lies inside the quiet zone nothing is added, because the digits
            // fit in space already counted.
            if (textBottom > quietZone) {
              if (textHeight > 0f) {
                // Data text already sits below: keep the larger height so the two blocks are not
                // stacked.
                textHeight = Math.Max (textHeight, (float) (textBottom - quietZone));
              }
              else {
                textHeight += (float) (textBottom - quietZone);
              }
            }
          }
          else {
            // The human-readable line and the data text share the space below, so the larger
            // height is used.
            textHeight = Math.Max (textHeight, codeTextSize.Height);
          }
        }
      }
      // The final height is bars plus margins plus above text, gap, padding and below text, all in
      // pixels.
      result.SetHeight (result.GetHeight () + textHeight);
    }
    return result;
  }

  /// <summary>
  /// Draws the barcode at location (inches) on canvas at dpi. The order of drawing is: text above,
  /// bars shifted past the frame and the above text, logo, modules, finder patterns, MaxiCode
  /// rings, DIN mark, then text below, bearer bars, ITF marks, logo and Swiss cross. The canvas is
  /// translated twice and these translations are not undone before returning, so the caller's
  /// matrix afterwards includes them. targetSize, when not empty, stretches only the bars.
  /// </summary>
  public void DrawBarcode (BarcodeBuilder builder, SKCanvas canvas, SKPoint location, SKSize targetSize, float dpi)
  {
    // Set before the guard, so helper methods see this builder even when nothing below runs.
    this.barcode = builder;
    // Draws nothing when the builder is null, has no bars, or no canvas was given.
    if (this.barcode != null && this.barcode.GetReport ().GetBars ().Count > 0 && canvas != null) {
      BarBounds bounds = this.barcode.GetReport ().GetBounds ();
      float scaleX = 1f;
      float scaleY = 1f;
      // Separate horizontal and vertical factors let the bars fill any target box. Example: bars 2
      // by 1 in with a 1 by 1 in target give scaleX 0.5 and scaleY 1. The bounds then take the
      // target size, so text width, finder corners, bearer frame and marks follow the target
      // dimensions.
      if (targetSize != SKSize.Empty) {
        scaleX = targetSize.Width / (float) bounds.GetWidth ();
        scaleY = targetSize.Height / (float) bounds.GetHeight ();
        bounds.SetWidth (targetSize.Width);
        bounds.SetHeight (targetSize.Height);
      }
      // Same text-area rule as MeasureBarcode, so the wrapping and trimming widths agree with the
      // measured size.
      SKSize textArea = SKSize.Empty;
      textArea.Width = (float) bounds.GetWidth ();
      if (this.barcode.GetAutoSize ()) {
        textArea.Width += (float) this.barcode.bearerBarFrameWidth;
      }
      SKSize dataTextSize = SKSize.Empty;
      SKSize codeTextSize = SKSize.Empty;
      // This one paint is shared by text, modules, finders, rings, bearer bars and marks. Every
      // step sets the properties it needs because earlier steps leave theirs in place.
      using (SKPaint paint = new SKPaint ()) {
        if (this.barcode.GetData () != null && this.barcode.GetData ().Length > 0) {
          // Unlike MeasureBarcode, sizes here stay in inches; DrawText applies dpi itself.
          dataTextSize = this.MeasureTextInches (this.barcode.GetData (), this.barcode.GetTextFont (), this.barcode.GetTextSize (), this.barcode.GetInverted (), textArea.Width, this.barcode.GetHasLogo ());
        }
        string humanReadable;
        // Same choice as in MeasureBarcode: non-blank extra text, otherwise the encoded data.
        if (this.barcode.GetExtra () != null && this.barcode.GetExtra ().Trim () != string.Empty) {
          humanReadable = this.barcode.GetExtra ();
        }
        else {
          humanReadable = this.barcode.encodedData;
        }
        if (this.barcode.GetShowText () && humanReadable != null && humanReadable.Length > 0) {
          codeTextSize = this.MeasureTextInches (humanReadable, this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
        }
        // Start from the caller's location and move in by the left and top module margins,
        // converted to inches.
        SKPoint origin = location;
        origin.X += (float) BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetModuleMargin ().GetLeft ());
        origin.Y += (float) BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetModuleMargin ().GetTop ());
        // The first translation puts the canvas origin at the margin corner, in whole device
        // pixels. Everything after this is drawn relative to that point.
        canvas.Translate (BarcodeMath.ScaleAndRound (origin.X, dpi), BarcodeMath.ScaleAndRound (origin.Y, dpi));
        // The canvas has not yet moved past the bearer frame. Without auto size the text starts
        // one frame width in; with auto size it starts at zero but gets one frame width of extra
        // room.
        float textOffset = 0f;
        SKPoint textOrigin = SKPoint.Empty;
        if (!this.barcode.GetAutoSize ()) {
          textOrigin.X += (float) this.barcode.bearerBarFrameWidth;
        }
        else {
          textOffset = (float) this.barcode.bearerBarFrameWidth;
        }
        BarcodeTextAlignment alignment;
        // Data text above the bars is drawn first, before the origin moves down past it.
        if (dataTextSize != SKSize.Empty) {
          alignment = this.barcode.GetTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
            this.DrawText (this.barcode.GetData (), canvas, paint, this.barcode.GetTextFont (), this.barcode.GetSymbolColor (), this.barcode.GetTextSize (), this.barcode.GetInverted (), this.barcode.GetTextAlignment (), dpi, textArea, textOrigin, textOffset, false, this.barcode.GetRounded (), this.barcode.GetGrid ());
          }
        }
        // The human-readable line above the bars takes one of three paths: ISBT 128 symbologies,
        // add-on symbologies with text below, or plain text trimmed to the area width.
        if (codeTextSize != SKSize.Empty) {
          alignment = this.barcode.GetSecondaryTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
            // The add-on branch calls DrawEanUpcTextAbove; the trimmed plain text passes
            // GetShowCorners and GetHexagonal as the underline and strikeout flags.
            if (this.barcode.GetSymbology () == BarcodeSymbology.Isbt128 || this.barcode.GetSymbology () == BarcodeSymbology.Isbt128DataMatrix)
              this.DrawIsbt128Text (canvas, paint, textOrigin, textArea, textOffset, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), dpi);
            else if (this.barcode.hasAddOn && this.barcode.GetTextBelow ())
              this.DrawEanUpcTextAbove (canvas, paint, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), scaleX, scaleY, dpi);
            else
              this.DrawText (humanReadable, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, textArea, textOrigin, textOffset, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
          }
        }
        // Computed exactly like the first textHeight in MeasureBarcode, so the bars start where
        // the measurement reserved space.
        float aboveHeight = 0f;
        if (dataTextSize != SKSize.Empty && codeTextSize == SKSize.Empty) {
          alignment = this.barcode.GetTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
            aboveHeight += dataTextSize.Height;
          }
        }
        else if (dataTextSize == SKSize.Empty && codeTextSize != SKSize.Empty) {
          alignment = this.barcode.GetSecondaryTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
            aboveHeight += codeTextSize.Height;
          }
        }
        else {
          alignment = this.barcode.GetSecondaryTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
            aboveHeight += codeTextSize.Height;
          }
          else {
            aboveHeight += dataTextSize.Height;
          }
        }
        // Bars sit one frame width to the right of the margin corner and below the text above.
        float barsOffsetX = (float) this.barcode.bearerBarFrameWidth;
        float barsOffsetY = aboveHeight;
        // The GetPaddingLeft gap applies only when text sits above, matching MeasureBarcode.
        if (aboveHeight > 0f) {
          barsOffsetY += (float) BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetPaddingLeft ());
        }
        // The second translation adds to the first, so the origin is now the top-left corner of
        // the bars.
        canvas.Translate (BarcodeMath.ScaleAndRound (barsOffsetX, dpi), BarcodeMath.ScaleAndRound (barsOffsetY, dpi));
        // Scaling is applied after translation, so it stretches bar geometry only, not the offsets
        // already applied. It is undone before the text below is drawn.
        if (targetSize != SKSize.Empty) {
          canvas.Scale (scaleX, scaleY);
        }
        // The logo, a base64 image from GetSubTitle, is drawn before the modules when positioned
        // at the bottom, so modules paint over it.
        if (!string.IsNullOrEmpty (builder.GetSubTitle ()) && builder.GetLogoPosition () == LogoPosition.Bottom) {
          this.DrawLogo (canvas, builder, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), dpi);
        }
        // Modules are drawn aliased and filled in GetTextColor unless a QR art shape turns
        // antialiasing on below.
        paint.IsAntialias = false;
        paint.IsStroke = false;
        paint.Color = this.barcode.GetTextColor ();
        // Disposed near the end of this method, once all pattern-filled drawing is done.
        SKBitmap patternBitmap = null;
        SKShader patternShader = null;
        // Non-empty GetTitleText is decoded from base64 into a bitmap tiled in both directions as
        // the paint's shader. The shader stays on the shared paint until it is cleared near the
        // end, so text below, bearer bars and ITF marks drawn in between also use it.
        if (!string.IsNullOrEmpty (this.barcode.GetTitleText ())) {
          try {
            patternBitmap = SKBitmap.Decode (Convert.FromBase64String (this.barcode.GetTitleText ()));
            patternShader = SKShader.CreateBitmap (patternBitmap, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat);
            paint.Shader = patternShader;
          }
          catch (Exception ex) {
            throw ex;
          }
        }
        // Zebra art shapes join neighbouring modules into strips, but only for two-dimensional
        // symbologies.
        bool mergeModules = false;
        byte mergeDirection = 1;
        if (this.barcode.GetArtModuleShape () == ArtModuleShape.ZebraHorizontal || this.barcode.GetArtModuleShape () == ArtModuleShape.ZebraVertical) {
          if (BarcodeBuilder.IsTwoDimensional (this.barcode.GetSymbology ())) {
            mergeModules = true;
          }
        }
        // ZebraVertical merges with direction 1 and ZebraHorizontal with direction 2; see
        // MergeRects for what each direction joins.
        if (this.barcode.GetArtModuleShape () == ArtModuleShape.ZebraVertical) {
          mergeDirection = 1;
        }
        if (this.barcode.GetArtModuleShape () == ArtModuleShape.ZebraHorizontal) {
          mergeDirection = 2;
        }
        // The first bar, scaled to pixels, is the reference module size for the QR finder tests
        // and the finder shapes.
        BoundingBox module = (this.barcode.GetReport ().GetBars ().Count <= 0) ? default(BoundingBox) : this.barcode.GetReport ().GetBars () [0];
        module.SetWidth (module.GetWidth () * dpi);
        module.SetHeight (module.GetHeight () * dpi);
        bool drawFinders = false;
        List<BoundingBox> modules = null;
        // Zebra shapes merge in their single direction.
        if (mergeModules) {
          modules = this.MergeRects (this.barcode.GetReport ().GetBars (), mergeDirection);
        }
        else if (BarcodeBuilder.IsTwoDimensional (this.barcode.GetSymbology ()) && this.barcode.GetArtModuleShape () == ArtModuleShape.Rect && this.barcode.GetArtFinderShape () == ArtFinderShape.Rect && this.barcode.GetSymbology () != BarcodeSymbology.MaxiCode && this.barcode.GetSymbology () != BarcodeSymbology.DotCode) {
          // For plain rectangular 2D codes, other than MaxiCode and DotCode which draw each module
          // as its own shape, merging is tried in both orders. The list with fewer rectangles is
          // kept: the same area is covered with fewer draw calls. Example: 30 boxes one way
          // against 25 the other uses the 25.
          List<BoundingBox> horizontalFirst = this.MergeRects (this.MergeRects (this.barcode.GetReport ().GetBars (), 1), 2);
          List<BoundingBox> verticalFirst = this.MergeRects (this.MergeRects (this.barcode.GetReport ().GetBars (), 2), 1);
          modules = ((horizontalFirst.Count < verticalFirst.Count) ? horizontalFirst : verticalFirst);
        }
        else {
          // All other cases draw the bars as the report gives them.
          modules = this.barcode.GetReport ().GetBars ();
        }
        int count = modules.Count;
        SKRect rect = default(SKRect);
        // Each box's position and size are in inches and become pixels by multiplying by dpi.
        for (int i = 0; i < count; i++) {
          BoundingBox current = modules [i];
          rect.Left = (float) current.GetLeft () * dpi;
          rect.Top = (float) current.GetTop () * dpi;
          rect.Right = rect.Left + (float) current.GetWidth () * dpi;
          rect.Bottom = rect.Top + (float) current.GetHeight () * dpi;
          // MaxiCode modules become hexagons. Boxes not flagged visible are skipped, and no other
          // branch runs for them.
          if (this.barcode.GetSymbology () == BarcodeSymbology.MaxiCode) {
            if (current.GetIsVisible ()) {
              canvas.DrawPath (this.CreateMaxiCodeHexagon (rect, dpi), paint);
            }
            continue;
          }
          // QR codes with any non-rectangular module or finder shape are drawn shape by shape,
          // with finder areas set aside for separate drawing.
          if ((this.barcode.GetArtModuleShape () != ArtModuleShape.Rect || this.barcode.GetArtFinderShape () != ArtFinderShape.Rect) && this.barcode.GetSymbology () == BarcodeSymbology.QRCode) {
            // Shaped modules are antialiased according to GetInverted.
            paint.IsAntialias = this.barcode.GetInverted ();
            // A box belongs to a finder when it lies wholly inside an 8-by-8-module square at the
            // top-left, top-right or bottom-left corner. Example with 10 px modules: a box at left
            // 60, width 10 ends at 70 < 80 on the left side.
            bool isFinder = false;
            if (rect.Left + rect.Width < 8d * module.GetWidth () && rect.Top + rect.Height < 8d * module.GetHeight ()) {
              isFinder = true;
            }
            else if (rect.Left > bounds.GetWidth () * dpi - 8d * module.GetWidth () && rect.Top + rect.Height < 8d * module.GetHeight ()) {
              // The top-right test compares the box's left edge against the bar width minus eight
              // modules, in pixels.
              isFinder = true;
            }
            else if (rect.Left + rect.Width < 8d * module.GetWidth () && rect.Top + rect.Height > bounds.GetHeight () * dpi - 8d * module.GetHeight ()) {
              // The bottom-left test compares the box's bottom edge against the bar height minus
              // eight modules.
              isFinder = true;
            }
            // Finder boxes are not drawn one by one; their corners are drawn later as whole
            // shapes.
            if (!isFinder) {
              if (this.barcode.GetArtModuleShape () == ArtModuleShape.Circle) {
                canvas.DrawOval (rect, paint);
              }
              else if (this.barcode.GetArtModuleShape () == ArtModuleShape.Dot) {
                // A dot shrinks by 10% of the box size on each side before the oval is drawn,
                // leaving a gap between dots.
                rect.Inflate (-rect.Width * 0.1f, -rect.Height * 0.1f);
                canvas.DrawOval (rect, paint);
              }
              else if (this.barcode.GetArtModuleShape () == ArtModuleShape.RoundRect) {
                // Corner radius is 20% of each side.
                canvas.DrawRoundRect (rect, new SKSize (rect.Width * 0.2f, rect.Height * 0.2f), paint);
              }
              else if (this.barcode.GetArtModuleShape () == ArtModuleShape.Diamond) {
                // The diamond joins the midpoints of the four sides of the box.
                SKPath path = new SKPath ();
                path.MoveTo (new SKPoint (rect.MidX, rect.Top));
                path.LineTo (new SKPoint (rect.Right, rect.MidY));
                path.LineTo (new SKPoint (rect.MidX, rect.Bottom));
                path.LineTo (new SKPoint (rect.Left, rect.MidY));
                path.Close ();
                canvas.DrawPath (path, paint);
              }
              else if (this.barcode.GetArtModuleShape () == ArtModuleShape.ZebraVertical || this.barcode.GetArtModuleShape () == ArtModuleShape.ZebraHorizontal) {
                // Zebra modules shrink by 5% per side and get a corner radius of half the shorter
                // side, so a merged strip ends in round caps.
                rect.Inflate (-rect.Width * 0.05f, -rect.Height * 0.05f);
                canvas.DrawRoundRect (rect, new SKSize (Math.Min (rect.Width, rect.Height) / 2f, Math.Min (rect.Width, rect.Height) / 2f), paint);
              }
              else {
                // Any other module shape falls back to a plain rectangle.
                canvas.DrawRect (rect, paint);
              }
            }
            else {
              // Set once any finder box is seen, so the finder shapes are drawn after the loop.
              drawFinders = true;
            }
            continue;
          }
          // DotCode draws only visible modules, round or square according to GetDotCodeShape.
          if (this.barcode.GetSymbology () == BarcodeSymbology.DotCode) {
            if (current.GetIsVisible ()) {
              if (this.barcode.GetDotCodeShape () == DotCodeModuleShape.Round) {
                canvas.DrawOval (rect, paint);
              }
              else {
                canvas.DrawRect (rect, paint);
              }
            }
          }
          else {
            // One-dimensional and remaining 2D symbologies draw every box without a visibility
            // check.
            canvas.DrawRect (rect, paint);
          }
        }
        // Draws the three finder patterns in the module shape chosen by GetArtFinderShape: a
        // stroked outer ring and a filled inner square at each corner. Only module width is used,
        // for both axes. A finder shape other than Rect, Circle or RoundRect draws nothing.
        if (drawFinders) {
          paint.IsAntialias = this.barcode.GetInverted ();
          // The stroke setting is saved here and put back after the finders.
          bool isStroke = paint.IsStroke;
          // The outer ring runs from 0.5 to 6.5 modules with a one-module stroke centred on that
          // line, so it covers 0 to 7 modules. Example with 10 px modules: a rect from 5 to 65
          // stroked 10 px wide covers 0 to 70 px.
          SKRect finder = new SKRect ((float) module.GetWidth () / 2f, (float) module.GetWidth () / 2f, (float) module.GetWidth () * 6.5f, (float) module.GetWidth () * 6.5f);
          paint.IsStroke = true;
          paint.StrokeWidth = (float) module.GetWidth ();
          if (this.barcode.GetArtFinderShape () == ArtFinderShape.Rect) {
            canvas.DrawRect (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.Circle) {
            canvas.DrawOval (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.RoundRect) {
            canvas.DrawRoundRect (finder, new SKSize (finder.Width * 0.2f, finder.Height * 0.2f), paint);
          }
          // The top-right ring mirrors the left one from the right edge of the bars.
          finder = new SKRect ((float) bounds.GetWidth () * dpi - (float) module.GetWidth () * 6.5f, (float) module.GetWidth () / 2f, (float) bounds.GetWidth () * dpi - (float) module.GetWidth () / 2f, (float) module.GetWidth () * 6.5f);
          if (this.barcode.GetArtFinderShape () == ArtFinderShape.Rect) {
            canvas.DrawRect (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.Circle) {
            canvas.DrawOval (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.RoundRect) {
            canvas.DrawRoundRect (finder, new SKSize (finder.Width * 0.2f, finder.Height * 0.2f), paint);
          }
          // The bottom-left ring mirrors the top one from the bottom edge of the bars.
          finder = new SKRect ((float) module.GetWidth () / 2f, (float) bounds.GetHeight () * dpi - (float) module.GetWidth () * 6.5f, (float) module.GetWidth () * 6.5f, (float) bounds.GetHeight () * dpi - (float) module.GetWidth () / 2f);
          if (this.barcode.GetArtFinderShape () == ArtFinderShape.Rect) {
            canvas.DrawRect (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.Circle) {
            canvas.DrawOval (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.RoundRect) {
            canvas.DrawRoundRect (finder, new SKSize (finder.Width * 0.2f, finder.Height * 0.2f), paint);
          }
          // Inner squares are filled from 2 to 5 modules, three modules across, inside the white
          // gap left by the ring. Example with 10 px modules: 20 to 50 px.
          finder = new SKRect ((float) module.GetWidth () * 2f, (float) module.GetWidth () * 2f, (float) module.GetWidth () * 5f, (float) module.GetWidth () * 5f);
          paint.IsStroke = false;
          paint.StrokeWidth = 0f;
          if (this.barcode.GetArtFinderShape () == ArtFinderShape.Rect) {
            canvas.DrawRect (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.Circle) {
            canvas.DrawOval (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.RoundRect) {
            canvas.DrawRoundRect (finder, new SKSize (finder.Width * 0.2f, finder.Height * 0.2f), paint);
          }
          // The top-right inner square is measured back from the right edge of the bars.
          finder = new SKRect ((float) bounds.GetWidth () * dpi - (float) module.GetWidth () * 5f, (float) module.GetWidth () * 2f, (float) bounds.GetWidth () * dpi - (float) module.GetWidth () * 2f, (float) module.GetWidth () * 5f);
          if (this.barcode.GetArtFinderShape () == ArtFinderShape.Rect) {
            canvas.DrawRect (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.Circle) {
            canvas.DrawOval (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.RoundRect) {
            canvas.DrawRoundRect (finder, new SKSize (finder.Width * 0.2f, finder.Height * 0.2f), paint);
          }
          // The bottom-left inner square is measured back from the bottom edge of the bars.
          finder = new SKRect ((float) module.GetWidth () * 2f, (float) bounds.GetHeight () * dpi - (float) module.GetWidth () * 5f, (float) module.GetWidth () * 5f, (float) bounds.GetHeight () * dpi - (float) module.GetWidth () * 2f);
          if (this.barcode.GetArtFinderShape () == ArtFinderShape.Rect) {
            canvas.DrawRect (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.Circle) {
            canvas.DrawOval (finder, paint);
          }
          else if (this.barcode.GetArtFinderShape () == ArtFinderShape.RoundRect) {
            canvas.DrawRoundRect (finder, new SKSize (finder.Width * 0.2f, finder.Height * 0.2f), paint);
          }
          paint.IsStroke = isStroke;
        }
        // MaxiCode's three concentric rings sit at the centre of the hexagon grid. Their position
        // depends on the same hexagon sizes as CreateMaxiCodeHexagon, including the flat variants
        // for 200/203 and 300/305 dpi.
        paint.IsAntialias = false;
        if (this.barcode.GetSymbology () == BarcodeSymbology.MaxiCode) {
          float hexWidth = 0.03464567f;
          float rowHeight = 0.040157482f;
          // Vertical offset of a hexagon's slanted edge, from half the hexagon width.
          float hexOffset = hexWidth / 2f * (float) Math.Sin (0.5235987755982988);
          // With GetFlat, two dpi pairs replace the computed sizes with fixed values; any other
          // dpi keeps the defaults.
          if (this.barcode.GetFlat ()) {
            if (dpi == 200f || dpi == 203f) {
              hexWidth = 0.03444882f;
              rowHeight = 0.03937008f;
              hexOffset = 0.00984252f;
            }
            else if (dpi == 300f || dpi == 305f) {
              hexWidth = 0.032795276f;
              rowHeight = 0.03937008f;
              hexOffset = 0.00984252f;
            }
          }
          // Row height minus the two slanted parts leaves the straight side height.
          float sideHeight = rowHeight - 2f * hexOffset;
          // The centre lies 8.5 row heights plus 8 side heights down and 14.5 hexagon widths
          // across.
          float centerY = 8.5f * rowHeight + 8f * sideHeight;
          float centerX = 14.5f * hexWidth;
          // Rings are stroked, not filled, with a stroke width in whole device pixels.
          paint.IsStroke = true;
          paint.StrokeWidth = BarcodeMath.ScaleAndRound (0.026377953588962555, dpi);
          // The inward inflate is half the stroke width (0.013188976794481277 doubled is
          // 0.026377953588962555), so each stroke's outer edge falls on the nominal ring.
          SKSize inflate = new SKSize ((-BarcodeMath.ScaleAndRound (0.013188976794481277, dpi)), (-BarcodeMath.ScaleAndRound (0.013188976794481277, dpi)));
          // Each ring's box is placed so the ring is centred on the centre point, then shrunk by
          // the inflate.
          SKPoint ringOrigin = new SKPoint (BarcodeMath.ScaleAndRound (centerX - 0.1523622f, dpi), BarcodeMath.ScaleAndRound (centerY - 0.1523622f, dpi));
          SKRect ring = new SKRect (ringOrigin.X, ringOrigin.Y, ringOrigin.X + BarcodeMath.ScaleAndRound (0.30472439527511597, dpi), ringOrigin.Y + BarcodeMath.ScaleAndRound (0.30472439527511597, dpi));
          ring.Inflate (inflate);
          canvas.DrawOval (ring, paint);
          // The middle ring uses the same centre with a smaller radius.
          ringOrigin.X = BarcodeMath.ScaleAndRound (centerX - 0.0996063f, dpi);
          ringOrigin.Y = BarcodeMath.ScaleAndRound (centerY - 0.0996063f, dpi);
          ring = new SKRect (ringOrigin.X, ringOrigin.Y, ringOrigin.X + BarcodeMath.ScaleAndRound (0.19921259582042694, dpi), ringOrigin.Y + BarcodeMath.ScaleAndRound (0.19921259582042694, dpi));
          ring.Inflate (inflate);
          canvas.DrawOval (ring, paint);
          // The innermost ring, same centre again.
          ringOrigin.X = BarcodeMath.ScaleAndRound (centerX - 0.046456695f, dpi);
          ringOrigin.Y = BarcodeMath.ScaleAndRound (centerY - 0.046456695f, dpi);
          ring = new SKRect (ringOrigin.X, ringOrigin.Y, ringOrigin.X + BarcodeMath.ScaleAndRound (0.09291338920593262, dpi), ringOrigin.Y + BarcodeMath.ScaleAndRound (0.09291338920593262, dpi));
          ring.Inflate (inflate);
          canvas.DrawOval (ring, paint);
        }
        // DIN SPEC symbologies get a filled corner triangle from CreateDinSpecMark; the field is
        // passed by reference.
        if (this.barcode.GetSymbology () == BarcodeSymbology.DINSpecQRCode || this.barcode.GetSymbology () == BarcodeSymbology.DINSpecDataMatrix) {
          canvas.DrawPath (this.CreateDinSpecMark (ref this.barcode, dpi), paint);
        }
        // Undoing the scale before the text below keeps glyphs from being stretched along with the
        // bars.
        if (targetSize != SKSize.Empty) {
          canvas.Scale (1f / scaleX, 1f / scaleY);
        }
        // Text below starts at the bars' left edge. With auto size it moves back one frame width
        // to match the text area, since the canvas is now past the frame.
        textOrigin.X = 0f;
        if (this.barcode.GetAutoSize ()) {
          textOrigin.X -= (float) this.barcode.bearerBarFrameWidth;
        }
        // Text below starts at the bar height, in the target height when one was given.
        textOrigin.Y = (float) bounds.GetHeight ();
        // The GetPaddingRight gap is added under the same condition MeasureBarcode uses to reserve
        // it.
        if ((dataTextSize != SKSize.Empty && this.barcode.GetTextAlignment ().ToString ().StartsWith (ResourceStrings2.GetString (1460779198)))
          || (codeTextSize != SKSize.Empty && this.barcode.GetSecondaryTextAlignment ().ToString ().StartsWith (ResourceStrings2.GetString (1460779198)))) {
          textOrigin.Y += (float) BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetPaddingRight ());
        }
        // Data text below uses the same parameters as data text above; only the origin differs.
        if (dataTextSize != SKSize.Empty) {
          alignment = this.barcode.GetTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779198))) {
            this.DrawText (this.barcode.GetData (), canvas, paint, this.barcode.GetTextFont (), this.barcode.GetSymbolColor (), this.barcode.GetTextSize (), this.barcode.GetInverted (), this.barcode.GetTextAlignment (), dpi, textArea, textOrigin, textOffset, false, this.barcode.GetRounded (), this.barcode.GetGrid ());
          }
        }
        // The human-readable line below follows the same three paths as above, with
        // DrawEanUpcTextBelow for add-on symbologies with text below.
        if (codeTextSize != SKSize.Empty) {
          alignment = this.barcode.GetSecondaryTextAlignment ();
          if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779198))) {
            if (this.barcode.GetSymbology () == BarcodeSymbology.Isbt128 || this.barcode.GetSymbology () == BarcodeSymbology.Isbt128DataMatrix)
              this.DrawIsbt128Text (canvas, paint, textOrigin, textArea, textOffset, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), dpi);
            else if (this.barcode.hasAddOn && this.barcode.GetTextBelow ())
              this.DrawEanUpcTextBelow (canvas, paint, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), scaleX, scaleY, dpi);
            else
              this.DrawText (humanReadable, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, textArea, textOrigin, textOffset, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
          }
        }
        // Bearer bars have a stroke thickness from GetBearerBarThickness. The frame rectangle is
        // inset by half the stroke, so the stroke's outer edge lines up with the frame extent. On
        // the left it reaches back one frame width past the bars.
        if (this.barcode.hasBearerBars) {
          double thickness = BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetBearerBarThickness ());
          paint.IsAntialias = false;
          paint.IsStroke = true;
          paint.StrokeWidth = BarcodeMath.ScaleAndRound (thickness, dpi);
          // Half the stroke is used to inset the frame and to extend the horizontal rules.
          float halfStroke = paint.StrokeWidth / 2f;
          // The bottom edge sits one thickness above the bar height, plus half a stroke. The
          // stroke therefore ends at the bar height.
          SKRect frame = new SKRect (halfStroke - BarcodeMath.ScaleAndRound ((float) this.barcode.bearerBarFrameWidth, dpi), halfStroke, BarcodeMath.ScaleAndRound ((float) (bounds.GetWidth () + this.barcode.bearerBarFrameWidth), dpi) - halfStroke, BarcodeMath.ScaleAndRound ((float) (bounds.GetHeight () - thickness), dpi) + halfStroke);
          // The Frame style draws all four sides; HorizontalRules draws only top and bottom.
          if (this.barcode.GetBearerBarStyle () == BearerBarStyle.Frame) {
            canvas.DrawRect (frame, paint);
          }
          else if (this.barcode.GetBearerBarStyle () == BearerBarStyle.HorizontalRules) {
            // The rules are lengthened by half a stroke at each end to reach the frame's outer
            // corners.
            canvas.DrawLine (frame.Left - halfStroke, frame.Top, frame.Right + halfStroke, frame.Top, paint);
            canvas.DrawLine (frame.Left - halfStroke, frame.Bottom, frame.Right + halfStroke, frame.Bottom, paint);
          }
        }
        // ITF-14 marks, shown when either mark setting is not None, are each three filled bars
        // centred on the bar height: tall, short with the gap's length, tall. GetTopMark places
        // its group near the left edge and GetBottomMark near the right edge.
        if (this.barcode.GetSymbology () == BarcodeSymbology.Itf14) {
          if (this.barcode.GetTopMark () != ItfHmark.None || this.barcode.GetBottomMark () != ItfHmark.None) {
            // Mark margin, bar width, tall height and short height are fixed inch values. With
            // GetCompositeBar each one is snapped to the device grid with SnapToGrid.
            float markMargin = 0.11811024f;
            if (this.barcode.GetCompositeBar ()) {
              markMargin = (float) BarcodeMath.SnapToGrid (markMargin, this.barcode.GetUnitOfMeasure (), dpi);
            }
            float markBarWidth = 0.031496063f;
            if (this.barcode.GetCompositeBar ()) {
              markBarWidth = (float) BarcodeMath.SnapToGrid (markBarWidth, this.barcode.GetUnitOfMeasure (), dpi);
            }
            float markTallHeight = 0.39370078f;
            if (this.barcode.GetCompositeBar ()) {
              markTallHeight = (float) BarcodeMath.SnapToGrid (markTallHeight, this.barcode.GetUnitOfMeasure (), dpi);
            }
            float markShortHeight = 0.03937008f;
            if (this.barcode.GetCompositeBar ()) {
              markShortHeight = (float) BarcodeMath.SnapToGrid (markShortHeight, this.barcode.GetUnitOfMeasure (), dpi);
            }
            if (this.barcode.GetTopMark () != ItfHmark.None) {
              // The enum's integer value is divided by 10 and then by 25.4 to give the gap in
              // inches. Example: a value of 50 gives 0.197 in.
              float markGap = (int) this.barcode.GetTopMark () / 10f / 25.4f;
              if (this.barcode.GetCompositeBar ()) {
                markGap = (float) BarcodeMath.SnapToGrid (markGap, this.barcode.GetUnitOfMeasure (), dpi);
              }
              // Marks are filled and aliased regardless of the bearer bar settings just used.
              paint.IsStroke = false;
              paint.IsAntialias = false;
              // The first tall bar starts one margin in from the frame's left edge and is centred
              // vertically: top = (height − tall) / 2.
              SKRect mark = new SKRect (BarcodeMath.ScaleAndRound (markMargin - (float) this.barcode.bearerBarFrameWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d, dpi), BarcodeMath.ScaleAndRound (markMargin - (float) this.barcode.bearerBarFrameWidth + markBarWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d + markTallHeight, dpi));
              canvas.DrawRect (mark, paint);
              // The short bar fills the gap after the first tall bar.
              mark = new SKRect (BarcodeMath.ScaleAndRound (markMargin + markBarWidth - (float) this.barcode.bearerBarFrameWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markShortHeight) / 2d, dpi), BarcodeMath.ScaleAndRound (markMargin + markBarWidth - (float) this.barcode.bearerBarFrameWidth + markGap, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markShortHeight) / 2d + markShortHeight, dpi));
              canvas.DrawRect (mark, paint);
              // The second tall bar follows the gap.
              mark = new SKRect (BarcodeMath.ScaleAndRound (markMargin + markBarWidth + markGap - (float) this.barcode.bearerBarFrameWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d, dpi), BarcodeMath.ScaleAndRound (markMargin + markBarWidth + markGap - (float) this.barcode.bearerBarFrameWidth + markBarWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d + markTallHeight, dpi));
              canvas.DrawRect (mark, paint);
            }
            // The right-hand group is built from the right edge inward, so it mirrors the left
            // group's spacing.
            if (this.barcode.GetBottomMark () != ItfHmark.None) {
              // Same conversion as for the left-hand mark.
              float markGap = (int) this.barcode.GetBottomMark () / 10f / 25.4f;
              if (this.barcode.GetCompositeBar ()) {
                markGap = (float) BarcodeMath.SnapToGrid (markGap, this.barcode.GetUnitOfMeasure (), dpi);
              }
              paint.IsStroke = false;
              paint.IsAntialias = false;
              // The leftmost bar starts at right edge minus margin, two bar widths and the gap.
              SKRect mark = new SKRect (BarcodeMath.ScaleAndRound (bounds.GetWidth () + (float) this.barcode.bearerBarFrameWidth - markMargin - markBarWidth * 2f - markGap, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d, dpi), BarcodeMath.ScaleAndRound (bounds.GetWidth () + (float) this.barcode.bearerBarFrameWidth - markMargin - markBarWidth * 2f - markGap + markBarWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d + markTallHeight, dpi));
              canvas.DrawRect (mark, paint);
              // The short bar fills the gap between the two tall bars.
              mark = new SKRect (BarcodeMath.ScaleAndRound (bounds.GetWidth () + (float) this.barcode.bearerBarFrameWidth - markMargin - markBarWidth - markGap, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markShortHeight) / 2d, dpi), BarcodeMath.ScaleAndRound (bounds.GetWidth () + (float) this.barcode.bearerBarFrameWidth - markMargin - markBarWidth - markGap + markGap, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markShortHeight) / 2d + markShortHeight, dpi));
              canvas.DrawRect (mark, paint);
              // The last tall bar ends one margin in from the right edge.
              mark = new SKRect (BarcodeMath.ScaleAndRound (bounds.GetWidth () + (float) this.barcode.bearerBarFrameWidth - markMargin - markBarWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d, dpi), BarcodeMath.ScaleAndRound (bounds.GetWidth () + (float) this.barcode.bearerBarFrameWidth - markMargin - markBarWidth + markBarWidth, dpi), BarcodeMath.ScaleAndRound ((bounds.GetHeight () - markTallHeight) / 2d + markTallHeight, dpi));
              canvas.DrawRect (mark, paint);
            }
          }
        }
        // The pattern shader is detached before its shader and bitmap are disposed, so the paint
        // holds no disposed objects.
        if (!string.IsNullOrEmpty (this.barcode.GetTitleText ())) {
          paint.Shader = null;
          if (patternShader != null) {
            patternShader.Dispose ();
          }
          if (patternBitmap != null) {
            patternBitmap.Dispose ();
          }
        }
        // The paint goes back to fill before the top logo and the Swiss cross.
        paint.IsStroke = false;
        // A top-positioned logo is drawn after the modules so it covers them.
        if (!string.IsNullOrEmpty (builder.GetSubTitle ()) && builder.GetLogoPosition () == LogoPosition.Top) {
          this.DrawLogo (canvas, builder, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), dpi);
        }
        // The Swiss cross is centred on the bars (the target size when one was given) and drawn
        // last, over everything.
        if (this.barcode.GetSymbology () == BarcodeSymbology.SwissQRCode) {
          this.DrawSwissCross (canvas, new SKSize ((float) bounds.GetWidth (), (float) bounds.GetHeight ()), dpi);
        }
      }
    }
  }

  /// <summary>
  /// Builds one MaxiCode hexagon path in pixels from the box's top-left corner. For flat printing
  /// at 300/305 or 200/203 dpi it returns fixed eight-point outlines in whole-pixel offsets. Other
  /// flat dpi values use alternate inch sizes with small insets, and non-flat drawing uses the
  /// default sizes with no inset. Reads GetFlat from the barcode field.
  /// </summary>
  private SKPath CreateMaxiCodeHexagon (SKRect rect, float dpi)
  {
    // Default inch sizes, the same values DrawBarcode uses to find the ring centre.
    float hexWidth = 0.03464567f;
    float rowHeight = 0.040157482f;
    float hexLeft = 0f;
    float hexTop = 0f;
    // Only flat mode rounds the corner and uses the dpi-specific shapes.
    if (this.barcode.GetFlat ()) {
      // The corner is rounded to a whole pixel, halves away from zero (12.5 becomes 13), so the
      // fixed offsets land on the pixel grid.
      float left = (float) Math.Round ((double) rect.Left, 0, MidpointRounding.AwayFromZero);
      float top = (float) Math.Round ((double) rect.Top, 0, MidpointRounding.AwayFromZero);
      // At 300/305 dpi the outline spans 1 to 10 px across and 1 to 11 px down from the rounded
      // corner.
      if (dpi == 300f || dpi == 305f) {
        SKPath path300 = new SKPath ();
        path300.MoveTo (left + 5f, top + 1f);
        path300.LineTo (left + 6f, top + 1f);
        path300.LineTo (left + 10f, top + 4f);
        path300.LineTo (left + 10f, top + 8f);
        path300.LineTo (left + 7f, top + 11f);
        path300.LineTo (left + 4f, top + 11f);
        path300.LineTo (left + 1f, top + 8f);
        path300.LineTo (left + 1f, top + 5f);
        path300.Close ();
        return path300;
      }
      // At 200/203 dpi the outline spans 1 to 7 px across and 1 to 8 px down.
      if (dpi == 200f || dpi == 203f) {
        SKPath path200 = new SKPath ();
        path200.MoveTo (left + 3f, top + 1f);
        path200.LineTo (left + 4f, top + 1f);
        path200.LineTo (left + 7f, top + 4f);
        path200.LineTo (left + 7f, top + 5f);
        path200.LineTo (left + 4f, top + 8f);
        path200.LineTo (left + 3f, top + 8f);
        path200.LineTo (left + 1f, top + 6f);
        path200.LineTo (left + 1f, top + 3f);
        path200.Close ();
        return path200;
      }
      // Below 200 dpi, and at any other dpi, flat hexagons use reduced sizes with a small offset
      // inside the box.
      if (dpi < 200f) {
        hexWidth = 0.029527562f;
        rowHeight = 0.034448817f;
        hexLeft = 0.0049212603f;
        hexTop = 0.00492126f;
      }
      else {
        hexWidth = 0.029515749f;
        rowHeight = 0.0328084f;
        hexLeft = 0.0032795276f;
        hexTop = 0.0032808399f;
      }
    }
    // Same slant and side-height calculation as in DrawBarcode.
    float hexOffset = hexWidth / 2f * (float) Math.Sin (0.5235987755982988);
    float sideHeight = rowHeight - 2f * hexOffset;
    // Vertices go clockwise from the top middle: upper right, lower right, bottom middle, lower
    // left, upper left.
    SKPath path = new SKPath ();
    // Offsets are in inches scaled to pixels and added to the box corner, which is already in
    // pixels.
    path.MoveTo (rect.Left + BarcodeMath.ScaleAndRound (hexLeft + hexWidth / 2f, dpi), rect.Top + BarcodeMath.ScaleAndRound (hexTop, dpi));
    path.LineTo (rect.Left + BarcodeMath.ScaleAndRound (hexLeft + hexWidth, dpi), rect.Top + BarcodeMath.ScaleAndRound (hexTop + hexOffset, dpi));
    path.LineTo (rect.Left + BarcodeMath.ScaleAndRound (hexLeft + hexWidth, dpi), rect.Top + BarcodeMath.ScaleAndRound (hexTop + sideHeight + hexOffset, dpi));
    path.LineTo (rect.Left + BarcodeMath.ScaleAndRound (hexLeft + hexWidth / 2f, dpi), rect.Top + BarcodeMath.ScaleAndRound (hexTop + sideHeight + 2f * hexOffset, dpi));
    path.LineTo (rect.Left + BarcodeMath.ScaleAndRound (hexLeft, dpi), rect.Top + BarcodeMath.ScaleAndRound (hexTop + sideHeight + hexOffset, dpi));
    path.LineTo (rect.Left + BarcodeMath.ScaleAndRound (hexLeft, dpi), rect.Top + BarcodeMath.ScaleAndRound (hexTop + hexOffset, dpi));
    path.Close ();
    return path;
  }

  /// <summary>
  /// Drops characters from the end until the glyph bounds width is at most maxWidth, re-measuring
  /// after each drop by recursion. A single character that still does not fit gives an empty
  /// string. textSize and maxWidth are in pixels. Example: "ABCDEF" at 10 px per glyph with
  /// maxWidth 45 returns "ABCD".
  /// </summary>
  private string FitText (string text, bool antialias, SKTypeface typeface, float textSize, float maxWidth)
  {
    string result;
    using (SKPaint skPaint = new SKPaint ()) {
      skPaint.SubpixelText = true;
      skPaint.IsAntialias = antialias;
      skPaint.Color = SKColors.Black;
      skPaint.Typeface = typeface;
      skPaint.TextSize = textSize;
      SKRect skRect = default(SKRect);
      // The glyph bounds, not the advance, decide whether the text fits.
      skPaint.MeasureText (text, ref skRect);
      if (skRect.Width <= maxWidth) {
        return text;
      }
      if (text.Length == 1) {
        return string.Empty;
      }
      // Recursion depth equals the number of characters removed.
      result = this.FitText (text.Substring (0, text.Length - 1), antialias, typeface, textSize, maxWidth);
    }
    return result;
  }

  /// <summary>
  /// Draws one block of text on the shared paint, which it sets up itself. origin, area and
  /// extraWidth are in inches and fontSize in points. With fitToWidth the text is cut to area width
  /// plus extraWidth, and a cut is marked with resource string 1460769947. Alignment names
  /// containing 1460779138 go to DrawJustifiedText; the rest go through a TextLayout. Any exception
  /// is caught and ignored, so a failed draw leaves nothing on the canvas. The paint's color,
  /// typeface, size and antialias setting stay changed afterwards.
  /// </summary>
  private void DrawText (string text, SKCanvas canvas, SKPaint paint, SKTypeface typeface, SKColor color, float fontSize, bool antialias, BarcodeTextAlignment alignment, float dpi, SKSize area, SKPoint origin, float extraWidth, bool fitToWidth, bool underline, bool strikeout)
  {
    try {
      paint.SubpixelText = true;
      paint.IsAntialias = antialias;
      paint.Color = color;
      paint.Typeface = typeface;
      // Points are turned into inches and then into device pixels at dpi.
      paint.TextSize = BarcodeMath.ScaleAndRound (fontSize / 72f, dpi);
      string shown = text;
      if (fitToWidth) {
        // The fit test uses the same pixel size as the paint and the full width including
        // extraWidth.
        shown = this.FitText (text, antialias, typeface, BarcodeMath.ScaleAndRound (fontSize / 72f, dpi), BarcodeMath.ScaleAndRound (area.Width + extraWidth, dpi));
      }
      // Text trimmed down to nothing is not drawn.
      if (shown.Length > 0) {
        // When characters were removed, the last remaining character is replaced by the marker
        // string. Example: "ABCDEF" trimmed to "ABCD" is drawn as "ABC" followed by the marker.
        // The marker's own width is not re-checked against the area.
        if (shown != text) {
          // A single remaining character is replaced by the marker alone.
          if (shown.Length == 1) {
            shown = ResourceStrings2.GetString (1460769947);
          }
          else {
            shown = shown.Substring (0, shown.Length - 1) + ResourceStrings2.GetString (1460769947);
          }
        }
        // Justified text spreads characters across the area width in pixels.
        if (alignment.ToString ().Contains (ResourceStrings2.GetString (1460779138))) {
          this.DrawJustifiedText (canvas, paint, shown, new SKPoint (BarcodeMath.ScaleAndRound (origin.X, dpi), BarcodeMath.ScaleAndRound (origin.Y, dpi)), new SKSize (BarcodeMath.ScaleAndRound (area.Width + extraWidth, dpi), BarcodeMath.ScaleAndRound (area.Height, dpi)), underline, strikeout);
        }
        else {
          using (TextLayout layout = new TextLayout ()) {
            // The run takes bold and italic from the typeface style plus the underline and
            // strikeout flags.
            layout.GetRuns ().Add (new TextLine (shown, FontRegistry.IsBoldStyle (typeface.FontStyle), FontRegistry.IsItalicStyle (typeface.FontStyle), underline, strikeout, string.Empty, string.Empty, string.Empty, default(float?)));
            layout.SetLineSpacing (paint.FontMetrics.Leading);
            layout.SetAscentPadding (Math.Abs (paint.FontMetrics.Ascent));
            layout.SetDescentPadding (Math.Abs (paint.FontMetrics.Descent));
            // Alignment is chosen by a substring of the enum name: 1460779156 sets 0, 1460779163
            // sets 2, 1460779119 sets 1. A name with none of them keeps the layout's default.
            if (alignment.ToString ().Contains (ResourceStrings2.GetString (1460779156))) {
              layout.SetAlignment (0);
            }
            else if (alignment.ToString ().Contains (ResourceStrings2.GetString (1460779163))) {
              layout.SetAlignment (2);
            }
            else if (alignment.ToString ().Contains (ResourceStrings2.GetString (1460779119))) {
              layout.SetAlignment (1);
            }
            // The ascent is read with antialiasing on, even when drawing aliased, so the baseline
            // sits at the same height either way. The original antialias setting is then put back.
            float fontAscent = Math.Abs (paint.FontMetrics.Ascent);
            if (!paint.IsAntialias) {
              paint.IsAntialias = true;
              fontAscent = Math.Abs (paint.FontMetrics.Ascent);
              paint.IsAntialias = false;
            }
            // Save and Restore keep this translation from adding to the caller's transform.
            canvas.Save ();
            canvas.Translate (BarcodeMath.ScaleAndRound (origin.X, dpi), BarcodeMath.ScaleAndRound (origin.Y, dpi));
            // Lines are laid out from the area's left edge with the first baseline one ascent
            // down, wrapping at area width plus extraWidth.
            layout.LayoutLines (canvas, paint, 0f, fontAscent, BarcodeMath.ScaleAndRound (area.Width + extraWidth, dpi));
            canvas.Restore ();
          }
        }
      }
    }
    catch { }
  }

  /// <summary>
  /// Draws EAN/UPC digits below the bars in groups placed by the bar report's guard and centre
  /// positions. GetTopMargin serves as a horizontal inset inside each group. Composite symbologies
  /// move the text down to the bar-area bottom. Add-on digits and their marker go beside the main
  /// bars. Needs the barcode field set and encodedData long enough for each Substring; any
  /// exception ends drawing quietly.
  /// </summary>
  private void DrawEanUpcTextBelow (SKCanvas canvas, SKPaint paint, SKSize size, float scaleX, float scaleY, float dpi)
  {
    try {
      // The marker's height is needed only when supplement text is shown, for sizing its box.
      SKSize colonSize = SKSize.Empty;
      if (this.barcode.GetShowSupplementText ()) {
        colonSize = this.MeasureTextInches (ResourceStrings2.GetString (1460779120), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
      }
      // Text top in the builder's unit, by default the left margin value.
      double textTop = this.barcode.GetLeftMargin ();
      // For composite symbologies the text top starts at the full report height, converted from
      // inches into the builder's unit at 96 dpi.
      if (this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCB || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCB || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCB || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCB) {
        BarBounds bounds = this.barcode.GetReport ().GetBounds ();
        textTop = UnitConversion.ConvertUnits (UnitType.Inch, bounds.GetHeight (), this.barcode.GetUnitOfMeasure (), 96d);
        // With text below, the part of the quiet zone that exceeds the left margin is subtracted,
        // moving the digits up into the bars.
        if (this.barcode.GetTextBelow ()) {
          if (this.barcode.GetQuietZone () - this.barcode.GetLeftMargin () > 0d) {
            textTop = textTop - (this.barcode.GetQuietZone () - this.barcode.GetLeftMargin ());
          }
        }
      }
      // Vertical origin in inches: text top scaled by scaleY plus the GetPaddingRight gap.
      SKPoint origin = new SKPoint (0f, (float) (BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), textTop) * scaleY + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetPaddingRight ())));
      // Group height is the height of sample string 1460767125 in this font.
      SKSize digitSize = this.MeasureTextInches (ResourceStrings2.GetString (1460767125), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
      SKSize area = new SKSize (0f, digitSize.Height);
      // The EAN-8 family shows two groups of four digits: characters 0–3 and 4–7.
      if (this.barcode.GetSymbology () == BarcodeSymbology.Ean8 || this.barcode.GetSymbology () == BarcodeSymbology.Jan8 || this.barcode.GetSymbology () == BarcodeSymbology.EanVelocity || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCB) {
        // The left group starts one inset after the guard start and spans to the guard end minus
        // two insets, scaled by scaleX.
        origin.X = (float) (this.barcode.GetReport ().GetGuardStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        area.Width = (float) (this.barcode.GetReport ().GetGuardEndX () - this.barcode.GetReport ().GetGuardStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 2d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (0, 4), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetCenterStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        // The right group spans the centre section minus three insets.
        area.Width = (float) (this.barcode.GetReport ().GetCenterEndX () - this.barcode.GetReport ().GetCenterStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 3d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (4, 4), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        // The leading marker string 1460779128 sits in a frame-width box left of the bars. The
        // trailing marker 1460779120 is drawn only when there is no supplement.
        if (this.barcode.GetShowSupplementText ()) {
          origin.X = -(float) this.barcode.bearerBarFrameWidth;
          area.Width = (float) this.barcode.bearerBarFrameWidth;
          // Its origin is minus one frame width, so the box ends at the bars' left edge.
          this.DrawText (ResourceStrings2.GetString (1460779128), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowLeft, dpi, area, origin, 0f, true, false, false);
          if (this.barcode.GetSupplement () == Supplement.None) {
            // The trailing marker starts at the report's text baseline minus one inset.
            origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
            area.Width = (float) this.barcode.bearerBarFrameWidth;
            this.DrawText (ResourceStrings2.GetString (1460779120), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowRight, dpi, area, origin, 0f, true, false, false);
          }
        }
      }
      else if (this.barcode.GetSymbology () == BarcodeSymbology.Ean13 || this.barcode.GetSymbology () == BarcodeSymbology.Jan13 || this.barcode.GetSymbology () == BarcodeSymbology.Ean99 || this.barcode.GetSymbology () == BarcodeSymbology.Isbn || this.barcode.GetSymbology () == BarcodeSymbology.Ismn || this.barcode.GetSymbology () == BarcodeSymbology.Issn || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCB) {
        // The EAN-13 family puts digit 0 in a frame-width box left of the bars, then digits 1–6
        // and 7–12 in the guard and centre groups.
        origin.X = (float) (-this.barcode.bearerBarFrameWidth - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()));
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        this.DrawText (this.barcode.encodedData.Substring (0, 1), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetGuardStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        area.Width = (float) (this.barcode.GetReport ().GetGuardEndX () - this.barcode.GetReport ().GetGuardStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 2d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (1, 6), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetCenterStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        area.Width = (float) (this.barcode.GetReport ().GetCenterEndX () - this.barcode.GetReport ().GetCenterStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 3d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (7, 6), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        // The trailing marker is drawn only when supplement text is shown and there is no
        // supplement.
        if (this.barcode.GetShowSupplementText () && this.barcode.GetSupplement () == Supplement.None && this.barcode.GetSupplement () == Supplement.None) {
          origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
          area.Width = (float) this.barcode.bearerBarFrameWidth;
          this.DrawText (ResourceStrings2.GetString (1460779120), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowRight, dpi, area, origin, 0f, true, false, false);
        }
      }
      else if (this.barcode.GetSymbology () == BarcodeSymbology.UpcA || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCB) {
        // UPC-A draws 1 + 5 + 5 + 1 digits: the first at the left outside the bars, the last at
        // the right at the text baseline.
        origin.X = -(float) this.barcode.bearerBarFrameWidth;
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        this.DrawText (this.barcode.encodedData.Substring (0, 1), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowLeft, dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetGuardStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        area.Width = (float) (this.barcode.GetReport ().GetGuardEndX () - this.barcode.GetReport ().GetGuardStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 2d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (1, 5), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetCenterStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        // The centre group of UPC-A is four insets narrower than the centre section.
        area.Width = (float) (this.barcode.GetReport ().GetCenterEndX () - this.barcode.GetReport ().GetCenterStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 4d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (6, 5), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        // The twelfth character (index 11) is drawn right-aligned after the bars.
        this.DrawText (this.barcode.encodedData.Substring (11, 1), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowRight, dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
      }
      else if (this.barcode.GetSymbology () == BarcodeSymbology.UpcE || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCB) {
        // UPC-E draws 1 + 6 + 1 digits, with one group running from the guard start to the centre
        // end.
        origin.X = -(float) this.barcode.bearerBarFrameWidth;
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        this.DrawText (this.barcode.encodedData.Substring (0, 1), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowLeft, dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetGuardStartX () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        // The single UPC-E group spans from the guard start to the centre end.
        area.Width = (float) (this.barcode.GetReport ().GetCenterEndX () - this.barcode.GetReport ().GetGuardStartX () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ()) * 2d) * scaleX;
        this.DrawText (this.barcode.encodedData.Substring (1, 6), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetTopMargin ())) * scaleX;
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        this.DrawText (this.barcode.encodedData.Substring (7, 1), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowRight, dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
      }
      // Composite symbologies move supplement text down by the report height minus the larger of
      // the left margin and, with text below, the quiet zone; the others use 0.
      double compositeOffset = 0d;
      if (this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCB || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCB || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCB || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCB) {
        BarBounds compositeBounds = this.barcode.GetReport ().GetBounds ();
        compositeOffset = compositeBounds.GetHeight () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), Math.Max (this.barcode.GetTextBelow () ? this.barcode.GetQuietZone () : 0d, this.barcode.GetLeftMargin ()));
      }
      // The supplement marker sits just right of the bars. Its top is the supplement gap minus
      // GetPaddingLeft plus the composite offset, lifted by the font ascent.
      if (this.barcode.GetShowSupplementText () && this.barcode.GetSupplement () != Supplement.None) {
        origin.X = size.Width;
        float supplementTop = (float) (BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetSupplementGap () - this.barcode.GetPaddingLeft ()) + compositeOffset);
        // Ascent is in pixels, so dividing by dpi makes it inches. The paint's font is the one
        // left by the last DrawText call.
        origin.Y = supplementTop - Math.Abs (paint.FontMetrics.Ascent) / dpi;
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        area.Height = colonSize.Height;
        this.DrawText (ResourceStrings2.GetString (1460779120), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.AboveRight, dpi, area, origin, 0f, true, false, false);
      }
      // The supplement text from GetPrefix starts one supplement pitch after the text baseline and
      // runs to the right edge of the size passed in.
      if (this.barcode.GetSupplement () != Supplement.None) {
        SKSize supplementSize = this.MeasureTextInches (this.barcode.GetPrefix (), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
        // Horizontal position is scaled by scaleX like the main groups; the vertical top is not
        // scaled.
        origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetSupplementPitch ())) * scaleX;
        float supplementTop = (float) (BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetSupplementGap () - this.barcode.GetPaddingLeft ()) + compositeOffset);
        origin.Y = supplementTop - Math.Abs (paint.FontMetrics.Ascent) / dpi;
        // Area width is whatever remains to the right edge, so the text is trimmed if it runs past
        // it.
        area.Width = size.Width - origin.X;
        area.Height = supplementSize.Height;
        this.DrawText (this.barcode.GetPrefix (), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
      }
    }
    catch { }
  }

  /// <summary>
  /// Draws EAN/UPC text above the bars. This runs before the second translation, so the origin is
  /// still the margin corner and positions add one frame width where the bars would be. The whole
  /// encodedData is one run as wide as the text baseline, followed by markers and supplement text
  /// as in the below variant.
  /// </summary>
  private void DrawEanUpcTextAbove (SKCanvas canvas, SKPaint paint, SKSize size, float scaleX, float scaleY, float dpi)
  {
    try {
      SKSize colonSize = SKSize.Empty;
      if (this.barcode.GetShowSupplementText ()) {
        colonSize = this.MeasureTextInches (ResourceStrings2.GetString (1460779120), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
      }
      // The vertical origin stays at zero here; the text sits on top of the bars.
      SKPoint origin = SKPoint.Empty;
      // Run height is the height of sample string 1460767125.
      SKSize digitSize = this.MeasureTextInches (ResourceStrings2.GetString (1460767125), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
      SKSize area = new SKSize (0f, digitSize.Height);
      // One frame width in, where the bars will start.
      origin.X = (float) this.barcode.bearerBarFrameWidth;
      area.Width = (float) this.barcode.GetReport ().GetTextBaseline () * scaleX;
      // The whole encoded string is trimmed to the text-baseline width scaled by scaleX.
      this.DrawText (this.barcode.encodedData, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
      if (this.barcode.GetSymbology () == BarcodeSymbology.Ean8 || this.barcode.GetSymbology () == BarcodeSymbology.Jan8 || this.barcode.GetSymbology () == BarcodeSymbology.EanVelocity || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCB) {
        // EAN-8 family: leading marker at the margin corner, plus a trailing marker when there is
        // no supplement.
        if (this.barcode.GetShowSupplementText ()) {
          origin.X = 0f;
          area.Width = (float) this.barcode.bearerBarFrameWidth;
          this.DrawText (ResourceStrings2.GetString (1460779128), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.AboveLeft, dpi, area, origin, 0f, true, false, false);
          if (this.barcode.GetSupplement () == Supplement.None) {
            // The trailing marker sits past the text baseline and one frame width.
            origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () + this.barcode.bearerBarFrameWidth) * scaleX;
            area.Width = (float) this.barcode.bearerBarFrameWidth;
            this.DrawText (ResourceStrings2.GetString (1460779120), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowRight, dpi, area, origin, 0f, true, false, false);
          }
        }
      }
      else if (this.barcode.GetSymbology () == BarcodeSymbology.Ean13 || this.barcode.GetSymbology () == BarcodeSymbology.Jan13 || this.barcode.GetSymbology () == BarcodeSymbology.Ean99 || this.barcode.GetSymbology () == BarcodeSymbology.Isbn || this.barcode.GetSymbology () == BarcodeSymbology.Ismn || this.barcode.GetSymbology () == BarcodeSymbology.Issn || this.barcode.GetSymbology () == BarcodeSymbology.UpcA || this.barcode.GetSymbology () == BarcodeSymbology.UpcE || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCB) {
        // Only EAN-13-type symbologies, not UPC-A or UPC-E, get the trailing marker when there is
        // no supplement.
        if (this.barcode.GetSymbology () != BarcodeSymbology.UpcA && this.barcode.GetSymbology () != BarcodeSymbology.UpcE && this.barcode.GetShowSupplementText () && this.barcode.GetSupplement () == Supplement.None && this.barcode.GetSupplement () == Supplement.None) {
          origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () + this.barcode.bearerBarFrameWidth) * scaleX;
          area.Width = (float) this.barcode.bearerBarFrameWidth;
          this.DrawText (ResourceStrings2.GetString (1460779120), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowRight, dpi, area, origin, 0f, true, false, false);
        }
      }
      // Same composite offset as in the below variant.
      double compositeOffset = 0d;
      if (this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean13CCB || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCA || this.barcode.GetSymbology () == BarcodeSymbology.Ean8CCB || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcACCB || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCA || this.barcode.GetSymbology () == BarcodeSymbology.UpcECCB) {
        compositeOffset = this.barcode.GetReport ().GetBounds ().GetHeight () - BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), Math.Max (this.barcode.GetTextBelow () ? this.barcode.GetQuietZone () : 0d, this.barcode.GetLeftMargin ()));
      }
      if (this.barcode.GetShowSupplementText () && this.barcode.GetSupplement () != Supplement.None) {
        // The marker's box starts just right of the bars plus the frame.
        origin.X = size.Width + (float) this.barcode.bearerBarFrameWidth;
        origin.Y = (float) (BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetSupplementGap () - this.barcode.GetPaddingLeft ()) + compositeOffset);
        area.Width = (float) this.barcode.bearerBarFrameWidth;
        area.Height = colonSize.Height;
        this.DrawText (ResourceStrings2.GetString (1460779120), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.AboveRight, dpi, area, origin, 0f, true, false, false);
      }
      // Supplement text starts one supplement pitch past the text baseline, shifted by the frame
      // width.
      if (this.barcode.GetSupplement () != Supplement.None) {
        SKSize supplementSize = this.MeasureTextInches (this.barcode.GetPrefix (), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
        // The frame width is added before the scaleX multiply, so it is scaled along with the
        // baseline and pitch.
        origin.X = (float) (this.barcode.GetReport ().GetTextBaseline () + BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetSupplementPitch ()) + this.barcode.bearerBarFrameWidth) * scaleX;
        origin.Y = (float) (BarcodeMath.ConvertToInches (this.barcode.GetUnitOfMeasure (), this.barcode.GetSupplementGap () - this.barcode.GetPaddingLeft ()) + compositeOffset);
        // Width runs to the right edge of the bars, counted from the shifted origin.
        area.Width = size.Width - origin.X + (float) this.barcode.bearerBarFrameWidth;
        area.Height = supplementSize.Height;
        this.DrawText (this.barcode.GetPrefix (), canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), this.barcode.GetSecondaryTextAlignment (), dpi, area, origin, 0f, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
      }
    }
    catch { }
  }

  /// <summary>
  /// Draws ISBT 128 human-readable text, boxing the last character when the data structure needs a
  /// check character. With structure None the text is built from pieces: the boxed check character,
  /// a two-character flag from index 16 rotated 90 degrees, and the first 16 characters placed to
  /// end before the box. Any other structure draws the whole string once and then boxes the check
  /// position. Needs the barcode field set; any exception ends drawing quietly.
  /// </summary>
  private void DrawIsbt128Text (SKCanvas canvas, SKPaint paint, SKPoint origin, SKSize area, float extraWidth, SKSize barsSize, float dpi)
  {
    try {
      if (this.barcode.GetSymbology () == BarcodeSymbology.Isbt128 || this.barcode.GetSymbology () == BarcodeSymbology.Isbt128DataMatrix) {
        // May be replaced below for structure None.
        BarcodeTextAlignment alignment = this.barcode.GetSecondaryTextAlignment ();
        SKSize textSize = this.MeasureTextInches (this.barcode.encodedData, this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
        // The table is indexed by the structure's integer value.
        bool hasCheckCharacter = Isbt128Symbology.CheckDigitRequired [(int) this.barcode.GetIsbt128Structure ()];
        string checkText = string.Empty;
        SKSize checkSize = SKSize.Empty;
        if (hasCheckCharacter) {
          // The check character is the last character of the encoded data.
          checkText = this.barcode.encodedData.Substring (this.barcode.encodedData.Length - 1, 1);
          checkSize = this.MeasureTextInches (checkText, this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
          // The descent, turned from pixels to inches, is taken off the height so the box fits the
          // glyph.
          checkSize.Height = checkSize.Height - paint.FontMetrics.Descent / dpi;
        }
        // With structure None, an alignment name ending in resource string 1460779138 becomes
        // AboveCenter or BelowCenter, keeping its above/below side from the first prefix.
        if (this.barcode.GetIsbt128Structure () == Isbt128DataStructure.None) {
          if (this.barcode.GetSecondaryTextAlignment ().ToString ().EndsWith (ResourceStrings2.GetString (1460779138))) {
            if (this.barcode.GetSecondaryTextAlignment ().ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
              alignment = BarcodeTextAlignment.AboveCenter;
            }
            else {
              alignment = BarcodeTextAlignment.BelowCenter;
            }
          }
        }
        else {
          // With any other structure the whole encoded string is drawn at once.
          this.DrawText (this.barcode.encodedData, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), alignment, dpi, area, origin, extraWidth, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
        }
        // The box's left edge depends on how the alignment's name ends. Each case lines the box up
        // with the last character of the drawn text.
        if (hasCheckCharacter) {
          if (alignment.ToString ().EndsWith (ResourceStrings2.GetString (1460779138))) {
            // For the 1460779138 ending, the text spans the full bar width plus the frame with
            // auto size.
            textSize.Width = barsSize.Width + (float) (this.barcode.GetAutoSize () ? this.barcode.bearerBarFrameWidth : 0d);
          }
          SKRect checkBox = SKRect.Empty;
          if (alignment.ToString ().EndsWith (ResourceStrings2.GetString (1460779138))) {
            // The box sits at the right end of that span, shifted one frame width when drawn
            // above.
            checkBox.Left = textSize.Width - checkSize.Width;
            if (this.barcode.GetSecondaryTextAlignment ().ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
              checkBox.Left += (float) this.barcode.bearerBarFrameWidth;
            }
          }
          else if (alignment.ToString ().EndsWith (ResourceStrings2.GetString (1460779163))) {
            // The 1460779163 ending puts the box at the right edge of the bars.
            if (this.barcode.GetAutoSize ()) {
              checkBox.Left = barsSize.Width - checkSize.Width + (float) this.barcode.bearerBarFrameWidth;
            }
            else {
              checkBox.Left = barsSize.Width - checkSize.Width;
            }
            if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
              checkBox.Left += (float) this.barcode.bearerBarFrameWidth;
            }
          }
          else if (alignment.ToString ().EndsWith (ResourceStrings2.GetString (1460779156))) {
            // The 1460779156 ending puts it at the end of the text measured from the left. The
            // frame shift is undone for BelowLeft.
            if (this.barcode.GetAutoSize ()) {
              checkBox.Left = textSize.Width - checkSize.Width;
            }
            else {
              checkBox.Left = textSize.Width - checkSize.Width + (float) this.barcode.bearerBarFrameWidth;
            }
            if (alignment == BarcodeTextAlignment.BelowLeft) {
              checkBox.Left -= (float) this.barcode.bearerBarFrameWidth;
            }
          }
          else if (alignment.ToString ().EndsWith (ResourceStrings2.GetString (1460779119))) {
            // The 1460779119 ending centres the text over the bars and puts the box at its right
            // end.
            checkBox.Left = (barsSize.Width - textSize.Width) / 2f + textSize.Width - checkSize.Width;
            if (alignment.ToString ().StartsWith (ResourceStrings2.GetString (1460779178))) {
              checkBox.Left += (float) this.barcode.bearerBarFrameWidth;
            }
          }
          // The box runs from one descent below the text origin and is as wide as the check
          // character.
          checkBox.Top = origin.Y + paint.FontMetrics.Descent / dpi;
          checkBox.Right = checkBox.Left + checkSize.Width;
          checkBox.Bottom = checkBox.Top + checkSize.Height - paint.FontMetrics.Descent / dpi;
          if (this.barcode.GetIsbt128Structure () == Isbt128DataStructure.None) {
            // The check character is drawn inside its box with left alignment.
            this.DrawText (checkText, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowLeft, dpi, checkSize, new SKPoint (checkBox.Left, origin.Y), extraWidth, true, false, false);
            SKSize digitSize = this.MeasureTextInches (ResourceStrings2.GetString (1460767125), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
            // Characters 16 and 17 of the encoded data are the flag; a shorter string throws and
            // ends the method through the catch.
            string flagText = this.barcode.encodedData.Substring (16, 2);
            SKSize flagSize = this.MeasureTextInches (flagText, this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
            flagSize.Height = flagSize.Height - paint.FontMetrics.Descent / dpi;
            // The flag box ends one sample-digit width before the check box.
            SKRect flagBox = new SKRect (checkBox.Left - digitSize.Width - flagSize.Width, origin.Y, origin.X + flagSize.Width, origin.Y + flagSize.Height);
            canvas.Save ();
            // The flag is rotated 90 degrees about a point one flag height right of its box and
            // just above the check box. It is then scaled so the rotated text fits the flag
            // height.
            canvas.Translate (BarcodeMath.ScaleAndRound (flagBox.Left + flagSize.Height, dpi), BarcodeMath.ScaleAndRound (checkBox.Top, dpi) - paint.FontMetrics.Descent);
            canvas.RotateDegrees (90f, 0f, 0f);
            // Scale = flag height / font size in inches. Example: a 0.1 in flag height with 10 pt
            // type (0.139 in) gives 0.72.
            float flagScale = flagSize.Height / this.PointsToInches (this.barcode.GetFontSize ());
            canvas.Scale (flagScale);
            this.DrawText (flagText, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowLeft, dpi, new SKSize (flagSize.Width * 1.1f, flagSize.Height), new SKPoint (0f, 0f), 0f, true, false, false);
            // Restore removes the rotation and scale before the data text is drawn.
            canvas.Restore ();
            string dataText = this.barcode.encodedData.Substring (0, 16);
            // The first 16 characters are placed so that, with resource string 1460779072
            // appended, they would end at the check box's left edge.
            SKSize paddedSize = this.MeasureTextInches (dataText + ResourceStrings2.GetString (1460779072), this.barcode.GetFontFace (), this.barcode.GetFontSize (), this.barcode.GetInverted (), 0f, false);
            this.DrawText (dataText, canvas, paint, this.barcode.GetFontFace (), this.barcode.GetForeColor (), this.barcode.GetFontSize (), this.barcode.GetInverted (), BarcodeTextAlignment.BelowLeft, dpi, area, new SKPoint (origin.X + checkBox.Left - paddedSize.Width, origin.Y), extraWidth, true, this.barcode.GetShowCorners (), this.barcode.GetHexagonal ());
          }
          // The check box outline is an aliased stroke in the foreground colour.
          paint.IsAntialias = false;
          paint.IsStroke = true;
          // Stroke width is dpi/100 rounded with halves away from zero: 300 gives 3, 203 gives 2,
          // 150 gives 2, 96 gives 1.
          paint.StrokeWidth = (float) Math.Round ((double) (dpi / 100f), 0, MidpointRounding.AwayFromZero);
          paint.Color = this.barcode.GetForeColor ();
          // The box grows outward by twice the stroke width in inches; at 300 dpi that is 0.02 in
          // per side.
          checkBox.Inflate (paint.StrokeWidth / dpi * 2f, paint.StrokeWidth / dpi * 2f);
          // Corners are rounded to device pixels so the outline is crisp.
          canvas.DrawRect (new SKRect (BarcodeMath.ScaleAndRound (checkBox.Left, dpi), BarcodeMath.ScaleAndRound (checkBox.Top, dpi), BarcodeMath.ScaleAndRound (checkBox.Right, dpi), BarcodeMath.ScaleAndRound (checkBox.Bottom, dpi)), paint);
        }
      }
    }
    catch { }
  }

  /// <summary>
  /// Returns each character's glyph-bounds size in the order of the string, one entry per UTF-16
  /// unit. Turns on subpixel positioning on the caller's paint and leaves it on.
  /// </summary>
  private List<SKSize> MeasureCharacters (string text, SKPaint paint)
  {
    paint.SubpixelText = true;
    List<SKSize> list = new List<SKSize> ();
    SKRect bounds = SKRect.Empty;
    for (int i = 0; i < text.Length; i++) {
      paint.MeasureText (text.Substring (i, 1), ref bounds);
      list.Add (bounds.Size);
    }
    return list;
  }

  /// <summary>
  /// Splits text into lines at resource string 1460779081 and at Environment.NewLine. Each line's
  /// characters are then spread across size.Width with equal gaps, rounded down to the nearest half
  /// pixel. location and size are in pixels. Following lines move down by the font's leading.
  /// Underline and strikeout span the full width of each line.
  /// </summary>
  private void DrawJustifiedText (SKCanvas canvas, SKPaint paint, string text, SKPoint location, SKSize size, bool underline, bool strikeout)
  {
    // Null or empty text draws nothing.
    if (string.IsNullOrEmpty (text)) {
      return;
    }
    string[] lines = text.Split (new string[] {
      ResourceStrings2.GetString (1460779081),
      Environment.NewLine
    }, StringSplitOptions.None);
    // Character grids are sized by the longest line; shorter lines leave null cells.
    int maxLength = 0;
    for (int j = 0; j < lines.Length; j++) {
      maxLength = Math.Max (maxLength, lines [j].Length);
    }
    // Per-line characters, their sizes and their gap widths.
    string[,] characters = new string[lines.Length, maxLength];
    SKSize[,] characterSizes = new SKSize [lines.Length, maxLength];
    float[] spacings = new float[lines.Length];
    SKSize characterSize = SKSize.Empty;
    float usedWidth = 0f;
    float freeWidth = 0f;
    string character = string.Empty;
    for (int line = 0; line < lines.Length; line++) {
      List<SKSize> sizes = this.MeasureCharacters (lines [line], paint);
      for (int k = 0; k < sizes.Count; k++) {
        character = lines [line].Substring (k, 1);
        characterSize = sizes [k];
        // Width used is the sum of glyph-bound widths on this line; it is reset after each line.
        usedWidth += characterSize.Width;
        characters [line, k] = character;
        characterSizes [line, k] = characterSize;
      }
      // Free width can be negative when glyphs overflow, giving negative gaps that pull characters
      // together.
      freeWidth = size.Width - usedWidth;
      // Gaps go between characters, so n characters share the free width across n − 1 gaps. A
      // single character, or an empty line, gets half the free width.
      if (lines [line].Length > 1) {
        spacings [line] = freeWidth / (lines [line].Length - 1);
      }
      else {
        spacings [line] = freeWidth / 2f;
      }
      // Gaps are rounded down to a half pixel: 7.3 gives 7 and 7.6 gives 7.5. The cast truncates
      // toward zero, so −2.3 gives −2.
      if (spacings [line] - (int) spacings [line] >= 0.5f) {
        spacings [line] = (int) spacings [line] + 0.5f;
      }
      else {
        spacings [line] = (int) spacings [line];
      }
      // Reset so the next line starts from zero.
      usedWidth = 0f;
    }

    // Drawing starts at the left edge, with the first baseline one ascent below the top.
    float x = location.X;
    float baseline = location.Y + Math.Abs (paint.FontMetrics.Ascent);
    float lineOffset = 0f;
    // Line advance is the font's leading only.
    float leading = paint.FontMetrics.Leading;
    for (int line = 0; line < lines.Length; line++) {
      // A single-character line starts after its half-width gap, which centres it.
      if (lines [line].Length == 1) {
        x += spacings [line];
      }
      // Columns run to the longest line's length. Null cells of shorter lines are skipped, but
      // their zero width and the gap still advance x, which is reset before the next line.
      for (int l = 0; l < characters.GetLength (1); l++) {
        if (characters [line, l] != null) {
          canvas.DrawText (characters [line, l], x, baseline + lineOffset, paint);
        }
        x += characterSizes [line, l].Width + spacings [line];
      }
      // Underline and strikeout use a cloned paint, so the shared paint's stroke settings are
      // untouched.
      if (underline) {
        using (SKPaint underlinePaint = paint.Clone ()) {
          underlinePaint.IsAntialias = false;
          underlinePaint.IsStroke = true;
          // Stroke is 10% of the text size rounded to a whole pixel: 24 px gives (int)(2.4 + 0.5)
          // = 2.
          underlinePaint.StrokeWidth = ((int) (paint.TextSize * 0.1f + 0.5f));
          // Underline sits one main-paint stroke width below the baseline unless the font supplies
          // an underline position.
          float underlineOffset = paint.StrokeWidth;
          if (paint.FontMetrics.UnderlinePosition.HasValue) {
            underlineOffset = paint.FontMetrics.UnderlinePosition.Value;
          }
          canvas.DrawLine (location.X, baseline + lineOffset + underlineOffset, location.X + size.Width, baseline + lineOffset + underlineOffset, underlinePaint);
        }
      }
      if (strikeout) {
        using (SKPaint strikeoutPaint = paint.Clone ()) {
          strikeoutPaint.IsAntialias = false;
          strikeoutPaint.IsStroke = true;
          strikeoutPaint.StrokeWidth = ((int) (paint.TextSize * 0.1f + 0.5f));
          // Strikeout sits a third of the ascent above the baseline.
          float strikeoutOffset = -Math.Abs (paint.FontMetrics.Ascent) / 3f;
          canvas.DrawLine (location.X, baseline + lineOffset + strikeoutOffset, location.X + size.Width, baseline + lineOffset + strikeoutOffset, strikeoutPaint);
        }
      }
      // Back to the left edge for the next line.
      x = location.X;
      lineOffset += leading;
    }
  }

  /// <summary>
  /// Draws the base64 image from GetSubTitle centred on the bars. Its width is GetMinSize percent
  /// of the bar width, and its height follows the bitmap's aspect ratio at 96 pixels per inch.
  /// Opacity is GetMaxSize percent. Example: bars 2 in wide and GetMinSize 25 give 0.5 in; a 96 by
  /// 48 px bitmap gives scale 0.5 and height 0.25 in. Decoding errors are rethrown.
  /// </summary>
  private void DrawLogo (SKCanvas canvas, BarcodeBuilder builder, SKSize size, float dpi)
  {
    try {
      using (SKBitmap logo = SKBitmap.Decode (Convert.FromBase64String (builder.GetSubTitle ()))) {
        // Logo width in inches, as a percentage of the bar width.
        float logoWidth = size.Width * builder.GetMinSize () / 100f;
        // The bitmap's own width in inches at 96 px per inch decides the scale applied to its
        // height.
        float logoScale = logoWidth / (logo.Width / 96f);
        float logoHeight = logo.Height / 96f * logoScale;
        if (logoWidth > 0f && logoHeight > 0f) {
          using (SKPaint paint = new SKPaint ()) {
            // Percent to a byte: GetMaxSize 50 gives 127.5, cast to 127.
            byte alpha = (byte) (builder.GetMaxSize () / 100f * 255f);
            // DstIn with white at that alpha multiplies every logo pixel's alpha by it, keeping
            // colour and fading the logo evenly.
            using (SKColorFilter filter = SKColorFilter.CreateBlendMode (SKColors.White.WithAlpha (alpha), SKBlendMode.DstIn)) {
              paint.ColorFilter = filter;
              // Centred on the bars in inches; multiplied by dpi when drawn.
              float left = (size.Width - logoWidth) / 2f;
              float top = (size.Height - logoHeight) / 2f;
              // The bitmap is first resized to the exact pixel size, then drawn into the matching
              // rectangle, so the canvas does no extra scaling.
              using (SKBitmap resized = logo.Resize (new SKImageInfo ((int) (logoWidth * dpi), (int) (logoHeight * dpi)), SKFilterQuality.High)) {
                canvas.DrawBitmap (resized, new SKRect (left * dpi, top * dpi, (left + logoWidth) * dpi, (logoHeight + top) * dpi), paint);
              }
            }
          }
        }
      }
    }
    catch (Exception ex) {
      throw ex;
    }
  }

  /// <summary>
  /// Draws a cross centred on the bars: a white square, an inset square in GetTextColor, then a
  /// white vertical and a white horizontal bar. Sizes are fixed inch values multiplied by dpi.
  /// Nothing is drawn when either bar dimension is zero or less.
  /// </summary>
  private void DrawSwissCross (SKCanvas canvas, SKSize size, float dpi)
  {
    if (size.Width > 0f && size.Height > 0f) {
      using (SKPaint paint = new SKPaint ()) {
        // Side of the outer square in inches.
        float crossSize = 0.27559057f;
        float left = (size.Width - crossSize) / 2f;
        float top = (size.Height - crossSize) / 2f;
        // Each rectangle is filled, and later ones cover earlier ones.
        paint.Style = SKPaintStyle.Fill;
        paint.Color = SKColors.White;
        canvas.DrawRect (new SKRect (left * dpi, top * dpi, (left + crossSize) * dpi, (top + crossSize) * dpi), paint);
        // The coloured square is inset 0.02 in on every side, leaving a white border.
        paint.Color = this.barcode.GetTextColor ();
        canvas.DrawRect (new SKRect ((left + 0.02f) * dpi, (top + 0.02f) * dpi, (left + crossSize - 0.02f) * dpi, (top + crossSize - 0.02f) * dpi), paint);
        paint.Color = SKColors.White;
        // Vertical white bar of the cross.
        canvas.DrawRect (new SKRect ((left + 0.113333f) * dpi, (top + 0.0566667f) * dpi, (left + 0.113333f + 0.05f) * dpi, (top + 0.0566667f + 0.153333f) * dpi), paint);
        paint.Color = SKColors.White;
        // Horizontal white bar; together with the vertical bar it forms the cross.
        canvas.DrawRect (new SKRect ((left + 0.06f) * dpi, (top + 0.11f) * dpi, (left + 0.06f + 0.1566667f) * dpi, (top + 0.11f + 0.0466667f) * dpi), paint);
      }
    }
  }

  /// <summary>
  /// Returns a right triangle in the bars' bottom-right corner, in device pixels, with legs six
  /// module heights long. Module height is the first bar's height. Example with module 0.02 in on 1
  /// by 1 in bounds: vertices (0.86, 0.98), (0.98, 0.98), (0.98, 0.86).
  /// </summary>
  private SKPath CreateDinSpecMark (ref BarcodeBuilder builder, float dpi)
  {
    // Throws when the bar list is empty; DrawBarcode only calls this after checking bars exist.
    double moduleHeight = builder.GetReport ().GetBars () [0].GetHeight ();
    BarBounds bounds = builder.GetReport ().GetBounds ();
    SKPath skPath = new SKPath ();
    // The corner lies one module in from the bottom and right edges.
    skPath.MoveTo (BarcodeMath.ScaleAndRound (bounds.GetWidth () - moduleHeight * 7d, dpi), BarcodeMath.ScaleAndRound (bounds.GetHeight () - moduleHeight, dpi));
    skPath.LineTo (BarcodeMath.ScaleAndRound (bounds.GetWidth () - moduleHeight, dpi), BarcodeMath.ScaleAndRound (bounds.GetHeight () - moduleHeight, dpi));
    skPath.LineTo (BarcodeMath.ScaleAndRound (bounds.GetWidth () - moduleHeight, dpi), BarcodeMath.ScaleAndRound (bounds.GetHeight () - moduleHeight * 7d, dpi));
    skPath.Close ();
    return skPath;
  }

  /// <summary>
  /// Joins boxes that touch end to end along one axis into longer boxes, in a single pass in list
  /// order. Each box joins the first merged box whose matching edge meets it exactly, otherwise it
  /// starts a new one. Merged results are not joined with each other afterwards, so input order
  /// decides the result. Values become decimals first so that sums compare exactly.
  /// </summary>
  private List<BoundingBox> MergeRects (List<BoundingBox> boxes, byte direction)
  {
    // Decimal copies of the boxes, in input order.
    List<DecimalQuaternion> rects = new List<DecimalQuaternion> ();
    foreach (BoundingBox box in boxes) {
      rects.Add (DecimalQuaternion.FromDoubleBox (box));
    }
    List<DecimalQuaternion> merged = new List<DecimalQuaternion> ();
    // Reset for each box; set when it joins an existing merged box.
    bool found = false;
    int count = rects.Count;
    // Merged boxes keep the position of the first box in each run.
    for (int i = 0; i < count; i++) {
      DecimalQuaternion current = rects [i];
      found = false;
      int mergedCount = merged.Count;
      // Only boxes merged before this one are searched, and the first match wins.
      for (int j = 0; j < mergedCount; j++) {
        DecimalQuaternion candidate = merged [j];
        if (direction == 1) {
          // Direction 1: same W and Y, and the candidate's X plus Z equals the current X. The
          // candidate's Z grows by the current Z. Example: candidate X 0, Z 1 and current X 1, Z 1
          // give Z 2.
          if (current.GetW () == candidate.GetW () && current.GetY () == candidate.GetY () && candidate.GetX () + candidate.GetZ () == current.GetX ()) {
            merged [j] = new DecimalQuaternion (candidate.GetW (), candidate.GetX (), candidate.GetY (), candidate.GetZ () + current.GetZ ());
            found = true;
            break;
          }
        }
        else if (direction == 2 && current.GetX () == candidate.GetX () && current.GetZ () == candidate.GetZ () && candidate.GetW () + candidate.GetY () == current.GetW ()) {
          // Direction 2: same X and Z, and the candidate's W plus Y equals the current W. The
          // candidate's Y grows by the current Y.
          merged [j] = new DecimalQuaternion (candidate.GetW (), candidate.GetX (), candidate.GetY () + current.GetY (), candidate.GetZ ());
          found = true;
          break;
        }
      }
      // A box that touches nothing starts a new merged box.
      if (!found) {
        merged.Add (new DecimalQuaternion (current.GetW (), current.GetX (), current.GetY (), current.GetZ ()));
      }
    }
    // Decimal boxes are converted back to doubles for drawing.
    List<BoundingBox> result = new List<BoundingBox> ();
    foreach (DecimalQuaternion rect in merged) {
      result.Add (DecimalQuaternion.ToDoubleBox (rect));
    }
    return result;
  }
}
