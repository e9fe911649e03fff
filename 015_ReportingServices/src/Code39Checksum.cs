/*
 * Check-character helpers built on a 43-character table. ComputeCheckChar adds each character's
 * table position and takes the sum modulo 43. AppendCheckChar replaces a parenthesised part of a
 * text with that check character, and ReplaceSpecialChars prepares text for display.
 */
using System;
using System.Text;
using Microsoft.Win32;

internal static class Code39Checksum
{
    /// <summary>
    /// A character's position in this string is its value: digits 0 to 9, letters 10 to 35, then
    /// the seven symbols 36 to 42.
    /// </summary>
    private static String _C128Table = @"0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

    internal static char ComputeCheckChar(string input)
    {
        int sum = 0;
        int weighting = 0;
        int i;


        // Characters not in the table add nothing; e.g. "AB" sums 10 + 11 = 21, which gives 'L'.
        for (i=0; i < input.Length; ++i)
        {
            weighting = CharValue(input[i]);
            if (weighting > -1)
                sum += weighting;
        }


        int checkDigit = sum % 43;
        return _C128Table[checkDigit];
    }


    private static int CharValue(char which)
    {
        return _C128Table.IndexOf(which);
    }


    internal static string ReplaceSpecialChars(string txt)
    {
        // In the shown text, spaces become '_' and zeros become 'Ø'.
        string space = System.String.Concat( '_' );            
        string ZERO = System.String.Concat( 'Ø');
        return txt.Replace(" ", space).Replace("0", ZERO);
    }

    /// <summary>
    /// Uses the first '(' and the first ')' and needs at least one character between them. For
    /// example, "AB(CD)EF" with prefix "+/" checks "+/CD": 41 + 40 + 12 + 13 = 106, and 106 % 43 =
    /// 20, which gives "ABKEF".
    /// </summary>
    internal static string AppendCheckChar(string strToCheck, string strCharToAdd)
    {
        System.Text.StringBuilder strBuld = null;
        int start = strToCheck.IndexOf('(');
        int end = strToCheck.IndexOf(')');
        string strRes;

        if ((start != -1))
        {
            if (((end != -1) 
                        && (end > (start + 1))))
            {
                try
                {
                    strBuld = new System.Text.StringBuilder();
                    if ((start > 0))
                    {
                        strBuld.Append(strToCheck, 0, start);
                    }


                    string findStr = strToCheck.Substring((start + 1), ((end - start) 
                                    - 1));
                    char exChar = ComputeCheckChar((strCharToAdd + findStr));
                    strBuld.Append(exChar);


                    if ((end < (strToCheck.Length - 1)))
                    {
                        strBuld.Append(strToCheck, (end + 1), (strToCheck.Length - end) 
                                - 1);
                    }


                    strRes = strBuld.ToString();
                }
                catch
                {
                    strRes = strToCheck;
                }
                return strRes;
            }
        }
        return strToCheck;
    } 
}
