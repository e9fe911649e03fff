/*
 * Encodes text in which the first character (201, 202 or 203) picks start set A, B or C, and in
 * which later characters 201 to 203 switch sets explicitly. EncodePatternAutoGS1 turns each
 * remaining character into a symbol value in listToEncode. It follows the current set and switches
 * on its own only where a character does not fit. It then adds the patterns, the modulo-103 check
 * symbol and the stop pattern. EncodePatternAuto calls it after checking the first character.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Web.UI;


partial class Code128Barcode
{
    private void EncodePatternAutoGS1()
    {
        char currentMode = 'A';
        ArrayList listToEncode;
        int currentChar;
        int charInList;
        int index;
        int checkSum = 103;
        String patternToDraw;

        // Any other first character keeps set A and start value 103.
        charInList = GetText()[0];
        if (charInList == 201)
        {
            currentMode = 'A';
            checkSum = 103;
        }
        if (charInList == 202)
        {
            currentMode = 'B';
            checkSum = 104;
        }
        if (charInList == 203)
        {
            currentMode = 'C';
            checkSum = 105;
        }

        switch (currentMode)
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

        listToEncode = new System.Collections.ArrayList();
        currentChar = 0;

        // Starts at 1 because the first character only chose the start set.
        for (index = 1; index < GetText().Length; index++)
        {
            currentChar = GetText()[index];

            // Explicit set changes emit the switch values 101, 100 and 99 for A, B and C.
            if (currentChar == 201)
            {
                currentMode = 'A';
                listToEncode.Add(101);
            }
            else if (currentChar == 202)
            {
                currentMode = 'B';
                listToEncode.Add(100);
            }
            else if (currentChar == 203)
            {
                currentMode = 'C';
                listToEncode.Add(99);
            }
            else if (currentChar >= 300)
            {
                if (currentMode == 'C')
                {
                    listToEncode.Add(IndexOf4(_Code128Ctable, currentChar));
                }
                else if (currentMode == 'A')
                {
                    listToEncode.Add(IndexOf4(_Code128Atable, currentChar));
                }
                else if (currentMode == 'B')
                {
                    listToEncode.Add(IndexOf4(_Code128Btable, currentChar));
                }
            }
            else if (currentMode == 'C')
            {
                char cA = GetText()[index];
                // In set C, a digit pair is read as one value, and index moves past the second
                // digit. A character that does not start a digit pair is encoded after a switch to set B or A.
                if (index + 1 < GetText().Length && cA >= '0' && cA <= '9' && GetText()[index + 1] >= '0' && GetText()[index + 1] <= '9')
                {
                    charInList = int.Parse(cA.ToString(CultureInfo.InvariantCulture) + GetText()[index + 1].ToString(CultureInfo.InvariantCulture));
                    listToEncode.Add(charInList);
                    index++;
                }
                else
                {
                    // Set B is preferred when its table yields a non-negative position for the
                    // character; otherwise set A is used.
                    currentMode = IndexOf4(_Code128Btable, currentChar) >= 0 ? 'B' : 'A';
                    listToEncode.Add(currentMode == 'B' ? 100 : 101);
                    listToEncode.Add(currentMode == 'B' ? IndexOf4(_Code128Btable, currentChar) : IndexOf4(_Code128Atable, currentChar));
                }
            }
            else if (currentMode == 'A')
            {
                // In A, a character with a negative position in A but not in B switches to B. When
                // both lookups are negative, the negative value is added, and indexing
                // _code128Table with it below throws.
                charInList = IndexOf4(_Code128Atable, currentChar);
                if (charInList < 0 && IndexOf4(_Code128Btable, currentChar) >= 0)
                {
                    currentMode = 'B';
                    listToEncode.Add(100);
                    charInList = IndexOf4(_Code128Btable, currentChar);
                }
                listToEncode.Add(charInList);
            }
            else if (currentMode == 'B')
            {
                charInList = IndexOf4(_Code128Btable, currentChar);
                if (charInList < 0 && IndexOf4(_Code128Atable, currentChar) >= 0)
                {
                    currentMode = 'A';
                    listToEncode.Add(101);
                    charInList = IndexOf4(_Code128Atable, currentChar);
                }
                listToEncode.Add(charInList);
            }
        }

        // Example: character 203 followed by "0112" encodes 1 and 12, so the check value is (105 +
        // 1·1 + 12·2) % 103 = 27.
        int[] newTextPattern = (int[])listToEncode.ToArray(typeof(int));

        for (index = 0; index < newTextPattern.Length; index++)
        {
            patternToDraw = _code128Table[newTextPattern[index]];
            AddPattern(patternToDraw, _modulesPattern);
            checkSum = checkSum + (newTextPattern[index] * (index + 1));
        }


        checkSum = checkSum % 103;
        patternToDraw = _code128Table[checkSum];
        AddPattern(patternToDraw, _modulesPattern);

        AddPattern("2331112", "bwbwbwb");
    }
}
