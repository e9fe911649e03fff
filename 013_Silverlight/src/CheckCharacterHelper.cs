/*
 * Computes a check character by summing each character's position in the Chars alphabet. It also
 * splices that character into input where a part is wrapped in parentheses. The prefixed code
 * types call InsertCheckChar when their value is set, and ComputeCheckChar again when the bars are
 * built.
 */
using System;
using System.Text;
using System.Windows;

internal sealed class CheckCharacterHelper
{
    #region Constructors (1) 

    public CheckCharacterHelper()
    {
    }

    #endregion Constructors
     
    #region Methods (3) 

    private static string Chars = StringTable.Get(1554882851);

    internal static char ComputeCheckChar(string data)
    {
        int charSum = 0;
        int index = 0;

        // Characters absent from Chars add nothing to the sum, because Index returns -1 for them.
        for (int i = 0; i < data.Length; i++)
        {
            index = Index(data[i]);
            if (index > -1)
            {
                charSum += index;
            }
        }

        // The sum is reduced modulo 43, so Chars needs at least 43 characters; a sum of 100 picks
        // Chars[14].
        int checkDigitIndex = charSum % 43;

        return Chars[checkDigitIndex];
    }

    private static int Index(char c)
    {
        return Chars.IndexOf(c);
    }

    internal static string ReplaceSpecialCharacters(string temp)
    {
        string firstReplacement = StringTable.Get(1554882178);
        string secondReplacement = 'Ø'.ToString();

        return temp.Replace(StringTable.Get(1554885308), firstReplacement).Replace(StringTable.Get(1554889394), secondReplacement);
    }

    internal static string InsertCheckChar(string data, string prefix)
    {
        int start = data.IndexOf('(');
        int end = data.IndexOf(')');
        string result;

        // Only the first '(' and the first ')' count, and at least one character must lie between
        // them. For example, "AB(XY)C" becomes "AB", then the check character of prefix + "XY",
        // then "C". Otherwise, or if building the result fails, data comes back unchanged.
        if (start != -1 && (end != -1 && end > start + 1))
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                if (start > 0)
                {
                    sb.Append(data.Substring(0, start));
                }

                string subdata = data.Substring(start + 1, end - start - 1);
                char cd = ComputeCheckChar(prefix + subdata);
                sb.Append(cd);


                if (end < data.Length - 1)
                {
                    sb.Append(data.Substring(end + 1, data.Length - end - 1));
                }

                result = sb.ToString();
            }
            catch
            {
                result = data;
            }
        }
        else
        {
            return data;
        }

        return result;
    }

    #endregion Methods
}
