/*
 * Turns a number of up to seven digits into a width pattern. It walks every valid bar/space width
 * combination in a fixed order and keeps the one whose position in that order equals the number.
 * Columns sets both width budgets and the value ceiling. The chosen widths are written with
 * alternating colours, and the zero-padded data becomes the encoded text.
 */
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Rss14Symbology : BarcodeBase
{
    private static string dataPattern = EmbeddedResourceStrings.GetString(821039412);

    private long combinationCounter;

    private long targetValue;

    /// <summary>
    /// Slots 0 to 2 are fixed before enumeration and slots up to columns + 2 are filled, so 11
    /// entries allow columns up to 8.
    /// </summary>
    private int[] barWidths = new int[11];

    private int[] spaceWidths = new int[11];

    private StringBuilder patternBuilder = new StringBuilder();

    public int columns = 5;

    internal override void BuildGeometry()
    {
        if (GetData() == null || GetData().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!BarcodeBase.MatchesPattern(this.GetData(), dataPattern))
        {
            throw new BarcodeException(11000);
        }
        if (GetData().Length > 7 || int.Parse(GetData()) > 7742862)
        {
            throw new BarcodeException(11000);
        }
        base.BuildGeometry();
        BuildRssSymbol();
    }

    protected void BuildRssSymbol()
    {
        string text = GetData();
        targetValue = long.Parse(text);
        // Each column count has its own ceiling, from 26 at 3 up to 7742862 at 8, the same as the
        // overall limit in BuildGeometry.
        switch (columns)
        {
            case 3:
                if (targetValue > 26L)
                {
                    throw new BarcodeException(11000);
                }
                break;
            case 4:
                if (targetValue > 292L)
                {
                    throw new BarcodeException(11000);
                }
                break;
            case 5:
                if (targetValue > 3493L)
                {
                    throw new BarcodeException(11000);
                }
                break;
            case 6:
                if (targetValue > 44072L)
                {
                    throw new BarcodeException(11000);
                }
                break;
            case 7:
                if (targetValue > 576688L)
                {
                    throw new BarcodeException(11000);
                }
                break;
            case 8:
                if (targetValue > 7742862L)
                {
                    throw new BarcodeException(11000);
                }
                break;
        }
        int index = 0;
        for (; index < 11; index++)
        {
            spaceWidths[index] = 0;
            barWidths[index] = 0;
        }
        spaceWidths[2] = 1;
        barWidths[2] = 1;
        spaceWidths[1] = 1;
        barWidths[1] = 1;
        spaceWidths[0] = 1;
        combinationCounter = 0L;
        patternBuilder.Length = 0;
        EnumerateBars(columns, 3, columns, columns);
        string pattern = patternBuilder.ToString();
        patternBuilder.Length = 0;
        index = 0;
        while (index < pattern.Length)
        {
            // Colours alternate per character of the pattern, starting with 'b'.
            patternBuilder.Append((index % 2 == 0) ? 'b' : 'w');
            index++;
        }
        AddPattern(pattern, patternBuilder.ToString());
        if (GetIsValidated())
        {
            // Pads to columns - 1 digits; e.g. 42 with 5 columns shows as "0042".
            SetEncodedText(GetData().PadLeft(columns - 1, '0'));
        }
    }

    private void AppendPatternIfMatch()
    {
        // Every combination is visited even after a match, but only the one at index targetValue
        // is written, so 0 selects the first.
        if (combinationCounter == targetValue)
        {
            patternBuilder.Append(EmbeddedResourceStrings.GetString(821039431));
            for (int i = 0; i < 11; i++)
            {
                if (barWidths[i] > 0)
                {
                    patternBuilder.Append(barWidths[i]);
                }
                if (spaceWidths[i] > 0)
                {
                    patternBuilder.Append(spaceWidths[i]);
                }
            }
        }
    }

    private void EnumerateSpaces(int count, int position, int available, int remaining)
    {
        // The minimum space width is 1 after a wide run, else 2; at position 3 with a bar of 1 the
        // sum is 1+1+1+1 = 4, so the space starts at 2.
        int width = barWidths[position] + spaceWidths[position - 1] + barWidths[position - 1] + spaceWidths[position - 2] > 4 ? 1 : 2;
        if (position < count + 2)
        {
            while (width <= available)
            {
                spaceWidths[position] = width;
                EnumerateBars(count, position + 1, remaining, available + 1 - width);
                width++;
            }
        }
        else if (width <= available)
        {
            // At the last slot the space takes the whole remaining budget, and only such complete
            // combinations are counted.
            spaceWidths[position] = available;
            AppendPatternIfMatch();
            combinationCounter += 1L;
        }
    }

    private void EnumerateBars(int count, int position, int available, int remaining)
    {
        // An element of width w uses w - 1 of its budget, since the next call passes available + 1
        // - width; the last bar takes all that is left.
        int width = position < count + 2 ? 1 : available;
        while (width <= available)
        {
            barWidths[position] = width;
            EnumerateSpaces(count, position, remaining, available + 1 - width);
            width++;
        }
    }
};
