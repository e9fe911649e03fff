/// <summary>
/// Breaks a list of text runs into lines that fit a given width and paints them onto a SkiaSharp
/// canvas through a TextPainter. Draw splits each run into pieces and wraps the text with FitText
/// and MeasureText, moving or cutting words at line ends. It then places each line by alignment,
/// line spacing, block spacing and indent. For any alignment other than 0, a first pass records
/// each line's text and rounded width, and a second pass draws using those records; alignment 0
/// goes straight to drawing. Settings come in through the Get/Set pairs; FontProvider, Palette and
/// FontFamily are copied onto Painter at the start of each Draw, and lineCount is written only by
/// Draw.
/// </summary>
internal sealed class TextBlock : System.IDisposable
{
    /// <summary>
    /// Typeface source handed to Painter on each Draw and used to pick the typeface for every text
    /// piece.
    /// </summary>
    internal TypefaceCache FontProvider;
    /// <summary>
    /// Copied onto Painter at the start of each Draw.
    /// </summary>
    internal Palette Palette;
    private readonly System.Collections.Generic.List<TextRun2> runs;
    /// <summary>
    /// When above zero, lines past this number are painted at the position of this last allowed
    /// line instead of below it; zero or less leaves line positions unclamped.
    /// </summary>
    private int maxLines;
    /// <summary>
    /// Written only at the end of Draw's drawing pass, with the unclamped number of lines counted,
    /// so it stays zero until a Draw with non-empty runs and non-null canvas and paint.
    /// </summary>
    private int lineCount;
    private float indent;
    private float lineSpacing;
    /// <summary>
    /// Used both as the painter's character spacing and in MeasureText, where it is added once for
    /// each adjacent character pair beyond the number of spaces.
    /// </summary>
    private float wordSpacing;
    /// <summary>
    /// Multiplies every width MeasureText returns and is also handed to the painter; while it is
    /// zero every measured width is zero.
    /// </summary>
    private float scale;
    private float margin;
    /// <summary>
    /// Added, like line spacing, once per line above the current one when computing each line's
    /// baseline y.
    /// </summary>
    private float blockSpacing;
    /// <summary>
    /// Draw reads 0 as flush to the start, 1 as centered, 2 as flush to the far edge and 3 as
    /// justified; right-to-left swaps 0 and 2.
    /// </summary>
    private byte alignment;
    /// <summary>
    /// Read only under alignment 3: when false, the last line, a line followed by an empty-line
    /// entry and one-character lines are left unstretched; when true, every line goes through the
    /// stretching path.
    /// </summary>
    private bool noJustify;
    /// <summary>
    /// Enables the rules in Draw that move short word tails to the next line or end a line with a
    /// StringTable entry in place of its last character.
    /// </summary>
    private bool allowHyphenation;
    private string language;
    /// <summary>
    /// Reverses each segment's characters, anchors justified text from the right edge and swaps
    /// alignments 0 and 2.
    /// </summary>
    private bool rightToLeft;
    private bool disposed;
    /// <summary>
    /// Family name passed both to the painter and to FontProvider when choosing each piece's
    /// typeface.
    /// </summary>
    internal string FontFamily = string.Empty;
    internal TextPainter Painter = new TextPainter();
    /// <summary>
    /// FitText's remembered length estimate; -1 means none, and FitText resets it to -1 whenever
    /// text fits, so the estimated jump is made at most once per shrinking search.
    /// </summary>
    private int estimatedLength = -1;

    public TextBlock(System.Collections.Generic.List<TextRun2> runs)
    {
        this.runs = runs;
    }

    public System.Collections.Generic.List<TextRun2> GetRuns()
    {
        return runs;
    }

    public int GetMaxLines()
    {
        return maxLines;
    }

    public void SetMaxLines(int value)
    {
        maxLines = value;
    }

    public int GetLineCount()
    {
        return lineCount;
    }

    public float GetIndent()
    {
        return indent;
    }

    public void SetIndent(float value)
    {
        indent = value;
    }

    public float GetLineSpacing()
    {
        return lineSpacing;
    }

    public void SetLineSpacing(float value)
    {
        lineSpacing = value;
    }

    public float GetWordSpacing()
    {
        return wordSpacing;
    }

    public void SetWordSpacing(float value)
    {
        wordSpacing = value;
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public float GetMargin()
    {
        return margin;
    }

    public void SetMargin(float value)
    {
        margin = value;
    }

    public float GetBlockSpacing()
    {
        return blockSpacing;
    }

    public void SetBlockSpacing(float value)
    {
        blockSpacing = value;
    }

    public byte GetAlignment()
    {
        return alignment;
    }

    public void SetAlignment(byte value)
    {
        alignment = value;
    }

    public bool GetNoJustify()
    {
        return noJustify;
    }

    public void SetNoJustify(bool value)
    {
        noJustify = value;
    }

    public bool GetAllowHyphenation()
    {
        return allowHyphenation;
    }

    public void SetAllowHyphenation(bool value)
    {
        allowHyphenation = value;
    }

    public string GetLanguage()
    {
        return language;
    }

    public void SetLanguage(string value)
    {
        language = value;
    }

    public bool GetRightToLeft()
    {
        return rightToLeft;
    }

    public void SetRightToLeft(bool value)
    {
        rightToLeft = value;
    }

    /// <summary>
    /// Lays out and paints the runs, with x as the left edge, lineHeight as the per-line baseline
    /// step and width as the box width; the first line gets the full width and later lines width
    /// minus the indent. Nothing is drawn and lineCount is left unchanged when there are no runs or
    /// canvas or paint is null.
    /// </summary>
    public void Draw(SkiaSharp.SKCanvas canvas, SkiaSharp.SKPaint paint, float x, float lineHeight, float width)
    {
        if (GetRuns().Count > 0 && canvas != null && paint != null)
        {
            // The painter is reconfigured on every call so that changes made through the setters
            // since the last Draw take effect.
            Painter.SetScale(GetScale());
            Painter.SetCharSpacing(GetWordSpacing());
            Painter.Fonts = FontProvider;
            Painter.Palette = Palette;
            Painter.FontFamily = FontFamily;
            // Working alignment; for right-to-left text the meanings of 0 and 2 are mirrored so
            // that text hugs the right edge.
            byte align = GetAlignment();
            if (GetRightToLeft())
            {
                if (GetAlignment() == 0)
                {
                    align = 2;
                }
                else if (GetAlignment() == 2)
                {
                    align = 0;
                }
            }
            // Filled only in pass 1 with the text of each laid-out line and its rounded width,
            // indexed by line number minus one; pass 2 reads them to place and stretch lines.
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<float> lineWidths = new System.Collections.Generic.List<float>();
            // Alignment 0 needs no line widths, so it starts at pass 2 and draws directly; every
            // other alignment first runs measuring pass 1 and then drawing pass 2 with the same
            // wrapping. Both passes must make identical break decisions, or the indexes into lines
            // and lineWidths would stop matching the line being drawn.
            for (int pass = align != 0 ? 1 : 2; pass <= 2; pass++)
            {
                int line = 0;
                int drawLine = 0;
                // Pieces are rebuilt in each pass from the runs' Split results for the current
                // language and alignment.
                System.Collections.Generic.List<TextRun2> pieces = new System.Collections.Generic.List<TextRun2>();
                for (int i = 0; i < GetRuns().Count; i++)
                {
                    pieces.AddRange(GetRuns()[i].Split(GetLanguage(), align));
                }
                // Per-pass layout state: segment is the text last placed, pending is the text
                // still to wrap, remainingWidth is the space left on the current line (zero means
                // a new line must be opened), offsetX is the horizontal position within the line,
                // and drawnChars counts characters already drawn on the line when justifying.
                string segment = string.Empty;
                System.Text.StringBuilder pending = new System.Text.StringBuilder();
                float remainingWidth = 0f;
                float offsetX = 0f;
                bool justify = false;
                int drawnChars = 0;
                // A clone of the caller's paint takes the typeface changes, so the caller's paint
                // object is not altered; the clone is disposed at the end of each pass.
                using (SkiaSharp.SKPaint runPaint = paint.Clone())
                {
                    for (int runIndex = 0; runIndex < pieces.Count; runIndex++)
                    {
                        // A delimiter ends the current line by zeroing remainingWidth, so the next
                        // text opens a fresh line.
                        if (pieces[runIndex].GetIsDelimiter())
                        {
                            segment = string.Empty;
                            remainingWidth = 0f;
                            // A delimiter at the start, or directly after another delimiter,
                            // yields an empty line; pass 1 records it with a StringTable entry
                            // that the justification check later looks for to detect a paragraph
                            // end.
                            if (runIndex == 0 || pieces[runIndex - 1].GetIsDelimiter())
                            {
                                line++;
                                if (pass == 1)
                                {
                                    // Before a new entry is added, trailing spaces are cut from
                                    // the previous line and their measured width is taken off its
                                    // recorded width, except under justification, where recorded
                                    // widths come from word measurements.
                                    if (line > 1)
                                    {
                                        int trimmed = 0;
                                        while (lines[line - 2].Length > 0 && lines[line - 2][lines[line - 2].Length - 1] == ' ')
                                        {
                                            lines[line - 2] = lines[line - 2].Remove(lines[line - 2].Length - 1, 1);
                                            trimmed++;
                                        }
                                        if (trimmed > 0 && align != 3)
                                        {
                                            lineWidths[line - 2] -= MeasureText(StringTable.buo(-1373929785).PadLeft(trimmed, ' '), runPaint);
                                        }
                                    }
                                    lines.Add(StringTable.buo(-1373936245));
                                    lineWidths.Add(0f);
                                }
                            }
                        }
                        else if (string.IsNullOrWhiteSpace(pieces[runIndex].GetText()))
                        {
                            // A whitespace-only piece advances the line counter without adding a
                            // lines entry or drawing anything.
                            line++;
                        }
                        else
                        {
                            // Each text piece is measured and drawn with the FontFamily typeface
                            // in normal style.
                            SkiaSharp.SKFontStyle fontStyle = SkiaSharp.SKFontStyle.Normal;
                            runPaint.Typeface = FontProvider.GetOrCreate(FontFamily, fontStyle);
                            // Text accumulates in pending, so whatever does not fit is carried
                            // over and wrapped onto the following lines.
                            pending.Append(pieces[runIndex].GetText());
                            while (pending.Length > 0)
                            {
                                // Opening a new line: the first line gets the full width and each
                                // later one width minus the indent, and offsetX and drawnChars
                                // restart.
                                if (remainingWidth == 0f)
                                {
                                    remainingWidth = line > 0 ? width - GetIndent() : width;
                                    line++;
                                    offsetX = 0f;
                                    drawnChars = 0;
                                    // Pass 1 trims the previous line and records a new empty
                                    // entry, in the same way as for an empty line opened by
                                    // delimiters.
                                    if (pass == 1)
                                    {
                                        if (line > 1)
                                        {
                                            int trimmed = 0;
                                            while (lines[line - 2].Length > 0 && lines[line - 2][lines[line - 2].Length - 1] == ' ')
                                            {
                                                lines[line - 2] = lines[line - 2].Remove(lines[line - 2].Length - 1, 1);
                                                trimmed++;
                                            }
                                            if (trimmed > 0 && align != 3)
                                            {
                                                lineWidths[line - 2] -= MeasureText(StringTable.buo(-1373929785).PadLeft(trimmed, ' '), runPaint);
                                            }
                                        }
                                        lines.Add(string.Empty);
                                        lineWidths.Add(0f);
                                    }
                                }
                                // FitText returns a fitting prefix found by shrinking from the
                                // end, or only the first character when even that does not fit.
                                int fitLength = FitText(pending.ToString(), remainingWidth, runPaint).Length;
                                // When nothing fits, zeroing remainingWidth makes the next
                                // iteration open a new line.
                                if (fitLength == 0)
                                {
                                    remainingWidth = 0f;
                                }
                                else if (pending.Length <= fitLength)
                                {
                                    // All of pending fits on the current line.
                                    if (GetRightToLeft())
                                    {
                                        segment = StringExtensions.Reverse(pending.ToString());
                                    }
                                    else
                                    {
                                        segment = pending.ToString();
                                    }
                                    // Pass 1 appends to the line text and adds the width rounded
                                    // to the nearest unit, so 37.6 becomes 38; under justification
                                    // the width counts only word content (MeasureWords for
                                    // right-to-left, a stripped measurement otherwise), so the
                                    // leftover can later be shared among the gaps.
                                    if (pass == 1)
                                    {
                                        lines[line - 1] += segment;
                                        if (align == 3)
                                        {
                                            lineWidths[line - 1] += (int)((GetRightToLeft() ? MeasureWords(segment, runPaint) : MeasureText(segment.Replace(StringTable.buo(-1373929785), string.Empty), runPaint)) + 0.5f);
                                        }
                                        else
                                        {
                                            lineWidths[line - 1] += (int)(MeasureText(segment, runPaint) + 0.5f);
                                        }
                                    }
                                    // Pass 2 picks the horizontal offset from the widths recorded
                                    // in pass 1.
                                    if (pass == 2)
                                    {
                                        if (align == 0)
                                        {
                                            offsetX = 0f;
                                        }
                                        // Centering takes half the leftover: with width 200, no
                                        // indent and a recorded width of 150 the offset is 25,
                                        // while alignment 2 uses the full 50. drawLine still holds
                                        // the line of the previous draw here, so the indent is
                                        // subtracted only after a line has already been drawn.
                                        if (align == 1)
                                        {
                                            offsetX = ((drawLine > 0 ? width - GetIndent() : width) - lineWidths[line - 1]) / 2f;
                                        }
                                        else if (align == 2)
                                        {
                                            offsetX = (drawLine > 0 ? width - GetIndent() : width) - lineWidths[line - 1];
                                        }
                                        else if (align == 3)
                                        {
                                            if (!GetNoJustify())
                                            {
                                                // Lines left unstretched under justification are the
                                                // last recorded line, a line followed by an
                                                // empty-line entry and a one-character line;
                                                // right-to-left ones are placed against the right
                                                // edge.
                                                if (line == lines.Count || lines[line] == StringTable.buo(-1373936245) || lines[line - 1].Length == 1)
                                                {
                                                    if (GetRightToLeft())
                                                    {
                                                        offsetX = width - (int)(MeasureText(lines[line - 1], runPaint) + 0.5f);
                                                    }
                                                    else
                                                    {
                                                        offsetX = 0f;
                                                    }
                                                }
                                                else
                                                {
                                                    justify = true;
                                                }
                                            }
                                            else
                                            {
                                                // With NoJustify set, every line under alignment 3
                                                // goes through the stretching path.
                                                justify = true;
                                            }
                                        }
                                        if (justify)
                                        {
                                            // The word count comes from the whole recorded line,
                                            // after the same regex replacement, trim and space
                                            // split that produce the drawn words.
                                            int wordCount = System.Text.RegularExpressions.Regex.Replace(lines[line - 1], StringTable.buo(-1373904083), StringTable.buo(-1373929785)).Trim().Split(new char[]{' '}).Length;
                                            // Leftover width is shared evenly among the gaps
                                            // between words and then rounded down to a half unit:
                                            // a leftover of 31 across 4 gaps gives 7.75, kept as
                                            // 7.5, while 7.25 becomes 7.
                                            float gap = ((drawLine > 0 ? width - GetIndent() : width) - lineWidths[line - 1]) / (wordCount - 1);
                                            if (gap - (int)gap >= 0.5f)
                                            {
                                                gap = (int)gap + 0.5f;
                                            }
                                            else
                                            {
                                                gap = (int)gap;
                                            }
                                            // The words of this segment are drawn one at a time;
                                            // for right-to-left the array order is reversed before
                                            // drawing from the right edge.
                                            string[] words = System.Text.RegularExpressions.Regex.Replace(segment, StringTable.buo(-1373904083), StringTable.buo(-1373929785)).Trim().Split(new char[]{' '});
                                            if (GetRightToLeft())
                                            {
                                                System.Array.Reverse(words);
                                            }
                                            // Only the first segment on a line resets the start
                                            // position; a later segment continues from where the
                                            // previous one left offsetX.
                                            if (drawnChars == 0) offsetX = GetRightToLeft() ? width : 0f;
                                            int wordIndex = 0;
                                            // Left-to-right moves past the previous word plus the
                                            // gap before each word after the first; right-to-left
                                            // steps left by the word's own width and then by the
                                            // gap.
                                            for (; wordIndex < words.Length; wordIndex++)
                                            {
                                                if (GetRightToLeft())
                                                {
                                                    offsetX -= MeasureText(words[wordIndex], runPaint);
                                                    if (wordIndex > 0)
                                                    {
                                                        offsetX -= gap;
                                                    }
                                                }
                                                else if (wordIndex > 0)
                                                {
                                                    offsetX += MeasureText(words[wordIndex - 1], runPaint) + gap;
                                                }
                                                // Lines beyond MaxLines are clamped to the last
                                                // allowed line, so overflow text is painted onto
                                                // that line.
                                                drawLine = GetMaxLines() > 0 && line > GetMaxLines() ? GetMaxLines() : line;
                                                Painter.DrawText(words[wordIndex], x + offsetX + (drawLine > 1 ? GetIndent() : 0f), lineHeight * drawLine + GetLineSpacing() * (drawLine - 1) + (drawLine > 0 ? GetBlockSpacing() * (drawLine - 1) : 0f), runPaint, canvas);
                                                // drawnChars counts each word plus one separator;
                                                // the check below uses it to see whether more of the
                                                // recorded line follows.
                                                drawnChars += words[wordIndex].Length + 1;
                                            }
                                            // After the loop, offsetX moves past the last word,
                                            // and a gap is added when the recorded line continues
                                            // after a space, so a following segment on the same
                                            // line starts one gap further on.
                                            offsetX += MeasureText(words[wordIndex - 1], runPaint);
                                            if (drawnChars < lines[line - 1].Length && lines[line - 1][drawnChars - 1] == ' ')
                                            {
                                                offsetX += gap;
                                            }
                                            justify = false;
                                        }
                                        else
                                        {
                                            // Unstretched placement: the part of the line already
                                            // used (available width minus remainingWidth) puts
                                            // this segment after earlier segments on the same
                                            // line.
                                            drawLine = GetMaxLines() > 0 && line > GetMaxLines() ? GetMaxLines() : line;
                                            Painter.DrawText(segment, x + offsetX + ((drawLine > 0 ? width - GetIndent() : width) - remainingWidth) + (drawLine > 0 ? GetIndent() : 0f), lineHeight * drawLine + GetLineSpacing() * (drawLine - 1) + (drawLine > 0 ? GetBlockSpacing() * (drawLine - 1) : 0f), runPaint, canvas);
                                        }
                                    }
                                    // pending is consumed and remainingWidth shrinks, which leaves
                                    // the line open so the next piece continues on it.
                                    pending.Clear();
                                    remainingWidth -= MeasureText(segment, runPaint);
                                }
                                else
                                {
                                    // The cut falls inside a word, with non-space characters on
                                    // both sides of it.
                                    if (pending[fitLength] != ' ' && pending[fitLength - 1] != ' ')
                                    {
                                        string nextWord;
                                        // If a space comes before the cut, the word after it is
                                        // found; when that word is narrower than the full width,
                                        // it moves whole to the next line by cutting at the space,
                                        // so pending 'hello world' cut at 8 becomes a cut at 5. A
                                        // word wider than the full width stays split.
                                        int lastSpace = pending.ToString().Substring(0, fitLength).LastIndexOf(' ');
                                        if (lastSpace >= 0)
                                        {
                                            int nextSpace = pending.ToString().Substring(lastSpace + 1).IndexOf(' ');
                                            if (nextSpace == -1)
                                            {
                                                nextWord = pending.ToString().Substring(lastSpace + 1);
                                            }
                                            else
                                            {
                                                nextWord = pending.ToString().Substring(lastSpace + 1, nextSpace);
                                            }
                                            if (MeasureText(nextWord, runPaint) < width)
                                            {
                                                fitLength = lastSpace;
                                            }
                                        }
                                    }
                                    // The kept text drops trailing spaces and, for right-to-left,
                                    // has its characters reversed.
                                    if (GetRightToLeft())
                                    {
                                        segment = StringExtensions.Reverse(pending.ToString().Substring(0, fitLength).TrimEnd(new char[]{' '}));
                                    }
                                    else
                                    {
                                        segment = pending.ToString().Substring(0, fitLength).TrimEnd(new char[]{' '});
                                    }
                                    // The word-cutting rules apply only when hyphenation is on and
                                    // the character after the kept text in pending is not a space,
                                    // meaning a word is being split.
                                    if (GetAllowHyphenation() && pending.Length > segment.Length && pending[segment.Length] != ' ')
                                    {
                                        // A single kept character stays as it is.
                                        if (segment.Length == 1)
                                        {
                                            fitLength = 1;
                                        }
                                        else if (segment.Length >= 2 && segment[segment.Length - 2] == ' ' && segment[segment.Length - 1] != ' ' && pending.Length > segment.Length && pending[segment.Length] != ' ')
                                        {
                                            // A lone letter after a space is handed back to
                                            // pending, so it starts the next line together with
                                            // the rest of its word.
                                            segment = segment.Substring(0, segment.Length - 1);
                                            fitLength--;
                                        }
                                        else if (segment.Length >= 3 && segment[segment.Length - 3] == ' ' && segment[segment.Length - 2] != ' ' && segment[segment.Length - 1] != ' ' && pending.Length > segment.Length && pending[segment.Length] != ' ')
                                        {
                                            // In the same way, two letters after a space are
                                            // handed back rather than left stranded at the end of
                                            // the line.
                                            segment = segment.Substring(0, segment.Length - 2);
                                            fitLength -= 2;
                                        }
                                        else if (segment[segment.Length - 1] != ' ' && pending.Length > segment.Length && pending[segment.Length] != ' ' && (pending.Length == segment.Length + 1 || pending.Length > segment.Length + 1 && pending[segment.Length + 1] == ' '))
                                        {
                                            // When only one character of the word would spill
                                            // over, the whole word moves to the next line if a
                                            // space comes before it past index 0; otherwise the
                                            // last kept character is replaced by a StringTable
                                            // entry and returned to pending.
                                            int breakAt = segment.LastIndexOf(' ');
                                            if (breakAt > 0)
                                            {
                                                segment = segment.Substring(0, breakAt);
                                                fitLength = segment.Length;
                                            }
                                            else
                                            {
                                                segment = segment.Substring(0, segment.Length - 1) + StringTable.buo(-1373931247);
                                                fitLength--;
                                            }
                                        }
                                        else
                                        {
                                            // Any other mid-word cut ends the line with the
                                            // StringTable entry in place of its last character,
                                            // which goes back to pending through the decremented
                                            // fitLength.
                                            segment = segment.Substring(0, segment.Length - 1) + StringTable.buo(-1373931247);
                                            fitLength--;
                                        }
                                    }
                                    // The trimmed segment is then recorded and drawn in the same
                                    // way as in the whole-fits branch.
                                    segment = segment.Trim();
                                    if (pass == 1)
                                    {
                                        lines[line - 1] += segment;
                                        if (align == 3)
                                        {
                                            lineWidths[line - 1] += (int)((GetRightToLeft() ? MeasureWords(segment, runPaint) : MeasureText(segment.Replace(StringTable.buo(-1373929785), string.Empty), runPaint)) + 0.5f);
                                        }
                                        else
                                        {
                                            lineWidths[line - 1] += (int)(MeasureText(segment, runPaint) + 0.5f);
                                        }
                                    }
                                    if (pass == 2)
                                    {
                                        if (align == 0)
                                        {
                                            offsetX = 0f;
                                        }
                                        if (align == 1)
                                        {
                                            offsetX = ((drawLine > 0 ? width - GetIndent() : width) - lineWidths[line - 1]) / 2f;
                                        }
                                        else if (align == 2)
                                        {
                                            offsetX = (drawLine > 0 ? width - GetIndent() : width) - lineWidths[line - 1];
                                        }
                                        else if (align == 3)
                                        {
                                            if (!GetNoJustify())
                                            {
                                                if (line == lines.Count || lines[line] == StringTable.buo(-1373936245) || lines[line - 1].Length == 1)
                                                {
                                                    if (GetRightToLeft())
                                                    {
                                                        offsetX = width - (int)(MeasureText(lines[line - 1], runPaint) + 0.5f);
                                                    }
                                                    else
                                                    {
                                                        offsetX = 0f;
                                                    }
                                                }
                                                else
                                                {
                                                    justify = true;
                                                }
                                            }
                                            else
                                            {
                                                justify = true;
                                            }
                                        }
                                        if (justify)
                                        {
                                            int wordCount = System.Text.RegularExpressions.Regex.Replace(lines[line - 1], StringTable.buo(-1373904083), StringTable.buo(-1373929785)).Trim().Split(new char[]{' '}).Length;
                                            // Same gap calculation as in the whole-fits branch,
                                            // including the rounding down to a half unit.
                                            float gap = ((drawLine > 0 ? width - GetIndent() : width) - lineWidths[line - 1]) / (wordCount - 1);
                                            if (gap - (int)gap >= 0.5f)
                                            {
                                                gap = (int)gap + 0.5f;
                                            }
                                            else
                                            {
                                                gap = (int)gap;
                                            }
                                            string[] words = System.Text.RegularExpressions.Regex.Replace(segment, StringTable.buo(-1373904083), StringTable.buo(-1373929785)).Trim().Split(new char[]{' '});
                                            if (GetRightToLeft())
                                            {
                                                System.Array.Reverse(words);
                                            }
                                            if (drawnChars == 0) offsetX = GetRightToLeft() ? width : 0f;
                                            int wordIndex = 0;
                                            for (; wordIndex < words.Length; wordIndex++)
                                            {
                                                if (GetRightToLeft())
                                                {
                                                    offsetX -= MeasureText(words[wordIndex], runPaint);
                                                    if (wordIndex > 0)
                                                    {
                                                        offsetX -= gap;
                                                    }
                                                }
                                                else if (wordIndex > 0)
                                                {
                                                    offsetX += MeasureText(words[wordIndex - 1], runPaint) + gap;
                                                }
                                                drawLine = GetMaxLines() > 0 && line > GetMaxLines() ? GetMaxLines() : line;
                                                // As in the whole-text-fits branch, the indent is
                                                // applied only from line 2 onward.
                                                Painter.DrawText(words[wordIndex], x + offsetX + (drawLine > 1 ? GetIndent() : 0f), lineHeight * drawLine + GetLineSpacing() * (drawLine - 1) + (drawLine > 0 ? GetBlockSpacing() * (drawLine - 1) : 0f), runPaint, canvas);
                                                drawnChars += words[wordIndex].Length + 1;
                                            }
                                            offsetX += MeasureText(words[wordIndex - 1], runPaint);
                                            if (drawnChars < lines[line - 1].Length && lines[line - 1][drawnChars - 1] == ' ')
                                            {
                                                offsetX += gap;
                                            }
                                            justify = false;
                                        }
                                        else
                                        {
                                            drawLine = GetMaxLines() > 0 && line > GetMaxLines() ? GetMaxLines() : line;
                                            Painter.DrawText(segment, x + offsetX + ((drawLine > 0 ? width - GetIndent() : width) - remainingWidth) + (drawLine > 0 ? GetIndent() : 0f), lineHeight * drawLine + GetLineSpacing() * (drawLine - 1) + (drawLine > 0 ? GetBlockSpacing() * (drawLine - 1) : 0f), runPaint, canvas);
                                        }
                                    }
                                    // The line is full, so the next loop iteration opens a new
                                    // one.
                                    remainingWidth = 0f;
                                    // Only the first fitLength characters leave pending, so
                                    // characters handed back by the rules above start the next
                                    // line.
                                    if (fitLength < pending.Length)
                                    {
                                        pending.Remove(0, fitLength);
                                    }
                                    // Leading spaces of the carried-over text are dropped so the
                                    // next line does not begin with blank space.
                                    if (pending.Length > 0 && remainingWidth == 0f)
                                    {
                                        while (pending.Length > 0 && pending[0] == ' ')
                                        {
                                            pending.Remove(0, 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // lineCount takes the unclamped line total from the drawing pass, which can be
                // larger than MaxLines.
                if (pass == 2)
                {
                    lineCount = line;
                }
            }
        }
    }

    /// <summary>
    /// Returns the width of text as the painter measures it, plus spacing between characters, times
    /// the scale; an empty or null string measures zero. The right edge of the bounds (Left +
    /// Width) is used rather than Width alone. Spacing is added for length minus one minus the
    /// number of spaces: 'ab c' has 3 pairs and 1 space, so a right edge of 30 with spacing 1 and
    /// scale 2 gives (30 + 2) × 2 = 64.
    /// </summary>
    private float MeasureText(string text, SkiaSharp.SKPaint paint)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0f;
        }
        SkiaSharp.SKRect bounds = Painter.MeasureText(text, paint);
        float textWidth = bounds.Left + bounds.Width;
        float spacing = GetWordSpacing();
        int gaps = text.Length - 1;
        return (textWidth + spacing * (gaps - System.Linq.Enumerable.Count(text, c => c == ' '))) * GetScale();
    }

    /// <summary>
    /// Finds a prefix of text that fits maxWidth by dropping one character per recursive call,
    /// after a single estimated jump for text much wider than the limit.
    /// </summary>
    private string FitText(string text, float maxWidth, SkiaSharp.SKPaint paint)
    {
        float textWidth = MeasureText(text, paint);
        // The width is rounded half away from zero before the comparison, so 100.4 fits a limit of
        // 100 but 100.5 does not.
        if (System.Math.Round(textWidth, 0, System.MidpointRounding.AwayFromZero) <= maxWidth)
        {
            estimatedLength = -1;
            return text;
        }
        if (text.Length == 0)
        {
            estimatedLength = -1;
            return string.Empty;
        }
        int length = text.Length;
        // The estimate is computed only when none is stored; it stays set through the recursive
        // calls, so later calls shrink one character at a time.
        if (estimatedLength == -1)
        {
            // Ratio is the whole number of limits the text spans; below 2 it floors to 1 and no
            // jump is made. For 100 characters measuring 450 against a limit of 100, ratio 4 gives
            // an estimate of 25, padded by 10% to 27, and the next call tries 26 characters.
            float ratio = (float)System.Math.Floor(textWidth / maxWidth);
            if (ratio > 1f)
            {
                estimatedLength = (int)(text.Length / ratio + 0.5f);
            }
            if (estimatedLength > 0)
            {
                length = estimatedLength;
                float step = length * 0.1f;
                if (step == 0f)
                {
                    step = 1f;
                }
                if (length + step < text.Length)
                {
                    length += (int)step;
                }
            }
        }
        // With at most one character left, the first character is returned even if it does not
        // fit, so non-empty text always yields at least one character.
        if (length <= 1)
        {
            return text.Substring(0, 1);
        }
        // Each recursive call drops the last character of the current length.
        return FitText(text.Substring(0, length - 1), maxWidth, paint);
    }

    /// <summary>
    /// Sums the widths of the words alone, leaving out separators and the spacing they would add,
    /// after the same regex replacement, trim and space split that Draw uses for justified words.
    /// </summary>
    private float MeasureWords(string text, SkiaSharp.SKPaint paint)
    {
        string[] words = System.Text.RegularExpressions.Regex.Replace(text, StringTable.buo(-1373904083), StringTable.buo(-1373929785)).Trim().Split(new char[]{' '});
        float total = 0f;
        for (int i = 0; i < words.Length; i++)
        {
            total += MeasureText(words[i], paint);
        }
        return total;
    }

    /// <summary>
    /// Only records that disposal happened; repeated calls change nothing further.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        if (!disposed)
        {
            disposed = true;
        }
    }

    /// <summary>
    /// Delegates to DisposeCore with disposing set to true.
    /// </summary>
    public void Dispose()
    {
        DisposeCore(true);
    }
}
