/*
 * Draws the 2- or 5-digit supplement of an EAN symbol at the inherited drawing cursor. The
 * constructor builds two digit-pattern tables and a ten-entry parity table. EncodeEanData derives
 * a parity string from the input, uses it to pick a table for each digit, and places each pattern
 * with AddPattern. Extended mode nudges bar spacing for some digits and restores it after each
 * pattern; the alternate bar height is shortened while drawing and restored at the end.
 * ComputeCheckDigit is a separate static helper.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.Web.MVC.Barcode;

internal class EanBarcode : BarcodeBase
{
    private Supplement supplement = Supplement.None;
    /// <summary>
    /// Amount taken off the alternate bar height while the supplement is drawn; zero or a negative
    /// value means no reduction.
    /// </summary>
    private double quietZone = 0.10;
    /// <summary>
    /// Horizontal gap added to the cursor before the supplement starts.
    /// </summary>
    private double spacing = 0.15;

    private string data2 = string.Empty;
    protected Hashtable oddPatterns;
    protected Hashtable evenPatterns;
    protected string[] parityTable;
    private bool showText2 = false;
    private bool extendedMode = false;
    private bool compact = false;

    public EanBarcode()
    {
        InitPatternTables();
    }

    public Supplement GetSupplement()
    {
        return supplement;
    }

    public void SetSupplement(Supplement @value)
    {
        supplement = @value;
    }

    public double GetQuietZone()
    {
        return quietZone;
    }

    public void SetQuietZone(double @value)
    {
        quietZone = @value;
    }

    public double GetSpacing()
    {
        return spacing;
    }

    public void SetSpacing(double @value)
    {
        spacing = @value;
    }

    public string GetData2()
    {
        return data2;
    }

    public void SetData2(string @value)
    {
        data2 = @value;
    }

    public bool GetShowText2()
    {
        return showText2;
    }

    public void SetShowText2(bool @value)
    {
        showText2 = @value;
    }

    public virtual bool IsExtendedMode()
    {
        return extendedMode;
    }

    public virtual void SetExtendedMode(bool @value)
    {
        extendedMode = @value;
    }

    /// <summary>
    /// Only '1' and '2' pass this test, and only '7' and '8' pass IsEvenParity; in extended mode
    /// these four digits get a spacing nudge in EncodeEanData.
    /// </summary>
    internal static bool IsOddParity(char @value)
    {
        return @value == '1' ? true : @value == '2';
    }

    internal static bool IsEvenParity(char @value)
    {
        return @value == '7' ? true : @value == '8';
    }


    public bool GetCompact()
    {
        return compact;
    }

    public void SetCompact(bool @value)
    {
        compact = @value;
    }

    /// <summary>
    /// returns the check digit for the string 'input'
    /// </summary>
    public static int ComputeCheckDigit(string input)
    {
        int i;
        int result;

        int odd = 0; 
        int even = 0; 
        bool isOdd = true; 

        // Scans from the rightmost character, so the last digit and every second one before it go
        // into 'even' and are weighted by 3. Every character must be a digit, or Int32.Parse
        // throws.
        for (i = input.Length - 1; i >= 0; i--) 
        {
            if (isOdd == true)
            {
                even += System.Int32.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture); 
            }
            else
            {
                odd += System.Int32.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture); 
            }
            isOdd = !isOdd; 

        } 

        // calculate checksum
        result = (even * 3 + odd) % 10; 

        // Trace for "12": '2' goes to even and '1' to odd, (2*3+1)%10 = 7, so the result is 10-7 =
        // 3. A sum ending in 0 gives 0, not 10.
        if (result != 0) 
        { 
            result = 10 - result; 
        } 

        return result; 
    }

    public void EncodeEanData(string input)
    {
        // Null or empty input draws nothing and leaves the cursor, margins and heights unchanged.
        if (input == null || input.Length == 0 || input == string.Empty) 
        {
            return;
        }

        double yadjust;
        // Size of the extended-mode spacing nudge: one thirteenth of the module width, e.g. 0.26
        // gives 0.02.
        double adjust = GetModuleWidth() / 13d;

        // Base bar spacing, kept so that every nudged pattern can restore it afterwards.
        yadjust = GetBarSpacing();
        SetCursorX(GetCursorX() + this.spacing);

        int i;
        double supextramodules;
        string mapvalue = "";

        int suppvalue = 0;

        double xpos = GetCursorX();
        GetGeometry().SetMarginLeft(xpos);

        // Saved so the alternate bar height can be put back after the supplement, since the height
        // is reduced by the quiet zone while drawing.
        double oldleft = GetAltBarHeight();
        supextramodules = GetQuietZone() > 0 ? GetQuietZone() : 0;

        // With text shown, the current alternate height is shortened; without text, the full bar
        // height is shortened instead.
        if (GetShowText())
        {
            SetAltBarHeight(GetAltBarHeight() - supextramodules);
        }
        else
        {
            SetAltBarHeight(GetBarHeight() - supextramodules);
        }

        mapvalue = string.Empty;

        if (supplement == Supplement.Digits2)
        {
            //EAN2
            try
            {
                // Unparsable input falls back to 0, which keeps the default parity string; the
                // digits themselves are still read from input[0] and input[1] below.
                suppvalue = int.Parse(input, CultureInfo.InvariantCulture);
            }
            catch
            {
                suppvalue = 0;
            }

            string parity = EmbeddedResourceStrings.GetString(821050697);

            // The value modulo 4 picks one of four parity strings; e.g. 34 % 4 = 2 picks the one
            // at 821050727.
            if (suppvalue % 4 == 1)
            {
                parity = EmbeddedResourceStrings.GetString(821050718);
            }
            if (suppvalue % 4 == 2)
            {
                parity = EmbeddedResourceStrings.GetString(821050727);
            }
            if (suppvalue % 4 == 3)
            {
                parity = EmbeddedResourceStrings.GetString(821050732);
            }

            // Fixed pattern drawn before the first digit.
            AddPattern(EmbeddedResourceStrings.GetString(821040196), EmbeddedResourceStrings.GetString(821048636), GetAltBarHeight(), supextramodules);

            //1st ean2 char

            if (parity[0] == 'E')
            {
                // An 'E' in the parity string takes the digit from oddPatterns, and any other
                // character takes it from evenPatterns. In extended mode the direction of the
                // spacing nudge is reversed between the two branches.
                if (IsOddParity(input[0]) && IsExtendedMode()) SetBarSpacing(yadjust + adjust);
                else
                {
                    if (IsEvenParity(input[0]) && IsExtendedMode()) SetBarSpacing(yadjust - adjust);
                }
                mapvalue = (string)oddPatterns[input[0]];
            }
            else
            {
                if (IsOddParity(input[0]) && IsExtendedMode()) SetBarSpacing(yadjust - adjust);
                else
                {
                    if (IsEvenParity(input[0]) && IsExtendedMode()) SetBarSpacing(yadjust + adjust);
                }
                mapvalue = (string)evenPatterns[input[0]];
            }

            AddPattern(mapvalue, EmbeddedResourceStrings.GetString(821041400), GetAltBarHeight(), supextramodules);
            // Spacing is reset after each digit, so a nudge never carries over to the next
            // pattern.
            SetBarSpacing(yadjust);

            // Fixed separator pattern between the two digits.
            AddPattern(EmbeddedResourceStrings.GetString(821050755), EmbeddedResourceStrings.GetString(821050741), GetAltBarHeight(), supextramodules);

            //2nd ean2 char
            if (parity[1] == 'E')
            {
                if (IsOddParity(input[1]) && IsExtendedMode()) SetBarSpacing(yadjust + adjust);
                else
                {
                    if (IsEvenParity(input[1]) && IsExtendedMode()) SetBarSpacing(yadjust - adjust);
                }
                mapvalue = (string)oddPatterns[input[1]];
            }
            else
            {
                if (IsOddParity(input[1]) && IsExtendedMode()) SetBarSpacing(yadjust - adjust);
                else
                {
                    if (IsEvenParity(input[1]) && IsExtendedMode()) SetBarSpacing(yadjust + adjust);
                }
                mapvalue = (string)evenPatterns[input[1]];
            }

            AddPattern(mapvalue, EmbeddedResourceStrings.GetString(821041400), GetAltBarHeight(), supextramodules);
            SetBarSpacing(yadjust);

        }
        //EAN5

        else
        {
            bool odd = true;
            int even = 0;
            int oddint = 0;
            string product = null;

            // Weighted sum from the right: positions 5, 3 and 1 go to oddint (weight 3), positions
            // 4 and 2 to even (weight 9). For "52495": oddint = 5+4+5 = 14 and even = 9+2 = 11, so
            // product = 42+99 = 141, and its last digit 1 selects parityTable[1].
            for (i = input.Length - 1; i >= 0; i--)
            {
                if (odd == true)
                {
                    oddint += System.Int32.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                else
                {
                    even += System.Int32.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                odd = !odd;
            }

            product = (oddint * 3 + even * 9).ToString(CultureInfo.InvariantCulture);

            // Only the last decimal digit of the product is used. It is always 0-9, which matches
            // the ten entries of parityTable.
            string mapping = parityTable[System.Int32.Parse(product.Substring(product.Length - 1, 1), CultureInfo.InvariantCulture)];

            AddPattern(EmbeddedResourceStrings.GetString(821040196), EmbeddedResourceStrings.GetString(821048636), GetAltBarHeight(), supextramodules);

            // Exactly five characters are drawn, so input shorter than five throws an index error.
            // Any extra characters are not drawn, but they still count in the sum above.
            for (i = 0; i < 5; i++)
            {
                if (mapping[i] == 'E')
                {
                    if (IsOddParity(input[i]) && IsExtendedMode()) SetBarSpacing(yadjust + adjust);
                    else
                    {
                        if (IsEvenParity(input[i]) && IsExtendedMode()) SetBarSpacing(yadjust - adjust);
                    }
                    mapvalue = (string)oddPatterns[input[i]];
                }
                else
                {
                    if (IsOddParity(input[i]) && IsExtendedMode()) SetBarSpacing(yadjust - adjust);
                    else
                    {
                        if (IsEvenParity(input[i]) && IsExtendedMode()) SetBarSpacing(yadjust + adjust);
                    }
                    mapvalue = (string)evenPatterns[input[i]];
                }

                AddPattern(mapvalue, EmbeddedResourceStrings.GetString(821041400), GetAltBarHeight(), supextramodules);
                SetBarSpacing(yadjust);

                // The separator goes only between characters, not after the fifth.
                if (i < 4)
                {
                    //Add a delineator between the characters
                    AddPattern(EmbeddedResourceStrings.GetString(821050755), EmbeddedResourceStrings.GetString(821050741), GetAltBarHeight(), supextramodules);
                }
            }
        }

        // Records the final cursor X through the geometry's SetMarginTop, then restores the saved
        // alternate bar height.
        GetGeometry().SetMarginTop(GetCursorX());
        SetAltBarHeight(oldleft);
    }

    /// <summary>
    /// Each table maps a digit char to a resource pattern string. For a key that is not in a table,
    /// the Hashtable lookup returns null, and that null is what gets passed to AddPattern.
    /// </summary>
    private void InitPatternTables()
    {
        oddPatterns = new Hashtable();
        oddPatterns.Add('0', EmbeddedResourceStrings.GetString(821047825)); oddPatterns.Add('1', EmbeddedResourceStrings.GetString(821047844));
        oddPatterns.Add('2', EmbeddedResourceStrings.GetString(821047851)); oddPatterns.Add('3', EmbeddedResourceStrings.GetString(821047870));
        oddPatterns.Add('4', EmbeddedResourceStrings.GetString(821047877)); oddPatterns.Add('5', EmbeddedResourceStrings.GetString(821047880));
        oddPatterns.Add('6', EmbeddedResourceStrings.GetString(821047903)); oddPatterns.Add('7', EmbeddedResourceStrings.GetString(821047906));
        oddPatterns.Add('8', EmbeddedResourceStrings.GetString(821047913)); oddPatterns.Add('9', EmbeddedResourceStrings.GetString(821047932));

        evenPatterns = new Hashtable();
        evenPatterns.Add('0', EmbeddedResourceStrings.GetString(821042062)); evenPatterns.Add('1', EmbeddedResourceStrings.GetString(821042069));
        evenPatterns.Add('2', EmbeddedResourceStrings.GetString(821042072)); evenPatterns.Add('3', EmbeddedResourceStrings.GetString(821042095));
        evenPatterns.Add('4', EmbeddedResourceStrings.GetString(821042098)); evenPatterns.Add('5', EmbeddedResourceStrings.GetString(821042105));
        evenPatterns.Add('6', EmbeddedResourceStrings.GetString(821042124)); evenPatterns.Add('7', EmbeddedResourceStrings.GetString(821047815));
        evenPatterns.Add('8', EmbeddedResourceStrings.GetString(821047818)); evenPatterns.Add('9', EmbeddedResourceStrings.GetString(821042131));

        // Ten parity strings, indexed by the last digit of the EAN5 weighted sum; each must have
        // at least five characters for the loop in EncodeEanData.
        parityTable = new[] { EmbeddedResourceStrings.GetString(821050746),EmbeddedResourceStrings.GetString(821050510),EmbeddedResourceStrings.GetString(821050514),
                   EmbeddedResourceStrings.GetString(821050534),EmbeddedResourceStrings.GetString(821050538),EmbeddedResourceStrings.GetString(821050558),
                   EmbeddedResourceStrings.GetString(821050562),EmbeddedResourceStrings.GetString(821050582),EmbeddedResourceStrings.GetString(821050586),
                   EmbeddedResourceStrings.GetString(821050606) };
    }
}
