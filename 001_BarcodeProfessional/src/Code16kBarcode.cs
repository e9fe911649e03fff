/*
 * Encodes text as a stacked Code 16K symbol of at least two rows. Each row is a start pattern,
 * five symbol slots and a stop pattern, with separator bars between rows and above and below the
 * whole symbol. ResetShapes checks the content against the regex of the selected mode and then
 * calls EncodeSymbols. EncodeSymbols walks the content and wraps rows through EncodeSeparator;
 * both share currentY and the cursor x as drawing state. Two weighted sums give the two trailing
 * check symbols, and the mode symbol is drawn last into the first row's reserved slot, once the
 * row count is known.
 */
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed partial class Code16kBarcode : BarcodeBase
{
    private string[] symbolPatterns;
    private int[] mode0Values;
    private int[] mode1Values;
    private int[] mode2Values;
    private string[] startPatterns;
    private string[] stopPatterns;
    private Code16k mode;
    /// <summary>
    /// Top edge of the row being drawn; each row break moves it down by bar height plus separator
    /// height.
    /// </summary>
    private double currentY;
    private int rowCount;
    private double separatorHeight = 0.010416666666666666;

    public Code16kBarcode()
    {
        InitializeTables();
        this.mode = Code16k.Mode0;
        this.currentY = 0d;
        SetBarHeight(0.15);
        // The x of 0.1 is the left margin; EncodeSeparator resets each new row to the same value
        // so the rows line up.
        SetCursorX(0.1);
    }

    /// <summary>
    /// Code 16K uses the Code 128 symbol patterns; modes 0 and 1 map symbol values to the
    /// characters of Code 128 sets A and B, mode 2 to digit pairs. Each of the 16 rows has its own
    /// start and stop pattern, taken from the eight start/stop patterns of the standard.
    /// </summary>
    private void InitializeTables()
    {
        this.symbolPatterns = Code128Encoder.Code128Patterns;
        this.mode0Values = new int[96];
        this.mode1Values = new int[96];
        for (int i = 0; i < 96; i++)
        {
            // Indices 0–63 map to codes 32–95 and indices 64–95 to codes 0–31, e.g. index 65 → 1.
            // mode1Values maps every index to codes 32–127, and mode2Values holds 0–99 at their
            // own indices.
            this.mode0Values[i] = i < 64 ? i + 32 : i - 64;
            this.mode1Values[i] = i + 32;
        }
        this.mode2Values = new int[100];
        for (int i = 0; i < 100; i++)
            this.mode2Values[i] = i;
        string[] edges = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };
        int[] startIndex = { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 };
        // Rows 1–8 stop with the same pattern they start with; rows 9–16 stop with the pattern
        // four places further round, e.g. row 9 starts with edges[0] and stops with edges[4].
        int[] stopIndex = { 0, 1, 2, 3, 4, 5, 6, 7, 4, 5, 6, 7, 0, 1, 2, 3 };
        this.startPatterns = new string[16];
        this.stopPatterns = new string[16];
        for (int row = 0; row < 16; row++)
        {
            this.startPatterns[row] = edges[startIndex[row]];
            this.stopPatterns[row] = edges[stopIndex[row]];
        }
    }

    //Regular expressions used to check the data of each mode
    private static string Mode0Pattern = ResourceStrings.GetString(-1988566280);
    private static string Mode1Pattern = ResourceStrings.GetString(-1988566387);
    private static string Mode2Pattern = ResourceStrings.GetString(-1988566226);

    public Code16k GetMode()
    {
        return this.mode;
    }

    public void SetMode(Code16k value)
    {
        this.mode = value;
    }

    public int GetRowCount()
    {
        return this.rowCount;
    }

    public double GetSeparatorHeight()
    {
        return this.separatorHeight;
    }

    public void SetSeparatorHeight(double value)
    {
        this.separatorHeight = value;
    }

    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        // Validation runs before base.ResetShapes and encoding, so empty or non-matching content
        // throws BarcodeException before anything is drawn.
        if (!MatchesMode(GetContent()))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        EncodeSymbols();
    }

    public bool MatchesMode(string value)
    {
        string pattern = string.Empty;
        // A mode outside these three cases leaves the pattern empty, and an empty regex matches
        // every string.
        switch (this.mode)
        {
            case Code16k.Mode0:
                pattern = Mode0Pattern;
                break;
            case Code16k.Mode1:
                pattern = Mode1Pattern;
                break;
            case Code16k.Mode2:
                pattern = Mode2Pattern;
                break;
        }
        return Regex.IsMatch(value, pattern);
    }

    protected void EncodeSymbols()
    {
        int value = 0;
        int checkSum2 = 0;
        int checkSum1 = 0;
        int weight = 2;
        bool shifted = false;
        // row is 1-based; column counts slots in the current row and starts at 1 because slot 0 of
        // the first row is kept for the mode symbol.
        int row = 1;
        int column = 1;

        // Starts below the top separator bar, which is added at y 0 once all rows are drawn.
        this.currentY = GetSeparatorHeight();
        AddPattern(this.startPatterns[0], ResourceStrings.GetString(-1988566080), GetBarHeight(), this.currentY);
        double modeX = GetCursorX();
        double modeY = this.currentY;
        // This pattern only moves the cursor past slot 0. modeX and modeY remember that slot so
        // the mode symbol, which depends on the final row count, can be drawn there afterwards.
        AddPattern(ResourceStrings.GetString(-1988566362), ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);

        for (int i = 0; i < GetContent().Length; i++)
        {
            // A row holds five slots, columns 0–4; reaching column 5 closes the row and opens the
            // next one.
            if (column == 5)
            {
                row = EncodeSeparator(row);
                column = 0;
            }

            if (this.mode == Code16k.Mode2)
            {
                string digits = GetContent()[i].ToString();
                i++;
                if (!shifted)
                {
                    if (i < GetContent().Length)
                    {
                        digits += GetContent()[i].ToString();
                        // Two digits become one symbol, e.g. "47" gives 47. It is weighted by
                        // weight in checkSum1 and by weight + 1 in checkSum2.
                        value = IndexOf4(this.mode2Values, int.Parse(digits));
                        AddPattern(this.symbolPatterns[value], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
                        checkSum1 += value * weight;
                        checkSum2 += value * (weight + 1);
                    }
                    else
                    {
                        //odd digit count: shift for the last digit
                        value = 100;
                        checkSum1 += value * weight;
                        checkSum2 += value * (weight + 1);
                        AddPattern(this.symbolPatterns[100], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
                        shifted = true;
                        // i already points past the end, so subtracting 2 lets the loop's i++ come
                        // back to the lone last digit, which the shifted branch then encodes. For
                        // "12345" the 5 becomes the shift 100 followed by 21.
                        i -= 2;
                    }
                }
                else
                {
                    shifted = false;
                    // After the shift the lone digit is encoded as a character: adding 16 gives
                    // its index in mode1Values, e.g. '5' (code 53) → 21.
                    int symbolIndex = int.Parse(digits) + 16;
                    AddPattern(this.symbolPatterns[symbolIndex], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
                    checkSum1 += symbolIndex * weight;
                    checkSum2 += symbolIndex * (weight + 1);
                }
            }
            else
            {
                switch (this.mode)
                {
                    case Code16k.Mode0:
                        // The character code is looked up in the mode table, e.g. 'A' (65) sits at
                        // index 33 in both mode0Values and mode1Values.
                        value = IndexOf4(this.mode0Values, GetContent()[i]);
                        break;
                    case Code16k.Mode1:
                        value = IndexOf4(this.mode1Values, GetContent()[i]);
                        break;
                }
                AddPattern(this.symbolPatterns[value], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
                checkSum1 += value * weight;
                checkSum2 += value * (weight + 1);
            }
            weight++;
            column++;
        }

        //pad the remaining symbols
        if (row == 1)
        {
            // The first row is always filled to five slots, so every symbol has at least two rows.
            for (int pad = column; pad < 5; pad++)
            {
                AddPattern(ResourceStrings.GetString(-1988565837), ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
                column++;
                checkSum1 += 103 * weight;
                checkSum2 += 103 * (weight + 1);
                weight++;
            }
        }
        // Padding continues, wrapping rows as needed, until column 3, which leaves slots 3 and 4
        // of the last row for the two check symbols. Each pad counts as 103 in both sums. For "AB"
        // in mode 0, row 1 gets two pads and row 2 gets three.
        while (column != 3)
        {
            if (column == 5)
            {
                row = EncodeSeparator(row);
                column = 0;
            }
            AddPattern(ResourceStrings.GetString(-1988565837), ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
            column++;
            checkSum1 += 103 * weight;
            checkSum2 += 103 * (weight + 1);
            weight++;
        }

        //mode symbol in the first row
        double endX = GetCursorX();
        double endY = this.currentY;
        SetCursorX(modeX);
        this.currentY = modeY;
        int modeValue = 0;
        switch (this.mode)
        {
            case Code16k.Mode0:
                // The mode value is (rows − 2) × 7 plus 0, 1 or 2 for the mode, e.g. three rows in
                // mode 2 → 9.
                modeValue = (row - 2) * 7;
                break;
            case Code16k.Mode1:
                modeValue = (row - 2) * 7 + 1;
                break;
            case Code16k.Mode2:
                modeValue = (row - 2) * 7 + 2;
                break;
        }
        AddPattern(this.symbolPatterns[modeValue], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
        SetCursorX(endX);
        this.currentY = endY;
        // The mode symbol is weighted 1 in checkSum1 and 2 in checkSum2, one step below the first
        // data symbol's weights of 2 and 3.
        checkSum1 += modeValue;
        checkSum2 += modeValue * 2;

        //check symbols
        int firstCheck = checkSum2 % 107;
        AddPattern(this.symbolPatterns[firstCheck], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
        checkSum1 += firstCheck * weight;
        int secondCheck = checkSum1 % 107;
        AddPattern(this.symbolPatterns[secondCheck], ResourceStrings.GetString(-1988566349), GetBarHeight(), this.currentY);
        AddPattern(this.stopPatterns[row - 1], ResourceStrings.GetString(-1988566340), GetBarHeight(), this.currentY);

        // Top and bottom separator bars span the full width the cursor reached after the last row.
        GetShapes().GetBars().Add(new BarRectangle2(0d, 0d, GetCursorX(), GetSeparatorHeight()));
        GetShapes().GetBars().Add(new BarRectangle2(0d, this.currentY + GetBarHeight(), GetCursorX(), GetSeparatorHeight()));
        this.rowCount = row;
        GetProperties().Add(ResourceStrings.GetString(-1988566453), this.rowCount);
    }

    /// <summary>
    /// Ends the current row with its stop pattern and draws a separator bar from the left margin to
    /// the row's end. It then starts the next row at x 0.1 with its start pattern and returns the
    /// new 1-based row. Rows past 16 would index beyond the start and stop tables.
    /// </summary>
    public int EncodeSeparator(int row)
    {
        AddPattern(this.stopPatterns[row - 1], ResourceStrings.GetString(-1988566340), GetBarHeight(), this.currentY);
        this.currentY += GetBarHeight();
        row++;
        GetShapes().GetBars().Add(new BarRectangle2(0.1, this.currentY, GetCursorX() - 0.1, GetSeparatorHeight()));
        this.currentY += GetSeparatorHeight();
        SetCursorX(0.1);
        AddPattern(this.startPatterns[row - 1], ResourceStrings.GetString(-1988566080), GetBarHeight(), this.currentY);
        return row;
    }

    /// <summary>
    /// The data is checked against the mode regex in ResetShapes instead.
    /// </summary>
    public override bool IsDataValid()
    {
        return true;
    }
}
