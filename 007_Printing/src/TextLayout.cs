/*
 * Wraps a list of styled TextLine runs into lines no wider than a given width. When a canvas is
 * supplied, it also draws them with SkiaSharp, and it returns the line count and the total height.
 * LayoutLines makes two passes over freshly split runs: pass 1 records each line's text, width,
 * ascent, descent, typeface and size, then derives baselines and the widest line; pass 2 repeats
 * the same wrapping and uses those records to align, justify and draw. Before wrapping, each group
 * of delimited runs is broken into lines by BreakIntoLines, measured per style through
 * MeasureSpan, and rebuilt in visual order by ReorderRightToLeft and FlushRun. MeasureText,
 * FitText and DrawRunText read the rightToLeft flag, which LayoutLines rewrites as it goes, so
 * measuring and drawing depend on where layout currently is. FitText also carries an estimate from
 * one call to the next in estimatedLength.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;
using SkiaSharp.HarfBuzz;

/// <summary>
/// Holds the layout settings and the source runs. Each LayoutLines call rebuilds its working lines
/// from the runs, but it also leaves rightToLeft, maxLineWidth and estimatedLength changed on this
/// instance.
/// </summary>
internal sealed class TextLayout : IDisposable
{
    /// <summary>
    /// Source runs, stored as the list reference the constructor receives. LayoutLines calls
    /// SplitLines on each of them at the start of both passes.
    /// </summary>
    private readonly List<TextLine> runs;
    /// <summary>
    /// Extra vertical gap between consecutive lines. It is added when stepping from one baseline to
    /// the next and to the total height once per line after the first, never after the last line.
    /// </summary>
    private float lineSpacing = 0f;
    /// <summary>
    /// Starting ascent of every line before its runs can raise it. It is also subtracted from top
    /// when the first baseline is placed, so a padding of 2 with a line ascent of 10 puts that
    /// baseline 8 below top.
    /// </summary>
    private float ascentPadding = 0f;
    /// <summary>
    /// Starting descent of every line; a run's font descent replaces it only when larger.
    /// </summary>
    private float descentPadding = 0f;
    /// <summary>
    /// Underline stroke width. Zero or less means it is derived from the run size as (int)(TextSize
    /// * 0.1 + 0.5), so a size of 30 gives 3.
    /// </summary>
    private float underlineWidth = 0f;
    /// <summary>
    /// Strikeout stroke width, with the same rule as underlineWidth when zero or less: a size of 24
    /// gives (int)2.9, which is 2.
    /// </summary>
    private float strikeoutWidth = 0f;
    /// <summary>
    /// Widest line width recorded in pass 1, including the 0.5 added per measured piece. Only
    /// LayoutLines sets it, through the private setter.
    /// </summary>
    private float maxLineWidth = 0f;
    /// <summary>
    /// When positive, a run size from GetSpacing is scaled in LayoutLines by paint.TextSize /
    /// baseTextSize. For example, base 10, paint size 20 and run value 12 give a drawn size of 24.
    /// </summary>
    private float baseTextSize = 0f;
    /// <summary>
    /// Values 0 to 3 are handled in LayoutLines. 0 puts a line at offset 0, 1 puts it at half the
    /// free width, 2 puts it at the full free width, and 3 justifies it. Under right-to-left, 0 and
    /// 2 are swapped before use.
    /// </summary>
    private byte alignment = 0;
    /// <summary>
    /// Read by MeasureText, DrawRunText and LayoutLines. LayoutLines overwrites it run by run, so
    /// after a call it reflects the last processed run or reordered group rather than the value the
    /// caller set.
    /// </summary>
    private bool rightToLeft = false;
    /// <summary>
    /// When true, alignment 3 stretches every line. That includes the last line, lines followed by
    /// a blank line, and one-character lines, which are otherwise placed at an edge.
    /// </summary>
    private bool disableJustify = false;
    /// <summary>
    /// When true, some of the cases where a word cannot be placed within maxWidth throw
    /// ArgumentException instead of wrapping or breaking inside the word.
    /// </summary>
    private bool throwOnOverflow = false;
    /// <summary>
    /// When set, its Name is the family looked up for runs that have no font name of their own, in
    /// place of the paint's family.
    /// </summary>
    private Neodynamic.SDK.Printing.Font font = null;
    /// <summary>
    /// Recomputed for every run. When true, a right-aligned offset is moved one unit left; it is
    /// true only for runs whose GetIsVisible is true and whose run alignment is 2.
    /// </summary>
    private bool shiftRightAligned = false;
    private bool disposed = false;
    /// <summary>
    /// Length estimate kept by FitText between its recursive calls; -1 means no estimate. It is
    /// reset to -1 whenever a text fits or is empty, so a stale value can only carry over from a
    /// call chain that ended by returning one character.
    /// </summary>
    private int estimatedLength = -1;

    /// <summary>
    /// Starts with an empty run list, for which LayoutLines and MeasureWrappedText report zero
    /// lines and zero height.
    /// </summary>
    public TextLayout() : this(new List<TextLine>()) { }

    public TextLayout(List<TextLine> runs)
    {
        this.runs = runs;
    }

    /// <summary>
    /// Returns the live list, so callers can add runs before layout; nothing here copies it.
    /// </summary>
    public List<TextLine> GetRuns()
    {
        return this.runs;
    }

    public float GetLineSpacing()
    {
        return this.lineSpacing;
    }

    public void SetLineSpacing(float value)
    {
        this.lineSpacing = value;
    }

    public float GetAscentPadding()
    {
        return this.ascentPadding;
    }

    public void SetAscentPadding(float value)
    {
        this.ascentPadding = value;
    }

    public float GetDescentPadding()
    {
        return this.descentPadding;
    }

    public void SetDescentPadding(float value)
    {
        this.descentPadding = value;
    }

    public float GetUnderlineWidth()
    {
        return this.underlineWidth;
    }

    public void SetUnderlineWidth(float value)
    {
        this.underlineWidth = value;
    }

    public float GetStrikeoutWidth()
    {
        return this.strikeoutWidth;
    }

    public void SetStrikeoutWidth(float value)
    {
        this.strikeoutWidth = value;
    }

    public float GetMaxLineWidth()
    {
        return this.maxLineWidth;
    }

    /// <summary>
    /// Private because the value only makes sense as the result of pass 1 in LayoutLines.
    /// </summary>
    private void SetMaxLineWidth(float value)
    {
        this.maxLineWidth = value;
    }

    public float GetBaseTextSize()
    {
        return this.baseTextSize;
    }

    public void SetBaseTextSize(float value)
    {
        this.baseTextSize = value;
    }

    public byte GetAlignment()
    {
        return this.alignment;
    }

    public void SetAlignment(byte value)
    {
        this.alignment = value;
    }

    public bool IsRightToLeft()
    {
        return this.rightToLeft;
    }

    public void SetRightToLeft(bool value)
    {
        this.rightToLeft = value;
    }

    public bool GetDisableJustify()
    {
        return this.disableJustify;
    }

    public void SetDisableJustify(bool value)
    {
        this.disableJustify = value;
    }

    public bool GetThrowOnOverflow()
    {
        return this.throwOnOverflow;
    }

    public void SetThrowOnOverflow(bool value)
    {
        this.throwOnOverflow = value;
    }

    public Neodynamic.SDK.Printing.Font GetFont()
    {
        return this.font;
    }

    public void SetFont(Neodynamic.SDK.Printing.Font value)
    {
        this.font = value;
    }

    /// <summary>
    /// Runs the full two-pass layout with a null canvas, so nothing is drawn but the same wrapping
    /// and heights are computed. It still updates rightToLeft and maxLineWidth on this instance. It
    /// reports zero lines and height 0 when there are no runs.
    /// </summary>
    public float MeasureWrappedText(SKPaint paint, float maxWidth, out int lineCount)
    {
        lineCount = 0;
        if (this.GetRuns().Count == 0)
        {
            return 0f;
        }
        Tuple<int, float> measured = this.LayoutLines(null, paint, 0f, 0f, maxWidth);
        lineCount = measured.Item1;
        return measured.Item2;
    }

    /// <summary>
    /// Returns (line count, total height). The line count comes from pass 2, and the height sums
    /// every line's ascent and descent plus lineSpacing between lines. A null paint or an empty run
    /// list gives (0, 0); a null canvas measures without drawing. Left and top place the block: top
    /// feeds the baselines, and left is added to every x position.
    /// </summary>
    public Tuple<int, float> LayoutLines(
      SKCanvas canvas,
      SKPaint paint,
      float left,
      float top,
      float maxWidth)
    {
        int lineCount;
        Tuple<int, float> result = new Tuple<int, float>(0, 0.0f);
        if (this.GetRuns().Count > 0)
        {
            if (paint != null)
            {
                // Alignment is expressed for left-to-right text and mirrored here when the layout
                // starts right-to-left. With rightToLeft set, alignment 0 becomes 2 and 2 becomes
                // 0, while 1 and 3 stay as they are.
                byte baseAlignment = this.GetAlignment();
                bool startRightToLeft = this.IsRightToLeft();
                if (startRightToLeft)
                {
                    if (this.GetAlignment() == 0)
                        baseAlignment = 2;
                    else if (this.GetAlignment() == 2)
                        baseAlignment = 0;
                }
                // These per-line lists are created once, outside the pass loop. Pass 1 fills them
                // and pass 2 only reads them through lineCount - 1, so both passes must produce
                // the same line breaks or pass 2 would read the wrong line's width and baseline.
                int pass = 1;
                List<string> lineTexts = new List<string>();
                List<float> lineWidths = new List<float>();
                List<float> lineAscents = new List<float>();
                List<float> lineDescents = new List<float>();
                List<float> baselines = new List<float>();
                List<SKTypeface> lineTypefaces = new List<SKTypeface>();
                List<float> lineTextSizes = new List<float>();
                lineCount = 0;
                // Two passes are needed because a line's drawing position depends on its final
                // width and baseline, and justification also looks at the following line's text,
                // which only pass 1 can know in advance.
                for (; pass <= 2; ++pass)
                {
                    lineCount = 0;
                    // Working lines are rebuilt from the runs on each pass, so that the reordering
                    // and the text rewriting done in pass 1 do not feed into pass 2's input.
                    List<TextLine> lines = new List<TextLine>();
                    for (int k = 0; k < this.GetRuns().Count; ++k)
                        lines.AddRange(this.GetRuns()[k].SplitLines());
                    int start = 0;
                    // Scans for maximal stretches of consecutive delimited entries that contain no
                    // line break. Each stretch is handled as one paragraph for line breaking and
                    // reordering; other entries are skipped one at a time.
                    while (start < lines.Count)
                    {
                        if (lines[start].GetIsLineBreak() || !lines[start].HasDelimiters())
                        {
                            ++start;
                        }
                        else
                        {
                            // Extends end while the next entry is also delimited and not a line
                            // break, so [start, end] is the whole group.
                            int end = start;
                            while (end + 1 < lines.Count && !lines[end + 1].GetIsLineBreak() && lines[end + 1].HasDelimiters())
                                ++end;
                            // Each delimited text loses its first five and last six characters.
                            // For example, a 20-character text keeps characters 5 to 13, nine in
                            // all, and those pieces are joined into the group's combined text.
                            List<string> segments = new List<string>();
                            for (int k = start; k <= end; ++k)
                            {
                                string raw = lines[k].GetText();
                                segments.Add(raw.Substring(5, raw.Length - 11));
                            }
                            string combined = string.Concat(segments);
                            if (combined.Length > 0)
                            {
                                // Counts how many leading characters of the combined text appear
                                // in a resource character set. If some do, but not the whole text,
                                // they are cut from the first segment and appended to the last
                                // one; for example, two such leading characters move from the
                                // front of segments[0] to the end of the final segment.
                                int lead = 0;
                                for (; lead < combined.Length && ResourceStrings2.GetString(1461139562).IndexOf(combined[lead]) >= 0; ++lead)
                                    ;
                                if (lead > 0 && lead < combined.Length)
                                {
                                    string prefix = combined.Substring(0, lead);
                                    segments[0] = segments[0].Substring(lead);
                                    segments[segments.Count - 1] += prefix;
                                    combined = string.Concat(segments);
                                }
                                // offsets[k] is where segment k starts in the combined text. For
                                // segments "ab" and "cde" this gives 0 and 2, with a total of 5.
                                // BreakIntoLines and ReorderRightToLeft use these offsets to map a
                                // character position back to its source run.
                                int[] offsets = new int[segments.Count];
                                int total = 0;
                                for (int k = 0; k < segments.Count; ++k)
                                {
                                    offsets[k] = total;
                                    total += segments[k].Length;
                                }
                                List<(int, string)> breaks = null;
                                // BreakIntoLines gets its own paint clone because MeasureSpan
                                // changes typeface and size while measuring. Any exception leaves
                                // breaks null, and the group then stays as it was, unreordered.
                                SKPaint measurePaint = paint.Clone();
                                try
                                {
                                    breaks = this.BreakIntoLines(combined, maxWidth, segments, offsets, lines, start, measurePaint);
                                }
                                catch (Exception)
                                {
                                    breaks = null;
                                }
                                finally
                                {
                                    if (measurePaint != null)
                                        measurePaint.Dispose();
                                }
                                // The reordered runs replace the group in place. end is moved to
                                // the last inserted entry so that scanning resumes after them, and
                                // the layout is switched to right-to-left for what follows.
                                if (breaks != null && breaks.Count > 0)
                                {
                                    List<TextLine> reordered = this.ReorderRightToLeft(lines, start, segments, offsets, breaks, combined);
                                    if (reordered != null && reordered.Count > 0)
                                    {
                                        lines.RemoveRange(start, end - start + 1);
                                        lines.InsertRange(start, reordered);
                                        end = start + reordered.Count - 1;
                                        this.SetRightToLeft(true);
                                    }
                                }
                            }
                            start = end + 1;
                        }
                    }
                    // Wrapping state for this pass. pending holds run text not yet placed,
                    // remaining is the width still free on the current line (0 forces a new line),
                    // consumed counts characters used by justified pieces, and cursorX is where
                    // the next justified piece starts.
                    string lineText = string.Empty;
                    StringBuilder pending = new StringBuilder();
                    float remaining = 0.0f;
                    float offsetX = 0.0f;
                    bool justify = false;
                    int consumed = 0;
                    float cursorX = 0.0f;
                    // runPaint is reconfigured for every run and disposed in the finally block, so
                    // the caller's paint only supplies defaults and is not changed here.
                    SKPaint runPaint = paint.Clone();
                    try
                    {
                        for (int i = 0; i < lines.Count; ++i)
                        {
                            // A line-break entry ends the current line by zeroing remaining. A new
                            // empty line is counted only when the break is first or follows
                            // another break, so one break after text just moves the next text
                            // down, while each further break adds a blank line.
                            if (lines[i].GetIsLineBreak())
                            {
                                lineText = string.Empty;
                                remaining = 0.0f;
                                if (i == 0 || lines[i - 1].GetIsLineBreak())
                                {
                                    ++lineCount;
                                    if (pass == 1)
                                    {
                                        if (lineCount > 1)
                                        {
                                            // Trailing spaces of the previous line are removed
                                            // from its recorded text. Their width is subtracted
                                            // again except under alignment 3, where the widths
                                            // came from word-only measurements that never included
                                            // spaces.
                                            int trimmed = 0;
                                            while (lineTexts[lineCount - 2].Length > 0 && lineTexts[lineCount - 2][lineTexts[lineCount - 2].Length - 1] == ' ')
                                            {
                                                lineTexts[lineCount - 2] = lineTexts[lineCount - 2].Remove(lineTexts[lineCount - 2].Length - 1, 1);
                                                ++trimmed;
                                            }
                                            if (trimmed > 0 && baseAlignment != 3)
                                            {
                                                SKPaint trimPaint = runPaint.Clone();
                                                try
                                                {
                                                    trimPaint.Typeface = lineTypefaces[lineCount - 2];
                                                    trimPaint.TextSize = lineTextSizes[lineCount - 2];
                                                    lineWidths[lineCount - 2] -= this.MeasureText(ResourceStrings2.GetString(1460771115).PadLeft(trimmed, ' '), trimPaint);
                                                }
                                                finally
                                                {
                                                    if (trimPaint != null)
                                                        trimPaint.Dispose();
                                                }
                                            }
                                        }
                                        // A blank line is recorded with a resource string as its
                                        // text. The justify check in pass 2 compares the next
                                        // line's text with the same string to decide whether a
                                        // line ends a paragraph.
                                        lineTexts.Add(ResourceStrings2.GetString(1460779081));
                                        lineWidths.Add(0.0f);
                                        lineAscents.Add(this.GetAscentPadding());
                                        lineDescents.Add(this.GetDescentPadding());
                                        lineTypefaces.Add(paint.Typeface);
                                        lineTextSizes.Add(paint.TextSize);
                                    }
                                }
                            }
                            else
                            {
                                // Bold and italic combine into one of four SKFontStyle values,
                                // which select the typeface through FontRegistry together with the
                                // run's font name, or else the layout font's name, or else the
                                // paint's family.
                                SKFontStyle style = SKFontStyle.Normal;
                                if (lines[i].GetIsBold())
                                {
                                    style = lines[i].GetIsItalic() ? SKFontStyle.BoldItalic : SKFontStyle.Bold;
                                }
                                else if (lines[i].GetIsItalic())
                                {
                                    style = SKFontStyle.Italic;
                                }
                                runPaint.Typeface = !string.IsNullOrWhiteSpace(lines[i].GetFontName()) ? FontRegistry.GetInstance().FindOrCreateTypeface(lines[i].GetFontName(), style) : FontRegistry.GetInstance().FindOrCreateTypeface(this.GetFont() != null ? this.GetFont().Name : paint.Typeface.FamilyName, style);
                                // A positive GetSpacing value sets the run size, scaled by
                                // baseTextSize when that is positive. A missing or non-positive
                                // value falls back to the paint's size.
                                float? size = lines[i].GetSpacing();
                                if (size.HasValue && size.Value > 0f)
                                {
                                    float scale = this.GetBaseTextSize() > 0f ? paint.TextSize / this.GetBaseTextSize() : 1f;
                                    runPaint.TextSize = size.Value * scale;
                                }
                                else
                                {
                                    runPaint.TextSize = paint.TextSize;
                                }
                                // The GetFontSize value, when present, is parsed as an SKColor for
                                // the text; otherwise the run is drawn in black.
                                if (!string.IsNullOrWhiteSpace(lines[i].GetFontSize()))
                                    runPaint.Color = SKColor.Parse(lines[i].GetFontSize());
                                else
                                    runPaint.Color = SKColors.Black;
                                if (lines[i].HasDelimiters())
                                {
                                    // Delimited text is unwrapped and passed through
                                    // TextEncoder.ReverseRun before it is measured and drawn. This
                                    // rewrites the run in place, and pass 2 works from fresh
                                    // splits of the runs.
                                    lines[i].SetText(TextEncoder.ReverseRun(lines[i].GetText().Substring(5, lines[i].GetText().Length - 11)));
                                    // Delimited runs switch the layout to right-to-left. Runs
                                    // marked by GetIsVisible switch it off. Other runs switch it
                                    // off only when the layout did not start right-to-left, so in
                                    // a right-to-left layout they keep whatever the last run left.
                                    this.SetRightToLeft(true);
                                }
                                else if (lines[i].GetIsVisible())
                                    this.SetRightToLeft(false);
                                else if (!startRightToLeft)
                                    this.SetRightToLeft(false);
                                // A run whose direction differs from the starting direction gets
                                // alignment 0 and 2 swapped back. For example, a left-to-right run
                                // inside a right-to-left layout with alignment 0 is placed at the
                                // right.
                                bool runRightToLeft = this.IsRightToLeft() || lines[i].GetIsVisible();
                                byte runAlignment = baseAlignment;
                                if (runRightToLeft != startRightToLeft)
                                {
                                    if (runAlignment == 0)
                                        runAlignment = 2;
                                    else if (runAlignment == 2)
                                        runAlignment = 0;
                                }
                                this.shiftRightAligned = lines[i].GetIsVisible() && runAlignment == 2;
                                // The run text is appended to pending and placed in pieces. Each
                                // iteration either places all of pending on the current line or
                                // places the part that fits and starts a new line.
                                pending.Append(lines[i].GetText());
                                while (pending.Length > 0)
                                {
                                    // remaining == 0 means the next piece needs a fresh line. The
                                    // line count grows, the per-line counters reset, and cursorX
                                    // starts at the right edge when the layout is right-to-left.
                                    if (remaining == 0.0f)
                                    {
                                        remaining = maxWidth;
                                        ++lineCount;
                                        offsetX = 0.0f;
                                        consumed = 0;
                                        cursorX = this.IsRightToLeft() ? maxWidth : 0.0f;
                                        // Pass 1 trims the previous line and opens a new record
                                        // seeded with the padding values, in the same way as the
                                        // line-break path above.
                                        if (pass == 1)
                                        {
                                            if (lineCount > 1)
                                            {
                                                int trimmed = 0;
                                                while (lineTexts[lineCount - 2].Length > 0 && lineTexts[lineCount - 2][lineTexts[lineCount - 2].Length - 1] == ' ')
                                                {
                                                    lineTexts[lineCount - 2] = lineTexts[lineCount - 2].Remove(lineTexts[lineCount - 2].Length - 1, 1);
                                                    ++trimmed;
                                                }
                                                if (trimmed > 0 && baseAlignment != 3)
                                                {
                                                    SKPaint trimPaint = runPaint.Clone();
                                                    try
                                                    {
                                                        trimPaint.Typeface = lineTypefaces[lineCount - 2];
                                                        trimPaint.TextSize = lineTextSizes[lineCount - 2];
                                                        lineWidths[lineCount - 2] -= this.MeasureText(ResourceStrings2.GetString(1460771115).PadLeft(trimmed, ' '), trimPaint);
                                                    }
                                                    finally
                                                    {
                                                        if (trimPaint != null)
                                                            trimPaint.Dispose();
                                                    }
                                                }
                                            }
                                            lineTexts.Add(string.Empty);
                                            lineWidths.Add(0.0f);
                                            lineAscents.Add(this.GetAscentPadding());
                                            lineDescents.Add(this.GetDescentPadding());
                                            lineTypefaces.Add(paint.Typeface);
                                            lineTextSizes.Add(paint.TextSize);
                                        }
                                    }
                                    // FitText returns the longest prefix of pending that measures
                                    // within remaining, and never less than one character for
                                    // non-empty text.
                                    long fitLength = this.FitText(pending.ToString(), remaining, runPaint).Length;
                                    if (fitLength == 0L)
                                    {
                                        remaining = 0.0f;
                                    }
                                    else if (pending.Length <= fitLength)
                                    {
                                        lineText = this.IsRightToLeft() ? TextEncoder.ReverseRun(pending.ToString()) : pending.ToString();
                                        if (pass == 1)
                                        {
                                            // Pass 1 adds the piece to the line text and its width
                                            // plus 0.5. Under alignment 3 the width counts words
                                            // only, so justification can share out the space
                                            // between them. The line's ascent and descent become
                                            // the maxima over its runs, and the last run's
                                            // typeface and size are kept for later trimming.
                                            lineTexts[lineCount - 1] += lineText;
                                            if (baseAlignment == 3)
                                                lineWidths[lineCount - 1] = lineWidths[lineCount - 1] + ((this.IsRightToLeft() ? this.MeasureAllWords(lineText, runPaint) : this.MeasureWords(lineText, runPaint)) + 0.5f);
                                            else
                                                lineWidths[lineCount - 1] += this.MeasureText(lineText, runPaint) + 0.5f;
                                            float ascent = Math.Abs(runPaint.FontMetrics.Ascent);
                                            float descent = runPaint.FontMetrics.Descent;
                                            if (ascent > lineAscents[lineCount - 1])
                                                lineAscents[lineCount - 1] = ascent;
                                            if (descent > lineDescents[lineCount - 1])
                                                lineDescents[lineCount - 1] = descent;
                                            lineTypefaces[lineCount - 1] = runPaint.Typeface;
                                            lineTextSizes[lineCount - 1] = runPaint.TextSize;
                                        }
                                        if (pass == 2)
                                        {
                                            // The alignment is recomputed per piece with the
                                            // current direction flag and the run's GetIsVisible
                                            // mark, and mirrored when that direction differs from
                                            // the starting one.
                                            byte lineAlignment = baseAlignment;
                                            if ((this.IsRightToLeft() || lines[i].GetIsVisible()) != startRightToLeft)
                                            {
                                                if (baseAlignment == 0)
                                                    lineAlignment = 2;
                                                else if (baseAlignment == 2)
                                                    lineAlignment = 0;
                                            }
                                            // Offsets are taken from the recorded line width. With
                                            // maxWidth 200 and a width of 150, alignment 1 gives
                                            // 25 and alignment 2 gives 50, or 49 when
                                            // shiftRightAligned is set.
                                            if (lineAlignment == 0)
                                                offsetX = 0.0f;
                                            if (lineAlignment == 1)
                                                offsetX = (maxWidth - lineWidths[lineCount - 1]) / 2f;
                                            else if (lineAlignment == 2)
                                            {
                                                offsetX = maxWidth - lineWidths[lineCount - 1];
                                                if (this.shiftRightAligned)
                                                    --offsetX;
                                            }
                                            else if (lineAlignment == 3)
                                            {
                                                // A line is not stretched when it is the last line,
                                                // when the next line is the blank-line marker, or
                                                // when its text is one character long. Such a line
                                                // is placed at the right edge in right-to-left or
                                                // marked runs, and at 0 otherwise. With
                                                // justification disabled every line is stretched.
                                                if (!this.GetDisableJustify())
                                                {
                                                    if (lineCount == lineTexts.Count || lineTexts[lineCount] == ResourceStrings2.GetString(1460779081) || lineTexts[lineCount - 1].Length == 1)
                                                    {
                                                        if (this.IsRightToLeft() || lines[i].GetIsVisible())
                                                            offsetX = maxWidth - (int)(this.MeasureText(lineTexts[lineCount - 1], runPaint) + 0.5f);
                                                        else
                                                            offsetX = 0.0f;
                                                    }
                                                    else
                                                        justify = true;
                                                }
                                                else
                                                    justify = true;
                                            }
                                            if (justify)
                                            {
                                                // The gap between words is the free width divided by
                                                // the number of gaps in the whole line, rounded down
                                                // to a half unit. For example, 30 free over 3 gaps
                                                // gives 10, 31 gives 10.33 and so 10, and 31.8 gives
                                                // 10.6 and so 10.5.
                                                int wordCount = Regex.Replace(lineTexts[lineCount - 1], ResourceStrings2.GetString(1461133957), ResourceStrings2.GetString(1460771115)).Trim().Split(' ').Length;
                                                float gap = (maxWidth - lineWidths[lineCount - 1]) / (wordCount - 1);
                                                if (gap - (int)gap >= 0.5f)
                                                    gap = (int)gap + 0.5f;
                                                else
                                                    gap = (int)gap;
                                                // Only this piece's words are drawn here. They are
                                                // reversed under right-to-left so that the walk
                                                // below, which goes leftward from the cursor, meets
                                                // them in reading order.
                                                string[] words = Regex.Replace(lineText, ResourceStrings2.GetString(1461133957), ResourceStrings2.GetString(1460771115)).Trim().Split(' ');
                                                if (this.IsRightToLeft())
                                                    Array.Reverse(words);
                                                // Right-to-left and marked runs are placed from
                                                // right to left. A marked run in a left-to-right
                                                // layout is anchored: its walk starts at cursorX
                                                // plus the run's full justified width, so it fills
                                                // leftwards into the space it occupies.
                                                bool fromRight = this.IsRightToLeft() || lines[i].GetIsVisible();
                                                bool anchored = lines[i].GetIsVisible() && !this.IsRightToLeft();
                                                float startX;
                                                if (anchored)
                                                {
                                                    float runWidth = this.MeasureWords(lineText, runPaint) + (words.Length - 1) * gap;
                                                    startX = cursorX + runWidth;
                                                }
                                                else
                                                    startX = cursorX;
                                                offsetX = startX;
                                                // Moving leftwards, each word steps back by its own
                                                // width and, after the first, by one gap. Moving
                                                // rightwards, each word after the first steps
                                                // forward by the previous word's width plus a gap.
                                                for (int w = 0; w < words.Length; ++w)
                                                {
                                                    if (fromRight)
                                                    {
                                                        offsetX -= this.MeasureText(words[w], runPaint);
                                                        if (w > 0)
                                                            offsetX -= gap;
                                                    }
                                                    else if (w > 0)
                                                        offsetX += this.MeasureText(words[w - 1], runPaint) + gap;
                                                    // A background colour fills a rectangle from ascent
                                                    // above the baseline to descent below, as wide as
                                                    // the word, drawn before the text so that the glyphs
                                                    // stay on top.
                                                    if (!string.IsNullOrWhiteSpace(lines[i].GetColor()))
                                                    {
                                                        SKPaint backgroundPaint = runPaint.Clone();
                                                        try
                                                        {
                                                            backgroundPaint.IsAntialias = false;
                                                            backgroundPaint.IsStroke = true;
                                                            backgroundPaint.Style = SKPaintStyle.Fill;
                                                            backgroundPaint.Color = SKColor.Parse(lines[i].GetColor());
                                                            float ascent = Math.Abs(backgroundPaint.FontMetrics.Ascent);
                                                            float height = ascent + backgroundPaint.FontMetrics.Descent;
                                                            if (canvas != null)
                                                                canvas.DrawRect(left + offsetX, baselines[lineCount - 1] - ascent, this.MeasureText(words[w], backgroundPaint), height, backgroundPaint);
                                                        }
                                                        finally
                                                        {
                                                            if (backgroundPaint != null)
                                                                backgroundPaint.Dispose();
                                                        }
                                                    }
                                                    this.DrawRunText(words[w], left + offsetX, baselines[lineCount - 1], runPaint, canvas);
                                                    // The underline starts one gap before every word but
                                                    // the first, so that the underlines of a justified
                                                    // line join up. Its depth below the baseline is the
                                                    // font's underline position when known, else
                                                    // runPaint's stroke width.
                                                    if (lines[i].GetIsUnderlined())
                                                    {
                                                        SKPaint underlinePaint = runPaint.Clone();
                                                        try
                                                        {
                                                            underlinePaint.IsAntialias = false;
                                                            underlinePaint.IsStroke = true;
                                                            underlinePaint.StrokeWidth = this.GetUnderlineWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetUnderlineWidth();
                                                            float underlineOffset = runPaint.StrokeWidth;
                                                            float? position = runPaint.FontMetrics.UnderlinePosition;
                                                            if (position.HasValue)
                                                                underlineOffset = Math.Abs(position.Value);
                                                            if (canvas != null)
                                                                canvas.DrawLine(left + offsetX - (w == 0 ? 0.0f : gap), baselines[lineCount - 1] + underlineOffset, left + offsetX + this.MeasureText(words[w], runPaint), baselines[lineCount - 1] + underlineOffset, underlinePaint);
                                                        }
                                                        finally
                                                        {
                                                            if (underlinePaint != null)
                                                                underlinePaint.Dispose();
                                                        }
                                                    }
                                                    // The strikeout is drawn one third of the ascent
                                                    // above the baseline and, like the underline,
                                                    // bridges the gap before each word after the first.
                                                    if (lines[i].GetIsCentered())
                                                    {
                                                        SKPaint strikePaint = runPaint.Clone();
                                                        try
                                                        {
                                                            strikePaint.IsAntialias = false;
                                                            strikePaint.IsStroke = true;
                                                            strikePaint.StrokeWidth = this.GetStrikeoutWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetStrikeoutWidth();
                                                            float strikeOffset = Math.Abs(runPaint.FontMetrics.Ascent) / 3f;
                                                            if (canvas != null)
                                                                canvas.DrawLine(left + offsetX - (w == 0 ? 0.0f : gap), baselines[lineCount - 1] - strikeOffset, left + offsetX + this.MeasureText(words[w], runPaint), baselines[lineCount - 1] - strikeOffset, strikePaint);
                                                        }
                                                        finally
                                                        {
                                                            if (strikePaint != null)
                                                                strikePaint.Dispose();
                                                        }
                                                    }
                                                    // consumed advances by each word plus one separator.
                                                    // For a marked run, the separator is left off its
                                                    // last word, except when the piece is only blank
                                                    // text; this keeps consumed aligned with the
                                                    // recorded line text when checking whether a space
                                                    // follows.
                                                    bool blankRun = lines[i].GetIsVisible() && string.IsNullOrWhiteSpace(lineText) && lineText.Length > 0;
                                                    bool lastWord = lines[i].GetIsVisible() && !blankRun && w == words.Length - 1;
                                                    consumed += words[w].Length + (lastWord ? 0 : 1);
                                                }
                                                // After the last word the walk position moves past
                                                // it and, when the recorded line continues with a
                                                // space, past one more gap. cursorX then carries on
                                                // from there, or from the anchored start for
                                                // anchored runs.
                                                offsetX += this.MeasureText(words[words.Length - 1], runPaint);
                                                if (consumed < lineTexts[lineCount - 1].Length && lineTexts[lineCount - 1][consumed - 1] == ' ')
                                                    offsetX += gap;
                                                cursorX = anchored ? startX : offsetX;
                                                if (anchored && consumed < lineTexts[lineCount - 1].Length && lineTexts[lineCount - 1][consumed - 1] == ' ')
                                                    cursorX += gap;
                                                justify = false;
                                            }
                                            else
                                            {
                                                // Without justification the piece is drawn at the
                                                // alignment offset plus the width already used on
                                                // the line. For example, offset 10, maxWidth 200 and
                                                // remaining 120 put it at left + 90.
                                                int drawLine = lineCount;
                                                if (!string.IsNullOrWhiteSpace(lines[i].GetColor()))
                                                {
                                                    SKPaint backgroundPaint = runPaint.Clone();
                                                    try
                                                    {
                                                        backgroundPaint.IsAntialias = false;
                                                        backgroundPaint.IsStroke = true;
                                                        backgroundPaint.Style = SKPaintStyle.Fill;
                                                        backgroundPaint.Color = SKColor.Parse(lines[i].GetColor());
                                                        float ascent = Math.Abs(backgroundPaint.FontMetrics.Ascent);
                                                        float height = ascent + backgroundPaint.FontMetrics.Descent;
                                                        if (canvas != null)
                                                            canvas.DrawRect(left + offsetX + (maxWidth - remaining), baselines[drawLine - 1] - ascent, this.MeasureText(lineText, backgroundPaint), height, backgroundPaint);
                                                    }
                                                    finally
                                                    {
                                                        if (backgroundPaint != null)
                                                            backgroundPaint.Dispose();
                                                    }
                                                }
                                                this.DrawRunText(lineText, left + offsetX + (maxWidth - remaining), baselines[drawLine - 1], runPaint, canvas);
                                                if (lines[i].GetIsUnderlined())
                                                {
                                                    SKPaint underlinePaint = runPaint.Clone();
                                                    try
                                                    {
                                                        underlinePaint.IsAntialias = false;
                                                        underlinePaint.IsStroke = true;
                                                        underlinePaint.StrokeWidth = this.GetUnderlineWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetUnderlineWidth();
                                                        float underlineOffset = runPaint.StrokeWidth;
                                                        float? position = runPaint.FontMetrics.UnderlinePosition;
                                                        if (position.HasValue)
                                                            underlineOffset = Math.Abs(position.Value);
                                                        if (canvas != null)
                                                            canvas.DrawLine(left + offsetX + (maxWidth - remaining), baselines[lineCount - 1] + underlineOffset, left + offsetX + (maxWidth - remaining) + this.MeasureText(lineText, runPaint), baselines[lineCount - 1] + underlineOffset, underlinePaint);
                                                    }
                                                    finally
                                                    {
                                                        if (underlinePaint != null)
                                                            underlinePaint.Dispose();
                                                    }
                                                }
                                                if (lines[i].GetIsCentered())
                                                {
                                                    SKPaint strikePaint = runPaint.Clone();
                                                    try
                                                    {
                                                        strikePaint.IsAntialias = false;
                                                        strikePaint.IsStroke = true;
                                                        strikePaint.StrokeWidth = this.GetStrikeoutWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetStrikeoutWidth();
                                                        float strikeOffset = Math.Abs(runPaint.FontMetrics.Ascent) / 3f;
                                                        if (canvas != null)
                                                            canvas.DrawLine(left + offsetX + (maxWidth - remaining), baselines[lineCount - 1] - strikeOffset, left + offsetX + (maxWidth - remaining) + this.MeasureText(lineText, runPaint), baselines[lineCount - 1] - strikeOffset, strikePaint);
                                                    }
                                                    finally
                                                    {
                                                        if (strikePaint != null)
                                                            strikePaint.Dispose();
                                                    }
                                                }
                                            }
                                        }
                                        // The whole of pending has been placed. remaining shrinks
                                        // by the piece width and, being non-zero in general, lets
                                        // the next run continue on the same line.
                                        pending.Clear();
                                        remaining -= this.MeasureText(lineText, runPaint);
                                    }
                                    else
                                    {
                                        // Only part of pending fits. If the cut falls inside a
                                        // word, it is moved back to the last space within the
                                        // fitted part, so that whole words wrap.
                                        if (pending[(int)fitLength] != ' ')
                                        {
                                            int lastSpace = pending.ToString().Substring(0, (int)fitLength).LastIndexOf(' ');
                                            if (lastSpace > 0)
                                                fitLength = lastSpace;
                                            else
                                            {
                                                // No space to break at inside the fitted part. A
                                                // space only at position 0 means pending begins with
                                                // spaces, which are dropped before looking for the
                                                // first space.
                                                if (lastSpace == 0)
                                                {
                                                    while (pending.Length > 0 && pending[0] == ' ')
                                                        pending.Remove(0, 1);
                                                }
                                                int firstSpace = pending.ToString().Substring(0, (int)fitLength).IndexOf(' ');
                                                // A single word is too long for the rest of the
                                                // line. If the line already holds text, the word
                                                // moves to a new line; on a fresh line it either
                                                // throws, when throwOnOverflow is set, or is broken
                                                // after the characters that fit.
                                                if (firstSpace == -1)
                                                {
                                                    if (remaining != maxWidth)
                                                    {
                                                        remaining = 0.0f;
                                                        continue;
                                                    }
                                                    if (this.GetThrowOnOverflow())
                                                        throw new ArgumentException();
                                                }
                                                else if (this.MeasureText(pending.ToString().Substring(0, firstSpace), runPaint) < maxWidth)
                                                {
                                                    if (this.GetThrowOnOverflow())
                                                        throw new ArgumentException();
                                                    remaining = 0.0f;
                                                    continue;
                                                }
                                            }
                                        }
                                        // The placed part drops trailing spaces, and is reversed
                                        // under right-to-left, before it is recorded and drawn.
                                        lineText = this.IsRightToLeft() ? TextEncoder.ReverseRun(pending.ToString().Substring(0, (int)fitLength).TrimEnd(' ')) : pending.ToString().Substring(0, (int)fitLength).TrimEnd(' ');
                                        if (pass == 1)
                                        {
                                            lineTexts[lineCount - 1] += lineText;
                                            if (baseAlignment == 3)
                                                lineWidths[lineCount - 1] = lineWidths[lineCount - 1] + ((this.IsRightToLeft() ? this.MeasureAllWords(lineText, runPaint) : this.MeasureWords(lineText, runPaint)) + 0.5f);
                                            else
                                                lineWidths[lineCount - 1] += this.MeasureText(lineText, runPaint) + 0.5f;
                                            float ascent = Math.Abs(runPaint.FontMetrics.Ascent);
                                            float descent = runPaint.FontMetrics.Descent;
                                            if (ascent > lineAscents[lineCount - 1])
                                                lineAscents[lineCount - 1] = ascent;
                                            if (descent > lineDescents[lineCount - 1])
                                                lineDescents[lineCount - 1] = descent;
                                            lineTypefaces[lineCount - 1] = runPaint.Typeface;
                                            lineTextSizes[lineCount - 1] = runPaint.TextSize;
                                        }
                                        if (pass == 2)
                                        {
                                            byte lineAlignment = baseAlignment;
                                            if ((this.IsRightToLeft() || lines[i].GetIsVisible()) != startRightToLeft)
                                            {
                                                if (baseAlignment == 0)
                                                    lineAlignment = 2;
                                                else if (baseAlignment == 2)
                                                    lineAlignment = 0;
                                            }
                                            if (lineAlignment == 0)
                                                offsetX = 0.0f;
                                            if (lineAlignment == 1)
                                                offsetX = (maxWidth - lineWidths[lineCount - 1]) / 2f;
                                            else if (lineAlignment == 2)
                                            {
                                                offsetX = maxWidth - lineWidths[lineCount - 1];
                                                if (this.shiftRightAligned)
                                                    --offsetX;
                                            }
                                            else if (lineAlignment == 3)
                                            {
                                                if (!this.GetDisableJustify())
                                                {
                                                    if (lineCount == lineTexts.Count || lineTexts[lineCount] == ResourceStrings2.GetString(1460779081) || lineTexts[lineCount - 1].Length == 1)
                                                    {
                                                        if (this.IsRightToLeft() || lines[i].GetIsVisible())
                                                            offsetX = maxWidth - (int)(this.MeasureText(lineTexts[lineCount - 1], runPaint) + 0.5f);
                                                        else
                                                            offsetX = 0.0f;
                                                    }
                                                    else
                                                        justify = true;
                                                }
                                                else
                                                    justify = true;
                                            }
                                            if (justify)
                                            {
                                                int wordCount = Regex.Replace(lineTexts[lineCount - 1], ResourceStrings2.GetString(1461133957), ResourceStrings2.GetString(1460771115)).Trim().Split(' ').Length;
                                                float gap = (maxWidth - lineWidths[lineCount - 1]) / (wordCount - 1);
                                                if (gap - (int)gap >= 0.5f)
                                                    gap = (int)gap + 0.5f;
                                                else
                                                    gap = (int)gap;
                                                string[] words = Regex.Replace(lineText, ResourceStrings2.GetString(1461133957), ResourceStrings2.GetString(1460771115)).Trim().Split(' ');
                                                if (this.IsRightToLeft())
                                                    Array.Reverse(words);
                                                bool fromRight = this.IsRightToLeft() || lines[i].GetIsVisible();
                                                bool anchored = lines[i].GetIsVisible() && !this.IsRightToLeft();
                                                float startX;
                                                if (anchored)
                                                {
                                                    float runWidth = this.MeasureWords(lineText, runPaint) + (words.Length - 1) * gap;
                                                    startX = cursorX + runWidth;
                                                }
                                                else
                                                    startX = cursorX;
                                                offsetX = startX;
                                                for (int w = 0; w < words.Length; ++w)
                                                {
                                                    if (fromRight)
                                                    {
                                                        offsetX -= this.MeasureText(words[w], runPaint);
                                                        if (w > 0)
                                                            offsetX -= gap;
                                                    }
                                                    else if (w > 0)
                                                        offsetX += this.MeasureText(words[w - 1], runPaint) + gap;
                                                    if (!string.IsNullOrWhiteSpace(lines[i].GetColor()))
                                                    {
                                                        SKPaint backgroundPaint = runPaint.Clone();
                                                        try
                                                        {
                                                            backgroundPaint.IsAntialias = false;
                                                            backgroundPaint.IsStroke = true;
                                                            backgroundPaint.Style = SKPaintStyle.Fill;
                                                            backgroundPaint.Color = SKColor.Parse(lines[i].GetColor());
                                                            float ascent = Math.Abs(backgroundPaint.FontMetrics.Ascent);
                                                            float height = ascent + backgroundPaint.FontMetrics.Descent;
                                                            if (canvas != null)
                                                                canvas.DrawRect(left + offsetX, baselines[lineCount - 1] - ascent, this.MeasureText(words[w], backgroundPaint), height, backgroundPaint);
                                                        }
                                                        finally
                                                        {
                                                            if (backgroundPaint != null)
                                                                backgroundPaint.Dispose();
                                                        }
                                                    }
                                                    this.DrawRunText(words[w], left + offsetX, baselines[lineCount - 1], runPaint, canvas);
                                                    if (lines[i].GetIsUnderlined())
                                                    {
                                                        SKPaint underlinePaint = runPaint.Clone();
                                                        try
                                                        {
                                                            underlinePaint.IsAntialias = false;
                                                            underlinePaint.IsStroke = true;
                                                            underlinePaint.StrokeWidth = this.GetUnderlineWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetUnderlineWidth();
                                                            float underlineOffset = runPaint.StrokeWidth;
                                                            float? position = runPaint.FontMetrics.UnderlinePosition;
                                                            if (position.HasValue)
                                                                underlineOffset = Math.Abs(position.Value);
                                                            if (canvas != null)
                                                                canvas.DrawLine(left + offsetX - (w == 0 ? 0.0f : gap), baselines[lineCount - 1] + underlineOffset, left + offsetX + this.MeasureText(words[w], runPaint), baselines[lineCount - 1] + underlineOffset, underlinePaint);
                                                        }
                                                        finally
                                                        {
                                                            if (underlinePaint != null)
                                                                underlinePaint.Dispose();
                                                        }
                                                    }
                                                    if (lines[i].GetIsCentered())
                                                    {
                                                        SKPaint strikePaint = runPaint.Clone();
                                                        try
                                                        {
                                                            strikePaint.IsAntialias = false;
                                                            strikePaint.IsStroke = true;
                                                            strikePaint.StrokeWidth = this.GetStrikeoutWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetStrikeoutWidth();
                                                            float strikeOffset = Math.Abs(runPaint.FontMetrics.Ascent) / 3f;
                                                            if (canvas != null)
                                                                canvas.DrawLine(left + offsetX - (w == 0 ? 0.0f : gap), baselines[lineCount - 1] - strikeOffset, left + offsetX + this.MeasureText(words[w], runPaint), baselines[lineCount - 1] - strikeOffset, strikePaint);
                                                        }
                                                        finally
                                                        {
                                                            if (strikePaint != null)
                                                                strikePaint.Dispose();
                                                        }
                                                    }
                                                    bool blankRun = lines[i].GetIsVisible() && string.IsNullOrWhiteSpace(lineText) && lineText.Length > 0;
                                                    bool lastWord = lines[i].GetIsVisible() && !blankRun && w == words.Length - 1;
                                                    consumed += words[w].Length + (lastWord ? 0 : 1);
                                                }
                                                offsetX += this.MeasureText(words[words.Length - 1], runPaint);
                                                if (consumed < lineTexts[lineCount - 1].Length && lineTexts[lineCount - 1][consumed - 1] == ' ')
                                                    offsetX += gap;
                                                cursorX = anchored ? startX : offsetX;
                                                if (anchored && consumed < lineTexts[lineCount - 1].Length && lineTexts[lineCount - 1][consumed - 1] == ' ')
                                                    cursorX += gap;
                                                justify = false;
                                            }
                                            else
                                            {
                                                int drawLine = lineCount;
                                                if (!string.IsNullOrWhiteSpace(lines[i].GetColor()))
                                                {
                                                    SKPaint backgroundPaint = runPaint.Clone();
                                                    try
                                                    {
                                                        backgroundPaint.IsAntialias = false;
                                                        backgroundPaint.IsStroke = true;
                                                        backgroundPaint.Style = SKPaintStyle.Fill;
                                                        backgroundPaint.Color = SKColor.Parse(lines[i].GetColor());
                                                        float ascent = Math.Abs(backgroundPaint.FontMetrics.Ascent);
                                                        float height = ascent + backgroundPaint.FontMetrics.Descent;
                                                        if (canvas != null)
                                                            canvas.DrawRect(left + offsetX + (maxWidth - remaining), baselines[drawLine - 1] - ascent, this.MeasureText(lineText, backgroundPaint), height, backgroundPaint);
                                                    }
                                                    finally
                                                    {
                                                        if (backgroundPaint != null)
                                                            backgroundPaint.Dispose();
                                                    }
                                                }
                                                this.DrawRunText(lineText, left + offsetX + (maxWidth - remaining), baselines[drawLine - 1], runPaint, canvas);
                                                if (lines[i].GetIsUnderlined())
                                                {
                                                    SKPaint underlinePaint = runPaint.Clone();
                                                    try
                                                    {
                                                        underlinePaint.IsAntialias = false;
                                                        underlinePaint.IsStroke = true;
                                                        underlinePaint.StrokeWidth = this.GetUnderlineWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetUnderlineWidth();
                                                        float underlineOffset = runPaint.StrokeWidth;
                                                        float? position = runPaint.FontMetrics.UnderlinePosition;
                                                        if (position.HasValue)
                                                            underlineOffset = Math.Abs(position.Value);
                                                        if (canvas != null)
                                                            canvas.DrawLine(left + offsetX + (maxWidth - remaining), baselines[lineCount - 1] + underlineOffset, left + offsetX + (maxWidth - remaining) + this.MeasureText(lineText, runPaint), baselines[lineCount - 1] + underlineOffset, underlinePaint);
                                                    }
                                                    finally
                                                    {
                                                        if (underlinePaint != null)
                                                            underlinePaint.Dispose();
                                                    }
                                                }
                                                if (lines[i].GetIsCentered())
                                                {
                                                    SKPaint strikePaint = runPaint.Clone();
                                                    try
                                                    {
                                                        strikePaint.IsAntialias = false;
                                                        strikePaint.IsStroke = true;
                                                        strikePaint.StrokeWidth = this.GetStrikeoutWidth() <= 0f ? (int)(runPaint.TextSize * 0.1f + 0.5f) : this.GetStrikeoutWidth();
                                                        float strikeOffset = Math.Abs(runPaint.FontMetrics.Ascent) / 3f;
                                                        if (canvas != null)
                                                            canvas.DrawLine(left + offsetX + (maxWidth - remaining), baselines[lineCount - 1] - strikeOffset, left + offsetX + (maxWidth - remaining) + this.MeasureText(lineText, runPaint), baselines[lineCount - 1] - strikeOffset, strikePaint);
                                                    }
                                                    finally
                                                    {
                                                        if (strikePaint != null)
                                                            strikePaint.Dispose();
                                                    }
                                                }
                                            }
                                        }
                                        // The line is now full. The placed characters leave
                                        // pending and any leading spaces of the rest are dropped,
                                        // so the next line does not start with a space.
                                        remaining = 0.0f;
                                        if (fitLength <= pending.Length)
                                            pending.Remove(0, (int)fitLength);
                                        if (pending.Length > 0 && remaining == 0.0f)
                                        {
                                            while (pending.Length > 0 && pending[0] == ' ')
                                                pending.Remove(0, 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (runPaint != null)
                            runPaint.Dispose();
                    }
                    // Baselines start at top minus ascentPadding, plus each line's ascent, and
                    // each following line is stepped down by the previous ascent, descent and
                    // lineSpacing. For example, top 100, padding 2, ascents 10 and 12, descents 3
                    // and 4 and spacing 5 give baselines 108 and 128.
                    if (pass == 1)
                    {
                        baselines.Clear();
                        float baseline = top - this.GetAscentPadding();
                        for (int k = 0; k < lineAscents.Count; ++k)
                        {
                            baselines.Add(baseline + lineAscents[k]);
                            baseline += lineAscents[k] + lineDescents[k] + this.GetLineSpacing();
                        }
                        this.SetMaxLineWidth(lineWidths.Count > 0 ? lineWidths.Max() : 0.0f);
                    }
                }
                // The height sums ascent and descent over the lines both passes know about, plus
                // lineSpacing between them. The example above gives 10 + 3 + 12 + 4 + 5 = 34.
                float totalHeight = 0.0f;
                for (int k = 0; k < lineCount && k < lineAscents.Count; ++k)
                    totalHeight += lineAscents[k] + lineDescents[k];
                if (lineCount > 1)
                    totalHeight += (lineCount - 1) * this.GetLineSpacing();
                result = new Tuple<int, float>(lineCount, totalHeight);
            }
        }
        return result;
    }

    /// <summary>
    /// Each shaper value is cut to 16 bits and written as two bytes in the machine's byte order,
    /// which is the layout SkiaSharp reads when TextEncoding is GlyphId.
    /// </summary>
    private byte[] ToGlyphBytes(uint[] codepoints)
    {
        return codepoints.Select(codepoint => BitConverter.GetBytes((ushort)codepoint)).SelectMany(bytes => bytes).ToArray();
    }

    /// <summary>
    /// Sums the widths of the words only: the resource pattern is replaced, the text is trimmed and
    /// split on spaces, and empty pieces from repeated spaces are skipped. For example, "a  b"
    /// measures as "a" plus "b".
    /// </summary>
    private float MeasureWords(string text, SKPaint paint)
    {
        string[] words = Regex.Replace(text, ResourceStrings2.GetString(1461133957), ResourceStrings2.GetString(1460771115)).Trim().Split(' ');
        float width = 0.0f;
        foreach (string word in words)
        {
            if (word.Length > 0)
                width += this.MeasureText(word, paint);
        }
        return width;
    }

    /// <summary>
    /// Returns 0 for null or empty text. Right-to-left text is measured directly by SKPaint; other
    /// text is shaped with HarfBuzz and measured by glyph id, falling back to the direct measure if
    /// shaping throws. Under right-to-left with alignment 2 the result is one unit wider.
    /// </summary>
    private float MeasureText(string text, SKPaint paint)
    {
        if (string.IsNullOrEmpty(text))
            return 0.0f;
        // This sets SubpixelText on the paint that was passed in, so the caller's paint keeps that
        // setting.
        paint.SubpixelText = true;
        // An all-space text counts its spaces once, as leading. "  ab " gives 2 leading and 1
        // trailing, while "   " gives 3 leading and 0 trailing.
        int leadingSpaces = text.Length - text.TrimStart(' ').Length;
        int trailingSpaces = leadingSpaces == text.Length ? 0 : text.Length - text.TrimEnd(' ').Length;
        float spaceExtra = 0.0f;
        SKRect bounds = SKRect.Empty;
        // The width is the larger of the advance and the right edge of the glyph bounds, so an
        // overhanging last glyph is included. Edge spaces add a per-space amount taken from the
        // difference between the widths of two resource strings.
        if (this.IsRightToLeft())
        {
            if (leadingSpaces > 0 || trailingSpaces > 0)
                spaceExtra = (paint.MeasureText(ResourceStrings2.GetString(1461133974)) - paint.MeasureText(ResourceStrings2.GetString(1460779072))) * (leadingSpaces + trailingSpaces);
            return Math.Max(paint.MeasureText(text, ref bounds), bounds.Right) + spaceExtra + (this.IsRightToLeft() && this.GetAlignment() == 2 ? 1f : 0.0f);
        }
        try
        {
            float width;
            SKPaint shapingPaint = paint.Clone();
            try
            {
                // The shaper gives glyph ids and positions. The extent is the last glyph's x
                // position plus its own bounds.Right, and the larger of that and the plain advance
                // is used. It is only used when there is one position per glyph.
                SKShaper.Result shaped = FontRegistry.GetInstance().GetShaper(paint.Typeface).Shape(text, shapingPaint);
                shapingPaint.TextEncoding = SKTextEncoding.GlyphId;
                float advance = shapingPaint.MeasureText(this.ToGlyphBytes(shaped.Codepoints), ref bounds);
                float extent = advance;
                if (shaped.Points != null && shaped.Points.Length > 0 && shaped.Codepoints != null && shaped.Codepoints.Length == shaped.Points.Length)
                {
                    SKRect lastBounds = SKRect.Empty;
                    shapingPaint.MeasureText(this.ToGlyphBytes(new uint[1] { shaped.Codepoints[shaped.Codepoints.Length - 1] }), ref lastBounds);
                    extent = shaped.Points[shaped.Points.Length - 1].X + lastBounds.Right;
                }
                advance = Math.Max(advance, extent);
                width = advance + (this.IsRightToLeft() && this.GetAlignment() == 2 ? 1f : 0.0f);
            }
            finally
            {
                if (shapingPaint != null)
                    shapingPaint.Dispose();
            }
            return width;
        }
        catch
        {
            if (leadingSpaces > 0 || trailingSpaces > 0)
                spaceExtra = (paint.MeasureText(ResourceStrings2.GetString(1461133974)) - paint.MeasureText(ResourceStrings2.GetString(1460779072))) * (leadingSpaces + trailingSpaces);
            return Math.Max(paint.MeasureText(text, ref bounds), bounds.Right) + spaceExtra + (this.IsRightToLeft() && this.GetAlignment() == 2 ? 1f : 0.0f);
        }
    }

    /// <summary>
    /// Greedy word wrapping of one delimited group. It returns, for each line, its start index in
    /// text and its text from the first word to the last. Words are split on spaces and measured
    /// per source style through MeasureSpan. It returns an empty list when text holds no words.
    /// </summary>
    private List<(int, string)> BreakIntoLines(
      string text,
      float maxWidth,
      List<string> segments,
      int[] segmentOffsets,
      List<TextLine> lines,
      int start,
      SKPaint paint)
    {
        List<(int, string)> result = new List<(int, string)>();
        List<(int, int)> words = new List<(int, int)>();
        int index = 0;
        while (index < text.Length)
        {
            while (index < text.Length && text[index] == ' ')
                ++index;
            int wordStart = index;
            while (index < text.Length && text[index] != ' ')
                ++index;
            if (index > wordStart)
                words.Add((wordStart, index - wordStart));
        }
        if (words.Count == 0)
            return result;
        SKPaint measurePaint = paint.Clone();
        try
        {
            // One space width, measured in the style found at the first word's position, is used
            // for every gap in the group.
            float spaceWidth = this.MeasureSpan(ResourceStrings2.GetString(1460771115), words[0].Item1, segments, segmentOffsets, lines, start, measurePaint);
            float[] wordWidths = new float[words.Count];
            for (int k = 0; k < words.Count; ++k)
            {
                int wordStart = words[k].Item1;
                string word = text.Substring(wordStart, words[k].Item2);
                wordWidths[k] = this.MeasureSpan(word, wordStart, segments, segmentOffsets, lines, start, measurePaint);
            }
            int lineStart = 0;
            float lineWidth = 0.0f;
            // The usable width keeps a margin of 2% of maxWidth, but at least 1. For example,
            // maxWidth 300 gives 294 and maxWidth 40 gives 39.
            float limit = maxWidth - Math.Max(1f, maxWidth * 0.02f);
            for (int k = 0; k < words.Count; ++k)
            {
                // A word plus the space before it is added while the line stays within the limit;
                // otherwise the line is closed before that word. The first word of a line is
                // always taken, however wide. For example, with limit 100, space 5 and words 40,
                // 40 and 30, the third word starts a new line because 85 + 35 exceeds 100.
                float added = (k > lineStart ? spaceWidth : 0f) + wordWidths[k];
                if (k > lineStart && lineWidth + added > limit)
                {
                    int from = words[lineStart].Item1;
                    int to = words[k - 1].Item1 + words[k - 1].Item2;
                    result.Add((from, text.Substring(from, to - from)));
                    lineStart = k;
                    lineWidth = wordWidths[k];
                }
                else
                    lineWidth += added;
            }
            // The last open line is always emitted, so a group with words yields at least one
            // break.
            int lastFrom = words[lineStart].Item1;
            int lastTo = words[words.Count - 1].Item1 + words[words.Count - 1].Item2;
            result.Add((lastFrom, text.Substring(lastFrom, lastTo - lastFrom)));
        }
        finally
        {
            if (measurePaint != null)
                measurePaint.Dispose();
        }
        return result;
    }

    /// <summary>
    /// Measures text as if it started at position in the combined group text. It splits the text
    /// where segments end, so each part uses its own run's style. For segments "ab" and "cde", the
    /// word "bcd" at position 1 is measured as "b" in the first style and "cd" in the second.
    /// </summary>
    private float MeasureSpan(
      string text,
      int position,
      List<string> segments,
      int[] segmentOffsets,
      List<TextLine> lines,
      int start,
      SKPaint paint)
    {
        float width = 0.0f;
        int index = 0;
        int current = position;
        SKTypeface baseTypeface = paint.Typeface;
        float startTextSize = paint.TextSize;
        while (index < text.Length)
        {
            // The segment is the first one whose end lies beyond the current position; positions
            // past every end fall to the last segment. count is at least 1, so the loop always
            // advances.
            int segment = segments.Count - 1;
            for (int k = 0; k < segments.Count; ++k)
            {
                if (current < segmentOffsets[k] + segments[k].Length)
                {
                    segment = k;
                    break;
                }
            }
            int segmentEnd = segmentOffsets[segment] + segments[segment].Length;
            int count = Math.Min(text.Length - index, Math.Max(1, segmentEnd - current));
            string part = text.Substring(index, count);
            TextLine line = lines[start + segment];
            SKFontStyle style = SKFontStyle.Normal;
            if (line.GetIsBold())
                style = line.GetIsItalic() ? SKFontStyle.BoldItalic : SKFontStyle.Bold;
            else if (line.GetIsItalic())
                style = SKFontStyle.Italic;
            paint.Typeface = !string.IsNullOrWhiteSpace(line.GetFontName()) ? FontRegistry.GetInstance().FindOrCreateTypeface(line.GetFontName(), style) : FontRegistry.GetInstance().FindOrCreateTypeface(this.GetFont() != null ? this.GetFont().Name : baseTypeface.FamilyName, style);
            // The run's GetSpacing value is used as the size as it stands here, without the
            // baseTextSize scaling that LayoutLines applies.
            float? size = line.GetSpacing();
            float textSize;
            if (size.HasValue && size.Value > 0f)
                textSize = size.Value;
            else
                textSize = startTextSize;
            paint.TextSize = textSize;
            width += this.MeasureText(part, paint);
            index += count;
            current += count;
        }
        // The paint's typeface and size are restored, so one paint can be reused for every
        // measurement in BreakIntoLines.
        paint.Typeface = baseTypeface;
        paint.TextSize = startTextSize;
        return width;
    }

    /// <summary>
    /// Reorders one group into visual order with BidiConverter. It returns runs split wherever the
    /// source segment or the break line changes, with TextLine(true) breaks between break lines. It
    /// returns null when reordering throws, gives empty text, or gives an index map that does not
    /// match the visual text one to one.
    /// </summary>
    private List<TextLine> ReorderRightToLeft(
      List<TextLine> lines,
      int start,
      List<string> segments,
      int[] segmentOffsets,
      List<(int, string)> breaks,
      string text)
    {
        RunBuilderState state = default(RunBuilderState);
        state.sourceRuns = lines;
        state.sourceOffset = start;
        string visual;
        List<int> indexMap;
        try
        {
            List<int> charOffsets;
            visual = BidiConverter.ReorderRuns(text, out indexMap, out charOffsets);
        }
        catch
        {
            return null;
        }
        if (string.IsNullOrEmpty(visual) || indexMap == null || indexMap.Count != visual.Length)
            return null;
        // One bucket per break line collects that line's runs.
        state.pendingRuns = new List<List<TextLine>>();
        for (int k = 0; k < breaks.Count; ++k)
            state.pendingRuns.Add(new List<TextLine>());
        state.buffer = new StringBuilder();
        // Both indices start at -1, so the first character always triggers a flush. FlushRun
        // ignores it because nothing is buffered yet.
        state.lineIndex = -1;
        state.segmentIndex = -1;
        // The visual text is walked from its last character back to the first. indexMap gives each
        // character's source position, which selects its segment, and therefore its style, and its
        // break line.
        for (int k = visual.Length - 1; k >= 0; --k)
        {
            int source = indexMap[k];
            int segment = segments.Count - 1;
            for (int s = 0; s < segments.Count; ++s)
            {
                if (source < segmentOffsets[s] + segments[s].Length)
                {
                    segment = s;
                    break;
                }
            }
            int breakIndex = breaks.Count - 1;
            for (int b = 0; b < breaks.Count; ++b)
            {
                if (source < breaks[b].Item1 + breaks[b].Item2.Length)
                {
                    breakIndex = b;
                    break;
                }
            }
            // A new run starts whenever the segment (kept in state.lineIndex) or the break line
            // (kept in state.segmentIndex) changes, so every run has a single style and belongs to
            // a single line.
            if (breakIndex != state.segmentIndex || segment != state.lineIndex)
            {
                FlushRun(ref state);
                state.lineIndex = segment;
                state.segmentIndex = breakIndex;
            }
            // Brackets are mirrored through CharCodeMapper. Presentation-form characters in the
            // range U+FB50 to U+FEFC are decomposed with FormKD, so that one such character can
            // become several.
            char ch = CharCodeMapper.MirrorBracket(visual[k]);
            if (ch >= '\uFB50' && ch <= '\uFEFC')
                state.buffer.Append(ch.ToString().Normalize(NormalizationForm.FormKD));
            else
                state.buffer.Append(ch);
        }
        // The last buffered run is flushed. Each bucket was filled from the right, so it is
        // reversed into left-to-right order before the buckets are joined with line breaks.
        FlushRun(ref state);
        List<TextLine> ordered = new List<TextLine>();
        for (int k = 0; k < state.pendingRuns.Count; ++k)
        {
            state.pendingRuns[k].Reverse();
            ordered.AddRange(state.pendingRuns[k]);
            if (k < state.pendingRuns.Count - 1)
                ordered.Add(new TextLine(true));
        }
        // Walking backwards, leading spaces are stripped from each run. When some were removed and
        // the previous entry is a run that does not already end with the separator resource
        // string, that string is appended to the previous run instead.
        for (int k = ordered.Count - 1; k >= 1; --k)
        {
            if (!ordered[k].GetIsLineBreak())
            {
                bool hadLeadingSpace = false;
                while (ordered[k].GetText().Length > 0 && ordered[k].GetText()[0] == ' ')
                {
                    hadLeadingSpace = true;
                    ordered[k].SetText(ordered[k].GetText().Substring(1));
                }
                if (hadLeadingSpace && !ordered[k - 1].GetIsLineBreak() && !ordered[k - 1].GetText().EndsWith(ResourceStrings2.GetString(1460771115)))
                {
                    TextLine previous = ordered[k - 1];
                    previous.SetText(previous.GetText() + ResourceStrings2.GetString(1460771115));
                }
            }
        }
        // Runs emptied by the stripping are dropped; line-break entries are kept even though their
        // text is empty.
        ordered.RemoveAll(line => !line.GetIsLineBreak() && line.GetText().Length == 0);
        List<TextLine> result = new List<TextLine>();
        for (int k = 0; k < ordered.Count; ++k)
        {
            TextLine line = ordered[k];
            if (line.GetIsLineBreak())
                result.Add(line);
            else if (line.GetText().EndsWith(ResourceStrings2.GetString(1460771115)))
            {
                // A run that ends with the separator string loses its trailing spaces. Unless it
                // ends its line, a separate separator run with the same styles and marked by
                // SetIsVisible(true) follows it, so the space stays between the words. A run that
                // trims to empty keeps only that separator run.
                bool atLineEnd = k == ordered.Count - 1 || ordered[k + 1].GetIsLineBreak();
                string trimmed = line.GetText().TrimEnd(' ');
                if (trimmed.Length > 0)
                {
                    line.SetText(trimmed);
                    result.Add(line);
                }
                if (!atLineEnd)
                {
                    TextLine space = new TextLine(ResourceStrings2.GetString(1460771115), line.GetIsBold(), line.GetIsItalic(), line.GetIsUnderlined(), line.GetIsCentered(), line.GetFontName(), line.GetFontSize(), line.GetColor(), line.GetSpacing());
                    space.SetIsVisible(true);
                    result.Add(space);
                }
            }
            else
                result.Add(line);
        }
        return result;
    }

    /// <summary>
    /// Returns the longest prefix that fits by dropping one character per recursive call until the
    /// text measures within width. The first step of a call chain may jump to an estimated length.
    /// For non-empty text the result always has at least one character, even if that character
    /// alone is wider than width.
    /// </summary>
    private string FitText(string text, float width, SKPaint paint)
    {
        float measured = this.MeasureText(text, paint);
        if (measured <= width)
        {
            this.estimatedLength = -1;
            return text;
        }
        if (text.Length == 0)
        {
            this.estimatedLength = -1;
            return string.Empty;
        }
        int length = text.Length;
        if (this.estimatedLength == -1)
        {
            // The estimate divides the length by the whole number of times the text overflows and
            // adds 10% back. For example, 100 characters measuring 450 against width 200 give a
            // ratio of 2, an estimate of 50 and a length of 55, and the next call starts from 54
            // characters. A ratio of 1 makes no estimate.
            float ratio = (float)Math.Floor((double)(measured / width));
            if (ratio > 1f)
                this.estimatedLength = (int)(text.Length / ratio + 0.5f);
            if (this.estimatedLength > 0)
            {
                length = this.estimatedLength;
                float step = length * 0.1f;
                if (step == 0.0f)
                    step = 1f;
                if (length + step < text.Length)
                    length += (int)step;
            }
        }
        // While estimatedLength stays set, later calls in the chain do not jump again and only
        // shorten by one, so the recursion depth grows with the number of characters removed.
        return length > 1 ? this.FitText(text.Substring(0, length - 1), width, paint) : text.Substring(0, 1);
    }

    /// <summary>
    /// Draws nothing without a canvas, a paint or a typeface. Right-to-left text is drawn with
    /// DrawText, because it has already been reversed into visual order. Other text is shaped
    /// through the typeface's shaper, and any exception from shaped drawing falls back to DrawText.
    /// </summary>
    private void DrawRunText(string text, float x, float y, SKPaint paint, SKCanvas canvas)
    {
        if (canvas == null || paint == null || paint.Typeface == null)
            return;
        if (this.IsRightToLeft())
        {
            canvas.DrawText(text, x, y, paint);
        }
        else
        {
            SKShaper shaper = FontRegistry.GetInstance().GetShaper(paint.Typeface);
            try
            {
                canvas.DrawShapedText(shaper, text, x, y, paint);
            }
            catch
            {
                canvas.DrawText(text, x, y, paint);
            }
        }
    }

    /// <summary>
    /// Sums MeasureText over every element of the split, like MeasureWords, but without skipping
    /// empty elements; MeasureText gives 0 for those.
    /// </summary>
    private float MeasureAllWords(string text, SKPaint paint)
    {
        string[] words = Regex.Replace(text, ResourceStrings2.GetString(1461133957), ResourceStrings2.GetString(1460771115)).Trim().Split(' ');
        float width = 0.0f;
        for (int k = 0; k < words.Length; ++k)
            width += this.MeasureText(words[k], paint);
        return width;
    }

    /// <summary>
    /// No resources are released. The flag only makes repeated calls return at once.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (this.disposed)
            return;
        this.disposed = true;
    }

    public void Dispose()
    {
        this.Dispose(true);
    }

    /// <summary>
    /// Turns the buffered characters into a run that copies every style of its source segment,
    /// marks it with SetIsVisible(true), and adds it to the current break line's bucket. It does
    /// nothing while the buffer is empty or either index is still -1.
    /// </summary>
    private static void FlushRun(ref RunBuilderState state)
    {
        if (state.buffer.Length == 0 || state.lineIndex == -1 || state.segmentIndex == -1)
            return;
        TextLine source = state.sourceRuns[state.sourceOffset + state.lineIndex];
        TextLine run = new TextLine(state.buffer.ToString(), source.GetIsBold(), source.GetIsItalic(), source.GetIsUnderlined(), source.GetIsCentered(), source.GetFontName(), source.GetFontSize(), source.GetColor(), source.GetSpacing());
        run.SetIsVisible(true);
        state.pendingRuns[state.segmentIndex].Add(run);
        state.buffer.Clear();
    }

    /// <summary>
    /// Passed by ref to FlushRun, so buffer clears and index updates are seen by
    /// ReorderRightToLeft. sourceRuns with sourceOffset locate the group's original runs, and
    /// pendingRuns holds one list per break line.
    /// </summary>
    private struct RunBuilderState
    {
        public StringBuilder buffer;
        public int lineIndex;
        public int segmentIndex;
        public List<TextLine> sourceRuns;
        public int sourceOffset;
        public List<List<TextLine>> pendingRuns;
    }
}
