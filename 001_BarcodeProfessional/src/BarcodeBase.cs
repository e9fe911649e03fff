/*
 * Holds the size, layout and display settings that barcode symbologies share, and turns bar/space
 * patterns into BarRectangle2 shapes on a BarLayer. The Add* methods place each shape at the
 * current horizontal cursor, append it to Shapes and move the cursor right. A symbol is therefore
 * built by setting the cursor and calling them in left-to-right order, and Shapes must exist
 * before the first call. Static helpers compute several check digits over digit strings, each
 * throwing BarcodeException on null or empty input, and wrap code page 1252 conversion and linear
 * lookups.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

internal abstract class BarcodeBase
{
    #region Fields

    /// <summary>
    /// Returned and replaced through the virtual GetContent/SetContent pair, so derived classes can
    /// change how content is stored.
    /// </summary>
    private string _encodedValue;

    private double _barHeight;
    private double _narrowBarWidth;
    private double _wideToNarrowRatio;
    private bool _inverted;
    /// <summary>
    /// Horizontal drawing cursor, moved right by the Add* methods that draw at it; only the
    /// constructor and SetCursorX set it directly, so ResetShapes leaves it where it was.
    /// </summary>
    private double _sXPos;
    private double _symbolHeight;
    private double _thinBarWidth;
    private bool _showValue;
    private double _halfBarHeight;
    /// <summary>
    /// When true, the two-argument AddBar draws at _halfBarHeight instead of _barHeight.
    /// </summary>
    private bool _altHeight;
    private double _largeBarHeight;
    private double _spacerWidth;
    private double _charSpacing;
    /// <summary>
    /// Not assigned in the constructor, so it starts at 0; AddBar widens each bar by this amount
    /// and narrows each space by the same amount.
    /// </summary>
    private double _quietZone;
    /// <summary>
    /// Every Add* method uses this field directly, so it must first be created through GetShapes,
    /// SetShapes or ResetShapes; otherwise the first call throws NullReferenceException.
    /// </summary>
    protected BarLayer Shapes;
    private object _data;
    private bool _showText = true;
    private bool _showChecksum = true;
    private bool _showGuards = true;
    private string _label = string.Empty;
    /// <summary>
    /// GetProperties hands out this same table, so entries added by callers persist on the barcode.
    /// </summary>
    private System.Collections.Hashtable properties = new System.Collections.Hashtable();
    #endregion


    #region Construction

    protected BarcodeBase()
    {
        _barHeight = 0.2;
        _symbolHeight = 0.2;
        _thinBarWidth = 0.1;
        _narrowBarWidth = 0.010416666666666666;
        _wideToNarrowRatio = 2.0;

        _encodedValue = string.Empty;
        _inverted = false;
        _showValue = true;
        _halfBarHeight = 0.25;
        _altHeight = false;

        _sXPos = 0.0;
        _charSpacing = 0.03;
        _largeBarHeight = 0.08;
        _spacerWidth = 0.02;
    }
    #endregion

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string value)
    {
        _label = value;
    }

    public object GetTag()
    {
        return _data;
    }

    public void SetTag(object value)
    {
        _data = value;
    }

    public virtual string GetContent()
    {
        return _encodedValue;
    }

    public virtual void SetContent(string value)
    {
        _encodedValue = value;
    }

    public double GetBarHeight()
    {
        return _barHeight;
    }

    public void SetBarHeight(double value)
    {
        _barHeight = value;
    }

    public double GetModuleWidth()
    {
        return _narrowBarWidth;
    }

    public void SetModuleWidth(double value)
    {
        _narrowBarWidth = value;
    }

    public double GetWideRatio()
    {
        return _wideToNarrowRatio;
    }

    public void SetWideRatio(double value)
    {
        _wideToNarrowRatio = value;
    }

    public bool GetShowText()
    {
        return _showText;
    }

    public void SetShowText(bool value)
    {
        _showText = value;
    }

    public bool GetShowChecksum()
    {
        return _showChecksum;
    }

    public void SetShowChecksum(bool value)
    {
        _showChecksum = value;
    }

    public bool GetShowGuards()
    {
        return _showGuards;
    }

    public void SetShowGuards(bool value)
    {
        _showGuards = value;
    }

    public bool GetInverted()
    {
        return _inverted;
    }

    public void SetInverted(bool value)
    {
        _inverted = value;
    }

    public double GetSymbolHeight()
    {
        return _symbolHeight;
    }

    public void SetSymbolHeight(double value)
    {
        _symbolHeight = value;
        // Keeps the bar height equal to the symbol height; SetLargeBarHeight also writes
        // _barHeight, so whichever of the two runs last decides what AddBar draws.
        _barHeight = value;
    }

    public double GetThinBarWidth()
    {
        return _thinBarWidth;
    }

    public void SetThinBarWidth(double value)
    {
        _thinBarWidth = value;
    }

    public bool GetShowValue()
    {
        return _showValue;
    }

    public void SetShowValue(bool value)
    {
        _showValue = value;
    }

    public double GetHalfBarHeight()
    {
        return _halfBarHeight;
    }

    public void SetHalfBarHeight(double value)
    {
        _halfBarHeight = value;
    }

    public double GetCursorX()
    {
        return _sXPos;
    }

    public void SetCursorX(double value)
    {
        _sXPos = value;
    }

    public double GetLargeBarHeight()
    {
        return _largeBarHeight;
    }

    public void SetLargeBarHeight(double value)
    {
        _largeBarHeight = value;
        // Three large-bar units, the height of the tallest bar AddCodabarChar draws; with 0.08
        // this gives 0.24.
        _barHeight = value * 3;
    }

    public double GetSpacerWidth()
    {
        return _spacerWidth;
    }

    public void SetSpacerWidth(double value)
    {
        _spacerWidth = value;
    }

    public double GetCharSpacing()
    {
        return _charSpacing;
    }

    public void SetCharSpacing(double value)
    {
        _charSpacing = value;
    }

    public double GetQuietZone()
    {
        return _quietZone;
    }

    public void SetQuietZone(double value)
    {
        _quietZone = value;
    }

    internal void SetShapes(BarLayer value)
    {
        Shapes = value;
    }

    internal BarLayer GetShapes()
    {
        // Created lazily on first access, so later Add* calls can use the field directly.
        if (Shapes == null)
            Shapes = new BarLayer();
        return Shapes;
    }

    public System.Collections.Hashtable GetProperties()
    {
        return properties;
    }

    internal virtual void ResetShapes()
    {
        // Discards every shape drawn so far but does not move the cursor.
        Shapes = new BarLayer();
    }


    #region renderer stuff

    /// <summary>
    /// Draws one element of width lwBar at the cursor, or only skips past it when bSetBar is false.
    /// With _quietZone q, a bar is q wider and a space q narrower, so a bar followed by a space
    /// advances exactly 2*lwBar; with the default q of 0 each takes lwBar. Bars start at y 0 with
    /// _halfBarHeight (0.25 by default) or _barHeight, depending on _altHeight.
    /// </summary>
    internal void AddBar(bool bSetBar, double lwBar)
    {
        if (bSetBar)	// if is bar in that position then draw bar
        {
            BarRectangle2 crBar;
            if (_altHeight)
            {
                crBar = new BarRectangle2(_sXPos, 0.0, lwBar + _quietZone, _halfBarHeight);
            }
            else
            {
                crBar = new BarRectangle2(_sXPos, 0.0, lwBar + _quietZone, _barHeight);
            }
            Shapes.GetBars().Add(crBar);
            _sXPos += lwBar + _quietZone;
            return;
        }

        _sXPos += lwBar - _quietZone;
    }

    /// <summary>
    /// Same advance rules as the other overload, but the caller sets the bar height and its top
    /// offset.
    /// </summary>
    internal void AddBar(bool bSetBar, double lwBar, double Height, double offset)
    {
        if (bSetBar)	// if is bar in that position then draw bar
        {
            BarRectangle2 crBar = new BarRectangle2(_sXPos, offset, lwBar + _quietZone, Height);
            Shapes.GetBars().Add(crBar);
            _sXPos += lwBar + _quietZone;
            return;
        }

        _sXPos += lwBar - _quietZone;
    }

    /// <summary>
    /// Walks the two strings in step: source[i] == 'b' makes element i a bar, anything else a
    /// space, and psPattern[i] sets its width: 'n' one module, 'w' the module times the ratio, a
    /// digit d that many modules. Only source's length is checked, so psPattern must be at least as
    /// long. With ratio 2, pattern "nw1" over "bsb" gives a narrow bar, a double-width space and a
    /// narrow bar. Other pattern characters add nothing and leave the cursor in place.
    /// </summary>
    internal void AddPattern(string psPattern, string source)
    {
        int iPos;
        for (iPos = 0; iPos < source.Length; iPos++)	// for each char in the pattern
        {
            switch (psPattern[iPos])
            {
                case 'n':
                    AddBar((source[iPos] == 'b'), _narrowBarWidth);
                    break;

                case 'w':
                    AddBar((source[iPos] == 'b'), _narrowBarWidth * _wideToNarrowRatio);
                    break;

                default:
                    // Subtracting 48, the code of '0', turns the digit character into its value,
                    // so '3' gives three module widths.
                    if (BarcodeHelpers.IsDigit(psPattern[iPos]))
                        AddBar((source[iPos] == 'b'), _narrowBarWidth * (psPattern[iPos] - 48));
                    // pretty cheap & cheesy digit -> number conversion
                    break;
            }
        }
    }

    /// <summary>
    /// Same mapping as the other overload, but every bar gets the given height and vertical offset.
    /// </summary>
    internal void AddPattern(string psPattern, string source, double height, double offset)
    {
        int iPos;
        for (iPos = 0; iPos < source.Length; iPos++)	// for each char in the pattern
        {
            switch (psPattern[iPos])
            {
                case 'n':
                    AddBar((source[iPos] == 'b'), _narrowBarWidth, height, offset);
                    break;

                case 'w':
                    AddBar((source[iPos] == 'b'), _narrowBarWidth * _wideToNarrowRatio, height, offset);
                    break;

                default:
                    if (BarcodeHelpers.IsDigit(psPattern[iPos]))
                        AddBar((source[iPos] == 'b'), _narrowBarWidth * (psPattern[iPos] - 48), height, offset);
                    // pretty cheap & cheesy digit -> number conversion
                    break;
            }
        }
    }

    /// <summary>
    /// Draws one equal-width bar per pattern character. '0' gives a short bar of height
    /// _thinBarWidth pinned to the bottom of the symbol, and any other character gives a full bar
    /// of _symbolHeight. With the defaults 0.2 and 0.1, a short bar spans y 0.1 to 0.2.
    /// </summary>
    internal void AddPostnetBars(string psPattern)
    {
        for (int i = 0; i < psPattern.Length; i++) // for each char in the pattern
        {
            if (psPattern[i] == '0')
                Shapes.GetBars().Add(new BarRectangle2(_sXPos, (_symbolHeight - _thinBarWidth), _narrowBarWidth + _quietZone, _thinBarWidth));
            else
                Shapes.GetBars().Add(new BarRectangle2(_sXPos, 0.0, _narrowBarWidth + _quietZone, _symbolHeight));

            // Fixed pitch of one module plus ratio modules of gap, independent of _quietZone; with
            // ratio 2, each bar starts three module widths after the previous one.
            _sXPos += _narrowBarWidth + (_narrowBarWidth * _wideToNarrowRatio);
        }
    }

    /// <summary>
    /// Square of side width, placed at absolute coordinates; like the other AddRectangle methods it
    /// neither reads nor moves the cursor.
    /// </summary>
    internal void AddRectangle(double x, double y, double width)
    {
        Shapes.GetBars().Add(new BarRectangle2(x, y, width, width));
    }

    /// <summary>
    /// Builds a width-by-width square and passes the int height to BarRectangle2 as a fifth
    /// argument.
    /// </summary>
    internal void AddRectangleStyled(double x, double y, double width, int height)
    {
        Shapes.GetBars().Add(new BarRectangle2(x, y, width, width, height));
    }

    /// <summary>
    /// Passes the isCircle flag through to BarRectangle2 together with an independent width and
    /// height.
    /// </summary>
    internal void AddRectangleFilled(double x, double y, double width, double height, bool isCircle)
    {
        Shapes.GetBars().Add(new BarRectangle2(x, y, width, height, isCircle));
    }

    internal void SetAltHeight(bool value)
    {
        _altHeight = value;
    }

    /// <summary>
    /// Draws one bar on a grid of three stacked units of _largeBarHeight. '0'/'F' fill all three
    /// units, '1'/'A' the top two, '3'/'T' only the middle one, and '2'/'D' the bottom two,
    /// starting one unit down. Any other character draws nothing but still advances the cursor.
    /// With the default 0.08, '2' spans y 0.08 to 0.24.
    /// </summary>
    internal void AddCodabarChar(char pattern)
    {
        switch (pattern)
        {
            case '0':
            case 'F':
                Shapes.GetBars().Add(new BarRectangle2(_sXPos, 0.0, _spacerWidth + _quietZone, _largeBarHeight * 3));
                break;
            case '1':
            case 'A':
                Shapes.GetBars().Add(new BarRectangle2(_sXPos, 0.0, _spacerWidth + _quietZone, _largeBarHeight * 2));
                break;
            case '3':
            case 'T':
                Shapes.GetBars().Add(new BarRectangle2(_sXPos, _largeBarHeight, _spacerWidth + _quietZone, _largeBarHeight));
                break;
            case '2':
            case 'D':
                Shapes.GetBars().Add(new BarRectangle2(_sXPos, _largeBarHeight, _spacerWidth + _quietZone, _largeBarHeight * 2));
                break;
        }
        // Pitch per character is spacer plus character spacing: 0.02 + 0.03 = 0.05 with the
        // defaults.
        _sXPos += (_spacerWidth + _charSpacing);
    }


    #endregion


    #region Utilities

    public byte GetByteFromChar(char c)
    {
        // Encodes the single character with code page 1252 and returns the first resulting byte.
        return Encoding.GetEncoding(1252).GetBytes(c.ToString(CultureInfo.InvariantCulture))[0];
    }

    public string DecodeLatin1(byte[] bytes)
    {
        return Encoding.GetEncoding(1252).GetString(bytes);
    }

    public byte[] EncodeLatin1(string value)
    {
        return Encoding.GetEncoding(1252).GetBytes(value);
    }

    public static int IndexOf3(string[] items, string value)
    {
        // Returns the first index whose element compares equal, or -1; String.CompareTo compares
        // with the current culture, not ordinally.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].CompareTo(value) == 0)
                return i;
        }
        return -1;
    }

    public static int IndexOf4(int[] items, int value)
    {
        // Linear search that returns the first match when values repeat, or -1 when the value is
        // absent.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == value)
                return i;
        }
        return -1;
    }

    public static int IndexOf2(string[][] rows, string value)
    {
        // Compares value only with column 0 of each row, so every row needs at least one element;
        // returns the first matching row or -1.
        for (int i = 0; i < rows.Length; i++)
        {
            if (value.CompareTo(rows[i][0]) == 0)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Calculate the checksum digit GS1 check digits
    /// </summary>
    /// <param name="psValue">numeric string for calculation</param>
    /// <returns></returns>
    public static Int32 CalculateGs1Checksum(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            Int32 i = 0, j = 0, k = 0;
            // Counting from the right, the rightmost digit and every second one to its left go to
            // k with weight 3, and the rest go to j with weight 1. For "123": k = 3 + 1 = 4, j =
            // 2, (12 + 2) % 10 = 4, result 6. A non-digit makes Int32.Parse throw FormatException.
            bool bEven = true;

            // cumulate digits even positions
            for (i = psValue.Length - 1; i >= 0; i--)	// for each char in the string
            {
                if (bEven)
                    k += Int32.Parse(psValue[i].ToString());
                else
                    j += Int32.Parse(psValue[i].ToString());
                bEven = !bEven;
            }

            int iCheckSum = ((k * 3) + j) % 10;

            // The complement to 10 makes the weighted sum plus the check digit a multiple of 10; a
            // remainder of 0 stays 0 rather than becoming 10.
            if (iCheckSum != 0)
                iCheckSum = 10 - iCheckSum;

            return iCheckSum;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// Check digit with weights 4 and 9 on alternating positions
    /// </summary>
    /// <param name="psValue">numeric values</param>
    /// <returns></returns>
    public static Int32 CalculateWeightedChecksum94(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            Int32 i = 0, j = 0, k = 0;
            // Scans from the left starting with bEven false, so indexes 0, 2, … go to j with
            // weight 4 and indexes 1, 3, … go to k with weight 9. For "12": 2*9 + 1*4 = 22,
            // remainder 2, result 8.
            bool bEven = false;

            // cumulate digits even positions
            for (i = 0; i < psValue.Length; i++)	// for each char in the string
            {
                if (bEven)
                    k += Int32.Parse(psValue[i].ToString());
                else
                    j += Int32.Parse(psValue[i].ToString());
                bEven = !bEven;
            }

            int iCheckSum = ((k * 9) + (j * 4)) % 10;

            if (iCheckSum != 0)
                iCheckSum = 10 - iCheckSum;

            return iCheckSum;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// Luhn check digit, doubling the digits at even indexes
    /// </summary>
    /// <param name="psValue">numeric values</param>
    /// <returns></returns>
    public static Int32 CalculateLuhnChecksum(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            Int32 iPlainSum = 0, iDoubledSum = 0;
            // Doubling starts at index 0 on the left, so which digits are doubled depends on
            // position from the left. A doubled value above 9 counts as value minus 9. For "79": 7
            // doubles to 14 and counts 5, 9 counts plain, 14 % 10 = 4, result 6.
            bool bDouble = true;

            foreach (char c in psValue)
            {
                int iDigit = Int32.Parse(c.ToString());
                if (bDouble)
                {
                    iDigit *= 2;
                    iDoubledSum += (iDigit > 9) ? iDigit - 9 : iDigit;
                }
                else
                    iPlainSum += iDigit;
                bDouble = !bDouble;
            }

            int iCheckSum = (iPlainSum + iDoubledSum) % 10;

            if (iCheckSum != 0)
                iCheckSum = 10 - iCheckSum;

            return iCheckSum;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// EAN check digit: weight 1 on even indexes, 3 on odd indexes
    /// </summary>
    /// <param name="psValue">numeric values</param>
    /// <returns></returns>
    public static Int32 CalculateEanChecksum(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            Int32 iWeighted = 0, iPlain = 0;

            for (int i = 0; i < psValue.Length; i++)
            {
                int iDigit = Int32.Parse(psValue[i].ToString());
                // Odd indexes from the left carry weight 3. For "12": 2*3 + 1 = 7, result 3. For
                // even-length strings the rightmost digit has an odd index, so the result matches
                // CalculateGs1Checksum; for odd lengths the two can differ ("123" gives 0 here and
                // 6 there).
                if (i % 2 == 1)
                    iWeighted += iDigit;
                else
                    iPlain += iDigit;
            }

            int iCheckSum = ((iWeighted * 3) + iPlain) % 10;

            if (iCheckSum != 0)
                iCheckSum = 10 - iCheckSum;

            return iCheckSum;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// Digit sum of the weighted total (weight 11 on odd indexes) modulo 10
    /// </summary>
    /// <param name="psValue">numeric values</param>
    /// <returns></returns>
    public static Int32 CalculateWeightedMod10Checksum(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            Int32 iEvenSum = 0, iOddSum = 0;

            for (int i = 0; i < psValue.Length; i++)
            {
                int iDigit = Int32.Parse(psValue[i].ToString());
                if (i % 2 == 1)
                    iOddSum += iDigit;
                else
                    iEvenSum += iDigit;
            }

            // Eleven times the odd-index digits plus the even-index ones; the decimal digits of
            // that total are then summed, and the sum mod 10 is returned with no complement. For
            // "12": 2*11 + 1 = 23, 2 + 3 = 5, result 5.
            string sTotal = (iOddSum * 11 + iEvenSum).ToString();
            int iDigitSum = 0;
            foreach (char c in sTotal)
                iDigitSum += Int32.Parse(c.ToString());

            return iDigitSum % 10;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// Weighted character sum modulo 97
    /// </summary>
    /// <param name="psValue">values</param>
    /// <returns></returns>
    public static Int32 CalculateMod97Checksum(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            Int32 iStrSum = 0;
            // The cast to Byte keeps only the low 8 bits of each character. For "AB": 65*2 + 66*3
            // = 328, and 328 % 97 = 37, so results fall in 0..96.
            int i;
            // cumulate("multiply and add") the string and char##
            for (i = 0; i < psValue.Length; i++)
            {
                iStrSum += (Byte)psValue[i] * (i + 2);	// add 2 offset to pos ignoring start / stop &  Check bars / chars
            }
            return iStrSum % 97;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// compute modulo 7 checksum
    /// </summary>
    /// <param name="psValue">numeric value</param>
    /// <returns></returns>
    public static Int32 CalculateMod7Checksum(string psValue)
    {
        if ((psValue != null) && (psValue.Length > 0))
        {
            int iRemainder = 0;
            // Folds one digit at a time as remainder * 10 + digit, which stays below 70. This
            // gives the whole decimal number's remainder by 7 for strings of any length without
            // overflow. For "15": 1, then 15 % 7 = 1.
            foreach (char c in psValue)
                iRemainder = (iRemainder * 10 + Int32.Parse(c.ToString())) % 7;
            return iRemainder;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// 8 numeric digit modulo 11 check digit
    /// </summary>
    /// <param name="psValue">8 numeric digits</param>
    /// <returns></returns>
    public static Int32 CalculateMod11Checksum(string psValue)
    {
        // Accepts exactly 8 characters; any other length, and null, throws BarcodeException.
        if ((psValue != null) && (psValue.Length == 8))
        {
            string Weight;
            int i, TotalWeight = 0, iCheckSum;

            // Per-position weights as digit characters, read at indexes 0 to 7.
            Weight = ResourceStrings.GetString(-1988564080);

            for (i = 0; i < psValue.Length; i++)
            {
                // Subtracting 48 from both characters turns each into its digit value before they
                // are multiplied.
                TotalWeight += ((byte)psValue[i] - 48) * ((byte)Weight[i] - 48);
            }

            iCheckSum = (TotalWeight % 11);

            // A remainder of 1 would need a check value of 10, which does not fit in one digit, so
            // it throws the same exception as bad input.
            if (iCheckSum == 1) throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

            // Otherwise the check value is 11 minus the remainder: a total of 30 leaves 8 and
            // gives 3, and a remainder of 0 stays 0.
            if (iCheckSum == 0)
                iCheckSum = 0;
            else
                iCheckSum = 11 - iCheckSum;

            return iCheckSum;
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
    }

    /// <summary>
    /// Match Regular Expression test against string
    /// </summary>
    /// <param name="psValue">string to be tested</param>
    /// <param name="RegExpPattern">Regular Expression test</param>
    /// <returns></returns>
    public static bool IsMatchPattern(string psValue, string RegExpPattern)
    {
        // Regex.IsMatch finds a match anywhere in the string unless the pattern itself is
        // anchored, and it throws ArgumentNullException for null arguments.
        return Regex.IsMatch(psValue, RegExpPattern);
    }

    public virtual bool IsDataValid()
    {
        // Reports false unless a derived class overrides it.
        return false;
    }
    #endregion
}
