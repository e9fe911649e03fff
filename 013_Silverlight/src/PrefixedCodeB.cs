/*
 * Accepts a value through the same parenthesis replacement and three-pattern validation as
 * PrefixedCodeA, and assembles the same '+'-led text from it. WriteBars first turns off the base
 * checksum and full ASCII mode, appends its own check character, and hands the text to
 * CheckedBarcodeBase.WriteBars. The display text shows the built text with no added delimiters,
 * escaped when EscapeOutput is on.
 */
using System;
using System.Text;

internal sealed class PrefixedCodeB : CheckedBarcodeBase
{
    #region Fields (2) 

    private bool escapeOutput = true;

    private string normalizedValue = string.Empty;

    #endregion Fields 

    #region Constructors (1) 

    public PrefixedCodeB()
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
        // A parenthesised part is replaced by its check character before the patterns are checked.
        // A value matching none of them throws, but normalizedValue has already been overwritten
        // by then.
        normalizedValue = CheckCharacterHelper.InsertCheckChar(value, StringTable.Get(1554888590));

        if (BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554874960)) || BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554875266)) ||
            BarcodeBase.IsMatch(normalizedValue, StringTable.Get(1554875168)))
        {
            base.Code(normalizedValue);
        }
        else
        {
            throw new Exception(StringTable.Get(1554874538));
        }
    }

    #endregion Properties 

    #region Overrides (1) 

    protected override void WriteBars()
    {
        AddChecksum(false);
        SetFullAsciiMode(false);

        StringBuilder sb = new StringBuilder();
        sb.Append('+');

        if (normalizedValue.Contains(StringTable.Get(1554874575)))
        {
            int i;
            string data;

            i = normalizedValue.IndexOf(StringTable.Get(1554888305));

            data = (i == -1) ? normalizedValue : normalizedValue.Substring(i + 1);

            if (i != -1)
            {
                sb.Append(normalizedValue.Substring(0, i + 1));
            }

            string value;
            // items must hold at least three fields. A field equal to the string-table sentinel is
            // left out, and '$' is added only when the first two fields both equal it.
            string[] items = data.Split('#');

            value = items[0];
            if (value != StringTable.Get(1554889394))
            {
                sb.Append(StringTable.Get(1554874583));
                sb.Append((value.Length == 2) ? 8 : 9);
                sb.Append(value);
            }

            value = items[1];
            if (value != StringTable.Get(1554889394))
            {
                if ((items[0] == StringTable.Get(1554889394)) && !items[2].StartsWith(StringTable.Get(1554885107)))
                {
                    sb.Append(StringTable.Get(1554874583));
                }

                sb.Append(value);
            }

            value = items[2];
            // A third field starting with the string-table token adds only its second character,
            // and only when the field is exactly two characters long; longer fields add nothing.
            if (value.StartsWith(StringTable.Get(1554885107)))
            {
                if (value.Length == 2)
                {
                    sb.Append(value[1]);
                }
            }
            else
            {
                if (items[0] == StringTable.Get(1554889394) && items[1] == StringTable.Get(1554889394))
                {
                    sb.Append('$');
                }
                sb.Append(value);
            }
        }
        else
        {
            sb.Append(normalizedValue);
        }

        sb.Append(CheckCharacterHelper.ComputeCheckChar(sb.ToString()));
        // base.Code stores the built text, so after this call Code() returns it instead of the
        // value that was set.
        base.Code(sb.ToString());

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
