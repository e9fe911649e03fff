/// <summary>
/// Adds a modulus-11 check character to content handled by Code39Barcode: Build rejects any
/// character listed in invalidChars, runs the base build, appends the check character and a fixed
/// resource suffix to the content, then calls ComputeCheckDigit.
/// </summary>
internal sealed class Mod11CheckedBarcode : Code39Barcode
{
    public Mod11CheckedBarcode() { this.Inverted(false); }

    private string invalidChars = ResourceStrings.GetString(1721521759);

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }

        // IndexOfAny returns -1 only when none of the listed characters occurs.
        if (base.Content().IndexOfAny(this.invalidChars.ToCharArray()) != -1)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }

        base.Build();

        // The check character is computed from the content as it stands after base.Build.
        base.Content(Content() + GetCheckCharacter() + ResourceStrings.GetString(1721521783));
        ComputeCheckDigit();
    }

    protected internal override char GetCheckCharacter()
    {
        if (Content() != null && Content().Length > 0)
        {
            // Weights cover the first ten positions; non-digit characters add nothing, and content
            // shorter than ten characters makes Content()[i] throw.
            int[] weight = { 9, 7, 8, 6, 4, 2, 3, 5, 9, 7 };
            int calculation = 0, i;

            for (i = 0; i < 10; ++i)
            {
                if (UnitConverter.IsDigitCharacter(Content()[i]))
                {
                    calculation = calculation + (int.Parse(Content().Substring(i, 1)) * weight[i]);
                }
            }

            // Example: "1234567890" sums to 245, 245 % 11 = 3 and 11 - 3 = 8, giving '8'.
            // Remainder 0 gives '5' and remainder 1 gives '0', so the result is always one digit.
            int y = calculation % 11;
            if (y == 0)
            {
                return '5';
            }
            else if ((11 - y) == 10)
            {
                return '0';
            }
            else
            {
                return (11 - y).ToString()[0];
            }
        }

        throw new System.Exception(ResourceStrings.GetString(1721519804));
    }
}
