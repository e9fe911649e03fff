/*
 * Validates a value against the pattern for the chosen DataStructure. On Compose, it prefixes that
 * value with the structure's prefix and computes a check character for the structures that take
 * one, then formats the display text. prefixes, hasCheckDigit and validationPatterns are all
 * indexed by (int)DataStructure, so each holds 26 entries in the same order.
 */
using System;

internal sealed class Isbt128Barcode : ChecksumBarcodeBase
{
    #region Fields (2) 

    private string rawValue = string.Empty;

    private string[] prefixes = new string[] 
    {
        StringTable.Get(1554882231), StringTable.Get(1554882239), StringTable.Get(1554882240),
        StringTable.Get(1554882249), StringTable.Get(1554882258),
        StringTable.Get(1554882267), StringTable.Get(1554882284),
        StringTable.Get(1554882293), StringTable.Get(1554882302), StringTable.Get(1554882055),
        StringTable.Get(1554882056), StringTable.Get(1554882065), StringTable.Get(1554882074),
        StringTable.Get(1554882083), StringTable.Get(1554882100), StringTable.Get(1554882109),
        StringTable.Get(1554882118), StringTable.Get(1554882127),
        StringTable.Get(1554882128), StringTable.Get(1554882137), StringTable.Get(1554882146),
        StringTable.Get(1554882155), StringTable.Get(1554882172), StringTable.Get(1554882437), StringTable.Get(1554882446), StringTable.Get(1554882455)
    };

    private string checkCharacter = string.Empty;

    #endregion Fields 

    #region Constructors (1) 

    public Isbt128Barcode()
        : base()
    {
    }

    #endregion Constructors 

    #region Methods (4) 

    /// <summary>
    /// True for entries 0, 10 to 15 and 18, the eight structures whose display text gets a check
    /// character.
    /// </summary>
    internal static bool[] hasCheckDigit = new bool[] {true, false, false, false, false, false, false, false, false, false, true, true, true, true, true, true, false, false, true, false, false, false, false, false, false, false};

    internal static string[] validationPatterns = new string[] {StringTable.Get(1554882456), StringTable.Get(1554882518), StringTable.Get(1554882543),
        StringTable.Get(1554882328), StringTable.Get(1554882350),
        StringTable.Get(1554882328), StringTable.Get(1554882350),
        StringTable.Get(1554882328), StringTable.Get(1554882350),
        StringTable.Get(1554882365), StringTable.Get(1554882377), StringTable.Get(1554882377), StringTable.Get(1554882377), StringTable.Get(1554882377), StringTable.Get(1554882377), StringTable.Get(1554882377),
        StringTable.Get(1554882392),
        StringTable.Get(1554882417),
        StringTable.Get(1554881664), StringTable.Get(1554881726), StringTable.Get(1554881790),
        StringTable.Get(1554881560),
        StringTable.Get(1554881584), StringTable.Get(1554882350),
        StringTable.Get(1554881606), StringTable.Get(1554882328)};

    /// <summary>
    /// Digits count 0 to 9 and capital letters 10 to 35; all other characters are skipped. After
    /// each counted character the running value becomes (sum + value) * 2 mod 37. The result
    /// indexes letras at (38 - sum) mod 37, so letras needs 37 characters. For "A1": A gives 20,
    /// then (20 + 1) * 2 = 42 mod 37 = 5, and the index is 33.
    /// </summary>
    internal static string ComputeCheckCharacter(string s)
    {
        int sumaODD = 0;

        int aux = 0, calc, ii;

        calc = 0;

        bool ext1 = false, ext2 = false;

        string letras = StringTable.Get(1554881624);

        for (ii = 0; ii < s.Length; ii++)
        {
            aux = (byte)s[ii];
            ext1 = (aux >= 48) && !(aux > 57);
            ext2 = (aux >= 65) && !(aux > 90);

            if (ext1 || ext2)
            {
                if (ext1)
                {
                    calc = aux - 48;
                }
                else
                {
                    calc = aux - 65 + 10;
                }

                sumaODD += calc;

                sumaODD = (sumaODD * 2) % 37;
            }
        }

        calc = (38 - sumaODD) % 37;

        return letras[calc].ToString();
    }

    #endregion Methods 
    #region Properties (2) 

    public Neodynamic.Silverlight.Isbt128DataStructure DataStructure { get; set; }

    public override string Code()
    {
        return base.Code();
    }

    public override void Code(string value)
    {
        // DataStructure must be set before Code(), because validation uses its pattern.
        int type = (int)DataStructure;

        // rawValue changes only when the value matches, so a rejected value leaves the earlier one
        // in place.
        if (BarcodeBase.IsMatch(value, validationPatterns[type]))
        {
            rawValue = value;
            base.Code(value);
        }
        else
        {
            throw new Exception(StringTable.Get(1554881932));
        }
    }

    #endregion Properties 

    #region Overrides (1) 

    protected override void Compose()
    {
        int type = (int)DataStructure;

        checkCharacter = string.Empty;

        if (hasCheckDigit[type])
        {
            string temp = rawValue;

            // Structure 0 leaves its last two characters out of the check input, so its value
            // needs at least two characters.
            if (type == 0)
            {
                temp = rawValue.Substring(0, rawValue.Length - 2);
            }

            checkCharacter = ComputeCheckCharacter(temp);
        }

        // base.Code is the base setter, not this override, so the prefixed text skips validation
        // and rawValue stays unprefixed; calling Compose again does not stack prefixes.
        base.Code(prefixes[type] + rawValue);

        //pass it to bas class to create the code
        base.Compose();

        if (DisplayCode())
        {
            string temp = StringTable.Get(1554881953);

            if (type == 0)
            {
                temp = StringTable.Get(1554881963);
                string aux = rawValue + checkCharacter;
                // Structure 0 shows rawValue plus its check character cut into five pieces at
                // offsets 0, 5, 7, 13 and 15, so together they must be at least 16 characters
                // long.
                this.SetDisplayText(string.Format(temp, aux.Substring(0, 5), aux.Substring(5, 2), aux.Substring(7, 6), aux.Substring(13, 2), aux.Substring(15, 1)));
            }
            else
            {
                if (hasCheckDigit[type])
                {
                    temp = StringTable.Get(1554881997);
                    this.SetDisplayText(string.Format(temp, rawValue, checkCharacter));
                }
                else
                {
                    // Structures without a check character leave checkCharacter empty, so only
                    // rawValue is shown.
                    this.SetDisplayText(string.Format(temp, rawValue + checkCharacter));
                }
            }

        }
    }
    #endregion Overrides 
}
