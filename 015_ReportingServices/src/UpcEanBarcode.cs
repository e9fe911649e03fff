using System.Collections;
using System.Globalization;
using Neodynamic.ReportingServices;

/// <summary>
/// Base of the EAN/UPC encoders: the check digit, the guard-digit nudges and the 2- or 5-digit
/// add-on drawn after the main symbol. Ported from part 007's UpcEanRenderer. The settings are
/// read and written through get_/set_ methods, as the encoders and BarcodeGenerator call them:
/// Supplement (add-on kind), Text (add-on digits), WideRatio (gap before the add-on), BarWidth
/// (how much shorter the add-on bars are), AddCheck (nudge digits 1, 2, 7 and 8 by a thirteenth
/// of a module), ShowCheck (add-on data must be GS1 element strings), ShowText (show the add-on
/// digits).
/// </summary>
internal class UpcEanBarcode : BarcodeEncoder
{
    public Supplement Supplement;
    public string Text;
    public double WideRatio;
    public double BarWidth;
    public bool AddCheck;
    public bool ShowCheck;
    public bool ShowText;

    /// <summary>Add-on digit patterns: even parity (G set) and odd parity (L set).</summary>
    protected Hashtable leftPatterns;
    protected Hashtable rightPatterns;

    /// <summary>The parity of the five add-on digits, indexed by the add-on check value.</summary>
    protected string[] parityPatterns;

    public UpcEanBarcode()
    {
        Supplement = Supplement.None;
        BarWidth = 0.1;
        WideRatio = 0.15;
        Text = string.Empty;
        InitializeTables();
    }

    public Supplement get_Supplement() { return Supplement; }
    public void set_Supplement(Supplement value) { Supplement = value; }
    public string get_Text() { return Text; }
    public void set_Text(string value) { Text = value; }
    public void set_WideRatio(double value) { WideRatio = value; }
    public void set_BarWidth(double value) { BarWidth = value; }
    public bool get_AddCheck() { return AddCheck; }
    public void set_AddCheck(bool value) { AddCheck = value; }
    public bool get_ShowCheck() { return ShowCheck; }
    public void set_ShowCheck(bool value) { ShowCheck = value; }
    public void set_ShowText(bool value) { ShowText = value; }

    internal static bool IsGroupOneDigit(char digit)
    {
        return digit == '1' || digit == '2';
    }

    internal static bool IsGroupTwoDigit(char digit)
    {
        return digit == '7' || digit == '8';
    }

    /// <summary>
    /// Weighted mod-10 check digit: from the rightmost digit the weights alternate 3 and 1.
    /// Example "12345": (5+3+1)*3 + (4+2) = 33, so 10-3 gives 7.
    /// </summary>
    public static int ComputeCheckDigit(string digits)
    {
        int oddSum = 0;
        int evenSum = 0;
        bool odd = true;
        for (int i = digits.Length - 1; i >= 0; i--)
        {
            if (odd)
                oddSum += int.Parse(digits[i].ToString(CultureInfo.InvariantCulture));
            else
                evenSum += int.Parse(digits[i].ToString(CultureInfo.InvariantCulture));
            odd = !odd;
        }
        int check = (oddSum * 3 + evenSum) % 10;
        if (check != 0)
            check = 10 - check;
        return check;
    }

    /// <summary>
    /// Draws the 2- or 5-digit add-on after the main symbol, its bars shortened by BarWidth at
    /// the top. Null or empty text draws nothing. The layout's Width and Height take the add-on's
    /// start and end.
    /// </summary>
    public void DrawSupplement(string digits)
    {
        if (digits == null || digits.Length == 0)
            return;

        double shift = GetModuleWidth() / 13d;
        double gap = GetTrailingGap();
        SetCursorX(GetCursorX() + WideRatio);
        GetOrCreateBars().SetWidth(GetCursorX());

        double savedHeight = GetAltBarWidth();
        double top = BarWidth > 0 ? BarWidth : 0;
        if (GetShowLabel())
            SetAltBarWidth(GetAltBarWidth() - top);
        else
            SetAltBarWidth(GetBarWidth() - top);

        string parity;
        if (Supplement == Supplement.Digits2)
        {
            int value;
            try
            {
                value = int.Parse(digits, CultureInfo.InvariantCulture);
            }
            catch
            {
                value = 0;
            }
            parity = "OO";
            if (value % 4 == 1)
                parity = "OE";
            if (value % 4 == 2)
                parity = "EO";
            if (value % 4 == 3)
                parity = "EE";
        }
        else
        {
            bool odd = true;
            int oddSum = 0;
            int evenSum = 0;
            for (int i = digits.Length - 1; i >= 0; i--)
            {
                if (odd)
                    oddSum += int.Parse(digits[i].ToString(CultureInfo.InvariantCulture));
                else
                    evenSum += int.Parse(digits[i].ToString(CultureInfo.InvariantCulture));
                odd = !odd;
            }
            string sum = (oddSum * 3 + evenSum * 9).ToString(CultureInfo.InvariantCulture);
            parity = parityPatterns[int.Parse(sum.Substring(sum.Length - 1, 1), CultureInfo.InvariantCulture)];
        }

        AddPatternStyled("112", "bwb", GetAltBarWidth(), top);
        for (int i = 0; i < parity.Length; i++)
        {
            if (i > 0)
                AddPatternStyled("11", "wb", GetAltBarWidth(), top);

            string pattern;
            if (parity[i] == 'E')
            {
                if (IsGroupOneDigit(digits[i]) && AddCheck)
                    SetTrailingGap(gap + shift);
                else if (IsGroupTwoDigit(digits[i]) && AddCheck)
                    SetTrailingGap(gap - shift);
                pattern = (string)leftPatterns[digits[i]];
            }
            else
            {
                if (IsGroupOneDigit(digits[i]) && AddCheck)
                    SetTrailingGap(gap - shift);
                else if (IsGroupTwoDigit(digits[i]) && AddCheck)
                    SetTrailingGap(gap + shift);
                pattern = (string)rightPatterns[digits[i]];
            }
            AddPatternStyled(pattern, "wbwb", GetAltBarWidth(), top);
            SetTrailingGap(gap);
        }

        GetOrCreateBars().SetHeight(GetCursorX());
        SetAltBarWidth(savedHeight);
    }

    private void InitializeTables()
    {
        leftPatterns = new Hashtable();
        leftPatterns.Add('0', "1123");
        leftPatterns.Add('1', "1222");
        leftPatterns.Add('2', "2212");
        leftPatterns.Add('3', "1141");
        leftPatterns.Add('4', "2311");
        leftPatterns.Add('5', "1321");
        leftPatterns.Add('6', "4111");
        leftPatterns.Add('7', "2131");
        leftPatterns.Add('8', "3121");
        leftPatterns.Add('9', "2113");

        rightPatterns = new Hashtable();
        rightPatterns.Add('0', "3211");
        rightPatterns.Add('1', "2221");
        rightPatterns.Add('2', "2122");
        rightPatterns.Add('3', "1411");
        rightPatterns.Add('4', "1132");
        rightPatterns.Add('5', "1231");
        rightPatterns.Add('6', "1114");
        rightPatterns.Add('7', "1312");
        rightPatterns.Add('8', "1213");
        rightPatterns.Add('9', "3112");

        parityPatterns = new string[] { "EEOOO", "EOEOO", "EOOEO", "EOOOE", "OEEOO", "OOEEO", "OOOEE", "OEOEO", "OEOOE", "OOEOE" };
    }
}
