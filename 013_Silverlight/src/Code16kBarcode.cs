using System;
using System.Text.RegularExpressions;
using System.Windows;

/// <summary>
/// Code 16K: rows of five symbol characters between a start and a stop pattern, stacked with
/// separator bars. The first character gives the row count and the mode, the last row ends with two
/// check characters (mod 107). Symbol characters are the Code 128 patterns read from a space.
/// Ported from part 007's Code16kBarcode; rows start after the left quiet zone, and the bearer
/// width sets the height of the separator bars.
/// </summary>
internal sealed class Code16kBarcode : BarcodeBase
{
    // The eight start/stop patterns, and per row (1 to 16) the pattern that starts and that stops it.
    private static readonly string[] StartStopPatterns = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "3112" };
    private static readonly int[] RowStarts = { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 };
    private static readonly int[] RowStops = { 0, 1, 2, 3, 4, 5, 6, 7, 4, 5, 6, 7, 0, 1, 2, 3 };

    // Mode0 takes ASCII 0 to 95 (Code 128 set A), Mode1 32 to 127 (set B), Mode2 digits; an odd
    // last digit is written in set B after a shift.
    private static readonly string[] ModePatterns = { @"^[\000-\137]*$", @"^[\040-\177]*$", @"^[0-9]*$" };

    private readonly int[] mode0Values = new int[103];
    private readonly int[] mode1Values = new int[103];
    private readonly int[] mode2Values = new int[103];
    private Code16k mode = Code16k.Mode0;
    private double rowY;
    private double separatorHeight;
    private double rowStart = 0.1;

    public Code16kBarcode()
    {
        // The index of a character's code in a mode's table is its symbol value; the function
        // values 96 to 102 stand for no character.
        for (int value = 0; value < 103; value++)
        {
            mode0Values[value] = value < 64 ? value + 32 : (value < 96 ? value - 64 : -1);
            mode1Values[value] = value < 96 ? value + 32 : -1;
            mode2Values[value] = value < 100 ? value : -1;
        }
    }

    public void SetMode(Code16k value)
    {
        this.mode = value;
    }

    public void SetBearerBarWidth(double value)
    {
        this.separatorHeight = value;
    }

    public void SetQuietZone(Thickness value)
    {
        this.rowStart = value.Left;
    }

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        if (!Regex.IsMatch(Code(), ModePatterns[(int)this.mode]))
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }
        base.BuildBarcode();
        EncodeRows();
    }

    private double SeparatorHeight()
    {
        return this.separatorHeight > 0 ? this.separatorHeight : ModuleWidth();
    }

    private void AddSymbol(int value)
    {
        AddPattern(GS1128Barcode.Code128Table[value], "wbwbwb", BarHeight(), this.rowY);
    }

    /// <summary>
    /// Lays out the rows left to right; the row indicator's place is kept free and filled once the
    /// row count is known. Separators are one module high unless a bearer width is set.
    /// </summary>
    private void EncodeRows()
    {
        string data = Code();
        int value = 0;
        int checkSum1 = 0;
        int checkSum2 = 0;
        int weight = 2;
        bool shifted = false;
        int rows = 1;
        int column = 1;
        this.rowY = SeparatorHeight();
        CurrentX(this.rowStart);
        AddPattern(StartStopPatterns[RowStarts[0]] + "1", "bwbwb", BarHeight(), this.rowY);
        double indicatorX = CurrentX();
        double indicatorY = this.rowY;
        CurrentX(indicatorX + 11 * ModuleWidth());
        for (int i = 0; i < data.Length; i++)
        {
            if (column == 5)
            {
                rows = AdvanceRow(rows);
                column = 0;
            }
            if (this.mode == Code16k.Mode2)
            {
                string digits = data[i].ToString();
                i++;
                if (shifted)
                {
                    // The lone last digit after the shift, as its set B value.
                    shifted = false;
                    int shiftedValue = int.Parse(digits) + 16;
                    AddSymbol(shiftedValue);
                    checkSum2 += shiftedValue * weight;
                    checkSum1 += shiftedValue * (weight + 1);
                }
                else if (i < data.Length)
                {
                    digits += data[i].ToString();
                    value = IndexOf(this.mode2Values, int.Parse(digits));
                    AddSymbol(value);
                    checkSum2 += value * weight;
                    checkSum1 += value * (weight + 1);
                }
                else
                {
                    value = 100;
                    checkSum2 += value * weight;
                    checkSum1 += value * (weight + 1);
                    AddSymbol(100);
                    shifted = true;
                    // Steps back so the next pass writes the last digit under the shift.
                    i -= 2;
                }
            }
            else
            {
                value = IndexOf(this.mode == Code16k.Mode0 ? this.mode0Values : this.mode1Values, (int)data[i]);
                AddSymbol(value);
                checkSum2 += value * weight;
                checkSum1 += value * (weight + 1);
            }
            weight += 1;
            column += 1;
        }
        // A single row is padded (value 103) to five characters, so a symbol has two rows at least.
        if (rows == 1)
        {
            for (int pad = column; pad < 5; pad++)
            {
                AddSymbol(103);
                column += 1;
                checkSum2 += 103 * weight;
                checkSum1 += 103 * (weight + 1);
                weight += 1;
            }
        }
        // Padding goes on until the last row has room for just the two check characters.
        while (column != 3)
        {
            if (column == 5)
            {
                rows = AdvanceRow(rows);
                column = 0;
            }
            AddSymbol(103);
            column += 1;
            checkSum2 += 103 * weight;
            checkSum1 += 103 * (weight + 1);
            weight += 1;
        }
        double endX = CurrentX();
        double endY = this.rowY;
        CurrentX(indicatorX);
        this.rowY = indicatorY;
        // Row indicator = (rows - 2) * 7 + mode.
        int indicator = (rows - 2) * 7 + (int)this.mode;
        AddSymbol(indicator);
        CurrentX(endX);
        this.rowY = endY;
        checkSum2 += indicator;
        checkSum1 += indicator * 2;
        int check1 = checkSum1 % 107;
        AddSymbol(check1);
        checkSum2 += check1 * weight;
        AddSymbol(checkSum2 % 107);
        AddPattern(StartStopPatterns[RowStops[rows - 1]], "wbwb", BarHeight(), this.rowY);
        // Separator bars run above the first row and below the last one.
        Layout().Bars().Add(new BoundingRect(0, 0, CurrentX(), SeparatorHeight()));
        Layout().Bars().Add(new BoundingRect(0, this.rowY + BarHeight(), CurrentX(), SeparatorHeight()));
    }

    /// <summary>
    /// Closes the row with its stop pattern, adds the separator and starts the next row after the
    /// left quiet zone with its start pattern.
    /// </summary>
    private int AdvanceRow(int row)
    {
        AddPattern(StartStopPatterns[RowStops[row - 1]], "wbwb", BarHeight(), this.rowY);
        this.rowY += BarHeight();
        row++;
        Layout().Bars().Add(new BoundingRect(this.rowStart, this.rowY, CurrentX() - this.rowStart, SeparatorHeight()));
        this.rowY += SeparatorHeight();
        CurrentX(this.rowStart);
        AddPattern(StartStopPatterns[RowStarts[row - 1]] + "1", "bwbwb", BarHeight(), this.rowY);
        return row;
    }
}
