using System;
using System.Text;

/// <summary>
/// Code 39 modulus 43 check character. When ValidData is told that the code holds characters
/// outside the Code 39 set, the code is first written in Code 39 full ASCII (two-character pairs)
/// and the check is taken over that.
/// </summary>
internal sealed class Code39Weight
{
    internal const string Symbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

    private bool fullAscii;
    private readonly StringBuilder sequence = new StringBuilder();
    private int weight;

    internal void ValidData(bool hasCharsOutsideSet)
    {
        fullAscii = hasCharsOutsideSet;
    }

    internal void AddSequence(string code)
    {
        sequence.Append(fullAscii ? ToFullAscii(code, "$", "%", "/", "+") : code);
    }

    internal void CalcWeight()
    {
        int sum = 0;
        foreach (char c in sequence.ToString())
        {
            int k = Symbols.IndexOf(c);
            if (k < 0)
                throw new ArgumentException("The code holds a character that Code 39 cannot encode: " + c);
            sum += k;
        }
        weight = sum % 43;
    }

    internal char CC()
    {
        return Symbols[weight];
    }

    /// <summary>
    /// Full ASCII form shared by Code 39 and Code 93: each character outside the basic set becomes
    /// a shift character ($, %, / or +, given by the caller) followed by a letter or sign.
    /// </summary>
    internal static string ToFullAscii(string code, string dollar, string percent, string slash, string plus)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in code)
        {
            if (c > 127)
                throw new ArgumentException("The code holds a character outside ASCII: " + c);
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || c == ' ' || c == '-' || c == '.')
                sb.Append(c);
            else if (c == 0) sb.Append(percent).Append('U');
            else if (c <= 26) sb.Append(dollar).Append((char)('A' + c - 1));
            else if (c <= 31) sb.Append(percent).Append((char)('A' + c - 27));
            else if (c == '/') sb.Append(slash).Append('O');
            else if (c == ':') sb.Append(slash).Append('Z');
            else if (c <= ',') sb.Append(slash).Append((char)('A' + c - '!'));
            else if (c <= '?') sb.Append(percent).Append((char)('F' + c - ';'));
            else if (c == '@') sb.Append(percent).Append('V');
            else if (c <= '_') sb.Append(percent).Append((char)('K' + c - '['));
            else if (c == '`') sb.Append(percent).Append('W');
            else if (c <= 'z') sb.Append(plus).Append((char)('A' + c - 'a'));
            else sb.Append(percent).Append((char)('P' + c - '{'));
        }
        return sb.ToString();
    }
}
