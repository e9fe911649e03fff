using System;
using System.Collections.Generic;

/// <summary>
/// The two Code 93 check characters C and K (weights 1-20 and 1-15 from the right, modulus 47).
/// Characters outside the basic set are written in full ASCII with the four Code 93 shift
/// characters, shown as ($), (%), (/) and (+).
/// </summary>
internal sealed class Code93Weight
{
    private static readonly string[] Shifts = { "($)", "(%)", "(/)", "(+)" };

    private bool fullAscii;
    private readonly List<int> values = new List<int>();
    private int c;
    private int k;

    internal void ValidData(bool hasCharsOutsideSet)
    {
        fullAscii = hasCharsOutsideSet;
    }

    internal void AddSequence(string code)
    {
        string text = fullAscii ? Code39Weight.ToFullAscii(code, "\u0001", "\u0002", "\u0003", "\u0004") : code;
        foreach (char ch in text)
        {
            if (ch >= '\u0001' && ch <= '\u0004')
            {
                values.Add(42 + ch);
                continue;
            }
            int v = Code39Weight.Symbols.IndexOf(ch);
            if (v < 0)
                throw new ArgumentException("The code holds a character that Code 93 cannot encode: " + ch);
            values.Add(v);
        }
    }

    internal void CalcWeight()
    {
        c = Weigh(values, 20);
        List<int> withC = new List<int>(values);
        withC.Add(c);
        k = Weigh(withC, 15);
    }

    private static int Weigh(List<int> data, int maxWeight)
    {
        int sum = 0, weight = 1;
        for (int i = data.Count - 1; i >= 0; i--)
        {
            sum += data[i] * weight;
            weight = weight == maxWeight ? 1 : weight + 1;
        }
        return sum % 47;
    }

    internal string CC()
    {
        return ToText(c) + ToText(k);
    }

    private static string ToText(int value)
    {
        return value < 43 ? Code39Weight.Symbols[value].ToString() : Shifts[value - 43];
    }
}
