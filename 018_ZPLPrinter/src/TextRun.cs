using System.Collections.Generic;

/// <summary>
/// A piece of text with its style, as WrappedTextLayout lays it out. Split cuts it at its line
/// breaks into text pieces and line-break pieces.
/// </summary>
internal sealed class TextRun
{
    private readonly string text;
    private readonly bool lineBreak;

    internal bool Bold;
    internal bool Italic;
    internal bool Underline;
    internal bool Strikeout;

    public TextRun(string text)
    {
        this.text = text ?? string.Empty;
    }

    public TextRun(string text, bool bold, bool italic, bool underline, bool strikeout) : this(text)
    {
        Bold = bold;
        Italic = italic;
        Underline = underline;
        Strikeout = strikeout;
    }

    private TextRun(TextRun style, string text, bool lineBreak)
    {
        this.text = text;
        this.lineBreak = lineBreak;
        Bold = style.Bold;
        Italic = style.Italic;
        Underline = style.Underline;
        Strikeout = style.Strikeout;
    }

    public string GetText() { return text; }
    public bool IsLineBreak() { return lineBreak; }
    public bool IsBold() { return Bold; }
    public bool IsItalic() { return Italic; }
    public bool IsUnderline() { return Underline; }
    public bool IsStrikeout() { return Strikeout; }

    /// <summary>
    /// "a\nb" gives the pieces "a", a line break and "b". "\r\n" counts as one break.
    /// </summary>
    public List<TextRun> Split()
    {
        List<TextRun> pieces = new List<TextRun>();
        string[] lines = text.Replace("\r\n", "\n").Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (i > 0)
                pieces.Add(new TextRun(this, string.Empty, true));
            if (lines[i].Length > 0)
                pieces.Add(new TextRun(this, lines[i], false));
        }
        return pieces;
    }
}
