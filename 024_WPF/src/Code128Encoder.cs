/*
 * Turns the barcode text into a sequence of Code 128 module patterns. The constructor loads the
 * shared pattern and code set tables, which every path relies on. ResetElements checks the text
 * against the regular expression for the current code set, then calls BuildSymbol. For a fixed
 * code set A, B or C, BuildSymbol emits a start pattern, one pattern per character or digit pair,
 * a check character from ComputeChecksum and a stop pattern. In Auto mode EncodeAuto picks and
 * switches code sets itself. If the text starts with a selector value 201–203, EncodeAuto hands
 * off to EncodeWithCodeSetChars, which follows the sets named in the text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WPF;

internal partial class Code128Encoder : BarcodeSymbology
{
    //Patterns for every code value
    private string[] modulePatterns;

    //These arrays are also used in ComputeChecksum method
    private int[] codeSetATable;
    /// <summary>
    /// In each code set table, a position is a code value and the entry at that position is the
    /// character (or number) it encodes. IndexOf4 maps a character value to its code value, and
    /// indexing maps a code value back to a character value; a result of -1 is treated as "not in
    /// this set".
    /// </summary>
    private int[] codeSetBTable;
    private int[] codeSetCTable;

    /// <summary>
    /// Format string passed with every start, data and check pattern; the stop pattern is added
    /// with a different format string.
    /// </summary>
    private static string patternFormat = StringTable.GetCachedString(-809524699);

    //Pattern for Code128 A chars
    private static string codeSetAPattern = StringTable.GetCachedString(-809518543);

    //Pattern for Code128 B chars
    private static string codeSetBPattern = StringTable.GetCachedString(-809518564);

    //Pattern for Code128 C chars
    private static string codeSetCPattern = StringTable.GetCachedString(-809518385);

    //Pattern for Code128 auto chars
    private static string autoPattern = StringTable.GetCachedString(-809518425);


    /// <summary>
    /// Chooses the table, start value and validation pattern used by every other method; it starts
    /// as Auto, and changing it after the text is set changes how ResetElements validates that
    /// text.
    /// </summary>
    private Code128 codeSet;

    //Constructor
    public Code128Encoder()
    {
        // LoadTables fills modulePatterns and the three code set tables, which every encoding path
        // indexes, so it has to run before anything is built.
        LoadTables();

        codeSet = Code128.Auto;
        SetInverted(true);
    }

    //get/set the Code128 type.
    //Code 128 Auto doesn't enforce any subtype, instead
    //it auto-select the best subtype depending on the barcode value
    public Code128 CodeSet()
    {
        return codeSet;
    }
    public void SetCodeSet(Code128 value)
    {
        codeSet = value;
    }

    /// <summary>
    /// Validation runs before the base reset and the build, so an empty text or one that fails the
    /// current code set's expression throws before any pattern is added here.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeText);

        if (MatchesCodeSet(GetText()) == false)
            throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue);

        base.ResetElements();
        BuildSymbol();
    }

    //Test if the input is valid for the current Code128 type
    public bool MatchesCodeSet(string value)
    {
        string pattern = string.Empty;

        switch (codeSet)
        {
            case Code128.Auto:
                pattern = autoPattern;
                break;

            case Code128.A:
                pattern = codeSetAPattern;
                break;

            case Code128.B:
                pattern = codeSetBPattern;
                break;

            case Code128.C:
                pattern = codeSetCPattern;
                break;
        }

        // A new Regex is built on every call from the selected set's pattern; IsMatch succeeds
        // when the pattern matches anywhere in the value unless the pattern itself is anchored.
        System.Text.RegularExpressions.Regex regex =
            new System.Text.RegularExpressions.Regex(pattern);

        return regex.IsMatch(value);
    }

    /// <summary>
    /// Returns the check character as a character value, not a code value: each symbol's code value
    /// is multiplied by its 1-based position, the start value is added, the total is reduced modulo
    /// 103, and the result is mapped back through the table. For example, with set B and code
    /// values 33 and 34: (104 + 33·1 + 34·2) % 103 = 205 % 103 = 102, and the method returns
    /// codeSetBTable[102].
    /// </summary>
    public int ComputeChecksum()
    {
        if (GetText() != null && GetText().Length > 0)
        {

            int checkSum = 0;
            int tableIndex = -1;
            int[] pattern = new int[] { };

            int codeset = 0;
            int i;

            //Calc offset according to Code128 type
            switch (codeSet)
            {
                // 103, 104 and 105 are the start values for sets A, B and C; they seed the
                // weighted sum as its first term.
                case Code128.A:
                    codeset = 103;
                    pattern = codeSetATable;

                    break;

                case Code128.B:
                    codeset = 104;
                    pattern = codeSetBTable;
                    break;

                case Code128.C:
                    codeset = 105;
                    pattern = codeSetCTable;
                    break;
            }

            int iWeight = 1;
            int charVal = 0;
            int code = -1;

            for (i = 0; i < GetText().Length; i++)
            {
                // Set C consumes two digits per symbol, so "1234" gives 12 then 34. An odd
                // trailing digit is parsed alone: "123" gives 12 then 3.
                if (codeSet == Code128.C)//numbers
                {
                    string number = GetText()[i].ToString(System.Globalization.CultureInfo.InvariantCulture);

                    //Check next char, if any
                    if ((i+ 1) < GetText().Length)
                    {
                        number += GetText()[i + 1].ToString(System.Globalization.CultureInfo.InvariantCulture);
                        i++;                           
                    }

                    // The pair is looked up as a number in the C table, not as a character code.
                    charVal = int.Parse(number);
                    tableIndex = IndexOf4(pattern, charVal);

                    if (tableIndex != -1)
                    {
                        checkSum += tableIndex * iWeight;
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeExceptionMessages.InvalidCode128Data);
                    }
                }
                else
                {
                    charVal = GetText()[i];

                    tableIndex = IndexOf4(pattern, charVal);
                    if (tableIndex != -1)
                    {
                        checkSum += tableIndex * iWeight;
                    }
                    else
                    {
                        throw new BarcodeException(BarcodeExceptionMessages.InvalidCode128Data);
                    }
                }

                // The weight grows once per symbol, so in set C a digit pair counts as a single
                // position.
                iWeight++;
            }

            int modVal = (codeset + checkSum) % 103;
            try
            {
                // Maps the reduced value back to the character it stands for; an index outside the
                // table is turned into the same BarcodeException as a bad character.
                code = pattern[modVal];
            }
            catch
            { throw new BarcodeException(BarcodeExceptionMessages.InvalidCode128Data); }

            return code;
        }

        // Reached only for empty or null text; a filled text always returns or throws inside the
        // block above.
        throw new BarcodeException(BarcodeExceptionMessages.InvalidCode128Data);
    }

    protected virtual void BuildSymbol()
    {
        int i, tableIndex;
        int[] pattern;
        int codeset, charVal;
        string number;
        StringBuilder str;

        if (codeSet == Code128.Auto)
        {
            EncodeAuto();
        }
        else
        {
            //Select proper pattern table
            pattern = new int[] { };
            switch (codeSet)
            {
                case Code128.A:
                    pattern = codeSetATable;
                    // Each fixed set has its own start pattern, added before any data pattern.
                    AddPattern(StringTable.GetCachedString(-809518254), patternFormat);
                    break;

                case Code128.B:
                    pattern = codeSetBTable;
                    AddPattern(StringTable.GetCachedString(-809518243), patternFormat);
                    break;

                case Code128.C:
                    pattern = codeSetCTable;
                    AddPattern(StringTable.GetCachedString(-809518296), patternFormat);
                    break;
            }

            tableIndex = 0;
            charVal = 0;

            for (i = 0; i < GetText().Length; i++)
            {
                if (codeSet == Code128.C)//numbers
                {
                    number = GetText()[i].ToString(System.Globalization.CultureInfo.InvariantCulture);

                    //Check next char, if any
                    if ((i + 1) < GetText().Length)
                    {
                        number += GetText()[i + 1].ToString(System.Globalization.CultureInfo.InvariantCulture);
                        i++;
                    }

                    // In set C the pair's numeric value is used directly as the index into
                    // modulePatterns, so "07" selects pattern 7 without a table lookup.
                    charVal = int.Parse(number);

                    if (tableIndex != -1)
                        AddPattern(this.modulePatterns[charVal], patternFormat);
                }
                else
                {
                    charVal = GetText()[i];

                    // A character absent from the table adds no pattern here, but ComputeChecksum
                    // below throws InvalidCode128Data for that same character.
                    tableIndex = IndexOf4(pattern, charVal);
                    if (tableIndex != -1)
                        AddPattern(this.modulePatterns[tableIndex], patternFormat);
                }
            }
            //Get checksum and encode
            try
            {
                // The checksum comes back as a character value, so IndexOf4 turns it into a code
                // value again to find its module pattern.
                int checksum = ComputeChecksum();

                tableIndex = IndexOf4(pattern, checksum);
                if (tableIndex != -1)
                    AddPattern(modulePatterns[tableIndex], patternFormat);
            }
            catch (Exception ex) { throw ex; }

            //Encode Stop pattern
            AddPattern(StringTable.GetCachedString(-809518277), StringTable.GetCachedString(-809524522));
        }

        // The caption drops the selector values 201–203 and the FNC values 300–303, so only data
        // characters are shown; this applies to Auto as well as to the fixed sets.
        if (GetRightAligned())
        {
            str = new StringBuilder();

            charVal = 0;
            for (i = 0; i < GetText().Length; i++)
            {
                charVal = GetText()[i];
                if (!(charVal == 201 || charVal == 202 || charVal == 203 ||
                    charVal == 300 || charVal == 301 || charVal == 302 || charVal == 303))
                { str.Append(GetText()[i]); }
            }

            SetCaption(str.ToString());
        }
    }

    /// <summary>
    /// Returns the length of the run of ASCII digits that starts at index, or 0 if that character
    /// is not a digit; for "AB1234C" from index 2 it returns 4.
    /// </summary>
    private int CountDigits(int index)
    {
        int count = 0;
        for (; index < GetText().Length; ++index)
        {
            if (GetText()[index] < '0' || GetText()[index] > '9')
                break;

            ++count;
        }
        return count;
    }

    private void EncodeAuto()
    {
        //Takes best advantage of the patterns available in the code to achieve
        //the shortest possible encodation of the input string.

        char currentSet;
        int codeset;
        int checksum;
        int count;
        int tableIndex;
        int charVal;

        // Indexing position 0 relies on ResetElements having already rejected empty text.
        charVal = GetText()[0];

        //if the first char is a code set selector then
        //the text is encoded with the given code sets
        if (charVal == 201 || charVal == 202 || charVal == 203)
        {
            EncodeWithCodeSetChars();
            return;
        }

        System.Collections.Generic.List<int> codes = new List<int>();

        tableIndex = 0;

        //Flag as per first character in test
        currentSet = 'B';
        codeset = 104;

        // Counts the leading digits that decide whether the symbol starts in set C.
        count = CountDigits(0);

        // The symbol starts in set C only when the whole text is two digits, or when there are at
        // least four leading digits in a text of four or more characters. For example, "12" starts
        // in C, "123" starts in B, and "12345A" starts in C.
        if ((GetText().Length == 2 && count == 2) ||
            (GetText().Length >= 4 && count >= 4))
        {
            //Code Digits
            currentSet = 'C';
            codeset = 105;

            // An odd run leaves its last digit for the main loop: with 5 digits, the pairs 12 and
            // 34 are encoded and tableIndex becomes 4.
            if (count % 2 > 0)
                count--;

            for (int i = 0; i < count; i += 2)
            {

                charVal = Convert.ToInt32(
                            GetText()[i].ToString(System.Globalization.CultureInfo.InvariantCulture) +
                            GetText()[i + 1].ToString(System.Globalization.CultureInfo.InvariantCulture)
                            );
                                    
                codes.Add(charVal);
            }

            tableIndex += count;
        }
        else if (charVal < 32) //Determine first choice by first char
        {
            //Starting in Code Set A
            currentSet = 'A';
            // A first character below 32 exists only in set A, so the symbol starts there.
            codeset = 103;

            codes.Add(IndexOf4(codeSetATable, charVal));
            tableIndex += 1;
        }
        else
        {
            //Otherwise start in Code Set B
            currentSet = 'B';
            codeset = 104;

            // The codes list holds code values (table positions), not character values; these
            // index modulePatterns directly later.
            codes.Add(IndexOf4(codeSetBTable, charVal));
            tableIndex += 1;
        }

        //Encode start pattern of the selected Code Set
        switch (currentSet)
        {
            // The start pattern is added now, but the collected codes are only turned into
            // patterns after the loop, so the start still comes first in the symbol.
            case 'A':
                AddPattern(StringTable.GetCachedString(-809518254), patternFormat);
                break;

            case 'B':
                AddPattern(StringTable.GetCachedString(-809518243), patternFormat);
                break;

            case 'C':
                AddPattern(StringTable.GetCachedString(-809518296), patternFormat);
                break;
        }

        //Encode data characters
        while (tableIndex < GetText().Length)
        {
            if (currentSet == 'A')
            {
                // In set A, a run of four or more digits switches to set C. If the run is odd, its
                // first digit is encoded in A first so the rest pairs evenly: for "12345", '1'
                // goes in A, then CODE_C, 23 and 45.
                count = CountDigits(tableIndex);

                if (count >= 4)
                {
                    //Encode switch to Code Set C if next run of digits is sufficient
                    if (count % 2 == 1)
                    {
                        codes.Add(IndexOf4(codeSetATable, GetText()[tableIndex]));
                        count--;
                        tableIndex += 1;
                    }
                    currentSet = 'C';
                    codes.Add(99);//99=CODE_C
                    //Encode indicated number of digits in Code Set C format
                    for (int i = tableIndex; i < (tableIndex + count); i += 2)
                    {
                        charVal = Convert.ToInt32(
                            GetText()[i].ToString(System.Globalization.CultureInfo.InvariantCulture) +
                            GetText()[i + 1].ToString(System.Globalization.CultureInfo.InvariantCulture)
                            );
                        codes.Add(charVal);
                    }
                    tableIndex += count;
                }
                else if (GetText()[tableIndex] < 96 || (GetText()[tableIndex] >= 300 && GetText()[tableIndex] <= 303))//Managing FNC1, FNC2, FNC3 and FNC4
                {
                    //Encode single character in current Code Set
                    codes.Add(IndexOf4(codeSetATable, GetText()[tableIndex]));
                    tableIndex += 1;
                }
                else
                {
                    //Shift to Code Set B for current character
                    currentSet = 'B';
                    // This is a lasting switch: currentSet stays B for the following characters
                    // until a later rule switches again.
                    codes.Add(100);//100=CODE_B

                    codes.Add(IndexOf4(codeSetBTable, GetText()[tableIndex]));
                    tableIndex += 1;
                }
            }
            else if (currentSet == 'B')
            {
                // Set B applies the same digit-run rule as set A, including the odd-run handling.
                count = CountDigits(tableIndex);

                if (count >= 4)
                {
                    //Encode switch to Code Set C if next run of digits is sufficient
                    if (count % 2 == 1)
                    {
                        codes.Add(IndexOf4(codeSetBTable, GetText()[tableIndex]));
                        count--;
                        tableIndex += 1;
                    }
                    currentSet = 'C';
                    codes.Add(99);//CODE_C
                    //Encode indicated number of digits in Code Set C format

                    for (int i = tableIndex; i < (tableIndex + count); i += 2)
                    {
                        charVal = Convert.ToInt32(
                            GetText()[i].ToString(System.Globalization.CultureInfo.InvariantCulture) +
                            GetText()[i + 1].ToString(System.Globalization.CultureInfo.InvariantCulture)
                            );
                        codes.Add(charVal);
                    }
                    tableIndex += count;
                }
                else if ((GetText()[tableIndex] >= 32 && GetText()[tableIndex] <= 127) || (GetText()[tableIndex] >= 300 && GetText()[tableIndex] <= 303))//Managing FNC1, FNC2, FNC3 and FNC4
                {
                    //Encode single character in current Code Set
                    codes.Add(IndexOf4(codeSetBTable, GetText()[tableIndex]));
                    tableIndex += 1;
                }
                else
                {
                    // Characters outside 32–127 and outside 300–303, such as control characters
                    // below 32, make the encoder switch to set A.
                    currentSet = 'A';
                    codes.Add(101);//CODE_A
                    codes.Add(IndexOf4(codeSetATable, GetText()[tableIndex]));
                    tableIndex += 1;
                }
            }
            else if (currentSet == 'C')
            {
                // Set C adds no data inside this loop; it only adds CODE_A or CODE_B. Because
                // tableIndex does not move, the next pass encodes the same character in the new
                // set.
                count = CountDigits(tableIndex);

                // A single digit left after pairing cannot form a C pair, so the encoder leaves
                // set C.
                if (count == 1)//'Less than 2 digits before string ending
                {
                    //point to last char
                    if (GetText().Length < (tableIndex + 1))
                    {
                        //Encode switch to A or B
                        //Note Code 128 Set C does not have an odd number of chars

                        if (GetText()[tableIndex + 1] <= 31)
                        {
                            currentSet = 'A';
                            codes.Add(101);//CODE_A
                        }
                        else
                        {
                            currentSet = 'B';
                            codes.Add(100);//CODE_B
                        }
                    }
                    else
                    {
                        // Taken on this branch whenever the text still has characters after the
                        // lone digit, so the digit is encoded in set B.
                        currentSet = 'B';
                        codes.Add(100);//CODE_B
                    }
                }
                else
                {
                    //Encode single character in current Code Set
                    if (GetText()[tableIndex] <= 31)
                    {
                        // A control character (31 or below) needs set A; anything else goes to B.
                        currentSet = 'A';
                        codes.Add(101);//CODE_A
                    }
                    else
                    {
                        currentSet = 'B';
                        codes.Add(100);//CODE_B
                    }
                }
            }
        }

        int[] cs128 = codes.ToArray();

        // The weighted sum starts from the start value, and each code is multiplied by its 1-based
        // position. For "1234" starting in C, the codes are 12 and 34: 105 + 12·1 + 34·2 = 185,
        // and 185 % 103 = 82, so pattern 82 is the check character.
        checksum = codeset;
        for (int i = 0; i < cs128.Length; i++)
        {
            // Patterns are indexed by code value here, and the remainder below is used directly as
            // an index, with no mapping back through a table as ComputeChecksum does.
            AddPattern(modulePatterns[cs128[i]], patternFormat);
            checksum = checksum + (cs128[i] * (i + 1));
        }

        //Calc modulo 103
        int tmpMod = checksum % 103;

        //Encode check character
        AddPattern(modulePatterns[tmpMod], patternFormat);

        // The stop pattern uses its own format string, as in BuildSymbol.
        AddPattern(StringTable.GetCachedString(-809518277), StringTable.GetCachedString(-809524522));
    }
    /// <summary>
    /// Follows the code sets named in the text. The first character (201, 202 or 203) selects the
    /// start set. Later 201–203 values add CODE_A (101), CODE_B (100) or CODE_C (99). Values of 300
    /// and above are looked up in the current set's table, and other characters are encoded as
    /// digit pairs in C or by table lookup in A and B.
    /// </summary>
    private void EncodeWithCodeSetChars()
    {
        System.Collections.ArrayList codes;
        // These defaults are always overwritten, because EncodeAuto calls this method only when
        // the first character is 201, 202 or 203.
        char currentSet = 'A';
        int checksum = 0;
        int count, tableIndex, charVal;

        int codeset = 103;

        charVal = GetText()[0];

        if (charVal == 201)
        {
            currentSet = 'A';
            codeset = 103;
        }

        if (charVal == 202)
        {
            currentSet = 'B';
            codeset = 104;
        }

        if (charVal == 203)
        {
            currentSet = 'C';
            codeset = 105;
        }

        switch (currentSet)
        {
            case 'A':
                AddPattern(StringTable.GetCachedString(-809518254), patternFormat);
                break;

            case 'B':
                AddPattern(StringTable.GetCachedString(-809518243), patternFormat);
                break;

            case 'C':
                AddPattern(StringTable.GetCachedString(-809518296), patternFormat);
                break;
        }

        codes = new System.Collections.ArrayList();

        count = 0;

        // Starts at 1 because position 0 held the start selector, which is already encoded as the
        // start pattern.
        for (int i = 1; i < GetText().Length; i++)
        {
            count = GetText()[i];
            if (count == 201)
            {
                currentSet = 'A';
                codes.Add(101);
            }
            else if (count == 202)
            {
                currentSet = 'B';
                codes.Add(100);
            }
            else if (count == 203)
            {
                currentSet = 'C';
                codes.Add(99);
            }
            else if (count >= 300)
            {
                if (currentSet == 'C')
                {
                    codes.Add(IndexOf4(codeSetCTable, count));
                }
                else if (currentSet == 'A')
                {
                    codes.Add(IndexOf4(codeSetATable, count));
                }
                else if (currentSet == 'B')
                {
                    codes.Add(IndexOf4(codeSetBTable, count));
                }
            }
            else
            {
                if (currentSet == 'C')
                {
                    // Set C reads this character and the next one as two digits and skips ahead,
                    // so "56" becomes the code value 56.
                    charVal = Convert.ToInt32(
                                GetText()[i].ToString(System.Globalization.CultureInfo.InvariantCulture) +
                                GetText()[i + 1].ToString(System.Globalization.CultureInfo.InvariantCulture)
                                );
                    codes.Add(charVal);
                    i++;
                }
                else if (currentSet == 'A')
                {
                    charVal = IndexOf4(codeSetATable, count);
                    codes.Add(charVal);
                }
                else if (currentSet == 'B')
                {
                    charVal = IndexOf4(codeSetBTable, count);
                    codes.Add(charVal);
                }
            }

        }

        // The ArrayList holds boxed ints; ToArray with typeof(int) unboxes them into an int[] for
        // the loop below.
        int[] cs128 = (int[])codes.ToArray(typeof(int));

        // Same check computation as in EncodeAuto: start value plus each code value times its
        // 1-based position, then modulo 103.
        checksum = codeset;
        for (int i = 0; i < cs128.Length; i++)
        {
            AddPattern(modulePatterns[cs128[i]], patternFormat);
            checksum = checksum + (cs128[i] * (i + 1));
        }

        int tmpMod = checksum % 103;

        AddPattern(modulePatterns[tmpMod], patternFormat);


        // The stop pattern closes the symbol after the check character.
        AddPattern(StringTable.GetCachedString(-809518277), StringTable.GetCachedString(-809524522));

    }
}
