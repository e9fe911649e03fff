using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Base for the symbology encoders: holds the options BarcodeOptions passes in and a running x
/// cursor, and appends bar rectangles to the current BarLayout as the cursor moves left to right.
/// Written from its callers after the twin in part 014 (BarcodeBase); each slot has one name here.
/// </summary>
internal abstract class BarcodeBase
{
    string code = string.Empty;
    double barHeight;
    double moduleWidth;
    double wideRatio;
    bool addChecksum;
    double currentX;
    double shortBarHeight;
    bool extendedGuards;
    double longBarHeight;
    bool longBars;
    double trackerBarHeight;
    double trackerBarWidth;
    double barsSpacing;
    double barWidthAdjustment;
    protected BarLayout layout;
    object checksum;
    bool useStartStop = true;
    bool displayChecksum = true;
    bool displayCode = true;
    string displayText = string.Empty;

    protected BarcodeBase()
    {
        barHeight = 0.2;
        shortBarHeight = 0.1;
        moduleWidth = Utilities.InchesPerPixel();
        wideRatio = 2d;
        extendedGuards = true;
        longBarHeight = 0.25;
        barsSpacing = 0.03;
        trackerBarHeight = 0.08;
        trackerBarWidth = 0.02;
    }

    /// <summary>
    /// Gets the data to encode.
    /// </summary>
    public virtual string Code()
    {
        return code;
    }

    /// <summary>
    /// Sets the data to encode.
    /// </summary>
    public virtual void Code(string value)
    {
        code = value;
    }

    public bool AddChecksum()
    {
        return addChecksum;
    }

    public void AddChecksum(bool value)
    {
        addChecksum = value;
    }

    public double BarHeight()
    {
        return barHeight;
    }

    public void BarHeight(double value)
    {
        barHeight = value;
    }

    /// <summary>
    /// Gets the narrow bar (module) width.
    /// </summary>
    public double ModuleWidth()
    {
        return moduleWidth;
    }

    public void ModuleWidth(double value)
    {
        moduleWidth = value;
    }

    public double WideRatio()
    {
        return wideRatio;
    }

    public void WideRatio(double value)
    {
        wideRatio = value;
    }

    public double CurrentX()
    {
        return currentX;
    }

    public void CurrentX(double value)
    {
        currentX = value;
    }

    /// <summary>
    /// Gets the height of the short bars of Postnet and Planet.
    /// </summary>
    public double ShortBarHeight()
    {
        return shortBarHeight;
    }

    public void ShortBarHeight(double value)
    {
        shortBarHeight = value;
    }

    /// <summary>
    /// Gets whether EAN/UPC guard bars are drawn longer than the data bars.
    /// </summary>
    public bool ExtendedGuards()
    {
        return extendedGuards;
    }

    public void ExtendedGuards(bool value)
    {
        extendedGuards = value;
    }

    /// <summary>
    /// Gets the height of the long (guard) bars drawn while LongBars is on.
    /// </summary>
    public double LongBarHeight()
    {
        return longBarHeight;
    }

    public void LongBarHeight(double value)
    {
        longBarHeight = value;
    }

    internal void LongBars(bool value)
    {
        longBars = value;
    }

    /// <summary>
    /// Gets the height of a four-state tracker bar; full bars are three times this height.
    /// </summary>
    public double TrackerBarHeight()
    {
        return trackerBarHeight;
    }

    public void TrackerBarHeight(double value)
    {
        trackerBarHeight = value;
    }

    public double TrackerBarWidth()
    {
        return trackerBarWidth;
    }

    public void TrackerBarWidth(double value)
    {
        trackerBarWidth = value;
    }

    public double BarsSpacing()
    {
        return barsSpacing;
    }

    public void BarsSpacing(double value)
    {
        barsSpacing = value;
    }

    /// <summary>
    /// Gets the amount added to every dark bar and taken from every light gap.
    /// </summary>
    public double BarWidthAdjustment()
    {
        return barWidthAdjustment;
    }

    public void BarWidthAdjustment(double value)
    {
        barWidthAdjustment = value;
    }

    /// <summary>
    /// Gets the check character or digits the last build computed.
    /// </summary>
    public object GetChecksum()
    {
        return checksum;
    }

    public void SetChecksum(object value)
    {
        checksum = value;
    }

    /// <summary>
    /// Gets whether the Codabar start and stop characters are shown in the text.
    /// </summary>
    public bool UseStartStop()
    {
        return useStartStop;
    }

    public void UseStartStop(bool value)
    {
        useStartStop = value;
    }

    public bool DisplayChecksum()
    {
        return displayChecksum;
    }

    public void DisplayChecksum(bool value)
    {
        displayChecksum = value;
    }

    /// <summary>
    /// Gets whether the build sets the human-readable text.
    /// </summary>
    public bool DisplayCode()
    {
        return displayCode;
    }

    public void DisplayCode(bool value)
    {
        displayCode = value;
    }

    /// <summary>
    /// Gets the human-readable text the last build set.
    /// </summary>
    public string GetDisplayText()
    {
        return displayText;
    }

    public void SetDisplayText(string value)
    {
        displayText = value;
    }

    /// <summary>
    /// Creates the layout lazily so callers can read bars before a build has run.
    /// </summary>
    internal BarLayout Layout()
    {
        if (layout == null)
        {
            layout = new BarLayout();
        }
        return layout;
    }

    /// <summary>
    /// Starts a fresh layout; overrides validate the data, call this and then append their bars,
    /// so bars from an earlier build are discarded.
    /// </summary>
    internal virtual void BuildBarcode()
    {
        layout = new BarLayout();
    }

    /// <summary>
    /// Tells whether the symbol carries a 2D or composite part.
    /// </summary>
    public virtual bool HasSupplement()
    {
        return false;
    }

    /// <summary>
    /// Dark bars are widened by the adjustment and light gaps narrowed by the same amount, so each
    /// dark/light pair still advances the cursor by the two nominal widths.
    /// </summary>
    internal void AddBar(bool dark, double width)
    {
        if (dark)
        {
            Layout().Bars().Add(new BoundingRect(currentX, 0d, width + barWidthAdjustment, longBars ? longBarHeight : barHeight));
            currentX += width + barWidthAdjustment;
            return;
        }
        currentX += width - barWidthAdjustment;
    }

    internal void AddBar(bool dark, double width, double height, double top)
    {
        if (dark)
        {
            Layout().Bars().Add(new BoundingRect(currentX, top, width + barWidthAdjustment, height));
            currentX += width + barWidthAdjustment;
            return;
        }
        currentX += width - barWidthAdjustment;
    }

    /// <summary>
    /// Reads one pattern character per color character: 'n' is narrow, 'w' is narrow times
    /// WideRatio, a digit d is d narrow widths, and 'b' marks a dark bar. Any other pattern
    /// character is skipped without moving the cursor.
    /// </summary>
    internal void AddPattern(string pattern, string colors)
    {
        for (int i = 0; i < colors.Length; i++)
        {
            double width = ElementWidth(pattern[i]);
            if (width >= 0)
            {
                AddBar(colors[i] == 'b', width);
            }
        }
    }

    internal void AddPattern(string pattern, string colors, double height, double top)
    {
        for (int i = 0; i < colors.Length; i++)
        {
            double width = ElementWidth(pattern[i]);
            if (width >= 0)
            {
                AddBar(colors[i] == 'b', width, height, top);
            }
        }
    }

    double ElementWidth(char element)
    {
        if (element == 'n')
        {
            return moduleWidth;
        }
        if (element == 'w')
        {
            return moduleWidth * wideRatio;
        }
        if (char.IsDigit(element))
        {
            return moduleWidth * (element - 48);
        }
        return -1;
    }

    /// <summary>
    /// Postnet and Planet: a '0' draws a short bar aligned to the bottom, any other character a
    /// full-height bar. Each step advances one narrow bar plus one wide gap.
    /// </summary>
    internal void AppendPattern(string digits)
    {
        for (int i = 0; i < digits.Length; i++)
        {
            if (digits[i] == '0')
            {
                Layout().Bars().Add(new BoundingRect(currentX, barHeight - shortBarHeight, moduleWidth + barWidthAdjustment, shortBarHeight));
            }
            else
            {
                Layout().Bars().Add(new BoundingRect(currentX, 0d, moduleWidth + barWidthAdjustment, barHeight));
            }
            currentX += moduleWidth + moduleWidth * wideRatio;
        }
    }

    /// <summary>
    /// Four-state bars: each state symbol and its letter alias draw the same bar (full, ascender,
    /// tracker, descender). Unknown symbols draw nothing but still advance the cursor.
    /// </summary>
    internal void AppendSymbol(char symbol)
    {
        switch (symbol)
        {
            case '0':
            case 'F':
                Layout().Bars().Add(new BoundingRect(currentX, 0d, trackerBarWidth + barWidthAdjustment, trackerBarHeight * 3d));
                break;
            case '1':
            case 'A':
                Layout().Bars().Add(new BoundingRect(currentX, 0d, trackerBarWidth + barWidthAdjustment, trackerBarHeight * 2d));
                break;
            case '3':
            case 'T':
                Layout().Bars().Add(new BoundingRect(currentX, trackerBarHeight, trackerBarWidth + barWidthAdjustment, trackerBarHeight));
                break;
            case '2':
            case 'D':
                Layout().Bars().Add(new BoundingRect(currentX, trackerBarHeight, trackerBarWidth + barWidthAdjustment, trackerBarHeight * 2d));
                break;
        }
        currentX += trackerBarWidth + barsSpacing;
    }

    internal void AddRectangle(double x, double y, double size)
    {
        Layout().Bars().Add(new BoundingRect(x, y, size, size));
    }

    internal void AddRectangle(double x, double y, double width, double height, bool visible)
    {
        Layout().Bars().Add(new BoundingRect(x, y, width, height, visible));
    }

    /// <summary>
    /// Linear search returning the first match's index, or -1 when absent.
    /// </summary>
    public static int IndexOf(string[] values, string value)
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

    public static int IndexOf(int[] values, int value)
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

    public static bool IsMatch(string input, string pattern)
    {
        return Regex.IsMatch(input, pattern);
    }

    static int DigitAt(string data, int i)
    {
        return int.Parse(data[i].ToString(), CultureInfo.InvariantCulture);
    }

    static int ToNextTen(int total)
    {
        int check = total % 10;
        return check != 0 ? 10 - check : 0;
    }

    /// <summary>
    /// Weights the rightmost digit by 3 and alternates 3,1 leftwards. Example "123": 3*3+2+1*3 =
    /// 14, check 6. Empty or null input throws.
    /// </summary>
    public static int Gs1CheckDigit(string data)
    {
        if (data == null || data.Length == 0)
        {
            throw new Exception();
        }
        int total = 0;
        for (int i = data.Length - 1, weight = 3; i >= 0; i--, weight = 4 - weight)
        {
            total += DigitAt(data, i) * weight;
        }
        return ToNextTen(total);
    }

    /// <summary>
    /// Weights digits from the left as 4,9,4,9... Example "12": 1*4+2*9 = 22, check 8.
    /// </summary>
    public static int WeightedCheckDigit(string data)
    {
        if (data == null || data.Length == 0)
        {
            throw new Exception();
        }
        int total = 0;
        for (int i = 0; i < data.Length; i++)
        {
            total += DigitAt(data, i) * (i % 2 == 0 ? 4 : 9);
        }
        return ToNextTen(total);
    }

    /// <summary>
    /// Luhn: doubles digits at even positions counting from the left, summing the two digits of
    /// any product above 9. Example "12": 2+2 = 4, check 6.
    /// </summary>
    public static int Modulo10CheckDigit(string data)
    {
        if (data == null || data.Length == 0)
        {
            throw new Exception();
        }
        int total = 0;
        for (int i = 0; i < data.Length; i++)
        {
            int digit = DigitAt(data, i);
            total += i % 2 == 0 ? (digit * 2 > 9 ? digit * 2 - 9 : digit * 2) : digit;
        }
        return ToNextTen(total);
    }

    /// <summary>
    /// Weights digits from the left as 1,3,1,3..., so the result matches Gs1CheckDigit only when
    /// the input length is odd. Example "12": 1+6 = 7, check 3.
    /// </summary>
    public static int Ean13CheckDigit(string data)
    {
        if (data == null || data.Length == 0)
        {
            throw new Exception();
        }
        int total = 0;
        for (int i = 0; i < data.Length; i++)
        {
            total += DigitAt(data, i) * (i % 2 == 0 ? 1 : 3);
        }
        return ToNextTen(total);
    }

    /// <summary>
    /// Weights odd-from-left positions by 11 and the others by 1, then takes the last digit of the
    /// digit sum of the total. Example "12": 1+22 = 23, digit sum 5, result 5.
    /// </summary>
    public static int CalculateCheckDigit(string data)
    {
        if (data == null || data.Length == 0)
        {
            throw new Exception();
        }
        int total = 0;
        for (int i = 0; i < data.Length; i++)
        {
            total += DigitAt(data, i) * (i % 2 == 0 ? 1 : 11);
        }
        int sum = 0;
        foreach (char c in total.ToString(CultureInfo.InvariantCulture))
        {
            sum += c - '0';
        }
        return sum % 10;
    }
}
