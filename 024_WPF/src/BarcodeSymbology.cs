/*
 * Serves as the abstract base for barcode symbologies. It holds the geometry settings (module
 * width, wide ratio, bar heights, gaps and fragment sizes) and a BarcodeLayout of Rect2 items that
 * subclasses fill. The Add methods append rectangles to that shared layout and move a horizontal
 * cursor, _XPosition, so a symbol is built left to right by calling them in order once the layout
 * exists. The static helpers compute check digits, search arrays and match regular expressions.
 * Each checksum helper throws BarcodeException 13000 on null or empty input.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal abstract class BarcodeSymbology
{
    private string _Text;
    private double _BarHeight;
    private double _ModuleWidth;
    private double _WideRatio;
    private bool _Inverted;
    private double _XPosition;
    private double _TallBarHeight;
    private double _ShortBarHeight;
    private bool _ShowBorder;
    private double _AltBarHeight;
    private bool _UseAltHeight;
    private double _SymbolHeight;
    private double _FragmentWidth;
    private double _FragmentGap;
    private double _BarGap;
    /// <summary>
    /// Layout that every Add method appends to. Those methods use it without a null check, so
    /// SetElements, EnsureElements or ResetElements must run before any of them.
    /// </summary>
    protected BarcodeLayout elements;
    private object _Tag;
    /// <summary>
    /// Text, guards and right alignment default to true, border defaults to true in the
    /// constructor, and inversion defaults to false.
    /// </summary>
    private bool _ShowText = true;
    private bool _ShowGuards = true;
    private bool _RightAligned = true;
    private string _Caption = string.Empty;
    private Hashtable _Properties = new Hashtable();

    /// <summary>
    /// Defaults are assigned directly, so _BarHeight starts equal to _TallBarHeight (0.2) rather
    /// than three times _SymbolHeight (0.24). The link to symbol height only applies once
    /// SetSymbolHeight is called.
    /// </summary>
    protected BarcodeSymbology()
    {
        _BarHeight = 0.2;
        _TallBarHeight = 0.2;
        _ShortBarHeight = 0.1;
        _ModuleWidth = 0.010416666666666666;
        _WideRatio = 2;
        _Text = string.Empty;
        _Inverted = false;
        _ShowBorder = true;
        _AltBarHeight = 0.25;
        _UseAltHeight = false;
        _XPosition = 0;
        _FragmentGap = 0.03;
        _SymbolHeight = 0.08;
        _FragmentWidth = 0.02;
    }

    public string GetCaption()
    {
        return _Caption;
    }

    public void SetCaption(string value)
    {
        _Caption = value;
    }

    public object GetTag()
    {
        return _Tag;
    }

    public void SetTag(object value)
    {
        _Tag = value;
    }

    /// <summary>
    /// Gets the value to encode
    /// </summary>
    public virtual string GetText()
    {
        return _Text;
    }

    /// <summary>
    /// Sets the value to encode
    /// </summary>
    public virtual void SetText(string value)
    {
        _Text = value;
    }

    /// <summary>
    /// Gets the height of the bars.
    /// </summary>
    public double GetBarHeight()
    {
        return _BarHeight;
    }

    /// <summary>
    /// Sets the height of the bars.
    /// </summary>
    public void SetBarHeight(double value)
    {
        _BarHeight = value;
    }

    /// <summary>
    /// Gets the narrow bar width of this barcode.
    /// </summary>
    public double GetModuleWidth()
    {
        return _ModuleWidth;
    }

    /// <summary>
    /// Sets the narrow bar width of this barcode.
    /// </summary>
    public void SetModuleWidth(double value)
    {
        _ModuleWidth = value;
    }

    /// <summary>
    /// Gets the ratio of wide bar to narrow bar.
    /// </summary>
    public double GetWideRatio()
    {
        return _WideRatio;
    }

    /// <summary>
    /// Sets the ratio of wide bar to narrow bar.
    /// </summary>
    public void SetWideRatio(double value)
    {
        _WideRatio = value;
    }

    /// <summary>
    /// Gets a value indicating whether the text is shown.
    /// </summary>
    public bool GetShowText()
    {
        return _ShowText;
    }

    /// <summary>
    /// Sets a value indicating whether the text is shown.
    /// </summary>
    public void SetShowText(bool value)
    {
        _ShowText = value;
    }

    public bool GetShowGuards()
    {
        return _ShowGuards;
    }

    public void SetShowGuards(bool value)
    {
        _ShowGuards = value;
    }

    public bool GetRightAligned()
    {
        return _RightAligned;
    }

    public void SetRightAligned(bool value)
    {
        _RightAligned = value;
    }

    public bool GetInverted()
    {
        return _Inverted;
    }

    public void SetInverted(bool value)
    {
        _Inverted = value;
    }

    public double GetTallBarHeight()
    {
        return _TallBarHeight;
    }

    /// <summary>
    /// Sets the height of the tall bars; the bar height follows it.
    /// </summary>
    public void SetTallBarHeight(double value)
    {
        _TallBarHeight = value;
        _BarHeight = value;
    }

    public double GetShortBarHeight()
    {
        return _ShortBarHeight;
    }

    public void SetShortBarHeight(double value)
    {
        _ShortBarHeight = value;
    }

    public bool GetShowBorder()
    {
        return _ShowBorder;
    }

    public void SetShowBorder(bool value)
    {
        _ShowBorder = value;
    }

    public double GetAltBarHeight()
    {
        return _AltBarHeight;
    }

    public void SetAltBarHeight(double value)
    {
        _AltBarHeight = value;
    }

    /// <summary>
    /// Gets the current horizontal drawing position.
    /// </summary>
    public double GetXPosition()
    {
        return _XPosition;
    }

    public void SetXPosition(double value)
    {
        _XPosition = value;
    }

    public double GetSymbolHeight()
    {
        return _SymbolHeight;
    }

    /// <summary>
    /// Sets the symbol height; the bar height becomes three times this value.
    /// </summary>
    public void SetSymbolHeight(double value)
    {
        _SymbolHeight = value;
        _BarHeight = value * 3.0;
    }

    public double GetFragmentWidth()
    {
        return _FragmentWidth;
    }

    public void SetFragmentWidth(double value)
    {
        _FragmentWidth = value;
    }

    public double GetFragmentGap()
    {
        return _FragmentGap;
    }

    public void SetFragmentGap(double value)
    {
        _FragmentGap = value;
    }

    public double GetBarGap()
    {
        return _BarGap;
    }

    public void SetBarGap(double value)
    {
        _BarGap = value;
    }

    internal void SetElements(BarcodeLayout value)
    {
        elements = value;
    }

    /// <summary>
    /// Creates the layout lazily and keeps an existing one, unlike ResetElements, which always
    /// replaces it.
    /// </summary>
    internal BarcodeLayout EnsureElements()
    {
        if (elements == null)
            elements = new BarcodeLayout();

        return elements;
    }

    /// <summary>
    /// The returned table is the instance's own field, so any entries a caller adds or removes
    /// change this symbology.
    /// </summary>
    public Hashtable GetProperties()
    {
        return _Properties;
    }

    /// <summary>
    /// Discards all rectangles added so far but leaves _XPosition untouched, so a caller restarting
    /// a symbol also resets the cursor with SetXPosition.
    /// </summary>
    internal virtual void ResetElements()
    {
        elements = new BarcodeLayout();
    }

    /// <summary>
    /// A bar is stretched by _BarGap and the cursor moves by width plus gap, while a space moves
    /// the cursor by width minus gap. For example, with width 0.01 and gap 0.002 the bar is 0.012
    /// wide and the space advances 0.008, so the pair still covers 0.02. When _UseAltHeight is set,
    /// bars use _AltBarHeight instead of _BarHeight, and all bars start at top 0.
    /// </summary>
    internal void AddBar(bool isBar, double width)
    {
        if (isBar)
        {
            Rect2 newBar;
            if (_UseAltHeight)
            {
                newBar = new Rect2(_XPosition, 0, width + _BarGap, _AltBarHeight);
            }
            else
            {
                newBar = new Rect2(_XPosition, 0, width + _BarGap, _BarHeight);
            }
            elements.GetItems().Add(newBar);
            _XPosition += width + _BarGap;
            return;
        }

        _XPosition += width - _BarGap;
    }

    /// <summary>
    /// Same gap handling as the two-argument overload, but the caller supplies the bar height and
    /// top offset, and _UseAltHeight is ignored.
    /// </summary>
    internal void AddBar(bool isBar, double width, double height, double top)
    {
        if (isBar)
        {
            elements.GetItems().Add(new Rect2(_XPosition, top, width + _BarGap, height));
            _XPosition += width + _BarGap;
            return;
        }

        _XPosition += width - _BarGap;
    }

    /// <summary>
    /// Walks binary one character at a time. A 'b' there means a bar, and anything else means a
    /// space. The matching character in code sets the width: 'n' gives one module, 'w' gives module
    /// times _WideRatio, and a digit gives that many modules. For example, code "n3" with binary
    /// "bs" and a module of 0.01 draws a 0.01 bar and then skips 0.03. code must be at least as
    /// long as binary, and code characters outside these cases add nothing and do not move the
    /// cursor.
    /// </summary>
    internal void AddPattern(string code, string binary)
    {
        for (int i = 0; i < binary.Length; i++)
        {
            if (code[i] == 'n')
            {
                AddBar(binary[i] == 'b', _ModuleWidth);
            }
            else if (code[i] == 'w')
            {
                AddBar(binary[i] == 'b', _ModuleWidth * _WideRatio);
            }
            else if (Utilities.IsDigit(code[i]))
            {
                // Subtracting 48, the value of '0', turns a digit character into its number.
                AddBar(binary[i] == 'b', _ModuleWidth * (code[i] - 48));
            }
        }
    }

    /// <summary>
    /// Same width rules as the other AddPattern overload, with every bar placed at the given height
    /// and top.
    /// </summary>
    internal void AddPattern(string code, string binary, double height, double top)
    {
        for (int i = 0; i < binary.Length; i++)
        {
            if (code[i] == 'n')
            {
                AddBar(binary[i] == 'b', _ModuleWidth, height, top);
            }
            else if (code[i] == 'w')
            {
                AddBar(binary[i] == 'b', _ModuleWidth * _WideRatio, height, top);
            }
            else if (Utilities.IsDigit(code[i]))
            {
                AddBar(binary[i] == 'b', _ModuleWidth * (code[i] - 48), height, top);
            }
        }
    }

    /// <summary>
    /// A '0' draws a short bar whose top is _TallBarHeight minus _ShortBarHeight, so its bottom
    /// lines up with the tall bars. Any other character draws a full tall bar from top 0.
    /// </summary>
    internal void AddShortLongPattern(string code)
    {
        for (int i = 0; i < code.Length; i++)
        {
            if (code[i] == '0')
            {
                elements.GetItems()
                    .Add(new Rect2(_XPosition, _TallBarHeight - _ShortBarHeight, _ModuleWidth + _BarGap, _ShortBarHeight));
            }
            else
            {
                elements.GetItems().Add(new Rect2(_XPosition, 0, _ModuleWidth + _BarGap, _TallBarHeight));
            }
            // Each step advances one module plus one wide element whether a bar is short or tall.
            // With the defaults that is 0.0104 + 0.0208, about 0.03125.
            _XPosition += _ModuleWidth + _ModuleWidth * _WideRatio;
        }
    }

    internal void AddRect(double x, double y, double size)
    {
        elements.GetItems().Add(new Rect2(x, y, size, size));
    }

    internal void AddBarWithStyle(double x, double y, double size, int style)
    {
        elements.GetItems().Add(new Rect2(x, y, size, size, style));
    }

    internal void AddStyledBar(double x, double y, double width, double height, bool style)
    {
        elements.GetItems().Add(new Rect2(x, y, width, height, style));
    }

    /// <summary>
    /// Converts the given character to a byte using Code Page 1252 (Latin-1)
    /// </summary>
    public byte EncodeChar(char c)
    {
        // Only the first byte of the encoded result is returned, so the character is treated as
        // encoding to a single byte.
        return Encoding.GetEncoding(1252).GetBytes(c.ToString(CultureInfo.InvariantCulture))[0];
    }

    /// <summary>
    /// Converts the given byte array to a string using Code Page 1252 (Latin-1)
    /// </summary>
    public string DecodeBytes(byte[] b)
    {
        return Encoding.GetEncoding(1252).GetString(b);
    }

    /// <summary>
    /// Converts the given string to a byte array using Code Page 1252 (Latin-1)
    /// </summary>
    public byte[] EncodeString(string s)
    {
        return Encoding.GetEncoding(1252).GetBytes(s);
    }

    /// <summary>
    /// Returns the first index whose string compares equal, or -1. string.CompareTo uses a
    /// culture-sensitive comparison, not an ordinal one.
    /// </summary>
    public static int IndexOf3(string[] items, string itemToLookFor)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].CompareTo(itemToLookFor) == 0)
                return i;
        }

        return -1;
    }

    public static int IndexOf4(int[] items, int itemToLookFor)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == itemToLookFor)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Matches only against the first element of each inner array, so every inner array must be
    /// non-empty. Returns the first matching row or -1.
    /// </summary>
    public static int IndexOf2(string[][] items, string itemToLookFor)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (itemToLookFor.CompareTo(items[i][0]) == 0)
                return i;
        }

        return -1;
    }

    internal void SetUseAltHeight(bool value)
    {
        _UseAltHeight = value;
    }

    /// <summary>
    /// Draws one fragment of fixed width whose vertical extent depends on the character, in units
    /// of _SymbolHeight. '0' or 'F' spans all three units from the top, '1' or 'A' the top two, '3'
    /// or 'T' only the middle one, and '2' or 'D' the lower two starting one unit down. Any other
    /// character draws nothing, but the cursor still advances by fragment width plus fragment gap.
    /// </summary>
    internal void AddCodeChar(char code)
    {
        switch (code)
        {
            case '0':
            case 'F':
                elements.GetItems()
                    .Add(new Rect2(_XPosition, 0, _FragmentWidth + _BarGap, _SymbolHeight * 3));
                break;
            case '1':
            case 'A':
                elements.GetItems()
                    .Add(new Rect2(_XPosition, 0, _FragmentWidth + _BarGap, _SymbolHeight * 2));
                break;
            case '3':
            case 'T':
                elements.GetItems()
                    .Add(new Rect2(_XPosition, _SymbolHeight, _FragmentWidth + _BarGap, _SymbolHeight));
                break;
            case '2':
            case 'D':
                elements.GetItems()
                    .Add(new Rect2(_XPosition, _SymbolHeight, _FragmentWidth + _BarGap, _SymbolHeight * 2));
                break;
        }

        _XPosition += _FragmentWidth + _FragmentGap;
    }

    /// <summary>
    /// Weights the digits 3, 1, 3 and so on starting from the rightmost one, then returns the
    /// amount that brings the total to a multiple of 10. For example, "123" gives 3·3 + 2 + 1·3 =
    /// 14, and the result is 10 − 4 = 6. Every character must parse as a digit, or int.Parse
    /// throws.
    /// </summary>
    public static int ComputeEanChecksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            int i;
            int z;
            int other = 0;
            int sum = 0;
            bool weight3 = true;

            for (i = value.Length - 1; i >= 0; i--)
            {
                if (weight3)
                    sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    other += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

                weight3 = !weight3;
            }

            z = ((sum * 3) + other) % 10;
            if (z != 0)
                z = 10 - z;

            return z;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// Counting from the left, digits at even indexes are weighted 4 and digits at odd indexes 9.
    /// For example, "12" gives 1·4 + 2·9 = 22, so the result is 10 − 2 = 8.
    /// </summary>
    public static int ComputeWeighted94Checksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            int i;
            int z;
            int other = 0;
            int sum = 0;
            bool weight2 = false;

            for (i = 0; i < value.Length; i++)
            {
                if (weight2)
                    sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    other += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

                weight2 = !weight2;
            }

            z = ((sum * 9) + (other * 4)) % 10;
            if (z != 0)
                z = 10 - z;

            return z;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// The digit at index 0 and every second digit after it is doubled, and a doubled value above 9
    /// contributes the sum of its two digits. The other digits are added as they are. For example,
    /// "79" turns 7 into 14, which counts as 1 + 4 = 5, adds 9 to give 14, and returns 10 − 4 = 6.
    /// </summary>
    public static int ComputeLuhnChecksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            int z = 0;
            int i, result;
            int sum = 0;
            bool weight2 = false;
            int tc = 0;

            for (i = 0; i < value.Length; i++)
            {
                if (weight2)
                    sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                {
                    tc = int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * 2;
                    if (tc > 9)
                        z += int.Parse(tc.ToString().Substring(0, 1)) + int.Parse(tc.ToString().Substring(1, 1));
                    else
                        z += tc;
                }

                weight2 = !weight2;
            }

            result = (sum + z) % 10;

            if (result != 0)
                result = 10 - result;

            return result;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// Like ComputeEanChecksum but counted from the left, with weight 1 at index 0 and weight 3 at
    /// odd indexes. For example, "123" gives 1 + 2·3 + 3 = 10, so the result is 0.
    /// </summary>
    public static int ComputeModulo10Checksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            int i;
            int z;
            int other = 0;
            int sum = 0;
            bool weight3 = false;

            for (i = 0; i < value.Length; i++)
            {
                if (weight3)
                    sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    other += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

                weight3 = !weight3;
            }

            z = ((sum * 3) + other) % 10;
            if (z != 0)
                z = 10 - z;

            return z;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// Digits at odd indexes are summed and multiplied by 11, and digits at even indexes are added
    /// on top. The decimal digits of that total are then summed and the result taken mod 10. For
    /// example, "1234" gives 6·11 + 4 = 70, then 7 + 0 = 7, so the result is 7.
    /// </summary>
    public static int ComputeMod10SumChecksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            int i;
            int oddNo = 0;
            int evenNo = 0;
            bool evenOdd = false;
            string evenNoStr;

            i = 0;
            for (int k = 0; k < value.Length; k++)
            {
                if (evenOdd)
                    evenNo = evenNo + int.Parse(value[k].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                else
                    oddNo = oddNo + int.Parse(value[k].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

                evenOdd = !evenOdd;
            }

            i = (evenNo * 11) + oddNo;
            evenNoStr = i.ToString();
            i = 0;

            for (int k = 0; k < evenNoStr.Length; k++)
            {
                i = i + int.Parse(evenNoStr.Substring(k, 1));
            }

            return i % 10;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// Each character's code, cast to byte so values above 255 wrap, is multiplied by its index
    /// plus 2, and the total is taken mod 97. For example, "AB" gives 65·2 + 66·3 = 328, and 328
    /// mod 97 = 37.
    /// </summary>
    public static int ComputeMod97Checksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            int result = 0;
            int i = 0;

            while (i < value.Length)
            {
                result = result + ((byte)value[i] * (i + 2));
                i++;
            }

            return result % 97;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// The whole value is parsed as a long, so it must be decimal digits that fit in Int64,
    /// otherwise long.Parse throws.
    /// </summary>
    public static int ComputeMod7Checksum(string value)
    {
        if (value != null && value.Length > 0)
        {
            // For example, "100" gives 100 mod 7 = 2.
            return (int)(long.Parse(value) % 7);
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// Accepts only values of exactly 8 characters, and each character is taken as a digit. Each
    /// digit is multiplied by the digit at the same position of the cached string tabWeights. A
    /// remainder of 1 is rejected with the same exception as bad input. Otherwise a remainder of 0
    /// gives 0 and any other remainder r gives 11 − r, so a total of 25 has remainder 3 and gives
    /// 8.
    /// </summary>
    public static int ComputeMod11Checksum(string value)
    {
        if (value != null && value.Length == 8)
        {
            string tabWeights = StringTable.GetCachedString(-809521359);
            int tot = 0;
            int cd;

            for (int i = 0; i < value.Length; i++)
            {
                tot += ((byte)value[i] - '0') * ((byte)tabWeights[i] - '0');
            }

            cd = tot % 11;
            if (cd == 1)
                throw new Neodynamic.WPF.BarcodeException(13000);

            if (cd == 0)
                cd = 0;
            else
                cd = 11 - cd;

            return cd;
        }

        throw new Neodynamic.WPF.BarcodeException(13000);
    }

    /// <summary>
    /// Regex.IsMatch succeeds on a match anywhere in value, so a pattern must be anchored with ^
    /// and $ to require the whole value to match.
    /// </summary>
    public static bool MatchesPattern(string value, string pattern)
    {
        return Regex.IsMatch(value, pattern);
    }

    /// <summary>
    /// Subclasses can override this to report true, and the base class always reports false.
    /// </summary>
    public virtual bool IsExtended()
    {
        return false;
    }
}
