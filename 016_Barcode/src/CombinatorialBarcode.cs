/*
 * Converts a number into a barcode by counting, in a fixed order, every allowed sequence of bar
 * and space widths and keeping the sequence whose zero-based position equals the number. Validate
 * checks the digits and then calls Encode. Encode checks the value against the limit for the
 * chosen Dimension, resets the shared width arrays, counter and buffer, and starts the recursion.
 * EnumerateBars and EnumerateSpaces call each other to walk through the positions.
 * AppendMatchingWidths records the widths when the counter hits the target, and Encode then pairs
 * those widths with an alternating bar/space string.
 */
using System.Text;

using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Barcode whose bars and spaces follow the width combination selected by the numeric value.
/// </summary>

sealed class CombinatorialBarcode : BarcodeBase
{

    /// <summary>
    /// Counts each complete combination as the recursion finishes it. The count starts at zero, so
    /// a value of 0 selects the first combination.
    /// </summary>
    long combinationCount;
    long targetValue;

    /// <summary>
    /// Positions 0 to 2 hold fixed leading widths, and the recursion fills positions 3 through
    /// Dimension+2. For Dimension 8 that reaches index 10, the last of the 11 slots.
    /// </summary>
    int[] barWidths = new int[11];
    int[] spaceWidths = new int[11];

    /// <summary>
    /// Reused in turn by Encode: first AppendMatchingWidths collects the matched width digits in
    /// it, then it holds the b/w sequence.
    /// </summary>
    StringBuilder pattern = new StringBuilder();

    /// <summary>
    /// Sets how many positions are enumerated and which value limit Encode applies. Values outside
    /// 3 to 8 match no case, so no limit is checked for them.
    /// </summary>
    public int Dimension = 5;
    #region constructors...
    public CombinatorialBarcode()
        : base()
    {

    }

    #endregion

    #region properties...


    #endregion

    #region methods...

    // Method overriden from BarcodeBase...
    internal override void Validate()
    {
        if (Data() == null || Data().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!IsMatchPattern(Data(), "[0-9]{1,7}"))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // The 7742862 cap equals the Dimension 8 limit in Encode, so Validate rejects only values
        // no dimension can hold.
        if (Data().Length > 7 || int.Parse(Data()) > 7742862)
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Validate();

        // Encode runs only after every check above has passed.
        Encode();

    }

    // Builds the bar pattern for the current value...
    protected void Encode()
    {
        string value = Data();

        targetValue = long.Parse(value);

        // Each limit is the largest zero-based combination index the dimension allows. For
        // example, with Dimension 5 a value of 3493 passes and 3494 is rejected.
        switch (Dimension)
        {
            case 3:
                if (targetValue > 26)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 4:
                if (targetValue > 292)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 5:
                if (targetValue > 3493)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 6:
                if (targetValue > 44072)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 7:
                if (targetValue > 576688)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 8:
                if (targetValue > 7742862)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                break;
        }

        int i;

        for (i = 0; i < 11; i++)
        {
            spaceWidths[i] = 00;
            barWidths[i] = 0;
        }


        //'initialize the leading element widths
        spaceWidths[2] = barWidths[2] = spaceWidths[1] = barWidths[1] = spaceWidths[0] = 1;

        //'initialize the output counter
        combinationCount = 0;
        // The buffer is a field reused across calls, so it is cleared before AppendMatchingWidths
        // appends to it.
        pattern.Length = 0;

        //'enumerate the width combinations
        EnumerateBars(Dimension, 3, Dimension, Dimension);


        //'take the widths of the matching combination
        string widths = pattern.ToString();
        pattern.Length = 0;

        //'build the matching sequence of bars (b) and spaces (w)
        for (i = 0; i < widths.Length; i++)
        {
            // Even indexes become bars and odd indexes become spaces. Five width digits, for
            // example, give "bwbwb".
            pattern.Append(((i % 2) == 0) ? 'b' : 'w');
        }


        AddPattern(widths, pattern.ToString());

        if (GetDisplayCode())
        {
            // Pads the caption with zeros to Dimension-1 digits. With Dimension 5, "42" becomes
            // "0042".
            SetResult(Data().PadLeft(Dimension - 1, '0'));
        }
    }

    // Appends the current widths when the target combination is reached...
    void AppendMatchingWidths()
    {
        // The widths are appended only for the matching combination. Every other combination just
        // advances the counter in EnumerateSpaces.
        if (combinationCount == targetValue)
        {
            pattern.Append("1111");
            for (int i = 0; i < 11; i++)
            {
                if (barWidths[i] > 0)
                {
                    pattern.Append(barWidths[i]);
                }

                if (spaceWidths[i] > 0)
                {
                    pattern.Append(spaceWidths[i]);
                }
            }
        }
    }

    // Enumerate the space widths at the given position
    void EnumerateSpaces(int dimension, int index, int available, int remaining)
    {
        // The minimum space width depends on the four elements before it. If their total exceeds
        // 4, a width of 1 is allowed, otherwise the space starts at 2.
        int width = (((barWidths[index] + spaceWidths[index - 1]) + barWidths[index - 1]) + spaceWidths[index - 2]) > 4 ? 1 : 2;

        // Before the last position, every width up to the budget is tried. At the last position
        // the space takes the whole remaining budget, but only if that meets the minimum.
        if (index < (dimension + 2))
        {
            for (; width <= available; width++)
            {
                spaceWidths[index] = width;
                EnumerateBars(dimension, index + 1, remaining, ((available + 1) - width));
            }
        }
        else if (width <= available)
        {
            spaceWidths[index] = available;
            AppendMatchingWidths();
            combinationCount++;
        }
    }

    // Enumerate the bar widths at the given position
    void EnumerateBars(int dimension, int index, int available, int remaining)
    {
        // Bars before the last position range from 1 to the budget. The last bar is fixed to
        // whatever budget is left.
        for (int width = (index < (dimension + 2)) ? 1 : available; width <= available; width++)
        {
            barWidths[index] = width;

            // The two budgets swap places on each call. The space budget is passed on as
            // available, and the bar budget shrinks by width minus one, so bars and spaces each
            // spend their own Dimension-sized budget.
            EnumerateSpaces(dimension, index, remaining, ((available + 1) - width));
        }
    }
    #endregion

}
