/*
 * Builds a symbol from a value whose parenthesised part is first replaced by a check character,
 * then validated against three string-table patterns. Compose assembles the encoded text starting
 * with '+'. If a marker is present, the text after it is split on '#' into three fields, which are
 * appended with extra markers depending on which fields equal a sentinel; otherwise the value is
 * copied as is. A check character over the whole text is appended, the base class encodes the
 * result, and the display text is optionally escaped.
 */
using System;
using System.Text;

internal sealed class PrefixedCodeA : ChecksumBarcodeBase
{
    #region Fields (2) 

    private bool escapeOutput = true;

    private string normalizedValue = string.Empty;

    #endregion Fields 

    #region Constructors (1) 

    public PrefixedCodeA()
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
        // normalizedValue keeps the accepted text, and Compose rebuilds from it each time, so the
        // rewritten base Code() does not feed into later builds.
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

    protected override void Compose()
    {
        AddChecksum(true);

        StringBuilder sb = new StringBuilder();
        sb.Append('+');

        if (normalizedValue.Contains(StringTable.Get(1554874575)))
        {
            int i;
            string data;

            i = normalizedValue.IndexOf(StringTable.Get(1554888305));

            // The part up to and including the marker found here is copied unchanged; with no
            // match, the whole value is split.
            data = (i == -1) ? normalizedValue : normalizedValue.Substring(i + 1);

            if (i != -1)
            {
                sb.Append(normalizedValue.Substring(0, i + 1));
            }

            string value;
            // The split text must hold at least three '#'-separated fields, because items[2] is
            // read whatever the first two contain.
            string[] items = data.Split('#');

            value = items[0];
            if (value != StringTable.Get(1554889394))
            {
                sb.Append(StringTable.Get(1554874583));
                // A two-character first field is marked with 8 and a field of any other length
                // with 9, so "12" appends the marker, then '8', then "12".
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

        // The check character covers everything appended so far, including the leading '+'.
        sb.Append(CheckCharacterHelper.ComputeCheckChar(sb.ToString()));
        base.Code(sb.ToString());

        //pass it to bas class to create the code
        base.Compose();

        if (DisplayCode())
        {
            // The stored Code() is wrapped by the string-table delimiters after encoding, so
            // the text shows them but the bars do not.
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
