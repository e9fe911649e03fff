/*
 * Wraps a value in a string-table prefix followed by a check character computed over the prefix
 * and the value. Before that, any parenthesised part is replaced with its own check character, and
 * the result is checked against four patterns. The base class then encodes the text, and the
 * display text shows it between delimiters, escaped when EscapeOutput is on.
 */
using System;
using System.Text;

internal sealed class SimpleCodeA : ChecksumBarcodeBase
{
    #region Fields (2) 

    private bool escapeOutput = true;

    private string normalizedValue = string.Empty;

    #endregion Fields 

    #region Constructors (1) 

    public SimpleCodeA()
        : base()
    {
    }

    #endregion Constructors 

    #region Properties (2) 

    public bool EscapeOutput
    {
        get
        { return escapeOutput; }
        set
        { escapeOutput = value; }
    }

    public override string Code()
    {
        return base.Code();
    }

    public override void Code(string value)
    {
        normalizedValue = CheckCharacterHelper.InsertCheckChar(value, StringTable.Get(1554874584));

        if (BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554874593)) || BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554874457)) ||
            BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554874812)) || BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554874640)))
        {
            base.Code(normalizedValue);
        }
        else
        {
            throw new Exception(StringTable.Get(1554874733));
        }
    }

    #endregion Properties 

    #region Overrides (1) 

    protected override void Compose()
    {
        AddChecksum(true);

        StringBuilder sb = new StringBuilder(StringTable.Get(1554874584));
        sb.Append(normalizedValue);
        // Compose starts from normalizedValue each time, so repeated builds give the same text
        // even though base Code() is overwritten here.
        sb.Append(CheckCharacterHelper.ComputeCheckChar(sb.ToString()));
        base.Code(sb.ToString());

        //pass it to bas class to create the code
        base.Compose();

        if (DisplayCode())
        {
            base.Code(StringTable.Get(1554882843) + base.Code() + StringTable.Get(1554882843));

            if (escapeOutput)
            {
                SetDisplayText(CheckCharacterHelper.ReplaceSpecialCharacters(base.Code()));
            }
            else
            {
                SetDisplayText(base.Code());
            }
        }
    }

    #endregion Overrides 
}
