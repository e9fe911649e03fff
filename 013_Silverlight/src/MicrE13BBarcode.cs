using System;
using System.Text.RegularExpressions;

/// <summary>
/// MICR E-13B: places one glyph box per character, with a separate width and advance available
/// for each; BarcodeRenderer2 draws the glyph outlines into the boxes. Ported from the twin in
/// part 014 (NumericBarcode).
/// </summary>
internal sealed class MicrE13BBarcode : BarcodeBase
{
    public MicrE13BBarcode()
    {
        this.DisplayCode(false);
    }
    internal static string ValidPattern = ResourceStrings.GetString(1721532215);

    double[] widths = null;
    double[] ratios = null;

    /// <summary>
    /// Sets the glyph width of each character. A shorter array repeats its last value.
    /// </summary>
    public void SetWidths(double[] value)
    {
        widths = value;
    }

    /// <summary>
    /// Sets the horizontal advance after each character. A shorter array repeats its last value.
    /// </summary>
    public void SetRatios(double[] value)
    {
        ratios = value;
    }

    /// <summary>
    /// Each character is converted to uppercase.
    /// </summary>
    public override void Code(string value)
    {
        // A null value throws NullReferenceException from ToUpper.
        base.Code(value.ToUpper());
    }

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
            throw new ArgumentException(StringTable.abv(1554885917));
        if (!Regex.IsMatch(Code(), ValidPattern))
            throw new ArgumentException(StringTable.abv(1554886000));

        base.BuildBarcode();
        BuildBars();
    }

    /// <summary>
    /// Copies the per-character values, extra entries being ignored and the last one repeating for
    /// any shortfall. Example: {10, 14} for four characters gives 10,14,14,14.
    /// </summary>
    static double[] Expand(double[] values, int count)
    {
        double[] result = new double[count];
        if (values != null && values.Length > 0)
        {
            for (int i = 0; i < count; i++)
            {
                result[i] = values[Math.Min(i, values.Length - 1)];
            }
        }
        return result;
    }

    protected void BuildBars()
    {
        double xpos = 0;
        // A non-positive BarHeight falls back to 11.232 for every glyph.
        double height = (BarHeight() > 0 ? BarHeight() : 11.232);
        int count = Code().Length;
        double[] advances = Expand(ratios, count);
        double[] sizes = Expand(widths, count);

        // A zero or negative width becomes 8.736 and a zero advance becomes 12.
        for (int i = 0; i < count; ++i)
        {
            double width = (sizes[i] > 0 ? sizes[i] : 8.736);
            Layout().Bars().Add(new BoundingRect(xpos, 0, width, height));
            xpos += (advances[i] != 0 ? advances[i] : 12);
        }
    }
}
