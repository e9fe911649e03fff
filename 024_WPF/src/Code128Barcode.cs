using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

//Stacked barcode made of several rows of Code128 characters
internal partial class Code128Barcode : BarcodeSymbology
{
    //used to hold the amount of encoded rows
    private int encodedRowCount;

    //used to holds the Encoded String
    private List<Byte> dataBytes = new List<byte>();

    //constant used for function 2
    private int function2 = -1;

    //holds the bar/space pattern of each row
    string[] rowPatterns;

    //used to hold the amount of rows in rowPatterns
    int patternRowCount;

    //used to hold the widths of each character in out
    int[] rowWidths;

    //used to hold the total character widths ONLY USED FOR TEMP VARIABLES PLEASE USE DIRECTLY
    int symbolLength;

    private int barcodeWidth;

    //amount of characters in each row
    private int columns;

    //amount of rows
    private int rows;

    //active subset at the end of the encoding
    private CodeSet lastCodeSet;

    //subset each row starts with
    private CodeSet[] rowCodeSets = new CodeSet[44];

    //Holds all the bars
    string[] barPatterns = { StringTable.GetCachedString(-809524843), StringTable.GetCachedString(-809525152), StringTable.GetCachedString(-809525133), StringTable.GetCachedString(-809525122), StringTable.GetCachedString(-809525175), StringTable.GetCachedString(-809525164), StringTable.GetCachedString(-809525209), StringTable.GetCachedString(-809525198), StringTable.GetCachedString(-809525187), StringTable.GetCachedString(-809525240), StringTable.GetCachedString(-809525221), StringTable.GetCachedString(-809525018), StringTable.GetCachedString(-809525007), StringTable.GetCachedString(-809524996), StringTable.GetCachedString(-809525041), StringTable.GetCachedString(-809525030), StringTable.GetCachedString(-809525083), StringTable.GetCachedString(-809525072), StringTable.GetCachedString(-809525117), StringTable.GetCachedString(-809525106), StringTable.GetCachedString(-809525095), StringTable.GetCachedString(-809523356), StringTable.GetCachedString(-809523337), StringTable.GetCachedString(-809523390), StringTable.GetCachedString(-809523379), StringTable.GetCachedString(-809523368), StringTable.GetCachedString(-809523413), StringTable.GetCachedString(-809523402), StringTable.GetCachedString(-809523455), StringTable.GetCachedString(-809523444), StringTable.GetCachedString(-809523425), StringTable.GetCachedString(-809523222), StringTable.GetCachedString(-809523211), StringTable.GetCachedString(-809523264), StringTable.GetCachedString(-809523245), StringTable.GetCachedString(-809523234), StringTable.GetCachedString(-809523287), StringTable.GetCachedString(-809523276), StringTable.GetCachedString(-809523321), StringTable.GetCachedString(-809523310), StringTable.GetCachedString(-809523299), StringTable.GetCachedString(-809523608), StringTable.GetCachedString(-809523589), StringTable.GetCachedString(-809523642), StringTable.GetCachedString(-809523631), StringTable.GetCachedString(-809523620), StringTable.GetCachedString(-809523665), StringTable.GetCachedString(-809523654), StringTable.GetCachedString(-809523707), StringTable.GetCachedString(-809523696), StringTable.GetCachedString(-809523485), StringTable.GetCachedString(-809523474), StringTable.GetCachedString(-809523463), StringTable.GetCachedString(-809523516), StringTable.GetCachedString(-809523497), StringTable.GetCachedString(-809523550), StringTable.GetCachedString(-809523539), StringTable.GetCachedString(-809523528), StringTable.GetCachedString(-809523573), StringTable.GetCachedString(-809523562), StringTable.GetCachedString(-809523871), StringTable.GetCachedString(-809523860), StringTable.GetCachedString(-809523841), StringTable.GetCachedString(-809523894), StringTable.GetCachedString(-809523883), StringTable.GetCachedString(-809523936), StringTable.GetCachedString(-809523917), StringTable.GetCachedString(-809523906), StringTable.GetCachedString(-809523959), StringTable.GetCachedString(-809523948), StringTable.GetCachedString(-809523737), StringTable.GetCachedString(-809523726), StringTable.GetCachedString(-809523715), StringTable.GetCachedString(-809523768), StringTable.GetCachedString(-809523749), StringTable.GetCachedString(-809523802), StringTable.GetCachedString(-809523791), StringTable.GetCachedString(-809523780), StringTable.GetCachedString(-809523825), StringTable.GetCachedString(-809523814), StringTable.GetCachedString(-809524123), StringTable.GetCachedString(-809524112), StringTable.GetCachedString(-809524157), StringTable.GetCachedString(-809524146), StringTable.GetCachedString(-809524135), StringTable.GetCachedString(-809524188), StringTable.GetCachedString(-809524169), StringTable.GetCachedString(-809524222), StringTable.GetCachedString(-809524211), StringTable.GetCachedString(-809524200), StringTable.GetCachedString(-809523989), StringTable.GetCachedString(-809523978), StringTable.GetCachedString(-809524031), StringTable.GetCachedString(-809524020), StringTable.GetCachedString(-809524001), StringTable.GetCachedString(-809524054), StringTable.GetCachedString(-809524043), StringTable.GetCachedString(-809524096), StringTable.GetCachedString(-809524077), StringTable.GetCachedString(-809524066), StringTable.GetCachedString(-809518231), StringTable.GetCachedString(-809518220), StringTable.GetCachedString(-809518265), StringTable.GetCachedString(-809518254), StringTable.GetCachedString(-809518243), StringTable.GetCachedString(-809518296), StringTable.GetCachedString(-809518277) };

    /// <summary>
    /// Contains the encoded values as a two dimentional array
    /// </summary>
    private int[,] codewords = new int[44, 62];

    /// <summary>
    /// Default Constructor
    /// </summary>
    public Code128Barcode()
    {
        SetBarHeight(0.15);
    }

    private static string validPattern = StringTable.GetCachedString(-809518331);

    /// <summary>
    /// returns the amount of encoded rows
    /// </summary>
    /// <returns></returns>
    public int GetEncodedRowCount()
    {
        return encodedRowCount;
    }

    #region implementation of abstract class BarcodeSymbology

    internal override void ResetElements()
    {
        // Empty text is rejected before validation and encoding run.
        if (GetText() == null || string.IsNullOrEmpty(GetText()))
        {
            throw new BarcodeException(10000);
        }

        if (!IsValidInput(GetText()))
        {
            throw new BarcodeException(11000);
        }

        base.ResetElements();

        RenderRows();
    }

    #endregion

    /// <summary>
    /// Determines whether the data matches the allowed input pattern
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool IsValidInput(string data)
    {
        return Regex.IsMatch(data, validPattern);
    }

    #region Extra Functions

    //Adds the bars of every row, the row separators and the top and bottom borders
    //Positions and sizes are counted in modules and scaled by the module width
    protected virtual void RenderRows()
    {
        int index;
        int y;
        int x;
        BuildSymbols(GetText());
        encodedRowCount = patternRowCount;
        List<int> barX = new List<int>();

        List<int> barY = new List<int>();
        List<int> barWidth = new List<int>();
        List<int> barHeight = new List<int>();
        int maxWidth;

        //contains the row height in modules
        int rowHeight;

        maxWidth = 0;
        // The first row starts at module 1, below the one module top border.
        y = 1;
        rowHeight = 1;
        for (index = 0; index < patternRowCount; index++)
        {
            //every other element of the pattern is a bar
            bool isBar = true;

            //used to save the postion X of the current element
            x = 0;

            for (int position = 0; position < rowPatterns[index].Length; position++)
            {
                if (isBar)
                {
                    isBar = false;

                    // Row height is the bar height divided by the module width, rounded half away
                    // from zero; a height of zero draws no bars in the row.
                    rowHeight = (int)Math.Round((double)GetBarHeight() / GetModuleWidth(), 0, MidpointRounding.AwayFromZero);
                    // Pattern characters are digit widths, so subtracting 48 ('0') gives the width
                    // in modules.
                    if ((rowPatterns[index][position] - 48) != 0 && rowHeight != 0)
                    {
                        barX.Add(x);
                        barY.Add(y);
                        barWidth.Add(rowPatterns[index][position] - 48);
                        barHeight.Add(rowHeight);
                    }
                    if (x + (rowPatterns[index][position] - 48) > maxWidth)
                    {
                        maxWidth = x + ((rowPatterns[index][position] - 48));
                    }
                }
                else
                {
                    isBar = true;
                }

                x = x + ((rowPatterns[index][position] - 48));

            }
            y = y + rowHeight;
            symbolLength = y;
            // Separator lines go between rows only, inset 11 modules from the left and 24 in total
            // from the full width.
            if (index != patternRowCount - 1)
            {
                barX.Add(11);
                barY.Add(y - 1);
                barWidth.Add(maxWidth - 24);
                barHeight.Add(1);
            }

        }
        //Adds the top and bottom border bars

        barX.Add(0);
        barY.Add(0);
        barWidth.Add(maxWidth);
        barHeight.Add(1);

        barX.Add(0);
        barY.Add(y - 1);
        barWidth.Add(maxWidth);
        barHeight.Add(1);

        symbolLength++;

        for (index = 0; index < barX.Count; index++)
        {
            AddStyledBar(barX[index] * GetModuleWidth(), barY[index] * GetModuleWidth(), barWidth[index] * GetModuleWidth(), barHeight[index] * GetModuleWidth(), true);
        }
        GetProperties().Add(StringTable.GetCachedString(-809518312), encodedRowCount);

    }

    //Used to convert a character c into 128A
    //Preconditions: c is an ASC character (32 - 132 b/c 95 - 99 are not used
    //Postconditions: returns == to the byte in 128A
    //This function also requires you to know the internals of Code128 encodings, just trust me it works
    private byte ToCodeA(byte c)
    {
        switch (c)
        {
            default:
                if (c >= 32 && c <= 95)
                {
                    return (byte)(c - 32);
                }
                else
                {
                    return (byte)(c + 64);
                }

            case 128:
                return 102;
            case 129:
                return 97;
            case 130:
                return 96;
            case 131:
                return 101;
            case 134:
                return 99;
            case 135:
                return 98;
            case 133:
                return 100;
        }

    }

    //Used to convert a character c into 128B
    //Preconditions: c is an ASC character (32 - 132 b/c 95 - 99 are not used
    //Postconditions: returns == to the byte in 128B
    //This function also requires you to know the internals of Code128 encodings, just trust me it works
    private byte ToCodeB(byte c)
    {
        switch (c)
        {
            default:
                return (byte)(c - 32);

            case 128:
                return 102;
            case 129:
                return 97;
            case 130:
                return 96;
            case 131:
                return 100;
            case 132:
                return 101;
            case 134:
                return 99;
            case 135:
                return 98;
        }
    }

    //Used to convert the two byte c and cc into 128C
    //Preconditions: c is a number much == to 48 - 57 (ASC), cc must == c
    //Postconditions: returns 128C byte == to c / cc
    private byte ToCodeC(byte c, byte cc)
    {
        if (c == 128)
            return 102;
        else if (c == 132)
            return 101;
        else if (c == 133)
            return 100;
        return (byte)(10 * (c - 48) + (cc - 48));
    }

    //Used to convert a character c into a byte based on the Subset
    //Preconditions: Subset is the subset to determine the return type, c is the character to convert
    //Postconditions: returns == to the converted character
    private byte ToCodeSet(CodeSet subset, byte c, byte cc)
    {
        if (subset == CodeSet.A)
            return ToCodeA(c);
        else if (subset == CodeSet.B)
            return ToCodeB(c);
        return ToCodeC(c, cc);
    }

    //Used to convert an integer c into a byte based on the Subset
    //Preconditions: Subset is the subet to determin the return type, c is the integer to convert
    //Postconditions: returns == to the converted value
    private byte ValueToCodeSet(int c, CodeSet subset)
    {
        if (subset == CodeSet.A)
            return ToCodeA((byte)c);
        else if (subset == CodeSet.B)
        {
            // A value in set B maps back to the byte that ToCodeB would turn into that value, so
            // it comes out unchanged.
            if (c <= 31)
                return ToCodeB((byte)(c + 96));
            else if (c <= 47)
                return ToCodeB((byte)(c));
            else return ToCodeB((byte)(c + 10));
        }
        // A value in set C is split into two digit characters, for example 47 becomes '4' and '7'.
        return ToCodeC((byte)(c / 10 + 48), (byte)(c % 10 + 48));
    }

    private bool IsShiftAllowed()
    {
        return true;
    }

    //Used to calculate the numberic value of a symbol or character
    //Preconditions: c is an integer value from the DAT array
    //Postconditions: returns == to the correct value for the integer
    private int GetSymbolValue(int data)
    {
        // Bytes from 128 up map onto the same values as bytes below 128, for use after a function
        // 4 codeword.
        if (data < 32)
        {
            return data + 64;
        }
        else if (data < 128)
        {
            return data - 32;
        }
        else if (data < 160)
        {
            return data - 128 + 64;
        }
        else return data - 128 - 32;
    }

    //Used to encode the data once
    //Preconditions: the encoding matrix == to barcode (user supplied data) must have length of one minus amount of characters (ex: 8475 would == "8475\0")
    //Postconditions: The active subset of the encoding is in subset and returns the amount of characters in the barcode
    //This function might be somewhat confusing but it is pretty straight forward if you know Code128's algorithms
    protected void BuildSymbols(string barcode)
    {
        int[] o = new int[44];//these are the charset values and must be kept in case of switching
        int[] tempo = new int[44];
        lastCodeSet = CodeSet.A;//by default, the start

        // The trailing zero lets look ahead reads past the last character stay inside the list.
        dataBytes.Clear();
        dataBytes.AddRange(Encoding.GetEncoding(StringTable.GetCachedString(-809521293)).GetBytes(barcode));//convert the string into a byte array
        dataBytes.Add(0);// add the trailing 0 to make out lives easy
        int e;
        int l;//lenth of barcode

        l = dataBytes.Count - 1;

        // Input longer than 5450 bytes is rejected before sizing.
        if (l > 5450)
        {
            throw new BarcodeException(15000);
        }
        double totalWeight = 0;
        CharClass prevSet = CharClass.CodeAorB; //default
        // The weight estimates codewords: a digit counts half, a class change adds one switch, and
        // a byte above 127 adds a function character.
        for (int i = 0; i < l; i++)
        {
            var currentSet = GetCharClass(dataBytes[i]);
            if (currentSet != prevSet)//If this char is a different type than the last
                totalWeight += 1.0;//add one char for the shift
            if (currentSet == CharClass.CodeC)//If this char is numeric
                totalWeight += 0.5;//add a half char
            else
                totalWeight += 1;//add a full char

            if (dataBytes[i] > 0x7F)//>=128
                totalWeight += 1.0;//add one for function char

            prevSet = currentSet;
        }

        //Determine size
        rows = (int)(0.5 + Math.Sqrt((totalWeight + 2) / 1.45));//the .5 makes sure it rounds
        if (rows < 2)//minimum of two lines
            rows = 2;
        if (rows > 44)//44 max lines
            rows = 44;

        // Columns come from the estimate and do not change afterwards; the real row count is set
        // later by EncodeRows.
        columns = ((int)totalWeight + 2) / rows;
        if (columns < 4)//4 character minimum
            columns = 4;
        if (columns > 62)//62 char max
            throw new BarcodeException(15000);

        EncodeRows(); //Do the encoding

        //Calculate check digits
        int s;//weighted sum
        s = 0;
        int j;//weighted sum
        j = 0;

        // Both check sums weight each byte by its position, from one and from zero, and are taken
        // mod 86; function 2 bytes count as 29.
        for (int i = 0; i < l; i++)
        {
            if (dataBytes[i] == function2)
            {
                s += (i + 1) * 29;//29 is the value for function 2
                j += i * 29;
            }
            else
            {
                s += (i + 1) * dataBytes[i];
                j += i * dataBytes[i];
            }
        }

        int checkDigit1 = s % 86;
        int checkDigit2 = j % 86;
        // The check values are converted for the set active at the end of the data, because they
        // are written in the last row after that point.
        checkDigit1 = ValueToCodeSet(checkDigit1, lastCodeSet);
        checkDigit2 = ValueToCodeSet(checkDigit2, lastCodeSet);

        codewords[rows - 1, columns - 2] = checkDigit1;//save the check digits
        codewords[rows - 1, columns - 1] = checkDigit2;

        // The row indicator of the first row carries the row count, as rows - 2 in code set C or
        // rows + 62 wrapped below 96 otherwise; later rows carry their index with an offset that
        // depends on their start set.
        int firstCode;
        if (rowCodeSets[0] == CodeSet.C)
            o[0] = rows - 2;
        else
        {
            o[0] = rows + 62;
            if (o[0] > 95)
                o[0] -= 95;
        }

        for (int i = 1; i < rows; i++)
        {
            if (rowCodeSets[i] == CodeSet.C)//If this row starts with charset 95-98
                o[i] = i + 42;
            else if (i < 6)
                o[i] = i + 10;
            else
                o[i] = i + 20;
        }

        for (int i = 0; i < rows; i++)
        {
            firstCode = 103;//start with A by default
            switch (rowCodeSets[i])
            {
                case CodeSet.A:
                    firstCode += 98;
                    break;
                case CodeSet.B:
                    firstCode += 100;
                    break;
                case CodeSet.C:
                    firstCode += 99;
                    break;
            }

            // The row check sum weights the start codeword by one, the set codeword by two and
            // each data codeword by its column plus three, mod 103.
            firstCode += 2 * o[i];  //now firstCode contains the start + first char + or char to shift to

            for (e = 0; e < columns; e++)
            {
                firstCode += (e + 3) * codewords[i, e];
            }
            tempo[i] = firstCode % 103;
        }

        //Write the resulting sring
        patternRowCount = rows;
        rowPatterns = new string[patternRowCount];
        rowWidths = new int[patternRowCount];

        for (int i = 0; i < rows; i++)
        {

            //Set the starting row
            string temps;
            temps = string.Empty;

            //Start character
            temps += barPatterns[103];//(rows of values in 0 - 102 )

            switch (rowCodeSets[i])
            {
                case CodeSet.A:
                    temps += barPatterns[98];
                    break;
                case CodeSet.B:
                    temps += barPatterns[100];
                    break;
                case CodeSet.C:
                    temps += barPatterns[99];
                    break;
            }

            temps += barPatterns[o[i]];//adds the shifter character

            //Do the main row
            for (e = 0; e < columns; e++)
            {
                temps += barPatterns[codewords[i, e]];//write the numeric value of the character
            }

            //Add the check digit
            temps += barPatterns[tempo[i]];

            //Add the stop character
            temps += barPatterns[106];
            rowPatterns[i] = temps;  //wrote the resulting string

            rowWidths[i] = 15;
        }

        symbolLength = rows * 15;
    }

    /// <summary>
    /// Used to choose the CharClass for this char
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private CharClass GetCharClass(int data)
    {
        CharClass tempSet;
        if (data == function2)
            tempSet = CharClass.CodeAorB;
        else if (data <= 31)
            tempSet = CharClass.CodeA;
        else if (data >= 48 && data <= 57)
            tempSet = CharClass.CodeC;
        else if (data <= 95)
            tempSet = CharClass.CodeAorB;
        else if (data <= 127)
            tempSet = CharClass.CodeB;
        else if (data <= 159)
            tempSet = CharClass.CodeA;
        else if (data <= 223)
            tempSet = CharClass.CodeAorB;
        else
            tempSet = CharClass.CodeB;
        return tempSet;
    }

    /// <summary>
    /// Does all the checking to actually encode the data
    /// </summary>
    private void EncodeRows()
    {
        // The trailing zero added in BuildSymbols is excluded, so pos == len marks the end of the
        // data; look ahead reads such as pos + 1 reach that zero instead of running past the list.
        int len = dataBytes.Count - 1;
        bool done = false;
        int runs = 0;
        var subset = CodeSet.A;
        int x;

        int pos = 0;
        int remaining = 0;
        x = 0;
        CharClass thisSet;
        do
        {
            bool set = false;

            if (x == 0)
            {
                remaining = columns;
                // Each row picks its own start set from the first byte it holds, and the row
                // indicator later depends on it.
                subset = GetRowStartSet(pos);
                rowCodeSets[runs] = subset;
            }
            // Function 2 takes one codeword, 102, in any code set.
            if (dataBytes[pos] == function2)
            {
                codewords[runs, x] = 102;
                x++;
                remaining--;
                pos++;
                set = true;
            }

            // In the last two columns of a row a character that needs two codewords may not fit,
            // so only single codeword choices or a lone switch are written here and the character
            // moves to the next row.
            if (remaining <= 2 && !set)
            {
                switch (subset)
                {
                    case CodeSet.A:
                        if (GetCharClass(dataBytes[pos]) == CharClass.CodeC)
                        {
                            codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                            x++;
                            remaining--;
                            pos++;
                            set = true;
                        }

                        if (GetCharClass(dataBytes[pos]) == CharClass.CodeB && remaining == 1)
                        {
                            codewords[runs, x] = 100;
                            x++;
                            remaining--;
                            set = true;
                        }

                        if (dataBytes[pos] >= 224 && !set)
                        {
                            codewords[runs, x] = 100;
                            x++;
                            remaining--;
                            if (remaining == 1)
                            {
                                codewords[runs, x] = 101;
                                x++;
                                remaining--;
                            }
                            set = true;
                        }

                        if (dataBytes[pos] >= 128 && !set && remaining == 1)
                        {
                            codewords[runs, x] = 100;
                            x++;
                            remaining--;
                            set = true;
                        }
                        break;//only for A

                    case CodeSet.B:
                        if (GetCharClass(dataBytes[pos]) == CharClass.CodeC)
                        {
                            codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                            x++;
                            remaining--;
                            pos++;
                            set = true;
                        }

                        if (GetCharClass(dataBytes[pos]) == CharClass.CodeA && remaining == 1)
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                            set = true;
                        }

                        if (dataBytes[pos] >= 128 && dataBytes[pos] <= 159 && !set)
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                            if (remaining == 1)
                            {
                                codewords[runs, x] = 100;
                                x++;
                                remaining--;
                            }
                            set = true;
                        }

                        if (dataBytes[pos] >= 160 && !set && remaining == 1)
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                            set = true;
                        }

                        break;//only for B     
                    case CodeSet.C:
                        if (GetCharClass(dataBytes[pos]) != CharClass.CodeC && remaining == 1)
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                            set = true;
                        }

                        // A single digit left in code set C cannot form a pair, so the row ends
                        // with a switch instead.
                        if (GetCharClass(dataBytes[pos]) == CharClass.CodeC && GetCharClass(dataBytes[pos + 1]) != CharClass.CodeC && remaining == 1)
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                            set = true;
                        }

                        if (dataBytes[pos] >= 128 && !set)
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                            if (remaining == 1)
                            {
                                codewords[runs, x] = 100;
                                x++;
                                remaining--;
                            }
                            set = true;
                        }

                        break;

                    default:
                        break;
                }//switch subset
            }//end if remaining <= 2

            if (!set)
            {
                thisSet = GetCharClass(dataBytes[pos]);
                if ((thisSet == CharClass.CodeAorB || thisSet == CharClass.CodeA) && subset == CodeSet.A)
                {

                    // Bytes at 128 and above are preceded by the function 4 codeword of the active
                    // set, 101 in A and 100 in B.
                    if (dataBytes[pos] >= 128)//function 4
                    {
                        codewords[runs, x] = 101;
                        x++;
                        remaining--;
                    }

                    codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                    x++;
                    remaining--;
                    pos++;
                    set = true;
                }
            }

            if (!set)
            {
                thisSet = GetCharClass(dataBytes[pos]);
                if ((thisSet == CharClass.CodeAorB || thisSet == CharClass.CodeB) && subset == CodeSet.B)
                {

                    if (dataBytes[pos] >= 128)//function 4
                    {
                        codewords[runs, x] = 100;
                        x++;
                        remaining--;
                    }

                    codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                    x++;
                    remaining--;
                    pos++;
                    set = true;
                }
            }

            // Code set C takes digits in pairs, for example "84" gives (56 - 48) * 10 + (52 - 48)
            // = 84, and advances two bytes.
            if (!set && GetCharClass(dataBytes[pos]) == CharClass.CodeC && GetCharClass(dataBytes[pos + 1]) == CharClass.CodeC && subset == CodeSet.C)
            {
                codewords[runs, x] = (dataBytes[pos] - 48) * 10 + (dataBytes[pos + 1] - 48);
                x++;
                remaining--;
                pos += 2;
                set = true;
            }

            // A run of digits inside A or B only moves to code set C when it holds at least four
            // digits; otherwise digits are written one by one.
            if (!set && (subset == CodeSet.A || subset == CodeSet.B))
            {
                if (GetCharClass(dataBytes[pos]) == CharClass.CodeC || dataBytes[pos] == function2)
                {
                    //define the length of the number
                    int digitCount;
                    int offset;
                    digitCount = 0;
                    offset = 0;
                    do
                    {
                        digitCount++;
                        if (dataBytes[pos + offset] == function2)//add one since dat+i is a function
                            digitCount++;
                        offset++;
                    } while (GetCharClass(dataBytes[pos + offset]) == CharClass.CodeC || dataBytes[pos + offset] == function2);

                    // The loop counts one byte past the run, so one is taken off here; a function
                    // 2 byte counts twice.
                    digitCount--;//remove the one for the is
                    if (digitCount >= 4) //casues 4 in a row to be converted into CodeC
                    {
                        // With an odd digit count the pair is written right after the switch; with
                        // an even count one digit is written singly first so the rest pairs up
                        // evenly.
                        if (digitCount % 2 == 1)
                        {
                            codewords[runs, x] = 99;
                            x++;
                            remaining--;
                            codewords[runs, x] = (dataBytes[pos] - 48) * 10 + (dataBytes[pos + 1] - 48);
                            x++;
                            remaining--;
                            pos += 2;
                            subset = CodeSet.C;
                        }
                        else
                        {
                            codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                            x++;
                            remaining--;
                            pos++;
                        }
                        set = true;
                    }
                    else
                    {
                        codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                        x++;
                        remaining--;
                        pos++;
                        set = true;
                    }
                }
            }

            // A lone code set A character in B is shifted when the next byte is lower case (96 to
            // 127), so B stays active; otherwise the whole set changes to A.
            if (!set && subset == CodeSet.B && GetCharClass(dataBytes[pos]) == CharClass.CodeA)
            {
                if (dataBytes[pos + 1] >= 96 && dataBytes[pos + 1] <= 127)
                {
                    codewords[runs, x] = 98;
                    x++;
                    remaining--;
                    if (dataBytes[pos] >= 128)
                    {
                        codewords[runs, x] = 100;
                        x++;
                        remaining--;
                    }
                    codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                    x++;
                    remaining--;
                    pos++;
                }
                else
                {
                    codewords[runs, x] = 101;
                    x++;
                    remaining--;
                    if (dataBytes[pos] >= 128)
                    {
                        codewords[runs, x] = 100;
                        x++;
                        remaining--;
                    }

                    codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                    x++;
                    remaining--;
                    pos++;
                    subset = CodeSet.A;
                }
                set = true;
            }

            if (!set && subset == CodeSet.A && GetCharClass(dataBytes[pos]) == CharClass.CodeB)
            {
                // A lone code set B character between A characters is shifted, so A stays active;
                // otherwise the set changes to B.
                if (pos + 1 < len && GetCharClass(dataBytes[pos + 1]) == CharClass.CodeA && GetCharClass(dataBytes[pos + 2]) == CharClass.CodeB)
                {
                    codewords[runs, x] = 98;
                    x++;
                    remaining--;
                    if (dataBytes[pos] >= 128)
                    {
                        codewords[runs, x] = 101;
                        x++;
                        remaining--;
                    }
                    codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                    x++;
                    remaining--;
                    pos++;
                }
                else
                {
                    codewords[runs, x] = 100;
                    x++;
                    remaining--;
                    if (dataBytes[pos] >= 128)
                    {
                        codewords[runs, x] = 101;
                        x++;
                        remaining--;
                    }

                    codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                    x++;
                    remaining--;
                    pos++;
                    subset = CodeSet.B;
                }
                set = true;
            }

            if (!set && subset == CodeSet.C)
            {
                if (GetCharClass(dataBytes[pos]) != CharClass.CodeC || GetCharClass(dataBytes[pos + 1]) != CharClass.CodeC)
                {
                    if (GetCharClass(dataBytes[pos]) == CharClass.CodeA)
                    {
                        codewords[runs, x] = 101;
                        x++;
                        remaining--;
                        if (dataBytes[pos] >= 128)//function 4 function
                        {
                            codewords[runs, x] = 101;
                            x++;
                            remaining--;
                        }

                        codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                        x++;
                        remaining--;
                        pos++;
                        subset = CodeSet.A;
                    }
                    else
                    {
                        codewords[runs, x] = 100;
                        x++;
                        remaining--;
                        if (dataBytes[pos] >= 128)//function 4
                        {
                            codewords[runs, x] = 100;
                            x++;
                            remaining--;
                        }
                        codewords[runs, x] = GetSymbolValue(dataBytes[pos]);
                        x++;
                        remaining--;
                        pos++;
                        subset = CodeSet.B;
                    }
                    set = true;
                }
            }

            // When the data runs out, the current row is filled up to two codewords before its end
            // with alternating switches, leaving the last two columns free for the check digits
            // written afterwards.
            if (pos == len)
            {
                // With exactly one column left, a switch fills it so that the check digits do not
                // land in the data area.
                if (remaining == 1)//must have at least two char's left 
                {
                    if (subset == CodeSet.A || subset == CodeSet.B)
                    {
                        codewords[runs, x] = 99;
                        subset = CodeSet.C;
                    }
                    else
                    {
                        codewords[runs, x] = 100;
                        subset = CodeSet.B;
                    }
                    x++;
                    remaining--;
                }

                // A full row at the end of data starts a new row in code set A, which then holds
                // only padding and the check digits.
                if (remaining == 0)
                {
                    x = 0;
                    remaining = columns;
                    runs++;
                    rowCodeSets[runs] = CodeSet.A;
                    subset = CodeSet.A;
                }

                if (remaining > 2)
                {
                    do
                    {
                        if (subset == CodeSet.A || subset == CodeSet.B)
                        {
                            codewords[runs, x] = 99;
                            subset = CodeSet.C;
                        }
                        else
                        {
                            codewords[runs, x] = 100;
                            subset = CodeSet.B;
                        }
                        x++;
                        remaining--;
                    } while (remaining > 2);
                }
                done = true;
                lastCodeSet = subset;
            }
            else
            {
                if (remaining <= 0)
                {
                    x = 0;
                    runs++;
                    // The codeword array holds 44 rows, so a 45th row is rejected.
                    if (runs > 43)
                    {
                        throw new BarcodeException(15000);
                    }
                }
            }
        } while (!done);

        // A single filled row is padded out to two rows by alternating code set switches, because
        // the symbol needs at least two rows.
        if (runs == 0)
        {
            int column;
            column = x;
            while (column <= columns)
            {
                if (subset == CodeSet.A || subset == CodeSet.B)
                {
                    codewords[runs, column] = 99;
                    subset = CodeSet.C;
                }
                else
                {
                    codewords[runs, column] = 100;
                    subset = CodeSet.B;
                }
                column += 1;
            }
            runs++;

            rowCodeSets[runs] = CodeSet.A;
            subset = CodeSet.A;

            column = 0;
            while (column <= columns - 2)
            {
                if (subset == CodeSet.A || subset == CodeSet.B)
                {
                    codewords[runs, column] = 99;
                    subset = CodeSet.C;
                }
                else
                {
                    codewords[runs, column] = 100;
                    subset = CodeSet.B;
                }
                column += 1;
            }
        }
        // The row count is recomputed from the rows actually filled, so it can differ from the
        // estimate made before encoding and is what the check digits and row indicators use.
        rows = runs + 1;
    }

    /// <summary>
    /// Chooses the code set of a row that starts at the given position
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    private CodeSet GetRowStartSet(int n)
    {
        CodeSet result;
        if (dataBytes[n] >= 48 && dataBytes[n] <= 57)
        {
            result = CodeSet.C;
            return result;
        }
        if (dataBytes[n] >= 128 && dataBytes[n] <= 160)
        {
            return CodeSet.A;
        }
        if (dataBytes[n] >= 0 && dataBytes[n] <= 31)
        {
            return CodeSet.A;
        }
        return CodeSet.B;
    }
    #endregion

    //This is a required function
    public override bool IsExtended()
    {
        return true;
    }
}
