/*
 * Turns a digit-led string into a string of symbol characters and draws each one with
 * AppendControl. Build checks the text against a pattern, resets the layout, then calls Encode.
 * Encode calls Generate, which encodes a 2-digit prefix and an 8-digit number as 2-character
 * groups and an optional customer field as 3-character groups. Generate then packs the result into
 * 6-bit symbols, adds four check symbols computed in a 64-element field, and wraps everything in
 * start and stop marks. The multiplication table and generator are static and filled on first use.
 */
using System;
using System.Text;

internal sealed class EncodedBarcode : BarcodeBase
{
    string formattedText = string.Empty;
    /// <summary>
    /// Check values from the last Generate call, joined by the separator; empty when generation
    /// failed.
    /// </summary>
    internal string check = string.Empty;

    static string validationPattern = ResourceStrings.GetString(1721518941);
    /// <summary>
    /// multiplyTable[a, b] holds the field product of a and b for values 0–63, filled by
    /// BuildTables.
    /// </summary>
    static int[,] multiplyTable = new int[64, 64];
    /// <summary>
    /// Coefficients of the degree-4 divisor used in ComputeCheck, lowest degree first. The leading
    /// 1 is what clears each consumed coefficient.
    /// </summary>
    static int[] generator = new int[5];
    static string digitPatterns = ResourceStrings.GetString(1721518958);
    static string letterPatterns = ResourceStrings.GetString(1721518859);
    static string[] symbolPatterns = new string[] {
        ResourceStrings.GetString(1721518656), ResourceStrings.GetString(1721518714), ResourceStrings.GetString(1721518708), ResourceStrings.GetString(1721518702),
        ResourceStrings.GetString(1721518616), ResourceStrings.GetString(1721518610), ResourceStrings.GetString(1721518604), ResourceStrings.GetString(1721518598),
        ResourceStrings.GetString(1721518640), ResourceStrings.GetString(1721518634), ResourceStrings.GetString(1721518628), ResourceStrings.GetString(1721518814),
        ResourceStrings.GetString(1721518792), ResourceStrings.GetString(1721518786), ResourceStrings.GetString(1721518844), ResourceStrings.GetString(1721518838),
        ResourceStrings.GetString(1721518816), ResourceStrings.GetString(1721518746), ResourceStrings.GetString(1721518740), ResourceStrings.GetString(1721518734),
        ResourceStrings.GetString(1721518776), ResourceStrings.GetString(1721518770), ResourceStrings.GetString(1721518764), ResourceStrings.GetString(1721518758),
        ResourceStrings.GetString(1721518416), ResourceStrings.GetString(1721518410), ResourceStrings.GetString(1721518404), ResourceStrings.GetString(1721518462),
        ResourceStrings.GetString(1721518440), ResourceStrings.GetString(1721518434), ResourceStrings.GetString(1721518364), ResourceStrings.GetString(1721518358),
        ResourceStrings.GetString(1721518336), ResourceStrings.GetString(1721518394), ResourceStrings.GetString(1721518388), ResourceStrings.GetString(1721518382),
        ResourceStrings.GetString(1721518552), ResourceStrings.GetString(1721518546), ResourceStrings.GetString(1721518540), ResourceStrings.GetString(1721518534),
        ResourceStrings.GetString(1721518576), ResourceStrings.GetString(1721518570), ResourceStrings.GetString(1721518564), ResourceStrings.GetString(1721518494),
        ResourceStrings.GetString(1721518472), ResourceStrings.GetString(1721518466), ResourceStrings.GetString(1721518524), ResourceStrings.GetString(1721518518),
        ResourceStrings.GetString(1721518496), ResourceStrings.GetString(1721518170), ResourceStrings.GetString(1721518164), ResourceStrings.GetString(1721518158),
        ResourceStrings.GetString(1721518200), ResourceStrings.GetString(1721518194), ResourceStrings.GetString(1721518188), ResourceStrings.GetString(1721518182),
        ResourceStrings.GetString(1721518096), ResourceStrings.GetString(1721518090), ResourceStrings.GetString(1721518084), ResourceStrings.GetString(1721518142),
        ResourceStrings.GetString(1721518120), ResourceStrings.GetString(1721518114), ResourceStrings.GetString(1721518300), ResourceStrings.GetString(1721518294)
    };
    /// <summary>
    /// Guards BuildTables so the tables are filled only once.
    /// </summary>
    static bool tablesReady = false;

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0)
            throw new ArgumentException(ResourceStrings.GetString(1721518272));
        if (!IsMatch(Content(), validationPattern))
            throw new ArgumentException(ResourceStrings.GetString(1721518253));

        base.Build();
        Encode();
    }

    protected void Encode()
    {
        // Generate reports any failure as null instead of throwing. A bad string therefore
        // produces no bars here, but execution still reaches the caption code below.
        string barString = Generate(Content(), out check);
        if (barString != null)
        {
            for (int i = 0; i < barString.Length; i++)
            {
                base.AppendControl(barString[i]);
            }
        }
        string separator = ResourceStrings.GetString(1721519969);
        // Groups the text as 2 + 8 + rest: "123456789011" becomes "12", separator, "34567890",
        // separator, "11". Content shorter than 10 characters makes Substring throw.
        if (Content().Length > 10)
        {
            formattedText = Content().Substring(0, 2) + separator + Content().Substring(2, 8) + separator + Content().Substring(10);
        }
        else
        {
            formattedText = Content().Substring(0, 2) + separator + Content().Substring(2, 8);
        }
        // Tag receives the check values and Caption the grouped text, so callers can read both
        // after Build.
        base.Tag(separator + check);
        base.Caption(formattedText);
    }

    /// <summary>
    /// Row 1 is the identity. Each later row belongs to the next power of 2 and is made by doubling
    /// the previous row entry by entry, XORing with 67 whenever the result leaves 0–63 (32×2 = 64,
    /// and 64 XOR 67 = 3). Because the powers of 2 reach all 63 non-zero values, every row gets
    /// filled. Rows revisited after the powers cycle receive identical values.
    /// </summary>
    static void BuildTables()
    {
        if (!tablesReady)
        {
            int i, next, j, prev;
            int primitive = 67;
            int fieldSize = 64;
            for (i = 0; i < 64; i++)
            {
                multiplyTable[0, i] = 0;
                multiplyTable[1, i] = i;
            }
            prev = 1;
            for (i = 0; i < 64; i++)
            {
                next = prev * 2;
                if (next >= fieldSize)
                {
                    next ^= primitive;
                }
                for (j = 0; j < 64; j++)
                {
                    multiplyTable[next, j] = multiplyTable[prev, j] * 2;
                    if (multiplyTable[next, j] >= fieldSize)
                    {
                        multiplyTable[next, j] ^= primitive;
                    }
                }
                prev = next;
            }
            generator[0] = 48;
            generator[1] = 17;
            generator[2] = 29;
            generator[3] = 30;
            generator[4] = 1;
            tablesReady = true;
        }
    }

    /// <summary>
    /// Each character maps to a 3-character slice of letterPatterns. 'A'–'Z' start at offset 0 ('C'
    /// → 6), 'a'–'z' at 78 ('c' → 84), and '0'–'9' at 156 ('5' → 171). A space or any other
    /// character uses the slice six characters from the end, and '#' uses the last slice.
    /// </summary>
    static string EncodeLetters(string text)
    {
        StringBuilder sb = new StringBuilder();
        byte code;
        int index = 0;
        for (int i = 0; i < text.Length; i++)
        {
            code = (byte)text[i];
            if (code > 64 && code < 91)
            {
                index = (code - 65) * 3;
            }
            else if (code > 96 && code < 123)
            {
                index = (code - 97) * 3 + 78;
            }
            else if (code > 47 && code < 58)
            {
                index = (code - 48) * 3 + 156;
            }
            else if (code == 32)
            {
                index = letterPatterns.Length - 6;
            }
            else if (code == 35)
            {
                index = letterPatterns.Length - 3;
            }
            else
            {
                index = letterPatterns.Length - 6;
            }
            sb.Append(letterPatterns.Substring(index, 3));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Reads only the first four values, and each must be in 0–63.
    /// </summary>
    static string EncodeCheckSymbols(int[] values)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < 4; i++)
        {
            sb.Append(symbolPatterns[values[i]]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Splits the string into 3-character chunks and stores the index of the matching
    /// symbolPatterns entry for each. A chunk with no match leaves its slot as it was (0 in a new
    /// array), and characters beyond the last whole chunk are ignored.
    /// </summary>
    static void ToSymbols(string barString, ref int[] values)
    {
        int count = barString.Length / 3;
        string chunk;
        for (int k = 1; k <= count; k++)
        {
            chunk = barString.Substring((k - 1) * 3, 3);
            for (int j = 0; j < 64; j++)
            {
                if (symbolPatterns[j] == chunk)
                {
                    values[k - 1] = j;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each digit becomes 2 characters from digitPatterns at offset digit × 2. A non-digit makes
    /// int.Parse throw, which Generate turns into null.
    /// </summary>
    static string EncodeDigits(string digits)
    {
        StringBuilder sb = new StringBuilder();
        int index;
        for (int i = 0; i < digits.Length; i++)
        {
            index = int.Parse(digits[i].ToString()) * 2;
            sb.Append(digitPatterns.Substring(index, 2));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Any exception inside is caught and yields null with an empty check, for example text shorter
    /// than 10 characters or a non-digit in the first 10.
    /// </summary>
    public static string Generate(string text, out string check)
    {
        string result;
        try
        {
            BuildTables();
            string prefix = text.Substring(0, 2);
            string number = text.Substring(2, 8);
            string customer = string.Empty;
            CharacterMetrics metrics;
            // The prefix decides how much customer data follows: one prefix takes up to 5
            // characters, two others up to 10, and any other prefix none. When fewer characters
            // remain, everything after index 10 is used.
            if (prefix == ResourceStrings.GetString(1721519897))
            {
                metrics.count = 5;
                metrics.length = 16;
                metrics.position = 59;
                try
                {
                    customer = text.Substring(10, 5);
                }
                catch
                {
                    customer = text.Substring(10);
                }
            }
            else if (prefix == ResourceStrings.GetString(1721519888) || prefix == ResourceStrings.GetString(1721519883))
            {
                metrics.count = 10;
                metrics.length = 31;
                metrics.position = 62;
                try
                {
                    customer = text.Substring(10, 10);
                }
                catch
                {
                    customer = text.Substring(10);
                }
            }
            else
            {
                metrics.count = 0;
                metrics.length = 0;
                metrics.position = 11;
            }
            metrics.symbol = 'C';

            string prefixBars = EncodeDigits(prefix);
            string numberBars = EncodeDigits(number);
            string customerBars = string.Empty;
            if (customer != null && customer.Length > 0)
            {
                customerBars = EncodeLetters(customer);
            }
            int length = customerBars.Length;
            // Pads the encoded customer field with filler, counting one per append from the
            // encoded length, until the count reaches 16 or 30 depending on the prefix branch.
            if (metrics.position == 59)
            {
                while (length < 16)
                {
                    length++;
                    customerBars += ResourceStrings.GetString(1721519874);
                }
            }
            else if (metrics.position == 62)
            {
                while (length < 30)
                {
                    length++;
                    customerBars += ResourceStrings.GetString(1721519874);
                }
            }
            string data = prefixBars + numberBars + customerBars;
            // Adds filler until the total splits into whole 3-character symbols.
            while (data.Length % 3 != 0)
            {
                data += ResourceStrings.GetString(1721519874);
            }
            int symbolCount = data.Length / 3;
            int[] symbols = new int[100];
            ToSymbols(data, ref symbols);
            int[] checkValues = new int[4];
            ComputeCheck(symbolCount, ref symbols, ref checkValues);
            string separator = ResourceStrings.GetString(1721519969);
            check = checkValues[0].ToString() + separator + checkValues[1].ToString() + separator
                + checkValues[2].ToString() + separator + checkValues[3].ToString();
            string checkBars = EncodeCheckSymbols(checkValues);
            // The same start/stop string is placed on both ends, around the data and the check
            // symbols.
            result = ResourceStrings.GetString(1721519930) + data + checkBars + ResourceStrings.GetString(1721519930);
        }
        catch
        {
            check = string.Empty;
            return null;
        }
        return result;
    }

    /// <summary>
    /// Computes the remainder of the data polynomial divided by the generator. Symbols are loaded
    /// in reverse above four zero slots, so values[0] becomes the highest coefficient. Each pass
    /// takes the leading coefficient work[i+4] and XORs generator × that coefficient into
    /// work[i..i+4], which clears work[i+4] because generator[4] is 1. The four slots left hold the
    /// remainder and are copied out highest degree first. count + 4 must not exceed 31.
    /// </summary>
    static void ComputeCheck(int count, ref int[] values, ref int[] checkValues)
    {
        int total, i, k;
        int[] work = new int[31];
        total = count + 4;
        work[0] = 0;
        work[1] = 0;
        work[2] = 0;
        work[3] = 0;
        for (i = 4; i <= total - 1; i++)
        {
            work[i] = values[total - 1 - i];
        }
        for (i = count - 1; i >= 0; i--)
        {
            for (k = 0; k <= 4; k++)
            {
                work[i + k] ^= multiplyTable[generator[k], work[i + 4]];
            }
        }
        for (i = 0; i <= 3; i++)
        {
            checkValues[i] = work[3 - i];
        }
    }
}
