/*
 * Provides the shared EAN/UPC machinery: check-digit arithmetic, the odd and even digit pattern
 * tables, and drawing of a two- or five-digit supplement. Callers such as Ean13Barcode2 draw their
 * main symbol first and leave the cursor at its end. EncodeDigits then advances by the Increment
 * gap, records the supplement's start and end in the BarLayout as MinX and MinY, and draws with a
 * temporarily changed bar height that it restores afterwards. Settings such as supplement mode,
 * supplement text and spacing are held in fields with separate getter and setter methods.
 */
using Neodynamic.WinRT;
using System;
using System.Collections.Generic;
using System.Text;


using System.Globalization;

/// <summary>
/// Abstract class for UPC and EAN barcodes
/// </summary>
internal class Ean13Encoder : BarcodeBase
{

    /// <summary>
    /// Supplement mode, read with Caption() and set with SupplementMode, and None after
    /// construction. Digits2 selects the two-digit branch of EncodeDigits and any other value the
    /// five-digit branch.
    /// </summary>
    private Neodynamic.WinRT.Supplement m_upceanSupplement;
    /// <summary>
    /// Gets the supplemental code
    /// </summary>
    /// <returns></returns>
    public Neodynamic.WinRT.Supplement Caption()
    {
        return m_upceanSupplement;
    }

    /// <summary>
    /// Sets the supplemental code
    /// </summary>
    /// <param name="value">Supplemental code</param>
    /// <returns></returns>
    public void SupplementMode(Neodynamic.WinRT.Supplement value)
    {
        m_upceanSupplement = value;
    }
    /// <summary>
    /// Read by ExtraSpacing and written by Height(double); EncodeDigits subtracts a positive value
    /// from the supplement bar height and passes it to AppendPattern. Defaults to 0.1.
    /// </summary>
    private double m_upceanLeftMargin;
    public double ExtraSpacing()
    {
        return m_upceanLeftMargin;
    }

    public void Height(double value)
    {
        m_upceanLeftMargin = value;
    }

    /// <summary>
    /// Gap added to the cursor before a supplement is drawn; 0.15 unless changed with
    /// Increment(double).
    /// </summary>
    private double m_upceanSuppLeftMargin = 0.15;
    /// <summary>
    /// Gets or sets the supplemental barcode left margin.
    /// </summary>
    /// <value>
    /// Double value representing the supplemental barcode left margin.
    /// </value>
    public double Increment()
    {
        return m_upceanSuppLeftMargin;
    }

    /// <summary>
    /// Gets or sets the supplemental barcode left margin.
    /// </summary>
    /// <value>
    /// Double value representing the supplemental barcode left margin.
    /// </value>
    public void Increment(double value)
    {
        m_upceanSuppLeftMargin = value;
    }

    /// <summary>
    /// Supplement digits, read by SupplementText and written by Caption(string).
    /// </summary>
    private string m_upceanSupplData = string.Empty;
    /// <summary>
    /// Gets the supplemental code data.
    /// </summary>
    /// <returns></returns>
    public string SupplementText()
    {
        return m_upceanSupplData;
    }
    /// <summary>
    /// Sets the supplemental code data.
    /// </summary>
    /// <param name="value">The new supplemental code data.</param>
    /// <returns></returns>
    public void Caption(string value)
    {
        m_upceanSupplData = value;
    }

    /// <summary>
    /// Read by ShowText2 and written by ShowText; false by default.
    /// </summary>
    private bool m_upceanAddQuietZone;
    public bool ShowText2()
    {
        return m_upceanAddQuietZone;
    }

    public void ShowText(bool value)
    {
        this.m_upceanAddQuietZone = value;
    }

    /// <summary>
    /// Determines if a char is in the Even Set. Always returns false.
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    internal static bool AppendControl(char c)
    {
        return false;
    }

    /// <summary>
    /// Determines if a char is in the Odd Set. Always returns false.
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    internal static bool IsLowered(char c)
    {
        return false;
    }

    /// <summary>
    /// Gets the barcode's check digit
    /// </summary>
    /// <param name="Data"></param>
    /// <returns></returns>
    public static int CalculateCheckDigit(string Data)
    {
        // Walks the digits right to left, adding alternate positions, starting with the rightmost,
        // into Sum2 with weight 3 and the rest into Sum1 with weight 1; the check digit brings the
        // total up to a multiple of 10. E.g. "400638133393": Sum2 23, Sum1 20, total 89, 89 % 10 =
        // 9, result 1. An empty string gives 0, and a non-digit makes int.Parse throw.
        int i;
        int Cd;
        int Sum1 = 0;
        int Sum2 = 0;
        bool Toggle = true;

        for (i = (Data.Length - 1); i >= 0 ; i += -1)
        {
            if (Toggle)
            {
                Sum2 = Sum2 + int.Parse(Data[i].ToString(), CultureInfo.InvariantCulture);
            }
            else
            {
                Sum1 = Sum1 + int.Parse(Data[i].ToString(), CultureInfo.InvariantCulture);
            }

            Toggle = !Toggle;
        }

        int upceanTotal = (Sum2 * 3) + Sum1;

        Cd = upceanTotal % 10;

        // A remainder of 0 stays 0 instead of becoming 10, so the result is always a single digit.
        if (Cd != 0)
        {
            Cd = 10 - Cd;
        }
        return Cd;
    }

    /// <summary>
    /// Encodes a UPC or an EAN supplemental code
    /// </summary>
    /// <param name="Data">Data to be encoded.</param>
    public void EncodeDigits(string Data)
    {
        // Empty data draws nothing and leaves the cursor, bar height and layout untouched.
        if (Data.Length == 0 || Data == String.Empty || Data == null)
        {
            return;
        }

        int i;
        double initialXpos;
        double oneXdim = this.NarrowWidth() / 13.0;

        initialXpos = this.Margin();
        // The cursor starts where the main symbol ended; Increment adds the gap, and MinX records
        // the supplement's left edge.
        this.Cursor(this.Cursor() + Increment());

        string cell;

        double initialDataWidth = this.Cursor();
        GetBars().MinX(initialDataWidth);

        // The bar height is saved here and restored at the end, so later drawing is not left with
        // the supplement height.
        double initialBarcodeWidth = this.TallBarWidth();
        double initialQuietZone = this.ExtraSpacing() > 0 ? this.ExtraSpacing() : 0;
        // Centered shortens the current height by the quiet-zone value; otherwise the height is
        // rebuilt from Height() minus that value.
        if (Centered())
        {
            this.TallBarWidth(this.TallBarWidth() - initialQuietZone);
        }
        else
        {
            this.TallBarWidth(this.Height() - initialQuietZone);
        }

        string Result = string.Empty;
        string LParities;

        // Two-digit layout: start pattern, first digit, separator, second digit.
        if (m_upceanSupplement == Neodynamic.WinRT.Supplement.Digits2)
        {
            int Parity;

            try
            {
                // The parity string is picked by the value modulo 4, e.g. "34" gives 2; text that
                // int.Parse rejects falls back to 0.
                Parity = int.Parse(Data,CultureInfo.InvariantCulture) % 4;
            }
            catch
            {
                Parity = 0;
            }

            LParities = ResourceStrings.GetString(1721526867);

            if (Parity == 1)
            {
                LParities = ResourceStrings.GetString(1721526858);
            }

            if (Parity == 2)
            {
                LParities = ResourceStrings.GetString(1721526853);
            }

            if (Parity == 3)
            {
                LParities = ResourceStrings.GetString(1721526908);
            }

            this.AppendPattern(ResourceStrings.GetString(1721518764), ResourceStrings.GetString(1721521537), this.TallBarWidth(), initialQuietZone);

            // Character 0 of the parity string decides the first digit: 'E' uses EvenPatterns and
            // anything else OddPatterns. Data must hold at least two characters, both keys from
            // '0' to '9'.
            if (LParities[0] == 'E')
            {
                if (Ean13Encoder.AppendControl(Data[0]))
                {
                    this.Margin(initialXpos + oneXdim);
                }
                else if (Ean13Encoder.IsLowered(Data[0]))
                {
                    this.Margin(initialXpos - oneXdim);
                }

                Result = EvenPatterns[Data[0]];
            }
            else
            {
                if (Ean13Encoder.AppendControl(Data[0]))
                {
                    this.Margin(initialXpos - oneXdim);
                }
                else if (Ean13Encoder.IsLowered(Data[0]))
                {
                    this.Margin(initialXpos + oneXdim);
                }

                Result = OddPatterns[Data[0]];
            }

            cell = Result;
            this.AppendPattern(cell, ResourceStrings.GetString(1721517533), this.TallBarWidth(), initialQuietZone);

            // re-set the initial xpos
            this.Margin(initialXpos);
            // Separator pattern between the two supplement digits.
            this.AppendPattern(ResourceStrings.GetString(1721527150), ResourceStrings.GetString(1721526903), this.TallBarWidth(), initialQuietZone);

            if (LParities[1] == 'E')
            {
                if (Ean13Encoder.AppendControl(Data[1]))
                {
                    this.Margin(initialXpos + oneXdim);
                }
                else if (Ean13Encoder.IsLowered(Data[1]))
                {
                    this.Margin(initialXpos - oneXdim);
                }

                Result = EvenPatterns[Data[1]];
            }
            else
            {
                if (Ean13Encoder.AppendControl(Data[1]))
                {
                    this.Margin(initialXpos - oneXdim);
                }
                else if (Ean13Encoder.IsLowered(Data[1]))
                {
                    this.Margin(initialXpos + oneXdim);
                }

                Result = OddPatterns[Data[1]];
            }

            cell = Result;
            this.AppendPattern(cell, ResourceStrings.GetString(1721517533), this.TallBarWidth(), initialQuietZone);

            // re-set the initial xpos
            this.Margin(initialXpos);
        }
        else
        {
            int SumX;
            int SumY;
            bool Toggle = true;
            string Value;
            string Pattern;
            SumX = 0;
            SumY = 0;

            // Five-digit checksum: from the right, alternate digits starting with the rightmost go
            // to SumX (weight 3) and the others to SumY (weight 9). E.g. "52495": SumX 5+4+5 = 14,
            // SumY 9+2 = 11, total 42+99 = 141.
            for (i = Data.Length - 1; i >= 0 ; i += -1)
            {
                if (Toggle)
                {
                    SumX = SumX + int.Parse(Data[i].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    SumY = SumY + int.Parse(Data[i].ToString(), CultureInfo.InvariantCulture);
                }

                Toggle = !Toggle;
            }

            int upceanTotal = (SumX * 3) + (SumY * 9);
            Value = upceanTotal.ToString();
            // The last decimal digit of the total, 1 in the example, indexes FirstDigitParities,
            // which sets even or odd codes for the five digits.
            Pattern = FirstDigitParities[int.Parse(Value.Substring(Value.Length - 1, 1), CultureInfo.InvariantCulture)];

            this.AppendPattern(ResourceStrings.GetString(1721518764), ResourceStrings.GetString(1721521537), this.TallBarWidth(), initialQuietZone);

            // Exactly Data[0] to Data[4] are drawn, so Data needs at least five characters; any
            // characters beyond five still count in the checksum.
            for (i = 0; i <= 4; i++)
            {
                if (Pattern[i] == 'E')
                {
                    if (Ean13Encoder.AppendControl(Data[i]))
                    {
                        this.Margin(initialXpos + oneXdim);
                    }
                    else if (Ean13Encoder.IsLowered(Data[i]))
                    {
                        this.Margin(initialXpos - oneXdim);
                    }


                    Result = EvenPatterns[Data[i]];
                }
                else
                {
                    if (Ean13Encoder.AppendControl(Data[i]))
                    {
                        this.Margin(initialXpos - oneXdim);
                    }
                    else if (Ean13Encoder.IsLowered(Data[i]))
                    {
                        this.Margin(initialXpos + oneXdim);
                    }

                    Result = OddPatterns[Data[i]];
                }
                cell = Result;

                this.AppendPattern(cell, ResourceStrings.GetString(1721517533), this.TallBarWidth(), initialQuietZone);

                // re-set the initial xpos
                this.Margin(initialXpos);
                // The separator goes only between digits, not after the fifth.
                if (i < 4)
                {
                    this.AppendPattern(ResourceStrings.GetString(1721527150), ResourceStrings.GetString(1721526903), this.TallBarWidth(), initialQuietZone);
                }
            }
        }

        // MinY records the supplement's right edge.
        GetBars().MinY(this.Cursor());

        // re-set the bar height
        this.TallBarWidth(initialBarcodeWidth);
    }
    private void InitializeTables()
    {
        // EvenPatterns and OddPatterns map '0' to '9' to their patterns; a key outside that range
        // throws in EncodeDigits.
        this.EvenPatterns = new Dictionary<char, string>();
        this.EvenPatterns.Add('0', ResourceStrings.GetString(1721521354));
        this.EvenPatterns.Add('1', ResourceStrings.GetString(1721521351));
        this.EvenPatterns.Add('2', ResourceStrings.GetString(1721521392));
        this.EvenPatterns.Add('3', ResourceStrings.GetString(1721521389));
        this.EvenPatterns.Add('4', ResourceStrings.GetString(1721521382));
        this.EvenPatterns.Add('5', ResourceStrings.GetString(1721521299));
        this.EvenPatterns.Add('6', ResourceStrings.GetString(1721521292));
        this.EvenPatterns.Add('7', ResourceStrings.GetString(1721521337));
        this.EvenPatterns.Add('8', ResourceStrings.GetString(1721521330));
        this.EvenPatterns.Add('9', ResourceStrings.GetString(1721521327));

        this.OddPatterns = new Dictionary<char, string>();
        this.OddPatterns.Add('0', ResourceStrings.GetString(1721517477));
        this.OddPatterns.Add('1', ResourceStrings.GetString(1721517150));
        this.OddPatterns.Add('2', ResourceStrings.GetString(1721517131));
        this.OddPatterns.Add('3', ResourceStrings.GetString(1721517124));
        this.OddPatterns.Add('4', ResourceStrings.GetString(1721517169));
        this.OddPatterns.Add('5', ResourceStrings.GetString(1721517162));
        this.OddPatterns.Add('6', ResourceStrings.GetString(1721517159));
        this.OddPatterns.Add('7', ResourceStrings.GetString(1721521188));
        this.OddPatterns.Add('8', ResourceStrings.GetString(1721521361));
        this.OddPatterns.Add('9', ResourceStrings.GetString(1721517072));

        // Indexed by the last digit of the five-digit checksum.
        this.FirstDigitParities = new string[10];
        this.FirstDigitParities[0] = ResourceStrings.GetString(1721526894);
        this.FirstDigitParities[1] = ResourceStrings.GetString(1721526810);
        this.FirstDigitParities[2] = ResourceStrings.GetString(1721526806);
        this.FirstDigitParities[3] = ResourceStrings.GetString(1721526786);
        this.FirstDigitParities[4] = ResourceStrings.GetString(1721526846);
        this.FirstDigitParities[5] = ResourceStrings.GetString(1721526826);
        this.FirstDigitParities[6] = ResourceStrings.GetString(1721526822);
        this.FirstDigitParities[7] = ResourceStrings.GetString(1721526994);
        this.FirstDigitParities[8] = ResourceStrings.GetString(1721526990);
        this.FirstDigitParities[9] = ResourceStrings.GetString(1721527034);
    }

    public Ean13Encoder()
    {
        m_upceanSupplement = Neodynamic.WinRT.Supplement.None;
        m_upceanLeftMargin = 0.1;
        m_upceanSuppLeftMargin = 0.15;
        m_upceanSupplData = String.Empty;
        m_upceanAddQuietZone = false;

        // Tables are built after the defaults are set; Ean13Barcode2's own table setup runs after
        // this constructor has finished.
        InitializeTables();

    }

    /// <summary>
    /// Filled once by the constructor and read by EncodeDigits.
    /// </summary>
    protected System.Collections.Generic.Dictionary<char, string> EvenPatterns;
    protected System.Collections.Generic.Dictionary<char, string> OddPatterns;
    protected string[] FirstDigitParities;
}
