/*
 * Turns the content string into Code 128 bars by appending patterns through AddPattern: a start
 * symbol, the data symbols, a modulo-103 check symbol and a stop pattern. ResetShapes first checks
 * the content against a regular expression picked by the current subset. It then calls RenderBars,
 * which encodes in one fixed set (A, B or C) with ComputeCheckValue, or hands off to
 * DrawCode128Auto. DrawCode128Auto picks sets by itself, or passes control to
 * DrawCode128AutoSpecial when the first character is 201, 202 or 203. Symbol values index the
 * shared pattern table, and the per-set arrays map symbol values to character codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;
using System.Globalization;
using System.Text.RegularExpressions;

/*
 * Encodes text to Code128 pattern
 * 
 */

/// <summary>
/// Encodes the barcode information to Code128 format.
/// </summary>
internal partial class Code128Encoder : BarcodeBase
{
    #region Members

    /// <summary>
    /// Holds the shared pattern table after InitCodeTable runs. Every symbol value, including
    /// switch codes and the computed check value, is used directly as an index into it.
    /// </summary>
    string[] _Code128Table;

    /// <summary>The 107 Code 128 symbol patterns (bar and space widths); Code 16K draws them too.</summary>
    internal static readonly string[] Code128Patterns = new string[] {
        "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
        "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
        "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
        "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
        "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
        "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
        "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
        "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
        "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
        "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
        "114131", "311141", "411131", "211412", "211214", "211232", "2331112" };
    /// <summary>
    /// A character's position in this array is its symbol value in set A. Lookups search the array
    /// for the character code.
    /// </summary>
    int[] _Code128TableA;
    /// <summary>
    /// Same reverse-lookup role for set B: the position of a character code is its symbol value.
    /// </summary>
    int[] _Code128TableB;
    /// <summary>
    /// Identity table for set C: a digit pair's numeric value is its own symbol value.
    /// </summary>
    int[] _Code128TableC;
    /// <summary>
    /// Selected subset. Auto lets DrawCode128Auto choose and switch sets as it goes.
    /// </summary>
    Code128 _Code128Standard;

    /// <summary>
    /// START is the second AddPattern argument for every start, data and check symbol. START_A,
    /// START_B, START_C and AUTO are only used as regular expressions in MatchesSubset.
    /// </summary>
    static string START = ResourceStrings.GetString(-1988564156);
    static string START_A = ResourceStrings.GetString(-1988566192);
    static string START_B = ResourceStrings.GetString(-1988566147);
    static string START_C = ResourceStrings.GetString(-1988566226);
    static string AUTO = ResourceStrings.GetString(-1988566330);

    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="Code128Encoder"/> class.
    /// </summary>
    public Code128Encoder()
    {
        // The lookup tables must exist before any encoding or checksum method reads them.
        InitCodeTable();

        // New instances start in automatic set selection.
        _Code128Standard = Code128.Auto;

        SetInverted(true);
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// Gets the Code128 Standard.
    /// </summary>
    public Code128 Subset()
    {
        return _Code128Standard;
    }

    /// <summary>
    /// Sets the Code128 Standard.
    /// </summary>
    public void Subset(Code128 value)
    {
        _Code128Standard = value;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Both checks throw before base.ResetShapes and RenderBars run, so nothing is drawn for null,
    /// empty or non-matching content.
    /// </summary>
    internal override void ResetShapes()
    {

        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!MatchesSubset(GetContent()))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // The base reset comes first; RenderBars then appends the new patterns.
        base.ResetShapes();

        RenderBars();
    }

    /// <summary>
    /// Checks that the pattern is valid for the barcode standard
    /// </summary>
    /// <param name="pattern">Pattern to be verified</param>
    /// <returns></returns>
    public bool MatchesSubset(string pattern)
    {
        string pPattern = string.Empty;

        switch (_Code128Standard)
        {
            case Code128.Auto:
                pPattern = AUTO;
                break;
            case Code128.A:
                pPattern = START_A;
                break;
            case Code128.B:
                pPattern = START_B;
                break;
            case Code128.C:
                pPattern = START_C;
                break;
        }

        // IsMatch succeeds on a match anywhere in the content, so whether the whole string is
        // checked depends on the pattern's own anchors.
        bool res = Regex.IsMatch(pattern, pPattern);

        if (!res)
            return false;
        else
            return true;
    }
    #endregion
    /// <summary>
    /// The 107 Code 128 symbol patterns (bar and space widths, the last is the stop) and, for sets A
    /// and B, the character each symbol value stands for (set A: space to '_' then the control
    /// characters; set B: space to DEL). Set C values are the digit pairs themselves.
    /// </summary>
    private void InitCodeTable()
    {
        _Code128Table = Code128Patterns;
        // Example of the set A mapping: value 33 gives 65, value 64 gives 0 and value 95 gives 31.
        _Code128TableA = new int[96];
        _Code128TableB = new int[96];
        for (int i = 0; i < 96; i++)
        {
            _Code128TableA[i] = i < 64 ? i + 32 : i - 64;
            // Set B maps value i to code i + 32. For example, value 33 gives 65 and value 95 gives
            // 127.
            _Code128TableB[i] = i + 32;
        }
        // Example: the pair "42" is symbol value 42.
        _Code128TableC = new int[100];
        for (int i = 0; i < 100; i++)
            _Code128TableC[i] = i;
    }

    #region Internal stuff
    /// <summary>
    /// Calculates the checksum
    /// </summary>
    /// <returns>the checksum</returns>
    public int ComputeCheckValue()
    {
        // The sum starts at the start symbol's value (103, 104 or 105). Each data symbol adds its
        // value times its 1-based position, and the result is sum mod 103. Example, set B with
        // "A": 104 + 33·1 = 137, and 137 % 103 = 34. The method returns the table entry at 34,
        // which is the character code 66, not the symbol value. RenderBars maps that code back to
        // symbol 34 with IndexOf4.
        if (GetContent() != null && GetContent().Length > 0)
        {
            int Sum = 0;
            int checksum = 0;
            int[] currCodeTable = new int[0];

            switch (_Code128Standard)
            {
                case Code128.A:
                    Sum = 103;
                    currCodeTable = _Code128TableA;
                    break;
                case Code128.B:
                    Sum = 104;
                    currCodeTable = _Code128TableB;
                    break;
                case Code128.C:
                    Sum = 105;
                    currCodeTable = _Code128TableC;
                    break;

            }

            int weightedValue = 1;
            int ascDec = 0;
            int check = 0;
            //weightedValue not zero index based because of 
            //start in Sum value
            for (int i = 0; i < GetContent().Length; i++)
            {
                // In set C one weight covers a pair of digits. An odd trailing digit is parsed
                // alone, so "123" gives the values 12 and 3.
                if (_Code128Standard == Code128.C)
                {
                    //part of number
                    string strDec = GetContent()[i].ToString(CultureInfo.InvariantCulture);
                    // The pre-increment consumes the second digit of the pair, and the loop's own
                    // i++ then moves to the next pair.
                    if (++i < GetContent().Length)
                        strDec += GetContent()[i].ToString(CultureInfo.InvariantCulture);

                    // A non-digit makes int.Parse throw a FormatException, which propagates to the
                    // caller.
                    ascDec = int.Parse(strDec);
                    checksum = BarcodeBase.IndexOf4(currCodeTable, ascDec);
                    // A -1 result is treated as a character with no symbol in this set, and
                    // checksum generation fails.
                    if (checksum != -1)
                    {
                        Sum += checksum * weightedValue;
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

                    }
                }
                else
                {
                    ascDec = GetContent()[i];
                    checksum = BarcodeBase.IndexOf4(currCodeTable, ascDec);
                    if (checksum != -1)
                    {
                        Sum += checksum * weightedValue;
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

                    }
                }
                // The weight grows once per symbol, so in set C it counts pairs rather than
                // characters.
                weightedValue++;
            }

            try
            {
                // The modulo keeps the result in 0–102. A value at or past the table's length (96
                // for A and B) makes the indexing throw, and the catch reports that as
                // CHECKSUM_GEN_FAILED.
                check = Sum % 103;
                return currCodeTable[check];
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }

        }
        else
        {
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
        }


    }




    //draw the barcode 
    /// <summary>
    /// Draws the barcode.
    /// </summary>
    protected virtual void RenderBars()
    {
        int ascDec = 0;
        int checksum = 0;
        int[] currCodeTable;
        StringBuilder accdata;

        // Auto mode does all its own drawing, including the check and stop patterns, so the
        // fixed-set steps below are skipped.
        if (_Code128Standard == Code128.Auto)
        {
            DrawCode128Auto();
        }
        else //standard is not auto, it is A,B or C
        {
            currCodeTable = new int[0];

            switch (_Code128Standard)
            {
                // Each case picks the reverse-lookup table used for the data and the check, and
                // draws that set's start pattern.
                case Code128.A:
                    currCodeTable = _Code128TableA;
                    this.AddPattern(ResourceStrings.GetString(-1988565837), START);
                    break;
                case Code128.B:
                    currCodeTable = _Code128TableB;
                    this.AddPattern(ResourceStrings.GetString(-1988565828), START);
                    break;
                case Code128.C:
                    currCodeTable = _Code128TableC;
                    this.AddPattern(ResourceStrings.GetString(-1988565943), START);
                    break;
            }

            //Draw the data in the right standard
            for (int i = 0; i < GetContent().Length; i++)
            {

                // In set C the parsed pair value is the symbol value, so it indexes the pattern
                // table directly without a lookup.
                if (_Code128Standard == Code128.C)
                {
                    //Part of number
                    string strDec = GetContent()[i].ToString(CultureInfo.InvariantCulture);
                    if (++i < GetContent().Length)
                        strDec += GetContent()[i].ToString(CultureInfo.InvariantCulture);

                    ascDec = int.Parse(strDec);
                    if (checksum != -1)
                    {
                        this.AddPattern(_Code128Table[ascDec], START);
                    }
                }
                else
                {
                    ascDec = GetContent()[i];
                    // A character missing from the table adds no pattern here. ComputeCheckValue,
                    // called next, throws for that same character.
                    checksum = BarcodeBase.IndexOf4(currCodeTable, ascDec);
                    if (checksum != -1)
                    {
                        this.AddPattern(_Code128Table[checksum], START);
                    }
                }


            }

            //Checksum
            try
            {
                // ComputeCheckValue returns a character code. IndexOf4 turns it back into the
                // symbol value that selects the check pattern.
                int Sum = ComputeCheckValue();
                checksum = BarcodeBase.IndexOf4(currCodeTable, Sum);
                if (checksum != -1)
                {
                    this.AddPattern(_Code128Table[checksum], START);
                }
            }
            catch (Exception err)
            {
                throw err;
            }

            //stop
            this.AddPattern(ResourceStrings.GetString(-1988565926), ResourceStrings.GetString(-1988564169));
        }

        //Construct the final data that will be encoded            
        if (GetShowGuards())
        {
            // In every mode, the shown label is rebuilt from the content without the marker values
            // 201–203 and 300–303.
            accdata = new StringBuilder();

            for (int i = 0; i < GetContent().Length; i++)
            {
                int dd = GetContent()[i];

                if (dd != 201 && dd != 202 && dd != 203 && dd != 300 && dd != 301 && dd != 302 && dd != 303)
                {
                    accdata.Append(GetContent()[i]);
                }
            }

            SetLabel(accdata.ToString());
        }




        return;


    }


    /// <summary>
    /// Gets the numbers count.
    /// </summary>
    /// <param name="idx">The idx.</param>
    /// <returns></returns>
    private int GetNumbersCount(int idx)
    {
        // Counts consecutive ASCII digits (48–57) starting at idx. For "AB1234X" with idx 2 the
        // result is 4. It returns 0 when idx is at the end or points at a non-digit.
        int cant = 0;
        int j = idx;
        int len = GetContent().Length;

        while (j < len)
        {
            if (GetContent()[j] < 48 || GetContent()[j] > 57)
            {
                break;
            }
            else
            {
                cant++;
                j++;
            }
        }

        return cant;
    }

    /// <summary>
    /// Draws the code128 auto.
    /// </summary>
    private void DrawCode128Auto()
    {
        int idx = 0;
        char actualCodeTable = 'B';
        List<int> symbols = new List<int>();


        // The first character decides the start set. Content beginning with a set marker goes to
        // the marker-driven encoder instead.
        int firstCharAscDec = GetContent()[0];

        if (firstCharAscDec == 201 || firstCharAscDec == 202 || firstCharAscDec == 203)
        {
            DrawCode128AutoSpecial();
            return;
        }
        int code128StartCode = 104;
        int numbersCount = GetNumbersCount(0);
        // && binds tighter than ||. Set C is chosen only for exactly two digits or for content
        // that begins with at least four digits. So "12" and "1234A" start in C, while "123"
        // starts in B.
        if (GetContent().Length == 2 && numbersCount == 2 || GetContent().Length >= 4 && numbersCount >= 4)
        {
            actualCodeTable = 'C';
            code128StartCode = 105;
            //Ensure numbersCount is even
            if (numbersCount % 2 != 0)
            {
                // For an odd run, the last digit is left for the main loop, which then switches
                // out of set C to encode it.
                numbersCount--;
            }
            for (int i = 0; i < numbersCount; i += 2)
            {
                firstCharAscDec = int.Parse(GetContent()[i].ToString(CultureInfo.InvariantCulture) + GetContent()[i + 1].ToString(CultureInfo.InvariantCulture));
                symbols.Add(firstCharAscDec);
            }
            idx = idx + numbersCount;
        }
        else if (firstCharAscDec < 32)
        {
            actualCodeTable = 'A';
            code128StartCode = 103;
            symbols.Add(BarcodeBase.IndexOf4(_Code128TableA, firstCharAscDec));
            idx++;
        }
        else
        {
            actualCodeTable = 'B';
            code128StartCode = 104;
            symbols.Add(BarcodeBase.IndexOf4(_Code128TableB, firstCharAscDec));
            idx++;
        }

        //Draw Start
        switch (actualCodeTable)
        {
            case 'A':
                AddPattern(ResourceStrings.GetString(-1988565837), START);
                break;
            case 'B':
                AddPattern(ResourceStrings.GetString(-1988565828), START);
                break;
            case 'C':
                AddPattern(ResourceStrings.GetString(-1988565943), START);
                break;
        }

        // Each A or B pass consumes at least one character. A C pass only adds a switch code and
        // changes the set, so the following pass encodes the character.
        while (idx < GetContent().Length)
        {
            if (actualCodeTable == 'A')
            {
                numbersCount = GetNumbersCount(idx);
                // A run of four or more digits switches to set C with symbol 99. With an odd run,
                // the first digit is encoded in the current set first. For example, "A12345" gives
                // B:'A', B:'1', 99, 23, 45.
                if (numbersCount >= 4)
                {
                    //Ensure numbersCount is even
                    if (numbersCount % 2 != 0)
                    {
                        symbols.Add(BarcodeBase.IndexOf4(_Code128TableA, GetContent()[idx]));
                        numbersCount--;
                        idx++;
                    }
                    actualCodeTable = 'C';
                    symbols.Add(99);
                    for (int i = idx; i < idx + numbersCount; i += 2)
                    {
                        firstCharAscDec = int.Parse(GetContent()[i].ToString(CultureInfo.InvariantCulture) + GetContent()[i + 1].ToString(CultureInfo.InvariantCulture));
                        symbols.Add(firstCharAscDec);
                    }
                    idx = idx + numbersCount;
                }
                else if (GetContent()[idx] >= 0 && GetContent()[idx] <= 95 || GetContent()[idx] >= 300 && GetContent()[idx] <= 303)
                {
                    symbols.Add(BarcodeBase.IndexOf4(_Code128TableA, GetContent()[idx]));
                    idx++;
                }
                else
                {
                    actualCodeTable = 'B';
                    symbols.Add(100);
                    symbols.Add(BarcodeBase.IndexOf4(_Code128TableB, GetContent()[idx]));
                    idx++;
                }
            }
            else if (actualCodeTable == 'B')
            {
                numbersCount = GetNumbersCount(idx);
                if (numbersCount >= 4)
                {
                    //Ensure numbersCount is even
                    if (numbersCount % 2 != 0)
                    {
                        symbols.Add(BarcodeBase.IndexOf4(_Code128TableB, GetContent()[idx]));
                        numbersCount--;
                        idx++;
                    }
                    actualCodeTable = 'C';
                    symbols.Add(99);
                    for (int i = idx; i < idx + numbersCount; i += 2)
                    {
                        firstCharAscDec = int.Parse(GetContent()[i].ToString(CultureInfo.InvariantCulture) + GetContent()[i + 1].ToString(CultureInfo.InvariantCulture));
                        symbols.Add(firstCharAscDec);
                    }
                    idx = idx + numbersCount;
                }
                else if (GetContent()[idx] >= 32 && GetContent()[idx] <= 127 || GetContent()[idx] >= 300 && GetContent()[idx] <= 303)
                {
                    symbols.Add(BarcodeBase.IndexOf4(_Code128TableB, GetContent()[idx]));
                    idx++;
                }
                else
                {
                    actualCodeTable = 'A';
                    symbols.Add(101);
                    symbols.Add(BarcodeBase.IndexOf4(_Code128TableA, GetContent()[idx]));
                    idx++;
                }
            }
            else if (actualCodeTable == 'C')
            {
                numbersCount = GetNumbersCount(idx);
                // Set C leaves either on a lone remaining digit or on a non-digit. A character at
                // 31 or below selects set A, and everything else selects set B.
                if (numbersCount == 1)
                {
                    if (GetContent().Length < idx + 1)
                    {
                        if (GetContent()[idx + 1] <= 31)
                        {
                            actualCodeTable = 'A';
                            symbols.Add(101); //Switch to Code A
                        }
                        else
                        {
                            actualCodeTable = 'B';
                            symbols.Add(100); //Switch to Code B
                        }
                    }
                    else
                    {
                        actualCodeTable = 'B';
                        symbols.Add(100); //Switch to Code B
                    }
                }
                else
                {
                    if (GetContent()[idx] <= 31)
                    {
                        actualCodeTable = 'A';
                        symbols.Add(101); //Switch to Code A
                    }
                    else
                    {
                        actualCodeTable = 'B';
                        symbols.Add(100); //Switch to Code B
                    }
                }
            }
        }

        //Checksum
        int[] symbolsArr = symbols.ToArray();

        // The start value is the initial sum and each symbol is weighted by its position. Example,
        // "12345": symbols 12, 34, 100, 21 give 105 + 12 + 68 + 300 + 84 = 569, and 569 % 103 =
        // 54.
        for (int i = 0; i < symbolsArr.Length; i++)
        {
            AddPattern(_Code128Table[symbolsArr[i]], START);
            code128StartCode = code128StartCode + (symbolsArr[i] * (i + 1));
        }

        //Checksum
        int d = code128StartCode % 103;
        // The check value 0–102 indexes the pattern table directly.
        AddPattern(_Code128Table[d], START);
        //stop
        AddPattern(ResourceStrings.GetString(-1988565926), ResourceStrings.GetString(-1988564169));




    }
    #endregion

    /// <summary>
    /// Pases the Code128 special patterns
    /// </summary>
    private void DrawCode128AutoSpecial()
    {
        // Set changes follow explicit markers: 201, 202 and 203 choose A, B or C. The first marker
        // sets the start symbol, and later markers add the switch codes 101, 100 and 99. Example:
        // [202]"AB"[203]"1234" gives start 104 and then 33, 34, 99, 12, 34. The check is (104 + 33
        // + 68 + 297 + 48 + 170) % 103 = 720 % 103 = 102.
        char actualCodeTable = 'A';
        ArrayList dataPairs;

        int j;
        int firstCharAscDec;
        int code128StartCode = 103;

        firstCharAscDec = GetContent()[0];
        if (firstCharAscDec == 201)
        {
            actualCodeTable = 'A';
            code128StartCode = 103;
        }
        if (firstCharAscDec == 202)
        {
            actualCodeTable = 'B';
            code128StartCode = 104;
        }
        if (firstCharAscDec == 203)
        {
            actualCodeTable = 'C';
            code128StartCode = 105;
        }


        //Draw Start
        switch (actualCodeTable)
        {
            case 'A':
                AddPattern(ResourceStrings.GetString(-1988565837), START);
                break;
            case 'B':
                AddPattern(ResourceStrings.GetString(-1988565828), START);
                break;
            case 'C':
                AddPattern(ResourceStrings.GetString(-1988565943), START);
                break;
        }

        dataPairs = new ArrayList();

        firstCharAscDec = 0;
        // The loop starts at 1 because the first marker has already been spent on the start
        // symbol.
        for (j = 1; j < GetContent().Length; j++)
        {
            firstCharAscDec = GetContent()[j];

            if (firstCharAscDec == 201)
            {
                actualCodeTable = 'A';
                dataPairs.Add(101);
            }
            else if (firstCharAscDec == 202)
            {
                actualCodeTable = 'B';
                dataPairs.Add(100);
            }
            else if (firstCharAscDec == 203)
            {
                actualCodeTable = 'C';
                dataPairs.Add(99);
            }
            else
            {
                // Values of 300 and above are looked up in the current set's table rather than
                // parsed as digits.
                if (firstCharAscDec >= 300)
                {
                    if (actualCodeTable == 'C')
                    {
                        dataPairs.Add(BarcodeBase.IndexOf4(_Code128TableC, firstCharAscDec));
                    }
                    else if (actualCodeTable == 'A')
                    {
                        dataPairs.Add(BarcodeBase.IndexOf4(_Code128TableA, firstCharAscDec));
                    }
                    else if (actualCodeTable == 'B')
                    {
                        dataPairs.Add(BarcodeBase.IndexOf4(_Code128TableB, firstCharAscDec));
                    }
                }
                else
                {
                    if (actualCodeTable == 'C')
                    {
                        // In set C the next character must also be a digit. A lone trailing digit
                        // reads past the end of the content and throws. The extra j++ skips the
                        // second digit of the pair.
                        firstCharAscDec = int.Parse(GetContent()[j].ToString(CultureInfo.InvariantCulture) + GetContent()[j + 1].ToString(CultureInfo.InvariantCulture));
                        dataPairs.Add(firstCharAscDec);
                        j++;
                    }
                    else if (actualCodeTable == 'A')
                    {
                        firstCharAscDec = BarcodeBase.IndexOf4(_Code128TableA, firstCharAscDec);
                        dataPairs.Add(firstCharAscDec);
                    }
                    else if (actualCodeTable == 'B')
                    {
                        firstCharAscDec = BarcodeBase.IndexOf4(_Code128TableB, firstCharAscDec);
                        dataPairs.Add(firstCharAscDec);
                    }
                }
            }
        }

        //Draw the data in the right standard
        int[] arrDataPairs = (int[])dataPairs.ToArray(typeof(int));


        // The position weights run 1, 2, 3, and so on, over every symbol including the switch
        // codes.
        for (int i = 0; i < arrDataPairs.Length; i++)
        {
            AddPattern(_Code128Table[arrDataPairs[i]], START);
            code128StartCode = code128StartCode + (arrDataPairs[i] * (i + 1));
        }

        //Checksum
        int dd = code128StartCode % 103;
        // The remainder 0–102 is the check symbol's value and indexes the pattern table directly.
        AddPattern(_Code128Table[dd], START);
        //stop
        AddPattern(ResourceStrings.GetString(-1988565926), ResourceStrings.GetString(-1988564169));



    }

}//EOC
