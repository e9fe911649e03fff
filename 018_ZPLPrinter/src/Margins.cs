/*
 * Holds four margins and converts them to and from a separated list. ToCsv writes left, top, right
 * and bottom with the invariant culture, and ParseValues reads them back in the same order.
 */
using System;
using System.Globalization;

// The margins around a barcode. Ported from part 007.
internal sealed class Margins
{
    private double _left;
    private double _right;
    private double _bottom;
    private double _top;

    public Margins(double all) : this(all, all, all, all)
    {
    }

    /// <summary>
    /// Negative values throw ArgumentException here, while the setters clamp negatives to 0
    /// instead.
    /// </summary>
    public Margins(double left, double top, double right, double bottom)
    {
        if (left < 0d)
            throw new ArgumentException(ResourceStrings2.GetString(1461137979), ResourceStrings2.GetString(1461137870));
        if (top < 0d)
            throw new ArgumentException(ResourceStrings2.GetString(1461137877), ResourceStrings2.GetString(1461137819));
        if (right < 0d)
            throw new ArgumentException(ResourceStrings2.GetString(1461137774), ResourceStrings2.GetString(1461137714));
        if (bottom < 0d)
            throw new ArgumentException(ResourceStrings2.GetString(1461137721), ResourceStrings2.GetString(1461137610));

        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;
    }

    public double GetLeft()
    {
        return _left;
    }

    public void SetLeft(double value)
    {
        _left = value < 0d ? 0d : value;
    }

    public double GetRight()
    {
        return _right;
    }

    public void SetRight(double value)
    {
        _right = value < 0d ? 0d : value;
    }

    public double GetTop()
    {
        return _top;
    }

    public void SetTop(double value)
    {
        _top = value < 0d ? 0d : value;
    }

    public double GetBottom()
    {
        return _bottom;
    }

    public void SetBottom(double value)
    {
        _bottom = value < 0d ? 0d : value;
    }

    internal string ToCsv()
    {
        string[] values = new string[4];
        values[0] = GetLeft().ToString(CultureInfo.InvariantCulture);
        values[1] = GetTop().ToString(CultureInfo.InvariantCulture);
        values[2] = GetRight().ToString(CultureInfo.InvariantCulture);
        values[3] = GetBottom().ToString(CultureInfo.InvariantCulture);
        // ParseValues splits on ',' only, so text from ToCsv reads back only when this separator
        // is a comma.
        return string.Join(ResourceStrings2.GetString(1460783698), values);
    }

    /// <summary>
    /// Null or empty input changes nothing. A parse error or fewer than four parts is swallowed by
    /// the empty catch after the earlier margins are set: "1,2" sets left 1 and top 2 and then
    /// stops. Negative numbers become 0 through the setters.
    /// </summary>
    internal void ParseValues(string value)
    {
        try
        {
            if (!string.IsNullOrEmpty(value))
            {
                string[] values = value.Split(new char[] { ',' });
                SetLeft(double.Parse(values[0], CultureInfo.InvariantCulture));
                SetTop(double.Parse(values[1], CultureInfo.InvariantCulture));
                SetRight(double.Parse(values[2], CultureInfo.InvariantCulture));
                SetBottom(double.Parse(values[3], CultureInfo.InvariantCulture));
            }
        }
        catch
        {
        }
    }
}
