/*
 * Holds shared state and drawing steps for one-dimensional barcode encoders: sizes, flags, a
 * horizontal cursor, and an ElementLayout that collects BoundingBox elements. Subclasses get an
 * empty layout from Initialize or GetOrCreateBars, then pass pattern strings to AddPattern,
 * AddBinaryPattern or AddCodeChar. Each of these appends boxes at cursorX and moves the cursor, so
 * call order fixes left-to-right position. Static helpers search tables, convert through code page
 * 1252, compute digit checksums and match regular expressions. Result and tag carry readable text
 * and extra data back out.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;

internal abstract class BarcodeEncoder
{
    private string text;

    //base barcode units
    private double barWidth;
    /// <summary>
    /// Width of one narrow module in AddPattern and AddBinaryPattern; wide elements are this times
    /// wideRatio.
    /// </summary>
    private double moduleWidth;
    private double wideRatio;
    /// <summary>
    /// GroupedDigitBarcode and PatternBarcode read this flag to decide whether to append a check
    /// digit.
    /// </summary>
    private bool isReversed;
    /// <summary>
    /// Drawing position; the module, pattern and code-char methods advance it, while AddBar,
    /// AddBarTyped and AddBarFlagged leave it alone. Initialize does not reset it.
    /// </summary>
    private double cursorX;
    /// <summary>
    /// Full element height in AddBinaryPattern; SetNarrowWidth copies it into barWidth too.
    /// </summary>
    private double narrowWidth;
    /// <summary>
    /// Height of the short element AddBinaryPattern draws for '0'.
    /// </summary>
    private double spacingWidth;
    private bool showLabel;
    /// <summary>
    /// Bar height AddModule uses instead of barWidth once SetUseAltWidth(true) is called.
    /// </summary>
    private double altBarWidth;
    private bool useAltWidth;
    /// <summary>
    /// Unit height for AddCodeChar; its elements are one, two or three of these tall.
    /// </summary>
    private double barHeight;
    /// <summary>
    /// Used as the element width in AddCodeChar, not as a height.
    /// </summary>
    private double shortBarHeight;
    private double interCharGap;
    /// <summary>
    /// Stays 0 unless set, since the constructor skips it; each bar grows by this amount and each
    /// space shrinks by it, so a bar-space pair keeps its total width.
    /// </summary>
    private double trailingGap;

    /// <summary>
    /// Null until Initialize, SetBars or GetOrCreateBars runs; the Add methods dereference it
    /// without a check.
    /// </summary>
    protected ElementLayout bars;

    /// <summary>
    /// PatternBarcode stores its check character here and later appends it to the result.
    /// </summary>
    private object tag;
    private bool showDigits = true;
    private bool showFull = true;
    private bool showCheck = true;
    /// <summary>
    /// Readable text set by subclasses; empty until one of them calls SetResult.
    /// </summary>
    private string result = string.Empty;

    /// <summary>
    /// Not read or written in this class; GetCache returns this same instance, so every caller
    /// shares and mutates it.
    /// </summary>
    private System.Collections.Hashtable cache = new Hashtable();


    /// <summary>
    /// trailingGap keeps its field default of 0, and showDigits, showFull and showCheck start true
    /// from their initializers.
    /// </summary>
    protected BarcodeEncoder()
    {
        barWidth = 0.2;
        narrowWidth = 0.2;
        spacingWidth = 0.1;
        moduleWidth = 0.010416666666666666; // 1/96 inch
        wideRatio = 2.0;

        text = string.Empty;
        isReversed = false;
        showLabel = true;
        altBarWidth = 0.25;
        useAltWidth = false;
        cursorX = 0.0;

        interCharGap = 0.03;
        barHeight = 0.08;
        shortBarHeight = 0.02;
    }


    #region Accessors
    public string GetResult()
    {
        return result;
    }

    public void SetResult(string value)
    {
        result = value;
    }

    public object GetTag()
    {
        return tag;
    }

    public void SetTag(object value)
    {
        tag = value;
    }

    //the value to be encoded
    public virtual string GetText()
    {
        return text;
    }

    /// <summary>
    /// No checking here; overriding setters such as GroupedDigitBarcode's reject bad input before
    /// they call this.
    /// </summary>
    public virtual void SetText(string value)
    {
        text = value;
    }

    public double GetBarWidth()
    {
        return barWidth;
    }

    public void SetBarWidth(double value)
    {
        barWidth = value;
    }

    public double GetModuleWidth()
    {
        return moduleWidth;
    }

    public void SetModuleWidth(double value)
    {
        moduleWidth = value;
    }

    public double GetWideRatio()
    {
        return wideRatio;
    }

    public void SetWideRatio(double value)
    {
        wideRatio = value;
    }

    public bool GetShowDigits()
    {
        return showDigits;
    }

    public void SetShowDigits(bool value)
    {
        showDigits = value;
    }

    public bool GetShowFull()
    {
        return showFull;
    }

    public void SetShowFull(bool value)
    {
        showFull = value;
    }

    public bool GetShowCheck()
    {
        return showCheck;
    }

    public void SetShowCheck(bool value)
    {
        showCheck = value;
    }

    public bool GetIsReversed()
    {
        return isReversed;
    }

    public void SetIsReversed(bool value)
    {
        isReversed = value;
    }

    public double GetNarrowWidth()
    {
        return narrowWidth;
    }

    public void SetNarrowWidth(double value)
    {
        // Also overwrites barWidth, so calling this after SetBarHeight discards the height-derived
        // bar width.
        narrowWidth = value;
        barWidth = value;
    }

    public double GetSpacingWidth()
    {
        return spacingWidth;
    }

    public void SetSpacingWidth(double value)
    {
        spacingWidth = value;
    }

    public bool GetShowLabel()
    {
        return showLabel;
    }

    public void SetShowLabel(bool value)
    {
        showLabel = value;
    }

    public double GetAltBarWidth()
    {
        return altBarWidth;
    }

    public void SetAltBarWidth(double value)
    {
        altBarWidth = value;
    }

    public double GetCursorX()
    {
        return cursorX;
    }

    public void SetCursorX(double value)
    {
        cursorX = value;
    }

    public double GetBarHeight()
    {
        return barHeight;
    }

    public void SetBarHeight(double value)
    {
        barHeight = value;
        // With the default 0.08 this gives 0.24, the same as the tallest AddCodeChar element
        // (barHeight * 3).
        barWidth = value * 3.0;
    }

    public double GetShortBarHeight()
    {
        return shortBarHeight;
    }

    public void SetShortBarHeight(double value)
    {
        shortBarHeight = value;
    }

    public double GetInterCharGap()
    {
        return interCharGap;
    }

    public void SetInterCharGap(double value)
    {
        interCharGap = value;
    }

    public double GetTrailingGap()
    {
        return trailingGap;
    }

    public void SetTrailingGap(double value)
    {
        trailingGap = value;
    }

    #endregion Accessors


    #region Internal

    internal void SetBars(ElementLayout value)
    {
        bars = value;
    }

    internal ElementLayout GetOrCreateBars()
    {
        if (bars == null)
            bars = new ElementLayout();

        return bars;
    }

    public System.Collections.Hashtable GetCache()
    {
        return cache;
    }

    /// <summary>
    /// Replaces the layout, so every element added before this call is dropped.
    /// </summary>
    internal virtual void Initialize()
    {
        bars = new ElementLayout();
    }


    //Internal...
    internal void AddModule(bool bar, double w)
    {
        // Bars start at y 0 and are w + trailingGap wide; spaces only move the cursor by w -
        // trailingGap. For example, with trailingGap 0.01 and w 0.05, a bar then a space advance
        // 0.06 + 0.04 = 0.10, the same as with no gap.
        if (bar)
        {
            BoundingBox box;
            if (useAltWidth)
                box = new BoundingBox(cursorX, 0, w + trailingGap, altBarWidth);
            else
                box = new BoundingBox(cursorX, 0, w + trailingGap, barWidth);
            bars.GetElements().Add(box);
            cursorX = cursorX + w + trailingGap;
        }
        else
            cursorX = cursorX + (w - trailingGap);
    }

    //Internal...
    internal void AddModuleStyled(bool bar, double w, double mh, double my)
    {
        // Same cursor rules as AddModule, but the caller gives height mh and vertical offset my
        // instead of barWidth.
        if (bar)
        {
            bars.GetElements().Add(new BoundingBox(cursorX, my, w + trailingGap, mh));
            cursorX = cursorX + w + trailingGap;
        }
        else
            cursorX = cursorX + (w - trailingGap);
    }

    //internal...
    internal void AddPattern(string pattern, string spaces)
    {
        // Walks both strings in step for spaces.Length characters, so a shorter pattern throws
        // IndexOutOfRangeException. pattern picks the width: 'n' is moduleWidth, 'w' is
        // moduleWidth*wideRatio, and digit d is d*moduleWidth. spaces picks the kind: 'b' is a bar
        // and any other char is a space. Other pattern chars add nothing and leave the cursor
        // still. With defaults, AddPattern("nw","bw") draws a 1/96 bar, then skips 2/96.
        char tb, ts;


        for (int i = 0; i < spaces.Length; i++)
        {
            tb = pattern[i];
            ts = spaces[i];
            if (tb == 'n')
                AddModule(ts == 'b', moduleWidth);
            else if (tb == 'w')
                AddModule(ts == 'b', moduleWidth * wideRatio);
            else if (UnitConversion.IsDigit(tb))
                AddModule(ts == 'b', moduleWidth * (tb - '0'));
        }
    }

    //Internal...
    internal void AddPatternStyled(string pattern, string spaces, double mh, double my)
    {
        // Same width and kind rules as AddPattern, with the caller's height and offset passed to
        // every element.
        char tb, ts;


        for (int i = 0; i < spaces.Length; i++)
        {
            tb = pattern[i];
            ts = spaces[i];
            if (tb == 'n')
                AddModuleStyled(ts == 'b', moduleWidth, mh, my);
            else if (tb == 'w')
                AddModuleStyled(ts == 'b', moduleWidth * wideRatio, mh, my);
            else if (UnitConversion.IsDigit(tb))
                AddModuleStyled(ts == 'b', moduleWidth * (tb - '0'), mh, my);
        }
    }

    //Internal...
    internal void AddBinaryPattern(string pattern)
    {
        // Every char fills one fixed slot. '0' draws an element of height spacingWidth starting at
        // narrowWidth - spacingWidth; any other char draws height narrowWidth from y 0, so both
        // end at the same edge. With defaults, '1' covers 0 to 0.2 and '0' covers 0.1 to 0.2.
        for (int i = 0; i < pattern.Length; i++)
        {
            if (pattern[i] == '0')
                bars.GetElements().Add(new BoundingBox(cursorX, narrowWidth - spacingWidth, moduleWidth + trailingGap, spacingWidth));
            else
                bars.GetElements().Add(new BoundingBox(cursorX, 0, moduleWidth + trailingGap, narrowWidth));
            // The step is moduleWidth*(1+wideRatio), 3/96 with defaults, whatever the char.
            cursorX = cursorX + moduleWidth + moduleWidth * wideRatio;
        }
    }

    /// <summary>
    /// Draws a square at an explicit position; cursorX does not move.
    /// </summary>
    internal void AddBar(double startX, double y, double size)
    {
        bars.GetElements().Add(new BoundingBox(startX, y, size, size));
    }

    internal void AddBarTyped(double startX, double y, double size, int thickness)
    {
        bars.GetElements().Add(new BoundingBox(startX, y, size, size, thickness));
    }

    internal void AddBarFlagged(double startX, double y, double mw, double mh, bool flag)
    {
        bars.GetElements().Add(new BoundingBox(startX, y, mw, mh, flag));
    }

    internal void SetUseAltWidth(bool val)
    {
        useAltWidth = val;
    }

    //internal...
    internal void AddCodeChar(char sym)
    {
        // Width is shortBarHeight + trailingGap. '0'/'F' covers y 0 to 3*barHeight, '1'/'A' covers
        // 0 to 2*barHeight, '2'/'D' covers barHeight to 3*barHeight, and '3'/'T' covers barHeight
        // to 2*barHeight. With barHeight 0.08 these are 0–0.24, 0–0.16, 0.08–0.24 and 0.08–0.16.
        // Other symbols draw nothing.
        switch (sym)
        {
            case '0':
            case 'F':
                bars.GetElements().Add(new BoundingBox(cursorX, 0, shortBarHeight + trailingGap, barHeight * 3));
                break;
            case '1':
            case 'A':
                bars.GetElements().Add(new BoundingBox(cursorX, 0, shortBarHeight + trailingGap, barHeight * 2));
                break;
            case '3':
            case 'T':
                bars.GetElements().Add(new BoundingBox(cursorX, barHeight, shortBarHeight + trailingGap, barHeight));
                break;
            case '2':
            case 'D':
                bars.GetElements().Add(new BoundingBox(cursorX, barHeight, shortBarHeight + trailingGap, barHeight * 2));
                break;
        }

        // Runs for every symbol, drawn or not: 0.02 + 0.03 = 0.05 with defaults, independent of
        // trailingGap.
        cursorX = cursorX + shortBarHeight + interCharGap;
    }

    /// <summary>
    /// Returns the first index whose entry String.CompareTo, which is culture-sensitive, finds
    /// equal to str, or -1; a null entry throws.
    /// </summary>
    public static int IndexOf3(string[] table, string str)
    {
        for (int y = 0; y < table.Length; y++)
        {
            if (table[y].CompareTo(str) == 0)
                return y;
        }

        return -1;
    }

    /// <summary>
    /// Returns the first position holding chValue, or -1.
    /// </summary>
    public static int IndexOf4(int[] table, int chValue)
    {
        for (int y = 0; y < table.Length; y++)
        {
            if (table[y] == chValue)
                return y;
        }
        return -1;
    }

    /// <summary>
    /// Only the first element of each row is compared: a row {"A","x"} is found for "A" but not for
    /// "x". Returns -1 when no row matches.
    /// </summary>
    public static int IndexOf2(string[][] table, string ch)
    {
        for (int y = 0; y < table.Length; y++)
        {
            if (ch.CompareTo(table[y][0]) == 0)
                return y;
        }

        return -1;
    }

    #endregion Internal



    #region Encoding
    //Encodings...
    public byte GetLatinByte(char ch)
    {
        // Returns only the first byte that code page 1252 produces for ch.
        System.Text.Encoding encWin1252 = System.Text.Encoding.GetEncoding(1252); //Win1252 extended ASCII

        //convert string to byte array
        byte[] stringWin1252Bytes = encWin1252.GetBytes(ch.ToString(System.Globalization.CultureInfo.InvariantCulture));

        return stringWin1252Bytes[0];
    }

    public string DecodeLatin1(byte[] bytes)
    {
        System.Text.Encoding encWin1252 = System.Text.Encoding.GetEncoding(1252); //Win1252 extended ASCII

        return encWin1252.GetString(bytes);
    }

    public byte[] EncodeLatin1(string str)
    {
        System.Text.Encoding encWin1252 = System.Text.Encoding.GetEncoding(1252); //Win1252 extended ASCII

        return encWin1252.GetBytes(str);
    }

    #endregion Encoding


    #region Checksums
    //CHECKSUM CALCULATIONS...
    public static int CalcGs1Checksum(string str)
    {
        // Weights digits from the right: the rightmost and every second one to its left count 3,
        // the rest 1, and the check brings the sum to a multiple of 10. For "123": odd = 3+1 = 4,
        // even = 2, sum = 14, check = 6. A non-digit makes int.Parse throw FormatException; null
        // or empty input throws BarcodeException.
        if ((str != null) && (str.Length > 0))
        {
            int i;
            int odd = 0;
            int even = 0;
            bool isOdd = true;
            int sum = 0;
            int checksum = 0;

            for (i = str.Length - 1; i >= 0; i--)
            {
                if (isOdd)
                    odd = odd + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                else
                    even = even + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);

                isOdd = !isOdd;
            }

            sum = odd * 3 + even;
            checksum = sum % 10;

            if (checksum != 0)
                checksum = 10 - checksum;

            return checksum;
        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }

    /// <summary>
    /// Weights from the left: index 0, 2, ... count 4 and index 1, 3, ... count 9, then the sum is
    /// completed to a multiple of 10. For "12": sum = 1*4 + 2*9 = 22, check = 8.
    /// </summary>
    public static int CalcWeighted9Checksum(string str)
    {
        if ((str != null) && (str.Length > 0))
        {
            int i;
            int odd = 0;
            int even = 0;
            bool isOdd = false;
            int sum = 0;
            int checksum = 0;

            for (i = 0; i < str.Length; i++)
            {
                if (isOdd)
                    odd = odd + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                else
                    even = even + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);

                isOdd = !isOdd;
            }

            sum = odd * 9 + even * 4;
            checksum = sum % 10;

            if (checksum != 0)
                checksum = 10 - checksum;

            return checksum;
        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }

    public static int CalcLuhnChecksum(string str)
    {
        if ((str != null) && (str.Length > 0))
        {
            int i;
            int odd = 0;
            int even = 0;
            bool isOdd = false;
            int sum = 0;
            int checksum = 0;

            // Doubling starts at the rightmost digit and then applies to every second digit to its
            // left. For "12": 1 + 2*2 = 5, check = 5.
            isOdd = (str.Length % 2 == 0);
            for (i = 0; i < str.Length; i++)
            {
                if (isOdd)
                    odd = odd + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                else
                {
                    even = int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 2;
                    // A doubled digit above 9 adds the sum of its two digits, so 7*2 = 14 adds 1+4
                    // = 5. Here even holds only the current doubled value, not a running total.
                    if (even > 9)
                    {
                        odd = odd + int.Parse(even.ToString().Substring(0, 1)) + int.Parse(even.ToString().Substring(1, 1));
                    }
                    else
                        odd = odd + even;
                }
                isOdd = !isOdd;
            }

            sum = odd;
            checksum = sum % 10;
            if (checksum != 0)
                checksum = 10 - checksum;

            return checksum;
        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }

    /// <summary>
    /// Same weights as CalcGs1Checksum but counted from the left with index 0 weighted 1, so the
    /// two agree only for even-length input. For "123": even = 1+3 = 4, odd = 2, sum = 10, check =
    /// 0, where CalcGs1Checksum gives 6.
    /// </summary>
    public static int CalcGs1ChecksumLeft(string str)
    {
        if ((str != null) && (str.Length > 0))
        {
            int i;
            int odd = 0;
            int even = 0;
            bool isOdd = false;
            int sum = 0;
            int checksum = 0;

            for (i = 0; i < str.Length; i++)
            {
                if (isOdd)
                    odd = odd + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                else
                    even = even + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);

                isOdd = !isOdd;
            }

            sum = odd * 3 + even;
            checksum = sum % 10;

            if (checksum != 0)
                checksum = 10 - checksum;

            return checksum;
        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }

    }

    /// <summary>
    /// Index 0, 2, ... weigh 1 and index 1, 3, ... weigh 11. The result is the digit sum of that
    /// total modulo 10, with no completion to 10. For "12": 1 + 2*11 = 23, digit sum 5, returns 5.
    /// </summary>
    public static int CalcWeighted11Checksum(string str)
    {
        if ((str != null) && (str.Length > 0))
        {
            int i;
            int even = 0;
            int odd = 0;
            bool isOdd = false;
            int sum = 0;
            int checksum = 0;

            for (i = 0; i < str.Length; i++)
            {
                if (isOdd)
                    odd = odd + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                else
                    even = even + int.Parse(str[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);

                isOdd = !isOdd;
            }

            sum = odd * 11 + even;

            string strSum = sum.ToString();
            checksum = 0;

            for (i = 0; i < strSum.Length; i++)
            {
                checksum = checksum + int.Parse(strSum.Substring(i, 1));
            }

            int pseudoChecksum = checksum % 10;

            return pseudoChecksum;
        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }

    /// <summary>
    /// Each char code, cut to its low byte by the cast, is weighted by position plus 2. The result
    /// is the remainder modulo 97, from 0 to 96. For "A": 65*2 = 130, and 130 % 97 = 33.
    /// </summary>
    public static int CalcMod97Checksum(string str)
    {
        if ((str != null) && (str.Length > 0))
        {
            int sum = 0;
            int i = 0;

            while (i < str.Length)
            {
                sum = sum + ((byte)(str[i])) * (i + 2);
                i++;
            }

            int checksum = sum % 97;

            return checksum;

        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }

    /// <summary>
    /// Parses the whole string as one int, so values past the Int32 range throw OverflowException.
    /// "100" returns 2, and "-9" returns -2 because C# keeps the sign of the dividend.
    /// </summary>
    public static int CalcMod7Checksum(string str)
    {
        if ((str == null) || (str.Length == 0))
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);

        return int.Parse(str) % 7;
    }

    /// <summary>
    /// Only exactly 8 chars are accepted; each has '0' subtracted and is weighted by the matching
    /// digit of "86423597". Remainder 1 throws, remainder 0 returns 0, and any other remainder r
    /// returns 11 - r. For "00000001": 1*7 = 7, returns 4.
    /// </summary>
    public static int CalcMod11Checksum(string str)
    {
        if ((str != null) && (str.Length == 8))
        {
            string pesos = "86423597";
            int sum = 0;
            int i = 0;

            while (i < str.Length)
            {

                sum = sum + (((byte)(str[i])) - 48) * (((byte)(pesos[i])) - 48);
                i++;
            }

            int restol = sum % 11;

            if (restol == 1)
                throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
            else if (restol == 0)
                restol = 0;
            else
                restol = 11 - restol;

            return restol;

        }
        else
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);

    }
    #endregion Checksums


    #region StaticUtils
    /// <summary>
    /// Regex.IsMatch throws ArgumentNullException when either argument is null.
    /// </summary>
    public static bool IsMatchPattern(string str, string allowedPattern)
    {
        return Regex.IsMatch(str, allowedPattern);
    }

    #endregion StaticUtils

    /// <summary>
    /// By default input counts as invalid; an encoder must override this to accept anything.
    /// </summary>
    public virtual bool HasValidInput()
    {
        return false;
    }


}
