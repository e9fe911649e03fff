/*
 * Lays out a list of styled text runs as word-wrapped lines no wider than a given width, and
 * either draws them with SkiaSharp or only measures them. DrawWrappedText does the work in up to
 * two passes over the flattened runs. The first pass records each line's text and rounded width;
 * the second places and draws every piece, using those widths for centred, right and justified
 * alignment. GetLayoutHeight calls the same routine with a null canvas to get the line count and
 * block height. FitText and MeasureWidth supply the line-breaking measurements. The Fonts field
 * must be assigned before any run with text is laid out, because each such run asks it for a
 * typeface.
 */
#nullable disable
/// <summary>
/// Holds the runs plus the spacing, decoration and alignment settings that DrawWrappedText reads.
/// Apart from the disposed flag and the FitText estimate, every field is set only through its
/// setter.
/// </summary>
internal sealed class WrappedTextLayout : System.IDisposable {
    /// <summary>
    /// Read for every non-line-break run to get a typeface for the run's style in the paint's
    /// family. Neither constructor assigns it, so a caller must set it before laying out any text.
    /// </summary>
    internal TypefaceCache Fonts;
    /// <summary>
    /// The source runs as given. The list is kept by reference and never copied, so later changes
    /// by the caller show in the next layout. Each pass expands it afresh through TextRun.Split.
    /// </summary>
    private readonly System.Collections.Generic.List<TextRun> runs;
    /// <summary>
    /// Extra vertical space added between consecutive lines. It appears once per line after the
    /// first, both in the baseline formula and in the returned height.
    /// </summary>
    private float marginTop;
    /// <summary>
    /// Per-line height term used only for the returned block height, alongside lineGap. It does not
    /// move drawn baselines; those come from the lineHeight argument.
    /// </summary>
    private float ascent;
    private float lineGap;
    /// <summary>
    /// Stroke width for underlines. A value of zero or less makes DrawWrappedText derive a width
    /// from the text size.
    /// </summary>
    private float underlineThickness;
    /// <summary>
    /// Stroke width for strikeouts, with the same zero-or-less fallback as underlineThickness.
    /// </summary>
    private float strikeThickness;
    /// <summary>
    /// Alignment code. As DrawWrappedText uses it, 0 starts lines at x, 1 centres them, 2 pushes
    /// them to the right edge of maxWidth, and 3 justifies them.
    /// </summary>
    private byte alignment;
    /// <summary>
    /// When set, left and right alignment swap, chunks pass through StringExtensions.Reverse, and
    /// justified words are placed from the right edge. MeasureWidth also adds 1 to every
    /// measurement.
    /// </summary>
    private bool rightToLeft;
    /// <summary>
    /// When set, justified layout stretches every line. This includes the last line, lines before a
    /// blank line, and one-character lines, which are otherwise left unstretched.
    /// </summary>
    private bool justifySkipped;
    /// <summary>
    /// Set once by ReleaseResources; nothing else reads it.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Length guess carried between recursive FitText calls; -1 means no guess is held. It is
    /// cleared whenever FitText returns text that fits or an empty string.
    /// </summary>
    private int estimatedFitLength = -1;

    /// <summary>
    /// Stores the given list itself. Passing null makes every later GetRuns().Count call throw.
    /// </summary>
    public WrappedTextLayout(System.Collections.Generic.List<TextRun> runs) {
        this.runs = runs;
    }

    /// <summary>
    /// Starts with an empty run list, which makes both GetLayoutHeight and DrawWrappedText return
    /// zeros until runs are added through GetRuns().
    /// </summary>
    public WrappedTextLayout() : this(new System.Collections.Generic.List<TextRun>()) {
    }

    /// <summary>
    /// Returns the live list, so callers can add or remove runs in place.
    /// </summary>
    public System.Collections.Generic.List<TextRun> GetRuns() {
        return runs;
    }

    public float GetMarginTop() {
        return marginTop;
    }

    public void SetMarginTop(float value) {
        marginTop = value;
    }

    public float GetAscent() {
        return ascent;
    }

    public void SetAscent(float value) {
        ascent = value;
    }

    public float GetLineGap() {
        return lineGap;
    }

    public void SetLineGap(float value) {
        lineGap = value;
    }

    public float GetUnderlineThickness() {
        return underlineThickness;
    }

    public void SetUnderlineThickness(float value) {
        underlineThickness = value;
    }

    public float GetStrikeThickness() {
        return strikeThickness;
    }

    public void SetStrikeThickness(float value) {
        strikeThickness = value;
    }

    public byte GetAlignment() {
        return alignment;
    }

    public void SetAlignment(byte value) {
        alignment = value;
    }

    public bool IsRightToLeft() {
        return rightToLeft;
    }

    public void SetRightToLeft(bool value) {
        rightToLeft = value;
    }

    public bool IsJustifySkipped() {
        return justifySkipped;
    }

    public void SetJustifySkipped(bool value) {
        justifySkipped = value;
    }

    /// <summary>
    /// Measures the wrapped block without drawing. It returns the height DrawWrappedText would
    /// report and passes the number of lines through lineCount.
    /// </summary>
    public float GetLayoutHeight(
            SkiaSharp.SKPaint paint,
            float maxWidth,
            out int lineCount) {
        // lineCount must be assigned on every path. An empty run list reports zero lines and zero
        // height without touching the paint.
        lineCount = 0;
        if (GetRuns().Count == 0) return 0f;
        // A null canvas turns DrawRunText and every DrawLine call into no-ops, so this runs the
        // full layout only for its counts. x and lineHeight are zero because they affect only
        // drawing positions, not the returned height. A null paint makes DrawWrappedText return
        // (0, 0).
        System.Tuple<int, float> layout = DrawWrappedText(
                null,
                paint,
                0f,
                0f,
                maxWidth);
        lineCount = layout.Item1;
        return layout.Item2;
    }

    public System.Tuple<int, float> DrawWrappedText(
            SkiaSharp.SKCanvas canvas,
            SkiaSharp.SKPaint paint,
            float x,
            float lineHeight,
            float maxWidth) {
        int lineCount;
        SkiaSharp.SKPaint workPaint;
        float offsetX;
        System.Collections.Generic.List<string> lines;
        int lineIndex;
        System.Text.StringBuilder pending;
        float remainingWidth;
        string chunk;
        int runIndex;
        System.Collections.Generic.List<float> widths;
        System.Collections.Generic.List<TextRun> flatRuns;
        System.Collections.Generic.List<float> lineWidths;
        int wordIndex;
        int splitWordIndex;
        byte align;
        float wordGap;
        float splitWordGap;
        long fitLength;
        int pass;
        int charPosition;
        string[] words;
        string[] splitWords;
        bool justify;
        SkiaSharp.SKFontMetrics metrics;
        System.Nullable<float> underlinePosition;
        SkiaSharp.SKPaint underlinePaint;
        SkiaSharp.SKPaint strikePaint;
        SkiaSharp.SKPaint tailUnderlinePaint;
        SkiaSharp.SKPaint tailStrikePaint;
        SkiaSharp.SKPaint splitUnderlinePaint;
        SkiaSharp.SKPaint splitStrikePaint;
        SkiaSharp.SKPaint splitTailUnderlinePaint;
        SkiaSharp.SKPaint splitTailStrikePaint;
        int sourceIndex;
        int trimmedAtBreak;
        SkiaSharp.SKFontStyle fontStyle;
        int trimmedAtWrap;
        float underlineY;
        float tailUnderlineY;
        int lastSpace;
        float splitUnderlineY;
        float splitTailUnderlineY;
        // Returned unchanged when there are no runs or the paint is null.
        System.Tuple<int, float> result = new System.Tuple<int, float>(
                0,
                0f);
        if (GetRuns().Count > 0) if (paint != null) {
                align = GetAlignment();
                // Right-to-left text mirrors the two edge alignments so the text hugs the opposite
                // side. Centre (1) and justify (3) keep their codes.
                if (IsRightToLeft()) {
                    if (GetAlignment() == 0) align = 2; else if (GetAlignment() == 2) align = 0;
                }
                // Left alignment needs no line widths, so it starts directly at the drawing pass.
                // Every other alignment first runs pass 1 to fill lines and lineWidths, which pass
                // 2 reads to position each line.
                pass = align != 0 ? 1 : 2;
                // Created once outside the pass loop so pass 2 can read what pass 1 built. Both
                // lists are indexed by lineCount - 1, and only pass 1 adds to them.
                lines = new System.Collections.Generic.List<string>();
                lineWidths = new System.Collections.Generic.List<float>();
                lineCount = 0;
                for (; pass <= 2; pass++) {
                    // Reset at the start of each pass so pass 2 walks the same line numbers that
                    // pass 1 recorded widths for.
                    lineCount = 0;
                    flatRuns = new System.Collections.Generic.List<TextRun>();
                    // Runs are re-expanded on every pass. The flattened list is each source run's
                    // Split result, concatenated in the original order.
                    for (sourceIndex = 0; sourceIndex < GetRuns().Count; sourceIndex++) flatRuns.AddRange(GetRuns()[sourceIndex].Split());
                    chunk = string.Empty;
                    pending = new System.Text.StringBuilder();
                    remainingWidth = 0f;
                    offsetX = 0f;
                    justify = false;
                    charPosition = 0;
                    // A fresh clone per pass receives typeface changes and the SubpixelText
                    // setting from MeasureWidth, leaving the caller's paint untouched. The finally
                    // block disposes it whether or not the pass completes.
                    workPaint = paint.Clone();
                    try {
                        for (runIndex = 0; runIndex < flatRuns.Count; runIndex++) {
                            // A line-break run closes the current line by zeroing remainingWidth,
                            // so the next text run opens a new line. It never draws anything.
                            if (flatRuns[runIndex].IsLineBreak()) {
                                chunk = string.Empty;
                                remainingWidth = 0f;
                                // A break counts a line of its own only when it is the first run
                                // or follows another break. For runs "A", break, break, "B" the
                                // lines are "A", a blank line, then "B": the first break only
                                // closes "A", and the second adds the blank line.
                                if (runIndex == 0 || flatRuns[runIndex - 1].IsLineBreak()) {
                                    lineCount++;
                                    if (pass == 1) {
                                        if (lineCount > 1) {
                                            // Before a new line is added, trailing ' ' characters
                                            // are stripped from the previous line and counted so
                                            // its recorded width can be reduced by the same
                                            // amount.
                                            trimmedAtBreak = 0;
                                            while (
                                                    lines[lineCount - 2].Length > 0
                                                    && lines[lineCount - 2][lines[lineCount - 2].Length - 1] == ' ') {
                                                lines[lineCount - 2] = lines[lineCount - 2].Remove(
                                                        lines[lineCount - 2].Length - 1,
                                                        1);
                                                trimmedAtBreak++;
                                            }
                                            // For non-justified alignment, the stripped spaces'
                                            // width is taken off the recorded width so centring
                                            // and right alignment use the visible width. Justified
                                            // widths skip this correction because they are
                                            // measured differently at the append step.
                                            if (trimmedAtBreak > 0 && align != 3) lineWidths[lineCount - 2] -= MeasureWidth(
                                                    StringTable.buo(-1373929785).PadLeft(
                                                            trimmedAtBreak,
                                                            ' '),
                                                    workPaint);
                                        }
                                        // Blank lines get this marker text. Pass 2 compares the
                                        // following line against the same marker to leave the line
                                        // before a blank line unstretched.
                                        lines.Add(StringTable.buo(-1373936245));
                                        lineWidths.Add(0f);
                                    }
                                }
                            }
                            else {
                                // Maps the run's bold and italic flags onto one of four SkiaSharp
                                // styles; a run with neither stays Normal.
                                fontStyle = SkiaSharp.SKFontStyle.Normal;
                                if (flatRuns[runIndex].IsBold()) {
                                    if (flatRuns[runIndex].IsItalic()) fontStyle = SkiaSharp.SKFontStyle.BoldItalic; else fontStyle = SkiaSharp.SKFontStyle.Bold;
                                }
                                else if (flatRuns[runIndex].IsItalic()) fontStyle = SkiaSharp.SKFontStyle.Italic;
                                // Each run may change the style, but the family always comes from
                                // the caller's paint. Fonts must be non-null here.
                                workPaint.Typeface = Fonts.GetOrCreate(
                                        paint.Typeface.FamilyName,
                                        fontStyle);
                                // pending holds the part of the current run not yet placed. The
                                // loop below moves it onto lines chunk by chunk until it is empty.
                                pending.Append(flatRuns[runIndex].GetText());
                                while (pending.Length > 0) {
                                    // A zero remainingWidth means no line is open, which happens
                                    // at the start, after a break, or after a split. Opening a
                                    // line restores the full width and resets the per-line offset
                                    // and justified character position.
                                    if (remainingWidth == 0f) {
                                        remainingWidth = maxWidth;
                                        lineCount++;
                                        offsetX = 0f;
                                        charPosition = 0;
                                        // Only pass 1 edits the line lists; pass 2 just advances
                                        // lineCount so that lineCount - 1 indexes the matching
                                        // recorded line.
                                        if (pass == 1) {
                                            if (lineCount > 1) {
                                                trimmedAtWrap = 0;
                                                // Same trailing-space trim as at a line break,
                                                // applied to the line being closed by wrapping.
                                                while (
                                                        lines[lineCount - 2].Length > 0
                                                        && lines[lineCount - 2][lines[lineCount - 2].Length - 1] == ' ') {
                                                    lines[lineCount - 2] = lines[lineCount - 2].Remove(
                                                            lines[lineCount - 2].Length - 1,
                                                            1);
                                                    trimmedAtWrap++;
                                                }
                                                if (trimmedAtWrap > 0 && align != 3) lineWidths[lineCount - 2] -= MeasureWidth(
                                                        StringTable.buo(-1373929785).PadLeft(
                                                                trimmedAtWrap,
                                                                ' '),
                                                        workPaint);
                                            }
                                            lines.Add(string.Empty);
                                            lineWidths.Add(0f);
                                        }
                                    }
                                    // FitText returns the longest prefix that fits the space left
                                    // on this line, or at least one character even when nothing
                                    // fits. Only its length is used from here on.
                                    fitLength = FitText(
                                            pending.ToString(),
                                            remainingWidth,
                                            workPaint).Length;
                                    if (fitLength == 0L) remainingWidth = 0f; else {
                                        float strikeY;
                                        float tailStrikeY;
                                        float splitStrikeY;
                                        float splitTailStrikeY;
                                        // The rest of this run fits on the current line, so it is
                                        // placed whole and the line stays open for the next run.
                                        if (pending.Length <= fitLength) {
                                            // Right-to-left chunks pass through
                                            // StringExtensions.Reverse before being stored and
                                            // drawn.
                                            chunk = IsRightToLeft() ? StringExtensions.Reverse(pending.ToString()) : pending.ToString();
                                            if (pass == 1) {
                                                lines[lineCount - 1] += chunk;
                                                // Justified widths leave out every occurrence of the
                                                // StringTable.buo(-1373929785) string (left to
                                                // right) or sum per-word widths (right to left).
                                                // Pass 2 treats maxWidth minus this value as the
                                                // space the word gaps share.
                                                if (align == 3) {
                                                    widths = lineWidths;
                                                    lineIndex = lineCount - 1;
                                                    // Widths are rounded to whole units per chunk before
                                                    // accumulating. For example, 37.4 adds 37 and 37.6
                                                    // adds 38.
                                                    widths[lineIndex] = widths[lineIndex]
                                                            + (int) ((IsRightToLeft()
                                                                    ? MeasureWordsWidth(
                                                                            chunk,
                                                                            workPaint)
                                                                    : MeasureWidth(
                                                                            chunk.Replace(
                                                                                    StringTable.buo(
                                                                                            -1373929785),
                                                                                    string.Empty),
                                                                            workPaint)) + 0.5f);
                                                }
                                                else lineWidths[lineCount - 1] += (int) (MeasureWidth(
                                                        chunk,
                                                        workPaint) + 0.5f);
                                            }
                                            // Drawing pass. offsetX is the line's starting offset
                                            // from x, taken from the width pass 1 recorded for
                                            // this line.
                                            if (pass == 2) {
                                                // Left alignment draws from x; the chunk's position
                                                // within the line comes from maxWidth -
                                                // remainingWidth when drawing.
                                                if (align == 0) offsetX = 0f;
                                                // Centres using the recorded rounded width. With
                                                // maxWidth 200 and a line width of 150, the offset
                                                // is 25; right alignment would give 50.
                                                if (align == 1) offsetX = (maxWidth - lineWidths[lineCount - 1])
                                                        / 2f;
                                                else if (align == 2) offsetX = maxWidth - lineWidths[lineCount - 1];
                                                else if (align == 3) {
                                                    // Unless the skip flag is set, lines are left
                                                    // unstretched when they are the last line, sit
                                                    // before a blank-line marker, or hold a single
                                                    // character. Every other line is justified.
                                                    if (!IsJustifySkipped()) {
                                                        if (lineCount == lines.Count || lines[lineCount]
                                                                == StringTable.buo(
                                                                        -1373936245) || lines[lineCount - 1].Length == 1) {
                                                            // An unstretched right-to-left line is pushed
                                                            // against the right edge, using its freshly measured
                                                            // width rounded to whole units.
                                                            if (IsRightToLeft()) offsetX = maxWidth - (int) (MeasureWidth(
                                                                    lines[lineCount - 1],
                                                                    workPaint) + 0.5f); else offsetX = 0f;
                                                        }
                                                        else justify = true;
                                                    }
                                                    else justify = true;
                                                }
                                                // Justified drawing places each word of this chunk
                                                // separately, with a fixed gap, instead of drawing
                                                // the chunk as one string.
                                                if (justify) {
                                                    // The word count comes from the whole stored line,
                                                    // not just this chunk. This way, a line built from
                                                    // several runs shares one gap size across all of
                                                    // them.
                                                    int wordCount = System.Text.RegularExpressions.Regex.Replace(
                                                            lines[lineCount - 1],
                                                            StringTable.buo(
                                                                    -1373904083),
                                                            StringTable.buo(-1373929785)).Trim().Split(new [] { ' ', }).Length;
                                                    // The gap spreads the line's unused width evenly
                                                    // between its words. For example, with maxWidth 200,
                                                    // a word width of 170 and 4 words, each gap is 30 /
                                                    // 3 = 10.
                                                    wordGap = (maxWidth - lineWidths[lineCount - 1]) / (wordCount
                                                            - 1);
                                                    // Rounds the gap down to a multiple of one half: 7.3
                                                    // becomes 7 and 7.6 becomes 7.5.
                                                    if (wordGap - (int) wordGap >= 0.5f) wordGap = (int) wordGap + 0.5f; else wordGap = (int) wordGap;
                                                    // Words are split from this chunk only, using the
                                                    // same normalisation as the line's word count, so
                                                    // they line up with that count.
                                                    words = System.Text.RegularExpressions.Regex.Replace(
                                                            chunk,
                                                            StringTable.buo(
                                                                    -1373904083),
                                                            StringTable.buo(-1373929785)).Trim().Split(new [] { ' ', });
                                                    // Right-to-left words are reversed into placement
                                                    // order because placement walks leftward from the
                                                    // right edge.
                                                    if (IsRightToLeft()) System.Array.Reverse(words);
                                                    // charPosition 0 means this is the first chunk on
                                                    // the line, so placement starts at the line edge.
                                                    // Otherwise it continues from where the previous run
                                                    // left offsetX.
                                                    if (charPosition == 0) offsetX = IsRightToLeft() ? maxWidth : 0f;
                                                    // Left to right, each word after the first moves
                                                    // right by the previous word's width plus the gap.
                                                    // Right to left, each word moves left by its own
                                                    // width, plus the gap after the first.
                                                    for (wordIndex = 0; wordIndex < words.Length; wordIndex++) {
                                                        if (IsRightToLeft()) {
                                                            offsetX -= MeasureWidth(
                                                                    words[wordIndex],
                                                                    workPaint);
                                                            if (wordIndex > 0) offsetX -= wordGap;
                                                        }
                                                        else if (wordIndex > 0) offsetX += MeasureWidth(
                                                                words[wordIndex - 1],
                                                                workPaint) + wordGap;
                                                        // Draws the word on the baseline shared by this
                                                        // line; nothing is drawn when canvas is null.
                                                        DrawRunText(
                                                                words[wordIndex],
                                                                x + offsetX,
                                                                lineHeight * lineCount + (GetMarginTop() + GetLineGap())
                                                                * (lineCount - 1),
                                                                workPaint,
                                                                canvas);
                                                        // The underline for each word starts back at the end
                                                        // of the preceding gap, so underlined justified text
                                                        // shows one continuous line across the gaps.
                                                        if (flatRuns[runIndex].IsUnderline()) {
                                                            underlinePaint = workPaint.Clone();
                                                            try {
                                                                underlinePaint.IsAntialias = false;
                                                                underlinePaint.IsStroke = true;
                                                                // With no thickness set, the width is TextSize * 0.1
                                                                // rounded to a whole unit: TextSize 24 gives
                                                                // (int)(2.4 + 0.5) = 2.
                                                                underlinePaint.StrokeWidth = GetUnderlineThickness() <= 0f ? (int) (workPaint.TextSize
                                                                        * 0.1f + 0.5f) : GetUnderlineThickness();
                                                                // The line's vertical offset below the baseline
                                                                // starts at the stroke width. It is replaced by the
                                                                // font's reported underline position when the
                                                                // metrics supply one.
                                                                underlineY = workPaint.StrokeWidth;
                                                                metrics = workPaint.FontMetrics;
                                                                underlinePosition = metrics.UnderlinePosition;
                                                                if (underlinePosition.HasValue) {
                                                                    metrics = workPaint.FontMetrics;
                                                                    underlinePosition = metrics.UnderlinePosition;
                                                                    underlineY = underlinePosition.Value;
                                                                }
                                                                // The line spans from the start of the preceding gap
                                                                // (the word's own start for the first word) to the
                                                                // word's measured end, at baseline plus the
                                                                // underline offset.
                                                                if (canvas != null) canvas.DrawLine(
                                                                        x + offsetX - (wordIndex
                                                                                == 0 ? 0f : wordGap),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + underlineY,
                                                                        x + offsetX + MeasureWidth(
                                                                                words[wordIndex],
                                                                                workPaint),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + underlineY,
                                                                        underlinePaint);
                                                            }
                                                            finally {
                                                                if (underlinePaint != null) underlinePaint.Dispose();
                                                            }
                                                        }
                                                        if (flatRuns[runIndex].IsStrikeout()) {
                                                            strikePaint = workPaint.Clone();
                                                            try {
                                                                strikePaint.IsAntialias = false;
                                                                strikePaint.IsStroke = true;
                                                                // Strike thickness uses the same fallback as
                                                                // underlines when no positive value is set.
                                                                strikePaint.StrokeWidth = GetStrikeThickness() <= 0f ? (int) (workPaint.TextSize
                                                                        * 0.1f + 0.5f) : GetStrikeThickness();
                                                                // The strike sits a third of the cap height above
                                                                // the baseline; a cap height of 18 puts it 6 units
                                                                // up.
                                                                strikeY = -(FontMetricsHelper.GetCapHeight(
                                                                                    workPaint) / 3f);
                                                                if (canvas != null) canvas.DrawLine(
                                                                        x + offsetX - (wordIndex
                                                                                == 0 ? 0f : wordGap),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + strikeY,
                                                                        x + offsetX + MeasureWidth(
                                                                                words[wordIndex],
                                                                                workPaint),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + strikeY,
                                                                        strikePaint);
                                                            }
                                                            finally {
                                                                if (strikePaint != null) strikePaint.Dispose();
                                                            }
                                                        }
                                                        // Counts each word plus one separator, so
                                                        // charPosition tracks how far into the stored line
                                                        // the placed words reach.
                                                        charPosition += words[wordIndex].Length
                                                                + 1;
                                                    }
                                                    // After the loop, wordIndex - 1 is the last word.
                                                    // Adding its width leaves offsetX at that word's
                                                    // end, so a following run on the same line continues
                                                    // from there.
                                                    offsetX += MeasureWidth(
                                                            words[wordIndex - 1],
                                                            workPaint);
                                                    // If more text follows on this line and the
                                                    // character before charPosition is a space, a gap is
                                                    // added in advance for the next run's first word.
                                                    if (charPosition < lines[lineCount - 1].Length
                                                            && lines[lineCount - 1][charPosition
                                                                - 1] == ' ') offsetX += wordGap;
                                                    // Cleared so the next chunk re-evaluates
                                                    // justification from its own line.
                                                    justify = false;
                                                }
                                                else {
                                                    // Non-justified chunks start at the alignment offset
                                                    // plus the width already used on this line (maxWidth
                                                    // - remainingWidth), which places several runs side
                                                    // by side.
                                                    DrawRunText(
                                                            chunk,
                                                            x + offsetX + (maxWidth
                                                                    - remainingWidth),
                                                            lineHeight * lineCount + (GetMarginTop() + GetLineGap())
                                                            * (lineCount - 1),
                                                            workPaint,
                                                            canvas);
                                                    // Non-justified underlines cover exactly the chunk's
                                                    // measured width, using the same thickness and
                                                    // offset rules as the per-word underline.
                                                    if (flatRuns[runIndex].IsUnderline()) {
                                                        tailUnderlinePaint = workPaint.Clone();
                                                        try {
                                                            tailUnderlinePaint.IsAntialias = false;
                                                            tailUnderlinePaint.IsStroke = true;
                                                            tailUnderlinePaint.StrokeWidth = GetUnderlineThickness() <= 0f ? (int) (workPaint.TextSize
                                                                    * 0.1f + 0.5f) : GetUnderlineThickness();
                                                            tailUnderlineY = workPaint.StrokeWidth;
                                                            metrics = workPaint.FontMetrics;
                                                            underlinePosition = metrics.UnderlinePosition;
                                                            if (underlinePosition.HasValue) {
                                                                metrics = workPaint.FontMetrics;
                                                                underlinePosition = metrics.UnderlinePosition;
                                                                tailUnderlineY = underlinePosition.Value;
                                                            }
                                                            if (canvas != null) canvas.DrawLine(
                                                                    x + offsetX + (maxWidth
                                                                            - remainingWidth),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + tailUnderlineY,
                                                                    x + offsetX + (maxWidth - remainingWidth)
                                                                    + MeasureWidth(chunk, workPaint),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + tailUnderlineY,
                                                                    tailUnderlinePaint);
                                                        }
                                                        finally {
                                                            if (tailUnderlinePaint != null) tailUnderlinePaint.Dispose();
                                                        }
                                                    }
                                                    // Strikeout for a whole chunk uses the same
                                                    // thickness fallback and cap-height offset as the
                                                    // per-word strike.
                                                    if (flatRuns[runIndex].IsStrikeout()) {
                                                        tailStrikePaint = workPaint.Clone();
                                                        try {
                                                            tailStrikePaint.IsAntialias = false;
                                                            tailStrikePaint.IsStroke = true;
                                                            tailStrikePaint.StrokeWidth = GetStrikeThickness() <= 0f ? (int) (workPaint.TextSize
                                                                    * 0.1f + 0.5f) : GetStrikeThickness();
                                                            tailStrikeY = -(FontMetricsHelper.GetCapHeight(
                                                                                workPaint) / 3f);
                                                            if (canvas != null) canvas.DrawLine(
                                                                    x + offsetX + (maxWidth
                                                                            - remainingWidth),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + tailStrikeY,
                                                                    x + offsetX + (maxWidth - remainingWidth)
                                                                    + MeasureWidth(chunk, workPaint),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + tailStrikeY,
                                                                    tailStrikePaint);
                                                        }
                                                        finally {
                                                            if (tailStrikePaint != null) tailStrikePaint.Dispose();
                                                        }
                                                    }
                                                }
                                            }
                                            // The run is fully placed. The line's remaining room
                                            // shrinks by the chunk's width so the next run
                                            // continues on this line or wraps.
                                            pending.Clear();
                                            remainingWidth -= MeasureWidth(chunk, workPaint);
                                        }
                                        else {
                                            // The fitted prefix stops in the middle of a word, so
                                            // the break moves back to a space where one exists.
                                            if (pending[(int) fitLength] != ' ') {
                                                // For example, if the prefix is "hello world f" and
                                                // the next character is 'o', the last space is at
                                                // 11, so "hello world" is placed and "foo" goes to
                                                // the next line.
                                                lastSpace = pending.ToString().Substring(
                                                        0,
                                                        (int) fitLength).LastIndexOf(
                                                        ' ');
                                                if (lastSpace > 0) fitLength = lastSpace;
                                                else {
                                                    // A space only at index 0 means the prefix is
                                                    // leading spaces plus a partial word. The leading
                                                    // spaces are dropped before looking for a word
                                                    // boundary.
                                                    if (lastSpace == 0) while (
                                                            pending.Length > 0
                                                            && pending[0] == ' ') {
                                                        pending.Remove(0, 1);
                                                    }
                                                    // Looks for a space inside the fitted length of the
                                                    // (possibly shortened) pending text.
                                                    int firstSpace = pending.ToString().Substring(
                                                            0,
                                                            (int) fitLength).IndexOf(' ');
                                                    // No space means the fitted prefix is one unbroken
                                                    // word. If the line already holds text, a new line
                                                    // is opened and the word retried there; on an empty
                                                    // line the word is split at fitLength instead.
                                                    if (firstSpace == -1) {
                                                        // For example, with "abcdefghij" and only 6
                                                        // characters fitting on an empty line, "abcdef" is
                                                        // placed and "ghij" starts the next line.
                                                        if (remainingWidth != maxWidth) {
                                                            remainingWidth = 0f;
                                                            continue;
                                                        }
                                                    }
                                                    else if (MeasureWidth(
                                                            pending.ToString().Substring(
                                                                    0,
                                                                    firstSpace),
                                                            workPaint) < maxWidth) {
                                                        // The first word would fit a full line, so the
                                                        // current line is closed and the text retried on a
                                                        // new one instead of splitting that word.
                                                        remainingWidth = 0f;
                                                        continue;
                                                    }
                                                }
                                            }
                                            // The split chunk drops its trailing spaces. fitLength
                                            // still counts them, so they are removed from pending
                                            // below.
                                            chunk = IsRightToLeft() ? StringExtensions.Reverse(
                                                    pending.ToString().Substring(
                                                            0,
                                                            (int) fitLength).TrimEnd(
                                                            new [] { ' ', })) : pending.ToString().Substring(
                                                    0,
                                                    (int) fitLength).TrimEnd(new [] { ' ', });
                                            // Records the split chunk the same way as a fitting
                                            // one. Trailing spaces are already gone here, so the
                                            // trim when the next line opens has less to remove.
                                            if (pass == 1) {
                                                lines[lineCount - 1] += chunk;
                                                if (align == 3) {
                                                    widths = lineWidths;
                                                    lineIndex = lineCount - 1;
                                                    widths[lineIndex] = widths[lineIndex]
                                                            + (int) ((IsRightToLeft()
                                                                    ? MeasureWordsWidth(
                                                                            chunk,
                                                                            workPaint)
                                                                    : MeasureWidth(
                                                                            chunk.Replace(
                                                                                    StringTable.buo(
                                                                                            -1373929785),
                                                                                    string.Empty),
                                                                            workPaint)) + 0.5f);
                                                }
                                                else lineWidths[lineCount - 1] += (int) (MeasureWidth(
                                                        chunk,
                                                        workPaint) + 0.5f);
                                            }
                                            // Positions the split chunk with the same alignment
                                            // and justification rules as a chunk that fits whole.
                                            if (pass == 2) {
                                                if (align == 0) offsetX = 0f;
                                                if (align == 1) offsetX = (maxWidth - lineWidths[lineCount - 1])
                                                        / 2f;
                                                else if (align == 2) offsetX = maxWidth - lineWidths[lineCount - 1];
                                                else if (align == 3) {
                                                    if (!IsJustifySkipped()) {
                                                        if (lineCount == lines.Count || lines[lineCount]
                                                                == StringTable.buo(
                                                                        -1373936245) || lines[lineCount - 1].Length == 1) {
                                                            if (IsRightToLeft()) offsetX = maxWidth - (int) (MeasureWidth(
                                                                    lines[lineCount - 1],
                                                                    workPaint) + 0.5f); else offsetX = 0f;
                                                        }
                                                        else justify = true;
                                                    }
                                                    else justify = true;
                                                }
                                                // Same per-word justified placement as for a whole
                                                // chunk, applied to the part that fits before the
                                                // wrap.
                                                if (justify) {
                                                    int splitWordCount = System.Text.RegularExpressions.Regex.Replace(
                                                            lines[lineCount - 1],
                                                            StringTable.buo(
                                                                    -1373904083),
                                                            StringTable.buo(-1373929785)).Trim().Split(new [] { ' ', }).Length;
                                                    // The gap again comes from the whole stored line's
                                                    // width and word count, matching the gap used by
                                                    // other chunks on that line.
                                                    splitWordGap = (maxWidth - lineWidths[lineCount - 1]) / (splitWordCount
                                                            - 1);
                                                    if (splitWordGap - (int) splitWordGap >= 0.5f) splitWordGap = (int) splitWordGap + 0.5f; else splitWordGap = (int) splitWordGap;
                                                    splitWords = System.Text.RegularExpressions.Regex.Replace(
                                                            chunk,
                                                            StringTable.buo(
                                                                    -1373904083),
                                                            StringTable.buo(-1373929785)).Trim().Split(new [] { ' ', });
                                                    if (IsRightToLeft()) System.Array.Reverse(splitWords);
                                                    // A split chunk that opens the line starts at the
                                                    // edge. One continuing an earlier run keeps that
                                                    // run's offsetX.
                                                    if (charPosition == 0) offsetX = IsRightToLeft() ? maxWidth : 0f;
                                                    for (splitWordIndex = 0; splitWordIndex < splitWords.Length; splitWordIndex++) {
                                                        if (IsRightToLeft()) {
                                                            offsetX -= MeasureWidth(
                                                                    splitWords[splitWordIndex],
                                                                    workPaint);
                                                            if (splitWordIndex > 0) offsetX -= splitWordGap;
                                                        }
                                                        else if (splitWordIndex > 0) offsetX += MeasureWidth(
                                                                splitWords[splitWordIndex - 1],
                                                                workPaint) + splitWordGap;
                                                        DrawRunText(
                                                                splitWords[splitWordIndex],
                                                                x + offsetX,
                                                                lineHeight * lineCount + (GetMarginTop() + GetLineGap())
                                                                * (lineCount - 1),
                                                                workPaint,
                                                                canvas);
                                                        if (flatRuns[runIndex].IsUnderline()) {
                                                            splitUnderlinePaint = workPaint.Clone();
                                                            try {
                                                                splitUnderlinePaint.IsAntialias = false;
                                                                splitUnderlinePaint.IsStroke = true;
                                                                splitUnderlinePaint.StrokeWidth = GetUnderlineThickness() <= 0f ? (int) (workPaint.TextSize
                                                                        * 0.1f + 0.5f) : GetUnderlineThickness();
                                                                splitUnderlineY = workPaint.StrokeWidth;
                                                                metrics = workPaint.FontMetrics;
                                                                underlinePosition = metrics.UnderlinePosition;
                                                                if (underlinePosition.HasValue) {
                                                                    metrics = workPaint.FontMetrics;
                                                                    underlinePosition = metrics.UnderlinePosition;
                                                                    splitUnderlineY = underlinePosition.Value;
                                                                }
                                                                if (canvas != null) canvas.DrawLine(
                                                                        x + offsetX - (splitWordIndex
                                                                                == 0 ? 0f : splitWordGap),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + splitUnderlineY,
                                                                        x + offsetX + MeasureWidth(
                                                                                splitWords[splitWordIndex],
                                                                                workPaint),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + splitUnderlineY,
                                                                        splitUnderlinePaint);
                                                            }
                                                            finally {
                                                                if (splitUnderlinePaint != null) splitUnderlinePaint.Dispose();
                                                            }
                                                        }
                                                        if (flatRuns[runIndex].IsStrikeout()) {
                                                            splitStrikePaint = workPaint.Clone();
                                                            try {
                                                                splitStrikePaint.IsAntialias = false;
                                                                splitStrikePaint.IsStroke = true;
                                                                splitStrikePaint.StrokeWidth = GetStrikeThickness() <= 0f ? (int) (workPaint.TextSize
                                                                        * 0.1f + 0.5f) : GetStrikeThickness();
                                                                splitStrikeY = -(FontMetricsHelper.GetCapHeight(
                                                                                    workPaint) / 3f);
                                                                if (canvas != null) canvas.DrawLine(
                                                                        x + offsetX - (splitWordIndex
                                                                                == 0 ? 0f : splitWordGap),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + splitStrikeY,
                                                                        x + offsetX + MeasureWidth(
                                                                                splitWords[splitWordIndex],
                                                                                workPaint),
                                                                        lineHeight * lineCount + (GetMarginTop()
                                                                                + GetLineGap()) * (lineCount
                                                                                - 1) + splitStrikeY,
                                                                        splitStrikePaint);
                                                            }
                                                            finally {
                                                                if (splitStrikePaint != null) splitStrikePaint.Dispose();
                                                            }
                                                        }
                                                        // Advances through the stored line exactly as for a
                                                        // whole chunk, so the check after the loop sees
                                                        // whether more of this line follows.
                                                        charPosition += splitWords[splitWordIndex].Length
                                                                + 1;
                                                    }
                                                    offsetX += MeasureWidth(
                                                            splitWords[splitWordIndex - 1],
                                                            workPaint);
                                                    if (charPosition < lines[lineCount - 1].Length
                                                            && lines[lineCount - 1][charPosition
                                                                - 1] == ' ') offsetX += splitWordGap;
                                                    justify = false;
                                                }
                                                else {
                                                    // The split chunk is drawn after any earlier runs on
                                                    // the line, at maxWidth - remainingWidth from the
                                                    // alignment offset.
                                                    DrawRunText(
                                                            chunk,
                                                            x + offsetX + (maxWidth
                                                                    - remainingWidth),
                                                            lineHeight * lineCount + (GetMarginTop() + GetLineGap())
                                                            * (lineCount - 1),
                                                            workPaint,
                                                            canvas);
                                                    if (flatRuns[runIndex].IsUnderline()) {
                                                        splitTailUnderlinePaint = workPaint.Clone();
                                                        try {
                                                            splitTailUnderlinePaint.IsAntialias = false;
                                                            splitTailUnderlinePaint.IsStroke = true;
                                                            splitTailUnderlinePaint.StrokeWidth = GetUnderlineThickness() <= 0f ? (int) (workPaint.TextSize
                                                                    * 0.1f + 0.5f) : GetUnderlineThickness();
                                                            splitTailUnderlineY = workPaint.StrokeWidth;
                                                            metrics = workPaint.FontMetrics;
                                                            underlinePosition = metrics.UnderlinePosition;
                                                            if (underlinePosition.HasValue) {
                                                                metrics = workPaint.FontMetrics;
                                                                underlinePosition = metrics.UnderlinePosition;
                                                                splitTailUnderlineY = underlinePosition.Value;
                                                            }
                                                            if (canvas != null) canvas.DrawLine(
                                                                    x + offsetX + (maxWidth
                                                                            - remainingWidth),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + splitTailUnderlineY,
                                                                    x + offsetX + (maxWidth - remainingWidth)
                                                                    + MeasureWidth(chunk, workPaint),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + splitTailUnderlineY,
                                                                    splitTailUnderlinePaint);
                                                        }
                                                        finally {
                                                            if (splitTailUnderlinePaint != null) splitTailUnderlinePaint.Dispose();
                                                        }
                                                    }
                                                    if (flatRuns[runIndex].IsStrikeout()) {
                                                        splitTailStrikePaint = workPaint.Clone();
                                                        try {
                                                            splitTailStrikePaint.IsAntialias = false;
                                                            splitTailStrikePaint.IsStroke = true;
                                                            splitTailStrikePaint.StrokeWidth = GetStrikeThickness() <= 0f ? (int) (workPaint.TextSize
                                                                    * 0.1f + 0.5f) : GetStrikeThickness();
                                                            splitTailStrikeY = -(FontMetricsHelper.GetCapHeight(
                                                                                workPaint) / 3f);
                                                            if (canvas != null) canvas.DrawLine(
                                                                    x + offsetX + (maxWidth
                                                                            - remainingWidth),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + splitTailStrikeY,
                                                                    x + offsetX + (maxWidth - remainingWidth)
                                                                    + MeasureWidth(chunk, workPaint),
                                                                    lineHeight * lineCount + (GetMarginTop()
                                                                            + GetLineGap()) * (lineCount
                                                                            - 1) + splitTailStrikeY,
                                                                    splitTailStrikePaint);
                                                        }
                                                        finally {
                                                            if (splitTailStrikePaint != null) splitTailStrikePaint.Dispose();
                                                        }
                                                    }
                                                }
                                            }
                                            // A split always fills the line, so the next piece of
                                            // pending opens a new line.
                                            remainingWidth = 0f;
                                            // Removes exactly the characters consumed, including
                                            // any trailing spaces that were trimmed from the
                                            // chunk.
                                            if (fitLength <= pending.Length) pending.Remove(
                                                    0,
                                                    (int) fitLength);
                                            // The remainder's leading spaces are dropped so the
                                            // next line does not start with blanks.
                                            if (pending.Length > 0 && remainingWidth == 0f) while (
                                                    pending.Length > 0
                                                    && pending[0] == ' ') pending.Remove(
                                                    0,
                                                    1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        // Releases this pass's clone; the next pass, if any, makes its own.
                        if (workPaint != null) workPaint.Dispose();
                    }
                }
                // Height is (ascent + lineGap) per line plus marginTop between lines. For example,
                // with ascent 16, lineGap 3, marginTop 2 and 3 lines, it is 19 * 3 + 2 * 2 = 61.
                // lineCount is the value left by the last pass run.
                result = new System.Tuple<int, float>(
                        lineCount,
                        (GetAscent() + GetLineGap()) * lineCount + (lineCount - 1) * GetMarginTop());
            }
        return result;
    }

    /// <summary>
    /// Measures text with SkiaSharp, adding an explicit allowance for leading and trailing spaces
    /// and 1 extra unit in right-to-left mode. Returns 0 for null or empty text.
    /// </summary>
    private float MeasureWidth(
            string text,
            SkiaSharp.SKPaint paint) {
        if (string.IsNullOrEmpty(text)) return 0f;
        // Turns on subpixel positioning on the paint passed in, which here is always the per-pass
        // clone, so fractional widths are measured consistently.
        paint.SubpixelText = true;
        // Counts leading spaces. When the text is all spaces, trailing spaces are set to 0 so the
        // same spaces are not counted twice.
        int leadingSpaces = text.Length - text.TrimStart(new [] { ' ', }).Length;
        int trailingSpaces = leadingSpaces == text.Length ? 0 : text.Length - text.TrimEnd(new [] { ' ', }).Length;
        float spaceWidth = 0f;
        SkiaSharp.SKRect bounds = SkiaSharp.SKRect.Empty;
        // The per-space allowance is the difference between the measured widths of two StringTable
        // strings, multiplied by the total edge-space count.
        if (leadingSpaces > 0 || trailingSpaces > 0) spaceWidth = (paint.MeasureText(StringTable.buo(-1373904674)) - paint.MeasureText(
                StringTable.buo(-1373936254))) * (leadingSpaces + trailingSpaces);
        // The measured width plus the edge-space allowance; right-to-left layout adds 1 unit to
        // every measurement.
        return paint.MeasureText(
                text,
                ref bounds) + spaceWidth + (IsRightToLeft() ? 1f : 0f);
    }

    /// <summary>
    /// Returns the longest prefix of text whose width fits maxWidth. It trims by recursion, using a
    /// length estimate to skip ahead on long overflows. When even one character does not fit, it
    /// still returns that one character, so the caller always makes progress.
    /// </summary>
    private string FitText(
            string text,
            float maxWidth,
            SkiaSharp.SKPaint paint) {
        // Text that already fits is returned whole, and any estimate left from an earlier overflow
        // is cleared for the next search.
        float width = MeasureWidth(text, paint);
        if (width <= maxWidth) {
            estimatedFitLength = -1;
            return text;
        }
        if (text.Length == 0) {
            estimatedFitLength = -1;
            return string.Empty;
        }
        int length = text.Length;
        if (estimatedFitLength == -1) {
            // The overflow ratio is floored. For example, width 350 against 100 gives 3, and only
            // ratios above 1 produce an estimate.
            float ratio = (float) System.Math.Floor((double) (width / maxWidth));
            // The estimate is the length divided by the ratio, rounded: 100 characters at ratio 3
            // gives 33.
            if (ratio > 1f) estimatedFitLength = (int) (text.Length / ratio + 0.5f);
            if (estimatedFitLength > 0) {
                length = estimatedFitLength;
                // Adds a tenth of the estimate as headroom, so the search starts a little above
                // the likely fit and trims down. For example, 33 + 3 gives 36, and the recursive
                // call measures 35 characters.
                float margin = length * 0.1f;
                if (margin == 0f) margin = 1f;
                if (length + margin < text.Length) length += (int) margin;
            }
        }
        // Stops at one character, so the result is never empty for non-empty text even if that
        // character is wider than maxWidth.
        if (length <= 1) return text.Substring(
                0,
                1);
        // Each call drops one more character. Because the estimate is kept while set, later calls
        // trim one character at a time from the estimated start instead of re-estimating.
        return FitText(
                text.Substring(
                        0,
                        length - 1),
                maxWidth,
                paint);
    }

    /// <summary>
    /// Draws one string with its baseline at y. It does nothing when canvas or paint is null, which
    /// is what lets layout-only calls share the drawing code.
    /// </summary>
    private void DrawRunText(
            string text,
            float x,
            float y,
            SkiaSharp.SKPaint paint,
            SkiaSharp.SKCanvas canvas) {
        if (canvas == null) return;
        if (paint == null) return;
        canvas.DrawText(
                text,
                x,
                y,
                paint);
    }

    private float MeasureWordsWidth(
            string text,
            SkiaSharp.SKPaint paint) {
        // Normalises the text with the same pattern and replacement used for justified word
        // counts, then splits on ' '.
        string[] words = System.Text.RegularExpressions.Regex.Replace(
                text,
                StringTable.buo(-1373904083),
                StringTable.buo(-1373929785)).Trim().Split(new [] { ' ', });
        float total = 0f;
        // Sums only the word widths, leaving out separators; empty entries from the split measure
        // 0.
        for (int i = 0; i < words.Length; i++) total += MeasureWidth(
                words[i],
                paint);
        return total;
    }

    /// <summary>
    /// Marks the instance as disposed on the first call; later calls leave it unchanged.
    /// </summary>
    protected void ReleaseResources(bool disposing) {
        if (!disposed) {
            disposed = true;
        }
    }

    /// <summary>
    /// Disposal here only sets the disposed flag; the paints created during layout are disposed
    /// inside DrawWrappedText itself.
    /// </summary>
    public void Dispose() {
        ReleaseResources(true);
    }
}
