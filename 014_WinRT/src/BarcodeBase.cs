/*
 * Holds the shared geometry settings for barcode symbologies and the drawing helpers that
 * subclasses call from their Build override to turn patterns into rectangles. A Build override
 * first calls the base Build, which replaces the bar layout. It then advances a horizontal cursor
 * with AppendBar, AppendPattern, AppendDigits or AppendControl, each of which adds ElementBounds
 * to that layout. The static helpers compute check digits from digit strings and search arrays.
 * Settings are plain fields, but two setters also overwrite height, so the order of setter calls
 * matters.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal abstract class BarcodeBase
{
    string content;
    double height;
    double narrowWidth;
    double wideRatio;
    bool inverted;
    double cursor;
    double thickness;
    double shortBarHeight;
    bool centered;
    double tallBarWidth;
    bool useTallBars;
    double moduleWidth;
    double gapWidth;
    double spaceWidth;
    double margin;
    protected BarLayout bars;
    object tag;
    bool showText = true;
    bool showDigits = true;
    bool showGuard = true;
    string caption = string.Empty;

    /// <summary>
    /// Defaults. narrowWidth comes from UnitConverter rather than a constant. height starts at 0.2,
    /// but the Thickness and ModuleWidth setters overwrite it.
    /// </summary>
    protected BarcodeBase()
    {
        height = 0.2;
        thickness = 0.2;
        shortBarHeight = 0.1;
        narrowWidth = UnitConverter.InchesPerPixel();
        wideRatio = 2d;
        content = string.Empty;
        inverted = false;
        centered = true;
        tallBarWidth = 0.25;
        useTallBars = false;
        cursor = 0d;
        spaceWidth = 0.03;
        moduleWidth = 0.08;
        gapWidth = 0.02;
    }

    public string Caption()
    {
        return caption;
    }

    public void Caption(string value)
    {
        caption = value;
    }

    public object Tag()
    {
        return tag;
    }

    public void Tag(object value)
    {
        tag = value;
    }

    /// <summary>
    /// Gets or sets the data to encode in the barcode.
    /// </summary>
    public virtual string Content()
    {
        return content;
    }

    public virtual void Content(string value)
    {
        content = value;
    }

    public double Height()
    {
        return height;
    }

    public void Height(double value)
    {
        height = value;
    }

    public double NarrowWidth()
    {
        return narrowWidth;
    }

    public void NarrowWidth(double value)
    {
        narrowWidth = value;
    }

    public double WideRatio()
    {
        return wideRatio;
    }

    public void WideRatio(double value)
    {
        wideRatio = value;
    }

    public bool ShowText()
    {
        return showText;
    }

    public void ShowText(bool value)
    {
        showText = value;
    }

    public bool ShowDigits()
    {
        return showDigits;
    }

    public void ShowDigits(bool value)
    {
        showDigits = value;
    }

    public bool ShowGuard()
    {
        return showGuard;
    }

    public void ShowGuard(bool value)
    {
        showGuard = value;
    }

    public bool Inverted()
    {
        return inverted;
    }

    public void Inverted(bool value)
    {
        inverted = value;
    }

    /// <summary>
    /// Gets or sets the thickness of the bars; it also sets the height.
    /// </summary>
    public double Thickness()
    {
        return thickness;
    }

    /// <summary>
    /// Also sets height. Calling ModuleWidth afterwards replaces that height with three module
    /// widths, so whichever of the two setters runs last wins.
    /// </summary>
    public void Thickness(double value)
    {
        thickness = value;
        height = value;
    }

    public double ShortBarHeight()
    {
        return shortBarHeight;
    }

    public void ShortBarHeight(double value)
    {
        shortBarHeight = value;
    }

    public bool Centered()
    {
        return centered;
    }

    public void Centered(bool value)
    {
        centered = value;
    }

    public double TallBarWidth()
    {
        return tallBarWidth;
    }

    public void TallBarWidth(double value)
    {
        tallBarWidth = value;
    }

    public double Cursor()
    {
        return cursor;
    }

    public void Cursor(double value)
    {
        cursor = value;
    }

    /// <summary>
    /// Gets or sets the module width; the height becomes three times this value.
    /// </summary>
    public double ModuleWidth()
    {
        return moduleWidth;
    }

    /// <summary>
    /// Height becomes three module widths, which is the tallest element AppendControl draws; for
    /// example 0.08 gives 0.24.
    /// </summary>
    public void ModuleWidth(double value)
    {
        moduleWidth = value;
        height = value * 3d;
    }

    public double GapWidth()
    {
        return gapWidth;
    }

    public void GapWidth(double value)
    {
        gapWidth = value;
    }

    public double SpaceWidth()
    {
        return spaceWidth;
    }

    public void SpaceWidth(double value)
    {
        spaceWidth = value;
    }

    public double Margin()
    {
        return margin;
    }

    public void Margin(double value)
    {
        margin = value;
    }

    internal void Bars(BarLayout value)
    {
        bars = value;
    }

    /// <summary>
    /// Creates the layout on demand so callers get a list even before Build. The Append methods
    /// read the field directly, so they need Build or Bars to have run first.
    /// </summary>
    internal BarLayout GetBars()
    {
        if (bars == null)
        {
            bars = new BarLayout();
        }
        return bars;
    }

    /// <summary>
    /// Replaces any earlier layout, which is why overrides call this before appending. The cursor
    /// is left where it was.
    /// </summary>
    internal virtual void Build()
    {
        bars = new BarLayout();
    }

    /// <summary>
    /// Rectangles start at the cursor with top 0. Their height is tallBarWidth when UseTallBars is
    /// on, otherwise height. Dark bars are widened by margin and the cursor moves past the widened
    /// bar, while light spaces shrink by margin, so a dark/light pair still advances by the sum of
    /// their widths. With margin 0.01, a 0.1 bar then a 0.1 space gives a 0.11-wide rectangle and a
    /// cursor that ends 0.2 further on.
    /// </summary>
    internal void AppendBar(bool dark, double width)
    {
        if (dark)
        {
            ElementBounds bar;
            if (useTallBars)
            {
                bar = new ElementBounds(cursor, 0d, width + margin, tallBarWidth);
            }
            else
            {
                bar = new ElementBounds(cursor, 0d, width + margin, height);
            }
            bars.GetBars().Add(bar);
            cursor += width + margin;
            return;
        }
        cursor += width - margin;
    }

    /// <summary>
    /// Same margin handling as the overload above, but with an explicit height and top; useTallBars
    /// is ignored.
    /// </summary>
    internal void AppendBar(bool dark, double width, double barHeight, double top)
    {
        if (dark)
        {
            bars.GetBars().Add(new ElementBounds(cursor, top, width + margin, barHeight));
            cursor += width + margin;
            return;
        }
        cursor += width - margin;
    }

    /// <summary>
    /// Reads colors and pattern in step, so pattern must be at least as long as colors. A 'b' in
    /// colors means dark. In pattern, 'n' is one narrow width, 'w' is narrowWidth × wideRatio, and
    /// a digit is that many narrow widths ('3' gives 3 × narrowWidth). Any other character is
    /// skipped without moving the cursor.
    /// </summary>
    internal void AppendPattern(string pattern, string colors)
    {
        for (int i = 0; i < colors.Length; i++)
        {
            if (pattern[i] == 'n')
            {
                this.AppendBar(colors[i] == 'b', narrowWidth);
            }
            else if (pattern[i] == 'w')
            {
                this.AppendBar(colors[i] == 'b', narrowWidth * wideRatio);
            }
            else if (char.IsDigit(pattern[i]))
            {
                this.AppendBar(colors[i] == 'b', narrowWidth * (pattern[i] - 48));
            }
        }
    }

    /// <summary>
    /// Same decoding as the overload above, with every element placed at the given top and height.
    /// </summary>
    internal void AppendPattern(string pattern, string colors, double barHeight, double top)
    {
        for (int i = 0; i < colors.Length; i++)
        {
            if (pattern[i] == 'n')
            {
                this.AppendBar(colors[i] == 'b', narrowWidth, barHeight, top);
            }
            else if (pattern[i] == 'w')
            {
                this.AppendBar(colors[i] == 'b', narrowWidth * wideRatio, barHeight, top);
            }
            else if (char.IsDigit(pattern[i]))
            {
                this.AppendBar(colors[i] == 'b', narrowWidth * (pattern[i] - 48), barHeight, top);
            }
        }
    }

    /// <summary>
    /// Each digit becomes one narrow bar. A '0' is a short bar aligned to the bottom of thickness
    /// (top = thickness − shortBarHeight, which is 0.1 with the defaults). Any other digit is a
    /// full-thickness bar from the top. The cursor moves by narrowWidth × (1 + wideRatio) per
    /// digit, which is three narrow widths with the defaults.
    /// </summary>
    internal void AppendDigits(string digits)
    {
        for (int i = 0; i < digits.Length; i++)
        {
            if (digits[i] == '0')
            {
                bars.GetBars().Add(new ElementBounds(cursor, thickness - shortBarHeight, narrowWidth + margin, shortBarHeight));
            }
            else
            {
                bars.GetBars().Add(new ElementBounds(cursor, 0d, narrowWidth + margin, thickness));
            }
            cursor += narrowWidth + narrowWidth * wideRatio;
        }
    }

    /// <summary>
    /// Both raw overloads place an element at absolute coordinates and leave the cursor unchanged.
    /// </summary>
    internal void AddRawBar(double x, double y, double size)
    {
        bars.GetBars().Add(new ElementBounds(x, y, size, size));
    }

    internal void AddRawBar(double x, double y, double width, double barHeight, bool visible)
    {
        bars.GetBars().Add(new ElementBounds(x, y, width, barHeight, visible));
    }

    /// <summary>
    /// Linear search using string.CompareTo, returning the first index that compares equal, or -1.
    /// A null array element throws.
    /// </summary>
    public static int IndexOf2(string[] values, string value)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].CompareTo(value) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public static int IndexOf3(int[] values, int value)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] == value)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Compares value only against the first element of each row and returns -1 when no row starts
    /// with it.
    /// </summary>
    public static int IndexOfFirst(string[][] values, string value)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (value.CompareTo(values[i][0]) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    internal void UseTallBars(bool value)
    {
        useTallBars = value;
    }

    /// <summary>
    /// Draws one element on a grid three module heights tall. '0' or 'F' is full height from the
    /// top, '1' or 'A' covers the upper two modules, '3' or 'T' only the middle module, and '2' or
    /// 'D' the lower two. Any other character draws nothing, but the cursor still advances by
    /// gapWidth + spaceWidth.
    /// </summary>
    internal void AppendControl(char symbol)
    {
        switch (symbol)
        {
            case '0':
            case 'F':
                bars.GetBars().Add(new ElementBounds(cursor, 0d, gapWidth + margin, moduleWidth * 3d));
                break;
            case '1':
            case 'A':
                bars.GetBars().Add(new ElementBounds(cursor, 0d, gapWidth + margin, moduleWidth * 2d));
                break;
            case '3':
            case 'T':
                bars.GetBars().Add(new ElementBounds(cursor, moduleWidth, gapWidth + margin, moduleWidth));
                break;
            case '2':
            case 'D':
                bars.GetBars().Add(new ElementBounds(cursor, moduleWidth, gapWidth + margin, moduleWidth * 2d));
                break;
        }
        cursor += gapWidth + spaceWidth;
    }

    /// <summary>
    /// Weights digits from the right: the rightmost ×3, the next ×1, alternating. The check is
    /// whatever brings the total up to a multiple of ten. For "12345", the odd places 5+3+1 = 9 and
    /// the even places 4+2 = 6, so 9×3 + 6 = 33 and the check is 7. Null or empty input throws
    /// Exception, and a non-digit makes int.Parse throw.
    /// </summary>
    public static int Gs1CheckDigit(string data)
    {
        if (data != null && data.Length > 0)
        {
            int i, check;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = true;
            int total = 0;
            for (i = data.Length - 1; i >= 0; i--)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = oddSum * 3 + evenSum;
            check = total % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Weights from the left: index 0 ×4, index 1 ×9, alternating, then takes the ten's complement.
    /// For "12", 1×4 + 2×9 = 22, so the check is 8.
    /// </summary>
    public static int WeightedCheckDigit(string data)
    {
        if (data != null && data.Length > 0)
        {
            int i, check;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            int total = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = oddSum * 9 + evenSum * 4;
            check = total % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Doubles the digits at indices 0, 2, 4 and so on from the left, adding the two digits of any
    /// product above 9, and adds the other digits as they are. It then takes the ten's complement.
    /// For "79", 7×2 = 14 becomes 1+4 = 5, plus 9 gives 14, so the check is 6.
    /// </summary>
    public static int LuhnCheckDigit(string data)
    {
        if (data != null && data.Length > 0)
        {
            int doubledSum = 0;
            int i, check;
            int oddSum = 0;
            bool odd = false;
            int doubled;
            int total = 0;
            doubled = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    doubled = int.Parse(data[i].ToString(), CultureInfo.InvariantCulture) * 2;
                    if (doubled > 9)
                    {
                        doubledSum += int.Parse(doubled.ToString().Substring(0, 1)) + int.Parse(doubled.ToString().Substring(1, 1));
                    }
                    else
                    {
                        doubledSum += doubled;
                    }
                }
                odd = !odd;
            }
            total = oddSum + doubledSum;
            check = total % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Weights left to right, 1 at index 0 and 3 at index 1, then takes the ten's complement. This
    /// matches Gs1CheckDigit only for even-length input. For "123" the sum is (1+3) + 2×3 = 10, so
    /// the check is 0, whereas Gs1CheckDigit gives 6.
    /// </summary>
    public static int Ean13CheckDigit(string data)
    {
        if (data != null && data.Length > 0)
        {
            int i, check;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            int total = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = oddSum * 3 + evenSum;
            check = total % 10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Weights odd-index digits ×11 and even-index digits ×1, then sums the decimal digits of the
    /// total and returns that sum mod 10, with no complement. For "12", 1 + 2×11 = 23, then 2+3 =
    /// 5, so the check is 5.
    /// </summary>
    public static int CheckDigitSum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int total, i, j;
            int evenSum = 0;
            int oddSum = 0;
            bool odd = false;
            total = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (odd)
                {
                    oddSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    evenSum += int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }
            total = oddSum * 11 + evenSum;
            string digits = total.ToString();
            total = 0;
            for (j = 0; j < digits.Length; j++)
            {
                total += int.Parse(digits.Substring(j, 1));
            }
            int check = total % 10;
            return check;
        }
        throw new Exception();
    }

    /// <summary>
    /// Plain Regex.IsMatch with no options; a null input or pattern throws ArgumentNullException.
    /// </summary>
    public static bool IsMatch(string input, string pattern)
    {
        return Regex.IsMatch(input, pattern);
    }

    /// <summary>
    /// The base answer is false, and subclasses override it.
    /// </summary>
    public virtual bool HasChecksum()
    {
        return false;
    }
}
