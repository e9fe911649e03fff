using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// An Encapsulated PostScript page: its bounding box in points, the fonts its texts use and the
/// elements (colours, shapes, texts) written in order by Render.
/// </summary>
internal sealed class EpsDocument
{
    private List<TextBuffer> elements = new List<TextBuffer>();
    private List<string> fonts = new List<string>();
    private double left;
    private double top;
    private double width;
    private double height;

    public EpsDocument(double left, double top, double width, double height)
    {
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
    }

    public List<string> GetFonts()
    {
        return fonts;
    }

    internal List<TextBuffer> GetElements()
    {
        return elements;
    }

    public double GetWidth()
    {
        return width;
    }

    public double GetHeight()
    {
        return height;
    }

    /// <summary>
    /// Writes the EPS header (bounding box rounded up to whole points, document fonts) and then
    /// each element's text on its own line.
    /// </summary>
    public string Render()
    {
        StringBuilder eps = new StringBuilder("%!PS-Adobe-3.0 EPSF-3.0");
        eps.Append(Environment.NewLine);
        eps.Append("%%BoundingBox: " + Math.Floor(left).ToString(CultureInfo.InvariantCulture) + " " + Math.Floor(top).ToString(CultureInfo.InvariantCulture)
            + " " + Math.Ceiling(left + width).ToString(CultureInfo.InvariantCulture) + " " + Math.Ceiling(top + height).ToString(CultureInfo.InvariantCulture));
        eps.Append(Environment.NewLine);
        if (fonts.Count > 0)
        {
            eps.Append("%%DocumentFonts: " + string.Join(" ", fonts.ToArray()));
            eps.Append(Environment.NewLine);
        }
        eps.Append("%%EndComments");
        for (int i = 0; i < elements.Count; i++)
        {
            eps.Append(Environment.NewLine);
            eps.Append(elements[i].ReadText());
        }
        eps.Append(Environment.NewLine);
        eps.Append("%%EOF");
        return eps.ToString();
    }
}
