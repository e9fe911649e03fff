/*
 * Builds the string-table prefix, normalizedValue and a check character over both, then encodes
 * that text through CheckedBarcodeBase.WriteBars with the base checksum and full ASCII mode
 * switched off. The display text shows the same text, escaped through ReplaceSpecialCharacters
 * when EscapeOutput is on.
 */
using System;
using System.Text;

internal sealed class SimpleCodeB : CheckedBarcodeBase
{
    #region Fields (2) 

    private bool escapeOutput = true;

    private string normalizedValue = string.Empty;

    #endregion Fields 

    #region Constructors (1) 

    public SimpleCodeB()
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
        // A part in parentheses is replaced by its check character, computed with the same
        // prefix that WriteBars adds.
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

    protected override void WriteBars()
    {
        AddChecksum(false);
        SetFullAsciiMode(false);

        StringBuilder sb = new StringBuilder(StringTable.Get(1554874584));
        sb.Append(normalizedValue);
        // Characters outside the helper's alphabet add nothing to the check sum but are still part
        // of the encoded text.
        sb.Append(CheckCharacterHelper.ComputeCheckChar(sb.ToString()));
        base.Code(sb.ToString());

        // base.Code was just set to the full text, so both the bars and the display text below
        // come from it.
        base.WriteBars();

        if (DisplayCode())
        {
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
