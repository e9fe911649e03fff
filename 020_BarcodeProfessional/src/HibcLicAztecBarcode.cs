/*
 * Encodes HIBC data as Aztec in one of two modes chosen by SetStructured. Structured mode keeps
 * the input as it is and rebuilds it as resource-string separated pieces with no check character.
 * The other mode strips a prefix, parses '#'-separated fields the same way as the Code 128 HIBC
 * encoder and appends a computed check character. The mode must be set before SetValueText,
 * because validation branches on it when the value is set.
 */
using System;
using System.Text;
using System.Globalization;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class HibcLicAztecBarcode : AztecCodeEncoder
{
    private bool gs1Mode;
    /// <summary>
    /// Only chooses whether the display text goes through FormatReadable; it does not affect what
    /// is encoded.
    /// </summary>
    private bool wrapOutput = true;
    /// <summary>
    /// Keeps the accepted input so BuildModules can rebuild from it after the base value has been
    /// replaced.
    /// </summary>
    private string data = string.Empty;
    public HibcLicAztecBarcode() { }
    public bool GetAddCheckChar()
    {
        return wrapOutput;
    }
    public void SetAddCheckChar(bool value)
    {
        wrapOutput = value;
    }
    public bool GetStructured()
    {
        return gs1Mode;
    }
    public void SetStructured(bool value)
    {
        gs1Mode = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetValueText()
    {
        return base.GetValueText();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValueText(string s)
    {
        if (GetStructured())
        {
            // Structured input is stored without stripping anything and must match a single
            // pattern; otherwise it throws 11000.
            if (BarcodeSymbology.IsMatchPattern(s, ResourceStrings.GetString(-1988569818)))
            {
                data = s;
                base.SetValueText(s);
            }
            else
            {
                throw new BarcodeException(11000);
            }
        }
        else
        {
            // Unstructured input has the prefix stripped and must match one of three patterns.
            data = TextHelper.StripPrefix(s, ResourceStrings.GetString(-1988560764));
            if (BarcodeSymbology.IsMatchPattern(data, ResourceStrings.GetString(-1988569356)) || BarcodeSymbology.IsMatchPattern(data, ResourceStrings.GetString(-1988569430)) || BarcodeSymbology.IsMatchPattern(data, ResourceStrings.GetString(-1988569660)))
            {
                base.SetValueText(data);
            }
            else
            {
                throw new BarcodeException(11000);
            }
        }
    }
    protected override void BuildModules()
    {
        StringBuilder sb = new StringBuilder();
        if (GetStructured())
        {
            string leftSep = ResourceStrings.GetString(-1988569916);
            string rightSep = ResourceStrings.GetString(-1988569892);
            SetProcessTilde(true);
            sb.Append(ResourceStrings.GetString(-1988569880) + leftSep + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904));
            // Splitting on '(' gives an empty first piece when the data starts with '(', and that
            // piece is skipped. Every other piece has one resource string removed, and a separator
            // is added after each piece except the last array element.
            string[] a = data.Split('(');
            int i;
            for (i = 0; i <= a.Length - 1; i++)
            {
                if (a[i].Length > 0)
                {
                    sb.Append(a[i].Replace(ResourceStrings.GetString(-1988572755), string.Empty));
                    if (i < a.Length - 1)
                        sb.Append(ResourceStrings.GetString(-1988569904));
                }
            }
            // leftSep opens the built string and also begins its closing pair.
            sb.Append(leftSep + rightSep);
        }
        else
        {
            sb.Append('+');
            if (data.Contains(ResourceStrings.GetString(-1988569848)))
            {
                int iPosSeparator = data.IndexOf(ResourceStrings.GetString(-1988560747));
                string strData;
                // Same header rule as the non-structured branch: a missing separator, or one in
                // the last position, means the whole data is parsed.
                if (iPosSeparator == -1 || iPosSeparator == data.Length - 1)
                {
                    strData = data;
                }
                else
                {
                    strData = data.Substring(iPosSeparator + 1);
                    sb.Append(data, 0, iPosSeparator + 1);
                }
                // Fields 0, 1 and 2 are read, so at least two '#' characters are required.
                string[] a = strData.Split('#');
                string lot = a[0];
                if (lot != ResourceStrings.GetString(-1988559624))
                {
                    sb.Append(ResourceStrings.GetString(-1988569840));
                    // Appends the digit 8 for a two-character lot field and 9 otherwise.
                    sb.Append((lot.Length == 2 ? 8 : 9));
                    sb.Append(lot);
                }
                string serial = a[1];
                if (serial != ResourceStrings.GetString(-1988559624))
                {
                    if (lot == ResourceStrings.GetString(-1988559624) && !a[2].StartsWith(ResourceStrings.GetString(-1988565981)))
                        sb.Append(ResourceStrings.GetString(-1988569840));
                    sb.Append(serial);
                }
                string expDate = a[2];
                string linkage = string.Empty;
                // Only a '/' after the first character splits off the trailing part, which is
                // appended last.
                if (expDate.IndexOf('/') > 0)
                {
                    linkage = expDate.Substring(expDate.IndexOf('/'));
                    expDate = expDate.Substring(0, expDate.IndexOf('/'));
                }
                if (expDate.StartsWith(ResourceStrings.GetString(-1988565981)))
                {
                    // With this prefix, only a two-character value contributes its second
                    // character.
                    if (expDate.Length == 2)
                        sb.Append(expDate[1]);
                }
                else
                {
                    if (lot == ResourceStrings.GetString(-1988559624) && serial == ResourceStrings.GetString(-1988559624))
                    {
                        // When both earlier fields equal the comparison string, '$' is written,
                        // followed by '+' if the value has the other prefix.
                        sb.Append('$');
                        if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                            sb.Append('+');
                    }
                    else if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                    {
                        // Inserts the prefix string just after the last occurrence of the searched
                        // string; if none is found, it goes at index 0.
                        sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1, ResourceStrings.GetString(-1988560764));
                    }
                    if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                    {
                        TextAppender.AppendSubstring(sb, expDate, 2);
                    }
                    else
                    {
                        sb.Append(expDate);
                    }
                }
                sb.Append(linkage);
            }
            else
            {
                sb.Append(data);
            }
            // The check character covers the whole built string, including '+' and any header.
            sb.Append(TextHelper.ComputeCheckCharacter(sb.ToString()));
        }
        base.SetValueText(sb.ToString());
        base.BuildModules();
        // Runs after BuildModules, so changing the value here affects only the display text and
        // not the modules.
        if (GetShowChecksum())
        {
            if (!GetStructured())
            {
                base.SetValueText(ResourceStrings.GetString(-1988561258) + base.GetValueText() + ResourceStrings.GetString(-1988561258));
            }
            else
            {
                // In structured mode the display shows the original input rather than the built
                // string.
                base.SetValueText(data);
            }
            if (wrapOutput)
            {
                SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
            }
            else
            {
                SetCustomText(base.GetValueText());
            }
        }
    }
}
