/*
 * Encodes the text as Code 128 and picks sets A, B and C on its own. CountDigits measures digit
 * runs. EncodePatternAuto chooses a start set, then walks the text and switches sets as the
 * characters demand, collecting symbol values in CheckChar. Only after that are the bar patterns
 * added and the modulo-103 check symbol and stop pattern appended. Text whose first character is
 * 201, 202 or 203 goes to the GS1 variant instead.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Web.UI;


partial class Code128Barcode
{
    /// <summary>
    /// Length of the run of ASCII digits that begins at start; 0 when start is not a digit or is
    /// past the end.
    /// </summary>
    private int CountDigits(int start)
    {
        int count = 0;
        for (; start < GetText().Length; start++)
        {
            if (GetText()[start] < '0' || GetText()[start] > '9')
            {
                break;
            }
            count++;
        }
        return count;
    }

    private void EncodePatternAuto()
    {
        int firstChar = GetText()[0];

        // A leading 201, 202 or 203 means the text names its own sets, so EncodePatternAutoGS1
        // handles it.
        if (firstChar == 201 || firstChar == 202 || firstChar == 203)
        {
            EncodePatternAutoGS1();
            return;
        }

        System.Collections.Generic.List<int> CheckChar = new System.Collections.Generic.List<System.Int32>();
        int index = 0;
        char setTable = 'B';
        // Start of the weighted sum; 103, 104 and 105 are the start-symbol values for sets A, B
        // and C.
        int checkdsum = 104;
        int charA;
        int pairValue;


        int numChar = CountDigits(0);
        // Set C opens for exactly two digits or for a leading run of four or more digits; e.g.
        // "123" matches neither rule and starts in B.
        if ((GetText().Length == 2 && numChar == 2) || ((GetText().Length >= 4) && numChar >= 4))
        {
            setTable = 'C';
            checkdsum = 105;
            // An odd run leaves its last digit for the loop; e.g. "12345A" pairs 12 and 34, then
            // the loop meets 5 in set C and switches to B.
            if (numChar % 2 != 0)
            {
                numChar--;
            }
            for (charA = 0; charA < numChar; charA += 2)
            {
                char cSum = GetText()[charA];
                pairValue = int.Parse(cSum.ToString(CultureInfo.InvariantCulture) + GetText()[charA + 1].ToString(CultureInfo.InvariantCulture));
                CheckChar.Add(pairValue);
            }
            index += numChar;
        }
        else if (firstChar < 32)
        {
            setTable = 'A';
            checkdsum = 103;
            CheckChar.Add(IndexOf4(_Code128Atable, firstChar));
            index++;
        }
        else
        {
            setTable = 'B';
            checkdsum = 104;
            CheckChar.Add(IndexOf4(_Code128Btable, firstChar));
            index++;
        }


        // Start patterns for sets A, B and C, each made of six widths colored by _modulesPattern.
        switch (setTable)
        {
            case 'A':
                AddPattern("211412", _modulesPattern);
                break;
            case 'B':
                AddPattern("211214", _modulesPattern);
                break;
            case 'C':
                AddPattern("211232", _modulesPattern);
                break;
        }

        // Each pass either consumes input in set A or B, or, in set C, only emits a switch code,
        // so that the next pass encodes the character in the new set.
        while (index < GetText().Length)
        {
            if (setTable == 'A')
            {
                numChar = CountDigits(index);
                // Four or more digits switch to C with value 99. An odd run first encodes its
                // leading digit in the current set so that the rest pairs up; e.g. "A12345" gives
                // A, 1, 99, 23, 45.
                if (numChar >= 4)
                {
                    if (numChar % 2 != 0)
                    {
                        CheckChar.Add(IndexOf4(_Code128Atable, GetText()[index]));
                        numChar--;
                        index++;
                    }
                    setTable = 'C';
                    CheckChar.Add(99);
                    for (charA = index; charA < index + numChar; charA += 2)
                    {
                        char cSum = GetText()[charA];
                        pairValue = int.Parse(cSum.ToString(CultureInfo.InvariantCulture) + GetText()[charA + 1].ToString(CultureInfo.InvariantCulture));
                        CheckChar.Add(pairValue);
                    }
                    index += numChar;
                }
                else if ((GetText()[index] >= '\0' && GetText()[index] <= '_') || (GetText()[index] >= 300 && GetText()[index] <= 303))
                {
                    CheckChar.Add(IndexOf4(_Code128Atable, GetText()[index]));
                    index++;
                }
                else
                {
                    setTable = 'B';
                    CheckChar.Add(100);
                    CheckChar.Add(IndexOf4(_Code128Btable, GetText()[index]));
                    index++;
                }
            }
            else if (setTable == 'B')
            {
                numChar = CountDigits(index);
                if (numChar >= 4)
                {
                    if (numChar % 2 != 0)
                    {
                        CheckChar.Add(IndexOf4(_Code128Btable, GetText()[index]));
                        numChar--;
                        index++;
                    }
                    setTable = 'C';
                    CheckChar.Add(99);
                    for (charA = index; charA < index + numChar; charA += 2)
                    {
                        char cSum = GetText()[charA];
                        pairValue = int.Parse(cSum.ToString(CultureInfo.InvariantCulture) + GetText()[charA + 1].ToString(CultureInfo.InvariantCulture));
                        CheckChar.Add(pairValue);
                    }
                    index += numChar;
                }
                else if ((GetText()[index] >= ' ' && GetText()[index] <= 127) || (GetText()[index] >= 300 && GetText()[index] <= 303))
                {
                    CheckChar.Add(IndexOf4(_Code128Btable, GetText()[index]));
                    index++;
                }
                else
                {
                    setTable = 'A';
                    CheckChar.Add(101);
                    CheckChar.Add(IndexOf4(_Code128Atable, GetText()[index]));
                    index++;
                }
            }
            else if (setTable == 'C')
            {
                numChar = CountDigits(index);
                if (numChar == 1)
                {
                    if (GetText().Length < index + 1)
                    {
                        if (GetText()[index + 1] <= 31)
                        {
                            setTable = 'A';
                            CheckChar.Add(101);
                        }
                        else
                        {
                            setTable = 'B';
                            CheckChar.Add(100);
                        }
                    }
                    else
                    {
                        setTable = 'B';
                        CheckChar.Add(100);
                    }
                }
                else if (GetText()[index] <= 31)
                {
                    setTable = 'A';
                    CheckChar.Add(101);
                }
                else
                {
                    setTable = 'B';
                    CheckChar.Add(100);
                }
            }
        }

        int[] tabCWeights = CheckChar.ToArray();

        // Each symbol's weight is its 1-based position after the start symbol. For example,
        // "12345678" gives 105 + 12·1 + 34·2 + 56·3 + 78·4 = 665, and 665 % 103 = 47 is the check
        // value.
        for (index = 0; index < tabCWeights.Length; index++)
        {
            AddPattern(_code128Table[tabCWeights[index]], _modulesPattern);
            checkdsum = checkdsum + tabCWeights[index] * (index+1);
        }

        int CheckCharNum = checkdsum % 103;
        AddPattern(_code128Table[CheckCharNum], _modulesPattern);
        // The stop pattern has seven widths, hence the seven-letter color string.
        AddPattern("2331112", "bwbwbwb");
    }
}
