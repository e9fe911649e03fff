/*
 * Builds a Code 16K symbol on BarcodeBase: Build checks that Content is nonempty and matches the
 * selected mode's regular expression, runs the base build, then EncodeSymbols lays out the rows.
 * EncodeSymbols appends patterns at the shared Cursor and the currentY field, moves to a new row
 * through EncodeSeparator after five symbols, and sums two weighted checksums. The first row's
 * mode symbol is appended last, at a position saved at the start, since its value depends on the
 * final row count. The constructor runs InitializeTables, which encoding needs.
 */
using System.Text.RegularExpressions;
using Neodynamic.WinRT;
using Windows.UI.Xaml;

/// <summary>
/// Code 16K: rows of five Code 128 symbol characters between row start and stop patterns, with
/// separator bars between the rows and above and below the symbol. Ported from part 001's
/// Code16kBarcode onto this part's BarcodeBase; its lookups read part 001's table, and the tables
/// that part 001 fills in a piece not in any part are written below.
/// </summary>
internal sealed class Code16kBarcode : BarcodeBase
{
    private string[] symbolPatterns;
    private int[] mode0Values;
    private int[] mode1Values;
    private int[] mode2Values;
    private string[] startPatterns;
    private string[] stopPatterns;
    private Code16k mode;
    /// <summary>
    /// Top of the row being drawn; each new row adds Height() plus the separator thickness.
    /// </summary>
    private double currentY;
    private int rowCount;
    /// <summary>
    /// Thickness of the separators and the top and bottom bars; the first row starts this far down.
    /// </summary>
    private double separatorHeight = 0.010416666666666666;
    /// <summary>
    /// Where each row starts: the left quiet zone.
    /// </summary>
    private double rowStart = 0.1;

    public Code16kBarcode()
    {
        InitializeTables();
        this.mode = Code16k.Mode0;
        this.currentY = 0d;
        Height(0.15);
        Cursor(this.rowStart);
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

    /// <summary>
    /// Rows start after the left quiet zone.
    /// </summary>
    public void QuietZone(Thickness value)
    {
        // Only the left side is used; the cursor is reset so the first row moves with it.
        this.rowStart = value.Left;
        Cursor(this.rowStart);
    }

    public int GetRowCount()
    {
        return this.rowCount;
    }

    public double GetBearerBarWidth()
    {
        return this.separatorHeight;
    }

    public void SetBearerBarWidth(double value)
    {
        this.separatorHeight = value;
    }

    /// <summary>
    /// Invalid content throws ArgumentException before base.Build runs; EncodeSymbols must follow
    /// base.Build.
    /// </summary>
    internal override void Build()
    {
        if (Content() == null || Content().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }
        if (!MatchesMode(Content()))
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }
        base.Build();
        EncodeSymbols();
    }

    /// <summary>
    /// With a mode outside the three cases the pattern stays empty, and an empty expression matches
    /// any string.
    /// </summary>
    public bool MatchesMode(string value)
    {
        string pattern = string.Empty;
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
        // Weight 1 belongs to the mode symbol, added at the end; checkSum2 uses weight + 1
        // throughout. column starts at 1 because slot 0 of row 1 holds the mode symbol.
        int weight = 2;
        bool shifted = false;
        int row = 1;
        int column = 1;

        this.currentY = GetBearerBarWidth();
        AppendPattern(this.startPatterns[0], ResourceStrings.GetString(-1988566080), Height(), this.currentY);
        // The mode symbol is appended at this saved position at the end.
        double modeX = Cursor();
        double modeY = this.currentY;
        AppendPattern(ResourceStrings.GetString(-1988566362), ResourceStrings.GetString(-1988566349), Height(), this.currentY);

        for (int i = 0; i < Content().Length; i++)
        {
            if (column == 5)
            {
                row = EncodeSeparator(row);
                column = 0;
            }

            // Digits go in pairs, i advancing inside the loop. For an odd count the last digit
            // becomes symbol 100 and, on the next pass, symbol digit + 16: the shift branch steps
            // i back two so the loop's increment returns to that digit. Example: "12345" gives 12,
            // 34, 100, 21.
            if (this.mode == Code16k.Mode2)
            {
                string digits = Content()[i].ToString();
                i++;
                if (!shifted)
                {
                    if (i < Content().Length)
                    {
                        digits += Content()[i].ToString();
                        value = IndexOf3(this.mode2Values, int.Parse(digits));
                        AppendPattern(this.symbolPatterns[value], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
                        checkSum1 += value * weight;
                        checkSum2 += value * (weight + 1);
                    }
                    else
                    {
                        //odd digit count: shift for the last digit
                        value = 100;
                        checkSum1 += value * weight;
                        checkSum2 += value * (weight + 1);
                        AppendPattern(this.symbolPatterns[100], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
                        shifted = true;
                        i -= 2;
                    }
                }
                else
                {
                    shifted = false;
                    int symbolIndex = int.Parse(digits) + 16;
                    AppendPattern(this.symbolPatterns[symbolIndex], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
                    checkSum1 += symbolIndex * weight;
                    checkSum2 += symbolIndex * (weight + 1);
                }
            }
            else
            {
                switch (this.mode)
                {
                    case Code16k.Mode0:
                        value = IndexOf3(this.mode0Values, (int)Content()[i]);
                        break;
                    case Code16k.Mode1:
                        value = IndexOf3(this.mode1Values, (int)Content()[i]);
                        break;
                }
                AppendPattern(this.symbolPatterns[value], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
                checkSum1 += value * weight;
                checkSum2 += value * (weight + 1);
            }
            weight++;
            column++;
        }

        //pad the remaining symbols
        if (row == 1)
        {
            // Padding a single row to five symbols forces a second row.
            for (int pad = column; pad < 5; pad++)
            {
                AppendPattern(ResourceStrings.GetString(-1988565837), ResourceStrings.GetString(-1988566349), Height(), this.currentY);
                column++;
                checkSum1 += 103 * weight;
                checkSum2 += 103 * (weight + 1);
                weight++;
            }
        }
        // Pads with value 103 until the last row holds three symbols, leaving two places for the
        // check symbols. Example: three mode 0 characters reach column 4, one pad makes 5, then
        // row 2 gets three pads.
        while (column != 3)
        {
            if (column == 5)
            {
                row = EncodeSeparator(row);
                column = 0;
            }
            AppendPattern(ResourceStrings.GetString(-1988565837), ResourceStrings.GetString(-1988566349), Height(), this.currentY);
            column++;
            checkSum1 += 103 * weight;
            checkSum2 += 103 * (weight + 1);
            weight++;
        }

        //mode symbol in the first row
        double endX = Cursor();
        double endY = this.currentY;
        Cursor(modeX);
        this.currentY = modeY;
        // 7 × (rows − 2) plus 0, 1 or 2 for the mode: two rows in mode 1 give 1, three rows in
        // mode 2 give 9.
        int modeValue = 0;
        switch (this.mode)
        {
            case Code16k.Mode0:
                modeValue = (row - 2) * 7;
                break;
            case Code16k.Mode1:
                modeValue = (row - 2) * 7 + 1;
                break;
            case Code16k.Mode2:
                modeValue = (row - 2) * 7 + 2;
                break;
        }
        AppendPattern(this.symbolPatterns[modeValue], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
        Cursor(endX);
        this.currentY = endY;
        checkSum1 += modeValue;
        checkSum2 += modeValue * 2;

        //check symbols
        int firstCheck = checkSum2 % 107;
        AppendPattern(this.symbolPatterns[firstCheck], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
        // The first check enters checkSum1 with the next weight before the second check is taken,
        // so this order matters.
        checkSum1 += firstCheck * weight;
        int secondCheck = checkSum1 % 107;
        AppendPattern(this.symbolPatterns[secondCheck], ResourceStrings.GetString(-1988566349), Height(), this.currentY);
        AppendPattern(this.stopPatterns[row - 1], ResourceStrings.GetString(-1988566340), Height(), this.currentY);

        // Top and bottom bars run from x = 0 to the final cursor; the bottom one lies under the
        // last row.
        bars.GetBars().Add(new ElementBounds(0d, 0d, Cursor(), GetBearerBarWidth()));
        bars.GetBars().Add(new ElementBounds(0d, this.currentY + Height(), Cursor(), GetBearerBarWidth()));
        this.rowCount = row;
    }

    /// <summary>
    /// Closes the current row with its stop pattern, draws the separator, and opens the next row at
    /// the row start. Start and stop patterns are selected by row number.
    /// </summary>
    public int EncodeSeparator(int row)
    {
        AppendPattern(this.stopPatterns[row - 1], ResourceStrings.GetString(-1988566340), Height(), this.currentY);
        this.currentY += Height();
        row++;
        // Spans from rowStart to the cursor reached by the closed row.
        bars.GetBars().Add(new ElementBounds(this.rowStart, this.currentY, Cursor() - this.rowStart, GetBearerBarWidth()));
        this.currentY += GetBearerBarWidth();
        Cursor(this.rowStart);
        AppendPattern(this.startPatterns[row - 1], ResourceStrings.GetString(-1988566080), Height(), this.currentY);
        return row;
    }

    public override bool HasChecksum()
    {
        return true;
    }

    private static readonly string[] StartStop = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };

    /// <summary>
    /// Symbol characters are the Code 128 widths; start and stop characters of rows 1..16 follow
    /// the Code 16K specification; the mode tables give the data value of each symbol value
    /// (mode 0 is Code 128 set A, mode 1 set B, mode 2 the digit pairs of set C).
    /// </summary>
    private void InitializeTables()
    {
        symbolPatterns = TextBarcodeBase.Patterns;
        startPatterns = new string[16];
        stopPatterns = new string[16];
        for (int row = 0; row < 16; row++)
        {
            startPatterns[row] = StartStop[row % 8];
            // Rows 1–8 stop with the same entry they start with; from row 9 the stop is four
            // entries ahead, so row index 8 starts "3211" and stops "1132".
            stopPatterns[row] = StartStop[row < 8 ? row : (row + 4) % 8];
        }
        // Mode 0 maps symbol values 0..63 to codes 32..95 and 64..95 to 0..31; mode 1 maps 0..95
        // to 32..127; mode 2 maps 0..99 to itself.
        mode0Values = new int[96];
        mode1Values = new int[96];
        mode2Values = new int[100];
        for (int i = 0; i < 96; i++)
        {
            mode0Values[i] = i < 64 ? i + 32 : i - 64;
            mode1Values[i] = i + 32;
        }
        for (int i = 0; i < 100; i++)
        {
            mode2Values[i] = i;
        }
    }
}
