using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reed-Solomon check of the Australia Post 4-state customer barcode. AddSequence takes the
/// content (2-digit format control code, 8-digit delivery point id, then customer information
/// for codes 59 and 62); CalcWeight turns it into bar states (0-3), fills the field with bar 3,
/// groups the bars in threes as GF(64) symbols and computes the four check symbols (generator
/// roots a^1..a^4, field polynomial x^6 + x + 1). CC holds them as four numbers 0-63.
/// </summary>
internal sealed class AusPost4StateCC
{
    // N table: each digit as two bars.
    private static readonly string[] NTable = { "00", "01", "02", "10", "11", "12", "20", "21", "22", "30" };
    // C table: upper-case letters, digits, space and '#' as three bars.
    private const string CChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 #";
    private static readonly string[] CTable = {
        "000", "001", "002", "010", "011", "012", "020", "021", "022", "100", "101", "102", "110",
        "111", "112", "120", "121", "122", "200", "201", "202", "210", "211", "212", "220", "221",
        "222", "300", "301", "302", "310", "311", "312", "320", "321", "322", "003", "013" };

    private readonly StringBuilder sequence = new StringBuilder();

    internal string CC { get; private set; } = string.Empty;

    internal void AddSequence(string code)
    {
        sequence.Append(code);
    }

    internal void CalcWeight()
    {
        string code = sequence.ToString();
        if (code.Length < 10)
            throw new ArgumentException("The code needs the format control code and the delivery point id (10 digits).");
        for (int i = 0; i < 10; i++)
            if (!char.IsDigit(code[i]))
                throw new ArgumentException("The format control code and the delivery point id may contain numbers only.");

        string fcc = code.Substring(0, 2);
        string customer = code.Substring(10);
        int customerBars;
        if (fcc == "59") customerBars = 16;
        else if (fcc == "62") customerBars = 31;
        else if (customer.Length == 0) customerBars = 0;
        else throw new ArgumentException("Only format control codes 59 and 62 carry customer information.");

        StringBuilder bars = new StringBuilder();
        foreach (char c in code.Substring(0, 10))
            bars.Append(NTable[c - '0']);

        // Customer information made only of digits uses the N table, any other the C table.
        bool numeric = true;
        foreach (char c in customer)
            if (!char.IsDigit(c)) numeric = false;
        StringBuilder ci = new StringBuilder();
        foreach (char c in customer)
        {
            if (numeric)
                ci.Append(NTable[c - '0']);
            else
            {
                int k = CChars.IndexOf(c);
                if (k < 0)
                    throw new ArgumentException("The customer information holds a character the barcode cannot encode: " + c);
                ci.Append(CTable[k]);
            }
        }
        if (ci.Length > customerBars)
            throw new ArgumentException("The customer information is too long for format control code " + fcc + ".");
        bars.Append(ci.ToString().PadRight(customerBars, '3'));
        // The data bars are filled with bar 3 to a whole number of symbols.
        while (bars.Length % 3 != 0)
            bars.Append('3');

        List<int> symbols = new List<int>();
        for (int i = 0; i < bars.Length; i += 3)
            symbols.Add((bars[i] - '0') * 16 + (bars[i + 1] - '0') * 4 + (bars[i + 2] - '0'));

        int[] check = ReedSolomon(symbols);
        CC = check[0] + " " + check[1] + " " + check[2] + " " + check[3];
    }

    private static int[] ReedSolomon(List<int> data)
    {
        int[] exp = new int[128];
        int[] log = new int[64];
        int v = 1;
        for (int i = 0; i < 63; i++)
        {
            exp[i] = v;
            log[v] = i;
            v <<= 1;
            if ((v & 64) != 0) v ^= 0x43;
        }
        for (int i = 63; i < 128; i++) exp[i] = exp[i - 63];
        Func<int, int, int> mul = (a, b) => (a == 0 || b == 0) ? 0 : exp[log[a] + log[b]];

        // Generator polynomial (x - a^1)(x - a^2)(x - a^3)(x - a^4), highest power first.
        int[] gen = { 1 };
        for (int r = 1; r <= 4; r++)
        {
            int[] next = new int[gen.Length + 1];
            for (int i = 0; i < gen.Length; i++)
            {
                next[i] ^= gen[i];
                next[i + 1] ^= mul(gen[i], exp[r]);
            }
            gen = next;
        }

        int[] rem = new int[4];
        foreach (int s in data)
        {
            int feedback = s ^ rem[0];
            for (int i = 0; i < 3; i++)
                rem[i] = rem[i + 1] ^ mul(feedback, gen[i + 1]);
            rem[3] = mul(feedback, gen[4]);
        }
        return rem;
    }
}
