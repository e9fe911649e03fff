/*
 * Turns the content string into a stacked, multi-row bar pattern and draws it as filled
 * rectangles. ResetShapes validates the content and calls EncodeRows. EncodeRows calls
 * BuildPatterns, which converts the text to bytes, estimates a row and column count from a
 * weighted character count, and calls BuildCodewords to fill a grid of codeword values row by row
 * while moving among code sets A, B and C. BuildPatterns then adds two check values to the last
 * row, derives a row indicator and a modulo-103 checksum per row, and maps every value through the
 * patterns table to a digit string of element widths. EncodeRows walks those strings and scales
 * everything by the module width; all steps share state through the instance fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal partial class CodablockFBarcode : BarcodeBase
{
    /// <summary>
    /// Row count returned by GetEncodedRows and published in the properties; copied from rowCount
    /// once BuildPatterns has run, and 0 before the first encode.
    /// </summary>
    private int encodedRows;
    /// <summary>
    /// One string per row, built by concatenating pattern table entries; EncodeRows reads each
    /// character as a width in modules, alternating bar and space and starting with a bar.
    /// </summary>
    private string[] rowPatterns;
    private int rowCount;
    /// <summary>
    /// Set to 15 for every row by BuildPatterns; EncodeRows derives its own row height from bar
    /// height and module width instead.
    /// </summary>
    private int[] rowHeights;
    /// <summary>
    /// Written by BuildPatterns as rows * 15, then overwritten by EncodeRows with the drawn height
    /// in modules, including the top and bottom lines.
    /// </summary>
    private int totalHeight;
    /// <summary>
    /// Data codewords per row; BuildPatterns keeps it between 4 and 62, which matches the second
    /// dimension of codewords.
    /// </summary>
    private int columns;
    /// <summary>
    /// Starts as an estimate from the weighted character count; BuildCodewords replaces it with the
    /// number of rows it actually filled.
    /// </summary>
    private int rows;
    /// <summary>
    /// Code set in force when the data ends; BuildPatterns encodes both check values in this set.
    /// </summary>
    private CodeSet lastCodeSet;
    /// <summary>
    /// Content bytes followed by one 0 byte, so one-ahead reads at the last content byte stay
    /// inside the list.
    /// </summary>
    private List<byte> data = new List<byte>();
    /// <summary>
    /// With the value -1 no byte in data can equal it, so every fnc1 branch takes effect only if
    /// this field holds a value from 0 to 255.
    /// </summary>
    private int fnc1 = -1;
    /// <summary>
    /// Table indexed by codeword value; BuildPatterns reads indexes up to 0x6a, and each entry is
    /// read as a run of digit widths.
    /// </summary>
    private string[] patterns = new string[] {
        ResourceStrings.GetString( -1988564492),
         ResourceStrings.GetString( -1988564607),  ResourceStrings.GetString( -1988564590),  ResourceStrings.GetString( -1988564577),  ResourceStrings.GetString( -1988564568),  ResourceStrings.GetString( -1988564555),  ResourceStrings.GetString( -1988564666),  ResourceStrings.GetString( -1988564653),  ResourceStrings.GetString( -1988564644),  ResourceStrings.GetString( -1988564631),  ResourceStrings.GetString( -1988564614),  ResourceStrings.GetString( -1988564729),  ResourceStrings.GetString( -1988564720),  ResourceStrings.GetString( -1988564707),  ResourceStrings.GetString( -1988564690),  ResourceStrings.GetString( -1988564677),  ResourceStrings.GetString( -1988564796),  ResourceStrings.GetString( -1988564783),  ResourceStrings.GetString( -1988564766),  ResourceStrings.GetString( -1988564753),  ResourceStrings.GetString( -1988564744),  ResourceStrings.GetString( -1988564859),  ResourceStrings.GetString( -1988564842),  ResourceStrings.GetString( -1988564829),  ResourceStrings.GetString( -1988564820),  ResourceStrings.GetString( -1988564807),  ResourceStrings.GetString( -1988564918),  ResourceStrings.GetString( -1988564905),  ResourceStrings.GetString( -1988564896),  ResourceStrings.GetString( -1988564883),  ResourceStrings.GetString( -1988564866),  ResourceStrings.GetString( -1988564981),  ResourceStrings.GetString( -1988564972),  ResourceStrings.GetString( -1988564959),  ResourceStrings.GetString( -1988564942),  ResourceStrings.GetString( -1988564929),  ResourceStrings.GetString( -1988565048),  ResourceStrings.GetString( -1988565035),  ResourceStrings.GetString( -1988565018),  ResourceStrings.GetString( -1988565005),  ResourceStrings.GetString( -1988564996),  ResourceStrings.GetString( -1988565111),  ResourceStrings.GetString( -1988565094),  ResourceStrings.GetString( -1988565081),  ResourceStrings.GetString( -1988565072),  ResourceStrings.GetString( -1988565059),  ResourceStrings.GetString( -1988565170),  ResourceStrings.GetString( -1988565157),  ResourceStrings.GetString( -1988565148),  ResourceStrings.GetString( -1988565135),  ResourceStrings.GetString( -1988565246),  ResourceStrings.GetString( -1988565233),  ResourceStrings.GetString( -1988565224),  ResourceStrings.GetString( -1988565211),  ResourceStrings.GetString( -1988565194),  ResourceStrings.GetString( -1988565309),  ResourceStrings.GetString( -1988565300),  ResourceStrings.GetString( -1988565287),  ResourceStrings.GetString( -1988565270),
		ResourceStrings.GetString( -1988565257),  ResourceStrings.GetString( -1988565376),  ResourceStrings.GetString( -1988565363),  ResourceStrings.GetString( -1988565346),  ResourceStrings.GetString( -1988565333),  ResourceStrings.GetString( -1988565324),  ResourceStrings.GetString( -1988565439),  ResourceStrings.GetString( -1988565422),  ResourceStrings.GetString( -1988565409),  ResourceStrings.GetString( -1988565400),  ResourceStrings.GetString( -1988565387),  ResourceStrings.GetString( -1988565498),  ResourceStrings.GetString( -1988565485),  ResourceStrings.GetString( -1988565476),  ResourceStrings.GetString( -1988565463),  ResourceStrings.GetString( -1988565446),  ResourceStrings.GetString( -1988565561),  ResourceStrings.GetString( -1988565552),  ResourceStrings.GetString( -1988565539),  ResourceStrings.GetString( -1988565522),  ResourceStrings.GetString( -1988565509),  ResourceStrings.GetString( -1988565628),  ResourceStrings.GetString( -1988565615),  ResourceStrings.GetString( -1988565598),  ResourceStrings.GetString( -1988565585),  ResourceStrings.GetString( -1988565576),  ResourceStrings.GetString( -1988565691),  ResourceStrings.GetString( -1988565674),  ResourceStrings.GetString( -1988565661),  ResourceStrings.GetString( -1988565652),  ResourceStrings.GetString( -1988565639),  ResourceStrings.GetString( -1988565750),  ResourceStrings.GetString( -1988565737),  ResourceStrings.GetString( -1988565728),  ResourceStrings.GetString( -1988565715),  ResourceStrings.GetString( -1988565698),  ResourceStrings.GetString( -1988565813),  ResourceStrings.GetString( -1988565804),  ResourceStrings.GetString( -1988565791),  ResourceStrings.GetString( -1988565774),  ResourceStrings.GetString( -1988565761),  ResourceStrings.GetString( -1988565880),  ResourceStrings.GetString( -1988565867),  ResourceStrings.GetString( -1988565850),  ResourceStrings.GetString( -1988565837),  ResourceStrings.GetString( -1988565828),  ResourceStrings.GetString( -1988565943),  ResourceStrings.GetString( -1988565926)
		};
    /// <summary>
    /// 44 rows by 62 columns, matching the row limit checked in BuildCodewords and the column limit
    /// checked in BuildPatterns.
    /// </summary>
    private int[,] codewords = new int[44, 62];
    /// <summary>
    /// Code set each row starts in, chosen when a row begins; it selects the set symbol and the
    /// indicator formula in BuildPatterns.
    /// </summary>
    private CodeSet[] rowCodeSets = new CodeSet[44];

    public CodablockFBarcode() : base()
    {
        // EncodeRows divides this bar height by the module width to get each row's height in
        // modules.
        base.SetBarHeight(0.15);
    }

    private static string validPattern;

    static CodablockFBarcode()
    {
        // Loaded once for all instances. Regex.IsMatch succeeds when the pattern matches anywhere
        // in the string, so whole-content validation depends on how the pattern is anchored.
        CodablockFBarcode.validPattern = ResourceStrings.GetString( -1988565916);
    }
    public int GetEncodedRows()
    {
        return this.encodedRows;
    }
    /// <summary>
    /// Both checks run before base.ResetShapes and EncodeRows, so empty or rejected content throws
    /// before any rectangle is added.
    /// </summary>
    internal override void ResetShapes()
    {
        if (base.GetContent() == null || base.GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }


        if (!this.IsValidInput(base.GetContent()))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.ResetShapes();
        this.EncodeRows();

    }

    public bool IsValidInput(string b)
    {
        return Regex.IsMatch(b, CodablockFBarcode.validPattern);
    }
    /// <summary>
    /// Lays rows out top to bottom in module units, starting at y = 1 so the top line can sit at y
    /// = 0. Every coordinate is later multiplied by the module width.
    /// </summary>
    protected virtual void EncodeRows()
    {
        this.BuildPatterns(base.GetContent());

        this.encodedRows = this.rowCount;
        int x = 0;
        int rowHeight = 1;
        List<int> xs = new List<int>();
        int y = 1;
        List<int> ys = new List<int>();
        List<int> widths = new List<int>();
        List<int> heights = new List<int>();
        int maxWidth = 0;
        for (int j = 0; j < this.rowCount; j++)
        {
            // Characters at even positions of a row string are bars and odd ones are spaces; only
            // bars produce rectangles, but both advance x.
            bool isBar = true;
            x = 0;
            for (int m = 0; m < this.rowPatterns[j].Length; m++)
            {
                int width;
                if (isBar)
                {
                    isBar = false;
                    width = this.rowPatterns[j][m] - '0';
                    // Recomputed for each bar but gives the same value every time; for example, a
                    // bar height of 0.15 and a module width of 0.01 give 15 modules.
                    rowHeight = (int)Math.Round((double)(base.GetBarHeight() / base.GetModuleWidth()), 0, MidpointRounding.AwayFromZero);
                    // Zero-width elements add no rectangle, and a row height that rounds to 0
                    // suppresses every bar.
                    if ((width != 0) && (rowHeight != 0))
                    {
                        xs.Add(x);
                        ys.Add(y);
                        widths.Add(width);
                        heights.Add(rowHeight);
                    }
                    // maxWidth holds the right edge of the widest bar seen so far across all rows,
                    // and sets the width of the separators and outer lines.
                    if ((x + width) > maxWidth)
                    {
                        maxWidth = x + width;
                    }
                }
                else
                {
                    isBar = true;
                }
                x += this.rowPatterns[j][m] - '0';
            }
            // Rows are stacked without gaps; a row with no bar elements still advances by the last
            // computed height, which starts at 1.
            y += rowHeight;
            this.totalHeight = y;
            // Adds a one-module line between rows, placed on the last module line of the row just
            // drawn; for maxWidth 200 it runs from x 11 to x 187.
            if (j != (this.rowCount - 1))
            {
                xs.Add(11);
                ys.Add(y - 1);
                widths.Add(maxWidth - 0x18);
                heights.Add(1);
            }
        }
        // Full-width lines at the very top and on the last module line of the final row frame the
        // symbol.
        xs.Add(0);
        ys.Add(0);
        widths.Add(maxWidth);
        heights.Add(1);
        xs.Add(0);
        ys.Add(y - 1);
        widths.Add(maxWidth);
        heights.Add(1);
        this.totalHeight++;
        for (int i = 0; i < xs.Count; i++)
        {
            // Heights are scaled by the module width just like widths, so bar height is
            // effectively measured in modules.
            double xPos = xs[i] * base.GetModuleWidth();
            double yPos = ys[i] * base.GetModuleWidth();
            double deviceWidth = widths[i] * base.GetModuleWidth();
            double deviceHeight = heights[i] * base.GetModuleWidth();
            base.AddRectangleFilled(xPos, yPos, deviceWidth, deviceHeight, true);
        }
        base.GetProperties().Add(ResourceStrings.GetString( -1988565895), this.encodedRows);
    }

    /// <summary>
    /// Maps a byte to its code set A value: 0x20 to 0x5f become 0 to 63 ('A' 0x41 gives 33), and
    /// others gain 0x40 (0x0D gives 77). Bytes 0x80 to 0x87, apart from 0x84, return fixed values
    /// from 96 to 102.
    /// </summary>
    private byte EncodeCodeA(byte value)
    {
        switch (value)
        {
            case 0x84:
            default:
                if ((value >= 0x20) && (value <= 0x5f))
                {
                    return (byte)(value - 0x20);
                }
                return (byte)(value + 0x40);

            case 0x85:
                return 100;

            case 0x83:
                return 0x65;

            case 0x80:
                return 0x66;

            case 0x81:
                return 0x61;

            case 130:
                return 0x60;

            case 0x86:
                return 0x63;

            case 0x87:
                return 0x62;
        }
    }

    /// <summary>
    /// Maps a byte to its code set B value by subtracting 0x20 ('a' 0x61 gives 65), with bytes 0x80
    /// to 0x87, apart from 0x85, returning fixed values from 96 to 102.
    /// </summary>
    private byte EncodeCodeB(byte value)
    {
        switch (value)
        {
            case 0x80:
                return 0x66;

            case 0x81:
                return 0x61;

            case 130:
                return 0x60;

            case 0x83:
                return 100;

            case 0x84:
                return 0x65;

            case 0x86:
                return 0x63;

            case 0x87:
                return 0x62;

            case 0x85:
            default:
                return (byte)(value - 0x20);
        }
    }

    /// <summary>
    /// Combines two ASCII digits into one value from 0 to 99 ('4','2' gives 42); 0x80, 0x84 and
    /// 0x85 return fixed values instead.
    /// </summary>
    private byte EncodeCodeC(byte value, byte next)
    {
        if (value == 0x80)
        {
            return 0x66;
        }
        if (value == 0x84)
        {
            return 0x65;
        }
        if (value == 0x85)
        {
            return 100;
        }
        return (byte)((10 * (value - 0x30)) + (next - 0x30));
    }

    private byte EncodeInCodeSet(CodeSet codeSet, byte value, byte next)
    {
        if ((codeSet == CodeSet.A))
        {
            return this.EncodeCodeA(value);
        }
        if ((codeSet == CodeSet.B))
        {
            return this.EncodeCodeB(value);
        }
        return this.EncodeCodeC(value, next);
    }

    /// <summary>
    /// Turns a check value from 0 to 85 into a codeword of the final code set. In A it goes through
    /// EncodeCodeA (40 gives 8, 5 gives 69). In B, 0 to 31 become 64 to 95, 32 to 47 become 0 to
    /// 15, and 48 to 85 become 26 to 63. In C, splitting into two digits and recombining returns
    /// the value unchanged.
    /// </summary>
    private byte EncodeCheckValue(int value, CodeSet codeSet)
    {
        if ((codeSet == CodeSet.A))
        {
            return this.EncodeCodeA((byte)value);
        }
        if ((codeSet == CodeSet.B))
        {
            if (value <= 0x1f)
            {
                return this.EncodeCodeB((byte)(value + 0x60));
            }
            if (value <= 0x2f)
            {
                return this.EncodeCodeB((byte)value);
            }
            return this.EncodeCodeB((byte)(value + 10));

        }
        return this.EncodeCodeC((byte)((value / 10) + 0x30), (byte)((value % 10) + 0x30));
    }

    /// <summary>
    /// Gives the A or B value of a byte, folding the upper half onto the lower half: below 0x20
    /// adds 64, 0x20 to 0x7f subtracts 32 (0x61 gives 65), 0x80 to 0x9f gives 64 to 95, and 0xa0
    /// and up gives 0 to 95 (0xE9 gives 73).
    /// </summary>
    private int GetCodeValue(int value)
    {
        if (value < 0x20)
        {
            return value + 0x40;
        }
        if (value <= 0x7f)
        {
            return value - 0x20;
        }
        if ((value >= 0x80) && (value <= 0x9f))
        {
            return (value - 0x80) + 0x40;
        }
        return (value - 0x80) - 0x20;
    }

    /// <summary>
    /// Builds rowPatterns from the content. Weighting and the row and column estimate must come
    /// before BuildCodewords, which reads columns; check values and indicators must come after it,
    /// because they need the final rows and lastCodeSet.
    /// </summary>
    protected void BuildPatterns(string b)
    {
        int[] rowIndicators = new int[44];
        int[] rowChecksums = new int[44];
        // indicators is only another name for rowIndicators; both refer to the same array.
        int[] indicators = rowIndicators;
        this.lastCodeSet = CodeSet.A;
        this.data.Clear();
        // The content is converted with the encoding named by the resource string, so each
        // character becomes the bytes that encoding produces.
        this.data.AddRange(Encoding.GetEncoding(ResourceStrings.GetString( -1988564014)).GetBytes(b));
        this.data.Add(0);
        // count excludes the trailing 0, and content longer than 0x1542 (5442) bytes is refused
        // before any layout work.
        int count = this.data.Count - 1;
        if (count > 0x1542)
        {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }
        // Weight adds 1 per change of character class, 1 per non-digit, 0.5 per digit and 1 more
        // per byte above 0x7f. For "AB12" this gives 1 + 1 + (1 + 0.5) + 0.5 = 4.
        double weight = 0.0;
        CharClass previousClass = CharClass.Common;
        for (int i = 0; i < count; i++)
        {
            CharClass charClass = this.Classify(this.data[i]);
            if (charClass != previousClass)
            {
                weight += 1.0;
            }
            if (charClass != CharClass.Digit)
            {
                weight += 1.0;
            }
            else
            {
                weight += 0.5;
            }
            if (this.data[i] > 0x7f)
            {
                weight += 1.0;
            }
            previousClass = charClass;
        }
        // Adding 0.5 before the cast rounds to the nearest integer. For weight 4, sqrt(6 / 1.45)
        // is about 2.03, so rows = 2 and columns = 6 / 2 = 3, which is then raised to 4.
        this.rows = (int)(0.5 + Math.Sqrt((weight + 2.0) / 1.45));
        if (this.rows < 2)
        {
            this.rows = 2;
        }
        if (this.rows > 0x2c)
        {
            this.rows = 0x2c;
        }
        this.columns = ((int)(weight + 2.0)) / this.rows;
        if (this.columns < 4)
        {
            this.columns = 4;
        }
        // Rows are capped at 44 first, so the column count can only exceed 62 when the weight
        // passes about 44 * 62.
        if (this.columns > 0x3e)
        {
            throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
        }
        this.BuildCodewords();
        int sum1 = 0;
        int sum2 = 0;
        // Both sums use raw bytes, not codewords: sum1 weights byte i by i + 1 and sum2 by i. For
        // "AB", sum1 = 65 + 2 * 66 = 197, giving 197 % 86 = 25, and sum2 = 66, giving 66.
        for (int i = 0; i < count; i++)
        {
            if (this.data[i] == this.fnc1)
            {
                sum1 += (i + 1) * 0x1d;
                sum2 += i * 0x1d;
            }
            else
            {
                sum1 += (i + 1) * this.data[i];
                sum2 += i * this.data[i];
            }
        }
        int check1 = sum1 % 0x56;
        int check2 = sum2 % 0x56;
        check1 = this.EncodeCheckValue(check1, this.lastCodeSet);
        check2 = this.EncodeCheckValue(check2, this.lastCodeSet);
        // BuildCodewords stops padding when two cells remain, leaving the last two columns of the
        // final row for these values.
        this.codewords[this.rows - 1, this.columns - 2] = check1;
        this.codewords[this.rows - 1, this.columns - 1] = check2;
        // The first row's indicator encodes the row count: rows - 2 in set C, otherwise rows + 62
        // wrapped past 95. Two rows give 64, and 40 rows give 102 - 95 = 7.
        if (this.rowCodeSets[0] == CodeSet.C)
        {
            indicators[0] = this.rows - 2;
        }
        else
        {
            indicators[0] = this.rows + 0x3e;
            if (indicators[0] > 0x5f)
            {
                indicators[0] -= 0x5f;
            }
        }
        // Later rows encode their own index: j + 42 in set C, j + 10 below row 6 and j + 20 from
        // row 6 on. Row 3 outside C gives 13, and row 7 gives 27.
        for (int j = 1; j < this.rows; j++)
        {
            if (this.rowCodeSets[j] == CodeSet.C)
            {
                indicators[j] = j + 0x2a;
            }
            else if (j < 6)
            {
                indicators[j] = j + 10;
            }
            else
            {
                indicators[j] = j + 20;
            }
        }
        // Each row checksum weights the leading value 103 and the set symbol (98, 100 or 99) by 1,
        // the indicator by 2 and column m by m + 3, then takes the sum modulo 103, so the result
        // indexes the table.
        for (int k = 0; k < this.rows; k++)
        {
            int checksum = 0x67;
            switch (this.rowCodeSets[k])
            {
                case CodeSet.A:
                    checksum += 0x62;
                    break;

                case CodeSet.B:
                    checksum += 100;
                    break;

                case CodeSet.C:
                    checksum += 0x63;
                    break;
            }
            checksum += 2 * indicators[k];
            for (int m = 0; m < this.columns; m++)
            {
                checksum += (m + 3) * this.codewords[k, m];
            }
            rowChecksums[k] = checksum % 0x67;
        }
        this.rowCount = this.rows;
        this.rowPatterns = new string[this.rowCount];
        this.rowHeights = new int[this.rowCount];
        // Each row string concatenates, in order, the pattern for 0x67, the set symbol used in the
        // checksum, the indicator, every data codeword, the row checksum and the pattern for 0x6a.
        for (int n = 0; n < this.rows; n++)
        {
            string pattern = string.Empty;
            pattern += this.patterns[0x67];
            switch (this.rowCodeSets[n])
            {
                case CodeSet.A:
                    pattern += this.patterns[0x62];
                    break;

                case CodeSet.B:
                    pattern += this.patterns[100];
                    break;

                case CodeSet.C:
                    pattern += this.patterns[0x63];
                    break;
            }
            pattern += this.patterns[indicators[n]];
            for (int m = 0; m < this.columns; m++)
            {
                pattern += this.patterns[this.codewords[n, m]];
            }
            pattern += this.patterns[rowChecksums[n]];
            pattern += this.patterns[0x6a];
            this.rowPatterns[n] = pattern;
            this.rowHeights[n] = 15;
        }
        this.totalHeight = this.rows * 15;
    }

    /// <summary>
    /// Sorts bytes into the classes that drive code set choice. 0 to 0x1f and 0x80 to 0x9f are
    /// control, '0' to '9' are digits, 0x60 to 0x7f and 0xe0 to 0xff are lower case, and the rest
    /// are common. The trailing 0 therefore counts as control and ends every digit run.
    /// </summary>
    private CharClass Classify(int value)
    {
        if (value == this.fnc1)
        {
            return CharClass.Common;
        }
        if (value <= 0x1f)
        {
            return CharClass.ControlChar;
        }
        if ((value >= 0x30) && (value <= 0x39))
        {
            return CharClass.Digit;
        }
        if (value <= 0x5f)
        {
            return CharClass.Common;
        }
        if (value <= 0x7f)
        {
            return CharClass.LowerCase;
        }
        if (value <= 0x9f)
        {
            return CharClass.ControlChar;
        }
        if (value <= 0xdf)
        {
            return CharClass.Common;
        }
        return CharClass.LowerCase;
    }

    /// <summary>
    /// Fills codewords row by row from data, switching code sets as characters need and padding the
    /// end. Relies on the sentinel 0 byte after the content so that look-ahead reads of pos + 1 stay
    /// in the list; pos + 2 is read only when pos + 1 is content.
    /// </summary>
    private void BuildCodewords()
    {
        int row = 0;
        bool done = false;
        int lastIndex = this.data.Count - 1;
        int pos = 0;
        CodeSet codeSet = CodeSet.A;
        int col = 0;
        int remaining = 0;
        do
        {
            bool handled = false;
            // At the start of each row, remaining is reset and the row's start set is picked from
            // the next unread byte.
            if (col == 0)
            {
                remaining = this.columns;
                codeSet = this.GetStartCodeSet(pos);
                this.rowCodeSets[row] = codeSet;
            }
            if (this.data[pos] == this.fnc1)
            {
                this.codewords[row, col] = 0x66;
                col++;
                remaining--;
                pos++;
                handled = true;
            }
            // With two or fewer cells left, a character needing a prefix plus its own value is not
            // started; a single set-change value fills a cell and pos is left alone, so the
            // character moves to the next row. Digits in A or B are still written one per cell.
            if (!handled && (remaining <= 2))
            {
                switch (codeSet)
                {
                    case CodeSet.A:
                        if (this.Classify(this.data[pos]) == CharClass.Digit)
                        {
                            this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                            col++;
                            remaining--;
                            pos++;
                            handled = true;
                        }
                        // In A with one cell left, a lower-case byte gets only the value 100, and
                        // the byte itself is encoded on the next row.
                        if ((this.Classify(this.data[pos]) == CharClass.LowerCase) && (remaining == 1))
                        {
                            this.codewords[row, col] = 100;
                            col++;
                            remaining--;
                            handled = true;
                        }

                        // Bytes from 0xe0 up need two prefixes in A, so 100 (and 0x65 if exactly
                        // one cell then remains) is written without consuming the byte.
                        if ((this.data[pos] >= 0xe0) && !handled)
                        {
                            this.codewords[row, col] = 100;
                            col++;
                            remaining--;
                            if (remaining == 1)
                            {
                                this.codewords[row, col] = 0x65;
                                col++;
                                remaining--;
                            }
                            handled = true;
                        }
                        if (((this.data[pos] >= 0x80) && !handled) && (remaining == 1))
                        {
                            this.codewords[row, col] = 100;
                            col++;
                            remaining--;
                            handled = true;
                        }
                        break;

                    // B mirrors the A case: a control byte with one cell left, or any byte from
                    // 0x80 to 0x9f, gets 0x65 prefixes without being consumed.
                    case CodeSet.B:
                        if (this.Classify(this.data[pos]) == CharClass.Digit)
                        {
                            this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                            col++;
                            remaining--;
                            pos++;
                            handled = true;
                        }
                        if ((this.Classify(this.data[pos]) == CharClass.ControlChar) && (remaining == 1))
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                            handled = true;
                        }
                        if ((this.data[pos] >= 0x80) && (this.data[pos] <= 0x9f) && !handled)
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                            if (remaining == 1)
                            {
                                this.codewords[row, col] = 100;
                                col++;
                                remaining--;
                            }
                            handled = true;
                        }
                        if (((this.data[pos] >= 160) && !handled) && (remaining == 1))
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                            handled = true;
                        }
                        break;
                    // In C, a lone digit or a non-digit with one cell left gets 0x65 and waits for
                    // the next row. The one-ahead read at pos + 1 can land on the trailing 0,
                    // which is not a digit.
                    case CodeSet.C:
                        if ((this.Classify(this.data[pos]) != CharClass.Digit) && (remaining == 1))
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                            handled = true;
                        }
                        if (((this.Classify(this.data[pos]) == CharClass.Digit) && (this.Classify(this.data[pos + 1]) != CharClass.Digit)) && (remaining == 1))
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                            handled = true;
                        }
                        if ((this.data[pos] >= 0x80) && !handled)
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                            if (remaining == 1)
                            {
                                this.codewords[row, col] = 100;
                                col++;
                                remaining--;
                            }
                            handled = true;
                        }
                        break;
                }
            }
            // Common and control bytes are written directly in A, with 0x65 first for bytes of
            // 0x80 and above; for example, 0xC1 becomes 0x65 followed by 33.
            if (!handled && ((this.Classify(this.data[pos]) == CharClass.Common) || (this.Classify(this.data[pos]) == CharClass.ControlChar)))
            {
                if (codeSet == CodeSet.A)
                {
                    if (this.data[pos] >= 0x80)
                    {
                        this.codewords[row, col] = 0x65;
                        col++;
                        remaining--;
                    }
                    this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                    col++;
                    remaining--;
                    pos++;
                    handled = true;
                }
            }
            // Common and lower-case bytes are written directly in B, with 100 first for bytes of
            // 0x80 and above.
            if (!handled && ((this.Classify(this.data[pos]) == CharClass.Common) || (this.Classify(this.data[pos]) == CharClass.LowerCase)))
            {
                if (codeSet == CodeSet.B)
                {
                    if (this.data[pos] >= 0x80)
                    {
                        this.codewords[row, col] = 100;
                        col++;
                        remaining--;
                    }
                    this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                    col++;
                    remaining--;
                    pos++;
                    handled = true;
                }
            }
            // Two digits in C pack into one value ("12" gives 12) and pos moves by two; a final
            // single digit fails the pair test because the next byte is the trailing 0.
            if (((!handled && (this.Classify(this.data[pos]) == CharClass.Digit)) && (this.Classify(this.data[pos + 1]) == CharClass.Digit)) && (codeSet == CodeSet.C))
            {
                this.codewords[row, col] = ((this.data[pos] - 0x30) * 10) + (this.data[pos + 1] - 0x30);
                col++;
                remaining--;
                pos += 2;
                handled = true;
            }
            // Digits in A or B are only reached here with at least three cells left, because the
            // two-cell branch above already takes them, so a switch to C plus a digit pair always
            // fits.
            if (!handled && ((codeSet == CodeSet.A) || (codeSet == CodeSet.B)))
            {
                if ((this.Classify(this.data[pos]) == CharClass.Digit) || (this.data[pos] == this.fnc1))
                {
                    int digitCount = 0;
                    int offset = 0;
                    bool isFnc1 = false;
                    do
                    {
                        digitCount++;
                        if (this.data[pos + offset] == this.fnc1)
                        {
                            digitCount++;
                        }
                        offset++;
                        isFnc1 = this.data[pos + offset] == this.fnc1;
                    }
                    while (this.Classify(this.data[pos + offset]) == CharClass.Digit || isFnc1);
                    // After the decrement, digitCount is the run length minus one, so the test
                    // below needs a run of at least five digits.
                    digitCount--;
                    if (digitCount >= 4)
                    {
                        // An even run length switches to C at once: "123456" gives 0x63 and then
                        // 12. An odd run writes one digit first, so seven digits become one single
                        // digit and then a switch for the remaining six.
                        if ((digitCount % 2) == 1)
                        {
                            this.codewords[row, col] = 0x63;
                            col++;
                            remaining--;
                            this.codewords[row, col] = ((this.data[pos] - 0x30) * 10) + (this.data[pos + 1] - 0x30);
                            col++;
                            remaining--;
                            pos += 2;
                            codeSet = CodeSet.C;
                        }
                        else
                        {
                            this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                            col++;
                            remaining--;
                            pos++;
                        }
                        handled = true;
                    }
                    else
                    {
                        this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                        col++;
                        remaining--;
                        pos++;
                        handled = true;
                    }
                }
            }
            // A control byte in B gets the shift value 0x62 and stays in B when the next byte is
            // 0x60 to 0x7f. Otherwise it gets 0x65 and later bytes are encoded in A.
            if ((!handled && (codeSet == CodeSet.B)) && (this.Classify(this.data[pos]) == CharClass.ControlChar))
            {
                if ((this.data[pos + 1] >= 0x60) && (this.data[pos + 1] <= 0x7f))
                {
                    this.codewords[row, col] = 0x62;
                    col++;
                    remaining--;
                    if (this.data[pos] >= 0x80)
                    {
                        this.codewords[row, col] = 100;
                        col++;
                        remaining--;
                    }
                    this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                    col++;
                    remaining--;
                    pos++;
                }
                else
                {
                    this.codewords[row, col] = 0x65;
                    col++;
                    remaining--;
                    if (this.data[pos] >= 0x80)
                    {
                        this.codewords[row, col] = 100;
                        col++;
                        remaining--;
                    }
                    this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                    col++;
                    remaining--;
                    pos++;
                    codeSet = CodeSet.A;
                }
                handled = true;
            }
            if ((!handled && (codeSet == CodeSet.A)) && (this.Classify(this.data[pos]) == CharClass.LowerCase))
            {
                // A single lower-case byte between control bytes is shifted with 0x62 and the row
                // stays in A; otherwise 100 switches to B. Checking pos + 1 < lastIndex keeps the
                // pos + 2 read within the content.
                if ((pos + 1 < lastIndex) && (this.Classify(this.data[pos + 1]) == CharClass.ControlChar) && (this.Classify(this.data[pos + 2]) == CharClass.LowerCase))
                {
                    this.codewords[row, col] = 0x62;
                    col++;
                    remaining--;
                    if (this.data[pos] >= 0x80)
                    {
                        this.codewords[row, col] = 0x65;
                        col++;
                        remaining--;
                    }
                    this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                    col++;
                    remaining--;
                    pos++;
                }
                else
                {
                    this.codewords[row, col] = 100;
                    col++;
                    remaining--;
                    if (this.data[pos] >= 0x80)
                    {
                        this.codewords[row, col] = 0x65;
                        col++;
                        remaining--;
                    }
                    this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                    col++;
                    remaining--;
                    pos++;
                    codeSet = CodeSet.B;
                }
                handled = true;
            }
            // Leaving C when no digit pair follows: control bytes switch to A with 0x65 and others
            // to B with 100. A byte of 0x80 or above takes a second copy of that same value before
            // its own.
            if (!handled && (codeSet == CodeSet.C))
            {
                if ((this.Classify(this.data[pos]) != CharClass.Digit) || (this.Classify(this.data[pos + 1]) != CharClass.Digit))
                {
                    if (this.Classify(this.data[pos]) == CharClass.ControlChar)
                    {
                        this.codewords[row, col] = 0x65;
                        col++;
                        remaining--;
                        if (this.data[pos] >= 0x80)
                        {
                            this.codewords[row, col] = 0x65;
                            col++;
                            remaining--;
                        }
                        this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                        col++;
                        remaining--;
                        pos++;
                        codeSet = CodeSet.A;
                    }
                    else
                    {
                        this.codewords[row, col] = 100;
                        col++;
                        remaining--;
                        if (this.data[pos] >= 0x80)
                        {
                            this.codewords[row, col] = 100;
                            col++;
                            remaining--;
                        }
                        this.codewords[row, col] = this.GetCodeValue(this.data[pos]);
                        col++;
                        remaining--;
                        pos++;
                        codeSet = CodeSet.B;
                    }
                    handled = true;
                }
            }
            // Once all content is consumed, the row is padded by alternating 0x63 and 100 (each
            // flipping the tracked set) until two cells remain. With four columns and four cells
            // free, this writes 0x63 then 100 and leaves lastCodeSet as B.
            if (pos == lastIndex)
            {
                if (remaining == 1)
                {
                    if ((codeSet == CodeSet.A) || (codeSet == CodeSet.B))
                    {
                        this.codewords[row, col] = 0x63;
                        codeSet = CodeSet.C;
                    }
                    else
                    {
                        this.codewords[row, col] = 100;
                        codeSet = CodeSet.B;
                    }
                    col++;
                    remaining--;
                }
                // A row filled exactly by the last character or by the single filler opens a new
                // row in A, so the check values always get two free cells.
                if (remaining == 0)
                {
                    col = 0;
                    remaining = this.columns;
                    row++;
                    this.rowCodeSets[row] = CodeSet.A;
                    codeSet = CodeSet.A;
                }
                if (remaining > 2)
                {
                    do
                    {
                        if ((codeSet == CodeSet.A) || (codeSet == CodeSet.B))
                        {
                            this.codewords[row, col] = 0x63;
                            codeSet = CodeSet.C;
                        }
                        else
                        {
                            this.codewords[row, col] = 100;
                            codeSet = CodeSet.B;
                        }
                        col++;
                        remaining--;
                    }
                    while (remaining > 2);
                }
                done = true;
                this.lastCodeSet = codeSet;
            }
            else if (remaining <= 0)
            {
                // remaining is reset by the start-of-row step on the next pass; more than 44 rows
                // throws.
                col = 0;
                row++;
                if (row > 0x2b)
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }
        }
        while (!done);
        // When everything fits in the first row, a second row of alternating fillers is produced,
        // so the symbol has two rows and the check values land in row 1.
        if (row == 0)
        {
            for (int j = col; j <= this.columns; j++)
            {
                if ((codeSet == CodeSet.A) || (codeSet == CodeSet.B))
                {
                    this.codewords[row, j] = 0x63;
                    codeSet = CodeSet.C;
                }
                else
                {
                    this.codewords[row, j] = 100;
                    codeSet = CodeSet.B;
                }
            }
            row++;
            this.rowCodeSets[row] = CodeSet.A;
            codeSet = CodeSet.A;
            for (int i = 0; i <= (this.columns - 2); i++)
            {
                if ((codeSet == CodeSet.A) || (codeSet == CodeSet.B))
                {
                    this.codewords[row, i] = 0x63;
                    codeSet = CodeSet.C;
                    continue;
                }
                this.codewords[row, i] = 100;
                codeSet = CodeSet.B;
            }
        }
        // Replaces the estimate from BuildPatterns; the indicator and pattern loops there run only
        // over these rows.
        this.rows = row + 1;
    }

    /// <summary>
    /// Picks a row's start set from one byte: digits start in C, control bytes and 0x80 to 160 in
    /// A, and everything else in B. The trailing 0 gives A.
    /// </summary>
    private CodeSet GetStartCodeSet(int index)
    {
        if ((this.data[index] >= 0x30) && (this.data[index] <= 0x39))
        {
            return CodeSet.C;
        }
        if ((this.data[index] >= 0x80) && (this.data[index] <= 160))
        {
            return CodeSet.A;
        }
        if ((this.data[index] >= 0) && (this.data[index] <= 0x1f))
        {
            return CodeSet.A;
        }
        return CodeSet.B;
    }

    /// <summary>
    /// Always reports valid; content checks happen in ResetShapes through IsValidInput.
    /// </summary>
    public override bool IsDataValid()
    {
        return true;
    }
}
