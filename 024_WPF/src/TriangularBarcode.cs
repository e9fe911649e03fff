/*
 * Turns a whole number from 4 to 64570080 into a row of bars of three kinds. ResetElements rejects
 * empty or out-of-range text, resets the base, then calls Render. Render has EncodeBars fill
 * barPattern and then draws it.
 */
using System.Linq;
using System.Text;

internal sealed class TriangularBarcode : BarcodeSymbology
{
    private string barPattern = string.Empty;

    public TriangularBarcode()
        :base()
    {}

    internal override void ResetElements()
    {

        if (GetText() == null || GetText().Length == 0)
            throw new Neodynamic.WPF.BarcodeException(10000);

        if (!IsInRange(GetText()))
            throw new Neodynamic.WPF.BarcodeException(11000);

        base.ResetElements();

        Render();
    }

    public bool IsInRange(string input)
    {
        try
        {
            int lRP = int.Parse(input);

            if (lRP < 4 || lRP > 64570080)
                return false;
            else
                return true;
        }
        catch // invalid value 
        {
            // Text that is not numeric, or that overflows int, also counts as out of range.
            return false;
        }
    }

    protected void Render()
    {
        EncodeBars(GetText());

        // barPattern holds the least significant digit first, so walking it backwards draws the
        // most significant one first. A space follows every bar except the last one drawn.
        for (int i = barPattern.Length - 1; i >= 0; i--)
        {
            // 'F' bars are full height and the others are half height. Only 'D' gets half the bar
            // height as the last argument.
            AddBar(true, GetModuleWidth(), barPattern[i] == 'F' ? GetBarHeight() : GetBarHeight() / 2d, barPattern[i] == 'D' ? GetBarHeight() / 2d : 0d);
            if (i != 0) // not last module
                AddBar(false, GetModuleWidth());
        }

        if (GetRightAligned())
            SetCaption(GetText());

    }


    private void EncodeBars(string input)
    {
        IsInRange(input);

        int value = int.Parse(input);

        StringBuilder sbSymbolCharacters = new StringBuilder();

        // This is bijective base 3, where a remainder of 0 stands for digit 3, hence subtracting
        // 3. For 5, 5 % 3 = 2 gives 'A' and leaves 1, then 'D' leaves 0, so the pattern "AD" is
        // drawn as D then A.
        do
        {
            switch (value % 3)
            {
                default:
                    break;
                case 0:
                    sbSymbolCharacters.Append('F');
                    value = (value - 3) / 3;
                    break;
                case 1:
                    sbSymbolCharacters.Append('D');
                    value = (value - 1) / 3;
                    break;
                case 2:
                    sbSymbolCharacters.Append('A');
                    value = (value - 2) / 3;
                    break;
            }
        } while (value != 0);

        barPattern = sbSymbolCharacters.ToString();
    }

}
